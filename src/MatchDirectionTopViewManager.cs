/*
 * Runs a direction-matching mini game seen from above: a rabbit sits on a road, a door is placed
 * on one side of it, and the player presses a forward or back cube to say which way the rabbit
 * must go to reach the door. Start loads the prefabs, draws random door positions and builds the
 * scene, and input then reaches MouseActions, which has RabbitForwardButton or RabbitBackButton
 * judge the answer from the door's side and the rabbit's facing. A right answer calls DoorRotate,
 * which walks the rabbit along the road until Update sees it cross a bound and calls PassTrouble;
 * a wrong answer blinks a hint through FailPic1 to FailPic3 and ends in Fail. Both outcomes end in
 * Finish, which reports to the SectionManager base, and NewTest tears the scene down and rebuilds
 * it for the current test index. Levels 0 and 2 lay the road along x and levels 1 and 3 along y,
 * and nearly every method branches on that.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MatchDirectionTopViewManager : SectionManager
{
	//level 1 background
	private GameObject m_back; 

	//level 1 Forward button
	private GameObject m_whiteCubeFarword;

	//level 1 backward button
	private GameObject m_whiteCubeBack;

	//level 1 white rabbit
	private GameObject m_whiteRabbit;

	//level 1 colorCubeFarword
	private GameObject m_colorCubeFarword;

	//level 1 colorCubeBack
	private GameObject m_colorCubeBack;

	//level 1 door
	private GameObject m_door;

	//rood
	private GameObject m_road;

	//the direction that rabbit need jump
	private GameObject m_direction;

	//rabbit
	private GameObject m_rabbit;

	//rabbit when male avatar
	private GameObject m_rabbit1;

	//two buttons 
	private GameObject m_db;
	/// <summary>
	/// Holds the cube pressed by a tablet "down" event, so only an "up" on that same cube counts as
	/// an answer; an "exit" from it clears the field and cancels the press.
	/// </summary>
	private GameObject m_objb;//Used for  iOS mouse touch

	//current test
	private int m_currentTest;
	/// <summary>
	/// Filled by InitGameVariables with two values per test (ten for five tests) but read only at
	/// index m_currentTest, so tests use entries 0 to 4: even entries are left-side x values in
	/// -6..-5.2 and odd ones right-side values in 3.2..3.9, so tests 0, 2 and 4 put the door left
	/// of the rabbit and tests 1 and 3 right of it. Used in levels 0 and 2.
	/// </summary>
	private List<float> m_listDooePositionX = new List<float>();
	/// <summary>
	/// Same scheme for levels 1 and 3: even entries lie above the rabbit (3.5..4.3) and odd ones
	/// below it (-3.89..-2.9).
	/// </summary>
	private List<float> m_listDooePositionY = new List<float>();

	/// <summary>
	/// Number of tests in the section; Finish divides the count of passed tests by it to get the
	/// status bar progress.
	/// </summary>
	private int m_maxTest = 5;
	/// <summary>
	/// Gets true, false, true, false, true, one entry per test, in InitGameVariables.
	/// </summary>
	private List<bool> m_listRabbitFace = new List<bool>();

	//whether this colorcube is correct
	private bool m_currentTestIsCorrect;

	//if the direction of rabbit is forward instead of back;
	private bool m_rabbiteFaceForward = true;

	//during animation can not mouse click
	private bool m_duringAnimation;

	//current game level
	private int m_currentLevel;

	//every level every prefabs 

	//level 1 background
	private GameObject m_backPrefabs; 

	//level 1 Forward button
	private GameObject m_whiteCubeFarwordPrefabs;

	//level 1 backward button
	private GameObject m_whiteCubeBackPrefabs;

	//level 1 white rabbit
	private GameObject m_whiteRabbitPrefabs;

	//level 1 colorCubeFarword
	private GameObject m_colorCubeFarwordPrefabs;

	//level 1 colorCubeBack
	private GameObject m_colorCubeBackPrefabs;

	//level 1 door
	private GameObject m_doorPrefabs;

	//rood
	private GameObject m_roadPrefabs;

	//the direction that rabbit need jump
	private GameObject m_directionPrefabs;

	//rabbit
	private GameObject m_rabbitPrefabs;

	//rabbit when male
	private GameObject m_rabbit1Prefabs;

	//two buttons 
	private GameObject m_dbPrefabs;

	//whether pass the daoor
	private bool m_isPass;

	private bool m_isRabbitRotate;

	//in level 1 the right button is right
	private bool m_isRightButton = true;

	private bool m_isRunOnce;

	private bool m_enter;

	/// <summary>
	/// Used as a flag rather than a count: 100 means no wrong answer yet, and 1 means the last
	/// answer was wrong, which makes both input paths ignore the cubes and start the FailPic blink
	/// sequence. NewTest and every passing tablet answer set it back to 100.
	/// </summary>
	private int m_errorCount = 100;

	// Use this for initialization
	private void Start ()
	{
		// The base UI is built first. LoadAssetBundle and InitGameVariables must then run before
		// BuildSectionUI, which instantiates the loaded prefabs and reads the door lists at
		// m_currentTest.
		base.BuildCommonUI ();

		LoadAssetBundle ();
		InitGameVariables ();

		m_currentTest = 0;

		BuildSectionUI ();
	}

	// Update is called once per frame
	void Update ()
	{
		// Nothing is checked while the base class reports the section as blocked.
		if (!p_blocked) {

		// Chooses which instance the checks below read: the male prefab instance, or for other
		// avatars the instance BuildSectionUI stored in m_rabbit.
		if (ResourceManager.Instance.p_isMale) {
			m_rabbit = m_rabbit1;
		} else {
			m_rabbit = m_rabbit;
		}

		// Facing is read back every frame from the sign of Rabbit6's y scale, which BuildSectionUI
		// and DoorRotate set; with Rabbit6 missing the rabbit counts as facing backward. Example:
		// level 2 sets the y scale to -0.6, so the rabbit faces backward.
		if (m_rabbit.gameObject.transform.Find ("Rabbit6") != null) {
			if (m_rabbit.gameObject.transform.Find ("Rabbit6").transform.localScale.y > 0) {
				m_rabbiteFaceForward = true;
			} else {
				m_rabbiteFaceForward = false;
			}
		} else {
			m_rabbiteFaceForward = false;
		}

		// PassTrouble destroys Rabbit6, and Destroy takes effect at the end of the frame, so these
		// null checks keep PassTrouble from running again on later frames.
		if (m_currentLevel == 0 || m_currentLevel == 2) {
			if (m_rabbit.gameObject.transform.Find ("Rabbit6") == null)
				return;
			// Starting from x = -1, a rabbit that DoorRotate sends toward x = -10 or 10 crosses -8
			// or 4.78 before its tween ends, and that crossing counts as passing the door.
			if (m_rabbit.gameObject.transform.Find ("Rabbit6").transform.position.x < -8f || m_rabbit.gameObject.transform.Find ("Rabbit6").transform.position.x > 4.78f) {
				PassTrouble ();
			}
		} else {
			if (m_rabbit.gameObject.transform.Find ("Rabbit6") == null)
				return;
			// Vertical counterpart: starting from y = -0.37, tweens toward y = 10 or -10 cross 4.6
			// or -5.54.
			if (m_rabbit.gameObject.transform.Find ("Rabbit6").transform.position.y < -5.54f || m_rabbit.gameObject.transform.Find ("Rabbit6").transform.position.y > 4.6f) {
				PassTrouble ();
			}
		}
	}
	}

	/// <summary>
	/// Both color cube fields load the same "ColorCube" asset. LoadAsset returns null for a name it
	/// cannot find, and BuildSectionUI instantiates these prefabs, so every name has to exist in
	/// p_assetBundle.
	/// </summary>
	protected override void LoadAssetBundle ()
	{
		m_backPrefabs = p_assetBundle.LoadAsset<GameObject> ("back3 1");
		m_doorPrefabs = p_assetBundle.LoadAsset<GameObject> ("Door");
		m_whiteCubeFarwordPrefabs = p_assetBundle.LoadAsset<GameObject> ("WhiteCubeT");
		m_whiteCubeBackPrefabs = p_assetBundle.LoadAsset<GameObject> ("WhiteCubeD");
		m_whiteRabbitPrefabs = p_assetBundle.LoadAsset<GameObject> ("RabbitWhite");
		m_colorCubeBackPrefabs = p_assetBundle.LoadAsset<GameObject> ("ColorCube");
		m_colorCubeFarwordPrefabs = p_assetBundle.LoadAsset<GameObject> ("ColorCube");
		m_roadPrefabs = p_assetBundle.LoadAsset<GameObject> ("Road");
		m_directionPrefabs = p_assetBundle.LoadAsset<GameObject> ("DirectionGraph");
		m_rabbitPrefabs = p_assetBundle.LoadAsset<GameObject> ("Rabbit");
		m_rabbit1Prefabs = p_assetBundle.LoadAsset<GameObject> ("Rabbit1");
		m_dbPrefabs = p_assetBundle.LoadAsset<GameObject> ("db");
	}

	protected override void InitGameVariables ()
	{
		// The level from GameController decides, here and in every other method, whether the road
		// runs along x (levels 0 and 2) or along y (levels 1 and 3).
		m_currentLevel = GameController.Instance.currentLevel;
		p_beaconMiddle.GetComponent<BoxCollider2D> ().size = new Vector2 (0.1f, 1f);
		// Two door positions are appended for each test, one on each side of the rabbit, so the
		// entry at index m_currentTest alternates sides from one test to the next.
		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel == 0 || m_currentLevel == 2) {
				float door1f = UnityEngine.Random.Range (-6f, -5.2f);
				m_listDooePositionX.Add (door1f);

				float door2f = UnityEngine.Random.Range (3.2f, 3.9f);
				m_listDooePositionX.Add (door2f);
			} else {
				float door2f = UnityEngine.Random.Range (3.5f, 4.3f);
				m_listDooePositionY.Add (door2f);

				float door1f = UnityEngine.Random.Range (-3.89f, -2.9f);
				m_listDooePositionY.Add (door1f);
			}

			// Even tests record forward facing and odd tests backward. m_rabbiteFaceForward is
			// also written here, but Update overwrites it from the sprite scale every frame.
			if (i % 2 == 0) {
				m_rabbiteFaceForward = true;
				m_listRabbitFace.Add (m_rabbiteFaceForward);
			} else if (i % 2 == 1) {
				m_rabbiteFaceForward = false;
				m_listRabbitFace.Add (m_rabbiteFaceForward);
			}
		}
	}

	/// <summary>
	/// Collects the rabbit clone's child objects, whose sprites become the animation frames. The
	/// list grows on each call and is emptied only by DesstroyList in NewTest.
	/// </summary>
	private List<GameObject> m_listRabbit = new List<GameObject> ();
	//using 9 alpha animatie to play the rabbit overlook, The animation can not be gameobject,  only on the rabbit
	private void AnimationRabbitOverLook (int framesPerSecond, int totalCycles, bool enableAnimation)
    {
		// Finds the rabbit clone by the "(Clone)" name Instantiate gives it and adds each direct
		// child, Rabbit6 included, to m_listRabbit in child order; every child needs a
		// SpriteRenderer.
		if (ResourceManager.Instance.p_isMale) {
			m_rabbit = m_rabbit1;
			foreach (Transform enermy in GameObject.Find ("Rabbit1(Clone)").transform) {
				m_listRabbit.Add (enermy.gameObject);		
			}
		} else {
			m_rabbit = m_rabbit;
			foreach (Transform enermy in GameObject.Find ("Rabbit(Clone)").transform) {
				m_listRabbit.Add (enermy.gameObject);		
			}
		}

        // A SpriteAnimator is added to Rabbit6 and its sprite array is sized to the number of
        // collected children, then filled so that frame i is child i's sprite. DoorRotate calls
        // this with 4 frames per second, -1 cycles and animation on.
        m_rabbit.gameObject.transform.Find("Rabbit6").gameObject.AddComponent<SpriteAnimator>();
		m_rabbit.gameObject.transform.Find ("Rabbit6").gameObject.GetComponent<SpriteAnimator> ().sprites = new Sprite[m_listRabbit.Count];
		for (int i = 0; i < m_listRabbit.Count; i++) {
			m_rabbit.gameObject.transform.Find ("Rabbit6").gameObject.GetComponent<SpriteAnimator> ().sprites[i] = m_listRabbit [i].GetComponent<SpriteRenderer> ().sprite;
		}
		m_rabbit.gameObject.transform.Find ("Rabbit6").gameObject.GetComponent<SpriteAnimator> ().framesPerSecond = framesPerSecond;
		m_rabbit.gameObject.transform.Find ("Rabbit6").gameObject.GetComponent<SpriteAnimator> ().totalCycles = totalCycles;
		m_rabbit.gameObject.transform.Find ("Rabbit6").gameObject.GetComponent<SpriteAnimator> ().enableAnimation = enableAnimation;
    }

	protected override void BuildSectionUI ()
	{
		// The player marker is parked at (-200, 200) until PassTrouble moves it to (0, 50).
		p_player.transform.position = new Vector2 (-200f, 200f);

		// Rabbit prefabs spawn at (100, 100), but their Rabbit6 child is placed in world space at
		// (-1, -0.37), the start point that every bound and side comparison measures from. This
		// line turns it -90 degrees to lie along the horizontal road, and the vertical branch
		// below resets the rotation.
		if (ResourceManager.Instance.p_isMale) {
			m_rabbit1 = Instantiate (m_rabbit1Prefabs, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
			m_rabbit1.gameObject.transform.Find ("Rabbit6").transform.position = new Vector2 (-1f, -0.37f);
			m_rabbit1.gameObject.transform.Find ("Rabbit6").transform.rotation = Quaternion.Euler (0, 0, -90);
		} else {
			m_rabbit = Instantiate (m_rabbitPrefabs, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
			m_rabbit.gameObject.transform.Find ("Rabbit6").transform.position = new Vector2 (-1f, -0.37f);
			m_rabbit.gameObject.transform.Find ("Rabbit6").transform.rotation = Quaternion.Euler (0, 0, -90);
		}

		// The beacons start far apart here; PassTrouble or Fail moves them to signal the result.
		p_beaconLeft.transform.position = new Vector2 (100f, 100f);
		p_beaconRight.transform.position = new Vector2 (-100, 100f);

		m_back = Instantiate (m_backPrefabs, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
		m_db = Instantiate (m_dbPrefabs, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));

		// Only the background sprite is copied into the scene's "Background" object. m_back itself
		// stays at (100, 100), apart from its LeftGraph child, which is moved next to the cubes.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_back.GetComponent<SpriteRenderer> ().sprite;

		m_back.gameObject.transform.Find ("LeftGraph").transform.position = new Vector2 (6.17f, -0.5f);
		
		// Right-hand panel: the white rabbit at (6, 0), the forward cube above it at y = 2 and the
		// back cube below it at y = -2, all drawn at sorting order 11.
		m_whiteRabbit = Instantiate (m_whiteRabbitPrefabs, new Vector2 (6f, 0f), Quaternion.Euler (0, 0, 0));
		m_whiteRabbit.transform.localScale = new Vector3 (-0.7f, 0.7f, 0.7f);
		m_whiteRabbit.GetComponent<SpriteRenderer> ().sortingOrder = 11;

		m_whiteCubeBack = Instantiate (m_whiteCubeBackPrefabs, new Vector2 (6f, -2f), Quaternion.Euler (0, 0, 0));
		m_whiteCubeBack.GetComponent<SpriteRenderer> ().sortingOrder = 11;

		m_whiteCubeFarword = Instantiate (m_whiteCubeFarwordPrefabs, new Vector2 (6f, 2), Quaternion.Euler (0, 0, 0));
		m_whiteCubeFarword.GetComponent<SpriteRenderer> ().sortingOrder = 11;

		if (m_currentLevel == 0 || m_currentLevel == 2) {
			// The door for this test sits at the drawn x, with its two inner door sprites
			// disabled.
			m_door = Instantiate (m_doorPrefabs, new Vector2 (m_listDooePositionX [m_currentTest], -1.65f), Quaternion.Euler (0, 0, 0));
			m_door.transform.Find ("DoorLeft").transform.Find ("DoorLeft1").GetComponent<SpriteRenderer> ().enabled = false;
			m_door.transform.Find ("DoorRight").transform.Find ("DoorRight1").GetComponent<SpriteRenderer> ().enabled = false;

			// The color cube lands between the rabbit and the door with a random offset. For door
			// x = -5.5 the base is (-5.5 - 1) / 2 = -3.25, and subtracting 0.4..1 gives
			// -4.25..-3.65; for door x = 3.5 the base is 1.25, which gives 0.25..0.85.
			m_colorCubeBack = Instantiate (m_colorCubeBackPrefabs, new Vector2 (((m_listDooePositionX [m_currentTest] - 1f) / 2f) - UnityEngine.Random.Range (0.4f, 1f), -0.37f), Quaternion.Euler (0, 0, 0));
			m_road = Instantiate (m_roadPrefabs, new Vector2 (-1.67f, -0.38f), Quaternion.Euler (0, 0, 0));
			m_direction = Instantiate (m_directionPrefabs, new Vector2 (m_listDooePositionX [m_currentTest], -0.47f), Quaternion.Euler (0, 0, 0));
			// The x scale becomes the sign of the door position, -5.5 / 5.5 = -1 or 3.5 / 3.5 = 1,
			// which flips the direction graph toward the door; the drawn ranges never include
			// zero, so the division is always defined.
			m_direction.transform.localScale = new Vector3 (m_listDooePositionX [m_currentTest] / Mathf.Abs (m_listDooePositionX [m_currentTest]), 1, 1);
		} else {
			// Vertical layout: the road is turned 90 degrees and Rabbit6's rotation is reset to 0,
			// so the sign of its y scale now means up or down.
			m_road = Instantiate (m_roadPrefabs, new Vector2 (-1f, -1.08f), Quaternion.Euler (0, 0, 90));
			if (ResourceManager.Instance.p_isMale) {
				m_rabbit1.gameObject.transform.Find ("Rabbit6").transform.rotation = Quaternion.Euler (0, 0, 0);
			} else {
				m_rabbit.gameObject.transform.Find ("Rabbit6").transform.rotation = Quaternion.Euler (0, 0, 0);
			}
			m_door = Instantiate (m_doorPrefabs, new Vector2 (0f, m_listDooePositionY [m_currentTest]), Quaternion.Euler (0, 0, 90));
			m_door.transform.Find ("DoorLeft").transform.Find ("DoorLeft1").GetComponent<SpriteRenderer> ().enabled = false;
			m_door.transform.Find ("DoorRight").transform.Find ("DoorRight1").GetComponent<SpriteRenderer> ().enabled = false;

			// The color cube's y is halfway toward the door plus 0.5: door y = 4 gives (4 - 1) / 2
			// + 0.5 = 2, and door y = -3 gives -1.5.
			m_colorCubeBack = Instantiate (m_colorCubeBackPrefabs, new Vector2 (-1f, ((m_listDooePositionY [m_currentTest] - 1f) / 2f) + 0.5f), Quaternion.Euler (0, 0, 0));
			m_colorCubeBack.GetComponent<SpriteRenderer> ().sortingOrder = 3;

			m_direction = Instantiate (m_directionPrefabs, new Vector2 (-1f, m_listDooePositionY [m_currentTest]), Quaternion.Euler (0, 0, 90));
			m_direction.transform.localScale = new Vector3 (m_listDooePositionY [m_currentTest] / Mathf.Abs (m_listDooePositionY [m_currentTest]), 1, 1);
		}
		// The blink sprite copies the direction graph's scale and rotation, so FailPic1 and
		// FailPic3 can show it over the graph, facing the same way.
		m_db.transform.localScale = m_direction.transform.localScale;
		m_db.transform.rotation = m_direction.transform.rotation;

		// Zero scale keeps the door invisible while it still supplies the position that
		// RabbitBackButton reads.
		m_door.transform.localScale = new Vector3 (0f, 0f, 0f);

		if (ResourceManager.Instance.p_isMale) {
			m_rabbit = m_rabbit1;
		} else {
			m_rabbit = m_rabbit;
		}
		// Sets the starting facing for each level, which Update reads back through the sign of the
		// y scale. Levels 0 and 1 leave y positive (forward), and levels 2 and 3 make it negative
		// (backward); the x sign and the white rabbit's scale only mirror the sprites.
		switch (m_currentLevel) {
		case 0:
			m_whiteRabbit.transform.localScale = new Vector3 (-0.7f, 0.7f, 0.7f);
			m_rabbit.gameObject.transform.Find ("Rabbit6").transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
			break;
		case 1:
			m_whiteRabbit.transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
			m_rabbit.gameObject.transform.Find ("Rabbit6").transform.localScale = new Vector3 (-0.6f, 0.6f, 0.6f);
			break;
		case 2:
			m_whiteRabbit.transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
			m_rabbit.gameObject.transform.Find ("Rabbit6").transform.localScale = new Vector3 (0.6f, -0.6f, 0.6f);
			break;
		case 3:
			m_whiteRabbit.transform.localScale = new Vector3 (-0.7f, 0.7f, 0.7f);
			m_rabbit.gameObject.transform.Find ("Rabbit6").transform.localScale = new Vector3 (0.6f, -0.6f, 0.6f);
			break;
		default:
			break;
		}
	}
	
	private void InitPermanentGraph (GameObject obj, GameObject objPrefabs, Vector2 vec, Quaternion qua)
	{
		obj = Instantiate (objPrefabs, vec, qua);
	}

	/// <summary>
	/// Marks the test as failed and rebuilds it. m_currentTest does not advance, so the same door
	/// position returns, with a new random color cube offset.
	/// </summary>
	private void RedoCurrentTest ()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	private void iOSMouseActions (GameObject sender, string eventString)
	{
		// The tenth character of the name selects the cube: "WhiteCubeT(Clone)" gives "T"
		// (forward) and "WhiteCubeD(Clone)" gives "D" (back). Any sender reaching this point needs
		// a name of at least ten characters, since Substring(9, 1) throws otherwise.
		string temp = sender.name.Substring (9, 1);
		if (temp == "T" || temp == "D") {
			// Leaving a cube always restores its white color, even after the answer is locked.
			if (eventString == "exit") {
				sender.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
			}
			// Once an answer has been judged wrong (m_errorCount is 1) or right (m_isPass),
			// further presses are ignored.
			if (m_errorCount == 1) {
				return;
			}
			if (m_isPass) {
				return;
			}
			// A tablet press only highlights the cube and remembers it; it does not answer yet.
			if (eventString == "down") {
				m_objb = sender;
				m_enter = true;
				m_objb.GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
			}
			// The answer is taken on release over the same cube that was pressed, and releasing
			// elsewhere does nothing. m_duringAnimation then blocks MouseActions until NewTest or
			// VokeClick clears it.
			if (eventString == "up" && sender == m_objb) {
				m_duringAnimation = true;
				if (temp == "T") {
					RabbitForwardButton ();
				} else {
					RabbitBackButton ();
				}
				// On a right answer the color cube is removed and the rabbit starts moving toward
				// the door.
				if (m_isPass) {
					Destroy (m_colorCubeBack);
					DoorRotate ();
				}
				m_objb.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
			}
		}
		// Dragging off the remembered cube cancels the press.
		if (eventString == "exit" && sender == m_objb) {
			m_enter = false;
			m_objb = null;
		}
		StartAnimation ();
		// m_duringAnimation, set above, stops MouseActions from reaching this point again, so the
		// blink sequence starts only once.
		if (m_errorCount == 1) {
			FailPic1 ();
		}
	}


	protected override void MouseActions (GameObject sender, string eventString)
	{
		// While a move or a fail sequence is running, every input is ignored, the base handling
		// included.
		if (m_duringAnimation == true)
			return;
		
		// The base handling runs first and may set p_blocked.
		base.MouseActions (sender, eventString);
		if (p_blocked)
			return;

		// Redo acts on press and rebuilds the current test without advancing it.
		if (sender == p_redo)
			if (eventString == "down") {
				RedoCurrentTest ();
				if (ResourceManager.Instance.isTablet) {
					ChangeiOSConfirmButton (false);
				}
		} 

		//help button
		if (sender.transform.parent == p_statusBar.transform) 
			return;

		// Tablets answer on press followed by release through iOSMouseActions; other devices
		// highlight a cube on hover ("enter") and answer on the first press.
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {	
				// Selects the cube by the tenth name character, as in iOSMouseActions.
				string temp = sender.name.Substring (9, 1);
				if (temp == "T" || temp == "D") {
					if (eventString == "exit") {
						sender.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
					}
					if (m_errorCount == 1) {
						return;
					}
					if (m_isPass) {
						return;
					}
					if (eventString == "enter") {
						sender.GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
					}
					// Pressing judges the answer at once. m_duringAnimation is set first, so no
					// further input arrives while the rabbit moves or the fail blink runs.
					if (eventString == "down") {
						m_duringAnimation = true;
						if (temp == "T") {
							RabbitForwardButton ();
						} else {
							RabbitBackButton ();
						}
						if (m_isPass) {
							Destroy (m_colorCubeBack);
							DoorRotate ();
						}
						sender.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
					}
				}
				StartAnimation ();
				if (m_errorCount == 1) {
					FailPic1 ();
				}
		}
	}

	/// <summary>
	/// Blink sequence for a wrong answer: the blink sprite appears on the direction graph, hides at
	/// (100, 100) after 0.3 s, reappears 0.6 s later, and Fail runs 0.9 s after that, 1.8 s after
	/// the start. Invoke calls each step by its method name, so the names must stay in step with
	/// these strings.
	/// </summary>
	private void FailPic1 ()
	{
		m_db.transform.position = m_direction.transform.position;
		Invoke ("FailPic2", 0.3f);
	}

	private void FailPic2 ()
	{
		m_db.transform.position = new Vector2 (100f, 100f);
		Invoke ("FailPic3", 0.6f);
	}

	private void FailPic3 ()
	{
		m_db.transform.position = m_direction.transform.position;
		Invoke ("Fail", 0.9f);
	}

	private void Fail ()
	{

		// The left beacon is moved onto the player to signal failure before Finish reports it.
		p_beaconLeft.transform.position = p_player.transform.position;
		m_currentTestIsCorrect = false;
		Finish ();
	}

	protected override void NewTest ()
	{
		// Destroys every object of the current test, including the animation frame objects and the
		// rabbit clone's children, resets the per-test flags to their start values and rebuilds
		// the scene for m_currentTest.
		Destroy (m_door);
		Destroy (m_db);
		Destroy (m_back);
		Destroy (m_whiteCubeFarword);
		Destroy (m_whiteCubeBack);
		Destroy (m_whiteRabbit);
		Destroy (m_colorCubeFarword);
		Destroy (m_colorCubeBack);
		Destroy (m_road);
		Destroy (m_direction);
		// The frame objects gathered by AnimationRabbitOverLook are destroyed and the list is
		// emptied, so the next move collects fresh frames.
		DesstroyList (m_listRabbit);
		if (ResourceManager.Instance.p_isMale) {
			Destroy (m_rabbit1);
			// Destroy is deferred to the end of the frame, so the clone can still be found by name
			// here and its children removed.
			foreach (Transform enermy in GameObject.Find ("Rabbit1(Clone)").transform) {
				Destroy (enermy.gameObject);		
			}
		} else {
			Destroy (m_rabbit);
			foreach (Transform enermy in GameObject.Find ("Rabbit(Clone)").transform) {
				Destroy (enermy.gameObject);		
			}
		}
		m_rabbiteFaceForward = true;
		m_isPass = false;
		m_isRabbitRotate = false;
		m_isRightButton = true;
		// Resets to "no wrong answer" so the cubes accept input again.
		m_errorCount = 100;
		m_isRunOnce = false;
		m_enter = false;
		p_player.transform.SetParent (null);
		p_beaconLeft.transform.position = new Vector2 (100f, 100f);
		p_beaconRight.transform.position = new Vector2 (-100, 100f);
		BuildSectionUI ();
		// Input is re-enabled only after the new scene exists.
		m_duringAnimation = false;
	}

	private void DesstroyList (List<GameObject> list)
	{
		// Destroys each object, then clears the list so that no references to destroyed objects
		// stay in it.
		for (int i = 0; i < list.Count; i++) {
			Destroy (list [i]);		
		}
		list.Clear ();
	}

	private void UpdatePlayerOnFailure ()
	{
		// Forwards to the SectionManager version; Finish calls this one when a test fails.
		base.UpdatePlayerOnFailure ();
	}

	private void StartAnimation ()
	{

	}

	private void Finish ()
	{



		// A passed test advances the index. The float casts avoid integer division: after the
		// third pass, progress is 3 / 5 = 0.6, where integer division would give 0.
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (progress);
		} else {
			// A failure leaves m_currentTest unchanged, so the rebuilt test uses the same door
			// entry.
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	private IEnumerator WaitOnFailure ()
	{
		
		// A coroutine that pauses for one second before calling OnTestFinished; it runs only when
		// started with StartCoroutine.
		yield return new WaitForSeconds (1f);
		
		OnTestFinished ();
		
	}

	private void RabbitForwardButton ()
	{
		// The forward answer is right when the rabbit's facing points at the door. In levels 0 and
		// 2 the right pairs are door left with backward facing and door right with forward facing;
		// in levels 1 and 3 they are door above with forward facing and door below with backward
		// facing. A right answer sets m_isPass, and a wrong one sets m_errorCount to 1; on tablets
		// the forward cube also stays highlighted and the back cube is whitened.
		if (ResourceManager.Instance.p_isMale) {
			m_rabbit = m_rabbit1;
		} else {
			m_rabbit = m_rabbit;
		}
		if (m_currentLevel == 0 || m_currentLevel == 2) {
			// The direction graph shares the door's x, so comparing it with the rabbit's x = -1
			// tells which side the door is on. Example: in level 0 (forward facing), test 0 has
			// the door at about x = -5.5, so this cube is wrong.
			if (m_direction.transform.position.x < m_rabbit.gameObject.transform.Find ("Rabbit6").transform.position.x) {
				if (m_rabbiteFaceForward) {
					if (ResourceManager.Instance.isTablet) {
						GameObject.Find ("WhiteCubeT(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
						GameObject.Find ("WhiteCubeD(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_isPass = false;
						m_errorCount = 1;
					} else {
						m_isPass = false;
						m_errorCount = 1;
					}
				} else {
					if (ResourceManager.Instance.isTablet) {
						GameObject.Find ("WhiteCubeT(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
						GameObject.Find ("WhiteCubeD(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_isPass = true;
						m_errorCount = 100;
					} else {
						m_isPass = true;
					}
				}
			} else {
				if (m_rabbiteFaceForward) {
					if (ResourceManager.Instance.isTablet) {
						GameObject.Find ("WhiteCubeT(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
						GameObject.Find ("WhiteCubeD(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_isPass = true;
						m_errorCount = 100;
					} else {
						m_isPass = true;
					}
				} else {
					if (ResourceManager.Instance.isTablet) {
						GameObject.Find ("WhiteCubeT(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
						GameObject.Find ("WhiteCubeD(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_isPass = false;
						m_errorCount = 1;
					} else {
						m_isPass = false;
						m_errorCount = 1;
					}
				}
			}
		} else {
			if (m_direction.transform.position.y > m_rabbit.gameObject.transform.Find ("Rabbit6").transform.position.y) {
				if (m_rabbiteFaceForward) {
					if (ResourceManager.Instance.isTablet) {
						GameObject.Find ("WhiteCubeT(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
						GameObject.Find ("WhiteCubeD(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_isPass = true;
						m_errorCount = 100;
					} else {
						m_isPass = true;
					}
				} else {
					if (ResourceManager.Instance.isTablet) {
						GameObject.Find ("WhiteCubeT(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
						GameObject.Find ("WhiteCubeD(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_isPass = false;
						m_errorCount = 1;
					} else {
						m_isPass = false;
						m_errorCount = 1;
					}
				}
			} else {
				if (m_rabbiteFaceForward) {
					if (ResourceManager.Instance.isTablet) {
						GameObject.Find ("WhiteCubeT(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
						GameObject.Find ("WhiteCubeD(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_isPass = false;
						m_errorCount = 1;
					} else {
						m_isPass = false;
						m_errorCount = 1;
					}
				} else {
					if (ResourceManager.Instance.isTablet) {
						GameObject.Find ("WhiteCubeT(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
						GameObject.Find ("WhiteCubeD(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_isPass = true;
						m_errorCount = 100;
					} else {
						m_isPass = true;
					}
				}
			}
		}
	}

	private void RabbitBackButton ()
	{
		// The back answer mirrors RabbitForwardButton. In levels 0 and 2 it is right with the door
		// left and forward facing, or the door right and backward facing; in levels 1 and 3, with
		// the door below and forward facing, or the door above and backward facing. On tablets the
		// back cube stays highlighted instead.
		if (ResourceManager.Instance.p_isMale) {
			m_rabbit = m_rabbit1;
		} else {
			m_rabbit = m_rabbit;
		}
		if (m_currentLevel == 0 || m_currentLevel == 2) {
			// This branch reads the door's x rather than the direction graph's; both were placed
			// at the same x, so the side test gives the same result. Example: level 2 (backward
			// facing), test 1 with the door at x = 3.5 on the right, is a right answer.
			if (m_door.transform.position.x < m_rabbit.gameObject.transform.Find ("Rabbit6").transform.position.x) {
				if (m_rabbiteFaceForward) {
					if (ResourceManager.Instance.isTablet) {
						GameObject.Find ("WhiteCubeD(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
						GameObject.Find ("WhiteCubeT(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_isPass = true;
						m_errorCount = 100;
					} else {
						m_isPass = true;
					}
				} else {
					if (ResourceManager.Instance.isTablet) {
						GameObject.Find ("WhiteCubeD(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
						GameObject.Find ("WhiteCubeT(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_isPass = false;
						m_errorCount = 1;
					} else {
						m_isPass = false;
						m_errorCount = 1;
					}
				}
			} else {
				if (m_rabbiteFaceForward) {
					if (ResourceManager.Instance.isTablet) {
						GameObject.Find ("WhiteCubeD(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
						GameObject.Find ("WhiteCubeT(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_isPass = false;
						m_errorCount = 1;
					} else {
						m_isPass = false;
						m_errorCount = 1;
					}
				} else {
					if (ResourceManager.Instance.isTablet) {
						GameObject.Find ("WhiteCubeD(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
						GameObject.Find ("WhiteCubeT(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_isPass = true;
						m_errorCount = 100;
					} else {
						m_isPass = true;
					}
				}
			}
		} else {
			if (m_direction.transform.position.y < m_rabbit.gameObject.transform.Find ("Rabbit6").transform.position.y) {
				if (m_rabbiteFaceForward) {
					if (ResourceManager.Instance.isTablet) {
						GameObject.Find ("WhiteCubeD(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
						GameObject.Find ("WhiteCubeT(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_isPass = true;
						m_errorCount = 100;
					} else {
						m_isPass = true;
					}
				} else {
					if (ResourceManager.Instance.isTablet) {
						GameObject.Find ("WhiteCubeD(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
						GameObject.Find ("WhiteCubeT(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_isPass = false;
						m_errorCount = 1;
					} else {
						m_isPass = false;
						m_errorCount = 1;
					}
				}
			} else {
				if (m_rabbiteFaceForward) {
					if (ResourceManager.Instance.isTablet) {
						GameObject.Find ("WhiteCubeD(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
						GameObject.Find ("WhiteCubeT(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_isPass = false;
						m_errorCount = 1;
					} else {
						m_isPass = false;
						m_errorCount = 1;
					}
				} else {
					if (ResourceManager.Instance.isTablet) {
						GameObject.Find ("WhiteCubeD(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
						GameObject.Find ("WhiteCubeT(Clone)").GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_isPass = true;
						m_errorCount = 100;
					} else {
						m_isPass = true;
					}
				}
			}
		}
	}

	private void RabbitMove ()
	{

	}

	private void VokeClick ()
	{
		// Clears the input lock that MouseActions checks.
		m_duringAnimation = false;
	}

	private void DoorRotate ()
	{
		// Turns the rabbit toward the door and sends it past the bound that Update watches. In
		// levels 0 and 2, a door on the left gives y scale -0.6 and a move to x = -10, and a door
		// on the right gives +0.6 and x = 10. In levels 1 and 3, a door above gives +0.6 and y =
		// 10, and a door below gives -0.6 and y = -10. The scale sign set here is what Update
		// reads as facing, and each move is linear at iTween speed 2 while the frame animation
		// plays.
		if (ResourceManager.Instance.p_isMale) {
			m_rabbit = m_rabbit1;
		} else {
			m_rabbit = m_rabbit;
		}
		if (m_currentLevel == 0 || m_currentLevel == 2) {
			if (m_direction.transform.position.x < m_rabbit.gameObject.transform.Find ("Rabbit6").transform.position.x) {
				m_rabbit.gameObject.transform.Find ("Rabbit6").transform.localScale = new Vector3 (0.6f, -0.6f, 0.6f);
				AnimationRabbitOverLook (4, -1, true);
				iTween.MoveTo (m_rabbit.gameObject.transform.Find ("Rabbit6").gameObject, iTween.Hash ("x", -10f, "speed", 2f, "easetype", iTween.EaseType.linear)); 
			} else {
				m_rabbit.gameObject.transform.Find ("Rabbit6").transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
				AnimationRabbitOverLook (4, -1, true);
				iTween.MoveTo (m_rabbit.gameObject.transform.Find ("Rabbit6").gameObject, iTween.Hash ("x", 10f, "speed", 2f, "easetype", iTween.EaseType.linear));
			}
		} else {
			if (m_direction.transform.position.y > m_rabbit.gameObject.transform.Find ("Rabbit6").transform.position.y) {
				m_rabbit.gameObject.transform.Find ("Rabbit6").transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
				AnimationRabbitOverLook (4, -1, true);
				iTween.MoveTo (m_rabbit.gameObject.transform.Find ("Rabbit6").gameObject, iTween.Hash ("y", 10f, "speed", 2f, "easetype", iTween.EaseType.linear));
			} else if (m_direction.transform.position.y < m_rabbit.gameObject.transform.Find ("Rabbit6").transform.position.y) {
				m_rabbit.gameObject.transform.Find ("Rabbit6").transform.localScale = new Vector3 (0.6f, -0.6f, 0.6f);
				AnimationRabbitOverLook (4, -1, true);
				iTween.MoveTo (m_rabbit.gameObject.transform.Find ("Rabbit6").gameObject, iTween.Hash ("y", -10f, "speed", 2f, "easetype", iTween.EaseType.linear));
			}
		}

		// Input stays locked during the walk; NewTest clears the lock again.
		m_duringAnimation = true;
	}

	private void PassTrouble ()
	{
		if (ResourceManager.Instance.p_isMale) {
			m_rabbit = m_rabbit1;
		} else {
			m_rabbit = m_rabbit;
		}
		// Removing Rabbit6 makes Update's null checks return early from the next frame on, so the
		// pass is reported only once.
		Destroy (m_rabbit.gameObject.transform.Find ("Rabbit6").gameObject);
		m_currentTestIsCorrect = true;
		// The right beacon and the player are moved to mark success, then Finish advances
		// m_currentTest and reports the progress.
		p_beaconRight.transform.position = new Vector2 (5f, 50f);
		p_player.transform.position = new Vector2 (0f, 50f);
		Finish ();
	}
}
