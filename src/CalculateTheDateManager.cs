/*
 * Runs one date-arithmetic question round. For each of m_maxTest questions it builds a sentence
 * with a blank, four answer buttons and a month calendar, then animates the picked answer into the
 * blank and judges it. Start loads the prefabs, sets fonts and the background, draws every
 * question's random dates and choices up front into arrays indexed by m_currentTest, and builds
 * the current question. Level 0 asks how many days a week has, and levels 1 and 2 ask the weekday
 * a whole number of weeks after today. A pick sets m_duringAnimation and starts a chain of iTween
 * and Invoke callbacks that ends in Finish, and NewTest tears the scene down and rebuilds it for
 * the question at m_currentTest.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Members prefixed p_ and calls such as BuildCommonUI, UpdatePlayerOnSuccess and
/// UpdateStatusBarOnSuccess are not declared in this class, so they come from SectionManager.
/// </summary>
public class CalculateTheDateManager : SectionManager {

		// 当前按下的按钮
		private GameObject m_buttonName;
		// 被选择按钮的数值
		private string m_CurrentButtonNum;
		// 平板上按下等待抬起的按钮
		private GameObject m_IsClickButton;
		// 本次是否正确
		private bool m_currentTestIsCorrect;
		// 是否在动画中
		private bool m_duringAnimation;

		private int m_maxResult = 10; // 游戏结果
		/// <summary>
		/// Number of questions per round. It sets the length of every per-test array in
		/// InitAllVariables and is the denominator of the progress fraction in Finish.
		/// </summary>
		private int m_maxTest = 7; // 游戏次数
		/// <summary>
		/// Index shared by every per-test array. Start sets it to 0, and only a correct answer in
		/// Finish raises it.
		/// </summary>
		private int m_currentTest; // 当前次数

		// 由关卡选择到对应的那种类型的日期计算
		private int m_currentLevel; // 当前关卡
		/// <summary>
		/// Holds 0 for level 0 (days in a week) and 1 for levels 1 and 2 (weekday after whole
		/// weeks). All entries in a round hold the same value, because the level is read once in
		/// InitGameVariables.
		/// </summary>
		private int[] m_LevelTypes; // 根据关卡初始化
		// 当前日历是计算那种类型
		private int[] m_WeekTypes; // （0-周，1-天）
		// 初始化日历变量
		private int[] m_Calendar_Years; // 日历年份（1970~2017）
		/// <summary>
		/// Drawn in 1..12. Days in the same slot are capped by this month's length.
		/// </summary>
		private int[] m_Calendar_Months; // 日历月份(1~12)	
		/// <summary>
		/// Weekday of today's date, 0..6 with 0 as Sunday, as returned by GetAnyDayOfTheWeek. It is
		/// the correct answer for level type 1.
		/// </summary>
		private int[] m_Calendar_Weeks; // 日历那天是一周中的那天
		/// <summary>
		/// Today's day of the month, drawn in 1..monthDays-7 so that a whole week later still falls
		/// in the same month.
		/// </summary>
		private int[] m_Calendar_Days; // 日历日数
		// 初始化数字的变量
		private int[] m_Number_Weeks;  // 带来的周数
		/// <summary>
		/// A reference day within 7 of today in the same month. The level-1 sentence states its
		/// weekday so the player has a known weekday to count from.
		/// </summary>
		private int[] m_Number_Days; // 带来的天数
		// 初始化选择按钮的数值
		private List<int>[] m_SelectButtonNumbers;
		/// <summary>
		/// Scratch value for InitRightNumber. It holds only the latest draw.
		/// </summary>
		private int TempNumber; // 记录随机生成的数字
		/// <summary>
		/// Font size of every panel piece. ProduceResultTextTwo scales its 35-size label by 60/35
		/// to match this size.
		/// </summary>
		private int m_CurrentTextSize = 60; // 本次游戏文本尺寸
		/// <summary>
		/// Number of answer buttons. Both candidate pools in InitGameVariables hold more distinct
		/// values than this, so the fill loop can end.
		/// </summary>
		private int SelectCount = 4; // 选择按钮的个数
		/// <summary>
		/// Inclusive lower year bound. InitRightNumber adds 1 to the upper bound, so 2017 can also
		/// be drawn.
		/// </summary>
		private int m_YearRandomMin = 1970; // 年份范围【》=1970】
		private int m_YearRandomMax = 2017; // 年份范围【《=2017】

		// 目标位置
		private float m_targetBorderX;
		private float m_targetBorderY;

		// 实例化的获得的动作提示
		private GameObject m_FunctionGotPrefab;
		// 实例化的动态地面
		private GameObject m_GroundPrefab;
		// 实例化日历
		private GameObject m_CalendarPrefab;
		// 实例化日历文本
		private GameObject m_CalendarTextRimTweenPrefab;
		// 实例化的面板
		private GameObject m_PanelPrefab;
		// 实例化的提示条
		private GameObject m_PromptPrefab;
		// 实例化的选择按钮
		private GameObject m_SelectButtonPrefab;
		// 实例化的文本
		private GameObject m_TextMeshPrefab;

		// 中间点动作指示
		private GameObject m_FunctionGot;
		// 地面
		private GameObject m_Ground;
		// 日历
		private GameObject m_Calendar;
		// 面板
		private GameObject m_Panel;
		// 提示条
		private GameObject m_Prompt;

		// 文本
		private GameObject m_TextMesh;

		// 选择按钮
		private GameObject m_SelectButton;
		// 面板的三个数字
		private GameObject m_PanelTextNum1; // “号+”
		private GameObject m_PanelTextNum2; // “会有xx天 | 过了xx周后”
		/// <summary>
		/// The blank piece of the sentence. MoveAfter writes the picked answer into it, JudgeResult
		/// recolours and drops it on a wrong answer, and FailedEffect places the beacon on it.
		/// </summary>
		private GameObject m_PanelTextNum3; // 所求值

		// 包含选择按钮的组
		private GameObject m_SelectButtonGroup;
		// 包含文本的组
		private GameObject m_TextGroup;

		// 选择按钮点
		private GameObject m_SelectGoalDot;
		// 日历点
		private GameObject m_CalendarGoalDot;
		// 面板点
		private GameObject m_PanelGoalDot;

		// 选择按钮的数组
		private List<GameObject> m_SelectButtonIst = new List<GameObject>();
		// 日历每一天的数组
		private List<GameObject> m_CalendarAllDayDotIst = new List<GameObject>(); // 日历附属实例化
		/// <summary>
		/// Holds only the cells that show a date, in date order. Its count equals the month length,
		/// and AddRightTarget and PlayTween index it by day.
		/// </summary>
		private List<GameObject> m_CalendarCurrenrAllDayIst = new List<GameObject>(); // 日历本月实例化
		// 结果等式的数组
		private List<GameObject> m_ResultEquationTargetIst = new List<GameObject>();
		// 动画数组
		private List<GameObject> m_CalendarTweenIst = new List<GameObject>();
		// 数字排列数组
		private List<GameObject> m_TextArrangeIst = new List<GameObject>();

		// 文本颜色
		private Color32 m_TextInitialColor = new Color32 (51,51,51,255); // 文本的颜色
		/// <summary>
		/// Used for a wrong blank in JudgeResult and for the final highlighted date in LightenEnd.
		/// </summary>
		private Color32 m_TextErrorColor = new Color32 (255,81,81,255); // 文本的颜色
		/// <summary>
		/// Passed to InitCalendar as the highlight colour for the year, the month and the weekend
		/// columns.
		/// </summary>
		private Color32 m_CalendarParticularColor = new Color32 (255,255,255,255); // 日历高亮的颜色

		/// <summary>
		/// Scratch total for GetAnyDayOfTheWeek. Each call resets it, and NewTest also zeroes it.
		/// </summary>
		private int m_tempTotalDay;
		private GameObject m_BackGroundPrefab;
		private GameObject m_BackGround;
		/// <summary>
		/// Created only when the background prefab has a "Top" child. It is parented under the
		/// scene's Background object.
		/// </summary>
		private GameObject m_BackGroundTop;
		/// <summary>
		/// Each arranging method handles only some of these values. The four-argument ArrangeTarget
		/// handles the OneRow kinds, the six-argument one handles the MoreRow kinds, and
		/// CentreArrangeTarget handles the Centre kinds. Any other value passed to a method does
		/// nothing there.
		/// </summary>
		private enum ArrangeType
		{
			OneRowRandomNumHorizontal, //水平数列排列
			OneRowRandomNumVertical, // 垂直数列排列
			CentreArrangeHorizontal, // 水平中心点排列
			CentreArrangeVertical, // 垂直中心排列
			MoreRowFixedNumHorizontal,
			MoreRowFixedNumVertical
		};
		/// <summary>
		/// InitGameVariables must run before BuildSectionUI, because every Init* step indexes the
		/// per-test arrays by m_currentTest.
		/// </summary>
		void Start () {
				// The common UI is built before anything section-specific, so the later steps can
				// use the base-class objects such as the player.
				BuildCommonUI();
				// Must be 0 before BuildSectionUI. That method reads this index, and
				// InitPritAndAllDot looks up the goal dots only when it is 0.
				m_currentTest = 0;

				// Prefab loading comes first, because InitAllfont and InitBackGround both use the
				// loaded prefabs.
				LoadAssetBundle ();
				// Fonts are set on the prefab assets before any Instantiate, so every copy made
				// later already carries the font.
				InitAllfont ();
				InitBackGround ();
				InitGameVariables ();
				BuildSectionUI ();
		}
		void Update () {
		}
		/// <summary>
		/// Loads each prefab by asset name from p_assetBundle. A name missing from the bundle
		/// leaves its field null and breaks the first use of that prefab.
		/// </summary>
		protected override void LoadAssetBundle() {

			m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("CalculateTheDateManagerFunctionGot");
			m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("CalculateTheDateManagerGround");
			m_CalendarPrefab = p_assetBundle.LoadAsset<GameObject>("CalculateTheDateManagerCalendar");
			m_CalendarTextRimTweenPrefab = p_assetBundle.LoadAsset<GameObject>("CalculateTheDateManagerCalendarTextRimTween");
			m_PanelPrefab = p_assetBundle.LoadAsset<GameObject> ("CalculateTheDateManagerPanel");
			m_PromptPrefab = p_assetBundle.LoadAsset<GameObject> ("CalculateTheDateManagerPrompt");
			m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("CalculateTheDateManagerSelectButton");
			m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject> ("CalculateTheDateManagerText");
			m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_03Week");

		}
		/// <summary>
		/// Gives the text prefabs the default Chinese font. Both the font and its material are set,
		/// because a TextMesh draws with its MeshRenderer's material and the font alone would not
		/// change the glyph texture.
		/// </summary>
		void InitAllfont () {
			m_TextMeshPrefab.GetComponent<TextMesh> ().font =  ResourceManager.Instance.defaultChineseFont;
			m_TextMeshPrefab.GetComponent<MeshRenderer> ().material =  ResourceManager.Instance.defaultChineseFont.material;
			m_SelectButtonPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font =  ResourceManager.Instance.defaultChineseFont;
			m_SelectButtonPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material =  ResourceManager.Instance.defaultChineseFont.material;

			// Every child of the calendar prefab's Year, Month, Week and Day groups must carry a
			// TextMesh and a MeshRenderer, or the property access on the missing component throws.
			for(int i=0;i<m_CalendarPrefab.transform.Find("Year").childCount;i++){
				m_CalendarPrefab.transform.Find ("Year").GetChild (i).GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
				m_CalendarPrefab.transform.Find ("Year").GetChild (i).GetComponent<MeshRenderer> ().material =  ResourceManager.Instance.defaultChineseFont.material;
			}
			for(int i=0;i<m_CalendarPrefab.transform.Find("Month").childCount;i++){
				m_CalendarPrefab.transform.Find ("Month").GetChild (i).GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
				m_CalendarPrefab.transform.Find ("Month").GetChild (i).GetComponent<MeshRenderer> ().material =  ResourceManager.Instance.defaultChineseFont.material;
			}
			for(int i=0;i<m_CalendarPrefab.transform.Find("Week").childCount;i++){
				m_CalendarPrefab.transform.Find ("Week").GetChild (i).GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
				m_CalendarPrefab.transform.Find ("Week").GetChild (i).GetComponent<MeshRenderer> ().material =  ResourceManager.Instance.defaultChineseFont.material;
			}
			for(int i=0;i<m_CalendarPrefab.transform.Find("Day").childCount;i++){
				m_CalendarPrefab.transform.Find ("Day").GetChild (i).GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
				m_CalendarPrefab.transform.Find ("Day").GetChild (i).GetComponent<MeshRenderer> ().material =  ResourceManager.Instance.defaultChineseFont.material;
			}

		}

		/// <summary>
		/// Copies the sprite of the given prefab onto the scene object named "Background", which
		/// must exist because the result of GameObject.Find is used without a check.
		/// </summary>
		void ChangeBackGround(GameObject BG){
			float topHeight = 6f;
			m_BackGround = GameObject.Find ("Background");
			m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
			m_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;
			// The optional top strip gets sorting order 90, above the player's 20 and the calendar
			// rims' 5.
			if (BG.transform.Find ("Top") != null) {
				m_BackGroundTop = new GameObject ("BackgroundTop");
				m_BackGroundTop.AddComponent<SpriteRenderer> ();
				m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find ("Top").GetComponent<SpriteRenderer> ().sprite;
				m_BackGroundTop.GetComponent<SpriteRenderer> ().sortingOrder = 90;
				// Parenting to Background makes the localPosition below relative to the
				// background.
				m_BackGroundTop.transform.parent = m_BackGround.transform;
				// Places the top strip so that its upper edge sits at y = topHeight (6).
				m_BackGroundTop.transform.localPosition = new Vector3 (0f, topHeight - m_BackGroundTop.GetComponent<Renderer> ().bounds.extents.y, 0f);
			} else {
				Debug.Log ("当前没有顶工具栏遮挡，如果需要加上");
			}
		}

		/// <summary>
		/// Builds the scene pieces that persist for the whole round: background, ground and the
		/// goal-dot holder. ClearALLTarget does not destroy them.
		/// </summary>
		private void InitBackGround (){
			// 设置背景
			float topHeight = 6f;
			ChangeBackGround(m_BackGroundPrefab);

			m_Ground = Instantiate(m_GroundPrefab );
			m_Ground.name = "Ground";
			// Places the ground so that its lower edge sits at y = -6.
			m_Ground.transform.position = new Vector3(0f,-topHeight + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y,0f);
			m_Ground.transform.localScale = Vector3.one;

			// This object holds the SelectGoalDot, CalendarGoalDot and PanelGoalDot children that
			// InitPritAndAllDot looks up and moves.
			m_FunctionGot = Instantiate(m_FunctionGotPrefab );
			m_FunctionGot.name = "FunctionGot";
			m_FunctionGot.transform.position = Vector3.zero;
		}

		/// <summary>
		/// Allocates fresh arrays of length m_maxTest. Each List slot stays null until
		/// InitGameVariables creates it.
		/// </summary>
		void InitAllVariables () {

			m_LevelTypes = new int[m_maxTest];
			m_WeekTypes = new int[m_maxTest];
			m_Calendar_Years = new int[m_maxTest];
			m_Calendar_Months = new int[m_maxTest];
			m_Calendar_Weeks = new int [m_maxTest];
			m_Calendar_Days = new int [m_maxTest];
			m_Number_Weeks = new int [m_maxTest];
			m_Number_Days = new int [m_maxTest];
			m_SelectButtonNumbers = new List<int>[ m_maxTest]; 
		}
		/// <summary>
		/// Reads the level once and then draws all data for every question up front. NewTest does
		/// not redraw, so a repeated question after a wrong answer or a redo shows the same dates
		/// and the same buttons in the same order.
		/// </summary>
		protected override void InitGameVariables () {

			m_currentLevel = GameController.Instance.currentLevel;
			InitAllVariables ();

			for (int i = 0; i < m_maxTest; i++) {

				// 初始化数字
				// 初始化日历
				// 1. 关卡类型 LevelTypes
				// （1）关卡0 日期练习 0
				// （2）关卡1-2 周数练习 1
				if (m_currentLevel == 0) {
					m_LevelTypes [i] = 0;
				} else if (m_currentLevel == 1 || m_currentLevel == 2) {
					m_LevelTypes [i] = 1;
				} else {
					// For a level outside 0..2 only an error is logged. The slot keeps the array
					// default 0, so the question is built as level type 0.
					Debug.LogError ("选择关卡超范围~~~~~~~~~~~~~~~~~~~~~~~~~~");
				}

				// 2. 类型关卡下的周数练习或者天数练习 WeekTypes
				if (m_currentLevel == 1) {
					// Set only for levels 1 and 2. For level 0 the slot stays 0, and the level-0
					// paths never read it.
					m_WeekTypes [i] = 0;
				}else if( m_currentLevel == 2){
					m_WeekTypes [i] = 1;
				}
					
				// 3. 初始化日历年份 1970-2017之间 Calendar_Years
				if (i == 0) {
					// The first question passes -1, so any year is accepted. Later questions pass
					// the previous year, so two questions in a row never share a year.
					InitRightNumber (ref m_Calendar_Years [i], -1, m_YearRandomMin, m_YearRandomMax);
				} else {
					InitRightNumber (ref m_Calendar_Years [i], m_Calendar_Years [i - 1], m_YearRandomMin, m_YearRandomMax);
				}

				// 4. 初始化日历月份 1-12之间 Calendar_Months
				if (i == 0) {
					// Same scheme as the year: consecutive questions get different months.
					InitRightNumber (ref m_Calendar_Months [i], -1, 1, 12);
				} else {
					InitRightNumber (ref m_Calendar_Months [i], m_Calendar_Months [i - 1], 1, 12);
				}

				// 5.  初始化日历天数 1-(本月天数-7)之间 Calendar_Days
				if (i == 0) {
					// The day is capped at month length minus 7 so that day + 7 still falls in the
					// same month. The panel text and AddRightTarget both index that later day.
					// Example: a 30-day month gives days 1..23.
					InitRightNumber (ref m_Calendar_Days [i], -1, 1, MonthReplaceDay (m_Calendar_Years [i], m_Calendar_Months [i]) - 7);
				} else {
					// Later questions also avoid the previous question's day. Example: a 28-day
					// February allows days 1..21.
					InitRightNumber (ref m_Calendar_Days [i], m_Calendar_Days [i - 1], 1, MonthReplaceDay (m_Calendar_Years [i], m_Calendar_Months [i]) - 7);
				}

				// 6. 初始化，当天在一周中的哪一天
				m_Calendar_Weeks [i] = GetAnyDayOfTheWeek (m_Calendar_Years [i], m_Calendar_Months [i], m_Calendar_Days [i]);

				// 7. 初始化周数 Number_Weeks
				if (i == 0) {
					// The week count is capped so that day + weeks*7 stays inside the month.
					// Example: 31-day month, day 10 gives (31-10)/7 = 3, so 1..3 weeks. Because
					// the day is at most monthDays-7, the upper bound is always at least 1.
					InitRightNumber (ref m_Number_Weeks [i], -1, 1, (MonthReplaceDay (m_Calendar_Years [i], m_Calendar_Months [i]) - m_Calendar_Days [i]) / 7);
				} else {
					// Both branches pass -1, so consecutive questions may repeat a week count.
					InitRightNumber (ref m_Number_Weeks [i], -1, 1, (MonthReplaceDay (m_Calendar_Years [i], m_Calendar_Months [i]) - m_Calendar_Days [i]) / 7);
				}

				// 8. 初始化天数 Number_Days ( - 7 > 0 ?  - 7 : 1)
				InitRightNumber (ref m_Number_Days [i], m_Calendar_Days [i], m_Calendar_Days [i] - 7 > 0 ? m_Calendar_Days [i] - 7 : 1, m_Calendar_Days [i] + 7);

				// 9. 初始化选择按钮数值 SelectButtonNumbers
				m_SelectButtonNumbers [i] = new List<int> ();

				// Fills SelectCount distinct candidates. Level 0 draws from 1..14; level 1 draws
				// weekday indices 0..6 (0 is 日 in IntConvertString). Both pools are larger than 4,
				// so the loop ends.
				while ( m_SelectButtonNumbers [i].Count < SelectCount) {
					// Random.Range with int arguments excludes its upper bound, so (1, 15) yields
					// 1..14 and (0, 7) yields 0..6.
					int rn = 0;
					if (m_LevelTypes [i] == 0) {
						rn = Random.Range (1, 15);
					} else if (m_LevelTypes [i] == 1) {
						rn = Random.Range (0, 7);
					}
					// The first draw is taken directly. Later draws are kept only if no earlier
					// entry equals them, so the list holds SelectCount distinct values.
					if ( m_SelectButtonNumbers [i].Count == 0) {
						m_SelectButtonNumbers [i].Add (rn);
					} else {
						bool repeat = false;
						for (int j = 0; j < m_SelectButtonNumbers[i].Count; j++) {
							if (rn == m_SelectButtonNumbers[i] [j]) {
								repeat = true;
							}
						}
						if (!repeat) {
							m_SelectButtonNumbers [i].Add (rn);
						}
					}
				}

				bool isRightResult = false;
				int rightResult = 0;
				// Level 0 always expects 7, the length of a week. Level 1 expects today's weekday,
				// because whole weeks later fall on the same weekday.
				if (m_LevelTypes [i] == 0) {
					rightResult = 7;
				} else if (m_LevelTypes [i] == 1) {
					rightResult = m_Calendar_Weeks[i];
				}
				// Scans the candidates for the expected answer. rightResult is 7 for type 0 and
				// today's weekday for type 1.
				for (int j = 0; j < m_SelectButtonNumbers[i].Count; j++) {
					if (rightResult == m_SelectButtonNumbers [i] [j]) {
						isRightResult = true;
					}
				}
				// If the correct answer was not drawn, it overwrites a random slot. The answer was
				// absent from the list, so the values stay distinct.
				if (!isRightResult) {
					// Random.Range(0, SelectCount) yields a slot in 0..3, so the correct answer
					// can land on any button.
					m_SelectButtonNumbers [i][Random.Range(0,SelectCount)] = rightResult;
				}


			} 

		}

		/// <summary>
		/// Draws a value in [RangeMin, RangeMax] inclusive; the +1 is needed because
		/// Random.Range(int, int) excludes its upper bound. A negative ContrastSelfInt accepts the
		/// first draw. Otherwise it redraws until the value differs from ContrastSelfInt and is not
		/// 0. If the range holds only that value, or only it and 0, the loop never ends.
		/// </summary>
		void InitRightNumber( ref int Int,int ContrastSelfInt , int RangeMin ,int RangeMax ) {
			bool isTrue = true;
			while (isTrue) {
				TempNumber = Random.Range (RangeMin, RangeMax + 1);
				if (ContrastSelfInt < 0) {
					Int = TempNumber;
					isTrue = false;
				} else if (ContrastSelfInt != TempNumber && TempNumber != 0) {
					Int = TempNumber; 
					isTrue = false;
				}
			} 
		}
		/// <summary>
		/// The goal dots are looked up only on the first test and cached. Later tests just move
		/// them by level type.
		/// </summary>
		void InitPritAndAllDot() {
			if (m_currentTest == 0) {
				m_SelectGoalDot = m_FunctionGot.transform.Find ("SelectGoalDot").gameObject;
				m_CalendarGoalDot = m_FunctionGot.transform.Find ("CalendarGoalDot").gameObject;
				m_PanelGoalDot = m_FunctionGot.transform.Find ("PanelGoalDot").gameObject;
			}
			// The panel dot sits at the same local height for both level types. Only the button
			// and calendar dots move.
			m_PanelGoalDot.transform.localPosition = new Vector3 (0f, 3.5f, 0f);
			if (m_LevelTypes[m_currentTest] == 0) {
				// Type 0 puts the buttons in a column on the left and the calendar on the right.
				m_SelectGoalDot.transform.localPosition = new Vector3 (-4f, 1.2f, 0f);
				m_CalendarGoalDot.transform.localPosition = new Vector3 (4f, -1f, 0f);
			} else if (m_LevelTypes [m_currentTest] == 1) {
				// Type 1 puts the buttons in a row along y = -1 starting at x = -4.75, and centres
				// the calendar.
				m_SelectGoalDot.transform.localPosition = new Vector3 (-4.75f, -1f, 0f);
				m_CalendarGoalDot.transform.localPosition = new Vector3 (0f, -1f, 0f);
			}
		}
		/// <summary>
		/// The goal dots must be placed before the panel, buttons and calendar, because those copy
		/// the dots' positions. InitGroup must come before InitPanel and InitSelectButton, because
		/// the text and buttons are parented to the groups it makes.
		/// </summary>
		protected override void BuildSectionUI() {

			InitPritAndAllDot ();

			InitPlayer();

			InitGroup ();

			InitPanel ();

			InitSelectButton ();
			InitCalendar (m_CalendarParticularColor);
		} 
		/// <summary>
		/// The player is hidden here and stays hidden until Finish activates it.
		/// </summary>
		void InitPlayer(){
			p_player.GetComponent<Rigidbody2D> ().freezeRotation = true;
			// Rotation is frozen and the collider is set to 1 by 2 before the player is scaled to
			// 0.8.
			p_player.GetComponent<BoxCollider2D> ().size = new Vector2 (1f, 2f);
			p_player.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
			p_player.gameObject.SetActive (false);
			p_player.GetComponent<SpriteRenderer> ().sortingOrder = 20;
			// Stands the player on the ground by lifting it half its height above the ground's
			// centre.
			p_player.transform.position = new Vector3 (-8f, m_Ground.transform.position.y + p_player.GetComponent<Renderer> ().bounds.extents.y, 0f);

		}
		/// <summary>
		/// Both groups are made anew for each question and destroyed by ClearALLTarget. The name
		/// "SelectButtonGroup" is what MouseActions and iOSMouseActions check to tell an answer
		/// button from other senders.
		/// </summary>
		void InitGroup() {
			m_SelectButtonGroup = new GameObject ("SelectButtonGroup");
			m_SelectButtonGroup.transform.position = Vector3.zero;

			m_TextGroup = new GameObject ("TextGroup");
			m_TextGroup.transform.position = Vector3.zero;
		}
		/// <summary>
		/// Builds the sentence as separate TextMesh pieces in reading order. m_PanelTextNum1,
		/// m_PanelTextNum2 and m_PanelTextNum3 keep the pieces that the answer animation later
		/// reads and moves.
		/// </summary>
		void InitPanel() {
			m_Panel = Instantiate(m_PanelPrefab );
			m_Panel.name = "Panel";
			m_Panel.transform.position = m_PanelGoalDot.transform.position;

			if (m_LevelTypes [m_currentTest] == 0) {

				// m_TextMesh is reused as scratch for the fixed words. Only m_TextArrangeIst keeps
				// every piece.
				InitTargetText(ref m_TextMesh, Vector3.zero, "今天是", m_TextInitialColor,m_CurrentTextSize);
				m_TextArrangeIst.Add ( m_TextMesh); 

				InitTargetText(ref m_PanelTextNum1, Vector3.zero, m_Calendar_Days [m_currentTest].ToString(), m_TextInitialColor,m_CurrentTextSize);
				m_TextArrangeIst.Add ( m_PanelTextNum1); 

				InitTargetText(ref m_TextMesh, Vector3.zero, "号,", m_TextInitialColor,m_CurrentTextSize);
				m_TextArrangeIst.Add ( m_TextMesh); 

				InitTargetText(ref m_TextMesh, Vector3.zero, "一周后是", m_TextInitialColor,m_CurrentTextSize);
				m_TextArrangeIst.Add ( m_TextMesh); 

				// Shows today + 7. Example: day 12 makes the sentence read 12号, then 19号, then the
				// blank for 7.
				InitTargetText(ref m_PanelTextNum2, Vector3.zero, (m_Calendar_Days [m_currentTest] + 7).ToString(), m_TextInitialColor,m_CurrentTextSize);
				m_TextArrangeIst.Add ( m_PanelTextNum2); 

				InitTargetText(ref m_TextMesh, Vector3.zero, "号,", m_TextInitialColor,m_CurrentTextSize);
				m_TextArrangeIst.Add ( m_TextMesh); 

				InitTargetText(ref m_TextMesh, Vector3.zero, "那么一周一共有", m_TextInitialColor,m_CurrentTextSize);
				m_TextArrangeIst.Add ( m_TextMesh); 

				InitTargetText(ref m_PanelTextNum3, Vector3.zero, "___", m_TextInitialColor,m_CurrentTextSize);
				m_TextArrangeIst.Add ( m_PanelTextNum3); 

				InitTargetText(ref m_TextMesh, Vector3.zero, "天。", m_TextInitialColor,m_CurrentTextSize);
				m_TextArrangeIst.Add ( m_TextMesh); 

			}else if( m_LevelTypes [m_currentTest] == 1 ){
				// Builds the opening clause from the reference day and its weekday, computed in
				// the same year and month. Example: if the 9th is a Monday, the clause reads
				// 9号是星期一,今天是.
				string anytDayOfTheWeek = m_Number_Days [m_currentTest] + "号是" + IntConvertString(GetAnyDayOfTheWeek(m_Calendar_Years [m_currentTest], m_Calendar_Months [m_currentTest], m_Number_Days [m_currentTest]),true) + ",今天是" ; 

				InitTargetText(ref m_TextMesh, Vector3.zero, anytDayOfTheWeek , m_TextInitialColor,m_CurrentTextSize);
				m_TextArrangeIst.Add ( m_TextMesh); 

				InitTargetText(ref m_PanelTextNum1 , Vector3.zero, m_Calendar_Days[m_currentTest].ToString() , m_TextInitialColor,m_CurrentTextSize);
				m_TextArrangeIst.Add ( m_PanelTextNum1 ); 

				InitTargetText(ref m_TextMesh, Vector3.zero, "号,", m_TextInitialColor,m_CurrentTextSize);
				m_TextArrangeIst.Add ( m_TextMesh); 

				if (m_WeekTypes [m_currentTest] == 0) {
					// Week type 0 states the interval in weeks, for example 2周. Week type 1 states
					// it in days, for example 2 weeks gives 14天.
					InitTargetText (ref m_PanelTextNum2, Vector3.zero, m_Number_Weeks [m_currentTest] + "周", m_TextInitialColor, m_CurrentTextSize);
					m_TextArrangeIst.Add (m_PanelTextNum2);
				} else if (m_WeekTypes [m_currentTest] == 1) {
					InitTargetText (ref m_PanelTextNum2, Vector3.zero, m_Number_Weeks [m_currentTest] * 7 + "天", m_TextInitialColor, m_CurrentTextSize);
					m_TextArrangeIst.Add (m_PanelTextNum2);
				}
				InitTargetText(ref m_TextMesh, Vector3.zero, "后的当天是星期", m_TextInitialColor,m_CurrentTextSize);
				m_TextArrangeIst.Add ( m_TextMesh); 

				InitTargetText(ref m_PanelTextNum3, Vector3.zero, "__", m_TextInitialColor,m_CurrentTextSize);
				m_TextArrangeIst.Add ( m_PanelTextNum3); 

				InitTargetText(ref m_TextMesh, Vector3.zero, "。", m_TextInitialColor,m_CurrentTextSize);
				m_TextArrangeIst.Add ( m_TextMesh); 

			}

			// The panel sentence is centred: the first piece is placed so that the total width
			// straddles x = 0, then ArrangeText chains the others after it.
			float strLenth = StringLength (m_TextArrangeIst, 0f);
			for (int j = 0; j < m_TextArrangeIst.Count; j++) {
				// All pieces start at the first piece's centred position. Example: a total width
				// of 10 with a first piece 2 wide puts its centre at -5 + 1 = -4. The y value is a
				// world coordinate, and it works as a local one because TextGroup sits at the
				// origin.
				m_TextArrangeIst [j].transform.localPosition = new Vector3 ( -strLenth / 2f + m_TextArrangeIst [0].GetComponent<Renderer> ().bounds.extents.x , m_PanelGoalDot.transform.position.y, 0f);
			}

			// Chains each later piece to the right of the one before with no extra gap, matching
			// the zero offset used in StringLength.
			ArrangeText (m_TextArrangeIst , 0);
		}
		/// <summary>
		/// Each button starts on SelectGoalDot. ArrangeTarget then keeps button 0 there and spaces
		/// the rest from it.
		/// </summary>
		void InitSelectButton() {
			for (int i = 0; i < SelectCount; i++) {
				m_SelectButton = Instantiate(m_SelectButtonPrefab );
				m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
				m_SelectButton.transform.position = m_SelectGoalDot.transform.position;

				if (m_LevelTypes [m_currentTest] == 0) {
					// Type 0 shows the number itself. Type 1 shows only the weekday character,
					// without the 星期 prefix.
					m_SelectButton.transform.Find ("Text").GetComponent<TextMesh> ().text = m_SelectButtonNumbers [m_currentTest][i].ToString();
				} else if (m_LevelTypes [m_currentTest] == 1) {
					m_SelectButton.transform.Find ("Text").GetComponent<TextMesh> ().text = IntConvertString(m_SelectButtonNumbers [m_currentTest][i],false);
				}
				// The button name holds the raw number. It is read back into m_CurrentButtonNum
				// and parsed in JudgeResult, so it must stay numeric.
				m_SelectButton.name = m_SelectButtonNumbers [m_currentTest][i].ToString ();
				m_SelectButton.AddComponent<OnMouseAction>();
				m_SelectButtonIst.Add (m_SelectButton);
			}
			if (m_LevelTypes [m_currentTest] == 0) {
				// Type 0 stacks the buttons 1.5 apart going down. Type 1 lines them 3 apart going
				// right, for example at x = -4.75, -1.75, 1.25 and 4.25.
				ArrangeTarget (m_SelectButtonIst, 0f, -1.5f,ArrangeType.OneRowRandomNumVertical);
			} else if (m_LevelTypes [m_currentTest] == 1) {
				ArrangeTarget (m_SelectButtonIst, 3f, 0f,ArrangeType.OneRowRandomNumHorizontal);
			}
		}
		/// <summary>
		/// Used only by ShowCalendar for day-type questions. ClearALLTarget destroys it.
		/// </summary>
		void InitPrompt(Vector3 Pos) {
			m_Prompt = Instantiate(m_PromptPrefab );
			m_Prompt.name = "Panel";
			m_Prompt.transform.position = Pos;
		}

		/// <summary>
		/// Fills the year and month labels and the weekday header. The header text comes from
		/// IntConvertString(i), so the Week group's children must be in Sunday-first order, like
		/// the day grid.
		/// </summary>
		void InitCalendar(Color32 color) {
			m_Calendar = Instantiate(m_CalendarPrefab );
			m_Calendar.name = "Calendar";
			m_Calendar.transform.position = m_CalendarGoalDot.transform.position;

			m_Calendar.transform.Find ("Year").Find ("Number").GetComponent<TextMesh> ().text = m_Calendar_Years[m_currentTest] + "年";
			m_Calendar.transform.Find ("Year").Find ("Number").GetComponent<TextMesh> ().color = color;
			m_Calendar.transform.Find ("Month").Find ("Number").GetComponent<TextMesh> ().text = m_Calendar_Months [m_currentTest] + "月";
			m_Calendar.transform.Find ("Month").Find ("Number").GetComponent<TextMesh> ().color = color;
			for (int i = 0; i < m_Calendar.transform.Find ("Week").childCount; i++) {
				m_Calendar.transform.Find ("Week").GetChild (i).GetComponent<TextMesh> ().text = IntConvertString (i, false);
				// Colours columns 0 and 6 of the weekday header.
				if (i == 0 || i % 6 == 0) {
					m_Calendar.transform.Find ("Week").GetChild (i).GetComponent<TextMesh> ().color = color;
				} else {
					m_Calendar.transform.Find ("Week").GetChild (i).GetComponent<TextMesh> ().color = m_TextInitialColor;
				}

			}
			InitCalendar_Day (color);
			// Starts the rim animation on today's cell.
			PlayTween( m_CalendarCurrenrAllDayIst[m_Calendar_Days[m_currentTest]-1] , true);

			// Type 0 shows the calendar at once. Type 1 keeps it hidden until ShowCalendar slides
			// it in after the pick.
			if (m_LevelTypes [m_currentTest] == 0) {
				m_Calendar.SetActive (true);
			} else if (m_LevelTypes [m_currentTest] == 1) {
				m_Calendar.SetActive (false);
			}

		}
		/// <summary>
		/// Cell index = weekday of the 1st + (day-1), so each row of 7 starts on Sunday. The Day
		/// prefab must have at least firstWeekday + monthDays children.
		/// m_CalendarCurrenrAllDayIst[d-1] is day d of the month.
		/// </summary>
		void InitCalendar_Day(Color32 color) {
			// Collects every cell of the prefab's Day group, filled or not, in child order.
			for (int i = 0; i < m_Calendar.transform.Find ("Day").childCount; i++) {
				m_CalendarAllDayDotIst.Add ( m_Calendar.transform.Find ("Day").GetChild (i).gameObject );
			}

			for (int i = 0; i < m_CalendarAllDayDotIst.Count; i++) {

				// Colours the first and last column of each 7-wide row (Sunday and Saturday).
				if ( i == 0 || i % 7 == 0 || (i + 1) % 7 == 0 ) {
					m_CalendarAllDayDotIst [i].GetComponent<TextMesh> ().color = color;
				} else {
					m_CalendarAllDayDotIst [i].GetComponent<TextMesh> ().color = m_TextInitialColor;
				}
				// Every cell starts blank. Only the cells for real dates get text in the loop
				// below, so the leading and trailing cells stay empty.
				m_CalendarAllDayDotIst [i].GetComponent<TextMesh> ().text = string.Empty;
				// All cells start on the top-left cell's spot. ArrangeTarget keeps cell 0 there
				// and offsets the rest from it.
				m_CalendarAllDayDotIst [i].transform.localPosition = new Vector3 ( -2.4f, 0.2f, 0f);
			}
				
			// Lays the cells out in rows of 7: columns 0.8 apart and rows 0.45 lower.
			ArrangeTarget (m_CalendarAllDayDotIst, 0.8f, -0.45f,ArrangeType.MoreRowFixedNumHorizontal,m_CalendarAllDayDotIst.Count,7);

			// The weekday of the 1st is the index of the first dated cell. Example: a month
			// starting on Wednesday (3) puts day 1 in cell 3 and day 10 in cell 12, which is row
			// 1, column 5 (Friday).
			int TheFirstOfTheWeek = GetAnyDayOfTheWeek( m_Calendar_Years [m_currentTest] , m_Calendar_Months [m_currentTest] , 1 );
			print (TheFirstOfTheWeek + "星期");
			int totalDayNum =  MonthReplaceDay( m_Calendar_Years [m_currentTest] ,m_Calendar_Months [m_currentTest]);
			print (totalDayNum + "总天数");
			for (int i = TheFirstOfTheWeek; i < totalDayNum + TheFirstOfTheWeek; i++) {
				m_CalendarAllDayDotIst [i].GetComponent<TextMesh> ().text = (i - TheFirstOfTheWeek + 1).ToString ();
				// The rim stays hidden on each dated cell until PlayTween turns it on.
				m_CalendarAllDayDotIst [i].transform.Find ("Rim").gameObject.SetActive( false );
				m_CalendarAllDayDotIst [i].transform.Find ("Rim").GetComponent<SpriteRenderer>().sortingOrder  = 5;

				m_CalendarAllDayDotIst [i].transform.Find ("Rim").GetComponent<SpriteRenderer>().color = new Color32 (184,23,210,255);
				// Only dated cells get an animator on their Rim, so PlayTween works only on
				// entries of m_CalendarCurrenrAllDayIst.
				InitRimTween ( m_CalendarAllDayDotIst [i].transform.Find ("Rim").gameObject  );
				m_CalendarCurrenrAllDayIst.Add( m_CalendarAllDayDotIst [i]  );
			}
				
		}
		/// <summary>
		/// Copies the frames from the rim-tween prefab's children in child order, and adds the
		/// animator disabled so nothing plays until PlayTween. At 10 frames per second and one
		/// cycle, a 5-frame strip plays for 0.5 s.
		/// </summary>
		void InitRimTween (GameObject Obj) {
			Obj.AddComponent<SpriteAnimator> ();
			Obj.GetComponent<SpriteAnimator> ().sprites = new Sprite[ m_CalendarTextRimTweenPrefab.transform.childCount ];
			for (int i = 0; i < m_CalendarTextRimTweenPrefab.transform.childCount; i++) {
				Obj.GetComponent<SpriteAnimator> ().sprites [i] = m_CalendarTextRimTweenPrefab.transform.GetChild (i).GetComponent<SpriteRenderer>().sprite;
			}
			Obj.GetComponent<SpriteAnimator> ().framesPerSecond = 10;
			Obj.GetComponent<SpriteAnimator> ().totalCycles = 1;
			Obj.GetComponent<SpriteAnimator> ().enableAnimation = false;
		}
		/// <summary>
		/// Shows or hides the cell's Rim child and starts or stops its animator together, so a
		/// hidden rim never keeps animating.
		/// </summary>
		void PlayTween (GameObject Obj,bool IsTrue) {
			Obj.transform.Find("Rim").gameObject.SetActive( IsTrue );
			Obj.transform.Find ("Rim").GetComponent<SpriteAnimator> ().enableAnimation = IsTrue;
		}
		/// <summary>
		/// The ref parameter makes the caller's field point at the new object. Parenting to
		/// m_TextGroup lets ClearALLTarget remove it with the group. TextPos is applied as a world
		/// position.
		/// </summary>
		void InitTargetText(ref  GameObject TextTarget,Vector3 TextPos,string TextNum,Color32 color ,int FontSize) {
			TextTarget = Instantiate (m_TextMeshPrefab);
			TextTarget.name = ("TextTarget");
			TextTarget.transform.parent = m_TextGroup.transform;
			TextTarget.transform.position = TextPos;
			TextTarget.GetComponent<TextMesh> ().text = TextNum.ToString ();
			TextTarget.GetComponent<TextMesh> ().color = color;
			TextTarget.GetComponent<TextMesh> ().fontSize = FontSize;
		}
		/// <summary>
		/// Sums the rendered widths plus one offset per item, so the result matches the spacing
		/// ArrangeText uses.
		/// </summary>
		float StringLength(List<GameObject> Ist,float Offset) {
			float lenth = 0;
			for(int i=0;i<Ist.Count;i++){
				lenth = lenth+Ist[i].GetComponent<Renderer>().bounds.size.x;
			}
			// Example: widths 1.0, 0.5 and 2.0 with offset 0.2 give 3.5 + 3 × 0.2 = 4.1.
			lenth = lenth + Ist.Count * Offset;
			return lenth;
		}

		/// <summary>
		/// Returns 0 for a month outside 1..12, which would make the day ranges above negative.
		/// </summary>
		int MonthReplaceDay(int year,int month) {
			int TotalDays = 0;
			switch(month)
			{
			case 01: TotalDays = 31; break;
			case 02: 
				// Within the 1970..2017 range drawn here, a year divisible by 4 gets a 29-day
				// February. Example: 2000 and 2016 both get 29.
				if (year % 4 == 0 && year != 200) {
					TotalDays = 29; break;
				} else {
					TotalDays = 28; break;
				}
			case 03: TotalDays = 31; break;
			case 04: TotalDays = 30; break;
			case 05: TotalDays = 31; break;
			case 06: TotalDays = 30; break;
			case 07: TotalDays = 31; break;
			case 08: TotalDays = 31; break;
			case 09: TotalDays = 30; break;
			case 10: TotalDays = 31; break;
			case 11: TotalDays = 30; break;
			case 12: TotalDays = 31; break;
			}
			return TotalDays;
		}
		/// <summary>
		/// Returns 0..6 with 0 as Sunday (日), matching IntConvertString and the calendar column
		/// order. m_tempTotalDay starts at 1 and then adds the lengths of months 1..Month-1, so it
		/// is the day-of-year of the 1st of Month. Example: 2017-01-01 gives 2016+504-20+5+1+1-1 =
		/// 2506, and 2506 % 7 = 0, which is 日.
		/// </summary>
		int GetAnyDayOfTheWeek(int Year,int Month,int Day) {
			int TheDay;
			m_tempTotalDay = 0;
			// Index j = 0 adds the 1 for the 1st of the month, and each j from 1 to Month-1 adds
			// that month's length. Example: March 2016 gives 1 + 31 + 29 = 61.
			for (int j = 0; j < Month; j++) {
				if (j == 0) {
					m_tempTotalDay++;
				} else {
					m_tempTotalDay = m_tempTotalDay + MonthReplaceDay (Year, j);
				}
			}
			if (Year % 4 == 0 && Year != 200) {
				if (Month > 2) {
					// A common year shifts the weekday by 1 (365 = 52 × 7 + 1) and a leap year by
					// 2. Year-1 plus the leap-year count before this year gives that shift.
					// Example: 2016-03-01 gives 2015 + 503 - 20 + 5 + 61 + 1 - 1 = 2564, and 2564
					// % 7 = 2, which is 二 (Tuesday).
					TheDay = (Year - 1 + (Year - 1 )/ 4 - (Year - 1) / 100 + (Year - 1) / 400 + m_tempTotalDay + Day - 1) % 7;
				} else {
					TheDay = (Year - 1 + (Year - 1) / 4 - (Year - 1) / 100 + (Year - 1) / 400 + m_tempTotalDay + Day - 1) % 7;
				}
			} else {
				TheDay = (Year - 1 + (Year - 1) / 4 - (Year - 1) / 100 + (Year - 1) / 400 + m_tempTotalDay + Day - 1) % 7;
			}
			return TheDay;
		}
		/// <summary>
		/// Maps 0..6 to 日, 一 … 六. IsSign adds the 星期 prefix. Any other value yields only the prefix
		/// or an empty string.
		/// </summary>
		string IntConvertString(int Int,bool IsSign) {
			string result = string.Empty;
			string sign = string.Empty;
			if (IsSign) {
				sign = "星期";
			} else {
				sign = string.Empty;
			}
			switch (Int) {
			case 0:
				result =  "日";
				break;
			case 1:
				result =  "一";
				break;
			case 2:
				result = "二";
				break;
			case 3:
				result = "三";
				break;
			case 4:
				result =  "四";
				break;
			case 5:
				result = "五";
				break;
			case 6:
				result = "六";
				break;
			}
			return sign + result;
		}
		/// <summary>
		/// Places each item at the previous one plus the sum of both half-widths and the offset.
		/// The first item's position must already be set.
		/// </summary>
		void ArrangeText (List<GameObject> Ist,float offset) {
			// Example: a previous centre at 0, with widths 2 and 1 and offset 0.2, puts the next
			// centre at 1 + 0.5 + 0.2 = 1.7.
			for (int i = 1; i < Ist.Count; i++) {
				float dis = Ist [i - 1].transform.GetComponent<Renderer>().bounds.extents.x + Ist [i].transform.GetComponent<Renderer>().bounds.extents.x + offset; 
				Ist [i].transform.localPosition = Ist [i - 1].transform.localPosition + dis * new Vector3 (1, 0, 0);
			}
		}

		/// <summary>
		/// i == i / SeveralGroup * SeveralGroup holds when i is a multiple of SeveralGroup.
		/// Example: with SeveralGroup 3, items 3 and 6 get the extra gap.
		/// </summary>
		void GroupArrangeTarget( List<GameObject> Ist ,float ObjdistanceX,int SeveralGroup,float GroupObjdistanceX) {
			if (Ist.Count > 0) {
				for (int i = 1; i < Ist.Count; i++) {
					// Adds an extra GroupObjdistanceX gap before every SeveralGroup-th item,
					// except at i = 1.
					if (i == i / SeveralGroup * SeveralGroup && i > 1) {
						Ist [i].transform.position = Ist [i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3 (1, 0, 0);
					} else {
						Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
					}
				} 
			} else {
				Debug.LogError ( "传入操作列表不是有效的！！！长度为" + Ist.Count);
			}
		}
		/// <summary>
		/// Row count is Count/Num rounded up. Example: 42 cells in rows of 7 give 6 passes, and 40
		/// cells also give 6. The vertical kind builds columns the same way, with X and Y swapped.
		/// </summary>
		void ArrangeTarget( List<GameObject> Ist ,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType ,int Sum ,int Num) {
			if (Ist.Count > 0) {
				switch (arrangeType) {
				case ArrangeType.MoreRowFixedNumVertical:
					for (int j = 0; j < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); j++) {
						if (j * Num != 0) {
							Ist [j * Num].transform.position = Ist [j * Num - Num].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
						}
						for (int i = 1 + j * Num; i < Ist.Count; i++) {
							Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
						}
					} 
					break;
				case ArrangeType.MoreRowFixedNumHorizontal:
					// Each pass places one row start below the previous row start, then lays the
					// rest of the list along a line from it. The next pass then re-lays everything
					// from the following row start, so only the last write for each row remains.
					for (int j = 0; j < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); j++) {

						if (j * Num != 0) {
							Ist [j * Num].transform.position = Ist [j * Num - Num].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
						}
						for (int i = 1 + j * Num; i < Ist.Count; i++) {
							Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
						}
					} 
					break;
				}
			} else {
				Debug.LogError ( "传入操作列表不是有效的！！！长度为" + Ist.Count);
			}
		}


		/// <summary>
		/// Item 0 stays where it is, and each later item is placed one step of ObjdistanceX right
		/// or ObjdistanceY up from the previous one. A negative distance goes left or down.
		/// </summary>
		void ArrangeTarget( List<GameObject> Ist ,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType ) {
			if (Ist.Count > 0) {
				switch (arrangeType) {
				case ArrangeType.OneRowRandomNumHorizontal:
					for (int i = 1; i < Ist.Count; i++) {
						Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
					} 
					break;
				case ArrangeType.OneRowRandomNumVertical:
					for (int i = 1; i < Ist.Count; i++) {
						Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceY * new Vector3 (0,1, 0);
					} 
					break;
				}
			} else {
				Debug.LogError ( "传入操作列表不是有效的！！！长度为" + Ist.Count);
			}
		}

		/// <summary>
		/// Spreads the items symmetrically around their positions by Objdistance. An even count
		/// puts the middle pair half a step either side of centre. The odd-count branch measures
		/// from this manager's own position when tweening.
		/// </summary>
		void CentreArrangeTarget( List<GameObject> Ist , float Objdistance, bool IsTween,ArrangeType arrangeType) {
			if (Ist.Count > 0) {
				switch (arrangeType) {
				case ArrangeType.CentreArrangeHorizontal:
					// 左右相间
					if (Ist.Count == 1) {
						// A single item has nothing to be spaced against, so it stays put.
						return;
					}
					// Example: 4 items at x = 0 with distance 2 end at -3, -1, +1 and +3. The
					// inner pair moves half a step, and each item further out moves one more step.
					if (Ist.Count % 2 == 0) {
						float distanceForRightLeftPositionX = Objdistance / 2; // （偶数的特点）
						for (int i = Ist.Count / 2 - 1; i >= 0; i--) {

							if (i == Ist.Count / 2 - 1) {
								if (IsTween) {
									iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("x", Ist [Ist.Count / 2 - 1].transform.position.x - distanceForRightLeftPositionX, "time", 1, "easeType", iTween.EaseType.linear));
								} else {
									Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x - distanceForRightLeftPositionX, Ist [Ist.Count / 2 - 1].transform.position.y, Ist [Ist.Count / 2 - 1].transform.position.z);
								}
								distanceForRightLeftPositionX = distanceForRightLeftPositionX + Objdistance;
							} else {
								if (IsTween) {
									iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x - distanceForRightLeftPositionX, "easeType", iTween.EaseType.linear, "time", 1));
								} else {
									Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - distanceForRightLeftPositionX, Ist [i].transform.position.y, Ist [i].transform.position.z);
								}
								distanceForRightLeftPositionX = distanceForRightLeftPositionX + Objdistance;
							}
						} 
						float distanceForLeftRightPositionX = Objdistance / 2;
						for (int j = Ist.Count / 2; j < Ist.Count; j++) {
							if (j == Ist.Count / 2) {
								if (IsTween) {
									iTween.MoveTo (Ist [ Ist.Count / 2], iTween.Hash ("x", Ist [ Ist.Count / 2].transform.position.x + distanceForLeftRightPositionX, "easeType", iTween.EaseType.linear, "time", 1));
								} else {
									Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x + distanceForLeftRightPositionX, Ist [Ist.Count / 2].transform.position.y, Ist [Ist.Count / 2].transform.position.z);
								}
								distanceForLeftRightPositionX = distanceForLeftRightPositionX + Objdistance;
							} else {
								if (IsTween) {
									iTween.MoveTo (Ist [j], iTween.Hash ("x", Ist [j].transform.position.x + distanceForLeftRightPositionX, "easeType", iTween.EaseType.linear, "time", 1));
								} else {
									Ist [j].transform.localPosition = new Vector3 (Ist [j].transform.position.x + distanceForLeftRightPositionX, Ist [j].transform.position.y, Ist [j].transform.position.z);
								}
								distanceForLeftRightPositionX = distanceForLeftRightPositionX + Objdistance;
							}
						}
					} else {
						// Odd count: the middle item at index Count/2 does not move. Example: 3
						// items at x = 0 with distance 2 end at -2, 0 and +2.
						float distanceForLeftRightPositionX = Objdistance;
						for (int j = Ist.Count / 2 - 1; j >= 0; j--) {
							if (IsTween) {
								iTween.MoveTo (Ist [j], iTween.Hash ("x", transform.position.x - distanceForLeftRightPositionX, "easeType", iTween.EaseType.linear, "time", 1));
							} else {
								Ist [j].transform.localPosition = new Vector3 (Ist [j].transform.position.x - distanceForLeftRightPositionX, Ist [j].transform.position.y, Ist [j].transform.position.z);
							}
							distanceForLeftRightPositionX = distanceForLeftRightPositionX + Objdistance;
						}

						float distanceForRightLeftPositionX = Objdistance;
						for (int j = Ist.Count / 2 + 1; j < Ist.Count; j++) {
							if (IsTween) {
								iTween.MoveTo (Ist [j], iTween.Hash ("x", transform.position.x + distanceForRightLeftPositionX, "easeType", iTween.EaseType.linear, "time", 1));						
							} else {
								Ist [j].transform.localPosition = new Vector3 (Ist [j].transform.position.x + distanceForRightLeftPositionX, Ist [j].transform.position.y, Ist [j].transform.position.z);						
							}
							distanceForRightLeftPositionX = distanceForRightLeftPositionX + Objdistance;
						}
					}
					break;
				case ArrangeType.CentreArrangeVertical:
					// 上下相间
					if (Ist.Count == 1) {
						return;
					}
					if (Ist.Count % 2 == 0) {
						float distanceForRightLeftPositionY = Objdistance / 2; // （偶数的特点）
						for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
							if (i == Ist.Count / 2 - 1) {
								if (IsTween) {
									iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("y", Ist [Ist.Count / 2 - 1].transform.position.y - distanceForRightLeftPositionY, "time", 1,"easeType", iTween.EaseType.linear ));
								} else {
									Ist [Ist.Count / 2-1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x, Ist [Ist.Count / 2 - 1].transform.position.y - distanceForRightLeftPositionY, Ist [Ist.Count / 2 - 1].transform.position.z);
								}
								distanceForRightLeftPositionY = distanceForRightLeftPositionY + Objdistance;
							} else {
								if (IsTween) {
									iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y - distanceForRightLeftPositionY, "easeType", iTween.EaseType.linear, "time", 1 ));
								} else {
									Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - distanceForRightLeftPositionY, Ist [i].transform.position.z);
								}
								distanceForRightLeftPositionY = distanceForRightLeftPositionY + Objdistance;
							}
						} 
						float distanceForLeftRightPositionY = Objdistance / 2;
						for (int j = Ist.Count / 2; j < Ist.Count; j++) {
							if (j == Ist.Count / 2) {
								if (IsTween) {
									iTween.MoveTo (Ist [ Ist.Count / 2], iTween.Hash ("y", Ist [ Ist.Count / 2].transform.position.y + distanceForLeftRightPositionY, "easeType", iTween.EaseType.linear , "time", 1));
								} else {
									Ist [ Ist.Count / 2].transform.localPosition = new Vector3 (Ist [ Ist.Count / 2].transform.position.x, Ist [ Ist.Count / 2].transform.position.y + distanceForLeftRightPositionY, Ist [ Ist.Count / 2].transform.position.z);
								}
								distanceForLeftRightPositionY = distanceForLeftRightPositionY + Objdistance;
							} else {
								if (IsTween) {
									iTween.MoveTo (Ist [j], iTween.Hash ("y", Ist [j].transform.position.y + distanceForLeftRightPositionY, "easeType", iTween.EaseType.linear, "time", 1));
								} else {
									Ist [j].transform.localPosition = new Vector3 (Ist [j].transform.position.x, Ist [j].transform.position.y + distanceForLeftRightPositionY, Ist [j].transform.position.z);
								}
								distanceForLeftRightPositionY = distanceForLeftRightPositionY + Objdistance;
							}
						}
					} else {
						float distanceForLeftRightPositionY = Objdistance;
						for (int j = Ist.Count / 2 - 1; j >= 0; j--) {
							if (IsTween) {
								iTween.MoveTo (Ist [j], iTween.Hash ("y", transform.position.y - distanceForLeftRightPositionY,  "easeType", iTween.EaseType.linear, "time", 1));
							} else {
								Ist [j].transform.localPosition = new Vector3 (Ist [j].transform.position.x, Ist [j].transform.position.y - distanceForLeftRightPositionY, Ist [j].transform.position.z);
							}
							distanceForLeftRightPositionY = distanceForLeftRightPositionY + Objdistance;
						}
						float distanceForRightLeftPositionY = Objdistance;
						for (int j = Ist.Count / 2 + 1; j < Ist.Count; j++) {
							if (IsTween) {
								iTween.MoveTo (Ist [j], iTween.Hash ("y", transform.position.y + distanceForRightLeftPositionY, "easeType", iTween.EaseType.linear, "time", 1));						
							} else {
								Ist [j].transform.localPosition = new Vector3 (Ist [j].transform.position.x, Ist [j].transform.position.y + distanceForRightLeftPositionY, Ist [j].transform.position.z);						
							}
							distanceForRightLeftPositionY = distanceForRightLeftPositionY + Objdistance;
						}
					}

					break;
				}
			} else {
				Debug.LogError ( "传入操作列表不是有效的！！！长度为" + Ist.Count);
			}

		}

		/// <summary>
		/// Redo is ignored during an animation and restarts the current question as not correct.
		/// </summary>
		private void RedoCurrentTest(){
			if (!m_duringAnimation) {
				// Restarting goes through NewTest, which rebuilds the same pre-drawn question,
				// because m_currentTest is unchanged.
				ChangeiOSConfirmButton(false);
				m_currentTestIsCorrect = false;
				NewTest();
			}
		}

		// iPad上的确认等待触发 开启动作
		private void iOSMouseActions(GameObject sender,string eventString){
			switch (eventString) {
			case "enter":
				if (sender != p_iOSConfirmButton) { 
				}
				break;
			case "exit":
				// On tablets a press only marks the button. Leaving it before release cancels the
				// mark, and release on the marked button commits the choice.
				if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsClickButton == m_buttonName) {
					m_IsClickButton = null;
					m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);

				}
				break;
			case "down":
				// Events from the confirm button are ignored here.
				if (sender == p_iOSConfirmButton) {
				} else if (m_buttonName.transform.parent.name == "SelectButtonGroup") {
					m_IsClickButton = m_buttonName;
					m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
				}
				break;
			case "up":
				// m_IsClickButton is tested by Unity's object-to-bool conversion, so the release
				// commits only after a press on an answer button set it and no exit cleared it.
				if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsClickButton) {
					m_IsClickButton = null;
					// Committing sets m_duringAnimation first, so no second pick can start before
					// the result chain ends.
					m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
					m_buttonName.transform.Find ("End").gameObject.SetActive (true);
					m_duringAnimation = true;
					// The button's name is its raw numeric value. JudgeResult and
					// ProduceSelectText parse it later.
					m_CurrentButtonNum = m_buttonName.name;
					// These three steps run in order. The other buttons fade out, the calendar
					// cells to light are collected, and the label flight starts the callback
					// chain.
					HideUnnecessaryTarget ();
					AddRightTarget ();
					ProduceSelectText ();
				}
				break;
			}
		}
		// 鼠标事件响应
		protected override void MouseActions(GameObject sender,string eventString) {
			// Every input is ignored while a selection animates. NewTest clears the flag.
			if (m_duringAnimation) {
				return;
			}
			// The base class handles the event first. p_blocked, which it may set, stops
			// everything below.
			base.MouseActions(sender,eventString);
			if (p_blocked) {
				return;
			}
			if (sender == p_redo && eventString == "down") {
				RedoCurrentTest();
			}
			// Status-bar children return here, so they never become m_buttonName.
			if (sender.transform.parent == p_statusBar.transform) {
				return;
			}
			if ( sender != p_iOSConfirmButton) { 
				// The confirm button is never stored, so m_buttonName keeps the last answer button
				// or other sender.
				m_buttonName = sender;
			}

			// Tablets use the press-and-release scheme. Other devices commit a pick on the first
			// press.
			if (ResourceManager.Instance.isTablet) {
				iOSMouseActions (sender, eventString);
			} else {
				switch (eventString) {
				case "enter":

					// Hover only toggles the "Enter" highlight. It commits nothing.
					if (m_buttonName.transform.parent.name == "SelectButtonGroup") {
						m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
					}
					break;
				case "exit":
					if (m_buttonName.transform.parent.name == "SelectButtonGroup") {
						m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
					}
					break;
				case "down":
					// On non-tablet input a single press commits the pick with the same steps as a
					// tablet release.
					if (m_buttonName.transform.parent.name == "SelectButtonGroup") {
						m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
						m_buttonName.transform.Find ("End").gameObject.SetActive (true);
						m_duringAnimation = true;
						m_CurrentButtonNum = m_buttonName.name;
						HideUnnecessaryTarget ();
						AddRightTarget ();
						ProduceSelectText ();

					}
				
					break;

				}
			}
		}
		/// <summary>
		/// Fades every other button to alpha 0 over 0.5 s and then deactivates it through Hide. The
		/// picked button's label dims to 0.4 after a 0.5 s delay.
		/// </summary>
		void HideUnnecessaryTarget() {
			for(int i =0;i<m_SelectButtonIst.Count;i++){
				if (m_SelectButtonIst [i] != m_buttonName) {

				// iTween calls back by method name ("Hide"), so renaming these methods silently
				// breaks the chain.
				iTween.ColorTo (m_SelectButtonIst [i], iTween.Hash ("a", 0,"time" , 0.5f, "oncomplete", "Hide", "oncompleteparams", m_SelectButtonIst [i], "completetarget", gameObject));
				}
				else {
					iTween.ColorTo (m_buttonName.transform.Find ("Text").gameObject, iTween.Hash ("a", 0.4f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
				}
			}
		}
		/// <summary>
		/// Receives its target through iTween's oncompleteparams.
		/// </summary>
		void Hide (GameObject Obj) {Obj.SetActive(false); }
		// 从日历中，生成下一步需要的数组
		void AddRightTarget () {
			if (m_LevelTypes [m_currentTest] == 0) {
				for (int i = 0; i < 7; i++) {
					m_CalendarTweenIst.Add (m_CalendarCurrenrAllDayIst [m_Calendar_Days [m_currentTest] + i]);
				}
			} else if (m_LevelTypes [m_currentTest] == 1) {
				for (int i = 0; i < m_Number_Weeks [m_currentTest]; i++) {
					m_CalendarTweenIst.Add (m_CalendarCurrenrAllDayIst [ m_Calendar_Days [m_currentTest] - 1 + (i + 1 ) * 7 ]);
				}
			}
		}
		/// <summary>
		/// Creates a copy of the picked label at the button's text position and flies it to the
		/// blank after 0.5 s. Type 1 turns the stored number back into its weekday character.
		/// </summary>
		void ProduceSelectText () {
			Vector3 BtnPos = m_buttonName.transform.Find ("Text").position;
			string TempNum = string.Empty;
			if (m_LevelTypes [m_currentTest] == 0) {
				TempNum = m_CurrentButtonNum;
			} else if (m_LevelTypes [m_currentTest] == 1) {
				TempNum = IntConvertString (int.Parse (m_CurrentButtonNum),false);
			}
			InitTargetText (ref m_TextMesh,BtnPos, TempNum, m_TextInitialColor,m_CurrentTextSize);
			// Chain for both levels: MoveAfter, then ProduceEqual or ShowCalendar, ... then
			// JudgeResult, then RightResult/ImplementCalendar/InvokeFinish, then Finish. Every
			// link is a string name.
			iTween.MoveTo(m_TextMesh, iTween.Hash("position",m_PanelTextNum3.transform.position, "time" , 1,"delay" , 0.5f , "easetype" , iTween.EaseType.linear , "oncomplete" , "MoveAfter" , "oncompletetarget" , gameObject)) ; 
		}
		/// <summary>
		/// The blank takes the picked text and the flying copy is hidden. The picked button then
		/// fades out and is deactivated.
		/// </summary>
		void MoveAfter() {
			m_PanelTextNum3.GetComponent<TextMesh> ().text = m_TextMesh.GetComponent<TextMesh> ().text;
			m_TextMesh.SetActive (false);
			iTween.ColorTo (m_buttonName, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_buttonName, "completetarget", gameObject));
			if (m_LevelTypes [m_currentTest] == 0) {
				// The 0.5 s wait matches the fade of the chosen button just started.
				Invoke ("ProduceEqual",   0.5f);
			} else if( m_LevelTypes [m_currentTest] == 1){
				Invoke ("ShowCalendar", 0.5f );
			}
		}
		/// <summary>
		/// Builds the equation (today + 7) - today = 7 beside the calendar. Example: 19 - 12 = 7.
		/// The final 7 is fixed text and does not depend on the pick.
		/// </summary>
		void ProduceEqual () {
			InitTargetText (ref m_TextMesh, Vector3.zero, m_PanelTextNum2.GetComponent<TextMesh> ().text,  m_TextInitialColor, m_CurrentTextSize);
			m_ResultEquationTargetIst.Add (m_TextMesh);

			InitTargetText (ref m_TextMesh, Vector3.zero, "-", m_TextInitialColor,  m_CurrentTextSize);
			m_ResultEquationTargetIst.Add (m_TextMesh);

			InitTargetText (ref m_TextMesh, Vector3.zero, m_PanelTextNum1.GetComponent<TextMesh> ().text,  m_TextInitialColor,  m_CurrentTextSize);
			m_ResultEquationTargetIst.Add (m_TextMesh);

			InitTargetText (ref m_TextMesh, Vector3.zero, "=", m_TextInitialColor,  m_CurrentTextSize);
			m_ResultEquationTargetIst.Add (m_TextMesh);

			InitTargetText (ref m_TextMesh, Vector3.zero, "7", m_TextInitialColor,  m_CurrentTextSize);
			m_ResultEquationTargetIst.Add (m_TextMesh);

			// Same centring as the panel, shifted 3.5 left to sit beside the calendar. The 0.2
			// offset must match the one passed to ArrangeText below.
			float strLenth = StringLength (m_ResultEquationTargetIst, 0.2f);
			for (int j = 0; j < m_ResultEquationTargetIst.Count; j++) {
				m_ResultEquationTargetIst [j].transform.position = new Vector3 ( -3.5F - strLenth / 2f + m_ResultEquationTargetIst [0].GetComponent<Renderer> ().bounds.extents.x , -1, 0f);
			}

			ArrangeText (m_ResultEquationTargetIst , 0.2f);
			for (int i = 0; i < m_ResultEquationTargetIst.Count; i++) {
				// ColorFrom fades each equation piece in from alpha 0 after 0.5 s.
				iTween.ColorFrom (m_ResultEquationTargetIst [i], iTween.Hash ("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			} 
			// The two panel numbers dim to 0.4 as their copies appear in the equation.
			iTween.ColorTo (m_PanelTextNum2, iTween.Hash ("a", 0.4f, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			iTween.ColorTo (m_PanelTextNum1, iTween.Hash ("a", 0.4f, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));

			// MoveFrom makes the first number fly from the panel's today + 7 to its place in the
			// equation.
			iTween.MoveFrom (m_ResultEquationTargetIst [0], iTween.Hash ("position", m_PanelTextNum2.transform.position, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeInBack));
			// Only this tween carries the callback. It has the same delay and time as the one on
			// index 0, so both arrive together.
			iTween.MoveFrom (m_ResultEquationTargetIst [2], iTween.Hash ("position", m_PanelTextNum1.transform.position, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "ProduceResultText", "oncompletetarget", gameObject));


		}
		/// <summary>
		/// Duplicates the equation's 7 and flies it to 0.5 above the blank before JudgeResult runs.
		/// The judgement uses the picked button's value, not this label.
		/// </summary>
		void ProduceResultText () {

			InitTargetText (ref m_TextMesh, Vector3.zero, "7",  m_TextInitialColor,  m_CurrentTextSize);
			m_TextMesh.transform.position = m_ResultEquationTargetIst [m_ResultEquationTargetIst.Count - 1].transform.position;

			// The equation's own 7 dims to 0.4 as its copy leaves.
			iTween.ColorTo(m_ResultEquationTargetIst [m_ResultEquationTargetIst.Count - 1], iTween.Hash("a",0.4f ,"time", 1 , "delay" , 0.5f , "easetype" , iTween.EaseType.linear)); 
			iTween.MoveTo (m_TextMesh, iTween.Hash ("position", m_PanelTextNum3.transform.position + new Vector3 (0f, 0.5f, 0f), "time", 1.5f, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "JudgeResult", "oncompletetarget", gameObject));
		}
		/// <summary>
		/// Day-type questions add a prompt under the interval that restates it in weeks. Example:
		/// 14天 is shown with 2周 below it.
		/// </summary>
		void ShowCalendar () {
			if (m_WeekTypes [m_currentTest] == 1) {
				InitPrompt( m_PanelTextNum2.transform.position - new Vector3 (0f, 0.5f, 0f));
				InitTargetText (ref m_TextMesh, m_Prompt.transform.position - new Vector3 (0, .5f, 0), m_Number_Weeks[m_currentTest] + "周", m_TextInitialColor,  m_CurrentTextSize);
				iTween.ColorFrom (m_Prompt, iTween.Hash ("a", 0.4f, "time", 1));
				iTween.MoveFrom (m_Prompt, iTween.Hash ("y", m_Prompt.transform.position.y + 0.3f, "time", 1));
				iTween.ColorFrom (m_TextMesh, iTween.Hash ("a", 0.4f, "time", 1));
			}

			// Activation is needed because InitCalendar hid the calendar for type 1.
			m_Calendar.SetActive (true);
			// The calendar slides in from x = 12, and the highlight starts only once it has
			// arrived.
			iTween.MoveFrom (m_Calendar, iTween.Hash ("x", 12, "time", 1, "delay", 1, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "ImplementCalendarTwo", "oncompletetarget", gameObject));
		}
		/// <summary>
		/// Lights the same-weekday cells one by one, then calls LightenEnd.
		/// </summary>
		void ImplementCalendarTwo () {
			ImplementCalendarTween (m_CalendarTweenIst, 0.3f, "LightenEnd");


		}
		/// <summary>
		/// The last collected cell is the target date, and it is coloured red before the correct
		/// weekday label is produced.
		/// </summary>
		void LightenEnd() {
			m_CalendarTweenIst [m_CalendarTweenIst.Count-1].GetComponent<TextMesh>().color = m_TextErrorColor; 
			ProduceResultTextTwo ();
		}
		/// <summary>
		/// Takes the correct weekday from the calendar header column for today's weekday, since the
		/// target date shares it. Indexing the header by weekday relies on its Sunday-first order.
		/// </summary>
		void ProduceResultTextTwo() {
			InitTargetText (ref m_TextMesh, Vector3.zero, IntConvertString(m_Calendar_Weeks[m_currentTest],false), m_TextInitialColor, 35);
			m_TextMesh.transform.position = m_Calendar.transform.Find ("Week").GetChild (m_Calendar_Weeks[m_currentTest]).transform.position;
			iTween.MoveTo (m_TextMesh, iTween.Hash ("position", m_PanelTextNum3.transform.position + new Vector3 (0f, 0.5f, 0f), "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeResult", "oncompletetarget", gameObject));
			// Grows the 35-size weekday label to the panel's size 60 while it moves.
			iTween.ScaleTo (m_TextMesh, iTween.Hash ("scale", new Vector3 (60f / 35f, 60f / 35f, 60f / 35f), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
		}
		/// <summary>
		/// On a correct answer the correct label drops into the blank and RightResult follows. On a
		/// wrong answer both labels slide down, the blank turns red and falls to the ground. Type 1
		/// has already played the highlight before judging, so it goes straight to InvokeFinish.
		/// </summary>
		void JudgeResult() {
			bool isSure = false;
			if (m_LevelTypes [m_currentTest] == 0) {
				// Compares the picked number with the expected one. Level 1 matches today's
				// weekday, since whole weeks keep the weekday.
				isSure = int.Parse (m_CurrentButtonNum) == 7;
			} else if (m_LevelTypes [m_currentTest] == 1) {
				isSure = int.Parse (m_CurrentButtonNum) == m_Calendar_Weeks [m_currentTest];
			}


			if ( isSure) {
				m_currentTestIsCorrect = true;
				// iTween "speed" makes the duration depend on the distance. The label sits 0.5
				// above the blank, so at speed 1 the move takes 0.5 s.
				iTween.MoveTo (m_TextMesh, iTween.Hash ("position", m_PanelTextNum3.transform.position, "speed", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "RightResult", "oncompletetarget", gameObject));
			} else {
				m_currentTestIsCorrect = false;
				iTween.MoveBy (m_TextMesh, iTween.Hash ("y", -0.5f, "speed", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.MoveBy (m_PanelTextNum3, iTween.Hash ("y", -0.5f, "speed", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
				m_PanelTextNum3.GetComponent<TextMesh> ().color = m_TextErrorColor;
				if (m_LevelTypes [m_currentTest] == 0) {
					// A wrong answer drops the blank to the ground. Level 0 then still plays the
					// week highlight before finishing.
					iTween.MoveTo (m_PanelTextNum3, iTween.Hash ("y", m_Ground.transform.position.y + m_PanelTextNum3.GetComponent<Renderer> ().bounds.extents.y, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "ImplementCalendar", "oncompletetarget", gameObject));
				} else if (m_LevelTypes [m_currentTest] == 1) {
					iTween.MoveTo (m_PanelTextNum3, iTween.Hash ("y", m_Ground.transform.position.y + m_PanelTextNum3.GetComponent<Renderer> ().bounds.extents.y, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
				}

			}
		}
		/// <summary>
		/// The blank already shows the picked answer, which equals the correct one here, so the
		/// flying label is hidden.
		/// </summary>
		void RightResult() {
			m_TextMesh.SetActive (false);
			if (m_LevelTypes [m_currentTest] == 0) {
				ImplementCalendar ();
			} else if (m_LevelTypes [m_currentTest] == 1) {
				InvokeFinish ();
			}
		}
		/// <summary>
		/// Type 0 lights the seven days of the following week, then goes to InvokeFinish.
		/// </summary>
		void ImplementCalendar(){
			ImplementCalendarTween (m_CalendarTweenIst, 0.3f,"InvokeFinish");

		}
		// 日历依次高亮
		void ImplementCalendarTween (List<GameObject> Ist,float delaytime,string Function) {
			for(int i=0;i<Ist.Count;i++){
				if (i == Ist.Count - 1) {
					// A zero-time ScaleTo serves as a delayed timer that fires Tween on each cell,
					// 0.3 s apart. Example: 3 cells light at 0.5, 0.8 and 1.1 s, and Function runs
					// at 1.6 s.
					iTween.ScaleTo ( Ist[i],iTween.Hash("scale", Vector3.one, "time" , 0 , "delay", 0.5f+i* delaytime , "oncomplete" , "Tween" , "oncompleteparams" , Ist[i] ,"oncompletetarget" , gameObject));
					Invoke(Function,0.5f+i* delaytime + 0.5f);
				}else{
					iTween.ScaleTo ( Ist[i],iTween.Hash("scale", Vector3.one, "time" , 0 , "delay", 0.5f+i* delaytime , "oncomplete" , "Tween" , "oncompleteparams" , Ist[i] ,"oncompletetarget" , gameObject));
				}

			}

		}
		/// <summary>
		/// Target of the named oncomplete callback in ImplementCalendarTween. It turns on the rim
		/// of the cell passed through oncompleteparams.
		/// </summary>
		void Tween (GameObject obj) {
			PlayTween (obj, true);
		}
		/// <summary>
		/// Adds a 0.5 s pause before Finish, so the last animation can be seen.
		/// </summary>
		void InvokeFinish () {
			Invoke ("Finish", 0.5f);
		}
		/// <summary>
		/// m_currentTest advances only on a correct answer, so a wrong answer repeats the same
		/// question. Example: the third correct answer fills 3/7 ≈ 0.43 of the status bar.
		/// </summary>
		void Finish () {
			// The player is shown for the first time in the question here.
			p_player.SetActive (true);
			if (m_currentTestIsCorrect) {
				m_currentTest++;

				float fillingPercent = (float)m_currentTest / (float)m_maxTest;
				UpdatePlayerOnSuccess ();
				UpdateStatusBarOnSuccess (fillingPercent);
			} else {
				UpdatePlayerOnSuccess ();
				// On failure the beacon is shown at the blank, which has already fallen to the
				// ground.
				p_beaconMiddle.SetActive (true);
				FailedEffect();
				UpdateStatusBarOnFailure ();
			}
		}
		/// <summary>
		/// Places the beacon on the blank's current position, so it must run after the blank's fall
		/// has finished.
		/// </summary>
		void FailedEffect() {
			p_beaconMiddle.transform.position = m_PanelTextNum3.transform.position;
		}
		/// <summary>
		/// Destroying the groups removes the buttons and text parented to them. The lists are
		/// cleared because they would otherwise still hold the destroyed objects.
		/// </summary>
		void ClearALLTarget () {
			if (m_TextGroup != null) {
				Destroy (m_TextGroup);
			}
			if (m_SelectButtonGroup != null) {
				Destroy (m_SelectButtonGroup);
			}
			if (m_Calendar != null) {
				Destroy (m_Calendar);
			}
			if (m_Panel != null) {
				Destroy (m_Panel);
			}
			if (m_Prompt != null) {
				Destroy( m_Prompt);
			}
			if (m_TextMesh != null) {
				Destroy(m_TextMesh);
			}
			if (m_PanelTextNum2 != null) {
				Destroy (m_PanelTextNum2);
			}
			if (m_PanelTextNum3 != null) {
				Destroy (m_PanelTextNum3);
			}
			if (m_PanelTextNum1 != null) {
				Destroy (m_PanelTextNum1);
			}
			// All six lists are emptied, because the next BuildSectionUI appends to them and would
			// otherwise mix in the old objects.
			m_SelectButtonIst.Clear ();
			m_CalendarAllDayDotIst.Clear ();
			m_CalendarCurrenrAllDayIst.Clear ();
			m_ResultEquationTargetIst.Clear ();
			m_CalendarTweenIst.Clear ();
			m_TextArrangeIst.Clear ();
		}
		/// <summary>
		/// Clearing must come before BuildSectionUI, which creates fresh objects for the question
		/// at m_currentTest.
		/// </summary>
		protected override void NewTest () {
			ClearALLTarget ();
			// Clearing the flag lets MouseActions accept input again for the new question.
			m_duringAnimation = false; // 标记本次游戏开始一下目标才能妥当
			// Drops any tablet press left over from the previous question, so a stray release
			// cannot commit on a new button.
			m_IsClickButton = null;
			m_tempTotalDay = 0;
			// The picked value is emptied, so nothing from the last pick is carried into the next
			// judgement.
			m_CurrentButtonNum = string.Empty;
			BuildSectionUI ();
		}
}
