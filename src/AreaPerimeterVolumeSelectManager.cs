/*
 * Runs a seven-round Unity exercise in which the player finds the perimeter, area or volume of a
 * labelled figure. Depending on the round, the player drags a ruler, types a two-digit number,
 * picks squares or cubes, or first chooses which quantity is asked. Start loads prefabs, sets
 * fonts and plans every round. BuildSectionUI then builds one round from the plan arrays indexed
 * by m_currentTest. Input comes through MouseActions, its tablet branch iOSMouseActions and an
 * OnGUI double-click, and each check runs as chained iTween callbacks and Invoke calls. Every
 * ending passes through InvokeFinish and Finish, and NewTest clears the scene and rebuilds it.
 */
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
using UnityEngine;

/// <summary>
/// All of the section's state lives in fields. The prefabs and the shape lists taken from them last
/// for the whole section. The plan arrays are filled once by InitGameVariables. The scene objects
/// and per-round flags are rebuilt by BuildSectionUI and torn down by ClearALLTarget and NewTest.
/// </summary>
public class AreaPerimeterVolumeSelectManager : SectionManager
{
    
    /// <summary>
    /// Most branches of MouseActions, iOSMouseActions, ButtonClick and ClickBackspace decide what
    /// was touched by reading this object's own name or its parent's name. Those names therefore
    /// act as the routing keys for all input in the section.
    /// </summary>
    private GameObject m_buttonName;

    /// <summary>
    /// Holds the round's chosen count. For picking it is the 1-based name of the last picked square
    /// or cube, and for typed entry it is tens * 10 + units. HideUnnecessaryTarget, TidyRightTarget
    /// and EndJudge_AreaVolume all read it, and NewTest resets it to 0.
    /// </summary>
    private int m_buttonNumber = 0;
    /// <summary>
    /// The units and tens digits of a typed entry are kept apart until ButtonClick combines them. A
    /// backspace does not clear them. It only lets the next press overwrite the tens digit.
    /// </summary>
    private int m_buttonOneNumber = 0;
    private int m_buttonTenNumber = 0;
    /// <summary>
    /// The object name of the clicked type button, kept so that ProduceTypeText can still read it
    /// when Invoke runs it one second later.
    /// </summary>
    private string m_ClickNumber;

    private bool m_ISNUMBERBUTTON;
    private bool m_BACKSPACE;
    private bool m_TYPEBUTTON;
    /// <summary>
    /// On tablets exactly one of m_ISPREIMTER, m_ISAREA and m_ISVOLUME is raised whenever a
    /// selection is made. The confirm button's "down" branch tests them in that order to decide
    /// which check to start, and NewTest lowers all three.
    /// </summary>
    private bool m_ISPREIMTER;
    private bool m_ISAREA;
    private bool m_ISVOLUME;

    /// <summary>
    /// The button currently held on a tablet, or null when no press is pending. The "exit" and "up"
    /// branches act only when the event's button equals this one.
    /// </summary>
    private GameObject m_IsClickButton;

    /// <summary>
    /// Selects a layout branch. The six-argument ArrangeTarget handles only the MoreRow members,
    /// the four-argument one only the OneRow members, and CentreArrangeTarget only the Centre
    /// members. Passing any other value leaves positions unchanged.
    /// </summary>
    private enum ArrangeType
    {
        OneRowRandomNumHorizontal,
        OneRowRandomNumVertical,
        CentreArrangeHorizontal,
        CentreArrangeVertical,
        MoreRowFixedNumHorizontal,
        MoreRowFixedNumVertical
    }

    /// <summary>
    /// A length in ruler units: the ball reading in measure mode, or the typed number in typed
    /// mode. Locals also named Num in InitGameVariables, TidyRightTarget and EndJudge_AreaVolume
    /// shadow this field, so only perimeter code reads it.
    /// </summary>
    private float Num = 0.0f;

    /// <summary>
    /// The number of rounds. It sizes every plan array and divides m_currentTest to give the
    /// progress passed to UpdateStatusBarOnSuccess.
    /// </summary>
    private int m_maxTest = 7;

    /// <summary>
    /// Copied from GameController in InitAllfont, which Start runs before InitGameVariables. Only
    /// the values 0 to 4 get a plan in InitGameVariables.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// The index into every per-round array. Finish increments it only on a correct answer, so
    /// after the last success it equals m_maxTest, which OnGUI checks before indexing.
    /// </summary>
    private int m_currentTest;

    /// <summary>
    /// Every result path writes this before reaching InvokeFinish, and Finish reads it to choose
    /// between the success and failure branches. RedoCurrentTest sets it to false.
    /// </summary>
    private bool m_currentTestIsCorrect;

    // 防气泡提示与动画冲突设计
    private bool m_duringAnimation;


    /// <summary>
    /// One slot per round, all indexed by m_currentTest. They are never rewritten after Start, so a
    /// failure or a redo replays the same quantity, mode and shape.
    /// </summary>
    private int[] m_LevelTypes;
    private int[] m_OperateTypes;
    /// <summary>
    /// Only rounds in mode 3 get a list here, and the other slots stay null. InitSelectTypeButton,
    /// the only reader, is called only in mode 3.
    /// </summary>
    private List<int>[] m_SelectTypes;
    /// <summary>
    /// 3 for a triangle or 4 for a quadrilateral in perimeter rounds. Area and volume rounds leave
    /// it at 0, so every test for 3 or 4 is skipped for them.
    /// </summary>
    private int[] m_TargetTypes;
    /// <summary>
    /// An index into the shape list that matches the round's quantity and, for perimeter, its side
    /// count. The same number points at different prefabs in different lists.
    /// </summary>
    private int[] m_Objects;
    /// <summary>
    /// A scratch draw used while searching for a shape index that differs from the previous
    /// round's.
    /// </summary>
    private int m_ObjectsTemp;
    /// <summary>
    /// Set to 1 only once a ruler has been built, by InvokeType or RightSelectTypeText. OnGUI
    /// listens for the double-click only while it is 1, and NewTest resets it to 0.
    /// </summary>
    private int m_CurrentOperateTypes;
    

    /// <summary>
    /// m_countDotCound bounds how many sides AddStartMoveDot chains. m_linePosCound is the point
    /// count at which SetMoveLine stops appending new corners.
    /// </summary>
    private int m_countDotCound;
    private int m_linePosCound;
    /// <summary>
    /// The number of AddStartMoveDot calls in this trace: 1 after the first side starts, then one
    /// more for each finished side. LineTween picks which side to walk from it.
    /// </summary>
    private int m_countDot = 0;
    /// <summary>
    /// The Vectrosity line for the traced outline. SetLine creates it when tracing starts, and
    /// ClearALLTarget destroys it with its canvas.
    /// </summary>
    private VectorLine m_line;
    /// <summary>
    /// Raised once the expected number of corners is in m_line. From then on the last point only
    /// follows the tracer. SetLine lowers it again.
    /// </summary>
    private bool m_addLine;
    /// <summary>
    /// Turns on the per-frame line update in SetMoveLine. MeasureLineMoveAfter raises it, and
    /// GreaterThan and NewTest lower it.
    /// </summary>
    private bool m_IsLine = false;
    /// <summary>
    /// A one-shot request from AddStartMoveDot to append the tracer's current position on the next
    /// frame.
    /// </summary>
    private bool m_IsAdd = false;
    private bool m_IsRepeat = false;
    /// <summary>
    /// Stays true while the measured bar still has length. SmallerThan clears it, which freezes the
    /// drawn line and stops AddStartMoveDot from chaining further sides.
    /// </summary>
    private bool m_IsLessLine = true;


    private bool m_IsMDoubleClick;
    /// <summary>
    /// Raised by DoubleClickAfter and tested in OnGUI. NewTest lowers it for the next round.
    /// </summary>
    private bool m_IsAllowDoubleClick;
    /// <summary>
    /// False while the tens digit is expected and true while the units digit is expected.
    /// ButtonClick raises it and ClickBackspace lowers it.
    /// </summary>
    private bool m_IsStartOneNum = false;
    private bool m_IsStartTenNum = false;
    private bool m_IsBUTTON;
    private bool m_IsBACKSPACE;

    /// <summary>
    /// Seconds taken to trace the whole perimeter. Each side's tween and bar shrink take that
    /// side's share of this time, so changing the value rescales the whole trace evenly.
    /// </summary>
    private float m_drawLineTime = 5f;

    /// <summary>
    /// Combined with the text's font size to shift the tens digit left of the fill centre. A size
    /// of 35 would give a shift of 0.55 * 35 / 100 / 2 ≈ 0.096.
    /// </summary>
    private float m_TextSpacing = 0.55f;

    /// <summary>
    /// The number of type buttons and the range of the shuffled order. It must not exceed the child
    /// count of the SelectButtonType prefab, because InitSelectTypeButton indexes
    /// m_SelectButtonTypeIst with the shuffled values.
    /// </summary>
    private int m_SelectButtonTypeMax = 3;

    /// <summary>
    /// The uniform scale of the picking cubes, also used as their spacing in ArrangeTarget and
    /// ArrangeVolumeTarget.
    /// </summary>
    private float m_VolumeSize = 1;
    /// <summary>
    /// The isometric depth step from one cube to the next along the third dimension.
    /// ArrangeVolumeTarget applies it negated, and MoveSelectTarget_Volume adds it back to place
    /// the first slot.
    /// </summary>
    private Vector2 m_VolumeArrangeOffset = new Vector2(0.41f, 0.23f);

    /// <summary>
    /// Prefab references loaded in LoadAssetBundle. InitAllfont changes several of them in place,
    /// so every later Instantiate copies those font settings.
    /// </summary>
    private GameObject m_TextMeshPrefab;
    private GameObject m_fixRulerPrefab;
    private GameObject m_MonsterPrefab;
    private GameObject m_MonsterTweenPrefab;
        
    private GameObject m_measureBallPrefab;
    private GameObject m_measureLinePrefab;
    private GameObject m_GroundPrefab;
    private GameObject m_perimeterFunctionGotPrefab;
    private GameObject m_perimeterQuadrilateralPrefab;
    private GameObject m_perimeterTrilateralPrefab;
    private GameObject m_AreaQuadrilateralPrefab;
    private GameObject m_AreaSelectTargetPrefab;
    private GameObject m_SelectButtonTypePrefab;
    private GameObject m_VolumeQuadrilateralPrefab;
    private GameObject m_VolumeSelectTargetPrefab;
    private GameObject m_TopPanelPrefab;
    private GameObject m_PerimeterTenFillPrefab;
    private GameObject m_PerimeterTenSelectButtonPrefab;
    private GameObject m_EquationTypePrefab;
    private GameObject m_NumberPanelPrefab;
    private GameObject m_TargetDotPrefab;


    /// <summary>
    /// The most recently instantiated slot marker. m_TargetDotIst holds all of them.
    /// </summary>
    private GameObject m_TargetDot;
    private GameObject m_TextMesh;
    private GameObject m_EquationType;
    private GameObject m_perimeterGround;


    /// <summary>
    /// Created once in InitBackGround and never destroyed by ClearALLTarget. The goal dots and the
    /// equation dots are its children, so they outlive a round.
    /// </summary>
    private GameObject m_perimeterFunctionGot;
    private GameObject m_fixRuler;
    /// <summary>
    /// Created on the first round and reused afterwards. ClearALLTarget leaves it in place, and the
    /// result paths move it away with iTween.
    /// </summary>
    private GameObject m_Monster;
    /// <summary>
    /// The tracer. It starts at the ruler zero or at the typed-line position, carries the blue bar
    /// and the tip dot, and walks the figure's corners during the check.
    /// </summary>
    private GameObject m_measureLine;
    private GameObject m_measureBall;
    /// <summary>
    /// The parent of the corner markers that the tracer visits. Only perimeter prefabs have it.
    /// </summary>
    private GameObject m_perimeterBlackDot;
    private GameObject m_perimeterRegion;
    /// <summary>
    /// The "Figure" child that carries the side labels. Area and volume rounds reuse this field for
    /// their own labels.
    /// </summary>
    private GameObject m_perimeterFigure;
    /// <summary>
    /// The outline sprite. In area and volume rounds its bounds locate the slots that the correct
    /// picks fly into.
    /// </summary>
    private GameObject m_perimeterTarget;
    private GameObject m_ball;
    private GameObject m_blueLine;
    private GameObject m_fixRulerText;


    /// <summary>
    /// The floating count shown over the last previewed square or cube. It is created per round and
    /// hidden between previews.
    /// </summary>
    private GameObject m_NumberPanel;
    private GameObject m_NumberPanelText;
    /// <summary>
    /// The quantity word created when a type button is chosen. FailedEffect points the failure
    /// marker at it if it is still active.
    /// </summary>
    private GameObject m_SelectTypeText;
    private GameObject m_PerimeterSelectButton;
    private GameObject m_PerimeterFill;
    private GameObject m_SelectOneText;
    private GameObject m_SelectTenText;
    private GameObject m_selectButtonManager;
    private GameObject m_buttonText;
    private GameObject m_buttonArrows;
    private GameObject m_buttonBackspace;
    private GameObject m_tenFillLift;
    private GameObject m_tenFillRight;


    /// <summary>
    /// The persistent ground sprite. BuildSectionUI lowers it by 1.5 each round, and every result
    /// path raises it back before InvokeFinish.
    /// </summary>
    private GameObject m_Ground;
    private GameObject m_TopPanel;
    /// <summary>
    /// The coloured quantity word in the top panel. Its text is the answer that the type choice is
    /// checked against.
    /// </summary>
    private GameObject m_TopPanelType;
    /// <summary>
    /// The equation child for this round's quantity. It is activated only on a correct result.
    /// </summary>
    private GameObject m_equation;
    /// <summary>
    /// The round's figure instance. The monster hovers over its position, and the area and volume
    /// slots are measured from it.
    /// </summary>
    private GameObject m_measureTarget;
    private GameObject m_AreaSelectTarget;
    private GameObject m_VolumeSelectTarget;
    private GameObject m_SelectButtonType;


    /// <summary>
    /// Per-round containers. The input handlers match their exact names, and CentreArrangeTarget
    /// and ProduceTypeText assume they sit at the origin. Destroying one in ClearALLTarget removes
    /// all its children.
    /// </summary>
    private GameObject m_TextParentGroup;
    private GameObject m_SelectTargetGroup;
    private GameObject m_AreaSelectTargetGroup;
    private GameObject m_VolumeSelectTargetGroup;
    private GameObject m_TragetDotGroup;

    /// <summary>
    /// The answer number that flies into the equation's result slot. In measure mode it is the
    /// ruler readout, and after picking it is the count made by ProduceMeasureFigure.
    /// </summary>
    private GameObject m_measureFigure;
    private GameObject m_targetFirstFigureText;
    private GameObject m_targetSecondFigureText;
    private GameObject m_targetThirdFigureText;
    private GameObject m_targetFourthFigureText;

    /// <summary>
    /// Integer values parsed from the figure's labels. The perimeter, area and volume targets are
    /// computed from them.
    /// </summary>
    private int m_targetFirstFigureTextNum;
    private int m_targetSecondFigureTextNum;
    private int m_targetThirdFigureTextNum;
    private int m_targetFourthFigureTextNum;
    /// <summary>
    /// Declared as float, so the int-by-float divisions in LineTween and RelativeTimeShrink give
    /// fractional durations rather than 0. For example, 3 / 12f is 0.25.
    /// </summary>
    private float m_perimeterNum;
    private int m_AreaNum;
    private int m_VolumeNum;

    /// <summary>
    /// Empty markers made by InitEquationDot, where the labels and the answer land.
    /// </summary>
    private GameObject m_measureFigureDot;
    private GameObject m_targetFirstFigureTextDot;
    private GameObject m_targetSecondFigureTextDot;
    private GameObject m_targetThirdFigureTextDot;
    private GameObject m_targetFourthFigureTextDot;
    /// <summary>
    /// Layout anchors found once under m_perimeterFunctionGot. InitPritAndAllDot moves them each
    /// round, and the builders read their positions.
    /// </summary>
    private GameObject m_FillGoalDot;
    private GameObject m_SelectButtonGoalDot;
    private GameObject m_TargetGoalDot;
    private GameObject m_AreaSelectButtonGoalDot;
    private GameObject m_VolumeSelectButtonGoalDot;
    private GameObject m_TypeSelectButtonGoalDot;
    private GameObject m_FixRulerGoalDot;
    private GameObject m_TopPanelGoalDot;


    /// <summary>
    /// The background sprite source. ChangeBackGround copies its sprite onto the scene's Background
    /// object.
    /// </summary>
    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;


    /// <summary>
    /// Shape prefabs in child order, filled once in InitAllfont and never cleared. m_Objects holds
    /// indices into them.
    /// </summary>
    private List<GameObject> m_perimeterThreetypeIst = new List<GameObject>();
    private List<GameObject> m_perimeterFourtypeIst = new List<GameObject>();
    private List<GameObject> m_AreaQuadrilateralIst = new List<GameObject>();
    private List<GameObject> m_VolumeQuadrilateralIst = new List<GameObject>();

    /// <summary>
    /// Monster animation frames and type-button prefabs, filled once in InitBackGround and kept for
    /// the whole section.
    /// </summary>
    private List<GameObject> m_SelectButtonTypeIst = new List<GameObject>();
    private List<GameObject> m_MonsterTweenIst = new List<GameObject>();

    /// <summary>
    /// The current perimeter figure's corner markers in child order. LineTween reads indices 0 to
    /// 3.
    /// </summary>
    private List<Transform> m_targetDotIst = new List<Transform>();
    private List<Transform> m_selectButtonChildIst = new List<Transform>();
    /// <summary>
    /// The round's picking squares or cubes. The item at index i is named i + 1, so lighting
    /// indices 0 to n - 1 shows a count of n.
    /// </summary>
    private List<GameObject> m_AreaOrVolumeSelectTargetIst = new List<GameObject>();
    private List<GameObject> m_SelectTypeIst = new List<GameObject>();
    /// <summary>
    /// Slot markers where the correct picks land, built by MoveSelectTarget_Area or
    /// MoveSelectTarget_Volume. This list is separate from m_targetDotIst.
    /// </summary>
    private List<GameObject> m_TargetDotIst = new List<GameObject>();

    /// <summary>
    /// The first m_buttonNumber picks, split by TidyRightTarget. Picks up to the correct count go
    /// into the right list, and any surplus goes into the error list.
    /// </summary>
    private List<GameObject> m_SelectTargetRightIst = new List<GameObject>();
    private List<GameObject> m_SelectTargetErrorIst = new List<GameObject>();

