/*
 * Runs a seven-question arithmetic game in which a UFO carries a start number through one or two
 * operator slots to a target number, and the player fills each slot by picking a labelled operator
 * button. Start restyles the bundle's prefabs and generates every problem for the current level up
 * front. BuildSectionUI then lays out the current problem under a single parent object, which
 * NewTest destroys and rebuilds. A picked button goes from MouseActions to MoveButton, and once
 * every slot is filled MoveUFO replays the sum from the button labels, compares the result text
 * with the target and calls Finish. m_duringAnimation blocks input from a pick until more picks
 * are allowed or NewTest clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LinearTransformFunctionManager : SectionManager {

    /// <summary>
    /// Root of every per-test object; destroying it in NewTest removes the line, slots, buttons,
    /// UFO and result clones together.
    /// </summary>
    private GameObject m_parent;
    /// <summary>
    /// Created once in InitGameVariables and not parented to m_parent, so it survives rebuilds;
    /// BuildSectionUI uses its bounds to stand the player on it.
    /// </summary>
    private GameObject m_downBK;
    /// <summary>
    /// Instance of the line prefab; its children "1" to "4" supply the start number, the slot
    /// positions and the target number.
    /// </summary>
    private GameObject m_line;
    private GameObject m_UFO;
    private GameObject m_digitButton;
    private List<GameObject> m_inputBox = new List<GameObject>();
    /// <summary>
    /// Stops in travel order: start, one or two operator slots, then target. It holds three entries
    /// at levels 0 to 2 and four at level 3 and above, and later code tests Count &gt; 3 to pick
    /// the two-step form.
    /// </summary>
    private List<GameObject> m_UFOPath = new List<GameObject>();
    /// <summary>
    /// Yellow buttons, all named "＋" whether their label reads plus or minus; the name only selects
    /// colour and slot.
    /// </summary>
    private List<GameObject> m_buttonAdd = new List<GameObject>();
    /// <summary>
    /// Green buttons, all named "×" whether their label reads times or divide.
    /// </summary>
    private List<GameObject> m_buttonDivision = new List<GameObject>();
    /// <summary>
    /// Tablet only: the object pressed and highlighted, which is committed when the press is
    /// released.
    /// </summary>
    private GameObject m_clickObj;

    /// <summary>
    /// Index into m_Num and m_sign; only Finish advances it, and only after a correct answer.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Number of problems generated, and the divisor for the progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Written by MoveUFO or RedoCurrentTest and read by Finish.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores all input.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Copied from GameController when the problems are generated; it chooses both the problem
    /// forms and the button layout.
    /// </summary>
    private int m_currentLevel;

    /// <summary>
    /// Per test, the operands followed by the result as the last element: [a, b, result] for
    /// one-step levels, [a, b, c, result] for two-step levels.
    /// </summary>
    private int[][] m_Num;
    /// <summary>
    /// Full-width operator symbols per test: one for levels 0 to 2, two for level 3 and above.
    /// </summary>
    private string[][] m_sign;
    /// <summary>
    /// Per test, 1 or 4 with equal odds.
    /// </summary>
    private int[] m_inputNum;

    /// <summary>
    /// Loaded in LoadAssetBundle; the text-bearing ones are restyled there before any instance is
    /// made.
    /// </summary>
    private GameObject m_BKPrefab;
    private GameObject m_DownBKPrefab;
    private GameObject m_digitButtonPrefab;
    private GameObject m_inputPrefab;
    private GameObject m_linePrefab;
    private GameObject m_buttonPrefab;
    private GameObject m_showNumPrefab;
    private GameObject m_UFOPrefab;
    
	/// <summary>
	/// Order matters: InitGameVariables reads m_BKPrefab and instantiates m_DownBKPrefab, so the
	/// bundle must be loaded first. BuildSectionUI then reads m_Num, m_sign, m_currentLevel and
	/// m_downBK.
	/// </summary>
	private void Start () {

        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();

        m_currentTest = 0;

        BuildSectionUI();
	}

	private void Update () {

	}

    protected override void LoadAssetBundle()
    {
        // Every TextMesh below gets this font together with its material, because the mesh renders
        // with the font's texture material.
        Font Font = ResourceManager.Instance.defaultChineseFont;

        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_BK");
        m_DownBKPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_DownBK");
        m_digitButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_digitButton");
        // This edits the loaded prefab asset itself, so every later Instantiate already carries
        // the font.
        m_digitButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = Font;
        m_digitButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = Font.material;

        // The digit button has ten children named "0" to "9", each with its own text.
        for (int i = 0; i < 10; i++)
        {
            m_digitButtonPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = Font;
            m_digitButtonPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = Font.material;
        }

        m_inputPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_input");
        m_inputPrefab.transform.Find("ten").Find("text").GetComponent<TextMesh>().font = Font;
        m_inputPrefab.transform.Find("ten").Find("text").GetComponent<MeshRenderer>().material = Font.material;
        m_inputPrefab.transform.Find("one").Find("text").GetComponent<TextMesh>().font = Font;
        m_inputPrefab.transform.Find("one").Find("text").GetComponent<MeshRenderer>().material = Font.material;

        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_line");
        // Only line children "1" and "4" show text; "2" and "3" serve only as positions for the
        // slot boxes.
        m_linePrefab.transform.Find("1").Find("text").GetComponent<TextMesh>().font = Font;
        m_linePrefab.transform.Find("1").Find("text").GetComponent<MeshRenderer>().material = Font.material;
        m_linePrefab.transform.Find("4").Find("text").GetComponent<TextMesh>().font = Font;
        m_linePrefab.transform.Find("4").Find("text").GetComponent<MeshRenderer>().material = Font.material;

        m_showNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_ShowNum");
        m_showNumPrefab.transform.Find("text").GetComponent<TextMesh>().font = Font;
        m_showNumPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = Font.material;

        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_button");
        m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font = Font;
        m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = Font.material;

        m_UFOPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_UFO");
        m_UFOPrefab.transform.Find("text").GetComponent<TextMesh>().font = Font;
        m_UFOPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = Font.material;
    }

    /// <summary>
    /// Generates all seven problems at once. NewTest and RedoCurrentTest rebuild the UI from these
    /// same arrays, so a redo shows the identical problem.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_duringAnimation = false;

        m_Num = new int[m_maxTest][];
        m_sign = new string[m_maxTest][];
        m_inputNum = new int[m_maxTest];

        for (int n = 0; n < m_maxTest; n++)
        {
            // Levels 0 to 2 are single-step problems stored as [a, b, result].
            if (m_currentLevel < 3)
            {
                m_Num[n] = new int[3];
                m_sign[n] = new string[1];
                if (m_currentLevel == 0)
                {
                    // Random.Range(0, 10) yields 0 to 9, so < 5 is an even split.
                    if (Random.Range(0, 10) < 5)
                    {
                        m_sign[n][0] = "＋";
                        // a is 1 to 9 and b is 1 to 4, so results run 2 to 13; for example 7＋3
                        // gives 10.
                        m_Num[n][0] = Random.Range(1, 10);
                        m_Num[n][1] = Random.Range(1, 5);
                        m_Num[n][2] = m_Num[n][0] + m_Num[n][1];
                    }
                    else
                    {
                        m_sign[n][0] = "－";
                        // The answer is drawn first and a is built from it, so a－b is always
                        // positive: b = 3 and answer 6 give 9－3 = 6.
                        m_Num[n][1] = Random.Range(1, 5);
                        m_Num[n][2] = Random.Range(1, 10);
                        m_Num[n][0] = m_Num[n][1] + m_Num[n][2];
                    }
                }
                else if (m_currentLevel == 1)
                {
                    if (Random.Range(0, 10) < 5)
                    {
                        m_sign[n][0] = "÷";
                        // a is built as b × answer so the division is exact: b = 4 and answer 3
                        // give 12÷4 = 3.
                        m_Num[n][1] = Random.Range(1, 6);
                        m_Num[n][2] = Random.Range(1, 5);
                        m_Num[n][0] = m_Num[n][1] * m_Num[n][2];
                    }
                    else
                    {
                        m_sign[n][0] = "×";
                        // a is 1 to 5 and b is 1 to 4, so products run up to 20.
                        m_Num[n][0] = Random.Range(1, 6);
                        m_Num[n][1] = Random.Range(1, 5);
                        m_Num[n][2] = m_Num[n][0] * m_Num[n][1];
                    }
                }
                else
                {
                    // Level 2 mixes all four forms with equal odds, using the same ranges as
                    // levels 0 and 1.
                    switch (Random.Range(0, 4))
                    {
                        case 0:
                            m_sign[n][0] = "＋";
                            m_Num[n][0] = Random.Range(1, 10);
                            m_Num[n][1] = Random.Range(1, 5);
                            m_Num[n][2] = m_Num[n][0] + m_Num[n][1];
                            break;
                        case 1:
                            m_sign[n][0] = "－";
                            m_Num[n][1] = Random.Range(1, 5);
                            m_Num[n][2] = Random.Range(1, 10);
                            m_Num[n][0] = m_Num[n][1] + m_Num[n][2];
                            break;
                        case 2:
                            m_sign[n][0] = "÷";
                            m_Num[n][1] = Random.Range(1, 6);
                            m_Num[n][2] = Random.Range(1, 5);
                            m_Num[n][0] = m_Num[n][1] * m_Num[n][2];
                            break;
                        case 3:
                            m_sign[n][0] = "×";
                            m_Num[n][0] = Random.Range(1, 6);
                            m_Num[n][1] = Random.Range(1, 5);
                            m_Num[n][2] = m_Num[n][0] * m_Num[n][1];
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // Level 3 and above: two steps [a, b, c, result], with × or ÷ first and ＋ or －
                // second.
                m_Num[n] = new int[4];
                m_sign[n] = new string[2];

                switch (Random.Range(0, 4))
                {
                    case 0:
                        m_sign[n][0] = "×";
                        m_sign[n][1] = "＋";
                        m_Num[n][0] = Random.Range(1, 6);
                        m_Num[n][1] = Random.Range(1, 6);
                        m_Num[n][2] = Random.Range(1, 6);
                        // For example 3, 4, 2 gives 3×4＋2 = 14.
                        m_Num[n][3] = m_Num[n][0] * m_Num[n][1] + m_Num[n][2];
                        break;
                    case 1:
                        m_sign[n][0] = "×";
                        m_sign[n][1] = "－";
                        m_Num[n][0] = Random.Range(1, 6);
                        m_Num[n][1] = Random.Range(1, 6);
                        // c is drawn below a×b so the result is at least 1. When a×b is 1,
                        // Range(1, 1) returns 1 and the result is 0.
                        m_Num[n][2] = Random.Range(1, m_Num[n][0] * m_Num[n][1]);
                        m_Num[n][3] = m_Num[n][0] * m_Num[n][1]- m_Num[n][2];
                        break;
                    case 2:
                        m_sign[n][0] = "÷";
                        m_sign[n][1] = "＋";
                        m_Num[n][0] = Random.Range(1, 6);
                        m_Num[n][1] = Random.Range(1, 6);
                        // The first operand becomes the product so the division is exact: 3 and 4
                        // give 12÷4 = 3, and the result is 3 + c.
                        m_Num[n][0] = m_Num[n][0] * m_Num[n][1];
                        m_Num[n][2] = Random.Range(1, 6);
                        m_Num[n][3] = m_Num[n][0] / m_Num[n][1] + m_Num[n][2];
                        break;
                    case 3:
                        m_sign[n][0] = "÷";
                        m_sign[n][1] = "－";
                        m_Num[n][0] = Random.Range(1, 6);
                        m_Num[n][1] = Random.Range(1, 6);
                        m_Num[n][0] = m_Num[n][0] * m_Num[n][1];
                        // c is drawn below the quotient; a quotient of 1 gives c = 1 and a result
                        // of 0.
                        m_Num[n][2] = Random.Range(1, m_Num[n][0] / m_Num[n][1]);
                        m_Num[n][3] = m_Num[n][0] / m_Num[n][1] - m_Num[n][2];
                        break;
                    default:
                        break;
                }
            }

            if (Random.Range(0, 10) < 5)
            {
                m_inputNum[n] = 1;
            }
            else
            {
                m_inputNum[n] = 4;
            }
        }

        // Swaps the scene background to this section's sprite and places the bottom bar at a fixed
        // height.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
        m_downBK = Instantiate(m_DownBKPrefab);
        m_downBK.transform.position = new Vector3(0, -5.6f, 0);

    }

    protected override void BuildSectionUI()
    {
        // A fresh root on every build, so NewTest can discard the whole previous layout with one
        // Destroy.
        m_parent = new GameObject("Parent");

        m_UFO = Instantiate(m_UFOPrefab);
        m_UFO.transform.position = new Vector3(-6, 4.2f, 0);
        m_UFO.transform.SetParent(m_parent.transform);

        m_line = Instantiate(m_linePrefab);
        m_line.transform.SetParent(m_parent.transform);

        // Stop 0 is line child "1", which shows the start number that the UFO picks up.
        m_UFOPath.Add(m_line.transform.Find("1").gameObject);
        // Stop 1 is a blank gray box at line point "2"; MoveButton writes a picked label into it.
        m_UFOPath.Add(Instantiate(m_showNumPrefab));
        m_UFOPath[1].transform.position = m_line.transform.Find("2").position;
        m_UFOPath[1].transform.SetParent(m_parent.transform);
        m_UFOPath[1].transform.Find("text").gameObject.SetActive(true);
        m_UFOPath[1].transform.Find("gray").gameObject.SetActive(true);
        m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text = string.Empty;

        // Only two-step levels get the second slot at point "3", giving four stops.
        if (m_currentLevel > 2)
        {
            m_UFOPath.Add(Instantiate(m_showNumPrefab));
            m_UFOPath[2].transform.position = m_line.transform.Find("3").position;
            m_UFOPath[2].transform.SetParent(m_parent.transform);
            m_UFOPath[2].transform.Find("text").gameObject.SetActive(true);
            m_UFOPath[2].transform.Find("gray").gameObject.SetActive(true);
            m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text = string.Empty;
        }

        // The final stop shows the last element of m_Num, which is the value MoveUFO's result must
        // match.
        m_UFOPath.Add(m_line.transform.Find("4").gameObject);
        m_line.transform.Find("4").Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][m_Num[m_currentTest].Length - 1].ToString();

        m_line.transform.Find("1").Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][0].ToString();

        // Levels 0 and 1 offer one row of choices with the correct operator, where the correct
        // operand is one option among several.
        if (m_currentLevel < 2)
        {
            if (m_sign[m_currentTest][0] == "＋")
            {
                // Labels ＋1 to ＋5 cover b's range of 1 to 4; x positions run -5, -3.75, -2.5,
                // -1.25, 0.
                for (int i = 0; i < 5; i++)
                {
                    m_buttonAdd.Add(Instantiate(m_buttonPrefab));
                    m_buttonAdd[i].name = "＋";
                    m_buttonAdd[i].transform.SetParent(m_parent.transform);
                    m_buttonAdd[i].transform.Find("yellow").gameObject.SetActive(true);
                    m_buttonAdd[i].transform.Find("text").GetComponent<TextMesh>().text = "＋" + (i + 1);
                    m_buttonAdd[i].transform.position = new Vector3(-5 + i * 1.25f, -4, 0);
                }
            }

            if (m_sign[m_currentTest][0] == "－")
            {
                for (int i = 0; i < 5; i++)
                {
                    m_buttonAdd.Add(Instantiate(m_buttonPrefab));
                    // Minus buttons are named "＋" too, so they share the yellow path. Only the
                    // label text carries the real operator, and MoveUFO parses it.
                    m_buttonAdd[i].name = "＋";
                    m_buttonAdd[i].transform.SetParent(m_parent.transform);
                    m_buttonAdd[i].transform.Find("yellow").gameObject.SetActive(true);
                    m_buttonAdd[i].transform.Find("text").GetComponent<TextMesh>().text = "－" + (i + 1);
                    m_buttonAdd[i].transform.position = new Vector3(-5 + i * 1.25f, -4, 0);
                }
            }

            // The green row sits above the yellow row, at y -2.75 instead of -4.
            if (m_sign[m_currentTest][0] == "×")
            {
                for (int i = 0; i < 5; i++)
                {
                    m_buttonDivision.Add(Instantiate(m_buttonPrefab));
                    m_buttonDivision[i].name = "×";
                    m_buttonDivision[i].transform.SetParent(m_parent.transform);
                    m_buttonDivision[i].transform.Find("green").gameObject.SetActive(true);
                    m_buttonDivision[i].transform.Find("text").GetComponent<TextMesh>().text = "×" + (i + 1);
                    m_buttonDivision[i].transform.position = new Vector3(-5 + i * 1.25f, -2.75f, 0);
                }
            }

            if (m_sign[m_currentTest][0] == "÷")
            {
                // Only the divisors of a are offered: a = 12 gives ÷1, ÷2, ÷3, ÷4, ÷6, ÷12, which
                // is six buttons.
                List<int> x = new List<int>();
                for (int i = 1; i <= m_Num[m_currentTest][0]; i++)
                {
                    if (m_Num[m_currentTest][0] % i == 0)
                    {
                        x.Add(i);
                    }
                }
                for (int i = 0; i < x.Count; i++)
                {
                    m_buttonDivision.Add(Instantiate(m_buttonPrefab));
                    m_buttonDivision[i].name = "×";
                    m_buttonDivision[i].transform.SetParent(m_parent.transform);
                    m_buttonDivision[i].transform.Find("green").gameObject.SetActive(true);
                    m_buttonDivision[i].transform.Find("text").GetComponent<TextMesh>().text = "÷" + x[i];
                    m_buttonDivision[i].transform.position = new Vector3(-5 + i * 1.25f, -2.75f, 0);

                    // With fewer than four divisors, the row is padded after the last divisor up
                    // to five buttons with "×j" decoys, where j is the position. For example, a =
                    // 4 gives ÷1, ÷2, ÷4, ×3, ×4.
                    if (x.Count < 4 && i == x.Count - 1)
                    {
                        for (int j = i + 1; j < 5; j++)
                        {
                            m_buttonDivision.Add(Instantiate(m_buttonPrefab));
                            m_buttonDivision[j].name = "×";
                            m_buttonDivision[j].transform.SetParent(m_parent.transform);
                            m_buttonDivision[j].transform.Find("green").gameObject.SetActive(true);
                            m_buttonDivision[j].transform.Find("text").GetComponent<TextMesh>().text = "×" + j;
                            m_buttonDivision[j].transform.position = new Vector3(-5 + j * 1.25f, -2.75f, 0);
                        }
                    }
                }
            }
        }
        else if (m_currentLevel == 2)
        {
            // Level 2 shows the correct operand b and the player picks the operator: plus or minus
            // here, times or divide below.
            if (m_sign[m_currentTest][0] == "＋" || m_sign[m_currentTest][0] == "－")
            {
                m_buttonAdd.Add(Instantiate(m_buttonPrefab));
                m_buttonAdd[0].name = "＋";
                m_buttonAdd[0].transform.SetParent(m_parent.transform);
                m_buttonAdd[0].transform.Find("yellow").gameObject.SetActive(true);
                m_buttonAdd[0].transform.Find("text").GetComponent<TextMesh>().text = "＋" + m_Num[m_currentTest][1];
                m_buttonAdd[0].transform.position = new Vector3(-5, -4, 0);

                m_buttonAdd.Add(Instantiate(m_buttonPrefab));
                m_buttonAdd[1].name = "＋";
                m_buttonAdd[1].transform.SetParent(m_parent.transform);
                m_buttonAdd[1].transform.Find("yellow").gameObject.SetActive(true);
                m_buttonAdd[1].transform.Find("text").GetComponent<TextMesh>().text = "－" + m_Num[m_currentTest][1];
                m_buttonAdd[1].transform.position = new Vector3(-3.75f, -4, 0);
            }
            else
            {
                m_buttonDivision.Add(Instantiate(m_buttonPrefab));
                m_buttonDivision[0].name = "×";
                m_buttonDivision[0].transform.SetParent(m_parent.transform);
                m_buttonDivision[0].transform.Find("green").gameObject.SetActive(true);
                m_buttonDivision[0].transform.Find("text").GetComponent<TextMesh>().text = "×" + m_Num[m_currentTest][1];
                m_buttonDivision[0].transform.position = new Vector3(-5, -2.75f, 0);

                m_buttonDivision.Add(Instantiate(m_buttonPrefab));
                m_buttonDivision[1].name = "×";
                m_buttonDivision[1].transform.SetParent(m_parent.transform);
                m_buttonDivision[1].transform.Find("green").gameObject.SetActive(true);
                m_buttonDivision[1].transform.Find("text").GetComponent<TextMesh>().text = "÷" + m_Num[m_currentTest][1];
                m_buttonDivision[1].transform.position = new Vector3(-3.75f, -2.75f, 0);
            }
        }
        else
        {
            // Level 3 and above: a green pair with b for the first step and a yellow pair with c
            // for the second, each offering both operators.
            m_buttonDivision.Add(Instantiate(m_buttonPrefab));
            m_buttonDivision[0].name = "×";
            m_buttonDivision[0].transform.SetParent(m_parent.transform);
            m_buttonDivision[0].transform.Find("green").gameObject.SetActive(true);
            m_buttonDivision[0].transform.Find("text").GetComponent<TextMesh>().text = "×" + m_Num[m_currentTest][1];
            m_buttonDivision[0].transform.position = new Vector3(-5, -2.75f, 0);

            m_buttonDivision.Add(Instantiate(m_buttonPrefab));
            m_buttonDivision[1].name = "×";
            m_buttonDivision[1].transform.SetParent(m_parent.transform);
            m_buttonDivision[1].transform.Find("green").gameObject.SetActive(true);
            m_buttonDivision[1].transform.Find("text").GetComponent<TextMesh>().text = "÷" + m_Num[m_currentTest][1];
            m_buttonDivision[1].transform.position = new Vector3(-3.75f, -2.75f, 0);

            m_buttonAdd.Add(Instantiate(m_buttonPrefab));
            m_buttonAdd[0].name = "＋";
            m_buttonAdd[0].transform.SetParent(m_parent.transform);
            m_buttonAdd[0].transform.Find("yellow").gameObject.SetActive(true);
            m_buttonAdd[0].transform.Find("text").GetComponent<TextMesh>().text = "＋" + m_Num[m_currentTest][2];
            m_buttonAdd[0].transform.position = new Vector3(-5, -4, 0);

            m_buttonAdd.Add(Instantiate(m_buttonPrefab));
            m_buttonAdd[1].name = "＋";
            m_buttonAdd[1].transform.SetParent(m_parent.transform);
            m_buttonAdd[1].transform.Find("yellow").gameObject.SetActive(true);
            m_buttonAdd[1].transform.Find("text").GetComponent<TextMesh>().text = "－" + m_Num[m_currentTest][2];
            m_buttonAdd[1].transform.position = new Vector3(-3.75f, -4, 0);
        }

        // The player stays hidden until Finish. Its y is raised above the bar's position by half
        // the summed heights, less 0.1, so it rests on the bar.
        p_player.SetActive(false);
        p_player.transform.position = new Vector3(-9, (m_downBK.transform.position.y + ((m_downBK.GetComponent<Renderer>().bounds.size.y + p_player.GetComponent<Renderer>().bounds.size.y) / 2) - 0.1f), 0);
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is dropped entirely while a button or the UFO is moving.
        if (m_duringAnimation)
        {
            return;
        }

        // The base class handles shared UI first; p_blocked is checked only after it runs.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo rebuilds the current test, and processing of the same event continues below.
        if(sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
            RedoCurrentTest();
        }

        // Status bar children are left to the base class.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // On a tablet, a press selects and highlights, a release commits, and leaving the pressed
        // object cancels. On a desktop, hover highlights and a press commits.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    // Only one object stays highlighted: the previous one is cleared before the
                    // new one is taken.
                    if (m_clickObj)
                    {
                        MouseExit(m_clickObj);
                    }

                    m_clickObj = sender;

                    MouseEnetr(sender);
                }

                if (eventString == "exit" && m_clickObj && sender == m_clickObj)
                {
                    MouseExit(m_clickObj);

                    m_clickObj = null;
                }

                if (eventString == "up" && m_clickObj)
                {
                    // The commit uses the stored object, whichever object raised the "up" event.
                    MouseDown(m_clickObj);
                }
            }
        }
        else
        {
            if (eventString == "enter")
            {
                MouseEnetr(sender);
            }

            if (eventString == "exit")
            {
                MouseExit(sender);
            }

            if (eventString == "down")
            {
                MouseDown(sender);
            }
        }
    }

    /// <summary>
    /// Only operator buttons react. The flag is set before the coroutine starts, so input is locked
    /// from the same frame.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        if (sender.name == "＋" || sender.name == "×")
        {
            m_duringAnimation = true;
            StartCoroutine(MoveButton(sender));
        }
    }

    /// <summary>
    /// Operator buttons keep their highlight under their colour group; other objects keep it as a
    /// direct "enter" child.
    /// </summary>
    private void MouseEnetr(GameObject sender)
    {
        if (sender.name == "＋")
        {
            sender.transform.Find("yellow").Find("enter").gameObject.SetActive(true);
        }
        else if (sender.name == "×")
        {
            sender.transform.Find("green").Find("enter").gameObject.SetActive(true);
        }
        else
        {
            sender.transform.Find("enter").gameObject.SetActive(true);
        }
    }

    private void MouseExit(GameObject sender)
    {
        if (sender.name == "＋")
        {
            sender.transform.Find("yellow").Find("enter").gameObject.SetActive(false);
        }
        else if (sender.name == "×")
        {
            sender.transform.Find("green").Find("enter").gameObject.SetActive(false);
        }
        else
        {
            sender.transform.Find("enter").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Destroying the root removes every per-test object. The lists are cleared because they would
    /// hold destroyed references and BuildSectionUI indexes them from 0. The flag is reset last to
    /// reopen input.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_parent);
        m_inputBox.Clear();
        m_UFOPath.Clear();
        m_buttonAdd.Clear();
        m_buttonDivision.Clear();

        BuildSectionUI();

        m_duringAnimation = false;
    }

    /// <summary>
    /// Rebuilds the same problem, because m_currentTest is left unchanged.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// On success the progress fraction is tests passed over m_maxTest; after the third correct
    /// answer it is 3/7 ≈ 0.43.
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float percentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// The other buttons of the picked group are destroyed and that list is emptied. An empty list
    /// is how the end of this method knows the group's slot is filled.
    /// </summary>
    private IEnumerator MoveButton(GameObject sender)
    {
        if (sender.name == "＋")
        {
            for (int i = 0; i < m_buttonAdd.Count; i++)
            {
                if(m_buttonAdd[i] != sender)
                {
                    Destroy(m_buttonAdd[i]);
                }
            }
            m_buttonAdd.Clear();

            // On a four-stop path, yellow picks go to the second slot because × or ÷ comes first.
            if (m_UFOPath.Count > 3)
            {
                iTween.MoveTo(sender, iTween.Hash("x", m_UFOPath[2].transform.position.x,
                                                    "y", m_UFOPath[2].transform.position.y + 0.3f,
                                                    "easeType", "linear", "time", 0.5f));
                // The wait is slightly longer than the 0.5 s tween, so the button has arrived
                // before the slot changes.
                yield return new WaitForSeconds(0.55f);
                // The label is copied as is; MoveUFO later parses both the operator and the
                // operand from this text.
                m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text = sender.transform.Find("text").GetComponent<TextMesh>().text;
                m_UFOPath[2].transform.Find("yellow").gameObject.SetActive(true);
                m_UFOPath[2].transform.Find("gray").gameObject.SetActive(false);
            }
            else
            {
                iTween.MoveTo(sender, iTween.Hash("x", m_UFOPath[1].transform.position.x,
                                                    "y", m_UFOPath[1].transform.position.y + 0.3f,
                                                    "easeType", "linear", "time", 0.5f));
                yield return new WaitForSeconds(0.55f);
                m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text = sender.transform.Find("text").GetComponent<TextMesh>().text;
                m_UFOPath[1].transform.Find("yellow").gameObject.SetActive(true);
                m_UFOPath[1].transform.Find("gray").gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < m_buttonDivision.Count; i++)
            {
                if (m_buttonDivision[i] != sender)
                {
                    Destroy(m_buttonDivision[i]);
                }
            }
            m_buttonDivision.Clear();

            iTween.MoveTo(sender, iTween.Hash("x", m_UFOPath[1].transform.position.x,
                                                "y", m_UFOPath[1].transform.position.y + 0.3f,
                                                "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.55f);
            m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text = sender.transform.Find("text").GetComponent<TextMesh>().text;
            m_UFOPath[1].transform.Find("green").gameObject.SetActive(true);
            m_UFOPath[1].transform.Find("gray").gameObject.SetActive(false);
        }
        // The button itself goes once its label sits in the slot.
        Destroy(sender);

        // Both lists are empty once every slot is filled: after one pick at levels 0 to 2, or
        // after a pick from each group at level 3 and above. Otherwise input reopens for the
        // remaining group.
        if (m_buttonAdd.Count < 1 && m_buttonDivision.Count < 1)
        {
            StartCoroutine(MoveUFO());
        }
        else
        {
            m_duringAnimation = false;
        }
    }

    private IEnumerator MoveUFO()
    {
		// A is the running value carried by the UFO, B the operand read from a slot, and C the
		// result of the step.
		float MovePositionA = 0f,
              MovePositionB = 0f,
              MovePositionC = 0f;

        m_UFO.GetComponent<SpriteRenderer>().color = Color.white;
        iTween.MoveTo(m_UFO, iTween.Hash("position", m_UFOPath[0].transform.position, "easeType", "linear", "time", 0.5f));
        yield return new WaitForSeconds(0.55f);
        // The UFO takes the start number as its text and the start marker is hidden.
        m_UFO.transform.Find("text").GetComponent<TextMesh>().text = m_UFOPath[0].transform.Find("text").GetComponent<TextMesh>().text;
        m_UFOPath[0].SetActive(false);

        // The UFO parks 0.2 below slot 1 for the first step.
        iTween.MoveTo(m_UFO, iTween.Hash("x", m_UFOPath[1].transform.position.x,
                                         "y", m_UFOPath[1].transform.position.y - 0.2f,
                                         "easeType", "linear", "time", 0.75f));
        yield return new WaitForSeconds(0.8f);
        // Lifts the UFO's number up and to the left, further for longer numbers ("12" moves 0.85
        // left), while the slot label rises by 1, so they read as number, operator, operand.
        iTween.MoveBy(m_UFO.transform.Find("text").gameObject, iTween.Hash("x", -0.65f - m_UFO.transform.Find("text").GetComponent<TextMesh>().text.Length * 0.1f,
                                                                            "y", 1.8f,
                                                                            "easeType", "linear", "time", 0.5f));
        iTween.MoveBy(m_UFOPath[1].transform.Find("text").gameObject, iTween.Hash("y", 1f,
                                                                            "easeType", "linear", "time", 0.5f));
        yield return new WaitForSeconds(0.55f);

        // A copy of the number becomes the result label, placed 0.95 right of the slot label.
        GameObject MoveText = Instantiate(m_UFO.transform.Find("text").gameObject);
        // Instantiate appends "(Clone)", and later code finds the UFO's number by the child name
        // "text", so the name is restored.
        MoveText.name = "text";
        MoveText.transform.position = new Vector3(m_UFOPath[1].transform.Find("text").position.x + 0.95f, m_UFOPath[1].transform.Find("text").position.y, 0);
        // The operator is found by splitting: a label that starts with the symbol gives an empty
        // Str[0], otherwise Str[0] is the whole label of at least two characters. "÷3" gives ["",
        // "3"] and divides; "×3" split on ÷ gives ["×3"] and moves on.
        string[] Str = m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text.Split('÷');
        if (Str[0].Length > 1)
        {
            Str = m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text.Split('×');
            if (Str[0].Length > 1)
            {
                Str = m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text.Split('＋');
                if (Str[0].Length > 1)
                {
                    // Minus is the last case tried, once ÷, × and ＋ are ruled out.
                    Str = m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text.Split('－');
                    MovePositionA = float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
                    MovePositionB = float.Parse(Str[1]);
                    MovePositionC = MovePositionA - MovePositionB;
                }
                else
                {
                    MovePositionA = float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
                    MovePositionB = float.Parse(Str[1]);
                    MovePositionC = MovePositionA + MovePositionB;
                }
            }
            else
            {
                MovePositionA = float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
                MovePositionB = float.Parse(Str[1]);
                MovePositionC = MovePositionA * MovePositionB;
            }
        }
        else
        {
            MovePositionA = float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
            MovePositionB = float.Parse(Str[1]);
            // The maths is in float, so a wrong pick can give a fraction or a negative number; 3
            // ÷4 gives 0.75, which can never equal an integer target.
            MovePositionC = MovePositionA / MovePositionB;
        }
        // Two-digit results are nudged right by 0.1 per character: "＝12" moves 0.3.
        MoveText.GetComponent<TextMesh>().text = "＝" + MovePositionC;
        if (MovePositionC > 9)
        {
            MoveText.transform.position = new Vector3(MoveText.transform.position.x + 0.1f * MoveText.GetComponent<TextMesh>().text.Length, MoveText.transform.position.y, 0);
        }
        // The old number moves into the slot, so it is hidden with the slot and the clone can
        // become the UFO's only "text" child.
        m_UFO.transform.Find("text").SetParent(m_UFOPath[1].transform);

        yield return new WaitForSeconds(0.25f);
        iTween.MoveTo(MoveText, iTween.Hash("x", m_UFO.transform.position.x,
                                            "y", m_UFO.transform.position.y + 0.2f,
                                            "easeType", "linear", "time", 0.5f));
        yield return new WaitForSeconds(0.55f);
        // "＝" is dropped so the value can be parsed in the next step and compared with the target.
        MoveText.GetComponent<TextMesh>().text = MovePositionC.ToString();
        MoveText.transform.SetParent(m_UFO.transform);
        m_UFOPath[1].SetActive(false);

        yield return new WaitForSeconds(0.25f);
        // The second step runs only on four-stop paths, where slot 2 always holds ＋ or －.
        if (m_UFOPath.Count > 3)
        {
            iTween.MoveTo(m_UFO, iTween.Hash("x", m_UFOPath[2].transform.position.x,
                                             "y", m_UFOPath[2].transform.position.y - 0.2f,
                                             "easeType", "linear", "time", 0.75f));
            yield return new WaitForSeconds(0.8f);
            iTween.MoveBy(m_UFO.transform.Find("text").gameObject, iTween.Hash("x", -0.65f - m_UFO.transform.Find("text").GetComponent<TextMesh>().text.Length * 0.1f,
                                                                                "y", 1.8f,
                                                                                "easeType", "linear", "time", 0.5f));
            iTween.MoveBy(m_UFOPath[2].transform.Find("text").gameObject, iTween.Hash("y", 1f,
                                                                                "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.55f);

            MoveText = Instantiate(m_UFO.transform.Find("text").gameObject);
            MoveText.name = "text";
            MoveText.transform.position = new Vector3(m_UFOPath[2].transform.Find("text").position.x + 0.95f, m_UFOPath[2].transform.Find("text").position.y, 0);
            // This uses the same empty-first-part test as the first step, limited to ＋ and －.
            Str = m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text.Split('＋');
            if (Str[0].Length > 1)
            {
                Str = m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text.Split('－');
                MovePositionA = float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
                MovePositionB = float.Parse(Str[1]);
                MovePositionC = MovePositionA - MovePositionB;
            }
            else
            {
                MovePositionA = float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
                MovePositionB = float.Parse(Str[1]);
                MovePositionC = MovePositionA + MovePositionB;
            }
            MoveText.GetComponent<TextMesh>().text = "＝" + MovePositionC;
            if (MovePositionC > 9)
            {
                MoveText.transform.position = new Vector3(MoveText.transform.position.x + 0.1f * MoveText.GetComponent<TextMesh>().text.Length, MoveText.transform.position.y, 0);
            }
            m_UFO.transform.Find("text").SetParent(m_UFOPath[2].transform);

            yield return new WaitForSeconds(0.25f);
            iTween.MoveTo(MoveText, iTween.Hash("x", m_UFO.transform.position.x,
                                                "y", m_UFO.transform.position.y + 0.2f,
                                                "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.55f);
            MoveText.GetComponent<TextMesh>().text = MovePositionC.ToString();
            MoveText.transform.SetParent(m_UFO.transform);
            m_UFOPath[2].SetActive(false);

            yield return new WaitForSeconds(0.25f);
        }

        // This is a text comparison: a float 14 prints as "14" and matches the integer target
        // "14".
        if (MoveText.GetComponent<TextMesh>().text == m_UFOPath[m_UFOPath.Count - 1].transform.Find("text").GetComponent<TextMesh>().text)
        {
            m_currentTestIsCorrect = true;
            // When correct, the UFO lands on the target and the target marker is hidden.
            iTween.MoveTo(m_UFO, iTween.Hash("position", m_UFOPath[m_UFOPath.Count - 1].transform.position, "easeType", "linear", "time", 0.75f));
            yield return new WaitForSeconds(0.8f);
            m_UFOPath[m_UFOPath.Count - 1].SetActive(false);
            Finish();
        }
        else
        {
            m_currentTestIsCorrect = false;
            // Stopping half the summed widths left of the target's centre leaves the UFO just
            // beside the target.
            float Width = m_UFOPath[m_UFOPath.Count - 1].GetComponent<Renderer>().bounds.size.x + m_UFO.GetComponent<Renderer>().bounds.size.x;
            iTween.MoveTo(m_UFO, iTween.Hash("x", m_UFOPath[m_UFOPath.Count - 1].transform.position.x - Width / 2,
                                               "y", m_UFOPath[m_UFOPath.Count - 1].transform.position.y,
                                               "easeType", "linear", "time", 0.75f));
            yield return new WaitForSeconds(0.75f);
            MoveText.GetComponent<TextMesh>().color = Color.red;
            // The result turns red and the UFO drops to y -4.65.
            iTween.MoveTo(m_UFO, iTween.Hash("y", -4.65f,
                                              "easeType", "linear", "time", 0.75f));
            yield return new WaitForSeconds(0.8f);
            // The beacon is set at the UFO's left edge before Finish reports the failure.
            p_beaconMiddle.transform.position = new Vector3(m_UFO.transform.position.x - m_UFO.GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
            Finish();
        }
    }
}
