/*
 * Runs a number-line rounding exercise in Unity. Six random targets are generated, and for each
 * one a digit label appears at the top with a ruler of eleven numbered ticks below it. Picking a
 * tick copies its value as blue digits and tweens them up to the label. JudgeNum then chooses a
 * coroutine by m_state that compares the digit texts: a match zooms the ruler ten-fold through
 * ResetScene and SetMouseActions, and a mismatch goes through AddError and MoveErrorText. Both
 * paths end in ToFinish and Finish, which report to the base SectionManager, while on levels 2 and
 * 3 a pair of hands can shift the ruler through MoveScene and SetGlideControl.
 */
using UnityEngine;
using System;
using System.Collections;					// Required to use Arrays and other Collections
using System.Collections.Generic; // Requred to use Lists and Dictionaries

/// <summary>
/// Tween callbacks are passed as strings together with onCompleteTarget: JudgeNum, MoveErrorText,
/// ToFinish, Finish, SetMouseActions and SetGlideControl. Renaming any of these private methods
/// breaks the animation chain without a compile error.
/// </summary>
public class RoundingThreeDigitNumbersNumberLineJourneyZoomManager : SectionManager {
	private GameObject m_walkingPath;									// 小女孩行走的路
	
	private GameObject m_labelNum;										// 三个label
	private GameObject m_moveText;										// label直接移动情况
	private GameObject m_errorText;										// 错误的情况

	/// <summary>
	/// The ruler that currently takes clicks. ResetScene and MoveScene build its replacement in
	/// m_tempLines, and SetMouseActions or SetGlideControl destroys this one and takes the
	/// replacement over.
	/// </summary>
	private GameObject m_lines;
	private GameObject m_tempLines;  									// 过渡时用到的lines
	private GameObject m_upRect;											// 上色条
	private GameObject m_downRect;										// 底端白条
	/// <summary>
	/// The picture shown above the ruler. Zoom and slide steps replace it with m_tempSprite or
	/// m_tempSpriteBK once their tweens finish.
	/// </summary>
	private GameObject m_spriteBK;
	private GameObject m_tempSpriteBK;								// 过渡时用到的spriteBK
	private GameObject m_tempSprite;										// 过渡时用到的temp
	private GameObject m_guide;

	/// <summary>
	/// Root for the ruler, guide, bottom strip and background sprites. Tweening or destroying it
	/// moves or clears all of them at once, which is how ToFinish lifts the scene and NewTest tears
	/// it down.
	/// </summary>
	private GameObject m_parent;											// 用以移动缩放者

	private GameObject m_glideControl;								// 滑动控制条内容
	private GameObject m_leftHand;										// 左手
	private GameObject m_rightHand;										// 右手
	private GameObject m_middleRect;									// 中间矩形
	private GameObject m_barBg;												// 外围白条

	private int m_maxTest = 	6;											// 题目数
	private int m_currentTest;												// 当前题目
	/// <summary>
	/// Slides left for this question. MouseDown hides the middle-rect child named after the current
	/// count and then decrements it. SetGlideControl shows the hands again only while the count is
	/// above zero, so five slides at most.
	/// </summary>
	private int m_glideControlNum = 5;								// 滑动控制条滑动次数
	/// <summary>
	/// BuildSectionUI sets this to true. AddError clears it, and RedoCurrentTest clears it after
	/// rebuilding, so Finish reports the question as failed.
	/// </summary>
	private bool m_currentTestIsCorrect;							// 当前题目是否正确
	/// <summary>
	/// Input lock. MouseDown and the tablet confirm set it. SetMouseActions, SetGlideControl and
	/// NewTest clear it. While it is set, MouseActions drops every event before the base class sees
	/// it.
	/// </summary>
	private bool m_duringAnimation;										// 当前过渡是否进行中
	
	private int m_currentLevel;												// 题目难度
	private int[] m_Num;															// 题目中的数值
	/// <summary>
	/// The zoom stage is a string compared literally in JudgeNum, ResetScene and SetMouseActions.
	/// ResetScene steps it "1000" to "100" to "10" to "1", and MouseDown forces "1" when a whole
	/// tick is clicked.
	/// </summary>
	private string m_state;														// 表示放大至哪儿，有1000、100、10、1四种
	/// <summary>
	/// Read from the clicked tick's label through StringToInt, so a label of "1,000" becomes 1000
	/// before it is split into digits.
	/// </summary>
	private int m_clickNum;														// 点击的数值
	private int[] m_randMindNum;											// 随机产生的数值，用来做floatLines的4个值的
	
	private GameObject m_walkingPathPrefab;						// 小女孩行走的路的prefab
	private GameObject m_labelPrefab;									// 上面的label的prefab
	private GameObject m_linesPrefab;									// lines的prefab
	private GameObject m_upRectPrefab;  							// 上色条的prefab
	private GameObject m_downRectPrefab;  						// 底端白条的prefab
	private GameObject m_spritePrefab;										// sprite的prefab
	private GameObject m_guidePrefab;											// guide的prefab
	private GameObject m_middleRectPrefab;								// 中间矩形的prefab
	private GameObject m_leftHandPrefab;									// 左手的prefab
	private GameObject m_rightHandPrefab;									// 右手的prefab
	private GameObject m_barBgPrefab;											// 外围白条的prefab
	private GameObject m_thousandSpritePrefabs;								// 最外层千位数过渡用到的所有图片
	private GameObject m_hundredSpritePrefabs;								// 百位数过渡用的prefab所有图片

	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// On tablets, the last object that received "enter" or "down". The confirm button acts on it.
	/// </summary>
	private GameObject m_confirmedResult;
		
