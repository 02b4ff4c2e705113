/*
 * Sets up one section screen built on SectionManager, then switches between drawing and clearing
 * lines each frame. Start builds the common UI, loads sprite and prefab templates from the
 * inherited asset bundle, and puts the shared Chinese font on their text meshes. It then rolls
 * block counts for every test and builds the section UI. The order is fixed because LoadFont and
 * InitGameVariables both read templates that LoadAssetBundle fills. While the inherited p_blocked
 * flag is clear, Update either redraws lines between paired start and end objects or removes the
 * object named VectorCanvas.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;//用来实现画线脚本

public partial class BuildingBlocksTo1000Manager : SectionManager
{
	//------------Prefab-----------//
	private Sprite m_bgPrefab;

	private GameObject m_rightBalloon;
	private GameObject m_bgForMenu;
	private GameObject m_sepLine;
	private GameObject m_plus;

	private GameObject m_brownSquare;
	private GameObject m_brownBar;

	private GameObject m_choiceSquare;
	private GameObject m_choiceBar;
	private GameObject m_yellowSquare;
	private GameObject m_yellowBar;
	private GameObject m_parent;
	private GameObject m_zeroButton;
	private GameObject m_showNum;
	private GameObject m_errorObj;
	private GameObject m_choiceNum;
	private GameObject m_tenAndOne;
	private GameObject m_addNum;
	private GameObject m_show;
    private GameObject m_iosObj;    //  ios用按钮
    private GameObject m_iosClick;

    private GameObject m_thousandBrownSquare;
    private GameObject m_thousandYellowSquare;
    private GameObject m_choiceThousandSquare;
    private GameObject m_squarePos;
	private GameObject m_barPos;
    private GameObject m_errorBar;

	/// <summary>
	/// Templates looked up by asset name in LoadAssetBundle; LoadFont and InitGameVariables read
	/// several of them, so they must be loaded before either runs.
	/// </summary>
	private GameObject m_rightBalloonPrefab;
	private GameObject m_bgForMenuPrefab;
	private GameObject m_sepLinePrefab;
	private GameObject m_plusPrefab;
	private GameObject m_brownSquarePrefab;
	private GameObject m_brownBarPrefab;
	private GameObject m_choiceSquarePrefab;
	private GameObject m_choiceBarPrefab;
	private GameObject m_yellowSquarePrefab;
	private GameObject m_yellowBarPrefab;
	private GameObject m_zeroButtonPrefab;
	private GameObject m_showNumPrefab;
	private GameObject m_choiceNumPrefab;
	private GameObject m_tenAndOnePrefab;
	private GameObject m_addNumPrefab;
	private GameObject m_showPrefab;
	private GameObject m_thousandBrownSquarePrefab;
	private GameObject m_thousandYellowSquarePrefab;
	private GameObject m_choiceThousandSquarePrefab;
	private GameObject m_squarePosPrefab;
	private GameObject m_barPosPrefab;
	private GameObject m_errorBarPrefab;

	//-------Variables-------------//
	private List<GameObject> m_brownBarList = new List<GameObject>();
	/// <summary>
	/// One list per colour and size, brown, choice and yellow, each kept separately for bars,
	/// squares and thousand squares.
	/// </summary>
	private List<GameObject> m_brownSquareList = new List<GameObject>();
    private List<GameObject> m_brownThousandSquareList = new List<GameObject>();
    private List<GameObject> m_choiceBarList = new List<GameObject>();
	private List<GameObject> m_choiceSquareList = new List<GameObject>();
    private List<GameObject> m_choiceThousandSquareList = new List<GameObject>();
    private List<GameObject> m_yellowBarList = new List<GameObject>();
	private List<GameObject> m_yellowSquareList = new List<GameObject>();
    private List<GameObject> m_yellowThousandSquareList = new List<GameObject>();
    private List<GameObject> m_tempList = new List<GameObject>();
	private List<GameObject> m_errorList = new List<GameObject>();
    private List<GameObject> m_numList = new List<GameObject>();
    /// <summary>
    /// Paired with m_lineEndPos below; Update hands both lists to drawBundleLines on every
    /// unblocked frame while m_isDrawLine is true.
    /// </summary>
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    private List<GameObject> m_lineEndPos = new List<GameObject>();

    /// <summary>
    /// Index of the current test, set to 0 in Start before the section UI is built; the per-test
    /// count arrays hold entries 0 to m_maxTest - 1.
    /// </summary>
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Per-test block counts, one entry per test, sized by m_maxTest and filled in
	/// InitGameVariables with values from 1 to 9.
	/// </summary>
	private int[] m_brownBarNum;
	private int[] m_brownSquareNum;
    private int[] m_brownThousandSquareNum;
    /// <summary>
    /// Number of tests; it sizes the three count arrays when InitGameVariables runs, so changing it
    /// after that call would not resize them.
    /// </summary>
    private int m_maxTest = 7;
	/// <summary>
	/// Block sizes taken in InitGameVariables from the choice prefabs' renderer bounds, each
	/// reduced by a fixed margin.
	/// </summary>
	private float m_squareWidth;
	private float m_barHeight;
	private float m_barWidth;
    private int m_index;    //  记录生成的是第几个
    private int m_numIndex; //  记录新建的是数字的位数
    private int m_onesDigit;
    private int m_tensDigit;
    /// <summary>
    /// Picks Update's branch: true redraws the lines every frame, false removes the VectorCanvas
    /// object.
    /// </summary>
    private bool m_isDrawLine;
    private bool m_controlRodo;
    private List<VectorLine> ListLines = new List<VectorLine>();
    private VectorLine line;
    /// <summary>
    /// Two-point endpoint buffer; both ends sit at the origin until they are set.
    /// </summary>
    private Vector2[] linePoints = { Vector2.zero, Vector2.zero };

    private void Start()
    {
        // Common UI is built first, before any asset is loaded; the section UI comes last, after
        // the counts exist and m_currentTest has been reset.
        BuildCommonUI();
        LoadAssetBundle();
        // Must follow LoadAssetBundle, because it writes into the prefabs loaded there;
        // InitGameVariables likewise needs the choice prefabs to be present.
        LoadFont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

	/// <summary>
	/// Each template is fetched by name from the inherited p_assetBundle. AssetBundle.LoadAsset
	/// returns null for a name the bundle lacks, and that null then throws in LoadFont or
	/// InitGameVariables for any prefab they touch.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		// The background is loaded as a Sprite, unlike the other templates, which are GameObject
		// prefabs.
		m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section1");
		m_rightBalloonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_RightBalloon");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
		m_sepLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_SepLine");
		m_plusPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Plus");
		m_brownBarPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_BrownBar");
		m_brownSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_BrownSquare");
		m_choiceBarPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceBar");
		m_choiceSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceSquare");
		m_yellowBarPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_YellowBar");
		m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_YellowSquare");
		m_zeroButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ZeroButton");
		m_showNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ShowNum");
		m_choiceNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceNum");
		m_tenAndOnePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_TenAndOne");
		m_addNumPrefab = p_assetBundle.LoadAsset<GameObject>("AddNum");
		m_showPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_Show");
        m_thousandBrownSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ThousandBrownSquare");
        m_thousandYellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ThousandYellowSquare");
        m_choiceThousandSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceThousandSquare");
        m_squarePosPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_YellowSquarePos");
		m_barPosPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_YellowBarPos");
		m_errorBarPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ErrorBar");

	}

    /// <summary>
    /// Puts the default Chinese font from ResourceManager on every listed TextMesh. The font's
    /// material goes on the matching MeshRenderer, since a TextMesh draws its glyphs with the
    /// renderer's material. The prefabs themselves are changed, so copies instantiated from them
    /// afterwards already carry the font.
    /// </summary>
    protected void LoadFont()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
        
		// Transform.Find returns null for a path that does not exist, so a renamed or moved child
		// makes the GetComponent call on that line throw.
		m_yellowSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().font = font;
		m_yellowSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<MeshRenderer>().material = font.material;

		m_brownBarPrefab.transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().font = font;
		m_brownBarPrefab.transform.Find("ShowNumBg/Num").GetComponent<MeshRenderer>().material = font.material;

		m_brownSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().font = font;
		m_brownSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<MeshRenderer>().material = font.material;

        m_rightBalloonPrefab.transform.Find("ThousandNum").GetComponent<TextMesh>().font = font;
		m_rightBalloonPrefab.transform.Find("ThousandNum").GetComponent<MeshRenderer>().material = font.material;

		m_thousandYellowSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().font = font;
		m_thousandYellowSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<MeshRenderer>().material = font.material;

		// Both Bottom/Num and Top/Num must have at least ten children, indexed 0 to 9, and each
		// child needs its own Num child; fewer children makes GetChild fail.
		for(int i = 0;i < 10; i++)
		{
			m_choiceNumPrefab.transform.Find("Bottom/Num").GetChild(i).Find("Num").GetComponent<TextMesh>().font = font;
			m_choiceNumPrefab.transform.Find("Bottom/Num").GetChild(i).Find("Num").GetComponent<MeshRenderer>().material = font.material;
			m_choiceNumPrefab.transform.Find("Top/Num").GetChild(i).Find("Num").GetComponent<TextMesh>().font = font;
			m_choiceNumPrefab.transform.Find("Top/Num").GetChild(i).Find("Num").GetComponent<MeshRenderer>().material = font.material;
		}

		// The choice-number prefab also has a label and a unit text directly under its root, in
		// addition to the twenty digit labels set above.
		m_choiceNumPrefab.transform.Find("Num").GetComponent<TextMesh>().font = font;
		m_choiceNumPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = font.material;
		m_choiceNumPrefab.transform.Find("ShowUnit").GetComponent<TextMesh>().font = font;
		m_choiceNumPrefab.transform.Find("ShowUnit").GetComponent<MeshRenderer>().material = font.material;

		m_yellowBarPrefab.transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().font = font;
		m_yellowBarPrefab.transform.Find("ShowNumBg/Num").GetComponent<MeshRenderer>().material = font.material;

        m_thousandBrownSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<TextMesh>().font = font;
        m_thousandBrownSquarePrefab.transform.Find("ShowNumBg/Num").GetComponent<MeshRenderer>().material = font.material;

        // Each place label and the unit text nested under it are separate TextMesh objects, so
        // both need the font.
        m_showPrefab.transform.Find("HundredNum").GetComponent<TextMesh>().font = font;
		m_showPrefab.transform.Find("HundredNum").GetComponent<MeshRenderer>().material = font.material;

		m_showPrefab.transform.Find("TenNum").GetComponent<TextMesh>().font = font;
		m_showPrefab.transform.Find("TenNum").GetComponent<MeshRenderer>().material = font.material;

		m_showPrefab.transform.Find("OneNum").GetComponent<TextMesh>().font = font;
		m_showPrefab.transform.Find("OneNum").GetComponent<MeshRenderer>().material = font.material;

		m_showPrefab.transform.Find("HundredNum/Hundred").GetComponent<TextMesh>().font = font;
		m_showPrefab.transform.Find("HundredNum/Hundred").GetComponent<MeshRenderer>().material = font.material;

		m_showPrefab.transform.Find("TenNum/Ten").GetComponent<TextMesh>().font = font;
		m_showPrefab.transform.Find("TenNum/Ten").GetComponent<MeshRenderer>().material = font.material;

		m_showPrefab.transform.Find("OneNum/One").GetComponent<TextMesh>().font = font;
		m_showPrefab.transform.Find("OneNum/One").GetComponent<MeshRenderer>().material = font.material;

		m_tenAndOnePrefab.transform.Find("Ten/Num").GetComponent<TextMesh>().font = font;
		m_tenAndOnePrefab.transform.Find("Ten/Num").GetComponent<MeshRenderer>().material = font.material;

		m_tenAndOnePrefab.transform.Find("One/Num").GetComponent<TextMesh>().font = font;
		m_tenAndOnePrefab.transform.Find("One/Num").GetComponent<MeshRenderer>().material = font.material;

        // The hundreds labels are set like the tens and ones, so all three places share one font.
        m_tenAndOnePrefab.transform.Find("Hundred/Num").GetComponent<TextMesh>().font = font;
        m_tenAndOnePrefab.transform.Find("Hundred/Num").GetComponent<MeshRenderer>().material = font.material;

        m_tenAndOnePrefab.transform.Find("Ten/Ten").GetComponent<TextMesh>().font = font;
		m_tenAndOnePrefab.transform.Find("Ten/Ten").GetComponent<MeshRenderer>().material = font.material;

		m_tenAndOnePrefab.transform.Find("One/One").GetComponent<TextMesh>().font = font;
		m_tenAndOnePrefab.transform.Find("One/One").GetComponent<MeshRenderer>().material = font.material;

        m_tenAndOnePrefab.transform.Find("Hundred/Hundred").GetComponent<TextMesh>().font = font;
        m_tenAndOnePrefab.transform.Find("Hundred/Hundred").GetComponent<MeshRenderer>().material = font.material;

        m_showNumPrefab.transform.Find("HundredNum").GetComponent<TextMesh>().font = font;
        m_showNumPrefab.transform.Find("HundredNum").GetComponent<MeshRenderer>().material = font.material;

        m_showNumPrefab.transform.Find("Hundred").GetComponent<TextMesh>().font = font;
        m_showNumPrefab.transform.Find("Hundred").GetComponent<MeshRenderer>().material = font.material;

        m_showNumPrefab.transform.Find("TenNum").GetComponent<TextMesh>().font = font;
        m_showNumPrefab.transform.Find("TenNum").GetComponent<MeshRenderer>().material = font.material;

        m_showNumPrefab.transform.Find("Ten").GetComponent<TextMesh>().font = font;
        m_showNumPrefab.transform.Find("Ten").GetComponent<MeshRenderer>().material = font.material;

        m_showNumPrefab.transform.Find("OneNum").GetComponent<TextMesh>().font = font;
		m_showNumPrefab.transform.Find("OneNum").GetComponent<MeshRenderer>().material = font.material;

		m_showNumPrefab.transform.Find("One").GetComponent<TextMesh>().font = font;
		m_showNumPrefab.transform.Find("One").GetComponent<MeshRenderer>().material = font.material;

		m_addNumPrefab.transform.Find("Equal").GetComponent<TextMesh>().font = font;
		m_addNumPrefab.transform.Find("Equal").GetComponent<MeshRenderer>().material = font.material;

		m_addNumPrefab.transform.Find("Last").GetComponent<TextMesh>().font = font;
		m_addNumPrefab.transform.Find("Last").GetComponent<MeshRenderer>().material = font.material;

		m_addNumPrefab.transform.Find("Num").GetComponent<TextMesh>().font = font;
		m_addNumPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = font.material;

		m_addNumPrefab.transform.Find("Num/Hundred").GetComponent<TextMesh>().font = font;
		m_addNumPrefab.transform.Find("Num/Hundred").GetComponent<MeshRenderer>().material = font.material;

		m_addNumPrefab.transform.Find("Num/Ten").GetComponent<TextMesh>().font = font;
		m_addNumPrefab.transform.Find("Num/Ten").GetComponent<MeshRenderer>().material = font.material;

		m_addNumPrefab.transform.Find("Num/One").GetComponent<TextMesh>().font = font;
		m_addNumPrefab.transform.Find("Num/One").GetComponent<MeshRenderer>().material = font.material;

		m_addNumPrefab.transform.Find("Num/Hundred/Hundred").GetComponent<TextMesh>().font = font;
		m_addNumPrefab.transform.Find("Num/Hundred/Hundred").GetComponent<MeshRenderer>().material = font.material;

		m_addNumPrefab.transform.Find("Num/Ten/Ten").GetComponent<TextMesh>().font = font;
		m_addNumPrefab.transform.Find("Num/Ten/Ten").GetComponent<MeshRenderer>().material = font.material;

		m_addNumPrefab.transform.Find("Num/One/One").GetComponent<TextMesh>().font = font;
		m_addNumPrefab.transform.Find("Num/One/One").GetComponent<MeshRenderer>().material = font.material;

		m_zeroButtonPrefab.transform.Find("ShowNum/Num").GetComponent<TextMesh>().font = font;
		m_zeroButtonPrefab.transform.Find("ShowNum/Num").GetComponent<MeshRenderer>().material = font.material;

        // The plus sign carries its TextMesh on the prefab root rather than on a child, so no Find
        // is used here.
        m_plusPrefab.GetComponent<TextMesh>().font = font;
        m_plusPrefab.GetComponent<MeshRenderer>().material = font.material;
	}

	/// <summary>
	/// Reads the current level from GameController, derives the block sizes, and rolls the block
	/// counts for all m_maxTest tests.
	/// </summary>
	protected override void InitGameVariables()
	{
        m_currentLevel = GameController.Instance.currentLevel;
		// Each size is the renderer bounds less 0.13; for example, a bounds width of 1.13 gives
		// m_squareWidth = 1.0. m_barHeight is taken from the choice square's height, not from the
		// bar prefab.
		m_squareWidth = m_choiceSquarePrefab.GetComponent<Renderer>().bounds.size.x - 0.13f;
		m_barHeight = m_choiceSquarePrefab.GetComponent<Renderer>().bounds.size.y - 0.13f;
		m_barWidth = m_choiceBarPrefab.GetComponent<Renderer>().bounds.size.x - 0.13f;
		m_brownBarNum = new int[m_maxTest];
		m_brownSquareNum = new int[m_maxTest];
        m_brownThousandSquareNum = new int[m_maxTest];
        // Random.Range with int arguments excludes its upper bound, so every count is between 1
        // and 9 and never 0. Each test i gets its own set of three counts, for example 4 thousand
        // squares, 7 squares and 2 bars.
        for(int i = 0; i < m_maxTest; i++)
		{
			m_brownBarNum[i] = Random.Range(1,10);
			m_brownSquareNum[i] = Random.Range(1,10);
            m_brownThousandSquareNum[i] = Random.Range(1, 10);
        }
	}

    private void Update()
    {
        // While p_blocked is set, neither branch runs, so lines already on screen are neither
        // redrawn nor removed.
        if (!p_blocked)
        {
            if (m_isDrawLine)
            {
                // Called once per unblocked frame for as long as m_isDrawLine stays true, always
                // with the same two position lists.
                drawBundleLines(m_lineStartPos, m_lineEndPos);
            }
            else
            {
                // GameObject.Find searches active objects by name on each call. Destroy only takes
                // effect at the end of the frame, so the object is removed once drawing has been
                // switched off.
                if (GameObject.Find("VectorCanvas"))
                {
                    Destroy(GameObject.Find("VectorCanvas"));
                }
            }
        }
    }
}
