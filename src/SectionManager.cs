/*
 * Serves as the base for one game section: it builds the shared scene objects and status bar from
 * ResourceManager prefabs, routes clicks to the status bar, the info and return dialogs and a gold
 * shop, and tracks progress, lives and the player's walk between beacons. Subclasses supply the
 * four abstract steps and call BuildCommonUI, which fills the p_ fields that every handler and
 * status update later reads. p_blocked and p_paused are shared input flags: ShowInterface and the
 * gold button set them, and OnHideInterfaceComplete clears them. The shop opens after GetGoldData,
 * once InitGoldMenu sees getGoldData leave -1, and each exchange is followed by JudgeGold polling
 * changeGoldData. A test ends when the player reaches a side beacon, and then OnTestFinished
 * starts a new test or finishes the section, depending on the last status update.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Manager supplies the MouseActions hook overridden below; concrete sections fill in the abstract
/// steps and the test-specific logic.
/// </summary>
public abstract class SectionManager : Manager {
	#region Common Game Components

	// Common game objects, all modules should have these gameobjects assigned at start.

	// AssetBundle containing extra game objects for current section.
	protected AssetBundle p_assetBundle = null;

	// A very nice sound when the player completes a test.
	protected AudioSource p_passSound = null;

	// A harsh sound when the player fails a test.
	protected AudioSource p_failSound = null;

	// The player models
	protected GameObject p_player = null;
	/// <summary>
	/// Replaced together with p_player by PlayerReset after every finished test, so any reference
	/// to either one held elsewhere goes stale at that point.
	/// </summary>
	protected Animator p_playerAnimator = null;

	// The beacons the player should walk to
	protected GameObject p_beaconLeft = null;
	/// <summary>
	/// Hidden by PlayerReset and shown by UpdatePlayerOnFailure; reaching it makes the player pause
	/// and walk back instead of ending the test.
	/// </summary>
	protected GameObject p_beaconMiddle = null;
	/// <summary>
	/// The side beacons are placed half a view width plus 3.8 units from the centre; reaching
	/// either one ends the test.
	/// </summary>
	protected GameObject p_beaconRight = null;

	#endregion

	#region Common UI components

	// UI components that are independent to each section.
	// The parent object for every "status bar" UI component
	protected GameObject p_statusBar = null;

	// The "return to main menu" button
	protected GameObject p_returnToLevels = null;

	// The "show introduction for current test" button,
	protected GameObject p_info = null;

	// The "retry" button
	protected GameObject p_redo = null;

	// Two life symbols that gets crossed out on failure
	protected GameObject p_life1 = null;
	/// <summary>
	/// p_life1 is crossed out on the first failure and this one on the second.
	/// </summary>
	protected GameObject p_life2 = null;

	// Total progress bar
	protected GameObject p_progressBar = null;
	/// <summary>
	/// Slides along x from -0.5 at 0 % to 2.5 at 100 %, carrying the digit with it.
	/// </summary>
	protected GameObject p_progressPoint = null;
	/// <summary>
	/// Child of the progress point, so it moves with it; shows the rounded percent and starts at
	/// "0".
	/// </summary>
	protected GameObject p_progressDigit = null;

	// Section indicator for showing current progress
	protected GameObject p_levelIndicators = null;

	// iOS Mouse Button

	protected GameObject p_iOSConfirmButton = null;

	// Gold Menu

	protected GameObject p_gold = null;

	/// <summary>
	/// The gold panel that holds the shop and backpack menus; it is always built from the blue
	/// prefab and stays inactive until the gold button is pressed.
	/// </summary>
	protected GameObject p_goldInteface = null;

	/// <summary>
	/// The backpack and shop buttons act as a toggle: only the one for the menu not currently shown
	/// is active.
	/// </summary>
	protected GameObject p_backpackbutton = null;

	protected GameObject p_shopbutton = null;

	protected GameObject p_backpackmenu = null;

	protected GameObject p_shopmenu = null;

	protected GameObject p_return = null;

	/// <summary>
	/// Exchange buttons only react while OnMouseAction is attached, and JudgeGoldText adds or
	/// removes it according to the balances.
	/// </summary>
	protected GameObject p_changered = null;

	protected GameObject p_changeblue = null;

	protected GameObject p_changediamond = null;

	/// <summary>
	/// The shop and backpack text fields show the same four counts and are all written together by
	/// UpdateTextData.
	/// </summary>
	protected GameObject p_shopgoldtext = null;

	protected GameObject p_shopredtext = null;

	protected GameObject p_shopbluetext = null;

	protected GameObject p_shopdiamondtext = null;

	protected GameObject p_backpackgoldtext = null;

	protected GameObject p_backpackredtext = null;

	protected GameObject p_backpackbluetext = null;

	protected GameObject p_backpackdiamondtext = null;

	/// <summary>
	/// Gender-specific badge root; it has one child per grade, each holding four pieces revealed by
	/// progress.
	/// </summary>
	protected GameObject p_backpackbadge = null;

	/// <summary>
	/// Exchange code passed to ExchangeGold and picked by the button pressed; it holds its last
	/// value between presses.
	/// </summary>
	string p_changestring = "";

	// Extra stuffs

	// The interface showing confirmation after "return to main menu" button has been pressed
	protected GameObject p_returnInterface = null;

	// The interface showing introduction on current test after "show info" button has been pressed
	protected GameObject p_infoInterface = null;

	// The confirm button in the "return to main menu" interface
	protected GameObject p_confirmBack = null;

	// The cancel button in the "return to main menu" interface
	protected GameObject p_cancleBack = null;
	
	// The close button in the "show current test introduction" interface
	protected GameObject p_closeInfo = null;

	// The next button(for multi-page information)
	protected GameObject p_nextInfo = null;

	// A partially transparent object that blocks further interactions while other interfaces are visible
	protected GameObject p_mask = null;

	// Text object for showing current test in the "show current test introduction" interface
	protected GameObject p_infoText = null;

	// The default material this section uses
	protected Material p_defaultMaterial = null;
	#endregion

	#region Game Settings
	// If the game is blocked by interface.
	protected bool p_blocked = false;

	// If the game is paused by interface.
	protected bool p_paused = false;
	#endregion

	#region Game Variables
	// Camera windows size parameters
	protected float p_cameraWindowsSizeWidth = 0f;

	/// <summary>
	/// Both sizes are world units set by CalcCameraWindowsSize; the width places the side beacons.
	/// </summary>
	protected float p_cameraWindowsSizeHeight = 0f;

	// The top edge of the status bar, in world units: the status bar sits at the top of the view.
	protected float p_statusBarTop = 0f;
	#endregion

	#region Abstract Common Actions

	// Initialize game variables, e.g.: How many test cases will the section prepare
	protected abstract void InitGameVariables ();
		
	// Loading the game's AssetBundle.
	protected abstract void LoadAssetBundle ();

	// Build the section's UI interface.
	protected abstract void BuildSectionUI ();

	// Start a new test.
	protected abstract void NewTest ();

	#endregion

	#region Common Action

	/// <summary>
	/// Creates every shared object and assigns all UI fields, so it must run before any handler or
	/// status update. Each child lookup ends in .gameObject, so a prefab missing a named child
	/// throws a NullReferenceException here.
	/// </summary>
	protected void BuildCommonUI () {
		// Calculate camera size, which is needed in setting positions for later created UI elements
		CalcCameraWindowsSize ();

		// Create common game objects using prefabs from ResourceManager
		// Create sound effects
		GameObject passSoundGameObject = Instantiate (ResourceManager.Instance.passSoundPrefab);
		passSoundGameObject.name = "PassSound";
		// Only the AudioSource is kept; the object stays in the scene.
		p_passSound = passSoundGameObject.GetComponent <AudioSource>();
		GameObject failSoundGameObject = Instantiate (ResourceManager.Instance.failSoundPrefab);
		failSoundGameObject.name = "FailSound";
		p_failSound = failSoundGameObject.GetComponent <AudioSource>();

		// Create beacons
		GameObject beacons = Instantiate (ResourceManager.Instance.beaconsPrefab);
		beacons.name = "Beacons";
		p_beaconLeft = beacons.transform.Find ("BeaconLeft").gameObject;
		p_beaconMiddle = beacons.transform.Find ("BeaconMiddle").gameObject;
		p_beaconRight = beacons.transform.Find ("BeaconRight").gameObject;
		// For a view 10 units wide the left beacon goes to x = -8.8 and the right one to 8.8, 3.8
		// units past each edge; the middle beacon keeps its prefab position.
		p_beaconLeft.transform.position = new Vector3 (-p_cameraWindowsSizeWidth * 0.5f - 3.8f, 0f, 0f);
		p_beaconRight.transform.position = new Vector3 (p_cameraWindowsSizeWidth * 0.5f + 3.8f, 0f, 0f);

		// Create player 
		if (ResourceManager.Instance.p_isMale) {
			// p_isMale picks the blue prefab set. The same choice is repeated for the dialogs, the
			// badge and PlayerReset.
			p_player = Instantiate (ResourceManager.Instance.bluePlayerPrefab);
		} else {
			p_player = Instantiate (ResourceManager.Instance.pinkPlayerPrefab);
		}
		p_player.name = "Player";
		p_playerAnimator = p_player.GetComponent<Animator> ();

		// Create a nice little status bar
		GameObject statusBar = Instantiate (ResourceManager.Instance.statusBarPrefab);
		statusBar.name = "StatusBar";
		p_statusBar = statusBar;
		p_returnToLevels = statusBar.transform.Find ("ReturnToLevels").gameObject;
		p_redo = statusBar.transform.Find ("Redo").gameObject;
		p_info = statusBar.transform.Find ("Info").gameObject;
		p_life1 = statusBar.transform.Find ("Life1").gameObject;
		p_life2 = statusBar.transform.Find ("Life2").gameObject;
		p_gold= statusBar.transform.Find ("Gold").gameObject;
		p_progressBar = statusBar.transform.Find ("ProgressBar").gameObject;
		p_progressPoint = p_progressBar.transform.Find ("ProgressPoint").gameObject;
		p_progressDigit = p_progressPoint.transform.Find ("ProgressDigit").gameObject;
		// The digit reads 0 until the first UpdateStatusBarOnSuccess.
		p_progressDigit.GetComponent<TextMesh> ().text = "0";
		p_levelIndicators = statusBar.transform.Find ("LevelIndicator").gameObject;

		if (ResourceManager.Instance.p_isMale) {
			// Dialogs keep their prefab positions until ShowInterface slides them to (0, 0, -1).
			p_iOSConfirmButton = Instantiate (ResourceManager.Instance.blueiOSConfirmButtonPrefab);
			p_infoInterface = Instantiate (ResourceManager.Instance.blueinfoInterfacePrefab);
			p_returnInterface = Instantiate (ResourceManager.Instance.bluereturnInterfacePrefab);
		} else {
			p_iOSConfirmButton = Instantiate (ResourceManager.Instance.pinkiOSConfirmButtonPrefab);
			p_infoInterface = Instantiate (ResourceManager.Instance.pinkinfoInterfacePrefab);
			p_returnInterface = Instantiate (ResourceManager.Instance.pinkreturnInterfacePrefab);
		}
		// Create a menu for gold
		p_goldInteface = Instantiate (ResourceManager.Instance.bluewhiteboardPrefab);
		// Hidden at once; InitGoldMenuStart activates it when the gold button starts a request.
		p_goldInteface.SetActive (false);
		// FindChild looks up a direct child by name, just as Find does.
		p_shopbutton = p_goldInteface.transform.FindChild ("shopbutton").gameObject;
		p_backpackbutton = p_goldInteface.transform.FindChild ("backpackbutton").gameObject;
		p_shopmenu = p_goldInteface.transform.FindChild ("shopmenu").gameObject;
		p_backpackmenu = p_goldInteface.transform.FindChild ("backpackmenu").gameObject;
		p_return = p_goldInteface.transform.FindChild ("return").gameObject;
		p_changered = p_goldInteface.transform.FindChild ("shopmenu").FindChild ("redgem").FindChild ("changebutton").gameObject;
		p_changeblue = p_goldInteface.transform.FindChild ("shopmenu").FindChild ("bluegem").FindChild ("changebutton").gameObject;
		p_changediamond = p_goldInteface.transform.FindChild ("shopmenu").FindChild ("diamond").FindChild ("changebutton").gameObject;
		// Sets the panel to the same depth, z = -1, that ShowInterface gives the dialogs.
		p_goldInteface.transform.position = new Vector3 (0, 0, -1);
		p_shopgoldtext = p_shopmenu.transform.FindChild ("gold").FindChild ("goldtext").FindChild ("text").gameObject;
		p_shopredtext = p_shopmenu.transform.FindChild ("redgem").FindChild ("redtext").gameObject;
		p_shopbluetext = p_shopmenu.transform.FindChild ("bluegem").FindChild ("bluetext").gameObject;
		p_shopdiamondtext = p_shopmenu.transform.FindChild ("diamond").FindChild ("diamondtext").gameObject;
		p_backpackgoldtext = p_backpackmenu.transform.FindChild ("gold").FindChild ("goldtext").FindChild ("text").gameObject;
		p_backpackredtext = p_backpackmenu.transform.FindChild ("redgem").FindChild ("redgemtext").FindChild ("text").gameObject;
		p_backpackbluetext = p_backpackmenu.transform.FindChild ("bluegem").FindChild ("bluegemtext").FindChild ("text").gameObject;
		p_backpackdiamondtext = p_backpackmenu.transform.FindChild ("diamond").FindChild ("diamondtext").FindChild ("text").gameObject;

		if (ResourceManager.Instance.p_isMale) {
			// Only the badge matching the player's colour is used by UpdateTextData.
			p_backpackbadge = p_backpackmenu.transform.FindChild ("badge").FindChild ("BlueBadge").gameObject;
		} else {
			p_backpackbadge = p_backpackmenu.transform.FindChild ("badge").FindChild ("PinkBadge").gameObject;
		}

		p_mask = Instantiate (ResourceManager.Instance.blackboardPrefab);
		// Stretched to 1.5 times its prefab width.
		p_mask.transform.localScale = new Vector3 (1.5f, 1.0f, 1.0f);

		// Further "info" and "return confirmation" object initial
		p_cancleBack = p_returnInterface.transform.Find("cancle").gameObject;
		p_confirmBack = p_returnInterface.transform.Find ("confirm").gameObject;
		p_closeInfo = p_infoInterface.transform.Find ("close").gameObject;
		// Trigger colliders take no part in physics collision responses.
		p_cancleBack.GetComponent<BoxCollider2D>().isTrigger = true;
		p_confirmBack.GetComponent<BoxCollider2D>().isTrigger = true;
		p_closeInfo.GetComponent<BoxCollider2D> ().isTrigger = true;
		p_nextInfo = p_infoInterface.transform.Find ("next").gameObject;
		p_infoText = p_infoInterface.transform.Find ("info").gameObject;
		// The mask stays hidden until ShowInterface activates it, and HideInterface hides it
		// again.
		p_mask.SetActive(false);

		// Hide levels that user haven't played yet
		for( int i=0; i<7; i++ ){
			// Children Level1 to Level7 must exist. Index i is hidden when it exceeds
			// currentLevel, so with currentLevel 2 Level1 to Level3 stay visible.
			GameObject levelObject=p_levelIndicators.transform.Find("Level"+(i+1).ToString()).gameObject;
			if (i > GameController.Instance.currentLevel) {
				levelObject.SetActive (false);
			}
		}
			
		// Display section info text
		string sectionInfo=ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].sections[GameController.Instance.currentSection].sectionInfo;
		// A null text is assigned as it is. Text of 12 or more characters gets a newline every 13
		// positions and then loses the leading one, which leaves 12 characters per line. For 24
		// characters, newlines go in at 0 and 13 (the loop bound grows with the string and stops
		// at 26), and removing the first leaves two lines of 12.
		if(sectionInfo==null)
			p_infoText.GetComponent<TextMesh>().text=sectionInfo;
		else if(sectionInfo.Length>=12){
			for(int j=0;j<sectionInfo.Length;j+=13){
				sectionInfo=sectionInfo.Insert(j,"\n");
			}
			sectionInfo=sectionInfo.Remove(0,1);
			p_infoText.GetComponent<TextMesh>().text=sectionInfo;
		}else
			p_infoText.GetComponent<TextMesh>().text=sectionInfo;

		// Created asset bundle
		p_assetBundle = ResourceManager.Instance.unitAssetBundles [ ResourceManager.Instance.grade ] [ GameController.Instance.currentUnit ];

		// Get its default material "Background"
		p_defaultMaterial = GameObject.Find ("Background").GetComponent<Renderer> ().material;
	}

	/// <summary>
	/// Projects the viewport's top-right corner at a depth equal to the camera's distance from z =
	/// 0, then mirrors it about the camera to get the left and bottom edges. A camera at x = 0 with
	/// top-right x = 5 gives a width of 10.
	/// </summary>
	protected void CalcCameraWindowsSize () {
		// Calculate windows positions in world
		float windowLeft;
		float windowRight;
		float windowTop;
		float windowBottom;

		Vector3 topRight = Camera.main.ViewportToWorldPoint (new Vector3 (1.0f, 1.0f, Mathf.Abs (Camera.main.transform.position.z)));
		windowLeft = Camera.main.transform.position.x - (topRight.x - Camera.main.transform.position.x);
		windowRight = topRight.x;
		windowTop = topRight.y;
		windowBottom = Camera.main.transform.position.y - (topRight.y - Camera.main.transform.position.y);

		p_cameraWindowsSizeWidth = windowRight - windowLeft;
		p_cameraWindowsSizeHeight = windowTop - windowBottom;
		// The status bar hangs from the view's top edge.
		p_statusBarTop = windowTop;
	}

	/// <summary>
	/// Tablet path only: a release acts only when it comes from the button that got the last press,
	/// and "exit" clears it, so dragging off a button cancels the click.
	/// </summary>
	private GameObject m_onClickSender = null;

	/// <summary>
	/// Tablet click handling: the gold, shop, backpack and exchange buttons act on press, while the
	/// status bar and dialog buttons act on release over the button that was pressed.
	/// </summary>
	private void iOSMouseAction(GameObject sender, string eventString){
		if (sender == p_gold && eventString == "down" && !p_paused) {
			
			// Without a network the panel does not open. Otherwise the request is sent, input is
			// paused, and InitGoldMenu waits for the result.
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				p_blocked = false;
				Debug.Log ("网络错误");
			} else {
				ResourceManager.Instance.GetGoldData ();
				p_blocked = true;
				p_paused = true;

				StartCoroutine (InitGoldMenu ());
			}
		}

		// Switches from the backpack menu to the shop menu.
		if (sender == p_shopbutton && eventString == "down") {
			p_shopbutton.SetActive (false) ;
			p_backpackbutton.SetActive (true) ;
			p_shopmenu.SetActive (true);
			p_backpackmenu.SetActive (false);
		}
		if (sender == p_backpackbutton && eventString == "down") {
			p_shopbutton.SetActive (true) ;
			p_backpackbutton.SetActive (false) ;
			p_shopmenu.SetActive (false);
			p_backpackmenu.SetActive (true);
		}
		// Quantity is always 1; JudgeGold then waits for changeGoldData to report the outcome.
		if ((sender == p_changered || sender == p_changeblue || sender == p_changediamond) && eventString == "down") {
			if (sender == p_changered) {
				p_changestring = "gold_to_red_gem";
			}else
			if (sender == p_changeblue) {
				p_changestring = "gold_to_blue_gem";
			}else 
			if (sender == p_changediamond) {
				p_changestring = "gem_to_diamond";
			}
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				Debug.Log ("网络错误");
			} else {
				ResourceManager.Instance.ExchangeGold(p_changestring,1);
				StartCoroutine (JudgeGold ());
			}
	}	
	// Closing the shop clears p_paused at once and p_blocked 0.1 s later, when Invoke reaches
	// OnHideInterfaceComplete.
	if (sender == p_return && eventString == "down") {
		p_paused = false;
		p_goldInteface.SetActive (false);
		ResourceManager.Instance.waitingObject.SetActive (false);
		Invoke ("OnHideInterfaceComplete", 0.1f);
	}

	// In-game status bar action
	if (sender == p_returnToLevels ||
		sender == p_redo ||
		sender == p_info ||
		sender == p_closeInfo ||
		sender == p_cancleBack ||
		sender == p_confirmBack ||
		sender == p_nextInfo) {
		if (eventString == "down") {
			// Remember which button was pressed so that the matching "up" can act.
			m_onClickSender = sender;
		}

		// Release button
		if (eventString == "up" && m_onClickSender == sender) {
			// Return to level selection interface
			if (sender == p_returnToLevels && !p_paused) {
				ShowInterface (p_returnInterface);
			}

			// Redo current test
			if (sender == p_redo && !p_paused) {
				// Reached only when p_paused is false, as with the info and return buttons.
				RedoCurrentTest ();
			}

			// Show introduction of current unit
			if (sender == p_info && !p_paused) {
				ShowInterface (p_infoInterface);
			}
			if (sender == p_closeInfo) {
				p_paused = false;
				HideInterface (p_infoInterface);
			}

			// Return to level selection interface interactions
			if (sender == p_cancleBack) {
				p_paused = false;
				HideInterface (p_returnInterface);
			}
			if (sender == p_confirmBack) {
				// Leaving the section clears the pause flag; any VectorCanvas object is destroyed
				// before level selection loads.
				p_paused = false;
				// Clear vector canvas if any
				if((bool)GameObject.Find("VectorCanvas")){
					Destroy(GameObject.Find("VectorCanvas").gameObject);
				}
				GameController.Instance.LoadLevelSelection ();
			}

			// next interactions

			if (sender == p_nextInfo) {
			}
			// Cleared after every matched release, so the next release needs a fresh press.
			m_onClickSender = null;
		}

		// Exit button
		if (eventString == "exit" && m_onClickSender == sender) {
			//Clear objects' memory
			m_onClickSender = null;
		}
	}
	}
	#endregion

	#region On Mouse Action
	/// <summary>
	/// Does nothing when developerOnly is set. Tablets use press-then-release handling; other
	/// devices act on every press immediately.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString) {
		if (!ResourceManager.Instance.developerOnly) {
			
			if (ResourceManager.Instance.isTablet) {
				iOSMouseAction (sender, eventString);
			} else {
		
		// Return to level selection interface
		if (sender == p_returnToLevels && eventString == "down" && !p_paused) {
			// Status bar buttons are ignored while p_paused is set, that is, while a dialog or the
			// gold panel is open.
			ShowInterface (p_returnInterface);
		}

		// Redo current test
		if (sender == p_redo && eventString == "down" && !p_paused) {
			RedoCurrentTest ();
		}

		// Show introduction of current unit
		if (sender == p_info && eventString == "down" && !p_paused) {
			ShowInterface (p_infoInterface);
		}

				// Same gold-panel opening as on tablets.
				if (sender == p_gold && eventString == "down" && !p_paused) {
					
					if (Application.internetReachability == NetworkReachability.NotReachable) {
						p_blocked = false;
						Debug.Log ("网络错误");
					} else {
						ResourceManager.Instance.GetGoldData ();
						p_blocked = true;
						p_paused = true;

						StartCoroutine (InitGoldMenu ());
					}
				}
				if (sender == p_shopbutton && eventString == "down") {
					p_shopbutton.SetActive (false) ;
					p_backpackbutton.SetActive (true) ;
					p_shopmenu.SetActive (true);
					p_backpackmenu.SetActive (false);
				}
				if (sender == p_backpackbutton && eventString == "down") {
					p_shopbutton.SetActive (true) ;
					p_backpackbutton.SetActive (false) ;
					p_shopmenu.SetActive (false);
					p_backpackmenu.SetActive (true);
				}
				if ((sender == p_changered || sender == p_changeblue || sender == p_changediamond) && eventString == "down") {
					if (sender == p_changered) {
						p_changestring = "gold_to_red_gem";
					}else
						if (sender == p_changeblue) {
							p_changestring = "gold_to_blue_gem";
						}else 
							if (sender == p_changediamond) {
								p_changestring = "gem_to_diamond";
							}
					if (Application.internetReachability == NetworkReachability.NotReachable) {
						Debug.Log ("网络错误");
					} else {
						ResourceManager.Instance.ExchangeGold(p_changestring,1);
						StartCoroutine (JudgeGold ());
					}
				}	
				if (sender == p_return && eventString == "down") {
					// Unlike the tablet path, p_paused stays set until OnHideInterfaceComplete
					// runs 0.1 s later.
					p_goldInteface.SetActive (false);
					ResourceManager.Instance.waitingObject.SetActive (false);
					Invoke ("OnHideInterfaceComplete", 0.1f);
				}

		// "Show info" interface interactions
		// Close info button
		if (sender == p_closeInfo && eventString == "down") {
			// HideInterface leaves p_blocked set until its slide ends, so only p_paused is cleared
			// here.
			p_paused = false;
			HideInterface (p_infoInterface);
		}
		// "Return confirmation" interface interactions
		// Cancel return button
		if (sender == p_cancleBack && eventString == "down") {
			p_paused = false;
			HideInterface (p_returnInterface);
		}
		// Yes, return button
		if (sender == p_confirmBack && eventString == "down") {
			p_paused = false;
			// Clear vector canvas if any
			if((bool)GameObject.Find("VectorCanvas")){
				Destroy(GameObject.Find("VectorCanvas").gameObject);
			}
			GameController.Instance.LoadLevelSelection ();
		}
		
				if (sender == p_nextInfo && eventString == "down") {
				}
			}
		}
	}
	#endregion
		
	#region Game Logic

	/// <summary>
	/// The side beacons end the test. The middle beacon, shown only after a failure, triggers
	/// PauseAndTurn so the player heads back to the left beacon.
	/// </summary>
	protected void OnPlayerCollideWithBeacon(GameObject beacon) {
		if (beacon == p_beaconLeft || beacon == p_beaconRight) {
			OnTestFinished();
		} else {
			StartCoroutine(PauseAndTurn());
		}
	}

	/// <summary>
	/// Set by the last UpdateStatusBarOnSuccess or UpdateStatusBarOnFailure call; OnTestFinished
	/// uses it to choose between another test and ending the section.
	/// </summary>
	private bool m_continueTest = false;

	/// <summary>
	/// Always rebuilds the player first. The section ends with m_lastPercentage, which is the last
	/// success value, or 1 once the bar was completed.
	/// </summary>
	protected void OnTestFinished() {
		PlayerReset ();
		if (m_continueTest) {
			NewTest ();
		} else {
			// Clear vector canvas if any
			if((bool)GameObject.Find("VectorCanvas")){
				Destroy(GameObject.Find("VectorCanvas").gameObject);
			}
			if (ResourceManager.Instance.developerOnly) {
				// In developer mode the result goes to an OnGameFinish receiver on this object
				// instead of GameController.
				gameObject.SendMessage ("OnGameFinish", m_lastPercentage);
			} else {
				GameController.Instance.FinishGame (m_lastPercentage);
			}
		}
	}
	#endregion

	#region Game Logic
	/// <summary>
	/// Two lives to start with; each failure crosses one out.
	/// </summary>
	private int m_remainingLife = 2;
	/// <summary>
	/// Progress from the last success, handed to FinishGame when the section ends; it stays 0 if no
	/// test succeeded.
	/// </summary>
	private float m_lastPercentage = 0f;
	#endregion

	#region Actions
	/// <summary>
	/// Expects percentage in 0..1. For 0.4 the digit shows "40", the point moves to x = -0.5 + 1.2
	/// = 0.7 and Full scales to 0.4 wide, each over one second. Anything above 0.99 counts as
	/// complete: the result becomes 1 and no further test starts.
	/// </summary>
	protected void UpdateStatusBarOnSuccess (float percentage) {
		m_lastPercentage = percentage;

		p_passSound.Play ();

		p_progressDigit.GetComponent<TextMesh> ().text = (Mathf.RoundToInt (percentage * 100f)).ToString ();

		iTween.MoveTo (p_progressPoint, iTween.Hash (
			"x", -0.5f + 3f * (percentage),
			"easeType", "easeInOutExpo",
			"time", 1f));

		iTween.ScaleTo (p_progressBar.transform.FindChild ("Full").gameObject, iTween.Hash (
			"x", 1f * (percentage),
			"easeType", "easeInOutExpo",
			"time", 1f));

		if (percentage > 0.99f) {
			m_lastPercentage = 1f;
			m_continueTest = false;
		} else {
			m_continueTest = true;
		}
	}

	/// <summary>
	/// The first failure crosses out life1 and the second crosses out life2. m_remainingLife then
	/// reaches 0, so OnTestFinished ends the section. Later calls only decrement and touch no icon.
	/// </summary>
	protected void UpdateStatusBarOnFailure () {
		p_failSound.Play ();
		if (m_remainingLife == 2) {
			p_life1.GetComponent<ImageRotate> ().Enable ();
		} else if (m_remainingLife == 1) {
			p_life2.GetComponent<ImageRotate> ().Enable ();
		}

		m_remainingLife--;
		m_continueTest = (m_remainingLife > 0);
	}

	/// <summary>
	/// Sets walkstatus to 1 and moves right at 5.5 units/s. With the middle beacon hidden, the
	/// player reaches the right beacon and ends the test.
	/// </summary>
	protected void UpdatePlayerOnSuccess () {
		// Player gets toward left(right) beacon model
		p_playerAnimator.SetInteger ("walkstatus", 1);
		p_player.GetComponent<Rigidbody2D> ().velocity = new Vector2 (5.5f, 0f);
	}

	/// <summary>
	/// Virtual so that subclasses can change the failure walk. Showing the middle beacon first
	/// makes the player stop there before PauseAndTurn turns them back.
	/// </summary>
	protected virtual void UpdatePlayerOnFailure () {
		// Player gets to the middle and toward left(right) beacon model
		p_beaconMiddle.SetActive (true);
		p_playerAnimator.SetInteger ("walkstatus", 1);
		p_player.GetComponent<Rigidbody2D> ().velocity = new Vector2 (5.5f, 0f);
	}

	protected void RedoCurrentTest () {
		Debug.LogError ("Please implement your version of RedoCurrentTest!");
	}

	/// <summary>
	/// Tablets only: the input script, the collider and the "canPress" child are toggled together,
	/// so the confirm button looks and behaves enabled or disabled as one.
	/// </summary>
	protected void ChangeiOSConfirmButton (bool isEnable) {
		if (ResourceManager.Instance.isTablet) {
			p_iOSConfirmButton.GetComponent<OnMouseAction> ().enabled = isEnable;
			p_iOSConfirmButton.GetComponent<PolygonCollider2D> ().enabled = isEnable;
			p_iOSConfirmButton.transform.Find ("canPress").gameObject.SetActive (isEnable);
		}
	}

	protected void RandomEffectType (GameObject sender) {
		// The integer Random.Range excludes 3, so 0, 1 and 2 are equally likely. 0 plays no
		// effect, 1 spins the object 360°, and 2 grows it to 1.5 scale.
		switch (Random.Range (0, 3)) {
		case 1:
			iTween.RotateAdd (sender, iTween.Hash (
				"z", 360f,
				"time", 1f,
				"easeType", iTween.EaseType.easeInBack
			));
			break;

		case 2:
			iTween.ScaleTo (sender, iTween.Hash (
				"scale", new Vector3 (1.5f, 1.5f, 1.5f),
				"time", 1f,
				"easeType", iTween.EaseType.easeInBack
			));
			break;
		}
	}
	#endregion

	#region Private Actions

	/// <summary>
	/// Sets both input flags and shows the mask before the 0.5 s slide. iTween calls
	/// OnShowInterfaceComplete by name on this gameObject, so renaming that method breaks the
	/// callback without a compile error.
	/// </summary>
	private void ShowInterface (GameObject menuInterface) {
		p_blocked = true;
		p_paused = true;
		p_mask.SetActive (true);

		iTween.MoveTo (menuInterface, iTween.Hash (
			"position", new Vector3 (0, 0, -1),
			"time", 0.5f,
			"oncomplete", "OnShowInterfaceComplete",
			"oncompletetarget", gameObject
		));
	}

	private void OnShowInterfaceComplete () {
		p_paused = true;
	}

	/// <summary>
	/// Hides the mask at once but keeps p_blocked until the slide to y = 8 ends. The callers clear
	/// p_paused themselves before calling this.
	/// </summary>
	private void HideInterface (GameObject menuInterface) {
		p_mask.SetActive (false);
		
		iTween.MoveTo (menuInterface, iTween.Hash (
			"position", new Vector3 (0, 8, 0),
			"time", 0.5f,
			"oncomplete", "OnHideInterfaceComplete",
			"oncompletetarget", gameObject
		));
	}

	/// <summary>
	/// Reached by name both from the iTween slide callback and from Invoke when the gold panel
	/// closes.
	/// </summary>
	private void OnHideInterfaceComplete () {
		p_blocked = false;
		p_paused = false;
	}

	/// <summary>
	/// Shows the panel with every exchange disabled and puts waitingObject on sorting order 221. It
	/// then checks getGoldData every 0.1 s for as long as it stays -1. Resetting it to -1
	/// afterwards makes the next request wait again; 1 means success.
	/// </summary>
	private IEnumerator InitGoldMenu(){
		InitGoldMenuStart ();
		ResourceManager.Instance.waitingObject.SetActive (true);
		ResourceManager.Instance.waitingObject.GetComponent<SpriteRenderer> ().sortingOrder = 221;
		if (ResourceManager.Instance.getGoldData == -1) {

			do {
				yield return new WaitForSeconds (0.1f);
			} while (ResourceManager.Instance.getGoldData == -1);
		}
		int getgolddata = ResourceManager.Instance.getGoldData;
		ResourceManager.Instance.getGoldData = -1;
		ResourceManager.Instance.waitingObject.SetActive (false);
		// On any other result the panel stays open with the exchanges disabled, and its return
		// button still closes it.
		if (getgolddata == 1) {
			p_goldInteface.SetActive (true);
			p_backpackbutton.SetActive (true) ;
			p_shopmenu.SetActive (true);
			p_shopbutton.SetActive (false) ;
			p_backpackmenu.SetActive (false);
			JudgeGoldText();
		} else {
			Debug.Log ("获取金币错误");
		}
	}
	/// <summary>
	/// Applies the dark tint (45,45,45,184) to all three exchange buttons and removes their input
	/// components, so no exchange can be pressed before the balances arrive. Red and blue are
	/// checked together through red's OnMouseAction.
	/// </summary>
	private void InitGoldMenuStart(){
		p_goldInteface.SetActive (true);
		p_backpackbutton.SetActive (true) ;
		p_shopmenu.SetActive (true);
		p_shopbutton.SetActive (false) ;
		p_backpackmenu.SetActive (false);
		p_changered.transform.GetComponent<SpriteRenderer> ().color = new Color32 (45,45,45,184);
		p_changeblue.transform.GetComponent<SpriteRenderer> ().color = new Color32 (45,45,45,184);
		p_changediamond.transform.GetComponent<SpriteRenderer> ().color = new Color32 (45,45,45,184);
		if (p_changered.transform.GetComponent<OnMouseAction> ()) {
			Destroy (p_changered.transform.GetComponent<OnMouseAction> ());
			Destroy (p_changeblue.transform.GetComponent<OnMouseAction> ());
			Destroy (p_changered.GetComponent<OnCursorFocus> ());
			Destroy (p_changeblue.GetComponent<OnCursorFocus> ());
		}
		if(p_changediamond.transform.GetComponent<OnMouseAction> ()){
			Destroy (p_changediamond.transform.GetComponent<OnMouseAction> ());
			Destroy (p_changediamond.GetComponent<OnCursorFocus> ());
		}
	}

	/// <summary>
	/// Copies the four counts from ResourceManager into both menus, then reveals badge pieces for
	/// the current grade according to GameController.activeUnit.
	/// </summary>
	private void UpdateTextData(){
		p_shopgoldtext.GetComponent<TextMesh>().text=ResourceManager.Instance.goldData.ToString();
		p_shopredtext.GetComponent<TextMesh>().text=ResourceManager.Instance.redData.ToString();
		p_shopbluetext.GetComponent<TextMesh>().text=ResourceManager.Instance.blueData.ToString();
		p_shopdiamondtext.GetComponent<TextMesh>().text=ResourceManager.Instance.diamondData.ToString();
		p_backpackgoldtext.GetComponent<TextMesh>().text=ResourceManager.Instance.goldData.ToString();
		p_backpackredtext.GetComponent<TextMesh>().text=ResourceManager.Instance.redData.ToString();
		p_backpackbluetext.GetComponent<TextMesh>().text=ResourceManager.Instance.blueData.ToString();
		p_backpackdiamondtext.GetComponent<TextMesh>().text=ResourceManager.Instance.diamondData.ToString();

		// UPdata the badge data
		p_backpackbadge.SetActive(true) ;
		// The child index is the grade. The grade needs at least 4 units, because the integer
		// division by a quarter of the unit count below divides by zero otherwise.
		p_backpackbadge.transform.GetChild (ResourceManager.Instance.grade).gameObject.SetActive (true);
		// units per badge piece, a quarter of the grade's units
		int unitsPerBadgePiece=ResourceManager.Instance.allUnits [ResourceManager.Instance.grade].Count / 4;
		//  foreach unit has its own badge image

		// if this unit is in one grade second part,has done more than half of the studies,
		// next part will show. 
		if (GameController.Instance.activeUnit / unitsPerBadgePiece >= 1 && GameController.Instance.activeUnit / unitsPerBadgePiece < 4) {
			// first display activeUnit first 
			for (int i=0; i< GameController.Instance.activeUnit / unitsPerBadgePiece; i++) {
				// With 20 units there are 5 per piece; activeUnit 12 gives 12 / 5 = 2, so pieces 0
				// and 1 show and 2 and 3 hide. A quotient of 0 matches neither branch, and the
				// pieces keep their current state.
				p_backpackbadge.transform.GetChild (ResourceManager.Instance.grade).GetChild (i).gameObject.SetActive (true);
			}
			// update state 
			if (GameController.Instance.activeUnit / unitsPerBadgePiece < 4) {
				for (int j=GameController.Instance.activeUnit / unitsPerBadgePiece; j<4; j++) {
					p_backpackbadge.transform.GetChild (ResourceManager.Instance.grade).GetChild (j).gameObject.SetActive (false);
				}
			}
				
		}
		// With a quotient of 4 or more, all four pieces show only once activeUnit reaches the unit
		// count. With 21 units and activeUnit 20 the quotient is 4, but 20 < 21, so only three
		// pieces show.
		if(GameController.Instance.activeUnit/unitsPerBadgePiece>=4){
			if (GameController.Instance.activeUnit >= ResourceManager.Instance.allUnits [ResourceManager.Instance.grade].Count) {
				for (int k=0; k<4; k++) {
					p_backpackbadge.transform.GetChild (ResourceManager.Instance.grade).GetChild (k).gameObject.SetActive (true);
				}
			} else {
				for (int k=0; k<3; k++) {
					p_backpackbadge.transform.GetChild (ResourceManager.Instance.grade).GetChild (k).gameObject.SetActive (true);
				}
				for (int k=3; k<4; k++) {
					p_backpackbadge.transform.GetChild (ResourceManager.Instance.grade).GetChild (k).gameObject.SetActive (false);
				}
			}
			   
		}

	}
	/// <summary>
	/// Polls changeGoldData every 0.1 s, just as InitGoldMenu polls getGoldData, and resets it to
	/// -1. A result of 1 refreshes the texts and the button states.
	/// </summary>
	private IEnumerator JudgeGold(){
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			Debug.Log ("网络错误");
		} else {
			if (ResourceManager.Instance.changeGoldData == -1) {

				do {
					yield return new WaitForSeconds (0.1f);
				} while (ResourceManager.Instance.changeGoldData == -1);
			}
			int changegolddata = ResourceManager.Instance.changeGoldData;
			ResourceManager.Instance.changeGoldData = -1;
			if (changegolddata == 1){
				Debug.Log("judgegold");
				JudgeGoldText();
			}
			else
				Debug.Log ("更新金币界面失败");
		}
	}
	/// <summary>
	/// Red and blue exchanges need at least 12 gold, and the diamond needs red plus blue of at
	/// least 12. Below that, the button is darkened and its input components are removed; otherwise
	/// it turns white and they are added once. Red and blue are removed according to red's
	/// component and added according to blue's.
	/// </summary>
	private void JudgeGoldText(){
		Debug.Log ("judgegoldtext");
		UpdateTextData();
		if (ResourceManager.Instance.goldData < 12) {
			p_changered.transform.GetComponent<SpriteRenderer> ().color = new Color32 (45,45,45,184);
			p_changeblue.transform.GetComponent<SpriteRenderer> ().color = new Color32 (45,45,45,184);
			if (p_changered.transform.GetComponent<OnMouseAction> ()){
				Destroy (p_changered.transform.GetComponent<OnMouseAction> ());
				Destroy (p_changered.GetComponent<OnCursorFocus> ());
				Destroy (p_changeblue.transform.GetComponent<OnMouseAction> ());
				Destroy (p_changeblue.GetComponent<OnCursorFocus> ());
			}
		} else {
			p_changered.transform.GetComponent<SpriteRenderer> ().color = new Color32 (255,255,255,255);
			p_changeblue.transform.GetComponent<SpriteRenderer> ().color = new Color32 (255,255,255,255);
			if (! p_changeblue.transform.GetComponent<OnMouseAction> ()){
				p_changeblue.AddComponent<OnMouseAction>();
				p_changeblue.AddComponent<OnCursorFocus> ();
				p_changered.AddComponent<OnMouseAction> ();
				p_changered.AddComponent<OnCursorFocus> ();
			}
		}
		if (ResourceManager.Instance.redData + ResourceManager.Instance.blueData < 12) {
			p_changediamond.transform.GetComponent<SpriteRenderer> ().color = new Color32 (45,45,45,184);
			if (p_changediamond.transform.GetComponent<OnMouseAction> ()){
				Destroy (p_changediamond.transform.GetComponent<OnMouseAction> ());
				Destroy (p_changediamond.GetComponent<OnCursorFocus> ());
			}
		} else {
			if (!p_changediamond.transform.GetComponent<OnMouseAction> ()){
				p_changediamond.AddComponent<OnMouseAction>();
				p_changediamond.AddComponent<OnCursorFocus> ();
			}
			p_changediamond.transform.GetComponent<SpriteRenderer> ().color = new Color32 (255,255,255,255);
		}
	}
	/// <summary>
	/// Destroys and re-creates the player rather than moving it back, so its position, velocity and
	/// animator all start again from the prefab. It also hides the middle beacon for the next test.
	/// </summary>
	private void PlayerReset () {
		if (p_player) {
			Destroy (p_player);
		}
		if (ResourceManager.Instance.p_isMale) {
			p_player = Instantiate (ResourceManager.Instance.bluePlayerPrefab);
		} else {
			p_player = Instantiate (ResourceManager.Instance.pinkPlayerPrefab);
		}
		p_player.name = "Player";
		p_playerAnimator = p_player.GetComponent<Animator> ();
		// Hide middle beacon
		p_beaconMiddle.SetActive (false);
	}

	/// <summary>
	/// Sets walkstatus to 5 and waits one second, then sends the player left at 5.5 units/s with
	/// walkstatus 6, towards the left beacon.
	/// </summary>
	private IEnumerator PauseAndTurn () {
		
		p_playerAnimator.SetInteger ("walkstatus", 5);
		yield return new WaitForSeconds (1f);

		// Player gets toward left(right) beacon model
		p_player.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-5.5f, 0f);
		p_playerAnimator.SetInteger ("walkstatus", 6);
	}
	#endregion
}