	/// <summary>
	/// The order matters: prefabs must be loaded and m_Num filled before BuildSectionUI reads them
	/// for question 0.
	/// </summary>
	void Start() {
		base.BuildCommonUI();
		
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	void Update() {
	}

	/// <summary>
	/// Fonts are set on the loaded prefab assets themselves, so every later Instantiate of a label
	/// or ruler inherits them. Both the TextMesh font and the MeshRenderer material are replaced
	/// because a TextMesh draws with its font's material.
	/// </summary>
	protected override void LoadAssetBundle() {
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
		
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
		
		m_labelPrefab = p_assetBundle.LoadAsset<GameObject>("label");
		m_labelPrefab.GetComponent<TextMesh>().font = chineseFont;
		m_labelPrefab.GetComponent<MeshRenderer>().material = chineseFont.material;
		m_labelPrefab.transform.Find("one").GetComponent<TextMesh>().font = chineseFont;
		m_labelPrefab.transform.Find("one").GetComponent<MeshRenderer>().material = chineseFont.material;
		m_labelPrefab.transform.Find("ten").GetComponent<TextMesh>().font = chineseFont;
		m_labelPrefab.transform.Find("ten").GetComponent<MeshRenderer>().material = chineseFont.material;
		m_labelPrefab.transform.Find("ten").Find("one").GetComponent<TextMesh>().font = chineseFont;
		m_labelPrefab.transform.Find("ten").Find("one").GetComponent<MeshRenderer>().material = chineseFont.material;
		m_labelPrefab.transform.Find("hundred").GetComponent<TextMesh>().font = chineseFont;
		m_labelPrefab.transform.Find("hundred").GetComponent<MeshRenderer>().material = chineseFont.material;
		m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<TextMesh>().font = chineseFont;
		m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<MeshRenderer>().material = chineseFont.material;
		m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<TextMesh>().font = chineseFont;
		m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<MeshRenderer>().material = chineseFont.material;
		m_labelPrefab.transform.Find("thousand").GetComponent<TextMesh>().font = chineseFont;
		m_labelPrefab.transform.Find("thousand").GetComponent<MeshRenderer>().material = chineseFont.material;
		m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<TextMesh>().font = chineseFont;
		m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<MeshRenderer>().material = chineseFont.material;
		m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<TextMesh>().font = chineseFont;
		m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<MeshRenderer>().material = chineseFont.material;
		m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<TextMesh>().font = chineseFont;
		m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<MeshRenderer>().material = chineseFont.material;
		
		m_linesPrefab = p_assetBundle.LoadAsset<GameObject>("lines14");
		// The ruler prefab has whole ticks named "0" to "10", each with a "Num" text child. The 11
		// passes cover each one.
		for(int i=0; i<=10; i++) {
			m_linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font = chineseFont;
			m_linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material = chineseFont.material;
		}
		
		m_upRectPrefab = p_assetBundle.LoadAsset<GameObject>("UpRect");
		m_downRectPrefab = p_assetBundle.LoadAsset<GameObject>("DownRect");
		m_spritePrefab = p_assetBundle.LoadAsset<GameObject>("sprite");
		m_guidePrefab = p_assetBundle.LoadAsset<GameObject>("guide");
		m_middleRectPrefab = p_assetBundle.LoadAsset<GameObject>("MiddleRect");
		m_leftHandPrefab = p_assetBundle.LoadAsset<GameObject>("LeftHand");
		m_rightHandPrefab = p_assetBundle.LoadAsset<GameObject>("RightHand");
		m_thousandSpritePrefabs = p_assetBundle.LoadAsset<GameObject>("Thousand");
		m_hundredSpritePrefabs = p_assetBundle.LoadAsset<GameObject>("Hundred");
		m_barBgPrefab = p_assetBundle.LoadAsset<GameObject>("BarBg");
	}
	
	/// <summary>
	/// Fills m_Num with one target per question. Random.Range excludes its upper bound for ints, so
	/// level 0 gives 0 to 99 and every other level gives 100 to 999.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_Num = new int[m_maxTest];
		m_randMindNum = new int[m_maxTest];
		for(int i=0; i<m_maxTest; i++) {
			if(m_currentLevel == 0) {
				// 傻瓜级随机产生两位数
				m_Num[i]  = UnityEngine.Random.Range(0, 100);
			} else {
				// 初级中级高级随机产生三位数
				m_Num[i]  = UnityEngine.Random.Range(100, 1000);
			}
			// Only the previous entry is compared. Stepping i back makes the loop redraw that
			// slot, e.g. 412 followed by 412 is replaced before the loop moves on, but equal
			// values further apart are kept.
			if(i>0 && m_Num[i] == m_Num[i-1]) {
				// 当出现重复时，如重新产生
				i--;
			}
		}
	}
	
