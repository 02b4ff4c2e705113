/*
 * Runs an equivalent-fractions exercise in a Unity scene. A reference bar shows a fraction as
 * stacked coloured slices, and the player must turn several empty bars into equal fractions by
 * picking a bar, then a denominator button, then how many slices to fill. Start loads prefabs from
 * the asset bundle, sets fonts and the background, and precomputes every test's reference fraction
 * and button set in InitGameVariables; BuildSectionUI then instantiates the current test. Pointer
 * events come in through MouseActions (or the tablet variant) and pass along a chain of iTween
 * completion callbacks, from ClickNumerator to ProduceText to JudgeResult, ending in FinishState
 * or InvokeFinish, which report to the status bar. Fields such as m_burronTarget, m_buttonName,
 * the cached panel text objects and the shared slice and mark lists carry state between these
 * callbacks, so their order matters.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquivalentFractionsManager : SectionManager
{
	//所有模块对象
	private LevelState m_LevelState = LevelState.None;
	private LevelState m_NextLevelState = LevelState.None;
	
	/// <summary>
	/// Last object that sent a pointer event, except the confirm button. Its parent's name tells
	/// the handlers whether it is a candidate bar, a denominator button or a slice, and its own
	/// name is parsed as a number.
	/// </summary>
	private GameObject m_buttonName;
	/// <summary>
	/// The candidate bar the player committed to; panel updates, new slices, the drop animation and
	/// the result sign all act on it.
	/// </summary>
	private GameObject m_burronTarget;
	
	/// <summary>
	/// Committed denominator (read from a button's name) and numerator (read from a slice's name)
	/// of the player's answer; JudgeResult compares them with the reference fraction.
	/// </summary>
	private int m_buttonDenominator = 0;
	private int m_buttonNumerator = 0;
	private int m_currentLevel;
	/// <summary>
	/// Index of the test being played. It selects the entries of every per-test array and advances
	/// only in Finish, after a correct test.
	/// </summary>
	private int m_currentTest = 0;
	private int m_maxResult = 10;
	/// <summary>
	/// Default test count; ManageLevelCount overwrites it per level before the per-test arrays are
	/// sized.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Set by JudgeResult on each answer; Finish reads it to choose between advancing and reporting
	/// failure.
	/// </summary>
	private bool m_currentTestIsCorrect = false;
	/// <summary>
	/// While true, MouseActions ignores all input, including redo. It is set when a numerator is
	/// committed and cleared when a test is reopened or rebuilt.
	/// </summary>
	private bool m_duringAnimation = false;
	/// <summary>
	/// Gates for the two selection steps: a bar can be chosen only while m_IsSelectTargetClick is
	/// true, and a denominator button only while m_IsSelectButtonClick is true, which ToAfter sets
	/// once the chosen bar has faded in.
	/// </summary>
	private bool m_IsSelectButtonClick = false;
	private bool m_IsSelectTargetClick = true;
	/// <summary>
	/// Tablet only: the object pressed on "down", so that "up" commits only when released over the
	/// same object and "exit" can cancel.
	/// </summary>
	private GameObject m_IsSelectButtonClick_Touch;
	private GameObject m_IsSelectTargetClick_Touch;
	
	
	/// <summary>
	/// Number of entries in m_TargetSizeIst; denominators used as indices into it must therefore
	/// lie between 1 and 11.
	/// </summary>
	private int m_TargetCountMax = 12;
	
	/// <summary>
	/// Width and height of a bar's rim sprite, read from the prefab. Slice heights, panel and text
	/// offsets and the drop distance are all derived from the height.
	/// </summary>
	private float m_targetBorderX;
	private float m_targetBorderY;
	
	private float percentage;
	
	//每关需要点击对象的数目
	private int[] m_RightCounts;	
	
	//每关出现靶的分母数组
	private int[] m_TargetNumber_Denominator;
	
	//每关出现靶且未被成功点击的分子数组
	private int[] m_TargetNumber_Numerator;
	
	//每关每个靶出现相应选择按钮的数组
	private List<int>[] m_Denominator_IncludeTargetIst;
	
	/// <summary>
	/// Denominators offered as buttons for the test being generated; ManageSelectDenominator
	/// refills it and CalculateRandom_Numerator reads it.
	/// </summary>
	private List<int> m_DenominatorRandomIst = new List<int>();		//实际生成的分母随机数组
	/// <summary>
	/// Numerators for which enough button denominators give an equivalent fraction; the reference
	/// numerator is drawn from it.
	/// </summary>
	private List<int> m_NumeratorRandomIst = new List<int>();		//实际生成的分子随机数组
	
	/// <summary>
	/// Height of one slice, indexed by denominator: entry n is the rim height divided by n, and
	/// entry 0 is 0. Example: a rim height of 3 gives 1.5 for halves and 0.75 for quarters.
	/// </summary>
	private List<float> m_TargetSizeIst = new List<float>();		//记录生成的靶的规定尺寸
	
	private int TempTargetNumber_Denominator;
	
	/// <summary>
	/// Denominator buttons of the current test, in button order; used for centring them and for
	/// clearing their highlights.
	/// </summary>
	private List<GameObject> m_SelectButtonIst = new List<GameObject>();		        //实际生成的按钮的数组
	/// <summary>
	/// Mark objects currently shown or arranged. InitSelectTarget_Side fills it during the build,
	/// and SelectTarget replaces it with the chosen bar's marks, which the button hover handlers
	/// then reveal.
	/// </summary>
	private List<GameObject> m_CurrentTargetSideIst = new List<GameObject>();		    //实际生成的当前靶的小格的数组
	/// <summary>
	/// Slices of the most recently built bar. After a denominator is committed, these are the
	/// chosen bar's clickable slices, named 1 to n.
	/// </summary>
	private List<GameObject> m_CurrentTargetTargetIst = new List<GameObject>();		    //实际生成的当前靶的大格的数组
	/// <summary>
	/// Denominator buttons already committed in this test. Its count is compared with the required
	/// number of answers and decides where the error beacon goes.
	/// </summary>
	private List<GameObject> m_ClickTargetIst = new List<GameObject>();		            //实际生成的点击的靶的数组

    //原始的颜色链表
	private Color32 m_TargetColor = new Color32(206, 114, 78, 255);
	private Color32 m_AddendTargetColor = new Color32(243, 227, 91, 255);
	private Color32 m_AugendTargetColor = new Color32(84, 185, 58, 255);
	private Color32 m_TargetRimColor = Color.black;
	private Color32 m_SelectTargetRim = Color.gray;
	
	/// <summary>
	/// Layout modes for the Arrange methods; each method handles only some of them and does nothing
	/// for the rest.
	/// </summary>
	private enum ArrangeType
	{
		OneRowRandomNumHorizontal,
		OneRowRandomNumVertical,
		CentreArrangeHorizontal,
		CentreArrangeVertical,
		MoreRowFixedNumHorizontal,
		MoreRowFixedNumVertical
	};
	
	private enum LevelState{None, Play, Finish};

	private GameObject m_GroundPrefab;
	private GameObject m_FunctionDotPrefab;
	private GameObject m_FloorPrefab;
	private GameObject m_FractionTextPrefab;
	private GameObject m_NumberPanelPrefab;
	private GameObject m_PolePrefab;
	private GameObject m_SelectButtonPrefab;
	private GameObject m_SelectTargetPrefab;
	private GameObject m_TargetPrefab;
	private GameObject m_SelectTargetSidePrefab;
	private GameObject m_TextMeshPrefab;

	
	
	private GameObject m_Ground;
	private GameObject m_FunctionDot;
	private GameObject m_Floor;
	private GameObject m_LeftFloor;
	private GameObject m_RighFloor;
	private GameObject m_FractionText;
	private GameObject m_NumberPanel;
	private GameObject m_NumberPanelText_Integer;
	private GameObject m_NumberPanelText_Denominator;
	private GameObject m_NumberPanelText_Numerator;
	private GameObject m_Pole;
	private GameObject m_SelectButton;
	private GameObject m_SelectTarget;
	private GameObject m_SelectTarget_CurrentScale;
	private GameObject m_SelectTarget_CurrentSide;
	private GameObject m_SelectTarget_CurrentTarget;
	private GameObject m_SelectTarget_CurrentFloor;
	private GameObject m_Target;
	private GameObject m_SelectTargetSide;
	private GameObject m_SignTextMesh;

	
	private GameObject m_SelectButtonGroup;
	private GameObject m_SelectTargetGroup;
	private GameObject m_TextGroup;
	
	/// <summary>
	/// Anchor points found inside the FunctionDot object: the reference bar's centre, the button
	/// row, and the failure beacon position.
	/// </summary>
	private GameObject m_FristTargetGoalDot;
	private GameObject m_SelectButtonGoalDot;
	
	private GameObject m_ErrorGoalDot;

	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;

    /// <summary>
    /// Order matters here. Prefabs must be loaded before fonts are set on them and before
    /// InitBackGround reads the rim size, and the per-test arrays from InitGameVariables must exist
    /// before BuildSectionUI reads the entries for test 0.
    /// </summary>
    void Start()
	{
		BuildCommonUI();

		m_currentTest = 0;

		LoadAssetBundle();
		InitAllfont();
		InitBackGround();
		InitGameVariables();
		BuildSectionUI();
	}
	
	void Update() 
	{

	}
	
	/// <summary>
	/// Fetches every prefab by name from the section's asset bundle; a missing asset leaves its
	/// field null through the "as" cast.
	/// </summary>
	protected override void LoadAssetBundle ()
	{
		m_GroundPrefab = p_assetBundle.LoadAsset("EquivalentFractionsManagerGround") as GameObject;
		m_FunctionDotPrefab = p_assetBundle.LoadAsset("EquivalentFractionsManagerFunctionDot") as GameObject;
		
		m_FloorPrefab = p_assetBundle.LoadAsset("EquivalentFractionsManagerFloor") as GameObject;
		m_FractionTextPrefab= p_assetBundle.LoadAsset("EquivalentFractionsManagerFractionText") as GameObject;
		m_NumberPanelPrefab=p_assetBundle.LoadAsset("EquivalentFractionsManagerNumberPanel") as GameObject;
		
		m_PolePrefab = p_assetBundle.LoadAsset("EquivalentFractionsManagerPole") as GameObject;
		m_SelectButtonPrefab = p_assetBundle.LoadAsset("EquivalentFractionsManagerSelectButton") as GameObject;
		m_SelectTargetPrefab = p_assetBundle.LoadAsset("EquivalentFractionsManagerSelectTarget") as GameObject;
		m_TargetPrefab = p_assetBundle.LoadAsset("EquivalentFractionsManagerTarget") as GameObject;
		m_SelectTargetSidePrefab = p_assetBundle.LoadAsset("EquivalentFractionsManagerSelectTargetSide") as GameObject;
		
		m_TextMeshPrefab = p_assetBundle.LoadAsset("EquivalentFractionsManagerTextMesh") as GameObject;
		
		m_BackGroundPrefab=p_assetBundle.LoadAsset("BG_3") as GameObject;
	}
	
	/// <summary>
	/// Writes the default font and its material onto the prefab text components themselves, so
	/// every later Instantiate copy already uses them; it must run before any text prefab is
	/// instantiated.
	/// </summary>
	void InitAllfont()
	{
		m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		
		m_FractionTextPrefab.transform.Find("Fraction/Numerator").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_FractionTextPrefab.transform.Find("Fraction/Numerator").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		
		m_FractionTextPrefab.transform.Find("Fraction/Denominator").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_FractionTextPrefab.transform.Find("Fraction/Denominator").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		
		m_FractionTextPrefab.transform.Find("Integer").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_FractionTextPrefab.transform.Find("Integer").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		
		m_NumberPanelPrefab.transform.Find("Fraction/Numerator").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_NumberPanelPrefab.transform.Find("Fraction/Numerator").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		
		m_NumberPanelPrefab.transform.Find("Fraction/Denominator").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_NumberPanelPrefab.transform.Find("Fraction/Denominator").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		
		m_NumberPanelPrefab.transform.Find("Integer").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_NumberPanelPrefab.transform.Find("Integer").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	
	/************************************************************************/
	//背景图片的初始化方法 
	/************************************************************************/
	void ChangeBackGround(GameObject BG)
	{
		// Copies the given prefab's sprite onto the scene's existing Background object. When the
		// prefab has a Top child, it adds a BackgroundTop sprite drawn above most content (order
		// 90) whose top edge sits at local y 6, because its centre is placed half its height below
		// that line.
		float Ground_YValue=6f;
		
		m_BackGround=GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite=BG.GetComponent<SpriteRenderer>().sprite;
		
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder=0;
		
		if(BG.transform.Find("Top")!=null)
		{
			m_BackGroundTop=new GameObject("BackgroundTop");
			
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite=BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder=90;
			
			m_BackGroundTop.transform.parent=m_BackGround.transform;
			
			m_BackGroundTop.transform.localPosition=new Vector3(0f,Ground_YValue-m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y,0f);
		}
		else
		{
			Debug.Log ("当前没有顶工具栏遮挡，如果需要加上");
		}
	}
	
	/// <summary>
	/// Raises the ground by half its Target sprite's height above y -6 and sets the lawn on top of
	/// that sprite. The FunctionDot anchors stay at the origin, and the rim size measured here
	/// feeds the slice-height table.
	/// </summary>
	void InitBackGround()
	{
		float Ground_YValue=6f;
		
		ChangeBackGround(m_BackGroundPrefab);
		
		m_Ground = Instantiate(m_GroundPrefab);
		m_Ground.name = "Ground";
		m_Ground.transform.position=new Vector3(0,-Ground_YValue+m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y,0f);
		m_Ground.transform.Find("Lawn").localPosition=new Vector3(0,m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y,0f);
		
		m_FunctionDot=Instantiate(m_FunctionDotPrefab);
		m_FunctionDot.name="FunctionDot";
		m_FunctionDot.transform.position=Vector3.zero;
		
		m_targetBorderX = m_SelectTargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.x;
		m_targetBorderY = m_SelectTargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.y;
		
		CalculateAllTargetSize(m_targetBorderY);
	}
	
	/// <summary>
	/// Fills m_TargetSizeIst with Size/i for i from 1 to m_TargetCountMax-1, plus 0 at index 0, so
	/// the list can be indexed directly by denominator. Example: Size 2.4 gives 1.2 at index 2 and
	/// 0.3 at index 8. The list is only ever appended to, so this must run once.
	/// </summary>
	void CalculateAllTargetSize(float Size)
	{
		for(int i=0;i<m_TargetCountMax;i++)
		{
			if(i==0)
			{
				m_TargetSizeIst.Add(0);
			}
			else
			{
				m_TargetSizeIst.Add(Size/i);
			}
		}
	}
	
	/// <summary>
	/// Generates all tests of the level up front. Levels 0 to 2 pick a random reference denominator
	/// from the level's button set, never the same as the previous test's, then a numerator that at
	/// least m_RightCounts[i] of the buttons can express; level 3 uses fixed fractions. Each test
	/// stores its own copy of the button set, since m_DenominatorRandomIst is overwritten for the
	/// next test.
	/// </summary>
	protected override void InitGameVariables ()
	{
		ManageLevelCount();
		
		m_RightCounts=new int[m_maxTest];
		
		m_TargetNumber_Denominator=new int[m_maxTest];
		
		m_TargetNumber_Numerator=new int[m_maxTest];
		
		m_Denominator_IncludeTargetIst=new List<int>[m_maxTest];
		
		bool IsGenerate=false;
		
		for(int i=0;i<m_maxTest;i++)
		{
			switch(m_currentLevel)
			{
				case 0:
					
					m_RightCounts[i]=1;
					
					ManageSelectDenominator(i);
					
					IsGenerate=true;
					
					// Redraws until the denominator differs from the previous test's. This needs
					// at least two distinct values in the list, which each level's set has.
					while(IsGenerate)
					{
						TempTargetNumber_Denominator=UnityEngine.Random.Range(0,m_DenominatorRandomIst.Count);
						
						if(i==0)
						{
							m_TargetNumber_Denominator[i]=m_DenominatorRandomIst[TempTargetNumber_Denominator];
							IsGenerate=false;
						}
						else if(m_DenominatorRandomIst[TempTargetNumber_Denominator]!=m_TargetNumber_Denominator[i-1])
						{
							m_TargetNumber_Denominator[i]=m_DenominatorRandomIst[TempTargetNumber_Denominator];
							IsGenerate=false;
						}
					}
                	
					// Must run after the denominator is fixed and while m_DenominatorRandomIst
					// still holds this test's buttons.
					CalculateRandom_Numerator(m_RightCounts[i],m_TargetNumber_Denominator[i]);
					
					// Random.Range with ints excludes its upper bound, so every index of the list
					// can be drawn.
					m_TargetNumber_Numerator[i]=m_NumeratorRandomIst[UnityEngine.Random.Range(0,m_NumeratorRandomIst.Count)];
					
					m_Denominator_IncludeTargetIst[i]=new List<int>();
					
					for(int t=0;t<m_DenominatorRandomIst.Count;t++)
						m_Denominator_IncludeTargetIst[i].Add(m_DenominatorRandomIst[t]);
					
					break;
					
				case 1:
					
					m_RightCounts[i]=2;
					
					ManageSelectDenominator(i);
					
					IsGenerate=true;
					
					while(IsGenerate)
					{
						TempTargetNumber_Denominator=UnityEngine.Random.Range(0,m_DenominatorRandomIst.Count);
						
						if(i==0)
						{
							m_TargetNumber_Denominator[i]=m_DenominatorRandomIst[TempTargetNumber_Denominator];
							IsGenerate=false;
						}
						else if(m_DenominatorRandomIst[TempTargetNumber_Denominator]!=m_TargetNumber_Denominator[i-1])
						{
							m_TargetNumber_Denominator[i]=m_DenominatorRandomIst[TempTargetNumber_Denominator];
							IsGenerate=false;
						}
					}
                	
					CalculateRandom_Numerator(m_RightCounts[i],m_TargetNumber_Denominator[i]);
					
					m_TargetNumber_Numerator[i]=m_NumeratorRandomIst[UnityEngine.Random.Range(0,m_NumeratorRandomIst.Count)];
					
					m_Denominator_IncludeTargetIst[i]=new List<int>();
					
					for(int t=0;t<m_DenominatorRandomIst.Count;t++)
						m_Denominator_IncludeTargetIst[i].Add(m_DenominatorRandomIst[t]);
					
					break;
					
				case 2:
					
					// Same steps and answer count as level 1; the two levels differ in how many
					// tests ManageLevelCount gives them.
					m_RightCounts[i]=2;
					
					ManageSelectDenominator(i);
					
					IsGenerate=true;
					
					while(IsGenerate)
					{
						TempTargetNumber_Denominator=UnityEngine.Random.Range(0,m_DenominatorRandomIst.Count);
						
						if(i==0)
						{
							m_TargetNumber_Denominator[i]=m_DenominatorRandomIst[TempTargetNumber_Denominator];
							IsGenerate=false;
						}
						else if(m_DenominatorRandomIst[TempTargetNumber_Denominator]!=m_TargetNumber_Denominator[i-1])
						{
							m_TargetNumber_Denominator[i]=m_DenominatorRandomIst[TempTargetNumber_Denominator];
							IsGenerate=false;
						}
					}
                	
					CalculateRandom_Numerator(m_RightCounts[i],m_TargetNumber_Denominator[i]);
					
					m_TargetNumber_Numerator[i]=m_NumeratorRandomIst[UnityEngine.Random.Range(0,m_NumeratorRandomIst.Count)];
					
					m_Denominator_IncludeTargetIst[i]=new List<int>();
					
					for(int t=0;t<m_DenominatorRandomIst.Count;t++)
						m_Denominator_IncludeTargetIst[i].Add(m_DenominatorRandomIst[t]);
					
					break;
				
				case 3:
					
					// Level 3 splits its tests in half. With m_maxTest 2, test 0 is 1/1 and needs
					// three answers from buttons 1 to 5. Test 1 is 1/2 and needs four answers from
					// buttons 2 to 8, which contain exactly four even denominators.
					if(i<m_maxTest/2)
					{
						m_RightCounts[i]=3;
						
						m_TargetNumber_Denominator[i]=1;
						
						m_TargetNumber_Numerator[i]=1;
					}
					else
					{
						m_RightCounts[i]=4;
						
						m_TargetNumber_Denominator[i]=2;
						
						m_TargetNumber_Numerator[i]=1;
					}
					
					ManageSelectDenominator(i);
					
					m_Denominator_IncludeTargetIst[i]=new List<int>();
					
					for(int t=0;t<m_DenominatorRandomIst.Count;t++)
						m_Denominator_IncludeTargetIst[i].Add(m_DenominatorRandomIst[t]);
					
					break;
					
			}
		}
	}
	
	//关卡的个数进行管理
	void ManageLevelCount()
	{
		// Reads the chosen level from the global controller and sets how many tests it has: 8, 5,
		// 4 or 2 for levels 0 to 3. Any other level only logs an error and keeps the default of 7.
		m_currentLevel=GameController.Instance.currentLevel;
		
		switch(m_currentLevel)
		{
			case 0:
				m_maxTest=8;
				break;
				
			case 1:
				m_maxTest=5;
				break;
				
			case 2:
				m_maxTest=4;
				break;
				
			case 3:
				m_maxTest=2;
				break;
				
			default:
				Debug.LogError("关卡选择超范围！！！");
				break;
		}
	}
	
	//管理选择相应关卡的分母
	void ManageSelectDenominator(int CurrentNum)
	{
		// Rebuilds the button denominators for one test. Level 0 offers 1 to 4, and levels 1 and 2
		// offer 2, 3, 4, 6 and 8. CurrentNum matters only for level 3, where the first half of the
		// tests gets 1 to 5 and the rest get 2 to 8.
		m_DenominatorRandomIst.Clear();
		
		switch(m_currentLevel)
		{
			case 0:
				
				for(int i=1;i<5;i++)
					m_DenominatorRandomIst.Add(i);
				
				break;
				
			case 1:
				m_DenominatorRandomIst.Add(2);
				
				m_DenominatorRandomIst.Add(3);
				
				m_DenominatorRandomIst.Add(4);
				
				m_DenominatorRandomIst.Add(6);
				
				m_DenominatorRandomIst.Add(8);
				
				break;
			case 2:
				
				m_DenominatorRandomIst.Add(2);
				
				m_DenominatorRandomIst.Add(3);
				
				m_DenominatorRandomIst.Add(4);
				
				m_DenominatorRandomIst.Add(6);
				
				m_DenominatorRandomIst.Add(8);
				
				break;
				
			case 3:
				if(CurrentNum<m_maxTest/2)
				{
					for(int i=1;i<6;i++)
						m_DenominatorRandomIst.Add(i);
				}
				else
				{
					for(int i=2;i<9;i++)
						m_DenominatorRandomIst.Add(i);
				}
				break;
		}
	}
	
	//计算随机的当前分子
	void CalculateRandom_Numerator(int CurrentNum,int CurrentDenominator)
	{
		// For each candidate numerator i from 1 to CurrentDenominator, counts the button
		// denominators d for which d*i/CurrentDenominator is a whole number, meaning
		// i/CurrentDenominator can be written with denominator d. It keeps i when that count
		// reaches CurrentNum.
		float distance=0;
		int TargetCount=0;
		int k;
		
		m_NumeratorRandomIst.Clear();
		
		for(int i=1;i<=CurrentDenominator;i++)
		{
			TargetCount = 0;
			
			for(int t=0;t<m_DenominatorRandomIst.Count;t++)
			{
				distance=(float)m_DenominatorRandomIst[t]/(float)CurrentDenominator*(float)(i);
				
				// A fresh 0 to 4 draw per button. When i equals the denominator (a whole bar), a
				// button counts only on a draw of 1, so whole-bar targets stay rare; when the
				// denominator is 1, every whole result counts.
				k=UnityEngine.Random.Range(0,5);
				
				if(CurrentDenominator==1)
				{
					if((int)distance==distance)
					{
						TargetCount ++;
					}
				}
				
				else if(k==1)
				{
					if((int)distance==distance)
					{
						TargetCount ++;
					}
				}
				
				else if((int)distance==distance&&i!=CurrentDenominator)
				{
					TargetCount ++;
				}
			}
			
			// Example, level 1 with denominator 4 and two answers needed: i=1 matches buttons 4
			// and 8; i=2 matches 2, 4, 6 and 8; i=3 matches 4 and 8. So 1, 2 and 3 are kept, and 4
			// is kept only if at least two of its five random draws hit.
			if(TargetCount>=CurrentNum)
			{
				m_NumeratorRandomIst.Add(i);
			}
		}
	}
	
	/// <summary>
	/// The anchors are looked up on test 0, and FunctionDot survives ClearALLTarget, so later tests
	/// reuse the found objects. The reference anchor is placed half a rim height above the ground
	/// sprite's top, so a bar centred there rests on the ground.
	/// </summary>
	void InitAllDot()
	{
		if(m_currentTest==0)
		{
			m_FristTargetGoalDot=m_FunctionDot.transform.Find("FristTargetGoalDot").gameObject;
			m_SelectButtonGoalDot=m_FunctionDot.transform.Find("SelectButtonGoalDot").gameObject;
			
			m_ErrorGoalDot=m_FunctionDot.transform.Find("ErrorGoalDot").gameObject;
		}
		
		float TargetGround_Y=m_targetBorderY/2+m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.max.y;
		m_FristTargetGoalDot.transform.localPosition=new Vector3(-5,TargetGround_Y,0);
		
		m_SelectButtonGoalDot.transform.localPosition=new Vector3(0,3.5f,0);
	}
	
	/// <summary>
	/// Builds one test. Anchors must be placed before anything is positioned, and groups must exist
	/// before children are parented to them. The buttons and pole are built visible, so they are
	/// hidden after creation until a bar is picked; InitState runs last to open input.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		InitPlayer();
		
		InitAllDot();

		InitGroup();

		InitSelectButton();

		InitFristTarget();
		
		InitAllSelectTarget(m_RightCounts[m_currentTest]);
		
		InitFloor();
		
		m_SelectButtonGroup.SetActive(false);
		
		m_Pole.SetActive(false);
		
		InitState();
	}
	
	/// <summary>
	/// The player stays inactive for the whole test and is shown only by Finish.
	/// </summary>
	void InitPlayer()
	{
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		
		p_player.GetComponent<BoxCollider2D>().size=new Vector2(1,2);
		
		p_player.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		
		
		p_player.gameObject.SetActive(false);
		
		p_player.GetComponent<SpriteRenderer>().sortingOrder=20;		// Set the player to the foreground
	}
	
	/************************************************************************/
	//初始化父组件函数
	/************************************************************************/
	void InitGroup()
	{
		// New empty parents for this test's buttons, bars and fraction texts. ClearALLTarget
		// destroys them wholesale, and keeping them at the origin lets children use world
		// positions as local ones.
		m_SelectButtonGroup=new GameObject("SelectButtonGroup");
		m_SelectButtonGroup.transform.position=Vector3.zero;
		
		m_SelectTargetGroup=new GameObject("SelectTargetGroup");
		m_SelectTargetGroup.transform.position=Vector3.zero;
		
		m_TextGroup=new GameObject("TextGroup");
		m_TextGroup.transform.position=Vector3.zero;
	}
	
	/************************************************************************/
	//关于初始目标及点击按钮初始化函数
	/************************************************************************/
	
	//初始化第一个目标函数
	void InitFristTarget()
	{
		// Builds the reference bar at its anchor. Its Floor marks the fill level, numerator slice
		// heights above the bar's bottom; the fraction text sits 0.75 above the bar; the marks
		// divide it into denominator slices; and the coloured slices get no colliders, so they
		// never receive pointer events. Example: 3/4 with rim height 2 puts the floor at -1 +
		// 3*0.5 = 0.5.
		InitSelectTarget(ref m_SelectTarget,m_FristTargetGoalDot.transform.position);
		m_SelectTarget.transform.Find("Floor").gameObject.SetActive(true);
		m_SelectTarget.transform.Find("Floor").localPosition=new Vector3(0,-m_targetBorderY/2+m_TargetNumber_Numerator[m_currentTest]*m_TargetSizeIst[m_TargetNumber_Denominator[m_currentTest]]);
		
		InitText(new Vector3(m_FristTargetGoalDot.transform.position.x,m_FristTargetGoalDot.transform.position.y+m_targetBorderY/2+0.75f,0),m_TargetNumber_Numerator[m_currentTest],m_TargetNumber_Denominator[m_currentTest],true);
		
		
		InitSelectTarget_Side(m_SelectTarget.transform.Find("Side").gameObject,m_TargetNumber_Denominator[m_currentTest],true,true);
		
		InitSelectTarget_Target(m_SelectTarget.transform.Find("CurrentTarget").gameObject,m_TargetNumber_Numerator[m_currentTest],m_TargetNumber_Denominator[m_currentTest],true,false);
		
		
	}
	
	//初始化所有目标函数
	void InitAllSelectTarget(int Num)
	{	
		// Candidate bars stand 2 units apart to the right of the reference and half a rim height
		// higher; ClickNumerator later drops the chosen one by that half height to the reference's
		// level. Each bar starts at alpha 0.4 with a trigger collider sized to the rim, a hidden
		// number panel, and twelve stacked hidden marks that the denominator buttons reveal.
		for(int i=0;i<Num;i++)
		{
			InitSelectTarget(ref m_SelectTarget,new Vector3(m_FristTargetGoalDot.transform.position.x+(i+1)*2,m_FristTargetGoalDot.transform.position.y+m_targetBorderY/2,0));
			
			m_SelectTarget.AddComponent<OnMouseAction>();
			
			m_SelectTarget.AddComponent<BoxCollider2D>();
			
			m_SelectTarget.GetComponent<BoxCollider2D>().size=new Vector2(m_targetBorderX,m_targetBorderY);
			
			m_SelectTarget.GetComponent<BoxCollider2D>().isTrigger=true;
			
			iTween.ColorTo(m_SelectTarget.gameObject,iTween.Hash("a",0.4f,"time",0));
			
			InitNumberPanel(m_SelectTarget);
			
			InitSelectTarget_Side(m_SelectTarget.transform.Find("Side").gameObject,12,false,false);
		}
	}
	
	/// <summary>
	/// Each button is named with its denominator, because the pointer handlers read the value back
	/// with int.Parse. All buttons start on the anchor, and CentreArrangeTarget then spreads them
	/// 1.2 apart around it.
	/// </summary>
	void InitSelectButton()
	{
		m_Pole=Instantiate(m_PolePrefab);
		m_Pole.name="Pole";
		m_Pole.transform.position=m_SelectButtonGoalDot.transform.position;
		
		for(int i=0;i<m_Denominator_IncludeTargetIst[m_currentTest].Count;i++)
		{
			m_SelectButton=Instantiate(m_SelectButtonPrefab);
			
			m_SelectButton.name=m_Denominator_IncludeTargetIst[m_currentTest][i].ToString();
			
			m_SelectButton.transform.Find("Text/Number").GetComponent<TextMesh>().text=m_Denominator_IncludeTargetIst[m_currentTest][i].ToString();
			
			m_SelectButton.transform.parent=m_SelectButtonGroup.transform;
			m_SelectButton.transform.localPosition=m_SelectButtonGoalDot.transform.position;
			m_SelectButton.AddComponent<OnMouseAction>();
			
			m_SelectButtonIst.Add(m_SelectButton);
		}
		
		CentreArrangeTarget(m_SelectButtonIst,1.2f,false,ArrangeType.CentreArrangeHorizontal);
	}
	
	/// <summary>
	/// Writes the new instance back through ref, so callers keep configuring it via m_SelectTarget.
	/// </summary>
	void InitSelectTarget(ref GameObject Obj,Vector3 Pos)
	{	
		Obj=Instantiate(m_SelectTargetPrefab);
		Obj.name="SelectTarget";
		Obj.transform.parent=m_SelectTargetGroup.transform;
		Obj.transform.localPosition=Pos;
		Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().color=m_SelectTargetRim;
	}
	
	/// <summary>
	/// Creates Num marks at the bar's bottom edge and puts them in the shared mark list, replacing
	/// its contents; with IsArrange they are stacked one slice height apart. The first mark's
	/// renderer is hidden because it lies on the bar's bottom, so Num must be at least 1.
	/// </summary>
	void InitSelectTarget_Side(GameObject Parent,int Num,bool IsShow,bool IsArrange)
	{
		m_CurrentTargetSideIst.Clear();
		
		for(int i=0;i<Num;i++)
		{
			m_SelectTargetSide=Instantiate(m_SelectTargetSidePrefab);
			
			m_SelectTargetSide.name="SelectTargetSide";
			
			m_SelectTargetSide.transform.parent=Parent.transform;

			m_SelectTargetSide.transform.localPosition=new Vector3(0,-m_targetBorderY/2,0);

			m_SelectTargetSide.GetComponent<SpriteRenderer>().color=m_SelectTargetRim;
			
			m_SelectTargetSide.SetActive(IsShow);
			
			m_CurrentTargetSideIst.Add(m_SelectTargetSide);
		}
		
		if(IsArrange)
		{
			ArrangeTarget(m_CurrentTargetSideIst,
							0,
							m_TargetSizeIst[Num],
							ArrangeType.OneRowRandomNumVertical);
		}
		
		m_CurrentTargetSideIst[0].GetComponent<SpriteRenderer>().enabled=false;
		
	}
	
	
	/// <summary>
	/// Creates Num slices, each of height rim/Denominator, named 1 to Num and stacked from the
	/// bottom. The names matter: hovering or clicking slice k fills slices 1 to k, with k parsed
	/// from the name.
	/// </summary>
	void InitSelectTarget_Target(GameObject Parent,int Num,int Denominator,bool IsShow,bool IsCollider)
	{
		m_CurrentTargetTargetIst.Clear();
		
		for(int i=0;i<Num;i++)
		{
			InitTraget(ref m_Target,Denominator,m_TargetColor,IsCollider);
			
			m_Target.name=(i+1).ToString();
			
			m_Target.transform.parent=Parent.transform;
			
			m_Target.transform.localPosition=new Vector3(0,-m_targetBorderY/2,0);
			
			TargetIsShow(m_Target,IsShow);
			
			m_CurrentTargetTargetIst.Add(m_Target);
		}
		
		ArrangeTarget(m_CurrentTargetTargetIst,0,
						m_TargetSizeIst[Denominator],
						ArrangeType.OneRowRandomNumVertical);
	}
	
	/// <summary>
	/// Scales the slice's fill and rim vertically to one slice height and puts its top mark at that
	/// height, so the slice grows upward from its origin. The optional trigger collider covers the
	/// same band, hence its offset of half the height.
	/// </summary>
	void InitTraget(ref GameObject Obj,int Denominator,Color32 Targetcolor,bool IsCollider)
	{
		Obj=Instantiate(m_TargetPrefab);
		
		Obj.name="TargetChild";
		
		Obj.transform.Find("Target").localScale=new Vector3(1,m_TargetSizeIst[Denominator],1);
		
		Obj.transform.Find("Rim").localScale=new Vector3(1,m_TargetSizeIst[Denominator],1);
		
		Obj.transform.Find("Side/Top").transform.localPosition=new Vector3(0,m_TargetSizeIst[Denominator],0);
		
		Obj.transform.Find("Side/Buttom").transform.localPosition=new Vector3(0,0,0);
		
		Obj.transform.Find("Target").GetComponent<SpriteRenderer>().color=Targetcolor;
		
		Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().color=m_TargetRimColor;
		
		Obj.transform.Find("Side/Top").GetComponent<SpriteRenderer>().color=m_TargetRimColor;
		
		Obj.transform.Find("Side/Buttom").GetComponent<SpriteRenderer>().color=m_TargetRimColor;
		
		if(IsCollider)
		{
			Obj.AddComponent<BoxCollider2D>();
			
			Obj.GetComponent<BoxCollider2D>().size=new Vector2(1.6f,m_TargetSizeIst[Denominator]);
			
			Obj.GetComponent<BoxCollider2D>().offset=new Vector2(0,m_TargetSizeIst[Denominator]/2);
			
			Obj.GetComponent<BoxCollider2D>().isTrigger=true;
			
			Obj.AddComponent<OnMouseAction>();
		}
		
		
	}
	
	/// <summary>
	/// Toggles only the visual children. The slice object and its collider stay active, so hidden
	/// slices still receive hover and click.
	/// </summary>
	void TargetIsShow(GameObject Obj,bool IsShow)
	{
		Obj.transform.Find("Target").gameObject.SetActive(IsShow);
		Obj.transform.Find("Rim").gameObject.SetActive(IsShow);
		Obj.transform.Find("Side/Top").gameObject.SetActive(IsShow);
		Obj.transform.Find("Side/Buttom").gameObject.SetActive(IsShow);
	}
	
	/// <summary>
	/// The floor's height equals the reference fill level in world space: the ground's top plus
	/// numerator slice heights. Its right part is scaled to 12 minus 2 per required answer, e.g. 8
	/// for two answers, and the player is later placed on the left part.
	/// </summary>
	void InitFloor()
	{
		m_Floor=Instantiate(m_FloorPrefab);
		
		m_Floor.name="Floor";
		
		float TargetGround_Y=m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.max.y+m_TargetNumber_Numerator[m_currentTest]*m_TargetSizeIst[m_TargetNumber_Denominator[m_currentTest]];
		
		m_Floor.transform.position=new Vector3(0,TargetGround_Y,0);
		
		m_LeftFloor=m_Floor.transform.Find("Left").gameObject;
		
		m_RighFloor=m_Floor.transform.Find("Right").gameObject;
		
		m_LeftFloor.transform.localScale=new Vector3(2,1,1);
		
		m_RighFloor.transform.localScale=new Vector3(12-m_RightCounts[m_currentTest]*2,1,1);
		
		m_LeftFloor.transform.localPosition=new Vector3(-8,0,0);
		
		m_RighFloor.transform.localPosition=new Vector3(8,0,0);
	}
	
	/// <summary>
	/// The panel sits 0.1 above the bar's top and starts fully hidden;
	/// RefreshNumberPanel_Denominator shows its fraction when a button is hovered or chosen.
	/// </summary>
	void InitNumberPanel(GameObject Parent)
	{
		m_NumberPanel=Instantiate(m_NumberPanelPrefab);
		
		m_NumberPanel.name="NumberPanel";
		
		m_NumberPanel.transform.parent=Parent.transform;
		
		m_NumberPanel.transform.localPosition=new Vector3(0,m_targetBorderY/2+0.1f,0);
		
		m_NumberPanel.transform.Find("Integer").gameObject.SetActive(false);
		
		m_NumberPanel.transform.Find("Fraction").gameObject.SetActive(false);
		
		m_NumberPanel.SetActive(false);
	}
	
	
	/// <summary>
	/// IsInt lets a reference fraction equal to one be written as "1"; the player's answers pass
	/// false, so 4/4 stays a fraction.
	/// </summary>
	void InitText(Vector3 Pos,int Numerator,int Denominator,bool IsInt)
	{
		m_FractionText=Instantiate(m_FractionTextPrefab);
		
		m_FractionText.name="FractionText";
		
		m_FractionText.transform.parent=m_TextGroup.transform;

		m_FractionText.transform.localPosition=Pos;
		
		if(IsInt&&Numerator==Denominator)
		{
			m_FractionText.transform.Find("Integer").gameObject.SetActive(true);
			m_FractionText.transform.Find("Integer").GetComponent<TextMesh>().text="1";
			
			m_FractionText.transform.Find("Fraction").gameObject.SetActive(false);
		}
		else
		{
			m_FractionText.transform.Find("Integer").gameObject.SetActive(false);
			
			m_FractionText.transform.Find("Fraction").gameObject.SetActive(true);
			m_FractionText.transform.Find("Fraction/Numerator").GetComponent<TextMesh>().text=Numerator.ToString();
			m_FractionText.transform.Find("Fraction/Denominator").GetComponent<TextMesh>().text=Denominator.ToString();
		}
	}
	
	
	/// <summary>
	/// The text is placed in the text group, so it moves and fades with the fraction labels.
	/// </summary>
	void InitSignText(ref GameObject TextTarget,Vector3 TextPos,string TextNum)
	{
		TextTarget=Instantiate(m_TextMeshPrefab);
		
		TextTarget.name="TextTarget";
		
		TextTarget.transform.parent=m_TextGroup.transform;
		
		TextTarget.transform.position=TextPos;
		
		TextTarget.GetComponent<TextMesh>().text=TextNum.ToString();
	}
	
	/// <summary>
	/// Stacks the first CurrentNum marks upward, one slice of that denominator apart, from the
	/// first mark. With 0 it collapses every mark onto the first one, undoing an earlier preview.
	/// Example: rim height 2 and denominator 4 give marks 0.5 apart.
	/// </summary>
	void ArrangeSelectSmallMark(List<GameObject> Ist,int CurrentNum)
	{
		if(CurrentNum>0)
		{
			ArrangeFixedNumberTarget(Ist,0,
							m_TargetSizeIst[CurrentNum],
							ArrangeType.OneRowRandomNumVertical,
							CurrentNum);
		}
		else
		{
			ArrangeFixedNumberTarget(Ist,0,
							0,
							ArrangeType.OneRowRandomNumVertical,
							Ist.Count);
		}
	}


	//安排目标
	void ArrangeFixedNumberTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType,int FixedNum)
	{
		// Chains positions: each of the first FixedNum items is placed one fixed step from the
		// item before it, while item 0 stays put. FixedNum must not exceed the list length.
		if(Ist.Count>0)
		{
			switch(arrangeType)
			{
				case ArrangeType.OneRowRandomNumHorizontal:
					for(int i = 1;i < FixedNum;i++)
					{
						Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1 , 0 , 0);
					}
					break;
				case ArrangeType.OneRowRandomNumVertical:
					for(int i=1;i<FixedNum;i++)
        			{
        				Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceY * new Vector3(0 , 1 , 0);
					}
					break;
			}
		}
	}
	
	/// <summary>
	/// Lays items in a row ObjdistanceX apart and adds GroupObjdistanceX before each item whose
	/// index is a multiple of SeveralGroup. With SeveralGroup 3, the extra gaps open before items 3
	/// and 6.
	/// </summary>
	void GroupArrangeTarget(List<GameObject> Ist,float ObjdistanceX,int SeveralGroup,float GroupObjdistanceX)
	{
		if(Ist.Count>0)
		{
			for(int i=1;i<Ist.Count;i++)
			{
            	if(i==i/SeveralGroup*SeveralGroup&&i!=0&&i!=1)
        		{
	           		Ist[i].transform.position = Ist[i-1].transform.position + (GroupObjdistanceX+ObjdistanceX) * new Vector3(1 , 0 , 0);
				}
				else
				{
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1 , 0 , 0);
				}
			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	
	/// <summary>
	/// Builds groups of Num items: columns spaced ObjdistanceX apart in the Vertical mode, rows
	/// spaced ObjdistanceY apart in the Horizontal one. The inner loop chains to the list end, but
	/// the next pass overwrites each later group's start. Example: Num 2 with four items gives
	/// items 0-1 and 2-3 as two lines.
	/// </summary>
	void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType,int Sum,int Num)
	{
		if(Ist.Count>0)
		{
			switch(arrangeType)
			{
				case ArrangeType.MoreRowFixedNumVertical:
					for(int i=0;i<(Ist.Count%Num==0?Ist.Count/Num:Ist.Count/Num+1);i++)
					{
						if(i*Num!=0)
						{
							Ist[i*Num].transform.position=Ist[i*Num-Num].transform.position + ObjdistanceX * new Vector3(1 , 0 , 0);
						}
						for(int j=1+i*Num;j<Ist.Count;j++)
						{
							Ist[j].transform.position = Ist[j-1].transform.position + ObjdistanceY * new Vector3(0 , 1 , 0);
						}
					}
					break;
				case ArrangeType.MoreRowFixedNumHorizontal:
					for(int i=0;i<(Ist.Count%Num==0?Ist.Count/Num:Ist.Count/Num+1);i++)
					{
						if(i*Num!=0)
						{
							Ist[i*Num].transform.position=Ist[i*Num-Num].transform.position + ObjdistanceY * new Vector3(0 , 1 , 0);
						}
						for(int j=1+i*Num;j<Ist.Count;j++)
						{
							Ist[j].transform.position = Ist[j-1].transform.position + ObjdistanceX * new Vector3(1 , 0 , 0);
						}
					}
					break;
			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	
	/// <summary>
	/// Leaves item 0 in place and chains each later item one step from the previous one along x or
	/// y; the slices and marks rely on this to stack from their first element.
	/// </summary>
	void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType)
	{
		if(Ist.Count>0)
		{
			switch(arrangeType)
			{
				case ArrangeType.OneRowRandomNumHorizontal:
					for(int i = 1;i < Ist.Count;i++)
					{
						Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1 , 0 , 0);
					}
					break;
				case ArrangeType.OneRowRandomNumVertical:
					for(int i=1;i<Ist.Count;i++)
        			{
        				Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceY * new Vector3(0 , 1 , 0);
					}
					break;
			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}

	// Center arrange the buttons
	void CentreArrangeTarget(List<GameObject> Ist,float Objdistance,bool IsTween,ArrangeType arrangeType)
	{
		if(Ist.Count>0)
		{
			switch(arrangeType)
			{
				case ArrangeType.CentreArrangeHorizontal:
						if(Ist.Count==1)
							return;
						
						if(Ist.Count % 2 == 0)	
						{	float offset = Objdistance/2;
				
							for(int i = Ist.Count/2 - 1; i >= 0; --i)	
							{
								if(i==Ist.Count/2 - 1)
								{
									if(IsTween)
									{
										iTween.MoveTo(Ist[Ist.Count/2 - 1], iTween.Hash(
											"x", Ist[Ist.Count/2 - 1].transform.position.x - offset,
											"time",1f,"easeType", iTween.EaseType.linear));
									}
									else
									{	
										Ist[Ist.Count/2 - 1].transform.localPosition = new Vector3(
											Ist[Ist.Count/2 - 1].transform.position.x - offset,
											Ist[Ist.Count/2 - 1].transform.position.y,
											Ist[Ist.Count/2 - 1].transform.position.z);
									}
									offset += Objdistance;
								}
								else
								{
									if(IsTween)
									{
										iTween.MoveTo(Ist[i], iTween.Hash(
											"x", Ist[i].transform.position.x - offset,
											"easeType", iTween.EaseType.linear,
											"time",1f));
									}
									else
									{
										Ist[i].transform.localPosition = new Vector3(
											Ist[i].transform.position.x - offset,
											Ist[i].transform.position.y,
											Ist[i].transform.position.z);
									}
									offset += Objdistance;
								}
							}
							
							float offset2 = Objdistance/2;
							for(int i = Ist.Count/2; i < Ist.Count; ++i)	// second half
							{
								if(i==Ist.Count/2)
								{
									if(IsTween)
									{
										iTween.MoveTo(Ist[Ist.Count/2], iTween.Hash(
											"x", Ist[Ist.Count/2].transform.position.x + offset2,
											"easeType", iTween.EaseType.linear,
											"time",1f));
									}
									else
									{	
										Ist[Ist.Count/2].transform.localPosition = new Vector3(
											Ist[Ist.Count/2].transform.position.x + offset2,
											Ist[Ist.Count/2].transform.position.y,
											Ist[Ist.Count/2].transform.position.z);
									}
									offset2 += Objdistance;
								}
								else
								{
									if(IsTween)
									{
										iTween.MoveTo(Ist[i], iTween.Hash(
											"x", Ist[i].transform.position.x + offset2,
											"easeType", iTween.EaseType.linear,
											"time",1f));
									}
									else
									{
										Ist[i].transform.localPosition = new Vector3(
										Ist[i].transform.position.x + offset2,
										Ist[i].transform.position.y,
										Ist[i].transform.position.z);
									}
									offset2 += Objdistance;
								}
							}
						}
						else
						{float offset = Objdistance;
				
							for(int i = Ist.Count/2 - 1; i >= 0; --i)
							{
								if(IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("x", 
										transform.position.x - offset,
										"easeType", iTween.EaseType.linear,
										"time",1f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - offset, Ist[i].transform.position.y,
										Ist[i].transform.position.z);
								}
								offset += Objdistance;
							}
							
							float offset2 = Objdistance;
							for(int i = Ist.Count/2 +1; i < Ist.Count; ++i)	
							{
								if(IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("x",transform.position.x+offset2,
										"easeType", iTween.EaseType.linear,
										"time",1f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + offset2, Ist[i].transform.position.y,
										Ist[i].transform.position.z);
								}
								offset2 += Objdistance;
							}
						}
						
						break;
				case ArrangeType.CentreArrangeVertical:
						if(Ist.Count==1)
							return;
						
						if(Ist.Count % 2 == 0)	
						{	
							float offset = Objdistance/2;
				
							for(int i = Ist.Count/2 - 1; i >= 0; --i)	
							{
								if(i==Ist.Count/2 - 1)
								{
									if(IsTween)
									{
										iTween.MoveTo(Ist[Ist.Count/2 - 1], iTween.Hash(
											"y", Ist[Ist.Count/2 - 1].transform.position.y - offset,
											"time",1f,"easeType", iTween.EaseType.linear));
									}
									else
									{	
										Ist[Ist.Count/2 - 1].transform.localPosition = new Vector3(
											Ist[Ist.Count/2 - 1].transform.position.x,
											Ist[Ist.Count/2 - 1].transform.position.y - offset,
											Ist[Ist.Count/2 - 1].transform.position.z);
									}
									offset += Objdistance;
								}
								else
								{
									if(IsTween)
									{
										iTween.MoveTo(Ist[i], iTween.Hash(
											"y", Ist[i].transform.position.y - offset,
											"easeType", iTween.EaseType.linear,
											"time",1f));
									}
									else
									{
										Ist[i].transform.localPosition = new Vector3(
											Ist[i].transform.position.x,
											Ist[i].transform.position.y - offset,
											Ist[i].transform.position.z);
									}
									offset += Objdistance;
								}
							}
							
							float offset2 = Objdistance/2;
							for(int i = Ist.Count/2; i < Ist.Count; ++i)	// second half
							{
								if(i==Ist.Count/2)
								{
									if(IsTween)
									{
										iTween.MoveTo(Ist[Ist.Count/2], iTween.Hash(
											"y", Ist[Ist.Count/2].transform.position.y + offset2,
											"easeType", iTween.EaseType.linear,
											"time",1f));
									}
									else
									{	
										Ist[Ist.Count/2].transform.localPosition = new Vector3(
											Ist[Ist.Count/2].transform.position.x,
											Ist[Ist.Count/2].transform.position.y + offset2,
											Ist[Ist.Count/2].transform.position.z);
									}
									offset2 += Objdistance;
								}
								else
								{
									if(IsTween)
									{
										iTween.MoveTo(Ist[i], iTween.Hash(
											"y", Ist[i].transform.position.y + offset2,
											"easeType", iTween.EaseType.linear,
											"time",1f));
									}
									else
									{
										Ist[i].transform.localPosition = new Vector3(
										Ist[i].transform.position.x,
										Ist[i].transform.position.y + offset2,
										Ist[i].transform.position.z);
									}
									offset2 += Objdistance;
								}
							}
						}
						else
						{
							float offset = Objdistance;
				
							for(int i = Ist.Count/2 - 1; i >= 0; --i)
							{
								if(IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("y", 
										transform.position.y - offset,
										"easeType", iTween.EaseType.linear,
										"time",1f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(
										Ist[i].transform.position.x, 
										Ist[i].transform.position.y - offset,
										Ist[i].transform.position.z);
								}
								offset += Objdistance;
							}
							
							float offset2 = Objdistance;
							for(int i = Ist.Count/2 +1; i < Ist.Count; ++i)	
							{
								if(IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("y",
										transform.position.y+offset2,
										"easeType", iTween.EaseType.linear,
										"time",1f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(
										Ist[i].transform.position.x, 
										Ist[i].transform.position.y + offset2,
										Ist[i].transform.position.z);
								}
								offset2 += Objdistance;
							}
						}
						break;
			}		
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	
	
	/// <summary>
	/// Ignored mid-animation; otherwise it rebuilds the same test index, since m_currentTest
	/// advances only in Finish.
	/// </summary>
	void RedoCurrentTest()			// Restart and regenerate this test
	{
		if (!m_duringAnimation){
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect=false;
			NewTest();
		}
	}
	
	/************************************************************************/
	//对于平板电脑鼠标部分    
	/************************************************************************/
	
	void iOSMouseActions(GameObject sender,string eventString)
	{	
		// Tablet flow: pressing a bar or button previews it and records it as the touched object,
		// releasing over that same object commits it, and leaving it cancels the preview. Touching
		// a slice previews that numerator and shows the confirm button, and pressing confirm
		// commits it. The confirm button is never stored in m_buttonName, so on its down event the
		// bar and button checks see the last slice and do nothing.
		switch (eventString)
		{
			case "enter": 
				// Hides all slices and clears the numerator first, so sliding from a higher to a
				// lower slice shrinks the preview.
				if(m_buttonName.transform.parent.name=="CurrentTarget")		//当处于指向当前靶范围后
				{
					for(int i=0;i<m_CurrentTargetTargetIst.Count;i++)
					{
						TargetIsShow(m_CurrentTargetTargetIst[i],false);
					}
					
					RefreshNumberPanel_Numerator(m_burronTarget,0);
					
					m_buttonNumerator=int.Parse(m_buttonName.name);
									
					for(int i=0;i<m_buttonNumerator;i++)
					{
						TargetIsShow(m_CurrentTargetTargetIst[i],true);
					}
					
					RefreshNumberPanel_Numerator(m_burronTarget,m_buttonNumerator);
					
					this.ChangeiOSConfirmButton(true);
			    }
				
				break;
			
			case "exit":
				if(m_buttonName.transform.parent.name=="SelectTargetGroup"&&m_IsSelectTargetClick&&m_IsSelectTargetClick_Touch==m_buttonName)
		    	{
					m_IsSelectTargetClick_Touch=null;

					m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(false);
					
					m_SelectButtonGroup.SetActive(false);

					m_Pole.SetActive(false);
				}
				
				if(m_buttonName.transform.parent.name=="SelectButtonGroup"&&m_IsSelectButtonClick&&m_IsSelectButtonClick_Touch==m_buttonName)
				{
					m_IsSelectButtonClick_Touch=null;

					for(int i=0;i<m_SelectButtonIst.Count;i++)
	            		m_SelectButtonIst[i].transform.Find("Enter").gameObject.SetActive(false);
	
					RefreshNumberPanel_Denominator(m_burronTarget,0);

					for(int i=0;i<m_CurrentTargetSideIst.Count;i++)
				 	{
				 		m_CurrentTargetSideIst[i].SetActive(false);
				 	}
				 
					ArrangeSelectSmallMark(m_CurrentTargetSideIst,0);
				}
				break;
				
				case "down":
					if(m_buttonName.transform.parent.name=="SelectTargetGroup"&&m_IsSelectTargetClick)
		    		{
						m_IsSelectTargetClick_Touch=m_buttonName;
						
						m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(true);
						m_SelectButtonGroup.SetActive(true);
						m_Pole.SetActive(true);
					}

					if(m_buttonName.transform.parent.name=="SelectButtonGroup"&&m_IsSelectButtonClick)
					{
						m_IsSelectButtonClick_Touch=m_buttonName;

						m_buttonName.transform.Find("Enter").gameObject.SetActive(true);

						RefreshNumberPanel_Denominator(m_burronTarget,int.Parse(m_buttonName.name));
			 			
						for(int i=0;i<int.Parse(m_buttonName.name);i++)
			 			{
			 				m_CurrentTargetSideIst[i].SetActive(true);
			 			}
			 
						ArrangeSelectSmallMark(m_CurrentTargetSideIst,int.Parse(m_buttonName.name));
					}
					
					//平板版确认按钮
					if(sender==p_iOSConfirmButton)
					{
						for(int i=0;i<m_buttonNumerator;i++)
						{
							TargetIsShow(m_CurrentTargetTargetIst[i],true);
					    }
						
						m_duringAnimation = true;
		
						ClickNumerator();
		
						this.ChangeiOSConfirmButton(false);
					}
				break;
				
				case "up":
					// A commit needs the release on the object that was pressed. The bar then
					// closes target selection, and its fade-in in SelectTarget enables the
					// buttons.
					if(m_buttonName.transform.parent.name=="SelectTargetGroup"&&m_IsSelectTargetClick&&m_IsSelectTargetClick_Touch==m_buttonName)
		    		{
						m_IsSelectTargetClick_Touch=null;
						
						m_burronTarget=m_buttonName;
					
						m_burronTarget.transform.Find("NumberPanel").gameObject.SetActive(true);

						m_SelectButtonGroup.SetActive(true);

						m_Pole.SetActive(true);
						
						m_IsSelectTargetClick=false;

						SelectTarget(m_burronTarget);
					}

					if(m_buttonName.transform.parent.name=="SelectButtonGroup"&&m_IsSelectButtonClick&&m_IsSelectButtonClick_Touch==m_buttonName)
					{
						m_IsSelectButtonClick_Touch=null;
						
						m_buttonDenominator=int.Parse(m_buttonName.name);

						RefreshNumberPanel_Denominator(m_burronTarget,m_buttonDenominator);

						ArrangeSelectSmallMark(m_CurrentTargetSideIst,m_buttonDenominator);

						m_buttonName.transform.Find("Enter").gameObject.SetActive(true);

						m_ClickTargetIst.Add(m_buttonName);
						
						m_IsSelectButtonClick=false;

						SelectButtonInitTarget();

						// Invoke with zero delay runs the fade-out of the buttons and pole on a
						// later frame rather than inside this handler.
						Invoke("HideUnnecessaryTarget",0);
					}
					
				break;
		}

	}

	/// <summary>
	/// Entry point for every pointer event. Events during animation are dropped before the base
	/// class sees them, and status-bar objects are filtered out after the redo check. The sender is
	/// remembered in m_buttonName except for the confirm button, so the tablet confirm still knows
	/// the last slice. On desktop, hovering previews and clicking commits.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		if (m_duringAnimation){
			return;
		}
	
		base.MouseActions(sender, eventString);
		
		if(p_blocked) 
			return;

		if (sender == this.p_redo && eventString == "down"){
			RedoCurrentTest();
		}
		
		if(sender.transform.parent==p_statusBar.transform)
			return;

		if(sender!=this.p_iOSConfirmButton)
			m_buttonName = sender;
		
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender,eventString);
			return;
		}
		
		switch (eventString)
		{
			case "enter": 
				// Hover previews for the three steps; each step's gate flag stops finished steps
				// from reacting. Hovering a button shows its marks on the chosen bar and its
				// denominator in the panel.
				if(m_buttonName.transform.parent.name=="SelectTargetGroup"&&m_IsSelectTargetClick)
		    	{
					m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(true);
					m_SelectButtonGroup.SetActive(true);
					m_Pole.SetActive(true);
				}
				if(m_buttonName.transform.parent.name=="SelectButtonGroup"&&m_IsSelectButtonClick)
				{
					m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
						
					RefreshNumberPanel_Denominator(m_burronTarget,int.Parse(m_buttonName.name));
			 			
					for(int i=0;i<int.Parse(m_buttonName.name);i++)
			 		{
			 			m_CurrentTargetSideIst[i].SetActive(true);
			 		}
			 
					ArrangeSelectSmallMark(m_CurrentTargetSideIst,int.Parse(m_buttonName.name));
				}
				// Hovering slice k shows slices 1 to k; "exit" hides them all again, so only the
				// hovered fill is visible.
				if(m_buttonName.transform.parent.name=="CurrentTarget")
				{
					for(int i=0;i<int.Parse(m_buttonName.name);i++)
					{
						TargetIsShow(m_CurrentTargetTargetIst[i],true);
					}
					
					RefreshNumberPanel_Numerator(m_burronTarget,int.Parse(m_buttonName.name));
				}
			break;
			
			case "exit":
				// m_IsSelectTargetClick is false once a bar is chosen, so leaving the chosen bar
				// no longer hides its panel or the buttons.
				if(m_buttonName.transform.parent.name=="SelectTargetGroup"&&m_IsSelectTargetClick)
		    	{
					m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(false);
					
					m_SelectButtonGroup.SetActive(false);

					m_Pole.SetActive(false);
				}
				
				if(m_buttonName.transform.parent.name=="SelectButtonGroup"&&m_IsSelectButtonClick)
				{
					for(int i=0;i<m_SelectButtonIst.Count;i++)
	            		m_SelectButtonIst[i].transform.Find("Enter").gameObject.SetActive(false);
	
					RefreshNumberPanel_Denominator(m_burronTarget,0);

					for(int i=0;i<m_CurrentTargetSideIst.Count;i++)
				 	{
				 		m_CurrentTargetSideIst[i].SetActive(false);
				 	}
				 
					ArrangeSelectSmallMark(m_CurrentTargetSideIst,0);
				}
				if(m_buttonName.transform.parent.name=="CurrentTarget")
				{
					for(int i=0;i<m_CurrentTargetTargetIst.Count;i++)
					{
						TargetIsShow(m_CurrentTargetTargetIst[i],false);
					}
					
					RefreshNumberPanel_Numerator(m_burronTarget,0);
				}
				
			break;
				
			case "down":
				// Clicking a bar commits it: later enters and exits on bars are ignored, and
				// SelectTarget switches its collider off.
				if(m_buttonName.transform.parent.name=="SelectTargetGroup"&&m_IsSelectTargetClick)
		    	{
					m_burronTarget=m_buttonName;
					
					m_burronTarget.transform.Find("NumberPanel").gameObject.SetActive(true);

					m_SelectButtonGroup.SetActive(true);

					m_Pole.SetActive(true);
					
					m_IsSelectTargetClick=false;

					SelectTarget(m_burronTarget);
				}
				
				// Clicking a button commits the denominator, records the button as used, builds
				// that many hidden clickable slices on the chosen bar and fades the buttons away.
				if(m_buttonName.transform.parent.name=="SelectButtonGroup"&&m_IsSelectButtonClick)
				{
					m_buttonDenominator=int.Parse(m_buttonName.name);

					RefreshNumberPanel_Denominator(m_burronTarget,m_buttonDenominator);

					m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
					
					m_ClickTargetIst.Add(m_buttonName);

					m_IsSelectButtonClick=false;

					SelectButtonInitTarget();

					Invoke("HideUnnecessaryTarget",0);
				}
				
				// Clicking slice k commits numerator k and starts the drop, fill and judge chain;
				// input stays blocked until the test is reopened or rebuilt.
				if(m_buttonName.transform.parent.name=="CurrentTarget")
				{
					m_buttonNumerator=int.Parse(m_buttonName.name);
					
					for(int i=0;i<m_buttonNumerator;i++)
					{
						TargetIsShow(m_CurrentTargetTargetIst[i],true);
					}
					
					m_duringAnimation = true;

					ClickNumerator();
				}
				
				break;
		}
	}
	
	/************************************************************************/
	/// <summary>
	/// 各种操作
	/// </summary>
	
	//更新分母数字
	void RefreshNumberPanel_Denominator(GameObject obj,int Denominator)
	{
		// Caches the given bar's panel numerator and denominator text objects in fields.
		// RefreshNumberPanel_Numerator writes to that cache and ignores its own obj, so a
		// denominator refresh for the chosen bar must come first. A positive value is shown under
		// an empty numerator; zero or less hides and clears the fraction.
		GameObject NumberPanelText_Fraction=obj.transform.Find("NumberPanel/Fraction").gameObject;
		m_NumberPanelText_Denominator=NumberPanelText_Fraction.transform.Find("Denominator").gameObject;
		m_NumberPanelText_Numerator=NumberPanelText_Fraction.transform.Find("Numerator").gameObject;
		if(Denominator>0)
		{
			NumberPanelText_Fraction.SetActive(true);
			m_NumberPanelText_Denominator.GetComponent<TextMesh>().text =Denominator.ToString();
			m_NumberPanelText_Numerator.GetComponent<TextMesh>().text=null;
		}
		else
		{
			NumberPanelText_Fraction.SetActive(false);
			m_NumberPanelText_Numerator.GetComponent<TextMesh>().text=null;
			m_NumberPanelText_Denominator.GetComponent<TextMesh>().text = null;
		}
	}
	
	//更新分子数字
	void RefreshNumberPanel_Numerator(GameObject obj, int Numerator)
	{
		if(Numerator>0)
		{
			m_NumberPanelText_Numerator.GetComponent<TextMesh>().text = Numerator.ToString();
		}
		else
		{
			m_NumberPanelText_Numerator.GetComponent<TextMesh>().text = null;
		}
	}
	
	//在运动结束点调用的选中目标变为靶的方法
	void SelectTarget(GameObject obj)
	{
		// Fades the bar to full opacity over 0.5 s and only then, through ToAfter, allows button
		// clicks. The collider is switched off so the chosen bar sends no more events, and the
		// shared mark list is pointed at this bar's twelve marks.
		iTween.ColorTo(obj,iTween.Hash("a",1,"time",0.5f,"oncomplete","ToAfter","oncompletetarget",gameObject));
		obj.GetComponent<BoxCollider2D>().enabled=false;
		this.m_CurrentTargetSideIst.Clear();
		
		for(int i=0;i<obj.transform.Find("Side").childCount;i++)
		{
			m_CurrentTargetSideIst.Add(obj.transform.Find("Side").GetChild(i).gameObject);
		}
	}

	void ToAfter()
	{
		m_IsSelectButtonClick=true;
	}
	
	//用选择的靶初始化相应分母的选中目标
	void SelectButtonInitTarget() 
	{
		// The number of slices equals the denominator, and they start hidden; hover and click
		// reveal them.
		InitSelectTarget_Target(m_burronTarget.transform.Find("CurrentTarget").gameObject,
										m_buttonDenominator,m_buttonDenominator,false,true);		
	}
	
	void HideUnnecessaryTarget()
	{
		// Both fades end in HideTween, which deactivates the object and then restores alpha 1, so
		// the next SetActive(true) shows it opaque.
		iTween.ColorTo(m_SelectButtonGroup,iTween.Hash("a",0f,"time",0.5f,
			"oncomplete","HideTween",
			"oncompleteparams",m_SelectButtonGroup,
			"oncompletetarget",gameObject));
		
		iTween.ColorTo(m_Pole,iTween.Hash("a",0f,"time",0.5f,
			"oncomplete","HideTween",
			"oncompleteparams",m_Pole,
			"oncompletetarget",gameObject));
	}

	void HideTween(GameObject I)
	{
		I.SetActive(false);
		iTween.ColorTo(I,iTween.Hash("a",1,"time",0.5f));
	}
	
	void Hide(GameObject I)
	{
		I.SetActive(false);
	}
	
	void ClickNumerator()
	{
		// Freezes the answer by disabling every slice collider. After 0.5 s it drops the bar by
		// half a rim height over 1 s, which lines it up with the reference bar, and continues in
		// ProduceText.
		for(int i=0;i<m_CurrentTargetTargetIst.Count;i++)
		{
			m_CurrentTargetTargetIst[i].GetComponent<BoxCollider2D>().enabled=false;	//点击一掉用后将脚本关闭
	    }
		
		iTween.MoveBy(m_burronTarget,iTween.Hash("y",-m_targetBorderY/2,
			"time",1,
			"delay",0.5f,
			"oncomplete","ProduceText",
			"oncompletetarget",gameObject));
	}
	
	void ProduceText()
	{
		// Writes the answer fraction 0.65 above the panel and swaps the panel for the Floor object
		// placed at the bar's bottom. It then raises the floor at speed 3 by numerator slice
		// heights, e.g. 2 quarters of a 2-unit bar is 1 unit, and JudgeResult runs when the floor
		// arrives.
		Vector3 TextPos=new Vector3(m_burronTarget.transform.Find("NumberPanel").position.x,m_burronTarget.transform.Find("NumberPanel").position.y+0.65f,0);
		InitText(TextPos,m_buttonNumerator,m_buttonDenominator,false);
		
		m_burronTarget.transform.Find("NumberPanel").gameObject.SetActive(false);
		
		m_burronTarget.transform.Find("Floor").gameObject.SetActive(true);
		
		m_burronTarget.transform.Find("Floor").localPosition=new Vector3(0,-m_targetBorderY/2,0);
		
		iTween.MoveBy(m_burronTarget.transform.Find("Floor").gameObject,iTween.Hash("y",m_buttonNumerator*m_TargetSizeIst[m_buttonDenominator],
			"speed",3,
			"easetype",iTween.EaseType.linear,
			"oncomplete","JudgeResult",
			"oncompletetarget",gameObject));
	}
	
	void JudgeResult()
	{
		// Cross-multiplication tests equality without division: with reference 1/2 and answer 3/6,
		// 2*3 equals 6*1, so the answer is correct. A correct answer gets a dark "=" one unit left
		// of the bar and continues in FinishState; a wrong one gets a red "≠", moves the error
		// anchor and ends the attempt through InvokeFinish.
		if(m_TargetNumber_Denominator[m_currentTest]*m_buttonNumerator==m_buttonDenominator*m_TargetNumber_Numerator[m_currentTest])
		{
			m_currentTestIsCorrect=true;
			
			Vector3 TextPos=new Vector3(m_burronTarget.transform.position.x-1,m_FristTargetGoalDot.transform.position.y+m_targetBorderY/2+0.75f,0);
			
			ProduceSign(TextPos,new Color32(51,51,51,255),true);
			
			FinishState();
		}
		else
		{
			m_currentTestIsCorrect=false;
			
			// The beacon's x depends only on how many denominators were committed: (1 - 0.5) * 2 +
			// 0.5 puts it 1.5 right of the reference after the first, and 3.5 after the second.
			m_ErrorGoalDot.transform.position=new Vector3(m_FristTargetGoalDot.transform.position.x+(m_ClickTargetIst.Count-0.5f)*2+0.5f,0,0);
			
			Vector3 TextPos=new Vector3(m_burronTarget.transform.position.x-1,m_FristTargetGoalDot.transform.position.y+m_targetBorderY/2+0.75f,0);
			
			ProduceSign(TextPos,new Color32(255,90,90,255),false);
			
			//点击完成后退回小人
			InvokeFinish();
		}
	}
	
	void ProduceSign(Vector3 Pos,Color32 color,bool IsEqual)
	{
		if(IsEqual)
		{
			InitSignText(ref m_SignTextMesh,Pos,"=");
		}
		else
		{
			InitSignText(ref m_SignTextMesh,Pos,"≠");
		}

		m_SignTextMesh.GetComponent<TextMesh>().color=color;
	}
	
	/************************************************************************/
	/// <summary>
	/// 对于状态类的管理
	/// </summary>

	void InitState()
	{
		// None moves to Play at the first build. In Play, once as many buttons are committed as
		// answers are required, the test goes to Finish. Otherwise selection reopens and each used
		// button is greyed with its CircleCollider2D off, so the same denominator cannot be chosen
		// twice. A rebuild during Play, as after redo, takes this branch with an empty list and
		// just reopens selection.
		switch(m_LevelState)
		{
			case LevelState.None:
				m_LevelState = LevelState.Play;
				m_NextLevelState = LevelState.Play;
			break;
			
			case LevelState.Play:
			 
				//如果已经都点击选中了，就转换到结束状态
				if(m_ClickTargetIst.Count==m_RightCounts[m_currentTest])
				{
					m_NextLevelState = LevelState.Finish;
					FinishState();
				}
				else	//否则靶未被选定正确，重开允许点击
				{
					m_IsSelectTargetClick=true;
					
					this.m_duringAnimation=false;
					
					for(int i=0;i<m_ClickTargetIst.Count;i++)
					{
						//点击的方框取消点击
						m_ClickTargetIst[i].GetComponent<CircleCollider2D>().enabled=false;
						//颜色变深
						m_ClickTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
						m_ClickTargetIst[i].transform.Find("Error").gameObject.SetActive(true);
						
						iTween.ColorTo(m_ClickTargetIst[i].gameObject,iTween.Hash("a",0.3f,"time",0));
					}
				}
				break;
		}
	}

	/// <summary>
	/// Called after each correct answer with the next state Play, which loops back through
	/// InitState. When InitState reaches Finish, it calls back in here, fades the texts, starts
	/// InvokeFinish and resets to None; the outer call then also stores None, leaving the state
	/// ready for the next build.
	/// </summary>
	void FinishState()
	{
		if(m_NextLevelState == LevelState.None)
		{
			return;
		}
		
		switch(m_NextLevelState)
		{
			case LevelState.Play:
				InitState();
				break;
			
			case LevelState.Finish:
				iTween.ColorTo(m_TextGroup,iTween.Hash("a",0.4f,"time",0.5f));
				InvokeFinish();
				m_NextLevelState = LevelState.None;
				break;
		}
		
		m_LevelState = m_NextLevelState;
	}
	
	/// <summary>
	/// Puts the still inactive player at x -8, resting 0.05 above the left floor's top by adding
	/// half its height. It slides the text group up one rim height after 0.5 s and calls Finish
	/// after 0.5 s.
	/// </summary>
	void InvokeFinish()
	{
		//让小人站在地上
		p_player.transform.position = new Vector3(-8, m_LeftFloor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y+0.05f, 0);
		
		//主靶移走
		iTween.MoveBy(m_TextGroup,iTween.Hash("y",m_targetBorderY,
			"time",1,
			"delay",0.5f,
			"easetype",iTween.EaseType.linear));
		
		Invoke("Finish",0.5f);
	}
	
	void Finish()
	{
		// Success advances m_currentTest and reports progress as completed tests over the total,
		// e.g. 2 of 5 gives 0.4. Failure keeps the index, places the middle beacon at the error
		// anchor and reports failure. Both paths call UpdatePlayerOnSuccess.
		p_player.SetActive(true);
		if(m_currentTestIsCorrect)			// if first estimate is correct
		{
			m_currentTest++;				// Advance to the next question
			
			percentage=(float)m_currentTest/(float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		}
		else
		{
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true);
			this.FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}

	void FailedEffect()
	{
		p_beaconMiddle.transform.position=m_ErrorGoalDot.transform.position;
	}
	
	/************************************************************************/
	/// <summary>
	/// 对象销毁函数 
	/// </summary>

	void ClearALLTarget()
	{
		// Removes only per-test objects; the ground, background, anchors and player persist. The
		// mark and slice lists are not emptied here, but the next build refills them.
		if(m_Pole!=null)
		{
			Destroy(m_Pole);
		}
		if(m_Floor!=null)
		{
			Destroy(m_Floor);
		}
		if(m_SelectButtonGroup!=null)
		{
			Destroy(m_SelectButtonGroup);
		}
		if(m_SelectTargetGroup!=null)
		{
			Destroy(m_SelectTargetGroup);
		}
		if(m_TextGroup!=null)
		{
			Destroy(m_TextGroup);
		}
		
		m_SelectButtonIst.Clear();
		m_ClickTargetIst.Clear();
	}
	
	protected override void NewTest ()
	{
		// Resets the input flags and the committed answer before rebuilding, so a fresh test opens
		// with only bar selection enabled.
		ClearALLTarget();

		m_duringAnimation = false;
		
		m_IsSelectTargetClick=true;

		m_IsSelectButtonClick = false;
		
		m_buttonDenominator=0;
		
		m_buttonNumerator=0;
		
		m_IsSelectButtonClick_Touch=null;
		
		m_IsSelectTargetClick_Touch=null;
		
		BuildSectionUI();
		
	}
}
