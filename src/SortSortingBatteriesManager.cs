/*
 * Runs a sorting round of seven tests: each test shows 2 plus the current level numbered boxes
 * along the bottom and scatters matching items over a grid, and the player drags each item onto
 * the box with the same number. Start loads the prefabs, rolls the numbers for every test and
 * builds the first one. MouseActions starts and ends a drag, Update moves the held item with the
 * pointer, and MoveObj drops it into its box or tweens it back. Each tween ends in ContinueClick,
 * which unlocks input or, once no items remain, calls Finish.
 */
using UnityEngine;
using System.Collections.Generic;
public class SortSortingBatteriesManager : SectionManager 
{
	private GameObject m_parent;
	private GameObject m_iosClickObj;
	private int m_currentTest ;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;
	private int[][] m_Num;//卡片上两位数
	/// <summary>
	/// Per test and card, how many items (1 to 9) are spawned for that card's number.
	/// </summary>
	private int[][] m_Num1;
	/// <summary>
	/// The 50 grid slots items are scattered over.
	/// </summary>
	private Vector3[] m_pos;
	private bool m_isDown;
	/// <summary>
	/// Where the held item was picked up, so a wrong drop can return it there.
	/// </summary>
	private Vector3 m_isPos;
	private int m_maxTest = 7;
	
	private GameObject m_BK;
	private GameObject m_BK1;
	private GameObject m_HeziPrefab;
	private GameObject m_SCPrefab;
	private List<GameObject> m_HeZi = new List<GameObject> ();
	private List<GameObject> m_moveObj = new List<GameObject> ();
	/// <summary>
	/// Slots chosen for the current test's items in creation order, kept so a redo puts every item
	/// back where it was.
	/// </summary>
	private List<Vector3> m_posIndex = new List<Vector3>();
	// Use this for initialization
	void Start () 
	{
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if (!p_blocked && m_isDown && m_iosClickObj) 
		{
			// Using the camera's negated z as the depth puts the point on world z 0 when the
			// camera sits on the negative z axis.
			Vector3 d = new Vector3 (Input.mousePosition.x, Input.mousePosition.y,-Camera.main.transform.position.z);
			Vector3 v = Camera.main.ScreenToWorldPoint (d);
			m_iosClickObj.transform.position =v;
			
		}
	}
	
