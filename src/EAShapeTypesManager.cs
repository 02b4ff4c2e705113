/*
 * Runs a triangle-classification round loop: a randomly chosen target triangle is shown, the
 * player picks a type from a button group, and a drawing triangle follows the pointer under rules
 * for that type until the player confirms. Start loads prefabs, sets fonts on them, draws one
 * random target index per round and then builds the scene, in that order. A pick goes through
 * MouseActions to MouseDown1, which sizes the reference square, and then to MoveConsult, which
 * moves it and sets m_description and m_controlUpdate so Update starts drawing and keeps the last
 * pose in the m_gv fields. A background click, or the confirm button on tablets, starts
 * MyAnimation, which compares that pose with the parsed target data in m_tri. A match either
 * resets the buttons for another pick on the same target or plays CorrectAnimation; a mismatch
 * plays ErrorAnimation, and both of those end in Finish.
 */
using System;
using System.Collections;

using System.Collections.Generic;
using System.Globalization;

using UnityEngine;


/// <summary>
/// Runs one triangle lesson section. A target triangle is shown, the player picks its type, redraws
/// it by dragging, and MyAnimation scores the drawing against the target.
/// </summary>
public class EAShapeTypesManager : SectionManager
{
    // Cached references.
    GameObject m_bgCollider;
    /// <summary>
    /// The reference object that holds the scaled "Square" piece. MouseDown1 places it over the
    /// target and MoveConsult tweens it to (2, -2). m_triangle is its child, so destroying it also
    /// removes the drawing, which NewTest relies on.
    /// </summary>
    GameObject m_consult;
    /// <summary>
    /// The target set on screen. For levels above 0 it is its own instance. At level 0,
    /// BuildSectionUI points it at m_randomIsoOrEquilTriangle, so code using this name works for
    /// either level.
    /// </summary>
    GameObject m_randomTriangle;
    /// <summary>
    /// The triangle the player draws. Its "Bottom", "Left" and "Right" groups each have a stretched
    /// "1" piece and a "2" end cap, and "Left" has a "Circle" child that Update and MyAnimation use
    /// as the left corner.
    /// </summary>
    GameObject m_triangle;
    GameObject m_choiceAngle;
    /// <summary>
    /// Level 0 button group with an "Isosceles" and an "Equilateral" button. It is only created
    /// when the level is 0.
    /// </summary>
    GameObject m_choiceIsoOrEquil;
    /// <summary>
    /// Button group for levels above 0, with "Right", "Acute", "Obtuse", "Isosceles" and
    /// "Equilateral" buttons. Each button has a "Description" text child and an "Enter" highlight
    /// child.
    /// </summary>
    GameObject m_choiceAngleIsoOrEquil;
    /// <summary>
    /// Target set for level 0. Its children are named by index, and each holds the target's encoded
    /// data in the name of its first child.
    /// </summary>
    GameObject m_randomIsoOrEquilTriangle;

    //Loaded prefabs.
    Sprite m_BGPrefab;
    GameObject m_bgColliderPrefab;
    /// <summary>
    /// Its unscaled "Square/1" width is the divisor when MouseDown1 scales the instance's square.
    /// </summary>
    GameObject m_consultPrefab;
    GameObject m_randomTrianglePrefab;
    /// <summary>
    /// Read for its unscaled piece widths, which turn wanted world lengths into scale factors.
    /// Nothing here scales the prefab itself, so those widths stay fixed.
    /// </summary>
    GameObject m_trianglePrefab;
    GameObject m_choiceAngleIsoOrEquilPrefab;
    GameObject m_randomIsoOrEquilTrianglePrefab;
    GameObject m_choiceAnglePrefab;
    GameObject m_choiceIsoOrEquilPrefab;

    // Possible states of the game
    int m_maxTest = 7;
    /// <summary>
    /// Index of the current round into m_randomTriNum. It only rises in Finish after a success, so
    /// a failed or redone round shows the same target index again.
    /// </summary>
    int m_currentTest = 0;
    /// <summary>
    /// Written by CorrectAnimation, ErrorAnimation and RedoCurrentTest, and read by Finish to
    /// choose the success or failure path.
    /// </summary>
    bool m_currentTestIsCorrect = false;
    /// <summary>
    /// Set when judging starts. It is cleared when MyAnimation resets the buttons for another pick
    /// or when NewTest rebuilds the round. While it is true, MouseActions drops every event,
    /// including those for base-class buttons.
    /// </summary>
    bool m_duringAnimation = false;

    /// <summary>
    /// Copied from GameController in InitGameVariables. Level 0 uses the isosceles/equilateral
    /// target set and buttons. Level 1 uses the general set, shows only the angle buttons and needs
    /// one pick per target. Higher levels show all five buttons.
    /// </summary>
    int m_currentLevel;

    /// <summary>
    /// Target triangle data, parsed from the name of the shown target sprite. Angles are in
    /// degrees.
    /// </summary>
    struct m_triStruct
    {
        public string name;
        /// <summary>
        /// Field 1 of the encoded name, compared with the drawn left angle in MyAnimation.
        /// </summary>
        public float m_leftAngle;

        /// <summary>
        /// Field 2. MouseDown1 sizes the reference square from it, and the Equilateral and
        /// Isosceles checks use it as the base length.
        /// </summary>
        public float m_bottomLength;
        /// <summary>
        /// The target side length compared with the drawn left side in the Equilateral and
        /// Isosceles checks. Level 0 reads it from field 5, and other levels read it from field 6.
        /// </summary>
        public float m_leftLength;
        /// <summary>
        /// Field 3, applied as the target set's z rotation in MouseDown1.
        /// </summary>
        public float m_rotateAngel;
        /// <summary>
        /// Field 4. MyAnimation turns it into Update's measure as 180 minus the value, so it holds
        /// the target's interior angle at the right corner.
        /// </summary>
        public float m_angle;

        public float m_rightLength;
        public float m_topLength;

        /// <summary>
        /// How many correct picks this target needs before it counts as solved, compared with
        /// m_index.
        /// </summary>
        public int m_clickIndex;

    }
    /// <summary>
    /// Filled by BuildSectionUI for each round, and partly refilled when MyAnimation rebuilds the
    /// target for another pick.
    /// </summary>
    m_triStruct m_tri;
    /// <summary>
    /// Gate for Update's drawing. MoveConsult sets it once the reference has arrived, and it is
    /// cleared when judging starts, which freezes the m_gv fields.
    /// </summary>
    bool m_controlUpdate;
    /// <summary>
    /// Name of the picked button. Update and MyAnimation compare it with button names, so only one
    /// of their branches runs for a given pick. It keeps its value until the next pick's
    /// MoveConsult overwrites it.
    /// </summary>
    string m_description;
    float m_trapeAngle;
    /// <summary>
    /// One random child index per round, chosen in InitGameVariables. BuildSectionUI and later code
    /// find the target child by this number turned into a string.
    /// </summary>
    int[] m_randomTriNum;
    int[] m_acuteNum;
    string[] m_triName;

    /// <summary>
    /// The last drawn pose from Update, compared with the target in MyAnimation.
    /// </summary>
    float m_gvPosx;
    /// <summary>
    /// Left side length from the last frame a branch accepted. In Acute and Obtuse it is written
    /// only for accepted shapes, so it can lag behind the angles stored beside it.
    /// </summary>
    float m_gvPosy;
    float m_gvAngle;
    /// <summary>
    /// Written by every Update branch on each drawing frame, before the above-base test, so it can
    /// hold a pose that was never drawn. The Equilateral branch stores 60 here every frame.
    /// </summary>
    float m_gvLeftAngle;
  
    /// <summary>
    /// Number of picks made on the current target.
    /// </summary>
    int m_index;
    int m_clickIndex;
    /// <summary>
    /// Set while a pick is being processed. It blocks redo and the return, info and gold buttons.
    /// </summary>
    bool m_controlRodo;
    /// <summary>
    /// On tablets, the button pressed down. A release only confirms if it was not cleared by an
    /// exit first.
    /// </summary>
    GameObject m_iosObj;
    /// <summary>
    /// On tablets, the picked button, used as the sender when the confirm button is pressed.
    /// </summary>
    GameObject m_clickObj;

    static Dictionary<string, int> crn;

    static Dictionary<string, int> cro;
    static Dictionary<string, int> crp;


    /// <summary>
    /// Order matters. Prefabs must be loaded before fonts are set on them and before
    /// InitGameVariables reads their child counts, and both must happen before BuildSectionUI
    /// instantiates them.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        LoadFont();
        InitGameVariables();

        // BuildSectionUI indexes m_randomTriNum by this value, so it is reset before the scene is
        // built.
        m_currentTest = 0;

