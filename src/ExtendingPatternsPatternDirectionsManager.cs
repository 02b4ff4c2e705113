/*
 * Runs a grid-path exercise. Each test has a six-step direction pattern and a start cell. The code
 * lays out a 10 by 10 grid with a walled corridor from the start to a flag, and the player extends
 * the pattern with direction buttons. Start loads the prefabs, generates all seven tests at once,
 * then builds the UI for m_currentTest; NewTest destroys everything under m_parent and rebuilds
 * it. A press clones the button, and the MoveRect, MoveRect1 and Loop coroutines step that clone
 * one cell from the expected path cell and check it against m_path. Level 0 draws the first three
 * steps on the grid, level 1 gives none, and from level 2 the player queues three steps after
 * three shown icons before all six are replayed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExtendingPatternsPatternDirectionsManager : SectionManager
{
	private GameObject m_parent;
	private GameObject m_BKL;
	private GameObject m_MuBiao;
	private GameObject m_play;
	private GameObject m_WenHao;
	private GameObject m_moveRect;
	private GameObject m_iosClickObj;

	/// <summary>
	/// Grid cells in column-major order: the cell named n sits in column (n-1)/10 and row (n-1)%10,
	/// so n+1 is one cell up, n-1 one down, n+10 one right and n-10 one left.
	/// </summary>
	private List <GameObject> m_rect = new List <GameObject> ();
	private List <GameObject> m_Button = new List <GameObject> ();
	/// <summary>
	/// The start cell followed by the six cells the pattern visits, seven in all; SetLine and
	/// MoveRect1 index it by step.
	/// </summary>
	private List <GameObject> m_path = new List <GameObject> ();
	/// <summary>
	/// From level 2, the answer icons in order: the three given ones, then each clone the player
	/// sends, up to six.
	/// </summary>
	private List <GameObject> m_clickButton = new List <GameObject> ();

	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_currentTestRedone;

	/// <summary>
	/// Set while a step animates; MouseActions drops all input until it is cleared.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Per test, six direction codes as BuildSectionUI walks them: 1 up, 2 left, 3 right, 4 down.
	/// </summary>
	private int[] [] m_Num;
	/// <summary>
	/// Per test, the name of the start cell.
	/// </summary>
	private int[] m_Num1;
	private int m_maxTest = 7;
	private float m_rectSize;
	/// <summary>
	/// Index into m_path of the cell the next step starts from; from level 2 it is also the index
	/// of the icon being replayed.
	/// </summary>
	private int m_clickNum;

	private GameObject m_BK;
	private GameObject m_rectPrefab;
	private GameObject m_BKLPrefab;
	private GameObject m_WenHaoPrefab;
	private GameObject m_playPrefab;
	private GameObject m_LuPrefab;
	private GameObject m_HongQiPrefab;
	private GameObject m_directionPrefab;

	public ExtendingPatternsPatternDirectionsManager ()
	{
	}

	private void Start ()
	{
		BuildCommonUI ();
		// Order matters: InitGameVariables reads m_rectPrefab and m_BK loaded here, and
		// BuildSectionUI needs m_Num, m_Num1 and m_rectSize from InitGameVariables.
		LoadAssetBundle ();
		InitGameVariables ();

		m_currentTest = 0;
		BuildSectionUI ();
	}

	private void Update ()
	{
	}

	protected override void LoadAssetBundle ()
	{
		m_BK = p_assetBundle.LoadAsset <GameObject> ("SC_BK");
		m_rectPrefab = p_assetBundle.LoadAsset <GameObject> ("SC_rect");
		m_BKLPrefab = p_assetBundle.LoadAsset <GameObject> ("SC_BKL");
		m_WenHaoPrefab = p_assetBundle.LoadAsset <GameObject> ("SC_W");
		m_playPrefab = p_assetBundle.LoadAsset <GameObject> ("SC_play");
		m_LuPrefab = p_assetBundle.LoadAsset <GameObject> ("SC_Lu");
		m_HongQiPrefab = p_assetBundle.LoadAsset <GameObject> ("SC_HQ");
		m_directionPrefab = p_assetBundle.LoadAsset <GameObject> ("SC_1234");
	}

	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest] [];
		m_Num1 = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; ++i) {
			m_Num [i] = new int[6];
			// Range's upper bound is exclusive. Levels 0 and 2 therefore draw 0 or 1 (straight
			// runs or alternations), and other levels draw 1 or 2 (alternations or three-step
			// repeats).
			int temp = UnityEngine.Random.Range (1, 3);
			if (m_currentLevel == 0 || m_currentLevel == 2) {
				temp = UnityEngine.Random.Range (0, 2);
			}
			switch (temp) {
			// One direction six times, from a start cell that keeps the run on the grid; for
			// example Num 1 (up) starts at 42 and ends at 48.
			case 0:
				int Num = UnityEngine.Random.Range (1, 5);
				if (Num == 1) {
					m_Num1 [i] = 42;
				} else if (Num == 2) {
					m_Num1 [i] = 75;
				} else if (Num == 3) {
					m_Num1 [i] = 15;
				} else {
					m_Num1 [i] = 48;
				}

				for (int j = 0; j < 6; j++) {
					m_Num [i] [j] = Num;
				}
				break;
			case 1:				
				// The parity of k decides which direction of the pair comes first: with n 1 and k
				// 3, j 0 gives an odd sum, so the pattern runs left, up, left, up, left, up.
				int k = UnityEngine.Random.Range (0, 10);
				int n = UnityEngine.Random.Range (1, 5);

				switch (n) {
				case 1:
					for (int j = 0; j < 6; j++) {
						if ((j + k) % 2 == 0) {
							m_Num [i] [j] = 1;
						} else {
							m_Num [i] [j] = 2;
						}
					}
					m_Num1 [i] = 72;
					break;
				case 2:
					for (int j = 0; j < 6; j++) {
						if ((j + k) % 2 == 0) {
							m_Num [i] [j] = 3;
						} else {
							m_Num [i] [j] = 4;
						}
					}
					m_Num1 [i] = 18;
					break;
				case 3:
					for (int j = 0; j < 6; j++) {
						if ((j + k) % 2 == 0) {
							m_Num [i] [j] = 1;
						} else {
							m_Num [i] [j] = 3;
						}
					}
					m_Num1 [i] = 12;
					break;
				case 4:
					for (int j = 0; j < 6; j++) {
						if ((j + k) % 2 == 0) {
							m_Num [i] [j] = 2;
						} else {
							m_Num [i] [j] = 4;
						}
					}
					m_Num1 [i] = 78;
					break;
				}
				break;
			case 2:
				// Period-three patterns: positions 2 and 5 take the second direction; case 0, for
				// instance, gives left, left, up, left, left, up.
				int female = UnityEngine.Random.Range (0, 8);
				switch (female) {
				case 0:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2) {
							m_Num [i] [j] = 1;
						} else {
							m_Num [i] [j] = 2;
						}
					}
					m_Num1 [i] = 72;
					break;
				case 1:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2) {
							m_Num [i] [j] = 3;
						} else {
							m_Num [i] [j] = 1;
						}
					}
					m_Num1 [i] = 12;
					break;
				case 2:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2) {
							m_Num [i] [j] = 2;
						} else {
							m_Num [i] [j] = 1;
						}
					}
					m_Num1 [i] = 72;
					break;
				case 3:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2) {
							m_Num [i] [j] = 1;
						} else {
							m_Num [i] [j] = 3;
						}
					}
					m_Num1 [i] = 12;
					break;
				case 4:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2) {
							m_Num [i] [j] = 4;
						} else {
							m_Num [i] [j] = 3;
						}
					}
					m_Num1 [i] = 18;
					break;
				case 5:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2) {
							m_Num [i] [j] = 3;
						} else {
							m_Num [i] [j] = 4;
						}
					}
					m_Num1 [i] = 18;
					break;
				case 6:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2) {
							m_Num [i] [j] = 4;
						} else {
							m_Num [i] [j] = 2;
						}
					}
					m_Num1 [i] = 78;
					break;
				case 7:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2) {
							m_Num [i] [j] = 2;
						} else {
							m_Num [i] [j] = 4;
						}
					}
					m_Num1 [i] = 78;
					break;
				}
				break;
			}
			// Generates test i again when its first four steps match the previous test's; the
			// start cell is not compared.
			if (i > 0 && m_Num [i] [0] == m_Num [i - 1] [0] && m_Num [i] [1] == m_Num [i - 1] [1] && m_Num [i] [2] == m_Num [i - 1] [2] && m_Num [i] [3] == m_Num [i - 1] [3]) {
				i--;
			}
		}
		// The step distance for both layout and moves, 0.02 narrower than the cell sprite.
		m_rectSize = m_rectPrefab.GetComponent<Renderer> ().bounds.size.x - 0.02f;
		// The background is not parented to m_parent, so NewTest leaves it in place.
		GameObject K = Instantiate (m_BK);
	}

	protected override void BuildSectionUI ()
	{
		// Every per-test object hangs under this root, so NewTest can remove the whole test with
		// one Destroy.
		m_parent = new GameObject ("Parent");

		m_BKL = Instantiate (m_BKLPrefab);
		m_BKL.transform.position = new Vector3 (-6.4f, 0f, 0f);
		m_BKL.transform.SetParent (m_parent.transform);

		for (int i = 0; i < 10; ++i) {
			for (int j = 0; j < 10; ++j) {
				m_rect.Add (Instantiate (m_rectPrefab));
				m_rect [m_rect.Count - 1].name = ((i * 10) + j + 1).ToString ();
				m_rect [m_rect.Count - 1].transform.position = new Vector3 (-2.95f + (i * m_rectSize), -5.35f + (j * m_rectSize));
				m_rect [m_rect.Count - 1].transform.SetParent (m_parent.transform);
				// The last column and last row are tinted translucent.
				if (i == 9 || j == 9) {
					m_rect [m_rect.Count - 1].GetComponent<SpriteRenderer> ().color = new Color (0, 0, 0, 0.25f);
				}
			}
		}
		for (int i = 0; i < 4; ++i) {
			m_Button.Add (Instantiate (m_directionPrefab));
			// A 2 by 2 pad: i%2 picks the column and i/2 the row, 1.41 apart.
			m_Button [i].transform.position = new Vector3 (-7.095f + (i % 2) * 1.41f, 0.41f - (i / 2) * 1.41f);
			m_Button [i].transform.SetParent (m_parent.transform);
			m_Button [i].AddComponent <BoxCollider2D> ();
			m_Button [i].AddComponent <OnMouseAction> ();
		}
		// MouseEnter, MouseExit and MoveRect1 switch on these names; each button shows the child
		// named by its matching direction code.
		m_Button [0].name = "L";
		m_Button [0].transform.Find ("2").gameObject.SetActive (true);
		m_Button [1].name = "R";
		m_Button [1].transform.Find ("3").gameObject.SetActive (true);
		m_Button [2].name = "U";
		m_Button [2].transform.Find ("1").gameObject.SetActive (true);
		m_Button [3].name = "D";
		m_Button [3].transform.Find ("4").gameObject.SetActive (true);
		m_play = Instantiate (m_playPrefab);
		m_play.transform.SetParent (m_parent.transform);
		// Find searches only the direct children of m_parent by name, which here means the grid
		// cells, named by their number.
		m_play.transform.position = m_parent.transform.Find (m_Num1 [m_currentTest].ToString ()).position;

		m_path.Add (m_parent.transform.Find (m_Num1 [m_currentTest].ToString ()).gameObject);
		// Walks the six codes from the start cell; for example, start 42 with codes 1, 1 visits 43
		// and then 44.
		for (int i = 0; i < 6; i++) {
			int Num = int.Parse (m_path [i].name);
			if (m_Num [m_currentTest] [i] == 1) {
				m_path.Add (m_parent.transform.Find ((Num + 1).ToString ()).gameObject);
			} else if (m_Num [m_currentTest] [i] == 2) {
				m_path.Add (m_parent.transform.Find ((Num - 10).ToString ()).gameObject);
			} else if (m_Num [m_currentTest] [i] == 3) {
				m_path.Add (m_parent.transform.Find ((Num + 10).ToString ()).gameObject);
			} else {
				m_path.Add (m_parent.transform.Find ((Num - 1).ToString ()).gameObject);
			}
		}

		m_MuBiao = Instantiate (m_HongQiPrefab);
		m_MuBiao.transform.position = m_path [m_path.Count - 1].transform.position;
		// The flag is parented to the final cell; MoveRect1 detects the goal by comparing a cell's
		// name with the name of the flag's parent.
		m_MuBiao.transform.SetParent (m_path [m_path.Count - 1].transform);

		GameObject E = null;
		if (m_currentLevel > 1) {
			// The three given icons go in a column with the question mark below them. m_clickNum
			// is set to 3 here but MoveRect resets it to 0 before the replay.
			m_clickNum = 3;
			for (int i = 1; i <= 3; ++i) {
				E = Instantiate (m_directionPrefab);
				E.transform.position = new Vector3 (-4.2f, 2.5f - (i - 1) * 1);
				E.transform.SetParent (m_parent.transform);
				E.transform.Find (m_Num [m_currentTest] [i - 1].ToString ()).gameObject.SetActive (true);
				if (m_Num [m_currentTest] [i - 1] == 1) {
					E.name = "U";
				} else if (m_Num [m_currentTest] [i - 1] == 2) {
					E.name = "L";
				} else if (m_Num [m_currentTest] [i - 1] == 3) {
					E.name = "R";
				} else {
					E.name = "D";
				}
				m_clickButton.Add (E);
				E.transform.localScale = new Vector3 (0.6f, 0.6f);
			}
			m_WenHao = Instantiate (m_WenHaoPrefab);
			m_WenHao.transform.SetParent (m_parent.transform);
			m_WenHao.transform.position = new Vector3 (E.transform.position.x, E.transform.position.y - 1);
		} else if (m_currentLevel == 0) {
			// The first three steps are drawn on path cells 1 to 3 and the question mark on cell
			// 4; m_clickNum 3 makes the first press move from m_path[3].
			m_clickNum = 3;
			m_WenHao = Instantiate (m_WenHaoPrefab);
			m_WenHao.transform.SetParent (m_parent.transform);
			m_WenHao.transform.position = m_path [4].transform.position;

			GameObject T = null;
			for (int i = 1; i <= 3; ++i) {
				T = Instantiate (m_directionPrefab);
				T.transform.position = m_path [i].transform.position;
				T.transform.SetParent (m_parent.transform);
				T.transform.Find (m_Num [m_currentTest] [i - 1].ToString ()).gameObject.SetActive (true);
				T.transform.localScale = new Vector3 (0.6f, 0.6f);
			}
		} else {
			// Level 1: nothing is given, so the first press moves from the start cell.
			m_clickNum = 0;
			m_WenHao = Instantiate (m_WenHaoPrefab);
			m_WenHao.transform.SetParent (m_parent.transform);
			m_WenHao.transform.position = m_path [1].transform.position;
		}
		// Needs m_path to be complete.
		SetLine (m_Num [m_currentTest]);

		GameObject V = Instantiate (m_LuPrefab);
		V.transform.position = new Vector3 (0, -7.55f);
		V.transform.SetParent (m_parent.transform);

		// Reset on every build, including one triggered by a redo; a redo is marked as failed
		// through m_currentTestRedone instead.
		m_currentTestIsCorrect = true;

		p_player.transform.localScale = new Vector3 (1.0f, 1.0f, 0f);
		p_player.transform.position = new Vector3 (-9f, -4.1f, 0f);
		p_player.GetComponent <SpriteRenderer> ().sortingOrder = 100;
	}
	protected override void MouseActions (GameObject sender, string eventString)
	{
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}

		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}

		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		// On a tablet a press only highlights, a release fires MouseDown on the highlighted
		// object, and leaving it first cancels.
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "down") {
					if (m_iosClickObj) {
						MouseExit (m_iosClickObj);
					}				
					m_iosClickObj = sender;
					MouseEnter (sender);
				} else if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj) {
					MouseExit (m_iosClickObj);
					m_iosClickObj = null;
				} else if (eventString == "up" && m_iosClickObj) {
					MouseDown (m_iosClickObj);
					m_iosClickObj = null;			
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

	private void MouseEnter (GameObject sender)
	{
		if (sender.name == "L") {
			m_Button [0].transform.Find ("2").GetComponent <SpriteRenderer> ().color = Color.gray;
		}
		if (sender.name == "R") {
			m_Button [1].transform.Find ("3").GetComponent <SpriteRenderer> ().color = Color.gray;
		}
		if (sender.name == "U") {
			m_Button [2].transform.Find ("1").GetComponent <SpriteRenderer> ().color = Color.gray;
		}
		if (sender.name == "D") {
			m_Button [3].transform.Find ("4").GetComponent <SpriteRenderer> ().color = Color.gray;
		}
	}

	private void MouseExit (GameObject sender)
	{
		if (sender.name == "L") {
			m_Button [0].transform.Find ("2").GetComponent <SpriteRenderer> ().color = Color.white;
		}
		if (sender.name == "R") {
			m_Button [1].transform.Find ("3").GetComponent <SpriteRenderer> ().color = Color.white;
		}
		if (sender.name == "U") {
			m_Button [2].transform.Find ("1").GetComponent <SpriteRenderer> ().color = Color.white;
		}
		if (sender.name == "D") {
			m_Button [3].transform.Find ("4").GetComponent <SpriteRenderer> ().color = Color.white;
		}
	}


	/// <summary>
	/// Leaves the original button in place and animates a clone of it as m_moveRect.
	/// </summary>
	private void MouseDown (GameObject sender)
	{
		m_duringAnimation = true;
		for (int i = 0; i < m_Button.Count; ++i) {
			m_Button [i].GetComponent <BoxCollider2D> ().enabled = true;
			m_Button [i].transform.Find ("enter").gameObject.SetActive (false);
		}
		m_Button [0].transform.Find ("2").GetComponent <SpriteRenderer> ().color = Color.white;
		m_Button [1].transform.Find ("3").GetComponent <SpriteRenderer> ().color = Color.white;
		m_Button [2].transform.Find ("1").GetComponent <SpriteRenderer> ().color = Color.white;
		m_Button [3].transform.Find ("4").GetComponent <SpriteRenderer> ().color = Color.white;
		m_moveRect = Instantiate (sender);
		// Instantiate renames the clone, so the name is restored; MoveRect1 reads it to pick the
		// direction.
		m_moveRect.name = sender.name;
		m_moveRect.transform.SetParent (m_parent.transform);
		// Stripped so the clone cannot receive clicks.
		Destroy (m_moveRect.GetComponent <BoxCollider2D> ());
		Destroy (m_moveRect.GetComponent <OnMouseAction> ());
		StartCoroutine (MoveRect ());
	}

	protected override void NewTest ()
	{
		// Destroying the root removes the grid, buttons, clones, icons and flag, so the lists that
		// point at them are cleared before the rebuild.
		Destroy (m_parent);		

		m_rect.Clear ();
		m_Button.Clear ();
		m_path.Clear ();
		m_clickButton.Clear ();

		BuildSectionUI ();

		m_duringAnimation = false;
	}

	/// <summary>
	/// BuildSectionUI sets m_currentTestIsCorrect back to true, so the failure is carried by
	/// m_currentTestRedone, which Finish reads and clears.
	/// </summary>
	private void RedoCurrentTest ()
	{
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		}
		m_currentTestIsCorrect = false;
		NewTest ();
		m_currentTestRedone = true;
	}

	private void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure ();
	}

	private void Finish ()
	{
		p_player.SetActive (true);
		bool redone = m_currentTestRedone;
		m_currentTestRedone = false;
		if (m_currentTestIsCorrect && !redone) {
			++m_currentTest;
			// For example, the third success gives 3 / 7 ≈ 0.43.
			float normalisedProgress = (float)(m_currentTest) / (float)(m_maxTest);
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (normalisedProgress);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Each cell has lineU, lineL, lineR and lineD children, each with an L child. Step i turns on
	/// three walls of the cell it enters, leaving open the side it came from, then turns off the
	/// wall of the previous cell that faces this step. For an up step, the new cell gets U, L and R
	/// walls and the previous cell loses its U wall. The start cell gets no walls and the final
	/// cell keeps three.
	/// </summary>
	private void SetLine (int[] num)
	{
		for (int i = 1; i < m_path.Count; i++) {
			if (num [i - 1] == 1) {
				m_path [i].transform.Find ("lineU").Find("L").gameObject.SetActive (true);
				m_path [i].transform.Find ("lineL").Find("L").gameObject.SetActive (true);
				m_path [i].transform.Find ("lineR").Find("L").gameObject.SetActive (true);
			} else if (num [i - 1] == 2) {
				m_path [i].transform.Find ("lineU").Find("L").gameObject.SetActive (true);
				m_path [i].transform.Find ("lineL").Find("L").gameObject.SetActive (true);
				m_path [i].transform.Find ("lineD").Find("L").gameObject.SetActive (true);
			} else if (num [i - 1] == 3) {
				m_path [i].transform.Find ("lineU").Find("L").gameObject.SetActive (true);
				m_path [i].transform.Find ("lineR").Find("L").gameObject.SetActive (true);
				m_path [i].transform.Find ("lineD").Find("L").gameObject.SetActive (true);
			} else {
				m_path [i].transform.Find ("lineR").Find("L").gameObject.SetActive (true);
				m_path [i].transform.Find ("lineL").Find("L").gameObject.SetActive (true);
				m_path [i].transform.Find ("lineD").Find("L").gameObject.SetActive (true);
			}
			if (i > 1) {
				if (num [i - 1] == 1) {
					m_path [i - 1].transform.Find ("lineU").Find("L").gameObject.SetActive (false);
				} else if (num [i - 1] == 2) {
					m_path [i - 1].transform.Find ("lineL").Find("L").gameObject.SetActive (false);
				} else if (num [i - 1] == 3) {
					m_path [i - 1].transform.Find ("lineR").Find("L").gameObject.SetActive (false);
				} else {
					m_path [i - 1].transform.Find ("lineD").Find("L").gameObject.SetActive (false);
				}
			}
		}
	}

	private IEnumerator MoveRect ()
	{
		// Levels 0 and 1 move at once; from level 2 each press is queued as an icon under the
		// others.
		if (m_currentLevel < 2) {
			StartCoroutine (MoveRect1 ());
		} else {
			m_clickButton.Add (m_moveRect);
		
			iTween.ScaleTo (m_moveRect, iTween.Hash ("x", 0.6f, "y", 0.6f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo (m_moveRect, iTween.Hash ("x", m_WenHao.transform.position.x, "y", m_WenHao.transform.position.y, "easeType", "linear", "time", 0.5f));
		
			yield return new WaitForSeconds (0.5f);
			// With fewer than six icons, input unlocks and the question mark drops one unit to the
			// next slot; at six, all icons replay from the start cell through Loop.
			if (m_clickButton.Count < 6) {
				m_duringAnimation = false;
				m_WenHao.transform.position = new Vector3 (m_WenHao.transform.position.x, m_WenHao.transform.position.y - 1);
			} else {
				m_WenHao.SetActive (false);
				m_clickNum = 0;
				Loop ();
			}
		}
	}

	/// <summary>
	/// Steps the icon at m_clickNum; it runs out of icons only once all of them have been played
	/// without reaching the flag.
	/// </summary>
	private void Loop ()
	{
		if (m_clickNum < m_clickButton.Count) {
			m_moveRect = m_clickButton [m_clickNum];
			StartCoroutine (MoveRect1 ());
		} else {
			m_currentTestIsCorrect = false;
			Finish ();
		}
	}

	private IEnumerator MoveRect1 ()
	{
		// Num starts as the name of the expected current cell, is shifted by the direction using
		// the grid naming, and is then compared with the next path cell. For example, at 42 a "U"
		// gives 43.
		int Num = int.Parse (m_path [m_clickNum].name);
		iTween.ScaleTo (m_moveRect, iTween.Hash ("x", 0.6f, "y", 0.6f, "easeType", "linear", "time", 1f));
		if (m_moveRect.name == "U") {
			Num++;
			iTween.MoveTo (m_moveRect, iTween.Hash ("x", m_path [m_clickNum].transform.position.x, "y", m_path [m_clickNum].transform.position.y + m_rectSize, "easeType", "linear", "time", 1f));
		} else if (m_moveRect.name == "D") {
			Num--;
			iTween.MoveTo (m_moveRect, iTween.Hash ("x", m_path [m_clickNum].transform.position.x, "y", m_path [m_clickNum].transform.position.y - m_rectSize, "easeType", "linear", "time", 1f));
		} else if (m_moveRect.name == "L") {
			Num -= 10;
			iTween.MoveTo (m_moveRect, iTween.Hash ("x", m_path [m_clickNum].transform.position.x - m_rectSize, "y", m_path [m_clickNum].transform.position.y, "easeType", "linear", "time", 1f));
		} else {
			Num += 10;
			iTween.MoveTo (m_moveRect, iTween.Hash ("x", m_path [m_clickNum].transform.position.x + m_rectSize, "y", m_path [m_clickNum].transform.position.y, "easeType", "linear", "time", 1f));
		}
		// Slightly longer than the one-second tween, so the move has finished before it is
		// checked.
		yield return new WaitForSeconds (1.1f);
		m_clickNum++;
		if (m_path [m_clickNum].name != Num.ToString ()) {
			m_currentTestIsCorrect = false;
		}
		// At levels 0 and 1 the question mark hops to the cell after the one just reached.
		if (m_currentLevel < 2 && m_clickNum + 1 < m_path.Count && m_currentTestIsCorrect) {
			m_WenHao.transform.position = m_path [m_clickNum + 1].transform.position;
		}

		if (!m_currentTestIsCorrect) {
			// On failure the board slides up while the token, detached for the move, drops to y
			// -5.06; it is then reattached and the beacon is placed at its x position.
			iTween.MoveTo (m_parent, iTween.Hash ("y", 1.75f, "easeType", "linear", "time", 0.5f));
			m_play.transform.parent = null;
			iTween.MoveTo (m_play, iTween.Hash ("y", -5.06f, "easeType", "linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			m_play.transform.SetParent (m_parent.transform);
			p_beaconMiddle.transform.position = new Vector3 (m_play.transform.position.x - 0.1f, 0);
			Finish ();
		} else if (m_path [m_clickNum].name == m_MuBiao.transform.parent.name) {
			yield return new WaitForSeconds (0.5f);
			m_currentTestIsCorrect = true;
			for (int i = 1; i < m_path.Count; ++i) {
				iTween.MoveTo (m_play, iTween.Hash ("x", m_path [i].transform.position.x, "y", m_path [i].transform.position.y, "easeType", "linear", "time", 0.25f));
				yield return new WaitForSeconds (0.25f);
			}
			iTween.MoveTo (m_parent, iTween.Hash ("y", 1.75f, "easeType", "linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			Finish ();
		} else if (m_currentLevel < 2) {
			m_duringAnimation = false;
		} else {
			Loop ();
		}
	}
}
