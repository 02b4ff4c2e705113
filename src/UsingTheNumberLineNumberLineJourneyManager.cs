/*
 * Runs a number-line exercise of seven tests, each showing a random number from 0 to 20 that the
 * player must find on a ruler. Start loads the prefabs, draws all seven numbers up front and
 * builds the first scene. MouseActions sends pointer events to the enter, down and exit handlers,
 * or, on tablets, to a select-then-confirm flow. At any level above 0 the ruler is split into
 * pages 14 units wide, and each page turn destroys one chance marker until none remain. A pick
 * runs StartAnimation, which flies a label of the chosen value to the shown number and then calls
 * Finish, while _duringAnimation blocks input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UsingTheNumberLineNumberLineJourneyManager : SectionManager
{
	/// <summary>
	/// One value per test, indexed by _currentTest and filled once, so rebuilding or redoing a test
	/// reuses the same number.
	/// </summary>
	private int[] numArr;

	/// <summary>
	/// Only Finish raises this, and only on a correct answer, so a failed test is rebuilt with the
	/// same number.
	/// </summary>
	private int _currentTest;

	private int _originalNum;

	/// <summary>
	/// Set by Judge before StartAnimation runs, then read by StartAnimation and Finish to choose
	/// the success or failure path.
	/// </summary>
	private bool _currentTestIsCorrect;

	/// <summary>
	/// True while a page or answer coroutine runs, and MouseActions and RedoCurrentTest ignore
	/// input while it is set.
	/// </summary>
	private bool _duringAnimation;

	/// <summary>
	/// While true, Update grows the flying label's characterSize every frame.
	/// </summary>
	private bool _change;

	private int _currentLevel;

	/// <summary>
	/// Visible ruler page, and the "Parent" container sits at x = -14 * page, so page 2 puts it at
	/// x = -28.
	/// </summary>
	private int _currectPage;

	/// <summary>
	/// Page the test starts on, which ResetGame restores; it is random only at level 3 and above,
	/// and 0 otherwise.
	/// </summary>
	private int _originalPage;

	private GameObject _bgAndGo;

	private GameObject _headGo;

	private GameObject _numGo;

	private GameObject _pageUpGo;

	private GameObject _pageDownGo;

	/// <summary>
	/// Chance markers still left; every page turn removes and destroys the last entry.
	/// </summary>
	private List<GameObject> _chanceList = new List<GameObject>();

	private GameObject _chanceGo;

	private int[] m_upOrDown;

	private Vector2[] m_playerPos;

	/// <summary>
	/// Number of tests, and also the divisor for the progress value in Finish.
	/// </summary>
	private int _maxTest = 7;

	private GameObject Prefab1_1;

	private GameObject HeadPrefab;

	private GameObject NumberPrefab1;

	private GameObject Prefab1_2;

	private GameObject PagePrefab;

	private GameObject ChancePrefab;

	private GameObject m_iOSConfirmButton;

	/// <summary>
	/// On tablets, the object last entered or touched, which receives MouseDown once the confirm
	/// button is pressed.
	/// </summary>
	private GameObject m_confirmedResult;

	void Start ()
	{
		// Prefabs and variables must be ready before BuildSectionUI, which instantiates prefabs
		// and reads numArr and _currentLevel.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitAllfont ();
		InitGameVariables ();
		_currentTest = 0;
		BuildSectionUI ();
	}

	void Update ()
	{
		// The label grows only while the base class is not blocking.
		if (!p_blocked) {
			ChangeNumSize ();
		}
	}

	protected override void LoadAssetBundle ()
	{
		Prefab1_1 = p_assetBundle.LoadAsset<GameObject> ("Prefab1_1");
		HeadPrefab = p_assetBundle.LoadAsset<GameObject> ("HeadPrefab");
		NumberPrefab1 = p_assetBundle.LoadAsset<GameObject> ("NumberPrefab1");
		Prefab1_2 = p_assetBundle.LoadAsset<GameObject> ("Prefab1_2");
		PagePrefab = p_assetBundle.LoadAsset<GameObject> ("PagePrefab");
		ChancePrefab = p_assetBundle.LoadAsset<GameObject> ("ChancePrefab");
	}

	protected override void InitGameVariables ()
	{
		_currentLevel = GameController.Instance.currentLevel;
		numArr = new int[_maxTest];
		for (int i = 0; i < _maxTest; i++) {
			// The integer Random.Range excludes its upper bound, so values run from 0 to 20,
			// matching the 21 ticks of the level 0 ruler.
			numArr [i] = Random.Range (0, 21);
		}
	}

	private void InitAllfont ()
	{
	}

	private void InitiOSConfirmButton (Vector3 pos, Vector3 scale)
	{
	}

	protected override void BuildSectionUI ()
	{
		// Builds the scene for the current test; Start and NewTest both call it.
		p_player.transform.localPosition = new Vector3 (-8.85f, -7.8f, 0);
		_duringAnimation = false;
		_originalPage = 0;
		_currectPage = 0;

		// Level 0 has one ruler with no pages or chances, while other levels add chance markers
		// and page buttons.
		if (_currentLevel == 0) {
			_bgAndGo = Instantiate (Prefab1_1);
			CreateOriginalNum ();
		} else {
			_bgAndGo = Instantiate (Prefab1_2);
			CreateOriginalNum ();
			_chanceGo = Instantiate (ChancePrefab);
			// For numbers up to 10 only Chance0, Chance2 and Chance4 are kept, which allows three
			// page turns; otherwise every child of the prefab counts.
			if (_originalNum <= 10) {
				Destroy (_chanceGo.transform.Find ("Chance1").gameObject);
				Destroy (_chanceGo.transform.Find ("Chance3").gameObject);

				_chanceList.Add (_chanceGo.transform.Find ("Chance0").gameObject);
				_chanceList.Add (_chanceGo.transform.Find ("Chance2").gameObject);
				_chanceList.Add (_chanceGo.transform.Find ("Chance4").gameObject);
			} else {
				foreach (Transform item in _chanceGo.transform) {
					_chanceList.Add (item.gameObject);
				}
			}

			// The exclusive upper bound gives starting pages 0 to 2 for small numbers and 0 to 3
			// for the rest.
			if (_currentLevel >= 3) {
				if (_originalNum <= 10) {
					_originalPage = Random.Range (0, 3);
				} else {
					_originalPage = Random.Range (0, 4);
				}
				_currectPage = _originalPage;
			}

			CreatePageGo ();
		}
		// Shifts the ruler container so the current page is in view.
		_bgAndGo.transform.Find ("Parent").localPosition = new Vector3 (-14 * _currectPage, 0, 0);
		_headGo = Instantiate (HeadPrefab);
		_headGo.transform.localPosition = new Vector3(-7, _headGo.transform.localPosition.y, 0);
		_headGo.SetActive (false);
	}

	private void CreateOriginalNum ()
	{
		int originalNum = numArr [_currentTest];
		_originalNum = originalNum;
		_bgAndGo.transform.Find ("Num").GetComponent<TextMesh> ().text = _originalNum.ToString ();
	}

	private void CreatePageGo ()
	{
		_pageDownGo = Instantiate (PagePrefab);
		_pageDownGo.name = "PageDown";
		_pageUpGo = Instantiate (PagePrefab);
		_pageUpGo.name = "PageUp";
		// PageUp is a second copy of the page prefab, rotated about the y axis and moved to x =
		// -7; on page 0 it is hidden because there is no earlier page.
		_pageUpGo.transform.localRotation = new Quaternion (0, 180, 0, 0);
		_pageUpGo.transform.localPosition = new Vector3 (-7, _pageDownGo.transform.localPosition.y, 0);

		if (_currectPage == 0)
			_pageUpGo.SetActive (false);
	}

	private void iOSMouseActions (GameObject sender, string eventString)
	{
		// Entering a target highlights it and remembers it; pressing the confirm button then
		// delivers MouseDown to that remembered object.
		if (sender != p_iOSConfirmButton) {
			if (eventString == "enter") {
				// Page buttons exist only above level 0, so any old highlight is cleared there
				// before the new one is shown.
				if (_currentLevel != 0) {
					MouseExit (_pageDownGo);
					MouseExit (_pageUpGo);
				}
				MouseEnter (sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton (true);
			}
			if (eventString == "down") {
				m_confirmedResult = sender;
			}
		}


		if (sender == p_iOSConfirmButton && eventString == "down") {
			MouseDown (m_confirmedResult);
			ChangeiOSConfirmButton (false);
		}
	}

	protected override void MouseActions (GameObject sender, string eventString)
	{
		if (_duringAnimation)
			return;

		// The base class runs first because it may set p_blocked, which is checked next.
		base.MouseActions (sender, eventString);

		if (p_blocked) {
			return;
		}
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}

		// Status bar children are handled only by the base class.
		if (sender.transform.parent == p_statusBar.transform)
			return;

		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
			return;
		} else if (eventString == "enter") {
			MouseEnter (sender);
		} else if (eventString == "down") {
			MouseDown (sender);
		} else {
			MouseExit (sender);
		}
	}

	private void MouseDown (GameObject sender)
	{
		// A page button starts a scroll with buttons and head hidden; any other object counts as
		// an answer, so it is judged and the page controls are hidden.
		if (sender.name == "PageDown" || sender.name == "PageUp") {
			MouseExit (sender);
			_pageDownGo.SetActive (false);
			_pageUpGo.SetActive (false);
			_headGo.SetActive (false);
			StartCoroutine (PageAnimation (sender, 2.0f));
		} else {
			Judge (sender);
		
			if (_currentLevel != 0) {
				_pageDownGo.SetActive (false);
				_pageUpGo.SetActive (false);
				_chanceGo.SetActive (false);
			}
		
			StartCoroutine (StartAnimation (sender, 1.0f));
		}
	}

	private void MouseExit (GameObject sender)
	{
		if (sender.name == "PageDown" || sender.name == "PageUp") {
			sender.transform.GetComponent<SpriteRenderer> ().color = Color.white;
		}
	}

	private void MouseEnter (GameObject sender)
	{
		if (sender.name == "PageDown" || sender.name == "PageUp") {
			sender.transform.GetComponent<SpriteRenderer> ().color = Color.blue;
		} else {
			_headGo.SetActive (true);
			if (_currentLevel == 0) {
				_headGo.transform.localPosition = new Vector3 (sender.transform.parent.localPosition.x, _headGo.transform.localPosition.y, 0);
			} else {
				// Detaching Num briefly makes localPosition read its world position; the parent is
				// then restored.
				Transform par = sender.transform.parent;
				Transform ss = par.Find ("Num");
				ss.transform.parent = null;
				Vector3 pos = ss.localPosition;
				ss.parent = par;
				
				_headGo.transform.localPosition = new Vector3 (pos.x, _headGo.transform.localPosition.y, 0);
			}
		}
	}

	private void Judge (GameObject go)
	{
		// Each pick target's parent is named after its tick value, so parent "7" with a shown
		// number of 7 is correct.
		if (go.transform.parent.name == _originalNum.ToString ()) {
			_currentTestIsCorrect = true;
		} else {
			_currentTestIsCorrect = false;
		}
	}

	private void CreateNumGo (GameObject go, GameObject gg)
	{
		// Spawns a label with the picked tick's value at the pick spot; gg is the level 0 ruler
		// and is null on other levels.
		_numGo = Instantiate (NumberPrefab1);
		string name = go.transform.parent.name;
		_numGo.transform.Find ("Num").GetComponent<TextMesh> ().text = name;
		_numGo.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (0, 155f / 255, 1, 1);

		if (_currentLevel != 0) {
			_numGo.transform.Find ("Num").GetComponent<TextMesh> ().characterSize = 0.05f;
			Transform par = go.transform.parent;
			Transform ss = par.Find ("Num");
			ss.transform.parent = null;
			Vector3 pos = ss.localPosition;
			ss.parent = par;

			_numGo.transform.localPosition = new Vector3 (pos.x, pos.y, 0);
		} else {
			// Reads the picked object's world position, then reparents it under the ruler tick of
			// the same name, and places the label 0.48 below it.
			go.transform.parent = null;
			Vector3 pos = go.transform.localPosition;
			go.transform.parent = gg.transform.Find (name);

			_numGo.transform.localPosition = new Vector3 (pos.x, pos.y - 0.48f, 0);
		}
	}

	private void ChangeNumSize ()
	{
		if (_change) {
			_numGo.transform.Find ("Num").GetComponent<TextMesh> ().characterSize += 0.0005f;
		}
	}

	private IEnumerator PageAnimation (GameObject sender, float time)
	{
		_duringAnimation = true;
		if (sender.name == "PageDown") {
			// PageDown slides the container 14 units left to show the next page, and PageUp slides
			// it right.
			iTween.MoveTo (_bgAndGo.transform.Find ("Parent").gameObject,
		              iTween.Hash ("x", _bgAndGo.transform.Find ("Parent").localPosition.x - 14, "time", time));
		} else {
			iTween.MoveTo (_bgAndGo.transform.Find ("Parent").gameObject,
		              iTween.Hash ("x", _bgAndGo.transform.Find ("Parent").localPosition.x + 14, "time", time));
		}

		yield return new WaitForSeconds (time);
		_pageDownGo.SetActive (true);
		_pageUpGo.SetActive (true);

		if (sender.name == "PageDown") {
			_currectPage++;
			// A turn in either direction uses one chance, so with three chances both buttons
			// vanish after the third turn.
			GameObject go = _chanceList [_chanceList.Count-1];
			_chanceList.Remove (go);
			Destroy (go);
			if (_currectPage > 0) {
				_pageUpGo.SetActive (true);
			}

			if (_chanceList.Count == 0) {
				_pageUpGo.SetActive (false);
				_pageDownGo.SetActive (false);
			}

		} else if (sender.name == "PageUp") {
			_currectPage--;
			GameObject go = _chanceList [_chanceList.Count - 1];
			_chanceList.Remove (go);
			Destroy (go);
			if (_currectPage == 0)
				_pageUpGo.SetActive (false);

			if (_chanceList.Count == 0) {
				_pageUpGo.SetActive (false);
				_pageDownGo.SetActive (false);
			}
		}

		_duringAnimation = false;
	}

	private IEnumerator StartAnimation (GameObject obj, float time)
	{
		_duringAnimation = true;
		// Scales the player down to 0.6 for the answer animation.
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);

		GameObject parent = _bgAndGo.transform.Find ("Parent").gameObject;
		// The head is attached to the container so that it rises with the ruler.
		_headGo.transform.parent = parent.transform;

		GameObject numberRuler = null;
		if (_currentLevel == 0) {
			numberRuler = parent.transform.Find ("NumberRuler/Ruler").gameObject;
		}
		CreateNumGo (obj, numberRuler);

		if (_currentLevel == 0) {
			// Disabling every tick collider stops further picks during and after the animation.
			for (int i = 0; i < 21; i++) {
				numberRuler.transform.Find (i.ToString () + "/Enter").GetComponent<BoxCollider2D> ().enabled = false;
			}
		} else {
			// Above level 0 there are nine ruler segments of six ticks each, numbered i*5+j, so
			// neighbouring segments share an end tick, for example segment 2 holds 10 to 15.
			for (int i = 0; i < 9; i++) {
				for (int j = 0; j < 6; j++) {
					parent.transform.Find ("NumberRuler" + i.ToString () + "/" + (i * 5 + j).ToString () + "/Enter").GetComponent<BoxCollider2D> ().enabled = false;
				}
			}
		}

		yield return new WaitForSeconds (0.5f);

		_numGo.transform.GetComponent<SpriteRenderer> ().enabled = false;
		Vector3 rect = _bgAndGo.transform.Find ("Num").localPosition;
		// The label flies to 1 unit below the shown number over 2 seconds while Update enlarges
		// it.
		iTween.MoveTo (_numGo, iTween.Hash ("x", rect.x, "y", rect.y - 1f, "easeType", "linear", "time", 2));
		_change = true;

		yield return new WaitForSeconds (2.0f);
		_change = false;

		if (_currentTestIsCorrect) {

			// A correct label settles onto the shown number, the number's text is cleared, and the
			// label turns green as the ruler rises by 2.
			iTween.MoveTo (_numGo, iTween.Hash ("y", rect.y, "time", 0.5f));
			yield return new WaitForSeconds (0.3f);
			_bgAndGo.transform.Find ("Num").GetComponent<TextMesh> ().text = null;

			yield return new WaitForSeconds (0.2f);
			p_player.transform.localPosition = new Vector3 (-8.85f, -4.2f, 0);

			iTween.MoveTo (parent, iTween.Hash ("y", parent.transform.localPosition.y + 2, "time", time));
			_numGo.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (0, 200f / 255, 50f / 255, 1);
			yield return new WaitForSeconds (time);

			Finish ();
		} else {
			// A wrong label stops 0.7 below the number, turns red, then drops toward the player as
			// the ruler rises.
			iTween.MoveTo (_numGo, iTween.Hash ("y", rect.y - 0.7f, "time", 0.5f));
			yield return new WaitForSeconds (0.3f);
			p_player.transform.localPosition = new Vector3 (-8.85f, -4.2f, 0);
			_numGo.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (1, 100f / 255, 100f / 255, 1);

			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo (_numGo, iTween.Hash ("y", p_player.transform.localPosition.y - 0.5f, "time", time));
			iTween.MoveTo (parent, iTween.Hash ("y", parent.transform.localPosition.y + 2, "time", time));
			yield return new WaitForSeconds (time);

			Finish ();
		}
	}

	private void Finish ()
	{
		if (_currentTestIsCorrect) {
			_currentTest++;
			// Progress is the fraction of tests passed, so the third success gives 3/7, about
			// 0.43.
			float val = (float)_currentTest / (float)_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (val);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	private IEnumerator WaitOnFailure ()
	{
		// Waits one second in total before OnTestFinished.
		yield return new WaitForSeconds (0.8f + 0.2f);
		OnTestFinished ();
	}

	private void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure ();
	}

	protected override void NewTest ()
	{
		// Destroys every per-test object before the rebuild, and the chance list is replaced
		// because its entries die with _chanceGo.
		Destroy (_bgAndGo);
		Destroy (_headGo);
		Destroy (_numGo);
		Destroy (_chanceGo);
		Destroy (_pageUpGo);
		Destroy (_pageDownGo);
		_chanceList = new List<GameObject> ();

		BuildSectionUI ();
	}

	private void RedoCurrentTest ()
	{
		if (_duringAnimation)
			return;
		// Clears the last verdict; on paged levels ResetGame also restores the start page and a
		// full set of chances.
		_currentTestIsCorrect = false;
		if (_currentLevel != 0) {
			ResetGame ();
		}
		_headGo.SetActive (false);
		ChangeiOSConfirmButton (false);
	}

	private void ResetGame ()
	{
		// The page is restored before CreatePageGo so that PageUp is hidden only when the start
		// page is 0.
		_currectPage = _originalPage;
		Destroy (_pageUpGo);
		Destroy (_pageDownGo);
		Destroy (_chanceGo);
		_chanceList = new List<GameObject> ();
		CreatePageGo ();

		_chanceGo = Instantiate (ChancePrefab);
		// Uses the same chance selection as BuildSectionUI, so a redo gets as many page turns as a
		// new test.
		if (_originalNum <= 10) {
			Destroy (_chanceGo.transform.Find ("Chance1").gameObject);
			Destroy (_chanceGo.transform.Find ("Chance3").gameObject);
			
			_chanceList.Add (_chanceGo.transform.Find ("Chance0").gameObject);
			_chanceList.Add (_chanceGo.transform.Find ("Chance2").gameObject);
			_chanceList.Add (_chanceGo.transform.Find ("Chance4").gameObject);
		} else {
			foreach (Transform item in _chanceGo.transform) {
				_chanceList.Add (item.gameObject);
			}
		}

		// Moves the ruler back to the start page.
		_bgAndGo.transform.Find ("Parent").localPosition = new Vector3 (-14 * _currectPage, 0, 0);
	}

	private void InitBarrier ()
	{
	}
}