    /// <summary>
    /// The colour of the traced outline, applied in SetLine.
    /// </summary>
    private Color32 m_LineColor = new Color32(228, 0, 255, 255);
    private Color32 m_VolumeTragetColor = new Color32(228, 0, 255, 255);
    /// <summary>
    /// The tint of the quantity word in choose-type rounds. RightSelectTypeText resets it to dark
    /// grey.
    /// </summary>
    private Color32 m_TopPanelTypeColor = new Color32(60, 120, 210, 255);
    private Color32 m_ErrorColor = new Color32(255, 68, 68, 255);




    /// <summary>
    /// The order matters. The bundle must be loaded before fonts are set, InitAllfont reads the
    /// level that InitGameVariables plans with, and InitBackGround creates the ground and the
    /// goal-dot parent that BuildSectionUI uses.
    /// </summary>
    void Start() {

        // Inherited setup runs first. InitBackGround later repositions p_statusBar.
        BuildCommonUI();

        m_currentTest = 0;

        LoadAssetBundle();

        InitAllfont();

        // Plans every round. It needs the shape lists that InitAllfont filled, because it draws
        // indices from their counts.
        InitGameVariables();

        InitBackGround();

        // Builds round 0. Later rounds are rebuilt through NewTest.
        BuildSectionUI();
    }

    
    /// <summary>
    /// Drives the ruler every frame. While the left button is held, the reading follows the ball,
    /// and on release the ball eases toward the nearest whole mark.
    /// </summary>
    void Update()
    {
        if (p_blocked == false)
        {
            // A confirmed measurement sets m_IsMDoubleClick, which freezes the ruler so that later
            // drags cannot change Num during the check animation.
            if (m_IsMDoubleClick == false)
            {
                // Unity's null check is false once ClearALLTarget has destroyed the ball, so
                // rounds without a ruler skip this block.
                if(m_measureBall)
                {
                    // Only the clamp and the reading happen here. This method does not move the
                    // ball's x while the button is held.
                    if (Input.GetMouseButton(0))
                    {
                        RefreshMeasureBallstatus();

                       
                    }
                    else
                    {
                        // When the button is released, the ball snaps toward the nearest whole
                        // ruler mark. -6.25 is the ruler's zero and each unit is 0.5 world units,
                        // so Num = 7.4 rounds to 7 and the ball eases toward x = -6.25 + 3.5 =
                        // -2.75, covering half the remaining distance each frame.
                        m_measureBall.transform.position = new Vector3(Mathf.Lerp(m_measureBall.transform.position.x, -6.25f + Mathf.RoundToInt(Num) * 0.5f, 0.5f), m_measureBall.transform.position.y, m_measureBall.transform.position.z);
                        // The blue bar's x scale tracks the ball's distance from zero. (x + 6.25)
                        // / 0.5 * 0.5 is simply x + 6.25, so a ball at -2.75 gives a scale of 3.5.
                        m_blueLine.transform.localScale = new Vector3((m_measureBall.transform.position.x + 6.25f) / 0.5f * 0.5f, 1, 1);
                    }
                }
            }
            // This runs even while the ruler is frozen, because the outline is traced during the
            // check animation.
            SetMoveLine();
        }
        
    }
   
    /// <summary>
    /// Keeps the Vectrosity line in step with the moving tracer while m_IsLine and m_IsLessLine are
    /// both true. MeasureLineMoveAfter raises the first, and SmallerThan lowers the second to
    /// freeze the drawing where the bar ran out.
    /// </summary>
    void SetMoveLine()
    {
        if (m_IsLine && m_IsLessLine)
        {
            // Points are taken in this object's local space because SetLine sets this transform as
            // the drawTransform of m_line.
            Vector2 mobilePos = transform.InverseTransformPoint(m_measureLine.transform.position);

            if (m_IsAdd && !m_addLine)
            {
                // A point is appended only once per reached corner. AddStartMoveDot raises
                // m_IsAdd, and m_addLine stops further appends once the expected corner count is
                // reached.
                m_line.points2.Add(mobilePos);

                // The first corner is added twice. The last entry is then the moving tip,
                // overwritten every frame, while the earlier one stays fixed as the segment's
                // start.
                if (m_line.points2.Count == 1)
                {
                    m_line.points2.Add(mobilePos);

                    if (m_IsRepeat)
                    {
                        // m_IsRepeat is set in no method shown here. When it is set, the surplus
                        // first point is removed so that the line starts from a single anchor.
                        m_line.points2.Remove(m_line.points2[0]);

                        m_IsRepeat = false;
                    }
                }
                else if (m_line.points2.Count == m_linePosCound)
                {
                    m_addLine = true;
                }

                m_IsAdd = false;
            }

            if (m_line.points2.Count >= 2)
            {
                // The last point follows the moving tip, so the segment under construction
                // stretches with the animation.
                m_line.points2[m_line.points2.Count - 1] = mobilePos;

                m_line.Draw();
            }

            // Vectrosity's canvas is switched to world space and given sorting order 15 every
            // frame, so that the drawn line sorts with the sprites instead of overlaying the whole
            // screen.
            if (GameObject.Find("VectorCanvas"))
            {
                GameObject line = GameObject.Find("VectorCanvas");

                line.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                line.GetComponent<Canvas>().sortingLayerName = "Default";
                line.GetComponent<Canvas>().sortingOrder = 15;
            }
        }
    }

	/// <summary>
	/// Every name must match an asset in p_assetBundle. LoadAsset returns null for a missing name,
	/// and the first later use of that field then throws.
	/// </summary>
	protected override void LoadAssetBundle()
	{ 
	    m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("TextMesh");
		m_fixRulerPrefab = p_assetBundle.LoadAsset<GameObject>("FixRuler");
		m_MonsterPrefab = p_assetBundle.LoadAsset<GameObject>("Monster");
		m_MonsterTweenPrefab = p_assetBundle.LoadAsset<GameObject>("MonsterTween");
		m_measureBallPrefab = p_assetBundle.LoadAsset<GameObject>("MeasureBall");
		m_measureLinePrefab = p_assetBundle.LoadAsset<GameObject>("MeasureLine");
		m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("Ground");
		m_perimeterFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterFunctionGot");
		m_perimeterQuadrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterQuadrilateral");
		m_perimeterTrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterTrilateral");
		m_PerimeterTenFillPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterTenFill");
		m_PerimeterTenSelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterTenSelectButton");
		m_EquationTypePrefab = p_assetBundle.LoadAsset<GameObject>("EquationType");
		m_TopPanelPrefab = p_assetBundle.LoadAsset<GameObject>("TopPanel");


		m_AreaQuadrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("AreaQuadrilateral");
		m_AreaSelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectTarget");
		m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("NumberPanel");

        m_SelectButtonTypePrefab = p_assetBundle.LoadAsset<GameObject>("SelectButtonType");


        m_VolumeQuadrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("VolumeQuadrilateral");
        m_VolumeSelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("VolumeSelectTarget");

        m_TargetDotPrefab = p_assetBundle.LoadAsset<GameObject>("TargetDot");

 		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_052101");
	}

