/*
 * Runs a fraction-ordering exercise: each of seven tests shows three coloured bars whose lengths
 * stand for random fractions, and the player clicks them one by one. The clicked bars are then
 * animated one at a time into a stack at the lower left, where the order is judged.
 * InitGameVariables draws every test's fractions and colours up front. BuildSectionUI sorts the
 * current test's fractions and names each bar after its rank; MoveRectDown later compares that
 * rank with m_MoveRect to decide correctness. Input goes from MouseActions to MouseEnter,
 * MouseExit and MouseDown. The third click starts a chain of iTween callbacks, named by string
 * (Click, Lv4ScaleG, Lv4Rect, MoveRect, MoveRectDown), that repeats for each clicked bar and ends
 * in Finish or ToFInish, while m_duringAnimation blocks input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class FractionOrderFliiManager : SectionManager
{
    /// <summary>
    /// Guide object that is instantiated once in BuildSectionUI and kept across tests, since it is
    /// not under m_parent. Its children "0" to "3" are x markers that BuildSectionUI moves to the
    /// right ends of the stacked bars and that MoveRectDown measures against.
    /// </summary>
    private GameObject m_greedRect;
    /// <summary>
    /// Root of the current test's bars; NewTest destroys it to remove all of them at once.
    /// </summary>
    private GameObject m_parent;
    /// <summary>
    /// Text object the partition lines start from: the whole button text, then the denominator,
    /// then the numerator.
    /// </summary>
    private GameObject m_linePos;
    /// <summary>
    /// On tablets, the object highlighted on touch-down and waiting to be committed on touch-up;
    /// null when nothing is pending.
    /// </summary>
    private GameObject m_iosClickObj;
    /// <summary>
    /// Bars in on-screen row order, with index 0 as the top row; each bar's name is its rank in the
    /// sorted order, "0" for the smallest.
    /// </summary>
    private List<GameObject> m_Rect = new List<GameObject>();
    /// <summary>
    /// Bars in the order the player clicked them; the animation chain always works on element 0 and
    /// removes it once that bar is placed.
    /// </summary>
    private List<GameObject> m_clickRectArray = new List<GameObject>();
    /// <summary>
    /// Bars that reached the wrong-order branch of MoveRectDown, in arrival order; only the first
    /// two are compared with each other.
    /// </summary>
    private List<GameObject> m_error = new List<GameObject>();
    /// <summary>
    /// Empty objects tweened from the text to each piece; Update draws one line to each of them
    /// while m_isDrawLine is set.
    /// </summary>
    private List<GameObject> m_LineEnd = new List<GameObject>();

    /// <summary>
    /// Index of the test being shown, from 0 to m_maxTest-1; only Finish advances it, and only on a
    /// correct answer.
    /// </summary>
    private int m_currentTest;
    private int m_maxTest = 7;
    /// <summary>
    /// BuildSectionUI resets this to true; a wrong placement or a redo sets it false, and Finish
    /// reads it.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set while the placement animation runs; MouseActions ignores all input meanwhile.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Level copied from GameController at setup; it selects how the fractions are drawn and
    /// whether the bar itself or a fraction button is clicked.
    /// </summary>
    private int m_currentLevel;

    /// <summary>
    /// Per test, m_Num1[t][j] / m_Num[t][j] is the value of fraction j; m_Num holds the
    /// denominators and m_Num1 the numerators.
    /// </summary>
    private int[][] m_Num;
    private int[][] m_Num1;

    /// <summary>
    /// Per test and bar, an index from 0 to 6 into the three palettes below; the indices within one
    /// test are distinct.
    /// </summary>
    private int[][] m_color;
    /// <summary>
    /// Parallel palettes of seven entries. m_color1 paints the bar body (M), m_color2 the MP, LMUP
    /// and RMUP parts, and m_color3 the R part. All three use the same index, so a bar keeps one
    /// hue.
    /// </summary>
    private Color[] m_color1;
    private Color[] m_color2;
    private Color[] m_color3;

    /// <summary>
    /// Clicks taken in the current test; it numbers each click's badge, and reaching three starts
    /// the animation.
    /// </summary>
    private int m_clickNum;
    /// <summary>
    /// Rank, as a string, of the last bar placed in the stack, or empty before the first. It is
    /// also bumped by one whenever a bar is placed out of order.
    /// </summary>
    private string m_MoveRect;
    /// <summary>
    /// Per test and bar, a random horizontal offset in [-2, 2] added to the bar's start x of -4.
    /// </summary>
    private float[][] m_posX;

    /// <summary>
    /// While true, Update rebuilds the partition lines every frame so they follow the end points as
    /// those are tweened.
    /// </summary>
    private bool m_isDrawLine;
    /// <summary>
    /// Two-point buffer reused for every line that drawBundleLines creates.
    /// </summary>
    private Vector2[] linePoints = new Vector2[]{Vector2.zero , Vector2.zero};
    /// <summary>
    /// Lines drawn in the last frame; they are destroyed before each redraw and at the end of each
    /// line phase in Lv4Rect.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();

    /// <summary>
    /// The current test's denominators (m_recordNum) and numerators (m_recordNum1), copied and
    /// sorted together by fraction value, smallest first, so the last pair is the largest fraction.
    /// </summary>
    private List<int> m_recordNum = new List<int>();
    private List<int> m_recordNum1 = new List<int>();

    /// <summary>
    /// Prefabs loaded from p_assetBundle in LoadAssetBundle; the bars, buttons and guide are
    /// instantiated from them.
    /// </summary>
    private GameObject m_greedRectPrefab;
    private GameObject m_rectPrefab;
    private GameObject m_numButtonPrefab;
    private GameObject m_RectButtonPrefab;
    private GameObject m_BK;

    private VectorLine line;

    // Use this for initialization
    private void Start()
    {
        // The order matters: prefabs must be loaded before InitGameVariables reads m_BK, and the
        // fraction tables must exist before BuildSectionUI builds the first test from them.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }


    // Update is called once per frame
    private void Update()
    {
        // Skipped while p_blocked is set, so the lines stop following their end points while the
        // section is blocked.
        if (m_isDrawLine && !p_blocked) drawBundleLines(m_LineEnd, m_linePos);
    }

    /// <summary>
    /// Loads the prefabs and points every text mesh in them at the default font. A TextMesh draws
    /// its glyphs through its MeshRenderer's material, so that material must be the font's own
    /// material for the text to render. The change is made on the loaded prefab assets, so every
    /// instance created later inherits it.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font defaultFont = ResourceManager.Instance.defaultChineseFont;

        m_greedRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_LvRect");

        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_Rect");
        m_rectPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultFont ;
        m_rectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;

        m_numButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_NumButton");
        m_numButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultFont;
        m_numButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;

        m_RectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_RectButton");
        m_RectButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultFont;
        m_RectButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
        // The RectButton prefab also carries the click-order badge "Y", whose text needs the same
        // font.
        m_RectButtonPrefab.transform.Find("Y").Find("text").GetComponent<TextMesh>().font = defaultFont;
        m_RectButtonPrefab.transform.Find("Y").Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;

        m_BK = p_assetBundle.LoadAsset<GameObject>("Section7_BK");
    }

    protected override void InitGameVariables()
    {
        
        m_currentLevel = GameController.Instance.currentLevel;

        // All m_maxTest tests are drawn here at once, so rebuilding the same test index after a
        // redo or a failure shows the same fractions and colours again.
        m_Num = new int[m_maxTest][];
        m_Num1 = new int[m_maxTest][];
        m_color = new int[m_maxTest][];
        m_posX = new float[m_maxTest][];

        m_color1 = new Color[7];
        m_color2 = new Color[7];
        m_color3 = new Color[7];

        m_color1[0] = Color.red;
        m_color2[0] = new Color32(255, 130, 130, 255);
        m_color3[0] = new Color32(210, 0, 0, 255);

        m_color1[1] = new Color32(255, 0, 190, 255);
        m_color2[1] = new Color32(255, 130, 224, 255);
        m_color3[1] = new Color32(210, 4, 162, 255);

        m_color1[2] = new Color32(174, 0, 255, 255);
        m_color2[2] = new Color32(218, 140, 255, 255);
        m_color3[2] = new Color32(150, 0, 217, 255);

        m_color1[3] = new Color32(0, 138, 255, 255);
        m_color2[3] = new Color32(130, 198, 255, 255);
        m_color3[3] = new Color32(0, 117, 217, 255);

        m_color1[4] = new Color32(56, 215, 7, 255);
        m_color2[4] = new Color32(157, 235, 133, 255);
        m_color3[4] = new Color32(48, 183, 6, 255);

        m_color1[5] = new Color32(255, 246, 0, 255);
        m_color2[5] = new Color32(255, 251, 130, 255);
        m_color3[5] = new Color32(218, 209, 0, 255);

        m_color1[6] = new Color32(255, 156, 0, 255);
        m_color2[6] = new Color32(255, 206, 130, 255);
        m_color3[6] = new Color32(218, 133, 0, 255);
        for (int i = 0; i < m_maxTest; i++)
        {
            // Tests below level 4 get three colour slots, and later levels get four.
            m_color[i] = new int[(m_currentLevel < 4)?3:4];
            for (int j = 0; j < ((m_currentLevel < 4) ? 3 : 4);j++ )
            {
                // Random.Range with int arguments excludes the upper bound, so this yields 0 to 6,
                // one value per palette entry.
                m_color[i][j] = Random.Range( 0,7);
                if (j > 0)
                {
                    for (int k = 0; k < j; k++)
                    {
                        // A repeated colour steps j back, so the outer loop's j++ rerolls the same
                        // slot until it differs from every earlier one.
                        if (m_color[i][j] == m_color[i][k]) j--;
                    }
                }

            }
        }



        for (int i = 0; i < m_maxTest; i++)
        {
            m_Num[i] = new int[(m_currentLevel < 4) ? 3 : 4];
            m_Num1[i] = new int[(m_currentLevel < 4) ? 3 : 4];
            m_posX[i] = new float[(m_currentLevel < 4) ? 3 : 4];
            bool temBool = false;
            // Three fractions are drawn per test, with denominators from 3 to 9.
            for (int j = 0; j < 3; j++)
            {
                m_Num[i][j] = Random.Range(3, 10);
                // Level 0: all three fractions share the first denominator and take numerators
                // from 1 up to that denominator. With denominator 6, for example, this gives
                // fractions such as 2/6, 5/6 and 6/6.
                if (m_currentLevel == 0)
                {
                    m_Num[i][j] = m_Num[i][0];
                    m_Num1[i][j] = Random.Range(1, m_Num[i][0] + 1);
                }
                else if (m_currentLevel == 1)
                {
                    // Level 1: unit fractions from 1/3 to 1/9.
                    m_Num1[i][j] = 1;
                }
                else if (m_currentLevel == 2)
                {
                    // Level 2: each fraction has even odds of being a whole, with numerator equal
                    // to denominator. If none has been made whole so far, the third one is forced
                    // whole; otherwise numerators run from 1 to 9.
                    m_Num[i][j] = Random.Range(3, 10);
                    if (Random.Range(0, 10) < 5 || (j == 2 && temBool == false))
                    {
                        temBool = true;
                        m_Num1[i][j] = m_Num[i][j];
                    }
                    else
                    {
                        m_Num1[i][j] = Random.Range(1, 10);
                    }
                }
                else
                {
                    // Level 3 and up: numerators from 1 to 9, so a fraction may exceed 1.
                    m_Num1[i][j] = Random.Range(1, 10);
                }
                if (j > 0)
                {
                    for (int k = 0; k < j; k++)
                    {
                        // A draw is rejected by stepping j back and redrawing when it repeats an
                        // exact pair. It is also rejected when both it and an earlier fraction
                        // have an integer quotient of 1, meaning a value in [1, 2). For example,
                        // 7/4 and 5/5 both give 1, so they never appear together.
                        if ((m_Num1[i][j] == m_Num1[i][k] && m_Num[i][j] == m_Num[i][k]) || m_Num1[i][j] / m_Num[i][j] == 1
                            && m_Num1[i][k] / m_Num[i][k] == 1)
                        {
                            j--;
                        }
                    }
                }
                // The offset is drawn as a magnitude from 0 to 2, then given a random sign.
                m_posX[i][j] = Random.Range(0f, 2f);
                if (Random.Range(0, 10) < 5)
                    m_posX[i][j] = -m_posX[i][j];
            }
        }

        m_currentTestIsCorrect = true;
        //背景圖案
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    /// <summary>
    /// Builds the test at m_currentTest. It ranks the three fractions and creates one bar per
    /// fraction, scaled relative to the largest. It then attaches the clickable part: bar M at
    /// level 0, a fraction button above that. Finally it lines up the guide markers and resets the
    /// per-test click and stacking state. NewTest calls it again for each later test, after
    /// destroying the previous bars.
    /// </summary>
    protected override void BuildSectionUI()
    {
        m_parent = new GameObject("Parend");
        // Copies the three fractions, then sorts the pairs together with an exchange sort that
        // compares their values as floats, smallest first.
        for (int i = 0; i < 3; i++)
        {
            m_recordNum.Add(m_Num[m_currentTest][i]);
            m_recordNum1.Add(m_Num1[m_currentTest][i]);
        }
        for (int i = 0; i < m_recordNum.Count; i++)
        {
            for (int j = i + 1; j < m_recordNum.Count; j++)
            {
                if ((float)m_recordNum1[i] / (float)m_recordNum[i] > (float)m_recordNum1[j] / (float)m_recordNum[j])
                {
                    int tempint = m_recordNum[j];
                    m_recordNum[j] = m_recordNum[i];
                    m_recordNum[i] = tempint;

                    tempint = m_recordNum1[j];
                    m_recordNum1[j] = m_recordNum1[i];
                    m_recordNum1[i] = tempint;
                }
            }
        }
        for (int i = 0; i < 3; i++)
        {
            m_Rect.Add(Instantiate(m_rectPrefab));
            // The bar's length is its value relative to the largest fraction, floored at 0.0855.
            // For example, 2/9 against a largest of 8/9 gives 0.25.
            float Size = (float)m_Num1[m_currentTest][i] / (float)m_Num[m_currentTest][i];
            float maxSize = (float)m_recordNum1[m_recordNum1.Count - 1] / (float)m_recordNum[m_recordNum.Count - 1];
            float Scale = ((Size / maxSize) < 0.0855f) ? 0.0855f : Size / maxSize;
            // When the largest fraction is a unit fraction, the scale is also divided by its
            // denominator, so each length equals the value itself. With 1/3, 1/5 and 1/9, the 1/5
            // bar gets 0.6 / 3 = 0.2.
            if (m_recordNum1[m_recordNum1.Count - 1] == 1) Scale /= (float)m_recordNum[m_recordNum.Count - 1];
            m_Rect[i].transform.Find("M").localScale = new Vector3( Scale, 1,1);
            // Each bar is named after its rank in the sorted lists; MoveRectDown and the
            // guide-marker placement below rely on these names.
            for (int j = 0; j < m_recordNum.Count; j++)
            {
                if (m_Num[m_currentTest][i] == m_recordNum[j] && m_Num1[m_currentTest][i] == m_recordNum1[j])
                {
                    m_Rect[i].name = j.ToString();
                }
            }
            // The collider and OnMouseAction on M make the bar hit-testable, so MouseActions
            // receives its events.
            if (m_currentLevel<2)
            {
                m_Rect[i].transform.Find("M").gameObject.AddComponent<BoxCollider2D>();
                m_Rect[i].transform.Find("M").gameObject.AddComponent<OnMouseAction>();
            }
            // Rows sit at y = 3.5, 1.5 and -0.5, each shifted by its random x offset.
            m_Rect[i].transform.position = new Vector3(-4f + m_posX[m_currentTest][i], 3.5f - i * 2, 0);
            m_Rect[i].transform.Find("M").GetComponent<SpriteRenderer>().color = m_color1[m_color[m_currentTest][i]];
            m_Rect[i].transform.Find("R").GetComponent<SpriteRenderer>().color = m_color3[m_color[m_currentTest][i]];
            m_Rect[i].transform.Find("MP").GetComponent<SpriteRenderer>().color = m_color2[m_color[m_currentTest][i]];
            m_Rect[i].transform.Find("LMUP").GetComponent<SpriteRenderer>().color = m_color2[m_color[m_currentTest][i]];
            m_Rect[i].transform.Find("RMUP").GetComponent<SpriteRenderer>().color = m_color2[m_color[m_currentTest][i]];
            // Stretches MP to cover M's width beyond MP's own local x offset. R is then put just
            // past MP's right end and RMUP at that end, so the bar's parts line up at any scale.
            float Ms = (m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x - m_Rect[i].transform.Find("MP").localPosition.x) / m_Rect[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x;
            m_Rect[i].transform.Find("MP").localScale = new Vector3(Ms,1.02f,1);
            m_Rect[i].transform.Find("R").transform.position = new Vector3(m_Rect[i].transform.Find("MP").position.x + m_Rect[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x
                + m_Rect[i].transform.Find("R").GetComponent<Renderer>().bounds.size.x, m_Rect[i].transform.Find("R").transform.position.y, 0);
            m_Rect[i].transform.Find("RMUP").transform.position = new Vector3(m_Rect[i].transform.Find("MP").position.x + m_Rect[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x
                , m_Rect[i].transform.Find("RMUP").transform.position.y, 0);
            // At level 0 the bar starts in a flat layout: M is offset by (0.5, 0.5), MP is hidden,
            // and LMUP and R are shrunk to zero. Lv4Rect later grows them back and moves M by
            // (-0.5, -0.5). RMUP is parented under MP so it moves with it.
            if (m_currentLevel < 1)
            {
                m_Rect[i].transform.Find("M").localPosition = new Vector3(0.5f, 0.5f, 0);
                m_Rect[i].transform.Find("MP").gameObject.SetActive(false);
                m_Rect[i].transform.Find("R").gameObject.SetActive(true);
                m_Rect[i].transform.Find("RMUP").gameObject.SetActive(true);
                m_Rect[i].transform.Find("LMUP").gameObject.SetActive(true);
                m_Rect[i].transform.Find("RMUP").SetParent(m_Rect[i].transform.Find("MP"));
                m_Rect[i].transform.Find("LMUP").localScale = new Vector3(0, 0, 1);
                m_Rect[i].transform.Find("R").localScale = new Vector3(0 ,0 ,1);
                m_Rect[i].transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder += 1;
            }
            if (m_currentLevel == 0)
            {
                // Level 0 labels the bar with its fraction at the horizontal middle of M, and
                // parents the label to M so it moves with the bar.
                m_Rect[i].transform.Find("text").gameObject.SetActive(true);
                m_Rect[i].transform.Find("text").position = new Vector3(m_Rect[i].transform.Find("M").position.x + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, m_Rect[i].transform.Find("M").position.y, 0);
                m_Rect[i].transform.Find("text").Find("text2").GetComponent<TextMesh>().text = IntToString(m_Num[m_currentTest][i]);
                m_Rect[i].transform.Find("text").Find("text1").GetComponent<TextMesh>().text = IntToString(m_Num1[m_currentTest][i]);
                m_Rect[i].transform.Find("text").SetParent(m_Rect[i].transform.Find("M"));
            }
            if (m_currentLevel > 0)
            {
                // Above level 0 a button with the fraction replaces the bar; the bar's parts stay
                // hidden until Lv4Rect reveals them. The button is placed at M's position plus
                // half of M's size.
                GameObject temp = Instantiate(m_RectButtonPrefab);
                temp.transform.position = new Vector3(m_Rect[i].transform.Find("M").position.x + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, m_Rect[i].transform.Find("M").position.y + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2, 0);
                temp.name = "button";
                temp.transform.Find("text").GetComponent<TextMesh>().text = string.Empty;
                temp.transform.Find("text").Find("text2").GetComponent<TextMesh>().text = IntToString(m_Num[m_currentTest][i]);
                temp.transform.Find("text").Find("text1").GetComponent<TextMesh>().text = IntToString(m_Num1[m_currentTest][i]);
                // From level 2 up, a whole is labelled "1" instead of n/n. Lv4Rect tests for this
                // exact text to skip the partition phases.
                if (m_Num[m_currentTest][i] == m_Num1[m_currentTest][i]&& m_currentLevel > 1)
                {
                    temp.transform.Find("text").GetComponent<TextMesh>().text = "1";
                    temp.transform.Find("text").Find("text2").gameObject.SetActive(false);
                    temp.transform.Find("text").Find("text1").gameObject.SetActive(false);
                    temp.transform.Find("text").Find("line").gameObject.SetActive(false);
                }
                m_Rect[i].transform.Find("M").gameObject.SetActive(false);
                m_Rect[i].transform.Find("MP").gameObject.SetActive(false);
                m_Rect[i].transform.Find("R").gameObject.SetActive(false);
                m_Rect[i].transform.Find("RMUP").gameObject.SetActive(true);
                m_Rect[i].transform.Find("LMUP").gameObject.SetActive(false);
                m_Rect[i].transform.Find("RMUP").SetParent(m_Rect[i].transform.Find("MP"));
                
                // The button is a child of the bar, so MouseDown reaches the bar through
                // sender.transform.parent and Click finds the button by the name "button".
                temp.transform.SetParent(m_Rect[i].transform);
                temp.AddComponent<OnMouseAction>();
                temp.AddComponent<BoxCollider2D>();
            }
            m_Rect[i].transform.SetParent(m_parent.transform);
        }
        // Resets the per-test stacking and click state; m_greedRect is created only on the first
        // build and reused after that.
        m_MoveRect = string.Empty;
        m_clickNum = 0;
        if (!m_greedRect)
        {
            m_greedRect = Instantiate(m_greedRectPrefab);
        }
        List<GameObject> m_tempObj = new List<GameObject>();
        // Marker "3" goes to the stack's left edge at x = -3.85. Markers "0", "2" and "1" go to
        // the right ends of the rank 2, rank 0 and rank 1 bars when those are aligned to that
        // edge.
        m_tempObj.Add(m_greedRect.transform.Find("3").gameObject);
        m_tempObj.Add(m_greedRect.transform.Find("2").gameObject);
        m_tempObj.Add(m_greedRect.transform.Find("1").gameObject);
        m_tempObj[0].transform.position = new Vector3(-3.85f, m_tempObj[0].transform.position.y, 0);
        for (int i = 0; i < m_Rect.Count; i++)
        {
            if (m_Rect[i].name == "2")
            {
                m_greedRect.transform.Find("0").position = new Vector3(-3.85f + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x, m_greedRect.transform.Find("0").position.y, 0);
            }
            if (m_Rect[i].name == "0")
            {
                m_tempObj[1].transform.position = new Vector3(-3.85f + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x, m_tempObj[1].transform.position.y, 0);
            }
            if (m_Rect[i].name == "1")
            {
                m_tempObj[2].transform.position = new Vector3(-3.85f + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x, m_tempObj[2].transform.position.y, 0);
            }
        }
        m_currentTestIsCorrect = true;
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
        p_player.transform.position = new Vector3(-7, -1.7f ,0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    /// <summary>
    /// Routes input events, and the order of the checks matters: animation lock, base handling,
    /// p_blocked, redo, then the status-bar filter. On tablets, down highlights the object through
    /// MouseEnter and remembers it, and exit on that object cancels it. Up on any sender except the
    /// iOS confirm button then commits MouseDown on the remembered object. On PC, enter, exit and
    /// down map directly to the three handlers.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation) return;
        base.MouseActions(sender, eventString);

        if (p_blocked) return;

        if(sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Ignore the mouse action from the status bar
        if (sender.transform.parent == p_statusBar.transform) return;

        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    // Only one object is highlighted at a time, so an earlier pending one is
                    // unhighlighted first.
                    if (m_iosClickObj) MouseExit(m_iosClickObj);
                    MouseEnter(sender);
                    m_iosClickObj = sender;
                }
                else if (eventString == "exit")
                {
                    if (sender == m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                }
                else if (eventString == "up")
                {
                    if (m_iosClickObj)
                    {
                        MouseDown(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                }
            }
        }//這裡處理 pc
        else
        {
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            else if (eventString == "exit")
            {
                MouseExit(sender);
            }
            else if (eventString == "down")
            {
                MouseDown(sender);
            }
        }
    }
    /// <summary>
    /// Accepts one click on a bar (level 0) or on its fraction button (higher levels). Removing
    /// OnMouseAction and the collider means the same object cannot be clicked again. The bar, which
    /// is the sender's parent, is queued in m_clickRectArray, and its badge "Y" shows the click
    /// order from 1 to 3. On the third click, input is locked and the chain starts on the
    /// first-clicked bar.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        m_clickNum++;
        Destroy(sender.GetComponent<OnMouseAction>());
        Destroy(sender.GetComponent<BoxCollider2D>());
        if (m_currentLevel > 0)
        {
            sender.transform.Find("enter").gameObject.SetActive(false);
            // Fills the button with the bar's body colour to mark it as chosen.
            sender.GetComponent<SpriteRenderer>().color = sender.transform.parent.Find("M").GetComponent<SpriteRenderer>().color;
            sender.transform.Find("Y").Find("text").GetComponent<TextMesh>().text = m_clickNum.ToString();
            sender.transform.Find("Y").gameObject.SetActive(true);
        }
        else
        {
            // Takes back the 0.2 per channel that MouseEnter added on hover.
            float Tr = sender.GetComponent<SpriteRenderer>().color.r;
            float Tg = sender.GetComponent<SpriteRenderer>().color.g;
            float Tb = sender.GetComponent<SpriteRenderer>().color.b;
            sender.GetComponent<SpriteRenderer>().color = new Color(Tr - 0.2f, Tg - 0.2f, Tb - 0.2f, 1);
            sender.transform.parent.Find("Y").Find("text").GetComponent<TextMesh>().text = m_clickNum.ToString();
            sender.transform.parent.Find("Y").gameObject.SetActive(true);
            // Y and G are put at the same spot, because Click reparents Y into G and scales G.
            sender.transform.parent.Find("Y").localPosition = new Vector3(0.5f, 0.75f, 0);
            sender.transform.parent.Find("G").localPosition = new Vector3(0.5f, 0.75f, 0);
        }

        m_clickRectArray.Add(sender.transform.parent.gameObject);

        if (m_clickNum == 3)
        {
            m_duringAnimation = true;
            Click(m_clickRectArray[0]);
        }
    }
    /// <summary>
    /// Hover feedback: at level 0 the bar body is brightened by 0.2 per channel, which MouseExit or
    /// MouseDown takes back; other levels toggle the button's "enter" overlay.
    /// </summary>
    private void MouseEnter(GameObject sender)
    {
        if (m_currentLevel == 0)
        {
            float Tr = sender.GetComponent<SpriteRenderer>().color.r;
            float Tg = sender.GetComponent<SpriteRenderer>().color.g;
            float Tb = sender.GetComponent<SpriteRenderer>().color.b;
            sender.GetComponent<SpriteRenderer>().color = new Color(Tr + 0.2f, Tg + 0.2f, Tb + 0.2f, 1);
        }
        else
        {
            sender.transform.Find("enter").gameObject.SetActive(true);
        }

    }
    private void MouseExit(GameObject sender)
    {
        if (m_currentLevel == 0)
        {
            float Tr = sender.GetComponent<SpriteRenderer>().color.r;
            float Tg = sender.GetComponent<SpriteRenderer>().color.g;
            float Tb = sender.GetComponent<SpriteRenderer>().color.b;
            sender.GetComponent<SpriteRenderer>().color = new Color(Tr - 0.2f, Tg - 0.2f, Tb - 0.2f, 1);
        }
        else
        {
            sender.transform.Find("enter").gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Tears down the current test and builds the one at m_currentTest. Destroying m_parent removes
    /// all bars and their buttons. The lists still reference those destroyed objects, so they must
    /// be cleared before BuildSectionUI refills them. Input is unlocked only after the rebuild.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_parent);
        m_Rect.Clear();
        m_recordNum.Clear();
        m_recordNum1.Clear();
        m_error.Clear();
        m_clickRectArray.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }

    private void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        } 
        // Marks the test as failed after rebuilding it (BuildSectionUI resets the flag), so that
        // Finish treats a redone test as not correct.
        NewTest();
        m_currentTestIsCorrect = false;
    }

    /// <summary>
    /// Moves the beacon to x = -3.35 before the base failure handling runs.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {

        p_beaconMiddle.transform.position = new Vector3( - 3.35f, 0f, 0f);
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Ends the test. On success, m_currentTest advances and the bar fill is the fraction of tests
    /// done; after the third correct test that is 3/7, about 0.43. On failure, m_currentTest is
    /// kept, so rebuilding shows the same fractions again.
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float percentageDone = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentageDone);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// First animation step for one bar. Badge Y's sprite is hidden and Y is parented under G, so
    /// its number scales with G. G grows to 1 over 0.5 s, then Lv4ScaleG runs with the same bar.
    /// Level 0 uses the bar's own Y and G; other levels use the button's.
    /// </summary>
    private void Click(GameObject sender)
    {
        if (m_currentLevel == 0)
        {
            sender.transform.Find("Y").GetComponent<SpriteRenderer>().enabled = false;
            sender.transform.Find("G").gameObject.SetActive(true);
            sender.transform.Find("Y").SetParent(sender.transform.Find("G"));
            iTween.ScaleTo(sender.transform.Find("G").gameObject,
                iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5f, "oncomplete", "Lv4ScaleG", "onCompleteTarget", gameObject,
                "oncompleteparams", sender));
        }
        else
        {
            sender.transform.Find("button").Find("Y").GetComponent<SpriteRenderer>().enabled = false;
            sender.transform.Find("button").Find("G").gameObject.SetActive(true);
            sender.transform.Find("button").Find("Y").SetParent(sender.transform.Find("button").Find("G"));
            iTween.ScaleTo(sender.transform.Find("button").Find("G").gameObject,
                iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5f, "oncomplete", "Lv4ScaleG", "onCompleteTarget", gameObject,
                "oncompleteparams", sender));
        }
    }
    /// <summary>
    /// Level 0 shrinks G to zero and then calls Lv4Rect. Other levels move the button up 1.5 while
    /// the bar moves down 1, and shrink G. A 0.55 s ScaleTo on this object with no target values
    /// then serves as a timer that ends just after those 0.5 s tweens and calls Lv4Rect.
    /// </summary>
    private void Lv4ScaleG(GameObject sender)
    {
        if (m_currentLevel == 0)
        {
            iTween.ScaleTo(sender.transform.Find("G").gameObject,
                iTween.Hash("x", 0f, "y", 0f, "easeType", "linear", "time", 0.5f, "oncomplete", "Lv4Rect", "onCompleteTarget", gameObject,
                "oncompleteparams", sender));
        }
        else
        {
            iTween.MoveBy(sender.transform.Find("button").gameObject, iTween.Hash("y", 1.5f, "easeType", "linear", "time", 0.5f));
            iTween.MoveBy(sender, iTween.Hash("y", -1f, "easeType", "linear", "time", 0.5f));
            iTween.ScaleTo(sender.transform.Find("button").Find("G").gameObject,
                iTween.Hash("x", 0f, "y", 0f, "easeType", "linear", "time", 0.5f));
            iTween.ScaleTo(gameObject,
                iTween.Hash("time", 0.55f, "oncomplete", "Lv4Rect", "onCompleteTarget", gameObject,
                "oncompleteparams", sender));
        }
    }
    /// <summary>
    /// Above level 0, shows the fraction as pieces. Clones of the bar, each 1/A of its length, are
    /// laid side by side, where A is the numerator. Lines from the denominator reveal the first B
    /// pieces, lines from the numerator reveal the first A, and pieces past A are hidden. For
    /// example, 3/5 makes five pieces, shows all five, then keeps three. The real bar is then shown
    /// and the clones destroyed. After 0.55 s, MoveRect is called.
    /// </summary>
    private IEnumerator Lv4Rect(GameObject sender)
    {
        List<GameObject> TempList = new List<GameObject>();
        if(m_currentLevel > 0)
        {
            GameObject text = sender.transform.Find("button").Find("text").gameObject;
            m_LineEnd = new List<GameObject>();
            m_linePos = sender.transform.Find("button").Find("text").gameObject;
            // A and B stay at 1 for a whole labelled "1", so its single piece is the full bar.
            int TempInt = 0; int A = 1; int B = 1;
            if (text.GetComponent<TextMesh>().text == "1")
            {
                TempInt = 1;
            }
            else
            {
                m_linePos = sender.transform.Find("button").Find("text").Find("text2").gameObject;

                A = int.Parse(text.transform.Find("text1").GetComponent<TextMesh>().text);
                B = int.Parse(text.transform.Find("text2").GetComponent<TextMesh>().text);
                // The number of pieces is the larger of numerator and denominator, so improper
                // fractions such as 7/4 get seven pieces.
                TempInt = (A > B) ? A:B ;

                iTween.ScaleTo(text.transform.Find("text2").gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                iTween.ScaleTo(text.transform.Find("text2").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5f));
                yield return new WaitForSeconds(0.55f);
            }

            for (int i = 0; i < TempInt; i++)
            {
                TempList.Add(Instantiate(sender));
                TempList[i].transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder += 50;
                TempList[i].transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder += 50;
                TempList[i].transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder += 50;
                TempList[i].transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder += 50;
                TempList[i].transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder += 50;
                Destroy(TempList[i].transform.Find("button").gameObject);
                TempList[i].transform.Find("MP").Find("RMUP").SetParent(TempList[i].transform);
                // Each piece is the bar's scale divided by the numerator, which is one unit of
                // 1/denominator, floored at 0.0855 as in BuildSectionUI.
                float ScaleX = TempList[i].transform.Find("M").localScale.x / A;
                ScaleX = (ScaleX < 0.0855f) ? 0.0855f : ScaleX;
                TempList[i].transform.Find("M").localScale = new Vector3(ScaleX, 1f, 1);
                // Rebuilds MP, R and RMUP for the narrower piece. MP's current scale is multiplied
                // here, because the clone already carries the MP scale set in BuildSectionUI.
                float ScaleTemp = (TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x - TempList[i].transform.Find("MP").localPosition.x) / TempList[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x;
                TempList[i].transform.Find("MP").localScale = new Vector3(TempList[i].transform.Find("MP").localScale.x * ScaleTemp, 1.02f, 1);
                TempList[i].transform.Find("R").transform.position = new Vector3(TempList[i].transform.Find("MP").position.x + TempList[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x
                    + TempList[i].transform.Find("R").GetComponent<Renderer>().bounds.size.x, TempList[i].transform.Find("R").transform.position.y, 0);
                TempList[i].transform.Find("RMUP").transform.position = new Vector3(TempList[i].transform.Find("MP").position.x + TempList[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x
                    , TempList[i].transform.Find("RMUP").transform.position.y, 0);
                TempList[i].transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder -= 1;
                // Pieces are placed left to right from the bar's position, 0.01 apart, and kept
                // inactive until a line reaches them.
                TempList[i].transform.position = new Vector3(sender.transform.position.x + i * (TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x + 0.01f), sender.transform.position.y, 0);
                TempList[i].transform.Find("M").gameObject.SetActive(true);
                TempList[i].transform.Find("MP").gameObject.SetActive(true);
                TempList[i].transform.Find("R").gameObject.SetActive(true);
                TempList[i].transform.Find("LMUP").gameObject.SetActive(true);
                TempList[i].SetActive(false);
                // There is one line end per denominator piece. Each starts 0.2 below the text, the
                // same offset drawBundleLines uses for the start, so each line begins with zero
                // length. It then tweens over 0.5 s to the piece's position offset by half its
                // size.
                if (i < B)
                {
                    m_LineEnd.Add(new GameObject("line"));
                    m_LineEnd[i].transform.position = new Vector3(m_linePos.transform.position.x, m_linePos.transform.position.y - 0.2f, 0);
                    iTween.MoveTo(m_LineEnd[i], iTween.Hash("x", TempList[i].transform.position.x + TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2,
                        "y", TempList[i].transform.position.y + TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2,
                        "easeType", "linear", "time", 0.5f));
                }
            }

            // Lines are redrawn for 0.55 s, which covers the whole 0.5 s tween of the end points.
            m_isDrawLine = true;
            yield return new WaitForSeconds(0.55f);
            m_isDrawLine = false;

            // Reveals the first B pieces the lines reached. m_LineEnd holds exactly B ends here,
            // since TempInt is at least B.
            for (int i = 0; i < B; i++)
            {
                TempList[i].SetActive(true);
                Destroy(m_LineEnd[i]);
            }
            m_LineEnd.Clear();

            yield return new WaitForSeconds(0.5f);

            VectorLine.Destroy(ListLines);
            ListLines.Clear();

            if (text.GetComponent<TextMesh>().text == "1")
            {
                TempInt = 1;
            }
            else
            {

                m_linePos = sender.transform.Find("button").Find("text").Find("text1").gameObject;
                // Greys out the denominator, then repeats the line phase with the numerator as the
                // source for the first A pieces. For improper fractions this also reveals pieces B
                // to A-1.
                text.transform.Find("text2").GetComponent<TextMesh>().color = Color.gray;
                iTween.ScaleTo(text.transform.Find("text1").gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                iTween.ScaleTo(text.transform.Find("text1").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5f));
                yield return new WaitForSeconds(0.55f);

                for (int i = 0; i < A; i++)
                {
                    m_LineEnd.Add(new GameObject("line"));
                    m_LineEnd[i].transform.position = new Vector3(m_linePos.transform.position.x, m_linePos.transform.position.y - 0.2f, 0);
                    iTween.MoveTo(m_LineEnd[i], iTween.Hash("x", TempList[i].transform.position.x + TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2,
                        "y", TempList[i].transform.position.y + TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2,
                        "easeType", "linear", "time", 0.5f));

                }

                m_isDrawLine = true;
                yield return new WaitForSeconds(0.55f);
                m_isDrawLine = false;
                for (int i = 0; i < A; i++)
                {
                    TempList[i].SetActive(true);
                }
                yield return new WaitForSeconds(0.5f);
                // Hides the pieces past the numerator; for 3/5 this leaves pieces 0 to 2 showing.
                for (int i = 0; i < TempList.Count;i++ )
                {
                    if(i >= A) TempList[i].SetActive(false);
                }
                for (int i = 0; i < m_LineEnd.Count; i++)
                {
                    Destroy(m_LineEnd[i]);
                }
                m_LineEnd.Clear();
                VectorLine.Destroy(ListLines);
                ListLines.Clear();
            }
        }
        // Shows the real bar parts. Above level 0 the button is hidden and the clones are
        // destroyed, so the bar takes their place.
        sender.transform.Find("M").gameObject.SetActive(true);
        sender.transform.Find("MP").gameObject.SetActive(true);
        sender.transform.Find("R").gameObject.SetActive(true);
        sender.transform.Find("LMUP").gameObject.SetActive(true);
        if (m_currentLevel > 0)
        {
            sender.transform.Find("button").gameObject.SetActive(false);
            for (int i = 0; i < TempList.Count; i++)
            {
                Destroy(TempList[i]);
            }
        }

        // Raises the sorting order by 50 so the moving bar draws above the others; MoveRectDown
        // later sets its final order.
        sender.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder += 50;
        sender.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder += 50;
        sender.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder += 50;
        sender.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder += 50;
        sender.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder += 50;
        if (m_currentLevel == 0)
        {
            // The level 0 label is drawn just above the raised bar: its line sprite and both
            // numbers get M's sorting order plus 1.
            GameObject temp = sender.transform.Find("M").Find("text").gameObject;
            int SO = sender.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder + 1;
            temp.transform.Find("line").GetComponent<SpriteRenderer>().sortingOrder = SO;
            temp.transform.Find("text1").gameObject.AddComponent<SetSortingOrder>().sortingOrder = SO;
            temp.transform.Find("text2").gameObject.AddComponent<SetSortingOrder>().sortingOrder = SO;

            // Grows R and LMUP back from zero scale and moves M by (-0.5, -0.5), undoing the flat
            // layout BuildSectionUI gave level 0.
            iTween.ScaleTo(sender.transform.Find("R").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5f));
            iTween.ScaleTo(sender.transform.Find("LMUP").gameObject, iTween.Hash("x", 1f, "y", 1.02f, "easeType", "linear", "time", 0.5f));
            iTween.ScaleTo(sender.transform.Find("MP").gameObject, iTween.Hash( "y", 1.02f, "easeType", "linear", "time", 0.5f));
            iTween.MoveBy(sender.transform.Find("M").gameObject,
                iTween.Hash("x", -0.5f, "y", -0.5f, "easeType", "linear", "time", 0.5f));
        }

        // A MoveTo with no target serves as a 0.55 s timer before MoveRect.
        iTween.MoveTo(gameObject,
            iTween.Hash("time", 0.55f, "oncomplete", "MoveRect", "onCompleteTarget", gameObject, "oncompleteparams",
                sender));
    }
    /// <summary>
    /// Tweens the bar to the stack entry point (-3.85, -1.1) and then calls MoveRectDown, unless
    /// the threshold test sends it there directly. The test compares -1.86 - (3 - (m + 1)) * 0.54
    /// with -1.1, for m = m_MoveRect. For m from 0 to 3 this gives -2.94, -2.40, -1.86 and -1.32,
    /// all below -1.1, so only m of 4 or more skips the entry move.
    /// </summary>
    private void MoveRect(GameObject T)
    {
        if (m_MoveRect != string.Empty && -1.86f - (3 - (int.Parse(m_MoveRect) + 1)) * 0.54f > -1.1f)
        {
            MoveRectDown(T);
        }
        else
        {
            iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -1.1f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveRectDown", "onCompleteTarget", gameObject,
            "oncompleteparams", T));
        }
    }
    /// <summary>
    /// Places the bar in the stack at x = -3.85 and judges it. The order is right only if the first
    /// bar has rank 0 and each later one is exactly one rank above m_MoveRect, meaning smallest to
    /// largest. A bar ranked above m_MoveRect goes to its rank's row (y = -4.05, -3.51, -2.97) with
    /// sorting order (rank + 1) * 2 + 3, which is 5, 7 or 9.
    /// </summary>
    private void MoveRectDown(GameObject T)
    {
        if ((m_MoveRect == string.Empty && T.name != "0") || (m_MoveRect != string.Empty && int.Parse(T.name) - int.Parse(m_MoveRect) != 1))
        {
            m_currentTestIsCorrect = false;
        }

        if (m_MoveRect == string.Empty || int.Parse(T.name) > int.Parse(m_MoveRect))
        {
            int temInt = int.Parse(T.name);
            temInt++;
            T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder = (temInt) * 2 + 3;
            T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder = (temInt) * 2 + 3;
            T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder = (temInt) * 2 + 3;
            T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder = (temInt) * 2 + 3;
            T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder = (temInt) * 2 + 3;

            if (T.name == "0")
            {
                iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -4.05f, "easeType", "linear", "time", 0.5f));
            }
            if (T.name == "1")
            {
                iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -3.51f, "easeType", "linear", "time", 0.5f));
            }
            if (T.name == "2")
            {
                iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -2.97f, "easeType", "linear", "time", 0.5f));
            }
            if(T.name == "3")
            {
                iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -2.97f , "easeType", "linear", "time", 0.5f));
            }
            m_MoveRect = T.name;
        }
        else
        {
            // A bar not ranked above m_MoveRect is marked wrong. It goes one row (0.54) above row
            // m_MoveRect, with sorting order m_MoveRect * 2 + 7, two above that row's bar. For
            // example, clicking ranks 1, 0, 2 puts rank 1 at -3.51, which is already wrong, then
            // rank 0 at -2.97.
            m_currentTestIsCorrect = false;
            T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder = int.Parse(m_MoveRect) * 2 + 7;
            T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder = int.Parse(m_MoveRect) * 2 + 7;
            T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder = int.Parse(m_MoveRect) * 2 + 7;
            T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder = int.Parse(m_MoveRect) * 2 + 7;
            T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder = int.Parse(m_MoveRect) * 2 + 7;
            
            iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -2.97f - (2 - (int.Parse(m_MoveRect) + 1)) * 0.54f, "easeType", "linear", "time", 0.5f));
            // m_MoveRect is bumped so that the next out-of-order bar lands one row higher still.
            m_MoveRect = (int.Parse(m_MoveRect) + 1).ToString();
        }
        // While the test is still right, the placed bar is dropped from the queue, and after 0.5 s
        // the next one is animated or Finish is called.
        if (m_currentTestIsCorrect)
        {
            m_clickRectArray.Remove(m_clickRectArray[0]);
            if (m_clickRectArray.Count > 0)
            {
                iTween.MoveTo(gameObject,
            iTween.Hash("time", 0.5f, "oncomplete", "Click", "onCompleteTarget", gameObject, "oncompleteparams",
                m_clickRectArray[0]));
            }
            else
            {
                iTween.MoveTo(gameObject,
            iTween.Hash("time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
            }

        }
        else
        {
            // Once the test is wrong, the bar's rank is mapped to a guide marker, swapping 1 and 2
            // below level 4 and 1 and 3 from level 4 on.
            int i = int.Parse(T.name);
            if (m_currentLevel < 4)
            {
                if (i == 2) i = 1;
                else if (i == 1) i = 2;
            }
            else
            {
                if (i == 3) i = 1;
                else if (i == 1) i = 3;
            }
            m_error.Add(T);
            // The queue goes on normally unless the bar's x is more than half its width from the
            // marker and its right end reaches past that marker. In that case, the first wrong bar
            // starts ToFInish, as does a second one whose rank exceeds the first's by more than 1.
            // ToFInish ends the test without animating the bars still queued.
            if (Mathf.Abs(m_greedRect.transform.Find(i.ToString()).transform.position.x - T.transform.position.x) > T.transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2)
            {
                if (T.transform.position.x + T.transform.Find("M").GetComponent<Renderer>().bounds.size.x > m_greedRect.transform.Find(i.ToString()).transform.position.x)
                {
                    Debug.Log(m_error.Count);
                    if (m_error.Count < 2 || (m_error.Count > 1 && int.Parse(m_error[1].name) - int.Parse(m_error[0].name) > 1))
                    {
                        m_duringAnimation = true;
                        StartCoroutine(ToFInish(T, i));
                    }
                    else
                    {
                        m_clickRectArray.Remove(m_clickRectArray[0]);
                        if (m_clickRectArray.Count > 0)
                        {
                            iTween.MoveTo(gameObject,
                        iTween.Hash("time", 0.5f, "oncomplete", "Click", "onCompleteTarget", gameObject, "oncompleteparams",
                            m_clickRectArray[0]));
                        }
                        else
                        {
                            iTween.MoveTo(gameObject,
                        iTween.Hash("time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                        }
                    }
                }
                else
                {
                    m_clickRectArray.Remove(m_clickRectArray[0]);
                    if (m_clickRectArray.Count > 0)
                    {
                        iTween.MoveTo(gameObject,
                    iTween.Hash("time", 0.5f, "oncomplete", "Click", "onCompleteTarget", gameObject, "oncompleteparams",
                        m_clickRectArray[0]));
                    }
                    else
                    {
                        iTween.MoveTo(gameObject,
                    iTween.Hash("time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                    }
                }
            }
            else
            {
                m_clickRectArray.Remove(m_clickRectArray[0]);
                if (m_clickRectArray.Count > 0)
                {
                    iTween.MoveTo(gameObject,
                iTween.Hash("time", 0.5f, "oncomplete", "Click", "onCompleteTarget", gameObject, "oncompleteparams",
                    m_clickRectArray[0]));
                }
                else
                {
                    iTween.MoveTo(gameObject,
                iTween.Hash("time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                }
            }

        }

    }
    /// <summary>
    /// Tips a wrongly placed bar over. After 0.51 s, just past the 0.5 s placement tween, it drops
    /// the bar by 0.54 and rotates it to 180° plus 1.08° plus the angle of the vector from marker
    /// temp to the lowered point. Finish is called 0.5 s later. For example, a marker straight
    /// above the lowered point gives a downward vector, so Atan2 is -90° and z becomes 91.08°.
    /// </summary>
    private IEnumerator ToFInish(GameObject T, int temp)
    {
        yield return new WaitForSeconds(0.51f);
        Vector3 vec3 = (new Vector3(T.transform.position.x, T.transform.position.y - 0.54f, 0) - m_greedRect.transform.Find(temp.ToString()).position);
        vec3.Normalize();
        float rotZ = Mathf.Atan2(vec3.y, vec3.x) * Mathf.Rad2Deg;
        iTween.MoveTo(T, iTween.Hash("y", T.transform.position.y - 0.54f, "easeType", "linear", "time", 0.5f));
        iTween.RotateTo(T, iTween.Hash("z", 180f + rotZ + 2f * 0.54f, "easeType", "linear", "time", 0.5f ));
        iTween.MoveTo(gameObject,
        iTween.Hash("time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Formats an integer with one comma before its last three digits from 1000 up. For example,
    /// 12005 becomes 12 + "," + 0 + 0 + 5 = "12,005", because once "," joins, the additions
    /// concatenate left to right. Values in this file run from 1 to 9, so they take the first
    /// branch.
    /// </summary>
    private string IntToString(int T)
    {
        if (T < 1000) return T.ToString();
        else
        {
            return (T) / 1000 + "," + (T % 1000) / 100 + (T % 100) / 10 + (T % 10);
        }
    }

    /// <summary>
    /// Rebuilds every partition line on each call. The previous VectorLines are destroyed, then one
    /// blue line of width 0.025 is drawn from 0.2 below t2 to each object in t1. If a
    /// "VectorCanvas" object exists, its canvas is switched to world space with sorting order 84,
    /// so the lines are placed in world coordinates like the bars.
    /// </summary>
    private void drawBundleLines(List<GameObject> t1 , GameObject t2)
    {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        for (int i = 0; i < t1.Count; i++)
        {
            linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y -0.2f);
            linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y);
            line = new VectorLine("Line", linePoints,p_defaultMaterial, 0.025f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject obj = GameObject.Find("VectorCanvas");
            obj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            obj.GetComponent<Canvas>().sortingOrder = 84;
        }
    }

}