	protected override void LoadAssetBundle()
	{
		Font myFont = ResourceManager.Instance.defaultChineseFont;
		m_BK = p_assetBundle.LoadAsset<GameObject> ("Section1_bj_0");
		m_BK1 = p_assetBundle.LoadAsset<GameObject> ("Section1_bj_1");
		m_HeziPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_HeZi");
		m_HeziPrefab.transform.Find ("text").GetComponent<TextMesh>().font = myFont;
		m_HeziPrefab.transform.Find ("text").GetComponent<MeshRenderer>().material = myFont.material;
		m_SCPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_SC");
		
		
	}
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest][];
		
		for(int i=0;i<m_maxTest;i++)
		{
			m_Num[i] = new int[2+m_currentLevel];
			m_Num1[i] = new int[2+m_currentLevel];
			for(int j=0;j<m_Num[i].Length;j++)
			{
				// Below level 2 each card gets a tens digit 0 to 7 and a units digit 0 to 3, e.g.
				// 5 and 2 give 52. From level 2 every card takes the first card's tens digit, so
				// only the units digit tells the cards apart.
				if(m_currentLevel<2)
				{
					m_Num[i][j] = Random.Range (0,8)*10+Random.Range (0,4);
				}
				else
				{
					m_Num[i][j] = (j==0?Random.Range (0,8)*10:m_Num[i][0]/10*10)+Random.Range (0,4);
				}
				m_Num1[i][j] = Random.Range (1,10);
				
				
				// A value equal to an earlier card's steps j back, so that card is rolled again
				// and numbers in a test stay distinct.
				for(int k=0;k<j;k++)
				{
					if(m_Num[i][j] == m_Num[i][k])
					{
						j--;
					}
				}
			}
		}
		
		m_pos = new Vector3[50];
		int l = 0;
		for(int i=0;i<5;i++)
		{
			for(int j=0;j<10;j++)
			{
				// Rows run down in steps of 1.3 and columns right in steps of 1.2, with even slots
				// nudged down 0.1 and odd ones up 0.1. Slot 11 is row 1, column 1: (-4.2, 2.9).
				m_pos[l] = new Vector3(-5.4f+j*1.2f,4.1f-i*1.3f+(l%2==0?-0.1f:0.1f),0);
				l++;
			}
		}
		m_currentTestIsCorrect = true;
		GameObject.Find ("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		GameObject g = Instantiate (m_BK1);
		g.transform.position = new Vector3 (0,5.6f,0);
		
	}
	
	protected override void BuildSectionUI()
	{
		m_parent = new GameObject ("Parent");
		List<Vector3> pos = new List<Vector3> ();
		for(int i=0;i<m_pos.Length;i++)
		{
			pos.Add (new Vector3(m_pos[i].x,m_pos[i].y,0));
		}
		// After a correct test fresh slots are drawn. After a redo the saved ones are reused,
		// which works because the numbers and counts of the current test are unchanged, so items
		// are created in the same order.
		if(m_currentTestIsCorrect)
		{
			m_posIndex.Clear();
		}
		GameObject gg = null;
		for(int i=0;i<m_Num[m_currentTest].Length;i++)
		{
			string j = (m_Num[m_currentTest][i]/10).ToString();
			string j1 = (m_Num[m_currentTest][i]%10).ToString();
			m_HeZi.Add (Instantiate(m_HeziPrefab));
			m_HeZi[i].name = m_Num[m_currentTest][i].ToString();
			if(m_Num[m_currentTest].Length==2)
			{
				m_HeZi[i].transform.position = new Vector3(-2.5f+i*5f,-3.5f);
			}else if(m_Num[m_currentTest].Length==3)
			{
				m_HeZi[i].transform.position = new Vector3(-4f+i*4f,-3.5f);
			}else
			{
				m_HeZi[i].transform.position = new Vector3(-4.5f+i*3f,-3.5f);
			}
			m_HeZi[i].transform.SetParent (m_parent.transform);
			// The sprite is looked up under the prefab as tens digit, then units digit.
			m_HeZi[i].transform.Find ("SC").GetComponent<SpriteRenderer>().sprite = m_SCPrefab.transform.Find (j).Find (j1).GetComponent<SpriteRenderer>().sprite;
			for(int k=0;k<m_Num1[m_currentTest][i];k++)
			{
				gg = Instantiate (m_SCPrefab.transform.Find (j).Find (j1).gameObject);
				// Items share their box's name; MoveObj matches a drop by comparing these names.
				gg.name = m_Num[m_currentTest][i].ToString();
				gg.AddComponent<OnMouseAction>();
				gg.transform.localScale = new Vector3(0.6f,0.6f);
				gg.transform.SetParent (m_parent.transform);
				m_moveObj.Add (gg);
				if(!m_currentTestIsCorrect)
				{
					m_moveObj[m_moveObj.Count-1].transform.position = m_posIndex[m_moveObj.Count-1];
				}else
				{
					int q = Random.Range (0,pos.Count);
					m_posIndex.Add (new Vector3(pos[q].x,pos[q].y,0));
					// Taking the slot out of the pool keeps two items from sharing a slot.
					pos.Remove (pos[q]);
					m_moveObj[m_moveObj.Count-1].transform.position = m_posIndex[m_posIndex.Count-1];
				}
				
			}
		}
		// Resetting here means only a redo issued after this build changes how the next build
		// places items.
		m_currentTestIsCorrect = true;
		p_player.SetActive (false);
		p_player.transform.position = new Vector3 (-9f, -4f, 0);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 100;
	}
	
	
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is ignored while a drop tween runs, so a second item can't be grabbed
		// mid-animation.
		if(m_duringAnimation)
			return;
		base .MouseActions (sender, eventString);
		if(p_blocked) 
			return;
		
		if (sender == p_redo && eventString == "down") 
		{
			RedoCurrentTest();
		}
		
		
		if (sender.transform.parent == p_statusBar.transform) 
		{
			return;
		}
		if(eventString=="enter" && !m_isDown)
		{
			sender.transform.localScale = new Vector3(0.8f,0.8f);
		}
		if(eventString=="down")
		{
			sender.transform.localScale = new Vector3(0.8f,0.8f);
			// Draws the held item above the others until ContinueClick sets it back to 2.
			sender.GetComponent<SpriteRenderer>().sortingOrder = 10;
			m_iosClickObj = sender;
			m_isPos = sender.transform.position;
			m_isDown = true;
		}
		if (eventString == "exit"  && !m_isDown) 
		{
			sender.transform.localScale = new Vector3(0.6f,0.6f);
		}
		if(eventString == "up")
		{
			sender.transform.localScale = new Vector3(0.6f,0.6f);
			m_isDown = false;
			// Locks input until ContinueClick or NewTest clears the flag.
			m_duringAnimation = true;
			MoveObj();
		}
	}
	
	protected override void NewTest()
	{
		// Boxes and items are all children of m_parent, so this removes the whole test.
		Destroy (m_parent);
		m_HeZi.Clear();
		m_moveObj.Clear ();
		BuildSectionUI ();
		m_duringAnimation = false;
	}
	void RedoCurrentTest()
	{
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		
		// Makes BuildSectionUI reuse the saved slots instead of drawing new ones.
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	void Finish()
	{
		p_player.SetActive(true);
		if (m_currentTestIsCorrect) 
		{
			m_currentTest++;
			// After the third test this is 3/7, about 0.43.
			float progress = (float)m_currentTest/ (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (progress);
		}else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure ();
		}
	}
	void MoveObj()
	{
		bool _isTure = false;
		for(int i=0;i<m_HeZi.Count && !_isTure && m_iosClickObj;i++)
		{
			
			float z = Mathf.Abs(m_iosClickObj.transform.position.x-m_HeZi[i].transform.position.x);
			float y = Mathf.Abs(m_iosClickObj.transform.position.y-m_HeZi[i].transform.position.y);
			
			
			// A hit needs the item's centre within half the box's rendered width and height of the
			// box's centre, and the same name.
			if(z<m_HeZi[i].GetComponent<Renderer>().bounds.size.x/2)
			{
				if(y<m_HeZi[i].GetComponent<Renderer>().bounds.size.y/2 && m_HeZi[i].name == m_iosClickObj.name)
				{
					_isTure = true;
					// With its collider and mouse handler gone, a sorted item can't be dragged
					// again, and removing it from m_moveObj counts it as done.
					Destroy (m_iosClickObj.GetComponent<BoxCollider2D>());
					Destroy (m_iosClickObj.GetComponent<OnMouseAction>());
					m_moveObj.Remove(m_iosClickObj);
					// The box text is a running count of items sorted into it, so it must parse as
					// an integer.
					int l =int.Parse (m_HeZi[i].transform.Find ("text").GetComponent<TextMesh>().text);
					l++;
					m_HeZi[i].transform.Find ("text").GetComponent<TextMesh>().text = l.ToString();
					iTween.MoveTo (m_iosClickObj,iTween.Hash("x",m_HeZi[i].transform.position.x,"y",m_HeZi[i].transform.position.y,"easeType","linear","time",0.2f,"oncomplete","ContinueClick","onCompleteTarget",gameObject));
					
				}
			}

		}
		if(!_isTure)
		{
			if(!m_iosClickObj){
				ContinueClick();
			}else{
				iTween.MoveTo (m_iosClickObj,iTween.Hash("x",m_isPos.x,"y",m_isPos.y,"easeType","linear","time",1f,"oncomplete","ContinueClick","onCompleteTarget",gameObject));
			}
		}
	}
	void ContinueClick()
	{
		if(m_iosClickObj){
			m_iosClickObj.GetComponent<SpriteRenderer>().sortingOrder = 2;
		}
		m_iosClickObj = null;
		// With every item sorted, input stays locked while Finish runs.
		if(m_moveObj.Count < 1)
		{
			Finish();
			
		}else
		{
			m_duringAnimation = false;
		}
	}
	
}
