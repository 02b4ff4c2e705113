/*
 * Runs one place-value section. Each round shows a random target number digit by digit at the top,
 * the learner clicks a tick or half-step on an eleven-tick number line, and the clicked value
 * flies up in blue. It is then compared with the target from the highest place down to the place
 * held in m_state. A match zooms the line in one place value through ResetScene and then
 * SetMouseActions, while the ones-place judge or any mismatch ends the round through ToFinish and
 * Finish. On levels 1 to 3, two arrows slide the whole line sideways through MoveScene and
 * SetGlideControl, up to five times per round. Every click sets m_duringAnimation, and only a
 * finished zoom, slide or rebuild clears it, so input is ignored while tweens run.
 */
using UnityEngine;
using Vectrosity;
using System.Collections;
using System.Collections.Generic;

public class UPVNumberLineJourneyManager : SectionManager
{
	

	/// <summary>
	/// Created once for the whole section, because BuildSectionUI only builds it while this is
	/// unset and it is not placed under m_parent. It stays hidden until ToFinish shows it as ground
	/// for the player.
	/// </summary>
	GameObject m_walkingPath;

	/// <summary>
	/// Parent for the target's digit TextMeshes, one child per place, named hundredthousand,
	/// tenthousand, thousand, hundred, ten and one. The judges and MoveErrorText look digits up by
	/// those names, so they must match the blue number's child names.
	/// </summary>
	GameObject m_labelNum;

	/// <summary>
	/// Group holding the blue digits of the clicked value, with the same child names as m_labelNum.
	/// It is destroyed once a judge is done with it, and AddError moves its wrong digits out first.
	/// </summary>
	GameObject m_moveText;

	/// <summary>
	/// Holds the red digits that AddError takes out of m_moveText. It is dropped to the walking
	/// path and destroyed by NewTest when the next round is built.
	/// </summary>
	GameObject m_errorText;

	/// <summary>
	/// m_lines is the number line that can be clicked now. m_tempLines is the replacement built
	/// during a zoom or slide, and it becomes m_lines in SetMouseActions or SetGlideControl once
	/// the old line is destroyed.
	/// </summary>
	GameObject m_lines, m_tempLines;

	/// <summary>
	/// Built once with the walking path and kept for the whole section.
	/// </summary>
	GameObject m_upRect;

	/// <summary>
	/// Lives under m_parent, so it is destroyed and rebuilt with every round.
	/// </summary>
	GameObject m_downRect;

	/// <summary>
	/// m_spriteBK is the picture behind the live line, and m_tempSpriteBK is the one sliding in
	/// during MoveScene. SetGlideControl puts the second in place of the first.
	/// </summary>
	GameObject m_spriteBK, m_tempSpriteBK;

	/// <summary>
	/// Sprite grown during a zoom. After the thousand step, SetMouseActions makes it the new
	/// m_spriteBK. On the ten-thousand and ten steps, ResetScene doubles it, or m_spriteBK, instead
	/// of making a new one.
	/// </summary>
	GameObject m_tempSprite;
	
	/// <summary>
	/// Hover marker placed over the tick under the pointer. Its "int" or "float" child is shown
	/// depending on whether the tick is whole or a half-step.
	/// </summary>
	GameObject m_guide;

	/// <summary>
	/// Per-round container for the line, background sprites, down rect and guide. NewTest clears a
	/// round with one Destroy on it, and ToFinish lifts everything in it together.
	/// </summary>
	GameObject m_parent;

	/// <summary>
	/// Holds the middle rect and both arrows, and exists only on levels 1 to 3. MouseDown destroys
	/// it on the first tick click, and after that Unity's null comparison treats it as null for the
	/// rest of the round.
	/// </summary>
	GameObject m_glideControl;

	/// <summary>
	/// Left arrow. Any arrow press whose name is not "RightHand" slides the line toward lower
	/// values.
	/// </summary>
	GameObject m_leftHand;

	/// <summary>
	/// Right arrow. MoveScene checks for its name "RightHand" to slide toward higher values.
	/// </summary>
	GameObject m_rightHand;

	/// <summary>
	/// Its children are named by the number of slides left, "5" down to "1", and one is hidden per
	/// arrow press.
	/// </summary>
	GameObject m_middleRect;

	/// <summary>
	/// Rounds per section. It sets the size of m_Num and m_randMindNum and divides the progress
	/// sent to the status bar.
	/// </summary>
	private int m_maxTest = 7;

	/// <summary>
	/// Index into m_Num of the round being played. Only Finish raises it, and only after a correct
	/// round.
	/// </summary>
	private int m_currentTest;

	/// <summary>
	/// Becomes false once the round has an error or the learner pressed redo. BuildSectionUI sets
	/// it back to true for each rebuilt round.
	/// </summary>
	private bool m_currentTestIsCorrect;

	/// <summary>
	/// True from a click until the zoom, slide or rebuild it started has ended. While it is set,
	/// MouseActions returns before anything runs, the base class included.
	/// </summary>
	private bool m_duringAnimation;

	/// <summary>
	/// Level read from GameController. Levels 0 and 4 have no arrows and levels 1 to 3 do; levels 3
	/// and 4 use larger steps.
	/// </summary>
	private int m_currentLevel;

	/// <summary>
	/// Target numbers, one per round, drawn once in InitGameVariables.
	/// </summary>
	private int[] m_Num;

	/// <summary>
	/// Place value the next judge checks down to. It is held as the text "100000", "10000", "1000",
	/// "100", "10" or "1", and JudgeNum and ResetScene compare it as a string.
	/// </summary>
	private string m_state;

	/// <summary>
	/// Value read from the clicked tick's label and split into the blue digits.
	/// </summary>
	private int m_clickNum;

	/// <summary>
	/// Arrow presses left this round. BuildSectionUI sets it back to 5, and each press lowers it by
	/// one.
	/// </summary>
	private int m_glideControlNum = 5; 

	/// <summary>
	/// The first tick of the line for each round on levels 1 to 3, counted in ten-thousands, or in
	/// hundred-thousands on level 3.
	/// </summary>
	private int[] m_randMindNum;
	
	/// <summary>
	/// On tablets, the object the last tap highlighted, waiting for the confirm button to act on
	/// it.
	/// </summary>
	GameObject m_iosClickObj;
	
	// Use this for initialization
	void Start () {

		// Builds the shared UI from the base class before this section's own objects.
		base.BuildCommonUI ();

		// The prefabs must be loaded before InitGameVariables, which reads m_BK and m_BK1, and
		// before BuildSectionUI instantiates the rest.
		LoadAssetBundle ();

		// Fills m_Num and m_currentLevel, and BuildSectionUI reads both.
		InitGameVariables ();

		// Must be set before BuildSectionUI, which builds the first round from
		// m_Num[m_currentTest].
		m_currentTest = 0;

		BuildSectionUI ();

	}
	
	// Update is called once per frame
	void Update()
	{

	}

	// Use for load other assets
	GameObject m_walkingPathPrefab;

	/// <summary>
	/// Holds one nested digit group per leading place. BuildSectionUI and MouseDown instantiate the
	/// child that matches the target's size.
	/// </summary>
	GameObject m_labelPrefab;

	/// <summary>
	/// Number-line prefab with whole ticks "0" to "10", each with a "Num" label, plus half-step
	/// children with names like "3.5".
	/// </summary>
	GameObject m_linesPrefab;

	GameObject m_upRectPrefab;

	GameObject m_downRectPrefab;

	/// <summary>
	/// Hover marker with an "int" child and a "float" child.
	/// </summary>
	GameObject m_guidePrefab;

	GameObject m_middleRectPrefab;

	GameObject m_leftHandPrefab;

	GameObject m_rightHandPrefab;

	/// <summary>
	/// Background sprite set. Its "5_0" child is the default picture behind the line, and the
	/// children named by a single digit are used at the thousand zoom.
	/// </summary>
	GameObject m_thousandSpritePrefabs;

	/// <summary>
	/// Children named by a value rounded down to hundreds, such as "5600", used at the hundred
	/// zoom.
	/// </summary>
	GameObject m_hundredSpritePrefabs;

	/// <summary>
	/// Only its sprite is used, copied onto the scene object named "Background".
	/// </summary>
	GameObject m_BK;

	/// <summary>
	/// Instantiated once near the top of the screen in InitGameVariables.
	/// </summary>
	GameObject m_BK1;

	protected override void LoadAssetBundle()
	{
		// A TextMesh is drawn through its MeshRenderer, so each text below gets both this font and
		// the font's own material.
		Font h = ResourceManager.Instance.defaultChineseFont;

		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");

		m_labelPrefab = p_assetBundle.LoadAsset<GameObject>("label");
		// The loaded prefab itself is changed, so every instance made from it later already
		// carries the font.
		m_labelPrefab.GetComponent<TextMesh> ().font = h;
		m_labelPrefab.GetComponent<MeshRenderer> ().material = h.material;
		// The paths follow the prefab's nesting, where each place's object holds the lower places
		// as its children.
		m_labelPrefab.transform.Find ("one").GetComponent<TextMesh> ().font = h;
		m_labelPrefab.transform.Find ("one").GetComponent<MeshRenderer> ().material = h.material;
		m_labelPrefab.transform.Find ("ten").GetComponent<TextMesh> ().font = h;
		m_labelPrefab.transform.Find ("ten").GetComponent<MeshRenderer> ().material = h.material;
		m_labelPrefab.transform.Find ("ten").Find ("one").GetComponent<TextMesh> ().font = h;
		m_labelPrefab.transform.Find ("ten").Find ("one").GetComponent<MeshRenderer> ().material = h.material;
		m_labelPrefab.transform.Find ("hundred").GetComponent<TextMesh> ().font = h;
		m_labelPrefab.transform.Find ("hundred").GetComponent<MeshRenderer> ().material = h.material;
		m_labelPrefab.transform.Find ("hundred").Find ("ten").GetComponent<TextMesh> ().font = h;
		m_labelPrefab.transform.Find ("hundred").Find ("ten").GetComponent<MeshRenderer> ().material = h.material;
		m_labelPrefab.transform.Find ("hundred").Find ("one").GetComponent<TextMesh> ().font = h;
		m_labelPrefab.transform.Find ("hundred").Find ("one").GetComponent<MeshRenderer> ().material = h.material;
		m_labelPrefab.transform.Find ("thousand").GetComponent<TextMesh> ().font = h;
		m_labelPrefab.transform.Find ("thousand").GetComponent<MeshRenderer> ().material = h.material;
		m_labelPrefab.transform.Find ("thousand").Find ("hundred").GetComponent<TextMesh> ().font = h;
		m_labelPrefab.transform.Find ("thousand").Find ("hundred").GetComponent<MeshRenderer> ().material = h.material;
		m_labelPrefab.transform.Find ("thousand").Find ("ten").GetComponent<TextMesh> ().font = h;
		m_labelPrefab.transform.Find ("thousand").Find ("ten").GetComponent<MeshRenderer> ().material = h.material;
		m_labelPrefab.transform.Find ("thousand").Find ("one").GetComponent<TextMesh> ().font = h;
		m_labelPrefab.transform.Find ("thousand").Find ("one").GetComponent<MeshRenderer> ().material = h.material;

		// These label changes also reach every line that BuildSectionUI, ResetScene and MoveScene
		// instantiate later.
		m_linesPrefab = p_assetBundle.LoadAsset<GameObject>("lines14");
		// Covers the eleven whole ticks, "0" to "10", by name.
		for (int i = 0; i <= 10; i++) {
			m_linesPrefab.transform.Find (i.ToString()).Find("Num").GetComponent<TextMesh> ().font = h;
			m_linesPrefab.transform.Find (i.ToString()).Find("Num").GetComponent<MeshRenderer> ().material = h.material;
		}

		m_upRectPrefab = p_assetBundle.LoadAsset<GameObject>("UpRect");

		m_downRectPrefab = p_assetBundle.LoadAsset<GameObject>("DownRect");

		m_guidePrefab = p_assetBundle.LoadAsset<GameObject>("guide");

		m_middleRectPrefab = p_assetBundle.LoadAsset<GameObject>("MiddleRect");

		m_leftHandPrefab = p_assetBundle.LoadAsset<GameObject>("LeftHand");

		m_rightHandPrefab = p_assetBundle.LoadAsset<GameObject>("RightHand");

		m_thousandSpritePrefabs = p_assetBundle.LoadAsset<GameObject>("Thousand");

		m_hundredSpritePrefabs = p_assetBundle.LoadAsset<GameObject>("Hundred"); 

		m_BK = p_assetBundle.LoadAsset<GameObject>("BK5");

		m_BK1 = p_assetBundle.LoadAsset<GameObject>("BK5_1");
	}

