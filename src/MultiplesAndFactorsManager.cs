/*
 * Runs a multiples-and-factors quiz section. Start loads prefabs, sets fonts, builds the scene and
 * generates m_maxTest tests up front: the first half ask for multiples of a number, the rest for
 * factors, and each test has numbered gift boxes holding right and wrong answers at random spots
 * that do not overlap. Clicking a box starts a chain of timed steps, linked by Invoke and iTween
 * oncomplete callbacks named as strings, that flies numbers down, lays a row of bases, builds a
 * grid of blocks and drops the blocks into slots stacked on the bases. The answer is right when
 * the block count divides evenly by the row width. A right answer writes an equation and turns the
 * question panel green; a wrong one flashes the unfilled top row and turns the panel red.
 * FinishState reads m_NextLevelState to either clear the round for another click or end the test
 * and report progress.
 */
using UnityEngine;
using Vectrosity;
using System.Collections;
using System.Collections.Generic;
using System;

public class MultiplesAndFactorsManager: SectionManager
{
	/// <summary>
	/// States of one test: None before the intro animation, Play while rounds of clicking go on,
	/// Finish once the coming round is the one that ends the test.
	/// </summary>
	private enum  LevelState
	{
		None,
		Play,
		Finish
	}
	/// <summary>
	/// State that InitState switches on; FinishState copies m_NextLevelState into it once a round's
	/// animation is done.
	/// </summary>
	private LevelState m_LevelState = LevelState.None;
	/// <summary>
	/// Tells FinishState what to do after a round: Play clears the round and waits for another
	/// click, Finish ends the test, None does nothing. It becomes Finish when the click count
	/// reaches the last needed right answer or on any wrong answer.
	/// </summary>
	private LevelState m_NextLevelState = LevelState.None;

	/// <summary>
	/// Last sender other than the confirm button. Gift boxes are recognised only by their parent
	/// being named GiftBoxGroup.
	/// </summary>
	private GameObject m_buttonName;
	/// <summary>
	/// Number parsed from the clicked box's label. It becomes the total block count in multiple
	/// tests and the row width in factor tests.
	/// </summary>
	private int m_CurrentButtonNum;
	/// <summary>
	/// On tablets, the box pressed by "down" and not yet released. "exit" clears it, so a later
	/// "up" does not commit an answer.
	/// </summary>
	private GameObject m_IsClickButton;

	//the max test users will take, currently support 4 tests.
	private int m_maxTest = 4;
	/// <summary>
	/// Difficulty from GameController. It picks the ranges InitMultiple and InitFactor draw from;
	/// any value other than 0, 1 or 2 uses the widest range.
	/// </summary>
	private int m_currentLevel;
	//the current test user is taking (test index)
	private int m_currentTest = 0;
	//is the current pre finishing animation appeared answer correct
	private bool m_currentTestIsCorrect = false;
	//is there an animation during passed time.
	private bool m_duringAnimation = false;

	//最小因数 最大因数
	private int m_FactorMinIndex = 15;
	/// <summary>
	/// Together with m_FactorMinIndex, bounds the divisors SetRightFactor scans: from number /
	/// m_FactorMinIndex + 1 up to m_FactorRange inclusive.
	/// </summary>
	private int m_FactorRange = 15;
	/// <summary>
	/// Font size of generated text. Divided by 100 it also serves as a 0.6 world-unit gap beside a
	/// number.
	/// </summary>
	private int m_CurrentTextFontSize = 60;
	/// <summary>
	/// Extra width of a two-digit number. Layout code shifts neighbours by half of it so the wider
	/// text keeps its spacing.
	/// </summary>
	private float m_NumberTextOffset = 0.33F;
	/// <summary>
	/// Share of tests passed, passed to the status bar by Finish.
	/// </summary>
	private float percentage;

	//part1
	private int[] m_LevelType; //每轮题型选择
	/// <summary>
	/// Like every array below, indexed by test number 0..m_maxTest-1. Holds the number whose
	/// multiples a type-0 test asks for.
	/// </summary>
	private int[] m_MultipleNumbers; // 每轮倍数生成
	/// <summary>
	/// Holds the number whose factors a type-1 test asks for.
	/// </summary>
	private int[] m_FactorNumbers; // 每轮因数生成
	/// <summary>
	/// Number of right answers generated for a test. It also sets how many right clicks in a row
	/// finish the test.
	/// </summary>
	private int[] m_RightTimes; // 每轮正确个数的生成
	/// <summary>
	/// Number of wrong answers; right plus wrong equals the number of gift boxes.
	/// </summary>
	private int[] m_ErrorTimes;// 每轮错误个数的生成
	/// <summary>
	/// Right answer values of each test, distinct within a test.
	/// </summary>
	private List<int>[] m_RightNumIstbers; // 每轮正确数据保存
	private List<int>[] m_ErrorNumbers; // 每轮错误数据保存
	/// <summary>
	/// Gift box centres, one per right and wrong answer, in the same order as m_ButtonText.
	/// </summary>
	private List<Vector3>[] m_TargetRandomPos;//每轮的位置数据保存
	/// <summary>
	/// Box labels: all right answers followed by all wrong ones. The random positions keep that
	/// order from showing on screen.
	/// </summary>
	private List<int>[] m_ButtonText; // 每轮位置上数据的保存



	//shuffle
	private List<int>[] m_TempFactorIst; // 自动生成因数集合的缓存 


	//shoes pos random range |位置控制的核心 调整位置1 确定物体在X，Y轴上的分布范围
	private Vector2 m_ShoesPosX = new Vector2(-7,7);
	/// <summary>
	/// With m_ShoesPosX, the rectangle (x -7..7, y -2.5..2) from which RandomTarget draws gift box
	/// centres.
	/// </summary>
	private Vector2 m_ShoesPosY = new Vector2(-2.5F, 2F);

	/// <summary>
	/// Last candidate centre drawn by RandomTarget, kept in fields between the draw and the overlap
	/// test.
	/// </summary>
	private float m_positionXTemp;
	private float m_positionYTemp;
	/// <summary>
	/// Unscaled size of the block sprite. Multiplied by m_targetScale, it is the grid step used for
	/// bases, slots, blocks, rims and text placement.
	/// </summary>
	private float m_targetBorderX; // 物体边界值X
	private float m_targetBorderY; // 物体边界值Y
	/// <summary>
	/// Shrink factor for the current round. ChangeScale lowers it and NewTestDte puts it back to 1.
	/// </summary>
	private float m_targetScale = 1f; // 缩小比例

	//缩放计算的临时比例
	private float TempScale;
	//当前测试次数
	private int m_CurrentTimes = 0;
	//正确个数保存
	private int m_CurrentRankNumbers = 0;
	//正确的基数个数
	private int m_CurrentTargetNumbers = 0;
	//随机排列的生成列数
	private int m_InitTargetRankNumbers = 0;
	//文字生成后的保存
	private GameObject m_CurrentRankTextTarget;
	/// <summary>
	/// Together with m_CurrentRankTextTarget, the two flying number texts of a round: the rank text
	/// is the row width, the target text the total count.
	/// </summary>
	private GameObject m_CurrentTargetTextTarget;
	private GameObject TempCurrentText;
	//结束时生成的文字
	private GameObject m_EndTargetText_High;
	/// <summary>
	/// Texts built for the result equation: quotient (High), row width (Wight) and the multiply
	/// sign.
	/// </summary>
	private GameObject m_EndTargetText_Wight;
	private GameObject m_EndTargetText_Sign;
	//list的顺序
	private List<int> m_MultipleSort = new List<int>();
	/// <summary>
	/// Holds m_maxTest distinct factor-test numbers, filled once by InitFactor. Entry i feeds
	/// m_FactorNumbers[i], just as m_MultipleSort feeds m_MultipleNumbers.
	/// </summary>
	private List<int> m_FactorSort = new List<int>();
	private List<int> m_ArrageSort = new List<int>();
	//布尔值判断位置是否满足条件
	private bool m_IsAccord;
	//导入的预制
	private GameObject m_GroundPrefab;
	private GameObject m_FunctionGotPrefab;
	private GameObject m_TextPerfab;
	private GameObject m_IndicatePanelPrefab;
	private GameObject m_GiftBoxPrefab;
	private GameObject m_LengthOfSidePrefab;
	private GameObject m_BasePrefab;
	private GameObject m_TargetPrefab;
	private GameObject m_TargetPosPrefab;
	private GameObject m_TargetRimPrefab;
	private GameObject m_BlackCanvasPrefab;
	//生成的预制
	private GameObject m_Ground;
	/// <summary>
	/// Instance whose children are the goal dots that mark where panels, bases, blocks and texts
	/// move to.
	/// </summary>
	private GameObject m_FunctionGot;
	private GameObject m_Text;
	private GameObject m_BlackCanvas;
	private GameObject m_IndicatePanel;
	private GameObject m_IndicatePanelText;
	private GameObject m_IndicatePanelText_Find;
	private GameObject m_IndicatePanelText_If;
	private GameObject m_IndicatePanelText_Text;
	private GameObject m_IndicatePanelText_Type;
	private GameObject m_GiftBox;
	private GameObject m_GiftBoxText;
	private GameObject m_LengthOfSide;
	private GameObject m_LengthOfSide_X;
	private GameObject m_LengthOfSide_Y;
	private GameObject m_Base;
	private GameObject m_Target;
	private GameObject m_TargetRim;
	private GameObject m_TargetPos;
	//生成的组合成员
	private GameObject m_TargetPosGroup;
	private GameObject m_TargetGroup;
	private GameObject m_TargetRimGroup;
	private GameObject m_BaseGroup;
	/// <summary>
	/// Parent of the gift boxes. It lives for a whole test and only ClearALLTarget destroys it.
	/// </summary>
	private GameObject m_GiftBoxGroup;
	private GameObject m_TextGroup;
	//生成的目标储存
	private List<GameObject> m_TargetIst = new List<GameObject>();
	/// <summary>
	/// Per-round object lists, emptied by ClearTempTarget. Slots (TargetPos) are grid positions
	/// above the bases; rims mark the unfilled top row after a wrong answer.
	/// </summary>
	private List<GameObject> m_TargetRimIst = new List<GameObject>();
	private List<GameObject> m_TargetPosIst = new List<GameObject>();
	private List<GameObject> m_BaseIst = new List<GameObject>();
	private List<GameObject> m_GiftBoxIst = new List<GameObject>();
	/// <summary>
	/// Boxes already clicked in this test. InitState dims them and turns their colliders off, so
	/// each answer can be picked only once.
	/// </summary>
	private List<GameObject> m_GiftBoxClickIst = new List<GameObject>();
	/// <summary>
	/// Helper dots that fly from a number text to each base or block while Update draws lines to
	/// them.
	/// </summary>
	private List<GameObject> m_BaseMoveDotIst = new List<GameObject>();
	private List<GameObject> m_TargetMoveDotIst = new List<GameObject>();
	//生成目的地方储存
	private GameObject m_IndicatePanelGoalDot;
	/// <summary>
	/// Goal dots found under m_FunctionGot. ProduceBase and ProduceTarget move them during a round,
	/// and FinishState puts them back.
	/// </summary>
	private GameObject m_BaseGoalDot;
	private GameObject m_TargetRimGoalDot;
	private GameObject m_TargetGoalDot;
	private GameObject m_ErrorGoalDot;
	private GameObject m_TextMoveGoalDot;
	private GameObject m_FactorTextXGoalDot;
	private GameObject m_FactorTextYGoalDot;
	//颜色
	private Color32 m_RightColor = new Color32(17, 189, 68, 255);
	/// <summary>
	/// Green for right, red for wrong, blue for lines and highlighted text.
	/// </summary>
	private Color32 m_ErrorColor = new Color32(255, 96, 96, 255);
	private Color32 m_LineColor = new Color32(60, 120, 210, 255);
	private Color32 m_TextColor = new Color32(60, 120, 210, 255);
	//线条
	private VectorLine m_line;
	/// <summary>
	/// Lines drawn by SetLine; ClearLine destroys them before each redraw.
	/// </summary>
	private List<VectorLine> m_listLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer reused for the start and end of every line.
	/// </summary>
	private List<Vector2> m_linePos= new List<Vector2> {Vector2.zero,Vector2.zero };
	/// <summary>
	/// While set, Update redraws the guide lines from the rank or target text to the moving dots
	/// every frame.
	/// </summary>
	private bool m_IsInitBaseLine;
	private bool m_IsInitTargetLine;
	private bool m_IsStatisticsYLine;
	private bool m_IsStatisticsXLine;

	/// <summary>
	/// Make the first type-0 and the first type-1 test in InitGameVariables fill the shared number
	/// pools; later tests of the same type only read them.
	/// </summary>
	private bool m_IsFactor = true;
	private bool m_IsMultiple = true;

	/// <summary>
	/// Prefab supplying the background sprite, plus the scene background and its optional top
	/// strip.
	/// </summary>
	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;

	// Use this for initialization
	void Start()
	{
		// The order matters. Prefabs must be loaded before fonts are set on them and before
		// InitGameVariables reads the gift box size. InitBackGround must run before
		// BuildSectionUI, because the player and goal dots are placed relative to m_Ground, and it
		// also measures the block size that later layout uses.
		BuildCommonUI();

		m_currentTest = 0;
		LoadAssetBundle();

		//字体的导入
		InitAllfont();

		//背景初始化
		InitBackGround();

		//初始化游戏变量
		InitGameVariables();

		//生成各种物体
		BuildSectionUI();


	}



