/*
 * Runs one pie-chart exercise section. Each of seven tests draws random counts for four picture
 * categories and splits a circle into as many equal slices as there are pictures in total. The
 * player fills the circle by choosing a run of slices and then the category that should occupy it.
 * Start loads prefabs and fonts, pre-generates every test's counts, grid spots and card order in
 * InitGameVariables, and then builds the first test; NewTest tears the scene down and rebuilds it
 * from the same per-test arrays indexed by m_currentTest. MouseActions is the single input entry:
 * a slice commit fills m_choiceCircleList and trims m_circleList through ChangeCollider, and a
 * category or card choice leads to one of four animation coroutines, which compare the category's
 * picture count with the chosen run and call Finish. Levels 0 and 1 use scattered pictures, level
 * 2 numbered cards and levels 3 and 4 percentage cards, while m_duringAnimation and m_controlRodo
 * gate input as coroutines run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// This is the script that controls the flow of the pie chart section.
/// </summary>
public class PieChartFillChartManager : SectionManager {    
	// MAIN ----------------------------------------------------------------------------
    GameObject m_circle;
    /// <summary>
    /// Scratch reference reused by every slice-building loop here and in CreateSector; after a loop
    /// it points only at the last slice made, so the lists hold the real references.
    /// </summary>
    GameObject m_drawCircle;
	GameObject m_bg;
    /// <summary>
    /// Scratch reference for the picture or card being built in BuildSectionUI; the category lists
    /// and m_choiceList keep every instance.
    /// </summary>
    GameObject m_choiceObj;
    /// <summary>
    /// ShowNum instance whose children 0 to 3 are alternative fraction labels, one per direction
    /// the selection's end edge can point; the preview activates the one that matches the end angle
    /// and hides the rest.
    /// </summary>
    GameObject m_showNum;
    GameObject m_hideCircle;
    GameObject m_hideLine;
    /// <summary>
    /// Last permanent label created by a slice commit (a copy of a ShowNum Bg) or, in MoveNum, the
    /// flying count; commits also store the label in m_numList.
    /// </summary>
    GameObject m_number;
    /// <summary>
    /// Holder for the level 2 to 4 cards and the copies spawned from them, so that NewTest can
    /// remove them all with one Destroy call.
    /// </summary>
    GameObject m_parent;

	/// <summary>
	/// Clickable slices that are still unassigned, in clockwise order from Radius0. ChangeCollider
	/// removes chosen slices from the front, so index 0 is the next free slice and a hovered index
	/// counts from there.
	/// </summary>
	List<GameObject> m_circleList = new List<GameObject>();
    /// <summary>
    /// Coloured fill slices built in the same order as m_circleList. A category animation uses the
    /// first N entries and, on a correct fill, removes them from the front so that both lists keep
    /// lining up index for index.
    /// </summary>
    List<GameObject> m_hideCircleList = new List<GameObject>();
	/// <summary>
	/// Picture objects per category. Levels 0 and 1 fill these lists in BuildSectionUI; levels 2 to
	/// 4 fill them with copies made from a card in MoveNum or CreateSector. Entry i of a category
	/// list is paired with entry i of m_hideCircleList in the animations.
	/// </summary>
	List<GameObject> m_umbrellaList = new List<GameObject>();
    List<GameObject> m_waterList = new List<GameObject>();
    List<GameObject> m_leafList = new List<GameObject>();
    List<GameObject> m_butterflyList = new List<GameObject>();
    /// <summary>
    /// Slices from the player's last commit, m_circleList entries 0..i at commit time; its Count is
    /// what the category animations compare with the picture count. The Radius0 button commits an
    /// empty list.
    /// </summary>
    List<GameObject> m_choiceCircleList = new List<GameObject>();
    /// <summary>
    /// Inactive helper objects, one per clickable slice, whose Radius2/Point marks a spot along the
    /// slice's middle angle; BuildSectionUI reads them to place each fill slice away from the
    /// circle.
    /// </summary>
    List<GameObject> m_hideLineList = new List<GameObject>();
    /// <summary>
    /// Fraction or percentage labels left on the circle by slice commits; NewTest destroys them
    /// after a failure or redo, while a completed circle takes them along as children.
    /// </summary>
    List<GameObject> m_numList = new List<GameObject>();
    /// <summary>
    /// Cards shown on levels 2 to 4, in the shuffled order from m_randomNum and only for categories
    /// with a nonzero count; card names 0 to 3 choose the category later.
    /// </summary>
    List<GameObject> m_choiceList = new List<GameObject>();
    /// <summary>
    /// Copies spawned from one card, held here until they are moved into their category list.
    /// </summary>
    List<GameObject> m_tempList = new List<GameObject>();
    /// <summary>
    /// Wedge templates built once per test by CreateSector on levels 3 and 4; each copy carries
    /// one, and the animations destroy the used ones and remove them from the front.
    /// </summary>
    List<GameObject> m_tempCircleList = new List<GameObject>();
    /// <summary>
    /// Paired by index with m_lineEndPos: drawBundleLines draws from entry i of this list to entry
    /// i of the other, so both must have the same length.
    /// </summary>
    List<GameObject> m_lineStartPos = new List<GameObject>();
    List<GameObject> m_lineEndPos = new List<GameObject>();

    /// <summary>
    /// Background sprite put on the scene's Background object, distinct from m_bgPrefab, the prefab
    /// that parents the scattered pictures.
    /// </summary>
    Sprite m_BGPrefab;
    GameObject m_circlePrefab;
    GameObject m_drawCirclePrefab;
	GameObject m_bgPrefab;
    GameObject m_choiceObjPrefab;
    GameObject m_showNumPrefab;
    GameObject m_hideCirclePrefab;
    GameObject m_numberPrefab;
	
	int m_currentTest; // keeps track of what test we're on
	int m_maxTest = 7; // maximum number of tests to be performed before section is finished
	bool m_currentTestIsCorrect; // keeps track if the player answered the question correctly.
	/// <summary>
	/// True while a coroutine owns the scene; MouseActions returns at once, ignoring even the
	/// common buttons, until a coroutine clears it.
	/// </summary>
	bool m_duringAnimation;
    int m_currentLevel;
    /// <summary>
    /// When true, clicks on the return, info and gold buttons are dropped and redo is ignored. It
    /// is set when a card is picked or the circle is complete, and cleared after a correct partial
    /// fill and in NewTest.
    /// </summary>
    bool m_controlRodo;

    /// <summary>
    /// Mesh builder, recreated for every slice that is built.
    /// </summary>
    CircleMesh m_circleMesh;
    /// <summary>
    /// Total pictures per test, which is also the number of slices the circle is split into.
    /// </summary>
    int[] m_sum;
    /// <summary>
    /// Per-test counts for each category, all drawn up front so that a redo rebuilds the same test.
    /// </summary>
    int[] m_umbrellaNum;
    int[] m_waterNum;
    int[] m_leafNum;
    int[] m_butterflyNum;

    /// <summary>
    /// The 48 grid spots pictures may occupy; needed only while InitGameVariables picks positions,
    /// and cleared afterwards.
    /// </summary>
    List<Vector3> m_positionList;
    /// <summary>
    /// Per-test list of m_sum distinct grid spots; BuildSectionUI hands them out in the order
    /// umbrella, leaf, water, butterfly.
    /// </summary>
    List<Vector3>[] m_randomPos;
    /// <summary>
    /// Per-test permutation of 0 to 3 that fixes the top-to-bottom order of the cards on levels 2
    /// to 4; the entries stay null on levels 0 and 1.
    /// </summary>
    List<int>[] m_randomNum;

    /// <summary>
    /// Lines drawn in the current frame; drawBundleLines destroys and rebuilds them each frame
    /// while m_isDrawLine holds.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Set by MoveNum while lines join the flying count to its copies; Update draws the lines while
    /// it is true and removes the canvas once it is false.
    /// </summary>
    bool m_isDrawLine;
    VectorLine line;
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero }; 
    /// <summary>
    /// Number of card clicks in the current test; CreateSector builds the wedge templates only when
    /// it equals 1, and NewTest resets it to 0.
    /// </summary>
    int m_clickNum;
    /// <summary>
    /// On tablets, the slice or Radius0 button the player last previewed, which the confirm button
    /// then commits. A non-null value also tells the enter and press handlers to wipe the old
    /// preview before drawing a new one.
    /// </summary>
    GameObject m_iosClick;
    /// <summary>
    /// On tablets, the picture last pressed; a release on a picture commits only while this is set,
    /// and an exit from that picture clears it.
    /// </summary>
    GameObject m_iosObj;
	// Use this for initialization
	void Start () {
		// Order matters: LoadFont edits prefabs that LoadAssetBundle has just loaded,
		// InitGameVariables measures the choice prefab to space the grid, and BuildSectionUI reads
		// the arrays it fills at index m_currentTest, which must be 0 by then.
		BuildCommonUI();
		LoadAssetBundle();
        LoadFont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () {
        // While MoveNum spreads its copies, the connecting lines are rebuilt every frame so that
        // they follow the moving objects.
        if (m_isDrawLine)
        {
            drawBundleLines(m_lineStartPos, m_lineEndPos);
        }
        else
        {
            // Otherwise any VectorCanvas object left from the line drawing is removed; this lookup
            // runs on every frame that no lines are drawn.
            if (GameObject.Find("VectorCanvas"))
            {
                Destroy(GameObject.Find("VectorCanvas"));
            }
        }
	}

	/// <summary>
	/// Load all other prefabs that will be used from the asset bundle
	/// </summary>
	protected override void LoadAssetBundle() {
        // Pulls every sprite and prefab this section instantiates out of p_assetBundle. LoadAsset
        // returns null for a missing name, and the later steps use these fields without checks.
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section3");
        m_circlePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Circle");
        m_drawCirclePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_NullDrawCircle");
        m_bgPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Bg");
        m_choiceObjPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_ChoiceObject");
        m_showNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_ShowNum");
        m_hideCirclePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_HideCircle");
        m_numberPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Num");
	}

    /// <summary>
    /// Gives the four card variants, every text child of the four ShowNum labels and the number
    /// prefab the default Chinese font. Each renderer also gets the font's material, which a
    /// TextMesh needs to show the glyphs. Because the prefabs themselves are edited, every later
    /// Instantiate inherits the font.
    /// </summary>
    protected void LoadFont()
    {
        Font chinese = ResourceManager.Instance.defaultChineseFont;
        // Children 0 to 3 exist on both the choice prefab and the ShowNum prefab: one per category
        // on the first, one per label direction on the second.
        for (int i = 0; i < 4; i++)
        {
            m_choiceObjPrefab.transform.Find(i + "/Num").GetComponent<TextMesh>().font = chinese;
            m_choiceObjPrefab.transform.Find(i + "/Num").GetComponent<MeshRenderer>().material = chinese.material;
            for (int j = 0; j < m_showNumPrefab.transform.Find(i + "/Bg").childCount; j++)
            {
                m_showNumPrefab.transform.Find(i + "/Bg").GetChild(j).GetComponent<TextMesh>().font = chinese;
                m_showNumPrefab.transform.Find(i + "/Bg").GetChild(j).GetComponent<MeshRenderer>().material = chinese.material;
            }
        }
        m_numberPrefab.GetComponent<TextMesh>().font = chinese;
        m_numberPrefab.GetComponent<MeshRenderer>().material = chinese.material;
    }

	/// <summary>
	/// Initialize the variables used by SectionManager and the ones containted here.
	/// </summary>
	protected override void InitGameVariables() {
        // Draws the data for all m_maxTest tests at once. For each test it picks four category
        // counts by rejection sampling under level-specific limits, sums them into m_sum, and
        // draws m_sum distinct grid spots; levels 2 to 4 also draw a card order. Every while loop
        // rerolls all four counts together until the limits hold.
        m_currentLevel = GameController.Instance.currentLevel;
        m_umbrellaNum = new int[m_maxTest];
        m_waterNum = new int[m_maxTest];
        m_leafNum = new int[m_maxTest];
        m_butterflyNum = new int[m_maxTest];
        m_sum = new int[m_maxTest];

        m_positionList = new List<Vector3>();
        m_randomPos = new List<Vector3>[m_maxTest];
        m_randomNum = new List<int>[m_maxTest];
        int index = 0;
        // Builds a grid of 4 columns and 12 rows starting at (-7, 3.95), stepping by the width w
        // of card child 0 plus 0.1 in both directions. For i = 5 the spot is column 1, row 1: (-7
        // + w + 0.1, 3.95 - w - 0.1).
        for (int i = 0; i < 48; i++)
        {
            m_positionList.Add(new Vector3(-7f + i % 4 * (m_choiceObjPrefab.transform.Find(0.ToString()).GetComponent<Renderer>().bounds.size.x + 0.1f), 3.95f - i / 4 * (m_choiceObjPrefab.transform.Find(0.ToString()).GetComponent<Renderer>().bounds.size.x + 0.1f), 0f));
        }

        for (int i = 0; i < m_maxTest; i++)
        {
            m_randomPos[i] = new List<Vector3>();
            // Level 0: each count is 0, 1 or 2, since Random.Range with int arguments excludes the
            // upper bound.
            if (m_currentLevel == 0)
            {
                m_umbrellaNum[i] = UnityEngine.Random.Range(0, 3);
                m_waterNum[i] = UnityEngine.Random.Range(0, 3);
                m_leafNum[i] = UnityEngine.Random.Range(0, 3);
                m_butterflyNum[i] = UnityEngine.Random.Range(0, 3);

                m_sum[i] = m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] + m_butterflyNum[i];
                // Rejects a total outside 1..4 and any draw in which some three counts are all
                // zero, that is, fewer than two categories present. Example: 2,0,0,0 fails because
                // the last three add to 0; umbrella 1, water 0, leaf 1, butterfly 0 passes with a
                // total of 2.
                while(m_sum[i]>4 || m_sum[i] < 1 || m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] == 0 ||
                    m_umbrellaNum[i] + m_waterNum[i] + m_butterflyNum[i] == 0 || 
                    m_butterflyNum[i] + m_waterNum[i] + m_leafNum[i] == 0 || 
                    m_umbrellaNum[i] + m_leafNum[i] + m_butterflyNum[i] == 0)
                {
                    m_umbrellaNum[i] = UnityEngine.Random.Range(0, 3);
                    m_waterNum[i] = UnityEngine.Random.Range(0, 3);
                    m_leafNum[i] = UnityEngine.Random.Range(0, 3);
                    m_butterflyNum[i] = UnityEngine.Random.Range(0, 3);

                    m_sum[i] = m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] + m_butterflyNum[i];
                }
            }
            else if (m_currentLevel == 1)
            {
                // Level 1, tests 0 to 3: the same 0..2 counts as level 0.
                if (i < 4)
                {
                    m_umbrellaNum[i] = UnityEngine.Random.Range(0, 3);
                    m_waterNum[i] = UnityEngine.Random.Range(0, 3);
                    m_leafNum[i] = UnityEngine.Random.Range(0, 3);
                    m_butterflyNum[i] = UnityEngine.Random.Range(0, 3);

                    m_sum[i] = m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] + m_butterflyNum[i];
                    // Rerolls while the total exceeds 4 or fewer than two categories are present;
                    // a total of at least 2 follows from the second rule.
                    while (m_sum[i] > 4 && m_sum[i] > 1 || m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] == 0 ||
                        m_umbrellaNum[i] + m_waterNum[i] + m_butterflyNum[i] == 0 ||
                        m_butterflyNum[i] + m_waterNum[i] + m_leafNum[i] == 0 ||
                        m_umbrellaNum[i] + m_leafNum[i] + m_butterflyNum[i] == 0)
                    {
                        m_umbrellaNum[i] = UnityEngine.Random.Range(0, 3);
                        m_waterNum[i] = UnityEngine.Random.Range(0, 3);
                        m_leafNum[i] = UnityEngine.Random.Range(0, 3);
                        m_butterflyNum[i] = UnityEngine.Random.Range(0, 3);

                        m_sum[i] = m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] + m_butterflyNum[i];
                    }
                }
                else
                {
                    // Level 1, tests 4 to 6: every count is 1 to 3, so all four categories appear
                    // and the total lies between 4 and 12 before filtering.
                    m_umbrellaNum[i] = UnityEngine.Random.Range(1, 4);
                    m_waterNum[i] = UnityEngine.Random.Range(1, 4);
                    m_leafNum[i] = UnityEngine.Random.Range(1, 4);
                    m_butterflyNum[i] = UnityEngine.Random.Range(1, 4);

                    m_sum[i] = m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] + m_butterflyNum[i];
                    // Keeps totals of at most 8 and requires umbrella to differ from leaf, leaf
                    // from water and water from butterfly; pairs that are not compared, such as
                    // umbrella and water, may still match. Example: umbrella 1, leaf 2, water 1,
                    // butterfly 3 gives 7 and passes.
                    while (m_sum[i] > 8 || m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] == 0 ||
                        m_umbrellaNum[i] + m_waterNum[i] + m_butterflyNum[i] == 0 ||
                        m_butterflyNum[i] + m_waterNum[i] + m_leafNum[i] == 0 ||
                        m_umbrellaNum[i] + m_leafNum[i] + m_butterflyNum[i] == 0 ||
                        m_umbrellaNum[i] == m_leafNum[i] || m_leafNum[i] == m_waterNum[i] || m_waterNum[i] == m_butterflyNum[i])
                    {
                        m_umbrellaNum[i] = UnityEngine.Random.Range(1, 4);
                        m_waterNum[i] = UnityEngine.Random.Range(1, 4);
                        m_leafNum[i] = UnityEngine.Random.Range(1, 4);
                        m_butterflyNum[i] = UnityEngine.Random.Range(1, 4);

                        m_sum[i] = m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] + m_butterflyNum[i];
                    }
                }
            }
            else if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
            {
                // Only levels 2 to 4 show cards, so only they get a card-order list.
                m_randomNum[i] = new List<int>();
                if (m_currentLevel == 2)
                {
                    // Level 2: counts 0 to 10, with the total kept between 4 and 20 and at least
                    // two categories present.
                    m_umbrellaNum[i] = UnityEngine.Random.Range(0, 11);
                    m_waterNum[i] = UnityEngine.Random.Range(0, 11);
                    m_leafNum[i] = UnityEngine.Random.Range(0, 11);
                    m_butterflyNum[i] = UnityEngine.Random.Range(0, 11);

                    m_sum[i] = m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] + m_butterflyNum[i];
                    while (m_sum[i] > 20 || m_sum[i] < 4 || m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] == 0 ||
                        m_umbrellaNum[i] + m_waterNum[i] + m_butterflyNum[i] == 0 ||
                        m_butterflyNum[i] + m_waterNum[i] + m_leafNum[i] == 0 ||
                        m_umbrellaNum[i] + m_leafNum[i] + m_butterflyNum[i] == 0)
                    {
                        m_umbrellaNum[i] = UnityEngine.Random.Range(0, 11);
                        m_waterNum[i] = UnityEngine.Random.Range(0, 11);
                        m_leafNum[i] = UnityEngine.Random.Range(0, 11);
                        m_butterflyNum[i] = UnityEngine.Random.Range(0, 11);

                        m_sum[i] = m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] + m_butterflyNum[i];
                    }
                }
                else if (m_currentLevel == 3)
                {
                    // Level 3: counts 0 to 3 with a total of exactly 4, so each slice is 25% and
                    // every percentage shown is a whole number.
                    m_umbrellaNum[i] = UnityEngine.Random.Range(0, 4);
                    m_waterNum[i] = UnityEngine.Random.Range(0, 4);
                    m_leafNum[i] = UnityEngine.Random.Range(0, 4);
                    m_butterflyNum[i] = UnityEngine.Random.Range(0, 4);

                    m_sum[i] = m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] + m_butterflyNum[i];
                    while (m_sum[i] != 4 || m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] == 0 ||
                        m_umbrellaNum[i] + m_waterNum[i] + m_butterflyNum[i] == 0 ||
                        m_butterflyNum[i] + m_waterNum[i] + m_leafNum[i] == 0 ||
                        m_umbrellaNum[i] + m_leafNum[i] + m_butterflyNum[i] == 0)
                    {
                        m_umbrellaNum[i] = UnityEngine.Random.Range(0, 4);
                        m_waterNum[i] = UnityEngine.Random.Range(0, 4);
                        m_leafNum[i] = UnityEngine.Random.Range(0, 4);
                        m_butterflyNum[i] = UnityEngine.Random.Range(0, 4);

                        m_sum[i] = m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] + m_butterflyNum[i];
                    }
                }
                else if (m_currentLevel == 4)
                {
                    // Level 4: counts 0 to 10, with the total between 3 and 10 and at least two
                    // categories present.
                    m_umbrellaNum[i] = UnityEngine.Random.Range(0, 11);
                    m_waterNum[i] = UnityEngine.Random.Range(0, 11);
                    m_leafNum[i] = UnityEngine.Random.Range(0, 11);
                    m_butterflyNum[i] = UnityEngine.Random.Range(0, 11);

                    m_sum[i] = m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] + m_butterflyNum[i];
                    while (m_sum[i] > 10 || m_sum[i] < 3 || m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] == 0 ||
                        m_umbrellaNum[i] + m_waterNum[i] + m_butterflyNum[i] == 0 ||
                        m_butterflyNum[i] + m_waterNum[i] + m_leafNum[i] == 0 ||
                        m_umbrellaNum[i] + m_leafNum[i] + m_butterflyNum[i] == 0)
                    {
                        m_umbrellaNum[i] = UnityEngine.Random.Range(0, 11);
                        m_waterNum[i] = UnityEngine.Random.Range(0, 11);
                        m_leafNum[i] = UnityEngine.Random.Range(0, 11);
                        m_butterflyNum[i] = UnityEngine.Random.Range(0, 11);

                        m_sum[i] = m_umbrellaNum[i] + m_waterNum[i] + m_leafNum[i] + m_butterflyNum[i];
                    }
                }

                // Draws a random permutation of 0..3 by retrying any value already taken; the
                // draws 2, 2, 0, 3, 1 yield [2, 0, 3, 1].
                for (int j = 0; j < 4; j++)
                {
                    index = UnityEngine.Random.Range(0, 4);
                    while (m_randomNum[i].Contains(index))
                    {
                        index = UnityEngine.Random.Range(0, 4);
                    }
                    m_randomNum[i].Add(index);
                }
            }
            // Picks m_sum[i] distinct grid spots by retrying duplicates. The largest total any
            // level allows is 20, below the 48 spots, so free spots remain for every draw.
            for (int j = 0; j < m_sum[i]; j++)
            {
                index = UnityEngine.Random.Range(0, m_positionList.Count);
                while (m_randomPos[i].Contains(m_positionList[index]))
                {
                    index = UnityEngine.Random.Range(0, m_positionList.Count);
                }
                m_randomPos[i].Add(m_positionList[index]);
            }
        }
        // The chosen Vector3 values are structs already stored in m_randomPos, so the grid list
        // can go.
        m_positionList.Clear();
	}

	/// <summary>
	/// Build the UI for this section
	/// </summary>
	protected override void BuildSectionUI() {
        // Builds the scene for test m_currentTest from the pre-drawn arrays: the pictures or
        // cards, a circle of m_sum clickable slices, a matching set of hidden fill slices and the
        // ShowNum labels. The tablet confirm button starts hidden and is shown by a preview.
        ChangeiOSConfirmButton(false);
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        p_player.transform.position = new Vector3(-4.7f, -3.68f, 0f);
        p_beaconLeft.transform.position = new Vector3(-10f, 0f, 0f);

        // All level 0 and 1 pictures become children of this object, so NewTest's single
        // Destroy(m_bg) removes them.
        m_bg = Instantiate(m_bgPrefab);
        m_bg.name = "Bg";
        // Levels 0 and 1 scatter the pictures with their colliders and OnMouseAction disabled;
        // ChangeCollider turns them on only after a slice commit, which forces the slices-first
        // order.
        if (m_currentLevel < 2)
        {
            for (int i = 0; i < m_umbrellaNum[m_currentTest]; i++)
            {
                m_choiceObj = Instantiate(m_choiceObjPrefab.transform.Find(2.ToString()).gameObject);
                m_choiceObj.name = "Umbrella" + i.ToString();
                m_choiceObj.transform.position = m_randomPos[m_currentTest][i];
                m_choiceObj.transform.SetParent(m_bg.transform);
                m_choiceObj.GetComponent<BoxCollider2D>().enabled = false;
                m_choiceObj.GetComponent<OnMouseAction>().enabled = false;
                m_umbrellaList.Add(m_choiceObj);
            }

            for (int i = 0; i < m_leafNum[m_currentTest]; i++)
            {
                m_choiceObj = Instantiate(m_choiceObjPrefab.transform.Find(1.ToString()).gameObject);
                m_choiceObj.name = "Leaf" + i.ToString();
                // Leaf spots start after the umbrella entries in m_randomPos, and water and
                // butterfly continue the same running offset, so no two pictures share a spot.
                // Example: 2 umbrellas, 1 leaf and 1 water use indices 0-1, 2 and 3.
                m_choiceObj.transform.position = m_randomPos[m_currentTest][i + m_umbrellaNum[m_currentTest]];
                m_choiceObj.transform.SetParent(m_bg.transform);
                m_choiceObj.GetComponent<BoxCollider2D>().enabled = false;
                m_choiceObj.GetComponent<OnMouseAction>().enabled = false;
                m_leafList.Add(m_choiceObj);
            }

            for (int i = 0; i < m_waterNum[m_currentTest]; i++)
            {
                m_choiceObj = Instantiate(m_choiceObjPrefab.transform.Find(3.ToString()).gameObject);
                m_choiceObj.name = "Water" + i.ToString();
                m_choiceObj.transform.position = m_randomPos[m_currentTest][i + m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest]];
                m_choiceObj.transform.SetParent(m_bg.transform);
                m_choiceObj.GetComponent<BoxCollider2D>().enabled = false;
                m_choiceObj.GetComponent<OnMouseAction>().enabled = false;
                m_waterList.Add(m_choiceObj);
            }

            for (int i = 0; i < m_butterflyNum[m_currentTest]; i++)
            {
                m_choiceObj = Instantiate(m_choiceObjPrefab.transform.Find(0.ToString()).gameObject);
                m_choiceObj.name = "Butterfly" + i.ToString();
                m_choiceObj.transform.position = m_randomPos[m_currentTest][i + m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest] + m_waterNum[m_currentTest]];
                m_choiceObj.transform.SetParent(m_bg.transform);
                m_choiceObj.GetComponent<BoxCollider2D>().enabled = false;
                m_choiceObj.GetComponent<OnMouseAction>().enabled = false;
                m_butterflyList.Add(m_choiceObj);
            }
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            // Levels 2 to 4 show one card per category with a nonzero count, in the order
            // m_randomNum gives, stacked in a column.
            m_parent = new GameObject("Parent");
            int index = 0;
            for (int i = 0; i < m_randomNum[m_currentTest].Count; i++)
            {
                switch (m_randomNum[m_currentTest][i])
                {
                    case 0:
                        // A zero count yields no card and leaves index unchanged, so the remaining
                        // cards stack without gaps.
                        if (m_butterflyNum[m_currentTest] != 0)
                        {
                            m_choiceObj = Instantiate(m_choiceObjPrefab.transform.Find(0.ToString()).gameObject);
                            m_choiceObj.name = "0";
                            if (m_currentLevel == 2)
                            {
                                // Level 2 shows the raw count on the card.
                                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = m_butterflyNum[m_currentTest].ToString();
                            }
                            else if (m_currentLevel > 2)
                            {
                                m_choiceObj.transform.Find("Num").position = new Vector3(0.7f, 0f, 0f);
                                // Levels 3 and 4 show count/total as a percentage. When the total
                                // divides 1000 the value is printed unformatted, otherwise with
                                // one decimal: 3 of 8 gives 37.5%, and 1 of 3 gives 33.3%.
                                if (1000 % m_sum[m_currentTest] == 0)
                                {
                                    m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = ((float)m_butterflyNum[m_currentTest] / (float)m_sum[m_currentTest] * 100).ToString() + "%";
                                }
                                else
                                {
                                    m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = ((float)m_butterflyNum[m_currentTest] / (float)m_sum[m_currentTest] * 100).ToString("f1") + "%";
                                }
                            }
                            m_choiceObj.transform.SetParent(m_parent.transform);
                            m_choiceObj.GetComponent<BoxCollider2D>().enabled = false;
                            m_choiceObj.GetComponent<OnMouseAction>().enabled = false;
                            // Stacks cards downward from y = 0 at x = -6, each step being the card
                            // height plus 0.5.
                            m_choiceObj.transform.position = new Vector3(-6f, 0 - index * (m_choiceObjPrefab.transform.Find(0.ToString()).GetComponent<Renderer>().bounds.size.y + 0.5f), 0f);
                            m_choiceList.Add(m_choiceObj);
                            index++;
                        }
                        break;

                    case 1:
                        if (m_leafNum[m_currentTest] != 0)
                        {
                            m_choiceObj = Instantiate(m_choiceObjPrefab.transform.Find(1.ToString()).gameObject);
                            m_choiceObj.name = "1";
                            if (m_currentLevel == 2)
                            {
                                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = m_leafNum[m_currentTest].ToString();
                            }
                            else if (m_currentLevel > 2)
                            {
                                m_choiceObj.transform.Find("Num").position = new Vector3(0.7f, 0f, 0f);
                                if (1000 % m_sum[m_currentTest] == 0)
                                {
                                    m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = ((float)m_leafNum[m_currentTest] / (float)m_sum[m_currentTest] * 100).ToString() + "%";
                                }
                                else
                                {
                                    m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = ((float)m_leafNum[m_currentTest] / (float)m_sum[m_currentTest] * 100).ToString("f1") + "%";
                                }
                            }
                            m_choiceObj.transform.SetParent(m_parent.transform);
                            m_choiceObj.GetComponent<BoxCollider2D>().enabled = false;
                            m_choiceObj.GetComponent<OnMouseAction>().enabled = false;
                            m_choiceObj.transform.position = new Vector3(-6f, 0 - index * (m_choiceObjPrefab.transform.Find(0.ToString()).GetComponent<Renderer>().bounds.size.y + 0.5f), 0f);
                            m_choiceList.Add(m_choiceObj);
                            index++;
                        }
                        break;

                    case 2:
                        if (m_umbrellaNum[m_currentTest] != 0)
                        {
                            m_choiceObj = Instantiate(m_choiceObjPrefab.transform.Find(2.ToString()).gameObject);
                            m_choiceObj.name = "2";
                            if (m_currentLevel == 2)
                            {
                                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = m_umbrellaNum[m_currentTest].ToString();
                            }
                            else if (m_currentLevel > 2)
                            {
                                m_choiceObj.transform.Find("Num").position = new Vector3(0.7f, 0f, 0f);
                                if (1000 % m_sum[m_currentTest] == 0)
                                {
                                    m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = ((float)m_umbrellaNum[m_currentTest] / (float)m_sum[m_currentTest] * 100).ToString() + "%";
                                }
                                else
                                {
                                    m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = ((float)m_umbrellaNum[m_currentTest] / (float)m_sum[m_currentTest] * 100).ToString("f1") + "%";
                                }
                            }
                            m_choiceObj.transform.SetParent(m_parent.transform);
                            m_choiceObj.GetComponent<BoxCollider2D>().enabled = false;
                            m_choiceObj.GetComponent<OnMouseAction>().enabled = false;
                            m_choiceObj.transform.position = new Vector3(-6f, 0 - index * (m_choiceObjPrefab.transform.Find(0.ToString()).GetComponent<Renderer>().bounds.size.y + 0.5f), 0f);
                            m_choiceList.Add(m_choiceObj);
                            index++;
                        }                        
                        break;

                    case 3:
                        if (m_waterNum[m_currentTest] != 0)
                        {
                            m_choiceObj = Instantiate(m_choiceObjPrefab.transform.Find(3.ToString()).gameObject);
                            m_choiceObj.name = "3";
                            if (m_currentLevel == 2)
                            {
                                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = m_waterNum[m_currentTest].ToString();
                            }
                            else if (m_currentLevel > 2)
                            {
                                m_choiceObj.transform.Find("Num").position = new Vector3(0.7f, 0f, 0f);
                                if (1000 % m_sum[m_currentTest] == 0)
                                {
                                    m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = ((float)m_waterNum[m_currentTest] / (float)m_sum[m_currentTest] * 100).ToString() + "%";
                                }
                                else
                                {
                                    m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = ((float)m_waterNum[m_currentTest] / (float)m_sum[m_currentTest] * 100).ToString("f1") + "%";
                                }
                            }
                            m_choiceObj.transform.SetParent(m_parent.transform);
                            m_choiceObj.GetComponent<BoxCollider2D>().enabled = false;
                            m_choiceObj.GetComponent<OnMouseAction>().enabled = false;
                            m_choiceObj.transform.position = new Vector3(-6f, 0 - index * (m_choiceObjPrefab.transform.Find(0.ToString()).GetComponent<Renderer>().bounds.size.y + 0.5f), 0f);
                            m_choiceList.Add(m_choiceObj);
                            index++;
                        }
                        break;

                    default:
                        break;
                }
            }
            // Centres the stack vertically by raising the parent by half the distance between the
            // first and last card. With the last card at y = -4 the parent moves to y = 2. The
            // level rules need two nonzero categories, so at least two cards exist here.
            m_parent.transform.position = new Vector3(0f, -(m_choiceList[m_choiceList.Count - 1].transform.position.y - m_choiceList[0].transform.position.y) * 0.5f, 0f);
        }
        // Main circle instance. Its Radius0 child marks the start of the free area, Radius1 the
        // end of the previewed run, Radius2 the middle of that run, and its Point child is where
        // filled slices gather.
        m_circle = Instantiate(m_circlePrefab);
        m_circle.name = "Cicle";
        m_circle.GetComponent<SpriteRenderer>().color = new Vector4(156f / 255f, 236f / 255f, 253f / 255f, 100f / 255f);

        // First pass builds the clickable slices. Each slice spans 360/m_sum degrees, and the last
        // argument steps back one slice per index: with 4 slices, i = 0 gets 360 and i = 3 gets
        // 90.
        for (int i = 0; i < m_sum[m_currentTest]; i++)
        {
            m_circleMesh = new CircleMesh();
            m_drawCircle = Instantiate(m_drawCirclePrefab);
            // The name stores the slice's start angle as text, -(360/m_sum)*i. The fail branches
            // of the animations parse it back and rotate the slice to -name + 90, so slice 1 of 4
            // is named -90 and turns to 180.
            m_drawCircle.name = (-(360f / m_sum[m_currentTest]) * i).ToString();
            m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_circlePrefab.GetComponent<SpriteRenderer>().sprite.texture;
            m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
            m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
            m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
            m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(2.048f, 50, 0, 360f / m_sum[m_currentTest], 90f - (i - m_sum[m_currentTest] + 1) * (360f / m_sum[m_currentTest]));
            m_drawCircle.transform.position = new Vector3(0.03f, 0f, 0f);
            // Only these slices get a MeshCollider and OnMouseAction, so they are the ones whose
            // events reach MouseActions; the second-pass slices stay non-interactive.
            m_drawCircle.AddComponent<MeshCollider>();
            m_drawCircle.AddComponent<OnMouseAction>();
            // Starts fully transparent; a preview raises the alpha to 255 for slices 0..i.
            m_drawCircle.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 0));
            m_drawCircle.transform.SetParent(m_circle.transform);
            m_drawCircle.transform.localPosition = new Vector3(0.03f, 0f, 0f);
            m_circleList.Add(m_drawCircle);

            // A second, inactive circle-prefab instance parented to the slice; only its
            // Radius2/Point is read, as a marker on the slice's middle angle.
            m_hideLine = Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            m_hideLine.SetActive(false);
            // Middle angle of slice i, measured from 90: with 4 slices, slice 0 gets 45 and slice
            // 1 gets -45.
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0f, 0f, -(2 * i + 1) * (360f / (m_sum[m_currentTest] * 2)) + 90f);
            m_hideLine.transform.SetParent(m_drawCircle.transform);
            m_hideLineList.Add(m_hideLine);
        }

        // Second pass builds fill slices with the same geometry but sortingOrder 8, above the
        // clickable ones at 4. It reads m_hideLineList, so it must run after the first pass.
        for (int i = 0; i < m_sum[m_currentTest]; i++)
        {
            m_circleMesh = new CircleMesh();
            m_drawCircle = Instantiate(m_drawCirclePrefab);
            m_drawCircle.name = (-(360f / m_sum[m_currentTest]) * i).ToString();
            m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_circlePrefab.GetComponent<SpriteRenderer>().sprite.texture;
            m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
            m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
            m_drawCircle.GetComponent<Renderer>().sortingOrder = 8;
            m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(2.048f, 50, 0, 360f / m_sum[m_currentTest], 90f - (i - m_sum[m_currentTest] + 1) * (360f / m_sum[m_currentTest]));
            m_drawCircle.transform.position = new Vector3(0.03f, 0f, 0f);
            m_drawCircle.transform.SetParent(m_circle.transform);
            m_hideCircleList.Add(m_drawCircle);

            // Border lines for the fill slice: Radius0 on its start edge, Radius1 on its end edge
            // and Radius2 on its middle. The success animation hides inner edges so that a filled
            // run shows one outline.
            m_hideCircle = Instantiate(m_hideCirclePrefab);
            m_hideCircle.name = "Line";
            m_hideCircle.GetComponent<SpriteRenderer>().enabled = false;
            m_hideCircle.transform.Find("Radius0").localEulerAngles = new Vector3(0f, 0f, -i * (360f / m_sum[m_currentTest]) + 90f);
            m_hideCircle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, -(i + 1) * (360f / m_sum[m_currentTest]) + 90f);
            m_hideCircle.transform.Find("Radius2").localEulerAngles = new Vector3(0f, 0f, -(2 * i + 1) * (360f / (m_sum[m_currentTest] * 2)) + 90);
            m_hideCircle.transform.SetParent(m_drawCircle.transform);
            // Moves the fill slice so that its origin sits on the matching marker, plus 0.03 in x,
            // which pushes it out along its middle angle; the animations later slide it back to
            // the circle's Point. The Line child is then reset to the slice origin.
            m_drawCircle.transform.position = new Vector3(0.03f + m_hideLineList[i].transform.Find("Radius2").Find("Point").position.x, m_hideLineList[i].transform.Find("Radius2").Find("Point").position.y, 0f);
            m_drawCircle.transform.Find("Line").localPosition = Vector3.zero;
            // Fill slices stay hidden until a category animation activates them.
            m_drawCircle.SetActive(false);
        }
        // Fresh ShowNum instance for this test, replacing the one NewTest destroyed.
        m_showNum = Instantiate(m_showNumPrefab);
        m_showNum.name = "ShowNum";
	}

	/// <summary>
	/// Mouse actions send events here from SectionManager in the format of <sender, eventString>
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString) {
		// Order of checks: a running animation blocks everything; with m_controlRodo set, the
		// return, info and gold buttons are swallowed before the base class sees them; the base
		// then handles the common buttons, and if p_blocked is set the section handling below is
		// skipped.
		if (m_duringAnimation) {
			return;
		}
		
		// process clicking on return to levels button
        if (m_controlRodo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }
        
        base.MouseActions(sender, eventString);
		
		// process click on redo button
        if (p_blocked)
        {
            return;
        }

        // Redo acts only on a press and only while m_controlRodo is clear, so it cannot cut into a
        // card pick or a completed circle.
        if (sender == p_redo && eventString == "down" && !m_controlRodo)
        {
            RedoCurrentTest();
        }

        // Slice events. On desktop, enter previews slices 0..i, exit clears the preview and a
        // press commits. On tablets, enter or a press previews and remembers the slice in
        // m_iosClick, and the confirm button commits it.
        for (int i = 0; i < m_circleList.Count; i++)
        {
            if (sender == m_circleList[i] && eventString == "enter")
            {
                // Wipes an earlier tablet preview (highlight, Radius1, labels and the Radius0
                // button backdrop) before drawing the new one.
                if (m_iosClick)
                {
                    for (int j = 0; j < m_circleList.Count; j++)
                    {
                        m_circleList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 0));
                    }
                    m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, 90f);
                    m_showNum.transform.Find("0").gameObject.SetActive(false);
                    m_showNum.transform.Find("1").gameObject.SetActive(false);
                    m_showNum.transform.Find("2").gameObject.SetActive(false);
                    m_showNum.transform.Find("3").gameObject.SetActive(false);
                    m_circle.transform.Find("Radius0/Button/Bg").gameObject.SetActive(false);
                }
                // Highlights the run from the first free slice up to the hovered one, so a
                // selection is always a contiguous run.
                for (int j = 0; j <= i; j++)
                {
                    m_circleList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));
                }

                // Euler z comes back in 0..360; values above 90 are shifted down by 360, so the
                // start angle lies in (-270, 90] and the subtraction below stays continuous. For
                // example, 180 becomes -180 and 350 becomes -10.
                float tempAngle = m_circle.transform.Find("Radius0").localEulerAngles.z;
                if (tempAngle > 90f)
                {
                    tempAngle = tempAngle - 360f;
                }
                // Radius1 goes to the end of the run and Radius2 to its middle. With 4 slices,
                // Radius0 at 90 and i = 1, Radius1 lands at -90 and Radius2 at 0.
                m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, -(i + 1) * (360f / m_sum[m_currentTest]) + tempAngle);
                m_circle.transform.Find("Radius2").localEulerAngles = new Vector3(0f, 0f, -(i + 1) * (360f / (m_sum[m_currentTest] * 2)) + tempAngle);

                // The end angle picks the label variant: strictly between -90 and 90 uses label 1,
                // between -270 and -90 label 2, exactly -90 label 3, and exactly -270 label 0.
                // With 4 slices and Radius0 at 90, i = 0 gives 0 (label 1), i = 1 gives -90 (label
                // 3), i = 2 gives -180 (label 2) and i = 3 gives -270 (label 0).
                float tempRadius = -(i + 1) * (360f / m_sum[m_currentTest]) + tempAngle;
                if (tempRadius > -90 && tempRadius < 90)
                {
                    m_showNum.transform.Find("1").gameObject.SetActive(true);
                    m_showNum.transform.Find("1").Find("Bg").Find("Num0").GetComponent<TextMesh>().text = (i + 1).ToString();
                    m_showNum.transform.Find("1").Find("Bg").Find("Num1").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                    // Levels 3 and 4 hide the numerator and denominator and show their ratio as a
                    // percentage in the Line field, parsed back from the two texts just written; a
                    // run of 2 out of 5 slices gives 40%.
                    if (m_currentLevel > 2)
                    {
                        m_showNum.transform.Find("1").Find("Bg").Find("Num0").gameObject.SetActive(false);
						m_showNum.transform.Find("1").Find("Bg").Find("Num1").gameObject.SetActive(false);
                        if (1000 % m_sum[m_currentTest] == 0)
                        {
                            m_showNum.transform.Find("1").Find("Bg").Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_showNum.transform.Find("1").Find("Bg").Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_showNum.transform.Find("1").Find("Bg").Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString() + "%";
                        }
                        else
                        {
                            m_showNum.transform.Find("1").Find("Bg").Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_showNum.transform.Find("1").Find("Bg").Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_showNum.transform.Find("1").Find("Bg").Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString("f1") + "%";
                        }
                    }
                    // The label is pinned to the Point on Radius1, the end edge of the run.
                    m_showNum.transform.Find("1").position = new Vector3(m_circle.transform.Find("Radius1").Find("Point").position.x, m_circle.transform.Find("Radius1").Find("Point").position.y, 0f);
                }
                else if (tempRadius > -270 && tempRadius < -90)
                {
                    m_showNum.transform.Find("2").gameObject.SetActive(true);
                    m_showNum.transform.Find("2").Find("Bg").Find("Num0").GetComponent<TextMesh>().text = (i + 1).ToString();
                    m_showNum.transform.Find("2").Find("Bg").Find("Num1").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                    if (m_currentLevel > 2)
                    {
                        m_showNum.transform.Find("2").Find("Bg").Find("Num0").gameObject.SetActive(false);
						m_showNum.transform.Find("2").Find("Bg").Find("Num1").gameObject.SetActive(false);
                        if (1000 % m_sum[m_currentTest] == 0)
                        {
                            m_showNum.transform.Find("2").Find("Bg").Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_showNum.transform.Find("2").Find("Bg").Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_showNum.transform.Find("2").Find("Bg").Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString() + "%";
                        }
                        else
                        {
                            m_showNum.transform.Find("2").Find("Bg").Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_showNum.transform.Find("2").Find("Bg").Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_showNum.transform.Find("2").Find("Bg").Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString("f1") + "%";
                        }
                    }
                    m_showNum.transform.Find("2").position = new Vector3(m_circle.transform.Find("Radius1").Find("Point").position.x, m_circle.transform.Find("Radius1").Find("Point").position.y, 0f);
                }
                else if (tempRadius == -90)
                {
                    // Exactly -90 means the run ends pointing straight down from a start at 0, or
                    // any start and run that sum to it.
                    m_showNum.transform.Find("3").gameObject.SetActive(true);
                    m_showNum.transform.Find("3").Find("Bg").Find("Num0").GetComponent<TextMesh>().text = (i + 1).ToString();
                    m_showNum.transform.Find("3").Find("Bg").Find("Num1").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                    if (m_currentLevel > 2)
                    {
                        m_showNum.transform.Find("3").Find("Bg").Find("Num0").gameObject.SetActive(false);
						m_showNum.transform.Find("3").Find("Bg").Find("Num1").gameObject.SetActive(false);
                        if (1000 % m_sum[m_currentTest] == 0)
                        {
                            m_showNum.transform.Find("3").Find("Bg").Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_showNum.transform.Find("3").Find("Bg").Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_showNum.transform.Find("3").Find("Bg").Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString() + "%";
                        }
                        else
                        {
                            m_showNum.transform.Find("3").Find("Bg").Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_showNum.transform.Find("3").Find("Bg").Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_showNum.transform.Find("3").Find("Bg").Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString("f1") + "%";
                        }
                    }
                    m_showNum.transform.Find("3").position = new Vector3(m_circle.transform.Find("Radius1").Find("Point").position.x, m_circle.transform.Find("Radius1").Find("Point").position.y, 0f);
                }
                else if (tempRadius == -270)
                {
                    m_showNum.transform.Find("0").gameObject.SetActive(true);
                    m_showNum.transform.Find("0").Find("Bg").Find("Num0").GetComponent<TextMesh>().text = (i + 1).ToString();
                    m_showNum.transform.Find("0").Find("Bg").Find("Num1").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                    if (m_currentLevel > 2)
                    {
                        m_showNum.transform.Find("0").Find("Bg").Find("Num0").gameObject.SetActive(false);
						m_showNum.transform.Find("0").Find("Bg").Find("Num1").gameObject.SetActive(false);
                        if (1000 % m_sum[m_currentTest] == 0)
                        {
                            m_showNum.transform.Find("0").Find("Bg").Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_showNum.transform.Find("0").Find("Bg").Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_showNum.transform.Find("0").Find("Bg").Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString() + "%";
                        }
                        else
                        {
                            m_showNum.transform.Find("0").Find("Bg").Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_showNum.transform.Find("0").Find("Bg").Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_showNum.transform.Find("0").Find("Bg").Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString("f1") + "%";
                        }
                    }
                    m_showNum.transform.Find("0").position = new Vector3(m_circle.transform.Find("Radius1").Find("Point").position.x, m_circle.transform.Find("Radius1").Find("Point").position.y, 0f);
                }
                // On tablets a preview also shows the confirm button and records the slice for it.
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }
            // Desktop only: leaving a slice removes the highlight of 0..i, resets the end edge and
            // hides every label, whereas a tablet preview stays until it is replaced or confirmed.
            if (sender == m_circleList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                for (int j = 0; j <= i; j++)
                {
                    m_circleList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 0));
                }
                m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, 90f);
                m_showNum.transform.Find("0").gameObject.SetActive(false);
				m_showNum.transform.Find("1").gameObject.SetActive(false);
				m_showNum.transform.Find("2").gameObject.SetActive(false);
				m_showNum.transform.Find("3").gameObject.SetActive(false);
            }

            // Tablet press on a slice draws the same preview as the enter branch above and arms
            // the confirm button.
            if (ResourceManager.Instance.isTablet && sender == m_circleList[i] && eventString == "down")
            {
                if (m_iosClick)
                {
                    for (int j = 0; j < m_circleList.Count; j++)
                    {
                        m_circleList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 0));
                    }
                    m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, 90f);
                    m_showNum.transform.Find("0").gameObject.SetActive(false);
                    m_showNum.transform.Find("1").gameObject.SetActive(false);
                    m_showNum.transform.Find("2").gameObject.SetActive(false);
                    m_showNum.transform.Find("3").gameObject.SetActive(false);
                }
                for (int j = 0; j <= i; j++)
                {
                    m_circleList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));
                }

                float tempAngle = m_circle.transform.Find("Radius0").localEulerAngles.z;
                if (tempAngle > 90f)
                {
                    tempAngle = tempAngle - 360f;
                }
                m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, -(i + 1) * (360f / m_sum[m_currentTest]) + tempAngle);
                m_circle.transform.Find("Radius2").localEulerAngles = new Vector3(0f, 0f, -(i + 1) * (360f / (m_sum[m_currentTest] * 2)) + tempAngle);

                float tempRadius = -(i + 1) * (360f / m_sum[m_currentTest]) + tempAngle;
                if (tempRadius > -90 && tempRadius < 90)
                {
                    m_showNum.transform.Find("1").gameObject.SetActive(true);
                    m_showNum.transform.Find("1").Find("Bg").Find("Num0").GetComponent<TextMesh>().text = (i + 1).ToString();
                    m_showNum.transform.Find("1").Find("Bg").Find("Num1").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                    if (m_currentLevel > 2)
                    {
                        m_showNum.transform.Find("1").Find("Bg").Find("Num0").gameObject.SetActive(false);
						m_showNum.transform.Find("1").Find("Bg").Find("Num1").gameObject.SetActive(false);
                        if (1000 % m_sum[m_currentTest] == 0)
                        {
                            m_showNum.transform.Find("1").Find("Bg").Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_showNum.transform.Find("1").Find("Bg").Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_showNum.transform.Find("1").Find("Bg").Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString() + "%";
                        }
                        else
                        {
                            m_showNum.transform.Find("1").Find("Bg").Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_showNum.transform.Find("1").Find("Bg").Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_showNum.transform.Find("1").Find("Bg").Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString("f1") + "%";
                        }
                    }
                    m_showNum.transform.Find("1").position = new Vector3(m_circle.transform.Find("Radius1").Find("Point").position.x, m_circle.transform.Find("Radius1").Find("Point").position.y, 0f);
                }
                else if (tempRadius > -270 && tempRadius < -90)
                {
                    m_showNum.transform.Find("2").gameObject.SetActive(true);
                    m_showNum.transform.Find("2").Find("Bg").Find("Num0").GetComponent<TextMesh>().text = (i + 1).ToString();
                    m_showNum.transform.Find("2").Find("Bg").Find("Num1").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                    if (m_currentLevel > 2)
                    {
                        m_showNum.transform.Find("2").Find("Bg").Find("Num0").gameObject.SetActive(false);
						m_showNum.transform.Find("2").Find("Bg").Find("Num1").gameObject.SetActive(false);
                        if (1000 % m_sum[m_currentTest] == 0)
                        {
                            m_showNum.transform.Find("2").Find("Bg").Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_showNum.transform.Find("2").Find("Bg").Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_showNum.transform.Find("2").Find("Bg").Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString() + "%";
                        }
                        else
                        {
                            m_showNum.transform.Find("2").Find("Bg").Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_showNum.transform.Find("2").Find("Bg").Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_showNum.transform.Find("2").Find("Bg").Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString("f1") + "%";
                        }
                    }
                    m_showNum.transform.Find("2").position = new Vector3(m_circle.transform.Find("Radius1").Find("Point").position.x, m_circle.transform.Find("Radius1").Find("Point").position.y, 0f);
                }
                else if (tempRadius == -90)
                {
                    m_showNum.transform.Find("3").gameObject.SetActive(true);
                    m_showNum.transform.Find("3").Find("Bg").Find("Num0").GetComponent<TextMesh>().text = (i + 1).ToString();
                    m_showNum.transform.Find("3").Find("Bg").Find("Num1").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                    if (m_currentLevel > 2)
                    {
                        m_showNum.transform.Find("3").Find("Bg").Find("Num0").gameObject.SetActive(false);
						m_showNum.transform.Find("3").Find("Bg").Find("Num1").gameObject.SetActive(false);
                        if (1000 % m_sum[m_currentTest] == 0)
                        {
                            m_showNum.transform.Find("3").Find("Bg").Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_showNum.transform.Find("3").Find("Bg").Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_showNum.transform.Find("3").Find("Bg").Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString() + "%";
                        }
                        else
                        {
                            m_showNum.transform.Find("3").Find("Bg").Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_showNum.transform.Find("3").Find("Bg").Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_showNum.transform.Find("3").Find("Bg").Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString("f1") + "%";
                        }
                    }
                    m_showNum.transform.Find("3").position = new Vector3(m_circle.transform.Find("Radius1").Find("Point").position.x, m_circle.transform.Find("Radius1").Find("Point").position.y, 0f);
                }
                else if (tempRadius == -270)
                {
                    m_showNum.transform.Find("0").gameObject.SetActive(true);
                    m_showNum.transform.Find("0").Find("Bg").Find("Num0").GetComponent<TextMesh>().text = (i + 1).ToString();
                    m_showNum.transform.Find("0").Find("Bg").Find("Num1").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                    if (m_currentLevel > 2)
                    {
                        m_showNum.transform.Find("0").Find("Bg").Find("Num0").gameObject.SetActive(false);
						m_showNum.transform.Find("0").Find("Bg").Find("Num1").gameObject.SetActive(false);
                        if (1000 % m_sum[m_currentTest] == 0)
                        {
                            m_showNum.transform.Find("0").Find("Bg").Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_showNum.transform.Find("0").Find("Bg").Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_showNum.transform.Find("0").Find("Bg").Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString() + "%";
                        }
                        else
                        {
                            m_showNum.transform.Find("0").Find("Bg").Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_showNum.transform.Find("0").Find("Bg").Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_showNum.transform.Find("0").Find("Bg").Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString("f1") + "%";
                        }
                    }
                    m_showNum.transform.Find("0").position = new Vector3(m_circle.transform.Find("Radius1").Find("Point").position.x, m_circle.transform.Find("Radius1").Find("Point").position.y, 0f);
                }
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }
            // Commit: a desktop press on a slice, or the tablet confirm button while m_iosClick
            // holds slice i.
            if ((!ResourceManager.Instance.isTablet && sender == m_circleList[i] && eventString == "down") || (ResourceManager.Instance.isTablet && m_iosClick == m_circleList[i] && eventString == "down" && sender == p_iOSConfirmButton))
            {
                m_duringAnimation = true;
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(false);
                    // Replacing sender with the stored slice keeps the Radius0 button block
                    // further down, which also reacts to the confirm button, from handling the
                    // same press.
                    sender = m_iosClick;
                    m_iosClick = null;
                }
                // Remembers the chosen run; the category animation compares its size with the
                // picture count.
                m_choiceCircleList.Clear();
                for (int j = 0; j <= i; j++)
                {
                    m_choiceCircleList.Add(m_circleList[j]);
                }

                // The Radius0 button is hidden while a run waits for its category; a correct fill
                // shows it again.
                m_circle.transform.Find("Radius0").Find("Button").gameObject.SetActive(false);

                float tempAngle = m_circle.transform.Find("Radius0").localEulerAngles.z;
                if (tempAngle > 90f)
                {
                    tempAngle = tempAngle - 360f;
                }

                float tempRadius = -(i + 1) * (360f / m_sum[m_currentTest]) + tempAngle;
                if (tempRadius > -90 && tempRadius < 90)
                {
                    // Freezes the preview into a permanent label: a copy of the active label's Bg
                    // with its background sprite hidden and dark text, placed at Radius2/Point,
                    // the middle of the run. The copied texts are the ones the preview wrote, so
                    // the preview has to run before the commit.
                    m_number = Instantiate(m_showNum.transform.Find("1").Find("Bg").gameObject);
                    m_showNum.transform.Find("1").gameObject.SetActive(false);
                    m_number.GetComponent<SpriteRenderer>().enabled = false;
                    if (m_currentLevel < 3)
                    {
                        m_number.transform.Find("Num0").GetComponent<TextMesh>().color = Color.black;
                        m_number.transform.Find("Line").GetComponent<TextMesh>().color = Color.black;
                        m_number.transform.Find("Num1").GetComponent<TextMesh>().color = Color.black;
                    }
                    else
                    {
                        // Levels 3 and 4 keep only the percentage, recomputed from the copied Num0
                        // and Num1 texts.
                        m_number.transform.Find("Num0").gameObject.SetActive(false);
						m_number.transform.Find("Num1").gameObject.SetActive(false);
                        m_number.transform.Find("Line").GetComponent<TextMesh>().color = Color.black;
                        if (1000 % m_sum[m_currentTest] == 0)
                        {
                            m_number.transform.Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_number.transform.Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_number.transform.Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString() + "%";
                        }
                        else
                        {
                            m_number.transform.Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_number.transform.Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_number.transform.Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString("f1") + "%";
                        }
                    }

                    m_number.transform.position = new Vector3(m_circle.transform.Find("Radius2").Find("Point").position.x, m_circle.transform.Find("Radius2").Find("Point").position.y, 0f);
                    m_numList.Add(m_number);
                }
                else if (tempRadius > -270 && tempRadius < -90)
                {
                    m_number = Instantiate(m_showNum.transform.Find("2").Find("Bg").gameObject);
                    m_showNum.transform.Find("2").gameObject.SetActive(false);
                    m_number.GetComponent<SpriteRenderer>().enabled = false;
                    if (m_currentLevel < 3)
                    {
                        m_number.transform.Find("Num0").GetComponent<TextMesh>().color = Color.black;
                        m_number.transform.Find("Line").GetComponent<TextMesh>().color = Color.black;
                        m_number.transform.Find("Num1").GetComponent<TextMesh>().color = Color.black;
                    }
                    else
                    {
                        m_number.transform.Find("Num0").gameObject.SetActive(false);
                        m_number.transform.Find("Num1").gameObject.SetActive(false);
                        m_number.transform.Find("Line").GetComponent<TextMesh>().color = Color.black;
                        if (1000 % m_sum[m_currentTest] == 0)
                        {
                            m_number.transform.Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_number.transform.Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_number.transform.Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString() + "%";
                        }
                        else
                        {
                            m_number.transform.Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_number.transform.Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_number.transform.Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString("f1") + "%";
                        }
                    }
                    m_number.transform.position = new Vector3(m_circle.transform.Find("Radius2").Find("Point").position.x, m_circle.transform.Find("Radius2").Find("Point").position.y, 0f);
                    m_numList.Add(m_number);
                }
                else if (tempRadius == -90)
                {
                    m_number = Instantiate(m_showNum.transform.Find("3").Find("Bg").gameObject);
                    m_showNum.transform.Find("3").gameObject.SetActive(false);
                    m_number.GetComponent<SpriteRenderer>().enabled = false;
                    if (m_currentLevel < 3)
                    {
                        m_number.transform.Find("Num0").GetComponent<TextMesh>().color = Color.black;
                        m_number.transform.Find("Line").GetComponent<TextMesh>().color = Color.black;
                        m_number.transform.Find("Num1").GetComponent<TextMesh>().color = Color.black;
                    }
                    else
                    {
                        m_number.transform.Find("Num0").gameObject.SetActive(false);
						m_number.transform.Find("Num1").gameObject.SetActive(false);
                        m_number.transform.Find("Line").GetComponent<TextMesh>().color = Color.black;
                        if (1000 % m_sum[m_currentTest] == 0)
                        {
                            m_number.transform.Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_number.transform.Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_number.transform.Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString() + "%";
                        }
                        else
                        {
                            m_number.transform.Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_number.transform.Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_number.transform.Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString("f1") + "%";
                        }
                    }
                    m_number.transform.position = new Vector3(m_circle.transform.Find("Radius2").Find("Point").position.x, m_circle.transform.Find("Radius2").Find("Point").position.y, 0f);
                    m_numList.Add(m_number);
                }
                else if (tempRadius == -270)
                {
                    m_number = Instantiate(m_showNum.transform.Find("0").Find("Bg").gameObject);
                    m_showNum.transform.Find("0").gameObject.SetActive(false);
                    m_number.GetComponent<SpriteRenderer>().enabled = false;
                    if (m_currentLevel < 3)
                    {
                        m_number.transform.Find("Num0").GetComponent<TextMesh>().color = Color.black;
                        m_number.transform.Find("Line").GetComponent<TextMesh>().color = Color.black;
                        m_number.transform.Find("Num1").GetComponent<TextMesh>().color = Color.black;
                    }
                    else
                    {
                        m_number.transform.Find("Num0").gameObject.SetActive(false);
						m_number.transform.Find("Num1").gameObject.SetActive(false);
                        m_number.transform.Find("Line").GetComponent<TextMesh>().color = Color.black;
                        if (1000 % m_sum[m_currentTest] == 0)
                        {
                            m_number.transform.Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_number.transform.Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_number.transform.Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString() + "%";
                        }
                        else
                        {
                            m_number.transform.Find("Line").GetComponent<TextMesh>().text = ((float.Parse(m_number.transform.Find("Num0").GetComponent<TextMesh>().text) / float.Parse(m_number.transform.Find("Num1").GetComponent<TextMesh>().text)) * 100).ToString("f1") + "%";
                        }
                    }
                    m_number.transform.position = new Vector3(m_circle.transform.Find("Radius2").Find("Point").position.x, m_circle.transform.Find("Radius2").Find("Point").position.y, 0f);
                    m_numList.Add(m_number);
                }
                // Enables the cards, disables the remaining slices and drops the chosen ones from
                // m_circleList; input stays blocked for another 0.1 s.
                StartCoroutine(ChangeCollider(i));     
            }
        }

        // Picture events on levels 0 and 1, with one block per category and identical logic: hover
        // dims the whole category to alpha 0.8, exit restores it, and a desktop press or a tablet
        // press followed by release commits the entire category.
        for (int i = 0; i < m_umbrellaList.Count; i++)
        {
            // umbrella event
            if (sender == m_umbrellaList[i] && eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                for (int j = 0; j < m_umbrellaList.Count; j++)
                {
                    m_umbrellaList[j].GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.8f);
                }
                
            }
            if (sender == m_umbrellaList[i] && eventString == "exit")
            {
                for (int j = 0; j < m_umbrellaList.Count; j++)
                {
                    m_umbrellaList[j].GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
                }
                if (ResourceManager.Instance.isTablet && sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }
            // A tablet press only arms the category; the release below commits it, and an exit in
            // between disarms it.
            if (ResourceManager.Instance.isTablet && sender == m_umbrellaList[i] && eventString == "down")
            {
                for (int j = 0; j < m_umbrellaList.Count; j++)
                {
                    m_umbrellaList[j].GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.8f);
                }
                m_iosObj = sender;
            }
            // Commit removes the collider and OnMouseAction from every picture of the category so
            // it cannot be chosen twice; ChangeCollider later skips the missing components.
            if ((!ResourceManager.Instance.isTablet && sender == m_umbrellaList[i] && eventString == "down") || (ResourceManager.Instance.isTablet && sender == m_umbrellaList[i] && eventString == "up" && m_iosObj))
            {
                m_duringAnimation = true;
                foreach (GameObject item in m_umbrellaList)
                {
                    Destroy(item.GetComponent<BoxCollider2D>());
                    Destroy(item.GetComponent<OnMouseAction>());
                }
                if (ResourceManager.Instance.isTablet)
                {
                    m_iosObj = null;
                }
                StartCoroutine(UmbrellaAnimation());
            }
        }

        // Same handling for the water pictures.
        for (int i = 0; i < m_waterList.Count; i++)
        {
            if (sender == m_waterList[i] && eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                for (int j = 0; j < m_waterList.Count; j++)
                {
                    m_waterList[j].GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.8f);
                }

            }
            if (sender == m_waterList[i] && eventString == "exit")
            {
                for (int j = 0; j < m_waterList.Count; j++)
                {
                    m_waterList[j].GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
                }
                if (ResourceManager.Instance.isTablet && sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }
            if (ResourceManager.Instance.isTablet && sender == m_waterList[i] && eventString == "down")
            {
                for (int j = 0; j < m_waterList.Count; j++)
                {
                    m_waterList[j].GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.8f);
                }
                m_iosObj = sender;
            }
            if ((!ResourceManager.Instance.isTablet && sender == m_waterList[i] && eventString == "down") || (ResourceManager.Instance.isTablet && sender == m_waterList[i] && eventString == "up" && m_iosObj))
            {
                m_duringAnimation = true;
                foreach (GameObject item in m_waterList)
                {
                    Destroy(item.GetComponent<BoxCollider2D>());
                    Destroy(item.GetComponent<OnMouseAction>());
                }
                if (ResourceManager.Instance.isTablet)
                {
                    m_iosObj = null;
                }
                StartCoroutine(WaterAnimation());
            }
        }

        // Same handling for the leaf pictures.
        for (int i = 0; i < m_leafList.Count; i++)
        {
            if (sender == m_leafList[i] && eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                for (int j = 0; j < m_leafList.Count; j++)
                {
                    m_leafList[j].GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.8f);
                }

            }
            if (sender == m_leafList[i] && eventString == "exit")
            {
                for (int j = 0; j < m_leafList.Count; j++)
                {
                    m_leafList[j].GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
                }
                if (ResourceManager.Instance.isTablet && sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }
            if (ResourceManager.Instance.isTablet && sender == m_leafList[i] && eventString == "down")
            {
                for (int j = 0; j < m_leafList.Count; j++)
                {
                    m_leafList[j].GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.8f);
                }
                m_iosObj = sender;
            }
            if ((!ResourceManager.Instance.isTablet && sender == m_leafList[i] && eventString == "down") || (ResourceManager.Instance.isTablet && sender == m_leafList[i] && eventString == "up" && m_iosObj))
            {
                m_duringAnimation = true;
                foreach (GameObject item in m_leafList)
                {
                    Destroy(item.GetComponent<BoxCollider2D>());
                    Destroy(item.GetComponent<OnMouseAction>());
                }
                if (ResourceManager.Instance.isTablet)
                {
                    m_iosObj = null;
                }
                StartCoroutine(LeafAnimation());
            }
        }

        // Same handling for the butterfly pictures.
        for (int i = 0; i < m_butterflyList.Count; i++)
        {
            if (sender == m_butterflyList[i] && eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                for (int j = 0; j < m_butterflyList.Count; j++)
                {
                    m_butterflyList[j].GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.8f);
                }

            }
            if (sender == m_butterflyList[i] && eventString == "exit")
            {
                for (int j = 0; j < m_butterflyList.Count; j++)
                {
                    m_butterflyList[j].GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
                }
                if (ResourceManager.Instance.isTablet && sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }
            if (ResourceManager.Instance.isTablet && sender == m_butterflyList[i] && eventString == "down")
            {
                for (int j = 0; j < m_butterflyList.Count; j++)
                {
                    m_butterflyList[j].GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.8f);
                }
                m_iosObj = sender;
            }
            if ((!ResourceManager.Instance.isTablet && sender == m_butterflyList[i] && eventString == "down") || (ResourceManager.Instance.isTablet && sender == m_butterflyList[i] && eventString == "up" && m_iosObj))
            {
                m_duringAnimation = true;
                foreach (GameObject item in m_butterflyList)
                {
                    Destroy(item.GetComponent<BoxCollider2D>());
                    Destroy(item.GetComponent<OnMouseAction>());
                }
                if (ResourceManager.Instance.isTablet)
                {
                    m_iosObj = null;
                }
                StartCoroutine(ButterAnimation());
            }
        }

        // Events from the Radius0 button, whose parent is Radius0, or from the tablet confirm
        // button. Committing this button chooses no slices at all, so whichever category follows
        // is compared against an empty run.
        if (sender.transform.parent == m_circle.transform.Find("Radius0") || (sender == p_iOSConfirmButton))
        {
            if (eventString == "enter" && sender != p_iOSConfirmButton)
            {
                if (m_iosClick)
                {
                    for (int j = 0; j < m_circleList.Count; j++)
                    {
                        m_circleList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 0));
                    }
                    m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, 90f);
                    m_showNum.transform.Find("0").gameObject.SetActive(false);
                    m_showNum.transform.Find("1").gameObject.SetActive(false);
                    m_showNum.transform.Find("2").gameObject.SetActive(false);
                    m_showNum.transform.Find("3").gameObject.SetActive(false);
                    m_circle.transform.Find("Radius0/Button/Bg").gameObject.SetActive(false);
                }
                sender.transform.Find("Bg").gameObject.SetActive(true);
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }

            if (!ResourceManager.Instance.isTablet && eventString == "exit")
            {
                sender.transform.Find("Bg").gameObject.SetActive(false);
            }

            // Tablet press on the Radius0 button previews it like a hover and arms the confirm
            // button.
            if (ResourceManager.Instance.isTablet && eventString == "down" && sender != p_iOSConfirmButton)
            {
                if (m_iosClick)
                {
                    for (int j = 0; j < m_circleList.Count; j++)
                    {
                        m_circleList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 0));
                    }
                    m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, 90f);
                    m_showNum.transform.Find("0").gameObject.SetActive(false);
                    m_showNum.transform.Find("1").gameObject.SetActive(false);
                    m_showNum.transform.Find("2").gameObject.SetActive(false);
                    m_showNum.transform.Find("3").gameObject.SetActive(false);
                    m_circle.transform.Find("Radius0/Button/Bg").gameObject.SetActive(false);
                }
                sender.transform.Find("Bg").gameObject.SetActive(true);
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }

            // Commit hides the circle sprite and the three radii, disables every remaining slice,
            // empties m_choiceCircleList and calls ChangeCollider(-1), which removes no slices but
            // enables the category choices. Any category then has more pictures than chosen
            // slices, so its animation takes the surplus branch and ends the test as failed.
            if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton))
            {
                m_duringAnimation = true;
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(false);
                    sender = m_iosClick;
                    m_iosClick = null;
                }
                
                m_circle.GetComponent<SpriteRenderer>().enabled = false;
                m_circle.transform.Find("Radius0").gameObject.SetActive(false);
                m_circle.transform.Find("Radius1").gameObject.SetActive(false);
                m_circle.transform.Find("Radius2").gameObject.SetActive(false);
                for (int j = 0; j < m_circleList.Count; j++)
                {
                    m_circleList[j].GetComponent<MeshCollider>().enabled = false;
                    m_circleList[j].GetComponent<OnMouseAction>().enabled = false;
                }
                
                m_choiceCircleList.Clear();
                StartCoroutine(ChangeCollider(-1));
            }
        } 
       
		// Card events on levels 2 to 4: hover tints the single card, exit restores it.
		for (int i = 0; i < m_choiceList.Count; i++) {
            if (sender == m_choiceList[i] && eventString == "enter")
            {
                m_choiceList[i].GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.8f);
            }
            if (sender == m_choiceList[i] && eventString == "exit")
            {
                m_choiceList[i].GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
            }
            // Picking a card locks input and redo, counts the click for CreateSector and disables
            // all cards; level 2 then runs MoveNum and levels 3 and 4 run CreateSector.
            if (sender == m_choiceList[i] && eventString == "down")
            {
				m_duringAnimation = true;
                m_controlRodo = true;
                m_clickNum++;
                for (int j = 0; j < m_choiceList.Count; j++)
                {
                    m_choiceList[j].GetComponent<BoxCollider2D>().enabled = false;
                    m_choiceList[j].GetComponent<OnMouseAction>().enabled = false;
                }

                if (m_currentLevel == 2)
                {
                    StartCoroutine(MoveNum(i));
                }
                else if (m_currentLevel > 2)
                {
                    StartCoroutine(CreateSector(i));
                }
            }
        }
	}
	
    /// <summary>
    /// Runs after a commit, with temp the last chosen index or -1 from the Radius0 button. It
    /// enables every card, disables the colliders of all unassigned slices, removes the first temp
    /// + 1 entries of m_circleList, which are the slices now in m_choiceCircleList, and on levels 0
    /// and 1 re-enables whatever picture components still exist. After 0.1 s it releases
    /// m_duringAnimation, so the next input can only be a category or card; a correct fill
    /// re-enables the slices.
    /// </summary>
    protected IEnumerator ChangeCollider(int temp)
    {
        for (int i = 0; i < m_choiceList.Count; i++)
        {
            m_choiceList[i].GetComponent<BoxCollider2D>().enabled = true;
            m_choiceList[i].GetComponent<OnMouseAction>().enabled = true;
        }
        for (int i = 0; i < m_circleList.Count; i++)
        {
            m_circleList[i].GetComponent<MeshCollider>().enabled = false;
        }
        // Removing index 0 temp + 1 times shifts the list each time; with temp = 2 the first three
        // slices go.
        for (int i = 0; i <= temp; i++)
        {
            m_circleList.Remove(m_circleList[0]);
        }

        // The level test sits in the loop condition, so on levels 2 to 4 these loops do nothing.
        // The null checks skip categories whose components were destroyed when they were
        // committed.
        for (int i = 0; m_currentLevel < 2 && i < m_umbrellaList.Count; i++)
        {
            if (m_umbrellaList[i].GetComponent<BoxCollider2D>() != null)
            {
                m_umbrellaList[i].GetComponent<BoxCollider2D>().enabled = true;
            }
            if (m_umbrellaList[i].GetComponent<OnMouseAction>() != null)
            {
                m_umbrellaList[i].GetComponent<OnMouseAction>().enabled = true;
            }
        }
        for (int i = 0; m_currentLevel < 2 && i < m_waterList.Count; i++)
        {
            if (m_waterList[i].GetComponent<BoxCollider2D>() != null)
            {
                m_waterList[i].GetComponent<BoxCollider2D>().enabled = true;
            }
            if (m_waterList[i].GetComponent<OnMouseAction>() != null)
            {
                m_waterList[i].GetComponent<OnMouseAction>().enabled = true;
            }
        }
        for (int i = 0; m_currentLevel < 2 && i < m_leafList.Count; i++)
        {
            if (m_leafList[i].GetComponent<BoxCollider2D>() != null)
            {
                m_leafList[i].GetComponent<BoxCollider2D>().enabled = true;
            }
            if (m_leafList[i].GetComponent<OnMouseAction>() != null)
            {
                m_leafList[i].GetComponent<OnMouseAction>().enabled = true;
            }
        }
        for (int i = 0; m_currentLevel < 2 && i < m_butterflyList.Count; i++)
        {
            if (m_butterflyList[i].GetComponent<BoxCollider2D>() != null)
            {
                m_butterflyList[i].GetComponent<BoxCollider2D>().enabled = true;
            }
            if (m_butterflyList[i].GetComponent<BoxCollider2D>() != null)
            {
                m_butterflyList[i].GetComponent<OnMouseAction>().enabled = true;
            }
        }
        yield return new WaitForSeconds(0.1f);
        m_duringAnimation = false;
    }

	/// <summary>
	/// Redo the current test if player clicked "redo" button
	/// </summary>
	private void RedoCurrentTest() {
		// Marking the test incorrect makes NewTest destroy the labels left on the circle, and
		// because m_currentTest is unchanged the same test is rebuilt.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Start a new test, either because a previous test is finished or because player click redo button, clean up after previous test
	/// </summary>
	protected override void NewTest() {
		// Tears down the current scene and rebuilds test m_currentTest. Destroying m_circle takes
		// its slices and fill slices along with them; m_bg and m_parent take the pictures, cards
		// and copies.
		Destroy(m_circle);
        Destroy(m_showNum);
        Destroy(m_bg);
        Destroy(m_parent);
        // After a correct finish the labels were reparented under m_circle and go with it;
        // otherwise they are still separate objects and are destroyed one by one.
        if (!m_currentTestIsCorrect)
        {
            for (int i = 0; i < m_numList.Count; i++)
            {
                Destroy(m_numList[i]);
            }
        }
        // Every list is emptied so that BuildSectionUI appends to clean lists instead of mixing
        // references to destroyed objects into the next test.
        m_butterflyList.Clear();
        m_choiceCircleList.Clear();
        m_circleList.Clear();
        m_hideCircleList.Clear();
        m_hideLineList.Clear();
        m_leafList.Clear();
        m_numList.Clear();
        m_umbrellaList.Clear();
        m_waterList.Clear();
        m_tempList.Clear();
        m_choiceList.Clear();
        m_tempCircleList.Clear();

        m_clickNum = 0;
		// Input and redo are released only after the new scene exists.
		BuildSectionUI();
		m_duringAnimation = false;
        m_controlRodo = false;
	}

	/// <summary>
	/// player provided an incorrect answer, update player accoridngly
	/// </summary>
	private void UpdatePlayerOnFailure() {
		// Passes the failure straight to the base class.
		base.UpdatePlayerOnFailure();
	}

    private void Finish()
    {
        // Reports the outcome of the test. A correct fill advances m_currentTest before the base
        // updates, so the progress passed is the share of tests completed: after the third success
        // it is 3/7, about 0.43.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float progress = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            // Failure leaves m_currentTest unchanged, so a rebuild through NewTest repeats the
            // same test data.
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

	/// <summary>
	/// Waits one second and then calls base.OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1.0f);
		
		base.OnTestFinished();
    }

    /// <summary>
    /// Card pick on levels 3 and 4: raises the card to y = 3, turns its percentage back into a
    /// count of slices, spawns that many small copies each carrying a wedge template, and hands
    /// them to the category animation named by the card.
    /// </summary>
    IEnumerator CreateSector(int temp)
    {
        // On the first card of a test, the card stack slides down 1 unit and the m_sum wedge
        // templates are built once; later cards use the templates that remain.
        if (m_clickNum == 1)
        {
            iTween.MoveTo(m_parent, iTween.Hash("y", m_parent.transform.position.y - 1f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);

            // Templates copy the clickable slice geometry at sortingOrder 11, with border lines at
            // 12, so they render above the circle's own slices.
            for (int i = 0; i < m_sum[m_currentTest]; i++)
            {
                m_circleMesh = new CircleMesh();
                m_drawCircle = Instantiate(m_drawCirclePrefab);
                m_drawCircle.name = (-(360f / m_sum[m_currentTest]) * i).ToString();
                m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_circlePrefab.GetComponent<SpriteRenderer>().sprite.texture;
                m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                m_drawCircle.GetComponent<Renderer>().sortingOrder = 11;

                m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(2.048f, 50, 0, 360f / m_sum[m_currentTest], 90f - (i - m_sum[m_currentTest] + 1) * (360f / m_sum[m_currentTest]));
                m_drawCircle.transform.position = new Vector3(0.03f, 0f, 0f);
                m_drawCircle.transform.SetParent(m_circle.transform);
                m_tempCircleList.Add(m_drawCircle);

                m_hideCircle = Instantiate(m_hideCirclePrefab);
                m_hideCircle.name = "Line";
                m_hideCircle.GetComponent<SpriteRenderer>().enabled = false;
                m_hideCircle.transform.Find("Radius0").GetComponent<SpriteRenderer>().sortingOrder = 12;
                m_hideCircle.transform.Find("Radius1").GetComponent<SpriteRenderer>().sortingOrder = 12;
                m_hideCircle.transform.Find("Radius2").GetComponent<SpriteRenderer>().sortingOrder = 12;
                m_hideCircle.transform.Find("Radius0").localEulerAngles = new Vector3(0f, 0f, -i * (360f / m_sum[m_currentTest]) + 90f);
                m_hideCircle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, -(i + 1) * (360f / m_sum[m_currentTest]) + 90f);
                m_hideCircle.transform.Find("Radius2").localEulerAngles = new Vector3(0f, 0f, -(2 * i + 1) * (360f / (m_sum[m_currentTest] * 2)) + 90);
                m_hideCircle.transform.SetParent(m_drawCircle.transform);
                // Templates are parked at (-5.7, 3) and hidden; only their Line/Radius2/Point
                // positions are read when copies are placed.
                m_drawCircle.transform.position = new Vector3(-5.7f, 3f, 0f);
                m_drawCircle.transform.Find("Line").localPosition = Vector3.zero;
                m_drawCircle.SetActive(false);
            }
        }
        // The card is drawn one order higher so it renders above the other cards while it moves;
        // the wait is slightly longer than the 0.6 s move, so the card has arrived.
        m_choiceList[temp].GetComponent<SpriteRenderer>().sortingOrder = m_choiceList[temp].GetComponent<SpriteRenderer>().sortingOrder + 1;
        iTween.MoveTo(m_choiceList[temp], iTween.Hash("y", 3f, "time", 0.6f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.65f);

        GameObject m_tempObj = null;
        // Slice count = round(percent × total / 100), read back from the card text. Rounding
        // absorbs the one-decimal display: 33.3% of 3 gives 0.999 and becomes 1, while 37.5% of 8
        // gives exactly 3.
        for (int i = 0; i < Mathf.Round(float.Parse(m_choiceList[temp].transform.Find("Num").GetComponent<TextMesh>().text.Replace("%", string.Empty)) * m_sum[m_currentTest] * 0.01f); i++)
        {
            m_tempObj = Instantiate(m_choiceList[temp]);
            m_tempObj.name = i.ToString();
            m_tempObj.transform.SetParent(m_parent.transform);
            m_tempObj.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
            m_tempObj.GetComponent<SpriteRenderer>().sortingOrder = 13;
            m_tempObj.transform.Find("Num").GetComponent<TextMesh>().text = string.Empty;
            // Copy i sits on template i's marker and takes the now visible template as its child,
            // so the template travels with the copy. The animations consume templates from the
            // front, so a second card starts on the next template angles.
            m_tempObj.transform.position = m_tempCircleList[i].transform.Find("Line").Find("Radius2").Find("Point").position;
            m_tempList.Add(m_tempObj);
            m_tempCircleList[i].SetActive(true);
            m_tempCircleList[i].transform.SetParent(m_tempObj.transform);
        }
        // The card itself is hidden; its name, 0 to 3, selects the category list and animation
        // below.
        m_choiceList[temp].SetActive(false);

        // Copies join the category list the animation walks, pairing copy i with fill slice i, and
        // m_tempList is emptied for the next card.
        if (m_choiceList[temp].name == 0.ToString())
        {
            for (int i = 0; i < m_tempList.Count; i++)
            {
                m_butterflyList.Add(m_tempList[i]);
            }
            m_tempList.Clear();
            StartCoroutine(ButterAnimation());
        }
        else if (m_choiceList[temp].name == 1.ToString())
        {
            for (int i = 0; i < m_tempList.Count; i++)
            {
                m_leafList.Add(m_tempList[i]);
            }
            m_tempList.Clear();
            StartCoroutine(LeafAnimation());
        }
        else if (m_choiceList[temp].name == 2.ToString())
        {
            for (int i = 0; i < m_tempList.Count; i++)
            {
                m_umbrellaList.Add(m_tempList[i]);
            }
            m_tempList.Clear();
            StartCoroutine(UmbrellaAnimation());
        }
        else if (m_choiceList[temp].name == 3.ToString())
        {
            for (int i = 0; i < m_tempList.Count; i++)
            {
                m_waterList.Add(m_tempList[i]);
            }
            m_tempList.Clear();
            StartCoroutine(WaterAnimation());
        }
    }

    /// <summary>
    /// Card pick on level 2: the count floats up to (-6, 4.2), the card moves to y = 3, one copy
    /// per counted unit appears on the card, lines tie each copy to the count while the copies
    /// spread into a row, and then the copies go to the category animation.
    /// </summary>
    IEnumerator MoveNum(int temp)
    {
        m_number = Instantiate(m_numberPrefab);
        m_number.GetComponent<TextMesh>().text = m_choiceList[temp].transform.Find("Num").GetComponent<TextMesh>().text;
        m_number.transform.position = m_choiceList[temp].transform.Find("Num").position;
        // Clearing the card text before cloning also gives the copies blank text.
        m_choiceList[temp].transform.Find("Num").GetComponent<TextMesh>().text = string.Empty;
        iTween.MoveTo(m_number, iTween.Hash("x", -6f, "y", 4.2f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);
        m_choiceList[temp].GetComponent<SpriteRenderer>().sortingOrder = m_choiceList[temp].GetComponent<SpriteRenderer>().sortingOrder + 1;
        iTween.MoveTo(m_choiceList[temp], iTween.Hash("y", 3f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.55f);
        GameObject m_tempObj = null;
        // The count is parsed back from the flying number's text, which came from the card.
        for (int i = 0; i < int.Parse(m_number.GetComponent<TextMesh>().text) ; i++)
        {
            m_tempObj = Instantiate(m_choiceList[temp]);
            m_tempObj.name = i.ToString();
            m_tempObj.transform.SetParent(m_parent.transform);
            m_tempObj.transform.position = m_choiceList[temp].transform.position;
            m_tempList.Add(m_tempObj);
        }
        m_choiceList[temp].SetActive(false);
        // Each copy gets its own line to the same number object, so both lists grow to the same
        // length, as drawBundleLines needs.
        for (int i = 0; i < m_tempList.Count; i++)
        {
            m_lineStartPos.Add(m_tempList[i]);
        }
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            m_lineEndPos.Add(m_number);
        }
        // Update now redraws the lines every frame for the next 0.8 s, which covers the spreading
        // tween.
        m_isDrawLine = true;
        yield return new WaitForSeconds(0.3f);

        if (m_tempList.Count % 2 == 0)
        {
            for (int i = 0; i < m_tempList.Count; i++)
            {
                // Spreads the copies into a centred row: copy i moves by -(w + 0.05)(n - 1 -
                // 2i)/2, where w is its width. With n = 3 the copies shift by -(w + 0.05), 0 and
                // +(w + 0.05); with n = 2 they shift by ∓(w + 0.05)/2.
                iTween.MoveTo(m_tempList[i], iTween.Hash("x", m_tempList[i].transform.position.x - (m_tempList[i].transform.GetComponent<Renderer>().bounds.size.x + 0.05f) * (m_tempList.Count - 1 - i * 2) / 2f, "time", 0.35f, "EaseType", "linear"));
            }
        }
        else
        {
            for (int i = 0; i < m_tempList.Count; i++)
            {
                iTween.MoveTo(m_tempList[i], iTween.Hash("x", m_tempList[i].transform.position.x - (m_tempList[i].transform.GetComponent<Renderer>().bounds.size.x + 0.05f) * (m_tempList.Count - 1 - i * 2) / 2f, "time", 0.35f, "EaseType", "linear"));
            }
        }
        yield return new WaitForSeconds(0.5f);
        // The lines stop, the number and the line lists are cleared, and the copies move on to
        // their category as in CreateSector.
        m_isDrawLine = false;
        Destroy(m_number);
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();
        if (m_choiceList[temp].name == 0.ToString())
        {
            for (int i = 0; i < m_tempList.Count; i++)
            {
                m_butterflyList.Add(m_tempList[i]);
            }
            m_tempList.Clear();
            StartCoroutine(ButterAnimation());
        }
        else if (m_choiceList[temp].name == 1.ToString())
        {
            for (int i = 0; i < m_tempList.Count; i++)
            {
                m_leafList.Add(m_tempList[i]);
            }
            m_tempList.Clear();
            StartCoroutine(LeafAnimation());
        }
        else if (m_choiceList[temp].name == 2.ToString())
        {
            for (int i = 0; i < m_tempList.Count; i++)
            {
                m_umbrellaList.Add(m_tempList[i]);
            }
            m_tempList.Clear();
            StartCoroutine(UmbrellaAnimation());
        }
        else if (m_choiceList[temp].name == 3.ToString())
        {
            for (int i = 0; i < m_tempList.Count; i++)
            {
                m_waterList.Add(m_tempList[i]);
            }
            m_tempList.Clear();
            StartCoroutine(WaterAnimation());
        }
    }

    /// <summary>
    /// Places every umbrella into a fill slice and judges the choice. Umbrella i flies to the
    /// marker of fill slice i, the first N fill slices light up and adopt their umbrellas, and N is
    /// then compared with the chosen run. Equal means correct; more umbrellas than slices drops the
    /// surplus fill slices below the circle; fewer umbrellas makes the unfilled chosen slices blink
    /// red and fall. The last two cases end the test as failed.
    /// </summary>
    IEnumerator UmbrellaAnimation()
    {
        // Pictures on levels 0 to 2 shrink to 0.6 while moving; copies on levels 3 and 4 were
        // already made at 0.6 in CreateSector.
        for (int i = 0; i < m_umbrellaList.Count; i++)
        {
            iTween.MoveTo(m_umbrellaList[i], iTween.Hash("position", m_hideCircleList[i].transform.Find("Line").Find("Radius2").Find("Point").position, "time", 0.8f, "EaseType", "linear"));
            if (m_currentLevel < 3)
            {
                iTween.ScaleTo(m_umbrellaList[i], iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.8f, "EaseType", "linear"));
            }
        }
        // Each wait is slightly longer than the tween before it, so the motion has finished.
        yield return new WaitForSeconds(0.85f);
        for (int i = 0; i < m_umbrellaList.Count; i++)
        {
            m_hideCircleList[i].SetActive(true);
            m_hideCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 204, 165, 255));
            if (m_currentLevel > 2)
            {
                // Levels 3 and 4: a copy's wedge template is destroyed once the real fill slice
                // shows. The first N templates belong to these copies, so N entries are then
                // dropped from the front.
                Destroy(m_tempCircleList[i]);
            }
        }
        if (m_currentLevel > 2)
        {
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                m_tempCircleList.Remove(m_tempCircleList[0]);
            }
        }
        // The umbrella becomes a child of its fill slice and only its Bg child stays visible, so
        // it moves and rotates with the slice from here on.
        for (int i = 0; i < m_umbrellaList.Count; i++)
        {
            m_umbrellaList[i].transform.SetParent(m_hideCircleList[i].transform);
            m_umbrellaList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_umbrellaList[i].transform.Find("Bg").gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        // Correct: one umbrella per chosen slice.
        if (m_umbrellaList.Count == m_choiceCircleList.Count)
        {
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                // Fill slices slide from their offset spots back to the circle's Point.
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                // Hides inner edges so the run shows one outline: the first slice drops its end
                // edge, the last its start edge, and those between drop both. With a single slice
                // only the end edge goes.
                if (i == 0)
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                }
                else if (i == m_umbrellaList.Count - 1)
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                }
                else
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                }

                // Only the first umbrella stays visible, moved to Radius2/Point0 of the circle,
                // the middle of the run set during the preview; the rest are hidden.
                if (i == 0)
                {
                    m_umbrellaList[i].transform.position = m_circle.transform.Find("Radius2").Find("Point0").position; 
                }
                else
                {
                    m_umbrellaList[i].SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.05f);
            m_duringAnimation = false;
            // Rotates all three radii on by the chosen run so that Radius0 marks the start of the
            // remaining free area; 2 of 8 slices starting from 90 moves them to 0.
            float tempAngle = m_circle.transform.Find("Radius0").localEulerAngles.z;
            m_circle.transform.Find("Radius0").localEulerAngles = new Vector3(0f, 0f, -m_choiceCircleList.Count * (360f / m_sum[m_currentTest]) + tempAngle);
            m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, -m_choiceCircleList.Count * (360f / m_sum[m_currentTest]) + tempAngle);
            m_circle.transform.Find("Radius2").localEulerAngles = new Vector3(0f, 0f, -m_choiceCircleList.Count * (360f / m_sum[m_currentTest]) + tempAngle);
            m_circle.transform.Find("Radius0").Find("Button").gameObject.SetActive(true);
            // Drops the used fill slices from the front, so index 0 of m_hideCircleList again
            // matches index 0 of m_circleList, then re-enables the free slices that ChangeCollider
            // disabled.
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
            }
            for (int i = 0; i < m_circleList.Count; i++)
            {
                m_circleList[i].GetComponent<MeshCollider>().enabled = true;
            }
            // No fill slices left means the circle is full: lock redo and the return buttons, hide
            // the Radius0 button, attach the labels to the circle so they move with it, lift it by
            // 1 and report success.
            if (m_hideCircleList.Count == 0)
            {
                m_controlRodo = true;
                m_circle.transform.Find("Radius0").Find("Button").gameObject.SetActive(false);
                for (int i = 0; i < m_numList.Count; i++)
                {
                    m_numList[i].transform.SetParent(m_circle.transform);
                }
                iTween.MoveTo(m_circle, iTween.Hash("y", m_circle.transform.position.y + 1f, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = true;
                Finish();
            }
            else
            {
                // Circle not yet full: redo is allowed again and the player picks the next run.
                m_controlRodo = false;
            }
        }
        else if (m_umbrellaList.Count > m_choiceCircleList.Count)
        {
            // More umbrellas than chosen slices: any chosen slices still move in, and the wait
            // happens only when there are some.
            for (int i = 0; i < m_choiceCircleList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            if (m_choiceCircleList.Count > 0)
            {
                yield return new WaitForSeconds(0.55f);
            }
            // Surplus fill slices, from the chosen count up to N - 1, turn to -name + 90 and get
            // sorting orders 3 apart so each slice, its lines and its umbrella's Bg stay layered
            // together: the first surplus slice gets 8, 9 and 10, the next 11, 12 and 13.
            for (int i = m_choiceCircleList.Count; i < m_umbrellaList.Count; i++)
            {
                iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90f, "time", 0.5f, "EaseType", "linear"));
                m_hideCircleList[i].GetComponent<Renderer>().sortingOrder = 8 + (i - m_choiceCircleList.Count) * 3;
                for (int j = 0; j < m_hideCircleList[i].transform.GetChild(0).childCount; j++)
                {
                    m_hideCircleList[i].transform.GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = 9 + (i - m_choiceCircleList.Count) * 3;
                }
                m_hideCircleList[i].transform.GetChild(1).Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 10 + (i - m_choiceCircleList.Count) * 3;
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = m_choiceCircleList.Count; i < m_umbrellaList.Count; i++)
            {
                // The surplus slices fall to y = -5.1; only y is tweened, so their x values stay
                // put for the measurement below.
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
            }
            // m_smallX becomes the leftmost x of the fallen slices. It starts from the first
            // surplus slice when some slices were chosen, but from 0 when none were, so in that
            // case it never exceeds 0.
            float m_smallX = 0f;
            if (m_choiceCircleList.Count > 0)
            {
                m_smallX = m_hideCircleList[m_choiceCircleList.Count].transform.position.x;
            }
            for (int i = m_choiceCircleList.Count; i < m_umbrellaList.Count; i++)
            {
                if (m_smallX > m_hideCircleList[i].transform.position.x)
                {
                    m_smallX = m_hideCircleList[i].transform.position.x;
                }
            }
            
            yield return new WaitForSeconds(0.6f);
            m_currentTestIsCorrect = false;
            // p_beaconMiddle is placed 1.2 left of the leftmost fallen slice and p_beaconLeft at a
            // fixed spot before Finish reports the failure.
            p_beaconMiddle.transform.position = new Vector3(m_smallX - 1.2f, 0f, 0f);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0f);
            Finish();
        }
        else
        {
            // Fewer umbrellas than chosen slices: the filled slices move in, then the chosen
            // slices from index N on are raised to sortingOrder 9 and blink red, white, red in 0.3
            // s steps.
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = m_umbrellaList.Count; i < m_choiceCircleList.Count; i++)
            {
                m_choiceCircleList[i].GetComponent<Renderer>().sortingOrder = 9;
                m_choiceCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_umbrellaList.Count; i < m_choiceCircleList.Count; i++)
            {
                m_choiceCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_umbrellaList.Count; i < m_choiceCircleList.Count; i++)
            {
                m_choiceCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            // The end-edge marker is hidden, the unfilled slices rotate by their names as the
            // surplus slices do above, and then fall to y = -5.1.
            m_circle.transform.Find("Radius1").gameObject.SetActive(false);
            for (int i = m_umbrellaList.Count; i < m_choiceCircleList.Count; i++)
            {
                iTween.RotateTo(m_choiceCircleList[i], iTween.Hash("z", -float.Parse(m_choiceCircleList[i].name) + 90f, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = m_umbrellaList.Count; i < m_choiceCircleList.Count; i++)
            {
                iTween.MoveTo(m_choiceCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.6f);
            m_currentTestIsCorrect = false;
            // p_beaconMiddle goes 1.3 left of the last chosen slice's x.
            p_beaconMiddle.transform.position = new Vector3(m_choiceCircleList[m_choiceCircleList.Count - 1].transform.position.x - 1.3f, 0f, 0f);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0f);
            Finish();
        }
    }

    /// <summary>
    /// Water counterpart of UmbrellaAnimation with its own fill colour; the same three outcomes
    /// apply, with m_waterList paired index for index with m_hideCircleList.
    /// </summary>
    IEnumerator WaterAnimation()
    {
        for (int i = 0; i < m_waterList.Count; i++)
        {
            iTween.MoveTo(m_waterList[i], iTween.Hash("position", m_hideCircleList[i].transform.Find("Line").Find("Radius2").Find("Point").position, "time", 0.8f, "EaseType", "linear"));
            if (m_currentLevel < 3)
            {
                iTween.ScaleTo(m_waterList[i], iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.8f, "EaseType", "linear"));
            }
        }
        yield return new WaitForSeconds(0.85f);
        for (int i = 0; i < m_waterList.Count; i++)
        {
            m_hideCircleList[i].SetActive(true);
            m_hideCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(55, 190, 195, 255));
            if (m_currentLevel > 2)
            {
                Destroy(m_tempCircleList[i]);
            }
        }
        if (m_currentLevel > 2)
        {
            for (int i = 0; i < m_waterList.Count; i++)
            {
                m_tempCircleList.Remove(m_tempCircleList[0]);
            }
        }
        for (int i = 0; i < m_waterList.Count; i++)
        {
            m_waterList[i].transform.SetParent(m_hideCircleList[i].transform);
            m_waterList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_waterList[i].transform.Find("Bg").gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        // Correct: the water count equals the chosen run, so the run is merged, the radii advance,
        // and the circle either continues or finishes.
        if (m_waterList.Count == m_choiceCircleList.Count)
        {
            for (int i = 0; i < m_waterList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = 0; i < m_waterList.Count; i++)
            {
                if (i == 0)
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                }
                else if (i == m_waterList.Count - 1)
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                }
                else
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                }

                if (i == 0)
                {
                    m_waterList[i].transform.position = m_circle.transform.Find("Radius2").Find("Point0").position;
                }
                else
                {
                    m_waterList[i].SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.05f);
            m_duringAnimation = false;
            float tempAngle = m_circle.transform.Find("Radius0").localEulerAngles.z;
            m_circle.transform.Find("Radius0").localEulerAngles = new Vector3(0f, 0f, -m_choiceCircleList.Count * (360f / m_sum[m_currentTest]) + tempAngle);
            m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, -m_choiceCircleList.Count * (360f / m_sum[m_currentTest]) + tempAngle);
            m_circle.transform.Find("Radius2").localEulerAngles = new Vector3(0f, 0f, -m_choiceCircleList.Count * (360f / m_sum[m_currentTest]) + tempAngle);
            m_circle.transform.Find("Radius0").Find("Button").gameObject.SetActive(true);
            for (int i = 0; i < m_waterList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
            }
            for (int i = 0; i < m_circleList.Count; i++)
            {
                m_circleList[i].GetComponent<MeshCollider>().enabled = true;
            }
            if (m_hideCircleList.Count == 0)
            {
                m_controlRodo = true;
                m_circle.transform.Find("Radius0").Find("Button").gameObject.SetActive(false);
                for (int i = 0; i < m_numList.Count; i++)
                {
                    m_numList[i].transform.SetParent(m_circle.transform);
                }
                iTween.MoveTo(m_circle, iTween.Hash("y", m_circle.transform.position.y + 1f, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = true;
                Finish();
            }
            else
            {
                m_controlRodo = false;
            }
        }
        else if (m_waterList.Count > m_choiceCircleList.Count)
        {
            // Surplus water: the surplus fill slices fall and the test fails.
            for (int i = 0; i < m_choiceCircleList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            if (m_choiceCircleList.Count > 0)
            {
                yield return new WaitForSeconds(0.55f);
            }
            for (int i = m_choiceCircleList.Count; i < m_waterList.Count; i++)
            {
                iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90f, "time", 0.5f, "EaseType", "linear"));
                m_hideCircleList[i].GetComponent<Renderer>().sortingOrder = 8 + (i - m_choiceCircleList.Count) * 3;
                for (int j = 0; j < m_hideCircleList[i].transform.GetChild(0).childCount; j++)
                {
                    m_hideCircleList[i].transform.GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = 9 + (i - m_choiceCircleList.Count) * 3;
                }
                m_hideCircleList[i].transform.GetChild(1).Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 10 + (i - m_choiceCircleList.Count) * 3;
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = m_choiceCircleList.Count; i < m_waterList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
            }
            float m_smallX = 0f;
            if (m_choiceCircleList.Count > 0)
            {
                m_smallX = m_hideCircleList[m_choiceCircleList.Count].transform.position.x;
            }
            for (int i = m_choiceCircleList.Count; i < m_waterList.Count; i++)
            {
                if (m_smallX > m_hideCircleList[i].transform.position.x)
                {
                    m_smallX = m_hideCircleList[i].transform.position.x;
                }
            }

            yield return new WaitForSeconds(0.6f);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_smallX - 1.2f, 0f, 0f);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0f);
            Finish();
        }
        else
        {
            // Too few water pictures: the unfilled chosen slices blink and fall, and the test
            // fails.
            for (int i = 0; i < m_waterList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = m_waterList.Count; i < m_choiceCircleList.Count; i++)
            {
                m_choiceCircleList[i].GetComponent<Renderer>().sortingOrder = 9;
                m_choiceCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_waterList.Count; i < m_choiceCircleList.Count; i++)
            {
                m_choiceCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_waterList.Count; i < m_choiceCircleList.Count; i++)
            {
                m_choiceCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            m_circle.transform.Find("Radius1").gameObject.SetActive(false);
            for (int i = m_waterList.Count; i < m_choiceCircleList.Count; i++)
            {
                iTween.RotateTo(m_choiceCircleList[i], iTween.Hash("z", -float.Parse(m_choiceCircleList[i].name) + 90f, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = m_waterList.Count; i < m_choiceCircleList.Count; i++)
            {
                iTween.MoveTo(m_choiceCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.6f);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_choiceCircleList[m_choiceCircleList.Count - 1].transform.position.x - 1.3f, 0f, 0f);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0f);
            Finish();
        }
    }

    /// <summary>
    /// Leaf counterpart of UmbrellaAnimation with its own fill colour, pairing m_leafList with
    /// m_hideCircleList by index.
    /// </summary>
    IEnumerator LeafAnimation()
    {
        for (int i = 0; i < m_leafList.Count; i++)
        {
            iTween.MoveTo(m_leafList[i], iTween.Hash("position", m_hideCircleList[i].transform.Find("Line").Find("Radius2").Find("Point").position, "time", 0.8f, "EaseType", "linear"));
            if (m_currentLevel < 3)
            {
                iTween.ScaleTo(m_leafList[i], iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.8f, "EaseType", "linear"));
            }
        }
        yield return new WaitForSeconds(0.85f);
        for (int i = 0; i < m_leafList.Count; i++)
        {
            m_hideCircleList[i].SetActive(true);
            m_hideCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(96, 146, 192, 255));
            if (m_currentLevel > 2)
            {
                Destroy(m_tempCircleList[i]);
            }
        }
        if (m_currentLevel > 2)
        {
            for (int i = 0; i < m_leafList.Count; i++)
            {
                m_tempCircleList.Remove(m_tempCircleList[0]);
            }
        }
        for (int i = 0; i < m_leafList.Count; i++)
        {
            m_leafList[i].transform.SetParent(m_hideCircleList[i].transform);
            m_leafList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_leafList[i].transform.Find("Bg").gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        // Correct: the leaf count equals the chosen run.
        if (m_leafList.Count == m_choiceCircleList.Count)
        {
            for (int i = 0; i < m_leafList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = 0; i < m_leafList.Count; i++)
            {
                if (i == 0)
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                }
                else if (i == m_leafList.Count - 1)
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                }
                else
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                }

                if (i == 0)
                {
                    m_leafList[i].transform.position = m_circle.transform.Find("Radius2").Find("Point0").position;
                }
                else
                {
                    m_leafList[i].SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.05f);
            m_duringAnimation = false;
            float tempAngle = m_circle.transform.Find("Radius0").localEulerAngles.z;
            m_circle.transform.Find("Radius0").localEulerAngles = new Vector3(0f, 0f, -m_choiceCircleList.Count * (360f / m_sum[m_currentTest]) + tempAngle);
            m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, -m_choiceCircleList.Count * (360f / m_sum[m_currentTest]) + tempAngle);
            m_circle.transform.Find("Radius2").localEulerAngles = new Vector3(0f, 0f, -m_choiceCircleList.Count * (360f / m_sum[m_currentTest]) + tempAngle);
            m_circle.transform.Find("Radius0").Find("Button").gameObject.SetActive(true);
            for (int i = 0; i < m_leafList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
            }
            for (int i = 0; i < m_circleList.Count; i++)
            {
                m_circleList[i].GetComponent<MeshCollider>().enabled = true;
            }
            if (m_hideCircleList.Count == 0)
            {
                m_controlRodo = true;
                m_circle.transform.Find("Radius0").Find("Button").gameObject.SetActive(false);
                for (int i = 0; i < m_numList.Count; i++)
                {
                    m_numList[i].transform.SetParent(m_circle.transform);
                }
                iTween.MoveTo(m_circle, iTween.Hash("y", m_circle.transform.position.y + 1f, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = true;
                Finish();
            }
            else
            {
                m_controlRodo = false;
            }
        }
        else if (m_leafList.Count > m_choiceCircleList.Count)
        {
            // Surplus leaves: the surplus fill slices fall and the test fails.
            for (int i = 0; i < m_choiceCircleList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            if (m_choiceCircleList.Count > 0)
            {
                yield return new WaitForSeconds(0.55f);
            }
            for (int i = m_choiceCircleList.Count; i < m_leafList.Count; i++)
            {
                iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90f, "time", 0.5f, "EaseType", "linear"));
                m_hideCircleList[i].GetComponent<Renderer>().sortingOrder = 8 + (i - m_choiceCircleList.Count) * 3;
                for (int j = 0; j < m_hideCircleList[i].transform.GetChild(0).childCount; j++)
                {
                    m_hideCircleList[i].transform.GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = 9 + (i - m_choiceCircleList.Count) * 3;
                }
                m_hideCircleList[i].transform.GetChild(1).Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 10 + (i - m_choiceCircleList.Count) * 3;
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = m_choiceCircleList.Count; i < m_leafList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
            }
            float m_smallX = 0f;
            if (m_choiceCircleList.Count > 0)
            {
                m_smallX = m_hideCircleList[m_choiceCircleList.Count].transform.position.x;
            }
            for (int i = m_choiceCircleList.Count; i < m_leafList.Count; i++)
            {
                if (m_smallX > m_hideCircleList[i].transform.position.x)
                {
                    m_smallX = m_hideCircleList[i].transform.position.x;
                }
            }

            yield return new WaitForSeconds(0.6f);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_smallX - 1.2f, 0f, 0f);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0f);
            Finish();
        }
        else
        {
            // Too few leaves: the unfilled chosen slices blink and fall, and the test fails.
            for (int i = 0; i < m_leafList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = m_leafList.Count; i < m_choiceCircleList.Count; i++)
            {
                m_choiceCircleList[i].GetComponent<Renderer>().sortingOrder = 9;
                m_choiceCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_leafList.Count; i < m_choiceCircleList.Count; i++)
            {
                m_choiceCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_leafList.Count; i < m_choiceCircleList.Count; i++)
            {
                m_choiceCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            m_circle.transform.Find("Radius1").gameObject.SetActive(false);
            for (int i = m_leafList.Count; i < m_choiceCircleList.Count; i++)
            {
                iTween.RotateTo(m_choiceCircleList[i], iTween.Hash("z", -float.Parse(m_choiceCircleList[i].name) + 90f, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = m_leafList.Count; i < m_choiceCircleList.Count; i++)
            {
                iTween.MoveTo(m_choiceCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.6f);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_choiceCircleList[m_choiceCircleList.Count - 1].transform.position.x - 1.3f, 0f, 0f);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0f);
            Finish();
        }
    }

    /// <summary>
    /// Butterfly counterpart of UmbrellaAnimation with its own fill colour, pairing m_butterflyList
    /// with m_hideCircleList by index.
    /// </summary>
    IEnumerator ButterAnimation()
    {
        for (int i = 0; i < m_butterflyList.Count; i++)
        {
            iTween.MoveTo(m_butterflyList[i], iTween.Hash("position", m_hideCircleList[i].transform.Find("Line").Find("Radius2").Find("Point").position, "time", 0.8f, "EaseType", "linear"));
            if (m_currentLevel < 3)
            {
                iTween.ScaleTo(m_butterflyList[i], iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.8f, "EaseType", "linear"));
            }
        }
        yield return new WaitForSeconds(0.85f);
        for (int i = 0; i < m_butterflyList.Count; i++)
        {
            m_hideCircleList[i].SetActive(true);
            m_hideCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(250, 173, 189, 255));
            if (m_currentLevel > 2)
            {
                Destroy(m_tempCircleList[i]);
            }
        }
        if (m_currentLevel > 2)
        {
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                m_tempCircleList.Remove(m_tempCircleList[0]);
            }
        }
        for (int i = 0; i < m_butterflyList.Count; i++)
        {
            m_butterflyList[i].transform.SetParent(m_hideCircleList[i].transform);
            m_butterflyList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_butterflyList[i].transform.Find("Bg").gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        // Correct: the butterfly count equals the chosen run.
        if (m_butterflyList.Count == m_choiceCircleList.Count)
        {
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                if (i == 0)
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                }
                else if (i == m_butterflyList.Count - 1)
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                }
                else
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                }

                if (i == 0)
                {
                    m_butterflyList[i].transform.position = m_circle.transform.Find("Radius2").Find("Point0").position;
                }
                else
                {
                    m_butterflyList[i].SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.05f);
            m_duringAnimation = false;
            float tempAngle = m_circle.transform.Find("Radius0").localEulerAngles.z;
            m_circle.transform.Find("Radius0").localEulerAngles = new Vector3(0f, 0f, -m_choiceCircleList.Count * (360f / m_sum[m_currentTest]) + tempAngle);
            m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, -m_choiceCircleList.Count * (360f / m_sum[m_currentTest]) + tempAngle);
            m_circle.transform.Find("Radius2").localEulerAngles = new Vector3(0f, 0f, -m_choiceCircleList.Count * (360f / m_sum[m_currentTest]) + tempAngle);
            m_circle.transform.Find("Radius0").Find("Button").gameObject.SetActive(true);

            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
            }
            for (int i = 0; i < m_circleList.Count; i++)
            {
                m_circleList[i].GetComponent<MeshCollider>().enabled = true;
            }
            if (m_hideCircleList.Count == 0)
            {
                m_controlRodo = true;
                m_circle.transform.Find("Radius0").Find("Button").gameObject.SetActive(false);
                for (int i = 0; i < m_numList.Count; i++)
                {
                    m_numList[i].transform.SetParent(m_circle.transform);
                }
                iTween.MoveTo(m_circle, iTween.Hash("y", m_circle.transform.position.y + 1f, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = true;
                Finish();
            }
            else
            {
                m_controlRodo = false;
            }
        }
        else if (m_butterflyList.Count > m_choiceCircleList.Count)
        {
            // Surplus butterflies: the surplus fill slices fall and the test fails.
            for (int i = 0; i < m_choiceCircleList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            if (m_choiceCircleList.Count > 0)
            {
                yield return new WaitForSeconds(0.55f);
            }
            for (int i = m_choiceCircleList.Count; i < m_butterflyList.Count; i++)
            {
                iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90f, "time", 0.5f, "EaseType", "linear"));
                m_hideCircleList[i].GetComponent<Renderer>().sortingOrder = 8 + (i - m_choiceCircleList.Count) * 3;
                for (int j = 0; j < m_hideCircleList[i].transform.GetChild(0).childCount; j++)
                {
                    m_hideCircleList[i].transform.GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = 9 + (i - m_choiceCircleList.Count) * 3;
                }
                m_hideCircleList[i].transform.GetChild(1).Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 10 + (i - m_choiceCircleList.Count) * 3;
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = m_choiceCircleList.Count; i < m_butterflyList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
            }
            float m_smallX = 0f;
            if (m_choiceCircleList.Count > 0)
            {
                m_smallX = m_hideCircleList[m_choiceCircleList.Count].transform.position.x;
            }
            for (int i = m_choiceCircleList.Count; i < m_butterflyList.Count; i++)
            {
                if (m_smallX > m_hideCircleList[i].transform.position.x)
                {
                    m_smallX = m_hideCircleList[i].transform.position.x;
                }
            }

            yield return new WaitForSeconds(0.6f);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_smallX - 1.2f, 0f, 0f);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0f);
            Finish();
        }
        else
        {
            // Too few butterflies: the unfilled chosen slices blink and fall, and the test fails.
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = m_butterflyList.Count; i < m_choiceCircleList.Count; i++)
            {
                m_choiceCircleList[i].GetComponent<Renderer>().sortingOrder = 9;
                m_choiceCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_butterflyList.Count; i < m_choiceCircleList.Count; i++)
            {
                m_choiceCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_butterflyList.Count; i < m_choiceCircleList.Count; i++)
            {
                m_choiceCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            m_circle.transform.Find("Radius1").gameObject.SetActive(false);
            for (int i = m_butterflyList.Count; i < m_choiceCircleList.Count; i++)
            {
                iTween.RotateTo(m_choiceCircleList[i], iTween.Hash("z", -float.Parse(m_choiceCircleList[i].name) + 90f, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = m_butterflyList.Count; i < m_choiceCircleList.Count; i++)
            {
                iTween.MoveTo(m_choiceCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.6f);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_choiceCircleList[m_choiceCircleList.Count - 1].transform.position.x - 1.3f, 0f, 0f);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0f);
            Finish();
        }
    }

    /// <summary>
    /// Redraws one Vectrosity line per pair, from tempStart[i] to a point 0.25 below tempEnd[i], in
    /// blue with width 0.05. The previous frame's lines are destroyed first, so they do not pile up
    /// while Update calls this every frame.
    /// </summary>
    private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        float offsetX = 0;
        float offsetY = 0;
        for (int i = 0; i < tempStart.Count; ++i)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x + offsetX, tempStart[i].transform.position.y + offsetY);
            // offsetX and offsetY stay 0, so only the end point is shifted, downward by 0.25.
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x + offsetX, tempEnd[i].transform.position.y - 0.25f);
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }

        // Switches the VectorCanvas object to world space with sortingOrder 15 the first time it
        // is found below 15, so the lines sort above sprites at lower orders.
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
        {
            GameObject tempFind = GameObject.Find("VectorCanvas");
            tempFind.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            tempFind.GetComponent<Canvas>().sortingOrder = 15;
        }
    }
}