	/// <summary>
	/// Makes all m_maxTest numbers at the start. Level 0 uses 100–9999, level 1 uses 10000–99999,
	/// and higher levels use 10000–899999 (the upper limit is excluded for ints).
	/// </summary>
	protected override void InitGameVariables()
	{
		// setup level

		m_currentLevel = GameController.Instance.currentLevel;

		// Both arrays hold one entry per round.
		m_Num = new int[m_maxTest];

		m_randMindNum = new int[m_maxTest];

		// Each pass draws the target for round i and then the line start around it.
		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel == 0) {
				m_Num [i] = Random.Range (100, 10000);
			} else if (m_currentLevel == 1) {
				m_Num[i] = Random.Range(10000, 100000);
			} else {
				m_Num[i] = Random.Range(10000, 900000);
			}
			if (m_currentLevel == 3) {
				// The start of the scrolling line is chosen within ±4 of the number's leading
				// place, clamped at 0. For example, 456789 on level 3 gives a start between 0 and
				// 7 hundred-thousands. Other levels use ten-thousands.
				m_randMindNum [i] = Random.Range (m_Num[i]/100000 - 4 < 0 ? 0 : m_Num[i]/100000 - 4, m_Num[i]/100000 + 4);
			} else {
				// For 45678 on level 1 or 2: 45678 / 10000 = 4, so the start is drawn from 0 up to
				// 7, because the upper bound 8 is excluded. The line can then begin anywhere from
				// 0 to 70,000.
				m_randMindNum [i] = Random.Range (m_Num[i]/10000 - 4 < 0 ? 0 : m_Num[i]/10000 - 4, m_Num[i]/10000 + 4);
			}
			// If a number is the same as the one before it, the same slot is drawn again, so two
			// rounds in a row are never the same.
			if (i > 0 && m_Num[i] == m_Num[i-1]) {
				// Only the previous round is compared, so a number can come back after a different
				// one.
				i--;
			}
		}
	
		// The first round starts as correct, and AddError or a redo clears this.
		m_currentTestIsCorrect = true;

		// set the background

		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;

		// Not kept in a field or placed under m_parent, so NewTest never removes it.
		GameObject bk1 = Object.Instantiate (m_BK1);
		bk1.transform.position = new Vector3 (0, 5.6f, 0);
		}

	/// <summary>
	/// Builds one round around m_Num[m_currentTest]. Start calls it for the first round, and
	/// NewTest calls it for each later round after the old round's objects are destroyed.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// walking path
		if (!m_walkingPath) {

			// up rect
			
			m_upRect = Object.Instantiate(m_upRectPrefab);
			
			m_upRect.transform.position = new Vector3(0, 4.7f, 0);

			m_walkingPath = Object.Instantiate(m_walkingPathPrefab);
			
			m_walkingPath.transform.localScale = new Vector3(1f, 1f, 1f);
			
			m_walkingPath.transform.position = new Vector3(0f, -5.3f, 0f);
		}
		// Hidden during play; ToFinish shows it as ground for the player.
		m_walkingPath.SetActive(false);
		
		// player
		
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		
		// Rests the player on the path: the path's y plus half the player's rendered height. A
		// height of 2, for example, puts its centre 1 above the path.
		p_player.transform.position = new Vector3(-8.6f, (m_walkingPath.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y / 2), 0f);

		// Hidden until Finish shows it.
		p_player.SetActive (false);

		// set glide control

		m_glideControlNum = 5;

		// Marks the fresh round as correct. RedoCurrentTest clears it again after this runs.
		m_currentTestIsCorrect = true;

		// A new container every round. NewTest's single Destroy removes only the objects placed
		// under it.
		m_parent = new GameObject ("Parent");
		// The arrows and the slide counter are built only on levels 1, 2 and 3.
		if (m_currentLevel > 0 && m_currentLevel < 4) {
			// set middle rect

			m_glideControl = new GameObject ("Glide");
			
			m_middleRect = Object.Instantiate (m_middleRectPrefab);
			
			m_middleRect.transform.position = new Vector3 (0f, 4.2f, 0f);
			
			// Parented to the glide group, so hiding or destroying that group also hides or
			// removes it.
			m_middleRect.transform.SetParent (m_glideControl.transform);

			// left hand
			m_leftHand = Object.Instantiate (m_leftHandPrefab);
			// MoveScene compares against this exact name.
			m_leftHand.name = "LeftHand";
			m_leftHand.transform.position = new Vector3 (-7.35f, 3.6f, 0f);
			m_leftHand.transform.SetParent (m_glideControl.transform);
			// Gives the arrow a 2D collider and an OnMouseAction component. ResetScene removes
			// this same pair from half-step ticks to stop them being clicked.
			m_leftHand.AddComponent<BoxCollider2D> ();
			m_leftHand.AddComponent<OnMouseAction> ();
			// The "enter" child is the hover highlight that MouseEnter and MouseExit switch on and
			// off.
			m_leftHand.transform.Find ("enter").gameObject.SetActive (false);

			// right hand
			m_rightHand = Object.Instantiate (m_rightHandPrefab);
			m_rightHand.name = "RightHand";
			m_rightHand.transform.position = new Vector3 (7.35f, 3.6f, 0f);
			m_rightHand.transform.SetParent (m_glideControl.transform);
			m_rightHand.AddComponent<BoxCollider2D> ();
			m_rightHand.AddComponent<OnMouseAction> ();
			m_rightHand.transform.Find ("enter").gameObject.SetActive (false);
		}

		// set label num

		m_labelNum = new GameObject ("labelNum");
		GameObject label;
		// m_state is the place value being judged, and it depends on the number's size and the
		// level. From level 4 judging starts at hundred-thousands, on level 3 at ten-thousands,
		// and otherwise at thousands.
		if (m_Num [m_currentTest] >= 100000) {
			// For 345678 the state is "100000" on level 4, "10000" on level 3 and "1000"
			// otherwise. The first judge then compares one, two or three top digits.
			if(m_currentLevel == 4)
				m_state = "100000";
			else if(m_currentLevel == 3)
				m_state = "10000";
			else
				m_state = "1000";
			// The prefab's "hundredthousand" child already contains the five lower place children.
			label = Object.Instantiate (m_labelPrefab.transform.Find ("hundredthousand").gameObject);
			label.SetActive (true);
			label.name = "hundredthousand";
			// The leading group's x moves left 0.28 for each extra place: -0.28 for two digits,
			// -0.56 for three, -0.84 for four, -1.12 for five and -1.4 for six.
			label.transform.position = new Vector3 (-1.4f, 0f, 0f);
			// The digit children are moved out under m_labelNum so that later code can find each
			// place by name: hundredthousand, tenthousand, thousand, hundred, ten, one.
			label.GetComponent<TextMesh>().text = ((m_Num [m_currentTest] / 100000) % 10000).ToString ();
			// For 345678 the places read 3, then (345678 % 100000) / 10000 = 4, then "5,", 6, 7
			// and 8.
			label.transform.Find ("tenthousand").GetComponent<TextMesh>().text = ((m_Num [m_currentTest] % 100000) / 10000).ToString ();
			// The comma is part of the thousand digit's text, so the blue number adds one too and
			// the judges compare "5," with "5,".
			label.transform.Find ("thousand").GetComponent<TextMesh>().text = ((m_Num [m_currentTest] % 10000) / 1000).ToString () + ",";
			label.transform.Find ("hundred").GetComponent<TextMesh>().text = ((m_Num [m_currentTest] % 1000) / 100).ToString ();
			label.transform.Find ("ten").GetComponent<TextMesh>().text = ((m_Num [m_currentTest] % 100) / 10).ToString ();
			label.transform.Find ("one").GetComponent<TextMesh>().text = ((m_Num [m_currentTest] % 10)).ToString ();
			// SetParent keeps world positions by default, so each digit stays where the prefab
			// placed it after it moves under m_labelNum.
			label.transform.SetParent (m_labelNum.transform);
			label.transform.Find ("tenthousand").SetParent (m_labelNum.transform);
			label.transform.Find ("thousand").SetParent (m_labelNum.transform);
			label.transform.Find ("hundred").SetParent (m_labelNum.transform);
			label.transform.Find ("ten").SetParent (m_labelNum.transform);
			label.transform.Find ("one").SetParent (m_labelNum.transform);
		} else if (m_Num [m_currentTest] >= 10000) {
			if(m_currentLevel == 4)
				m_state = "100000";
			else if(m_currentLevel == 3)
				m_state = "10000";
			else
				m_state = "1000";
			label = Object.Instantiate (m_labelPrefab.transform.Find ("tenthousand").gameObject);
			label.SetActive (true);
			label.name = "tenthousand";
			label.transform.position = new Vector3 (-1.12f, 0f, 0f);
			// The target is below 100000 here, so the division gives one digit; 45678 / 10000 = 4.
			label.GetComponent<TextMesh>().text = ((m_Num [m_currentTest]) / 10000).ToString ();
			label.transform.Find ("thousand").GetComponent<TextMesh>().text = ((m_Num [m_currentTest] % 10000) / 1000).ToString () + ",";
			label.transform.Find ("hundred").GetComponent<TextMesh>().text = ((m_Num [m_currentTest] % 1000) / 100).ToString ();
			label.transform.Find ("ten").GetComponent<TextMesh>().text = ((m_Num [m_currentTest] % 100) / 10).ToString ();
			label.transform.Find ("one").GetComponent<TextMesh>().text = ((m_Num [m_currentTest] % 10)).ToString ();
			label.transform.SetParent (m_labelNum.transform);
			label.transform.Find ("thousand").SetParent (m_labelNum.transform);
			label.transform.Find ("hundred").SetParent (m_labelNum.transform);
			label.transform.Find ("ten").SetParent (m_labelNum.transform);
			label.transform.Find ("one").SetParent (m_labelNum.transform);
		} else if (m_Num [m_currentTest] >= 1000) {
			// Four-digit targets start at the thousand place on every level.
			m_state = "1000";
			label = Object.Instantiate (m_labelPrefab.transform.Find ("thousand").gameObject);
			label.SetActive (true);
			label.name = "thousand";
			label.transform.position = new Vector3 (-0.84f, 0f, 0f);
			label.GetComponent<TextMesh>().text = ((m_Num [m_currentTest]) / 1000).ToString () + ",";
			label.transform.Find ("hundred").GetComponent<TextMesh>().text = ((m_Num [m_currentTest] % 1000) / 100).ToString ();
			label.transform.Find ("ten").GetComponent<TextMesh>().text = ((m_Num [m_currentTest] % 100) / 10).ToString ();
			label.transform.Find ("one").GetComponent<TextMesh>().text = ((m_Num [m_currentTest] % 10)).ToString ();
			label.transform.SetParent (m_labelNum.transform);
			label.transform.Find ("hundred").SetParent (m_labelNum.transform);
			label.transform.Find ("ten").SetParent (m_labelNum.transform);
			label.transform.Find ("one").SetParent (m_labelNum.transform);
		}  else if (m_Num [m_currentTest] >= 100) {
			// Three-digit targets start at the hundred place.
			m_state = "100";
			label = Object.Instantiate (m_labelPrefab.transform.Find ("hundred").gameObject);
			label.SetActive (true);
			label.name = "hundred";
			label.transform.position = new Vector3 (-0.56f, 0f, 0f);
			label.GetComponent<TextMesh>().text = ((m_Num [m_currentTest]) / 100).ToString ();
			label.transform.Find ("ten").GetComponent<TextMesh>().text = ((m_Num [m_currentTest] % 100) / 10).ToString ();
			label.transform.Find ("one").GetComponent<TextMesh>().text = ((m_Num [m_currentTest] % 10)).ToString ();
			label.transform.SetParent (m_labelNum.transform);
			label.transform.Find ("ten").SetParent (m_labelNum.transform);
			label.transform.Find ("one").SetParent (m_labelNum.transform);
		} else if (m_Num [m_currentTest] >= 10) {
			m_state = "10";
			label = Object.Instantiate (m_labelPrefab.transform.Find ("ten").gameObject);
			label.SetActive (true);
			label.name = "ten";
			label.transform.position = new Vector3 (-0.28f, 0f, 0f);
			label.GetComponent<TextMesh>().text = ((m_Num [m_currentTest]) / 10).ToString ();
			label.transform.Find ("one").GetComponent<TextMesh>().text = ((m_Num [m_currentTest] % 10)).ToString ();
			label.transform.SetParent (m_labelNum.transform);
			label.transform.Find ("one").SetParent (m_labelNum.transform);
		}  else {
			m_state = "1";
			label = Object.Instantiate (m_labelPrefab.transform.Find ("one").gameObject);
			label.SetActive (true);
			label.name = "one";
			label.transform.position = m_labelPrefab.transform.position;
			label.GetComponent<TextMesh>().text = ((m_Num [m_currentTest]) / 1).ToString ();
			label.transform.SetParent (m_labelNum.transform);
		}
		// Moving the group moves every digit with it and keeps their spacing.
		m_labelNum.transform.position = new Vector3 (0f, 4.7f, 0f);

		// down rect, guide
		
		m_downRect = Object.Instantiate(m_downRectPrefab);
		
		m_downRect.transform.position = new Vector3(0, -4.5f, 0);

		// Being under m_parent, it is rebuilt each round and lifted by ToFinish.
		m_downRect.transform.SetParent (m_parent.transform);

		m_guide = Object.Instantiate (m_guidePrefab);
		// Hidden until the pointer is over a tick.
		m_guide.SetActive (false);
		m_guide.transform.SetParent (m_parent.transform);
		
		// lines
		
		m_lines = Object.Instantiate(m_linesPrefab);
		
		m_lines.transform.position = new Vector3(0, -3.4f, 0);

		// Sorting order 3 draws the line and its ticks in front of sprites with a lower order in
		// the same layer.
		m_lines.GetComponent<SpriteRenderer>().sortingOrder = 3;
		
		// Eleven ticks, "0" to "10", so ten equal steps span the range shown.
		for (int i = 0; i < 11; i++) {

			m_lines.transform.Find (i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 3;

			// Line labels: levels 1–3 count from the random start in steps of a thousand, or ten
			// thousand on level 3. Level 0 counts 0–10,000 for numbers from 1000 up, and 0–1,000
			// for numbers below 1000.
			if (m_Num [m_currentTest] >= 1000) {
				if (m_Num [m_currentTest] >= 10000) {
					// Targets of 10000 or more get the smaller 0.03 size for labels such as
					// "45,000"; four-digit targets use 0.04.
					m_lines.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().characterSize = 0.03f;
				} else {
					m_lines.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().characterSize = 0.04f;
				}
				// Level 4 skips the random start and always spans 0 to 1,000,000 in
				// hundred-thousand steps.
				if (m_currentLevel < 4) {
					if (m_currentLevel == 1) {
						// A start of 3, for example, gives ticks 30,000, 31,000 … 40,000.
						m_lines.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().text = IntToString (m_randMindNum [m_currentTest] * 10000 + i * 1000);
					} else if (m_currentLevel == 2) {
						m_lines.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().text = IntToString (m_randMindNum [m_currentTest] * 10000 + i * 1000);
					} else if (m_currentLevel == 3) {
						// Level 3 steps in ten-thousands, so a start of 2 gives 200,000, 210,000 …
						// 300,000.
						m_lines.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().text = IntToString (m_randMindNum [m_currentTest] * 100000 + i * 10000);
					} else {
						// Level 0 with a target of 1000 or more gives ticks 0, 1,000 … 10,000.
						m_lines.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().text = IntToString (i * 1000);
					}
				} else {
					m_lines.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().text = IntToString (i * 100000);
				}
			} else if (m_Num [m_currentTest] >= 100) {
				// Targets from 100 to 999 give ticks 0, 100 … 1,000.
				m_lines.transform.Find (i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i * 100);
			} else {
				m_lines.transform.Find (i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i * 10);
			}
		}

		m_lines.transform.SetParent (m_parent.transform);
		
		// set background

		if (m_currentLevel == 0) {

			// Every branch here takes the same "5_0" child, so all levels start with the same
			// background picture.
			m_spriteBK = Object.Instantiate (m_thousandSpritePrefabs.transform.Find ("5_0").gameObject);

		} else if (m_currentLevel < 4) {

			m_spriteBK = Object.Instantiate (m_thousandSpritePrefabs.transform.Find ("5_0").gameObject);

		} else {

			m_spriteBK = Object.Instantiate (m_thousandSpritePrefabs.transform.Find ("5_0").gameObject);

		}

		// A width of 0.88 matches the width ResetScene gives each zoom sprite, so the swap in
		// SetMouseActions keeps the size.
		m_spriteBK.transform.localScale = new Vector3 (0.88f, 1f, 0f);

		// ResetScene also places its zoom sprites at y -2.97.
		m_spriteBK.transform.position = new Vector3 (0f, -2.97f, 0f);

		m_spriteBK.transform.SetParent (m_parent.transform);

		if (m_currentLevel > 0 && m_currentLevel < 4) {
			// Uses the same arrow visibility rule as SetGlideControl.
			if (StringToInt (m_lines.transform.Find ("0").Find ("Num").GetComponent<TextMesh> ().text) < (m_currentLevel == 3 ? 10000 : 1000)) {
				m_leftHand.SetActive (false);
			} else {
				m_leftHand.SetActive (true);
			}
			// Reads the last tick. On level 3, a start of 9 puts tick 10 at 1,000,000 and hides
			// the right arrow from the start.
			if (StringToInt (m_lines.transform.Find ("10").Find ("Num").GetComponent<TextMesh> ().text) >= 1000000) {
				m_rightHand.SetActive (false);
			} else {
				m_rightHand.SetActive (true);
			}
		}

		// On tablets the confirm button starts hidden and appears only after a tap selects
		// something.
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}
		
		// Hides the half-step after tick 10, so half-steps remain only between ticks.
		m_lines.transform.Find ("10.5").gameObject.SetActive (false);

	}
	
	/// <summary>
	/// Input is ignored during any animation. On tablets, a tap only highlights an object, and the
	/// confirm button then carries out a click on it. On desktop, enter, exit and down act
	/// directly.
	/// </summary>
	protected override void MouseActions( GameObject sender, string eventString )
	{
		// Checked before the base call, so no part of the handler runs during an animation.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions(sender, eventString);
		
		if (p_blocked)
		{
			return;
		}
		
		// Redo rebuilds the round and marks it failed, and the same event then carries on through
		// the checks below.
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		
		// Events from status-bar buttons stop here, after the base class has handled them.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		// If we are on the iPad events are a little different
		if(ResourceManager.Instance.isTablet)
		{
			// The confirm button hasn't been pressed
			if(sender != p_iOSConfirmButton)
			{
				// On tablets a tap ("down") or a hover ("enter") only selects.
				if(eventString == "down" || eventString == "enter")
				{
					// Removes the highlight from the object selected before, then selects the new
					// one.
					if(m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
					}
					
					m_iosClickObj = sender;
					
					MouseEnter(sender);
					
					// Shows the confirm button so the selection can be acted on.
					ChangeiOSConfirmButton(true);
				}
			}
			
			// The confirm button has been pressed so an action needs to be performed
			if(sender == p_iOSConfirmButton && eventString == "down")
			{
				// mouse action
				MouseDown(m_iosClickObj);
				
				// The button hides again and the selection is cleared, so each confirm acts on one
				// tap.
				ChangeiOSConfirmButton(false);
				
				m_iosClickObj = null;
			}
		}
		// We are on a computer so no swithcing of objects
		else
		{
			// On desktop each event goes straight to its handler.
			if(eventString == "enter")
			{
				MouseEnter(sender);
			}
			
			if(eventString == "exit")
			{
				MouseExit(sender);
			}
			
			if(eventString == "down")
			{
				MouseDown(sender);
			}
		}
	}

	/// <summary>
	/// Sets m_duringAnimation straight away so that a second click cannot start a second flight or
	/// slide. A press on an arrow uses up one of the m_glideControlNum presses (up to 5) and slides
	/// the line. Any other press removes the arrows for the rest of the round and flies the clicked
	/// value up.
	/// </summary>
	void MouseDown(GameObject sender) {
		// Only SetMouseActions, SetGlideControl and NewTest clear this again, each at the end of
		// the chain this click starts.
		m_duringAnimation = true;
		// A sender whose parent is the glide group is an arrow press; anything else is handled as
		// a tick.
		if (m_glideControl != null && sender.transform.parent == m_glideControl.transform) {
			// With 5 presses left, child "5" is hidden and the count drops to 4, so the last press
			// hides "1".
			m_middleRect.transform.Find(m_glideControlNum.ToString()).gameObject.SetActive(false);
			m_glideControlNum--;
			// The arrows stay hidden during the slide. SetGlideControl shows them again only while
			// presses remain.
			m_glideControl.SetActive (false);
			m_guide.SetActive (false);
			MoveScene(sender.name);
		} else {
			// Once a tick is clicked the arrows are gone for the rest of the round, so the line
			// cannot slide after judging starts.
			if (m_glideControl != null)
				Destroy (m_glideControl);
			// A tick's name is its index, or the index plus ".5" for half-steps. The name is cut
			// to an int, so the value of the whole tick to its left is read, for example "3.5"
			// reads tick 3.
			m_clickNum = StringToInt (m_lines.transform.Find ((((int)float.Parse (sender.name, System.Globalization.CultureInfo.InvariantCulture)).ToString ())).Find ("Num").GetComponent<TextMesh> ().text);
			
			// A half-step tick (name longer than two characters) keeps the current place value. A
			// whole tick moves the judge straight to the ones, so every digit is checked.
			if (sender.name.Length > 2) {
			} else if (m_state != "1") {
				m_state = "1";
			}
			
			// New group that the blue digits move under, so its position and scale can be animated
			// as one.
			m_moveText = new GameObject ("MoveText");
			GameObject moveText;
			// The branch follows the target's size, not the clicked value, so the blue number gets
			// exactly the place names the target label has.
			if (m_Num [m_currentTest] >= 100000) {
				moveText = Object.Instantiate (m_labelPrefab.transform.Find ("hundredthousand").gameObject);
				moveText.SetActive (true);
				moveText.name = "hundredthousand";
				moveText.transform.position = new Vector3 (-1.47f, 0f, 0f);
				// Clicked values can reach 1,000,000, so the top place can hold two digits:
				// 1,000,000 / 100000 = 10.
				moveText.GetComponent<TextMesh>().text = ((m_clickNum / 100000) % 10000).ToString ();
				moveText.GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.Find ("tenthousand").GetComponent<TextMesh>().text = ((m_clickNum % 100000) / 10000).ToString ();
				moveText.transform.Find ("tenthousand").GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.Find ("thousand").GetComponent<TextMesh>().text = ((m_clickNum % 10000) / 1000).ToString () + ",";
				moveText.transform.Find ("thousand").GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.Find ("hundred").GetComponent<TextMesh>().text = ((m_clickNum % 1000) / 100).ToString ();
				moveText.transform.Find ("hundred").GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.Find ("ten").GetComponent<TextMesh>().text = ((m_clickNum % 100) / 10).ToString ();
				moveText.transform.Find ("ten").GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.Find ("one").GetComponent<TextMesh>().text = ((m_clickNum % 10)).ToString ();
				moveText.transform.Find ("one").GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.SetParent (m_moveText.transform);
				moveText.transform.Find ("tenthousand").SetParent (m_moveText.transform);
				moveText.transform.Find ("thousand").SetParent (m_moveText.transform);
				moveText.transform.Find ("hundred").SetParent (m_moveText.transform);
				moveText.transform.Find ("ten").SetParent (m_moveText.transform);
				moveText.transform.Find ("one").SetParent (m_moveText.transform);
				// If the blue number has more digits in its top place than the target label, the
				// target is padded with leading zeros and moved left 0.4 per digit. The digit
				// strings are then the same length when compared. The blue text moves left by the
				// same amount so the two stay lined up.
				if (moveText.GetComponent<TextMesh> ().text.Length > 1) {
					for (int i = 0; i < moveText.GetComponent<TextMesh> ().text.Length - 1; i++) {
						// Take a blue top of "10" against a target digit "3". The loop runs once,
						// the target becomes "03" and moves 0.4 left, so the judge sees "10"
						// against "03" and reports that place as wrong.
						m_labelNum.transform.Find (moveText.name).GetComponent<TextMesh> ().text = "0" + m_labelNum.transform.Find (moveText.name).GetComponent<TextMesh> ().text;
						m_labelNum.transform.Find (moveText.name).transform.position = new Vector3(m_labelNum.transform.Find (moveText.name).transform.position.x - 0.4f, m_labelNum.transform.Find (moveText.name).transform.position.y, 0);
					}
					// In that example the blue group moves left by 0.4 × (2 − 1) = 0.4.
					moveText.transform.position = new Vector3(moveText.transform.position.x - 0.4f * (moveText.GetComponent<TextMesh> ().text.Length - 1), moveText.transform.position.y, 0);
				}
			} else if (m_Num [m_currentTest] >= 10000) {
				moveText = Object.Instantiate (m_labelPrefab.transform.Find ("tenthousand").gameObject);
				moveText.SetActive (true);
				moveText.name = "tenthousand";
				moveText.transform.position = new Vector3 (-1.18f, 0f, 0f);
				// For a target of 45678, clicking the 100,000 tick gives a top of 100000 / 10000 =
				// "10".
				moveText.GetComponent<TextMesh>().text = ((m_clickNum) / 10000).ToString ();
				moveText.GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.Find ("thousand").GetComponent<TextMesh>().text = ((m_clickNum % 10000) / 1000).ToString () + ",";
				moveText.transform.Find ("thousand").GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.Find ("hundred").GetComponent<TextMesh>().text = ((m_clickNum % 1000) / 100).ToString ();
				moveText.transform.Find ("hundred").GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.Find ("ten").GetComponent<TextMesh>().text = ((m_clickNum % 100) / 10).ToString ();
				moveText.transform.Find ("ten").GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.Find ("one").GetComponent<TextMesh>().text = ((m_clickNum % 10)).ToString ();
				moveText.transform.Find ("one").GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.SetParent (m_moveText.transform);
				moveText.transform.Find ("thousand").SetParent (m_moveText.transform);
				moveText.transform.Find ("hundred").SetParent (m_moveText.transform);
				moveText.transform.Find ("ten").SetParent (m_moveText.transform);
				moveText.transform.Find ("one").SetParent (m_moveText.transform);
				if (moveText.GetComponent<TextMesh> ().text.Length > 1) {
					for (int i = 0; i < moveText.GetComponent<TextMesh> ().text.Length - 1; i++) {
						m_labelNum.transform.Find (moveText.name).GetComponent<TextMesh> ().text = "0" + m_labelNum.transform.Find (moveText.name).GetComponent<TextMesh> ().text;
						m_labelNum.transform.Find (moveText.name).transform.position = new Vector3(m_labelNum.transform.Find (moveText.name).transform.position.x - 0.4f, m_labelNum.transform.Find (moveText.name).transform.position.y, 0);
					}
					moveText.transform.position = new Vector3(moveText.transform.position.x - 0.4f * (moveText.GetComponent<TextMesh> ().text.Length - 1), moveText.transform.position.y, 0);
				}
			} else if (m_Num [m_currentTest] >= 1000) {
				moveText = Object.Instantiate (m_labelPrefab.transform.Find ("thousand").gameObject);
				moveText.SetActive (true);
				moveText.name = "thousand";
				moveText.transform.position = new Vector3 (-0.84f, -0.8f, 0f);
				// The text ends with a comma, so "5," is a single digit and the padding test below
				// starts at length 2. "10," pads once, turning the target "5," into "05,".
				moveText.GetComponent<TextMesh>().text = ((m_clickNum) / 1000).ToString () + ",";
				moveText.GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.Find ("hundred").GetComponent<TextMesh>().text = ((m_clickNum % 1000) / 100).ToString ();
				moveText.transform.Find ("hundred").GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.Find ("ten").GetComponent<TextMesh>().text = ((m_clickNum % 100) / 10).ToString ();
				moveText.transform.Find ("ten").GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.Find ("one").GetComponent<TextMesh>().text = ((m_clickNum % 10)).ToString ();
				moveText.transform.Find ("one").GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.SetParent (m_moveText.transform);
				moveText.transform.Find ("hundred").SetParent (m_moveText.transform);
				moveText.transform.Find ("ten").SetParent (m_moveText.transform);
				moveText.transform.Find ("one").SetParent (m_moveText.transform);
				if (moveText.GetComponent<TextMesh> ().text.Length > 2) {
					for (int i = 0; i < moveText.GetComponent<TextMesh> ().text.Length - 2; i++) {
						m_labelNum.transform.Find (moveText.name).GetComponent<TextMesh> ().text = "0" + m_labelNum.transform.Find (moveText.name).GetComponent<TextMesh> ().text;
						m_labelNum.transform.Find (moveText.name).transform.position = new Vector3(m_labelNum.transform.Find (moveText.name).transform.position.x - 0.4f, m_labelNum.transform.Find (moveText.name).transform.position.y, 0);
					}
					moveText.transform.position = new Vector3(moveText.transform.position.x - 0.4f * (moveText.GetComponent<TextMesh> ().text.Length - 2), moveText.transform.position.y, 0);
				}
			} else if (m_Num [m_currentTest] >= 100) {
				moveText = Object.Instantiate (m_labelPrefab.transform.Find ("hundred").gameObject);
				moveText.SetActive (true);
				moveText.name = "hundred";
				moveText.transform.position = new Vector3 (-0.56f, -0.8f, 0f);
				// For a target of 345 on the 0 to 1,000 line, the 1,000 tick gives 1000 / 100 =
				// "10".
				moveText.GetComponent<TextMesh>().text = ((m_clickNum) / 100).ToString ();
				moveText.GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.Find ("ten").GetComponent<TextMesh>().text = ((m_clickNum % 100) / 10).ToString ();
				moveText.transform.Find ("ten").GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.Find ("one").GetComponent<TextMesh>().text = ((m_clickNum % 10)).ToString ();
				moveText.transform.Find ("one").GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.SetParent (m_moveText.transform);
				moveText.transform.Find ("ten").SetParent (m_moveText.transform);
				moveText.transform.Find ("one").SetParent (m_moveText.transform);
				if (moveText.GetComponent<TextMesh> ().text.Length > 1) {
					for (int i = 0; i < moveText.GetComponent<TextMesh> ().text.Length - 1; i++) {
						m_labelNum.transform.Find (moveText.name).GetComponent<TextMesh> ().text = "0" + m_labelNum.transform.Find (moveText.name).GetComponent<TextMesh> ().text;
						m_labelNum.transform.Find (moveText.name).transform.position = new Vector3(m_labelNum.transform.Find (moveText.name).transform.position.x - 0.4f, m_labelNum.transform.Find (moveText.name).transform.position.y, 0);
					}
					moveText.transform.position = new Vector3(moveText.transform.position.x - 0.4f * (moveText.GetComponent<TextMesh> ().text.Length - 1), moveText.transform.position.y, 0);
				}
			} else if (m_Num [m_currentTest] > 10) {
				moveText = Object.Instantiate (m_labelPrefab.transform.Find ("ten").gameObject);
				moveText.SetActive (true);
				moveText.name = "ten";
				moveText.transform.position = new Vector3 (-0.28f, -0.8f, 0f);
				// This branch reads from the target number, not the clicked tick.
				moveText.GetComponent<TextMesh>().text = ((m_Num [m_currentTest]) / 10).ToString ();
				moveText.GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.Find ("one").GetComponent<TextMesh>().text = ((m_Num [m_currentTest] % 10)).ToString ();
				moveText.transform.Find ("one").GetComponent<TextMesh>().color = Color.blue;
				moveText.transform.SetParent (m_moveText.transform);
				moveText.transform.Find ("one").SetParent (m_moveText.transform);
				if (moveText.GetComponent<TextMesh> ().text.Length > 1) {
					for (int i = 0; i < moveText.GetComponent<TextMesh> ().text.Length - 1; i++) {
						m_labelNum.transform.Find (moveText.name).GetComponent<TextMesh> ().text = "0" + m_labelNum.transform.Find (moveText.name).GetComponent<TextMesh> ().text;
						m_labelNum.transform.Find (moveText.name).transform.position = new Vector3(m_labelNum.transform.Find (moveText.name).transform.position.x - 0.4f, m_labelNum.transform.Find (moveText.name).transform.position.y, 0);
					}
					moveText.transform.position = new Vector3(moveText.transform.position.x - 0.4f * (moveText.GetComponent<TextMesh> ().text.Length - 1), moveText.transform.position.y, 0);
				}
			}
			// The group starts on the clicked tick's label, found with the same whole-tick cut
			// used for m_clickNum.
			m_moveText.transform.position = m_lines.transform.Find ((((int)float.Parse (sender.name, System.Globalization.CultureInfo.InvariantCulture)).ToString ())).Find ("Num").position;
			if (m_Num [m_currentTest] >= 1000) {
				// Targets of 1000 or more start at 0.4 scale and smaller ones at 0.6; both grow to
				// 1 during the 0.5 s flight.
				m_moveText.transform.localScale = new Vector3 (0.4f, 0.4f, 1f);
			} else {
				m_moveText.transform.localScale = new Vector3 (0.6f, 0.6f, 1f);
			}
			iTween.ScaleTo (m_moveText, iTween.Hash ("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5));
			// The blue number flies up to the target label. JudgeNum runs once it gets there.
			iTween.MoveTo (m_moveText, iTween.Hash ("x", m_labelNum.transform.position.x, "y", 3.5f, "easeType", "linear", "time", 0.5, "oncomplete", "JudgeNum", "onCompleteTarget", this.gameObject));
		}
	}

	/// <summary>
	/// Hovering an arrow lights its "enter" child; hovering anything else moves the guide onto it.
	/// </summary>
	void MouseEnter(GameObject sender) {
		if (m_glideControl != null && sender.transform.parent == m_glideControl.transform) {
			sender.transform.Find ("enter").gameObject.SetActive (true);
		} else {
			m_guide.SetActive (true);
			m_guide.transform.position = sender.transform.position;
			// Half-step names such as "3.5" are longer than two characters. "10" has two, so it
			// counts as a whole tick, the same as in MouseDown.
			if (sender.name.Length > 2) {
				m_guide.transform.Find ("float").gameObject.SetActive (true);
				m_guide.transform.Find ("int").gameObject.SetActive (false);
			} else {
				m_guide.transform.Find ("int").gameObject.SetActive (true);
				m_guide.transform.Find ("float").gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Only arrows react to exit. The guide stays where it was until the next hover, or until
	/// ResetScene or an arrow press hides it.
	/// </summary>
	void MouseExit(GameObject sender) {
		if (m_glideControl != null && sender.transform.parent == m_glideControl.transform) {
			sender.transform.Find ("enter").gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// Rebuilds the round for the current number. m_currentTest is not changed here.
	/// </summary>
	protected override void NewTest()
	{
		// run the same initialisation stuff as we do for a new section
		Destroy(m_parent);
		// Destroying m_parent removes the old round's line, background sprites, down rect and
		// guide in one call.
		Destroy(m_labelNum);
		// Unity's null comparison is true for a destroyed object, so a glide group already removed
		// by a tick click is skipped.
		if (m_glideControl != null)
			Destroy(m_glideControl);
		if (m_errorText != null)
			Destroy(m_errorText);
		// Builds from m_Num[m_currentTest], which Finish may have advanced.
		BuildSectionUI ();
		// Input opens again only once the rebuild is done.
		m_duringAnimation = false;
	}
	
	// This assumes that the player failed and wants to be shown how to complete the test correctly
	void RedoCurrentTest()
	{
		// this test was not completed without showing the player how to do it
		NewTest();
		// Must come after NewTest, because BuildSectionUI inside it sets the flag back to true.
		m_currentTestIsCorrect = false;
	}
	
	void UpdatePlayerOnFailure()
	{
		// Only passes the call on to the base class.
		base.UpdatePlayerOnFailure();
	}


	/// <summary>
	/// The round counter only goes up on a correct round, so a failed round is played again with
	/// the same number. The percent passed to the status bar is the number of correct rounds over
	/// m_maxTest, for example 3/7 ≈ 0.43.
	/// </summary>
	void Finish() {
		// Shown now, after BuildSectionUI hid it at the start of the round.
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) 
		{
			// A correct round moves on to the next number. A failed one leaves the index alone, so
			// the same number is built again.
			m_currentTest ++;
			float percent = (float)m_currentTest/(float)m_maxTest;
			
			// update the player and status bar on success
			UpdatePlayerOnSuccess();
			// The base class gets the share of rounds completed so far.
			UpdateStatusBarOnSuccess( percent );
		} 
		else 
		{
			// update the player
			UpdatePlayerOnFailure();
			
			// update the status bar
			UpdateStatusBarOnFailure( );
		}
	}

	/// <summary>
	/// Marks the round as failed. Digits from the wrong place downward are turned red and moved
	/// under a separate ErrorText object. The rest of the blue number rises first, then
	/// MoveErrorText runs.
	/// </summary>
	void AddError(string str) {

		// This test wasn't correct completed
		m_currentTestIsCorrect = false;

		// set errorText
		m_errorText = new GameObject ("ErrorText");
		// The error group starts at the blue group's position, so the digits moved into it keep
		// their place on screen.
		m_errorText.transform.position = m_moveText.transform.position;
		// Each case moves the named place and every lower one. For a six-digit target and
		// "thousand", the thousand, hundred, ten and one digits turn red, while hundredthousand
		// and tenthousand stay blue in m_moveText.
		switch (str) {
		case "hundredthousand":
			m_moveText.transform.Find ("hundredthousand").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("hundredthousand").SetParent (m_errorText.transform);
			m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("tenthousand").SetParent (m_errorText.transform);
			m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("thousand").SetParent (m_errorText.transform);
			m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("hundred").SetParent (m_errorText.transform);
			m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("ten").SetParent (m_errorText.transform);
			m_moveText.transform.Find ("one").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("one").SetParent (m_errorText.transform);
			break;
		case "tenthousand":
			m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("tenthousand").SetParent (m_errorText.transform);
			m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("thousand").SetParent (m_errorText.transform);
			m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("hundred").SetParent (m_errorText.transform);
			m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("ten").SetParent (m_errorText.transform);
			m_moveText.transform.Find ("one").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("one").SetParent (m_errorText.transform);
			break;
		case "thousand":
			m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("thousand").SetParent (m_errorText.transform);
			m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("hundred").SetParent (m_errorText.transform);
			m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("ten").SetParent (m_errorText.transform);
			m_moveText.transform.Find ("one").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("one").SetParent (m_errorText.transform);
			break;
		case "hundred":
			m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("hundred").SetParent (m_errorText.transform);
			m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("ten").SetParent (m_errorText.transform);
			m_moveText.transform.Find ("one").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("one").SetParent (m_errorText.transform);
			break;
		case "ten":
			m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("ten").SetParent (m_errorText.transform);
			m_moveText.transform.Find ("one").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("one").SetParent (m_errorText.transform);
			break;
		case "one":
			m_moveText.transform.Find ("one").GetComponent<TextMesh> ().color = Color.red;
			m_moveText.transform.Find ("one").SetParent (m_errorText.transform);
			break;
		}
		// Only the digits still in m_moveText rise; the red group stays put until MoveErrorText
		// drops it.
		iTween.MoveTo (m_moveText, iTween.Hash ("y", 5.1f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveErrorText", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// The correct digits still left in the blue number turn the target's digits green. The wrong
	/// digits then drop to the walking path. The beacon is placed over the highest wrong digit, and
	/// ToFinish runs after that.
	/// </summary>
	void MoveErrorText() {
		// A place still present in m_moveText was above the error, so the matching target digit
		// turns green.
		if (m_moveText.transform.Find ("hundredthousand")) {
			m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
		}
		if (m_moveText.transform.Find ("tenthousand")) {
			m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
		}
		if (m_moveText.transform.Find ("thousand")) {
			m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
		}
		if (m_moveText.transform.Find ("hundred")) {
			m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
		}
		if (m_moveText.transform.Find ("ten")) {
			m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
		}
		if (m_moveText.transform.Find ("one")) {
			m_labelNum.transform.Find ("one").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
		}
		Destroy (m_moveText);
		// Checked from the highest place down, so the beacon sits over the leftmost red digit.
		if (m_errorText.transform.Find ("hundredthousand")) {
			p_beaconMiddle.transform.position = new Vector3(m_errorText.transform.Find ("hundredthousand").position.x, 0, 0);
		} else if (m_errorText.transform.Find ("tenthousand")) {
			p_beaconMiddle.transform.position = new Vector3(m_errorText.transform.Find ("tenthousand").position.x, 0, 0);
		} else if (m_errorText.transform.Find ("thousand")) {
			p_beaconMiddle.transform.position = new Vector3(m_errorText.transform.Find ("thousand").position.x, 0, 0);
		} else if (m_errorText.transform.Find ("hundred")) {
			p_beaconMiddle.transform.position = new Vector3(m_errorText.transform.Find ("hundred").position.x, 0, 0);
		} else if (m_errorText.transform.Find ("ten")) {
			p_beaconMiddle.transform.position = new Vector3(m_errorText.transform.Find ("ten").position.x, 0, 0);
		} else if (m_errorText.transform.Find ("one")) {
			p_beaconMiddle.transform.position = new Vector3(m_errorText.transform.Find ("one").position.x, 0, 0);
		}
		// The round then ends through ToFinish and Finish with m_currentTestIsCorrect false, so
		// the same number is played again.
		iTween.MoveTo (m_errorText, iTween.Hash ("y", -4.8f, "easeType", "linear", "time", 0.5, "oncomplete", "ToFinish", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// These judges compare the blue number's digits with the target, from the highest place down
	/// to the current one. If all match, the digits rise to the label and turn green, then the line
	/// zooms. Otherwise the first wrong place, and every place below it, is shown in red.
	/// </summary>
	IEnumerator hundredthousand() {
		// Only BuildSectionUI on level 4 sets m_state to "100000", so this judge runs only there,
		// with the line in hundred-thousand steps.
		if (m_Num [m_currentTest] >= 100000) {
			// The child exists whenever the target has six digits, because MouseDown built the
			// blue number in the same branch.
			if (m_moveText.transform.Find ("hundredthousand")) {
				if (m_moveText.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text) {
					// The matching digit rises to y 4.3 over 0.5 s, the same time the wait below
					// allows.
					iTween.MoveTo (m_moveText.transform.Find ("hundredthousand").gameObject, iTween.Hash ("y", 4f + 0.3f, "easeType", "linear", "time", 0.5));
					yield return new WaitForSeconds (0.5f);
					m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					Destroy (m_moveText);
					// Zooms to ten-thousand steps. For 345678 the new ticks read 300,000, 310,000
					// … 400,000.
					ResetScene (100000);
				} else if (m_moveText.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text) {
					AddError ("hundredthousand");
				}
			}
		} else if (m_clickNum < 100000) {
			// A five-digit target has no hundred-thousand digit, so any click below 100,000
			// passes. On the 0 to 1,000,000 line that is tick 0 or the half-step after it.
			yield return new WaitForSeconds (0.5f);
			Destroy (m_moveText);
			ResetScene (100000);
		} else {
			// A click of 100,000 or more is wrong at the top of a five-digit target, so the error
			// starts at its ten-thousand digit.
			AddError ("tenthousand");
		}
	}

	/// <summary>
	/// Runs when m_state is "10000": from the start on level 3, or after the first zoom on level 4.
	/// </summary>
	IEnumerator tenthousand() {
		if (m_Num [m_currentTest] >= 100000) {
			if (m_moveText.transform.Find ("hundredthousand")) {
				// Both top places must match; otherwise the first mismatch from the top is
				// reported.
				if (m_moveText.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text) {
					iTween.MoveTo (m_moveText.transform.Find ("hundredthousand").gameObject, iTween.Hash ("y", 4f + 0.3f, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_moveText.transform.Find ("tenthousand").gameObject, iTween.Hash ("y", 4f + 0.3f, "easeType", "linear", "time", 0.5));
					yield return new WaitForSeconds (0.5f);
					m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					Destroy (m_moveText);
					ResetScene (10000);
				} else if (m_moveText.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text) {
					AddError ("hundredthousand");
				} else if (m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text) {
					AddError ("tenthousand");
				}
			}
		} else if (m_Num [m_currentTest] >= 10000) {
			// A five-digit target has only its ten-thousand digit to check here.
			if (m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (m_moveText.transform.Find ("tenthousand").gameObject, iTween.Hash ("y", 4f + 0.3f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds (0.5f);
				m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				Destroy (m_moveText);
				// For 45678 the next line reads 40,000, 41,000 … 50,000.
				ResetScene (10000);
			} else if (m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text) {
				AddError ("tenthousand");
			}
		}
	}

	/// <summary>
	/// Same pattern one place lower. The rise to 3.95 + 0.35 also ends at y 4.3.
	/// </summary>
	IEnumerator JudgeThousand() {
		if (m_Num [m_currentTest] >= 100000) {
			if (m_moveText.transform.Find ("hundredthousand")) {
				// Both thousand texts carry their comma, so "5," is compared with "5,".
				if (m_moveText.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text) {
					iTween.MoveTo (m_moveText.transform.Find ("hundredthousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_moveText.transform.Find ("tenthousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_moveText.transform.Find ("thousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					yield return new WaitForSeconds (0.5f);
					m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					Destroy (m_moveText);
					// For 345678 the next line reads 345,000, 345,100 … 346,000.
					ResetScene (1000);
				} else if (m_moveText.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text) {
					AddError ("hundredthousand");
				} else if (m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text) {
					AddError ("tenthousand");
				} else if (m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text) {
					AddError ("thousand");
				}
			}
		} else if (m_Num [m_currentTest] >= 10000) {
			if (m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (m_moveText.transform.Find ("tenthousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_moveText.transform.Find ("thousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds (0.5f);
				m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				Destroy (m_moveText);
				ResetScene (1000);
			} else if (m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text) {
				AddError ("tenthousand");
			} else if (m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text) {
				AddError ("thousand");
			}
		} else if (m_Num [m_currentTest] >= 1000) {
			// A four-digit target has only its thousand digit to compare.
			if (m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (m_moveText.transform.Find ("thousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds (0.5f);
				m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				Destroy (m_moveText);
				// For 4567 the next line reads 4,000, 4,100 … 5,000.
				ResetScene (1000);
			} else if (m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text) {
				AddError ("thousand");
			}
		}
	}

	IEnumerator JudgeHundred() {
		if (m_Num [m_currentTest] >= 100000) {
			if (m_moveText.transform.Find ("hundredthousand")) {
				// All four places, from the top down to the hundred, must match before the line
				// zooms.
				if (m_moveText.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text) {
					iTween.MoveTo (m_moveText.transform.Find ("hundredthousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_moveText.transform.Find ("tenthousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_moveText.transform.Find ("thousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_moveText.transform.Find ("hundred").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					yield return new WaitForSeconds (0.5f);
					m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					Destroy (m_moveText);
					// For 345678 the next line reads 345,600, 345,610 … 345,700.
					ResetScene (100);
				} else if (m_moveText.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text) {
					// The chain reports only the highest wrong place, and AddError takes every
					// lower place with it.
					AddError ("hundredthousand");
				} else if (m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text) {
					AddError ("tenthousand");
				} else if (m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text) {
					AddError ("thousand");
				} else if (m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text) {
					AddError ("hundred");
				}
			}
		} else if (m_Num [m_currentTest] >= 10000) {
			if (m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (m_moveText.transform.Find ("tenthousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_moveText.transform.Find ("thousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_moveText.transform.Find ("hundred").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds (0.5f);
				m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				Destroy (m_moveText);
				ResetScene (100);
			} else if (m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text) {
				AddError ("tenthousand");
			} else if (m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text) {
				AddError ("thousand");
			} else if (m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text) {
				AddError ("hundred");
			}
		} else if (m_Num [m_currentTest] >= 1000) {
			if (m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (m_moveText.transform.Find ("thousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_moveText.transform.Find ("hundred").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds (0.5f);
				m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				Destroy (m_moveText);
				ResetScene (100);
			} else if (m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text) {
				AddError ("thousand");
			} else if (m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text) {
				AddError ("hundred");
			}
		} else if (m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text) {
			// For 345 with a click on half-step "3.5", tick 3 reads 300, the hundred digits "3"
			// match, and the line zooms to 300, 310 … 400.
			iTween.MoveTo (m_moveText.transform.Find ("hundred").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
			yield return new WaitForSeconds (0.5f);
			m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
			Destroy (m_moveText);
			ResetScene (100);
		} else if (m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text) {
			AddError ("hundred");
		}
	}

	IEnumerator JudgeTen() {
		if (m_Num [m_currentTest] >= 100000) {
			if (m_moveText.transform.Find ("hundredthousand")) {
				// Every place down to the ten must match; the ones digit is left for JudgeOne.
				if (m_moveText.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().text) {
					iTween.MoveTo (m_moveText.transform.Find ("hundredthousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_moveText.transform.Find ("tenthousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_moveText.transform.Find ("thousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_moveText.transform.Find ("hundred").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_moveText.transform.Find ("ten").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					yield return new WaitForSeconds (0.5f);
					m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					Destroy (m_moveText);
					// For 345678 the next line reads 345,670, 345,671 … 345,680, and this last
					// zoom also turns off half-step clicks.
					ResetScene (10);
				} else if (m_moveText.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text) {
					AddError ("hundredthousand");
				} else if (m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text) {
					AddError ("tenthousand");
				} else if (m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text) {
					AddError ("thousand");
				} else if (m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text) {
					AddError ("hundred");
				} else if (m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().text) {
					AddError ("ten");
				}
			}
		} else if (m_Num [m_currentTest] >= 10000) {
			if (m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (m_moveText.transform.Find ("tenthousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_moveText.transform.Find ("thousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_moveText.transform.Find ("hundred").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_moveText.transform.Find ("ten").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds (0.5f);
				m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				Destroy (m_moveText);
				ResetScene (10);
			} else if (m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text) {
				AddError ("tenthousand");
			} else if (m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text) {
				AddError ("thousand");
			} else if (m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text) {
				AddError ("hundred");
			} else if (m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().text) {
				AddError ("ten");
			}
		} else if (m_Num [m_currentTest] >= 1000) {
			if (m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (m_moveText.transform.Find ("thousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_moveText.transform.Find ("hundred").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_moveText.transform.Find ("ten").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds (0.5f);
				m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				Destroy (m_moveText);
				ResetScene (10);
			} else if (m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text) {
				AddError ("thousand");
			} else if (m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text) {
				AddError ("hundred");
			} else if (m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().text) {
				AddError ("ten");
			}
		} else if (m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().text) {
			// For 345, clicking half-step "4.5" on the 300 to 400 line reads tick 4 = 340. The
			// hundreds and tens match, so the line zooms to 340, 341 … 350.
			iTween.MoveTo (m_moveText.transform.Find ("hundred").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
			iTween.MoveTo (m_moveText.transform.Find ("ten").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
			yield return new WaitForSeconds (0.5f);
			m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
			m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
			Destroy (m_moveText);
			ResetScene (10);
		} else if (m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text) {
			AddError ("hundred");
		} else if (m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().text) {
			AddError ("ten");
		}
	}

	/// <summary>
	/// This is the last step. When every digit matches, the round ends through ToFinish instead of
	/// another zoom.
	/// </summary>
	IEnumerator JudgeOne() {
		if (m_Num [m_currentTest] >= 100000) {
			if (m_moveText.transform.Find ("hundredthousand")) {
				// Every place must match. Because MouseDown sets m_state to "1" on any whole-tick
				// click, a whole tick reaches this check right away.
				if (m_moveText.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("one").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("one").GetComponent<TextMesh> ().text) {
					iTween.MoveTo (m_moveText.transform.Find ("hundredthousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_moveText.transform.Find ("tenthousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_moveText.transform.Find ("thousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_moveText.transform.Find ("hundred").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_moveText.transform.Find ("ten").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_moveText.transform.Find ("one").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
					yield return new WaitForSeconds (0.5f);
					m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					m_labelNum.transform.Find ("one").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
					Destroy (m_moveText);
					// No zoom follows the ones place, so the round ends here as correct.
					ToFinish ();
				} else if (m_moveText.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundredthousand").GetComponent<TextMesh> ().text) {
					AddError ("hundredthousand");
				} else if (m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text) {
					AddError ("tenthousand");
				} else if (m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text) {
					AddError ("thousand");
				} else if (m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text) {
					AddError ("hundred");
				} else if (m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().text) {
					AddError ("ten");
				} else if (m_moveText.transform.Find ("one").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("one").GetComponent<TextMesh> ().text) {
					AddError ("one");
				}
			}
		} else if (m_Num [m_currentTest] >= 10000) {
			// A five-digit target has all five places compared.
			if (m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("one").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("one").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (m_moveText.transform.Find ("tenthousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_moveText.transform.Find ("thousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_moveText.transform.Find ("hundred").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_moveText.transform.Find ("ten").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_moveText.transform.Find ("one").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds (0.5f);
				m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				m_labelNum.transform.Find ("one").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				Destroy (m_moveText);
				ToFinish ();
			} else if (m_moveText.transform.Find ("tenthousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("tenthousand").GetComponent<TextMesh> ().text) {
				AddError ("tenthousand");
			} else if (m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text) {
				AddError ("thousand");
			} else if (m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text) {
				AddError ("hundred");
			} else if (m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().text) {
				AddError ("ten");
			} else if (m_moveText.transform.Find ("one").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("one").GetComponent<TextMesh> ().text) {
				AddError ("one");
			}
		} else if (m_Num [m_currentTest] >= 1000) {
			// A four-digit target has all four places compared.
			if (m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("one").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("one").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (m_moveText.transform.Find ("thousand").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_moveText.transform.Find ("hundred").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_moveText.transform.Find ("ten").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_moveText.transform.Find ("one").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds (0.5f);
				m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				m_labelNum.transform.Find ("one").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
				Destroy (m_moveText);
				ToFinish ();
			} else if (m_moveText.transform.Find ("thousand").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("thousand").GetComponent<TextMesh> ().text) {
				AddError ("thousand");
			} else if (m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text) {
				AddError ("hundred");
			} else if (m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().text) {
				AddError ("ten");
			} else if (m_moveText.transform.Find ("one").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("one").GetComponent<TextMesh> ().text) {
				AddError ("one");
			}
		} else if (m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().text && m_moveText.transform.Find ("one").GetComponent<TextMesh> ().text == m_labelNum.transform.Find ("one").GetComponent<TextMesh> ().text) {
			iTween.MoveTo (m_moveText.transform.Find ("hundred").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
			iTween.MoveTo (m_moveText.transform.Find ("ten").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
			iTween.MoveTo (m_moveText.transform.Find ("one").gameObject, iTween.Hash ("y", 3.95f + 0.35f, "easeType", "linear", "time", 0.5));
			yield return new WaitForSeconds (0.5f);
			m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
			m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
			m_labelNum.transform.Find ("one").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f);
			Destroy (m_moveText);
			ToFinish ();
		} else if (m_moveText.transform.Find ("hundred").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("hundred").GetComponent<TextMesh> ().text) {
			AddError ("hundred");
		} else if (m_moveText.transform.Find ("ten").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("ten").GetComponent<TextMesh> ().text) {
			// For 345 clicked at tick 3 on the 0 to 1,000 line, the blue 300 matches at the
			// hundred but has "0" against "4" at the ten, so the ten and one digits turn red.
			AddError ("ten");
		} else if (m_moveText.transform.Find ("one").GetComponent<TextMesh> ().text != m_labelNum.transform.Find ("one").GetComponent<TextMesh> ().text) {
			AddError ("one");
		} 
	}

	/// <summary>
	/// Starts the judge for the current place value. The first check is not part of the else-if
	/// chain, but the others are. Judges that succeed call ResetScene, which moves the state down
	/// one step. Judges that fail call AddError.
	/// </summary>
	void JudgeNum() {
		if (m_state == "100000") {
			// The state is changed later inside the coroutine, after its wait, so the else-if
			// chain below still sees "100000" and does not start a second judge.
			StartCoroutine (hundredthousand ());
		}
		if (m_state == "10000") {
			// Each judge is a coroutine so that it can wait for the rise tween before recolouring
			// and moving on.
			StartCoroutine (tenthousand ());
		} else if (m_state == "1000") {
			StartCoroutine (JudgeThousand ());
		} else if (m_state == "100") {
			StartCoroutine (JudgeHundred ());
		} else if (m_state == "10") {
			StartCoroutine (JudgeTen ());
		} else if (m_state == "1") {
			StartCoroutine (JudgeOne ());
		}
	}

	/// <summary>
	/// Removes the tick colliders so the line can no longer be clicked. It then lifts the line
	/// group and calls Finish.
	/// </summary>
	void ToFinish() {
		// Visits only the line's direct children, which are its ticks and half-steps.
		foreach (Transform t in m_lines.transform) {
			if (t.GetComponent<BoxCollider2D>() != null) {
				Destroy(t.GetComponent<BoxCollider2D>());
			}
		}
		// The path appears as ground for the player that Finish shows.
		m_walkingPath.SetActive (true);
		// Lifts the whole round group to y 1 over 0.5 s, and Finish runs when it arrives.
		iTween.MoveTo (m_parent, iTween.Hash ("y", 1f, "easeType", "linear", "time", 0.5, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// Zooms the number line in by one place value once the learner has got the digits down to
	/// place T right. The state string moves down one step so the next judge checks one more digit.
	/// A new line set is made at one tenth scale and grown to full size over the old line, which
	/// fades out. SetMouseActions swaps the new line set in when the 0.5 s tween ends.
	/// </summary>
	void ResetScene(int T) {
		// "1" is left unchanged, since no step follows the ones.
		if (m_state == "100000") {
			m_state = "10000";
		} else if (m_state == "10000") {
			m_state = "1000";
		} else if (m_state == "1000") {
			m_state = "100";
		} else if (m_state == "100") {
			m_state = "10";
		} else if (m_state == "10") {
			m_state = "1";
		}
		// The guide sat over a tick of the old line, so it is hidden until the next hover.
		m_guide.SetActive (false);
		// The zoomed line starts at one tenth size on top of the old one and grows to 1.02 by 1
		// over 0.5 s.
		m_tempLines = Object.Instantiate (m_linesPrefab);
		m_tempLines.transform.position = m_lines.transform.position;
		m_tempLines.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		m_tempLines.transform.SetParent (m_parent.transform);
		for (int i = 0; i < 11; i++) {
			m_tempLines.transform.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = 3;
			// Labels shrink only for targets of 1000 or more; smaller targets keep the prefab's
			// size.
			if (m_Num [m_currentTest] >= 10000) {
				m_tempLines.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().characterSize = 0.03f;
			} else if (m_Num [m_currentTest] >= 1000) {
				m_tempLines.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().characterSize = 0.04f;
			}
			// On the last zoom, every whole tick's collider is widened to 1.4, the gap between
			// ticks, and half-step collider and event components are removed. Only whole ticks can
			// then be clicked, and each click goes to JudgeOne.
			if ( T == 10) {
				m_tempLines.transform.Find (i.ToString ()).GetComponent<BoxCollider2D> ().size = new Vector2 (1.4f, 2);
				// The half-steps removed are those after ticks 0 to 9; "10.5" is hidden below.
				if (i < 10) {
					Destroy (m_tempLines.transform.Find ((i.ToString () + ".5")).GetComponent<BoxCollider2D> ());
					Destroy (m_tempLines.transform.Find ((i.ToString () + ".5")).GetComponent<OnMouseAction> ());
				}
			}
			// Each tick label is the target number rounded down to the place T, plus i steps of
			// T/10. For example, with 45678 and T = 1000: 45678 / 1000 * 1000 = 45000, so the
			// ticks read 45,000, 45,100 … 46,000.
			m_tempLines.transform.Find (i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(m_Num[m_currentTest] / T * T + i * (T/10));
		}
		// 1.02 is the same x scale MoveScene gives its new lines.
		iTween.ScaleTo (m_tempLines, iTween.Hash ("x", 1.02f, "y", 1f, "easeType", "linear", "time", 0.5));
		m_tempLines.transform.Find ("10.5").gameObject.SetActive (false);
		if (T == 1000) {
			// Picks the child sprite named after the number's thousands digit. For example, 45678
			// % 10000 / 1000 = 5.
			m_tempSprite = Object.Instantiate (m_thousandSpritePrefabs.transform.Find ((m_Num [m_currentTest] % 10000 / 1000).ToString ()).gameObject);
			// Starts at one tenth size and grows to 0.88 by 1 while moving to x 0, matching
			// m_spriteBK. For a thousand digit "5,", the position below is -6.3 + 5000 × 1.4 /
			// 1000 = 0.7, the x of tick 5.
			m_tempSprite.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
			// Starts the sprite at the x of its tick on the old line: -6.3 plus 1.4 for each step.
			// The label text gets "000" added so StringToInt reads "45," as 45000, which gives
			// 45000 * 1.4 / 1000 = 63.
			m_tempSprite.transform.position = new Vector3 (-6.3f + StringToInt(m_labelNum.transform.Find("thousand").GetComponent<TextMesh> ().text + "000") * 1.4f / 1000, -2.97f, 0f);
			m_tempSprite.transform.SetParent (m_parent.transform);
			// Slides to the centre while it grows, so the chosen step fills the view.
			iTween.MoveTo (m_tempSprite, iTween.Hash ("x", 0, "easeType", "linear", "time", 0.5));
			iTween.ScaleTo (m_tempSprite, iTween.Hash ("x", 0.88f, "y", 1f, "easeType", "linear", "time", 0.5));
		} else if (T == 100) {
			// The hundred sprite's child is named after the last four digits rounded down to
			// hundreds. For example, 45678 gives "5600".
			m_tempSprite = Object.Instantiate (m_hundredSpritePrefabs.transform.Find ((m_Num [m_currentTest] % 10000 / 100 * 100).ToString ()).gameObject);
			m_tempSprite.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
			// Each tick on the line is 1.4 units apart, starting at x = -6.3, so hundreds digit 6
			// starts at -6.3 + 8.4 = 2.1.
			m_tempSprite.transform.position = new Vector3 (- 6.3f + (int.Parse (m_labelNum.transform.Find("hundred").GetComponent<TextMesh> ().text)) * 1.4f, -2.97f, 0f);
			m_tempSprite.transform.SetParent (m_parent.transform);
			iTween.MoveTo (m_tempSprite, iTween.Hash ("x", 0, "easeType", "linear", "time", 0.5));
			iTween.ScaleTo (m_tempSprite, iTween.Hash ("x", 0.88f, "y", 1f, "easeType", "linear", "time", 0.5));
		} else {
			// For ten-thousand and ten steps no new sprite is made. The last zoom sprite, or the
			// background if there is none yet, is doubled in scale instead.
			if (m_tempSprite == null) {
				m_tempSprite = m_spriteBK;
			}
			// A scale of 0.88 by 1, for example, grows to 1.76 by 2.
			iTween.ScaleTo (m_tempSprite, iTween.Hash ("x", m_tempSprite.transform.localScale.x * 2f, "y", m_tempSprite.transform.localScale.y * 2f, "easeType", "linear", "time", 0.5));
		}
		// The old background doubles at the same time, growing along with the zoom sprite.
		iTween.ScaleTo (m_spriteBK, iTween.Hash ("x", m_spriteBK.transform.localScale.x * 2, "y", m_spriteBK.transform.localScale.y * 2, "easeType", "linear", "time", 0.5));
		// At the ten-thousand step the background is only scaled, not faded.
		if (T < 10000) {
			iTween.ColorTo (m_spriteBK, iTween.Hash ("A", 0f, "easeType", "linear", "time", 0.5));
		}
		// The old line fades out while the new one grows over it, and SetMouseActions then
		// destroys it.
		iTween.ColorTo (m_lines, iTween.Hash ("A", 0f, "easeType", "linear", "time", 0.5));
		// This MoveTo has no target position and is used as a 0.5 s timer. It calls
		// SetMouseActions once the zoom tweens have finished.
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "SetMouseActions", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// Runs when a zoom ends. It destroys the old line and makes the zoomed-in line the live one.
	/// Clicks are accepted again only here, because m_duringAnimation stays true for the whole
	/// animation.
	/// </summary>
	void SetMouseActions() {
		// The faded line is no longer needed once its replacement is full size.
		Destroy (m_lines);
		// The state has already moved on, so "100" means the thousand step just ended. Its sprite
		// replaces the background.
		if (m_state == "100") {
			Destroy (m_spriteBK);
			m_spriteBK = m_tempSprite;
		} else if (m_state != "1000" && m_state != "10000") {
			// After the ten-thousand or hundred-thousand step, m_state is "1000" or "10000" and
			// the background was only scaled, so it stays visible. After the ten step it is
			// hidden.
			m_spriteBK.SetActive (false);
		}
		// The grown line, with the labels ResetScene set, becomes the one clicks go to.
		m_lines = m_tempLines;
		// Input opens again only once the zoom is complete.
		m_duringAnimation = false;
	}

	/// <summary>
	/// Slides the whole number line one screen sideways. A "RightHand" press moves to the next ten
	/// thousand, or the next hundred thousand on level 3. Any other press moves back by the same
	/// amount. The new line and background start at x = ±16 and slide in over 1.5 s while the old
	/// ones slide out the other side.
	/// </summary>
	void MoveScene(string str) {
		m_tempLines = Object.Instantiate (m_linesPrefab);
		// Matches the 1.02 width that ResetScene ends a zoomed line at.
		m_tempLines.transform.localScale = new Vector3 (1.02f, 1f, 0.1f);
		// Starts one screen off on the side the line is moving toward, at the old line's y.
		m_tempLines.transform.position = new Vector3 (str == "RightHand" ? 16f : -16f, m_lines.transform.position.y, 0f);
		m_tempLines.transform.SetParent (m_parent.transform);
		for (int i = 0; i < 11; i++) {
			m_tempLines.transform.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = 3;
			if (m_Num [m_currentTest] >= 10000) {
				m_tempLines.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().characterSize = 0.03f;
			} else if (m_Num [m_currentTest] >= 1000) {
				m_tempLines.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().characterSize = 0.04f;
			}
			if (m_currentLevel == 3) {
				// New labels are based on the old line's first tick, plus or minus one span of the
				// line, then i steps. For example, a first tick of 40,000 with the right hand
				// gives 50,000 … 60,000.
				m_tempLines.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().text = IntToString(StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh> ().text) + (str == "RightHand" ? 100000 : -100000) + i * 10000);
			} else {
				// Levels 1 and 2 step in ten-thousands. A first tick of 30,000 with the left arrow
				// gives 20,000, 21,000 … 30,000.
				m_tempLines.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().text = IntToString(StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh> ().text) + (str == "RightHand" ? 10000 : -10000) + i * 1000);
			}
		}
		m_tempLines.transform.Find ("10.5").gameObject.SetActive (false);
		// The incoming background is always the default "5_0" picture.
		m_tempSpriteBK = Object.Instantiate (m_thousandSpritePrefabs.transform.Find ("5_0").gameObject);
		m_tempSpriteBK.transform.SetParent (m_parent.transform);
		m_tempSpriteBK.transform.position = new Vector3 (str == "RightHand" ? 16f : -16f, m_spriteBK.transform.position.y, 0f);
		// The old line and background leave toward the opposite side while the new pair moves to x
		// 0.
		iTween.MoveTo (m_lines, iTween.Hash ("x", str == "RightHand" ? -16 : 16 , "easeType", "linear", "time", 1.5));
		iTween.MoveTo (m_tempLines, iTween.Hash ("x", 0f, "easeType", "linear", "time", 1.5));
		iTween.MoveTo (m_spriteBK, iTween.Hash ("x", str == "RightHand" ? -16 : 16 , "easeType", "linear", "time", 1.5));
		iTween.MoveTo (m_tempSpriteBK, iTween.Hash ("x", 0f, "easeType", "linear", "time", 1.5));
		// This MoveTo has no target position and is used as a 1.5 s timer to call SetGlideControl.
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1.5f, "oncomplete", "SetGlideControl", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// Runs when a slide ends. It swaps in the new line and background. The arrows are shown again
	/// only if presses are left in m_glideControlNum.
	/// </summary>
	void SetGlideControl() {
		// Destroys the line and background that slid out and puts the new pair in their place.
		Destroy (m_lines);
		m_lines = m_tempLines;
		Destroy (m_spriteBK);
		m_spriteBK = m_tempSpriteBK;
		// With no presses left, the glide group stays hidden from MouseDown, so the arrows are
		// gone for the round.
		if (m_glideControlNum > 0) {
			m_glideControl.SetActive (true);
			// Hides the left arrow when the line already starts below 1,000, or below 10,000 on
			// level 3. Hides the right arrow once the line would reach 1,000,000.
			if (StringToInt (m_lines.transform.Find ("0").Find ("Num").GetComponent<TextMesh> ().text) < (m_currentLevel == 3 ? 10000 : 1000)) {
				m_leftHand.SetActive (false);
			} else {
				m_leftHand.SetActive (true);
			}
			// The last tick reaching 1,000,000 hides the right arrow, so the line cannot scroll
			// past a million.
			if (StringToInt (m_lines.transform.Find ("10").Find ("Num").GetComponent<TextMesh> ().text) >= 1000000) {
				m_rightHand.SetActive (false);
			} else {
				m_rightHand.SetActive (true);
			}
		}
		// Input opens again only after the slide is complete.
		m_duringAnimation = false;
	}

	/// <summary>
	/// Puts one comma before the last three digits, so 123456 becomes "123,456" and 5000 becomes
	/// "5,000". The lower three digits are always padded to three places. Values below 1000 are
	/// returned without a comma.
	/// </summary>
	private string IntToString(int T) {
		// For 1,000,000: 1000000 / 1000 = 1000, giving "1000,000", which StringToInt reads back as
		// 1000 × 1000 + 0.
		if (T >= 1000) {
			// Builds the last three digits one at a time, so 45020 gives "45" + "," + "0" + "2" +
			// "0" = "45,020".
			return ((T / 1000).ToString () + "," + ((T % 1000) / 100).ToString () + ((T % 100) / 10).ToString () + (T % 10).ToString ());
		}
		return T.ToString();
	}

	/// <summary>
	/// Reverses IntToString: a string longer than three characters is split on its one comma and
	/// read as thousands and units, so "12,345" gives 12*1000 + 345 = 12345. Up to three characters
	/// are parsed directly. Number-line labels are always written by IntToString, so they pass
	/// through here unchanged.
	/// </summary>
	private int StringToInt(string T) {
		// A text longer than three characters must contain a comma; without one, a[1] does not
		// exist and the indexing throws.
		if (T.Length > 3) {
			string[] a = T.Split (',');
			// "45,020" splits into "45" and "020", giving 45 × 1000 + 20 = 45020.
			return int.Parse (a [0]) * 1000 + int.Parse (a [1]);
		}
		// Short texts such as "900" or "0" are parsed as they are; int.Parse throws on text that
		// is not a number.
		return int.Parse (T);
	}
	
}
