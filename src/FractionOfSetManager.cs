/*
 * Runs one quiz section on fractions of a set: six rounds each show a fraction and a row of items,
 * and the player picks how many items the fraction covers. Start loads prefabs from the asset
 * bundle, generates the numbers for all six rounds at once, then builds the scene. Input arrives
 * through MouseActions: hovering an item or the zero marker highlights that many items, and a
 * click, or a confirm press on tablets, starts the Submit coroutine. Submit animates boxes and
 * connecting lines to show the answer, then compares the pick with numerator times items per part
 * and reports pass or fail through Finish. NewTest destroys every spawned object and rebuilds the
 * current round, so the three parallel number lists and m_currentTest are the state that links the
 * steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class FractionOfSetManager : SectionManager
{

	private GameObject m_bj;
	private GameObject m_text;
	private GameObject m_zero;
	private GameObject m_ice;
	private GameObject m_tree;
	private GameObject m_grade;
	private GameObject m_bd;
	private GameObject m_obj;
	private GameObject m_obj2;
	/// <summary>
	/// Index into the three number lists for the round on screen. Finish advances it only after a
	/// correct answer, so a redo or a failure rebuilds the same round.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Blocks all input in MouseActions from the moment a pick is submitted; only NewTest clears
	/// it.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	private GameObject m_bjPrefabs;
	private GameObject m_textPrefabs;
	private GameObject m_zeroPrefabs;
	private GameObject m_icePrefabs;
	private GameObject m_treePrefabs;
	private GameObject m_gradePrefabs;
	private GameObject m_bdPrefabs;
	/// <summary>
	/// Item clones for the current round, named Ie1 to IeN so that the numeric suffix is the number
	/// of items a hover or click selects.
	/// </summary>
	private List<GameObject> m_listIce = new List<GameObject>();
	/// <summary>
	/// Box outlines built by Combinedboeder1 during Submit, one per part of the displayed
	/// denominator.
	/// </summary>
	private List<GameObject> m_listEmptybd = new List<GameObject>();
	/// <summary>
	/// Prompt text and icon clones made by InitInterface, destroyed in NewTest.
	/// </summary>
	private List<GameObject> m_listText = new List<GameObject>();
	private List<GameObject> m_listBd = new List<GameObject>();
	/// <summary>
	/// Per round, how many items are laid out. InitMolecule fills the three lists together, so
	/// index i describes round i in each of them.
	/// </summary>
	private List<int> m_listdecominator = new List<int>();
	/// <summary>
	/// Per round, the denominator shown and the number of boxes drawn. It equals the item count on
	/// even rounds and is a divisor of it on some odd rounds.
	/// </summary>
	private List<int> m_listdecominator1 = new List<int>();
	/// <summary>
	/// Per round, the numerator: at least 1 and below the displayed denominator.
	/// </summary>
	private List<int> m_listmolecule = new List<int>();
	private int m_maxTest = 6;

	/// <summary>
	/// Line endpoints read by drawBundleLines and paired by index; Submit fills both lists to the
	/// same length before each draw.
	/// </summary>
	private List<Vector2> m_listvecStart = new List<Vector2>();
	private List<Vector2> m_listvecStop = new List<Vector2>();

	/// <summary>
	/// Lines currently drawn; they are destroyed and cleared before each new batch.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	private List<VectorLine> ListParatline = new List<VectorLine>();
	Vector2[] linePoints = new Vector2[2]{ Vector2.zero, Vector2.zero };
	VectorLine line;

	/// <summary>
	/// Whether the VectorCanvas has already been switched to world space. It is reset before each
	/// draw in Submit, and in NewTest because NewTest destroys that canvas.
	/// </summary>
	bool draw = false;
	
	/// <summary>
	/// Order matters: prefabs must be loaded before InitAllfont edits the text prefab, and both the
	/// round numbers and the font must be ready before BuildSectionUI clones the prefabs and
	/// InitInterface reads the lists.
	/// </summary>
	void Start ()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		InitAllfont();
		BuildSectionUI();

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Keeps prefab references only; BuildSectionUI makes the working clones.
	/// </summary>
	protected override void LoadAssetBundle(){
     	m_bjPrefabs = p_assetBundle.LoadAsset<GameObject> ("BG_section3_bj");
	    m_textPrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_text");
	    m_zeroPrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_zero");
	    m_icePrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_ice");
	    m_treePrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_tree");
	    m_gradePrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_grade");
	    m_bdPrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_bd");
	}

	/// <summary>
	/// All six rounds are generated here at once. Random.Range with ints excludes its upper bound,
	/// so each item count is between 3 and 10.
	/// </summary>
	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
	
		for(int i = 0;i < m_maxTest;i++)
		{
			int m = UnityEngine.Random.Range(3, 11);
			InitMolecule(i, m);
		}
	}
	
	/// <summary>
	/// Appends one entry to each of the three lists for round i with item count a. Even rounds show
	/// a fraction over a items. Odd rounds reduce the denominator when a has a factor of 2 or 3:
	/// a=8 becomes quarters (denominator 4), a=9 becomes thirds, and 5 and 7 stay unreduced. Each
	/// value from 3 to 10 matches exactly one branch, so the lists always keep the same length.
	/// </summary>
	private void InitMolecule(int i, int a)
	{
		if(i % 2  == 1)
		{
			if(a % 2 == 0 && a!= 2)
			{
				m_listdecominator.Add(a);
				m_listdecominator1.Add(a/2);
				// Numerator from 1 to a/2-1; for a=4 the range collapses to just 1.
				int molecule = 	UnityEngine.Random.Range(1, a/2);
				m_listmolecule.Add(molecule);
			
			}
			else if(a % 3 == 0 && a!= 3)
			{
				m_listdecominator.Add(a);
				m_listdecominator1.Add(a/3);
				// Only a=9 reaches this branch, because 6 is caught by the even case, so the
				// numerator is 1 or 2.
				int molecule = 	UnityEngine.Random.Range(1, a/3);
				m_listmolecule.Add(molecule);
			
			}
			else if((a % 2 !=0 && a % 3 != 0) || a==2 || a==3)
			{
				m_listdecominator.Add(a);
				m_listdecominator1.Add(a);
				int molecule = 	UnityEngine.Random.Range(1, a);
				m_listmolecule.Add(molecule);
			
			}
		}
		else
		{
				m_listdecominator.Add(a);
				m_listdecominator1.Add(a);
				int molecule = 	UnityEngine.Random.Range(1, a);
				m_listmolecule.Add(molecule);
		}
	}
	
	/// <summary>
	/// Spawns a item clones and spreads them evenly over 12.23 units, starting at x=-5.71. With 5
	/// items the step is 12.23/4 ≈ 3.06, so the last item sits near x=6.52. The item count is at
	/// least 3, so the divisor is never zero.
	/// </summary>
	private void InitIce(int a)
	{
		for(int i = 0; i < a ; i++)
		{
			GameObject ice = Instantiate(m_ice);
			// The suffix starts at 1, so hovering item k selects k items.
			ice.name = "Ie" + (i+1) + "";
			m_listIce.Add(ice);
		}

		float x = 12.23f;
		float w = x /(m_listdecominator[m_currentTest] -1);
		for(int i = 0; i < m_listIce.Count; i++)
		{
			m_listIce[i].transform.position = new Vector2( -5.71f + i * w, -1.95f );
		}
	}

	/// <summary>
	/// Lays out the items and the fraction prompt for m_currentTest; it runs at the end of every
	/// BuildSectionUI.
	/// </summary>
	private void InitInterface()
	{
		InitIce(m_listdecominator[m_currentTest]);

		m_grade.transform.GetChild(0).GetComponent<TextMesh>().text = m_listmolecule[m_currentTest] + "";
		// Odd rounds show the reduced denominator, so the expected answer becomes numerator times
		// items per part.
		if(m_currentTest % 2 == 0)
		{
			m_grade.transform.GetChild(1).GetComponent<TextMesh>().text = m_listdecominator[m_currentTest] + "";
		}
		else
		{
			m_grade.transform.GetChild(1).GetComponent<TextMesh>().text = m_listdecominator1[m_currentTest] + "";
		}
		
		m_grade.transform.position = new Vector2(-3.81f, 4.12f);
		
		GameObject textOfMolecule = Instantiate(m_text);
		textOfMolecule.transform.GetComponent<TextMesh>().text = "的"; 
		m_listText.Add(textOfMolecule);
		textOfMolecule.transform.position = new Vector2(-1.86f, 4.58f);
		
		// The prompt reuses child sprites of the item clone as inline icons; the second icon has
		// its renderer switched on explicitly.
		GameObject ice1 = Instantiate(m_ice.transform.GetChild(2).gameObject);
		ice1.transform.localScale = new Vector2 (0.8f, 0.8f);
		ice1.transform.position = new Vector2(-0.59f, 4f);
		m_listText.Add(ice1);
		
		GameObject textOfMolecule1 = Instantiate(m_text);
		textOfMolecule1.transform.GetComponent<TextMesh>().text = "装有"; 
		textOfMolecule1.transform.position = new Vector2(1.3f, 4.58f);
		m_listText.Add(textOfMolecule1);
		
		GameObject ice2 = Instantiate(m_ice.transform.GetChild(1).gameObject);
		ice2.transform.localScale = new Vector2 (0.8f, 0.8f);
		ice2.transform.position = new Vector2(3.13f, 4.19f);
		ice2.GetComponent<SpriteRenderer>().enabled = true;
		m_listText.Add(ice2);
	}

	/// <summary>
	/// Builds one rectangular outline from two copies of child n as the sides and two copies of
	/// child m as the bottom and top, groups them under a new empty parent and appends that parent
	/// to list. The pieces become children 0 to 3 in the order they are parented, and Submit relies
	/// on this when it reads child 0's height and child 2's width.
	/// </summary>
	private void Combinedboeder1(int n, int m, List<GameObject> list)
	{
		GameObject Molecule01 = Instantiate(m_bd.transform.GetChild(n).gameObject);
		GameObject Molecule02 = Instantiate(m_bd.transform.GetChild(n).gameObject);
		GameObject Decominator01 = Instantiate(m_bd.transform.GetChild(m).gameObject);
		GameObject Decominator02 = Instantiate(m_bd.transform.GetChild(m).gameObject);
		


		// On odd rounds each box must span several items, so the horizontal pieces are widened by
		// a fixed scale for each reduced denominator: 8 items in quarters get a 2.5 stretch and 9
		// items in thirds get 3.3. Even rounds keep the prefab size, one item per box.
		if(m_currentTest % 2 == 1)
		{
			if(m_listdecominator[m_currentTest]/ m_listdecominator1[m_currentTest] == 2)
			{
				switch(m_listdecominator1[m_currentTest])
				{
					case 5:Decominator01.transform.localScale = new Vector2(2.05f, 1.2f);
							break;
					case 4:Decominator01.transform.localScale = new Vector2(2.5f, 1.2f);
							break;
					case 3:Decominator01.transform.localScale = new Vector2(3f, 1.2f);
							break;
					case 2:Decominator01.transform.localScale = new Vector2(4.5f, 1.2f);
							break;
					default:
							break;
				}
			}
			else if(m_listdecominator[m_currentTest]/ m_listdecominator1[m_currentTest] == 3)
			{
				switch(m_listdecominator1[m_currentTest])
				{
					case 3:Decominator01.transform.localScale = new Vector2(3.3f, 1.2f);
							break;
				}
			}
			Decominator02.transform.localScale = Decominator01.transform.localScale;
		}
		
		
		
		
		// Sizes are read after scaling, so the right side and the top are placed using the
		// stretched width and the side height.
		float molecule_01X = Molecule01.GetComponent<SpriteRenderer>().bounds.size.x;
		float molecule_01Y = Molecule01.GetComponent<SpriteRenderer>().bounds.size.y;
		float decominator_01X = Decominator01.GetComponent<SpriteRenderer>().bounds.size.x;
		float decominator_01Y = Decominator01.GetComponent<SpriteRenderer>().bounds.size.y;
		GameObject Fraction = new GameObject();
		
		Molecule02.transform.position = new Vector2(Molecule01.transform.position.x + decominator_01X, Molecule01.transform.position.y);
		Decominator01.transform.position = Molecule01.transform.position;
		Decominator02.transform.position = new Vector2(Decominator01.transform.position.x, Decominator01.transform.position.y + molecule_01Y);
		
		Molecule01.transform.parent = Fraction.transform;
		Molecule02.transform.parent = Fraction.transform;
		Decominator01.transform.parent = Fraction.transform;
		Decominator02.transform.parent = Fraction.transform;
		
		list.Add(Fraction);

			
	}

	/// <summary>
	/// Rebuilds the whole scene for m_currentTest. The working clones are first spawned at
	/// (100,100), and the visible ones are then moved into place.
	/// </summary>
	protected override void BuildSectionUI(){

		// Parks the player below the view; PassTrouble and Failing later move it into view.
		p_player.transform.position = new Vector2(-7f, -10f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 12;

		p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);

		m_bj = Instantiate(m_bjPrefabs, new Vector2(100f, 100f), Quaternion.identity);
		GameObject background = GameObject.Find("Background");
		// The scene background takes this section's sprite from the clone.
		background.GetComponent<SpriteRenderer>().sprite =  m_bj.GetComponent<SpriteRenderer>().sprite;
		m_text = Instantiate(m_textPrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_zero = Instantiate(m_zeroPrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_ice = Instantiate(m_icePrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_tree = Instantiate(m_treePrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_grade = Instantiate(m_gradePrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_bd = Instantiate(m_bdPrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_tree.transform.position = new Vector2(0f, 0.8f);
		m_zero.transform.position = new Vector2(-7.35f, -1.43f);
		// Named so that the shared Ie/ze name parsing reads its count as 0.
		m_zero.name = "ze0";
		InitInterface();
		
	}

	/// <summary>
	/// Leaves m_currentTest unchanged, so the same round is rebuilt with the same numbers.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Tablet input takes two steps. An enter event on an item highlights it, records it as the
	/// candidate in m_obj2 and enables the confirm button. A later down event on the confirm button
	/// then submits that candidate.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString){
		if(sender!= p_iOSConfirmButton)
		{
			m_obj = sender;
		}
		
		if(sender != p_iOSConfirmButton){
			string conditionString = sender.name.Substring(0,2);
			if(conditionString == "Ie" || conditionString == "ze") {
				if(eventString == "enter")  {
					ChangeiOSConfirmButton(true);
					MouseExit();
					m_obj = sender;
					MouseEnter(m_obj);
					m_obj2 = m_obj;
				}
			}
		} else if(sender == p_iOSConfirmButton){
			string conditionString = m_obj2.name.Substring(0,2);
			if(conditionString == "Ie" || conditionString == "ze") {
				if(eventString == "down") {
					ChangeiOSConfirmButton(false);
					m_duringAnimation = true;
					MouseDown(m_obj2);
				}
			}
		}
	}
	/// <summary>
	/// Filters events in order: they are ignored while a submission animates, then the base handler
	/// runs and a blocked state stops further handling. Redo rebuilds the round, and children of
	/// the status bar stop here. Only senders whose name starts with Ie or ze count as answers.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		if(m_duringAnimation){
			return;
		}
		
		base.MouseActions(sender, eventString);
		if(p_blocked){
			return;
		}

		if(sender == p_redo){
			if(eventString == "down"){	
				RedoCurrentTest();
				ChangeiOSConfirmButton(false);	
			}
		}
		
		if(sender.transform.parent == p_statusBar.transform){
			return;
		}
		
		if(ResourceManager.Instance.isTablet){
			iOSMouseActions(sender, eventString);	
		} else {
			string conditionString = sender.name.Substring(0,2);
			if(conditionString == "Ie" || conditionString == "ze") {
				if(eventString == "enter")  {
					m_obj = sender;
					MouseEnter(m_obj);
					m_obj2 = m_obj;
				}
				
				// On desktop a click submits whatever was clicked, without a confirm step.
				if(eventString == "down") {
					m_duringAnimation = true;
					m_obj2 = sender;
					MouseDown(m_obj2);
				}
				
				if(eventString == "exit") {
					MouseExit();
				}	
			}
		}
	}
	/// <summary>
	/// Previews a pick by parsing the count from the name after its two-letter prefix. It then
	/// shows overlays on the first count items at alpha 150, or for ze0 clears every overlay and
	/// swaps the zero marker to its second sprite.
	/// </summary>
	private void MouseEnter(GameObject obj)
	{
		string name = obj.name;
		int num = int.Parse(name.Substring(2, name.Length - 2));
		if(name.Substring(0, 2) == "ze")
		{
			m_zero.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_zero.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			for(int i = 0; i < m_listIce.Count; i++)
			{
				m_listIce[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				m_listIce[i].transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
			}	
		}
		else if(name.Substring(0, 2) == "Ie")
		{
			m_zero.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			m_zero.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			for(int i = 0; i < num; i++)
			{
				m_listIce[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				m_listIce[i].transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(255,255,255,150);
			}
		}
	}
	
	/// <summary>
	/// Applies the same highlighting as MouseEnter but fully opaque, then passes the chosen object
	/// to Submit. Both callers set m_duringAnimation before calling.
	/// </summary>
	private void MouseDown(GameObject obj)
	{
		string name = obj.name;
		int num = int.Parse(name.Substring(2, name.Length - 2));
		if(name.Substring(0, 2) == "ze")
		{
			m_zero.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_zero.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			for(int i = 0; i < m_listIce.Count; i++)
			{
				m_listIce[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				m_listIce[i].transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
			}	
		}
		else if(name.Substring(0, 2) == "Ie")
		{
			m_zero.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			m_zero.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			for(int i = 0; i < num; i++)
			{
				m_listIce[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				m_listIce[i].transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
			}
		}

		StartCoroutine(Submit(obj));
	}
	
	/// <summary>
	/// Restores the zero marker's first sprite and hides every item overlay.
	/// </summary>
	private void MouseExit()
	{
		m_zero.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
		m_zero.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
		for(int i = 0; i < m_listIce.Count; i++)
		{
			m_listIce[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			m_listIce[i].transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
		}	
	}
	
	/// <summary>
	/// Plays the explanation and then grades the pick. First the denominator flies to a point under
	/// the prompt, one box is drawn per part, and lines run from the text to each box. Then the
	/// numerator flies the same way, and lines go to the first numerator boxes, which turn white
	/// while the rest stay gray. Waits between steps match the 0.5 s tweens.
	/// </summary>
	IEnumerator Submit(GameObject gameobj)
	{
		yield return new WaitForSeconds(0.1f);
		
		GameObject textToUp1 = Instantiate(m_text);
		textToUp1.transform.position = m_grade.transform.GetChild(1).transform.position;
		textToUp1.GetComponent<TextMesh>().text = m_grade.transform.GetChild(1).GetComponent<TextMesh>().text;
		m_grade.transform.GetChild(1).GetComponent<TextMesh>().color = new Color32(165,165,165,255);
		iTween.MoveTo (textToUp1,iTween.Hash ("x", - 0.57f, "y", 3.10f, "time", 0.5f,"easetype",iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.55f);
		// Boxes are built only after the tween finishes, 0.55 s after it starts.
		for(int i = 0; i < m_listdecominator1[m_currentTest]; i++)
		{
			Combinedboeder1(0,1,m_listEmptybd);
		}

		if(m_currentTest % 2 == 0)
		{
			for(int i = 0; i < m_listEmptybd.Count; i++)
			{
				m_listEmptybd[i].transform.position = new Vector2(m_listIce[i].transform.position.x, m_listIce[i].transform.position.y);
			}
		}
		else
		{
			for(int i = 0; i < m_listEmptybd.Count; i++)
			{
				m_listEmptybd[i].transform.position = new Vector2(m_listIce[i].transform.position.x, m_listIce[i].transform.position.y);
			}
			// For a reduced round, box i is moved to item i times the items per part: 8 items in
			// quarters put boxes on items 0, 2, 4 and 6, and 9 items in thirds put them on items
			// 0, 3 and 6. Only the x is taken from that item, because all items share one y.
			switch(m_listEmptybd.Count)
			{
				case 2 :if(m_listdecominator[m_currentTest] == 4)
						{
							for(int i = 0; i < m_listEmptybd.Count ;i++)
							{
								m_listEmptybd[i].transform.position = new Vector2(m_listIce[i*2].transform.position.x, m_listIce[i].transform.position.y);
							}
						}
						break;
				case 3 : if(m_listdecominator[m_currentTest] == 6)
						{
							for(int i = 0; i < m_listEmptybd.Count ;i++)
							{
								m_listEmptybd[i].transform.position = new Vector2(m_listIce[i*2].transform.position.x, m_listIce[i].transform.position.y);
							}
						}
						else if(m_listdecominator[m_currentTest] == 9)
						{
							for(int i = 0; i < m_listEmptybd.Count ;i++)
							{
								m_listEmptybd[i].transform.position = new Vector2(m_listIce[i*3].transform.position.x, m_listIce[i].transform.position.y);
							}
						}
						break;
				case 4 : if(m_listdecominator[m_currentTest] == 8)
						{
							for(int i = 0; i < m_listEmptybd.Count ;i++)
							{
								m_listEmptybd[i].transform.position = new Vector2(m_listIce[i*2].transform.position.x, m_listIce[i].transform.position.y);
							}
						}
						break;
				case 5 : if(m_listdecominator[m_currentTest] == 10)
						{
							for(int i = 0; i < m_listEmptybd.Count ;i++)
							{
								m_listEmptybd[i].transform.position = new Vector2(m_listIce[i*2].transform.position.x, m_listIce[i].transform.position.y);
							}
						}
						break;
			}
		}

		// Boxes sit behind everything (-11) while the lines are drawn; afterwards they are raised
		// to 11 and tinted gray.
		for(int i = 0; i < m_listEmptybd.Count; i++)
		{
			for(int j = 0; j < m_listEmptybd[i].transform.childCount; j++){
				m_listEmptybd[i].transform.GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = -11;
			}
		}
		
		
		draw = false;
		for (int i = 0; i < m_listdecominator1[m_currentTest]; i++)
		{
			// Each line runs from 1 unit below the flown text to a point above the box's top
			// center, using child 2's width and child 0's height.
			m_listvecStop.Add(new Vector2(m_listEmptybd[i].transform.position.x - 0.65f + m_listEmptybd[i].transform.GetChild(2).GetComponent<SpriteRenderer>().bounds.size.x / 2f, 
										  m_listEmptybd[i].transform.position.y + m_listEmptybd[i].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y / 2f + 0.45f));
			m_listvecStart.Add(new Vector2(textToUp1.transform.position.x, textToUp1.transform.position.y - 1f));
		}
		drawBundleLines();

		yield return new WaitForSeconds(0.5f);
		for(int i = 0; i < m_listEmptybd.Count; i++)
		{
			for(int j = 0; j < m_listEmptybd[i].transform.childCount; j++){
				m_listEmptybd[i].transform.GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = 11;
				m_listEmptybd[i].transform.GetChild(j).GetComponent<SpriteRenderer>().color = new Color32(165,165,165,120);
			}
		}

		yield return new WaitForSeconds(0.5f);
		
		// Clears the first batch of endpoints so the second draw starts from empty lists.
		m_listvecStop.Clear();
		m_listvecStart.Clear();
		for(int i = 0; i < ListLines.Count; i++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		
		
		textToUp1.transform.position = m_grade.transform.GetChild(0).transform.position;
		textToUp1.GetComponent<TextMesh>().text = m_grade.transform.GetChild(0).GetComponent<TextMesh>().text;
		m_grade.transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(165,165,165,255);
		iTween.MoveTo (textToUp1,iTween.Hash ("x",-0.57f, "y", 3.10f, "time", 0.5f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.55f);
		
		draw = false;
		
		// Lines go only to the first numerator boxes, marking the selected parts.
		for (int i = 0; i < m_listmolecule[m_currentTest]; i++)
		{
			m_listvecStop.Add(new Vector2(m_listEmptybd[i].transform.position.x - 0.65f + m_listEmptybd[i].transform.GetChild(2).GetComponent<SpriteRenderer>().bounds.size.x / 2f, 
										  m_listEmptybd[i].transform.position.y + m_listEmptybd[i].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y / 2f + 0.45f));
			m_listvecStart.Add(new Vector2(textToUp1.transform.position.x, textToUp1.transform.position.y - 1f));
		}
		drawBundleLines();
		
		yield return new WaitForSeconds(0.5f);
		
		Destroy(textToUp1);
		
		for(int i = 0; i < ListLines.Count; i++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		
		for(int i = 0; i < m_listmolecule[m_currentTest]; i++)
		{
			for(int j = 0; j < m_listEmptybd[i].transform.childCount; j++){
			m_listEmptybd[i].transform.GetChild(j).GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
			}
		}
		
		
		// Items per part, which is 1 on even rounds. The expected count is the numerator times
		// this: 3 quarters of 8 items expects 6.
		int times = m_listdecominator[m_currentTest]/ m_listdecominator1[m_currentTest];
		if(m_listmolecule[m_currentTest] * times == int.Parse(gameobj.name.Substring(2)))
		{
			PassTrouble();
		}
		else if(m_listmolecule[m_currentTest] * times > int.Parse(gameobj.name.Substring(2)))
		{
			// Too few picked: items from the pick up to the expected count turn red and drop 4
			// units. Picking Ie4 when 6 are expected drops indices 4 and 5, and the beacon marks
			// the left edge of index 4.
			for(int i = int.Parse(gameobj.name.Substring(2)); i < m_listmolecule[m_currentTest] * times; i++)
			{
				m_listIce[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				m_listIce[i].transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.red;
				m_listIce[i].transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(255,0,0,200);
				m_listIce[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 10;
				iTween.MoveTo (m_listIce[i].transform.GetChild(1).gameObject,iTween.Hash ("y",m_listIce[i].transform.GetChild(1).gameObject.transform.position.y - 4, "time", 0.8f,"easetype",iTween.EaseType.linear));
			}
			p_beaconMiddle.transform.position = new Vector2(m_listIce[int.Parse(gameobj.name.Substring(2))].transform.GetChild(1).transform.position.x - m_listIce[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.x / 2f, 0);
			// Waits for the 0.8 s drop before ending the round.
			yield return new WaitForSeconds(0.85f);
			Failing();
		}
		else if(m_listmolecule[m_currentTest] * times < int.Parse(gameobj.name.Substring(2)))
		{
			// Too many picked: the extra highlighted items drop, and the beacon marks the left
			// edge of the first surplus item, at the index equal to the expected count.
			for(int i = m_listmolecule[m_currentTest] * times; i < int.Parse(gameobj.name.Substring(2)); i++)
			{
				m_listIce[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 10;
				iTween.MoveTo (m_listIce[i].transform.GetChild(1).gameObject,iTween.Hash ("y",m_listIce[i].transform.GetChild(1).gameObject.transform.position.y - 4, "time", 0.8f,"easetype",iTween.EaseType.linear));
			}
			p_beaconMiddle.transform.position = new Vector2(m_listIce[m_listmolecule[m_currentTest] * times].transform.GetChild(1).transform.position.x - m_listIce[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.x / 2f, 0);
			yield return new WaitForSeconds(0.85f);
			Failing();
		}
		

	}

	/// <summary>
	/// Disables every item collider and the zero marker's collider, so the finished round gets no
	/// more hover or click events.
	/// </summary>
	void TurnBox()
	{
		for(int i = 0; i< m_listIce.Count;i++)
		{
			m_listIce[i].GetComponent<BoxCollider2D>().enabled = false;
		}
		m_zero.GetComponent<BoxCollider2D>().enabled = false;
	}
	
	/// <summary>
	/// Shows the player and keeps input locked before Finish reports the result; Failing differs
	/// only in the result flag.
	/// </summary>
	void PassTrouble()
	{
		p_player.transform.position = new Vector2(-8.59f, -4.17f);
		m_duringAnimation = true;
		TurnBox();
		m_currentTestIsCorrect = true;
		Finish();
	}
	void Failing()
	{
		p_player.transform.position = new Vector2(-8.59f, -4.17f);
		m_duringAnimation = true;
		TurnBox();
		m_currentTestIsCorrect = false;
		Finish();
	}
	
	
	
	/// <summary>
	/// Destroys all spawned objects, the Vectrosity canvas and the working clones, clears the
	/// endpoint lists, unlocks input and rebuilds from BuildSectionUI for the current
	/// m_currentTest.
	/// </summary>
	protected override void NewTest(){
		DesstroyList(m_listIce);
		DesstroyList(m_listEmptybd);
		DesstroyList(m_listText);
		DesstroyList(m_listBd);
		m_listvecStop.Clear();
		m_listvecStart.Clear();
		Destroy(m_bj);
		Destroy(m_text);
		Destroy(m_zero);
		Destroy(m_ice);
		Destroy(m_tree);
		Destroy(m_grade);
		Destroy(m_bd);
		if(GameObject.Find("obj") != null)
		{
			Destroy(GameObject.Find("obj"));
		}
		if(GameObject.Find("VectorCanvas") != null)
		{
			Destroy(GameObject.Find("VectorCanvas"));
		}
		m_duringAnimation = false;
		draw = false;
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}

	private void DesstroyList(List<GameObject> list)
	{
		for(int i = 0; i < list.Count; i++)
		{
			Destroy(list[i]);
		}
		list.Clear();
	}
	
	private void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure();
	}
	
	private void StartAnimation(){

	}

	/// <summary>
	/// A pass advances the round before computing progress, so the third pass reports 3/6 = 0.5. A
	/// failure leaves the round unchanged.
	/// </summary>
	void Finish()
	{	

		if(m_currentTestIsCorrect){	
			m_currentTest++;
			float progress = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
		
	}
	
	private IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds(1f);	
		OnTestFinished();	
	}

	/// <summary>
	/// Replaces all drawn lines with one dark gray line of width 0.05 for each pair in the endpoint
	/// lists. The first time a canvas exists while draw is false, it is switched to world space
	/// with sorting order 10 so the lines sort together with the sprites.
	/// </summary>
	private void drawBundleLines()
	{
		for(int i = 0; i < ListLines.Count; i++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		for(int i = 0; i < m_listvecStop.Count; i++)
		{
			linePoints[0] = m_listvecStart[i];
			linePoints[1] = m_listvecStop[i];
			line = new VectorLine("Line", linePoints,p_defaultMaterial, 0.05f);
			line.SetColor(new Color32(43, 42, 42, 255));
			line.Draw();
			ListLines.Add(line);
		}
		if(GameObject.Find("VectorCanvas") && !draw)
		{
			draw = true;
			GameObject VectorCanvas = GameObject.Find("VectorCanvas");
			VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			VectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
		}
		
	}
	
	/// <summary>
	/// Sets the font and its material on the text prefab itself, so every later clone of m_text,
	/// including the prompt text, uses them.
	/// </summary>
	private void InitAllfont()
	{
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	
	
}
