/*
 * Runs an addition exercise in Unity: for each of seven tests it spawns two groups of cubes, a row
 * of numbered boxes on a conveyor and a number panel, and the player picks how many boxes the
 * combined cubes need. Start loads prefabs, sets up the background and draws every addend and
 * augend pair, then BuildSectionUI lays out the current test; NewTest destroys the spawned
 * objects, clears the lists and calls BuildSectionUI again. Mouse events, handled either through a
 * tablet path with a confirm button or through hover and click, highlight boxes 1 to n. On commit
 * they drive a chain of Invoke calls and iTween moves: ClickAndStartAI, JudgeResult, MoveMachine,
 * InvokeFinish, Finish. Shared lists and flags such as m_IsError and m_duringAnimation carry state
 * along that chain and are reset only in NewTest.
 */
using System.Collections.Generic;
using UnityEngine;

public class UWTenSelectBoxAdditionManager : SectionManager {
	
	/// <summary>
	/// Last pointer target other than the confirm button; on tablets it keeps the tapped box so
	/// that pressing confirm commits that box.
	/// </summary>
	private GameObject m_buttonName;
	/// <summary>
	/// Chosen box count, parsed from the box's name; 0 means the cancel button, which sits at index
	/// 0 of m_SelectTargetIst.
	/// </summary>
	private int m_buttonNumber;
	/// <summary>
	/// Horizontal spacing of the box row (fixed at 1.2) and the height of a box's Idle sprite,
	/// which is reused as a vertical step and as an offset for dots and the panel.
	/// </summary>
	private float m_targetBorderX, m_targetBorderY;
	
	/// <summary>
	/// Index i holds the object named i: the cancel button at 0, then boxes 1 to 5 on level 0 or 1
	/// to 10 on levels 1 and 2.
	/// </summary>
	private List<GameObject> m_SelectTargetIst = new List<GameObject>();
	private List<GameObject> m_AddendTargetIst = new List<GameObject>();
	private List<GameObject> m_AugendTargetIst = new List<GameObject>();
	/// <summary>
	/// Addend cubes followed by augend cubes; its Count is the correct answer for the test.
	/// </summary>
	private List<GameObject> m_SumTargetIst = new List<GameObject>();
	/// <summary>
	/// The first m_buttonNumber cubes (or all cubes, if there are fewer) that move onto the chosen
	/// boxes; the remaining cubes go to m_ErrorSelectRightIst.
	/// </summary>
	private List<GameObject> m_SelectRightIst = new List<GameObject>();
	private List<GameObject> m_ErrorSelectRightIst = new List<GameObject>();
	/// <summary>
	/// One shelf per cube; shelves start as children of their cubes and are moved to the shelf
	/// group on commit, so the cubes can leave without them.
	/// </summary>
	private List<GameObject> m_ShelfIst = new List<GameObject>();
	
	/// <summary>
	/// Both arrays have m_maxTest entries and are indexed by m_currentTest.
	/// </summary>
	private int[] m_AddendNumbers;
	private int[] m_AugendNumbers;
	
	private int m_TempAddendNumber, m_TempAugendNumber, m_tempNum;
	private int m_currentLevel;
	private int m_currentTest;
	/// <summary>
	/// Number of tests; Finish reports m_currentTest divided by this as progress.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// True only when the chosen count equals the cube total; Finish branches on it.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when an answer is committed and cleared only in NewTest; while it is true, MouseActions
	/// drops all input, redo included.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// While true and input is not blocked, Update moves the panel over box m_buttonNumber every
	/// frame, so the panel follows the boxes while MoveMachine slides them.
	/// </summary>
	private bool m_IsRefurbish;
	/// <summary>
	/// Set when cubes are left over or zero boxes were chosen; it makes InvokeFinish move the
	/// leftover cubes and FailedEffect place the beacon at the error dot.
	/// </summary>
	private bool m_IsError;
	
	private GameObject m_GreenGroundPrefab;
	private GameObject m_SelectBoxAdditionCubeTargetPrefab;
	private GameObject m_SelectBoxAdditionNumberPanelPrefab;
	private GameObject m_SelectBoxAdditionFunctionGotPrefab;
	private GameObject m_SelectBoxAdditionSelectTargetPrefab;
	private GameObject m_SelectBoxAdditionCancelButtonPrefab;
	private GameObject m_SelectBoxAdditionMachinePrefab;
	private GameObject m_SelectBoxAdditionIlluminationPrefab;
	private GameObject m_SelectBoxAdditionShelfPrefab;
	
	private GameObject m_SelectBoxAdditionShelf;
	private GameObject m_SelectBoxAdditionIllumination;
	private GameObject m_SelectBoxAdditionMachine;
	private GameObject m_SelectBoxAdditionMachine_Wheel;
	private GameObject m_SelectBoxAdditionMachine_Conveyor;
	private GameObject m_GreenGround;
	
