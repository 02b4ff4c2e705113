/*
 * Runs a line-geometry quiz section of seven tests. Each test draws three or four straight lines
 * clipped to a white board, puts a clickable plane at the start of each line, and judges which
 * pair of lines the player picks. Start loads the prefabs, sets fonts and precomputes random line
 * parameters for every test into randomNum. BuildSectionUI then turns the current test's
 * parameters into the slope k and intercept z of y = kx + z, and every later step reuses these.
 * Clicks go through MouseActions to MouseDown, which counts picks and runs StartPlaneMove; after
 * the second pick, or after an option button on levels 2 and 3, StartAnimation checks the pair,
 * plays feedback and calls Finish, while m_duringAnimation blocks input.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Behaviour branches on m_currentLevel. On levels 0 and 1 the player picks by clicking planes, on
/// levels 2 and 3 by clicking labelled option buttons, and on level 4 by clicking planes against a
/// prompt chosen from typeNum.
/// </summary>
public class ELASDoTheLinesIntersectManager : SectionManager {
	/// <summary>
	/// fullLineGo1 to fullLineGo4 are dashed lines built from FullLinePrefab, and planeGo1 to
	/// planeGo4 are the clickable markers named "1" to "4". colorLineGo is the most recent coloured
	/// line drawn behind a moving plane. parentGo holds most of these, so NewTest can destroy a
	/// whole test at once.
	/// </summary>
	GameObject fullLineGo1,
	fullLineGo2,
	fullLineGo3,
	fullLineGo4,
	whiteBgGo,
	planeGo1,
	planeGo2,
	planeGo3,
	planeGo4,
	colorLineGo,
	chineseGo,
	barBgGo,
	parentGo,
	rightOptionsGo;
	float k1,k2,k3,k4,z1,z2,z3,z4,x_min,x_max,y_min,y_max;
	List<float[]> randomNum = new List<float[]>();
	/// <summary>
	/// clickNum counts the planes picked in the current test and is reset by BuildSectionUI.
	/// m_maxTest is both the number of tests generated and the denominator of the progress
	/// fraction.
	/// </summary>
	int clickNum,m_maxTest = 7;
	/// <summary>
	/// Names ("1" to "4") of the first and second picked planes, so StartAnimation can tell which
	/// pair of lines was chosen.
	/// </summary>
	string clickName1,clickName2;
	/// <summary>
	/// Only level 4 fills this. Each entry is a question type from 1 to 4 that selects the prompt,
	/// whether a fourth line exists, and which pair counts as correct.
	/// </summary>
	int[] typeNum;
	
	// UI variables
	int m_currentTest;
	/// <summary>
	/// m_duringAnimation is raised by the coroutines and makes MouseActions and RedoCurrentTest
	/// ignore input. StartPlaneMove clears it on levels 0, 1 and 4; otherwise only a rebuild in
	/// BuildSectionUI clears it.
	/// </summary>
	bool m_currentTestIsCorrect,m_duringAnimation;
	int m_currentLevel;
	private bool m_isDown;
	/// <summary>
	/// The object pressed on a tablet; a release counts as a click only when it lands on this same
	/// object.
	/// </summary>
	private GameObject m_obj;
	
	// Prefabs
	GameObject WhiteBgPrefab,FullLinePrefab,PlanePrefab,ChinesePrefab,BarBgPrefab,RightOptionsPrefab;
	
	// iOS variables
	GameObject m_iOSConfirmButton;
	GameObject m_confirmedResult;
	
	// -------------------------------------------------------------------------//
	// MonoBehavior methods
	// -------------------------------------------------------------------------//
	
	// Use this for initialization.
	void Start () {
		BuildCommonUI();
		// Order matters here: the prefabs must be loaded before InitAllfont edits them, and
		// randomNum must be filled before BuildSectionUI reads randomNum[m_currentTest].
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		
		// UI variables
		m_currentTest = 0;
		
		BuildSectionUI();
	}
	
	// Update is called once per frame.
	void Update () {}
	
	// -------------------------------------------------------------------------//
	// Game functions
	// -------------------------------------------------------------------------//
	
	protected override void LoadAssetBundle() {
		// Load Asset
		WhiteBgPrefab = p_assetBundle.LoadAsset<GameObject>("section3_WhiteBg");
		FullLinePrefab = p_assetBundle.LoadAsset<GameObject>("section3_FullLine");
		PlanePrefab = p_assetBundle.LoadAsset<GameObject>("section3_Plane");
		ChinesePrefab = p_assetBundle.LoadAsset<GameObject>("section3_ChineseText");
		BarBgPrefab = p_assetBundle.LoadAsset<GameObject>("section3_BarBg");
		RightOptionsPrefab = p_assetBundle.LoadAsset<GameObject>("section3_RightOptions");
		
	}
	
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;

		// Sized for every level, but only the level 4 branch writes to it.
		typeNum = new int[m_maxTest];

		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel == 0) {
				// Level 0 arrays hold five values, levels 1 and 2 hold six, and levels 3 and 4
				// hold eight.
				float[] ran = new float[5];
				if (i < 2) {
					ran[0] = UnityEngine.Random.Range(1f, 3f);
					ran[1] = UnityEngine.Random.Range(-50f, -18f);
					ran[2] = UnityEngine.Random.Range(-3f, -1f);
					ran[3] = UnityEngine.Random.Range(18f, 50f);
					ran[4] = UnityEngine.Random.Range(80f, 100f);
				} else {
					int sign = UnityEngine.Random.Range(0, 2);
					if (sign == 0) {
						ran[0] = UnityEngine.Random.Range(0.7f, 3f);
						ran[1] = UnityEngine.Random.Range(-45f, 0f);
						ran[2] = UnityEngine.Random.Range(-2.5f, -0.7f);
						ran[3] = ran[1];
						ran[4] = UnityEngine.Random.Range(30f, 60f);
					} else {
						ran[0] = UnityEngine.Random.Range(-3f, -0.7f);
						ran[1] = UnityEngine.Random.Range(0f, 45f);
						ran[2] = UnityEngine.Random.Range(0.7f, 2.5f);
						ran[3] = ran[1];
						ran[4] = UnityEngine.Random.Range(-60f, -30f);
					}
				}
				randomNum.Add(ran);
			} else if (m_currentLevel == 1 || m_currentLevel == 2) {
				// Index 5 is set only from the third test on.
				float[] ran = new float[6];
				// First two tests of levels 1 and 2 use the same parallel-pair layout as the later
				// level 0 tests.
				if (i < 2) {
					int sign = UnityEngine.Random.Range(0, 2);
					if (sign == 0) {
						ran[0] = UnityEngine.Random.Range(0.7f, 3f);
						ran[1] = UnityEngine.Random.Range(-45f, 0f);
						ran[2] = UnityEngine.Random.Range(-2.5f, -0.7f);
						ran[3] = ran[1];
						ran[4] = UnityEngine.Random.Range(30f, 60f);
					} else {
						ran[0] = UnityEngine.Random.Range(-3f, -0.7f);
						ran[1] = UnityEngine.Random.Range(0f, 45f);
						ran[2] = UnityEngine.Random.Range(0.7f, 2.5f);
						ran[3] = ran[1];
						ran[4] = UnityEngine.Random.Range(-60f, -30f);
					}
				} else {
					int sign = UnityEngine.Random.Range(0, 2);
					if (sign == 0) {
						ran[0] = UnityEngine.Random.Range(0.7f, 3f);
						ran[1] = UnityEngine.Random.Range(-60f, -20f);
						ran[2] = UnityEngine.Random.Range(-2.5f, -0.7f);
						ran[3] = ran[1];
						ran[4] = ran[1] - UnityEngine.Random.Range(10f, 20f);
						ran[5] = UnityEngine.Random.Range(-4f, 0f);
					} else {
						ran[0] = UnityEngine.Random.Range(-3f, -0.7f);
						ran[1] = UnityEngine.Random.Range(20f, 60f);
						ran[2] = UnityEngine.Random.Range(0.7f, 2.5f);
						ran[3] = ran[1];
						ran[4] = ran[1] + UnityEngine.Random.Range(10f, 20f);
						ran[5] = UnityEngine.Random.Range(-4f, 0f);
					}
				}
				randomNum.Add(ran);
			} else if (m_currentLevel == 3) {
				float[] ran = new float[8];
				if (i < 2) {
					int sign = UnityEngine.Random.Range(0, 2);
					if (sign == 0) {
						ran[0] = UnityEngine.Random.Range(0.7f, 3f);
						ran[1] = UnityEngine.Random.Range(-45f, 0f);
						ran[2] = UnityEngine.Random.Range(-2.5f, -0.7f);
						ran[3] = ran[1];
						ran[4] = UnityEngine.Random.Range(30f, 60f);
						ran[6] = UnityEngine.Random.Range(-80f, ran[1] - 5);
					} else {
						ran[0] = UnityEngine.Random.Range(-3f, -0.7f);
						ran[1] = UnityEngine.Random.Range(0f, 45f);
						ran[2] = UnityEngine.Random.Range(0.7f, 2.5f);
						ran[3] = ran[1];
						ran[4] = UnityEngine.Random.Range(-60f, -30f);
						ran[6] = UnityEngine.Random.Range(ran[1] + 5f, 80f);
					}
				} else {
					int sign = UnityEngine.Random.Range(0, 2);
					if (sign == 0) {
						ran[0] = UnityEngine.Random.Range(0.7f, 3f);
						ran[1] = UnityEngine.Random.Range(-60f, -20f);
						ran[2] = UnityEngine.Random.Range(-2.5f, -0.7f);
						ran[3] = ran[1];
						ran[4] = ran[1] - UnityEngine.Random.Range(10f, 20f);
						ran[5] = UnityEngine.Random.Range(-4f, 0f);
						ran[6] = UnityEngine.Random.Range(-85f, ran[4] - 6f);
					} else {
						ran[0] = UnityEngine.Random.Range(-3f, -0.7f);
						ran[1] = UnityEngine.Random.Range(20f, 60f);
						ran[2] = UnityEngine.Random.Range(0.7f, 2.5f);
						ran[3] = ran[1];
						ran[4] = ran[1] + UnityEngine.Random.Range(10f, 20f);
						ran[5] = UnityEngine.Random.Range(-4f, 0f);
						ran[6] = UnityEngine.Random.Range(ran[4] + 6f, 85f);
					}
				}
				randomNum.Add(ran);
			} else {
				float[] ran = new float[8];
				// Level 4 draws a question type from 1 to 4, because the integer Range excludes
				// its upper bound. The type is kept in typeNum for BuildSectionUI and
				// StartAnimation.
				int num = UnityEngine.Random.Range(1, 5);
				typeNum[i] = num;
				int sign = UnityEngine.Random.Range(0, 2);
				if (num == 1) {
					if (sign == 0) {
						ran[0] = UnityEngine.Random.Range(0.7f, 3f);
						ran[1] = UnityEngine.Random.Range(-45f, -10f);
						ran[2] = UnityEngine.Random.Range(-2.5f, -0.7f);
						sign = UnityEngine.Random.Range(0, 2);
						if (sign == 0) {
							ran[3] = UnityEngine.Random.Range(-80f, ran[1] - 10f);
						} else {
							ran[3] = UnityEngine.Random.Range(ran[1] + 9f, 0f);
						}
						ran[4] = 90f + ran[1];
					} else {
						ran[0] = UnityEngine.Random.Range(-3f, -0.7f);
						ran[1] = UnityEngine.Random.Range(10f, 45f);
						ran[2] = UnityEngine.Random.Range(0.7f, 2.5f);
						if (sign == 0) {
							ran[3] = UnityEngine.Random.Range(ran[1] + 10f, 80f);
						} else {
							ran[3] = UnityEngine.Random.Range(0f, ran[1] - 9f);
						}
						ran[4] = -90f + ran[1];
					}
				} else if (num == 2) {
					if (sign == 0) {
						ran[0] = UnityEngine.Random.Range(0.7f, 3f);
						ran[1] = UnityEngine.Random.Range(-60f, -20f);
						ran[2] = UnityEngine.Random.Range(-2.5f, -0.7f);
						ran[3] = ran[1];
						ran[4] = ran[1] - UnityEngine.Random.Range(10f, 20f);
						ran[5] = UnityEngine.Random.Range(-4f, 0f);
					} else {
						ran[0] = UnityEngine.Random.Range(-3f, -0.7f);
						ran[1] = UnityEngine.Random.Range(20f, 60f);
						ran[2] = UnityEngine.Random.Range(0.7f, 2.5f);
						ran[3] = ran[1];
						ran[4] = ran[1] + UnityEngine.Random.Range(10f, 20f);
						ran[5] = UnityEngine.Random.Range(-4f, 0f);
					}
				} else if (num == 3 || num == 4) {
					if (sign == 0) {
						ran[0] = UnityEngine.Random.Range(0.7f, 3f);
						ran[1] = UnityEngine.Random.Range(-60f, -20f);
						ran[2] = UnityEngine.Random.Range(-2.5f, -0.7f);
						ran[3] = ran[1];
						ran[4] = ran[1] - UnityEngine.Random.Range(10f, 20f);
						ran[5] = UnityEngine.Random.Range(-4f, 0f);
						ran[6] = ran[4];
					} else {
						ran[0] = UnityEngine.Random.Range(-3f, -0.7f);
						ran[1] = UnityEngine.Random.Range(20f, 60f);
						ran[2] = UnityEngine.Random.Range(0.7f, 2.5f);
						ran[3] = ran[1];
						ran[4] = ran[1] + UnityEngine.Random.Range(10f, 20f);
						ran[5] = UnityEngine.Random.Range(-4f, 0f);
						ran[6] = ran[4];
					}
				}
				randomNum.Add(ran);
			}
		}
	}
	
	private void InitAllfont() {
		// Writes the default Chinese font and its material onto the loaded prefabs: the prompt
		// text, each option's "Chinese" child, and the labels on plane children "1" to "4". Every
		// instance made later already carries them, which is why this must run after
		// LoadAssetBundle.
		ChinesePrefab.transform.GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		ChinesePrefab.transform.GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		foreach(Transform child in RightOptionsPrefab.transform) {
			child.Find ("Chinese").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
			child.Find ("Chinese").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		}
		for (int i = 1; i < 5; i++) {
			PlanePrefab.transform.Find(i.ToString() + "/Chinese").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
			PlanePrefab.transform.Find(i.ToString() + "/Chinese").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		}
		
	}
	
	void InitiOSConfirmButton (Vector3 pos, Vector3 scale) {
	}
	
	protected override void BuildSectionUI() {
		// Reset on each build, so the next two picks are counted from zero.
		clickNum = 0;
		// The right beacon is put at x = 10 on each build; Finish moves it to -7.5 after a correct
		// answer.
		p_beaconRight.transform.localPosition = new Vector3 (10f, 0f, 0f);
		// UI
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("section3_BG");
		p_player.transform.localPosition = new Vector3 (-9f, -0.12f, 0f);
		p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 5;
		m_duringAnimation = false;
		// A new container on each build; NewTest destroys it together with all parented lines,
		// planes, coloured lines and markers.
		parentGo = new GameObject ("Parent");
		parentGo.transform.position = new Vector3 (0f, 0f, 0f);
		barBgGo = Instantiate (BarBgPrefab);
		chineseGo = Instantiate (ChinesePrefab);
		whiteBgGo = Instantiate (WhiteBgPrefab);
		// Board edges taken from the renderer bounds; every line below is clipped to this
		// rectangle.
		x_min = whiteBgGo.transform.position.x - whiteBgGo.transform.GetComponent<Renderer>().bounds.size.x / 2f;
		x_max = whiteBgGo.transform.position.x + whiteBgGo.transform.GetComponent<Renderer>().bounds.size.x / 2f;
		y_min = whiteBgGo.transform.position.y - whiteBgGo.transform.GetComponent<Renderer>().bounds.size.y / 2f;
		y_max = whiteBgGo.transform.position.y + whiteBgGo.transform.GetComponent<Renderer>().bounds.size.y / 2f;
		fullLineGo1 = Instantiate (FullLinePrefab);
		fullLineGo1.transform.position = new Vector3 (x_min, randomNum[m_currentTest][0], 0f);
		float rotate_z = randomNum [m_currentTest] [1];
		fullLineGo1.transform.eulerAngles = new Vector3 (0f, 0f, rotate_z);
		// Slope comes from the angle in degrees, and the intercept from the start point as z = y -
		// kx. Example: a start of (-6, 2) at -30 degrees gives k ≈ -0.577 and z ≈ 2 - 3.46 =
		// -1.46.
		k1 = Mathf.Tan (rotate_z * Mathf.PI / 180f);
		z1 = fullLineGo1.transform.position.y - fullLineGo1.transform.position.x * k1;
		Vector3 point;
		// The end point is where the line leaves the board through the top edge, else the bottom
		// edge, else the right edge. With the example above on a board spanning x -6..6 and y
		// -4..4, the top gives x ≈ -9.46, which is outside, and the bottom gives x ≈ 4.40, so the
		// end is (4.40, -4).
		float x = (y_max - z1) / k1;
		if (x >= x_min && x <= x_max) {
			point = new Vector3(x, y_max, 0f);
		} else {
			x = (y_min - z1) / k1;
			if (x >= x_min && x <= x_max) {
				point = new Vector3(x, y_min, 0f);
			} else {
				point = new Vector3(x_max, x_max * k1 + z1);
			}
		}
		// The prefab holds 26 dash children named "0" to "25". Each dash closer to the start than
		// the end point is switched on, and the loop stops at the first dash that is not, which
		// trims the dashed line to the board.
		for (int i=0; i<26; i++) {
			if (Vector3.Distance(fullLineGo1.transform.position, point) > Vector3.Distance (fullLineGo1.transform.position, fullLineGo1.transform.Find (i.ToString ()).position)) {
				fullLineGo1.transform.Find (i.ToString()).gameObject.SetActive (true);
			} else {
				break;
			}
		}
		fullLineGo2 = Instantiate (FullLinePrefab);
		fullLineGo2.transform.position = new Vector3 (x_min, randomNum[m_currentTest][2], 0f);
		float rotate_z2 = randomNum [m_currentTest] [3];
		fullLineGo2.transform.eulerAngles = new Vector3 (0f, 0f, rotate_z2);
		k2 = Mathf.Tan (rotate_z2 * Mathf.PI / 180f);
		z2 = fullLineGo2.transform.position.y - fullLineGo2.transform.position.x * k2;
		float x1 = (y_max - z2) / k2;
		if (x1 >= x_min && x1 <= x_max) {
			point = new Vector3(x1, y_max, 0f);
		} else {
			x1 = (y_min - z2) / k2;
			if (x1 >= x_min && x1 <= x_max) {
				point = new Vector3(x1, y_min, 0f);
			} else {
				point = new Vector3(x_max, x_max * k2 + z2);
			}
		}
		for (int i=0; i<26; i++) {
			if (Vector3.Distance(fullLineGo2.transform.position, point) > Vector3.Distance (fullLineGo2.transform.position, fullLineGo2.transform.Find (i.ToString ()).position)) {
				fullLineGo2.transform.Find (i.ToString()).gameObject.SetActive (true);
			} else {
				break;
			}
		}
		//Full Line 3
		point = new Vector3 ((z2 - z1) / (k1 - k2), 0f, 0f);
		point = new Vector3 (point.x, point.x * k1 + z1, 0f);
		fullLineGo3 = Instantiate (FullLinePrefab);
		float rotate_z3 = randomNum [m_currentTest] [4];
		fullLineGo3.transform.eulerAngles = new Vector3 (0f, 0f, rotate_z3);
		k3 = Mathf.Tan (rotate_z3 * Mathf.PI / 180f);
		if (m_currentLevel == 0) {
			if (m_currentTest < 2) {
				z3 = point.y - k3 * (point.x - 0.5f);
				if ((y_min - z3) / k3 >= x_min && (y_min - z3) / k3 <= x_max) {
					fullLineGo3.transform.position = new Vector3 ((y_min - z3) / k3, y_min, 0f);
					if (k3 * x_min + z3 >= y_min && k3 * x_min + z3 <= y_max) {
						point = new Vector3 (x_min, k3 * x_min + z3, 0f);
					} else {
						point = new Vector3 ((y_max - z3) / k3, y_max, 0f);
					}
				} else {
					fullLineGo3.transform.position = new Vector3 (x_min, k3 * x_min + z3);
					point = new Vector3 ((y_max - z3) / k3, y_max, 0f);
				}
			} else {
				if (k3 >= 0f) {
					point = new Vector3 (0f, y_min);
					if ((y_min - z2) / k2 >= x_min && (y_min - z2) / k2 <= x_max) {
						point = new Vector3 (((y_min - z2) / k2 + x_min) / 2f, y_min);
					} else {
						point = new Vector3 (x_min + 0.5f, point.y);
					}
				} else {
					point = new Vector3 (0f, y_max);
					if ((y_max - z2) / k2 >= x_min && (y_max - z2) / k2 <= x_max) {
						point = new Vector3 (((y_max - z2) / k2 + x_min) / 2f, y_max);
					} else {
						point = new Vector3 (x_min + 0.5f, point.y);
					}
				}
				fullLineGo3.transform.position = point;
				if (fullLineGo3.transform.position.y > 0)
					chineseGo.transform.position = new Vector3 (0f, -3.98f, 0f);
				z3 = point.y - k3 * point.x;
				if (k3 >= 0f) {
					if ((y_max - z3) / k3 >= x_min && (y_max - z3) / k3 <= x_max) {
						point = new Vector3 ((y_max - z3) / k3, y_max, 0f);
					} else {
						point = new Vector3 (x_max, k3 * x_max + z3, 0f);
					}
				} else {
					if ((y_min - z3) / k3 >= x_min && (y_min - z3) / k3 <= x_max) {
						point = new Vector3 ((y_min - z3) / k3, y_min, 0f);
					} else {
						point = new Vector3 (x_max, k3 * x_max + z3, 0f);
					}
				}
			}
			for (int i=0; i<26; i++) {
				if (Vector3.Distance(fullLineGo3.transform.position, point) > Vector3.Distance (fullLineGo3.transform.position, fullLineGo3.transform.Find (i.ToString ()).position)) {
					fullLineGo3.transform.Find (i.ToString()).gameObject.SetActive (true);
				} else {
					break;
				}
			}
			
		} else if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4) {
			// First two tests of levels 1 to 4 use the same start and end rules as the later level
			// 0 tests.
			if (m_currentTest < 2) {
				if (k3 >= 0f) {
					point = new Vector3 (0f, y_min);
					if ((y_min - z2) / k2 >= x_min && (y_min - z2) / k2 <= x_max) {
						point = new Vector3 (((y_min - z2) / k2 + x_min) / 2f, y_min);
					} else {
						point = new Vector3 (x_min + 0.5f, point.y);
					}
				} else {
					point = new Vector3 (0f, y_max);
					if ((y_max - z2) / k2 >= x_min && (y_max - z2) / k2 <= x_max) {
						point = new Vector3 (((y_max - z2) / k2 + x_min) / 2f, y_max);
					} else {
						point = new Vector3 (x_min + 0.5f, point.y);
					}
				}
				fullLineGo3.transform.position = point;
				if (fullLineGo3.transform.position.y > 0)
					chineseGo.transform.position = new Vector3 (0f, -3.98f, 0f);
				z3 = point.y - k3 * point.x;
				if (k3 >= 0f) {
					if ((y_max - z3) / k3 >= x_min && (y_max - z3) / k3 <= x_max) {
						point = new Vector3 ((y_max - z3) / k3, y_max, 0f);
					} else {
						point = new Vector3 (x_max, k3 * x_max + z3, 0f);
					}
				} else {
					if ((y_min - z3) / k3 >= x_min && (y_min - z3) / k3 <= x_max) {
						point = new Vector3 ((y_min - z3) / k3, y_min, 0f);
					} else {
						point = new Vector3 (x_max, k3 * x_max + z3, 0f);
					}
				}
			} else {
				if (k3 >= 0f) {
					point = new Vector3 (randomNum [m_currentTest] [5], y_min);
				} else {
					point = new Vector3 (randomNum [m_currentTest] [5], y_max);
				}
				fullLineGo3.transform.position = point;
				if (fullLineGo3.transform.position.y > 0)
					chineseGo.transform.position = new Vector3 (0f, -3.98f, 0f);
				z3 = point.y - k3 * point.x;
				if (k3 >= 0f) {
					if ((y_max - z3) / k3 >= x_min && (y_max - z3) / k3 <= x_max) {
						point = new Vector3 ((y_max - z3) / k3, y_max, 0f);
					} else {
						point = new Vector3 (x_max, k3 * x_max + z3, 0f);
					}
				} else {
					if ((y_min - z3) / k3 >= x_min && (y_min - z3) / k3 <= x_max) {
						point = new Vector3 ((y_min - z3) / k3, y_min, 0f);
					} else {
						point = new Vector3 (x_max, k3 * x_max + z3, 0f);
					}
				}
			}
			for (int i=0; i<26; i++) {
				if (Vector3.Distance(fullLineGo3.transform.position, point) > Vector3.Distance (fullLineGo3.transform.position, fullLineGo3.transform.Find (i.ToString ()).position)) {
					fullLineGo3.transform.Find (i.ToString()).gameObject.SetActive (true);
				} else {
					break;
				}
			}
		}
		//Plane1
		planeGo1 = Instantiate (PlanePrefab.transform.Find("1").gameObject);
		// Planes sit half a plane width left of their line's start, turned 180 degrees. The names
		// set here are what MouseDown, StartPlaneMove and StartAnimation compare against.
		planeGo1.transform.position = new Vector3 (fullLineGo1.transform.position.x - planeGo1.transform.GetComponent<Renderer>().bounds.size.x / 2f, fullLineGo1.transform.position.y, 0f);
		planeGo1.transform.eulerAngles = new Vector3 (0f, 0f, 180f);
		planeGo1.name = "1";
		//Plane2
		planeGo2 = Instantiate (PlanePrefab.transform.Find("2").gameObject);
		planeGo2.transform.position = new Vector3 (fullLineGo2.transform.position.x - planeGo2.transform.GetComponent<Renderer>().bounds.size.x / 2f, fullLineGo2.transform.position.y, 0f);
		planeGo2.transform.eulerAngles = new Vector3 (0f, 0f, 180f);
		planeGo2.name = "2";
		//Plane3
		planeGo3 = Instantiate (PlanePrefab.transform.Find("3").gameObject);
		if (fullLineGo3.transform.position.x == x_min) {
			planeGo3.transform.position = new Vector3 (fullLineGo3.transform.position.x - planeGo3.transform.GetComponent<Renderer>().bounds.size.x / 2f, fullLineGo3.transform.position.y, 0f);
			planeGo3.transform.eulerAngles = new Vector3 (0f, 0f, 180f);
		}else if ((int)fullLineGo3.transform.position.y == (int)y_max) {
			planeGo3.transform.position = new Vector3 (fullLineGo3.transform.position.x, fullLineGo3.transform.position.y + planeGo3.transform.GetComponent<Renderer>().bounds.size.x / 2f, 0f);
			planeGo3.transform.eulerAngles = new Vector3 (0f, 0f, 90f);
		}else {
			planeGo3.transform.position = new Vector3 (fullLineGo3.transform.position.x, fullLineGo3.transform.position.y - planeGo3.transform.GetComponent<Renderer>().bounds.size.x / 2f, 0f);
			planeGo3.transform.eulerAngles = new Vector3 (0f, 0f, -90f);
		}
		planeGo3.name = "3";
		if (m_currentLevel == 3) {
			fullLineGo4 = Instantiate (FullLinePrefab);
			float rotate_z4 = randomNum [m_currentTest] [6];
			fullLineGo4.transform.eulerAngles = new Vector3 (0f, 0f, rotate_z4);
			k4 = Mathf.Tan (rotate_z4 * Mathf.PI / 180f);
			if (k3 > 0) {
				if (m_currentTest < 2) {
					point = new Vector3 ((point.x + fullLineGo3.transform.position.x) / 2f, y_max, 0f);
				} else {
					point = new Vector3 ((fullLineGo3.transform.position.x + x_max) / 2f, y_min, 0f);
				}
			} else {
				if (m_currentTest < 2) {
					point = new Vector3 ((point.x + fullLineGo3.transform.position.x) / 2f, y_min, 0f);
				} else {
					point = new Vector3 ((fullLineGo3.transform.position.x + x_max) / 2f, y_max, 0f);
				}
			}
			z4 = point.y - k4 * point.x;
			fullLineGo4.transform.position = point;
			if (k4 >= 0f) {
				if ((y_max - z4) / k4 >= x_min && (y_max - z4) / k4 <= x_max) {
					point = new Vector3 ((y_max - z4) / k4, y_max, 0f);
				} else {
					point = new Vector3 (x_max, k4 * x_max + z4, 0f);
				}
			} else {
				if ((y_min - z4) / k4 >= x_min && (y_min - z4) / k4 <= x_max) {
					point = new Vector3 ((y_min - z4) / k4, y_min, 0f);
				} else {
					point = new Vector3 (x_max, k4 * x_max + z4, 0f);
				}
			}
			for (int i=0; i<26; i++) {
				if (Vector3.Distance(fullLineGo4.transform.position, point) > Vector3.Distance (fullLineGo4.transform.position, fullLineGo4.transform.Find (i.ToString ()).position)) {
					fullLineGo4.transform.Find (i.ToString()).gameObject.SetActive (true);
				} else {
					break;
				}
			}
			fullLineGo4.transform.parent = parentGo.transform;
			//Plane4
			planeGo4 = Instantiate (PlanePrefab.transform.Find("4").gameObject);
			if (k4 < 0f) {
				planeGo4.transform.position = new Vector3 (fullLineGo4.transform.position.x, fullLineGo4.transform.position.y + planeGo4.transform.GetComponent<Renderer>().bounds.size.x / 2f, 0f);
				planeGo4.transform.eulerAngles = new Vector3 (0f, 0f, 90f);
			}else {
				planeGo4.transform.position = new Vector3 (fullLineGo4.transform.position.x, fullLineGo4.transform.position.y - planeGo4.transform.GetComponent<Renderer>().bounds.size.x / 2f, 0f);
				planeGo4.transform.eulerAngles = new Vector3 (0f, 0f, -90f);
			}
			planeGo4.name = "4";
			planeGo4.transform.parent = parentGo.transform;
		}else if (m_currentLevel == 4) {
			if (typeNum[m_currentTest] == 3 || typeNum[m_currentTest] == 4) {
				fullLineGo4 = Instantiate (FullLinePrefab);
				float rotate_z4 = randomNum [m_currentTest] [6];
				fullLineGo4.transform.eulerAngles = new Vector3 (0f, 0f, rotate_z4);
				k4 = Mathf.Tan (rotate_z4 * Mathf.PI / 180f);
				if (k4 > 0) {
					point = new Vector3((fullLineGo3.transform.position.x + x_max)/2f,y_min,0f);
				} else {
					point = new Vector3((fullLineGo3.transform.position.x + x_max)/2f,y_max,0f);
				}
				z4 = point.y - k4 * point.x;
				fullLineGo4.transform.position = point;
				if (k4 >= 0f) {
					if ((y_max - z4) / k4 >= x_min && (y_max - z4) / k4 <= x_max) {
						point = new Vector3 ((y_max - z4) / k4, y_max, 0f);
					} else {
						point = new Vector3 (x_max, k4 * x_max + z4, 0f);
					}
				} else {
					if ((y_min - z4) / k4 >= x_min && (y_min - z4) / k4 <= x_max) {
						point = new Vector3 ((y_min - z4) / k4, y_min, 0f);
					} else {
						point = new Vector3 (x_max, k4 * x_max + z4, 0f);
					}
				}
				for (int i=0; i<26; i++) {
					if (Vector3.Distance(fullLineGo4.transform.position, point) > Vector3.Distance (fullLineGo4.transform.position, fullLineGo4.transform.Find (i.ToString ()).position)) {
						fullLineGo4.transform.Find (i.ToString()).gameObject.SetActive (true);
					} else {
						break;
					}
				}
				fullLineGo4.transform.parent = parentGo.transform;
				//Plane4
				planeGo4 = Instantiate (PlanePrefab.transform.Find("4").gameObject);
				if (k4 < 0f) {
					planeGo4.transform.position = new Vector3 (fullLineGo4.transform.position.x, fullLineGo4.transform.position.y + planeGo4.transform.GetComponent<Renderer>().bounds.size.x / 2f, 0f);
					planeGo4.transform.eulerAngles = new Vector3 (0f, 0f, 90f);
				}else {
					planeGo4.transform.position = new Vector3 (fullLineGo4.transform.position.x, fullLineGo4.transform.position.y - planeGo4.transform.GetComponent<Renderer>().bounds.size.x / 2f, 0f);
					planeGo4.transform.eulerAngles = new Vector3 (0f, 0f, -90f);
				}
				planeGo4.name = "4";
				planeGo4.transform.parent = parentGo.transform;
			}
		}
		
		//ChineseText
		if (m_currentLevel == 4) {
			// Level 4 sets the prompt by type: 1 asks for perpendicular lines, 2 for intersecting
			// lines, 3 for parallel lines and 4 for non-intersecting lines. Other levels keep the
			// prefab's text, apart from the level 3 override further down.
			if (typeNum[m_currentTest] == 1) {
				chineseGo.transform.GetComponent<TextMesh>().text = "找到两条正交的直线";
			} else if (typeNum[m_currentTest] == 2) {
				chineseGo.transform.GetComponent<TextMesh>().text = "找到两条相交的直线";
			} else if (typeNum[m_currentTest] == 3) {
				chineseGo.transform.GetComponent<TextMesh>().text = "找到两条平行的直线";
			} else {
				chineseGo.transform.GetComponent<TextMesh>().text = "找到两条不相交的直线";
			}
		} 
		//Set Parent
		fullLineGo1.transform.parent = parentGo.transform;
		fullLineGo2.transform.parent = parentGo.transform;
		fullLineGo3.transform.parent = parentGo.transform;
		whiteBgGo.transform.parent = parentGo.transform;
		planeGo1.transform.parent = parentGo.transform;
		planeGo2.transform.parent = parentGo.transform;
		planeGo3.transform.parent = parentGo.transform;
		if (m_currentLevel == 2) {
			// Levels 2 and 3 label the planes with a shuffled label set. Each slot i is swapped
			// with a random slot from i to the end (the integer Range excludes its maximum), so
			// every order is equally likely.
			string[] name = new string[3]{"甲","乙","丙"};
			for (int i = 0; i < 2; i++) {
				int j = UnityEngine.Random.Range (i, 3);
				string tempS = name[i];
				name[i] = name[j];
				name[j] = tempS;
			}
			planeGo1.transform.Find("Chinese").GetComponent<TextMesh>().text = name[0];
			planeGo2.transform.Find("Chinese").GetComponent<TextMesh>().text = name[1];
			planeGo3.transform.Find("Chinese").GetComponent<TextMesh>().text = name[2];
		} else if (m_currentLevel == 3) {
			string[] name = new string[4]{"甲","乙","丙","丁"};
			for (int i = 0; i < 3; i++) {
				int j = UnityEngine.Random.Range (i, 4);
				string tempS = name[i];
				name[i] = name[j];
				name[j] = tempS;
			}
			planeGo1.transform.Find("Chinese").GetComponent<TextMesh>().text = name[0];
			planeGo2.transform.Find("Chinese").GetComponent<TextMesh>().text = name[1];
			planeGo3.transform.Find("Chinese").GetComponent<TextMesh>().text = name[2];
			planeGo4.transform.Find("Chinese").GetComponent<TextMesh>().text = name[3];
		}
		chineseGo.transform.parent = parentGo.transform;
		if (m_currentLevel == 2) {
			// Level 2 picks pairs through option buttons. The last three buttons are hidden, and
			// the remaining three get every pair from a second, independent shuffle, joined by 和.
			// Plane colliders are turned off, so planes move only when StartAnimation clicks them.
			rightOptionsGo = Instantiate(RightOptionsPrefab);
			for (int i = 3; i < 6; i++) {
				rightOptionsGo.transform.Find (i.ToString ()).gameObject.SetActive (false);
			}
			string[] name = new string[3]{"甲","乙","丙"};
			for (int i = 0; i < 2; i++) {
				int j = UnityEngine.Random.Range (i, 3);
				string tempS = name[i];
				name[i] = name[j];
				name[j] = tempS;
			}
			rightOptionsGo.transform.Find ("0/Chinese").GetComponent<TextMesh>().text = name [0] + "和" + name [1];
			rightOptionsGo.transform.Find ("1/Chinese").GetComponent<TextMesh>().text = name [0] + "和" + name [2];
			rightOptionsGo.transform.Find ("2/Chinese").GetComponent<TextMesh>().text = name [1] + "和" + name [2];
			planeGo1.transform.GetComponent<BoxCollider2D>().enabled = false;
			planeGo2.transform.GetComponent<BoxCollider2D>().enabled = false;
			planeGo3.transform.GetComponent<BoxCollider2D>().enabled = false;
		} else if (m_currentLevel == 3) {
			// Level 3 uses all six buttons, which together list each of the six pairs of the four
			// labels exactly once.
			rightOptionsGo = Instantiate(RightOptionsPrefab);
			string[] name = new string[4]{"甲","乙","丙","丁"};
			for (int i = 0; i < 3; i++) {
				int j = UnityEngine.Random.Range (i, 4);
				string tempS = name[i];
				name[i] = name[j];
				name[j] = tempS;
			}
			rightOptionsGo.transform.Find ("0/Chinese").GetComponent<TextMesh>().text = name [0] + "和" + name [1];
			rightOptionsGo.transform.Find ("1/Chinese").GetComponent<TextMesh>().text = name [0] + "和" + name [2];
			rightOptionsGo.transform.Find ("2/Chinese").GetComponent<TextMesh>().text = name [1] + "和" + name [2];
			rightOptionsGo.transform.Find ("3/Chinese").GetComponent<TextMesh>().text = name [3] + "和" + name [0];
			rightOptionsGo.transform.Find ("4/Chinese").GetComponent<TextMesh>().text = name [2] + "和" + name [3];
			rightOptionsGo.transform.Find ("5/Chinese").GetComponent<TextMesh>().text = name [3] + "和" + name [1];
			planeGo1.transform.GetComponent<BoxCollider2D>().enabled = false;
			planeGo2.transform.GetComponent<BoxCollider2D>().enabled = false;
			planeGo3.transform.GetComponent<BoxCollider2D>().enabled = false;
			planeGo4.transform.GetComponent<BoxCollider2D>().enabled = false;
			if (m_currentTest < 2) {
				// In the first two level 3 tests, the prompt is replaced with vertical text near
				// the left side.
				chineseGo.transform.GetComponent<TextMesh> ().text = "找\n到\n两\n条\n相\n交\n的\n直\n线";
				chineseGo.transform.position = new Vector3(-7.2f,0f,0f);
			}
		}
		
		
		
	}
	
	/// <summary>
	/// Tablet input: a press only highlights and remembers the object. The click fires on release
	/// only if it is still that object, so an exit, which clears m_obj through MouseExit, cancels
	/// the click.
	/// </summary>
	void iOSMouseActions (GameObject sender, string eventString) {
		if (eventString == "down") {
			MouseEnter (sender);
		}
		if (eventString == "up") {
			if (m_obj == sender) {
				m_obj = null;
				MouseDown (sender);
			}
		}
		if (eventString == "exit") {
			if (m_obj == sender) {
				MouseExit (sender);
			}
		}
	}
	
	protected override void MouseActions(GameObject sender, string eventString) {
		// All input is dropped while an animation runs. After the base handling, a set p_blocked
		// also ends handling here.
		if (m_duringAnimation) {return;}
		base.MouseActions(sender, eventString);
		
		if (p_blocked) {return;}
		
		// RedoButton
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}

		// Children of the status bar get no further handling here. Other objects get highlight and
		// click handling, through iOSMouseActions on tablets.
		if (sender.transform.parent == p_statusBar.transform) {return;}
		
		// OtherButtons
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		} else {
			if (eventString == "enter") {
				MouseEnter(sender);
			} else if (eventString == "down") {
				MouseDown(sender);
			} else {
				MouseExit(sender);
			}
		}
	}

	void MouseDown(GameObject sender) {
		// Planes are children of parentGo, so clicking one records it as the first or second pick
		// and sends it along its line. Disabling its collider stops the same plane from being
		// picked twice. Any other object reaching this point, such as an option button, starts
		// StartAnimation instead.
		if (sender.transform.parent == parentGo.transform) {
			sender.transform.GetComponent<BoxCollider2D>().enabled = false;
			clickNum += 1;
			if (clickNum == 1) {
				clickName1 = sender.name;
			} else if (clickNum == 2) {
				clickName2 = sender.name;
			}
			StartCoroutine(StartPlaneMove(sender));
		} else {
			StartCoroutine(StartAnimation(sender));
		}
	}

	void MouseExit(GameObject sender) {
		// Hides the "Enter" hover child and forgets the pressed object.
		m_isDown = false;
		m_obj = null;
		sender.transform.Find ("Enter").gameObject.SetActive (false);
	}

	void MouseEnter(GameObject sender) {
		// Shows the "Enter" hover child and remembers the object for the tablet release check.
		m_isDown = true;
		m_obj = sender;
		sender.transform.Find ("Enter").gameObject.SetActive (true);
	}
	
	/// <summary>
	/// Animates one pick. The plane flies to its line's start in 0.5 s, turns along the line, and
	/// travels at 6 units per second to the edge of a fixed 16 by 12 box, while a coloured copy of
	/// its line grows behind it.
	/// </summary>
	IEnumerator StartPlaneMove(GameObject sender) {
		m_duringAnimation = true;
		MouseExit (sender);
//		Plane move
		float rotate_z = 0f;
		float k = 0f;
		float z = 0f;
		// The coloured line is taken from the prefab child named after the plane ("Line3" for
		// plane 3) but renamed by pick order as "Line1" or "Line2". StartAnimation relies on these
		// names to find the two picked lines.
		colorLineGo = Instantiate(PlanePrefab.transform.Find("Line"+sender.name).gameObject);
		colorLineGo.name = "Line" + clickNum.ToString();
		colorLineGo.transform.parent = parentGo.transform;
		if (sender.name == "1") {
			iTween.MoveTo(sender,iTween.Hash("position",fullLineGo1.transform.position,"time",0.5f));
			colorLineGo.transform.position = fullLineGo1.transform.position;
			colorLineGo.transform.rotation = fullLineGo1.transform.rotation;
			rotate_z = randomNum [m_currentTest] [1];
			k = k1;
			z = z1;
		} else if (sender.name == "2") {
			iTween.MoveTo(sender,iTween.Hash("position",fullLineGo2.transform.position,"time",0.5f));
			colorLineGo.transform.position = fullLineGo2.transform.position;
			colorLineGo.transform.rotation = fullLineGo2.transform.rotation;
			rotate_z = randomNum [m_currentTest] [3];
			k = k2;
			z = z2;
		} else if (sender.name == "3") {
			iTween.MoveTo(sender,iTween.Hash("position",fullLineGo3.transform.position,"time",0.5f));
			colorLineGo.transform.position = fullLineGo3.transform.position;
			colorLineGo.transform.rotation = fullLineGo3.transform.rotation;
			rotate_z = randomNum [m_currentTest] [4];
			k = k3;
			z = z3;
		} else {
			iTween.MoveTo(sender,iTween.Hash("position",fullLineGo4.transform.position,"time",0.5f));
			colorLineGo.transform.position = fullLineGo4.transform.position;
			colorLineGo.transform.rotation = fullLineGo4.transform.rotation;
			rotate_z = randomNum [m_currentTest] [6];
			k = k4;
			z = z4;
		}
		// Starts at zero width so the ScaleTo below can grow it out from the line's start.
		colorLineGo.transform.localScale = new Vector3 (0f, 1f, 0f);
		
		yield return new WaitForSeconds(0.5f);
		
		sender.transform.eulerAngles = new Vector3(0f,0f,rotate_z + 180f);
		Vector3 point = new Vector3 (0f, 0f, 0f);
		// The end point is chosen by the angle's quadrant. For 0 to 90 degrees it is on the side x
		// = 8 if the line is within y ±6 there, else on the top y = 6. The other quadrants use the
		// left side, the bottom, or both in the same way. Example: k = 1 and z = 0 at 45 degrees
		// gives y = 8 at x = 8, which is too high, so the end is (6, 6). If neither test holds,
		// point stays (0, 0).
		if (rotate_z >= 0f && rotate_z <= 90f) {
			if (k * 8f + z >= -6f && k * 8f + z <= 6f) {
				point = new Vector3(8f,k * 8f + z,0f);
			} else if ((6f - z)/k >= -8f && (6f - z)/k <=8f ) {
				point = new Vector3((6f - z)/k,6f,0f);
			}
		} else if (rotate_z > 90f && rotate_z <= 180f) {
			if (k * -8f + z >= -6f && k * -8f + z <= 6f) {
				point = new Vector3(-8f,k * -8f + z,0f);
			} else if ((6f - z)/k >= -8f && (6f - z)/k <=8f ) {
				point = new Vector3((6f - z)/k,6f,0f);
			}
		} else if (rotate_z < 0f && rotate_z >= -90f) {
			if (k * 8f + z >= -6f && k * 8f + z <= 6f) {
				point = new Vector3(8f,k * 8f + z,0f);
			} else if ((-6f - z)/k >= -8f && (-6f - z)/k <=8f ) {
				point = new Vector3((-6f - z)/k,-6f,0f);
			}
		} else {
			if (k * -8f + z >= -6f && k * -8f + z <= 6f) {
				point = new Vector3(-8f,k * -8f + z,0f);
			} else if ((-6f - z)/k >= -8f && (-6f - z)/k <=8f ) {
				point = new Vector3((-6f - z)/k,-6f,0f);
			}
		}
		// A duration of distance / 6 gives a constant speed: from (-6, -6) to (6, 6) the distance
		// is about 16.97, so the move takes about 2.83 s. The coloured line's target x scale is
		// that distance divided by the width of the Line1 sprite, so it grows over the same time
		// as the plane travels.
		float distance = Vector3.Distance(sender.transform.position,point);
		iTween.MoveTo(sender,iTween.Hash("position", point,"easeType", "Linear","time", distance / 6f));
		//Color line move
		iTween.ScaleTo(colorLineGo, iTween.Hash("x", distance / PlanePrefab.transform.Find("Line1/GameObject").GetComponent<Renderer>().bounds.size.x,"easeType", "Linear","time", distance / 6f));
		
		yield return new WaitForSeconds(distance / 6f);
		

		// When the run ends, the plane and its dashed line are hidden and the coloured line stays.
		sender.SetActive (false);
		if (sender.name == "1") {
			fullLineGo1.SetActive(false);
		} else if (sender.name == "2") {
			fullLineGo2.SetActive(false);
		} else if (sender.name == "3") {
			fullLineGo3.SetActive(false);
		} else {
			fullLineGo4.SetActive(false);
		}
		// Levels 2 and 3 keep input blocked here, because StartAnimation is still driving both
		// picks on those levels.
		if (m_currentLevel < 2 || m_currentLevel == 4) {
			m_duringAnimation = false;
		}
		if (clickNum == 2) {
			// After the second pick every plane is locked. On levels 0, 1 and 4 judging starts
			// here; on levels 2 and 3 StartAnimation is already running.
			planeGo1.transform.GetComponent<BoxCollider2D>().enabled = false;
			planeGo2.transform.GetComponent<BoxCollider2D>().enabled = false;
			planeGo3.transform.GetComponent<BoxCollider2D>().enabled = false;
			if (m_currentLevel == 4) {
				if (typeNum[m_currentTest] == 3 || typeNum[m_currentTest] == 4) {
					planeGo4.transform.GetComponent<BoxCollider2D>().enabled = false;
				}
			}
			if (m_currentLevel < 2 || m_currentLevel == 4) {
				StartCoroutine(StartAnimation (sender));
			}
		}
	}
	
	/// <summary>
	/// Judges the picked pair, plays feedback, then calls Finish. On levels 2 and 3 it first splits
	/// the chosen option's text at 和 and clicks the two planes carrying those labels through
	/// MouseDown, 2.5 s apart. It computes with the k and z values from BuildSectionUI and with
	/// clickName1 and clickName2.
	/// </summary>
	IEnumerator StartAnimation (GameObject sender) {
		m_duringAnimation = true;
		// Show animation
		if (m_currentLevel == 2) {
			MouseExit(sender);
			string[] name = sender.transform.Find("Chinese").GetComponent<TextMesh>().text.Split('和');
			if (planeGo1.transform.Find("Chinese").GetComponent<TextMesh>().text == name[0]) {
				MouseDown(planeGo1);
			} else if (planeGo2.transform.Find("Chinese").GetComponent<TextMesh>().text == name[0]) {
				MouseDown(planeGo2);
			} else {
				MouseDown(planeGo3);
			}
			yield return new WaitForSeconds(2.5f);
			if (planeGo1.transform.Find("Chinese").GetComponent<TextMesh>().text == name[1]) {
				MouseDown(planeGo1);
			} else if (planeGo2.transform.Find("Chinese").GetComponent<TextMesh>().text == name[1]) {
				MouseDown(planeGo2);
			} else {
				MouseDown(planeGo3);
			}
			yield return new WaitForSeconds(2.5f);
			
		} else if (m_currentLevel == 3) {
			MouseExit(sender);
			string[] name = sender.transform.Find("Chinese").GetComponent<TextMesh>().text.Split('和');
			if (planeGo1.transform.Find("Chinese").GetComponent<TextMesh>().text == name[0]) {
				MouseDown(planeGo1);
			} else if (planeGo2.transform.Find("Chinese").GetComponent<TextMesh>().text == name[0]) {
				MouseDown(planeGo2);
			} else if (planeGo3.transform.Find("Chinese").GetComponent<TextMesh>().text == name[0]) {
				MouseDown(planeGo3);
			} else {
				MouseDown(planeGo4);
			}
			yield return new WaitForSeconds(2.5f);
			if (planeGo1.transform.Find("Chinese").GetComponent<TextMesh>().text == name[1]) {
				MouseDown(planeGo1);
			} else if (planeGo2.transform.Find("Chinese").GetComponent<TextMesh>().text == name[1]) {
				MouseDown(planeGo2);
			} else if (planeGo3.transform.Find("Chinese").GetComponent<TextMesh>().text == name[1]) {
				MouseDown(planeGo3);
			} else {
				MouseDown(planeGo4);
			}
			yield return new WaitForSeconds(2.5f);
		}
		Vector3 point = new Vector3(0f,0f,0f);
		if (m_currentTest < 2 && m_currentLevel == 0) {
			// The first two level 0 tests accept any pair. The marked crossing is picked by which
			// line was not chosen, and computed as x = (z_a - z_b)/(k_b - k_a), y = k_a·x + z_a.
			// The marker is parented to barBgGo, so NewTest clears it with barBgGo, and it pulses
			// twice.
			m_currentTestIsCorrect = true;
			if (clickName1 != "1" && clickName2 != "1") {
				point = new Vector3 ((z2 - z3) / (k3 - k2), 0f, 0f);
				point = new Vector3 (point.x, k2 * point.x + z2, 0f);
			} else if (clickName1 != "2" && clickName2 != "2") {
				point = new Vector3 ((z1 - z3) / (k3 - k1), 0f, 0f);
				point = new Vector3 (point.x, k1 * point.x + z1, 0f);
			} else if (clickName1 != "3" && clickName2 != "3") {
				point = new Vector3 ((z1 - z2) / (k2 - k1), 0f, 0f);
				point = new Vector3 (point.x, k1 * point.x + z1, 0f);
			}
			
			GameObject go = Instantiate(PlanePrefab.transform.Find("Point").gameObject);
			go.transform.position = point;
			go.transform.parent = barBgGo.transform;
			
			yield return new WaitForSeconds(0.2f);
			iTween.ScaleTo(go,iTween.Hash("x",1.5f,"y",1.5f,"easeType", "Linear","time",0.2f));
			yield return new WaitForSeconds(0.2f);
			iTween.ScaleTo(go,iTween.Hash("x",1f,"y",1f,"easeType", "Linear","time",0.2f));
			yield return new WaitForSeconds(0.2f);
			iTween.ScaleTo(go,iTween.Hash("x",1.5f,"y",1.5f,"easeType", "Linear","time",0.2f));
			yield return new WaitForSeconds(0.2f);
			iTween.ScaleTo(go,iTween.Hash("x",1f,"y",1f,"easeType", "Linear","time",0.2f));
			yield return new WaitForSeconds(0.2f);
			
		} else if (m_currentLevel < 4 || m_currentLevel == 4 && typeNum[m_currentTest] == 2) {
			//根据点击顺序判断是否正确
			if (clickName1 == "1" && clickName2 == "2" || clickName1 == "2" && clickName2 == "1") {
				m_currentTestIsCorrect = false;
				//错误动画
				GameObject go1 = parentGo.transform.Find("Line1").gameObject;
				GameObject go2 = parentGo.transform.Find("Line2").gameObject;
				yield return new WaitForSeconds(0.5f);
				go1.transform.Find("GameObject").GetComponent<SpriteRenderer>().sprite = PlanePrefab.transform.Find("FalseLine/GameObject").GetComponent<SpriteRenderer>().sprite;
				go2.transform.Find("GameObject").GetComponent<SpriteRenderer>().sprite = PlanePrefab.transform.Find("FalseLine/GameObject").GetComponent<SpriteRenderer>().sprite;
				yield return new WaitForSeconds(0.2f);
				iTween.ColorTo(go1, iTween.Hash("a",0,"easeType","Linear","time",0.2f));
				iTween.ColorTo(go2, iTween.Hash("a",0,"easeType","Linear","time",0.2f));
				yield return new WaitForSeconds(0.2f);
				iTween.ColorTo(go1, iTween.Hash("a",1,"easeType","Linear","time",0.2f));
				iTween.ColorTo(go2, iTween.Hash("a",1,"easeType","Linear","time",0.2f));
				yield return new WaitForSeconds(0.2f);
				iTween.ColorTo(go1, iTween.Hash("a",0,"easeType","Linear","time",0.2f));
				iTween.ColorTo(go2, iTween.Hash("a",0,"easeType","Linear","time",0.2f));
				yield return new WaitForSeconds(0.2f);
				iTween.ColorTo(go1, iTween.Hash("a",1,"easeType","Linear","time",0.2f));
				iTween.ColorTo(go2, iTween.Hash("a",1,"easeType","Linear","time",0.2f));
				yield return new WaitForSeconds(0.2f);
			}else {
				m_currentTestIsCorrect = true;
				if (m_currentLevel < 3 || m_currentLevel == 4) {
					if (clickName1 != "1" && clickName2 != "1") {
						point = new Vector3 ((z2 - z3) / (k3 - k2), 0f, 0f);
						point = new Vector3 (point.x, k2 * point.x + z2, 0f);
					} else if (clickName1 != "2" && clickName2 != "2") {
						point = new Vector3 ((z1 - z3) / (k3 - k1), 0f, 0f);
						point = new Vector3 (point.x, k1 * point.x + z1, 0f);
					}
				} else if (m_currentLevel == 3) {
					// Level 3 can pair any two of four lines, so the slope and intercept are
					// looked up by each picked name and the two lines are intersected directly.
					float k_1 = 0f;
					float k_2 = 0f;
					float z_1 = 0f;
					float z_2 = 0f;
					if (clickName1 == "1") {
						k_1 = k1;
						z_1 = z1;
					} else if (clickName1 == "2") {
						k_1 = k2;
						z_1 = z2;
					} else if (clickName1 == "3") {
						k_1 = k3;
						z_1 = z3;
					} else if (clickName1 == "4") {
						k_1 = k4;
						z_1 = z4;
					}
					if (clickName2 == "1") {
						k_2 = k1;
						z_2 = z1;
					} else if (clickName2 == "2") {
						k_2 = k2;
						z_2 = z2;
					} else if (clickName2 == "3") {
						k_2 = k3;
						z_2 = z3;
					} else if (clickName2 == "4") {
						k_2 = k4;
						z_2 = z4;
					}
					point = new Vector3 ((z_1 - z_2) / (k_2 - k_1), 0f, 0f);
					point = new Vector3 (point.x, k_2 * point.x + z_2, 0f);
				}
				GameObject go = Instantiate(PlanePrefab.transform.Find("Point").gameObject);
				go.transform.parent = parentGo.transform;

				//假如越界
				go.transform.position = point;
				// If the crossing lies outside x ±5 or y ±4, both coloured lines are stretched to
				// x scale 30. parentGo, which starts at the origin, then slides by minus the point
				// over 1 s, which brings the crossing to the world origin.
				if (point.x < -5f || point.x > 5f || point.y < -4f || point.y > 4f) {
					iTween.ScaleTo(parentGo.transform.Find("Line1").gameObject, iTween.Hash("x",30,"time",0.1f));
					iTween.ScaleTo(parentGo.transform.Find("Line2").gameObject, iTween.Hash("x",30,"time",0.1f));
					iTween.MoveTo(parentGo, iTween.Hash("x",-point.x,"y",-point.y,"easeType","Linear","time",1f));
					yield return new WaitForSeconds(1f);
				}
				
				yield return new WaitForSeconds(0.2f);
				iTween.ScaleTo(go,iTween.Hash("x",1.3f,"y",1.3f,"easeType", "Linear","time",0.2f));
				yield return new WaitForSeconds(0.2f);
				iTween.ScaleTo(go,iTween.Hash("x",1f,"y",1f,"easeType", "Linear","time",0.2f));
				yield return new WaitForSeconds(0.2f);
				iTween.ScaleTo(go,iTween.Hash("x",1.3f,"y",1.3f,"easeType", "Linear","time",0.2f));
				yield return new WaitForSeconds(0.2f);
				iTween.ScaleTo(go,iTween.Hash("x",1f,"y",1f,"easeType", "Linear","time",0.2f));
				yield return new WaitForSeconds(0.2f);
			}
		}
		if (m_currentLevel == 4 && typeNum[m_currentTest] == 1) {
			if (clickName1 == "1" && clickName2 == "3" || clickName1 == "3" && clickName2 == "1") {
				m_currentTestIsCorrect = true;
				GameObject ZJ = Instantiate(PlanePrefab.transform.Find("ZJ").gameObject);
				point = new Vector3 ((z1 - z3) / (k3 - k1), 0f, 0f);
				point = new Vector3 (point.x, k1 * point.x + z1, 0f);
				ZJ.transform.position = Vector3.zero;
				iTween.MoveTo(ZJ,iTween.Hash("position",point,"easeType","Linear","time",0.5f));
				iTween.RotateTo(ZJ,iTween.Hash("z",randomNum[m_currentTest][1],"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				ZJ.transform.parent = parentGo.transform;
				GameObject text = Instantiate(ChinesePrefab);
				text.transform.GetComponent<TextMesh>().text = "正交";
				text.transform.position = new Vector3(point.x,point.y - 1.5f,0f);
				text.transform.parent = parentGo.transform;
				text.transform.GetComponent<SetSortingOrder>().sortingOrder = 10;
				yield return new WaitForSeconds(1f);
			} else {
				m_currentTestIsCorrect = false;
				//错误动画
				GameObject go1 = parentGo.transform.Find("Line1").gameObject;
				GameObject go2 = parentGo.transform.Find("Line2").gameObject;
				yield return new WaitForSeconds(0.5f);
				go1.transform.Find("GameObject").GetComponent<SpriteRenderer>().sprite = PlanePrefab.transform.Find("FalseLine/GameObject").GetComponent<SpriteRenderer>().sprite;
				go2.transform.Find("GameObject").GetComponent<SpriteRenderer>().sprite = PlanePrefab.transform.Find("FalseLine/GameObject").GetComponent<SpriteRenderer>().sprite;
				yield return new WaitForSeconds(0.2f);
				iTween.ColorTo(go1, iTween.Hash("a",0,"easeType","Linear","time",0.2f));
				iTween.ColorTo(go2, iTween.Hash("a",0,"easeType","Linear","time",0.2f));
				yield return new WaitForSeconds(0.2f);
				iTween.ColorTo(go1, iTween.Hash("a",1,"easeType","Linear","time",0.2f));
				iTween.ColorTo(go2, iTween.Hash("a",1,"easeType","Linear","time",0.2f));
				yield return new WaitForSeconds(0.2f);
				iTween.ColorTo(go1, iTween.Hash("a",0,"easeType","Linear","time",0.2f));
				iTween.ColorTo(go2, iTween.Hash("a",0,"easeType","Linear","time",0.2f));
				yield return new WaitForSeconds(0.2f);
				iTween.ColorTo(go1, iTween.Hash("a",1,"easeType","Linear","time",0.2f));
				iTween.ColorTo(go2, iTween.Hash("a",1,"easeType","Linear","time",0.2f));
				yield return new WaitForSeconds(0.2f);
			}
		} else if (m_currentLevel == 4) {
			if (typeNum[m_currentTest] == 3 || typeNum[m_currentTest] == 4) {
				// 判断是否正确
				if (clickName1 == "1" && clickName2 == "2" || clickName1 == "2" && clickName2 == "1") {
					m_currentTestIsCorrect = true;
					GameObject PX = Instantiate(PlanePrefab.transform.Find("PX").gameObject);
					PX.transform.parent = parentGo.transform;
					float length = PX.transform.Find("PX").GetComponent<Renderer>().bounds.size.x;
					float rotate_z1 = randomNum [m_currentTest] [1];
					if (rotate_z1 > 0f) {
						PX.transform.position = fullLineGo1.transform.position;
						PX.transform.eulerAngles = new Vector3(0f,0f,rotate_z1 + 90f);
						if (k1 * x_max + z1 >= y_min && k1 * x_max + z1 <= y_max) {
							point = new Vector3(x_max,k1 * x_max + z1,0f);
						} else {
							point = new Vector3((y_max - z1) / k1,y_max,0f);
						}
					} else {
						PX.transform.position = fullLineGo1.transform.position;
						PX.transform.eulerAngles = new Vector3(0f,0f,-90f + rotate_z1);
						if (k1 * x_max + z1 >= y_min && k1 * x_max + z1 <= y_max) {
							point = new Vector3(x_max,k1 * x_max + z1,0f);
						} else {
							point = new Vector3((y_min - z1) / k1,y_min,0f);
						}
					}
					PX.transform.Find("PX").localScale = new Vector3(Mathf.Abs(z1 - z2) / Mathf.Sqrt(k1 * k1 + 1) / length, PX.transform.localScale.y,0f);
					PX.transform.Find ("PX").localPosition = new Vector3 (0.845f * PX.transform.Find("PX").localScale.x, 0f, 0f);
					iTween.MoveTo(PX,iTween.Hash("x",point.x,"y",point.y,"easeType","Linear","time",1f));
					yield return new WaitForSeconds(1f);
					GameObject text = Instantiate(chineseGo);
					text.transform.parent = parentGo.transform;
					text.transform.GetComponent<TextMesh>().text = "平行";
					text.transform.GetComponent<SetSortingOrder>().sortingOrder = (10);
					// The label sits 1 unit left of the end point and 1 unit toward y = 0.
					if (point.y > 0f) {
						text.transform.position = new Vector3(point.x-1f,point.y-1f,0f);
					} else {
						text.transform.position = new Vector3(point.x-1f,point.y+1f,0f);
					}
					
					yield return new WaitForSeconds(1f);
					
					
				} else if (clickName1 == "3" && clickName2 == "4" || clickName1 == "4" && clickName2 == "3") {
					m_currentTestIsCorrect = true;
					GameObject PX = Instantiate(PlanePrefab.transform.Find("PX").gameObject);
					PX.transform.parent = parentGo.transform;
					
					float length = PX.transform.Find("PX").GetComponent<Renderer>().bounds.size.x;
					float rotate_z3 = randomNum [m_currentTest] [4];
					if (rotate_z3 > 0f) {
						PX.transform.position = fullLineGo3.transform.position;
						PX.transform.eulerAngles = new Vector3(0f,0f,rotate_z3 - 90f);
						if (k3 * x_max + z3 >= y_min && k3 * x_max + z3 <= y_max) {
							point = new Vector3(x_max,k3 * x_max + z3,0f);
						} else {
							point = new Vector3((y_max - z3) / k3,y_max,0f);
						}
					} else {
						PX.transform.position = fullLineGo3.transform.position;
						PX.transform.eulerAngles = new Vector3(0f,0f,90f + rotate_z3);
						if (k3 * x_max + z3 >= y_min && k3 * x_max + z3 <= y_max) {
							point = new Vector3(x_max,k3 * x_max + z3,0f);
						} else {
							point = new Vector3((y_min - z3) / k3,y_min,0f);
						}
					}
					PX.transform.Find("PX").localScale = new Vector3(Mathf.Abs(z3 - z4) / Mathf.Sqrt(k3 * k3 + 1) / length, PX.transform.localScale.y,0f);
					PX.transform.Find ("PX").localPosition = new Vector3 (0.845f * PX.transform.Find("PX").localScale.x, 0f, 0f);
					iTween.MoveTo(PX,iTween.Hash("x",point.x,"y",point.y,"easeType","Linear","time",1f));
					yield return new WaitForSeconds(1f);
					GameObject text = Instantiate(chineseGo);
					text.transform.parent = parentGo.transform;
					text.transform.GetComponent<TextMesh>().text = "平行";
					text.transform.GetComponent<SetSortingOrder>().sortingOrder = (10);
					if (point.y > 0f) {
						text.transform.position = new Vector3(point.x-1f,point.y-1f,0f);
					} else {
						text.transform.position = new Vector3(point.x-1f,point.y+1f,0f);
					}
					yield return new WaitForSeconds(1f);
				}else {
					m_currentTestIsCorrect = false;
					//错误动画
					GameObject go1 = parentGo.transform.Find("Line1").gameObject;
					GameObject go2 = parentGo.transform.Find("Line2").gameObject;
					yield return new WaitForSeconds(0.5f);
					go1.transform.Find("GameObject").GetComponent<SpriteRenderer>().sprite = PlanePrefab.transform.Find("FalseLine/GameObject").GetComponent<SpriteRenderer>().sprite;
					go2.transform.Find("GameObject").GetComponent<SpriteRenderer>().sprite = PlanePrefab.transform.Find("FalseLine/GameObject").GetComponent<SpriteRenderer>().sprite;
					yield return new WaitForSeconds(0.2f);
					iTween.ColorTo(go1, iTween.Hash("a",0,"easeType","Linear","time",0.2f));
					iTween.ColorTo(go2, iTween.Hash("a",0,"easeType","Linear","time",0.2f));
					yield return new WaitForSeconds(0.2f);
					iTween.ColorTo(go1, iTween.Hash("a",1,"easeType","Linear","time",0.2f));
					iTween.ColorTo(go2, iTween.Hash("a",1,"easeType","Linear","time",0.2f));
					yield return new WaitForSeconds(0.2f);
					iTween.ColorTo(go1, iTween.Hash("a",0,"easeType","Linear","time",0.2f));
					iTween.ColorTo(go2, iTween.Hash("a",0,"easeType","Linear","time",0.2f));
					yield return new WaitForSeconds(0.2f);
					iTween.ColorTo(go1, iTween.Hash("a",1,"easeType","Linear","time",0.2f));
					iTween.ColorTo(go2, iTween.Hash("a",1,"easeType","Linear","time",0.2f));
					yield return new WaitForSeconds(0.2f);
				}
			}
		}

		// Finish runs after the feedback for every outcome.
		Finish ();
		yield break;
	}

	void Finish() {
		// A correct test moves the right beacon, advances m_currentTest and reports progress as a
		// fraction of m_maxTest, for example 3/7 ≈ 0.43 after the third pass. A wrong test puts
		// the player back at the left beacon and leaves m_currentTest unchanged, so a rebuild
		// reads the same randomNum entry.
		if (m_currentTestIsCorrect) {
			p_beaconRight.transform.localPosition = new Vector3 (-7.5f, 0f, 0f);
			m_currentTest += 1;
			float number =  (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(number);
		} else {
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds (1f);
		OnTestFinished ();
	}
	
	void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure ();
	}

	protected override void NewTest() {
		// Destroys everything belonging to the current test: parentGo with its children, barBgGo
		// holding the level 0 markers, and the option buttons. It then rebuilds from
		// randomNum[m_currentTest], which also resets clickNum and m_duringAnimation. Level 2 and
		// 3 labels are reshuffled, while the line geometry repeats for the same test index.
		Destroy (parentGo);
		Destroy (barBgGo);
		Destroy (rightOptionsGo);
		BuildSectionUI ();
	}

	// iOS button action
	void RedoCurrentTest(){
		// Redo is ignored during an animation. Otherwise the test is marked not correct and
		// rebuilt with the same geometry.
		if (m_duringAnimation) {return;}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	void InitBarrier () {
	}
}
