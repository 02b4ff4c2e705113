/*
 * Runs one counting exercise: the player is shown a target number from 1 to 20 and must pick the
 * bird in a row whose position, counted from the left, equals that number. Start loads prefabs,
 * draws seven target numbers and builds the scene, and NewTest later tears the scene down and
 * rebuilds it for the current test index. Hovering or tapping a bird sets m_buttonFristNum, and
 * while m_IsRefurbish is set, Update keeps the number panel above that bird. Confirming plays an
 * iTween chain that ends in JudgeFristText and then Finish, with m_duringAnimation blocking input
 * until NewTest clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

public class CountingOnALineBirdExpressionsManager : SectionManager {

	/// <summary>
	/// Only the two OneRow values change anything in ArrangeTarget; the MoreRow values fall through
	/// to its default case.
	/// </summary>
	private enum ArrangeType{
		OneRowRandomNumHorizontal,
		OneRowRandomNumVertical,
		MoreRowFixedNumHorizontal,
		MoreRowFixedNumVertical
	};

	private GameObject m_buttonName;
	/// <summary>
	/// Zero-based index of the chosen bird, parsed from its object name, so the count the player
	/// chose is this value plus one.
	/// </summary>
	private int m_buttonFristNum;
	private int m_buttonNum;
	private int m_buttonNameNumberText;
	
	private Vector3 m_tempPosition;
	/// <summary>
	/// One target number per test, indexed by m_currentTest.
	/// </summary>
	private int[] m_fristNumbers;
	private int m_fristNumberTemp;
	private int tempTargetNumber;
	private float distance;
	private float changeSize;

	/// <summary>
	/// Number of tests in the section; it sizes m_fristNumbers and is the divisor for the progress
	/// fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentLevel;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set once a choice is committed; while true, MouseActions ignores all input and
	/// RedoCurrentTest does nothing, until NewTest clears it.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// While true and the section is not blocked, Update moves the number panel every frame to
	/// follow the selected bird.
	/// </summary>
	private bool m_IsRefurbish;

	private VectorLine m_line;
	private List<VectorLine> m_listLines = new List<VectorLine> ();
	private List <Vector2> m_linePos = new List<Vector2>{Vector2.zero, Vector2.zero};
	private bool m_IsSubEndSetLine;
	private bool m_IsAddEndSetLine;
	private bool m_IsEndSetLine;
	private bool m_IsEndNumber;

    private GameObject m_BirdExpressionsFunctionGotPrefab;
	private GameObject m_BirdExpressionsBirdTargetPrefab;
    private GameObject m_BirdExpressionsNumPanelPrefab;
    private GameObject m_BirdExpressionsTargetTextPrefab ;
    private GameObject m_BirdExpressionsOutLineTextPrefab;
	private GameObject m_GroundPrefab;
	private GameObject m_GreenGround;
	private GameObject m_FunctionGot;
    private GameObject m_BirdTarget;
    private GameObject m_NumPanel;
    private GameObject m_NumPanelText;
	private GameObject m_FristNumber;
	private GameObject m_clickFristNumber;
	private GameObject m_clickSecondNumber;
	private GameObject m_clickOperator;
	private GameObject m_clickResult;
	private GameObject m_BirdTargetGroup;
	private GameObject m_OperatorGroup;
	/// <summary>
	/// Birds in left-to-right order; list index, object name and count minus one all match, which
	/// the highlight loops and RefurbishNumPanel depend on.
	/// </summary>
	private List <GameObject> m_BirdTargetIst = new List<GameObject> ();
	/// <summary>
	/// Children of the loaded prefabs, not scene instances; they are cloned by position index to
	/// show numbers.
	/// </summary>
	private List <GameObject> m_OutLineNumbersIst = new List<GameObject> ();
	private List <GameObject> m_NumbersIst = new List<GameObject> ();

	private GameObject m_FristNumGoalDot;
	private GameObject m_SecondNumGoalDot;
	private GameObject m_OperatorGoalDot;
	private GameObject m_EqualSignGoalDot;
	private GameObject m_ResultGoalDot;
	private GameObject m_TargetGoalDot;
	private GameObject m_NumPanelGoalDot;

    private GameObject m_BackGroundPrefab;
	private GameObject m_BackGroundPrefab_1;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;
	
	private static Dictionary<string, int> chd;
	private static Dictionary<string, int> che;
	
#region Initialization

	/// <summary>
	/// Order matters: InitAllfont changes the panel prefab before BuildSectionUI clones it, and
	/// InitGameVariables sets m_currentLevel, which InitBackGround and BuildSectionUI read.
	/// </summary>
	private void Start() {
		BuildCommonUI();
		m_currentTest = 0;
		LoadAssetBundle ();
		InitAllfont();
		InitGameVariables();
		InitBackGround();
		BuildSectionUI ();

	}

	/// <summary>
	/// Because the panel is refreshed every frame, it keeps tracking its bird even if the bird's
	/// transform moves.
	/// </summary>
	private void Update(){
		if(m_IsRefurbish&&!p_blocked){
			RefurbishNumPanel(m_buttonFristNum+1);
		}
	}

	/// <summary>
	/// Int is a count, not an index: for Int = 5 the panel moves above bird index 4 and shows "5";
	/// zero or negative values leave the panel alone.
	/// </summary>
	private void RefurbishNumPanel(int Int){
		if(Int>0){
			m_NumPanel.transform.position = new Vector3(m_BirdTargetIst[Int-1].transform.position.x,m_NumPanel.transform.position.y,0);
			m_NumPanel.transform.Find("Text").GetComponent<TextMesh>().text = Int.ToString();
		}
	}

    protected override void LoadAssetBundle()
    {
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("CountingOnALineBirdExpressionsManagerGround");
        m_BirdExpressionsFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("CountingOnALineBirdExpressionsManager_FunctionGot");
		m_BirdExpressionsBirdTargetPrefab = p_assetBundle.LoadAsset<GameObject>("CountingOnALineBirdExpressionsManager_Target");
        m_BirdExpressionsNumPanelPrefab = p_assetBundle.LoadAsset<GameObject>("CountingOnALineBirdExpressionsManager_NumberPanel");
        m_BirdExpressionsTargetTextPrefab = p_assetBundle.LoadAsset<GameObject>("CountingOnALineBirdExpressionsManagerTargetText");
        m_BirdExpressionsOutLineTextPrefab = p_assetBundle.LoadAsset<GameObject>("CountingOnALineBirdExpressionsManagerOutLineText");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_0");
        m_BackGroundPrefab_1 = p_assetBundle.LoadAsset<GameObject>("BG_1");
    }

    private void InitAllfont(){

        // Changes the prefab asset itself, so every later panel clone uses the default font and
        // its material.
        m_BirdExpressionsNumPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font =ResourceManager.Instance.defaultChineseFont;
        m_BirdExpressionsNumPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

	/// <summary>
	/// Draws m_maxTest target numbers for the current level; the only repeat that is redrawn is a
	/// value equal to the one just before it.
	/// </summary>
	protected override void InitGameVariables() 
	{
		m_currentLevel = GameController.Instance.currentLevel;

		m_fristNumbers = new int[m_maxTest];
		bool isArrayEquals = false;
		for(int i=0;i<m_maxTest;i++){
			isArrayEquals = true;
			while(isArrayEquals){
				if (m_currentLevel == 0) {
					
					// Random.Range with ints excludes the upper bound, so level 0 yields 1 to 10,
					// level 1 yields 11 to 20 and level 2 yields 1 to 20.
					m_fristNumberTemp = Random.Range (1, 11);
				}
				else if(m_currentLevel == 1) {
					
					m_fristNumberTemp = Random.Range (11, 21);
				}
				else if(m_currentLevel == 2) {
					
					m_fristNumberTemp = Random.Range (1, 21);
				}
				if(i==0){
					m_fristNumbers[i] = m_fristNumberTemp;
					isArrayEquals = false;
				}else if(m_fristNumbers[i-1]!=m_fristNumberTemp){
					m_fristNumbers[i] = m_fristNumberTemp;
					isArrayEquals = false;
				}

			}

		}
        

	}

	/// <summary>
	/// Copies the chosen prefab's sprite onto the scene object named "Background" rather than
	/// spawning a new background.
	/// </summary>
	private void ChangeBackGround(GameObject BG){
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
		
		if (BG.transform.Find ("Top") != null) {
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;

			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// The offset 6 minus half the overlay's height puts its top edge at the same y limit
			// of 6 that InitBackGround uses for the status bar.
			m_BackGroundTop.transform.localPosition = new Vector3(0, 6f - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
			
		}else{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}

	}

	private void InitBackGround(){
		if (m_currentLevel == 0) {
			ChangeBackGround(m_BackGroundPrefab);
		}else{
			ChangeBackGround(m_BackGroundPrefab_1);
		}
		float offsetY = 6f;
		// Places the status bar so its top edge sits at y = 6.
		p_statusBar.transform.position = new Vector3 (0, 6f - p_statusBar.GetComponent<Renderer> ().bounds.extents.y, 0);
		// Collects the prefab children in hierarchy order; later code clones entry n to show the
		// number n, so the order of children must match the number values.
		foreach (Transform child in m_BirdExpressionsOutLineTextPrefab.transform) {
			m_OutLineNumbersIst.Add(child.gameObject);
		}
		
		foreach (Transform child in m_BirdExpressionsTargetTextPrefab.transform) {
			m_NumbersIst.Add(child.gameObject);
		}
		m_GreenGround = Object.Instantiate (m_GroundPrefab);
		m_GreenGround.name = "GreenGround";
		// Stretches the ground 16 times along x, then the next line lifts it by half its height so
		// its bottom edge rests at y = -6.
		m_GreenGround.transform.localScale = new Vector3 (16f, 1f, 1f);
        m_GreenGround.transform.position = new Vector3(0f, -offsetY + m_GreenGround.GetComponent<Renderer>().bounds.extents.y, 0f);
		m_FunctionGot = Object.Instantiate (m_BirdExpressionsFunctionGotPrefab);//设置节点
        m_FunctionGot.name = "FunctionGotPrefab";
        m_FunctionGot.transform.position = Vector3.zero;

	}

	
	/// <summary>
	/// Finds the layout anchor points under m_FunctionGot and positions them for the current level.
	/// </summary>
	private void InitPritAndAllDot(){
		
		// Lookups only run for the first test; later rebuilds reuse the cached references because
		// m_FunctionGot is never destroyed.
		if (m_currentTest == 0) {
			m_FristNumGoalDot = m_FunctionGot.transform.Find ("FristNumGoalDot").gameObject;
			m_SecondNumGoalDot = m_FunctionGot.transform.Find ("SecondNumGoalDot").gameObject;
			m_OperatorGoalDot = m_FunctionGot.transform.Find ("OperatorGoalDot").gameObject;
			m_EqualSignGoalDot = m_FunctionGot.transform.Find ("EqualSignGoalDot").gameObject;
			m_ResultGoalDot = m_FunctionGot.transform.Find ("ResultGoalDot").gameObject;
			m_TargetGoalDot = m_FunctionGot.transform.Find ("TargetGoalDot").gameObject;
			m_NumPanelGoalDot = m_FunctionGot.transform.Find ("NumPanelGoalDot").gameObject;
		}
		
		m_FristNumGoalDot.transform.localPosition = new Vector3 (0f, 3.2f, 0f);
		if (m_currentLevel == 0) {	
			m_TargetGoalDot.transform.localPosition = new Vector3 (-4.5f, -2f, 0f);
			// Uses the target dot's world x, already updated on the line above, so the panel
			// starts over the first bird.
			m_NumPanelGoalDot.transform.localPosition = new Vector3 (m_TargetGoalDot.transform.position.x, 1f, 0f);
		} else if (m_currentLevel == 1||m_currentLevel == 2) {
			m_TargetGoalDot.transform.localPosition = new Vector3 (-6.65f, -2f, 0f);
			m_NumPanelGoalDot.transform.localPosition = new Vector3 (m_TargetGoalDot.transform.position.x, 0.3f, 0f);
		}
	}

	/// <summary>
	/// Rebuilds the whole playfield for m_currentTest; runs at start and again on every NewTest.
	/// </summary>
	protected override void BuildSectionUI(){
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;//角色刚体的旋转属性
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        // The player stays hidden while the section is being answered and is only shown again in
        // Finish.
        p_player.gameObject.SetActive(false);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.transform.position = new Vector3(-7.5f, m_GreenGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;



		// Anchor dots must be placed before the birds, operator and panel are created, since each
		// of those copies an anchor position.
		InitPritAndAllDot ();
		InitGroup ();
		InitBirdTarget ();
        InitOperator();
		InitPanel();


	}

	private void InitGroup(){
		m_BirdTargetGroup = new GameObject ("BirdTargetGroup");
		m_BirdTargetGroup.transform.position = Vector3.zero;
		
		m_OperatorGroup = new GameObject ("OperatorGroup");
		m_OperatorGroup.transform.position = Vector3.zero;

	}

    /// <summary>
    /// Level 0 creates 10 full-size birds, other levels create 20 birds at 0.7 scale, so spacing
    /// shrinks with the size.
    /// </summary>
    private void InitBirdTarget()
    {     
        if (m_currentLevel == 0)
        {

            tempTargetNumber = 10;
            changeSize = 1f;

        }else{

            tempTargetNumber = 20;
            changeSize = 0.7f;
        }


       
        for (int i = 0; i < tempTargetNumber; i++) {
            m_BirdTarget = Object.Instantiate(m_BirdExpressionsBirdTargetPrefab);
            m_BirdTarget.name = i.ToString();
            m_BirdTarget.transform.parent = m_BirdTargetGroup.transform;
            m_BirdTarget.transform.localScale = new Vector3(1f*changeSize, 1f*changeSize, 1f*changeSize);
            // The group sits at the origin, so using the anchor's world position as the local
            // position puts every bird on the anchor before they are spread out.
            m_BirdTarget.transform.localPosition = m_TargetGoalDot.transform.position;
			m_BirdTarget.AddComponent<OnMouseAction>();
            m_BirdTargetIst.Add(m_BirdTarget);
        }

  		// Spacing equals the scale: level 0 runs from x = -4.5 to -4.5 + 9 × 1 = 4.5, and the
  		// other levels run from -6.65 to -6.65 + 19 × 0.7 = 6.65, both centred on zero.
  		ArrangeTarget (m_BirdTargetIst, 1f*changeSize, 0, ArrangeType.OneRowRandomNumHorizontal);
    }

    private void InitOperator()
    {
		// Clones the outline child whose index equals the target number, so the outline prefab
		// needs a child for every value up to 20.
		m_FristNumber = Object.Instantiate(m_OutLineNumbersIst[m_fristNumbers[m_currentTest]]);
		m_FristNumber.name = "FristNumber";
		m_FristNumber.transform.parent = m_OperatorGroup.transform;
		m_FristNumber.transform.localPosition = m_FristNumGoalDot.transform.position;
	}

    private void InitPanel()
    {       
        m_NumPanel = Object.Instantiate(m_BirdExpressionsNumPanelPrefab);
        m_NumPanel.transform.position = m_NumPanelGoalDot.transform.position;
		// The panel starts hidden and is shown only while a bird is hovered or selected.
		m_NumPanel.SetActive (false);
        m_NumPanelText = m_NumPanel.transform.Find("Text").gameObject;
		
    }

	/// <summary>
	/// Leaves the first object where it is and places each following one at a fixed offset from the
	/// previous one, so the row grows from the first object's position.
	/// </summary>
	private void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType){
		//判断是否有传值进来
		if (Ist.Count > 0) {
			switch (arrangeType) {
			case ArrangeType.OneRowRandomNumHorizontal:
				//遍历传进来的列表
				for (int i = 1; i<Ist.Count; i++) {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:
				//遍历传进来的列表
				for (int i = 1; i<Ist.Count; i++) {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
				}
				break;
			default:
				break;
			}
		} else {
			// An empty list only logs an error; nothing is moved.
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		
		}

	}
#endregion

#region Button Actions
	/// <summary>
	/// Rebuilds the same test, because m_currentTest is not changed, so the target number stays the
	/// same.
	/// </summary>
	private void RedoCurrentTest() {
		if (!m_duringAnimation) {
			base.ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
            NewTest();
		}
	}

#endregion

    #region MouseActionFunctions

    /// <summary>
    /// On tablets a tap ("enter") selects a bird, and the confirm button's "down" event commits
    /// that choice.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":

				// Unlike the desktop path, a new selection first clears every bird's highlight, so
				// moving from bird 7 to bird 3 leaves only birds 0 to 3 lit.
				if (m_buttonName.transform.parent.name == "BirdTargetGroup") {
					//得到第一个数
					m_buttonFristNum = int.Parse (m_buttonName.name);
					//清楚上一次第一个数残留影子
					m_IsRefurbish = false;
					m_NumPanel.SetActive (false);
					//还原图片
					for (int i = 0; i<m_BirdTargetIst.Count; i++) {
						m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (false);
					}
					//将数字面板置顶
					m_IsRefurbish = true;
					m_NumPanel.SetActive (true);
					for (int i = 0; i<=m_buttonFristNum; i++) {
						m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
					}
                    // The confirm button is enabled only after a bird has been selected.
                    this.ChangeiOSConfirmButton(true);
				}

                break;

            case "down":

                // Commits the bird stored in m_buttonFristNum by the last tap; it then follows the
                // same sequence as the desktop "down" case.
                if (sender == p_iOSConfirmButton)
                {
				
					m_duringAnimation = true;

					for (int i = 0; i<=m_buttonFristNum; i++) {
						m_BirdTargetIst [i].transform.Find ("Idle").gameObject.SetActive (false);
						m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
					}

					m_IsRefurbish = true;
					m_NumPanel.SetActive (true);
					iTween.ColorTo(m_NumPanel,iTween.Hash("a",0,"time",0.5f));//面板慢慢消失

					HideUnnecessaryBirdTarget();
					ProduceFristNum();

					this.ChangeiOSConfirmButton(false);
                }
                
                break;

            default:
                break;
        }
    }
    /// <summary>
    /// Handles input after the shared base handling; events are dropped while animating or when the
    /// base leaves the section blocked.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
	{		
		if(m_duringAnimation) {
			return;
		}
		//调用公共方法
		base.MouseActions (sender, eventString);

		if (p_blocked)
		{
			return;
		}
		//监测按钮
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
			
		}
		
		// Status bar children are handled by the base call only.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
        // The confirm button never replaces the stored selection, so confirming still refers to
        // the bird tapped before it.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
		
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }else{

                        switch (eventString)
                        {
                            case "enter":
				
								// Hovering a bird lights it and every bird to its left and starts
								// the panel following it.
								if (m_buttonName.transform.parent.name == "BirdTargetGroup") {
									//得到第一个数
									m_buttonFristNum = int.Parse (m_buttonName.name);
									//控制面板刷新
									m_IsRefurbish = true;
									//将大面板置顶
									m_NumPanel.SetActive (true);
									//还原图片
									for (int i = 0; i<=m_buttonFristNum; i++) {
										m_BirdTargetIst[i].transform.Find ("Enter").gameObject.SetActive (true);
									}
								}
                                break;
                            case "exit":
				
								// Leaving a bird resets the panel to its anchor with text "0" and
								// clears every highlight.
								if (m_buttonName.transform.parent.name == "BirdTargetGroup") {
									m_IsRefurbish = false;
									//消失大面板
									m_NumPanel.SetActive (false);
									//回到中心
									m_NumPanel.transform.position = m_NumPanelGoalDot.transform.position;
									//数字面板文字归零
									m_NumPanel.transform.Find("Text").GetComponent<TextMesh>().text = 0.ToString();
									
									//还原图片
									for (int i = 0; i<m_BirdTargetIst.Count; i++) {
										 m_BirdTargetIst[i].transform.Find ("Enter").gameObject.SetActive (false);
									}
									
								}
				
				
                                break;
                            case "down":
				
								// A click commits immediately: birds up to the chosen one switch
								// to their Enter look, and the rest lose their Idle look in
								// HideUnnecessaryBirdTarget.
								if (m_buttonName.transform.parent.name == "BirdTargetGroup") {
									m_buttonFristNum = int.Parse (m_buttonName.name);	
					
									//还原图片
									for (int i = 0; i<=m_buttonFristNum; i++) {
										m_BirdTargetIst[i].transform.Find ("Idle").gameObject.SetActive (false);
										m_BirdTargetIst[i].transform.Find ("Enter").gameObject.SetActive (true);
									}
									// Updates the panel once right away so it shows the final
									// count before it fades out over 0.5 seconds.
									RefurbishNumPanel (m_buttonFristNum+1);

									m_IsRefurbish = true;
									m_NumPanel.SetActive (true);
									iTween.ColorTo(m_NumPanel,iTween.Hash("a",0,"time",0.5f));//面板慢慢消失

									// Input stays locked from here until NewTest runs again.
									m_duringAnimation = true;
									HideUnnecessaryBirdTarget();
									ProduceFristNum();
								}
                                break;
                    
                            default:
                                break;
                        }
        }

	}

#endregion

    #region UIFunctions
	//隐藏不必要的数字
	private void HideUnnecessaryBirdTarget()
	{
		// Hides the Idle sprite of every bird to the right of the choice, so only the counted
		// birds stay visible.
		for (int i=m_buttonFristNum+1; i<m_BirdTargetIst.Count; i++) {
			m_BirdTargetIst[i].transform.Find ("Idle").gameObject.SetActive (false);
		}
	}
	//生成第一个数
	private void ProduceFristNum()
	{
		m_IsRefurbish = false;
		// Clones the number graphic for the chosen count (index plus one) at the panel's text
		// position, and sets m_IsRefurbish to false so the panel stops following the bird.
		m_clickFristNumber = Instantiate(m_NumbersIst[m_buttonFristNum+1],
		                                                          new Vector3(m_NumPanel.transform.Find("Text").position.x, m_NumPanel.transform.Find("Text").position.y, m_NumPanel.transform.Find("Text").position.z), 
		                                                          Quaternion.identity);
		m_clickFristNumber.transform.parent = m_OperatorGroup.transform;
		iTween.ColorFrom(m_clickFristNumber, iTween.Hash("a",0,"time",0.5f,"delay",0.5f));
		// Fades in after 0.5 seconds, then after a 1-second delay moves to 0.7 units below the
		// target number; when the move ends, iTween calls JudgeFristText.
		iTween.MoveTo(m_clickFristNumber,iTween.Hash("position",new Vector3(m_FristNumGoalDot.transform.position.x,m_FristNumGoalDot.transform.position.y - 0.7f,m_FristNumGoalDot.transform.position.z),"time",1f,"delay",1f,"oncomplete","JudgeFristText","oncompletetarget",gameObject));

	}
	//判断第一个数是否选择正确
	private void JudgeFristText(){
		
		// With 6 as the target, choosing the bird named "5" gives 5 + 1 = 6 and counts as correct,
		// while the bird named "6" gives 7 and counts as wrong.
		m_currentTestIsCorrect = (m_buttonFristNum + 1 == m_fristNumbers [m_currentTest]) ? true : false;
        if (m_currentTestIsCorrect)
        {

            iTween.MoveTo(m_clickFristNumber,iTween.Hash("position",m_FristNumGoalDot.transform.position,"time",1f,"delay",0f,"easetype",iTween.EaseType.easeInBack,"oncomplete","MoveFristText","oncompletetarget",gameObject));


           
        } else {
            m_clickFristNumber.GetComponent<SpriteRenderer>().color = Color.red;

			// A wrong answer turns red and drops onto the ground, sinking 0.2 units into it, then
			// Finish runs.
			iTween.MoveTo(m_clickFristNumber,iTween.Hash("position",new Vector3(m_clickFristNumber.transform.position.x,m_GreenGround.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y -0.2f,0),"time",1f,"delay",1f,"easetype",iTween.EaseType.easeInBack,"oncomplete","Finish","oncompletetarget",gameObject));

        }
	}

	private void MoveFristText(){
	
		// Hides the outline target so the green answer replaces it, and Finish follows after half
		// a second.
		m_FristNumber.SetActive(false);
		m_clickFristNumber.GetComponent<SpriteRenderer>().color = new Color32 (0, 153, 0, 255);
		Invoke("Finish",0.5f);
	}
#endregion

	/// <summary>
	/// Reports the result: a correct answer advances the test index and progress, while a wrong one
	/// keeps the index, so the next build repeats the same target.
	/// </summary>
	private void Finish() {
	
		p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // After the third correct test, progress is 3 / 7, about 0.43; the float casts prevent
            // integer division down to 0.
            float progress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        } else {
            // The player update is the same in both branches; only the failure branch shows the
            // beacon and reports failure to the status bar.
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
	}
	
    /// <summary>
    /// Puts the failure beacon 0.3 units left of the result anchor when m_IsEndNumber is set, and
    /// otherwise 0.3 units left of the centre.
    /// </summary>
    private void FailedEffect() {

		if (m_IsEndNumber) {
			p_beaconMiddle.transform.position = new Vector3(m_ResultGoalDot.transform.position.x - 0.3f, 0, 0);
		} else {
			p_beaconMiddle.transform.position = new Vector3(-0.3f, 0, 0);
		}
	}

	/// <summary>
	/// Destroying the two groups also destroys the birds and number clones parented to them;
	/// m_FunctionGot and its anchors are kept.
	/// </summary>
	private void ClearALLTarget(){
		if (m_BirdTargetGroup != null) {
			Destroy (m_BirdTargetGroup);
		}
		if (m_OperatorGroup != null) {
			Destroy (m_OperatorGroup);
		}
		
		if (m_NumPanel != null) {
			Destroy (m_NumPanel);
		}
		
		// The list must be emptied so InitBirdTarget refills it from index 0; otherwise indexes
		// would point at destroyed birds.
		m_BirdTargetIst.Clear ();
	}
    /// <summary>
    /// Clears the old playfield, resets the selection and lock flags, and rebuilds the playfield
    /// for the current m_currentTest.
    /// </summary>
    protected override void NewTest()
    {
		ClearALLTarget ();
		m_duringAnimation = false;
		m_buttonFristNum = 0;
		m_buttonNum = 0;
		m_IsRefurbish = false;

		m_IsSubEndSetLine = false;
		m_IsAddEndSetLine = false;
		m_IsEndSetLine = false;
		m_IsEndNumber = false;
		BuildSectionUI ();

    }

}
