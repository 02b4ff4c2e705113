/*
 * Runs a place-value regrouping exercise in Unity: the player is shown a target number as counters
 * and must pick how many hundreds, tens and ones it holds. Start builds the shared UI, loads the
 * prefabs, draws seven target numbers for the current level and builds the columns and counter
 * frames for the first test. Mouse or touch events flow through MouseActions to MouseEnter for a
 * hover preview and to MouseDown for a pick, which locks that column. Once every visible column
 * has a pick, the StartAnimation coroutine regroups the counters into tens and hundreds, compares
 * each pick with the target's digits, sets the result, points the beacon at a wrong column and
 * calls Finish. NewTest destroys the built objects and rebuilds the same or the next target,
 * sharing upGoList, the column objects and the pick fields with the methods above.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class GreeniesRegroupingManager : SectionManager
{

	/// <summary>
	/// Counts picks on the current test. MouseDown starts the animation when it reaches 2 (levels 0
	/// and 1) or 3 (level 2 and up), and BuildSectionUI sets it back to 0.
	/// </summary>
	private int _clickNum = 0;
	/// <summary>
	/// Set by MouseDown when a column gets its pick. MouseEnter reads them to skip resetting the
	/// highlights of columns already picked, and NewTest clears them.
	/// </summary>
	private bool  _isHundreds =false;
	private bool _isTens=false;
	private bool _isOnes=false;
	/// <summary>
	/// The count picked in each column: 0 for the Zero object, otherwise the child's name plus one,
	/// so a child named "4" stores 5. StartAnimation compares these with the target's digits.
	/// </summary>
	private int _hundredsNum=0;
	private int _tensNum=0;
	private int _onesNum=0;

	/// <summary>
	/// The three pickable columns, built in BuildSectionUI and destroyed in NewTest. Each holds
	/// children named "0" to "8" plus a "Zero" child, which is how MouseDown, MouseEnter and
	/// DownAndChange look them up.
	/// </summary>
	private GameObject hundredsGo;
	private GameObject tensGo;
	private GameObject onesGo;

	/// <summary>
	/// numBorderGo is the hover label that shows the value of the hovered counter. On levels 0 and
	/// 1, whiteBgGo becomes the parent of the grey copies. changeBorderGo is a short-lived border
	/// around each group being regrouped and is destroyed after each one.
	/// </summary>
	private GameObject numBorderGo;
	private GameObject whiteBgGo;
	private GameObject changeBorderGo;
	/// <summary>
	/// Counter frames for the current target, built by CreateMushroom in a fixed order: whole
	/// frames first, and the frame with the leftover ones last. StartAnimation moves and destroys
	/// entries, and NewTest destroys them all and replaces the list.
	/// </summary>
	private List<GameObject> upGoList= new List<GameObject>();
	/// <summary>
	/// Holders for regrouped tens and hundreds, created during StartAnimation. Their numbered
	/// children are shown one by one as each group forms.
	/// </summary>
	private GameObject t_Mushroom;
	private GameObject h_Mushroom;


	/// <summary>
	/// Root object made at the end of the level 2 and up animation. It holds the scaled columns,
	/// the grey copies and the equation labels, so NewTest can remove them with one Destroy.
	/// </summary>
	private GameObject parentGo;


	/// <summary>
	/// Target numbers for the level, one per test, indexed by m_currentTest. Finish moves the index
	/// on only after a correct answer.
	/// </summary>
	private int[] numberArr;
	private int m_currentTest;
	/// <summary>
	/// Sets both the number of targets drawn and the denominator of the progress fraction reported
	/// by Finish.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions and RedoCurrentTest return early. StartAnimation and DestroyLines
	/// set it, and BuildSectionUI clears it for the next test.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Chooses the number range, whether the hundreds column is shown, and which frame prefab and
	/// animation path are used.
	/// </summary>
	private int m_currentLevel;


	//asset bundle fields
	private GameObject HundredsPrefab;	
	private GameObject TensPrefab;
	private GameObject OnesPrefab;
	private GameObject NumBorderPrefab;
	private GameObject WhiteBgPrefab;
	private GameObject TenMushroomPrefab;
	private GameObject ChangeBorderPrefab;
	private GameObject H_MushroomPrefab;
	private GameObject T_MushroomPrefab;
	/// <summary>
	/// Only its "NumH/Num" child is used; StartAnimation clones it as the text label for each
	/// number and sign in the equation.
	/// </summary>
	private GameObject NumberPrefab;
	/// <summary>
	/// A frame whose ten children each stand for one ten, so a full frame shows one hundred. Levels
	/// 0 and 1 use TenMushroomPrefab instead, where each child is a single counter.
	/// </summary>
	private GameObject HundredMushroomPrefab;


	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// On tablets, the last object touched or hovered. The confirm button applies it by passing it
	/// to MouseDown.
	/// </summary>
	private GameObject m_confirmedResult;

	/// <summary>
	/// Used by drawBundleLines and DestroyLines. linePoints holds the two end points and is
	/// refilled for each line before a new VectorLine is built from it.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine> ();
	private VectorLine line;
	private Vector2[] linePoints = { Vector2.zero, Vector2.zero };
	private bool draw;

	/// <summary>
	/// The order matters. BuildCommonUI creates p_player and p_beaconMiddle, which BuildSectionUI
	/// positions. LoadAssetBundle fills the prefabs it instantiates. InitGameVariables fills
	/// numberArr and m_currentLevel, which CreateMushroom reads at index m_currentTest.
	/// </summary>
	void Start()
	{
		BuildCommonUI ();//builds commonUI assets from project bundle (sections panel, character, beacon, mascot)
		LoadAssetBundle ();//loads section specific assets
		InitAllfont ();
		InitGameVariables ();
		// Must be 0 before BuildSectionUI, because CreateMushroom indexes numberArr with it.
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update()
	{
	}

	/// <summary>
	/// Looks up each prefab by its asset name in p_assetBundle. A name with no matching asset
	/// leaves that field null until it is instantiated later.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		HundredsPrefab = p_assetBundle.LoadAsset<GameObject>("Hundreds");
		TensPrefab = p_assetBundle.LoadAsset<GameObject>("Tens");
		OnesPrefab = p_assetBundle.LoadAsset<GameObject>("Ones");
		NumBorderPrefab = p_assetBundle.LoadAsset<GameObject>("NumBorder");
		WhiteBgPrefab = p_assetBundle.LoadAsset<GameObject>("WhiteBg");
		TenMushroomPrefab = p_assetBundle.LoadAsset<GameObject> ("TenMushroom");
		ChangeBorderPrefab = p_assetBundle.LoadAsset<GameObject>("ChangeBorder");
		H_MushroomPrefab = p_assetBundle.LoadAsset<GameObject>("H_Mushroom");
		T_MushroomPrefab = p_assetBundle.LoadAsset<GameObject>("T_Mushroom");
		NumberPrefab = p_assetBundle.LoadAsset<GameObject> ("Number");
		HundredMushroomPrefab = p_assetBundle.LoadAsset<GameObject> ("HundredMushroom");
	}

	/// <summary>
	/// Draws m_maxTest numbers for the level. Random.Range with ints excludes the upper bound:
	/// level 0 gives 1..19, level 1 gives 1..49, level 2 gives 10..190 in steps of ten, and other
	/// levels give 10..199.
	/// </summary>
	protected override void InitGameVariables()
	{
		// Read once here. BuildSectionUI, CreateMushroom, StartAnimation and NewTest all use this
		// stored value.
		m_currentLevel = GameController.Instance.currentLevel;
		// Start calls this once before the first test. NewTest doesn't draw again, so a retried
		// test keeps the same target.
		numberArr = new int[m_maxTest];
		for(int i=0;i<m_maxTest;i++)
		{
			if (m_currentLevel == 0) {
				numberArr [i] = UnityEngine.Random.Range (1, 20);
			} else if (m_currentLevel == 1) {
				numberArr [i] = UnityEngine.Random.Range (1, 50);
			} else if (m_currentLevel == 2) {
				// Every level 2 target is a multiple of ten, so its ones digit is 0 and
				// CreateMushroom builds no ones frame for it.
				numberArr [i] = UnityEngine.Random.Range (1, 20)*10;
			} else {
				// The upper bound 200 is excluded, so the hundreds digit here is 0 or 1.
				numberArr [i] = UnityEngine.Random.Range (10, 200);
			}
		}
	}

	private void InitAllfont()
	{

	}

	private void InitiOSConfirmButton (Vector3 pos, Vector3 scale)
	{}

	/// <summary>
	/// Called from Start and from NewTest. It only creates objects, so the previous test's objects
	/// must already be destroyed, as NewTest does first.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// Sorting order 99 draws the player above sprites in the same layer that have a lower
		// order.
		p_player.transform.localPosition = new Vector3 (-9f, -3.7f, 0);
		p_player.transform.GetComponent<SpriteRenderer> ().sortingOrder = 99;

		// Moved back to the origin because StartAnimation moves the beacon onto a wrong column
		// after a failure.
		p_beaconMiddle.transform.position = new Vector3 (0, 0, 0);
		// GameObject.Find returns null when no active object is named "Background", and the
		// chained GetComponent call would then throw.
		UnityEngine.GameObject.Find("Background").GetComponent<SpriteRenderer>()
			.sprite = p_assetBundle.LoadAsset<Sprite>("BG");

		// Clears the input lock left by the previous test's animation, so the new test accepts
		// clicks.
		m_duringAnimation = false;
		whiteBgGo = UnityEngine.Object.Instantiate (WhiteBgPrefab);
		// The "BlackLine" child is hidden on level 1 and shown on every other level.
		if (m_currentLevel == 1) {
			whiteBgGo.transform.Find ("BlackLine").gameObject.SetActive (false);
		} else {
			whiteBgGo.transform.Find ("BlackLine").gameObject.SetActive (true);
		}
		// Starts the pick count over, so the first two or three picks of the new test trigger the
		// animation.
		_clickNum = 0;
		hundredsGo = UnityEngine.Object.Instantiate (HundredsPrefab);
		hundredsGo.name = "Hundreds";
		// Targets on levels 0 and 1 stay below 50, so the hundreds column is hidden and only two
		// picks are needed.
		if (m_currentLevel < 2) {
			hundredsGo.SetActive (false);
		}

		tensGo = UnityEngine.Object.Instantiate (TensPrefab);
		tensGo.name = "Tens";

		onesGo = UnityEngine.Object.Instantiate (OnesPrefab);
		onesGo.name = "Ones";
		// With hundreds hidden, the ones column moves to x = -3.3 and keeps the prefab's y.
		if (m_currentLevel < 2) {
			onesGo.transform.position = new Vector3 (-3.3f, onesGo.transform.position.y, 0f);
		}

		// Starts hidden. MouseEnter shows and places it, and MouseDown hides it again after a
		// pick.
		numBorderGo = UnityEngine.Object.Instantiate (NumBorderPrefab);
		numBorderGo.SetActive (false);
	
		// Appends to upGoList, which must be empty here. NewTest replaces the list before calling
		// BuildSectionUI.
		CreateMushroom ();
	}


	void CreateMushroom()
	{
		// The target number for the current test, drawn in InitGameVariables.
		int mushroomNumber = numberArr [m_currentTest];
		Debug.Log (mushroomNumber);
		GameObject mushroom = null;
		int upNumber;
		// Levels 0 and 1 show the number as ten-frames of ten counters each. For 23 that is three
		// frames: two full and one holding 3. For 20 it is two full frames.
		if (m_currentLevel < 2) {
			// The number of whole tens, so 23 gives 2 and 7 gives 0.
			upNumber = mushroomNumber / 10;
			// For targets 1 to 9 a single frame is made, and the remainder step below hides the
			// extra counters. For 7, counters 7, 8 and 9 are hidden.
			if (upNumber == 0) {
				mushroom = UnityEngine.Object.Instantiate (TenMushroomPrefab);
				upGoList.Add (mushroom);
			} else {
				for (int i = 0; i < upNumber; i++) {
					// When there is a remainder, one extra frame is added on the first pass. The
					// last frame in upGoList is then always the partial one, which the ones logic
					// in StartAnimation relies on.
					if (i == 0 && mushroomNumber % 10 != 0) {
						mushroom = UnityEngine.Object.Instantiate (TenMushroomPrefab);
						upGoList.Add (mushroom);
					}
					mushroom = UnityEngine.Object.Instantiate (TenMushroomPrefab);
					upGoList.Add (mushroom);
				}
			}
			// Hides counters downNumber..9 of the last frame. For 23, counters 3..9 are hidden,
			// leaving 3 visible.
			int downNumber = mushroomNumber % 10;
			if (downNumber != 0) {
				for (int i = downNumber; i < 10; i++) {
					upGoList [upGoList.Count - 1].transform.Find (i.ToString ()).gameObject.SetActive (false);
				}
			}
	
			// On level 0 the frames line up from x = 5.1 in 2-unit steps. For 19, the two frames
			// sit at 5.1 and 7.1.
			if (m_currentLevel == 0) {
				for (int i = 0; i < upGoList.Count; i++) {
					upGoList [i].transform.position = new Vector3 (5.1f + i * 2, upGoList [i].transform.position.y, 0f);
				}
			} else {
				// With an even count, frames are centred around x = 0 in 1.8-unit steps. For 4
				// frames this gives -2.7, -0.9, 0.9, 2.7. The odd branch divides by 2f instead.
				if (upGoList.Count % 2 == 0) {
					for (int i = 0; i < upGoList.Count; i++) {
						upGoList [i].transform.position = new Vector3 ((i - upGoList.Count / 2 + 0.5f) * 1.8f , upGoList [i].transform.position.y, 0f);
					}
				} else {
					// For 3 frames, Count / 2f is 1.5, giving x of -2.7, -0.9 and 0.9.
					for (int i = 0; i < upGoList.Count; i++) {
						upGoList [i].transform.position = new Vector3 ((i - upGoList.Count / 2f) * 1.8f , upGoList [i].transform.position.y, 0f);
					}
				}
			}
		} else {
			// Level 2 and above use hundred-frames whose ten children each stand for a ten. The
			// first frame holds up to 100.
			mushroom = UnityEngine.Object.Instantiate (HundredMushroomPrefab);
			upGoList.Add (mushroom);
			// Below 100, only mushroomNumber/10 tens stay visible in the first frame. For 70,
			// children 7..9 are hidden.
			if (mushroomNumber < 100) {
				int number = mushroomNumber / 10;
				for (int i = number; i < 10; i++) {
					mushroom.transform.Find (i.ToString ()).gameObject.SetActive (false);
				}
			}
			// From 110 up, a second hundred-frame sits 1.45 units lower and holds the tens beyond
			// 100. For 150, 5 tens are shown. Values from 100 to 109 get no second frame.
			if (mushroomNumber >= 110) {
				mushroom = UnityEngine.Object.Instantiate (HundredMushroomPrefab);
				mushroom.transform.position = new Vector3 (mushroom.transform.position.x, mushroom.transform.position.y - 1.45f , 0f);
				int number = (mushroomNumber / 10) - 10;
				for (int i = number; i < 10; i++) {
					mushroom.transform.Find (i.ToString ()).gameObject.SetActive (false);
				}
				upGoList.Add (mushroom);
			}
			// A ten-frame for the ones is added last, only when there is a remainder. For 153 it
			// shows 3 counters.
			if (mushroomNumber % 10 != 0) {
				mushroom = UnityEngine.Object.Instantiate (TenMushroomPrefab);
				// The ones frame is placed at x = 5.1. Being added last, it is always the final
				// entry of upGoList.
				mushroom.transform.position = new Vector3 (5.1f, mushroom.transform.position.y, 0f);
				int number = mushroomNumber % 10;
				for (int i = number; i < 10; i++) {
					mushroom.transform.Find (i.ToString ()).gameObject.SetActive (false);
				}
				upGoList.Add (mushroom);
			}

		}

	}

	/// <summary>
	/// Exit events are ignored on tablets. Only enter, down and the confirm button's down event
	/// change anything here.
	/// </summary>
	void iOSMouseActions (GameObject sender, string eventString)
	{
		// On tablets the first touch only previews and remembers the target. The confirm button
		// then applies it through MouseDown.
		if (sender != p_iOSConfirmButton) {
			if (eventString == "enter")
			{
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton (true);
			}
			if (eventString == "down")
			{
				m_confirmedResult = sender;
			}
		}
		// The remembered object is handled as if it had been clicked, then
		// ChangeiOSConfirmButton(false) is called.
		if (sender == p_iOSConfirmButton) {
			if (eventString == "down") {
				MouseDown(m_confirmedResult);
				ChangeiOSConfirmButton(false);
			}
		}
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{	
		// Input is dropped while the animation is running. The flag is never cleared in this
		// class; a new test starts with m_duringAnimation reset in BuildSectionUI.
		if (m_duringAnimation)
		{
			return;
		}
		// The base handler runs first, and p_blocked is checked only after it has run.
		base.MouseActions (sender, eventString);
		if (p_blocked)
		{
			return;
		}

		// Execution goes on after RedoCurrentTest, so the same sender still reaches the status bar
		// check and the branches below.
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest ();
		}


		// Taps on status bar items are not treated as answer picks.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		// Tablets go through the preview and confirm path. Other devices pick on the first down
		// event.
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}

		else if (eventString == "enter")
		{
			MouseEnter(sender);
		}
		else if (eventString == "down")
		{
			MouseDown(sender);
		}
		else
		{
			// Any event string other than enter or down reaches MouseExit, which does nothing.
			MouseExit(sender);
		}

	}

	void MouseDown(GameObject sender)
	{
		// The count rises before the parent checks, so every object that reaches MouseDown counts
		// as one click.
		_clickNum++;
		// Hides the hover label once a pick is made.
		numBorderGo.SetActive(false);
		// Child names 0 to 8 stand for counts 1 to 9, so picking "2" in the hundreds column stores
		// 3.
		if (sender.transform.parent == hundredsGo.transform) {
			_isHundreds = true;
			if (sender.name == "Zero") {
				_hundredsNum = 0;
			} else {
				// Every numbered child's name must parse as an int here; any other name would make
				// int.Parse throw.
				_hundredsNum = int.Parse(sender.name) + 1;
			}
		}
		if (sender.transform.parent == tensGo.transform) {
			_isTens = true;
			if (sender.name == "Zero") {
				_tensNum = 0;
			} else {
				_tensNum = int.Parse(sender.name) + 1;
			}
		}
		if (sender.transform.parent == onesGo.transform) {
			_isOnes = true;
			if (sender.name == "Zero") {
				_onesNum = 0;
			} else {
				_onesNum = int.Parse(sender.name) + 1;
			}
		}
		// Choosing zero hides the nine numbered counters 0..8 of that column and disables the Zero
		// collider, so the column can't be picked twice.
		if (sender.name == "Zero") {
			// Goes over the numbered children "0" to "8" of the Zero object's column.
			for (int i = 0; i < 9; i++) {
				sender.transform.parent.Find (i.ToString ()).gameObject.SetActive (false);
			}
			sender.transform.GetComponent<BoxCollider2D> ().enabled = false;
		} else {
			// Hides the counters above the pick, blanks the ones up to it, and disables every
			// collider in the column, so each column takes exactly one click.
			DownAndChange (sender.transform.parent.gameObject, false, 8.ToString (), sender.name);
		}
		// The animation starts only once every visible column has one click: three columns from
		// level 2 up, two below. _clickNum counts clicks, not columns, so it relies on each
		// column's colliders being disabled after its pick.
		if (m_currentLevel > 1) {
			if (_clickNum == 3) {
				// Zero objects of every column are switched off before the animation, including a
				// Zero that was itself the pick.
				hundredsGo.transform.Find ("Zero").gameObject.SetActive (false);
				tensGo.transform.Find ("Zero").gameObject.SetActive (false);
				onesGo.transform.Find ("Zero").gameObject.SetActive (false);
				StartCoroutine (StartAnimation ());
			}
		} else {
			if (_clickNum == 2) {
				tensGo.transform.Find ("Zero").gameObject.SetActive (false);
				onesGo.transform.Find ("Zero").gameObject.SetActive (false);
				StartCoroutine (StartAnimation ());
			}
		}
	}

	void MouseExit(GameObject sender)
	{
	}

	/// <summary>
	/// Resets the highlights in columns not yet picked, writes the hovered counter's value into
	/// numBorderGo and places it beside that counter, then lights the counters from 0 up to the
	/// hovered one. Hovering "4" in the tens column shows 50 and lights five counters.
	/// </summary>
	void MouseEnter(GameObject sender)
	{
		// Columns that already have a pick are left as DownAndChange set them.
		if (!_isHundreds) {
			AppearOrDisappear (hundredsGo, false, 8.ToString (), 0.ToString ());
			hundredsGo.transform.Find ("Zero/Enter").gameObject.SetActive (false);
		
		}
		if (!_isTens) {
			AppearOrDisappear (tensGo, false, 8.ToString (), 0.ToString ());
			tensGo.transform.Find ("Zero/Enter").gameObject.SetActive (false);

		}
		if (!_isOnes) {
			AppearOrDisappear (onesGo ,false, 8.ToString (), 0.ToString ());
			onesGo.transform.Find ("Zero/Enter").gameObject.SetActive (false);

		}
		// The border shows the value the hovered counter stands for: hundreds as multiples of 100,
		// tens as multiples of 10, ones as the digit itself.
		numBorderGo.SetActive (true);

		numBorderGo.transform.eulerAngles = new Vector3(0f,0f,0f);
		numBorderGo.transform.Find ("Num").eulerAngles = new Vector3(0f,0f,0f);
		if (sender.transform.parent == hundredsGo.transform) {
			if (sender.name == "Zero") {
				numBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = "000";
				// For Zero, the label is raised by half its own height plus half the Zero object's
				// height, so the two edges meet. Numbered counters use the position of their
				// "Mushroom" child and only the label's half height.
				numBorderGo.transform.position = new Vector3 (sender.transform.position.x, sender.transform.position.y + numBorderGo.transform.GetComponent<Renderer> ().bounds.size.y / 2 + sender.transform.GetComponent<Renderer> ().bounds.size.y / 2, 0);
			} else {
				// Hundreds child "1" shows (1 + 1) * 100 = 200.
				numBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = ((int.Parse(sender.name) + 1) * 100).ToString();
				numBorderGo.transform.position = new Vector3 (sender.transform.Find("Mushroom").position.x, sender.transform.Find("Mushroom").position.y + numBorderGo.transform.GetComponent<Renderer> ().bounds.size.y / 2, 0);
			}
		}
		else if (sender.transform.parent == tensGo.transform) {
			if (sender.name == "Zero") {
				numBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = "00";
				numBorderGo.transform.position = new Vector3 (sender.transform.position.x, sender.transform.position.y + numBorderGo.transform.GetComponent<Renderer> ().bounds.size.y / 2 + sender.transform.GetComponent<Renderer> ().bounds.size.y / 2, 0);
			} else {
				// Tens child "4" shows (4 + 1) * 10 = 50.
				numBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = ((int.Parse(sender.name) + 1) * 10).ToString();
				numBorderGo.transform.position = new Vector3 (sender.transform.Find("Mushroom").position.x, sender.transform.Find("Mushroom").position.y + numBorderGo.transform.GetComponent<Renderer> ().bounds.size.y / 2, 0);
			}
		}
		else {
			// The ones column is laid out sideways, so the border is turned 90 degrees while its
			// text stays level.
			numBorderGo.transform.eulerAngles = new Vector3 (0, 0, 90);
			numBorderGo.transform.Find ("Num").eulerAngles = new Vector3 (0, 0, 0);
			if (sender.name == "Zero") {
				numBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = "0";
				// The offset is applied on x instead of y because the label is turned sideways for
				// this column, while it still uses the renderers' height.
				numBorderGo.transform.position = new Vector3 (sender.transform.position.x - numBorderGo.transform.GetComponent<Renderer> ().bounds.size.y / 2 - sender.transform.GetComponent<Renderer> ().bounds.size.y / 2, sender.transform.position.y, 0);
			} else {
				numBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = (int.Parse(sender.name) + 1).ToString();
				numBorderGo.transform.position = new Vector3 (sender.transform.position.x - numBorderGo.transform.GetComponent<Renderer> ().bounds.size.y / 2, sender.transform.position.y, 0);
			}
		}
		// Zero lights only its own "Enter" child. A numbered counter lights every counter from "0"
		// up to itself.
		if (sender.name == "Zero") {
			sender.transform.Find ("Enter").gameObject.SetActive (true);
		} else {
			AppearOrDisappear (sender.transform.parent.gameObject, true, sender.name, 0.ToString ());
		}
	}

	/// <summary>
	/// Both bounds are parsed from strings. ("8", "0") covers children 0 to 8, and a hover on "3"
	/// with "0" covers 0 to 3. Each of those children must have an "Enter" child, or the chained
	/// .gameObject access throws.
	/// </summary>
	void AppearOrDisappear(GameObject go,bool isOn, string number1, string number2)
	{
		// Switches the hover highlight on children number2..number1, both ends included.
		for (int i = int.Parse(number2); i < int.Parse(number1) + 1; i++) {
			go.transform.Find (i.ToString () + "/Enter").gameObject.SetActive (isOn);
		}
	}

	/// <summary>
	/// For a pick of "3" with number1 "8", children 4 to 8 are hidden, and children 0 to 3 lose
	/// their sprite and their "Enter/Border", keeping their place as the picked set. For a pick of
	/// "8" the first loop runs from 9 to 8 and does nothing.
	/// </summary>
	void DownAndChange(GameObject go,bool isOn, string number1, string number2)
	{
		// Hides counters after number2 up to number1, and greys out 0..number2 as the picked set.
		for (int i = int.Parse(number2) + 1; i < int.Parse(number1) + 1; i++) {
			go.transform.Find (i.ToString ()).gameObject.SetActive (isOn);
		}
		for (int i = 0; i <= int.Parse(number2); i++) {
			go.transform.Find (i.ToString ()).GetComponent<SpriteRenderer> ().enabled=false;
			go.transform.Find (i.ToString () + "/Enter/Border").gameObject.SetActive(false);
			// The ones column has an extra swap in each picked counter: "Enter/GameObject" is
			// hidden and "Enter/Black" is shown.
			if (go == onesGo) {
				go.transform.Find (i.ToString () + "/Enter/GameObject").gameObject.SetActive (false);
				go.transform.Find (i.ToString () + "/Enter/Black").gameObject.SetActive (true);
			}
		}
		// Every direct child, "Zero" included, must carry a BoxCollider2D, because the result of
		// GetComponent is used without a check. Turning them all off locks the column after one
		// pick.
		foreach (Transform child in go.transform) {
			child.GetComponent<BoxCollider2D> ().enabled = false;
		}
		// Hides Zero too, so a numbered pick can't be followed by a Zero pick in the same column.
		go.transform.Find ("Zero").gameObject.SetActive (false);
	}




	/// <summary>
	/// Levels 0 and 1 regroup ten-counter frames into tens and leave the remainder as ones. Level 2
	/// and up regroup hundred-frames into hundreds and tens. Each path then compares the picks with
	/// the digits, sets m_currentTestIsCorrect, places the beacon or the equation labels, and calls
	/// Finish. Each WaitForSeconds matches the length of the iTween moves started just before it,
	/// so one step finishes before the next begins.
	/// </summary>
	IEnumerator StartAnimation()
	{
		m_duringAnimation = true;
		// Splits the target into digits. For 153, h=1, t=5, o=3. Levels 0 and 1 stay below 100, so
		// h is 0 there.
		int h_num = numberArr [m_currentTest] / 100;
		int t_num = (numberArr [m_currentTest] % 100) / 10;
		int o_num = (numberArr [m_currentTest] % 100) % 10;
		// Levels 0 and 1 have a remainder frame whenever the ones digit isn't 0, and it is always
		// the last entry of upGoList.
		if (m_currentLevel < 2) {
			GameObject gg = null;
			for (int i = 0; i < upGoList.Count; i++) {
				// Grey copies are left on the white background to show where the counters were
				// before they move.
				gg = UnityEngine.Object.Instantiate (upGoList [i]);
				gg.transform.position = upGoList [i].transform.position;
				gg.transform.parent = whiteBgGo.transform;
				foreach (Transform child in gg.transform) {
					child.Find ("Enter").gameObject.SetActive (false);
					child.GetComponent<SpriteRenderer> ().color = new Vector4 (212f / 255, 212f / 255, 212f / 255, 255f / 255f);
				}
			}
			for (int i = 0; i < upGoList.Count; i++) {
				// Frames line up from the right, 0.6 units apart, ending at x = 8. Counters 5..9
				// fold into a column above the ones counters.
				iTween.MoveTo (upGoList [i], iTween.Hash ("x", 8 - (upGoList.Count - i - 1) * 0.6f, "y", onesGo.transform.Find ("2").position.y, "easeType", "Linear", "time", 1.0f));
				iTween.ScaleTo (upGoList [i], iTween.Hash ("x", 1, "y", 1, "easeType", "Linear", "time", 1.0f));
				for (int j = 5; j < 10; j++) {
					// Counters 5 to 9 move 0.3 left of their frame's x and stack upward at
					// 0.4-unit steps from the y of ones child "0", from 2.0 to 3.6 units above it.
					iTween.MoveTo (upGoList [i].transform.Find (j.ToString ()).gameObject, iTween.Hash ("x", 8 - (upGoList.Count - i - 1) * 0.6f - 0.3f, "y", onesGo.transform.Find ("0").position.y + j * 0.4f, "easeType", "Linear", "time", 1.0f));		
				}
			}
			// Waits out the one-second moves above before the regrouping starts.
			yield return new WaitForSeconds (1.0f);
			// Holds the tens formed below. Its children 0 to 8 start hidden and are shown one at a
			// time as each ten forms, which is enough for the at most four whole frames below 50.
			t_Mushroom = UnityEngine.Object.Instantiate (T_MushroomPrefab);
			for (int i = 0; i < 9; i++) {
				t_Mushroom.transform.Find (i.ToString ()).gameObject.SetActive (false);
			}
			// Full frames become tens. When there is a remainder, the last frame is left out
			// because it holds the ones.
			int kk = 0;
			if (numberArr [m_currentTest] % 10 == 0) {
				kk = upGoList.Count;
			} else {
				kk = upGoList.Count - 1;
			}
			for (int i = 0; i < kk; i++) {
				changeBorderGo = UnityEngine.Object.Instantiate (ChangeBorderPrefab);
				// The border starts at the frame's child "1" x, 0.2 above the y of ones child "4".
				changeBorderGo.transform.position = new Vector3 (upGoList [i].transform.Find ("1").position.x, onesGo.transform.Find ("4").transform.position.y + 0.2f, 0 );
				yield return new WaitForSeconds (0.2f);
				iTween.ScaleTo (changeBorderGo, iTween.Hash ("x", 1, "y", 0.7f, "easeType", "Linear", "time", 0.2f));
				// Each new ten rises one unit higher than the last (i * 1), so they stack.
				iTween.MoveTo (changeBorderGo, iTween.Hash ("x", changeBorderGo.transform.position.x - 1, "y", changeBorderGo.transform.position.y + i * 1, "easeType", "Linear", "time", 1f));
				for (int j = 0; j < 10; j++) {
					// Ten counters gather into a block one unit left of child "1". Across the
					// block, j % 3 gives x offsets of +0.3, 0 and -0.3, and each counter steps 0.1
					// in y around the midpoint of children "4" and "5". Adding i * 1 lifts the
					// block to match the border above.
					iTween.MoveTo (upGoList [i].transform.Find (j.ToString ()).gameObject, iTween.Hash ("x", upGoList [i].transform.Find ("1").transform.position.x + -0.3f * (j % 3 - 1) - 1f, "y", (upGoList [i].transform.Find ("4").transform.position.y + upGoList [i].transform.Find ("5").transform.position.y) / 2 + (j - 4.5f) * 0.1f + i * 1, "easeType", "Linear", "time", 1f));
				}
				yield return new WaitForSeconds (0.2f);
				changeBorderGo.transform.Find ("BigBorder").gameObject.SetActive (true);
				changeBorderGo.transform.GetComponent<SpriteRenderer> ().enabled = false;
				iTween.ScaleTo (changeBorderGo.transform.Find ("BigBorder").gameObject, iTween.Hash ("x", 1, "y", 0.6f, "easeType", "Linear", "time", 0.8f));
				yield return new WaitForSeconds (0.8f);
				// The ten marker for this frame appears where the border ended and takes the
				// frame's place.
				t_Mushroom.transform.Find (i.ToString ()).gameObject.SetActive (true);
				t_Mushroom.transform.Find (i.ToString ()).position = changeBorderGo.transform.Find ("BigBorder").position;
			
				// The frame that was turned into a ten is destroyed. Its slot in upGoList stays in
				// the list as a destroyed reference.
				UnityEngine.Object.Destroy (upGoList [i]);
				UnityEngine.Object.Destroy (changeBorderGo);
				// Each ten flies to 4.0 units right of tens child i and just below the "Mushroom"
				// of child i + 1, stepping 0.2 higher for each later ten. This needs tens children
				// up to "i+1", which holds for the at most four tens here.
				iTween.MoveTo (t_Mushroom.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", tensGo.transform.Find (i.ToString ()).position.x + 4.0f, "y", tensGo.transform.Find (i + 1 + "/Mushroom").position.y - 0.2f + 0.2f * i, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
			}
		
			yield return new WaitForSeconds (0.5f);
			// More tens were picked than are needed: the extras stay empty and the beacon marks
			// the tens column.
			if (_tensNum > t_num) {
				for (int i = 0; i < t_num; i++) {
					iTween.MoveTo (t_Mushroom.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", tensGo.transform.Find (i.ToString () + "/Mushroom").position.x, "easeType", "Linear", "time", 0.5f));
				}
				m_currentTestIsCorrect = false;
				yield return new WaitForSeconds (0.5f);
				t_Mushroom.SetActive (false);
				for (int i = 0; i < t_num; i++) {
					tensGo.transform.Find (i.ToString () + "/Mushroom").gameObject.SetActive (true);
				}

				// The beacon goes to the left edge of tens child "0", at y 0.
				p_beaconMiddle.transform.position = new Vector3 (tensGo.transform.Find ("0").position.x -  tensGo.transform.Find ("0").GetComponent<Renderer> ().bounds.size.x / 2, 0,0);

				Finish ();
			} else if (_tensNum < t_num) {
				for (int i = 0; i < _tensNum; i++) {
					iTween.MoveTo (t_Mushroom.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", tensGo.transform.Find (i.ToString () + "/Mushroom").position.x, "easeType", "Linear", "time", 0.5f));
				}
				m_currentTestIsCorrect = false;
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < _tensNum; i++) {
					t_Mushroom.transform.Find (i.ToString ()).gameObject.SetActive (false);
				}
				for (int i = 0; i < t_num; i++) {
					tensGo.transform.Find (i.ToString () + "/Mushroom").gameObject.SetActive (true);
				}
				// Read before the column rises, so the missing tens are laid out from where the
				// first slot used to be.
				Vector3 position0 = tensGo.transform.Find ("0").position;

				iTween.MoveTo (tensGo, iTween.Hash ("y", tensGo.transform.position.y + (t_num - _tensNum) * (t_Mushroom.transform.Find ("0").GetComponent<Renderer> ().bounds.size.y), "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				for (int i = _tensNum; i < t_num; i++) {
					// The offset (i - _tensNum - 0.7) starts 0.7 of a height below the old slot.
					// For 23 with 1 picked, the one missing ten lands there.
					iTween.MoveTo (t_Mushroom.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", position0.x, "y", position0.y + (i - _tensNum - 0.7f) * t_Mushroom.transform.Find("0").GetComponent<Renderer>().bounds.size.y, "easeType", "Linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.5f);

				p_beaconMiddle.transform.position = new Vector3 (position0.x - (t_Mushroom.transform.Find ("0").GetComponent<Renderer> ().bounds.size.x / 2), 0,0);
				Finish ();
			} else {
				for (int i = 0; i < t_num; i++) {
					iTween.MoveTo (t_Mushroom.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", tensGo.transform.Find (i.ToString () + "/Mushroom").position.x, "easeType", "Linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.5f);
				t_Mushroom.SetActive (false);
				for (int i = 0; i < t_num; i++) {
					tensGo.transform.Find (i.ToString () + "/Mushroom").gameObject.SetActive (true);
				}
				yield return new WaitForSeconds (0.2f);
				iTween.MoveTo (tensGo, iTween.Hash ("y", tensGo.transform.position.y + 2.0f * t_Mushroom.transform.Find ("0").GetComponent<Renderer> ().bounds.size.y - 0.09f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (1.0f);
				// The ones column's first slot, read before any ones move, so the later moves line
				// up with it.
				Vector3 position0 = onesGo.transform.Find ("0").position;
				if (_onesNum > o_num) {
					
					m_currentTestIsCorrect = false;
					// With no remainder, the last frame in upGoList is a full frame that was
					// already destroyed. The o_num check keeps its children from being touched.
					if (o_num != 0) {
						for (int i = 0; i < o_num; i++) {
							iTween.MoveTo (upGoList [upGoList.Count - 1].transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", onesGo.transform.Find (i.ToString ()).position.x, "y", onesGo.transform.Find (i.ToString ()).position.y, "easeType", "Linear", "time", 0.5f));		
							// Reparenting into onesGo makes each counter move with the column and
							// be destroyed with it in NewTest.
							upGoList [upGoList.Count - 1].transform.Find (i.ToString ()).parent = onesGo.transform;
						}
						yield return new WaitForSeconds (0.5f);

					
					}
					yield return new WaitForSeconds (0.2f);
					p_beaconMiddle.transform.position = new Vector3 (position0.x, 0,0);
					Finish ();

				} else if (_onesNum < o_num) {
				

					m_currentTestIsCorrect = false;
					if (o_num != 0) { 
						for (int i = 0; i < _onesNum; i++) {
							iTween.MoveTo (upGoList [upGoList.Count - 1].transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", onesGo.transform.Find (i.ToString ()).position.x, "y", onesGo.transform.Find (i.ToString ()).position.y, "easeType", "Linear", "time", 0.5f));		
							upGoList [upGoList.Count - 1].transform.Find (i.ToString ()).parent = onesGo.transform;
						}
						yield return new WaitForSeconds (0.5f);
			
					}
					yield return new WaitForSeconds (0.2f);
					// The column is raised by one counter height plus 0.03 for each missing one,
					// to make room for the counters placed below.
					iTween.MoveTo (onesGo, iTween.Hash ("y", onesGo.transform.position.y + (o_num - _onesNum) * (onesGo.transform.Find ("0/Enter/GameObject").GetComponent<Renderer> ().bounds.size.y + 0.03f), "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
					for (int i = _onesNum; i < o_num; i++) {
						// Missing counters stack from position0 in steps of one counter height
						// plus 0.03. They stay children of the frame and are not reparented into
						// onesGo.
						iTween.MoveTo (upGoList [upGoList.Count - 1].transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", onesGo.transform.Find (i.ToString ()).position.x, "y", position0.y + (i - _onesNum) * (onesGo.transform.Find ("0").GetComponent<Renderer> ().bounds.size.y + 0.03f), "easeType", "Linear", "time", 0.5f));
					}
					yield return new WaitForSeconds (0.5f);
					p_beaconMiddle.transform.position = new Vector3 (position0.x, 0, 0);
					Finish ();
				} else {
					// Only the branch where both tens and ones match sets the test correct for
					// levels 0 and 1.
					m_currentTestIsCorrect = true;
					if (o_num != 0) {
						for (int i = 0; i < o_num; i++) {
							iTween.MoveTo (upGoList [upGoList.Count - 1].transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", onesGo.transform.Find (i.ToString ()).position.x, "y", onesGo.transform.Find (i.ToString ()).position.y, "easeType", "Linear", "time", 0.5f));		
							upGoList [upGoList.Count - 1].transform.Find (i.ToString ()).parent = onesGo.transform;
						}
						yield return new WaitForSeconds (0.5f);
					}
							
					yield return new WaitForSeconds (0.2f);
					// A correct answer raises the ones column by four counter heights plus 0.15,
					// making room for the equation on the row of the ones "Zero".
					iTween.MoveTo (onesGo, iTween.Hash ("y", onesGo.transform.position.y + 4.0f * ( onesGo.transform.Find ("0").GetComponent<Renderer> ().bounds.size.y) + 0.15f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
					// Each label is cloned from the "NumH/Num" text and parented to onesGo, so
					// NewTest removes it with the column. For 20 only "20" appears, since the ones
					// part is 0.
					if (_onesNum != 0) {
						GameObject oneGo = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
						oneGo.transform.GetComponent<TextMesh> ().text = _onesNum.ToString ();
						oneGo.transform.position = new Vector3 (onesGo.transform.Find ("0").position.x, onesGo.transform.Find ("Zero").position.y, 0);
						oneGo.transform.parent = onesGo.transform;
					}
					if (_tensNum != 0) {
						GameObject tenGo = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
						tenGo.transform.GetComponent<TextMesh> ().text = (_tensNum * 10).ToString ();
						tenGo.transform.position = new Vector3 (tensGo.transform.Find ("0").position.x, onesGo.transform.Find ("Zero").position.y, 0);
						tenGo.transform.parent = onesGo.transform;
					}
					// Shows "tens + ones = total" only when both parts are non-zero.
					if (_onesNum != 0 && _tensNum != 0) {
						GameObject addGo = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
						addGo.transform.GetComponent<TextMesh> ().text = "+";
						// For 23 the row reads "20 + 3 = 23". The "+" sits midway between the two
						// columns, "=" sits 1 unit right of the ones, and the result 2 units
						// right.
						addGo.transform.position = new Vector3 ((onesGo.transform.Find ("0").position.x + tensGo.transform.Find ("0").position.x) / 2, onesGo.transform.Find ("Zero").position.y, 0);
						addGo.transform.parent = onesGo.transform;
						GameObject equalGo = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
						equalGo.transform.GetComponent<TextMesh> ().text = "=";
						equalGo.transform.position = new Vector3 (onesGo.transform.Find ("0").position.x + 1, onesGo.transform.Find ("Zero").position.y, 0);
						equalGo.transform.parent = onesGo.transform;
						GameObject resultGo = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
						resultGo.transform.GetComponent<TextMesh> ().text = numberArr [m_currentTest].ToString();
						resultGo.transform.position = new Vector3 (onesGo.transform.Find ("0").position.x + 2, onesGo.transform.Find ("Zero").position.y, 0);
						resultGo.transform.parent = onesGo.transform;
					}
					Finish ();
				}
			}
		} else {
			// Levels 2 and up. Grey copies are made first, then the frames are laid out for
			// regrouping and the whole scene is scaled down to fit the animation.
			GameObject gg = null;
			// UpParent gathers the grey copies so they can be scaled together with the columns.
			GameObject upParentGo = new GameObject ("UpParent");
			upParentGo.transform.position = whiteBgGo.transform.position;
			for (int i = 0; i < upGoList.Count; i++) {
				gg = UnityEngine.Object.Instantiate (upGoList [i]);
				gg.transform.position = upGoList [i].transform.position;
				gg.transform.parent = upParentGo.transform;
				foreach (Transform child in gg.transform) {
					child.Find ("Enter").gameObject.SetActive (false);
					// Each copied child's renderer is switched back on and tinted to grey 212/255,
					// and drawn at sorting order 10.
					child.GetComponent<SpriteRenderer> ().enabled = true;
					child.GetComponent<SpriteRenderer> ().color = new Vector4 (212f / 255, 212f / 255, 212f / 255, 255f / 255f);
					// Only the copy of the last frame keeps its "Mushroom" child, and only when
					// there is a remainder.
					if (o_num == 0) {
						child.transform.Find ("Mushroom").gameObject.SetActive (false);
					} else {
						if (i < upGoList.Count - 1) {
							child.transform.Find ("Mushroom").gameObject.SetActive (false);
						}
					}
					child.transform.GetComponent<SpriteRenderer> ().sortingOrder = 10;
				}
			}
			float position_X=2.6f;
			for (int i = 0; i < upGoList.Count; i++) {
				// position_X adds i*2.6 each pass, so the offsets grow 2.6, 5.2, 10.4 rather than
				// evenly.
				position_X += i * 2.6f;
				// The ones frame goes to x = 8, the same way as in the lower levels.
				// Hundred-frames fan out into two columns of five.
				if (o_num != 0 && i == upGoList.Count - 1) {
					
					iTween.MoveTo (upGoList [i], iTween.Hash ("x", 8, "y", onesGo.transform.Find ("2").position.y, "easeType", "Linear", "time", 1.0f));
					iTween.ScaleTo (upGoList [i], iTween.Hash ("x", 1, "y", 1, "easeType", "Linear", "time", 1.0f));
					for (int j = 5; j < 10; j++) {
						iTween.MoveTo (upGoList [i].transform.Find (j.ToString ()).gameObject, iTween.Hash ("x", 7.7f, "y", onesGo.transform.Find ("0").position.y + j * 0.4f, "easeType", "Linear", "time", 1.0f));		
					}
				} else {
					for (int j = 0; j < 10; j++) {
						// Hundred-frames fan out into two columns of five: j / 5 picks column 0 or
						// 1, offset by 1.3, and j % 5 gives the row, stepping one child height up
						// from y = -4.2. Child 7 goes to column 1, row 2.
						iTween.MoveTo (upGoList [i].transform.Find (j.ToString ()).gameObject, iTween.Hash ("x", position_X + (j / 5) * 1.3f, "y", -4.2f + j % 5 * upGoList [i].transform.Find (j.ToString ()).GetComponent<Renderer> ().bounds.size.y, "easeType", "Linear", "time", 1.0f));		
					}
				}
		
			}
			yield return new WaitForSeconds (1.0f);

			// Every frame goes under a parent at (8, 0, 0), so scaling it to 0.7 shrinks the
			// frames toward x = 8.
			GameObject rightParentGo = new GameObject ("RightParent");
			rightParentGo.transform.position = new Vector3 (8.0f, 0.0f, 0.0f);
			foreach(GameObject gg1 in upGoList){
				gg1.transform.parent = rightParentGo.transform;
			}
			iTween.ScaleTo (rightParentGo, iTween.Hash ("x", 0.7f, "y", 0.7f, "easeType", "Linear", "time", 1.0f));


			// The three columns go under a parent at the origin, so they shrink toward the centre
			// by the same 0.7.
			GameObject leftParentGo = new GameObject ("LeftParent");
			leftParentGo.transform.position = new Vector3 (0, 0, 0);
			onesGo.transform.parent = leftParentGo.transform;
			tensGo.transform.parent = leftParentGo.transform;
			hundredsGo.transform.parent = leftParentGo.transform;

			iTween.ScaleTo (leftParentGo, iTween.Hash ("x", 0.7f, "y", 0.7f, "easeType", "Linear", "time", 1.0f));
	
			// Moving "BlackLine" under UpParent scales it together with the grey copies.
			whiteBgGo.transform.Find ("BlackLine").parent = upParentGo.transform;
			iTween.ScaleTo (upParentGo, iTween.Hash ("x", 0.7f, "y", 0.7f, "easeType", "Linear", "time", 1.0f));
			yield return new WaitForSeconds (1.0f);
			// Each full hundred-frame collapses into one hundred mushroom. There are at most two,
			// since targets stay below 200.
			if (h_num > 0) {

				changeBorderGo = UnityEngine.Object.Instantiate (ChangeBorderPrefab);
				changeBorderGo.transform.localScale = new Vector3 (2.5f, 1f, 0);
				// Children "2" and "7" are the middle rows of the two five-high columns laid out
				// above, so the border is centred on the first frame.
				changeBorderGo.transform.position = new Vector3 ((upGoList [0].transform.Find ("2").position.x + upGoList [0].transform.Find ("7").position.x) / 2, upGoList [0].transform.Find ("2").position.y, 0);
				// Ten markers are placed over each child of the frame at 0.7 scale, which matches
				// the shrunken frames, and the frame's own children are hidden.
				t_Mushroom = UnityEngine.Object.Instantiate (T_MushroomPrefab);
				for (int i = 0; i < 10; i++) {
					if (i == 9) {
						// The T_Mushroom prefab is used with nine children, so a tenth child is
						// cloned from child "0" and named "9".
						gg = UnityEngine.Object.Instantiate (t_Mushroom.transform.Find ("0").gameObject);
						gg.transform.parent = t_Mushroom.transform;
						gg.name = i.ToString ();
						gg.transform.position = upGoList [0].transform.Find (i.ToString ()).position;
					} else {
						t_Mushroom.transform.Find (i.ToString ()).localScale = new Vector3 (0.7f, 0.7f, 0f);
						t_Mushroom.transform.Find (i.ToString ()).position = upGoList [0].transform.Find (i.ToString ()).position;
					}
					upGoList [0].transform.Find (i.ToString ()).gameObject.SetActive (false);
				}
				iTween.ScaleTo (changeBorderGo, iTween.Hash ("x", 1.5f, "y", 0.4f, "easeType", "Linear", "time", 1.0f));
				iTween.MoveTo (changeBorderGo, iTween.Hash ("x", changeBorderGo.transform.position.x - 1, "y", changeBorderGo.transform.position.y, "easeType", "Linear", "time", 1.0f));
				for (int j = 0; j < 10; j++) {
					// Markers close into a block one unit left: x shifts by -0.75 for children 0
					// to 4 and by -1.25 for 5 to 9, and y spreads 0.3 apart around child "2" from
					// -0.6 to +0.6.
					iTween.MoveTo (t_Mushroom.transform.Find (j.ToString ()).gameObject, iTween.Hash ("x", t_Mushroom.transform.Find (j.ToString ()).transform.position.x + ((0.25f - (j / 5) * 0.5f) - 1.0f), "y", t_Mushroom.transform.Find ("2").transform.position.y + (j % 5 - 2) * 0.3f, "easeType", "Linear", "time", 1f));
				}
				yield return new WaitForSeconds (0.2f);
				changeBorderGo.transform.Find ("BigBorder").gameObject.SetActive (true);
				changeBorderGo.transform.GetComponent<SpriteRenderer> ().enabled = false;
				yield return new WaitForSeconds (0.8f);
				//creat h_mushroom
				h_Mushroom = UnityEngine.Object.Instantiate (H_MushroomPrefab);

				// Only child "0" of the hundreds holder is shown. It appears where the border
				// stood and replaces the ten markers.
				foreach (Transform child in h_Mushroom.transform) {
					child.gameObject.SetActive (false);
				}
				h_Mushroom.transform.Find ("0").gameObject.SetActive (true);
				h_Mushroom.transform.Find ("0").transform.position = changeBorderGo.transform.position;

				UnityEngine.Object.Destroy (t_Mushroom);
				UnityEngine.Object.Destroy (upGoList [0]);
				UnityEngine.Object.Destroy (changeBorderGo);
				// The target x includes +6.2, which the later move of RightParent from x = 8 to x
				// = 1.8 cancels, so the hundred lands on the column.
				iTween.MoveTo (h_Mushroom.transform.Find ("0").gameObject, iTween.Hash ("x", hundredsGo.transform.Find ("0").position.x + 6.2f, "y", hundredsGo.transform.Find ("0/Mushroom").position.y - 0.2f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);

				if (h_num > 1) {
					
					changeBorderGo = UnityEngine.Object.Instantiate (ChangeBorderPrefab);
					changeBorderGo.transform.localScale = new Vector3 (2.5f, 1f, 0);
					changeBorderGo.transform.position = new Vector3 ((upGoList [1].transform.Find ("2").position.x + upGoList [1].transform.Find ("7").position.x) / 2, upGoList [1].transform.Find ("2").position.y, 0);
					t_Mushroom = UnityEngine.Object.Instantiate (T_MushroomPrefab);
					for (int i = 0; i < 10; i++) {
						if (i == 9) {
							gg = UnityEngine.Object.Instantiate (t_Mushroom.transform.Find ("0").gameObject);
							gg.transform.parent = t_Mushroom.transform;
							gg.name = i.ToString ();
							gg.transform.position = upGoList [1].transform.Find (i.ToString ()).position;
						} else {
							t_Mushroom.transform.Find (i.ToString ()).localScale = new Vector3 (0.7f, 0.7f, 0f);
							t_Mushroom.transform.Find (i.ToString ()).position = upGoList [1].transform.Find (i.ToString ()).position;
						}
						upGoList [1].transform.Find (i.ToString ()).gameObject.SetActive (false);
					}
					iTween.ScaleTo (changeBorderGo, iTween.Hash ("x", 2f, "y", 0.4f, "easeType", "Linear", "time", 1.0f));
					iTween.MoveTo (changeBorderGo, iTween.Hash ("x", changeBorderGo.transform.position.x - 1, "y", changeBorderGo.transform.position.y, "easeType", "Linear", "time", 1.0f));
					for (int j = 0; j < 10; j++) {
						iTween.MoveTo (t_Mushroom.transform.Find (j.ToString ()).gameObject, iTween.Hash ("x", t_Mushroom.transform.Find (j.ToString ()).transform.position.x + ((0.25f - (j / 5) * 0.5f) - 1.0f), "y", t_Mushroom.transform.Find ("2").transform.position.y + (j % 5 - 2) * 0.3f, "easeType", "Linear", "time", 1f));
					}
					yield return new WaitForSeconds (0.2f);
					changeBorderGo.transform.Find ("BigBorder").gameObject.SetActive (true);
					changeBorderGo.transform.GetComponent<SpriteRenderer> ().enabled = false;
					yield return new WaitForSeconds (0.8f);
					//creat h_mushroom
					h_Mushroom = UnityEngine.Object.Instantiate (H_MushroomPrefab);

					foreach (Transform child in h_Mushroom.transform) {
						child.gameObject.SetActive (false);
					}
					h_Mushroom.transform.Find ("0").gameObject.SetActive (true);
					h_Mushroom.transform.Find ("0").transform.position = changeBorderGo.transform.position;
				
					UnityEngine.Object.Destroy (t_Mushroom);
					// Index 0 is destroyed again here, not index 1. The second frame's counters
					// were hidden earlier in this branch.
					UnityEngine.Object.Destroy (upGoList [0]);
					UnityEngine.Object.Destroy (changeBorderGo);
					iTween.MoveTo (h_Mushroom.transform.Find ("0").gameObject, iTween.Hash ("x", hundredsGo.transform.Find ("0").position.x + 6.2f, "y", hundredsGo.transform.Find ("1/Mushroom").position.y - 0.2f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
				}
			}
//creat t_mushroom
			if (t_num > 0) {
				t_Mushroom = UnityEngine.Object.Instantiate (T_MushroomPrefab);
				// Covers children 0 to 8. Child "9" of the frame needs no hiding: with t_num at
				// most 9, CreateMushroom already hid it. Markers from t_num up stay hidden, so 50
				// leaves five visible.
				for (int i = 0; i < 9; i++) {
					t_Mushroom.transform.Find (i.ToString ()).localScale = new Vector3 (0.7f, 0.7f, 0);
					// upGoList[h_num] is the frame holding the loose tens, because whole hundreds
					// come first in the list.
					t_Mushroom.transform.Find (i.ToString ()).position = upGoList [h_num].transform.Find (i.ToString ()).position;
					upGoList [h_num].transform.Find (i.ToString ()).gameObject.SetActive (false);
					if (i >= t_num) {
						t_Mushroom.transform.Find (i.ToString ()).gameObject.SetActive (false);
					}
				}
				yield return new WaitForSeconds (0.2f);
				for (int i = 0; i < t_num; i++) {
					// The same +6.2 offset as for the hundreds applies here. Each ten targets its
					// tens slot and is shifted back into place when RightParent moves left.
					iTween.MoveTo (t_Mushroom.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", tensGo.transform.Find (i.ToString ()).position.x + 6.2f, "y", tensGo.transform.Find (i.ToString () + "/Mushroom").position.y, "easeType", "Linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.5f);
			}
			//creat o_mushroom
			if (o_num > 0) {
				for (int i = 0; i < o_num; i++) {
					iTween.MoveTo (upGoList [upGoList.Count - 1].transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", onesGo.transform.Find (i.ToString ()).position.x + 6.2f, "y", onesGo.transform.Find (i.ToString ()).position.y, "easeType", "Linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.5f);
			}
			// The holders join RightParent so the move left carries them too. The holders exist
			// only when their digit is above 0.
			if (h_num > 0) {
				h_Mushroom.transform.parent = rightParentGo.transform;
			}
			if (t_num > 0) {
				t_Mushroom.transform.parent = rightParentGo.transform;
			}
			// RightParent goes up to (1.8, 2) and back down to (1.8, 0). Going from x = 8 to 1.8
			// shifts everything by -6.2.
			iTween.MoveTo (rightParentGo, iTween.Hash ("x", 1.8f, "y", 2f, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo (rightParentGo, iTween.Hash ("x", 1.8f, "y", 0, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			// Everything is gathered under one new "Parent" object, which NewTest destroys on
			// levels above 1.
			rightParentGo.transform.parent = leftParentGo.transform;
			parentGo = new GameObject ("Parent");
			leftParentGo.transform.parent = parentGo.transform;
			upParentGo.transform.parent = parentGo.transform;

			// The hundreds column is filled when the pick reaches h_num. A shortfall fills only
			// the picked count; the rest move in under "change".
			if (_hundredsNum >= h_num && h_num != 0) {
				// The pick covers h_num or more, so the holder is hidden and the column shows its
				// own images in slots 0 to h_num - 1. Any extra picked slots stay empty.
				h_Mushroom.SetActive (false);
				for (int i = 0; i < h_num; i++) {

					hundredsGo.transform.Find (i.ToString () + "/Mushroom").gameObject.SetActive (true);
				}

			} else if (_hundredsNum < h_num) {
				// With fewer hundreds picked, the picked slots take the column's own images, and
				// the rest stay on the holder for the move below.
				for (int i = 0; i < _hundredsNum; i++) {
					h_Mushroom.transform.Find (i.ToString ()).gameObject.SetActive (false);
					hundredsGo.transform.Find (i.ToString () + "/Mushroom").gameObject.SetActive (true);
				}
			}
			if (_tensNum >= t_num && t_num != 0) {
				t_Mushroom.SetActive (false);
				for (int i = 0; i < t_num; i++) {
					tensGo.transform.Find (i.ToString () + "/Mushroom").gameObject.SetActive (true);
				}
			} else if (_tensNum < t_num) {
				for (int i = 0; i < _tensNum; i++) {
					t_Mushroom.transform.Find (i.ToString ()).gameObject.SetActive (false);
					tensGo.transform.Find (i.ToString () + "/Mushroom").gameObject.SetActive (true);
				}
			}
			yield return new WaitForSeconds (0.2f);
			// Scales the columns and copies back to full size over half a second.
			iTween.ScaleTo (leftParentGo, iTween.Hash ("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
			iTween.ScaleTo (upParentGo, iTween.Hash ("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			yield return new WaitForSeconds (0.2f);
			//change
			if (_hundredsNum < h_num) {
				for (int i = _hundredsNum; i < h_num; i++) {
					iTween.MoveTo (h_Mushroom.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", hundredsGo.transform.Find ("0").position.x, "y", hundredsGo.transform.Find ("0").position.y + (i - _hundredsNum - 0.5f) * h_Mushroom.transform.Find ("0").GetComponent<Renderer> ().bounds.size.y, "easeType", "Linear", "time", 0.5f));
				}
				iTween.MoveTo (hundredsGo, iTween.Hash ("y", hundredsGo.transform.position.y + (h_num - _hundredsNum) * h_Mushroom.transform.Find ("0").GetComponent<Renderer> ().bounds.size.y, "easeType", "Linear", "time", 0.5f));

			} else if (_hundredsNum == h_num) {
				// A matching pick raises the hundreds column by one child height. When more
				// hundreds were picked than needed, it doesn't move.
				iTween.MoveTo (hundredsGo, iTween.Hash ("y", hundredsGo.transform.position.y + hundredsGo.transform.Find ("0").GetComponent<Renderer> ().bounds.size.y, "easeType", "Linear", "time", 0.5f));
			}
			if (_tensNum < t_num) {
				for (int i = _tensNum; i < t_num; i++) {
					// Missing tens stack under tens child "0", starting 0.5 lower and spaced one
					// marker height less 0.1.
					iTween.MoveTo (t_Mushroom.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", tensGo.transform.Find ("0").position.x, "y", tensGo.transform.Find ("0").position.y + (i - _tensNum) * t_Mushroom.transform.Find ("0").GetComponent<Renderer> ().bounds.size.y - 0.5f - (i - _tensNum) * 0.1f, "easeType", "Linear", "time", 0.5f));
				}
				iTween.MoveTo (tensGo, iTween.Hash ("y", tensGo.transform.position.y + (t_num - _tensNum) * (t_Mushroom.transform.Find ("0").GetComponent<Renderer> ().bounds.size.y - 0.08f), "easeType", "Linear", "time", 0.5f));
			} else if (_tensNum == t_num) {
				// The target y comes from hundredsGo's current y, read before its move tween has
				// run.
				iTween.MoveTo (tensGo, iTween.Hash ("y", hundredsGo.transform.position.y + hundredsGo.transform.Find ("0").GetComponent<Renderer> ().bounds.size.y - 0.1f, "easeType", "Linear", "time", 0.5f));
			}
			// Only reached on levels above 2, since level 2 targets have no ones. The last frame
			// moves under onesGo, and the missing counters stack under ones child "0".
			if (_onesNum < o_num) {
				upGoList [upGoList.Count - 1].transform.parent = onesGo.transform;
				for (int i = _onesNum; i < o_num; i++) {
					iTween.MoveTo (upGoList [upGoList.Count - 1].transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", onesGo.transform.Find ("0").position.x, "y", onesGo.transform.Find ("0").position.y + (i - _onesNum) * upGoList [upGoList.Count - 1].transform.Find ("0").GetComponent<Renderer> ().bounds.size.y - 0.1f, "easeType", "Linear", "time", 0.5f));
				}
				iTween.MoveTo (onesGo, iTween.Hash ("y", onesGo.transform.position.y + (o_num - _onesNum) * upGoList [upGoList.Count - 1].transform.Find ("0").GetComponent<Renderer> ().bounds.size.y, "easeType", "Linear", "time", 0.5f));
		

			} else if (_onesNum == o_num) {
				// A destroyed object tests as false here. For 100 the list holds one frame,
				// destroyed during the hundred step, so the reparent is skipped.
				if (upGoList [upGoList.Count - 1]) {
					upGoList [upGoList.Count - 1].transform.parent = onesGo.transform;
				}
				iTween.MoveTo (onesGo, iTween.Hash ("y", hundredsGo.transform.position.y + hundredsGo.transform.Find ("0").GetComponent<Renderer> ().bounds.size.y - 1.8f, "easeType", "Linear", "time", 0.5f));
			
			}

			yield return new WaitForSeconds (0.5f);
			// For level 2 and above, the test is correct only when all three digits match. The
			// equation then lists only the non-zero parts.
			if (_hundredsNum == h_num && _tensNum == t_num && _onesNum == o_num) {
				m_currentTestIsCorrect = true;
				GameObject equalGo = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
				equalGo.transform.GetComponent<TextMesh> ().text = "=";
				equalGo.transform.parent = parentGo.transform;
				GameObject resultGo = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
				resultGo.transform.GetComponent<TextMesh> ().text = numberArr [m_currentTest].ToString();
				resultGo.transform.parent = parentGo.transform;
				if (h_num != 0) {
					GameObject goH = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
					goH.transform.parent = parentGo.transform;
					goH.transform.GetComponent<TextMesh> ().text = (h_num * 100).ToString();
					goH.transform.position = hundredsGo.transform.Find ("Zero").position;
					if (t_num != 0) {
						GameObject goT = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
						goT.transform.parent = parentGo.transform;
						goT.transform.GetComponent<TextMesh> ().text = (t_num * 10).ToString ();
						goT.transform.position = tensGo.transform.Find ("Zero").position;
						GameObject go1 = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
						go1.transform.parent = parentGo.transform;
						go1.transform.GetComponent<TextMesh> ().text = "+";
						go1.transform.position = new Vector3 ((goH.transform.position.x + goT.transform.position.x) / 2, goH.transform.position.y, 0);

						if (o_num != 0) {
							GameObject goO = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
							goO.transform.parent = parentGo.transform;
							goO.transform.GetComponent<TextMesh> ().text = (o_num).ToString ();
							goO.transform.position = onesGo.transform.Find ("Zero").position;
							GameObject go2 = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
							go2.transform.parent = parentGo.transform;
							go2.transform.GetComponent<TextMesh> ().text = "+";
							go2.transform.position = new Vector3 ((goT.transform.position.x + goO.transform.position.x) / 2, goH.transform.position.y, 0);

							// The "=" is placed 2 units right of the ones label, and the result 2
							// units further on.
							equalGo.transform.position = new Vector3 (goO.transform.position.x + 2, go1.transform.position.y, 0);
							resultGo.transform.position = new Vector3 (equalGo.transform.position.x + 2,equalGo.transform.position.y, 0);

						} else if (o_num == 0) {
							equalGo.transform.position = new Vector3 (goT.transform.position.x + 2, go1.transform.position.y,0);
							resultGo.transform.position = new Vector3 (equalGo.transform.position.x + 2,equalGo.transform.position.y, 0);
						}
					} else if (t_num == 0) {
						if (o_num != 0) {

							GameObject goO = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
							goO.transform.parent = parentGo.transform;
							goO.transform.GetComponent<TextMesh> ().text = (o_num).ToString ();
							goO.transform.position = onesGo.transform.Find ("Zero").position;
							GameObject go1 = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
							go1.transform.parent = parentGo.transform;
							go1.transform.GetComponent<TextMesh> ().text = "+";
							go1.transform.position = new Vector3 ((goH.transform.position.x + goO.transform.position.x) / 2, goH.transform.position.y, 0);

							equalGo.transform.position = new Vector3 (goO.transform.position.x + 2,go1.transform.position.y, 0);
							resultGo.transform.position = new Vector3 (equalGo.transform.position.x + 2,equalGo.transform.position.y, 0);
						} else if (o_num == 0) {
							// A number made only of hundreds, such as 100, shows no "=" and no
							// result.
							equalGo.SetActive (false);
							resultGo.SetActive (false);
						}
					}
				} else if (h_num == 0) {
					if (t_num != 0) {
						GameObject goT = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
						goT.transform.parent = parentGo.transform;
						goT.transform.GetComponent<TextMesh> ().text = (t_num * 10).ToString ();
						goT.transform.position = tensGo.transform.Find ("Zero").position;
						if (o_num != 0) {
							GameObject goO = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
							goO.transform.parent = parentGo.transform;
							goO.transform.GetComponent<TextMesh> ().text = (o_num).ToString ();
							goO.transform.position = onesGo.transform.Find ("Zero").position;
							GameObject go2 = UnityEngine.Object.Instantiate (NumberPrefab.transform.Find ("NumH/Num").gameObject);
							go2.transform.parent = parentGo.transform;
							go2.transform.GetComponent<TextMesh> ().text = "+";
							// The extra 0.75 moves the "+" right of the plain midpoint between the
							// tens and ones labels.
							go2.transform.position = new Vector3 ((goT.transform.position.x + goO.transform.position.x + 0.75f) / 2, goT.transform.position.y, 0);

							equalGo.transform.position = new Vector3 (goO.transform.position.x + 2,goO.transform.position.y, 0);
							resultGo.transform.position = new Vector3 (equalGo.transform.position.x + 2,equalGo.transform.position.y, 0);
						} else if (o_num == 0) {
							// A number made only of tens, such as 70, shows no "=" and no result.
							equalGo.SetActive (false);
							resultGo.SetActive (false);
						}
					} else if (t_num == 0) {
						equalGo.SetActive (false);
						resultGo.SetActive (false);
					}
				}
				Finish ();
			} else {
				m_currentTestIsCorrect = false;
				// The beacon points at the first wrong column, checked in the order hundreds,
				// tens, ones.
				if (_hundredsNum != h_num) {
					// Unlike levels 0 and 1, the beacon here takes the column child's y as well as
					// its left edge.
					p_beaconMiddle.transform.position = new Vector3 (hundredsGo.transform.Find ("0").position.x - hundredsGo.transform.Find ("0").GetComponent<Renderer>().bounds.size.x / 2, hundredsGo.transform.Find ("0").position.y, 0);
				} else if (_tensNum != t_num) {
					p_beaconMiddle.transform.position = new Vector3 (tensGo.transform.Find ("0").position.x - tensGo.transform.Find ("0").GetComponent<Renderer>().bounds.size.x / 2, tensGo.transform.Find ("0").position.y, 0);
				} else {
					p_beaconMiddle.transform.position = new Vector3 (onesGo.transform.Find ("0").position.x - onesGo.transform.Find ("0").GetComponent<Renderer>().bounds.size.x / 2, onesGo.transform.Find ("0").position.y, 0);
				}
	
				Finish ();
			}
		}
	}

	/// <summary>
	/// Removes any lines from a previous call, then draws one line from 0.5 right of gg to each
	/// object in goList, with width 0.05, no texture and colour 222, 237, 169 out of 255.
	/// DestroyLines then removes them after 0.2 seconds.
	/// </summary>
	void drawBundleLines(List<GameObject> goList, GameObject gg){
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy (ListLines);

		}
		ListLines.Clear ();
		for(int i=0; i<goList.Count; i++){
			linePoints[0] = new Vector2((float)(gg.transform.position.x+0.5), gg.transform.position.y);
			linePoints[1] = new Vector2(goList[i].transform.position.x, goList[i].transform.position.y);
			line = new VectorLine ("Line", linePoints, null ,0.05f);
			line.SetColor (new Vector4 (222.0f/255.0f,237.0f/255.0f,169.0f/255.0f,255.0f/255.0f));
			line.Draw();
			ListLines.Add (line);
		}
		// When "VectorCanvas" exists and draw is false, the canvas is switched to world space with
		// sorting order 2.
		if (GameObject.Find ("VectorCanvas")&&!draw) {
			GameObject canvas = GameObject.Find ("VectorCanvas");
			canvas.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			canvas.GetComponent<Canvas> ().sortingOrder = 2;
		}

		StartCoroutine(DestroyLines());
	}

	IEnumerator DestroyLines()
	{
		// Input stays blocked from the line drawing onward.
		m_duringAnimation = true;
		// The lines stay visible for 0.2 seconds before they are destroyed.
		yield return new WaitForSeconds (0.2f);
		VectorLine.Destroy (ListLines);
	}

	/// <summary>
	/// A correct test advances m_currentTest and reports progress as a fraction. For 3 of 7 that is
	/// about 0.43. A failure keeps the same test.
	/// </summary>
	void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			// The index moves on before the fraction is taken, so the first success reports 1 / 7,
			// about 0.14.
			m_currentTest += 1;
			float calcCompletedTests = ((float)m_currentTest / (float) m_maxTest);
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(calcCompletedTests);
			return;
		}
		else
		{
			// On failure m_currentTest is unchanged, so the next NewTest rebuilds the same target.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
			return;
		}
	}

	/// <summary>
	/// Waits one second before calling the base OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds (1);
		OnTestFinished ();
	}


	/// <summary>
	/// Finish calls this method, which only passes the call to the base version.
	/// </summary>
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure ();
	}



	/// <summary>
	/// Rebuilds the test from scratch. All click flags must be reset here, or MouseEnter would skip
	/// hiding columns that were already set.
	/// </summary>
	protected override void NewTest()
	{
		_isHundreds =false;
		_isTens=false;
		_isOnes=false;

		// Destroying the columns also removes the ones counters and labels that StartAnimation
		// reparented under them.
		UnityEngine.Object.Destroy (hundredsGo);
		UnityEngine.Object.Destroy (onesGo);
		UnityEngine.Object.Destroy (tensGo);
		UnityEngine.Object.Destroy (numBorderGo);
		// h_Mushroom is not destroyed by name. On level 2 and up it sits under parentGo, and
		// levels 0 and 1 never create it.
		UnityEngine.Object.Destroy (t_Mushroom);

		// On levels 0 and 1 the grey copies are children of whiteBgGo and go with it.
		UnityEngine.Object.Destroy (whiteBgGo);
		foreach (GameObject gg1 in upGoList) {
			UnityEngine.Object.Destroy (gg1);
		}
		// parentGo only exists after the level 2+ animation has run.
		if (m_currentLevel > 1) {
			UnityEngine.Object.Destroy (parentGo);
		}
		// A fresh list is needed before BuildSectionUI, because CreateMushroom appends to it.
		upGoList = new List<GameObject> ();
		BuildSectionUI ();
	}

	/// <summary>
	/// Ignored while an animation is running, so objects are not destroyed while coroutines still
	/// move them.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (m_duringAnimation) {
			return;
		}
		ChangeiOSConfirmButton (false);
		// The result is set to false and the test is rebuilt. m_currentTest is unchanged, so the
		// same target number comes back.
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	private void InitBarrier()
	{
	}

}
