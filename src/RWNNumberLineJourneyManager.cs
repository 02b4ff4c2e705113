/*
 * Runs a number-line exercise in which the player finds a target number from m_Num by picking
 * ticks or half ticks on a row of 11 labelled ticks, and each correct pick zooms the row in to the
 * next smaller place value. Start loads the prefabs, draws the targets and builds the board.
 * MouseActions sends each pick to MouseDown, which flies a copy of the picked value to the target
 * label; when that flight ends, JudgeNum starts the check coroutine chosen by m_state. A match
 * calls ResetScene, which advances m_state and builds the finer row, and SetMouseActions later
 * swaps that row in and clears m_duringAnimation. A mismatch goes through AddError, MoveErrorText
 * and ToFinish, and a full ones match goes straight to ToFinish; either way Finish scores the
 * test. At levels 2 and 3 hand objects let the row be scrolled through MoveScene and
 * SetGlideControl until the first tick is picked.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Fills in the SectionManager override points LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest. It also relies on inherited members such as p_assetBundle, p_player,
/// p_redo, p_statusBar, p_iOSConfirmButton, p_beaconMiddle and p_blocked for shared scene objects
/// and input state.
/// </summary>
public class RWNNumberLineJourneyManager : SectionManager
{
	/// <summary>
	/// Number of targets drawn per session. It sets the length of m_Num in InitGameVariables and is
	/// the denominator of the progress ratio in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Scrolls left for the current row. MouseDown uses the current value as the name of the
	/// middle-bar marker to hide before it decrements, so markers "5" down to "1" are hidden in
	/// turn.
	/// </summary>
	int m_glideControlNum = 5;
	
	/// <summary>
	/// Built once, on the first BuildSectionUI call, and reused for every later test. Its y
	/// position is also the ground height used to stand the player on the path.
	/// </summary>
	GameObject m_walkingPath;
	/// <summary>
	/// Holds the target's digits as direct children named hundredthousand down to one. The Judge
	/// coroutines, AddError and MoveErrorText all reach each place with a single Find by name. It
	/// is not under m_parent, so NewTest destroys it separately.
	/// </summary>
	GameObject m_labelNum;
	/// <summary>
	/// The flying copy of the picked value, built by MouseDown with the same child names as
	/// m_labelNum. A matching Judge coroutine destroys it. On a mismatch the correct places stay in
	/// it until MoveErrorText destroys it.
	/// </summary>
	GameObject m_moveText;
	/// <summary>
	/// Group of red wrong digits made by AddError. It exists only after a wrong pick, and NewTest
	/// removes it.
	/// </summary>
	GameObject m_errorText;
	/// <summary>
	/// The tick row in use. Its children "0" to "10" and the half ticks "N.5" each carry a "Num"
	/// TextMesh whose text is the tick's value in IntToString format.
	/// </summary>
	GameObject m_lines;
	/// <summary>
	/// Replacement row being animated in by ResetScene or MoveScene. SetMouseActions or
	/// SetGlideControl assigns it to m_lines once the tween ends.
	/// </summary>
	GameObject m_tempLines;
	/// <summary>
	/// Upper strip made once with m_walkingPath. It is never parented to m_parent, so it survives
	/// NewTest.
	/// </summary>
	GameObject m_upRect;
	/// <summary>
	/// Lower strip, rebuilt for each test under m_parent.
	/// </summary>
	GameObject m_downRect;
	/// <summary>
	/// Frame sprite behind the current row. ResetScene scales and fades it, SetMouseActions may
	/// replace it with m_tempSprite or hide it, and MoveScene slides it out of view.
	/// </summary>
	GameObject m_spriteBK;
	/// <summary>
	/// Replacement frame slid in by MoveScene and made current by SetGlideControl.
	/// </summary>
	GameObject m_tempSpriteBK;
	/// <summary>
	/// Block sprite for the place just confirmed. ResetScene picks it by a digit of the target, and
	/// SetMouseActions can promote it to m_spriteBK.
	/// </summary>
	GameObject m_tempSprite;
	/// <summary>
	/// Hover marker that MouseEnter moves onto the tick under the pointer. Its "int" child shows
	/// for whole ticks and its "float" child for half ticks.
	/// </summary>
	GameObject m_guide;
	/// <summary>
	/// Root of the per-test playfield. The frame, rows, block sprites, guide and lower strip are
	/// parented here, so NewTest clears them with one Destroy and ToFinish raises them together.
	/// </summary>
	GameObject m_parent;
	/// <summary>
	/// Exists only at levels 2 and 3 and parents the middle bar and both hands. MouseDown,
	/// MouseEnter and MouseExit tell a hand from a tick by checking whether the sender's parent is
	/// this object.
	/// </summary>
	GameObject m_glideControl;
	/// <summary>
	/// The hands are children of m_glideControl, so destroying or hiding that object takes them
	/// with it.
	/// </summary>
	GameObject m_leftHand;
	GameObject m_rightHand;
	GameObject m_middleRect;
	/// <summary>
	/// On tablets, the object last touched and highlighted, waiting for the confirm button. It is
	/// set to null after confirm.
	/// </summary>
	GameObject m_iosClickObj;
	
	/// <summary>
	/// Index into m_Num. Only Finish advances it, and only after a correct test.
	/// </summary>
	int m_currentTest;
	/// <summary>
	/// Starts true for each board. AddError and RedoCurrentTest set it false, and Finish reads it
	/// to choose success or failure.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Input lock. MouseDown sets it, and SetMouseActions, SetGlideControl and NewTest clear it.
	/// While it is set, MouseActions returns before the base class sees the event.
	/// </summary>
	bool m_duringAnimation = false;
	/// <summary>
	/// Copied from GameController in InitGameVariables. It decides the digit count of the targets,
	/// the first row's step and whether hands are shown.
	/// </summary>
	int m_currentLevel;
	/// <summary>
	/// Target numbers, one per test. They are filled by InitGameVariables and read by index
	/// m_currentTest everywhere else.
	/// </summary>
	int[] m_Num;
	/// <summary>
	/// Place currently being located, as one of "100000", "10000", "1000", "100", "10" or "1".
	/// BuildSectionUI sets the start, ResetScene steps it down one place, MouseDown forces "1" on a
	/// whole-tick pick, and JudgeNum dispatches on it.
	/// </summary>
	string m_state;
	/// <summary>
	/// Value read back from the picked tick's label through StringToInt. It is the source of the
	/// flying digits in every branch of MouseDown except the tens branch.
	/// </summary>
	int m_clickNum;
	int[] m_randMindNum;
	//Prefabs
	GameObject m_walkingPathPrefab;
	/// <summary>
	/// Template with one TextMesh subtree per top place. BuildSectionUI and MouseDown clone the
	/// subtree that matches the target's length and rename the clone.
	/// </summary>
	GameObject m_labelPrefab;
	/// <summary>
	/// Row template whose children "0" to "10" and "N.5" are looked up by name every time a row is
	/// built.
	/// </summary>
	GameObject m_linesPrefab;
	GameObject m_upRectPrefab;
	GameObject m_downRectPrefab;
	GameObject m_guidePrefab;
	GameObject m_middleRectPrefab;
	GameObject m_leftHandPrefab;
	GameObject m_rightHandPrefab;
	/// <summary>
	/// Its children are found by name: "5_0" is the full frame and "0" to "9" are thousand blocks
	/// chosen by the thousands digit.
	/// </summary>
	GameObject m_thousandSpritePrefabs;
	/// <summary>
	/// Its children are found by the names "0", "100" to "900" produced by the expression in
	/// ResetScene.
	/// </summary>
	GameObject m_hundredSpritePrefabs;
	//BK
	GameObject m_BK;
	/// <summary>
	/// Instantiated once in InitGameVariables, outside m_parent.
	/// </summary>
	GameObject m_BK1;
	
	void Start()
	{
		BuildCommonUI();
		// Prefabs must be loaded before InitGameVariables, which reads m_BK and m_BK1, and before
		// BuildSectionUI, which clones the rest.
		LoadAssetBundle();
		InitGameVariables();
		
		// BuildSectionUI indexes m_Num with this value, so it has to be set before the first
		// build.
		m_currentTest = 0;
		
		BuildSectionUI();
	}
	
	void Update()
	{
		
	}
	
	/// <summary>
	/// Loads every prefab from p_assetBundle and gives the label and tick-number TextMeshes the
	/// default Chinese font. The font is set on the loaded prefabs themselves, so every clone made
	/// later by Instantiate carries it without further setup.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
		//WalkingPath
		m_walkingPathPrefab = (GameObject)p_assetBundle.LoadAsset("WalkingPath",typeof(GameObject));	
		//label
		m_labelPrefab = (GameObject)p_assetBundle.LoadAsset("label",typeof(GameObject));
		// A TextMesh draws through its MeshRenderer's material, so each font change is paired with
		// the font's own material to keep renderer and font in step.
		m_labelPrefab.GetComponent<TextMesh>().font = font;
		m_labelPrefab.GetComponent<MeshRenderer>().material = font.material;
		// Subtrees are reached by nested Find calls on fixed names. A renamed child in the prefab
		// makes Find return null, and the GetComponent call after it then throws.
		m_labelPrefab.transform.Find("one").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("one").GetComponent<MeshRenderer>().material = font.material;
		
		m_labelPrefab.transform.Find("ten").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("ten").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("ten").Find("one").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("ten").Find("one").GetComponent<MeshRenderer>().material = font.material;
		
		m_labelPrefab.transform.Find("hundred").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("hundred").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<MeshRenderer>().material = font.material;		
		m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<MeshRenderer>().material = font.material;
		
		m_labelPrefab.transform.Find("thousand").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("thousand").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<MeshRenderer>().material = font.material;
		
		// The bound is inclusive, so all 11 tick numbers "0" to "10" get the font. The half ticks
		// are not visited here.
		m_linesPrefab = (GameObject)p_assetBundle.LoadAsset("lines14",typeof(GameObject));
		for(int i = 0; i <= 10; i++)
		{
			m_linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font = font;
			m_linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material = font.material;
		}
		
		m_upRectPrefab = (GameObject)p_assetBundle.LoadAsset("UpRect",typeof(GameObject));
		m_downRectPrefab = (GameObject)p_assetBundle.LoadAsset("DownRect",typeof(GameObject));
		
		m_guidePrefab = (GameObject)p_assetBundle.LoadAsset("guide",typeof(GameObject));
		m_middleRectPrefab = (GameObject)p_assetBundle.LoadAsset("MiddleRect",typeof(GameObject));
		
		m_leftHandPrefab = (GameObject)p_assetBundle.LoadAsset("LeftHand",typeof(GameObject));
		m_rightHandPrefab = (GameObject)p_assetBundle.LoadAsset("RightHand",typeof(GameObject));

		m_thousandSpritePrefabs = (GameObject)p_assetBundle.LoadAsset("Thousand",typeof(GameObject));
		m_hundredSpritePrefabs = (GameObject)p_assetBundle.LoadAsset("Hundred",typeof(GameObject));

		m_BK = (GameObject)p_assetBundle.LoadAsset("BK5", typeof(GameObject));
		m_BK1 = (GameObject)p_assetBundle.LoadAsset("BK5_1", typeof(GameObject));
	}
	
	/// <summary>
	/// Draws m_maxTest target numbers for the level: 4 digits for level 0 and 6 for level 1. Other
	/// levels draw nothing, so those entries stay 0.
	/// </summary>
	protected override void InitGameVariables()
	{
		// Read once here. Everything else uses this copy, so a level change takes effect only
		// after InitGameVariables runs again.
		m_currentLevel = GameController.Instance.currentLevel;//0==1000，1==100000
		
		// A new array per call, so each call draws a fresh set of targets.
		m_Num = new int[m_maxTest];
		m_randMindNum = new int[m_maxTest];
		
		for(int i = 0; i < m_maxTest; i ++)
		{
			if(m_currentLevel == 0)
			{
				// Random.Range with int arguments excludes the upper bound, so this gives 1000 to
				// 9999, always four digits.
				m_Num[i] = UnityEngine.Random.Range(1000, 10000);
			}
			else if(m_currentLevel == 1)
			{
				// Likewise 100000 to 999999, always six digits.
				m_Num[i] = UnityEngine.Random.Range(100000, 1000000);
			}
			
			// Only back-to-back repeats are redrawn. Repeating i with a new random number makes
			// neighbouring targets differ, but the same number can still come up again later.
			if(i > 0)
			{
				if(m_Num[i] == m_Num[i - 1])
				{
					i--;
				}
			}
		}
		m_currentTestIsCorrect = true;
		//BK
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		// The line above copies only the BK prefab's sprite onto the scene object named
		// Background. The second piece is a real instance placed at y 5.6 and not parented to
		// m_parent, so NewTest leaves it in place.
		GameObject tempBK = UnityEngine.Object.Instantiate(m_BK1);
		tempBK.transform.position = new Vector3(0f, 5.6f, 0f);
	}
	
	/// <summary>
	/// Builds the board for the current test: the target label, the tick row, the frame and, at
	/// levels 2 and 3, the scroll hands. NewTest destroys m_parent and m_labelNum before calling
	/// this, so all these objects are rebuilt each test. m_walkingPath and m_upRect are made only
	/// once.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// Unity's bool conversion of a GameObject is false while it is unset or destroyed, so this
		// block runs on the first build only.
		if(!m_walkingPath)
		{
			//Up White
			m_upRect = GameObject.Instantiate(m_upRectPrefab);
			m_upRect.transform.position = new Vector3(0f, 4.7f, 0f);
			//WalkingPath
			m_walkingPath = GameObject.Instantiate(m_walkingPathPrefab);				
			m_walkingPath.transform.localScale = new Vector3(1f, 1f, 1f);
			m_walkingPath.transform.position = new Vector3(0f, -5.3f, 0f);
		}
		
		// Hidden again on every build, because ToFinish shows it at the end of each test.
		m_walkingPath.SetActive(false);
		// Player
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		// Stands the player on the path by lifting it by half its rendered height. It is kept
		// hidden until Finish.
		p_player.transform.position = new Vector3(-9f, m_walkingPath.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y/2f, 0f);
		p_player.SetActive(false);
		
		//用于滑动操作
		m_glideControlNum = 5;
		
		m_currentTestIsCorrect = true;
		
		// A fresh root every build. NewTest destroys the previous one before calling here.
		m_parent = new GameObject("Parent");
		//level=2&level=3 mouse control
		if(m_currentLevel > 1 && m_currentLevel < 4)
		{
			// Built only at levels 2 and 3. At other levels m_glideControl stays unset, and the
			// checks in MouseDown, MouseEnter and MouseExit then take the tick path.
			m_glideControl = new GameObject("Glide");

			//middle rect
			m_middleRect = UnityEngine.Object.Instantiate(m_middleRectPrefab);
			m_middleRect.transform.position = new Vector3(0f, 4.2f, 0f);
			m_middleRect.transform.SetParent(m_glideControl.transform);
			//LeftHand
			m_leftHand = UnityEngine.Object.Instantiate(m_leftHandPrefab);
			// The name matters: MoveScene compares it with "RightHand" to choose the scroll
			// direction, and the Instantiate clone name would not match.
			m_leftHand.name = "LeftHand";
			m_leftHand.transform.position = new Vector3(-7.35f, 3.6f, 0f);
			m_leftHand.transform.SetParent(m_glideControl.transform);
			// The hand gets a 2D collider and an OnMouseAction, the same pair of components the
			// ticks carry, so it can take part in pointer input.
			m_leftHand.AddComponent<BoxCollider2D>();
			m_leftHand.AddComponent<OnMouseAction>();
			// The "enter" child is the hover highlight that MouseEnter and MouseExit toggle, so it
			// starts off.
			m_leftHand.transform.Find("enter").gameObject.SetActive(false);
			//RigntHand
			m_rightHand = UnityEngine.Object.Instantiate(m_rightHandPrefab);
			m_rightHand.name = "RightHand";
			m_rightHand.transform.position = new Vector3(7.35f, 3.6f, 0f);
			m_rightHand.transform.SetParent(m_glideControl.transform);
			m_rightHand.AddComponent<BoxCollider2D>();
			m_rightHand.AddComponent<OnMouseAction>();
			m_rightHand.transform.Find("enter").gameObject.SetActive(false);
			
		}
		//Num
		m_labelNum = new GameObject("labelNum");
		GameObject label;
		// Splits the target into one TextMesh per place and moves the place children up to
		// m_labelNum. Judge and AddError find them there by name. m_state is set to the coarsest
		// place the level zooms from, for example level 0 starts at thousands.
		if(m_Num[m_currentTest] >= 100000)
		{			
			// For example, 473812 at level 1 starts in state "100000", so the first check compares
			// only the hundred-thousands digit.
			if(m_currentLevel == 1)
			{
				m_state = "100000";
			}
			else
			{//1000
				m_state = "1000";
			}
			// The whole subtree is cloned and then renamed, because Instantiate adds "(Clone)" to
			// the name and lookups by place name would otherwise fail.
			label = GameObject.Instantiate(m_labelPrefab.transform.Find("hundredthousand").gameObject);
			label.SetActive(true);
			label.name = "hundredthousand";
			// Start positions step by 0.28 per place across the branches (-1.4, -1.12, -0.84,
			// -0.56, -0.28), so a longer number starts further left.
			label.transform.position = new Vector3(-1.4f, 0f, 0f);
			// For six-digit targets this gives the leading digit, for example 473812 / 100000 = 4.
			// The % 10000 has no effect in this range.
			label.GetComponent<TextMesh>().text = ((m_Num[m_currentTest] / 100000) % 10000).ToString();
			// Each lower place gets one digit. For 473812: 473812 % 100000 / 10000 = 7, then 3, 8,
			// 1 and 2 for the places below.
			label.transform.Find("tenthousand").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 100000 / 10000).ToString();
			// Only the thousands digit carries the "," separator, for example "3," for 473812. The
			// same text is built for the flying label, so the comparison includes it.
			label.transform.Find("thousand").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 10000 / 1000).ToString() + ",";
			label.transform.Find("hundred").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 1000 / 100).ToString();
			label.transform.Find("ten").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 100 / 10).ToString();
			label.transform.Find("one").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 10).ToString();
			// SetParent keeps world positions by default, so the digits stay where the prefab laid
			// them out while becoming siblings under m_labelNum.
			label.transform.SetParent(m_labelNum.transform);
			label.transform.Find("tenthousand").SetParent(m_labelNum.transform);
			label.transform.Find("thousand").SetParent(m_labelNum.transform);
			label.transform.Find("hundred").SetParent(m_labelNum.transform);
			label.transform.Find("ten").SetParent(m_labelNum.transform);
			label.transform.Find("one").SetParent(m_labelNum.transform);
		}
		else if(m_Num[m_currentTest] >= 10000)
		{
			if(m_currentLevel == 1)
			{
				m_state = "100000";
			}
			else
			{//1000
				m_state = "1000";
			}
			label = GameObject.Instantiate(m_labelPrefab.transform.Find("tenthousand").gameObject);
			label.SetActive(true);
			label.name = "tenthousand";
			label.transform.position = new Vector3(-1.12f, 0f, 0f);
			label.GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 10000).ToString();
			label.transform.Find("thousand").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 10000 / 1000).ToString() + ",";
			label.transform.Find("hundred").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 1000 / 100).ToString();
			label.transform.Find("ten").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 100 / 10).ToString();
			label.transform.Find("one").GetComponent<TextMesh>().text = (m_Num[m_currentTest]  % 10).ToString();
			label.transform.SetParent(m_labelNum.transform);
			label.transform.Find("thousand").SetParent(m_labelNum.transform);
			label.transform.Find("hundred").SetParent(m_labelNum.transform);
			label.transform.Find("ten").SetParent(m_labelNum.transform);
			label.transform.Find("one").SetParent(m_labelNum.transform);
		}
		else if(m_Num[m_currentTest] >= 1000)
		{
			// Four-digit targets, which are all that level 0 draws, start at the thousands place.
			m_state = "1000";
			label = GameObject.Instantiate(m_labelPrefab.transform.Find("thousand").gameObject);
			label.SetActive(true);
			label.name = "thousand";
			label.transform.position = new Vector3(-0.84f, 0f, 0f);
			label.GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 1000).ToString() + ",";
			label.transform.Find("hundred").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 1000 / 100).ToString();
			label.transform.Find("ten").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 100 / 10).ToString();
			label.transform.Find("one").GetComponent<TextMesh>().text = (m_Num[m_currentTest]  % 10).ToString();
			label.transform.SetParent(m_labelNum.transform);
			label.transform.Find("hundred").SetParent(m_labelNum.transform);
			label.transform.Find("ten").SetParent(m_labelNum.transform);
			label.transform.Find("one").SetParent(m_labelNum.transform);
		}
		else if(m_Num[m_currentTest] >= 100)
		{
			// Below 1000 the start state is the target's own highest place.
			m_state = "100";
			label = GameObject.Instantiate(m_labelPrefab.transform.Find("hundred").gameObject);
			label.SetActive(true);
			label.name = "hundred";
			label.transform.position = new Vector3(-0.56f, 0f, 0f);
			label.GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 100).ToString();
			label.transform.Find("ten").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 100 / 10).ToString();
			label.transform.Find("one").GetComponent<TextMesh>().text = (m_Num[m_currentTest]  % 10).ToString();
			label.transform.SetParent(m_labelNum.transform);
			label.transform.Find("ten").SetParent(m_labelNum.transform);
			label.transform.Find("one").SetParent(m_labelNum.transform);
		}
		else if(m_Num[m_currentTest] >= 10)
		{
			m_state = "10";
			label = GameObject.Instantiate(m_labelPrefab.transform.Find("ten").gameObject);
			label.SetActive(true);
			label.name = "ten";
			label.transform.position = new Vector3(-0.28f, 0f, 0f);
			label.GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 10).ToString();
			label.transform.Find("one").GetComponent<TextMesh>().text = (m_Num[m_currentTest]  % 10).ToString();
			label.transform.SetParent(m_labelNum.transform);
			label.transform.Find("one").SetParent(m_labelNum.transform);
		}
		else
		{
			// A value below 10, including 0, starts in the ones state and is shown as it is.
			m_state = "1";
			label = GameObject.Instantiate(m_labelPrefab.transform.Find("one").gameObject);
			label.SetActive(true);
			label.name = "one";
			label.transform.position = m_labelPrefab.transform.position;
			label.GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
			label.transform.SetParent(m_labelNum.transform);
		}
		
		// Set after the digits are attached, so the whole label moves to y 4.7 with them. The
		// flying label later aims at this x.
		m_labelNum.transform.position = new Vector3(0f, 4.7f, 0f);
		
		
		//Down White
		m_downRect = GameObject.Instantiate(m_downRectPrefab);
		m_downRect.transform.position = new Vector3(0f, -4.5f, 0f);
		m_downRect.transform.SetParent(m_parent.transform);
		//Guide
		m_guide = GameObject.Instantiate(m_guidePrefab);
		// Hidden until MouseEnter places it over a tick.
		m_guide.SetActive(false);
		m_guide.transform.SetParent(m_parent.transform);
		//lines
		m_lines = GameObject.Instantiate(m_linesPrefab);
		m_lines.transform.position = new Vector3(0f, -3.4f, 0f);
		// Sorting order 3 on the row and on every tick draws them above sprites with a lower order
		// in the same sorting layer.
		m_lines.GetComponent<SpriteRenderer>().sortingOrder = 3;
		// The first row is labelled by whole thousands (or by 100000 at other levels), so 11 ticks
		// cover 0 to 10000 at level 0. The label size shrinks for five-digit values so they fit
		// between ticks.
		for(int i = 0; i < 11; i++)
		{
			m_lines.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 3;
			if(m_Num[m_currentTest] >= 1000)
			{				
				if(m_Num[m_currentTest] >= 10000)
				{
					m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.03f;
				}
				else
				{
					m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.04f;
				}
				// Tick 10 reads "10,000" at level 0. At every other level it reads "1000,000",
				// because IntToString does not group the part before its single comma.
				if(m_currentLevel == 0)
				{
					m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i * 1000);
				}
				else
				{
					m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i * 100000);
				}
			}
			else if(m_Num[m_currentTest] >= 100)
			{
				// Targets of 100 to 999 get hundreds steps, 0 to 1,000, and smaller ones get tens,
				// 0 to 100.
				m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i * 100);
			}
			else
			{
				m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i * 10);
			}
		}
		// Parented after labelling, so the row goes with m_parent in NewTest and rises with it in
		// ToFinish.
		m_lines.transform.SetParent(m_parent.transform);
		//Khung mau
		if(m_currentLevel == 0)
		{//1000,5_0
			// Both branches clone the same "5_0" child.
			m_spriteBK = GameObject.Instantiate(m_thousandSpritePrefabs.transform.Find("5_0").gameObject);
		}
		else
		{
			m_spriteBK = GameObject.Instantiate(m_thousandSpritePrefabs.transform.Find("5_0").gameObject);
		}
		// Scale 0.88 by 1 is the same size ResetScene tweens its block sprites to.
		m_spriteBK.transform.localScale = new Vector3(0.88f, 1, 0f);
		m_spriteBK.transform.position = new Vector3(0f, -2.97f, 0f);
		m_spriteBK.transform.SetParent(m_parent.transform);
		
		//middle hand|Number of judgement
		if(m_currentLevel > 1 && m_currentLevel < 4)
		{
			// The left hand is hidden when the row already starts near 0 and the right hand when
			// the end label reaches 1,000,000, so scrolling stays within that range.
			if(StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>().text) < (m_currentLevel == 3 ? 10000 : 1000))
			{
				// Every first row built here has "0" as its first label, so at levels 2 and 3 the
				// left hand always starts hidden.
				m_leftHand.SetActive(false);
			}
			else
			{
				m_leftHand.SetActive(true);
			}
			
			if(StringToInt(m_lines.transform.Find("10").Find("Num").GetComponent<TextMesh>().text) >= 1000000)
			{
				m_rightHand.SetActive(false);
			}
			else
			{
				m_rightHand.SetActive(true);
			}
		}
		
		// On tablets a new board starts with the confirm button hidden. MouseActions shows it
		// after a touch.
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		// The half tick after the last whole tick is hidden, because it would lie past the end of
		// the row.
		m_lines.transform.Find("10.5").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Routes input. On tablets a touch only highlights the object and shows the confirm button,
	/// and the pick happens only when confirm is pressed, applied to the last highlighted object.
	/// Elsewhere enter, exit and down act at once. Taps on the status bar are ignored after the
	/// redo check.
	/// </summary>
	protected override void MouseActions(GameObject sender, String eventString)
	{
		// The lock is checked before base.MouseActions, so while a tween runs no input reaches the
		// base class, including the redo button.
		if(m_duringAnimation){
			return;
		}
		
		// p_blocked is read after the base call, so anything the base call does to it applies to
		// this same event.
		base.MouseActions(sender, eventString);
		
		if(p_blocked)
			return;
		
		// Redo is handled before the status-bar return below, so it runs whatever the redo
		// button's parent is.
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		
		// Status-bar children get no hover or pick handling here.
		if(sender.transform.parent == p_statusBar.transform)
			return;
		
		if(ResourceManager.Instance.isTablet)
		{
			if(sender != p_iOSConfirmButton)
			{
				if(eventString == "down" || eventString == "enter")
				{
					// Only one object is highlighted at a time. The previous touch loses its hover
					// state before the new one gains it.
					if(m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
					}
					m_iosClickObj = sender;
					MouseEnter(sender);
					ChangeiOSConfirmButton(true);
				}
			}
			// The confirm button is kept out of the highlight branch above, so pressing it never
			// replaces m_iosClickObj before MouseDown uses it.
			if(sender == p_iOSConfirmButton && eventString == "down")
			{
				MouseDown(m_iosClickObj);
				ChangeiOSConfirmButton(false);
				m_iosClickObj = null;
			}
		}
		else
		{
			// On desktop each event acts at once, and one event string matches at most one of
			// these checks.
			if(eventString == "enter")
			{	
				MouseEnter(sender);
			}
			
			if(eventString == "exit")
			{
				MouseExit(sender);
			}
			
			if(eventString == "down"){
				MouseDown(sender);
			}
		}
	}
	
	/// <summary>
	/// Handles a confirmed pick. m_duringAnimation is set first, so MouseActions ignores input
	/// until a callback clears it. A hand arrow scrolls the row, and anything else is treated as a
	/// tick.
	/// </summary>
	void MouseDown(GameObject sender)
	{	
		m_duringAnimation = true;
		
		// m_glideControl is unset at levels without hands and destroyed after the first tick pick.
		// The first operand then stops the parent comparison, and the sender is treated as a tick.
		if(m_glideControl && sender.transform.parent == m_glideControl.transform)
		{
			// Hides one marker in the middle bar for each scroll and counts the scrolls down.
			// SetGlideControl stops showing the hands once the count reaches 0, so five scrolls
			// are allowed per row.
			m_middleRect.transform.Find(m_glideControlNum.ToString()).gameObject.SetActive(false);
			m_glideControlNum--;
			// The hands and the guide are hidden for the 1.5 s slide. SetGlideControl shows the
			// hands again while scrolls remain.
			m_glideControl.SetActive(false);
			m_guide.SetActive(false);
			
			// The hand's name, set in BuildSectionUI, picks the direction.
			MoveScene(sender.name);
		}
		else
		{
			if(m_glideControl)
			{			
				// The first tick pick ends scrolling for this row, so the hands are removed for
				// good.
				Destroy(m_glideControl);
			}
			
			// Tick names are "0".."10" or "N.5". The name is cut to an int, so a half tick reads
			// the number of the whole tick just left of it.
			m_clickNum = StringToInt(m_lines.transform.Find(((int)(float.Parse(sender.name, System.Globalization.CultureInfo.InvariantCulture))).ToString()).Find("Num").GetComponent<TextMesh>().text);
			// A name longer than two characters is a half tick ("N.5"). A whole-tick name of up to
			// two characters forces the ones state, so the next check compares every digit down to
			// the ones.
			if(sender.name.Length > 2)
			{
			}
			else
			{
				if(m_state != "1")
				{
					m_state = "1";
				}
			}
			
			GameObject tempLabel;
			
			// A new root for each pick. Every branch below parents its digits here, and the Judge
			// coroutines and AddError need it to exist until a match or MoveErrorText destroys it.
			m_moveText = new GameObject("MoveText");
			
			// Builds a blue copy of the picked number, split by place in the same way as the
			// target label, so JudgeNum can compare each place. The child names must match
			// m_labelNum's, because comparison and AddError look the digits up by name.
			if(m_Num[m_currentTest] >= 100000)
			{		
				// For example, tick "3.5" in the first level 1 row reads "300,000", so the flying
				// digits are 3, 0, "0,", 0, 0, 0.
				tempLabel = GameObject.Instantiate(m_labelPrefab.transform.Find("hundredthousand").gameObject);
				tempLabel.SetActive(true);
				tempLabel.name = "hundredthousand";
				tempLabel.transform.position = new Vector3(-1.47f, 0f, 0f);
				// Tick "10" of the first level 1 row gives 1000000, and 1000000 / 100000 % 10000 =
				// 10. That is two characters, so the padding below runs.
				tempLabel.GetComponent<TextMesh>().text = ((m_clickNum / 100000) % 10000).ToString();
				tempLabel.GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.Find("tenthousand").GetComponent<TextMesh>().text = (m_clickNum % 100000 / 10000).ToString();
				tempLabel.transform.Find("tenthousand").GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.Find("thousand").GetComponent<TextMesh>().text = (m_clickNum % 10000 / 1000).ToString() + ",";
				tempLabel.transform.Find("thousand").GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.Find("hundred").GetComponent<TextMesh>().text = (m_clickNum % 1000 / 100).ToString();
				tempLabel.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.Find("ten").GetComponent<TextMesh>().text = (m_clickNum % 100 / 10).ToString();
				tempLabel.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.Find("one").GetComponent<TextMesh>().text = (m_clickNum % 10).ToString();
				tempLabel.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.SetParent(m_moveText.transform);
				tempLabel.transform.Find("tenthousand").SetParent(m_moveText.transform);
				tempLabel.transform.Find("thousand").SetParent(m_moveText.transform);
				tempLabel.transform.Find("hundred").SetParent(m_moveText.transform);
				tempLabel.transform.Find("ten").SetParent(m_moveText.transform);
				tempLabel.transform.Find("one").SetParent(m_moveText.transform);
				
				// If the top place of the pick has more digits than the target shows, the target
				// label gets leading zeros and shifts left 0.4 per extra digit. Both labels then
				// line up and compare digit for digit.
				if(tempLabel.GetComponent<TextMesh>().text.Length > 1)
				{
					for(int i = 0; i < (tempLabel.GetComponent<TextMesh>().text.Length - 1); i++)
					{
						m_labelNum.transform.Find(tempLabel.name).GetComponent<TextMesh>().text = "0" + m_labelNum.transform.Find(tempLabel.name).GetComponent<TextMesh>().text;
						m_labelNum.transform.Find(tempLabel.name).transform.position = new Vector3(m_labelNum.transform.Find(tempLabel.name).transform.position.x - 0.4f, m_labelNum.transform.Find(tempLabel.name).transform.position.y, 0);
					}
					// The flying label moves left once, by 0.4 for each extra character, to line
					// up with the padded target.
					tempLabel.transform.position = new Vector3(tempLabel.transform.position.x - 0.4f * (tempLabel.GetComponent<TextMesh>().text.Length - 1), tempLabel.transform.position.y, 0);
				}
			}
			else if(m_Num[m_currentTest] >= 10000)
			{		
				tempLabel = GameObject.Instantiate(m_labelPrefab.transform.Find("tenthousand").gameObject);
				tempLabel.SetActive(true);
				tempLabel.name = "tenthousand";
				tempLabel.transform.position = new Vector3(-1.18f, 0f, 0f);
				tempLabel.GetComponent<TextMesh>().text = (m_clickNum / 10000).ToString();
				tempLabel.GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.Find("thousand").GetComponent<TextMesh>().text = (m_clickNum % 10000 / 1000).ToString() + ",";
				tempLabel.transform.Find("thousand").GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.Find("hundred").GetComponent<TextMesh>().text = (m_clickNum % 1000 / 100).ToString();
				tempLabel.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.Find("ten").GetComponent<TextMesh>().text = (m_clickNum % 100 / 10).ToString();
				tempLabel.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.Find("one").GetComponent<TextMesh>().text = (m_clickNum % 10).ToString();
				tempLabel.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.SetParent(m_moveText.transform);
				tempLabel.transform.Find("thousand").SetParent(m_moveText.transform);
				tempLabel.transform.Find("hundred").SetParent(m_moveText.transform);
				tempLabel.transform.Find("ten").SetParent(m_moveText.transform);
				tempLabel.transform.Find("one").SetParent(m_moveText.transform);
				
				if(tempLabel.GetComponent<TextMesh>().text.Length > 1)
				{
					for(int i = 0; i < (tempLabel.GetComponent<TextMesh>().text.Length - 1); i++)
					{
						m_labelNum.transform.Find(tempLabel.name).GetComponent<TextMesh>().text = "0" + m_labelNum.transform.Find(tempLabel.name).GetComponent<TextMesh>().text;
						m_labelNum.transform.Find(tempLabel.name).transform.position = new Vector3(m_labelNum.transform.Find(tempLabel.name).transform.position.x - 0.4f, m_labelNum.transform.Find(tempLabel.name).transform.position.y, 0);
					}
					tempLabel.transform.position = new Vector3(tempLabel.transform.position.x - 0.4f * (tempLabel.GetComponent<TextMesh>().text.Length - 1), tempLabel.transform.position.y, 0);
				}
			}
			else if(m_Num[m_currentTest] >= 1000)
			{
				// At level 0, picking tick "4.5" in the first row reads label "4,000", so
				// m_clickNum is 4000 and the flying label reads "4," 0 0 0.
				tempLabel = GameObject.Instantiate(m_labelPrefab.transform.Find("thousand").gameObject);
				tempLabel.SetActive(true);
				tempLabel.name = "thousand";
				// Targets below 10000 also start the flying label 0.8 below the tick number.
				tempLabel.transform.position = new Vector3(-0.84f, -0.8f, 0f);
				tempLabel.GetComponent<TextMesh>().text = (m_clickNum / 1000).ToString() + ",";
				tempLabel.GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.Find("hundred").GetComponent<TextMesh>().text = (m_clickNum % 1000 / 100).ToString();
				tempLabel.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.Find("ten").GetComponent<TextMesh>().text = (m_clickNum % 100 / 10).ToString();
				tempLabel.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.Find("one").GetComponent<TextMesh>().text = (m_clickNum % 10).ToString();
				tempLabel.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.SetParent(m_moveText.transform);
				tempLabel.transform.Find("hundred").SetParent(m_moveText.transform);
				tempLabel.transform.Find("ten").SetParent(m_moveText.transform);
				tempLabel.transform.Find("one").SetParent(m_moveText.transform);
				
				// The thousands text carries a trailing ",", which is why the threshold here is 2
				// rather than 1.
				if(tempLabel.GetComponent<TextMesh>().text.Length > 2)
				{
					for(int i = 0; i < (tempLabel.GetComponent<TextMesh>().text.Length - 1); i++)
					{
						m_labelNum.transform.Find(tempLabel.name).GetComponent<TextMesh>().text = "0" + m_labelNum.transform.Find(tempLabel.name).GetComponent<TextMesh>().text;
						m_labelNum.transform.Find(tempLabel.name).transform.position = new Vector3(m_labelNum.transform.Find(tempLabel.name).transform.position.x - 0.4f, m_labelNum.transform.Find(tempLabel.name).transform.position.y, 0);
					}
					tempLabel.transform.position = new Vector3(tempLabel.transform.position.x - 0.4f * (tempLabel.GetComponent<TextMesh>().text.Length - 1), tempLabel.transform.position.y, 0);
				}
			}
			else if(m_Num[m_currentTest] > 100)
			{
				tempLabel = GameObject.Instantiate(m_labelPrefab.transform.Find("hundred").gameObject);
				tempLabel.SetActive(true);
				tempLabel.name = "hundred";
				tempLabel.transform.position = new Vector3(-0.56f, -0.8f, 0f);
				tempLabel.GetComponent<TextMesh>().text = (m_clickNum / 100).ToString();
				tempLabel.GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.Find("ten").GetComponent<TextMesh>().text = (m_clickNum % 100 / 10).ToString();
				tempLabel.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.Find("one").GetComponent<TextMesh>().text = (m_clickNum % 10).ToString();
				tempLabel.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.SetParent(m_moveText.transform);
				tempLabel.transform.Find("ten").SetParent(m_moveText.transform);
				tempLabel.transform.Find("one").SetParent(m_moveText.transform);
				
				if(tempLabel.GetComponent<TextMesh>().text.Length > 1)
				{
					for(int i = 0; i < (tempLabel.GetComponent<TextMesh>().text.Length - 1); i++)
					{
						m_labelNum.transform.Find(tempLabel.name).GetComponent<TextMesh>().text = "0" + m_labelNum.transform.Find(tempLabel.name).GetComponent<TextMesh>().text;
						m_labelNum.transform.Find(tempLabel.name).transform.position = new Vector3(m_labelNum.transform.Find(tempLabel.name).transform.position.x - 0.4f, m_labelNum.transform.Find(tempLabel.name).transform.position.y, 0);
					}
					tempLabel.transform.position = new Vector3(tempLabel.transform.position.x - 0.4f * (tempLabel.GetComponent<TextMesh>().text.Length - 1), tempLabel.transform.position.y, 0);
				}
			}
			else if(m_Num[m_currentTest] > 10)
			{
				tempLabel = GameObject.Instantiate(m_labelPrefab.transform.Find("ten").gameObject);
				tempLabel.SetActive(true);
				tempLabel.name = "ten";
				tempLabel.transform.position = new Vector3(-0.28f, -0.8f, 0f);
				// This branch builds its digits from the target rather than the pick.
				tempLabel.GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 10).ToString();
				tempLabel.GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.Find("one").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 10).ToString();
				tempLabel.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
				tempLabel.transform.SetParent(m_moveText.transform);
				tempLabel.transform.Find("one").SetParent(m_moveText.transform);
				
				if(tempLabel.GetComponent<TextMesh>().text.Length > 1)
				{
					for(int i = 0; i < (tempLabel.GetComponent<TextMesh>().text.Length - 1); i++)
					{
						m_labelNum.transform.Find(tempLabel.name).GetComponent<TextMesh>().text = "0" + m_labelNum.transform.Find(tempLabel.name).GetComponent<TextMesh>().text;
						m_labelNum.transform.Find(tempLabel.name).transform.position = new Vector3(m_labelNum.transform.Find(tempLabel.name).transform.position.x - 0.4f, m_labelNum.transform.Find(tempLabel.name).transform.position.y, 0);
					}
					tempLabel.transform.position = new Vector3(tempLabel.transform.position.x - 0.4f * (tempLabel.GetComponent<TextMesh>().text.Length - 1), tempLabel.transform.position.y, 0);
				}
			}
			
			// The flying label starts on the picked tick's number and grows to full size as it
			// flies to the target's x at y 3.5, so the digits meet the target label. JudgeNum runs
			// when it arrives.
			m_moveText.transform.position = m_lines.transform.Find(((int)(float.Parse(sender.name, System.Globalization.CultureInfo.InvariantCulture))).ToString()).Find("Num").position;
			// Targets of 1000 and above start smaller. Both sizes grow to 1 in the same 0.5 s as
			// the move.
			if(m_Num[m_currentTest] >= 1000)
			{
				m_moveText.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
			}
			else
			{
				m_moveText.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
			}
			
			// ScaleTo and MoveTo share the same time and ease, so the label reaches full size as
			// it arrives.
			iTween.ScaleTo(m_moveText, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5f));
			// Only the move carries an oncomplete, so JudgeNum runs once per pick, called on this
			// manager's GameObject.
			iTween.MoveTo(m_moveText, iTween.Hash("x", m_labelNum.transform.position.x, "y", 3.50f, "easeType", "linear", "time", 0.5f, "oncomplete", "JudgeNum", "onCompleteTarget", gameObject));
		}
	}
	
	/// <summary>
	/// Hover feedback. A hand lights its "enter" child, while any other sender pulls the guide onto
	/// itself. Name length separates half ticks ("N.5", three characters) from whole ticks ("0" to
	/// "10").
	/// </summary>
	void MouseEnter(GameObject sender)
	{
		if(m_glideControl && sender.transform.parent == m_glideControl.transform)
		{
			sender.transform.Find("enter").gameObject.SetActive(true);
		}
		else
		{
			m_guide.SetActive(true);
			m_guide.transform.position = sender.transform.position;
			if(sender.name.Length > 2)
			{
				m_guide.transform.Find("float").gameObject.SetActive(true);
				m_guide.transform.Find("int").gameObject.SetActive(false);
			}
			else
			{
				m_guide.transform.Find("int").gameObject.SetActive(true);
				m_guide.transform.Find("float").gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Only hands react to exit. The guide is not hidden here; it stays on the last tick until
	/// another enter moves it or MouseDown or ResetScene hides it.
	/// </summary>
	void MouseExit(GameObject sender)
	{
		if(m_glideControl && sender.transform.parent == m_glideControl.transform)
		{
			sender.transform.Find("enter").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Clears the board for the next or repeated test and releases input. m_errorText exists only
	/// after a wrong pick.
	/// </summary>
	protected override void NewTest()
	{
		// Destroying m_parent also removes the rows, frame, block sprites, guide and lower strip
		// parented to it. m_labelNum has no parent and needs its own call.
		Destroy(m_parent);
		Destroy(m_labelNum);
		// m_glideControl is not under m_parent, so it is removed here when it still exists.
		if(m_glideControl)
		{
			Destroy(m_glideControl);
		}
		if(m_errorText)
		{
			Destroy(m_errorText);
		}
		
		// Destroy takes effect only at the end of the frame, so the old objects still exist while
		// BuildSectionUI assigns the new ones to the same fields.
		BuildSectionUI();
		m_duringAnimation = false;
	}

	/// <summary>
	/// Redo counts as a failure once the board is rebuilt, so a test restarted this way does not
	/// advance progress.
	/// </summary>
	private void RedoCurrentTest()
	{
		NewTest();
		// Set after NewTest because BuildSectionUI resets it to true.
		m_currentTestIsCorrect = false;
	}

	/// <summary>
	/// Finish calls this method, and it passes straight to the base class version.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Scores the finished test. Only a correct test advances m_currentTest, so after a failure the
	/// same number is played again. Progress is tests done out of m_maxTest, for example 3 of 7
	/// gives 0.43.
	/// </summary>
	private void Finish()
	{
		// The player was hidden in BuildSectionUI and is shown only for scoring.
		p_player.SetActive(true);
		if(m_currentTestIsCorrect)
		{
			m_currentTest ++;
			float percentSuccess = (float)(m_currentTest) /(float)(m_maxTest);
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentSuccess);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Marks the test as failed and splits the flying number. Digits from the wrong place down turn
	/// red and move under m_errorText. The digits that were correct stay in m_moveText and rise, so
	/// MoveErrorText can tell the two groups apart by what each parent still holds.
	/// </summary>
	void AddError(string str)
	{
		m_currentTestIsCorrect = false;
		
		// Starts at the flying label's position, so the digits moved under it keep their world
		// positions and do not jump.
		m_errorText = new GameObject("ErrorText");
		m_errorText.transform.position = m_moveText.transform.position;
		
		// Each case moves its own place and every lower place, so the error group is always a run
		// of low places, for example "hundred" takes hundred, ten and one.
		switch(str)
		{
		// Find returns null for a place the flying label lacks, and the GetComponent call after it
		// would then throw. The case passed in must therefore be a place that m_moveText holds.
		case "hundredthousand":
			m_moveText.transform.Find("hundredthousand").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("hundredthousand").SetParent(m_errorText.transform);
			
			m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("tenthousand").SetParent(m_errorText.transform);
			
			m_moveText.transform.Find("thousand").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("thousand").SetParent(m_errorText.transform);
			
			m_moveText.transform.Find("hundred").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("hundred").SetParent(m_errorText.transform);
			
			m_moveText.transform.Find("ten").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("ten").SetParent(m_errorText.transform);
			
			m_moveText.transform.Find("one").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("one").SetParent(m_errorText.transform);
			break;
		case "tenthousand":
			m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("tenthousand").SetParent(m_errorText.transform);
			
			m_moveText.transform.Find("thousand").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("thousand").SetParent(m_errorText.transform);
			
			m_moveText.transform.Find("hundred").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("hundred").SetParent(m_errorText.transform);
			
			m_moveText.transform.Find("ten").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("ten").SetParent(m_errorText.transform);
			
			m_moveText.transform.Find("one").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("one").SetParent(m_errorText.transform);
			break;
		case "thousand":
			m_moveText.transform.Find("thousand").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("thousand").SetParent(m_errorText.transform);
			
			m_moveText.transform.Find("hundred").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("hundred").SetParent(m_errorText.transform);
			
			m_moveText.transform.Find("ten").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("ten").SetParent(m_errorText.transform);
			
			m_moveText.transform.Find("one").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("one").SetParent(m_errorText.transform);
			break;
		case "hundred":
			m_moveText.transform.Find("hundred").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("hundred").SetParent(m_errorText.transform);
			
			m_moveText.transform.Find("ten").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("ten").SetParent(m_errorText.transform);
			
			m_moveText.transform.Find("one").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("one").SetParent(m_errorText.transform);
			break;		
		case "ten":
			m_moveText.transform.Find("ten").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("ten").SetParent(m_errorText.transform);
			
			m_moveText.transform.Find("one").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("one").SetParent(m_errorText.transform);
			break;
		case "one":
			m_moveText.transform.Find("one").GetComponent<TextMesh>().color = Color.red;
			m_moveText.transform.Find("one").SetParent(m_errorText.transform);
			break;
		}
		// Only the correct digits left in m_moveText rise, to y 5.1. m_errorText stays where it is
		// until MoveErrorText drops it.
		iTween.MoveTo(m_moveText, iTween.Hash("y", 5.10f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveErrorText", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Callback after the correct digits rise. Any place still in m_moveText was right and turns
	/// green on the target label. The beacon is then placed under the highest wrong digit, and the
	/// wrong digits drop to the walking path before ToFinish.
	/// </summary>
	void MoveErrorText()
	{
		// Presence under m_moveText is the test: AddError did not move a place that matched.
		if(m_moveText.transform.Find("hundredthousand"))
		{
			// Dark green (0, 0.5, 0) is the same match colour the Judge coroutines use.
			m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
		}
		if(m_moveText.transform.Find("tenthousand"))
		{
			m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
		}
		if(m_moveText.transform.Find("thousand"))
		{
			m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
		}
		if(m_moveText.transform.Find("hundred"))
		{
			m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
		}
		if(m_moveText.transform.Find("ten"))
		{
			m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
		}
		if(m_moveText.transform.Find("one"))
		{
			m_labelNum.transform.Find("one").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
		}
		// Destroyed only after the colour checks, because those checks read its children.
		Destroy(m_moveText);
		
		// The else chain stops at the first match, so the beacon follows the largest wrong place.
		if(m_errorText.transform.Find("hundredthousand"))
		{
			// Only x is taken from the digit, and the beacon goes to y 0.
			p_beaconMiddle.transform.position = new Vector3(m_errorText.transform.Find("hundredthousand").position.x, 0, 0);
		}
		else if(m_errorText.transform.Find("tenthousand"))
		{
			p_beaconMiddle.transform.position = new Vector3(m_errorText.transform.Find("tenthousand").position.x, 0, 0);
		}
		else if(m_errorText.transform.Find("thousand"))
		{
			p_beaconMiddle.transform.position = new Vector3(m_errorText.transform.Find("thousand").position.x, 0, 0);
		}
		else if(m_errorText.transform.Find("hundred"))
		{
			p_beaconMiddle.transform.position = new Vector3(m_errorText.transform.Find("hundred").position.x, 0, 0);
		}
		else if(m_errorText.transform.Find("ten"))
		{
			p_beaconMiddle.transform.position = new Vector3(m_errorText.transform.Find("ten").position.x, 0, 0);
		}
		else if(m_errorText.transform.Find("one"))
		{
			p_beaconMiddle.transform.position = new Vector3(m_errorText.transform.Find("one").position.x, 0, 0);
		}
		// The drop ends in ToFinish, so a wrong pick ends the test rather than letting the player
		// try again on this board.
		iTween.MoveTo(m_errorText, iTween.Hash("y", -4.80f, "easeType", "linear", "time", 0.5f, "oncomplete", "ToFinish", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Each Judge coroutine compares the flying digits with the target's digits from the highest
	/// place down to the current place. When all match, the matched digits rise to y 4.3 and turn
	/// green, then the zoom continues. The first mismatch, checked from the top down, goes to
	/// AddError. Digit texts are compared as strings, so the "," on the thousands digit is part of
	/// the match.
	/// </summary>
	IEnumerator hundredthousand()
	{
		// Only six-digit targets have this place. For anything smaller the coroutine ends at once.
		if(m_Num[m_currentTest] >= 100000)
		{
			// The hundredthousand branch only runs when the flying number also has that digit.
			// Otherwise nothing happens, and m_duringAnimation stays set.
			if(m_moveText.transform.Find("hundredthousand"))
			{
				// The texts are compared after any padding from MouseDown, so a flying "10"
				// against a target padded to "04" does not match.
				if(m_moveText.transform.Find("hundredthousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().text)
				{
					iTween.MoveTo(m_moveText.transform.Find("hundredthousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					// Waits out the 0.5 s rise so the target digit turns green only when the
					// flying digit has arrived.
					yield return new WaitForSeconds(0.5f);
					m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					Destroy(m_moveText);
					// For 473812, ResetScene(100000) steps m_state to "10000" and builds ticks
					// 400,000 to 500,000 in steps of 10,000.
					ResetScene(100000);
				}
				else if(m_moveText.transform.Find("hundredthousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().text)
				{
					AddError("hundredthousand");
				}
			}
		}
	}
	
	IEnumerator tenthousand()
	{
		// For six-digit targets the higher place is checked again, because the flying label is
		// rebuilt from the new pick each time.
		if(m_Num[m_currentTest] >= 100000)
		{
			if(m_moveText.transform.Find("hundredthousand"))
			{
				if(m_moveText.transform.Find("hundredthousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().text
				   && m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text)
				{
					iTween.MoveTo(m_moveText.transform.Find("hundredthousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_moveText.transform.Find("tenthousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					Destroy(m_moveText);
					// For 473812 the next row reads 470,000 to 480,000 in steps of 1,000.
					ResetScene(10000);
				}
				else if(m_moveText.transform.Find("hundredthousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().text)
				{
					// The highest place is tested first, so when several places differ, AddError
					// gets the highest one and every lower digit turns red with it.
					AddError("hundredthousand");
				}
				else if(m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text)
				{
					AddError("tenthousand");
				}
			}
		}
		else if(m_Num[m_currentTest] >= 10000)
		{
			// For five-digit targets the check starts at ten-thousands; there is no
			// hundred-thousand place to test.
			if(m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_moveText.transform.Find("tenthousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				Destroy(m_moveText);
				ResetScene(10000);
			}
			else if(m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text)
			{
				AddError("tenthousand");
			}
		}
	}
	
	IEnumerator JudgeThousand()
	{
		if(m_Num[m_currentTest] >= 100000)
		{
			if(m_moveText.transform.Find("hundredthousand"))
			{
				if(m_moveText.transform.Find("hundredthousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().text
				   && m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text
				   && m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
				{
					iTween.MoveTo(m_moveText.transform.Find("hundredthousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_moveText.transform.Find("tenthousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					Destroy(m_moveText);
					// For 473812 the next row reads 473,000 to 474,000 in steps of 100.
					ResetScene(1000);
				}
				else if(m_moveText.transform.Find("hundredthousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().text)
				{
					AddError("hundredthousand");
				}
				else if(m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text)
				{
					AddError("tenthousand");
				}		
				else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
				{
					AddError("thousand");
				}
			}
		}
		else if(m_Num[m_currentTest] >= 10000)
		{
			if(m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text
			   && m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_moveText.transform.Find("tenthousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				Destroy(m_moveText);
				ResetScene(1000);
			}
			else if(m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text)
			{
				AddError("tenthousand");
			}		
			else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
			{
				AddError("thousand");
			}
		}
		else if(m_Num[m_currentTest] >= 1000)
		{
			// At level 0 this is the only comparison for the first row. For 4372, a pick of "4.5"
			// gives "4," against "4,", which matches.
			if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				Destroy(m_moveText);
				// ResetScene then builds 4,000 to 5,000 in steps of 100 and clones thousand block
				// "4".
				ResetScene(1000);
			}
			else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
			{
				// For 4372 a pick of "3.5" gives "3," and sends the thousands place and every
				// place below it to AddError.
				AddError("thousand");
			}
		}
	}
	
	IEnumerator JudgeHundred()
	{
		if(m_Num[m_currentTest] >= 100000)
		{
			if(m_moveText.transform.Find("hundredthousand"))
			{
				if(m_moveText.transform.Find("hundredthousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().text
				   && m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text
				   && m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text
				   && m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
				{
					iTween.MoveTo(m_moveText.transform.Find("hundredthousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_moveText.transform.Find("tenthousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					Destroy(m_moveText);
					// For 473812 the next row reads 473,800 to 473,900 in tens.
					ResetScene(100);
				}
				else if(m_moveText.transform.Find("hundredthousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().text)
				{
					AddError("hundredthousand");
				}
				else if(m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text)
				{
					AddError("tenthousand");
				}
				else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
				{
					AddError("thousand");
				}
				else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
				{
					AddError("hundred");
				}
			}
		}
		else if(m_Num[m_currentTest] >= 10000)
		{
			if(m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text
			   && m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text
			   && m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_moveText.transform.Find("tenthousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				Destroy(m_moveText);
				ResetScene(100);
			}		
			else if(m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text)
			{
				AddError("tenthousand");
			}
			else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
			{
				AddError("thousand");
			}
			else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
			{
				AddError("hundred");
			}
		}
		else if(m_Num[m_currentTest] >= 1000)
		{
			if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text
			   && m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				Destroy(m_moveText);
				ResetScene(100);
			}		
			else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
			{
				AddError("thousand");
			}
			else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
			{
				AddError("hundred");
			}
		}
		else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
		{
			// Targets below 1000 have no thousand place, so only the hundreds digit is compared.
			iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
			Destroy(m_moveText);
			ResetScene(100);
		}
		else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
		{
			AddError("hundred");
		}		
	}
	
	IEnumerator JudgeTen()
	{
		if(m_Num[m_currentTest] >= 100000)
		{
			if(m_moveText.transform.Find("hundredthousand"))
			{
				if(m_moveText.transform.Find("hundredthousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().text
				   && m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text
				   && m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text
				   && m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text
				   && m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text)
				{
					iTween.MoveTo(m_moveText.transform.Find("hundredthousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_moveText.transform.Find("tenthousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_moveText.transform.Find("ten").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					Destroy(m_moveText);
					// For 473812 this builds the ones row 473,810 to 473,820 and strips the half
					// ticks.
					ResetScene(10);
				}
				else if(m_moveText.transform.Find("hundredthousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().text)
				{
					AddError("hundredthousand");
				}
				else if(m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text)
				{
					AddError("tenthousand");
				}
				else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
				{
					AddError("thousand");
				}
				else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
				{
					AddError("hundred");
				}
				else if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text != m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text)
				{
					AddError("ten");
				}
			}
		}
		else if(m_Num[m_currentTest] >= 10000)
		{
			if(m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text
			   && m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text
			   && m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text
			   && m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_moveText.transform.Find("tenthousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_moveText.transform.Find("ten").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				Destroy(m_moveText);
				ResetScene(10);
			}		
			else if(m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text)
			{
				AddError("tenthousand");
			}
			else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
			{
				AddError("thousand");
			}
			else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
			{
				AddError("hundred");
			}
			else if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text != m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text)
			{
				AddError("ten");
			}
		}
		else if(m_Num[m_currentTest] >= 1000)
		{
			if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text
			   && m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text
			   && m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_moveText.transform.Find("ten").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				Destroy(m_moveText);
				ResetScene(10);
			}		
			else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
			{
				AddError("thousand");
			}
			else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
			{
				AddError("hundred");
			}
			else if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text != m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text)
			{
				AddError("ten");
			}
		}
		else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text
		        && m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text)
		{
			iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(m_moveText.transform.Find("ten").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
			m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
			Destroy(m_moveText);
			ResetScene(10);
		}	
		else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
		{
			AddError("hundred");
		}
		else if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text != m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text)
		{
			AddError("ten");
		}
	}
	
	IEnumerator JudgeOne()
	{
		if(m_Num[m_currentTest] >= 100000)
		{
			if(m_moveText.transform.Find("hundredthousand"))
			{
				if(m_moveText.transform.Find("hundredthousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().text
				   && m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text
				   && m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text
				   && m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text
				   && m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text
				   && m_moveText.transform.Find("one").GetComponent<TextMesh>().text == m_labelNum.transform.Find("one").GetComponent<TextMesh>().text)
				{
					iTween.MoveTo(m_moveText.transform.Find("hundredthousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_moveText.transform.Find("tenthousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_moveText.transform.Find("ten").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_moveText.transform.Find("one").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					m_labelNum.transform.Find("one").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
					Destroy(m_moveText);
					// The ones place is last. On a full match the test ends through ToFinish
					// without going through AddError, so m_currentTestIsCorrect keeps its value.
					ToFinish();
				}
				else if(m_moveText.transform.Find("hundredthousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundredthousand").GetComponent<TextMesh>().text)
				{
					AddError("hundredthousand");
				}
				else if(m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text)
				{
					AddError("tenthousand");
				}
				else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
				{
					AddError("thousand");
				}
				else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
				{
					AddError("hundred");
				}
				else if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text != m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text)
				{
					AddError("ten");
				}
				else
				{
					// Every higher place matched, so the ones digit is the one that differs.
					AddError("one");
				}
			}
		}
		else if(m_Num[m_currentTest] >= 10000)
		{
			if(m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text
			   && m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text
			   && m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text
			   && m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text
			   && m_moveText.transform.Find("one").GetComponent<TextMesh>().text == m_labelNum.transform.Find("one").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_moveText.transform.Find("tenthousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_moveText.transform.Find("ten").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_moveText.transform.Find("one").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				m_labelNum.transform.Find("one").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				Destroy(m_moveText);
				ToFinish();
			}		
			else if(m_moveText.transform.Find("tenthousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("tenthousand").GetComponent<TextMesh>().text)
			{
				AddError("tenthousand");
			}
			else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
			{
				AddError("thousand");
			}
			else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
			{
				AddError("hundred");
			}
			else if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text != m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text)
			{
				AddError("ten");
			}
			else
			{
				AddError("one");
			}
		}
		else if(m_Num[m_currentTest] >= 1000)
		{
			// A whole-tick pick at level 0 lands here. For 4372, tick "4" reads 4,000: "4,"
			// matches, but hundred "0" against "3" sends "hundred" to AddError.
			if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text
			   && m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text
			   && m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text
			   && m_moveText.transform.Find("one").GetComponent<TextMesh>().text == m_labelNum.transform.Find("one").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_moveText.transform.Find("ten").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_moveText.transform.Find("one").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				m_labelNum.transform.Find("one").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
				Destroy(m_moveText);
				// A full match ends the test through ToFinish, and Finish scores it as correct.
				ToFinish();
			}		
			else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text)
			{
				AddError("thousand");
			}
			else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
			{
				AddError("hundred");
			}
			else if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text != m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text)
			{
				AddError("ten");
			}
			else
			{
				AddError("one");
			}
		}
		else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text
		        && m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text
		        && m_moveText.transform.Find("one").GetComponent<TextMesh>().text == m_labelNum.transform.Find("one").GetComponent<TextMesh>().text)
		{
			iTween.MoveTo(m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(m_moveText.transform.Find("ten").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(m_moveText.transform.Find("one").gameObject, iTween.Hash("y", 4.30f, "easeType", "linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
			m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
			m_labelNum.transform.Find("one").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f);
			Destroy(m_moveText);
			ToFinish();
		}	
		else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text)
		{
			AddError("hundred");
		}
		else if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text != m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text)
		{
			AddError("ten");
		}
		else
		{
			AddError("one");
		}
		
	}
	
	/// <summary>
	/// iTween callback fired when the picked number reaches the target label. It starts the check
	/// for the current place. The first test is a separate if rather than part of the else chain,
	/// but the "100000" state is never also "10000", so at most one coroutine starts.
	/// </summary>
	void JudgeNum()
	{
		if(m_state == "100000")
		{
			StartCoroutine(hundredthousand());
		}
		if(m_state == "10000")
		{
			StartCoroutine(tenthousand());
		}
		else if(m_state == "1000")
		{
			StartCoroutine(JudgeThousand());
		}
		else if(m_state == "100")
		{
			StartCoroutine(JudgeHundred());
		}
		else if(m_state == "10")
		{
			StartCoroutine(JudgeTen());
		}
		else if(m_state == "1")
		{
			StartCoroutine(JudgeOne());
		}
	}
	
	/// <summary>
	/// Ends the current number. The tick colliders are removed so no further picks land during the
	/// finish animation, the walking path is shown, and the playfield rises before Finish scores
	/// the result.
	/// </summary>
	void ToFinish()
	{
		// Iterating a Transform visits only its direct children, so this strips the whole ticks
		// and half ticks of the current row.
		foreach(Transform t in m_lines.transform)
		{
			if(t.GetComponent<BoxCollider2D>())
			{				
				Destroy(t.GetComponent<BoxCollider2D>());
			}
		}
		// The path is shown before the board rises, so it is visible while the board moves up.
		m_walkingPath.SetActive(true);
		// Raising m_parent moves the row, frame and block sprites together, and Finish runs when
		// the tween completes.
		iTween.MoveTo(m_parent, iTween.Hash("y", 1.00f, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Moves the zoom one place down: advances m_state to the next smaller unit, builds a fresh
	/// tick row spanning the chosen block in steps of T/10, and fades the old row. T is the place
	/// value just confirmed (100000, 10000, 1000, 100 or 10). Input stays blocked until
	/// SetMouseActions runs after the 0.5 s tween.
	/// </summary>
	void ResetScene(int T)
	{
		// The state advances exactly one step per call, so every Judge coroutine that calls
		// ResetScene must match the state it was started for, or a place will be skipped.
		if(m_state == "100000")
		{
			m_state = "10000";
		}
		else if(m_state == "10000")
		{
			m_state = "1000";
		}
		else if(m_state == "1000")
		{
			m_state =  "100";
		}
		else if(m_state == "100")
		{
			m_state = "10";
		}
		else if(m_state == "10")
		{
			m_state = "1";
		}
		
		// Hidden so it does not stay on a tick of the fading row.
		m_guide.SetActive(false);
		
		// The new row starts on top of the old one at a tenth of its size and grows to 1.02 by 1
		// over 0.5 s while the old row fades.
		m_tempLines = GameObject.Instantiate(m_linesPrefab);
		m_tempLines.transform.position = m_lines.transform.position;
		m_tempLines.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		// Parented to m_parent, so it rises with the board in ToFinish and is removed with it in
		// NewTest.
		m_tempLines.transform.SetParent(m_parent.transform);
		for(int i = 0; i < 11; i++)
		{
			
			m_tempLines.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 3;
			// Character size follows the target's length as in BuildSectionUI. Targets below 1000
			// keep the prefab's size.
			if(m_Num[m_currentTest] >= 10000)
			{
				m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.03f;
			}
			else if(m_Num[m_currentTest] >= 1000)
			{
				m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.04f;
			}

			// With T=10 the next row is ones, so the half-step ticks ("N.5") lose their colliders
			// and mouse handlers and each whole tick gets a wider hit box instead. Only the first
			// ten half ticks exist for this, because "10.5" is hidden separately.
			if(T == 10)
			{
				m_tempLines.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().size = new Vector2(1.40f, 2f);
				if(i < 10)
				{
					Destroy(m_tempLines.transform.Find(i.ToString() + ".5").GetComponent<BoxCollider2D>());
					Destroy(m_tempLines.transform.Find(i.ToString() + ".5").GetComponent<OnMouseAction>());
				}
			}
			// The row starts at the target truncated to a multiple of T. Example: target 4372 with
			// T=100 gives 4300 + i*10, so the ticks read 4300 to 4400.
			m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(m_Num[m_currentTest] / T * T + i * (T / 10));
		}
		// x 1.02 is the same row scale MoveScene uses, so rows from either path line up.
		iTween.ScaleTo(m_tempLines, iTween.Hash("x", 1.020f, "y", 1f, "easeType", "linear", "time", 0.5f));
		// The "10.5" half tick is hidden in every row, whatever T is.
		m_tempLines.transform.Find("10.5").gameObject.SetActive(false);
		//Khung mau
		if(T == 1000)
		{//1000,5_0
			// Picks the thousand sprite by the thousands digit, for example 4372 % 10000 / 1000 =
			// 4 gives child "4". The sprite starts at the x of that digit's tick (-6.3 plus 1.4
			// per thousand) and grows toward the centre, so it looks as if the chosen block is
			// being zoomed.
			m_tempSprite = GameObject.Instantiate(m_thousandSpritePrefabs.transform.Find((m_Num[m_currentTest] % 10000 / 1000).ToString()).gameObject);			
			// Block sprites start at a tenth of their size and reach 0.88 by 1, the frame size set
			// in BuildSectionUI, while moving to x 0.
			m_tempSprite.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			// The thousands label still ends in "," (for example "4,"), so "000" is appended to
			// get "4,000". StringToInt then reads that as 4000, which is divided back down to 4,
			// giving x = -6.3 + 5.6.
			m_tempSprite.transform.position = new Vector3(-6.3f + (StringToInt(m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text + "000") * 1.4f / 1000), -2.97f, 0f);
			m_tempSprite.transform.SetParent(m_parent.transform);
			iTween.MoveTo(m_tempSprite, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5f));
			iTween.ScaleTo(m_tempSprite, iTween.Hash("x", 0.88f, "y", 1f, "easeType", "linear", "time", 0.5f));
		}
		else if(T == 100)
		{//1_0_0~9_0_0
			// Child names for the hundred sprites are the hundreds value of the lower four digits.
			// For example 4372 % 10000 / 100 * 100 = 300 gives child "300".
			m_tempSprite = GameObject.Instantiate(m_hundredSpritePrefabs.transform.Find((m_Num[m_currentTest] % 10000 / 100 * 100).ToString()).gameObject);			
			m_tempSprite.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			// int.Parse is enough here because the hundreds label has no comma. For example "3"
			// gives x = -6.3 + 4.2 = -2.1.
			m_tempSprite.transform.position = new Vector3(-6.3f + (int.Parse(m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text) * 1.4f), -2.97f, 0f);
			m_tempSprite.transform.SetParent(m_parent.transform);
			iTween.MoveTo(m_tempSprite, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5f));
			iTween.ScaleTo(m_tempSprite, iTween.Hash("x", 0.88f, "y", 1f, "easeType", "linear", "time", 0.5f));
		}
		else 
		{
			// At the tens step no new block sprite is made. The sprite from the hundreds step is
			// reused, or m_spriteBK if none exists yet, and it is doubled in size to continue the
			// zoom.
			if(!m_tempSprite)
			{
				// m_tempSprite is parented to m_parent, so once NewTest destroys m_parent this
				// field reads as missing and a new test falls back to m_spriteBK.
				m_tempSprite = m_spriteBK;
			}
			iTween.ScaleTo(m_tempSprite, iTween.Hash("x", m_tempSprite.transform.localScale.x * 2f, "y", m_tempSprite.transform.localScale.y * 2f, "easeType", "linear", "time", 0.5f));	
		}
		// The old frame doubles on every step, and with the alpha tween below it grows while it
		// fades.
		iTween.ScaleTo(m_spriteBK, iTween.Hash("x", m_spriteBK.transform.localScale.x * 2f, "y", m_spriteBK.transform.localScale.y * 2f, "easeType", "linear", "time", 0.5f));	
		// At T=10000 the background frame stays opaque, because the same frame is still used for
		// the next (thousand) row. Every finer step fades it.
		if(T < 10000)
		{
			iTween.ColorTo(m_spriteBK, iTween.Hash("A", 0f, "easeType", "linear", "time", 0.5f));	
		}
		// The old row fades but is destroyed only in SetMouseActions, so its colliders stay until
		// then. m_duringAnimation keeps picks from landing on it.
		iTween.ColorTo(m_lines, iTween.Hash("A", 0f, "easeType", "linear", "time", 0.5f));	
		// A move tween with no target values is used here only as a 0.5 s timer, so that
		// SetMouseActions fires after the other tweens finish.
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "SetMouseActions", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Runs after the zoom. It swaps in the new tick row and releases the input lock. m_state has
	/// already advanced, so "100" means a thousand step just finished: the new thousand sprite
	/// replaces the frame. At "1000" and "10000" the frame is kept. Any later step hides it.
	/// </summary>
	void SetMouseActions()
	{
		// Destroying the faded row here rather than in ResetScene lets its fade tween finish
		// first.
		Destroy(m_lines);
		if(m_state == "100")
		{
			Destroy(m_spriteBK);
			// The thousand block sprite becomes the frame, so the next ResetScene scales and fades
			// it the same way as the original frame.
			m_spriteBK = m_tempSprite;
		}
		else if(m_state != "1000" && m_state != "10000")
		{
			// Hidden, not destroyed: it stays under m_parent until NewTest.
			m_spriteBK.SetActive(false);
		}
		m_lines = m_tempLines;
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Scrolls the row by ten ticks. A new row is built off screen on the side of the pressed hand,
	/// and both the old and the new row and frame slide 16 units over 1.5 s. SetGlideControl then
	/// swaps them in.
	/// </summary>
	void MoveScene(string str)
	{
		// The new row gets the same 1.02 by 1 scale ResetScene ends with, and is placed 16 units
		// to the side of the pressed hand.
		m_tempLines = GameObject.Instantiate(m_linesPrefab);
		m_tempLines.transform.localScale = new Vector3(1.02f, 1f, 0.1f);
		m_tempLines.transform.position = new Vector3((str == "RightHand" ? 16f : -16f), m_lines.transform.position.y, 0f);
		m_tempLines.transform.SetParent(m_parent.transform);

		for(int i = 0; i < 11; i++)
		{
			m_tempLines.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 3;
			if(m_Num[m_currentTest] >= 10000)
			{
				m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.03f;
			}
			else if(m_Num[m_currentTest] >= 1000)
			{
				m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.04f;
			}
			// temp1 is re-read on every pass but always points to tick "0" of the old row, so
			// every new tick is offset from the same base value.
			TextMesh temp1 = m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>();		
			TextMesh temp3 = m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>();
			if(m_currentLevel == 3)			
			{
				// The new row is based on the old row's first label. At level 3 ticks are 10000
				// apart and a scroll moves 100000, otherwise 1000 and 10000. For example 20,000
				// with the right hand gives 30,000 to 40,000.
				temp3.text = IntToString(StringToInt(temp1.text) + (str == "RightHand" ? 100000 : -100000) + i * 10000);
			}
			else
			{
				temp3.text = IntToString(StringToInt(temp1.text) + (str == "RightHand" ? 10000 :  -10000) + i * 1000);
			}
		}
		m_tempLines.transform.Find("10.5").gameObject.SetActive(false);
		
		// The new frame uses the same 16-unit side offset as the new row and keeps the old frame's
		// y.
		m_tempSpriteBK = GameObject.Instantiate(m_thousandSpritePrefabs.transform.Find("5_0").gameObject);
		m_tempSpriteBK.transform.SetParent(m_parent.transform);
		m_tempSpriteBK.transform.position = new Vector3((str == "RightHand" ? 16f : -16f), m_spriteBK.transform.position.y, 0f);
		
		// The old row and frame leave toward the opposite side from where the new ones come in, so
		// both pairs move 16 units together.
		iTween.MoveTo(m_lines, iTween.Hash("x", str == "RightHand" ? -16 : 16, "easeType", "linear", "time", 1.500f));
		iTween.MoveTo(m_tempLines, iTween.Hash("x", 0f, "easeType", "linear", "time", 1.500f));
		iTween.MoveTo(m_spriteBK, iTween.Hash("x", str == "RightHand" ? -16 : 16, "easeType", "linear", "time", 1.500f));
		iTween.MoveTo(m_tempSpriteBK, iTween.Hash("x", 0f, "easeType", "linear", "time", 1.500f));
		// A timer tween on this GameObject fires SetGlideControl after the same 1.5 s the slides
		// take.
		iTween.MoveTo(gameObject, iTween.Hash("time", 1.500f, "oncomplete", "SetGlideControl", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Runs after the scroll. The new row and frame become current, and the hands are shown again
	/// while scrolls remain, each checked against the range limits as in BuildSectionUI.
	/// </summary>
	void SetGlideControl()
	{
		// The old row and frame were slid aside, not faded, so they are destroyed now that the new
		// ones are in place.
		Destroy(m_lines);
		m_lines = m_tempLines;
		Destroy(m_spriteBK);
		m_spriteBK = m_tempSpriteBK;
		
		// With no scrolls left the hands stay hidden. m_glideControl itself exists until the first
		// tick pick or NewTest destroys it.
		if(m_glideControlNum > 0)
		{
			m_glideControl.SetActive(true);
			// The same limits as in BuildSectionUI. "1000,000" reads back through StringToInt as
			// 1000000, which hides the right hand.
			if(StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>().text) < (m_currentLevel == 3 ? 10000 : 1000))
			{
				m_leftHand.SetActive(false);
			}
			else
			{
				m_leftHand.SetActive(true);
			}
			
			if(StringToInt(m_lines.transform.Find("10").Find("Num").GetComponent<TextMesh>().text) >= 1000000)
			{
				m_rightHand.SetActive(false);
			}
			else
			{
				m_rightHand.SetActive(true);
			}
		}
		// Released in every case, so ticks can be picked again.
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Formats as it reads: "d,ddd" at 1000 and above. The part before the comma is not grouped, so
	/// 473812 becomes "473,812" and 1000000 becomes "1000,000".
	/// </summary>
	string IntToString(int T)
	{
		if(T >= 1000)
		{
			// The three low digits are built one at a time so that zeros are kept: 4005 gives "4"
			// + ',' + "0" + "0" + "5" = "4,005".
			return (T/1000).ToString() + ',' + (T%1000/100).ToString() + (T%100/10).ToString() + (T%10).ToString();
		}
		else
		{
			// Values below 1000 have no comma and no padding, so 300 stays "300".
			return T.ToString();
		}
	}
	
	/// <summary>
	/// The inverse of IntToString: anything longer than 3 characters must contain a comma, for
	/// example "4,300" gives 4*1000 + 300 = 4300. A plain number over 999 without a comma would not
	/// parse here.
	/// </summary>
	int StringToInt(string T)
	{
		// The branch is chosen by length, not value: "1,000" (five characters) is split, while
		// "999" is parsed directly.
		if(T.Length > 3)
		{
			// The text is split on "," twice, once for each part. "473,812" gives 473*1000 + 812 =
			// 473812.
			return (int.Parse(T.Split(',')[0]) * 1000 + int.Parse(T.Split(',')[1]));
		}
		else 
		{
			return int.Parse(T);
		}
	}
}