	//BuildSectionUI()建立这个section的所有UI
	protected override void BuildSectionUI() {
		// 这里设置背景图
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("BG");
		
		// The confirm button stays hidden until iOSMouseActions records a selection.
		ChangeiOSConfirmButton(false);
		
		m_barBg = GameObject.Instantiate(m_barBgPrefab);
		
		// 设置小女孩行走的路
		if(m_walkingPath == null) {
			// 顶端白色
			m_upRect = GameObject.Instantiate(m_upRectPrefab);
			// The top strip and walking path are created on the first build only. Rebuilds from
			// NewTest reuse them and just hide the path again until ToFinish shows it.
			m_upRect.transform.position = new Vector3(0.0f, 4.3f, 0.0f);
			
			m_walkingPath = GameObject.Instantiate(m_walkingPathPrefab);
			m_walkingPath.transform.Find("walking").gameObject.SetActive(false);
			m_walkingPath.transform.localScale = new Vector3(1f, 1f, 1f);
			m_walkingPath.transform.position = new Vector3(0, -4.95f, 0);
		}
		m_walkingPath.SetActive(false);
		
		// 设置小女孩的位置
		p_player.transform.position = new Vector3(
		    -8.6f,
		    m_walkingPath.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y / 2.0f - 0.16f, 
			0.0f);
		// The player was placed with its centre half its rendered height, less 0.16, above the
		// path's y. It stays hidden until Finish activates it.
		p_player.SetActive(false);
		
		// 重新设置当前点击滑动次数
		m_glideControlNum = 5;
		
		//将当前题目设置为正确
		m_currentTestIsCorrect = true;
		
		// 组合当前需要放大的对象
		m_parent = new GameObject("Parent");
		
		// Hands exist only on levels 2 and 3. Elsewhere m_glideControl is null, so the
		// "m_glideControl &&" checks in the mouse handlers fall through to the ruler branch.
		if(m_currentLevel > 1 && m_currentLevel < 4) {
			// 如果关卡选择为简单笔算题和挑战赛（对于非简单笔算题和挑战赛来说，滑动控制条为无）
			m_glideControl = new GameObject("Glide");
			
			//滑动控制条中间白矩形
			m_middleRect = GameObject.Instantiate(m_middleRectPrefab);
			m_middleRect.transform.position = new Vector3(0, 4.2f, 0);
			m_middleRect.transform.SetParent(m_glideControl.transform);
			
			// 创建左手
			m_leftHand = GameObject.Instantiate(m_leftHandPrefab);
			m_leftHand.name = "LeftHand";
			m_leftHand.transform.position = new Vector3(-8f, 3.75f, 0f);
			m_leftHand.transform.SetParent(m_glideControl.transform);
			// The 2D collider plus OnMouseAction makes the hand raise the "enter", "exit" and
			// "down" events that reach MouseActions. The "enter" child is its hover highlight,
			// which stays off until MouseEnter.
			m_leftHand.AddComponent<BoxCollider2D>();
			m_leftHand.AddComponent<OnMouseAction>();
			m_leftHand.transform.Find("enter").gameObject.SetActive(false);
			
			// 创建右手
			m_rightHand = GameObject.Instantiate(m_rightHandPrefab);
			m_rightHand.name = "RightHand";
			m_rightHand.transform.position = new Vector3(8f, 3.75f, 0f);
			m_rightHand.transform.SetParent(m_glideControl.transform);
			m_rightHand.AddComponent<BoxCollider2D>();
			m_rightHand.AddComponent<OnMouseAction>();
			m_rightHand.transform.Find("enter").gameObject.SetActive(false);
		}
		
		// 创造三个label，用来标识现在的层级
		m_labelNum = new GameObject("labelNum");
		
		// Values from InitGameVariables are at most 999, so this branch and its "1000" state are
		// not reached with the ranges generated here; an m_Num of exactly 1000 falls to the next
		// branch.
		if(m_Num[m_currentTest] > 1000) {
			// 创造千位数label
			if(m_currentLevel == 4) {
				m_state = "1000";
			} else {
				m_state = "100";
			}
			
			GameObject tempThousand = GameObject.Instantiate(m_labelPrefab.transform.Find("thousand").gameObject);
			tempThousand.SetActive(true);
			tempThousand.name = "thousand";
			tempThousand.transform.position = new Vector3(-1.2f, 0, 0);
			tempThousand.GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 1000).ToString() + ",";
			tempThousand.transform.Find("hundred").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 1000 / 100).ToString();
			tempThousand.transform.Find("ten").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 100 / 10).ToString();
			tempThousand.transform.Find("one").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 10).ToString();
			tempThousand.transform.SetParent(m_labelNum.transform);
			tempThousand.transform.Find("hundred").SetParent(m_labelNum.transform);
			tempThousand.transform.Find("ten").SetParent(m_labelNum.transform);
			tempThousand.transform.Find("one").SetParent(m_labelNum.transform);
		} else if(m_Num[m_currentTest] >= 100) {
			m_state = "100";
			
			// 创造百位数label
			GameObject tempHundred = GameObject.Instantiate(m_labelPrefab.transform.Find("hundred").gameObject);
			tempHundred.SetActive(true);
			tempHundred.name = "hundred";
			tempHundred.transform.position = new Vector3(-0.56f, 0, 0);
			// For 347 the label reads 347/100 = 3, 347%100/10 = 4 and 347%10 = 7.
			tempHundred.GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 100).ToString();
			tempHundred.transform.Find("ten").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 100 / 10).ToString();
			tempHundred.transform.Find("one").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 10).ToString();
			// Detaching the digit children leaves "hundred", "ten" and "one" as direct children of
			// m_labelNum. That is where the Judge coroutines and MoveErrorText look them up by
			// name.
			tempHundred.transform.SetParent(m_labelNum.transform);
			tempHundred.transform.Find("ten").SetParent(m_labelNum.transform);
			tempHundred.transform.Find("one").SetParent(m_labelNum.transform);
		} else if(m_Num[m_currentTest] >= 10) {
			m_state = "10";
			
			// 创造十位数label
			GameObject tempTen = GameObject.Instantiate(m_labelPrefab.transform.Find("ten").gameObject);
			tempTen.SetActive(true);
			tempTen.name = "ten";
			tempTen.transform.position = new Vector3(-0.28f, 0, 0);
			tempTen.GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 10).ToString();
			tempTen.transform.Find("one").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 10).ToString();
			tempTen.transform.SetParent(m_labelNum.transform);
			tempTen.transform.Find("one").SetParent(m_labelNum.transform);
		} else {
			// A single-digit target still starts at stage "10" with only a "one" label. JudgeTen
			// adds a hidden "ten" label later so the tens comparison has something to match.
			m_state = "10";
			
			// 创造个位数label，直接从10开始初始化
			GameObject tempOne = GameObject.Instantiate(m_labelPrefab.transform.Find("one").gameObject);
			tempOne.SetActive(true);
			tempOne.name = "one";
			tempOne.transform.position = new Vector3(0.28f, 0, 0);
			tempOne.GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
			tempOne.transform.SetParent(m_labelNum.transform);
		}
		// The label row sits at y 4.3, the height that matched digits tween to in the Judge
		// coroutines and AddError.
		m_labelNum.transform.position = new Vector3(0, 4.3f, 0);
		
		// 底端白条
		m_downRect = GameObject.Instantiate(m_downRectPrefab);
		m_downRect.transform.position = new Vector3(0, -3.7f, 0);
		m_downRect.transform.SetParent(m_parent.transform);
		
		// guide，即指示数轴附近的详细数值的绿色矩形块
 		m_guide = GameObject.Instantiate(m_guidePrefab);
		m_guide.SetActive(false);
		m_guide.transform.SetParent(m_parent.transform);
		
		// 创造一组线段，用以放大
		m_lines = GameObject.Instantiate(m_linesPrefab);
		m_lines.transform.position = new Vector3(0,-2.6f, 0);
		m_lines.GetComponent<SpriteRenderer>().sortingOrder = 3;
		
		// 设置线段的排序
		for(int i=0; i<11; i++) {
			m_lines.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 3;
			
			if(m_Num[m_currentTest] >= 1000) {
				m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.04f;
				
				// 这是用来分类设置数值的
				if(m_currentLevel < 4) {
					if(m_currentLevel == 1) {
						// 对于中级题，只显示百、十位，顶端部分显示千、百、十、个位数，更详细
						m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i*100);
					} else if(m_currentLevel == 2) {
						m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(m_randMindNum[m_currentTest] * 1000 + i*100);
					} else {
						m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(m_randMindNum[m_currentTest] * 100 + i*100);
					}
				} else {
					m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i*1000);
				}	
			} else if( m_Num[m_currentTest] >= 100) {
				// A three-digit target starts on a 0 to 1,000 ruler in steps of 100. IntToString
				// makes tick 10 read "1,000".
				m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i*100);
			} else {
				// Smaller targets start on a 0 to 100 ruler in steps of 10.
				m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i*10);
			}
		}
		m_lines.transform.SetParent(m_parent.transform);
		
		// 这里解决的是选择10的时候，到100时设置相应的标底照片
		int temp = StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>().text) / 1000;
		if(m_currentLevel == 0) 
			m_spriteBK = GameObject.Instantiate(m_spritePrefab.transform.Find("0").gameObject);
		else if (m_currentLevel == 1)
			m_spriteBK = GameObject.Instantiate(m_spritePrefab.transform.Find("spriteBK").gameObject);
		else if(m_currentLevel < 4)
			m_spriteBK = GameObject.Instantiate(m_thousandSpritePrefabs.transform.Find(temp.ToString()).gameObject);
		else
			m_spriteBK = GameObject.Instantiate(m_thousandSpritePrefabs.transform.Find("5_0").gameObject);
		m_spriteBK.transform.localScale = new Vector3(1, 1, 0);
		m_spriteBK.transform.position = new Vector3(0, 0.8f, 0);
		m_spriteBK.transform.SetParent(m_parent.transform);
			
		// 设置滑动条中的左右手初始化
		if(m_currentLevel > 1 && m_currentLevel < 4) {
			// The left hand is hidden while the ruler starts below 1,000, and the right hand once
			// the last tick reaches 10,000. A 0 to 1,000 ruler therefore shows only the right
			// hand.
			if(StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>().text) < 1000) {
				// 设置左手关闭
				m_leftHand.SetActive(false);
			} else {
				// 设置左手为开启
				m_leftHand.SetActive(true);
			}
			if(StringToInt(m_lines.transform.Find("10").Find("Num").GetComponent<TextMesh>().text) >= 10000) {
				// 设置右手为关闭
				m_rightHand.SetActive(false);
			} else {
				// 设置右手为开启
				m_rightHand.SetActive(true);
			}
		}
		
		// 对于非挑战赛，消除10.5这个label
		if(m_currentLevel != 3) {
			 // The "10.5" half tick past the end of the ruler stays clickable only on level 3.
			 m_lines.transform.Find("10.5").gameObject.SetActive(false);
		}

		// ToFinish later tweens this y from -0.8 to 0.2.
		m_parent.transform.localPosition = new Vector3(0.0f, -0.8f, 0.0f);
	}
	
	/// <summary>
	/// ios mouse action control func.
	/// </summary>
	/// <param name='sender'>
	/// Sender.
	/// </param>
	/// <param name='eventString'>
	/// Event string.
	/// </param>
	private void iOSMouseActions(GameObject sender, string eventString) {
		// Tablet input takes two steps. An "enter" previews the object, stores it and shows the
		// confirm button. A "down" on the confirm button then runs MouseDown on the stored object.
		if(sender != p_iOSConfirmButton) {
			if(eventString == "enter") {
				// This path handles no exit events, so a hand highlighted by an earlier selection
				// is switched off here before the new one is previewed.
				if(m_confirmedResult 
					&& m_glideControl
					&& m_confirmedResult.transform.parent == m_glideControl.transform) {
					// reset it
					m_confirmedResult.transform.Find("enter").gameObject.SetActive(false);
				}
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}

			if(eventString == "down") {
				m_confirmedResult = sender;
			}
		}
		if(sender == p_iOSConfirmButton && eventString == "down") {
			m_duringAnimation = true;
			MouseDown(m_confirmedResult);
			ChangeiOSConfirmButton(false);
		}
	}
	
	/// <summary>
	/// 对鼠标操作的整体控制
	/// </summary>
	/// <param name='sender'>
	/// Sender.
	/// </param>
	/// <param name='eventString'>
	/// Event string.
	/// </param>
	protected override void MouseActions(GameObject sender,string eventString) {
		// Checked before the base class runs, so redo and status-bar presses are also ignored
		// during a tween chain.
		if(m_duringAnimation) {
			return;
		}
		
		base.MouseActions(sender, eventString);
		
		if(p_blocked) {
			return;
		}
		
		if(sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}

		// 对部分区域不做事件响应设置
		if(sender.transform.parent == p_statusBar.transform) {
			// 对状态部分不做事件响应设置
			return;
		}

		// Tablets route through the two-step confirm flow, while the desktop maps each event
		// straight to its handler.
		if(ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		} else {
			if(eventString == "enter") {
				MouseEnter(sender);
			}
			if(eventString=="exit") {
				MouseExit(sender);
			}
			if(eventString=="down") {
				MouseDown(sender);
			}
		}
	}

	
	/// <summary>
	/// 判断鼠标点击时的相应动作
	/// </summary>
	/// <param name='sender'>
	/// Sender.
	/// </param>
	private void MouseDown(GameObject sender) {
		// Locks input before either branch starts its tweens. The lock is released by
		// SetGlideControl, SetMouseActions or NewTest.
		m_duringAnimation = true;
		// 对滑动控制条中的点击作出相应反映
		if(m_glideControl && sender.transform.parent == m_glideControl.transform) {
			// Hides one indicator in the middle rect, found by the remaining count ("5" on the
			// first slide), then counts down.
			m_middleRect.transform.Find(m_glideControlNum.ToString()).gameObject.SetActive(false);
			--m_glideControlNum;
			// 点击后不可点击，在delay一段时间后使之消失
			m_glideControl.SetActive(false);
			m_guide.SetActive(false);
			
			// 根据点击需要向左或向右进行滑动
			MoveScene(sender.name);
		} else {
			// 当点击了除滑动条之外的地方时，销毁滑动条
			if(m_glideControl) {
				// Any click on the ruler removes the slide control for the rest of the question,
				// so sliding is only possible before the first answer.
				Destroy(m_glideControl);
			}
			
			// 获取点击的数值
			m_clickNum = StringToInt(m_lines.transform.Find(((int)float.Parse(sender.name, System.Globalization.CultureInfo.InvariantCulture)).ToString()).Find("Num").GetComponent<TextMesh>().text);
			
			// 如果字符串长度超过2，则是在中间滑动过来的，即非标准线段，对于非标准线段，按个位数来处理
			if(sender.name.Length > 2) {
				// 对于点击不同数轴选项时，采坐相应的状态变成处理
			} else {
				// Whole ticks are named "0" to "10" and half ticks have longer names such as
				// "3.5". The label is read from the whole tick below through the int cast, so
				// "3.5" reads tick 3. A whole tick forces stage "1", which sends the click to
				// JudgeOne for a full-number check. A half tick keeps the current stage, so the
				// matching Judge method can zoom in.
				if(m_state != "1") {
					m_state = "1";
				}
			}
			
			// A blue copy of the clicked value, laid out with the same digit children as
			// m_labelNum so the Judge methods can compare them name by name.
			m_moveText = new GameObject("MoveText");
			
			if(m_Num[m_currentTest] > 1000) {
				GameObject tempThousand = GameObject.Instantiate(m_labelPrefab.transform.Find("thousand").gameObject);
				tempThousand.SetActive(true);
				tempThousand.name = "thousand";
				tempThousand.transform.position = new Vector3(-1.2f, 0, 0);
				tempThousand.GetComponent<TextMesh>().text = (m_clickNum / 1000).ToString() + ",";
				tempThousand.GetComponent<TextMesh>().color = Color.blue;
				tempThousand.transform.Find("hundred").GetComponent<TextMesh>().text = (m_clickNum % 1000 / 100).ToString();
				tempThousand.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
				tempThousand.transform.Find("ten").GetComponent<TextMesh>().text = (m_clickNum % 100 / 10).ToString();
				tempThousand.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
				tempThousand.transform.Find("one").GetComponent<TextMesh>().text = (m_clickNum % 10).ToString();
				tempThousand.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
				tempThousand.transform.SetParent(m_moveText.transform);
				tempThousand.transform.Find("hundred").SetParent(m_moveText.transform);
				tempThousand.transform.Find("ten").SetParent(m_moveText.transform);
				tempThousand.transform.Find("one").SetParent(m_moveText.transform);
			} else if(m_Num[m_currentTest] >= 100) {
				GameObject tempHundred = GameObject.Instantiate(m_labelPrefab.transform.Find("hundred").gameObject);
				tempHundred.SetActive(true);
				tempHundred.name = "hundred";
				tempHundred.transform.position = new Vector3(-0.56f, 0, 0);
				// A click reading 300 gives the digits "3", "0" and "0".
				tempHundred.GetComponent<TextMesh>().text = (m_clickNum / 100).ToString();
				tempHundred.GetComponent<TextMesh>().color = Color.blue;
				tempHundred.transform.Find("ten").GetComponent<TextMesh>().text = (m_clickNum % 100 / 10).ToString();
				tempHundred.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
				tempHundred.transform.Find("one").GetComponent<TextMesh>().text = (m_clickNum % 10).ToString();
				tempHundred.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
				tempHundred.transform.SetParent(m_moveText.transform);
				tempHundred.transform.Find("ten").SetParent(m_moveText.transform);
				tempHundred.transform.Find("one").SetParent(m_moveText.transform);
			} else if(m_Num[m_currentTest] > 10) {
				GameObject tempTen = GameObject.Instantiate(m_labelPrefab.transform.Find("ten").gameObject);
				tempTen.SetActive(true);
				tempTen.name = "ten";
				tempTen.transform.position = new Vector3(-0.28f, 0, 0);
				tempTen.GetComponent<TextMesh>().text = (m_clickNum / 10).ToString();
				tempTen.GetComponent<TextMesh>().color = Color.blue;
				tempTen.transform.Find("one").GetComponent<TextMesh>().text = (m_clickNum % 10).ToString();
				tempTen.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
				tempTen.transform.SetParent(m_moveText.transform);
				tempTen.transform.Find("one").SetParent(m_moveText.transform);
			} else {
				// 直接从10开始初始化，因此对于小于10的，在第一次判断时使用两位数的格式进行判断
				GameObject tempTen = GameObject.Instantiate(m_labelPrefab.transform.Find("ten").gameObject);
				tempTen.SetActive(true);
				tempTen.name = "ten";
				tempTen.transform.position = new Vector3(-0.28f, 0, 0);
				tempTen.GetComponent<TextMesh>().text = (m_clickNum / 10).ToString();
				tempTen.GetComponent<TextMesh>().color = Color.blue;
				tempTen.transform.Find("one").GetComponent<TextMesh>().text = (m_clickNum % 10).ToString();
				tempTen.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
				tempTen.transform.SetParent(m_moveText.transform);
				tempTen.transform.Find("one").SetParent(m_moveText.transform);
			}
			// Starts at the clicked tick's label so the number appears to lift off the ruler.
			m_moveText.transform.position = m_lines.transform.Find(((int)float.Parse(sender.name, System.Globalization.CultureInfo.InvariantCulture)).ToString()).Find("Num").position;
			
			// 如果将一二三位数的label同时进行比较，会造成视线的误导
			if(m_Num[m_currentTest] >= 1000) {
				// Starts at 0.6 (0.4 for four digits) and grows to 1 on the way up, reaching label
				// size as it arrives.
				m_moveText.transform.localScale = new Vector3(0.4f, 0.4f, 1);
			} else {
				m_moveText.transform.localScale = new Vector3(0.6f, 0.6f, 1);
			}
			
			iTween.ScaleTo(m_moveText, iTween.Hash("x", 1, "y", 1f, "easeType", "linear", "time", 0.5f));
			
       		// When the 0.5 s move to y 3.5 ends, iTween calls JudgeNum on this object by name.
       		iTween.MoveTo( m_moveText,
			              	iTween.Hash("x", m_labelNum.transform.position.x, 
			                			"y",3.5f, 
			                			"easeType", "linear",
			    						"time", 0.5f,
										"oncomplete", "JudgeNum",
										"onCompleteTarget", gameObject));
		}
	}
	
	/// <summary>
	/// mouse enter控制
	/// </summary>
	/// <param name='sender'>
	/// Sender.
	/// </param>
	private void MouseEnter(GameObject sender) {
		// 对滑动控制条中的点击作出相应反映
		//滑动条控制区专用
		if(m_glideControl && sender.transform.parent == m_glideControl.transform) {
			// Switches on the hand's hover highlight. MouseExit or the tablet reset switches it
			// off.
			sender.transform.Find("enter").gameObject.SetActive(true);
		} else {
			// 设置Guide
			m_guide.SetActive(true);
			// The guide follows the hovered tick. Its "float" variant is shown for half ticks,
			// whose names are longer than two characters, and "int" for whole ticks.
			m_guide.transform.position = sender.transform.position;
			if(sender.name.Length > 2) {
				m_guide.transform.Find("float").gameObject.SetActive(true);
				m_guide.transform.Find("int").gameObject.SetActive(false);
			} else {
				m_guide.transform.Find("int").gameObject.SetActive(true);
				m_guide.transform.Find("float").gameObject.SetActive(false);
			}	
		}
	}
	
	/// <summary>
	/// mouse exit控制
	/// </summary>
	/// <param name='sender'>
	/// Sender.
	/// </param>
	private void MouseExit(GameObject sender) {
		// 对滑动控制条中的点击作出相应反映
		if(m_glideControl && sender.transform.parent == m_glideControl.transform) {
			// 当鼠标退出时，消除鼠标遮罩
			sender.transform.Find("enter").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// 当题目做错的时候，进入下一道题
	/// </summary>
	protected override void NewTest() {
		// Destroying m_parent takes the ruler, guide, strip and sprites with it. The label root,
		// error text and slide control are separate roots, so each is destroyed on its own.
		Destroy(m_parent);
		Destroy(m_labelNum);
		if(m_errorText) {
			Destroy(m_errorText);
		}
		if(m_glideControl) {
			Destroy(m_glideControl);
		}
		// The finish and error chains leave the lock set, so clearing it here is what lets the
		// rebuilt question take input.
		m_duringAnimation = false;

		BuildSectionUI ();
	}

	private void InitiOSConfirmButton(
		Vector3 pos,
		Vector3 scale
		) {
	}

	/// <summary>
	/// 重新进行当前的游戏
	/// </summary>
	private void RedoCurrentTest() {
		// Redo counts the current question as wrong once it is rebuilt.
		NewTest();
		// Must come after NewTest, because BuildSectionUI sets the flag back to true.
		m_currentTestIsCorrect = false;
	}
	
	/// <summary>
	/// 当做题目错误的时候，更新player的状态
	/// </summary>
	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	}
	
	#region move
	
	/// <summary>
	/// 结束当前题目
	/// </summary>
	private void Finish() {
		p_player.SetActive(true);
		
		// 判断该题是否正确
		if (m_currentTestIsCorrect) {
			// Moves on only after a correct answer; after the first correct question the progress
			// is 1/6, about 0.17. A wrong answer keeps m_currentTest, so a rebuild uses the same
			// target.
			m_currentTest ++;
			float starProgress = ((float)m_currentTest) / ((float)m_maxTest);
			UpdatePlayerOnSuccess();
			
			UpdateStatusBarOnSuccess(starProgress);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// 当点击和标准答案不符合时，出现的Error的情况
	/// </summary>
	/// <param name='str'>
	/// String.
	/// </param>
	private void AddError(string str) {
		// 结束后判断该题为错误题目
		m_currentTestIsCorrect = false;
		// The error group starts where the blue number currently is, so the red digits do not jump
		// when they are reparented.
		m_errorText = new GameObject("ErrorText");
		m_errorText.transform.position = m_moveText.transform.position;
		
		
		// 进行移动显示
		switch(str) {
			// The wrong digit and every lower digit turn red and move into m_errorText, while
			// higher digits that matched stay in m_moveText. For 347 at stage "10", a click
			// reading 360 fails on "ten", so "6" and "0" go red and "3" stays blue.
			case "thousand":
				m_moveText.transform.Find("thousand").GetComponent<TextMesh>().color = Color.red;
				m_moveText.transform.Find("thousand").SetParent(m_errorText.transform);
				m_moveText.transform.Find("hundred").GetComponent<TextMesh>().color = Color.red;
				m_moveText.transform.Find("hundred").SetParent(m_errorText.transform);
				m_moveText.transform.Find("ten").GetComponent<TextMesh>().color = Color.red;
				m_moveText.transform.Find("ten").SetParent(m_errorText.transform);
				m_moveText.transform.Find("one").GetComponent<TextMesh>().color = Color.red;
				m_moveText.transform.Find("one").SetParent(m_errorText.transform);
				break;
			case "hundred":
				m_moveText.transform.Find("hundred").GetComponent<TextMesh>().color = Color.red;
				m_moveText.transform.Find("hundred").SetParent(m_errorText.transform);
				m_moveText.transform.Find("ten").GetComponent<TextMesh>().color = Color.red;
				m_moveText.transform.Find("ten").SetParent(m_errorText.transform);
				m_moveText.transform.Find("one").GetComponent<TextMesh>().color = Color.red;
				m_moveText.transform.Find("one").SetParent(m_errorText.transform);
				break;
			case "ten":
				m_moveText.transform.Find("ten").GetComponent<TextMesh>().color = Color.red;
				m_moveText.transform.Find("ten").SetParent(m_errorText.transform);
				m_moveText.transform.Find("one").GetComponent<TextMesh>().color = Color.red;
				m_moveText.transform.Find("one").SetParent(m_errorText.transform);
				break;
			case "one":
				m_moveText.transform.Find("one").GetComponent<TextMesh>().color = Color.red;
				m_moveText.transform.Find("one").SetParent(m_errorText.transform);
				break;	
		}
		
		// Only matched digits are left in m_moveText. They rise to the label row, then
		// MoveErrorText runs.
		iTween.MoveTo( m_moveText,  iTween.Hash("y",4.3f, 
				                				"easeType", "linear",
				    							"time", 0.5f,
				                				"oncomplete", "MoveErrorText",
				                				"onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// 对出现在上方时，动态的的错误警示
	/// </summary>
	private void MoveErrorText() {
		// 按照出现大小进行Error的显示
		if(m_moveText.transform.Find("thousand")) {
			// A digit still present in m_moveText matched, so the same digit in the label turns
			// blue.
			m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = Color.blue;
		}
		if(m_moveText.transform.Find("hundred")) {
			m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
		}
		if(m_moveText.transform.Find("ten")) {
			m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
		}
		if(m_moveText.transform.Find("one")) {
			m_labelNum.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
		}
		
		// 销毁move，开始下移errorText
		Destroy(m_moveText);

		// The red digits drop to y -4.8, and ToFinish then ends the question as failed.
		iTween.MoveTo( m_errorText,  iTween.Hash("y", -4.8f, 
				                				"easeType", "linear",
				    							"time", 0.5f,
				                				"oncomplete", "ToFinish",
				                				"onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// 当点击中的最大位到被允许的位处时，判断该位数是否正确
	/// </summary>
	private IEnumerator JudgeThousand() {
		// 判断千位是否正确
		if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text) {
			// Only the thousands digit is compared at this stage; a match turns it blue and zooms
			// to its thousand.
			iTween.MoveTo( m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));

			yield return new WaitForSeconds(0.5f);
			
			// 当题目做对时设置颜色
			m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = Color.blue;
			Destroy(m_moveText);
			
			ResetScene(1000);
		} else {
			AddError("thousand");
		}
	}
	
	/// <summary>
	/// 当点击中的最大位到被允许的位处时，判断该位数是否正确
	/// </summary>
	private IEnumerator JudgeHundred() {
		// 如果为千位数
		if(m_Num[m_currentTest] >= 1000) {
			// 判断千位和百位是否正确
			if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text 
				&& m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text) {
				iTween.MoveTo( m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				iTween.MoveTo( m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				
				// Waiting for the 0.5 s rise keeps the matched digits visible until they land,
				// before the label is recoloured and the copy destroyed.
				yield return new WaitForSeconds(0.5f);
				
				// 当题目做对时设置颜色
				m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = Color.blue;
				m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
				Destroy(m_moveText);
				
				// ResetScene(100) rebuilds the ruler across the hundred that contains the target.
				ResetScene(100);
			} else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text) {
				AddError("thousand");	
			} else {
				AddError("hundred");
			}
		}
		// 该题目为百位数
		else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text) {
			iTween.MoveTo( m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
			
			yield return new WaitForSeconds(0.5f);
			
			// 当题目做对时设置颜色
			m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
			Destroy(m_moveText);
			
			// For 347, a click on tick "3.5" reads 300; "3" equals "3", so the ruler zooms to 300
			// to 400.
			ResetScene(100);
		} else {
			AddError("hundred");
		}
	}
	
	/// <summary>
	/// 当点击中的最大位到被允许的位处时，判断该位数是否正确
	/// </summary>
	private IEnumerator JudgeTen() {
		// 如果有千百位数
		if(m_Num[m_currentTest] >= 1000) {
			// 判断千位、百位和十位是否正确
			if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text 
				&& m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text
				&& m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text) {
				iTween.MoveTo( m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				iTween.MoveTo( m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				iTween.MoveTo( m_moveText.transform.Find("ten").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				
				yield return new WaitForSeconds(0.5f);
				
				// 当题目做对时设置颜色
				m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = Color.blue;
				m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
				m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
				Destroy(m_moveText);
				
				
				ResetScene(10);
			} else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text) {
				AddError("thousand");	
			} else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text) {
				AddError("hundred");	
			} else {
				AddError("ten");
			}
		}
		// 对百位数
		else if(m_Num[m_currentTest] >= 100) {
			// 判断百位和十位是否正确
			if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text
				&& m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text) {
				iTween.MoveTo( m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				iTween.MoveTo( m_moveText.transform.Find("ten").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				
				yield return new WaitForSeconds(0.5f);
				
				// 当题目做对时设置颜色
				m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
				m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
				Destroy(m_moveText);
				
				// For 347 on the 300 to 400 ruler, tick "4.5" reads 340, so hundreds and tens
				// match and ResetScene(10) shows 340 to 350.
				ResetScene(10);
			} else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text) {
				AddError("hundred");	
			} else {
				AddError("ten");
			}
		}
		// 对十位数
		else if(m_Num[m_currentTest] >= 10) {
			// 判断是否十位正确
			if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text) {
				iTween.MoveTo( m_moveText.transform.Find("ten").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				
				yield return new WaitForSeconds(0.5f);
				
				// 当题目做对时设置颜色
				m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
				Destroy(m_moveText);
				
				
				ResetScene(10);
			} else if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text != m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text) {
				AddError("ten");	
			} else {
				AddError("one");
			}
		}
		// 对个位数
		else {
			// 由于从10开始的数轴，会造成时序上的问题，因此这里通过复制相应操作保证和m_Num_...数目相同
			if(!m_labelNum.transform.Find("ten")) {
				// A hidden "ten" label holding m_Num/10, which is "0" for targets under 10. Its
				// own "one" child is removed so the label holds a single digit.
				GameObject temp = GameObject.Instantiate(m_labelPrefab.transform.Find("ten").gameObject);
				temp.SetActive(false);
				temp.name = "ten";
				temp.GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 10).ToString();
				Destroy(temp.transform.Find("one").gameObject);
				temp.transform.SetParent(m_labelNum.transform);
				temp.transform.localPosition = new Vector3(-0.28f, 0, 0);
			}
			
			// 判断是否十位正确
			if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text) {
				iTween.MoveTo( m_moveText.transform.Find("ten").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				
				yield return new WaitForSeconds(0.5f);
				
				// 当题目做对时设置颜色
				m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
				// The extra tens digit is shown only once it has matched.
				m_labelNum.transform.Find("ten").gameObject.SetActive(true);
				Destroy(m_moveText);
				
				ResetScene(10);
			} else if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text != m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text) {
				AddError("ten");	
			} else {
				AddError("one");
			}
		}
	}
	
	/// <summary>
	/// 当点击中的最大位到被允许的位处时，判断该位数是否正确
	/// </summary>
	private IEnumerator JudgeOne() {
		// 对千百十个位数
		if(m_Num[m_currentTest] >= 1000) {
			// 判断千百十个位是否正确
			if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text == m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text 
				&& m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text
				&& m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text
				&& m_moveText.transform.Find("one").GetComponent<TextMesh>().text == m_labelNum.transform.Find("one").GetComponent<TextMesh>().text) {
				iTween.MoveTo( m_moveText.transform.Find("thousand").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				iTween.MoveTo( m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				iTween.MoveTo( m_moveText.transform.Find("ten").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				iTween.MoveTo( m_moveText.transform.Find("one").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				
				yield return new WaitForSeconds(0.5f);
				
				// 当题目做对时设置颜色
				m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().color = Color.blue;
				m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
				m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
				m_labelNum.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
				Destroy(m_moveText);
				// Every digit matched, so no further zoom is built and the question ends as
				// correct through ToFinish.
				ToFinish();
			} else if(m_moveText.transform.Find("thousand").GetComponent<TextMesh>().text != m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text) {
				AddError("thousand");	
			} else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text) {
				AddError("hundred");	
			} else if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text != m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text) {
				AddError("ten");	
			} else {
				AddError("one");
			}
		}
		// 对百十个位数
		else if(m_Num[m_currentTest] >= 100) {
			// 判断百十个位是否正确
			if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text == m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text
				&& m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text
				&& m_moveText.transform.Find("one").GetComponent<TextMesh>().text == m_labelNum.transform.Find("one").GetComponent<TextMesh>().text) {
				iTween.MoveTo( m_moveText.transform.Find("hundred").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				iTween.MoveTo( m_moveText.transform.Find("ten").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				iTween.MoveTo( m_moveText.transform.Find("one").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				
				yield return new WaitForSeconds(0.5f);
				
				// 当题目做对时设置颜色
				m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().color = Color.blue;
				m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
				m_labelNum.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
				Destroy(m_moveText);
				// For 347 on the 340 to 350 ruler, tick "7" reads 347, so all three digits match
				// and the question ends.
				ToFinish();
			} else if(m_moveText.transform.Find("hundred").GetComponent<TextMesh>().text != m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text) {
				AddError("hundred");	
			} else if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text != m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text) {
				AddError("ten");	
			} else {
				AddError("one");
			}
		}
		// 对十个位数
		else if(m_Num[m_currentTest] >= 10) {
			// 判断十个位是否正确
			if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text == m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text
				&& m_moveText.transform.Find("one").GetComponent<TextMesh>().text == m_labelNum.transform.Find("one").GetComponent<TextMesh>().text) {
				iTween.MoveTo( m_moveText.transform.Find("ten").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				iTween.MoveTo( m_moveText.transform.Find("one").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				
				yield return new WaitForSeconds(0.5f);
				
				// 当题目做对时设置颜色
				m_labelNum.transform.Find("ten").GetComponent<TextMesh>().color = Color.blue;
				m_labelNum.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
				Destroy(m_moveText);
				ToFinish();
			} else if(m_moveText.transform.Find("ten").GetComponent<TextMesh>().text != m_labelNum.transform.Find("ten").GetComponent<TextMesh>().text) {
				AddError("ten");	
			} else {
				AddError("one");
			}
		}
		// 对个位数
		else {
			// 判断该位是否正确
			if(m_moveText.transform.Find("one").GetComponent<TextMesh>().text == m_labelNum.transform.Find("one").GetComponent<TextMesh>().text) {
				iTween.MoveTo( m_moveText.transform.Find("one").gameObject, iTween.Hash("y",4.3f, "easeType", "linear","time", 0.5f));
				
				yield return new WaitForSeconds(0.5f);
				
				// 当题目做对时设置颜色
				m_labelNum.transform.Find("one").GetComponent<TextMesh>().color = Color.blue;
				Destroy(m_moveText);
				ToFinish();
			} else {
				AddError("one");
			}
		}
	}
	
	/// <summary>
	/// 这是判断该位是否正确的总调用
	/// </summary>
	private void JudgeNum() {
		// 1000
		if(m_state == "1000") {
			// A stage string outside the four handled values starts no coroutine, which leaves
			// input locked.
			StartCoroutine(JudgeThousand());
		} 
		// 100
		else if(m_state == "100") {
			StartCoroutine(JudgeHundred());
		} 
		// 10
		else if(m_state == "10") {
			StartCoroutine(JudgeTen());
		} 
		// 1
		else if(m_state == "1") {
			StartCoroutine(JudgeOne());
		}
	}
	
	/// <summary>
	/// 这个是进行footstep步伐时使用的
	/// </summary>
	private void ToFinish() {
		// 在判断之前先删除所有的BoxCollider
		foreach (Transform child in m_lines.transform) {
			if(child.GetComponent<BoxCollider2D>()) {
				Destroy(child.GetComponent<BoxCollider2D>());
			}
		}
		m_walkingPath.SetActive(true);
		// 移动文字到相应区域
		iTween.MoveTo(m_parent, iTween.Hash("y", 0.2f, "easeType", "linear",
										"time", 0.5f,
										"oncomplete", "Finish",
										"onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// 重置当前显示的内容
	/// </summary>
	/// <param name='T'>
	/// T.
	/// </param>
	private void ResetScene(int T) {
		// 重置状态用来判断
		if(m_state == "1000") {
			m_state = "100";
		} else if(m_state == "100") {
			m_state = "10";
		} else if(m_state == "10") {
			m_state = "1";
		}
		
		//销毁 guide
		m_guide.SetActive(false);

		// 重新复制一个用来做改变
		m_tempLines = GameObject.Instantiate(m_linesPrefab);
		m_tempLines.transform.position = m_lines.transform.position;
		m_tempLines.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		m_tempLines.transform.SetParent(m_parent.transform);
		
		// 设置m_tempLines的排序和部分内容显示
		for(int i=0; i<11; i++) {
			// 分类设置线段的排序
			m_tempLines.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 3;
			
			// 对1000以上的字符串做调整
			if(m_Num[m_currentTest] >= 1000) {
				m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.04f;
			}

			// 为了统一规范使用ResetScene所以使用这样的条件进行判断
			if(T == 10) {
				// At the finest level, whole ticks get a wider 1.4 by 2 collider and half ticks
				// lose their collider and handler. Only whole ticks can then be clicked, and each
				// such click goes to JudgeOne.
				m_tempLines.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().size = new Vector2(1.4f, 2f);
				
				if(i<10) {
					Destroy(m_tempLines.transform.Find(i + ".5").GetComponent<BoxCollider2D>());
					Destroy(m_tempLines.transform.Find(i + ".5").GetComponent<OnMouseAction>());
				}
			}
			
			// m_Num/T*T rounds the target down to T and the ticks step by T/10. For 347 and T=100
			// the labels run 300, 310 to 400; for T=10 they run 340, 341 to 350.
			m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(m_Num[m_currentTest]/T*T + i*(T/10));
		}
		
		// 添加动画
		
		// 对简单答题和挑战赛
		// 这里是为了将线段放大
		iTween.ScaleTo(m_tempLines, iTween.Hash("x",1.02f,
													"y", 1,
													"easeType", "linear",
													"time", 0.5f));
		
		// 设置图片动画
		if(m_currentLevel < 2) {
			// Levels 0 and 1 pick a sprite named by the hundreds digit text. It starts at x = -6.3
			// + 1.4 × digit, e.g. digit 3 gives -2.1, then moves to the centre while growing from
			// 0.1 to 1.
			if(T == 100) {
				// 设置sprite信息
				m_tempSprite = GameObject.Instantiate(m_spritePrefab.transform.Find(m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text).gameObject);
				m_tempSprite.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
				m_tempSprite.transform.position = new Vector3(-6.3f + (int.Parse(m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text))*1.4f,  -2.97f, 0);
				m_tempSprite.transform.SetParent(m_parent.transform);
				// sprite控制动画
				iTween.MoveTo(m_tempSprite,  iTween.Hash("x",0,
				              							"y", 0.0f,
														"easeType", "linear",
														"time", 0.5f));
				iTween.ScaleTo(m_tempSprite, iTween.Hash("x",1,"y", 1,"easeType", "linear", "time", 0.5f));
			} else if(T == 10) {
				// When no temp sprite exists, the tens zoom enlarges the current background
				// instead.
				if(!m_tempSprite) {
					m_tempSprite = m_spriteBK;
				}
				iTween.MoveTo(m_tempSprite,  iTween.Hash("x",0,
				              							"y", 2.97f,
														"easeType", "linear",
														"time", 0.5f));
				iTween.ScaleTo(m_tempSprite, iTween.Hash("x",2,"y", 2,"easeType", "linear", "time", 0.5f));
			}
		} else {
			if(T == 1000) {
				// 设置sprite信息
				m_tempSprite = GameObject.Instantiate(m_thousandSpritePrefabs.transform.Find((m_Num[m_currentTest]/1000).ToString()).gameObject);
				m_tempSprite.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
				// The label text already ends in a comma, so "2," + "000" parses to 2000; 2000 ×
				// 1.4 / 1000 = 2.8 gives a start x of -3.5.
				m_tempSprite.transform.position = new Vector3(-6.3f + (StringToInt(m_labelNum.transform.Find("thousand").GetComponent<TextMesh>().text + "000"))*1.4f/1000,  -2.97f, 0);
				m_tempSprite.transform.SetParent(m_parent.transform);
				// sprite控制动画
				iTween.MoveTo(m_tempSprite,  iTween.Hash("x",0,
				              							"y", 0.0f,
														"easeType", "linear",
														"time", 0.5f));
				iTween.ScaleTo(m_tempSprite, iTween.Hash("x",1,"y", 1,"easeType", "linear", "time", 0.5f));
			} else if(T == 100) {
				// 设置sprite信息
				m_tempSprite = GameObject.Instantiate(m_hundredSpritePrefabs.transform.Find((m_Num[m_currentTest]/100*100).ToString()).gameObject);
				m_tempSprite.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
				m_tempSprite.transform.position = new Vector3(-6.3f + (int.Parse(m_labelNum.transform.Find("hundred").GetComponent<TextMesh>().text))*1.4f,  -2.97f, 0);
				m_tempSprite.transform.SetParent(m_parent.transform);
				// sprite控制动画
				iTween.MoveTo(m_tempSprite,  iTween.Hash("x",0,
				              							"y", 0.0f,
														"easeType", "linear",
														"time", 0.5f));
				iTween.ScaleTo(m_tempSprite, iTween.Hash("x",1,"y", 1,"easeType", "linear", "time", 0.5f));
			} else if(T == 10) {
				iTween.ScaleTo(m_tempSprite, iTween.Hash("x",2,"y", 2,"easeType", "linear", "time", 0.5f));
			}
		}
		// The old background doubles in size, and on every level but 0 it fades out along with the
		// old ruler.
		iTween.ScaleTo(m_spriteBK, iTween.Hash("x",2,"y", 2,"easeType", "linear", "time", 0.5f));
		//对中级、高级、简单笔算题和挑战赛，这里替换背景图片，但对于傻瓜级，都显示一个sprite图片
		if(m_currentLevel != 0) {
			iTween.ColorTo(m_spriteBK, iTween.Hash("A", 0.0f, "easeType", "linear", "time", 0.5f));
		}
		iTween.ColorTo(m_lines, iTween.Hash("A", 0.0f, "easeType", "linear", "time", 0.5f));
		
		
		// 设置隐藏时间，之后重新设置line，sprite等，这里设定为0.5
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f,
											"oncomplete", "SetMouseActions",
											"onCompleteTarget", gameObject));
	}
	
	private void SetMouseActions() {
		// 销毁之前的lines
		Destroy(m_lines);
		
		// Stage "100" here means the thousands stage was just left, so the new thousands sprite
		// becomes the background. At other stages the old background is hidden, except on level 0,
		// which keeps one picture throughout.
		if(m_state == "100") {
			// 销毁之前的m_spriteBK，替换为当前的temp
			Destroy(m_spriteBK);
			m_spriteBK = m_tempSprite;
		} else {
			// 销毁之前的，使zhi消失
			if(m_currentLevel != 0) {
				m_spriteBK.SetActive(false);
			}
		}
		
		//设置m_lines
		m_lines = m_tempLines;

		// Input comes back only after the ruler swap, so clicks reach the new ruler and not the
		// faded one.
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// 根据参数确定滑动控制条向左或向右滑动
	/// </summary>
	/// <param name='str'>
	/// String.
	/// </param>
	private void MoveScene(string str) {
		// 重新复制一个用来做改变
		m_tempLines = GameObject.Instantiate(m_linesPrefab);
		// The new ruler is built off screen at x 16 (right hand) or -16. Over 1.5 s it slides to
		// the centre while the old ruler slides out the other way.
		m_tempLines.transform.localScale = new Vector3(1.02f, 1f, 0.1f);
		if(str == "RightHand") {
			m_tempLines.transform.position = new Vector3(16.0f, m_lines.transform.position.y, 0.0f);
		} else {
			m_tempLines.transform.position = new Vector3(-16.0f, m_lines.transform.position.y, 0.0f);
		}
		m_tempLines.transform.SetParent(m_parent.transform);
		
		
		// 设置m_tempLines的排序和部分内容显示
		for(int i=0; i<11; i++) {
			// 分类设置线段的排序
			m_tempLines.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 3;
			
			// 对1000以上的字符串做调整
			if(m_Num[m_currentTest] >= 1000) {
				m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.04f;
			}
			
			// Labels are derived from the old first tick. Level 3 shifts by 1,100 and the other
			// levels by 1,000, so from 2,000 a right slide gives 3,000 to 4,000, or 3,100 to 4,100
			// on level 3.
			if(m_currentLevel == 3) {
				// 滑动的数值控制
				if(str == "RightHand") {
					m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>().text) + 1100 + i*100);
				} else {
					m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>().text) - 1100 + i*100);
				}
			} else {
				// 滑动的数值控制
				if(str == "RightHand") {
					m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>().text) + 1000 + i*100);
				} else {
					m_tempLines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>().text) - 1000 + i*100);
				}
			}
		}
		
		// The background sprite is named by the old first tick's thousands digit plus or minus
		// one; from 2,000, a right slide loads "3".
		int temp = StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>().text) / 1000;
		m_tempSpriteBK = GameObject.Instantiate(m_thousandSpritePrefabs.transform.Find((str == "RightHand"? temp+1:temp-1).ToString()).gameObject);
		m_tempSpriteBK.transform.SetParent(m_parent.transform);
		if(str == "RightHand") {
			m_tempSpriteBK.transform.position = new Vector3(16.0f, m_spriteBK.transform.position.y, 0.0f);
		} else {
			m_tempSpriteBK.transform.position = new Vector3(-16.0f, m_spriteBK.transform.position.y, 0.0f);
		}

		// 通过动画展示移动
		iTween.MoveTo(m_lines,  iTween.Hash("x",str == "RightHand"? -16:16, "easeType", "linear", "time", 1.5f));
		iTween.MoveTo(m_tempLines,  iTween.Hash("x",0f, "easeType", "linear", "time", 1.5f));
		iTween.MoveTo(m_spriteBK,  iTween.Hash("x",str == "RightHand"? -16:16, "easeType", "linear", "time", 1.5f));
		iTween.MoveTo(m_tempSpriteBK,  iTween.Hash("x",0f, "easeType", "linear", "time", 1.5f));
		// A 1.5 s timer matching the slide tweens, after which SetGlideControl swaps in the new
		// objects.
		iTween.MoveTo(gameObject, iTween.Hash("time", 1.5f,
											"oncomplete", "SetGlideControl",
											"onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// 设置滑动控制条在变换后的一些显示特性
	/// </summary>
	private void SetGlideControl() {
		// 销毁m_lines和m_spriteBK
		Destroy(m_lines);
		m_lines = m_tempLines;
		Destroy(m_spriteBK);
		m_spriteBK = m_tempSpriteBK;
		
		// After the fifth slide the count is 0 and the control stays hidden. While it is above
		// zero, the hands follow the same start and end rules as in BuildSectionUI.
		if(m_glideControlNum > 0) {
			// 设置滑动条动作可按
			m_glideControl.SetActive(true);
			
			if(StringToInt(m_lines.transform.Find("0").Find("Num").GetComponent<TextMesh>().text) < 1000) {
				// 设置左手关闭
				m_leftHand.SetActive(false);
			} else {
				// 设置左手为开启
				m_leftHand.SetActive(true);
			}
			if(StringToInt(m_lines.transform.Find("10").Find("Num").GetComponent<TextMesh>().text) >= 10000) {
				// 设置右手为关闭
				m_rightHand.SetActive(false);
			} else {
				// 设置右手为开启
				m_rightHand.SetActive(true);
			}
		}
		
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// 这是用来转换移动字符串显示，如将1101显示为1,101
	/// </summary>
	/// <returns>
	/// The to string.
	/// </returns>
	/// <param name='T'>
	/// T.
	/// </param>
	private string IntToString(int T) {
		// Values of 1000 and up get a thousands comma with the lower three digits zero-padded:
		// 1101 gives "1,101" and 2005 gives "2,005". Smaller values print plainly.
		if(T >= 1000) {
			return (T/1000).ToString() + "," + (T%1000/100).ToString() + (T%100/10).ToString() + (T%10).ToString();
		} else {
			return T.ToString();
		}
	}
	
	/// <summary>
	/// 这是用来转换移动字符串显示，如将1,101显示为1101
	/// </summary>
	/// <returns>
	/// The to int.
	/// </returns>
	/// <param name='T'>
	/// T.
	/// </param>
	private int StringToInt(string T) {
		// Reverses the IntToString format: a text longer than three characters is split at the
		// comma, so "1,101" gives 1 × 1000 + 101 = 1101.
		if(T.Length > 3) {
			string[] tempString = T.Split(',');
			return int.Parse(tempString[0]) * 1000 + int.Parse(tempString[1]);
		} else {
			return int.Parse(T);
		}
	}
	#endregion
}
