// Initial Form Scripts
// Control the table
// Control the button all the way through
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
using System.Reflection;

/// <summary>
/// A counting-by-measurement exercise. Each test places a table whose two dotted lines sit as many
/// world units apart as the test's object count, and the player fits a row of identical objects
/// into that gap. Levels 0 and 2 drag the whole row. Levels 1 and 3 use a slider, and the row is
/// re-spaced every frame from the shared static m_distance. Level 4 first drags one parent object
/// against the left line, then rebuilds itself in slider mode with m_next set. A double-click
/// (OnGUI) or the tablet confirm button (iOSMouseActions) runs CompareTarget; Update then calls
/// CutOut, which starts a timed Invoke/iTween chain (LienIsEnd or Correct, Getchild, ProducePiece,
/// ErrorFlicker, MoveErrorTarget, InvokeFinish, Finish) that scores the test, and NewTest clears
/// everything and calls BuildSectionUI again.
/// </summary>
public class MCMeasureItWithObjectsManager : SectionManager {

	/// <summary>
	/// Layout modes for the two arrange methods: ArrangeTarget handles only the two OneRow values
	/// and CentreArrangeTarget only the two Centre values, so the MoreRow values reach the default
	/// case and move nothing.
	/// </summary>
	enum ArrangeType{
		OneRowRandomNumHorizontal,
		OneRowRandomNumVertical,
		CentreArrangeHorizontal,
		CentreArrangeVertical,
		MoreRowFixedNumHorizontal,
		MoreRowFixedNumVertical,
	}
	
	GameObject m_buttonName;			// my button name
	GameObject m_prompt;

	/// <summary>
	/// Level 3 and the second phase of level 4 always build this many objects, whatever the test's
	/// expected count, so the surplus has to be cut off by CutOut.
	/// </summary>
	int m_targetCound = 15;				// Number of targets generated in some levels
	/// <summary>
	/// Sizes every per-test array and is the denominator of the progress fraction in Finish, so
	/// with 7 tests each success adds 1/7 to the status bar.
	/// </summary>
	int m_maxTest = 7;					// The upper limit of test
	int m_maxResult = 10;				// Length of the line must not greater than this
	int m_buttonMax = 4;				// The upper limit of button
	/// <summary>
	/// Width of one object in world units, taken from the Piece prefab's Target sprite; it is the
	/// spacing unit for rows, the tolerance base for alignment checks and the counting step in
	/// CutOut.
	/// </summary>
	float m_targetBorderX;				// The border x of target.
	float m_targetBorderY;				// The border Y of target.
	/// <summary>
	/// Snapshot of a position or spacing taken when a test starts; Update compares against it to
	/// detect that the player has moved something before re-enabling the tablet confirm button.
	/// </summary>
	float m_fristInitialDistance;		// the initial distance of subsequent objects;
	/// <summary>
	/// Public static, so it is shared by every instance and can be read or written by other classes
	/// without a reference; InitInitial, InitTarger and LienIsEnd each overwrite it, and Update
	/// re-spaces the row with it every frame while m_IsRefreshTargetDistance is set.
	/// </summary>
	public static float m_distance = 0.0f;			// Distance between first and after target.
	/// <summary>
	/// Absolute horizontal error between the row's centre and the centre of the dotted gap,
	/// computed in CompareTarget and accepted when under 0.1.
	/// </summary>
	public float m_inPlaceDistance;     // The distance of target to dottedline after target movement

	/// <summary>
	/// Starts at 0 each test; CutOut increments it per counted object in slider levels, or it is
	/// parsed from a clicked answer button, and Finish compares it with the expected count.
	/// </summary>
	int m_selectedNum = 0;				// The number you select.
	int m_currentLevel = 0;				// Current level
	int m_currentTest = 0;				// No. current question
	/// <summary>
	/// Recomputed in Finish as expected count == m_selectedNum, and cleared by RedoCurrentTest.
	/// </summary>
	public bool m_currentTestIsCorrect = false;	// Answer the questions right now? Used to determine.

	/// <summary>
	/// Index into m_targetTypeIst used by InitTarger; in level 4 it keeps its previous value if no
	/// type name matches the parent's name.
	/// </summary>
	int m_instance;						// Some case, instance will be used
	int[] m_objects;					// Number of objects 
	int[] m_spirits;					// Soil type(p_body list type number)
	List<string>[] m_btnTexts;		// Text Information(The results of the preparation, three distractor)

	// For line
	int m_linePosCound = 5;				// Two variables that determine the coordinates of the line(If length ==2 will be wall the line from point to point, if length > 2 a circular line)
	VectorLine m_line;
	List<VectorLine> m_listLines = new List<VectorLine>();
	/// <summary>
	/// Exactly two points, reused by SetLine(obj, list) for every segment: the start point under
	/// obj and the end point at one list element.
	/// </summary>
	List<Vector2> m_linePos = new List<Vector2>() {Vector2.zero, Vector2.zero};		// List content disposable set the number
	int m_countDot = 0;

	// The following judge also have a connection to the guide value and counting
	bool m_IsLine = false;				// Lind exists?
	bool m_IsMDoubleClick = false;		// Judgment restriction method compareTarget repeatedly(Mouse and line of judgment)
	bool m_IsStartLine = true;			// Enable the line scene (if not up the selected button, will retake part) 
	bool m_addLine = false;				// First click of the number statistics,for generating a line
	bool m_IsRepeat = true;				// Forwarding and reverse direction judgment
	bool m_IsAdd = true;				// Number of statistics 
	bool m_IsRefreshTargetDistance = false;		// To the subsequent object updates according to p_target distance
	bool m_next = false;				// part of Level 4 is divided into two parts. Used for judgment
	bool IslowdotSuspendGoalDot = true;			// Define a downward vector direction
	/// <summary>
	/// While true, MouseActions returns at once and RedoCurrentTest does nothing; it is set when a
	/// confirmation is accepted or an answer button is clicked, and only NewTest clears it.
	/// </summary>
	bool m_duringAnimation = false;
	bool m_IsEnterRange = false;				// It identified within the vertical dotte enter? 
	/// <summary>
	/// Set once a confirmation is accepted; OnGUI ignores every double-click while it is true, so
	/// one test cannot be confirmed twice before NewTest resets it.
	/// </summary>
	bool m_IsAllowDoubleClick = false;			//In order to call the same way
	/// <summary>
	/// Tablet-only one-shot trigger armed in InitTarger; Update clears it the first frame
	/// m_distance differs from its snapshot and enables the confirm button.
	/// </summary>
	bool m_IsMoveDistance = false;
	/// <summary>
	/// Tablet-only one-shot trigger for the dragged group or parent; rearmed after a failed check
	/// so the confirm button only comes back after another drag.
	/// </summary>
	bool m_IsMoveTarget = false;

	// Initialize some dot
	GameObject m_dotMove;
	GameObject m_EndGoalDot;
	GameObject m_ErrorSuspendGoalDot;
	GameObject m_TextGoalDot;
	GameObject m_TargetGoalDot;
	GameObject m_SlitherGoalDot;
	GameObject m_TableGoalDot;
	GameObject m_ButtonGoalDot;
	GameObject m_PromptGoalDot;

	// Initialization Prefab
	GameObject m_GroundPrefab;
	GameObject m_TableTargetPrefab;
	GameObject m_promptPrefab;
	GameObject m_bg_FunctionGotPrefab;
	GameObject m_texturesPrefab;
	GameObject m_preTexturesPrefab;
	GameObject m_buttonPrefab;
	GameObject m_SlitherPrefab;
	GameObject m_BasketPrefab;
	GameObject m_PiecePrefab;
	GameObject m_BackGroundPrefab;

	// Initialization(Parent)
	GameObject m_BackGround;
	GameObject m_BackGroundTop;
	GameObject m_targetGroup;
	GameObject m_targetParent;
	GameObject m_produceGroup;
	GameObject m_btnGroup;
	GameObject m_PieceGroup;
	
	// Instantiation prefab
	GameObject m_Ground;
	GameObject m_TableTarget;
	GameObject m_dottedlineL;
	GameObject m_dottedlineR;
	GameObject m_Table;
	GameObject m_bg_FunctionGot;

	GameObject m_target;
	GameObject m_btnChlid;
	GameObject m_btnLogo;
	GameObject m_produceObj;
	GameObject m_Slither;
	GameObject m_Slither_Button;
	GameObject m_Basket;
	GameObject m_Piece;

	List<GameObject> m_targetIst = new List<GameObject>();							// Used to check the number
	List<GameObject> m_targetTypeIst = new List<GameObject>();						// From Hierarchy acquisition
	List<GameObject> m_targetParentTypeIst = new List<GameObject>();				// From Hierarchy acquisition
	List<GameObject> m_buttonIst = new List<GameObject>();							// From Hierarchy acquisition
	List<GameObject> m_produceObjIst = new List<GameObject>();						// Status bar, using the score
	List<GameObject> m_ErrorIst = new List<GameObject>();							// Data side box 
	List<GameObject> m_PieceIst = new List<GameObject>();							// Data side box

