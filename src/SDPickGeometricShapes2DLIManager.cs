/*
 * Runs a geometry exercise in which a shape is shown, or picked from three shape buttons on level
 * 2, and the player picks how many side or angle pieces belong to it; the chosen pieces fly onto
 * the shape's dots and the result is judged. Start loads prefabs from the asset bundle, sets fonts
 * on them, builds the background and ground, and draws the random shape index and piece type for
 * every test up front in InitGameVariables before BuildSectionUI lays out the current test. Clicks
 * arrive through MouseActions; on tablets they go through iOSMouseActions, where a confirm button
 * commits the choice. After a choice, a chain of timed iTween "oncomplete" and Invoke callbacks,
 * named by string, runs HideSelectTargetPanelAndMoveTarget, the dot moves, TargetJudge, ErrorJudge
 * or ErrorFlicker, ErrorDropOut and finally Finish. m_duringAnimation blocks input for the whole
 * chain, and NewTest clears every per-test object and list before rebuilding from m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Per-test state lives in fields shared by the callback chain, so renaming any method passed by
/// string to iTween or Invoke breaks the chain silently.
/// </summary>
public class SDPickGeometricShapes2DLIManager : SectionManager 
{
	/// <summary>
	/// Indexed by m_FinalTarget (target dot count minus 3) and used as the y scale of a side
	/// piece's "Enter" sprite; the eight entries cover shapes with 3 to 10 target dots, e.g. 5 dots
	/// give index 2 and scale 2.34.
	/// </summary>
	private float[] m_SideLong = new float[]{3.83f,3.31f,2.34f,2.10f,1.79f,1.66f,1.50f,1.42f};
	/// <summary>
	/// Last non-confirm sender seen by MouseActions; the confirm button never overwrites it, so a
	/// confirm press acts on the previously hovered button.
	/// </summary>
	private GameObject m_buttonName;
	private GameObject m_CurrentClickTarget;
	/// <summary>
	/// Count of pieces the player chose, parsed from a select button's name ("0" is the cancel
	/// button, "1".."N" the pieces); on level 2 it is overwritten with the full select-button
	/// count.
	/// </summary>
	private int m_buttonNumber;
	private int m_CurrentClickTargetNumber;
	/// <summary>
	/// Tablet only: the target button pressed down and not yet left; "up" proceeds only while this
	/// is set, so dragging off a button cancels the press.
	/// </summary>
	private GameObject m_IsSelectButtonClick = null;

	private int m_currentLevel;
	private int m_currentTest;
	private int m_IndexOffset = 3;

	private int m_maxResult = 10;
	/// <summary>
	/// Number of tests drawn in InitGameVariables; Finish divides the correct-test count by it for
	/// the progress value.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when a choice is committed and cleared only in NewTest; MouseActions ignores all input
	/// while it is true.
	/// </summary>
	private bool m_duringAnimation = false;
	/// <summary>
	/// While true, Update re-places the number panel above the hovered button every frame.
	/// </summary>
	private bool m_IsRefurbish;

	/// <summary>
	/// Per test, distinct shape indices in 0..3: one for levels 0 and 1, three for level 2.
	/// </summary>
	private List<int>[] m_TargetIndex;
	/// <summary>
	/// Per test, which entry of m_TargetIndex is the level-2 answer; stays 0 when the list has a
	/// single entry.
	/// </summary>
	private int[] m_CurrentIndex;
	/// <summary>
	/// Per test, 0 selects side pieces ("SideDot", side buttons) and 1 selects angle pieces
	/// ("AngleDot", angle buttons).
	/// </summary>
	private int[] m_CurrentType;
	private int m_TempTargetIndex;
	private int m_TempCurrentIndex;
	private int TempTargetNum;

	/// <summary>
	/// ErrorFlicker alternates wrong pieces between this colour and m_TargetErrorColor, ending on
	/// the error colour.
	/// </summary>
	private Color32 m_TargetChangeColor = new Color32(137,62,27,255);
	private Color32 m_TargetErrorColor = new Color32(255,90,90,255);
	/// <summary>
	/// Target dot count minus 3, the index into m_SideLong and into the angle prefab list.
	/// </summary>
	private int m_FinalTarget;

	private GameObject m_ELASAnglePackagePrefab;
	private GameObject m_ELASTargetObjectPackagePrefab;
	private GameObject m_ELASNumberPanelPrefab;
	private GameObject m_ELASCancelButtonPrefab;
	private GameObject m_ELASAngleButtonPrefab;
	private GameObject m_ELASSideButtonPrefab;
	private GameObject m_ELASTargetButtonPrefab;
	private GameObject m_ELASelectTargetPanelPrefab;
	private GameObject m_ELASGroundPrefab;
	private GameObject m_ELASFunctionGotPrefab;
	private GameObject m_ELASNumberButtonTextPackagePrefab;

	private GameObject m_ELASTargetObject;
	private GameObject m_ELASTargetButton;
	private GameObject m_SelectTarget;
	private GameObject m_AngleTarget;
	private GameObject m_ELASCancelButton;
	private GameObject m_ELASGround;
	private GameObject m_ELASNumberPanel;
	private GameObject m_ELASNumberPanelText;
	private GameObject m_ELASelectTargetPanel;
	private GameObject m_ELASFunctionGot;

	private GameObject m_TargetText;
	private GameObject m_SelectTargetGroup;
	private GameObject m_TargetButtonGroup;

	/// <summary>
	/// Anchor points found under the ELASFunctionGot object; InitPritAndAllDot positions them and
	/// the builders place UI relative to them.
	/// </summary>
	private GameObject m_TargetGoalDot;
	private GameObject m_SelectTargetGoalDot;
	private GameObject m_NumberButtonGoalDot;
	private GameObject m_TargetButtonGoalDot;
	private GameObject m_PanelGoalDot;
	private GameObject m_NumberPanelGoalDot;
	/// <summary>
	/// Where the failure beacon is shown; ErrorDropOut moves it to the failing shape or to the
	/// first extra piece.
	/// </summary>
	private GameObject m_ErrorGoalDot;

    private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;

	private List<GameObject> m_SelectTargetIst = new List<GameObject> ();
	private List<GameObject> m_TargetButtonIst = new List<GameObject> ();

	/// <summary>
	/// Child dots of the current shape under "SideDot" or "AngleDot", filled by ErgodicTargetDot;
	/// pieces fly first to TargetDot and then to CloseDot entries by matching index.
	/// </summary>
	private List<GameObject> m_AllTargetDotIst = new List<GameObject> ();
	private List<GameObject> m_AllCloseDotIst = new List<GameObject> ();
	/// <summary>
	/// Split of the chosen pieces by Distinguish_Right_Error_Dot: the first pieces up to the target
	/// dot count are right, the rest are errors.
	/// </summary>
	private List<GameObject> m_RightTargetIst = new List<GameObject> ();
	private List<GameObject> m_ErrorTargetIst = new List<GameObject> ();

	/// <summary>
	/// Children of the loaded package prefabs, collected once in InitBackGround; a shape index
	/// selects the shape and its button text, a dot count minus 3 selects the angle prefab.
	/// </summary>
	private List<GameObject> m_ELASAngleIst = new List<GameObject> ();
	private List<GameObject> m_ELASTargetObjectIst = new List<GameObject> ();
	private List<GameObject> m_m_ELASNumberButtonTextIst = new List<GameObject> ();

	/// <summary>
	/// Only the horizontal and vertical variants of OneRowRandomNum and CentreArrange are handled
	/// by the arrange methods; any other value matches no switch case and moves nothing.
	/// </summary>
	private enum ArrangeType
	{
		OneRowRandomNumHorizontal,
		OneRowRandomNumVertical,
		CentreArrangeHorizontal,
		CentreArrangeVertical,
		MoreRowFixedNumHorizontal,
		MoreRowFixedNumVertical,
	}

	/// <summary>
	/// Order matters: the prefabs must be loaded before fonts are set on them and before
	/// InitBackGround collects their children, and the random tests must exist before
	/// BuildSectionUI reads entry m_currentTest.
	/// </summary>
	void Start ()
	{
		BuildCommonUI ();
		m_currentTest = 0;
		LoadAssetBundle ();
		InitAllfont ();
        InitBackGround();
		InitGameVariables ();
		BuildSectionUI ();
	}

	void Update ()
	{
		// Skipped while the base class reports the section blocked.
		if (!p_blocked) {
			if (m_IsRefurbish) {
				RefurbishNumPanel (m_buttonNumber);
			}
		}
	}

	/// <summary>
	/// Puts the number panel 0.5 above the button named Int, which sits at list index Int - 1
	/// because buttons are named from 1; for 0 it uses the cancel button, which is kept outside the
	/// list.
	/// </summary>
	void RefurbishNumPanel (int Int)
	{
		if (Int > 0) {
			m_ELASNumberPanel.transform.position = new Vector3 (m_SelectTargetIst [Int - 1].transform.position.x, m_SelectTargetIst [Int - 1].transform.position.y + 0.5f, 0);
			m_ELASNumberPanelText.GetComponent<TextMesh> ().text = Int.ToString ();
		} else {
			m_ELASNumberPanel.transform.position = new Vector3 (m_ELASCancelButton.transform.position.x, m_ELASCancelButton.transform.position.y + 0.5f, 0);
			m_ELASNumberPanelText.GetComponent<TextMesh> ().text = Int.ToString ();
		}
	}


	/// <summary>
	/// Each asset is looked up by name in the base class's bundle; an asset that is missing or not
	/// a GameObject leaves its field null.
	/// </summary>
	protected override void LoadAssetBundle ()
	{
		m_ELASGroundPrefab = p_assetBundle.LoadAsset ("ELASGround") as GameObject;
		m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset ("ELASAnglePackage") as GameObject;
		m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset ("ELASTargetObjectPackage") as GameObject;
		m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset ("ELASNumberPanel") as GameObject;
		m_ELASSideButtonPrefab = p_assetBundle.LoadAsset ("ELASSideButton") as GameObject;
		m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset ("ELASTargetButton") as GameObject;
		m_ELASCancelButtonPrefab = p_assetBundle.LoadAsset ("ELASCancelButton") as GameObject;
		m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset ("ELASAngleButton") as GameObject;
		m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset ("ELASFunctionGot") as GameObject;
		m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset ("ELASelectTargetPanel") as GameObject;
		m_ELASNumberButtonTextPackagePrefab = p_assetBundle.LoadAsset ("ELASNumberButtonTextPackage") as GameObject;
        m_BackGroundPrefab = p_assetBundle.LoadAsset("BG_Huang") as GameObject;
	}

	/// <summary>
	/// Changes the prefab assets themselves rather than instances, so every later Instantiate
	/// inherits the default Chinese font and its material; the text package needs NumberText,
	/// TypeText and BGText under every child.
	/// </summary>
	void InitAllfont ()
	{
		m_ELASNumberPanelPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_ELASNumberPanelPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		for (int i = 0; i < m_ELASNumberButtonTextPackagePrefab.transform.childCount; i++) {
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild (i).transform.Find ("NumberText").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild (i).transform.Find ("TypeText").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild (i).transform.Find ("BGText").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild (i).transform.Find ("NumberText").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild (i).transform.Find ("TypeText").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild (i).transform.Find ("BGText").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		}
	}

    /// <summary>
    /// Reuses the scene object named "Background" and swaps in the prefab's sprite; when the prefab
    /// has a "Top" child, an overlay is added at sorting order 90 with its top edge at y = 6
    /// (centre at 6 minus the half height).
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
        float ty = 6.0f;
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            m_BackGroundTop.transform.localPosition = new Vector3(0.0f, 6.0f - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0.0f);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    /// <summary>
    /// Besides the background, fills the shape, angle and button-text lists in child order; the
    /// ground is placed so its bottom edge sits at y = -6.
    /// </summary>
    void InitBackGround()
    {
        float ty = 6.0f;
        ChangeBackGround(m_BackGroundPrefab);      

		for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++) {
			m_ELASAngleIst.Add (m_ELASAnglePackagePrefab.transform.GetChild (i).gameObject);
		}
		for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++) {
			m_ELASTargetObjectIst.Add (m_ELASTargetObjectPackagePrefab.transform.GetChild (i).gameObject);
		}
		for (int i = 0; i < m_ELASNumberButtonTextPackagePrefab.transform.childCount; i++) {
			m_m_ELASNumberButtonTextIst.Add (m_ELASNumberButtonTextPackagePrefab.transform.GetChild (i).gameObject);
		}
		m_ELASGround = Instantiate (m_ELASGroundPrefab);
		m_ELASGround.name = "Ground";
        m_ELASGround.transform.position = new Vector3(0, -6.0f + m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
		m_ELASFunctionGot = Instantiate (m_ELASFunctionGotPrefab);
		m_ELASFunctionGot.name = "ELASFunctionGot";
		// Kept for the whole section; its anchor children are found again only on test 0 and
		// repositioned on every build.
		m_ELASFunctionGot.transform.position = Vector3.zero;

	}

	/// <summary>
	/// Draws all tests at once, so a redo replays the same shape and type while a success moves on
	/// to the next pre-drawn test.
	/// </summary>
	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_TargetIndex = new List<int>[m_maxTest];
		m_CurrentIndex = new int[m_maxTest];
		m_CurrentType = new int[m_maxTest];
		bool CheckInt = false;
		bool SwitchOfTheWhile = false;
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                TempTargetNum = 1;
            }
            else if (m_currentLevel == 2)
            {
                TempTargetNum = 3;
            }
			m_TargetIndex [i] = new List<int> (); 
			// Rejection sampling: Random.Range(0, 4) gives 0..3, and a value already in the list
			// is rolled again, so level 2 ends with three different indices.
			while (m_TargetIndex[i].Count < TempTargetNum) {
				m_TempTargetIndex = Random.Range (0, 4);
				if (m_TargetIndex [i].Count == 0) {
					m_TargetIndex [i].Add (m_TempTargetIndex);
				} else {
					CheckInt = false;
					for (int j = 0; j < m_TargetIndex [i].Count; j++) {
						if (m_TempTargetIndex == m_TargetIndex [i] [j]) {
							CheckInt = true;
							break;
						}
					}
					if (!CheckInt) {
						m_TargetIndex [i].Add (m_TempTargetIndex);
					}
				}
			}
			if (m_TargetIndex [i].Count > 1) {
				SwitchOfTheWhile = true;
				// Rolls the answer position until it differs from the previous test's, so two
				// tests in a row never use the same slot; e.g. after slot 1 only 0 or 2 is
				// accepted.
				while (SwitchOfTheWhile) {
					m_TempCurrentIndex = Random.Range (0, m_TargetIndex [i].Count);
					if (i == 0) {
						m_CurrentIndex [i] = m_TempCurrentIndex;
						SwitchOfTheWhile = false;
					} else {
						if (m_CurrentIndex [i - 1] != m_TempCurrentIndex) {
							m_CurrentIndex [i] = m_TempCurrentIndex;
							SwitchOfTheWhile = false;
						} else {
							continue;
						}
					}
				}
			}
			// Level 0 always asks for angles, level 1 always for sides, and higher levels pick
			// either at random.
			if (m_currentLevel == 0) {
				m_CurrentType [i] = 1;
			} else if (m_currentLevel == 1) {
				m_CurrentType [i] = 0;
			} else {
				m_CurrentType [i] = Random.Range (0, 2);
			}
		}
	}

	/// <summary>
	/// The order matters: the select anchor copies the panel anchor's world y, and the number panel
	/// anchor is 0.3 above the select anchor, so with the parent at the origin they land at (-5,
	/// -3) and (-5, -2.7).
	/// </summary>
	void InitPritAndAllDot ()
	{
		if (m_currentTest == 0) {
			m_TargetGoalDot = m_ELASFunctionGot.transform.Find ("TargetGoalDot").gameObject;
			m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find ("SelectTargetGoalDot").gameObject;
			m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find ("TargetButtonGoalDot").gameObject;
			m_PanelGoalDot = m_ELASFunctionGot.transform.Find ("PanelGoalDot").gameObject;
			m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find ("NumberPanelGoalDot").gameObject;
			m_ErrorGoalDot = m_ELASFunctionGot.transform.Find ("ErrorGoalDot").gameObject;
		}
		m_TargetGoalDot.transform.localPosition = new Vector3 (0, 2, 0);
		m_PanelGoalDot.transform.localPosition = new Vector3 (0, -3, 0);
		m_SelectTargetGoalDot.transform.localPosition = new Vector3 (-5, m_PanelGoalDot.transform.position.y, 0);
		m_TargetButtonGoalDot.transform.localPosition = new Vector3 (0, 2, 0);
		m_NumberPanelGoalDot.transform.localPosition = new Vector3 (m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + 0.3f, 0);
		m_ErrorGoalDot.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Levels 0 and 1 show one rotated shape (hidden until the choice is committed) plus ten
	/// selectable buttons and a cancel button; level 2 shows three shape buttons plus a fixed,
	/// non-selectable row of index + 3 pieces for the answer shape.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		p_player.GetComponent<Rigidbody2D> ().freezeRotation = true;
		p_player.gameObject.SetActive (false);
		p_player.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		// Stands the hidden player on the ground at x = -8 by adding its half height to the
		// ground's y.
		p_player.transform.position = new Vector3 (-8, m_ELASGround.transform.position.y + p_player.GetComponent<Renderer> ().bounds.extents.y, 0);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 20;
		InitPritAndAllDot ();
		InitGroup ();
		InitSelectTargetPanel ();
		if (m_currentLevel == 0 || m_currentLevel == 1) {
			InitTarget (m_TargetIndex [m_currentTest] [0], true);
			m_ELASTargetObject.SetActive (false);
			InitButtonText (m_TargetIndex [m_currentTest] [0]);
			// The dot lists are filled now so the judge can compare counts later; level 2 fills
			// them only after a shape button is clicked.
			ErgodicTargetDot (m_ELASTargetObject, m_CurrentType [m_currentTest]);
			InitSelectTarget (10, m_SelectTargetGoalDot, true);
			InitNumberPanel ();
			m_ELASNumberPanel.SetActive (false);
		} else if (m_currentLevel == 2) {
			InitTargetButton ();
			InitSelectTarget (m_TargetIndex [m_currentTest] [m_CurrentIndex [m_currentTest]] + 3, m_SelectTargetGoalDot, false);
		}
	}

	void InitGroup ()
	{
		m_SelectTargetGroup = new GameObject ("SelectButtonGroup");
		m_SelectTargetGroup.transform.position = Vector3.zero;
		m_TargetButtonGroup = new GameObject ("TargetButtonGroup");
		m_TargetButtonGroup.transform.position = Vector3.zero;
	}

	/// <summary>
	/// Always replaces m_ELASTargetObject, so after several calls it holds only the last shape
	/// made; the rotation is a whole number of degrees in -50..49.
	/// </summary>
	void InitTarget (int Index, bool IsRotation)
	{
		m_ELASTargetObject = Instantiate (m_ELASTargetObjectIst [Index]);
		m_ELASTargetObject.name = "CurrentTarget";
		m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;
		if (IsRotation) {
			m_ELASTargetObject.transform.localEulerAngles = new Vector3 (0, 0, Random.Range (-50, 50));
		}
	}

	/// <summary>
	/// Ergodics the target dot.
	/// </summary>
	/// <param name="InitTarget">Init target.</param>
	/// <param name="StateType">State type.</param>
	void ErgodicTargetDot (GameObject InitTarget, int StateType)
	{
		// Both lists are cleared first so they always describe only the shape passed in; any
		// StateType other than 0 or 1 leaves them empty.
		m_AllTargetDotIst.Clear ();
		m_AllCloseDotIst.Clear ();
		if (StateType == 0) {
			for (int i = 0; i < InitTarget.transform.Find ("SideDot/TargetDot").childCount; i++) {
				m_AllTargetDotIst.Add (InitTarget.transform.Find ("SideDot/TargetDot").GetChild (i).gameObject);
			}
			for (int i = 0; i < InitTarget.transform.Find ("SideDot/CloseDot").childCount; i++) {
				m_AllCloseDotIst.Add (InitTarget.transform.Find ("SideDot/CloseDot").GetChild (i).gameObject);
			}
		} else if (StateType == 1) {
			for (int i = 0; i < InitTarget.transform.Find ("AngleDot/TargetDot").childCount; i++) {
				m_AllTargetDotIst.Add (InitTarget.transform.Find ("AngleDot/TargetDot").GetChild (i).gameObject);
			}
			for (int i = 0; i < InitTarget.transform.Find ("AngleDot/CloseDot").childCount; i++) {
				m_AllCloseDotIst.Add (InitTarget.transform.Find ("AngleDot/CloseDot").GetChild (i).gameObject);
			}
		}
	}

	void InitSelectTargetPanel ()
	{
		m_ELASelectTargetPanel = Instantiate (m_ELASelectTargetPanelPrefab);
		m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
		m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
	}

	/// <summary>
	/// The cancel button is named "0" and the pieces "1".."N", so int.Parse on a button's name
	/// gives the count it stands for; each piece starts one unit right of Pos and ArrangeTarget
	/// then spaces them one unit apart.
	/// </summary>
	void InitSelectTarget (int TargetNum, GameObject Pos, bool IsSelect)
	{
		m_ELASCancelButton = Instantiate (m_ELASCancelButtonPrefab);
		m_ELASCancelButton.name = "0";
		m_ELASCancelButton.transform.parent = m_SelectTargetGroup.transform;
		// Sets a local position from a world position, which works because the group is created at
		// the origin.
		m_ELASCancelButton.transform.localPosition = Pos.transform.position;
		m_ELASCancelButton.AddComponent<OnMouseAction> ();
		float ty = 0;
		for (int i = 0; i < TargetNum; i++) {
			if (m_CurrentType [m_currentTest] == 0) {
				m_SelectTarget = Instantiate (m_ELASSideButtonPrefab);	
			} else if (m_CurrentType [m_currentTest] == 1) {
				m_SelectTarget = Instantiate (m_ELASAngleButtonPrefab);
			}
			m_SelectTarget.name = (i + 1).ToString ();
			m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
			m_SelectTarget.transform.localPosition = new Vector3 (Pos.transform.position.x + 1.0f, Pos.transform.position.y, Pos.transform.position.z);
			if (IsSelect) {
				m_SelectTarget.AddComponent<OnMouseAction> ();
			} else {
				m_ELASCancelButton.SetActive (false);
				m_SelectTarget.transform.Find ("Enter").gameObject.SetActive (true);
				m_SelectTarget.transform.Find ("Idle").gameObject.SetActive (false);
			}
			m_SelectTargetIst.Add (m_SelectTarget);
		}
		ArrangeTarget (m_SelectTargetIst, 1.0f, 0, ArrangeType.OneRowRandomNumHorizontal);
		// Angle buttons are raised by the half height of the last button's Idle sprite, measured
		// once and applied to every button.
		if (m_CurrentType [m_currentTest] == 1) {
			ty = m_SelectTarget.transform.Find ("Idle").GetComponent<SpriteRenderer> ().bounds.extents.y;
			for (int i = 0; i < m_SelectTargetIst.Count; i++) {
				m_SelectTargetIst [i].transform.position = new Vector3 (m_SelectTargetIst [i].transform.position.x, m_SelectTargetIst [i].transform.position.y + ty, 0);
			}
		}
	}

	/// <summary>
	/// Puts one copy of angle prefab Index under the "Target" child of each of the first Num
	/// objects; Parent must hold at least Num entries.
	/// </summary>
	void InitAngle (int Index, int Num, List<GameObject> Parent)
	{
		for (int i = 0; i < Num; i++) {
			m_AngleTarget = Instantiate (m_ELASAngleIst [Index]);
			m_AngleTarget.name = "AngleTarget";
			m_AngleTarget.transform.parent = Parent [i].transform.Find ("Target").transform;
			m_AngleTarget.transform.localPosition = Vector3.zero;

		}
	}

	/// <summary>
	/// Makes three shape buttons from this test's three indices; each holds an unrotated hidden
	/// copy of its shape under "Target" and its label under "Text", and is named index + 3, the
	/// piece count InitSelectTarget uses for that index on level 2.
	/// </summary>
	void InitTargetButton ()
	{
		for (int i = 0; i < 3; i++) {
			m_ELASTargetButton = Instantiate (m_ELASTargetButtonPrefab);
			InitTarget (m_TargetIndex [m_currentTest] [i], false);
			m_ELASTargetObject.transform.parent = m_ELASTargetButton.transform.Find ("Target");
			m_ELASTargetObject.transform.localPosition = Vector3.zero;
			m_ELASTargetObject.SetActive (false);
			InitButtonText (m_TargetIndex [m_currentTest] [i]);
			m_TargetText.transform.parent = m_ELASTargetButton.transform.Find ("Text");
			m_TargetText.transform.localPosition = Vector3.zero;
			m_ELASTargetButton.name = (m_TargetIndex [m_currentTest] [i] + 3).ToString ();
			m_ELASTargetButton.transform.parent = m_TargetButtonGroup.transform;
			m_ELASTargetButton.transform.localPosition = m_TargetButtonGoalDot.transform.position;
			m_ELASTargetButton.AddComponent<OnMouseAction> ();
			m_TargetButtonIst.Add (m_ELASTargetButton);
		}
		// With three buttons 5 units apart around x = 0, they end at -5, 0 and +5.
		CentreArrangeTarget (m_TargetButtonIst, 5.0f, false, ArrangeType.CentreArrangeHorizontal);
	}

	void InitButtonText (int Index)
	{
		// Keeps only the newest label in m_TargetText, which is the one ClearALLTarget destroys.
		m_TargetText = Instantiate (m_m_ELASNumberButtonTextIst [Index]);
		m_TargetText.name = "TargetText";
		m_TargetText.transform.position = m_TargetGoalDot.transform.position;
	}

	void InitNumberPanel ()
	{
		m_ELASNumberPanel = Instantiate (m_ELASNumberPanelPrefab);
		m_ELASNumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
		m_ELASNumberPanelText = m_ELASNumberPanel.transform.Find ("Text").gameObject;
	}

	/// <summary>
	/// Chains positions from the first element, which stays where it is; e.g. a first piece at x =
	/// -4 with spacing 1 puts the next ones at -3, -2 and so on.
	/// </summary>
	void ArrangeTarget (List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
	{
		if (Ist.Count > 0) {
			switch (arrangeType) {
			case ArrangeType.OneRowRandomNumHorizontal :
				for (int i = 1; i < Ist.Count; i++) {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1.0f, 0, 0);
				}
				break;
			case ArrangeType.OneRowRandomNumVertical :
				for (int i = 1; i < Ist.Count; i++) {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceY * new Vector3 (0, 1.0f, 0);
				}
				break;
			}
		} else {
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	/// <summary>
	/// Spreads elements symmetrically around their shared start: with an even count the middle pair
	/// moves ±d/2 and each further one d more, so four items with d = 5 get -7.5, -2.5, +2.5, +7.5;
	/// with an odd count the middle item stays and the others move by multiples of d.
	/// </summary>
	void CentreArrangeTarget (List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
	{
		if (Ist.Count > 0) {
			switch (arrangeType) {
			case ArrangeType.CentreArrangeHorizontal :
				// A single element is left where it is.
				if (Ist.Count == 1) {
					return;
				}
				if (Ist.Count % 2 == 0) {
					float KeyObj = Objdistance / 2;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						if (i == Ist.Count / 2 - 1) {
							if (IsTween) {
								iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("x", Ist [Ist.Count / 2 - 1].transform.position.x - KeyObj, "time", 1f, "easeType", iTween.EaseType.linear));
							} else {
								// Writes a local position from the world position, which matches
								// only while the parent group is at the origin.
								Ist [Ist.Count / 2 - 1].transform.localPosition = (new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x - KeyObj, Ist [Ist.Count / 2 - 1].transform.position.y, Ist [Ist.Count / 2 - 1].transform.position.z));
							}
							KeyObj += Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x - KeyObj, "easeType", iTween.EaseType.linear, "time", 1f));
							} else {
								Ist [i].transform.localPosition = (new Vector3 (Ist [i].transform.position.x - KeyObj, Ist [i].transform.position.y, Ist [i].transform.position.z));
							}
							KeyObj += Objdistance;
						}
					}
					float KeyObj2 = Objdistance / 2;
					for (int i = Ist.Count / 2; i < Ist.Count; i++) {
						if (i == Ist.Count / 2) {
							if (IsTween) {
								iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("x", Ist [Ist.Count / 2].transform.position.x + KeyObj2, "easeType", iTween.EaseType.linear, "time", 1f));
							} else {
								Ist [Ist.Count / 2].transform.localPosition = (new Vector3 (Ist [Ist.Count / 2].transform.position.x + KeyObj2, Ist [Ist.Count / 2].transform.position.y, Ist [Ist.Count / 2].transform.position.z));
							}
							KeyObj2 += Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x + KeyObj2, "easeType", iTween.EaseType.linear, "time", 1f));
							} else {
								Ist [i].transform.localPosition = (new Vector3 (Ist [i].transform.position.x + KeyObj2, Ist [i].transform.position.y, Ist [i].transform.position.z));
							}
							KeyObj2 += Objdistance;
						}
					}
				} else {
					float KeyObj = Objdistance;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						if (IsTween) {
							iTween.MoveTo (Ist [i], iTween.Hash ("x", (transform.position.x - KeyObj), "easeType", iTween.EaseType.linear, "time", 1f));
						} else {
							Ist [i].transform.localPosition = (new Vector3 (Ist [i].transform.position.x - KeyObj, Ist [i].transform.position.y, Ist [i].transform.position.z));
						}
						KeyObj += Objdistance;
					}
					float KeyObj2 = Objdistance;
					for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++) {
						if (IsTween) {
							iTween.MoveTo (Ist [i], iTween.Hash ("x", (transform.position.x + KeyObj2), "easeType", iTween.EaseType.linear, "time", 1f));
						} else {
							Ist [i].transform.localPosition = (new Vector3 (Ist [i].transform.position.x + KeyObj2, Ist [i].transform.position.y, Ist [i].transform.position.z));
						}
						KeyObj2 += Objdistance;
					}
				}
				break;
			case ArrangeType.CentreArrangeVertical :
				if (Ist.Count == 1) {
					return;
				}
				if (Ist.Count % 2 == 0) {
					float KeyObj = Objdistance / 2;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						if (i == Ist.Count / 2 - 1) {
							if (IsTween) {
								iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("y", Ist [Ist.Count / 2 - 1].transform.position.y - KeyObj, "time", 1f, "easeType", iTween.EaseType.linear));
							} else {
								Ist [Ist.Count / 2 - 1].transform.localPosition = (new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x, Ist [Ist.Count / 2 - 1].transform.position.y - KeyObj, Ist [Ist.Count / 2 - 1].transform.position.z));
							}
							KeyObj += Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y - KeyObj, "easeType", iTween.EaseType.linear, "time", 1f));
							} else {
								Ist [i].transform.localPosition = (new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - KeyObj, Ist [i].transform.position.z));
							}
							KeyObj += Objdistance;
						}
					}
					float KeyObj2 = Objdistance / 2;
					for (int i = Ist.Count / 2; i < Ist.Count; i++) {
						if (i == Ist.Count / 2) {
							if (IsTween) {
								iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("y", Ist [Ist.Count / 2].transform.position.y + KeyObj2, "easeType", iTween.EaseType.linear, "time", 1f));
							} else {
								Ist [Ist.Count / 2].transform.localPosition = (new Vector3 (Ist [Ist.Count / 2].transform.position.x, Ist [Ist.Count / 2].transform.position.y + KeyObj2, Ist [Ist.Count / 2].transform.position.z));
							}
							KeyObj2 += Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y + KeyObj2, "easeType", iTween.EaseType.linear, "time", 1f));
							} else {
								Ist [i].transform.localPosition = (new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + KeyObj2, Ist [i].transform.position.z));
							}
							KeyObj2 += Objdistance;
						}
					}
				} else {
					float KeyObj = Objdistance;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						if (IsTween) {
							iTween.MoveTo (Ist [i], iTween.Hash ("y", (transform.position.y - KeyObj), "easeType", iTween.EaseType.linear, "time", 1f));
						} else {
							Ist [i].transform.localPosition = (new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - KeyObj, Ist [i].transform.position.z));
						}
						KeyObj += Objdistance;
					}
					float KeyObj2 = Objdistance;
					for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++) {
						if (IsTween) {
							iTween.MoveTo (Ist [i], iTween.Hash ("y", (transform.position.y + KeyObj2), "easeType", iTween.EaseType.linear, "time", 1f));
						} else {
							Ist [i].transform.localPosition = (new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + KeyObj2, Ist [i].transform.position.z));
						}
						KeyObj2 += Objdistance;
					}
				}
				break;
			}
		} else {
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}


	/// <summary>
	/// Ignored while the answer animation runs; it rebuilds the same test because m_currentTest is
	/// not changed.
	/// </summary>
	void RedoCurrentTest() {
		if( !m_duringAnimation ){
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }

	/// <summary>
	/// Tablet input: hovering a select button previews the count and enables the confirm button,
	/// pressing confirm commits it, and a shape button is chosen only by down and up on the same
	/// button.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString) {
		switch (eventString) {
		case "enter":
			{
				if (sender != p_iOSConfirmButton) {
					// All Enter highlights are cleared first so that moving from a higher count to
					// a lower one leaves no extra pieces lit.
					if (m_buttonName.transform.parent.name == "SelectButtonGroup") {
						m_buttonNumber = int.Parse (m_buttonName.name);
						m_IsRefurbish = false;
						m_ELASNumberPanel.SetActive (false);
						m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
						for (int i = 0; i < m_SelectTargetIst.Count; i++) {
							m_SelectTargetIst [i].transform.Find ("Enter").gameObject.SetActive (false);
						}
						m_IsRefurbish = true;
						m_ELASNumberPanel.SetActive (true);
						m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
						for (int i = 0; i < m_buttonNumber; i++) {
							m_SelectTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
						}
						ChangeiOSConfirmButton (true);
					} 
				}
			}
			break;
		case "exit":
			{
				if (sender != p_iOSConfirmButton) {
					if (m_buttonName.transform.parent.name == "TargetButtonGroup") {
						if (m_IsSelectButtonClick == m_buttonName) {
							m_IsSelectButtonClick = null;
							m_buttonName.transform.Find ("Rim").gameObject.SetActive (false);
						}
					}
				}
			}
			break;
		case "down":
			{
				// Commit path, the same as the desktop "down" on a select button but using the
				// count from the last hovered button.
				if (sender == p_iOSConfirmButton) {
					RefurbishNumPanel (m_buttonNumber);
					m_ELASNumberPanel.SetActive (true);
					iTween.ColorTo (m_ELASNumberPanel, iTween.Hash ("a", 0, "time", 0.5f));
					m_ELASTargetObject.SetActive (true);
					iTween.ColorTo (m_TargetText, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_TargetText, "oncompletetarget", gameObject));
					m_ELASCancelButton.SetActive (false);
					for (int i = 0; i < m_buttonNumber; i++) {
						m_SelectTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
						m_SelectTargetIst [i].transform.Find ("Idle").gameObject.SetActive (false);
					}
					m_duringAnimation = true;
					HideUnnecessaryTarget ();
					// Choosing zero pieces skips the dot animation and goes straight to the
					// failure drop.
					if (m_buttonNumber == 0) {
						iTween.ColorTo (m_ELASelectTargetPanel, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", gameObject));
						ErrorDropOut (m_CurrentType [m_currentTest]);
					} else {
						HideSelectTargetPanelAndMoveTarget ();
					}
					ChangeiOSConfirmButton (false);
				} else {
					if (m_buttonName.transform.parent.name == "TargetButtonGroup") {
						m_IsSelectButtonClick = m_buttonName;
						m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
					}
				}
			}
			break;
		case "up":
			{
				if (sender != p_iOSConfirmButton) {
					if (m_buttonName.transform.parent.name == "TargetButtonGroup") {
						if (m_IsSelectButtonClick != null) {
							m_IsSelectButtonClick = null; //当点击掉物体的时候，该物体不应该被标记为点击次，是的hideBtn失效，应该停止点击效果显示
							m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
							m_duringAnimation = true;
							Invoke ("HideBtn", 0.3f);
						}
					} 
				}
			}
			break;
		}
	}

	/// <summary>
	/// The animation check comes before the base call, so no button, the redo button included,
	/// reacts during an answer animation.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}

		if( sender == p_redo && eventString == "down" ){
			RedoCurrentTest ();
		}

		// Status bar children are handled only by the base class.
		if( sender.transform.parent == p_statusBar.transform ){
			return;
		}

		if (sender != p_iOSConfirmButton) {
			m_buttonName = sender;
		}
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {

		switch (eventString) {
		case "enter":
			{
				// A shape button only gets its rim highlight on hover.
				if (m_buttonName.transform.parent.name == "TargetButtonGroup") {
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
				}
				if (m_buttonName.transform.parent.name == "SelectButtonGroup") {
					// Hovering "k" lights the hovered button and buttons 1..k; e.g. hovering "4"
					// lights list entries 0 to 3.
					m_buttonNumber = int.Parse (m_buttonName.name);
					m_IsRefurbish = true;
					m_ELASNumberPanel.SetActive (true);
					m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
					for (int i = 0; i < m_buttonNumber; i++) {
						m_SelectTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
					}
				}
			}
			break;
		case "exit":
			{
				if (m_buttonName.transform.parent.name == "TargetButtonGroup") {
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (false);
				}
				if (m_buttonName.transform.parent.name == "SelectButtonGroup") {
					m_buttonNumber = int.Parse (m_buttonName.name);
					m_IsRefurbish = false;
					m_ELASNumberPanel.SetActive (false);
					m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
					for (int i = 0; i < m_SelectTargetIst.Count; i++) {
						m_SelectTargetIst [i].transform.Find ("Enter").gameObject.SetActive (false);
					}
				}
			}
			break;
		case "down":
			{
			
				if (m_buttonName.transform.parent.name == "TargetButtonGroup") {
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
					// The clicked shape stays lit for 0.3 s before HideBtn removes the other
					// buttons.
					m_duringAnimation = true;
					Invoke ("HideBtn", 0.3f);
				}
				if (m_buttonName.transform.parent.name == "SelectButtonGroup") {
					m_buttonNumber = int.Parse (m_buttonName.name);
					RefurbishNumPanel (m_buttonNumber);
					m_ELASNumberPanel.SetActive (true);
					iTween.ColorTo (m_ELASNumberPanel, iTween.Hash ("a", 0, "time", 0.5f));
					m_ELASTargetObject.SetActive (true);
					// The label fades out and is hidden once the fade ends.
					iTween.ColorTo (m_TargetText, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_TargetText, "oncompletetarget", gameObject));
					m_ELASCancelButton.SetActive (false);
					for (int i = 0; i < m_buttonNumber; i++) {
						m_SelectTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
						m_SelectTargetIst [i].transform.Find ("Idle").gameObject.SetActive (false);
					}
					// Blocks all input until NewTest, which the answer chain does not itself call.
					m_duringAnimation = true;
					HideUnnecessaryTarget ();
					if (m_buttonNumber == 0) {
						iTween.ColorTo (m_ELASelectTargetPanel, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", gameObject));
						ErrorDropOut (m_CurrentType [m_currentTest]);
					} else {
						HideSelectTargetPanelAndMoveTarget ();
					}
				}
			}
			break;
		}
		}
	}

	/// <summary>
	/// Shrinks every piece after the first m_buttonNumber to zero scale and hides it when done.
	/// </summary>
	void HideUnnecessaryTarget ()
	{
		for (int i = m_buttonNumber; i < m_SelectTargetIst.Count; i++) {
			iTween.ScaleTo (m_SelectTargetIst [i], iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst [i], "oncompletetarget", gameObject));
		}
	}

	/// <summary>
	/// Uses m_buttonName to tell the clicked shape button from the others; the clicked one shows
	/// its shape, loses its rim, is moved to x = 0 after a 1 s delay unless already there, and
	/// continues in MoveCurrentNumberButton.
	/// </summary>
	void HideBtn ()
	{
		for (int i = 0; i < m_TargetButtonIst.Count; i++) {
			if (m_TargetButtonIst [i] != m_buttonName) {
				iTween.ScaleTo (m_TargetButtonIst [i], iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_TargetButtonIst [i], "oncompletetarget", gameObject));
			} else {
				m_CurrentClickTarget = m_TargetButtonIst [i];
				m_CurrentClickTarget.transform.Find ("Target/CurrentTarget").gameObject.SetActive (true);
				iTween.ColorTo (m_CurrentClickTarget.transform.Find ("Text/TargetText").gameObject, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_TargetText, "oncompletetarget", gameObject));
				m_CurrentClickTargetNumber = int.Parse (m_CurrentClickTarget.name);
				m_CurrentClickTarget.transform.Find ("Rim").gameObject.SetActive (false);
				if (m_CurrentClickTarget.transform.position.x != 0) {
					iTween.MoveTo (m_CurrentClickTarget, iTween.Hash ("x", 0, "speed", 6, "delay", 1, "easeType", iTween.EaseType.linear, "oncomplete", "MoveCurrentNumberButton", "oncompleteparams", m_CurrentClickTarget, "oncompletetarget", gameObject));
				} else {
					MoveCurrentNumberButton (m_CurrentClickTarget);
				}
			}
		}
	}

	void ShowTarget ()
	{
		m_ELASTargetObject.SetActive (true);
	}

	void Hide (GameObject I)
	{
		I.SetActive (false);
	}

	/// <summary>
	/// Fades the button's Idle sprite after 0.5 s and starts the dot animation 1 s later.
	/// </summary>
	void MoveCurrentNumberButton (GameObject I)
	{
		iTween.ColorTo (I.transform.Find ("Idle").gameObject, iTween.Hash ("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", I.transform.Find ("Idle").gameObject, "oncompletetarget", gameObject));
		Invoke ("HideSelectTargetPanelAndMoveTarget", 1.0f);
	}

	/// <summary>
	/// On level 2 the clicked button's shape becomes the current shape and all pieces in the row
	/// count as chosen; the shape's dot count then picks both the angle prefab and the side length
	/// used later.
	/// </summary>
	void HideSelectTargetPanelAndMoveTarget ()
	{
		iTween.ColorTo (m_ELASelectTargetPanel, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", gameObject));
		if (m_currentLevel == 2) {
			m_ELASTargetObject = m_CurrentClickTarget.transform.Find ("Target/CurrentTarget").gameObject;
			ErgodicTargetDot (m_ELASTargetObject, m_CurrentType [m_currentTest]);
			m_buttonNumber = m_SelectTargetIst.Count;
		}
		// e.g. a shape with 4 target dots gives m_FinalTarget = 1, so angle prefab 1 and side
		// scale 3.31.
		m_FinalTarget = m_AllTargetDotIst.Count - 3;
		InitAngle (m_FinalTarget, m_buttonNumber, m_SelectTargetIst);
		Distinguish_Right_Error_Dot ();
		StartCoroutine (MoveToTargetRelativelyTargetDot ());
	}

	//将准确和错误的点分离开来
	void Distinguish_Right_Error_Dot ()
	{
		if (m_buttonNumber <= m_AllTargetDotIst.Count) {
			for (int i = 0; i < m_buttonNumber; i++) {
				m_RightTargetIst.Add (m_SelectTargetIst [i]);
			}
		} else {
			for (int i = 0; i < m_AllTargetDotIst.Count; i++) {
				m_RightTargetIst.Add (m_SelectTargetIst [i]);
			}
			for (int i = m_AllTargetDotIst.Count; i < m_buttonNumber; i++) {
				m_ErrorTargetIst.Add (m_SelectTargetIst [i]);
			}
		}
	}

	/// <summary>
	/// Waits one second so the panel fade can finish before the pieces move.
	/// </summary>
	IEnumerator MoveToTargetRelativelyTargetDot ()
	{
		yield return new WaitForSeconds (1.0f);
		MoveRightTargetList (m_RightTargetIst, m_AllTargetDotIst, m_CurrentType [m_currentTest]);
	}

	/// <summary>
	/// Each piece moves and turns to the dot of the same index with a delay of 0.5 + 0.1·i seconds;
	/// the last piece has the longest delay, so its completion callback starts the next step.
	/// </summary>
	void MoveRightTargetList (List<GameObject> Ist, List<GameObject> targetIst, int StateType)
	{
		for (int i = 0; i < Ist.Count; i++) {
			if (i == Ist.Count - 1) {
				if (StateType == 0) {
					iTween.MoveTo (Ist [i], iTween.Hash ("position", targetIst [i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetSide", "oncompletetarget", gameObject));
				} else if (StateType == 1) {
					iTween.MoveTo (Ist [i], iTween.Hash ("position", targetIst [i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetAngle", "oncompletetarget", gameObject));
				}
			} else {
				iTween.MoveTo (Ist [i], iTween.Hash ("position", targetIst [i].transform.position, "time", 1,
				           "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
			}
			iTween.RotateTo (Ist [i], iTween.Hash ("rotation", targetIst [i].transform.eulerAngles, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
		}
	}

	/// <summary>
	/// Stretches each side piece's "Enter" sprite to the shape's side length; the last piece
	/// continues the chain.
	/// </summary>
	void ShowRelativelyTargetSide ()
	{
		for (int i = 0; i < m_RightTargetIst.Count; i++) {
			if (i == m_RightTargetIst.Count - 1) {
				iTween.ScaleTo (m_RightTargetIst [i].transform.Find ("Enter").gameObject, iTween.Hash ("y", m_SideLong [m_FinalTarget], "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", gameObject));
			} else {
				iTween.ScaleTo (m_RightTargetIst [i].transform.Find ("Enter").gameObject, iTween.Hash ("y", m_SideLong [m_FinalTarget], "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}
	}

	/// <summary>
	/// Fades out each piece's "Enter" sprite and fades in its "Target" child holding the angle copy
	/// made by InitAngle.
	/// </summary>
	void ShowRelativelyTargetAngle ()
	{
		for (int i = 0; i < m_RightTargetIst.Count; i++) {
			iTween.ColorTo (m_RightTargetIst [i].transform.Find ("Enter").gameObject, iTween.Hash ("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			m_RightTargetIst [i].transform.Find ("Target").gameObject.SetActive (true);
			if (i == m_RightTargetIst.Count - 1) {
				iTween.ColorFrom (m_RightTargetIst [i].transform.Find ("Target").gameObject, iTween.Hash ("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", gameObject));
			} else {
				iTween.ColorFrom (m_RightTargetIst [i].transform.Find ("Target").gameObject, iTween.Hash ("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}
	}

	/// <summary>
	/// Moves the right pieces onto the close dots of the same index, so there must be at least as
	/// many close dots as right pieces; the last move calls TargetJudge with the current type.
	/// </summary>
	private void MoveToTargetRelativelyCloseDot ()
	{
		for (int i = 0; i < m_RightTargetIst.Count; i++) {
			if (i == m_RightTargetIst.Count - 1) {
				iTween.MoveTo (m_RightTargetIst [i], iTween.Hash ("position", m_AllCloseDotIst [i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "TargetJudge", "oncompleteparams", m_CurrentType [m_currentTest], "oncompletetarget", gameObject));
			} else {
				iTween.MoveTo (m_RightTargetIst [i], iTween.Hash ("position", m_AllCloseDotIst [i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
			}
			iTween.RotateTo (m_RightTargetIst [i], iTween.Hash ("rotation", m_AllCloseDotIst [i].transform.eulerAngles, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
		}
	}

	/// <summary>
	/// Equal counts mean the shape is complete: its outline and fill appear, the rim and pieces
	/// fade away, and ErrorJudge runs 3.5 s later to check for extra pieces; fewer pieces flicker
	/// and then fail.
	/// </summary>
	void TargetJudge (int StateType)
	{
		if (m_RightTargetIst.Count == m_AllCloseDotIst.Count) {
			m_ELASTargetObject.transform.Find ("Target").gameObject.SetActive (true);
			iTween.ColorFrom (m_ELASTargetObject.transform.Find ("Target").gameObject, iTween.Hash ("a", 0, "time", 0.5f, "delay", 0.5f));
			m_ELASTargetObject.transform.Find ("Fill").gameObject.SetActive (true);
			iTween.ColorFrom (m_ELASTargetObject.transform.Find ("Fill").gameObject, iTween.Hash ("a", 0, "time", 1f, "delay", 2, "easeType", iTween.EaseType.linear));
			iTween.ColorTo (m_ELASTargetObject.transform.Find ("Rim").gameObject, iTween.Hash ("a", 0, "time", 0.5f, "delay", 1, "oncomplete", "Hide", "oncompleteparams", m_ELASTargetObject.transform.Find ("Rim").gameObject, "oncompletetarget", gameObject));
			for (int i = 0; i < m_RightTargetIst.Count; i++) {
				iTween.ColorTo (m_RightTargetIst [i], iTween.Hash ("a", 0, "time", 0.5f, "delay", 1, "oncomplete", "Hide", "oncompleteparams", m_RightTargetIst [i], "oncompletetarget", gameObject));
			}
			Invoke ("ErrorJudge", 3.5f);
		} else if (m_RightTargetIst.Count < m_AllCloseDotIst.Count) {
			if (StateType == 0) {
				StartCoroutine (ErrorFlicker (m_RightTargetIst, "Enter", 0.25f));
			} else if (StateType == 1) {
				StartCoroutine (ErrorFlicker (m_RightTargetIst, "Target/AngleTarget", 0.25f));
			}
		}
	}

	/// <summary>
	/// Passes only when no extra pieces were chosen; extra side or angle pieces flicker via their
	/// "Enter" sprites before failing.
	/// </summary>
	void ErrorJudge ()
	{
		if (m_ErrorTargetIst.Count > 0) {
			StartCoroutine (ErrorFlicker (m_ErrorTargetIst, "Enter", 0.25f));
		} else {
			m_currentTestIsCorrect = true;
			InvokeFinish ();
		}
	}

	/// <summary>
	/// Waits 1.5 s, then shows error, change and error colours for FlickerTime each (2.25 s in all
	/// at 0.25), and always ends in ErrorDropOut.
	/// </summary>
	IEnumerator ErrorFlicker (List<GameObject> Ist, string Path, float FlickerTime)
	{
		yield return new WaitForSeconds (1.5f);
		for (int i = 0; i < Ist.Count; i++) {
			Ist [i].transform.Find (Path).GetComponent<SpriteRenderer> ().color = m_TargetErrorColor;
		}
		yield return new WaitForSeconds (FlickerTime);
		for (int i = 0; i < Ist.Count; i++) {
			Ist [i].transform.Find (Path).GetComponent<SpriteRenderer> ().color = m_TargetChangeColor;
		}
		yield return new WaitForSeconds (FlickerTime);
		for (int i = 0; i < Ist.Count; i++) {
			Ist [i].transform.Find (Path).GetComponent<SpriteRenderer> ().color = m_TargetErrorColor;
		}
		yield return new WaitForSeconds (FlickerTime);
		ErrorDropOut (m_CurrentType [m_currentTest]);
	}

	/// <summary>
	/// Two failure drops: too few pieces (including zero) drops the shape until its Target sprite
	/// rests on the ground and moves the pieces group by the same amount; too many drops the extra
	/// pieces onto the ground, and the last one to land calls InvokeFinish.
	/// </summary>
	void ErrorDropOut (int type)
	{
		m_currentTestIsCorrect = false;
		float ty = m_ELASGround.transform.position.y;
		if (m_RightTargetIst.Count < m_AllCloseDotIst.Count) { 
			// The beacon spot is the left edge of the shape at y = 0.
			m_ErrorGoalDot.transform.position = new Vector3 (m_ELASTargetObject.transform.Find ("Target").GetComponent<SpriteRenderer> ().bounds.min.x, 0, 0);
			ty = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find ("Target").GetComponent<SpriteRenderer> ().bounds.extents.y;
			iTween.MoveTo (m_ELASTargetObject, iTween.Hash ("y", ty, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack));
			// The group is at the origin while the shape sits at TargetGoalDot, so subtracting
			// that anchor's y moves the pieces by the same distance as the shape.
			iTween.MoveTo (m_SelectTargetGroup, iTween.Hash ("y", ty - m_TargetGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
		} else {
			if (type == 0) {
				m_ErrorGoalDot.transform.position = m_ErrorTargetIst [0].transform.position;
				ty = m_ELASGround.transform.position.y + m_ErrorTargetIst [0].transform.Find ("Enter").GetComponent<SpriteRenderer> ().bounds.extents.y;
				for (int i = 0; i < m_ErrorTargetIst.Count; i++) {
					if (i == 0) {
						if (i == m_ErrorTargetIst.Count - 1) {
							iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", ty, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
						} else {
							iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", ty, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
						}
					} else {
						if (i == m_ErrorTargetIst.Count - 1) {
							iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", ty, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
						} else {
							iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", ty, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
						}
					}
				}
			} else if (type == 1) {
				m_ErrorGoalDot.transform.position = m_ErrorTargetIst [0].transform.position;
				// Angle pieces use the full height of their Enter sprite as the drop offset, side
				// pieces use half.
				ty = m_ELASGround.transform.position.y + m_ErrorTargetIst [0].transform.Find ("Enter").GetComponent<SpriteRenderer> ().bounds.size.y;
				for (int i = 0; i < m_ErrorTargetIst.Count; i++) {
					if (i == 0) {
						if (i == m_ErrorTargetIst.Count - 1) {
							iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", ty, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
						} else {
							iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", ty, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
						}
					} else {
						if (i == m_ErrorTargetIst.Count - 1) {
							iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", ty, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
						} else {
							iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", ty, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
						}
					}
				}
			}
		}
	}

	void InvokeFinish ()
	{
		Invoke ("Finish", 0.5f);
	}

	/// <summary>
	/// Shows the player; a pass advances m_currentTest and reports progress, e.g. the third pass
	/// gives 3/7 ≈ 0.43, while a fail leaves m_currentTest unchanged and shows the beacon at the
	/// error spot.
	/// </summary>
	void Finish ()
	{
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float p = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (p);
		} else {
			UpdatePlayerOnSuccess ();
			p_beaconMiddle.SetActive (true);
			FailedEffect ();
			UpdateStatusBarOnFailure ();
		}
	}

	void FailedEffect() {
		p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
	}

	/// <summary>
	/// Destroying the groups also removes the pieces and shape buttons (and on level 2 the shape
	/// inside one); the lists must be cleared because InitSelectTarget and InitTargetButton only
	/// append.
	/// </summary>
	void ClearALLTarget() {
		if( m_ELASTargetObject != null ) {
			Destroy( m_ELASTargetObject);
		}
		if( m_SelectTargetGroup != null ) {
			Destroy( m_SelectTargetGroup);
		}
		if( m_TargetButtonGroup != null ) {
			Destroy( m_TargetButtonGroup);
		}
		if( m_ELASNumberPanel != null ) {
			Destroy( m_ELASNumberPanel);
		}
		if( m_ELASelectTargetPanel != null ) {
			Destroy( m_ELASelectTargetPanel);
		}
		if( m_TargetText != null ) {
			Destroy( m_TargetText);
		}
		m_SelectTargetIst.Clear ();
		m_AllTargetDotIst.Clear ();
		m_AllCloseDotIst.Clear ();
		m_RightTargetIst.Clear();
		m_ErrorTargetIst.Clear();
		m_TargetButtonIst.Clear ();
	}

	/// <summary>
	/// m_currentTest decides which pre-drawn test BuildSectionUI lays out next.
	/// </summary>
	protected override void NewTest ()
	{
		ClearALLTarget ();
		m_duringAnimation = false;
		m_IsSelectButtonClick = null;
		BuildSectionUI ();
	}
}
