/*
 * Runs a number-line game in which each of seven rounds shows a random target number and the
 * player must find it on a ruler. Clicking one of the FDJ objects plays FDJAnimation, which checks
 * the clicked decade's tens digit against the target. On a match it sets _scale so that each
 * Update frame calls Scale to zoom into that decade. Clicking a tick calls Judge and then
 * StartAnimation, which flies the tick's digits up to the target and compares them. Both
 * animations end in Finish, which reports success or failure to the SectionManager base class. The
 * _duringAnimation flag blocks input while either animation or the zoom is running, and _change1
 * drives the per-frame digit growth in ChangeNumSize.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// The inherited p_ fields and hooks come from SectionManager. BuildSectionUI rebuilds the
/// per-round scene from the fields below.
/// </summary>
public class CountingTo100NumberLineJourneyZoomManager : SectionManager
{

	/// <summary>
	/// Round count: it sizes numArr and is the divisor for progress in Finish (e.g. after three
	/// correct rounds, 3/7 ≈ 0.43).
	/// </summary>
	int _maxTest = 7;
	/// <summary>
	/// The current target. FDJAnimation and StartAnimation split it into tens and units digits,
	/// e.g. 47 gives 47 / 10 = 4 and 47 % 10 = 7.
	/// </summary>
	int _originalNum;
	bool _change;
	/// <summary>
	/// While true, Update calls Scale every frame. FDJAnimation sets it on a tens match and Scale
	/// clears it once the zoom threshold is reached.
	/// </summary>
	bool _scale;
	/// <summary>
	/// Name of the last clicked FDJ object. Update passes it to Scale, which uses it to pick the
	/// part of the ruler to zoom.
	/// </summary>
	string _fdjName;

	/// <summary>
	/// While true, ChangeNumSize enlarges the floating digits every frame until the first one
	/// reaches character size 0.098.
	/// </summary>
	bool _change1 = false;

	/// <summary>
	/// True only inside RedoCurrentTest, so that CreateOriginalNum keeps the current target instead
	/// of reading numArr again.
	/// </summary>
	bool _reset = false;
	/// <summary>
	/// Set by GetDistance: the x distance from tick "0" to the clicked decade's first tick. Scale
	/// subtracts a fraction of it on every step at levels 1 and up.
	/// </summary>
	float _distance;
	/// <summary>
	/// Becomes true when the zoom finishes. StartAnimation uses it to skip zero-padding the target
	/// text and to colour a matching tens digit early.
	/// </summary>
	bool _isScale;

	/// <summary>
	/// Instance of the level prefab. It holds the "Num" target text and the "Parent/Bg" and
	/// "Parent/NumberRuler" hierarchy that almost every method looks up by path.
	/// </summary>
	GameObject _bgAndGo;
	/// <summary>
	/// Marker moved above whichever tick is hovered. It starts hidden.
	/// </summary>
	GameObject _headGo;
	/// <summary>
	/// Destroyed by NewTest along with the other per-round objects.
	/// </summary>
	GameObject _numGo;
	/// <summary>
	/// Floating tens (or only) digit created by each animation. It is reparented under _bgAndGo so
	/// that NewTest destroys it with the scene.
	/// </summary>
	GameObject _numberGo1;
	/// <summary>
	/// Floating units digit. It is not created when tick "100" is clicked.
	/// </summary>
	GameObject _numberGo2;
	/// <summary>
	/// One target per round, drawn once in InitGameVariables.
	/// </summary>
	int[] numArr;

	/// <summary>
	/// Index into numArr. Finish advances it only on a correct answer, so a wrong round is followed
	/// by the same target.
	/// </summary>
	int _currentTest;

	bool _currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions and RedoCurrentTest ignore everything.
	/// </summary>
	bool _duringAnimation;
	/// <summary>
	/// Level 0, 1 or anything else picks the number range, the prefab, the FDJ count and the zoom
	/// parameters.
	/// </summary>
	int _currentLevel;
	int[] m_upOrDown;
	Vector2[] m_playerPos;

	/// <summary>
	/// Filled by LoadAssetBundle and null until it runs.
	/// </summary>
	GameObject Prefab2_1 = null;
	GameObject Prefab2_2 = null;
	GameObject Prefab2_3 = null;
	GameObject HeadPrefab = null;
	GameObject NumberPrefab1 = null;


	GameObject m_iOSConfirmButton;
	/// <summary>
	/// On tablets this remembers the last element touched, so that pressing the confirm button can
	/// submit it through MouseDown.
	/// </summary>
	GameObject m_confirmedResult;

	/// <summary>
	/// The order matters. Prefabs must be loaded and numArr and _currentLevel set before
	/// BuildSectionUI instantiates prefabs and CreateOriginalNum reads numArr[_currentTest].
	/// </summary>
	void Start ()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables ();
		// Must be zero before BuildSectionUI so the first target is numArr[0].
		_currentTest = 0;
		BuildSectionUI ();
	}

	/// <summary>
	/// Both calls do nothing unless their flags are set, and neither runs while the base class
	/// reports p_blocked.
	/// </summary>
	void Update()
	{
		if (!p_blocked) 
		{
			ChangeNumSize();
			Scale(_fdjName);
		}
	}

	/// <summary>
	/// Looks up the five prefabs by name in the inherited p_assetBundle.
	/// </summary>
	protected override void LoadAssetBundle ()
	{
		Prefab2_1 = p_assetBundle.LoadAsset<GameObject> ("Prefab2_1");
		Prefab2_2 = p_assetBundle.LoadAsset<GameObject> ("Prefab2_2");
		Prefab2_3 = p_assetBundle.LoadAsset<GameObject> ("Prefab2_3");
		HeadPrefab = p_assetBundle.LoadAsset<GameObject> ("HeadPrefab");
		NumberPrefab1 = p_assetBundle.LoadAsset<GameObject> ("NumberPrefab1");
	}

	/// <summary>
	/// Integer Random.Range excludes its upper bound, so level 0 draws 0–20, level 1 draws 0–50 and
	/// other levels draw 0–99. Each draw is independent, so a target can repeat.
	/// </summary>
	protected override void InitGameVariables ()
	{
		_currentLevel = GameController.Instance.currentLevel;
		numArr = new int[_maxTest];

		for (int i = 0;i < _maxTest;i++) {
			if (_currentLevel == 0) {
				numArr[i] = Random.Range (0, 21);
			} 
			else if (_currentLevel == 1) {
				numArr[i] = Random.Range (0, 51);
			} 
			else {
				numArr[i] = Random.Range (0, 100);
			}
		}
	}

	void InitAllfont()
	{
	}

	void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}
	
	/// <summary>
	/// Called from Start and from NewTest. It resets the player's pose and the animation flags,
	/// instantiates the level's ruler scene, writes the target and recreates the hidden head
	/// marker.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		p_player.transform.localPosition = new Vector3 (-8.85f, -7.8f, 0f);
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
		_isScale = false;
		_duringAnimation = false;

		// The same three-way split on _currentLevel (0, 1, otherwise) recurs in every input and
		// animation method.
		if (_currentLevel == 0) {
			_bgAndGo = Instantiate (Prefab2_1);
		} 
		else if (_currentLevel == 1) {
			_bgAndGo = Instantiate (Prefab2_2);
		} 
		else {
			_bgAndGo = Instantiate (Prefab2_3);
		}
		CreateOriginalNum ();

		_headGo = Instantiate (HeadPrefab);
		// Only x is chosen here. The prefab's y is kept, and MouseEnter later moves only x.
		_headGo.transform.localPosition = new Vector3 (-7.0f, _headGo.transform.localPosition.y, 0f);
		_headGo.SetActive (false);
	}

	/// <summary>
	/// Writes the target into the scene's "Num" text. When _reset is set it reuses _originalNum, so
	/// a redo shows the same number.
	/// </summary>
	void CreateOriginalNum ()
	{
		if (!_reset) {
			int oriNum = numArr [_currentTest];
			_originalNum = oriNum;
		}
		_bgAndGo.transform.Find ("Num").GetComponent<TextMesh> ().text = _originalNum.ToString ();
	}
	
	/// <summary>
	/// Touch input takes two steps. An "enter" on any element previews it like a hover and stores
	/// it. A "down" on the confirm button then submits the stored element through MouseDown.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		if (sender != p_iOSConfirmButton)
		{
			if(eventString == "enter")
			{
				// With no exit events on touch, every FDJ is put back to its resting scale first:
				// 0.25 for the two at level 0, 0.2 for five at level 1, 0.15 for ten otherwise.
				// These match MouseExit.
				_headGo.SetActive(false);
				if(_currentLevel == 0)
				{
					_bgAndGo.transform.Find("Parent/NumberRuler/LeftFDJ").localScale = new Vector3(0.25f, 0.25f, 0.25f);
					_bgAndGo.transform.Find("Parent/NumberRuler/RightFDJ").localScale = new Vector3(0.25f, 0.25f, 0.25f);
				}
				else if(_currentLevel == 1)
				{
					for(int i = 0;i < 5;i++)
					{
						_bgAndGo.transform.Find("Parent/NumberRuler/FDJ_" + i.ToString()).localScale = new Vector3(0.2f, 0.2f, 0.2f);
					}
				}
				else
				{
					for(int j = 0;j < 10;j++)
					{
						_bgAndGo.transform.Find("Parent/NumberRuler/FDJ_" + j.ToString()).localScale = new Vector3(0.15f, 0.15f, 0.15f);
					}
				}
				
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}
			if (eventString == "down")
			{
				// A direct press also replaces the stored element, so confirm submits whatever was
				// touched last.
				m_confirmedResult = sender;
			}
		}
		// The confirm button submits the stored element and hides itself again.
		if (sender == p_iOSConfirmButton && eventString == "down") 
		{
			MouseDown(m_confirmedResult);
			ChangeiOSConfirmButton(false); 
		}
	}

	
	/// <summary>
	/// Input passes these gates in order: any event is dropped during an animation, the base class
	/// handles it next, blocked state stops it, then the redo button, then status-bar children. The
	/// rest goes to the tablet or desktop handlers.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
	if (_duringAnimation)
		return;
		base.MouseActions(sender, eventString);
		if (p_blocked) 
			return;
		if (sender == p_redo && eventString == "down") 
		{
			RedoCurrentTest();
		}
		// Status-bar children stop here so they never reach MouseDown, whose non-FDJ branch treats
		// the sender's parent name as a ruler number.
		if (sender.transform.parent == p_statusBar.transform) 
			return;
	// On desktop any event other than "enter" or "down" counts as an exit.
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
		MouseExit(sender);
	}
	}

	/// <summary>
	/// A click on an FDJ hides every FDJ of the level and starts FDJAnimation with a two-second
	/// fall time. Any other element is judged and starts StartAnimation with a one-second fall
	/// time.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		if (_currentLevel == 0) 
		{
			if(sender.name == "LeftFDJ" || sender.name == "RightFDJ")
			{
				// Kept for Update, which passes it to Scale once FDJAnimation sets _scale.
				_fdjName = sender.name;
				_bgAndGo.transform.Find("Parent/NumberRuler/LeftFDJ").gameObject.SetActive(false);
				_bgAndGo.transform.Find("Parent/NumberRuler/RightFDJ").gameObject.SetActive(false);
				StartCoroutine(FDJAnimation(sender.name, 2f));
			}
			else
			{
				Judge(sender);
				StartCoroutine(StartAnimation(sender, 1f));
			}
		}
		else if(_currentLevel == 1) 
		{
			// Level 1 has five decade FDJs, FDJ_0 to FDJ_4. Level 2 has ten, FDJ_0 to FDJ_9.
			if(sender.name == "FDJ_0" || sender.name == "FDJ_1" || sender.name == "FDJ_2" || sender.name == "FDJ_3" || sender.name == "FDJ_4")
			{
				_fdjName = sender.name;
				for(int i = 0;i < 5;i++)
				{
					_bgAndGo.transform.Find("Parent/NumberRuler/FDJ_" + i.ToString()).gameObject.SetActive(false);
				}
				StartCoroutine(FDJAnimation(sender.name, 2f));
			}
			else
			{
				Judge(sender);
				StartCoroutine(StartAnimation(sender, 1f));
			}
		}
		else
		{
			if(sender.name == "FDJ_0" || sender.name == "FDJ_1" || sender.name == "FDJ_2" || sender.name == "FDJ_3" || sender.name == "FDJ_4" || sender.name == "FDJ_5" || sender.name == "FDJ_6" || sender.name == "FDJ_7" || sender.name == "FDJ_8" || sender.name == "FDJ_9")
			{
				_fdjName = sender.name;
				for(int i = 0;i < 10;i++)
				{
					_bgAndGo.transform.Find("Parent/NumberRuler/FDJ_" + i.ToString()).gameObject.SetActive(false);
				}
				StartCoroutine(FDJAnimation(sender.name, 2f));
			}
			else
			{
				Judge(sender);
				StartCoroutine(StartAnimation(sender, 1f));
			}
		}
	}

	/// <summary>
	/// Puts a hovered FDJ back to its resting scale. The level 1 and level 2 lists match the names
	/// used in MouseDown.
	/// </summary>
	void MouseExit(GameObject sender)
	{
		if (sender.name == "LeftFDJ" || sender.name == "RightFDJ") 
		{
			sender.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
		}
		if (_currentLevel == 1) 
		{
			if(sender.name == "FDJ_0" || sender.name == "FDJ_1" || sender.name == "FDJ_2" || sender.name == "FDJ_3" || sender.name == "FDJ_4")
			{
				sender.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
			}
		}
		if (_currentLevel == 2) 
		{
			if(sender.name == "FDJ_0" || sender.name == "FDJ_1" || sender.name == "FDJ_2" || sender.name == "FDJ_3" || sender.name == "FDJ_4" || sender.name == "FDJ_5" || sender.name == "FDJ_6" || sender.name == "FDJ_7" || sender.name == "FDJ_8" || sender.name == "FDJ_9")
			{
				sender.transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
			}
		}
	}

	/// <summary>
	/// Hovering an FDJ enlarges it, by 0.1 at level 0 and 0.05 otherwise, and hides the head.
	/// Hovering anything else shows the head above it.
	/// </summary>
	void MouseEnter(GameObject sender)
	{
		if (_currentLevel == 0) 
		{
			if (sender.name == "LeftFDJ" || sender.name == "RightFDJ") 
			{
				sender.transform.localScale = new Vector3 (0.35f, 0.35f, 0.35f);
				_headGo.SetActive (false);
			}
			else 
			{
				_headGo.SetActive (true);
				// Detaching for a moment makes localPosition equal the world position. The head
				// takes that x, and then the original parent is restored.
				Transform parent = sender.transform.parent;
				sender.transform.parent = null;
				_headGo.transform.localPosition = new Vector3 (sender.transform.localPosition.x, _headGo.transform.localPosition.y, 0f);
				sender.transform.parent = parent;
			}
		} 
		else if(_currentLevel == 1) 
		{
			if(sender.name == "FDJ_0" || sender.name == "FDJ_1" || sender.name == "FDJ_2" || sender.name == "FDJ_3" || sender.name == "FDJ_4")
			{
				sender.transform.localScale = new Vector3 (0.25f, 0.25f, 0.25f);
				_headGo.SetActive (false);
			}
			else 
			{
				_headGo.SetActive (true);
				Transform parent = sender.transform.parent;
				sender.transform.parent = null;
				_headGo.transform.localPosition = new Vector3 (sender.transform.localPosition.x, _headGo.transform.localPosition.y, 0f);
				sender.transform.parent = parent;
			}
		}
		else 
		{
			if(sender.name == "FDJ_0" || sender.name == "FDJ_1" || sender.name == "FDJ_2" || sender.name == "FDJ_3" || sender.name == "FDJ_4" || sender.name == "FDJ_5" || sender.name == "FDJ_6" || sender.name == "FDJ_7" || sender.name == "FDJ_8" || sender.name == "FDJ_9")
			{
				sender.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
				_headGo.SetActive (false);
			}
			else 
			{
				_headGo.SetActive (true);
				Transform parent = sender.transform.parent;
				sender.transform.parent = null;
				_headGo.transform.localPosition = new Vector3 (sender.transform.localPosition.x, _headGo.transform.localPosition.y, 0f);
				sender.transform.parent = parent;
			}
		}			
	}

	/// <summary>
	/// Correct only when the clicked element's parent is named exactly as the target's decimal
	/// text, so target 7 matches "7" but not "07".
	/// </summary>
	void Judge(GameObject go)
	{
		if (go.transform.parent.name == _originalNum.ToString ()) 
		{
			_currentTestIsCorrect = true;
		}
		else 
		{
			_currentTestIsCorrect = false;
		}
	}


	void CreateNumGo(GameObject go, GameObject gg)
	{
		_numGo = Instantiate (NumberPrefab1);
		string name = go.transform.parent.name;
		_numGo.transform.Find ("Num").GetComponent<TextMesh> ().text = name;
		_numGo.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (0f,0.60784316f,1f,1f);
		if (_currentLevel != 0) 
		{
			_numGo.transform.Find ("Num").GetComponent<TextMesh> ().characterSize = 0.05f;

			Transform parent = go.transform.parent;
			Transform num = parent.Find("Num");
			num.parent = null;
			Vector3 pos = num.localPosition;
			num.parent = parent;

			_numGo.transform.localPosition = new Vector3(pos.x,pos.y,0f);
		}
		else 
		{
			go.transform.parent = null;
			Vector3 pos = go.transform.localPosition;
			go.transform.parent = gg.transform.Find(name);
			_numGo.transform.localPosition = new Vector3 (pos.x, pos.y - 0.48f, 0f);
		}
	}

	/// <summary>
	/// Grows by 0.002 per frame, not per second. From the 0.05 the animations set, it takes about
	/// 24 frames to reach the 0.098 stop, which is checked on the first digit only.
	/// </summary>
	void ChangeNumSize()
	{
		if (_change1) 
		{
			_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().characterSize += 0.002f;
			if(_numberGo2 != null)
			{
				_numberGo2.transform.Find ("Num").GetComponent<TextMesh> ().characterSize += 0.002f;
			}
			if(_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().characterSize >= 0.098f)
			{
			_change1 = false;
			}
		}
	}

	/// <summary>
	/// Performs one zoom step per frame while _scale is set. Each step detaches anchor ticks so
	/// they keep their world place, scales the background and ruler up, shifts them so the growth
	/// lands on one side, re-seats the Bg strips above the ruler, stretches the zoomed decade's
	/// ticks, then reattaches the anchors. It stops once the scale before the step reaches the
	/// level's threshold.
	/// </summary>
	void Scale(string a)
	{
		if (_scale) 
		{
			// Input stays blocked for the whole zoom. The flag is cleared only in the threshold
			// branches.
			_duringAnimation = true;
			// Sizes from before this step. Half of the difference between the new and old bounds
			// is the shift that makes the extra width grow on one side only.
			Vector3 bgSize = _bgAndGo.transform.Find("Parent/Bg").GetComponent<Renderer>().bounds.size;
			Vector3 rulerSize = _bgAndGo.transform.Find("Parent/NumberRuler").GetComponent<Renderer>().bounds.size;
			GameObject bg = _bgAndGo.transform.Find("Parent/Bg").gameObject;
			GameObject numberRuler = _bgAndGo.transform.Find("Parent/NumberRuler").gameObject;
            // Level 0 has only two halves: LeftFDJ zooms 0–10 anchored on tick "0", and RightFDJ
            // zooms 10–20 anchored on tick "20".
            if (_currentLevel == 0) {
                Transform zeroOrTwenty;
                if (a == "LeftFDJ")
                {
                    zeroOrTwenty = numberRuler.transform.Find("0");
                }
                else
                {
                    zeroOrTwenty = numberRuler.transform.Find("20");
                }
                // The anchor tick is detached so scaling the ruler does not move it. It is
                // re-seated after the step.
                zeroOrTwenty.parent = null;

                float XScale = bg.transform.localScale.x;
                // Growth is 0.02 per frame. The ruler's y scale is held at 1 so only its length
                // changes.
                bg.transform.localScale = new Vector3(XScale + 0.01f * 2, XScale + 0.01f * 2, XScale + 0.01f * 2);
                numberRuler.transform.localScale = new Vector3(XScale + 0.01f * 2, 1f, XScale + 0.01f * 2);
                // Shifting by plus half the growth pushes the extra size rightwards (e.g. width 10
                // to 10.4 moves by +0.2). The else branch shifts by minus half to grow leftwards.
                if (a == "LeftFDJ")
                {
                    bg.transform.localPosition = new Vector3(bg.transform.localPosition.x + bg.transform.GetComponent<Renderer>().bounds.size.x / 2 - bgSize.x / 2, bg.transform.localPosition.y + bg.transform.GetComponent<Renderer>().bounds.size.y / 2 - bgSize.y / 2, 0f);
                    numberRuler.transform.localPosition = new Vector3(numberRuler.transform.localPosition.x + numberRuler.transform.GetComponent<Renderer>().bounds.size.x / 2 - rulerSize.x / 2, numberRuler.transform.localPosition.y + numberRuler.transform.GetComponent<Renderer>().bounds.size.y / 2 - rulerSize.y / 2, 0f);
                }
                else
                {
                    bg.transform.localPosition = new Vector3(bg.transform.localPosition.x - bg.transform.GetComponent<Renderer>().bounds.size.x / 2 + bgSize.x / 2, bg.transform.localPosition.y - bg.transform.GetComponent<Renderer>().bounds.size.y / 2 + bgSize.y / 2, 0f);
                    numberRuler.transform.localPosition = new Vector3(numberRuler.transform.localPosition.x - numberRuler.transform.GetComponent<Renderer>().bounds.size.x / 2 + rulerSize.x / 2, numberRuler.transform.localPosition.y - numberRuler.transform.GetComponent<Renderer>().bounds.size.y / 2 + rulerSize.y / 2, 0f);
                }

                // Strips Bg1–Bg10 sit 1.0 above the ruler and Bg11 sits 0.49 above it, each offset
                // by half its own height. They are unparented so the position is set in world
                // space, and the parent setter keeps that place when they are reattached.
                for (int i = 1; i < 12; i++)
                {
                    Transform bgChild = bg.transform.Find("Bg" + i.ToString());
                    bgChild.parent = null;
                    if (i < 11)
                    {
                        bgChild.transform.localPosition = new Vector3(bgChild.transform.localPosition.x, numberRuler.transform.localPosition.y + 1.0f + bgChild.GetComponent<Renderer>().bounds.size.y / 2, 0f);
                    }
                    else
                    {
                        bgChild.transform.localPosition = new Vector3(bgChild.transform.localPosition.x, numberRuler.transform.localPosition.y + 0.49f + bgChild.GetComponent<Renderer>().bounds.size.y / 2, 0f);
                    }
                    bgChild.parent = bg.transform;
                }

                // Ticks 1–9 (LeftFDJ) or 11–19 (RightFDJ) get wider and taller each frame, so the
                // zoomed half stays readable.
                for (int j = 1; j < 10; j++)
                {
                    Transform Enter;
                    if (a == "LeftFDJ")
                    {
                        Enter = numberRuler.transform.Find(j.ToString());
                    }
                    else
                    {
                        Enter = numberRuler.transform.Find((j + 10).ToString());
                    }
                    Enter.localScale = new Vector3(Enter.localScale.x + 0.009f, Enter.localScale.y + 0.018f, Enter.localScale.z + 0.009f);
                }
                // Tick "10" is counter-scaled in x by 0.01 per step and held at y = 1 while the
                // ruler grows.
                Vector3 ten = numberRuler.transform.Find("10").localScale;
                numberRuler.transform.Find("10").localScale = new Vector3(ten.x - 0.01f, 1f, ten.x - 0.01f);

                zeroOrTwenty.parent = numberRuler.transform;
                zeroOrTwenty.transform.localPosition = new Vector3(zeroOrTwenty.transform.localPosition.x, 0, 0f);

                // XScale is the scale before this step, so the step that starts at or above 2
                // still adds 0.02 before stopping.
                if (XScale >= 2f)
                {
                    _scale = false;
                    _duringAnimation = false;
                    _isScale = true;
                }
            } else if (_currentLevel == 1) {
                // "FDJ_k" gives k. The decade runs from tick k*10 to tick (k+1)*10, e.g. FDJ_3
                // anchors "30" and "40". Both are detached with their local positions saved.
                string[] nameArr = a.Split(new char[] { '_' });
                Transform ten = numberRuler.transform.Find((int.Parse(nameArr[1]) * 10).ToString());
                Vector3 tenPos = ten.transform.localPosition;
                ten.parent = null;

                Transform zero = numberRuler.transform.Find(((int.Parse(nameArr[1])+1) * 10).ToString());
                Vector3 zeroPos = zero.transform.localPosition;
                zero.parent = null;

                float XScale = bg.transform.localScale.x;
                // Level 1 grows 0.08 per frame and stops once the scale before the step reaches
                // 4.9.
                bg.transform.localScale = new Vector3(XScale + 0.08f, XScale + 0.08f, XScale + 0.08f);
                numberRuler.transform.localScale = new Vector3(XScale + 0.08f, 1f, XScale + 0.08f);
                // Besides half the growth, each step subtracts _distance / 10 and adds (k − 3) *
                // 0.15 / 50, e.g. −0.006 for FDJ_1 and +0.003 for FDJ_4. This slides the chosen
                // decade toward the view.
                bg.transform.localPosition = new Vector3(bg.transform.localPosition.x + bg.transform.GetComponent<Renderer>().bounds.size.x / 2 - bgSize.x / 2 - _distance / 10 + (-3 + int.Parse(nameArr[1])) * 0.15f / 50, bg.transform.localPosition.y + bg.transform.GetComponent<Renderer>().bounds.size.y / 2 - bgSize.y / 2, 0f);


                // For FDJ_4, the last decade at level 1, the ruler shift takes the opposite sign
                // and has no distance term.
                if (nameArr[1] != "4") 
                {
                    numberRuler.transform.localPosition = new Vector3(numberRuler.transform.localPosition.x + numberRuler.transform.GetComponent<Renderer>().bounds.size.x / 2 - rulerSize.x / 2 - _distance / 10 + (-3 + int.Parse(nameArr[1])) * 0.15f / 50, numberRuler.transform.localPosition.y - numberRuler.transform.GetComponent<Renderer>().bounds.size.y / 2 + rulerSize.y / 2, 0f);
                }
                else 
                {
                    numberRuler.transform.localPosition = new Vector3(numberRuler.transform.localPosition.x - numberRuler.transform.GetComponent<Renderer>().bounds.size.x / 2 + rulerSize.x / 2, numberRuler.transform.localPosition.y - numberRuler.transform.GetComponent<Renderer>().bounds.size.y / 2 + rulerSize.y / 2, 0f);
                }

                for (int i = 1; i < 12; i++)
                {
                    Transform bgChild = bg.transform.Find("Bg" + i.ToString());
                    bgChild.parent = null;
                    if (i < 11)
                    {
                        bgChild.transform.localPosition = new Vector3(bgChild.transform.localPosition.x, numberRuler.transform.localPosition.y + 1.0f + bgChild.GetComponent<Renderer>().bounds.size.y / 2, 0f);
                    }
                    else
                    {
                        bgChild.transform.localPosition = new Vector3(bgChild.transform.localPosition.x, numberRuler.transform.localPosition.y + 0.49f + bgChild.GetComponent<Renderer>().bounds.size.y / 2, 0f);
                    }
                    bgChild.parent = bg.transform;
                }

                // Ticks k*10+1 to k*10+9 are stretched, e.g. 21–29 for FDJ_2. Their "Enter"
                // children widen by 0.1 per step.
                for (int i = 1; i < 10; i++)
                {
                    Transform Enter = numberRuler.transform.Find((i + int.Parse(nameArr[1]) * 10).ToString());
                    Enter.localScale = new Vector3(Enter.localScale.x + 0.004f, Enter.localScale.y + 0.02f, Enter.localScale.z + 0.01f);
					Vector3 rulerEnterScale = Enter.transform.Find("Enter").localScale;
					Enter.transform.Find("Enter").localScale = new Vector3(rulerEnterScale.x + 0.1f, rulerEnterScale.y + 0.01f, rulerEnterScale.z);
                }

                // The two anchors go back to their saved local positions. For FDJ_4 the upper
                // anchor is nudged 0.001 in x.
                ten.parent = numberRuler.transform;
                ten.transform.localPosition = tenPos;
                zero.parent = numberRuler.transform;

                if (nameArr[1] != "4") {
                    zero.transform.localPosition = zeroPos;
                }
                else {
                    zero.transform.localPosition = new Vector3(zeroPos.x + 0.001f, zeroPos.y, zeroPos.z);
                }


                if (XScale >= 4.9) 
                {
                    _scale = false;
					_duringAnimation = false;
                    _isScale = true;
                }
            } else {
                // Level 2 decades come from FDJ_0 to FDJ_9. Each step first pins the "100" label's
                // local position.
                numberRuler.transform.Find("100/Num").localPosition = new Vector3(0f,-0.67f,0f);
                string[] ns = a.Split(new char[] { '_' });
                Transform t = numberRuler.transform.Find((int.Parse(ns[1]) * 10).ToString());
                Vector3 tenPos = t.transform.localPosition;
                t.parent = null;

                Transform zero = numberRuler.transform.Find(((int.Parse(ns[1])+1) * 10).ToString());
                Vector3 zeroPos = zero.transform.localPosition;
                zero.parent = null;

                float XScale = bg.transform.localScale.x;
                // Level 2 grows 0.18 per frame, subtracts _distance / 5 (plus 0.02 more on the
                // ruler), and stops once the scale before the step reaches 9.8.
                bg.transform.localScale = new Vector3(XScale + 0.18f, XScale + 0.18f, XScale + 0.18f);
                numberRuler.transform.localScale = new Vector3(XScale + 0.18f, 1f, XScale + 0.18f);
                bg.transform.localPosition = new Vector3(bg.transform.localPosition.x + bg.transform.GetComponent<Renderer>().bounds.size.x / 2 - bgSize.x / 2 - _distance / 5, bg.transform.localPosition.y + bg.transform.GetComponent<Renderer>().bounds.size.y / 2 - bgSize.y / 2, 0f);
                numberRuler.transform.localPosition = new Vector3(numberRuler.transform.localPosition.x + numberRuler.transform.GetComponent<Renderer>().bounds.size.x / 2 - rulerSize.x / 2 - _distance / 5 - 0.02f, numberRuler.transform.localPosition.y - numberRuler.transform.GetComponent<Renderer>().bounds.size.y / 2 + rulerSize.y / 2, 0f);
                // This level has 20 strips: Bg1–Bg19 sit 0.6 above the ruler and Bg20 sits 0.49
                // above it.
                for (int i = 1; i < 21; i++)
                {
                    Transform bgChild = bg.transform.Find("Bg" + i.ToString());
                    bgChild.parent = null;
                    if (i < 20)
                    {
                        bgChild.transform.localPosition = new Vector3(bgChild.transform.localPosition.x, numberRuler.transform.localPosition.y + 0.6f + bgChild.GetComponent<Renderer>().bounds.size.y / 2, 0f);
                    }
                    else
                    {
                        bgChild.transform.localPosition = new Vector3(bgChild.transform.localPosition.x, numberRuler.transform.localPosition.y + 0.49f + bgChild.GetComponent<Renderer>().bounds.size.y / 2, 0f);
                    }
                    bgChild.parent = bg.transform;
                }

                for (int i = 1; i < 10; i++)
                {
                    Transform Enter = numberRuler.transform.Find((i + int.Parse(ns[1]) * 10).ToString());
                    Enter.localScale = new Vector3(Enter.localScale.x + 0.002f, Enter.localScale.y + 0.02f, Enter.localScale.z + 0.01f);
					Vector3 rulerEnterScale = Enter.transform.Find("Enter").localScale;
					Enter.transform.Find("Enter").localScale = new Vector3(rulerEnterScale.x + 0.14f, rulerEnterScale.y + 0.01f, rulerEnterScale.z);
                }

                t.parent = numberRuler.transform;
                t.transform.localPosition = tenPos;
				zero.parent = numberRuler.transform;
				zero.transform.localPosition = zeroPos;

                if (XScale >= 9.8) 
                {
                    _scale = false;
					_duringAnimation = false;
                    _isScale = true;
                }

            }
		}
	} 

	/// <summary>
	/// Creates two digits for the clicked decade's first number at its tick and waits 0.5 s. It
	/// then flies them to the top slots at x −0.275 and x 0.28 (y 3) while ChangeNumSize grows
	/// them, and compares the tens digit with the target's tens digit. A match fades the units
	/// digit, parks the tens digit at y 4.39 and starts the zoom. A mismatch marks the round wrong,
	/// drops the digit toward the raised player, lifts the scene by 2 and calls Finish.
	/// </summary>
	IEnumerator FDJAnimation(string name, float time)
	{
		_duringAnimation = true;
		_numberGo1 = Instantiate (NumberPrefab1);
		_numberGo2 = Instantiate (NumberPrefab1);
		if(_currentLevel == 0)
		{
			// LeftFDJ shows "0" and "0" at the prefab's positions. RightFDJ shows "1" and "0" at
			// tick "10", 0.14 either side.
			if (name == "LeftFDJ") 
			{
				_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().text = "0";
				_numberGo2.transform.Find ("Num").GetComponent<TextMesh> ().text = "0";
			}
			else 
			{
				_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().text = "1";
				_numberGo2.transform.Find ("Num").GetComponent<TextMesh> ().text = "0";
				GameObject oriNum = _bgAndGo.transform.Find ("Parent/NumberRuler/10").gameObject;
				Transform parent = oriNum.transform.parent;
				oriNum.transform.parent = null;
				_numberGo1.transform.localPosition = new Vector3 (oriNum.transform.localPosition.x - 0.14f, _numberGo1.transform.localPosition.y - 0.04f, 0f);
				// The units digit takes the tens digit's already-lowered y, so both end on one
				// line.
				_numberGo2.transform.localPosition = new Vector3 (oriNum.transform.localPosition.x + 0.14f, _numberGo1.transform.localPosition.y, 0f);
				oriNum.transform.parent = parent;
			}


			_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().characterSize = 0.05f;
			_numberGo2.transform.Find ("Num").GetComponent<TextMesh> ().characterSize = 0.05f;
			_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (0f,0.60784316f,1f,1f);
			_numberGo2.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (0f,0.60784316f,1f,1f);
		
			yield return new WaitForSeconds (0.5f);
		
			// Targets under 10 are shown as two digits, e.g. 7 as "07". This lines up with the
			// tens comparison, where 7 / 10 is 0.
			if (_originalNum < 10) 
			{
				_bgAndGo.transform.Find ("Num").GetComponent<TextMesh> ().text = "0" + _originalNum.ToString ();
			}

			_numberGo1.GetComponent<SpriteRenderer>().enabled = false;
			_numberGo2.GetComponent<SpriteRenderer>().enabled = false;

			_change1 = true;
		
			iTween.MoveTo (_numberGo1, iTween.Hash ("x", -0.275f, "y", 3, "time", 0.5f));
			iTween.MoveTo (_numberGo2, iTween.Hash ("x", 0.28f, "y", 3, "time", 0.5f));
		
			yield return new WaitForSeconds (0.5f);
		
			// Example: for target 14, RightFDJ's "1" equals (14 / 10) and the zoom begins, while
			// LeftFDJ's "0" does not and the round fails.
			if (_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().text == (_originalNum / 10).ToString ()) 
			{
				_numberGo2.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (0f,0.60784316f,1f,0.3f);

				iTween.MoveTo (_numberGo1, iTween.Hash ("y", 4.39f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);

				// The target text becomes two spaces plus the units digit, e.g. 14 gives "  4".
				_bgAndGo.transform.Find ("Num").GetComponent<TextMesh> ().text = "  " + _originalNum % 10;
				_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (0f, 0.78431374f, 0.19607843f, 1f);
				Destroy (_numberGo2);
				_numberGo1.transform.parent = _bgAndGo.transform;
				// Input is released here, but the next Update runs Scale, which sets
				// _duringAnimation again until the zoom ends.
				_duringAnimation = false;
				_scale = true;

			}
			else 
			{
				GameObject parentL = _bgAndGo.transform.Find ("Parent").gameObject;
				_currentTestIsCorrect = false;
				
				iTween.MoveTo (_numberGo1, iTween.Hash ("y", _numberGo2.transform.localPosition.y + 0.7f, "time", 0.3f));
				yield return new WaitForSeconds (0.3f);

				Destroy (_numberGo2);

				// The player is raised first because the falling digit aims 0.5 below the player's
				// new y.
				p_player.transform.localPosition = new Vector3 (-8.85f, -4.5f, 0f);

				_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (1f,0.39215687f,0.39215687f,1f);
				iTween.MoveTo (_numberGo1, iTween.Hash ("y", p_player.transform.localPosition.y - 0.5f, "time", time));
				iTween.MoveTo (parentL, iTween.Hash ("y", parentL.transform.localPosition.y + 2f, "time", time));
				yield return new WaitForSeconds (time);
				_numberGo1.transform.parent = _bgAndGo.transform;
				Finish ();
			}
		}
		else
		{
			// At levels 1 and up, "FDJ_k" gives the decade start k*10, e.g. FDJ_3 gives "30" with
			// digits "3" and "0". FDJ_0 keeps the prefab positions like LeftFDJ.
			string[] nameArr = name.Split(new char[] { '_' });
			string name1 = (int.Parse(nameArr[1]) * 10).ToString();
			if (name1 == "0")
			{
				_numberGo1.transform.Find("Num").GetComponent<TextMesh>().text = "0";
				_numberGo2.transform.Find("Num").GetComponent<TextMesh>().text = "0";
			}
			else
			{
				_numberGo1.transform.Find("Num").GetComponent<TextMesh>().text = int.Parse (nameArr[1]).ToString();
				_numberGo2.transform.Find("Num").GetComponent<TextMesh>().text = "0";
				GameObject oriNum = _bgAndGo.transform.Find("Parent/NumberRuler/" + name1).gameObject;
				Transform parent = oriNum.transform.parent;
				oriNum.transform.parent = null;
				_numberGo1.transform.localPosition = new Vector3(oriNum.transform.localPosition.x - 0.14f, _numberGo1.transform.localPosition.y - 0.04f, 0f);
				_numberGo2.transform.localPosition = new Vector3(oriNum.transform.localPosition.x + 0.14f, _numberGo1.transform.localPosition.y, 0f);
				oriNum.transform.parent = parent;
			}


			_numberGo1.transform.Find("Num").GetComponent<TextMesh>().characterSize = 0.05f;
			_numberGo2.transform.Find("Num").GetComponent<TextMesh>().characterSize = 0.05f;
			_numberGo1.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0f, 0.60784316f, 1f, 1f);
			_numberGo2.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0f, 0.60784316f, 1f, 1f);

			yield return new WaitForSeconds(0.5f);

			if (_originalNum < 10)
			{
				_bgAndGo.transform.Find("Num").GetComponent<TextMesh>().text = "0" + _originalNum.ToString();
			}

			_numberGo1.GetComponent<SpriteRenderer>().enabled = false;
			_numberGo2.GetComponent<SpriteRenderer>().enabled = false;

			_change1 = true;

			iTween.MoveTo(_numberGo1, iTween.Hash("x", -0.275f, "y", 3, "time", 0.5f));
			iTween.MoveTo(_numberGo2, iTween.Hash("x", 0.28f, "y", 3, "time", 0.5f));

			yield return new WaitForSeconds(0.5f);

			if (_numberGo1.transform.Find("Num").GetComponent<TextMesh>().text == (_originalNum / 10).ToString())
			{
				_numberGo2.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0f, 0.60784316f, 1f, 0.3f);

				iTween.MoveTo(_numberGo1, iTween.Hash("y", 4.39f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);

				_bgAndGo.transform.Find("Num").GetComponent<TextMesh>().text = "  " + _originalNum % 10;
				_numberGo1.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0f, 0.78431374f, 0.19607843f, 1f);
				Destroy(_numberGo2);
				_numberGo1.transform.parent = _bgAndGo.transform;
				_duringAnimation = false;
				// GetDistance must run before _scale is set, so the first Scale step already has
				// this decade's offset.
				GetDistance(name);
				_scale = true;
			}
			else
			{
				GameObject parentL = _bgAndGo.transform.Find("Parent").gameObject;
				_currentTestIsCorrect = false;
				iTween.MoveTo(_numberGo1, iTween.Hash("y", _numberGo2.transform.localPosition.y + 0.7f, "time", 0.3f));
				yield return new WaitForSeconds(0.3f);

				Destroy(_numberGo2);

				p_player.transform.localPosition = new Vector3(-8.85f, -4.5f, 0f);

				_numberGo1.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(1f, 0.39215687f, 0.39215687f, 1f);
				iTween.MoveTo(_numberGo1, iTween.Hash("y", p_player.transform.localPosition.y - 0.5f, "time", time));
				iTween.MoveTo(parentL, iTween.Hash("y", parentL.transform.localPosition.y + 2f, "time", time));
				yield return new WaitForSeconds(time);
				_numberGo1.transform.parent = _bgAndGo.transform;
				Finish();
			}
		}
	}

	/// <summary>
	/// Turns "FDJ_k" into the tick name "k0", or "0" when k is 0, and stores that tick's x minus
	/// tick "0"'s x. For example, FDJ_3 uses tick "30" and FDJ_0 gives 0.
	/// </summary>
	void GetDistance(string a)
	{
		string[] nameArr = a.Split(new char[] { '_' });
		string b;
		if (nameArr [1] == "0") 
		{
			b = "0";
		} 
		else 
		{
			b = nameArr [1] + "0";
		}
		float xx = _bgAndGo.transform.Find ("Parent/NumberRuler/" + b).localPosition.x;
		float yy = _bgAndGo.transform.Find ("Parent/NumberRuler/0").localPosition.x;
		_distance = xx - yy;

	}

	/// <summary>
	/// Animates a clicked tick whose value is its parent's name. Ticks other than "100" get two
	/// digits: a value under 10 uses the same digit twice and then shows "0" as its tens, and 37
	/// splits into "3" and "7". The digits fly to the top slots and are then resolved as correct,
	/// tens-only or wrong. Tick "100" always takes the wrong path, because targets never exceed 99.
	/// </summary>
	IEnumerator StartAnimation(GameObject obj, float time)
	{
		_duringAnimation = true;
		GameObject parentL = _bgAndGo.transform.Find ("Parent").gameObject;
		_headGo.transform.parent = parentL.transform;
		GameObject objParentParent = null;
		objParentParent = parentL.transform.Find ("NumberRuler").gameObject;
		if (obj.transform.parent.name != "100") 
		{
			_numberGo1 = Instantiate (NumberPrefab1);
			_numberGo2 = Instantiate (NumberPrefab1);

			// int.Parse requires every tick parent to be named by an integer. This is the same
			// naming that Judge relies on.
			if(int.Parse(obj.transform.parent.name) < 10)
			{
				_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().text = obj.transform.parent.name;
				_numberGo2.transform.Find ("Num").GetComponent<TextMesh> ().text = obj.transform.parent.name;
			}
			else
			{
				_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().text = (int.Parse(obj.transform.parent.name) / 10).ToString();
				_numberGo2.transform.Find ("Num").GetComponent<TextMesh> ().text = (int.Parse(obj.transform.parent.name) % 10).ToString();
			}

			GameObject oriNum = obj.transform.parent.gameObject;
			Transform parent = oriNum.transform.parent;
			oriNum.transform.parent = null;
			if (int.Parse(obj.transform.parent.name) >= 10) 
			{
				_numberGo1.transform.localPosition = new Vector3 (oriNum.transform.localPosition.x - 0.14f, _numberGo1.transform.localPosition.y - 0.04f, 0f);
				_numberGo2.transform.localPosition = new Vector3 (oriNum.transform.localPosition.x + 0.14f, _numberGo1.transform.localPosition.y, 0f);
			}
			else
			{
				// A single-digit value puts both digits on the tick's x, one over the other.
				_numberGo1.transform.localPosition = new Vector3 (oriNum.transform.localPosition.x, _numberGo1.transform.localPosition.y, 0f);
				_numberGo2.transform.localPosition = _numberGo1.transform.localPosition;
			}
			_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().characterSize = 0.05f;
			_numberGo2.transform.Find ("Num").GetComponent<TextMesh> ().characterSize = 0.05f;
			_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (0f,0.60784316f,1f,1f);
			_numberGo2.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (0f,0.60784316f,1f,1f);
			oriNum.transform.parent = parent;
			

			// Turns off the colliders of "0/Enter" through "20/Enter" so those ticks cannot be
			// clicked during the animation.
			for(int i = 0; i < 21; i++){
					objParentParent.transform.Find(i.ToString() + "/Enter").GetComponent<BoxCollider2D>().enabled = false;
				}

					yield return new WaitForSeconds (0.5f);

					// Padding happens only before a zoom. After a zoom, FDJAnimation has already
					// replaced the text with the units digit.
					if (_originalNum < 10 && !_isScale) 
					{
					_bgAndGo.transform.Find ("Num").GetComponent<TextMesh> ().text = "0" + _originalNum.ToString ();
					}

					_numberGo1.GetComponent<SpriteRenderer>().enabled = false;
					_numberGo2.GetComponent<SpriteRenderer>().enabled = false;

					_change1 = true;
				
					iTween.MoveTo (_numberGo1, iTween.Hash ("x", -0.275f, "y", 3, "time", 0.5f));
					iTween.MoveTo (_numberGo2, iTween.Hash ("x", 0.28f, "y", 3, "time", 0.5f));
				
					yield return new WaitForSeconds (0.1f);

					// After a zoom, a tick in the target's decade shows its tens digit in the
					// success colour straight away.
					if (_isScale && (int.Parse(obj.transform.parent.name) / 10 == _originalNum / 10)) {
						_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (0f, 0.78431374f, 0.19607843f, 1f);
					}
					if(int.Parse(obj.transform.parent.name) < 10)
					{
						// For values under 10 the tens slot reads "0", so target 5 against tick 8
						// compares "0" to "0" and "8" to "5".
						_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().text = "0";
					}

					yield return new WaitForSeconds (0.5f);
				
					if (_currentTestIsCorrect) {
						iTween.MoveTo (_numberGo1, iTween.Hash ("y", 4.39f, "easeType", "linear", "time", 0.5f));
						iTween.MoveTo (_numberGo2, iTween.Hash ("y", 4.39f, "easeType", "linear", "time", 0.5f));

						// Both digits are reparented under _bgAndGo before the rise finishes, so
						// they move and are destroyed with the scene.
						_numberGo1.transform.parent = _bgAndGo.transform;
						_numberGo2.transform.parent = _bgAndGo.transform;

						yield return new WaitForSeconds (0.3f);

						_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (0f,0.78431374f,0.19607843f,1f);
						_numberGo2.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (0f,0.78431374f,0.19607843f,1f);

						yield return new WaitForSeconds (0.2f);

						// Clears the target text once both digits have landed on it.
						_bgAndGo.transform.Find ("Num").GetComponent<TextMesh> ().text = null;
						p_player.transform.localPosition = new Vector3 (-8.85f, -4.2f, 0f);

						iTween.MoveTo (parentL, iTween.Hash ("y", parentL.transform.localPosition.y + 2f, "time", time));
						yield return new WaitForSeconds (time);
					// The player walks to x 7 over 4 s, but Finish is called after 3 s, before the
					// walk ends.
					p_playerAnimator.SetInteger ("walkstatus", 1);
				iTween.MoveTo (p_player, iTween.Hash("x", 7, "easeType", "linear", "time", 4f));
				yield return new WaitForSeconds(3f);
						Finish ();
					} 
					else 
					{
					string str1 = _numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().text;
						string str2 = _numberGo2.transform.Find ("Num").GetComponent<TextMesh> ().text;
						string str3 = (_originalNum / 10).ToString ();
						string str4 = (_originalNum % 10).ToString ();
					
						// Tens right but units wrong, e.g. target 34 and tick 37: the tens digit
						// rises into place and only the units digit drops. Tick 47 instead takes
						// the else branch, where both drop.
						if (str3 == str1 && str4 != str2) 
						{
							iTween.MoveTo(_numberGo1, iTween.Hash("y", 4.39f, "easeType", "linear", "time", 0.5f));
							iTween.MoveTo(_numberGo2, iTween.Hash("y", _numberGo2.transform.localPosition.y + 0.7f, "time", 0.5f));
							yield return new WaitForSeconds(0.5f);

							// Same units-only text as in FDJAnimation, so the correct tens digit
							// sits above the remaining units.
							_bgAndGo.transform.Find ("Num").GetComponent<TextMesh> ().text = "  " + _originalNum % 10;

							p_player.transform.localPosition = new Vector3(-8.85f, -4.2f, 0f);
							_numberGo1.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0f, 0.78431374f, 0.19607843f, 1f);
							_numberGo2.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(1f, 0.39215687f, 0.39215687f, 1f);
							yield return new WaitForSeconds(0.5f);

							iTween.MoveTo(_numberGo2, iTween.Hash("y", p_player.transform.localPosition.y - 0.5f, "time", time));
							iTween.MoveTo(parentL, iTween.Hash("y", parentL.transform.localPosition.y + 2f, "time", time));
						}
						else 
						{
							iTween.MoveTo(_numberGo1, iTween.Hash("y", _numberGo2.transform.localPosition.y + 0.7f, "time", 0.3f));
							iTween.MoveTo(_numberGo2, iTween.Hash("y", _numberGo2.transform.localPosition.y + 0.7f, "time", 0.3f));
							yield return new WaitForSeconds(0.3f);

							p_player.transform.localPosition = new Vector3(-8.85f, -4.2f, 0f);
							_numberGo1.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(1f, 0.39215687f, 0.39215687f, 1f);
							_numberGo2.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(1f, 0.39215687f, 0.39215687f, 1f);
							yield return new WaitForSeconds(0.5f);

							iTween.MoveTo(_numberGo1, iTween.Hash("y", p_player.transform.localPosition.y - 0.5f, "time", time));
							iTween.MoveTo(_numberGo2, iTween.Hash("y", p_player.transform.localPosition.y - 0.5f, "time", time));
							iTween.MoveTo(parentL, iTween.Hash("y", parentL.transform.localPosition.y + 2f, "time", time));
						}
						yield return new WaitForSeconds (time);
						_numberGo1.transform.parent = _bgAndGo.transform;
						_numberGo2.transform.parent = _bgAndGo.transform;

						Finish ();
					}
		}
		else 
		{
			// Tick "100" gets a single digit that never reaches the target and always falls to the
			// player.
			_numberGo1 = Instantiate (NumberPrefab1);

			_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().text = obj.transform.parent.name;
			GameObject oriNum = obj.transform.parent.gameObject;
			Transform parent = oriNum.transform.parent;
			oriNum.transform.parent = null;
			_numberGo1.transform.localPosition = new Vector3 (oriNum.transform.localPosition.x, _numberGo1.transform.localPosition.y, 0f);
			_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().characterSize = 0.05f;
			_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (0f,0.60784316f,1f,1f);
			_numberGo1.GetComponent<SpriteRenderer>().enabled = false;
			oriNum.transform.parent = parent;

			_change1 = true;

			iTween.MoveTo(_numberGo1, iTween.Hash("x", 0, "y", 3, "time", 0.5f));

			yield return new WaitForSeconds (0.5f);

			iTween.MoveTo (_numberGo1, iTween.Hash ("y", _numberGo1.transform.localPosition.y + 0.7f, "time", 0.3f));
			
			yield return new WaitForSeconds (0.3f);
			
			p_player.transform.localPosition = new Vector3 (-8.85f, -4.2f, 0f);
			_numberGo1.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (1f,0.39215687f,0.39215687f,1f);

			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo(_numberGo1, iTween.Hash("y", p_player.transform.localPosition.y - 0.5f, "time", time));
			iTween.MoveTo (parentL, iTween.Hash ("y", parentL.transform.localPosition.y + 2f, "time", time));
			yield return new WaitForSeconds (time);
			_numberGo1.transform.parent = _bgAndGo.transform;
			Finish ();
		}
	}

	/// <summary>
	/// A correct round advances _currentTest and reports progress, e.g. 4/7 ≈ 0.57. A wrong round
	/// leaves the index alone, so the next build shows the same target.
	/// </summary>
	void Finish()
	{
		if (_currentTestIsCorrect) 
		{
			_currentTest+=1;
			float progress = (float)_currentTest / (float)_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		} 
		else 
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished();

	}
	
	/// <summary>
	/// Forwards to the base implementation. Finish calls it on every wrong round.
	/// </summary>
	void UpdatePlayerOnFailure()
	{	
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Destroys the per-round objects, including digits parented under _bgAndGo, and rebuilds the
	/// scene for the current _currentTest.
	/// </summary>
	protected override void NewTest()
	{
		Destroy (_bgAndGo);
		Destroy (_headGo);
		Destroy (_numGo);
		BuildSectionUI ();
	}

	/// <summary>
	/// Ignored while an animation runs. _reset is true only around NewTest, so CreateOriginalNum
	/// keeps the same target rather than reading numArr again.
	/// </summary>
	void RedoCurrentTest()
	{
		if (_duringAnimation)
			return;
		_reset = true;
		_currentTestIsCorrect = false;
		NewTest();
		_reset = false;
	}
	
	void ResetGame()
	{
	}
	void InitBarrier()
	{
	}


}