	// Color class
	Color32 m_LineColor = new Color32(60, 120, 210, 255);
	/// <summary>
	/// The "right" and "error" tints that ErrorFlicker alternates between on wrong pieces,
	/// finishing on the error tint.
	/// </summary>
	Color m_TargetPanelRightColor = new Color(1.0f, 1.0f, 0.313f, 1.0f);
	Color m_TargetPanelErrorColor = new Color(1.0f, 0.3685f, 0.3685f, 1.0f);

	/// <summary>
	/// Running stagger for MoveTargetCutList: it is reset to 0 and grows by 0.2 s per piece, so the
	/// pieces start moving one after another.
	/// </summary>
	float m_delayTime = 0.0f;

	/// <summary>
	/// The order is required: the prefabs must be loaded before InitAllfont and InitBackGround use
	/// them, and InitBackGround fills the type lists and creates the ground and anchor objects that
	/// InitGameVariables and BuildSectionUI read.
	/// </summary>
	void Start ()
	{
		BuildCommonUI();
		m_currentTest = 0;

		LoadAssetBundle ();
		InitAllfont();
		InitBackGround();

		InitGameVariables ();
		BuildSectionUI ();
	}

	void Update ()
	{
		// Nothing below runs while the base class has the section blocked.
		if (!p_blocked) {

			// Fires at most once per arming; the confirm button is shown only after the slider has
			// changed the spacing from its starting value.
			if (m_IsMoveDistance && m_distance != m_fristInitialDistance) {	// Guide distance is moving.
				if (ResourceManager.Instance.isTablet) {
					ChangeiOSConfirmButton(true);
				}
				m_IsMoveDistance = false;
			}

			if (m_IsMoveTarget) {
				// Levels 0 and 2 watch the group's x, and level 4 watches the parent's x, against
				// the x recorded when the object was created or last confirmed.
				if( m_currentLevel == 0 || m_currentLevel == 2 ){
					if (m_fristInitialDistance != m_targetGroup.transform.position.x) {	// Guide distance is moving.
						if (ResourceManager.Instance.isTablet) {
							ChangeiOSConfirmButton(true);
						}
						m_IsMoveTarget = false;
				}
				} else if ( m_currentLevel == 4 ){
				if (m_fristInitialDistance != m_targetParent.transform.position.x) {
					if (ResourceManager.Instance.isTablet) {
					ChangeiOSConfirmButton(true);
				}
					m_IsMoveTarget = false;
			}
			}
			}


			// To the rear object moving along with the front an object 
			if ( m_IsRefreshTargetDistance ) {
				ArrangeTarget ( m_targetIst, m_distance, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal );
			}

			// Mouse and line of determination(MouseClickDoubleCommon.cs
			if (m_IsMDoubleClick  && m_IsStartLine && m_IsEnterRange ) {
					// Stops further dragging of the group once the count is being evaluated.
					if( m_targetGroup.GetComponent< MeasurementConcepts_MouseClickTran>()){
						m_targetGroup.GetComponent< MeasurementConcepts_MouseClickTran>().enabled = false;
					}
					CutOut ();
					m_IsMDoubleClick = false;
			} else {
					m_IsMDoubleClick = false;
			}
			if(m_targetGroup != null){
				// Keeps the group on screen: its width in world units equals the object count, so
				// the centre is clamped between -8 and 8, narrowed by half the width and widened
				// by one. With 6 objects the range is -6 to 6.
				m_targetGroup.transform.position = new Vector3(Mathf.Clamp(m_targetGroup.transform.position.x, -8f + m_objects[m_currentTest] / 2f - 1f , 8f - m_objects[m_currentTest] / 2f + 1f), m_targetGroup.transform.position.y, 0f);
			}
		}
	}
	
	/// <summary>
	/// Loads every prefab by name from the bundle the base class supplies; any of them missing
	/// leaves its field null and the first later use throws.
	/// </summary>
	protected override void LoadAssetBundle ()
	{
		m_GroundPrefab = p_assetBundle.LoadAsset<GameObject> ("Ground");
		m_TableTargetPrefab = p_assetBundle.LoadAsset<GameObject> ("Table");
		m_promptPrefab = p_assetBundle.LoadAsset<GameObject> ("Prompt");
		m_bg_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject> ("Bg_FunctionGot");
		m_texturesPrefab = p_assetBundle.LoadAsset<GameObject> ("Textures");
		m_preTexturesPrefab = p_assetBundle.LoadAsset<GameObject> ("PreTextures");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject> ("ObjectsButton");
		m_SlitherPrefab = p_assetBundle.LoadAsset<GameObject> ("Slither");
		m_BasketPrefab = p_assetBundle.LoadAsset<GameObject> ("Basket");
		m_PiecePrefab = p_assetBundle.LoadAsset<GameObject> ("Piece");
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject> ("BG_01celiang");
	}

