/*
 * Runs one timed puzzle section. A player character starts on a top floor and has to reach a
 * bottom floor by way of two ladders, and cubes on each floor block the way. Start loads the
 * prefabs and rolls the per-test cube counts, and BuildSectionUI lays out one test. Each button
 * press removes cubes next to the player, and RabbitMove then chains iTween moves whose completion
 * callbacks reopen input. Update flips the sprites each frame and fails a test whose animation
 * stays unfinished for three seconds. NewTest tears the scene down and rebuilds it, and Finish
 * reports success, with progress, or failure.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class MatchPositionManager : SectionManager
{
	private int[] m_cubeCountT;                                                                                  //sets up an array of all the counts of cubes to appear at a certain x-position along the chain
	private int[] m_cubeCountM;                                                                                  //sets up an array of all the counts of cubes to appear at a certain x-position along the chain
	private int[] m_cubeCountL;                                                                                  //sets up an array of all the counts of cubes to appear at a certain x-position along the chain
	/// <summary>
	/// The fields from here down to m_objb hold scene instances for the current test. NewTest
	/// destroys them and BuildSectionUI creates them again.
	/// </summary>
	private GameObject m_back;

	private GameObject m_whiteCubeTop;
	private GameObject m_whiteCubeDown;
	private GameObject m_whiteCubeLift;
	private GameObject m_whiteCubeRight;
	private GameObject m_colorCube;
	private GameObject m_ladder;
	private GameObject m_ladder2;
	private GameObject m_whiteRabbit;
	private GameObject m_whiteRabbitBack;
	/// <summary>
	/// Only the rabbit set that matches ResourceManager.Instance.p_isMale is created, so the
	/// members of the other set stay unassigned.
	/// </summary>
	private GameObject m_rabbitB;
	private GameObject m_rabbitC;
	private GameObject m_whiteRabbit1;
	private GameObject m_whiteRabbitBack1;
	private GameObject m_rabbitB1;
	private GameObject m_rabbitC1;
	private GameObject m_objb;

	/// <summary>
	/// These are the live cube instances on the three floors: T at y 2.66, M at y -0.81 and L at y
	/// -4.44. RabbitMove and the move methods treat an empty list as a cleared floor.
	/// </summary>
	private List<GameObject> m_listColorCubeT = new List<GameObject>();
	private List<GameObject> m_listColorCubeM = new List<GameObject>();
	private List<GameObject> m_listColorCubeL = new List<GameObject>();
	/// <summary>
	/// Holds one entry per test, in order. True places the first ladder at x -3.84 and false places
	/// it at x -0.94.
	/// </summary>
	private List<bool> m_listLadderLeft = new List<bool>();
	private List<float> m_listColorCubePosXT = new List<float>();
	private List<float> m_listColorCubePosXM = new List<float>();
	private List<float> m_listColorCubePosXL = new List<float>();

	/// <summary>
	/// Sets the length of every per-test array and serves as the divisor for progress in Finish.
	/// </summary>
	private int m_maxTest = 5;
	private int m_currentTest;
	/// <summary>
	/// Set by RightWhiteRabbit once the L floor is empty. It is cleared by RabbitMove, fail and
	/// RedoCurrentTest before Finish reads it.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True from a move press until an iTween completion callback runs. While it is set,
	/// MouseActions ignores input and Update counts stuck time.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;

	private GameObject m_backPrefabs;
	private GameObject m_whiteCubePrefabsT;
	private GameObject m_whiteCubePrefabsD;
	private GameObject m_whiteCubePrefabsL;
	private GameObject m_whiteCubePrefabsR;
	private GameObject m_colorCubePrefabs;
	private GameObject m_ladderPrefabs;
	private GameObject m_ladderPrefabs2;
	private GameObject m_whiteRabbitPrefabs;
	private GameObject m_whiteRabbitBackPrefabs;
	private GameObject m_rabbitBPrefabs;
	private GameObject m_rabbitCPrefabs;
	private GameObject m_whiteRabbit1Prefabs;
	private GameObject m_whiteRabbitBack1Prefabs;
	private GameObject m_rabbitB1Prefabs;
	private GameObject m_rabbitC1Prefabs;

	/// <summary>
	/// These hold the latest values drawn in InitGameVariables and are copied at once into the
	/// arrays.
	/// </summary>
	private int m_cubeT;
	private int m_cubeM;
	private int m_cubeL;
	private float m_stuckFrames;
	/// <summary>
	/// Set when a move starts or a test ends, and cleared only by VokeClick1, VokeClick2 and
	/// VokeClick3. While it is set, MouseActions rejects every move.
	/// </summary>
	private bool m_shield;
	private bool m_isLadderLeft = true;
	private bool m_isPass;
	/// <summary>
	/// Read by Update each frame to choose between positive and negative x scale for the player.
	/// </summary>
	private bool m_rabbiteFaceRight = true;
	/// <summary>
	/// True once the player's x equals a ladder x. Update then shows the back-facing white rabbit
	/// instead of the front one.
	/// </summary>
	private bool m_isRabbitRotate;
	/// <summary>
	/// A press of T, D or L made at the bottom clears this flag, and RabbitMove then fails the test
	/// instead of walking on.
	/// </summary>
	private bool m_isRightButton = true;
	/// <summary>
	/// On tablets, m_objb is the object that received "down", and only an "up" on that same object
	/// runs a move.
	/// </summary>
	bool m_enter;
	bool m_passenter;

	/// <summary>
	/// The order matters. The prefabs must be loaded and the per-test arrays filled before
	/// BuildSectionUI instantiates objects and indexes those arrays with m_currentTest.
	/// </summary>
	private void Start ()
	{
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();

		m_currentTest = 0;
		
		BuildSectionUI ();
	}

	/// <summary>
	/// Everything below runs only while p_blocked is false, so a blocked section keeps its last
	/// facing and sprite state.
	/// </summary>
	private void Update() {
		if (p_blocked == false) {

			if (m_duringAnimation) {
				// m_stuckFrames counts seconds while a move is animating and the player is still above the
				// bottom floor. After 3 such seconds the round is treated as stuck and failed.
				if (p_player.transform.position.y > -4.08f) {
					m_stuckFrames += Time.deltaTime;
				}
				// The count is clamped so the equality test below fires even if a frame pushed it
				// past 3.
				if(m_stuckFrames >= 3f)
				{
					m_stuckFrames = 3f;
				}
				if (m_stuckFrames == 3f) {
					PassTrouble ();
				}
			}
			// These scales overwrite, every frame, the ±1 scale that BuildSectionUI gives the
			// white rabbit. The white rabbit always mirrors the player, with its x scale negated.
			if (m_rabbiteFaceRight) {
				p_player.transform.localScale = new Vector3 (0.47f, 0.5f, 0.5f);
			} else {
				p_player.transform.localScale = new Vector3 (-0.47f, 0.5f, 0.5f);
			}

			if (ResourceManager.Instance.p_isMale) {
				m_whiteRabbit1.transform.localScale = new Vector3 (p_player.transform.localScale.x * -1, 0.5f, 0.5f);
			} else {
				m_whiteRabbit.transform.localScale = new Vector3 (p_player.transform.localScale.x * -1, 0.5f, 0.5f);
			}

			// This is an exact float equality, so it only holds once the tween has placed the
			// player exactly on the ladder's x.
			if (m_ladder.transform.position.x == p_player.transform.position.x) {
				m_isRabbitRotate = true;
			}

			// This band, from -0.58 to -0.5, is the middle floor after the first ladder. The
			// player turns to face the second ladder. For example, ladder at -3.84 and ladder2 at
			// -0.34 gives the first x as the smaller one, so the player faces right.
			if (p_player.transform.position.y <= -0.5f) {
				if (p_player.transform.position.y >= -0.58f) {
					m_isRabbitRotate = false;
					if (m_ladder.transform.position.x > m_ladder2.transform.position.x) {
						m_rabbiteFaceRight = false;
					} else {
						m_rabbiteFaceRight = true;
					}
				}
			}

			if (m_ladder2.transform.position.x == p_player.transform.position.x) {
				m_isRabbitRotate = true;
			}

			// On the bottom floor, from -4.23 to -4.18, the player always faces right, toward the
			// L cubes.
			if (p_player.transform.position.y <= -4.18f) {
				if (p_player.transform.position.y >= -4.23f) {
					m_isRabbitRotate = false;
					m_rabbiteFaceRight = true;
				}
			}

			// Only the set picked by p_isMale exists, so the same flag has to choose which pair to
			// toggle here.
			if (m_isRabbitRotate == true) {
				if (ResourceManager.Instance.p_isMale) {
					m_whiteRabbit1.SetActive (false);
					m_whiteRabbitBack1.SetActive (true);
				} else {
					m_whiteRabbit.SetActive (false);
					m_whiteRabbitBack.SetActive (true);
				}
			} else {
				if (ResourceManager.Instance.p_isMale) {
					m_whiteRabbit1.SetActive (true);
					m_whiteRabbitBack1.SetActive (false);
				} else {
					m_whiteRabbit.SetActive (true);
					m_whiteRabbitBack.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Each name has to exist in p_assetBundle. Otherwise the field stays null and the matching
	/// Instantiate in BuildSectionUI fails.
	/// </summary>
	protected override void LoadAssetBundle ()
	{
		m_backPrefabs        = p_assetBundle.LoadAsset <GameObject> ("Back");
		m_whiteCubePrefabsT   = p_assetBundle.LoadAsset <GameObject> ("WhiteCubeT");
		m_whiteCubePrefabsD   = p_assetBundle.LoadAsset <GameObject> ("WhiteCubeD");
		m_whiteCubePrefabsL   = p_assetBundle.LoadAsset <GameObject> ("WhiteCubeL");
		m_whiteCubePrefabsR   = p_assetBundle.LoadAsset <GameObject> ("WhiteCubeR");

		m_ladderPrefabs     = p_assetBundle.LoadAsset <GameObject> ("Ladder");
		m_ladderPrefabs2     = p_assetBundle.LoadAsset <GameObject> ("Ladder2");

		m_whiteRabbitPrefabs   = p_assetBundle.LoadAsset <GameObject> ("WhiteRabbit");
		m_whiteRabbit1Prefabs   = p_assetBundle.LoadAsset <GameObject> ("WhiteRabbit1");

		m_colorCubePrefabs     = p_assetBundle.LoadAsset <GameObject> ("ColorCube");

		m_whiteRabbitBackPrefabs = p_assetBundle.LoadAsset <GameObject> ("WhiteRabbitBack");
		m_whiteRabbitBack1Prefabs = p_assetBundle.LoadAsset <GameObject> ("WhiteRabbitBack1");

		m_rabbitBPrefabs = p_assetBundle.LoadAsset <GameObject> ("RabbitB");
		m_rabbitCPrefabs = p_assetBundle.LoadAsset <GameObject> ("RabbitC");
		m_rabbitB1Prefabs = p_assetBundle.LoadAsset <GameObject> ("RabbitB1");
		m_rabbitC1Prefabs = p_assetBundle.LoadAsset <GameObject> ("RabbitC1");
	}

	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		// The middle beacon's collider is narrowed to 0.1 wide. RabbitMove later places it half a
		// unit left of the first L cube when a test fails.
		p_beaconMiddle.GetComponent<BoxCollider2D> ().size = new Vector2 (0.1f, 1f);
		m_cubeCountT = new int[m_maxTest];                                                                                  //makes the length of the x-position count length to the maximum test
		m_cubeCountM = new int[m_maxTest];                                                                                  //makes the length of the x-position count length to the maximum test
		m_cubeCountL = new int[m_maxTest];                                                                                  //makes the length of the x-position count length to the maximum test

		for (int i = 0; i < m_maxTest; i++) {                                                                            //inputs values into the object array list
			// The integer Random.Range leaves out its upper bound. So T counts are always 1, M
			// counts are 1 on levels 0 and 1 and 2 on later levels, and L counts are always 2.
			m_cubeT = UnityEngine.Random.Range (1, 2);
			m_cubeCountT [i] = m_cubeT;
			if (m_currentLevel == 0 || m_currentLevel == 1) {
				m_cubeM = UnityEngine.Random.Range (1, 2);
				m_cubeCountM [i] = m_cubeM;
			} else {
				m_cubeM = UnityEngine.Random.Range (2, 3);
				m_cubeCountM [i] = m_cubeM;
			}
			m_cubeL = UnityEngine.Random.Range (2, 3);
			m_cubeCountL [i] = m_cubeL;
			// Ladder sides alternate by test index: tests 0, 2 and 4 get true, and tests 1 and 3
			// get false.
			if (i % 2 == 0) {
				m_isLadderLeft = true;
				m_listLadderLeft.Add (m_isLadderLeft);
			} else if (i % 2 == 1) {
				m_isLadderLeft = false;
				m_listLadderLeft.Add (m_isLadderLeft);
			}
		}
	}

	/// <summary>
	/// This method reads index m_currentTest of the per-test arrays and m_listLadderLeft, so it
	/// relies on m_currentTest staying below m_maxTest. It ends by calling RabbitMove, which starts
	/// no tween while T cubes remain.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		p_playerAnimator.SetTrigger ("default");
		// The player starts at the opposite side from the first ladder, at -1.21 for a left ladder
		// and -3.29 for a right one, so the T cube at about x -2.28 sits between them.
		if (m_listLadderLeft [m_currentTest]) {
			p_player.transform.position = new Vector2 (-1.21f, 2.9f);
			p_player.transform.localScale = new Vector3 (0.47f, 0.5f, 0.5f);
		} else {
			p_player.transform.position = new Vector2 (-3.29f, 2.9f);
			p_player.transform.localScale = new Vector3 (0.47f, 0.5f, 0.5f);
		}
		// Parks the left beacon far outside the play area until a failure moves it.
		p_beaconLeft.transform.position = new Vector2 (-100, 100);
		if (ResourceManager.Instance.p_isMale) {
			m_rabbitB1 = Instantiate (m_rabbitB1Prefabs, new Vector2 (-100f, -100f), Quaternion.Euler (0, 0, 0));
		} else {
			m_rabbitB = Instantiate (m_rabbitBPrefabs, new Vector2 (-100f, -100f), Quaternion.Euler (0, 0, 0));
		}
		m_back   = Instantiate (m_backPrefabs, new Vector2 (0, 0), Quaternion.Euler (0, 0, 0));
		m_whiteCubeTop   = Instantiate (m_whiteCubePrefabsT, new Vector2 (5.59f, 0.57f), Quaternion.Euler (0, 0, 0));
		m_whiteCubeDown   = Instantiate (m_whiteCubePrefabsD, new Vector2 (5.62f, -2.54f), Quaternion.Euler (0, 0, 0));
		m_whiteCubeLift   = Instantiate (m_whiteCubePrefabsL, new Vector2 (4.51f, -0.92f), Quaternion.Euler (0, 0, 0));
		m_whiteCubeRight   = Instantiate (m_whiteCubePrefabsR, new Vector2 (6.81f, -0.93f), Quaternion.Euler (0, 0, 0));
		if (ResourceManager.Instance.p_isMale) {
			m_whiteRabbit1   = Instantiate (m_whiteRabbit1Prefabs, new Vector2 (5.63f, -0.97f), Quaternion.Euler (0, 0, 0));
			m_whiteRabbitBack1 = Instantiate (m_whiteRabbitBack1Prefabs, new Vector2 (5.658f, -0.97f), Quaternion.Euler (0, 0, 0));
			m_whiteRabbitBack1.SetActive (false);
			m_whiteRabbitBack1.transform.localScale = new Vector2 (0.4f, 0.4f);
		} else {
			m_whiteRabbit   = Instantiate (m_whiteRabbitPrefabs, new Vector2 (5.63f, -0.97f), Quaternion.Euler (0, 0, 0));
			m_whiteRabbitBack = Instantiate (m_whiteRabbitBackPrefabs, new Vector2 (5.658f, -0.97f), Quaternion.Euler (0, 0, 0));
			m_whiteRabbitBack.SetActive (false);
			m_whiteRabbitBack.transform.localScale = new Vector2 (0.4f, 0.4f);
		}

		//build color cube T

		for (int i = 0; i < m_cubeCountT [m_currentTest]; i++) {
			m_colorCube = Instantiate (m_colorCubePrefabs);
			m_colorCube.name += i;
			m_listColorCubeT.Add (m_colorCube);
			// The inner loop moves every T cube made so far to one point, so all T cubes share the
			// same position.
			for (int j = 0; j < m_listColorCubeT.Count; j++) {
				if (m_listLadderLeft[m_currentTest]) {
					m_listColorCubeT [j].transform.position = new Vector2 (-2.29f, 2.66f);
				} else {
					m_listColorCubeT [j].transform.position = new Vector2 (-2.26f, 2.66f);
				}
			}
		}

		if (m_listLadderLeft[m_currentTest]) {
			m_ladder   = Instantiate (m_ladderPrefabs, new Vector2 (-3.84f, 0.45f), Quaternion.Euler (0, 0, 0));
			if (ResourceManager.Instance.p_isMale) {
				// This scale only lasts until the next unblocked Update, which replaces it with
				// ±0.5 mirrored from the player.
				m_whiteRabbit1.transform.localScale = new Vector3 (-1, 1, 1);
			} else {
				m_whiteRabbit.transform.localScale = new Vector3 (-1, 1, 1);
			}
		} else {
			m_ladder   = Instantiate (m_ladderPrefabs, new Vector2 (-0.94f, 0.45f), Quaternion.Euler (0, 0, 0));
			if (ResourceManager.Instance.p_isMale) {
				m_whiteRabbit1.transform.localScale = new Vector3 (1, 1, 1);
			} else {
				m_whiteRabbit.transform.localScale = new Vector3 (1, 1, 1);
			}
		}

		//build color cube M
		for (int i = 0; i < m_cubeCountM [m_currentTest]; i++) {
			m_colorCube = Instantiate (m_colorCubePrefabs);
			m_colorCube.name += i;
			m_listColorCubeM.Add (m_colorCube);
			// On levels 0 and 1 the first M cube sits 1.5 past the ladder. On later levels it sits
			// right under the ladder, and each further cube is 1.5 farther away. For example, with
			// a left ladder at -3.84 on level 2, the cubes land at -3.84 and -2.34.
			for (int j = 0; j < m_listColorCubeM.Count; j++) {
				if (m_currentLevel == 0 || m_currentLevel == 1) {
					if (m_listLadderLeft [m_currentTest]) {
						m_listColorCubeM [j].transform.position = new Vector2 (m_ladder.transform.position.x + 1.5f + j * 1.5f, -0.81f);
					} else {
						m_listColorCubeM [j].transform.position = new Vector2 (m_ladder.transform.position.x - 1.5f - j * 1.5f, -0.81f);
					}
				} else {
					if (m_listLadderLeft [m_currentTest]) {
						m_listColorCubeM [j].transform.position = new Vector2 (m_ladder.transform.position.x + j * 1.5f, -0.81f);
					} else {
						m_listColorCubeM [j].transform.position = new Vector2 (m_ladder.transform.position.x - j * 1.5f, -0.81f);
					}
				}
				
			}
		}

		// The second ladder goes 2 beyond the last M cube, at y -3.03. In the level 2 example,
		// -2.34 + 2 gives -0.34.
		if (m_listLadderLeft[m_currentTest]) {
			m_ladder2   = Instantiate (m_ladderPrefabs2, new Vector2 (m_listColorCubeM [m_listColorCubeM.Count - 1].transform.position.x + 2, -3.03f), Quaternion.Euler (0, 0, 0));
		} else {
			m_ladder2   = Instantiate (m_ladderPrefabs2, new Vector2 (m_listColorCubeM [m_listColorCubeM.Count - 1].transform.position.x - 2, -3.03f), Quaternion.Euler (0, 0, 0));
		}

		//build color cube L
		for (int i = 0; i < m_cubeCountL [m_currentTest]; i++) {
			m_colorCube = Instantiate (m_colorCubePrefabs);
			m_colorCube.name += i;
			m_listColorCubeL.Add (m_colorCube);
			// Each pass of the inner loop draws a new float offset between 1 and 2 for every cube,
			// so only the last pass decides where the cubes end up. On levels 0 and 1, with a left
			// ladder and ladder2 at -0.34, the first L cube lands at 1.26. On later levels it sits
			// at ladder2's own x.
			for (int j = 0; j < m_listColorCubeL.Count; j++) {
				if (m_currentLevel == 0 || m_currentLevel == 1) {
					if (m_listLadderLeft [m_currentTest]) {
						m_listColorCubeL [j].transform.position = new Vector2 (m_ladder2.transform.position.x + 1.6f + j * UnityEngine.Random.Range (1f, 2f), -4.44f);
					} else {
						m_listColorCubeL [j].transform.position = new Vector2 (m_ladder2.transform.position.x + 1.1f + j * UnityEngine.Random.Range (1f, 2f), -4.44f);
					}
				} else {
					if (m_listLadderLeft [m_currentTest]) {
						m_listColorCubeL [j].transform.position = new Vector2 (m_ladder2.transform.position.x + j * UnityEngine.Random.Range (1f, 2f), -4.44f);
					} else {
						m_listColorCubeL [j].transform.position = new Vector2 (m_ladder2.transform.position.x + j * UnityEngine.Random.Range (1f, 2f), -4.44f);
					}
				}
				
			}
		}

		RabbitMove ();
	}

	private void InitPermanentGraph(GameObject obj, GameObject objPrefabs, Vector2 vec, Quaternion qua) {
		obj = Instantiate (objPrefabs, vec, qua);
	}

	/// <summary>
	/// Rebuilds the same test, since m_currentTest is left as it is, and clears the result flag
	/// first.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
	}


	#region Mouse Actions

	/// <summary>
	/// Tablet input works in two steps. "down" records and highlights the object, an "up" on that
	/// same object runs the move, and an "exit" forgets it. The name's tenth character picks the
	/// move: for example, a clone named "WhiteCubeT(Clone)" gives "T". Every sender reaching here
	/// needs a name of at least ten characters, or Substring throws.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString){
		string nameLeft =  sender.name.Substring (9, 1);
		if (nameLeft == "T"
			|| nameLeft == "D" 
			|| nameLeft == "L"
			|| nameLeft == "R") {
			// Presses are ignored between y 0.6 and 2.87, and between -2.92 and -0.56, which are
			// the ladder and walking stretches. The player's stopping heights of 2.9, 0.5, -0.55,
			// -3.14 and -4.2 all fall outside these bands.
			if (p_player.transform.position.y <= 2.87f) {
				if (p_player.transform.position.y >= 0.6f) {
					return;
				}
			}

			if (p_player.transform.position.y <= -0.56f) {
				if (p_player.transform.position.y >= -2.92f) {
					return;
				}
			}

			if (eventString == "exit") {
				sender.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
			}

			if (m_duringAnimation) {
				return;
			}

			if (eventString == "down") {
				m_objb = sender;
				m_enter = true;
				m_objb.GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
			}

			if (eventString == "up" && sender == m_objb) {
				m_shield = true;
				if (nameLeft == "T") {
					TopWhiteRabbit ();
					// At the bottom with L cubes still left, any move other than R clears
					// m_isRightButton, and the RabbitMove call below then fails the test.
					if (p_player.transform.position.y < -4.18f) {
						if (p_player.transform.position.y > -4.25f && m_listColorCubeL.Count > 0) {
							m_isRightButton = false;
						}
					}
				} else if (nameLeft == "D") {
					DownWhiteRabbit ();
					if (p_player.transform.position.y < -4.18f) {
						if (p_player.transform.position.y > -4.25f && m_listColorCubeL.Count > 0) {
							m_isRightButton = false;
						}
					}
				} else if (nameLeft == "L") {
					LeftWhiteRabbit ();
					if (p_player.transform.position.y < -4.18f) {
						if (p_player.transform.position.y > -4.25f && m_listColorCubeL.Count > 0) {
							m_isRightButton = false;
						}
					}
				} else if (nameLeft == "R") {
					RightWhiteRabbit ();
					m_isRightButton = true;
				}
				m_objb.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);

				// If the move leads RabbitMove to start no tween with a completion callback,
				// m_duringAnimation stays true. Update then counts up to 3 seconds and fails the
				// test through PassTrouble.
				m_duringAnimation = true;
				RabbitMove ();

			}

			if (eventString == "exit" && sender == m_objb) {
				m_enter = false;
				m_objb = null;
			}

		}
		StartAnimation ();
	}

	/// <summary>
	/// The guards run in order: an animation in progress, the base handling, blocked, a stuck
	/// failure, a solved floor, then an accepted move still running. After that come the redo
	/// button, a status bar child, and finally the tablet or desktop move handling.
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

		// Once the stuck counter has reached 3, the failure sequence owns the round and all
		// input is ignored.
		if (m_stuckFrames >= 3f) {
			return;
		}

		// An empty L list is the state RightWhiteRabbit treats as solved, so no more moves are
		// taken.
		if (m_listColorCubeL.Count == 0) { 
			return;
		}

		if (m_shield == true) {
			return;
		}

		if (m_duringAnimation == false && sender == p_redo && eventString == "down") {
			// The running tween is stopped before the rebuild, so it cannot go on moving the
			// player from the old layout.
			iTween.Stop (p_player);
			RedoCurrentTest ();
			p_playerAnimator.SetTrigger ("default");
			if (ResourceManager.Instance.isTablet) {
				ChangeiOSConfirmButton (false);
			}
		}

		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {
			// On desktop a move happens on "down" alone. "enter" only highlights the object, and
			// the highlight is reset as soon as the move is made.
			string nameLeft =  sender.name.Substring (9, 1);
			if (nameLeft == "T"
				|| nameLeft == "D" 
				|| nameLeft == "L"
				|| nameLeft == "R") {
				if (p_player.transform.position.y <= 2.87f) {
					if (p_player.transform.position.y >= 0.6f) {
						return;
					}
				}

				if (p_player.transform.position.y <= -0.56f) {
					if (p_player.transform.position.y >= -2.92f) {
						return;
					}
				}

				if (eventString == "exit") {
					sender.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
				}

				if (m_duringAnimation) {
					return;
				}

				if (eventString == "enter") {
					sender.GetComponent<SpriteRenderer> ().color = new Color32 (37, 197, 255, 255);
				}

				if (eventString == "down") {
					m_shield = true;
					if (nameLeft == "T") {
						TopWhiteRabbit ();
						if (p_player.transform.position.y < -4.18f) {
							if (p_player.transform.position.y > -4.25f && m_listColorCubeL.Count > 0) {
								m_isRightButton = false;
							}
						}
					} else if (nameLeft == "D") {
						DownWhiteRabbit ();
						if (p_player.transform.position.y < -4.18f) {
							if (p_player.transform.position.y > -4.25f && m_listColorCubeL.Count > 0) {
								m_isRightButton = false;
							}
						}
					} else if (nameLeft == "L") {
						LeftWhiteRabbit ();
						if (p_player.transform.position.y < -4.18f) {
							if (p_player.transform.position.y > -4.25f && m_listColorCubeL.Count > 0) {
								m_isRightButton = false;
							}
						}
					} else if (nameLeft == "R") {
						RightWhiteRabbit ();
						m_isRightButton = true;
					}
					sender.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);

					m_duringAnimation = true;
					RabbitMove ();
				}

			}
			StartAnimation ();
		}
	}

	#endregion

	/// <summary>
	/// The scene is torn down in three stages: the single instances, the running coroutines such as
	/// flashPlay, and the three cube lists. Every flag is then reset. m_duringAnimation is cleared
	/// only after BuildSectionUI, the method that runs RabbitMove for the fresh layout.
	/// </summary>
	protected override void NewTest ()
	{
		p_beaconLeft.transform.position = new Vector2 (-100, 100);
		// Unparents the player before the objects around it are destroyed.
		p_player.transform.SetParent(null);
		p_playerAnimator.SetTrigger ("default");

		Destroy (m_back);
		Destroy (m_whiteCubeTop);
		Destroy (m_whiteCubeDown);
		Destroy (m_whiteCubeLift);
		Destroy (m_whiteCubeRight);
		Destroy (m_colorCube);
		Destroy (m_ladder);
		Destroy (m_ladder2);
		if (ResourceManager.Instance.p_isMale) {
			Destroy (m_rabbitB1);
			Destroy (m_rabbitC1);
			Destroy (m_whiteRabbitBack1);
			Destroy (m_whiteRabbit1);
		} else {
			Destroy (m_rabbitB);
			Destroy (m_rabbitC);
			Destroy (m_whiteRabbitBack);
			Destroy (m_whiteRabbit);
		}

		StopAllCoroutines ();
		DesstroyList (m_listColorCubeT);
		DesstroyList (m_listColorCubeM);
		DesstroyList (m_listColorCubeL);

		m_stuckFrames = 0;
		m_shield = false;
		m_enter = false;
		m_passenter = false;
		BuildSectionUI ();
		m_duringAnimation = false;
		m_rabbiteFaceRight = true;
		m_isRabbitRotate = false;
		m_isRightButton = true;
	}

	/// <summary>
	/// Destroys each object and then empties the list, so later Count checks see an empty floor.
	/// </summary>
	private void DesstroyList(List<GameObject> list){
		for (int i = 0; i < list.Count; i++) {
			Destroy (list [i]);
		}

		list.Clear ();	
	}

	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure ();
	}

	private void StartAnimation(){
	}

	private void Finish ()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress is the share of tests finished. For example, after the third success it is
			// 3 / 5 = 0.6.
			float progress = m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (progress);
		}
		else
		{
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds (1);

		OnTestFinished ();
	}

	/// <summary>
	/// Faces the player left and clears every cube to the player's left on the floor whose y band
	/// the player is in. The bands are 2.8 to 3.1 for T, -0.56 to -0.4 for M and -4.2 to -4.1 for
	/// L.
	/// </summary>
	private void LeftWhiteRabbit(){
		m_rabbiteFaceRight = false;
		if (p_player.transform.position.y > 2.8f) {
			if (p_player.transform.position.y < 3.1f) {
				for (int i = 0; i < m_listColorCubeT.Count; i++) {
					if (m_listColorCubeT [i].transform.position.x < p_player.transform.position.x) {
						Destroy (m_listColorCubeT [i]);
						m_listColorCubeT.RemoveAt (i);
					}
				}
			}
		}

		if (p_player.transform.position.y > -0.56f) {
			if (p_player.transform.position.y < -0.4f) {
				for (int i = 0; i < m_listColorCubeM.Count; i++) {
					if (m_listColorCubeM [i].transform.position.x < p_player.transform.position.x) {
						Destroy (m_listColorCubeM [i]);
						m_listColorCubeM.RemoveAt (i);
					}
				}
			}
		}

		if (p_player.transform.position.y > -4.2f) {
			if (p_player.transform.position.y < -4.1f) {
				for (int i = 0; i < m_listColorCubeL.Count; i++) {
					if (m_listColorCubeL [i].transform.position.x < p_player.transform.position.x) {
						Destroy (m_listColorCubeL [i]);
						m_listColorCubeL.RemoveAt (i);
					}
				}
			}
		}
	}

	/// <summary>
	/// This mirrors LeftWhiteRabbit, removing the cubes to the right. The bottom band here is -4.25
	/// to -4.18, which takes in the player's resting height of -4.2. Emptying the L list there is
	/// the only success path: the test is marked correct and Finish runs.
	/// </summary>
	private void RightWhiteRabbit(){
		m_rabbiteFaceRight = true;
		if (p_player.transform.position.y > 2.8f) {
			if (p_player.transform.position.y < 3.1f) {
				for (int i = 0; i < m_listColorCubeT.Count; i++) {
					if (m_listColorCubeT [i].transform.position.x > p_player.transform.position.x) {
						Destroy (m_listColorCubeT [i]);
						m_listColorCubeT.RemoveAt (i);
					}
				}
			}
		}

		if (p_player.transform.position.y > -0.6f) {
			if (p_player.transform.position.y < -0.4f) {
				for (int i = 0; i < m_listColorCubeM.Count; i++) {
					if (m_listColorCubeM [i].transform.position.x > p_player.transform.position.x) {
						Destroy (m_listColorCubeM [i]);
						m_listColorCubeM.RemoveAt (i);
					}
				}
			}
		}

		if (p_player.transform.position.y > -4.25f) {
			if (p_player.transform.position.y < -4.18f) {
				for (int i = 0; i < m_listColorCubeL.Count; i++) {
					if (m_listColorCubeL [i].transform.position.x > p_player.transform.position.x) {
						Destroy (m_listColorCubeL [i]);
						m_listColorCubeL.RemoveAt (i);
					}
				}
				if (m_listColorCubeL.Count == 0) {
					m_currentTestIsCorrect = true;
					Finish ();
				}
			}
		}
	}

	/// <summary>
	/// Works only while the player stands on a ladder, within 0.2 of its x. At about y 0.5 on the
	/// first ladder it removes M cubes under that ladder. At about y -3.14 on the second ladder it
	/// removes L cubes under ladder2.
	/// </summary>
	private void DownWhiteRabbit(){
		if (p_player.transform.position.y > 0.45f && p_player.transform.position.y < 0.55f) {
			if (p_player.transform.position.x < m_ladder.transform.position.x + 0.2f) {
				if (p_player.transform.position.x > m_ladder.transform.position.x - 0.2f) {
					for (int i = 0; i < m_listColorCubeM.Count; i++) {
						if (m_listColorCubeM[i].transform.position.x < m_ladder.transform.position.x + 0.2f) {
							if (m_listColorCubeM[i].transform.position.x > m_ladder.transform.position.x - 0.2f) {
								Destroy (m_listColorCubeM [i]);
								m_listColorCubeM.RemoveAt (i);
							}
						}
					}
				}
			}
		} else if (p_player.transform.position.y > -3.2f && p_player.transform.position.y < -2.9f) {
			if (p_player.transform.position.x < m_ladder2.transform.position.x + 0.2f) {
				if (p_player.transform.position.x > m_ladder2.transform.position.x - 0.2f) {
					for (int i = 0; i < m_listColorCubeL.Count; i++) {
						if (m_listColorCubeL[i].transform.position.x < m_ladder2.transform.position.x + 0.2f) {
							if (m_listColorCubeL[i].transform.position.x > m_ladder2.transform.position.x - 0.2f) {
								Destroy (m_listColorCubeL [i]);
								m_listColorCubeL.RemoveAt (i);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Uses the same ladder bands as DownWhiteRabbit. It removes T cubes within 0.2 of the first
	/// ladder's x, and M cubes within 0.2 of ladder2's x.
	/// </summary>
	private void TopWhiteRabbit(){
		if (p_player.transform.position.y > 0.45f && p_player.transform.position.y < 0.55f) {
			if (p_player.transform.position.x < m_ladder.transform.position.x + 0.2f) {
				if (p_player.transform.position.x > m_ladder.transform.position.x - 0.2f) {
					for (int i = 0; i < m_listColorCubeT.Count; i++) {
						if (m_listColorCubeT[i].transform.position.x < m_ladder.transform.position.x + 0.2f) {
							if (m_listColorCubeT[i].transform.position.x > m_ladder.transform.position.x - 0.2f) {
								Destroy (m_listColorCubeT [i]);
								m_listColorCubeT.RemoveAt (i);
							}
						}
					}
				}
			}
		} else if (p_player.transform.position.y > -3.2f && p_player.transform.position.y < -2.9f) {
			if (p_player.transform.position.x < m_ladder2.transform.position.x + 0.2f) {
				if (p_player.transform.position.x > m_ladder2.transform.position.x - 0.2f) {
					for (int i = 0; i < m_listColorCubeM.Count; i++) {
						if (m_listColorCubeM[i].transform.position.x < m_ladder2.transform.position.x + 0.2f) {
							if (m_listColorCubeM[i].transform.position.x > m_ladder2.transform.position.x - 0.2f) {
								Destroy (m_listColorCubeM [i]);
								m_listColorCubeM.RemoveAt (i);
							}
						}
					}
				}
			}
		}
	}
		
	/// <summary>
	/// Sets the walking animation and drives the player with a horizontal Rigidbody2D velocity
	/// instead of a tween.
	/// </summary>
	private void PeoPleMove(float speedX){
		p_playerAnimator.SetInteger ("walkstatus", 1);
		p_player.GetComponent<Rigidbody2D> ().velocity = new Vector2 (speedX, 0);

	}

	/// <summary>
	/// RabbitFoot, RabbitFoot2 and RabbitFoot3 are iTween onupdate callbacks, called by name, and
	/// they set the walk animation on every frame of a tween.
	/// </summary>
	private void RabbitFoot(){
		p_playerAnimator.SetInteger ("walkstatus", 1);
	}

	private void RabbitFoot2(){
		p_playerAnimator.SetInteger ("walkstatus", 3);
	}

	private void RabbitFoot3(){
		p_playerAnimator.SetInteger ("walkstatus", 14);
	}

	/// <summary>
	/// Picks the next automatic move from where the player is and which floors are clear. Each
	/// branch ends its tween at the height another branch checks, so the path goes on through its
	/// completion callback and the next press. The stops are: top, first ladder at 0.5 or the
	/// middle floor at -0.55, ladder2 at -3.14 or the bottom at -4.2, then the L cubes.
	/// </summary>
	private void RabbitMove(){
		if (p_player.transform.position.y > 2.87f && m_listColorCubeT.Count == 0) {
			// Walks to the ladder's x in one second. The second tween, delayed by one second, then
			// climbs down.
			iTween.MoveTo (p_player, iTween.Hash ("x", m_ladder.transform.position.x, "y", p_player.transform.position.y, "easetype", iTween.EaseType.linear, "time", 1.0f, "oncomplete", "VokeClick", "onupdate", "RabbitFoot", "onCompleteTarget", this.gameObject, "onUpdateTarget", this.gameObject));
			if (m_ladder.transform.position.x < p_player.transform.position.x) {
				m_rabbiteFaceRight = false;
			}
			if (m_currentLevel == 0 || m_currentLevel == 1) {
				if (m_listLadderLeft [m_currentTest]) {
					// A first M cube more than 0.4 past the ladder leaves the way clear, so the
					// player goes down to the middle floor (-0.55). Otherwise the player stops on
					// the ladder at 0.55 and waits for a D press.
					if (m_listColorCubeM [0].transform.position.x > m_ladder.transform.position.x + 0.4f) {
						iTween.MoveTo (p_player, iTween.Hash ("x", m_ladder.transform.position.x, "y", -0.55f, "delay", 1.0f, "easetype", iTween.EaseType.linear, "onupdate", "RabbitFoot2", "onUpdateTarget", this.gameObject, "time", 1.5f, "oncomplete", "VokeClick2", "onCompleteTarget", this.gameObject));
					} else {
						iTween.MoveTo (p_player, iTween.Hash ("x", m_ladder.transform.position.x, "y", 0.55f, "delay", 1.0f, "easetype", iTween.EaseType.linear, "onupdate", "RabbitFoot2", "onUpdateTarget", this.gameObject, "time", 1.5f, "oncomplete", "VokeClick3", "onCompleteTarget", this.gameObject));
					}
				} else {
					if (m_listColorCubeM [0].transform.position.x < m_ladder.transform.position.x - 0.4f) {
						iTween.MoveTo (p_player, iTween.Hash ("x", m_ladder.transform.position.x, "y", -0.55f, "delay", 1.0f, "easetype", iTween.EaseType.linear, "onupdate", "RabbitFoot2", "onUpdateTarget", this.gameObject, "time", 1.5f, "oncomplete", "VokeClick2", "onCompleteTarget", this.gameObject));
					} else {
						iTween.MoveTo (p_player, iTween.Hash ("x", m_ladder.transform.position.x, "y", 0.55f, "delay", 1.0f, "easetype", iTween.EaseType.linear, "onupdate", "RabbitFoot2", "onUpdateTarget", this.gameObject, "time", 1.5f, "oncomplete", "VokeClick3", "onCompleteTarget", this.gameObject));
					}
				}
			} else {
				if (m_listColorCubeM.Count > 0) {
					iTween.MoveTo (p_player, iTween.Hash ("x", m_ladder.transform.position.x, "y", 0.5f, "delay", 1.0f, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "RabbitFoot2", "onUpdateTarget", this.gameObject, "oncomplete", "VokeClick3", "onCompleteTarget", this.gameObject));
				} else {
					iTween.MoveTo (p_player, iTween.Hash ("x", m_ladder.transform.position.x, "y", -0.55f, "delay", 1.0f, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "RabbitFoot2", "onUpdateTarget", this.gameObject, "oncomplete", "VokeClick2", "onCompleteTarget", this.gameObject));
				}
			}
		}

		if (p_player.transform.position.y < 0.53f && p_player.transform.position.y > 0.48f) {
			if (m_listLadderLeft [m_currentTest]) {
				// Resuming from the ladder stop: with a left ladder, an M cube still under it (x
				// -3.84, not above -3.5) keeps the player waiting. Removing it with D empties the
				// list and lets the descent go ahead.
				if (m_listColorCubeM.Count == 0 || ((m_listColorCubeM.Count != 0) && m_listColorCubeM [0].transform.position.x > -3.5f)) {
					iTween.MoveTo (p_player, iTween.Hash ("x", m_ladder.transform.position.x, "y", -0.55f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "RabbitFoot3", "oncomplete", "VokeClick2", "onCompleteTarget", this.gameObject, "onUpdateTarget", this.gameObject));
				}
			} else {
				if (m_listColorCubeM.Count == 0 || ((m_listColorCubeM.Count != 0) && m_listColorCubeM [0].transform.position.x < -2.26f)) {
					iTween.MoveTo (p_player, iTween.Hash ("x", m_ladder.transform.position.x, "y", -0.55f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "RabbitFoot3", "oncomplete", "VokeClick2", "onCompleteTarget", this.gameObject, "onUpdateTarget", this.gameObject));
				}
			}
		}

		if (p_player.transform.position.y < -0.5f) {
			if (m_listColorCubeM.Count == 0) {
				if (p_player.transform.position.y > -0.56f) {
					// Walks across to ladder2 over 1.5 seconds. A second tween, delayed by the
					// same 1.5 seconds, descends once the walk has ended.
					iTween.MoveTo (p_player, iTween.Hash ("x", m_ladder2.transform.position.x, "y", -0.55f, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "RabbitFoot", "onUpdateTarget", this.gameObject));
					if (m_listLadderLeft [m_currentTest]) {
						// With a left ladder and a level 0 layout, the first L cube at 1.26 is
						// past 0.48, so the player goes straight to the bottom. On later levels
						// the cube sits at ladder2's x (-0.34), so the player stops at -3.14.
						if (m_listColorCubeL [0].transform.position.x > 0.48f) {
							iTween.MoveTo (p_player, iTween.Hash ("x", m_ladder2.transform.position.x, "y", -4.20f, "time", 1f, "delay", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "RabbitFoot2", "oncomplete", "VokeClick2", "onCompleteTarget", this.gameObject, "onUpdateTarget", this.gameObject));
						} else {
							iTween.MoveTo (p_player, iTween.Hash ("x", m_ladder2.transform.position.x, "y", -3.14f, "time", 1f, "delay", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "RabbitFoot2", "oncomplete", "VokeClick3", "onCompleteTarget", this.gameObject, "onUpdateTarget", this.gameObject));
						}
					} else {
						if (m_listColorCubeL [0].transform.position.x > m_ladder2.transform.position.x + 0.8f) {
							iTween.MoveTo (p_player, iTween.Hash ("x", m_ladder2.transform.position.x, "y", -4.20f, "time", 1f, "delay", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "RabbitFoot2", "oncomplete", "VokeClick2", "onCompleteTarget", this.gameObject, "onUpdateTarget", this.gameObject));
						} else {
							iTween.MoveTo (p_player, iTween.Hash ("x", m_ladder2.transform.position.x, "y", -3.14f, "time", 1f, "delay", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "RabbitFoot2", "oncomplete", "VokeClick3", "onCompleteTarget", this.gameObject, "onUpdateTarget", this.gameObject));
						}
					}
				}
			}
		}

		if (p_player.transform.position.y < -3.1f && p_player.transform.position.y > -3.16f) {
			if (m_listLadderLeft [m_currentTest]) {
				// Once D has removed the L cube under ladder2, the new first cube lies more than
				// 0.8 past the ladder, so the player finishes the descent.
				if (m_listColorCubeL.Count == 0 || m_listColorCubeL [0].transform.position.x > m_ladder2.transform.position.x + 0.8f) {
					iTween.MoveTo (p_player, iTween.Hash ("x", m_ladder2.transform.position.x, "y", -4.20f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "RabbitFoot3", "oncomplete", "VokeClick2", "onCompleteTarget", this.gameObject, "onUpdateTarget", this.gameObject));
				}
			} else {
				if (m_listColorCubeL.Count == 0 || m_listColorCubeL [0].transform.position.x > m_ladder2.transform.position.x + 0.8f) {
					iTween.MoveTo (p_player, iTween.Hash ("x", m_ladder2.transform.position.x, "y", -4.20f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "RabbitFoot3", "oncomplete", "VokeClick2", "onCompleteTarget", this.gameObject, "onUpdateTarget", this.gameObject));
				}
			}
		}

		if (p_player.transform.position.y < -4.18f) {
			if (p_player.transform.position.y > -4.25f && m_listColorCubeL.Count > 0) {
				// A non-R press at the bottom ends the test as a failure. The middle beacon is
				// placed half a unit short of the first L cube and the left beacon at (-7, 0).
				if (m_isRightButton == false) {
					m_shield = true;
					m_isRightButton = true;
					m_currentTestIsCorrect = false;
					p_beaconMiddle.transform.position = new Vector2 (m_listColorCubeL [0].transform.position.x - 0.5f, p_player.transform.position.y);
					p_beaconLeft.transform.position = new Vector2 (-7f, 0);
					Finish ();
				} else {
					// Walks at speed 2 to 1.1 short of the first L cube. VokeClick1 then reopens
					// input so the player can press R.
					iTween.MoveTo (p_player, iTween.Hash ("x", m_listColorCubeL [0].transform.position.x - 1.1f, "y", -4.20f, "speed", 2.0f, "easetype", iTween.EaseType.linear, "onupdate", "RabbitFoot", "onUpdateTarget", this.gameObject, "oncomplete", "VokeClick1", "onCompleteTarget", this.gameObject));

				}
			}
		}
	}

	/// <summary>
	/// VokeClick and the VokeClick1 to VokeClick3 callbacks are iTween oncomplete callbacks, called
	/// by name on this object. Each one ends the stuck count. Only the numbered ones clear m_shield
	/// and set a resting animation.
	/// </summary>
	private void VokeClick(){
		m_duringAnimation = false;
		m_stuckFrames = 0;
	}

	private void VokeClick1(){
		m_shield = false;
		m_duringAnimation = false;
		m_stuckFrames = 0;
		p_playerAnimator.SetInteger ("walkstatus", 2);
	}

	private void VokeClick2(){
		m_shield = false;
		m_duringAnimation = false;
		m_stuckFrames = 0;
		p_playerAnimator.SetInteger ("walkstatus", 19);
	}

	private void VK(){
		p_playerAnimator.SetInteger ("walkstatus", 2);
	}

	private void VokeClick3(){
		m_shield = false;
		m_duringAnimation = false;
		m_stuckFrames = 0;
		p_playerAnimator.SetInteger ("walkstatus", 15);
	}

	/// <summary>
	/// Fires at most once per stuck test. The flashing starts straight away and the failure follows
	/// one second later.
	/// </summary>
	private void PassTrouble(){
		if(m_stuckFrames == 3f)
		{
			// Setting -1 before anything else means PassTrouble's "== 3" test fails on the next
			// frame, so flashPlay and fail are scheduled once rather than every frame.
			m_stuckFrames = -1;
			StartCoroutine (flashPlay ());
			Invoke ("fail", 1f);
		}
	}

	/// <summary>
	/// Swaps the player's sorting order between -11 and 11 every 0.1 seconds, six times. It ends at
	/// 11 after about 0.6 seconds, which is before fail runs at 1 second.
	/// </summary>
	IEnumerator flashPlay(){
		yield return new WaitForSeconds (0.1f);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = -11;
		yield return new WaitForSeconds (0.1f);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 11;
		yield return new WaitForSeconds (0.1f);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = -11;
		yield return new WaitForSeconds (0.1f);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 11;
		yield return new WaitForSeconds (0.1f);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = -11;
		yield return new WaitForSeconds (0.1f);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 11;
	}

	/// <summary>
	/// Marks the test failed, sets m_shield so no further moves are taken, places the left beacon
	/// on the player and reports through Finish.
	/// </summary>
	private void fail(){
		m_shield = true;
		m_currentTestIsCorrect = false;
		p_beaconLeft.transform.position = p_player.transform.position;
		Finish ();
	}
}