	/// <summary>
	/// Redraws guide lines every frame while a dot flight is running, so the lines follow the
	/// moving dots. Nothing is drawn while p_blocked is set.
	/// </summary>
	void Update()
	{
		if(!p_blocked)
		{
			//实时生成目的地辅线
			if(m_IsInitBaseLine)
			{
				// The -0.4 y offset starts each line just under the number text, where InitMoveDot
				// spawns the dots.
				SetLine(m_CurrentRankTextTarget, m_BaseMoveDotIst, 0f, -0.4f, 0f, 0f);
			}
			//实时生成计算地辅线
			if(m_IsInitTargetLine)
			{
				SetLine(m_CurrentTargetTextTarget, m_TargetMoveDotIst, 0f, -0.4f, 0f, 0f);
			}
		}

	}

	//导入预制
	protected override void LoadAssetBundle()
	{
		//导入地面
		m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerGround");
		// Each prefab is loaded by asset name from p_assetBundle. Every later step instantiates
		// from these fields or reads components from them without checking for null.
		m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerFunctionGot");
		m_TextPerfab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerText");
		m_IndicatePanelPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerIndicatePanel");
		m_GiftBoxPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerGiftBox");
		m_LengthOfSidePrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerLengthOfSide");
		m_BasePrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerBase");
		m_TargetPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerTarget");
		m_TargetRimPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerTargetRim");
		m_BlackCanvasPrefab = p_assetBundle.LoadAsset<GameObject>("BlackCanvas");
		m_TargetPosPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerTargetPos");
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Chocolate");
	}

	//导入字体
	private void InitAllfont()
	{
		// Font, material and size are set on the prefab assets themselves, so every later
		// Instantiate copy of the text, panel and gift box already carries the default Chinese
		// font.
		m_TextPerfab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_TextPerfab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		m_TextPerfab.GetComponent<TextMesh>().fontSize = m_CurrentTextFontSize;

		// Every child of the panel's Text node gets the font; InitPanelText later relies on each
		// of them having a TextMesh.
		for(int j = 0; j < m_IndicatePanelPrefab.transform.Find("Text").childCount; j++)
		{
			m_IndicatePanelPrefab.transform.Find("Text").GetChild(j).GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
			m_IndicatePanelPrefab.transform.Find("Text").GetChild(j).GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
			m_IndicatePanelPrefab.transform.Find("Text").GetChild(j).GetComponent<TextMesh>().fontSize = m_CurrentTextFontSize;
		}

		m_GiftBoxPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_GiftBoxPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		m_GiftBoxPrefab.transform.Find("Text").GetComponent<TextMesh>().fontSize = m_CurrentTextFontSize;
	}



	//初始化游戏变量
	protected override void InitGameVariables()
	{
		// All tests are generated up front. Tests below m_maxTest / 2 (0 and 1 when there are
		// four) are type 0, the rest type 1. For each test it chooses the number asked about,
		// builds the right and wrong answers, concatenates them into labels and draws a position
		// for each.
		m_currentLevel = GameController.Instance.currentLevel;

		m_LevelType = new int[m_maxTest];
		m_MultipleNumbers = new int[m_maxTest];
		m_FactorNumbers = new int[m_maxTest];
		m_RightTimes = new int[m_maxTest];
		m_ErrorTimes = new int[m_maxTest];
		m_RightNumIstbers = new List<int>[m_maxTest];
		m_ErrorNumbers = new List<int>[m_maxTest];
		m_TargetRandomPos = new List<Vector3>[m_maxTest];
		m_ButtonText = new List<int>[m_maxTest];
		m_TempFactorIst = new List<int>[m_maxTest];

		// Size of a gift box's Target sprite. RandomTarget uses it as the minimum spacing between
		// box centres.
		float m_ButtonPosX = m_GiftBoxPrefab.transform.Find("Target").GetComponent<Renderer>().bounds.size.x;
		float m_ButtonPosY = m_GiftBoxPrefab.transform.Find("Target").GetComponent<Renderer>().bounds.size.y;
           


		for(var i = 0; i < m_maxTest; i++)
		{
			//为了避免每次随机出相同的题型
			if(i < m_maxTest / 2)
			{
				m_LevelType[i] = 0;
			}
			else
			{
				m_LevelType[i] = 1;
			}
			switch(m_LevelType[i])
			{
				case (0):
					//确保现在是不是在随机生成倍数的地方
					//用过之后就不再提供随机生成公数
					if(m_IsMultiple)
					{
						// The first type-0 test fills every slot of m_MultipleSort; the flag stops
						// later type-0 tests from refilling it.
						InitMultiple();
						m_IsMultiple = false;
					}
					//倍数的上限为4个 下限为3个
					//每次生成不同的倍数 生成不同的正确答案个数
					m_MultipleNumbers[i] = m_MultipleSort[i];
					// The int upper bound of Range is exclusive, so a multiple test has 3 or 4
					// right answers and always 5 wrong ones.
					m_RightTimes[i] = UnityEngine.Random.Range(3, 5);
					m_ErrorTimes[i] = 5;
					//正确方块的随机生成个数
					m_RightNumIstbers[i] = new List<int>();
					InitMultipleRightNumbers(m_RightNumIstbers[i], m_MultipleNumbers[i], m_RightTimes[i]);
					//错误方块的随机生成 固定为5个错误方块
					m_ErrorNumbers[i] = new List<int>();
					InitMultipleErrorNumIstbers(m_ErrorNumbers[i], m_MultipleNumbers[i], m_ErrorTimes[i]);
                                   
					break;
				case (1):
					if(m_IsFactor)
					{
						// InitFactor fills m_FactorSort and the divisor lists in m_TempFactorIst
						// with matching indexes, so test i reads m_TempFactorIst[i].
						InitFactor();
						m_IsFactor = false;
					}
					m_FactorNumbers[i] = m_FactorSort[i];
					// Picks between 2 and one less than the number of scanned divisors. With
					// exactly two divisors, Range(2, 2) returns 2 and both are used. Example: 12
					// scans to 1, 2, 3, 4, 6, 12, giving 2 to 5 right answers.
					m_RightTimes[i] = UnityEngine.Random.Range(2, m_TempFactorIst[i].Count);
					// Wrong answers run from 3 up to 9 minus the right count, keeping a factor
					// test at no more than nine boxes. With 5 right answers this gives 3 or 4.
					m_ErrorTimes[i] = UnityEngine.Random.Range(3, 9 - m_RightTimes[i] + 1);	

					//正确方块的随机生成个数
					m_RightNumIstbers[i] = new List<int>();
					InitFactorRightNumbers(m_RightNumIstbers[i], m_TempFactorIst[i], m_RightTimes[i]);
					//错误方块的随机生成
					m_ErrorNumbers[i] = new List<int>();
					InitFactorErrorNumIstbers(m_ErrorNumbers[i], m_FactorNumbers[i], m_ErrorTimes[i]);
					break;

			}
			//按钮随机排序生成
			m_ButtonText[i] = new List<int>();
			// Labels are built in right-then-wrong order and have the same count as the positions
			// drawn next.
			AddButtonText(m_ButtonText[i], i);
			//物体位置的随机生成
			m_TargetRandomPos[i] = new List<Vector3>();
			// One box per right and wrong answer.
			int m_BoardTimes = m_RightTimes[i] + m_ErrorTimes[i];
			//目标预制位置的确定
			RandomTarget(m_TargetRandomPos[i], m_ShoesPosX, m_ShoesPosY, m_ButtonPosX, m_ButtonPosY, m_BoardTimes);

		}


	}

	//初始化倍数
	void InitMultiple()
	{
		// Draws until m_MultipleSort holds m_maxTest distinct values; a repeated draw is simply
		// dropped. Level 1 draws 3..10, level 2 draws 4..10 and every other level draws 2..10, so
		// at least seven distinct values are available for the four slots.
		int a = 0;
		while(m_MultipleSort.Count < m_maxTest)
		{
			//根据难易度调整倍数的随机数值
			if(m_currentLevel == 0)
			{
				a = UnityEngine.Random.Range(2, 11);
			}
			else if(m_currentLevel == 1)
			{
				a = UnityEngine.Random.Range(3, 11);
			}
			else if(m_currentLevel == 2)
			{
				a = UnityEngine.Random.Range(4, 11);
			}
			else
			{
				a = UnityEngine.Random.Range(2, 11);
			}

			//开启随机洗牌
			//随机倍数的缓存先有一个基数
			if(m_MultipleSort.Count == 0)
			{
				m_MultipleSort.Add(a);
			}
			//随机倍数的缓存需要对比数据
			else
			{
				bool temp = false;
				for(int j = 0; j < m_MultipleSort.Count; j++)
				{
					if(a == m_MultipleSort[j])
					{
						temp = true;
					}

				}
				if(temp == false)
				{
					m_MultipleSort.Add(a);
				}

			}
		}
	}

	//初始化因数
	void InitFactor()
	{
		// Each draw is scanned into m_TempFactorIst at the next free index. It is kept only if the
		// scan finds at least two divisors and the number is not already in m_FactorSort;
		// otherwise the same index is overwritten by the next draw. Ranges by level: 2..15,
		// 16..30, 31..64, and 2..64 otherwise.
		int m_FactorRandom = 0;

		//提前为需要初始化集合的定义集合
		for(var i = 0; i < m_maxTest; i++)
		{
			m_TempFactorIst[i] = new List<int>();
		}

		while(m_FactorSort.Count < m_maxTest)
		{

			//根据难易度调整因数的随机数值
			if(m_currentLevel == 0)
			{
				m_FactorRandom = UnityEngine.Random.Range(2, 16);
			}
			else if(m_currentLevel == 1)
			{
				m_FactorRandom = UnityEngine.Random.Range(16, 31);
			}
			else if(m_currentLevel == 2)
			{
				m_FactorRandom = UnityEngine.Random.Range(31, 65);
			}
			else
			{
				m_FactorRandom = UnityEngine.Random.Range(2, 65);
			}

			//找出随机生成数的真因数
			SetRightFactor(m_FactorRandom, m_FactorSort.Count);
			//如果找出的因数不是质数，就开启下一步
			if(m_TempFactorIst[m_FactorSort.Count].Count >= 2)
			{

				//开启排序
				//因数缓存先有基数
				if(m_FactorSort.Count == 0)
				{
					m_FactorSort.Add(m_FactorRandom);
				}
				//因数缓存需要对比数据
				else
				{
					bool temp = false;
					for(int j = 0; j < m_FactorSort.Count; j++)
					{
						if(m_FactorRandom == m_FactorSort[j])
						{
							temp = true;
						}
					}
					if(temp == false)
					{
						m_FactorSort.Add(m_FactorRandom);
					}
				}

			}

		}

	}

	//Multiple Original Right array
	void InitMultipleRightNumbers(List<int> RightNumIst, int TargetNum, int Times)
	{
		// Fills the list with Times distinct multiples TargetNum * k for k in 1..9, redrawing on
		// repeats. For 7 and Times 3 it might give 21, 63, 7. The outer for loop only re-tests the
		// while, which already stops at Times entries. Times above 9 could never be reached.
		int temp = 0;
		for(int i = 0; i < Times; i++)
		{
			while(RightNumIst.Count < Times)
			{
				//正确答案为倍数的1~9倍
				temp = UnityEngine.Random.Range(1, 10);

				if(RightNumIst.Count == 0)
				{
					RightNumIst.Add(TargetNum * temp);
				}
				else
				{
					bool boo = false;
					for(int j = 0; j < RightNumIst.Count; j++)
					{
						if(TargetNum * temp == RightNumIst[j])
						{
							boo = true;
						}
					}
					if(!boo)
					{
						RightNumIst.Add(TargetNum * temp);
					}
				}

			}
		}
	}

	//Factor Original Right Arrya
	void InitFactorRightNumbers(List<int> RightNumIst, List<int> TargetNum, int Times)
	{
		// Picks Times distinct entries of the divisor list at random indexes. Times must not
		// exceed the list's count, or the while never ends.
		int temp = 0;
		for(int i = 0; i < Times; i++)
		{
			while(RightNumIst.Count < Times)
			{
				temp = UnityEngine.Random.Range(0, TargetNum.Count);

				if(RightNumIst.Count == 0)
				{
					RightNumIst.Add(TargetNum[temp]);
				}
				else
				{
					bool boo = false;
					for(int j = 0; j < RightNumIst.Count; j++)
					{
						if(TargetNum[temp] == RightNumIst[j])
						{
							boo = true;
						}
					}
					if(boo == false)
					{
						RightNumIst.Add(TargetNum[temp]);
					}
				}

			}
		}

	}

	//找因数的正确答案
	void SetRightFactor(int TargetNum, int Index)
	{
		// Clears the list at Index and stores the divisors of TargetNum from TargetNum / 15 + 1 up
		// to 15. Example: 12 starts at 1 and gives 1, 2, 3, 4, 6, 12. 40 starts at 3 and gives 4,
		// 5, 8, 10, so 1, 2, 20 and 40 fall outside the scan. 17 starts at 2 and finds none.
		int temp = 0;
		m_TempFactorIst[Index].Clear();
		temp = TargetNum / m_FactorMinIndex + 1;
		for(int i = temp; i <= m_FactorRange; i++)
		{
			if(TargetNum % i == 0)
			{
				m_TempFactorIst[Index].Add(i);
			}
		}
	}
     
	//找倍数的错误答案
	void InitMultipleErrorNumIstbers(List<int> ErrorIst, int TargetNum, int Times)
	{
		// Draws from 1..10 * TargetNum and keeps Times distinct values that TargetNum does not
		// divide. For 4 the pool is 1..40 without 4, 8, ..., 40. The +1 is there because the int
		// upper bound of Range is exclusive.
		int temp = 0;
		int MultipleMaxClip = TargetNum * 10;
		while(ErrorIst.Count < Times)
		{
			temp = UnityEngine.Random.Range(1, MultipleMaxClip + 1);
			if(temp % TargetNum != 0)
			{
				if(ErrorIst.Count == 0)
				{
					ErrorIst.Add(temp);
				}
				else
				{

					bool boo = false;
					for(int i = 0; i < ErrorIst.Count; i++)
					{
						if(temp == ErrorIst[i])
						{
							boo = true;
						}
					}
					if(boo == false)
					{
						ErrorIst.Add(temp);
					}
				}
			}
		}

	}

