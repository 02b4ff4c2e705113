/*
 * Checks tile patterns: a row repeats with a period of 2 to 5, and a line with that many dots is
 * turned step by step along the row so that each tile is compared with the tile one period
 * earlier. InitGameVariables draws the tables for all seven tests once, and BuildSectionUI
 * (through SetScene1 for levels 0–1) builds the current test under one parent object. MouseActions
 * turns clicks into copies that fill slots, pick a line shape or pick one option per column,
 * depending on level. The last choice starts the MoveRotationObj coroutine, which flags mismatches
 * and calls Finish, while m_duringAnimation blocks input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-section tables are filled once by InitGameVariables and only read afterwards. Per-test state
/// lives in the lists and fields that BuildSectionUI and NewTest reset. m_currentLevel splits the
/// behaviour three ways: levels 0 and 1 fill empty slots at the end of a row, level 2 picks a line
/// shape for a given row, and level 3 and above build the row by choosing one option per column.
/// </summary>
public class SASPPatternWheelManager : SectionManager
{
	/// <summary>
	/// Holds the choice objects at levels 0 to 2. It is parented under m_parent, so it is rebuilt
	/// with each test, and it is faded to alpha 0 when the check starts.
	/// </summary>
	GameObject m_cloud;
	/// <summary>
	/// The line object whose name, "2" to "5", is its dot count. Playgo, MouseDown,
	/// MoveRotationLine and MoveRotationObj all branch on that name. At level 2 it is replaced by
	/// the clone of the shape the player picked.
	/// </summary>
	GameObject m_rotationLine;
	/// <summary>
	/// Root of every per-test object except the pavement, so NewTest can remove a whole test with a
	/// single Destroy.
	/// </summary>
	GameObject m_parent;
	/// <summary>
	/// On tablets, the object selected by a down or enter event and waiting for the up event that
	/// commits it. It is null when nothing is selected.
	/// </summary>
	GameObject m_clickObj;
	/// <summary>
	/// Dot children of the current line. Whichever dot currently parents the line is the pivot, so
	/// tweening that dot moves or turns the whole line around it. Dots beyond the line's dot count
	/// are left unset or stale and are never read for it.
	/// </summary>
	GameObject m_rotationDot1;
	GameObject m_rotationDot2;
	GameObject m_rotationDot3;
	GameObject m_rotationDot4;
	GameObject m_rotationDot5;
	/// <summary>
	/// Created on first build and kept for the whole section. Child "2" supplies the y of the tile
	/// row and the drop target at level 3 and above.
	/// </summary>
	GameObject m_pavement;
	/// <summary>
	/// Empty slots that the player fills at levels 0 and 1. There is one slot in test 0 and two in
	/// later tests. The slot filled by the n-th click is index m_clickNum - 1.
	/// </summary>
	GameObject[] m_addClickRect;
	/// <summary>
	/// Choice tiles shown in the cloud at levels 0 and 1, or the four line shapes at level 2.
	/// MoveRotationLine fades them out.
	/// </summary>
	List<GameObject> m_rectArray = new List<GameObject> ();
	/// <summary>
	/// Copies carried along by the line during the check. Index c always holds the copy of row tile
	/// c, added in order by MoveRotationObj.
	/// </summary>
	List<GameObject> m_clickArray = new List<GameObject> ();
	/// <summary>
	/// The row being checked, left to right. At levels 0 and 1 the player's tiles are appended
	/// after the pattern. At level 3 and above it is empty until all columns are chosen. On a
	/// mismatch an entry is replaced by the carried copy.
	/// </summary>
	List<GameObject> m_clickArray1 = new List<GameObject> ();
	/// <summary>
	/// One backing panel per column at level 3 and above. Each column's option tiles are its
	/// children, so hiding the panel hides the whole column.
	/// </summary>
	List<GameObject> m_clickWhiteRect = new List<GameObject> ();
	/// <summary>
	/// Per test, per column, the tile numbers (1 to 6) offered as options. Only allocated from
	/// level 2 up.
	/// </summary>
	int[][][] m_clickRectIndex;
	/// <summary>
	/// m_clickRect holds the committed copy per column. m_clickRect1, m_clickRect2 and m_clickRect3
	/// hold the bottom, middle and top option tiles per column. m_clickRect3 has length 0 when
	/// columns have two options.
	/// </summary>
	GameObject[] m_clickRect, m_clickRect1, m_clickRect2, m_clickRect3;
	/// <summary>
	/// Tests per section; also the denominator of the progress fraction and of the ratios that set
	/// row length and slot count.
	/// </summary>
	int m_maxTest = 7;
	/// <summary>
	/// Index into every per-test table. It is only advanced by a successful Finish, so a failed
	/// test is built again with the same tables.
	/// </summary>
	int m_currentTest;
	/// <summary>
	/// Starts true for each build and is cleared by the first mismatch in MoveRotationObj or by
	/// RedoCurrentTest; Finish reads it.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Input lock: MouseActions ignores every event while it is true. It is set on each commit and
	/// cleared by ContinueClick, by the column branch when more columns remain, or by NewTest.
	/// </summary>
	bool m_duringAnimation;
	/// <summary>
	/// 0 and 1 build through SetScene1, 2 shows an eleven-tile row with a choice of line shapes,
	/// and 3 and above build the row from columns of options.
	/// </summary>
	int m_currentLevel;
	/// <summary>
	/// Per test, five distinct tile numbers from 1 to 6. Levels 0 and 1 show them as the cloud
	/// choices, and every level draws the repeating unit from them.
	/// </summary>
	int[][] m_rectIndex;
	/// <summary>
	/// Per test, the repeating unit of the row, with m_rotationNum[i] entries that may repeat. It
	/// is the first tiles of the row at levels 0 to 2.
	/// </summary>
	int[][] m_clickIndex;
	/// <summary>
	/// Commits made in the current test; reset to 0 by BuildSectionUI.
	/// </summary>
	int m_clickNum = 0;
	/// <summary>
	/// Per test, the period of the row and the dot count of the line, between 2 and 5 depending on
	/// level.
	/// </summary>
	int[] m_rotationNum;
	/// <summary>
	/// Tile scale for the current build: 0.7 from level 2 up, 0.9 or 0.8 at levels 0 and 1
	/// depending on row length.
	/// </summary>
	float m_scale = 1f;

	/// <summary>
	/// Parent prefab whose children are the tile prefabs, each named by its number, and found with
	/// transform.Find(number.ToString()).
	/// </summary>
	GameObject m_rectArrayPrefabs;
	GameObject m_cloudPrefab;
	GameObject m_rotationLinePrefab;
	/// <summary>
	/// The line prefabs with 2, 3, 4 and 5 dots are m_rotationLinePrefab, m_rotationLine2Prefab,
	/// m_rotationLine3Prefab and m_rotationLine4Prefab, in that order. Each has dot children named
	/// "1" upward.
	/// </summary>
	GameObject m_rotationLine2Prefab;
	GameObject m_rotationLine3Prefab;
	GameObject m_rotationLine4Prefab;
	GameObject m_BKPrefab;
	GameObject m_pavementPrefab;
	GameObject m_clickRectPrefab;
	GameObject m_WhiteRectPrefab;

	// Use this for initialization
	void Start ()
	{
		// Order matters. LoadAssetBundle must come before InitGameVariables, which reads
		// m_BKPrefab for the background. InitGameVariables must fill the per-test tables before
		// BuildSectionUI indexes them with m_currentTest.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		// Test 0 is the starting index for every table read in the first build.
		m_currentTest = 0;
		BuildSectionUI ();
	}

	// Update is called once per frame
	void Update ()
	{
	}

	#region implemented abstract members of SectionManager

	/// <summary>
	/// Looks up each prefab in p_assetBundle by asset name and casts it to GameObject. A missing
	/// asset, or one that is not a GameObject, leaves the field null, and the first Instantiate,
	/// transform.Find or GetComponent on it then throws.
	/// </summary>
	protected override void LoadAssetBundle ()
	{
		m_rectArrayPrefabs = p_assetBundle.LoadAsset ("Section1_RectArray1") as GameObject;
		m_cloudPrefab = p_assetBundle.LoadAsset ("Section1_cloud2") as GameObject;
		m_rotationLinePrefab = p_assetBundle.LoadAsset ("Section1_RotationLine") as GameObject;
		m_rotationLine2Prefab = p_assetBundle.LoadAsset ("Section1_RotationLine2") as GameObject;
		m_rotationLine3Prefab = p_assetBundle.LoadAsset ("Section1_RotationLine3") as GameObject;
		m_rotationLine4Prefab = p_assetBundle.LoadAsset ("Section1_RotationLine4") as GameObject;
		// Only this prefab's SpriteRenderer sprite is used; InitGameVariables copies it onto the
		// scene's Background object.
		m_BKPrefab = p_assetBundle.LoadAsset ("Section1_bj1") as GameObject;
		m_pavementPrefab = p_assetBundle.LoadAsset ("Section1_pavement") as GameObject;
		// Template for the empty slots at levels 0 and 1; MouseDown moves each committed tile onto
		// one of them.
		m_clickRectPrefab = p_assetBundle.LoadAsset ("Section1_clickRect") as GameObject;
		// Has children "X" and "D", one of which BuildSectionUI clones as the panel behind each
		// column at level 3 and above.
		m_WhiteRectPrefab = p_assetBundle.LoadAsset ("Section1_WhiteRect") as GameObject;
	}

	/// <summary>
	/// Draws the random layout of all m_maxTest tests up front. Because BuildSectionUI only reads
	/// these tables, a redo or a failed test rebuilds exactly the same puzzle. Levels 0 and 1 fill
	/// m_rotationNum, m_rectIndex and m_clickIndex. Level 2 and above also fill m_clickRectIndex.
	/// </summary>
	protected override void InitGameVariables ()
	{
		// Cached once; every later branch on the level reads this copy.
		m_currentLevel = GameController.Instance.currentLevel;
		m_duringAnimation = false;
		m_rectIndex = new int[m_maxTest] [];
		m_clickIndex = new int[m_maxTest] [];
		m_rotationNum = new int[m_maxTest];
		// Level 0 always uses period 3. Level 1 draws 2, 3 or 4, because Random.Range with int
		// arguments excludes its upper bound.
		if (m_currentLevel < 2) {
			for (int i = 0; i < m_maxTest; i++) {
				if (m_currentLevel == 0) {
					m_rotationNum [i] = 3;
				} else {
					m_rotationNum [i] = Random.Range (2, 5);
				}
				m_rectIndex [i] = new int[5];
				for (int j = 0; j < 5; j++) {
					// Draws from 1 to 6. If the value equals an earlier slot, j is stepped back so
					// the for loop's j++ draws the same slot again. Six values exist for five
					// slots, so a distinct value is always available.
					m_rectIndex [i] [j] = Random.Range (1, 7);
					for (int k = j - 1; k >= 0; k--) {
						if (m_rectIndex [i] [k] == m_rectIndex [i] [j]) {
							j--;
						}
					}
				}
			}
			// Builds the repeating unit from the test's five numbers, one random pick per
			// position; repeats are allowed, e.g. {4, 4, 2} for period 3.
			for (int i = 0; i < m_maxTest; i++) {
				m_clickIndex [i] = new int[m_rotationNum [i]];
				for (int j = 0; j < m_rotationNum [i]; j++) {
					m_clickIndex [i] [j] = m_rectIndex [i] [Random.Range (0, m_rectIndex [i].Length)];
				}
			}
		} else {
			// Only levels from 2 up need the per-column option table.
			m_clickRectIndex = new int[m_maxTest][][];
			for (int i = 0; i < m_maxTest; i++) {
				// At level 3 and above, tests 0 and 1 use period 2 with six columns of two
				// options. All other tests, and every test at level 2, use a period of 2 to 5 with
				// ten columns of three options.
				if (i < 2 && m_currentLevel > 2) {
					m_rotationNum [i] = 2;
					m_clickRectIndex [i] = new int[6][];
					for (int j = 0; j < 6; j++) {
						m_clickRectIndex [i] [j] = new int[2];
					}
				} else {
					m_rotationNum [i] = Random.Range (2, 6);
					// Redraws until the period differs from the previous test's, so consecutive
					// tests in this branch never share a period.
					while (i > 0 && m_rotationNum [i] == m_rotationNum [i - 1]) {
						m_rotationNum [i] = Random.Range (2, 6);
					}
					m_clickRectIndex [i] = new int[10][];
					for (int j = 0; j < 10; j++) {
						m_clickRectIndex [i] [j] = new int[3];
					}
				}
				m_rectIndex [i] = new int[5];
				for (int j = 0; j < 5; j++) {
					m_rectIndex [i] [j] = Random.Range (1, 7);
					//确保不重复
					for (int k = j - 1; k >= 0; k--) {
						if (m_rectIndex [i] [k] == m_rectIndex [i] [j]) {
							j--;
						}
					}
				}
			}
			// Same unit construction as for levels 0 and 1, followed by the option columns.
			for (int i = 0; i < m_maxTest; i++) {
				m_clickIndex [i] = new int[m_rotationNum [i]];
				for (int j = 0; j < m_rotationNum [i]; j++) {
					m_clickIndex [i] [j] = m_rectIndex [i] [Random.Range (0, m_rectIndex [i].Length)];
				}
				// Columns j below the period get random distinct options from 1 to 6. Each later
				// column draws, without repeats, from column j % period, which has exactly as many
				// distinct values, so the result is a reordering of that column's set. Example
				// with period 3 and ten columns: columns 3, 6 and 9 reuse column 0's set, 4 and 7
				// reuse column 1's, and 5 and 8 reuse column 2's.
				for (int j = 0; j < m_clickRectIndex[i].Length; j++) {
					for (int k = 0; k < m_clickRectIndex[i] [j].Length; k++) {
						if (j < m_rotationNum [i]) {
							// Stepping k back makes the loop redraw the same option slot when it
							// matches an earlier option in the column.
							m_clickRectIndex [i] [j] [k] = Random.Range (1, 7);
							for (int l = 0; l < k; l++) {
								if (m_clickRectIndex [i] [j] [l] == m_clickRectIndex [i] [j] [k]) {
									k--;
								}
							}
						} else {
							// Picks a random option of the column one period to the left; the
							// inner check below discards repeats.
							m_clickRectIndex [i] [j] [k] = 
								m_clickRectIndex [i] [j % m_rotationNum [i]] 
								[Random.Range (0, m_clickRectIndex [i] [j % m_rotationNum [i]].Length)];
							for (int l = 0; l < k; l++) {
								if (m_clickRectIndex [i] [j] [l] == m_clickRectIndex [i] [j] [k]) {
									k--;
								}
							}
						}
					}
				}
			}
		}
		// Copies only the sprite from the loaded background prefab onto the scene object named
		// Background, which must exist with a SpriteRenderer.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BKPrefab.GetComponent<SpriteRenderer> ().sprite;
	}

	/// <summary>
	/// Builds the current test under a fresh m_parent. Levels 0 and 1 go to SetScene1. Level 2 gets
	/// an eleven-tile row plus a cloud of four line shapes. Level 3 and above get columns of
	/// options plus one ready-made line for the test's period. The method ends by resetting
	/// per-test click state and placing the player, so it is also the rebuild step of NewTest.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		// The previous parent has already been destroyed by NewTest, so each build gets its own
		// root.
		m_parent = new GameObject ("Parent");
		if (m_currentLevel < 2) {
			SetScene1 ();
		} else {
			// rectNum is read only by the level 2 row below.
			int rectNum = 6;
			if (m_currentLevel == 2) {
				rectNum = 11;
			} else if (m_currentTest > 1) {
				rectNum = 10;
				m_clickRect = new GameObject[10];
				m_clickRect1 = new GameObject[10];
				m_clickRect2 = new GameObject[10];
				m_clickRect3 = new GameObject[10];
			} else {
				m_clickRect = new GameObject[6];
				m_clickRect1 = new GameObject[6];
				m_clickRect2 = new GameObject[6];
				m_clickRect3 = new GameObject[0];
			}
			// One scale for every level from 2 up; SetScene1 picks its own.
			m_scale = 0.7f;
			// The pavement is created only once and survives NewTest, because it is not parented
			// under m_parent.
			if (!m_pavement) {
				m_pavement = Instantiate (m_pavementPrefab);
				m_pavement.transform.Find ("1").gameObject.SetActive (false);
				if (m_currentLevel == 3) {
					//将铺石头的平台下移一点，上面的按钮有空间放置
					m_pavement.transform.position = new Vector3 (0, -1.5f);
				}
			}
			if (m_currentLevel == 2) {
				m_cloud = Instantiate (m_cloudPrefab);
				m_cloud.transform.position = new Vector3 (0, 3.25f, 0);
				m_cloud.transform.SetParent (m_parent.transform);
			}
			// Level 3 and above: one panel per column, with its options stacked on it.
			if (m_currentLevel != 2) {
				for (int i = 0; i < m_clickRectIndex [m_currentTest].Length; i++) {
					// Centres the columns on x = 0 with spacing 2 * m_scale. Example: ten columns
					// at scale 0.7 give spacing 1.4 and a first x of -9 * 1.4 / 2 = -6.3, so the
					// columns run from -6.3 to 6.3.
					float positionX = -(m_clickRectIndex [m_currentTest].Length - 1) * (2f * m_scale) / 2f;
					// Tests 0 and 1 use panel child "X", later tests child "D".
					if (m_currentTest < 2) {
						m_clickWhiteRect.Add (Instantiate (m_WhiteRectPrefab.transform.Find ("X").gameObject));
					} else {
						m_clickWhiteRect.Add (Instantiate (m_WhiteRectPrefab.transform.Find ("D").gameObject));
					}
					m_clickWhiteRect [i].transform.position = new Vector3 (positionX + i * (2f * m_scale), -0.75f, 0);
					m_clickWhiteRect [i].transform.SetParent (m_parent.transform);
					// Each option is a tile prefab child found by its number. It gets a 1.8 by 2.1
					// collider and OnMouseAction so MouseActions receives its pointer events.
					for (int j = 0; j < m_clickRectIndex[m_currentTest] [i].Length; j++) {
						GameObject tempObj = Instantiate (m_rectArrayPrefabs.transform.Find (m_clickRectIndex [m_currentTest] [i] [j].ToString ()).gameObject);
						tempObj.AddComponent<BoxCollider2D> ().size = new Vector2 (1.8f, 2.1f);
						tempObj.AddComponent<OnMouseAction> ();
						// Options 0, 1 and 2 are stored at index i of m_clickRect1, m_clickRect2
						// and m_clickRect3. They sit on the panel at local heights 0.72, 2.16 and
						// 3.6, which are 1.44 apart. MouseActions searches these arrays to find
						// the column of a clicked option.
						if (j == 0) {
							m_clickRect1 [i] = tempObj;
							m_clickRect1 [i].name = m_clickRectIndex [m_currentTest] [i] [j].ToString ();
							m_clickRect1 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
							m_clickRect1 [i].transform.SetParent (m_clickWhiteRect [i].transform);
							m_clickRect1 [i].transform.localPosition = new Vector3 (0, 0.72f, 0);
						}
						if (j == 1) {
							m_clickRect2 [i] = tempObj;
							m_clickRect2 [i].name = m_clickRectIndex [m_currentTest] [i] [j].ToString ();
							m_clickRect2 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
							m_clickRect2 [i].transform.SetParent (m_clickWhiteRect [i].transform);
							m_clickRect2 [i].transform.localPosition = new Vector3 (0, 2.16f, 0);
						}
						if (j == 2) {
							m_clickRect3 [i] = tempObj;
							m_clickRect3 [i].name = m_clickRectIndex [m_currentTest] [i] [j].ToString ();
							m_clickRect3 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
							m_clickRect3 [i].transform.SetParent (m_clickWhiteRect [i].transform);
							m_clickRect3 [i].transform.localPosition = new Vector3 (0, 3.6f, 0);
						}
					}
				}
			}
			// Level 2: the row is complete and the player only chooses the line shape.
			if (m_currentLevel == 2) {
				// The four branches differ only in the period r. The first r tiles come from
				// m_clickIndex and every later tile i clones tile i % r. Example with r = 3: the
				// tiles read A B C A B C A B C A B. At scale 0.7 the spacing is 1.4 and the first
				// x is -(11 - 1) * 1.4 / 2 = -7.
				if (m_rotationNum [m_currentTest] == 2) {
					float positionX = -(rectNum - 1) * (2f * m_scale) / 2f;
					for (int i = 0; i < rectNum; i++) {
						if (i < 2) {
							m_clickArray1.Add (Instantiate (m_rectArrayPrefabs.transform.Find (m_clickIndex [m_currentTest] [i].ToString ()).gameObject));
							m_clickArray1 [i].name = m_clickIndex [m_currentTest] [i].ToString ();
							m_clickArray1 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
							// Tiles stand at the y of pavement child "2".
							m_clickArray1 [i].transform.position = new Vector3 (positionX + i * (2f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
							m_clickArray1 [i].transform.SetParent (m_parent.transform);
						} else {
							if (i % 2 == 0) {
								// Instantiate appends "(Clone)" to names, so the name is reset to
								// the bare number that MoveRotationObj compares.
								m_clickArray1.Add (Instantiate (m_clickArray1 [0]));
								m_clickArray1 [i].name = m_clickArray1 [0].name;
							} else {
								m_clickArray1.Add (Instantiate (m_clickArray1 [1]));
								m_clickArray1 [i].name = m_clickArray1 [1].name;
							}
							m_clickArray1 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
							m_clickArray1 [i].transform.position = new Vector3 (positionX + i * (2f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
							m_clickArray1 [i].transform.SetParent (m_parent.transform);
						}
					}
				} else if (m_rotationNum [m_currentTest] == 3) {
					float positionX = (-rectNum + 1) * (2f * m_scale) / 2f;
					for (int i = 0; i < rectNum; i++) {
						if (i < 3) {
							m_clickArray1.Add (Instantiate (m_rectArrayPrefabs.transform.Find (m_clickIndex [m_currentTest] [i].ToString ()).gameObject));
							m_clickArray1 [i].name = m_clickIndex [m_currentTest] [i].ToString ();
							m_clickArray1 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
							m_clickArray1 [i].transform.position = new Vector3 (positionX + i * (2f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
							m_clickArray1 [i].transform.SetParent (m_parent.transform);
						} else {
							if (i % 3 == 0) {
								m_clickArray1.Add (Instantiate (m_clickArray1 [0]));
								m_clickArray1 [i].name = m_clickArray1 [0].name;
							} else if (i % 3 == 1) {
								m_clickArray1.Add (Instantiate (m_clickArray1 [1]));
								m_clickArray1 [i].name = m_clickArray1 [1].name;
							} else {
								m_clickArray1.Add (Instantiate (m_clickArray1 [2]));
								m_clickArray1 [i].name = m_clickArray1 [2].name;
							}
							m_clickArray1 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
							m_clickArray1 [i].transform.position = new Vector3 (positionX + i * (2f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
							m_clickArray1 [i].transform.SetParent (m_parent.transform);
						}
					}
				} else if (m_rotationNum [m_currentTest] == 4) {
					float positionX = -(rectNum - 1) * (2f * m_scale) / 2f;
					for (int i = 0; i < rectNum; i++) {
						if (i < 4) {
							m_clickArray1.Add (Instantiate (m_rectArrayPrefabs.transform.Find (m_clickIndex [m_currentTest] [i].ToString ()).gameObject));
							m_clickArray1 [i].name = m_clickIndex [m_currentTest] [i].ToString ();
							m_clickArray1 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
							m_clickArray1 [i].transform.position = new Vector3 (positionX + i * (2f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
							m_clickArray1 [i].transform.SetParent (m_parent.transform);
						} else {
							if (i % 4 == 0) {
								m_clickArray1.Add (Instantiate (m_clickArray1 [0]));
								m_clickArray1 [i].name = m_clickArray1 [0].name;
							} else if (i % 4 == 1) {
								m_clickArray1.Add (Instantiate (m_clickArray1 [1]));
								m_clickArray1 [i].name = m_clickArray1 [1].name;
							} else if (i % 4 == 2) {
								m_clickArray1.Add (Instantiate (m_clickArray1 [2]));
								m_clickArray1 [i].name = m_clickArray1 [2].name;
							} else {
								m_clickArray1.Add (Instantiate (m_clickArray1 [3]));
								m_clickArray1 [i].name = m_clickArray1 [3].name;
							}
							m_clickArray1 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
							m_clickArray1 [i].transform.position = new Vector3 (positionX + i * (2f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
							m_clickArray1 [i].transform.SetParent (m_parent.transform);
						}
					}
				} else if (m_rotationNum [m_currentTest] == 5) {
					float positionX = (-rectNum + 1) * (2f * m_scale) / 2f;
					for (int i = 0; i < rectNum; i++) {
						if (i < 5) {
							m_clickArray1.Add (Instantiate (m_rectArrayPrefabs.transform.Find (m_clickIndex [m_currentTest] [i].ToString ()).gameObject));
							m_clickArray1 [i].name = m_clickIndex [m_currentTest] [i].ToString ();
							m_clickArray1 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
							m_clickArray1 [i].transform.position = new Vector3 (positionX + i * (2f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
							m_clickArray1 [i].transform.SetParent (m_parent.transform);
						} else {
							if (i % 5 == 0) {
								m_clickArray1.Add (Instantiate (m_clickArray1 [0]));
								m_clickArray1 [i].name = m_clickArray1 [0].name;
							} else if (i % 5 == 1) {
								m_clickArray1.Add (Instantiate (m_clickArray1 [1]));
								m_clickArray1 [i].name = m_clickArray1 [1].name;
							} else if (i % 5 == 2) {
								m_clickArray1.Add (Instantiate (m_clickArray1 [2]));
								m_clickArray1 [i].name = m_clickArray1 [2].name;
							} else if (i % 5 == 3) {
								m_clickArray1.Add (Instantiate (m_clickArray1 [3]));
								m_clickArray1 [i].name = m_clickArray1 [3].name;
							} else {
								m_clickArray1.Add (Instantiate (m_clickArray1 [4]));
								m_clickArray1 [i].name = m_clickArray1 [4].name;
							}
							m_clickArray1 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
							m_clickArray1 [i].transform.position = new Vector3 (positionX + i * (2f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
							m_clickArray1 [i].transform.SetParent (m_parent.transform);
						}
					}
				}
			}
			// Level 2 offers all four line shapes in the cloud.
			if (m_currentLevel == 2) {
				// The shapes have 2, 3, 4 and 5 dots and are named by dot count, because MouseDown
				// and MoveRotationObj branch on that name. Their scales, 0.7, 0.8085, 0.99 and
				// 1.191, are the same ones used when a single line is built at level 3 and above.
				for (int i = 0; i < 4; i++) {					
					if (i == 0) {
						m_rectArray.Add (Instantiate (m_rotationLinePrefab));
						m_rectArray [i].name = "2";
						m_rectArray [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
					} else if (i == 1) {
						m_rectArray.Add (Instantiate (m_rotationLine2Prefab));
						m_rectArray [i].name = "3";
						m_rectArray [i].transform.localScale = new Vector3 (0.8085f, 0.8085f, 1f);
					} else if (i == 2) {
						m_rectArray.Add (Instantiate (m_rotationLine3Prefab));
						m_rectArray [i].name = "4";
						m_rectArray [i].transform.localScale = new Vector3 (0.99f, 0.99f, 1f);
					} else if (i == 3) {
						m_rectArray.Add (Instantiate (m_rotationLine4Prefab));
						m_rectArray [i].transform.localScale = new Vector3 (1.191f, 1.191f, 1f);
						m_rectArray [i].name = "5";
					}
					// Spaced 2.1 apart from x = -4 at the cloud's height. Each gets a default-size
					// BoxCollider2D and OnMouseAction so it can be clicked.
					m_rectArray [i].transform.position = new Vector3 (-4 + i * 2.1f, m_cloud.transform.position.y, 0f);
					m_rectArray [i].AddComponent<BoxCollider2D> ();
					m_rectArray [i].AddComponent<OnMouseAction> ();
					// Parented to the cloud, which sits under m_parent, so NewTest removes the
					// choices with the rest of the test.
					m_rectArray [i].transform.SetParent (m_cloud.transform);
				}
			} else if (m_rotationNum [m_currentTest] == 2) {
				// The last dot is moved under m_parent and the line is put under that dot, making
				// it the pivot. Moving or rotating the dot then moves the whole line around that
				// point.
				m_rotationLine = Instantiate (m_rotationLinePrefab);
				m_rotationLine.name = "2";
				m_rotationLine.transform.localScale = new Vector3 (m_scale, m_scale, 1f);
				m_rotationDot1 = m_rotationLine.transform.Find ("1").gameObject;
				m_rotationDot2 = m_rotationLine.transform.Find ("2").gameObject;
				m_rotationDot2.transform.SetParent (m_parent.transform);
				m_rotationLine.transform.SetParent (m_rotationDot2.transform);
				m_rotationDot2.transform.position = new Vector3 (m_scale, m_currentLevel == 2 ? -5 : -4, 0);
				// The start angles, 90, 240, 225 and 252 for 2 to 5 dots, are set again by the
				// RotateTo calls in Playgo and MouseDown.
				m_rotationDot2.transform.eulerAngles = new Vector3 (0f, 0f, 90);
			} else if (m_rotationNum [m_currentTest] == 3) {
				m_rotationLine = Instantiate (m_rotationLine2Prefab);
				m_rotationLine.name = "3";
				m_rotationLine.transform.localScale = new Vector3 (0.8085f, 0.8085f, 1f);
				m_rotationDot1 = m_rotationLine.transform.Find ("1").gameObject;
				m_rotationDot2 = m_rotationLine.transform.Find ("2").gameObject;
				m_rotationDot3 = m_rotationLine.transform.Find ("3").gameObject;
				m_rotationDot3.transform.SetParent (m_parent.transform);
				m_rotationLine.transform.SetParent (m_rotationDot3.transform);
				m_rotationDot3.transform.position = new Vector3 (0, m_currentLevel == 2 ? -3.5f : -3, 0);
				m_rotationDot3.transform.eulerAngles = new Vector3 (0f, 0f, 240);
			} else if (m_rotationNum [m_currentTest] == 4) {
				m_rotationLine = Instantiate (m_rotationLine3Prefab);
				m_rotationLine.name = "4";
				m_rotationLine.transform.localScale = new Vector3 (0.99f, 0.99f, 1f);
				m_rotationDot1 = m_rotationLine.transform.Find ("1").gameObject;
				m_rotationDot2 = m_rotationLine.transform.Find ("2").gameObject;
				m_rotationDot3 = m_rotationLine.transform.Find ("3").gameObject;
				m_rotationDot4 = m_rotationLine.transform.Find ("4").gameObject;
				m_rotationDot4.transform.SetParent (m_parent.transform);
				m_rotationLine.transform.SetParent (m_rotationDot4.transform);
				m_rotationDot4.transform.position = new Vector3 (0, m_currentLevel == 2 ? -4 : -3.5f, 0);
				m_rotationDot4.transform.eulerAngles = new Vector3 (0f, 0f, 225);
			} else if (m_rotationNum [m_currentTest] == 5) {
				m_rotationLine = Instantiate (m_rotationLine4Prefab);
				m_rotationLine.name = "5";
				m_rotationLine.transform.localScale = new Vector3 (1.191f, 1.191f, 1f);
				m_rotationDot1 = m_rotationLine.transform.Find ("1").gameObject;
				m_rotationDot2 = m_rotationLine.transform.Find ("2").gameObject;
				m_rotationDot3 = m_rotationLine.transform.Find ("3").gameObject;
				m_rotationDot4 = m_rotationLine.transform.Find ("4").gameObject;
				m_rotationDot5 = m_rotationLine.transform.Find ("5").gameObject;
				m_rotationDot5.transform.SetParent (m_parent.transform);
				m_rotationLine.transform.SetParent (m_rotationDot5.transform);
				m_rotationDot5.transform.position = new Vector3 (0, m_currentLevel == 2 ? -3.5f : -3, 0);
				m_rotationDot5.transform.eulerAngles = new Vector3 (0f, 0f, 252);
			}
		}
		// Per-test reset that every build performs, including a redo. m_currentTestIsCorrect
		// starts true and can only be cleared afterwards.
		m_clickNum = 0;
		m_currentTestIsCorrect = true;
		ChangeiOSConfirmButton (false);
		m_clickObj = null;
		// Placement depends on level: below level 3 at (-7.2, -0.6), otherwise at (-9, 0.4).
		p_player.transform.localScale = new Vector3 (0.8f, 0.8f);
		if (m_currentLevel < 3) {
			p_player.transform.position = new Vector3 (-7.2f, -0.6f, 0);
		} else {
			p_player.transform.position = new Vector3 (-9f, 0.4f, 0);
		}
	}

	/// <summary>
	/// Receives pointer events from OnMouseAction components and from the base class's buttons. On
	/// tablets a choice takes two steps: down or enter selects and highlights, and up commits the
	/// object held in m_clickObj. Elsewhere enter and exit only toggle the highlight, and down
	/// commits at once. Committing clones the clicked object without its collider and mouse handler
	/// and passes the clone on, by level.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		// Returning before the base call drops every event, including the redo button, while a
		// move or check is animating.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		// p_blocked is read after the base call, so the base handling can stop tile handling for
		// the same event.
		if (p_blocked) {
			return;
		}
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}
		// Status bar children get no tile handling here.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				// Selecting a new object first clears the previous highlight, so at most one
				// object is lit. The highlight child is "enter" on level 2 line shapes and "1" on
				// tiles. At level 3 and above the column panel's own "enter" child is lit as well.
				if (eventString == "enter" || eventString == "down") {
					if (m_clickObj) {
						if (m_currentLevel == 2) {
							m_clickObj.transform.Find ("enter").gameObject.SetActive (false);
						} else {
							m_clickObj.transform.Find ("1").gameObject.SetActive (false);
							if (m_currentLevel > 2) {
								m_clickObj.transform.parent.Find ("enter").gameObject.SetActive (false);
							}
						}
					}
					if (m_currentLevel == 2) {
						sender.transform.Find ("enter").gameObject.SetActive (true);
					} else {
						sender.transform.Find ("1").gameObject.SetActive (true);
						if (m_currentLevel > 2) {
							sender.transform.parent.Find ("enter").gameObject.SetActive (true);
						}
					}
					m_clickObj = sender;
				}
				// Leaving the selected object cancels the selection, so a later up does nothing.
				if (eventString == "exit") {
					if (m_clickObj) {
						if (m_currentLevel == 2) {
							m_clickObj.transform.Find ("enter").gameObject.SetActive (false);
						} else {
							m_clickObj.transform.Find ("1").gameObject.SetActive (false);
							if (m_currentLevel > 2) {
								m_clickObj.transform.parent.Find ("enter").gameObject.SetActive (false);
							}
						}
					}
					m_clickObj = null;
				}
				// Commits whatever m_clickObj holds. Without a current selection the up event is
				// ignored.
				if (eventString == "up") {
					if (m_clickObj) {
						// Locks input until the move, or the whole check, has finished.
						m_duringAnimation = true;
						if (m_currentLevel == 2) {
							m_clickObj.transform.Find ("enter").gameObject.SetActive (false);
						} else {
							m_clickObj.transform.Find ("1").gameObject.SetActive (false);
							if (m_currentLevel > 2) {
								m_clickObj.transform.parent.Find ("enter").gameObject.SetActive (false);
							}
						}
						// m_clickNum counts commits in this test. Levels 0 and 1 use it to pick
						// the next slot, and level 3 and above use it to tell when every column
						// has a choice.
						m_clickNum++;
						//创建点击块的拷贝,并关闭子节点
						GameObject tempObj = Instantiate (m_clickObj);
						// The name is kept without "(Clone)". It carries the tile number, or at
						// level 2 the dot count that later branches read.
						tempObj.name = m_clickObj.name;
						tempObj.transform.position = sender.transform.position;
						// The copy is for display only. Removing its collider and OnMouseAction
						// keeps it from raising further events.
						GameObject.Destroy (tempObj.GetComponent<BoxCollider2D> ());
						GameObject.Destroy (tempObj.GetComponent<OnMouseAction> ());
						tempObj.transform.SetParent (m_parent.transform);
						if (m_currentLevel > 2) {
							// Finds the column whose stacked options include the clicked one. It
							// stores the copy as that column's choice and sets it on the panel's
							// top edge: the panel's x, and its y plus half its renderer height.
							for (int i = 0; i < m_clickRect1.Length; i++) {
								if (m_clickObj == m_clickRect1 [i] || m_clickObj == m_clickRect2 [i] || 
								    (m_clickRect3.Length > 0 && m_clickObj == m_clickRect3 [i])) {
									m_clickRect [i] = tempObj;
									m_clickRect [i].transform.position = new Vector3
									(m_clickWhiteRect [i].transform.position.x, m_clickWhiteRect [i].transform.position.y +
									 	m_clickWhiteRect [i].GetComponent<Renderer> ().bounds.size.y / 2, 0f);
								}
							}
							// Hiding the panel hides that column's remaining options. Each column
							// can therefore be chosen once, and m_clickNum reaching the column
							// count means every column holds a choice.
							m_clickObj.transform.parent.gameObject.SetActive (false);

							// After the last column, the choices are appended in column order, so
							// a row index equals a column index, and each drops to the pavement's
							// y over 0.5 s. Playgo is invoked at 0.55 s, after the drop, so it
							// reads the tiles' final positions.
							if (m_clickNum >= m_clickRect1.Length) {
								for (int i = 0; i < m_clickRect.Length; i++) {
									m_clickArray1.Add (m_clickRect [i]);
									iTween.MoveTo (m_clickArray1 [i],
								iTween.Hash ("y", m_pavement.transform.position.y,
								         "easeType", "linear", "time", 0.5f));
								}
								Invoke ("Playgo", 0.55f);
							} else {
								// More columns remain: release the lock set above so the next
								// choice can be made.
								m_duringAnimation = false;
							}
						} else {
							// At levels 0 and 1 the copy joins the end of the row so the check
							// covers it. At level 2 the copy is a line shape, and MouseDown adopts
							// it as the line.
							if (m_currentLevel < 2) {
								m_clickArray1.Add (tempObj);
							}
							MouseDown (tempObj);
						}
						m_clickObj = null;
					}
				}
			}
		} else {
			// Without tablet input, hover alone drives the highlight.
			if (eventString == "enter") {
				if (m_currentLevel == 2) {
					sender.transform.Find ("enter").gameObject.SetActive (true);
				} else {
					sender.transform.Find ("1").gameObject.SetActive (true);
					if (m_currentLevel > 2) {
						sender.transform.parent.Find ("enter").gameObject.SetActive (true);
					}
				}
			}
			if (eventString == "exit") {
				if (m_currentLevel == 2) {
					sender.transform.Find ("enter").gameObject.SetActive (false);
				} else {
					if (m_currentLevel > 2) {
						sender.transform.parent.Find ("enter").gameObject.SetActive (false);
					}
					sender.transform.Find ("1").gameObject.SetActive (false);
				}
			}
			// Same commit as the tablet up branch, applied directly to the sender.
			if (eventString == "down") {
				m_duringAnimation = true;
				m_clickNum++;
				if (m_currentLevel == 2) {
					sender.transform.Find ("enter").gameObject.SetActive (false);
				} else {
					if (m_currentLevel > 2) {
						sender.transform.parent.Find ("enter").gameObject.SetActive (false);
					}
					sender.transform.Find ("1").gameObject.SetActive (false);
				}
				// The clone is named and stripped exactly as in the tablet branch, for the same
				// reasons.
				GameObject tempObj = Instantiate (sender);
				tempObj.name = sender.name;
				tempObj.transform.position = sender.transform.position;
				GameObject.Destroy (tempObj.GetComponent<BoxCollider2D> ());
				GameObject.Destroy (tempObj.GetComponent<OnMouseAction> ());
				tempObj.transform.SetParent (m_parent.transform);
				if (m_currentLevel > 2) {
					// Same column lookup as the tablet branch; each stored option is also tested
					// for existence before being compared with the sender.
					for (int i = 0; i < m_clickRect1.Length; i++) {
						if ((m_clickRect1 [i] && sender == m_clickRect1 [i]) || 
						    (m_clickRect2 [i] && sender == m_clickRect2 [i]) || 
						    (m_clickRect3.Length > 0 && m_clickRect3 [i] && sender == m_clickRect3 [i])) {
							m_clickRect [i] = tempObj;
							m_clickRect [i].transform.position = new Vector3
							(m_clickWhiteRect [i].transform.position.x, m_clickWhiteRect 
							 	[i].transform.position.y + m_clickWhiteRect [i].GetComponent<Renderer> ().bounds.size.y / 2, 0f);
						}
					}
					sender.transform.parent.gameObject.SetActive (false);

					// Same completion rule as the tablet branch: a full set of columns drops to
					// the pavement and starts Playgo.
					if (m_clickNum >= m_clickRect1.Length) {
						for (int i = 0; i < m_clickRect.Length; i++) {
							m_clickArray1.Add (m_clickRect [i]);
							iTween.MoveTo (m_clickArray1 [i],
							               iTween.Hash ("y", m_pavement.transform.position.y,
							             "easeType", "linear", "time", 0.5f));
						}
						Invoke ("Playgo", 0.55f);
					} else {
						m_duringAnimation = false;
					}
				} else {
					if (m_currentLevel < 2) {
						m_clickArray1.Add (tempObj);
					}
					MouseDown (tempObj);
				}
			}
		}
	}

	/// <summary>
	/// Destroys m_parent, which holds every per-test object except the pavement, clears the lists
	/// that pointed into it, and rebuilds the current test from the stored tables. Unity carries
	/// out Destroy at the end of the frame, so the old objects linger until then. The lock is
	/// released only after the new build exists.
	/// </summary>
	protected override void NewTest ()
	{
		Destroy (m_parent);
		m_clickArray.Clear ();
		m_clickArray1.Clear ();
		m_rectArray.Clear ();
		m_clickWhiteRect.Clear ();
		BuildSectionUI ();
		m_duringAnimation = false;
	}

	#endregion

	/// <summary>
	/// Rebuilds the same test, but marks it incorrect. Even a flawless second attempt then ends in
	/// Finish's failure branch and does not advance m_currentTest.
	/// </summary>
	void RedoCurrentTest ()
	{
		// The flag is cleared after the rebuild, because BuildSectionUI sets it to true.
		NewTest ();
		m_currentTestIsCorrect = false;
	}

	/// <summary>
	/// Called at the end of MoveRotationObj. Success advances m_currentTest and reports progress as
	/// a fraction; failure reports without changing the index. The player object is shown in both
	/// cases.
	/// </summary>
	void Finish ()
	{
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Example: after the third success m_currentTest is 3, so the status bar receives 3 /
			// 7, about 0.43. The float casts avoid integer division, which would give 0.
			float playerPosition = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();          
			UpdateStatusBarOnSuccess (playerPosition);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Level 3 and above only, invoked by name once every column has a choice. It moves the
	/// prebuilt line's pivot dot onto the first tile over 0.5 s, turns it to the angle it was built
	/// with, and then starts the check.
	/// </summary>
	void Playgo ()
	{
		if (m_rotationLine.name == "2") {  //旋转。     遵循后面控制前面，所以图片先运动
			iTween.MoveTo (m_rotationDot2,
			               iTween.Hash ("x", m_clickArray1 [0].transform.position.x,
			             "y", m_clickArray1 [0].transform.position.y,
			             "easeType", "linear", "time", 0.5f));
			iTween.RotateTo (m_rotationDot2,
			                 iTween.Hash ("z", 90,
			             "easeType", "linear", "time", 0.5f));
		} else if (m_rotationLine.name == "3") {
			iTween.MoveTo (m_rotationDot3,
			               iTween.Hash ("x", m_clickArray1 [0].transform.position.x,
			             "y", m_clickArray1 [0].transform.position.y,
			             "easeType", "linear", "time", 0.5f));
			iTween.RotateTo (m_rotationDot3,
			                 iTween.Hash ("z", 240,
			             "easeType", "linear", "time", 0.5f));
		} else if (m_rotationLine.name == "4") {
			iTween.MoveTo (m_rotationDot4,
			               iTween.Hash ("x", m_clickArray1 [0].transform.position.x,
			             "y", m_clickArray1 [0].transform.position.y,
			             "easeType", "linear", "time", 0.5f));
			iTween.RotateTo (m_rotationDot4,
			                 iTween.Hash ("z", 225,
			             "easeType", "linear", "time", 0.5f));
		} else if (m_rotationLine.name == "5") {
			iTween.MoveTo (m_rotationDot5,
			               iTween.Hash ("x", m_clickArray1 [0].transform.position.x,
			             "y", m_clickArray1 [0].transform.position.y,
			             "easeType", "linear", "time", 0.5f));
			iTween.RotateTo (m_rotationDot5,
			                 iTween.Hash ("z", 252,
			             "easeType", "linear", "time", 0.5f));
		}
		StartCoroutine (MoveRotationObj ());
	}

	/// <summary>
	/// Takes the committed copy. At level 2 the copy is a line shape whose name holds its dot
	/// count: it becomes m_rotationLine, its last dot becomes the pivot, the pivot travels to the
	/// first tile and turns to the start angle, and the cloud fades. At levels 0 and 1 the copy is
	/// a tile, tweened into the next empty slot.
	/// </summary>
	void MouseDown (GameObject sender)
	{
		if (m_currentLevel > 1) {
			// From here on the line is the clone, and the dots below are found on the clone rather
			// than on the cloud choice.
			m_rotationLine = sender;
			if (m_rotationLine.name == "2") {
				m_rotationDot1 = m_rotationLine.transform.Find ("1").gameObject;
				m_rotationDot2 = m_rotationLine.transform.Find ("2").gameObject;
				// The last dot becomes the pivot, as in BuildSectionUI: it leaves the line, and
				// the line is reparented under it.
				m_rotationDot2.transform.SetParent (m_parent.transform);
				m_rotationLine.transform.SetParent (m_rotationDot2.transform);
				iTween.MoveTo (m_rotationDot2,
				iTween.Hash ("x", m_clickArray1 [0].transform.position.x,
				             "y", m_clickArray1 [0].transform.position.y,
				             "easeType", "linear", "time", 0.5f));
				// RotateTo sets an absolute angle, so the clone reaches the start angle whatever
				// rotation it had in the cloud.
				iTween.RotateTo (m_rotationDot2,
				iTween.Hash ("z", 90,
				             "easeType", "linear", "time", 0.5f));
			} else if (m_rotationLine.name == "3") {
				m_rotationDot1 = m_rotationLine.transform.Find ("1").gameObject;
				m_rotationDot2 = m_rotationLine.transform.Find ("2").gameObject;
				m_rotationDot3 = m_rotationLine.transform.Find ("3").gameObject;
				m_rotationDot3.transform.SetParent (m_parent.transform);
				m_rotationLine.transform.SetParent (m_rotationDot3.transform);
				iTween.MoveTo (m_rotationDot3,
				iTween.Hash ("x", m_clickArray1 [0].transform.position.x,
				             "y", m_clickArray1 [0].transform.position.y,
				             "easeType", "linear", "time", 0.5f));
				iTween.RotateTo (m_rotationDot3,
				iTween.Hash ("z", 240,
				             "easeType", "linear", "time", 0.5f));
			} else if (m_rotationLine.name == "4") {
				m_rotationDot1 = m_rotationLine.transform.Find ("1").gameObject;
				m_rotationDot2 = m_rotationLine.transform.Find ("2").gameObject;
				m_rotationDot3 = m_rotationLine.transform.Find ("3").gameObject;
				m_rotationDot4 = m_rotationLine.transform.Find ("4").gameObject;
				m_rotationDot4.transform.SetParent (m_parent.transform);
				m_rotationLine.transform.SetParent (m_rotationDot4.transform);
				iTween.MoveTo (m_rotationDot4,
				iTween.Hash ("x", m_clickArray1 [0].transform.position.x,
				             "y", m_clickArray1 [0].transform.position.y,
				             "easeType", "linear", "time", 0.5f));
				iTween.RotateTo (m_rotationDot4,
				iTween.Hash ("z", 225,
				             "easeType", "linear", "time", 0.5f));
			} else if (m_rotationLine.name == "5") {
				m_rotationDot1 = m_rotationLine.transform.Find ("1").gameObject;
				m_rotationDot2 = m_rotationLine.transform.Find ("2").gameObject;
				m_rotationDot3 = m_rotationLine.transform.Find ("3").gameObject;
				m_rotationDot4 = m_rotationLine.transform.Find ("4").gameObject;
				m_rotationDot5 = m_rotationLine.transform.Find ("5").gameObject;
				m_rotationDot5.transform.SetParent (m_parent.transform);
				m_rotationLine.transform.SetParent (m_rotationDot5.transform);
				iTween.MoveTo (m_rotationDot5,
				iTween.Hash ("x", m_clickArray1 [0].transform.position.x,
				             "y", m_clickArray1 [0].transform.position.y,
				             "easeType", "linear", "time", 0.5f));
				iTween.RotateTo (m_rotationDot5,
				iTween.Hash ("z", 252,
				             "easeType", "linear", "time", 0.5f));
			}
			// Fades the cloud as the check starts.
			iTween.ColorTo (m_cloud, iTween.Hash ("a", 0, "easeType", "linear", "time", 0.5f));
			StartCoroutine (MoveRotationObj ());
		} else {
			// m_clickNum was already incremented, so m_clickNum - 1 is the slot this tile fills: 0
			// for the first click, 1 for the second.
			iTween.MoveTo (sender,
		              iTween.Hash ("x", m_addClickRect [m_clickNum - 1].transform.position.x,
		             		"y", m_addClickRect [m_clickNum - 1].transform.position.y,
		             "easeType", "linear", "time", 0.5f));
			// These MoveTo calls target the manager itself and give no position, so they serve as
			// timers. Their oncomplete calls MoveRotationLine after 1 s once the last slot is
			// filled, or ContinueClick after 0.5 s otherwise.
			if (m_clickNum == m_addClickRect.Length) {
				iTween.MoveTo (gameObject, iTween.Hash
			               ("time", 1f, "oncomplete", "MoveRotationLine", "onCompleteTarget", gameObject));
			} else {
				iTween.MoveTo (gameObject, iTween.Hash
			               ("easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
			}
		}
	}

	/// <summary>
	/// Destroys the slot marker the new tile now covers and unlocks input for the next click.
	/// </summary>
	void ContinueClick ()
	{
		Destroy (m_addClickRect [m_clickNum - 1]);
		m_duringAnimation = false;
	}

	/// <summary>
	/// Levels 0 and 1 only, after the last slot is filled. Only names "2" to "4" are handled, which
	/// covers every period those levels can draw. There is no RotateTo because SetScene1 already
	/// set the start angle. The cloud and each choice tile fade to alpha 0 before the check.
	/// </summary>
	void MoveRotationLine ()
	{
		// The last filled slot's marker is removed here instead of in ContinueClick.
		Destroy (m_addClickRect [m_clickNum - 1]);

		if (m_rotationLine.name == "2") {
			iTween.MoveTo (m_rotationDot2,
			               iTween.Hash ("x", m_clickArray1 [0].transform.position.x,
			             "y", m_clickArray1 [0].transform.position.y,
			             "easeType", "linear", "time", 0.5f));
		} else if (m_rotationLine.name == "3") {
			iTween.MoveTo (m_rotationDot3,
			               iTween.Hash ("x", m_clickArray1 [0].transform.position.x,
			             "y", m_clickArray1 [0].transform.position.y,
			             "easeType", "linear", "time", 0.5f));
		} else if (m_rotationLine.name == "4") {
			iTween.MoveTo (m_rotationDot4,
			               iTween.Hash ("x", m_clickArray1 [0].transform.position.x,
			             "y", m_clickArray1 [0].transform.position.y,
			             "easeType", "linear", "time", 0.5f));
		}
		iTween.ColorTo (m_cloud, iTween.Hash ("a", 0, "easeType", "linear", "time", 0.5f));
		for (int i = 0; i < m_rectArray.Count; i++) {
			iTween.ColorTo (m_rectArray [i], iTween.Hash ("a", 0, "easeType", "linear", "time", 0.5f));
		}
		StartCoroutine (MoveRotationObj ());
	}

	/// <summary>
	/// Checks the row by carrying copies of its tiles on the line. The pivot starts on tile 0. At
	/// each step the pivot passes to the next dot: with 2 dots, 1 and 2 alternate; otherwise 1, 2,
	/// …, n, then back to 1. The line turns by 180, 120, 90 or 72 degrees for 2 to 5 dots and
	/// carries the riding copies. A copy of tile c rides n - 1 turns and is then compared by name
	/// with tile c + n.
	/// </summary>
	IEnumerator MoveRotationObj ()
	{
		// The 1 s wait lets the caller's 0.5 s pivot tweens finish first.
		yield return new WaitForSeconds (1f);

		if (m_rotationLine.name == "2") {  //旋转。     遵循后面控制前面，所以图片先运动
			// The added turns are 180, 60, 90 and 72 degrees for 2 to 5 dots, on top of the start
			// angles 90, 240, 225 and 252.
			iTween.RotateAdd (m_rotationDot2,
			                  iTween.Hash ("z", 180,
			             	"easeType", "linear", "time", 0.5f));
		} else if (m_rotationLine.name == "3") {
			iTween.RotateAdd (m_rotationDot3,
			                  iTween.Hash ("z", 60,
			             	"easeType", "linear", "time", 0.5f));
		} else if (m_rotationLine.name == "4") {
			iTween.RotateAdd (m_rotationDot4,
			                  iTween.Hash ("z", 90,
			             	"easeType", "linear", "time", 0.5f));
		} else if (m_rotationLine.name == "5") {
			iTween.RotateAdd (m_rotationDot5,
			                  iTween.Hash ("z", 72,
			             	"easeType", "linear", "time", 0.5f));
		}
		// Every following wait is 0.55 s, just over the 0.5 s tweens, so each step starts from
		// where the previous one ended.
		yield return new WaitForSeconds (0.55f);

		// Copy 0 is a clone of tile 0, placed on it.
		m_clickArray.Add (Instantiate (m_clickArray1 [0]));
		// Reset to the bare tile number; Instantiate added "(Clone)", and later name comparisons
		// need the plain number.
		m_clickArray [0].name = m_clickArray1 [0].name;
		m_clickArray [0].transform.position = m_clickArray1 [0].transform.position;
		// The copy rides on the current pivot. The line is detached before the old pivot becomes
		// its child, because a dot cannot become the line's child while still parenting it. Dot 1
		// then takes over, so the next turn swings dot 2 and the copy around dot 1.
		if (m_rotationLine.name == "2") {
			m_clickArray [0].transform.SetParent (m_rotationDot2.transform);  //为了迭代方便 点击新生成的点击块成为最小那个点击块的父物体(弯弯绕)
			m_rotationLine.transform.SetParent (m_parent.transform);
			m_rotationDot2.transform.SetParent (m_rotationLine.transform);
			m_rotationDot1.transform.SetParent (m_parent.transform);
			m_rotationLine.transform.SetParent (m_rotationDot1.transform);
			// Compares copy 0 with tile 2, one period on. On a mismatch the 180 degree turn is
			// split into 150 and 30. Between the two parts the wrong tile shows a red marker and
			// is lifted by its height plus 0.25. The copy's opposite turns cancel the pivot's, so
			// the copy's own angle never changes.
			if (m_clickArray [m_clickArray.Count - 1].name != m_clickArray1 [m_clickArray.Count + 1].name) {
				iTween.RotateAdd (m_rotationDot1,
				                  iTween.Hash ("z", 150, "easeType", "linear", "time", 0.5f));
				iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
				                  iTween.Hash ("z", -150,"easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds (0.55f);
				m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").gameObject.SetActive (true);
				m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.red;
				iTween.RotateAdd (m_rotationDot1,
				                  iTween.Hash ("z", 30,
				             "easeType", "linear", "time", 0.5f));
				iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
				          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
				iTween.MoveBy (m_clickArray1 [m_clickArray.Count + 1],
				               iTween.Hash ("y", m_clickArray1 [m_clickArray.Count + 1].
				             GetComponent<Renderer> ().bounds.size.y + 0.25f, "easeType", "linear", "time", 0.5f));
				// Only the first mismatch clears the flag and moves p_beaconMiddle to that tile's
				// x. Later mismatches are still shown in red.
				if (m_currentTestIsCorrect) {
					m_currentTestIsCorrect = false;
					p_beaconMiddle.transform.position = new Vector3
					(m_clickArray1 [m_clickArray.Count + 1].transform.position.x, 0, 0);
				}
				yield return new WaitForSeconds (0.55f);
				// The row slot now refers to the carried copy. Later steps that clone or compare
				// this index therefore see the expected tile instead of the wrong one.
				m_clickArray1 [m_clickArray.Count + 1] = m_clickArray [m_clickArray.Count - 1];
			} else {
				iTween.RotateAdd (m_rotationDot1,
				                  iTween.Hash ("z", 180, "easeType", "linear", "time", 0.5f));
				iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
				          iTween.Hash ("z", -180, "easeType", "linear", "time", 0.5f));
			}
		} else if (m_rotationLine.name == "3") {
			m_clickArray [0].transform.SetParent (m_rotationDot3.transform);
			m_rotationLine.transform.SetParent (m_parent.transform);
			m_rotationDot3.transform.SetParent (m_rotationLine.transform);
			m_rotationDot1.transform.SetParent (m_parent.transform);
			m_rotationLine.transform.SetParent (m_rotationDot1.transform);
			iTween.RotateAdd (m_rotationDot1,
			                  iTween.Hash ("z", 120, "easeType", "linear", "time", 0.5f));
			iTween.RotateAdd (m_clickArray [0],
			          iTween.Hash ("z", -120, "easeType", "linear", "time", 0.5f));
		} else if (m_rotationLine.name == "4") {
			m_clickArray [0].transform.SetParent (m_rotationDot4.transform);
			m_rotationLine.transform.SetParent (m_parent.transform);
			m_rotationDot4.transform.SetParent (m_rotationLine.transform);
			m_rotationDot1.transform.SetParent (m_parent.transform);
			m_rotationLine.transform.SetParent (m_rotationDot1.transform);
			iTween.RotateAdd (m_rotationDot1,
			                  iTween.Hash ("z", 90,
			             	"easeType", "linear", "time", 0.5f));
			iTween.RotateAdd (m_clickArray [0],
			          iTween.Hash ("z", -90, "easeType", "linear", "time", 0.5f));
		} else if (m_rotationLine.name == "5") {
			m_clickArray [0].transform.SetParent (m_rotationDot5.transform);
			m_rotationLine.transform.SetParent (m_parent.transform);
			m_rotationDot5.transform.SetParent (m_rotationLine.transform);
			m_rotationDot1.transform.SetParent (m_parent.transform);
			m_rotationLine.transform.SetParent (m_rotationDot1.transform);
			iTween.RotateAdd (m_rotationDot1,
			                  iTween.Hash ("z", 72, "easeType", "linear", "time", 0.5f));
			iTween.RotateAdd (m_clickArray [0],
			          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
		}
		// Tile 0 gets a gray marker; tiles 1 to n - 1 receive theirs in the loops below as their
		// copies are made.
		m_clickArray1 [0].transform.Find ("2").gameObject.SetActive (true);
		m_clickArray1 [0].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.gray;
		yield return new WaitForSeconds (0.55f);

		// Runs until m_clickArray holds m_clickArray1.Count - 2 copies, so the last comparison
		// reads index Count + 1, the last tile. Example with eleven tiles: copies 1 to 8 are made
		// and compared with tiles 3 to 10, after copy 0 was compared with tile 2 above.
		if (m_rotationLine.name == "2") {
			while (m_clickArray.Count < m_clickArray1.Count - 2) {
				// With two dots each copy rides a single turn, so the previous copy is left in
				// place under m_parent before the next one is made.
				m_clickArray [m_clickArray.Count - 1].transform.SetParent (m_parent.transform);
				if (m_clickArray.Count == 2) {
					m_clickArray1 [1].transform.Find ("2").gameObject.SetActive (true);
					m_clickArray1 [1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.gray;
				}
				// Clones tile Count, the next one to be carried; after Add it sits at index Count
				// - 1.
				m_clickArray.Add (Instantiate (m_clickArray1 [m_clickArray.Count]));
				m_clickArray [m_clickArray.Count - 1].name = m_clickArray1 [m_clickArray.Count - 1].name;
				m_clickArray [m_clickArray.Count - 1].transform.position = m_clickArray1 [m_clickArray.Count - 1].transform.position;
				// The pivot alternates: if the line hangs from dot 1, dot 2 takes over, otherwise
				// dot 1. The new copy hangs from the new pivot.
				if (m_rotationLine.transform.parent == m_rotationDot1.transform) {
					m_rotationLine.transform.SetParent (m_parent.transform);
					m_rotationDot1.transform.SetParent (m_rotationLine.transform);
					m_rotationDot2.transform.SetParent (m_parent.transform);
					m_rotationLine.transform.SetParent (m_rotationDot2.transform);
					m_clickArray [m_clickArray.Count - 1].transform.SetParent (m_rotationDot2.transform);
					// Compares copy c with tile c + 2. The mismatch handling matches the first
					// step, except that the lift here is the tile's height plus 0.5.
					if (m_clickArray [m_clickArray.Count - 1].name != m_clickArray1 [m_clickArray.Count + 1].name) {
						iTween.RotateAdd (m_rotationDot2,
						                  iTween.Hash ("z", 150, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -150,"easeType", "linear", "time", 0.5f));
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").gameObject.SetActive (true);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.red;
						iTween.RotateAdd (m_rotationDot2,
						                  iTween.Hash ("z", 30,
						             "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          	iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.MoveBy (m_clickArray1 [m_clickArray.Count + 1],
						               iTween.Hash ("y", m_clickArray1 [m_clickArray.Count + 1].GetComponent<Renderer> ().bounds.size.y + 0.5f,
						             	"easeType", "linear", "time", 0.5f));
						if (m_currentTestIsCorrect) {
							m_currentTestIsCorrect = false;
							p_beaconMiddle.transform.position = new Vector3
							(m_clickArray1 [m_clickArray.Count + 1].transform.position.x, 0, 0);
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1] = m_clickArray [m_clickArray.Count - 1];
					} else {
						iTween.RotateAdd (m_rotationDot2,
						                  iTween.Hash ("z", 180, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -180, "easeType", "linear", "time", 0.5f));
					}
				} else {
					// Mirror of the branch above with dot 1 as the new pivot; the mismatch lift
					// here is height plus 0.25.
					m_rotationLine.transform.SetParent (m_parent.transform);
					m_rotationDot2.transform.SetParent (m_rotationLine.transform);
					m_rotationDot1.transform.SetParent (m_parent.transform);
					m_rotationLine.transform.SetParent (m_rotationDot1.transform);
					m_clickArray [m_clickArray.Count - 1].transform.SetParent (m_rotationDot1.transform);
					if (m_clickArray [m_clickArray.Count - 1].name != m_clickArray1 [m_clickArray.Count + 1].name) {
						iTween.RotateAdd (m_rotationDot1,
						                  iTween.Hash ("z", 150, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -150,"easeType", "linear", "time", 0.5f));
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").gameObject.SetActive (true);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.red;
						iTween.RotateAdd (m_rotationDot1,
						                  iTween.Hash ("z", 30,
						             "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.MoveBy (m_clickArray1 [m_clickArray.Count + 1],
						               iTween.Hash ("y", m_clickArray1 [m_clickArray.Count + 1].GetComponent<Renderer> ().bounds.size.y + 0.25f,
						             "easeType", "linear", "time", 0.5f));
						if (m_currentTestIsCorrect) {
							m_currentTestIsCorrect = false;
							p_beaconMiddle.transform.position = new Vector3
							(m_clickArray1 [m_clickArray.Count + 1].transform.position.x, 0, 0);
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1] = m_clickArray [m_clickArray.Count - 1];
					} else {
						iTween.RotateAdd (m_rotationDot1,
						                  iTween.Hash ("z", 180, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -180, "easeType", "linear", "time", 0.5f));
					}
				}
				yield return new WaitForSeconds (0.55f);
			}
		} else if (m_rotationLine.name == "3") {
			// With three dots each copy rides two turns, so the copy two back is left in place
			// before the next is made. Copy c is compared with tile c + 3. Example with eleven
			// tiles: copies 1 to 8 are made, and copies 0 to 7 are compared with tiles 3 to 10.
			// The first step made no comparison because copy 0 had ridden only one turn.
			while (m_clickArray.Count < m_clickArray1.Count - 2) {
				if (m_clickArray.Count > 1) {
					m_clickArray [m_clickArray.Count - 2].transform.SetParent (m_parent.transform);
				}
				// Tiles 1 and 2 get gray markers just before their copies are made.
				if (m_clickArray.Count == 2) {
					m_clickArray1 [1].transform.Find ("2").gameObject.SetActive (true);
					m_clickArray1 [1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.gray;
				}
				if (m_clickArray.Count == 3) {
					m_clickArray1 [2].transform.Find ("2").gameObject.SetActive (true);
					m_clickArray1 [2].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.gray;
				}
				m_clickArray.Add (Instantiate (m_clickArray1 [m_clickArray.Count]));
				m_clickArray [m_clickArray.Count - 1].name = m_clickArray1 [m_clickArray.Count - 1].name;
				m_clickArray [m_clickArray.Count - 1].transform.position = m_clickArray1 [m_clickArray.Count - 1].transform.position;
				// The pivot cycles dot 1, 2, 3 and back to 1, read from which dot the line
				// currently hangs on. The other dots go under the line so they turn with it.
				if (m_rotationLine.transform.parent == m_rotationDot1.transform) {
					m_rotationLine.transform.SetParent (m_parent.transform);
					m_rotationDot1.transform.SetParent (m_rotationLine.transform);
					m_rotationDot3.transform.SetParent (m_rotationLine.transform);
					m_rotationDot2.transform.SetParent (m_parent.transform);
					m_rotationLine.transform.SetParent (m_rotationDot2.transform);
					m_clickArray [m_clickArray.Count - 1].transform.SetParent (m_rotationDot2.transform);
					// Both riding copies are turned back to keep their angle. The full step is 120
					// degrees, split 90 + 30 when copy Count - 2 differs from tile Count + 1.
					if (m_clickArray [m_clickArray.Count - 2].name != m_clickArray1 [m_clickArray.Count + 1].name) {
						iTween.RotateAdd (m_rotationDot2,
						                  iTween.Hash ("z", 90, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -90,"easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -90,"easeType", "linear", "time", 0.5f));
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").gameObject.SetActive (true);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.red;
						iTween.RotateAdd (m_rotationDot2,
						                  iTween.Hash ("z", 30,
						             "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.MoveBy (m_clickArray1 [m_clickArray.Count + 1],
						               iTween.Hash ("y", m_clickArray1 [m_clickArray.Count + 1].GetComponent<Renderer> ().bounds.size.y + 0.5f,
						             "easeType", "linear", "time", 0.5f));
						if (m_currentTestIsCorrect) {
							m_currentTestIsCorrect = false;
							p_beaconMiddle.transform.position = new Vector3
							(m_clickArray1 [m_clickArray.Count + 1].transform.position.x, 0, 0);
						}
						yield return new WaitForSeconds (0.55f);
						// The older copy, the one just compared, replaces the wrong tile in the
						// row.
						m_clickArray1 [m_clickArray.Count + 1] = m_clickArray [m_clickArray.Count - 2];
					} else {
						iTween.RotateAdd (m_rotationDot2,
						                  iTween.Hash ("z", 120, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -120, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -120, "easeType", "linear", "time", 0.5f));
					}
				} else if (m_rotationLine.transform.parent == m_rotationDot2.transform) {
					m_rotationLine.transform.SetParent (m_parent.transform);
					m_rotationDot1.transform.SetParent (m_rotationLine.transform);
					m_rotationDot2.transform.SetParent (m_rotationLine.transform);
					m_rotationDot3.transform.SetParent (m_parent.transform);
					m_rotationLine.transform.SetParent (m_rotationDot3.transform);
					m_clickArray [m_clickArray.Count - 1].transform.SetParent (m_rotationDot3.transform);
					if (m_clickArray [m_clickArray.Count - 2].name != m_clickArray1 [m_clickArray.Count + 1].name) {
						iTween.RotateAdd (m_rotationDot3,
						                  iTween.Hash ("z", 90, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -90,"easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -90,"easeType", "linear", "time", 0.5f));
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").gameObject.SetActive (true);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.red;
						iTween.RotateAdd (m_rotationDot3,
						                  iTween.Hash ("z", 30,
						             "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          	iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          	iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.MoveBy (m_clickArray1 [m_clickArray.Count + 1],
						               iTween.Hash ("y", m_clickArray1 [m_clickArray.Count + 1].GetComponent<Renderer> ().bounds.size.y + 0.5f,
						             "easeType", "linear", "time", 0.5f));
						if (m_currentTestIsCorrect) {
							m_currentTestIsCorrect = false;
							p_beaconMiddle.transform.position = new Vector3
							(m_clickArray1 [m_clickArray.Count + 1].transform.position.x, 0, 0);
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1] = m_clickArray [m_clickArray.Count - 2];
					} else {
						iTween.RotateAdd (m_rotationDot3,
						                  iTween.Hash ("z", 120, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -120, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -120, "easeType", "linear", "time", 0.5f));
					}
				} else if (m_rotationLine.transform.parent == m_rotationDot3.transform) {
					m_rotationLine.transform.SetParent (m_parent.transform);
					m_rotationDot2.transform.SetParent (m_rotationLine.transform);
					m_rotationDot3.transform.SetParent (m_rotationLine.transform);
					m_rotationDot1.transform.SetParent (m_parent.transform);
					m_rotationLine.transform.SetParent (m_rotationDot1.transform);
					m_clickArray [m_clickArray.Count - 1].transform.SetParent (m_rotationDot1.transform);
					if (m_clickArray [m_clickArray.Count - 2].name != m_clickArray1 [m_clickArray.Count + 1].name) {
						iTween.RotateAdd (m_rotationDot1,
						                  iTween.Hash ("z", 90, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -90,"easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -90,"easeType", "linear", "time", 0.5f));
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").gameObject.SetActive (true);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.red;
						iTween.RotateAdd (m_rotationDot1,
						                  iTween.Hash ("z", 30,
						             "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.MoveBy (m_clickArray1 [m_clickArray.Count + 1],
						               iTween.Hash ("y", m_clickArray1 [m_clickArray.Count + 1].
						             GetComponent<Renderer> ().bounds.size.y + 0.25f, "easeType", "linear", "time", 0.5f));
						if (m_currentTestIsCorrect) {
							m_currentTestIsCorrect = false;
							p_beaconMiddle.transform.position = new Vector3
							(m_clickArray1 [m_clickArray.Count + 1].transform.position.x, 0, 0);
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1] = m_clickArray [m_clickArray.Count - 2];
					} else {
						iTween.RotateAdd (m_rotationDot1,
						                  iTween.Hash ("z", 120, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -120, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -120, "easeType", "linear", "time", 0.5f));
					}
				}
				yield return new WaitForSeconds (0.55f);
			}
		} else if (m_rotationLine.name == "4") {
			// With four dots each copy rides three turns, so the copy three back is dropped before
			// the next is made. Comparing starts once Count exceeds 2: copy Count - 3 against tile
			// Count + 1, four places on. Before that each step is a plain 90 degree turn. Example
			// with eleven tiles: copies 0 to 6 are compared with tiles 4 to 10.
			while (m_clickArray.Count < m_clickArray1.Count - 2) {
				if (m_clickArray.Count > 2) {
					m_clickArray [m_clickArray.Count - 3].transform.SetParent (m_parent.transform);
				}
				m_clickArray.Add (Instantiate (m_clickArray1 [m_clickArray.Count]));
				m_clickArray [m_clickArray.Count - 1].name = m_clickArray1 [m_clickArray.Count - 1].name;
				m_clickArray [m_clickArray.Count - 1].transform.position = m_clickArray1 [m_clickArray.Count - 1].transform.position;
				// Unlike the two and three dot loops, the gray markers for tiles 1 to 3 are set
				// after the copy is added, matching the new Count.
				if (m_clickArray.Count == 2) {
					m_clickArray1 [1].transform.Find ("2").gameObject.SetActive (true);
					m_clickArray1 [1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.gray;
				}
				if (m_clickArray.Count == 3) {
					m_clickArray1 [2].transform.Find ("2").gameObject.SetActive (true);
					m_clickArray1 [2].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.gray;
				}
				if (m_clickArray.Count == 4) {
					m_clickArray1 [3].transform.Find ("2").gameObject.SetActive (true);
					m_clickArray1 [3].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.gray;
				}
				// The pivot cycles dot 1, 2, 3, 4 and back to 1; every other dot is put under the
				// line so it turns with it.
				if (m_rotationLine.transform.parent == m_rotationDot1.transform) {
					m_rotationLine.transform.SetParent (m_parent.transform);
					m_rotationDot1.transform.SetParent (m_rotationLine.transform);
					m_rotationDot3.transform.SetParent (m_rotationLine.transform);
					m_rotationDot4.transform.SetParent (m_rotationLine.transform);
					m_rotationDot2.transform.SetParent (m_parent.transform);
					m_rotationLine.transform.SetParent (m_rotationDot2.transform);
					m_clickArray [m_clickArray.Count - 1].transform.SetParent (m_rotationDot2.transform);
					// On a mismatch the 90 degree step is split 60 + 30. Up to three riding copies
					// are turned back, the oldest only when it exists.
					if (m_clickArray.Count > 2 &&
						m_clickArray [m_clickArray.Count - 3].name != m_clickArray1 [m_clickArray.Count + 1].name) {
						iTween.RotateAdd (m_rotationDot2,
						                  iTween.Hash ("z", 60, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -60,"easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -60,"easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -60,"easeType", "linear", "time", 0.5f));
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").gameObject.SetActive (true);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.red;
						iTween.RotateAdd (m_rotationDot2,
						                  iTween.Hash ("z", 30,
						             "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						}
						iTween.MoveBy (m_clickArray1 [m_clickArray.Count + 1],
						               iTween.Hash ("y", m_clickArray1 [m_clickArray.Count + 1].GetComponent<Renderer> ().bounds.size.y + 0.5f,
						             "easeType", "linear", "time", 0.5f));
						if (m_currentTestIsCorrect) {
							m_currentTestIsCorrect = false;
							p_beaconMiddle.transform.position = new Vector3
							(m_clickArray1 [m_clickArray.Count + 1].transform.position.x, 0, 0);
						}
						yield return new WaitForSeconds (0.55f);
						// The copy that has ridden three turns replaces the wrong tile, so later
						// clones of this index read the expected tile.
						m_clickArray1 [m_clickArray.Count + 1] = m_clickArray [m_clickArray.Count - 3];
					} else {
						iTween.RotateAdd (m_rotationDot2,
						                  iTween.Hash ("z", 90, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -90, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -90, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -90, "easeType", "linear", "time", 0.5f));
						}
					}
				} else if (m_rotationLine.transform.parent == m_rotationDot2.transform) {
					m_rotationLine.transform.SetParent (m_parent.transform);
					m_rotationDot1.transform.SetParent (m_rotationLine.transform);
					m_rotationDot2.transform.SetParent (m_rotationLine.transform);
					m_rotationDot4.transform.SetParent (m_rotationLine.transform);
					m_rotationDot3.transform.SetParent (m_parent.transform);
					m_rotationLine.transform.SetParent (m_rotationDot3.transform);
					m_clickArray [m_clickArray.Count - 1].transform.SetParent (m_rotationDot3.transform);
					if (m_clickArray.Count > 2 &&
						m_clickArray [m_clickArray.Count - 3].name != m_clickArray1 [m_clickArray.Count + 1].name) {
						iTween.RotateAdd (m_rotationDot3,
						                  iTween.Hash ("z", 60, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -60,"easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -60,"easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -60,"easeType", "linear", "time", 0.5f));
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").gameObject.SetActive (true);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.red;
						iTween.RotateAdd (m_rotationDot3,
						                  iTween.Hash ("z", 30,
						             "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						}
						iTween.MoveBy (m_clickArray1 [m_clickArray.Count + 1],
						               iTween.Hash ("y", m_clickArray1 [m_clickArray.Count + 1].GetComponent<Renderer> ().bounds.size.y + 0.5f,
						             "easeType", "linear", "time", 0.5f));
						if (m_currentTestIsCorrect) {
							m_currentTestIsCorrect = false;
							p_beaconMiddle.transform.position = new Vector3
							(m_clickArray1 [m_clickArray.Count + 1].transform.position.x, 0, 0);
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1] = m_clickArray [m_clickArray.Count - 3];
					} else {
						iTween.RotateAdd (m_rotationDot3,
						                  iTween.Hash ("z", 90, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -90, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -90, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -90, "easeType", "linear", "time", 0.5f));
						}
					}
				} else if (m_rotationLine.transform.parent == m_rotationDot3.transform) {
					m_rotationLine.transform.SetParent (m_parent.transform);
					m_rotationDot2.transform.SetParent (m_rotationLine.transform);
					m_rotationDot3.transform.SetParent (m_rotationLine.transform);
					m_rotationDot1.transform.SetParent (m_rotationLine.transform);
					m_rotationDot4.transform.SetParent (m_parent.transform);
					m_rotationLine.transform.SetParent (m_rotationDot4.transform);
					m_clickArray [m_clickArray.Count - 1].transform.SetParent (m_rotationDot4.transform);
					if (m_clickArray.Count > 2 &&
						m_clickArray [m_clickArray.Count - 3].name != m_clickArray1 [m_clickArray.Count + 1].name) {
						iTween.RotateAdd (m_rotationDot4,
						                  iTween.Hash ("z", 60, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -60,"easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -60,"easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -60,"easeType", "linear", "time", 0.5f));
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").gameObject.SetActive (true);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.red;
						iTween.RotateAdd (m_rotationDot4,
						                  iTween.Hash ("z", 30,
						             "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						}
						iTween.MoveBy (m_clickArray1 [m_clickArray.Count + 1],
						               iTween.Hash ("y", m_clickArray1 [m_clickArray.Count + 1].
						             GetComponent<Renderer> ().bounds.size.y + 0.25f, "easeType", "linear", "time", 0.5f));
						if (m_currentTestIsCorrect) {
							m_currentTestIsCorrect = false;
							p_beaconMiddle.transform.position = new Vector3
							(m_clickArray1 [m_clickArray.Count + 1].transform.position.x, 0, 0);
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1] = m_clickArray [m_clickArray.Count - 3];
					} else {
						iTween.RotateAdd (m_rotationDot4,
						                  iTween.Hash ("z", 90, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -90, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -90, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -90, "easeType", "linear", "time", 0.5f));
						}
					}
				} else if (m_rotationLine.transform.parent == m_rotationDot4.transform) {
					m_rotationLine.transform.SetParent (m_parent.transform);
					m_rotationDot2.transform.SetParent (m_rotationLine.transform);
					m_rotationDot3.transform.SetParent (m_rotationLine.transform);
					m_rotationDot4.transform.SetParent (m_rotationLine.transform);
					m_rotationDot1.transform.SetParent (m_parent.transform);
					m_rotationLine.transform.SetParent (m_rotationDot1.transform);
					m_clickArray [m_clickArray.Count - 1].transform.SetParent (m_rotationDot1.transform);
					if (m_clickArray.Count > 2 &&
						m_clickArray [m_clickArray.Count - 3].name != m_clickArray1 [m_clickArray.Count + 1].name) {
						iTween.RotateAdd (m_rotationDot1,
						                  iTween.Hash ("z", 60, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -60,"easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -60,"easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -60,"easeType", "linear", "time", 0.5f));
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").gameObject.SetActive (true);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.red;
						iTween.RotateAdd (m_rotationDot1,
						                  iTween.Hash ("z", 30,
						             "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						}
						iTween.MoveBy (m_clickArray1 [m_clickArray.Count + 1],
						               iTween.Hash ("y", m_clickArray1 [m_clickArray.Count + 1].
						             GetComponent<Renderer> ().bounds.size.y + 0.25f, "easeType", "linear", "time", 0.5f));
						if (m_currentTestIsCorrect) {
							m_currentTestIsCorrect = false;
							p_beaconMiddle.transform.position = new Vector3
							(m_clickArray1 [m_clickArray.Count + 1].transform.position.x, 0, 0);
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1] = m_clickArray [m_clickArray.Count - 3];
					} else {
						iTween.RotateAdd (m_rotationDot1,
						                  iTween.Hash ("z", 90, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -90, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -90, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -90, "easeType", "linear", "time", 0.5f));
						}
					}
				}
				yield return new WaitForSeconds (0.55f);
			}
		} else if (m_rotationLine.name == "5") {
			// With five dots each copy rides four turns, so the copy four back is dropped first.
			// Comparing starts once Count exceeds 3: copy Count - 4 against tile Count + 1, five
			// places on. The full step is 72 degrees, split 42 + 30 on a mismatch. Example with
			// eleven tiles: copies 0 to 5 are compared with tiles 5 to 10.
			while (m_clickArray.Count < m_clickArray1.Count - 2) {
				if (m_clickArray.Count > 3) {
					m_clickArray [m_clickArray.Count - 4].transform.SetParent (m_parent.transform);
				}
				m_clickArray.Add (Instantiate (m_clickArray1 [m_clickArray.Count]));
				m_clickArray [m_clickArray.Count - 1].name = m_clickArray1 [m_clickArray.Count - 1].name;
				m_clickArray [m_clickArray.Count - 1].transform.position = m_clickArray1 [m_clickArray.Count - 1].transform.position;
				// Tiles 1 to 4 get gray markers as their copies are created.
				if (m_clickArray.Count == 2) {
					m_clickArray1 [1].transform.Find ("2").gameObject.SetActive (true);
					m_clickArray1 [1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.gray;
				}
				if (m_clickArray.Count == 3) {
					m_clickArray1 [2].transform.Find ("2").gameObject.SetActive (true);
					m_clickArray1 [2].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.gray;
				}
				if (m_clickArray.Count == 4) {
					m_clickArray1 [3].transform.Find ("2").gameObject.SetActive (true);
					m_clickArray1 [3].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.gray;
				}
				if (m_clickArray.Count == 5) {
					m_clickArray1 [4].transform.Find ("2").gameObject.SetActive (true);
					m_clickArray1 [4].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.gray;
				}
				// The pivot cycles dot 1, 2, 3, 4, 5 and back to 1, determined by which dot the
				// line currently hangs on.
				if (m_rotationLine.transform.parent == m_rotationDot1.transform) {
					m_rotationLine.transform.SetParent (m_parent.transform);
					m_rotationDot1.transform.SetParent (m_rotationLine.transform);
					m_rotationDot3.transform.SetParent (m_rotationLine.transform);
					m_rotationDot4.transform.SetParent (m_rotationLine.transform);
					m_rotationDot5.transform.SetParent (m_rotationLine.transform);
					m_rotationDot2.transform.SetParent (m_parent.transform);
					m_rotationLine.transform.SetParent (m_rotationDot2.transform);
					m_clickArray [m_clickArray.Count - 1].transform.SetParent (m_rotationDot2.transform);
					// Up to four riding copies are turned back so their angles are kept, the older
					// ones only when they exist.
					if (m_clickArray.Count > 3 &&
						m_clickArray [m_clickArray.Count - 4].name != m_clickArray1 [m_clickArray.Count + 1].name) {
						iTween.RotateAdd (m_rotationDot2,
						                  iTween.Hash ("z", 42, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						}
						if (m_clickArray.Count > 3) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 4],
							          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").gameObject.SetActive (true);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.red;
						iTween.RotateAdd (m_rotationDot2,
						                  iTween.Hash ("z", 30,
						             "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						}
						if (m_clickArray.Count > 3) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 4],
							          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						}
						iTween.MoveBy (m_clickArray1 [m_clickArray.Count + 1],
						               iTween.Hash ("y", m_clickArray1 [m_clickArray.Count + 1].GetComponent<Renderer> ().bounds.size.y + 0.5f,
						             "easeType", "linear", "time", 0.5f));
						if (m_currentTestIsCorrect) {
							m_currentTestIsCorrect = false;
							p_beaconMiddle.transform.position = new Vector3
							(m_clickArray1 [m_clickArray.Count + 1].transform.position.x, 0, 0);
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1] = m_clickArray [m_clickArray.Count - 4];
					} else {
						// Until copy 0 has ridden four turns, the step is a plain 72 degree turn
						// with no comparison.
						iTween.RotateAdd (m_rotationDot2,
						                  iTween.Hash ("z", 72, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						}
						if (m_clickArray.Count > 3) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 4],
							          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						}
					}
				} else if (m_rotationLine.transform.parent == m_rotationDot2.transform) {
					m_rotationLine.transform.SetParent (m_parent.transform);
					m_rotationDot1.transform.SetParent (m_rotationLine.transform);
					m_rotationDot2.transform.SetParent (m_rotationLine.transform);
					m_rotationDot4.transform.SetParent (m_rotationLine.transform);
					m_rotationDot5.transform.SetParent (m_rotationLine.transform);
					m_rotationDot3.transform.SetParent (m_parent.transform);
					m_rotationLine.transform.SetParent (m_rotationDot3.transform);
					m_clickArray [m_clickArray.Count - 1].transform.SetParent (m_rotationDot3.transform);
					if (m_clickArray.Count > 3 &&
						m_clickArray [m_clickArray.Count - 4].name != m_clickArray1 [m_clickArray.Count + 1].name) {
						iTween.RotateAdd (m_rotationDot3,
						                  iTween.Hash ("z", 42, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						}
						if (m_clickArray.Count > 3) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 4],
							          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").gameObject.SetActive (true);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.red;
						iTween.RotateAdd (m_rotationDot3,
						                  iTween.Hash ("z", 30,
						             "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						}
						if (m_clickArray.Count > 3) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 4],
							          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						}
						iTween.MoveBy (m_clickArray1 [m_clickArray.Count + 1],
						               iTween.Hash ("y", m_clickArray1 [m_clickArray.Count + 1].GetComponent<Renderer> ().bounds.size.y + 0.5f,
						             "easeType", "linear", "time", 0.5f));
						if (m_currentTestIsCorrect) {
							m_currentTestIsCorrect = false;
							p_beaconMiddle.transform.position = new Vector3
							(m_clickArray1 [m_clickArray.Count + 1].transform.position.x, 0, 0);
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1] = m_clickArray [m_clickArray.Count - 4];
					} else {
						iTween.RotateAdd (m_rotationDot3,
						                  iTween.Hash ("z", 72, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						}
						if (m_clickArray.Count > 3) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 4],
							          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						}
					}
				} else if (m_rotationLine.transform.parent == m_rotationDot3.transform) {
					m_rotationLine.transform.SetParent (m_parent.transform);
					m_rotationDot2.transform.SetParent (m_rotationLine.transform);
					m_rotationDot3.transform.SetParent (m_rotationLine.transform);
					m_rotationDot1.transform.SetParent (m_rotationLine.transform);
					m_rotationDot5.transform.SetParent (m_rotationLine.transform);
					m_rotationDot4.transform.SetParent (m_parent.transform);
					m_rotationLine.transform.SetParent (m_rotationDot4.transform);
					m_clickArray [m_clickArray.Count - 1].transform.SetParent (m_rotationDot4.transform);
					if (m_clickArray.Count > 3 &&
						m_clickArray [m_clickArray.Count - 4].name != m_clickArray1 [m_clickArray.Count + 1].name) {
						iTween.RotateAdd (m_rotationDot4,
						                  iTween.Hash ("z", 42, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						}
						if (m_clickArray.Count > 3) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 4],
							          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").gameObject.SetActive (true);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.red;
						iTween.RotateAdd (m_rotationDot4,
						                  iTween.Hash ("z", 30,
						             "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						}
						if (m_clickArray.Count > 3) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 4],
							          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						}
						iTween.MoveBy (m_clickArray1 [m_clickArray.Count + 1],
						               iTween.Hash ("y", m_clickArray1 [m_clickArray.Count + 1].
						             GetComponent<Renderer> ().bounds.size.y + 0.25f, "easeType", "linear", "time", 0.5f));
						if (m_currentTestIsCorrect) {
							m_currentTestIsCorrect = false;
							p_beaconMiddle.transform.position = new Vector3
							(m_clickArray1 [m_clickArray.Count + 1].transform.position.x, 0, 0);
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1] = m_clickArray [m_clickArray.Count - 4];
					} else {
						iTween.RotateAdd (m_rotationDot4,
						                  iTween.Hash ("z", 72, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						}
						if (m_clickArray.Count > 3) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 4],
							          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						}
					}
				} else if (m_rotationLine.transform.parent == m_rotationDot4.transform) {
					m_rotationLine.transform.SetParent (m_parent.transform);
					m_rotationDot2.transform.SetParent (m_rotationLine.transform);
					m_rotationDot3.transform.SetParent (m_rotationLine.transform);
					m_rotationDot4.transform.SetParent (m_rotationLine.transform);
					m_rotationDot1.transform.SetParent (m_rotationLine.transform);
					m_rotationDot5.transform.SetParent (m_parent.transform);
					m_rotationLine.transform.SetParent (m_rotationDot5.transform);
					m_clickArray [m_clickArray.Count - 1].transform.SetParent (m_rotationDot5.transform);
					if (m_clickArray.Count > 3 &&
						m_clickArray [m_clickArray.Count - 4].name != m_clickArray1 [m_clickArray.Count + 1].name) {
						iTween.RotateAdd (m_rotationDot5,
						                  iTween.Hash ("z", 42, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						}
						if (m_clickArray.Count > 3) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 4],
							          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").gameObject.SetActive (true);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.red;
						iTween.RotateAdd (m_rotationDot5,
						                  iTween.Hash ("z", 30,
						             "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						}
						if (m_clickArray.Count > 3) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 4],
							          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						}
						iTween.MoveBy (m_clickArray1 [m_clickArray.Count + 1],
						               iTween.Hash ("y", m_clickArray1 [m_clickArray.Count + 1].
						             GetComponent<Renderer> ().bounds.size.y + 0.25f, "easeType", "linear", "time", 0.5f));
						if (m_currentTestIsCorrect) {
							m_currentTestIsCorrect = false;
							p_beaconMiddle.transform.position = new Vector3
							(m_clickArray1 [m_clickArray.Count + 1].transform.position.x, 0, 0);
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1] = m_clickArray [m_clickArray.Count - 4];
					} else {
						iTween.RotateAdd (m_rotationDot5,
						                  iTween.Hash ("z", 72, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						}
						if (m_clickArray.Count > 3) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 4],
							          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						}
					}
				} else if (m_rotationLine.transform.parent == m_rotationDot5.transform) {
					m_rotationLine.transform.SetParent (m_parent.transform);
					m_rotationDot2.transform.SetParent (m_rotationLine.transform);
					m_rotationDot3.transform.SetParent (m_rotationLine.transform);
					m_rotationDot4.transform.SetParent (m_rotationLine.transform);
					m_rotationDot5.transform.SetParent (m_rotationLine.transform);
					m_rotationDot1.transform.SetParent (m_parent.transform);
					m_rotationLine.transform.SetParent (m_rotationDot1.transform);
					m_clickArray [m_clickArray.Count - 1].transform.SetParent (m_rotationDot1.transform);
					if (m_clickArray.Count > 3 &&
						m_clickArray [m_clickArray.Count - 4].name != m_clickArray1 [m_clickArray.Count + 1].name) {
						iTween.RotateAdd (m_rotationDot1,
						                  iTween.Hash ("z", 42, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						}
						if (m_clickArray.Count > 3) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 4],
							          iTween.Hash ("z", -42,"easeType", "linear", "time", 0.5f));
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").gameObject.SetActive (true);
						m_clickArray1 [m_clickArray.Count + 1].transform.Find ("2").GetComponent<SpriteRenderer> ().color = Color.red;
						iTween.RotateAdd (m_rotationDot1,
						                  iTween.Hash ("z", 30,
						             "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						}
						if (m_clickArray.Count > 3) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 4],
							          iTween.Hash ("z", -30, "easeType", "linear", "time", 0.5f));
						}
						iTween.MoveBy (m_clickArray1 [m_clickArray.Count + 1],
						               iTween.Hash ("y", m_clickArray1 [m_clickArray.Count + 1].
						             GetComponent<Renderer> ().bounds.size.y + 0.25f, "easeType", "linear", "time", 0.5f));
						if (m_currentTestIsCorrect) {
							m_currentTestIsCorrect = false;
							p_beaconMiddle.transform.position = new Vector3
							(m_clickArray1 [m_clickArray.Count + 1].transform.position.x, 0, 0);
						}
						yield return new WaitForSeconds (0.55f);
						m_clickArray1 [m_clickArray.Count + 1] = m_clickArray [m_clickArray.Count - 4];
					} else {
						iTween.RotateAdd (m_rotationDot1,
						                  iTween.Hash ("z", 72, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 1],
						          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						iTween.RotateAdd (m_clickArray [m_clickArray.Count - 2],
						          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						if (m_clickArray.Count > 2) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 3],
							          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						}
						if (m_clickArray.Count > 3) {
							iTween.RotateAdd (m_clickArray [m_clickArray.Count - 4],
							          iTween.Hash ("z", -72, "easeType", "linear", "time", 0.5f));
						}
					}
				}
				yield return new WaitForSeconds (0.55f);
			}
		}
		// Runs once the last tile has been reached. The outcome depends only on
		// m_currentTestIsCorrect, which every mismatch and any redo have already cleared.
		Finish ();
	}

	/// <summary>
	/// Builds a test for levels 0 and 1. It lays out a row repeating the test's unit, one or two
	/// empty slots right after it, the five choice tiles in a cloud above, and the line for the
	/// period at its start angle. Rows grow with progress and tiles shrink to fit.
	/// </summary>
	void SetScene1 ()
	{
		// Row length by period: 6 for period 2, 7 for period 3, and 7 or 8 for period 4 (upper
		// bound excluded).
		int rectNum = 5;
		if (m_rotationNum [m_currentTest] == 2) {
			rectNum = 6;
		} else if (m_rotationNum [m_currentTest] == 3) {
			rectNum = 7;
		} else {
			rectNum = Random.Range (7, 9);
		}
		// Later tests get longer rows. A ratio above 0.3 (test 3 on, 3/7 ≈ 0.43) adds one tile,
		// and one above 0.6 (test 5 on, 5/7 ≈ 0.71) adds another. Example: period 3 in test 5
		// gives 7 + 2 = 9 tiles.
		float ratio = (float)m_currentTest / (float)m_maxTest;
		if (ratio > 0.3f) {
			rectNum++;
		}
		if (ratio > 0.6f) {
			rectNum++;
		}
		// Longer rows get smaller tiles: up to 7 tiles at 0.9, 8 or more at 0.8.
		if (rectNum <= 5) {
			m_scale = 1f;
		} else if (rectNum <= 7) {
			m_scale = 0.9f;
		} else {
			m_scale = 0.8f;
		}
		// The pavement is shared across tests and created only on the first build, exactly as in
		// BuildSectionUI.
		if (!m_pavement) {
			m_pavement = Instantiate (m_pavementPrefab);
			m_pavement.transform.Find ("1").gameObject.SetActive (false);
		}
		// A fresh cloud per test, under m_parent so NewTest removes it.
		m_cloud = Instantiate (m_cloudPrefab);
		m_cloud.transform.position = new Vector3 (0f, 3.25f, 0);
		m_cloud.transform.SetParent (m_parent.transform);
		if (m_rotationNum [m_currentTest] == 2) {
			// Period 2 uses spacing 2 * m_scale. The row starts half its width left of centre, and
			// at level 1 half a spacing further left. Example: six tiles at scale 0.9 give spacing
			// 1.8 and a start of -5.4, or -6.3 at level 1.
			float positionX = -rectNum * (2f * m_scale) / 2f;
			if (m_currentLevel > 0) {
				positionX = -(rectNum + 1) * (2f * m_scale) / 2f;
			}
			for (int i = 0; i < rectNum; i++) {
				// The first two tiles come from the unit; each later tile clones tile i % 2 and
				// takes its name.
				if (i < 2) {
					m_clickArray1.Add (Instantiate (m_rectArrayPrefabs.transform.Find (m_clickIndex [m_currentTest] [i].ToString ()).gameObject));
					m_clickArray1 [i].name = m_clickIndex [m_currentTest] [i].ToString ();
					m_clickArray1 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
					m_clickArray1 [i].transform.position = new Vector3 (positionX + i * (2f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
					m_clickArray1 [i].transform.SetParent (m_parent.transform);
				} else {
					if (i % 2 == 0) {
						m_clickArray1.Add (Instantiate (m_clickArray1 [0]));
						m_clickArray1 [i].name = m_clickArray1 [0].name;
					} else {
						m_clickArray1.Add (Instantiate (m_clickArray1 [1]));
						m_clickArray1 [i].name = m_clickArray1 [1].name;
					}
					m_clickArray1 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
					m_clickArray1 [i].transform.position = new Vector3 (positionX + i * (2f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
					m_clickArray1 [i].transform.SetParent (m_parent.transform);
				}
				// After the last tile, slots follow at the next positions. Test 0 is the only one
				// with a ratio under 0.1, since 1/7 ≈ 0.14, so it gets one slot; every later test
				// gets two. MouseDown fills them in order, and the check starts after the last.
				if (i == rectNum - 1 && (float)m_currentTest / (float)m_maxTest < 0.1f) {
					m_addClickRect = new GameObject[1];
					m_addClickRect [0] = Instantiate (m_clickRectPrefab);
					m_addClickRect [0].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
					m_addClickRect [0].transform.position = new Vector3 (positionX + (i + 1) * (2f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
					m_addClickRect [0].transform.SetParent (m_parent.transform);
				} else if (i == rectNum - 1) {
					m_addClickRect = new GameObject[2];
					m_addClickRect [0] = Instantiate (m_clickRectPrefab);
					m_addClickRect [0].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
					m_addClickRect [0].transform.position = new Vector3 (positionX + (i + 1) * (2f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
					m_addClickRect [1] = Instantiate (m_clickRectPrefab);
					m_addClickRect [1].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
					m_addClickRect [1].transform.position = new Vector3 (positionX + (i + 2) * (2f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
					m_addClickRect [0].transform.SetParent (m_parent.transform);
					m_addClickRect [1].transform.SetParent (m_parent.transform);
				}
			}
		} else if (m_rotationNum [m_currentTest] == 3) {
			// Period 3 uses spacing 1.732 * m_scale, about √3 times the scale; rows longer than 7
			// start half a spacing further left.
			float positionX = -rectNum * (1.732f * m_scale) / 2f;
			if (rectNum > 7) {
				positionX = -(rectNum + 1) * (1.732f * m_scale) / 2f;
			}
			for (int i = 0; i < rectNum; i++) {
				if (i < 3) {
					m_clickArray1.Add (Instantiate (m_rectArrayPrefabs.transform.Find (m_clickIndex [m_currentTest] [i].ToString ()).gameObject));
					m_clickArray1 [i].name = m_clickIndex [m_currentTest] [i].ToString ();
					m_clickArray1 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
					m_clickArray1 [i].transform.position = new Vector3 (positionX + i * (1.732f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
					m_clickArray1 [i].transform.SetParent (m_parent.transform);
				} else {
					if (i % 3 == 0) {
						m_clickArray1.Add (Instantiate (m_clickArray1 [0]));
						m_clickArray1 [i].name = m_clickArray1 [0].name;
					} else if (i % 3 == 1) {
						m_clickArray1.Add (Instantiate (m_clickArray1 [1]));
						m_clickArray1 [i].name = m_clickArray1 [1].name;
					} else {
						m_clickArray1.Add (Instantiate (m_clickArray1 [2]));
						m_clickArray1 [i].name = m_clickArray1 [2].name;
					}
					m_clickArray1 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
					m_clickArray1 [i].transform.position = new Vector3 (positionX + i * (1.732f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
					m_clickArray1 [i].transform.SetParent (m_parent.transform);
				}
				if (i == rectNum - 1 && (float)m_currentTest / (float)m_maxTest < 0.1f) {
					m_addClickRect = new GameObject[1];
					m_addClickRect [0] = Instantiate (m_clickRectPrefab);
					m_addClickRect [0].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
					m_addClickRect [0].transform.position = new Vector3 (positionX + (i + 1) * (1.732f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
					m_addClickRect [0].transform.SetParent (m_parent.transform);
				} else if (i == rectNum - 1) {
					m_addClickRect = new GameObject[2];
					m_addClickRect [0] = Instantiate (m_clickRectPrefab);
					m_addClickRect [0].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
					m_addClickRect [0].transform.position = new Vector3 (positionX + (i + 1) * (1.732f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
					m_addClickRect [1] = Instantiate (m_clickRectPrefab);
					m_addClickRect [1].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
					m_addClickRect [1].transform.position = new Vector3 (positionX + (i + 2) * (1.732f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
					m_addClickRect [0].transform.SetParent (m_parent.transform);
					m_addClickRect [1].transform.SetParent (m_parent.transform);
				}
			}
		} else {
			// Periods 3 and 4 branch here on row length, not on level. Period 4 uses spacing 1.414
			// * m_scale, about √2 times the scale.
			float positionX = -rectNum * (1.414f * m_scale) / 2f;
			if (rectNum > 7) {
				positionX = -(rectNum + 1) * (1.414f * m_scale) / 2f;
			}
			for (int i = 0; i < rectNum; i++) {
				if (i < 4) {
					m_clickArray1.Add (Instantiate (m_rectArrayPrefabs.transform.Find (m_clickIndex [m_currentTest] [i].ToString ()).gameObject));
					m_clickArray1 [i].name = m_clickIndex [m_currentTest] [i].ToString ();
					m_clickArray1 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
					m_clickArray1 [i].transform.position = new Vector3 (positionX + i * (1.414f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
					m_clickArray1 [i].transform.SetParent (m_parent.transform);
				} else {
					if (i % 4 == 0) {
						m_clickArray1.Add (Instantiate (m_clickArray1 [0]));
						m_clickArray1 [i].name = m_clickArray1 [0].name;
					} else if (i % 4 == 1) {
						m_clickArray1.Add (Instantiate (m_clickArray1 [1]));
						m_clickArray1 [i].name = m_clickArray1 [1].name;
					} else if (i % 4 == 2) {
						m_clickArray1.Add (Instantiate (m_clickArray1 [2]));
						m_clickArray1 [i].name = m_clickArray1 [2].name;
					} else {
						m_clickArray1.Add (Instantiate (m_clickArray1 [3]));
						m_clickArray1 [i].name = m_clickArray1 [3].name;
					}
					m_clickArray1 [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
					m_clickArray1 [i].transform.position = new Vector3 (positionX + i * (1.414f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
					m_clickArray1 [i].transform.SetParent (m_parent.transform);
				}
				if (i == rectNum - 1 && (float)m_currentTest / (float)m_maxTest < 0.1f) {
					m_addClickRect = new GameObject[1];
					m_addClickRect [0] = Instantiate (m_clickRectPrefab);
					m_addClickRect [0].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
					m_addClickRect [0].transform.position = new Vector3 (positionX + (i + 1) * (1.414f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
					m_addClickRect [0].transform.SetParent (m_parent.transform);
				} else if (i == rectNum - 1) {
					m_addClickRect = new GameObject[2];
					m_addClickRect [0] = Instantiate (m_clickRectPrefab);
					m_addClickRect [0].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
					m_addClickRect [0].transform.position = new Vector3 (positionX + (i + 1) * (1.414f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
					m_addClickRect [1] = Instantiate (m_clickRectPrefab);
					m_addClickRect [1].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
					m_addClickRect [1].transform.position = new Vector3 (positionX + (i + 2) * (1.414f * m_scale), m_pavement.transform.Find ("2").position.y, 0);
					m_addClickRect [0].transform.SetParent (m_parent.transform);
					m_addClickRect [1].transform.SetParent (m_parent.transform);
				}
			}
		}
		// Shows the test's five distinct choices in the cloud at x = -4, -2, 0, 2 and 4. Each gets
		// a default BoxCollider2D and OnMouseAction, so a click reaches MouseActions.
		for (int i = 0; i < m_rectIndex[m_currentTest].Length; i++) {
			m_rectArray.Add (Instantiate (m_rectArrayPrefabs.transform.Find (m_rectIndex [m_currentTest] [i].ToString ()).gameObject));
			m_rectArray [i].name = m_rectIndex [m_currentTest] [i].ToString ();
			m_rectArray [i].transform.position = new Vector3 (-4 + i * 2f, m_cloud.transform.position.y, 0f);
			m_rectArray [i].transform.localScale = new Vector3 (m_scale, m_scale, 1f);
			m_rectArray [i].AddComponent<BoxCollider2D> ();
			m_rectArray [i].AddComponent<OnMouseAction> ();
			m_rectArray [i].transform.SetParent (m_parent.transform);
		}
		// The line is built as in BuildSectionUI but at m_scale, with its last dot as pivot and
		// the same start angles. MoveRotationLine later moves that pivot onto the first tile.
		if (m_rotationNum [m_currentTest] == 2) {
			m_rotationLine = Instantiate (m_rotationLinePrefab);
			m_rotationLine.name = "2";
			m_rotationLine.transform.localScale = new Vector3 (m_scale, m_scale, 1f);
			m_rotationDot1 = m_rotationLine.transform.Find ("1").gameObject;
			m_rotationDot2 = m_rotationLine.transform.Find ("2").gameObject;
			m_rotationDot2.transform.SetParent (m_parent.transform);
			m_rotationLine.transform.SetParent (m_rotationDot2.transform);
			// Only x and y are given, so z is 0; the pivot waits here until MoveRotationLine moves
			// it.
			m_rotationDot2.transform.position = new Vector3(m_scale, -5f); 
			m_rotationDot2.transform.eulerAngles = new Vector3 (0f, 0f, 90);
		} else if (m_rotationNum [m_currentTest] == 3) {
			m_rotationLine = Instantiate (m_rotationLine2Prefab);
			m_rotationLine.name = "3";
			m_rotationLine.transform.localScale = new Vector3 (m_scale, m_scale, 1f);
			m_rotationDot1 = m_rotationLine.transform.Find ("1").gameObject;
			m_rotationDot2 = m_rotationLine.transform.Find ("2").gameObject;
			m_rotationDot3 = m_rotationLine.transform.Find ("3").gameObject;
			m_rotationDot3.transform.SetParent (m_parent.transform);
			m_rotationLine.transform.SetParent (m_rotationDot3.transform);
			m_rotationDot3.transform.position = new Vector3(0, -3.5f); 
			m_rotationDot3.transform.eulerAngles = new Vector3 (0f, 0f, 240);
		} else {
			m_rotationLine = Instantiate (m_rotationLine3Prefab);
			m_rotationLine.name = "4";
			m_rotationLine.transform.localScale = new Vector3 (m_scale, m_scale, 1f);
			m_rotationDot1 = m_rotationLine.transform.Find ("1").gameObject;
			m_rotationDot2 = m_rotationLine.transform.Find ("2").gameObject;
			m_rotationDot3 = m_rotationLine.transform.Find ("3").gameObject;
			m_rotationDot4 = m_rotationLine.transform.Find ("4").gameObject;
			m_rotationDot4.transform.SetParent (m_parent.transform);
			m_rotationLine.transform.SetParent (m_rotationDot4.transform);
			m_rotationDot4.transform.position = new Vector3(0, -4f); 
			m_rotationDot4.transform.eulerAngles = new Vector3 (0f, 0f, 225);
		}
	}
}
