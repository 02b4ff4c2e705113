/*
 * Runs a fraction-ordering exercise. Each test shows three coloured bars whose lengths stand for
 * generated fractions; the player clicks them in some order, and the bars are then animated one by
 * one onto a stack where their order is checked. InitGameVariables pre-generates denominators,
 * numerators, colours and offsets for all seven tests according to the level, and BuildSectionUI
 * builds one test from them, naming each bar by its rank in ascending value. After the third
 * click, a chain of iTween completion callbacks (Click, Lv4ScaleG, Lv4Rect, MoveRect,
 * MoveRectDown) processes the head of m_clickRectArray, and the chain ends in Finish or ToFInish.
 * Input is ignored while m_duringAnimation is set, and m_MoveRect and m_currentTestIsCorrect carry
 * the placement state through the chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class FOFractionOrderFillManager : SectionManager {
    /// <summary>
    /// Marker object with children "0" to "3" whose x positions mark bar end points on the stack.
    /// It is instantiated once and is not parented to m_parent, so it survives NewTest.
    /// </summary>
    private GameObject m_greedRect;
    /// <summary>
    /// Root of all bars of the current test; destroying it in NewTest removes every bar and their
    /// buttons at once.
    /// </summary>
    private GameObject m_parent;
    /// <summary>
    /// The three bars in generation order. Each bar's name is its rank ("0" is the smallest
    /// fraction), and that name drives all later checks.
    /// </summary>
    private List<GameObject> m_Rect = new List<GameObject>();
    /// <summary>
    /// Bars in the order the player clicked them. Index 0 is the bar currently being animated, and
    /// it is removed once that bar has been placed.
    /// </summary>
    private List<GameObject> m_clickRectArray = new List<GameObject>();
	/// <summary>
	/// Bars placed out of order, in the order they were placed; only the first two entries are
	/// compared in MoveRectDown.
	/// </summary>
	private List<GameObject> m_error = new List<GameObject>();
    /// <summary>
    /// The button that the lines drawn by drawBundleLines start from.
    /// </summary>
    private GameObject m_linePos;
    /// <summary>
    /// On tablets, the object highlighted by "enter" or "down", which is committed as a click on
    /// "up".
    /// </summary>
    private GameObject m_iosClickObj;
    /// <summary>
    /// Number of tests per section; it sizes the per-test arrays and is the denominator of the
    /// progress fraction passed on success.
    /// </summary>
    private int m_maxTest = 7;
    private int m_currentTest;
	/// <summary>
	/// Set to true by BuildSectionUI and set to false by a redo or by any out-of-order placement;
	/// nothing sets it back to true until the next rebuild.
	/// </summary>
	private bool m_currentTestIsCorrect;
    private bool m_duringAnimation;
	private int m_currentLevel;
    /// <summary>
    /// Denominators (m_recordNum) and numerators (m_recordNum1) of the current test, sorted by
    /// fraction value so that the list index equals the bar's rank name.
    /// </summary>
    private List<int> m_recordNum = new List<int>(), m_recordNum1 = new List<int>();
    /// <summary>
    /// Indexed [test][bar]: m_Num holds denominators, m_Num1 numerators, m_color palette indices
    /// into the three colour arrays.
    /// </summary>
    private int[][] m_Num, m_Num1, m_color;
    /// <summary>
    /// Three shades per palette index: m_color1 is the base fill for M, m_color2 the lighter shade
    /// for MP and the end caps, m_color3 the darker shade for R.
    /// </summary>
    private Color[] m_color1, m_color2, m_color3;
    /// <summary>
    /// Clicks made in this round. It is shown as the order badge, and the third click starts the
    /// animation chain.
    /// </summary>
    private int m_clickNum;
    /// <summary>
    /// Rank name of the bar that currently tops the stack, or empty before the first placement. A
    /// correct placement needs the next bar's rank to be exactly one higher.
    /// </summary>
    private string m_MoveRect;
    /// <summary>
    /// Moving end points of the helper lines; Update redraws lines to them each frame while
    /// m_isDrawLine is set.
    /// </summary>
    private List<GameObject> m_LineEnd = new List<GameObject>();
    /// <summary>
    /// Lines drawn in the current frame; they are destroyed before each redraw so they don't pile
    /// up.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    private VectorLine line;
    private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
    /// <summary>
    /// Random horizontal offset per bar, in the range -2 to 2.
    /// </summary>
    private float[][] m_posX;
    private bool m_isDrawLine;
    private GameObject m_greedRectPrefab;
    private GameObject m_rectPrefab;
    private GameObject m_numButtonPrefab;
    private GameObject m_RectButtonPrefab;
    private GameObject m_BK;

    /// <summary>
    /// LoadAssetBundle must run before InitGameVariables, which reads m_BK. Both must run before
    /// BuildSectionUI, which reads the generated arrays and the prefabs.
    /// </summary>
    void Start() {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update() {
        // The lines are rebuilt every frame because their end points are being moved by iTween
        // during the reveal steps of Lv4Rect.
        if (!p_blocked && m_isDrawLine) {
            drawBundleLines(m_LineEnd, m_linePos);
        }
    }

    protected override void LoadAssetBundle() {
        // The font and its material are set on the loaded prefab assets themselves, so every later
        // Instantiate inherits them; a TextMesh needs the font's material on its MeshRenderer to
        // show the glyphs.
        Font wordFont = ResourceManager.Instance.defaultChineseFont;

        m_greedRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_LvRect");

        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Rect");
        m_rectPrefab.transform.Find("text").GetComponent<TextMesh>().font = wordFont;
        m_rectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = wordFont.material;

        m_numButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_NumButton");
        m_numButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = wordFont;
        m_numButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = wordFont.material;

        m_RectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_RectButton");
        m_RectButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = wordFont;
        m_RectButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = wordFont.material;
        // The "Y" child holds the click-order badge that MouseDown fills in at levels above 0.
        m_RectButtonPrefab.transform.Find("Y").Find("text").GetComponent<TextMesh>().font = wordFont;
        m_RectButtonPrefab.transform.Find("Y").Find("text").GetComponent<MeshRenderer>().material = wordFont.material;

        m_BK = p_assetBundle.LoadAsset<GameObject>("Section4_BK");
    }

    protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;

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

        for (int i = 0; i < m_maxTest; i++) {
			// Tests at level 4 and above get four distinct colours, lower levels three.
			m_color[i] = new int[m_currentLevel < 4 ? 3 : 4];

			// Draws palette indices 0..6 without repeats. On a clash with an earlier entry, j is
			// decremented so the same slot is drawn again; the earlier entries are already
			// distinct, so at most one clash can occur per draw.
			for (int j = 0; j < ((m_currentLevel < 4) ? 3 : 4); j++) {
                m_color[i][j] = Random.Range(0, 7);

                if (j > 0) {
                    for (int k = 0; k < j; k++) {
                        if (m_color[i][j] == m_color[i][k]) {
                            j--;
                        }
                    }
                }
            }
        }

		for (int i = 0; i < m_maxTest; i++) {
			m_Num[i] = new int[m_currentLevel < 4 ? 3 : 4];
			m_Num1[i] = new int[m_currentLevel < 4 ? 3 : 4];
			m_posX[i] = new float[m_currentLevel < 4 ? 3 : 4];

			bool flag = false;

			for (int j = 0; j < 3; j++) {
				// Int Random.Range excludes its maximum, so denominators run from 3 to 9.
				m_Num[i][j] = Random.Range (3, 10);

				// Level 0: all three fractions share the first denominator, and numerators run
				// from 1 up to that denominator, so a whole (for example 6/6) can appear.
				if (m_currentLevel == 0) {
					m_Num[i][j] = m_Num[i][0];
					m_Num1[i][j] = Random.Range (1, m_Num [i] [0] + 1);
				} else if (m_currentLevel == 1) {
					// Level 1: unit fractions only, such as 1/3, 1/7 and 1/9.
					m_Num1 [i] [j] = 1;
				} else if (m_currentLevel == 2) {
					m_Num[i][j] = Random.Range (3, 10);

					// Level 2: each fraction has a 50% chance of being a whole (numerator equals
					// denominator). If none has been whole by the third slot, the third is forced
					// whole, so every level-2 test contains one.
					if (Random.Range (0, 10) < 5 || (j == 2 && !flag)) {
						flag = true;
						m_Num1 [i] [j] = m_Num [i] [j];
					} else {
						m_Num1 [i] [j] = Random.Range (1, 10);
					}
				} else {
					// Level 3 and above: numerators 1..9 are independent of the denominator, so
					// improper fractions such as 8/3 can occur.
					m_Num1[i][j] = Random.Range (1, 10);
				}

				// Redraws the slot when it repeats an earlier pair exactly, or when both fractions
				// have an integer quotient of 1 (value at least 1 and below 2). For example 4/4
				// against 6/6, or 5/4 against 7/6, forces a redraw.
				if (j > 0) {
					for (int k = 0; k < j; k++) {
						if ((m_Num1 [i] [j] == m_Num1 [i] [k] && m_Num [i] [j] == m_Num [i] [k])
							|| (m_Num1 [i] [j] / m_Num [i] [j] == 1 && m_Num1 [i] [k] / m_Num [i] [k] == 1)) {
							j--;
						}
					}
				}

				// The float Random.Range includes both ends, so before the sign flip the offset
				// lies in 0..2.
				m_posX[i][j] = Random.Range(0.0f, 2);
				if (Random.Range(0, 10) < 5) { m_posX[i][j] = -m_posX[i][j]; }
			}
		}

		m_currentTestIsCorrect = true;
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    protected override void BuildSectionUI() {
        m_parent = new GameObject("Parend");

        // Copies the current test's three fractions so they can be sorted without touching m_Num
        // and m_Num1.
        for (int i = 0; i < 3; i++) {
            m_recordNum.Add(m_Num[m_currentTest][i]);
            m_recordNum1.Add(m_Num1[m_currentTest][i]);
        }

        // Pairwise swap sort into ascending fraction value; both lists are swapped together so
        // each numerator stays with its denominator.
        for (int i = 0; i < m_recordNum.Count; i++) {
            for (int j = i + 1; j < m_recordNum.Count; j++) {
                float num1 = (float)m_recordNum1[i] / (float)m_recordNum[i], num2 = (float)m_recordNum1[j] / (float)m_recordNum[j];
                if (num1 > num2) {
                    int temp = m_recordNum[j];
                    m_recordNum[j] = m_recordNum[i];
                    m_recordNum[i] = temp;
                    int temp1 = m_recordNum1[j];
                    m_recordNum1[j] = m_recordNum1[i];
                    m_recordNum1[i] = temp1;
                }
            }
        }

        for (int i = 0; i < 3; i++) {
            m_Rect.Add(Instantiate(m_rectPrefab));

			// The bar length is this fraction divided by the largest one, clamped to at least
			// 0.0855. Example: for 2/3, 1/2 and 3/4 the largest is 3/4, so 1/2 gets scale 0.667.
			float TempY = (float)m_Num1 [m_currentTest] [i] / (float)m_Num [m_currentTest] [i];
			float TempY1 = (float)m_recordNum1 [m_recordNum1.Count - 1] / (float)m_recordNum [m_recordNum.Count - 1];
			float ScaleY = TempY / TempY1 < 0.0855f ? 0.0855f : TempY / TempY1;
			// When the largest fraction has numerator 1, the ratio is divided by its denominator,
			// so the scale equals the fraction itself. For 1/3, 1/5 and 1/9: 1/5 gives 0.6 / 3 =
			// 0.2, and 1/3 gives 1 / 3 ≈ 0.333. The clamp is applied before this division.
			if (m_recordNum1 [m_recordNum1.Count - 1] == 1) {
				ScaleY /= m_recordNum [m_recordNum.Count - 1];
			}
            m_Rect[i].transform.Find("M").localScale = new Vector3(ScaleY, 1, 1);

            for (int j = 0; j < m_recordNum.Count; j++) {
                // Names the bar with its rank by matching the exact numerator and denominator
                // pair; exact duplicates were rejected during generation, so one rank matches.
                if (m_Num[m_currentTest][i] == m_recordNum[j] && m_Num1[m_currentTest][i] == m_recordNum1[j]) {
                    m_Rect[i].name = j.ToString();
                }
            }

			// At levels 0 and 1 the M sprite itself gets a collider and mouse handler; at levels
			// above 0, M is hidden below and the button takes clicks.
			if (m_currentLevel < 2) {
				m_Rect[i].transform.Find("M").gameObject.AddComponent<BoxCollider2D>();
				m_Rect[i].transform.Find("M").gameObject.AddComponent<OnMouseAction>();
			}
            // Rows are at y = 3.5, 1.5 and -0.5, each shifted by the bar's random offset from x =
            // -4.
            m_Rect[i].transform.position = new Vector3(-4 + m_posX[m_currentTest][i], 3.5f - i * 2.0f, 0);

            m_Rect[i].transform.Find("M").GetComponent<SpriteRenderer>().color = m_color1[m_color[m_currentTest][i]];
            m_Rect[i].transform.Find("R").GetComponent<SpriteRenderer>().color = m_color3[m_color[m_currentTest][i]];
            m_Rect[i].transform.Find("MP").GetComponent<SpriteRenderer>().color = m_color2[m_color[m_currentTest][i]];
            m_Rect[i].transform.Find("LMUP").GetComponent<SpriteRenderer>().color = m_color2[m_color[m_currentTest][i]];
            m_Rect[i].transform.Find("RMUP").GetComponent<SpriteRenderer>().color = m_color2[m_color[m_currentTest][i]];

            // Stretches MP so that it spans from its own local x to the end of M. R is then placed
            // after MP's right edge plus R's width, and RMUP at MP's right edge.
            float ChuZhang = (m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x - m_Rect[i].transform.Find("MP").localPosition.x)
                    / m_Rect[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x;
            m_Rect[i].transform.Find("MP").localScale = new Vector3(ChuZhang, 1.02f, 1);
            m_Rect[i].transform.Find("R").transform.position = new Vector3(m_Rect[i].transform.Find("MP").position.x + m_Rect[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x
                + m_Rect[i].transform.Find("R").GetComponent<Renderer>().bounds.size.x,
                    m_Rect[i].transform.Find("R").transform.position.y, 0);
            m_Rect[i].transform.Find("RMUP").transform.position = new Vector3(m_Rect[i].transform.Find("MP").position.x + m_Rect[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x
                , m_Rect[i].transform.Find("RMUP").transform.position.y, 0);

			// Level 0: M is moved by (0.5, 0.5) and drawn one order above, and R and LMUP are
			// shrunk to zero. Lv4Rect later grows them back and moves M by (-0.5, -0.5).
			if (m_currentLevel < 1) {
				m_Rect[i].transform.Find("M").localPosition = new Vector3(0.5f, 0.5f, 0);
				m_Rect[i].transform.Find("MP").gameObject.SetActive(false);
				m_Rect[i].transform.Find("R").gameObject.SetActive(true);
				m_Rect[i].transform.Find("RMUP").gameObject.SetActive(true);
				m_Rect[i].transform.Find("LMUP").gameObject.SetActive(true);
				// RMUP is re-parented under MP in both the level-0 and the higher-level branch.
				// All later code looks it up as MP/RMUP, and Lv4Rect's copies move it back to the
				// root.
				m_Rect[i].transform.Find("RMUP").SetParent(m_Rect[i].transform.Find("MP"));
				m_Rect[i].transform.Find("LMUP").localScale = new Vector3(0, 0, 1);
				m_Rect[i].transform.Find("R").localScale = new Vector3(0, 0, 1);
				m_Rect[i].transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder += 1;
			}

			// Level 0 shows the fraction on the bar, centred on M, and parents it to M so it
			// follows M's movement.
			if (m_currentLevel == 0) {
				m_Rect [i].transform.Find ("text").gameObject.SetActive (true);
				m_Rect [i].transform.Find ("text").position = new Vector3 (m_Rect [i].transform.Find ("M").position.x 
					+ m_Rect [i].transform.Find ("M").GetComponent<Renderer> ().bounds.size.x / 2.0f, m_Rect [i].transform.Find ("M").position.y, 0);
				m_Rect [i].transform.Find ("text").Find ("text2").GetComponent<TextMesh> ().text = IntToString (m_Num [m_currentTest] [i]);
				m_Rect [i].transform.Find ("text").Find ("text1").GetComponent<TextMesh> ().text = IntToString (m_Num1 [m_currentTest] [i]);
				m_Rect [i].transform.Find ("text").SetParent (m_Rect [i].transform.Find ("M"));
			}

            // Levels above 0 show a fraction button at M's centre instead of the bar. The bar
            // parts stay hidden until Lv4Rect has built the fraction out of unit pieces.
            if (m_currentLevel > 0) {
                GameObject Temp = Instantiate(m_RectButtonPrefab);
                Temp.transform.position = new Vector3(m_Rect[i].transform.Find("M").position.x + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2.0f,
                m_Rect[i].transform.Find("M").position.y + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2.0f, 0);
                Temp.name = "button";
                Temp.transform.Find("text").GetComponent<TextMesh>().text = "";
                Temp.transform.Find("text").Find("text2").GetComponent<TextMesh>().text = IntToString(m_Num[m_currentTest][i]);
                Temp.transform.Find("text").Find("text1").GetComponent<TextMesh>().text = IntToString(m_Num1[m_currentTest][i]);

                // From level 2, a whole such as 5/5 is shown as "1". Lv4Rect checks for this "1"
                // text to skip the piece-by-piece steps.
                if (m_Num[m_currentTest][i] == m_Num1[m_currentTest][i] && m_currentLevel > 1) {
                    Temp.transform.Find("text").GetComponent<TextMesh>().text = "1";
                    Temp.transform.Find("text").Find("text2").gameObject.SetActive(false);
                    Temp.transform.Find("text").Find("text1").gameObject.SetActive(false);
                    Temp.transform.Find("text").Find("line").gameObject.SetActive(false);
                }

                m_Rect[i].transform.Find("M").gameObject.SetActive(false);
                m_Rect[i].transform.Find("MP").gameObject.SetActive(false);
                m_Rect[i].transform.Find("R").gameObject.SetActive(false);
                m_Rect[i].transform.Find("RMUP").gameObject.SetActive(true);
                m_Rect[i].transform.Find("LMUP").gameObject.SetActive(false);
                m_Rect[i].transform.Find("RMUP").SetParent(m_Rect[i].transform.Find("MP"));

                Temp.transform.SetParent(m_Rect[i].transform);
                Temp.AddComponent<OnMouseAction>();
                Temp.AddComponent<BoxCollider2D>();
            }

            m_Rect[i].transform.SetParent(m_parent.transform);
        }

        m_MoveRect = string.Empty;
        m_clickNum = 0;

        // Markers "3", "2" and "1" (Temp1 order) and "0" are placed at -3.85 plus the width of the
        // bar ranked 2, 0 or 1, where bars on the stack start at x = -3.85. Marker "3" stays at
        // -3.85 itself.
        if (!m_greedRect) {
            m_greedRect = Instantiate(m_greedRectPrefab);
        }
        List<GameObject> Temp1 = new List<GameObject>();
        Temp1.Add(m_greedRect.transform.Find("3").gameObject);
        Temp1.Add(m_greedRect.transform.Find("2").gameObject);
        Temp1.Add(m_greedRect.transform.Find("1").gameObject);
        Temp1[0].transform.position = new Vector3(-3.85f, Temp1[0].transform.position.y, 0);
        for (int i = 0; i < m_Rect.Count; i++) {
            if (m_Rect[i].name == "2") {
                m_greedRect.transform.Find("0").position = new Vector3(-3.85f + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x,
                    m_greedRect.transform.Find("0").position.y, 0);
            }
            if (m_Rect[i].name == "0") {
                Temp1[1].transform.position = new Vector3(-3.85f + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x,
                    Temp1[1].transform.position.y, 0);
            }
            if (m_Rect[i].name == "1") {
                Temp1[2].transform.position = new Vector3(-3.85f + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x,
                    Temp1[2].transform.position.y, 0);
            }
        }

		m_currentTestIsCorrect = true;
        
		p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
        p_player.transform.position = new Vector3(-7, -1.7f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    /// <summary>
    /// Input is dropped while the placement chain runs and while the base class reports p_blocked.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {
        if (m_duringAnimation) { return; }
        base.MouseActions(sender, eventString);
        if (p_blocked) { return; }

        if (sender == p_redo && eventString == "down") { RedoCurrentTest(); }

        if (sender.transform.parent == p_statusBar.transform) { return; }

        // Tablets have no hover, so "enter" or "down" only highlights the touched object and
        // remembers it. Lifting the finger ("up") commits the remembered object as a click, and
        // moving off it ("exit") cancels.
        if (ResourceManager.Instance.isTablet) {
            if (sender != p_iOSConfirmButton) {
                if (eventString == "enter" || eventString == "down") {
                    if (m_iosClickObj) { MouseExit(m_iosClickObj); }
                    MouseEnter(sender);
                    m_iosClickObj = sender;
                }

                if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj) {
                    MouseExit(m_iosClickObj);
                    m_iosClickObj = null;
                }

                if (eventString == "up" && m_iosClickObj) {
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                }
            }
        }
        else {
            if (eventString == "enter") { MouseEnter(sender); }
            else if (eventString == "exit") { MouseExit(sender); }
            else if (eventString == "down") { MouseDown(sender); }
        }
    }
    
    /// <summary>
    /// Removing the collider and mouse handler makes each bar clickable only once per round.
    /// </summary>
    private void MouseDown(GameObject sender) {
		m_clickNum++;
		Destroy (sender.GetComponent<OnMouseAction>());
		Destroy (sender.GetComponent<BoxCollider2D>());

        // Levels above 0: the sender is the button. It takes the bar's base colour, loses the
        // hover highlight and shows the click number in its "Y" badge.
        if (m_currentLevel > 0) {
            sender.transform.Find("enter").gameObject.SetActive(false);
            sender.GetComponent<SpriteRenderer>().color = sender.transform.parent.Find("M").GetComponent<SpriteRenderer>().color;

            sender.transform.Find("Y").Find("text").GetComponent<TextMesh>().text = m_clickNum.ToString();
            sender.transform.Find("Y").gameObject.SetActive(true);
        } else {
            // Level 0: the sender is M. Subtracting 0.2 undoes the brightening that MouseEnter
            // applied, and the badge and the "G" ring on the bar are placed at its top.
            float color1 = sender.GetComponent<SpriteRenderer>().color.r;
            float color2 = sender.GetComponent<SpriteRenderer>().color.g;
            float color3 = sender.GetComponent<SpriteRenderer>().color.b;
            sender.GetComponent<SpriteRenderer>().color = new Color(color1 - 0.2f, color2 - 0.2f, color3 - 0.2f, 1);

            sender.transform.parent.Find("Y").Find("text").GetComponent<TextMesh>().text = m_clickNum.ToString();
            sender.transform.parent.Find("Y").gameObject.SetActive(true);
            sender.transform.parent.Find("Y").localPosition = new Vector3(0.5f, 0.75f, 0);
            sender.transform.parent.Find("G").localPosition = new Vector3(0.5f, 0.75f, 0);
        }

        m_clickRectArray.Add(sender.transform.parent.gameObject);

		// The third click locks input and starts the chain with the first bar clicked; the other
		// two wait in m_clickRectArray.
		if (m_clickNum == 3) {  
            m_duringAnimation = true;
			Click (m_clickRectArray [0]);
		}
	}

    private void MouseEnter(GameObject sender) {
		// Level 0 highlights by adding 0.2 to each channel, and MouseExit and MouseDown subtract
		// it again; other levels toggle the button's "enter" child.
		if (m_currentLevel == 0) {
			float color1 = sender.GetComponent<SpriteRenderer> ().color.r;
			float color2 = sender.GetComponent<SpriteRenderer> ().color.g;
			float color3 = sender.GetComponent<SpriteRenderer> ().color.b;
			sender.GetComponent<SpriteRenderer> ().color = new Color (color1 + 0.2f, color2 + 0.2f, color3 + 0.2f, 1);
		} else {
			sender.transform.Find("enter").gameObject.SetActive(true);
		}
    }

	private void MouseExit(GameObject sender) {
		if (m_currentLevel == 0) {
			float color1 = sender.GetComponent<SpriteRenderer> ().color.r;
			float color2 = sender.GetComponent<SpriteRenderer> ().color.g;
			float color3 = sender.GetComponent<SpriteRenderer> ().color.b;
			sender.GetComponent<SpriteRenderer> ().color = new Color (color1 - 0.2f, color2 - 0.2f, color3 - 0.2f, 1);
		} else {
			sender.transform.Find("enter").gameObject.SetActive(false);
		}
    }


    /// <summary>
    /// Clears every per-round list before BuildSectionUI refills them. m_greedRect is kept, and
    /// m_duringAnimation is released only after the rebuild.
    /// </summary>
    protected override void NewTest() {
        Destroy(m_parent);
        m_Rect.Clear();
        m_recordNum.Clear();
        m_recordNum1.Clear();
        m_error.Clear();
        m_clickRectArray.Clear();
        BuildSectionUI();

        m_duringAnimation = false;
    }

	/// <summary>
	/// Redo marks the round as failed after rebuilding it (BuildSectionUI resets the flag), so a
	/// retried test is not counted as a success.
	/// </summary>
	private void RedoCurrentTest() {
		if (ResourceManager.Instance.isTablet) { ChangeiOSConfirmButton(false); }
		NewTest();
		m_currentTestIsCorrect = false;
	}

	private void UpdatePlayerOnFailure() {

		// Puts the beacon at (-3.35, 0) before the base failure handling runs.
		p_beaconMiddle.transform.position = new Vector3 (-3.35f, 0, 0);
		base.UpdatePlayerOnFailure ();
	}

	private void Finish() {
		p_player.SetActive (true);
		// Only a correct round advances m_currentTest. Example: after the third correct test the
		// status bar receives 3 / 7 ≈ 0.43.
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float fractionCorrect = (float)m_currentTest / (float)m_maxTest;

            base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(fractionCorrect);
        }
        else {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
		}
	}

    /// <summary>
    /// Grows the "G" ring on the bar (level 0) or on its button to full size over 0.5 s. The Y
    /// badge is re-parented under G so the number scales with it. Lv4ScaleG is called by name
    /// through iTween's completion callback, so renaming it breaks the chain.
    /// </summary>
    void Click(GameObject sender) {
        if (m_currentLevel == 0) {
            sender.transform.Find("Y").GetComponent<SpriteRenderer>().enabled = false;
            sender.transform.Find("G").gameObject.SetActive(true);
            sender.transform.Find("Y").SetParent(sender.transform.Find("G"));
            iTween.ScaleTo(sender.transform.Find("G").gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", "linear", "time", 0.5, "oncomplete", "Lv4ScaleG", "onCompleteTarget", gameObject, "oncompleteparams", sender));
        } else {
            sender.transform.Find("button").GetComponent<SpriteRenderer>().sortingOrder += 1;
            sender.transform.Find("button").Find("Y").GetComponent<SpriteRenderer>().enabled = false;
            sender.transform.Find("button").Find("G").gameObject.SetActive(true);
            sender.transform.Find("button").Find("Y").SetParent(sender.transform.Find("button").Find("G"));
            iTween.ScaleTo(sender.transform.Find("button").Find("G").gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", "linear", "time", 0.5, "oncomplete", "Lv4ScaleG", "onCompleteTarget", gameObject, "oncompleteparams", sender));
        }
    }

    private void Lv4ScaleG(GameObject sender) {
        // Level 0 shrinks the ring back, then calls Lv4Rect.
        if (m_currentLevel == 0) {
            iTween.ScaleTo(sender.transform.Find("G").gameObject, iTween.Hash("x", 0.0f, "y", 0.0f, "easeType", "linear", "time", 0.5, "oncomplete", "Lv4Rect", "onCompleteTarget", gameObject, "oncompleteparams", sender));
        } else {
            // Other levels lift the button by 1.5 and lower the bar by 1.0 while the ring shrinks.
            // The scale tween on the manager has no target values, so it only waits 0.55 s before
            // calling Lv4Rect.
            iTween.MoveBy(sender.transform.Find("button").gameObject, iTween.Hash("y", 1.5f, "easeType", "linear", "time", 0.5));
            iTween.MoveBy(sender, iTween.Hash("y", -1.0f, "easeType", "linear", "time", 0.5));
            iTween.ScaleTo(sender.transform.Find("button").Find("G").gameObject, iTween.Hash("x", 0.0f, "y", 0.0f, "easeType", "linear", "time", 0.5));
            iTween.ScaleTo(gameObject, iTween.Hash("time", 0.55f, "oncomplete", "Lv4Rect", "onCompleteTarget", gameObject, "oncompleteparams", sender));
        }
    }

    /// <summary>
    /// At levels above 0, rebuilds the clicked fraction from unit pieces before the real bar
    /// appears. First B pieces (the denominator count) are revealed by lines from the button, then
    /// A pieces (the numerator) are shown.
    /// </summary>
    IEnumerator Lv4Rect(GameObject sender) {
        List<GameObject> TempList = new List<GameObject>();

        if (m_currentLevel > 0) {
            GameObject temp = sender.transform.Find("button").Find("text").gameObject;
            m_LineEnd = new List<GameObject>();
            m_linePos = sender.transform.Find("button").gameObject;

            int TempInt = 0;
            int A = 1, B = 1;
            // A is the numerator and B the denominator; a whole shown as "1" uses a single piece
            // with A = B = 1. TempInt is the larger of the two, so improper fractions get enough
            // pieces.
            if (temp.GetComponent<TextMesh>().text == "1") {
                TempInt = 1;
            } else {
                A = int.Parse(temp.transform.Find("text1").GetComponent<TextMesh>().text);
                B = int.Parse(temp.transform.Find("text2").GetComponent<TextMesh>().text);
                TempInt = A > B ? A : B;

                iTween.ScaleTo(temp.transform.Find("text2").gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "linear", "time", 0.5));
                yield return new WaitForSeconds(0.5f);
                iTween.ScaleTo(temp.transform.Find("text2").gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", "linear", "time", 0.5));
                yield return new WaitForSeconds(0.55f);
            }

            // Each piece is a copy of the bar, drawn 50 orders higher, with the button removed and
            // RMUP moved back to the root so Find("RMUP") works on the copy.
            for (int i = 0; i < TempInt; i++) {
                TempList.Add(Instantiate(sender));
                TempList[i].transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder += 50;
                TempList[i].transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder += 50;
                TempList[i].transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder += 50;
                TempList[i].transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder += 50;
                TempList[i].transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder += 50;
                Destroy(TempList[i].transform.Find("button").gameObject);
                TempList[i].transform.Find("MP").Find("RMUP").SetParent(TempList[i].transform);

                // Dividing the bar's scale by the numerator gives one unit piece. Example: for
                // 3/5, scale s / 3 is the length of 1/5, and five such pieces are laid side by
                // side 0.01 apart.
                float ScaleX = TempList[i].transform.Find("M").localScale.x / A;
                ScaleX = ScaleX < 0.0855f ? 0.0855f : ScaleX;
                TempList[i].transform.Find("M").localScale = new Vector3(ScaleX, 1, 1);

                float ScaleTemp = (TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x - TempList[i].transform.Find("MP").localPosition.x)
                        / TempList[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x;
                TempList[i].transform.Find("MP").localScale = new Vector3(TempList[i].transform.Find("MP").localScale.x * ScaleTemp, 1.02f, 1);
                TempList[i].transform.Find("R").transform.position = new Vector3(TempList[i].transform.Find("MP").position.x + TempList[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x
                    + TempList[i].transform.Find("R").GetComponent<Renderer>().bounds.size.x,
                        TempList[i].transform.Find("R").transform.position.y, 0);
                TempList[i].transform.Find("RMUP").transform.position = new Vector3(TempList[i].transform.Find("MP").position.x + TempList[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x
                    , TempList[i].transform.Find("RMUP").transform.position.y, 0);

                TempList[i].transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder -= 1;
                TempList[i].transform.position = new Vector3(sender.transform.position.x + (i * (TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x + 0.01f)),
                    sender.transform.position.y, 0);
                TempList[i].transform.Find("M").gameObject.SetActive(true);
                TempList[i].transform.Find("MP").gameObject.SetActive(true);
                TempList[i].transform.Find("R").gameObject.SetActive(true);
                TempList[i].transform.Find("LMUP").gameObject.SetActive(true);
                TempList[i].SetActive(false);
                // Only the first B pieces get a line end. It starts 0.85 below the button and
                // moves to the piece's centre in 0.5 s, while the piece stays hidden until the
                // line has arrived.
                if (i < B) {
                    m_LineEnd.Add(new GameObject("line"));
                    m_LineEnd[i].transform.position = new Vector3(sender.transform.Find("button").position.x,
                        sender.transform.Find("button").position.y - 0.85f, 0);

                    iTween.MoveTo(m_LineEnd[i], iTween.Hash("x", TempList[i].transform.position.x
                        + (TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2.0f),
                        "y", TempList[i].transform.position.y + (TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2.0f),
                        "easeType", "linear", "time", 0.5));
                }
            }

            // Update draws the lines only for the 0.55 s that the ends are moving; the pieces are
            // then shown and the line ends destroyed.
            m_isDrawLine = true;
            yield return new WaitForSeconds(0.55f);
            m_isDrawLine = false;
            for (int i = 0; i < B; i++) {
                TempList[i].SetActive(true);
                Destroy(m_LineEnd[i]);
            }

            m_LineEnd.Clear();
            yield return new WaitForSeconds(0.5f);
            VectorLine.Destroy(ListLines);
            ListLines.Clear();

            if (temp.GetComponent<TextMesh>().text == "1") {
                TempInt = 1;
            } else {
                // Greys out the denominator, pulses the numerator, then runs the same line reveal
                // for the first A pieces.
                temp.transform.Find("text2").GetComponent<TextMesh>().color = Color.gray;
                iTween.ScaleTo(temp.transform.Find("text1").gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "linear", "time", 0.5));
                yield return new WaitForSeconds(0.5f);
                iTween.ScaleTo(temp.transform.Find("text1").gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", "linear", "time", 0.5));
                yield return new WaitForSeconds(0.55f);

                for (int i = 0; i < A; i++) {
                    m_LineEnd.Add(new GameObject("line"));
                    m_LineEnd[i].transform.position = new Vector3(sender.transform.Find("button").position.x,
                        sender.transform.Find("button").position.y - 0.85f, 0);

                    iTween.MoveTo(m_LineEnd[i], iTween.Hash("x", TempList[i].transform.position.x
                        + (TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2.0f),
                        "y", TempList[i].transform.position.y + (TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2.0f),
                        "easeType", "linear", "time", 0.5));
                }

                m_isDrawLine = true;
                yield return new WaitForSeconds(0.55f);
                m_isDrawLine = false;
                for (int i = 0; i < A; i++) {
                    TempList[i].SetActive(true);
                }
                yield return new WaitForSeconds(0.5f);

                // Hides the pieces beyond the numerator. For 3/5, pieces 3 and 4 disappear,
                // leaving three fifths; for 7/4 all seven stay shown.
                for (int i = 0; i < TempList.Count; i++) {
                    if (i >= A) {
                        TempList[i].SetActive(false);
                    }
                }
                for (int i = 0; i < m_LineEnd.Count; i++) {
                    Destroy(m_LineEnd[i]);
                }

                m_LineEnd.Clear();
                VectorLine.Destroy(ListLines);
                ListLines.Clear();
            }
        }

        // The real bar is shown in place of the pieces, and the pieces are destroyed at levels
        // above 0.
        sender.transform.Find("M").gameObject.SetActive(true);
        sender.transform.Find("MP").gameObject.SetActive(true);
        sender.transform.Find("R").gameObject.SetActive(true);
        sender.transform.Find("LMUP").gameObject.SetActive(true);
        if (m_currentLevel > 0) {
            sender.transform.Find("button").gameObject.SetActive(false);
            for (int i = 0; i < TempList.Count; i++) {
                Destroy(TempList[i]);
            }
        }
        sender.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder += 1;
        sender.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder += 1;
        sender.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder += 1;
        sender.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder += 1;
        sender.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder += 1;

        // Level 0 grows the end caps to full size and moves M back by the (0.5, 0.5) offset set in
        // BuildSectionUI.
        if (m_currentLevel == 0) {
            iTween.ScaleTo(sender.transform.Find("R").gameObject, iTween.Hash("x", 1, "y", 1, "easeType", "linear", "time", 0.5));
            iTween.ScaleTo(sender.transform.Find("LMUP").gameObject, iTween.Hash("x", 1, "y", 1.02f, "easeType", "linear", "time", 0.5));
            iTween.ScaleTo(sender.transform.Find("MP").gameObject, iTween.Hash("y", 1.02f, "easeType", "linear", "time", 0.5));
            iTween.MoveBy(sender.transform.Find("M").gameObject, iTween.Hash("x", -0.5f, "y", -0.5f, "easeType", "linear", "time", 0.5));
        }
        // A tween with no target values on the manager serves as a 0.55 s wait before MoveRect.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.55f, "oncomplete", "MoveRect", "onCompleteTarget", gameObject, "oncompleteparams", sender));
    }

    /// <summary>
    /// Raises the bar by 50 orders (its text to 70) so it is drawn above everything while it moves
    /// to the staging point (-3.85, -1.10).
    /// </summary>
    void MoveRect(GameObject T) {
        T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder += 50;
        T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder += 50;
        T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder += 50;
        T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder += 50;
        T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder += 50;
        if (T.transform.Find("M").Find("text")) {
            T.transform.Find("M").Find("text").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 70;
            if (T.transform.Find("M").Find("text").Find("line")) {
                T.transform.Find("M").Find("text").Find("line").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 70;
            }
            if (T.transform.Find("M").Find("text").Find("text1")) {
                T.transform.Find("M").Find("text").Find("text1").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 70;
            }
            if (T.transform.Find("M").Find("text").Find("text2")) {
                T.transform.Find("M").Find("text").Find("text2").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 70;
            }
        }
        // For ranks 0 to 3 the left side is at most -1.32; for example, with m_MoveRect "2" it is
        // -1.86, which is below -1.10, so the tween to the staging point is taken.
        if (m_MoveRect != string.Empty && (-1.86f - ((3 - (int.Parse(m_MoveRect) + 1)) * 0.54f)) > -1.10f) {
            MoveRectDown(T);
        }
        else {
            iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -1.10f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveRectDown", "onCompleteTarget", gameObject, "oncompleteparams", T));
        }
    }

    /// <summary>
    /// Lands the bar on the stack and judges the placement. The next rank up from the current top
    /// is correct, and anything else clears m_currentTestIsCorrect for the rest of the round.
    /// </summary>
    void MoveRectDown(GameObject T) {
        T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder -= 50;
        T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder -= 50;
        T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder -= 50;
        T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder -= 50;
        T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder -= 50;
        if (T.transform.Find("M").Find("text")) {
            T.transform.Find("M").Find("text").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 20;
            if (T.transform.Find("M").Find("text").Find("line")) {
                T.transform.Find("M").Find("text").Find("line").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 20;
            }
            if (T.transform.Find("M").Find("text").Find("text1")) {
                T.transform.Find("M").Find("text").Find("text1").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 20;
            }
            if (T.transform.Find("M").Find("text").Find("text2")) {
                T.transform.Find("M").Find("text").Find("text2").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 20;
            }
        }
        // The first bar placed must be rank "0", and each later bar must be exactly one rank above
        // m_MoveRect.
        if ((m_MoveRect == string.Empty && T.name != "0") || (m_MoveRect != string.Empty && int.Parse(T.name) - int.Parse(m_MoveRect) != 1)) {
			m_currentTestIsCorrect = false;
		}
        // A higher rank goes to its own slot (rank 0 at y -4.05, rank 1 at -3.51, rank 2 at -2.97)
        // with sorting order (rank + 1) * 2 + 3, so higher slots draw over lower ones.
        if (m_MoveRect == string.Empty || int.Parse(T.name) > int.Parse(m_MoveRect)) {
            int TempInt = int.Parse(T.name);
			TempInt++;
            T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder = TempInt * 2 + 3;
            T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder = TempInt * 2 + 3;
            T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder = TempInt * 2 + 3;
            T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder = TempInt * 2 + 3;
            T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder = TempInt * 2 + 3;

            if (T.name == "0") {
                iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -4.05f, "easeType", "linear", "time", 0.5));
            }
            if (T.name == "1") {
                iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -3.51f, "easeType", "linear", "time", 0.5));
            }
            if (T.name == "2") {
                iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -2.97f, "easeType", "linear", "time", 0.5));
            }
            if (T.name == "3") {
                iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -2.97f, "easeType", "linear", "time", 0.5));
            }

            m_MoveRect = T.name;
        }
        else {
			m_currentTestIsCorrect = false;

            T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder = int.Parse(m_MoveRect) * 2 + 7;
            T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder = int.Parse(m_MoveRect) * 2 + 7;
            T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder = int.Parse(m_MoveRect) * 2 + 7;
            T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder = int.Parse(m_MoveRect) * 2 + 7;
            T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder = int.Parse(m_MoveRect) * 2 + 7;
            iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -2.97f - ((2 - (int.Parse(m_MoveRect) + 1)) * 0.54f), "easeType", "linear", "time", 0.5));

            m_MoveRect = (int.Parse(m_MoveRect) + 1).ToString();
        }
		// While still correct, the placed bar leaves the queue and, after 0.5 s, the next clicked
		// bar starts at Click. After the last bar, Finish runs.
		if (m_currentTestIsCorrect) {
			m_clickRectArray.Remove (m_clickRectArray [0]);
			if (m_clickRectArray.Count > 0) {
				iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "Click", "onCompleteTarget", gameObject, "oncompleteparams", m_clickRectArray [0]));
			} else {
                m_duringAnimation = true;
				iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
			}
		} else {
			// Picks the marker to judge the misplaced bar against by swapping ranks 1 and 2 (1 and
			// 3 from level 4); rank 0 keeps marker "0".
			int TempInt = int.Parse (T.name);
            if (m_currentLevel < 4) {
                if (TempInt == 2) {
                    TempInt = 1;
                }
                else if (TempInt == 1) {
                    TempInt = 2;
                }
            }
            else {
                if (TempInt == 3) {
                    TempInt = 1;
                }
                else if (TempInt == 1) {
                    TempInt = 3;
                }
            }

			m_error.Add(T);

			// If the bar's x lies farther than half its width from that marker and its right end
			// reaches past the marker, it tips over in ToFInish. That happens on the first error,
			// or when the first two errors are more than one rank apart; otherwise the chain
			// simply continues.
			if (Mathf.Abs (m_greedRect.transform.Find (TempInt.ToString ()).transform.position.x - T.transform.position.x) 
				> T.transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2) {

				if (T.transform.position.x + T.transform.Find("M").GetComponent<Renderer>().bounds.size.x > m_greedRect.transform.Find(TempInt.ToString()).transform.position.x) {
					if (m_error.Count < 2 || (m_error.Count > 1 && int.Parse(m_error[1].name) - int.Parse(m_error[0].name) > 1)) {
                        m_duringAnimation = true;
						StartCoroutine(ToFInish(T, TempInt));
					} else if (m_clickNum == 3) {
						m_clickRectArray.Remove (m_clickRectArray [0]);
						if (m_clickRectArray.Count > 0) {
							iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "Click", "onCompleteTarget", gameObject, "oncompleteparams", m_clickRectArray [0]));
						} else {
							iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
						}
					}
				} else {
					m_clickRectArray.Remove(m_clickRectArray[0]);
					if(m_clickRectArray.Count>0)
					{
						iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "Click", "onCompleteTarget", gameObject, "oncompleteparams", m_clickRectArray [0]));
					}
					else
					{
                        m_duringAnimation = true;
						iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
					}
				}
			} else {
				m_clickRectArray.Remove (m_clickRectArray [0]);
				if (m_clickRectArray.Count > 0) {
					iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "Click", "onCompleteTarget", gameObject, "oncompleteparams", m_clickRectArray [0]));
				} else {
                    m_duringAnimation = true;
					iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
				}
			}
		}
    }

    /// <summary>
    /// Waits 0.51 s for the landing tween to finish, then drops the bar 0.54 and rotates it by the
    /// angle from the marker to its new position plus 180° (and 1.08°), so it appears tilted over
    /// the marker before Finish runs.
    /// </summary>
    IEnumerator ToFInish(GameObject T, int temp) {
        yield return new WaitForSeconds(0.51f);
        Vector3 v3 = new Vector3(T.transform.position.x, T.transform.position.y - 0.54f, 0) - m_greedRect.transform.Find(temp.ToString()).position;
        v3.Normalize();
        float rotZ = Mathf.Atan2(v3.y, v3.x) * Mathf.Rad2Deg;
        iTween.MoveTo(T, iTween.Hash("y", T.transform.position.y - 0.54f, "easeType", "linear", "time", 0.5));
        iTween.RotateTo(T, iTween.Hash("z", 180 + rotZ + 2.0f * 0.54f, "easeType", "linear", "time", 0.5));
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Inserts a thousands separator for values of 1000 and above. Example: 1234 gives "1" + "," +
    /// "2" + "3" + "4" = "1,234"; smaller values are returned unchanged.
    /// </summary>
    string IntToString(int T) {
        if (T >= 1000) {
            return (T / 1000).ToString() + "," + (T % 1000 / 100).ToString()
                + (T % 100 / 10).ToString() + (T % 10).ToString();
        } else {
            return T.ToString();
        }
    }

    /// <summary>
    /// Replaces all lines with one blue line per end point, each from 0.85 below t2 to the end
    /// point's current position.
    /// </summary>
    void drawBundleLines(List<GameObject> t1, GameObject t2) {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        for (int i = 0; i < t1.Count; i++) {
            linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y - 0.85f);
            linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y);

            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }
        // The line canvas is switched to world space and given sorting order 90 so the lines draw
        // above the bars, whose highest orders come from the +50 offsets.
        if (GameObject.Find("VectorCanvas")) {
            GameObject canvas = GameObject.Find("VectorCanvas");
            canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            canvas.GetComponent<Canvas>().sortingOrder = 90;
        }
    }
}
