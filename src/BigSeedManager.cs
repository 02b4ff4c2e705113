/*
 * Runs a grid puzzle section in which a coloured figure on a board of cells (rows and columns 1–9)
 * must be mirrored onto the white target cells by choosing direction moves. InitGameVariables
 * stores every puzzle layout as (column, row) pairs and, for levels 0 and 1, shuffles the test
 * order; BuildSectionUI then lights the cells of the layout chosen by m_currentLevel and
 * m_currentTest and spawns the buttons. Input passes through MouseActions into MouseDown, which
 * either queues move icons on the left panel or starts StartAnimation. StartAnimation asks
 * JudgeAbleToRun about each move, then plays MoveCircleOfTrue or MoveCircleOfFalse and ends in
 * Finish. The board's active ColorCircle and WhiteCircle children are the shared state: each
 * passing move colours its target cells, so the next judgement reads the updated board, and
 * NewTest destroys and rebuilds everything for a test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BigSeedManager : SectionManager
{

    /// <summary>
    /// These names are used in two places. They are child names under ButtonPrefab, and they are
    /// suffixes of the "Sprite…" children of RightPrefab. One random index from 0 to 2 therefore
    /// picks both the button set and the circle sprite for levels 0 and 1.
    /// </summary>
    string[] colorArr = { "Red","Green","Purple"};

    //LeftGO
    private GameObject LeftGo;
    /// <summary>
    /// For levels 0 and 1 this holds one colour's set of direction buttons, cloned from
    /// ButtonPrefab. For later levels it holds the whole ButtonPrefab, whose colour groups contain
    /// the direction buttons. MouseDown tells the two cases apart by the clicked object's parent.
    /// </summary>
    private GameObject buttonGo;

    //RightGO
    private GameObject rightGo;
    private GameObject barGo;
    /// <summary>
    /// Reparented under rightGo before the board rises, on both the passing and the failing path,
    /// so the ground moves up with it.
    /// </summary>
    private GameObject groundGo;
    /// <summary>
    /// Set by JudgeAbleToRun when a computed target falls outside 1–9. It is cleared only in
    /// BuildSectionUI. While set, MoveCircleOfFalse first shrinks the board, and StartAnimation
    /// waits 4 s instead of 3 s to cover that extra second.
    /// </summary>
    private bool isScale = false;

    //数据
    List<GameObject> colorGoList1 = new List<GameObject>();
    /// <summary>
    /// Filled by JudgeAbleToRun with target cells in the same order as the coloured cells in
    /// colorGoList1. MoveCircleOfTrue pairs the two lists by index. A target that is off the grid
    /// or not white is left out of this list, so the pairing only lines up when the move passed.
    /// </summary>
    List<GameObject> whitwGoList1 = new List<GameObject>();
    /// <summary>
    /// Test order for levels 0 and 1, a shuffled permutation of 0–6. For later levels it stays all
    /// zeros and is only read by the level 0 checks.
    /// </summary>
    int[] numArr;

    //测试
    List<GameObject> buttonStateGoList = new List<GameObject>();
    /// <summary>
    /// One computed target per entry of colorGoList1, in the same order, whether or not the target
    /// is valid. MoveCircleOfFalse flies each clone toward its entry here.
    /// </summary>
    List<GameObject> falseCircleList = new List<GameObject>();
    /// <summary>
    /// The white cells (the row/column parents, not the WhiteCircle children) of the current
    /// layout. After every queued move passes, any of these still showing WhiteCircle makes the
    /// test fail.
    /// </summary>
    List<GameObject> originalWhiteCircleList = new List<GameObject>();

    /// <summary>
    /// Index of the current test within the level. Only a correct Finish raises it, so failures and
    /// redo rebuild the same layout.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// Written by StartAnimation and read by Finish to choose between the success and failure
    /// updates.
    /// </summary>
    bool m_currentTestIsCorrect = false;


    //动画
    bool m_duringAnimation;
    /// <summary>
    /// Copied from GameController. Values 0 and 1 use the shuffled single-colour layouts; anything
    /// above 1 uses the red/green layouts.
    /// </summary>
    int m_currentLevel;
    /// <summary>
    /// Denominator for the progress fraction in Finish. It starts at 7 and InitGameVariables raises
    /// it to 8 for levels above 1.
    /// </summary>
    int m_maxTest = 7;


    /// <summary>
    /// Fourteen layouts of coloured cells. Entries 0–6 serve level 0 and entries 7–13 serve level
    /// 1.
    /// </summary>
    List<Vector2[]> colorGoList = new List<Vector2[]>();
    /// <summary>
    /// The first fourteen entries pair with colorGoList by index. Eight more, at indices 14–21,
    /// pair with redGoList and greenGoList for levels above 1.
    /// </summary>
    List<Vector2[]> whiteGoList = new List<Vector2[]>();
    /// <summary>
    /// One entry per test for levels above 1, indexed by m_currentTest directly.
    /// </summary>
    List<Vector2[]> redGoList = new List<Vector2[]>();
    List<Vector2[]> greenGoList = new List<Vector2[]>();
    /// <summary>
    /// Holds a single entry, which BuildSectionUI uses only when m_currentTest is 7.
    /// </summary>
    List<Vector2[]> purpleGoList = new List<Vector2[]>();


    #region 初始化资源
    GameObject LeftPrefab;
    GameObject RightPrefab;
    GameObject ButtonPrefab;
    GameObject BarBgPrefab;
    GameObject GroundPrefab;



    /// <summary>
    /// The object that the last tablet "down" highlighted. A tablet "up" only presses while this is
    /// set, and MouseExit clears it.
    /// </summary>
    GameObject m_isDown;
    #endregion

    private void Start()
    {
        BuildCommonUI();

        // Prefabs must be loaded, and the layouts and numArr built, before BuildSectionUI
        // instantiates the prefabs and reads those lists.
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        // Starting at 0 makes the first build use numArr[0] for levels 0 and 1, or the first
        // red/green entry for later levels.
        m_currentTest = 0;
        BuildSectionUI();
    }

    private void Update()
    {

    }

    /// <summary>
    /// Besides the five prefabs loaded here, RightPrefab later serves as the source of the
    /// "SpriteRed", "SpriteGreen" and "SpritePurple" sprites that tint circles and that
    /// JudgeAbleToRun compares against.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        LeftPrefab = p_assetBundle.LoadAsset<GameObject>("section4_LeftPrefab");
        RightPrefab = p_assetBundle.LoadAsset<GameObject>("section4_RightPrefab1");
        ButtonPrefab = p_assetBundle.LoadAsset<GameObject>("section4_ButtonPrefab");
        BarBgPrefab = p_assetBundle.LoadAsset<GameObject>("section4_BarBg");
        GroundPrefab = p_assetBundle.LoadAsset<GameObject>("section4_Ground");
    }


    protected override void InitGameVariables()
    {
        // Read before any layout is chosen, because the shuffle below and the test count both
        // depend on the level.
        m_currentLevel = GameController.Instance.currentLevel;

        // Each Vector2 is (column, row). BuildSectionUI looks cells up by the path "row/column",
        // built from y then x.
        Vector2[] first_colorVector2 = new Vector2[]{ 
            new Vector2(3f,4f),
            new Vector2(4f,4f),
            new Vector2(4f,5f),
            new Vector2(4f,6f),
            new Vector2(4f,7f) 
        };
        colorGoList.Add(first_colorVector2);
        Vector2[] first_whiteVector2 = new Vector2[]{
            new Vector2(5f,4f),
            new Vector2(5f,5f),
            new Vector2(5f,6f),
            new Vector2(5f,7f),
            new Vector2(6f,4f)
        };
        whiteGoList.Add(first_whiteVector2);
        Vector2[] second_colorVector2 = new Vector2[]{
            new Vector2(3f,5f),
            new Vector2(3f,6f),
            new Vector2(3f,7f),
            new Vector2(4f,5f),
            new Vector2(4f,6f)
        };
        colorGoList.Add(second_colorVector2);
        Vector2[] second_whiteVector2 = new Vector2[]{
			new Vector2(5f,3f),
			new Vector2(5f,4f),
			new Vector2(6f,3f),
			new Vector2(6f,4f),
            new Vector2(7f,3f)
		};
        whiteGoList.Add(second_whiteVector2);
        Vector2[] thrid_colorVector2 = new Vector2[]{
			new Vector2(3f,5f),
			new Vector2(4f,5f),
			new Vector2(5f,5f),
			new Vector2(6f,5f),
			new Vector2(7f,5f),
			new Vector2(4f,6f),
			new Vector2(6f,6f),
			new Vector2(5f,7f)
		};
        colorGoList.Add(thrid_colorVector2);
        Vector2[] thrid_whiteVector2 = new Vector2[]{
			new Vector2(3f,4f),
			new Vector2(4f,4f),
			new Vector2(5f,4f),
			new Vector2(6f,4f),
			new Vector2(7f,4f),
			new Vector2(4f,3f),
			new Vector2(6f,3f),
			new Vector2(5f,2f)
		};
        whiteGoList.Add(thrid_whiteVector2);
        Vector2[] fourth_colorVector2 = new Vector2[]{
			new Vector2(5f,3f),
			new Vector2(5f,4f),
			new Vector2(5f,5f),
			new Vector2(5f,6f),
			new Vector2(6f,7f),
			new Vector2(7f,8f),
		};
        colorGoList.Add(fourth_colorVector2);
        Vector2[] fourth_whiteVector2 = new Vector2[]{
			new Vector2(4f,3f),
			new Vector2(4f,4f),
			new Vector2(4f,5f),
			new Vector2(4f,6f),
			new Vector2(3f,7f),
			new Vector2(2f,8f)
		};
        whiteGoList.Add(fourth_whiteVector2);
        Vector2[] fiveth_colorVector2 = new Vector2[]{
			new Vector2(3f,2f),
			new Vector2(4f,2f),
			new Vector2(5f,2f),
			new Vector2(6f,2f),
			new Vector2(4f,3f),
			new Vector2(7f,3f),
			new Vector2(5f,4f),
			new Vector2(6f,4f),
			new Vector2(7f,4f),
			new Vector2(8f,4f)
		};
        colorGoList.Add(fiveth_colorVector2);
        Vector2[] fiveth_whiteVector2 = new Vector2[]{
			new Vector2(2f,3f),
			new Vector2(2f,4f),
			new Vector2(2f,5f),
			new Vector2(2f,6f),
			new Vector2(3f,4f),
			new Vector2(3f,7f),
			new Vector2(4f,5f),
			new Vector2(4f,6f),
			new Vector2(4f,7f),
			new Vector2(4f,8f)
		};
        whiteGoList.Add(fiveth_whiteVector2);
        Vector2[] sixth_colorVector2 = new Vector2[]{
			new Vector2(2f,3f),
			new Vector2(4f,3f),
			new Vector2(5f,3f),
			new Vector2(6f,3f)
		};
        colorGoList.Add(sixth_colorVector2);
        Vector2[] sixth_whiteVector2 = new Vector2[]{
			new Vector2(7f,8f),
			new Vector2(7f,4f),
			new Vector2(7f,5f),
			new Vector2(7f,6f)
		};
        whiteGoList.Add(sixth_whiteVector2);
        Vector2[] serven_colorVector2 = new Vector2[]{
			new Vector2(5f,6f),
			new Vector2(5f,7f)
		};
        colorGoList.Add(serven_colorVector2);
        Vector2[] serven_whiteVector2 = new Vector2[]{
			new Vector2(3f,5f),
			new Vector2(4f,5f),
			new Vector2(6f,5f),
			new Vector2(7f,5f),
			new Vector2(5f,3f),
			new Vector2(5f,4f)
		};
        whiteGoList.Add(serven_whiteVector2);
        Vector2[] eigth_colorVector2 = new Vector2[]{
			new Vector2(3f,6f),
			new Vector2(4f,5f)
		};
        colorGoList.Add(eigth_colorVector2);
        Vector2[] eigth_whiteVector2 = new Vector2[]{
			new Vector2(2f,5f),
			new Vector2(3f,4f),
			new Vector2(5f,5f),
			new Vector2(6f,4f),
			new Vector2(6f,6f),
			new Vector2(7f,5f)
		};
        whiteGoList.Add(eigth_whiteVector2);
        Vector2[] nineth_colorVector2 = new Vector2[]{
			new Vector2(7f,4f),
			new Vector2(8f,4f)
		};
        colorGoList.Add(nineth_colorVector2);
        Vector2[] nineth_whiteVector2 = new Vector2[]{
			new Vector2(4f,4f),
			new Vector2(3f,4f),
			new Vector2(5f,5f),
			new Vector2(5f,6f),
			new Vector2(6f,6f),
			new Vector2(6f,5f)
		};
        whiteGoList.Add(nineth_whiteVector2);
        Vector2[] tenth_colorVector2 = new Vector2[]{
			new Vector2(2f,7f),
			new Vector2(3f,7f)
		};
        colorGoList.Add(tenth_colorVector2);
        Vector2[] tenth_whiteVector2 = new Vector2[]{
			new Vector2(2f,2f),
			new Vector2(3f,2f),
			new Vector2(4f,3f),
			new Vector2(4f,4f),
			new Vector2(4f,5f),
			new Vector2(4f,6f),
			new Vector2(5f,3f),
			new Vector2(5f,4f),
			new Vector2(5f,5f),
			new Vector2(5f,6f),
			new Vector2(6f,2f),
			new Vector2(6f,7f),
			new Vector2(7f,2f),
			new Vector2(7f,7f)
		};
        whiteGoList.Add(tenth_whiteVector2);
        Vector2[] eleventh_colorVector2 = new Vector2[]{
			new Vector2(3f,4f),
			new Vector2(4f,3f),
            new Vector2(4f,4f)
        };
        colorGoList.Add(eleventh_colorVector2);
        Vector2[] eleventh_whiteVector2 = new Vector2[]{
			new Vector2(3f,5f),
			new Vector2(4f,5f),
			new Vector2(4f,6f),
			new Vector2(5f,3f),
            new Vector2(5f,4f),
            new Vector2(5f,5f),
            new Vector2(5f,6f),
            new Vector2(6f,4f),
            new Vector2(6f,5f)
        };
        whiteGoList.Add(eleventh_whiteVector2);
        Vector2[] twelfth_colorVector2 = new Vector2[]{
			new Vector2(3f,4f),
			new Vector2(3f,3f),
            new Vector2(4f,5f)
        };
        colorGoList.Add(twelfth_colorVector2);
        Vector2[] twelfth_whiteVector2 = new Vector2[]{
			new Vector2(3f,7f),
            new Vector2(3f,8f),
			new Vector2(4f,6f),
			new Vector2(5f,5f),
            new Vector2(5f,6f),
            new Vector2(6f,3f),
            new Vector2(6f,4f),
            new Vector2(6f,7f),
            new Vector2(6f,8f)
        };
        whiteGoList.Add(twelfth_whiteVector2);
        Vector2[] thirteenth_colorVector2 = new Vector2[]{
			new Vector2(3f,4f),
			new Vector2(4f,3f)
        };
        colorGoList.Add(thirteenth_colorVector2);
        Vector2[] thirteenth_whiteVector2 = new Vector2[]{
			new Vector2(2f,3f),
            new Vector2(2f,6f),
            new Vector2(3f,2f),
			new Vector2(3f,5f),
			new Vector2(3f,7f),
            new Vector2(4f,6f),
            new Vector2(5f,3f),
            new Vector2(5f,6f),
            new Vector2(6f,2f),
            new Vector2(6f,4f),
            new Vector2(6f,5f),
            new Vector2(6f,7f),
            new Vector2(7f,3f),
            new Vector2(7f,6f)
        };
        whiteGoList.Add(thirteenth_whiteVector2);
        Vector2[] fourteenth_colorVector2 = new Vector2[]{
			new Vector2(5f,6f),
			new Vector2(6f,5f)
        };
        colorGoList.Add(fourteenth_colorVector2);
        Vector2[] fourteenth_whiteVector2 = new Vector2[]{
			new Vector2(3f,1f),
			new Vector2(3f,4f),
			new Vector2(3f,5f),
			new Vector2(3f,8f),
			new Vector2(4f,2f),
			new Vector2(4f,3f),
			new Vector2(4f,6f),
			new Vector2(4f,7f),
			new Vector2(5f,2f),
			new Vector2(5f,3f),
			new Vector2(5f,7f),
			new Vector2(6f,1f),
			new Vector2(6f,4f),
			new Vector2(6f,8f)
        };
        whiteGoList.Add(fourteenth_whiteVector2);

        // Layouts for levels above 1 come as red, green and white arrays per test. The white
        // arrays are appended to whiteGoList after its fourteen single-colour entries, so test n
        // reads whiteGoList[14 + n].
        Vector2[] red_first = new Vector2[]{
			new Vector2(4f,3f),
			new Vector2(5f,4f)
        };
        Vector2[] green_first = new Vector2[]{
			new Vector2(4f,5f)
        };
        Vector2[] white_first = new Vector2[]{
			new Vector2(4f,4f),
			new Vector2(5f,6f),
			new Vector2(6f,5f),
			new Vector2(6f,6f),
			new Vector2(7f,6f)
        };
        redGoList.Add(red_first);
        greenGoList.Add(green_first);
        whiteGoList.Add(white_first);
        Vector2[] red_second = new Vector2[]{
			new Vector2(5f,4f),
			new Vector2(5f,5f),
			new Vector2(6f,5f)
        };
        Vector2[] green_second = new Vector2[]{
			new Vector2(5f,6f)
        };
        Vector2[] white_second = new Vector2[]{
			new Vector2(3f,5f),
			new Vector2(4f,4f),
			new Vector2(4f,5f),
			new Vector2(4f,6f)
        };
        redGoList.Add(red_second);
        greenGoList.Add(green_second);
        whiteGoList.Add(white_second);
        Vector2[] red_third = new Vector2[]{
			new Vector2(3f,4f),
			new Vector2(4f,5f)
        };
        Vector2[] green_third = new Vector2[]{
			new Vector2(4f,4f),
			new Vector2(5f,4f)
        };
        Vector2[] white_third = new Vector2[]{
			new Vector2(5f,5f),
			new Vector2(6f,4f),
			new Vector2(6f,5f),
			new Vector2(6f,6f)
        };
        redGoList.Add(red_third);
        greenGoList.Add(green_third);
        whiteGoList.Add(white_third);
        Vector2[] red_forth = new Vector2[]{
			new Vector2(5f,4f),
			new Vector2(5f,5f)
        };
        Vector2[] green_forth = new Vector2[]{
			new Vector2(4f,6f),
			new Vector2(5f,6f)
        };
        Vector2[] white_forth = new Vector2[]{
			new Vector2(4f,7f),
			new Vector2(4f,4f),
			new Vector2(4f,5f),
			new Vector2(5f,7f),
			new Vector2(6f,6f),
			new Vector2(6f,7f),
			new Vector2(7f,6f),
			new Vector2(7f,7f)
        };
        redGoList.Add(red_forth);
        greenGoList.Add(green_forth);
        whiteGoList.Add(white_forth);
        Vector2[] red_fiveth = new Vector2[]{
			new Vector2(5f,3f),
			new Vector2(5f,4f)
        };
        Vector2[] green_fiveth = new Vector2[]{
			new Vector2(6f,5f)
        };
        Vector2[] white_fiveth = new Vector2[]{
			new Vector2(3f,5f),
			new Vector2(4f,3f),
			new Vector2(4f,4f),
			new Vector2(4f,5f),
			new Vector2(5f,5f)
        };
        redGoList.Add(red_fiveth);
        greenGoList.Add(green_fiveth);
        whiteGoList.Add(white_fiveth);
        Vector2[] red_sixth = new Vector2[]{
			new Vector2(5f,5f),
			new Vector2(5f,6f)
        };
        Vector2[] green_sixth = new Vector2[]{
			new Vector2(5f,2f),
			new Vector2(5f,3f),
			new Vector2(5f,4f),
			new Vector2(6f,5f),
			new Vector2(7f,5f),
			new Vector2(8f,5f)
        };
        Vector2[] white_sixth = new Vector2[]{
			new Vector2(1f,5f),
			new Vector2(2f,4f),
			new Vector2(2f,5f),
			new Vector2(3f,4f),
			new Vector2(3f,5f),
			new Vector2(4f,2f),
			new Vector2(4f,3f),
			new Vector2(4f,4f),
			new Vector2(4f,5f),
			new Vector2(4f,6f),
			new Vector2(6f,4f),
			new Vector2(7f,4f)
        };
        redGoList.Add(red_sixth);
        greenGoList.Add(green_sixth);
        whiteGoList.Add(white_sixth);
        Vector2[] red_seventh = new Vector2[]{
			new Vector2(4f,4f)
        };
        Vector2[] green_seventh = new Vector2[]{
			new Vector2(5f,2f),
			new Vector2(5f,3f),
			new Vector2(5f,4f),
			new Vector2(6f,4f),
			new Vector2(7f,4f)
        };
        Vector2[] white_seventh = new Vector2[]{
			new Vector2(2f,5f),
			new Vector2(3f,5f),
			new Vector2(4f,3f),
			new Vector2(4f,5f),
			new Vector2(4f,6f),
			new Vector2(4f,7f),
			new Vector2(5f,5f),
			new Vector2(6f,5f)
        };
        redGoList.Add(red_seventh);
        greenGoList.Add(green_seventh);
        whiteGoList.Add(white_seventh);
        Vector2[] red_eighth = new Vector2[]{
			new Vector2(5f,5f),
			new Vector2(5f,6f)
        };
        Vector2[] green_eighth = new Vector2[]{
			new Vector2(7f,3f),
			new Vector2(7f,4f),
			new Vector2(7f,5f),
			new Vector2(7f,6f),
			new Vector2(7f,7f)
        };
        // Declared among the eighth set and stored alone in purpleGoList. BuildSectionUI shows it
        // only on test 7.
        Vector2[] purple_first = new Vector2[]{
			new Vector2(4f,5f)
        };
        Vector2[] white_eighth = new Vector2[]{
			new Vector2(2f,7f),
			new Vector2(3f,4f),
			new Vector2(3f,7f),
			new Vector2(4f,4f),
			new Vector2(4f,6f),
			new Vector2(6f,3f),
			new Vector2(6f,4f),
			new Vector2(6f,5f),
			new Vector2(6f,6f),
			new Vector2(6f,7f)
        };
        redGoList.Add(red_eighth);
        greenGoList.Add(green_eighth);
        purpleGoList.Add(purple_first);
        whiteGoList.Add(white_eighth);

        // Sized while m_maxTest is still 7, before the level check below can raise it.
        numArr = new int[m_maxTest];

        int[] arr = { 0, 1, 2, 3, 4, 5, 6 };


        // Shuffles only for levels 0 and 1. Each pass picks a random slot among the first 7 − i
        // values still unused, records that value, and swaps it to the end of that range so it
        // cannot be picked again. Example: i = 0 and rand = 2 give numArr[0] = 2, and arr becomes
        // {0,1,6,3,4,5,2}.
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                // The integer Range excludes its upper bound, so rand runs from 0 to 6 − i.
                int rand = UnityEngine.Random.Range(0, arr.Length - i);
                numArr[i] = arr[rand];
                int tmp = arr[arr.Length - i - 1];
                arr[arr.Length - i - 1] = arr[rand];
                arr[rand] = tmp;
            }
        }

        if (m_currentLevel > 1)
        {
            // Matches the eight entries in redGoList and greenGoList, one per test for these
            // levels.
            m_maxTest = 8;
        }

    }

    private void InitAllfont()
    {
    }

	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
		
	}

    protected override void BuildSectionUI()
    {
        // The player is reset to its start position on every rebuild, undoing the moves made by
        // StartAnimation or MoveCircleOfFalse.
        p_player.transform.localPosition = new Vector3(-9f, -0.12f, 0f);
        p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 5;

        // Clearing these here is what re-enables input and resets the shrink flag for the next
        // test, since StartAnimation never clears m_duringAnimation itself.
        m_duringAnimation = false;
        isScale = false;

        groundGo = Instantiate<GameObject>(GroundPrefab);

        LeftGo = Instantiate<GameObject>(LeftPrefab);
        barGo = Instantiate<GameObject>(BarBgPrefab);

        // Only the "Right" child is cloned, which leaves RightPrefab as an untouched source of the
        // "Sprite…" children used for tinting.
        rightGo = Instantiate<GameObject>(RightPrefab.transform.Find("Right").gameObject);
        rightGo.transform.position = new Vector3(0.3f, -0.35f, 0f);
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            // Picks the layout index. Level 0 uses the numArr value 0–6 directly and level 1 adds
            // 7. For example, level 1 with numArr[m_currentTest] = 4 reads entry 11 of both lists.
            Vector2[] colorGo = colorGoList[numArr[m_currentTest] + 7 * m_currentLevel];
            Vector2[] whiteGo = whiteGoList[numArr[m_currentTest] + 7 * m_currentLevel];

            for (int i = 0; i < colorGo.Length; i++)
            {

                // The path is "row/column/ColorCircle". A whole-number float such as 4f prints as
                // "4", so it matches the child names.
                rightGo.transform.Find(colorGo[i].y.ToString() + "/" + colorGo[i].x.ToString() + "/ColorCircle").gameObject.SetActive(true);
            }

            for (int i = 0; i < whiteGo.Length; i++)
            {
                rightGo.transform.Find(whiteGo[i].y.ToString() + "/" + whiteGo[i].x.ToString() + "/WhiteCircle").gameObject.SetActive(true);
                // Stores the cell parent rather than its WhiteCircle, so the end-of-test check can
                // look up both of its circles.
                originalWhiteCircleList.Add(rightGo.transform.Find(whiteGo[i].y.ToString() + "/" + whiteGo[i].x.ToString()).gameObject);
            }


            //如果是level1或者level2，按键随机生成
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                // Range(0, 3) yields 0, 1 or 2, one index into colorArr.
                int rdm = UnityEngine.Random.Range(0, 3);

                // Only that colour's child of ButtonPrefab is cloned, so the direction buttons'
                // parent is buttonGo itself.
                buttonGo = Instantiate<GameObject>(ButtonPrefab.transform.Find(colorArr[rdm]).gameObject);
                buttonGo.transform.position = new Vector3(buttonGo.transform.position.x, 0f, 0f);
                // Renaming drops the "(Clone)" suffix that Instantiate adds. MouseDown builds the
                // path "State/" + this name, so the icon template of the same colour must be found
                // under that name.
                buttonGo.transform.name = colorArr[rdm];


                for (int i = 1; i < 10; i++)
                {
                    for (int j = 1; j < 10; j++)
                    {
                        // Every ColorCircle on the board gets the chosen sprite, including
                        // inactive ones, so cells coloured later by MoveCircleOfTrue show the same
                        // colour.
                        rightGo.transform.Find(i.ToString() + "/" + j.ToString() + "/ColorCircle").GetComponent<SpriteRenderer>().sprite
                            = RightPrefab.transform.Find("Sprite" + colorArr[rdm]).GetComponent<SpriteRenderer>().sprite;
                        if (rightGo.transform.Find(i.ToString() + "/" + j.ToString() + "/ColorCircle").gameObject.activeSelf)
                        {
                            colorGoList1.Add(rightGo.transform.Find(i.ToString() + "/" + j.ToString()).gameObject);
                        }
                    }

                }
            }



        }
        else
        {
            // Later levels clone the full ButtonPrefab. "State" holds the icon templates and is
            // hidden, and the Purple group stays hidden except on test 7.
            buttonGo = Instantiate<GameObject>(ButtonPrefab);
            buttonGo.transform.Find("State").gameObject.SetActive(false);
            buttonGo.transform.Find("Purple").gameObject.SetActive(false);

            Vector2[] redGo = redGoList[m_currentTest];
            Vector2[] greenGo = greenGoList[m_currentTest];
            Vector2[] whiteGo = whiteGoList[14 + m_currentTest];

            foreach (Vector2 go in redGo)
            {
                // Red cells are tinted and shown. Untinted cells keep the prefab sprite, so
                // JudgeAbleToRun can separate colours by sprite.
                rightGo.transform.Find(go.y.ToString() + "/" + go.x.ToString() + "/ColorCircle").GetComponent<SpriteRenderer>().sprite
                   = RightPrefab.transform.Find("SpriteRed").GetComponent<SpriteRenderer>().sprite;
                rightGo.transform.Find(go.y.ToString() + "/" + go.x.ToString() + "/ColorCircle").gameObject.SetActive(true);
            }
            foreach (Vector2 go in greenGo)
            {
                rightGo.transform.Find(go.y.ToString() + "/" + go.x.ToString() + "/ColorCircle").GetComponent<SpriteRenderer>().sprite
                   = RightPrefab.transform.Find("SpriteGreen").GetComponent<SpriteRenderer>().sprite;
                rightGo.transform.Find(go.y.ToString() + "/" + go.x.ToString() + "/ColorCircle").gameObject.SetActive(true);
            }

            // White targets are recorded the same way as in the single-colour branch, for the
            // end-of-test check in StartAnimation.
            foreach (Vector2 go in whiteGo)
            {
                rightGo.transform.Find(go.y.ToString() + "/" + go.x.ToString() + "/WhiteCircle").gameObject.SetActive(true);
                originalWhiteCircleList.Add(rightGo.transform.Find(go.y.ToString() + "/" + go.x.ToString()).gameObject);
            }
            // Test 7 adds purple: its button group is revealed and its single cell is tinted and
            // shown.
            if (m_currentTest == 7)
            {
                buttonGo.transform.Find("Purple").gameObject.SetActive(true);
                Vector2[] purpleGo = purpleGoList[0];
                foreach (Vector2 go in purpleGo)
                {
                    rightGo.transform.Find(go.y.ToString() + "/" + go.x.ToString() + "/ColorCircle").GetComponent<SpriteRenderer>().sprite
                       = RightPrefab.transform.Find("SpritePurple").GetComponent<SpriteRenderer>().sprite;
                    rightGo.transform.Find(go.y.ToString() + "/" + go.x.ToString() + "/ColorCircle").gameObject.SetActive(true);
                }
            }
        }

    }

    /// <summary>
    /// Tablet mapping. "down" highlights the sender and records it. "up" presses the sender while
    /// any object is recorded. "exit" removes the highlight only when the sender is the recorded
    /// object.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (eventString == "down")
        {
            MouseEnter(sender);
        }
        if (eventString == "up" && m_isDown)
        {
            MouseDown(sender);
        }
        if (eventString == "exit" && sender == m_isDown)
        {
            MouseExit(sender);
        }
    }

    /// <summary>
    /// Events are dropped during an animation. Otherwise the base handler runs first, and p_blocked
    /// is only checked after it.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;

        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;

		// Redo is handled before the status-bar return below, so it still runs for objects in that
		// bar.
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

        // Objects under the status bar stop here, after the base handler and the redo check have
        // already seen the event.
        if (sender.transform.parent == p_statusBar.transform)
            return;
		

		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
	        // Desktop mapping: "enter" highlights, "down" presses, and any other event removes the
	        // highlight.
	        if (eventString == "enter")
	        {
	            MouseEnter(sender);
	        }

	        else if (eventString == "down")
	        {
	            MouseDown(sender);
	        }
	        else
	        {
	            MouseExit(sender);
	        }
		}

    }

    /// <summary>
    /// Branches on the sender's parent. A LeftGo child starts the run. A direct child of buttonGo
    /// is a single-colour direction button. Anything else is a direction button inside a colour
    /// group, which only exists for levels above 1.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        if (sender.transform.parent == LeftGo.transform)
        {
            // Disabling the collider keeps a second press from starting another run while the
            // first one plays.
            sender.transform.GetComponent<BoxCollider2D>().enabled = false;
            if (m_currentLevel > 1)
            {
                // Only the Green group's buttons are switched off here, so no more green moves can
                // be queued once the run starts.
                foreach (Transform item in buttonGo.transform.Find("Green"))
                {
                    item.GetComponent<BoxCollider2D>().enabled = false;
                }
            }
            StartCoroutine(StartAnimation(sender));

        }
        else
        {
            if (sender.transform.parent == buttonGo.transform)
            {
                // Level 0 tests other than the one whose shuffled value is 6 take a single move.
                // The icon goes to the top slot and the animation starts at once, with the
                // direction button as sender, so its name is the direction that gets judged.
                if (m_currentLevel == 0 && numArr[m_currentTest] != 6)
                {
                    GameObject buttonEgo = Instantiate<GameObject>(
                        ButtonPrefab.transform.Find("State/" + sender.transform.parent.name).gameObject);
                    buttonEgo.transform.position = new Vector3(-4.4f, 4.4f, 0f);
                    buttonEgo.transform.Find(sender.name).gameObject.SetActive(true);
                    buttonEgo.transform.name = sender.name;
                    // Parenting to LeftGo makes the icon go away with LeftGo when NewTest destroys
                    // it.
                    buttonEgo.transform.parent = LeftGo.transform;

                    StartCoroutine(StartAnimation(sender));

                }
                else
                {


                    // At most nine icons are queued, each stacked 1.4 units lower than the last.
                    // Slot 0 sits at y 4.4 and slot 3 at 4.4 − 4.2 = 0.2.
                    if (buttonStateGoList.Count < 9)
                    {
                        GameObject buttonEgo = Instantiate<GameObject>(
                        ButtonPrefab.transform.Find("State/" + sender.transform.parent.name).gameObject);
                        buttonEgo.transform.position = new Vector3(-4.4f, 4.4f - buttonStateGoList.Count * 1.4f, 0f);
                        buttonEgo.transform.Find(sender.name).gameObject.SetActive(true);
                        buttonEgo.transform.name = sender.name;
                        buttonEgo.transform.parent = LeftGo.transform;
                        buttonStateGoList.Add(buttonEgo);
                        // Start appears once two moves are queued, so these tests can only run
                        // with at least two moves.
                        if (buttonStateGoList.Count == 2)
                        {
                            LeftGo.transform.Find("Start").gameObject.SetActive(true);
                        }
                    }
                }


            }
            else
            {
                // The clicked button's colour group is set as a child of buttonGo, and its name is
                // read below as the colour.
                Transform parent = buttonGo.transform;
                sender.transform.parent.parent = parent;

                if (parent)
                    if (buttonStateGoList.Count < 9)
                    {

                        GameObject buttonEgo = Instantiate<GameObject>(
                            ButtonPrefab.transform.Find("State/" + sender.transform.parent.name).gameObject);
                        buttonEgo.transform.position = new Vector3(-4.4f, 4.4f - buttonStateGoList.Count * 1.4f, 0f);
                        buttonEgo.transform.Find(sender.name).gameObject.SetActive(true);
                        // The icon is named "direction&colour", for example "Up&Green".
                        // JudgeAbleToRun, MoveCircleOfTrue and MoveCircleOfFalse split the name on
                        // '&' to get the move and the colour of the cells to move.
                        buttonEgo.transform.name = sender.name + "&" + sender.transform.parent.name;
                        buttonEgo.transform.parent = LeftGo.transform;
                        buttonStateGoList.Add(buttonEgo);
                        if (buttonStateGoList.Count == 2)
                        {
                            LeftGo.transform.Find("Start").gameObject.SetActive(true);
                        }
                    }



            }
        }
        // Every press ends by removing the highlight and clearing m_isDown, so a tablet "up" needs
        // a fresh "down" first.
        MouseExit(sender);
    }

    /// <summary>
    /// LeftGo children show their highlight through an "Enter" child. Other buttons show it through
    /// their own SpriteRenderer.
    /// </summary>
    private void MouseExit(GameObject sender)
    {
        m_isDown = null;
        if (sender.transform.parent == LeftGo.transform)
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }
        else
        {
            sender.transform.GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    private void MouseEnter(GameObject sender)
    {
        m_isDown = sender;
        if (sender.transform.parent == LeftGo.transform)
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
        else
        {
            sender.transform.GetComponent<SpriteRenderer>().enabled = true;
        }
    }







    /// <summary>
    /// Chooses one of three flows: a single immediate move (level 0, except the test with shuffled
    /// value 6), queued moves for levels 0–1, and queued colour-tagged moves for later levels. Each
    /// flow ends in Finish after the animation timings.
    /// </summary>
    IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;
        #region 第一关 第二关
        if (m_currentLevel == 0 && numArr[m_currentTest] != 6)
        {
            // The outcome is stored because Finish reads it to pick the success or failure
            // updates.
            m_currentTestIsCorrect = JudgeAbleToRun(sender.name);
            if (m_currentTestIsCorrect)
            {
                //轨迹动画

                StartCoroutine(MoveCircleOfTrue(sender.name));//执行动画

                // The 1 s wait covers MoveCircleOfTrue's two 0.5 s phases, so the board is
                // recoloured before it rises.
                yield return new WaitForSeconds(1f);//动画执行时间

                groundGo.transform.parent = rightGo.transform;//地面添加到右边

                // Raises the board 0.7 units over 0.5 s. The following 0.5 s wait lets the motion
                // finish before Finish runs.
                iTween.MoveTo(rightGo, iTween.Hash("y", rightGo.transform.position.y + 0.7f, "easeType", "Linear", "time", 0.5f));

                p_player.transform.position = new Vector3(-4.84f, -4.3f, 0f);

                yield return new WaitForSeconds(0.5f);
                Finish();
                //Game个体完成
            }
            else
            {
                StartCoroutine(MoveCircleOfFalse(sender.name));//执行动画
                // MoveCircleOfFalse spends an extra second shrinking the board when isScale is
                // set, hence 4 s instead of 3 s.
                if (isScale)
                {
                    yield return new WaitForSeconds(4f);
                }
                else
                {
                    yield return new WaitForSeconds(3f);//动画执行时间
                }
                Finish();
            }
        }
        else
        #endregion
        {
            #region 第三关 第四关
            if (m_currentLevel < 2)
            {
                m_currentTestIsCorrect = true;
                bool isContinue = true;
                // Queued icons are judged in order against the board as the previous moves left
                // it. The 1.5 s wait outlasts MoveCircleOfTrue's 1 s, so the target cells are
                // already coloured before the next JudgeAbleToRun scans the board.
                for (int i = 0; i < buttonStateGoList.Count; i++)
                {
                    //判断每一个按键
                    isContinue = JudgeAbleToRun(buttonStateGoList[i].name);
                    if (!isContinue)
                    {
                        StartCoroutine(MoveCircleOfFalse(buttonStateGoList[i].name));//执行动画
                        if (isScale)
                        {
                            yield return new WaitForSeconds(4f);
                        }
                        else
                        {
                            yield return new WaitForSeconds(3f);//动画执行时间
                        }
                        // The first failing move stops the run. The remaining icons are never
                        // judged.
                        break;
                    }
                    StartCoroutine(MoveCircleOfTrue(buttonStateGoList[i].name));//执行动画

                    yield return new WaitForSeconds(1.5f);//动画执行时间
                }

                //执行下一个按键
                if (!isContinue)
                {
                    m_currentTestIsCorrect = false;
                    Finish();
                }
                else
                {
                    //判断是否为正确
                    //当显示的图形为完美图形时（无circle）
                    foreach (GameObject go in originalWhiteCircleList)
                    {
                        // Every move passed, but a white cell still shows its WhiteCircle, so part
                        // of the target shape was never covered and the test fails.
                        if (go.transform.Find("WhiteCircle").gameObject.activeSelf)
                        {
                            m_currentTestIsCorrect = false;
                        }
                    }

                    if (m_currentTestIsCorrect)//当显示的图形为完美图形时（无circle）
                    {
                        //轨迹动画

                        groundGo.transform.parent = rightGo.transform;//地面添加到右边

                        iTween.MoveTo(rightGo, iTween.Hash("y", rightGo.transform.position.y + 0.7f, "easeType", "Linear", "time", 0.5f));

                        p_player.transform.position = new Vector3(-4.84f, -4.3f, 0f);

                        yield return new WaitForSeconds(0.5f);
                        Finish();
                        //Game个体完成

                    }
                    else
                    {
                        // Blinks the ColorCircle on each uncovered white cell on and off twice,
                        // 0.2 s per step and 0.8 s in all.
                        foreach (GameObject go in originalWhiteCircleList)
                        {
                            if (go.transform.Find("WhiteCircle").gameObject.activeSelf)
                            {
                                go.transform.Find("ColorCircle").gameObject.SetActive(true);
                            }
                        }
                        yield return new WaitForSeconds(0.2f);//动画执行时间
                        foreach (GameObject go in originalWhiteCircleList)
                        {
                            if (go.transform.Find("WhiteCircle").gameObject.activeSelf)
                            {
                                go.transform.Find("ColorCircle").gameObject.SetActive(false);
                            }
                        }
                        yield return new WaitForSeconds(0.2f);//动画执行时间
                        foreach (GameObject go in originalWhiteCircleList)
                        {
                            if (go.transform.Find("WhiteCircle").gameObject.activeSelf)
                            {
                                go.transform.Find("ColorCircle").gameObject.SetActive(true);
                            }
                        }
                        yield return new WaitForSeconds(0.2f);//动画执行时间
                        foreach (GameObject go in originalWhiteCircleList)
                        {
                            if (go.transform.Find("WhiteCircle").gameObject.activeSelf)
                            {
                                go.transform.Find("ColorCircle").gameObject.SetActive(false);
                            }
                        }
                        yield return new WaitForSeconds(0.2f);//动画执行时间

                        // Moves the player to x −6 and places p_beaconMiddle 0.7 of the player's
                        // rendered width to its right, before Finish reports the failure.
                        p_player.transform.position = new Vector3(-6f, -4.3f, 0f);

                        p_beaconMiddle.transform.position = new Vector3(p_player.transform.position.x + p_player.GetComponent<Renderer>().bounds.size.x * 0.7f, 0f, 0f);
                        Finish();
                        //测试个体失败
                    }

                }

            }
            #endregion
            else
            {

                // Same flow as levels 0–1. Here each icon name carries its colour, and the final
                // warning tints white cells instead of toggling colour circles.
                m_currentTestIsCorrect = true;
                bool isContinue = true;
                for (int i = 0; i < buttonStateGoList.Count; i++)
                {
                    //判断每一个按键
                    isContinue = JudgeAbleToRun(buttonStateGoList[i].name);
                    if (!isContinue)
                    {
                        StartCoroutine(MoveCircleOfFalse(buttonStateGoList[i].name));//执行动画
                        if (isScale)
                        {
                            yield return new WaitForSeconds(4f);
                        }
                        else
                        {
                            yield return new WaitForSeconds(3f);//动画执行时间
                        }
                        break;
                    }
                    StartCoroutine(MoveCircleOfTrue(buttonStateGoList[i].name));//执行动画

                    yield return new WaitForSeconds(1.5f);//动画执行时间
                }

                //执行下一个按键
                if (!isContinue)
                {
                    m_currentTestIsCorrect = false;
                    Finish();
                }
                else
                {
                    //判断是否为正确
                    //当显示的图形为完美图形时（无circle）
                    foreach (GameObject go in originalWhiteCircleList)
                    {
                        if (go.transform.Find("WhiteCircle").gameObject.activeSelf)
                        {
                            m_currentTestIsCorrect = false;
                        }
                    }

                    if (m_currentTestIsCorrect)//当显示的图形为完美图形时（无circle）
                    {
                        //轨迹动画

                        groundGo.transform.parent = rightGo.transform;//地面添加到右边

                        iTween.MoveTo(rightGo, iTween.Hash("y", rightGo.transform.position.y + 0.7f, "easeType", "Linear", "time", 0.5f));

                        p_player.transform.position = new Vector3(-4.84f, -4.3f, 0f);

                        yield return new WaitForSeconds(0.5f);
                        Finish();
                        //Game个体完成

                    }
                    else
                    {
                        foreach (GameObject go in originalWhiteCircleList)
                        {
                            if (go.transform.Find("WhiteCircle").gameObject.activeSelf)
                            {
                                // Tints the uncovered WhiteCircle red, then back to white, twice
                                // at 0.2 s per step.
                                go.transform.Find("WhiteCircle").GetComponent<SpriteRenderer>().color = new Vector4(1f, 0f, 0f, 1f);
                            }
                        }
                        yield return new WaitForSeconds(0.2f);//动画执行时间
                        foreach (GameObject go in originalWhiteCircleList)
                        {
                            if (go.transform.Find("WhiteCircle").gameObject.activeSelf)
                            {
                                go.transform.Find("WhiteCircle").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
                            }
                        }
                        yield return new WaitForSeconds(0.2f);//动画执行时间
                        foreach (GameObject go in originalWhiteCircleList)
                        {
                            if (go.transform.Find("WhiteCircle").gameObject.activeSelf)
                            {
                                go.transform.Find("WhiteCircle").GetComponent<SpriteRenderer>().color = new Vector4(1f, 0f, 0f, 1f);
                            }
                        }
                        yield return new WaitForSeconds(0.2f);//动画执行时间
                        foreach (GameObject go in originalWhiteCircleList)
                        {
                            if (go.transform.Find("WhiteCircle").gameObject.activeSelf)
                            {
                                go.transform.Find("WhiteCircle").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
                            }
                        }
                        yield return new WaitForSeconds(0.2f);//动画执行时间


						p_player.transform.position = new Vector3(-6f, -4.3f, 0f);

                        p_beaconMiddle.transform.position = new Vector3(p_player.transform.position.x + p_player.GetComponent<Renderer>().bounds.size.x * 0.7f, 0f, 0f);
                        Finish();
                        //测试个体失败
                    }

                }
            }
        }


        // The coroutine keeps running 1 s after Finish before it ends.
        yield return new WaitForSeconds(1f);
    }



    /// <summary>
    /// Must run right after a passing JudgeAbleToRun, because it reads the colorGoList1 and
    /// whitwGoList1 that the call filled. The two lists line up one-to-one by index only in that
    /// case.
    /// </summary>
    IEnumerator MoveCircleOfTrue(string senderName)
    {
        string colorName = null;
        if (m_currentLevel > 1)
        {
            string[] names = senderName.Split(new char[] { '&' });
            senderName = names[0];
            colorName = names[1];
        }

        List<GameObject> tempGoList = new List<GameObject>();//中间的小圆点


        //colorGoList1 给出的颜色圆点  whitwGoList1 相反的白色圆点
        for (int i = 0; i < colorGoList1.Count; i++)
        {
            // Flies a clone, so the original coloured cell stays lit. After the move the figure
            // and its mirror image are both coloured.
            GameObject go = Instantiate<GameObject>(colorGoList1[i]);
            go.transform.position = colorGoList1[i].transform.position;
            tempGoList.Add(go);

            iTween.MoveTo(go, iTween.Hash("position", whitwGoList1[i].transform.position, "easeType", "Linear", "time", 1));

            // Up/Down squash the clone's y scale to 0.1 and Left/Right squash x. The diagonals
            // first rotate it ±45° and then squash y, so it flattens across the diagonal.
            if (senderName == "Up" || senderName == "Down")
            {
                iTween.ScaleTo(go, iTween.Hash(

                    "y", 0.1f,
                    "easeType", "Linear", "time", 0.5f));
            }
            else if (senderName == "Left" || senderName == "Right")
            {
                iTween.ScaleTo(go, iTween.Hash(

                    "x", 0.1f,
                    "easeType", "Linear", "time", 0.5f));
            }
            else if (senderName == "Left_Up" || senderName == "Right_Down")
            {
                go.transform.eulerAngles = new Vector3(0f, 0f, 45f);
                iTween.ScaleTo(go, iTween.Hash(

                    "y", 0.1f,
                    "easeType", "Linear", "time", 0.5f));
            }
            else if (senderName == "Right_Up" || senderName == "Left_Down")
            {
                go.transform.eulerAngles = new Vector3(0f, 0f, -45f);
                iTween.ScaleTo(go, iTween.Hash(

                    "y", 0.1f,
                    "easeType", "Linear", "time", 0.5f));
            }

        }

        // After 0.5 s of squashing, scale returns to 1 over the next 0.5 s. Diagonal moves reset
        // both axes.
        yield return new WaitForSeconds(0.5f);
        foreach (GameObject go in tempGoList)//变大消失
        {
            if (senderName == "Up" || senderName == "Down")
            {
                iTween.ScaleTo(go, iTween.Hash(

                    "y", 1,
                    "easeType", "Linear", "time", 0.5f));
            }
            else if (senderName == "Left" || senderName == "Right")
            {
                iTween.ScaleTo(go, iTween.Hash(

                    "x", 1,
                    "easeType", "Linear", "time", 0.5f));
            }
            else if (senderName == "Left_Up" || senderName == "Right_Down")
            {

                iTween.ScaleTo(go, iTween.Hash(

                    "y", 1, "x", 1,
                    "easeType", "Linear", "time", 0.5f));
            }
            else if (senderName == "Right_Up" || senderName == "Left_Down")
            {

                iTween.ScaleTo(go, iTween.Hash(

                    "y", 1, "x", 1,
                    "easeType", "Linear", "time", 0.5f));
            }

        }

        yield return new WaitForSeconds(0.5f);
        // Once the 1 s flight ends, the clones are removed and each target cell switches from
        // WhiteCircle to ColorCircle.
        foreach (GameObject go in tempGoList)//销毁
        {
            Destroy(go);
        }
        //变成颜色为零
        foreach (GameObject go in whitwGoList1)
        {
            go.transform.Find("WhiteCircle").gameObject.SetActive(false);
            go.transform.Find("ColorCircle").gameObject.SetActive(true);
            // For levels above 1 the target takes the moved colour's sprite, since BuildSectionUI
            // only tinted the cells that started coloured.
            if (m_currentLevel > 1)
            {
                go.transform.Find("ColorCircle").GetComponent<SpriteRenderer>().sprite =
                    RightPrefab.transform.Find("Sprite" + colorName).GetComponent<SpriteRenderer>().sprite;
            }
        }
    }




    /// <summary>
    /// Plays a failed move using the lists from the failing JudgeAbleToRun. Clones that land on
    /// valid white targets stay as coloured cells, while the rest blink and fall off the board.
    /// </summary>
    IEnumerator MoveCircleOfFalse(string senderName)
    {
        if (m_currentLevel > 1)
        {
            string[] names = senderName.Split(new char[] { '&' });
            senderName = names[0];
        }

        List<GameObject> tempGoList = new List<GameObject>();//中间的小圆点
        List<GameObject> trueGo = new List<GameObject>();
        List<GameObject> falseGo = new List<GameObject>();

        // When a target lies outside the grid, the board first shrinks to half size over 1 s.
        if (isScale)
        {
            iTween.ScaleTo(rightGo, iTween.Hash(

                "x", 0.5f,
                "y", 0.5f,
                "easeType", "Linear", "time", 1f));
            yield return new WaitForSeconds(1f);
        }
        for (int i = 0; i < colorGoList1.Count; i++)
        {
            GameObject go = Instantiate<GameObject>(colorGoList1[i]);
            go.transform.position = colorGoList1[i].transform.position;
            // With local scale 1 under a possibly shrunken board, each clone matches the board's
            // cell size.
            go.transform.parent = rightGo.transform;
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            go.transform.Find("ColorCircle").GetComponent<SpriteRenderer>().sortingOrder = 4;
            tempGoList.Add(go);

            // A clone whose target is a valid white cell is recorded in trueGo, and that cell in
            // falseGo. Those clones stay behind as coloured cells.
            foreach (GameObject gg in whitwGoList1)
            {
                if (gg == falseCircleList[i])
                {
                    trueGo.Add(go);
                    falseGo.Add(gg);
                }
            }




            // Clones fly toward their computed targets even when the target is invalid.
            iTween.MoveTo(go, iTween.Hash("position", falseCircleList[i].transform.position, "easeType", "Linear", "time", 1));

            if (senderName == "Up" || senderName == "Down")
            {
                iTween.ScaleTo(go, iTween.Hash(

                    "y", 0.1f,
                    "easeType", "Linear", "time", 0.5f));
            }
            else if (senderName == "Left" || senderName == "Right")
            {
                iTween.ScaleTo(go, iTween.Hash(

                    "x", 0.1f,
                    "easeType", "Linear", "time", 0.5f));
            }
            else if (senderName == "Left_Up" || senderName == "Right_Down")
            {
                go.transform.eulerAngles = new Vector3(0f, 0f, 45f);
                iTween.ScaleTo(go, iTween.Hash(

                    "y", 0.1f,
                    "easeType", "Linear", "time", 0.5f));
            }
            else if (senderName == "Right_Up" || senderName == "Left_Down")
            {
                go.transform.eulerAngles = new Vector3(0f, 0f, -45f);
                iTween.ScaleTo(go, iTween.Hash(

                    "y", 0.1f,
                    "easeType", "Linear", "time", 0.5f));
            }

        }
        yield return new WaitForSeconds(0.5f);
        foreach (GameObject go in tempGoList)//变大消失
        {
            if (senderName == "Up" || senderName == "Down")
            {
                iTween.ScaleTo(go, iTween.Hash(

                    "y", 1,
                    "easeType", "Linear", "time", 0.5f));
            }
            else if (senderName == "Left" || senderName == "Right")
            {
                iTween.ScaleTo(go, iTween.Hash(

                    "x", 1,
                    "easeType", "Linear", "time", 0.5f));
            }
            else if (senderName == "Left_Up" || senderName == "Right_Down")
            {

                iTween.ScaleTo(go, iTween.Hash(

                    "y", 1, "x", 1,
                    "easeType", "Linear", "time", 0.5f));
            }
            else if (senderName == "Right_Up" || senderName == "Left_Down")
            {

                iTween.ScaleTo(go, iTween.Hash(

                    "y", 1, "x", 1,
                    "easeType", "Linear", "time", 0.5f));
            }

        }
        yield return new WaitForSeconds(0.5f);
        // White targets that were hit lose their WhiteCircle, and their clones drop out of
        // tempGoList, so only the misses blink and fall.
        foreach (GameObject go in falseGo)
        {
            go.transform.Find("WhiteCircle").gameObject.SetActive(false);
        }
        foreach (GameObject go in trueGo)
        {
            tempGoList.Remove(go);
        }

        // The missed clones fade to half alpha and back twice, 0.2 s per step.
        foreach (GameObject go in tempGoList)//淡入淡出
        {
            iTween.ColorTo(go, iTween.Hash("a", 0.5f, "easeType", "Linear", "time", 0.2f));
        }
        yield return new WaitForSeconds(0.2f);
        foreach (GameObject go in tempGoList)
        {
            iTween.ColorTo(go, iTween.Hash("a", 1f, "easeType", "Linear", "time", 0.2f));
        }
        yield return new WaitForSeconds(0.2f);
        foreach (GameObject go in tempGoList)
        {
            iTween.ColorTo(go, iTween.Hash("a", 0.5f, "easeType", "Linear", "time", 0.2f));
        }
        yield return new WaitForSeconds(0.2f);
        foreach (GameObject go in tempGoList)
        {
            iTween.ColorTo(go, iTween.Hash("a", 1f, "easeType", "Linear", "time", 0.2f));
        }
        yield return new WaitForSeconds(0.2f);
        // x_min starts at 100, so the first miss replaces it. For example, misses at x −1.2 and
        // 0.8 leave −1.2, which later places p_beaconMiddle. If no miss remains, it stays at 100.
        float x_min = 100f;
        foreach (GameObject go in tempGoList)//下落
        {
            if (go.transform.position.x < x_min)
            {
                x_min = go.transform.position.x;
            }
            // Reparenting to LeftGo keeps the falling clones from riding up with the board, and
            // lets NewTest's Destroy(LeftGo) remove them.
            go.transform.parent = LeftGo.transform;
            go.transform.Find("ColorCircle").GetComponent<SpriteRenderer>().sortingOrder = 5;
            iTween.MoveTo(go, iTween.Hash(

                "y", -5.3f,
                "easeType", "Linear", "time", 1f));
        }

        // The board and ground rise and the player moves just as on success, but the beacon goes
        // to the leftmost miss.
        groundGo.transform.parent = rightGo.transform;//地面添加到右边

        iTween.MoveTo(rightGo, iTween.Hash("y", rightGo.transform.position.y + 0.7f, "easeType", "Linear", "time", 0.5f));

        p_player.transform.position = new Vector3(-4.84f, -4.3f, 0f);
        p_beaconMiddle.transform.position = new Vector3(x_min, 0f, 0f);

    }





    #region 关卡判断 根据不同的按键 发出不同的判断方式(SenderName)
    /// <summary>
    /// Returns true only if every chosen coloured cell maps to a target inside 1–9 that shows a
    /// WhiteCircle. An empty set of coloured cells returns true. It also rebuilds colorGoList1,
    /// whitwGoList1 and falseCircleList, and it may set isScale.
    /// </summary>
    bool JudgeAbleToRun(string senderName)
    {
        string colorName = null;


        bool ableToRun = true;
        whitwGoList1 = new List<GameObject>();
        colorGoList1 = new List<GameObject>();
        falseCircleList = new List<GameObject>();

        if (m_currentLevel > 1)
        {
            // Expects the "direction&colour" form that MouseDown builds for these levels. A name
            // without '&' would make names[1] throw.
            string[] names = senderName.Split(new char[] { '&' });
            senderName = names[0];
            colorName = names[1];
        }

        //遍历整个图形界面 找出需要的坐标
        //从右到左，从上到下
        for (int i = 1; i < 10; i++)//从上到下
        {
            for (int j = 1; j < 10; j++)//从右到左
            {
                if (rightGo.transform.Find(i.ToString() + "/" + j.ToString() + "/ColorCircle").gameObject.activeSelf)
                {
                    if (m_currentLevel < 2)
                    {
                        colorGoList1.Add(rightGo.transform.Find(i.ToString() + "/" + j.ToString()).gameObject);
                    }
                    else
                    {
                        // For levels above 1, only cells whose sprite matches the requested
                        // colour's sprite are moved.
                        if (rightGo.transform.Find(i.ToString() + "/" + j.ToString() + "/ColorCircle").GetComponent<SpriteRenderer>().sprite ==
                            RightPrefab.transform.Find("Sprite" + colorName).GetComponent<SpriteRenderer>().sprite)
                        {
                            colorGoList1.Add(rightGo.transform.Find(i.ToString() + "/" + j.ToString()).gameObject);
                        }
                    }
                }



            }
        }


        // Mirrors across the edge past the largest row, sending row r to 2·row + 1 − r with the
        // column unchanged. Cells in rows 4 and 5 give row = 5, so row 5 goes to 6 and row 4 goes
        // to 7.
        if (senderName == "Up")
        {
            int row = 0;
            foreach (GameObject go in colorGoList1)
            {
                if (int.Parse(go.transform.parent.name) > row)
                {
                    row = int.Parse(go.transform.parent.name);
                }
            }


            for (int a = 0; a < colorGoList1.Count; a++)
            {
                int row2 = row + 1 + (row - int.Parse(colorGoList1[a].transform.parent.name));
                int column2 = int.Parse(colorGoList1[a].transform.name);
                if (row2 < 10 && row2 > 0 && column2 < 10 && column2 > 0)
                {
                    if (rightGo.transform.Find(row2.ToString() + "/" + column2.ToString() + "/WhiteCircle").gameObject.activeSelf)
                    {
                        whitwGoList1.Add(rightGo.transform.Find(row2.ToString() + "/" + column2.ToString()).gameObject);//一条线的白色物体
                    }
                    else
                    {
                        ableToRun = false;
                    }
                }
                else
                {
                    // An off-grid target fails the move and sets isScale, but it is still added to
                    // falseCircleList so the failure animation has a target.
                    ableToRun = false;
                    isScale = true;
                }
                falseCircleList.Add(rightGo.transform.Find(row2.ToString() + "/" + column2.ToString()).gameObject);
            }


        }
        else if (senderName == "Down")
        {
            // Mirrors across the edge before the smallest row, sending r to 2·row − 1 − r. Rows 3
            // and 4 give row = 3, so they go to 2 and 1; a row 5 cell would go to 0, which is off
            // the grid.
            int row = 10;
            foreach (GameObject go in colorGoList1)
            {
                if (int.Parse(go.transform.parent.name) < row)
                {
                    row = int.Parse(go.transform.parent.name);
                }
            }
            for (int a = 0; a < colorGoList1.Count; a++)
            {
                int row2 = row - 1 - (int.Parse(colorGoList1[a].transform.parent.name) - row);
                int column2 = int.Parse(colorGoList1[a].transform.name);
                if (row2 < 10 && row2 > 0 && column2 < 10 && column2 > 0)
                {


                    if (rightGo.transform.Find(row2.ToString() + "/" + column2.ToString() + "/WhiteCircle").gameObject.activeSelf)
                    {
                        whitwGoList1.Add(rightGo.transform.Find(row2.ToString() + "/" + column2.ToString()).gameObject);
                    }
                    else
                    {
                        ableToRun = false;
                    }
                }
                else
                {
                    ableToRun = false;
                    isScale = true;
                }
                falseCircleList.Add(rightGo.transform.Find(row2.ToString() + "/" + column2.ToString()).gameObject);
            }
        }
        else if (senderName == "Left")
        {
            // Mirrors across the edge before the smallest column, sending column c to 2·column − 1
            // − c. Columns 3 and 4 go to 2 and 1.
            int column = 10;
            foreach (GameObject go in colorGoList1)
            {
                if (int.Parse(go.transform.name) < column)
                {
                    column = int.Parse(go.transform.name);
                }
            }
            for (int a = 0; a < colorGoList1.Count; a++)
            {
                int row2 = int.Parse(colorGoList1[a].transform.parent.name);
                int column2 = column - 1 - (int.Parse(colorGoList1[a].transform.name) - column);
                if (row2 < 10 && row2 > 0 && column2 < 10 && column2 > 0)
                {

                    if (rightGo.transform.Find(row2.ToString() + "/" + column2.ToString() + "/WhiteCircle").gameObject.activeSelf)
                    {
                        whitwGoList1.Add(rightGo.transform.Find(row2.ToString() + "/" + column2.ToString()).gameObject);
                    }
                    else
                    {
                        ableToRun = false;
                    }
                }
                else
                {
                    ableToRun = false;
                    isScale = true;
                }
                falseCircleList.Add(rightGo.transform.Find(row2.ToString() + "/" + column2.ToString()).gameObject);
            }
        }
        else if (senderName == "Right")
        {
            // Mirrors across the edge past the largest column, sending c to 2·column + 1 − c.
            // Columns 8 and 9 give column = 9, so they go to 11 and 10, both off the grid, which
            // sets isScale.
            int column = 0;
            foreach (GameObject go in colorGoList1)
            {
                if (int.Parse(go.transform.name) > column)
                {
                    column = int.Parse(go.transform.name);
                }
            }
            for (int a = 0; a < colorGoList1.Count; a++)
            {
                int row2 = int.Parse(colorGoList1[a].transform.parent.name);
                int column2 = column + 1 + (column - int.Parse(colorGoList1[a].transform.name));
                if (row2 < 10 && row2 > 0 && column2 < 10 && column2 > 0)
                {
                    if (rightGo.transform.Find(row2.ToString() + "/" + column2.ToString() + "/WhiteCircle").gameObject.activeSelf)
                    {
                        whitwGoList1.Add(rightGo.transform.Find(row2.ToString() + "/" + column2.ToString()).gameObject);
                    }
                    else
                    {
                        ableToRun = false;
                    }
                }
                else
                {
                    ableToRun = false;
                    isScale = true;
                }
                falseCircleList.Add(rightGo.transform.Find(row2.ToString() + "/" + column2.ToString()).gameObject);
            }
        }
        else if (senderName == "Left_Up")
        {
            // pos1 is the first cell found with the smallest column, and pos2 is the first cell
            // found with the largest row, both stored as (column, row).
            Vector2 pos1 = new Vector2(0f, 0f);//列数最小   y是行数 x是列数
            Vector2 pos2 = new Vector2(0f, 0f);//行数最大
            int col = 10;
            foreach (GameObject go in colorGoList1)
            {
                if (int.Parse(go.transform.name) < col)
                {
                    col = int.Parse(go.transform.name);
                    pos1 = new Vector2(
                        int.Parse(go.transform.name), int.Parse(go.transform.parent.name));
                }
            }

            int row = 0;
            foreach (GameObject go in colorGoList1)
            {
                if (int.Parse(go.transform.parent.name) > row)
                {
                    row = int.Parse(go.transform.parent.name);
                    pos2 = new Vector2(
                        int.Parse(go.transform.name), int.Parse(go.transform.parent.name));
                }
            }

            // isExit is true when some cell sits at pos1's column and pos2's row. That corner then
            // becomes the pivot.
            bool isExit = false;
            foreach (GameObject gg in colorGoList1)
            {
                if (int.Parse(gg.transform.name) == pos1.x && int.Parse(gg.transform.parent.name) == pos2.y)
                {
                    isExit = true;
                }
            }
            Vector2 startVec;
            if (isExit)
            {
                startVec = new Vector2(pos1.x, pos2.y);
            }
            else
            {
                // With no cell at that corner, the pivot becomes pos2 or pos1, chosen by comparing
                // their column and row differences.
                if (pos1.x - pos2.x <= pos2.y - pos1.y)
                {
                    startVec = pos2;
                }
                else
                {
                    startVec = pos1;
                }
            }
            for (int a = 0; a < colorGoList1.Count; a++)
            {
                // A column offset from the pivot becomes a row offset and a row offset becomes a
                // column offset, with the result shifted one row up and one column down. For pivot
                // (3,5): cell (3,5) goes to row 6, col 2; (4,5) goes to row 7, col 2; (3,4) goes
                // to row 6, col 1.
                int row2 = (int)startVec.y + 1 + (int.Parse(colorGoList1[a].transform.name) - (int)startVec.x);
                int column2 = (int)startVec.x - 1 + (int.Parse(colorGoList1[a].transform.parent.name) - (int)startVec.y);
                if (row2 < 10 && row2 > 0 && column2 < 10 && column2 > 0)
                {
                    if (rightGo.transform.Find(row2.ToString() + "/" + column2.ToString() + "/WhiteCircle").gameObject.activeSelf)
                    {
                        whitwGoList1.Add(rightGo.transform.Find(row2.ToString() + "/" + column2.ToString()).gameObject);
                    }
                    else
                    {
                        ableToRun = false;
                    }
                }
                else
                {
                    ableToRun = false;
                    isScale = true;
                }
                falseCircleList.Add(rightGo.transform.Find(row2.ToString() + "/" + column2.ToString()).gameObject);
            }
        }
        else if (senderName == "Left_Down")
        {
            // pos1 is the first cell found with the smallest column, and pos2 is the first cell
            // found with the smallest row. The pivot is chosen as in Left_Up.
            Vector2 pos1 = new Vector2(0f, 0f);//列数最小   y是行数 x是列数
            Vector2 pos2 = new Vector2(0f, 0f);//行数最小
            int col = 10;
            foreach (GameObject go in colorGoList1)
            {
                if (int.Parse(go.transform.name) < col)
                {
                    col = int.Parse(go.transform.name);
                    pos1 = new Vector2(
                        int.Parse(go.transform.name), int.Parse(go.transform.parent.name));
                }
            }

            int row = 10;
            foreach (GameObject go in colorGoList1)
            {
                if (int.Parse(go.transform.parent.name) < row)
                {
                    row = int.Parse(go.transform.parent.name);
                    pos2 = new Vector2(
                        int.Parse(go.transform.name), int.Parse(go.transform.parent.name));
                }
            }

            bool isExit = false;
            foreach (GameObject gg in colorGoList1)
            {
                if (int.Parse(gg.transform.name) == pos1.x && int.Parse(gg.transform.parent.name) == pos2.y)
                {
                    isExit = true;
                }
            }
            Vector2 startVec;
            if (isExit)
            {
                startVec = new Vector2(pos1.x, pos2.y);
            }
            else
            {
                if (pos1.x - pos2.x <= pos2.y - pos1.y)
                {
                    startVec = pos2;
                }
                else
                {
                    startVec = pos1;
                }
            }

            for (int a = 0; a < colorGoList1.Count; a++)
            {
                // Offsets swap and reverse, shifted one row and one column down from the pivot.
                // For pivot (3,4): (3,4) goes to row 3, col 2; (4,4) goes to row 2, col 2; (3,5)
                // goes to row 3, col 1.
                int row2 = (int)startVec.y - 1 - (int.Parse(colorGoList1[a].transform.name) - (int)startVec.x);
                int column2 = (int)startVec.x - 1 - (int.Parse(colorGoList1[a].transform.parent.name) - (int)startVec.y);
                if (row2 < 10 && row2 > 0 && column2 < 10 && column2 > 0)
                {
                    if (rightGo.transform.Find(row2.ToString() + "/" + column2.ToString() + "/WhiteCircle").gameObject.activeSelf)
                    {
                        whitwGoList1.Add(rightGo.transform.Find(row2.ToString() + "/" + column2.ToString()).gameObject);
                    }
                    else
                    {
                        ableToRun = false;
                    }
                }
                else
                {
                    ableToRun = false;
                    isScale = true;
                }
                falseCircleList.Add(rightGo.transform.Find(row2.ToString() + "/" + column2.ToString()).gameObject);
            }
        }
        else if (senderName == "Right_Up")
        {
            // pos1 is the first cell found with the largest column, and pos2 is the first cell
            // found with the largest row.
            Vector2 pos1 = new Vector2(0f, 0f);//列数最大   y是行数 x是列数
            Vector2 pos2 = new Vector2(0f, 0f);//行数最大
            int col = 0;
            foreach (GameObject go in colorGoList1)
            {
                if (int.Parse(go.transform.name) > col)
                {
                    col = int.Parse(go.transform.name);
                    pos1 = new Vector2(
                        int.Parse(go.transform.name), int.Parse(go.transform.parent.name));
                }
            }

            int row = 0;
            foreach (GameObject go in colorGoList1)
            {
                if (int.Parse(go.transform.parent.name) > row)
                {
                    row = int.Parse(go.transform.parent.name);
                    pos2 = new Vector2(
                        int.Parse(go.transform.name), int.Parse(go.transform.parent.name));
                }
            }

            bool isExit = false;
            foreach (GameObject gg in colorGoList1)
            {
                if (int.Parse(gg.transform.name) == pos1.x && int.Parse(gg.transform.parent.name) == pos2.y)
                {
                    isExit = true;
                }
            }
            Vector2 startVec;
            if (isExit)
            {
                startVec = new Vector2(pos1.x, pos2.y);
            }
            else
            {
                if (pos1.x - pos2.x <= pos2.y - pos1.y)
                {
                    startVec = pos2;
                }
                else
                {
                    startVec = pos1;
                }
            }

            for (int a = 0; a < colorGoList1.Count; a++)
            {
                // Offsets swap and reverse, shifted one row and one column up from the pivot. For
                // pivot (5,6): (5,6) goes to row 7, col 6; (4,6) goes to row 8, col 6; (5,5) goes
                // to row 7, col 7.
                int row2 = (int)startVec.y + 1 - (int.Parse(colorGoList1[a].transform.name) - (int)startVec.x);
                int column2 = (int)startVec.x + 1 - (int.Parse(colorGoList1[a].transform.parent.name) - (int)startVec.y);
                if (row2 < 10 && row2 > 0 && column2 < 10 && column2 > 0)
                {
                    if (rightGo.transform.Find(row2.ToString() + "/" + column2.ToString() + "/WhiteCircle").gameObject.activeSelf)
                    {
                        whitwGoList1.Add(rightGo.transform.Find(row2.ToString() + "/" + column2.ToString()).gameObject);
                    }
                    else
                    {
                        ableToRun = false;
                    }
                }
                else
                {
                    ableToRun = false;
                    isScale = true;
                }
                falseCircleList.Add(rightGo.transform.Find(row2.ToString() + "/" + column2.ToString()).gameObject);
            }
        }
        else if (senderName == "Right_Down")
        {
            // pos1 is the first cell found with the largest column, and pos2 is the first cell
            // found with the smallest row.
            Vector2 pos1 = new Vector2(0f, 0f);//列数最大   y是行数 x是列数
            Vector2 pos2 = new Vector2(0f, 0f);//行数最小
            int col = 0;
            foreach (GameObject go in colorGoList1)
            {
                if (int.Parse(go.transform.name) > col)
                {
                    col = int.Parse(go.transform.name);
                    pos1 = new Vector2(
                        int.Parse(go.transform.name), int.Parse(go.transform.parent.name));
                }
            }

            int row = 10;
            foreach (GameObject go in colorGoList1)
            {
                if (int.Parse(go.transform.parent.name) < row)
                {
                    row = int.Parse(go.transform.parent.name);
                    pos2 = new Vector2(
                        int.Parse(go.transform.name), int.Parse(go.transform.parent.name));
                }
            }

            bool isExit = false;
            foreach (GameObject gg in colorGoList1)
            {
                if (int.Parse(gg.transform.name) == pos1.x && int.Parse(gg.transform.parent.name) == pos2.y)
                {
                    isExit = true;
                }
            }
            Vector2 startVec;
            if (isExit)
            {
                startVec = new Vector2(pos1.x, pos2.y);
            }
            else
            {
                if (pos1.x - pos2.x <= pos2.y - pos1.y)
                {
                    startVec = pos2;
                }
                else
                {
                    startVec = pos1;
                }
            }

            for (int a = 0; a < colorGoList1.Count; a++)
            {
                // Offsets swap without reversing, shifted one row down and one column up from the
                // pivot. For pivot (5,3): (5,3) goes to row 2, col 6; (4,3) goes to row 1, col 6;
                // (5,4) goes to row 2, col 7.
                int row2 = (int)startVec.y - 1 + (int.Parse(colorGoList1[a].transform.name) - (int)startVec.x);
                int column2 = (int)startVec.x + 1 + (int.Parse(colorGoList1[a].transform.parent.name) - (int)startVec.y);
                if (row2 < 10 && row2 > 0 && column2 < 10 && column2 > 0)
                {
                    if (rightGo.transform.Find(row2.ToString() + "/" + column2.ToString() + "/WhiteCircle").gameObject.activeSelf)
                    {
                        whitwGoList1.Add(rightGo.transform.Find(row2.ToString() + "/" + column2.ToString()).gameObject);
                    }
                    else
                    {
                        ableToRun = false;
                    }
                }
                else
                {
                    ableToRun = false;
                    isScale = true;
                }
                falseCircleList.Add(rightGo.transform.Find(row2.ToString() + "/" + column2.ToString()).gameObject);
            }
        }

        return ableToRun;
    }
    #endregion



    /// <summary>
    /// On success it advances the test and reports progress as a fraction. A third success gives
    /// 3/7 ≈ 0.43 at levels 0–1 and 3/8 = 0.375 above. On failure m_currentTest is unchanged, so a
    /// rebuild shows the same layout.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float percent = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percent);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();

        }
    }

    /// <summary>
    /// Waits 1 s, then calls OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    /// <summary>
    /// Passes straight to the base class's version.
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Destroying these roots also removes their children: queued icons and fallen clones under
    /// LeftGo, and landed clones and the ground under rightGo. numArr is not reshuffled, so the
    /// level keeps its test order, and the rebuild shows the test at m_currentTest.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(groundGo);
        Destroy(LeftGo);
        Destroy(buttonGo);
        Destroy(rightGo);
        Destroy(barGo);
        m_isDown = null;
        colorGoList1 = new List<GameObject>();
        whitwGoList1 = new List<GameObject>();
        buttonStateGoList = new List<GameObject>();
        falseCircleList = new List<GameObject>();
        originalWhiteCircleList = new List<GameObject>();

        BuildSectionUI();

    }

    /// <summary>
    /// Rebuilds the current test without advancing it, and is ignored while an animation is
    /// running.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (m_duringAnimation)
            return;

		ChangeiOSConfirmButton(false);

        m_currentTestIsCorrect = false;
        NewTest();

    }


    void InitBarrier()
    {

    }


}
