/*
 * Runs a place-value counting exercise: a random pile of petals appears, and the child bundles
 * them with the One, Ten and Hundred buttons. Ten petals make a flower, ten flowers make a branch,
 * and ten of one kind merge into the next. The child then types the count on a keypad and presses
 * Ok. Ok bundles whatever is left and checks the typed number place by place from the highest,
 * through iTween oncomplete callbacks named as strings: OkRefresh, SetAlpha, StartLoopPetal,
 * PetalMoveCentre, StartLine, RemoveLines, MoveText, then SetTextColor for the next place or End.
 * m_isClick and m_duringAnimation block input while animations run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Builds on SectionManager, from which it takes p_assetBundle, p_player, p_redo, p_statusBar,
/// p_blocked, p_beaconMiddle, p_defaultMaterial and the success and failure reporting that Finish
/// calls.
/// </summary>
public class HowManyPetalsManager : SectionManager
{
	/// <summary>
	/// Place buttons. BuildSectionUI names them "Hundred", "Ten" and "One", and MouseDown,
	/// MovePetal, ShowFlowerExcept and PetalCombining switch on those names.
	/// </summary>
	private GameObject m_hundredButton;
	private GameObject m_tenButton;
	private GameObject m_oneButton;
	/// <summary>
	/// Parent of every loose petal. Destroying it in NewTest or OkRefresh removes the whole pile,
	/// and PetalFlicker puts petals back under it.
	/// </summary>
	private GameObject m_petalParent;
	/// <summary>
	/// Keypad clone. Its Text child holds TextHundred, TextTen and TextOne, the digits the child
	/// has typed, which MoveText compares against.
	/// </summary>
	private GameObject m_figureButton;
	/// <summary>
	/// Copy of the keypad's digit row made by StartLine to show the counted value for the place
	/// under check.
	/// </summary>
	private GameObject m_tipsText;
	/// <summary>
	/// On tablets, the object pressed on "down" and waiting for "up" to commit.
	/// </summary>
	private GameObject m_clickObj;

	/// <summary>
	/// Slot objects whose White child or sprite SetFlowerColorToAshen set; cleared on each new
	/// test.
	/// </summary>
	private List<GameObject> m_whitePetal = new List<GameObject>();
	/// <summary>
	/// Loose petals still to be bundled, in creation order. m_petalPos, m_petalRotation and
	/// m_petalScale hold each petal's starting pose at the matching index, so PetalFlicker can put
	/// petals back after a failed bundle.
	/// </summary>
	private List<GameObject> m_petalObject = new List<GameObject>();
	/// <summary>
	/// Bundles of each place: branches, flowers and single-petal slots. A new bundle's position is
	/// the button's "Pos" child numbered by the list's count after adding, so the count also
	/// chooses its slot.
	/// </summary>
	private List<GameObject> m_composeHundredArray = new List<GameObject>();
	private List<GameObject> m_composeTenArray = new List<GameObject>();
	private List<GameObject> m_composeOneArray = new List<GameObject>();
	/// <summary>
	/// Slots of the newest bundle that had no petal to fill them. A non-empty list means the click
	/// failed, and PetalFlicker flashes these slots.
	/// </summary>
	private List<GameObject> m_errorPetalArray = new List<GameObject>();
	/// <summary>
	/// Petal objects that already sit in bundles of each place. OkRefresh copies their color sprite
	/// into the bundle slots and destroys them, taking from the front: 10 per flower and 100 per
	/// branch.
	/// </summary>
	private List<GameObject> m_composeTenPetalArray = new List<GameObject>();
	private List<GameObject> m_composeOnePetalArray = new List<GameObject>();
	private List<GameObject> m_composeHundredPetalArray = new List<GameObject>();
	/// <summary>
	/// Number of tests per section. It sizes m_randomPetal and m_randomColor and is the divisor for
	/// progress in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Index into m_randomPetal and m_randomColor. Only a correct Finish advances it.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Cleared by RedoCurrentTest and End, set by a full match in SetTextColor. Finish reads it to
	/// choose success or failure reporting.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True while the Ok check or the end of a test runs. MouseActions drops all input then, and
	/// NewTest clears it.
	/// </summary>
	private bool m_duringAnimation;
	private List<Vector3> m_petalPos = new List<Vector3>();
	private List<Vector3> m_petalRotation = new List<Vector3>();
	private List<Vector3> m_petalScale = new List<Vector3>();
	/// <summary>
	/// Level read once from GameController. It picks count ranges, keypad length, petal color and
	/// whether the hundred button shows.
	/// </summary>
	private int m_currentLevel;
	/// <summary>
	/// Petal count per test, fixed at start, so a redo shows the same count again.
	/// </summary>
	private int[] m_randomPetal;
	/// <summary>
	/// Loose petals left after the last full ten, taken on the first single placed since the last
	/// merge into a flower.
	/// </summary>
	private int m_remainder;
	/// <summary>
	/// Color index 0 to 4 per test for levels 0 and 1, mapped to Yellow, Blue, Orange, Pink and
	/// Purple in InstantiatePetal and OkRefresh.
	/// </summary>
	private int[] m_randomColor;
	/// <summary>
	/// Place under check in the Ok sequence: "Hundred", "Ten" or "One". OkRefresh sets it before
	/// the check, and SetTextColor steps it down.
	/// </summary>
	private string m_status = "one";
	/// <summary>
	/// Start and end objects for the guide lines, paired by index. StartLine makes m_lineStartPos
	/// refer to a compose list itself, so both names share one list object.
	/// </summary>
	private List<GameObject> m_lineStartPos = new List<GameObject>();
	private List<GameObject> m_lineEndPos = new List<GameObject>();
	/// <summary>
	/// Digits typed so far, from 0 up to m_maxFigureClickNum, which is 2 below level 2 and 3 at
	/// level 2.
	/// </summary>
	private int m_figureClickNum;
	private int m_maxFigureClickNum;
	/// <summary>
	/// True when a place button may be used. MouseDown clears it, and the end of each bundle
	/// animation sets it again.
	/// </summary>
	private bool m_isClick = true;
	/// <summary>
	/// While true and the section is not blocked, Update redraws the guide lines every frame.
	/// </summary>
	private bool m_isDrawLine;
	/// <summary>
	/// Lines from the last redraw, destroyed and rebuilt by drawBundleLines.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer reused for each line in drawBundleLines.
	/// </summary>
	private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
	private VectorLine line;
	// Prefabs
	private GameObject m_hundredButtonPrefab;
	private GameObject m_tenButtonPrefab;
	private GameObject m_oneButtonPrefab;
	private GameObject m_petalPrefab;
	private GameObject m_figureButtonPrefab;
	private GameObject m_BKPrefab;

	/// <summary>
	/// Order matters here. Prefabs must load before InitGameVariables reads m_BKPrefab, and the
	/// counts must exist before BuildSectionUI spawns petals for m_currentTest.
	/// </summary>
	void Start()
	{
		BuildCommonUI ();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	/// <summary>
	/// The lines are rebuilt each frame because StartLine moves their end markers with iTween.
	/// </summary>
	void Update()
	{
		if (!p_blocked && m_isDrawLine) {
			drawBundleLines (m_lineStartPos, m_lineEndPos);
		}
	}

	/// <summary>
	/// Loads the section prefabs and gives each TextMesh defaultChineseFont together with that
	/// font's material, since a TextMesh renders glyphs from its renderer's material. Changing the
	/// loaded prefabs means every later Instantiate inherits the font.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		Font defaultFont = ResourceManager.Instance.defaultChineseFont;

		m_hundredButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("HowManyPetalsHundred");
		m_hundredButtonPrefab.transform.Find ("text").GetComponent<TextMesh> ().font = defaultFont;
		m_hundredButtonPrefab.transform.Find ("text").GetComponent<MeshRenderer> ().material = defaultFont.material;
		m_tenButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("HowManyPetalsTen");
		m_tenButtonPrefab.transform.Find ("text").GetComponent<TextMesh> ().font = defaultFont;
		m_tenButtonPrefab.transform.Find ("text").GetComponent<MeshRenderer> ().material = defaultFont.material;
		m_oneButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("HowManyPetalsOne");
		m_oneButtonPrefab.transform.Find ("text").GetComponent<TextMesh> ().font = defaultFont;
		m_oneButtonPrefab.transform.Find ("text").GetComponent<MeshRenderer> ().material = defaultFont.material;
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
		m_figureButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("FigureButton");
		m_figureButtonPrefab.transform.Find ("Text").Find ("TextOne").GetComponent<TextMesh> ().font = defaultFont;
		m_figureButtonPrefab.transform.Find ("Text").Find ("TextOne").GetComponent<MeshRenderer> ().material = defaultFont.material;
		m_figureButtonPrefab.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().font = defaultFont;
		m_figureButtonPrefab.transform.Find ("Text").Find ("TextTen").GetComponent<MeshRenderer> ().material = defaultFont.material;
		m_figureButtonPrefab.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().font = defaultFont;
		m_figureButtonPrefab.transform.Find ("Text").Find ("TextHundred").GetComponent<MeshRenderer> ().material = defaultFont.material;
		// Keypad keys are children "0" to "9" of "Purple". MouseDown types a key's object name as
		// its digit.
		for (int m = 0; m < 10; m++) {
			m_figureButtonPrefab.transform.Find ("Purple").Find (m.ToString ()).Find ("Text").GetComponent<TextMesh> ().font = defaultFont;
			m_figureButtonPrefab.transform.Find ("Purple").Find (m.ToString ()).Find ("Text").GetComponent<MeshRenderer> ().material = defaultFont.material;
		}
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("BK");
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_randomPetal = new int[m_maxTest];
		m_randomColor = new int[m_maxTest];
		// Integer Random.Range excludes its upper bound, so counts are 1 to 48 at level 0, 10 to
		// 98 at level 1 and 1 to 998 at level 2.
		for (int i = 0; i < m_maxTest; i++) {
			int petalCount = 0;
			if (m_currentLevel == 0) {
				petalCount = UnityEngine.Random.Range (1, 49);
			} else if(m_currentLevel == 1){
				petalCount = UnityEngine.Random.Range (10, 99);
			}

			if ( m_currentLevel == 2) {
				petalCount = UnityEngine.Random.Range (1, 999);
			}

			m_randomPetal[i] = petalCount;
			// A count equal to the previous test's steps i back so this slot is drawn again. The
			// color line below then writes to the earlier index and redraws its color. Only
			// neighbouring tests are kept apart; non-adjacent repeats stay.
			if (i > 0) {
				if (m_randomPetal [i] == m_randomPetal [i - 1]) {
					i--;
				}
			}
			m_randomColor [i] = UnityEngine.Random.Range (0, 5);
		}
		// Keypad digit limit: two below level 2, three at level 2.
		if (m_currentLevel < 2) {
			m_maxFigureClickNum = 2;
		} else {
			m_maxFigureClickNum = 3;
		}

		m_currentTestIsCorrect = true;

		// Replaces the scene Background's sprite with the BK prefab's sprite.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BKPrefab.GetComponent<SpriteRenderer> ().sprite;
	}
	
	protected override void BuildSectionUI()
	{
		m_isClick = true;
		// Fresh parent for this test's loose petals.
		m_petalParent = new GameObject("Parent");
		m_figureButton = GameObject.Instantiate (m_figureButtonPrefab);
		m_hundredButton = GameObject.Instantiate (m_hundredButtonPrefab);
		m_hundredButton.name = "Hundred";
		m_hundredButton.transform.position = new Vector3 (-3.25f, -0.4f, 0f);
		// Each button's Line child sits 0.15 left of the button's left renderer edge, at y =
		// -0.32.
		m_hundredButton.transform.Find ("Line").transform.position = new Vector3(m_hundredButton.transform.position.x - m_hundredButton.GetComponent<Renderer>().bounds.size.x/2f - 0.15f, -0.32f, 0f);
		// Each button starts idle: its sample bundle whitened and hidden, text grey and background
		// sprite off. MouseEnter turns these on.
		SetFlowerColorToAshen (m_hundredButton.transform.Find ("Branch").gameObject);
		m_hundredButton.transform.Find ("Branch").gameObject.SetActive (false);
		m_hundredButton.transform.Find ("Indicate").gameObject.SetActive (false);
		m_hundredButton.transform.Find ("text").GetComponent<TextMesh> ().color = Color.gray;
		m_hundredButton.GetComponent<SpriteRenderer> ().enabled = false;
		m_tenButton = GameObject.Instantiate (m_tenButtonPrefab);
		m_tenButton.name = "Ten";
		// The buttons go left to right with a 0.3 gap between renderer edges. The ten button's x
		// is hundred.x + (hundredWidth + tenWidth) / 2 + 0.3, so with both 2 units wide it sits at
		// -3.25 + 2 + 0.3 = -0.95.
		float positionX = m_hundredButton.transform.position.x + (m_hundredButton.GetComponent<Renderer> ().bounds.size.x + m_tenButton.GetComponent<Renderer> ().bounds.size.x) / 2f + 0.3f;
		m_tenButton.transform.position = new Vector3 (positionX, -0.4f, 0f);
		m_tenButton.transform.Find ("Line").transform.position = new Vector3(m_tenButton.transform.position.x - m_tenButton.GetComponent<Renderer>().bounds.size.x/2f - 0.15f, -0.32f, 0f);
		SetFlowerColorToAshen (m_tenButton.transform.Find ("Flower").gameObject);
		m_tenButton.transform.Find ("Flower").gameObject.SetActive (false);
		m_tenButton.transform.Find ("Indicate").gameObject.SetActive (false);
		m_tenButton.transform.Find ("text").GetComponent<TextMesh> ().color = Color.gray;
		m_tenButton.GetComponent<SpriteRenderer> ().enabled = false;
		m_oneButton = GameObject.Instantiate (m_oneButtonPrefab);
		m_oneButton.name = "One";
		positionX = m_tenButton.transform.position.x + (m_oneButton.GetComponent<Renderer> ().bounds.size.x + m_tenButton.GetComponent<Renderer> ().bounds.size.x) / 2f + 0.3f;
		m_oneButton.transform.position = new Vector3 (positionX, -0.4f, 0f);
		m_oneButton.transform.Find ("Line").transform.position = new Vector3(m_oneButton.transform.position.x - m_oneButton.GetComponent<Renderer>().bounds.size.x/2f - 0.15f, -0.32f, 0f);
		SetFlowerColorToAshen (m_oneButton.transform.Find ("Petal").gameObject);
		m_oneButton.transform.Find ("Petal").gameObject.SetActive (false);
		m_oneButton.transform.Find ("Indicate").gameObject.SetActive (false);
		m_oneButton.transform.Find ("text").GetComponent<TextMesh> ().color = Color.gray;
		m_oneButton.GetComponent<SpriteRenderer> ().enabled = false;
		// Below level 2 the hundred button is hidden, since counts there stay at or under 98. Its
		// children can still be found and cloned while inactive.
		if (m_currentLevel < 2) {
			m_hundredButton.SetActive (false);
		}
		m_figureClickNum = 0;
		// Shrinks the player figure and parks it in the lower-left corner.
		p_player.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
		p_player.transform.position = new Vector3 (-7f, -4.5f, 0f);
		// Spawns the pile for m_currentTest. A redo keeps the index, so the count and color
		// repeat.
		InstantiatePetal (m_randomPetal[m_currentTest]);
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is ignored while a check or bundle animation runs.
		if (m_duringAnimation || !m_isClick)
			return;
		#region ClickActions
		// The shared handling runs first; the p_blocked check after it decides whether section
		// input goes on.
		base.MouseActions (sender, eventString);
		#endregion
		if (p_blocked)
			return;
		// Redo rebuilds the same test marked as not correct.
		if (sender == p_redo && eventString == "down" && m_isClick) {
			RedoCurrentTest ();
		}
		// Status bar items get only the base handling.
		if (sender.transform.parent == p_statusBar.transform) {
			return ;
		}
		// On tablets a press only highlights. Lifting the finger commits the remembered object,
		// and an exit on it first cancels. With a mouse, hover highlights and a press commits at
		// once.
		if (ResourceManager.Instance.isTablet) {
			if (eventString == "down") {
				// A new press moves the highlight off any object still held.
				if (m_clickObj) {
					MouseExit (m_clickObj);
				}
				m_clickObj = sender;
				MouseEnter (sender);
			}
			if (eventString == "exit") {
				if (m_clickObj && sender == m_clickObj) {
					MouseExit (sender);
					m_clickObj = null;
				}
			}
			if (eventString == "up") {
				if (m_clickObj) {
					MouseDown (m_clickObj);
					m_clickObj = null;
				}
			}
		} else {
			if (eventString == "enter") {
				MouseEnter (sender);
			}
			if (eventString == "exit") {
				MouseExit (sender);
			}
			if (eventString == "down") {
				MouseDown (sender);
			}
		}
	}

	void MouseDown(GameObject sender){
		// Place buttons bundle one group at a time, only while petals remain. m_isClick stays
		// false until ShowFlowerExcept, PetalCombining or PetalFlicker ends.
		if (sender.name == "Hundred" ||  sender.name == "Ten" || sender.name == "One"){
			if (m_isClick && m_petalObject.Count > 0) {
				MouseEnter (sender);
				m_isClick = false;
				MovePetal (sender);
			}
		} else {
			// Everything else is a keypad key: Return, Ok or a digit named by its object.
			MouseExit (sender);
			if (m_figureClickNum <= m_maxFigureClickNum) {
				if (sender.name == "Return") {
					#region Return
					// Return works as backspace: digits shift one place right and the hundreds
					// place empties, so "2","4","7" becomes "","2","4".
					if (m_figureClickNum > 0) {
						m_figureClickNum--;
						m_figureButton.transform.Find ("Text").Find ("TextOne").GetComponent<TextMesh> ().text = m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text;
						m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text = m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().text;
						m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().text = string.Empty;
					}
					#endregion
				} else if (sender.name == "Ok") {
					#region Ok
					// Ok needs at least one digit. It locks input and hides the key grid. It
					// writes "0" into an empty hundreds or tens place only if bundles of that
					// place exist at this moment, before OkRefresh bundles the rest.
					if (m_figureClickNum > 0) {
						m_duringAnimation = true;
						m_figureButton.transform.Find ("Purple").gameObject.SetActive (false);
						if (m_composeHundredArray.Count > 0) {
							if (m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().text == string.Empty) {
								m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().text = "0";
							}
						}
						if (m_composeTenArray.Count > 0) {
							if (m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text == string.Empty) {
								m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text = "0";
							}
						}

						// Slides the typed digits to x = 0 over 0.5 s; OkRefresh runs when the
						// tween completes.
						iTween.MoveTo (m_figureButton.transform.Find ("Text").gameObject, iTween.Hash ("x", 0, "easeType", "linear", "time", 0.5, "oncomplete", "OkRefresh", "onCompleteTarget", this.gameObject));
					}
					#endregion
				} else if (m_figureClickNum < m_maxFigureClickNum) {
					// A leading zero is ignored.
					if (m_figureClickNum == 0 && sender.name == "0") {
						return;
					}
					// A new digit enters at the ones place and pushes earlier ones left, so typing
					// 4 then 7 leaves Ten "4" and One "7".
					m_figureClickNum++;
					m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().text = m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text;
					m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text = m_figureButton.transform.Find ("Text").Find ("TextOne").GetComponent<TextMesh> ().text;
					m_figureButton.transform.Find ("Text").Find ("TextOne").GetComponent<TextMesh> ().text = sender.name;
				}
			}
		}
	}

	void MouseEnter(GameObject sender){
		// Place buttons highlight only while petals remain: black text, background sprite and
		// sample bundle shown. Other objects show their "Enter" child.
		if (sender.name == "Hundred" ||  sender.name == "Ten" || sender.name == "One"){
			if (m_petalObject.Count > 0) {
				sender.transform.Find ("text").GetComponent<TextMesh> ().color = Color.black;
				sender.GetComponent<SpriteRenderer> ().enabled = true;
				switch (sender.name) {
					case "Hundred":
						sender.transform.Find ("Branch").gameObject.SetActive (true);
						break;
					case "Ten":
						sender.transform.Find ("Flower").gameObject.SetActive (true);
						break;
					case "One":
						sender.transform.Find ("Petal").gameObject.SetActive (true);
						break;
				}
			}
		} else {
			sender.transform.Find ("Enter").gameObject.SetActive (true);
		}
	}

	void MouseExit(GameObject sender){
		// Reverses MouseEnter. Place buttons go back to grey whatever the petal count.
		if (sender.name == "Hundred" ||  sender.name == "Ten" || sender.name == "One"){
			sender.transform.Find ("text").GetComponent<TextMesh> ().color = Color.gray;
			sender.GetComponent<SpriteRenderer> ().enabled = false;
			switch (sender.name) {
				case "Hundred":
					sender.transform.Find ("Branch").gameObject.SetActive (false);
					break;
				case "Ten":
					sender.transform.Find ("Flower").gameObject.SetActive (false);
					break;
				case "One":
					sender.transform.Find ("Petal").gameObject.SetActive (false);
					break;
			}
		} else {
			sender.transform.Find ("Enter").gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// Tears down every object of the test, including the "Obj" holder OkRefresh makes, empties all
	/// lists and rebuilds the UI. m_duringAnimation is cleared last so input returns after the
	/// rebuild. m_currentTestIsCorrect and m_status are left as they are.
	/// </summary>
	protected override void NewTest()
	{
		Destroy (m_hundredButton);
		Destroy (m_tenButton);
		Destroy (m_oneButton);
		Destroy (m_petalParent);
		Destroy (m_tipsText);
		Destroy (m_figureButton);
		// No field holds "Obj", so it is found by name.
		if (GameObject.Find ("Obj")) {
			Destroy (GameObject.Find ("Obj"));
		}
		m_whitePetal.Clear ();
		m_petalObject.Clear ();
		m_composeHundredArray.Clear ();
		m_composeTenArray.Clear ();
		m_composeOneArray.Clear ();
		m_errorPetalArray.Clear ();
		m_composeTenPetalArray.Clear ();
		m_composeOnePetalArray.Clear ();
		m_composeHundredPetalArray.Clear ();
		m_petalPos.Clear ();
		m_petalRotation.Clear ();
		m_petalScale.Clear ();
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		BuildSectionUI ();
		m_duringAnimation = false;
	}

	void RedoCurrentTest()
	{
		// Marks the test failed before the rebuild. Only a full match in SetTextColor sets it true
		// again.
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure ();
	}
	
	void Finish()
	{
		// Locks input, then reports. On success the index advances and progress is m_currentTest /
		// m_maxTest, e.g. 3 / 7 ≈ 0.43 after the third correct test. On failure the index stays
		// where it is.
		m_duringAnimation = true;
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			float testWeight = ((float)m_currentTest / (float)m_maxTest);
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(testWeight);
		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	IEnumerator OkRefresh(){
		// With petals still loose, the else branch bundles them all and restarts this coroutine.
		// With the pile empty, this branch colors the bundles and starts the check.
		if (m_petalObject.Count < 1) {
			string color = string.Empty;
			// The color name picks the child of each held petal whose sprite fills the bundle
			// slots; level 2 always uses Pink, as InstantiatePetal does.
			if (m_currentLevel < 2) {
				switch (m_randomColor [m_currentTest]) {
				case 0:
					color = "Yellow";
					break;
				case 1:
					color = "Blue";
					break;
				case 2:
					color = "Orange";
					break;
				case 3:
					color = "Pink";
					break;
				case 4:
					color = "Purple";
					break;
				}
			} else {
				color = "Pink";
			}
			// Bundles move under a new "Obj" so destroying the buttons below does not destroy them
			// with it.
			GameObject Obj = new GameObject ("Obj");
			// Each branch slot "FlowerJ/K" takes the color sprite of the front held petal, which
			// is then destroyed. That is 100 petals per branch, taken in order from
			// m_composeHundredPetalArray.
			for (int i = 0; i < m_composeHundredArray.Count; i++) {
				m_composeHundredArray [i].transform.SetParent (Obj.transform);
				for (int j = 1; j < 11; j++) {
					for (int k = 1; k < 11; k++) {
						m_composeHundredArray [i].transform.Find ("Flower" + j.ToString ()).Find (k.ToString ()).GetComponent<SpriteRenderer> ().sprite = m_composeHundredPetalArray [0].transform.Find (color).GetComponent<SpriteRenderer> ().sprite;
						Destroy (m_composeHundredPetalArray [0]);
						m_composeHundredPetalArray.Remove (m_composeHundredPetalArray [0]);
					}
				}
			}
			// Each flower's slots "1" to "10" get the color sprite the same way, 10 petals per
			// flower.
			for (int i = 0; i < m_composeTenArray.Count; i++) {
				m_composeTenArray [i].transform.SetParent (Obj.transform);
				for (int j = 1; j < 11; j++) {
					m_composeTenArray [i].transform.Find (j.ToString ()).GetComponent<SpriteRenderer> ().sprite = m_composeTenPetalArray [0].transform.Find (color).GetComponent<SpriteRenderer> ().sprite;
					Destroy (m_composeTenPetalArray [0]);
					m_composeTenPetalArray.Remove (m_composeTenPetalArray [0]);
				}
			}
			// Single slots switch from their White child to the color child, and one held petal is
			// destroyed for each.
			for (int i = 0; i < m_composeOneArray.Count; i++) {
				m_composeOneArray [i].transform.SetParent (Obj.transform);
				m_composeOneArray [i].SetActive (true);
				m_composeOneArray [i].transform.Find (color).gameObject.SetActive (true);
				m_composeOneArray [i].transform.Find ("White").gameObject.SetActive (false);
				Destroy (m_composeOnePetalArray [0]);
				m_composeOnePetalArray.Remove (m_composeOnePetalArray [0]);
			}
			// The check starts at the highest place that the child typed or that holds bundles:
			// a hundreds digit or branch starts at "Hundred", otherwise a tens digit or flower
			// starts at "Ten".
			if (m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().text != string.Empty || m_composeHundredArray.Count > 0) {
				m_status = "Hundred";
			} else if (m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text != string.Empty || m_composeTenArray.Count > 0) {
				m_status = "Ten";
			} else {
				m_status = "One";
			}
			// The buttons and the loose-petal parent are no longer needed once every bundle sits
			// under "Obj".
			Destroy (m_hundredButton);
			Destroy (m_tenButton);
			Destroy (m_oneButton);
			Destroy (m_petalParent);
			SetAlpha ();
		}
		else {
			#region 大花瓣
			// Bundling here follows MovePetal: full hundreds first, then tens, then single petals.
			// With 247 loose petals this makes 2 branches, 4 flowers and 7 singles.
			int loop = m_petalObject.Count / 100;
			for (int i = 0; i < loop; i++) {
				// The button's sample Branch is the template, so each copy carries the whitened
				// slots made by SetFlowerColorToAshen.
				GameObject tempIset = GameObject.Instantiate (m_hundredButton.transform.Find ("Branch").gameObject);
				m_composeHundredArray.Add (tempIset);
				tempIset.transform.SetParent (m_hundredButton.transform);
				tempIset.transform.localScale = m_hundredButton.transform.Find ("Branch").localScale;
				// Its place is the button's "Pos" child numbered by the new count, so the second
				// branch goes to Pos2.
				tempIset.transform.position = m_hundredButton.transform.Find ("Pos" + m_composeHundredArray.Count.ToString()).position;
				// Detaching a slot keeps its world transform, so its localScale then reads as
				// world scale. The petals shrink to that scale before the slot is put back.
				GameObject tp = tempIset.transform.Find ("Flower1").Find ("1").gameObject;
				tp.transform.SetParent (null);
				float scaleX = tp.transform.localScale.x;
				float scaleY = tp.transform.localScale.y;
				tp.transform.SetParent (tempIset.transform.Find ("Flower1"));
				// The branch stays hidden while petals fly in and shows after the 0.5 s tweens
				// end.
				tempIset.SetActive (false);
				int m = 0;
				for (int j = 0; j < 100; j++) {
					// Petal j goes to flower j / 10 + 1, slot j % 10 + 1, so petal 37 lands in
					// Flower4, slot 8.
					m = j / 10 + 1;
					iTween.MoveTo (m_petalObject [j], iTween.Hash ("x", tempIset.transform.Find ("Flower" + m.ToString ()).Find ((j % 10 + 1).ToString ()).position.x, "y", tempIset.transform.Find ("Flower" + m.ToString ()).Find ((j % 10 + 1).ToString ()).position.y, "easeType", "linear", "time", 0.5));
					iTween.ScaleTo (m_petalObject [j], iTween.Hash ("x", scaleX, "y", scaleY, "easeType", "linear", "time", 0.5));
					iTween.RotateTo (m_petalObject [j], iTween.Hash ("z", tempIset.transform.Find ("Flower" + m.ToString ()).Find ((j % 10 + 1).ToString ()).eulerAngles.z, "easeType", "linear", "time", 0.5));
				}
				// 0.6 s covers the 0.5 s tweens. After it, 100 petals move from the front of the
				// loose lists into m_composeHundredPetalArray.
				yield return new WaitForSeconds (0.6f);
				m_composeHundredArray [m_composeHundredArray.Count - 1].transform.Find ("GrayBranch").gameObject.SetActive (false);
				m_composeHundredArray [m_composeHundredArray.Count - 1].transform.Find ("RedBranch").gameObject.SetActive (false);
				m_composeHundredArray [m_composeHundredArray.Count - 1].transform.Find ("GreenBranch").gameObject.SetActive (true);
				for (int j = 0; j < 100; j++) {
					m_composeHundredPetalArray.Add (m_petalObject [0]);
					m_petalObject.Remove (m_petalObject [0]);
					m_petalPos.Remove (m_petalPos [0]);
					m_petalRotation.Remove (m_petalRotation [0]);
					m_petalScale.Remove (m_petalScale [0]);
				}
				m_composeHundredArray [m_composeHundredArray.Count - 1].SetActive (true);
			}
			#endregion
			#region 小花朵
			// Tens are counted from what the hundreds left.
			loop = m_petalObject.Count / 10;
			for (int i = 0; i < loop; i++) {
				GameObject tempIset = GameObject.Instantiate (m_tenButton.transform.Find ("Flower").gameObject);
				m_composeTenArray.Add (tempIset);
				tempIset.transform.SetParent (m_tenButton.transform);
				tempIset.transform.localScale = m_tenButton.transform.Find ("Flower").localScale;
				tempIset.transform.position = m_tenButton.transform.Find ("Pos" + m_composeTenArray.Count.ToString ()).position;
				GameObject tp = tempIset.transform.Find ("1").gameObject;
				tp.transform.SetParent (null);
				float scaleX = tp.transform.localScale.x;
				float scaleY = tp.transform.localScale.y;
				tp.transform.SetParent (tempIset.transform);
				tempIset.SetActive (false);
				for (int j = 0; j < 10; j++) {
					iTween.MoveTo (m_petalObject [j], iTween.Hash ("x", tempIset.transform.Find ((j + 1).ToString ()).position.x, "y", tempIset.transform.Find ((j + 1).ToString ()).position.y, "easeType", "linear", "time", 0.5));
					iTween.ScaleTo (m_petalObject [j], iTween.Hash ("x", scaleX, "y", scaleY, "easeType", "linear", "time", 0.5));
					iTween.RotateTo (m_petalObject [j], iTween.Hash ("z", tempIset.transform.Find ((j + 1).ToString ()).eulerAngles.z, "easeType", "linear", "time", 0.5));
				}
				yield return new WaitForSeconds (0.6f);
				m_composeTenArray [m_composeTenArray.Count - 1].SetActive (true);
				m_composeTenArray [m_composeTenArray.Count - 1].transform.Find ("Yellow").gameObject.SetActive (true);
				for (int j = 0; j < 10; j++) {
					m_composeTenPetalArray.Add (m_petalObject [0]);
					m_petalObject.Remove (m_petalObject [0]);
					m_petalPos.Remove (m_petalPos [0]);
					m_petalRotation.Remove (m_petalRotation [0]);
					m_petalScale.Remove (m_petalScale [0]);
				}

				// Ten flowers merge into a branch, and the extra wait gives the merge time before
				// the next flower starts.
				if (m_composeTenArray.Count >= 10) {
					StartCoroutine (PetalCombining (m_tenButton));
					yield return new WaitForSeconds (0.6f);
				}
			}
			#endregion
			#region 单个
			// Each remaining petal flies alone to the next Pos slot, and ten singles merge into a
			// flower.
			loop = m_petalObject.Count;
			for (int i = 0; i < loop; i++) {
				GameObject tempIset = GameObject.Instantiate (m_oneButton.transform.Find ("Petal").gameObject);
				tempIset.SetActive (false);
				m_composeOneArray.Add (tempIset);
				tempIset.transform.SetParent (m_oneButton.transform);
				tempIset.transform.localScale = m_oneButton.transform.Find ("Petal").localScale;
				tempIset.transform.position = m_oneButton.transform.Find ("Pos" + m_composeOneArray.Count.ToString ()).position;
				iTween.MoveTo (m_petalObject [0], iTween.Hash ("x", m_composeOneArray [m_composeOneArray.Count - 1].transform.position.x, "y", m_composeOneArray [m_composeOneArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5));
				iTween.ScaleTo (m_petalObject [0], iTween.Hash ("x", tempIset.transform.localScale.x, "y", tempIset.transform.localScale.y, "easeType", "linear", "time", 0.5));
				iTween.RotateTo (m_petalObject [0], iTween.Hash ("z", m_composeOneArray [m_composeOneArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds (0.6f);
				m_composeOnePetalArray.Add (m_petalObject [0]);
				m_petalObject.Remove (m_petalObject [0]);
				m_petalPos.Remove (m_petalPos [0]);
				m_petalRotation.Remove (m_petalRotation [0]);
				m_petalScale.Remove (m_petalScale [0]);
				if (m_composeOneArray.Count >= 10) {
					StartCoroutine (PetalCombining (m_oneButton));
					yield return new WaitForSeconds (0.6f);
				}
			}
			#endregion
			// Restarts: the pile is now empty, so the next run takes the coloring branch.
			yield return new WaitForSeconds (0.5f);
			StartCoroutine (OkRefresh ());
		}
	}

	void SetAlpha(){
		// Fades the places below the one under check to half alpha. At Hundred that is flowers and
		// singles; at Ten it is singles, with flowers back at full alpha. At One nothing changes
		// here.
		if (m_status == "Hundred") {
			for (int i = 0; i < m_composeTenArray.Count; i++) {
				m_composeTenArray [i].transform.Find ("Yellow").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				for (int j = 1; j < 11; j++) {
					m_composeTenArray[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				}
			}
			for (int i = 0; i < m_composeOneArray.Count; i++) {
				m_composeOneArray [i].transform.Find ("Pink").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray [i].transform.Find ("Yellow").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray [i].transform.Find ("Orange").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray [i].transform.Find ("Blue").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray [i].transform.Find ("Purple").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
			}
		} else if (m_status == "Ten") {
			for (int i = 0; i < m_composeTenArray.Count; i++) {
				m_composeTenArray [i].transform.Find ("Yellow").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				for (int j = 1; j < 11; j++) {
					m_composeTenArray[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				}
			}
			for (int i = 0; i < m_composeOneArray.Count; i++) {
				m_composeOneArray [i].transform.Find ("Pink").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray [i].transform.Find ("Yellow").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray [i].transform.Find ("Orange").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray [i].transform.Find ("Blue").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray [i].transform.Find ("Purple").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
			}
		}
		StartLoopPetal ();
	}

	void StartLoopPetal(){
		// Brings this place's bundles to full alpha and lines them up with spacing 1.5 for
		// branches, 1.4 for flowers and 0.7 for singles. SetTextColor calls this again by name for
		// each lower place.
		if (m_status == "Hundred") {
			PetalMoveCentre (m_composeHundredArray, 1.5f);
		} else if (m_status == "Ten") {
			for (int i = 0; i < m_composeTenArray.Count; i++) {
				m_composeTenArray [i].transform.Find ("Yellow").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				for (int j = 1; j < 11; j++) {
					m_composeTenArray[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				}
			}
			PetalMoveCentre (m_composeTenArray, 1.4f);
		} else if (m_status == "One") {
			for (int i = 0; i < m_composeOneArray.Count; i++) {
				m_composeOneArray [i].transform.Find ("Pink").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				m_composeOneArray [i].transform.Find ("Yellow").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				m_composeOneArray [i].transform.Find ("Orange").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				m_composeOneArray [i].transform.Find ("Blue").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				m_composeOneArray [i].transform.Find ("Purple").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			PetalMoveCentre (m_composeOneArray, 0.7f);
		}
	}

	void PetalMoveCentre(List<GameObject> temp, float distance){
		// Centres a row on x = 0 at y = -0.5. The first x is -(n - 1) * distance / 2, so 3 flowers
		// at 1.4 sit at -1.4, 0 and 1.4. An empty list tweens nothing but still reaches StartLine.
		float tempX = 0 - (temp.Count - 1) * distance / 2f;
		for (int i = 0; i < temp.Count; i++) {
			iTween.MoveTo (temp [i], iTween.Hash ("x", tempX + i * distance, "y", -0.5f, "easeType", "linear", "time", 0.5));
		}
		// A MoveTo with only a time moves nowhere and serves as a 0.5 s timer before StartLine.
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "StartLine", "onCompleteTarget", this.gameObject));
	}

	IEnumerator StartLine(){
		if (m_status == "Hundred") {
			// The tip copies the keypad's digit row, raised to y = 2. It shows the count of this
			// place's bundles with zeros below it, so 2 branches read "2","0","0" and 4 flowers
			// read "4","0". Its digits start fully transparent.
			m_tipsText = GameObject.Instantiate (m_figureButton.transform.Find ("Text").gameObject);
			m_tipsText.transform.position = new Vector3 (m_tipsText.transform.position.x, 2f, 0f);
			m_tipsText.transform.Find ("TextHundred").GetComponent<TextMesh> ().text = m_composeHundredArray.Count.ToString();
			m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().text = "0";
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().text = "0";
			m_tipsText.transform.Find ("TextHundred").GetComponent<TextMesh> ().color = new Color (0f, 0f, 1f, 0f);
			m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = new Color (0f, 0f, 1f, 0f);
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = new Color (0f, 0f, 1f, 0f);
			// m_lineStartPos now refers to the compose list itself, and each bundle gets one end
			// marker starting on it.
			m_lineStartPos = m_composeHundredArray;
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				GameObject tp = new GameObject ("EndPos" + i);
				tp.transform.position = m_lineStartPos [i].transform.position;
				m_lineEndPos.Add (tp);
			}
		}
		if (m_status == "Ten") {
			m_tipsText = GameObject.Instantiate (m_figureButton.transform.Find ("Text").gameObject);
			m_tipsText.transform.position = new Vector3 (m_tipsText.transform.position.x, 2f, 0f);
			m_tipsText.transform.Find ("TextHundred").GetComponent<TextMesh> ().text = string.Empty;
			m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().text = m_composeTenArray.Count.ToString();
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().text = "0";
			m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = new Color (0f, 0f, 1f, 0f);
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = new Color (0f, 0f, 1f, 0f);
			m_lineStartPos = m_composeTenArray;
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				GameObject tp = new GameObject ("EndPos" + i);
				tp.transform.position = m_lineStartPos [i].transform.position;
				m_lineEndPos.Add (tp);
			}
		}
		if (m_status == "One") {
			m_tipsText = GameObject.Instantiate (m_figureButton.transform.Find ("Text").gameObject);
			m_tipsText.transform.position = new Vector3 (m_tipsText.transform.position.x, 2f, 0f);
			m_tipsText.transform.Find ("TextHundred").GetComponent<TextMesh> ().text = string.Empty;
			m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().text = string.Empty;
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().text = m_composeOneArray.Count.ToString();
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = new Color (0f, 0f, 1f, 0f);
			m_lineStartPos = m_composeOneArray;
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				GameObject tp = new GameObject ("EndPos" + i);
				tp.transform.position = m_lineStartPos [i].transform.position;
				m_lineEndPos.Add (tp);
			}
		}
		// With bundles present, drawing starts and each end marker slides over 0.8 s to just under
		// the tip: under the ones digit for singles, under the tens digit otherwise.
		if (m_lineEndPos.Count > 0) {
			m_isDrawLine = true;
			for (int i = 0; i < m_lineEndPos.Count; i++) {
				if (m_status == "One") {
					iTween.MoveTo (m_lineEndPos [i], iTween.Hash ("x", m_tipsText.transform.Find ("TextOne").position.x - 0.16f, "y", m_tipsText.transform.position.y - 0.75f, "easeType", "linear", "time", 0.8));
				} else {
					iTween.MoveTo (m_lineEndPos [i], iTween.Hash ("x", m_tipsText.transform.Find ("TextTen").position.x, "y", m_tipsText.transform.position.y - 0.5f, "easeType", "linear", "time", 0.8));
				}
			}
			// After 0.5 s this place's tip digit shows opaque in the line color, and lower places
			// show at alpha 127 of 255.
			yield return new WaitForSeconds (0.5f);
		}
		if (m_status == "Hundred") {
			m_tipsText.transform.Find ("TextHundred").GetComponent<TextMesh> ().color = new Color32 (7, 120, 229, 255);
			m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = new Color32 (7, 120, 229, 127);
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = new Color32 (7, 120, 229, 127);
		}
		if (m_status == "Ten") {
			m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = new Color32 (7, 120, 229, 255);
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = new Color32 (7, 120, 229, 127);
		}
		if (m_status == "One") {
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = new Color32 (7, 120, 229, 255);
		}
		// Lines stay up for 1 s before RemoveLines.
		yield return new WaitForSeconds (1f);
		RemoveLines ();
	}

	void RemoveLines (){
		// Stops the redraw and destroys the lines, this place's bundles and their end markers,
		// which are paired by index. It then lowers the tip to 0.8 under the typed digits, and
		// MoveText runs when it lands.
		m_isDrawLine = false;
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		if (m_status == "Hundred") {
			for (int i = 0; i < m_composeHundredArray.Count; i++) {
				Destroy (m_composeHundredArray [i]);
				Destroy (m_lineEndPos [i]);
			}
			m_composeHundredArray.Clear ();
		} else if (m_status == "Ten") {
			for (int i = 0; i < m_composeTenArray.Count; i++) {
				Destroy (m_composeTenArray [i]);
				Destroy (m_lineEndPos [i]);
			}
			m_composeTenArray.Clear ();
		} else if (m_status == "One") {
			for (int i = 0; i < m_composeOneArray.Count; i++) {
				Destroy (m_composeOneArray [i]);
				Destroy (m_lineEndPos [i]);
			}
			m_composeOneArray.Clear ();
		}
		// This clears the compose list m_lineStartPos refers to, already emptied above.
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		iTween.MoveTo (m_tipsText, iTween.Hash ("y", m_figureButton.transform.Find ("Text").transform.position.y - 0.8f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveText", "onCompleteTarget", this.gameObject));
	}

	void MoveText(){
		// Compares only the digit string at the place under check. A match lifts the tip digit
		// onto the typed one, then SetTextColor runs. A mismatch turns the tip red, moves
		// p_beaconMiddle under the wrong digit, drops the tip to y = -5, then End runs. With 247
		// petals and "237" typed, hundreds match and tens fail on "4" against "3".
		if (m_status == "Hundred") {
			if (m_tipsText.transform.Find ("TextHundred").GetComponent<TextMesh> ().text == m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (m_tipsText.transform.Find ("TextHundred").gameObject, iTween.Hash ("y", m_figureButton.transform.Find ("Text").Find ("TextHundred").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
			} else {
				m_tipsText.transform.Find ("TextHundred").GetComponent<TextMesh> ().color = Color.red;
				m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = Color.red;
				m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = Color.red;
				p_beaconMiddle.transform.position = new Vector3 (m_tipsText.transform.Find ("TextHundred").position.x, 0f, 0f);
				iTween.MoveTo (m_tipsText, iTween.Hash ("y", -5f, "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
			}
		} else if (m_status == "Ten") {
			if (m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().text == m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (m_tipsText.transform.Find ("TextTen").gameObject, iTween.Hash ("y", m_figureButton.transform.Find ("Text").Find ("TextTen").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
			} else {
				m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = Color.red;
				m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = Color.red;
				p_beaconMiddle.transform.position = new Vector3 (m_tipsText.transform.Find ("TextTen").position.x, 0f, 0f);
				iTween.MoveTo (m_tipsText, iTween.Hash ("y", -5f, "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
			}
		}
		else if (m_status == "One")
		{
			if (m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().text == m_figureButton.transform.Find ("Text").Find ("TextOne").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (m_tipsText.transform.Find ("TextOne").gameObject, iTween.Hash ("y", m_figureButton.transform.Find ("Text").Find ("TextOne").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
			} else {
				m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = Color.red;
				p_beaconMiddle.transform.position = new Vector3 (m_tipsText.transform.Find ("TextOne").position.x, 0f, 0f);
				iTween.MoveTo (m_tipsText, iTween.Hash ("y", -5f, "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
			}
		}
	}

	void End(){
		// A wrong digit at any place ends the test as failed.
		m_currentTestIsCorrect = false;
		Finish ();
	}

	void SetTextColor(){
		// Marks the matched typed digit green, removes the tip and moves the check down one place
		// after a 0.5 s timer. A match at the ones place finishes the test, setting
		// m_currentTestIsCorrect true whatever it held before.
		if (m_status == "Hundred") {
			m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f, 1f);
			Destroy (m_tipsText);
			m_status = "Ten";
			iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "StartLoopPetal", "onCompleteTarget", this.gameObject));
		}else if (m_status == "Ten") {
			m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f, 1f);
			Destroy (m_tipsText);
			m_status = "One";
			iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "StartLoopPetal", "onCompleteTarget", this.gameObject));
		}else if (m_status == "One") {
			m_figureButton.transform.Find ("Text").Find ("TextOne").GetComponent<TextMesh> ().color = new Color (0f, 0.5f, 0f, 1f);
			Destroy (m_tipsText);
			m_currentTestIsCorrect = true;
			Finish ();
		}
	}

	void SetFlowerColorToAshen(GameObject temp){
		// Gives a sample bundle its empty look by name. A Petal shows White. A Flower hides its
		// Yellow centre and sets its ten slot sprites to the petal prefab's White. A Branch shows
		// GrayBranch and does that for ten flowers, and a FlowerNursery does it for ten branches.
		// Any other name sets its own sprite to White.
		switch (temp.name) {
			case "Petal":
				temp.transform.Find ("White").gameObject.SetActive (true);
				m_whitePetal.Add (temp.transform.Find ("White").gameObject);
				break;
			case "Flower":
				#region flower
				temp.transform.Find ("Yellow").gameObject.SetActive (false);
			for (int i = 0; i < 10; i++) {
					temp.transform.Find ((i + 1).ToString ()).GetComponent<SpriteRenderer> ().sprite = m_petalPrefab.transform.Find ("White").GetComponent<SpriteRenderer> ().sprite;
				m_whitePetal.Add (temp.transform.Find ((i + 1).ToString ()).gameObject);
			}
				#endregion
				break;
			case "Branch":
				#region branch
				temp.transform.Find ("GrayBranch").gameObject.SetActive (true);
				temp.transform.Find ("GreenBranch").gameObject.SetActive (false);
				for (int i = 0; i < 10; i++) {
					temp.transform.Find ("Flower" + (i + 1).ToString ()).Find ("Yellow").gameObject.SetActive (false);
					for (int j = 0; j < 10; j++) {
						temp.transform.Find ("Flower" + (i + 1).ToString ()).Find ((j + 1).ToString ()).GetComponent<SpriteRenderer> ().sprite = m_petalPrefab.transform.Find ("White").GetComponent<SpriteRenderer> ().sprite;
						m_whitePetal.Add (temp.transform.Find ("Flower" + (i + 1).ToString ()).Find ((j + 1).ToString ()).gameObject);
					}
				}
				#endregion
				break;
			case "FlowerNursery":
				#region flowerNursery
				temp.transform.Find ("White").gameObject.SetActive (true);
				temp.transform.Find ("Green").gameObject.SetActive (false);
				for (int k = 0; k < 10; k++) {
					temp.transform.Find ("Branch" + (k + 1).ToString ()).Find ("GrayBranch").gameObject.SetActive (true);
					temp.transform.Find ("Branch" + (k + 1).ToString ()).Find ("GreenBranch").gameObject.SetActive (false);
					for (int i = 0; i < 10; i++) {
						temp.transform.Find ("Branch" + (k + 1).ToString ()).Find ("Flower" + (i + 1).ToString()).Find ("Yellow").gameObject.SetActive (false);
						for (int j = 0; j < 10; j++) {
							temp.transform.Find ("Branch" + (k + 1).ToString()).Find ("Flower" + (i + 1).ToString ()).Find ((j + 1).ToString ()).GetComponent<SpriteRenderer> ().sprite = m_petalPrefab.transform.Find ("White").GetComponent<SpriteRenderer> ().sprite;
							m_whitePetal.Add (temp.transform.Find ("Branch" + (k + 1).ToString()).Find ("Flower" + (i + 1).ToString ()).Find ((j + 1).ToString ()).gameObject);
						}
					}
				}
				#endregion
				break;
			default:
				temp.GetComponent<SpriteRenderer> ().sprite = m_petalPrefab.transform.Find ("White").GetComponent<SpriteRenderer> ().sprite;
				break;
		}
	}

	void InstantiatePetal(int petalNum){
		// Spawns petalNum loose petals, each with one color child on, a random rotation and scale
		// 0.8 / 3.2 = 0.25, heaped around y = -5. Each pose is recorded in the parallel lists.
		int petaltotalNum = petalNum;
		int petalSingle = 0;
		for (int i = 0; i < petalNum; i++) {
			GameObject go = GameObject.Instantiate (m_petalPrefab);
			var yellowRenderer = go.transform.Find("Yellow").GetComponent<SpriteRenderer>();
			// Each color child's sorting order goes up by one. All are then hidden so that only
			// the chosen color is turned back on.
			yellowRenderer.sortingOrder = yellowRenderer.sortingOrder + 1;
			var blueRenderer = go.transform.Find("Blue").GetComponent<SpriteRenderer>();
			blueRenderer.sortingOrder = blueRenderer.sortingOrder + 1;
			var orangeRenderer = go.transform.Find("Orange").GetComponent<SpriteRenderer>();
			orangeRenderer.sortingOrder = orangeRenderer.sortingOrder + 1;
			var pinkRenderer = go.transform.Find("Pink").GetComponent<SpriteRenderer>();
			pinkRenderer.sortingOrder = pinkRenderer.sortingOrder + 1;
			var redRenderer = go.transform.Find("Red").GetComponent<SpriteRenderer>();
			redRenderer.sortingOrder = redRenderer.sortingOrder + 1;
			var purpleRenderer = go.transform.Find("Purple").GetComponent<SpriteRenderer>();
			purpleRenderer.sortingOrder = purpleRenderer.sortingOrder + 1;
			var grayRenderer = go.transform.Find("Gray").GetComponent<SpriteRenderer>();
			grayRenderer.sortingOrder = grayRenderer.sortingOrder + 1;
			var whiteRenderer = go.transform.Find("White").GetComponent<SpriteRenderer>();
			whiteRenderer.sortingOrder = whiteRenderer.sortingOrder + 1;
			go.transform.Find ("Yellow").gameObject.SetActive (false);
			go.transform.Find ("Blue").gameObject.SetActive (false);
			go.transform.Find ("Orange").gameObject.SetActive (false);
			go.transform.Find ("Pink").gameObject.SetActive (false);
			go.transform.Find ("Red").gameObject.SetActive (false);
			go.transform.Find ("Purple").gameObject.SetActive (false);
			go.transform.Find ("Gray").gameObject.SetActive (false);
			go.transform.Find ("White").gameObject.SetActive (false);
			// petalSingle runs 1 to 100 and wraps, so each hundred petals reuses the same layered
			// layout.
			if (petalSingle == 100) {
				petalSingle = 0;
			}
			if (m_currentLevel < 2) {
				switch (m_randomColor [m_currentTest]) {
				case 0:
					go.transform.Find ("Yellow").gameObject.SetActive (true);
					break;
				case 1:
					go.transform.Find ("Blue").gameObject.SetActive (true);
					break;
				case 2:
					go.transform.Find ("Orange").gameObject.SetActive (true);
					break;
				case 3:
					go.transform.Find ("Pink").gameObject.SetActive (true);
					break;
				case 4:
					go.transform.Find ("Purple").gameObject.SetActive (true);
					break;
				}
			} else {
				go.transform.Find ("Pink").gameObject.SetActive (true);
			}
			petalSingle++;
				// Name is (i + 1) / 10 + (i + 1) % 10, so for i = 36 it is 3 + 7 = "10".
				go.name = ((i + 1) / 10 + (i + 1) % 10).ToString ();
			go.transform.eulerAngles = new Vector3 (0f, 0f, UnityEngine.Random.Range (0f, 360f));
			go.transform.localScale = new Vector3 (0.8f / 3.2f, 0.8f / 3.2f, 0f);
			if (petaltotalNum > 100) {
				go.transform.localScale = new Vector3 (0.8f / 3.2f, 0.8f / 3.2f, 0f);
			}
			// The first petal always sits at (0, -5).
			if (i == 0) {
				go.transform.position = new Vector3 (0f, -5f, 0f);
			} else if (petalNum < 10) {
				#region 1-9
				// Under 10 petals the rows follow the index: 4 on a wide bottom row, then 3, then
				// the rest narrower and higher. The vertical jitter range here is zero.
				if (i < 5) {
					go.transform.position = new Vector3 (UnityEngine.Random.Range (-0.9f, 0.9f), -5.5f + UnityEngine.Random.Range (0f, 0f), 0f);
				} else if (i < 8) {
					go.transform.position = new Vector3 (UnityEngine.Random.Range (-0.6f, 0.6f), -5.3f + UnityEngine.Random.Range (0f, 0f), 0f);
				} else {
					go.transform.position = new Vector3 (UnityEngine.Random.Range (-0.3f, 0.3f), -5.1f + UnityEngine.Random.Range (0f, 0f), 0f);
				}
				#endregion
			} else if (petalNum < 100) {
				#region 10-99
				// Bigger piles form layers by petalSingle: 29 on the widest row near y = -5.5,
				// then 25, 20, 15, 5 and 6 on narrower, higher rows up to y = -4.2, each with ±0.2
				// vertical jitter.
				if (petalSingle < 30) {
					go.transform.position = new Vector3 (UnityEngine.Random.Range (-2f, 2f), -5.5f + UnityEngine.Random.Range (-0.2f, 0.2f), 0f);
				} else if (petalSingle < 55) {
					go.transform.position = new Vector3 (UnityEngine.Random.Range (-1.75f, 1.75f), -5.3f + UnityEngine.Random.Range (-0.2f, 0.2f), 0f);
				} else if (petalSingle < 75) {
					go.transform.position = new Vector3 (UnityEngine.Random.Range (-1.5f, 1.5f), -5.1f + UnityEngine.Random.Range (-0.2f, 0.2f), 0f);
				} else if (petalSingle < 90) {
					go.transform.position = new Vector3 (UnityEngine.Random.Range (-1.25f, 1.25f), -4.8f + UnityEngine.Random.Range (-0.2f, 0.2f), 0f);
				} else if (petalSingle < 95) {
					go.transform.position = new Vector3 (UnityEngine.Random.Range (-1f, 1f), -4.5f + UnityEngine.Random.Range (-0.2f, 0.2f), 0f);
				} else {
					go.transform.position = new Vector3 (UnityEngine.Random.Range (-0.75f, 0.75f), -4.2f + UnityEngine.Random.Range (-0.2f, 0.2f), 0f);
				}
				#endregion
			} else {
				#region 100
				// Piles of 100 or more use the same rows at twice the width.
				if (petalSingle < 30) {
					go.transform.position = new Vector3 (UnityEngine.Random.Range (-4f, 4f), -5.5f + UnityEngine.Random.Range (-0.2f, 0.2f), 0f);
				} else if (petalSingle < 55) {
					go.transform.position = new Vector3 (UnityEngine.Random.Range (-3.5f, 3.5f), -5.3f + UnityEngine.Random.Range (-0.2f, 0.2f), 0f);
				} else if (petalSingle < 75) {
					go.transform.position = new Vector3 (UnityEngine.Random.Range (-3f, 3f), -5.1f + UnityEngine.Random.Range (-0.2f, 0.2f), 0f);
				} else if (petalSingle < 90) {
					go.transform.position = new Vector3 (UnityEngine.Random.Range (-2.5f, 2.5f), -4.8f + UnityEngine.Random.Range (-0.2f, 0.2f), 0f);
				} else if (petalSingle < 95) {
					go.transform.position = new Vector3 (UnityEngine.Random.Range (-2f, 2f), -4.5f + UnityEngine.Random.Range (-0.2f, 0.2f), 0f);
				} else {
					go.transform.position = new Vector3 (UnityEngine.Random.Range (-1.7f, 1.7f), -4.2f + UnityEngine.Random.Range (-0.2f, 0.2f), 0f);
				}
				#endregion
			}
			m_petalObject.Add (go);
			// The pose is recorded before reparenting. Setting the parent keeps world position, so
			// PetalFlicker can write these world values back.
			m_petalPos.Add (go.transform.position);
			m_petalRotation.Add (go.transform.eulerAngles);
			m_petalScale.Add (go.transform.localScale);
			go.transform.parent = m_petalParent.transform;
		}
	}

	void MovePetal(GameObject temp){
		// Makes one new bundle for the clicked place and flies the first free petals into its
		// slots: 100 for Hundred, 10 for Ten, one for One. Slots with no petal to fill them go
		// into m_errorPetalArray. Petals stay in m_petalObject until ShowFlowerExcept runs after a
		// 0.5 s timer.
		switch (temp.name) {
			case "Hundred":
				GameObject tempInst = GameObject.Instantiate (temp.transform.Find ("Branch").gameObject);
				// Unlike a branch built in OkRefresh, a clicked branch shows all ten yellow
				// centres at once.
				for (int i = 1; i <= 10; i++) {
					tempInst.transform.Find ("Flower" + i.ToString ()).Find ("Yellow").gameObject.SetActive (true);
				}
				m_composeHundredArray.Add (tempInst);
				tempInst.transform.SetParent (temp.transform);
				tempInst.transform.localScale = temp.transform.Find ("Branch").localScale;
				tempInst.transform.position = temp.transform.Find ("Pos" + m_composeHundredArray.Count.ToString()).position;
				GameObject tp = tempInst.transform.Find ("Flower1").Find ("1").gameObject;
				tp.transform.SetParent (null);
				float scaleX = tp.transform.localScale.x;
				float scaleY = tp.transform.localScale.y;
				tp.transform.SetParent (tempInst.transform.Find ("Flower1"));
				tempInst.SetActive (false);
				int m = 0;
				for (int i = 0; i < 100; i++) {
					m = i / 10 + 1;
					if (m_petalObject.Count > i) {
						iTween.MoveTo (m_petalObject [i], iTween.Hash ("x", tempInst.transform.Find ("Flower" + m.ToString ()).Find ((i % 10 + 1).ToString ()).position.x, "y", tempInst.transform.Find ("Flower" + m.ToString ()).Find ((i % 10 + 1).ToString ()).position.y, "easeType", "linear", "time", 0.5));
						iTween.ScaleTo (m_petalObject [i], iTween.Hash ("x", scaleX, "y", scaleY, "easeType", "linear", "time", 0.5));
						iTween.RotateTo (m_petalObject [i], iTween.Hash ("z", tempInst.transform.Find ("Flower" + m.ToString ()).Find ((i % 10 + 1).ToString ()).eulerAngles.z, "easeType", "linear", "time", 0.5));
					}else {
						// A short pile leaves slots empty: with 40 petals, 60 slots of the branch
						// are recorded here.
						m_errorPetalArray.Add (tempInst.transform.Find ("Flower" + m.ToString ()).Find ((i % 10 + 1).ToString ()).gameObject);
					}
				}
				break;
			case "Ten":
				tempInst = GameObject.Instantiate (temp.transform.Find ("Flower").gameObject);
				m_composeTenArray.Add (tempInst);
				tempInst.transform.SetParent (temp.transform);
				tempInst.transform.localScale = temp.transform.Find ("Flower").localScale;
				tempInst.transform.position = temp.transform.Find ("Pos" + m_composeTenArray.Count.ToString()).position;
				tp = tempInst.transform.Find ("1").gameObject;
				tp.transform.SetParent (null);
				scaleX = tp.transform.localScale.x;
				scaleY = tp.transform.localScale.y;
				tp.transform.SetParent (tempInst.transform);
				tempInst.SetActive (false);
				for (int i = 0; i < 10; i++) {
					if (m_petalObject.Count > i) {
						iTween.MoveTo (m_petalObject [i], iTween.Hash ("x", tempInst.transform.Find ((i + 1).ToString ()).position.x, "y", tempInst.transform.Find ((i + 1).ToString ()).position.y, "easeType", "linear", "time", 0.5));
						iTween.ScaleTo (m_petalObject [i], iTween.Hash ("x", scaleX, "y", scaleY, "easeType", "linear", "time", 0.5));
						iTween.RotateTo (m_petalObject [i], iTween.Hash ("z", tempInst.transform.Find ((i + 1).ToString ()).eulerAngles.z, "easeType", "linear", "time", 0.5));
					} else {
						m_errorPetalArray.Add (tempInst.transform.Find ((i + 1).ToString ()).gameObject);
					}
				}
				break;
			case "One":
				tempInst = GameObject.Instantiate (temp.transform.Find ("Petal").gameObject);
				tempInst.SetActive (false);
				m_composeOneArray.Add (tempInst);
				tempInst.transform.SetParent (temp.transform);
				tempInst.transform.localScale = temp.transform.Find ("Petal").localScale;
				tempInst.transform.position = temp.transform.Find ("Pos" + m_composeOneArray.Count.ToString()).position;
				// With more than 10 loose petals, singles come from just before the trailing
				// remainder, so whole tens stay at the front. With 37 petals, m_remainder is 7 and
				// the first pick is index 29, then 28. With 10 or fewer, the front petal is taken.
				if (m_petalObject.Count > 10) {
					if (m_composeOneArray.Count == 1) {
						m_remainder = m_petalObject.Count % 10;
					}
					iTween.MoveTo (m_petalObject [m_petalObject.Count - m_remainder - 1], iTween.Hash ("x", m_composeOneArray [m_composeOneArray.Count - 1].transform.position.x, "y", m_composeOneArray [m_composeOneArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5));
					iTween.ScaleTo (m_petalObject [m_petalObject.Count - m_remainder - 1], iTween.Hash ("x", tempInst.transform.localScale.x, "y", tempInst.transform.localScale.y, "easeType", "linear", "time", 0.5));
					iTween.RotateTo (m_petalObject [m_petalObject.Count - m_remainder - 1], iTween.Hash ("z", m_composeOneArray [m_composeOneArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
				}else {
					iTween.MoveTo (m_petalObject [0], iTween.Hash ("x", m_composeOneArray [m_composeOneArray.Count - 1].transform.position.x, "y", m_composeOneArray [m_composeOneArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5));
					iTween.ScaleTo (m_petalObject [0], iTween.Hash ("x", tempInst.transform.localScale.x, "y", tempInst.transform.localScale.y, "easeType", "linear", "time", 0.5));
					iTween.RotateTo (m_petalObject [0], iTween.Hash ("z", m_composeOneArray [m_composeOneArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
				}
				break;
		}
			// A 0.5 s timer matching the fly-in, after which ShowFlowerExcept gets the clicked
			// button.
			iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerExcept", "onCompleteTarget", this.gameObject, "oncompleteparams", temp));
	}

	void ShowFlowerExcept(GameObject temp){
		// Runs after the fly-in. A bundle with empty slots stays grey or without its centre and
		// starts PetalFlicker. A full one turns green or shows its centre and moves its petals out
		// of the loose lists. It then merges at ten bundles or opens input again.
		MouseExit (temp);
		switch (temp.name) {
			case "Hundred":
				m_composeHundredArray [m_composeHundredArray.Count - 1].SetActive (true);
				if (m_errorPetalArray.Count > 0) {
					m_composeHundredArray [m_composeHundredArray.Count - 1].transform.Find ("GrayBranch").gameObject.SetActive (true);
					m_composeHundredArray [m_composeHundredArray.Count - 1].transform.Find ("RedBranch").gameObject.SetActive (false);
					m_composeHundredArray [m_composeHundredArray.Count - 1].transform.Find ("GreenBranch").gameObject.SetActive (false);
					StartCoroutine (PetalFlicker (temp));
				} else {
					m_composeHundredArray [m_composeHundredArray.Count - 1].transform.Find ("GrayBranch").gameObject.SetActive (false);
					m_composeHundredArray [m_composeHundredArray.Count - 1].transform.Find ("RedBranch").gameObject.SetActive (false);
					m_composeHundredArray [m_composeHundredArray.Count - 1].transform.Find ("GreenBranch").gameObject.SetActive (true);
					// A full branch takes the front 100 loose petals, the same ones MovePetal
					// flew.
					for (int i = 0; i < 100; i++) {
						m_composeHundredPetalArray.Add (m_petalObject [0]);
						m_petalObject.Remove (m_petalObject [0]);
						m_petalPos.Remove (m_petalPos [0]);
						m_petalRotation.Remove (m_petalRotation [0]);
						m_petalScale.Remove (m_petalScale [0]);
					}
					m_isClick = true;
				}
				break;
			case "Ten":
				m_composeTenArray [m_composeTenArray.Count - 1].SetActive (true);
				if (m_errorPetalArray.Count > 0) {
					m_composeTenArray [m_composeTenArray.Count - 1].transform.Find ("Yellow").gameObject.SetActive (false);
					StartCoroutine (PetalFlicker (temp));
				}
				else {
					m_composeTenArray [m_composeTenArray.Count - 1].transform.Find ("Yellow").gameObject.SetActive (true);
					for (int i = 0; i < 10; i++) {
						m_composeTenPetalArray.Add (m_petalObject [0]);
						m_petalObject.Remove (m_petalObject [0]);
						m_petalPos.Remove (m_petalPos [0]);
						m_petalRotation.Remove (m_petalRotation [0]);
						m_petalScale.Remove (m_petalScale [0]);
					}
					// The tenth flower starts a merge into a branch, and input stays closed until
					// PetalCombining ends.
					if (m_composeTenArray.Count >= 10) {
						StartCoroutine (PetalCombining (temp));
					} else {
						m_isClick = true;
					}
				}
				break;
			case "One":
				// Removes the same petal MovePetal flew: index Count - m_remainder - 1 while more
				// than 10 remain, otherwise the front one.
				if (m_petalObject.Count > 10) {
					m_composeOnePetalArray.Add (m_petalObject [m_petalObject.Count - m_remainder - 1]);
					m_petalObject.Remove (m_petalObject [m_petalObject.Count - m_remainder - 1]);
					m_petalPos.Remove (m_petalPos [m_petalObject.Count - m_remainder - 1]);
					m_petalRotation.Remove (m_petalRotation [m_petalObject.Count - m_remainder - 1]);
					m_petalScale.Remove (m_petalScale [m_petalObject.Count - m_remainder - 1]);
				}else {
					m_composeOnePetalArray.Add (m_petalObject [0]);
					m_petalObject.Remove (m_petalObject [0]);
					m_petalPos.Remove (m_petalPos [0]);
					m_petalRotation.Remove (m_petalRotation [0]);
					m_petalScale.Remove (m_petalScale [0]);
				}
				if (m_composeOneArray.Count >= 10) {
					StartCoroutine (PetalCombining (temp));
				} else {
					m_isClick = true;
				}
				break;
		}
	}

	IEnumerator PetalCombining(GameObject temp){
		// Merges ten full bundles into one of the next place. For Ten, the ten flowers become a
		// branch at the next hundred Pos, shown green after 0.6 s. For One, ten singles become a
		// flower, and if that makes ten flowers they go on into a branch in the same run.
		switch (temp.name) {
			case "Ten":
				#region Ten
			GameObject tempInst = GameObject.Instantiate (m_hundredButton.transform.Find ("Branch").gameObject);
			for (int i = 1; i <= 10; i++) {
				tempInst.transform.Find ("Flower" + i.ToString ()).Find ("Yellow").gameObject.SetActive (true);
			}
			tempInst.transform.SetParent (m_hundredButton.transform);
			tempInst.transform.localScale = m_hundredButton.transform.Find ("Branch").localScale;
			m_composeHundredArray.Add (tempInst);
			// Same detach-and-read step as in OkRefresh, giving the slot's world scale for the
			// petals.
			GameObject tp = tempInst.transform.Find ("Flower1").Find ("1").gameObject;
			tp.transform.SetParent (null);
			float scaleX = tp.transform.localScale.x;
			float scaleY = tp.transform.localScale.y;
			tp.transform.SetParent (tempInst.transform.Find ("Flower1"));
			tempInst.transform.SetParent (m_hundredButton.transform);
			tempInst.transform.position = m_hundredButton.transform.Find ("Pos" + m_composeHundredArray.Count.ToString()).position;
			tempInst.SetActive (false);
				// The flower objects go, but their petals stay in m_composeTenPetalArray. Petal i
				// flies to flower i / 10 + 1, slot i % 10 + 1.
				for (int i = 0; i < 10; i++) {
					Destroy (m_composeTenArray [i]);
				}
				int m = 0;
				for (int i = 0; i < 100; i++) {
					m = i / 10 + 1;
					m_composeHundredPetalArray.Add (m_composeTenPetalArray [i]);
					iTween.MoveTo (m_composeTenPetalArray [i], iTween.Hash ("x", tempInst.transform.Find ("Flower" + m.ToString ()).Find ((i % 10 + 1).ToString ()).position.x, "y", tempInst.transform.Find ("Flower" + m.ToString ()).Find ((i % 10 + 1).ToString ()).position.y, "easeType", "linear", "time", 0.5));
					iTween.ScaleTo (m_composeTenPetalArray [i], iTween.Hash ("x", scaleX, "y", scaleY, "easeType", "linear", "time", 0.5));
					iTween.RotateTo (m_composeTenPetalArray [i], iTween.Hash ("z", tempInst.transform.Find ("Flower" + m.ToString ()).Find ((i % 10 + 1).ToString ()).eulerAngles.z, "easeType", "linear", "time", 0.5));
				}
				yield return new WaitForSeconds (0.6f);
				m_composeTenArray.Clear ();
			m_composeTenPetalArray.Clear ();
			tempInst.SetActive (true);
			m_composeHundredArray [m_composeHundredArray.Count - 1].transform.Find ("GrayBranch").gameObject.SetActive (false);
			m_composeHundredArray [m_composeHundredArray.Count - 1].transform.Find ("RedBranch").gameObject.SetActive (false);
			m_composeHundredArray [m_composeHundredArray.Count - 1].transform.Find ("GreenBranch").gameObject.SetActive (true);
				#endregion
				break;
			case "One":
				#region One
			tempInst = GameObject.Instantiate (m_tenButton.transform.Find ("Flower").gameObject);
			m_composeTenArray.Add (tempInst);
			tempInst.transform.SetParent (m_tenButton.transform);
			tempInst.transform.localScale = m_tenButton.transform.Find ("Flower").localScale;
			tempInst.transform.position = m_tenButton.transform.Find ("Pos" + m_composeTenArray.Count.ToString()).position;
			tp = tempInst.transform.Find ("1").gameObject;
			tp.transform.SetParent (null);
			scaleX = tp.transform.localScale.x;
			scaleY = tp.transform.localScale.y;
			tp.transform.SetParent (tempInst.transform);
			tempInst.SetActive (false);
				for (int i = 0; i < 10; i++) {
					// Only singles that have a held petal are moved.
					if (m_composeOnePetalArray.Count > i) {
						Destroy (m_composeOneArray [i]);
						m_composeTenPetalArray.Add (m_composeOnePetalArray [i]);
						iTween.MoveTo (m_composeOnePetalArray [i], iTween.Hash ("x", tempInst.transform.Find ((i + 1).ToString ()).position.x, "y", tempInst.transform.Find ((i + 1).ToString ()).position.y, "easeType", "linear", "time", 0.5));
						iTween.ScaleTo (m_composeOnePetalArray [i], iTween.Hash ("x", scaleX, "y", scaleY, "easeType", "linear", "time", 0.5));
						iTween.RotateTo (m_composeOnePetalArray [i], iTween.Hash ("z", tempInst.transform.Find ((i + 1).ToString ()).eulerAngles.z, "easeType", "linear", "time", 0.5));
					}
				}
				yield return new WaitForSeconds (0.6f);
			m_composeOneArray.Clear ();
			m_composeOnePetalArray.Clear ();
			tempInst.SetActive (true);
				m_composeTenArray [m_composeTenArray.Count - 1].transform.Find ("Yellow").gameObject.SetActive (true);
			// The new flower may be the tenth, which sends the flowers straight on into a branch.
			if (m_composeTenArray.Count >= 10) {
				tempInst = GameObject.Instantiate (m_hundredButton.transform.Find ("Branch").gameObject);
				m_composeHundredArray.Add (tempInst);
				tempInst.transform.SetParent (m_hundredButton.transform);
				tempInst.transform.localScale = m_hundredButton.transform.Find ("Branch").localScale;
				tp = tempInst.transform.Find ("Flower1").Find ("1").gameObject;
				tp.transform.SetParent (null);
				scaleX = tp.transform.localScale.x;
				scaleY = tp.transform.localScale.y;
				tp.transform.SetParent (tempInst.transform.Find ("Flower1"));
				tempInst.transform.position = m_hundredButton.transform.Find ("Pos" + m_composeHundredArray.Count.ToString()).position;
				tempInst.SetActive (false);
					for (int i = 0; i < 10; i++) {
						Destroy (m_composeTenArray [i]);
					}
					m = 0;
					for (int i = 0; i < 100; i++) {
						m = i / 10 + 1;
						m_composeHundredPetalArray.Add (m_composeTenPetalArray [i]);
						iTween.MoveTo (m_composeTenPetalArray [i], iTween.Hash ("x", tempInst.transform.Find ("Flower" + m.ToString ()).Find ((i % 10 + 1).ToString ()).position.x, "y", tempInst.transform.Find ("Flower" + m.ToString ()).Find ((i % 10 + 1).ToString ()).position.y, "easeType", "linear", "time", 0.5));
						iTween.ScaleTo (m_composeTenPetalArray [i], iTween.Hash ("x", scaleX, "y", scaleY, "easeType", "linear", "time", 0.5));
						iTween.RotateTo (m_composeTenPetalArray [i], iTween.Hash ("z", tempInst.transform.Find ("Flower" + m.ToString ()).Find ((i % 10 + 1).ToString ()).eulerAngles.z, "easeType", "linear", "time", 0.5));
					}
					yield return new WaitForSeconds (0.6f);
				m_composeTenArray.Clear ();
				m_composeTenPetalArray.Clear ();
				tempInst.SetActive (true);
				m_composeHundredArray [m_composeHundredArray.Count - 1].transform.Find ("GrayBranch").gameObject.SetActive (false);
				m_composeHundredArray [m_composeHundredArray.Count - 1].transform.Find ("RedBranch").gameObject.SetActive (false);
				m_composeHundredArray [m_composeHundredArray.Count - 1].transform.Find ("GreenBranch").gameObject.SetActive (true);
			}
				#endregion
				break;
		}
		// Input opens again only after every merge step has finished.
		m_isClick = true;
	}

	IEnumerator PetalFlicker(GameObject temp){
		// Flashes the empty slots red and white four times, 0.2 s each, for 1.6 s in all. It then
		// carries every loose petal with the failed bundle to (0, -5), restores their stored poses
		// under m_petalParent and destroys that bundle. Only Hundred and Ten bundles come here.
		int flickerNum = 4;
		while (flickerNum > 0) {
			flickerNum--;
			for (int i = 0; i < m_errorPetalArray.Count; i++) {
				m_errorPetalArray [i].GetComponent<SpriteRenderer> ().sprite = m_petalPrefab.transform.Find ("Red").GetComponent<SpriteRenderer> ().sprite;
			}
			yield return new WaitForSeconds (0.2f);
			for (int i = 0; i < m_errorPetalArray.Count; i++) {
				m_errorPetalArray [i].GetComponent<SpriteRenderer> ().sprite = m_petalPrefab.transform.Find ("White").GetComponent<SpriteRenderer> ().sprite;
			}
			yield return new WaitForSeconds (0.2f);
		}
		m_errorPetalArray.Clear ();
		switch (temp.name) {
			case "Hundred":
				// Parenting the petals to the bundle makes them ride along with its move.
				for (int i = 0; i < m_petalObject.Count; i++) {
					m_petalObject [i].transform.SetParent (m_composeHundredArray [m_composeHundredArray.Count - 1].transform);
				}
				iTween.MoveTo (m_composeHundredArray [m_composeHundredArray.Count - 1], iTween.Hash ("x", 0, "y", -5f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds (0.6f);
				for (int i = 0; i < m_petalObject.Count; i++) {
					m_petalObject [i].transform.SetParent (m_petalParent.transform);
					m_petalObject [i].transform.position = m_petalPos [i];
					m_petalObject [i].transform.eulerAngles = m_petalRotation [i];
					m_petalObject [i].transform.localScale = m_petalScale [i];
				}
				Destroy (m_composeHundredArray [m_composeHundredArray.Count - 1]);
				m_composeHundredArray.Remove (m_composeHundredArray [m_composeHundredArray.Count - 1]);
				break;
			case "Ten":
				for (int i = 0; i < m_petalObject.Count; i++) {
					m_petalObject [i].transform.SetParent (m_composeTenArray [m_composeTenArray.Count - 1].transform);
				}
				iTween.MoveTo (m_composeTenArray [m_composeTenArray.Count - 1], iTween.Hash ("x", 0, "y", -5f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds (0.6f);
				for (int i = 0; i < m_petalObject.Count; i++) {
					m_petalObject [i].transform.SetParent (m_petalParent.transform);
					m_petalObject [i].transform.position = m_petalPos [i];
					m_petalObject [i].transform.eulerAngles = m_petalRotation [i];
					m_petalObject [i].transform.localScale = m_petalScale [i];
				}
				Destroy (m_composeTenArray [m_composeTenArray.Count - 1]);
				m_composeTenArray.Remove (m_composeTenArray [m_composeTenArray.Count - 1]);
				break;
		}
		m_isClick = true;
	}

	void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
	{
		// Rebuilds one line per start and end pair from scratch on every call. tempEnd must hold
		// at least as many items as tempStart.
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		float X = 0f;
		float Y = 0f;
		// For singles, both ends of each line are raised by half the height of the first single's
		// White renderer bounds.
		if (m_status == "One" && m_composeOneArray.Count > 0) {
			X = 0f;
			Y = m_composeOneArray [0].transform.Find ("White").GetComponent<Renderer> ().bounds.size.y / 2f;
		}
		for (int i = 0; i < tempStart.Count; i++) {
			linePoints[0] = new Vector2 (tempStart[i].transform.position.x + X, tempStart[i].transform.position.y + Y);
			linePoints[1] = new Vector2(tempEnd[i].transform.position.x + X, tempEnd[i].transform.position.y + Y);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
			line.SetColor(new Color32 (7, 120, 229, 255));
			line.Draw();
			ListLines.Add (line);
		}
		// Switches the VectorCanvas to world space at sorting order 15. This is skipped once the
		// order is already 15 or more.
		if (GameObject.Find ("VectorCanvas") && GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingOrder < 15) {
			GameObject tp = GameObject.Find ("VectorCanvas");
			tp.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			tp.GetComponent<Canvas> ().sortingOrder = 15;
		}
	}
}