	//找因数的错误答案
	void InitFactorErrorNumIstbers(List<int> ErrorIst, int TargetNum, int Times)
	{
		// Picks a multiplier of 2..4, then lowers it while TargetNum times it is above 65 and
		// raises it while that product is below 10, so the cap on wrong answers ends up between 10
		// and 65. Example: 40 drawing 2 gives 80, which drops to 1 for a cap of 40; 12 drawing 3
		// keeps 36.
		int temp = 0;
		int temp_Min = 0;
		int temp_Max = UnityEngine.Random.Range(2, 5);
		bool temp_Ist = true;
		while(temp_Ist)
		{
			if(TargetNum * temp_Max > 65)
			{
				temp_Max--;
			}
			else if(TargetNum * temp_Max < 10)
			{
				temp_Max++;
			}
			else
			{
				temp_Ist = false;
			}
		}
		temp_Min = TargetNum / m_FactorMinIndex + 1;
		int FactorMaxClip = temp_Max * TargetNum;

		// Wrong values come from the same lower bound SetRightFactor uses up to the cap and must
		// not divide TargetNum. For 12 with cap 36, values such as 5, 7 or 25 qualify, while 6 is
		// rejected.
		while(ErrorIst.Count < Times)
		{
			temp = UnityEngine.Random.Range(temp_Min, FactorMaxClip + 1);
			if(TargetNum % temp != 0)
			{
				if(ErrorIst.Count == 0)
				{
					ErrorIst.Add(temp);
				}
				else
				{
					bool boo = false;
					for(int i = 0; i < ErrorIst.Count; i++)
					{
						if(temp == ErrorIst[i])
						{
							boo = true;
						}
					}
					if(boo == false)
					{
						ErrorIst.Add(temp);
					}
				}
			}
		}

	}