	/// <summary>
	/// Assigns the shared Chinese font and its material to every TextMesh in the prefabs before any
	/// is instantiated, so that each copy inherits them. It also fills the per-shape prefab lists
	/// in child order, and m_Objects indices point into those lists.
	/// </summary>
	void InitAllfont()
	{
        // Read here because InitGameVariables, which Start calls next, branches on it.
        m_currentLevel = GameController.Instance.currentLevel;

		foreach (Transform child in m_perimeterTrilateralPrefab.transform)
		{
			// Every child of these prefabs must have a "Figure" child whose children all carry a
			// TextMesh, or the lookup throws.
			foreach(Transform _child in child.Find("Figure"))
			{
				_child.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
				_child.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
			}
            m_perimeterThreetypeIst.Add(child.gameObject);
		}

		foreach (Transform child in m_perimeterQuadrilateralPrefab.transform)
        {
            foreach (Transform _child in child.Find("Figure"))
            {
                _child.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
                _child.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            }
            m_perimeterFourtypeIst.Add(child.gameObject);
		}



		foreach (Transform child in m_AreaQuadrilateralPrefab.transform)
		{
			foreach (Transform _child in child.Find("Figure"))
			{
				_child.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
				_child.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
			}
            m_AreaQuadrilateralIst.Add(child.gameObject);
		}

		foreach (Transform child in m_VolumeQuadrilateralPrefab.transform)
		{
			foreach (Transform _child in child.Find("Figure"))
			{
				_child.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
				_child.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
			}
            m_VolumeQuadrilateralIst.Add(child.gameObject);
		}



		// Every number and word in the section is cloned from this prefab, so setting its font
		// once covers them all.
		m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_measureBallPrefab.transform.Find("FixRulerText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_measureBallPrefab.transform.Find("FixRulerText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		foreach (Transform child in m_fixRulerPrefab.transform.Find("Figure"))
		{
            child.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
			child.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		}

		// Each digit button has a "Number" child. Its text is parsed as the digit when the button
		// is pressed.
		foreach (Transform child in m_PerimeterTenSelectButtonPrefab.transform.Find("ButtonManager"))
		{
			child.Find("Number").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
			child.Find("Number").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		}

		m_PerimeterTenSelectButtonPrefab.transform.Find("UnitText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_PerimeterTenSelectButtonPrefab.transform.Find("UnitText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_TopPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_TopPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_TopPanelPrefab.transform.Find("TypeText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_TopPanelPrefab.transform.Find("TypeText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_NumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_NumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// Plans all seven rounds up front. Each round gets a quantity (0 perimeter, 1 area, 2 volume),
	/// an operate mode (1 measure or pick directly, 3 first choose the quantity type), a shape
	/// index, and for mode 3 a shuffled order of the type buttons.
	/// </summary>
	protected override void InitGameVariables()
	{
        // Every plan array holds m_maxTest entries, one per round.
        m_SelectTypes = new List<int>[m_maxTest];
        m_LevelTypes = new int[m_maxTest];
        m_OperateTypes = new int[m_maxTest];
        m_Objects = new int[m_maxTest];
        m_TargetTypes = new int[m_maxTest];

        // The loop flag for the draw-until-different searches below.
        bool CreatStart = false;

        for (int i = 0; i < m_maxTest; i++)
        {
            // Levels 0 to 2 fix a single quantity. Levels 3 and 4 mix all three at random, with
            // Random.Range's upper bound of 3 being exclusive.
            if (m_currentLevel == 0)
            {
                m_LevelTypes[i] = 0;
            }
            else if (m_currentLevel == 1)
            {
                m_LevelTypes[i] = 1;
            }
            else if (m_currentLevel == 2)
            {
                m_LevelTypes[i] = 2;
            }
            else if (m_currentLevel == 3)
            {
                // Any level above 4 leaves m_LevelTypes at 0, but no branch below sets an operate
                // mode for it.
                m_LevelTypes[i] = Random.Range(0, 3);
            }
            else if (m_currentLevel == 4 )
            {
                m_LevelTypes[i] = Random.Range(0, 3);
            }
            
            switch (m_LevelTypes[i])
            {
                case 0:
                    {
                        if (m_currentLevel == 0)
                        {
                            m_OperateTypes[i] = 1;
                            // Perimeter rounds pick a triangle (3) or a quadrilateral (4). The
                            // upper bound of 5 is exclusive.
                            m_TargetTypes[i] = Random.Range(3, 5);
                        }
                        else if(m_currentLevel == 3 || m_currentLevel == 4)
                        {
                            m_OperateTypes[i] = 3;
                            m_TargetTypes[i] = Random.Range(3, 5);
                        }
                        else
                        {
                            Debug.Log("超出挂卡选择");
                        }
                        

                        CreatStart = true;

                        // Draws again until the shape differs from the previous round's, so the
                        // same figure is never shown twice in a row. If a shape list held only one
                        // prefab, this loop would never end for i > 0.
                        while (CreatStart)
                        {
                            if (m_TargetTypes[i] == 3)
                            {
                                m_ObjectsTemp = Random.Range(0, m_perimeterThreetypeIst.Count);
                            }
                            else if(m_TargetTypes[i] == 4)
                            {
                                m_ObjectsTemp= Random.Range(0, m_perimeterFourtypeIst.Count);
                            }

                            if (i == 0)
                            {
                                m_Objects[i] = m_ObjectsTemp;
                                CreatStart = false;
                            }
                            else if (i > 0 && m_Objects[i-1] != m_ObjectsTemp)
                            {
                                m_Objects[i] = m_ObjectsTemp;
                                CreatStart = false;
                            }
                        }
                        break;

                    }
                // Area rounds keep m_TargetTypes at 0 and draw only from the area list.
                case 1:
                    {
                        if (m_currentLevel == 1)
                        {
                            m_OperateTypes[i] = 1;
                        }
                        else if(m_currentLevel == 3 || m_currentLevel == 4)
                        {
                            
							m_OperateTypes[i] = 3;
                        }

                        CreatStart = true;

                        while (CreatStart)
                        {
                            // Suppose there are four area prefabs and the previous index is 2.
                            // Draws of 2 are then rejected until 0, 1 or 3 comes up.
                            m_ObjectsTemp = Random.Range(0, m_AreaQuadrilateralIst.Count);
                            if (i == 0)
                            {
                                m_Objects[i] = m_ObjectsTemp;
                                CreatStart = false;
                            }
                            else if (i > 0 && m_Objects[i - 1] != m_ObjectsTemp)
                            {
                                m_Objects[i] = m_ObjectsTemp;
                                CreatStart = false;
                            }
                        }
                        break;
                    }
                case 2:
                    {
						if (m_currentLevel == 2)
						{
							m_OperateTypes[i] = 1;
						}
						else if(m_currentLevel == 3 || m_currentLevel == 4)
						{
                            m_OperateTypes[i] = 3;
						}
                       
                        CreatStart = true;

                        while (CreatStart)
                        {
                            m_ObjectsTemp = Random.Range(0, m_VolumeQuadrilateralIst.Count);
                            if (i == 0)
                            {
                                m_Objects[i] = m_ObjectsTemp;
                                CreatStart = false;
                            }
                            else if (i > 0 && m_Objects[i - 1] != m_ObjectsTemp)
                            {
                                m_Objects[i] = m_ObjectsTemp;
                                CreatStart = false;
                            }
                        }
                        break;
                    }

            }
            // Only choose-type rounds need an order for the type buttons.
            if (m_OperateTypes[i] == 3)
            {
                m_SelectTypes[i] = new List<int>();
                // Rejection sampling builds a random permutation of 0..2. That is the on-screen
                // order of the three type buttons in InitSelectTypeButton.
                while (m_SelectTypes[i].Count < m_SelectButtonTypeMax)
                {
                    // This local Num shadows the field of the same name.
                    int Num = Random.Range(0, m_SelectButtonTypeMax);

                    if (m_SelectTypes[i].Count == 0)
                    {

                        m_SelectTypes[i].Add(Num);
                    }
                    else
                    {
                        bool Repeat = false;
                        for (int j = 0; j < m_SelectTypes[i].Count; j++)
                        {
                            if (Num == m_SelectTypes[i][j])
                            {
                                Repeat = true;
                            }
                        }

                        if (Repeat == false)
                        {
                            m_SelectTypes[i].Add(Num);
                        }

                    }
                }
            }

        }
	}

    /// <summary>
    /// Reskins the scene object named "Background" with the given prefab's sprite. If the prefab
    /// has a "Top" child, it also adds a strip at sort order 90, which draws above lower-ordered
    /// sprites in the same layer.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
        // Half the camera's vertical size in world units. The same value 6 appears elsewhere as
        // the -6 bottom edge.
        float CameraHalfHeight = 6;
        // GameObject.Find needs an active object with this exact name already in the scene.
        m_BackGround = GameObject.Find("Background");


        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");

            m_BackGroundTop.AddComponent<SpriteRenderer>();

            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;

            // The top strip is parented to the background, so the localPosition below uses screen
            // coordinates that match only while the background sits at the origin.
            m_BackGroundTop.transform.parent = m_BackGround.transform;

            // The optional top strip is pinned so that its upper edge touches the top of the
            // screen.
            m_BackGroundTop.transform.localPosition = new Vector3(0, CameraHalfHeight - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");

        }
    }

    /// <summary>
    /// One-time scene setup: background, status bar, animation frames, type buttons, ground and the
    /// layout-dot parent. Unlike BuildSectionUI, it does not run again for each round.
    /// </summary>
    void InitBackGround()
    {
        #region 背景切换
        ChangeBackGround(m_BackGroundPrefab);

        #endregion

        #region 初始化状态栏
        float CameraHalfHeight = 6;

        // The status bar is pinned so that its top edge touches the top of the 12-unit-high view.
        p_statusBar.transform.position = new Vector3(0, CameraHalfHeight - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);
        #endregion



        #region 怪物动画准备
        // The monster animation's frame order is the prefab's child order.
        foreach (Transform child in m_MonsterTweenPrefab.transform)
        {

            m_MonsterTweenIst.Add(child.gameObject);
        }
        #endregion
        #region 选择控件类型准备
        // The list order here is the index space that the values in m_SelectTypes refer to.
        foreach (Transform child in m_SelectButtonTypePrefab.transform)
        {
            m_SelectButtonTypeIst.Add(child.gameObject);
        }
        #endregion

        #region 地面设置
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "PerimeterGround";

        // Aligns the ground's bottom edge with the screen bottom. BuildSectionUI later lowers it
        // by a further 1.5.
        m_Ground.transform.position = m_Ground.transform.localPosition = new Vector3(0, -CameraHalfHeight + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        #endregion
        #region 出示题目设置
        // This object carries the goal dots that InitPritAndAllDot looks up by name.
        m_perimeterFunctionGot = Instantiate(m_perimeterFunctionGotPrefab);
        m_perimeterFunctionGot.name = "PerimeterFunctionGot";
        m_perimeterFunctionGot.transform.position = Vector3.zero;
 
        #endregion

    }
    /// <summary>
    /// The goal-dot children are looked up only on the first round. Later rounds reuse the same
    /// objects and only reposition them.
    /// </summary>
    void InitPritAndAllDot()
    {
        if (m_currentTest == 0)
        {
            #region 初始化提示点

            m_FillGoalDot = m_perimeterFunctionGot.transform.Find("FillGoalDot").gameObject;
            m_SelectButtonGoalDot = m_perimeterFunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_TargetGoalDot = m_perimeterFunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_TypeSelectButtonGoalDot = m_perimeterFunctionGot.transform.Find("TypeSelectButtonGoalDot").gameObject;
            m_FixRulerGoalDot = m_perimeterFunctionGot.transform.Find("FixRulerGoalDot").gameObject;
            m_AreaSelectButtonGoalDot = m_perimeterFunctionGot.transform.Find("AreaSelectButtonGoalDot").gameObject;
            m_VolumeSelectButtonGoalDot = m_perimeterFunctionGot.transform.Find("VolumeSelectButtonGoalDot").gameObject;
            m_TopPanelGoalDot = m_perimeterFunctionGot.transform.Find("TopPanelGoalDot").gameObject;

            #endregion 
        }
        #region 初始化所有提示点

        // Perimeter shapes are centred. Area and volume shapes sit to the left, leaving room for
        // the picking grid on the right.
        if (m_LevelTypes[m_currentTest] == 0)
        {
            m_TargetGoalDot.transform.position = new Vector3(0, 1f, 0f);
        }
        else
        {
            m_TargetGoalDot.transform.position = new Vector3(-4, 1f, 0f);
        }
        // Several dots share y = -3.5. That works because a round shows only one of the ruler, the
        // digit buttons or the type buttons at that spot at any time.
        m_SelectButtonGoalDot.transform.position = new Vector3(0, -3.5f, 0);
        m_FillGoalDot.transform.position = new Vector3(0, -5.2f, 0);
        m_FixRulerGoalDot.transform.position = new Vector3(0, -3.5f, 0);
        m_TypeSelectButtonGoalDot.transform.position = new Vector3(0, -3.5f, 0);
        // Area squares start at (2, -1) and grow right and up in ArrangeTarget, so the 10 × 8 grid
        // spans x from 2 to 6.5 and y from -1 to 2.5.
        m_AreaSelectButtonGoalDot.transform.position = new Vector3(2, -1f, 0);
        // Cubes start at (-0.6, -3) and step 1 unit, giving 8 columns up to x = 6.4 and 6 rows up
        // to y = 2.
        m_VolumeSelectButtonGoalDot.transform.position = new Vector3(-.6f, -3f, 0);
        m_TopPanelGoalDot.transform.position = new Vector3(0, 4.5f, 0);
        #endregion
    }

	protected override void BuildSectionUI()
	{
        // Starts each round with the ground 1.5 units below its resting spot. The result
        // animations raise it back to -6 + extents, and the jump leaves room for the player to
        // appear.
        m_Ground.transform.localPosition = new Vector3(0, -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y - 1.5f, 0);

        // The order matters. The groups and goal dots must exist before the equation, top panel
        // and per-type setup that position objects relative to them.
        InitPlayer();
        InitGroup();
        InitPritAndAllDot();

        InitEquation(new Vector3(0, -2.5f, 0));
        // The equation is built now for layout, but it stays hidden until a correct result shows
        // it.
        m_equation.SetActive(false);

        InitTopPanel();

        InvokeType();

        // The player is placed 1.5 above the lowered ground using its own half-height, then stays
        // hidden until Finish activates it.
        p_player.transform.position = new Vector3(-8f, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y + 1.5f, 0);
    }

    /// <summary>
    /// Builds the round's interactive pieces according to quantity and operate mode. Mode 2 (tens
    /// and units entry) is wired here, but InitGameVariables never assigns it.
    /// </summary>
    private void InvokeType()
    {
        switch (m_LevelTypes[m_currentTest])
        {
            
            //周长部分
            case 0:
                {
                    

                    if (m_TargetTypes[m_currentTest] == 3)
                    {
                        
                        // These are the number of corners visited plus one, for a closed triangle.
                        // AddStartMoveDot stops chaining tweens when m_countDot reaches
                        // m_countDotCound.
                        m_countDotCound = 4;
                        m_linePosCound = 4;
                    }
                    else if (m_TargetTypes[m_currentTest] == 4)
                    {
                        
                        m_countDotCound = 5;
                        m_linePosCound = 5;
                    }

                    // Mode 1 measures with the ruler. The readout clone made in
                    // InitLength_Of_A_Side_Text hangs under m_fixRulerText, so InitMeasureBall
                    // must run before it.
                    if (m_OperateTypes[m_currentTest] == 1)
                    {
                        InitFixRuler();
                        m_fixRuler.SetActive(true);
                        // Resets the ruler's alpha to opaque, because DoubleClickAfter fades it to
                        // 0 at the end of a previous round.
                        iTween.ColorTo(m_fixRuler, iTween.Hash("a", 1.0f, "time", 0));

                        InitMeasureBall();
                        // The line starts at the ruler's zero mark, which is 6.25 to the left of
                        // the ruler's centre.
                        InitLine(new Vector3(m_fixRuler.transform.position.x - 6.25f, m_fixRuler.transform.position.y, m_fixRuler.transform.position.z), 0);

                        // InitMonster places the monster on m_measureTarget, so the target is
                        // built first in every branch.
                        InitMeasureTarget();
                        InitMonster();

                        InitLength_Of_A_Side_Text();
                        // The size-0 InitLine keeps the blue bar at its prefab scale until the
                        // ball is dragged.
                        m_measureFigure.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();

                        // Arms the desktop double-click handled in OnGUI.
                        m_CurrentOperateTypes = 1;
                    }
                    else if (m_OperateTypes[m_currentTest] == 2)
                    {
                        // Mode 2 types the length with the tens and units buttons, and ButtonClick
                        // then starts the trace.
                        InitMeasureTarget();
                        InitMonster();

                        InitLength_Of_A_Side_Text();

                        InitFill();

                        InitSelectButton();
                    }
                    else if (m_OperateTypes[m_currentTest] == 3)
                    {

                        // Mode 3 builds the figure and its labels now. The ruler or picking grid
                        // comes only after RightSelectTypeText accepts the chosen word.
                        InitMeasureTarget();
                        InitMonster();

                        InitLength_Of_A_Side_Text();
                        InitSelectTypeButton();

                    }

                    break;
                }
            //面积部分
            case 1:
                {
                    // Area mode 1: the player hovers over squares to preview a count and clicks
                    // one to commit it.
                    if (m_OperateTypes[m_currentTest] == 1)
                    {
                        InitAreaMeasureTarget();
                        InitMonster();

                        InitArea_Of_A_Side_Text();

                        // 80 area squares are laid out 10 per row, giving 8 rows. The answer must
                        // not exceed that count.
                        InitAreaSelectTarget(80);
                        InitNumberPanel();
                    }
                    else if (m_OperateTypes[m_currentTest] == 2)
                    {
                        InitAreaMeasureTarget();
                        InitMonster();

                        InitArea_Of_A_Side_Text();

                        InitFill();

                        InitSelectButton();

                    }
                    else if (m_OperateTypes[m_currentTest] == 3)
                    {
                        InitAreaMeasureTarget();
                        InitMonster();

                        InitArea_Of_A_Side_Text();

                        InitSelectTypeButton();
                    }

                    break;
                }
            case 2:
                {
                    if (m_OperateTypes[m_currentTest] == 1)
                    {
                        InitVolumeMeasureTarget();
                        InitMonster();
                        InitVolume_Of_A_Side_Text();

                        // 48 cubes are laid out 8 per row in InitVolumeSelectTarget.
                        InitVolumeSelectTarget(48);
                        InitNumberPanel();
                    }
                    else if (m_OperateTypes[m_currentTest] == 3)
                    {
                        InitVolumeMeasureTarget();
                        InitMonster();
                        InitVolume_Of_A_Side_Text();

                        InitSelectTypeButton();
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Freezing rotation keeps the Rigidbody2D player upright. The player stays hidden until Finish
    /// activates it.
    /// </summary>
    void InitPlayer()
	{
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		p_player.SetActive(false);
	}

    /// <summary>
    /// A fresh set of group objects is made for each round. The input handlers recognise objects by
    /// these exact parent names, and the arranging code relies on the groups sitting at the origin.
    /// </summary>
    void InitGroup()
    {
        m_TextParentGroup = new GameObject("TextParent");
        m_TextParentGroup.transform.position = Vector3.zero;

        m_SelectTargetGroup = new GameObject("SelectTargetGroup");
        m_SelectTargetGroup.transform.position = Vector3.zero;

        m_AreaSelectTargetGroup = new GameObject("AreaSelectTargetGroup");
        m_AreaSelectTargetGroup.transform.position = Vector3.zero;

        m_VolumeSelectTargetGroup = new GameObject("VolumeSelectTargetGroup");
        m_VolumeSelectTargetGroup.transform.position = Vector3.zero;

        m_TragetDotGroup = new GameObject("TragetDotGroup");
        m_TragetDotGroup.transform.position = Vector3.zero;
    }

    /// <summary>
    /// The monster object is reused across rounds, but a new SpriteAnimator is added every round.
    /// Its frames are the MonsterTween prefab's child sprites in order, looping forever at 25 fps.
    /// </summary>
    void InitMonster()
	{
		if (m_Monster == null)
		{
			m_Monster = Instantiate(m_MonsterPrefab);
			m_Monster.name = "Monster";

		}
		// Centred on the figure. MonsterFly then wanders around this spot.
		m_Monster.transform.position = m_measureTarget.transform.position;
        m_Monster.GetComponent<SpriteRenderer>().sortingOrder = 60;
		m_Monster.AddComponent<SpriteAnimator>();

        // The frame array is rebuilt from m_MonsterTweenIst every round.
        m_Monster.GetComponent<SpriteAnimator>().sprites = new Sprite[m_MonsterTweenIst.Count];
		for (int i = 0; i < m_MonsterTweenIst.Count; i++)
		{
			m_Monster.GetComponent<SpriteAnimator>().sprites[i] = m_MonsterTweenIst[i].GetComponent<SpriteRenderer>().sprite;
		}
		m_Monster.GetComponent<SpriteAnimator>().framesPerSecond = 25;
		m_Monster.GetComponent<SpriteAnimator>().totalCycles = -1;
		m_Monster.GetComponent<SpriteAnimator>().enableAnimation = true;

		MonsterFly();
	}

	/// <summary>
	/// MonsterFly and MonsterFlyGetBack call each other on completion, which makes an endless hover
	/// within 0.1 units of the target. It only ends through iTween.Stop on m_Monster.
	/// </summary>
	void MonsterFly()
	{
		// At a speed of 0.05, a leg of up to about 0.14 units (0.1 on each axis) lasts up to about
		// 2.8 seconds.
		iTween.MoveTo(m_Monster, iTween.Hash("x", m_measureTarget.transform.position.x + Random.Range(-.1f, .1f), "y", m_measureTarget.transform.position.y + Random.Range(-.1f, .1f),
											  "speed", .05f, "easetype", iTween.EaseType.linear, "oncomplete", "MonsterFlyGetBack", "oncompletetarget", gameObject));
	}
	void MonsterFlyGetBack()
	{
		// Returns exactly to the figure's centre before the next random leg.
		iTween.MoveTo(m_Monster, iTween.Hash("position", m_measureTarget.transform.position,
											  "speed", .05f, "easetype", iTween.EaseType.linear, "oncomplete", "MonsterFly", "oncompletetarget", gameObject));
	}

    /// <summary>
    /// Builds the prompt at the top from fixed text plus the coloured quantity word.
    /// </summary>
    void InitTopPanel()
    {
        m_TopPanel = Instantiate(m_TopPanelPrefab);
        m_TopPanel.name = "TopPanel";
        // The panel is centred on the goal dot at (0, 4.5).
        m_TopPanel.transform.position = m_TopPanelGoalDot.transform.position;

        // The fixed text and the coloured quantity word sit side by side, offset -0.5 and +1.75
        // from the panel centre.
        m_TopPanel.transform.Find("Text").localPosition = new Vector3(-.5f, 0, 0);
        m_TopPanel.transform.Find("Text").GetComponent<TextMesh>().text = "计算目标物体的";

        m_TopPanelType = m_TopPanel.transform.Find("TypeText").gameObject;
        m_TopPanelType.transform.localPosition = new Vector3(1.75f, 0, 0);

        // The word comes from the round's quantity, so in choose-type rounds it holds the answer.
        if (m_LevelTypes[m_currentTest] == 0)
        {
            m_TopPanelType.GetComponent<TextMesh>().text = "周长";
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            m_TopPanelType.GetComponent<TextMesh>().text = "面积";
        }
        else if (m_LevelTypes[m_currentTest] == 2)
        {
            m_TopPanelType.GetComponent<TextMesh>().text = "体积";
        }

        // In choose-type mode the word is tinted. JudgeSelectType compares against this text, so
        // its strings must match the ones in ProduceTypeText.
        if (m_OperateTypes[m_currentTest] == 3)
        {
            m_TopPanelType.GetComponent<TextMesh>().color = m_TopPanelTypeColor;
        }

    }
	
	/// <summary>
	/// Instantiates the whole EquationType prefab at Pos and keeps the child for this round's
	/// quantity. The other children stay inactive inside the same instance until ClearALLTarget
	/// destroys it.
	/// </summary>
	void InitEquation(Vector3 Pos)
	{
        m_EquationType = Instantiate(m_EquationTypePrefab);
        m_EquationType.name = "EquationType";
        m_EquationType.transform.position = Pos;

        // Each quantity has its own equation child, and for perimeter the choice also depends on
        // the side count.
        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
                {
                    if (m_TargetTypes[m_currentTest] == 3)
                    {          
                        // The child names must exist in the EquationType prefab. For any other
                        // target type, m_equation keeps the previous round's object.
                        m_equation = m_EquationType.transform.Find("TrilateralEquation").gameObject;   
                    }
                    else if (m_TargetTypes[m_currentTest] == 4)
                    {
                        m_equation = m_EquationType.transform.Find("QuadrilateralEquation").gameObject;
                    }
                    break;
                }
            case 1:
                {
                    m_equation = m_EquationType.transform.Find("AreaEquation").gameObject;
                    break;
                }
            case 2:
                {
                    m_equation = m_EquationType.transform.Find("VolumeEquation").gameObject;
                    break;
                }
        }

        // The slots are placed relative to m_equation, so it must be chosen first.
        InitEquationDot();
	}

    /// <summary>
    /// Creates empty marker objects spaced 2 units apart along the equation, where the side numbers
    /// and the answer land. A triangle gives sides at -3, -1, +1 and the answer at +3.
    /// Quadrilaterals shift to -4…+4, area uses -2, 0, +2.
    /// </summary>
    void InitEquationDot()
    {
        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
                {
                    m_measureFigureDot = new GameObject("MeasureFigureDot");
                    m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot");
                    m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot");
                    m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_targetThirdFigureTextDot = new GameObject("TargetThirdFigureDot");
                    m_targetThirdFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;

                    if (m_TargetTypes[m_currentTest] == 3)
                    {
                        m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 3f, m_equation.transform.position.y, m_equation.transform.position.z);
                        m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 3f, m_equation.transform.position.y, m_equation.transform.position.z);
                        m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 1f, m_equation.transform.position.y, m_equation.transform.position.z);
                        m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 1f, m_equation.transform.position.y, m_equation.transform.position.z);
                    }
                    else if (m_TargetTypes[m_currentTest] == 4)
                    {
                        m_targetFourthFigureTextDot = new GameObject("TargetfourthFigureDot");
                        m_targetFourthFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;

                        m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 4f, m_equation.transform.position.y, m_equation.transform.position.z);
                        m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 4f, m_equation.transform.position.y, m_equation.transform.position.z);
                        m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 2f, m_equation.transform.position.y, m_equation.transform.position.z);
                        m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x, m_equation.transform.position.y, m_equation.transform.position.z);
                        m_targetFourthFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 2f, m_equation.transform.position.y, m_equation.transform.position.z);
                    }
                    break;
                }
            case 1:
                {
                    m_measureFigureDot = new GameObject("MeasureFigureDot");
                    m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot");
                    m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot");
                    m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                    
                    m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 2f, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 2f, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x , m_equation.transform.position.y, m_equation.transform.position.z);
                    break;
                }
            case 2:
                {
                    // Volume uses the triangle spacing: three factors at -3, -1 and +1, and the
                    // product at +3.
                    m_measureFigureDot = new GameObject("MeasureFigureDot");
                    m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot");
                    m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot");
                    m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_targetThirdFigureTextDot = new GameObject("TargetThirdFigureDot");
                    m_targetThirdFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;

                    m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 3f, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 3f, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 1f, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 1f, m_equation.transform.position.y, m_equation.transform.position.z);
                    break;
                }
        }
    }

    /// <summary>
    /// Builds the two digit boxes at the fill goal dot. The left box marks the tens place, and the
    /// right box's "Show" child appears once the tens digit is in.
    /// </summary>
    void InitFill()
    {
        m_PerimeterFill = Instantiate(m_PerimeterTenFillPrefab);
        m_PerimeterFill.transform.position = m_FillGoalDot.transform.position;
        m_PerimeterFill.name = "Fill";
        m_tenFillLift = m_PerimeterFill.transform.Find("LiftFill").gameObject;
        m_tenFillRight = m_PerimeterFill.transform.Find("RightFill").gameObject;
        m_tenFillLift.SetActive(true);
        m_tenFillRight.SetActive(true);
        m_tenFillRight.transform.Find("Show").gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the ten-digit keypad at y = -3.5 in tens-place mode.
    /// </summary>
    void InitSelectButton()
    {
        m_PerimeterSelectButton = Instantiate(m_PerimeterTenSelectButtonPrefab);
        m_PerimeterSelectButton.transform.position = m_SelectButtonGoalDot.transform.position;
        m_PerimeterSelectButton.name = "SelectButton";
        
        m_selectButtonManager = m_PerimeterSelectButton.transform.Find("ButtonManager").gameObject;
        foreach (Transform child in m_selectButtonManager.transform)
        {
            // Every digit starts at half alpha. Only the first four are raised to full alpha
            // below.
            iTween.ColorTo(child.gameObject, iTween.Hash("a", 0.5f, "time", 0));
            child.transform.Find("Number").GetComponent<SetSortingOrder>().sortingOrder = 10;
            // The list order is ButtonManager's child order, which ClickBackspace and ButtonClick
            // also index.
            m_selectButtonChildIst.Add(child);
        }

        // Only digits 0 to 3 are enabled for the tens place, which caps typed answers at 39. The
        // remaining buttons stay at half alpha without colliders.
        for (int i = 0; i < 4; i++)
        {
            iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
           
            if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
            {
                m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
            }
            if (m_selectButtonChildIst[i].GetComponent<OnMouseAction>() == null)
            {
                m_selectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
            }
        }

        m_buttonText = m_PerimeterSelectButton.transform.Find("UnitText").gameObject;
        m_buttonArrows = m_PerimeterSelectButton.transform.Find("Arrows").gameObject;

        m_buttonBackspace = m_PerimeterSelectButton.transform.Find("Backspace").gameObject;
        // The backspace button stays hidden until the tens digit is entered. ButtonClick shows it,
        // and ClickBackspace hides it again.
        m_buttonBackspace.AddComponent<OnMouseAction>();

        m_buttonText.GetComponent<TextMesh>().text = "十位";
        // The arrow sits under the tens box. ButtonClick moves it to +0.3, under the units box.
        m_buttonArrows.transform.localPosition = new Vector3(-0.3f, -0.91f, 0);
        m_buttonBackspace.SetActive(false);
    }

    /// <summary>
    /// Places the ruler at the ruler goal dot, so its centre is at (0, -3.5) and its zero mark at x
    /// = -6.25.
    /// </summary>
    void InitFixRuler()
    {
        m_fixRuler = Instantiate(m_fixRulerPrefab);
        m_fixRuler.transform.position = m_FixRulerGoalDot.transform.position;
        m_fixRuler.name = "FixRuler";
    }

    /// <summary>
    /// Copies each side label's text into a coloured clone that later flies to the equation. The
    /// labels must parse as integers, or int.Parse throws.
    /// </summary>
    void InitLength_Of_A_Side_Text()
    {
        // The ruler readout clone exists only when a ruler was created in this round, meaning
        // measure mode.
        if (m_fixRuler)
        {
            m_measureFigure = Instantiate(m_TextMeshPrefab);
            m_measureFigure.SetActive(false);
            m_measureFigure.transform.parent = m_fixRulerText.transform;
            m_measureFigure.transform.localPosition = Vector3.zero;
            m_measureFigure.GetComponent<TextMesh>().fontSize = 35;
        }

        m_targetFirstFigureText = Instantiate(m_TextMeshPrefab);
        m_targetFirstFigureText.SetActive(false);
        m_targetFirstFigureText.name = "FirstFigure";
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1.0f);
        // Parented to the visible label at local zero, so the clone sits exactly over the label
        // until a judge path detaches it.
        m_targetFirstFigureText.transform.parent = m_perimeterFigure.transform.Find("FirstFigure");
        m_targetFirstFigureText.transform.localPosition = Vector3.zero;
        m_targetFirstFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetFirstFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FirstFigure").GetComponent<TextMesh>().text;
        // The labels are whole numbers, so the perimeter, area and volume targets are integers.
        m_targetFirstFigureTextNum = int.Parse(m_targetFirstFigureText.GetComponent<TextMesh>().text);

        m_targetSecondFigureText = Instantiate(m_TextMeshPrefab);
        m_targetSecondFigureText.SetActive(false);
        m_targetSecondFigureText.name = "SecondFigure";
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1.0f);
        m_targetSecondFigureText.transform.parent = m_perimeterFigure.transform.Find("SecondFigure");
        m_targetSecondFigureText.transform.localPosition = Vector3.zero;
        m_targetSecondFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetSecondFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("SecondFigure").GetComponent<TextMesh>().text;
        m_targetSecondFigureTextNum = int.Parse(m_targetSecondFigureText.GetComponent<TextMesh>().text);

        m_targetThirdFigureText = Instantiate(m_TextMeshPrefab);
        m_targetThirdFigureText.SetActive(false);
        m_targetThirdFigureText.name = "ThirdFigure";
        m_targetThirdFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1.0f);
        m_targetThirdFigureText.transform.parent = m_perimeterFigure.transform.Find("ThirdFigure");
        m_targetThirdFigureText.transform.localPosition = Vector3.zero;
        m_targetThirdFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetThirdFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("ThirdFigure").GetComponent<TextMesh>().text;
        m_targetThirdFigureTextNum = int.Parse(m_targetThirdFigureText.GetComponent<TextMesh>().text);

        // The fourth label exists only on quadrilateral prefabs.
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText = Instantiate(m_TextMeshPrefab);
            m_targetFourthFigureText.SetActive(false);
            m_targetFourthFigureText.name = "FourthFigure";
            m_targetFourthFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1.0f);
            m_targetFourthFigureText.transform.parent = m_perimeterFigure.transform.Find("FourthFigure");
            m_targetFourthFigureText.transform.localPosition = Vector3.zero;
            m_targetFourthFigureText.GetComponent<TextMesh>().fontSize = 35;
            m_targetFourthFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FourthFigure").GetComponent<TextMesh>().text;
            m_targetFourthFigureTextNum = int.Parse(m_targetFourthFigureText.GetComponent<TextMesh>().text);
        }

        if (m_TargetTypes[m_currentTest] == 3)
        {
            // The perimeter is the sum of the side labels. Sides 3, 4 and 5 give m_perimeterNum =
            // 12.
            m_perimeterNum = m_targetFirstFigureTextNum + m_targetSecondFigureTextNum + m_targetThirdFigureTextNum;
        }
        else if (m_TargetTypes[m_currentTest] == 4)
        {
            m_perimeterNum = m_targetFirstFigureTextNum + m_targetSecondFigureTextNum + m_targetThirdFigureTextNum + m_targetFourthFigureTextNum;
        }
    }

    /// <summary>
    /// Builds the draggable ball at the ruler zero and attaches the drag component by type name.
    /// </summary>
    void InitMeasureBall()
    {
        m_measureBall = Instantiate(m_measureBallPrefab);
        m_measureBall.name = "MeasureBall";
        m_ball = m_measureBall.transform.Find("Ball").gameObject;

        // The ball starts at the ruler's zero mark, which matches a reading of 0.
        m_measureBall.transform.position = new Vector3(m_fixRuler.transform.position.x - 6.25f, m_fixRuler.transform.position.y, m_fixRuler.transform.position.z);

        // The drag component is created by type name, either from an assembly stored in the bundle
        // under the unit's name, or from the already loaded assemblies.
        // GetComponent<PerimeterMouseClickTran> then needs that type to be found.
        if (ResourceManager.Instance.loadFromAssembly)
        {
            string scrpitName = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
            TextAsset byteAsset = p_assetBundle.LoadAsset<TextAsset>(scrpitName);
            System.Reflection.Assembly assembly = System.Reflection.Assembly.Load(byteAsset.bytes);
            m_measureBall.AddComponent(assembly.GetType("PerimeterMouseClickTran"));
        }
        else
        {
            m_measureBall.AddComponent(System.Type.GetType("PerimeterMouseClickTran"));

        }
        
        m_measureBall.GetComponent<PerimeterMouseClickTran>().Max = -1f;
        m_measureBall.GetComponent<PerimeterMouseClickTran>().Min = -5f;
        m_measureBall.GetComponent<PerimeterMouseClickTran>().yLock = false;

        // The ball's own text shows the reading, and RefreshMeasureBallstatus keeps it in step
        // with Num.
        m_fixRulerText = m_measureBall.transform.Find("FixRulerText").gameObject;

        // Num is 0 on the first round and after NewTest, so the ruler starts at 0.
        m_fixRulerText.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();

    }

    /// <summary>
    /// Creates the tracer at Pos. Size is a length in ruler units, and 0 means the bar keeps the
    /// prefab's scale until the ruler changes it.
    /// </summary>
    void InitLine(Vector3 Pos, float Size)
    {
        m_measureLine = Instantiate(m_measureLinePrefab);
        m_measureLine.transform.position = Pos;
        m_measureLine.name = "MeasureLine";
        // The blue bar shows the measured length. RelativeTimeShrink shrinks it while the tracer
        // walks.
        m_blueLine = m_measureLine.transform.Find("BlueLine").gameObject;



        if (Size > 0)
        {
            // Each ruler unit is 0.5 in bar scale, so a typed length of 12 gives a scale of 6.
            m_blueLine.transform.localScale = new Vector3(Size * 0.5f, 1, 1);
        }
    }

    /// <summary>
    /// Builds the perimeter figure at the target goal dot, dims its parts to 40 % alpha and gathers
    /// its corner markers.
    /// </summary>
    void InitMeasureTarget()
    {
        if (m_TargetTypes[m_currentTest] == 3)
        {
            // m_Objects holds the shape index chosen in InitGameVariables for this round's list.
            m_measureTarget = Instantiate(m_perimeterThreetypeIst[m_Objects[m_currentTest]]);
        }
        else if (m_TargetTypes[m_currentTest] == 4)
        {
            m_measureTarget = Instantiate(m_perimeterFourtypeIst[m_Objects[m_currentTest]]);
        }
        m_measureTarget.transform.position = m_TargetGoalDot.transform.position;
        if(m_TargetTypes[m_currentTest] == 3)
        {
            m_perimeterTarget = m_measureTarget.transform.Find("Trilateral").gameObject;
            m_measureTarget.name = "MeasureTarget";
        }
        else if (m_TargetTypes[m_currentTest] == 4)
        {
            m_perimeterTarget = m_measureTarget.transform.Find("Quadrilateral").gameObject;
            // These three quadrilateral prefabs get a different object name. Other code may select
            // on that name.
            if (m_measureTarget.name == "Quadrilateral_3(Clone)" || m_measureTarget.name == "Quadrilateral_4(Clone)" || m_measureTarget.name == "Trapezoid(Clone)")
            {
                m_measureTarget.name = "MeasureTarget1";
            }
            else
            {
                m_measureTarget.name = "MeasureTarget";
            }
        }
        
        // The figure stays dimmed until MoveTextGoToEquation lights the region and labels for a
        // correct answer, and MeasureRight dims them again.
        iTween.ColorTo(m_perimeterTarget, iTween.Hash("a", 0.4, "time", 0.1f));

        // Every perimeter prefab needs BlackDot and Region children. Otherwise Find returns null
        // and .gameObject throws.
        m_perimeterBlackDot = m_measureTarget.transform.Find("BlackDot").gameObject;
        m_perimeterRegion = m_measureTarget.transform.Find("Region").gameObject;


        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4, "time", 0.1f));


        m_perimeterFigure = m_measureTarget.transform.Find("Figure").gameObject;
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4, "time", 0.1f));


        foreach (Transform child in m_perimeterBlackDot.transform)
        {
            // Quaternion(0,0,0,0) is not a valid rotation. The corner markers rely on it as their
            // local rotation.
            child.transform.localRotation = new Quaternion(0, 0, 0, 0);
            // Corner markers are visited in child order. Index 0 is the start and the end of the
            // traced path.
            m_targetDotIst.Add(child);
        }

    }

    /// <summary>
    /// The area counterpart of InitMeasureTarget. It gathers no corner markers, because area rounds
    /// are not traced.
    /// </summary>
    void InitAreaMeasureTarget()
    {
        m_measureTarget = Instantiate(m_AreaQuadrilateralIst[m_Objects[m_currentTest]]);
        m_measureTarget.transform.position = m_TargetGoalDot.transform.position;
        m_measureTarget.name = "MeasureTarget";

        // Area prefabs name their outline "Quadrilateral", and MoveSelectTarget_Area measures slot
        // positions from its bounds.
        m_perimeterTarget = m_measureTarget.transform.Find("Quadrilateral").gameObject;
        iTween.ColorTo(m_perimeterTarget, iTween.Hash("a", 0.4, "time", 0.1f));

        m_perimeterRegion = m_measureTarget.transform.Find("Region").gameObject;
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4, "time", 0.1f));

        m_perimeterFigure = m_measureTarget.transform.Find("Figure").gameObject;
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4, "time", 0.1f));

    }

    /// <summary>
    /// Creates Int squares in the area group. It is called with 80 for picking, or with the typed
    /// count after a typed entry.
    /// </summary>
    void InitAreaSelectTarget(int Int)
    {
        for (int i = 0; i < Int; i++)
        {
            m_AreaSelectTarget = Instantiate(m_AreaSelectTargetPrefab);
            // The 1-based name is parsed with int.Parse as the count when the square is hovered or
            // clicked.
            m_AreaSelectTarget.name = (i + 1).ToString();
            m_AreaSelectTarget.transform.parent = m_AreaSelectTargetGroup.transform;
            // All squares start at the goal dot. ArrangeTarget then fans them out from the first
            // one.
            m_AreaSelectTarget.transform.localPosition = m_AreaSelectButtonGoalDot.transform.position;

            m_AreaSelectTarget.AddComponent<OnMouseAction>();

            m_AreaOrVolumeSelectTargetIst.Add(m_AreaSelectTarget);

        }

        // Positions are chained from element 0. Within a row each square is 0.5 to the right of
        // the previous one, and each new row starts 0.5 above the start of the row before it.
        // Square 23 is therefore column 3 of row 3.
        ArrangeTarget(m_AreaOrVolumeSelectTargetIst, 0.5f, 0.5f, ArrangeType.MoreRowFixedNumHorizontal, m_AreaOrVolumeSelectTargetIst.Count, 10);
    }

    void InitArea_Of_A_Side_Text()
    {
        m_targetFirstFigureText = Instantiate(m_TextMeshPrefab);
        m_targetFirstFigureText.SetActive(false);
        m_targetFirstFigureText.name = "FirstFigure";
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1.0f);
        m_targetFirstFigureText.transform.parent = m_perimeterFigure.transform.Find("FirstFigure");
        m_targetFirstFigureText.transform.localPosition = Vector3.zero;
        m_targetFirstFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetFirstFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FirstFigure").GetComponent<TextMesh>().text;
        m_targetFirstFigureTextNum = int.Parse(m_targetFirstFigureText.GetComponent<TextMesh>().text);

        m_targetSecondFigureText = Instantiate(m_TextMeshPrefab);
        m_targetSecondFigureText.SetActive(false);
        m_targetSecondFigureText.name = "SecondFigure";
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1.0f);
        m_targetSecondFigureText.transform.parent = m_perimeterFigure.transform.Find("SecondFigure");
        m_targetSecondFigureText.transform.localPosition = Vector3.zero;
        m_targetSecondFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetSecondFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("SecondFigure").GetComponent<TextMesh>().text;
        m_targetSecondFigureTextNum = int.Parse(m_targetSecondFigureText.GetComponent<TextMesh>().text);

        // Area is the product of the two labels. Sides 4 and 6 give 24.
        m_AreaNum = m_targetFirstFigureTextNum * m_targetSecondFigureTextNum;
    }

    /// <summary>
    /// The volume counterpart of InitAreaMeasureTarget.
    /// </summary>
    void InitVolumeMeasureTarget()
    {
        m_measureTarget = Instantiate(m_VolumeQuadrilateralIst[m_Objects[m_currentTest]]);
        m_measureTarget.transform.position = m_TargetGoalDot.transform.position;
        m_measureTarget.name = "MeasureTarget";

        m_perimeterTarget = m_measureTarget.transform.Find("Quadrilateral").gameObject;
        iTween.ColorTo(m_perimeterTarget, iTween.Hash("a", 0.4, "time", 0.1f));

        m_perimeterRegion = m_measureTarget.transform.Find("Region").gameObject;
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4, "time", 0.1f));

        m_perimeterFigure = m_measureTarget.transform.Find("Figure").gameObject;
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4, "time", 0.1f));

    }

    /// <summary>
    /// Creates Int cubes in the volume group at the volume goal dot. 48 cubes at 8 per row give 6
    /// rows.
    /// </summary>
    void InitVolumeSelectTarget(int Int)
    {
        for (int i = 0; i < Int; i++)
        {
            m_VolumeSelectTarget = Instantiate(m_VolumeSelectTargetPrefab);
            m_VolumeSelectTarget.name = (i + 1).ToString();
            m_VolumeSelectTarget.transform.parent = m_VolumeSelectTargetGroup.transform;
            m_VolumeSelectTarget.transform.localPosition = m_VolumeSelectButtonGoalDot.transform.position;
            m_VolumeSelectTarget.transform.localScale = new Vector3(m_VolumeSize, m_VolumeSize, m_VolumeSize);
            // Later cubes sort above earlier ones, so the overlapping isometric cubes draw back to
            // front.
            SetTargetLayer(m_VolumeSelectTarget, i);

            m_VolumeSelectTarget.AddComponent<OnMouseAction>();

            m_AreaOrVolumeSelectTargetIst.Add(m_VolumeSelectTarget);
        }

        // The cubes are 1 apart in both directions because m_VolumeSize is 1.
        ArrangeTarget(m_AreaOrVolumeSelectTargetIst, 1 * m_VolumeSize, 1 * m_VolumeSize, ArrangeType.MoreRowFixedNumHorizontal, m_AreaOrVolumeSelectTargetIst.Count, 8);
    }

    /// <summary>
    /// Volume labels are three dimensions. The third is the depth used for stacking in
    /// MoveSelectTarget_Volume.
    /// </summary>
    void InitVolume_Of_A_Side_Text()
    {

        m_targetFirstFigureText = Instantiate(m_TextMeshPrefab);
        m_targetFirstFigureText.SetActive(false);
        m_targetFirstFigureText.name = "FirstFigure";
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1.0f);
        m_targetFirstFigureText.transform.parent = m_perimeterFigure.transform.Find("FirstFigure");
        m_targetFirstFigureText.transform.localPosition = Vector3.zero;
        m_targetFirstFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetFirstFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FirstFigure").GetComponent<TextMesh>().text;
        m_targetFirstFigureTextNum = int.Parse(m_targetFirstFigureText.GetComponent<TextMesh>().text);

        m_targetSecondFigureText = Instantiate(m_TextMeshPrefab);
        m_targetSecondFigureText.SetActive(false);
        m_targetSecondFigureText.name = "SecondFigure";
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1.0f);
        m_targetSecondFigureText.transform.parent = m_perimeterFigure.transform.Find("SecondFigure");
        m_targetSecondFigureText.transform.localPosition = Vector3.zero;
        m_targetSecondFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetSecondFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("SecondFigure").GetComponent<TextMesh>().text;
        m_targetSecondFigureTextNum = int.Parse(m_targetSecondFigureText.GetComponent<TextMesh>().text);

        m_targetThirdFigureText = Instantiate(m_TextMeshPrefab);
        m_targetThirdFigureText.SetActive(false);
        m_targetThirdFigureText.name = "ThirdFigure";
        m_targetThirdFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1.0f);
        m_targetThirdFigureText.transform.parent = m_perimeterFigure.transform.Find("ThirdFigure");
        m_targetThirdFigureText.transform.localPosition = Vector3.zero;
        m_targetThirdFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetThirdFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("ThirdFigure").GetComponent<TextMesh>().text;
        m_targetThirdFigureTextNum = int.Parse(m_targetThirdFigureText.GetComponent<TextMesh>().text);

        // Volume is the product of the three labels. Dimensions 2, 3 and 4 give 24.
        m_VolumeNum = m_targetFirstFigureTextNum * m_targetSecondFigureTextNum * m_targetThirdFigureTextNum;
    }

    /// <summary>
    /// Builds the three type buttons in this round's shuffled order and centres them below the
    /// figure.
    /// </summary>
    void InitSelectTypeButton()
    {
        for (int i = 0; i < m_SelectButtonTypeMax; i++)
        {
            // The button prefab is picked through this round's shuffled order. m_SelectTypes is
            // only filled for mode 3.
            m_SelectButtonType = Instantiate(m_SelectButtonTypeIst[m_SelectTypes[m_currentTest][i]]);
            m_SelectButtonType.transform.parent = m_SelectTargetGroup.transform;
            // All three start on the goal dot at (0, -3.5). CentreArrangeTarget with a step of 5
            // then spreads them to x = -5, 0 and +5.
            m_SelectButtonType.transform.localPosition = m_TypeSelectButtonGoalDot.transform.position;
            m_SelectButtonType.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

            m_SelectButtonType.AddComponent<OnMouseAction>();

            m_SelectTypeIst.Add(m_SelectButtonType);
        }

        CentreArrangeTarget(m_SelectTypeIst, 5, false, ArrangeType.CentreArrangeHorizontal);
    }
    /// <summary>
    /// Builds Int area slots at Pos and arranges them X per row, 0.5 apart. MoveSelectTarget_Area
    /// passes the first side as X, so a 4 × 6 area gives 6 rows of 4.
    /// </summary>
    void InitTargetDot(int Int, Vector3 Pos, int X)
    {
        for (int i = 0; i < Int; i++)
        {
            m_TargetDot = Instantiate(m_TargetDotPrefab);
            m_TargetDot.name = "TargetDot";
            m_TargetDot.transform.parent = m_TragetDotGroup.transform;
            // Every slot starts at Pos, and the arranging chains the rest from slot 0. Slot 0
            // therefore stays at Pos as the bottom-left corner.
            m_TargetDot.transform.position = Pos;
            m_TargetDotIst.Add(m_TargetDot);
        }

        ArrangeTarget(m_TargetDotIst, 0.5f, 0.5f, ArrangeType.MoreRowFixedNumHorizontal, m_TargetDotIst.Count, X);
    }

    /// <summary>
    /// Builds Int volume slots at Pos and stacks them through ArrangeVolumeTarget, with Lenght rows
    /// of Wide cubes per layer.
    /// </summary>
    void InitTargetDot(int Int, Vector3 Pos, int Lenght, int Wide)
    {
        for (int i = 0; i < Int; i++)
        {
            m_TargetDot = Instantiate(m_TargetDotPrefab);
            m_TargetDot.name = "TargetDot";
            m_TargetDot.transform.parent = m_TragetDotGroup.transform;
            m_TargetDot.transform.position = Pos;
            m_TargetDotIst.Add(m_TargetDot);
        }

        // Cubes are stacked using the negative isometric offset inside each row. Rows step in x
        // and layers step in y.
        ArrangeVolumeTarget(m_TargetDotIst, 1 * m_VolumeSize, 1 * m_VolumeSize, -m_VolumeArrangeOffset.x, -m_VolumeArrangeOffset.y, Lenght, Wide);
    }

    /// <summary>
    /// Hidden until a square or cube is previewed. RefurbishNumPanel then moves it and fills in the
    /// count.
    /// </summary>
    void InitNumberPanel()
    {
        m_NumberPanel = Instantiate(m_NumberPanelPrefab);
        m_NumberPanel.name = "NumberPanel";
        m_NumberPanel.transform.position = Vector3.zero;
        m_NumberPanel.SetActive(false);

        m_NumberPanelText = m_NumberPanel.transform.Find("Text").gameObject;
    }

    void InitSignText(ref GameObject TextTarget, Vector3 TextPos, string TextNum, int FontSize)
    {
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_TextParentGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.GetComponent<TextMesh>().fontSize = FontSize;
    }
    
    void SetTargetLayer(GameObject Obj, int layer)
    {
        // The sort order accumulates on the instance, so a cube at index i ends at the prefab
        // value plus i + 2.
        Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder += (layer + 2);
    }

    /// <summary>
    /// Lays items out in a line and inserts an extra gap before every index that is a multiple of
    /// SeveralGroup, except index 1. With groups of 3, gaps come before items 3, 6, and so on.
    /// </summary>
    void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                if (i == (i / SeveralGroup) * SeveralGroup && i > 1)
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1, 0, 0);
                }
                else
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                }
            }

        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// Sum is not read. Num is the count per row, and the outer loop runs ceil(Count / Num) times,
    /// so 24 items at 10 per row give 3 rows.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {

                case ArrangeType.MoreRowFixedNumVertical:
                    {
                        for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                        {
                            if (i * Num != 0)
                            {
                                Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                            }
                            // The inner loop runs to the end of the list on every row pass. Later
                            // rows overwrite positions set by earlier passes, and only the last
                            // pass leaves the final layout.
                            for (int j = 1 + i * Num; j < Ist.Count; j++)
                            {
                                Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                            }

                        }
                        break;
                    }
                case ArrangeType.MoreRowFixedNumHorizontal:
                    {
                        for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                        {
                            //i=按照列数分配行数
                            if (i * Num != 0)
                            {
                                // A row's first item goes above the previous row's first item, not
                                // after the previous row's last item.
                                Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                            }
                            for (int j = 1 + i * Num; j < Ist.Count; j++)
                            {
                                Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                            }

                        }
                        break;
                    }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// Packs cubes into layers of NumWide × NumLength. In each row, cubes go along the isometric
    /// depth offset. Rows advance in x, and a new layer starts ObjdistanceY higher. Width 3 by
    /// length 2 gives 6 cubes per layer.
    /// </summary>
    void ArrangeVolumeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, float ObjdistanceZ_X, float ObjdistanceZ_Y, int NumLength, int NumWide)
    {
        // Cubes per layer. The outer loop runs once per layer, including a partial last one.
        int Num = NumWide * NumLength;
        if (Ist.Count > 0)
        {
            for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
            {
                if (i * Num != 0)
                {
                    // A new layer starts straight above the first cube of the layer below.
                    Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);

                }
                // Each layer holds NumLength rows of NumWide cubes. With a first label of 3 and a
                // depth of 2, a layer holds 6 cubes, and 12 cubes fill 2 layers.
                for (int j = 0; j < NumLength; j++)
                {
                    //Y轴上行数
                    if (j * NumWide != 0)
                    {
                        //列数
                        int L = (Ist.Count % NumWide == 0 ? Ist.Count / NumWide : Ist.Count / NumWide + 1);
                        // L is the total row count. This skips starting a row that would lie past
                        // the end of the list when the last layer is partial.
                        if (j + i * Num / NumWide < L)
                        {
                            Ist[i * Num + j * NumWide].transform.position = Ist[i * Num + j * NumWide - NumWide].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                    }
                    // Inside a row, each cube is offset by the depth step from the previous cube.
                    // The bound check stops at the end of a partial last layer.
                    for (int k = 1 + j * NumWide; k < j * NumWide + NumWide; k++)
                    {
                        //每一行排布
                        if (i * Num + k < Ist.Count)
                        {
                            Ist[i * Num + k].transform.position = Ist[i * Num + k - 1].transform.position + new Vector3(ObjdistanceZ_X, ObjdistanceZ_Y, 0);
                        }
                    }
                }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    {
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        break;
                    }
                case ArrangeType.OneRowRandomNumVertical:
                    {
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        break;
                    }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// Spreads the items symmetrically around their current x or y, Objdistance apart. Each item's
    /// offset is applied to its world position but written to localPosition, which is only correct
    /// while the parent sits at the origin. InitGroup places it there.
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    {
                        // A single item is left where it is.
                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        else
                        {
                            // With an even count, the two middle items sit half a step from the
                            // centre. With 4 items and a step of 5, the offsets are -7.5, -2.5,
                            // +2.5 and +7.5.
                            if (Ist.Count % 2 == 0)
                            {
                                //选项偶数时
                                float Num1 = Objdistance / 2;
                                for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                                {
                                    if (i == (Ist.Count / 2 - 1))
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - Num1, "time", 1f, "easeType", iTween.EaseType.linear));
                                        }
                                        else
                                        {
                                            Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - Num1, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                        }
                                        Num1 += Objdistance;
                                    }
                                    else
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - Num1, "easeType", iTween.EaseType.linear, "time", 1f));
                                        }
                                        else
                                        {
                                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Num1, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                        }

                                        Num1 += Objdistance;
                                    }
                                }

                                // The right half mirrors the left. The first item right of the
                                // middle moves half a step, and each further item moves one whole
                                // step more.
                                float Num2 = Objdistance / 2;
                                for (int i = Ist.Count / 2; i < Ist.Count; i++)
                                {
                                    if (i == (Ist.Count / 2))
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + Num2, "easeType", iTween.EaseType.linear, "time", 1f));
                                        }
                                        else
                                        {
                                            Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + Num2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                        }
                                        Num2 += Objdistance;
                                    }
                                    else
                                    {

                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + Num2, "easeType", iTween.EaseType.linear, "time", 1f));
                                        }
                                        else
                                        {
                                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Num2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                        }
                                        Num2 += Objdistance;
                                    }
                                }
                            }
                            else
                            {
                                // With an odd count, the middle item stays put and the others move
                                // out in whole steps. With 3 items and a step of 5, the offsets
                                // are -5, 0 and +5.
                                float Num1 = Objdistance;
                                for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - Num1, "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Num1, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }


                                    Num1 += Objdistance;
                                }

                                // The middle item at index Count / 2 is skipped, so it keeps its
                                // place.
                                float Num2 = Objdistance;
                                for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + Num2, "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Num2, Ist[i].transform.position.y, Ist[i].transform.position.z);

                                    }
                                    Num2 += Objdistance;
                                }
                            }
                        }
                        break;
                    }


                // The same spacing rules as the horizontal case, applied along y.
                case ArrangeType.CentreArrangeVertical:
                    {

                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        else
                        {
                            if (Ist.Count % 2 == 0)
                            {
                                //选项偶数时
                                float Num1 = Objdistance / 2;
                                for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                                {

                                    if (i == (Ist.Count / 2 - 1))
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - Num1, "time", 1f, "easeType", iTween.EaseType.linear));
                                        }
                                        else
                                        {
                                            Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - Num1, Ist[Ist.Count / 2 - 1].transform.position.z);
                                        }
                                        Num1 += Objdistance;
                                    }
                                    else
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - Num1, "easeType", iTween.EaseType.linear, "time", 1f));
                                        }
                                        else
                                        {
                                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - Num1, Ist[i].transform.position.z);
                                        }
                                        Num1 += Objdistance;
                                    }
                                }

                                float Num2 = Objdistance / 2;
                                for (int i = Ist.Count / 2; i < Ist.Count; i++)
                                {
                                    if (i == (Ist.Count / 2))
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + Num2, "easeType", iTween.EaseType.linear, "time", 1f));
                                        }
                                        else
                                        {
                                            Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + Num2, Ist[Ist.Count / 2].transform.position.z);
                                        }
                                        Num2 += Objdistance;
                                    }
                                    else
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + Num2, "easeType", iTween.EaseType.linear, "time", 1f));
                                        }
                                        else
                                        {
                                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + Num2, Ist[i].transform.position.z);
                                        }
                                        Num2 += Objdistance;
                                    }
                                }
                            }
                            else
                            {
                                float Num1 = Objdistance;
                                for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - Num1, "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - Num1, Ist[i].transform.position.z);
                                    }


                                    Num1 += Objdistance;
                                }

                                float Num2 = Objdistance;
                                for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + Num2, "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + Num2, Ist[i].transform.position.z);

                                    }
                                    Num2 += Objdistance;
                                }
                            }
                        }
                        break;
                    }
            }
        
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    void SetLine()
    {
        // The line starts with no points. SetMoveLine adds the corners as the tracer reaches them.
        m_line = new VectorLine("line", new List<Vector2>(), null, 0.06f, LineType.Continuous, Joins.Fill);
        m_line.color = m_LineColor;
        m_line.drawTransform = transform;

        // Cleared so that SetMoveLine appends corners again for the new trace.
        m_addLine = false;
    }



    /// <summary>
    /// Clamps the ball to the ruler, converts its x into Num and refreshes every display of that
    /// value.
    /// </summary>
    void RefreshMeasureBallstatus()
    {
        // The ball is clamped to the ruler, which gives a reading from 0 to 25 in half-unit steps.
        m_measureBall.transform.position = new Vector3(Mathf.Clamp(m_measureBall.transform.position.x , -6.25f, 6.25f), m_measureBall.transform.position.y, m_measureBall.transform.position.z);

        // Each ruler unit is half a world unit, so x = -2.75 gives (-2.75 + 6.25) / 0.5 = 7.
        Num = (m_measureBall.transform.position.x + 6.25f) / 0.5f;

        m_fixRulerText.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
        // The hidden readout clone tracks the same value, so it shows the right number when
        // DoubleClickAfter reveals it.
        m_measureFigure.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();

        // Uses the same scale as the release branch in Update. Num * 0.5 equals the ball's
        // distance from zero, which is 3.5 for a reading of 7.
        m_blueLine.transform.localScale = new Vector3(Num * 0.5f, 1, 1);

		if (ResourceManager.Instance.isTablet)
		{
			// On tablets there is no double-click, so a nonzero reading enables the confirm button
			// instead.
			if (Num > 0)
			{
				m_ISNUMBERBUTTON = false;
				m_BACKSPACE = false;
				m_ISPREIMTER = true;
				m_ISAREA = false;
				m_ISVOLUME = false;

				ChangeiOSConfirmButton(true);
			}


		}


    }
    /// <summary>
    /// Restarts the current round without advancing. It is ignored while an animation runs.
    /// </summary>
    void RedoCurrentTest()
    {
        if (m_duringAnimation == false)
        {
            // Hides the tablet confirm button, so a selection from the abandoned round cannot be
            // confirmed.
            ChangeiOSConfirmButton(false);

            m_currentTestIsCorrect = false;


            // NewTest rebuilds the same round because m_currentTest was not advanced.
            NewTest();
        }
    }

    /// <summary>
    /// Tablet input uses tap-to-highlight and a separate confirm button, instead of hover and
    /// direct click. "up" only acts when the same button was pressed in "down", so dragging off a
    /// button cancels the press.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                {
                    if (sender != p_iOSConfirmButton)
                    {
                        // Tapping a square previews the count. All previews are cleared first,
                        // then squares 1..n are lit, because the names are 1-based counts.
                        if (m_buttonName.transform.parent.name == "AreaSelectTargetGroup")
                        {
                            m_ISNUMBERBUTTON = false;
                            m_BACKSPACE = false;
                            m_TYPEBUTTON = false;
                            m_ISPREIMTER = false;
                            m_ISAREA = true;
                            m_ISVOLUME = false;

                            // Clears any earlier preview before lighting the new one, because the
                            // tablet "exit" branch never clears square previews.
                            m_NumberPanel.SetActive(false);
                            RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, 0);
                            for (int i = 0; i < m_AreaOrVolumeSelectTargetIst.Count; i++)
                            {
                                m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                            }

                            // The square's 1-based name is the count it previews.
                            m_buttonNumber = int.Parse(m_buttonName.name);
                            m_NumberPanel.SetActive(true);
                            RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, m_buttonNumber);
                            for (int i = 0; i < m_buttonNumber; i++)
                            {
                                m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }

							// Shows the confirm button. The count is committed only when
							// p_iOSConfirmButton is pressed.
							ChangeiOSConfirmButton(true);
                        }
                        if (m_buttonName.transform.parent.name == "VolumeSelectTargetGroup")
                        {
                            m_ISNUMBERBUTTON = false;
                            m_BACKSPACE = false;
                            m_TYPEBUTTON = false;
                            m_ISPREIMTER = false;
                            m_ISAREA = false;
                            m_ISVOLUME = true;

                            m_NumberPanel.SetActive(false);
                            RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, 0);
                            for (int i = 0; i < m_AreaOrVolumeSelectTargetIst.Count; i++)
                            {
                                m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                            }

                            m_buttonNumber = int.Parse(m_buttonName.name);
                            m_NumberPanel.SetActive(true);
                            RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, m_buttonNumber);
                            for (int i = 0; i < m_buttonNumber; i++)
                            {
                                m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }
                            ChangeiOSConfirmButton(true);
                        }
                    }
                    break;   
                }
            case "exit":
                {
                    if (sender != p_iOSConfirmButton)
                    {
                        // Dragging off a held button undoes its pressed look and cancels the
                        // pending press.
                        if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsClickButton == m_buttonName)
                        {
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                            m_buttonName.transform.Find("Click").gameObject.SetActive(false);

						}
                        if (m_buttonName.name == "Backspace" && m_IsClickButton == m_buttonName)
                        {

                            m_IsClickButton = null;
                            m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
                        }

                        if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsClickButton == m_buttonName)
                        {
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        }
                    }
                    break;
                }
            case "down":
                {
                    if (sender == p_iOSConfirmButton)
                    {
                        // Confirming the ruler starts the same sequence as the desktop
                        // double-click in OnGUI.
                        if (m_ISPREIMTER)
                        {
                            m_IsMDoubleClick = true;
                            DoubleClickAfter();
                            m_duringAnimation = true;

                            ChangeiOSConfirmButton(false);
                        }
                        else if (m_ISAREA)
                        {
                            // Lights the chosen squares again just before the commit, as the
                            // desktop click path does.
                            for (int i = 0; i < m_buttonNumber; i++)
                            {
                                m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }

                            m_duringAnimation = true;

                            // The number panel fades out and self-hides after 1 second. Meanwhile
                            // surplus squares shrink away and the kept ones are split into right
                            // and extra lists, before they move 1 second later.
                            ProduceMeasureFigure();
                            iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel,"oncompletetarget", gameObject));
                            HideUnnecessaryTarget(m_AreaOrVolumeSelectTargetIst);
                            TidyRightTarget();

                            Invoke("MoveSelectTarget_Area", 1);
                        }
                        else if (m_ISVOLUME)
                        {
                            for (int i = 0; i < m_buttonNumber; i++)
                            {
                                m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }

                            m_duringAnimation = true;

                            ProduceMeasureFigure();
                            iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", gameObject));
                            HideUnnecessaryTarget(m_AreaOrVolumeSelectTargetIst);
                            TidyRightTarget();

                            Invoke("MoveSelectTarget_Volume", 1);
						}

                        // The confirm button is hidden after any branch, so it cannot be pressed
                        // twice.
                        ChangeiOSConfirmButton(false);
                    }
                    else
                    {
                        // A tablet press only highlights the button. The action waits for "up" on
                        // the same button.
                        if (m_buttonName.transform.parent.name == "ButtonManager")
                        {
                            m_IsClickButton = m_buttonName;
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                            m_buttonName.transform.Find("Click").gameObject.SetActive(true);
						}
                        if (m_buttonName.name == "Backspace")
                        {

                            m_IsClickButton = m_buttonName;
                            m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                        }

                        if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                        {
                            m_IsClickButton = m_buttonName;
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        }
                    }
                    break;

				}
            case "up":
                {
                    if (sender != p_iOSConfirmButton)
                    {
                        if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsClickButton == m_buttonName)
                        {
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("Click").gameObject.SetActive(true);

                            if (m_IsStartOneNum)
                            {
                                m_duringAnimation = true;
                                // The second digit press records the units digit and blocks input
                                // until ButtonClick has processed the full number.
                                m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text.ToString());
                            }
                            else
                            {
                                // A first press records the tens digit, and ButtonClick then
                                // switches to the units place.
                                m_buttonTenNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text.ToString());
                            }

                            // The short delay lets the Click highlight show before ButtonClick
                            // hides it.
                            Invoke("ButtonClick", 0.1f);
                        }
                        if (m_buttonName.name == "Backspace" && m_IsClickButton == m_buttonName)
                        {
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);

                            // On tablets, backspace acts on release. The desktop path acts on
                            // "down".
                            ClickBackspace();
                        }

                        if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsClickButton == m_buttonName)
                        {
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);

                            // Input stays blocked from the moment a type is chosen until
                            // JudgeSelectType ends the round or RightSelectTypeText reopens input.
                            m_duringAnimation = true;

                            m_ClickNumber = m_buttonName.name;
                            Invoke("ProduceTypeText", 1);
                            HideUnnecessaryTarget(m_SelectTypeIst);
                        }
                    }
                    break;
                }
        }
    }



	/// <summary>
	/// Every input is dropped during animations. The redo button is handled before the status-bar
	/// filter, and every other status-bar object is ignored after it.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
        if (m_duringAnimation)
        {
            return;
        }

		// base.MouseActions runs before the p_blocked test, so it still receives the events that
		// this method then ignores.
		base.MouseActions(sender, eventString);

		if (p_blocked)
			return;

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        if (sender != p_iOSConfirmButton)
        {
            // m_buttonName remembers the last non-confirm sender, because the tablet confirm press
            // must act on the previously selected button.
            m_buttonName = sender;
        }

        // Tablets use their own press-and-confirm handling, and the switch below is the desktop
        // mouse path.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {

            switch (eventString)
            {

                // Hovering highlights the element under the pointer.
                case "enter":
                    {
                        if (m_buttonName.transform.parent.name == "ButtonManager")
                        {
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                            m_buttonName.transform.Find("Click").gameObject.SetActive(true);
						}
                        if (m_buttonName.name == "Backspace")
                        {
                            m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                        }

                        if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                        {
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        }
                        // On desktop, hovering previews the count and the number panel. Leaving
                        // clears it, and a click commits it.
                        if (m_buttonName.transform.parent.name == "AreaSelectTargetGroup")
                        {
                            m_buttonNumber = int.Parse(m_buttonName.name);
                            m_NumberPanel.SetActive(true);
                            RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, m_buttonNumber);
                            for (int i = 0; i < m_buttonNumber; i++)
                            {
                                m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }
                        }
                        if (m_buttonName.transform.parent.name == "VolumeSelectTargetGroup")
                        {
                            m_buttonNumber = int.Parse(m_buttonName.name);
                            m_NumberPanel.SetActive(true);
                            RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, m_buttonNumber);
                            for (int i = 0; i < m_buttonNumber; i++)
                            {
                                m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }
                        }
                        break;
                    }
                // Leaving an element undoes what "enter" turned on.
                case "exit":
                    {
                        if (m_buttonName.transform.parent.name == "ButtonManager")
                        {
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                            m_buttonName.transform.Find("Click").gameObject.SetActive(false);
						}
                        if (m_buttonName.name == "Backspace")
                        {

                            m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
                        }

                        if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                        {

                            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        }
                        // Leaving a square or cube hides the panel and unlights every item, not
                        // only the ones the hover lit.
                        if (m_buttonName.transform.parent.name == "AreaSelectTargetGroup")
                        {
                            m_NumberPanel.SetActive(false);
                            RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, 0);
                            for (int i = 0; i < m_AreaOrVolumeSelectTargetIst.Count; i++)
                            {
                                m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                            }
                        }
                        if (m_buttonName.transform.parent.name == "VolumeSelectTargetGroup")
                        {
                            m_NumberPanel.SetActive(false);
                            RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, 0);
                            for (int i = 0; i < m_AreaOrVolumeSelectTargetIst.Count; i++)
                            {
                                m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                            }
                        }
                        break;
                    }
                case "down":
                    {
                        // The IsInvoking check drops a second digit press made during the
                        // 0.1-second wait before ButtonClick.
                        if (m_buttonName.transform.parent.name == "ButtonManager" && !IsInvoking("ButtonClick"))
                        {

                            m_buttonName.transform.Find("Click").gameObject.SetActive(true);
                            // The same digit bookkeeping as the tablet "up" branch, done here on
                            // "down".
                            if (m_IsStartOneNum)
                            {
                                m_duringAnimation = true;
                                m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text.ToString());
                            }
                            else
                            {
                                m_buttonTenNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text.ToString());
                            }
                            Invoke("ButtonClick", 0.1f);
                        }
                        // On desktop, backspace acts on press.
                        if (m_buttonName.name == "Backspace")
                        {
                            m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                            ClickBackspace();
                        }

                        // Choosing a type locks input and hides all three buttons. One second
                        // later, ProduceTypeText spawns the chosen word.
                        if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                        {
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);

                            m_duringAnimation = true;
                            m_ClickNumber = m_buttonName.name;
                            Invoke("ProduceTypeText", 1);
                            HideUnnecessaryTarget(m_SelectTypeIst);
                        }

                        // Clicking square n commits n. The count text appears, the panel fades,
                        // squares n + 1 onward shrink away, the picks are split, and one second
                        // later the correct ones fly to their slots.
                        if (m_buttonName.transform.parent.name == "AreaSelectTargetGroup")
                        {
                            m_buttonNumber = int.Parse(m_buttonName.name);
                            for (int i = 0; i < m_buttonNumber; i++)
                            {
                                m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }
                            m_duringAnimation = true;

                            ProduceMeasureFigure();
                            iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", gameObject));
                            HideUnnecessaryTarget(m_AreaOrVolumeSelectTargetIst);
                            TidyRightTarget();

                            Invoke("MoveSelectTarget_Area", 1);

                        }
                        // The same commit sequence for cubes, ending in MoveSelectTarget_Volume.
                        if (m_buttonName.transform.parent.name == "VolumeSelectTargetGroup")
                        {
                            m_buttonNumber = int.Parse(m_buttonName.name);
                            for (int i = 0; i < m_buttonNumber; i++)
                            {
                                m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }
                            m_duringAnimation = true;

                            ProduceMeasureFigure();
                            iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", gameObject));
                            HideUnnecessaryTarget(m_AreaOrVolumeSelectTargetIst);
                            TidyRightTarget();

                            Invoke("MoveSelectTarget_Volume", 1);
                        }
                        break;
                    }


            }
        }

       
	}

    /// <summary>
    /// Everything from index m_buttonNumber onward shrinks and is then deactivated. m_buttonNumber
    /// must hold the chosen count before this is called. For type buttons it is still 0, so all
    /// three buttons hide.
    /// </summary>
    void HideUnnecessaryTarget(List<GameObject> Ist)
    {
        for (int i = m_buttonNumber; i < Ist.Count; i++)
        {
            // Each item shrinks over 0.5 s after a 0.5 s delay, and HideSelect then deactivates
            // it.
            iTween.ScaleTo(Ist[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "HideSelect", "oncompleteparams", Ist[i], "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// The callback target for the shrink. Its parameter is the item passed as oncompleteparams.
    /// </summary>
    void HideSelect(GameObject I)
    {
        I.SetActive(false);
    }

    /// <summary>
    /// Alpha is restored before hiding, so the panel is opaque the next time it is shown.
    /// </summary>
    void Hide(GameObject obj)
    {
        iTween.ColorTo(obj, iTween.Hash("a", 1, "time", 0));
        obj.SetActive(false);
    }

    /// <summary>
    /// Moves the number panel over item Int and shows Int. An Int of 0 parks the panel instead.
    /// </summary>
    void RefurbishNumPanel(List<GameObject> Ist, int Int)
    {
        if (Int > 0)
        {
            if (m_LevelTypes[m_currentTest] == 1)
            {
                // The panel floats over the last selected square. For cubes it is offset by that
                // cube's sprite extents, so it sits above the stack's top corner.
                m_NumberPanel.transform.position = new Vector3(Ist[Int - 1].transform.position.x, Ist[Int - 1].transform.position.y + 0.5f, 0);
                m_NumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
            }
            else if (m_LevelTypes[m_currentTest] == 2)
            {
                // The size comes from m_VolumeSelectTarget, the last cube created. Every cube is
                // the same prefab at the same scale, so any one gives the same extents.
                m_NumberPanel.transform.position = new Vector3(Ist[Int - 1].transform.position.x + m_VolumeSelectTarget.transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.x, Ist[Int - 1].transform.position.y + 1f + m_VolumeSelectTarget.transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y, 0);
                m_NumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
            }
        }
        else
        {
            // Parks the panel at the origin with the text 0 while it is hidden.
            m_NumberPanel.transform.position = Vector3.zero;
            m_NumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
        
    }

    /// <summary>
    /// Creates the count that flies into the equation for picking rounds. It starts at the number
    /// panel's text position and fades toward 40 % alpha.
    /// </summary>
    void ProduceMeasureFigure()
    {
        m_measureFigure = Instantiate(m_TextMeshPrefab);
        m_measureFigure.transform.parent = m_TextParentGroup.transform;
        // A world position written as localPosition is correct here because m_TextParentGroup sits
        // at the origin.
        m_measureFigure.transform.localPosition = m_NumberPanel.transform.Find("Text").position;
        m_measureFigure.GetComponent<TextMesh>().fontSize = 35;
        m_measureFigure.GetComponent<TextMesh>().text = m_buttonNumber.ToString();
        // The count fades toward 40 % over 1.5 s. MeasureRight_AreaVolume restores full alpha on a
        // correct result.
        iTween.ColorTo(m_measureFigure, iTween.Hash("a", 0.4, "time", 1.5f));

        // Detaches the labels from the figure so they can fly to the equation on their own. While
        // they are children, colour tweens on the figure would also reach them, because iTween
        // includes children by default.
        m_targetFirstFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetSecondFigureText.transform.parent = m_TextParentGroup.transform;
        if (m_LevelTypes[m_currentTest] == 2)
        {
            m_targetThirdFigureText.transform.parent = m_TextParentGroup.transform;
        }

    }

    /// <summary>
    /// Returns the keypad to the tens place. It removes the tens digit text, restores the fill
    /// boxes and the arrow, and again enables only digits 0 to 3.
    /// </summary>
    void ClickBackspace()
    {
        Destroy(m_SelectTenText);

        if (ResourceManager.Instance.isTablet)
        {
            foreach (Transform child in m_PerimeterSelectButton.transform.Find("ButtonManager"))
            {
                child.transform.Find("Rim").gameObject.SetActive(false);
            }
        }

        m_tenFillLift.SetActive(true);
        m_tenFillRight.transform.Find("Show").gameObject.SetActive(false);


        m_buttonText.GetComponent<TextMesh>().text = "十位";
        m_buttonArrows.transform.localPosition = new Vector3(-0.3f, -0.91f, 0);
        m_buttonBackspace.SetActive(false);

        // Every digit is disabled first and the first four are re-enabled afterwards, so digits 4
        // to 9 cannot be pressed for the tens place.
        for (int i = 0; i < m_selectButtonChildIst.Count; i++)
        {
            iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 0.5f, "time", 0));
            m_selectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = false;
            m_selectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }

        for (int i = 0; i < 4; i++)
        {
            iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
            if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
            {
                m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
            }
            if (m_selectButtonChildIst[i].GetComponent<OnMouseAction>() == null)
            {
                m_selectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
            }
            else
            {
                m_selectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = true;
                m_selectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = true;
            }
        }

        // m_buttonName is the backspace button itself here, so its highlight is switched off.
        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);

        // The next digit press is treated as the tens digit again.
        m_IsStartOneNum = false;

    }


    /// <summary>
    /// A two-step entry. The first press shows the tens digit, then the second press combines both
    /// digits. Tens 2 and units 7 give 27. A leading 0 is shown as "07".
    /// </summary>
    void ButtonClick()
    {
        // The second press combines the digits and hands off either to the trace or to the picking
        // grid.
        if (m_IsStartOneNum)
        {
            m_buttonName.transform.Find("Click").gameObject.SetActive(false);
            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);

            // Tens 3 and units 9 give 39, the largest value the tens cap allows.
            m_buttonNumber = m_buttonOneNumber + m_buttonTenNumber * 10;

            // Centres the finished number over the fill position.
            m_SelectTenText.transform.position = new Vector3(0, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);

            if (m_buttonTenNumber == 0)
            {
                m_SelectTenText.GetComponent<TextMesh>().text = "0" + m_buttonNumber.ToString();
            }
            else
            {
                m_SelectTenText.GetComponent<TextMesh>().text = m_buttonNumber.ToString();
            }
            // The keypad and fill boxes disappear once the number is complete.
            m_PerimeterFill.SetActive(false);
            m_PerimeterSelectButton.SetActive(false);

            m_IsStartTenNum = true;

            // For perimeter, the typed number becomes the bar length on a fresh tracer, and
            // SelectButtonInvoke starts the walk.
            if(m_LevelTypes[m_currentTest] == 0)
            {
                Num = m_buttonNumber;

                // The line is centred by shifting it left by a quarter of the length. Integer
                // division truncates, so 13 shifts by 3, not by 3.25.
                InitLine(new Vector3(-m_buttonNumber / 4, -2.5f, 0), m_buttonNumber);

                SelectButtonInvoke();
            }
            else
            {
                // An entry of 0 goes straight to EndJudge, which no shown method defines. Any
                // other value lays out exactly that many squares.
                if (m_buttonNumber == 0)
                {
                    iTween.MoveTo(m_SelectTenText, iTween.Hash("position", new Vector3(m_AreaSelectButtonGoalDot.transform.position.x - 0.5f, m_AreaSelectButtonGoalDot.transform.position.y - 0.5f, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "EndJudge", "oncompletetarget", base.gameObject));
                }
                else
                {
                    iTween.MoveTo(m_SelectTenText, iTween.Hash("position", new Vector3(m_AreaSelectButtonGoalDot.transform.position.x - 0.5f, m_AreaSelectButtonGoalDot.transform.position.y - 0.5f, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "SelectButtonInvokeArea", "oncompletetarget", base.gameObject));
                }
            }

            
        }
        else
        {
            m_buttonName.transform.Find("Click").gameObject.SetActive(false);
            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
            m_SelectTenText = Instantiate(m_TextMeshPrefab);
            // The x shift uses the font size read before it is set to 35 below.
            m_SelectTenText.transform.position = new Vector3(m_FillGoalDot.transform.position.x - m_TextSpacing * m_SelectTenText.GetComponent<TextMesh>().fontSize / 100f / 2, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);
            m_SelectTenText.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            m_SelectTenText.GetComponent<TextMesh>().text = m_buttonTenNumber.ToString();
            m_SelectTenText.GetComponent<TextMesh>().fontSize = 35;
            m_SelectTenText.transform.parent = m_TextParentGroup.transform;
            m_tenFillLift.SetActive(false);
            m_tenFillRight.transform.Find("Show").gameObject.SetActive(true);

            // Switches the keypad caption to the units place and moves the arrow under the units
            // box.
            m_buttonText.GetComponent<TextMesh>().text = "个位";
            m_buttonArrows.transform.localPosition = new Vector3(0.3f, -0.91f, 0);
            m_buttonBackspace.SetActive(true);

            // All ten digits are enabled for the units place.
            for (int i = 0; i < m_selectButtonChildIst.Count; i++)
            {
                iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));

                if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
                {
                    m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
                }
                if (m_selectButtonChildIst[i].GetComponent<OnMouseAction>() == null)
                {
                    m_selectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
                }
                else
                {
                    m_selectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = true;
                    m_selectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = true;
                }
            }
            // The next press will fill the units digit.
            m_IsStartOneNum = true;
        }
    }
    /// <summary>
    /// The typed-mode counterpart of DoubleClickAfter. It sends the tracer to the first corner and
    /// the typed number to the same answer spot at (-2.5, -4).
    /// </summary>
    void SelectButtonInvoke()
    {
        // After a 1 s delay the tracer moves to corner 0, and MeasureLineMoveAfter begins the walk
        // as in the ruler path.
        iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "easeType", iTween.EaseType.linear, "delay", 1, "time", 1, "oncomplete", "MeasureLineMoveAfter", "oncompletetarget", gameObject));
        iTween.MoveTo(m_SelectTenText, iTween.Hash("position", new Vector3(-2.5f, -4, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack));
        // Scales the typed number so that its glyphs match the side labels' font size.
        float Number = (float)m_targetFirstFigureText.GetComponent<TextMesh>().fontSize / (float)m_SelectTenText.GetComponent<TextMesh>().fontSize;
        iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(Number, Number, Number), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack));

        // The labels are detached as in DoubleClickAfter, so they can fly to the equation on their
        // own.
        m_targetFirstFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetSecondFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetThirdFigureText.transform.parent = m_TextParentGroup.transform;
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.transform.parent = m_TextParentGroup.transform;
        }
    }

    /// <summary>
    /// Typed-mode area builds exactly the typed number of squares, lights them all, splits them,
    /// and moves the correct ones one second later.
    /// </summary>
    void SelectButtonInvokeArea()
    {
        m_targetFirstFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetSecondFigureText.transform.parent = m_TextParentGroup.transform;    
        // m_buttonNumber is at least 1 here, because an entry of 0 takes the other branch in
        // ButtonClick.
        InitAreaSelectTarget(m_buttonNumber);
        for (int i = 0; i < m_buttonNumber; i++)
        {
            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
        }
        // If the typed count is above the target, the surplus squares go into the error list and
        // later flash.
        TidyRightTarget();
        Invoke("MoveSelectTarget_Area", 1);

    }
    /// <summary>
    /// Moves Ist[i] onto targetIst[i], so targetIst must hold at least as many items. That holds
    /// because the right list never exceeds the correct count that sized the slots.
    /// </summary>
    void MoveRightTargetList(List<GameObject> Ist, List<GameObject> targetIst, string Funtion)
    {
        for (int i = 0; i < Ist.Count; i++)
        {
            // Only the last mover triggers the completion callback. Its delay is the largest, so
            // it finishes last.
            if (i == Ist.Count - 1)
            {
                // With 24 items, the last starts at 0.5 + 23 * 0.1 = 2.8 s and ends at 3.8 s.
                // Funtion runs only then.
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", Funtion, "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// Extra pieces line up along the ground, starting under the monster, Offsett apart, after a 1
    /// second pause.
    /// </summary>
    System.Collections.IEnumerator MoveErrorTargetList(List<GameObject> ErrorIst, float Offsett, float Y)
    {
        // The one-second wait lets the ErrorFlicker flashes, which end at 0.8 s, finish first.
        yield return new WaitForSeconds(1);
        for (int i = 0; i < ErrorIst.Count; i++)
        {
            if (i == ErrorIst.Count - 1)
            {
                // Each extra lands Offsett further right of the monster, Y above the ground's
                // centre.
                iTween.MoveTo(ErrorIst[i], iTween.Hash("x", m_Monster.transform.position.x + i * Offsett, "y", m_Ground.transform.position.y + Y, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(ErrorIst[i], iTween.Hash("x", m_Monster.transform.position.x + i * Offsett, "y", m_Ground.transform.position.y + Y, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.linear));
            }
        }
    }

    void ProduceTypeText()
    {

        // Type buttons are identified by their instantiated names, which carry Unity's "(Clone)"
        // suffix.
        if (m_ClickNumber == "Perimeter(Clone)")
        {
            m_SelectTypeText = Instantiate(m_TextMeshPrefab);
            m_SelectTypeText.transform.parent = m_TextParentGroup.transform;
            // A world position written as localPosition, which is correct while the text group
            // sits at the origin.
            m_SelectTypeText.transform.localPosition = m_buttonName.transform.position;
            m_SelectTypeText.GetComponent<SetSortingOrder>().sortingOrder = 15;
            m_SelectTypeText.GetComponent<TextMesh>().fontSize = 50;
            m_SelectTypeText.GetComponent<TextMesh>().text = "周长";

        }
        else if (m_ClickNumber == "Area(Clone)")
        {
            m_SelectTypeText = Instantiate(m_TextMeshPrefab);
            m_SelectTypeText.transform.parent = m_TextParentGroup.transform;
            m_SelectTypeText.transform.localPosition = m_buttonName.transform.position;
            m_SelectTypeText.GetComponent<SetSortingOrder>().sortingOrder = 15;
            m_SelectTypeText.GetComponent<TextMesh>().fontSize = 50;
            m_SelectTypeText.GetComponent<TextMesh>().text = "面积";

        }
        else if (m_ClickNumber == "Volume(Clone)")
        {
            m_SelectTypeText = Instantiate(m_TextMeshPrefab);
            m_SelectTypeText.transform.parent = m_TextParentGroup.transform;
            m_SelectTypeText.transform.localPosition = m_buttonName.transform.position;
            m_SelectTypeText.GetComponent<SetSortingOrder>().sortingOrder = 15;
            m_SelectTypeText.GetComponent<TextMesh>().fontSize = 50;
            m_SelectTypeText.GetComponent<TextMesh>().text = "体积";
        }

        // Pops the word in from zero scale. TypeTextMove then sends it right, and
        // AnginTypeTextMove sends it up under the top panel's word.
        iTween.ScaleFrom(m_SelectTypeText, iTween.Hash("x", 0,"y", 0,"time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "TypeTextMove", "oncompletetarget", gameObject));
    }

    void TypeTextMove()
    {
        iTween.MoveTo(m_SelectTypeText, iTween.Hash("position", new Vector3(3.5f, 0, 0), "speed", 7f, "delay", 0.5f , "easeType", iTween.EaseType.linear, "oncomplete", "AnginTypeTextMove", "oncompletetarget", gameObject));
    }
    void AnginTypeTextMove()
    {
        iTween.MoveTo(m_SelectTypeText, iTween.Hash("position", new Vector3(m_TopPanelType.transform.position.x, m_TopPanelType.transform.position.y - 0.6f, 0) , "speed", 7f, "easeType", iTween.EaseType.linear, "oncomplete", "JudgeSelectType", "oncompletetarget", gameObject));
    }

    void JudgeSelectType()
    {
        // The chosen word is checked by comparing its text with the top panel's word. The strings
        // must match exactly.
        if (m_SelectTypeText.GetComponent<TextMesh>().text.Equals(m_TopPanelType.GetComponent<TextMesh>().text))
        {

            iTween.MoveTo(m_SelectTypeText, iTween.Hash("y", m_TopPanelType.transform.position.y, "time", 1f , "delay", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "RightSelectTypeText", "oncompletetarget", gameObject));
        }
        else
        {
            // A wrong word fails the round. It turns red, the ground rises, and the word drops
            // toward the ground before InvokeFinish.
            m_currentTestIsCorrect = false;

            m_SelectTypeText.GetComponent<TextMesh>().color = Color.red;
            iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
            // The target y is read now, while the ground is still lowered, so the word lands 1.75
            // above that lowered position.
            iTween.MoveTo(m_SelectTypeText, iTween.Hash("y", m_Ground.transform.position.y + 1.75f, "time", 1f, "delay", 1.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));

        }
    }

    /// <summary>
    /// A correct type choice unlocks the same interactive step the direct modes use.
    /// m_duringAnimation is cleared so that input resumes.
    /// </summary>
    void RightSelectTypeText()
    {
        m_SelectTypeText.SetActive(false);
        // Returns the word to the dark grey used once the type is known.
        m_TopPanelType.GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
        m_duringAnimation = false;

        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
                {
                    // A correct type in a perimeter round gets the same ruler setup as mode 1 in
                    // InvokeType.
                    InitFixRuler();
                    m_fixRuler.SetActive(true);
                    iTween.ColorTo(m_fixRuler, iTween.Hash("a", 1.0f, "time", 0));

                    
                    InitMeasureBall();
                    InitLine(new Vector3(m_fixRuler.transform.position.x - 6.25f, m_fixRuler.transform.position.y, m_fixRuler.transform.position.z), 0);

                    // The readout clone is made here, because InitLength_Of_A_Side_Text ran before
                    // any ruler existed and skipped it.
                    m_measureFigure = Instantiate(m_TextMeshPrefab);
                    m_measureFigure.SetActive(false);
                    m_measureFigure.transform.parent = m_fixRulerText.transform;
                    m_measureFigure.transform.localPosition = Vector3.zero;
                    m_measureFigure.GetComponent<TextMesh>().fontSize = 35;
                    m_measureFigure.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();

                    m_CurrentOperateTypes = 1;
                    break;
                }
            case 1:
                {
                    // Correct types in area and volume rounds get the same grids as mode 1.
                    InitAreaSelectTarget(80);
                    InitNumberPanel();

                    break;
                }
            case 2:
                {
                    InitVolumeSelectTarget(48);
                    InitNumberPanel();

                    break;
                }
        }
    }

    /// <summary>
    /// Runs the perimeter check. The tracer moves to the first corner, the ruler fades, and the
    /// reading flies toward the answer slot. m_IsAllowDoubleClick blocks a second trigger.
    /// </summary>
    void DoubleClickAfter()
    {
        // After a 1 s delay the tracer goes to corner 0, and MeasureLineMoveAfter then starts the
        // side-by-side walk.
        iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "easeType", iTween.EaseType.linear, "delay", 1, "time", 1, "oncomplete", "MeasureLineMoveAfter", "oncompletetarget", gameObject));

        // The ruler and ball fade out over 0.5 s, and MeasureLineMoveAfter deactivates them.
        iTween.ColorTo(m_fixRuler, iTween.Hash("a", 0f, "time", 0.5f));
        iTween.ColorTo(m_measureBall, iTween.Hash("a", 0f, "time", 0.5f));

        // The readout leaves the ball before the ball is deactivated. Its alpha is set back to 1
        // at once, because it was still a child when the ball's fade was started.
        m_measureFigure.transform.parent = null;
        iTween.ColorTo(m_measureFigure, iTween.Hash("a", 1, "time", 0));
        m_measureFigure.SetActive(true);
        // The readout flies to (-2.5, -4) and fades to 40 %, where it waits until the result is
        // known.
        iTween.MoveTo(m_measureFigure, iTween.Hash("position", new Vector3(-2.5f, -4, 0), "time", 1, "delay", 1f, "easeType", iTween.EaseType.linear));
        iTween.ColorTo(m_measureFigure, iTween.Hash("a", 0.4, "time", 1.5f));

        m_targetFirstFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetSecondFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetThirdFigureText.transform.parent = m_TextParentGroup.transform;
        m_measureFigure.transform.parent = m_TextParentGroup.transform;
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.transform.parent = m_TextParentGroup.transform;
        }
        m_IsAllowDoubleClick = true;

    }
    void ChangeButtonColor()
    {
        iTween.ColorTo(m_buttonName, iTween.Hash("color", new Color(1f, 1f, 1f), "time", 0));
    }
    
    /// <summary>
    /// The tracer walks each side in turn, with its time proportional to the side's share of the
    /// perimeter. A side of 3 out of 12 takes 3/12 × 5 = 1.25 s. Meanwhile the blue bar shrinks by
    /// the same length, so the measured length is spent as the edge is traced.
    /// </summary>
    void LineTween()
    {
        // Triangle: an m_countDot of 1 walks corner 0 to 1, 2 walks corner 1 to 2, and 3 returns
        // to corner 0.
        if (m_TargetTypes[m_currentTest] == 3)
        {
            if (m_countDot <= 1)
            {
                // Only the first side's tween uses onstart. That starting AddStartMoveDot anchors
                // the first corner of the drawn line.
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[1].transform.position, "time", m_targetFirstFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "onstart", "AddStartMoveDot", "onstarttarget", gameObject,
                                        "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", gameObject));
                // If the measured length outlasts this side, the bar shrinks by the side length.
                // Otherwise it has run out here and the final check is made.
                if (Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum > 0)
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), m_targetFirstFigureTextNum, false);
                }
                else
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num), true);
                }


            }
            else if (m_countDot == 2)
            {
                // Example with sides 3, 4 and 5 and a reading of 10. Side 1 shrinks the bar from
                // 10 to 7, and side 2 from 7 to 3. Side 3 calls RelativeTimeShrink(10, 3, true),
                // which fails because 10 < 12.
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[2].transform.position, "time", m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear,
                                     "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", gameObject));
                //比较差值和此时的长度
                if (Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum > 0)
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum, m_targetSecondFigureTextNum, false);
                }
                else
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum, true);
                }
            }
            else if (m_countDot == 3)
            {
                // The closing side always decides the result, passing what was left at its start
                // as this side's length.
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "time", m_targetThirdFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear,
                                      "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", gameObject));

                RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum, true);
            }
        }
        else if (m_TargetTypes[m_currentTest] == 4)
        {
            // Quadrilateral: the same scheme with four sides, the fourth returning to corner 0.
            if (m_countDot <= 1)
            {
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[1].transform.position, "time", m_targetFirstFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "onstart", "AddStartMoveDot", "onstarttarget", gameObject,
                                        "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", gameObject));
                if (Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum > 0)
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), m_targetFirstFigureTextNum, false);
                }
                else
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num), true);
                }


            }
            else if (m_countDot == 2)
            {
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[2].transform.position, "time", m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear,
                                     "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", gameObject));

                if (Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum > 0)
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum, m_targetSecondFigureTextNum, false);
                }
                else
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum, true);
                }
            }
            else if (m_countDot == 3)
            {
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[3].transform.position, "time", m_targetThirdFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear,
                                      "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", gameObject));

                if (Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum - m_targetThirdFigureTextNum > 0)
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum, m_targetThirdFigureTextNum, false);
                }
                else
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum, true);
                }
            }
            else if (m_countDot == 4)
            {
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "time", m_targetFourthFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear,
                                      "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", gameObject));

                RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum - m_targetThirdFigureTextNum, true);
            }
        }
    }

    /// <summary>
    /// The short delay lets the tracer settle on the corner before the point is added and the next
    /// side starts.
    /// </summary>
    void InvokeAddStartMoveDot()
    {
        Invoke("AddStartMoveDot", 0.1f);
    }

    /// <summary>
    /// For a triangle, m_countDotCound is 4. The start call makes 1 and chains nothing, finished
    /// sides make 2 and 3 and chain sides 2 and 3, and the final 4 ends the chain.
    /// </summary>
    void AddStartMoveDot()
    {
        m_countDot++;
        m_IsAdd = true;
        // Chaining stops after the last side, or once the bar has run out (m_IsLessLine false).
        if (m_countDot > 1 && m_countDot < m_countDotCound && m_IsLessLine == true)
        {
            LineTween();

        }
    }

    /// <summary>
    /// Runs when the tracer reaches corner 0. It hides the ruler, shows the tip dot, starts a new
    /// Vectrosity line and begins the first side.
    /// </summary>
    void MeasureLineMoveAfter()
    {
        // Unity's null check skips objects never built in this round, such as the ruler in typed
        // mode.
        if (m_fixRuler)
        {
            m_fixRuler.SetActive(false);
        }
        if (m_measureBall)
        {
            m_measureBall.SetActive(false);
        }
        
        // The blue dot marks the tracer's tip while it walks, and every ending hides it again.
        m_measureLine.transform.Find("BlueDot").gameObject.SetActive(true);
        SetLine();
        m_IsLine = true;

        // Reset so that the first LineTween call takes the first-side branch.
        m_countDot = 0;
        LineTween();
    }

    /// <summary>
    /// CurrentLenght is the measured length still left at the start of this side, and Length is
    /// what this side will consume. With IsFunction set, the result is decided: too short shrinks
    /// the bar to 0 and fails, too long leaves the excess and fails, and equal shrinks it to 0 and
    /// passes.
    /// </summary>
    void RelativeTimeShrink(float CurrentLenght, float Length, bool IsFunction)
    {
        if (IsFunction == true)
        {
            // Too short: the bar runs out on this side, shrinking to 0 over this side's share of
            // the time, and SmallerThan follows.
            if (CurrentLenght < m_perimeterNum)
            {
                m_currentTestIsCorrect = false;
                iTween.ScaleTo(m_blueLine, iTween.Hash("x", 0, "time", Length / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "oncomplete", "SmallerThan", "oncompletetarget", gameObject));
            }
            else if (CurrentLenght > m_perimeterNum)
            {
                m_currentTestIsCorrect = false;
                // The leftover bar is kept at half scale per unit. Its timing reuses the second
                // side's duration rather than this side's.
                iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - m_perimeterNum) * 0.5f, "time", m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear));
                Invoke("GreaterThan", m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime + 0.5f);
            }
            else
            {
                // Exact: the bar shrinks to 0, and Equal shows the equation.
                m_currentTestIsCorrect = true;
                iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - m_perimeterNum) * 0.5f, "time", Length / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "oncomplete", "Equal", "oncompletetarget", gameObject));
            }
        }
        else
        {
            // Not yet decided: the bar shrinks from CurrentLenght to CurrentLenght - Length, for
            // example from 10 to 7 for a side of 3.
            iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - Length) * 0.5f, "time", Length / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// The too-short ending stops tracing and hides the answer text. The monster escapes toward the
    /// player's height and the ground rises before InvokeFinish.
    /// </summary>
    void SmallerThan()
    {
        m_IsLessLine = false;
        if (m_measureFigure)
        {
            m_measureFigure.SetActive(false);
        }
        if (m_SelectTenText)
        {
            m_SelectTenText.SetActive(false);
        }

        m_measureLine.transform.Find("BlueDot").gameObject.SetActive(false);

        // Stopping iTween on the monster ends the hover loop of MonsterFly and MonsterFlyGetBack.
        iTween.Stop(m_Monster);
        iTween.Stop(m_measureLine);
        m_Monster.GetComponent<SpriteRenderer>().sortingOrder = 50;
        // Moves to the absolute x = 3 after 1 s, then to the player's y at 2 s.
        iTween.MoveTo(m_Monster, iTween.Hash("x", 3f, "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(m_Monster, iTween.Hash("y", p_player.transform.position.y, "time", 1, "delay", 2, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));

    }

    /// <summary>
    /// The too-long ending stops updating the drawn line and turns the leftover bar upright. The
    /// bar drops to the ground if it fits, and the round then ends.
    /// </summary>
    void GreaterThan()
    {
        // Clearing m_IsLine freezes the drawn outline where the tracer stopped.
        m_IsLine = false;
        if (m_measureFigure)
        {
            m_measureFigure.SetActive(false);
        }
        if (m_SelectTenText)
        {
            m_SelectTenText.SetActive(false);
        }

        m_measureLine.transform.Find("BlueDot").gameObject.SetActive(false);

        // A 270° turn points the bar's local +x straight down, so the leftover hangs below the
        // tracer.
        iTween.RotateTo(m_measureLine, iTween.Hash("z", 270, "time", 1));
        iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
        // The line only drops to the ground when half the excess fits between the start corner and
        // the ground top. Otherwise it stays where it is.
        if ((Num - m_perimeterNum) / 2 <= m_targetDotIst[0].transform.position.y - (-6 + m_Ground.GetComponent<SpriteRenderer>().bounds.size.y))
        {
            // Adding 1.5 makes up for the ground still being lowered when its bounds are read. The
            // bar's width is read before the turn, so the hanging bar ends just above the ground.
            iTween.MoveTo(m_measureLine, iTween.Hash("y", m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + 1.5f - 0.1f + m_blueLine.GetComponent<Renderer>().bounds.size.x, "time", 1, "delay", 2f, "easeType", iTween.EaseType.linear));
        }

    }

    /// <summary>
    /// An exact measurement shows the equation. The number texts fly into slots made in
    /// InitEquationDot.
    /// </summary>
    void Equal()
    {
        m_measureLine.transform.Find("BlueDot").gameObject.SetActive(false);
        Invoke("MoveTextGoToEquation", 1.0f);
    }

    /// <summary>
    /// Shows the equation and flies each label and the answer to its slot at double scale.
    /// </summary>
    void MoveTextGoToEquation()
    {
        m_equation.SetActive(true);
        // The equation fades in from transparent after 1.5 s, while the numbers are already
        // flying.
        iTween.ColorFrom(m_equation, iTween.Hash("a", 0, "time", 0.5f, "delay", 1.5f));
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 1f, "time", 0.1f));
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 1f, "time", 0.1f));
        m_targetFirstFigureText.SetActive(true);
        m_targetSecondFigureText.SetActive(true);
        m_targetThirdFigureText.SetActive(true);
        iTween.MoveTo(m_targetFirstFigureText, iTween.Hash("position", m_targetFirstFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(m_targetFirstFigureText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(m_targetSecondFigureText, iTween.Hash("position", m_targetSecondFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(m_targetSecondFigureText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(m_targetThirdFigureText, iTween.Hash("position", m_targetThirdFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(m_targetThirdFigureText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));

        // Modes 1 and 3 fly the ruler readout, and mode 2 flies the typed number.
        if (m_OperateTypes[m_currentTest] == 1 || m_OperateTypes[m_currentTest] == 3)
        {
            iTween.MoveTo(m_measureFigure, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_measureFigure, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        }
        else if (m_OperateTypes[m_currentTest] == 2)
        {
            iTween.MoveTo(m_SelectTenText, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        }
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.SetActive(true);
            iTween.MoveTo(m_targetFourthFigureText, iTween.Hash("position", m_targetFourthFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_targetFourthFigureText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        }

        // The moves and scales finish at 2 s, so MeasureRight runs after the numbers have landed.
        Invoke("MeasureRight", 2.5f);

    }

    /// <summary>
    /// Dims the figure again, turns the equation numbers black and raises the ground, whose
    /// completion ends the round.
    /// </summary>
    void MeasureRight()
    {
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4f, "time", 0.1f));
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4f, "time", 0.1f));
        if (m_OperateTypes[m_currentTest] == 1 || m_OperateTypes[m_currentTest] == 3)
        {
            iTween.ColorTo(m_measureFigure, iTween.Hash("a", 1, "time", 0));

        }
        else if ( m_OperateTypes[m_currentTest] == 2)
        {
            iTween.ColorTo(m_SelectTenText, iTween.Hash("a", 1, "time", 0));
        }

        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
        m_targetThirdFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
        }

        iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Splits the first m_buttonNumber picks. Up to the correct count they go into the right list,
    /// and the surplus goes into the error list. 30 picks for an area of 24 gives 24 right and 6
    /// extra.
    /// </summary>
    void TidyRightTarget()
    {
        // This local Num shadows the field.
        int Num = 0;
        if (m_LevelTypes[m_currentTest] == 1)
        {
            Num = m_AreaNum;
        }
        else if (m_LevelTypes[m_currentTest] == 2)
        {
            Num = m_VolumeNum;
        }

        if (m_buttonNumber > Num)
        {
            for (int i = 0; i < Num; i++)
            {
                m_SelectTargetRightIst.Add(m_AreaOrVolumeSelectTargetIst[i]);
            }

            for (int i = Num; i < m_buttonNumber; i++)
            {
                m_SelectTargetErrorIst.Add(m_AreaOrVolumeSelectTargetIst[i]);
            }
        }
        else
        {
            for (int i = 0; i < m_buttonNumber; i++)
            {
                m_SelectTargetRightIst.Add(m_AreaOrVolumeSelectTargetIst[i]);
            }
        }

    }

    void MoveSelectTarget_Area()
    {
        // The first slot is half a square (0.25) in from the shape's bottom-left corner. Slots are
        // 0.5 apart, matching the square size.
        Vector3 PointDot = new Vector3(m_measureTarget.transform.position.x - m_perimeterTarget.GetComponent<SpriteRenderer>().bounds.extents.x + 0.25f, m_measureTarget.transform.position.y - m_perimeterTarget.GetComponent<SpriteRenderer>().bounds.extents.y + 0.25f, 0);

        // Makes m_AreaNum slots, with as many per row as the first side, so their grid matches the
        // figure's labelled size.
        InitTargetDot(m_AreaNum, PointDot, m_targetFirstFigureTextNum);

        // Only the right list moves. EndJudge_AreaVolume handles the extras once the last right
        // pick lands.
        MoveRightTargetList(m_SelectTargetRightIst, m_TargetDotIst, "EndJudge_AreaVolume");

    }
    void MoveSelectTarget_Volume()
    {
        // The start is pushed out by the depth offset times (depth - 1), so that the cube stacked
        // backward from it lands inside the outline.
        Vector3 PointDot = new Vector3(m_measureTarget.transform.position.x - m_perimeterTarget.GetComponent<SpriteRenderer>().bounds.extents.x + m_VolumeArrangeOffset.x * (m_targetThirdFigureTextNum - 1),
                                       m_measureTarget.transform.position.y - m_perimeterTarget.GetComponent<SpriteRenderer>().bounds.extents.y + m_VolumeArrangeOffset.y * (m_targetThirdFigureTextNum - 1), 0);

        // Each layer holds first label × third label slots, so the number of layers is the second
        // label.
        InitTargetDot(m_VolumeNum, PointDot, m_targetFirstFigureTextNum, m_targetThirdFigureTextNum);

        MoveRightTargetList(m_SelectTargetRightIst, m_TargetDotIst, "EndJudge_AreaVolume");

    }

    /// <summary>
    /// Runs when the last right pick lands. It compares the count with the target and picks one of
    /// three endings.
    /// </summary>
    void EndJudge_AreaVolume()
    {
        int Num = 0;
        if (m_LevelTypes[m_currentTest] == 1)
        {
            Num = m_AreaNum;
        }
        else if (m_LevelTypes[m_currentTest] == 2)
        {
            Num = m_VolumeNum;
        }

        // Too many pieces: the extras flash and slide to the ground. MoveErrorTargetList's last
        // tween ends the round.
        if (m_buttonNumber > Num)
        {
            if (m_measureFigure)
            {
                m_measureFigure.SetActive(false);
            }
            if (m_SelectTenText)
            {
                m_SelectTenText.SetActive(false);
            }
            m_currentTestIsCorrect = false;

            // The extras flash red twice, and MoveErrorTargetList then moves them to the ground.
            ErrorFlicker(m_SelectTargetErrorIst);

            if (m_LevelTypes[m_currentTest] == 1)
            {
                // Squares are raised by half their height above the ground's centre, but cubes are
                // not.
                StartCoroutine(MoveErrorTargetList(m_SelectTargetErrorIst, .5f, m_SelectTargetErrorIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y));
            }
            else if (m_LevelTypes[m_currentTest] == 2)
            {
                StartCoroutine(MoveErrorTargetList(m_SelectTargetErrorIst, 1f, 0));
            }



            // No callback here. The last extra's tween calls InvokeFinish.
            iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 0f, "easeType", iTween.EaseType.linear));


        }
        else if (m_buttonNumber < Num)
        {
            m_currentTestIsCorrect = false;

            if (m_measureFigure)
            {
                m_measureFigure.SetActive(false);
            }
            if (m_SelectTenText)
            {
                m_SelectTenText.SetActive(false);
            }
            // Too few: the monster's hover stops, and it flies 3.5 right, then down to the
            // player's height.
            iTween.Stop(m_Monster);
            m_Monster.GetComponent<SpriteRenderer>().sortingOrder = 50;
            // MoveBy is relative, so the monster ends 3.5 right of where its hover stopped.
            iTween.MoveBy(m_Monster, iTween.Hash("x", 3.5f, "time", 1f, "delay", 1f, "easeType", iTween.EaseType.linear));
            iTween.MoveTo(m_Monster, iTween.Hash("y", p_player.transform.position.y, "time", 1f, "delay", 2f, "easeType", iTween.EaseType.linear));
            iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2f, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));

        }
        else
        {
            // An exact count gets the same reveal as MoveTextGoToEquation, with two or three
            // labels.
            m_currentTestIsCorrect = true;
            m_equation.SetActive(true);
            iTween.ColorFrom(m_equation, iTween.Hash("a", 0, "time", 0.5f, "delay", 1.5f));
            iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 1, "time", 0.1f));
            iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 1, "time", 0.1f));
            m_targetFirstFigureText.SetActive(true);
            m_targetSecondFigureText.SetActive(true);
            
            // Only volume has a third label in the equation.
            if (m_LevelTypes[m_currentTest] == 2)
            {
                m_targetThirdFigureText.SetActive(true);
            }

            iTween.MoveTo(m_targetFirstFigureText, iTween.Hash("position", m_targetFirstFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_targetFirstFigureText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
            iTween.MoveTo(m_targetSecondFigureText, iTween.Hash("position", m_targetSecondFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_targetSecondFigureText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
            if (m_LevelTypes[m_currentTest] == 2)
            {
                iTween.MoveTo(m_targetThirdFigureText, iTween.Hash("position", m_targetThirdFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
                iTween.ScaleTo(m_targetThirdFigureText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
            }

            if (m_OperateTypes[m_currentTest] == 1 || m_OperateTypes[m_currentTest] == 3)
            {
                iTween.MoveTo(m_measureFigure, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
                iTween.ScaleTo(m_measureFigure, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
            }
            else if ( m_OperateTypes[m_currentTest] == 2)
            {
                iTween.MoveTo(m_SelectTenText, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
                iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
            }
            // The numbers land at 2 s, and the final step follows at 2.5 s.
            Invoke("MeasureRight_AreaVolume", 2.5f);
        }

    }

    /// <summary>
    /// Dims the figure, turns the labels black and raises the ground, whose completion ends the
    /// round.
    /// </summary>
    void MeasureRight_AreaVolume()
    {
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4f, "time", 0.1f));
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4f, "time", 0.1f));


        if (m_OperateTypes[m_currentTest] == 1 || m_OperateTypes[m_currentTest] == 3)
        {
            iTween.ColorTo(m_measureFigure, iTween.Hash("a", 1, "time", 0));

        }
        else if ( m_OperateTypes[m_currentTest] == 2)
        {
            iTween.ColorTo(m_SelectTenText, iTween.Hash("a", 1, "time", 0));
        }

        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);

        if (m_LevelTypes[m_currentTest] == 2)
        {
            m_targetThirdFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
        }

        // Here the ground rises after 0.5 s, sooner than in MeasureRight.
        iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));

    }

    /// <summary>
    /// Two red flashes: red at 0.1 s, white at 0.3 s, red at 0.5 s and white at 0.7 s, each lasting
    /// 0.1 s.
    /// </summary>
    void ErrorFlicker(List<GameObject> FlickerIst)
    {
        for (int i = 0; i < FlickerIst.Count; i++)
        {
            // The colour tweens target the Enter child, the lit highlight of each extra pick.
            iTween.ColorTo(FlickerIst[i].transform.Find("Enter").gameObject, iTween.Hash("color", new Color(1, 0.2f, 0.2f, 1), "time", 0.1f, "delay", 0.1f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Enter").gameObject, iTween.Hash("color", Color.white, "time", 0.1f, "delay", 0.3f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Enter").gameObject, iTween.Hash("color", new Color(1, 0.2f, 0.2f, 1), "time", 0.1f, "delay", 0.5f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Enter").gameObject, iTween.Hash("color", Color.white, "time", 0.1f, "delay", 0.7f));
        }
    }

    /// <summary>
    /// Every ending reaches Finish through this half-second pause.
    /// </summary>
    void InvokeFinish()
    {
        Invoke("Finish", 0.5f);
    }

    /// <summary>
    /// Only a correct answer advances m_currentTest and the progress bar. A failure keeps the same
    /// round for redo.
    /// </summary>
    void Finish()
    {
        // The player is shown on both outcomes.
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // After the third correct round, progress is 3 / 7 ≈ 0.43.
            float progress = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnSuccess();
			// The failure marker is activated here, and FailedEffect positions it.
			p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Chooses where the failure marker points: at the chosen word for a wrong type, at the
    /// leftover line or the monster for perimeter, and at the monster for area and volume.
    /// </summary>
    void FailedEffect()
    {
        // The word is still active only if RightSelectTypeText did not hide it, which means the
        // type choice was wrong.
        if (m_SelectTypeText != null && m_SelectTypeText.activeSelf)
        {
            p_beaconMiddle.transform.position = new Vector3(m_SelectTypeText.transform.position.x - 0.5f, 0, m_SelectTypeText.transform.position.z);
        }
        else if (m_LevelTypes[m_currentTest] == 0)
        {
            // Over-measuring points the failure marker at the leftover line. Under-measuring
            // points it at the fleeing monster.
            if (Mathf.RoundToInt(Num) > m_perimeterNum)
            {
                p_beaconMiddle.transform.position = new Vector3(m_measureLine.transform.position.x, 0, m_measureLine.transform.position.z);
            }
            else
            {
                p_beaconMiddle.transform.position = new Vector3(m_Monster.transform.position.x, 0, m_Monster.transform.position.z);
            }
        }
        else
        {
            p_beaconMiddle.transform.position = new Vector3(m_Monster.transform.position.x, 0, m_Monster.transform.position.z);
        }
    }

    /// <summary>
    /// Destroys everything built for one round. The persistent ground, monster, background and goal
    /// dots stay. The lists are cleared as well, so the next round's indices start from zero.
    /// </summary>
    void ClearALLTarget()
    {
        // Each destroy is guarded, so objects that this round's mode never built are skipped.
        if (m_PerimeterFill != null)
        {
            Destroy(m_PerimeterFill);
        }
        if (m_PerimeterSelectButton != null)
        {
            Destroy(m_PerimeterSelectButton);
        }
        // Vectrosity's line and canvas are torn down only if the canvas exists. m_line is
        // otherwise unset in rounds that drew no line.
        if (GameObject.Find("VectorCanvas"))
        {
            m_line.points2.Clear();
            VectorLine.Destroy(ref m_line);
            Destroy(GameObject.Find("VectorCanvas"));
        }
        if (m_TextParentGroup != null)
        {
            Destroy(m_TextParentGroup);
        }
        if (m_SelectTargetGroup != null)
        {
            Destroy(m_SelectTargetGroup);
        }
        if (m_AreaSelectTargetGroup != null)
        {
            Destroy(m_AreaSelectTargetGroup);
        }
        if (m_VolumeSelectTargetGroup != null)
        {
            Destroy(m_VolumeSelectTargetGroup);
        }
        if (m_measureLine != null)
        {
            Destroy(m_measureLine);
        }
        if (m_measureTarget != null)
        {
            Destroy(m_measureTarget);
        }
        if (m_fixRuler != null)
        {
            Destroy(m_fixRuler);
        }
        if (m_EquationType != null)
        {
            Destroy(m_EquationType);
        }
        if (m_TopPanel != null)
        {
            Destroy(m_TopPanel);
        }
        if (m_NumberPanel != null)
        {
            Destroy(m_NumberPanel);
        }

        if (m_TragetDotGroup != null)
        {
            Destroy(m_TragetDotGroup);
        }

        if (m_measureBall != null)
        {
            Destroy(m_measureBall);
        }

        // Only per-round lists are cleared. The shape prefab lists, monster frames and type-button
        // list are kept for the whole section.
        m_targetDotIst.Clear();
        m_selectButtonChildIst.Clear();
        m_AreaOrVolumeSelectTargetIst.Clear();
        m_SelectTypeIst.Clear();
        m_TargetDotIst.Clear();
        m_SelectTargetRightIst.Clear();
        m_SelectTargetErrorIst.Clear();
    }

    /// <summary>
    /// Resets every per-round flag and number before rebuilding. A leftover Num or m_perimeterNum
    /// would skew the next round's check.
    /// </summary>
    protected override void NewTest()
    {
        // Scene objects are cleared first, then flags, then the round is rebuilt, so
        // BuildSectionUI never sees leftovers.
        ClearALLTarget();

        m_duringAnimation = false;
        
        m_IsBUTTON = false;
        m_IsBACKSPACE = false;
        // Puts the keypad logic back to the tens place.
        m_IsStartOneNum = m_IsStartTenNum = false ;
        m_buttonNumber = m_buttonOneNumber = m_buttonTenNumber = 0;
        p_player.SetActive(false);
        m_IsMDoubleClick = false;
        m_IsLessLine = true;
        m_IsLine = false;
        m_IsAllowDoubleClick = false;
        m_CurrentOperateTypes = 0;
      
        m_ISNUMBERBUTTON = false;
        m_BACKSPACE = false;
        m_ISPREIMTER = false;
        m_ISAREA = false;
        m_ISVOLUME = false;

        Num = 0.0f;
        m_perimeterNum = 0;
        m_AreaNum = 0;
        m_VolumeNum = 0;


        // Builds the round at the current m_currentTest, which is the next round after a success
        // and the same round after a failure or redo.
        BuildSectionUI();


    }

    /// <summary>
    /// Desktop double-click confirms the ruler reading, but only in perimeter measure mode and only
    /// inside the play area, x in (-7, 7) and y in (-3, 4).
    /// </summary>
    void OnGUI()
    {
        // The length check keeps the index valid once m_currentTest reaches m_maxTest after the
        // last success.
        if (m_currentTest < m_LevelTypes.Length && m_LevelTypes[m_currentTest] == 0 && (m_CurrentOperateTypes == 1))
        {
            Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            // The screen position is converted to world units, so it can be tested against the
            // play area.
            Vector3 mouse = Camera.main.ScreenToWorldPoint(mousePos);

            if (mouse.x > -7 && mouse.x < 7 && mouse.y > -3 && mouse.y < 4)
            {
                if (!m_IsAllowDoubleClick)
                {
					if(!ResourceManager.Instance.isTablet)
					{
	                    Event e = Event.current;
	                    // A left-button event with a click count of 2 is the double-click.
	                    if (e.isMouse && e.clickCount == 2 && e.button == 0)
	                    {
	                        m_duringAnimation = true;

	                        m_IsMDoubleClick = true;
	                        DoubleClickAfter();
	                    }
					}
					
                }
            }
        }
    }
}
