/*
 * Runs a drag-and-drop word-problem exercise on three levels: three workers sharing a job, two
 * cars meeting, and a tank filled by one pipe while another drains it. InitGameVariables draws
 * every test's numbers and card layouts once. BuildSectionUI puts the question, answer cards,
 * blank rows and a hidden confirm button under one root object. The player drags cards onto rows
 * through MouseActions, MouseEnter, Update and MouseDown, and confirming starts StartAnimation,
 * which checks each row, shows a worked explanation, and then either builds the next step or calls
 * Finish. Each card's name is the index of the row it answers, and a row is judged correct when
 * its label's name equals the row's name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Vectrosity;

public class ScoresMultiplicationApplicationLIManager : SectionManager
{
	/// <summary>
	/// Root of every object built for the current test; NewTest destroys it in one call and
	/// BuildSectionUI makes a fresh one.
	/// </summary>
	private GameObject parentGo;
	/// <summary>
	/// Parent of the answer cards still in the pool. A card dropped onto a row is reparented away
	/// from it, and MouseDown counts its children to tell when every row is filled.
	/// </summary>
	private GameObject selectButtonGo;
	private GameObject questionGo;
	/// <summary>
	/// Parent of the current step's blank rows, each named by its index. A placed card becomes a
	/// child of its row. Solved rows are moved out to parentGo, so the next step's rows can reuse
	/// the names 0, 1 and 2.
	/// </summary>
	private GameObject selectTextGo;
	private GameObject rightTextGo;
	/// <summary>
	/// Card armed for dragging by MouseEnter; Update moves it with the pointer and drops it through
	/// MouseDown when the button is released.
	/// </summary>
	private GameObject moveGo;
	/// <summary>
	/// Confirm button, kept inactive until MouseDown sees that every row of the step holds a card;
	/// pressing it starts StartAnimation.
	/// </summary>
	private GameObject sureButtonGo;
	/// <summary>
	/// Position of the armed card when it was picked up; a card that misses every row, or a card
	/// displaced from a row, is sent back here.
	/// </summary>
	private Vector3 pos_original;
	/// <summary>
	/// True while a card is armed by hover or touch, so that holding the left mouse button drags
	/// it.
	/// </summary>
	private bool m_isDown;
	/// <summary>
	/// Set once the armed card has actually followed the pointer; while it is true, MouseEnter and
	/// MouseExit leave card state alone.
	/// </summary>
	private bool m_isMove;
	/// <summary>
	/// Current solving step, 0 to 2; it chooses the card texts, the number of rows and which entry
	/// of posList supplies card positions.
	/// </summary>
	private int clickNum;
	/// <summary>
	/// Per-test numbers stored as strings, filled by InitGameVariables; what each index means
	/// depends on the level.
	/// </summary>
	private List<string[]> dataList;
	/// <summary>
	/// Card positions indexed by step (clickNum), not by test, so every test in a level reuses the
	/// same layouts.
	/// </summary>
	private List<Vector3[]> posList;
	/// <summary>
	/// Hidden copies of the correct card for each row of the current step, in row order;
	/// StartAnimation shows entry i beside the explanation for row i.
	/// </summary>
	private List<GameObject> rightGoList;
	/// <summary>
	/// Index into dataList of the test being played; only a correct finish advances it.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Blocks MouseActions and RedoCurrentTest while StartAnimation is running its tweens and
	/// waits.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Level from GameController: 0 is the three-worker job, 1 the two cars, 2 the filling and
	/// draining pipes.
	/// </summary>
	private int m_currentLevel;
	private GameObject m_obj;
	/// <summary>
	/// Template from the asset bundle; its children Button, Text, SureButton and RightText are
	/// cloned, and Font supplies the font for generated text.
	/// </summary>
	private GameObject Section_Prefab;
	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;
	private VectorLine line;
	private bool draw;
	/// <summary>
	/// Tests per level: 3 on level 0, lowered to 2 by InitGameVariables on higher levels; Finish
	/// divides by it to get progress.
	/// </summary>
	private int m_maxTest = 3;
	private List<VectorLine> ListLines = new List<VectorLine>();
	private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
	private enum chineseText
	{
		一 = 1,
		二 = 2,
		三 = 3,
		四 = 4,
		五 = 5,
		六 = 6,
		七 = 7,
		八 = 8,
		九 = 9
	}
	
	// Use this for initialization
	void Start ()
	{
		// Order matters: the template must be loaded before InitAllfont sets fonts on it, and
		// dataList and posList must exist before BuildSectionUI reads the first test.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitAllfont ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	void Update ()
	{
		// While the base class's p_blocked flag is set, no dragging or dropping happens.
		if (p_blocked == false) {
			// Dragging starts only if a card was armed by hover or touch and the left button is
			// held down on a later frame.
			if (m_isDown && Input.GetMouseButton (0)) {
				m_isMove = true;
				// Converts the screen position to world space; the cast to Vector2 drops z so the
				// card stays at depth 0.
				Vector2 pos = (Vector2)Camera.main.ScreenToWorldPoint (Input.mousePosition);
				float x = pos.x;
				float y = pos.y;
				// Pointer positions outside x in (-6.5, 6.5) and y in (-5, 4) are ignored, so the
				// card stays at its last position inside the box. With the pointer at x = 7, the
				// card keeps its previous x.
				if (x > -6.5 && x < 6.5 && y > -5f && y < 4f) {
					moveGo.transform.position = new Vector3 (x, y, 0f);
				}
			} else {
				// The drop fires only after a real move. Unity's object test is false for a null
				// or destroyed moveGo. MouseDown clears m_isDown, so one release produces one
				// drop.
				if (m_isDown && Input.GetMouseButton (0) == false && m_isMove && moveGo) {
					MouseDown (moveGo);
				}
			}
		}
	}
	
	protected override void LoadAssetBundle ()
	{
		Section_Prefab = p_assetBundle.LoadAsset<GameObject> ("Section5_Prefab");
	}
	
	/// <summary>
	/// Generates every test's numbers and the card layouts once per scene, so RedoCurrentTest and
	/// NewTest rebuild with the same values. Each pass of the outer loop makes one test's data plus
	/// one shuffled position set.
	/// </summary>
	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		dataList = new List<string[]> ();
		posList = new List<Vector3[]> ();
		//题库，生成题目的数据
		if (m_currentLevel > 0) {
			// Levels above 0 have two tests instead of three.
			m_maxTest = 2;
		}
		
		for (int i = 0; i < m_maxTest; i++) {
			string[] subData = null;
			Vector3[] pos = new Vector3[4];
			List<Vector3> posNum = new List<Vector3> ();
			List<int> numData = new List<int> ();
			// Candidate values 2 to 9; removing each drawn value keeps the numbers within one test
			// distinct.
			for (int j = 2; j < 10; j++) {
				numData.Add (j);
			}
			
			// Level 0: indices 0 to 2 are the days each worker needs alone, and index 3 is the
			// total amount, written as x, 1 or 2 depending on the test. Example: {"4","7","3","x"}
			// gives correct cards x/4, x/7 and x/3.
			if (m_currentLevel == 0) {
				subData = new string[4];
				subData [0] = numData [Random.Range (0, numData.Count)].ToString ();
				numData.Remove (int.Parse (subData [0]));
				subData [1] = numData [Random.Range (0, numData.Count)].ToString ();
				numData.Remove (int.Parse (subData [1]));
				subData [2] = numData [Random.Range (0, numData.Count)].ToString ();
				numData.Remove (int.Parse (subData [2]));
				if (i == 0) {
					subData [3] = "x";
					// The first pass makes six slots, one per first-step card on level 0, spaced
					// 1.18 apart from y 1.4 down to -4.5. Other passes make four slots spaced 1.5
					// apart from y 1 down to -3.5.
					for (int j = 0; j < 6; j++) {
						posNum.Add (new Vector3 (5.8f, 1.4f - j * 1.18f, 0));
					}
					// Replaces the default four-slot array so that all six shuffled slots fit.
					pos = new Vector3[6];
				} else if (i == 1) {
					subData [3] = "1";
					for (int j = 0; j < 4; j++) {
						posNum.Add (new Vector3 (5.8f, 1f - j * 1.5f, 0));
					}
				} else if (i == 2) {
					subData [3] = "2";
					for (int j = 0; j < 4; j++) {
						posNum.Add (new Vector3 (5.8f, 1f - j * 1.5f, 0));
					}
				}
			} else if (m_currentLevel == 1) {
				// Level 1: index 0 is the distance (x or 1), and indices 1 and 2 are the hours
				// each car needs for it.
				subData = new string[3];
				subData [1] = numData [Random.Range (0, numData.Count)].ToString ();
				numData.Remove (int.Parse (subData [1]));
				subData [2] = numData [Random.Range (0, numData.Count)].ToString ();
				numData.Remove (int.Parse (subData [2]));
				if (i == 0) {
					subData [0] = "x";
				} else if (i == 1) {
					subData [0] = "1";
				}
				for (int j = 0; j < 4; j++) {
					posNum.Add (new Vector3 (5.8f, 1f - j * 1.5f, 0));
				}
			} else if (m_currentLevel == 2) {
				// Level 2: index 0 is hours to fill, index 1 hours to drain, index 2 the volume.
				// The int form of Random.Range excludes its upper bound, so index 1 is 4 to 9 and
				// index 0 is 2 up to one less. For example, 7 drain hours give fill hours from 2
				// to 6, so filling always outpaces draining.
				subData = new string[3];
				subData [1] = Random.Range (4, 10).ToString ();
				subData [0] = Random.Range (2, int.Parse (subData [1])).ToString ();
				if (i == 0) {
					subData [2] = "x";
				} else if (i == 1) {
					subData [2] = "1";
				}
				for (int j = 0; j < 4; j++) {
					posNum.Add (new Vector3 (5.8f, 1f - j * 1.5f, 0));
				}
			}
				
			dataList.Add (subData);
			
			// Shuffles the slots into pos by repeatedly taking a random remaining entry and
			// removing it. The slot values are distinct, so Remove drops exactly the chosen one.
			int count = posNum.Count;
			for (int j = 0; j < count; j++) {
				int li = Random.Range (0, posNum.Count);
				pos [j] = posNum [li];
				posNum.Remove (posNum [li]);
			}
				
			posList.Add (pos);
				
			// Levels above 0 run two passes but have three steps. On the last pass the same pos
			// array is reshuffled in place and added again, so posList gets three entries, with
			// entries 1 and 2 sharing that one array.
			if (m_currentLevel > 0 && i == (m_maxTest - 1)) {
				posNum = new List<Vector3> ();
				for (int j = 0; j < 4; j++) {
					posNum.Add (new Vector3 (5.8f, 1f - j * 1.5f, 0));
				}
				count = posNum.Count;
				for (int j = 0; j < count; j++) {
					int li = Random.Range (0, posNum.Count);
					pos [j] = posNum [li];
					posNum.Remove (posNum [li]);
				}
				posList.Add (pos);
			}
		}
	}
	
	/// <summary>
	/// Sets the default Chinese font on the template's text objects before anything is cloned, so
	/// every instantiated button, row and label inherits it. Each MeshRenderer also needs the
	/// font's material, or its TextMesh would not draw the glyphs.
	/// </summary>
	private void InitAllfont ()
	{
		Font _font = ResourceManager.Instance.defaultChineseFont;
		Section_Prefab.transform.Find ("Font").GetComponent<TextMesh> ().font = _font;
		Section_Prefab.transform.Find ("Font").GetComponent<MeshRenderer> ().material = _font.material;
                Section_Prefab.transform.Find ("SureButton/Chinese").GetComponent<TextMesh> ().font = _font;
                Section_Prefab.transform.Find ("SureButton/Chinese").GetComponent<MeshRenderer> ().material = _font.material;
		Section_Prefab.transform.Find ("Text/Left").GetComponent<TextMesh> ().font = _font;
                Section_Prefab.transform.Find ("Text/Left").GetComponent<MeshRenderer> ().material = _font.material;
		Section_Prefab.transform.Find ("Text/Right").GetComponent<TextMesh> ().font = _font;
                Section_Prefab.transform.Find ("Text/Right").GetComponent<MeshRenderer> ().material = _font.material;
	}
	
	private void InitiOSConfirmButton (Vector3 pos, Vector3 scale)
	{
		
	}
	 
	/// <summary>
	/// Builds step 0 of the current test: the question, the answer cards, the blank rows and the
	/// hidden confirm button, all under a new parentGo. It resets clickNum, and StartAnimation
	/// takes over for steps 1 and 2.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		p_player.transform.position = new Vector3 (-9f, -3.8f, 0);
		m_duringAnimation = false;
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("section5_Bg");
		
		parentGo = new GameObject ("Parent");
		
		clickNum = 0;
		rightGoList = new List<GameObject> ();
		// Positions come from posList by step, so step 0 uses the slots drawn on the first
		// generation pass.
		string[] subData = dataList [m_currentTest];
		Vector3[] dataPos = posList [clickNum];
		//question;
		questionGo = new GameObject ("Question");
		questionGo.transform.parent = parentGo.transform;
		questionGo.transform.position = new Vector3 (0f, 3.1f, 0f);
		string needText = null;
		// Each '@' in the question takes the next entry of subData in order, so the count must
		// match: four on level 0, three on levels 1 and 2.
		if (m_currentLevel == 0) {
			needText = "一项工程,甲单独做@天完成,乙单独做@天完成,丙单独做@天完成,设总工程量为@。";
			questionGo.transform.position = new Vector3 (0f, 3.31f, 0f);
		} else if (m_currentLevel == 1) {
			if (m_currentTest == 0) {
				needText = "甲乙两地相距@千米,A车从甲地到乙地需@小时,B车从甲地到乙地需@小时,A、B两车同时从甲、乙两地相对出发。";
			} else {
				needText = "甲乙两地相距为@,A车从甲地到乙地需@小时,B车从甲地到乙地需@小时,A、B两车同时从甲、乙两地相对出发。";
			}
			questionGo.transform.position = new Vector3 (0f, 3.31f, 0f);
		} else	if (m_currentLevel == 2) {
			needText = "一个水池,A管@小时可以注满,B管@小时可以抽完,两个管同时打开,设水池容积为@。";
		}
		TextAlign (Section_Prefab.transform.Find ("Font").GetComponent<TextMesh> ().font, 100, new Vector4 (0.14509805f, 0f, 0f, 1f), 0.04f, "Middle", questionGo.transform.position, 12f, 0f, needText, subData, questionGo);
		
		selectButtonGo = new GameObject ("SelectButton");
		selectButtonGo.transform.parent = parentGo.transform;
		// Card i is the answer to row i for the first rows' worth of cards, and the rest are
		// distractors; the shuffled positions hide that order on screen. StartAnimation relies on
		// the name set here.
		for (int i = 0; i < dataPos.Length; i++) {
			GameObject go = Instantiate (Section_Prefab.transform.Find ("Button").gameObject);
			go.transform.parent = selectButtonGo.transform;
			go.name = i.ToString ();
			go.transform.position = dataPos [i];
					
			string selectStr = null;
			string[] needStrArr = null;
			// Level 0, step 0: cards 0 to 2 show total over days for each worker, e.g. x/4. Cards
			// 3 to 5 are distractors built from the same numbers: 4x in test 0, 4×2 in test 2, or
			// plain 4 in test 1.
			if (m_currentLevel == 0) {
				if (clickNum == 0) {
					if (i == 0) {
						selectStr = "@";
						needStrArr = new string[]{subData [3] + "/" + subData [0]};
					} else if (i == 1) {
						selectStr = "@";
                                                needStrArr = new string[]{subData [3] + "/" + subData [1]};
					} else if (i == 2) {
						selectStr = "@";
                                                needStrArr = new string[]{subData [3] + "/" + subData [2]};
					} else if (i == 3) {
						if (m_currentTest == 0) {
							selectStr = "@@";
							needStrArr = new string[]{subData [0], subData [3]};
						} else if (m_currentTest == 2) {
							selectStr = "@×@";
							needStrArr = new string[]{subData [0], subData [3]};
						} else {
							selectStr = "@";
                            needStrArr = new string[]{subData [0]};
						}
					} else if (i == 4) {
						if (m_currentTest == 0) {
							selectStr = "@@";
							needStrArr = new string[]{subData [1], subData [3]};
						} else if (m_currentTest == 2) {
							selectStr = "@×@";
							needStrArr = new string[]{subData [1], subData [3]};
						} else {
							selectStr = "@";
                            needStrArr = new string[]{subData [1]};
						}
					} else if (i == 5) {
						if (m_currentTest == 0) {
							selectStr = "@@";
							needStrArr = new string[]{subData [2], subData [3]};
						} else if (m_currentTest == 2) {
							selectStr = "@×@";
							needStrArr = new string[]{subData [2], subData [3]};
						} else {
							selectStr = "@";
                            needStrArr = new string[]{subData [2]};
						}
					}
				}
			} else if (m_currentLevel == 1) {
				// Level 1 has two correct cards, the distance over each car's hours, plus two
				// distractors built from the same numbers.
				if (clickNum == 0) {
					if (i == 0) {
						selectStr = "@";
                        needStrArr = new string[]{subData [0] + "/" + subData [1]};
					} else if (i == 1) {
						selectStr = "@";
                        needStrArr = new string[]{subData [0] + "/" + subData [2]};
					} else if (i == 2) {
						if (m_currentTest == 0) {
							selectStr = "@@";
							needStrArr = new string[]{subData [1], subData [0]};
						} else {
							selectStr = "@";
                            needStrArr = new string[]{subData [1]};
						}
					} else if (i == 3) {
						if (m_currentTest == 0) {
							selectStr = "@@";
							needStrArr = new string[]{subData [2], subData [0]};
						} else {
							selectStr = "@";
                            needStrArr = new string[]{subData [2]};
						}
					}
				}
			} else if (m_currentLevel == 2) {
				// Level 2 follows the same pattern: the volume over each pipe's hours, plus two
				// distractors.
				if (clickNum == 0) {
					if (i == 0) {
                        selectStr = "@";
                        needStrArr = new string[]{subData [2] + "/" + subData [0]};
					} else if (i == 1) {
						selectStr = "@";
                        needStrArr = new string[]{subData [2] + "/" + subData [1]};
					} else if (i == 2) {
						if (m_currentTest == 0) {
							selectStr = "@@";
							needStrArr = new string[]{subData [0], subData [2]};
						} else {
							selectStr = "@";
                            needStrArr = new string[]{subData [0]};
						}
					} else if (i == 3) {
						if (m_currentTest == 0) {
							selectStr = "@@";
							needStrArr = new string[]{subData [1], subData [2]};
						} else {
							selectStr = "@";
                            needStrArr = new string[]{subData [1]};
						}
					}
				}
			}
			// The label object is named with the card index too. StartAnimation finds it by that
			// name and reads the name back after the card frame is destroyed.
			GameObject go1 = new GameObject (i.ToString ());
			go1.transform.parent = go.transform;
			go1.transform.localPosition = Vector3.zero;
			float c_size = 0.04f;
			// The label is centred across the card sprite's width; a '/' in the data produces a
			// stacked fraction.
			TextAlign (Section_Prefab.transform.Find ("Font").GetComponent<TextMesh> ().font, 100, new Vector4 (0.14509805f, 0f, 0f, 1f), c_size, "Middle", go1.transform.position, go.transform.GetComponent<SpriteRenderer> ().bounds.size.x, 0f, selectStr, needStrArr, go1);
					
			// Hidden clones of the correct cards, added in row order so that rightGoList[i]
			// matches row i.
			if (m_currentLevel == 0 && i < 3 || m_currentLevel > 0 && i < 2) {
				GameObject gg1 = Instantiate (go1);
				gg1.transform.parent = parentGo.transform;
				gg1.SetActive (false);
				rightGoList.Add (gg1);
			}
		}
		
		//select rowText;
		selectTextGo = new GameObject ("SelectText");
		selectTextGo.transform.parent = parentGo.transform;
		// Three rows on level 0 for the three workers, two on the other levels for the two cars or
		// pipes.
		int rowNum = 2;
		if (m_currentLevel == 0 && clickNum == 0) {
			rowNum = 3;
		}
		for (int i = 0; i < rowNum; i++) {
			GameObject go = Instantiate (Section_Prefab.transform.Find ("Text").gameObject);
			go.name = i.ToString ();
			go.transform.parent = selectTextGo.transform;
			// Rows stack 2 units apart from y 0.5 downward; MouseDown's drop zone reaches up to 2
			// units above each row's Line, so zones of neighbouring rows stay apart.
			go.transform.position = new Vector3 (-0.5f, 0.5f - (i * 2), 0f);
			if (m_currentLevel == 0) {
				if (i == 0) {
					go.transform.Find ("Left").GetComponent<TextMesh> ().text = "甲1天能完成的工作量?";
					go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
				} else if (i == 1) {
					go.transform.Find ("Left").GetComponent<TextMesh> ().text = "乙1天能完成的工作量?";
					go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
				} else if (i == 2) {
					go.transform.Find ("Left").GetComponent<TextMesh> ().text = "丙1天能完成的工作量?";
					go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
				}
			} else if (m_currentLevel == 1) {
				if (m_currentTest == 0) {
					if (i == 0) {
						go.transform.Find ("Left").GetComponent<TextMesh> ().text = "A车1小时跑的距离是多少千米?";
						go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
					} else if (i == 1) {
						go.transform.Find ("Left").GetComponent<TextMesh> ().text = "B车1小时跑的距离是多少千米?";
						go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
					}
				} else {
					if (i == 0) {
						go.transform.Find ("Left").GetComponent<TextMesh> ().text = "A车1小时跑的距离是多少?";
						go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
					} else if (i == 1) {
						go.transform.Find ("Left").GetComponent<TextMesh> ().text = "B车1小时跑的距离是多少?";
						go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
					}
				}
			} else if (m_currentLevel == 2) {
				if (i == 0) {
					go.transform.Find ("Left").GetComponent<TextMesh> ().text = "A管1小时的注水量是多少?";
					go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
				} else if (i == 1) {
					go.transform.Find ("Left").GetComponent<TextMesh> ().text = "B管1小时的抽水量是多少?";
					go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
				}
			}
		}
		
		//sureButtonGo
		sureButtonGo = Instantiate (Section_Prefab.transform.Find ("SureButton").gameObject);
		sureButtonGo.transform.parent = parentGo.transform;
		sureButtonGo.transform.position = new Vector3 (-5.5f, -4.46f, 0f);
		sureButtonGo.SetActive (false);
	}

	/// <summary>
	/// Touch screens have no hover, so a press both arms the card and records it in m_obj. A
	/// release drops only if it comes from the object that was pressed, and m_obj is then cleared
	/// so a second release does nothing.
	/// </summary>
	private void iOSMouseActions (GameObject sender, string eventString)
	{
		if (eventString == "down") {
			MouseEnter (sender);
		}
		if (eventString == "up" && m_obj == sender) {
			MouseDown (sender);
			m_obj = null;
		}
		if (eventString == "exit" && m_obj == sender) {
			MouseExit (sender);
		}
	}

	protected override void MouseActions (GameObject sender, string eventString)
	{
		// During the check animation every event is ignored, including the base class's handling.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}
		// Redo is handled before the status-bar check, so a press on it restarts the test even
		// though later routing skips status-bar objects.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}
		// Objects parented to the status bar are left entirely to the base class.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		//移动端无hover
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else if (sender.transform.parent == selectButtonGo.transform) {
			if (eventString == "enter") {
				MouseEnter (sender);
			}
			// On desktop a card is dropped on button release, while other objects, such as the
			// confirm button, act on press.
			if (eventString == "up") {
				MouseDown (sender);
			}
			if (eventString == "exit") {
				MouseExit (sender);
			}
		} else {
			if (eventString == "enter") {
				MouseEnter (sender);
			}
			if (eventString == "down") {
				MouseDown (sender);
			}
			if (eventString == "exit") {
				MouseExit (sender);
			}
		}
	}
	
	private void MouseDown (GameObject sender)
	{
		if (sender.transform.parent == selectButtonGo.transform) {
			// Clearing both flags first stops Update from issuing a second drop for the same
			// release, and lets MouseExit restore the card's look.
			m_isDown = false;
			m_isMove = false;
			MouseExit (sender);
			bool b = false;
			foreach (Transform trans in selectTextGo.transform) {
						// Drop zone per row: horizontally across the row Line's width (x1 to y1),
						// vertically from half a card height above the Line up to 2 units above it
						// minus half a card height (y2 to x2). Example: Line centred at (0, 0.5)
						// and 3 wide, card 0.8 tall, gives x in [-1.5, 1.5] and y in [0.9, 2.1].
						float y1 = trans.Find ("Line").position.x + trans.Find ("Line").GetComponent<Renderer> ().bounds.size.x / 2;
						float x1 = trans.Find ("Line").position.x - trans.Find ("Line").GetComponent<Renderer> ().bounds.size.x / 2;
						float x2 = trans.Find ("Line").position.y + 2 - sender.GetComponent<Renderer> ().bounds.size.y / 2;
						float y2 = trans.Find ("Line").position.y + sender.GetComponent<Renderer> ().bounds.size.y / 2;
				if (sender.transform.position.x <= y1 && sender.transform.position.x >= x1 && sender.transform.position.y >= y2 && sender.transform.position.y <= x2) {
					foreach (Transform trans1 in trans) {
						// Any child besides the row's own Left, Right and Line is a card placed
						// earlier. It is moved to where the dragged card started and returned to
						// the pool, so the two cards swap.
						if (trans1.name != "Left" && trans1.name != "Right" && trans1.name != "Line") {
							trans1.transform.position = pos_original;
							trans1.transform.parent = selectButtonGo.transform;
						}
					}
					sender.transform.parent = trans;
					// Seats the card centred on the Line, with its bottom edge resting on the
					// Line's top.
					sender.transform.position = new Vector3 (trans.Find ("Line").position.x, trans.Find ("Line").position.y + trans.Find ("Line").GetComponent<Renderer> ().bounds.size.y / 2 + sender.GetComponent<Renderer> ().bounds.size.y / 2, 0);
					b = true;
				}
			}
			// A missed drop only resets the position. The card keeps its current parent, so a card
			// dragged out of a row and released elsewhere goes back to that row.
			if (!b) {
				sender.transform.position = pos_original;
			}
			// The step is complete when the pool holds total cards minus rows: 6 − 3 = 3 on level
			// 0 step 0, 4 − 2 = 2 on two-row steps, 4 − 1 = 3 on one-row steps.
			int n = 0;
			foreach (Transform trans in selectButtonGo.transform) {
				n++;
			}
			int cn = 3;
			if (m_currentLevel == 0 && clickNum == 0) {
				cn = 3;
			} else if (clickNum == 0 || (m_currentLevel == 0 && clickNum == 1)) {
				cn = 2;
			}
			if (cn == n) {
				sureButtonGo.SetActive (true);
			}
		} else if (sender == sureButtonGo) {
			StartCoroutine (StartAnimation (sender)); 
		}
	}

	/// <summary>
	/// Ends the hover highlight unless a drag is under way, so exit events fired while the card
	/// follows the pointer do not disarm it. It hides the Enter sprite and puts every glyph back to
	/// sorting order 4.
	/// </summary>
	private void MouseExit (GameObject sender)
	{
		m_obj = null;

		if (sender.transform.parent == selectButtonGo.transform) {
			if (m_isMove == false) {
				// A pointer leaving a card without dragging it cancels the pending drag.
				m_isDown = false;
				sender.transform.Find ("Enter").gameObject.SetActive (false);
				sender.transform.Find ("Enter").GetComponent<SpriteRenderer> ().sortingOrder = 2;
				// A stacked label from steps 1 and 2 has Up as its first child, with Down and Line
				// beside it. A flat label holds glyphs directly, and some of them may be Fraction
				// objects with their own Up and Down children.
				if (sender.transform.Find (sender.name).GetChild (0).name == "Up") {
					foreach (Transform trans1 in sender.transform.Find (sender.name + "/Down")) {
						// Each glyph's SetSortingOrder component is replaced with one carrying the
						// new order. Fraction glyphs need their numerator and denominator updated
						// as well.
						Destroy (trans1.GetComponent<SetSortingOrder> ());
						trans1.gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 4;
						if (trans1.name == "Fraction") {
							Destroy (trans1.Find ("Up").GetComponent<SetSortingOrder> ());
							trans1.Find ("Up").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 4;
							Destroy (trans1.Find ("Down").GetComponent<SetSortingOrder> ());
							trans1.Find ("Down").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 4;
						}
					}
					foreach (Transform trans1 in sender.transform.Find (sender.name + "/Up")) {
						Destroy (trans1.GetComponent<SetSortingOrder> ());
						trans1.gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 4;
						if (trans1.name == "Fraction") {
							Destroy (trans1.Find ("Up").GetComponent<SetSortingOrder> ());
							trans1.Find ("Up").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 4;
							Destroy (trans1.Find ("Down").GetComponent<SetSortingOrder> ());
							trans1.Find ("Down").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 4;
						}
					}
					sender.transform.Find (sender.name + "/Line").GetComponent<SpriteRenderer> ().sortingOrder = 4;
				} else {
					foreach (Transform trans1 in sender.transform.Find(sender.name)) {
						Destroy (trans1.GetComponent<SetSortingOrder> ());
						trans1.gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 4;
						if (trans1.name == "Fraction") {
							Destroy (trans1.Find ("Up").GetComponent<SetSortingOrder> ());
							trans1.Find ("Up").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 4;
							Destroy (trans1.Find ("Down").GetComponent<SetSortingOrder> ());
							trans1.Find ("Down").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 4;
						}
					}
				}
			}
		} else if (sender == sureButtonGo) {
			sender.transform.Find ("Enter").gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// Arms a card and raises it: it records pos_original and moveGo, shows the Enter sprite at
	/// order 5, and lifts every glyph to order 7 so the card draws over rows and other cards.
	/// Nothing changes while m_isMove is set, so passing over other cards mid-drag does not re-arm
	/// them.
	/// </summary>
	private void MouseEnter (GameObject sender)
	{
		m_obj = sender;
		if (sender.transform.parent == selectButtonGo.transform) {
			if (m_isMove == false) {
				// Taken only at pickup, so during and after a drag it still holds the starting
				// position used by MouseDown.
				pos_original = sender.transform.position;
				m_isDown = true;
				moveGo = sender;
				sender.transform.Find ("Enter").gameObject.SetActive (true);
				sender.transform.Find ("Enter").GetComponent<SpriteRenderer> ().sortingOrder = 5;
				if (sender.transform.Find (sender.name).GetChild (0).name == "Up") {
					foreach (Transform trans1 in sender.transform.Find(sender.name + "/Down")) {
						Destroy (trans1.GetComponent<SetSortingOrder> ());
						trans1.gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 7;
						if (trans1.name == "Fraction") {
							Destroy (trans1.Find ("Up").GetComponent<SetSortingOrder> ());
							trans1.Find ("Up").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 7;
							Destroy (trans1.Find ("Down").GetComponent<SetSortingOrder> ());
							trans1.Find ("Down").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 7;
						}
					}
					foreach (Transform trans1 in sender.transform.Find(sender.name + "/Up")) {
						Destroy (trans1.GetComponent<SetSortingOrder> ());
						trans1.gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 7;
						if (trans1.name == "Fraction") {
							Destroy (trans1.Find ("Up").GetComponent<SetSortingOrder> ());
							trans1.Find ("Up").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 7;
							Destroy (trans1.Find ("Down").GetComponent<SetSortingOrder> ());
							trans1.Find ("Down").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 7;
						}
					}
					sender.transform.Find (sender.name + "/Line").GetComponent<SpriteRenderer> ().sortingOrder = 7;
	                } else {
					foreach (Transform trans1 in sender.transform.Find(sender.name)) {
						Destroy (trans1.GetComponent<SetSortingOrder> ());
						trans1.gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 7;
						if (trans1.name == "Fraction") {
							Destroy (trans1.Find ("Up").GetComponent<SetSortingOrder> ());
							trans1.Find ("Up").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 7;
							Destroy (trans1.Find("Down").GetComponent<SetSortingOrder> ());
							trans1.Find ("Down").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 7;
						}
					}
				}
			}
		} else if (sender == sureButtonGo) {
			sender.transform.Find ("Enter").gameObject.SetActive (true);
		}
	}

	private void drawBundleLines(List<GameObject> array, GameObject go, int num, int num1) {
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
                for (int i = num1; i < num; i++) {
                    linePoints[0] = new Vector2 (go.transform.position.x, go.transform.position.y - 0.4f);
		    if (m_currentLevel > 1 && num1 == 0) {
                        linePoints[1] = new Vector2 (-7.6f, array[i].transform.position.y + array[i].transform.Find ("GameObject").GetComponent<SpriteRenderer> ().bounds.size.y / 2);
		    } else {
                        linePoints[1] = new Vector2 (array[i].transform.position.x, array[i].transform.position.y + array[i].transform.Find ("GameObject").GetComponent<SpriteRenderer> ().bounds.size.y / 2);                        
		    }
                    line = new VectorLine ("Line", linePoints, (Material)null, 0.05f);
                    line.SetColor (new Vector4 (0.4745098f, 0.64705884f, 0.62352943f, 1f));
                    line.Draw ();
                    ListLines.Add(line);
                }
		if (GameObject.Find ("VectorCanvas") && !draw) {
			draw = true;
			GameObject vec = GameObject.Find ("VectorCanvas");
			vec.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			vec.GetComponent<Canvas>().sortingOrder = 2;
		}
		StartCoroutine (DestroyLines ());
	}

	private IEnumerator DestroyLines () {
		m_duringAnimation = true;
		yield return new WaitForSeconds (0.7f);
		draw = false;
		VectorLine.Destroy (ListLines);
	}
//text;//文字的字体//文字大小//文字的颜色值//字体大小//有"@"时进行数据替换//换行时是按照哪里做原始点//每行的长度//换行后的偏移量//需要时间的文字//替换数据//文字物体附属的物体
	private void TextAlign (Font _font, int _fontSize, Vector4 font_color, float _characterSize, string type, Vector3 originalPoint, float rowLength, float disdance, string needText, string[] needData, GameObject parent_Go)
	{
		// Renders needText one character per child TextMesh of parent_Go, flowing left to right
		// and wrapping at rowLength; type says whether originalPoint is the line's centre, left
		// end or right end. Each '@' takes the next entry of needData, and an entry containing '/'
		// becomes a stacked fraction. A '→' forces a line break and is hidden, so '→→' leaves an
		// empty line, which the explanation texts use to make room for fractions.
		int length;
		// h counts lines, getXNum is the width of the current line (used only for single-line
		// centring), and time indexes needData.
		int h = 1;
		float getXNum = 0f;
		float text_X = 0f;
		float text_Y = 0f;
		float text_xx = 0f;
		float text_H = 0f;
		int time = 0;

		if (type == "Middle") {
			text_X = originalPoint.x - rowLength / 2 ;
		} else if (type == "Left") {
			text_X = originalPoint.x;
		} else if (type == "Right") {
			text_X = originalPoint.x -  rowLength;
		}
		text_Y = originalPoint.y;
        text_xx = text_X;
        text_H = text_Y;

		for (int i = 0; i < needText.Length; i++) {
			length = 1;
			string desText = needText.Substring (i, length);
			GameObject textGo = new GameObject ("Text");
			textGo.transform.parent = parent_Go.transform; 
			// The last character is named Finish so StartAnimation can place the answer card right
			// after it; if that character becomes a fraction, it is renamed Fraction.
			if (i == (needText.Length - 1)) 
				textGo.name = "Finish";
			textGo.AddComponent<TextMesh> ();
			textGo.GetComponent<TextMesh> ().font = _font;
			textGo.GetComponent<TextMesh> ().text = desText;
			textGo.GetComponent<TextMesh> ().color = font_color;
			textGo.GetComponent<MeshRenderer> ().material = _font.material;
			textGo.AddComponent<SetSortingOrder>();
			textGo.GetComponent<TextMesh> ().characterSize = _characterSize;
			textGo.GetComponent<TextMesh> ().fontSize = _fontSize;
			textGo.GetComponent<TextMesh> ().anchor = TextAnchor.MiddleCenter;
			textGo.GetComponent<TextMesh> ().alignment = TextAlignment.Center;
			if (desText == "@") {
				// An entry may be longer than one character, such as "4x", and still fills a
				// single TextMesh.
				desText = needData [time];
				bool b = false;
				for (int j = 0; j < desText.Length; j++) {
					string aa = desText.Substring (j, 1);
					if (aa == "/") {
						b = true;
						break;
					}
				} 
				if (b) {
					// Fraction layout: the object shows the glyph 一 as the bar, with children Up
					// and Down placed half their height above and below it. The bar is stretched
					// in x to the wider number's width ratio plus 0.5, and the children get the
					// inverse x scale so the digits keep their shape. Example: numerator 0.3 wide
					// over a 0.4 bar gives scale 1.25 and child scale 0.8. An entry that starts
					// with '/' gets an empty numerator.
					textGo.name = "Fraction";
                    textGo.GetComponent<TextMesh> ().text = "一";
					string[] fraction = desText.Split ('/');
					GameObject upGo = Instantiate (textGo);
					upGo.name = "Up";
					upGo.GetComponent<TextMesh> ().text = fraction [0];
					upGo.transform.position = new Vector3 (textGo.transform.position.x, textGo.transform.position.y + upGo.GetComponent<Renderer> ().bounds.size.y / 2, 0);
					GameObject downGo = Instantiate (upGo);
					downGo.name = "Down";
					downGo.GetComponent<TextMesh> ().text = fraction [1];
					downGo.transform.position = new Vector3 (textGo.transform.position.x, textGo.transform.position.y - downGo.GetComponent<Renderer> ().bounds.size.y / 2, 0);
					float upNum = upGo.GetComponent<Renderer> ().bounds.size.x;
					float downNum = downGo.GetComponent<Renderer> ().bounds.size.x;
					if (upNum > downNum) {
						textGo.transform.localScale = new Vector3 (upNum / textGo.GetComponent<Renderer> ().bounds.size.x + 0.5f, 1f, 1f);
					} else {
						textGo.transform.localScale = new Vector3 (downNum / textGo.GetComponent<Renderer> ().bounds.size.x + 0.5f, 1f, 1f);
					}
					// Up and Down are positioned before parenting, so their offsets become local
					// and travel with the bar when it is moved into its slot below.
					upGo.transform.parent = textGo.transform;
					downGo.transform.parent = textGo.transform;
					upGo.transform.localScale = new Vector3 (1f / textGo.transform.localScale.x, 1f, 0f);
					downGo.transform.localScale = new Vector3 (1f / textGo.transform.localScale.x, 1f, 0f);
				} else {
					textGo.GetComponent<TextMesh> ().text = desText;
				}
				time++;
			}
			// Wrapping is checked before each character is placed, against the pen position after
			// the previous one, so a line can overrun rowLength by up to one character. New lines
			// drop one glyph height per line counted from the first. With "Middle", x 0 and
			// rowLength 12, the text starts at -6, and once the pen passes 6 the next character
			// starts back at -6.
			if (text_xx > text_X + rowLength || desText == "→") {
				h++;
				getXNum = 0;
				text_xx = text_X;
				text_H = text_Y - textGo.GetComponent<Renderer> ().bounds.size.y * (h - 1);
				if (desText == "→") {
					textGo.SetActive (false);
					continue;
				}
			}
			// Each character is centred by its own rendered width, so mixed glyphs and
			// multi-character data pack edge to edge; disdance adds extra gap and is 0 in every
			// call here.
			textGo.transform.position = new Vector3 (text_xx + textGo.GetComponent<Renderer> ().bounds.size.x / 2, text_H, 0);
			text_xx = text_xx + (textGo.GetComponent<Renderer> ().bounds.size.x + disdance);
			textGo.transform.parent = parent_Go.transform;
			getXNum = getXNum + textGo.GetComponent<Renderer> ().bounds.size.x;
		}
		
		//文字是单行居中
		if (h == 1) {
			// Single-line text shifts right by half the unused width; rowLength 4 with glyphs 2.4
			// wide gives a shift of 0.8. The shift applies to every child of parent_Go, not only
			// the new glyphs.
			float add_Num1 = (rowLength - getXNum) / 2f;
			foreach (Transform trans in parent_Go.transform) {
				trans.localPosition = new Vector3 (trans.localPosition.x + add_Num1, trans.localPosition.y, 0f);
			}
		}
	}
	
	/// <summary>
	/// Checks the current step row by row with animation. For each row it unwraps the placed label,
	/// shows an explanation panel with the correct card, flies a copy onto the label and compares
	/// names; the first wrong row fails the test at once. When every row of step 2 passes, the test
	/// succeeds. Otherwise clickNum advances, new cards and rows are built, and input is unblocked.
	/// </summary>
	private IEnumerator StartAnimation (GameObject sender)
	{
		string[] dataArr = dataList [m_currentTest];
		m_duringAnimation = true;
		sureButtonGo.transform.Find ("Enter").gameObject.SetActive (false);
		sureButtonGo.SetActive (false);
		// Cards left in the pool are discarded; the placed ones remain children of their rows.
		foreach (Transform trans in selectButtonGo.transform) {
			Destroy (trans.gameObject);
		}
		
		foreach (Transform trans in selectTextGo.transform) {
			// Placed cards lose their colliders so they cannot be dragged during the check.
			trans.GetChild (3).GetComponent<BoxCollider2D> ().enabled = false;
		}
		
		// Rows in this step: 3 on level 0 step 0, 2 on other levels' step 0 and on level 0 step 1,
		// and 1 otherwise. This matches the pool count rule in MouseDown.
		int fillNum = 1;
		if (m_currentLevel == 0 && clickNum == 0) {
			fillNum = 3;
		} else if (clickNum == 0 || (clickNum == 1 && m_currentLevel == 0)) {
			fillNum = 2;
		}
		for (int i = 0; i < fillNum; i++) {
			GameObject s_TextGo = selectTextGo.transform.Find (i.ToString ()).gameObject;
			
			GameObject buttonGo = s_TextGo.transform.GetChild (3).gameObject;
			// The label keeps its card's index as its name. Moving it onto the row and destroying
			// the frame leaves it as the row's child at index 3 once the deferred destroy
			// completes, which the later checks read.
			GameObject buttonTextGo = buttonGo.transform.Find (buttonGo.name).gameObject;
			buttonTextGo.transform.parent = s_TextGo.transform;
			Destroy (buttonGo);
			float strLength = 0f;
			if (buttonTextGo.transform.GetChild (0).name == "Up") {
				strLength = buttonTextGo.transform.Find ("Line").GetComponent<Renderer> ().bounds.size.x;
			} else {
				foreach (Transform trans1 in buttonTextGo.transform) {
					strLength = strLength + trans1.GetComponent<Renderer> ().bounds.size.x;
				}
			}
			// Shrinks the row's Line to the label width and slides Left and Right inward by half
			// the freed width. Example: a 3-wide Line under a 1.2-wide label gets x scale × 0.4,
			// and each side moves 0.9.
			float widthRatio = strLength / s_TextGo.transform.Find ("Line").GetComponent<Renderer> ().bounds.size.x;
			float s_x = widthRatio * s_TextGo.transform.Find ("Line").localScale.x;
			float move_x = (s_TextGo.transform.Find ("Line").GetComponent<Renderer> ().bounds.size.x - strLength) / 2;
			iTween.ScaleTo (s_TextGo.transform.Find ("Line").gameObject, iTween.Hash ("x", s_x, "easeType", "Linear", "time", 0.5f));
			float leftX = s_TextGo.transform.Find ("Left").position.x + move_x;
			iTween.MoveTo (s_TextGo.transform.Find ("Left").gameObject, iTween.Hash ("x", leftX, "easeType", "Linear", "time", 0.5f));
			float rightX = s_TextGo.transform.Find ("Right").position.x - move_x;
			iTween.MoveTo (s_TextGo.transform.Find ("Right").gameObject, iTween.Hash ("x", rightX, "easeType", "Linear", "time", 0.5f));
			
			// Waits for the 0.5 s tweens, then hides the Line and lowers the label onto the row's
			// own height.
			yield return new WaitForSeconds (0.5f);
			s_TextGo.transform.Find ("Line").gameObject.SetActive (false);
			iTween.MoveTo (buttonTextGo, iTween.Hash ("y", s_TextGo.transform.position.y, "easeType", "Linear", "time", 0.2f));
			
			yield return new WaitForSeconds (0.5f);
			
			// Explanation panel for row i: needStr is the worked reasoning, with '@' filled from
			// needStrArr and '→' as line breaks; sca_x and sca_y size its background to fit the
			// text.
			GameObject rightTextGo = Instantiate (Section_Prefab.transform.Find ("RightText").gameObject);
			rightTextGo.transform.parent = parentGo.transform;
			rightTextGo.transform.position = new Vector3 (8f, 1.8f, 0f);
			string needStr = null;
			string[] needStrArr = null;
			float sca_y = 0f;
			float sca_x = 0f;
			if (m_currentLevel == 0) {
				if (clickNum == 0) {
					if (i == 0) {
						needStr = "1天的工作量=@,总工程→→量是x,甲独做@天完成,所以甲1→→天能完成的工作量是";
						needStrArr = new string[]{"总工作量/天数", dataArr [0]};
					} else if (i == 1) {
						needStr = "1天的工作量=@,总工程→→量是x,乙独做@天完成,所以乙1→→天能完成的工作量是";
						needStrArr = new string[]{"总工作量/天数", dataArr [1]};
					} else if (i == 2) {
						needStr = "1天的工作量=@,总工程→→量是x,丙独做@天完成,所以丙1→→天能完成的工作量是";
						needStrArr = new string[]{"总工作量/天数", dataArr [2]};
					}
					sca_y = 1.6f;
					sca_x = 2f;
				} else if (clickNum == 1) {
                                    if (i == 0) {
                                        needStr = "甲乙合作需要的天数=→→@→→,总工程量是@,甲一天完成的工→→作量是@,乙一天完成的工作量→→是@,所以甲乙合作需要的天数→→为";
                                        needStrArr = new string[]{"总工作量/(甲一天工作量+乙一天工作量)", dataArr [3], dataArr [3] + "/" + dataArr [0], dataArr [3] + "/" + dataArr [1]};
                                    } else if (i == 1) {
                                        needStr = "乙丙合作需要的天数=→→@→→,总工程量是@,乙一天完成的工→→作量是@,丙一天完成的工作量→→是@,所以乙丙合作需要的天数→→为";
                                        needStrArr = new string[]{"总工作量/(乙一天工作量+丙一天工作量)", dataArr [3], dataArr [3] + "/" + dataArr [1], dataArr [3] + "/" + dataArr [2]};	
                                    }
                                    sca_y = 3f;
                                    sca_x = 2f;
				} else if (clickNum == 2) {
                                    // The formula runs over two lines, so it is passed as two
                                    // entries. The second entry begins with '/', so TextAlign
                                    // gives it an empty numerator and draws only a denominator
                                    // under the first.
                                    needStr = "甲乙丙合作需要的天数=→→@→→@,总工程量是@,甲→→一天完成的工作量是@,乙一天→→完成的工作量是@,丙一天完成→→的工作量是@,所以甲乙丙合作→→需要的天数为";
                                        needStrArr = new string[]{"总工作量/(甲一天工作量+乙一天工作量+", "/丙一天工作量)", dataArr [3], dataArr [3] + "/" + dataArr [0], dataArr [3] + "/" + dataArr [1], dataArr [3] + "/" + dataArr [2]};
                                        sca_y = 3.6f;
                                        sca_x = 2f;
				}
			} else if (m_currentLevel == 1) {
				if (clickNum == 0) {
					if (i == 0) {
						needStr = "A车1小时跑的距离=@→→,总距离是@,A车从甲地到乙地总→→时间为@,所以A车1小时跑的距→→离是";
						needStrArr = new string[]{"总距离/A车总时间", dataArr [0], dataArr [1]};
					} else if (i == 1) {
						needStr = "B车1小时跑的距离=@→→,总距离是@,B车从乙地到甲地总→→时间为@,所以B车1小时跑的距→→离是";
						needStrArr = new string[]{"总距离/B车总时间", dataArr [0], dataArr [2]};
					}
					sca_y = 2f;
					sca_x = 2f;
				} else if (clickNum == 1) {
					if (i == 0) {
						needStr = "两车1小时跑的距离=A车1小时→→跑的距离+B车1小时跑的距离,→→A车1小时跑的距离为@,B车1小→→时跑的距离为@,所以两车1小时→→跑的距离和为";
						needStrArr = new string[]{dataArr [0] + "/" + dataArr [1], dataArr [0] + "/" + dataArr [2]};
					}
					sca_y = 2.5f;
					sca_x = 2f;
				} else if (clickNum == 2) {
					if (i == 0) {
						needStr = "相遇时间=@→→,总距离为@,两车1小时跑的距离→→为@+@,所以两车的相遇时间就→→为";
						needStrArr = new string[]{"总距离/两车1小时跑的距离", dataArr [0], dataArr [0] + "/" + dataArr [1], dataArr [0] + "/" + dataArr [2]};
					}
					sca_y = 2f;
					sca_x = 2f;
				}
			} else if (m_currentLevel == 2) {
				if (clickNum == 0) {
					if (i == 0) {
						needStr = "A管1小时注水量=→→@,总注水量→→=水池容积=@,A管注水@小时注→→满,所以A管1小时的注水量是";
						needStrArr = new string[]{"总注水量/A管注满所需的时间", dataArr [2], dataArr [0]};
					} else if (i == 1) {
						needStr = "B管1小时抽水量=→→@,总抽水量→→=水池容积=@,B管抽水@小时抽→→完,所以B管1小时的抽水量是";
						needStrArr = new string[]{"总抽水量/B管抽完所需的时间", dataArr [2], dataArr [1]};
					}
					sca_y = 2f;
					sca_x = 2f;
				} else if (clickNum == 1) {
					if (i == 0) {
						needStr = "A、B管1小时注水量=A管1小时→→注水量-B管1小时抽水量,A管1→→小时注水为@,B管1小时抽水为→→@,所以A、B管同时开启1小时→→注水量为";
						needStrArr = new string[]{dataArr [2] + "/" + dataArr [0], dataArr [2] + "/" + dataArr [1]};
					}
					sca_y = 2.5f;
					sca_x = 2f;
				} else if (clickNum == 2) {
					if (i == 0) {
						needStr = "A、B管同时开启注满的时间=→→@,总注水量→→=水池容积=@,A、B管同时开启→→1小时注水量为@-@,所以A、→→B同时开启注满的时间为";
						needStrArr = new string[]{"总注水量/A、B管1小时注水量", dataArr [2], dataArr [2] + "/" + dataArr [0], dataArr [2] + "/" + dataArr [1]};
					}
					sca_y = 2.6f;
					sca_x = 2f;
				}
			}
			// The background is placed with its top-right corner on the panel's origin. The text
			// is centred on it with a 0.4 margin on each side, starting 0.5 below the top.
			rightTextGo.transform.Find ("Bg").localScale = new Vector3 (sca_x, sca_y, 0f);
			float bgX = rightTextGo.transform.position.x - rightTextGo.transform.Find ("Bg").GetComponent<Renderer> ().bounds.size.x / 2;
			rightTextGo.transform.Find ("Bg").position = new Vector3 (bgX, rightTextGo.transform.position.y - rightTextGo.transform.Find ("Bg").GetComponent<Renderer> ().bounds.size.y / 2, 0f);
			float textX = rightTextGo.transform.position.x - rightTextGo.transform.Find ("Bg").GetComponent<Renderer> ().bounds.size.x / 2;
			float textY = rightTextGo.transform.position.y - 0.5f;
			TextAlign (Section_Prefab.transform.Find ("Font").GetComponent<TextMesh> ().font, 100, new Vector4 (0.14509805f, 0f, 0f, 1f), 0.04f, "Middle", new Vector3 (textX, textY, 0), rightTextGo.transform.Find ("Bg").GetComponent<SpriteRenderer> ().bounds.size.x - 0.8f, 0f, needStr, needStrArr, rightTextGo);
			
			// The hidden correct card for row i appears 0.3 to the right of the panel's last
			// character. Its width comes from its Line when stacked, or from the sum of its glyphs
			// otherwise.
			GameObject gg1 = rightGoList [i];
			float length_1 = 0f;
			if (gg1.transform.GetChild (0).name == "Up") {
				length_1 = gg1.transform.Find ("Line").GetComponent<Renderer> ().bounds.size.x;
			} else {
				foreach (Transform trans1 in gg1.transform) {
					length_1 = length_1 + trans1.GetComponent<Renderer> ().bounds.size.x;
				}
			}
			float cardX = rightTextGo.transform.Find ("Finish").position.x + 0.3f + length_1 / 2;
			gg1.transform.position = new Vector3 (cardX, rightTextGo.transform.Find ("Finish").position.y, 0);
			gg1.SetActive (true);
			gg1.transform.parent = rightTextGo.transform;
			// The panel is first pushed right by the background width, then eased back to x 8 so
			// it slides in.
			float panelStartX = rightTextGo.transform.position.x + rightTextGo.transform.Find ("Bg").GetComponent<Renderer> ().bounds.size.x;
			rightTextGo.transform.position = new Vector3 (panelStartX, rightTextGo.transform.position.y, 0);		
			iTween.MoveTo (rightTextGo, iTween.Hash ("x", 8, "easeType", iTween.EaseType.easeOutBack, "time", 0.5f));
			
			yield return new WaitForSeconds (2f);
			// A recoloured copy of the correct card flies to 1 unit above the player's label;
			// after 0.7 s the label's name decides the result.
			GameObject gg2 = Instantiate (gg1);
			gg2.transform.position = gg1.transform.position;
			gg2.transform.parent = parentGo.transform;
			if (gg2.transform.GetChild (0).name == "Up") {
				foreach (Transform trans1 in gg2.transform.Find("Up")) {
					trans1.GetComponent<TextMesh> ().color = new Vector4 (0.12156863f, 0.39607844f, 0.5686275f, 1f);
					if (trans1.name == "Fraction") {
						trans1.Find ("Up").GetComponent<TextMesh> ().color = new Vector4 (0.12156863f, 0.39607844f, 0.5686275f, 1f);
						trans1.Find ("Down").GetComponent<TextMesh> ().color = new Vector4 (0.12156863f, 0.39607844f, 0.5686275f, 1f);
					}
				}
				foreach (Transform trans1 in gg2.transform.Find("Down")) {
					trans1.GetComponent<TextMesh> ().color = new Vector4 (0.12156863f, 0.39607844f, 0.5686275f, 1f);
					if (trans1.name == "Fraction") {
						trans1.Find ("Up").GetComponent<TextMesh> ().color = new Vector4 (0.12156863f, 0.39607844f, 0.5686275f, 1f);
						trans1.Find ("Down").GetComponent<TextMesh> ().color = new Vector4 (0.12156863f, 0.39607844f, 0.5686275f, 1f);
					}
				}
				gg2.transform.Find ("Line").GetComponent<SpriteRenderer> ().color = new Vector4 (0.12156863f, 0.39607844f, 0.5686275f, 1f);
			} else {
				foreach (Transform trans1 in gg2.transform) {
					trans1.GetComponent<TextMesh> ().color = new Vector4 (0.12156863f, 0.39607844f, 0.5686275f, 1f);
					if (trans1.name == "Fraction") {
						trans1.Find ("Up").GetComponent<TextMesh> ().color = new Vector4 (0.12156863f, 0.39607844f, 0.5686275f, 1f);
						trans1.Find ("Down").GetComponent<TextMesh> ().color = new Vector4 (0.12156863f, 0.39607844f, 0.5686275f, 1f);
					}
				}
			}
			iTween.MoveTo (gg2, iTween.Hash ("x", selectTextGo.transform.Find (i.ToString ()).GetChild (3).position.x, "y", selectTextGo.transform.Find (i.ToString ()).GetChild (3).position.y + 1, "time", 0.5f));

			yield return new WaitForSeconds (0.7f);
			// Correct when the label's name, which is the index of the card it came from, equals
			// the row's index, because card i was built as the answer to row i.
			if (selectTextGo.transform.Find (i.ToString ()).GetChild (3).name == i.ToString ()) {
				m_currentTestIsCorrect = true;
				iTween.MoveTo (gg2, iTween.Hash ("x", selectTextGo.transform.Find (i.ToString ()).GetChild (3).position.x, "y", selectTextGo.transform.Find (i.ToString ()).GetChild (3).position.y, "time", 0.5f));
				yield return new WaitForSeconds (0.7f);
				iTween.MoveTo (rightTextGo, iTween.Hash ("x", rightTextGo.transform.position.x + rightTextGo.transform.Find ("Bg").GetComponent<SpriteRenderer> ().bounds.size.x, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f));
				yield return new WaitForSeconds (0.7f);
				Destroy (rightTextGo);
				// The player's label is hidden and the coloured copy takes its place. The row then
				// leaves selectTextGo, is halved in size and moved into a summary column at x −5,
				// 0 or 5 for steps 0 to 2 (−4, 0, 4 on level 1), at y 1.65 minus 0.5 per row.
				selectTextGo.transform.Find (i.ToString ()).GetChild (3).gameObject.SetActive (false);
				gg2.transform.parent = selectTextGo.transform.Find (i.ToString ());
				GameObject goText = selectTextGo.transform.Find (i.ToString ()).gameObject;
				goText.transform.parent = parentGo.transform;
				iTween.ScaleTo (goText, iTween.Hash ("x", 0.5f, "y", 0.5f, "easeType", "Linear", "time", 0.5f));
				if (m_currentLevel != 1) {
					iTween.MoveTo (goText, iTween.Hash ("x", -5 + 5 * clickNum, "y", 1.65f - i * 0.5f, "easeType", "Linear", "time", 0.5f));
				} else {
					iTween.MoveTo (goText, iTween.Hash ("x", -4 + 4 * clickNum, "y", 1.65f - i * 0.5f, "easeType", "Linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.7f);
				// The first row of each step gets a circled step number to the left of its Left
				// text.
				if (i == 0) {
					GameObject numGo = Instantiate (goText.transform.Find ("Left").gameObject);
					numGo.transform.parent = goText.transform; 
					numGo.transform.localScale = new Vector3 (1f, 1f, 0f);
					if (clickNum == 0) {
						numGo.GetComponent<TextMesh> ().text = "①";
					} else if (clickNum == 1) {
						numGo.GetComponent<TextMesh> ().text = "②";
					} else if (clickNum == 2) {
						numGo.GetComponent<TextMesh> ().text = "③";
					}
					numGo.transform.position = new Vector3 (goText.transform.Find ("Left").position.x - goText.transform.Find ("Left").GetComponent<Renderer> ().bounds.size.x, goText.transform.Find ("Left").position.y, 0);
				}
				// Only the last row of the final step ends the test with success; earlier steps
				// fall through to building the next step.
				if (i == fillNum - 1 && clickNum == 2) {
					m_currentTestIsCorrect = true;
					Finish ();
					yield break;
				}
			} else {
				// A wrong row fails the whole test at once. The label flashes between two reds
				// five times, the correct copy moves over it, and the label falls to y −5.1.
				// p_beaconMiddle is then set at the label's left edge before Finish.
				m_currentTestIsCorrect = false;
				for (int j = 0; j < 5; j++) {
					Vector4 g_color;
					if (j % 2 == 0) {
						g_color = Color.red;
					} else {
						g_color = new Vector4 (0.18431373f, 0f, 0f, 1f);
					}
					if (selectTextGo.transform.Find (i.ToString ()).GetChild (3).GetChild (0).name == "Up") {
						foreach (Transform trans1 in selectTextGo.transform.Find (i.ToString ()).GetChild (3).Find ("Up")) {
							trans1.GetComponent<TextMesh> ().color = g_color;
							if (trans1.name == "Fraction") {
								trans1.Find ("Up").GetComponent<TextMesh> ().color = g_color;
								trans1.Find ("Down").GetComponent<TextMesh> ().color = g_color;
							}
						}
						foreach (Transform trans1 in selectTextGo.transform.Find (i.ToString ()).GetChild (3).Find ("Down")) {
							trans1.GetComponent<TextMesh> ().color = g_color;
							if (trans1.name == "Fraction") {
								trans1.Find ("Up").GetComponent<TextMesh> ().color = g_color;
								trans1.Find ("Down").GetComponent<TextMesh> ().color = g_color;
							}
						}
						selectTextGo.transform.Find (i.ToString ()).GetChild (3).Find ("Line").GetComponent<SpriteRenderer> ().color = g_color;
					} else {
						foreach (Transform trans1 in selectTextGo.transform.Find (i.ToString ()).GetChild (3)) {
							trans1.GetComponent<TextMesh> ().color = g_color;
							if (trans1.name == "Fraction") {
								trans1.Find ("Up").GetComponent<TextMesh> ().color = g_color;
								trans1.Find ("Down").GetComponent<TextMesh> ().color = g_color;
							}
						}
					}
					yield return new WaitForSeconds (0.2f);
				}
				iTween.MoveTo (gg2, iTween.Hash ("x", selectTextGo.transform.Find (i.ToString ()).GetChild (3).position.x, "y", selectTextGo.transform.Find (i.ToString ()).GetChild (3).position.y, "time", 0.2f));
				iTween.MoveTo (selectTextGo.transform.Find (i.ToString ()).GetChild (3).gameObject, iTween.Hash ("y", -5.1f, "time", 0.5f));
				yield return new WaitForSeconds (0.7f);
				float length_2 = 0f;
				if (selectTextGo.transform.Find (i.ToString ()).GetChild (3).GetChild (0).name == "Up") {
					length_2 = selectTextGo.transform.Find (i.ToString ()).GetChild (3).Find ("Line").GetComponent<Renderer> ().bounds.size.x;
				} else {
					foreach (Transform trans1 in selectTextGo.transform.Find(i.ToString ()).GetChild (3)) {
						length_2 = length_2 + trans1.GetComponent<Renderer> ().bounds.size.x;
					}
				}
				p_beaconMiddle.transform.position = new Vector3 (selectTextGo.transform.Find (i.ToString ()).GetChild (3).position.x - length_2 / 2, 0f, 0f);
				Finish ();
				yield break;
			}  
		}
		yield return new WaitForSeconds (0.5f);
		
		// Every row passed: move on to the next step and build its cards from posList[clickNum].
		clickNum++;
		Vector3[] p_Arr = posList [clickNum];
		rightGoList = new List<GameObject> ();
		for (int i = 0; i < p_Arr.Length; i++) {
			GameObject go = Instantiate (Section_Prefab.transform.Find ("Button").gameObject);
			go.transform.parent = selectButtonGo.transform;
			go.name = i.ToString ();
			go.transform.position = p_Arr [i];
			
			string selectStr = null;
			string[] needStrArr = null;
			// initGoNum 2 builds a stacked card: upText (the total amount, distance or volume)
			// over selectStr, with a bar between. isAverage marks cards whose lower part holds
			// plain numbers and no fractions; they get a larger font and a tighter stack.
			bool isAverage = false;
			int initGoNum = 1;
			string upText = null;
			if (m_currentLevel == 0) {
				// Level 0 cards are all stacked with x, 1 or 2 on top. In step 1, cards 0 and 1
				// sum the two pairs' daily amounts; in step 2, card 0 sums all three.
				if (clickNum == 1) {
					if (i == 0) {
						selectStr = "@+@";
						needStrArr = new string[]{dataArr [3] + "/" + dataArr [0], dataArr [3] + "/" + dataArr [1]};
					} else if (i == 1) {
						selectStr = "@+@";
						needStrArr = new string[]{dataArr [3] + "/" + dataArr [1], dataArr [3] + "/" + dataArr [2]};
					} else if (i == 2) {
						selectStr = "@+@";
						if (m_currentTest == 0) {
							needStrArr = new string[]{dataArr [0] + dataArr [3], dataArr [1] + dataArr [3]};
						} else {
							needStrArr = new string[]{dataArr [0], dataArr [1]};
						}
						isAverage = true;
					} else if (i == 3) {
						selectStr = "@+@";
						if (m_currentTest == 0) {
							needStrArr = new string[]{dataArr [1] + dataArr [3], dataArr [2] + dataArr [3]};
						} else {
							needStrArr = new string[]{dataArr [1], dataArr [2]};
						}
						isAverage = true;
					}
				} else if (clickNum == 2) {
					if (i == 0) {
						selectStr = "@+@+@";
						needStrArr = new string[]{dataArr [3] + "/" + dataArr [0], dataArr [3] + "/" + dataArr [1], dataArr [3] + "/" + dataArr [2]};
					} else if (i == 1) {
						selectStr = "@+@+@";
						if (m_currentTest == 0) {
							needStrArr = new string[]{dataArr [3] + "/" + dataArr [0], dataArr [3] + "/" + dataArr [1], dataArr [2] + dataArr [3]};
						} else {
							needStrArr = new string[]{dataArr [3] + "/" + dataArr [0], dataArr [3] + "/" + dataArr [1], dataArr [2]};
						}
					} else if (i == 2) {
						selectStr = "@+@+@";
						if (m_currentTest == 0) {
							needStrArr = new string[]{dataArr [0] + dataArr [3], dataArr [1] + dataArr [3], dataArr [2] + dataArr [3]};
							isAverage = true;
						} else {
							needStrArr = new string[]{dataArr [3] + "/" + dataArr [1], dataArr [3] + "/" + dataArr [2], dataArr [0]};
						}
					} else if (i == 3) {
						selectStr = "@+@+@";
						needStrArr = new string[]{dataArr [0], dataArr [1], dataArr [2]};
						isAverage = true;
					}
				}
				upText = dataArr [3];
				initGoNum = 2;
			} else if (m_currentLevel == 1) {
				// Level 1: only cards that set initGoNum to 2 are stacked. Card 0 combines the two
				// hourly distances and is the answer in both later steps.
				if (clickNum == 1) {
					if (i == 0) {
						selectStr = "@+@";
						needStrArr = new string[]{dataArr [0] + "/" + dataArr [1], dataArr [0] + "/" + dataArr [2]};
					} else if (i == 1) {
						selectStr = "@+@";
						if (m_currentTest == 0) {
							needStrArr = new string[]{dataArr [1] + dataArr [0], dataArr [2] + dataArr [0]};
						} else {
							needStrArr = new string[]{dataArr [1], dataArr [2]};
						}
					} else if (i == 2) {
						selectStr = "@+@";
						needStrArr = new string[]{dataArr [1], dataArr [2]};
						isAverage = true;
						initGoNum = 2;
					} else if (i == 3) {
						selectStr = "@+@";
						if (m_currentTest == 0) {
							needStrArr = new string[]{dataArr [0] + "/" + dataArr [1], dataArr [2] + dataArr [0]};
						} else {
							needStrArr = new string[]{dataArr [0] + "/" + dataArr [1], dataArr [2]};
						}
					}
				} else if (clickNum == 2) {
					if (i == 0) {
						selectStr = "@+@";
						needStrArr = new string[]{dataArr [0] + "/" + dataArr [1], dataArr [0] + "/" + dataArr [2]};
						initGoNum = 2;
					} else if (i == 1) {
						selectStr = "@+@";
						if (m_currentTest == 0) {
							needStrArr = new string[]{dataArr [1] + dataArr [0], dataArr [2] + dataArr [0]};
						} else {
							needStrArr = new string[]{dataArr [1], dataArr [2]};
						}
					} else if (i == 2) {
						selectStr = "@+@";
						needStrArr = new string[]{dataArr [1], dataArr [2]};
						isAverage = true;
						initGoNum = 2;
					} else if (i == 3) {
						selectStr = "@+@";
						if (m_currentTest == 0) {
							needStrArr = new string[]{dataArr [0] + "/" + dataArr [1], dataArr [2] + dataArr [0]};
						} else {
							needStrArr = new string[]{dataArr [0] + "/" + dataArr [1], dataArr [2]};
						}
					}
				}
				upText = dataArr [0];
			} else if (m_currentLevel == 2) {
				// Level 2: card 0 subtracts the draining rate from the filling rate and is the
				// answer; in the last step it sits under the volume.
				if (clickNum == 1) {
					if (i == 0) {
						selectStr = "@-@";
						needStrArr = new string[]{dataArr [2] + "/" + dataArr [0], dataArr [2] + "/" + dataArr [1]};
					} else if (i == 1) {
						selectStr = "@+@";
						needStrArr = new string[]{dataArr [2] + "/" + dataArr [0], dataArr [2] + "/" + dataArr [1]};
					} else if (i == 2) {
						selectStr = "@+@";
						needStrArr = new string[]{dataArr [2] + "/" + dataArr [0], dataArr [1]};
					} else if (i == 3) {
						selectStr = "@-@";
						needStrArr = new string[]{dataArr [2] + "/" + dataArr [0], dataArr [1]};
					}
				} else if (clickNum == 2) {
					initGoNum = 2;
					if (i == 0) {
						selectStr = "@-@";
						needStrArr = new string[]{dataArr [2] + "/" + dataArr [0], dataArr [2] + "/" + dataArr [1]};
					} else if (i == 1) {
						selectStr = "@+@";
						needStrArr = new string[]{dataArr [2] + "/" + dataArr [0], dataArr [2] + "/" + dataArr [1]};
					} else if (i == 2) {
						selectStr = "@+@";
						needStrArr = new string[]{dataArr [1], dataArr [0]};
						isAverage = true;
					} else if (i == 3) {
						selectStr = "@-@";
						needStrArr = new string[]{dataArr [1], dataArr [0]};
						isAverage = true;
					}
				}
				upText = dataArr [2];
			}
			GameObject go1 = new GameObject (i.ToString ());
			go1.transform.parent = go.transform;
			go1.transform.localPosition = Vector3.zero;
			float c_size = 0.04f;
			if (initGoNum == 1) {
				TextAlign (Section_Prefab.transform.Find ("Font").GetComponent<TextMesh> ().font, 100, new Vector4 (0.14509805f, 0f, 0f, 1f), c_size, "Middle", go1.transform.position, go.transform.GetComponent<SpriteRenderer> ().bounds.size.x, 0f, selectStr, needStrArr, go1);
			} else {
				c_size = 0.03f;
				// Up is created first, so it is child 0; MouseEnter, MouseExit and StartAnimation
				// recognise stacked cards that way.
				GameObject upGo = new GameObject ("Up");
				upGo.transform.parent = go1.transform;
				upGo.transform.localPosition = new Vector3 (0f, 0.32f, 0f);
				if (isAverage) {
					c_size = 0.04f;
					upGo.transform.localPosition = new Vector3 (0f, 0.17f, 0f);
				}
				TextAlign (Section_Prefab.transform.Find ("Font").GetComponent<TextMesh> ().font, 100, new Vector4 (0.14509805f, 0f, 0f, 1f), c_size, "Middle", upGo.transform.position, go.transform.GetComponent<SpriteRenderer> ().bounds.size.x, 0f, upText, needStrArr, upGo);
				GameObject downGo = new GameObject ("Down");
				downGo.transform.parent = go1.transform;
				downGo.transform.localPosition = new Vector3 (0f, -0.12f, 0f);
				GameObject lineGo = Instantiate (Section_Prefab.transform.Find ("Text/Line").gameObject);
				lineGo.name = "Line";
				lineGo.transform.parent = go1.transform;
				lineGo.GetComponent<SpriteRenderer> ().sortingOrder = 4;
				lineGo.transform.localPosition = new Vector3 (0f, 0.15f, 0f);
				if (isAverage) {
					downGo.transform.localPosition = new Vector3 (0f, -0.17f, 0f);
					lineGo.transform.localPosition = Vector3.zero;
				}
				TextAlign (Section_Prefab.transform.Find ("Font").GetComponent<TextMesh> ().font, 100, new Vector4 (0.14509805f, 0f, 0f, 1f), c_size, "Middle", downGo.transform.position, go.transform.GetComponent<SpriteRenderer> ().bounds.size.x, 0f, selectStr, needStrArr, downGo);
				float string_length = 0f;
				foreach (Transform trans1 in downGo.transform) {
					string_length = string_length + trans1.GetComponent<Renderer> ().bounds.size.x;
				}
				// The bar is scaled to the lower text's width plus 0.1 and flattened to half
				// height. A lower text 2.0 wide over a bar 1.0 wide at scale 1 gives x scale 2.1.
				lineGo.transform.localScale = new Vector3 (string_length / lineGo.GetComponent<SpriteRenderer> ().bounds.size.x * lineGo.transform.localScale.x + 0.1f, 0.5f, 0f);
			}

			// Correct cards are 0 and 1 on a two-row step and 0 on one-row steps; on levels above
			// 0 step 1 has one row, so only the first clone is used.
			if ((clickNum == 1 && i < 2) || (clickNum == 2 && i < 1)) {
				GameObject gg1 = Instantiate (go1);
				gg1.transform.parent = parentGo.transform;
				gg1.SetActive (false);
				rightGoList.Add (gg1);
			}
		}
		
		//select rowText;
		int circle_n = 1;
		// Level 0 step 1 has two rows for the two worker pairs; every other later step has one.
		// Rows are placed from y −1.5, below the summary area.
		if (m_currentLevel == 0 && clickNum == 1) {
			circle_n = 2;
		}
		for (int i = 0; i < circle_n; i++) {
			GameObject go = Instantiate (Section_Prefab.transform.Find ("Text").gameObject);
			go.name = i.ToString ();
			go.transform.parent = selectTextGo.transform;
			go.transform.position = new Vector3 (-0.5f, -1.5f - (i * 2), 0f);
			if (m_currentLevel == 0) {
				if (clickNum == 1) {
					if (i == 0) {
						go.transform.Find ("Left").GetComponent<TextMesh> ().text = "甲乙合作需多少天完成?";
						go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
					} else if (i == 1) {
						go.transform.Find ("Left").GetComponent<TextMesh> ().text = "乙丙合作需多少天完成?";
						go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
					}
				} else if (clickNum == 2) {
					go.transform.Find ("Left").GetComponent<TextMesh> ().text = "甲乙丙合作需多少天完成";
					go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
				}
			} else if (m_currentLevel == 1) {
				if (clickNum == 1) {
					if (m_currentTest == 0) {
						go.transform.Find ("Left").GetComponent<TextMesh> ().text = "从相遇点分开跑,\n两车一小时跑的距离是多少千米?";
						go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
					} else {
						go.transform.Find ("Left").GetComponent<TextMesh> ().text = "从相遇点分开跑,\n两车一小时跑的距离是多少?";
						go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
					}
					// The two-line level 1 question needs its Line lowered below the second line.
					go.transform.Find ("Line").localPosition = new Vector3 (0f, -0.45f, 0f);
				} else if (clickNum == 2) {
					go.transform.Find ("Left").GetComponent<TextMesh> ().text = "经过多少小时两车相遇?";
					go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
				}
			} else if (m_currentLevel == 2) {
				if (clickNum == 1) {
					go.transform.Find ("Left").GetComponent<TextMesh> ().text = "A管B管同时开启1小时的注水量是多少?";
					go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
					go.transform.position = new Vector3 (0.5f, -1.55f, 0f);
				} else if (clickNum == 2) {
					go.transform.Find ("Left").GetComponent<TextMesh> ().text = "A管B管同时开启几小时注满水池?";
					go.transform.Find ("Right").GetComponent<TextMesh> ().text = string.Empty;
				}
			}
		}
		
		// Input resumes once the new step is built; the trailing wait only delays the coroutine's
		// end.
		m_duringAnimation = false;
		yield return new WaitForSeconds (1f);
	}
	
	/// <summary>
	/// Reports the result to the base class. On success, progress is tests passed over m_maxTest,
	/// e.g. 1/3 after the first level 0 test or 1/2 on higher levels. A failure leaves
	/// m_currentTest unchanged.
	/// </summary>
	private void Finish ()
	{
		//回答正确时
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (progress);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	private IEnumerator WaitOnFailure ()
	{
		yield return new WaitForSeconds (1f);
		OnTestFinished ();
	}

	private void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure ();
	}
	
	/// <summary>
	/// Destroying parentGo removes everything built for the old test, including answer clones and
	/// panels. BuildSectionUI then rebuilds from dataList[m_currentTest] at step 0.
	/// </summary>
	protected override void NewTest ()
	{
		Destroy (parentGo);
		BuildSectionUI ();
	}
	
	/// <summary>
	/// Restarts the current test from step 0 with the same numbers, since dataList is generated
	/// only once per scene; nothing happens while an animation runs.
	/// </summary>
	private void RedoCurrentTest ()
	{
		if (m_duringAnimation) {
			return;
		}
		if (m_confirmedResult) {
			MouseExit (m_confirmedResult);
		}
		ChangeiOSConfirmButton (false);
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	private void InitBarrier ()
	{
	}
}