	private GameObject m_SelectBoxAdditionCubeTarget;
	private GameObject m_SelectBoxAdditionNumberPanel;
	private GameObject m_SelectBoxAdditionSelectTarget;
	private GameObject m_SelectBoxAdditionFunctionGot;
	private GameObject m_SelectBoxAdditionNumberPanelText;
	private GameObject m_SelectBoxAdditionCancelButton;
	
	private GameObject m_SelectBoxAdditionCubeTargetGroup;
	private GameObject m_SelectBoxAdditionSelectTargetGroup;
	private GameObject m_SelectBoxAdditionShelfGroup;
	/// <summary>
	/// Anchors found under the FunctionGot instance; InitPritAndAllDot and HideUnnecessaryTarget
	/// recompute their positions for each test.
	/// </summary>
	private GameObject m_SelectTargetGoalDot, m_AddendGoalDot, m_AugendGoalDot, m_ErrorGoalDot, m_RightGoalDot;

	private GameObject m_BackGroundPrefab,m_BackGround,m_BackGroundTop;
	
	/// <summary>
	/// Layout modes for ArrangeTarget: the one-row values are handled by the four-argument
	/// overload, the multi-row values by the six-argument one.
	/// </summary>
	private enum ArrangeType{
		OneRowRandomNumHorizontal=0,
		OneRowRandomNumVertical=1,
		MoreRowFixedNumHorizontal=2,
		MoreRowFixedNumVertical=3
	}
	
	
	
	
	/// <summary>
	/// Order matters: prefabs must be loaded before fonts are set on the panel prefab and before
	/// the background reads sprite sizes, and the addend and augend arrays must exist before
	/// BuildSectionUI reads them for test 0.
	/// </summary>
	private void Start(){
		BuildCommonUI();
		m_currentTest = 0;
		LoadAssetBundle();
		InitAllfont();
		InitBackGround();
		InitGameVariables();
		BuildSectionUI();
	}
	
	private void Update(){
		// p_blocked from the base class stops panel tracking as well as input.
		if(!p_blocked&&m_IsRefurbish){
			RefurbishNumPanel(m_buttonNumber);
		}
	}
	
	/// <summary>
	/// Moves the panel only along x, so the height set in InitPanel stays, and shows Int as its
	/// text; Int must be a valid index into m_SelectTargetIst.
	/// </summary>
	private void RefurbishNumPanel(int Int){
		m_SelectBoxAdditionNumberPanel.transform.position=new Vector3(m_SelectTargetIst[Int].transform.position.x,
		                                                              m_SelectBoxAdditionNumberPanel.transform.position.y,0);
		m_SelectBoxAdditionNumberPanelText.GetComponent<TextMesh>().text=Int.ToString();
	}
	
	/// <summary>
	/// A prefab name missing from the bundle leaves its field null.
	/// </summary>
	protected override void LoadAssetBundle(){
		m_GreenGroundPrefab=p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionCubeTargetGround");
		m_SelectBoxAdditionCubeTargetPrefab=p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionCubeTarget");
		m_SelectBoxAdditionNumberPanelPrefab=p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionNumberPanel");
		m_SelectBoxAdditionSelectTargetPrefab=p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionSelectTarget");
		m_SelectBoxAdditionFunctionGotPrefab=p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionFunctionGot");
		m_SelectBoxAdditionCancelButtonPrefab=p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionCancelButton");
		m_SelectBoxAdditionIlluminationPrefab=p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionIllumination");
		m_SelectBoxAdditionMachinePrefab=p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionMachine");
		m_SelectBoxAdditionShelfPrefab=p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionShelf");
		m_BackGroundPrefab=p_assetBundle.LoadAsset<GameObject>("BG_0009");
	}
	
	private void InitAllfont(){
		// Changes the prefab itself, so it must run before InitPanel instantiates the panel if
		// every instance is to get the font.
		m_SelectBoxAdditionNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font=ResourceManager.Instance.defaultChineseFont;
		m_SelectBoxAdditionNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material=ResourceManager.Instance.defaultChineseFont.material;
	}

