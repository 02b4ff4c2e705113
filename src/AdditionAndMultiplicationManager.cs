/*
 * Runs a six-question drill that links repeated addition to multiplication, with two levels taken
 * from GameController's current level. Start loads the prefabs, draws a random pair and a picture
 * index for each question, then BuildSectionUI lays out the question at m_currentTest. NewTest
 * destroys everything that was spawned and builds again. At level 0 the player sees a sum such as
 * 2+2+2=6 and picks how many groups of pictures it takes; at level 1 the player types both factors
 * on a ten-key keyboard. MouseActions sends input to the desktop or tablet handling, MoveAnswer or
 * MoveAnswer2 animate the check, and PassTrouble or Failing report through Finish, while
 * m_duringAnimation blocks input during animations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdditionAndMultiplicationManager : SectionManager 
{
	/// <summary>
	/// Instantiated only so its sprite can be copied onto the scene's Background object.
	/// </summary>
	GameObject m_bj;
	GameObject m_bjbd;
	GameObject m_ground;
	GameObject m_elevation;
	GameObject m_text;
	/// <summary>
	/// Child 1 gives the anchor the pictures are laid out from; child 0 holds the two level 1
	/// answer slots.
	/// </summary>
	GameObject m_table;
	GameObject m_keyboard;
	GameObject m_button;
	GameObject m_graph;
	GameObject m_formula;
	/// <summary>
	/// Picture or key under the pointer; on tablets an exit clears it, so a later release is
	/// ignored.
	/// </summary>
	GameObject m_obj;
	/// <summary>
	/// Last hovered or pressed item; the tablet confirm button submits whatever this holds.
	/// </summary>
	GameObject m_obj2;

	/// <summary>
	/// Container objects grouping spawned pictures, destroyed by NewTest with the other lists.
	/// </summary>
	List<GameObject> m_listEmpty = new List<GameObject>();

	List<GameObject> m_listButton = new List<GameObject>();
	/// <summary>
	/// Pictures on the table, named "GG" plus their group index; copy i in m_listGRaph1 flies to
	/// the slot of entry i here.
	/// </summary>
	List<GameObject> m_listGraph = new List<GameObject>();
	/// <summary>
	/// Copies spawned at the elevation in MoveAnswer, one per unit of the true product.
	/// </summary>
	List<GameObject> m_listGRaph1 = new List<GameObject>();
	List<GameObject> m_listText = new List<GameObject>();

	/// <summary>
	/// Per question, x is the number of addends (group count) and y the addend (group size).
	/// </summary>
	List<Vector2> m_listmul = new List<Vector2>();
	/// <summary>
	/// Per question, which child of the graph template is cloned for the pictures.
	/// </summary>
	List<int> m_listgraphnumber = new List<int>();

	bool m_enter;
	/// <summary>
	/// Counts level 1 key presses: the first fills the first slot, the second fills the other and
	/// starts the check.
	/// </summary>
	int m_click;

	/// <summary>
	/// Index into m_listmul and m_listgraphnumber; only Finish advances it, after a pass.
	/// </summary>
	int m_currentTest;
	bool m_currentTestIsCorrect;
	int m_maxTest = 6;
	/// <summary>
	/// Input lock checked first in MouseActions; cleared by MoveElevation at level 0 and by
	/// NewTest.
	/// </summary>
	bool m_duringAnimation;

	int m_currentLevel;


	GameObject m_bjPrefabs;
	GameObject m_bjbdPrefabs;
	GameObject m_groundPrefabs;
	GameObject m_elevationPrefabs;
	GameObject m_textPrefabs;
	GameObject m_tablePrefabs;
	GameObject m_keyboardPrefabs;
	GameObject m_buttonPrefabs;
	GameObject m_graphPrefabs;
	GameObject m_formulaPrefabs;

	void Start ()
	{
		// Order matters: InitAllfont needs the text prefab from LoadAssetBundle, and
		// BuildSectionUI needs the prefabs, m_currentLevel and m_listmul in place.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		// This changes the text prefab itself, so the font applies to every later instantiation,
		// the first BuildSectionUI's as well as those made when NewTest rebuilds the UI.
		InitAllfont ();
		BuildSectionUI();
	}

    void Update()
    {
    }

    protected override void LoadAssetBundle()
    {
		// Only the assets are kept here; BuildSectionUI instantiates fresh copies each time it
		// runs.
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section1_bj");
		m_bjbdPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_bjbd");
		m_groundPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_ground");
		m_elevationPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_elevation");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_text");
		m_tablePrefabs = p_assetBundle.LoadAsset<GameObject>("section1_table");
		m_keyboardPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_keyboard");
		m_buttonPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_button");
		m_graphPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_graph");
		m_formulaPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_formula");
    }

    protected override void InitGameVariables()
    {
		// Read once; every later branch on the level uses this copy.
		m_currentLevel = GameController.Instance.currentLevel;
		for(int i=0;i<m_maxTest;i++)
		{
			// Integer Random.Range excludes the upper bound, so this is 0 to 10 and the graph
			// template needs at least eleven children.
			int graphnumber = UnityEngine.Random.Range(0,11);
			m_listgraphnumber.Add(graphnumber);
			if(m_currentLevel == 0)
			{
				// Level 0 needs at least two addends, so x runs 2 to 5; at level 1 both factors
				// run 1 to 5, keeping every answer digit single.
				int number = UnityEngine.Random.Range(2,6);
				int result = UnityEngine.Random.Range(1,6);
				m_listmul.Add(new Vector2(number,result));
			}
			else
			{
				int number = UnityEngine.Random.Range(1,6);
				int result = UnityEngine.Random.Range(1,6);
				m_listmul.Add(new Vector2(number,result));
			}
		}
    }

	/// <summary>
	/// Level 0 layout: always five groups of y pictures, so up to five groups can be picked, plus
	/// the repeated sum on the elevation.
	/// </summary>
	void InitBorder ()
	{
		GameObject empty = new GameObject("empty");
		m_listEmpty.Add(empty);
		// Spacing unit is a quarter of the width of the template's fourth picture; it is the gap
		// inside a group and, times 7.5, the step between groups.
		float gap = m_graph.transform.GetChild(3).GetComponent<SpriteRenderer> ().bounds.size.x / 4;
		int number = (int)(m_listmul [m_currentTest].x);
		int result = (int)(m_listmul [m_currentTest].y);
		Vector2 leftup = m_table.transform.GetChild (1).transform.position;
		for (int i = 0; i < 5 * result; i++) {
			GameObject graph = GameObject.Instantiate (m_graph.transform.GetChild (m_listgraphnumber[m_currentTest]).gameObject);
			// i % result is the place inside a group and i / result the group; the first term
			// shifts left by half of five groups times 6.5 gaps. With y=2, i=5 goes to group 2,
			// one gap in.
			graph.transform.position = new Vector2 (leftup.x-(25*gap+7.5f*gap)/2+i % result * gap + i / result * gap *1.5f *5,
				leftup.y - 0.5f);
			// The character after "GG" is the group index that the input handlers and MoveAnswer
			// parse; five groups keep it one digit.
			graph.name = "GG"+ (i / result)+"";
			m_listGraph.Add (graph);
			graph.transform.localScale = new Vector2 (0.8f, 0.8f);
			graph.transform.parent = empty.transform;
		}
		m_text.transform.position = new Vector2(m_elevation.transform.position.x,m_elevation.transform.position.y
			+0.9f);
		m_text.transform.parent = m_elevation.transform;
		// Writes y x times joined by plus signs: for x=3, y=2 the loop adds "2+" then "2", giving
		// "2+2+2" and then "=6"; x is at least 2 here, so the loop always runs.
		string shizi = result+"+";
		for(int i=0;i<number-1;i++)
		{
			if(i==number-2)
			{
				shizi = shizi + result + "";
			}
			else
			{
				shizi = shizi + result +"+";
			}
		}
		m_text.GetComponent<TextMesh>().text = shizi + "="+number*result+"";
		// Parked low; MoveElevation raises it to show the sum.
		m_elevation.transform.position = new Vector2 (-0f, -5.86f);
	}

	/// <summary>
	/// Level 1 layout: exactly x groups of y pictures, the formula numbers on the elevation and a
	/// ten-key keyboard.
	/// </summary>
	void InitBorder1()
	{
		GameObject empty = new GameObject ("empty");
		m_listEmpty.Add(empty);
		float gap = m_graph.transform.GetChild(3).GetComponent<SpriteRenderer> ().bounds.size.x / 4;
		int number = (int)(m_listmul [m_currentTest].x);
		int result = (int)(m_listmul [m_currentTest].y);
		Vector2 leftup = m_table.transform.GetChild (1).transform.position;
		for(int i=0;i<number*result;i++)	
		{
			GameObject graph = GameObject.Instantiate (m_graph.transform.GetChild (m_listgraphnumber[m_currentTest]).gameObject);
			// Same placement as InitBorder, but the left shift scales with x groups instead of
			// five.
			graph.transform.position = new Vector2 (leftup.x-(number*5*gap+number*1.5f*gap)/2+i % result * gap + i / result * gap *1.5f *5,
				leftup.y - 0.5f);
			graph.name = "GG"+ (i / result)+"";
			m_listGraph.Add (graph);
			graph.transform.localScale = new Vector2 (0.8f, 0.8f);	
			graph.transform.parent = empty.transform;
		}
		m_formula.transform.position = new Vector2(m_elevation.transform.position.x,m_elevation.transform.position.y
			+0.59f);
		m_formula.transform.parent = m_elevation.transform;
		// Children 0, 1 and 2 of the formula show x, y and their product.
		m_formula.transform.GetChild(0).GetComponent<TextMesh>().text = number + "";
		m_formula.transform.GetChild(1).GetComponent<TextMesh>().text = result + "";
		m_formula.transform.GetChild(2).GetComponent<TextMesh>().text = number*result + "";
		m_elevation.transform.position = new Vector2 (-0f, -5.86f);
		for(int i=0;i<10;i++)
		{
			GameObject button = Instantiate(m_button);
			button.transform.GetChild(0).GetComponent<TextMesh>().text = i + "";
			// Key i sits 0.89111114 units right of the one before, starting 4.01 left of the
			// keyboard.
			button.transform.position = new Vector2(m_keyboard.transform.position.x-4.01f+0.89111114f*i,m_keyboard.transform.position.y-0.161f);
			button.transform.parent = m_keyboard.transform;
			// The "BB" prefix is how input handling recognises keys; the digit is read back from
			// child 0's text.
			button.name = "BB"+i+"";
			m_listButton.Add(button);
		}
		// Moved after the keys are parented, so they move with it.
		m_keyboard.transform.position = new Vector2(-0.81f,-1.52f);
	}

	IEnumerator MoveElevation ()
	{
		yield return new WaitForSeconds (0.1f);
		// Locks input while the elevation rises to y -4.37 over 0.7 s.
		m_duringAnimation = true;
		iTween.MoveTo (m_elevation, iTween.Hash ("y", -4.37f, "time", 0.7f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.71f);
		// At level 0 this is the opening reveal, so input opens again; at level 1 it runs only
		// inside MoveAnswer2, so the lock holds until NewTest.
		if (m_currentLevel == 0) 
		{
			m_duringAnimation = false;
		}
		else 
		{
			m_duringAnimation = true;
		}
	}

    protected override void BuildSectionUI()
    {
		p_player.transform.position = new Vector2(-9,-4.2f);
		// Only the sprite is used; this and the other templates sit at (100,100), away from the
		// play area.
		m_bj = Instantiate(m_bjPrefabs, new Vector2(100,100), Quaternion.identity);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
		m_bjbd = Instantiate(m_bjbdPrefabs, new Vector2(0, 5.715f), Quaternion.identity);
		m_ground = Instantiate(m_groundPrefabs, new Vector2(0, -5.36f), Quaternion.identity);
		m_elevation = Instantiate(m_elevationPrefabs, new Vector2(100, 100), Quaternion.identity);
		m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.identity);
		m_formula = Instantiate(m_formulaPrefabs, new Vector2(100, 100), Quaternion.identity);
		m_table = Instantiate(m_tablePrefabs, new Vector2(0, 3.38f), Quaternion.identity);
		m_keyboard = Instantiate(m_keyboardPrefabs, new Vector2(100, 100), Quaternion.identity);
		m_button = Instantiate(m_buttonPrefabs, new Vector2(100, 100), Quaternion.identity);
		m_graph = Instantiate(m_graphPrefabs, new Vector2(100, 100), Quaternion.identity);
		// Any level other than 0 or 1 gets only the common pieces.
		if (m_currentLevel == 0) 
		{
			// Child 0, which holds the level 1 answer slots, is hidden at level 0.
			m_table.transform.GetChild(0).gameObject.SetActive(false);
			m_table.transform.GetChild(4).gameObject.SetActive(false);
			InitBorder();
			StartCoroutine (MoveElevation ());
		}	
		if(m_currentLevel == 1)
		{
			InitBorder1();
		}
    }

	void RedoCurrentTest()
	{
		// Rebuilds the same question, because m_currentTest moves only after a pass.
		m_currentTestIsCorrect = false;
		NewTest();
	}

    /// <summary>
    /// Tablet input: at level 0 hovering previews a choice and the confirm button submits it; at
    /// level 1 a key counts on release, not on press.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
	{
		// The first two characters of the name tell pictures ("GG") from keys ("BB").
		string namePrefix = sender.name.Substring (0, 2);
		if ((sender != p_iOSConfirmButton) && m_currentLevel == 0&&(namePrefix == "GG"&&eventString=="enter")) 
		{
			ChangeiOSConfirmButton(true);
			m_obj = sender;
			for (int i = 0; i < m_listGraph.Count; i++) 
			{
				// Every picture is reset first, so only groups up to the hovered one stay
				// enlarged.
				m_listGraph [i].transform.localScale = new Vector2 (0.8f, 0.8f);
			}
			// Groups 0 through ii are highlighted, so hovering group 2 previews three groups.
			int ii = int.Parse (m_obj.name.Substring (2, 1));
			for (int i = 0; i < m_listGraph.Count; i++) 
			{
				int hh = int.Parse (m_listGraph [i].name.Substring (2, 1));
				if (hh <= ii) 
				{
					m_listGraph [i].transform.localScale = new Vector2 (1f, 1f);
				}
			}
			m_obj2 = m_obj;

		}
		if (sender == p_iOSConfirmButton) 
		{
			if (m_currentLevel == 0) 
			{
				// The last hovered picture is submitted, not the confirm button itself.
				namePrefix = m_obj2.name.Substring (0, 2);
				if (namePrefix == "GG" && eventString == "down") 
				{
					ChangeiOSConfirmButton(false);
					m_duringAnimation = true;
					int i = int.Parse (m_obj2.name.Substring (2, 1));
					for (int j=0;j<m_listGraph.Count;j++) 
					{
						int k = int.Parse (m_listGraph [j].name.Substring (2, 1));
						if (k <= i) 
						{
							m_listGraph [j].transform.localScale = new Vector2 (1f, 1f);
						}
					}
					StartCoroutine (MoveAnswer (m_obj2));
				}
			}
		}
		if (m_currentLevel == 1 && namePrefix == "BB")
		{
			if (eventString == "down")
			{
				m_enter = true;
				m_obj = sender;
				m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
				m_obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
			}
			if (eventString == "up")
			{
				// A release counts for the key pressed earlier; if an exit cleared m_obj in
				// between, Unity's null test fails and the release is ignored.
				sender = m_obj;
				if (sender)
				{
					m_click++;
					m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
					m_obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
					// First key fills slot 0 and shifts the keyboard right; the second fills slot
					// 1 and starts MoveAnswer2, which expects x first and y second.
					if (m_click == 1)
					{
						m_table.transform.GetChild (0).GetChild (0).GetComponent<TextMesh> ().text = m_obj.transform.GetChild (0).GetComponent<TextMesh> ().text;
						m_table.transform.GetChild (0).GetChild (4).GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
						m_table.transform.GetChild (0).GetChild (4).GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
						m_keyboard.transform.position = new Vector2(0.96f,-1.52f);
					}
					if(m_click == 2)
					{
						m_table.transform.GetChild (0).GetChild (5).GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
						m_table.transform.GetChild (0).GetChild (5).GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
						m_duringAnimation = true;
						m_table.transform.GetChild (0).GetChild (1).GetComponent<TextMesh> ().text = m_obj.transform.GetChild (0).GetComponent<TextMesh> ().text;
						StartCoroutine(MoveAnswer2(m_obj));
					}
				}
			}
			if (eventString == "exit") 
			{
				sender = m_obj;
				if (sender) 
				{
					for (int i = 0; i < m_listButton.Count; i++) 
					{
						m_listButton [i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
						m_listButton [i].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
					}
					m_enter = false;
					m_obj = null;
				}
			}
		}
	}

    protected override void MouseActions(GameObject sender, string eventString)
    {
		// Checked before base.MouseActions, so while animating not even the base handler runs.
		if (m_duringAnimation) 
		{	
			return;
		}
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {//if p_blocked = true,无操作
            return;
        }
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}
		if (sender.transform.parent == p_statusBar.transform)
		{//判断是否是statusbar
			return;
		}

		if (ResourceManager.Instance.isTablet) 
		{//判断是否是ipad操作
			iOSMouseActions (sender, eventString);
		}
		else 
		{
			string namePrefix = sender.name.Substring (0, 2);
			if (m_currentLevel == 0 && namePrefix == "GG") 
			{
				// Hover enlarges groups 0 through the hovered one; they shrink only on an exit
				// event, which resets all.
				if (eventString == "enter") 
				{
					m_obj = sender;
					int ii = int.Parse (m_obj.name.Substring (2, 1));
					for (int i = 0; i < m_listGraph.Count; i++) 
					{
						int hh = int.Parse (m_listGraph [i].name.Substring (2, 1));
						if (hh <= ii) 
						{
							m_listGraph [i].transform.localScale = new Vector2 (1f, 1f);
						}
					}
					m_obj2 = m_obj;
				}
				// On desktop a click submits at once, with no confirm step.
				if (eventString == "down")
				{
					m_obj2 = sender;
					m_duringAnimation = true;
					int i = int.Parse (m_obj2.name.Substring (2, 1));
					for (int j=0;j<m_listGraph.Count;j++) 
					{
						int k = int.Parse (m_listGraph [j].name.Substring (2, 1));
						if (k <= i) 
						{
							m_listGraph [j].transform.localScale = new Vector2 (1f, 1f);
						}
					}
					StartCoroutine (MoveAnswer (m_obj2));
				}
				if (eventString == "exit") 
				{
					for (int i = 0; i < m_listGraph.Count; i++) 
					{
						m_listGraph [i].transform.localScale = new Vector2 (0.8f, 0.8f);
					}
				}
			}
			if (m_currentLevel == 1 && namePrefix == "BB") 
			{
				if (eventString == "enter") 
				{
					m_obj = sender;			
					m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
					m_obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
					m_obj2 = m_obj;
				}
				if (eventString == "down") 
				{
					// Desktop counts a key on press; the tablet path counts it on release.
					m_click++;
					m_obj2 = sender;
					m_obj2.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
					m_obj2.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
					if (m_click == 1) 
					{
						m_table.transform.GetChild (0).GetChild (0).GetComponent<TextMesh> ().text = m_obj2.transform.GetChild (0).GetComponent<TextMesh> ().text;
						m_table.transform.GetChild (0).GetChild (4).GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
						m_table.transform.GetChild (0).GetChild (4).GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
						m_keyboard.transform.position = new Vector2(0.96f,-1.52f);
					}
					if (m_click == 2) 
					{
						m_duringAnimation = true;
						m_table.transform.GetChild (0).GetChild (5).GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
						m_table.transform.GetChild (0).GetChild (5).GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
						m_table.transform.GetChild (0).GetChild (1).GetComponent<TextMesh> ().text = m_obj2.transform.GetChild (0).GetComponent<TextMesh> ().text;
						StartCoroutine (MoveAnswer2 (m_obj2));
					}
				}
				if (eventString == "exit") 
				{
					for (int i = 0; i < m_listButton.Count; i++)
					{
						m_listButton [i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
						m_listButton [i].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
					}
				}
			}
		}
    }

	/// <summary>
	/// Checks the level 0 choice: ii+1 groups were picked and the sum has x groups, so equal
	/// passes, more fails with the surplus pictures flashed and dropped, fewer fails with the
	/// missing copies flashed and dropped.
	/// </summary>
	IEnumerator MoveAnswer (GameObject gameobj)
	{
		for (int i = 0; i <m_listGraph.Count; i++) 
		{
			// Colliders go off so no picture can be chosen again during the animation.
			m_listGraph[i].GetComponent<BoxCollider2D>().enabled = false;
		}
		yield return new WaitForSeconds (0.1f); 
		int ii = int.Parse (gameobj.name.Substring (2, 1));
		for (int i = 0; i < m_listGraph.Count; i++) 
		{
			int jj = int.Parse (m_listGraph [i].name.Substring (2, 1));
			if (jj <= ii) 
			{
				m_listGraph [i].transform.localScale = new Vector2 (0.8f, 0.8f);
				// Picked groups fall to y -2.37; the rest are hidden by zero scale but keep their
				// x, which the copies use later.
				iTween.MoveTo (m_listGraph [i].gameObject, iTween.Hash ("y", -2.37f, "time", 1.5f, "easetype", iTween.EaseType.easeInBack));
			}
			else 
			{
				m_listGraph [i].transform.localScale = new Vector2 (0, 0);
			}
		}
		yield return new WaitForSeconds (1.6f);
		// The names swap here: number is y, the group size, and result is x, the group count.
		int number = (int)m_listmul [m_currentTest].y;
		int result = (int)m_listmul [m_currentTest].x;
		GameObject empty = new GameObject ("graph1");
		m_listEmpty.Add (empty);
		// Copies match the true product x*y and start invisible at the elevation.
		for (int i = 0; i < result * number; i++) 
		{
			GameObject obj1 = Instantiate (m_graph.transform.GetChild (m_listgraphnumber[m_currentTest]).gameObject);
			obj1.transform.parent = empty.transform;
			obj1.transform.localScale = new Vector2 (0, 0);
			obj1.transform.position = m_elevation.transform.position;
			m_listGRaph1.Add (obj1);
		}
		// Example x=3, y=2 with group 2 picked: ii+1=3 matches, so six copies fill the six picked
		// pictures one after another.
		if (ii + 1 == result)  
		{
			for (int i = 0; i < m_listGRaph1.Count; i++) 
			{
				iTween.ScaleTo (m_listGRaph1 [i].gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time",0.6f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo (m_listGRaph1 [i].gameObject, iTween.Hash
					("x", m_listGraph[i].transform.position.x,"y",m_listGraph[i].transform.position.y,
						"time", 0.8f,"easetype",iTween.EaseType.linear));
				yield return new WaitForSeconds (0.05f);
			}
			// Waits out the staggered flights before reporting success.
			yield return new WaitForSeconds (m_listGRaph1.Count * 0.05f + 0.1f);
			PassTrouble();
		} 
		else if (ii + 1 > result)
		{
			// Too many: with x=3, y=2 and ii=3, eight pictures are picked; copies cover indexes 0
			// to 5, and pictures 6 and 7 are surplus.
			for (int i = 0; i < m_listGRaph1.Count; i++) 
			{
				iTween.ScaleTo (m_listGRaph1 [i].gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time",0.6f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo (m_listGRaph1 [i].gameObject, iTween.Hash
					("x",m_listGraph[i].transform.position.x,"y",m_listGraph[i].transform.position.y,
						"time", 0.8f,"easetype",iTween.EaseType.linear));
				yield return new WaitForSeconds (0.05f);
			}
			yield return new WaitForSeconds (m_listGRaph1.Count * 0.05f + 0.9f);
			// Two on-off blinks of the surplus, 0.15 s apart, before it drops out of view.
			for(int i = m_listGRaph1.Count;i<(1+ii)*number;i++)
			{
				m_listGraph [i].transform.localScale = new Vector2(0,0);
			}
			yield return new WaitForSeconds (0.15f);
			for(int i = m_listGRaph1.Count;i<(1+ii)*number;i++)
			{
				m_listGraph [i].transform.localScale = new Vector2(0.8f,0.8f);
			}
			yield return new WaitForSeconds (0.15f);
			for(int i = m_listGRaph1.Count;i<(1+ii)*number;i++)
			{
				m_listGraph [i].transform.localScale = new Vector2(0, 0);
			}
			yield return new WaitForSeconds (0.15f);
			for(int i = m_listGRaph1.Count;i<(1+ii)*number;i++)
			{
				m_listGraph [i].transform.localScale = new Vector2(0.8f,0.8f);
			}
			yield return new WaitForSeconds (0.1f);
			for(int i = m_listGRaph1.Count;i<(1+ii)*number;i++)
			{
				m_listGraph [i].GetComponent<SpriteRenderer>().sortingOrder = 7;
				iTween.MoveTo (m_listGraph[i].gameObject, iTween.Hash ("y", -5.46f, "time", 0.7f, "easetype", iTween.EaseType.linear));
			}
			yield return new WaitForSeconds (0.8f);
			// The beacon becomes a thin tall bar at the left edge of the first surplus picture.
			p_beaconMiddle.transform.position = new Vector2 (m_listGraph [m_listGRaph1.Count].transform.position.x
				- m_listGRaph1 [0].GetComponent<SpriteRenderer>().bounds.size.x/2, 0);
			p_beaconMiddle.transform.localScale = new Vector2 (0.1f, 12);
			Failing ();
		}
		else if(ii+1 <result)
		{
			// Too few: with x=3, y=2 and ii=1, copies 0 to 3 land on the four picked pictures, and
			// copies 4 and 5 are the missing ones.
			for (int i = 0; i < (ii+1)*number; i++) 
			{
				iTween.ScaleTo (m_listGRaph1 [i].gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time",0.6f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo (m_listGRaph1 [i].gameObject, iTween.Hash
					("x",m_listGraph[i].transform.position.x,"y",m_listGraph[i].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				yield return new WaitForSeconds (0.05f);
			}
			yield return new WaitForSeconds ((ii+1)*number*0.05f + 0.85f);
			// Missing copies go together to the x of the hidden pictures at their indexes and the
			// y of the fallen row; x is at most 5, so the indexes stay inside the five-group list.
			for(int i = (ii+1)*number ;i<m_listGRaph1.Count;i++)
			{
				iTween.ScaleTo (m_listGRaph1 [i].gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time",0.6f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo (m_listGRaph1 [i].gameObject, iTween.Hash
					("x",m_listGraph[i].transform.position.x,"y",m_listGraph[0].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
			}
			yield return new WaitForSeconds ((m_listGRaph1.Count-(ii+1)*number)*0.05f + 0.85f);
			for (int i = (ii+1)*number; i < m_listGRaph1.Count; i++) 
			{
				m_listGRaph1 [i].transform.localScale = new Vector2 (0, 0);
			}
			yield return new WaitForSeconds (0.15f);
			for (int i = (ii+1)*number; i < m_listGRaph1.Count; i++) 
			{
				m_listGRaph1 [i].transform.localScale = new Vector2 (0.8f, 0.8f);
			}
			yield return new WaitForSeconds (0.15f);
			for (int i = (ii+1)*number; i < m_listGRaph1.Count; i++) 
			{
				m_listGRaph1 [i].transform.localScale = new Vector2 (0, 0);
			}
			yield return new WaitForSeconds (0.15f);		
			for (int i = (ii+1)*number; i < m_listGRaph1.Count; i++) 
			{
				m_listGRaph1 [i].transform.localScale = new Vector2 (0.8f, 0.8f);
			}
			yield return new WaitForSeconds (0.1f);
			for (int i = (ii+1)*number; i < m_listGRaph1.Count; i++) 
			{
				m_listGRaph1 [i].GetComponent<SpriteRenderer> ().sortingOrder = 7;
				iTween.MoveTo (m_listGRaph1 [i].gameObject, iTween.Hash ("y", -5.46f, "time", 0.8f, "easetype", iTween.EaseType.linear));
			}
			yield return new WaitForSeconds (0.8f);
			// Beacon marks the left edge of the first missing copy.
			p_beaconMiddle.transform.position = new Vector2 (m_listGRaph1 [(ii+1)*number].transform.position.x
				- m_listGRaph1 [0].GetComponent<SpriteRenderer>().bounds.size.x/2, 0);
			p_beaconMiddle.transform.localScale = new Vector2 (0.1f, 12);
			Failing ();
		}
	}

	/// <summary>
	/// Checks the level 1 entry: raises the elevation, hides the keyboard, then flies a copy of
	/// each typed digit to its elevation slot and compares it, first with x, then with y.
	/// </summary>
	IEnumerator MoveAnswer2 (GameObject gameobj)
	{
		StartCoroutine(MoveElevation());
		yield return new WaitForSeconds (0.85f);
		m_keyboard.transform.position = new Vector2(100,100);
		for (int i = 0; i < m_listButton.Count; i++) 
		{
			// With colliders off, no more keys can be pressed.
			m_listButton [i].GetComponent<BoxCollider2D> ().enabled = false;
		}
		// The clone starts 0.3 below its slot at zero scale, grows while moving to 0.8 below it,
		// then flies to the elevation.
		GameObject text = GameObject.Instantiate (m_table.transform.GetChild (0).GetChild (0).gameObject);
		text.transform.position = new Vector2(text.transform.position.x,text.transform.position.y-0.3f);
		text.transform.localScale = new Vector2 (0, 0);
		m_listText.Add (text);
		iTween.MoveTo (text, iTween.Hash ("y", m_table.transform.GetChild (0).GetChild (0).transform.position.y - 0.8f, 
			"time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (text, iTween.Hash ("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.51f);
		text.GetComponent<TextMesh> ().fontSize = 60;
		iTween.MoveTo (text, iTween.Hash ("x", m_elevation.transform.GetChild (0).GetChild (0).transform.position.x, 
			"y", m_elevation.transform.GetChild (0).GetChild (0).transform.position.y, "time", 1f, "easetype", iTween.EaseType.easeInBack));
		yield return new WaitForSeconds (1.1f);
		// A whole-number float prints like "3", so this matches a single typed digit.
		if (text.GetComponent<TextMesh> ().text == m_listmul [m_currentTest].x + "") 
		{
			text.transform.localScale = new Vector2 (0, 0);
			// The second digit is checked only after the first one matches.
			GameObject text1 = GameObject.Instantiate (m_table.transform.GetChild (0).GetChild (1).gameObject);
			text1.transform.position = new Vector2(text1.transform.position.x,text1.transform.position.y-0.3f);
			text1.transform.localScale = new Vector2 (0, 0);
			m_listText.Add (text1);
			iTween.MoveTo (text1, iTween.Hash ("y", m_table.transform.GetChild (0).GetChild (1).transform.position.y - 0.8f, 
				"time", 0.5f, "easetype", iTween.EaseType.linear));
			iTween.ScaleTo (text1, iTween.Hash ("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (0.51f);
			text1.GetComponent<TextMesh> ().fontSize = 60;
			iTween.MoveTo (text1, iTween.Hash ("x", m_elevation.transform.GetChild (0).GetChild (1).transform.position.x, 
				"y", m_elevation.transform.GetChild (0).GetChild (1).transform.position.y, "time", 1f, "easetype", iTween.EaseType.easeInBack));
			yield return new WaitForSeconds (1.1f);
			if (text1.GetComponent<TextMesh> ().text == m_listmul [m_currentTest].y + "") 
			{
				text1.transform.localScale = new Vector2 (0, 0);
				PassTrouble ();
			}
			else 
			{
				// A wrong digit turns red, drops to y -4.89, and the beacon marks it 0.2 to its
				// left.
				Destroy (text1.GetComponent<SetSortingOrder> ());
				text1.GetComponent<Renderer> ().sortingOrder = 10;
				text1.GetComponent <TextMesh>().color = new Color32(255,25,25,255);
				iTween.MoveTo (text1, iTween.Hash ("y", -4.89f, "time", 0.85f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.85f);
				p_beaconMiddle.transform.position = new Vector2 (text1.transform.position.x- 0.2f ,0);
				p_beaconMiddle.transform.localScale = new Vector2 (0.1f, 12);
				Failing ();
			}

		} 
		else 
		{
			Destroy (text.GetComponent<SetSortingOrder> ());
			text.GetComponent<Renderer> ().sortingOrder = 10;
			text.GetComponent <TextMesh>().color = new Color32(255,25,25,255);
			iTween.MoveTo (text, iTween.Hash ("y", -4.89f, "time", 0.85f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (0.85f);
			p_beaconMiddle.transform.position = new Vector2 (text.transform.position.x- 0.2f ,0);
			p_beaconMiddle.transform.localScale = new Vector2 (0.1f, 12);
			Failing ();
		}
	}

	void PassTrouble ()
	{
		// Both outcomes keep input locked until NewTest builds again.
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish();    
	}

	void Failing ()
	{
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		Finish();
	}

	void InitAllfont()
	{
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}

    protected override void NewTest()
    {
		// Every spawned object goes before BuildSectionUI refills the same lists and fields, so
		// nothing from the last question is left over.
		DesstroyList (m_listEmpty);
		DesstroyList (m_listButton);
		DesstroyList (m_listGraph);
		DesstroyList (m_listGRaph1);
		DesstroyList (m_listText);

		Destroy (m_bj);
		Destroy (m_bjbd);
		Destroy (m_ground);
		Destroy (m_elevation);
		Destroy (m_text);
		Destroy (m_table);
		Destroy (m_keyboard);
		Destroy (m_button);
		Destroy (m_graph);
		Destroy (m_formula);
		m_duringAnimation = false;
		// Back to 0 so the next entry starts at the first slot.
		m_click = 0;
		BuildSectionUI();
		ChangeiOSConfirmButton (false);
    }
	void DesstroyList(List<GameObject> list)
	{
		for(int i=0;i<list.Count;i++)
		{
			// Unity's Destroy takes effect later in the frame; the list is emptied at once so it
			// can be refilled.
			Destroy (list [i]);
		}
		list.Clear ();
	}

	void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure();
	}

    void StartAnimation()
    {
        
    }

	void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress is passes out of six: 1/6, about 0.167, after the first and 1.0 after the
			// sixth.
			float percentage = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(percentage);
		}
		else
		{
			// Calls the local UpdatePlayerOnFailure, which only forwards to the base.
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}

	}

	IEnumerator WaitOnFailure()
	{
		// Delays the base OnTestFinished by one second.
		yield return new WaitForSeconds(1f);
		base.OnTestFinished();
	}
}
