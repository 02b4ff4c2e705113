/*
 * Runs a balance puzzle over m_maxTest rounds. Each round draws an even total, splits it into
 * number tiles worth 1 to 5, and scatters them over five rows of five slots on a left and a right
 * side of a folded bridge. Clicking a tile sends it to the first free slot in the same row on the
 * other side, and the row it left closes its gap. The start button turns every child of each
 * tile's Number object into a truck, pairs left trucks with right trucks row by row, and compares
 * the counts. Equal counts unfold the bridge, walk the player up and scroll the next round's
 * layout down by m_BGInterval; unequal counts flash the surplus trucks and slide the bridge toward
 * the heavier side.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TugBoatWithPicturesManager : SectionManager {

	/// <summary>
	/// Even total drawn for each round, indexed by round number; half of it is what each of the two
	/// random splits adds up to.
	/// </summary>
	int[] m_TargetSum ; //目标数值
	/// <summary>
	/// Per round, 0 keeps a tile's Number object visible and hides its Text, while 1 hides Number
	/// and shows Text. The same value picks how trucks start in InitTruck and how long
	/// InvokeLeftIstAlignAt waits.
	/// </summary>
	int[] m_IsState  ; //0 关闭 1 开启（点击点）
	/// <summary>
	/// The first random split of the half total into parts of 1 to 5, e.g. half 4 may give [3,1];
	/// appended to m_AllPieceNum ahead of the second split.
	/// </summary>
	List<int>[] m_FristHalfFound;//左边总共要分多少个点
	List<int>[] m_SecondHalfFound;//右边总共要分多少个点
	/// <summary>
	/// Tile values per round, first split then second; entry i is built together with entry i of
	/// m_AllTargetRanks and m_AllTargetDirections.
	/// </summary>
	List<int>[] m_AllPieceNum;//将一半是4和两半是8的点进行存储
	/// <summary>
	/// Row 0 to 4 for each tile, chosen so that no row's tile values add up past
	/// m_Restrict_TargetNumMax.
	/// </summary>
	List<int>[] m_AllTargetRanks;//各个目标点都要落在哪个行级
	/// <summary>
	/// 0 puts the tile on a left row, 1 on a right row; drawn independently of which half the value
	/// came from.
	/// </summary>
	List<int>[] m_AllTargetDirections;//各个目标点都要落在哪个方向（左边还是右边）
	int m_TargetSumTemp; //目标数值临时存储
	int m_SumHalf; //中值
	int m_HalfNum;//中值记录
	int m_HalfPieceNum; //半个数点个数
	int m_RankNum; //目标点排序
	int m_TempNumber ;//临时存储
	/// <summary>
	/// Half-width difference between the bridge's Stretch and Fold sprites, set by
	/// Bridge_Offset_Value just before the trucks shift on a correct answer.
	/// </summary>
	float m_StretchOffsetSize;//桥的最大尺寸与最小尺寸的偏移量
	int m_currentLevel; //当前关卡
	int m_currentTest; //当前测试
	bool m_currentTestIsCorrect; // 当前测试是否正确
	/// <summary>
	/// While true, MouseActions ignores all input; set when the start button begins the evaluation
	/// and cleared by NewTest.
	/// </summary>
	bool m_duringAnimation;
	bool m_ISSWAP; //当前滑动是否合法
	bool m_ISEND; //当前航道开始能否转换
	/// <summary>
	/// True from the moment a tile is sent across until MoveTargetAfter, so only one tile can be in
	/// flight and the start button stays locked meanwhile.
	/// </summary>
	bool m_IsClick; //当前重复点击
	/// <summary>
	/// Set when the start button fires so it cannot fire again in the same round.
	/// </summary>
	bool m_IsFinishButton;//完成
	/// <summary>
	/// Horizontal gap between slots and between trucks; applied negated on the left side so left
	/// rows grow toward -x.
	/// </summary>
	float m_targetBorderX;//运输卡车之间间距
	float m_targetBorderY;//上面的间距
	/// <summary>
	/// World y of rows 0 to 4. These must equal the y values InitPritAndAllDot gives the row dots,
	/// because Calculate_CurrentSelect_Row finds a tile's row by exact comparison with them.
	/// </summary>
	int[] m_SetRankY_Pos = {-2,-1,0,1,2 }; //目标点行级Y坐标
	List<int> m_TempRankNum = new List<int>(); //计算目标点行级临时存储容器
	/// <summary>
	/// Capacity of a row: the values placed in one row add up to at most 5. Every tile is worth at
	/// least 1, so a row never gets more tiles than its five slots.
	/// </summary>
	int m_Restrict_TargetNumMax = 5;//点与点之间的上限
	/// <summary>
	/// The upper bound is inclusive in practice because Random.Range with ints excludes its
	/// maximum, hence the +1 where it is used.
	/// </summary>
	int m_Restrict_PieceNumberMin = 1;//目标点游戏目标点下限
	int m_Restrict_PieceNumberMax = 5;//目标点游戏目标点上限
	int m_RankMax = 5; //行级最大值
	/// <summary>
	/// Vertical distance to the next screen. The next background, the next bridge and the raised
	/// dot holder sit this high, and the move group scrolls down by it.
	/// </summary>
	int m_BGInterval = 15;
	/// <summary>
	/// Scale of a truck that starts on top of a tile's unit in state 0, before MoveTargetList grows
	/// it to 1.
	/// </summary>
	float m_InitButtonTruckSize = 0.32f;
	int m_maxResult = 10; //总的计算结果（单个挑战总数）
	/// <summary>
	/// Number of rounds. It sizes every per-round array and is the denominator of the progress
	/// passed to the status bar.
	/// </summary>
	int m_maxTest = 7; //总共组数
	private enum PlayerType
	{
		none,  Blue, Pink,
	}
	private enum ArrangeType {
		OneRowRandomNumHorizontal ,//一行横向数量随机
		OneRowRandomNumVertical,   //一行纵向数量随机
		CentreArrangeHorizontal,   //横向中心排布
		CentreArrangeVertical,     //纵向中心排布
		MoreRowFixedNumHorizontal, //多行定量横向
		MoreRowFixedNumVertical,   //多行定量竖向
	} 
	private GameObject m_buttonName;
	private GameObject m_CurrentTarget;
	private GameObject m_CurrentTargetRim;
	private GameObject m_IsClickButton;

	//预制件
	private GameObject m_TugBoatWithPicturesBridgePrefab;
	private GameObject m_TugBoatWithPicturesFunctionGotPrefab;
	private GameObject m_TugBoatWithPicturesNumberTargetPackagePrefab;
	private GameObject m_TugBoatWithPicturesNumberTargetRimPrefab;
	private GameObject m_TugBoatWithPicturesTargetPosPrefab;
	private GameObject m_TugBoatWithPicturesStartButtonPrefab;
	private GameObject m_TugBoatWithPicturesTruckPrefab;
	private GameObject m_TugBoatWithPicturesTxetMeshPrefab;
	private GameObject m_PlayerPrefab;

	//实例
	private GameObject m_TugBoatWithPicturesBridge;
	private GameObject m_Next_TugBoatWithPicturesBridge;
	private GameObject m_TugBoatWithPicturesFunctionGot;
	private GameObject m_TugBoatWithPicturesNumberTarget;
	private GameObject m_TugBoatWithPicturesNumberTargetRim;
	private GameObject m_TugBoatWithPicturesTargetPos;
	private GameObject m_TugBoatWithPicturesStartButton;
	private GameObject m_TugBoatWithPicturesTruck;
	private GameObject m_TugBoatWithPicturesTxetMesh;

	//群组
	private GameObject m_MergerAllParent;
	private GameObject m_TargetPosGroup;
	private GameObject m_BridgeGroup;
	private GameObject m_TruckGroup;
	private GameObject m_StartButtonGroup;
	private GameObject m_ALLTargetMoveGroup;

	//定位点
	private GameObject m_OneLeftRankGoalDot;
	private GameObject m_TwoLeftRankGoalDot;
	private GameObject m_ThreeLeftRankGoalDot;
	private GameObject m_FourLeftRankGoalDot;
	private GameObject m_FiveLeftRankGoalDot;
	private GameObject m_OneRightRankGoalDot;
	private GameObject m_TwoRightRankGoalDot;
	private GameObject m_ThreeRightRankGoalDot;
	private GameObject m_FourRightRankGoalDot;
	private GameObject m_FiveRightRankGoalDot;
	private GameObject m_PlayerStartGoalDot;
	private GameObject m_PlayerEndGoalDot;
	private GameObject m_PlayerChangeGoalDot;

	//玩家
	private PlayerType m_PlayerType;
	private bool m_IsPlayerType;
	private GameObject m_PinkPlayerTweenPrefab;
	private GameObject m_PinkPlayerPrefab;
	private GameObject m_BluePlayerTweenPrefab;
	private GameObject m_BluePlayerPrefab;
	private GameObject m_PinkPlayerTween;
	private GameObject m_BluePlayerTween;
	private GameObject m_Player;

	//背景
	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;
	private GameObject m_Next_BackGroundPrefab;
	private GameObject m_Next_BackGround;
	private GameObject m_Next_BackGroundBottom;

	/// <summary>
	/// Parking spot for the inherited player object, which DiscardPlayer hides there while m_Player
	/// is used instead.
	/// </summary>
	Vector3 m_PlayerPos = new Vector3(0,30,0);

	//拖车列表，以下10个Ist为目标点Ist
	List<GameObject> m_Left_1 = new List<GameObject> ();
	List<GameObject> m_Left_2 = new List<GameObject> ();
	List<GameObject> m_Left_3 = new List<GameObject> ();
	List<GameObject> m_Left_4 = new List<GameObject> ();
	List<GameObject> m_Left_5 = new List<GameObject> ();
	List<List<GameObject>> m_Left_AllNumbers = new List<List<GameObject>> ();
	List<GameObject> m_Right_1 = new List<GameObject> ();
	List<GameObject> m_Right_2 = new List<GameObject> ();
	List<GameObject> m_Right_3 = new List<GameObject> ();
	List<GameObject> m_Right_4 = new List<GameObject> ();
	List<GameObject> m_Right_5 = new List<GameObject> ();
	List<List<GameObject>> m_Right_AllNumbers = new List<List<GameObject>> ();

	//目标点列表
	List<GameObject> m_LeftPiece_1 = new List<GameObject> ();
	List<GameObject> m_LeftPiece_2 = new List<GameObject> ();
	List<GameObject> m_LeftPiece_3 = new List<GameObject> ();
	List<GameObject> m_LeftPiece_4 = new List<GameObject> ();
	List<GameObject> m_LeftPiece_5 = new List<GameObject> ();
	List<List<GameObject>> m_Left_AllIst = new List<List<GameObject>> ();
	List<GameObject> m_RightPiece_1 = new List<GameObject> ();
	List<GameObject> m_RightPiece_2 = new List<GameObject> ();
	List<GameObject> m_RightPiece_3 = new List<GameObject> ();
	List<GameObject> m_RightPiece_4 = new List<GameObject> ();
	List<GameObject> m_RightPiece_5 = new List<GameObject> ();
	List<List<GameObject>> m_Right_AllIst = new List<List<GameObject>> ();

	//临时处理
	List<GameObject> m_TempTargetPos = new List<GameObject>();
	/// <summary>
	/// Truck counts per row, recorded at evaluation time; FinalJudge adds the first five of each
	/// list.
	/// </summary>
	List<int> m_RightIstDate = new List<int>();
	List<int> m_LeftIstDate = new List<int>();
	/// <summary>
	/// Left trucks reordered by Again_Arrange_LeftIst: the first ones pair with right rows and any
	/// surplus sits at the end, which is the part ErrorFlicker flashes.
	/// </summary>
	List<GameObject> m_LeftIstTarget = new List<GameObject> ();
	List<GameObject> m_RightIstTarget = new List<GameObject>();
	/// <summary>
	/// Children of the tile package prefab; child k is used for a tile of value k+1.
	/// </summary>
	List<GameObject> m_NumberTargetPackageIst = new List<GameObject>();
	/// <summary>
	/// Walk frames for the player. ClearALLTarget empties this list so a rebuild does not append a
	/// second set of frames.
	/// </summary>
	List<GameObject> m_PlayerTweenIst = new List<GameObject>();
	void Awake() {
		// Picks the blue player when the profile flag is true and the pink one otherwise, so
		// PlayerType.none is never chosen here.
		m_IsPlayerType = ResourceManager.Instance.p_isMale;
		if (m_IsPlayerType) {
			m_PlayerType = PlayerType.Blue;
		} else {
			m_PlayerType = PlayerType.Pink;
		}
	}

	/// <summary>
	/// The order is required. Prefabs must load before the font is set on the text prefab and
	/// before the background uses them. Round data must exist before BuildSectionUI reads round 0.
	/// m_currentTest is 0 first because InitPritAndAllDot looks up the dot objects only in round 0.
	/// </summary>
	void Start() {
		BuildCommonUI();
		m_currentTest = 0;
		LoadAssetBundle();
		InitAllfont ();
		InitBackGround();
		InitGameVariables();
		BuildSectionUI();
	}

	void Update() {
	}

	//构建预购件
	protected override void LoadAssetBundle() {
		//默认传了5个参数，有不够使用的话请创建新数组
		m_TugBoatWithPicturesBridgePrefab= p_assetBundle.LoadAsset<GameObject>("TugBoatWithPicturesBridge");//桥
		m_TugBoatWithPicturesFunctionGotPrefab= p_assetBundle.LoadAsset<GameObject>("TugBoatWithPicturesFunctionGot");//QiPao
		m_TugBoatWithPicturesNumberTargetPackagePrefab= p_assetBundle.LoadAsset<GameObject>("TugBoatWithPicturesNumberTarget");//计算
		m_TugBoatWithPicturesNumberTargetRimPrefab= p_assetBundle.LoadAsset<GameObject>("TugBoatWithPicturesNumberTargetRim");//目标点的去路Rim
		m_TugBoatWithPicturesTargetPosPrefab= p_assetBundle.LoadAsset<GameObject>("TugBoatWithPicturesTargetPos");//目标点的去路Object
		m_TugBoatWithPicturesTruckPrefab= p_assetBundle.LoadAsset<GameObject>("TugBoatWithPicturesTruck");//计算的卡车
		m_TugBoatWithPicturesStartButtonPrefab= p_assetBundle.LoadAsset<GameObject>("TugBoatWithPicturesStartButton");//计算的按钮
		m_TugBoatWithPicturesTxetMeshPrefab= p_assetBundle.LoadAsset<GameObject>("TextMesh");//测试用
		m_PinkPlayerTweenPrefab = p_assetBundle.LoadAsset<GameObject> ("TugBoatWithPicturesBridgePinkPlayerTween");//粉色玩家
		m_PinkPlayerPrefab = p_assetBundle.LoadAsset<GameObject>("TugBoatWithPicturesBridgeLocalPinkPlayer");//粉色玩家
		m_BluePlayerTweenPrefab = p_assetBundle.LoadAsset<GameObject> ("TugBoatWithPicturesBridgeBluePlayerTween");//蓝色的玩家
		m_BluePlayerPrefab = p_assetBundle.LoadAsset<GameObject> ("TugBoatWithPicturesBridgeLocalBluePlayer");//蓝色玩家
		m_Next_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject> ("BG_NextCrossTheRoad");
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject> ("BG_CrossTheRoad");
	}

	//初始化字体
	private void InitAllfont(){
		// Sets the font on the loaded prefab itself, so every later instance of it inherits the
		// font.
		m_TugBoatWithPicturesTxetMeshPrefab.GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_TugBoatWithPicturesTxetMeshPrefab.GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;

	}

	//转换当前背景
	private void ChangeBackGround(GameObject BG){
		float UpClearnaceDistance = 6f;
		//重置背景
		m_BackGround = GameObject.Find ("Background");
		m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
		m_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;
		if (BG.transform.Find("Top")!=null) {
			m_BackGroundTop = new GameObject ("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer> ();
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer> ().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Puts the overlay's upper edge at y 6 inside the background; with a half height of 1
			// it lands at y 5.
			m_BackGroundTop.transform.localPosition = new Vector3 (0, UpClearnaceDistance - m_BackGroundTop.GetComponent<Renderer> ().bounds.extents.y, 0);
		} else {
			Debug.Log ("当前没有顶工具栏遮挡，如果需要加上");
		}
	}
	//转换下一个背景
	private void ChangeNextBackGround(GameObject BG){
		// Placed one interval above the current screen, so it only comes into view when
		// PlayAgainMove scrolls the move group down.
		m_Next_BackGround = Instantiate (BG);
		m_Next_BackGround.transform.position = new Vector3(0,(float)m_BGInterval,0);
		m_Next_BackGround.name = "Next_Background";
		m_Next_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;
		m_Next_BackGroundBottom = m_Next_BackGround.transform.Find ("Bottom").gameObject;
		// Sets the Bottom child's centre to bounds.min.y minus its own half height, which puts its
		// top edge exactly on the next background's lower edge. The prefab must have a child named
		// Bottom.
		m_Next_BackGroundBottom.transform.position = new Vector3(0, m_Next_BackGround.GetComponent<SpriteRenderer> ().bounds.min.y- m_Next_BackGroundBottom.GetComponent<SpriteRenderer> ().bounds.extents.y, 0);
		m_Next_BackGroundBottom.GetComponent<SpriteRenderer> ().sortingOrder = 0;
	}
	//初始化背景
	private void InitBackGround(){
		float UpClearnaceDistance = 6f;
		//Next
		ChangeBackGround (m_BackGroundPrefab);
		ChangeNextBackGround (m_Next_BackGroundPrefab);
		// Child order defines value lookup: InitNumberTarget takes child value-1.
		foreach(Transform child in m_TugBoatWithPicturesNumberTargetPackagePrefab.transform) {
			m_NumberTargetPackageIst.Add (child.gameObject);
		}

		// Links the per-row lists into the four list-of-lists; it runs once from Start, and a
		// second call would add each row twice.
		Control_AllPieceIst ();
		// Puts the status bar's upper edge at y 6, the same line as the background's top overlay.
		p_statusBar.transform.position = new Vector3 (0,UpClearnaceDistance - p_statusBar.GetComponent<Renderer> ().bounds.extents.y, 0);
		m_TugBoatWithPicturesFunctionGot = Instantiate (m_TugBoatWithPicturesFunctionGotPrefab);
		m_TugBoatWithPicturesFunctionGot.name = "TugBoatWithPicturesFunctionGot";
		m_TugBoatWithPicturesFunctionGot.transform.position = Vector3.zero;

		m_targetBorderX = 1.5f;
		m_targetBorderY = 1f;
	}
	protected override void InitGameVariables () {
		m_currentLevel = GameController.Instance.currentLevel;
		m_TargetSum  = new int[m_maxTest];
		m_IsState  = new int[m_maxTest];
		m_FristHalfFound  = new List<int>[m_maxTest];
		m_SecondHalfFound  = new List<int>[m_maxTest];
		m_AllPieceNum  = new List<int>[m_maxTest];
		m_AllTargetRanks  = new List<int>[m_maxTest];
		m_AllTargetDirections = new List<int>[m_maxTest];
		bool Isfind = false;
		//确定目标点总数N，N/2，并将N/2分-插点
		for (int i = 0; i < m_maxTest; i++) {
			Isfind = true;
			while (Isfind) {
				if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 3) {
					m_TargetSumTemp = UnityEngine.Random.Range (2, 11);
				}else if (m_currentLevel == 2 || m_currentLevel == 4 || m_currentLevel == 5) {
					m_TargetSumTemp = UnityEngine.Random.Range (8, 17);
				}
				if (m_TargetSumTemp%2 == 0) {
					m_TargetSum [i] = m_TargetSumTemp; 
					Isfind = false;
				}
			}
			// Both halves get an independent split of the same half. For total 8, half 4 might
			// split into [3,1] and [2,2], giving tiles [3,1,2,2] worth 8 in all.
			m_SumHalf = m_TargetSum [i] / 2;
			m_FristHalfFound [i] = new List<int> ();
			m_SecondHalfFound [i] = new List<int> ();
			Calculate_Half_Random_Piece (m_SumHalf, m_FristHalfFound [i]);
			Calculate_Half_Random_Piece (m_SumHalf, m_SecondHalfFound [i]);
			m_AllPieceNum [i] = new List<int> ();
			Merge_Piece_Num (m_AllPieceNum [i], m_FristHalfFound [i]);
			Merge_Piece_Num (m_AllPieceNum [i], m_SecondHalfFound [i]);
			m_AllTargetRanks [i] = new List<int> (); 
			m_AllTargetDirections [i] = new List<int> (); 
			// Each tile gets its row and side here, so InitNumberTarget can later place tile i
			// without any checks.
			Calculate_All_Piece_Direction (m_AllPieceNum [i], m_AllTargetRanks [i],m_AllTargetDirections[i]);
			// Levels 0 to 2 show tiles with their Number object and levels 3 to 5 with their Text
			// object.
			if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2) {
				m_IsState[i] = 0;
			}else if (m_currentLevel == 3 || m_currentLevel == 4 || m_currentLevel == 5) {
				m_IsState[i] = 1;
			}
		}
	}
	/// 计算目标点数
	/// AfferentHalf 半边总数，输入半边总数
	/// Ist 根据半边总数Ist计算出1、2、3、4、5的个数
	private void Calculate_Half_Random_Piece(int AfferentHalf,List<int> Ist){
		// Resets the shared counters; they are fields, so each call must start from zero.
		m_HalfNum = 0;
		m_HalfPieceNum = 0;
		int num = 0;
		while (true) {
			num++;
			int Temp = UnityEngine.Random.Range (m_Restrict_PieceNumberMin, m_Restrict_PieceNumberMax+1);
			// Adds a draw only if it keeps the sum within the half, and stops once the sum equals
			// it. For half 4, draws 3, 5 and 1 give [3,1]: the 5 would reach 8 and is skipped. A
			// draw is still taken on the final pass, just before the break.
			if (m_HalfNum < AfferentHalf) {
				if (m_HalfNum+Temp <= AfferentHalf) {
					m_HalfPieceNum++;
					m_HalfNum += Temp;
					Ist.Add(Temp);
				}else
					continue;	
			}else
				break;
		}
	}


	/// Merges the piece number.
	/// AllPieceIst  合并后的Ist
	/// AugendIst  被加数的Ist
	private void Merge_Piece_Num(List<int> AllPieceIst ,List<int> AugendIst){
		
		// Appends rather than replaces, so the order of the two calls decides which split comes
		// first.
		for (int i = 0; i < AugendIst.Count; i++) {
			AllPieceIst.Add(AugendIst[i]);
		}
	}

	//左右分别计算总行级，5行

	/// <summary>
	/// Calculate_s the piece direction.
	/// </summary>
	/// InitNumIst 处置量
	/// AboutNumIst 方位排序量
	private void Calculate_All_Piece_Direction(List<int> PieceIst, List<int> InitNumIst,List<int> AboutNumIst){
		// Running value total of rows 0 to 4 for this round, shared through a field and reset on
		// every call.
		m_TempRankNum.Clear ();
		for (int i = 0; i < m_RankMax; i++) {
			m_TempRankNum.Add (0);
		}
		for (int i = 0; i < PieceIst.Count; i++) {
			bool IsTrue = true;
			bool CanFit = false;
			// Checks whether any row still has room for this tile before drawing at random, so the
			// random draw below cannot loop forever.
			for (int r = 0; r < m_RankMax; r++) {
				if (m_TempRankNum[r] + PieceIst[i] <= m_Restrict_TargetNumMax) {
					CanFit = true;
				}
			}
			// No row can hold this tile, so the whole layout is drawn again from the first tile.
			if (!CanFit) {
				for (int r = 0; r < m_RankMax; r++) {
					m_TempRankNum[r] = 0;
				}
				InitNumIst.Clear ();
				AboutNumIst.Clear ();
				// Setting i to -1 makes the loop's increment restart at tile 0 with empty rows and
				// cleared outputs.
				i = -1;
				continue;
			}
			while (IsTrue) {
				// Redraws a row until one with room comes up; for tile 3 with row totals
				// [4,0,5,2,1], rows 1, 3 and 4 are accepted. The side is an independent coin flip.
				m_RankNum = UnityEngine.Random.Range(0,m_RankMax);
				if (m_TempRankNum[m_RankNum] + PieceIst[i] <= m_Restrict_TargetNumMax) {
					m_TempRankNum [m_RankNum] += PieceIst [i];
					InitNumIst.Add (m_RankNum);
					AboutNumIst.Add (UnityEngine.Random.Range(0,2));
					IsTrue = false;
				}
			}
		}
	}
	private void InitPritAndAllDot(){
		// Dot objects are looked up only in round 0 and kept afterwards; their positions are reset
		// on every build.
		if (m_currentTest == 0) {
			m_OneLeftRankGoalDot = m_TugBoatWithPicturesFunctionGot.transform.Find ("OneLeftRankGoalDot").gameObject;
			m_TwoLeftRankGoalDot = m_TugBoatWithPicturesFunctionGot.transform.Find ("TwoLeftRankGoalDot").gameObject;
			m_ThreeLeftRankGoalDot = m_TugBoatWithPicturesFunctionGot.transform.Find ("ThreeLeftRankGoalDot").gameObject;
			m_FourLeftRankGoalDot = m_TugBoatWithPicturesFunctionGot.transform.Find ("FourLeftRankGoalDot").gameObject;
			m_FiveLeftRankGoalDot = m_TugBoatWithPicturesFunctionGot.transform.Find ("FiveLeftRankGoalDot").gameObject;
			m_OneRightRankGoalDot = m_TugBoatWithPicturesFunctionGot.transform.Find ("OneRightRankGoalDot").gameObject;
			m_TwoRightRankGoalDot = m_TugBoatWithPicturesFunctionGot.transform.Find ("TwoRightRankGoalDot").gameObject;
			m_ThreeRightRankGoalDot = m_TugBoatWithPicturesFunctionGot.transform.Find ("ThreeRightRankGoalDot").gameObject;
			m_FourRightRankGoalDot = m_TugBoatWithPicturesFunctionGot.transform.Find ("FourRightRankGoalDot").gameObject;
			m_FiveRightRankGoalDot = m_TugBoatWithPicturesFunctionGot.transform.Find ("FiveRightRankGoalDot").gameObject;
			m_PlayerStartGoalDot = m_TugBoatWithPicturesFunctionGot.transform.Find ("PlayerStartGoalDot").gameObject;
			m_PlayerEndGoalDot = m_TugBoatWithPicturesFunctionGot.transform.Find ("PlayerEndGoalDot").gameObject;
			m_PlayerChangeGoalDot = m_TugBoatWithPicturesFunctionGot.transform.Find ("PlayerChangeGoalDot").gameObject;
		}
		// Left rows sit at x -1 and right rows at x 1, with y from -2 to 2; these match
		// m_SetRankY_Pos only while the dot holder is at the origin.
		m_OneLeftRankGoalDot.transform.localPosition = new Vector3 (-1, -2, 0);
		m_TwoLeftRankGoalDot.transform.localPosition = new Vector3 (-1, -1, 0);
		m_ThreeLeftRankGoalDot.transform.localPosition = new Vector3 (-1, 0, 0);
		m_FourLeftRankGoalDot.transform.localPosition = new Vector3 (-1, 1, 0);
		m_FiveLeftRankGoalDot.transform.localPosition = new Vector3 (-1, 2, 0);
		m_OneRightRankGoalDot.transform.localPosition = new Vector3 (1, -2, 0);
		m_TwoRightRankGoalDot.transform.localPosition = new Vector3 (1, -1, 0);
		m_ThreeRightRankGoalDot.transform.localPosition = new Vector3 (1, 0, 0);
		m_FourRightRankGoalDot.transform.localPosition = new Vector3 (1, 1, 0);
		m_FiveRightRankGoalDot.transform.localPosition = new Vector3 (1, 2, 0);
		// The player starts below the rows, stops at the change point above them, and the end
		// point lies one step further up.
		m_PlayerStartGoalDot.transform.localPosition = new Vector3 (0, -5, 0);
		m_PlayerChangeGoalDot.transform.localPosition = new Vector3 (0, 4.65f, 0);
		m_PlayerEndGoalDot.transform.localPosition = new Vector3 (0, 10, 0);
	}
	//构建界面布局
	protected override void BuildSectionUI () {
		//设置背景
		if (m_BackGround) {
			m_BackGround.transform.position = Vector3.zero;
			m_BackGroundTop.SetActive (true);
		}
		if (m_Next_BackGround) {
			m_Next_BackGround.transform.position = new Vector3 (0, (float)m_BGInterval, 0);
		}
		// The dots must be set before the player and the start button use them. The groups must
		// exist before the slots are parented, and the slots must exist before rims and tiles are
		// hung on them.
		DiscardPlayer ();
		InitPritAndAllDot ();
		InitGroup ();
		InitNewPlayer (m_PlayerType);
		Control_TargetPos ();
		InitPieceRim();
		InitNumberTarget (m_currentTest);
		InitBridge();
		InitStartButton();
	}
	//丢弃玩家
	private void DiscardPlayer(){
		// Hides the inherited player and parks it far above the scene; the game uses its own
		// m_Player instead.
		p_player.GetComponent<Rigidbody2D> ().freezeRotation = true;
		p_player.gameObject.SetActive (false);
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
		p_player.transform.position = m_PlayerPos;
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
	}

	//初始化玩家
	private void InitNewPlayer(PlayerType Type){
		// The Blue and Pink cases differ only in which prefabs they use. Each copies the tween
		// prefab's child sprites into a SpriteAnimator on the player's first child, then keeps the
		// animation off at 5 frames per second until PlayerMoveDelayTween enables it.
		switch (Type) { 
		case PlayerType.Blue:
			m_Player = Instantiate (m_BluePlayerPrefab);
			m_Player.name = "Player";
			m_Player.transform.position = m_PlayerStartGoalDot.transform.position;
			foreach (Transform child in m_BluePlayerTweenPrefab.transform) {
				m_PlayerTweenIst.Add (child.gameObject);
			}
			m_Player.transform.GetChild (0).gameObject.AddComponent<SpriteAnimator> ();
			m_Player.transform.GetChild (0).GetComponent<SpriteAnimator> ().sprites = new Sprite[m_PlayerTweenIst.Count];
			for (int i = 0; i < m_PlayerTweenIst.Count; i++) {
				m_Player.transform.GetChild (0).GetComponent<SpriteAnimator> ().sprites [i] = m_PlayerTweenIst [i].GetComponent<SpriteRenderer> ().sprite;
			}
			PlayTween (false, 5, -1);
			break;
		case PlayerType.Pink:
			m_Player = Instantiate (m_PinkPlayerPrefab);
			m_Player.name = "Player";
			m_Player.transform.position = m_PlayerStartGoalDot.transform.position;
			foreach (Transform child in m_PinkPlayerTweenPrefab.transform) {
				m_PlayerTweenIst.Add (child.gameObject);
			}
			m_Player.transform.GetChild (0).gameObject.AddComponent<SpriteAnimator> ();
			m_Player.transform.GetChild (0).GetComponent<SpriteAnimator> ().sprites = new Sprite[m_PlayerTweenIst.Count];
			for (int i = 0; i < m_PlayerTweenIst.Count; i++) {
				m_Player.transform.GetChild (0).GetComponent<SpriteAnimator> ().sprites [i] = m_PlayerTweenIst [i].GetComponent<SpriteRenderer> ().sprite;
			}
			PlayTween (false, 5, -1);
			break;
		// Awake never selects none, so this branch is not reached from the code here.
		case PlayerType.none:
			m_Player = p_player;
			break;
		}
	}

	//开启玩家动画
	private void PlayTween(bool IsTrue){
		// Only toggles playback, keeping the speed and cycle count from the last three-argument
		// call.
		m_Player.transform.GetChild (0).GetComponent<SpriteAnimator> ().enableAnimation = IsTrue;
	}
	private void PlayTween(bool IsTrue,int Speed,int Loop){
		m_Player.transform.GetChild (0).GetComponent<SpriteAnimator> ().framesPerSecond = Speed;
		m_Player.transform.GetChild (0).GetComponent<SpriteAnimator> ().totalCycles = Loop;
		m_Player.transform.GetChild (0).GetComponent<SpriteAnimator> ().enableAnimation = IsTrue;
	}


	//初始化初始的组件群组
	private void InitGroup(){
		// New groups are made on every build because ClearALLTarget destroys them. The scroll
		// group is made only once and reused, as nothing destroys it.
		m_TargetPosGroup = new GameObject ("TargetPosGroup");
		m_TargetPosGroup.transform.position = Vector3.zero;
		m_BridgeGroup = new GameObject ("BridgeGroup");
		m_BridgeGroup.transform.position = Vector3.zero;
		m_TruckGroup = new GameObject ("TruckGroup");
		m_TruckGroup.transform.position = Vector3.zero;
		m_StartButtonGroup = new GameObject ("StartButtonGroup");
		m_StartButtonGroup.transform.position = Vector3.zero;
		if (m_ALLTargetMoveGroup == null) {
			m_ALLTargetMoveGroup = new GameObject ("ALLTargetMoveGroup");
			m_ALLTargetMoveGroup.transform.position = Vector3.zero;
		}
	}


	//初始化目标点
	/// IsTurn 是否需要转向
	private void InitTargetPos(List<GameObject> Ist,GameObject Pos,bool IsTurn){
		// Makes five slots at the dot's world position; the group is at the origin, so local and
		// world match. The chain then steps outward, so a left row starting at x -1 gets -1, -2.5,
		// -4, -5.5 and -7.
		for (int i = 0; i < 5; i++) {
			m_TugBoatWithPicturesTargetPos = Instantiate (m_TugBoatWithPicturesTargetPosPrefab);
			m_TugBoatWithPicturesTargetPos.name = "TargetPos";
			m_TugBoatWithPicturesTargetPos.transform.parent = m_TargetPosGroup.transform;
			m_TugBoatWithPicturesTargetPos.transform.localPosition = Pos.transform.position ;    
			Ist.Add (m_TugBoatWithPicturesTargetPos);
		}
		if (IsTurn) {
			ArrangeTarget(Ist,m_targetBorderX , m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
		} else {
			ArrangeTarget(Ist,-m_targetBorderX , m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);	
		}
	}

	private void InitNumberTarget(int current) {
		for (int i = 0; i < m_AllPieceNum [current].Count; i++) {
			// Takes the package child for the tile's value, e.g. value 3 uses child 2.
			m_TugBoatWithPicturesNumberTarget = Instantiate (m_NumberTargetPackageIst[m_AllPieceNum [current] [i]-1]);
			InitTargetState (m_TugBoatWithPicturesNumberTarget);
			m_TugBoatWithPicturesNumberTarget.AddComponent<OnMouseAction> ();
			// Puts the tile into the first slot of its row on its side that has no tile yet. The
			// row capacity rule guarantees a free slot.
			if (m_AllTargetDirections [current] [i] == 0) {
				for (int k = 0; k < m_Left_AllIst [m_AllTargetRanks [current] [i]].Count; k++) {
					if (m_Left_AllIst [m_AllTargetRanks [current] [i]] [k].transform.Find ("NumberTarget")) {
						continue;
					} else {
						m_TugBoatWithPicturesNumberTarget.transform.parent = m_Left_AllIst [m_AllTargetRanks [current] [i]][k].transform;
						m_TugBoatWithPicturesNumberTarget.transform.localPosition = Vector3.zero;
						// A Number x scale of -1 marks a left tile and 1 a right tile;
						// Calculate_CurrentSelect_Dir reads the side back from this scale.
						m_TugBoatWithPicturesNumberTarget.transform.Find("Number").localScale = new Vector3 (-1, 1, 1);
						break;
					}
				}
			} else if (m_AllTargetDirections [current] [i] == 1) {
				for (int k = 0; k < m_Right_AllIst [m_AllTargetRanks [current] [i]].Count; k++) {
					if (m_Right_AllIst [m_AllTargetRanks [current] [i]] [k].transform.Find ("NumberTarget")) {
						continue;
					} else {
						m_TugBoatWithPicturesNumberTarget.transform.parent = m_Right_AllIst [m_AllTargetRanks [current] [i]][k].transform;
						m_TugBoatWithPicturesNumberTarget.transform.localPosition = Vector3.zero;
						m_TugBoatWithPicturesNumberTarget.transform.Find("Number").localScale = new Vector3 (1, 1, 1);
						break;
					}
				}
			}
		}
	}
	private void InitTargetState(GameObject Obj){
		// Every occupancy test finds tiles by this name, so it must not change.
		Obj.name = "NumberTarget" ;
		if (m_IsState[m_currentTest]  == 0) {
			Obj.transform.Find ("Text").gameObject.SetActive (false);
		} else if(m_IsState[m_currentTest]  == 1) {
			Obj.transform.Find ("Number").gameObject.SetActive (false);
			Obj.transform.Find ("Text").gameObject.SetActive (true);
		}
	}

	//初始化专门的边框
	private void InitPieceRim(){
		// Gives every slot on both sides a rim, 50 in all. Input handlers switch the rims on and
		// off through CurrentSelectTargetRim.
		for (int i = 0; i < m_Left_AllIst.Count; i++) {
			for (int j = 0; j < m_Left_AllIst [i].Count; j++) {
				m_TugBoatWithPicturesNumberTargetRim = Instantiate (m_TugBoatWithPicturesNumberTargetRimPrefab);
				m_TugBoatWithPicturesNumberTargetRim.name = "NumberTargetRim";
				m_TugBoatWithPicturesNumberTargetRim.transform.parent = m_Left_AllIst [i] [j].transform;
				m_TugBoatWithPicturesNumberTargetRim.transform.localPosition = Vector3.zero;
			}
		}
		for(int i = 0 ; i < m_Right_AllIst.Count;i++){
			for (int j = 0; j < m_Right_AllIst [i].Count; j++) {
				m_TugBoatWithPicturesNumberTargetRim = Instantiate (m_TugBoatWithPicturesNumberTargetRimPrefab);
				m_TugBoatWithPicturesNumberTargetRim.name = "NumberTargetRim";
				m_TugBoatWithPicturesNumberTargetRim.transform.parent = m_Right_AllIst [i] [j].transform;
				m_TugBoatWithPicturesNumberTargetRim.transform.localPosition = Vector3.zero;
			}
		}
	}

	//初始化卡车和及其初始化位置
	private void InitTruck(List<GameObject> In_Ist,List<GameObject> Out_Int,int State,bool IsTurn){
		// Spawns one truck per child of the Number object of each tile in the row. A row holding
		// tiles worth 3 and 1 therefore yields four trucks.
		m_TempNumber= 0;
		m_TempTargetPos.Clear ();
		for (int i = 0; i < In_Ist.Count; i++) {
			if (In_Ist [i].transform.Find ("NumberTarget") != null) {
				foreach(Transform child in In_Ist[i].transform.Find ("NumberTarget/Number")) {
					m_TempTargetPos.Add (child.gameObject);
				}
			} else {
				continue;	
			}
		}
		m_TempNumber = m_TempTargetPos.Count;
		// Rows without tiles produce no trucks and skip the arranging step.
		if (m_TempNumber > 0) {
			for (int i = 0; i < m_TempNumber; i++) {
				m_TugBoatWithPicturesTruck = Instantiate (m_TugBoatWithPicturesTruckPrefab);
				m_TugBoatWithPicturesTruck.name = "Truck";
				m_TugBoatWithPicturesTruck.transform.parent = m_TruckGroup.transform;
				Batch_Move_Start (m_TugBoatWithPicturesTruck);
				// Right-side trucks keep their rotation, and left-side trucks are turned 180
				// degrees about z to face the other way.
				if (IsTurn) {
					m_TugBoatWithPicturesTruck.transform.eulerAngles = new Vector3 (0, 0, 0);
				} else {
					m_TugBoatWithPicturesTruck.transform.eulerAngles = new Vector3 (0, 0, 180);
				}
				InitTruckPos (In_Ist, m_TugBoatWithPicturesTruck, State, i);
				// Fades each truck's Target in from transparent over one second.
				iTween.ColorFrom (m_TugBoatWithPicturesTruck.transform.Find ("Target").gameObject, iTween.Hash ("a",0,"time",1,"easetype",iTween.EaseType.easeInOutQuad));
				Out_Int.Add (m_TugBoatWithPicturesTruck);
			}
			InitTruckArrange (In_Ist, Out_Int, State, IsTurn);
		}
	}

	//初始化卡车位置
	private void InitTruckPos(List<GameObject> In_Ist,GameObject Out_IntTarget,int State,int index){
		// State 0 starts the truck on its unit inside the tile, at reduced scale. State 1 starts
		// every truck at the row's first slot at full scale, because the Number object is hidden
		// in that state.
		if (State == 0) {
			Out_IntTarget.transform.localPosition = m_TempTargetPos [index].transform.position; 
			Out_IntTarget.transform.localScale = new Vector3 (m_InitButtonTruckSize, m_InitButtonTruckSize, m_InitButtonTruckSize);
		}else if (State == 1) {
			Out_IntTarget.transform.localPosition = In_Ist [0].transform.position; 
			Out_IntTarget.transform.localScale = Vector3.one;
		}
	}

	//初始化卡车排序
	private void InitTruckArrange (List<GameObject> In_Ist,List<GameObject> Out_Int,int State,bool IsTurn){
		// In state 0 the trucks fly from their units to a line starting at the row's first slot,
		// and MoveTargetList restores their chains when each flight ends. In state 1 they are
		// lined up at once and their chains restored right away.
		if (State == 0) {
			StartCoroutine(MoveTargetList(Out_Int,In_Ist[0],false,IsTurn));
		} else if (State == 1) {
			if (IsTurn) {
				ArrangeTarget(Out_Int , m_targetBorderX , m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
			} else {	
				ArrangeTarget (Out_Int, -m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
			}
			for (int i = 0; i < Out_Int.Count; i++) {
				Batch_Move_After (Out_Int [i]);
			}
		}

	}

	//初始化开始按钮
	private void InitStartButton(){
		m_TugBoatWithPicturesStartButton = Instantiate (m_TugBoatWithPicturesStartButtonPrefab);
		m_TugBoatWithPicturesStartButton.name = "StartButton";
		m_TugBoatWithPicturesStartButton.transform.parent = m_StartButtonGroup.transform;
		m_TugBoatWithPicturesStartButton.transform.position = m_PlayerStartGoalDot.transform.position;
		// The button sits at the player start dot and responds through MouseActions under the
		// parent name StartButtonGroup.
		m_TugBoatWithPicturesStartButton.AddComponent<OnMouseAction> ();
	}

	//初始化桥
	private void InitBridge() {
		m_TugBoatWithPicturesBridge = Instantiate (m_TugBoatWithPicturesBridgePrefab);
		m_TugBoatWithPicturesBridge.name = "Bridge";
		m_TugBoatWithPicturesBridge.transform.parent = m_BridgeGroup.transform;
		m_TugBoatWithPicturesBridge.transform.localPosition = Vector3.zero;
		//Next 
		m_Next_TugBoatWithPicturesBridge = Instantiate (m_TugBoatWithPicturesBridgePrefab);
		m_Next_TugBoatWithPicturesBridge.name = "Next_Bridge";
		m_Next_TugBoatWithPicturesBridge.transform.parent = m_BridgeGroup.transform;
		m_Next_TugBoatWithPicturesBridge.transform.localPosition = new Vector3 (0, (float)m_BGInterval, 0);
	}

	//控制from
	private void Control_AllPieceIst(){
		// Index i of each list-of-lists is row i, the same index used by m_AllTargetRanks and
		// m_SetRankY_Pos.
		m_Left_AllIst.Add (m_LeftPiece_1); 
		m_Left_AllIst.Add (m_LeftPiece_2); 
		m_Left_AllIst.Add (m_LeftPiece_3); 
		m_Left_AllIst.Add (m_LeftPiece_4); 
		m_Left_AllIst.Add (m_LeftPiece_5); 
		m_Right_AllIst.Add (m_RightPiece_1); 
		m_Right_AllIst.Add (m_RightPiece_2); 
		m_Right_AllIst.Add (m_RightPiece_3); 
		m_Right_AllIst.Add (m_RightPiece_4); 
		m_Right_AllIst.Add (m_RightPiece_5); 
		m_Left_AllNumbers.Add (m_Left_1);  
		m_Left_AllNumbers.Add (m_Left_2);  
		m_Left_AllNumbers.Add (m_Left_3);  
		m_Left_AllNumbers.Add (m_Left_4);  
		m_Left_AllNumbers.Add (m_Left_5);  
		m_Right_AllNumbers.Add (m_Right_1); 
		m_Right_AllNumbers.Add (m_Right_2); 
		m_Right_AllNumbers.Add (m_Right_3); 
		m_Right_AllNumbers.Add (m_Right_4); 
		m_Right_AllNumbers.Add (m_Right_5); 
	}

	//控制target
	private void Control_TargetPos() {
		// Left rows get false so their slots step toward -x, and right rows get true so they step
		// toward +x.
		InitTargetPos (m_LeftPiece_1, m_OneLeftRankGoalDot,false);
		InitTargetPos (m_LeftPiece_2, m_TwoLeftRankGoalDot,false);
		InitTargetPos (m_LeftPiece_3, m_ThreeLeftRankGoalDot,false);
		InitTargetPos (m_LeftPiece_4, m_FourLeftRankGoalDot,false);
		InitTargetPos (m_LeftPiece_5, m_FiveLeftRankGoalDot,false);
		InitTargetPos (m_RightPiece_1, m_OneRightRankGoalDot,true);
		InitTargetPos (m_RightPiece_2, m_TwoRightRankGoalDot,true);
		InitTargetPos (m_RightPiece_3, m_ThreeRightRankGoalDot,true);
		InitTargetPos (m_RightPiece_4, m_FourRightRankGoalDot,true);
		InitTargetPos (m_RightPiece_5, m_FiveRightRankGoalDot,true);
	}

	//群体移动-开始
	private void Batch_Move_Start(GameObject Obj){
		// Hides the chain and raises the Target's sorting by 5 while a truck travels.
		// Batch_Move_After undoes exactly this, so the two calls must stay paired.
		Obj.transform.Find ("Chain").gameObject.SetActive (false);
		Obj.transform.Find ("Target").GetComponent<SpriteRenderer> ().sortingOrder =  Obj.transform.Find ("Target").GetComponent<SpriteRenderer> ().sortingOrder +5;
	}

	//群体移动-结束
	private void Batch_Move_After(GameObject Obj){
		Obj.transform.Find ("Chain").gameObject.SetActive (true);
		Obj.transform.Find ("Target").GetComponent<SpriteRenderer> ().sortingOrder =  Obj.transform.Find ("Target").GetComponent<SpriteRenderer> ().sortingOrder -5;
	}

	//某个区域分组件分布-参考输入距离
	/// Ist当前操作列表
	/// ObjdistanceX默认两个object的间距
	/// SeveralGroup多个object下进行间距拉大
	/// GroupObjdistanceX分组间距进行偏离
	private void GroupArrangeTarget(List<GameObject> Ist,float ObjdistanceX,int SeveralGroup,float GroupObjdistanceX){
		if (Ist.Count > 0) {
			for (int i = 1; i < Ist.Count; i++) {
				// Adds the extra group gap before every SeveralGroup-th item after the first. With
				// SeveralGroup 3, gap 1 and extra 0.5, the steps are 1, 1, 1.5, 1, 1, 1.5.
				// SeveralGroup must not be 0.
				if (i == i / SeveralGroup * SeveralGroup && i > 1) {
					Ist [i].transform.position = Ist [i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3 (1, 0, 0);
				} else {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
				}
			}
		} else {
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	//某个区域的障碍物分布-复合型
	/// Ist当前操作列表
	/// ObjdistanceX默认两个object的间距X
	/// ObjdistanceY默认两个object的间距Y
	/// arrangeType分布方式
	/// Sum障碍物设置总量（未使用）
	/// Num障碍物设置单个方向数量（多行定量排布时使用）
	private void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX, float ObjdistanceY,ArrangeType arrangeType,int Sum,int Num){
		if (Ist.Count > 0) {
			switch (arrangeType) {
			case ArrangeType.MoreRowFixedNumVertical:
				// Each pass lays every later item in one line and the next pass restarts the
				// following row, so the last pass decides the layout. Num 2 with 4 items gives two
				// columns of two. Num must be greater than 0.
				for (int i = 0; i < (Ist.Count % Num == 0?Ist.Count/Num:Ist.Count/Num+1); i ++){
					if (i*Num != 0) {
						Ist [i * Num ].transform.position = Ist [i * Num - Num].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
					}
					for (int j = 1+i*Num; j < Ist.Count; j++) {
						Ist  [j].transform.position = Ist [j - 1].transform.position + ObjdistanceY * new Vector3 (0 , 1, 0);
					}
				}
				break;
			case ArrangeType.MoreRowFixedNumHorizontal:
				for (int i = 0; i < (Ist.Count % Num == 0?Ist.Count/Num:Ist.Count/Num+1); i ++){
					if (i*Num != 0) {
						Ist [i * Num ].transform.position = Ist [i * Num - Num].transform.position + ObjdistanceY * new Vector3 (0 , 1, 0);
					}
					for (int j = 1+i*Num; j < Ist.Count; j++) {
						Ist  [j].transform.position = Ist [j - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
					}
				}
				break;
			}
		} else {
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	//某个区域的障碍物分布-单一类型
	/// Ist当前操作列表
	/// ObjdistanceX默认两个object的间距X
	/// ObjdistanceY默认两个object的间距Y
	/// arrangeType分布方式
	private void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX, float ObjdistanceY,ArrangeType arrangeType){
		if (Ist.Count > 0) {
			switch(arrangeType){
			case ArrangeType.OneRowRandomNumHorizontal:
				// Chains from the first item, leaving it in place; 3 items from x -1 with step
				// -1.5 end at -1, -2.5 and -4.
				for (int i = 1; i < Ist.Count; i++) {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0); 
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:
				for (int i = 1; i < Ist.Count; i++) {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceY * new Vector3 (0, 1, 0); 
				}
				break;
			}
		} else {
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	//中心排布
	/// Ist当前操作列表
	/// ObjdistanceX(y)默认两个object的间距
	/// arrangeType排布方式
	private void CentreArrangeTarget(List<GameObject> Ist,float Objdistance,bool IsTween,ArrangeType arrangeType){
		if (Ist.Count > 0) {
			switch (arrangeType) {
			case ArrangeType.CentreArrangeHorizontal:
				if (Ist.Count == 1) {
					return;
				} else {
					// Even counts spread the two middle items by half a gap on each side, then a
					// full gap further per step. Four items at x 0 with gap 2 end at -3, -1, 1 and
					// 3.
					if (Ist.Count % 2 == 0) {
						float f = Objdistance / 2;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
							if (i == Ist.Count / 2 - 1) {
								if (IsTween) {
									iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("x", Ist [Ist.Count / 2 - 1].transform.position.x - f, "time", 1f, "easeType", iTween.EaseType.easeInOutQuad));
								} else {
									Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x - f, Ist [Ist.Count / 2 - 1].transform.position.y, Ist [Ist.Count / 2 - 1].transform.position.z);
								}
								f += Objdistance;
							} else {
								if (IsTween) {
									iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x - f, "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
								} else {
									Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - f, Ist [i].transform.position.y, Ist [i].transform.position.z);
								}
								f += Objdistance;
							}
						}
						float j = Objdistance / 2;
						for (int i = Ist.Count / 2; i < Ist.Count; i++) {
							if (i == Ist.Count / 2) {
								if (IsTween) {
									iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("x", Ist [Ist.Count / 2].transform.position.x + j, "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
								} else {
									Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x + j, Ist [Ist.Count / 2].transform.position.y, Ist [Ist.Count / 2].transform.position.z);
								}
								j += Objdistance;
							} else {
								if (IsTween) {
									iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x + j, "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
								} else {
									Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + j, Ist [i].transform.position.y, Ist [i].transform.position.z);
								}
								j += Objdistance;
							}
						}
					} else {
						// For odd counts the middle item stays in place and the others step one
						// gap apart from it. The tweened variant measures from this manager's
						// position rather than each item's.
						float f = Objdistance;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("x", this.transform.position.x - f, "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - f, Ist [i].transform.position.y, Ist [i].transform.position.z);
							}
							f += Objdistance;

						}
						float j = Objdistance;
						for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++) {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("x", this.transform.position.x + j, "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + j, Ist [i].transform.position.y, Ist [i].transform.position.z);
							}
							j += Objdistance;
						}
					}
				}
				break;
			case ArrangeType.CentreArrangeVertical:
				if (Ist.Count == 1) {
					return;
				} else {
					if (Ist.Count % 2 == 0) {
						float f = Objdistance / 2;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
							if (i == Ist.Count / 2 - 1) {
								if (IsTween) {
									iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("y", Ist [Ist.Count / 2 - 1].transform.position.y - f, "time", 1f, "easeType", iTween.EaseType.easeInOutQuad));
								} else {
									Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x, Ist [Ist.Count / 2 - 1].transform.position.y - f, Ist [Ist.Count / 2 - 1].transform.position.z);
								}
								f += Objdistance;
							} else {
								if (IsTween) {
									iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y - f, "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
								} else {
									Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - f, Ist [i].transform.position.z);
								}
								f += Objdistance;
							}
						}
						float j = Objdistance / 2;
						for (int i = Ist.Count / 2; i < Ist.Count; i++) {
							if (i == Ist.Count / 2) {
								if (IsTween) {
									iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("y", Ist [Ist.Count / 2].transform.position.y + j, "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
								} else {
									Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x, Ist [Ist.Count / 2].transform.position.y + j, Ist [Ist.Count / 2].transform.position.z);
								}
								j += Objdistance;
							} else {
								if (IsTween) {
									iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y + j, "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
								} else {
									Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + j, Ist [i].transform.position.z);
								}
								j += Objdistance;
							}
						}
					} else {
						float f = Objdistance;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("y", this.transform.position.y - f, "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - f, Ist [i].transform.position.z);
							}
							f += Objdistance;

						}
						float j = Objdistance;
						for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++) {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("y", this.transform.position.y + j, "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + j, Ist [i].transform.position.z);
							}
							j += Objdistance;
						}
					}
				}
				break;
			}
		} else {
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	//设置左右滚动
	//Xpos
	//Speed
	private void SetMoveSeawater(GameObject Obj,List<GameObject> Ist,float Speed,bool IsMove){
		if (IsMove) { 
			if (Ist.Count == 0) {
				foreach (Transform child in Obj.transform) {
					Ist.Add (child.gameObject);
				}
			}
			for (int i = 0; i < Ist.Count; i++) {
				GameObject WaterOne = Ist [i];
				GameObject WaterTwo = Ist [i == 0 ? 1 : 0];
				Vector3 Pos = WaterOne.transform.localPosition;
				Pos.x += Speed * Time.deltaTime;
			}
		}
	}
	private IEnumerator MoveTargetList(List<GameObject> Ist,GameObject to,bool Vertical,bool IsTurn){
		// Waits half a second so the trucks' fade-in starts before they move.
		yield return new WaitForSeconds (0.5f);
		for (int i = 0; i < Ist.Count; i++) {
			if (Vertical) {
				iTween.MoveTo (Ist [i], iTween.Hash ("x", to.transform.position.x, "y", to.transform.position.y + i * m_targetBorderY, "time", 1, "easetype", iTween.EaseType.easeInOutQuad));
				iTween.ScaleTo (Ist [i], iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", 1, "easetype", iTween.EaseType.easeInOutQuad));
			} else {
				if (IsTurn) {
					// Truck i goes to the row's first slot offset by i gaps, outward on its side,
					// while growing back to scale 1.
					iTween.MoveTo (Ist [i], iTween.Hash ("x", to.transform.position.x + i * m_targetBorderX, "y", to.transform.position.y, "time", 1, "easetype", iTween.EaseType.easeInOutQuad));
				} else {
					iTween.MoveTo (Ist [i], iTween.Hash ("x", to.transform.position.x - i * m_targetBorderX, "y", to.transform.position.y, "time", 1, "easetype", iTween.EaseType.easeInOutQuad));
				}
				iTween.ScaleTo (Ist [i], iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", 1, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "Batch_Move_After", "oncompleteparams", Ist [i], "oncompletetarget", this.gameObject));
			}
		}
	}
	private void RedoCurrentTest () {
		// Ignored during the evaluation animation; otherwise it resets the confirm button and
		// rebuilds the same round through NewTest.
		if (!m_duringAnimation) {
			ChangeiOSConfirmButton (false);
			m_currentTestIsCorrect = false;
			NewTest ();
		}
	}
	private void iOSMouseActions(GameObject sender,string eventString) {
		switch (eventString) {
		case "enter":
			break;
		case "exit":
			// Cancels a press only when the pointer leaves the object that was pressed, so a drag
			// off the button or tile drops the action.
			if (m_buttonName.transform.parent.name == "StartButtonGroup" && !m_IsFinishButton&& m_IsClickButton == m_buttonName) {
				m_IsClickButton = null;
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
				m_buttonName.transform.Find ("Idle").gameObject.SetActive (true);
			}
			if (m_buttonName.transform.parent.name == "TargetPos" && !m_IsClick&& m_IsClickButton == m_buttonName) {
				m_IsClickButton = null;
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
				CurrentSelectTargetRim (m_buttonName).transform.Find ("NumberTargetRim").gameObject.SetActive (false);
			}
			break;
		case "down":
			if (sender == p_iOSConfirmButton) {
				ChangeiOSConfirmButton (false);
			} else {
				// On tablets a press only highlights and remembers the object; the action runs on
				// release over the same object.
				if (m_buttonName.transform.parent.name == "StartButtonGroup" && !m_IsFinishButton) {
					m_IsClickButton = m_buttonName;
					m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
					m_buttonName.transform.Find ("Idle").gameObject.SetActive (false);
				}
				if (m_buttonName.transform.parent.name == "TargetPos" && !m_IsClick) {
					m_IsClickButton = m_buttonName;
					m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
					CurrentSelectTargetRim (m_buttonName).transform.Find ("NumberTargetRim").gameObject.SetActive (true);
				}
			}
			break;
		case "up":
			// Runs the same steps as a desktop press: it builds the trucks, fades the tiles and
			// locks input for the animation.
			if (m_buttonName.transform.parent.name == "StartButtonGroup" && !m_IsClick && !m_IsFinishButton && m_IsClickButton == m_buttonName) {
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
				m_buttonName.transform.Find ("Idle").gameObject.SetActive (false);
				m_IsFinishButton = true;
				ProduceTarget ();
				HideTargetRim ();
				m_duringAnimation = true;
			}
			// Sends the tile across. The delay passed to MoveTarget is 0.2 here, against 0.1 on
			// desktop.
			if (m_buttonName.transform.parent.name == "TargetPos" && !m_IsClick && m_IsClickButton == m_buttonName) {
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
				CurrentSelectTargetRim (m_buttonName).transform.Find ("NumberTargetRim").gameObject.SetActive (false);
				m_CurrentTarget = m_buttonName;
				m_CurrentTargetRim = CurrentSelectTargetRim (m_CurrentTarget).transform.Find ("NumberTargetRim").gameObject;
				m_CurrentTargetRim.SetActive (true);
				iTween.Stop (m_CurrentTarget);
				StartCoroutine (MoveTarget (m_CurrentTarget, m_CurrentTargetRim, 0.4f, 0.2f));
				StartCoroutine (RepairTarget (Calculate_RelativeIst (Calculate_CurrentSelect_Row (m_CurrentTarget), Calculate_CurrentSelect_Dir (m_CurrentTarget), false), 0.4f, 0.2f));
				m_IsClick = true;
			}
			break;
		}
	}
	protected override void MouseActions (GameObject sender , string eventString ){

		// Blocks all input, including the base class handling, while the evaluation animation
		// runs.
		if (m_duringAnimation) {
			return;
		}

		base.MouseActions(sender, eventString);

		if (p_blocked) {
			return;
		}

		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}
		// Status bar clicks are left to the base class handling above.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		// The confirm button never becomes the current target, so handlers below keep working on
		// the last tile or button pressed.
		if (sender != p_iOSConfirmButton) {
			m_buttonName = sender;
		}

		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
			return;
		}

		//部分修改
		switch (eventString) {
		case "enter":
			//放置时
			//按钮切换
			if (m_buttonName.transform.parent.name == "StartButtonGroup" && !m_IsFinishButton) {
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
				m_buttonName.transform.Find ("Idle").gameObject.SetActive (false);
			}
			if (m_buttonName.transform.parent.name == "TargetPos" && !m_IsClick) {
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
				CurrentSelectTargetRim (m_buttonName).transform.Find ("NumberTargetRim").gameObject.SetActive (true);
			}
			break;
		case "exit":
			//离开时
			//按钮切换
			if (m_buttonName.transform.parent.name == "StartButtonGroup" && !m_IsFinishButton) {
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
				m_buttonName.transform.Find ("Idle").gameObject.SetActive (true);
			}
			if (m_buttonName.transform.parent.name == "TargetPos" && !m_IsClick) {
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
				CurrentSelectTargetRim (m_buttonName).transform.Find ("NumberTargetRim").gameObject.SetActive (false);
			}
			break;
		case "down":
			//按钮切换
			if (m_buttonName.transform.parent.name == "StartButtonGroup" && !m_IsClick && !m_IsFinishButton) {
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
				m_buttonName.transform.Find ("Idle").gameObject.SetActive (false);
				m_IsFinishButton = true;
				ProduceTarget ();
				HideTargetRim ();
				m_duringAnimation = true;
			}
			// The row and side of the tile are read before MoveTarget moves it, so RepairTarget
			// receives the row the tile is leaving.
			if (m_buttonName.transform.parent.name == "TargetPos" && !m_IsClick) {
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
				CurrentSelectTargetRim (m_buttonName).transform.Find ("NumberTargetRim").gameObject.SetActive (false);
				m_CurrentTarget = m_buttonName;
				m_CurrentTargetRim = CurrentSelectTargetRim (m_CurrentTarget).transform.Find ("NumberTargetRim").gameObject;
				m_CurrentTargetRim.SetActive (true);
				iTween.Stop (m_CurrentTarget);
				StartCoroutine (MoveTarget(m_CurrentTarget,m_CurrentTargetRim,0.4f,0.1f));
				StartCoroutine(RepairTarget (Calculate_RelativeIst(Calculate_CurrentSelect_Row(m_CurrentTarget),Calculate_CurrentSelect_Dir(m_CurrentTarget),false),0.4f,0.2f));
				m_IsClick = true;
			}
			break;
		}
	}
		
	//获取对侧可放置的目标点
	private GameObject CurrentSelectTargetRim(GameObject CurrentObj){
		GameObject obj = null;
		int Row = 0;
		int Dir =0;
		int index = 0;
		Row = Calculate_CurrentSelect_Row (CurrentObj);
		Dir = Calculate_CurrentSelect_Dir (CurrentObj);
		// Finds the same row on the opposite side and returns its first slot without a tile.
		index = Calculate_RelativeIst_UseIndex(Calculate_RelativeIst(Row,Dir,true));
		obj = Calculate_RelativeIst(Row,Dir,true)[index];
		return obj;
	}
	private int Calculate_CurrentSelect_Row(GameObject CurrentObj) {
		int Row = 0;
		float CompareValue = 0;
		CompareValue = CurrentObj.transform.parent.position.y;
		for (int i = 0; i < m_SetRankY_Pos.Length; i++) {
			// Matches the slot's world y exactly against the row table. A slot at y 1 gives row 3,
			// and a y that matches nothing falls back to row 0.
			if (CompareValue == m_SetRankY_Pos[i]) {
				Row = i;
				break;
			}
		} 
		return Row;
	}
	private int Calculate_CurrentSelect_Dir(GameObject CurrentObj){
		int Dir = 0;
		float CompareValue = 0;
		// Reads the side from the Number x scale set in InitNumberTarget and flipped in
		// MoveTargetAfter; -1 means left and 1 means right.
		CompareValue = CurrentObj.transform.Find ("Number").localScale.x;
		if (CompareValue == -1) {
			Dir = 0;
		} else if (CompareValue == 1) {
			Dir = 1;
		}
		return Dir;
	}
	private List<GameObject> Calculate_RelativeIst(int Row,int Direction,bool IsDirection){//Direction方向（IsDirection  true）
		List<GameObject> Ist = null;
		// With IsDirection true the opposite side's row is returned, and with false the tile's own
		// side's row.
		if (IsDirection) {
			if (Direction == 0) {
				Ist = m_Right_AllIst [Row];
			} else if (Direction == 1) {
				Ist = m_Left_AllIst [Row];
			}
		}else {
			if (Direction == 0) {
				Ist = m_Left_AllIst [Row];
			} else if (Direction == 1) {
				Ist = m_Right_AllIst [Row];
			}
		}
		return Ist;
	}
	private int Calculate_RelativeIst_UseIndex(List<GameObject> Ist){
		int index = 0;
		// Returns the first empty slot index; a fully occupied row also yields 0.
		for (int i = 0; i < Ist.Count; i++) {
			if (Ist [i].transform.Find ("NumberTarget") == null) {
				index = i;
				break;
			}
		}
		return index;
	}
	private void Clear_PitchOn_Effect() {
		// Switches off every tile's Enter highlight and every slot's rim on both sides.
		for (int i = 0; i < m_Left_AllIst.Count; i++) {
			for (int j = 0; j < m_Left_AllIst [i].Count; j++) {
				if (m_Left_AllIst [i] [j].transform.Find ("NumberTarget")) {
					m_Left_AllIst [i] [j].transform.Find ("NumberTarget").Find ("Enter").gameObject.SetActive (false);
				}
				if (m_Left_AllIst [i] [j].transform.Find ("NumberTargetRim")) {
					m_Left_AllIst [i] [j].transform.Find ("NumberTargetRim").gameObject.SetActive (false);
				}
			}
		}
		for (int i = 0; i < m_Right_AllIst.Count; i++) {
			for (int j = 0; j < m_Right_AllIst [i].Count; j++) {
				if (m_Right_AllIst [i] [j].transform.Find ("NumberTarget")) {
					m_Right_AllIst [i] [j].transform.Find ("NumberTarget").Find ("Enter").gameObject.SetActive (false);
				}
				if (m_Right_AllIst [i] [j].transform.Find ("NumberTargetRim")) {
					m_Right_AllIst [i] [j].transform.Find ("NumberTargetRim").gameObject.SetActive (false);
				}
			}
		}
	}
	private void Set_Start_MoveTarget(GameObject Obj,int AscendNum){
		// Raises every sprite of the tile by AscendNum while it flies, including Number or Text
		// depending on the round's state. Set_End_MoveTarget must receive the same amount.
		Obj.transform.Find ("Idle").GetComponent<SpriteRenderer> ().sortingOrder = Obj.transform.Find ("Idle").GetComponent<SpriteRenderer> ().sortingOrder + AscendNum;
		Obj.transform.Find ("Enter").GetComponent<SpriteRenderer> ().sortingOrder = Obj.transform.Find ("Enter").GetComponent<SpriteRenderer> ().sortingOrder + AscendNum;
		if (m_IsState[m_currentTest]  == 0) {
			for (int i = 0; i < Obj.transform.Find ("Number").childCount; i++) {
				Obj.transform.Find ("Number").GetChild (i).GetComponent<SpriteRenderer> ().sortingOrder = Obj.transform.Find ("Number").GetChild (i).GetComponent<SpriteRenderer> ().sortingOrder + AscendNum;
			}
		} else if (m_IsState[m_currentTest]  == 1) {
			Obj.transform.Find ("Text").GetComponent<SpriteRenderer> ().sortingOrder = Obj.transform.Find ("Text").GetComponent<SpriteRenderer> ().sortingOrder + AscendNum;
		}
		Obj.transform.Find ("Shadow").GetComponent<SpriteRenderer> ().sortingOrder = Obj.transform.Find ("Shadow").GetComponent<SpriteRenderer> ().sortingOrder + AscendNum;
	}
	private void Set_End_MoveTarget(GameObject Obj,int AscendNum){
		Obj.transform.Find ("Idle").GetComponent<SpriteRenderer> ().sortingOrder = Obj.transform.Find ("Idle").GetComponent<SpriteRenderer> ().sortingOrder - AscendNum;
		Obj.transform.Find ("Enter").GetComponent<SpriteRenderer> ().sortingOrder = Obj.transform.Find ("Enter").GetComponent<SpriteRenderer> ().sortingOrder - AscendNum;
		if (m_IsState[m_currentTest]  == 0) {
			for (int i = 0; i < Obj.transform.Find ("Number").childCount; i++) {
				Obj.transform.Find ("Number").GetChild (i).GetComponent<SpriteRenderer> ().sortingOrder = Obj.transform.Find ("Number").GetChild (i).GetComponent<SpriteRenderer> ().sortingOrder - AscendNum;
			}
		} else if (m_IsState[m_currentTest] == 1) {
			Obj.transform.Find ("Text").GetComponent<SpriteRenderer> ().sortingOrder = Obj.transform.Find ("Text").GetComponent<SpriteRenderer> ().sortingOrder - AscendNum;
		}
		Obj.transform.Find ("Shadow").GetComponent<SpriteRenderer> ().sortingOrder = Obj.transform.Find ("Shadow").GetComponent<SpriteRenderer> ().sortingOrder - AscendNum;
	}


	private IEnumerator MoveTarget(GameObject Obj,GameObject GoToPos,float MoveTime,float DelayTime){
		yield return new WaitForSeconds (0);
		// Disables the collider so the flying tile cannot be clicked, and reparents it to the
		// destination slot first, so occupancy checks already see it there.
		Set_Start_MoveTarget (Obj, 5);
		Obj.GetComponent<BoxCollider2D> ().enabled = false;
		Obj.transform.Find ("Shadow").gameObject.SetActive (true);
		Obj.transform.parent = GoToPos.transform.parent;
		iTween.Stop (Obj);
		// First leg covers half the horizontal distance; from x -2.5 to 1 it moves 1.75. The
		// second leg starts when the first ends and lands on the slot, then calls MoveTargetAfter.
		iTween.MoveBy (Obj, iTween.Hash ("x", (GoToPos.transform.position.x - Obj.transform.position.x) / 2, "Y", 0.4f, "time", MoveTime/2, "delay", DelayTime, "easetype", iTween.EaseType.easeInOutQuad));
		iTween.MoveTo (Obj, iTween.Hash ("x", GoToPos.transform.position.x, "y", GoToPos.transform.position.y, "time", MoveTime/2, "delay", DelayTime+MoveTime/2, "easetype", iTween.EaseType.easeInOutQuad,"oncomplete","MoveTargetAfter","oncompleteparams",Obj,"oncompletetarget",this.gameObject));
	} 

	private void MoveTargetAfter(GameObject Obj){
		Set_End_MoveTarget (Obj, 5);
		Obj.GetComponent<BoxCollider2D> ().enabled = true;
		Obj.transform.parent.Find ("NumberTargetRim").gameObject.SetActive (false);
		Obj.transform.Find ("Shadow").gameObject.SetActive (false);
		// Mirrors the Number scale so the tile now reads as belonging to its new side.
		Obj.transform.Find("Number").localScale = new Vector3 (-Obj.transform.Find ("Number").localScale.x, 1, 1);
		m_IsClick = false;
		// Compacts the row the tile landed in and unlocks further clicks.
		StartCoroutine (RepairTarget (Calculate_RelativeIst (Calculate_CurrentSelect_Row (Obj), Calculate_CurrentSelect_Dir (Obj),false), 0.2f, 0.2f));
	}
	private bool judge_IsRepair(List<GameObject> ClickObjIst) {
		bool IsTrue = false;
		// True when an occupied slot follows an empty one. For [A,_,B] the check at index 2
		// returns true.
		for (int i = 1; i < ClickObjIst.Count; i++) {
			if (ClickObjIst [i].transform.Find ("NumberTarget") != null) {
				if (ClickObjIst [i - 1].transform.Find ("NumberTarget") == null) {
					IsTrue = true;
				}
			} else {
				continue;
			}
		}
		return IsTrue;
	}
	private IEnumerator RepairTarget(List<GameObject> Ist,float Movetime,float DelayTime){
		yield return new WaitForSeconds (0);
		if (judge_IsRepair (Ist)) {
			// Starts after the first gap and shifts each later tile one slot toward the centre,
			// reparenting as it goes. A click empties one slot of a compacted row, so one step
			// closes it: [A,_,B,C] becomes [A,B,C,_].
			for (int i = Calculate_RelativeIst_UseIndex (Ist) + 1; i < Ist.Count; i++) {
				if (Ist [i].transform.Find ("NumberTarget") != null) {
					
					// Moves only tiles resting at their slot's height, so a tile still on its arc
					// is left alone.
					if (Ist [i].transform.Find ("NumberTarget").transform.position.y == Ist [i].transform.Find ("NumberTargetRim").transform.position.y) {
						iTween.Stop (Ist [i].transform.Find ("NumberTarget").gameObject);
						iTween.MoveTo (Ist [i].transform.Find ("NumberTarget").gameObject, iTween.Hash (
							"x", Ist [i - 1].transform.Find ("NumberTargetRim").position.x,
							"time", Movetime,
							"delay", DelayTime,
							"easetype", iTween.EaseType.easeInOutQuad));
						Ist [i].transform.Find ("NumberTarget").parent = Ist [i - 1].transform;
					}
				}
			}
		}
	}
	private void ProduceTarget(){
		// Uses the current round's state for all rows, with left rows facing one way and right
		// rows the other.
		for (int i = 0; i < m_Left_AllIst.Count; i++) {
			InitTruck (m_Left_AllIst [i], m_Left_AllNumbers [i], m_IsState[m_currentTest] , false);
		}
		for (int i = 0; i < m_Right_AllIst.Count; i++) {
			InitTruck (m_Right_AllIst [i], m_Right_AllNumbers [i], m_IsState[m_currentTest] , true);
		}
	}

	private void HideTargetRim(){
		for (int i = 0; i < m_Left_AllIst.Count; i++) {
			for (int j = 0; j < m_Left_AllIst [i].Count; j++) {
				if (m_Left_AllIst [i] [j].transform.Find ("NumberTarget") != null) {
					iTween.ColorTo (m_Left_AllIst [i] [j].transform.Find ("NumberTarget").gameObject, iTween.Hash ("a", 0, "time", 1, "easetype", iTween.EaseType.easeInOutQuad));
				} else {
					continue;
				}
			}
		}
		for (int i = 0; i < m_Right_AllIst.Count; i++) {
			for (int j = 0; j < m_Right_AllIst [i].Count; j++) {
				if (m_Right_AllIst [i] [j].transform.Find ("NumberTarget") != null) {
					iTween.ColorTo (m_Right_AllIst [i] [j].transform.Find ("NumberTarget").gameObject, iTween.Hash ("a", 0, "time", 1, "easetype", iTween.EaseType.easeInOutQuad));
				} else {
					continue;
				}
			}
		}
		// The start button's fade completion is what moves the evaluation on to the next step.
		iTween.ColorTo (m_TugBoatWithPicturesStartButton, iTween.Hash ("a", 0, "time", 1, "easetype", iTween.EaseType.easeInOutQuad,"oncomplete", "InvokeLeftIstAlignAt", "oncompletetarget", this.gameObject));
	}
	private void InvokeLeftIstAlignAt(){
		// State 0 waits longer because its trucks are still flying from the tiles. They start
		// after 0.5 seconds and travel for 1 second.
		if (m_IsState [m_currentTest] == 0) {
			Invoke ("Invoke_Arrange_LeftIst", 1);
		} else if (m_IsState [m_currentTest] == 1) {
			Invoke ("Invoke_Arrange_LeftIst", 0.5f);
		}
	}
		
	private void Invoke_Arrange_LeftIst(){
		// Counts must be recorded before the left trucks are reordered, because the reordering
		// empties the per-row lists.
		Statistics_LeftIst_Data (m_Left_AllNumbers);
		Statistics_RightIst_Data (m_Right_AllNumbers);
		Again_Arrange_LeftIst (m_Left_AllNumbers, m_LeftIstTarget,m_RightIstDate);
		Again_Arrange_RightIst (m_Right_AllNumbers, m_RightIstTarget);
		Batch_Move_left_Target (m_LeftIstTarget, m_LeftIstDate, m_RightIstDate);
	}
	//获取左右两边的数据
	private void Statistics_LeftIst_Data(List<List<GameObject>> LeftIst){
		for (int i = 0; i < LeftIst.Count; i++) {
			m_LeftIstDate.Add (LeftIst [i].Count);
		}
	}

	private void Statistics_RightIst_Data(List<List<GameObject>> RightIst){
		for (int i = 0; i < RightIst.Count; i++) {
			m_RightIstDate.Add (RightIst [i].Count);
		}
	}
	//重新整合左右两边列表
	private void Again_Arrange_RightIst(List<List<GameObject>> ObjIst,List<GameObject> NewObjIst){
		NewObjIst.Clear ();
		for (int i = 0; i < ObjIst.Count; i++) {
			for (int j = 0; j < ObjIst [i].Count; j++) {
				NewObjIst.Add (ObjIst [i] [j]);
			}
		}
	}

	//将左边依照右边数量进行重新数组化
	private void Again_Arrange_LeftIst(List<List<GameObject>> ObjIst,List<GameObject> NewObjIst,List<int> DateIst){
		NewObjIst.Clear ();
		// For each right row with n trucks, takes n left trucks: first from the same left row's
		// front, then from other rows.
		for (int i = 0; i < DateIst.Count; i++) {
			if (DateIst [i] > 0) {
				if (ObjIst [i].Count >= DateIst [i]) {
					for (int j = 0; j < DateIst [i]; j++) {
						NewObjIst.Add (ObjIst [i] [0]);
						ObjIst [i].RemoveAt (0);
					}
				} else if (ObjIst [i].Count < DateIst [i]) {
					// Takes all of this left row, then borrows. A donor row that covers the rest
					// gives up its tail, keeping the first surplus entries; a donor that falls
					// short gives everything and the search continues.
					int record = ObjIst [i].Count;
					for (int j = 0; j < record; j++) {
						NewObjIst.Add (ObjIst [i] [0]);
						ObjIst [i].RemoveAt (0);
					}
					int MaterCount = record;
					for (int j = 0; j < ObjIst.Count; j++) {
						if (j != i) {
							// E.g. need 3, already 1, donor holds 4: surplus 2, so the donor's
							// items at indices 2 and 3 are taken.
							if (MaterCount + ObjIst [j].Count >= DateIst [i]) {
								int Count = (MaterCount + ObjIst [j].Count) - DateIst [i];
								for (int k = ObjIst [j].Count, m = Count; m < k; m++) {
									NewObjIst.Add (ObjIst [j] [Count]);
									ObjIst [j].RemoveAt (Count);
								}
								break;
							} else if (MaterCount + ObjIst [j].Count < DateIst [i]) {
								MaterCount += ObjIst [j].Count;
								for (int k = ObjIst [j].Count, Count = 0; Count < k; Count++) {
									NewObjIst.Add (ObjIst [j] [0]);
									ObjIst [j].RemoveAt (0);
								}
							}
						} else {
							continue;
						}
					}
				}
			} else {
				continue;
			}
		}
		// Trucks no right row asked for are appended last, forming the surplus FinalJudge may
		// flash.
		for (int i = 0; i < ObjIst.Count; i++) {
			for (int j = 0; j < ObjIst [i].Count; j++) {
				NewObjIst.Add (ObjIst [i] [j]);
			}
		}
	}

	//批量移动
	private void Batch_Move_left_Target(List<GameObject> MoveIst,List<int> LeftDateIst,List<int> RightDateIst){
		int number = 0;
		float ChangeTime = 0.5f;
		int HowManyTim = 0;
		int BeforeAdd = 0;
		int Add = 0;
		// Add is the number of left trucks that get a slot: the smaller of the left count and the
		// right total. With 4 left and 5 right, 4 move.
		for (int i = 0; i < RightDateIst.Count; i++) {
			BeforeAdd += RightDateIst [i];
		}
		// With no right trucks, or no left trucks, nothing moves and the judge runs after one
		// second.
		if (MoveIst.Count > BeforeAdd) {
			Add = BeforeAdd;
		} else {
			Add = MoveIst.Count;
		}
		if (BeforeAdd > 0) {
			if (MoveIst.Count <= 0) {
				Invoke ("FinalJudge", 1);
			} else {
				for (int i = 0; i < RightDateIst.Count; i++) {
					if (RightDateIst [i] > 0) {
						HowManyTim++;
						for (int j = 0; j < RightDateIst [i]; j++) {
							if (number < MoveIst.Count) {
								// A truck already standing in its slot moves without the chain
								// toggles, so its sorting is not raised and lowered.
								if (MoveIst [number].transform.position == m_Left_AllIst [i] [j].transform.position) {
									iTween.MoveTo (MoveIst [number], iTween.Hash (
										"position", m_Left_AllIst [i] [j].transform.position,
										"time", 0.5f,
										"delay", ChangeTime,
										"easetype", iTween.EaseType.easeInOutQuad));
								} else {
									iTween.MoveTo (MoveIst [number], iTween.Hash (
										"position", m_Left_AllIst [i] [j].transform.position,
										"time", 0.5f,
										"delay", ChangeTime,
										"easetype", iTween.EaseType.easeInOutQuad, 
										"onstart", "Batch_Move_Start",
										"onstartparams", MoveIst [number], "onstarttarget", this.gameObject,
										"oncomplete", "Batch_Move_After", 
										"oncompleteparams", MoveIst [number], "oncompletetarget", this.gameObject));
								}
								number++;
								// Schedules the judge from the last truck's delay; with ChangeTime
								// 0.5 that is 2 seconds.
								if (number == Add) {
									Invoke ("FinalJudge", 1 + 0.5f + ChangeTime);
								}
							} else {
								break;
							}
						}
						// A row that had to borrow trucks delays the following rows by another
						// half second.
						if (LeftDateIst [i] < RightDateIst [i]) {
							ChangeTime += 0.5f;
						}
					} else {
						continue;
					}
				}
			}
		} else {
			Invoke ("FinalJudge", 1);
		}
	}
	//最终数量判定
	private void FinalJudge(){
		int Addleft = 0;
		int Addright = 0;
		// Adds the first five recorded counts of each side.
		for (int i = 0; i < 5; i++) {
			Addleft += m_LeftIstDate [i];
			Addright += m_RightIstDate [i];
		}
		if (Addleft == Addright) {
			m_currentTestIsCorrect = true;
			Debug.Log ("正确");
			RightMove ();
		} else if (Addleft > Addright) {
			m_currentTestIsCorrect = false;
			StartCoroutine (ErrorFlicker (m_LeftIstTarget, Addleft-Addright, 0.25f,true));
		} else if (Addleft < Addright) {
			m_currentTestIsCorrect = false;
			StartCoroutine(ErrorFlicker (m_RightIstTarget, Addright-Addleft, 0.25f,false));
		}
	}
	//正确
	//桥进行运动
	private void TruckMove_Start(){
		// Switches each truck's chain from loose to taut on both sides.
		for (int i = 0; i < m_LeftIstTarget.Count; i++) {
			m_LeftIstTarget [i].transform.Find ("Chain/Tension").gameObject.SetActive(true);
			m_LeftIstTarget [i].transform.Find ("Chain/Loose").gameObject.SetActive (false);
		}
		for (int i = 0; i < m_RightIstTarget.Count; i++) {
			m_RightIstTarget [i].transform.Find ("Chain/Tension").gameObject.SetActive(true);
			m_RightIstTarget [i].transform.Find ("Chain/Loose").gameObject.SetActive (false);
		}
	}
	private void RightMove(){
		Bridge_Offset_Value ();
		TruckMove_Start ();
		// Each side wiggles four times and then jumps by the bridge offset at 2 seconds.
		for (int i = 0; i < m_LeftIstTarget.Count; i++) {
			iTween.MoveBy (m_LeftIstTarget [i], iTween.Hash ("x", 0.1f, "time", 0.2f, "delay", 0.2f));
			iTween.MoveBy (m_LeftIstTarget [i], iTween.Hash ("x", -0.1f, "time", 0.2f, "delay", 0.6f));
			iTween.MoveBy (m_LeftIstTarget [i], iTween.Hash ("x", 0.1f, "time", 0.2f, "delay", 1.0f));
			iTween.MoveBy (m_LeftIstTarget [i], iTween.Hash ("x", -0.1f, "time", 0.2f, "delay", 1.4f));
			iTween.MoveBy (m_LeftIstTarget [i], iTween.Hash ("x", m_StretchOffsetSize, "time", 0.0f, "delay", 2f));
		}
		for (int i = 0; i < m_RightIstTarget.Count; i++) {
			iTween.MoveBy (m_RightIstTarget [i], iTween.Hash ("x", 0.1f, "time", 0.5f, "delay", 0.2f));
			iTween.MoveBy (m_RightIstTarget [i], iTween.Hash ("x", -0.1f, "time", 0.5f, "delay", 0.6f));
			iTween.MoveBy (m_RightIstTarget [i], iTween.Hash ("x", 0.1f, "time", 0.5f, "delay", 1f));
			iTween.MoveBy (m_RightIstTarget [i], iTween.Hash ("x", -0.1f, "time", 0.5f, "delay", 1.4f));
			// Only the last right truck's jump calls SpreadBridge, so the bridge opens once, after
			// every truck has shifted.
			if (i == m_RightIstTarget.Count - 1) {
				iTween.MoveBy (m_RightIstTarget [i], iTween.Hash ("x", m_StretchOffsetSize, "time", 0.0f, "delay", 2f, "oncomplete", "SpreadBridge", "oncompletetarget", this.gameObject));
			} else {
				iTween.MoveBy (m_RightIstTarget [i], iTween.Hash ("x", m_StretchOffsetSize, "time", 0.0f, "delay", 2f));
			}
		}
	}
	private void Bridge_Offset_Value(){
		// Positive when the stretched sprite is wider than the folded one; trucks jump by this
		// amount.
		m_StretchOffsetSize = m_TugBoatWithPicturesBridge.transform.Find ("Stretch").GetComponent<SpriteRenderer> ().bounds.extents.x - m_TugBoatWithPicturesBridge.transform.Find ("Fold").GetComponent<SpriteRenderer> ().bounds.extents.x;
	}
	private void SpreadBridge(){
		// Swaps the folded sprite for the stretched one, then starts the walk after half a second.
		m_TugBoatWithPicturesBridge.transform.Find ("Stretch").gameObject.SetActive (true);
		m_TugBoatWithPicturesBridge.transform.Find ("Fold").gameObject.SetActive (false);
		Invoke ("PlayerMove", 0.5f);
	}
	private void PlayerMove(){
		// Detaches the start dot so it stays put when the dot holder is raised and scrolled in
		// PlayAgainMove.
		m_PlayerStartGoalDot.transform.parent = null;
		m_currentTest++;
		// Progress counts finished rounds, e.g. 3 of 7 is about 0.43.
		float result = (float)(m_currentTest) / (float)(m_maxTest);
		UpdateStatusBarOnSuccess (result);
		Invoke ("PlayerMoveDelayTween", 0.5f);
		iTween.MoveTo(m_Player, iTween.Hash ("position",m_PlayerChangeGoalDot.transform.position,"time",3,"delay",0.5f,"easetype",iTween.EaseType.easeInOutQuad,"oncomplete","PlayAgainMove","oncompletetarget",this.gameObject));
	}
	private void PlayerMoveDelayTween(){
		PlayTween (true);
	}
	//下一组
	private void PlayAgainMove(){
		// Raises the dot holder one interval, so the next round's slots are built above the
		// screen.
		m_TugBoatWithPicturesFunctionGot.transform.position = new Vector3 (0, (float)m_BGInterval , 0);
		m_BackGroundTop.SetActive (false);
		// The groups must be under the scroll group before the slots are rebuilt, so new and old
		// content scroll together.
		Build_Parent ();
		ClearPieceTargetIst ();
		// After the last round there is no round data left, so nothing new is built and only the
		// scroll runs.
		if (m_currentTest < m_maxTest) {
			Control_TargetPos ();
			InitPieceRim ();
			InitNumberTarget (m_currentTest);
		}
		// Scrolling everything down one interval brings the next bridge and background into view;
		// Finish runs when it ends.
		iTween.MoveBy(m_ALLTargetMoveGroup,iTween.Hash("y",-m_BGInterval,"time",2,"delay",0,"easetype",iTween.EaseType.easeInOutQuad,"oncomplete","Finish","oncompletetarget",this.gameObject));
		iTween.MoveTo (m_Player, iTween.Hash ("position",m_PlayerStartGoalDot.transform.position,"time",2,"delay",0,"easetype",iTween.EaseType.easeInOutQuad));
	}
	private void Build_Parent(){
		// Hangs every scrolling part under the single group that PlayAgainMove moves.
		m_TargetPosGroup.transform.parent = m_ALLTargetMoveGroup.transform;
		m_BridgeGroup.transform.parent = m_ALLTargetMoveGroup.transform;
		m_TruckGroup.transform.parent = m_ALLTargetMoveGroup.transform;
		m_Next_BackGround.transform.parent = m_ALLTargetMoveGroup.transform;
		m_BackGround.transform.parent = m_ALLTargetMoveGroup.transform;
		m_TugBoatWithPicturesFunctionGot.transform.parent = m_ALLTargetMoveGroup.transform;
	}

	//错误
	private IEnumerator ErrorFlicker(List<GameObject> Ist,int Num,float FlickerTime,bool Isleft){
		yield return new WaitForSeconds (0);
		// Flashes the last Num items twice. With 6 items and Num 2, indices 5 and 4 flash.
		for (int i = Ist.Count - 1; i > Ist.Count -Num - 1; i--) {
			Ist [i].transform.Find ("Error").gameObject.SetActive (true);
		}
		yield return new WaitForSeconds (FlickerTime);
		for (int i = Ist.Count - 1; i > Ist.Count -Num- 1; i--) {
			Ist [i].transform.Find ("Error").gameObject.SetActive (false);
		}
		yield return new WaitForSeconds (FlickerTime);
		for (int i = Ist.Count - 1; i > Ist.Count -Num- 1; i--) {
			Ist [i].transform.Find ("Error").gameObject.SetActive (true);
		}
		yield return new WaitForSeconds (FlickerTime);
		for (int i = Ist.Count - 1; i > Ist.Count -Num- 1; i--) {
			Ist [i].transform.Find ("Error").gameObject.SetActive (false);
		}
		yield return new WaitForSeconds (FlickerTime);
		ErrorMove (Ist,Isleft);
	}
	private void ErrorMove(List<GameObject> Ist,bool IsLeft){
		TruckMove_Start ();
		if (IsLeft) {
			for (int i = 0; i < m_LeftIstTarget.Count; i++) {
				iTween.MoveBy (m_LeftIstTarget [i], iTween.Hash ("x", 0.1f, "time", 0.2f, "delay", 0.2f));
				iTween.MoveBy (m_LeftIstTarget [i], iTween.Hash ("x", -0.1f, "time", 0.2f, "delay", 0.6f));
				iTween.MoveBy (m_LeftIstTarget [i], iTween.Hash ("x", 0.1f, "time", 0.2f, "delay", 1.0f));
				iTween.MoveBy (m_LeftIstTarget [i], iTween.Hash ("x", -0.1f, "time", 0.2f, "delay", 1.4f));
			}
			// The heavier side's trucks wiggle, then the bridge and trucks slide 1.9 toward that
			// side. Completion goes through InvokeFinish.
			iTween.MoveBy (m_BridgeGroup, iTween.Hash ("x", -1.9f, "time", 1f, "delay", 1.9f));
			iTween.MoveBy (m_TruckGroup, iTween.Hash ("x", -1.9f, "time", 1f, "delay", 1.9f,"oncomplete","InvokeFinish","oncompletetarget",this.gameObject));
		} else {
			for (int i = 0; i < m_RightIstTarget.Count; i++) {
				iTween.MoveBy (m_RightIstTarget [i], iTween.Hash ("x", 0.1f, "time", 0.5f, "delay", 0.2f));
				iTween.MoveBy (m_RightIstTarget [i], iTween.Hash ("x", -0.1f, "time", 0.5f, "delay", 0.6f));
				iTween.MoveBy (m_RightIstTarget [i], iTween.Hash ("x", 0.1f, "time", 0.5f, "delay", 1f));
				iTween.MoveBy (m_RightIstTarget [i], iTween.Hash ("x", -0.1f, "time", 0.5f, "delay", 1.4f));
			}
			iTween.MoveBy (m_BridgeGroup, iTween.Hash ("x", 1.9f, "time", 1f, "delay", 1.9f));
			iTween.MoveBy (m_TruckGroup, iTween.Hash ("x", 1.9f, "time", 1f, "delay", 1.9f,"oncomplete","InvokeFinish","oncompletetarget",this.gameObject));
		}
	}
	private void InvokeFinish(){
		Invoke("Finish",0.5f);
	}

	private void Finish() {
		PlayTween (false);
		// Stops the walk, then reports the round: at once when correct, and after one second and a
		// failure mark when not.
		if (m_currentTestIsCorrect) {
			StartCoroutine (WaitOnFailure (0));
		} else {
			UpdateStatusBarOnFailure ();
			StartCoroutine (WaitOnFailure (1));
		}
	}

	private IEnumerator WaitOnFailure(float time) {
		// Hands control back to the base class through OnTestFinished after the given delay.
		yield return new WaitForSeconds(time);
		OnTestFinished();
	}

	//加入复活清除
	private void ClearPieceTargetIst(){
		// Empties only the slot lists; the slot objects stay under their group until it is
		// destroyed.
		m_LeftPiece_1.Clear ();
		m_LeftPiece_2.Clear ();
		m_LeftPiece_3.Clear ();
		m_LeftPiece_4.Clear ();
		m_LeftPiece_5.Clear ();
		m_RightPiece_1.Clear ();
		m_RightPiece_2.Clear ();
		m_RightPiece_3.Clear ();
		m_RightPiece_4.Clear ();
		m_RightPiece_5.Clear ();
	}
	//销毁所有目标点
	private void ClearALLTarget(){
		// Destroys everything built per round except the backgrounds, the dot holder and the
		// scroll group, then empties every truck, count and helper list.
		if (m_TargetPosGroup!= null) {
			Destroy (m_TargetPosGroup);
		}
		if (m_BridgeGroup!= null) {
			Destroy (m_BridgeGroup);
		}
		if (m_TruckGroup != null) {
			Destroy (m_TruckGroup);
		}
		if (m_Player != null) {
			Destroy (m_Player);
		}
		if (m_TugBoatWithPicturesStartButton!= null) {
			Destroy (m_TugBoatWithPicturesStartButton);
		}
		if (m_StartButtonGroup != null) {
			Destroy (m_StartButtonGroup);
		}
		ClearPieceTargetIst ();
		m_Left_1.Clear ();
		m_Left_2.Clear ();
		m_Left_3.Clear ();
		m_Left_4.Clear ();
		m_Left_5.Clear ();
		m_Right_1.Clear ();
		m_Right_2.Clear ();
		m_Right_3.Clear ();
		m_Right_4.Clear ();
		m_Right_5.Clear ();
		m_RightIstDate.Clear ();
		m_RightIstTarget.Clear ();
		m_LeftIstTarget.Clear ();
		m_LeftIstDate.Clear ();
		m_RightIstDate.Clear ();
		m_TempTargetPos.Clear ();
		m_PlayerTweenIst.Clear ();
	}
	// 该方法每次游戏打乱数值
	protected override void NewTest () {
		// Rebuilds the current round from its stored data, so a redo shows the same tiles in their
		// original places.
		ClearALLTarget ();
		m_duringAnimation = false;
		m_ISSWAP = false;
		m_ISEND = false;
		m_IsFinishButton = false;
		m_IsClick = false;
		BuildSectionUI ();
	}
}
