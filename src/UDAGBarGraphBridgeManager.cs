/*
 * Runs a seven-test counting exercise. Three rows of coloured items are shown on a coordinate
 * axis, and the player marks each row's count on a ten-square bar, one row at a time. Start loads
 * the prefabs and fonts, rolls the counts, colours and (at level 2) scattered positions for every
 * test up front, then builds the scene for m_currentTest. MouseActions highlights squares on hover
 * and commits a count on click (or through the confirm button on tablets), and ChangeCollider
 * hands input from row 0 to row 1 to row 2. After the third commit a coroutine chain moves each
 * row's items onto the marked squares, stops with a failure at the first row whose count differs,
 * and reports success only when all three match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fields are filled across three stages: prefabs in LoadAssetBundle, per-test data in
/// InitGameVariables, and scene instances in BuildSectionUI, which NewTest clears and rebuilds.
/// </summary>
public class UDAGBarGraphBridgeManager : SectionManager {
    public UDAGBarGraphBridgeManager() {
    }

    // Section specific variables and objects

    private GameObject m_coordinateAxis;
    /// <summary>
    /// Instance holding the three rows of ten selectable squares (children Color0, Color1, Color2,
    /// each with squares named "0" to "9" and a "Cursor").
    /// </summary>
    private GameObject m_choiceSquare;
	private GameObject m_color;
	private GameObject m_colorAndNum;

    private Sprite m_BGPrefab;
    private GameObject m_coordinateAxisPrefab;
    private GameObject m_choiceSquarePrefab;
    private GameObject m_colorPrefab;
    private GameObject m_colorAndNumPrefab;

    /// <summary>
    /// Index into the per-test arrays below; it only advances in Finish on a correct answer, so a
    /// retry rebuilds the same test.
    /// </summary>
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores every event, including the shared buttons handled by the
    /// base class.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Number of tests, and the length of every per-test array; progress is m_currentTest divided
    /// by this.
    /// </summary>
    private int m_maxTest = 7;
	
	/// <summary>
	/// The ten clickable squares of each row, in order, so index i is the square named i.
	/// </summary>
	private List<GameObject> m_colorList0 = new List<GameObject>(); 
	private List<GameObject> m_colorList1 = new List<GameObject>(); 
	private List<GameObject> m_colorList2 = new List<GameObject>(); 
	/// <summary>
	/// Border objects of the squares the player committed for each row; a row's Count is the
	/// player's answer for that row.
	/// </summary>
	private List<GameObject> m_squareList0 = new List<GameObject> ();
	private List<GameObject> m_squareList1 = new List<GameObject> ();
	private List<GameObject> m_squareList2 = new List<GameObject> ();
	/// <summary>
	/// Instantiated items shown for each row; a row's Count equals that row's m_colorNum value for
	/// the current test.
	/// </summary>
	private List<GameObject> m_showColorList0 = new List<GameObject>();
	private List<GameObject> m_showColorList1 = new List<GameObject>();
	private List<GameObject> m_showColorList2 = new List<GameObject>();
	private int m_currentLevel;
	/// <summary>
	/// Per test, three distinct colour indices from 0 to 3, one per row; each picks the child of
	/// that name under the row's prefab node.
	/// </summary>
	private List<int>[] m_randomColor;
	/// <summary>
	/// Level 2 only: per test, n0+n1+n2 distinct grid positions, consumed in row order by
	/// BuildSectionUI.
	/// </summary>
	private List<Vector3>[] m_randomPos;
	/// <summary>
	/// Per-test item counts for rows 0, 1 and 2: 1 to 5 at level 0, 1 to 10 otherwise.
	/// </summary>
	private int[] m_colorNum0;
	private int[] m_colorNum1;
	private int[] m_colorNum2;
	/// <summary>
	/// The 48-cell (8 columns by 6 rows) grid that level 2 draws its scattered positions from.
	/// </summary>
	private List<Vector3> m_tempPosList = new List<Vector3>();
	/// <summary>
	/// How many of rows 0 and 1 have been committed; ChangeCollider reads it to decide which row to
	/// enable next.
	/// </summary>
	private int m_clickIndex;
    /// <summary>
    /// Set while a commit is in progress; it blocks redo, return, info and gold so the scene is not
    /// rebuilt or left mid-transition.
    /// </summary>
    private bool m_controlRodo;

    /// <summary>
    /// On tablets, the last hovered square, which awaits the confirm button; null when nothing is
    /// pending.
    /// </summary>
    private GameObject m_iosClick;

    /// <summary>
    /// Order matters: the prefabs must be loaded before LoadFont edits them and before
    /// InitGameVariables measures m_colorPrefab, and the per-test data must exist before
    /// BuildSectionUI reads it.
    /// </summary>
    void Start() {
        BuildCommonUI();
        LoadAssetBundle();
        LoadFont ();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update() {
    }

    /// <summary>
    /// Each name must exist in p_assetBundle; the later Find calls assume the child hierarchy
    /// inside these prefabs.
    /// </summary>
    protected override void LoadAssetBundle() { 
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section1");
		m_coordinateAxisPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_CoordinateAxis");
		m_choiceSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceSquare");
		m_colorPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Color");
		m_colorAndNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ColorAndNum");
    }

	/// <summary>
	/// Sets the default Chinese font on every TextMesh in the axis and number-panel prefabs before
	/// they are instantiated, so every instance inherits it.
	/// </summary>
	protected void LoadFont() {
		Font tmpFont = ResourceManager.Instance.defaultChineseFont;
		m_coordinateAxisPrefab.transform.Find ("Xtext").GetComponent<TextMesh> ().font = tmpFont;
		// A TextMesh draws through its MeshRenderer, so the renderer needs the font's material as
		// well as the font itself.
		m_coordinateAxisPrefab.transform.Find ("Xtext").GetComponent<MeshRenderer> ().material = tmpFont.material;
		m_coordinateAxisPrefab.transform.Find ("Ytext").GetComponent<TextMesh> ().font = tmpFont;
		m_coordinateAxisPrefab.transform.Find ("Ytext").GetComponent<MeshRenderer> ().material = tmpFont.material;
		// The axis has eleven tick labels, named "0" to "10".
		for (int i = 0; i < 11; i++) {
			m_coordinateAxisPrefab.transform.Find ("Num").Find (i.ToString()).GetComponent<TextMesh> ().font = tmpFont;
			m_coordinateAxisPrefab.transform.Find ("Num").Find (i.ToString()).GetComponent<MeshRenderer> ().material = tmpFont.material;
		}
		m_coordinateAxisPrefab.transform.Find ("Kind").Find ("Bread").GetComponent<TextMesh> ().font = tmpFont;
		m_coordinateAxisPrefab.transform.Find ("Kind").Find ("Bread").GetComponent<MeshRenderer> ().material = tmpFont.material;
		m_coordinateAxisPrefab.transform.Find ("Kind").Find ("Ham").GetComponent<TextMesh> ().font = tmpFont;
		m_coordinateAxisPrefab.transform.Find ("Kind").Find ("Ham").GetComponent<MeshRenderer> ().material = tmpFont.material;
		m_coordinateAxisPrefab.transform.Find ("Kind").Find ("Milk").GetComponent<TextMesh> ().font = tmpFont;
		m_coordinateAxisPrefab.transform.Find ("Kind").Find ("Milk").GetComponent<MeshRenderer> ().material = tmpFont.material;
		m_colorAndNumPrefab.transform.Find ("ColorText").GetComponent<TextMesh> ().font = tmpFont;
		m_colorAndNumPrefab.transform.Find ("ColorText").GetComponent<MeshRenderer> ().material = tmpFont.material;
		m_colorAndNumPrefab.transform.Find ("NumText").GetComponent<TextMesh> ().font = tmpFont;
		m_colorAndNumPrefab.transform.Find ("NumText").GetComponent<MeshRenderer> ().material = tmpFont.material;
		for (int i = 0; i < 3; i++) {
			m_colorAndNumPrefab.transform.Find ("Num").Find(i.ToString()).GetComponent<TextMesh> ().font = tmpFont;
			m_colorAndNumPrefab.transform.Find ("Num").Find(i.ToString()).GetComponent<MeshRenderer> ().material = tmpFont.material;
			m_colorAndNumPrefab.transform.Find ("Num").Find (i.ToString ()).Find ("Blue").GetComponent<TextMesh> ().font = tmpFont;
			m_colorAndNumPrefab.transform.Find ("Num").Find (i.ToString ()).Find ("Blue").GetComponent<MeshRenderer> ().material = tmpFont.material;
		}
	}

    /// <summary>
    /// Pre-rolls the data for all m_maxTest tests at once, using the level read at this point.
    /// </summary>
    protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;

		m_randomColor = new List<int>[m_maxTest];
		int tempRan0 = 0;
		m_colorNum0 = new int[m_maxTest];
		m_colorNum1 = new int[m_maxTest];
		m_colorNum2 = new int[m_maxTest];
		m_randomPos = new List<Vector3>[m_maxTest];

		// Cell i sits at column i%8 and row i/8 (integer division), spaced by one item width w
		// plus 0.1. For example, i = 10 gives x = -7 + 2(w+0.1) and y = 1.82 - (w+0.1).
		for (int i = 0; i < 48; i++) {
			m_tempPosList.Add (new Vector3 (-7f+i%8*(m_colorPrefab.transform.Find(0.ToString()).Find(0.ToString()).GetComponent<Renderer>().bounds.size.x+0.1f), 1.82f-i/8*(m_colorPrefab.transform.Find(0.ToString()).Find(0.ToString()).GetComponent<Renderer>().bounds.size.x+0.1f), 0f));
		}

		for (int j = 0; j < m_maxTest; j++) {
			m_randomColor [j] = new List<int> ();
			m_randomPos [j] = new List<Vector3> ();
			// Random.Range with int arguments excludes the upper bound, so (1, 6) yields 1 to 5
			// and (1, 11) yields 1 to 10.
			if (m_currentLevel == 0) {
				m_colorNum0 [j] = Random.Range (1, 6);
				m_colorNum1 [j] = Random.Range (1, 6);
				m_colorNum2 [j] = Random.Range (1, 6);

			} else if (m_currentLevel == 1) {
				m_colorNum0 [j] = Random.Range (1, 11);
				m_colorNum1 [j] = Random.Range (1, 11);
				m_colorNum2 [j] = Random.Range (1, 11);

			} else if (m_currentLevel == 2) {
				m_colorNum0 [j] = Random.Range (1, 11);
				m_colorNum1 [j] = Random.Range (1, 11);
				m_colorNum2 [j] = Random.Range (1, 11);
				// Rejection sampling: at most 30 positions are needed from 48 cells, so the retry
				// loop always finds a free cell.
				for (int i = 0; i < m_colorNum0 [j] + m_colorNum1 [j] + m_colorNum2 [j]; i++) {
					tempRan0 = Random.Range (0, m_tempPosList.Count);
					while (m_randomPos [j].Contains (m_tempPosList [tempRan0])) {
						tempRan0 = Random.Range (0, m_tempPosList.Count); //确保不会重复
					}
					m_randomPos [j].Add (m_tempPosList [tempRan0]);
				}
			}
			// Draws three distinct indices out of four, so no two rows share a colour.
			for (int i = 0; i < 3; i++) {
				tempRan0 = Random.Range (0, 4);
				while (m_randomColor [j].Contains (tempRan0)) {
					tempRan0 = Random.Range (0, 4); //确保不会重复
				}
				m_randomColor [j].Add (tempRan0);
			}
		}
    }

    /// <summary>
    /// Builds the scene for m_currentTest: the background, the axis with the row colours, the
    /// choice squares, and the shown items. At level 1 it adds the number panel, and at level 2 it
    /// scatters the items.
    /// </summary>
    protected override void BuildSectionUI() {
        ChangeiOSConfirmButton(false);

        // Static scene background object. 

        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        // Moves the player sprite to a fixed height, keeping its x.
        p_player.transform.position = new Vector3(p_player.transform.position.x, -4.3f, 0);


		//构建坐标系
		m_coordinateAxis = Instantiate (m_coordinateAxisPrefab);
		m_coordinateAxis.name = "CoordinateAxis";
		for (int i = 0; i < 3; i++) {
			// Activates the legend swatch whose name is this row's colour index.
			m_coordinateAxis.transform.Find ("Color").Find (i.ToString()).Find (m_randomColor [m_currentTest] [i].ToString()).gameObject.SetActive (true);
		}
		//构建可以选择小方框
		m_choiceSquare = Instantiate(m_choiceSquarePrefab);
		m_choiceSquare.name = "ChoiceSquare";
		// Only row 0 starts interactive; rows 1 and 2 have their collider and mouse handler
		// disabled until ChangeCollider enables them.
		for (int i = 0; i < 10; i++) {
			m_colorList0.Add (m_choiceSquare.transform.Find("Color0").Find(i.ToString()).gameObject);
			m_colorList1.Add (m_choiceSquare.transform.Find("Color1").Find(i.ToString()).gameObject);
			m_colorList2.Add (m_choiceSquare.transform.Find("Color2").Find(i.ToString()).gameObject);
			// Both the collider and the OnMouseAction component are turned off, here and in every
			// later toggle.
			m_choiceSquare.transform.Find ("Color1").Find (i.ToString ()).GetComponent<BoxCollider2D> ().enabled = false;
			m_choiceSquare.transform.Find ("Color1").Find (i.ToString ()).GetComponent<OnMouseAction> ().enabled = false;
			m_choiceSquare.transform.Find ("Color2").Find (i.ToString ()).GetComponent<BoxCollider2D> ().enabled = false;
			m_choiceSquare.transform.Find ("Color2").Find (i.ToString ()).GetComponent<OnMouseAction> ().enabled = false;
		}
		//展示的颜色
		int colorNum = 0;
		for (int i = 0; i < 3; i++) {
			// This activates the child on the prefab asset itself, and each item below is cloned
			// from that child.
			m_colorPrefab.transform.Find (i.ToString()).Find (m_randomColor [m_currentTest] [i].ToString()).gameObject.SetActive (true);
			if (i == 0) {
				colorNum = m_colorNum0 [m_currentTest];
			} else if (i == 1) {
				colorNum = m_colorNum1 [m_currentTest];
			} else if (i == 2) {
				colorNum = m_colorNum2 [m_currentTest];
			}
			// Items wrap after five per row. For row i = 1 and j = 7, x = -7 + 2(w+0.1) and y = 0
			// - w, which is one item width below the first line.
			for (int j = 0; j < colorNum; j++) {
				m_color = Instantiate(m_colorPrefab.transform.Find(i.ToString()).Find(m_randomColor[m_currentTest][i].ToString()).gameObject);

				m_color.name = j.ToString();
				if (j < 5) {
					m_color.transform.position = new Vector3 (-7f + j * (m_color.GetComponent<Renderer> ().bounds.size.x + 0.1f), 1f - i, 0f);
				} else {
					m_color.transform.position = new Vector3 (-7f + (j - 5) * (m_color.GetComponent<Renderer> ().bounds.size.x + 0.1f), 1f - i - m_color.GetComponent<Renderer> ().bounds.size.x, 0f);
				}
				if (i == 0) {
					m_showColorList0.Add (m_color);
				} else if (i == 1) {
					m_showColorList1.Add (m_color);
				} else if (i == 2) {
					m_showColorList2.Add (m_color);
				}
				// At level 1 the items start hidden; CreateColorN reveals each row after its
				// number animation.
				if (m_currentLevel == 1) {
					m_color.SetActive (false);
				}
			}
		}
		// Parenting the items to the axis lets Destroy(m_coordinateAxis) in NewTest remove them
		// along with it.
		for (int i = 0; i < m_showColorList0.Count; i++) {
			m_showColorList0 [i].transform.parent = m_coordinateAxis.transform;
		}
		for (int i = 0; i < m_showColorList1.Count; i++) {
			m_showColorList1 [i].transform.parent = m_coordinateAxis.transform;
		}
		for (int i = 0; i < m_showColorList2.Count; i++) {
			m_showColorList2 [i].transform.parent = m_coordinateAxis.transform;
		}

		// Level 1 shows a panel with each row's colour and count in place of visible items.
		if (m_currentLevel == 1) {
			m_colorAndNum = Instantiate(m_colorAndNumPrefab);
			m_colorAndNum.name = "ColorAndNum";
			for (int i = 0; i < 3; i++) {
				m_colorAndNum.transform.Find ("Color").Find(i.ToString()).Find (m_randomColor[m_currentTest][i].ToString()).gameObject.SetActive(true);
			}
			m_colorAndNum.transform.Find ("Num").Find ("0").GetComponent<TextMesh> ().text = m_colorNum0 [m_currentTest].ToString ();
			m_colorAndNum.transform.Find ("Num").Find ("1").GetComponent<TextMesh> ().text = m_colorNum1 [m_currentTest].ToString ();
			m_colorAndNum.transform.Find ("Num").Find ("2").GetComponent<TextMesh> ().text = m_colorNum2 [m_currentTest].ToString ();
		} else if (m_currentLevel == 2) {
			// Row 1 continues from index n0 and row 2 from n0+n1, so each item gets its own
			// pre-rolled position.
			for (int i = 0; i < m_showColorList0.Count; i++) {
				m_showColorList0 [i].transform.position = m_randomPos [m_currentTest] [i];
			}
			for (int i = 0; i < m_showColorList1.Count; i++) {
				m_showColorList1 [i].transform.position = m_randomPos[m_currentTest][i+m_showColorList0.Count];
			}
			for (int i = 0; i < m_showColorList2.Count; i++) {
				m_showColorList2 [i].transform.position = m_randomPos [m_currentTest] [i+m_showColorList0.Count + m_showColorList1.Count];
			}
		}

    }

    /// <summary>
    /// Dispatches hover and click events from the choice squares and the tablet confirm button.
    /// Each row has a mouse path (enter/exit highlight, down commits) and a tablet path (enter
    /// highlights and stores m_iosClick, and the confirm button commits it).
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {
		// Drops all input, shared buttons included, while a commit or result animation is running.
		if (m_duringAnimation) {
			return;
		}
        // Call the superclass method to handle common mouse actions
        if (m_controlRodo)
        {
            // While a commit is in progress, these shared buttons are swallowed before the base
            // class can act on them.
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
                return;
        }
		base.MouseActions(sender, eventString);
		if (p_blocked) {
			return;
		}
        // Redo rebuilds the current test through NewTest, discarding any rows already committed.
        if (sender == p_redo && eventString == "down" && !m_controlRodo) {
            RedoCurrentTest();
        }

		if (sender != p_iOSConfirmButton && sender.transform.parent.name == "Color0") {
			// Square names are their indices, so hovering square k highlights squares 0 to k, and
			// committing it records k+1 squares.
			int num = int.Parse(sender.name);
	        if (eventString == "enter") {
                // On tablets the highlight persists after the pointer leaves, so the previous
                // pending selection's borders are cleared first, up to that square's index.
                if (m_iosClick)
                {
                    for (int i = 0; i <= int.Parse(m_iosClick.name); i++)
                    {
                        m_colorList0[i].transform.Find("Border").gameObject.SetActive(false);
                    }
                }

				for (int i = 0; i <= num; i++) {
					m_colorList0 [i].transform.Find("Border").gameObject.SetActive (true);
				}
                // Tablet selection only arms the confirm button; the commit happens when the
                // confirm button is pressed.
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
			}
			// With a mouse, leaving a square removes its highlight; tablets keep it until
			// confirmed or replaced.
			if (eventString == "exit" &&!ResourceManager.Instance.isTablet) {
				for (int i = 0; i <= num; i++) {
					m_colorList0 [i].transform.Find("Border").gameObject.SetActive (false);
				}
			}
			// Commits row 0 and blocks input. The increment makes m_clickIndex 1, so
			// ChangeCollider disables row 0 and enables row 1. The cursor marker moves to the next
			// row.
			if (!ResourceManager.Instance.isTablet && eventString == "down") {
				m_duringAnimation = true;
                m_controlRodo = true;
                m_clickIndex ++;
				m_choiceSquare.transform.Find ("Color0").Find ("Cursor").gameObject.SetActive (false);
				m_choiceSquare.transform.Find ("Color1").Find ("Cursor").gameObject.SetActive (true);
				for (int i = 0; i <= num; i++) {
					m_squareList0.Add (m_colorList0 [i].transform.Find("Border").gameObject);
				}
				StartCoroutine (ChangeCollider ());
			} 
		} else if(sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet && eventString == "down" && m_iosClick.transform.parent.name == "Color0")
        {
            // Same commit as the mouse path, using the square stored in m_iosClick when the
            // confirm button is pressed while a row-0 square is pending.
            m_duringAnimation = true;
            m_controlRodo = true;
            m_clickIndex ++;

            ChangeiOSConfirmButton(false);
            // From here on, sender stands for the pending square so its name gives the committed
            // index.
            sender = m_iosClick;
            m_iosClick = null;

            m_choiceSquare.transform.Find("Color0").Find("Cursor").gameObject.SetActive(false);
            m_choiceSquare.transform.Find("Color1").Find("Cursor").gameObject.SetActive(true);
            int num = int.Parse(sender.name);
            for (int i = 0; i <= num; i++)
            {
                m_squareList0.Add(m_colorList0[i].transform.Find("Border").gameObject);
            }
            StartCoroutine(ChangeCollider());
        }

		// Same handling for row 1; its commit raises m_clickIndex to 2, which enables row 2.
		if (sender != p_iOSConfirmButton && sender.transform.parent.name == "Color1") {
			int num = int.Parse(sender.name);
	        if (eventString == "enter") {
                if (m_iosClick)
                {
                    for (int i = 0; i <= int.Parse(m_iosClick.name); i++)
                    {
                        m_colorList1[i].transform.Find("Border").gameObject.SetActive(false);
                    }
                }

                for (int i = 0; i <= num; i++)
                {
                    m_colorList1[i].transform.Find("Border").gameObject.SetActive(true);
                }
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }
			if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
				for (int i = 0; i <= num; i++) {
					m_colorList1 [i].transform.Find("Border").gameObject.SetActive (false);
				}
			}
			// With m_clickIndex at 2, ChangeCollider disables row 1 and enables row 2.
			if (!ResourceManager.Instance.isTablet && eventString == "down") {
				m_duringAnimation = true;
                m_controlRodo = true;
                m_clickIndex ++;
				m_choiceSquare.transform.Find ("Color1").Find ("Cursor").gameObject.SetActive (false);
				m_choiceSquare.transform.Find ("Color2").Find ("Cursor").gameObject.SetActive (true);
				for (int i = 0; i <= num; i++) {
					m_squareList1.Add (m_colorList1 [i].transform.Find("Border").gameObject);
				}
				StartCoroutine (ChangeCollider ());
			} 
		}else if(sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet && eventString == "down" && m_iosClick.transform.parent.name == "Color1")
        {
            m_duringAnimation = true;
            m_controlRodo = true;
            m_clickIndex ++;

            ChangeiOSConfirmButton(false);
            sender = m_iosClick;
            m_iosClick = null;

            m_choiceSquare.transform.Find("Color1").Find("Cursor").gameObject.SetActive(false);
            m_choiceSquare.transform.Find("Color2").Find("Cursor").gameObject.SetActive(true);
            int num = int.Parse(sender.name);
            for (int i = 0; i <= num; i++)
            {
                m_squareList1.Add(m_colorList1[i].transform.Find("Border").gameObject);
            }
            StartCoroutine(ChangeCollider());
        }

		// Row 2 is the last row: committing it skips ChangeCollider and starts the result
		// animations directly.
		if (sender != p_iOSConfirmButton && sender.transform.parent.name == "Color2") {
			int num = int.Parse(sender.name);
	        if (eventString == "enter") {
                if (m_iosClick)
                {
                    for (int i = 0; i <= int.Parse(m_iosClick.name); i++)
                    {
                        m_colorList2[i].transform.Find("Border").gameObject.SetActive(false);
                    }
                }

                for (int i = 0; i <= num; i++)
                {
                    m_colorList2[i].transform.Find("Border").gameObject.SetActive(true);
                }
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }
			if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
				for (int i = 0; i <= num; i++) {
					m_colorList2 [i].transform.Find("Border").gameObject.SetActive (false);
				}
			}
			// m_duringAnimation stays true from here until NewTest resets it, so no input is taken
			// while the results play.
			if (!ResourceManager.Instance.isTablet && eventString == "down") {
				m_duringAnimation = true;
                m_controlRodo = true;
                m_choiceSquare.transform.Find ("Color2").Find ("Cursor").gameObject.SetActive (false);
				// Turns off the whole of row 2 so nothing on the bar can be clicked during the
				// results.
				for (int i = 0; i < m_colorList2.Count; i++) {
					m_colorList2 [i].GetComponent<BoxCollider2D>().enabled = false;
                    m_colorList2[i].GetComponent<OnMouseAction>().enabled = false;
                }
                // Hides the axis child "Bg" before the items move onto the bar.
                m_coordinateAxis.transform.Find("Bg").gameObject.SetActive(false);
				for (int i = 0; i <= num; i++) {
					m_squareList2.Add (m_colorList2 [i].transform.Find("Border").gameObject);
				}
				// Levels 0 and 2 already show the items; level 1 first animates each count from
				// the number panel.
				if (m_currentLevel == 0 || m_currentLevel == 2) {
					StartCoroutine (Animation0 ());
				} else if (m_currentLevel == 1) {
					StartCoroutine (CreateColor0 ());
				}
			}
		} else if(sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet && eventString == "down" && m_iosClick.transform.parent.name == "Color2")
        {
            // Tablet equivalent of the row-2 commit, triggered by the confirm button.
            m_duringAnimation = true;
            m_controlRodo = true;
            ChangeiOSConfirmButton(false);
            sender = m_iosClick;
            m_iosClick = null;

            m_choiceSquare.transform.Find("Color2").Find("Cursor").gameObject.SetActive(false);
            for (int i = 0; i < m_colorList2.Count; i++)
            {
                m_colorList2[i].GetComponent<BoxCollider2D>().enabled = false;
                m_colorList2[i].GetComponent<OnMouseAction>().enabled = false;
            }
            m_coordinateAxis.transform.Find("Bg").gameObject.SetActive(false);
            int num = int.Parse(sender.name);
            for (int i = 0; i <= num; i++)
            {
                m_squareList2.Add(m_colorList2[i].transform.Find("Border").gameObject);
            }
            if (m_currentLevel == 0 || m_currentLevel == 2)
            {
                StartCoroutine(Animation0());
            }
            else if (m_currentLevel == 1)
            {
                StartCoroutine(CreateColor0());
            }
        }
    }

    // Section specific helper methods

    private void RedoCurrentTest() {
        // Marks the test as not passed, then rebuilds it; m_currentTest is unchanged, so the same
        // pre-rolled data is shown again.
        m_currentTestIsCorrect = false;
        NewTest();
    }

	/// <summary>
	/// Moves input to the next row according to m_clickIndex: 1 disables row 0 and enables row 1, 2
	/// disables row 1 and enables row 2. Any other value changes nothing.
	/// </summary>
	protected IEnumerator ChangeCollider() {
		for (int i = 0; i < m_colorList1.Count; i++) {
			if (m_clickIndex == 1) {
				m_colorList0 [i].GetComponent<BoxCollider2D> ().enabled = false;
                m_colorList0[i].GetComponent<OnMouseAction>().enabled = false;
				m_colorList1 [i].GetComponent<BoxCollider2D> ().enabled = true;
                m_colorList1[i].GetComponent<OnMouseAction>().enabled = true;
            }
			else if (m_clickIndex == 2) {
				m_colorList1 [i].GetComponent<BoxCollider2D> ().enabled = false;
                m_colorList1[i].GetComponent<OnMouseAction>().enabled = false;
                m_colorList2 [i].GetComponent<BoxCollider2D> ().enabled = true;
                m_colorList2[i].GetComponent<OnMouseAction>().enabled = true;
            }
		}
		// Input stays blocked for 0.1 s after the swap, then both gates reopen.
		yield return new WaitForSeconds (0.1f);
		m_duringAnimation = false;
        m_controlRodo = false;
    }

    /// <summary>
    /// Tears down every instance and list built by BuildSectionUI and MouseActions, then rebuilds
    /// from scratch, leaving input open and row 0 active.
    /// </summary>
    protected override void NewTest() {
		// Destroying the axis also removes the shown items, which BuildSectionUI parented to it.
		Destroy (m_coordinateAxis);
		Destroy (m_choiceSquare);
		Destroy (m_colorAndNum);
		m_colorList0.Clear ();
		m_colorList1.Clear ();
		m_colorList2.Clear ();
		m_showColorList0.Clear ();
		m_showColorList1.Clear ();
		m_showColorList2.Clear ();
		m_squareList0.Clear ();
		m_squareList1.Clear ();
		m_squareList2.Clear ();
		// Must reset to 0, or ChangeCollider would enable the wrong row after the next commit.
		m_clickIndex = 0;


        BuildSectionUI();

		m_duringAnimation = false;
        m_controlRodo = false;
    }

    /// <summary>
    /// Forwards to the base implementation, which the comment below notes handles square state.
    /// </summary>
    private void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure(); // Do not remove. Handles square state
    }

    /// <summary>
    /// Reports the result of the current test. Success advances m_currentTest and passes the
    /// fraction done; failure leaves m_currentTest as it is.
    /// </summary>
    private void Finish() {
        if (m_currentTestIsCorrect) {
            m_currentTest += 1;
            // For example, the third correct test gives 3/7, about 0.43, and the seventh gives 1.
            float progress = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess(); // Do not remove. 

            // Exit to the next segment
            UpdateStatusBarOnSuccess(progress);
        }
        else {
            UpdatePlayerOnFailure(); // Do not remove. 
            UpdateStatusBarOnFailure(); // Exit to the next segment
        }
    }

    /// <summary>
    /// Waits one second, then signals the end of the test through OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

	/// <summary>
	/// Level 1, row 0: copies all three counts into the blue overlay texts (rows 1 and 2 reuse
	/// theirs later), slides row 0's overlay into place, then reveals row 0's items and starts
	/// Animation0.
	/// </summary>
	private IEnumerator CreateColor0() {
		m_colorAndNum.transform.Find ("Num").Find ("0").Find("Blue").GetComponent<TextMesh> ().text = m_colorNum0 [m_currentTest].ToString ();
		m_colorAndNum.transform.Find ("Num").Find ("1").Find("Blue").GetComponent<TextMesh> ().text = m_colorNum1 [m_currentTest].ToString ();
		m_colorAndNum.transform.Find ("Num").Find ("2").Find("Blue").GetComponent<TextMesh> ().text = m_colorNum2 [m_currentTest].ToString ();
		// The Vector4 converts implicitly to a Color: half-transparent black, which dims the
		// original number.
		m_colorAndNum.transform.Find ("Num").Find ("0").GetComponent<TextMesh> ().color = new Vector4(0f,0f,0f,0.5f);
		m_colorAndNum.transform.Find ("Num").Find ("0").Find("Blue").gameObject.SetActive (true);
		// The target y of 1 matches row 0's item height in BuildSectionUI (1 - i), and
		// CreateColor1 and CreateColor2 use 0 and -1 for rows 1 and 2.
		iTween.MoveTo(m_colorAndNum.transform.Find ("Num").Find ("0").Find("Blue").gameObject,iTween.Hash("x",-5.76f,"y",1f,"time",0.5f,"EaseType","linear"));
		yield return new WaitForSeconds (0.5f);
		// The wait equals the tween time, so the items appear only once the number has arrived.
		for (int i = 0; i < m_showColorList0.Count; i++) {
			m_showColorList0 [i].SetActive (true);
		}
		m_colorAndNum.transform.Find ("Num").Find ("0").Find("Blue").gameObject.SetActive (false);
		StartCoroutine (Animation0 ());
	}

	/// <summary>
	/// Level 1, row 1: same as CreateColor0 but with a 0.6 s tween and a slightly longer 0.65 s
	/// wait. It relies on the overlay text CreateColor0 already set, then continues with
	/// Animation1.
	/// </summary>
	private IEnumerator CreateColor1() {
		m_colorAndNum.transform.Find ("Num").Find ("1").GetComponent<TextMesh> ().color = new Vector4(0f,0f,0f,0.5f);
		m_colorAndNum.transform.Find ("Num").Find ("1").Find("Blue").gameObject.SetActive (true);
		iTween.MoveTo(m_colorAndNum.transform.Find ("Num").Find ("1").Find("Blue").gameObject,iTween.Hash("x",-5.76f,"y",0f,"time",0.6f,"EaseType","linear"));
		yield return new WaitForSeconds (0.65f);
		for (int i = 0; i < m_showColorList1.Count; i++) {
			m_showColorList1 [i].SetActive (true);
		}
		m_colorAndNum.transform.Find ("Num").Find ("1").Find("Blue").gameObject.SetActive (false);
		StartCoroutine (Animation1 ());
	}

	/// <summary>
	/// Level 1, row 2: 0.7 s tween and 0.75 s wait, then Animation2, which ends the chain.
	/// </summary>
	private IEnumerator CreateColor2() {
		m_colorAndNum.transform.Find ("Num").Find ("2").GetComponent<TextMesh> ().color = new Vector4(0f,0f,0f,0.5f);
		m_colorAndNum.transform.Find ("Num").Find ("2").Find("Blue").gameObject.SetActive (true);
		iTween.MoveTo(m_colorAndNum.transform.Find ("Num").Find ("2").Find("Blue").gameObject,iTween.Hash("x",-5.76f,"y",-1f,"time",0.7f,"EaseType","linear"));
		yield return new WaitForSeconds (0.75f);
		for (int i = 0; i < m_showColorList2.Count; i++) {
			m_showColorList2 [i].SetActive (true);
		}
		m_colorAndNum.transform.Find ("Num").Find ("2").Find("Blue").gameObject.SetActive (false);
		StartCoroutine (Animation2 ());
	}

	/// <summary>
	/// Checks row 0: moves item i onto square i, then compares the item count with the committed
	/// square count. Too few squares, too many squares or a match lead to different outcomes.
	/// </summary>
	private IEnumerator Animation0() {
		yield return new WaitForSeconds (0.5f);
		for (int i = 0; i < m_showColorList0.Count; i++) {
			// Square i exists for every item, since counts are at most 10 and each row has ten
			// squares.
			iTween.MoveTo (m_showColorList0 [i], iTween.Hash ("position", m_colorList0 [i].transform.position, "time", 0.8f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds (0.85f);
		// The player marked too few squares: the items beyond the marked squares are the excess.
		if (m_showColorList0.Count > m_squareList0.Count) {
			// Four 0.3 s steps go hidden, shown, hidden, shown, so the excess items blink twice
			// and end visible.
			for (int i = 0; i < 4; i++) {
				if (i % 2 == 0) {
					for (int j = m_squareList0.Count; j < m_showColorList0.Count; j++) {
						m_showColorList0 [j].SetActive (false);
					}
				} else {
					for (int j = m_squareList0.Count; j < m_showColorList0.Count; j++) {
						m_showColorList0 [j].SetActive (true);
					}
				}
				yield return new WaitForSeconds (0.3f);
			}
			for (int j = m_squareList0.Count; j < m_showColorList0.Count; j++) {
				iTween.MoveTo (m_showColorList0 [j], iTween.Hash ("y", -5.3f, "time", 0.8f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds (0.8f);
			// Marks the test as failed and places p_beaconMiddle at the first unmatched item
			// before reporting.
			m_currentTestIsCorrect = false;
			// m_squareList0.Count indexes the first item without a square; it is in range because
			// this branch has more items than squares.
			p_beaconMiddle.transform.position = new Vector3 (m_showColorList0 [m_squareList0.Count].transform.position.x + 0.25f, 0f, 0f);
			Finish ();
		} else if (m_showColorList0.Count < m_squareList0.Count) {
			// The player marked too many squares: the extra borders flash red and white twice,
			// ending white.
			for (int i = 0; i < 4; i++) {
				if (i % 2 == 0) {
					for (int j = m_showColorList0.Count; j < m_squareList0.Count; j++) {
						m_squareList0[j].transform.Find ("Bg").GetComponent<SpriteRenderer> ().color = Color.red;
					}
				} else {
					for (int j = m_showColorList0.Count; j < m_squareList0.Count; j++) {
						m_squareList0[j].transform.Find ("Bg").GetComponent<SpriteRenderer> ().color = Color.white;
					}
				}
				yield return new WaitForSeconds (0.3f);
			}
			for (int j = m_showColorList0.Count; j < m_squareList0.Count; j++) {
				// Raises the border above its own Bg so the falling pieces keep their layering.
				m_squareList0 [j].GetComponent<SpriteRenderer> ().sortingOrder = 8;
				m_squareList0 [j].transform.Find ("Bg").GetComponent<SpriteRenderer> ().sortingOrder = 7;
				// The extras stack upward from y = -5.3 by one border height each. For example,
				// with 3 items and 5 squares, j = 3 lands at -5.3 and j = 4 at -5.3 plus one
				// height.
				iTween.MoveTo (m_squareList0 [j], iTween.Hash ("y", -5.3f+(j-m_showColorList0.Count)*m_squareList0[0].GetComponent<Renderer>().bounds.size.y, "time", 0.8f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds (0.8f);
			m_currentTestIsCorrect = false;
			// Points the beacon at the first surplus square; only y was tweened, so its x is still
			// the square's x on the bar.
			p_beaconMiddle.transform.position = new Vector3 (m_squareList0 [m_showColorList0.Count].transform.position.x + 0.15f, 0f, 0f);
			Finish ();
		} else {
			// Counts match, so the chain moves on to row 1, through CreateColor1 at level 1.
			if (m_currentLevel == 0 || m_currentLevel == 2) {
				StartCoroutine (Animation1 ());
			} else if (m_currentLevel == 1) {
				StartCoroutine (CreateColor1 ());
			}
		}
	}

	/// <summary>
	/// Row 1 version of Animation0, with the same three outcomes; a match continues to row 2.
	/// </summary>
	private IEnumerator Animation1() {
		yield return new WaitForSeconds (0.5f);
		for (int i = 0; i < m_showColorList1.Count; i++) {
			iTween.MoveTo (m_showColorList1 [i], iTween.Hash ("position", m_colorList1 [i].transform.position, "time", 0.8f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds (0.85f);
		if (m_showColorList1.Count > m_squareList1.Count) {
			for (int i = 0; i < 4; i++) {
				if (i % 2 == 0) {
					for (int j = m_squareList1.Count; j < m_showColorList1.Count; j++) {
						m_showColorList1 [j].SetActive (false);
					}
				} else {
					for (int j = m_squareList1.Count; j < m_showColorList1.Count; j++) {
						m_showColorList1 [j].SetActive (true);
					}
				}
				yield return new WaitForSeconds (0.3f);
			}
			for (int j = m_squareList1.Count; j < m_showColorList1.Count; j++) {
				iTween.MoveTo (m_showColorList1 [j], iTween.Hash ("y", -5.3f, "time", 0.8f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds (0.8f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (m_showColorList1 [m_squareList1.Count].transform.position.x + 0.25f, 0f, 0f);
			Finish ();
		} else if (m_showColorList1.Count < m_squareList1.Count) {
			for (int i = 0; i < 4; i++) {
				if (i % 2 == 0) {
					for (int j = m_showColorList1.Count; j < m_squareList1.Count; j++) {
						m_squareList1[j].transform.Find ("Bg").GetComponent<SpriteRenderer> ().color = Color.red;
					}
				} else {
					for (int j = m_showColorList1.Count; j < m_squareList1.Count; j++) {
						m_squareList1[j].transform.Find ("Bg").GetComponent<SpriteRenderer> ().color = Color.white;
					}
				}
				yield return new WaitForSeconds (0.3f);
			}
			for (int j = m_showColorList1.Count; j < m_squareList1.Count; j++) {
				m_squareList1 [j].GetComponent<SpriteRenderer> ().sortingOrder = 8;
				m_squareList1 [j].transform.Find ("Bg").GetComponent<SpriteRenderer> ().sortingOrder = 7;
				iTween.MoveTo (m_squareList1 [j], iTween.Hash ("y", -5.3f+(j-m_showColorList1.Count)*m_squareList1[0].GetComponent<Renderer>().bounds.size.y, "time", 0.8f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds (0.8f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (m_squareList1 [m_showColorList1.Count].transform.position.x + 0.15f, 0f, 0f);
			Finish ();
		} else {
			if (m_currentLevel == 0 || m_currentLevel == 2) {
				StartCoroutine (Animation2 ());
			} else if (m_currentLevel == 1) {
				StartCoroutine (CreateColor2 ());
			}
		}
	}

	/// <summary>
	/// Row 2 version, and the end of the chain: a mismatch fails the test as in the earlier rows.
	/// </summary>
	private IEnumerator Animation2() {
		yield return new WaitForSeconds (0.5f);
		for (int i = 0; i < m_showColorList2.Count; i++) {
			iTween.MoveTo (m_showColorList2 [i], iTween.Hash ("position", m_colorList2 [i].transform.position, "time", 0.8f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds (0.85f);
		if (m_showColorList2.Count > m_squareList2.Count) {
			for (int i = 0; i < 4; i++) {
				if (i % 2 == 0) {
					for (int j = m_squareList2.Count; j < m_showColorList2.Count; j++) {
						m_showColorList2 [j].SetActive (false);
					}
				} else {
					for (int j = m_squareList2.Count; j < m_showColorList2.Count; j++) {
						m_showColorList2 [j].SetActive (true);
					}
				}
				yield return new WaitForSeconds (0.3f);
			}
			for (int j = m_squareList2.Count; j < m_showColorList2.Count; j++) {
				iTween.MoveTo (m_showColorList2 [j], iTween.Hash ("y", -5.3f, "time", 0.8f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds (0.8f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (m_showColorList2 [m_squareList2.Count].transform.position.x + 0.25f, 0f, 0f);
			Finish ();
		} else if (m_showColorList2.Count < m_squareList2.Count) {
			for (int i = 0; i < 4; i++) {
				if (i % 2 == 0) {
					for (int j = m_showColorList2.Count; j < m_squareList2.Count; j++) {
						m_squareList2[j].transform.Find ("Bg").GetComponent<SpriteRenderer> ().color = Color.red;
					}
				} else {
					for (int j = m_showColorList2.Count; j < m_squareList2.Count; j++) {
						m_squareList2[j].transform.Find ("Bg").GetComponent<SpriteRenderer> ().color = Color.white;
					}
				}
				yield return new WaitForSeconds (0.3f);
			}
			for (int j = m_showColorList2.Count; j < m_squareList2.Count; j++) {
				m_squareList2 [j].GetComponent<SpriteRenderer> ().sortingOrder = 8;
				m_squareList2 [j].transform.Find ("Bg").GetComponent<SpriteRenderer> ().sortingOrder = 7;
				iTween.MoveTo (m_squareList2 [j], iTween.Hash ("y", -5.3f+(j-m_showColorList2.Count)*m_squareList2[0].GetComponent<Renderer>().bounds.size.y, "time", 0.8f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds (0.8f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (m_squareList2 [m_showColorList2.Count].transform.position.x + 0.15f, 0f, 0f);
			Finish ();
		} else {
			// All three rows matched: the axis fades to half alpha over 0.3 s before success is
			// reported.
			iTween.ColorTo (m_coordinateAxis, iTween.Hash ("a", 0.5f, "time", 0.3f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.3f);
			// This is the only place that marks a test correct, so Finish advances m_currentTest
			// only after all three rows match.
			m_currentTestIsCorrect = true;
			Finish ();
		}
	}
}
