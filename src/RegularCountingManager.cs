/*
 * Runs a section of a counting exercise made of 7 tests, each showing 2 or 3 distinct objects with
 * a column of tally pieces under each, whose total the player enters as a two-digit number per
 * object. InitGameVariables picks every test's objects and counts up front, and BuildSectionUI
 * builds the scene for test m_currentTest from those arrays. MouseActions moves a digit keypad
 * through the answer slots of the border, counting entered digits in m_index. When the last slot
 * is filled, MyAnimation joins each column of pieces to its hidden number with lines, which Update
 * draws while m_isDrawLine is set, then checks each slot in order and ends in Finish.
 * LoadAssetBundle must run before LoadFont, and InitGameVariables before BuildSectionUI, because
 * each reads what the earlier one fills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class RegularCountingManager : SectionManager {

	/// <summary>
	/// Scene copies of the chosen objects, in answer order; index i here matches answer slot i and
	/// m_fangzhengList[i].
	/// </summary>
	private List<GameObject> m_objectList = new List<GameObject> ();
	private List<GameObject> m_choiceList = new List<GameObject> ();
	/// <summary>
	/// Number labels, one per answer, kept hidden until MyAnimation reveals and checks them.
	/// </summary>
	private List<GameObject> m_showNumList = new List<GameObject> ();
	private GameObject m_blackBoard;
	private GameObject m_object;
	private GameObject m_parent;
	private GameObject m_border;
	private GameObject m_choice;
	private GameObject m_fangzheng;
	private GameObject m_showNum;
	/// <summary>
	/// On tablets, the keypad button or Back button pressed with "down"; an "up" only counts as a
	/// press while this is set, and "exit" clears it.
	/// </summary>
	private GameObject m_iosObj;
    private Sprite m_BGPrefab;
    private GameObject m_blackBoardPrefab;
	private GameObject m_objectPrefab;
	private GameObject m_borderPrefab;
	private GameObject m_border1Prefab;
	private GameObject m_choicePrefab;
	private GameObject m_fangzhengPrefab;
	private GameObject m_showNumPrefab;
	/// <summary>
	/// Number of tests in the section; it sizes the per-test arrays and is the divisor for progress
	/// in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Start and end anchors for the counting lines, filled in parallel so entry k of each list
	/// makes one line.
	/// </summary>
	private List<GameObject> m_lineStartPos = new List<GameObject>();
	private List<GameObject> m_lineEndPos = new List<GameObject>();
	/// <summary>
	/// Tally pieces for each answer of the current test, rebuilt by BuildSectionUI.
	/// </summary>
	private List<GameObject>[] m_fangzhengList;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Set while the result animation runs; it blocks Redo and the return, info and gold buttons
	/// until NewTest clears it.
	/// </summary>
	private bool m_controlRedo;

	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Reused two-point buffer that drawBundleLines overwrites for every line it creates.
	/// </summary>
	private Vector2[] linePoints = new Vector2[]
    {
        new Vector2(Vector2.zero.x,Vector2.zero.y),new Vector2(Vector2.zero.x,Vector2.zero.y)
    };

	/// <summary>
	/// Per test, the child indices of the chosen objects inside the object prefab, with no repeats.
	/// </summary>
	private List<int>[] m_randomNum;
	/// <summary>
	/// Per test, the count for each chosen object, with no repeats: 1 to 9 below level 2, 1 to 99
	/// at level 2.
	/// </summary>
	private List<int>[] m_num;
	/// <summary>
	/// Per test, a value from 0 to 9 whose parity picks 2 answers (even) or 3 answers (odd) at
	/// level 2.
	/// </summary>
	private int[] m_rndNum;
	/// <summary>
	/// Number of digits entered so far in the current test, from 0 up to 6, two per answer slot.
	/// </summary>
	private int m_index;
	private bool m_isDrawLine;
	private VectorLine line;


	// Use this for initialization
	void Start () {
		// Order matters: LoadFont edits prefabs that LoadAssetBundle loads, and BuildSectionUI
		// reads the data that InitGameVariables draws.
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () {
		// The line canvas is kept only while lines are drawn; in any other unblocked frame it is
		// destroyed, which clears the last lines.
		if(p_blocked == false)
		{
			if(m_isDrawLine)
			{
				drawBundleLines(m_lineStartPos,m_lineEndPos);
			}else if(GameObject.Find("VectorCanvas"))
			{
				Destroy(GameObject.Find("VectorCanvas"));
			}
		}
	}

	protected override void LoadAssetBundle()
	{
        // Every prefab used by this section comes from the shared asset bundle by name.
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section2");
        m_blackBoardPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_BlackBoard");
        m_objectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Object");
		m_borderPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Border");
		m_border1Prefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Border1");
		m_choicePrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Choice");
		m_fangzhengPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_FangZheng");
		m_showNumPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Num");
	}

	protected void LoadFont()
	{
		// The font is set on the prefab assets before any of them are instantiated, so every later
		// copy already carries it.
		Font myFont = ResourceManager.Instance.defaultChineseFont;
		for(int i = 0; i < m_choicePrefab.transform.Find("Num").childCount; i++)
		{
			m_choicePrefab.transform.Find ("Num/" + i + "/Text").GetComponent<TextMesh> ().font = myFont;
			m_choicePrefab.transform.Find ("Num/" + i + "/Text").GetComponent<MeshRenderer> ().material = myFont.material;
		}
		m_showNumPrefab.GetComponent<TextMesh> ().font = myFont;
		m_showNumPrefab.GetComponent<MeshRenderer> ().material = myFont.material;
		m_borderPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font = myFont;
		m_borderPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = myFont.material;
		m_borderPrefab.transform.Find ("Text0").GetComponent<TextMesh> ().font = myFont;
		m_borderPrefab.transform.Find ("Text0").GetComponent<MeshRenderer> ().material = myFont.material;
		m_borderPrefab.transform.Find ("Choice0/Text").GetComponent<TextMesh> ().font = myFont;
		m_borderPrefab.transform.Find ("Choice0/Text").GetComponent<MeshRenderer> ().material = myFont.material;
		m_borderPrefab.transform.Find ("Choice0/Text0").GetComponent<TextMesh> ().font = myFont;
		m_borderPrefab.transform.Find ("Choice0/Text0").GetComponent<MeshRenderer> ().material = myFont.material;
		m_borderPrefab.transform.Find ("Choice1/Text").GetComponent<TextMesh> ().font = myFont;
		m_borderPrefab.transform.Find ("Choice1/Text").GetComponent<MeshRenderer> ().material = myFont.material;
		m_borderPrefab.transform.Find ("Choice1/Text0").GetComponent<TextMesh> ().font = myFont;
		m_borderPrefab.transform.Find ("Choice1/Text0").GetComponent<MeshRenderer> ().material = myFont.material;
		m_border1Prefab.transform.Find ("Text").GetComponent<TextMesh> ().font = myFont;
		m_border1Prefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = myFont.material;
		m_border1Prefab.transform.Find ("Text0").GetComponent<TextMesh> ().font = myFont;
		m_border1Prefab.transform.Find ("Text0").GetComponent<MeshRenderer> ().material = myFont.material;
		m_border1Prefab.transform.Find ("Choice0/Text").GetComponent<TextMesh> ().font = myFont;
		m_border1Prefab.transform.Find ("Choice0/Text").GetComponent<MeshRenderer> ().material = myFont.material;
		m_border1Prefab.transform.Find ("Choice0/Text0").GetComponent<TextMesh> ().font = myFont;
		m_border1Prefab.transform.Find ("Choice0/Text0").GetComponent<MeshRenderer> ().material = myFont.material;
		m_border1Prefab.transform.Find ("Choice1/Text").GetComponent<TextMesh> ().font = myFont;
		m_border1Prefab.transform.Find ("Choice1/Text").GetComponent<MeshRenderer> ().material = myFont.material;
		m_border1Prefab.transform.Find ("Choice1/Text0").GetComponent<TextMesh> ().font = myFont;
		m_border1Prefab.transform.Find ("Choice1/Text0").GetComponent<MeshRenderer> ().material = myFont.material;
		m_border1Prefab.transform.Find ("Choice2/Text0").GetComponent<TextMesh> ().font = myFont;
		m_border1Prefab.transform.Find ("Choice2/Text0").GetComponent<MeshRenderer> ().material = myFont.material;
	}
	
	protected override void InitGameVariables()
	{
		// Level 0 gives two answers per test, level 1 gives three, and level 2 mixes the two by
		// the parity of m_rndNum.
		m_currentLevel = GameController.Instance.currentLevel;
		m_randomNum = new List<int>[m_maxTest];
		m_num = new List<int>[m_maxTest];
		m_rndNum = new int[m_maxTest];
		int randomObj = 0;
		int randomNum = 0;
		int[] choiceNum = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) 
		{
			m_randomNum [i] = new List<int> ();
			m_num [i] = new List<int> ();
			// Unity's integer Random.Range excludes its upper bound, so this gives 0 to 9, and the
			// later ranges give 1 to 9 and 1 to 99.
			m_rndNum [i] = Random.Range (0, 10);
			if (m_currentLevel == 0 || (m_currentLevel == 2 && m_rndNum [i] % 2 == 0)) 
			{
				choiceNum [i] = 2;
			}else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_rndNum [i] % 2 != 0)) 
			{
				choiceNum [i] = 3;
			}
			for (int j = 0; j < choiceNum [i]; j++) 
			{
				// The draw repeats until it hits an unused child, so the object prefab needs at
				// least as many children as there are answers.
				randomObj = Random.Range (0, m_objectPrefab.transform.childCount);
				while(m_randomNum [i].Contains (randomObj))
				{
					randomObj = Random.Range (0, m_objectPrefab.transform.childCount);
				}
				m_randomNum [i].Add (randomObj);
				if (m_currentLevel < 2) {
					randomNum = Random.Range (1, 10);
				} else if (m_currentLevel == 2) {
					randomNum = Random.Range (1, 100);
				}
				// Counts are drawn again until they are distinct within the test; there are only 9
				// values below level 2, but at most 3 are needed.
				while (m_num [i].Contains (randomNum)) 
				{
					if (m_currentLevel < 2) {
						randomNum = Random.Range (1, 10);
					} else if (m_currentLevel == 2) {
						randomNum = Random.Range (1, 100);
					}
				}
				m_num [i].Add (randomNum);
			}
		}
	}

	protected override void BuildSectionUI()
	{
		// Each call swaps the background sprite, sets the player height and creates a fresh
		// blackboard and parent; NewTest destroys the old ones first.
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;
		p_player.transform.position = new Vector3 (p_player.transform.position.x, -3.8f, 0f);
        m_blackBoard = Instantiate (m_blackBoardPrefab);
		m_blackBoard.name = "BlackBoard";
		m_parent = new GameObject ("Parent");
		for (int i = 0; i < m_randomNum[m_currentTest].Count; i++) 
		{
			m_object = Instantiate (m_objectPrefab.transform.Find (m_randomNum[m_currentTest] [i].ToString ()).gameObject);
			m_object.name = i.ToString ();
			m_object.transform.position = new Vector3 (i * 3f, 3.8f, 0f);
			m_object.transform.SetParent (m_parent.transform);
			m_objectList.Add (m_object);
		}
		// For 3 objects the local x values are 0, 3 and 6, and the parent moves to -(3-1)*3*0.5 =
		// -3, so the objects end up at -3, 0 and 3.
		m_parent.transform.position = new Vector3 ( - (m_randomNum [m_currentTest].Count - 1) * 3f * 0.5f, 0f, 0f);
		// This is the same parity rule as in InitGameVariables: the first border prefab has two
		// answer slots and the second has three.
		if (m_currentLevel == 0 || (m_currentLevel == 2 && m_rndNum [m_currentTest] % 2 == 0)) 
		{
			m_border = Instantiate (m_borderPrefab);
		}else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_rndNum[m_currentTest] % 2 != 0)) 
		{
			m_border = Instantiate (m_border1Prefab);
		}
		m_border.name = "Border";
		for (int i = 0; i < m_objectList.Count; i++) 
		{
			// Copies of the row objects are scaled to 0.8 and set on sorting order 4, then placed
			// at the border's "Object/i" slots so each slot shows its object.
			m_object = Instantiate (m_objectList [i]);
			m_object.name = "Object" + i;
			m_object.GetComponent<SpriteRenderer> ().sortingOrder = 4;
			m_object.transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
			m_object.transform.position = m_border.transform.Find ("Object/" + i).position;
			m_object.transform.SetParent (m_border.transform);
		}
		m_choice = Instantiate (m_choicePrefab);
		m_choice.name = "Choice";
		// The keypad always starts 1.2 units below the first digit box of the first slot.
		m_choice.transform.position = m_border.transform.Find ("Choice0/0").position - new Vector3 (0f, 1.2f, 0f);
		for (int i = 0; i < m_choice.transform.Find("Num").childCount; i++) 
		{
			// Keypad buttons are looked up as "Num/0", "Num/1" and so on, so each button's name is
			// its index, and MouseActions uses that name as the digit entered.
			m_choiceList.Add (m_choice.transform.Find  ("Num/" + i).gameObject);
		}
		int total = 0;
		m_fangzhengList = new List<GameObject>[m_num[m_currentTest].Count];
		for(int i = 0; i < m_num[m_currentTest].Count; i++)
		{
			m_fangzhengList [i] = new List<GameObject> ();
			total = 0;
			// Every full five gives one piece from child "5". Pieces stack down a column 0.5
			// apart, and after 8 pieces a new column starts 0.5 to the right.
			for (int j = 0; j < m_num[m_currentTest][i] / 5; j++) 
			{
				total = j;
				m_fangzheng = Instantiate (m_fangzhengPrefab.transform.Find ("5").gameObject);
				m_fangzheng.name = j.ToString ();
				// For a count of 45 there are 9 full pieces: j = 0 to 7 fill the first column from
				// y 2.8 down to y -0.7, and j = 8 starts column 1 at y 2.8.
				m_fangzheng.transform.position = new Vector3 (m_objectList [i].transform.position.x - 0.5f + j / 8 * 0.5f,  2.8f - j % 8 * 0.5f, 0f);
				m_fangzheng.transform.SetParent (m_parent.transform);
				m_fangzhengList [i].Add (m_fangzheng);
			}
			// A remainder of 1 to 4 adds one piece from the child named after it, placed in the
			// slot after the last full piece or in slot 0 if there were none.
			if (m_num[m_currentTest][i] % 5 != 0)
			{
				m_fangzheng = Instantiate (m_fangzhengPrefab.transform.Find ((m_num [m_currentTest] [i] % 5).ToString ()).gameObject);
				if (m_fangzhengList [i].Count != 0) {
					// For a count of 23, the full pieces take slots 0 to 3 (total = 3), so the
					// remainder piece from child "3" takes slot 4 at y 2.8 - 4*0.5 = 0.8.
					m_fangzheng.name = (total + 1).ToString ();
					m_fangzheng.transform.position = new Vector3 (m_objectList [i].transform.position.x - 0.5f + (total + 1) / 8 * 0.5f, 2.8f - (total + 1) % 8 * 0.5f, 0f);
				} else {
					m_fangzheng.name = total.ToString ();
					m_fangzheng.transform.position = new Vector3 (m_objectList [i].transform.position.x - 0.5f + total / 8 * 0.5f, 2.8f - total % 8 * 0.5f, 0f);
				}
				m_fangzheng.transform.SetParent (m_parent.transform);
				m_fangzhengList [i].Add	(m_fangzheng);
			}
			m_showNum = Instantiate (m_showNumPrefab);
			m_showNum.name = "ShowNum" + i;
			m_showNum.GetComponent<TextMesh> ().text = m_num [m_currentTest] [i].ToString ();
			// The label sits halfway down the first column. With 8 or more pieces it uses piece 7
			// as the bottom: 2.8 - 3.5*0.5 = 1.05. With 5 pieces it gives 2.8 - 2.0*0.5 = 1.8.
			if (m_fangzhengList [i].Count >= 8) {
				m_showNum.transform.position = new Vector3 (m_objectList [i].transform.position.x + 1.5f, 2.8f - (m_fangzhengList [i] [0].transform.position.y - m_fangzhengList [i] [7].transform.position.y) * 0.5f, 0f);
			} else {
				m_showNum.transform.position = new Vector3 (m_objectList [i].transform.position.x + 1.5f, 2.8f - (m_fangzhengList [i] [0].transform.position.y - m_fangzhengList [i] [m_fangzhengList [i].Count - 1].transform.position.y) * 0.5f, 0f);
			}
			// The label is hidden here so that MyAnimation can reveal it once the lines reach it.
			m_showNum.SetActive (false);
			m_showNum.transform.SetParent (m_parent.transform);
			m_showNumList.Add (m_showNum);
		}
	}

	protected override void MouseActions (GameObject sender, string eventString)
	{
		// No input is handled at all while the result animation runs.
		if(m_duringAnimation == true)
		{
			return;
		}
		if (m_controlRedo == true) 
		{
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}
		// The base class handles the shared buttons first and may set p_blocked, which then stops
		// all section input.
		base.MouseActions (sender, eventString);
		if (p_blocked == true)
		{
			return;
		}
		if (sender == p_redo &&eventString == "down" && m_controlRedo == false) 
		{
			RedoCurrentTest ();
		}
		for(int i = 0; i < m_choiceList.Count; i++)
		{
			// Hover highlighting applies only on non-tablet devices; tablets highlight on "down"
			// instead.
			if (sender == m_choiceList [i] && eventString == "enter" && ResourceManager.Instance.isTablet == false) 
			{
				m_choiceList [i].transform.Find ("Enter").gameObject.SetActive (true);
			}
			if (sender == m_choiceList [i] && eventString == "exit") 
			{
				m_choiceList [i].transform.Find ("Enter").gameObject.SetActive (false);
				if (ResourceManager.Instance.isTablet == true && sender == m_iosObj) 
				{
					m_iosObj = null;
				}
			}
			if (ResourceManager.Instance.isTablet == true && sender == m_choiceList [i] && eventString == "down") 
			{
				m_choiceList [i].transform.Find ("Enter").gameObject.SetActive (true);
				m_iosObj = sender;
			}
			// A digit is committed on "down" with a mouse, or on "up" on a tablet when a press is
			// still pending in m_iosObj.
			if( (ResourceManager.Instance.isTablet == false && sender == m_choiceList [i] && eventString == "down") ||
			    (ResourceManager.Instance.isTablet == true && sender == m_choiceList [i] && eventString == "up" && m_iosObj))
			{
				if (ResourceManager.Instance.isTablet == true) 
				{
					m_iosObj = null;
				}
				// Odd m_index values fill the tens box and even values fill the ones box of slot
				// (m_index-1)/2; each step also moves the keypad under the next box.
				m_index++;
				if (m_index == 1)
				{
					m_border.transform.Find ("Choice0/0").gameObject.SetActive (false);
					m_border.transform.Find ("Choice0/1").GetComponent<SpriteRenderer> ().enabled = false;
					m_border.transform.Find ("Choice0/1/Bg").gameObject.SetActive (true);
					m_border.transform.Find ("Choice0/Text").GetComponent<TextMesh> ().text = m_choiceList [i].name;
					m_choice.transform.position = m_border.transform.Find ("Choice0/1").position - new Vector3 (0f, 1.2f, 0f);
				}
				else if (m_index == 2)
				{
					m_border.transform.Find ("Choice0/1").gameObject.SetActive (false);
					m_border.transform.Find ("Choice0/1").GetComponent<SpriteRenderer> ().enabled = true;
					m_border.transform.Find ("Choice0/1/Bg").gameObject.SetActive (false);
					m_border.transform.Find ("Choice0/Text0").GetComponent<TextMesh> ().text = m_choiceList [i].name;
					// The two digits are joined into the slot's own TextMesh; for example "4" then
					// "7" gives 4*10+7 = 47, and the digit boxes are then cleared.
					m_border.transform.Find ("Choice0").GetComponent<TextMesh>().text = (int.Parse(m_border.transform.Find ("Choice0/Text").GetComponent<TextMesh> ().text) * 10 + int.Parse (m_border.transform.Find ("Choice0/Text0").GetComponent<TextMesh> ().text)).ToString ();
					m_border.transform.Find ("Choice0/Text").GetComponent<TextMesh> ().text = string.Empty;
					m_border.transform.Find ("Choice0/Text0").GetComponent<TextMesh> ().text = string.Empty;
					m_choice.transform.position = m_border.transform.Find ("Choice1/0").position - new Vector3 (0f, 1.2f, 0f);
					m_border.transform.Find ("Choice1/0").GetComponent<SpriteRenderer> ().enabled = false;
					m_border.transform.Find ("Choice1/0/Bg").gameObject.SetActive (true);
				}
				else if (m_index == 3)
				{
					m_border.transform.Find ("Choice1/0").gameObject.SetActive (false);
					m_border.transform.Find ("Choice1/1").GetComponent<SpriteRenderer> ().enabled = false;
					m_border.transform.Find ("Choice1/1/Bg").gameObject.SetActive (true);
					m_border.transform.Find ("Choice1/Text").GetComponent<TextMesh> ().text = m_choiceList [i].name;
					m_choice.transform.position = m_border.transform.Find ("Choice1/1").position - new Vector3 (0f, 1.2f, 0f);
				}
				else if (m_index == 4)
				{
					m_border.transform.Find ("Choice1/1").gameObject.SetActive (false);
					m_border.transform.Find ("Choice1/1").GetComponent<SpriteRenderer> ().enabled = true;
					m_border.transform.Find ("Choice1/1/Bg").gameObject.SetActive (false);
					m_border.transform.Find ("Choice1/Text0").GetComponent<TextMesh> ().text = m_choiceList [i].name;
					m_border.transform.Find ("Choice1").GetComponent<TextMesh>().text = (int.Parse(m_border.transform.Find ("Choice1/Text").GetComponent<TextMesh> ().text) * 10 + int.Parse (m_border.transform.Find ("Choice1/Text0").GetComponent<TextMesh> ().text)).ToString ();
					m_border.transform.Find ("Choice1/Text").GetComponent<TextMesh> ().text = string.Empty;
					m_border.transform.Find ("Choice1/Text0").GetComponent<TextMesh> ().text = string.Empty;
					// After the fourth digit, a two-slot test is complete: the keypad is hidden,
					// input is locked and the check starts. A three-slot test moves on to Choice2
					// instead.
					if (m_currentLevel == 0 || (m_currentLevel == 2 && m_rndNum [m_currentTest] % 2 == 0)) 
					{
						m_choice.SetActive (false);
						m_controlRedo = true;
						m_duringAnimation = true;
						StartCoroutine (MyAnimation ());
					}else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_rndNum [m_currentTest] % 2 != 0))
					{
						m_border.transform.Find ("Choice2/0").GetComponent<SpriteRenderer> ().enabled = false;
						m_border.transform.Find ("Choice2/0/Bg").gameObject.SetActive (true);
						m_choice.transform.position = m_border.transform.Find ("Choice2/0").position - new Vector3 (0f, 1.2f, 0f);
					}
				}
				else if (m_index == 5)
				{
					m_border.transform.Find ("Choice2/0").gameObject.SetActive (false);
					m_border.transform.Find ("Choice2/1").GetComponent<SpriteRenderer> ().enabled = false;
					m_border.transform.Find ("Choice2/1/Bg").gameObject.SetActive (true);
					m_border.transform.Find ("Choice2/Text").GetComponent<TextMesh> ().text = m_choiceList [i].name;
					m_choice.transform.position = m_border.transform.Find ("Choice2/1").position - new Vector3 (0f, 1.2f, 0f);
				}
				else if (m_index == 6)
				{
					m_border.transform.Find ("Choice2/1").gameObject.SetActive (false);
					m_border.transform.Find ("Choice2/1").GetComponent<SpriteRenderer> ().enabled = true;
					m_border.transform.Find ("Choice2/1/Bg").gameObject.SetActive (false);
					m_border.transform.Find ("Choice2/Text0").GetComponent<TextMesh> ().text = m_choiceList [i].name;
					m_border.transform.Find ("Choice2").GetComponent<TextMesh>().text = (int.Parse(m_border.transform.Find ("Choice2/Text").GetComponent<TextMesh> ().text) * 10 + int.Parse (m_border.transform.Find ("Choice2/Text0").GetComponent<TextMesh> ().text)).ToString ();
					m_border.transform.Find ("Choice2/Text").GetComponent<TextMesh> ().text = string.Empty;
					m_border.transform.Find ("Choice2/Text0").GetComponent<TextMesh> ().text = string.Empty;
					// The sixth digit completes a three-slot test, so input is locked and the
					// check animation starts.
					m_choice.SetActive (false);
					m_controlRedo = true;
					m_duringAnimation = true;
					StartCoroutine (MyAnimation ());
				}
			}
		}
		// Back is searched on every event, which relies on m_choice existing whenever input
		// arrives.
		if (sender == m_choice.transform.Find ("Back").gameObject)
		{
			if (eventString == "enter" && ResourceManager.Instance.isTablet == false) 
			{
				m_choice.transform.Find ("Back/Enter").gameObject.SetActive (true);
			}
			if (eventString == "exit") 
			{
				m_choice.transform.Find ("Back/Enter").gameObject.SetActive (false);
				if (ResourceManager.Instance.isTablet == true && sender == m_iosObj) 
				{
					m_iosObj = null;
				}
			}
			if (ResourceManager.Instance.isTablet == true && eventString == "down") 
			{
				m_choice.transform.Find ("Back/Enter").gameObject.SetActive (true);
				m_iosObj = sender;
			}
			if( (ResourceManager.Instance.isTablet == false && eventString == "down") ||
			    (ResourceManager.Instance.isTablet == true && eventString == "up" && m_iosObj))
			{
				if (ResourceManager.Instance.isTablet == true) 
				{
					m_iosObj = null;
				}
				// m_index does not go below 0, and the branches below then restore the boxes for
				// the new value of m_index.
				if (m_index > 0) 
				{
					m_index--;
				}
				if (m_index == 0)
				{
					m_border.transform.Find ("Choice0/0").gameObject.SetActive (true);
					m_border.transform.Find ("Choice0/1").GetComponent<SpriteRenderer> ().enabled = true;
					m_border.transform.Find ("Choice0/1/Bg").gameObject.SetActive (false);
					m_choice.transform.position = m_border.transform.Find ("Choice0/0").position - new Vector3 (0f, 1.2f, 0f);
				}
				else if (m_index == 1)
				{
					m_border.transform.Find ("Choice0/1").gameObject.SetActive (true);
					m_border.transform.Find ("Choice0/1").GetComponent<SpriteRenderer> ().enabled = true;
					m_border.transform.Find ("Choice0/1/Bg").gameObject.SetActive (true);
					m_border.transform.Find ("Choice1/0").GetComponent<SpriteRenderer> ().enabled = true;
					m_border.transform.Find ("Choice1/0/Bg").gameObject.SetActive (false);
					// Going back into a finished slot splits its value again: for 47, the tens box
					// gets 47/10 = 4, and the joined value is cleared so the ones digit can be
					// entered again.
					m_border.transform.Find ("Choice0/Text").GetComponent<TextMesh> ().text = (int.Parse(m_border.transform.Find("Choice0").GetComponent<TextMesh>().text) / 10).ToString ();
					m_border.transform.Find ("Choice0").GetComponent<TextMesh>().text = string.Empty;
					m_choice.transform.position = m_border.transform.Find ("Choice0/1").position - new Vector3 (0f, 1.2f, 0f);
				}
				else if (m_index == 2)
				{
					m_border.transform.Find ("Choice1/0").gameObject.SetActive (true);
					m_border.transform.Find ("Choice1/0").GetComponent<SpriteRenderer> ().enabled = false;
					m_border.transform.Find ("Choice1/0/Bg").gameObject.SetActive (true);
					m_border.transform.Find ("Choice1/1").GetComponent<SpriteRenderer> ().enabled = true;
					m_border.transform.Find ("Choice1/1/Bg").gameObject.SetActive (false);
					m_choice.transform.position = m_border.transform.Find ("Choice1/0").position - new Vector3 (0f, 1.2f, 0f);
				}
				else if (m_index == 3)
				{
					m_border.transform.Find ("Choice1/1").gameObject.SetActive (true);
					m_border.transform.Find ("Choice1/1").GetComponent<SpriteRenderer> ().enabled = true;
					m_border.transform.Find ("Choice1/1/Bg").gameObject.SetActive (true);
					m_border.transform.Find ("Choice2/0").GetComponent<SpriteRenderer> ().enabled = true;
					m_border.transform.Find ("Choice2/0/Bg").gameObject.SetActive (false);
					m_border.transform.Find ("Choice1/Text").GetComponent<TextMesh> ().text = (int.Parse(m_border.transform.Find("Choice1").GetComponent<TextMesh>().text) / 10).ToString ();
					m_border.transform.Find ("Choice1").GetComponent<TextMesh>().text = string.Empty;
					m_choice.transform.position = m_border.transform.Find ("Choice1/1").position - new Vector3 (0f, 1.2f, 0f);
				}
				else if (m_index == 4)
				{
					m_border.transform.Find ("Choice2/0").gameObject.SetActive (true);
					m_border.transform.Find ("Choice2/0").GetComponent<SpriteRenderer> ().enabled = false;
					m_border.transform.Find ("Choice2/0/Bg").gameObject.SetActive (true);
					m_border.transform.Find ("Choice2/1").GetComponent<SpriteRenderer> ().enabled = true;
					m_border.transform.Find ("Choice2/1/Bg").gameObject.SetActive (false);
					m_choice.transform.position = m_border.transform.Find ("Choice2/0").position - new Vector3 (0f, 1.2f, 0f);
				}
			}
		}
	}

	/// <summary>
	/// Redo rebuilds the same test, because m_currentTest only advances in Finish after a correct
	/// answer.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	protected override void NewTest ()
	{
		// Every scene object of the test hangs under these four roots, so destroying them and
		// clearing the lists leaves BuildSectionUI a clean slate.
		Destroy (m_blackBoard);
		Destroy (m_parent);
		Destroy (m_border);
		Destroy (m_choice);
		m_choiceList.Clear ();
		m_objectList.Clear ();
		m_showNumList.Clear ();
		BuildSectionUI ();
		// Input flags and the digit counter are reset only after the rebuild, so the new keypad
		// starts at the first box.
		m_duringAnimation = false;
		m_controlRedo = false;
		m_index = 0;
	}

	private void UpdatePlayerOnFailure() 
	{
		base.UpdatePlayerOnFailure();
	}

	private void Finish() 
	{	
		if (m_currentTestIsCorrect == true) 
		{
			m_currentTest++;
			// Progress is the share of tests passed; after the third correct test it is 3/7, about
			// 0.43.
			float progress = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(progress);
		}else 
		{
			UpdatePlayerOnFailure ();
			base.UpdateStatusBarOnFailure ();
		}	
	}

	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		base.OnTestFinished();
	}

	IEnumerator MyAnimation()
	{
		// This flag stays true unless a slot does not match; in that case the loop stops at the
		// first wrong slot.
		bool m_flag = true;
		int m_num0 = 0;
		int m_num1 = 0;
		for(int i = 0; i < m_num[m_currentTest].Count; i++)
		{
			for (int j = 0; j < m_fangzhengList [i].Count; j++) 
			{
				// Each temporary start anchor begins 0.25 units right of its piece, the same
				// offset drawBundleLines adds to the end anchor, so every line starts with zero
				// length and grows as the anchor moves.
				GameObject m_temp = new GameObject (j.ToString ());
				m_temp.transform.position = m_fangzhengList [i] [j].transform.position + new Vector3 (0.25f, 0f, 0f);
				m_lineStartPos.Add (m_temp);
			}
			for (int k = 0; k < m_fangzhengList [i].Count; k++) 
			{
				m_lineEndPos.Add (m_fangzhengList [i] [k]);
			}
			m_isDrawLine = true;
			for (int k = 0; k < m_lineStartPos.Count; k++) 
			{
				// All start anchors slide to just left of the hidden label over 0.5 s, so the
				// lines fan out from the pieces toward the number.
				iTween.MoveTo (m_lineStartPos [k], iTween.Hash ("x", m_showNumList [i].transform.position.x - 0.5f, "y", m_showNumList [i].transform.position.y, "time", 0.5f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds (0.55f);
			m_showNumList [i].SetActive (true);
			yield return new WaitForSeconds (0.3f);
			// Clearing the flag makes Update remove the line canvas; the temporary anchors are
			// then destroyed and both lists emptied for the next answer.
			m_isDrawLine = false;
			for (int k = 0; k < m_lineStartPos.Count; k++) 
			{
				Destroy (m_lineStartPos [k]);
			}
			m_lineStartPos.Clear ();
			m_lineEndPos.Clear ();
			// The label moves to 0.5 units above its answer slot before the entered value is
			// compared with it.
			iTween.MoveTo (m_showNumList [i], iTween.Hash ("position", m_border.transform.Find ("Choice" + i).position + new Vector3 (0f, 0.5f, 0f), "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.85f);
			// Both values are parsed from text: the player's joined answer in the slot and the
			// true count in the label.
			m_num0 = int.Parse (m_border.transform.Find ("Choice" + i).GetComponent<TextMesh> ().text);
			m_num1 = int.Parse (m_showNumList [i].GetComponent <TextMesh> ().text);
			if (m_num0 == m_num1) 
			{
				// On a match the label settles onto the slot and is removed, leaving the player's
				// answer showing.
				iTween.MoveTo (m_showNumList [i], iTween.Hash ("position", m_border.transform.Find ("Choice" + i).position, "time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.5f);
				Destroy (m_showNumList [i]);
			} else 
			{
				iTween.MoveTo (m_showNumList [i], iTween.Hash ("position", m_border.transform.Find ("Choice" + i).position, "time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.2f);
				// On a mismatch the slot turns red and drops away, and the beacon is placed at its
				// x. The slot moves under m_parent and the true label stays on the border.
				m_border.transform.Find ("Choice" + i).GetComponent<TextMesh> ().color = Color.red;
				iTween.MoveTo (m_border.transform.Find ("Choice" + i).gameObject, iTween.Hash ("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.85f);
				p_beaconMiddle.transform.position = new Vector3 (m_border.transform.Find ("Choice" + i).position.x + 0.25f, 0f, 0f);
				m_border.transform.Find ("Choice" + i).SetParent (m_parent.transform);
				m_showNumList [i].transform.SetParent (m_border.transform);
				m_flag = false;
				break;
			}
		}
		// The border always slides to y 0.15 before the result is passed to Finish, whichever
		// branch was taken.
		iTween.MoveTo (m_border, iTween.Hash ("y", 0.15f, "time", 0.6f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.6f);
		if (m_flag == true) 
		{
			m_currentTestIsCorrect = true;
			Finish ();
		} else 
		{
			m_currentTestIsCorrect = false;
			Finish ();
		}
	}

	void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
	{
		// All lines are destroyed and rebuilt on every frame so they follow the moving anchors;
		// tempStart and tempEnd must have the same count, since entry i of each forms one line.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		for(int i = 0;i < tempStart.Count; i++)
		{
			linePoints[0] = new Vector2(tempStart[i].transform.position.x,tempStart[i].transform.position.y);
			linePoints[1] = new Vector2(tempEnd[i].transform.position.x + 0.25f,tempEnd[i].transform.position.y);
			line = new VectorLine("Line",linePoints, (Material)null, 0.05f);
            line.SetColor (Color.blue);
			line.Draw();
			ListLines.Add(line);
		}
		// The canvas that holds the lines is switched to world space with sorting order 15 once;
		// after that its order is no longer below 15, so the check skips it.
		if(GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
		{
			GameObject tempLines = GameObject.Find("VectorCanvas");
			tempLines.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			tempLines.GetComponent<Canvas>().sortingOrder = 15;
		}
	}
}