	private void ChangeBackGround(GameObject BG){
		// Reuses the scene's existing Background object and only swaps its sprite; a Top child on
		// the prefab adds an overlay at sorting order 90, above cubes and player.
		m_BackGround=GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite=BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder=0;
		if(BG.transform.Find("Top")!=null){
			m_BackGroundTop=new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite=BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder=90;
			m_BackGroundTop.transform.parent=m_BackGround.transform;
			// Puts the overlay's top edge at local y 6; for an extent of 1.5 it sits at 4.5.
			m_BackGroundTop.transform.localPosition=new Vector3(0,6-m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y);
		}else{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}
	
	private void InitBackGround(){
		ChangeBackGround(m_BackGroundPrefab);
		float statusBarTopPosY=6;
		// Puts the status bar's top edge at y 6; the illumination below is aligned the same way.
		p_statusBar.transform.position=new Vector3(0,statusBarTopPosY-p_statusBar.GetComponent<Renderer>().bounds.extents.y);
		m_SelectBoxAdditionIllumination=Instantiate(m_SelectBoxAdditionIlluminationPrefab);
		m_SelectBoxAdditionIllumination.name="Illumination";
		m_SelectBoxAdditionIllumination.transform.localScale=new Vector3(1,1,1);
		m_SelectBoxAdditionIllumination.transform.position=new Vector3(0,
		                                                        statusBarTopPosY-m_SelectBoxAdditionIllumination.GetComponent<SpriteRenderer>().bounds.extents.y);
		m_SelectBoxAdditionFunctionGot=Instantiate(m_SelectBoxAdditionFunctionGotPrefab);
		m_SelectBoxAdditionFunctionGot.name="FunctionGot";
		m_SelectBoxAdditionFunctionGot.transform.position=Vector3.zero;
		
		// Box spacing; it is also the gap between the selection dot and the right dot, so cube i
		// lands on box i+1.
		m_targetBorderX=1.2f;
		m_targetBorderY=m_SelectBoxAdditionSelectTargetPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.y;
	}
	
	protected override void InitGameVariables(){
		m_currentLevel=GameController.Instance.currentLevel;
		m_AddendNumbers=new int[m_maxTest];
		m_AugendNumbers=new int[m_maxTest];
		
		bool isTrue=false;
		bool isTure=false;
		// For each test, draws an addend that differs from the previous test's, then redraws the
		// augend until the sum fits the level's cap. Unity's integer Random.Range excludes its
		// max, so level 0 gives addend and augend 1 to 4 with a sum of at most 5 (an addend of 4
		// forces an augend of 1), and other levels give an addend of 1 to 9 and an augend of 1 to
		// 6 with a sum of at most 10.
		for(int i=0; i<m_maxTest; i++){
			isTrue=true;
			while(isTrue){
				if(m_currentLevel==0){
					m_TempAddendNumber=Random.Range(1, 5);
				}else{
					m_TempAddendNumber=Random.Range(1, 10);
				}
				if(i==0){
					m_AddendNumbers[i]=m_TempAddendNumber;
					isTrue=false;
				}else{
					// Only neighbours are compared, so a value may recur two tests later.
					if(m_AddendNumbers[i-1]!=m_TempAddendNumber){
						m_AddendNumbers[i]=m_TempAddendNumber;
						isTrue=false;
					}
				}
			}
			
			isTure=true;
			while(isTure){
				if(m_currentLevel==0){
					m_TempAugendNumber=Random.Range(1, 5);
					if(m_AddendNumbers[i]+m_TempAugendNumber<=5){
						m_AugendNumbers[i]=m_TempAugendNumber;
						isTure=false;
					}
				}else{
					m_TempAugendNumber=Random.Range(1, 7);
					if(m_AddendNumbers[i]+m_TempAugendNumber<=10){
						m_AugendNumbers[i]=m_TempAugendNumber;
						isTure=false;
					}
				}
			}
		}
	}

	private void InitPritAndAllDot(){
		// The dots are looked up only on test 0; later tests reuse them because ClearALLTarget
		// does not destroy FunctionGot.
		if(m_currentTest==0){
			m_ErrorGoalDot=m_SelectBoxAdditionFunctionGot.transform.Find("ErrorGoalDot").gameObject;
			m_SelectTargetGoalDot=m_SelectBoxAdditionFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
			m_AddendGoalDot=m_SelectBoxAdditionFunctionGot.transform.Find("AddendGoalDot").gameObject;
			m_AugendGoalDot=m_SelectBoxAdditionFunctionGot.transform.Find("AugendGoalDot").gameObject;
			m_RightGoalDot=m_SelectBoxAdditionFunctionGot.transform.Find("RightGoalDot").gameObject;
		}
		// Row start, half a box above the conveyor: on level 0 it starts at -3.6 and the five
		// boxes after the cancel button end at 2.4; on levels 1 and 2 it starts at -6.6 and the
		// row ends at 5.4.
		if(m_currentLevel==0){
			m_SelectTargetGoalDot.transform.position=new Vector3(-m_targetBorderX*3,
			                                                     m_SelectBoxAdditionMachine_Conveyor.transform.position.y+m_targetBorderY/2,0);
		}else if(m_currentLevel==1||m_currentLevel==2){
			m_SelectTargetGoalDot.transform.position=new Vector3(-m_targetBorderX*5.5f,
			                                                     m_SelectBoxAdditionMachine_Conveyor.transform.position.y+m_targetBorderY/2,0);
		}
		// Addends of 7 or more need 4 or 5 two-cube columns 1.5 apart (9 spans -7 to -1), so they
		// start further left to stay clear of the augend cubes starting at x 2.
		if(m_AddendNumbers[m_currentTest]<7){
			m_AddendGoalDot.transform.position=new Vector3(-5,3,0);
		}else{
			m_AddendGoalDot.transform.position=new Vector3(-7,3,0);
		}
		m_AugendGoalDot.transform.position=new Vector3(2,3,0);
		// One box spacing right of the row start, which is where box 1 sits after arrangement.
		m_RightGoalDot.transform.position=new Vector3(m_SelectTargetGoalDot.transform.position.x+m_targetBorderX,
		                                              m_SelectTargetGoalDot.transform.position.y,m_SelectTargetGoalDot.transform.position.z);
		
	}
	
	/// <summary>
	/// The machine, groups, cubes, boxes and panel made here are what ClearALLTarget destroys; the
	/// player is only reset.
	/// </summary>
	protected override void BuildSectionUI(){
		// InitMachine must come first because the player, the selection dot and the boxes take
		// their y from the conveyor.
		InitMachine();
		p_player.GetComponent<Rigidbody2D>().freezeRotation=true;
		p_player.GetComponent<BoxCollider2D>().size=new Vector2(1, 2);
		p_player.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		// Stays hidden until Finish activates it.
		p_player.SetActive(false);
		p_player.GetComponent<SpriteRenderer>().sortingOrder=20;
		p_player.transform.position=new Vector3(-7.5f, m_SelectBoxAdditionMachine_Conveyor.transform.position.y+p_player.GetComponent<Renderer>().bounds.extents.y-0.1f, 0);
		
		InitPritAndAllDot();
		// The groups must exist before InitTarget and InitSelectTarget parent objects to them.
		InitGroup();
		
		InitTarget(m_SelectBoxAdditionCubeTargetPrefab, m_AddendNumbers[m_currentTest], m_AddendGoalDot, m_AddendTargetIst);
		// A single cube goes to y 1.5, between the two rows (y 3 and y 0) that larger counts use.
		if(m_AddendTargetIst.Count==1){
			m_AddendTargetIst[0].transform.position= new Vector3(m_AddendTargetIst[0].transform.position.x,1.5f,0);
		}else{
			// Columns of two: for example, 5 cubes starting at the dot (x, 3) end at (x,3), (x,0),
			// (x+1.5,3), (x+1.5,0) and (x+3,3).
			ArrangeTarget(m_AddendTargetIst,1.5f,-3, ArrangeType.MoreRowFixedNumVertical, m_AddendNumbers[m_currentTest], 2);
		}
		
		InitTarget(m_SelectBoxAdditionCubeTargetPrefab, m_AugendNumbers[m_currentTest], m_AugendGoalDot, m_AugendTargetIst);
		if(m_AugendTargetIst.Count==1){
			m_AugendTargetIst[0].transform.position= new Vector3(m_AugendTargetIst[0].transform.position.x,1.5f,0);
		}else{
			ArrangeTarget(m_AugendTargetIst,1.5f,-3, ArrangeType.MoreRowFixedNumVertical, m_AugendNumbers[m_currentTest], 2);
		}
		
		InitSelectTarget();
		
		InitPanel();
		
		// The panel stays hidden until a box is hovered or clicked.
		m_SelectBoxAdditionNumberPanel.SetActive(false);
	}
	
	private void InitGroup(){
		m_SelectBoxAdditionCubeTargetGroup=new GameObject("CubeTargetGroup");
		m_SelectBoxAdditionCubeTargetGroup.transform.position=Vector3.zero;
		m_SelectBoxAdditionSelectTargetGroup=new GameObject("PritGroup");
		m_SelectBoxAdditionSelectTargetGroup.transform.position=Vector3.zero;
		m_SelectBoxAdditionShelfGroup=new GameObject("ShelfGroup");
		m_SelectBoxAdditionShelfGroup.transform.position=Vector3.zero;
	}
	
	private void InitMachine(){
		m_SelectBoxAdditionMachine=Instantiate(m_SelectBoxAdditionMachinePrefab);
		m_SelectBoxAdditionMachine.name="Machine";
		m_SelectBoxAdditionMachine_Wheel=m_SelectBoxAdditionMachine.transform.Find("Wheel").gameObject;
		m_SelectBoxAdditionMachine_Conveyor=m_SelectBoxAdditionMachine.transform.Find("Conveyor").gameObject;
		m_SelectBoxAdditionMachine.transform.position=new Vector3(0, -6+m_SelectBoxAdditionMachine_Wheel.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
	}
	
	/// <summary>
	/// Spawns ProduceNum cubes stacked at ProducePosition, each with a shelf half a unit below it,
	/// and appends them to Ist and then to m_SumTargetIst; ArrangeTarget spreads them out
	/// afterwards.
	/// </summary>
	private void InitTarget(GameObject ProduceTarget, int ProduceNum, GameObject ProducePosition, List<GameObject> Ist){
		for(int i=0; i<ProduceNum; i++){
			m_SelectBoxAdditionCubeTarget=Instantiate(ProduceTarget);
			m_SelectBoxAdditionCubeTarget.name="CubeTarget";
			m_SelectBoxAdditionCubeTarget.transform.parent=m_SelectBoxAdditionCubeTargetGroup.transform;
			m_SelectBoxAdditionCubeTarget.transform.position=ProducePosition.transform.position;
			Ist.Add(m_SelectBoxAdditionCubeTarget);
			m_SelectBoxAdditionShelf=Instantiate(m_SelectBoxAdditionShelfPrefab);
			m_SelectBoxAdditionShelf.transform.parent=m_SelectBoxAdditionCubeTarget.transform;
			m_SelectBoxAdditionShelf.transform.localPosition=new Vector3(0, -0.5f, 0);
			m_ShelfIst.Add(m_SelectBoxAdditionShelf);
		}
		// Called once per list, so m_SumTargetIst ends up with the addend cubes first and the
		// augend cubes after them.
		SumTargetList(m_SumTargetIst, Ist);
	}
	
	/// <summary>
	/// The cancel button named 0 is added first so that each object's list index equals its name;
	/// int.Parse on the name later gives the chosen count.
	/// </summary>
	private void InitSelectTarget(){
		m_SelectBoxAdditionCancelButton=Instantiate(m_SelectBoxAdditionCancelButtonPrefab);
		m_SelectBoxAdditionCancelButton.transform.parent=m_SelectBoxAdditionSelectTargetGroup.transform;
		m_SelectBoxAdditionCancelButton.transform.localPosition=m_SelectTargetGoalDot.transform.position;
		m_SelectBoxAdditionCancelButton.name="0";
		m_SelectBoxAdditionCancelButton.AddComponent<OnMouseAction>();
		m_SelectTargetIst.Add(m_SelectBoxAdditionCancelButton);
		if(m_currentLevel==0){
			m_tempNum=5;
		}else if(m_currentLevel==1||m_currentLevel==2){
			m_tempNum=10;
		}
		
		for(int i=0; i<m_tempNum; i++){
			m_SelectBoxAdditionSelectTarget=Instantiate(m_SelectBoxAdditionSelectTargetPrefab);
			m_SelectBoxAdditionSelectTarget.transform.parent=m_SelectBoxAdditionSelectTargetGroup.transform;
			// Every box starts at the dot; the group sits at the origin, so this local position
			// equals the world position.
			m_SelectBoxAdditionSelectTarget.transform.localPosition=m_SelectTargetGoalDot.transform.position;
			m_SelectBoxAdditionSelectTarget.name=(i+1).ToString();
			m_SelectBoxAdditionSelectTarget.AddComponent<OnMouseAction>();
			m_SelectTargetIst.Add(m_SelectBoxAdditionSelectTarget);
		}
		// Chains each object 1.2 to the right of the previous one.
		ArrangeTarget(m_SelectTargetIst, m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
	}
	
	/// <summary>
	/// Places the panel above the row start, half a box plus 0.2 over the dot, showing 0.
	/// </summary>
	private void InitPanel(){
		m_SelectBoxAdditionNumberPanel=Instantiate(m_SelectBoxAdditionNumberPanelPrefab);
		m_SelectBoxAdditionNumberPanel.name="NumberPanel";
		m_SelectBoxAdditionNumberPanel.transform.position=new Vector3(m_SelectTargetGoalDot.transform.position.x,
		                                                              m_SelectTargetGoalDot.transform.position.y+m_targetBorderY/2+0.2f,0);
		m_SelectBoxAdditionNumberPanelText=m_SelectBoxAdditionNumberPanel.transform.Find("Text").gameObject;
		m_SelectBoxAdditionNumberPanelText.GetComponent<TextMesh>().text="0";
	}
	
	private void SumTargetList(List<GameObject> MainIst, List<GameObject> TargetIst){
		for(int i=0; i<TargetIst.Count; i++){
			MainIst.Add(TargetIst[i]);
		}
	}
	
	/// <summary>
	/// Lays out Ist in groups of Num. Within a group, each item is offset from the previous one by
	/// ObjdistanceY along y (vertical mode) or by ObjdistanceX along x (horizontal mode), and each
	/// group's first item is offset from the previous group's first item along the other axis. The
	/// inner loop runs to the end of the list on every pass, so later passes overwrite earlier
	/// positions and the last pass decides. An empty list logs an error and is left unchanged.
	/// </summary>
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num){
		if(Ist.Count>0){
			switch(arrangeType){
				case ArrangeType.MoreRowFixedNumVertical:
					int newrow=0;
					// The group count is Count divided by Num, rounded up; for example, 5 items
					// with Num 2 give 3 groups.
					while(newrow<(Ist.Count%Num==0? Ist.Count/Num:(Ist.Count/Num+1))){
						if(newrow*Num!=0){
							Ist[newrow*Num].transform.position=Ist[newrow*Num-Num].transform.position
								+ObjdistanceX*new Vector3(1,0,0);
						}
						for(int j=(1+newrow*Num); j<(Ist.Count); j++){
							Ist[j].transform.position=Ist[j-1].transform.position+ObjdistanceY*new Vector3(0,1,0);
						}
						newrow++;
					}
					break;
					
				case ArrangeType.MoreRowFixedNumHorizontal:
					int oldrow=0;
					while(oldrow<(Ist.Count%Num==0? Ist.Count/Num:(Ist.Count/Num+1))){
						if(oldrow*Num!=0){
							Ist[oldrow*Num].transform.position=Ist[oldrow*Num-Num].transform.position
								+ObjdistanceY*new Vector3(0,1,0);
						}
						for(int j=(1+oldrow*Num); j<(Ist.Count); j++){
							Ist[j].transform.position=Ist[j-1].transform.position+ObjdistanceX*new Vector3(1,0,0);
						}
						oldrow++;
					}
					break;
			}
		}else{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	
	/// <summary>
	/// Chains every item from item 0 by a fixed step on x or y, and item 0 keeps its position; the
	/// multi-row types leave the list unchanged.
	/// </summary>
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType){
		if(Ist.Count>0){
			switch(arrangeType){
				case ArrangeType.OneRowRandomNumHorizontal:
					for(int i=1; i<Ist.Count; i++){
						Ist[i].transform.position=Ist[i-1].transform.position+ObjdistanceX*new Vector3(1,0,0);
					}
					break;
				case ArrangeType.OneRowRandomNumVertical:
					for(int i=1; i<Ist.Count; i++){
						Ist[i].transform.position=Ist[i-1].transform.position+ObjdistanceY*new Vector3(0,1,0);
					}
					break;
			}
		}else{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	
	/// <summary>
	/// Rebuilds the same test because m_currentTest is not advanced; ignored while an answer is
	/// animating.
	/// </summary>
	private void RedoCurrentTest(){
		if(!m_duringAnimation){
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}
	
	
	///////////////////////////////////////////////////////
	//                                                    //
	//       点击操作规则                                   //
	//                                                    //
	///////////////////////////////////////////////////////
	
	private void iOSMouseActions(GameObject sender, string eventString){
		// On tablets a tap (enter) only previews: it clears every highlight, highlights boxes 1 to
		// the tapped number and shows the confirm button. Pressing confirm (down) then commits
		// m_buttonNumber as on desktop and hides the button.
		switch(eventString){
		case "enter":
			// Only objects under the box group react here; objects outside it are skipped.
			if(m_buttonName.transform.parent.name=="PritGroup"){
				m_IsRefurbish=false;
				m_SelectBoxAdditionNumberPanel.SetActive(false);
				m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
				m_buttonName.transform.Find("Idle").gameObject.SetActive(true);
				for(int i=0; i<m_SelectTargetIst.Count; i++){
					m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
					m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
				}
				m_buttonNumber=int.Parse(m_buttonName.name);
				m_IsRefurbish=true;
				m_SelectBoxAdditionNumberPanel.SetActive(true);
				m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
				m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
				for(int i=1; i<=m_buttonNumber; i++){
					m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
					m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
				}
				ChangeiOSConfirmButton(true);//新的确定按钮
			}
			break;
		case "down":
			if(sender==p_iOSConfirmButton){
				m_IsRefurbish=true;
				m_SelectBoxAdditionNumberPanel.SetActive(true);
				// Fades the panel to transparent over 0.5 s, the same delay MoveTargetRightList
				// waits before moving cubes.
				iTween.ColorTo(m_SelectBoxAdditionNumberPanel, iTween.Hash("a",0,"time",0.5f));
				m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
				m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
				for(int i=1; i<=m_buttonNumber; i++){
					m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
					m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
				}
				HideUnnecessaryTarget();
				// Correct only when the chosen count equals the cube total; for example, 3+4 needs
				// 7 boxes.
				m_currentTestIsCorrect=(m_SumTargetIst.Count==m_buttonNumber);
				ClickAndStartAI();
				ChangeiOSConfirmButton(false);
			}
			break;
		}
	}
	
	
	/// <summary>
	/// Drops everything during animation, lets the base class see the rest, then stops if blocked;
	/// redo is checked before status-bar children are discarded.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		if(m_duringAnimation){
			return;
		}
		base.MouseActions(sender, eventString);
		if(p_blocked){
			return;
		}
		if(sender==p_redo && eventString=="down"){
			RedoCurrentTest();
		}
		if(sender.transform.parent==p_statusBar.transform){
			return;
		}
		// The confirm button is not stored, so on tablets m_buttonName still refers to the box
		// tapped before it.
		if(sender!=p_iOSConfirmButton){
			m_buttonName=sender;
		}
		if(ResourceManager.Instance.isTablet){
			iOSMouseActions(sender, eventString);
		}else{
			switch(eventString){
			case "enter":
				// Hover highlights boxes 1 to n without clearing earlier highlights; exit clears
				// all of them.
				if(m_buttonName.transform.parent.name=="PritGroup"){
					m_buttonNumber=int.Parse(m_buttonName.name);
					m_IsRefurbish=true;
					m_SelectBoxAdditionNumberPanel.SetActive(true);
					m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
					m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
					for(int i=1; i<=int.Parse(m_buttonName.name); i++){
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
					}
				}
				break;
			case "exit":
				if(m_buttonName.transform.parent.name=="PritGroup"){
					// Resets the panel to box 0 before hiding it.
					RefurbishNumPanel(0);
					m_IsRefurbish=false;
					m_SelectBoxAdditionNumberPanel.SetActive(false);
					m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
					m_buttonName.transform.Find("Idle").gameObject.SetActive(true);
					for(int i=0; i<m_SelectTargetIst.Count; i++){
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
					}
				}
				break;
			case "down":
				// A click commits directly, with no confirm step.
				if(m_buttonName.transform.parent.name=="PritGroup"){
					m_buttonNumber=int.Parse(m_buttonName.name);
					m_IsRefurbish=true;
					m_SelectBoxAdditionNumberPanel.SetActive(true);
					iTween.ColorTo(m_SelectBoxAdditionNumberPanel, iTween.Hash("a",0,"time",0.5f));
					m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
					m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
					for(int i=1; i<=m_buttonNumber; i++){
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
					}
					HideUnnecessaryTarget();
					m_currentTestIsCorrect=(m_SumTargetIst.Count==m_buttonNumber);
					ClickAndStartAI();
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Locks input, hides the cancel button and the boxes past the choice, and splits the cubes:
	/// with a choice n below the total t, the first n go to m_SelectRightIst and the other t-n to
	/// m_ErrorSelectRightIst; otherwise all t go right. The error dot goes one spacing past the
	/// last placed cube, half a box below the row; for example, n 3 puts it at dot x + 4*1.2.
	/// </summary>
	private void HideUnnecessaryTarget(){
		m_duringAnimation=true;
		m_SelectTargetIst[0].gameObject.SetActive(false);
		for(int i=(m_buttonNumber+1); i<m_SelectTargetIst.Count; i++){
			m_SelectTargetIst[i].SetActive(false);
		}
		if(m_buttonNumber<m_SumTargetIst.Count){
			for(int i=0; i<m_buttonNumber; i++){
				m_SelectRightIst.Add(m_SumTargetIst[i]);
			}
			for(int i=m_buttonNumber; i<m_SumTargetIst.Count; i++){
				m_ErrorSelectRightIst.Add(m_SumTargetIst[i]);
			}
			m_ErrorGoalDot.transform.position=new Vector3(m_SelectTargetGoalDot.transform.position.x+(m_SelectRightIst.Count+1)*m_targetBorderX,
			                                              m_SelectTargetGoalDot.transform.position.y-m_targetBorderY/2, 0);
		}else{
			for(int i=0; i<m_SumTargetIst.Count; i++){
				m_SelectRightIst.Add(m_SumTargetIst[i]);
			}
			m_ErrorGoalDot.transform.position=new Vector3(m_SelectTargetGoalDot.transform.position.x+(m_SumTargetIst.Count+1)*m_targetBorderX,
			                                              m_SelectTargetGoalDot.transform.position.y-m_targetBorderY/2, 0);
		}
	}
	
	/// <summary>
	/// Waits 0.5 s, then tweens every item over 1 s to the dot, either spread along x one spacing
	/// apart and 0.67 above it, or stacked upward by box height when Vertical; it does not wait for
	/// the tweens to finish.
	/// </summary>
	private IEnumerator<WaitForSeconds> MoveTargetRightList(List<GameObject> Ist, GameObject to, bool Vertical){
		yield return new WaitForSeconds(0.5f);
		for(int i=0; i<Ist.Count; i++){
			if(Vertical){
				iTween.MoveTo(Ist[i], iTween.Hash("x",to.transform.position.x,"y",to.transform.position.y+i*m_targetBorderY,
				                                  "time",1));
			}else{
				iTween.MoveTo(Ist[i], iTween.Hash("x",to.transform.position.x+i*m_targetBorderX,"y",to.transform.position.y+0.67f,
				                                  "time",1));
			}
		}
	}
	
	/// <summary>
	/// Same as MoveTargetRightList but without the 0.67 lift, so cubes land at the error dot's
	/// height.
	/// </summary>
	private IEnumerator<WaitForSeconds> MoveTargetList(List<GameObject> Ist, GameObject to, bool Vertical){
		yield return new WaitForSeconds(0.5f);
		for(int i=0; i<Ist.Count; i++){
			if(Vertical){
				iTween.MoveTo(Ist[i], iTween.Hash("x",to.transform.position.x,"y",to.transform.position.y+i*m_targetBorderY,
				                                  "time",1));
			}else{
				iTween.MoveTo(Ist[i], iTween.Hash("x",to.transform.position.x+i*m_targetBorderX,"y",to.transform.position.y,
				                                  "time",1));
			}
		}
	}
	
	
	/// <summary>
	/// Moves every shelf into the shelf group at sorting order 2, so the shelves stay behind when
	/// the cubes move. A choice of zero skips the cube move and calls InvokeFinish as an error
	/// after 0.5 s; otherwise the cubes start moving at 0.5 s, take 1 s, and JudgeResult runs at 2
	/// s once they have landed.
	/// </summary>
	private void ClickAndStartAI(){
		for(int i=0; i<m_ShelfIst.Count; i++){
			m_ShelfIst[i].transform.parent=m_SelectBoxAdditionShelfGroup.transform;
			m_ShelfIst[i].GetComponent<SpriteRenderer>().sortingOrder=2;
		}
		if(m_buttonNumber==0){
			m_IsError=true;
			Invoke("InvokeFinish",0.5f);
		}else{
			StartCoroutine(MoveTargetRightList(m_SelectRightIst, m_RightGoalDot, false));
			Invoke("JudgeResult",2);
		}
	}
	
	/// <summary>
	/// Fewer boxes than cubes marks an error but still runs the conveyor; an exact match runs it
	/// with no error; more boxes than cubes skips it and finishes with m_IsError false, so the
	/// beacon goes beside the row start.
	/// </summary>
	private void JudgeResult(){
		if(m_buttonNumber<m_SumTargetIst.Count){
			m_IsError=true;
			Invoke("MoveMachine",0.5f);
		}else if(m_buttonNumber==m_SumTargetIst.Count){
			Invoke("MoveMachine",0.5f);
		}else if(m_buttonNumber>m_SumTargetIst.Count){
			InvokeFinish();
		}
	}
	
	/// <summary>
	/// Slides the conveyor, the placed cubes and the box group 15 units right at speed 4, which
	/// takes 3.75 s; only the box group's tween calls InvokeFinish on this object, and meanwhile
	/// the panel follows the boxes through Update.
	/// </summary>
	private void MoveMachine(){
		iTween.MoveBy(m_SelectBoxAdditionMachine_Conveyor, iTween.Hash("x",15,"speed",4,"easetype",iTween.EaseType.linear));
		for(int i=0; i<m_SelectRightIst.Count; i++){
			iTween.MoveBy(m_SelectRightIst[i], iTween.Hash("x",15,"speed",4,"easetype",iTween.EaseType.linear));
		}
		iTween.MoveBy(m_SelectBoxAdditionSelectTargetGroup, iTween.Hash("x",15,"speed",4,"easetype",iTween.EaseType.linear,
		                                                               "oncomplete","InvokeFinish","oncompletetarget",gameObject));
	}
	
	/// <summary>
	/// With an error, the leftover cubes move to the error dot from 0.5 s on and Finish waits 2 s
	/// for them; otherwise Finish follows after 0.5 s.
	/// </summary>
	private void InvokeFinish(){
		if(m_IsError){
			StartCoroutine(MoveTargetList(m_ErrorSelectRightIst, m_ErrorGoalDot, false));
			Invoke("Finish",2);
		}else{
			Invoke("Finish",0.5f);
		}
	}
	
	/// <summary>
	/// Success advances m_currentTest, so after the third correct test progress is 3/7, about 0.43;
	/// failure leaves m_currentTest unchanged, so a rebuild shows the same test, and it shows the
	/// beacon.
	/// </summary>
	private void Finish(){
		p_player.SetActive(true);
		if(m_currentTestIsCorrect){
			m_currentTest++;
			float percentageComplete=(float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentageComplete);
		}else{
			UpdatePlayerOnFailure();
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Points the beacon at the leftover cubes when there are any or zero was chosen, otherwise one
	/// unit right of the row start.
	/// </summary>
	private void FailedEffect(){
		if(m_IsError){
			p_beaconMiddle.transform.position=m_ErrorGoalDot.transform.position;
		}else{
			p_beaconMiddle.transform.position=m_SelectTargetGoalDot.transform.position+new Vector3(1,0,0);
		}
	}
	
	/// <summary>
	/// Destroying the group objects also removes their cubes, boxes and shelves; the lists are
	/// cleared afterwards because they still hold the destroyed objects. FunctionGot with its dots,
	/// the illumination and the player survive.
	/// </summary>
	private void ClearALLTarget(){
		if(m_SelectBoxAdditionCubeTargetGroup!=null){
			Destroy(m_SelectBoxAdditionCubeTargetGroup);
		}
		if(m_SelectBoxAdditionSelectTargetGroup!=null){
			Destroy(m_SelectBoxAdditionSelectTargetGroup);
		}
		if(m_SelectBoxAdditionNumberPanel!=null){
			Destroy(m_SelectBoxAdditionNumberPanel);
		}
		if(m_SelectBoxAdditionMachine!=null){
			Destroy(m_SelectBoxAdditionMachine);
		}
		if(m_SelectBoxAdditionShelfGroup!=null){
			Destroy(m_SelectBoxAdditionShelfGroup);
		}
		m_SelectTargetIst.Clear();
		m_AddendTargetIst.Clear();
		m_AugendTargetIst.Clear();
		m_SumTargetIst.Clear();
		m_SelectRightIst.Clear();
		m_ErrorSelectRightIst.Clear();
		m_ShelfIst.Clear();
	}
	
	/// <summary>
	/// Resets the per-test flags and rebuilds for m_currentTest; m_buttonNumber keeps its old value
	/// until the next choice.
	/// </summary>
	protected override void NewTest(){
		ClearALLTarget();
		m_tempNum=0;
		m_IsRefurbish=false;
		m_duringAnimation=false;
		m_IsError=false;
		BuildSectionUI();
	}
}
