/*
 * Runs a decimal-reading matching exercise. For each of seven tests it pre-generates three
 * decimals, shows two of them as Chinese readings in an upper row and all three as digits in a
 * lower row, and the player links each reading to its digits. Start must load prefabs, set fonts,
 * build the background and generate every test's numbers before BuildSectionUI lays out the
 * current test. Picks alternate between the rows through m_ClickState. After the second lower
 * pick, iTween and Invoke callbacks chain MoveTarget, ChangeUpTarget, JudgeResult and Result to
 * check each pair in turn, and Finish reports to the status bar. Update redraws the connecting
 * lines every frame while their flags are set, and NewTest tears everything down and rebuilds the
 * same test index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// The p_ members used below (player, asset bundle, blocked flag, status bar, redo and confirm
/// buttons, beacon) are inherited from the base class; this class only positions and toggles them.
/// </summary>
public class DecimalReadingManager : SectionManager {

    /// <summary>
    /// Most recent sender of a mouse event other than the confirm button; every row handler reads
    /// this rather than its own sender parameter.
    /// </summary>
    GameObject m_buttonName;
    /// <summary>
    /// Tablet only: the target pressed but not yet released. Null means no pending press, and a
    /// release only commits a pick when this is set.
    /// </summary>
    GameObject m_IsClickButton;
    int m_maxResult = 10;
    /// <summary>
    /// Number of tests in a level. It sizes the three per-test arrays and is the score's
    /// denominator, so a pass on test 0 scores 1/7.
    /// </summary>
    int m_maxTest = 7;
    int m_currentLevel;
    int m_currentTest;
    /// <summary>
    /// Set by JudgeResult for each pair it checks. A mismatch stops the checking, so it is still
    /// true at Finish only when both pairs matched.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when the pair checking starts. MouseActions and RedoCurrentTest ignore input until
    /// NewTest clears it.
    /// </summary>
    bool m_duringAnimation;
    /// <summary>
    /// False while an upper (Chinese) target is expected and true while a lower (digit) target is
    /// expected; InvokeUpClick and InvokeDownClick flip it.
    /// </summary>
    bool m_ClickState;

    /// <summary>
    /// Per test, three distinct integer parts in 0–9; entry k pairs with entry k of the decimal
    /// list.
    /// </summary>
    List<int>[] m_SelectIntegerTexts;
    /// <summary>
    /// Per test, three distinct fractional parts stored as ints, with no multiple of 10, so "3.105"
    /// is stored as 3 and 105.
    /// </summary>
    List<int>[] m_SelectDecimalsTexts;
    /// <summary>
    /// Per test, a random permutation of 0..SelectCount-1; its first two entries choose which
    /// numbers get a Chinese reading in the upper row.
    /// </summary>
    List<int>[] m_SelectTextSort;

    /// <summary>
    /// The lower row shows SelectCount numbers and the upper row shows SelectCount - 1, so one
    /// digit target never has a partner.
    /// </summary>
    int SelectCount = 3;
    /// <summary>
    /// Passed to the int overload of Random.Range, so the minimum is inclusive and the maximum
    /// exclusive.
    /// </summary>
    int SelectRandomMin;
    int SelectRandomMax;

    /// <summary>
    /// Index into both arrange lists of the pair being animated and judged: 0 first, then 1.
    /// </summary>
    int m_FinishIndex;
    /// <summary>
    /// Per-character width factor for digit text, scaled by fontSize / 100; also used to centre the
    /// failure beacon.
    /// </summary>
    float m_FigureTextInterval = 0.55f;
    float m_ChineseTextInterval = 1f;

    float m_targetBorderX;
    float m_targetBorderY;

    GameObject m_GroundPrefab;
    GameObject m_FunctionGotPrefab;
    GameObject m_BlackboardPrefab;
    GameObject m_SelectTextPrefab;

    GameObject m_Ground;
    GameObject m_FunctionGot;
    GameObject m_Blackboard;
    GameObject m_SelectText;

    /// <summary>
    /// The select lists hold targets still available to pick. The arrange lists hold picked targets
    /// in pick order, so entry k of each arrange list forms pair k.
    /// </summary>
    List<GameObject> m_UpSelectTargetIst = new List<GameObject>();
    List<GameObject> m_DownSelectTargetIst = new List<GameObject>();
    List<GameObject> m_UpArrangeTargetIst = new List<GameObject>();
    List<GameObject> m_DownArrangeTargetIst = new List<GameObject>();
    GameObject m_UpSelectGroup;
    GameObject m_DownSelectGroup;

    /// <summary>
    /// Every line object is added to one of the two lists below, and the list is cleared before
    /// each redraw, so each pair has at most one live line.
    /// </summary>
    VectorLine m_line;
    List<VectorLine> m_listLines = new List<VectorLine>();
    List<VectorLine> m_listLinesTwo = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer reused by SetLine for both pairs' endpoints.
    /// </summary>
    List<Vector2> m_linePos = new List<Vector2> { Vector2.zero, Vector2.zero, };
    /// <summary>
    /// While true, Update redraws the line for pair 0 (m_IsOneLine) or pair 1 (m_IsTwoLine) each
    /// frame.
    /// </summary>
    bool m_IsOneLine;
    bool m_IsTwoLine;

    /// <summary>
    /// The line colour matches m_TargetRightColor, so a picked target and its link share one
    /// colour.
    /// </summary>
    Color32 m_LineColor = new Color32(60, 166, 255, 255);
    Color32 m_TargetInitialColor = new Color32(255, 255, 255, 255);
    Color32 m_TargetEnterColor = new Color32(230, 255, 80, 255);
    Color32 m_TargetRightColor = new Color32(60, 166, 255, 255);
    Color32 m_TargetErrorColor = new Color32(255, 81, 81, 255);

    /// <summary>
    /// Guide points under FunctionGot whose positions anchor the blackboard and the first target of
    /// each row.
    /// </summary>
    GameObject m_BlackboardGoalDot;
    GameObject m_EndGaolDot;
    GameObject m_UpSelectGoalDot;
    GameObject m_DownSelectGoalDot;

    GameObject m_BackGroundPrefab;
    GameObject m_BackGround;
    GameObject m_BackGroundTop;

    /// <summary>
    /// Only the horizontal and vertical variants a method has a case for are acted on; any other
    /// value falls through its switch and leaves the list untouched.
    /// </summary>
    enum ArrangeType
    {
        OneRowRandomNumHorizontal, OneRowRandomNumVertical, CentreArrangeHorizontal, CentreArrangeVertical, MoreRowFixedNumHorizontal, MoreRowFixedNumVertical,
    }

    // Use this for initialization
    void Start() {
        // Runs before the section code so the shared UI exists when the rest of setup touches it.
        BuildCommonUI();
        m_currentTest = 0;

        // Order matters: fonts are set on the prefab before any clone is made, the ground must
        // exist before BuildSectionUI stands the player on it, and the number lists must exist
        // before targets read them.
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update() {
        // Redrawing each frame keeps a line attached to its two dots while iTween moves the
        // targets.
        if (p_blocked == false)
        {
            if (m_IsOneLine)
            {
                // Pair 0's line runs from the first picked upper target's Dot to the first picked
                // lower target's Dot.
                SetLine(m_UpArrangeTargetIst[0].transform.Find("Dot").gameObject, m_DownArrangeTargetIst[0].transform.Find("Dot").gameObject, m_listLines);
            }
            if (m_IsTwoLine)
            {
                SetLine(m_UpArrangeTargetIst[1].transform.Find("Dot").gameObject, m_DownArrangeTargetIst[1].transform.Find("Dot").gameObject, m_listLinesTwo);
            }
        }
    }

    protected override void LoadAssetBundle()
    {
        // Assets are looked up by name in the bundle; the loaded prefabs are templates that are
        // cloned later.
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("NegativeNumberSaidMethodManagerGround");
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("NegativeNumberSaidMethodManagerFunctionGot");
        m_BlackboardPrefab = p_assetBundle.LoadAsset<GameObject>("NegativeNumberSaidMethodManagerBlackboard");
        m_SelectTextPrefab = p_assetBundle.LoadAsset<GameObject>("NegativeNumberSaidMethodManagerSelectText");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_060701");
    }

    void InitAllfont()
    {
        // Changes are made on the prefab so every clone inherits them. Each TextMesh's renderer
        // gets the font's own material so the glyphs draw from that font's texture.
        m_SelectTextPrefab.transform.Find("FigureText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SelectTextPrefab.transform.Find("FigureText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_SelectTextPrefab.transform.Find("ChineseText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SelectTextPrefab.transform.Find("ChineseText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    void ChangeBackGround(GameObject BG)
    {
        // World y of the top edge the top bar is aligned to.
        float border = 6f;

        // The scene's existing Background object is reused, and only its sprite and sorting order
        // change.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        // Only backgrounds that carry a Top child get a top bar. Its sorting order 90 draws it
        // above the lines (10) and the player (20).
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            //获取顶工具栏（上方）和背景（下方）的接触位置
            m_BackGroundTop.transform.localPosition = new Vector3(0, border - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            // The missing-bar case is only logged.
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    void InitBackGround()
    {
        // Mirror of the top border: the ground's bottom edge is aligned to y = -6.
        float border = 6f;

        ChangeBackGround(m_BackGroundPrefab);

        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Ground";
        // Centre y is -6 plus the half-height, so a ground 2 units tall is centred at -5 with its
        // bottom edge on -6.
        m_Ground.transform.position = new Vector3(0, -border + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        m_Ground.transform.localScale = Vector3.one;

        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        // FunctionGot stays at the origin; its guide dots are re-positioned for each test by
        // InitPritAndAllDot.
        m_FunctionGot.transform.position = Vector3.zero;
    }

    protected override void InitGameVariables()
    {
        // The level read here picks the fractional-part range.
        m_currentLevel = GameController.Instance.currentLevel;
        m_SelectIntegerTexts = new List<int>[m_maxTest];
        m_SelectDecimalsTexts = new List<int>[m_maxTest];
        m_SelectTextSort = new List<int>[m_maxTest];

        // Level 0 gives one fractional digit (1–9). Level 1 gives 11–998 minus multiples of 10, so
        // values such as 11, 105 or 998 become two or three fractional digits.
        if (m_currentLevel == 0)
        {
            SelectRandomMin = 1;
            SelectRandomMax = 10;
        }
        else if (m_currentLevel == 1)
        {
            SelectRandomMin = 11;
            SelectRandomMax = 999;
        }

        // Every test's numbers are generated once here, so Redo and NewTest replay the same
        // numbers for a given test index.
        for (int index = 0; index < m_maxTest; index++)
        {
            m_SelectIntegerTexts[index] = new List<int>();
            while (m_SelectIntegerTexts[index].Count < SelectCount)
            {
                // Rejection sampling: draw a digit 0–9 and keep it only if it is new, until three
                // distinct digits exist.
                int RandomInt = UnityEngine.Random.Range(0, 10);

                if (m_SelectIntegerTexts[index].Count == 0)
                {
                    m_SelectIntegerTexts[index].Add(RandomInt);
                    continue;
                }

                // The first draw is kept unchecked above; later draws scan the kept values and are
                // dropped on a repeat.
                bool IsTrue = false;
                for (int j = 0; j < m_SelectIntegerTexts[index].Count; j++)
                {
                    if (RandomInt == m_SelectIntegerTexts[index][j])
                    {
                        IsTrue = true;
                    }
                }
                if (!IsTrue)
                {
                    m_SelectIntegerTexts[index].Add(RandomInt);
                    continue;
                }
            }

            m_SelectDecimalsTexts[index] = new List<int>();
            while (m_SelectDecimalsTexts[index].Count < SelectCount)
            {
                // Same rejection scheme for the fractional part, bounded by the level's range.
                int RandomInt = UnityEngine.Random.Range(SelectRandomMin, SelectRandomMax);

                // A trailing zero is rejected so the digits and the Chinese reading stay
                // one-to-one; 20 would print as "x.20" but read only as "点二".
                if (RandomInt % 10 == 0)
                {
                    continue;
                }

                if (m_SelectDecimalsTexts[index].Count == 0)
                {
                    m_SelectDecimalsTexts[index].Add(RandomInt);
                    continue;
                }

                bool IsTrue = false;
                for (int j = 0; j < m_SelectDecimalsTexts[index].Count; j++)
                {
                    if (RandomInt == m_SelectDecimalsTexts[index][j])
                    {
                        IsTrue = true;
                    }
                }
                if (!IsTrue)
                {
                    m_SelectDecimalsTexts[index].Add(RandomInt);
                    continue;
                }
            }
            
            // Drawing 0..2 without repeats yields a shuffle such as [2, 0, 1].
            m_SelectTextSort[index] = new List<int>();
            while (m_SelectTextSort[index].Count < SelectCount)
            {
                int RandomInt = UnityEngine.Random.Range(0, SelectCount);
                if (m_SelectTextSort[index].Count == 0)
                {
                    m_SelectTextSort[index].Add(RandomInt);
                    continue;
                }

                bool IsTrue = false;
                for (int j = 0; j < m_SelectTextSort[index].Count; j++)
                {
                    if (RandomInt == m_SelectTextSort[index][j])
                    {
                        IsTrue = true;
                    }
                }
                if (!IsTrue)
                {
                    m_SelectTextSort[index].Add(RandomInt);
                    continue;
                }
            }

        }
    }

    /// <summary>
    /// 引导参考图点
    /// </summary>
    void InitPritAndAllDot()
    {
        // The child dots are found only on the first test; FunctionGot is never destroyed, so
        // later tests reuse the cached references.
        if (m_currentTest == 0)
        {
            m_BlackboardGoalDot = m_FunctionGot.transform.Find("BlackboardGoalDot").gameObject;
            m_EndGaolDot = m_FunctionGot.transform.Find("EndGaolDot").gameObject;
            m_UpSelectGoalDot = m_FunctionGot.transform.Find("UpSelectGoalDot").gameObject;
            m_DownSelectGoalDot = m_FunctionGot.transform.Find("DownSelectGoalDot").gameObject;
        }

        // Positions are reset on every build so each test starts from the same layout.
        m_BlackboardGoalDot.transform.localPosition = new Vector3(0, 0, 0);
        m_EndGaolDot.transform.localPosition = new Vector3(0, 0, 0);
        m_UpSelectGoalDot.transform.localPosition = new Vector3(-2.5f, 2, 0);
        m_DownSelectGoalDot.transform.localPosition = new Vector3(-4.5f, -2f, 0);
    }

    protected override void BuildSectionUI()
    {
        // The player is set up but hidden; Finish shows it once the test is judged.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2.85f);
        p_player.gameObject.SetActive(false);
        // x = -8, standing on the ground: ground centre y plus the player's half-height.
        p_player.transform.position = new Vector3(-8f, (m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y), 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

        // Dots must be placed before the blackboard and targets, which copy their positions, and
        // the groups must exist before targets are parented to them.
        InitPritAndAllDot();

        InitGroup();

        InitBlackboard();

        InitUpSelectTarget(m_TargetInitialColor);

        InitDownSelectTarget(m_TargetInitialColor);
    }

    void InitGroup()
    {
        // Both groups sit at the origin, so the local positions given to targets equal world
        // positions. Destroying a group also removes its targets.
        m_UpSelectGroup = new GameObject("UpSelectGroup");
        m_UpSelectGroup.transform.position = Vector3.zero;
        m_DownSelectGroup = new GameObject("DownSelectGroup");
        m_DownSelectGroup.transform.position = Vector3.zero;
    }

    void InitBlackboard()
    {
        m_Blackboard = Instantiate(m_BlackboardPrefab);
        m_Blackboard.name = "Blackboard";
        m_Blackboard.transform.position = m_BlackboardGoalDot.transform.position;
    }

    void InitUpSelectTarget(Color32 color)
    {
        // Only two upper targets are made. Each reads the number at the permuted index, so with
        // sort [2, 0, 1], integers [3, 7, 0] and decimals [105, 42, 9], they read "零点九" and
        // "三点一零五".
        for (int index = 0; index < SelectCount - 1; index++)
        {
            m_SelectText = Instantiate(m_SelectTextPrefab);
            m_SelectText.name = index.ToString();
            m_SelectText.transform.parent = m_UpSelectGroup.transform;
            // A world position is assigned as a local position; this matches only because the
            // group sits at the origin.
            m_SelectText.transform.localPosition = m_UpSelectGoalDot.transform.position;
            SetSelectTargetColor(m_SelectText, color);
            // The digit form is stored but hidden (below) so JudgeResult can later compare it with
            // the lower target's text, and ChangeUpTarget can reveal it.
            m_SelectText.transform.Find("FigureText").GetComponent<TextMesh>().text = m_SelectIntegerTexts[m_currentTest][m_SelectTextSort[m_currentTest][index]] + "." + m_SelectDecimalsTexts[m_currentTest][m_SelectTextSort[m_currentTest][index]];
            m_SelectText.transform.Find("ChineseText").GetComponent<TextMesh>().text = IntConvertString(m_SelectIntegerTexts[m_currentTest][m_SelectTextSort[m_currentTest][index]]) + SelectTargetConvert(m_SelectDecimalsTexts[m_currentTest][m_SelectTextSort[m_currentTest][index]], true);
            // The upper Dot sits 0.6 below the text, facing the lower row.
            m_SelectText.transform.Find("Dot").transform.localPosition = new Vector3(0, -0.6f, 0);
            m_SelectText.transform.Find("FigureText").gameObject.SetActive(false);
            float width = IntConvertString(m_SelectIntegerTexts[m_currentTest][m_SelectTextSort[m_currentTest][index]]).Length + SelectTargetConvert(m_SelectIntegerTexts[m_currentTest][m_SelectTextSort[m_currentTest][index]], true).Length * ((m_ChineseTextInterval * m_SelectText.transform.Find("ChineseText").GetComponent<TextMesh>().fontSize) / 100);
            // The collider gives OnMouseAction something to hit; its height is fixed at 0.7.
            m_SelectText.AddComponent<BoxCollider2D>().size = new Vector2(width, 0.7f);
            m_SelectText.AddComponent<OnMouseAction>();
            m_UpSelectTargetIst.Add(m_SelectText);
        }
        // The first target stays on the guide dot and the second is placed 5 units to its right.
        ArrangeTarget(m_UpSelectTargetIst, 5f, 0f, ArrangeType.OneRowRandomNumHorizontal);
    }

    void InitDownSelectTarget(Color32 color)
    {
        // All three numbers appear in the lower row, in generation order, so one is always a
        // decoy.
        for (int index = 0; index < SelectCount; index++)
        {
            m_SelectText = Instantiate(m_SelectTextPrefab);
            m_SelectText.name = index.ToString();
            m_SelectText.transform.parent = m_DownSelectGroup.transform;
            m_SelectText.transform.localPosition = m_DownSelectGoalDot.transform.position;
            SetSelectTargetColor(m_SelectText, color);
            // Integer and fraction are joined with a dot, e.g. 7 and 42 give "7.42".
            m_SelectText.transform.Find("FigureText").GetComponent<TextMesh>().text = m_SelectIntegerTexts[m_currentTest][index] + "." + m_SelectDecimalsTexts[m_currentTest][index];
            // The lower Dot sits 0.6 above its text, so the two Dots of a pair face each other.
            m_SelectText.transform.Find("Dot").transform.localPosition = new Vector3(0, 0.6f, 0);
            m_SelectText.transform.Find("ChineseText").gameObject.SetActive(false);
            float width = (m_SelectIntegerTexts[m_currentTest][m_SelectTextSort[m_currentTest][index]] + "." + m_SelectDecimalsTexts[m_currentTest][m_SelectTextSort[m_currentTest][index]]).Length * ((m_FigureTextInterval * m_SelectText.transform.Find("FigureText").GetComponent<TextMesh>().fontSize) / 100);
            m_SelectText.AddComponent<BoxCollider2D>().size = new Vector2(width, 1f);
            m_SelectText.AddComponent<OnMouseAction>();
            m_DownSelectTargetIst.Add(m_SelectText);
        }
        // Spaced 4.5 apart from the lower guide dot.
        ArrangeTarget(m_DownSelectTargetIst, 4.5f, 0f, ArrangeType.OneRowRandomNumHorizontal);
    }

    void SetSelectTargetColor(GameObject obj, Color32 color)
    {
        // A target's colour state is shown on all three children at once.
        obj.transform.Find("FigureText").GetComponent<TextMesh>().color = color;
        obj.transform.Find("ChineseText").GetComponent<TextMesh>().color = color;
        obj.transform.Find("Dot").GetComponent<SpriteRenderer>().color = color;
    }

    /// <summary>
    /// Reads a 1–3 digit fractional part digit by digit, prefixed with "点" when IsMinus is true.
    /// 105 gives hundreds 1, tens 0, units 5, so the result is "点一零五"; 42 gives "点四二".
    /// </summary>
    string SelectTargetConvert(int Int, bool IsMinus)
    {
        int Centesimal = Int / 100;
        string CentesimalText = string.Empty;

        // (Int % 100) / 10 isolates the tens digit; 105 gives 0.
        int Decade = (Int % 100) / 10;
        string DecadeText = string.Empty;

        int Units = ((Int % 100) % 10);
        string UnitsText = string.Empty;

        string IsMinusText = string.Empty;
        // The flag only controls the leading "点"; the digits read the same either way.
        if (IsMinus)
        {
            IsMinusText = "点";
        }
        else
        {
            IsMinusText = string.Empty;
        }

        //计算百数部分
        if (Centesimal > 0)
        {
            // A hundreds digit is produced only for values of 100 or more.
            CentesimalText = IntConvertString(Centesimal);
        }
        else
        {
            CentesimalText = string.Empty;
        }

        //计算十数部分
        if (Decade > 0)
        {
            // A zero tens digit is read as "零" only between a nonzero hundreds digit and a nonzero
            // units digit, as in 105. Otherwise it is left out.
            DecadeText = IntConvertString(Decade);
        }
        else if ((Centesimal > 0) && (Units > 0))
        {
            DecadeText = "零";
        }
        else
        {
            DecadeText = string.Empty;
        }

        //计算个数部分
        if (Units > 0)
        {
            // A zero units digit adds nothing; trailing zeros never reach here, because generation
            // rejects multiples of 10.
            UnitsText = IntConvertString(Units);
        }
        else if (Units == 0)
        {
            UnitsText = string.Empty;
        }

        // Pieces are concatenated in place-value order after the optional prefix.
        return IsMinusText + CentesimalText + DecadeText + UnitsText;
    }

    /// <summary>
    /// Maps one decimal digit to its Chinese numeral. Any value outside 0–9 matches no case and
    /// returns an empty string.
    /// </summary>
    string IntConvertString(int Int)
    {
        string FinalString = string.Empty;
        switch (Int)
        {
            case 0:
                {
                    FinalString = "零";
                }
                break;

            case 1:
                {
                    FinalString = "一";
                }
                break;

            case 2:
                {
                    FinalString = "二";
                }
                break;

            case 3:
                {
                    FinalString = "三";
                }
                break;

            case 4:
                {
                    FinalString = "四";
                }
                break;

            case 5:
                {
                    FinalString = "五";
                }
                break;

            case 6:
                {
                    FinalString = "六";
                }
                break;

            case 7:
                {
                    FinalString = "七";
                }
                break;

            case 8:
                {
                    FinalString = "八";
                }
                break;

            case 9:
                {
                    FinalString = "九";
                }
                break;
        }
        return FinalString;
    }

    /// <summary>
    /// Chains the list rightwards from item 0's current position, adding an extra GroupObjdistanceX
    /// gap before each index that is a multiple of SeveralGroup. SeveralGroup must be nonzero, or
    /// the integer division throws.
    /// </summary>
    void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        if (Ist.Count > 0)
        {
            for (int index = 1; index < Ist.Count; index++)
            {
                // With SeveralGroup 3, spacing 1 and gap 0.5, items 1 and 2 step by 1 and item 3
                // steps by 1.5. The index > 1 test stops SeveralGroup 1 from widening the first
                // step.
                if (index == ((index / SeveralGroup) * SeveralGroup) && (index > 1))
                {
                    Ist[index].transform.position = Ist[index - 1].transform.position + ((GroupObjdistanceX + ObjdistanceX) * (new Vector3(1, 0, 0)));
                }
                else
                {
                    Ist[index].transform.position = Ist[index - 1].transform.position + ObjdistanceX * (new Vector3(1, 0, 0));
                }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// Grid layout in rows or columns of Num items. Num must be nonzero.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    // Row count is Count / Num rounded up: 5 items with Num 2 give 3 passes.
                    for (int NumeralOfRows = 0; NumeralOfRows < ((Ist.Count % Num == 0) ? Ist.Count / Num : Ist.Count / Num + 1); NumeralOfRows++)
                    {
                        // Each pass after the first starts its row one ObjdistanceX step to the
                        // right of the previous row's first item.
                        if (NumeralOfRows * Num != 0)
                        {
                            Ist[NumeralOfRows * Num].transform.position = Ist[NumeralOfRows * Num - Num].transform.position + ObjdistanceX * (new Vector3(1, 0, 0));
                        }
                        // Each pass chains every later item, not just its own row; later passes
                        // then overwrite the rows after it, so the final layout is columns of Num
                        // items stacked upward.
                        for (int index = 1 + NumeralOfRows * Num; index < Ist.Count; index++)
                        {
                            Ist[index].transform.position = Ist[index - 1].transform.position + ObjdistanceY * (new Vector3(0, 1, 0));
                        }
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
                    // Same scheme with the axes swapped: rows of Num items run rightwards, and
                    // each row starts ObjdistanceY above the previous one.
                    for (int NumeralOfRows = 0; NumeralOfRows < ((Ist.Count % Num == 0) ? Ist.Count / Num : Ist.Count / Num + 1); NumeralOfRows++)
                    {
                        if (NumeralOfRows * Num != 0)
                        {
                            Ist[NumeralOfRows * Num].transform.position = Ist[NumeralOfRows * Num - Num].transform.position + ObjdistanceY * (new Vector3(0, 1, 0));
                        }
                        for (int index = 1 + NumeralOfRows * Num; index < Ist.Count; index++)
                        {
                            Ist[index].transform.position = Ist[index - 1].transform.position + ObjdistanceX * (new Vector3(1, 0, 0));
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

    /// <summary>
    /// Single-line layout: item 0 keeps its position and each later item is offset from the one
    /// before it. Only the X distance is used horizontally and only the Y distance vertically.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    // With three items at distance 4.5 from x = -4.5, they land at -4.5, 0 and
                    // 4.5.
                    for (int index = 1; index < Ist.Count; index++)
                    {
                        Ist[index].transform.position = Ist[index - 1].transform.position + ObjdistanceX * (new Vector3(1, 0, 0));
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    for (int index = 1; index < Ist.Count; index++)
                    {
                        Ist[index].transform.position = Ist[index - 1].transform.position + ObjdistanceY * (new Vector3(0, 1, 0));
                    }
                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// Spreads the items symmetrically about where they stand, either instantly or with 1-second
    /// linear tweens. The left half moves left and the right half moves right by growing offsets.
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    // A single item is already centred.
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    // Even count: the two middle items move half a step out and each further item
                    // one more step. With 4 items and distance 2, the offsets are -3, -1, +1, +3.
                    if ((Ist.Count % 2) == 0)
                    {
                        // The offset grows by a full step after each item.
                        float increase = (Objdistance / 2);

                        for (int index = (Ist.Count / 2) - 1; index >= 0; index--)
                        {
                            if (index == ((Ist.Count / 2) - 1))
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[(Ist.Count / 2) - 1], iTween.Hash("x", Ist[(Ist.Count / 2) - 1].transform.position.x - increase, "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[(Ist.Count / 2) - 1].transform.localPosition = new Vector3(Ist[(Ist.Count / 2) - 1].transform.position.x - increase, Ist[(Ist.Count / 2) - 1].transform.position.y, Ist[(Ist.Count / 2) - 1].transform.position.z);
                                }
                                // The next item outward is one full step further out.
                                increase += Objdistance;
                                continue;
                            }

                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[index], iTween.Hash("x", Ist[index].transform.position.x - increase, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[index].transform.localPosition = new Vector3(Ist[index].transform.position.x - increase, Ist[index].transform.position.y, Ist[index].transform.position.z);
                            }
                            increase += Objdistance;

                        }

                        float increase02 = (Objdistance / 2);

                        for (int index = (Ist.Count / 2); index < Ist.Count; index++)
                        {
                            if (index == (Ist.Count / 2))
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[(Ist.Count / 2)], iTween.Hash("x", Ist[(Ist.Count / 2)].transform.position.x + increase02, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[(Ist.Count / 2)].transform.localPosition = new Vector3(Ist[(Ist.Count / 2)].transform.position.x + increase02, Ist[(Ist.Count / 2)].transform.position.y, Ist[(Ist.Count / 2)].transform.position.z);
                                }
                                increase02 += Objdistance;
                                continue;
                            }

                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[index], iTween.Hash("x", Ist[index].transform.position.x + increase02, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[index].transform.localPosition = new Vector3(Ist[index].transform.position.x + increase02, Ist[index].transform.position.y, Ist[index].transform.position.z);
                            }
                            increase02 += Objdistance;
                        }
                    }
                    else
                    {
                        // Odd count: the middle item (index Count / 2) stays put. Neighbours move
                        // by one step, two steps and so on; with 3 items and distance 2, the
                        // offsets are -2, 0, +2.
                        float increase = Objdistance;

                        for (int index = (Ist.Count / 2) - 1; index >= 0; index--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[index], iTween.Hash("x", transform.position.x - increase, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[index].transform.localPosition = new Vector3(Ist[index].transform.position.x - increase, Ist[index].transform.position.y, Ist[index].transform.position.z);
                            }

                            increase += Objdistance;
                        }

                        float increase02 = Objdistance;

                        for (int index = (Ist.Count / 2) + 1; index < Ist.Count; index++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[index], iTween.Hash("x", transform.position.x + increase02, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[index].transform.localPosition = new Vector3(Ist[index].transform.position.x + increase02, Ist[index].transform.position.y, Ist[index].transform.position.z);
                            }

                            increase02 += Objdistance;
                        }
                    }
                    break;
                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    // The vertical case mirrors the horizontal one on y: lower indices move down
                    // and higher indices move up.
                    if ((Ist.Count % 2) == 0)
                    {
                        float increase = (Objdistance / 2);

                        for (int index = (Ist.Count / 2) - 1; index >= 0; index--)
                        {
                            if (index == ((Ist.Count / 2) - 1))
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[(Ist.Count / 2) - 1], iTween.Hash("y", Ist[(Ist.Count / 2) - 1].transform.position.y - increase, "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[(Ist.Count / 2) - 1].transform.localPosition = new Vector3(Ist[(Ist.Count / 2) - 1].transform.position.x, Ist[(Ist.Count / 2) - 1].transform.position.y - increase, Ist[(Ist.Count / 2) - 1].transform.position.z);
                                }
                                increase += Objdistance;
                                continue;
                            }

                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[index], iTween.Hash("y", Ist[index].transform.position.y - increase, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[index].transform.localPosition = new Vector3(Ist[index].transform.position.x, Ist[index].transform.position.y - increase, Ist[index].transform.position.z);
                            }
                            increase += Objdistance;

                        }

                        float increase02 = (Objdistance / 2);

                        for (int index = (Ist.Count / 2); index < Ist.Count; index++)
                        {
                            if (index == (Ist.Count / 2))
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[(Ist.Count / 2)], iTween.Hash("y", Ist[(Ist.Count / 2)].transform.position.y + increase02, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[(Ist.Count / 2)].transform.localPosition = new Vector3(Ist[(Ist.Count / 2)].transform.position.x, Ist[(Ist.Count / 2)].transform.position.y + increase02, Ist[(Ist.Count / 2)].transform.position.z);
                                }
                                increase02 += Objdistance;
                                continue;
                            }

                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[index], iTween.Hash("y", Ist[index].transform.position.y + increase02, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[index].transform.localPosition = new Vector3(Ist[index].transform.position.x, Ist[index].transform.position.y + increase02, Ist[index].transform.position.z);
                            }
                            increase02 += Objdistance;
                        }
                    }
                    else
                    {
                        float increase = Objdistance;

                        for (int index = (Ist.Count / 2) - 1; index >= 0; index--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[index], iTween.Hash("y", transform.position.y - increase, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[index].transform.localPosition = new Vector3(Ist[index].transform.position.x, Ist[index].transform.position.y - increase, Ist[index].transform.position.z);
                            }

                            increase += Objdistance;
                        }

                        float increase02 = Objdistance;

                        for (int index = (Ist.Count / 2) + 1; index < Ist.Count; index++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[index], iTween.Hash("y", transform.position.y + increase02, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[index].transform.localPosition = new Vector3(Ist[index].transform.position.x, Ist[index].transform.position.y + increase02, Ist[index].transform.position.z);
                            }

                            increase02 += Objdistance;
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

    /// <summary>
    /// Replaces the line in Ist with a fresh two-point line between the two objects' current
    /// positions. Calling it every frame keeps the line on moving targets.
    /// </summary>
    void SetLine(GameObject obj, GameObject objTwo, List<VectorLine> Ist)
    {
        // The old line is removed first, so the list never holds more than the line just drawn.
        ClearLine(Ist);
        m_linePos[0] = new Vector2(obj.transform.position.x, obj.transform.position.y);
        m_linePos[1] = new Vector2(objTwo.transform.position.x, objTwo.transform.position.y);

        // Discrete with two points draws one 0.05-wide segment.
        m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
        // The points are taken as world coordinates, and the line is drawn through this manager's
        // transform.
        m_line.drawTransform = transform;
        m_line.color = m_LineColor;
        m_line.Draw();
        Ist.Add(m_line);

        // The line canvas is switched to world space with sorting order 10, so lines draw above
        // the background (0) and below the player (20) and the top bar (90).
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject vectorsPrefab = GameObject.Find("VectorCanvas");
            vectorsPrefab.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vectorsPrefab.GetComponent<Canvas>().sortingLayerName = "Default";
            vectorsPrefab.GetComponent<Canvas>().sortingOrder = 10;

        }
    }

    /// <summary>
    /// Destroys the line objects held in Ist, then empties the list so SetLine and the Count &gt; 0
    /// checks elsewhere see no line.
    /// </summary>
    void ClearLine(List<VectorLine> Ist)
    {
        for (int index = 0; index < Ist.Count; index++)
        {
            VectorLine.Destroy(Ist);
        }

        Ist.Clear();
    }

    /// <summary>
    /// Ignored while the pairs are being animated. Otherwise the same test index is rebuilt,
    /// reusing its pre-generated numbers.
    /// </summary>
    void RedoCurrentTest()
    {
        if (m_duringAnimation == true) {
            return;
        }

        // The confirm button is turned off and the result reset before the targets are rebuilt.
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Tablet handling separates press and release: a press highlights a target of the expected
    /// row, and only the release on that same pending press commits the pick.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                if (sender != p_iOSConfirmButton)
                {
                }
                break;

            case "exit":
                if (sender != p_iOSConfirmButton)
                {
                    // Leaving before release cancels the pending press and restores the normal
                    // colour.
                    if (m_buttonName.transform.parent.name == "UpSelectGroup" && m_ClickState == false && m_IsClickButton == m_buttonName)
                    {
                        m_IsClickButton = null;
                        SetSelectTargetColor(m_buttonName, m_TargetInitialColor);
                    }

                    if (m_buttonName.transform.parent.name == "DownSelectGroup" && m_ClickState == true && m_IsClickButton == m_buttonName)
                    {
                        m_IsClickButton = null;
                        SetSelectTargetColor(m_buttonName, m_TargetInitialColor);
                    }
                }
                break;

            case "down":
                // Pressing the confirm button only turns it off; it never starts a pick.
                if (sender == p_iOSConfirmButton)
                {
                    ChangeiOSConfirmButton(false);
                }
                else
                {
                    // A press records the target as pending; m_ClickState decides which row may
                    // respond.
                    if (m_buttonName.transform.parent.name == "UpSelectGroup" && m_ClickState == false)
                    {
                        m_IsClickButton = m_buttonName;
                        SetSelectTargetColor(m_buttonName, m_TargetEnterColor);
                    }

                    if (m_buttonName.transform.parent.name == "DownSelectGroup" && m_ClickState == true)
                    {
                        m_IsClickButton = m_buttonName;
                        SetSelectTargetColor(m_buttonName, m_TargetEnterColor);
                    }
                }
                break;

            case "up":
                if (sender != p_iOSConfirmButton)
                {

                    // The release commits only when a press is pending, which stops a release
                    // without a matching press from picking.
                    if (m_buttonName.transform.parent.name == "UpSelectGroup" && m_ClickState == false && m_IsClickButton != null)
                    {
                        m_IsClickButton = null;
                        SetSelectTargetColor(m_buttonName, m_TargetRightColor);
                        InvokeUpClick(m_buttonName);
                    }

                    if (m_buttonName.transform.parent.name == "DownSelectGroup" && m_ClickState == true && m_IsClickButton != null)
                    {
                        m_IsClickButton = null;
                        SetSelectTargetColor(m_buttonName, m_TargetRightColor);
                        InvokeDownClick(m_buttonName);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Routes every mouse event. Input is dropped during animation, the base class handles its
    /// part, and then redo, status-bar filtering and the row handlers follow.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation == true)
        {
            return;
        }

        // The base handler runs first, and its p_blocked state is honoured right after.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo is handled on press. Status-bar senders then stop before the row logic.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status-bar children are not targets, so they must not overwrite m_buttonName.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // The confirm button is kept out of m_buttonName so a pending target press is not lost.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }

        // Tablets get press-and-release handling. Other devices highlight on hover and pick on
        // press.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    // Hover only highlights targets in the row the current m_ClickState expects.
                    if (m_buttonName.transform.parent.name == "UpSelectGroup" && m_ClickState == false)
                    {
                        SetSelectTargetColor(m_buttonName, m_TargetEnterColor);
                    }

                    if (m_buttonName.transform.parent.name == "DownSelectGroup" && m_ClickState == true)
                    {
                        SetSelectTargetColor(m_buttonName, m_TargetEnterColor);
                    }
                    break;

                case "exit":
                    if (m_buttonName.transform.parent.name == "UpSelectGroup" && m_ClickState == false)
                    {
                        SetSelectTargetColor(m_buttonName, m_TargetInitialColor);
                    }

                    if (m_buttonName.transform.parent.name == "DownSelectGroup" && m_ClickState == true)
                    {
                        SetSelectTargetColor(m_buttonName, m_TargetInitialColor);
                    }
                    break;

                case "down":
                    // On non-tablet devices a press picks at once: the target turns the right
                    // colour and the pick is recorded.
                    if (m_buttonName.transform.parent.name == "UpSelectGroup" && m_ClickState == false)
                    {
                        SetSelectTargetColor(m_buttonName, m_TargetRightColor);
                        InvokeUpClick(m_buttonName);
                    }

                    if (m_buttonName.transform.parent.name == "DownSelectGroup" && m_ClickState == true)
                    {
                        SetSelectTargetColor(m_buttonName, m_TargetRightColor);
                        InvokeDownClick(m_buttonName);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Fades out the lower targets left unpicked (one, with three targets and two picks) and
    /// deactivates them through Hide. It also blocks input for the rest of the test.
    /// </summary>
    void HideUnnecessaryTarget()
    {
        m_duringAnimation = true;
        for (int index = 0; index < m_DownSelectTargetIst.Count; index++)
        {
            // "oncompletetarget" points at this manager, because Hide is defined here; each object
            // is passed to it as the parameter.
            iTween.ColorTo(m_DownSelectTargetIst[index], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_DownSelectTargetIst[index], "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// iTween completion callback: deactivates whatever object the finished tween was given.
    /// </summary>
    void Hide(GameObject Obj)
    {
        Obj.SetActive(false);
    }

    /// <summary>
    /// Records an upper pick. Its position in m_UpArrangeTargetIst is its pair index, and the next
    /// expected pick is a lower one.
    /// </summary>
    void InvokeUpClick(GameObject Obj)
    {
        // Turning off the collider stops the target being picked twice.
        Obj.GetComponent<BoxCollider2D>().enabled = false;
        m_UpArrangeTargetIst.Add(Obj);
        for (int index = 0; index < m_UpSelectTargetIst.Count; index++)
        {
            // Targets in a group are named by creation index, so the name match removes exactly
            // that target.
            if (m_UpSelectTargetIst[index].name.Equals(Obj.name))
            {
                m_UpSelectTargetIst.RemoveAt(index);
            }
        }
        m_ClickState = true;
    }

    /// <summary>
    /// Records a lower pick as the partner of the upper pick with the same index, then either waits
    /// for the next upper pick or starts checking.
    /// </summary>
    void InvokeDownClick(GameObject Obj)
    {
        Obj.GetComponent<BoxCollider2D>().enabled = false;
        m_DownArrangeTargetIst.Add(Obj);
        for (int index = 0; index < m_DownSelectTargetIst.Count; index++)
        {
            if (m_DownSelectTargetIst[index].name.Equals(Obj.name))
            {
                m_DownSelectTargetIst.RemoveAt(index);
            }
        }

        // The first lower pick enables pair 0's line and the second enables pair 1's; Update then
        // draws them.
        InvokeSetline(m_DownArrangeTargetIst.Count);

        // Two lower picks mean both upper targets are matched, so checking starts at pair 0.
        if (m_DownArrangeTargetIst.Count >= 2)
        {
            HideUnnecessaryTarget();
            m_FinishIndex = 0;
            MoveTarget();
        }
        else
        {
            // Back to expecting an upper pick for the second pair.
            m_ClickState = false;
        }
    }

    /// <summary>
    /// Maps the number of completed lower picks to a line flag; any count other than 1 or 2 changes
    /// nothing.
    /// </summary>
    void InvokeSetline(int Int)
    {
        if (Int == 1)
        {
            m_IsOneLine = true;
        }
        else if (Int == 2)
        {
            m_IsTwoLine = true;
        }
    }

    /// <summary>
    /// Moves pair m_FinishIndex to the middle over 1 s after a 0.5 s delay: the upper target to y
    /// 0.6 and the lower to y -0.6. With Dot offsets of -0.6 and +0.6, the two Dots meet at y 0
    /// when unscaled.
    /// </summary>
    void MoveTarget()
    {
        // Only the upper tween carries the completion callback, so ChangeUpTarget runs once per
        // pair.
        iTween.MoveTo(m_UpArrangeTargetIst[m_FinishIndex], iTween.Hash("x", 0, "y", 0.6f, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ChangeUpTarget", "oncompletetarget", gameObject));
        iTween.MoveTo(m_DownArrangeTargetIst[m_FinishIndex], iTween.Hash("x", 0, "y", -0.6f, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Swaps the upper target's Chinese reading for its hidden digits, removes this pair's line and
    /// fades both Dots. JudgeResult runs after 1.6 s, once the 1 s delay and 0.5 s dot fade have
    /// ended.
    /// </summary>
    void ChangeUpTarget()
    {
        iTween.ColorTo(m_UpArrangeTargetIst[m_FinishIndex].transform.Find("ChineseText").gameObject, iTween.Hash("a", 0, "time", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_UpArrangeTargetIst[m_FinishIndex].transform.Find("ChineseText").gameObject, "oncompletetarget", gameObject));
        m_UpArrangeTargetIst[m_FinishIndex].transform.Find("FigureText").gameObject.SetActive(true);
        // ColorFrom fades the digits in from alpha 0 while the Chinese text fades out.
        iTween.ColorFrom(m_UpArrangeTargetIst[m_FinishIndex].transform.Find("FigureText").gameObject, iTween.Hash("a", 0, "time", 1f, "easetype", iTween.EaseType.linear));
        // The line flag is turned off before clearing, so Update does not redraw the line that was
        // just removed.
        if (m_FinishIndex == 0)
        {
            m_IsOneLine = false;
            ClearLine(m_listLines);
        }
        else if (m_FinishIndex == 1)
        {
            m_IsTwoLine = false;
            ClearLine(m_listLinesTwo);
        }
        iTween.ColorTo(m_UpArrangeTargetIst[m_FinishIndex].transform.Find("Dot").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_UpArrangeTargetIst[m_FinishIndex].transform.Find("Dot").gameObject, "oncompletetarget", gameObject));
        iTween.ColorTo(m_DownArrangeTargetIst[m_FinishIndex].transform.Find("Dot").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_DownArrangeTargetIst[m_FinishIndex].transform.Find("Dot").gameObject, "oncompletetarget", gameObject));
        Invoke("JudgeResult", 1.6f);
    }

    /// <summary>
    /// A pair is right when the upper target's hidden digit text equals the lower target's text,
    /// e.g. "3.105" == "3.105".
    /// </summary>
    void JudgeResult()
    {
        bool IsResultRight = (m_UpArrangeTargetIst[m_FinishIndex].transform.Find("FigureText").GetComponent<TextMesh>().text == m_DownArrangeTargetIst[m_FinishIndex].transform.Find("FigureText").GetComponent<TextMesh>().text);
        if (IsResultRight)
        {
            m_currentTestIsCorrect = true;
            // Right: both targets move to y 0 over 0.5 s, then fade from 1.5 s to 2 s and are
            // deactivated. Result runs at 2.1 s, after the fades.
            iTween.MoveTo(m_UpArrangeTargetIst[m_FinishIndex], iTween.Hash("y", 0, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "", "oncompletetarget", gameObject));
            iTween.MoveTo(m_DownArrangeTargetIst[m_FinishIndex], iTween.Hash("y", 0, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.ColorTo(m_UpArrangeTargetIst[m_FinishIndex], iTween.Hash("a", 0, "time", 0.5f, "delay", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_UpArrangeTargetIst[m_FinishIndex], "oncompletetarget", gameObject));
            iTween.ColorTo(m_DownArrangeTargetIst[m_FinishIndex], iTween.Hash("a", 0, "time", 0.5f, "delay", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_DownArrangeTargetIst[m_FinishIndex], "oncompletetarget", gameObject));
            Invoke("Result", 2.1f);
        }
        else
        {
            m_currentTestIsCorrect = false;
            // Wrong: the lower target turns red and drops to just above the ground. Its completion
            // goes straight to InvokeFinish, so the remaining pair is not checked.
            SetSelectTargetColor(m_DownArrangeTargetIst[m_FinishIndex], m_TargetErrorColor);
            iTween.MoveTo(m_DownArrangeTargetIst[m_FinishIndex], iTween.Hash("y", m_Ground.transform.position.y + 0.5f, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// With SelectCount 3 the bound is 1, so pair 0 moves on to pair 1 and pair 1 finishes the
    /// test.
    /// </summary>
    void Result()
    {
        if (m_FinishIndex < SelectCount - 1 - 1)
        {
            m_FinishIndex++;
            Invoke("MoveTarget", 0.5f);
        }
        else
        {
            InvokeFinish();
        }
    }

    /// <summary>
    /// Stops the line redraws and removes any remaining lines before Finish runs 0.5 s later.
    /// </summary>
    void InvokeFinish()
    {
        m_IsOneLine = false;
        m_IsTwoLine = false;
        if (m_listLines.Count > 0)
        {
            ClearLine(m_listLines);
        }
        if (m_listLinesTwo.Count > 0)
        {
            ClearLine(m_listLinesTwo);
        }
        Invoke("Finish", 0.5f);
    }

    /// <summary>
    /// Reveals the player and reports the result. Only a pass advances m_currentTest, so a failed
    /// test keeps its index and numbers.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect == true)
        {
            m_currentTest++;
            // The score is the fraction of tests passed, e.g. 3 / 7 ≈ 0.43 after the third pass.
            float newScore = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(newScore);
        }
        else
        {
            // On failure the beacon is shown and placed by FailedEffect before the status bar is
            // told.
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);

            FailedEffect();

            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Places the beacon at y 0, shifted left by half the estimated width of the failed pair's
    /// digit text.
    /// </summary>
    void FailedEffect()
    {
        // Width is characters × 0.55 × fontSize / 100. For "3.105" at fontSize 100 that is 2.75,
        // giving x = -1.375.
        float Xpos = -(m_DownArrangeTargetIst[m_FinishIndex].transform.Find("FigureText").GetComponent<TextMesh>().text.Length * m_FigureTextInterval * m_DownArrangeTargetIst[m_FinishIndex].transform.Find("FigureText").GetComponent<TextMesh>().fontSize / 100f) / 2;
        p_beaconMiddle.transform.position = new Vector3(Xpos, 0, 0);
    }

    /// <summary>
    /// Destroys the blackboard and both target groups (and with them their targets), removes lines
    /// and empties every target list for a fresh build.
    /// </summary>
    void ClearALLTarget()
    {
        if (m_Blackboard != null)
        {
            Destroy(m_Blackboard);
        }
        if (m_UpSelectGroup != null)
        {
            Destroy(m_UpSelectGroup);
        }
        if (m_DownSelectGroup != null)
        {
            Destroy(m_DownSelectGroup);
        }
        if (m_listLines.Count > 0)
        {
            ClearLine(m_listLines);
        }
        if (m_listLinesTwo.Count > 0)
        {
            ClearLine(m_listLinesTwo);
        }

        // The lists are emptied as well as the objects destroyed, so the next build does not reuse
        // references to removed targets.
        m_UpSelectTargetIst.Clear();
        m_DownSelectTargetIst.Clear();
        m_UpArrangeTargetIst.Clear();
        m_DownArrangeTargetIst.Clear();
    }

    /// <summary>
    /// Resets every per-test state flag and index before rebuilding, so the new targets start in
    /// the upper-row-first state with no lines or animation block.
    /// </summary>
    protected override void NewTest() {
        ClearALLTarget();
        m_IsClickButton = null;
        m_ClickState = false;
        m_FinishIndex = 0;
        m_duringAnimation = false;
        m_IsOneLine = false;
        m_IsTwoLine = false;
        // Rebuilds for m_currentTest: Finish has already advanced it after a pass and left it
        // unchanged after a failure.
        BuildSectionUI();
    }
}
