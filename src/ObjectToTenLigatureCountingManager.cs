/*
 * Runs a counting exercise in which the player clicks each object in a random set exactly once,
 * after which the correctly counted objects drop into a box and a conveyor carries them off. Start
 * loads prefabs, builds the background, and pre-rolls eight tests of object count, sprite type and
 * row order; BuildSectionUI then builds the current test. Clicks flow through MouseActions (or
 * iOSMouseActions on tablets) into RightClickEvent or ErrorClickEvent, while Update draws a
 * rubber-band line on level 0. When the click count reaches the object count, a chain of Invoke
 * and iTween callbacks runs: ClickComplete, HideTarget, CloseBox, MoveMachine, InvokeFinish and
 * Finish. m_duringAnimation blocks input until NewTest clears the scene and rebuilds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class ObjectToTenLigatureCountingManager : SectionManager {
	//宏常量
	string m_buttonName;

	/// <summary>
	/// Set on every mouse event except the confirm button, so the click handlers and Update act on
	/// whichever object last raised an event.
	/// </summary>
	GameObject m_currentClickSendr;						//当前点击的物体
	Vector3 m_m_currentClickSendrPos;					//当前点击的物体的位置
	GameObject m_BoxGoalDot;							//目标点
	GameObject m_EndGoalDot;							//完成时物体点
	GameObject m_ErrorGoalDot;							//错误时点数
	GameObject m_fixProduceARowDot;						//界面上中心一行
	GameObject m_fixProduceTwoRowUpDot;					//界面上中心第一排
	GameObject m_fixProduceTwoRowDownDot;				//界面上中心第二排
	GameObject m_target;
	GameObject m_targetGroup;							//目标对象父容器
	GameObject m_IsTouchClick;							//是否触摸物体

	List<GameObject> m_fixProduceTwoRowUpIst = new List<GameObject>();			//将目标对象放在第一排列表
	List<GameObject> m_fixProduceTwoRowDownIst = new List<GameObject>();		//将目标对象放在第二排列表
	List<GameObject> m_targetIst = new List<GameObject>();						//目标对象列表
	List<GameObject> m_targetTypeIst = new List<GameObject>();					//目标对象类型列表
	/// <summary>
	/// Holds each target clicked for the first time, in click order; ErrorIst values index into
	/// this list.
	/// </summary>
	List<GameObject> m_targetArrangeIst = new List<GameObject>();				//点击的对象列表
	/// <summary>
	/// Holds every counted click in order, including repeats, so the final joined line also passes
	/// back through re-clicked objects.
	/// </summary>
	List<GameObject> m_targetArrangeLineIst = new List<GameObject>();			//点击的对象线列表
	/// <summary>
	/// For each repeat click, stores the index in m_targetArrangeIst of the object that was clicked
	/// again.
	/// </summary>
	List<int>		 m_ErrorIst = new List<int>();								//点击错误的时的Index
	List<GameObject> m_SurplusTarget = new List<GameObject>();					//点击后未点击对象

	float m_targetBorderX,m_targetborderY;				//目标对象边界
	float m_targetSize;									//目标对象尺寸
	float m_GoundYValue;								//地面y值
	float m_currentNumber;								//当前数量
	int  targetNumHalf;									//当前数量的一半
	/// <summary>
	/// Used as the exclusive upper bound of Random.Range(int, int), so object counts run from 2 to
	/// 10.
	/// </summary>
	int	m_maxResult = 11;								//结果该题最大数（不能大于11）
	int m_maxTest = 8;									//每关最大测试数
	int m_currentLevel;									//当前关卡
	int m_currentTest;									//当前测试副数
	float percentage;									//当前关卡完成比
	int m_selectedNum = 0;								//选中物体的个数
	/// <summary>
	/// Index in m_targetArrangeIst of the object matched by the last repeat-click check.
	/// </summary>
	int m_IsTwoClickNum;								//是否两次点击

	int[] m_invertedOrder;								//反序个数
	int[] m_objectNumbers;								//目标对象个数
	int[] m_spirits;									//目标对象类型
	int m_objectNumbersTemp;
	int m_spiritsTemp;

	float m_positionXTemp;								//物体x值临时变量
	float m_positionYTemp;								//物体y值临时变量

	bool m_IsInvertedOrder;								//是否反序
	bool m_currentTestIsCorrect;						//当前测试是否正确
	bool m_duringAnimation;								//动画进行完成判断噢
	bool m_IsAccord = true;								//是否符合设置的要求
	bool m_IsTwoClick;									//重复点击
	bool m_IsAllLine = true;							//显示线
	bool m_IsLine = true;								//显示线
	bool m_addLine;										//随机过的不再随机
	bool m_IsAdd;										//开始添加到整体随机数
	bool m_IsEndLien;									//是否点击一半结束
	bool m_IsiosSetLine;								//ios点击是否加线
	bool m_IsiosAddline;								//是否随机过线

	/// <summary>
	/// Object count plus one: one point per click plus the trailing point that follows the pointer.
	/// </summary>
	int m_linePosCound;									//线点个数
	VectorLine m_line;
	List<VectorLine> m_listLines = new List<VectorLine>();							//点连线
	/// <summary>
	/// A two-element buffer that is overwritten for each segment drawn by SetLineTwoDot and
	/// SetLineAllDot.
	/// </summary>
	List<Vector2> m_linePos = new List<Vector2>(){Vector2.zero, Vector2.zero};
	Vector3 moveDotV3;
	List<GameObject> m_LinePictureIst = new List<GameObject>();
	float m_FixLineLength;					//固定线长
	float m_CurrentLineLength;				//当前线长
	float m_RotateAngle;					//球旋转角度
	Color32 m_LineColor 					//线条颜色
			= new Color32(30, 32, 137, 255);
														
	GameObject m_textMeshPrefab;
	GameObject m_WallPrefab;				//墙壁
	GameObject m_dotCountFunctionGotPrefab;	//点击物体功能ARG
	GameObject m_dotCountTexturesPrefab;	//目标对象资源
	GameObject m_BoxPrefab;					//Box
	GameObject m_BoxTweenPrefab;			//BoxTween
	GameObject m_MachinePrefab;				//socket
	List<GameObject> m_BoxTweenIst = new List<GameObject>();

	GameObject m_dotCountFunctionGot;		//点击物体功能ARG
	GameObject m_dotCountTextures;			//目标对象资源
	GameObject m_targetText;	
	GameObject m_Wall;						//墙壁
	GameObject m_Box;						//Box
	GameObject m_Machine;					//Machine
	GameObject m_Machine_Wheel;				//Machine-Wheel
	GameObject m_Machine_Conveyor;			//Machine-Conveyor
	GameObject m_BackGroundPrefab;			//背景
	GameObject m_BackGround;	
	GameObject m_BackGroundTop;

	//数组容器
	private static Dictionary<string, int> cfm;
	private static Dictionary<string, int> cfn;

	/// <summary>
	/// LoadAssetBundle must run before InitAllfont and InitBackGround, which read the loaded
	/// prefabs. InitBackGround must run before InitGameVariables, which picks sprite indices from
	/// m_targetTypeIst.
	/// </summary>
	private void Start() {
		BuildCommonUI();
		m_currentTest = 0;
		LoadAssetBundle();
		InitAllfont();
		InitBackGround();
		InitGameVariables();
		BuildSectionUI();
	}

	/// <summary>
	/// On level 0 this builds a polyline through the clicked objects whose last point tracks the
	/// pointer. When counting ends, it redraws the full joined path every frame until ClickComplete
	/// clears m_IsEndLien.
	/// </summary>
	private void Update() {
		if(!p_blocked){
			if (m_currentLevel == 0 && m_IsLine && !m_IsEndLien && m_IsAllLine && !p_blocked) {
				// The pointer only drives the moving end while its world y lies between -6 and 5.
				// Outside that band, the end keeps its previous position.
				if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y < 5f) {
					if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y > -6f) {
						moveDotV3 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					} else {
						moveDotV3 = moveDotV3;
					}	
				} else {
					moveDotV3 = moveDotV3;
				}
					
				// Tablets add a point whenever RightClickEvent or ErrorClickEvent sets m_IsAdd on
				// a touch release. The mouse path additionally requires the button-down frame.
				if (ResourceManager.Instance.isTablet) {
					if (m_IsAdd && !m_addLine) {
						// Trace: on the first click, Add makes Count 1, and the Count == 1 branch
						// appends a placeholder, giving 2. On the second click, Add makes Count 3,
						// and index 1 (the former pointer point) is pinned to the clicked
						// position.
						m_line.points2.Add(m_m_currentClickSendrPos);
						if (m_line.points2.Count >= 2) {
							m_line.points2[m_line.points2.Count - 2] = m_m_currentClickSendrPos;
						}
						// Once the list reaches m_linePosCound points, m_addLine stops further
						// appends for this test.
						if (m_line.points2.Count == 1) {
							m_line.points2.Add(Vector2.zero);
						} else if (m_line.points2.Count >= m_linePosCound) {
							m_addLine = true;
						}
						m_IsAdd = false;
						m_IsiosAddline = false;
					}
				} else {																							//鼠标添加
					// Same append logic as the tablet branch, gated on the left button going down
					// in this frame.
					if (Input.GetMouseButtonDown(0) && m_IsAdd && !m_addLine) {
						m_line.points2.Add(m_m_currentClickSendrPos);
						if (m_line.points2.Count >= 2) {
							m_line.points2[m_line.points2.Count - 2] = m_m_currentClickSendrPos;
						}
						if (m_line.points2.Count == 1) {
							m_line.points2.Add(Vector2.zero);
						} else if (m_line.points2.Count >= m_linePosCound) {
							m_addLine = true;
						}
						m_IsAdd = false;
					}
				}

				// The final point is replaced with the pointer position every frame, which gives
				// the rubber-band effect.
				if (m_line.points2.Count >= 2) {
					m_line.points2[m_line.points2.Count - 1] = moveDotV3;
					m_line.Draw();
				}
				//解决点画在座子后面问题
				if (GameObject.Find("VectorCanvas")) {
					// Forces the line canvas into world space at sorting order 20 so the line
					// renders in front of scene sprites; this is repeated wherever lines are
					// drawn.
					GameObject gameO = GameObject.Find("VectorCanvas");
					gameO.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
					gameO.GetComponent<Canvas>().sortingLayerName = "Default";
					gameO.GetComponent<Canvas>().sortingOrder = 20;
				}
			}

			// Set by CorrectLine after the last click; the segments are destroyed and rebuilt each
			// frame from m_targetArrangeLineIst.
			if (m_IsEndLien) {
                m_IsAllLine = false;
                SetLineAllDot(m_targetArrangeLineIst);
            }
		}
	}

	protected override void LoadAssetBundle() {
		m_textMeshPrefab = p_assetBundle.LoadAsset("DotCount_TextMesh") as GameObject;
		m_dotCountFunctionGotPrefab = p_assetBundle.LoadAsset("DotCount_FunctionGot") as GameObject;
		m_dotCountTexturesPrefab = p_assetBundle.LoadAsset("DotCount_Textures") as GameObject;
		m_MachinePrefab = p_assetBundle.LoadAsset("DotCount_Machine") as GameObject;
		m_BoxPrefab = p_assetBundle.LoadAsset("DotCount_Box") as GameObject;
		m_BoxTweenPrefab = p_assetBundle.LoadAsset("DotCount_BoxTween") as GameObject;
		m_WallPrefab = p_assetBundle.LoadAsset("DotCount_Wall") as GameObject;
		m_BackGroundPrefab = p_assetBundle.LoadAsset("BG_Ligature") as GameObject;
	}

	/// <summary>
	/// Writes the font and its material onto the prefabs themselves, so every later instance of the
	/// text mesh and the box label inherits them.
	/// </summary>
	private void InitAllfont() {
		m_textMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		m_BoxPrefab.transform.Find("Panel/Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_BoxPrefab.transform.Find("Panel/Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		}

	//背景
	private void ChangeBackGround(GameObject BG) {
		// Copies the prefab's sprite onto the scene object named "Background" instead of
		// instantiating a new background.
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

		// An optional "Top" child becomes a separate overlay at sorting order 90, parented to the
		// background.
		if (BG.transform.Find("Top") != null) {
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Subtracting the sprite's half-height places the overlay's top edge at local y = 6.
			m_BackGroundTop.transform.localPosition = new Vector3(0, 6 - m_BackGroundTop.GetComponent<SpriteRenderer>().bounds.extents.y, 0); ;
		} else {
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}

	private void InitBackGround() {
		ChangeBackGround(m_BackGroundPrefab);

		float StatusBarY = 6f;
		// Aligns the top edge of the status bar with world y = 6, the same line used by the
		// background overlay.
		p_statusBar.transform.position = new Vector3(0, StatusBarY - p_statusBar.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

		// Each child of the textures prefab is one selectable object type; a test stores an index
		// into this list.
		foreach (Transform item in m_dotCountTexturesPrefab.transform) {
			m_targetTypeIst.Add(item.gameObject);	
		}

		foreach (Transform item in m_BoxTweenPrefab.transform) {
			m_BoxTweenIst.Add(item.gameObject);
		}

		m_Wall = GameObject.Instantiate(m_WallPrefab);
		m_Wall.name = "Wall";
		m_Wall.transform.position = new Vector3(0, -3, 0);

		m_dotCountFunctionGot = GameObject.Instantiate(m_dotCountFunctionGotPrefab);
		m_dotCountFunctionGot.name = "DotCountFunctionGot";
		m_dotCountFunctionGot.transform.position = Vector3.zero;
	}

	/// <summary>
	/// Pre-rolls all m_maxTest tests at once: a count from 2 to 10 that differs from the previous
	/// test's count, a sprite index, and a 0 or 1 row-order flag.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;

		m_objectNumbers = new int[m_maxTest];
		m_spirits = new int[m_maxTest];
		m_invertedOrder = new int[m_maxTest];

		bool isSimilar = false;
		bool isSimilarSp = false;
		for (int i = 0; i < m_maxTest; i++) {
			isSimilar = true;
			while (isSimilar) {
				// The loop redraws until the value differs from the previous test, so two
				// consecutive tests never share a count.
				m_objectNumbersTemp = Random.Range(2, m_maxResult);
				if (i == 0) {
					m_objectNumbers[i] = m_objectNumbersTemp;
					isSimilar = false;
				} else {
					if (m_objectNumbers[i - 1] != m_objectNumbersTemp) {
						m_objectNumbers[i] = m_objectNumbersTemp;
						isSimilar = false;
					}
				}
			}

			// Level 1 always uses the type named "Brick"; if several children share that name, the
			// last match wins.
			if (m_currentLevel == 1) {
				for (int j = 0; j < m_targetTypeIst.Count; j++) {
					if (m_targetTypeIst[j].name.Equals("Brick")) {
						m_spirits[i] = j;
					}
				}
			} else {
						// Other levels redraw the type until it differs from the previous test's
						// type.
						isSimilarSp = true;
						while (isSimilarSp) {
							m_spiritsTemp = Random.Range(0, m_targetTypeIst.Count);
							if (i == 0) {
								m_spirits[i] = m_spiritsTemp;
								isSimilarSp = false;
							} else if (i > 0) {
								if (m_spirits[i - 1] != m_spiritsTemp) {
									m_spirits[i] = m_spiritsTemp;
									isSimilarSp = false;
								}
							}
						}
					}

			m_invertedOrder[i] = Random.Range(0, 2);
		}
	}

	/// <summary>
	/// Copies the current test's count and order flag into fields, then positions the layout
	/// anchors.
	/// </summary>
	private void InitPritAndAllDot() {
		m_currentNumber = m_objectNumbers[m_currentTest];
		if (m_invertedOrder[m_currentTest] == 1) {
			m_IsInvertedOrder = true;
		} else {
			m_IsInvertedOrder = false;
		}

		// The anchors are looked up only on the first test; the DotCountFunctionGot instance is
		// not destroyed by ClearALLTarget, so the cached references stay valid across tests.
		if (m_currentTest == 0) {
			m_BoxGoalDot = m_dotCountFunctionGot.transform.Find("BoxGoalDot").gameObject;
			m_EndGoalDot = m_dotCountFunctionGot.transform.Find("EndGoalDot").gameObject;
			m_ErrorGoalDot = m_dotCountFunctionGot.transform.Find("ErrorGoalDot").gameObject;
			m_fixProduceARowDot = m_dotCountFunctionGot.transform.Find("FixProduceARowDot").gameObject;
			m_fixProduceTwoRowUpDot = m_dotCountFunctionGot.transform.Find("FixProduceTwoRowUpDot").gameObject;
			m_fixProduceTwoRowDownDot = m_dotCountFunctionGot.transform.Find("FixProduceTwoRowDownDot").gameObject;
		}
		//界面上各个位置设定
		m_BoxGoalDot.transform.localPosition = new Vector3(0, -4.8f, 0);
		m_ErrorGoalDot.transform.localPosition = new Vector3(-2f, -4.8f, 0);
		m_fixProduceARowDot.transform.localPosition = new Vector3(0f, 1f, 0);
		m_fixProduceTwoRowUpDot.transform.localPosition = new Vector3(0, 3, 0);
		m_fixProduceTwoRowDownDot.transform.localPosition = new Vector3(0, -0.5f, 0);
	}

	/// <summary>
	/// Builds one test. The order matters: SetLine needs the current count, the player is placed
	/// relative to the conveyor created by InitMachine, and InitPritAndAllDot must set the
	/// row-order flag and box anchor before InitTarget and InitBox use them.
	/// </summary>
	protected override void BuildSectionUI() {
		//初始化对象尺寸
		float StatusBarY = 6f;
		m_targetSize = 1 * 1f;

		//初始化对象边界
		m_targetborderY = 1 * m_targetSize;
		m_targetBorderX = 1 * m_targetSize;
		
		//对象名称
		m_buttonName = " ";
		
		SetLine();
		InitMachine();
		
		//玩家处理
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
		p_player.gameObject.SetActive(false);
		// Stands the hidden player on the conveyor: conveyor y plus half the player's height,
		// minus a 0.1 overlap.
		p_player.transform.position = new Vector3(-7.5f, m_Machine_Conveyor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.1f, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		
		//对象创建
		InitGroup();
		InitPritAndAllDot();
		InitTarget();
		InitBox();
	}
	//对象组的创建
	private void InitGroup() {
		m_targetGroup = new GameObject("TargetGroup");
		m_targetGroup.transform.position = Vector3.zero;
	}

	//初始化创建目标对象
	private void InitTarget() {
		// Creates m_objectNumbers[m_currentTest] copies of the chosen type under TargetGroup, all
		// starting at the group origin before arrangement.
		for (int i = 0; i < m_objectNumbers[m_currentTest]; i++) {
			m_target = GameObject.Instantiate(m_targetTypeIst[m_spirits[m_currentTest]]);
			m_target.transform.parent = m_targetGroup.transform;
			m_target.transform.localScale = new Vector3(1 * m_targetSize, 1 * m_targetSize, 1 * m_targetSize);
			m_target.transform.localPosition = Vector3.zero;
			// Names are unique within a test; repeat-click detection and the same-object guard
			// compare these names.
			m_target.name = "target" + i;
			m_target.AddComponent<OnMouseAction>();
			m_targetIst.Add(m_target);

			// The label is named "Text" under "Panel", the path RightClickEvent and
			// ErrorClickEvent use to write the click number.
			m_targetText = GameObject.Instantiate(m_textMeshPrefab);
			m_targetText.transform.parent = m_target.transform.Find("Panel");
			m_targetText.GetComponent<TextMesh>().fontSize = 45;
			m_targetText.GetComponent<SetSortingOrder>().sortingOrder = 26;
			m_targetText.transform.localPosition = Vector3.zero;
			m_targetText.name = "Text";
		}
		InitTatgetArrange();
	}

	//目标对象排列形式
	private void InitTatgetArrange() {
		// Level 0 always scatters the targets at random. Level 1 uses two centred rows while less
		// than half of the tests are passed (tests 0 to 3 of 8), then scatters them.
		if (m_currentLevel == 0) {										//关卡一
			RandomTarget(m_targetIst, m_targetBorderX + 0.5f, m_targetborderY + 0.5f);
		} else if (m_currentLevel == 1) {								//关卡二
			if (percentage < 0.5f) {
				TargetArrangeClassify(m_targetIst, m_IsInvertedOrder);
				ArrangeTarget(m_fixProduceTwoRowUpIst, 3f, true);
				ArrangeTarget(m_fixProduceTwoRowDownIst, 3f, true);
			} else {
				RandomTarget(m_targetIst, m_targetBorderX + 0.5f, m_targetborderY + 0.5f);
			}
		}
	}
	
	//创建机器
	void InitMachine() {
		m_Machine = GameObject.Instantiate(m_MachinePrefab);
		m_Machine.name = "Machine";
		m_Machine_Wheel = m_Machine.transform.Find("Wheel").gameObject;
		m_Machine_Conveyor = m_Machine.transform.Find("Conveyor").gameObject;
		// Raises the machine so the bottom of its wheel sits at world y = -6.
		m_Machine.transform.position = new Vector3(0, -6f + m_Machine_Wheel.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
	}
	
	//创建箱子
	private void InitBox() {
		m_Box = GameObject.Instantiate(m_BoxPrefab);
		m_Box.name = "Box";

		// Placed at BoxGoalDot, so InitPritAndAllDot must already have positioned that anchor.
		m_Box.transform.position = m_BoxGoalDot.transform.position;
		
		//初始化运动关键帧
		m_Box.transform.Find("Target").gameObject.AddComponent<SpriteAnimator>();
		// The animator frames are the BoxTween children in their hierarchy order. It plays one
		// cycle at 8 fps and stays disabled until CloseBox.
		m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().sprites = new Sprite[m_BoxTweenIst.Count];
		for (int i = 0; i < m_BoxTweenIst.Count; i++) {
			m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().sprites[i] = m_BoxTweenIst[i].GetComponent<SpriteRenderer>().sprite;
		}
		m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().framesPerSecond = 8;
		m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().totalCycles = 1;
		m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().enableAnimation = false;
	}

	//目标对象分类排列
	private void TargetArrangeClassify(List<GameObject> Ist, bool IsBool) {
		// Splits the list at Count / 2. Example with 5 objects and no inversion: objects 0–1 go to
		// the upper row and 2–4 to the lower; with inversion the first two go to the lower row.
		int Size = Ist.Count;
		targetNumHalf = Size / 2;
		// All members of a row start stacked on the row's anchor; ArrangeTarget then spreads them
		// out horizontally.
		if (IsBool == false) {
			for (int i = 0; i < targetNumHalf; i++) {
				m_fixProduceTwoRowUpIst.Add(Ist[i]);
				Ist[i].transform.localPosition = m_fixProduceTwoRowUpDot.transform.position;
			}
			for (int i = targetNumHalf; i < Ist.Count; i++) {
				m_fixProduceTwoRowDownIst.Add(Ist[i]);
				Ist[i].transform.localPosition = m_fixProduceTwoRowDownDot.transform.position;
			}
		} else {
			for (int i = 0; i < targetNumHalf; i++) {
				m_fixProduceTwoRowDownIst.Add(Ist[i]);
				Ist[i].transform.localPosition = m_fixProduceTwoRowDownDot.transform.position;
			}
			for (int i = targetNumHalf; i < Ist.Count; i++) {
				m_fixProduceTwoRowUpIst.Add(Ist[i]);
				Ist[i].transform.localPosition = m_fixProduceTwoRowUpDot.transform.position;
			}
		}	
	}
	
	//目标对象排列
	private void ArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsAllTargetCentre) {
		// In centring mode, each object is shifted outward from the shared stack point. It reads
		// world x and writes local x, which match because TargetGroup sits at the origin.
		if (Ist.Count > 0) {
			if (IsAllTargetCentre == false) {
				for (int i = 1; i < Ist.Count; i++) {
					Ist[i].transform.position = Ist[i - 1].transform.position + Objdistance * new Vector3(1, 0, 0);
				}
			} else {
				if (Ist.Count == 1) {
				} else {
					// Even example, 4 objects and spacing 3: objects 1 and 0 move by -1.5 and
					// -4.5, and objects 2 and 3 move by +1.5 and +4.5.
					if (Ist.Count % 2 == 0) {													//偶数
						float SectionX = Objdistance / 2;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
							if (i == Ist.Count / 2 - 1) {
								Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - SectionX, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
								SectionX += Objdistance;
							} else {
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - SectionX, Ist[i].transform.position.y, Ist[i].transform.position.z);
								SectionX += Objdistance;
							}
						}
						
						float SectionX2 = Objdistance / 2;
						for (int i = Ist.Count / 2; i < Ist.Count; i++) {
							if (i == Ist.Count / 2) {
								Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + SectionX2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
								SectionX2 += Objdistance;
							} else {
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + SectionX2, Ist[i].transform.position.y, Ist[i].transform.position.z);
								SectionX2 += Objdistance;
							}
						}
					} else {																		//奇数
						// Odd example, 3 objects and spacing 3: the middle object (index 1) stays,
						// object 0 moves by -3, and object 2 moves by +3.
						float SectionXodd = Objdistance;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - SectionXodd, Ist[i].transform.position.y, Ist[i].transform.position.z);
							SectionXodd += Objdistance;
						}
						
						float SectionXodd2 = Objdistance;
						for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++) {
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + SectionXodd2, Ist[i].transform.position.y, Ist[i].transform.position.z);
							SectionXodd2 += Objdistance;
						}
					}
				}
			}

		} else {
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	
	//目标对象随机排列
	private void RandomTarget(List<GameObject> Ist, float X_Interval, float Y_Interval) {
		// Uses rejection sampling: each candidate in x [-6, 6], y [-1, 2.85] is redrawn until no
		// earlier point lies within the interval on both axes.
		float[] PositionX = new float[Ist.Count];//x轴坐标
		float[] PositionY = new float[Ist.Count];//y轴坐标
		bool isSimilar = false;
		for (int i = 0; i < Ist.Count; i++) {
			isSimilar = true;
			while (isSimilar) {
				m_IsAccord = true;											//是否符合
				bool m_XIsAccord = true;									//x坐标是否符合要求
				bool m_YIsAccord = true;									//y坐标是否符合要求
				m_positionXTemp = Random.Range(-6f, 6f);
				m_positionYTemp = Random.Range(-1f, 2.85f);

				if (i == 0) {
					PositionX[i] = m_positionXTemp;
					PositionY[i] = m_positionYTemp;
					isSimilar = false;
				} else if (i > 0) {
					for (int m = 0; m < i; m++) {
						// The axis is flagged only when the candidate falls inside ±interval of
						// point m; it is still acceptable if the other axis is clear.
						if (!((PositionX[m] + X_Interval) < m_positionXTemp) && !((PositionX[m] - X_Interval) > m_positionXTemp)) {
							m_XIsAccord = false;
						}
						if (!((PositionY[m] + Y_Interval) < m_positionYTemp) && !((PositionY[m] - Y_Interval) > m_positionYTemp)) {
							m_YIsAccord = false;
						}

						// A candidate is rejected when both axes clash with the same earlier
						// point. The flags are reset before testing the next point.
						if (m_XIsAccord == false && m_YIsAccord == false) {
							m_IsAccord = false;
							break;
						}
						m_XIsAccord = true;
						m_YIsAccord = true;
					}
				}

				if (m_IsAccord) {															//随机的坐标是否符合间隔
					PositionX[i] = m_positionXTemp;
					PositionY[i] = m_positionYTemp;
					isSimilar = false;
				}

			}
		}

		for (int i = 0; i < Ist.Count; i++) {											//将坐标传入随机物体
			Ist[i].transform.position = new Vector3(PositionX[i], PositionY[i], 0);
		}
	}
    
    //线条
    private void SetLine() {
        //设置的时候点的个数要比被将要将的目标数多1 
        m_linePosCound = m_objectNumbers[m_currentTest] + 1;
        //注销旧线
        VectorLine.Destroy(ref m_line);
        //创建线条
        m_line = new VectorLine("line", new List<Vector2>(), p_defaultMaterial, 0.05f, LineType.Continuous, Joins.Fill);
        // SetLine rebuilds the continuous rubber-band line with an empty point list, sized for
        // this test through m_linePosCound.
        m_line.color = m_LineColor;
        m_line.drawTransform = transform;
    }
    
    //两点连线
    private void SetLineTwoDot(List<GameObject> objList) {
        //清除掉上条线
        ClearLine();
        
        // Draws one segment between the last two entries, so the list needs at least two items;
        // the segment is kept in m_listLines for ClearLine.
        m_linePos[0] = new Vector2(objList[objList.Count - 2].transform.position.x, objList[objList.Count - 2].transform.position.y);
        m_linePos[1] = new Vector2(objList[objList.Count - 1].transform.position.x, objList[objList.Count - 1].transform.position.y);
        
        m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
        m_line.drawTransform = transform;
        m_line.color = m_LineColor;
        m_line.Draw();
        m_listLines.Add(m_line);

        //解决点画在座子后面问题
        if (GameObject.Find("VectorCanvas")) {
            GameObject gameO = GameObject.Find("VectorCanvas");
            gameO.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            gameO.GetComponent<Canvas>().sortingLayerName = "Default";
            gameO.GetComponent<Canvas>().sortingOrder = 20;
        }
    }
    
    //全连接
    private void SetLineAllDot(List<GameObject> objList) {
        //清除之前的线列表
        ClearLine();
        
        // Draws a separate two-point segment for each consecutive pair; a list with fewer than two
        // entries draws nothing.
        for (int i = 1; i < objList.Count; i++) {
            m_linePos[0] = new Vector2(objList[i - 1].transform.position.x, objList[i - 1].transform.position.y);
            m_linePos[1] = new Vector2(objList[i].transform.position.x, objList[i].transform.position.y);
        
            m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = transform;
        
            m_line.color = m_LineColor;
            m_line.Draw();
        
            m_listLines.Add(m_line);
        }
        //解决点画在座子后面问题
        if (GameObject.Find("VectorCanvas")) {
            GameObject gameO = GameObject.Find("VectorCanvas");
            gameO.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            gameO.GetComponent<Canvas>().sortingLayerName = "Default";
            gameO.GetComponent<Canvas>().sortingOrder = 20;
        }
    }
    
    //清除线
    private void ClearLine() {
        // Destroys every stored segment. The list is then emptied so the next draw starts fresh.
        VectorLine.Destroy(m_listLines);
        m_listLines.Clear();
    }

	/// <summary>
	/// Ignored while the end sequence is running. Otherwise the test is rebuilt with the same
	/// pre-rolled data, because m_currentTest is unchanged.
	/// </summary>
	private void RedoCurrentTest() {
		if (!m_duringAnimation) {
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}

	void iOSMouseActions(GameObject sender, string eventString) {
		switch (eventString) {
			case "enter":
				break;
			case "exit":
				// Clears the touch marker only when the object being left is the one the touch
				// started on, and hides its highlight rim.
				if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_currentClickSendr.transform.Find("Target").gameObject.activeSelf) {
					if (sender == m_IsTouchClick) {
						m_IsTouchClick = null;
					}
					m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
				}
				break;
			case "down":
				// Each new touch resets the repeat flag. It marks the target so the later "up"
				// counts only if the touch began on a visible target.
				if (sender != p_iOSConfirmButton) {
					m_IsTwoClick = false;
					if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_currentClickSendr.transform.Find("Target").gameObject.activeSelf) {
						m_IsTouchClick = sender;
						m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(true);
					}
				}
				break;
		    case "up":
				// A release counts only on a target different from the last counted one, and only
				// when a touch marker is set. Repeated events on the same object therefore do not
				// add clicks.
				if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_buttonName != m_currentClickSendr.name && m_IsTouchClick) {
					JudgeRepeatClick();
					if (m_IsTwoClick == false) {
						RightClickEvent();
					} else {
						ErrorClickEvent();
					}
					m_buttonName = m_currentClickSendr.name;
					// m_selectedNum includes repeat clicks, so the round ends after exactly as
					// many clicks as there are objects, whether or not some were repeats.
					if (m_selectedNum == m_objectNumbers[m_currentTest]) {
						EndClickEvent();
						if (m_currentLevel == 1) {
							ShowBackdrop();
						}
						CorrectLine();
						m_duringAnimation = true;
					}
					m_IsTouchClick = null;
				}
				break;
		}
	}

	/// <summary>
	/// m_duringAnimation returns before the base handler, so even the redo button is inert until
	/// NewTest resets the flag.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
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

		// Status bar children stop here, after redo has been handled, so they never become the
		// current click target.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		// The confirm button never replaces the current target or its position, which the line
		// code reads as the next point.
		if (sender != p_iOSConfirmButton) {
			m_currentClickSendr = sender;
			m_m_currentClickSendrPos = sender.transform.position;
		}
		
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		} else {
			switch (eventString) {
				case "enter":
					m_IsTwoClick = false;
					if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_currentClickSendr.transform.Find("Target").gameObject.activeSelf) {
						m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(true);
					}
					break;
				case "exit":
					if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_currentClickSendr.transform.Find("Target").gameObject.activeSelf) {
						m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
					}
					break;
				case "down":
					// On desktop, a click counts on the press. The same-name guard stops a second
					// press on the last counted object from counting again.
					if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_buttonName != m_currentClickSendr.name) {
						JudgeRepeatClick();
						if (m_IsTwoClick == false) {
							RightClickEvent();
						} else {
							ErrorClickEvent();
						}
						m_buttonName = m_currentClickSendr.name;
						if (m_selectedNum == m_objectNumbers[m_currentTest]) {
							EndClickEvent();
							if (m_currentLevel == 1) {
								ShowBackdrop();
							}
							CorrectLine();
							m_duringAnimation = true;
						}
					}
					break;
			}
		}
	}

	/// <summary>
	/// Matches by name against the first-click list. If several entries match, the index of the
	/// last one is kept.
	/// </summary>
	private void JudgeRepeatClick() {
		for (int i = 0; i < m_targetArrangeIst.Count; i++) {
			if (m_currentClickSendr.name == m_targetArrangeIst[i].name) {						//没用设置也会发生
				m_IsTwoClick = true;															//两次点击
				m_IsTwoClickNum = i;
			}
		}
	}

	/// <summary>
	/// Level 0 reveals the object's Target and Dot children. Level 1 writes the running click
	/// number on the panel and animates its alpha over one second.
	/// </summary>
	private void RightClickEvent() {
		if (m_currentLevel == 0) {
			m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
			m_currentClickSendr.transform.Find("Target").gameObject.SetActive(true);
			m_currentClickSendr.transform.Find("Dot").gameObject.SetActive(true);
			m_selectedNum = m_selectedNum + 1;
		} else if (m_currentLevel == 1) {
            m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
            m_selectedNum = m_selectedNum + 1;
            m_currentClickSendr.transform.Find("Panel").transform.Find("Text").GetComponent<TextMesh>().text = m_selectedNum.ToString();
            if (m_currentClickSendr.transform.Find("Panel").gameObject.activeSelf) {
                iTween.ColorFrom(m_currentClickSendr.transform.Find("Panel").gameObject, iTween.Hash("a", 1, "time", 1));
            } else {
                m_currentClickSendr.transform.Find("Panel").gameObject.SetActive(true);
                iTween.ColorTo(m_currentClickSendr.transform.Find("Panel").gameObject, iTween.Hash("a", 0, "time", 1));
            }
        }
		// Only first clicks enter m_targetArrangeIst. Both lists drive the line, and m_IsAdd makes
		// Update append the click position.
		m_targetArrangeIst.Add(m_currentClickSendr);
		m_targetArrangeLineIst.Add(m_currentClickSendr);
		m_IsAdd = true;
	}

	/// <summary>
	/// Still advances m_selectedNum, so repeat clicks use up the click budget. The repeated
	/// object's index goes to m_ErrorIst and the click joins the line path.
	/// </summary>
	private void ErrorClickEvent() {
		if (m_currentLevel == 0) {
			m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
			m_currentClickSendr.transform.Find("Error").gameObject.SetActive(true);
			m_selectedNum = m_selectedNum + 1;
		} else if (m_currentLevel == 1) {
            m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
            m_selectedNum = m_selectedNum + 1;
            m_currentClickSendr.transform.Find("Panel").transform.Find("Text").GetComponent<TextMesh>().text = m_selectedNum.ToString();
            if (m_currentClickSendr.transform.Find("Panel").gameObject.activeSelf) {
                iTween.ColorFrom(m_currentClickSendr.transform.Find("Panel").gameObject, iTween.Hash("a", 1, "time", 1));
            } else {
                m_currentClickSendr.transform.Find("Panel").gameObject.SetActive(true);
                iTween.ColorTo(m_currentClickSendr.transform.Find("Panel").gameObject, iTween.Hash("a", 0, "time", 1));
            }
        }
		// Example: clicking target3, target5, then target3 gives m_targetArrangeIst [target3,
		// target5] and m_ErrorIst [0].
		m_ErrorIst.Add(m_IsTwoClickNum);
		m_targetArrangeLineIst.Add(m_currentClickSendr);
		m_IsAdd = true;
	}

	/// <summary>
	/// Stops further line appends and schedules ClickComplete after one second; Update draws the
	/// joined path in the meantime.
	/// </summary>
	private void EndClickEvent() {
		m_IsAdd = false;
		Invoke("ClickComplete", 1f);
	}

	private void ShowBackdrop() {
		// Level 1 reveals every counted object. Each index listed in m_ErrorIst swaps its Target
		// for the Error image.
		for (int i = 0; i < m_targetArrangeIst.Count; i++) {
			m_targetArrangeIst[i].transform.Find("Target").gameObject.SetActive(true);
			m_targetArrangeIst[i].transform.Find("Dot").gameObject.SetActive(true);
			for (int j = 0; j < m_ErrorIst.Count; j++) {
				if (i == m_ErrorIst[j]) {
					m_targetArrangeIst[i].transform.Find("Target").gameObject.SetActive(false);
					m_targetArrangeIst[i].transform.Find("Error").gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Switches Update from the rubber-band line to the full joined path and destroys the
	/// rubber-band line.
	/// </summary>
	private void CorrectLine() {
		m_IsEndLien = true;
		m_IsLine = false;
		m_line.points2.Clear();
		VectorLine.Destroy(ref m_line);
	}

	/// <summary>
	/// Clears m_IsEndLien first so Update stops rebuilding segments before ClearLine removes them.
	/// </summary>
	private void ClickComplete() {
		m_IsEndLien = false;
		ClearLine();
		for (int i = 0; i < m_targetArrangeIst.Count; i++) {									//隐藏蓝色和显示数字
			m_targetArrangeIst[i].transform.Find("Bubble").gameObject.SetActive(false);
			m_targetArrangeIst[i].transform.Find("Dot").gameObject.SetActive(false);
		}
		
		// Only first-clicked objects fly into the box. Unclicked targets stay active, and
		// InvokeFinish later finds them.
		StartCoroutine(MoveTargetList(m_targetArrangeIst, m_Box.transform.Find("Dot").gameObject, true));										//正确物体都进入box
	}

	//数组中物体的移动----IsRandom 是否是随机性移动
	IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to, bool IsRandom) {
		// Waits one second, then starts every move at once. Object i takes 0.5 + 0.1·i seconds, so
		// the last index finishes last.
		yield return new WaitForSeconds(1f);
		for (int i = 0; i < Ist.Count; i++) {
			if (IsRandom) {
				// On completion, iTween calls HideTarget on this component with the object's
				// index.
				iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y, "time", 0.5f + 0.1f * i, "easetype", iTween.EaseType.linear, "oncomplete", "HideTarget", "oncompleteparams", i, "oncompletetarget", gameObject));
			} else {
				iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y, "time", 1));
			}
		}
	}

	//Obj为传入移动数组列表的坐标
	void HideTarget(int Obj) {
		// Because the last index has the longest move, its arrival means every counted object is
		// hidden; the box closes 0.5 s later.
		m_targetArrangeIst[Obj].SetActive(false);
		if (Obj == m_targetArrangeIst.Count - 1) {
			Invoke("CloseBox", 0.5f);
		}
	}
	
	/// <summary>
	/// Plays the one-cycle box animation, then starts the conveyor one second later.
	/// </summary>
	void CloseBox() {
		m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().enableAnimation = true;
		Invoke("MoveMachine", 1f);
	}
	
	void MoveMachine() {
		m_Box.transform.Find("Panel").gameObject.SetActive(true);
		// Shows clicks minus repeats, which equals the number of distinct objects counted.
		m_Box.transform.Find("Panel/Text").GetComponent<TextMesh>().text = (m_selectedNum - m_ErrorIst.Count).ToString();

		// The conveyor, the hidden counted objects and the box all move 11 units right at the same
		// speed and delay. Only the box's completion calls InvokeFinish.
		iTween.MoveBy(m_Machine_Conveyor, iTween.Hash("x", 11, "speed", 4, "delay", 0.5f, "easetype", iTween.EaseType.linear));
		for (int i = 0; i < m_targetArrangeIst.Count; i++) {					//未正确的存在数组中
			iTween.MoveBy(m_targetArrangeIst[i], iTween.Hash("x", 11, "speed", 4, "delay", 0.5f, "easetype", iTween.EaseType.linear));
		}
		iTween.MoveBy(m_Box, iTween.Hash("x", 11, "speed", 4, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
	}
	
	void InvokeFinish() {
		// Clicks equal the object count at this point, so a first-click list of the full length
		// means no repeats; any repeat marks the test incorrect.
		if (m_objectNumbers[m_currentTest] == m_targetArrangeIst.Count) {
			m_currentTestIsCorrect = true;
		} else {
			m_currentTestIsCorrect = false;
		}

		// Each repeat leaves one target unclicked. Example: 5 objects with 1 repeat gives 4
		// counted and 1 surplus object, which drops to the conveyor surface before Finish runs 2 s
		// later.
		if (m_ErrorIst.Count > 0) {
			SurplusTarget();
			for (int i = 0; i < m_SurplusTarget.Count; i++) {
				m_SurplusTarget[i].transform.Find("Bubble").gameObject.SetActive(false);
				iTween.MoveTo(m_SurplusTarget[i], iTween.Hash("y", m_Machine_Conveyor.transform.position.y + m_SurplusTarget[i].transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
			Invoke("Finish", 2f);
		} else {
				Invoke("Finish", 0.5f);
			}
	}

	/// <summary>
	/// Objects counted in this test were deactivated by HideTarget, so only the never-clicked
	/// targets remain active.
	/// </summary>
	private void SurplusTarget() {
		for (int i = 0; i < m_targetIst.Count; i++) {
			if (m_targetIst[i].activeSelf) {
				m_SurplusTarget.Add(m_targetIst[i]);
			}
		}
	}

	//所有物体中X值最小的
	GameObject ErrorIstSort(List<GameObject> Ist) {
		// Sorts the passed list in place by ascending world x and returns the leftmost object. The
		// list must be non-empty, which holds because this is called only when repeats exist.
		for (int i = 0; i < Ist.Count; i++) {
			for (int j = i; j < Ist.Count; j++) {
				if(Ist[i].transform.position.x > Ist[j].transform.position.x) {
					GameObject temp = Ist[i];
					Ist[i] = Ist[j];
					Ist[j] = temp;
				}
			}
		}
		return Ist[0];
	}

	/// <summary>
	/// A correct test advances m_currentTest and updates the progress ratio, which also selects the
	/// level 1 layout for the next build. A wrong test keeps the index, so the same test repeats.
	/// </summary>
	private void Finish() {
		m_IsEndLien = false;
		ClearLine();
		p_player.SetActive(true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Example: after the fourth correct test, 4 / 8 = 0.5, so level 1 switches from rows
			// to random placement.
			percentage = (float) m_currentTest / (float) m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		} else {
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Places the marker above the leftmost unclicked object, or at the origin when there were no
	/// repeats.
	/// </summary>
	private void FailedEffect() {
		if (m_ErrorIst.Count > 0) {
			p_beaconMiddle.transform.position = new Vector3(ErrorIstSort(m_SurplusTarget).transform.position.x, transform.position.y, transform.position.z);
		} else {
				p_beaconMiddle.transform.position = new Vector3(0, 0, 0);
		}
	}
	
	/// <summary>
	/// Destroying TargetGroup also removes every target and its label. The wall, background and
	/// anchor object persist across tests.
	/// </summary>
	void ClearALLTarget() {
		if (m_Box != null) {
			Destroy(m_Box);
		}
		if (m_Machine != null) {
			Destroy(m_Machine);
		}
		if (m_targetGroup != null) {
			Destroy(m_targetGroup);
		}
		m_LinePictureIst.Clear();
		m_fixProduceTwoRowUpIst.Clear();
		m_fixProduceTwoRowDownIst.Clear();
		m_targetIst.Clear();
		m_targetArrangeIst.Clear();
		m_targetArrangeLineIst.Clear();
		m_ErrorIst.Clear();
		m_SurplusTarget.Clear();
	}

	/// <summary>
	/// Resets every per-click flag and counter before rebuilding; m_buttonName is reset inside
	/// BuildSectionUI, and m_duringAnimation is cleared here to reopen input.
	/// </summary>
	protected override void NewTest() {
		ClearALLTarget();
		m_duringAnimation = false;
		m_addLine = false;
		m_IsAllLine = true;
		m_IsLine = true;
		m_IsAdd = false;
		m_IsiosAddline = false;
		m_IsiosSetLine = false;
		m_selectedNum = 0;
		m_IsTwoClickNum = 0;
		m_IsTouchClick = null;
		BuildSectionUI();
	}

}
