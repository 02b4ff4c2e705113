/*
 * Sets up a game section where each of seven questions shows a random number of four kinds of
 * items laid out on a grid. Start runs a fixed order: the common UI is built, prefabs are loaded
 * from the asset bundle, the Chinese font is applied to the text prefabs, and the random counts
 * and positions are generated before BuildSectionUI runs. The steps after LoadAssetBundle read the
 * prefab fields it fills, so it must come first. Update calls drawBundleLines with the start and
 * end lists every unblocked frame while m_isDrawLine is set.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

public partial class StatisticalTableAndFunChartManager : SectionManager 
{
	GameObject m_circle;
	GameObject m_drawCircle;
	GameObject m_bg;
	GameObject m_choiceObj;
	GameObject m_showNum;
	GameObject m_hideCircle;
	GameObject m_hideLine;
	GameObject m_number;
	GameObject m_parent;
	GameObject m_parent0;
	GameObject m_button;
	GameObject m_sumNum;
	GameObject m_sumNum0;

	/// <summary>
	/// Prefab assets filled by LoadAssetBundle; LoadFont and InitGameVariables change these assets
	/// directly.
	/// </summary>
	Sprite m_BGPrefab;
	GameObject m_circlePrefab;
	GameObject m_drawCirclePrefab;
	GameObject m_bgPrefab;
	GameObject m_choiceObjPrefab;
	GameObject m_showNumPrefab;
	GameObject m_hideCirclePrefab;
	GameObject m_numberPrefab;
	GameObject m_buttonPrefab;
	GameObject m_sumNumPrefab;

	List<GameObject> m_circleList = new List<GameObject>();
	List<GameObject> m_hideCircleList = new List<GameObject>();
	List<GameObject> m_umbrellaList = new List<GameObject>();
	List<GameObject> m_waterList = new List<GameObject>();
	List<GameObject> m_leafList = new List<GameObject>();
	List<GameObject> m_butterflyList = new List<GameObject>();
	List<GameObject> m_choiceCircleList = new List<GameObject>();
	List<GameObject> m_hideLineList = new List<GameObject>();
	List<GameObject> m_numList = new List<GameObject>();
	List<GameObject> m_choiceList = new List<GameObject>();
	List<GameObject> m_tempList = new List<GameObject>();
	List<GameObject> m_tempCircleList = new List<GameObject>();
	List<GameObject> m_tempSaveList = new List<GameObject>();
	List<GameObject> m_tempLineList = new List<GameObject>();
	List<GameObject> m_sumList = new List<GameObject>();
	List<GameObject> m_errorList = new List<GameObject>();
	List<GameObject> m_buttonList = new List<GameObject>();
	List<GameObject> m_lineStartPos = new List<GameObject>();
	List<GameObject> m_lineEndPos = new List<GameObject>();
	/// <summary>
	/// Question count; it sizes every per-question array and the loop in InitGameVariables.
	/// </summary>
	int m_maxTest = 7;	
	int m_currentTest = 0;
	bool m_currentTestIsCorrect = false;		
	bool m_duringAnimation = false;
	int m_currentLevel;
	bool m_controlRodo = false;
	CircleMesh m_circleMesh;
	/// <summary>
	/// The count arrays are indexed by question, and m_sum[j] is the total of the four item counts
	/// of question j.
	/// </summary>
	int[] m_sum;
	int[] m_umbrellaNum;
	int[] m_waterNum;
	int[] m_leafNum;
	int[] m_butterflyNum;
	/// <summary>
	/// The 48 candidate grid cells; it is emptied once the positions have been drawn.
	/// </summary>
	List<Vector3> m_positionList;
	/// <summary>
	/// Holds m_sum[j] distinct grid cells for question j, one for each item.
	/// </summary>
	List<Vector3>[] m_randomPos;
	/// <summary>
	/// Only created when the level is above 0, so at level 0 its entries stay null.
	/// </summary>
	List<int>[] m_randomNum;

	bool m_isDrawLine = false;
	int m_clickNum = 0;
	int m_clickIndex = 0;
	int m_index = 0;	
	int m_moveIndex = 0;
	List<VectorLine> ListLines = new List<VectorLine> ();
	Vector2[] linePoints = new Vector2[]{Vector2.zero,Vector2.zero};
	GameObject m_iosClick;
	VectorLine line;
	
	// Use this for initialization
	void Start() 
	{
		// Order matters: LoadFont and InitGameVariables use prefabs that LoadAssetBundle must have
		// loaded first.
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont ();
		InitGameVariables();
		m_currentTest = 0;

		BuildSectionUI();
	} 

	void Update()
	{
		if( p_blocked==false)
		{
			if (m_isDrawLine) 
			{
				drawBundleLines (m_lineStartPos, m_lineEndPos);
			} else 
			{
				// While no lines are being drawn, any object named VectorCanvas is destroyed on
				// each unblocked frame.
				if (GameObject.Find ("VectorCanvas")) 
				{
					Destroy (GameObject.Find ("VectorCanvas"));
				}
			}
		}
	}

	//讀取相關UI素材
	override protected void LoadAssetBundle()
	{    	
		// An asset name that is not in the bundle leaves its field null, and LoadFont or
		// InitGameVariables then fails on it.
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite> ( "Bg_section3" );
		m_circlePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Circle");
		m_drawCirclePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_NullDrawCircle");
		m_bgPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Bg");
		m_choiceObjPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_ChoiceObject");
		m_showNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_ShowNum");
		m_hideCirclePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_HideCircle");
		m_numberPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Num");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Button");
		m_sumNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Sum");
	}

	protected void LoadFont ()
	{
		Font str = ResourceManager.Instance.defaultChineseFont;
		// The choice and show-number prefabs each have children named "0" to "3", one for each
		// item kind.
		for (int i = 0; i < 4; i++) {
			m_choiceObjPrefab.transform.Find (i.ToString () + "/Num").GetComponent<TextMesh> ().font = str;
			m_choiceObjPrefab.transform.Find (i.ToString () + "/Num").GetComponent<MeshRenderer> ().material = str.material;

			// Every text child under Bg gets the font and material, however many there are.
			for (int j = 0; j < m_showNumPrefab.transform.Find (i.ToString () + "/Bg").childCount; j++) {
				m_showNumPrefab.transform.Find (i.ToString () + "/Bg").GetChild (j).GetComponent<TextMesh> ().font = str;
				m_showNumPrefab.transform.Find (i.ToString () + "/Bg").GetChild (j).GetComponent<MeshRenderer> ().material = str.material;
			}
		}
		// The change is made to the prefab assets, so every later instance gets the font.
		m_sumNumPrefab.GetComponent<TextMesh> ().font = str;
		m_sumNumPrefab.GetComponent<MeshRenderer> ().material = str.material;
		m_numberPrefab.GetComponent<TextMesh> ().font = str;
		m_numberPrefab.GetComponent<MeshRenderer> ().material = str.material;
	}

	//初始化遊戲變數
	override protected void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_circlePrefab.transform.Find("Radius0").Find ("Button").gameObject.SetActive (false);
		m_umbrellaNum = new int[m_maxTest];
		m_waterNum = new int[m_maxTest];
		m_leafNum = new int[m_maxTest];
		m_butterflyNum = new int[m_maxTest];
		m_sum = new int[m_maxTest];
		m_positionList = new List<Vector3> ();
		m_randomPos = new List<Vector3>[m_maxTest];
		m_randomNum = new List<int>[m_maxTest];
		int index = 0;	

		// Lays out 4 columns by 12 rows, with a step of the child-0 width plus 0.1. For example,
		// i=5 gives column 1 and row 1, at x=-7+(w+0.1) and y=3.95-(w+0.1).
		for (int i = 0; i < 48; i++) 
		{
			m_positionList.Add (new Vector3 (-7 + (i % 4) * (m_choiceObjPrefab.transform.Find ((0).ToString ()).GetComponent<Renderer> ().bounds.size.x + 0.1f), 3.95f - (i / 4) * (m_choiceObjPrefab.transform.Find ((0).ToString ()).GetComponent<Renderer> ().bounds.size.x + 0.1f), 0));
		}
		// The 0.8 scale is applied after the spacing above was measured.
		for (int i = 0; i < m_choiceObjPrefab.transform.childCount; i++) 
		{
			m_choiceObjPrefab.transform.Find (i.ToString ()).localScale = new Vector3 (0.8f, 0.8f, 1);
		}
		//得到每個題目的選項數量
			for (int j = 0; j < m_maxTest; j++) 
		{
			m_randomPos [j] = new List<Vector3> ();

			// At level 0 each count is 0 to 2 and the total is 1 to 4. A check that three counts
			// add to zero rejects any draw with fewer than two kinds present, so 2,0,0,1 is kept
			// and 0,0,2,0 is drawn again. A level below 0 takes neither branch and leaves every
			// count at 0.
			if (m_currentLevel == 0) 
			{
				m_umbrellaNum[j] = Random.Range (0, 3);
				m_waterNum [j] = Random.Range (0, 3);
				m_leafNum [j] = Random.Range (0, 3);
				m_butterflyNum [j] = Random.Range (0, 3);
				m_sum [j] = m_umbrellaNum [j] + m_waterNum [j] + m_leafNum [j] + m_butterflyNum [j];
				while (m_sum [j] > 4 || m_sum [j] < 1 || m_umbrellaNum [j] + m_waterNum [j] + m_leafNum [j] == 0 || m_umbrellaNum [j] + m_waterNum [j] + m_butterflyNum [j] == 0 || m_butterflyNum [j] + m_waterNum [j] + m_leafNum [j] == 0 || m_umbrellaNum [j] + m_leafNum [j] + m_butterflyNum [j] == 0) {
					m_umbrellaNum [j] = Random.Range (0, 3);
					m_waterNum [j] = Random.Range (0, 3);
					m_leafNum [j] = Random.Range (0, 3);
					m_butterflyNum [j] = Random.Range (0, 3);
					m_sum [j] = m_umbrellaNum [j] + m_waterNum [j] + m_leafNum [j] + m_butterflyNum [j];	
				}
			}
			else if (m_currentLevel > 0) 
			{
				m_randomNum[j] = new List<int>();
				// At higher levels each count is 0 to 10, and draws repeat until the total is 4 to
				// 20 and at least two kinds are present.
				m_umbrellaNum[j] = Random.Range (0, 11);
				m_waterNum[j] = Random.Range (0, 11);
				m_leafNum[j] = Random.Range (0, 11);
				m_butterflyNum[j] = Random.Range (0, 11);
				m_sum [j] = m_umbrellaNum [j] + m_waterNum [j] + m_leafNum [j] + m_butterflyNum [j];
				while (m_sum [j] > 20 || m_sum [j] < 4||m_umbrellaNum [j] + m_waterNum [j] + m_leafNum [j] == 0 || m_umbrellaNum [j] + m_waterNum [j] + m_butterflyNum [j] == 0 || m_butterflyNum [j] + m_waterNum [j] + m_leafNum [j] == 0 || m_umbrellaNum [j] + m_leafNum [j] + m_butterflyNum [j] == 0) 
				{
					m_umbrellaNum[j] = Random.Range (0, 11);
					m_waterNum[j] = Random.Range (0, 11);
					m_leafNum[j] = Random.Range (0, 11);
					m_butterflyNum[j] = Random.Range (0, 11);
					m_sum [j] = m_umbrellaNum [j] + m_waterNum [j] + m_leafNum [j] + m_butterflyNum [j];
				}
				// Builds a random order of 0 to 3 by drawing again on repeats, for example
				// [2,0,3,1].
				for (int k = 0; k < 4; k++) {				
					index = Random.Range (0, 4);
					while (m_randomNum[j].Contains (index)) {						
						index = Random.Range (0, 4);
					}
					m_randomNum[j].Add (index);				
				}
			}
			// Picks m_sum[j] distinct cells by drawing again on repeats. The largest total is 20
			// of the 48 cells, so the loop ends.
			for (int k = 0; k < m_sum[j]; k++) 
			{					
				index = Random.Range (0, m_positionList.Count);
				while (m_randomPos[j].Contains (m_positionList[index])) 
				{					
					index = Random.Range (0, m_positionList.Count);
				}
				m_randomPos [j].Add (m_positionList [index]);
			}
		}
		// m_randomPos keeps its own values, because Vector3 is a struct.
		m_positionList.Clear ();		
	}
}
