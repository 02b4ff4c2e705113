/*
 * Runs a shape-naming exercise: a sample shape is shown, the player picks its class from a row of
 * buttons, then drags to reshape a measuring board until it matches the sample and confirms. Start
 * loads the prefabs, sets their fonts, rolls a sequence of sample indices and builds the scene.
 * MouseActions routes button events to MouseDown or MouseDown1, which slide the board out through
 * MoveConsult, after which Update redraws the board from the pointer each frame and stores what it
 * measured in the m_gv fields. Confirming starts MyAnimation, which compares those fields with the
 * sample data parsed into m_tri and hands off to CorrectAnimation or ErrorAnimation, both ending
 * in Finish. Choosing "other" skips the board and goes through OtherQuadAnimation instead. The
 * flags m_duringAnimation, m_controlUpdate and m_controlRodo gate input and dragging between these
 * steps, and NewTest destroys and rebuilds every per-test object for the current test index.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Main.
/// </summary>
public class SAPShapeNamesManager : SectionManager 
{
    //极值
    private int m_maxTest = 7;
    //正方形、梯形等四边形的名字、顶点坐标
    private m_triStruct m_tri;
    //选择框
    private GameObject m_choiceBorder;
    //背景碰撞盒
    private GameObject m_bgCollider;
    //四边形
    private GameObject m_quadrilateral;
    //会诊
    private GameObject m_consult;
    //随机四边形
    private GameObject m_randomQuadrilateral;
    //其他四边形
    private GameObject m_otherQuad;
    //随机四边形放置处
    private GameObject m_tempQuad;
    //随机三角形
    private GameObject m_randomTriangle;
    //选择角
    private GameObject m_choiceAngle;
    //三角形
    private GameObject m_triangle;
    //选择等腰or等边
    private GameObject m_choiceIsoOrEquil;
    //随机等腰or等边三角形
    private GameObject m_randomIsoOrEquilTriangle;
    //背景素材
    private Sprite m_BGPrefab;
    //选择框
    private GameObject m_choiceBorderPrefab;
    //背景碰撞盒
    private GameObject m_bgColliderPrefab;
    //四边形
    private GameObject m_quadrilateralPrefab;
    //会诊
    private GameObject m_consultPrefab;
    //随机四边形
    private GameObject m_randomQuadrilateralPrefab;
    //其他四边形
    private GameObject m_otherQuadPrefab;
    //随机等三角形
    private GameObject m_randomTrianglePrefab;
    //选择角
    private GameObject m_choiceAnglePrefab;
    //三角形
    private GameObject m_trianglePrefab;
    //选择等腰or等边
    private GameObject m_choiceIsoOrEquilPrefab;
    //随机等腰or等边第三角形
    private GameObject m_randomIsoOrEquilTrianglePrefab;
    //当前测试
    private int m_currentTest;
    //当前测试是否正确
    private bool m_currentTestIsCorrect;
    //变动中
    private bool m_duringAnimation;
    //当前关卡
    private int m_currentLevel;
    //控制Update
    private bool m_controlUpdate;
    //形状描述
    private string m_description;
    //梯形角度
    private float m_trapeAngle;
    //随机四边形
    private int[] m_randomQuadNum;
    //其他四边形
    private int[] m_randomOtherQuadNum;
    //四边形名字
    private string[] m_quadName;
    //随机三角形
    private int[] m_randomTriNum;
    //锐角三角形个数
    private int[] m_acuteNum;
    //三角形名字
    private string[] m_triName;
    //IOS
    private GameObject m_iosObj;
    //控制rodo
    private bool m_controlRodo;
    //ios点击
    private GameObject m_iosClick;
    //等腰/等边第一次会诊的X座标
    private float m_gvPosx;
    //等腰/等边第一次会诊的Y座标
    private float m_gvPosy;
    //等腰/等边第一次会诊的三角形角度
    private float m_gvAngle;
    //等腰/等边第一次会诊的左臂角度
    private float m_gvLeftAngle;
    //等边/等腰第几次会诊
    private int m_index;

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start () 
    {
        //基础
        BuildCommonUI();
        //加载assetBundle
        LoadAssetBundle();
        //加载字体
        LoadFont();
        //初始化
        InitGameVariables();
        //当前的运行次数
        m_currentTest = 0;
        //初始化

        BuildSectionUI();
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        // Dragging only reshapes the board after MoveConsult has finished and while the base class
        // is not blocking input.
        if (m_controlUpdate && !p_blocked)
        {
            //鼠标屏幕座标
            Vector3 achorPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.gameObject.transform.position.z));
            // achorPos above is the pointer projected into the world, using minus the camera's z
            // as depth, which lands it on z = 0 when the camera looks straight along +z. The
            // values below are per-frame scratch that starts at 0 on every frame. Each shape
            // branch fills only what it needs, and anything a branch leaves unset stays 0. For
            // example, the Right branch copies 0 from middle into m_gvPosx, and the other triangle
            // branches copy 0 from tempX1 when they set it.
            float m_leftLength = 0f;
            float m_topLength = 0f;
            float m_rightLength = 0f;
            float m_bottomLength = 0f;
            float m_leftScaleX = 0f;
            float m_topScaleX = 0f;
            float m_rightScaleX = 0f;
            float m_bottomScaleX = 0f;
            float tempX1 = 0f;
            float tempY1 = 0f;
            float tempX2 = 0f;
            float tempY2 = 0f;
            // rightLength, tempLength and middle are reused for different things in different
            // branches. rightLength holds a vertical offset for the rhombus and leg or side
            // lengths elsewhere. middle holds the trapezoid's top length or a triangle's apex
            // angle.
            float rightLength = 0f;
            float tempLength = 0f;
            // tempAngel is general scratch despite its name. Branches store pointer offsets,
            // angles, leg lengths and the measuring square's width in it in turn, so read each use
            // from its latest assignment.
            float tempAngel = 0f;
            float leftAngle = 0f;
            float rightAngle = 0f;
            float middle = 0f;

            // Quadrilateral(other)
            //其他四边形处截取会报错，不处理
            if (achorPos.y > 4.5f && ResourceManager.Instance.isTablet)
            {
                // Returning here skips all shape work for the frame. On a tablet, a touch in the
                // button row above y = 4.5 neither moves the outline nor changes the stored m_gv
                // values, so the last drawn shape and its measurements stay as they were.
                return;
            }

            //Square
            //正方形
            if (m_description == "Square") 
            {
                //底边长宽一定
                m_bottomLength = m_rightLength = m_topLength = m_leftLength = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
                //设置座标
                m_gvPosx = (achorPos.x - m_quadrilateral.transform.Find("Left").Find("Circle").position.x) - 1.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
                // m_gvPosx is the pointer's x distance from the corner less 1.5 node widths. With
                // the pointer 4.0 right of the corner and a 0.4 node, it is 4.0 − 0.6 = 3.4. The y
                // value is a copy, so the square stays square whatever the vertical offset.
                // MyAnimation's square check reads only m_gvPosx.
                m_gvPosy = m_gvPosx;
                // The square's stored angle is a constant. MyAnimation's square branch does not
                // read m_gvAngle, so this value plays no part in that result.
                m_gvAngle = 90f;

                // Only drags up and to the right of the left corner resize the shape. Any other
                // drag leaves the last drawn shape in place.
                if (achorPos.x > m_quadrilateral.transform.Find("Left").Find("Circle").position.x) 
                {
                    // m_gvPosx and m_gvPosy were stored before these position tests. A drag left
                    // of or below the corner therefore still changes the measurement MyAnimation
                    // compares, even though the outline keeps its previous size.
                    if (achorPos.y > m_quadrilateral.transform.Find("Left").Find("Circle").position.y) 
                    {
                        // Scale is the target length over the prefab piece's width. For example,
                        // 3.4 / 1.7 gives 2, which doubles the piece.
                        m_bottomScaleX = m_topScaleX = m_leftScaleX = m_rightScaleX = m_gvPosx / m_bottomLength;
                        // Only each side's middle piece "1" is scaled. The pieces "0" and "2" keep
                        // their size, and "2" is moved to the new end below. All four middle
                        // pieces take the same factor, so a bottom width of 3.4 gives four sides
                        // of 3.4.
                        m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1f, 1f);
                        m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1f, 1f);
                        m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1f, 1f);
                        m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1f, 1f);
                        // The end caps and the Right and Top groups are repositioned from the
                        // scaled piece's bounds. This must happen after the localScale writes so
                        // the bounds already include the new length.
                        m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                        // The Right group is moved to the end of the scaled bottom piece before
                        // Right/2 is placed from Right/1. Right/1 is a child of Right and moves
                        // with it here, so reversing the order would place Right/2 from the old
                        // corner.
                        m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                        // Top/2 is placed from Top/1 while Top still sits at its old spot. Both
                        // are children of Top, so the later move of the Top group carries them
                        // together and keeps this offset.
                        m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
                        // Upright sides are measured with bounds.size.y. Left/2 goes to the top of
                        // the scaled Left/1, for example 3.4 above it when the scaled piece is 3.4
                        // tall.
                        m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("1").position.x, m_quadrilateral.transform.Find("Left").Find("1").position.y + m_quadrilateral.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y, 0);
                        m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x, m_quadrilateral.transform.Find("Right").Find("1").position.y + m_quadrilateral.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y, 0);
                        // Top starts where the left side ends, which closes the outline.
                        m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
                    }
                }                
            }
            //长方形
            if (m_description == "Rectangle") 
            {
                //底边长宽一定
                m_bottomLength = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
                // The height piece is measured with bounds.size.y and the width piece with size.x,
                // so each scale factor divides by the matching world extent of its prefab piece.
                m_leftLength = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
                m_gvAngle = 90f;
                // Opposite sides share a prefab length, so the top and right factors below can
                // copy the bottom and left ones.
                m_rightLength = m_bottomLength;
                m_topLength = m_leftLength;
                // Unlike the square, the rectangle takes width and height separately from the
                // drag's x and y offsets, each with the same 1.5-node inset.
                m_gvPosx = achorPos.x - m_quadrilateral.transform.Find("Left").Find("Circle").position.x - 1.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
                m_gvPosy = achorPos.y - m_quadrilateral.transform.Find("Left").Find("Circle").position.y - 1.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
                // As with the square, both offsets above are stored whatever the pointer's
                // position. These tests only decide whether the outline is redrawn.
                if (achorPos.x > m_quadrilateral.transform.Find("Left").Find("Circle").position.x) 
                {
                    if (achorPos.y > m_quadrilateral.transform.Find("Left").Find("Circle").position.y) 
                    {
                        // For example, a 3.4 width over a 1.7 bottom piece gives 2, and a 1.2
                        // height over a 1.2 left piece gives 1. The outline becomes twice as wide
                        // while keeping the prefab's height.
                        m_bottomScaleX = m_gvPosx / m_bottomLength;
                        m_leftScaleX = m_gvPosy / m_leftLength;
                        m_topScaleX = m_bottomScaleX;
                        m_rightScaleX = m_leftScaleX;
                        m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1f, 1f);
                        m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1f, 1f);
                        m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1f, 1f);
                        m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1f, 1f);
                        // The same sequence of end-piece and group placements as for the square
                        // follows. It must run after the four scale writes so every bounds read
                        // sees the new lengths.
                        m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                        m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                        m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
                        m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("1").position.x, m_quadrilateral.transform.Find("Left").Find("1").position.y + m_quadrilateral.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y, 0);
                        m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x, m_quadrilateral.transform.Find("Right").Find("1").position.y + m_quadrilateral.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y, 0);
                        m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
                    }
                }                
            }
            //菱形
            if (m_description == "Rhombus") 
            {
                //底边长宽高一定
                m_bottomLength = m_leftLength = m_rightLength = m_topLength = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
                //固定值
                m_gvPosx = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
                // The rhombus side length is fixed from the measuring square's rendered width less
                // half a node. With a 3.0 square piece and a 0.4 node the side is 3.0 − 0.2 = 2.8.
                // Dragging changes only the tilt.
                m_gvPosy = m_gvPosx;
                // Scale is the fixed side over the prefab piece width, for example 2.8 / 1.4 = 2
                // for every side. It is set before the height test, so the factors are ready
                // whether or not the tilt changes this frame.
                m_bottomScaleX = m_gvPosx / m_bottomLength;
                m_leftScaleX = m_rightScaleX = m_topScaleX = m_bottomScaleX;

                // Only pointers above the corner change the tilt. m_gvAngle is written only inside
                // this test, so below the corner both the drawing and the stored angle keep their
                // last values.
                if (achorPos.y > m_quadrilateral.transform.Find("Left").Find("Circle").position.y) 
                {
                    // rightLength holds only the vertical offset from the Left group's origin
                    // here, not a side length. The angle below uses it as dy.
                    rightLength = achorPos.y - m_quadrilateral.transform.Find("Left").position.y;
                    // Atan of dy/dx returns -90 to 90. 57.29578 converts radians to degrees.
                    tempAngel = Mathf.Atan(rightLength / (achorPos.x - m_quadrilateral.transform.Find("Left").position.x)) * 57.29578f;
                    tempX1 = 0f;
                    tempY1 = 0f;

                    // Folds negative results into 0 to 180, so the angle is measured from the +x
                    // axis in the upper half-plane. For example, -30 becomes 150.
                    if (tempAngel < 0) 
                    {
                        // A pointer directly above the Left origin gives dx = 0. Float division
                        // then yields +Infinity, Atan returns 90, and the side stands upright
                        // without needing this fold.
                        tempAngel = 180f + tempAngel;
                    }
                    // Both branches give the same unit vector (cos a, sin a). Past 90 it is
                    // written as (-sin(a-90), cos(a-90)). 0.017453292 converts degrees to radians.
                    if (tempAngel < 90) 
                    {
                        tempX1 = Mathf.Cos(tempAngel * 0.017453292f);
                        tempY1 = Mathf.Sin(tempAngel * 0.017453292f);
                    }
                    else 
                    {
                        tempX1 = -Mathf.Sin((tempAngel - 90) * 0.017453292f);
                        tempY1 = Mathf.Cos((tempAngel - 90) * 0.017453292f);
                    }
                    // The angle the check in MyAnimation compares against the answer, within 10
                    // degrees.
                    m_gvAngle = tempAngel;
                    m_quadrilateral.transform.Find("Left").localEulerAngles = new Vector3(0f, 0f, tempAngel);
                    // The right side is rotated 90 less than the left, which implies its sprite is
                    // drawn pointing up at zero rotation.
                    m_quadrilateral.transform.Find("Right").localEulerAngles = new Vector3(0f, 0f, tempAngel - 90f);
                    // The scale writes follow the rotations. The bottom and top pieces stay
                    // unrotated, so their bounds still measure their own length when the ends are
                    // placed below.
                    m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1f, 1);
                    m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1f, 1);
                    m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1f, 1);
                    m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1f, 1);
                    m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                    m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                    m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
                    // The tilted ends are placed from the unit direction times the fixed side, not
                    // from bounds, because a rotated sprite's world bounds are an axis-aligned box
                    // rather than its length. At a 60-degree tilt with side 2.8, Left/2 lands
                    // about 1.4 right of and 2.42 above the corner.
                    m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("Circle").position.x + tempX1 * m_gvPosx, m_quadrilateral.transform.Find("Left").Find("Circle").position.y + tempY1 * m_gvPosy, 0);
                    // Right/2 is offset from Right/1 by the same vector as the left side, which
                    // keeps the two sides parallel and equal. Right/1 has just moved with the
                    // Right group, so the offset starts from the new bottom-right corner.
                    m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x + tempX1 * m_gvPosx, m_quadrilateral.transform.Find("Right").Find("1").position.y + tempY1 * m_gvPosy, 0);
                    // Moving the Top group last puts the top edge on the tilted left side's upper
                    // end. Top/2 was placed from Top/1 earlier and moves with its parent.
                    m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
                }                
            }
            //梯形
            if (m_description == "Trapezoid") 
            {
                // Each side's prefab piece is measured separately, because all four scale factors
                // differ on a trapezoid.
                m_bottomLength = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_leftLength = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
                m_topLength = m_quadrilateralPrefab.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_rightLength = m_quadrilateralPrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y;
                // The left leg keeps the answer's left angle. Only the right leg's angle follows
                // the pointer.
                m_trapeAngle = m_tri.m_leftAngle;                
                // tempAngel holds the pointer's height above the Right group's origin. The right
                // leg's angle is measured from the bottom-right corner, not from the left one.
                tempAngel = achorPos.y - m_quadrilateral.transform.Find("Right").position.y;
                rightAngle = Mathf.Atan(tempAngel / (achorPos.x - m_quadrilateral.transform.Find("Right").position.x)) * 57.29578f;
                tempX1 = 0f;
                tempY1 = 0f;
                tempX2 = 0f;
                tempY2 = 0f;
                // tempX3 and tempY3 hold the right leg's unit direction, and tempX1 and tempY1
                // hold the left leg's.
                float tempX3 = 0f;
                float tempY3 = 0f;

                // Same fold as for the rhombus. A pointer up and to the left of the bottom-right
                // corner gives a negative Atan, so −80 becomes 100, a leg leaning 10 degrees
                // toward the left.
                if (rightAngle < 0f) 
                {
                    rightAngle = 180f + rightAngle;
                }
                // With a 90-degree left leg, a right leg within 1 degree of vertical is pushed 2
                // degrees further out. For example, 89.5 becomes 87.5 and 90.4 becomes 92.4. This
                // keeps the two legs from being drawn parallel.
                if (m_trapeAngle == 90f && rightAngle > 89f && rightAngle < 91f) 
                {
                    if (rightAngle < 90f) 
                    {
                        rightAngle -= 2f;
                    }
                    else 
                    {
                        rightAngle += 2;
                    }
                }
                // The angle is stored after the nudge, so MyAnimation compares, for example, 87.5
                // rather than the 89.5 actually pointed at.
                m_gvAngle = rightAngle;
                // Both branches give the same (cos, sin) for any angle, because −sin(a − 90) = cos
                // a and cos(a − 90) = sin a. Choosing the branch by the right leg's angle
                // therefore never changes the left leg's direction.
                if (rightAngle < 90f) 
                {
                    tempX1 = Mathf.Cos(m_trapeAngle * 0.017453292f);
                    tempY1 = Mathf.Sin(m_trapeAngle * 0.017453292f);
                    tempX3 = Mathf.Cos(rightAngle * 0.017453292f);
                    tempY3 = Mathf.Sin(rightAngle * 0.017453292f);
                }
                else 
                {
                    tempX1 = -Mathf.Sin((m_trapeAngle - 90f) * 0.017453292f);
                    tempY1 = Mathf.Cos((m_trapeAngle - 90f) * 0.017453292f);
                    tempX3 = -Mathf.Sin((rightAngle - 90f) * 0.017453292f);
                    tempY3 = Mathf.Cos((rightAngle - 90f) * 0.017453292f);
                }
                // tempX2 is the fixed base: the measuring square's rendered width less half a
                // node, for example 3.0 − 0.2 = 2.8 with a 0.4 node.
                tempX2 = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
                // Leg length is the pointer's height above the corner divided by the sine of the
                // leg angle, minus an inset of 1.5 nodes on the left and 0.5 nodes on the right.
                tempAngel = (achorPos.y - m_quadrilateral.transform.Find("Left").Find("Circle").position.y) / tempY1;
                // For example, with a 90-degree left leg (tempY1 = 1) and the pointer 2.0 above
                // the corner, the left leg is 2.0 / 1 − 1.5 × 0.4 = 1.4.
                tempLength = tempAngel - 1.5f * m_quadrilateralPrefab.transform.Find("Left").Find("0").GetComponent<Renderer>().bounds.size.y;
                // The right leg uses the Right group's Circle as its foot and divides by its own
                // sine, tempY3. A leg at 80 degrees with the pointer 2.0 above gives 2.0 / 0.985 ≈
                // 2.03 before the inset.
                tempAngel = (achorPos.y - m_quadrilateral.transform.Find("Right").Find("Circle").position.y) / tempY3;
                // The right inset is half a node, so 2.03 − 0.2 ≈ 1.83 in the example above.
                rightLength = tempAngel - 0.5f * m_quadrilateralPrefab.transform.Find("Left").Find("0").GetComponent<Renderer>().bounds.size.y;
                // tempAngel is reused for the measuring square's rendered width, the starting term
                // of the top-length sum on the next line.
                tempAngel = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x;
                // The top length is the base minus the left leg's x run plus the right leg's x
                // run. A negative value means the legs have crossed.
                middle = tempAngel - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x - tempLength * tempX1 + rightLength * tempX3;
                // For example, 3.0 − 0.2 = 2.8 for the base, a left run of 1.4 × cos 90 = 0 and a
                // right run of 1.83 × cos 80 ≈ 0.32 give a top of about 3.12.
                m_gvPosx = middle;
                // Only the right leg length is kept for the check, which compares it to the
                // answer's right length within 0.15.
                m_gvPosy = rightLength;                
                // Each factor divides its wanted length by its own prefab piece. A negative middle
                // makes m_topScaleX negative, which the drawing test below rejects.
                m_bottomScaleX = tempX2 / m_bottomLength;
                m_leftScaleX = tempLength / m_leftLength;
                m_rightScaleX = rightLength / m_rightLength;
                m_topScaleX = middle / m_topLength;

                // As in the other branches, the m_gv values were stored before this height test.
                // Only the redraw depends on it.
                if (achorPos.y > m_quadrilateral.transform.Find("Left").Find("Circle").position.y) 
                {
                    // Drawing is skipped while the pointer is left of the Top node or the top
                    // length is negative, so an inverted trapezoid is never drawn.
                    if (achorPos.x >= m_quadrilateral.transform.Find("Top").Find("Circle").position.x && m_topScaleX >= 0) 
                    {
                        // The left leg's rotation is the answer's left angle on every frame, so
                        // the player can only change the right leg.
                        m_quadrilateral.transform.Find("Left").localEulerAngles = new Vector3(0f, 0f, m_trapeAngle);
                        m_quadrilateral.transform.Find("Right").localEulerAngles = new Vector3(0f, 0f, rightAngle - 90f);
                        m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1f, 1f);
                        m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1f, 1f);
                        m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1f, 1f);
                        m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1f, 1f);
                        m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                        m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                        m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
                        // Left/2 takes its height from the right leg, tempY3 × rightLength, not
                        // from the left leg. The two top corners therefore rise by the same amount
                        // above their feet.
                        m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("Circle").position.x + tempX1 * tempLength, m_quadrilateral.transform.Find("Left").Find("Circle").position.y + tempY3 * rightLength, 0);
                        // Right/2 is offset from the freshly moved Right/1 along the right leg's
                        // direction by its computed length.
                        m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x + tempX3 * rightLength, m_quadrilateral.transform.Find("Right").Find("1").position.y + tempY3 * rightLength, 0);
                        m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
                    }
                }                
            }
            //平行四边形
            if (m_description == "Parallelogram") 
            {
                // Top copies the bottom and right copies the left, since opposite sides of a
                // parallelogram are equal.
                m_bottomLength = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_leftLength = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
                m_topLength = m_bottomLength;
                m_rightLength = m_leftLength;                
                tempAngel = achorPos.y - m_quadrilateral.transform.Find("Left").position.y;
                // Same atan and fold as for the rhombus. Here the left side's length also follows
                // the pointer height.
                rightAngle = Mathf.Atan(tempAngel / (achorPos.x - m_quadrilateral.transform.Find("Left").position.x)) * 57.29578f;
                tempX1 = 0f;
                tempY1 = 0f;

                if (rightAngle < 0f) 
                {
                    rightAngle = 180f + rightAngle;
                }
                if (rightAngle < 90) 
                {
                    tempX1 = Mathf.Cos(rightAngle * 0.017453292f);
                    tempY1 = Mathf.Sin(rightAngle * 0.017453292f);
                }
                else 
                {
                    tempX1 = -Mathf.Sin((rightAngle - 90) * 0.017453292f);
                    tempY1 = Mathf.Cos((rightAngle - 90) * 0.017453292f);
                }
                // Unlike the rhombus, the parallelogram stores its angle whether or not the
                // pointer is above the corner.
                m_gvAngle = rightAngle;
                tempX2 = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
                // For example, a pointer 2.0 above the corner at a 60-degree tilt gives 2.0 /
                // 0.866 ≈ 2.31, then 2.31 − 1.5 × 0.4 ≈ 1.71 as the side length.
                tempAngel = (achorPos.y - m_quadrilateral.transform.Find("Left").Find("Circle").position.y) / tempY1;
                tempLength = tempAngel - 1.5f * m_quadrilateralPrefab.transform.Find("Left").Find("0").GetComponent<Renderer>().bounds.size.y;                
                // m_gvPosx receives the fixed base. The parallelogram check in MyAnimation reads
                // only m_gvPosy and m_gvAngle.
                m_gvPosx = tempX2;
                // The check compares the left side length and the angle. The base stays fixed at
                // the measuring square's width.
                m_gvPosy = tempLength;
                m_bottomScaleX = tempX2 / m_bottomLength;
                m_leftScaleX = tempLength / m_leftLength;
                m_topScaleX = m_bottomScaleX;
                m_rightScaleX = m_leftScaleX;

                if (achorPos.y > m_quadrilateral.transform.Find("Left").Find("Circle").position.y) 
                {
                    // Both upright groups take the tilt, Left at the angle itself and Right at the
                    // angle less 90, as for the rhombus.
                    m_quadrilateral.transform.Find("Left").localEulerAngles = new Vector3(0f, 0f, rightAngle);
                    m_quadrilateral.transform.Find("Right").localEulerAngles = new Vector3(0f, 0f, rightAngle - 90f);
                    m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1f, 1f);
                    m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1f, 1f);
                    m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1f, 1f);
                    m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1f, 1f);
                    m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                    m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                    m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
                    // The left side's end uses the tilt direction times the dragged length.
                    // Right/2 uses the same vector from the moved Right/1, which keeps the two
                    // sides parallel and equal.
                    m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("Circle").position.x + tempX1 * tempLength, m_quadrilateral.transform.Find("Left").Find("Circle").position.y + tempY1 * tempLength, 0);
                    m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x + tempX1 * tempLength, m_quadrilateral.transform.Find("Right").Find("1").position.y + tempY1 * tempLength, 0);
                    m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
                }
            }
            // -----------------------------------------------------------------------------
            // Triangle
            //直角
            if (m_description == "Right") 
            {
                // Triangle side pieces are all measured with bounds.size.x, unlike the
                // quadrilateral's upright sides, which use size.y.
                m_bottomLength = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_leftLength = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_rightLength = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
                tempX1 = 0;
                tempY1 = 0;
                // Angles are taken from both base corners to the pointer. leftAngle is measured at
                // the left corner, and rightAngle is the exterior angle at the right corner.
                tempAngel = achorPos.y - m_triangle.transform.Find("Left").position.y;
                // leftAngle is the direction from the left corner's group origin to the pointer,
                // and rightAngle below is the direction from the right corner. Both are then
                // folded into 0 to 180.
                leftAngle = Mathf.Atan(tempAngel / (achorPos.x - m_triangle.transform.Find("Left").position.x)) * 57.29578f;
                tempAngel = achorPos.y - m_triangle.transform.Find("Right").position.y;
                rightAngle = Mathf.Atan(tempAngel / (achorPos.x - m_triangle.transform.Find("Right").position.x)) * 57.29578f;

                if (rightAngle < 0f) 
                {
                    rightAngle = 180f + rightAngle;
                }
                if (leftAngle < 0) 
                {
                    leftAngle = 180f + leftAngle;
                }
                // Snaps the pointer to a right triangle. If the left angle is below 90, either the
                // apex or the right corner becomes the right angle. Otherwise the left corner is
                // fixed at exactly 90.
                if (leftAngle < 90) 
                {
                    // 180 − rightAngle is the interior angle at the right corner.
                    if (180 - rightAngle < 90) 
                    {
                        // For example, with a left angle of 30 and an interior right angle of 60,
                        // rightAngle becomes 120. The interior right stays 60, and the apex is 120
                        // − 30 = 90.
                        rightAngle = 90 + leftAngle;
                    }
                    else 
                    {
                        // For example, with a left angle of 30 and rightAngle 80 (interior right
                        // 100), rightAngle becomes 90. The right corner itself becomes the right
                        // angle, and the apex is 60.
                        rightAngle = 90;
                    }
                }
                else 
                {
                    // A left angle of 90 or more is clamped to exactly 90, making the left corner
                    // the right angle. rightAngle keeps its folded value.
                    leftAngle = 90;
                }

                m_gvAngle = rightAngle;
                m_gvLeftAngle = leftAngle;
                // The base is fixed from the measuring square's rendered width less half a node.
                // Only the other two sides follow the pointer.
                tempX2 = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;

                // The side lengths come from the base using the 90-degree corner. For example,
                // with a right angle at the left and a 45-degree right corner, the height is base
                // * tan 45 = base and the hypotenuse is base / cos 45.
                if (leftAngle == 90) 
                {
                    tempLength = tempX2 * Mathf.Tan((180 - rightAngle) * 0.017453292f);
                    rightLength = tempX2 / Mathf.Cos((180 - rightAngle) * 0.017453292f);
                }
                else if (rightAngle == 90) 
                {
                    // With the right angle at the right corner, the left side is the hypotenuse,
                    // base / cos L, and the right side is base × tan L. With L = 45 and a base of
                    // 2.8 they are about 3.96 and 2.8.
                    tempLength = tempX2 / Mathf.Cos(leftAngle * 0.017453292f);
                    rightLength = tempX2 * Mathf.Tan(leftAngle * 0.017453292f);
                }
                else 
                {
                    // With the right angle at the apex, the base is the hypotenuse, so the left
                    // side is base × cos L and the right side is base × sin L. With L = 30 and a
                    // base of 2.8 they are about 2.42 and 1.4.
                    tempLength = tempX2 * Mathf.Cos(leftAngle * 0.017453292f);
                    rightLength = tempX2 * Mathf.Sin(leftAngle * 0.017453292f);
                }

                // The check later compares m_gvLeftAngle exactly, so it relies on the snapped
                // values 90 or the raw left angle being reproduced.
                m_gvPosx = middle;
                // m_gvPosy keeps the left side length. MyAnimation recomputes its own left side
                // from the sample and requires this one within 0.15 of it.
                m_gvPosy = tempLength;
                // Each scale factor is a computed length over its prefab piece width, for example
                // 2.8 / 1.4 = 2.
                m_bottomScaleX = tempX2 / m_bottomLength;
                m_leftScaleX = tempLength / m_leftLength;
                m_rightScaleX = rightLength / m_rightLength;
                // The base is rescaled on every frame, even when the pointer is below the corner
                // and the sides are not redrawn.
                m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1f, 1f);

                // Under this test, only the two sides and their ends are redrawn.
                if (achorPos.y > m_triangle.transform.Find("Left").Find("Circle").position.y) 
                {
                    m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, leftAngle);
                    m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, rightAngle - 90);
                    m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                    m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
                    m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                    m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                    // Left/2 is the apex as seen from the left corner: the corner's Circle plus
                    // tempLength along the left angle.
                    m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + tempLength * Mathf.Cos(leftAngle * 0.017453292f), m_triangle.transform.Find("Left").Find("Circle").position.y + tempLength * Mathf.Sin(leftAngle * 0.017453292f), 0);
                    // Right/2 is reached from the moved Right/1 by going left by rightLength × cos
                    // of the interior right angle and up by rightLength × sin of it, so it meets
                    // the apex from the other side.
                    m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - rightLength * Mathf.Cos((180 - rightAngle) * 0.017453292f), m_triangle.transform.Find("Right").Find("1").position.y + rightLength * Mathf.Sin((180 - rightAngle) * 0.017453292f), 0);
                }                
            }
            //锐角
            if (m_description == "Acute") 
            {
                // The acute branch measures angles as the Right branch does. It does no snapping,
                // and its side lengths come from the law of sines.
                m_bottomLength = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_leftLength = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_rightLength = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
                tempX1 = 0;
                tempY1 = 0;
                tempAngel = achorPos.y - m_triangle.transform.Find("Left").position.y;
                leftAngle = Mathf.Atan(tempAngel / (achorPos.x - m_triangle.transform.Find("Left").position.x)) * 57.29578f;
                tempAngel = achorPos.y - m_triangle.transform.Find("Right").position.y;
                rightAngle = Mathf.Atan(tempAngel / (achorPos.x - m_triangle.transform.Find("Right").position.x)) * 57.29578f;

                if (rightAngle < 0f) 
                {
                    rightAngle = 180f + rightAngle;
                }
                if (leftAngle < 0f) 
                {
                    leftAngle = 180f + leftAngle;
                }
                // The apex angle is the exterior right angle minus the left angle, because the
                // three interior angles sum to 180.
                middle = rightAngle - leftAngle;
                // Both raw angles are stored on every frame, even when the pointer does not form
                // an acute triangle.
                m_gvAngle = rightAngle;
                m_gvLeftAngle = leftAngle;
                tempX2 = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
                m_bottomScaleX = tempX2 / m_bottomLength;

                // Law of sines: side = base / sin(apex) * sin(opposite angle). With 60/60/60 and a
                // base of 3, both sides are 3. An apex of 10 or less is rejected because dividing
                // by its small sine makes the sides very long.
                if (leftAngle < 90 && 180 - rightAngle < 90 && middle < 90 && middle > 10) 
                {
                    // For example, a base of 2.8 with left 50, interior right 70 and apex 60 gives
                    // a left side of 2.8 / 0.866 × 0.940 ≈ 3.04 and a right side of 2.8 / 0.866 ×
                    // 0.766 ≈ 2.48.
                    tempLength = tempX2 / Mathf.Sin(middle * 0.017453292f) * Mathf.Sin((180 - rightAngle) * 0.017453292f);
                    rightLength = tempX2 / Mathf.Sin(middle * 0.017453292f) * Mathf.Sin(leftAngle * 0.017453292f);
                    m_gvPosx = tempX1;
                    m_gvPosy = tempLength;
                    m_leftScaleX = tempLength / m_leftLength;
                    m_rightScaleX = rightLength / m_rightLength;
                }

                // Under this test the base is refreshed every time, while the sides depend on the
                // acute condition inside.
                if (achorPos.y > m_triangle.transform.Find("Left").Find("Circle").position.y) 
                {
                    m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1f, 1f);
                    m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                    m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                    // If the pointer does not form an acute triangle, the sides keep their last
                    // drawn shape and only the base is refreshed.
                    if (leftAngle < 90 && 180 - rightAngle < 90 && middle < 90) {
                        m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, leftAngle);
                        m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, rightAngle - 90);
                        m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                        m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
                        m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + tempLength * Mathf.Cos(leftAngle * 0.017453292f), m_triangle.transform.Find("Left").Find("Circle").position.y + tempLength * Mathf.Sin(leftAngle * 0.017453292f), 0);
                        m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - rightLength * Mathf.Cos((180 - rightAngle) * 0.017453292f), m_triangle.transform.Find("Right").Find("1").position.y + rightLength * Mathf.Sin((180 - rightAngle) * 0.017453292f), 0);
                    }
                }                
            }
            //钝角
            if (m_description == "Obtuse") 
            {
                // Same measurement as the acute branch. Only the accepting condition and the
                // minimum apex differ.
                m_bottomLength = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_leftLength = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_rightLength = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
                tempAngel = achorPos.y - m_triangle.transform.Find("Left").position.y;
                leftAngle = Mathf.Atan(tempAngel / (achorPos.x - m_triangle.transform.Find("Left").position.x)) * 57.29578f;
                tempAngel = achorPos.y - m_triangle.transform.Find("Right").position.y;
                rightAngle = Mathf.Atan(tempAngel / (achorPos.x - m_triangle.transform.Find("Right").position.x)) * 57.29578f;

                if (rightAngle < 0f) 
                {
                    rightAngle = 180f + rightAngle;
                }
                if (leftAngle < 0f) 
                {
                    leftAngle = 180f + leftAngle;
                }
                // For example, a left angle of 30 and rightAngle 150 (interior right 30) give an
                // apex of 120, which is obtuse.
                middle = rightAngle - leftAngle;
                m_gvAngle = rightAngle;
                m_gvLeftAngle = leftAngle;
                tempX2 = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
                m_bottomScaleX = tempX2 / m_bottomLength;

                // Any one angle over 90 makes the triangle obtuse. The apex must be over 5 degrees
                // for the same sine-division reason as with the acute case.
                if (leftAngle > 90f || 180 - rightAngle > 90 || middle > 90) 
                {
                    if (middle > 5) 
                    {
                        // For example, a base of 2.8 with left 30, interior right 30 and apex 120
                        // gives both sides 2.8 / 0.866 × 0.5 ≈ 1.62.
                        tempLength = tempX2 / Mathf.Sin(middle * 0.017453292f) * Mathf.Sin((180 - rightAngle) * 0.017453292f);
                        rightLength = tempX2 / Mathf.Sin(middle * 0.017453292f) * Mathf.Sin(leftAngle * 0.017453292f);
                        m_gvPosx = tempX1;
                        m_gvPosy = tempLength;
                        m_leftScaleX = tempLength / m_leftLength;
                        m_rightScaleX = rightLength / m_rightLength;
                    }
                }

                if (achorPos.y > m_triangle.transform.Find("Left").Find("Circle").position.y) 
                {
                    m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1f, 1f);
                    m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                    m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                    // The sides are redrawn only while at least one angle exceeds 90. Otherwise
                    // the outline keeps its last obtuse shape while the base is refreshed above.
                    if (leftAngle > 90 || 180 - rightAngle > 90 || middle > 90) 
                    {
                        m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, leftAngle);
                        m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, rightAngle - 90);
                        m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                        m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
                        m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + tempLength * Mathf.Cos(leftAngle * 0.017453292f), m_triangle.transform.Find("Left").Find("Circle").position.y + tempLength * Mathf.Sin(leftAngle * 0.017453292f), 0);
                        m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - rightLength * Mathf.Cos((180 - rightAngle) * 0.017453292f), m_triangle.transform.Find("Right").Find("1").position.y + rightLength * Mathf.Sin((180 - rightAngle) * 0.017453292f), 0);
                    }
                }                
            }
            //Equilateral
            //等边
            if (m_description == "Equilateral") 
            {
                m_bottomLength = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_leftLength = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_rightLength = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
                tempX1 = 0f;
                tempY1 = 0f;
                // The equilateral triangle is drawn with fixed 60-degree corners. Only the size
                // follows the pointer. The sign folds below are no-ops on these constants.
                float leftAngle1 = 60f;
                float rightAngle1 = 120f;

                if (rightAngle1 < 0) 
                {
                    rightAngle1 = 180f + rightAngle1;
                }
                if (leftAngle1 < 0f) 
                {
                    leftAngle1 = 180f + leftAngle1;
                }
                // m_gvLeftAngle is 60 on every frame here. The equilateral check in MyAnimation
                // therefore passes on angle only when the sample's recorded left angle is strictly
                // between 57 and 63.
                m_gvAngle = rightAngle1;
                m_gvLeftAngle = leftAngle1;

                // All three sides equal the pointer's x distance from the left corner, minus half
                // a node.
                tempAngel = achorPos.x - m_triangle.transform.Find("Left").Find("Circle").position.x;
                // For example, a pointer 3.0 right of the corner with a 0.4 node gives 3.0 − 0.2 =
                // 2.8 for every side.
                tempX2 = tempAngel - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;

                // All three lengths are the same value, so the three scale factors differ only if
                // the prefab pieces differ in width.
                tempAngel = tempX2;
                tempLength = tempAngel;
                rightLength = tempAngel;
                m_gvPosx = tempX1;
                m_gvPosy = tempLength;
                m_bottomScaleX = tempX2 / m_bottomLength;
                m_leftScaleX = tempLength / m_leftLength;
                m_rightScaleX = rightLength / m_rightLength;

                // Both the height and the x tests must pass before drawing. A pointer left of the
                // corner gives a negative side, which is not drawn but has already been stored in
                // m_gvPosy.
                if (achorPos.y > m_triangle.transform.Find("Left").Find("Circle").position.y) 
                {
                    if (achorPos.x > m_triangle.transform.Find("Left").Find("Circle").position.x) 
                    {
                        m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, leftAngle1);
                        m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, rightAngle1 - 90);
                        m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
                        m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                        m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
                        m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                        m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                        // With leftAngle1 = 60 and rightAngle1 = 120, Left/2 rises at 60 degrees,
                        // and Right/2 is reached at an interior 60 from the right corner.
                        m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + tempLength * Mathf.Cos(leftAngle1 * 0.017453292f), m_triangle.transform.Find("Left").Find("Circle").position.y + tempLength * Mathf.Sin(leftAngle1 * 0.017453292f), 0);
                        m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - rightLength * Mathf.Cos((180 - rightAngle1) * 0.017453292f), m_triangle.transform.Find("Right").Find("1").position.y + rightLength * Mathf.Sin((180 - rightAngle1) * 0.017453292f), 0);
                    }                    
                }                
            }
            //等腰
            if (m_description == "Isosceles")
            {
                m_bottomLength = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_leftLength = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_rightLength = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
                tempX1 = 0;
                tempY1 = 0;
                tempAngel = achorPos.y - m_triangle.transform.Find("Left").position.y;
                // The isosceles left angle uses the pointer height over half the measuring
                // square's width, so the apex always sits above the base midpoint. The right angle
                // mirrors it as 180 - left.
                leftAngle = Mathf.Atan(tempAngel / (m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x * 0.5f)) * 57.29578f;
                // For example, a pointer 2.0 above the corner with a 3.0 measuring square gives
                // atan(2.0 / 1.5) ≈ 53.1 degrees for the left angle and about 126.9 for
                // rightAngle.
                rightAngle = 180f - leftAngle;

                if (rightAngle < 0f) 
                {
                    rightAngle = 180f + rightAngle;
                }
                if (leftAngle < 0f) 
                {
                    leftAngle = 180f + leftAngle;
                }
                // The apex is 180 − 2L. For example, a 70-degree base angle gives 40.
                middle = rightAngle - leftAngle;
                m_gvAngle = rightAngle;
                m_gvLeftAngle = leftAngle;
                tempX2 = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
                // Law of sines with equal base angles. The two legs are equal, so only one is
                // computed.
                tempLength = tempX2 / Mathf.Sin(middle * 0.017453292f) * Mathf.Sin((180 - rightAngle) * 0.017453292f);
                // For example, a base of 2.8 with base angles of 70 gives 2.8 / sin 40 × sin 70 ≈
                // 2.8 / 0.643 × 0.940 ≈ 4.09 for each leg.
                rightLength = tempLength;
                m_gvPosx = tempX1;
                m_gvPosy = tempLength;
                m_bottomScaleX = tempX2 / m_bottomLength;
                m_leftScaleX = tempLength / m_leftLength;
                m_rightScaleX = rightLength / m_rightLength;

                // All three sides are redrawn together, and only while the pointer is above the
                // corner.
                if (achorPos.y > m_triangle.transform.Find("Left").Find("Circle").position.y) 
                {
                    m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, leftAngle);
                    m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, rightAngle - 90);
                    m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
                    m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                    m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
                    m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                    m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                    m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + tempLength * Mathf.Cos(leftAngle * 0.017453292f), m_triangle.transform.Find("Left").Find("Circle").position.y + tempLength * Mathf.Sin(leftAngle * 0.017453292f), 0);
                    m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - rightLength * Mathf.Cos((180 - rightAngle) * 0.017453292f), m_triangle.transform.Find("Right").Find("1").position.y + rightLength * Mathf.Sin((180 - rightAngle) * 0.017453292f), 0);
                }
            }
        }
    }//Update

    #region SectionManager

    /// <summary>
    /// 加载素材包
    /// </summary>
    protected override void LoadAssetBundle()  
    {
        // Asset names must match the bundle exactly. LoadFont and InitGameVariables read these
        // prefabs, so this must run first.
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section2");
        // A misspelled asset name leaves its field null. The failure then surfaces where the
        // prefab is first used, not here.
        m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ChoiceBorder");
        m_bgColliderPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_BgCollider");
        m_quadrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Quadrilateral");
        m_consultPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Consult");
        m_randomQuadrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_RandomQuadrilateral");
        m_otherQuadPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_OtherQuad");
        m_randomTrianglePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_RandomTriangle");
        m_choiceAnglePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ChoiceAngle");
        m_trianglePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Triangle");
        m_choiceIsoOrEquilPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ChoiceIsoOrEquil");
        m_randomIsoOrEquilTrianglePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_RandomIsoOrEquilTriangle");
    }

    /// <summary>
    /// 加载字体
    /// </summary>
    protected void LoadFont() 
    {
        // The font is set on the prefabs themselves, so every later Instantiate inherits it. Each
        // child must have a Description with TextMesh and MeshRenderer.
        Font tempFont = ResourceManager.Instance.defaultChineseFont;
        //choiceObjectBottom
        for (int i = 0; i < m_choiceBorderPrefab.transform.childCount; i++)
        {
            // The material is replaced together with the font, because a TextMesh draws through
            // its MeshRenderer's material, which must carry the font's texture.
            m_choiceBorderPrefab.transform.GetChild(i).Find("Description").GetComponent<TextMesh>().font = tempFont;
            m_choiceBorderPrefab.transform.GetChild(i).Find("Description").GetComponent<MeshRenderer>().material = tempFont.material;
        }
        //choiceAngleBottom
        for (int i = 0; i < m_choiceAnglePrefab.transform.childCount; i++)
        {
            m_choiceAnglePrefab.transform.GetChild(i).Find("Description").GetComponent<TextMesh>().font = tempFont;
            m_choiceAnglePrefab.transform.GetChild(i).Find("Description").GetComponent<MeshRenderer>().material = tempFont.material;
        }
        //choiceIsoOrEquilBottom
        for (int i = 0; i < m_choiceIsoOrEquilPrefab.transform.childCount; i++)
        {
            m_choiceIsoOrEquilPrefab.transform.GetChild(i).Find("Description").GetComponent<TextMesh>().font = tempFont;
            m_choiceIsoOrEquilPrefab.transform.GetChild(i).Find("Description").GetComponent<MeshRenderer>().material = tempFont.material;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void InitGameVariables() 
    {
        // Levels 0 and 1 use quadrilaterals, level 2 uses angle-type triangles, and levels 3 and 4
        // use isosceles/equilateral triangles.
        m_currentLevel = GameController.Instance.currentLevel;
        // Each array holds one entry per test, m_maxTest of them, indexed by m_currentTest.
        // m_randomTriNum serves both triangle levels.
        m_randomQuadNum = new int[m_maxTest];
        m_quadName = new string[m_maxTest];
        m_randomTriNum = new int[m_maxTest];
        m_triName = new string[m_maxTest];
        m_acuteNum = new int[m_maxTest];
        //穿件随机数
        for (int i = 0; i < m_maxTest; i++) 
        {
            // Only the array for the current level is filled. The others keep their default zeros.
            if(m_currentLevel < 2)
            {
                //0到子节点的数量
                m_randomQuadNum[i] = Random.Range(0, m_randomQuadrilateralPrefab.transform.childCount);
            }
            else if (m_currentLevel == 2)
            {
                // Random.Range with int arguments excludes the maximum, so 5 children give indices
                // 0 to 4. Each index is later turned into a child name with ToString, so the
                // children must be named "0", "1" and so on.
                m_randomTriNum[i] = Random.Range(0, m_randomTrianglePrefab.transform.childCount);
            }
            else
            {
                m_randomTriNum[i] = Random.Range(0, m_randomIsoOrEquilTrianglePrefab.transform.childCount);
            }
            // Decrementing i re-rolls the same slot, so no two consecutive tests repeat a shape.
            // This needs at least two children; with one, the loop never ends.
            if (m_currentLevel < 2) 
            {
                if (i != 0 && m_randomQuadNum[i] == m_randomQuadNum[i - 1]) 
                {
                    // For example, rolls of 2 and then 2 at i = 1 send i back to 0. The loop then
                    // increments it to 1 again, so slot 1 is rolled once more.
                    i--;
                }
            }
            else 
            {
                if (i != 0 && m_randomTriNum[i] == m_randomTriNum[i - 1]) 
                {
                    i--;
                }
            }
        }//for
    }//InitGameVariables

    /// <summary>
    /// 建立UI
    /// </summary>
    protected override void BuildSectionUI()
    {
        //IOS
        ChangeiOSConfirmButton(false);
        //背景
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        //游戏机位置
        p_player.transform.position = new Vector3(-9,-4.1f,0);

        //Choice Border 选择框
        if(m_currentLevel < 2)
        {
            // Only one choice row is created per level, matching the level ranges MouseActions
            // tests. Levels above 4 create none.
            m_choiceBorder = Instantiate(m_choiceBorderPrefab);
            m_choiceBorder.name = "ChoiceBorder";
        }
        //Choice Angle 选择角度
        else if (m_currentLevel == 2)
        {
            m_choiceAngle = Instantiate(m_choiceAnglePrefab);
            m_choiceAngle.name = "ChoiceAngle";
        }
        //Choice IsoOrEquil 选择等边或等腰
        else if(m_currentLevel == 3|| m_currentLevel == 4)
        {
            m_choiceIsoOrEquil = Instantiate(m_choiceIsoOrEquilPrefab);
            m_choiceIsoOrEquil.name = "ChoiceIsoEquil";
        }
        //Background Collider,可以点击，放在下面
        m_bgCollider = Instantiate(m_bgColliderPrefab);
        m_bgCollider.name = "BgCollider";
        //隐藏
        m_bgCollider.SetActive(false);

        //Consult 会诊处
        m_consult = Instantiate(m_consultPrefab);
        m_consult.name = "Consult";

        //Random Quadrilateral 随机四边形
        if(m_currentLevel < 2)
        {
            //Quadrilateral 四边形
            m_quadrilateral = Instantiate(m_quadrilateralPrefab);
            m_quadrilateral.name = "Quadrilateral";
            // The board is parented to Consult, so it moves and fades with it. Consult stays
            // hidden until a choice is made.
            m_quadrilateral.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
            // SetParent keeps the world position by default, so the board stays 0.2 above
            // Consult's origin and then follows Consult when MoveConsult slides it.
            m_quadrilateral.transform.SetParent(m_consult.transform);
            // Consult and the board stay hidden until MouseDown or MouseDown1 activates Consult.
            // MoveConsult then activates the board itself.
            m_consult.SetActive(false);
            //随机图形容器
            m_randomQuadrilateral = Instantiate(m_randomQuadrilateralPrefab);
            m_randomQuadrilateral.name = "RandomQuadrilateral";
            // The sample container sits at (−3, 0). MouseDown later moves Consult to the chosen
            // child's world position.
            m_randomQuadrilateral.transform.position = new Vector3(-3,0,0);
            //只显示第一个随机数
            m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).gameObject.SetActive(true);
            //取第一个子物体的名字
            string strName = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).GetChild(0).name;
            //分割
            string[] nameSplit = strName.Split('_');
            //正方形、矩形、梯形等规则
            m_tri.name = nameSplit[0];
            // Fields are parsed with the invariant culture, so "1.5" reads as 1.5 on every device
            // locale. A missing field throws IndexOutOfRangeException and a non-number throws
            // FormatException. A name such as Square_90_3_0_2.8 gives name Square, left angle 90,
            // bottom 3, rotation 0 and left length 2.8. m_tri is not cleared between tests, so
            // fields a shape does not parse keep their previous values.
            m_tri.m_leftAngle = float.Parse(nameSplit[1], CultureInfo.InvariantCulture);
            m_tri.m_bottomLength = float.Parse(nameSplit[2], CultureInfo.InvariantCulture);
            m_tri.m_rotateAngel = float.Parse(nameSplit[3], CultureInfo.InvariantCulture);
            //四角形的选择
            //正方形
            if (m_tri.name == "Square") 
            {
                // A square sample shows only three answers. Three buttons are hidden and the rest
                // are respaced 2.5 apart across the top row.
                m_choiceBorder.transform.Find("Rectangle").gameObject.SetActive(false);
                m_choiceBorder.transform.Find("Rhombus").gameObject.SetActive(false);
                m_choiceBorder.transform.Find("Parallelogram").gameObject.SetActive(false);
                m_choiceBorder.transform.Find("Square").position = new Vector3(-2.5f, 4.5f, 0);
                m_choiceBorder.transform.Find("Trapezoid").position = new Vector3(0, 4.5f, 0);
                m_choiceBorder.transform.Find("Otherquadrilateral").position = new Vector3(2.5f, 4.5f, 0);
                // The square's name carries its left length in field 4. MyAnimation requires it to
                // be within 0.15 of the bottom length less half a node.
                m_tri.m_leftLength = float.Parse(nameSplit[4], CultureInfo.InvariantCulture);
            }
            //矩形
            if (m_tri.name == "Rectangle") 
            {
                // A rectangle sample shows five answers, spaced 2.5 apart from x = −5 to 5. Other
                // samples keep the prefab's layout.
                m_tri.m_leftLength = float.Parse(nameSplit[4], CultureInfo.InvariantCulture);
                m_choiceBorder.transform.Find("Parallelogram").gameObject.SetActive(false);
                m_choiceBorder.transform.Find("Square").position = new Vector3(-5, 4.5f, 0);
                m_choiceBorder.transform.Find("Rectangle").position = new Vector3(-2.5f, 4.5f, 0);
                m_choiceBorder.transform.Find("Rhombus").position = new Vector3(0, 4.5f, 0);
                m_choiceBorder.transform.Find("Trapezoid").position = new Vector3(2.5f, 4.5f, 0);
                m_choiceBorder.transform.Find("Otherquadrilateral").position = new Vector3(5, 4.5f, 0);
            }
            //菱形
            if (m_tri.name == "Rhombus") 
            {
                // No field 4 is read for a rhombus, because its left side equals its bottom
                // length.
                m_tri.m_leftLength = m_tri.m_bottomLength;
            }
            //梯形
            if (m_tri.name == "Trapezoid") 
            {
                // Trapezoid names carry eight fields. After the four common ones come the left,
                // top and right lengths and an angle that MyAnimation turns into the expected
                // right-leg angle.
                m_tri.m_leftLength = float.Parse(nameSplit[4], CultureInfo.InvariantCulture);
                m_tri.m_topLength = float.Parse(nameSplit[5], CultureInfo.InvariantCulture);
                m_tri.m_rightLength = float.Parse(nameSplit[6], CultureInfo.InvariantCulture);
                m_tri.m_angle = float.Parse(nameSplit[7], CultureInfo.InvariantCulture);
            }
            //平行四边形
            if (m_tri.name == "Parallelogram") 
            {
                m_tri.m_leftLength = float.Parse(nameSplit[4], CultureInfo.InvariantCulture);
            }
            //其他图形
            m_otherQuad = Instantiate(m_otherQuadPrefab);
            m_otherQuad.name = "OtherQuad";
            // The "other" strip lines up under the Otherquadrilateral button, wherever the layout
            // above placed it.
            m_otherQuad.transform.position = new Vector3(m_choiceBorder.transform.Find("Otherquadrilateral").position.x, m_otherQuad.transform.position.y, 0);
        }
        else
        {
            //Triangle 三角形
            m_triangle = Instantiate(m_trianglePrefab);
            m_triangle.name = "Triangle";
            m_triangle.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
            m_triangle.transform.SetParent(m_consult.transform);
            m_consult.SetActive(false);            
            // Level 2 samples come from the angle-type prefab, and higher levels from the
            // isosceles/equilateral one. Both containers are named RandomTriangle and share
            // m_randomTriNum.
            if (m_currentLevel == 2) 
            {
                m_randomTriangle = Instantiate(m_randomTrianglePrefab);
                m_randomTriangle.name = "RandomTriangle";
                m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).gameObject.SetActive(true);
                m_randomTriangle.transform.position = new Vector3(-4, -1, 0);
                string tempStr = m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).name;
                string[] splitStr = tempStr.Split('_');
                m_tri.name = splitStr[0];
                m_tri.m_leftAngle = float.Parse(splitStr[1], CultureInfo.InvariantCulture);
                m_tri.m_bottomLength = float.Parse(splitStr[2], CultureInfo.InvariantCulture);
                m_tri.m_rotateAngel = float.Parse(splitStr[3], CultureInfo.InvariantCulture);
                // Triangle names carry a fifth field, m_angle, from which MyAnimation derives the
                // exterior right angle as 180 − m_angle.
                m_tri.m_angle = float.Parse(splitStr[4], CultureInfo.InvariantCulture);
            }
            else
            {
                m_randomIsoOrEquilTriangle = Instantiate(m_randomIsoOrEquilTrianglePrefab);
                m_randomIsoOrEquilTriangle.name = "RandomTriangle";
                m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).gameObject.SetActive(true);
                m_randomIsoOrEquilTriangle.transform.position = new Vector3(-4, -1, 0);
                string tempStr = m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).name;
                string[] splitStr = tempStr.Split('_');
                m_tri.name = splitStr[0];
                m_tri.m_leftAngle = float.Parse(splitStr[1], CultureInfo.InvariantCulture);
                m_tri.m_bottomLength = float.Parse(splitStr[2], CultureInfo.InvariantCulture);
                m_tri.m_rotateAngel = float.Parse(splitStr[3], CultureInfo.InvariantCulture);
                m_tri.m_angle = float.Parse(splitStr[4], CultureInfo.InvariantCulture);
                // Isosceles/equilateral names also carry the left side length in field 5. Level 2
                // names carry only five fields.
                m_tri.m_leftLength = float.Parse(splitStr[5], CultureInfo.InvariantCulture);
            }
        }//Not Random Quadrilateral
    }//BuildSectionUI

    /// <summary>
    /// 对象点击事件
    /// </summary>
    /// <param name="sender">发送方</param>
    /// <param name="eventString">事件字符串</param>
    protected override void MouseActions(GameObject sender, string eventString) 
    {
        // While an answer is animating, all input is dropped, including the base class handling.
        if (m_duringAnimation) 
        {
            // Returning before base.MouseActions means even the base class's buttons do nothing
            // until the flag is cleared, either by NewTest or by MyAnimation's first equal-sided
            // pass.
            return;
        }
        // After a choice is committed, navigation buttons are ignored until MoveConsult or NewTest
        // clears the flag.
        if (m_controlRodo) 
        {
            // The return-to-levels, info and gold buttons are ignored while a choice is pending.
            // Other senders still reach the base handling, and the redo branch below checks
            // m_controlRodo again itself.
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold) 
            {
                return;
            }
        }

        // The base class may set p_blocked, so the check below must come after this call.
        base.MouseActions(sender, eventString);

        if (p_blocked == true) 
        {
            return;
        }
        
        // 重做
        if (sender == p_redo && eventString == "down" && !m_controlRodo)
        {
            // Redo rebuilds the same test without scoring, and only while no choice is pending.
            RedoCurrentTest();
        }
        
        // Quadrilateral(正方形、长方形、菱形、梯形、平行四边形)
        if (m_currentLevel < 2) 
        {
            // Only children of the current choice row react here. Events from the background
            // collider or the confirm button fall through to the checks at the end.
            if (sender.transform.parent == m_choiceBorder.transform) 
            {
                //点击
                if (eventString == "enter") 
                {
                    //不是IOS
                    if (!ResourceManager.Instance.isTablet) 
                    {
                        // Desktop hover shows the button's Enter highlight. On tablets the
                        // highlight appears on press instead.
                        sender.transform.Find("Enter").gameObject.SetActive(true);
                    }
                }
                //退出
                if (eventString == "exit") 
                {
                    //感叹号
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                    // Sliding off the button cancels the pending tablet tap, because the commit
                    // below requires m_iosObj.
                    if (ResourceManager.Instance.isTablet && sender == m_iosObj) 
                    {
                        m_iosObj = null;
                    }
                }

                if (eventString == "down" && ResourceManager.Instance.isTablet) 
                {
                    // On a tablet, a press only highlights and remembers the button. The choice is
                    // committed on release, and only if m_iosObj is still set.
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                    m_iosObj = sender;                    
                }
                //IOS点击
                if (!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj) 
                {
                    // The condition above reads as (desktop and press) or (tablet and release and
                    // m_iosObj), because && binds tighter than ||. m_iosObj converts to bool
                    // through Unity's null check, so an exit event that cleared it cancels the
                    // tap.
                    m_controlRodo = true;
                    if (ResourceManager.Instance.isTablet) 
                    {
                        // m_iosObj is set to the button that received the release.
                        m_iosObj = sender;
                    }
                    //方形
                    m_choiceBorder.transform.Find("Square").GetComponent<BoxCollider2D>().enabled = false;
                    m_choiceBorder.transform.Find("Square").GetComponent<OnMouseAction>().enabled = false;
                    m_choiceBorder.transform.Find("Square").GetComponent<SpriteRenderer>().enabled = false;
                    //矩形
                    m_choiceBorder.transform.Find("Rectangle").GetComponent<BoxCollider2D>().enabled = false;
                    m_choiceBorder.transform.Find("Rectangle").GetComponent<OnMouseAction>().enabled = false;
                    m_choiceBorder.transform.Find("Rectangle").GetComponent<SpriteRenderer>().enabled= false;
                    //菱形
                    m_choiceBorder.transform.Find("Rhombus").GetComponent<BoxCollider2D>().enabled = false;
                    m_choiceBorder.transform.Find("Rhombus").GetComponent<OnMouseAction>().enabled = false;
                    m_choiceBorder.transform.Find("Rhombus").GetComponent<SpriteRenderer>().enabled = false;
                    //梯形
                    m_choiceBorder.transform.Find("Trapezoid").GetComponent<BoxCollider2D>().enabled = false;
                    m_choiceBorder.transform.Find("Trapezoid").GetComponent<OnMouseAction>().enabled = false;
                    m_choiceBorder.transform.Find("Trapezoid").GetComponent<SpriteRenderer>().enabled = false;
                    //平行四边形
                    m_choiceBorder.transform.Find("Parallelogram").GetComponent<BoxCollider2D>().enabled = false;
                    m_choiceBorder.transform.Find("Parallelogram").GetComponent<OnMouseAction>().enabled = false;
                    m_choiceBorder.transform.Find("Parallelogram").GetComponent<SpriteRenderer>().enabled = false;
                    //其他四边形
                    m_choiceBorder.transform.Find("Otherquadrilateral").GetComponent<BoxCollider2D>().enabled = false;
                    m_choiceBorder.transform.Find("Otherquadrilateral").GetComponent<OnMouseAction>().enabled = false;
                    m_choiceBorder.transform.Find("Otherquadrilateral").GetComponent<SpriteRenderer>().enabled = false;
                    
                    //点选过的选择框
                    switch(sender.name){
                        case "Square":
                            // The labels of the unchosen buttons are dimmed to half alpha. The
                            // chosen button keeps its label color, which leaves it as the visible
                            // answer.
                            m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Parallelogram").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Otherquadrilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                        break;
                        
                        case "Rectangle":
                            m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);                            
                            m_choiceBorder.transform.Find("Parallelogram").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Otherquadrilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);                            
                        break;
                        
                        case "Rhombus":
                            m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Parallelogram").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Otherquadrilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);                        
                        break;
                        
                        case "Trapezoid":
                            m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Parallelogram").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Otherquadrilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);                        
                        break;
                        
                        case "Parallelogram":
                            m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Otherquadrilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);                        
                        break;
                        
                        case "Otherquadrilateral":
                            m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Parallelogram").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);                        
                        break;
                    }
                    // MouseDown either slides the board out or, for Otherquadrilateral, runs the
                    // slot animation.
                    MouseDown(sender);
                }
            }
        }
        //Triangle Angle  选择角
        if (m_currentLevel == 2) 
        {
            if (sender.transform.parent == m_choiceAngle.transform) 
            {
                //点击
                if (eventString == "enter") 
                {
                    //不是IOS
                    if (!ResourceManager.Instance.isTablet) 
                    {
                        sender.transform.Find("Enter").gameObject.SetActive(true);
                    }
                }
                //退出
                if (eventString == "exit") 
                {
                    //感叹号
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                    if (ResourceManager.Instance.isTablet && sender == m_iosObj) 
                    {
                        m_iosObj = null;
                    }
                }
                //IOS点击
                if (ResourceManager.Instance.isTablet && eventString == "down") 
                {
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                    m_iosObj = sender;
                }
                // Same commit rule as the quadrilateral choices.
                if (!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj) 
                {
                    // Same locking as for quadrilaterals. All three angle buttons are disabled at
                    // once.
                    m_controlRodo = true;
                    if (ResourceManager.Instance.isTablet) 
                    {
                        m_iosObj = sender;
                    }
                    //右角
                    m_choiceAngle.transform.Find("Right").GetComponent<BoxCollider2D>().enabled = false;
                    m_choiceAngle.transform.Find("Right").GetComponent<OnMouseAction>().enabled = false;
                    m_choiceAngle.transform.Find("Right").GetComponent<SpriteRenderer>().enabled = false;
                    //锐角
                    m_choiceAngle.transform.Find("Acute").GetComponent<BoxCollider2D>().enabled = false;
                    m_choiceAngle.transform.Find("Acute").GetComponent<OnMouseAction>().enabled = false;
                    m_choiceAngle.transform.Find("Acute").GetComponent<SpriteRenderer>().enabled = false;
                    //钝角
                    m_choiceAngle.transform.Find("Obtuse").GetComponent<BoxCollider2D>().enabled = false;
                    m_choiceAngle.transform.Find("Obtuse").GetComponent<OnMouseAction>().enabled = false;
                    m_choiceAngle.transform.Find("Obtuse").GetComponent<SpriteRenderer>().enabled = false;
                    //点选过的选择框
                    switch (sender.name) 
                    {
                        case "Right":
                            m_choiceAngle.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                            m_choiceAngle.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                            break;

                        case "Acute":
                            m_choiceAngle.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                            m_choiceAngle.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);                            
                            break;

                        case "Obtuse":
                            m_choiceAngle.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                            m_choiceAngle.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);                            
                            break;
                    }
                    // MouseDown1 serves both triangle levels.
                    MouseDown1(sender);
                }
            }
        }
        //Choice IsoOrEquil 选择等边或等腰
        if (m_currentLevel == 3 || m_currentLevel == 4) 
        {
            if (sender.transform.parent == m_choiceIsoOrEquil.transform) 
            {
                //点击
                if (eventString == "enter") 
                {
                    //不是IOS
                    if (!ResourceManager.Instance.isTablet) 
                    {
                        sender.transform.Find("Enter").gameObject.SetActive(true);
                    }
                }
                //退出
                if (eventString == "exit") 
                {
                    //感叹号
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                    if (ResourceManager.Instance.isTablet && sender == m_iosObj) 
                    {
                        m_iosObj = null;
                    }
                }
                //IOS点击
                if (eventString == "down" && ResourceManager.Instance.isTablet) 
                {                    
                    m_iosObj = sender;
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                }
                if (!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj) 
                {
                    // m_index counts commits within this test: 1 on the first choice, 2 on a
                    // second choice that MyAnimation offers after an equal-sided first pass.
                    // NewTest resets it to 0.
                    m_controlRodo = true;
                    //判断会诊几次
                    m_index++;
                    if (ResourceManager.Instance.isTablet) 
                    {
                        m_iosObj = sender;
                    }
                    //等边or等腰 只能选一次
                    if (m_index == 1) 
                    {
                        //等腰
                        m_choiceIsoOrEquil.transform.Find("Isosceles").GetComponent<BoxCollider2D>().enabled = false;
                        m_choiceIsoOrEquil.transform.Find("Isosceles").GetComponent<OnMouseAction>().enabled = false;
                        m_choiceIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled = false;
                        //等边
                        m_choiceIsoOrEquil.transform.Find("Equilateral").GetComponent<BoxCollider2D>().enabled = false;
                        m_choiceIsoOrEquil.transform.Find("Equilateral").GetComponent<OnMouseAction>().enabled = false;
                        m_choiceIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled = false;

                        switch(sender.name){
                            case "Isosceles":
                                m_choiceIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            break;

                            case "Equilateral":
                                m_choiceIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(1,1,1,0.5f);
                            break;
                        }
                    }
                    else
                    {
                        // On the second pass only the pressed button is locked, since MyAnimation
                        // re-enabled just that one.
                        sender.GetComponent<BoxCollider2D>().enabled = false;
                        sender.GetComponent<OnMouseAction>().enabled = false;
                        sender.GetComponent<SpriteRenderer>().enabled = false;
                    }
                    MouseDown1(sender);
                }
            }
        }
        // Background Collider
        if (!ResourceManager.Instance.isTablet && sender.name == "BgCollider" && eventString == "down") 
        {
            // Desktop confirm: the background collider's press stops dragging, locks input and
            // starts the check. The shape as last drawn, and the m_gv values stored with it, are
            // what MyAnimation compares.
            m_duringAnimation = true;
            m_controlUpdate = false;
            m_controlRodo = true;
            StartCoroutine(MyAnimation(sender));
        }

        if (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down") 
        {
            // Tablet confirm sets the same three flags as the desktop path, so dragging stops at
            // the last drawn shape.
            m_duringAnimation = true;
            m_controlUpdate = false;
            m_controlRodo = true;
            ChangeiOSConfirmButton(false);
            // On tablets the sender is replaced by m_iosClick before animating. MyAnimation reads
            // only m_description, so the sender value is not used there.
            sender = m_iosClick;
            StartCoroutine(MyAnimation(sender));
        }
    }//MouseActions

    /// <summary>
    /// MouseDown1
    /// </summary>
    /// <param name="sender">发送方</param>
    protected void MouseDown1(GameObject sender) 
    {
        if (m_currentLevel == 2) 
        {
            //随机出三角形的Player角度
            m_randomTriangle.transform.localEulerAngles = new Vector3(0, 0, m_tri.m_rotateAngel);
            //让预设的显示
            m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            // The filled sample sprite is hidden and its White outline shown. CorrectAnimation or
            // ErrorAnimation later moves this outline.
            m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject.SetActive(true);
            //打开会诊
            m_consult.SetActive(true);
            // Consult jumps to the chosen sample before MoveConsult slides it to its working spot,
            // so the board appears to come out of the sample.
            m_consult.transform.position = m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).position;
            // The measuring square is stretched to the sample's bottom length. It is sized against
            // the prefab's width times 7.01. Update and MyAnimation later read its rendered width
            // as the base length.
            m_consult.transform.Find("Square").Find("1").localScale = new Vector3(m_tri.m_bottomLength / m_consultPrefab.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x * 7.01f, 1, 1);
            // The Square/2 piece is moved to the stretched piece's end. This must follow the scale
            // write so the bounds include the new width. Update and MyAnimation read Square/1's
            // width as the base length.
            m_consult.transform.Find("Square").Find("2").position = new Vector3(m_consult.transform.Find("Square").Find("1").position.x + m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x, m_consult.transform.Find("Square").Find("2").position.y, 0);
        }
        else
        {
            //等边和等腰
            m_randomIsoOrEquilTriangle.transform.localEulerAngles = new Vector3(0, 0, m_tri.m_rotateAngel);
            //让预设的显示
            m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject.SetActive(true);
            //打开会诊
            m_consult.SetActive(true);
            m_consult.transform.position = m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).position;
            m_consult.transform.Find("Square").Find("1").localScale = new Vector3(m_tri.m_bottomLength / m_consultPrefab.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x * 7.01f, 1, 1);
            m_consult.transform.Find("Square").Find("2").position = new Vector3(m_consult.transform.Find("Square").Find("1").position.x + m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x, m_consult.transform.Find("Square").Find("2").position.y, 0);
        }
        // MoveConsult enables dragging only after the slide finishes, and it takes m_description
        // from this sender's name.
        StartCoroutine(MoveConsult(sender));
    }//MouseDown1

    /// <summary>
    /// MouseDown
    /// </summary>
    /// <param name="sender">发送方</param>
    protected void MouseDown(GameObject sender) 
    {
        //非其他四边形
        if (sender.name != "Otherquadrilateral") 
        {
            //随机出四边形的PlayerLevel角度
            m_randomQuadrilateral.transform.localEulerAngles = new Vector3(0, 0, m_tri.m_rotateAngel);
        }
        //让预设的随机四边形显示
        m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        //让随机四边形，正方形后面的小正方形显示
        m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject.SetActive(true);
        //设置会诊的显示
        m_consult.SetActive(true);
        m_consult.transform.position = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).position;
        m_consult.transform.Find("Square").Find("1").localScale = new Vector3(m_tri.m_bottomLength / m_consultPrefab.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x * 7.01f, 1, 1);
        m_consult.transform.Find("Square").Find("2").position = new Vector3(m_consult.transform.Find("Square").Find("1").position.x + m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x, m_consult.transform.Find("Square").Find("2").position.y, 0);
        //其他四边形动画
        if (sender.name == "Otherquadrilateral") 
        {
            // An Otherquadrilateral choice has no drag step, so the tablet confirm button is
            // turned off and m_iosClick is cleared.
            ChangeiOSConfirmButton(false);
            m_iosClick = null;
            m_otherQuad.transform.Find("Bg").gameObject.SetActive(true);
            // An "other" choice skips the board. Consult is hidden and the sample is judged in
            // OtherQuadAnimation.
            m_consult.SetActive(false);
            StartCoroutine(OtherQuadAnimation());
        }
        else 
        {
            StartCoroutine(MoveConsult(sender));
        }
    }//MouseDown

    /// <summary>
    /// MoveConsult
    /// </summary>
    /// <param name="m_sender">发送方</param>
    private IEnumerator MoveConsult(GameObject m_sender) 
    {
        // Waits 0.5 s, then moves the board over 0.5 s. The extra 0.05 s wait lets the tween
        // finish before dragging is enabled.
        yield return new WaitForSeconds(0.5f);
        // Consult slides to (2, −2). The board sits 0.2 above it, at (2, −1.8), which is where
        // CorrectAnimation and ErrorAnimation send the outline.
        iTween.MoveTo(m_consult, iTween.Hash("x", 2, "y", -2, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.55f);
        if (m_currentLevel < 2) 
        {
            m_quadrilateral.SetActive(true); 
        }
        else 
        {
            m_triangle.SetActive(true);
        }        
        // From here on, Update reshapes the board every frame until a confirm clears
        // m_controlUpdate.
        m_controlUpdate = true;        
        // Clearing m_controlRodo re-enables redo and the navigation buttons while dragging.
        m_controlRodo = false;
        //等腰or等边
        m_description = m_sender.name;
        //起泡，可点击
        m_bgCollider.SetActive(true);
        // The confirm button is offered only now that the board is ready.
        ChangeiOSConfirmButton(true);
    }//MoveConsult

    /// <summary>
    /// RedoCurrentTest
    /// </summary>
    /// <returns>void</returns>
    private void RedoCurrentTest() 
    {
        // Redo marks the test as not correct and rebuilds it. Finish is not called, so neither
        // score nor progress changes.
        m_currentTestIsCorrect = false;
        NewTest();
    }//RedoCurrentTest

    /// <summary>
    /// NewTest
    /// </summary>
    /// <returns>void</returns>
    protected override void NewTest() 
    {
        // Every per-test object is destroyed, including ones not used on this level; Destroy
        // accepts a null argument. BuildSectionUI then rebuilds for the same m_currentTest, so a
        // redo repeats the same shape.
        Destroy(m_bgCollider);
        // Destroying Consult also destroys its children: the board and, after a correct animation,
        // the reparented sample container.
        Destroy(m_choiceBorder);        
        Destroy(m_randomQuadrilateral);
        Destroy(m_consult);        
        Destroy(m_otherQuad);
        Destroy(m_tempQuad);
        Destroy(m_randomTriangle);
        Destroy(m_randomIsoOrEquilTriangle);
        Destroy(m_choiceAngle);
        Destroy(m_choiceIsoOrEquil);

        // BuildSectionUI re-reads m_tri and recreates the choice row from its prefab, which
        // restores the buttons that were disabled and dimmed.
        BuildSectionUI();
        // These flags reopen input after the rebuild. Resetting m_index to 0 restarts the two-pass
        // sequence for equal-sided triangles.
        m_duringAnimation = false;
        m_controlRodo = false;
        //等边or等腰次数
        m_index = 0;
    }//NewTest

    /// <summary>
    /// UpdatePlayerOnFailure
    /// </summary>
    /// <returns>void</returns>
    private void UpdatePlayerOnFailure() 
    {        
        //更新玩家状态
        base.UpdatePlayerOnFailure();
    }//UpdatePlayerOnFailure

    /// <summary>
    /// Finish
    /// </summary>
    /// <returns>void</returns>
    private void Finish() 
    {
        if (m_currentTestIsCorrect) 
        {
            // Only a correct answer advances. For example, after 3 correct answers the bar is 3 /
            // 7 ≈ 0.43. A failure repeats the same index on the next build.
            m_currentTest++;
            float newPercentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(newPercentage);
        }
        else 
        {
            // A failure leaves m_currentTest unchanged, so the next build repeats the same sample
            // index.
            UpdatePlayerOnFailure();            
            UpdateStatusBarOnFailure();
        }
    }//Finish

    /// <summary>
    /// WaitOnFailure
    /// </summary>
    /// <returns>IEnumerator</returns>
    private IEnumerator WaitOnFailure() 
    {
        // Waits one second before handing control to OnTestFinished.
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }//WaitOnFailure

    /// <summary>
    /// OtherQuadAnimation
    /// </summary>
    /// <returns>IEnumerator</returns>
    private IEnumerator OtherQuadAnimation() 
    {
        yield return new WaitForSeconds(0.5f);

        //TempQuad 
        m_tempQuad = new GameObject("TempQuad");
        // TempQuad starts at the sample container's position, so the chosen child does not jump
        // when it is reparented.
        m_tempQuad.transform.position = m_randomQuadrilateral.transform.position;
        // Moving the chosen child under TempQuad lets it be tweened and scaled on its own, and
        // later lookups must go through m_tempQuad. NewTest destroys TempQuad with it.
        m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).SetParent(m_tempQuad.transform);
        // Any sample that is not one of the six "other" shapes slides past all six slots and is
        // then marked wrong.
        if (m_tri.name != "Otherquadrilateral0" && m_tri.name != "Otherquadrilateral1" && m_tri.name != "Otherquadrilateral2" && m_tri.name != "Otherquadrilateral3" && m_tri.name != "Otherquadrilateral4" && m_tri.name != "Otherquadrilateral5") 
        {
            //换个底框，随机四边形移动到Other第一个Bg处
            iTween.MoveTo(m_tempQuad, iTween.Hash("x", m_otherQuad.transform.Find("Bg").Find("0").Find("Bg").position.x - 2.5f, "y", m_otherQuad.transform.Find("Bg").Find("0").Find("Bg").position.y, "time", 0.5f, "EaseType", "linear"));
            iTween.ScaleTo(m_tempQuad, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            // For a sample that is not an "other" shape, the loop walks slots 1 to 5 at 0.3 s
            // each, 1.5 s in total, showing it fits none of them.
            for (int i = 1; i < 6; i++) 
            {
                iTween.MoveTo(m_tempQuad, iTween.Hash("x", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.x - 2.5f, "y", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.y, "time", 0.3f, "EaseType", "linear"));                
                yield return new WaitForSeconds(0.3f);
            }
            yield return new WaitForSeconds(0.3f);
            // The outline turns red, then drops to y = −5 over half a second.
            m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = Color.red;
            iTween.MoveTo(m_tempQuad, iTween.Hash("y", -5f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_currentTestIsCorrect = false;
            // The failure marker is placed half a unit right of where the outline landed.
            p_beaconMiddle.transform.position = new Vector3(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").position.x + 0.5f, 0, 0);
            // Finish runs the failure update, because m_currentTestIsCorrect is false.
            Finish();
        }
        else 
        {
            //换个底框，随机四边形移动到Other第一个Bg处
            iTween.MoveTo(m_tempQuad, iTween.Hash("x", m_otherQuad.transform.Find("Bg").Find("0").Find("Bg").position.x - 2.5f, "y", m_otherQuad.transform.Find("Bg").Find("0").Find("Bg").position.y, "time", 0.5f, "EaseType", "linear"));
            iTween.ScaleTo(m_tempQuad, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            // OtherquadrilateralN steps through slots 1 to N and drops its outline into slot N.
            // The slot index must match the number in the name.
            if (m_tri.name == "Otherquadrilateral0") 
            {
                // For slot 0 the sample is already beside it, so the outline moves straight into
                // Bg/0. The 0.6 s wait leaves a margin over the 0.5 s tween before the fade.
                iTween.MoveTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("position", m_otherQuad.transform.Find("Bg").Find("0").position, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.6f);
                // The outline fades to alpha 0 over half a second before Finish records a correct
                // answer.
                iTween.ColorTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = true;
                Finish();
            }
            else if (m_tri.name == "Otherquadrilateral1") 
            {
                //换个底框，随机四边形移动到Other第二个Bg处
                iTween.MoveTo(m_tempQuad, iTween.Hash("x", m_otherQuad.transform.Find("Bg").Find("1").Find("Bg").position.x - 2.5f, "y", m_otherQuad.transform.Find("Bg").Find("1").Find("Bg").position.y, "time", 0.3f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.3f);
                iTween.MoveTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("position", m_otherQuad.transform.Find("Bg").Find("1").position, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.6f);
                iTween.ColorTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = true;
                Finish();
            }
            else if (m_tri.name == "Otherquadrilateral2") 
            {
                //换个底框，随机四边形移动到Other第三个Bg处
                for (int i = 1; i < 3; i++) 
                {
                    iTween.MoveTo(m_tempQuad, iTween.Hash("x", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.x - 2.5f, "y", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.y, "time", 0.3f, "EaseType", "linear"));
                    yield return new WaitForSeconds(0.3f);
                }
                // After the loop, in which i is 1 and then 2, the outline drops into Bg/2.
                iTween.MoveTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("position", m_otherQuad.transform.Find("Bg").Find("2").position, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.6f);
                iTween.ColorTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = true;
                Finish();
            }
            else if (m_tri.name == "Otherquadrilateral3") 
            {
                //换个底框，随机四边形移动到Other第四个Bg处
                for (int i = 1; i < 4; i++) 
                {
                    iTween.MoveTo(m_tempQuad, iTween.Hash("x", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.x - 2.5f, "y", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.y, "time", 0.3f, "EaseType", "linear"));
                    yield return new WaitForSeconds(0.3f);
                }
                iTween.MoveTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("position", m_otherQuad.transform.Find("Bg").Find("3").position, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.6f);
                iTween.ColorTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = true;
                Finish();
            }
            else if (m_tri.name == "Otherquadrilateral4") 
            {
                //换个底框，随机四边形移动到Other第五个Bg处
                for (int i = 1; i < 5; i++) 
                {
                    iTween.MoveTo(m_tempQuad, iTween.Hash("x", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.x - 2.5f, "y", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.y, "time", 0.3f, "EaseType", "linear"));
                    yield return new WaitForSeconds(0.3f);
                }
                iTween.MoveTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("position", m_otherQuad.transform.Find("Bg").Find("4").position, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.6f);
                iTween.ColorTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = true;
                Finish();
            }
            else if (m_tri.name == "Otherquadrilateral5") 
            {
                //换个底框，随机四边形移动到Other第六个Bg处
                for (int i = 1; i < 6; i++) 
                {
                    iTween.MoveTo(m_tempQuad, iTween.Hash("x", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.x - 2.5f, "y", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.y, "time", 0.3f, "EaseType", "linear"));
                    yield return new WaitForSeconds(0.3f);
                }
                // For slot 5 the walk matches the failure path's five steps. Only the drop into
                // Bg/5 and the fade differ.
                iTween.MoveTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("position", m_otherQuad.transform.Find("Bg").Find("5").position, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.6f);
                iTween.ColorTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = true;
                Finish();
            }
        }
    }//OtherQuadAnimation

    /// <summary>
    /// CorrectAnimation
    /// </summary>
    /// <returns>IEnumerator</returns>
    private IEnumerator CorrectAnimation() 
    {
        if (m_currentLevel < 2) 
        {
            // The target (2, −1.8) is the board's spot: Consult at (2, −2) plus the board's 0.2
            // offset. The outline lands over the drawn shape.
            iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            // The landed outline is tinted brown, and the whole sample is parented to Consult so
            // the fade below also hides it.
            m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Vector4(0.39215687f, 0.23529412f, 0, 1);
            yield return new WaitForSeconds(0.3f);
            m_randomQuadrilateral.transform.SetParent(m_consult.transform);
        }
        else if (m_currentLevel == 2)
        {
            iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Vector4(0.39215687f, 0.23529412f, 0, 1);
            yield return new WaitForSeconds(0.3f);
            m_randomTriangle.transform.SetParent(m_consult.transform);
        }
        else
        {
            iTween.MoveTo(m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Vector4(0.39215687f, 0.23529412f, 0, 1);
            yield return new WaitForSeconds(0.3f);
            m_randomIsoOrEquilTriangle.transform.SetParent(m_consult.transform);
        }
        // Consult's alpha is tweened to 0 over half a second, and Finish runs only after the wait.
        iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);
        // Finish then sees a correct result and advances m_currentTest.
        m_currentTestIsCorrect = true;
        Finish();
    }//CorrectAnimation

    /// <summary>
    /// ErrorAnimation
    /// </summary>
    /// <returns>IEnumerator</returns>
    private IEnumerator ErrorAnimation() 
    {
        if (m_currentLevel < 2) 
        {
            // The outline first moves to the board's spot as in CorrectAnimation, then turns red
            // and drops.
            iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
            // The quad branch waits 0.55 s and the triangle branches wait 0.5 s before turning
            // red. Each then drops for 0.8 s, matching the wait after the branches.
            yield return new WaitForSeconds(0.55f);
            m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = Color.red;
            // The outline falls to y = −5.35 over 0.8 s.
            iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("y", -5.35f, "time", 0.8f, "EaseType", "linear"));
        }
        else if (m_currentLevel == 2)
        {
            iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = Color.red;
            iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("y", -5.35f, "time", 0.8f, "EaseType", "linear"));
        }
        else 
        {
            iTween.MoveTo(m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = Color.red;
            iTween.MoveTo(m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("y", -5.35f, "time", 0.8f, "EaseType", "linear"));
        }
        yield return new WaitForSeconds(0.8f);
        m_currentTestIsCorrect = false;
        if (m_currentLevel < 2) 
        {
            // The failure marker goes half a unit right of where the outline fell.
            p_beaconMiddle.transform.position = new Vector3(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").position.x + 0.5f, 0, 0);
        }
        else 
        {
            // For obtuse samples the marker is moved a further 1.4 left.
            if (m_tri.name != "Obtuse") 
            {
                if (m_currentLevel == 2)
                {
                    p_beaconMiddle.transform.position = new Vector3(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").position.x + 0.5f, 0, 0);
                }
                else
                {
                    p_beaconMiddle.transform.position = new Vector3(m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").position.x + 0.5f, 0, 0);
                }
            }
            else 
            {
                if (m_currentLevel == 2)
                {
                    p_beaconMiddle.transform.position = new Vector3(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").position.x + 0.5f - 1.4f, 0, 0);
                }
                else
                {
                    p_beaconMiddle.transform.position = new Vector3(m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").position.x + 0.5f - 1.4f, 0, 0);
                }
            }
        }
        Finish();
    }//ErrorAnimation

    #endregion

    /// <summary>
    /// Confirm handler. It compares the shape drawn in Update with the sample's parsed data,
    /// redraws the board to the exact answer on success, then starts CorrectAnimation or
    /// ErrorAnimation.
    /// </summary>
    private System.Collections.IEnumerator MyAnimation(GameObject m_sender) //动画
    {
        // The half-second pause runs after the confirm path has already stopped dragging.
        yield return new WaitForSeconds(0.5f);
        float m_bottomLength = 0;
        float m_topLength = 0;
        float m_leftLength = 0;
        float m_rightLength = 0;
        // The Witdh values hold prefab piece sizes, and the m_pos values hold the expected
        // lengths. Scale factors are one over the other, as in Update.
        float m_bottomWitdh = 0;
        float m_topWitdh = 0;
        float m_leftWitdh = 0;
        float m_rightWitdh = 0;
        float m_posX = 0;
        float m_posY = 0;
        float m_bottomScaleX = 0;
        float m_topScaleX = 0;
        float m_leftScaleX = 0;
        float m_rightScaleX = 0;

        if (m_description == "Equilateral") //等边
        {
            m_bottomWitdh = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_leftWitdh = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_rightWitdh = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
            float m_posX0 = 0;
            float m_posY0 = 0;
            // The expected left angle is read straight from the sample, not from the pointer.
            float m_leftAngle = m_tri.m_leftAngle;
            // The exterior right angle is 180 minus the recorded angle. The check uses only the
            // left angle, within 3 degrees, and the left side, within 0.15.
            float m_angle = 180 - m_tri.m_angle;

            if (m_angle < 0) m_angle = 180 + m_angle;
            if (m_leftAngle < 0) m_leftAngle = 180 + m_leftAngle;

            // The equilateral base is the sample's recorded bottom length rather than the
            // measuring square's width.
            m_posX = m_tri.m_bottomLength;
            // Both sides take the recorded left length.
            m_posY0 = m_posY = m_tri.m_leftLength;

            m_bottomScaleX = m_posX / m_bottomWitdh;
            m_leftScaleX = m_posY / m_leftWitdh;
            m_rightScaleX = m_posY0 / m_rightWitdh;

            // For example, a recorded left length of 2.8 with a dragged 2.9 differs by 0.1 and
            // passes, while a dragged 3.0 differs by 0.2 and fails.
            if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_gvLeftAngle - m_leftAngle <3 && m_gvLeftAngle - m_leftAngle > -3 )
            {
                m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
                m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
                m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
                m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
                m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + m_posY * Mathf.Cos(m_leftAngle * 0.017453292f), m_triangle.transform.Find("Left").Find("Circle").position.y + m_posY * Mathf.Sin(m_leftAngle * 0.017453292f), 0);
                m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - m_posY0 * Mathf.Cos((180 - m_angle) * 0.017453292f), m_triangle.transform.Find("Right").Find("1").position.y + m_posY0 * Mathf.Sin((180 - m_angle) * 0.017453292f), 0);
                // Level 3/4 first pass: an equilateral sample is also isosceles. The board and
                // sample are rebuilt, and only the Isosceles button is re-enabled for a second
                // confirmation.
                if (m_index == 1) 
                {
                    // First pass: the outline lands on the board and fades with Consult as in
                    // CorrectAnimation, but no Finish follows.
                    iTween.MoveTo(m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
                    yield return new WaitForSeconds(0.5f);
                    m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Vector4(0.39215687f, 0.23529412f, 0, 1);
                    yield return new WaitForSeconds(0.3f);
                    m_randomIsoOrEquilTriangle.transform.SetParent(m_consult.transform);
                    iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
                    yield return new WaitForSeconds(0.5f);                    
                    
                    // The faded sample and board are destroyed and rebuilt from their prefabs, so
                    // the second pass starts with a fresh board and a visible sample.
                    Destroy(m_randomIsoOrEquilTriangle);
                    Destroy(m_triangle);
                    
                    // Isosceles is re-enabled and its label color restored, leaving it as the only
                    // button that can be pressed next.
                    m_choiceIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled = true;
                    m_choiceIsoOrEquil.transform.Find("Isosceles").GetComponent<BoxCollider2D>().enabled = true;
                    m_choiceIsoOrEquil.transform.Find("Isosceles").GetComponent<OnMouseAction>().enabled = true;
                    m_choiceIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255f, 57 / 255f, 0, 1);

                    //Triangle 三角形
                    m_triangle = Instantiate(m_trianglePrefab);
                    m_triangle.name = "Triangle";
                    m_triangle.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
                    m_triangle.transform.SetParent(m_consult.transform);

                    m_randomIsoOrEquilTriangle = Instantiate(m_randomIsoOrEquilTrianglePrefab);
                    m_randomIsoOrEquilTriangle.name = "RandomTriangle";
                    m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).gameObject.SetActive(true);
                    m_randomIsoOrEquilTriangle.transform.position = new Vector3(-4, -1, 0);

                    // Consult is placed on the new sample container. MouseDown1 moves it to the
                    // chosen child again on the next choice.
                    m_consult.transform.position = m_randomIsoOrEquilTriangle.transform.position;
                    // Consult's alpha is restored instantly after the fade. It is then hidden
                    // until the second choice reactivates it.
                    iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", 0));
                    m_consult.SetActive(false);

                    string tempStr = m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).name;
                    string[] splitStr = tempStr.Split('_');
                    m_tri.name = splitStr[0];
                    // m_tri is re-read from the rebuilt sample. m_leftLength is not parsed here
                    // and keeps its value from BuildSectionUI.
                    m_tri.m_leftAngle = float.Parse(splitStr[1]);
                    m_tri.m_bottomLength = float.Parse(splitStr[2]);
                    m_tri.m_rotateAngel = float.Parse(splitStr[3]);
                    m_tri.m_angle = float.Parse(splitStr[4]);
                    // Clearing these flags returns control to the player, but no score is given
                    // yet. Scoring waits for the second pass, when m_index is 2.
                    m_duringAnimation = false;
                    m_controlRodo = false;
                    // The background collider is hidden until the next MoveConsult shows it again,
                    // so a click cannot confirm before the board returns.
                    m_bgCollider.SetActive(false);
                }
                else if (m_index == 2)
                {
                    // On the second pass the same check leads to the normal success animation and
                    // scoring.
                    StartCoroutine(CorrectAnimation());
                }
            }
            else
            {
                // A mismatch on either pass goes to ErrorAnimation and scores a failure.
                StartCoroutine(ErrorAnimation());
            }
        }
        if (m_description == "Isosceles")//等腰
        {
            m_bottomWitdh = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_leftWitdh = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_rightWitdh = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
            float m_posX0 = 0;
            float m_posY0 = 0;
            float m_leftAngle = m_tri.m_leftAngle;
            // The sample is treated as symmetric, so the right corner mirrors the left.
            float m_angle = 180 - m_leftAngle;
            
            if (m_angle < 0) m_angle = 180 + m_angle;
            if (m_leftAngle < 0) m_leftAngle = 180 + m_leftAngle;

            float m_middleAngle = m_angle - m_leftAngle;
            // The expected lengths are the recorded bottom and left lengths, with both legs equal.
            m_posX = m_tri.m_bottomLength;
            m_posY = m_tri.m_leftLength;
            m_posY0 = m_posY;
            m_bottomScaleX = m_posX / m_bottomWitdh;
            m_leftScaleX = m_posY / m_leftWitdh;
            m_rightScaleX = m_posY0 / m_rightWitdh;
            // Same tolerances as the equilateral check: left side within 0.15 and left angle
            // within 3 degrees.
            if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_gvLeftAngle - m_leftAngle < 3 && m_gvLeftAngle - m_leftAngle > -3) 
            {
                m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
                m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
                m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
                m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
                m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + m_posY * Mathf.Cos(m_leftAngle * 0.017453292f), m_triangle.transform.Find("Left").Find("Circle").position.y + m_posY * Mathf.Sin(m_leftAngle * 0.017453292f), 0);
                m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - m_posY0 * Mathf.Cos((180 - m_angle) * 0.017453292f), m_triangle.transform.Find("Right").Find("1").position.y + m_posY0 * Mathf.Sin((180 - m_angle) * 0.017453292f), 0);

                // An isosceles sample with 60-degree base angles is equilateral, so it also needs
                // a second pass, this time for the Equilateral button.
                if (m_index == 1 && m_leftAngle == 60)
                {
                    iTween.MoveTo(m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
                    yield return new WaitForSeconds(0.5f);
                    m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Vector4(0.39215687f, 0.23529412f, 0, 1);
                    yield return new WaitForSeconds(0.3f);
                    m_randomIsoOrEquilTriangle.transform.SetParent(m_consult.transform);
                    iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
                    yield return new WaitForSeconds(0.5f);
                    
                    Destroy(m_randomIsoOrEquilTriangle);
                    Destroy(m_triangle);
                    
                    // Here Equilateral is the button re-enabled for the second pass.
                    m_choiceIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled = true;
                    m_choiceIsoOrEquil.transform.Find("Equilateral").GetComponent<BoxCollider2D>().enabled = true;
                    m_choiceIsoOrEquil.transform.Find("Equilateral").GetComponent<OnMouseAction>().enabled = true;
                    m_choiceIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255f, 57 / 255f, 0, 1);

                    //Triangle 三角形
                    m_triangle = Instantiate(m_trianglePrefab);
                    m_triangle.name = "Triangle";
                    m_triangle.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
                    m_triangle.transform.SetParent(m_consult.transform);

                    m_randomIsoOrEquilTriangle = Instantiate(m_randomIsoOrEquilTrianglePrefab);
                    m_randomIsoOrEquilTriangle.name = "RandomTriangle";
                    m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).gameObject.SetActive(true);
                    m_randomIsoOrEquilTriangle.transform.position = new Vector3(-4, -1, 0);
                    
                    m_consult.transform.position = m_randomIsoOrEquilTriangle.transform.position;
                    iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", 0));
                    m_consult.SetActive(false);

                    string tempStr = m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).name;
                    string[] splitStr = tempStr.Split('_');
                    m_tri.name = splitStr[0];
                    m_tri.m_leftAngle = float.Parse(splitStr[1]);
                    m_tri.m_bottomLength = float.Parse(splitStr[2]);
                    m_tri.m_rotateAngel = float.Parse(splitStr[3]);
                    m_tri.m_angle = float.Parse(splitStr[4]);
                    m_duringAnimation = false;
                    m_controlRodo = false;
                    m_bgCollider.SetActive(false);
                }
                else if (m_index == 2 || m_leftAngle != 60)
                {
                    // A sample whose left angle is not 60 finishes on the first pass. One at 60
                    // finishes only when m_index reaches 2. The test for 60 is exact equality, so
                    // it depends on the parsed field being exactly 60.
                    StartCoroutine(CorrectAnimation());
                }
            }
            else
            {
                StartCoroutine(ErrorAnimation());
            }
        }
        if (m_description == "Right")//直角
        {
            m_bottomWitdh = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_leftWitdh = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_rightWitdh = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
            float m_posX0 = 0;
            float m_posY0 = 0;
            float m_leftAngle = m_tri.m_leftAngle;
            // m_angle is the expected exterior angle at the right corner, so a recorded 60 gives
            // 120.
            float m_angle = 180 - m_tri.m_angle;
            if (m_angle < 0) m_angle = 180 + m_angle;
            if (m_leftAngle < 0) m_leftAngle = 180 + m_leftAngle;
            // The same right-angle snapping as in Update is applied here, so the exact
            // m_gvLeftAngle comparison below can match.
            if (m_leftAngle < 90)
            {
                if (180 - m_angle < 90)
                {
                    m_angle = 90 + m_leftAngle;
                }
                else
                {
                    m_angle = 90;
                }
            }
            else
            {
                m_leftAngle = 90;
            }
            // Side lengths come from the measuring square's rendered width, which MouseDown1 set
            // from the sample's bottom length.
            m_posX = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
            // The side formulas repeat Update's three cases, so the expected left side is computed
            // the same way as the dragged one for the same corner.
            if (m_leftAngle == 90)
            {
                m_posY = m_posX * Mathf.Tan((180 - m_angle) * 0.017453292f);
                m_posY0 = m_posX / Mathf.Cos((180 - m_angle) * 0.017453292f);
            }
            else if (m_angle == 90)
            {
                m_posY = m_posX / Mathf.Cos(m_leftAngle * 0.017453292f);
                m_posY0 = m_posX * Mathf.Tan(m_leftAngle * 0.017453292f);
            }
            else
            {
                m_posY = m_posX * Mathf.Cos(m_leftAngle * 0.017453292f);
                m_posY0 = m_posX * Mathf.Sin(m_leftAngle * 0.017453292f);
            }
            m_bottomScaleX = m_posX / m_bottomWitdh;
            m_leftScaleX = m_posY / m_leftWitdh;
            m_rightScaleX = m_posY0 / m_rightWitdh;
            // The left angle must match exactly, and the left side must be within 0.15.
            if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_leftAngle == m_gvLeftAngle)
            {
                m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
                m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
                m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
                m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
                m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + m_posY * Mathf.Cos(m_leftAngle * 0.017453292f), m_triangle.transform.Find("Left").Find("Circle").position.y + m_posY * Mathf.Sin(m_leftAngle * 0.017453292f), 0);
                m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - m_posY0 * Mathf.Cos((180 - m_angle) * 0.017453292f), m_triangle.transform.Find("Right").Find("1").position.y + m_posY0 * Mathf.Sin((180 - m_angle) * 0.017453292f), 0);
                StartCoroutine(CorrectAnimation());
            }
            else
            {
                StartCoroutine(ErrorAnimation());
            }
        }
        if (m_description == "Acute")//锐角
        {
            m_bottomWitdh = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_leftWitdh = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_rightWitdh = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
            float m_posX0 = 0;
            float m_posY0 = 0;
            float m_leftAngle = m_tri.m_leftAngle;
            float m_angle = 180 - m_tri.m_angle;
            if (m_angle < 0) m_angle = 180 + m_angle;
            if (m_leftAngle < 0) m_leftAngle = 180 + m_leftAngle;
            // The expected apex is the exterior right angle minus the left one, for example 120 −
            // 50 = 70.
            float m_middleAngle = m_angle - m_leftAngle;
            m_posX = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
            m_bottomScaleX = m_posX / m_bottomWitdh;
            m_posY = m_posX / Mathf.Sin(m_middleAngle * 0.017453292f) * Mathf.Sin((180 - m_angle) * 0.017453292f);
            m_posY0 = m_posX / Mathf.Sin(m_middleAngle * 0.017453292f) * Mathf.Sin(m_leftAngle * 0.017453292f);
            m_leftScaleX = m_posY / m_leftWitdh;
            m_rightScaleX = m_posY0 / m_rightWitdh;
            // Logs the dragged and expected left side lengths to the Unity console.
            print(m_gvPosy);
            print(m_posY);
            // The acute check allows the left angle within 10 degrees, while the other triangle
            // checks allow 3.
            if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_gvLeftAngle > m_leftAngle - 10f && m_gvLeftAngle < m_leftAngle + 10f)
            {
                m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
                m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
                m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
                m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
               
                m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + m_posY * Mathf.Cos(m_leftAngle * 0.017453292f), m_triangle.transform.Find("Left").Find("Circle").position.y + m_posY * Mathf.Sin(m_leftAngle * 0.017453292f), 0);
                m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - m_posY0 * Mathf.Cos((180 - m_angle) * 0.017453292f), m_triangle.transform.Find("Right").Find("1").position.y + m_posY0 * Mathf.Sin((180 - m_angle) * 0.017453292f), 0);
                StartCoroutine(CorrectAnimation());
            }
            else
            {
                StartCoroutine(ErrorAnimation());
            }
        }
        if (m_description == "Obtuse")//钝角
        {
            m_bottomWitdh = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_leftWitdh = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_rightWitdh = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
            float m_posX0 = 0;
            float m_posY0 = 0;
            float m_leftAngle = m_tri.m_leftAngle;
            float m_angle = 180 - m_tri.m_angle;
            if (m_angle < 0) m_angle = 180 + m_angle;
            if (m_leftAngle < 0) m_leftAngle = 180 + m_leftAngle;
            float m_middleAngle = m_angle - m_leftAngle;
            m_posX = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
            m_bottomScaleX = m_posX / m_bottomWitdh;
            m_posY = m_posX / Mathf.Sin(m_middleAngle * 0.017453292f) * Mathf.Sin((180 - m_angle) * 0.017453292f);
            m_posY0 = m_posX / Mathf.Sin(m_middleAngle * 0.017453292f) * Mathf.Sin(m_leftAngle * 0.017453292f);
            // These writes replace the dragged values with the expected ones before the comparison
            // below, so its length test always holds. Only the left angle, within 3 degrees,
            // decides the result.
            m_gvPosx = m_posX0;
            m_gvPosy = m_posY;
            m_leftScaleX = m_posY / m_leftWitdh;
            m_rightScaleX = m_posY0 / m_rightWitdh;
            if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_gvLeftAngle > m_leftAngle - 3f && m_gvLeftAngle < m_leftAngle + 3f)
            {
                m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
                m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
                m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
                m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
                m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + m_posY * Mathf.Cos(m_leftAngle * 0.017453292f), m_triangle.transform.Find("Left").Find("Circle").position.y + m_posY * Mathf.Sin(m_leftAngle * 0.017453292f), 0);
                m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - m_posY0 * Mathf.Cos((180 - m_angle) * 0.017453292f), m_triangle.transform.Find("Right").Find("1").position.y + m_posY0 * Mathf.Sin((180 - m_angle) * 0.017453292f), 0);
                StartCoroutine(CorrectAnimation());
            }
            else
            {
                StartCoroutine(ErrorAnimation());
            }
        }
        if (m_description == "Square")//正方形
        {
            m_bottomWitdh = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_rightWitdh = m_leftWitdh = m_topWitdh = m_bottomWitdh;
            // The expected square side is the bottom length minus half a node. Both the dragged
            // width and the recorded left length must be within 0.15 of it.
            m_posX = m_tri.m_bottomLength - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
            // For example, a recorded bottom of 3.0 and a 0.4 node give an expected side of 2.8. A
            // sample left length of 2.8 and a dragged width of 2.9 both fall within 0.15.
            m_posY = m_posX;

            // The six "other" shapes are rejected by name, whatever was drawn.
            if (m_gvPosx - m_posX > -0.15f && m_gvPosx - m_posX < 0.15f && m_tri.m_leftLength - m_posY > -0.15f && m_tri.m_leftLength - m_posY < 0.15f && m_tri.m_leftAngle == 90 && m_tri.name != "Otherquadrilateral0" && m_tri.name != "Otherquadrilateral1" && m_tri.name != "Otherquadrilateral2" && m_tri.name != "Otherquadrilateral3" && m_tri.name != "Otherquadrilateral4" && m_tri.name != "Otherquadrilateral5") 
            {
                // The board is redrawn at the expected size before the success animation, so the
                // outline lands on an exact square.
                m_bottomScaleX = m_posX / m_bottomWitdh;
                m_rightScaleX = m_leftScaleX = m_topScaleX = m_bottomScaleX;
                m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
                m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
                m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1, 1);
                m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("1").position.x, m_quadrilateral.transform.Find("Left").Find("1").position.y + m_quadrilateral.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y, 0);
                m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x, m_quadrilateral.transform.Find("Right").Find("1").position.y + m_quadrilateral.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y, 0);
                m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
                StartCoroutine(CorrectAnimation());
            }
            else
            {
                StartCoroutine(ErrorAnimation());
            }
        }
        if (m_description == "Rectangle")//长方形
        {
            m_bottomWitdh = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_leftWitdh = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
            m_topWitdh = m_bottomWitdh;
            m_rightWitdh = m_leftWitdh;
            // The rectangle's expected sides subtract a full node width, not half.
            m_posX = m_tri.m_bottomLength - 1 * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
            // For example, a bottom of 3.0, a left of 2.0 and a 0.4 node give an expected width of
            // 2.6 and height of 1.6.
            m_posY = m_tri.m_leftLength - 1 * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
            m_bottomScaleX = m_posX / m_bottomWitdh;
            m_leftScaleX = m_posY / m_leftWitdh;
            m_topScaleX = m_bottomScaleX;
            m_rightScaleX = m_leftScaleX;
            // Both dragged lengths and the sample's 90-degree left angle must hold. The order of
            // the && terms does not change the result.
            if (m_gvPosx - m_posX > -0.15f && m_gvPosx - m_posX < 0.15f && m_gvPosy - m_posY > -0.15f && m_tri.m_leftAngle == 90 && m_gvPosy - m_posY < 0.15f && m_tri.name != "Otherquadrilateral0" && m_tri.name != "Otherquadrilateral1" && m_tri.name != "Otherquadrilateral2" && m_tri.name != "Otherquadrilateral3" && m_tri.name != "Otherquadrilateral4" && m_tri.name != "Otherquadrilateral5")
            {
                m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
                m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
                m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1, 1);
                m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("1").position.x, m_quadrilateral.transform.Find("Left").Find("1").position.y + m_quadrilateral.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y, 0);
                m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x, m_quadrilateral.transform.Find("Right").Find("1").position.y + m_quadrilateral.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y, 0);
                m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
                StartCoroutine(CorrectAnimation());
            }
            else
            {
                StartCoroutine(ErrorAnimation());
            }
        }
        if (m_description == "Rhombus")//菱形
        {
            m_bottomWitdh = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_rightWitdh = m_leftWitdh = m_topWitdh = m_bottomWitdh;
            // The expected side is the measuring square's width less half a node, the same fixed
            // side Update drew.
            m_posX = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
            m_posY = m_posX;
            m_bottomScaleX = m_posX / m_bottomWitdh;
            m_rightScaleX = m_leftScaleX = m_topScaleX = m_bottomScaleX;
            // A rhombus passes on tilt angle, within 10 degrees, and on the recorded side matching
            // the fixed side. The dragged length is not compared.
            float m_angle = m_tri.m_leftAngle;
            float tempx = 0;
            float tempy = 0;
            if (m_angle < 0) m_angle = 180 + m_angle;
            // Same pair of direction formulas as in Update. The redraw uses them to tilt the sides
            // to the exact recorded angle.
            if (m_angle < 90)
            {
                tempx = Mathf.Cos(m_angle * 0.017453292f);
                tempy = Mathf.Sin(m_angle * 0.017453292f);
            }
            else
            {
                tempx = -Mathf.Sin((m_angle - 90) * 0.017453292f);
                tempy = Mathf.Cos((m_angle - 90) * 0.017453292f);
            }
            // For example, with a recorded angle of 60, a dragged tilt of 67 passes and 72 fails.
            if (m_gvAngle - m_angle > -10 && m_gvAngle - m_angle < 10 && m_tri.m_leftLength - m_posY > -0.15f && m_tri.m_leftLength - m_posY < 0.15f && m_tri.name != "Otherquadrilateral0" && m_tri.name != "Otherquadrilateral1" && m_tri.name != "Otherquadrilateral2" && m_tri.name != "Otherquadrilateral3" && m_tri.name != "Otherquadrilateral4" && m_tri.name != "Otherquadrilateral5")
            {
                m_quadrilateral.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_angle);
                m_quadrilateral.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
                m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
                m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
                m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1, 1);
                m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("Circle").position.x + tempx * m_posX, m_quadrilateral.transform.Find("Left").Find("Circle").position.y + tempy * m_posY, 0);
                m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x + tempx * m_posX, m_quadrilateral.transform.Find("Right").Find("1").position.y + tempy * m_posY, 0);
                m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
                StartCoroutine(CorrectAnimation());
            }
            else
            {
                StartCoroutine(ErrorAnimation());
            }
        }
        if (m_description == "Trapezoid")//梯形
        {
            m_bottomWitdh = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_leftWitdh = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
            m_topWitdh = m_quadrilateralPrefab.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_rightWitdh = m_quadrilateralPrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y;
            // The expected right angle is 180 minus the recorded angle minus 2.2. This offsets the
            // ±2 nudge in Update for near-vertical legs.
            float m_angle = 180 - m_tri.m_angle - 2.2f;
            float tempx = 0;
            float tempy = 0;
            float tempx2 = 0;
            float tempy2 = 0;
            float m_posX0 = 0;
            float m_posY0 = 0;
            // For example, a recorded angle of 95 gives 180 − 95 − 2.2 = 82.8. A dragged right leg
            // stored as 87.5 differs by 4.7 and passes the 10-degree test.
            if (m_angle < 0) m_angle = 180 + m_angle;
            if (m_angle < 90)
            {
                // The left leg uses m_trapeAngle, which is only set by the trapezoid branch of
                // Update during this test.
                tempx = Mathf.Cos(m_trapeAngle * 0.017453292f);
                tempy = Mathf.Sin(m_trapeAngle * 0.017453292f);
                tempx2 = Mathf.Cos(m_angle * 0.017453292f);
                tempy2 = Mathf.Sin(m_angle * 0.017453292f);
            }
            else
            {
                tempx = -Mathf.Sin((m_trapeAngle - 90) * 0.017453292f);
                tempy = Mathf.Cos((m_trapeAngle - 90) * 0.017453292f);
                tempx2 = -Mathf.Sin((m_angle - 90) * 0.017453292f);
                tempy2 = Mathf.Cos((m_angle - 90) * 0.017453292f);
            }
            // The expected base subtracts a full node width from the measuring square's width. The
            // base Update drew subtracts half a node.
            m_posX = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 1 * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
            // The other three sides come straight from the sample's recorded lengths.
            m_posY = m_tri.m_leftLength;
            m_posX0 = m_tri.m_topLength;
            m_posY0 = m_tri.m_rightLength;
            m_bottomScaleX = m_posX / m_bottomWitdh;
            m_leftScaleX = m_posY / m_leftWitdh;
            m_topScaleX = m_posX0 / m_topWitdh;
            m_rightScaleX = m_posY0 / m_rightWitdh;

            // Logs the right-leg length difference and the angle difference to the Unity console.
            print(m_gvPosy - m_posY0);
            print(m_gvAngle - m_angle);

            // Only the right leg's length, within 0.15, and its angle, within 10 degrees, are
            // compared, and the sample must actually be a trapezoid.
            if (m_gvPosy - m_posY0 > -0.15f && m_gvPosy - m_posY0 < 0.15f && m_gvAngle - m_angle > -10 && m_gvAngle - m_angle < 10 && m_tri.name == "Trapezoid" && m_tri.name != "Otherquadrilateral0" && m_tri.name != "Otherquadrilateral1" && m_tri.name != "Otherquadrilateral2" && m_tri.name != "Otherquadrilateral3" && m_tri.name != "Otherquadrilateral4" && m_tri.name != "Otherquadrilateral5")
            {
                // The redraw keeps the left leg at m_trapeAngle and sets the right leg to the
                // expected angle.
                m_quadrilateral.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_trapeAngle);
                m_quadrilateral.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
                m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
                m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
                m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1, 1);
                m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
                // As in Update, Left/2's height comes from the right leg, so both top corners rise
                // by the same amount.
                m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("Circle").position.x + tempx * m_posY, m_quadrilateral.transform.Find("Left").Find("Circle").position.y + tempy2 * m_posY0, 0);
                m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x + tempx2 * m_posY0, m_quadrilateral.transform.Find("Right").Find("1").position.y + tempy2 * m_posY0, 0);
                m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
                StartCoroutine(CorrectAnimation());
            }
            else
            {
                StartCoroutine(ErrorAnimation());
            }
        }
        if (m_description == "Parallelogram")//平行四边形
        {
            m_bottomWitdh = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_leftWitdh = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
            m_topWitdh = m_bottomWitdh;
            m_rightWitdh = m_leftWitdh;
            // The expected tilt is the sample's left angle, folded the same way as Update's
            // pointer angle.
            float m_angle = m_tri.m_leftAngle;
            float tempx = 0;
            float tempy = 0;
            if (m_angle < 0) m_angle = 180 + m_angle;
            if (m_angle < 90)
            {
                tempx = Mathf.Cos(m_angle * 0.017453292f);
                tempy = Mathf.Sin(m_angle * 0.017453292f);
            }
            else
            {
                tempx = -Mathf.Sin((m_angle - 90) * 0.017453292f);
                tempy = Mathf.Cos((m_angle - 90) * 0.017453292f);
            }
            // The expected base is the measuring square's width less half a node, matching the
            // fixed base Update drew.
            m_posX = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
            // The expected left side is the recorded left length, which is compared with the
            // dragged m_gvPosy.
            m_posY = m_tri.m_leftLength;
            m_bottomScaleX = m_posX / m_bottomWitdh;
            m_leftScaleX = m_posY / m_leftWitdh;
            m_topScaleX = m_bottomScaleX;
            m_rightScaleX = m_leftScaleX;
            // The parallelogram passes on left side length, within 0.15, and tilt, within 10
            // degrees. The base is fixed.
            if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_gvAngle - m_angle > -10 && m_gvAngle - m_angle < 10 && m_tri.name != "Otherquadrilateral0" && m_tri.name != "Otherquadrilateral1" && m_tri.name != "Otherquadrilateral2" && m_tri.name != "Otherquadrilateral3" && m_tri.name != "Otherquadrilateral4" && m_tri.name != "Otherquadrilateral5") 
            {
                m_quadrilateral.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_angle);
                m_quadrilateral.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
                m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
                m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
                m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1, 1);
                m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("Circle").position.x + tempx * m_posY, m_quadrilateral.transform.Find("Left").Find("Circle").position.y + tempy * m_posY, 0);
                m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x + tempx * m_posY, m_quadrilateral.transform.Find("Right").Find("1").position.y + tempy * m_posY, 0);
                m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
                StartCoroutine(CorrectAnimation());
            }
            else
            {
                StartCoroutine(ErrorAnimation());
            }
        }
    }//动画结束

    #region MyStruct

    /// <summary>
    /// Per-test shape data, parsed from the first child's name in the chosen random prefab as
    /// underscore-separated fields. Fields 0 to 3 are always the name, left angle, bottom length
    /// and rotation. Which later fields exist depends on the shape; the parsing in BuildSectionUI
    /// shows the layout for each.
    /// </summary>
    private struct m_triStruct 
    {
        /// <summary>
        /// Compared by exact string with the button names such as "Square", "Trapezoid" and
        /// "Obtuse", and with Otherquadrilateral0 to 5.
        /// </summary>
        public string name;
        public float m_leftAngle;//左角
        public float m_bottomLength;//底部长度
        public float m_leftLength;//左部长
        /// <summary>
        /// Applied to the sample container's z rotation when a choice is made, except for an
        /// Otherquadrilateral choice.
        /// </summary>
        public float m_rotateAngel;//转角
        /// <summary>
        /// Read as 180 − m_angle to give the expected exterior right angle for triangles, and with
        /// a further 2.2 subtracted for trapezoids.
        /// </summary>
        public float m_angle;//角度
        public float m_rightLength;//右部长
        public float m_topLength;//上部长
    }

    #endregion
    
}//Main
