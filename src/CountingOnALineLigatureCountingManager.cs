/*
 * Runs a counting exercise in which a random number of sprites is scattered or laid in two rows,
 * and the player clicks each one to count it. The clicked objects are then packed into a box that
 * rides a conveyor off screen. Start loads prefabs, sets up the background and draws every test's
 * random data up front; BuildSectionUI then builds one test, and NewTest tears it down and
 * rebuilds it for m_currentTest. Clicks reach MouseActions or its touch variant, which fill the
 * selection lists and raise m_IsAdd. On level 0, Update consumes m_IsAdd to grow a rubber-band
 * line that follows the pointer. When the click count reaches the object count, a chain of Invoke
 * and iTween callbacks animates the result and Finish scores it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class CountingOnALineLigatureCountingManager : SectionManager {

    /// <summary>
    /// Name of the last target counted; a click on a target with this name is ignored, so one
    /// target cannot be counted twice in a row. BuildSectionUI resets it to a single space, which
    /// no target name equals.
    /// </summary>
    private string m_buttonName;
    /// <summary>
    /// Sender of the latest pointer event other than the confirm button; every click handler below
    /// reads and modifies this object.
    /// </summary>
    private GameObject m_currentClickSendr;
    /// <summary>
    /// Position of that sender when its event arrived; Update appends it to the live line, so
    /// MouseActions stores it before the click handlers raise m_IsAdd.
    /// </summary>
    private Vector3 m_m_currentClickSendrPos;
    private GameObject m_BoxGoalDot;
    private GameObject m_EndGoalDot;
    private GameObject m_ErrorGoalDot;
    private GameObject m_fixProduceARowDot;
    private GameObject m_fixProduceTwoRowUpDot;
    private GameObject m_fixProduceTwoRowDownDot;
    private GameObject m_target;
    private GameObject m_targetGroup;
    /// <summary>
    /// Touch input only: the target a press started on. It is cleared if the finger exits that
    /// target, and a release counts only while it is non-null.
    /// </summary>
    private GameObject m_IsTouchClick;
    /// <summary>
    /// Level 1 fixed layout: the targets placed on the upper row by TargetArrangeClassify and
    /// spread by ArrangeTarget.
    /// </summary>
    private List<GameObject> m_fixProduceTwoRowUpIst = new List<GameObject> ();
    private List<GameObject> m_fixProduceTwoRowDownIst = new List<GameObject> ();
    /// <summary>
    /// All spawned targets of the current test, in creation order.
    /// </summary>
    private List<GameObject> m_targetIst = new List<GameObject> ();
    /// <summary>
    /// Prototype sprites taken from the textures prefab's children; m_spirits holds indexes into
    /// this list.
    /// </summary>
    private List<GameObject> m_targetTypeIst = new List<GameObject> ();
    /// <summary>
    /// Distinct targets in the order they were first counted. Repeat clicks are not added here, so
    /// its Count equals the object count only when no target was clicked twice.
    /// </summary>
    private List<GameObject> m_targetArrangeIst = new List<GameObject> ();
    /// <summary>
    /// Every counted click, including repeats, in click order. The finished line is drawn through
    /// these, so a repeat makes the line jump back to the earlier target.
    /// </summary>
    private List<GameObject> m_targetArrangeLineIst = new List<GameObject> ();
    /// <summary>
    /// For each repeat click, the index in m_targetArrangeIst of the target that was clicked again;
    /// its Count is the number of wrong clicks.
    /// </summary>
    private List<int> m_ErrorIst = new List<int> ();
    /// <summary>
    /// Targets still active after the box leaves, which are the ones never counted because repeat
    /// clicks used up the count.
    /// </summary>
    private List<GameObject> m_SurplusTarget = new List<GameObject> ();
    private float m_targetBorderX;
    private float m_targetborderY;
    private float m_targetSize;
    private float m_GoundYValue;
    private float m_currentNumber;
    private int targetNumHalf;
    /// <summary>
    /// Object counts come from the int overload Random.Range(2, m_maxResult), whose upper bound is
    /// exclusive, so each test has 2 to 10 objects.
    /// </summary>
    private int m_maxResult = 11;
    /// <summary>
    /// Tests per session, and the length of every per-test array filled in InitGameVariables.
    /// </summary>
    private int m_maxTest = 8;
    private int m_currentLevel;
    private int m_currentTest;
    /// <summary>
    /// Fraction of tests passed, updated only on success. On level 1 it switches the layout from
    /// two rows to random placement once it reaches 0.5.
    /// </summary>
    private float percentage;
    /// <summary>
    /// Clicks counted in this test, repeats included; input ends when it equals
    /// m_objectNumbers[m_currentTest].
    /// </summary>
    private int m_selectedNum;
    /// <summary>
    /// Index in m_targetArrangeIst found by JudgeRepeatClick for the current repeat click;
    /// ErrorClickEvent records it in m_ErrorIst.
    /// </summary>
    private int m_IsTwoClickNum;
    /// <summary>
    /// Per-test data indexed by m_currentTest: whether the two-row split is swapped (0 or 1), the
    /// object count, and the sprite index into m_targetTypeIst.
    /// </summary>
    private int[] m_invertedOrder;
    private int[] m_objectNumbers;
    private int[] m_spirits;
    private int m_objectNumbersTemp;
    private int m_spiritsTemp;
    private float m_positionXTemp;
    private float m_positionYTemp;
    private bool m_IsInvertedOrder;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when the count completes and cleared by NewTest; MouseActions and RedoCurrentTest ignore
    /// input while it is set.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Scratch flag for RandomTarget, set to false when a candidate position overlaps an earlier
    /// one.
    /// </summary>
    private bool m_IsAccord = true;
    /// <summary>
    /// Set by JudgeRepeatClick when the current sender was already counted; enter (mouse) or down
    /// (touch) resets it before the next click.
    /// </summary>
    private bool m_IsTwoClick;
    /// <summary>
    /// Live-line switches. m_IsAllLine and m_IsLine enable the rubber band, m_addLine stops adding
    /// points once enough exist, m_IsAdd is a one-shot request from a click, and m_IsEndLien makes
    /// Update redraw the finished segments.
    /// </summary>
    private bool m_IsAllLine = true;
    private bool m_IsLine = true;
    private bool m_addLine;
    private bool m_IsAdd;
    private bool m_IsEndLien;
    private bool m_IsiosSetLine;
    private bool m_IsiosAddline;
    /// <summary>
    /// Point count at which the live line stops growing: the object count plus one trailing point
    /// that follows the pointer.
    /// </summary>
    private int m_linePosCound;
    /// <summary>
    /// Live rubber-band line on level 0; m_listLines holds the finished per-pair segments and
    /// m_linePos is a two-point scratch list reused for each segment.
    /// </summary>
    private VectorLine m_line;
    private List<VectorLine> m_listLines = new List<VectorLine> ();
    private List<Vector2> m_linePos = new List<Vector2> { Vector2.zero, Vector2.zero };
    /// <summary>
    /// Pointer position in world space that the live line's last point follows.
    /// </summary>
    private Vector3 moveDotV3;
    private List<GameObject> m_LinePictureIst = new List<GameObject> ();
    private float m_FixLineLength;
    private float m_CurrentLineLength;
    private float m_RotateAngle;
    private Color32 m_LineColor = new Color32 (30, 32, 137, 255);
    private GameObject m_textMeshPrefab;
    private GameObject m_WallPrefab;
    private GameObject m_dotCountFunctionGotPrefab;
    private GameObject m_dotCountTexturesPrefab;
    private GameObject m_BoxPrefab;
    private GameObject m_BoxTweenPrefab;
    private GameObject m_MachinePrefab;
    private List<GameObject> m_BoxTweenIst = new List<GameObject> ();
    private GameObject m_dotCountFunctionGot;
    private GameObject m_dotCountTextures;
    private GameObject m_targetText;
    private GameObject m_Wall;
    private GameObject m_Box;
    private GameObject m_Machine;
    private GameObject m_Machine_Wheel;
    private GameObject m_Machine_Conveyor;
    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;

    // Use this for initialization
    void Start () {
        // The order matters. Prefabs must load before the fonts are patched onto them.
        // InitBackGround fills m_targetTypeIst, whose count bounds the sprite draw in
        // InitGameVariables. BuildSectionUI reads the per-test arrays that InitGameVariables
        // fills.
        BuildCommonUI ();
        m_currentTest = 0;
        LoadAssetBundle ();
        InitAllfont ();
        InitBackGround ();
        InitGameVariables ();
        BuildSectionUI ();
    }

    // Update is called once per frame
    void Update () {
        // The rubber-band line exists only on level 0 and only until the count completes, when
        // CorrectLine sets m_IsEndLien and clears m_IsLine.
        if (m_currentLevel == 0) {
            if (m_IsLine && !m_IsEndLien) {
                if (m_IsAllLine && !p_blocked) {
                    // Only pointer positions with world y between -6 and 5 are sampled.
                    if (Camera.main.ScreenToWorldPoint (Input.mousePosition).y < 5f && Camera.main.ScreenToWorldPoint (Input.mousePosition).y > -6f) {
                        moveDotV3 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
                    } else {
                    	// Outside that band the previous value is kept, so the line end stays at
                    	// the last position sampled inside the band.
                    	moveDotV3 = moveDotV3;
                    }

                    // On touch devices a counted release has already raised m_IsAdd, so the point
                    // is added without waiting for a mouse button event.
                    if (ResourceManager.Instance.isTablet) 
                    {
                        if (m_IsAdd && !m_addLine) {
                            // Trace for the first click: the list is empty, the click position is
                            // added, giving Count 1, and a placeholder is added, giving Count 2.
                            // On the next click the position is added, giving Count 3, and index 1
                            // (the old pointer-following end) is overwritten with it, so each
                            // click adds one fixed point. With 3 objects, m_linePosCound is 4,
                            // which is reached on the third click.
                            m_line.points2.Add (m_m_currentClickSendrPos);
                            if(m_line.points2.Count>=2)
                            {
                                m_line.points2[m_line.points2.Count-2]= m_m_currentClickSendrPos;
                            }
                            if (m_line.points2.Count==1) {
                                m_line.points2.Add (Vector2.zero);
                            } else if (m_line.points2.Count >= m_linePosCound) {
                                m_addLine = true;
                            }

                            m_IsAdd = false;
                            m_IsiosAddline=false;
                        }
                    }
                    else
                    {
                        // On desktop the point is added only in a frame where the left button went
                        // down, and only if a click handler raised m_IsAdd.
                        if (Input.GetMouseButtonDown (0) && m_IsAdd && !m_addLine) { //以前这里在mouseUp了,现在移动到了Down里，因为MouseUp的时候点击的点已经改变了 
                            m_line.points2.Add (m_m_currentClickSendrPos);
                            if(m_line.points2.Count>=2)
                            {
                                m_line.points2[m_line.points2.Count-2]= m_m_currentClickSendrPos;
                            }
                            if (m_line.points2.Count==1) {
                                m_line.points2.Add (Vector2.zero);
                            } else if (m_line.points2.Count >= m_linePosCound) {
                                m_addLine = true;
                            }

                            m_IsAdd = false;
                        }
                    }


                    // The last point always tracks the pointer, which gives the rubber-band
                    // effect; with fewer than two points there is nothing to draw.
                    if (m_line.points2.Count>=2) {
                        m_line.points2 [m_line.points2.Count - 1] = moveDotV3;

                        m_line.Draw ();
                    }
                    // Switches the Vectrosity canvas to world space at sorting order 20 so the
                    // line renders among the sprites; this is repeated every frame the line is
                    // live.
                    if (GameObject.Find ("VectorCanvas")) {
                        GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
                        GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingLayerName ="Default";
                        GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingOrder = 20;
                    }
                }
            }
        }

        // After the count completes, the finished segments are rebuilt every frame from the click
        // order until ClickComplete clears m_IsEndLien. Clearing m_IsAllLine keeps the rubber band
        // from being drawn again.
        if (m_IsEndLien && !p_blocked) {
            m_IsAllLine = false;
            SetLineAllDot (m_targetArrangeLineIst);
        }
    }

    protected override void LoadAssetBundle ()
    {
        // Every later Instantiate call and prefab lookup in this class depends on these assets
        // loading under these names.
        m_textMeshPrefab = p_assetBundle.LoadAsset<GameObject> ("DotCount_TextMesh");
        m_dotCountFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject> ("DotCount_FunctionGot");
        m_dotCountTexturesPrefab = p_assetBundle.LoadAsset<GameObject> ("DotCount_Textures");
        m_MachinePrefab = p_assetBundle.LoadAsset<GameObject> ("DotCount_Machine");
        m_BoxPrefab= p_assetBundle.LoadAsset<GameObject> ("DotCount_Box");
        m_BoxTweenPrefab= p_assetBundle.LoadAsset<GameObject> ("DotCount_BoxTween");
        m_WallPrefab = p_assetBundle.LoadAsset<GameObject> ("DotCount_Wall");
        m_BackGroundPrefab= p_assetBundle.LoadAsset<GameObject> ("BG_Ligature");
    }

    void InitAllfont(){
        // The font is patched onto the prefabs themselves, so every instance created afterwards
        // inherits it.
        m_textMeshPrefab.GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
        m_textMeshPrefab.GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;

        m_BoxPrefab.transform.Find ("Panel/Text").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
        m_BoxPrefab.transform.Find ("Panel/Text").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    void ChangeBackGround(GameObject BG){
        // Copies the given sprite onto the scene object named Background. If the prefab has a Top
        // child, that child's sprite is added as an overlay at sorting order 90.
        m_BackGround = GameObject.Find ("Background");

        m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
        m_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;

        if (BG.transform.Find ("Top") != null) {
            m_BackGroundTop = new GameObject ("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer> ();

            m_BackGroundTop.GetComponent<SpriteRenderer> ().sprite = BG.transform.Find ("Top").GetComponent<SpriteRenderer> ().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer> ().sortingOrder = 90;

            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Places the overlay so that its top edge sits 6 units above the background's origin,
            // at its local height of 6 minus half its height.
            m_BackGroundTop.transform.localPosition = new Vector3 (0, 6f - m_BackGroundTop.GetComponent<Renderer> ().bounds.extents.y);
        } else {
            Debug.Log ("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    void InitBackGround() {
        ChangeBackGround (m_BackGroundPrefab);
        //固定StatusBar位置,根据screenTop的值微调
        float screenTop = 6f;
        // Aligns the status bar's top edge with the same top value of 6.
        p_statusBar.transform.position = new Vector3 (0, screenTop - p_statusBar.GetComponent<Renderer> ().bounds.extents.y, 0);
        // Each child of the textures prefab becomes one selectable target look; the box tween
        // children become the box-closing animation frames.
        foreach (Transform children in m_dotCountTexturesPrefab.transform) {
            m_targetTypeIst.Add (children.gameObject);
        }
        foreach (Transform children in m_BoxTweenPrefab.transform) {
            m_BoxTweenIst.Add (children.gameObject);
        }

        m_Wall = Instantiate (m_WallPrefab);
        m_Wall.name = "Wall";
        m_Wall.transform.position = new Vector3 (0, -3f, 0);

        // Container of goal-dot markers. ClearALLTarget does not destroy it, so it persists across
        // tests and InitPritAndAllDot looks its children up only once.
        m_dotCountFunctionGot=Instantiate (m_dotCountFunctionGotPrefab);
        m_dotCountFunctionGot.name="DotCountFunctionGot";
        m_dotCountFunctionGot.transform.position=Vector3.zero;
    }

    /// <summary>
    /// Draws the data for all tests at once. A failed test does not advance m_currentTest, so a
    /// retry rebuilds the same count, sprite and split.
    /// </summary>
    protected override void InitGameVariables () {
        m_currentLevel = GameController.Instance.currentLevel;

        m_objectNumbers = new int[m_maxTest];
        m_spirits = new int[m_maxTest];
        m_invertedOrder = new int[m_maxTest];

        bool IsRnadom = false;
        bool IsRnadomtargetNum = false;
        for (int i = 0; i < m_maxTest; i++) {
            IsRnadom = true;
            while(IsRnadom){
                // Redraws until the value differs from the previous test. For example, a draw of 7
                // after a test with 7 objects is discarded, but 7 after 5 is accepted.
                m_objectNumbersTemp =Random.Range (2,m_maxResult);
                if (i == 0) {
                    m_objectNumbers [i] = m_objectNumbersTemp;
                    IsRnadom = false;
                } else {
                    if (m_objectNumbers [i - 1] != m_objectNumbersTemp) {
                        m_objectNumbers [i] = m_objectNumbersTemp;
                        IsRnadom = false;
                    }
                }
            }

            // Level 1 always uses the last texture child named Brick; if none matches, the index
            // stays 0.
            if (m_currentLevel == 1) {
                for (int m = 0; m < m_targetTypeIst.Count; m++) {
                    if (m_targetTypeIst [m].name.Equals ("Brick")) {
                        m_spirits [i] = m;
                    }
                }
            } else {
                // Other levels pick a random sprite that differs from the previous test's sprite.
                IsRnadomtargetNum = true;
                while (IsRnadomtargetNum) {
                    m_spiritsTemp = Random.Range (0, m_targetTypeIst.Count);
                    if (i == 0) {
                        m_spirits [i] = m_spiritsTemp;
                        IsRnadomtargetNum = false;
                    } else {
                        if (i > 0) {
                            if (m_spirits [i - 1] != m_spiritsTemp) {
                                m_spirits [i] = m_spiritsTemp;
                                IsRnadomtargetNum = false;
                            }
                        }
                    }
                }
            }

            // The int overload excludes its upper bound, so this is 0 or 1; InitPritAndAllDot
            // turns 1 into a swapped up/down split.
            m_invertedOrder [i] = Random.Range (0, 2);
        }
    }

    /// <summary>
    /// Loads the current test's count and split flag, and places the goal dots that InitTarget and
    /// InitBox read.
    /// </summary>
    void InitPritAndAllDot(){
        m_currentNumber = m_objectNumbers [m_currentTest];

        if (m_invertedOrder [m_currentTest] == 1) {
            m_IsInvertedOrder = true;
        } else {
            m_IsInvertedOrder = false;
        }

        // The dot container outlives each test, so its children are found only on the first test.
        if (m_currentTest == 0) {
            m_BoxGoalDot=m_dotCountFunctionGot.transform.Find("BoxGoalDot").gameObject;
            m_EndGoalDot=m_dotCountFunctionGot.transform.Find("EndGoalDot").gameObject;
            m_ErrorGoalDot=m_dotCountFunctionGot.transform.Find("ErrorGoalDot").gameObject;
            m_fixProduceARowDot=m_dotCountFunctionGot.transform.Find("FixProduceARowDot").gameObject;
            m_fixProduceTwoRowUpDot=m_dotCountFunctionGot.transform.Find("FixProduceTwoRowUpDot").gameObject;
            m_fixProduceTwoRowDownDot=m_dotCountFunctionGot.transform.Find("FixProduceTwoRowDownDot").gameObject;
        }
        // Positions are reset on every test, before TargetArrangeClassify copies the row dots'
        // positions and InitBox copies the box dot's position.
        m_BoxGoalDot.transform.localPosition=new Vector3(0,-4.8f,0);
        m_ErrorGoalDot.transform.localPosition=new Vector3(-2f,-4.8f,0);
        m_fixProduceARowDot.transform.localPosition=new Vector3(0,1f,0);
        m_fixProduceTwoRowUpDot.transform.localPosition=new Vector3(0,3f,0);
        m_fixProduceTwoRowDownDot.transform.localPosition=new Vector3(0,-0.5f,0);
    }

    /// <summary>
    /// Builds one test. SetLine reads the object count, and the player placement needs the conveyor
    /// from InitMachine. InitGroup and InitPritAndAllDot must run before InitTarget, which parents
    /// targets to the group and may use the row dots, and InitBox needs the box goal dot.
    /// </summary>
    protected override void BuildSectionUI () {
        // Generate Scene
        float screenTop = 6;
        m_targetSize = 1f;
        m_targetborderY = 1f * m_targetSize;
        m_targetBorderX = 1f * m_targetSize;

        m_buttonName = " ";

        SetLine ();
        InitMachine ();
        p_player.GetComponent<Rigidbody2D> ().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D> ().size=new Vector2(1,2);
        p_player.gameObject.SetActive (false);
        // Starts the player hidden at the far left with its bottom edge 0.1 units below the
        // conveyor's centre height; Finish shows it.
        p_player.transform.position = new Vector3 (-7.5f, m_Machine_Conveyor.transform.position.y + p_player.GetComponent<Renderer> ().bounds.extents.y -0.1f, 0);
        p_player.GetComponent<SpriteRenderer> ().sortingOrder = 20;

        InitGroup ();
        InitPritAndAllDot ();
        InitTarget ();
        InitBox ();
    }

    void InitGroup () {
        m_targetGroup = new GameObject ("TargetGroup");
        m_targetGroup.transform.position = Vector3.zero;
    }

    void InitTarget () {
        // Spawns one copy of this test's sprite per object. All start at the group origin until
        // InitTatgetArrange places them.
        for (int i = 0; i < m_objectNumbers [m_currentTest]; i++) {
            m_target = Instantiate (m_targetTypeIst[m_spirits[m_currentTest]]);
            m_target.transform.parent = m_targetGroup.transform;
            m_target.transform.localScale = new Vector3 (1f * m_targetSize, 1f * m_targetSize, 1f * m_targetSize); ;
            m_target.transform.localPosition = Vector3.zero;
            // Names are unique within a test; repeat detection and m_buttonName both compare by
            // name.
            m_target.name = "target" + i;
            m_target.AddComponent<OnMouseAction> ();
            m_targetIst.Add (m_target);

            // A number label under the target's Panel child, which RightClickEvent and
            // ErrorClickEvent fill on level 1.
            m_targetText = Instantiate (m_textMeshPrefab);
            m_targetText.transform.parent = m_target.transform.Find("Panel");
            m_targetText.GetComponent<TextMesh>().fontSize=45;
            m_targetText.GetComponent<SetSortingOrder>().sortingOrder=26;
            m_targetText.transform.localPosition=Vector3.zero;
            m_targetText.name="Text";
        }
        InitTatgetArrange ();
    }

    void InitTatgetArrange () {
        // Level 0 always scatters randomly. On level 1 with 8 tests, tests 0 to 3 (percentage 0 to
        // 0.375) use the two centred rows spaced 3 units apart, and later tests scatter.
        if (m_currentLevel == 0) {
            // Minimum spacing of 1.5 units on each axis between scattered targets.
            RandomTarget (m_targetIst, m_targetBorderX+0.5f, m_targetborderY+0.5f);
        } else if (m_currentLevel == 1) {
            if (percentage < 0.5f) {
                TargetArrangeClassify (m_targetIst, m_IsInvertedOrder);
                ArrangeTarget (m_fixProduceTwoRowUpIst, 3f, true);
                ArrangeTarget (m_fixProduceTwoRowDownIst, 3f, true);
            } else {
                RandomTarget (m_targetIst, m_targetBorderX+0.5f, m_targetborderY+0.5f);
            }
        }
    }

    void InitMachine () {
        m_Machine = Instantiate (m_MachinePrefab);
        m_Machine.name = "Machine";

        m_Machine_Wheel = m_Machine.transform.Find ("Wheel").gameObject;
        m_Machine_Conveyor = m_Machine.transform.Find ("Conveyor").gameObject;

        // Lifts the machine so that the wheel's lower edge rests on y = -6.
        m_Machine.transform.position = new Vector3 (0, -6 + m_Machine_Wheel.GetComponent<SpriteRenderer> ().bounds.extents.y, 0);
    }

    void InitBox () {
        // Sets up the box at the box goal dot. Its Target child gets a one-cycle, 8 fps frame
        // animation that stays disabled until CloseBox.
        m_Box=Instantiate(m_BoxPrefab);
        m_Box.name="Box";
        m_Box.transform.position=m_BoxGoalDot.transform.position;

        m_Box.transform.Find("Target").gameObject.AddComponent<SpriteAnimator>();
        m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().sprites=new Sprite[m_BoxTweenIst.Count];
        for(int i=0;i<m_BoxTweenIst.Count;i++){
            m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().sprites[i]=m_BoxTweenIst[i].GetComponent<SpriteRenderer>().sprite;
        }
        m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().framesPerSecond=8;
        m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().totalCycles=1;
        m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().enableAnimation=false;
    }

    /// <summary>
    /// Splits the list at count / 2 using integer division, then stacks each half on its row dot
    /// for ArrangeTarget to spread. For 7 targets the first 3 go up and the last 4 go down, or down
    /// and up when IsBool is true.
    /// </summary>
    void TargetArrangeClassify (List<GameObject> Ist, bool IsBool) {
        int _targetNum = Ist.Count;
        targetNumHalf = _targetNum / 2;

        if (!IsBool) {

            for (int i = 0; i < targetNumHalf; i++) {
                m_fixProduceTwoRowUpIst.Add (Ist [i]);
                // The dot's world position is written as a local position, which matches because
                // the target group sits at the origin.
                Ist [i].transform.localPosition = m_fixProduceTwoRowUpDot.transform.position;
            }
            for (int i = targetNumHalf; i < Ist.Count; i++) {
                m_fixProduceTwoRowDownIst.Add (Ist [i]);
                Ist [i].transform.localPosition = m_fixProduceTwoRowDownDot.transform.position;
            }

        } else {

            for (int i = 0; i < targetNumHalf; i++) {
                m_fixProduceTwoRowDownIst.Add (Ist [i]);
                Ist [i].transform.localPosition = m_fixProduceTwoRowDownDot.transform.position;
            }
            for (int i = targetNumHalf; i < Ist.Count; i++) {
                m_fixProduceTwoRowUpIst.Add (Ist [i]);
                Ist [i].transform.localPosition = m_fixProduceTwoRowUpDot.transform.position;
            }
        }
    }

    /// <summary>
    /// Expects all items to share one starting point and spreads them horizontally Objdistance
    /// apart. Positions are read in world space and written in local space, which agree while the
    /// parent is at the origin.
    /// </summary>
    void ArrangeTarget (List<GameObject> Ist, float Objdistance, bool IsAllTargetCentre) {
        if (Ist.Count > 0) {
            // Chain mode: each item is placed one step to the right of the previous one, starting
            // from the first item's position.
            if (!IsAllTargetCentre) {
                for (int i = 1; i < Ist.Count; i++) {
                    Ist [i].transform.position = Ist [i - 1].transform.position + Objdistance * new Vector3 (1, 0, 0);
                }
            } else {
                //奇数
                if(Ist.Count==1){
                    // A single item stays where it is.
                    return;
                }else if (Ist.Count % 2 == 0) {
                    //偶数
                    float distance_0 = Objdistance / 2;
                    // Even count: the two middle items move half a step apart and the others
                    // follow outward. With 4 items and a step of 3, indexes 1 and 0 shift by -1.5
                    // and -4.5, and indexes 2 and 3 shift by +1.5 and +4.5.
                    for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
                        if (i == Ist.Count / 2 - 1) {
                            Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x - distance_0, Ist [Ist.Count / 2 - 1].transform.position.y, Ist [Ist.Count / 2 - 1].transform.position.z);
                            distance_0 = distance_0 + Objdistance;
                        } else {
                            Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - distance_0, Ist [i].transform.position.y, Ist [i].transform.position.z);
                            distance_0 = distance_0 + Objdistance;
                        }

                    }
                    float distance_1 = Objdistance / 2;
                    for (int i = Ist.Count / 2; i < Ist.Count; i++) {
                        if (i == Ist.Count / 2) {
                            Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x + distance_1, Ist [Ist.Count / 2].transform.position.y, Ist [Ist.Count / 2].transform.position.z);
                            distance_1 = distance_1 + Objdistance;
                        } else {
                            Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + distance_1, Ist [i].transform.position.y, Ist [i].transform.position.z);
                            distance_1 = distance_1 + Objdistance;
                        }
                    }

                } else {

                    // Odd count: the middle item, at index Count / 2, stays put. With 5 items and
                    // a step of 3, indexes 1 and 0 shift by -3 and -6, and indexes 3 and 4 shift
                    // by +3 and +6.
                    float distance_0 = Objdistance;
                    for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
                        Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - distance_0, Ist [i].transform.position.y, Ist [i].transform.position.z);
                        distance_0 = distance_0 + Objdistance;
                    }
                    float distance_1 = Objdistance;
                    for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++) {
                        Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + distance_1, Ist [i].transform.position.y, Ist [i].transform.position.z);
                        distance_1 = distance_1 + Objdistance;
                    }
                }
            }
        } else {
            Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// Rejection sampling: each target draws candidates until one overlaps no earlier target.
    /// Positions are applied only after all of them are chosen.
    /// </summary>
    void RandomTarget (List<GameObject> Ist, float X_Interval, float Y_Interval) {
        float[] _positionX = new float[Ist.Count];
        float[] _positionY = new float[Ist.Count];
        bool IsRandom = false;

        for (int i = 0; i < Ist.Count; i++) {
            IsRandom = true;
            while (IsRandom) {
                m_IsAccord = true;
                bool _IsPositionX = true;
                bool _IsPositionY = true;
                m_positionXTemp = Random.Range (-6f, 6f);
                // One float argument selects the float overload, so y lies between -1 and 2.85,
                // above the box and machine.
                m_positionYTemp = Random.Range (-1, 2.85f);

                if (i == 0) {
                    _positionX [i] = m_positionXTemp;
                    _positionY [i] = m_positionYTemp;
                    IsRandom = false;
                } else {
                    if(i>0){
                        for (int j = 0; j < i; j++) {
                            // A candidate conflicts with an earlier point only if it is within the
                            // interval on both axes. Being far enough apart on either axis is
                            // enough.
                            if(!((_positionX[j]+X_Interval<m_positionXTemp)||(_positionX[j]-X_Interval>m_positionXTemp))){
                                _IsPositionX=false;
                            }
                            if(!((_positionY[j]+Y_Interval<m_positionYTemp)||(_positionY[j]-Y_Interval>m_positionYTemp))){
                                _IsPositionY=false;
                            }

                            if(!_IsPositionX && !_IsPositionY){
                                m_IsAccord=false;
                                break;
                            }else{
                                _IsPositionX=true;
                                _IsPositionY=true;
                            }
                        }
                    }

                    if (m_IsAccord) {
                        _positionX [i] = m_positionXTemp;
                        _positionY [i] = m_positionYTemp;
                        IsRandom = false;
                    }
                }
            }
        }
        for (int i = 0; i < Ist.Count; i++) {
            Ist [i].transform.position = new Vector3 (_positionX [i], _positionY [i], 0);
        }
    }

    void SetLine () {
        // With n objects the live line needs n clicked points plus the trailing pointer point.
        m_linePosCound = m_objectNumbers [m_currentTest] + 1;
        VectorLine.Destroy (ref m_line);
        // Starts each test with a fresh, empty continuous line; the first click adds its first
        // point in Update.
        m_line = new VectorLine ("line", new List<Vector2> (), p_defaultMaterial, 0.05f, LineType.Continuous, Joins.Fill);
        m_line.color = m_LineColor;
        m_line.drawTransform = this.transform;
    }

    /// <summary>
    /// Draws one segment between the last two objects in the list, replacing every finished
    /// segment, so the list needs at least two entries.
    /// </summary>
    void SetLineTwoDot (List<GameObject> objList) {

        ClearLine ();

        m_linePos [0] = new Vector2 (objList [objList.Count - 2].transform.position.x, objList [objList.Count - 2].transform.position.y);
        m_linePos [1] = new Vector2 (objList [objList.Count - 1].transform.position.x, objList [objList.Count - 1].transform.position.y);

        m_line = new VectorLine ("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
        m_line.drawTransform = this.transform;
        m_line.color = m_LineColor;
        m_line.Draw ();
        m_listLines.Add (m_line);

        if (GameObject.Find ("VectorCanvas")) {
            GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
            GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingLayerName ="Default";
            GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingOrder = 20;
        }
    }

    /// <summary>
    /// Replaces the finished segments with one discrete segment per consecutive pair. For 4 clicks
    /// that is 3 segments, and a list with fewer than two entries draws none.
    /// </summary>
    void SetLineAllDot (List<GameObject> objList) {
        ClearLine ();

        for (int i = 1; i < objList.Count; i++) {
            m_linePos [0] = new Vector2 (objList [i - 1].transform.position.x, objList [i - 1].transform.position.y);
            m_linePos [1] = new Vector2 (objList [i].transform.position.x, objList [i].transform.position.y);

            m_line = new VectorLine ("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = this.transform;
            m_line.color = m_LineColor;
            m_line.Draw ();
            m_listLines.Add (m_line);
        }

        if (GameObject.Find ("VectorCanvas")) {
            GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
            GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingLayerName ="Default";
            GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingOrder = 20;
        }
    }

    void ClearLine () {
        // Destroys every finished segment and empties the list so the next redraw starts clean.
        VectorLine.Destroy (m_listLines);
        m_listLines.Clear ();
    }

    /// <summary>
    /// Restarts the current test without advancing it; it is ignored while the completion animation
    /// runs.
    /// </summary>
    void RedoCurrentTest () {
        if (!m_duringAnimation) {
            ChangeiOSConfirmButton (false);
            m_currentTestIsCorrect = false;
            NewTest ();
        }
    }

    /// <summary>
    /// Touch flow: a target is armed on down, disarmed on exit and counted on up. An accidental
    /// drag off a target therefore does not count it.
    /// </summary>
    void iOSMouseActions (GameObject sender, string eventString) {
        switch (eventString) {
        case "enter":
            break;
        case "exit":
            // The rim is hidden only if the finger leaves the same target it pressed.
            if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_currentClickSendr.transform.Find ("Target").gameObject.activeSelf) {
                if (sender == m_IsTouchClick) {
                    m_IsTouchClick = null;
                    m_currentClickSendr.transform.Find ("Rim").gameObject.SetActive (false);
                }
            }
            break;
        case "down":
            // A press on the confirm button needs no target handling here.
            if (sender == p_iOSConfirmButton) {

            } else {
                m_IsTwoClick = false;
                if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_currentClickSendr.transform.Find ("Target").gameObject.activeSelf) {
                    m_IsTouchClick = sender;
                    m_currentClickSendr.transform.Find ("Rim").gameObject.SetActive (true);
                }
            }

            break;
        case "up":
            // Same counting path as a mouse down on desktop, but gated on the press having stayed
            // on a target.
            if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_buttonName != m_currentClickSendr.name) {
                if(m_IsTouchClick!= null){
                	JudgeRepeatClick();

                    if (!m_IsTwoClick) {
                        RightClickEvent ();
                    } else {
                        ErrorClickEvent ();
                    }
                    m_buttonName = m_currentClickSendr.name;
                    // Completion is judged on the number of clicks, repeats included, not on
                    // distinct targets; the correctness check happens later in InvokeFinish.
                    if (m_selectedNum == m_objectNumbers [m_currentTest]) {
                        EndClickEvent ();
                        if (m_currentLevel == 1) {
                            ShowBackdrop ();
                        }
                        CorrectLine ();
                        m_duringAnimation = true;
                    }
                }
            }

            break;
        }
    }

    /// <summary>
    /// Entry point for pointer events; it filters them, records the sender, then routes the event
    /// to the touch or desktop handling.
    /// </summary>
    protected override void MouseActions (GameObject sender, string eventString) {
        // No input is accepted while the result animation plays.
        if (m_duringAnimation) {
            return;
        }
        base.MouseActions (sender, eventString);
        if (p_blocked) {
            return;
        }
        //获取点击的按钮
        if (sender == p_redo && eventString == "down") {
            RedoCurrentTest ();
        }

        // Status-bar buttons are handled by the base class and never become the current target.
        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }

        // Excluding the confirm button keeps it from replacing the target that the touch handler
        // is tracking.
        if (sender != p_iOSConfirmButton) {
            m_currentClickSendr = sender;
            m_m_currentClickSendrPos=sender.transform.position;
        }

        //区分不同类型的点击方式
        if (ResourceManager.Instance.isTablet) {
            iOSMouseActions (sender, eventString);
        } else {
            switch (eventString) {
            case "enter":
                // Entering a new object clears the repeat flag before the next down judges it.
                m_IsTwoClick = false;

                if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_currentClickSendr.transform.Find ("Target").gameObject.activeSelf) {
                    m_currentClickSendr.transform.Find ("Rim").gameObject.SetActive (true);
                }
                break;
            case "exit":
                if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_currentClickSendr.transform.Find ("Target").gameObject.activeSelf) {
                    m_currentClickSendr.transform.Find ("Rim").gameObject.SetActive (false);
                }
                break;
            case "down":
                // Only objects parented to TargetGroup count, and never the same target twice in a
                // row.
                if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_buttonName != m_currentClickSendr.name) {
                    JudgeRepeatClick ();

                    if (!m_IsTwoClick) {
                        RightClickEvent ();
                    } else {
                        ErrorClickEvent ();
                    }
                    m_buttonName = m_currentClickSendr.name;

                    // Last click: EndClickEvent schedules the packing animation, ShowBackdrop
                    // reveals results on level 1, CorrectLine swaps the live line for per-pair
                    // segments, and input is locked.
                    if (m_selectedNum == m_objectNumbers [m_currentTest]) {
                        EndClickEvent ();
                        if (m_currentLevel == 1) {
                            ShowBackdrop ();
                        }
                        CorrectLine ();
                        m_duringAnimation = true;
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Scans the distinct-click list by name. Because repeats are never added there, at most one
    /// entry matches and its index is stored. It never clears the flag itself.
    /// </summary>
    void JudgeRepeatClick () {
        for (int i = 0; i < m_targetArrangeIst.Count; i++) {
            if (m_currentClickSendr.name == m_targetArrangeIst [i].name) {
                m_IsTwoClick = true;
                m_IsTwoClickNum = i;
            }
        }
    }

    /// <summary>
    /// Counts a first-time click. Level 0 reveals the target's sprite and dot. Level 1 shows the
    /// running number instead, which leaves the player counting by numbers only.
    /// </summary>
    void RightClickEvent () {
        if (m_currentLevel == 0) {
            m_currentClickSendr.transform.Find ("Rim").gameObject.SetActive (false);
            m_currentClickSendr.transform.Find ("Target").gameObject.SetActive (true);
            m_currentClickSendr.transform.Find ("Dot").gameObject.SetActive (true);
            m_selectedNum += 1;
        } else if (m_currentLevel == 1) {
            m_currentClickSendr.transform.Find ("Rim").gameObject.SetActive (false);
            m_selectedNum += 1;
            // The label shows the running count; for example, the third click shows 3.
            m_currentClickSendr.transform.Find ("Panel").transform.Find ("Text").GetComponent<TextMesh> ().text = m_selectedNum.ToString ();
            // A visible panel is animated from full alpha back to its current colour; otherwise it
            // is switched on and faded to transparent over one second.
            if (m_currentClickSendr.transform.Find ("Panel").gameObject.activeSelf) {
                iTween.ColorFrom (m_currentClickSendr.transform.Find ("Panel").gameObject, iTween.Hash ("a", 1, "time", 1));
            } else {
                m_currentClickSendr.transform.Find ("Panel").gameObject.SetActive (true);
                iTween.ColorTo (m_currentClickSendr.transform.Find ("Panel").gameObject, iTween.Hash ("a", 0, "time", 1));
            }
        }

        // Added to both lists and m_IsAdd is raised, so Update extends the live line to this
        // target.
        m_targetArrangeIst.Add (m_currentClickSendr);
        m_targetArrangeLineIst.Add (m_currentClickSendr);

        m_IsAdd = true;
    }

    /// <summary>
    /// Counts a repeat click. It still advances m_selectedNum, so every repeat leaves one target
    /// uncounted when input ends.
    /// </summary>
    void ErrorClickEvent () {
        if (m_currentLevel == 0) {
            m_currentClickSendr.transform.Find ("Rim").gameObject.SetActive (false);
            m_currentClickSendr.transform.Find ("Error").gameObject.SetActive (true);

            m_selectedNum += 1;
        } else if (m_currentLevel == 1) {
            m_currentClickSendr.transform.Find ("Rim").gameObject.SetActive (false);
            m_selectedNum += 1;
            m_currentClickSendr.transform.Find ("Panel").transform.Find ("Text").GetComponent<TextMesh> ().text = m_selectedNum.ToString ();
            if (m_currentClickSendr.transform.Find ("Panel").gameObject.activeSelf) {
                iTween.ColorFrom (m_currentClickSendr.transform.Find ("Panel").gameObject, iTween.Hash ("a", 1, "time", 1));
            } else {
                m_currentClickSendr.transform.Find ("Panel").gameObject.SetActive (true);
                iTween.ColorTo (m_currentClickSendr.transform.Find ("Panel").gameObject, iTween.Hash ("a", 0, "time", 1));
            }
        }

        // Stores the index of the earlier click of this target. The repeat goes only to the line
        // list, so the drawn line returns to it.
        m_ErrorIst.Add (m_IsTwoClickNum);
        m_targetArrangeLineIst.Add (m_currentClickSendr);

        m_IsAdd = true;
    }

    /// <summary>
    /// Clears the request raised by the final click so that Update does not extend the live line,
    /// then starts packing after one second.
    /// </summary>
    void EndClickEvent () {
        m_IsAdd = false;
        Invoke ("ClickComplete", 1);
    }

    /// <summary>
    /// Level 1 reveal: every counted target shows its sprite and dot. Targets whose index is in
    /// m_ErrorIst, meaning they were clicked again later, show their error sprite instead.
    /// </summary>
    void ShowBackdrop () {
        for (int i = 0; i < m_targetArrangeIst.Count; i++) {
            m_targetArrangeIst [i].transform.Find ("Target").gameObject.SetActive (true);
            m_targetArrangeIst [i].transform.Find ("Dot").gameObject.SetActive (true);

            for (int j = 0; j < m_ErrorIst.Count; j++) {
                if (i == m_ErrorIst [j]) {
                    m_targetArrangeIst [i].transform.Find ("Target").gameObject.SetActive (false);
                    m_targetArrangeIst [i].transform.Find ("Error").gameObject.SetActive (true);
                }
            }
        }
    }
    /// <summary>
    /// Switches Update from the rubber band to redrawing the finished segments, and removes the
    /// live line.
    /// </summary>
    void CorrectLine () {
        m_IsEndLien = true;
        m_IsLine = false;
        m_line.points2.Clear ();
        VectorLine.Destroy (ref m_line);
    }

    /// <summary>
    /// Stops the segment redraw, clears the lines and hides the markers before sending the counted
    /// targets to the box.
    /// </summary>
    void ClickComplete () {
        m_IsEndLien = false;
        ClearLine ();
        for (int i = 0; i < m_targetArrangeIst.Count; i++) {
            m_targetArrangeIst [i].transform.Find ("Bubble").gameObject.SetActive (false);
            m_targetArrangeIst [i].transform.Find ("Dot").gameObject.SetActive (false);
        }
        StartCoroutine (MoveTargetList (m_targetArrangeIst, m_Box.transform.Find ("Dot").gameObject, true));
    }

    /// <summary>
    /// Waits one second, then moves each target to the destination. With the stagger flag set, each
    /// move reports its index to HideTarget when it completes.
    /// </summary>
    IEnumerator MoveTargetList (List<GameObject> Ist, GameObject to, bool IsRandom) {
        yield return new WaitForSeconds (1);
        for (int i = 0; i < Ist.Count; i++) {
            if (IsRandom) {
                // Move times grow with the index, 0.5 + 0.1 * i, so later targets arrive later;
                // with 10 targets the last takes 1.4 seconds.
                iTween.MoveTo (Ist [i], iTween.Hash ("x", to.transform.position.x, "y", to.transform.position.y, "time", 0.5f + 0.1f * i, "easetype", iTween.EaseType.linear, "oncomplete", "HideTarget", "oncompleteparams", i, "oncompletetarget", this.gameObject));
            } else {
                iTween.MoveTo (Ist [i], iTween.Hash ("x", to.transform.position.x, "y", to.transform.position.y, "time", 1));
            }
        }
    }

    /// <summary>
    /// Hides each target as it reaches the box. The last index arrives last because it has the
    /// longest move time, and it triggers closing the box.
    /// </summary>
    void HideTarget (int Obj) {
        m_targetArrangeIst [Obj].SetActive (false);
        if (Obj == m_targetArrangeIst.Count - 1) {
            Invoke ("CloseBox", 0.5f);
        }
    }

    /// <summary>
    /// Plays the box-closing frames once, then starts the conveyor one second later.
    /// </summary>
    void CloseBox () {
        m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().enableAnimation=true;
        Invoke ("MoveMachine", 1);
    }

    /// <summary>
    /// The box label shows the distinct targets counted. For example, 6 clicks with 1 repeat show
    /// 5.
    /// </summary>
    void MoveMachine () {
        m_Box.transform.Find ("Panel").gameObject.SetActive (true);
        m_Box.transform.Find("Panel/Text").GetComponent<TextMesh>().text=(m_selectedNum-m_ErrorIst.Count).ToString();
        // The conveyor, the hidden counted targets and the box all move 11 units right at the same
        // speed and delay, so they travel together.
        iTween.MoveBy (m_Machine_Conveyor, iTween.Hash ("x", 11, "speed", 4, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        for (int i = 0; i < m_targetArrangeIst.Count; i++) {
            iTween.MoveBy (m_targetArrangeIst [i], iTween.Hash ("x", 11, "speed", 4, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        }
        // Only the box's move reports completion, and that callback continues the sequence.
        iTween.MoveBy (m_Box, iTween.Hash ("x", 11, "speed", 4, "delay", 0.5f, "easetype", iTween.EaseType.linear,"oncomplete", "InvokeFinish","oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// A test passes only if the distinct targets equal the object count, which means no target was
    /// clicked twice.
    /// </summary>
    void InvokeFinish(){
    	if (m_objectNumbers[m_currentTest]!=m_targetArrangeIst.Count) {
    		m_currentTestIsCorrect=false;
    	}else{
    		m_currentTestIsCorrect=true;
    	}
        if (m_ErrorIst.Count > 0) {
            SurplusTarget ();
            // Uncounted targets drop onto the conveyor surface, and the longer delay before Finish
            // lets that drop play.
            for (int i = 0; i < m_SurplusTarget.Count; i++) {
                m_SurplusTarget [i].transform.Find ("Bubble").gameObject.SetActive (false);
                iTween.MoveTo (m_SurplusTarget [i], iTween.Hash ("y", m_Machine_Conveyor.transform.position.y+m_SurplusTarget[i].transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
            Invoke ("Finish", 2);
        } else {
            Invoke ("Finish", 0.5f);
        }
    }

    /// <summary>
    /// Counted targets were deactivated in HideTarget, so the targets still active are exactly the
    /// ones left uncounted.
    /// </summary>
    void SurplusTarget () {
   
        for (int i = 0; i < m_targetIst.Count; i++) {
            if (m_targetIst[i].activeSelf) {
                m_SurplusTarget.Add (m_targetIst [i]);
            }
        }
    }

    /// <summary>
    /// Reorders the given list in place by ascending x and returns its leftmost item; the list must
    /// not be empty.
    /// </summary>
    GameObject ErrorIstSort(List<GameObject> Ist){
        for (int i = 0; i < Ist.Count; i++) {
            for (int j =i; j < Ist.Count; j++) {
                if (Ist [i].transform.position.x > Ist [j].transform.position.x) {
                    GameObject tempTarget =Ist[i];
                    Ist [i] =Ist[j];
                    Ist [j] = tempTarget;
                }
            }
        }
        return Ist [0];
    }

    /// <summary>
    /// Shows the player and scores the test. Only a pass advances m_currentTest, so a failed test
    /// is rebuilt with the same data.
    /// </summary>
    void Finish () {
        m_IsEndLien = false;
        ClearLine ();
        p_player.SetActive (true);
        if (m_currentTestIsCorrect) {
            m_currentTest = m_currentTest + 1;
            // For example, after the third pass of 8 tests, percentage is 3 / 8 = 0.375.
            percentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess ();
            UpdateStatusBarOnSuccess (percentage);
        } else {
            UpdatePlayerOnSuccess ();
            p_beaconMiddle.SetActive (true);
            FailedEffect ();
            UpdateStatusBarOnFailure ();
        }
    }

    /// <summary>
    /// On failure the beacon marks the leftmost uncounted target, using this object's y and z. If
    /// there were no repeat clicks, it goes to the origin.
    /// </summary>
    void FailedEffect () {
        if (m_ErrorIst.Count > 0) {
            p_beaconMiddle.transform.position = new Vector3 (ErrorIstSort (m_SurplusTarget).transform.position.x,transform.position.y ,transform.position.z);
        } else {
            p_beaconMiddle.transform.position = new Vector3 (0, 0, 0);
        }
    }

    /// <summary>
    /// Destroying the target group also removes every target parented to it. The lists are emptied
    /// so the next build starts from zero.
    /// </summary>
    void ClearALLTarget () {
        if (m_Box!=null) {
            Destroy (m_Box);
        }
        if (m_Machine != null) {
            Destroy (m_Machine);
        }
        if (m_targetGroup != null) {
            Destroy (m_targetGroup);
        }
        m_LinePictureIst.Clear ();

        m_fixProduceTwoRowUpIst.Clear ();
        m_fixProduceTwoRowDownIst.Clear ();
        m_targetIst.Clear ();
        m_targetArrangeIst.Clear ();
        m_targetArrangeLineIst.Clear ();
        m_ErrorIst.Clear ();
        m_SurplusTarget.Clear ();
    }

    /// <summary>
    /// Rebuilds the current test from scratch. The flags reset here are the ones Update, the click
    /// handlers and the completion chain rely on to start in their initial state.
    /// </summary>
    protected override void NewTest () {
        ClearALLTarget ();
        m_duringAnimation = false;
        m_addLine = false;
        m_IsAllLine = true;
        m_IsLine = true;

        m_IsAdd = false;
        m_IsiosAddline=false;
        m_IsiosSetLine = false;
        m_selectedNum = 0;
        m_IsTwoClickNum = 0;
        m_IsTouchClick = null;
        BuildSectionUI ();
    }
}
