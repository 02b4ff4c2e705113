/*
 * Runs one money-counting scene. It loads prefabs from the section's asset bundle and picks a
 * five-test sequence of coin groups. For each test it lays every group's coins out in one strip
 * and stands four robots in a row. Update slides the strip left in 16-unit jumps until a coin of
 * the current group sits on one of four slots. Pressing an option named s or l sends its coins to
 * the next robot through timed Invoke steps (MoneyMove, MoneyMove1, MoneyMove2). Those steps
 * compare the option's amount with the robot's text and swap in a robot1 or robot2 copy. Four
 * matches end the test through PassY; one mismatch ends it through PassN.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GMTollBridgeMultipleChoiceManager : SectionManager {
	
	GameObject m_robot0;
	
	GameObject m_robot1;
	
	GameObject m_robot2;
	
	GameObject m_text1;
	
	GameObject m_text2;
	
	GameObject m_text3;
	
	GameObject m_text4;
	
	GameObject m_text5;
	
	GameObject m_text6;
	
	GameObject m_back;
	
	GameObject m_coinBorder;
	
	GameObject m_border13;
	
	GameObject m_0036;
	
	GameObject m_0044;
	
	GameObject m_0047;
	
	GameObject m_0780;
	
	GameObject m_0440;
	
	GameObject m_0500;
	
	/// <summary>
	/// Option last pressed or entered. ButtonDownChangeSL and the delayed MoneyMove steps all read
	/// it, so it must not change while m_duringAnimation is set.
	/// </summary>
	GameObject m_obj;
	
	/// <summary>
	/// Empty holder that GraphListMove uses to shift the whole coin strip at once; it is recreated
	/// for each test.
	/// </summary>
	GameObject m_0;
	
	/// <summary>
	/// Number of committed picks in this test. It is raised before the coin animation starts, so
	/// m_click - 1 is the index, 0 to 3, of the robot that receives the coins.
	/// </summary>
	int m_click;
	
	/// <summary>
	/// Amount of the current test's coin group as 元/角 text, written by ChangeMoney and copied onto
	/// the robots.
	/// </summary>
	string m_strText;
	
	/// <summary>
	/// Amount of the picked option, written by MoneyMove3 and compared against the robot's text.
	/// </summary>
	string m_strText1;
	
	bool m_moving;
	
	bool m_enter;
	
	GameObject m_gameobj;
	
	int m_currentTest;
	
	bool m_currentTestIsCorrect;
	
	/// <summary>
	/// While true, MouseActions drops every event, redo included. It is set when a pick is
	/// committed and cleared by the match branch of MoneyMove2, by ButtonDownChangeB and by
	/// NewTest.
	/// </summary>
	bool m_duringAnimation;
	
	int m_currentLevel;
	
	List<int> m_listCurrent = new List<int>();
	
	/// <summary>
	/// Coin-group index for each test, read as m_listCoinNumber[m_currentTest].
	/// </summary>
	List<int> m_listCoinNumber = new List<int>();
	
	/// <summary>
	/// Four copies of robot0, visible from the start. The two lists below hold robot1 and robot2
	/// copies at the same four positions, hidden until a pick is judged.
	/// </summary>
	List<GameObject> m_listRobot = new List<GameObject>();
	
	List<GameObject> m_listRobot1 = new List<GameObject>();
	
	List<GameObject> m_listRobot2 = new List<GameObject>();
	
	/// <summary>
	/// Six coin groups in a fixed order; InitGameVariables only draws indices 0 to 4 from it.
	/// </summary>
	List<GameObject> m_listMoney = new List<GameObject>();
	
	/// <summary>
	/// All coins of all groups in strip order after Extract. m_listMoney3 keeps the same coins in
	/// unswapped order, which Extract reads as its swap source.
	/// </summary>
	List<GameObject> m_listMoney2 = new List<GameObject>();
	
	List<GameObject> m_listMoney3 = new List<GameObject>();
	
	/// <summary>
	/// Coins of the current test's group only; GraphListMove checks these against the slots.
	/// </summary>
	List<GameObject> m_listMoney4 = new List<GameObject>();
	
	GameObject m_robot0Prefabs;
	
	GameObject m_robot1Prefabs;
	
	GameObject m_robot2Prefabs;
	
	GameObject m_textPrefabs;
	
	GameObject m_0Prefabs;
	
	GameObject m_backPrefabs;
	
	GameObject m_border13Prefabs;
	
	GameObject m_0036Prefabs;
	
	GameObject m_0044Prefabs;
	
	GameObject m_0047Prefabs;
	
	GameObject m_0780Prefabs;
	
	GameObject m_0440Prefabs;
	
	GameObject m_0500Prefabs;
	
	int m_coinGroupIndex = 100;
	
	int m_lastCoinGroupIndex = 100;
	
	int m_c = 100;
	
	int m_d = 100;
	
	int m_maxTest = 5;
	
	/// <summary>
	/// InitAllfont has to run before BuildSectionUI, because it sets the font on the text prefab
	/// that BuildSectionUI then copies six times.
	/// </summary>
	void Start() {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		InitAllfont();
		BuildSectionUI();
	}
	
	/// <summary>
	/// Runs every frame, so the strip keeps jumping until a coin of the current group lands on a
	/// slot.
	/// </summary>
	void Update() {
		if (!p_blocked && !m_moving) {
			GraphListMove();
		}
	}
	
	protected override void LoadAssetBundle() {
		m_backPrefabs = p_assetBundle.LoadAsset<GameObject>("back");
		m_border13Prefabs = p_assetBundle.LoadAsset<GameObject>("border13");
		m_0Prefabs = p_assetBundle.LoadAsset<GameObject>("0");
		m_robot0Prefabs = p_assetBundle.LoadAsset<GameObject>("robot0");
		m_robot1Prefabs = p_assetBundle.LoadAsset<GameObject>("robot1");
		m_robot2Prefabs = p_assetBundle.LoadAsset<GameObject>("robot2");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("text");
		m_0036Prefabs = p_assetBundle.LoadAsset<GameObject>("0036");
		m_0044Prefabs = p_assetBundle.LoadAsset<GameObject>("0044");
		m_0047Prefabs = p_assetBundle.LoadAsset<GameObject>("0047");
		m_0780Prefabs = p_assetBundle.LoadAsset<GameObject>("0780");
		m_0440Prefabs = p_assetBundle.LoadAsset<GameObject>("0440");
		m_0500Prefabs = p_assetBundle.LoadAsset<GameObject>("0500");
	}

	/// <summary>
	/// Picks one coin-group index per test, m_maxTest in all. m_lastCoinGroupIndex starts at 100, so the first draw
	/// is always accepted. After that, each draw is retried until it differs from the one before,
	/// so two tests in a row never use the same group. Random.Range with ints excludes the upper
	/// bound, so indices are 0 to 4.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		p_player.transform.position = new Vector2(-8.62f,-2.88f);
		for (int i = 0; i < m_maxTest; i++) {
			m_listCurrent.Add(i);
			do {
				m_coinGroupIndex = Random.Range(0,5);
			} while (m_coinGroupIndex == m_lastCoinGroupIndex);
			m_lastCoinGroupIndex = m_coinGroupIndex;
			m_listCoinNumber.Add(m_lastCoinGroupIndex);
		}
		
	}
	
	/// <summary>
	/// Gathers every child coin of every group into two lists, swaps some pairs in m_listMoney2,
	/// then lays the coins out in one row.
	/// </summary>
	void Extract() {
		for (int q = 0; q < m_listMoney.Count; q++) {
			for (int w = 0; w < m_listMoney[q].transform.childCount; w++) {
				m_listMoney2.Add(m_listMoney[q].gameObject.transform.GetChild(w).gameObject);
				m_listMoney3.Add(m_listMoney[q].gameObject.transform.GetChild(w).gameObject);
			}
		}
		// Reads from m_listMoney3, so each pass is a true swap of e and Count-1-e. For 10 coins at
		// level 0, e runs 0, 2, 4 and swaps 0↔9, 2↔7 and 4↔5; at level 1 the step is 3, giving 0↔9
		// and 3↔6.
		for (int e = 0; e < m_listMoney2.Count/2; e = e + 2 + m_currentLevel) {
			m_listMoney2[m_listMoney2.Count - 1 - e] = m_listMoney2[e];
			m_listMoney2[e] = m_listMoney3[m_listMoney3.Count - 1 - e];
		}
		for (int r = 0; r < m_listMoney2.Count; r++) {
			// Places coins 4 units apart at y 2: index 0 at x -6, 1 at -2, 2 at 2, 3 at 6, and
			// later ones further right. GraphListMove tests for exactly these four x values and
			// for y equal to 2.
			m_listMoney2[r].transform.position = new Vector2(-6 + r*4 , 2);
		}
	}
	
	/// <summary>
	/// The first four characters of the name must be digits, so the "(Clone)" suffix Instantiate
	/// adds is cut off. A name starting 0125 parses to 125, giving j 12 and o 5, so the text is
	/// 12元5角.
	/// </summary>
	void ChangeMoney(GameObject obj) {
		int a = int.Parse(obj.name.Substring(0,4));
		int j = a / 10;
		int o = a - 10*j;
		m_strText = j.ToString() + "元" + o.ToString() + "角";
	}
	
	/// <summary>
	/// Needs m_currentTest below m_maxTest, because it indexes m_listCoinNumber with it.
	/// </summary>
	protected override void BuildSectionUI() {
		p_player.transform.position = new Vector2(-9,-2.88f);
		p_beaconLeft.transform.position = new Vector2(-12,0) ;
			
		m_back = Instantiate(m_backPrefabs,new Vector2(0,0),Quaternion.Euler(0,0,0));
		m_0 = Instantiate(m_0Prefabs,new Vector2(0,0),Quaternion.Euler(0,0,0));
		// The groups are spawned far off at (100,100). Extract then moves their coins into the
		// strip, while the group objects stay off screen.
		m_0036 = Instantiate(m_0036Prefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_listMoney.Add(m_0036);
		m_0044 = Instantiate(m_0044Prefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_listMoney.Add(m_0044);
		m_0047 = Instantiate(m_0047Prefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_listMoney.Add(m_0047);
		m_0780 = Instantiate(m_0780Prefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_listMoney.Add(m_0780);
		m_0440 = Instantiate(m_0440Prefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_listMoney.Add(m_0440);
		m_0500 = Instantiate(m_0500Prefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_listMoney.Add(m_0500);
		// Only the current group's coins go into m_listMoney4, and ChangeMoney below takes the
		// target amount from that same group.
		for (int z = 0; z < m_listMoney[m_listCoinNumber[m_currentTest]].transform.childCount; z++) {
			m_listMoney4.Add(m_listMoney[m_listCoinNumber[m_currentTest]].transform.GetChild(z).gameObject);
		}
		Extract();
		ChangeMoney(m_listMoney[m_listCoinNumber[m_currentTest]]);
		m_text1 = Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_text2 = Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_text3 = Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_text4 = Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));		
		m_text5 = Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));		
		m_text6 = Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));		
		m_robot0 = Instantiate(m_robot0Prefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_robot1 = Instantiate(m_robot1Prefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_robot2 = Instantiate(m_robot2Prefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_robot0.transform.localScale = new Vector3(1,1,1);
		m_robot1.transform.localScale = new Vector3(1,1,1);
		m_robot2.transform.localScale = new Vector3(1,1,1);
		m_text1.GetComponent<TextMesh>().text = m_strText;
		// The robots are still at (100,100) here. The texts get offsets from them (amount 0.4
		// below, a blank text 1.7 above) and are then parented, so each copy made below carries
		// both texts.
		m_text1.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y - 0.4f);
		m_text1.GetComponent<TextMesh>().fontSize = 30;
		m_text3.GetComponent<TextMesh>().text = m_strText;
		m_text3.transform.position = new Vector2(m_robot1.transform.position.x,m_robot1.transform.position.y - 0.4f);
		m_text3.GetComponent<TextMesh>().fontSize = 30;
		m_text5.GetComponent<TextMesh>().text = m_strText;
		m_text5.transform.position = new Vector2(m_robot2.transform.position.x,m_robot2.transform.position.y - 0.4f);
		m_text5.GetComponent<TextMesh>().fontSize = 30;
		m_text1.transform.parent = m_robot0.transform;
		m_text2.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y + 1.7f);
		m_text2.transform.parent = m_robot0.transform;
		m_text3.transform.parent = m_robot1.transform;
		m_text4.transform.position = new Vector2(m_robot1.transform.position.x,m_robot1.transform.position.y + 1.7f);		
		m_text4.transform.parent = m_robot1.transform;
		m_text5.transform.parent = m_robot2.transform;
		m_text6.transform.position = new Vector2(m_robot2.transform.position.x,m_robot2.transform.position.y + 1.7f);		
		m_text6.transform.parent = m_robot2.transform;
			
		// Three robot variants share each of four spots, at x -3, 0, 3 and 6 and y -2.5.
		// Instantiating the templates copies their text children too. The templates themselves
		// stay off screen.
		for (int c = 0; c < 4; c++) {
			GameObject obj = Instantiate(m_robot0); 
			obj.name = "RR0" + c;
			m_listRobot.Add(obj);
			m_listRobot[c].transform.position = new Vector2(-3+c*3,-2.5f);
			GameObject obj1 = Instantiate(m_robot1); 
			obj1.name = "RR1" + c;
			m_listRobot1.Add(obj1);
			m_listRobot1[c].transform.position = new Vector2(-3+c*3,-2.5f);
			GameObject obj2 = Instantiate(m_robot2); 
			obj2.name = "RR2" + c;
			m_listRobot2.Add(obj2);
			m_listRobot2[c].transform.position = new Vector2(-3+c*3,-2.5f);
		}
		// Only the robot0 copies are shown at first; MoneyMove2 switches a spot to its robot1 or
		// robot2 copy.
		for (int z = 0; z < m_listRobot.Count; z++) {
			m_listRobot[z].GetComponent<SpriteRenderer>().enabled = true;
			m_listRobot2[z].GetComponent<SpriteRenderer>().enabled = false;
			m_listRobot1[z].GetComponent<SpriteRenderer>().enabled = false;
		}

	}
	
	/// <summary>
	/// a starts at 4 and drops once for each current-group coin found within 0.1 of a slot x at y
	/// 2. The strip only moves while a is still 4, meaning none of those coins is on a slot.
	/// </summary>
	void GraphListMove() {
	int a = 4;
		for (int i = 0; i < m_listMoney4.Count; i++) {
			if (m_listMoney4[i].transform.position.y == 2) {
				if (m_listMoney4[i].transform.position.x < -5.9f) {
					if (m_listMoney4[i].transform.position.x > -6.1f) {
						a--;
						continue;
					}
				}
				if (m_listMoney4[i].transform.position.x < -1.9f) {
						if (m_listMoney4[i].transform.position.x > -2.1f) {
							a-- ;
							continue;
						}
				}
				if (m_listMoney4[i].transform.position.x < 6.1f) {
							if (m_listMoney4[i].transform.position.x > 5.9f) {
								a-- ;
								continue;
							}
				}
				if (m_listMoney4[i].transform.position.x <2.1f) {
								if (m_listMoney4[i].transform.position.x >1.9f) {
									a-- ;
								}
				}
			}
		}
		if (a == 4) {
			for (int i = 0; i < m_listMoney2.Count; i++) {
					// Setting parent keeps the world position. Parenting, moving m_0 by -16 and
					// unparenting therefore shifts every coin 16 units, four slots, to the left.
					m_listMoney2[i].transform.parent = m_0.transform;
					m_listMoney2[i].transform.parent = m_0.transform;
				}
			m_0.transform.position = new Vector2 (m_0.transform.position.x - 16,m_0.transform.position.y);
			for (int i = 0; i < m_listMoney2.Count; i++) {
					m_listMoney2[i].transform.parent = null;
					m_listMoney2[i].transform.parent = null;
			}
		}
	}
	
	/// <summary>
	/// Spawns a copies of objPrefab into list at sorting order 3. The obj argument is only used as
	/// a scratch variable.
	/// </summary>
	void InItGraph(GameObject obj,int a,List<GameObject> list,GameObject objPrefab) {
		for (int i = 0; i < a ; i++) {
				obj = Instantiate(objPrefab); 
				obj.GetComponent<SpriteRenderer>().sortingOrder = 3;
				obj.name = obj.name + i;
				list.Add(obj);
				for (int q = 0; q < list.Count; q++) {
					if (m_currentLevel != 0) {
						// On each pass every object already in list gets a fresh angle, so earlier
						// copies are re-rolled. The int Range excludes its top, so level 2 gives
						// -30 to 29 degrees.
						list[q].transform.rotation = Quaternion.Euler(0,0,Random.Range(-15*m_currentLevel,15*m_currentLevel));
					}
				}
		}
	}
	
	/// <summary>
	/// m_currentTest is unchanged, so NewTest rebuilds the same coin group.
	/// </summary>
	void RedoCurrentTest() {
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Tablet path: a press on s or l only commits when "up" comes from the same object that got
	/// "down". "b" toggles on "enter" or "down".
	/// </summary>
	void iOSMouseActions (GameObject sender,string eventString) {
		string name = sender.name;
		
		if (name == "s" || name == "l" || name == "b") {
			if (eventString == "enter" || eventString == "down") {
				if (name == "b") {
					m_obj = sender;
					ButtonDownChangeB();
				}
			}
			
			// The down event records m_obj, which the up and exit checks below compare against.
			if (eventString == "down") {
				m_obj = sender;
				m_enter = true;
				if (name == "s" || name == "l") {
					ButtonEnterChangeSL();
				}
			}
			
			if (eventString == "up") {
				if (sender == m_obj) {
					if (name == "s" || name == "l") {
						m_duringAnimation = true;
						m_click++;
						ButtonDownChangeSL();
					}
				}
			}
			
			// A drag off the option clears its highlight and forgets m_obj, so a later up does not
			// commit.
			if (eventString == "exit") {
				if (sender == m_obj) {
					m_enter = false ;
					if (name == "s" || name == "l") {
						ButtonExitChangeSL();
					}
					m_obj = null;
				}
			}
			StartAnimation();
		}
	}
	
	protected override void MouseActions (GameObject sender,string eventString) {
		// Checked before base.MouseActions, so during the coin animation no event reaches the base
		// class either.
		if (m_duringAnimation) {
			return;
		}
		
		base.MouseActions(sender,eventString);
		
		if (p_blocked) {
			return;
		}
		if (m_moving) {
			return;
		}
		
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}
		
		// Status-bar buttons are left to the base class handling.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender,eventString);
		} else {
			string name = sender.name;
			if (name == "s" || name == "l" || name == "b") {
				// Desktop path: m_obj is set on every event. Hovering s or l highlights it,
				// hovering b toggles, and a press on s or l commits at once.
				m_obj = sender;
				if (eventString == "enter") {
					if (name == "s" || name == "l") {
						ButtonEnterChangeSL();
					} else {
						ButtonDownChangeB();
					}
				}
				if (eventString == "down") {
					if (name == "s" || name == "l") {
						m_duringAnimation = true;
						m_click++;
						ButtonDownChangeSL();
					}
				}
				if (eventString == "exit") {
					if (name == "s" || name == "l") {
						ButtonExitChangeSL();
					}
				}			
				StartAnimation();
			}
		}
	}
	
	/// <summary>
	/// Child 0 of an option is its highlight sprite.
	/// </summary>
	void ButtonEnterChangeSL() {
		m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
	}
	
	void ButtonExitChangeSL () {
		m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
	}
	
	/// <summary>
	/// Commits a pick. MoneyMove starts first while m_obj still points at the option. Then both
	/// options under the same parent, and their child 1, lose sprite and collider. The option's
	/// coins under child 2 are drawn at order 10 so they stay on top while flying.
	/// </summary>
	void ButtonDownChangeSL () {
		m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		MoneyMove();
		m_obj.transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
		m_obj.transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
		m_obj.transform.parent.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
		m_obj.transform.parent.GetChild(1).GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
		m_obj.transform.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		m_obj.transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
		m_obj.transform.parent.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
		m_obj.transform.parent.GetChild(0).GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
		for (int q = 0; q < m_obj.transform.GetChild(2).childCount; q++) {
			m_obj.transform.GetChild(2).GetChild(q).GetComponent<SpriteRenderer>().sortingOrder = 10;
		}
	}
	
	/// <summary>
	/// Flies the option's coins to 3.7 above robot m_click - 1 over 1 second. MoneyMove1 is
	/// scheduled to start as that tween ends.
	/// </summary>
	void MoneyMove() {
		for (int i = 0; i < m_obj.transform.GetChild(2).childCount; i++) {
			iTween.MoveTo(m_obj.transform.GetChild(2).GetChild(i).gameObject,iTween.Hash("x",m_listRobot[m_click - 1].transform.position.x+0,"y",m_listRobot[m_click - 1].transform.position.y+3.7f,"time",1,"easetype",iTween.EaseType.linear));
		}
		Invoke("MoneyMove1",1f);
	}
	
	void MoneyMove1() {
		for (int i = 0; i < m_obj.transform.GetChild(2).childCount; i++) {
			// Shrinks the coins to zero while dropping them to 1.5 above the robot over 0.5 s;
			// MoneyMove2 then runs as this ends.
			iTween.ScaleTo(m_obj.transform.GetChild(2).GetChild(i).gameObject,iTween.Hash("x", 0,"y",0,"time",0.5f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(m_obj.transform.GetChild(2).GetChild(i).gameObject,iTween.Hash("x",m_listRobot[m_click - 1].transform.position.x+0,"y",m_listRobot[m_click - 1].transform.position.y+1.5f,"time",0.5f,"easetype",iTween.EaseType.linear));
		}
		Invoke("MoneyMove2",0.5f);
	}

	/// <summary>
	/// Judges the pick. The option's amount is written into the robot copy's child 2 and compared
	/// with the text in its child 1.
	/// </summary>
	void MoneyMove2() {
		for (int i = 0; i < m_obj.transform.GetChild(2).childCount; i++) {
			m_obj.transform.GetChild(2).GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
		}
		m_listRobot[m_click - 1].transform.GetChild(2).transform.position = new Vector2(m_listRobot[m_click - 1].transform.position.x,m_listRobot[m_click - 1].transform.position.y + 1.8f);		
		m_listRobot[m_click - 1].transform.GetChild(2).GetComponent<TextMesh>().fontSize = 20;
		MoneyMove3 ();
		m_listRobot[m_click - 1].transform.GetChild(2).GetComponent<TextMesh>().text = m_strText1;
		m_listRobot[m_click - 1].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;
		// The match branch shows the robot1 copy with the amount, sends the used option to (10,10)
		// and unlocks input for the next pick.
		if (m_listRobot[m_click - 1].transform.GetChild(2).GetComponent<TextMesh>().text == m_listRobot[m_click - 1].transform.GetChild(1).GetComponent<TextMesh>().text ) {
			m_listRobot[m_click - 1].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
			m_listRobot[m_click - 1].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = false;
			m_listRobot2[m_click - 1].transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
			m_listRobot2[m_click - 1].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = false;		
			m_listRobot1[m_click - 1].transform.GetChild(1).GetComponent<TextMesh>().text = m_listRobot[m_click - 1].transform.GetChild(2).GetComponent<TextMesh>().text;
			m_listRobot1[m_click - 1].transform.GetChild(1).GetComponent<TextMesh>().fontSize = 20;
			m_listRobot1[m_click - 1].GetComponent<SpriteRenderer>().enabled = true;		
			m_listRobot1[m_click - 1].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = true;		
			m_listRobot1[m_click - 1].transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
			m_listRobot[m_click - 1].GetComponent<SpriteRenderer>().enabled = false;
			m_listRobot2[m_click - 1].GetComponent<SpriteRenderer>().enabled = false;
			m_obj.transform.parent.transform.position = new Vector2(10,10);
			m_duringAnimation = false;
			// After the fourth match, input stays locked, robot0 colliders are turned off and the
			// robot1 copies walk to x 10 at speed 5 before PassY runs 2 s later.
			if (m_click == 4) {
				m_duringAnimation = true;
				for (int i = 0; i < m_listRobot1.Count; i++) {
					m_listRobot[i].GetComponent<BoxCollider2D>().enabled = false;
					iTween.MoveTo(m_listRobot1[i].gameObject,iTween.Hash("x",10,"speed",5,"easetype",iTween.EaseType.linear));
				}
				Invoke("PassY",2);
			}
		} else {
			// Mismatch: the robot2 copy shows the picked amount. m_duringAnimation stays true, so
			// input stays locked until NewTest.
			m_listRobot[m_click - 1].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
			m_listRobot2[m_click - 1].transform.GetChild(1).GetComponent<TextMesh>().text = m_listRobot[m_click - 1].transform.GetChild(2).GetComponent<TextMesh>().text;
			m_listRobot2[m_click - 1].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = true;
			m_listRobot2[m_click - 1].transform.GetChild(1).GetComponent<TextMesh>().fontSize = 20;
			m_listRobot[m_click - 1].GetComponent<SpriteRenderer>().enabled = false;
			m_listRobot2[m_click - 1].GetComponent<SpriteRenderer>().enabled = true;
			Invoke("PassN",1);
		}
	}
	
	/// <summary>
	/// Unlike ChangeMoney this parses the parent's whole name, which must be only digits; a parent
	/// named 125 yields 12元5角.
	/// </summary>
	void MoneyMove3 () {
		int a = int.Parse(m_obj.transform.parent.name);
		int j = a / 10;
		int o = a - 10*j;
		m_strText1 = j.ToString() + "元" + o.ToString() + "角";
	}
	
	void ButtonDownChangeB () {
		// Toggles between children 0 and 1 of the option's grandparent. Whichever is hidden is
		// shown with its collider, its child 1 and the coins under its child 2, and the other is
		// hidden. If both are visible, nothing changes.
		if (m_obj.transform.parent.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled == false ) {
			m_obj.transform.parent.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			m_obj.transform.parent.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
			m_obj.transform.parent.parent.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			m_obj.transform.parent.parent.GetChild(1).GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
			for (int z = 0; z < m_obj.transform.parent.parent.GetChild(1).GetChild(2).childCount; z++) {
				m_obj.transform.parent.parent.GetChild(1).GetChild(2).GetChild(z).GetComponent<SpriteRenderer>().enabled = false;
			}
			m_obj.transform.parent.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			m_obj.transform.parent.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
			m_obj.transform.parent.parent.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			m_obj.transform.parent.parent.GetChild(0).GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
			for (int z = 0; z < m_obj.transform.parent.parent.GetChild(0).GetChild(2).childCount; z++) {
				m_obj.transform.parent.parent.GetChild(0).GetChild(2).GetChild(z).GetComponent<SpriteRenderer>().enabled = true;
			}
		} else if (m_obj.transform.parent.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled == false ) {
			m_obj.transform.parent.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			m_obj.transform.parent.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
			m_obj.transform.parent.parent.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			m_obj.transform.parent.parent.GetChild(1).GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
			for (int z = 0; z < m_obj.transform.parent.parent.GetChild(1).GetChild(2).childCount; z++) {
				m_obj.transform.parent.parent.GetChild(1).GetChild(2).GetChild(z).GetComponent<SpriteRenderer>().enabled = true;
			}
			m_obj.transform.parent.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_obj.transform.parent.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
			m_obj.transform.parent.parent.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			m_obj.transform.parent.parent.GetChild(0).GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
			for (int z = 0; z < m_obj.transform.parent.parent.GetChild(0).GetChild(2).childCount; z++) {
				m_obj.transform.parent.parent.GetChild(0).GetChild(2).GetChild(z).GetComponent<SpriteRenderer>().enabled = false;
			}
		}
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Changes the prefab asset itself, so every text instantiated afterwards uses the Chinese
	/// font.
	/// </summary>
	void InitAllfont() {
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	
	/// <summary>
	/// Destroys every object of the test, clears all lists and resets the input flags and m_click
	/// before rebuilding. m_currentTest is not changed here.
	/// </summary>
	protected override void NewTest() {
		Destroy(m_0036);
		Destroy(m_0044);
		Destroy(m_0047);
		Destroy(m_0780);
		Destroy(m_0440);
		Destroy(m_0500);
		Destroy(m_robot0);
		Destroy(m_robot1);
		Destroy(m_robot2);
		Destroy(m_text1);
		Destroy(m_text2);
		Destroy(m_text3);
		Destroy(m_text4);
		Destroy(m_text5);
		Destroy(m_text6);
		Destroy(m_border13);
		Destroy(m_0);
		Destroy(m_back);
		Destroy(m_coinBorder);
		DesstroyList(m_listRobot);
		DesstroyList(m_listRobot1);
		DesstroyList(m_listRobot2);
		DesstroyList(m_listMoney);
		DesstroyList(m_listMoney3);
		DesstroyList(m_listMoney2);
		DesstroyList(m_listMoney4);
		m_enter = false;
		m_moving = false;
		m_duringAnimation = false;
		m_click = 0;
		m_strText = null;
		m_strText1 = null;
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}
	
	/// <summary>
	/// Clearing after Destroy leaves the list empty, so the next BuildSectionUI can index its new
	/// entries from 0.
	/// </summary>
	void DesstroyList (List<GameObject> list) {
		for (int i = 0; i < list.Count; i++) {
			Destroy(list[i]);
		}
		list.Clear();
	}
	
	void UpdatePlayerOnFailure () {
		base.UpdatePlayerOnFailure();
	}
	
	void StartAnimation () {
		
	}
	
	/// <summary>
	/// Only a correct test advances m_currentTest; a failure reports without moving on.
	/// </summary>
	void Finish () {
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Float casts keep the ratio from truncating to 0; after the second correct test p is
			// 2 / 5 = 0.4.
			float p = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(p);
		}
		else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Coroutine, so it has to be started with StartCoroutine; it waits 1 second before
	/// OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure () {
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}
	
	void PassY () {
		p_player.transform.position = new Vector2(-8.62f,-2.88f);
		m_currentTestIsCorrect = true;
		Finish();
	}
	void PassN () {
		p_player.transform.position = new Vector2(-8.62f,-2.88f);
		// Places the middle beacon 1 unit left of the first robot0 copy, which stands at
		// (-3,-2.5), giving (-4,-2.5).
		p_beaconMiddle.transform.position = new Vector2(m_listRobot[0].transform.position.x - 1,m_listRobot[0].transform.position.y);
		m_currentTestIsCorrect = false;
		Finish();
	}
}