	/// <summary>
	/// Assigns the font and its material to the prefab assets themselves, so every button and
	/// prompt instantiated later inherits them without per-instance setup.
	/// </summary>
	void InitAllfont ()
	{
		// Button text
		m_buttonPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_buttonPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		// Prompt Text
		m_promptPrefab.transform.Find ("TextMesh").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_promptPrefab.transform.Find ("TextMesh").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// Reuses the scene's existing Background object and swaps its sprite. If the template has a
	/// "Top" child, an overlay at sorting order 90 is created and raised so that its top edge sits
	/// at y = 6; for example, a 2-unit-tall overlay gets local y = 6 - 1 = 5.
	/// </summary>
	void ChangeBackGround (GameObject BG)
	{
		m_BackGround = GameObject.Find ("Background");
		m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
		m_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;

		if (BG.transform.Find ("Top") != null) {
			m_BackGroundTop = new GameObject ("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer> ();
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sprite = BG.transform.Find ("Top").GetComponent<SpriteRenderer> ().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			m_BackGroundTop.transform.localPosition = new Vector3 (0f, 6f - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y , 0f);
			
		} else {
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}

	void InitBackGround ()
	{
		// The status bar's top edge is placed at y = 6 and, below, the ground's bottom edge at y =
		// -6, by offsetting each by half its rendered height.
		ChangeBackGround (m_BackGroundPrefab);

		float dotExtends = 6f;	// 状态条和地面的主要偏移
		// 状态条的摆放
		p_statusBar.transform.position = new Vector3 (0f, dotExtends - p_statusBar.GetComponent<Renderer>().bounds.extents.y , 0f);

		// The child order of these two templates defines the indices stored in m_spirits; level 4
		// maps a parent back to its object type by name in InitTarger.
		foreach (Transform item in m_preTexturesPrefab.transform) {
			m_targetParentTypeIst.Add (item.gameObject);
		}
		foreach (Transform item in m_texturesPrefab.transform) {
			m_targetTypeIst.Add (item.gameObject);
		}
		
		// 生成地面摆放的位置
		m_Ground = Instantiate (m_GroundPrefab);
		m_Ground.name = "Ground";
		m_Ground.transform.position = new Vector3 (0f, -dotExtends + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y , 0f);

		// 生成提示的位置
		m_bg_FunctionGot = Instantiate (m_bg_FunctionGotPrefab);
		// This anchor container stays for the whole section; ClearALLTarget never destroys it, so
		// its child anchors can be looked up once and reused.
		m_bg_FunctionGot.name = "FunctionGot";
		m_bg_FunctionGot.transform.position = Vector3.zero;

		// Flash Target prompt
		m_prompt = Instantiate (m_promptPrefab);
		// The prompt is created once and only shown, moved and faded afterwards.
		m_prompt.SetActive (false);

		// 生物的边界信息
		m_targetBorderX = m_PiecePrefab.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.size.x;
		m_targetBorderY = m_PiecePrefab.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.size.y;
	}

	/// <summary>
	/// The anchor children are looked up only when the current test is 0 and are cached after that,
	/// while their positions are reset on every call.
	/// </summary>
	void InitPritAndAllDot ()
	{
		// m_currentTest only grows on success, so the lookups happen before the first test is
		// passed.
		if (m_currentTest == 0) {
			m_TargetGoalDot = m_bg_FunctionGot.transform.Find("GoalDot").gameObject;
			m_TextGoalDot = m_bg_FunctionGot.transform.Find("TextGoalDot").gameObject;
			m_dotMove = m_bg_FunctionGot.transform.Find("MoveDot").gameObject;
			m_ErrorSuspendGoalDot = m_bg_FunctionGot.transform.Find("SuspendGoalDot").gameObject;
			m_EndGoalDot = m_bg_FunctionGot.transform.Find("EndGoalDot").gameObject;
			m_SlitherGoalDot = m_bg_FunctionGot.transform.Find("SlitherGoalDot").gameObject;
			m_TableGoalDot = m_bg_FunctionGot.transform.Find("TableGoalDot").gameObject;
			m_ButtonGoalDot = m_bg_FunctionGot.transform.Find("ButtonGoalDot").gameObject;
			m_PromptGoalDot = m_bg_FunctionGot.transform.Find("PromptGoalDot").gameObject;
		}
		m_TargetGoalDot.transform.localPosition = new Vector3 (0f, - 1.8f, 0f);
		m_EndGoalDot.transform.position = new Vector3 (0f, - 1.8f, 0f);
		// Because the container sits at the origin, the text anchor ends up at y = -1.8 + 2 = 0.2,
		// two units above the object anchor.
		m_TextGoalDot.transform.localPosition = new Vector3 (0f, m_TargetGoalDot.transform.position.y + 2f, 0f);
		
		m_ErrorSuspendGoalDot.transform.localPosition = new Vector3 (0.0f, - 1.3f, 0f);
		m_SlitherGoalDot.transform.localPosition = new Vector3 (0f, - 4.8f, 0f);
		m_TableGoalDot.transform.localPosition = new Vector3 (0f, - 4.3f, 0f);
		m_ButtonGoalDot.transform.localPosition = new Vector3 (-6f, 3.5f, 0f);
		m_PromptGoalDot.transform.localPosition = new Vector3 (0f, 1.5f, 0f);
	}
	
	/// <summary>
	/// Draws every test's object count and object type up front. With 7 tests, 7 / 2 = 3 in integer
	/// division: test 0 has 2 objects, tests 1–2 draw Random.Range(3, 5), giving 3 or 4 (the int
	/// upper bound is exclusive), and tests 3–6 draw Random.Range(5, 10), giving 5 to 9.
	/// </summary>
	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		// 因为随机性分为两部分（必须定死0~4之间，因为有一种是第一次穿透上下线）
		m_objects = new int[m_maxTest];
		m_spirits = new int[m_maxTest];
		m_btnTexts = new List<string> [m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			// The upper bound is 5 for the first half of the tests and 10 for the rest.
			int m_Result = i < m_maxTest / 2 ? m_maxResult - 5 : m_maxResult;
			m_spirits [i] = Random.Range (0, m_targetTypeIst.Count);
			if (i == 0) {
				m_objects [i] = 2;
			} else if (i < m_maxTest / 2) {
				m_objects [i] = Random.Range (3, m_Result);
			} else if( i >= m_maxTest / 2){
				m_objects [i] = Random.Range (5, m_Result);
			}
		}
	}

	/// <summary>
	/// Levels 0 and 2 check the row's centre against the centre of the gap, which is the right
	/// line's x minus half the count, because the row is count units wide. Inside 0.1 it snaps into
	/// place and sets the flags that let Update run CutOut; otherwise it flashes the lines and the
	/// prompt. Levels 1, 3 and level 4's second phase accept at once, leaving the counting to
	/// CutOut; level 4's first phase is handled by the input handlers.
	/// </summary>
	void CompareTarget ()		// 判断是否下一题
	{
		if ( m_currentLevel == 0 || m_currentLevel == 2) {
			m_inPlaceDistance = Mathf.Abs ( m_targetGroup.transform.position.x - ( m_dottedlineR.transform.position.x - m_objects[m_currentTest] / 2f));
			// Dragging is switched off during both the snap and the failure flash; Hide switches
			// it back on after a failure.
			m_targetGroup.GetComponent<BoxCollider2D>().enabled = false;
				if (m_inPlaceDistance < 0.1f) {
					iTween.MoveTo( m_targetGroup, iTween.Hash ("x", m_dottedlineR.transform.position.x - m_objects[m_currentTest] / 2f, "time", 0.1f)); 
					m_prompt.SetActive (false);
					m_IsEnterRange = true;
					m_IsAllowDoubleClick = true;
					m_duringAnimation = true;
				} else {
					m_IsEnterRange = false;
					m_prompt.SetActive (true);
					m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color( 0f/255f , 102f/255f , 255f/255f , 1.0f );
					m_dottedlineR.GetComponent<SpriteRenderer>().color = new Color( 0f/255f , 102f/255f , 255f/255f , 1.0f );
					// Failure chain: the prompt fades to alpha 0 after 0.5 s, ResetPrompt fades it
					// back in and restores black lines, then Hide re-enables dragging.
					iTween.ColorTo (m_prompt, iTween.Hash ("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "ResetPrompt", "oncompletetarget", gameObject)); 
					m_IsMoveTarget = true;
				}
			// The confirm button is hidden after every check, so each retry needs new movement to
			// bring it back.
			ChangeiOSConfirmButton(false);
		} else if( m_currentLevel == 1 || m_currentLevel == 3 ){

			// 关闭滑动
			if (m_Slither != null) {
				m_Slither_Button.GetComponent<BoxCollider2D> ().enabled = false;
			}
			m_IsEnterRange = true;
			m_duringAnimation = true;
			m_IsAllowDoubleClick = true;
			m_prompt.SetActive(false);
			ChangeiOSConfirmButton(false);

		} else if( m_currentLevel == 4 && m_next ){
				// 解除滑动
				if (m_Slither != null) {
					m_Slither_Button.GetComponent<BoxCollider2D> ().enabled = false;
				}
				m_IsEnterRange = true;
				m_duringAnimation = true;
				m_IsAllowDoubleClick = true;
				m_prompt.SetActive(false);
				ChangeiOSConfirmButton(false);
		}
	}

	/// <summary>
	/// The second half of the failure flash: restores black lines, then fades the prompt back in
	/// and calls Hide when that finishes.
	/// </summary>
	void ResetPrompt ()
	{
		m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color( 0f/255f , 0f/255f , 0f/255f , 1.0f );
		m_dottedlineR.GetComponent<SpriteRenderer>().color = new Color( 0f/255f , 0f/255f , 0f/255f , 1.0f );
		iTween.ColorTo ( m_prompt , iTween.Hash ( "a" , 1 , "time" , 0.5f , "delay" , 0.5f , "oncomplete" , "Hide" , "oncompletetarget" , gameObject ));
	}

	/// <summary>
	/// Re-enables dragging for whichever object the level uses, then hides the prompt.
	/// </summary>
	void Hide ()
	{
		if( m_currentLevel == 4 ){
			m_targetParent.GetComponent<BoxCollider2D>().enabled = true;	
		} else if( m_currentLevel == 0 || m_currentLevel == 2 ){
			m_targetGroup.GetComponent<BoxCollider2D>().enabled = true;	
		}

		m_prompt.SetActive ( false ); 
	}

	void Prompt (bool IsShow, Vector3 Pos, string Str) 
	{
		m_prompt.SetActive (IsShow);
		m_prompt.transform.position = Pos;
		m_prompt.transform.Find ("TextMesh").GetComponent<TextMesh> ().text = Str;
	}

	/// <summary>
	/// Called at start, by NewTest, and 0.1 s after level 4's first phase succeeds. The player is
	/// hidden at x = -8 with its feet on the ground, y = ground y plus half the player's height.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		p_player.GetComponent<Rigidbody2D> ().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D> ().size = new Vector2 (1, 2.85f);
		p_player.SetActive (false);
		p_player.transform.position = new Vector3 (-8f, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y , 0f);

		// Initial variable
		InitInitial ();
	}

	// ---------------------- Initial related
	void InitInitial ()
	{
		// Half-width of the range used for the level-4 parent's random start position.
		float dotExtends = 7f;
		InitPritAndAllDot ();

		// Levels 0 and 2: the spacing equals one object width so the objects touch, which makes
		// the group exactly count × width wide.
		if ( m_currentLevel == 0 || m_currentLevel == 2) {
			// Introduction
			InitTable ();
			OpeningPrompt ();
			m_distance = m_targetBorderX;
			m_targetGroup = new GameObject("TargetGroup");
			// The drag collider is as wide as the object count in world units and as tall as the
			// sprite, and the offset below raises it by half that height.
			m_targetGroup.AddComponent<BoxCollider2D>().size = new Vector2 (m_objects[m_currentTest], m_targetTypeIst[m_spirits[m_currentTest]].GetComponent<Renderer>().bounds.size.y );
			m_targetGroup.GetComponent< BoxCollider2D > ().offset = new Vector2 (0f, m_targetTypeIst[m_spirits[m_currentTest]].GetComponent<Renderer>().bounds.extents.y);
			m_targetGroup.GetComponent< BoxCollider2D > ().isTrigger = true;

			// MouseClickTran.cs
			if (ResourceManager.Instance.loadFromAssembly)
			{
				string unitName = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
				TextAsset cst = p_assetBundle.LoadAsset<TextAsset> (unitName);
				Assembly assembly = Assembly.Load (cst.bytes);
				m_targetGroup.AddComponent (assembly.GetType ("MeasurementConcepts_MouseClickTran"));
			}
			else
			{
				m_targetGroup.AddComponent (System.Type.GetType ("MeasurementConcepts_MouseClickTran"));
			}
			m_targetGroup.GetComponent<MeasurementConcepts_MouseClickTran> ().yLock = false;

			InitTarget();
			// Recorded after InitTarget has placed the group at its random x, so Update can tell
			// when the player moves it.
			m_fristInitialDistance = m_targetGroup.transform.position.x;		// Used to determine whether the movement
			InitSlide (false);
			if (ResourceManager.Instance.isTablet) {
				m_IsMoveTarget = true;
			}

		} else if( m_currentLevel == 1 || m_currentLevel == 3){
				// Levels 1 and 3: level 1 builds exactly the test's count, and level 3 always
				// builds 15, so the surplus beyond the gap must be trimmed.
				InitTable ();		// Decide when to hand or not.

				OpeningPrompt ();
				if ( m_currentLevel == 1) {
					InitTarger ( m_TargetGoalDot.transform.position.y , m_objects[m_currentTest] );
				} else {
					InitTarger ( m_TargetGoalDot.transform.position.y , m_targetCound);
				}
				InitSlide (true);
		} else if( m_currentLevel == 4){
				// Level 4 runs twice per test: first with m_next false (table, hidden slider,
				// draggable parent), then, after a correct alignment, with m_next true (a visible
				// slider and a 15-object row built at the parent's height).
				if ( !m_next ) {
					Debug.Log("ssssssss");
					InitTable ();
					InitSlide(false);						// Due to the impersonation of creation, so the display ensure proper placement

					OpeningPrompt();
					
					// Determine a targetparent is used to move
					m_targetParent = Instantiate ( m_targetParentTypeIst[m_spirits[m_currentTest]] );
					// The random x uses integer division of the count, so with 5 objects the range
					// is -7 + 2 to 7 - 2, that is -5 to 5.
					m_targetParent.transform.position = new Vector3 ( Random.Range(-dotExtends + m_objects[m_currentTest] / 2, dotExtends - m_objects[m_currentTest] / 2 ), m_TargetGoalDot.transform.position.y , 0f);		// 本体属于一个父类
					m_fristInitialDistance = m_targetParent.transform.position.x;		// Used to determine whether the movement
					m_targetParent.AddComponent< BoxCollider2D>();

					// MouseClickTran.cs
					if (ResourceManager.Instance.loadFromAssembly)
					{
						string unitName = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
						TextAsset cst = p_assetBundle.LoadAsset<TextAsset> (unitName);
						Assembly assembly = Assembly.Load (cst.bytes);
						m_targetParent.AddComponent (assembly.GetType ("MeasurementConcepts_MouseClickTran"));
					}
					else
					{
						m_targetParent.AddComponent (System.Type.GetType ("MeasurementConcepts_MouseClickTran"));
					}
					m_targetParent.GetComponent<MeasurementConcepts_MouseClickTran> ().yLock = false;

					if (ResourceManager.Instance.isTablet) {
						m_IsMoveTarget = true;
					}
			
			} else if ( m_next ){
				Debug.Log ("ddddddddddd");
					// A new slider is created here because the first phase's slider was destroyed
					// when the alignment succeeded.
					InitSlide (true);

					OpeningPrompt();
					SliderReset ();

					// The parent is inactive but not destroyed, so its y can still be read to
					// place the row.
					InitTarger ( m_targetParent.transform.position.y , m_targetCound);
			}
		}
	}

	/// <summary>
	/// Instructions appear only on the first test, and in level 4 only during its first phase; each
	/// level has a tablet text and a desktop text that differ in how to confirm. The last branch
	/// covers any level number not matched above.
	/// </summary>
	void OpeningPrompt () 
	{
		if ( m_currentLevel == 0 || m_currentLevel == 2) {

			if (m_currentTest == 0) {
				if (ResourceManager.Instance.isTablet) {
					Prompt (true, m_PromptGoalDot.transform.position, "点击物体左右滑动至桌子上测量虚线内区域，点击确认按键!");	
				} else {
					Prompt (true, m_PromptGoalDot.transform.position, "点击物体左右滑动至桌子上测量虚线内区域，双击确定!");	
				}
			}
		} else if (m_currentLevel == 1 || m_currentLevel == 3) {
			if (m_currentTest == 0) {
				if (ResourceManager.Instance.isTablet) {
					Prompt (true, m_PromptGoalDot.transform.position, "点击滑动条左右滑动至桌子上测量虚线内区域，点击确认按键!");	
				} else {
					Prompt (true, m_PromptGoalDot.transform.position, "点击滑动条左右滑动至桌子上测量虚线内区域，双击确定!");	
				}
			}
		} else if (m_currentLevel == 4) {
			if ( !m_next && m_currentTest == 0 ) {
				if (ResourceManager.Instance.isTablet) {
					Prompt (true, m_PromptGoalDot.transform.position, "点击物体拖动到屏幕左侧位子对齐，点击确认按键");
				} else {
					Prompt (true, m_PromptGoalDot.transform.position, "点击物体拖动到屏幕左侧位子对齐，双击确定");
				}
			} 
		} else if (m_currentTest == 0) {
			if (ResourceManager.Instance.isTablet) {
				Prompt (true, m_PromptGoalDot.transform.position, "点击滑动条左右滑动至桌子上测量虚线内区域，点击确认按键!");	
			} else {
				Prompt (true, m_PromptGoalDot.transform.position, "点击滑动条左右滑动至桌子上测量虚线内区域，双击确定!");	
			}
		}
	}

	/// <summary>
	/// Builds the measuring table: the right dotted line sits 5 local units right of the table and
	/// 3.5 up, and the left line sits exactly count units to its left in world x, so the gap always
	/// equals the expected count.
	/// </summary>
	void InitTable ()
	{
		m_TableTarget = Instantiate ( m_TableTargetPrefab );
		m_TableTarget.name = "TableTarget";
		// The table's x grows with the count, which moves the gap right for larger tests.
		m_TableTarget.transform.position = new Vector3 ( - 13 + m_objects[m_currentTest] , m_TableGoalDot.transform.position.y, 0f);

		m_dottedlineR = m_TableTarget.transform.Find ("dottedlineR").gameObject;
		m_dottedlineL = m_TableTarget.transform.Find ("dottedlineL").gameObject;
		m_Table = m_TableTarget.transform.Find ("Table").gameObject;
		m_dottedlineR.transform.localPosition = new Vector3 ( 5f, 3.5f , 0f);
		m_dottedlineL.transform.position = new Vector3 ( m_dottedlineR.transform.position.x - m_objects[m_currentTest] , m_dottedlineR.transform.position.y, 0f);
		// MoveDot is parked under the right line at y = -1.8.
		m_dotMove.transform.localPosition = new Vector3 ( m_dottedlineR.transform.position.x, - 1.8f, 0f);

		// Determine when to generate the basket
		InitBasket ();

		if (m_dottedlineL != null) {
			m_dottedlineL.SetActive(true);
		}
		if (m_dottedlineR != null) {
			m_dottedlineR.SetActive(true);
		}
	}

	/// <summary>
	/// Builds a row of TargetNum copies at height yAxis, all starting at local x -7.5 and then
	/// chained apart by the random spacing. Levels 1 and 3 use the test's drawn type; level 4
	/// derives the type from the parent's name instead.
	/// </summary>
	void InitTarger ( float yAxis , int TargetNum)
	{
		m_targetGroup = new GameObject ("TargetGroup");
		m_targetGroup.transform.position = new Vector3 ( 0, yAxis , 0);
		if ( m_currentLevel == 1 || m_currentLevel == 3 ) {
			m_instance = m_spirits[m_currentTest];
		} else if( m_currentLevel == 4 ){
			// Takes the text after the first '_', with length IndexOf('(') - 2; the arithmetic
			// matches when exactly one character precedes the '_'. For example "P_Fish(Clone)"
			// gives start 2, length 6 - 2 = 4, and the result "Fish".
			string strParentName = m_targetParent.name.Substring(m_targetParent.name.IndexOf("_") + 1 , m_targetParent.name.IndexOf("(") - 2 );
			for(int j = 0; j < m_targetTypeIst.Count ; j++){
				if( m_targetTypeIst[j].name.Equals( strParentName ) ){
					m_instance = j;
				}
			}
		}

		for (int i = 0; i < TargetNum; i++) {
			m_target = Instantiate ( m_targetTypeIst[m_instance] );
			m_target.transform.parent = m_targetGroup.transform;
			m_target.transform.localPosition = new Vector3 ( -7.5f , 0f , 0f);
			m_targetIst.Add (m_target);
		}

		// The slider phase starts with a random spacing from 0 to 5, and the snapshot below lets
		// Update detect the first slider move.
		m_distance = Random.Range ( 0f, 5f );
		m_fristInitialDistance = m_distance;		// Used to determine whether the movement
		ArrangeTarget ( m_targetIst, m_distance, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal );	
		// From now on Update re-chains the row every frame, so any change to m_distance moves it
		// live.
		m_IsRefreshTargetDistance = true;
		if (ResourceManager.Instance.isTablet) {
			m_IsMoveDistance = true;
		}
	}

	/// <summary>
	/// Builds the draggable row for levels 0 and 2. The first object sits at local x -n/2·w + w/2,
	/// so that with spacing w the row is centred on the group; for example n = 4 and w = 1 give
	/// -1.5, -0.5, 0.5 and 1.5. The group is then placed at a random x in [-7 + n/2, 7 - n/2].
	/// </summary>
	void InitTarget ()
	{
		// Generated generated Target
		for (int i = 0; i < m_objects[m_currentTest]; i++) 
		{
			m_target = Instantiate ( m_targetTypeIst[m_spirits[m_currentTest]] );
			m_target.transform.parent = m_targetGroup.transform;
			if (i == 0) {
			m_target.transform.localPosition = new Vector3 ( -m_objects[m_currentTest] / 2f * m_targetBorderX + m_targetBorderX / 2f , 0f ,0f );	
			} else {
				m_target.transform.localPosition = Vector3.zero;	
			}
			m_targetIst.Add (m_target);
		}
		ArrangeTarget ( m_targetIst, m_distance, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal );
		m_targetGroup.transform.position = new Vector3 ( Random.Range ( -7f + m_objects[m_currentTest] / 2f, 7f - m_objects[m_currentTest] / 2f ), m_TargetGoalDot.transform.position.y, 0f);
	}

	/// <summary>
	/// Four answer buttons, each showing a 0.8-scale copy of the test's object as a logo and its
	/// answer text, laid out 4 units apart starting from local x -6. It relies on m_btnGroup and
	/// this test's m_btnTexts entry having been filled beforehand.
	/// </summary>
	void InitButton ()
	{
		for (int i = 0; i < m_buttonMax; i++) 
		{
			m_btnChlid = Instantiate ( m_buttonPrefab );
			m_btnChlid.transform.parent = m_btnGroup.transform;
			m_btnChlid.AddComponent<OnMouseAction>();
			if (i == 0) {
				m_btnChlid.transform.localPosition = new Vector3 ( -6f , 0f , 0f );
			} else {
				m_btnChlid.transform.localPosition = Vector3.zero;	
			}
			
			// 给每个button加两个物体
			m_btnLogo = Instantiate (m_targetTypeIst[m_spirits[m_currentTest]] );
			m_btnLogo.transform.parent = m_btnChlid.transform.Find("Logo");
			m_btnLogo.transform.localPosition = Vector3.zero;
			m_btnLogo.transform.localScale = new Vector3 ( 0.8f , 0.8f , 0.8f );
			
			m_btnChlid.transform.Find("Text").GetComponent<TextMesh> ().text = m_btnTexts[m_currentTest][i];
			
			m_buttonIst.Add (m_btnChlid);
		}
		ArrangeTarget ( m_buttonIst, 4f, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal );
	}

	/// <summary>
	/// A slider is always created and centred. With IsSlide true its knob gets both mouse
	/// components, which start disabled; pressing the knob enables them and releasing it disables
	/// them again and recentres the knob. With false, the knob is hidden after the reset.
	/// </summary>
	void InitSlide (bool IsSlide)
	{
		m_Slither = Instantiate ( m_SlitherPrefab );
		m_Slither.name = "Slither";
		m_Slither.transform.position = m_SlitherGoalDot.transform.position;

		m_Slither_Button = m_Slither.transform.Find ("Button").gameObject;
		m_Slither_Button.AddComponent<OnMouseAction> ();

		SliderReset ();

		if (IsSlide) {
			m_Slither_Button.SetActive (true);

			if (ResourceManager.Instance.loadFromAssembly)
			{
				string unitName = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
				TextAsset cst = p_assetBundle.LoadAsset<TextAsset> (unitName);
				Assembly assembly = Assembly.Load (cst.bytes);
				m_Slither_Button.AddComponent (assembly.GetType ("MeasurementConcepts_MouseTranslation"));
				string unitname2 = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
				TextAsset cst2 = p_assetBundle.LoadAsset<TextAsset> (unitname2);
				Assembly assembly2 = Assembly.Load (cst2.bytes);
				m_Slither_Button.AddComponent (assembly2.GetType ("MeasurementConcepts_MouseClickTran"));
			} else {
				m_Slither_Button.AddComponent(System.Type.GetType("MeasurementConcepts_MouseTranslation"));
				m_Slither_Button.AddComponent(System.Type.GetType("MeasurementConcepts_MouseClickTran"));
			}
			
			// The components stay inactive until MouseActions or iOSMouseActions sees a press on
			// the knob.
			m_Slither_Button.GetComponent<MeasurementConcepts_MouseTranslation>().enabled = false;
			m_Slither_Button.GetComponent<MeasurementConcepts_MouseClickTran>().enabled = false;
			m_Slither_Button.GetComponent<MeasurementConcepts_MouseClickTran>().yLock = false;

		} else {
			m_Slither_Button.SetActive (false);
		}
	}

	/// <summary>
	/// Recentres the knob at world x 0 and makes it visible; callers that want it hidden have to
	/// deactivate it afterwards.
	/// </summary>
	void SliderReset()
	{
		m_Slither_Button.SetActive (true);
		m_Slither_Button.transform.position = new Vector3 ( 0f , m_Slither_Button.transform.position.y, 0f);
	}

	/// <summary>
	/// The basket sits on the object anchor and is destroyed with the other per-test objects in
	/// ClearALLTarget.
	/// </summary>
	void InitBasket ()
	{
		m_Basket = Instantiate ( m_BasketPrefab );
		m_Basket.name = "Basket";
		m_Basket.transform.position = m_TargetGoalDot.transform.position;
	}

	/// <summary>
	/// Builds Num pieces labelled 1 to Num, chained left to right one object width apart from x =
	/// -7.5; ProducePiece then takes the wrong ones out of this list by index.
	/// </summary>
	void InitPiece (int Num)
	{
		m_PieceGroup = new GameObject ("PieceGroup");
		m_PieceGroup.transform.position = Vector3.zero;

		for (int i = 0; i < Num; i++) 
		{
			m_Piece = Instantiate ( m_PiecePrefab );
			m_Piece.name = "Piece";
			m_Piece.transform.parent = m_PieceGroup.transform;
			m_Piece.transform.localPosition = new Vector3 ( -7.5f, m_TargetGoalDot.transform.position.y , 0f );
			m_Piece.transform.Find("Text").GetComponent<TextMesh>().text = (i+1).ToString ();
			m_PieceIst.Add ( m_Piece );
		}
		ArrangeTarget ( m_PieceIst, m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal );
	}

	// Sorting objects 
	void ArrangeTarget ( List<GameObject> Ist , float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType) 
	{
		if (Ist.Count > 0) {
			
			switch (arrangeType) {

			case ArrangeType.OneRowRandomNumHorizontal:

				for (int i = 1; i < Ist.Count; i++) {

					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 ( 1f , 0 , 0);
				}

				break;

			case ArrangeType.OneRowRandomNumVertical:

				for (int i = 1; i < Ist.Count; i++) {

					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceY * new Vector3 ( 0 , 1f , 0);
				}
				
				break;
				
			default:
				break;
			}
		} else {
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	/// <summary>
	/// Spreads the items outward from where they are, symmetrically, either tweened or immediately.
	/// For an even count the two middle items move half a spacing apart and each next outer item a
	/// further full spacing; for 4 items at spacing 1 the offsets are -1.5, -0.5, +0.5 and +1.5.
	/// For an odd count the middle item stays and its neighbours move ±1, ±2 spacings.
	/// </summary>
	void CentreArrangeTarget ( List<GameObject> Ist , float Objdistance, bool IsTween, float ExecuteTime, ArrangeType arrangeType)
	{
		if (Ist.Count > 0) {	
			
			switch (arrangeType) {
				
			case ArrangeType.CentreArrangeHorizontal:
				// If only one or do not action
				if ( Ist.Count == 1 ) {
					// A single item has nothing to spread around.
					return;
				}

				if (Ist.Count % 2 == 0) {
								float distance = Objdistance / 2f;
								for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
										if (i == Ist.Count / 2 - 1) {
												if (IsTween) {
														iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("x", Ist [Ist.Count / 2 - 1].transform.position.x - distance, "time", ExecuteTime, "easeType", iTween.EaseType.easeInOutQuad));
												} else {
														Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x - distance, Ist [Ist.Count / 2 - 1].transform.position.y, Ist [Ist.Count / 2 - 1].transform.position.z);	
												}
												distance += Objdistance;
										} else {
												if (IsTween) {
														iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x - distance, "easeType", iTween.EaseType.easeInOutQuad, "time", ExecuteTime));
												} else {
														Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - distance, Ist [i].transform.position.y, Ist [i].transform.position.z);
												}
												distance += Objdistance;
										}
								}
								float distance2 = Objdistance / 2f;
								for (int i = Ist.Count / 2; i < Ist.Count; i++) {
										if (i == Ist.Count / 2) {
												if (IsTween) {
														iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("x", Ist [Ist.Count / 2].transform.position.x + distance2, "easeType", iTween.EaseType.easeInOutQuad, "time", ExecuteTime));
												} else {
														Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x + distance2, Ist [Ist.Count / 2].transform.position.y, Ist [Ist.Count / 2].transform.position.z);	
												}
												distance2 += Objdistance;
										} else {
												if (IsTween) {
														iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x + distance2, "easeType", iTween.EaseType.easeInOutQuad, "time", ExecuteTime));
												} else {
														Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + distance2, Ist [i].transform.position.y, Ist [i].transform.position.z);
												}
												distance2 += Objdistance;
										}
								}
						} else {
								float distance = Objdistance;
								for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
										if (IsTween) {
												iTween.MoveTo (Ist [i], iTween.Hash ("x", transform.position.x - distance, "easeType", iTween.EaseType.easeInOutQuad, "time", ExecuteTime));
										} else {
												Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - distance, Ist [i].transform.position.y, Ist [i].transform.position.z);
										}
										distance += Objdistance;
								}
								float distance2 = Objdistance;
								for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++) {
										if (IsTween) {
												iTween.MoveTo (Ist [i], iTween.Hash ("x", transform.position.x + distance2, "easeType", iTween.EaseType.easeInOutQuad, "time", ExecuteTime));
										} else {
												Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + distance2, Ist [i].transform.position.y, Ist [i].transform.position.z);
										}
										distance2 += Objdistance;
								}
						}
								break;
			
				case ArrangeType.CentreArrangeVertical:
					// If only one or do not action
					if ( Ist.Count == 1 ) {
						return;
					}
					
					if (Ist.Count % 2 == 0) {
						float distance = Objdistance / 2f;
						
						for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
							
							if (i == Ist.Count / 2 - 1) {
								
								if (IsTween) {
									iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("y", Ist [Ist.Count / 2 - 1].transform.position.y - distance, "time", ExecuteTime, "easeType", iTween.EaseType.easeInOutQuad));
								} else {
									Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x, Ist [Ist.Count / 2 - 1].transform.position.y - distance, Ist [Ist.Count / 2 - 1].transform.position.z);	
								}
								distance += Objdistance;
							} else {
								if (IsTween) {
									iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y - distance, "easeType", iTween.EaseType.easeInOutQuad, "time", ExecuteTime));
								} else {
									Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - distance, Ist [i].transform.position.z);
								}
								distance += Objdistance;
							}
						}
						
						float distance2 = Objdistance / 2f;
						
						for (int i = Ist.Count / 2; i < Ist.Count; i++) {
							if (i == Ist.Count / 2) {
								
								if (IsTween) {
									iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("y", Ist [Ist.Count / 2].transform.position.y + distance2, "easeType", iTween.EaseType.easeInOutQuad, "time", ExecuteTime));
								} else {
									Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x, Ist [Ist.Count / 2].transform.position.y + distance2, Ist [Ist.Count / 2].transform.position.z);	
								}
								distance2 += Objdistance;
							} else {
								if (IsTween) {
									iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y + distance2, "easeType", iTween.EaseType.easeInOutQuad, "time", ExecuteTime));
								} else {
									Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + distance2, Ist [i].transform.position.z);
								}
								distance2 += Objdistance;
							}
						}
					} else {
						
						float distance = Objdistance;
						
						for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("y", transform.position.y - distance, "easeType", iTween.EaseType.easeInOutQuad, "time", ExecuteTime));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - distance, Ist [i].transform.position.z);
							}
							distance += Objdistance;
						}
						
						float distance2 = Objdistance;
						
						for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++) {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("y", transform.position.y + distance2, "easeType", iTween.EaseType.easeInOutQuad, "time", ExecuteTime));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + distance2, Ist [i].transform.position.z);
							}
							distance2 += Objdistance;
						}
					}
					break;



						
				default:
						break;
				}
				} else {
						Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
				}
	}

	/// <summary>
	/// Creates an empty yellow continuous line on this transform and sets m_IsStartLine to false,
	/// which stops Update from calling CutOut until NewTest sets it back.
	/// </summary>
	void SetLine ()		// Can't pass two parameters, so a function override. 
	{
		m_IsStartLine = false;
		m_line = new VectorLine ("line" , new List<Vector2> (), p_defaultMaterial , 0.05f, LineType.Continuous, Joins.Fill);
		m_line.color = Color.yellow;
		m_line.drawTransform = transform;
		m_addLine = false;
	}

	/// <summary>
	/// Redraws a fan of separate blue segments, each going from 0.3 below obj to one list element.
	/// The shared canvas is then switched to world space at sorting order 6 so the lines sort among
	/// the sprites.
	/// </summary>
	void SetLine ( GameObject obj , List< GameObject> objList) 		// Every time the goalDot for Piece 
	{
		// The old segments are cleared first, so repeated calls do not pile up lines.
		ClearLine();
		for (int i = 0; i < objList.Count; i++) {
			m_linePos[0] = new Vector2(obj.transform.position.x, obj.transform.position.y - 0.3f);
			m_linePos[1] = new Vector2(objList[i].transform.position.x, objList[i].transform.position.y); 
			m_line = new VectorLine ("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete,  Joins.Weld);        
			m_line.drawTransform = transform;
			m_line.color = new Color32(60,120,210,255);
			m_line.Draw();
			m_listLines.Add(m_line);
		}

		if (GameObject.Find ("VectorCanvas")) {
			GameObject vectorCanvas = GameObject.Find ("VectorCanvas");
			vectorCanvas.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			vectorCanvas.GetComponent<Canvas> ().sortingLayerName = "Default";
			vectorCanvas.GetComponent<Canvas> ().sortingOrder = 6;
		}
	}
	
	void ClearLine () 
	{
		for (int i = 0; i < m_listLines.Count; i++) {
			VectorLine.Destroy(m_listLines);
		}
		m_listLines.Clear ();
	}

	// Press the start Function Enter tATARGET (set up two vertical Line)--------> start Line Draw ----> if set up interruption tATARGET, and re-join-----------Swipe cutting
	void CutOut ()
	{
		if ( m_currentLevel == 0 || m_currentLevel == 2 ) {
			m_selectedNum = m_objects[m_currentTest];
		} else if ( m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4 ) {
			for (int i = 0; i < m_targetIst.Count; i++) {
				float distanceX = Mathf.Abs (m_targetIst [i].transform.position.x - m_dottedlineL.transform.position.x);
				if (distanceX <= (m_targetBorderX - 0.01f) * m_objects[m_currentTest]) {
					m_selectedNum++;
				}
			}
			
			// Destroy for t pass to dotted the object
			for (int i = m_targetIst.Count, j = m_selectedNum; j < i; j++) {
				Destroy (m_targetIst [m_selectedNum].gameObject);
				if (m_targetIst[m_selectedNum] != null) {
					m_targetIst.RemoveAt (m_selectedNum);
				}
			}

		}

		// Scoring continues 0.5 s later; LienIsEnd resets the spacing to one object width and
		// calls Getchild 0.5 s after that.
		Invoke ("LienIsEnd", 0.5f);
	}

	void LienIsEnd ()
	{
		Invoke ( "Getchild" , 0.5f );
		m_distance = m_targetBorderX;
	}

	/// <summary>
	/// Ignored while a result is animating, so the redo button cannot tear down objects that tweens
	/// are still moving.
	/// </summary>
	void RedoCurrentTest ()
	{
		if (!m_duringAnimation) {
			m_currentTestIsCorrect = false;
			ChangeiOSConfirmButton(false);
			NewTest ();
		}
	}

	/// <summary>
	/// Tablet input. Pressing confirm runs the level's check. Pressing the slider knob scales it to
	/// 1.2 and enables dragging; releasing it undoes both and recentres the knob.
	/// </summary>
	void iOSMouseActions(GameObject sender , string eventString) 
	{
		switch (eventString) 
		{
		case "down":
			if (sender == p_iOSConfirmButton) {

				if (m_currentLevel == 0 || m_currentLevel == 2) {
							m_IsMDoubleClick = true;
							// Re-snapshots the group's x so that, after a failure, Update waits
							// for another drag before the confirm button returns.
							m_fristInitialDistance = m_targetGroup.transform.position.x;
							CompareTarget ();
				} else if (m_currentLevel == 1 || m_currentLevel == 3) {
							m_IsMDoubleClick = true;
							CompareTarget ();
				} else if (m_currentLevel == 4) {
					if (m_next) {
						m_IsMDoubleClick = true;
						CompareTarget ();
					} else if (!m_next) {
						// Level 4's first phase accepts when the parent's centre lies within 0.1
						// of half an object width right of the left line; with w = 1 and the line
						// at -8, x must fall in [-7.6, -7.4).
						float m_Distance = m_targetParent.transform.position.x - m_dottedlineL.transform.position.x;	
						m_targetParent.GetComponent<BoxCollider2D>().enabled = false;
						m_fristInitialDistance = m_targetParent.transform.position.x;
						if (m_Distance < m_targetBorderX / 2f + 0.1f && m_Distance >= m_targetBorderX / 2f - 0.1f) {
							m_prompt.SetActive(false);
							m_targetParent.SetActive (false);
							if ( m_Slither != null ){
								Destroy ( m_Slither );
							}
							// The slider phase is built 0.1 s later through BuildSectionUI, by
							// then with m_next set.
							Invoke("BuildSectionUI" , 0.1f);
							m_next = true;
						}
						else {
							m_prompt.SetActive (true);
							m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color ( 0f/255f , 102f/255f , 255f/255f , 1.0f);
							m_dottedlineR.GetComponent<SpriteRenderer>().color = new Color ( 0f/255f , 102f/255f , 255f/255f , 1.0f);
							iTween.ColorTo ( m_prompt , iTween.Hash ("a" , 0 , "time" , 0.5f , "delay" , 0.5f , "oncomplete" , "ResetPrompt" , "oncompletetarget" , gameObject));					
							m_IsMoveTarget = true;
						}
						ChangeiOSConfirmButton(false);
					}
				} 
			} else if (m_buttonName.transform.parent.name == "Slither") {
				m_Slither_Button.GetComponent<MeasurementConcepts_MouseTranslation>().enabled = true;
				m_Slither_Button.GetComponent<MeasurementConcepts_MouseClickTran>().enabled = true;
				m_buttonName.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
			}
			
			break;
		case "up":
			if (sender != p_iOSConfirmButton) {
				if (m_buttonName.transform.parent.name == "Slither") {
					m_Slither_Button.GetComponent<MeasurementConcepts_MouseTranslation>().enabled = false;
					m_Slither_Button.GetComponent<MeasurementConcepts_MouseClickTran>().enabled = false;
					m_buttonName.transform.localScale = Vector3.one;
					// 位置初始化
					SliderReset ();
				}
			}
			break;
		}
	}

	/// <summary>
	/// Input is dropped during result animations or when blocked, and children of the status bar
	/// never count as targets. Tablets route through iOSMouseActions; on desktop the switch below
	/// handles hover rims, answer clicks and the slider's press and release.
	/// </summary>
	protected override void MouseActions(GameObject sender , string eventString)
	{
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions(sender,eventString);
		
		if (p_blocked) {
			return;
		}
		if( sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}

		// joints,button text can not be involved
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		
		// The confirm button is never stored as the current button, so the slider and answer
		// checks below keep referring to the last real control.
		if (sender != p_iOSConfirmButton) {
			m_buttonName = sender;
		}

		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender , eventString);
		} else {
		switch (eventString)
		{
		case "enter":
			if ( m_buttonName.transform.parent.name == "BtnGroup") {
				m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
			}
			break;
			
		case "exit":
			if ( m_buttonName.transform.parent.name == "BtnGroup") {
				m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
			}
			break;
			
		case "down":

			// Judgment Clicked on Button
			if ( m_buttonName.transform.parent.name == "BtnGroup") {
				m_prompt.SetActive (false);
				m_produceGroup.GetComponent<MeasurementConcepts_MouseClickTran>().enabled = false;
				HideBtn ();
				m_duringAnimation = true;
				m_selectedNum = int.Parse (m_buttonName.transform.Find ("Text").GetComponent<TextMesh> ().text);
				iTween.MoveTo ( m_buttonName , iTween.Hash ( "position" , m_TargetGoalDot.transform.position , "time" , 1f , "easeType" , iTween.EaseType.easeInOutQuad , "oncomplete" , "MoveText" , "onCompleteTarget" , gameObject) );
			}

				if ( m_buttonName.transform.parent.name == "Slither") {
					m_Slither_Button.GetComponent<MeasurementConcepts_MouseTranslation>().enabled = true;
					m_Slither_Button.GetComponent<MeasurementConcepts_MouseClickTran>().enabled = true;
					m_buttonName.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
				}

			break;

			case "up":
				if (m_buttonName.transform.parent.name == "Slither") {
					m_Slither_Button.GetComponent<MeasurementConcepts_MouseTranslation>().enabled = false;
					m_Slither_Button.GetComponent<MeasurementConcepts_MouseClickTran>().enabled = false;
					m_buttonName.transform.localScale = Vector3.one;
					// 位置初始化
					SliderReset ();
				}

			break;
			}
		}
	}

	/// <summary>
	/// Hides every other answer button and, on the chosen one, its background and rim, so only its
	/// text and logo keep showing.
	/// </summary>
	void HideBtn () 
	{
		for (int i = 0; i < m_buttonIst.Count; i++) {
			if (m_buttonIst[i] != m_buttonName) { 
				m_buttonIst[i].gameObject.SetActive (false);
			} else {
				m_buttonIst[i].transform.Find("Button").gameObject.SetActive (false);
				m_buttonIst[i].transform.Find("Rim").gameObject.SetActive (false);
			}
		}	
		PlayerAlpha ();
	}

	/// <summary>
	/// Hides the dotted lines and fades the produced objects to 20% alpha during the answer
	/// animation.
	/// </summary>
	void PlayerAlpha ()
	{
		m_dottedlineL.SetActive (false);
		m_dottedlineR.SetActive (false);
		for (int i = 0; i < m_produceObjIst.Count; i++) {
			iTween.ColorTo ( m_produceObjIst[i].gameObject , iTween.Hash ("a" , 0.2f , "time" , 0.1f));					
		}
	}
	
	/// <summary>
	/// After a 0.5 s delay the text slides to the text anchor while the logo slides only
	/// horizontally; the text's arrival calls InitLayoutClip.
	/// </summary>
	void MoveText ()
	{
		GameObject m_Text = m_buttonName.transform.Find ("Text").gameObject;
		GameObject m_Logo = m_buttonName.transform.Find ("Logo").gameObject;
		iTween.MoveTo ( m_Text , iTween.Hash ( "position" , m_TextGoalDot.transform.position , "delay" , 0.5f , "time" , 0.5f , "easeType" , iTween.EaseType.easeInOutQuad , "oncomplete" , "InitLayoutClip" , "oncompletetarget" , gameObject) );
		iTween.MoveTo ( m_Logo , iTween.Hash ( "x" , m_TextGoalDot.transform.position.x , "delay" , 0.5f , "time" , 0.5f) );
	}

	/// <summary>
	/// Spawns the chosen number of objects at the group's origin and spreads them centred over 0.5
	/// s; Correct is timed at 0.7 s, after the spreading has finished.
	/// </summary>
	void InitLayoutClip ()
	{
		m_IsLine = true;
		for (int i = 0; i < m_selectedNum; i++) 
		{
			m_target = Instantiate ( m_targetTypeIst[m_spirits[m_currentTest]] , m_targetGroup.transform.position , Quaternion.identity );
			m_target.transform.SetParent ( m_targetGroup.transform );
			m_target.transform.localPosition = Vector3.zero;
			m_targetIst.Add (m_target);
			m_buttonName.transform.Find ("Logo").gameObject.SetActive (false);
		}	
		CentreArrangeTarget ( m_targetIst, m_targetBorderX, true, 0.5f, ArrangeType.CentreArrangeHorizontal );
		Invoke ( "Correct" , 0.7f );
	}

	/// <summary>
	/// Turns live re-spacing back on so that moving the first object carries the rest. A wrong
	/// answer slides the first object to the left line + 0.5 before Getchild; a right answer just
	/// waits 0.5 s.
	/// </summary>
	void Correct ()
	{
		m_IsRefreshTargetDistance = true;
		if (m_objects[m_currentTest] != m_selectedNum) {
			iTween.MoveTo ( m_targetIst[0] , iTween.Hash ( "x" , m_dottedlineL.transform.position.x + 0.5f , "time" , 0.5f , "easeType" , iTween.EaseType.easeInOutQuad , "oncomplete" , "Getchild" , "oncompletetarget" , gameObject) );
		} 
		else {
			Invoke ( "Getchild" , 0.5f );		
		}
	}

	/// <summary>
	/// Stops live re-spacing before the pieces are built, so the row stays where it is. Wrong
	/// pieces flicker before the result; a right count goes straight to InvokeFinish.
	/// </summary>
	void Getchild () 
	{
		m_IsRefreshTargetDistance = false;
		ProducePiece ();
		if (m_ErrorIst.Count > 0) {
			ErrorFlicker ( m_ErrorIst );
		} else {
			InvokeFinish ();
		}
	}

	// Error estimated number of objects, generating extras
	void ProducePiece ()
	{
		int num = 0;
		//	It used which num more? Create
		if ( m_selectedNum > m_objects[m_currentTest]) {
			num = m_selectedNum;
		} else {
			num = m_objects[m_currentTest];
		}
		// Equipped with a maximum Piece (here has arranged up) 
		InitPiece ( num );
		
		// Target and Piece of objects, Cut general red?  -----------> error("!")----> Prepare tTarget otherwise a step
		if ( m_selectedNum > m_objects[m_currentTest]) {
			for (int i = m_objects[m_currentTest] ; i < m_selectedNum ; i++) {
				m_ErrorIst.Add ( m_PieceIst[i] );
			}
		} else {
			for (int i = m_selectedNum; i < m_objects[m_currentTest]; i++) {
				m_ErrorIst.Add ( m_PieceIst[i] );
			}
		}
	}

	// Flicker, maybe only one, or maybe a lot of it, so return value is to build a collection
	void ErrorFlicker ( List< GameObject> FlickerIst)
	{
		for (int i = 0; i < FlickerIst.Count; i++) {
			iTween.ColorTo (FlickerIst[i].transform.Find("Target").gameObject , iTween.Hash
			                ( "color" , m_TargetPanelErrorColor , "time" , 0.1f , "delay" , 0.1f ) );
			iTween.ColorTo (FlickerIst[i].transform.Find("Target").gameObject , iTween.Hash
			                ( "color" , m_TargetPanelRightColor , "time" , 0.1f , "delay" , 0.3f ) );
			iTween.ColorTo (FlickerIst[i].transform.Find("Target").gameObject , iTween.Hash
			                ( "color" , m_TargetPanelErrorColor , "time" , 0.1f , "delay" , 0.5f ) );
			iTween.ColorTo (FlickerIst[i].transform.Find("Target").gameObject , iTween.Hash
			                ( "color" , m_TargetPanelRightColor , "time" , 0.1f , "delay" , 0.7f ) );
			if (i == FlickerIst.Count - 1) {
				iTween.ColorTo (FlickerIst[i].transform.Find("Target").gameObject , iTween.Hash
				                ( "color" , m_TargetPanelErrorColor , "time" , 0.1f , "delay" , 0.9f , "oncomplete" , "MoveErrorTarget" , "oncompletetarget" , gameObject) );
			} else {
					iTween.ColorTo (FlickerIst[i].transform.Find("Target").gameObject , iTween.Hash
						( "color" , m_TargetPanelErrorColor , "time" , 0.1f , "delay" , 0.9f ) );
				}
		}
	}

	/// <summary>
	/// After 0.5 s each piece, staggered by 0.2 s, is raised 3·i sorting steps and moved to x =
	/// first piece + 1.2·i at the suspend anchor's height, scaled to 1.2, then dropped to
	/// FinalDot's height 0.6 s later; only the last drop calls InvokeFinish.
	/// </summary>
	IEnumerator MoveTargetCutList ( List< GameObject> Ist , GameObject FinalDot , GameObject MoveChangeDot)
	{
		yield return new WaitForSeconds (0.5f);
		m_delayTime = 0.0f;
		for (int i = 0; i < Ist.Count; i++) {
			m_delayTime += 0.2f;

			Set_Start_MoveTarget ( Ist[i] , i);
			iTween.MoveTo (Ist[i] , iTween.Hash ( "x" , Ist[0].transform.position.x + i * 1.2f , "y" ,  MoveChangeDot.transform.position.y, "time" , 0.5f , "delay" , m_delayTime , "easetype" , iTween.EaseType.easeInOutQuad));
			iTween.ScaleTo (Ist[i] , iTween.Hash ("scale" , new Vector3 ( 1.2f , 1.2f , 1.2f) , "time" , 0.5f , "delay" , m_delayTime )); 
			if (i == Ist.Count - 1) {
				iTween.MoveTo (Ist[i] , iTween.Hash ( "y" ,  FinalDot.transform.position.y, "time" , 1f , "delay" , m_delayTime + 0.6f , "easetype" , iTween.EaseType.easeInOutQuad , "oncomplete" , "InvokeFinish" , "oncompletetarget" , gameObject));	// i 的那个工作，主要是为了避免最做一个动画结束后有多个bug运行
			} else {
				iTween.MoveTo (Ist[i] , iTween.Hash ( "y" ,  FinalDot.transform.position.y, "time" , 1f , "delay" , m_delayTime + 0.6f , "easetype" , iTween.EaseType.easeInOutQuad));	
			}
		}
	}

	void MoveErrorTarget ()
	{
		StartCoroutine ( MoveTargetCutList ( m_ErrorIst, m_Ground , m_ErrorSuspendGoalDot ));
	}

	/// <summary>
	/// Lifts the sprite, rim and text of a piece by 3 × AscendNum sorting steps, so later pieces
	/// draw over earlier ones while they overlap in flight.
	/// </summary>
	void Set_Start_MoveTarget (GameObject Obj ,int AscendNum)
	{
		Obj.transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder + AscendNum * 3;
		Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder + AscendNum * 3;
		Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder + AscendNum * 3;
	}

	/// <summary>
	/// Lowers them by the same amount; it has to be called with the same AscendNum that
	/// Set_Start_MoveTarget used, or the sorting orders drift.
	/// </summary>
	void Set_End_MoveTarget (GameObject Obj ,int AscendNum)
	{
		Obj.transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder - AscendNum * 3;
		Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder - AscendNum * 3;
		Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder - AscendNum * 3;
	}

	/// <summary>
	/// Restores each error piece's sorting order by its list index, matching the raise in
	/// MoveTargetCutList; with no errors the loop does nothing. Finish follows after 0.5 s.
	/// </summary>
	void InvokeFinish () 
	{
		for (int i = 0; i < m_ErrorIst.Count; i++) {
			Set_End_MoveTarget ( m_ErrorIst[i] , i);
		}
		Invoke ("Finish" , 0.5f);
	}

	/// <summary>
	/// A correct answer advances the test and reports currentTest / 7 as progress, for example 3 /
	/// 7 ≈ 0.43 after the third success. A wrong one shows the middle beacon just past the right
	/// line when too many were chosen, or at left line + selected + w/2 when too few; with the line
	/// at -8, 3 chosen and w = 1, that gives -4.5.
	/// </summary>
	void Finish ()
	{
		p_player.SetActive (true);		//  在协程中执行可以一步解决
		
		m_currentTestIsCorrect = m_objects[m_currentTest] == m_selectedNum;
		if (m_currentTestIsCorrect) {
			// 最终答案正确
			m_currentTest++;
			float percentComplete = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentComplete);
		} else {
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true);
			if ( m_objects[m_currentTest] < m_selectedNum) {
				p_beaconMiddle.transform.position = new Vector3 (m_dottedlineR.transform.position.x + m_targetBorderX / 2f, transform.position.y, transform.position.z);
			} else {
				p_beaconMiddle.transform.position = new Vector3 (m_dottedlineL.transform.position.x + m_selectedNum + m_targetBorderX / 2f, transform.position.y, transform.position.z);
			}
			UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Destroys every per-test object and empties the lists that referenced them. The background,
	/// ground, anchor container and prompt persist between tests.
	/// </summary>
	void ClearALLTarget ()
	{
		if (GameObject.Find ("VectorCanvas")) {
			VectorLine.Destroy (ref m_line);
			Destroy (GameObject.Find ("VectorCanvas"));
		}
		if (m_targetParent != null) {
			Destroy (m_targetParent);
		}
		if (m_produceGroup != null) {
			Destroy (m_produceGroup);
		}
		if (m_btnGroup != null) {
			Destroy (m_btnGroup);
		}
		if (m_targetGroup != null) {
			Destroy (m_targetGroup);
		}
		if (m_TableTarget != null) {
			Destroy ( m_TableTarget );
		}
		if (m_Basket != null) {
			Destroy (m_Basket);
		}
		if ( m_Slither != null){
			Destroy ( m_Slither );
		}
		if ( m_PieceGroup != null ){
			Destroy ( m_PieceGroup );
		}
		// Destroy leaves the references in the lists, so the lists must be cleared or the next
		// test would lay out and count dead objects.
		m_targetIst.Clear ();
		m_produceObjIst.Clear ();
		m_buttonIst.Clear ();
		m_ErrorIst.Clear ();
		m_PieceIst.Clear ();
	}

	#region Virtual Function
	// turn one new problem
	protected override void NewTest ()	 //		新一轮初始化时要注意有自己的初始化数据
	{	
		ClearALLTarget ();

		// the global flag initialize
		m_next = false;
		m_selectedNum = 0;		// Selected Numbers
		m_prompt.SetActive (false);		// prompt
		m_IsEnterRange = false;			// Line also has a direct connection, so the upper limit should be false
		p_player.SetActive(false);		// The question begins, Hiding player, so you can't trample logo
		m_duringAnimation = false;		// Animation Over
		m_IsStartLine = true;			// Directly in line with the play
		m_IsMDoubleClick = false;
		m_IsAllowDoubleClick = false;
		m_IsRefreshTargetDistance = false;
		// Building each UI Elements
		BuildSectionUI();
	}

	/// <summary>
	/// Desktop-only confirmation: a left double-click inside x -8 to 8 and y -5 to 5 in world space
	/// is accepted only while no confirmation is pending. In level 4's first phase the same
	/// alignment window as on tablet applies, and on success the slider phase is built 0.1 s later.
	/// </summary>
	void OnGUI ()
	{
		// 获取鼠标现在位置都是为了确定，鼠标必须在拖动范围之内运动
		Vector3 MousePos2 = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 MousePos = Camera.main.ScreenToWorldPoint (MousePos2);

		// 8,5是物体抵达最边界的坐标
		if( MousePos.x > -8f && MousePos.x < 8f && MousePos.y > -5f && MousePos.y < 5f && !m_IsAllowDoubleClick && !ResourceManager.Instance.isTablet) {
			Event e = Event.current;
			if (m_currentLevel == 4) {
				// 后台也可以实现是通用类做的必须要把这里也引用过来
				if (e.isMouse && e.clickCount == 2 && e.button == 0 && m_next) {
					m_IsMDoubleClick = true;
					
					CompareTarget ();
				}
				else if (e.isMouse && e.clickCount == 2 && e.button == 0 && !m_next) {
					float m_Distance = m_targetParent.transform.position.x - m_dottedlineL.transform.position.x;	
					if (m_Distance < m_targetBorderX / 2f + 0.1f && m_Distance >= m_targetBorderX / 2f - 0.1f) {
						m_targetParent.SetActive (false);
						if ( m_Slither != null ){
						Destroy ( m_Slither );
						}
						Invoke("BuildSectionUI" , 0.1f);
						m_next = true;
					}
				} 
			} else if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 ) {
				if (e.isMouse && e.clickCount == 2 && e.button == 0) {
					m_IsMDoubleClick = true;				
					CompareTarget ();
				}
			}
		}
	}

	#endregion
}