        BuildSectionUI();

    }

    /// <summary>
    /// Runs every frame, but draws only between MoveConsult and the confirming click. Each branch
    /// takes angles from the pointer, derives side lengths from a base, turns the lengths into
    /// scale factors against the prefab widths, and then poses the Left, Right and Bottom pieces.
    /// The last pose is left in the m_gv fields for MyAnimation to judge.
    /// </summary>
    void Update()
    {
        // Drawing runs only after a type has been picked and the reference has moved into place;
        // MoveConsult sets m_controlUpdate, and input handling clears it.
        if (!p_blocked && m_controlUpdate)
        {
            // The z distance from the camera places the pointer on the z=0 plane where the
            // triangle lies.
            Vector3 m_mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
            // Locals start at zero each frame. The pose carries from frame to frame only through
            // the triangle's transforms and the m_gv fields.
            float m_bottomWidth = 0;
            float m_topWidth = 0;
            float m_leftWidth = 0;
            float m_rightWidth = 0;
            float m_bottomLength = 0;
            float m_topLength = 0;
            float m_leftLength = 0;
            float m_rightLength = 0;
            float m_bottomScaleX = 0;
            float m_topScaleX = 0;
            float m_leftScaleX = 0;
            float m_rightScaleX = 0;
            
            // On tablets, touches in the top band are ignored so the UI there can be used without
            // dragging the triangle.
            if (ResourceManager.Instance.isTablet && m_mousePos.y > 4.5f)
            {
                return;
            }

            // m_description holds the name of the chosen button, so these strings must match the
            // choice object names.
            if (m_description == "Right")
            {
                // Widths come from the prefab, whose pieces keep their original scale, while the
                // instance's pieces are the ones being stretched.
                m_bottomWidth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_leftWidth = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_rightWidth = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;

               
              
                // m_posX stays 0 in every branch, so m_gvPosx always ends up 0. m_posY is the left
                // side length, and m_posY0 is the right side length.
                float m_posX = 0;
                float m_posY = 0;
                float m_posY0 = 0;

                // Slope angle of the line from the left corner to the pointer, in degrees. Atan
                // only returns -90..90, so a pointer up and to the left gives a negative value,
                // which the steps below shift into 0..180.
                float m_leftAngle = Mathf.Atan((m_mousePos.y - m_triangle.transform.Find("Left").position.y) / (m_mousePos.x - m_triangle.transform.Find("Left").position.x)) * 180 / Mathf.PI;
                // Same measure taken from the right corner. 180 minus this value is the interior
                // angle at the right corner. Example: pointer 1 up and 1 left of the right corner
                // gives atan(-1) = -45, shifted to 135, so the interior angle there is 45.
                float m_angle = Mathf.Atan((m_mousePos.y - m_triangle.transform.Find("Right").position.y) / (m_mousePos.x - m_triangle.transform.Find("Right").position.x)) * 180 / Mathf.PI;

                // Shifting negatives by 180 puts both angles in 0..180, the range the branches
                // below compare against 90.
                if (m_angle < 0)
                {
                    // If the pointer is straight above a corner, the x difference is 0, so the
                    // float division gives an infinity, and Atan returns 90 or -90 degrees; -90 is
                    // shifted to 90 here. At the corner itself, 0/0 gives NaN, and every
                    // comparison with NaN below is false.
                    m_angle = 180 + m_angle;
                }

                if (m_leftAngle < 0)
                {
                    m_leftAngle = 180 + m_leftAngle;
                }

                // Snaps the drag to a right triangle. If both base angles are under 90, the right
                // corner is set so the apex is 90. Example: left 30 gives angle 120, a right
                // interior of 60, and an apex of 180-30-60 = 90. If the right interior is 90 or
                // more, the right corner becomes the right angle instead. If the left angle is 90
                // or more, the left corner becomes the right angle.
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
                    // Clamping to exactly 90 is what lets the equality tests below, and the check
                    // in MyAnimation, pick a case.
                    m_leftAngle = 90;
                }

                // The last drawn angles are kept so MyAnimation can compare them with the target
                // triangle.
                m_gvAngle = m_angle;
                m_gvLeftAngle = m_leftAngle;


                // The base spans the reference square's width, less half the width of the bottom's
                // "0" end piece, so the drawn base lines up with the target's.
                m_bottomLength = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x 
                    - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;

                // Left corner is the right angle: the left leg is opposite the right interior
                // angle and the right side is the hypotenuse. Example: base 2 and a right interior
                // of 45 give a left side of 2 and a right side of about 2.83.
                if (m_leftAngle == 90)
                {
                    m_posY = m_bottomLength * Mathf.Tan((180 - m_angle) * Mathf.PI / 180);
                    m_posY0 = m_bottomLength / Mathf.Cos((180 - m_angle) * Mathf.PI / 180);
                }
                else if (m_angle == 90)
                {
                    // Here the right corner is the right angle. The left side is the hypotenuse,
                    // and the right side is opposite the left angle. Example: base 2 and left 60
                    // give a left side of 4 and a right side of about 3.46.
                    m_posY = m_bottomLength / Mathf.Cos(m_leftAngle * Mathf.PI / 180);
                    m_posY0 = m_bottomLength * Mathf.Tan(m_leftAngle * Mathf.PI / 180);
                }
                else
                {
                    
                    // Reached when the apex is the right angle, so the base is the hypotenuse.
                    // Example: base 2 and left 30 give a left side of about 1.73 and a right side
                    // of 1.
                    m_posY  = m_bottomLength * Mathf.Cos(m_leftAngle * Mathf.PI / 180);
                    m_posY0 = m_bottomLength * Mathf.Sin(m_leftAngle * Mathf.PI / 180);
                }

                // Stored before the above-base test below, so the judged length follows the
                // pointer even while the drawing is frozen.
                m_gvPosx = m_posX;
                m_gvPosy = m_posY;


                // Widths come from the unscaled prefab, so dividing by them gives the scale factor
                // that stretches a piece to the wanted world length.
                m_bottomScaleX = m_bottomLength / m_bottomWidth;

                m_leftScaleX = m_posY / m_leftWidth;
                m_rightScaleX = m_posY0 / m_rightWidth;


                // In this branch the base is rescaled every frame, even when the pointer is below
                // the base line and the sides keep their last pose.
                m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);

                // The shape is only redrawn while the pointer is above the base line, so the apex
                // cannot be dragged below it.
                if (m_mousePos.y > m_triangle.transform.Find("Left").Find("Circle").position.y)
                {
                    
                    // Left is rotated as a whole about its own pivot. Its end cap is then placed
                    // from the "Circle" child, which stands for the left corner.
                    m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
                    // The right side's pivot sits at 90 degrees to its drawn direction, hence the
                    // -90 offset. The same offset appears in every branch.
                    m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
                   

                    // Only the "1" pieces are stretched. The "2" end caps are moved into place
                    // instead of scaled.
                    m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                    m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);

                    // The end cap is placed from the bottom piece's bounds, so this must run after
                    // the bottom scale is set, or it uses the previous frame's length.
                    m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                        m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                    // Moves the whole right side to the end of the base so its pivot follows the
                    // base length.
                    m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                        m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,
                        m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                    // Left end cap sits at distance posY from the left circle along leftAngle, the
                    // triangle's apex.
                    m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x
                        + m_posY * Mathf.Cos(m_leftAngle * Mathf.PI / 180), m_triangle.transform.Find("Left").Find("Circle").position.y +
                        m_posY * Mathf.Sin(m_leftAngle * Mathf.PI / 180), 0);


                    // Right end cap is placed by stepping back along the right side's direction,
                    // which points up and to the left at the right interior angle.
                    m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x
                        - m_posY0 * Mathf.Cos((180 - m_angle) * Mathf.PI / 180), m_triangle.transform.Find("Right").Find("1").position.y
                        + m_posY0 * Mathf.Sin((180 - m_angle) * Mathf.PI / 180), 0);
                    
                }
                
            }

            // Acute draws only poses whose three angles are all under 90. A pointer outside that
            // region leaves the sides where they were while the base is refreshed.
            if (m_description == "Acute")
            {

                m_bottomWidth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_leftWidth = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_rightWidth = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
                
              
                float m_posX = 0;
                float m_posY = 0;
                float m_posY0 = 0;

                float m_leftAngle = Mathf.Atan((m_mousePos.y - m_triangle.transform.Find("Left").position.y) / (m_mousePos.x - m_triangle.transform.Find("Left").position.x)) * 180 / Mathf.PI;
                float m_angle = Mathf.Atan((m_mousePos.y - m_triangle.transform.Find("Right").position.y) / (m_mousePos.x - m_triangle.transform.Find("Right").position.x)) * 180 / Mathf.PI;

                if (m_angle < 0)
                {
                    m_angle = 180 + m_angle;
                }

                if (m_leftAngle < 0)
                {
                    m_leftAngle = 180 + m_leftAngle;
                }

                // The apex angle. Because the right interior is 180-angle, the apex is
                // 180-left-(180-angle) = angle-left. Example: left 60 and angle 120 give an apex
                // of 60.
                float m_middleAngle = m_angle - m_leftAngle;

                // The angles are stored every frame, while m_gvPosy below changes only for
                // accepted acute shapes.
                m_gvAngle = m_angle;
                m_gvLeftAngle = m_leftAngle;


                // Same base length as in Right, fixed by the reference square and not by the
                // pointer.
                m_bottomLength = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x 
                    - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;

                m_bottomScaleX = m_bottomLength / m_bottomWidth;

                // Sides are only recomputed when all three angles are acute. The floor of 10 on
                // the apex keeps the sine divisor away from zero, where the side lengths would
                // blow up.
                if (m_leftAngle < 90 && 180 - m_angle < 90 && m_middleAngle < 90 && m_middleAngle > 10)
                {
                    // Law of sines: each side is base/sin(apex) times the sine of the angle
                    // opposite it. The left side is opposite the right corner. Example: all angles
                    // 60 and base 2 give both sides 2.
                    m_posY = m_bottomLength / Mathf.Sin(m_middleAngle * Mathf.PI / 180) * Mathf.Sin((180 - m_angle) * Mathf.PI / 180);
                    // The right side is opposite the left angle, so it takes the sine of the left
                    // angle.
                    m_posY0 = m_bottomLength / Mathf.Sin(m_middleAngle * Mathf.PI / 180) * Mathf.Sin(m_leftAngle * Mathf.PI / 180);
                    m_gvPosx = m_posX;
                    m_gvPosy = m_posY;

                    m_leftScaleX = m_posY / m_leftWidth;
                    m_rightScaleX = m_posY0 / m_rightWidth;
                }

                // Unlike Right, this branch rescales the base only while the pointer is above the
                // base line.
                if (m_mousePos.y > m_triangle.transform.Find("Left").Find("Circle").position.y)
                {
                    m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);

                    m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                        m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                    m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                       m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                    
                    // The sides are only rotated and placed for an acute shape. Otherwise the
                    // previous pose stays, and only the base is refreshed.
                    if (m_leftAngle < 90 && 180 - m_angle < 90 && m_middleAngle < 90)
                    {
                        m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
                        m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
                       

                        m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                        m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
                        m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + m_posY * Mathf.Cos(m_leftAngle * Mathf.PI / 180), m_triangle.transform.Find("Left").Find("Circle").position.y + m_posY * Mathf.Sin(m_leftAngle * Mathf.PI / 180), 0);


                        m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - m_posY0 * Mathf.Cos((180 - m_angle) * Mathf.PI / 180), m_triangle.transform.Find("Right").Find("1").position.y + m_posY0 * Mathf.Sin((180 - m_angle) * Mathf.PI / 180), 0);
                    
                    }
                }
            }


            // Obtuse accepts a pose as soon as any of the three angles passes 90. Other poses
            // leave the sides as they were.
            if (m_description == "Obtuse")
            {

                m_bottomWidth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_leftWidth = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_rightWidth = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
               
              
                float m_posX = 0;
                float m_posY = 0;
                float m_posY0 = 0;

                float m_leftAngle = Mathf.Atan((m_mousePos.y - m_triangle.transform.Find("Left").position.y) / (m_mousePos.x - m_triangle.transform.Find("Left").position.x)) * 180 / Mathf.PI;
                float m_angle = Mathf.Atan((m_mousePos.y - m_triangle.transform.Find("Right").position.y) / (m_mousePos.x - m_triangle.transform.Find("Right").position.x)) * 180 / Mathf.PI;

                if (m_angle < 0)
                {
                    m_angle = 180 + m_angle;
                }

                if (m_leftAngle < 0)
                {
                    m_leftAngle = 180 + m_leftAngle;
                }

                // Example: left 30 and angle 150 give a right interior of 30 and an apex of 120,
                // so the apex is the obtuse angle.
                float m_middleAngle = m_angle - m_leftAngle;

                m_gvAngle = m_angle;
                m_gvLeftAngle = m_leftAngle;


                m_bottomLength = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x 
                    - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;

                m_bottomScaleX = m_bottomLength / m_bottomWidth;

                // Sides are only recomputed when one of the three angles is over 90.
                if (m_leftAngle > 90 || 180 - m_angle > 90 || m_middleAngle > 90)
                {
                    // A floor of 5 degrees on the apex keeps the law-of-sines divisor away from
                    // zero when the apex is nearly flat.
                    if (m_middleAngle > 5)
                    {
                        // Example: base 2, apex 120 and right interior 30 give a left side of 2 /
                        // 0.866 x 0.5, about 1.15. With left 30, the right side comes out the
                        // same.
                        m_posY = m_bottomLength / Mathf.Sin(m_middleAngle * Mathf.PI / 180) * Mathf.Sin((180 - m_angle) * Mathf.PI / 180);
                        m_posY0 = m_bottomLength / Mathf.Sin(m_middleAngle * Mathf.PI / 180) * Mathf.Sin(m_leftAngle * Mathf.PI / 180);
                        m_gvPosx = m_posX;
                        m_gvPosy = m_posY;

                        m_leftScaleX = m_posY / m_leftWidth;
                        m_rightScaleX = m_posY0 / m_rightWidth;
                    }
                }

                if (m_mousePos.y > m_triangle.transform.Find("Left").Find("Circle").position.y)
                {
                    m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);

                    m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                        m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                    m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                       m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                    // Same obtuse test as above. When it fails, only the base, its end cap and the
                    // right group's position are refreshed.
                    if (m_leftAngle > 90 || 180 - m_angle > 90 || m_middleAngle > 90)
                    {
                        
                        m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
                        m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
                        

                        m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                        m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);

                        m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + m_posY * Mathf.Cos(m_leftAngle * Mathf.PI / 180), m_triangle.transform.Find("Left").Find("Circle").position.y + m_posY * Mathf.Sin(m_leftAngle * Mathf.PI / 180), 0);

                        m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - m_posY0 * Mathf.Cos((180 - m_angle) * Mathf.PI / 180), m_triangle.transform.Find("Right").Find("1").position.y + m_posY0 * Mathf.Sin((180 - m_angle) * Mathf.PI / 180), 0);

                    }
                }
            }


            // Equilateral fixes the angles and lets the drag set the size. The judged side length
            // therefore comes from the pointer's horizontal distance from the left corner.
            if (m_description == "Equilateral")
            {

                m_bottomWidth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_leftWidth = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_rightWidth = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;

               
               
                float m_posX = 0;
                float m_posY = 0;
                float m_posY0 = 0;

                // The equilateral shape ignores the pointer's angle. Angles are fixed at 60 left
                // and 120, giving a right interior of 60, so only the size follows the drag.
                float m_leftAngle = 60;
                float m_angle = 120;

                if (m_angle < 0)
                {
                    m_angle = 180 + m_angle;
                }

                if (m_leftAngle < 0)
                {
                    m_leftAngle = 180 + m_leftAngle;
                }


                // Stored as 60 and 120 every frame, so the judged left angle for this type does
                // not depend on the pointer.
                m_gvAngle = m_angle;
                m_gvLeftAngle = m_leftAngle;


                // The base length is the pointer's horizontal distance from the left circle, less
                // half the end piece. The player sizes the triangle by dragging sideways.
                m_bottomLength = m_mousePos.x  - m_triangle.transform.Find("Left").Find("Circle").position.x
                    - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;

                // All three sides get the base length, which keeps the shape equilateral.
                m_posY = m_posY0 = m_bottomLength;


                // Example: a pointer 3 to the right of the left corner, with an end piece 0.2
                // wide, gives a base and both sides of 3 - 0.1 = 2.9.
                m_gvPosx = m_posX;
                m_gvPosy = m_posY;

                m_bottomScaleX = m_bottomLength / m_bottomWidth;

                m_leftScaleX = m_posY / m_leftWidth;
                m_rightScaleX = m_posY0 / m_rightWidth; 
                 

                // The sides, base and end caps are posed only inside this test and the one below.
                // Outside them the last drawn size stays on screen.
                if (m_mousePos.y > m_triangle.transform.Find("Left").Find("Circle").position.y)
                {
                    
                    // The pointer must be right of the left corner. Otherwise the base length
                    // would be zero or negative.
                    if (m_mousePos.x > m_triangle.transform.Find("Left").Find("Circle").position.x)
                    {
                        m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
                        m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);

                        m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);

                        m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                        m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);

                        // The base end cap and the right group are placed after the base scale is
                        // set, because both read the stretched piece's bounds.
                        m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                            m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                        m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                            m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,
                            m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                        m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x
                            + m_posY * Mathf.Cos(m_leftAngle * Mathf.PI / 180), m_triangle.transform.Find("Left").Find("Circle").position.y +
                            m_posY * Mathf.Sin(m_leftAngle * Mathf.PI / 180), 0);


                        m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x
                            - m_posY0 * Mathf.Cos((180 - m_angle) * Mathf.PI / 180), m_triangle.transform.Find("Right").Find("1").position.y
                            + m_posY0 * Mathf.Sin((180 - m_angle) * Mathf.PI / 180), 0);
                    }

                }


            }


            // Isosceles keeps the apex over the base midpoint and lets the pointer height set the
            // base angles. Both sides then get the same length.
            if (m_description == "Isosceles")
            {

                m_bottomWidth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_leftWidth = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
                m_rightWidth = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;

               
                float m_posX = 0;
                float m_posY = 0;
                float m_posY0 = 0;

                // Left angle is taken from the pointer height over half the square's width, so the
                // apex stays above the base midpoint.
                float m_leftAngle = Mathf.Atan((m_mousePos.y - m_triangle.transform.Find("Left").position.y) / (m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x * 0.5f)) * 180 / Mathf.PI;
                // Mirroring the left angle makes the right interior equal the left angle, so the
                // two sides are equal. Example: left 70 gives angle 110, a right interior of 70,
                // and an apex of 40.
                float m_angle = 180 - m_leftAngle; 
                
                if (m_angle < 0)
                {
                    m_angle = 180 + m_angle;
                }

                if (m_leftAngle < 0)
                {
                    m_leftAngle = 180 + m_leftAngle;
                }

                // For a pointer above the base, this equals 180 minus twice the left angle. Unlike
                // Acute and Obtuse, no minimum is applied here, so as the left angle nears 90 the
                // sine in the next division nears 0.
                float m_middleAngle = m_angle - m_leftAngle;

                m_gvAngle = m_angle;
                m_gvLeftAngle = m_leftAngle;


                m_bottomLength = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x -
                    0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;

                // Law of sines for the left side. The right side gets the same value because the
                // base angles match.
                m_posY = m_bottomLength / Mathf.Sin(m_middleAngle * Mathf.PI / 180) * Mathf.Sin((180 - m_angle) * Mathf.PI / 180);

                m_posY0 = m_posY;

                m_gvPosx = m_posX;
                m_gvPosy = m_posY;

                m_bottomScaleX = m_bottomLength / m_bottomWidth;
                m_leftScaleX = m_posY / m_leftWidth;
                m_rightScaleX = m_posY0 / m_rightWidth; 



                // All pieces are posed together here, so nothing in the drawing changes while the
                // pointer is below the base line.
                if (m_mousePos.y > m_triangle.transform.Find("Left").Find("Circle").position.y)
                {
                   
                    m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
                    m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
                   


                    m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);

                    m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                    m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);

                    m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                        m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                    m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                        m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,
                        m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                    m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x
                        + m_posY * Mathf.Cos(m_leftAngle * Mathf.PI / 180), m_triangle.transform.Find("Left").Find("Circle").position.y +
                        m_posY * Mathf.Sin(m_leftAngle * Mathf.PI / 180), 0);


                    m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x
                        - m_posY0 * Mathf.Cos((180 - m_angle) * Mathf.PI / 180), m_triangle.transform.Find("Right").Find("1").position.y
                        + m_posY0 * Mathf.Sin((180 - m_angle) * Mathf.PI / 180), 0);
                }
            }
        }
    }

    /// <summary>
    /// Loads every prefab this section uses from the section's asset bundle. All later code assumes
    /// these are non-null.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // Assigned to the scene's "Background" sprite in BuildSectionUI.
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section5");
        m_bgColliderPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_BgCollider");
        m_consultPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Consult");
        m_randomTrianglePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_RandomTriangle");
        // Its piece widths are read throughout Update and MyAnimation, and it is instantiated
        // again whenever the drawing is rebuilt.
        m_trianglePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Triangle");
        m_choiceAngleIsoOrEquilPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ChoiceAngleIsoOrEquil");
        m_randomIsoOrEquilTrianglePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_RandomIsoOrEquilTriangle");
        m_choiceAnglePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ChoiceAngle");
        m_choiceIsoOrEquilPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ChoiceIsoOrEquil");
    }

    /// <summary>
    /// Sets the font on the prefabs themselves, before they are instantiated, so every copy made
    /// later gets it. A Description child is required on every choice button.
    /// </summary>
    protected void LoadFont()
    {
        // One font for every button text, paired below with that font's own material.
        Font m_chineseFont = ResourceManager.Instance.defaultChineseFont;
        for (int i = 0; i < m_choiceAngleIsoOrEquilPrefab.transform.childCount; i++)
        {
            m_choiceAngleIsoOrEquilPrefab.transform.GetChild(i).Find("Description").GetComponent<TextMesh>().font = m_chineseFont;
            // The font's own material has to go with it, or the text renders with the old font's
            // texture.
            m_choiceAngleIsoOrEquilPrefab.transform.GetChild(i).Find("Description").GetComponent<MeshRenderer>().material = m_chineseFont.material;

        }
        for (int i = 0; i < m_choiceAnglePrefab.transform.childCount; i++)
        {
            m_choiceAnglePrefab.transform.GetChild(i).Find("Description").GetComponent<TextMesh>().font = m_chineseFont;
            m_choiceAnglePrefab.transform.GetChild(i).Find("Description").GetComponent<MeshRenderer>().material = m_chineseFont.material;

        }

        for (int i = 0; i < m_choiceIsoOrEquilPrefab.transform.childCount; i++)
        {
            m_choiceIsoOrEquilPrefab.transform.GetChild(i).Find("Description").GetComponent<TextMesh>().font = m_chineseFont;
            m_choiceIsoOrEquilPrefab.transform.GetChild(i).Find("Description").GetComponent<MeshRenderer>().material = m_chineseFont.material;
        }
    }

    /// <summary>
    /// Initializes the game variables.
    /// </summary>
    protected override void InitGameVariables()
    {
       
        // Read once here. BuildSectionUI, MouseActions and MyAnimation all branch on this cached
        // copy.
        m_currentLevel = GameController.Instance.currentLevel;

        // All three arrays have one slot per round. m_currentTest indexes m_randomTriNum, so it
        // has to stay below m_maxTest whenever a target is looked up.
        m_randomTriNum = new int[m_maxTest];
        m_triName = new string[m_maxTest];
        m_acuteNum = new int[m_maxTest];
        // Each round draws independently, so one target index can come up in several rounds.
        for (int i = 0; i < m_maxTest; i++)
        {

            // Level 0 draws from the level 0 set's child count, and other levels draw from the
            // general set's, matching the set BuildSectionUI instantiates for that level.
            if (m_currentLevel == 0)
            {
                // Random.Range with ints excludes the upper bound, so the index is always a valid
                // child. Children are looked up by this number as their name.
                m_randomTriNum[i] = UnityEngine.Random.Range(0, m_randomIsoOrEquilTrianglePrefab.transform.childCount);
            }
            else
            {
                m_randomTriNum[i] = UnityEngine.Random.Range(0, m_randomTrianglePrefab.transform.childCount);
            }
            
            
        }
      
    }


    /// <summary>
    /// Builds the section UI.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // The confirm button stays hidden until MoveConsult shows it after a pick.
        ChangeiOSConfirmButton(false);

        // The scene must contain an object named "Background" with a SpriteRenderer, or this line
        // throws.
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        // Puts the player at a fixed height for this section.
        p_player.transform.position = new Vector3(p_player.transform.position.x, -4.1f, 0);

        // One choice group is created per build, chosen by level.
        if (m_currentLevel == 0)
        {
            m_choiceIsoOrEquil = Instantiate(m_choiceIsoOrEquilPrefab);
            m_choiceIsoOrEquil.name = "ChoiceIsoEquil";
        }
        else
        {
            m_choiceAngleIsoOrEquil = Instantiate(m_choiceAngleIsoOrEquilPrefab);
            m_choiceAngleIsoOrEquil.name = "ChoiceAngleIsoOrEquil";
            // Level 1 offers only the angle types, so the side-based buttons are hidden.
            if (m_currentLevel == 1)
            {
                m_choiceAngleIsoOrEquil.transform.Find("Isosceles").gameObject.SetActive(false);
                m_choiceAngleIsoOrEquil.transform.Find("Equilateral").gameObject.SetActive(false);
            }     
        }

        m_bgCollider = Instantiate(m_bgColliderPrefab);
        // MouseActions recognises the background click by this exact name, so renaming it stops
        // the click from starting judging.
        m_bgCollider.name = "BgCollider";
        // The background click target stays off until a type is picked and drawing starts.
        m_bgCollider.SetActive(false);

        m_consult = Instantiate(m_consultPrefab);
        m_consult.name = "Consult";

        // A fresh drawing is instantiated from the prefab, so every build starts from the prefab's
        // unscaled pose.
        m_triangle = Instantiate(m_trianglePrefab);
        m_triangle.name = "Triangle";

        // The drawn triangle is parented to the reference so it moves with it. The 0.2 lift keeps
        // it just above the reference.
        m_triangle.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
        // SetParent keeps the world position by default, so the 0.2 lift set above survives the
        // reparenting.
        m_triangle.transform.SetParent(m_consult.transform);
        // The reference stays hidden until a type is picked.
        m_consult.SetActive(false);



        if (m_currentLevel == 0)
        {
            m_randomIsoOrEquilTriangle = Instantiate(m_randomIsoOrEquilTrianglePrefab);
            m_randomIsoOrEquilTriangle.name = "RandomTriangle";

            // Only the child whose name is the round's index is activated. The other children keep
            // the state they have in the prefab.
            m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).gameObject.SetActive(true);
            // Both target sets are placed at (-4, -1). MouseDown1 later moves the reference to the
            // target child's position.
            m_randomIsoOrEquilTriangle.transform.position = new Vector3(-4, -1, 0);

            // Target data is encoded in the name of the active target's first child as fields
            // separated by '_'. A name with too few fields or a non-number field throws here.
            string m_tempStr = m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).name;
            // Example: a name with seven fields separated by '_' gives indexes 0 to 6, and all of
            // them are read below for level 0.
            string[] m_splitStr = m_tempStr.Split('_');

            m_tri.name = m_splitStr[0];
            // InvariantCulture makes '.' the decimal separator on every device locale.
            m_tri.m_leftAngle = float.Parse(m_splitStr[1], CultureInfo.InvariantCulture);
            m_tri.m_bottomLength = float.Parse(m_splitStr[2], CultureInfo.InvariantCulture);
            m_tri.m_rotateAngel = float.Parse(m_splitStr[3], CultureInfo.InvariantCulture);
            m_tri.m_angle = float.Parse(m_splitStr[4], CultureInfo.InvariantCulture);
            // In the level 0 set, field 5 is the side length and field 6 is the pick count.
            m_tri.m_leftLength = float.Parse(m_splitStr[5], CultureInfo.InvariantCulture);
            m_tri.m_clickIndex = int.Parse(m_splitStr[6]);

            // Both names then point to the same object, so later code can use m_randomTriangle for
            // either set.
            m_randomTriangle = m_randomIsoOrEquilTriangle;

        }
        else
        {
            m_randomTriangle = Instantiate(m_randomTrianglePrefab);
            m_randomTriangle.name = "RandomTriangle";

            m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).gameObject.SetActive(true);
            m_randomTriangle.transform.position = new Vector3(-4, -1, 0);

            // Same encoding as level 0, read from the general set's active target.
            string m_tempStr = m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).name;
            string[] m_splitStr = m_tempStr.Split('_');

            m_tri.name = m_splitStr[0];
            m_tri.m_leftAngle = float.Parse(m_splitStr[1], CultureInfo.InvariantCulture);
            m_tri.m_bottomLength = float.Parse(m_splitStr[2], CultureInfo.InvariantCulture);
            m_tri.m_rotateAngel = float.Parse(m_splitStr[3], CultureInfo.InvariantCulture);
            m_tri.m_angle = float.Parse(m_splitStr[4], CultureInfo.InvariantCulture);
            // In the general set, the two fields are swapped: field 6 is the side length and field
            // 5 is the pick count.
            m_tri.m_leftLength = float.Parse(m_splitStr[6], CultureInfo.InvariantCulture);

            if (m_currentLevel == 1)
            {
                // Level 1 has only angle types, so one pick always completes a target.
                m_tri.m_clickIndex = 1;
            }
            else
            {
                // For levels above 1, the pick count comes from field 5 and can require more than
                // one correct pick per target.
                m_tri.m_clickIndex = int.Parse(m_splitStr[5]);
            }
        }
    }

    /// <summary>
    /// Handles the mouse actions.
    /// </summary>
    /// <param name="sender">Button the player clicked.</param>
    /// <param name="eventString">Event that occurred.</param>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // All input is ignored while a result animation runs.
        if (m_duringAnimation)
        {
            return;
        }

        // Leaving or opening panels mid-pick is blocked so the round state is not left half-built.
        if (m_controlRodo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }  
        }
        // The base handler runs only after the two guards above, so during judging even the base
        // buttons get nothing.
        base.MouseActions(sender, eventString);

        // The base class may block input after its own handling.
        if (p_blocked)
        {
            return;
        }

        // Redo rebuilds the round through NewTest with the same m_currentTest, so the same target
        // comes back. It is refused while a pick is still moving into place.
        if (sender == p_redo && eventString == "down"&&!m_controlRodo)
        {
            RedoCurrentTest();
        }

        // The level test comes first, so this group's reference is only used at level 0, where it
        // was created. The level test on the other group below does the same.
        if (m_currentLevel == 0 && sender.transform.parent == m_choiceIsoOrEquil.transform)
        {
                // Hover highlight only makes sense with a mouse.
                if (eventString == "enter" && !ResourceManager.Instance.isTablet)
                {
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                }
                if (eventString == "exit")
                {
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                    // Sliding off a button on a tablet cancels the pending press.
                    if (ResourceManager.Instance.isTablet)
                    {
                        m_iosObj = null;
                    }
                }

                if (ResourceManager.Instance.isTablet)
                {
                    // On tablets, a press only highlights and remembers the button. The pick
                    // happens on release.
                    if (eventString == "down")
                    {
                        sender.transform.Find("Enter").gameObject.SetActive(true);
                        m_iosObj = sender;
                    }

                    // A release counts only if the press was not cancelled by an exit.
                    if (eventString == "up" && m_iosObj)
                    {
                        // Counts picks on this target. Example: with m_clickIndex 2, a matching
                        // first pick gives 1, which is below 2, so MyAnimation resets the buttons.
                        // A matching second pick gives 2, which is not below 2, so
                        // CorrectAnimation runs.
                        m_index++;
                        // Kept so the confirm button can pass the picked button on to MyAnimation.
                        m_clickObj = sender;
                        // MoveConsult clears this again once drawing can start.
                        m_controlRodo = true;
                        // On the first pick, both buttons are hidden at once. On later picks, only
                        // the chosen one is hidden, because the other was already used.
                        if (m_index == 1)
                        {

                            // Disabling the collider, event script and sprite, instead of
                            // deactivating the object, keeps the "Description" child visible, so
                            // the dimmed text stays on screen.
                            m_choiceIsoOrEquil.transform.Find("Isosceles").GetComponent<BoxCollider2D>().enabled = false;
                            m_choiceIsoOrEquil.transform.Find("Isosceles").GetComponent<OnMouseAction>().enabled = false;
                            m_choiceIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled = false;

                            m_choiceIsoOrEquil.transform.Find("Equilateral").GetComponent<BoxCollider2D>().enabled = false;
                            m_choiceIsoOrEquil.transform.Find("Equilateral").GetComponent<OnMouseAction>().enabled = false;
                            m_choiceIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled = false;

                            
                            // Only the other button is dimmed. The picked one keeps its default
                            // text colour, so MyAnimation's restore step skips it and it stays
                            // hidden for the rest of this target.
                            switch (sender.name)
                            {

                                case "Isosceles":
                                    // The unpicked option is dimmed to half alpha. Its red channel
                                    // no longer matches the default brown, which is how
                                    // MyAnimation finds buttons to bring back.
                                    m_choiceIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                                    break;


                                case "Equilateral":
                                    m_choiceIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                                    break;


                            }

                        }
                        else
                        {
                            // From the second pick on, the other button is either already hidden
                            // or was brought back by MyAnimation, so only the sender needs hiding.
                            sender.GetComponent<BoxCollider2D>().enabled = false;
                            sender.GetComponent<OnMouseAction>().enabled = false;
                            sender.GetComponent<SpriteRenderer>().enabled = false;
                        }

                        MouseDown1(sender);
                    }
                }
                else
                {
                    // Desktop picks on press. m_clickObj is not set on this path because judging
                    // starts from the background click instead.
                    if (eventString == "down")
                    {
                        m_index++;
                        m_controlRodo = true;
                        if (m_index == 1)
                        {

                            m_choiceIsoOrEquil.transform.Find("Isosceles").GetComponent<BoxCollider2D>().enabled = false;
                            m_choiceIsoOrEquil.transform.Find("Isosceles").GetComponent<OnMouseAction>().enabled = false;
                            m_choiceIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled = false;

                             m_choiceIsoOrEquil.transform.Find("Equilateral").GetComponent<BoxCollider2D>().enabled = false;
                            m_choiceIsoOrEquil.transform.Find("Equilateral").GetComponent<OnMouseAction>().enabled = false;
                            m_choiceIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled = false;

                            
                             switch (sender.name)
                            {

                                case "Isosceles":
                                    m_choiceIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                                    break;


                                case "Equilateral":
                                    m_choiceIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                                    break;


                            }
                        }
                        else
                        {
                            sender.GetComponent<BoxCollider2D>().enabled = false;
                            sender.GetComponent<OnMouseAction>().enabled = false;
                            sender.GetComponent<SpriteRenderer>().enabled = false;

                        }
                        MouseDown1(sender);
                    }
                }
        }
       

        if (m_currentLevel > 0 && sender.transform.parent == m_choiceAngleIsoOrEquil.transform)
        {
            if (eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
            }
            if (eventString == "exit")
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                if (ResourceManager.Instance.isTablet)
                {
                    m_iosObj = null;
                }
            }

            if (ResourceManager.Instance.isTablet && eventString == "down")
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
                m_iosObj = sender;
            }

            // Desktop picks on press, and tablets on release of a button that is still held.
            if ((!ResourceManager.Instance.isTablet && eventString == "down")
                || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
            {
                // Same pick counter as level 0. At level 1, m_tri.m_clickIndex is 1, so one
                // matching pick ends the target.
                m_index++;

                m_controlRodo = true;
                if (ResourceManager.Instance.isTablet)
                {

                    m_clickObj = sender;
                }

                // Each case dims the text of every other button whose sprite is still enabled. At
                // level 1 the Isosceles and Equilateral objects are inactive, but their
                // SpriteRenderer components still report enabled, so they are dimmed too and stay
                // unseen.
                switch (sender.name)
                {

                    case "Right":

                        // Only options still shown are dimmed, so ones already used keep their
                        // state.
                        if (m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }
                        break;


                    case "Acute":
                        if (m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }
                        break;


                    case "Obtuse":

                        if (m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }
                        break;


                    case "Isosceles":

                        if (m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }
                        break;


                    case "Equilateral":
                        if (m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<SpriteRenderer>().enabled)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }
                        break;


                }

        

                // Every choice is hidden and made unclickable until the drawing is judged.
                m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<BoxCollider2D>().enabled = false;
                m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<OnMouseAction>().enabled = false;
                m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<SpriteRenderer>().enabled = false;

                m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<BoxCollider2D>().enabled = false;
                m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<OnMouseAction>().enabled = false;
                m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<SpriteRenderer>().enabled = false;

                m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<BoxCollider2D>().enabled = false;
                m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<OnMouseAction>().enabled = false;
                m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<SpriteRenderer>().enabled = false;

                m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<BoxCollider2D>().enabled = false;
                m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<OnMouseAction>().enabled = false;
                m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled = false;

                m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<BoxCollider2D>().enabled = false;
                m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<OnMouseAction>().enabled = false;
                m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled = false;

                // The reference is sized and moved only after every button has been hidden, so no
                // second pick can start while it moves.
                MouseDown1(sender);
            }
        }

        // On desktop, clicking the background ends the drawing and starts judging.
        if (sender.name == "BgCollider" && eventString == "down" && !ResourceManager.Instance.isTablet)
        {
            // All three flags are set before the coroutine's first wait. Input stops, Update stops
            // writing the m_gv fields so the judged pose is the one on screen, and the base
            // buttons stay locked.
            m_duringAnimation = true;
            m_controlUpdate = false;
            m_controlRodo = true;
            // Judging runs as a coroutine, so its pauses and tweens play out over later frames
            // instead of blocking this one.
            StartCoroutine(MyAnimation(sender));
        }

        // On tablets, judging waits for the confirm button and needs a button to have been picked.
        // The picked button stands in as the sender.
        if (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton
            && eventString == "down" && m_clickObj)
        {
            m_duringAnimation = true;
            m_controlUpdate = false;
            m_controlRodo = true;
            // The confirm button is hidden so a second press cannot start another judging run.
            ChangeiOSConfirmButton(false);

            sender = m_clickObj;
            StartCoroutine(MyAnimation(sender));
        }

    }


    /// <summary>
    /// Shows the reference square over the target and sizes it to the target's base. Then it starts
    /// moving it to the drawing spot.
    /// </summary>
    protected void MouseDown1(GameObject sender)
    {
        // Both branches do the same steps on the target set for their level. At level 0 the two
        // references point to one object.
        if (m_currentLevel > 0)
        {
            //Corrects the rotation angle of the triangle.
            m_randomTriangle.transform.localEulerAngles = new Vector3(0, 0, m_tri.m_rotateAngel);

            // The coloured target is hidden and its white outline shown. The outline is the piece
            // that later slides over the player's drawing.
            m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

            m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject.SetActive(true);

            // The reference is shown at the target's spot before it moves, so it starts out over
            // the target.
            m_consult.SetActive(true);
            // The reference takes the target child's world position, which already reflects the
            // rotation just applied to the set.
            m_consult.transform.position = m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).position;

            // The square is scaled from its unscaled prefab width so its length tracks the
            // target's base length.
            m_consult.transform.Find("Square").Find("1").localScale = new Vector3(m_tri.m_bottomLength
                / m_consultPrefab.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x * 7.01f, 1, 1);

            // The square's end cap is moved to the end of the scaled piece. The scale must be set
            // first, because the bounds are read from it.
            m_consult.transform.Find("Square").Find("2").position = new Vector3(m_consult.transform.Find("Square").Find("1").position.x +
    m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x, m_consult.transform.Find("Square").Find("2").position.y, 0);
        }
        else
        {
            //Corrects the rotation angle of the triangle.
            m_randomIsoOrEquilTriangle.transform.localEulerAngles = new Vector3(0, 0, m_tri.m_rotateAngel);

            // The coloured target is hidden and its outline shown at pick time, so the outline
            // waits in place until judging slides it onto the drawing.
            m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

            m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject.SetActive(true);

            m_consult.SetActive(true);
            m_consult.transform.position = m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).position;

            // Example: a stored base of 2 and a prefab square width of 1 give an x scale of 2 / 1
            // x 7.01 = 14.02.
            m_consult.transform.Find("Square").Find("1").localScale = new Vector3(m_tri.m_bottomLength
                / m_consultPrefab.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x * 7.01f, 1, 1);

            m_consult.transform.Find("Square").Find("2").position = new Vector3(m_consult.transform.Find("Square").Find("1").position.x +
                m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x, m_consult.transform.Find("Square").Find("2").position.y, 0);
        }

        // MoveConsult is started last, so it moves the square that has already been scaled.
        StartCoroutine(MoveConsult(sender));
    }

    /// <summary>
    /// The waits cover the tween time, with a small margin, so drawing starts only after the
    /// reference has arrived.
    /// </summary>
    IEnumerator MoveConsult(GameObject m_sender)
    {
        yield return new WaitForSeconds(0.5f);
        // The drawing spot is fixed at x 2, y -2. The drawn triangle then sits 0.2 higher, at y
        // -1.8, the point that CorrectAnimation and ErrorAnimation later send the outline to.
        iTween.MoveTo(m_consult, iTween.Hash("x", 2, "y", -2, "time", (0.5f), "EaseType", "linear"));

        yield return new WaitForSeconds(0.55f);
        m_triangle.SetActive(true);
        m_controlUpdate = true;
        // Clearing this reopens redo and the base buttons for the drawing phase.
        m_controlRodo = false;
        // Setting m_description is what turns on the matching branch in Update and MyAnimation.
        m_description = m_sender.name;
        // The background collider is turned on only now, so a background click cannot start
        // judging before a pick has arrived.
        m_bgCollider.SetActive(true);
        // On tablets, the confirm button appears only once there is something to confirm.
        ChangeiOSConfirmButton(true);
    }
   
    /// <summary>
    /// Redoes the current round.
    /// </summary>
    private void RedoCurrentTest()
    {
        // m_currentTest is left as it is, so the rebuilt round uses the same target index.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Starts a new round.
    /// </summary>
    protected override void NewTest()
    {
        // The drawing is a child of m_consult, so destroying the reference removes it too. Destroy
        // takes effect at the end of the frame, so the old and new objects briefly exist side by
        // side.
        Destroy(m_bgCollider);
        Destroy(m_choiceAngleIsoOrEquil);
        Destroy(m_consult);
        Destroy(m_randomTriangle);
        Destroy(m_randomIsoOrEquilTriangle);
        Destroy(m_choiceAngle);
        Destroy(m_choiceIsoOrEquil);
        BuildSectionUI();

        // Flags are cleared after the rebuild so the new buttons accept input.
        m_duringAnimation = false;
        m_controlRodo = false;
        // Picks start again from zero for the rebuilt target.
        m_index = 0;
    }

    /// <summary>
    /// Update what happens to the player when he/she fails.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        // Forwards to the base version. Finish calls this one on failure.
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Update the status bar, the player, and asks the game to move on to the next test.
    /// </summary>
    private void Finish()
    {
        // Example: after the third success, m_currentTest is 3 and progress is 3 / 7, about 0.43.
        // On failure the round index stays the same, so the same target index is used next.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float m_progress = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(m_progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    IEnumerator WaitOnFailure()
    {
        // Waits one second before reporting the round as finished.
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }

    /// <summary>
    /// Slides the white outline onto the drawing and tints it. Then it fades the reference, with
    /// the target parented to it, before scoring a success.
    /// </summary>
    IEnumerator CorrectAnimation()
    {
        if (m_currentLevel > 0)
        {
            // The outline moves to (2, -1.8), the drawn triangle's spot 0.2 above the reference at
            // (2, -2), so it lands on the drawing.
            iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", (0.5f), "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);

            // The outline is recoloured once it has arrived, then held for 0.3 seconds before the
            // fade.
            m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Vector4(100.0f / 255, 60.0f / 255, 0, 1);

            yield return new WaitForSeconds(0.3f);
            // Parenting the target to the reference lets the fade below act on both together.
            m_randomTriangle.transform.SetParent(m_consult.transform);
        }
        else
        {
            iTween.MoveTo(m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", (0.5f), "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);

            m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Vector4(100.0f / 255, 60.0f / 255, 0, 1);

            yield return new WaitForSeconds(0.3f);
            m_randomIsoOrEquilTriangle.transform.SetParent(m_consult.transform);
        }

        // The reference fades to alpha 0 over 0.5 seconds, and the wait below lets the fade finish
        // before Finish runs.
        iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time",(0.5f), "EaseType", "linear"));
        
        yield return new WaitForSeconds(0.5f);
        // The flag is set before Finish, which reads it to choose the success path.
        m_currentTestIsCorrect = true;
        Finish();
    }

    /// <summary>
    /// Slides the outline onto the drawing, turns it red and drops it off screen, then scores a
    /// failure.
    /// </summary>
    IEnumerator ErrorAnimation()
    {
        // Each branch drives the target set for its level. At level 0 both references point to one
        // object.
        if (m_currentLevel > 0)
        {
            iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", (0.5f), "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);

            m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = Color.red;

            // The outline drops to y -5.35 over 0.8 seconds. The wait below matches that time, so
            // the marker uses the outline's final position.
            iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("y", -5.35f, "time", (0.8f), "EaseType", "linear"));
        }
        else
        {
            iTween.MoveTo(m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", (0.5f), "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);

            m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = Color.red;

            iTween.MoveTo(m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("y", -5.35f, "time", (0.8f), "EaseType", "linear"));
        }

        yield return new WaitForSeconds(0.8f);

        m_currentTestIsCorrect = false;

        if (m_currentLevel > 0)
        {
            // The marker is placed just right of where the fallen outline ended up.
            p_beaconMiddle.transform.position = new Vector3(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").position.x + 0.5f, 0, 0);
        }
        else
        {
            p_beaconMiddle.transform.position = new Vector3(m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").position.x + 0.5f, 0, 0);
        }

        // With the flag false, Finish takes the failure path and leaves m_currentTest unchanged.
        Finish();
    }


    /// <summary>
    /// Judges the drawing once the player confirms. It compares the last drawn side length and left
    /// angle with the target. On a match, it snaps the drawing to the exact shape. Then it either
    /// resets the choices for another pick on the same target or finishes the round.
    /// </summary>
    IEnumerator MyAnimation(GameObject m_sender)
    {
        // A short pause before judging, so the last frame of dragging has been drawn.
        yield return new WaitForSeconds(0.5f);
        //A length difference within 0.15 and a close enough angle count as success.

        float m_bottomLength = 0;
        // The branches below are separate ifs keyed on m_description, so only the one for the
        // picked type runs. Each rebuilds the target's side length and left angle in the drawing's
        // terms, compares them with m_gvPosy and m_gvLeftAngle, and on a match snaps the drawing
        // to the target.
        float m_topLength = 0;
        float m_leftLength = 0;
        float m_rightLength = 0;

        float m_bottomWidth = 0;
        float m_topWidth = 0;
        float m_leftWidth = 0;
        float m_rightWidth = 0;

        float m_posX = 0;
        float m_posY = 0;

        float m_bottomScaleX = 0;
        float m_topScaleX = 0;
        float m_leftScaleX = 0;
        float m_rightScaleX = 0;
       
        if (m_description == "Equilateral")
        {
            // Widths again come from the unscaled prefab, so the snap's scale factors match the
            // ones Update computed.
            m_bottomWidth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_leftWidth = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_rightWidth = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;

            float m_posX0 = 0;
            float m_posY0 = 0;

            // The target's left angle is used unchanged as the left group's rotation.
            float m_leftAngle = m_tri.m_leftAngle;
            // The stored target angle is turned into the same measure Update uses, where 180 minus
            // the value is the interior angle at the right corner.
            float m_angle = 180 - m_tri.m_angle;

            if (m_angle < 0)
            {
                m_angle = 180 + m_angle;
            }

            if (m_leftAngle < 0)
            {
                m_leftAngle = 180 + m_leftAngle;
            }


            // Unlike the Right, Acute and Obtuse checks, the base here is the stored target
            // length, not the reference square's width.
            m_posX = m_tri.m_bottomLength;
            // Both sides of the target get the stored side length.
            m_posY0 = m_posY = m_tri.m_leftLength;


            m_bottomScaleX = m_posX / m_bottomWidth;

            m_leftScaleX = m_posY / m_leftWidth; ;
            m_rightScaleX = m_posY0 / m_rightWidth;


            //Determine whether the player's drawn triangle is the same as the random triangle.
            if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_gvLeftAngle - m_leftAngle > -3 && m_gvLeftAngle - m_leftAngle < 3)
            {
              
                // The snap uses the same steps as Update's drawing, with the target values in
                // place of the pointer's.
                m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
                m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);

                m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
                m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);

                m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                    m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                    m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,
                    m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x
                    + m_posY * Mathf.Cos(m_leftAngle * Mathf.PI / 180), m_triangle.transform.Find("Left").Find("Circle").position.y +
                    m_posY * Mathf.Sin(m_leftAngle * Mathf.PI / 180), 0);


                m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x
                    - m_posY0 * Mathf.Cos((180 - m_angle) * Mathf.PI / 180), m_triangle.transform.Find("Right").Find("1").position.y
                    + m_posY0 * Mathf.Sin((180 - m_angle) * Mathf.PI / 180), 0);



                //While more picks are needed for this triangle, reset the choices for the next pick; otherwise play the correct animation.
                if (m_index < m_tri.m_clickIndex)
                {
                    // Same slide, tint and fade as CorrectAnimation, run here so the round
                    // continues with another pick instead of finishing.
                    iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", (0.5f), "EaseType", "linear"));
                    yield return new WaitForSeconds(0.5f);

                    m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Vector4(100.0f / 255, 60.0f / 255, 0, 1);

                    yield return new WaitForSeconds(0.3f);
                    m_randomTriangle.transform.SetParent(m_consult.transform);


                    iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", (0.5f), "EaseType", "linear"));

                    yield return new WaitForSeconds(0.5f);

                    // The target and the drawing are destroyed and rebuilt below. The reference
                    // and the button group are kept.
                    Destroy(m_randomTriangle);
                    Destroy(m_triangle);


                    // The default text colour. A button whose text red channel differs from this
                    // was dimmed and is brought back. Only the red channel is compared.
                    Vector4 m_myColor = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);

                    if (m_currentLevel > 0)
                    {


                        // Equilateral is not checked because it was the pick. It stays hidden, so
                        // the next pick on this target has to be another type.
                        if (m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<SpriteRenderer>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<BoxCollider2D>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<OnMouseAction>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<SpriteRenderer>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<BoxCollider2D>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<OnMouseAction>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<SpriteRenderer>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<BoxCollider2D>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<OnMouseAction>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<BoxCollider2D>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<OnMouseAction>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                        }


                        // The new drawing is placed the same way as in BuildSectionUI, relative to
                        // the reference's current spot.
                        m_triangle = Instantiate(m_trianglePrefab);
                        m_triangle.name = "Triangle";

                        m_triangle.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
                        m_triangle.transform.SetParent(m_consult.transform);

                        // The target is rebuilt from the same m_randomTriNum entry, so the player
                        // keeps working on the same triangle.
                        m_randomTriangle = Instantiate(m_randomTrianglePrefab);
                        m_randomTriangle.name = "RandomTriangle";

                        m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).gameObject.SetActive(true);
                        m_randomTriangle.transform.position = new Vector3(-4, -1, 0);
                        // The reference is moved back over the target and made opaque again at
                        // once, then hidden until the next pick.
                        m_consult.transform.position = m_randomTriangle.transform.position;

                        // A time of 0 restores full opacity at once, undoing the fade above before
                        // the next pick shows the reference.
                        iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", (0)));

                        m_consult.SetActive(false);

                        // Only fields 0 to 4 are parsed again. m_leftLength and m_clickIndex keep
                        // their values, which belong to the same target index.
                        string m_tempStr = m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).name;
                        string[] m_splitStr = m_tempStr.Split('_');

                        m_tri.name = m_splitStr[0];
                        m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
                        m_tri.m_bottomLength = float.Parse(m_splitStr[2]);

                        m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
                        m_tri.m_angle = float.Parse(m_splitStr[4]);

                        // The buttons accept input again, while m_controlUpdate stays false until
                        // MoveConsult runs for the next pick.
                        m_duringAnimation = false;
                        m_controlRodo = false;

                        // The background click stays disabled until the next pick's MoveConsult
                        // turns it back on.
                        m_bgCollider.SetActive(false);
                    }
                    else
                    {
                        // At level 0 only the other button can have been dimmed, so only Isosceles
                        // is checked. Equilateral itself stays hidden.
                        if (m_choiceIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                        {
                            m_choiceIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled = true;
                            m_choiceIsoOrEquil.transform.Find("Isosceles").GetComponent<BoxCollider2D>().enabled = true;
                            m_choiceIsoOrEquil.transform.Find("Isosceles").GetComponent<OnMouseAction>().enabled = true;
                            m_choiceIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                        }


                        m_triangle = Instantiate(m_trianglePrefab);
                        m_triangle.name = "Triangle";

                        m_triangle.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
                        m_triangle.transform.SetParent(m_consult.transform);

                        m_randomIsoOrEquilTriangle = Instantiate(m_randomIsoOrEquilTrianglePrefab);
                        m_randomIsoOrEquilTriangle.name = "RandomTriangle";

                        m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).gameObject.SetActive(true);
                        m_randomIsoOrEquilTriangle.transform.position = new Vector3(-4, -1, 0);
                        m_consult.transform.position = m_randomTriangle.transform.position;

                        iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", (0)));

                        m_consult.SetActive(false);

                        string m_tempStr = m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).name;
                        string[] m_splitStr = m_tempStr.Split('_');



                        m_tri.name = m_splitStr[0];
                        m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
                        m_tri.m_bottomLength = float.Parse(m_splitStr[2]);

                        m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
                        m_tri.m_angle = float.Parse(m_splitStr[4]);
                        // Level 0 layout: field 5 is the side length and field 6 the pick count,
                        // as in BuildSectionUI.
                        m_tri.m_leftLength = float.Parse(m_splitStr[5], CultureInfo.InvariantCulture);
                        m_tri.m_clickIndex = int.Parse(m_splitStr[6]);

                        // Both names then point to the new level 0 target.
                        m_randomTriangle = m_randomIsoOrEquilTriangle;



                        m_duringAnimation = false;
                        m_controlRodo = false;

                        m_bgCollider.SetActive(false);
                    }
                }
                else
                {

                    // Reached when m_index has caught up with the pick count, for example on the
                    // second match for a target that needs 2 picks.
                    StartCoroutine(CorrectAnimation());
                }

            }
            else
            {
                // A mismatch ends the target with ErrorAnimation, however many picks remain.
                StartCoroutine(ErrorAnimation());
               
            }

        }

        if (m_description == "Isosceles")
        {


            m_bottomWidth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_leftWidth = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_rightWidth = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
           
           
            float m_posX0 = 0;
            float m_posY0 = 0;

            float m_leftAngle = m_tri.m_leftAngle;
            // The isosceles target's right interior equals its left angle, as in Update.
            float m_angle = 180 - m_leftAngle;

            if (m_angle < 0)
            {
                m_angle = 180 + m_angle;
            }

            if (m_leftAngle < 0)
            {
                m_leftAngle = 180 + m_leftAngle;
            }

            float m_middleAngle = m_angle - m_leftAngle;


            // The base and the side both come from the stored target data, as in the Equilateral
            // check.
            m_posX = m_tri.m_bottomLength;
            m_posY = m_tri.m_leftLength;
            m_posY0 = m_posY;


            m_bottomScaleX = m_posX / m_bottomWidth;

            m_leftScaleX = m_posY / m_leftWidth; ;
            m_rightScaleX = m_posY0 / m_rightWidth;


            //Determine whether the player's drawn triangle is the same as the random triangle.
            if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_gvLeftAngle - m_leftAngle > -3 && m_gvLeftAngle - m_leftAngle < 3)
            {
               

                m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
                m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);

                m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
                m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);

                m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                    m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                    m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,
                    m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x
                    + m_posY * Mathf.Cos(m_leftAngle * Mathf.PI / 180), m_triangle.transform.Find("Left").Find("Circle").position.y +
                    m_posY * Mathf.Sin(m_leftAngle * Mathf.PI / 180), 0);


                m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x
                    - m_posY0 * Mathf.Cos((180 - m_angle) * Mathf.PI / 180), m_triangle.transform.Find("Right").Find("1").position.y
                    + m_posY0 * Mathf.Sin((180 - m_angle) * Mathf.PI / 180), 0);


                if (m_index < m_tri.m_clickIndex)
                {
                    iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", (0.5f), "EaseType", "linear"));
                    yield return new WaitForSeconds(0.5f);

                    m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Vector4(100.0f / 255, 60.0f / 255, 0, 1);

                    yield return new WaitForSeconds(0.3f);
                    m_randomTriangle.transform.SetParent(m_consult.transform);


                    iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", (0.5f), "EaseType", "linear"));

                    yield return new WaitForSeconds(0.5f);

                    Destroy(m_randomTriangle);
                    Destroy(m_triangle);

                    Vector4 m_myColor = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);

                    if (m_currentLevel > 0)
                    {


                        // Isosceles is absent from this list because it was the pick and stays
                        // hidden.
                        if (m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<SpriteRenderer>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<BoxCollider2D>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<OnMouseAction>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<SpriteRenderer>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<BoxCollider2D>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<OnMouseAction>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<SpriteRenderer>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<BoxCollider2D>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<OnMouseAction>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<BoxCollider2D>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<OnMouseAction>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                        }

                        if (m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                        {
                            m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<BoxCollider2D>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<OnMouseAction>().enabled = true;
                            m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                        }



                        m_triangle = Instantiate(m_trianglePrefab);
                        m_triangle.name = "Triangle";

                        m_triangle.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
                        m_triangle.transform.SetParent(m_consult.transform);

                        m_randomTriangle = Instantiate(m_randomTrianglePrefab);
                        m_randomTriangle.name = "RandomTriangle";

                        m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).gameObject.SetActive(true);
                        m_randomTriangle.transform.position = new Vector3(-4, -1, 0);
                        m_consult.transform.position = m_randomTriangle.transform.position;

                        iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", (0)));

                        m_consult.SetActive(false);

                        string m_tempStr = m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).name;
                        string[] m_splitStr = m_tempStr.Split('_');

                        m_tri.name = m_splitStr[0];
                        m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
                        m_tri.m_bottomLength = float.Parse(m_splitStr[2]);

                        m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
                        m_tri.m_angle = float.Parse(m_splitStr[4]);



                        m_duringAnimation = false;
                        m_controlRodo = false;

                        m_bgCollider.SetActive(false);
                    }
                    else
                    {

                        // Only Equilateral can have been dimmed at level 0. m_tri is not parsed
                        // again on this path, so it keeps the values for the same target index
                        // that the rebuilt set shows.
                        if (m_choiceIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                        {
                            m_choiceIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled = true;
                            m_choiceIsoOrEquil.transform.Find("Equilateral").GetComponent<BoxCollider2D>().enabled = true;
                            m_choiceIsoOrEquil.transform.Find("Equilateral").GetComponent<OnMouseAction>().enabled = true;
                            m_choiceIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                        }


                        m_triangle = Instantiate(m_trianglePrefab);
                        m_triangle.name = "Triangle";

                        m_triangle.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
                        m_triangle.transform.SetParent(m_consult.transform);

                        m_randomIsoOrEquilTriangle = Instantiate(m_randomIsoOrEquilTrianglePrefab);
                        m_randomIsoOrEquilTriangle.name = "RandomTriangle";

                        m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).gameObject.SetActive(true);
                        m_randomIsoOrEquilTriangle.transform.position = new Vector3(-4, -1, 0);
                        m_consult.transform.position = m_randomTriangle.transform.position;

                        iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", (0)));

                        m_consult.SetActive(false);

                        m_duringAnimation = false;
                        m_controlRodo = false;

                        m_bgCollider.SetActive(false);
                    }
                }
                else
                {
                    StartCoroutine(CorrectAnimation());
                }
            }
            else
            {
                StartCoroutine(ErrorAnimation());
            }



        }

        // This branch restores buttons on m_choiceAngleIsoOrEquil without a level test. It relies
        // on Right being picked from that group, which BuildSectionUI creates for levels above 0,
        // and the Acute and Obtuse branches below do the same.
        if (m_description == "Right")
        {
            m_bottomWidth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_leftWidth = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_rightWidth = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;

            float m_posX0 = 0;
            float m_posY0 = 0;

            float m_leftAngle = m_tri.m_leftAngle;
            // 180 minus the target's right interior angle gives Update's measure, so the snapping
            // below starts from the same kind of value.
            float m_angle = 180 - m_tri.m_angle;

            if (m_angle < 0)
            {
                m_angle = 180 + m_angle;
            }

            if (m_leftAngle < 0)
            {
                m_leftAngle = 180 + m_leftAngle;
            }

            // The target angles are clamped the same way as in Update, so the exact comparison
            // below can match the player's snapped drawing.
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

            // The base is taken from the reference square, as in Update, so both use the same
            // length.
            m_posX = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;

            // The same three cases as in Update, with the target angles in place of the pointer's.
            if (m_leftAngle == 90)
            {
                m_posY = m_posX * Mathf.Tan((180 - m_angle) * Mathf.PI / 180);
                m_posY0 = m_posX / Mathf.Cos((180 - m_angle) * Mathf.PI / 180);
            }
            else if (m_angle == 90)
            {
                m_posY = m_posX / Mathf.Cos(m_leftAngle * Mathf.PI / 180);
                m_posY0 = m_posX * Mathf.Tan(m_leftAngle * Mathf.PI / 180);
            }
            else
            {
               
                m_posY = m_posX * Mathf.Cos(m_leftAngle * Mathf.PI / 180);
                m_posY0 = m_posX * Mathf.Sin(m_leftAngle * Mathf.PI / 180);
            }
            
     

            m_bottomScaleX = m_posX / m_bottomWidth;
            m_leftScaleX = m_posY / m_leftWidth; ;
            m_rightScaleX = m_posY0 / m_rightWidth;

            //Determine whether the player's drawn triangle is the same as the random triangle.
            if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_leftAngle == m_gvLeftAngle)
            {
                m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);

                m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
                m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);

                m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);

                m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                    m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                    m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,
                    m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x
                    + m_posY * Mathf.Cos(m_leftAngle * Mathf.PI / 180), m_triangle.transform.Find("Left").Find("Circle").position.y +
                    m_posY * Mathf.Sin(m_leftAngle * Mathf.PI / 180), 0);


                m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x
                    - m_posY0 * Mathf.Cos((180 - m_angle) * Mathf.PI / 180), m_triangle.transform.Find("Right").Find("1").position.y
                    + m_posY0 * Mathf.Sin((180 - m_angle) * Mathf.PI / 180), 0);

                if (m_index < m_tri.m_clickIndex)
                {
                    iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", (0.5f), "EaseType", "linear"));
                    yield return new WaitForSeconds(0.5f);

                    m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Vector4(100.0f / 255, 60.0f / 255, 0, 1);

                    yield return new WaitForSeconds(0.3f);
                    m_randomTriangle.transform.SetParent(m_consult.transform);


                    iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", (0.5f), "EaseType", "linear"));

                    yield return new WaitForSeconds(0.5f);

                    Destroy(m_randomTriangle);
                    Destroy(m_triangle);

                    Vector4 m_myColor = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);

                    // Right is not in this list because it was the pick.
                    if (m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                    {
                        m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<SpriteRenderer>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<BoxCollider2D>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<OnMouseAction>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                    }

                    if (m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                    {
                        m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<SpriteRenderer>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<BoxCollider2D>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<OnMouseAction>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                    }

                    if (m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                    {
                        m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<BoxCollider2D>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<OnMouseAction>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                    }

                    if (m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                    {
                        m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<BoxCollider2D>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<OnMouseAction>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                    }


                    m_triangle = Instantiate(m_trianglePrefab);
                    m_triangle.name = "Triangle";

                    m_triangle.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
                    m_triangle.transform.SetParent(m_consult.transform);

                    m_randomTriangle = Instantiate(m_randomTrianglePrefab);
                    m_randomTriangle.name = "RandomTriangle";

                    m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).gameObject.SetActive(true);
                    m_randomTriangle.transform.position = new Vector3(-4, -1, 0);
                    m_consult.transform.position = m_randomTriangle.transform.position;

                    iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", (0)));

                    m_consult.SetActive(false);

                    string m_tempStr = m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).name;
                    string[] m_splitStr = m_tempStr.Split('_');

                    m_tri.name = m_splitStr[0];
                    m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
                    m_tri.m_bottomLength = float.Parse(m_splitStr[2]);

                    m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
                    m_tri.m_angle = float.Parse(m_splitStr[4]);

                    m_duringAnimation = false;
                    m_controlRodo = false;

                    m_bgCollider.SetActive(false);
                }
                else
                {

                    StartCoroutine(CorrectAnimation());
                }
            }
            else
            {
                StartCoroutine(ErrorAnimation());
            }

        }

        if (m_description == "Acute")
        {
            m_bottomWidth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_leftWidth = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_rightWidth = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
            
            float m_posX0 = 0;
            float m_posY0 = 0;

            float m_leftAngle = m_tri.m_leftAngle;
            float m_angle = 180 - m_tri.m_angle;

            if (m_angle < 0)
            {
                m_angle = 180 + m_angle;
            }

            if (m_leftAngle < 0)
            {
                m_leftAngle = 180 + m_leftAngle;
            }

            // Example: target left 60 and right interior 70 give a measure of 110 and an apex of
            // 50.
            float m_middleAngle = m_angle - m_leftAngle;

            // The base comes from the reference square, as in Update, so both computations use the
            // same length.
            m_posX = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;

            m_bottomScaleX = m_posX / m_bottomWidth;

            // Law of sines with the target angles, matching how Update computed the drawn side.
            m_posY = m_posX / Mathf.Sin(m_middleAngle * Mathf.PI / 180) * Mathf.Sin((180 - m_angle) * Mathf.PI / 180);
            m_posY0 = m_posX / Mathf.Sin(m_middleAngle * Mathf.PI / 180) * Mathf.Sin(m_leftAngle * Mathf.PI / 180);


            m_leftScaleX = m_posY / m_leftWidth; ;
            m_rightScaleX = m_posY0 / m_rightWidth;


            // Both values are written to the Unity console before the comparison.
            print(m_gvPosy);
            print(m_posY);
            //Determine whether the player's drawn triangle is the same as the random triangle.
            if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_gvLeftAngle > m_leftAngle - 10 && m_gvLeftAngle < m_leftAngle + 10)
            {
                m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);

                m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                    m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                   m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
                m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);

                m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);

                m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x +
                    m_posY * Mathf.Cos(m_leftAngle * Mathf.PI / 180), m_triangle.transform.Find("Left").Find("Circle").position.y + m_posY * Mathf.Sin(m_leftAngle * Mathf.PI / 180), 0);

                m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x -
                    m_posY0 * Mathf.Cos((180 - m_angle) * Mathf.PI / 180), m_triangle.transform.Find("Right").Find("1").position.y
                    + m_posY0 * Mathf.Sin((180 - m_angle) * Mathf.PI / 180), 0);

                if (m_index < m_tri.m_clickIndex)
                {
                    iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", (0.5f), "EaseType", "linear"));
                    yield return new WaitForSeconds(0.5f);

                    m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Vector4(100.0f / 255, 60.0f / 255, 0, 1);

                    yield return new WaitForSeconds(0.3f);
                    m_randomTriangle.transform.SetParent(m_consult.transform);


                    iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", (0.5f), "EaseType", "linear"));

                    yield return new WaitForSeconds(0.5f);

                    Destroy(m_randomTriangle);
                    Destroy(m_triangle);


                    Vector4 m_myColor = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);


                    // Acute is not in this list because it was the pick.
                    if (m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                    {
                        m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<SpriteRenderer>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<BoxCollider2D>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<OnMouseAction>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                    }

                    if (m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                    {
                        m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<SpriteRenderer>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<BoxCollider2D>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<OnMouseAction>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                    }

                    if (m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                    {
                        m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<BoxCollider2D>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<OnMouseAction>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                    }

                    if (m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                    {
                        m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<BoxCollider2D>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<OnMouseAction>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                    }


                    m_triangle = Instantiate(m_trianglePrefab);
                    m_triangle.name = "Triangle";

                    m_triangle.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
                    m_triangle.transform.SetParent(m_consult.transform);

                    m_randomTriangle = Instantiate(m_randomTrianglePrefab);
                    m_randomTriangle.name = "RandomTriangle";

                    m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).gameObject.SetActive(true);
                    m_randomTriangle.transform.position = new Vector3(-4, -1, 0);
                    m_consult.transform.position = m_randomTriangle.transform.position;

                    iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", (0)));

                    m_consult.SetActive(false);

                    string m_tempStr = m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).name;
                    string[] m_splitStr = m_tempStr.Split('_');

                    m_tri.name = m_splitStr[0];
                    m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
                    m_tri.m_bottomLength = float.Parse(m_splitStr[2]);

                    m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
                    m_tri.m_angle = float.Parse(m_splitStr[4]);

                    m_duringAnimation = false;
                    m_controlRodo = false;

                    m_bgCollider.SetActive(false);
                }
                else
                {
                    StartCoroutine(CorrectAnimation());
                }
            }
            else
            {
                StartCoroutine(ErrorAnimation());
            }


        }

        if (m_description == "Obtuse")
        {
            m_bottomWidth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_leftWidth = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
            m_rightWidth = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;


            float m_posX0 = 0;
            float m_posY0 = 0;

            float m_leftAngle = m_tri.m_leftAngle;
            float m_angle = 180 - m_tri.m_angle;

            if (m_angle < 0)
            {
                m_angle = 180 + m_angle;
            }

            if (m_leftAngle < 0)
            {
                m_leftAngle = 180 + m_leftAngle;
            }

            // Example: target left 30 and right interior 30 give a measure of 150 and an apex of
            // 120.
            float m_middleAngle = m_angle - m_leftAngle;

            m_posX = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;

            m_bottomScaleX = m_posX / m_bottomWidth;

            // Law of sines with the target angles, the same formula Update uses for Obtuse.
            m_posY = m_posX / Mathf.Sin(m_middleAngle * Mathf.PI / 180) * Mathf.Sin((180 - m_angle) * Mathf.PI / 180);
            m_posY0 = m_posX / Mathf.Sin(m_middleAngle * Mathf.PI / 180) * Mathf.Sin(m_leftAngle * Mathf.PI / 180);

            m_gvPosx = m_posX0;

            m_leftScaleX = m_posY / m_leftWidth; ;
            m_rightScaleX = m_posY0 / m_rightWidth;
            //Determine whether the player's drawn triangle is the same as the random triangle.
            if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_gvLeftAngle > m_leftAngle - 3 && m_gvLeftAngle < m_leftAngle + 3)
            {
                m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);

                m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                    m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
                m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x +
                   m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

                m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
                m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);

                m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);

                m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x +
                    m_posY * Mathf.Cos(m_leftAngle * Mathf.PI / 180), m_triangle.transform.Find("Left").Find("Circle").position.y +
                    m_posY * Mathf.Sin(m_leftAngle * Mathf.PI / 180), 0);

                m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x -
                    m_posY0 * Mathf.Cos((180 - m_angle) * Mathf.PI / 180), m_triangle.transform.Find("Right").Find("1").position.y
                    + m_posY0 * Mathf.Sin((180 - m_angle) * Mathf.PI / 180), 0);

                if (m_index < m_tri.m_clickIndex)
                {
                    iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", (0.5f), "EaseType", "linear"));
                    yield return new WaitForSeconds(0.5f);

                    m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Vector4(100.0f / 255, 60.0f / 255, 0, 1);

                    yield return new WaitForSeconds(0.3f);
                    m_randomTriangle.transform.SetParent(m_consult.transform);


                    iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", (0.5f), "EaseType", "linear"));

                    yield return new WaitForSeconds(0.5f);

                    Destroy(m_randomTriangle);
                    Destroy(m_triangle);

                    Vector4 m_myColor = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);



                    // Obtuse is not in this list because it was the pick.
                    if (m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                    {
                        m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<SpriteRenderer>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<BoxCollider2D>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<OnMouseAction>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                    }

                    if (m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                    {
                        m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<SpriteRenderer>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<BoxCollider2D>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<OnMouseAction>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                    }

                    if (m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                    {
                        m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<BoxCollider2D>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<OnMouseAction>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
                    }

                    if (m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
                    {
                        m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<BoxCollider2D>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<OnMouseAction>().enabled = true;
                        m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(107.0f / 255, 57.0f / 255, 0, 1);
              
                    }
                    

                    m_triangle = Instantiate(m_trianglePrefab);
                    m_triangle.name = "Triangle";

                    m_triangle.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
                    m_triangle.transform.SetParent(m_consult.transform);

                    m_randomTriangle = Instantiate(m_randomTrianglePrefab);
                    m_randomTriangle.name = "RandomTriangle";

                    m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).gameObject.SetActive(true);
                    m_randomTriangle.transform.position = new Vector3(-4, -1, 0);
                    m_consult.transform.position = m_randomTriangle.transform.position;

                    iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", (0)));

                    m_consult.SetActive(false);

                    string m_tempStr = m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).name;
                    string[] m_splitStr = m_tempStr.Split('_');

                    m_tri.name = m_splitStr[0];
                    m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
                    m_tri.m_bottomLength = float.Parse(m_splitStr[2]);

                    m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
                    m_tri.m_angle = float.Parse(m_splitStr[4]);

                    m_duringAnimation = false;
                    m_controlRodo = false;

                    m_bgCollider.SetActive(false);
                }
                else
                {
                    StartCoroutine(CorrectAnimation());
                }
            }
            else
            {
                StartCoroutine(ErrorAnimation());
            }


        }
    }
}