	//可选项*********************
	void AddButtonText(List<int> Ist, int I)
	{
		// Copies test I's right answers, then its wrong answers, into Ist. Both lists must already
		// be built for index I.
		for(int i = 0; i < m_RightNumIstbers[I].Count; i++)
		{
			Ist.Add(m_RightNumIstbers[I][i]);
		}
		for(int i = 0; i < m_ErrorNumbers[I].Count; i++)
		{
			Ist.Add(m_ErrorNumbers[I][i]);
		}
	}
	//生成背景
	void ChangeBackGround(GameObject BG)
	{
		// Reuses the scene object named Background and swaps in the prefab's sprite at sorting
		// order 0.
		float m_ErrorPos = 6f;

		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

		if(BG.transform.Find("Top") != null)
		{
			// When the prefab has a Top child, a separate sprite is made at sorting order 90, with
			// its top edge at local y 6 (6 minus half its height).
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			m_BackGroundTop.transform.localPosition = new Vector3(0, m_ErrorPos - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
		}
		else
		{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}

	//生成地面，调整玩家
	void InitBackGround()
	{
		//背景
		float m_ErrorPos = 6f;

		ChangeBackGround(m_BackGroundPrefab);

		// The status bar's top edge goes to y 6, the same line the background strip uses.
		p_statusBar.transform.position = new Vector3(0, (m_ErrorPos - p_statusBar.GetComponent<Renderer>().bounds.extents.y), 0);


		m_Ground = Instantiate(m_GroundPrefab);
		m_Ground.name = "Gound";
		//为地面赋值，设定坐标
		m_Ground.transform.localScale = new Vector3(16, 2, 1);
		m_Ground.transform.position = new Vector3(0, -(m_ErrorPos) + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

		m_FunctionGot = Instantiate(m_FunctionGotPrefab);
		m_FunctionGot.name = "FunctionGot";
		//数值起点
		m_FunctionGot.transform.position = Vector3.zero;

		//得出预设的大小
		m_targetBorderX = m_TargetPrefab.GetComponent<SpriteRenderer>().bounds.size.x;
		m_targetBorderY = m_TargetPrefab.GetComponent<SpriteRenderer>().bounds.size.y;
	}

	//为未来设置移动设置静态变量的坐标点
	void InitPritAndAllDot()
	{
		// Goal dots are looked up only while the first test is built and are kept in fields; every
		// call then moves them back to their start places.
		if(m_currentTest == 0)
		{
			m_IndicatePanelGoalDot = m_FunctionGot.transform.Find("IndicatePanelGoalDot").gameObject;
			m_BaseGoalDot = m_FunctionGot.transform.Find("BaseGoalDot").gameObject;
			m_TargetRimGoalDot = m_FunctionGot.transform.Find("TargetRimGoalDot").gameObject;
			m_ErrorGoalDot = m_FunctionGot.transform.Find("ErrorGoalDot").gameObject;
			m_TextMoveGoalDot = m_FunctionGot.transform.Find("TextMoveGoalDot").gameObject;
			m_FactorTextXGoalDot = m_FunctionGot.transform.Find("FactorTextXGoalDot").gameObject;
			m_FactorTextYGoalDot = m_FunctionGot.transform.Find("FactorTextYGoalDot").gameObject;
			m_TargetGoalDot = m_FunctionGot.transform.Find("TargetGoalDot").gameObject;
		}

		m_IndicatePanelGoalDot.transform.position = new Vector3(0, 4.1F, 0);
		m_BaseGoalDot.transform.position = m_Ground.transform.position;
		// The rim dot sits half a block above the base dot, at the centre of the first row.
		m_TargetRimGoalDot.transform.position = new Vector3(m_BaseGoalDot.transform.position.x, m_BaseGoalDot.transform.position.y + m_targetBorderY / 2, 0);
		m_TargetGoalDot.transform.position = new Vector3(0, 1.5F, 0);
		m_TextMoveGoalDot.transform.position = new Vector3(0, 3, 0);
	}

	//功能层
	//生成各种物体
	protected override void BuildSectionUI()
	{
		//开启主角
		InitPlayer();
		// Builds one test from the data that m_currentTest selects. Goal dots must be placed
		// before the panel reads m_IndicatePanelGoalDot, and InitState comes last to start the
		// intro. NewTest calls this again for a retry.
		InitPritAndAllDot();
		InitGroup();
		InitIndicatePanel();

		InitGiftBox();

		InitState();
	}

	//游戏状态 开启游戏阶段&&关闭游戏阶段
	private void InitState()
	{
		// In None it plays the intro: the black canvas fades after 1.5 s, the panel slides in from
		// y 0, and Open clears m_duringAnimation when the panel lands so clicks start to count. In
		// Play it prepares the next round of the same test.
		switch(m_LevelState)
		{
			//初始化阶段
			case (LevelState.None):
				m_LevelState = LevelState.Play;
				m_NextLevelState = LevelState.Play;
				m_duringAnimation = true;

				iTween.ColorTo(m_BlackCanvas,
					iTween.Hash("a", 0, "time", 0.5F, "delay", 1.5F, "easetype", iTween.EaseType.linear));

				iTween.MoveFrom(m_IndicatePanel,
					iTween.Hash("y", 0, "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInOutExpo, "oncomplete", "Open", "oncompletetarget", gameObject));
				break;
			//开始游戏阶段
			case (LevelState.Play):
				// m_CurrentTimes already counts the rounds played. Example: with RightTimes 3,
				// this turns to Finish after the second round, so the third right click ends the
				// test.
				if(m_CurrentTimes >= (m_RightTimes[m_currentTest] - 1))
				{
					m_NextLevelState = LevelState.Finish;
				}

				// ClearTempTarget destroyed the old parents, so new ones are needed before the
				// round creates objects.
				InitGroup();
				InitPanelText(m_LevelType[m_currentTest]);

				// HideUnnecessaryTarget left the group inactive; reactivating it shows the boxes
				// again.
				m_GiftBoxGroup.SetActive(true);

				// Answered boxes stay visible at 30% alpha with colliders off, so each one can be
				// picked only once.
				for(int i = 0; i < m_GiftBoxClickIst.Count; i++)
				{
					m_GiftBoxClickIst[i].GetComponent<BoxCollider2D>().enabled = false;
					m_GiftBoxClickIst[i].transform.Find("Rim").gameObject.SetActive(false);
					iTween.ColorTo(m_GiftBoxClickIst[i], iTween.Hash("a", 0.3f, "time", 0));
				}
				break;

		}


	}

	//开启游戏
	private void Open()
	{
		// Called by name as the iTween oncomplete of the intro; renaming it would break that link.
		m_BlackCanvas.SetActive(false);
		m_duringAnimation = false;
	}

	//初始化角色
	private void InitPlayer()
	{
		// The player stays hidden until Finish and stands on the ground at x -8.
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
		p_player.transform.localScale = new Vector3(0.8F, 0.8F, 0.8F);
		p_player.gameObject.SetActive(false);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
	}

	//生成对象组合
	private void InitGroup()
	{
		// Creates fresh empty parents at the origin. Callers must destroy the old ones first, as
		// ClearTempTarget does, or they stay in the scene.
		m_TargetGroup = new GameObject("TargetGroup");
		m_TargetGroup.transform.position = Vector3.zero;

		m_TargetRimGroup = new GameObject("TargetRimGroup");
		m_TargetRimGroup.transform.position = Vector3.zero;

		m_BaseGroup = new GameObject("BaseGroup");
		m_BaseGroup.transform.position = Vector3.zero;

		m_TextGroup = new GameObject("TextGroup");
		m_TextGroup.transform.position = Vector3.zero;

		m_TargetPosGroup = new GameObject("TargetPosGroup");
		m_TargetPosGroup.transform.position = Vector3.zero;
	}

	//生成说明面板
	private void InitIndicatePanel()
	{
		// The black canvas is created first so it covers the scene during the intro.
		InitBlackCanvas();

		m_IndicatePanel = Instantiate(m_IndicatePanelPrefab);
		m_IndicatePanel.name = "IndicatePanel";
		m_IndicatePanel.transform.position = m_IndicatePanelGoalDot.transform.position;

		m_IndicatePanelText = m_IndicatePanel.transform.Find("Text").gameObject;
		m_IndicatePanelText_Find = m_IndicatePanelText.transform.Find("Find").gameObject;
		m_IndicatePanelText_If = m_IndicatePanelText.transform.Find("If").gameObject;
		m_IndicatePanelText_Text = m_IndicatePanelText.transform.Find("Text").gameObject;
		m_IndicatePanelText_Type = m_IndicatePanelText.transform.Find("Type").gameObject;

		InitPanelText(m_LevelType[m_currentTest]);

	}
	//添加面板动态文字
	private void InitPanelText(int Type)
	{
		// Makes all four panel words visible and dark grey again, because a finished round hides
		// one word and recolours the rest. It then writes the question for the test type. TempTime
		// keeps the number shown so the spacing can depend on its digit count.
		int TempTime = 0;
		//保证所有对象恢复原状
		m_IndicatePanelText_Find.SetActive(true);
		m_IndicatePanelText_If.SetActive(true);
		m_IndicatePanelText_Text.SetActive(true);
		m_IndicatePanelText_Type.SetActive(true);
		for(int i = 0; i < m_IndicatePanelText.transform.childCount; i++)
		{
			m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
		}
		//添加随机数值

		//倍数情况的面板随机文字生产
		if(Type == 0)
		{
			TempTime = m_MultipleNumbers[m_currentTest];
			m_IndicatePanelText_Find.GetComponent<TextMesh>().text = "几";
			m_IndicatePanelText_If.GetComponent<TextMesh>().text = "是";
			m_IndicatePanelText_Text.GetComponent<TextMesh>().text = m_MultipleNumbers[m_currentTest].ToString();
			m_IndicatePanelText_Type.GetComponent<TextMesh>().text = "的倍数";
		}
		//因数情况的面板随机文字生产
		else if(Type == 1)
		{
			TempTime = m_FactorNumbers[m_currentTest];
			m_IndicatePanelText_Find.GetComponent<TextMesh>().text = "几";
			m_IndicatePanelText_If.GetComponent<TextMesh>().text = "是";
			m_IndicatePanelText_Text.GetComponent<TextMesh>().text = m_FactorNumbers[m_currentTest].ToString();
			m_IndicatePanelText_Type.GetComponent<TextMesh>().text = "的因数";

		}

		//根据倍数和因数的不同生成采取不同的偏移
        	if(TempTime < 10)
        	{
			// Layout for a single-digit number.
			m_IndicatePanelText_Find.transform.localPosition = new Vector3(-1.5f, 0, 0);
			m_IndicatePanelText_If.transform.localPosition = new Vector3(-0.9f, 0, 0);
			m_IndicatePanelText_Text.transform.localPosition = new Vector3(-0.3f, 0, 0);
			m_IndicatePanelText_Type.transform.localPosition = new Vector3(0.9f, 0, 0);

		}
		else if(TempTime >= 10 && TempTime < 100)
		{
			// A two-digit number pushes the words on either side outward by half of
			// m_NumberTextOffset; for example, Find moves from -1.5 to about -1.665.
			m_IndicatePanelText_Find.transform.localPosition = new Vector3(-1.5f - m_NumberTextOffset / 2, 0, 0);
			m_IndicatePanelText_If.transform.localPosition = new Vector3(-0.9f - m_NumberTextOffset / 2, 0, 0);
			m_IndicatePanelText_Text.transform.localPosition = new Vector3(-0.3f, 0, 0);
			m_IndicatePanelText_Type.transform.localPosition = new Vector3(0.9f + m_NumberTextOffset / 2, 0, 0);

		}


	}

	//生成黑色背景
	private void InitBlackCanvas()
	{
		//黑色背景
		m_BlackCanvas = Instantiate(m_BlackCanvasPrefab);
		m_BlackCanvas.name = "BlackCanvas";
		m_BlackCanvas.transform.position = Vector3.zero;
	}

	//生成礼品盒
	private void InitGiftBox()
	{
		// Makes one box per position of the current test and labels it with the matching entry of
		// m_ButtonText, so index i links a position to a label.
		m_GiftBoxGroup = new GameObject("GiftBoxGroup");
		m_GiftBoxGroup.transform.position = Vector3.zero;

		for(int i = 0; i < m_TargetRandomPos[m_currentTest].Count; i++)
		{
			m_GiftBox = Instantiate(m_GiftBoxPrefab);
			m_GiftBox.name = "GiftBox";
			m_GiftBox.transform.parent = m_GiftBoxGroup.transform;
			m_GiftBox.transform.position = m_TargetRandomPos[m_currentTest][i];

			m_GiftBox.AddComponent<OnMouseAction>();
			m_GiftBoxText = m_GiftBox.transform.Find("Text").gameObject;
			m_GiftBoxText.GetComponent<TextMesh>().text = m_ButtonText[m_currentTest][i].ToString();
			m_GiftBoxIst.Add(m_GiftBox);
		}
	}

	//生成目标预制（计算地） 生成目标中心物体预制（用于横行对齐的预制群）
	private void InitTarget(int Numbers, float Scale, int RankNumber, GameObject Pos)
	{
		// Blocks start hidden at the goal dot. They are then laid out in rows of RankNumber, each
		// step one scaled block plus 0.1 to the right, with further rows below. ShowTarget reveals
		// them.
		for(int i = 0; i < Numbers; i++)
		{
			m_Target = Instantiate(m_TargetPrefab);
			m_Target.name = "Target";
			m_Target.transform.parent = m_TargetGroup.transform;
			m_Target.transform.localScale = new Vector3(Scale, Scale, Scale);
			m_Target.transform.localPosition = Pos.transform.position;
			m_Target.SetActive(false);
			m_TargetIst.Add(m_Target);
		}
		//横行对齐 传参为 横向偏移量、竖向偏移量、基准位置、横纵轴坐标、列数量
		ArrangeTarget(m_TargetIst, m_targetBorderX * Scale + 0.1F, -(m_targetBorderY * Scale + 0.1F), ArrangeType.MoreRowFixedNumHorizontal, m_TargetIst.Count, RankNumber);
	}

	//生成目标中心物体1预制（用于横行对齐的预制群）
	private void InitTargetPos(int Numbers, float Scale, int RankNumber, Vector3 Pos)
	{
		// Slots are laid from the start point leftward, one scaled block per step, with rows of
		// RankNumber stacked upward so they sit exactly over the base row.
		for(int i = 0; i < Numbers; i++)
		{
			m_TargetPos = Instantiate(m_TargetPosPrefab);
			m_TargetPos.name = "TargetPos";
			m_TargetPos.transform.parent = m_TargetPosGroup.transform;
			m_TargetPos.transform.position = Pos;
			m_TargetPosIst.Add(m_TargetPos);
		}
		ArrangeTarget(m_TargetPosIst, -m_targetBorderX * Scale, m_targetBorderY * Scale, ArrangeType.MoreRowFixedNumHorizontal, m_TargetPosIst.Count, RankNumber);
	}

	//生成目标中心物体2预制（用于横行对齐的预制群）
	private void InitTargetRim(int Numbers, float Scale, int RankNumber, GameObject Pos)
	{
		// Same layout as the slots. ErrorEffect passes RankNumber equal to Numbers, so the rims
		// form a single row.
		for(int i = 0; i < Numbers; i++)
		{
			m_TargetRim = Instantiate(m_TargetRimPrefab);
			m_TargetRim.name = "TargetRim";
			m_TargetRim.transform.parent = m_TargetRimGroup.transform;
			m_TargetRim.transform.localScale = new Vector3(Scale, Scale, Scale);
			m_TargetRim.transform.localPosition = Pos.transform.position;
			m_TargetRimIst.Add(m_TargetRim);
		}
		//横行对齐 传参为 横向偏移量、竖向偏移量、基准位置、横纵轴坐标、列数量
		ArrangeTarget(m_TargetRimIst, -m_targetBorderX * Scale, m_targetBorderY * Scale, ArrangeType.MoreRowFixedNumHorizontal, m_TargetRimIst.Count, RankNumber);

	}

	//生成目标底座的预制
	private void InitBase(int Numbers, float Scale, GameObject Pos)
	{
		// Bases start hidden and are chained leftward in one row from the goal dot;
		// ProduceTargerPos shows them.
		for(int i = 0; i < Numbers; i++)
		{
			m_Base = Instantiate(m_BasePrefab);
			m_Base.name = "Base";
			m_Base.transform.parent = m_BaseGroup.transform;
			m_Base.transform.localScale = new Vector3(Scale, Scale, Scale);
			m_Base.transform.localPosition = Pos.transform.position;
			m_Base.SetActive(false);
			m_BaseIst.Add(m_Base);
		}
		ArrangeTarget(m_BaseIst, -m_targetBorderX * Scale, m_targetBorderY * Scale, ArrangeType.OneRowRandomNumHorizontal);
	}

	//生成目标长度标记
	private void InitLengthOfSide(float SizeX, float SizeY, Vector3 Pos)
	{
		// Scales the X and Y children to the grid's width and height in scaled blocks;
		// FactorRightEffect then shrinks and rotates them.
		m_LengthOfSide = Instantiate(m_LengthOfSidePrefab);
		m_LengthOfSide.name = "LengthOfSize";
		m_LengthOfSide.transform.position = Pos;
		m_LengthOfSide_X = m_LengthOfSide.transform.Find("X").gameObject;
		m_LengthOfSide_Y = m_LengthOfSide.transform.Find("Y").gameObject;
		m_LengthOfSide_X.transform.localScale = new Vector3(SizeX, 1, 1);
		m_LengthOfSide_Y.transform.localScale = new Vector3(SizeY, 1, 1);
	}

	//生成文字
	private void InitText(ref GameObject Obj, string Text, Vector3 Pos)
	{
		// Creates the text under m_TextGroup so ClearTempTarget removes it with the round. Sorting
		// order 30 keeps it in front of the player (20) and the line canvas (10).
		Obj = Instantiate(m_TextPerfab);
		Obj.name = Text;
		Obj.transform.parent = m_TextGroup.transform;
		Obj.transform.localPosition = Pos;
		Obj.GetComponent<TextMesh>().text = Text;
		SetTextLayer(Obj, 30);
	}

	//设置文本上下层级（解决动态生成的文本和本身固定生成文本的碰撞问题）
	private void SetTextLayer(GameObject Text, int Layer)
	{
		Text.GetComponent<Renderer>().sortingOrder = Layer;
	}

	//生成目标点（新版）
	private void InitMoveDot(List<GameObject> Ist, int Number, Vector3 Pos)
	{
		// All dots start at one point and are parented to m_TargetPosGroup, so ClearTempTarget
		// removes them with the slots.
		for(int i = 0; i < Number; i++)
		{
			m_TargetPos = Instantiate(m_TargetPosPrefab);
			m_TargetPos.name = "MoveDot";
			m_TargetPos.transform.parent = m_TargetPosGroup.transform;
			m_TargetPos.transform.position = Pos;
			Ist.Add(m_TargetPos);
		}
	}

	//列表排序
	private void ArrangeGetList(List<int> list)
	{
		// Sorts in place, ascending, by swapping whenever an earlier item is larger. Example: [3,
		// 1, 2] becomes [1, 3, 2] and then [1, 2, 3].
		for(int i = 0; i < list.Count; i++)
		{
			for(int j = i; j < list.Count; j++)
			{
				if(list[i] > list[j])
				{
					int temp = list[i];
					list[i] = list[j];
					list[j] = temp;
				}

			}
		}
	}

	//目标体的居中横行对齐 传参为目标List 横向偏移量 、true/false,开启或关闭动画效果
	private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
	{
		// Spreads items that start at one x (or y) symmetrically around it. With an even count,
		// the left half moves by -d/2, -3d/2, ... and the right half by +d/2, +3d/2, .... Example:
		// four items with d 2 shift by -3, -1, +1, +3. A single item is left alone, and an empty
		// list only logs an error.
		if(Ist.Count > 0)
		{
			switch(arrangeType)
			{

				case ArrangeType.CentreArrangeHorizontal:
					if(Ist.Count == 1)
					{
						return;
					}
					if(Ist.Count % 2 == 0)
					{
						float EvenOffsetX = Objdistance / 2;
						for(int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if(i == Ist.Count / 2 - 1)
							{
								if(IsTween == true)
								{
									iTween.MoveTo(Ist[Ist.Count / 2 - 1],
										iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - Objdistance / 2, "time", 1F, "easeType", iTween.EaseType.linear));
								}
								else
								{
									Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - Objdistance / 2, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
								}
								EvenOffsetX += Objdistance;

							}
							else
							{
								if(IsTween == true)
								{
									iTween.MoveTo(Ist[i],
													iTween.Hash("x", Ist[i].transform.position.x - EvenOffsetX, "easeType", iTween.EaseType.linear, "time", 1F));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - EvenOffsetX, Ist[i].transform.position.y, Ist[i].transform.position.z);
								}
								EvenOffsetX += Objdistance;

							}
						}

						float EvenOffsetY = Objdistance / 2;
						for(int i = Ist.Count / 2; i < Ist.Count; i++)
						{
							if(i == Ist.Count / 2)
							{
								if(IsTween == true)
								{
									iTween.MoveTo(Ist[Ist.Count / 2],
												iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + EvenOffsetY, "easeType", iTween.EaseType.linear, "time", 1F));
								}
								else
								{
									Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + EvenOffsetY, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
								}
								EvenOffsetY += Objdistance;
							}
							else
							{
								if(IsTween == true)
								{
									iTween.MoveTo(Ist[i],
													iTween.Hash("x", Ist[i].transform.position.x + EvenOffsetY, "easeType", iTween.EaseType.linear, "time", 1F));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + EvenOffsetY, Ist[i].transform.position.y, Ist[i].transform.position.z);
								}
								EvenOffsetY += Objdistance;
							}
						}
					}
					else
					{
						// With an odd count, the middle item keeps its place and the others go to
						// ±d, ±2d, .... When tweening, these offsets are measured from this
						// component's position rather than from each item's own position.
						float LeftEvenOffsetX = Objdistance;

						for(int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if(IsTween == true)
							{
								iTween.MoveTo(Ist[i],
									iTween.Hash("x", this.transform.position.x - LeftEvenOffsetX, "easeType", iTween.EaseType.linear, "time", 1F));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - LeftEvenOffsetX, Ist[i].transform.position.y, Ist[i].transform.position.z);
							}

							LeftEvenOffsetX += Objdistance;
						}

						float RightEvenOffsetX = Objdistance;

						for(int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
						{
							if(IsTween == true)
							{
								iTween.MoveTo(Ist[i],
									iTween.Hash("x", this.transform.position.x + RightEvenOffsetX, "easeType", iTween.EaseType.linear, "time", 1F));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + RightEvenOffsetX, Ist[i].transform.position.y, Ist[i].transform.position.z);
							}
							RightEvenOffsetX += Objdistance;
						}
					}
					break;

				case ArrangeType.CentreArrangeVertical:
					if(Ist.Count == 1)
					{
						return;
					}
					if(Ist.Count % 2 == 0)
					{
						float EvenOffsetY01 = Objdistance / 2;
						for(int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if(i == Ist.Count / 2 - 1)
							{
								if(IsTween == true)
								{
									iTween.MoveTo(Ist[Ist.Count / 2 - 1],
										iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - Objdistance / 2, "time", 1F, "easeType", iTween.EaseType.linear));
								}
								else
								{
									Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - Objdistance / 2, Ist[Ist.Count / 2 - 1].transform.position.z);
								}
								EvenOffsetY01 += Objdistance;

							}
							else
							{
								if(IsTween == true)
								{
									iTween.MoveTo(Ist[i],
													iTween.Hash("y", Ist[i].transform.position.y - EvenOffsetY01, "easeType", iTween.EaseType.linear, "time", 1F));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - EvenOffsetY01, Ist[i].transform.position.z);
								}
								EvenOffsetY01 += Objdistance;

							}
						}

						float EvenOffsetY02 = Objdistance / 2;
						for(int i = Ist.Count / 2; i < Ist.Count; i++)
						{
							if(i == Ist.Count / 2)
							{
								if(IsTween == true)
								{
									iTween.MoveTo(Ist[Ist.Count / 2],
												iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + EvenOffsetY02, "easeType", iTween.EaseType.linear, "time", 1F));
								}
								else
								{
									Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + EvenOffsetY02, Ist[Ist.Count / 2].transform.position.z);
								}
								EvenOffsetY02 += Objdistance;
							}
							else
							{
								if(IsTween == true)
								{
									iTween.MoveTo(Ist[i],
													iTween.Hash("y", Ist[i].transform.position.y + EvenOffsetY02, "easeType", iTween.EaseType.linear, "time", 1F));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + EvenOffsetY02, Ist[i].transform.position.z);
								}
								EvenOffsetY02 += Objdistance;
							}
						}
					}
					else
					{
						float LeftEvenOffsetY = Objdistance;

						for(int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if(IsTween == true)
							{
								iTween.MoveTo(Ist[i],
									iTween.Hash("y", this.transform.position.y - LeftEvenOffsetY, "easeType", iTween.EaseType.linear, "time", 1F));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - LeftEvenOffsetY, Ist[i].transform.position.z);
							}

							LeftEvenOffsetY += Objdistance;
						}

						float RightEvenOffsetY = Objdistance;

						for(int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
						{
							if(IsTween == true)
							{
								iTween.MoveTo(Ist[i],
									iTween.Hash("y", this.transform.position.y + RightEvenOffsetY, "easeType", iTween.EaseType.linear, "time", 1F));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + RightEvenOffsetY, Ist[i].transform.position.z);
							}
							RightEvenOffsetY += Objdistance;
						}
					}
					break;
			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);

		}
	}

	//目标体的错位对齐 横行1种，竖行1种 传10个数据 横向偏移量、纵向偏移量、基准位置、横纵轴坐标、列数量
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
	{
		// Chains each item one step of ObjdistanceX (horizontal) or ObjdistanceY (vertical) from
		// the one before it, starting at the first item's current position.
		if(Ist.Count > 0)
		{
			switch(arrangeType)
			{
				case ArrangeType.OneRowRandomNumHorizontal:
					for(int i = 1; i < Ist.Count; i++)
					{
						Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1F, 0F, 0F);

					}
					break;
				case ArrangeType.OneRowRandomNumVertical:
					for(int i = 1; i < Ist.Count; i++)
					{
						Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0F, 1F, 0F);
					}
					break;
			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	//目标体的错位对齐 横行和竖行的可变型 传10个数据 横向偏移量、纵向偏移量、基准位置、横纵轴坐标、列数量、方/横列多少（Sum/Num）
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
	{
		// Builds a grid with rows of Num items; Num must be positive because Count % Num is
		// computed. Each pass sets the first item of a row one row step from the previous row's
		// first item, then chains every later item. Later passes overwrite what earlier passes
		// chained. Example: Num 3, Count 7 gives rows 0-2, 3-5 and 6.
		if(Ist.Count > 0)
		{
			switch(arrangeType)
			{

				case ArrangeType.MoreRowFixedNumVertical:
					int TempIndex = 0;
					//范围以横行或竖列的数量为准
					while(TempIndex < ((Ist.Count % Num == 0) ? (Ist.Count / Num) : (Ist.Count / Num + 1)))
					{
						if(TempIndex * Num != 0)
						{
							Ist[TempIndex * Num].transform.position = Ist[TempIndex * Num - Num].transform.position + (ObjdistanceX) * new Vector3(1F, 0F, 0F);
						}
						for(int i = 1 + TempIndex * Num; i < Ist.Count; i++)
						{
							Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0F, 1F, 0F);
						}
						TempIndex++;
					}
					break;
				case ArrangeType.MoreRowFixedNumHorizontal:
					int TempIndex02 = 0;
					//范围以横行或竖列的数量为准
					while(TempIndex02 < ((Ist.Count % Num == 0) ? (Ist.Count / Num) : (Ist.Count / Num + 1)))
					{
						if(TempIndex02 * Num != 0)
						{
							Ist[TempIndex02 * Num].transform.position = Ist[TempIndex02 * Num - Num].transform.position + (ObjdistanceY) * new Vector3(0F, 1F, 0F);
						}
						for(int i = 1 + TempIndex02 * Num; i < Ist.Count; i++)
						{
							Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1F, 0F, 0F);
						}
						TempIndex02++;
					}
					break;

			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	//目标体的随机坐标排序
	private void RandomTarget(List<Vector3> Ist, Vector2 Pos_x, Vector2 Pos_y, float OffsetX, float OffsetY, int times)
	{
		// Rejection sampling: the first centre is taken as drawn, and every later one is redrawn
		// until it clears all earlier ones. With no room left for another box, the while loop
		// never ends, so box size, count and area must fit.
		float[] TempPosX = new float[times];
		float[] TempPosY = new float[times];

		bool temp = false;

		//先判断轴向基准X是否成立，再判断轴向基准Y是否成立，都成立才可以放置
		for(int i = 0; i < times; i++)
		{

			temp = true;
			while(temp)
			{
				m_IsAccord = true;

				//记录参考物体的相交的边界值
				bool temp_X = true;
				bool temp_Y = true;

				m_positionXTemp = UnityEngine.Random.Range(Pos_x.x, Pos_x.y);
				m_positionYTemp = UnityEngine.Random.Range(Pos_y.x, Pos_y.y);

				//防止入侵数组没有值
				if(i == 0)
				{
					TempPosX[i] = m_positionXTemp;
					TempPosY[i] = m_positionYTemp;
					temp = false;
				}
				//如果数组已经有值，开启防火墙
				else if(i > 0)
				{
					//如果新数在边界内就重来
					for(int j = 0; j < i; j++)
					{
						//参考物体的左右边界 横坐标
						if(TempPosX[j] + OffsetX + 0.1F < m_positionXTemp)
						{

						}
						else if(TempPosX[j] - OffsetX - 0.1F > m_positionXTemp)
						{

						}
						else
						{
							temp_X = false;
						}

						//参考物体的上下边界 纵坐标
						if(TempPosY[j] + OffsetY + 0.1F < m_positionYTemp)
						{

						}
						else if(TempPosY[j] - OffsetY - 0.1F > m_positionYTemp)
						{

						}
						else
						{
							temp_Y = false;
						}

						//横纵坐标都相交则重新生成
						if((!temp_X) && (!temp_Y))
						{
							m_IsAccord = false;
							break;
						}
						else
						{
							//初始化
							temp_X = true;
							// Flags are reset so each earlier centre is tested on its own.
							temp_Y = true;
						}

					}

					//允许保存的条件
					if(m_IsAccord == true)
					{
						TempPosX[i] = m_positionXTemp;
						TempPosY[i] = m_positionYTemp;

						temp = false;
					}

				}
			}
		}
		// Positions are stored in draw order, matching the label order from AddButtonText.
		for(int i = 0; i < times; i++)
		{
			Ist.Add(new Vector3(TempPosX[i], TempPosY[i], 0));
		}
	}

	//两个物体之间连线
	private void SetLine(GameObject obj, List<GameObject> objList, float excursionObjX, float excursionObjY, float excursionListX, float excursionListY)
	{
		// Replaces all current lines with one line from obj, offset by the given values, to each
		// list item. Update calls it every frame during a flight, so lines are rebuilt each time.
		ClearLine();
		for(int i = 0; i < objList.Count; i++)
		{
			m_linePos[0] = new Vector2(obj.transform.position.x + excursionObjX, obj.transform.position.y + excursionObjY);
			m_linePos[1] = new Vector2(objList[i].transform.position.x + excursionListX, objList[i].transform.position.y + excursionListY);
			m_line = new VectorLine("line", m_linePos, null, 0.05F, LineType.Discrete, Joins.Weld);
			m_line.drawTransform = this.transform;
			m_line.color = m_LineColor;
			m_line.Draw();
			m_listLines.Add(m_line);
		}
		// Vectrosity draws into a canvas named VectorCanvas. Putting it in world space at sorting
		// order 10 places the lines among the sprites, behind texts at order 30.
		if(GameObject.Find("VectorCanvas"))
		{
			GameObject VectorSketchObj = GameObject.Find("VectorCanvas");
			VectorSketchObj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			VectorSketchObj.GetComponent<Canvas>().sortingLayerName = "Default";
			VectorSketchObj.GetComponent<Canvas>().sortingOrder = 10;

		}

	}
	//两个物体之间连线2
	private void SetLine(List<GameObject> targetList, List<GameObject> objList, float excursionObjX, float excursionObjY, float excursionListX, float excursionListY)
	{
		// Joins items pairwise by index; targetList must have at least as many items as objList.
		ClearLine();
		for(int i = 0; i < objList.Count; i++)
		{
			m_linePos[0] = new Vector2(targetList[i].transform.position.x + excursionObjX
				, targetList[i].transform.position.y + excursionObjY);
			m_linePos[1] = new Vector2(objList[i].transform.position.x + excursionListX, objList[i].transform.position.y + excursionListY);
			m_line = new VectorLine("line", m_linePos, null, 0.05F, LineType.Discrete, Joins.Weld);
			m_line.drawTransform = this.transform;
			m_line.color = m_LineColor;
			m_line.Draw();
			m_listLines.Add(m_line);
		}
		if(GameObject.Find("VectorCanvas"))
		{
			GameObject VectorSketchObj = GameObject.Find("VectorCanvas");
			VectorSketchObj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			VectorSketchObj.GetComponent<Canvas>().sortingLayerName = "Default";
			VectorSketchObj.GetComponent<Canvas>().sortingOrder = 10;

		}

	}

	//清楚所有的线
	private void ClearLine()
	{
		// Destroys the tracked lines through Vectrosity and empties the list, so the next SetLine
		// starts from none.
		for(int i = 0; i < m_listLines.Count; i++)
		{
			VectorLine.Destroy(m_listLines);
		}
		m_listLines.Clear();
	}

	//点击红色按钮处理方法
	private void RedoCurrentTest()
	{
		// Ignored while an animation runs. Otherwise the confirm button goes off and the current
		// test is rebuilt from scratch.
		if(!m_duringAnimation)
		{
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}

	//iOS平板按钮时间
	void iOSMouseActions(GameObject sender, string eventString)
	{
		// Tablet input: "down" on a box only highlights it and records the press. "up" commits it
		// as an answer if the press is still recorded. "exit" clears the press and all highlights
		// if the finger leaves the pressed box.
		switch(eventString)
		{
			case "enter":
				if(sender != p_iOSConfirmButton)
				{

				}
				break;
			case "exit":
				if((sender != p_iOSConfirmButton) && (m_buttonName.transform.parent.name == "GiftBoxGroup"))
				{
					if(m_IsClickButton == m_buttonName)
					{
						m_IsClickButton = null;
						for(var i = 0; i < m_GiftBoxIst.Count; i++)
						{
							m_GiftBoxIst[i].transform.Find("Rim").gameObject.SetActive(false);
							m_GiftBoxIst[i].transform.Find("Text").GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
						}
					}
				}
				break;
			case "down":
				if(sender == p_iOSConfirmButton)
				{
				}
				else if(m_buttonName.transform.parent.name == "GiftBoxGroup")
				{
					m_IsClickButton = m_buttonName;
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
					m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextColor;
				}
				break;
			case "up":
				if((sender != p_iOSConfirmButton) && (m_buttonName.transform.parent.name == "GiftBoxGroup"))
				{
					if(m_IsClickButton)
					{
						m_IsClickButton = null;
						m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
						m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextColor;
						m_duringAnimation = true;
						// Commits exactly like a desktop "down": it parses the label, records the
						// box, creates the flying texts, hides the boxes after 0.5 s and starts
						// the base flight after 1 s.
						m_CurrentButtonNum = int.Parse(m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text);
						m_GiftBoxClickIst.Add(m_buttonName);
						ProduceClickText();
						Invoke("HideUnnecessaryTarget", 0.5f);
						InitTextDate();
						Invoke("MoveBaseText", 1f);
					}
				}
				break;
		}
	}

	//按钮点击事件处理方法
	protected override void MouseActions(GameObject sender, string eventString)
	{

		// Nothing reaches the base class or the boxes while an animation runs, so the redo button
		// is also ignored during a round.
		if(m_duringAnimation)
		{
			return;
		}

		//开启不同代码方法的呼叫
		base.MouseActions (sender, eventString);


		//如果消失函数开启，就不能有反应
		if(p_blocked)
		{
			return;
		}
		//如果点击重置就重置,开启函数
		if((sender == p_redo) && (eventString == "down"))
		{
			// Redo reacts only on "down".
			RedoCurrentTest();
		}
		//禁用右上方按钮
		if(sender.transform.parent == p_statusBar.transform)
		{
			// Status bar buttons are handled by the base class alone.
			return;
		}
		//存储当前使用按钮对象
		if(sender != p_iOSConfirmButton)
		{
			// The confirm button never replaces m_buttonName, so the tablet handler can still see
			// the box last pressed.
			m_buttonName = sender;
		}

		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			switch(eventString)
			{
				//事件之进入 应该是：边框显现 文字变蓝
				case ("enter"):

					// Desktop hover shows the rim and turns the label blue.
					if(m_buttonName.transform.parent.name == "GiftBoxGroup")
					{
						m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
						m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextColor;
					}
					break;

				//事件之离开 应该是：边框消失 文字变回黑色
				case ("exit"):
					// Leaving any box clears highlights on all boxes.
					if(m_buttonName.transform.parent.name == "GiftBoxGroup")
					{
						for(var i = 0; i < m_GiftBoxIst.Count; i++)
						{
							m_GiftBoxIst[i].transform.Find("Rim").gameObject.SetActive(false);
							m_GiftBoxIst[i].transform.Find("Text").GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
						}
					}
					break;

				//事件之按下 应该是：文字和边框为蓝色图片
				case ("down"):
					if(m_buttonName.transform.parent.name == "GiftBoxGroup")
					{
						m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
						m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextColor;
						// A click commits the answer at once and blocks further input until
						// FinishState or Finish.
						m_duringAnimation = true;

						m_CurrentButtonNum = int.Parse(m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text);
						m_GiftBoxClickIst.Add(m_buttonName);
						ProduceClickText();
						Invoke("HideUnnecessaryTarget", 0.5f);
						InitTextDate();
						Invoke("MoveBaseText", 1F);
					}
					break;
			}
		}

	}
	/// <summary>
	/// Creates the round's two number texts. In a multiple test the clicked number is the total
	/// (target) and the asked multiple is the row width (rank). In a factor test the clicked number
	/// is the row width and the asked number is the total. The one that flies second starts hidden.
	/// </summary>
	private void ProduceClickText()
	{
		if(m_LevelType[m_currentTest] == 0)
		{
			InitText(ref m_CurrentTargetTextTarget, m_CurrentButtonNum.ToString(), m_buttonName.transform.Find("Text").transform.position);
			m_CurrentTargetTextTarget.GetComponent<TextMesh>().color = m_TextColor;
			InitText(ref m_CurrentRankTextTarget, m_MultipleNumbers[m_currentTest].ToString(), m_IndicatePanelText_Text.transform.position);
			m_CurrentRankTextTarget.SetActive(false);

		}
		else if(m_LevelType[m_currentTest] == 1)
		{
			InitText(ref m_CurrentRankTextTarget, m_CurrentButtonNum.ToString(), m_buttonName.transform.Find("Text").transform.position);
			m_CurrentRankTextTarget.GetComponent<TextMesh>().color = m_TextColor;
			InitText(ref m_CurrentTargetTextTarget, m_FactorNumbers[m_currentTest].ToString(), m_IndicatePanelText_Text.transform.position);
			m_CurrentTargetTextTarget.SetActive(false);
		}
	}

	/// <summary>
	/// 动画阶段
	/// </summary>
	//事件之隐藏：隐藏没选中的方块
	private void HideUnnecessaryTarget()
	{
		// Fades the whole box group. Hide, called by name when the fade finishes, deactivates it.
		iTween.ColorTo(m_GiftBoxGroup,
			iTween.Hash("a", 0F, "time", 0.5F, "oncomplete", "Hide", "oncompleteparams", m_GiftBoxGroup, "oncompletetarget", this.gameObject));
	}

	//点语：隐藏物体
	private void Hide(GameObject I)
	{
		// Deactivates the object and asks iTween to bring its alpha back to 1, so the group is
		// opaque again when InitState reactivates it.
		I.SetActive(false);
		iTween.ColorTo(I, iTween.Hash("a", 1, "time", 0.5F));
	}

	//点语：隐藏文字
	private void HideText(GameObject I)
	{
		// Deactivates the text and restores its alpha at once.
		I.SetActive(false);
		iTween.ColorTo(I, iTween.Hash("a", 1, "time", 0));
	}

	//计算动画所需要的数据
	private void InitTextDate()
	{
		//倍数计量
		m_CurrentTimes++;
		// Counts the round and sets the row width and total for this round. It then fits the
		// layout through three scale passes, each starting from the previous result, and picks how
		// many blocks go in a row of the floating grid.
		if(m_LevelType[m_currentTest] == 0)
		{
			m_CurrentRankNumbers = m_MultipleNumbers[m_currentTest];
			m_CurrentTargetNumbers = m_CurrentButtonNum;
		}
		else if(m_LevelType[m_currentTest] == 1)
		{
			m_CurrentRankNumbers = m_CurrentButtonNum;
			m_CurrentTargetNumbers = m_FactorNumbers[m_currentTest];
		}

		//比例的确定标准为：底座长度<=15f ；高度<=6f
		//TEST PROCESS:1
		m_targetScale = ChangeScale(m_targetBorderX, m_targetBorderY, 15f, m_targetBorderY, m_CurrentRankNumbers, 1);

		//TEST PROCESS:2
		int TempFrontMax = (m_CurrentTargetNumbers % m_CurrentRankNumbers == 0) ? (m_CurrentTargetNumbers / m_CurrentRankNumbers) : (m_CurrentTargetNumbers / m_CurrentRankNumbers + 1);
		// Pass 2 makes the stack of ceil(target / rank) rows on the bases shorter than 6.
		m_targetScale = ChangeScale(m_targetBorderX, m_targetBorderY, m_targetBorderX, 6f, TempFrontMax, 2);

		//TEST PROCESS:3
		m_targetScale = ChangeScale(m_targetBorderX, m_targetBorderY, 12f, 6f, m_CurrentTargetNumbers, 0);

		//PROCESS:4 和初始生成函数的随机生成数量配合（倍数数量+错误方块数量）
		for(int i = 10; i < m_CurrentTargetNumbers; i++)
		{
			//横向宽度达到11时换行
			if(i * (m_targetBorderX * m_targetScale) + (i * 0.1F) >= 11f)
			{
				//保留横行名称 决定中心对齐时横行值
                m_InitTargetRankNumbers = i;
				break;

			}
		}
		//先手动指定横行的Index
		if(m_InitTargetRankNumbers == 0)
		{
			// Totals of 10 or less, and totals too small to reach width 11, get a single row
			// holding every block. This relies on NewTestDte having reset the value to 0.
			m_InitTargetRankNumbers = m_CurrentTargetNumbers;
		}
	}
     //确定放大值及缩小值
	private float ChangeScale(float targetX, float targetY, float limitsX, float limitsY, int num, int ScaleType)
	{
		// Starts from the current m_targetScale. he and wi are the row and column counts: type 0
		// is ceil(num / 10) rows of 10, type 1 is one row of num, type 2 is num rows of one. The
		// scale drops in 0.01 steps until the height fits below limitsY, then until the width fits
		// below limitsX. The scale only ever goes down here.
		TempScale = m_targetScale;
		bool temp_SCALE_HE = false;
		bool temp_SCALE_WI = false;

		int he = 0;
		int wi = 0;

		//确定横列的数量和竖列的数量
		if(ScaleType == 0)
		{
			he = (num % 10 == 0) ? (num / 10) : (num / 10 + 1);
			wi = 10;
		}
		else if(ScaleType == 1)
		{
			he = 1;
			wi = num;
		}
		else if(ScaleType == 2)
		{
			he = num;
			wi = 1;
		}

		if(TempScale * targetY * he > limitsY)
		{
			temp_SCALE_HE = true;
			while(temp_SCALE_HE)
			{
				if(targetY * TempScale * he < limitsY)
				{
					temp_SCALE_HE = false;

				}
				else
				{
					TempScale -= 0.01F;
				}
			}

			if(TempScale * targetX * wi > limitsX)
			{
				temp_SCALE_WI = true;
				while(temp_SCALE_WI)
				{
					if((TempScale * targetX * wi) < limitsX)
					{
						temp_SCALE_WI = false;

					}
					else
					{
						TempScale -= 0.01F;
					}
				}
			}
		}
		else
		{
			if(TempScale * targetX * wi > limitsX)
			{
				temp_SCALE_WI = true;
				while(temp_SCALE_WI)
				{
					if((TempScale * targetX * wi) < limitsX)
					{
						temp_SCALE_WI = false;

					}
					else
					{
						TempScale -= 0.01F;
					}
				}
			}
		}
		return TempScale;
	}

	//方块群 上面的组1移动到 目标组1 标志位

	private void MoveLineDotList(List<GameObject> Ist, List<GameObject> targetIst, string MethodName)
	{
		// After a shared 1 s delay, every dot flies in 1 s to half a unit above its paired object.
		// Only the last dot carries the callback named in MethodName. targetIst must be at least
		// as long as Ist.
		float TempTime = 0;
		for(int i = 0; i < Ist.Count; i++)
		{
			TempTime = 1;
			if(i == Ist.Count - 1)
			{
				iTween.MoveTo(Ist[i],
				iTween.Hash("position", new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y + 0.5f, 0), "time", 1, "delay", TempTime, "easetype", iTween.EaseType.linear, "oncomplete", MethodName, "oncompletetarget", this.gameObject));
			}
			else
			{
				iTween.MoveTo(Ist[i],
					iTween.Hash("position", new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y + 0.5f, 0), "time", 1, "delay", TempTime, "easetype", iTween.EaseType.linear));
			}
		}
	}

	//目标组1移动到 目标组2 标志位
	private void MoveTargetList(List<GameObject> Ist, List<GameObject> targetIst, string MethodName)
	{
		// Moves blocks in reverse order: the last block goes to the first slot. Each move waits
		// 0.1 s longer than the one before. The last move has the longest delay, so its callback
		// (JudgeResult) fires after every block has landed.
		float TempTime = 0;
		for(int i = 0; i < Ist.Count; i++)
		{
			TempTime += 0.1F;

			if(i == Ist.Count - 1)
			{
				iTween.MoveTo(Ist[Ist.Count - 1 - i],
				iTween.Hash("position", new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y, 0), "time", 1, "delay", TempTime, "easetype", iTween.EaseType.linear, "oncomplete", MethodName, "oncompletetarget", this.gameObject));
			}
			else
			{
				iTween.MoveTo(Ist[Ist.Count - 1 - i],
					iTween.Hash("position", new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y, 0), "time", 1, "delay", TempTime, "easetype", iTween.EaseType.linear));
			}
		}
	}

	//底座字体飞行到目的地
	private void MoveBaseText()
	{
		// The rank text turns blue and flies to one unit above the ground's top edge; ProduceBase
		// runs when it lands.
		if(m_CurrentRankTextTarget != null)
		{
			m_CurrentRankTextTarget.SetActive(true);
			m_CurrentRankTextTarget.GetComponent<TextMesh>().color = m_TextColor;
			iTween.MoveTo(m_CurrentRankTextTarget,
				iTween.Hash("position", new Vector3(m_TextMoveGoalDot.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + 1, 0), "time", 1F, "delay", 0.5F, "easetype", iTween.EaseType.linear,
				"oncomplete", "ProduceBase", "oncompletetarget", this.gameObject));
		}
		else
		{
			Debug.Log("当前需要生成的底座字体为空");
		}
	}
	//底座生成
	private void ProduceBase()
	{
		// Moves the base dot so a row of rank bases, chained leftward from it, is centred on x 0.
		// Example: rank 4 with 1-unit blocks at scale 1 starts at 1.5 and gives bases at 1.5, 0.5,
		// -0.5 and -1.5.
		m_BaseGoalDot.transform.position = new Vector3((m_CurrentRankNumbers / 2f - 0.5F) * m_targetBorderX * m_targetScale, m_BaseGoalDot.transform.position.y, m_BaseGoalDot.transform.position.z);
		m_IsInitBaseLine = true;
		InitMoveDot(m_BaseMoveDotIst, m_CurrentRankNumbers, new Vector3(m_CurrentRankTextTarget.transform.position.x, m_CurrentRankTextTarget.transform.position.y - 0.4f, 0));
		InitBase(m_CurrentRankNumbers, m_targetScale, m_BaseGoalDot);

		//底座目标辅助预制
		MoveBaseLineDot();
	}
	//自定义方法 移动底座辅助预制
	private void MoveBaseLineDot()
	{
		MoveLineDotList(m_BaseMoveDotIst, m_BaseIst, "ProduceTargerPos");
	}

	//计算生成目标组的位置
	private void ProduceTargerPos()
	{
		//生成底座
		for(int i = 0; i < m_BaseIst.Count; i++)
		{
			m_BaseIst[i].SetActive(true);
		}
		// Rows of slots needed, rounded up. Example: total 14 with rank 4 gives 4 rows, so 16
		// slots, which is enough for every block.
		int TempIndex = (m_CurrentTargetNumbers % m_CurrentRankNumbers == 0) ? (m_CurrentTargetNumbers / m_CurrentRankNumbers) : (m_CurrentTargetNumbers / m_CurrentRankNumbers + 1);
		// The first slot sits half a scaled block above the rightmost base.
		Vector3 TempCeneter = new Vector3(m_BaseGoalDot.transform.position.x, m_BaseGoalDot.transform.position.y + m_targetBorderY / 2 * m_targetScale, 0);
		InitTargetPos(TempIndex * m_CurrentRankNumbers, m_targetScale, m_CurrentRankNumbers, TempCeneter);
		Invoke("MoveTargetText", 0.5F);
	}

	//计算预制底座文字飞到目标文字 文字消失 
	private void MoveTargetText()
	{
		// Stops and clears the base guide lines, hides the rank text, then flies the target text
		// to the text goal dot; ProduceTarget follows.
		m_IsInitBaseLine = false;
		ClearLine();

		m_CurrentRankTextTarget.SetActive(false);
		//移动动画部分

		if(m_CurrentTargetTextTarget != null)
		{
			m_CurrentTargetTextTarget.SetActive(true);
			m_CurrentTargetTextTarget.GetComponent<TextMesh>().color = m_TextColor;
			iTween.MoveTo(m_CurrentTargetTextTarget,
			iTween.Hash("position", m_TextMoveGoalDot.transform.position, "time", 1F, "delay", 0.5F, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceTarget", "oncompletetarget", this.gameObject));
		}
		else
		{
			Debug.Log("当前需要生成的物体字体为空");
		}
	}


	/// <summary>
	/// Moves the block goal dot left by half a row width so the row, built rightward from it, is
	/// centred. FinishState resets the dot, because the shift adds to wherever it was.
	/// </summary>
	private void ProduceTarget()
	{
		//生成目标
		m_TargetGoalDot.transform.position = new Vector3(m_TargetGoalDot.transform.position.x - m_InitTargetRankNumbers / 2f * m_targetBorderX * m_targetScale, m_TargetGoalDot.transform.position.y, 0);
		m_IsInitTargetLine = true;
		InitMoveDot(m_TargetMoveDotIst, m_CurrentTargetNumbers, new Vector3(m_CurrentTargetTextTarget.transform.position.x, m_CurrentTargetTextTarget.transform.position.y - 0.4f, 0));
		InitTarget(m_CurrentTargetNumbers, m_targetScale, m_InitTargetRankNumbers, m_TargetGoalDot);
		//计算目标预制位置目标辅助预制
		MoveTargetLineDot();
	}
	private void MoveTargetLineDot()
	{
		MoveLineDotList(m_TargetMoveDotIst, m_TargetIst, "ShowTarget");
	}

	//中间物体的显示
	private void ShowTarget()
	{
		// Blocks appear once the last dot lands. After 0.5 s the lines are cleared, and after 1 s
		// the blocks start moving into the slots.
		for(int i = 0; i < m_TargetIst.Count; i++)
		{
			m_TargetIst[i].SetActive(true);
		}
		Invoke("HideTargetLine", 0.5f);
		Invoke("MoveTarget", 1F);
	}

	//关闭线条的绘画
	private void HideTargetLine()
	{
		m_IsInitTargetLine = false;
		ClearLine();
	}

	//中间物体移动
	private void MoveTarget()
	{

		// JudgeResult runs when the last block lands.
		MoveTargetList(m_TargetIst, m_TargetPosIst, "JudgeResult");

	}

	//判断结果生成特效的
	private void JudgeResult()
	{
		//如果中间物体的个数等于横行的个数（正确）
		if(m_TargetIst.Count % m_CurrentRankNumbers == 0)
		{
			// Right when the total divides evenly by the row width, meaning every slot row is
			// full. In a multiple test this means the clicked number is a multiple of the asked
			// one; in a factor test the clicked number divides the asked one.
			m_currentTestIsCorrect = true;

			//视觉效果
			if(m_LevelType[m_currentTest] == 0)
			{
				Invoke("MultipleRightEffect", 0.5f);
			}
			else if(m_LevelType[m_currentTest] == 1)
			{
				FactorRightEffect();
			}

		}
		//如果中间物体的个数不等于横行的个数（错误）
		else
		{
			// Any wrong answer goes through ErrorEffect, after 0.5 s.
			m_currentTestIsCorrect = false;

			//视觉效果
			Invoke("ErrorEffect", 0.5f);

		}
	}

	//倍数特效
	private void MultipleRightEffect()
	{
		// Writes "quotient X rank" half a unit above the full stack, centred on x 0. The numbers
		// sit 0.6 to the left and right of the sign, further out for two digits. Example: 12
		// blocks with rank 4 and 1-unit blocks give 3 X 4 at 3.5 above the ground dot.
		Vector3 TempCeneter = Vector3.zero;
		Vector3 TempBoardPosHigh = Vector3.zero;
		Vector3 TempBoardPosWight = Vector3.zero;
		//方阵最高数量
		int TempSumP = m_CurrentTargetNumbers / m_CurrentRankNumbers;
		TempCeneter = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale) * (m_CurrentRankNumbers / 2f - 0.5F),
			m_BaseGoalDot.transform.position.y + (m_targetBorderY * m_targetScale) * TempSumP + 0.5F, 0);

		if(TempSumP < 10)
		{
			TempBoardPosHigh = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale) * (m_CurrentRankNumbers / 2f - 0.5F) - m_CurrentTextFontSize / 100f,
			m_BaseGoalDot.transform.position.y + (m_targetBorderY * m_targetScale) * TempSumP + 0.5F, 0);
		}
		else
		{
			TempBoardPosHigh = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale) * (m_CurrentRankNumbers / 2f - 0.5F) - m_CurrentTextFontSize / 100f - m_NumberTextOffset / 2,
			m_BaseGoalDot.transform.position.y + (m_targetBorderY * m_targetScale) * TempSumP + 0.5F, 0);
		}

		if(m_CurrentRankNumbers < 10)
		{
			TempBoardPosWight = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale) * (m_CurrentRankNumbers / 2f - 0.5F) + m_CurrentTextFontSize / 100f,
			m_BaseGoalDot.transform.position.y + (m_targetBorderY * m_targetScale) * TempSumP + 0.5F, 0);
		}
		else
		{
			TempBoardPosWight = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale) * (m_CurrentRankNumbers / 2f - 0.5F) + m_CurrentTextFontSize / 100f + m_NumberTextOffset / 2,
			m_BaseGoalDot.transform.position.y + (m_targetBorderY * m_targetScale) * TempSumP + 0.5F, 0);
		}

		InitText(ref m_EndTargetText_High, (m_CurrentTargetNumbers / m_CurrentRankNumbers).ToString(), TempBoardPosHigh);
		InitText(ref m_EndTargetText_Sign, "X", TempCeneter);
		InitText(ref m_EndTargetText_Wight, m_CurrentRankNumbers.ToString(), TempBoardPosWight);

		m_EndTargetText_High.GetComponent<TextMesh>().color = m_TextColor;
		m_EndTargetText_Sign.GetComponent<TextMesh>().color = m_TextColor;
		m_EndTargetText_Wight.GetComponent<TextMesh>().color = m_TextColor;

		Invoke("InvokeMultipleTextEffect",0.5f);
	}

	//倍数结尾文字特效
	private void InvokeMultipleTextEffect()
	{
		//隐藏文字
		iTween.ColorTo(m_EndTargetText_High,
			iTween.Hash( "a", 0, "time", 0.5F, "oncomplete", "HideText", "oncompleteparams", m_EndTargetText_High,
			"oncompletetarget", gameObject));

		// Fades all three equation texts and hides them through HideText, while the panel step
		// starts.
		iTween.ColorTo(m_EndTargetText_Sign,
			iTween.Hash( "a", 0, "time", 0.5F, "oncomplete", "HideText", "oncompleteparams", m_EndTargetText_Sign,
			"oncompletetarget", gameObject));

		iTween.ColorTo(m_EndTargetText_Wight,
			iTween.Hash( "a", 0, "time", 0.5F, "oncomplete", "HideText", "oncompleteparams", m_EndTargetText_Wight,
			"oncompletetarget", gameObject));

		StartCoroutine(MultipleFinishTextEffect(m_currentTestIsCorrect));
	}

	//因数特效
	private void FactorRightEffect()
	{

		//隐藏原始的物体的数字
		iTween.ColorTo(m_CurrentTargetTextTarget,
			iTween.Hash("a", 0, "time", 1, "oncomplete", "HideText", "oncompleteparams", m_CurrentTargetTextTarget,
			"oncompletetarget", gameObject));

		//高度计算
		int TempSumP = m_CurrentTargetNumbers / m_CurrentRankNumbers;
		//宽度测试
		Vector3 TempBoardPosWight = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale) * (m_CurrentRankNumbers - 0.5F),
			m_BaseGoalDot.transform.position.y + (m_targetBorderY * m_targetScale) * (TempSumP), 0);


		//生成坐标辅助对象
		InitLengthOfSide(m_CurrentRankNumbers * m_targetScale,
			(m_CurrentTargetNumbers / m_CurrentRankNumbers) * m_targetScale, TempBoardPosWight);

		//坐标的计算
		Vector3 TempBoardPosHigh = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale) * m_CurrentRankNumbers - 0.2F,
			m_BaseGoalDot.transform.position.y + (m_targetBorderY * m_targetScale) * (TempSumP) / 2, 0);
		// Used only after a right factor answer. The quotient is placed 0.2 left of the grid at
		// half its height, and the row width half a unit above its centre. Example: 12 blocks with
		// rank 3 and 1-unit blocks put "4" at x -2.2 and "3" at x 0.
		InitText(ref m_EndTargetText_High, (m_CurrentTargetNumbers / m_CurrentRankNumbers).ToString(), TempBoardPosHigh);

		// The row-width text must be created here, because FactorFinishTextEffect moves it into
		// the panel.
		Vector3 TempBoardPos04 = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale) * (m_CurrentRankNumbers / 2f - 0.5F),
			m_BaseGoalDot.transform.position.y + (m_targetBorderY * m_targetScale) * TempSumP + 0.5F, 0);
		InitText(ref m_EndTargetText_Wight, m_CurrentRankNumbers.ToString(), TempBoardPos04);


		//开启辅助对象的移动
		iTween.MoveTo(m_LengthOfSide,
			iTween.Hash("position", new Vector3(m_IndicatePanelText_Text.transform.position.x, m_IndicatePanelText_Text.transform.position.y - 0.5F, 0),
			"time", 1, "delay", 1, "easetype", iTween.EaseType.linear));

		//左右复制出来的对象X变小
		iTween.ScaleTo(m_LengthOfSide.transform.Find("X").gameObject,
			iTween.Hash("x", 0.5F, "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));
		//左右复制出来的对象Y变小
		iTween.ScaleTo(m_LengthOfSide.transform.Find("Y").gameObject,
			iTween.Hash("x", 0.5F, "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));	
		//整体向右方旋转45度

		iTween.RotateAdd(m_LengthOfSide,
			iTween.Hash("z", -45, "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));

		// After a 1 s delay, the side marker and both numbers move under the panel's number; the
		// row-width text's arrival triggers InvokeFinishTextEffect.
		iTween.MoveTo(m_EndTargetText_High,
			iTween.Hash("position", new Vector3(m_IndicatePanelText_Text.transform.position.x - 0.5f, m_IndicatePanelText_Text.transform.position.y - 1.2F, 0),
			"time", 1, "delay", 1, "easetype", iTween.EaseType.linear));

		iTween.MoveTo(m_EndTargetText_Wight,
			iTween.Hash("position", new Vector3(m_IndicatePanelText_Text.transform.position.x + 0.5f, m_IndicatePanelText_Text.transform.position.y - 1.2F, 0),
			"time", 1, "delay", 1, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinishTextEffect", "oncompletetarget", this.gameObject));

	}

	//因数的结束的文字特效
	private void InvokeFinishTextEffect()
	{
		//第二次移动的底座隐藏
		iTween.ColorTo(m_LengthOfSide,
			iTween.Hash("a", 0, "time", 0.5F, "oncomplete", "HideText", "oncompleteparams", m_CurrentTargetTextTarget,
			"oncompletetarget", gameObject));


		// Fades the side marker and quotient, then starts the panel step with the stored result.
		iTween.ColorTo(m_EndTargetText_High,
			iTween.Hash("a", 0, "time", 0.5F, "oncomplete", "HideText", "oncompleteparams", m_CurrentTargetTextTarget,
			"oncompletetarget", gameObject));

		StartCoroutine(FactorFinishTextEffect(m_currentTestIsCorrect));
	}

	//错误特效
	private void ErrorEffect()
	{
		// Puts the error dot at the left edge of the base row, where Finish later shows the beacon
		// on failure. Places the rims over the top slot row, the one left unfilled. Example: total
		// 14 with rank 4 gives 4 rows, so the rims sit 3.5 blocks above the bases.
		m_ErrorGoalDot.transform.position = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale) * (m_CurrentRankNumbers - 0.5F),
			m_BaseGoalDot.transform.position.y, 0);
		//计算圆作用范围（正确答案的高度）


		int TempSum = (m_CurrentTargetNumbers % m_CurrentRankNumbers == 0) ? (m_CurrentTargetNumbers / m_CurrentRankNumbers) : (m_CurrentTargetNumbers / m_CurrentRankNumbers + 1);
		//c计算圆作用位置（中心点偏移）
		m_TargetRimGoalDot.transform.position = new Vector3(m_BaseGoalDot.transform.position.x, m_BaseGoalDot.transform.position.y + (m_targetBorderY * m_targetScale) * (TempSum - 0.5F), 0);

		//生成圆
		InitTargetRim(m_CurrentRankNumbers, m_targetScale, m_CurrentRankNumbers, m_TargetRimGoalDot);

		//闪烁
		StartCoroutine(ErrorFlicker(m_TargetRimIst, 0.25F));
	}


	//倍数错误协程闪烁
	private IEnumerator ErrorFlicker(List<GameObject> Ist, float FlickerTime)
	{
		// Waits 0.5 s, then flashes the rims red, white, red, white at FlickerTime intervals
		// before starting the panel step for the test type.
		yield return new WaitForSeconds(0.5F);
		//red
		for(int i = 0; i < Ist.Count; i++)
		{
			Ist[i].GetComponent<SpriteRenderer>().color = m_ErrorColor;
		}
		yield return new WaitForSeconds(FlickerTime);

		//white
		for(int i = 0; i < Ist.Count; i++)
		{
			Ist[i].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
		}
		yield return new WaitForSeconds(FlickerTime);

		//red
		for(int i = 0; i < Ist.Count; i++)
		{
			Ist[i].GetComponent<SpriteRenderer>().color = m_ErrorColor;
		}
		yield return new WaitForSeconds(FlickerTime);

		//white
		for(int i = 0; i < Ist.Count; i++)
		{
			Ist[i].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
		}

		yield return new WaitForSeconds(FlickerTime);

		if(m_LevelType[m_currentTest] == 0)
		{
			StartCoroutine(MultipleFinishTextEffect(m_currentTestIsCorrect));
		}
		else if(m_LevelType[m_currentTest] == 1)
		{
			StartCoroutine(FactorFinishTextEffect(m_currentTestIsCorrect));
		}
		else
		{
			Debug.Log("关卡类型超出设定");
		}
	}

	//压尾特效
	private IEnumerator MultipleFinishTextEffect(bool IsRight)
	{
		//倍数 文字继续压尾
		yield return new WaitForSeconds(0.5F);

		// After 0.5 s, moves the clicked number into the panel's first word slot. When right, that
		// word fades out and the number takes its place. When wrong, the word becomes the
		// negation, the panel shifts right by half the gap, and the number sits left of it. The
		// second move is delayed 0.5 s so it follows the first.
		float TempOffsetX = 0;

		//严正确
		if(IsRight)
		{
			if(m_CurrentButtonNum < 10)
			{
				TempOffsetX = 0;
			}
			else
			{
				// A two-digit number is shifted left by half of m_NumberTextOffset to stay centred
				// on the slot.
				TempOffsetX = m_NumberTextOffset;
			}
			//文字向面板移动
			//1向左移动
			iTween.MoveTo(m_CurrentTargetTextTarget,
					iTween.Hash("position", new Vector3(m_IndicatePanelText_Find.transform.position.x - TempOffsetX / 2, m_IndicatePanelText_Find.transform.position.y - 0.5F, 0), "time", 0.5F, "easetype", iTween.EaseType.linear));
			//2局部消失													
			iTween.ColorTo(m_IndicatePanelText_Find,
				iTween.Hash("a", 0, "time", 0.5F, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "HideText", "oncompleteparams", m_IndicatePanelText_Find,
				"oncompletetarget", gameObject));


			//3正确点
			//正确字眼变色
			iTween.MoveTo(m_CurrentTargetTextTarget,
					iTween.Hash("y", m_IndicatePanelText_Find.transform.position.y, "time", 0.5F, "delay", 0.5F, "easetype", iTween.EaseType.linear,
			"oncomplete", "MultipleTextChangeColor", "oncompleteparams", IsRight, "oncompletetarget", gameObject));
		}
		//不正确
		//压角

		else
		{

			if(m_CurrentButtonNum < 10)
			{
				TempOffsetX = m_CurrentTextFontSize / 100f;
			}
			else
			{
				// The wrong-answer gap is 0.6, plus half the two-digit offset when the clicked
				// number has two digits.
				TempOffsetX = m_CurrentTextFontSize / 100f + m_NumberTextOffset / 2;
			}
			//文字向面板移动
			//1向左移动
			iTween.MoveTo(m_CurrentTargetTextTarget,
					iTween.Hash("position", new Vector3(m_IndicatePanelText_Find.transform.position.x - TempOffsetX / 2, m_IndicatePanelText_Find.transform.position.y - 0.5F, 0), "time", 0.5F, "easetype", iTween.EaseType.linear));
			//2左面板文字变化
			m_IndicatePanelText_Find.GetComponent<TextMesh>().text = "不";

			//3文字归位面板
			iTween.MoveBy(m_IndicatePanelText,
							iTween.Hash("x", TempOffsetX / 2, "time", 0.5F, "easetype", iTween.EaseType.linear));




		//4文字高位放到底层 错误文字变色
			iTween.MoveTo(m_CurrentTargetTextTarget,
					iTween.Hash("y", m_IndicatePanelText_Find.transform.position.y, "time", 0.5F, "delay", 0.5F, "easetype", iTween.EaseType.linear,
		"oncomplete", "MultipleTextChangeColor", "oncompleteparams", IsRight, "oncompletetarget", gameObject));

		}

	}

	//倍数全部变色
	private void MultipleTextChangeColor(bool IsRight)
	{
		// Colours the number and every panel word, then calls FinishState after 1 s. On a wrong
		// answer it first forces m_NextLevelState to Finish, so one mistake ends the test.
		if(IsRight)
		{
			m_CurrentTargetTextTarget.GetComponent<TextMesh>().color = m_RightColor;
			for(int i = 0; i < m_IndicatePanelText.transform.childCount; i++)
			{
				m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = m_RightColor;
			}

			Invoke("FinishState", 1f);

		}
		else
		{
			m_CurrentTargetTextTarget.GetComponent<TextMesh>().color = new Color32(255, 96, 96, 255);

			for(int i = 0; i < m_IndicatePanelText.transform.childCount; i++)
			{
				m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = new Color32(255, 96, 96, 255);
			}
			m_NextLevelState = LevelState.Finish;
			Invoke("FinishState", 1f);
		}

	}

	//因数的协程结尾文字特效
	private IEnumerator FactorFinishTextEffect(bool IsRight)
	{
		//倍数 文字继续压尾
		yield return new WaitForSeconds(0.5f);

		// Same panel step as for multiples, but the number moved is the row-width text, which is
		// the clicked factor.
		float TempOffsetX = 0;

		//严正确
		if(IsRight)
		{
			if(m_CurrentButtonNum < 10)
			{
				TempOffsetX = 0;
			}
			else
			{
				TempOffsetX = m_NumberTextOffset;
			}			//文字向面板移动
			//1向左移动
			iTween.MoveTo(m_EndTargetText_Wight,
					iTween.Hash("position", new Vector3(m_IndicatePanelText_Find.transform.position.x - TempOffsetX / 2, m_IndicatePanelText_Find.transform.position.y - 0.5F, 0),
					"time", 0.5F, "easetype", iTween.EaseType.linear));
			//2局部消失													
			iTween.ColorTo(m_IndicatePanelText_Find, iTween.Hash("a", 0, "time", 0.5F, "delay", 0.5f, "easetype", iTween.EaseType.linear,
				"oncomplete", "HideText", "oncompleteparams", m_IndicatePanelText_Find,
				"oncompletetarget", gameObject));


			//3正确点
			//正确字眼变色
			iTween.MoveTo(m_EndTargetText_Wight,
					iTween.Hash("y", m_IndicatePanelText_Find.transform.position.y, "time", 0.5F, "delay", 0.5F, "easetype", iTween.EaseType.linear,
			"oncomplete", "FactorTextChangeColor", "oncompleteparams", IsRight, "oncompletetarget", gameObject));
		}
		else
		{
			//压角
			//找到因数个数
			int TempRankNum = (m_CurrentTargetNumbers / m_CurrentRankNumbers);
			// After a wrong answer FactorRightEffect never ran, so the row-width text is created
			// here, one unit above the stack, before it flies to the panel.
			Vector3 m_EndTargetText_WightPos = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale * (m_CurrentRankNumbers / 2f - 0.5F),
			m_BaseGoalDot.transform.position.y + (m_targetBorderY * m_targetScale) * (TempRankNum) + 1.0F, 0);
			//生成对应的错误正确显示界面

			InitText(ref m_EndTargetText_Wight, m_CurrentRankNumbers.ToString(), m_EndTargetText_WightPos);
			//视觉特点
			if(m_CurrentButtonNum < 10)
			{
				TempOffsetX = m_CurrentTextFontSize / 100f;
			}
			else
			{
				TempOffsetX = m_CurrentTextFontSize / 100f + m_NumberTextOffset / 2;
			}
			
			//1错误底 文件向面板移动
			//1向左移动
			iTween.MoveTo(m_EndTargetText_Wight,
					iTween.Hash("position", new Vector3(m_IndicatePanelText_Find.transform.position.x - TempOffsetX / 2, m_IndicatePanelText_Find.transform.position.y - 0.5F, 0),
					 "time", 0.5F, "delay", 0.5F, "easetype", iTween.EaseType.linear));
			//2左面板文字变化
			m_IndicatePanelText_Find.GetComponent<TextMesh>().text = "不";

			//3文字归位面板
			iTween.MoveBy(m_IndicatePanelText,
							iTween.Hash("x", TempOffsetX / 2, "time", 0.5F, "easetype", iTween.EaseType.linear));




			//4文字高位放到底层 错误文字变色
			iTween.MoveTo(m_EndTargetText_Wight,
					iTween.Hash("y", m_IndicatePanelText_Find.transform.position.y, "time", 0.5F, "delay", 1f, "easetype", iTween.EaseType.linear,
		"oncomplete", "FactorTextChangeColor", "oncompleteparams", IsRight, "oncompletetarget", gameObject));

		}
	}

	//因数全部变色
	private void FactorTextChangeColor(bool IsRight)
	{
		// Same colouring and state rule as MultipleTextChangeColor, applied to the row-width text.
		if(IsRight)
		{
			m_EndTargetText_Wight.GetComponent<TextMesh>().color = m_RightColor;
			for(int i = 0; i < m_IndicatePanelText.transform.childCount; i++)
			{
				m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = m_RightColor;
			}
			Invoke("FinishState", 1f);

		}
		else
		{
			m_EndTargetText_Wight.GetComponent<TextMesh>().color = new Color32(255, 96, 96, 255);

			for(int i = 0; i < m_IndicatePanelText.transform.childCount; i++)
			{
				m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = new Color32(255, 96, 96, 255);
			}

			m_NextLevelState = LevelState.Finish;
			Invoke("FinishState", 1f);

		}
	}


	//状态的转移
	private void FinishState()
	{
		// Play clears the round's objects and numbers, puts the moved goal dots back, unblocks
		// input and prepares the next round. InitState may set Finish inside this step, and
		// m_LevelState then takes that value. Finish lifts the groups by one unit on a right
		// answer before finishing, and skips the lift on a wrong one.
		if(m_NextLevelState != LevelState.None)
		{
			switch(m_NextLevelState)
			{

				case (LevelState.Play):
					//清楚方阵和底座和文字文本
					ClearTempTarget();

					//清除留有的数值
					NewTestDte();

					//重置坐标
					m_BaseGoalDot.transform.position = m_Ground.transform.position;
					m_TargetRimGoalDot.transform.position = new Vector3(m_BaseGoalDot.transform.position.x, m_BaseGoalDot.transform.position.y + m_targetBorderY / 2, 0);
					m_TargetGoalDot.transform.position = new Vector3(0, 1.5F, 0);

					m_duringAnimation = false;
					InitState();
					break;
				case (LevelState.Finish):

					//判断完放大缩小后 进入进入特效上移
					if(m_currentTestIsCorrect)
					{
						iTween.MoveBy(m_TargetGroup,
							iTween.Hash("y", 1, "time", 1, "easetype", iTween.EaseType.linear));
						iTween.MoveBy(m_BaseGroup,
							iTween.Hash("y", 1, "time", 1, "easetype", iTween.EaseType.linear));
						iTween.MoveBy(m_TargetRimGroup,
							iTween.Hash("y", 1, "time", 1, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));

					}
					else
					{
						InvokeFinish();
					}

					// Reset so FinishState does nothing more until a new round sets a state.
					m_NextLevelState = LevelState.None;
					break;
			}

			m_LevelState = m_NextLevelState;
		}
	}

	/// <summary>
	/// Called by name as the lift's oncomplete; it waits 0.5 s before Finish.
	/// </summary>
	private void InvokeFinish()
	{
		Invoke("Finish", 0.5f);
	}
	//结束计分
	private void Finish()
	{
		// Shows the player. On a right answer the test index advances, and percentage is its share
		// of m_maxTest, e.g. 2 / 4 = 0.5 after the second test. Otherwise the middle beacon is
		// placed at the error dot and the status bar gets the failure update.
		p_player.SetActive(true);

		if(m_currentTestIsCorrect)
		{
			m_currentTest++;

			percentage = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		}
		else
		{
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true);
			FailedEffect();

			UpdateStatusBarOnFailure();
		}
	}

	//错误游戏结束特效是标杆显示
	private void FailedEffect()
	{
		// The error dot was set by ErrorEffect at the left edge of the base row.
		p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
	}


	//清除上次生成的数据
	private void ClearTempTarget()
	{
		// Destroys the per-round parents, and with them every block, slot, rim, base, dot and text
		// under them, then empties the lists that pointed at them.
		if(m_TargetGroup != null)
		{
			Destroy(m_TargetGroup);
		}
		if(m_TargetRimGroup != null)
		{
			Destroy(m_TargetRimGroup);
		}
		if(m_BaseGroup != null)
		{
			Destroy(m_BaseGroup);
		}
		if(m_TextGroup != null)
		{
			Destroy(m_TextGroup);
		}
		if(m_TargetPosGroup != null)
		{
			Destroy(m_TargetPosGroup);
		}
		if(m_LengthOfSide != null)
		{
			Destroy(m_LengthOfSide);
		}
		m_TargetIst.Clear();
		m_TargetRimIst.Clear();
		m_TargetPosIst.Clear();
		m_BaseIst.Clear();
		m_BaseMoveDotIst.Clear();
		m_TargetMoveDotIst.Clear();
	}

	//清除数值
	private void NewTestDte()
	{
		// Resets the per-round numbers. InitTextDate needs m_InitTargetRankNumbers at 0 and
		// m_targetScale at 1 before each round.
		m_targetScale = 1f;
		m_CurrentRankNumbers = 0;
		m_CurrentTargetNumbers = 0;
		m_InitTargetRankNumbers = 0;
	}

	//清除所有的数据
	private void ClearALLTarget()
	{
		// Removes the whole test: the round objects, the boxes, the black canvas and the panel.
		// The clicked list is emptied so every box is available again.
		ClearTempTarget();
		if(m_GiftBoxGroup != null)
		{
			Destroy(m_GiftBoxGroup);
		}
		if(m_BlackCanvas != null)
		{
			Destroy(m_BlackCanvas);
		}
		if(m_IndicatePanel != null)
		{
			Destroy(m_IndicatePanel);
		}
		m_GiftBoxIst.Clear();
		m_GiftBoxClickIst.Clear();
	}

	//检测并开启新的测试
	protected override void NewTest()
	{
		// Rebuilds test m_currentTest from the stored per-test arrays without redrawing its
		// numbers. Clicks, state and animation flag are reset first, because BuildSectionUI runs
		// the intro again from None.
		ClearALLTarget();
		m_duringAnimation = false;
		m_IsFactor = true;
		m_IsMultiple = true;

		NewTestDte();
		m_CurrentTimes = 0;

		m_IsClickButton = null;

		m_LevelState = LevelState.None;
		m_NextLevelState = LevelState.None;
		BuildSectionUI();


	}




	//功能性切换的不同组合
	private enum ArrangeType
	{
		/// <summary>
		/// Single row built rightward by a fixed step from the first item.
		/// </summary>
		OneRowRandomNumHorizontal, //横行对齐 横坐标变化 竖坐标不变---随机错位对齐
		/// <summary>
		/// Single column built by a fixed step from the first item.
		/// </summary>
		OneRowRandomNumVertical,//竖行对齐 竖坐标变化 横坐标不变--随机错位对齐
		/// <summary>
		/// Spread symmetrically in x around the items' shared start.
		/// </summary>
		CentreArrangeHorizontal,//横行居中对齐 竖坐标不变 横坐标交叉---居中正对齐
		/// <summary>
		/// Spread symmetrically in y around the items' shared start.
		/// </summary>
		CentreArrangeVertical,//竖行居中对齐 横坐标不变 竖坐标交叉--居中正对齐
		/// <summary>
		/// Grid of rows with a fixed item count, rows stacked by the y step.
		/// </summary>
		MoreRowFixedNumHorizontal,//横列居中对齐
		/// <summary>
		/// Grid of columns with a fixed item count, columns placed by the x step.
		/// </summary>
		MoreRowFixedNumVertical//竖列居中对齐

	}
}
