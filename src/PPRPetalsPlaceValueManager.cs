/*
 * Runs a place-value exercise: each round shows a target number from 1 to 9999, and the player
 * builds it by choosing one stacked object in each of four columns (thousands, hundreds, tens,
 * ones). Start loads prefabs, draws the seven target numbers and their column layouts, then builds
 * the first round. MouseActions sends pointer events to SetButton, which highlights a column and
 * commits it; once all four columns are committed, AdjustObj starts a chain of iTween callbacks.
 * That chain runs StartDrawLines, MoveDrawLines or MoveZeroText, MoveText, CompareText, then
 * SetTextColor or End, once per column from thousands down to ones, and Finish reports success or
 * failure. Shared state that must stay consistent includes the four column lists, the four compose
 * lists, m_clickNum, m_status and the m_clickObj fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Section manager for the place-value round. The index of an object in a column list equals the
/// digit it stands for: index 0 is a zero object and index i is the stack item named i times the
/// column unit.
/// </summary>
public class PPRPetalsPlaceValueManager : SectionManager
{
    #region FIELDS

    /// <summary>
    /// Set by no shown code; the column objects are created through the local variable in
    /// BuildSectionUI.
    /// </summary>
    private GameObject m_petal;
    private GameObject m_flower;
    private GameObject m_flowerBind;
    private GameObject m_floor;
    /// <summary>
    /// Zero objects are created as locals in BuildSectionUI and kept at index 0 of each column
    /// list.
    /// </summary>
    private GameObject m_zero;
    /// <summary>
    /// Target digits shown to the player. It is created once and kept across rounds under
    /// m_fixedParent, and CompareText matches against its four TextMesh children.
    /// </summary>
    private GameObject m_text;
    /// <summary>
    /// Clone of m_text that shows the count the player built for the column being checked. It is
    /// recreated by StartDrawLines for each column and destroyed by SetTextColor, or by NewTest on
    /// redo.
    /// </summary>
    private GameObject m_moveText;
    /// <summary>
    /// Tooltips that show how many items of a column are highlighted, one per column, reused across
    /// rounds.
    /// </summary>
    private GameObject m_tipsOne;
    private GameObject m_tipsTen;
    private GameObject m_tipsHundred;
    private GameObject m_tipsThousand;
    private GameObject m_white;
    /// <summary>
    /// Holds every column object and the m_jinshouzhi marker for one round, so NewTest can remove
    /// them all with a single Destroy.
    /// </summary>
    private GameObject m_petalParent;
    /// <summary>
    /// Created on the first BuildSectionUI call only; its null check is what keeps the white panel,
    /// floor, text and tips from being duplicated on later rounds.
    /// </summary>
    private GameObject m_fixedParent;
    /// <summary>
    /// Pulsing marker shown only in the prompt round of level 0. It sits on the next object the
    /// player should pick, and AdjustObj destroys it once all columns are committed.
    /// </summary>
    private GameObject m_jinshouzhi;
    /// <summary>
    /// Tablet selection for the ones column; SetButton sets it for clikName "2" and clears it when
    /// the column is committed.
    /// </summary>
    private GameObject m_clickObj2;
    /// <summary>
    /// Tablet selection for the tens column (clikName "1").
    /// </summary>
    private GameObject m_clickObj1;
    /// <summary>
    /// Tablet selection for the hundreds column (clikName "0").
    /// </summary>
    private GameObject m_clickObj;
    /// <summary>
    /// Tablet selection for the thousands column (clikName "3").
    /// </summary>
    private GameObject m_clickObj3;
 

    /// <summary>
    /// Number of target numbers drawn per session, and the denominator of the progress passed to
    /// the status bar.
    /// </summary>
    private int m_maxTest = 7;
    private int m_currentTest;
    /// <summary>
    /// Set by SetTextColor after the ones column matches and cleared by End or redo; Finish reads
    /// it to choose the success or failure path.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// True from AdjustObj until NewTest; while set, MouseActions ignores every event so the
    /// checking animation cannot be disturbed.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Ones column objects, index 0 to 9, where index 0 is the zero object.
    /// </summary>
    private List<GameObject> m_oneArray = new List<GameObject>();
    private List<GameObject> m_tenArray = new List<GameObject>();
    private List<GameObject> m_hundredArray = new List<GameObject>();
    private List<GameObject> m_thousandArray = new List<GameObject>();

    /// <summary>
    /// Objects the player committed in each column: items 1 to i for a chosen index i, or nothing
    /// when the zero object was chosen. Their Count is the digit the player built.
    /// </summary>
    private List<GameObject> m_composeThousandArray = new List<GameObject>();
    private List<GameObject> m_composeHundredArray = new List<GameObject>();
    private List<GameObject> m_composeTenArray = new List<GameObject>();
    private List<GameObject> m_composeOneArray = new List<GameObject>();

    /// <summary>
    /// Objects the guide lines start from; filled by StartDrawLines and emptied by MoveDrawLines.
    /// </summary>
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    /// <summary>
    /// Empty GameObjects the lines end at, one per start object at the same index. iTween moves
    /// them so the lines appear to stretch toward the count text.
    /// </summary>
    private List<GameObject> m_lineEndPos = new List<GameObject>();

    /// <summary>
    /// Copied from GameController at init. Level 1 changes how targets are drawn, level 2 shuffles
    /// the column order, and level 0 allows the prompt round.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// Target number for each test, indexed by m_currentTest.
    /// </summary>
    private int[] m_randomPetal;
    /// <summary>
    /// For each test, the horizontal slot (0 to 3) of the thousands, hundreds, tens and ones
    /// columns, in that order. Slot s is placed at x = s * 3 - 3.5, so x is -3.5, -0.5, 2.5 or 5.5.
    /// </summary>
    private int[,] m_randomPetalPos;
    /// <summary>
    /// Columns still to commit. BuildSectionUI resets it to 4, each commit in SetButton subtracts
    /// one, and reaching 0 calls AdjustObj.
    /// </summary>
    private int m_clickNum;
    /// <summary>
    /// While true, Update redraws the guide lines every frame; MoveDrawLines sets it and clears it.
    /// </summary>
    private bool m_isDrawLine;

    private GameObject m_petalPrefab;
    private GameObject m_flowerPrefab;
    private GameObject m_flowerBindPrefab;
    private GameObject m_FlowerNurseryPrefab;
    private GameObject m_floorPrefab;
    private GameObject m_zeroPrefab;
    private GameObject m_textPrefab;
    private GameObject m_tipsPrefab;
    private GameObject m_whitePrefab;
    private GameObject m_BKPrefab;
    private GameObject m_jinshouzhiPrefab;
	private float m_size; 

    /// <summary>
    /// Column being checked: "thousand", "hundred", "ten" or "one". AdjustObj sets "thousand" and
    /// SetTextColor steps it down one column at a time.
    /// </summary>
    string m_status = "start";
    /// <summary>
    /// Lines drawn in the current frame; drawBundleLines destroys and rebuilds them every frame.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    VectorLine line;
    /// <summary>
    /// Two-point buffer for the start and end of each line, overwritten for every line drawn.
    /// </summary>
    Vector2[] linePoints = {Vector2.zero , Vector2.zero};

    #endregion FIELDS


    /// <summary>
    /// Prefabs must load before InitGameVariables, which reads m_BKPrefab for the background. Both
    /// must run before BuildSectionUI, which instantiates the prefabs and reads the first target
    /// number.
    /// </summary>
    private void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {
        // Only one guard is needed for m_lineStartPos being non-empty: m_isDrawLine is set only
        // when StartDrawLines found composed objects, and drawBundleLines reads index 0 of that
        // list.
        if (!p_blocked && m_isDrawLine)
        {
            drawBundleLines(m_lineStartPos , m_lineEndPos);
        }
    }

    /// <summary>
    /// Loads every prefab from the section asset bundle. It edits the text and tips prefabs
    /// themselves before any instance exists, so every copy made later already carries the Chinese
    /// font.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;
        m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_PetalL");
        m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Flower");
        m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_FlowerBind");
        m_FlowerNurseryPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_FlowerNursery");
        m_floorPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Floor");
        m_zeroPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Zero");
        m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Text");
        // A TextMesh draws through its MeshRenderer material, so the font's own material is
        // assigned along with the font on every text child.
        m_textPrefab.transform.Find("TextOne").GetComponent<TextMesh>().font = font;
        m_textPrefab.transform.Find("TextOne").GetComponent<MeshRenderer>().material = font.material;
        m_textPrefab.transform.Find("TextTen").GetComponent<TextMesh>().font = font;
        m_textPrefab.transform.Find("TextTen").GetComponent<MeshRenderer>().material = font.material;
        m_textPrefab.transform.Find("TextHundred").GetComponent<TextMesh>().font = font;
        m_textPrefab.transform.Find("TextHundred").GetComponent<MeshRenderer>().material = font.material;
        m_textPrefab.transform.Find("TextThousand").GetComponent<TextMesh>().font = font;
        m_textPrefab.transform.Find("TextThousand").GetComponent<MeshRenderer>().material = font.material;
        m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Tips");
        m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = font;
        m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = font.material;
        m_whitePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_White");
        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_BK");
        m_jinshouzhiPrefab = p_assetBundle.LoadAsset<GameObject>("jinshouzi");
    }

    /// <summary>
    /// Draws the m_maxTest target numbers and the column order for each test, then swaps in the
    /// section background sprite.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_randomPetal = new int[m_maxTest];
        for (int j = 0; j < m_maxTest; j++)
        {
            // In level 1 the value is reshaped below so one place comes out as zero or missing.
            m_randomPetal[j] = UnityEngine.Random.Range(1, 10000);  //1-9999
            if (m_currentLevel == 1)
            {
                // The value 1 becomes 11 so the reshaping below still gives a non-zero result: 11
                // / 10 = 1, 11 - 1 = 10, and 11 - 10 = 1.
                if (m_randomPetal[j] == 1)
                {
                    m_randomPetal[j] = 11;
                }
                // One of three reshapings, traced with 4567: case 0 drops the ones digit (456),
                // case 1 zeroes it (4560), and case 2 zeroes the tens digit (4567 - 6 * 10 =
                // 4507).
                switch (UnityEngine.Random.Range(0, 3))
                {
                    case 0:
                        m_randomPetal[j] = m_randomPetal[j] / 10;
                        break;
                    case 1:
                        m_randomPetal[j] = m_randomPetal[j] - m_randomPetal[j] % 10;
                        break;
                    case 2:
                        m_randomPetal[j] = m_randomPetal[j] - m_randomPetal[j] % 100 / 10 * 10;
                        break;
                }
            }
            // Only a repeat of the previous test is rejected. Moving j back and continuing makes
            // the loop draw the same index again, so two tests in a row never share a target, but
            // non-adjacent repeats can still happen.
            if (j > 0 && m_randomPetal[j] == m_randomPetal[j - 1])
            {
                j--;
                continue;
            }
        }

        // Level 2 gives each test a random permutation of the four column slots.
        if (m_currentLevel == 2)
        {
            m_randomPetalPos = new int[m_maxTest, 4];
            for (int j = 0; j < m_maxTest; j++)
            {
                for (int k = 0; k < 4; k++)
                {
                    // Rejection sampling: a slot already used earlier in the row sends k back to
                    // draw again, so each row ends up holding 0, 1, 2 and 3 once each.
                    int random = UnityEngine.Random.Range(0, 4);

                    bool iseq = false;
                    for (int l = 0; l < k; l++)
                    {
                        if (random == m_randomPetalPos[j, l])
                            iseq = true;
                    }
                    if (!iseq)
                    {
                        m_randomPetalPos[j, k] = random;
                    }
                    else k--;
                }
            }
        }
        else
        {
            // Every other level keeps the fixed order: thousands in slot 0, hundreds in 1, tens in
            // 2 and ones in 3.
            m_randomPetalPos = new int[m_maxTest, 4];
            for (int j = 0; j < m_maxTest; j++)
            {
                for (int k = 0; k < 4; k++)
                {
                    m_randomPetalPos[j, k] = k;
                }
            }
        }

        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
    }

    /// <summary>
    /// Builds one round for m_randomPetal[m_currentTest]. It is called from Start and again by
    /// NewTest, and resets the per-round state: a new m_petalParent, hidden tips and floor, black
    /// target digits, and m_clickNum set to 4.
    /// </summary>
    protected override void BuildSectionUI()
    {
        ChangeiOSConfirmButton(false);
        // A new parent is made on every call; the one from the last round was destroyed in
        // NewTest.
        m_petalParent = new GameObject("Parent");
        // True only on the first call, since m_fixedParent is never destroyed.
        if (!m_fixedParent)
        {
            m_fixedParent = new GameObject("FixedParent");

            m_white = Instantiate(m_whitePrefab);
            m_white.transform.SetParent(m_fixedParent.transform);

            m_floor = Instantiate(m_floorPrefab);
            m_floor.transform.SetParent(m_fixedParent.transform);

            m_text = Instantiate(m_textPrefab);
            m_text.transform.SetParent(m_fixedParent.transform);

            m_tipsOne = Instantiate(m_tipsPrefab);
            m_tipsOne.transform.SetParent(m_fixedParent.transform);
            m_tipsOne.SetActive(false);
            m_tipsTen = Instantiate(m_tipsPrefab);
            m_tipsTen.transform.SetParent(m_fixedParent.transform);
            m_tipsTen.SetActive(false);
            m_tipsHundred = Instantiate(m_tipsPrefab);
            m_tipsHundred.transform.SetParent(m_fixedParent.transform);
            m_tipsHundred.SetActive(false);
            m_tipsThousand = Instantiate(m_tipsPrefab);
            m_tipsThousand.transform.SetParent(m_fixedParent.transform);
            m_tipsThousand.SetActive(false);
        }
        else
        {
            m_tipsOne.SetActive(false);
            m_tipsTen.SetActive(false);
            m_tipsHundred.SetActive(false);
            m_tipsThousand.SetActive(false);
        }

		// The floor and its marker under the digits are shown only while AdjustObj and
		// StartDrawLines are checking.
		m_floor.SetActive(false);

        // Resets colours that SetTextColor turned green in the previous round.
        m_text.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.black;
        m_text.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.black;
        m_text.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.black;
        m_text.transform.Find("TextThousand").GetComponent<TextMesh>().color = Color.black;

        m_text.transform.Find("Floor").gameObject.SetActive(false);

        // Leading zeros are left blank. For 305 the thousands and hundreds texts... rather, the
        // thousands text is empty and the hundreds, tens and ones texts are "3", "0" and "5"; for
        // 7 only the ones text is filled.
        m_text.transform.Find("TextOne").GetComponent<TextMesh>().text = (m_randomPetal[m_currentTest] % 10).ToString();
        // The tens text is blank only when the number is below 10, meaning the tens digit and
        // every higher place are zero.
        if (m_randomPetal[m_currentTest] % 100 / 10 == 0 && m_randomPetal[m_currentTest] / 100 == 0 && m_randomPetal[m_currentTest] / 1000 == 0)
            m_text.transform.Find("TextTen").GetComponent<TextMesh>().text = string.Empty;
        else
            m_text.transform.Find("TextTen").GetComponent<TextMesh>().text = (m_randomPetal[m_currentTest] % 100 / 10).ToString();

        // The hundreds text is blank only when the number is below 100.
        if (m_randomPetal[m_currentTest] / 100 == 0 && m_randomPetal[m_currentTest] / 1000 == 0)
            m_text.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
        else
            m_text.transform.Find("TextHundred").GetComponent<TextMesh>().text = (m_randomPetal[m_currentTest] % 1000 / 100).ToString();

        // A thousands digit carries a trailing comma, for example "4," for 4507. CompareText
        // relies on the same format when it compares this text.
        if (m_randomPetal[m_currentTest] / 1000 == 0)
            m_text.transform.Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
        else
            m_text.transform.Find("TextThousand").GetComponent<TextMesh>().text = (m_randomPetal[m_currentTest] / 1000).ToString() + ",";

        // Builds the four columns. Iteration 0 adds one zero object to each column at y = -5;
        // iterations 1 to 9 stack item i about 0.7125 above item i - 1, so each list ends with 10
        // entries whose index equals their digit.
        int xPos;
        GameObject petal;
        for (int i = 0; i < 10; i++)
        {
            // The zero objects go in first so they sit at index 0 of each list, before the stacked
            // items.
            if (i == 0)
            {
                petal = Instantiate(m_zeroPrefab);
                // The x is the column's slot from m_randomPetalPos; here slot index 1 is the
                // hundreds column.
                petal.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 1] * 3 - 3.5f, -5.0f, 0f);
                // Zero names parse to 0. SetButton never reads a tip value at index 0, so the name
                // has no effect on tips.
                petal.name = "000";
                petal.transform.SetParent(m_petalParent.transform);
                m_hundredArray.Add(petal);

                petal = Instantiate(m_zeroPrefab);
                petal.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 2] * 3 - 3.5f, -5.0f, 0f);
                petal.transform.SetParent(m_petalParent.transform);
                petal.name = "00";
                m_tenArray.Add(petal);

                petal = Instantiate(m_zeroPrefab);
                petal.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 3] * 3 - 3.5f, -5.0f, 0);
                petal.transform.SetParent(m_petalParent.transform);
                petal.name = "0";
                m_oneArray.Add(petal);

                petal = Instantiate(m_zeroPrefab);
                petal.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 0] * 3 - 3.5f, -5.0f, 0);
                petal.transform.SetParent(m_petalParent.transform);
                petal.name = "0000";
                m_thousandArray.Add(petal);
            }
            else
            {
                ////////////////花苞 fonew bundle///////////////////
                petal = Instantiate(m_FlowerNurseryPrefab);
                // Thousands items are scaled down and pushed back in z, with a lower z for each
                // higher item.
                petal.transform.localScale = new Vector3(0.25f, 0.25f, 0);

                // Uses slot index 0, the thousands column. With slot 0 and i = 3, the item sits at
                // x = -3.5 and y = -3.75 + 2 * 0.7125 = -2.325.
                petal.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 0] * 3 - 3.5f, -3.75f + (i - 1) * (142.5f / 200), 0.9f - i * 0.1f);
                // The name holds the value of the item, i times the unit; SetButton divides it by
                // the unit to show i in the tip.
                petal.name = (i * 1000).ToString();
               
                // Each item draws two orders above the one below it, and its Colour child one
                // above itself, so higher items overlap lower ones correctly.
                petal.GetComponent<SpriteRenderer>().sortingOrder = 2 + (i - 1) * 2;
                petal.transform.Find("Colour").GetComponent<SpriteRenderer>().sortingOrder = petal.GetComponent<SpriteRenderer>().sortingOrder + 1;
                petal.transform.SetParent(m_petalParent.transform);
                petal.GetComponent<SpriteRenderer>().enabled = true;
                // Only thousands items get OnMouseAction here.
                petal.AddComponent<OnMouseAction>();
                m_thousandArray.Add(petal);

				// The hundreds column uses slot index 1, the tens column index 2 and the ones
				// column index 3. Ones items start lower, at y = -4.0.
				petal = Instantiate(m_flowerBindPrefab);
				petal.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 1] *3 - 3.5f , -3.75f + (i - 1) * (142.5f/200), 0);
				petal.name = (i * 100).ToString();
				petal.transform.SetParent(m_petalParent.transform);
                m_hundredArray.Add(petal);
                
				petal = Instantiate(m_flowerPrefab);
				petal.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 2] *3 - 3.5f , -3.75f + (i - 1) * (142.5f/200), 0);
				petal.name = (i * 10).ToString();
				petal.transform.SetParent(m_petalParent.transform);
                m_tenArray.Add(petal);

				petal = Instantiate(m_petalPrefab);
                petal.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 3] * 3 - 3.5f, -4.0f + (i - 1) * (142.5f / 200), 0);
				petal.name = (i).ToString();
				petal.transform.SetParent(m_petalParent.transform);
                m_oneArray.Add(petal);
            }
        }
        // One commit is needed per column before AdjustObj runs.
        m_clickNum = 4;
        // Prompt round: only at level 0 while p_promptLevel is set. Finish clears that flag after
        // the first success.
        if (ResourceManager.Instance.p_promptLevel && m_currentLevel == 0)
        {
            m_jinshouzhi = Instantiate(m_jinshouzhiPrefab);
            // The thousands digit is also the index of the right thousands object; for 3205 it is
            // m_thousandArray[3].
            m_jinshouzhi.transform.position = m_thousandArray[m_randomPetal[m_currentTest] / 1000].transform.position;
            m_jinshouzhi.transform.SetParent(m_petalParent.transform);
            StartCoroutine(setjinshouzhi());
            // Off tablet, the colliders of the other three columns are turned off so only a
            // thousands object can be picked first. MouseActions turns each next column back on as
            // the previous one is committed.
            if (!ResourceManager.Instance.isTablet)
            {
                for (int i = 0; i < m_oneArray.Count; i++)
                {
                    m_hundredArray[i].GetComponent<BoxCollider2D>().enabled = false;
                    m_tenArray[i].GetComponent<BoxCollider2D>().enabled = false;
                    m_oneArray[i].GetComponent<BoxCollider2D>().enabled = false;
                }
            }
        }

        p_player.transform.localScale = new Vector3(0.7f,0.7f,1);
        p_player.transform.position = new Vector3(-9f, -4.5f, 0);
        
    }

    /// <summary>
    /// Pulses the marker between 0.9 and 1 scale every 0.6 s. The loop checks the marker before
    /// each step and ends once AdjustObj or NewTest destroys it.
    /// </summary>
    private IEnumerator setjinshouzhi()
    {
        while (m_jinshouzhi)
        {
            if (m_jinshouzhi)
            {
                iTween.ScaleTo(m_jinshouzhi, iTween.Hash("x", 0.9f, "y", 0.9f, "easeType", "linear", "time", 0.5f));
                yield return new WaitForSeconds(0.6f);
            }
            if (m_jinshouzhi)
            {
                iTween.ScaleTo(m_jinshouzhi, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5f));
                yield return new WaitForSeconds(0.6f);
            }
        }
    }

    /// <summary>
    /// Routes pointer events to SetButton for each column. Three modes exist: tablet, where objects
    /// are selected and then committed together with the confirm button; the prompt round off
    /// tablet, where columns must be picked in order; and free desktop picking.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Every event is ignored while AdjustObj's checking chain is running.
        if (m_duringAnimation)
            return;

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // A press on redo rebuilds the round.
        if (sender == p_redo && eventString == "down") //Redo
        {
            RedoCurrentTest();
        }

        // Any other status bar object is left to the base class.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // Tablet: a press selects an object. A confirm press goes to every column, and SetButton
        // commits each column whose selection matches.
        if (ResourceManager.Instance.isTablet)
        {
            // A confirm press matches the condition at every index, so SetButton runs once per
            // index. The first matching call clears the column's m_clickObj field, so later calls
            // in the same loop find no match and the column is committed only once.
            for (int i = 0; i < m_thousandArray.Count; i++)
            {
                if (sender == m_thousandArray[i] || sender == p_iOSConfirmButton)
                {
                    SetButton(sender, eventString, m_thousandArray, m_tipsThousand, m_composeThousandArray, m_clickObj3, 1000, -0.8f, 0, "3");
                }
            }
            for (int i = 0; i < m_hundredArray.Count; i++)
            {
                if (sender == m_hundredArray[i] || sender == p_iOSConfirmButton)
                {
                    SetButton(sender, eventString, m_hundredArray, m_tipsHundred, m_composeHundredArray, m_clickObj, 100, -1.15f, -0.4f, "0");
                }
            }

            for (int i = 0; i < m_tenArray.Count; i++)
            {
                if (sender == m_tenArray[i] || sender == p_iOSConfirmButton)
                {
                    SetButton(sender, eventString, m_tenArray, m_tipsTen, m_composeTenArray, m_clickObj1, 10, -1f, -0.3f, "1");
                }
            }

            for (int i = 0; i < m_oneArray.Count; i++)
            {
                if (sender == m_oneArray[i] || sender == p_iOSConfirmButton)
                {
                    SetButton(sender, eventString, m_oneArray, m_tipsOne, m_composeOneArray, m_clickObj2, 1, -0.5f, 0.35f, "2");
                }
            }
            // After a tablet tap in the prompt round, the marker moves to the first column, from
            // thousands down, whose selection is not yet the right digit. Confirm is enabled only
            // when all four are right.
            if (ResourceManager.Instance.p_promptLevel && m_jinshouzhi && m_currentLevel == 0)
            {
                // After confirm commits the columns, AdjustObj has already destroyed the marker
                // and there is nothing left to place.
                if (sender == p_iOSConfirmButton)
                {
                    return;
                }
                // Tracing 3205: until thousands index 3 is selected, the marker stays there; next
                // comes hundreds index 2, then tens index 0 (its zero object), then ones index 5.
                if (m_clickObj3 == null || m_clickObj3 != m_thousandArray[m_randomPetal[m_currentTest] / 1000])
                {
                    ChangeiOSConfirmButton(false);
                    m_jinshouzhi.transform.position = m_thousandArray[m_randomPetal[m_currentTest] / 1000].transform.position;
                }
                else if (m_clickObj == null || m_clickObj != m_hundredArray[m_randomPetal[m_currentTest] % 1000 / 100])
                {
                    ChangeiOSConfirmButton(false);
                    m_jinshouzhi.transform.position = m_hundredArray[m_randomPetal[m_currentTest] % 1000 / 100].transform.position;
                }
                else if (m_clickObj1 == null || m_clickObj1 != m_tenArray[m_randomPetal[m_currentTest] % 100 / 10])
                {
                    ChangeiOSConfirmButton(false);
                    m_jinshouzhi.transform.position = m_tenArray[m_randomPetal[m_currentTest] % 100 / 10].transform.position;
                }
                else if (m_clickObj2 == null || m_clickObj2 != m_oneArray[m_randomPetal[m_currentTest] % 10])
                {
                    ChangeiOSConfirmButton(false);
                    m_jinshouzhi.transform.position = m_oneArray[m_randomPetal[m_currentTest] % 10].transform.position;
                }
                else
                {
                    ChangeiOSConfirmButton(true);
                    m_jinshouzhi.transform.position = p_iOSConfirmButton.transform.position;
                }
            }
            else if (m_clickObj != null && m_clickObj1 != null && m_clickObj2 != null && m_clickObj3 != null)
            {
                // Outside the prompt round, confirm is enabled once every column has some
                // selection.
                ChangeiOSConfirmButton(true);
            }
        }
        else if (m_jinshouzhi)
        {
            // Prompt round off tablet, handled in column order. After a correct commit m_clickNum
            // has already dropped, so the next block sees the same sender as "wrong" for the next
            // column and moves the marker onto that column's target before returning.
            if (m_clickNum == 4)
            {
               
                // A wrong thousands object, or any event from another column, only puts the marker
                // back on the target and stops.
                if (sender != m_thousandArray[m_randomPetal[m_currentTest] / 1000])
                {
                    m_jinshouzhi.transform.position = m_thousandArray[m_randomPetal[m_currentTest] / 1000].transform.position;
                    return;
                }
                // Hundreds colliders are turned back on before the commit so the next step can be
                // clicked.
                if (sender == m_thousandArray[m_randomPetal[m_currentTest] / 1000])
                {
                    for (int i = 0; i < m_hundredArray.Count; i++)
                    {
                        m_hundredArray[i].GetComponent<BoxCollider2D>().enabled = true;
                    }
                    SetButton(sender, eventString, m_thousandArray, m_tipsThousand, m_composeThousandArray, m_clickObj3, 1000, -0.8f, 0, "3");
                }
                   
            }
            // Runs in the same call after a thousands commit lowered m_clickNum to 3; see the note
            // above.
            if (m_clickNum == 3)
            {
                if (sender != m_hundredArray[m_randomPetal[m_currentTest] % 1000 / 100])
                {
                    m_jinshouzhi.transform.position = m_hundredArray[m_randomPetal[m_currentTest] % 1000 / 100].transform.position;
                    return;
                }
                if (sender == m_hundredArray[m_randomPetal[m_currentTest] % 1000 / 100])
                {
                    for (int i = 0; i < m_tenArray.Count; i++)
                    {
                        m_tenArray[i].GetComponent<BoxCollider2D>().enabled = true;
                    }
                    SetButton(sender, eventString, m_hundredArray, m_tipsHundred, m_composeHundredArray, m_clickObj, 100, -1.15f, -0.4f, "0");
                }
            }
            if (m_clickNum == 2)
            {
                if (sender != m_tenArray[m_randomPetal[m_currentTest] % 100 / 10])
                {
                    m_jinshouzhi.transform.position = m_tenArray[m_randomPetal[m_currentTest] % 100 / 10].transform.position;
                    return;
                }
                if (sender == m_tenArray[m_randomPetal[m_currentTest] % 100 / 10])
                {
                    for (int i = 0; i < m_oneArray.Count; i++)
                    {
                        m_oneArray[i].GetComponent<BoxCollider2D>().enabled = true;
                    }
                    SetButton(sender, eventString, m_tenArray, m_tipsTen, m_composeTenArray, m_clickObj1, 10, -1f, -0.3f, "1");
                }
            }
            // The last column needs no colliders re-enabled; the commit here brings m_clickNum to
            // 0 and SetButton starts AdjustObj.
            if (m_clickNum == 1)
            {
                if (sender != m_oneArray[m_randomPetal[m_currentTest] % 10])
                {
                    m_jinshouzhi.transform.position = m_oneArray[m_randomPetal[m_currentTest] % 10].transform.position;
                    return;
                }

                if (sender == m_oneArray[m_randomPetal[m_currentTest] % 10])
                {
                    SetButton(sender, eventString, m_oneArray, m_tipsOne, m_composeOneArray, m_clickObj2, 1, -0.5f, 0.35f, "2");
                }
            }
        }
        else
        {
            // Desktop without a prompt: any column may be committed in any order with a single
            // press.
            for (int i = 0; i < m_thousandArray.Count; i++)
            {
                if (sender == m_thousandArray[i] || sender == p_iOSConfirmButton)
                {
                    SetButton(sender, eventString, m_thousandArray, m_tipsThousand, m_composeThousandArray, m_clickObj3, 1000, -0.8f, 0, "3");
                }
            }
            for (int i = 0; i < m_hundredArray.Count; i++)
            {
                if (sender == m_hundredArray[i] || sender == p_iOSConfirmButton)
                {
                    SetButton(sender, eventString, m_hundredArray, m_tipsHundred, m_composeHundredArray, m_clickObj, 100, -1.15f, -0.4f, "0");
                }
            }

            for (int i = 0; i < m_tenArray.Count; i++)
            {
                if (sender == m_tenArray[i] || sender == p_iOSConfirmButton)
                {
                    SetButton(sender, eventString, m_tenArray, m_tipsTen, m_composeTenArray, m_clickObj1, 10, -1f,-0.3f, "1");
                }
            }

            for (int i = 0; i < m_oneArray.Count; i++)
            {
                if (sender == m_oneArray[i] || sender == p_iOSConfirmButton)
                {
                    SetButton(sender, eventString, m_oneArray, m_tipsOne, m_composeOneArray, m_clickObj2, 1,-0.5f,0.35f, "2");
                }
            }
        }
    }

    /// <summary>
    /// Handles one event for one column. Temp is the column list, Tip its tooltip, AddTemp its
    /// compose list and ClickObj the column's current tablet selection, passed by value. Unit is
    /// the column's place value, X and Y offset the tooltip, and clikName chooses which m_clickObj
    /// field to update. Hover highlights items 1 to i; a commit locks the column and records items
    /// 1 to i as its digit.
    /// </summary>
    private void SetButton(GameObject sender, string eventString, List<GameObject> Temp, GameObject Tip, List<GameObject> AddTemp, GameObject ClickObj, int Unit, float X, float Y , string clikName)
    {
        // The loop looks for the index i of the object that raised the event.
        for (int i = 0; i < Temp.Count; i++)
        {
            // Desktop hover: a zero object shows its "R" child, while item i shows a tooltip with
            // i and lights the Colour of items 1 to i.
            if (eventString == "enter" && sender == Temp[i] && !ResourceManager.Instance.isTablet)
            {
                if (i == 0)
                {
                    Temp[0].transform.Find("R").gameObject.SetActive(true);
                }
                else
                {
                    Tip.SetActive(true);
                    // Item names are value strings, so dividing by Unit gives the index back:
                    // "300" / 100 = 3.
                    Tip.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(Temp[i].name) / Unit).ToString();
                    Tip.transform.position = new Vector3(Temp[i].transform.position.x + X, Temp[i].transform.position.y + Y, 0);
                }
                // Starts at 1 because the zero object has no Colour child used here.
                for (int j = 1; j <= i; j++)
                {
                    Temp[j].transform.Find("Colour").gameObject.SetActive(true);
                }
            }
            // Desktop hover end undoes the enter highlight.
            if (eventString == "exit" && sender == Temp[i] && !ResourceManager.Instance.isTablet)
            {
                if (i == 0)
                {
                    Temp[0].transform.Find("R").gameObject.SetActive(false);
                }
                else
                {
                    Tip.SetActive(false);
                }
                for (int j = 1; j <= i; j++)
                {
                    Temp[j].transform.Find("Colour").gameObject.SetActive(false);
                }
            }

            // Tablet tap, or drag-over: selects an object without committing it.
            if (eventString == "down" || eventString == "enter")
            {
                // Only the tapped object matches; confirm presses skip this block.
                if (sender == Temp[i] && ResourceManager.Instance.isTablet)
                {
                    if (i == 0)
                    {
                        Tip.SetActive(false);
                        Temp[0].transform.Find("R").gameObject.SetActive(true);
                    }
                    else
                    {
                        Temp[0].transform.Find("R").gameObject.SetActive(false);
                        Tip.SetActive(true);
                        Tip.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(Temp[i].name) / Unit).ToString();
                        Tip.transform.position = new Vector3(Temp[i].transform.position.x + X, Temp[i].transform.position.y + Y, 0);
                    }
                    // Unlike desktop, items above i are switched off explicitly, since there is no
                    // exit event to clear an earlier, higher selection.
                    for (int j = 1; j < Temp.Count; j++)
                    {
                        if (j <= i)
                        {
                            Temp[j].transform.Find("Colour").gameObject.SetActive(true);
                        }
                        else
                        {
                            Temp[j].transform.Find("Colour").gameObject.SetActive(false);
                        }
                    }

                    // The selection is stored in the m_clickObj field chosen by clikName; the
                    // assignment to ClickObj only changes the local copy.
                    if (ResourceManager.Instance.isTablet)
                    {
                        ClickObj = sender;
                        if (clikName == "0")
                        {
                            m_clickObj = sender;
                        }
                        else if (clikName == "1")
                        {
                            m_clickObj1 = sender;
                        }
                        else if (clikName == "2")
                        {
                            m_clickObj2 = sender;
                        }
                        else if (clikName == "3")
                        {
                            m_clickObj3 = sender;
                        }
                    }
                }
            }

            // Commit: a desktop press on an object of this column, or a tablet confirm press at
            // the index of this column's stored selection.
            if ((eventString == "down" && sender == Temp[i] && !ResourceManager.Instance.isTablet) || 
                (eventString == "down" && sender == p_iOSConfirmButton && Temp[i] == ClickObj && ResourceManager.Instance.isTablet))
            {
                // Clearing the field here stops the caller's repeated calls from committing the
                // same column again.
                if (ResourceManager.Instance.isTablet)
                {
                    if (clikName == "0")
                    {
                        m_clickObj = null;
                    }
                    else if (clikName == "1")
                    {
                        m_clickObj1 = null;
                    }
                    else if (clikName == "2")
                    {
                        m_clickObj2 = null;
                    }
                    else if (clikName == "3")
                    {
                        m_clickObj3 = null;
                    }
                    ClickObj = null;
                    ChangeiOSConfirmButton(false);
                }
                // The column counts as committed whichever index was chosen.
                m_clickNum--;
                
                // Every object in the column loses its handlers and collider so it cannot be
                // picked again. For i = 0 the zero object stays and shows "R", and the compose
                // list stays empty. For i > 0 the zero object is destroyed and items 1 to i go
                // into AddTemp, so AddTemp.Count equals i.
                int num = Temp.Count;
                for (int j = 0; j < num; j++)
                {
                    if (i == 0)
                    {
                        if (j == 0)
                        {
                            Destroy(Temp[0].GetComponent<OnMouseAction>());
                            Destroy(Temp[0].GetComponent<BoxCollider2D>());
                            Temp[0].transform.Find("R").gameObject.SetActive(true);
                        }
                        else
                        {
                            Destroy(Temp[j].GetComponent<OnMouseAction>());
                            Destroy(Temp[j].GetComponent<BoxCollider2D>());
                        }
                    }
                    else
                    {
                        if (j == 0)
                        {
                            Destroy(Temp[0]);
                        }
                        else
                        {
                            Destroy(Temp[j].GetComponent<OnMouseAction>());
                            Destroy(Temp[j].GetComponent<BoxCollider2D>());
                            if (j <= i)
                            {
                                AddTemp.Add(Temp[j]);
                            }
                        }
                    }
                }

                // The fourth commit starts the checking sequence.
                if (m_clickNum < 1)
                {
                    AdjustObj();
                }
            }
        }
    }

    /// <summary>
    /// Resets the round after redo: the result is marked incorrect, then the round is rebuilt with
    /// the same target number.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Tears down the current round and rebuilds it for m_currentTest. Composed objects, the count
    /// text and the whole m_petalParent, with its column objects and marker, are destroyed, and the
    /// selections and lists are cleared before BuildSectionUI refills them.
    /// </summary>
    protected override void NewTest()
    {
        for (int i = 0; i < m_composeThousandArray.Count; i++)
        {
            Destroy(m_composeThousandArray[i]);
        }
        for (int i = 0; i < m_composeHundredArray.Count; i++)
        {
            Destroy(m_composeHundredArray[i]);
        }
        for (int i = 0; i < m_composeTenArray.Count; i++)
        {
            Destroy(m_composeTenArray[i]);
        }
        for (int i = 0; i < m_composeOneArray.Count; i++)
        {
            Destroy(m_composeOneArray[i]);
        }
        // m_moveText exists only during the checking chain, hence the check.
        if (m_moveText)
            Destroy(m_moveText);
        Destroy(m_petalParent);

        m_clickObj = null;
        m_clickObj1 = null;
        m_clickObj2 = null;
        m_clickObj3 = null;

        m_composeThousandArray.Clear();
        m_composeHundredArray.Clear();
        m_composeTenArray.Clear();
        m_composeOneArray.Clear();

        m_thousandArray.Clear();
        m_hundredArray.Clear();
        m_tenArray.Clear();
        m_oneArray.Clear();

        // m_duringAnimation is cleared only after the new round is built, so no input reaches
        // half-built lists.
        BuildSectionUI();
        m_duringAnimation = false;
    }

    /// <summary>
    /// Reports the checked result to the player and status bar.
    /// </summary>
    private void Finish()
    {
		if (m_currentTestIsCorrect) 
		{
            // A success in the prompt round turns prompting off without advancing m_currentTest,
            // so that success does not count toward progress.
            if (ResourceManager.Instance.p_promptLevel && m_currentLevel == 0)
            {
                ResourceManager.Instance.p_promptLevel = false;
            }
            else
            {
				m_currentTest++;
            }
            // Progress is counted successes over m_maxTest; after 3 it is 3 / 7, about 0.43.
            float percentageToGoal = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentageToGoal);
        }
        else 
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
    }
    
    /// <summary>
    /// Runs once all four columns are committed. It blocks input, removes the marker, tooltips and
    /// every object not in a compose list, pads the target text with zeros, then starts the
    /// column-by-column check at thousands.
    /// </summary>
    private void AdjustObj()
    {
        m_duringAnimation = true;

        if (m_jinshouzhi)
        {
            Destroy(m_jinshouzhi);
        }

        // The tooltips are hidden because every uncomposed object is about to be destroyed.
        m_tipsThousand.SetActive(false);
        m_tipsHundred.SetActive(false);
        m_tipsTen.SetActive(false);
        m_tipsOne.SetActive(false);
        // Keeps only the thousands objects that were committed; chosen zero objects and unpicked
        // items are destroyed.
        for (int i = 0; i < m_thousandArray.Count; i++)
        {
            bool isComposed = false;
            for (int j = 0; j < m_composeThousandArray.Count; j++)
            {
                if (m_thousandArray[i] == m_composeThousandArray[j])
                {
                    isComposed = true;
                }
            }
            if (!isComposed)
            {
                Destroy(m_thousandArray[i]);
            }
        }
        // Survivors are still referenced by the compose lists, so clearing the column list loses
        // nothing.
        m_thousandArray.Clear();

        for (int i = 0; i < m_hundredArray.Count; i++)
        {
            bool isComposed = false;
            for (int j = 0; j < m_composeHundredArray.Count; j++)
            {
                if (m_hundredArray[i] == m_composeHundredArray[j])
                {
                    isComposed = true;
                }
            }
            if (!isComposed)
            {
                Destroy(m_hundredArray[i]);
            }
        }
        m_hundredArray.Clear();

        for (int i = 0; i < m_tenArray.Count; i++)
        {
            bool isComposed = false;
            for (int j = 0; j < m_composeTenArray.Count; j++)
            {
                if (m_tenArray[i] == m_composeTenArray[j])
                {
                    isComposed = true;
                }
            }
            if (!isComposed)
            {
                Destroy(m_tenArray[i]);
            }
        }
        m_tenArray.Clear();

        for (int i = 0; i < m_oneArray.Count; i++)
        {
            bool isComposed = false;
            for (int j = 0; j < m_composeOneArray.Count; j++)
            {
                if (m_oneArray[i] == m_composeOneArray[j])
                {
                    isComposed = true;
                }
            }
            if (!isComposed)
            {
                Destroy(m_oneArray[i]);
            }
        }
        m_oneArray.Clear();

        // Blank leading places become "0" so each place has a digit to compare. A target of 57
        // becomes "0,", "0", "5", "7", which matches a count text of "0," for an empty thousands
        // column.
        if (m_text.transform.Find("TextThousand").GetComponent<TextMesh>().text == string.Empty)
            m_text.transform.Find("TextThousand").GetComponent<TextMesh>().text = "0,";
        if (m_text.transform.Find("TextHundred").GetComponent<TextMesh>().text == string.Empty)
            m_text.transform.Find("TextHundred").GetComponent<TextMesh>().text = "0";
        if (m_text.transform.Find("TextTen").GetComponent<TextMesh>().text == string.Empty)
            m_text.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
        if (m_text.transform.Find("TextOne").GetComponent<TextMesh>().text == string.Empty)
            m_text.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";


        // The checking chain starts at thousands; SetTextColor moves it on to hundreds, tens and
        // ones.
        m_status = "thousand";
        m_floor.SetActive(true);
        m_text.transform.Find("Floor").gameObject.SetActive(true);
        // Starts the check for the first column.
        StartDrawLines();
    }

    /////判断状态并初始位置/////
    void StartDrawLines()
    {
        // Sets up the check of the column named by m_status. It clones the target text as a count
        // text showing the compose list's Count, places it beside the middle of that column's
        // stack, moves the floor under the column and fades the other columns to 25% opacity. Then
        // either lines are drawn from each composed object (MoveDrawLines), or, for an empty
        // column, the zero text slides in (MoveZeroText).
        switch (m_status)
        {
            case "thousand":
                // The clone carries the target text's layout; its digits are overwritten below.
                m_moveText = Instantiate(m_text);
                m_moveText.transform.Find("Floor").gameObject.SetActive(false);
                // The thousands count uses the same "N," format as the target text, for example
                // "3,".
                m_moveText.transform.Find("TextThousand").GetComponent<TextMesh>().text = (m_composeThousandArray.Count).ToString() + ",";
                m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text = "0";
                m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
                m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
                // The digit being checked is solid blue and the lower places are half transparent.
                m_moveText.transform.Find("TextThousand").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
                m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
                m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
                m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);

                // The count text goes 2.5 left of the column, at the height of the stack's middle.
                float Y1 = -2.45f;
                // The vertical spacing used here is 0.55 per item.
                float X1 = m_randomPetalPos[m_currentTest, 0] * 3 - 3.5f - 2.5f;
                // An empty column has no lines. The text goes directly over the column, lower, and
                // MoveZeroText later slides it 2 to the left.
                if (m_composeThousandArray.Count == 0)
                {
                    m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text = "0";
                    Y1 = -2.45f - 1.0f;
                    X1 = m_randomPetalPos[m_currentTest, 0] * 3 - 3.5f; ;
                }
                else if (m_composeThousandArray.Count % 2 == 0)
                {
                    // An even count is centred between the two middle items: for 4, Y1 = -3.45 + 2
                    // * 0.55 - 0.275 = -2.625.
                    Y1 = -3.45f + (m_composeThousandArray.Count / 2) * 0.55f - 0.275f;
                }
                else
                {
                    Y1 = -3.45f + (m_composeThousandArray.Count / 2) * 0.55f ;
                }
                // The text stays hidden until the lines are almost done (MoveDrawLines) or until
                // MoveZeroText shows it.
                m_moveText.transform.position = new Vector3(X1, Y1, 0);
                m_moveText.SetActive(false);
                // Only x follows the column; the floor keeps its height.
                m_floor.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 0] * 3 - 3.5f, m_floor.transform.position.y, 0);    //x
                m_floor.transform.localScale = new Vector3(0.8f, 0.8f, 0);      
                // The marker under the target digits points at the place being checked.
                m_text.transform.Find("Floor").position = m_text.transform.Find("TextThousand").position;

                // Each committed thousands object becomes the start of one line.
                if (m_composeThousandArray.Count > 0)
                {
                    for (int i = 0; i < m_composeThousandArray.Count; i++)
                    {
                        m_lineStartPos.Add(m_composeThousandArray[i]);
                    }
                }
                //colour
                for (int i = 0; i < m_composeThousandArray.Count; i++)
                {
                    // The checked column is fully opaque and the others are faded to a quarter.
                    m_composeThousandArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    m_composeThousandArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                }
                for (int i = 0; i < m_composeHundredArray.Count; i++)
                {
                    m_composeHundredArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                    m_composeHundredArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                }
                for (int i = 0; i < m_composeTenArray.Count; i++)
                {
                    m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                    m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                }
                for (int i = 0; i < m_composeOneArray.Count; i++)
                {
                    m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                    m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                }
                break;
            // Same steps for hundreds, with stack spacing 142.5 / 200 = 0.7125 and the thousands
            // place blank in the count text.
            case "hundred":
                // A fresh clone is made because SetTextColor destroyed the thousands one.
                m_moveText = Instantiate(m_text);
                m_moveText.transform.Find("Floor").gameObject.SetActive(false);
                m_moveText.transform.Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
                m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text = m_composeHundredArray.Count.ToString();
                m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
                m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
                m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
                m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
                m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);


                // Below, for 4 items, Y1 = -3.35 + 2 * 0.7125 - 0.35625 = -2.28125.
                X1 = m_randomPetalPos[m_currentTest, 1] * 3 - 3.5f - 2.5f;
                Y1 = -3.35f;
                // An empty column again skips the lines and uses MoveZeroText.
                if (m_composeHundredArray.Count == 0)
                {
                    m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text = "0";
                    Y1 = -3.35f ;
                    X1 = m_randomPetalPos[m_currentTest, 1] * 3 - 3.5f; ;
                }
                else if (m_composeHundredArray.Count % 2 == 0)
                {
                    Y1 = -3.35f + (m_composeHundredArray.Count / 2) * (142.5f / 200.0f) - (142.5f / 400);
                }
                else
                {
                    Y1 = -3.35f + (m_composeHundredArray.Count / 2) * (142.5f / 200.0f) ;
                }
                m_moveText.transform.position = new Vector3(X1, Y1, 0);
                m_moveText.SetActive(false);
                m_floor.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 1] * 3 - 3.5f, m_floor.transform.position.y, 0);
                // Hundreds, tens and ones share this narrower floor scale; thousands set 0.8 wide.
                m_floor.transform.localScale = new Vector3(0.5f, 0.8f, 0);    
                m_text.transform.Find("Floor").position = m_text.transform.Find("TextHundred").position;


                if (m_composeHundredArray.Count > 0)
                {
                    for (int i = 0; i < m_composeHundredArray.Count; i++)
                    {
                        m_lineStartPos.Add(m_composeHundredArray[i]);
                    }
                }
                for (int i = 0; i < m_composeThousandArray.Count; i++)
                {
                    m_composeThousandArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                    m_composeThousandArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                }
                // Only the hundreds items are fully opaque during this step.
                for (int i = 0; i < m_composeHundredArray.Count; i++)
                {
                    m_composeHundredArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    m_composeHundredArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                }
                for (int i = 0; i < m_composeTenArray.Count; i++)
                {
                    m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                    m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                }
                for (int i = 0; i < m_composeOneArray.Count; i++)
                {
                    m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                    m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                }
                break;
            // Same steps for tens; only the tens and ones places are written.
            case "ten":
                m_moveText = Instantiate(m_text);
                m_moveText.transform.Find("Floor").gameObject.SetActive(false);
                m_moveText.transform.Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
                m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
                // For example, 2 committed tens items show "2" followed by "0" in the ones place.
                m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().text = m_composeTenArray.Count.ToString();
                m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
                m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7,120,229,255);
				m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
                // Horizontal placement matches the other columns: 2.5 left of the stack.
                X1 = m_randomPetalPos[m_currentTest, 2] * 3 - 3.5f - 2.5f;
                Y1 = -3.35f;
                if (m_composeTenArray.Count == 0)
                {
                    m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
                    Y1 = -3.35f ;
                    X1 = m_randomPetalPos[m_currentTest, 2] * 3 - 3.5f;
                }
                else if (m_composeTenArray.Count % 2 == 0)
                {
                    Y1 = -3.35f + (m_composeTenArray.Count / 2) * (142.5f / 200.0f) - (142.5f / 400);
                }
                else
                {
                    Y1 = -3.35f + (m_composeTenArray.Count / 2) * (142.5f / 200.0f) ;
                }
                m_moveText.transform.position = new Vector3(X1, Y1, 0);
                m_moveText.SetActive(false);
                // The floor keeps the scale set by the hundreds step.
                m_floor.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 2] * 3 - 3.5f, m_floor.transform.position.y, 0);
                m_text.transform.Find("Floor").position = m_text.transform.Find("TextTen").position;


                if (m_composeTenArray.Count > 0)
                {
                    for (int i = 0; i < m_composeTenArray.Count; i++)
                    {
                        m_lineStartPos.Add(m_composeTenArray[i]);
                    }
                }
                for (int i = 0; i < m_composeThousandArray.Count; i++)
                {
                    m_composeThousandArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                    m_composeThousandArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                }
                for (int i = 0; i < m_composeHundredArray.Count; i++)
                {
                    m_composeHundredArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                    m_composeHundredArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                }
                // Only the tens items are fully opaque during this step.
                for (int i = 0; i < m_composeTenArray.Count; i++)
                {
                    m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                }
                for (int i = 0; i < m_composeOneArray.Count; i++)
                {
                    m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                    m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                }
                break;
            // Same steps for ones, where the count text has just one digit.
            case "one":
                m_moveText = Instantiate(m_text);
                m_moveText.transform.Find("Floor").gameObject.SetActive(false);
                m_moveText.transform.Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
                m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
                m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().text = string.Empty;
                m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().text = m_composeOneArray.Count.ToString();
                m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7,120,229,255);
                X1 = m_randomPetalPos[m_currentTest, 3] * 3 - 3.5f - 2.5f;
                // The empty-column height is -3.7 here, while odd and even counts still start from
                // -3.35.
                Y1 = -3.7f;
                // An empty ones column also goes through MoveZeroText.
                if (m_composeOneArray.Count == 0)
                {
                    m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
                    Y1 = -3.7f ;
                    X1 = m_randomPetalPos[m_currentTest, 3] * 3 - 3.5f;
                }
                else if (m_composeOneArray.Count % 2 == 0)
                {
                    // With 3 ones, Y1 = -3.35 + 1 * 0.7125 = -2.6375.
                    Y1 = -3.35f + (m_composeOneArray.Count / 2) * (142.5f / 200.0f) - (142.5f / 400);
                }
                else
                {
                    Y1 = -3.35f + (m_composeOneArray.Count / 2) * (142.5f / 200.0f) ;
                }
                m_moveText.transform.position = new Vector3(X1, Y1, 0);
                m_moveText.SetActive(false);
                m_floor.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 3] * 3 - 3.5f, m_floor.transform.position.y, 0);
                m_text.transform.Find("Floor").position = m_text.transform.Find("TextOne").position;
                if (m_composeOneArray.Count > 0)
                {
                    for (int i = 0; i < m_composeOneArray.Count; i++)
                    {
                        m_lineStartPos.Add(m_composeOneArray[i]);
                    }
                }
                for (int i = 0; i < m_composeThousandArray.Count; i++)
                {
                    m_composeThousandArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                    m_composeThousandArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                }
                for (int i = 0; i < m_composeHundredArray.Count; i++)
                {
                    m_composeHundredArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                    m_composeHundredArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                }
                for (int i = 0; i < m_composeTenArray.Count; i++)
                {
                    m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                    m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                }
                // Only the ones items are fully opaque during this step.
                for (int i = 0; i < m_composeOneArray.Count; i++)
                {
                    m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                }
                break;
        }

        
        // One end object is made per start object at the same index, so drawBundleLines can pair
        // the two lists by index.
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            // The end object is an empty GameObject used only as a tween target; MoveDrawLines
            // destroys it.
            GameObject end = new GameObject("End" + i.ToString());

            end.transform.position = m_lineStartPos[i].transform.position;
            // Thousands ends start near the bottom of the sprite, 0.2 above its lower edge,
            // matching the start offset in drawBundleLines.
            if (m_status == "thousand")
            {
                // The end starts at the same point as the line start, so each line begins with
                // zero length.
                end.transform.position = new Vector3(m_lineStartPos[i].transform.position.x, m_lineStartPos[i].transform.position.y - m_lineStartPos[i].GetComponent<Renderer>().bounds.size.y / 2 +0.2f,0);
            }
            m_lineEndPos.Add(end);
        }
        // A list is non-empty exactly when the compose list for this column is, which was already
        // set above.
        if (m_lineStartPos.Count > 0)
        {
            StartCoroutine(MoveDrawLines());
        }
        else
        {
            MoveZeroText();
        }
    }

    /// <summary>
    /// Stretches the guide lines from the composed objects to the count text, shows the text, then
    /// clears the lines and moves on to MoveText. It is started only when m_lineStartPos holds at
    /// least one object.
    /// </summary>
    IEnumerator MoveDrawLines()
    {
        // Update now redraws every frame, so the lines follow the tweened end objects.
        m_isDrawLine = true;

        // All ends move together over 0.8 s to just right of the count text's ones digit; every
        // line in the column converges on one point.
        for (int i = 0; i < m_lineEndPos.Count; i++)
        {
            // For ones the lines end half an item height below the text; the other columns end at
            // the text's height, offset right by half an item width.
            if (m_status == "one")
            {
                iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_moveText.transform.Find("TextOne").position.x+ 0.5f, "y", m_moveText.transform.position.y - m_lineStartPos[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y / 2, "easeType", "linear", "time", 0.8f));
            }
            else
            {
                // This horizontal offset cancels the left-edge shift drawBundleLines applies to
                // end points.
                iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_moveText.transform.Find("TextOne").position.x + 0.5f + m_lineStartPos[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.x / 2, "y", m_moveText.transform.position.y, "easeType", "linear", "time", 0.8f));
            }
        }

        // The text appears at 0.6 s, before the 0.8 s tween ends, so it fades in as the lines
        // arrive.
        yield return new WaitForSeconds(0.6f);

        // The count text becomes visible here for the first time.
        m_moveText.SetActive(true);

        yield return new WaitForSeconds(0.9f);

        // Line drawing stops before the lines are destroyed, so Update cannot rebuild them from
        // lists that are being cleared.
        m_isDrawLine = false;
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        m_lineStartPos.Clear();
        for (int i = 0; i < m_lineEndPos.Count; i++)
        {
            Destroy(m_lineEndPos[i]);
        }
        m_lineEndPos.Clear();

        // Hands on to the common step that moves the count text under the target.
        MoveText();
    }

    /// <summary>
    /// Path for an empty column: shows the zero count text and slides it 2 to the left. iTween then
    /// calls MoveText by name on this object.
    /// </summary>
    void MoveZeroText()
    {
        m_moveText.SetActive(true);
        // iTween finds the callback by its method name, so renaming MoveText breaks this chain
        // without any compile error.
        iTween.MoveTo(m_moveText, iTween.Hash("x", m_moveText.transform.position.x - 2.0f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveText", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Moves the count text to 0.8 below the target digits over 0.5 s, then calls CompareText by
    /// name.
    /// </summary>
    void MoveText()
    {
        // The count text clones m_text's layout, so matching x lines up each digit under the same
        // place.
        iTween.MoveTo(m_moveText, iTween.Hash("x", m_text.transform.position.x, "y", m_text.transform.position.y - 0.8f, "easeType", "linear", "time", 0.5f, "oncomplete", "CompareText", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Compares the count for the column being checked with the target digit. A match lifts that
    /// digit onto the target in 0.2 s and calls SetTextColor; a mismatch turns the checked and
    /// lower places red, moves p_beaconMiddle to the wrong digit's x, drops the text to y = -5 and
    /// calls End, ending the round as a failure.
    /// </summary>
    void CompareText()
    {
        // Only the current place is compared; higher places were matched in earlier steps of the
        // chain.
        switch (m_status)
        {
            case "thousand":
                // Both thousands texts carry the comma, so "3," is compared with "3,".
                if (m_moveText.transform.Find("TextThousand").GetComponent<TextMesh>().text == m_text.transform.Find("TextThousand").GetComponent<TextMesh>().text)
                {
                    // Only the digit child moves, landing on the target digit.
                    iTween.MoveTo(m_moveText.transform.Find("TextThousand").gameObject, iTween.Hash("y", m_text.transform.Find("TextThousand").transform.position.y, "easeType", "linear", "time", 0.20f, "oncomplete", "SetTextColor", "onCompleteTarget", gameObject));
                }
                else
                {
                    // Higher places are already blank or confirmed green, so only this place and
                    // the ones below are coloured red.
                    m_moveText.transform.Find("TextThousand").GetComponent<TextMesh>().color = Color.red;
                    m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.red;
                    m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                    m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;

                    // Only the x of p_beaconMiddle follows the wrong digit; y and z are set to 0.
                    p_beaconMiddle.transform.position = new Vector3(m_moveText.transform.Find("TextThousand").position.x, 0.0f, 0.0f);

                    // The failing text drops out of view before End reports the failure.
                    iTween.MoveTo(m_moveText, iTween.Hash("y", -5.0f, "easeType", "linear", "time", 0.5f, "oncomplete", "End", "onCompleteTarget", gameObject));
                }
                break;
            case "hundred":
                // The same match-or-fail logic is repeated below for hundreds, tens and ones.
                if (m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text == m_text.transform.Find("TextHundred").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_moveText.transform.Find("TextHundred").gameObject, iTween.Hash("y", m_text.transform.Find("TextHundred").transform.position.y, "easeType", "linear", "time", 0.20f, "oncomplete", "SetTextColor", "onCompleteTarget", gameObject));
                }
                else
                {
                    m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.red;
                    m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                    m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;

                    p_beaconMiddle.transform.position = new Vector3(m_moveText.transform.Find("TextHundred").position.x, 0.0f, 0.0f);

                    iTween.MoveTo(m_moveText, iTween.Hash("y", -5.0f, "easeType", "linear", "time", 0.5f, "oncomplete", "End", "onCompleteTarget", gameObject));
                }
                break;
            case "ten":
                if (m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().text == m_text.transform.Find("TextTen").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_moveText.transform.Find("TextTen").gameObject, iTween.Hash("y", m_text.transform.Find("TextTen").transform.position.y, "easeType", "linear", "time", 0.20f, "oncomplete", "SetTextColor", "onCompleteTarget", gameObject));
                }
                else
                {
                    m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                    m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;

                    p_beaconMiddle.transform.position = new Vector3(m_moveText.transform.Find("TextTen").position.x, 0.0f, 0.0f);

                    iTween.MoveTo(m_moveText, iTween.Hash("y", -5.0f, "easeType", "linear", "time", 0.5f, "oncomplete", "End", "onCompleteTarget", gameObject));
                }
                break;
            case "one":
                if (m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().text == m_text.transform.Find("TextOne").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_moveText.transform.Find("TextOne").gameObject, iTween.Hash("y", m_text.transform.Find("TextOne").transform.position.y, "easeType", "linear", "time", 0.20f, "oncomplete", "SetTextColor", "onCompleteTarget", gameObject));
                }
                else
                {
                    m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;

                    p_beaconMiddle.transform.position = new Vector3(m_moveText.transform.Find("TextOne").position.x, 0.0f, 0.0f);

                    iTween.MoveTo(m_moveText, iTween.Hash("y", -5.0f, "easeType", "linear", "time", 0.5f, "oncomplete", "End", "onCompleteTarget", gameObject));
                }
                break;
        }
    }

    /// <summary>
    /// Closes the chain on a mismatch and reports failure through Finish.
    /// </summary>
    void End()
    {
        m_currentTestIsCorrect = false;
        Finish();
    }

    /// <summary>
    /// Callback after a matched digit lands. It colours the target digit green, removes the count
    /// text, advances m_status and, after a pause, restarts StartDrawLines for the next column;
    /// after ones it restores every composed object, hides the floor and reports success.
    /// </summary>
    void SetTextColor()
    {
        // Each case advances m_status one place; the ones case ends the chain.
        switch (m_status)
        {
            case "thousand":
                // This is the green of a confirmed digit; BuildSectionUI turns it back to black in
                // the next round.
                m_text.transform.Find("TextThousand").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1.0f);
                Destroy(m_moveText);
                m_status = "hundred";
                // A MoveTo with only a time moves nothing here and serves as a 0.5 s delay before
                // StartDrawLines is called by name.
                iTween.MoveTo(gameObject, iTween.Hash("time",0.5f, "oncomplete", "StartDrawLines", "onCompleteTarget", gameObject));
                break;
            case "hundred":
                m_text.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1.0f);
                Destroy(m_moveText);
                m_status = "ten";
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "StartDrawLines", "onCompleteTarget", gameObject));
                break;
            case "ten":
                m_text.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1.0f);
                Destroy(m_moveText);
                m_status = "one";
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "StartDrawLines", "onCompleteTarget", gameObject));
                break;
            // Last column: every place matched, so the whole number was built correctly.
            case "one":
                m_text.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1.0f);
                Destroy(m_moveText);
                // Composed objects of all columns go back to full opacity for the end state.
                for (int i = 0; i < m_composeThousandArray.Count; i++)
                {
                    m_composeThousandArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    m_composeThousandArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                }
                for (int i = 0; i < m_composeHundredArray.Count; i++)
                {
                    m_composeHundredArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    m_composeHundredArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                }
                for (int i = 0; i < m_composeTenArray.Count; i++)
                {
                    m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                }
                for (int i = 0; i < m_composeOneArray.Count; i++)
                {
                    m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                }
                m_floor.SetActive(false);
                m_text.transform.Find("Floor").gameObject.SetActive(false);
                // The result is set before Finish, which reads it.
                m_currentTestIsCorrect = true;
                Finish();
                break;
        }
    }

    /// <summary>
    /// Draws one line per start/end pair, matched by index, and is called every frame from Update
    /// while m_isDrawLine is set. tempStart must not be empty, since index 0 supplies the offset
    /// size.
    /// </summary>
    void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        // Destroys the lines from the last frame first so they do not pile up.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        var x = 0.0f;
        var y = 0.0f;
        // By default both ends shift left by half an item width, so lines leave from the item's
        // left edge.
        x = -tempStart[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.x / 2;
        // Ones lines leave from the top centre of the item: no x shift, and half the item height
        // up.
        if (m_status == "one" && m_composeOneArray.Count > 0)
        {
            y = m_composeOneArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y / 2;
            x = 0;
        }
        // Thousands lines leave 0.2 above the bottom of the whole sprite; their end y gets no
        // offset because the end object already started at that height.
        if (m_status == "thousand" && m_composeThousandArray.Count > 0)
        {
            y = -m_composeThousandArray[0].GetComponent<Renderer>().bounds.size.y / 2 + 0.2f;
        }

        // Start and end lists have the same length, since StartDrawLines made one end per start.
        for (int i = 0; i < tempStart.Count; i++)
        {
            if (m_status == "thousand") // 起点  微调位置+ 不是大小
            {
                linePoints[0] = new Vector2(tempStart[i].transform.position.x + x, tempStart[i].transform.position.y+y);
                linePoints[1] = new Vector2(tempEnd[i].transform.position.x + x, tempEnd[i].transform.position.y); // 结束  微调位置+ 不是大小
            }
            else
            {
                linePoints[0] = new Vector2(tempStart[i].transform.position.x + x, tempStart[i].transform.position.y + y);  // 起点  微调位置+ 不是大小
                linePoints[1] = new Vector2(tempEnd[i].transform.position.x + x, tempEnd[i].transform.position.y + y); // 结束  微调位置+ 不是大小
            }

            // Each line is 0.05 wide, uses the base class material and is drawn in the same blue
            // as the count text.
            line = new VectorLine("Line", linePoints, p_defaultMaterial,0.05f);


            line.SetColor(new Color32(7, 120, 229, 255));
            line.Draw();
            ListLines.Add(line);
        }
        // Once the VectorCanvas exists, it is switched to world space with sorting order 15 so the
        // lines draw above the sprites. The check against 15 makes this happen only once.
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
        {
            GameObject vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 15;
        }
    }
}
