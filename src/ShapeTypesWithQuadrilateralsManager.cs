/*
 * Runs a shape-sorting exercise in which each test shows a randomly chosen quadrilateral, the
 * player picks a category from a row of choices, then drags an adjustable outline until it matches
 * the shape and confirms. Start loads the prefabs, draws seven shape indices and builds the first
 * test. MouseActions handles picks and confirmation, MouseDown and MoveConsult bring in a
 * reference bar and the outline, and Update reshapes the outline each frame from the pointer.
 * MyAnimation compares the result with target data parsed from the shape child's name. Update and
 * MyAnimation share the chosen category in m_description and the last measured lengths and angle
 * in the m_gv fields. CorrectAnimation or ErrorAnimation then calls Finish, and NewTest destroys
 * and rebuilds the scene for the current test index.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class ShapeTypesWithQuadrilateralsManager : SectionManager {

	#region Private Properties

	/// <summary>
	/// Row of choice buttons. Its children Square, Rectangle, Rhombus and Trapezoid are matched by
	/// name in MouseActions, and the picked child's name becomes m_description.
	/// </summary>
	private GameObject m_choiceBorder;
	/// <summary>
	/// Stays hidden until MoveConsult finishes. On desktop, a press on it starts the MyAnimation
	/// check, and it is hidden again when a multi-pick test resets.
	/// </summary>
	private GameObject m_bgCollider;
	/// <summary>
	/// Adjustable outline made of Bottom, Left, Right and Top groups, each with a stretchable
	/// segment "1", end pieces "0" and "2" and a corner "Circle". It is parented to m_consult, so
	/// hiding or destroying m_consult hides or destroys it as well.
	/// </summary>
	private GameObject m_quadrilateral;
	/// <summary>
	/// Holder for the reference bar "Square" and the outline. MouseDown sizes the bar from the
	/// target's bottom length, and the Rhombus and Trapezoid branches take their fixed bottom side
	/// from the bar's rendered width.
	/// </summary>
	private GameObject m_consult;
	/// <summary>
	/// Container whose children are named "0", "1" and so on. Only the child named by
	/// m_randomQuadNum[m_currentTest] is activated, and the name of that child's first child
	/// carries the target data parsed into m_tri.
	/// </summary>
	private GameObject m_randomQuadrilateral;
	private GameObject m_tempQuad;

	private Sprite m_BGPrefab;
	private GameObject m_choiceBorderPrefab;
	private GameObject m_bgColliderPrefab;
	/// <summary>
	/// Besides being instantiated, the prefab is read directly. Update and MyAnimation take its
	/// unscaled segment and end-piece bounds as the base lengths that scale factors divide by,
	/// because the instance's segments get rescaled.
	/// </summary>
	private GameObject m_quadrilateralPrefab;
	private GameObject m_consultPrefab;
	private GameObject m_randomQuadrilateralPrefab;

	/// <summary>
	/// Index into m_randomQuadNum for the test on screen. Only Finish advances it, after a correct
	/// answer, so redo and rebuilds keep showing the same shape.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions returns before anything else, so no clicks are handled during
	/// MyAnimation and the result animations.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Number of tests in a run. It sizes the per-test arrays and is the divisor for progress in
	/// Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Level from GameController. Level 0 excludes shape index 0 and hides the Square choice, and
	/// choices only respond when the level is 2 or less.
	/// </summary>
	private int m_currentLevel;
	/// <summary>
	/// Lets Update reshape the outline. MoveConsult sets it once the outline is in place, and a
	/// confirm press clears it so the checked shape stays fixed.
	/// </summary>
	private bool m_controlUpdate;
	/// <summary>
	/// Name of the choice the player picked; it selects the branch in both Update and MyAnimation.
	/// </summary>
	private string m_description;
	/// <summary>
	/// Left-side angle of a trapezoid. Update copies it from m_tri.m_leftAngle, and MyAnimation
	/// reuses it to orient the Left group.
	/// </summary>
	private float m_trapeAngle;
	/// <summary>
	/// Shape child index for each test, filled up front by InitGameVariables.
	/// </summary>
	private int[] m_randomQuadNum;
	private int[] m_randomOtherQuadNum;
	private string[] m_quadName;
	private int[] m_randomTriNum; 
	private int[] m_acuteNum; 
	private string[] m_triName;
	/// <summary>
	/// Last lengths measured by Update, with m_gvAngle the last side angle. MyAnimation compares
	/// these against the target, so the check reflects the most recent frame Update processed.
	/// </summary>
	private float m_gvPosx;             
	private float m_gvPosy;
	private float m_gvAngle;
	private float m_gvLeftAngle;
	/// <summary>
	/// Number of choices picked in the current test. MouseActions increments it and NewTest resets
	/// it to 0.
	/// </summary>
	private int m_index;
	/// <summary>
	/// Number of correct picks the target needs before the test counts as solved: 3 for a Square, 1
	/// for a Rectangle or Rhombus. Other target names leave it unchanged.
	/// </summary>
	private int m_clickIndex;
	/// <summary>
	/// On tablets, the picked choice, remembered so a press on the confirm button can hand it to
	/// MyAnimation.
	/// </summary>
	private GameObject m_iosClick;
	/// <summary>
	/// On tablets, the choice under the current press. A release only selects a choice while this
	/// is set, and an "exit" event clears it.
	/// </summary>
	private GameObject m_iosObj;
	/// <summary>
	/// True while a pick is being processed. It blocks redo and makes MouseActions ignore the
	/// return, info and gold buttons.
	/// </summary>
	private bool m_controlRodo;

	#endregion
	
	
	#region MonoBehavior Functions
	
	/// <summary>
	/// The call order matters. LoadFont and InitGameVariables read prefabs that LoadAssetBundle has
	/// just loaded, and BuildSectionUI needs m_randomQuadNum and m_currentTest set first.
	/// </summary>
	void Start() {
		
		// build status bar and gold star prefabs and instaniate
		BuildCommonUI();
		
		// load remaining object prefabs
		LoadAssetBundle();

        LoadFont();

        InitGameVariables();

		// start game
		m_currentTest = 0;
		BuildSectionUI();

	}

	/// <summary>
	/// Each frame while dragging is allowed, reshapes m_quadrilateral to follow the pointer for the
	/// picked category and records the measured lengths and angle in the m_gv fields. Each branch
	/// stretches segment "1" of a side by the wanted length divided by its unscaled prefab length.
	/// It then moves end piece "2", the Right group and the Top group to the stretched ends so the
	/// four sides stay joined.
	/// </summary>
	void Update () {
		if (m_controlUpdate && !p_blocked) {
			// Passing the negated camera z as depth lands the point on the z = 0 plane. For a
			// camera at z = -10 the depth is 10.
			Vector3 m_pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
			
			float m_bottomLength = 0;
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
			
			// On tablets, pointer positions above world y 4.5 are ignored, so touches there leave
			// the outline as it is.
			if (ResourceManager.Instance.isTablet && m_pos.y > 4.5f) {
				return;
			}

			if (m_description == "Square") {
				// All four sides share one base length because the drawn square keeps its sides
				// equal.
				m_bottomWidth = m_leftWidth = m_topWidth = m_rightWidth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
		  		// The side length is the horizontal pointer distance from the left corner circle,
		  		// less one and a half end-piece widths. For example, with the circle at x 0, end
		  		// pieces 0.2 wide and the pointer at x 3, the side is 3 − 0.3 = 2.7.
		  		m_posX = m_posY = m_pos.x - m_quadrilateral.transform.Find("Left").Find("Circle").position.x - 1.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
	              
	            // The Square branch always records its corner as 90 degrees.
	            m_gvAngle = 90;
				// These are stored before the quadrant test below. A pointer left of or below the
				// corner still updates the values MyAnimation checks, even though the outline does
				// not change.
				m_gvPosx = m_posX;
				m_gvPosy = m_posY;

				// Only a pointer to the right of and above the left corner circle reshapes the
				// outline; otherwise the last drawn shape stays.
				if (m_pos.x > m_quadrilateral.transform.Find("Left").Find("Circle").position.x) {
					if (m_pos.y > m_quadrilateral.transform.Find("Left").Find("Circle").position.y) {
						// Scale is the wanted length over the unscaled segment length. With a
						// 1-unit segment and a length of 2.7, each side's segment gets x scale
						// 2.7.
						m_bottomScaleX = m_posX / m_bottomWidth;
						m_rightScaleX = m_leftScaleX = m_topScaleX = m_bottomScaleX;

						m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
						m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
						m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
						m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1, 1);
						
						// After scaling, the bottom end piece and the whole Right group move to
						// the bottom segment's right end. This must come after the scale change
						// because it reads the new bounds.
						m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
						m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
						m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
						// Left and Right segments run vertically, so their far ends are found from
						// the bounds height instead of the width.
						m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("1").position.x, m_quadrilateral.transform.Find("Left").Find("1").position.y + m_quadrilateral.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y, 0);
						m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x, m_quadrilateral.transform.Find("Right").Find("1").position.y + m_quadrilateral.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y, 0); 
						
						// The Top group is anchored at the left side's upper end, so the top edge
						// starts at the upper-left corner.
						m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
						
					}
            	}
			}
			
			// Width and height are measured separately: the bottom from the horizontal pointer
			// distance and the left side from the vertical distance.
			if (m_description == "Rectangle") {
				m_bottomWidth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
				m_leftWidth = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;

				m_gvAngle = 90;

				m_rightWidth = m_bottomWidth;
				m_topWidth = m_leftWidth;
				
				// For example, with the corner circle at (0, 0), end pieces 0.2 wide and the
				// pointer at (3, 2), m_posX is 3 − 0.3 = 2.7 and m_posY is 2 − 0.3 = 1.7.
				m_posX = m_pos.x - m_quadrilateral.transform.Find("Left").Find("Circle").position.x - 1.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
				m_posY = m_pos.y - m_quadrilateral.transform.Find("Left").Find("Circle").position.y - 1.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;

				m_gvPosx = m_posX;
				m_gvPosy = m_posY;

				if (m_pos.x > m_quadrilateral.transform.Find("Left").Find("Circle").position.x) {
					if (m_pos.y > m_quadrilateral.transform.Find("Left").Find("Circle").position.y) {
						// Opposite sides share a scale, with top copying bottom and right copying
						// left, so both pairs stay equal.
						m_bottomScaleX = m_posX / m_bottomWidth;
						m_leftScaleX = m_posY / m_leftWidth;
		
						m_topScaleX = m_bottomScaleX;
						m_rightScaleX = m_leftScaleX;
						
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
					}
				}
			}
			
			// The side length is fixed and all four sides are equal; the pointer only sets the
			// angle of the slanted sides.
			if (m_description == "Rhombus") {
				m_bottomWidth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
				m_rightWidth = m_leftWidth = m_topWidth = m_bottomWidth;
				
				// The side is the reference bar's rendered width less half an end piece, so it
				// depends on how MouseDown sized the bar.
				m_posX = m_posY = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
				
				m_bottomScaleX = m_posX / m_bottomWidth;
				m_rightScaleX = m_leftScaleX = m_topScaleX = m_bottomScaleX;
				

				m_gvPosx = m_posX;
				m_gvPosy = m_posY;

                // Only pointers above the left corner circle are used, which keeps the folded
                // angle below between 0 and 180.
                if (m_pos.y > m_quadrilateral.transform.Find("Left").Find("Circle").position.y) {
	                // Atan of the slope from the Left group's position gives −90 to 90 degrees. A
	                // point up and to the left gives a negative value.
	                float m_angle = Mathf.Atan((m_pos.y - m_quadrilateral.transform.Find("Left").position.y) / (m_pos.x - m_quadrilateral.transform.Find("Left").position.x)) * Mathf.Rad2Deg;
	                float tempX = 0;
	                float tempY = 0;
	                
	                // A negative result means the pointer is left of the corner, and adding 180
	                // turns, for example, −60 into 120.
	                if (m_angle < 0) {
	                    m_angle = 180f + m_angle;
	                }
	                
	                // Both branches yield the unit direction (cos a, sin a). For a = 120, −sin 30
	                // = −0.5 and cos 30 ≈ 0.866, which are cos 120 and sin 120.
	                if (m_angle < 90) {
	                    tempX = Mathf.Cos(m_angle * Mathf.Deg2Rad);
	                    tempY = Mathf.Sin(m_angle * Mathf.Deg2Rad);
	                } else {
	                    tempX = -Mathf.Sin((m_angle - 90) * Mathf.Deg2Rad);
	                    tempY = Mathf.Cos((m_angle - 90) * Mathf.Deg2Rad);
	                }

	                m_gvAngle = m_angle;
	                 
	                m_quadrilateral.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_angle);
	                m_quadrilateral.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
	                
	                m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
	                m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
	                m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
	                m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1, 1);
	                
	                m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
	                m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
	                m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
	                // The upper-left corner is placed one side length along that direction from
	                // the left corner. The same offset is added to the right side's start, so the
	                // two slanted sides get the same direction and length.
	                m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("Circle").position.x + tempX * m_posX, m_quadrilateral.transform.Find("Left").Find("Circle").position.y + tempY * m_posY, 0);
	                m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x + tempX * m_posX, m_quadrilateral.transform.Find("Right").Find("1").position.y + tempY * m_posY, 0);
	                
	                m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
				}
			}

			// The bottom stays fixed and the left side keeps the target's left angle. The pointer
			// sets both the right side's angle and the height, from which the side and top lengths
			// follow.
			if (m_description == "Trapezoid") {
				m_bottomWidth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
				m_leftWidth = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
				m_topWidth = m_quadrilateralPrefab.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x;
				m_rightWidth = m_quadrilateralPrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y;

				// The left angle comes from the target, not the pointer, so only the right side
				// tilts freely.
				m_trapeAngle = m_tri.m_leftAngle;
				// The pointer angle is measured from the Right group's position, giving the right
				// side's slope. It is folded into 0 to 180 below, as in the Rhombus branch.
				float m_angle = Mathf.Atan((m_pos.y - m_quadrilateral.transform.Find("Right").position.y) / (m_pos.x - m_quadrilateral.transform.Find("Right").position.x)) * Mathf.Rad2Deg;

				float tempX = 0;
				float tempY = 0;
				float tempX0 = 0;
				float tempY0 = 0;
				
				float m_posX0 = 0;
				float m_posY0 = 0;
				
				if (m_angle < 0) {
					m_angle = 180f + m_angle;
				}

				// With a vertical left side, a right side within one degree of vertical is pushed
				// two degrees away, so the two legs are never both vertical. For example, 89.5
				// becomes 87.5 and 90.5 becomes 92.5.
				if (m_trapeAngle == 90 && m_angle > 89 && m_angle < 91) {
					if (m_angle < 90) {
						m_angle -= 2;
					} else {
						m_angle += 2;
					}
				}

				m_gvAngle = m_angle;

				// As in the Rhombus branch, both formulas give the cos and sin of their own angle.
				// Choosing the branch by m_angle alone therefore still gives correct directions
				// for the left angle.
				if (m_angle < 90) {
					tempX = Mathf.Cos(m_trapeAngle * Mathf.Deg2Rad);
					tempY = Mathf.Sin(m_trapeAngle * Mathf.Deg2Rad);
					tempX0 = Mathf.Cos(m_angle * Mathf.Deg2Rad);
					tempY0 = Mathf.Sin(m_angle * Mathf.Deg2Rad);
				} else {
					tempX = -Mathf.Sin((m_trapeAngle - 90) * Mathf.Deg2Rad);
					tempY = Mathf.Cos((m_trapeAngle - 90) * Mathf.Deg2Rad);
					tempX0 = -Mathf.Sin((m_angle - 90) * Mathf.Deg2Rad);
					tempY0 = Mathf.Cos((m_angle - 90) * Mathf.Deg2Rad);
				}

				m_posX = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
			    // The left side length is the slant needed to reach the pointer's height: vertical
			    // distance over the sine of the left angle, less one and a half end pieces. For
			    // example, a height of 2 at 60 degrees gives 2 / 0.866 ≈ 2.31 before the end-piece
			    // offset.
			    m_posY = (m_pos.y - m_quadrilateral.transform.Find("Left").Find("Circle").position.y) / tempY - 1.5f * m_quadrilateralPrefab.transform.Find("Left").Find("0").GetComponent<Renderer>().bounds.size.y;
			    // The right side length is found the same way from the right corner circle and the
			    // right side's own angle, less half an end piece.
			    m_posY0 = (m_pos.y - m_quadrilateral.transform.Find("Right").Find("Circle").position.y) / tempY0 - 0.5f * m_quadrilateralPrefab.transform.Find("Left").Find("0").GetComponent<Renderer>().bounds.size.y;
			   	
				// The top is the bottom length minus the left side's horizontal run plus the right
				// side's run. For example, bottom 4, a left side of 2 at 60 degrees (run 1) and a
				// right side of 2 at 120 degrees (run −1) give 4 − 1 − 1 = 2.
				m_posX0 = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x - m_posY * tempX + m_posY0 * tempX0;
			
				// For a trapezoid, the stored values are the top length and the right side length,
				// not the bottom and left.
				m_gvPosx= m_posX0;
				m_gvPosy = m_posY0;

			   	m_bottomScaleX = m_posX / m_bottomWidth;
				m_leftScaleX = m_posY / m_leftWidth;
				m_topScaleX = m_posX0 / m_topWidth;
				m_rightScaleX = m_posY0 / m_rightWidth;
	
				if (m_pos.y > m_quadrilateral.transform.Find("Left").Find("Circle").position.y) {
					// The outline is only redrawn when the pointer is right of the top corner
					// circle and the top length is not negative, so the top edge never turns
					// inside out.
					if (m_pos.x > m_quadrilateral.transform.Find("Top").Find("Circle").position.x && m_topScaleX >= 0) {
						m_quadrilateral.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_trapeAngle);
						m_quadrilateral.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
						
						m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
						m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
						m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
						m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1, 1);
						
						m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
						m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
						m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
						// The upper-left corner takes its x from the left side's run but its y
						// from the right side's rise. Upper-right gets the same rise, so both top
						// corners are raised by the same amount.
						m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("Circle").position.x + tempX * m_posY, m_quadrilateral.transform.Find("Left").Find("Circle").position.y + tempY0 * m_posY0, 0);
						m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x + tempX0 * m_posY0, m_quadrilateral.transform.Find("Right").Find("1").position.y + tempY0 * m_posY0, 0);
						
						m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
					}
				}
			}
		}
	}
	#endregion
	#region FSM Functions

    /// <summary>
    /// Loads the background sprite and the five prefabs the section builds from. LoadFont,
    /// InitGameVariables and BuildSectionUI all read these.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section4");
        m_choiceBorderPrefab = p_assetBundle.LoadAsset("Section4_ChoiceBorder") as GameObject;
        m_bgColliderPrefab = p_assetBundle.LoadAsset("Section4_BgCollider") as GameObject;
        m_quadrilateralPrefab = p_assetBundle.LoadAsset("Section4_Quadrilateral") as GameObject;
        m_consultPrefab = p_assetBundle.LoadAsset("Section4_Consult") as GameObject;
        m_randomQuadrilateralPrefab = p_assetBundle.LoadAsset("Section4_RandomQuadrilateral") as GameObject;
    }

    /// <summary>
    /// Gives each choice's Description text the shared Chinese font, setting both the TextMesh font
    /// and the renderer material because a TextMesh draws with its font's material. The change is
    /// made on the prefab, so every choice row instantiated later carries it.
    /// </summary>
    protected void LoadFont()
    {
        Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
        
        // 改变中文文本的字体
        for(int i = 0; i < m_choiceBorderPrefab.transform.childCount; i++)
        {
            m_choiceBorderPrefab.transform.GetChild(i).Find("Description").GetComponent<TextMesh>().font = defaultChineseFont;
            m_choiceBorderPrefab.transform.GetChild(i).Find("Description").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
        }
    }

	// 初始化游戏数据
	protected override void InitGameVariables() {
		// Draws one shape index per test up front, so redoing or rebuilding a test shows the same
		// shape.
		m_currentLevel = GameController.Instance.currentLevel;
		m_randomQuadNum= new int[m_maxTest];
		
		m_quadName = new string[m_maxTest];
		
		m_randomTriNum = new int[m_maxTest];
		m_triName = new string[m_maxTest];
		
		m_acuteNum = new int[m_maxTest];
		for(int i = 0; i < m_maxTest; i++) {
			// Random.Range with int bounds excludes the upper bound, so the index is always a
			// valid child position from 0 to childCount − 1.
			m_randomQuadNum[i] = UnityEngine.Random.Range(0, m_randomQuadrilateralPrefab.transform.childCount);
			
			// At level 0, the draw is repeated until it is not 0, so shape child "0" never appears
			// there.
			if (m_currentLevel == 0) {
				while(m_randomQuadNum[i] == 0) {
					m_randomQuadNum[i] = UnityEngine.Random.Range(0, m_randomQuadrilateralPrefab.transform.childCount);
				}
			}
			
			// A draw equal to the previous test's is discarded by stepping i back and redrawing
			// the same slot. Consecutive tests never share a shape, though non-adjacent repeats
			// are allowed.
			if (i != 0 && m_randomQuadNum[i] == m_randomQuadNum[i-1]) {
				i--;
				continue;
			}
		}
    }

	// 构建游戏场景
	protected override void BuildSectionUI() {
        // Builds the scene for m_randomQuadNum[m_currentTest]. NewTest calls it again after
        // destroying the previous objects, so everything here is created fresh each time.
        ChangeiOSConfirmButton(false);
		
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		
   	    p_player.transform.position = new Vector3(p_player.transform.position.x, -4.1f, 0);
		
		m_choiceBorder =  Instantiate(m_choiceBorderPrefab);
        m_choiceBorder.name = "ChoiceBorder";
		
        // At level 0 the Square choice is hidden and the other three are re-spaced at −2.4, 0 and
        // 2.4 across the row.
        if (m_currentLevel == 0) {
        	m_choiceBorder.transform.Find("Square").gameObject.SetActive(false);
    		m_choiceBorder.transform.Find("Rectangle").localPosition = new Vector3(-2.4f, 0, 0);
			m_choiceBorder.transform.Find("Rhombus").localPosition = new Vector3(0, 0, 0);
			m_choiceBorder.transform.Find("Trapezoid").localPosition = new Vector3(2.4f, 0, 0);
        }

		m_bgCollider =  Instantiate(m_bgColliderPrefab);
        m_bgCollider.name = "BgCollider";
		// The background collider stays off until MoveConsult, so a desktop press cannot trigger a
		// check before a choice is picked.
		m_bgCollider.SetActive(false);

		m_consult = Instantiate(m_consultPrefab);
        m_consult.name = "Consult";
		
		m_quadrilateral = Instantiate(m_quadrilateralPrefab);
        m_quadrilateral.name = "Quadrilateral";
        // The outline sits 0.2 above the holder and becomes its child, so it moves with the holder
        // in MoveConsult and is hidden with it.
        m_quadrilateral.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
        m_quadrilateral.transform.SetParent(m_consult.transform);
        m_consult.SetActive(false);
		
		m_randomQuadrilateral = Instantiate(m_randomQuadrilateralPrefab);
        m_randomQuadrilateral.name = "RandomQuadrilateral";
        m_randomQuadrilateral.transform.position = new Vector3(-3, 0, 0);
		// Only the current test's shape child is switched on.
		m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).gameObject.SetActive(true);
		
		// The target data comes from the first grandchild's name, split on underscores: name, left
		// angle, bottom length, rotation, then shape-specific fields. A name of the form
		// "Rectangle_90_2.5_30_1.5" gives left angle 90, bottom length 2.5, rotation 30 and left
		// length 1.5.
		string m_tempStr = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).GetChild(0).name;
		string[] m_splitStr = m_tempStr.Split('_');
		
		m_tri.name = m_splitStr[0];
		
		// Parsing with the invariant culture reads a decimal point the same way regardless of the
		// system locale.
		m_tri.m_leftAngle = float.Parse(m_splitStr[1], CultureInfo.InvariantCulture);
		m_tri.m_bottomLength = float.Parse(m_splitStr[2], CultureInfo.InvariantCulture);
		m_tri.m_rotateAngel = float.Parse(m_splitStr[3], CultureInfo.InvariantCulture);
		
		// A Square target needs three correct picks; Rectangle and Rhombus targets need one.
		if (m_tri.name == "Square") {
			m_clickIndex = 3;
			m_tri.m_leftLength = float.Parse(m_splitStr[4], CultureInfo.InvariantCulture);
		}
		
		if (m_tri.name == "Rectangle") {
			m_clickIndex = 1;
			m_tri.m_leftLength = float.Parse(m_splitStr[4], CultureInfo.InvariantCulture);
		}
		
		// Rhombus names carry no left length, so it is set equal to the bottom length.
		if (m_tri.name == "Rhombus") {
			m_clickIndex = 1;
			m_tri.m_leftLength = m_tri.m_bottomLength;
		}
		
		// Trapezoid names carry four more fields: left, top and right lengths, then the angle
		// MyAnimation turns into the expected right-side angle.
		if (m_tri.name == "Trapezoid") {
			m_tri.m_leftLength = float.Parse(m_splitStr[4], CultureInfo.InvariantCulture);
			m_tri.m_topLength = float.Parse(m_splitStr[5], CultureInfo.InvariantCulture);
			m_tri.m_rightLength = float.Parse(m_splitStr[6], CultureInfo.InvariantCulture);
			m_tri.m_angle = float.Parse(m_splitStr[7], CultureInfo.InvariantCulture);
		}
		
	}

	/// <summary>
	/// Routes pointer events. Picking a choice disables the row and starts MouseDown. A background
	/// press on desktop, or the confirm button on tablets, starts the MyAnimation check.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		
	 	// Checked before the base handler, so during animations even the shared buttons do
	 	// nothing.
	 	if (m_duringAnimation) {
            return;
        } 
		
		// During a pick, the return, info and gold buttons are swallowed before the base handler
		// sees them.
		if (m_controlRodo) {
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
				return;
			}
		}
		
		base.MouseActions(sender, eventString);
		
		// If the section is blocked after the base handler runs, section events are ignored.
		if (p_blocked) {
			return;
		}
		
		// Redo only works while no pick is in progress.
		if (sender == p_redo && eventString == "down" && !m_controlRodo) {
            // redo current test
            RedoCurrentTest();
        }
		
		// Choice buttons respond only at level 2 or below, and only for direct children of the
		// choice row.
		if (m_currentLevel <= 2 && sender.transform.parent == m_choiceBorder.transform) {
			
			// Desktop hover shows the choice's Enter highlight; tablets skip hover and show the
			// highlight on press instead.
			if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}

			if (eventString == "exit") {
				sender.transform.Find("Enter").gameObject.SetActive(false);
				if (ResourceManager.Instance.isTablet) {
					m_iosObj = null;
				}
			}

			// On tablets a press only highlights and remembers the choice, and the pick happens on
			// release. Sliding off first clears m_iosObj, so the release does nothing.
			if (ResourceManager.Instance.isTablet && eventString == "down")	{
				sender.transform.Find("Enter").gameObject.SetActive(true);
				m_iosObj = sender;
			}

			// A pick fires on a desktop press, or on a tablet release over the remembered choice.
			if ( (!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj) ) {
				// Counts picks so MyAnimation can tell whether more correct picks are still
				// needed.
				m_index++;
				m_controlRodo = true;
				
				if (ResourceManager.Instance.isTablet) {
					m_iosClick = sender;
				}
				
				// Dims every other choice's description to half-transparent white, but only where
				// that choice's sprite is still enabled. Choices already answered in this test
				// keep their colour. Trapezoid is dimmed without that test.
				switch(sender.name) {
                    case "Square":
                        if(m_choiceBorder.transform.Find("Rectangle").GetComponent<SpriteRenderer>().enabled) {
                            m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }
						if(m_choiceBorder.transform.Find("Rhombus").GetComponent<SpriteRenderer>().enabled) {
                            m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }
                        m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        break;
                    case "Rectangle":
						if(m_choiceBorder.transform.Find("Square").GetComponent<SpriteRenderer>().enabled) {
                            m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }
						if(m_choiceBorder.transform.Find("Rhombus").GetComponent<SpriteRenderer>().enabled) {
                            m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }
                        m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        break;
                    case "Rhombus":
						if(m_choiceBorder.transform.Find("Rectangle").GetComponent<SpriteRenderer>().enabled) {
                            m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }
						if(m_choiceBorder.transform.Find("Square").GetComponent<SpriteRenderer>().enabled) {
                            m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }
                        m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        break;
                    case "Trapezoid":
						if(m_choiceBorder.transform.Find("Rectangle").GetComponent<SpriteRenderer>().enabled) {
                            m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }
						if(m_choiceBorder.transform.Find("Rhombus").GetComponent<SpriteRenderer>().enabled) {
                            m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }
						if(m_choiceBorder.transform.Find("Square").GetComponent<SpriteRenderer>().enabled) {
                            m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
                        }
                        break;
				} 
				
				// All four choices are then disabled, so no second pick can start until
				// MyAnimation re-enables some of them.
				m_choiceBorder.transform.Find("Square").GetComponent<BoxCollider2D>().enabled = false;
				m_choiceBorder.transform.Find("Square").GetComponent<OnMouseAction>().enabled = false;
				m_choiceBorder.transform.Find("Square").GetComponent<SpriteRenderer>().enabled = false;
	          
				m_choiceBorder.transform.Find("Rectangle").GetComponent<BoxCollider2D>().enabled = false;
				m_choiceBorder.transform.Find("Rectangle").GetComponent<OnMouseAction>().enabled = false;
				m_choiceBorder.transform.Find("Rectangle").GetComponent<SpriteRenderer>().enabled = false;
				
				m_choiceBorder.transform.Find("Rhombus").GetComponent<BoxCollider2D>().enabled = false;
				m_choiceBorder.transform.Find("Rhombus").GetComponent<OnMouseAction>().enabled = false;
				m_choiceBorder.transform.Find("Rhombus").GetComponent<SpriteRenderer>().enabled = false;
				
				m_choiceBorder.transform.Find("Trapezoid").GetComponent<BoxCollider2D>().enabled = false;
				m_choiceBorder.transform.Find("Trapezoid").GetComponent<OnMouseAction>().enabled = false;
				m_choiceBorder.transform.Find("Trapezoid").GetComponent<SpriteRenderer>().enabled = false;
				
				MouseDown(sender);
			}
        }
		
		// On desktop, a press on the background collider confirms the drawn shape. Input, dragging
		// and redo are locked before the check starts.
		if (!ResourceManager.Instance.isTablet && sender.name == "BgCollider" && eventString == "down") {
			 m_duringAnimation = true;
			 m_controlUpdate = false;
			 m_controlRodo = true;
			 StartCoroutine(MyAnimation(sender));
		}
		
		// On tablets the confirm button plays that role, but only after a choice was picked; the
		// button is hidden again.
		if(ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down" && m_iosClick) {
            m_duringAnimation = true;
			 m_controlUpdate = false;
			 m_controlRodo = true;
			 ChangeiOSConfirmButton(false);
			 sender = m_iosClick;
			 StartCoroutine(MyAnimation(sender));
        } 
	}
	
	/// <summary>
	/// Prepares the measuring stage for a picked choice. The target shape is rotated to its stored
	/// angle and swapped for its White silhouette, and the holder is placed on it with the bar
	/// sized from the target's bottom length.
	/// </summary>
	protected void MouseDown(GameObject sender) {
		m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).eulerAngles = new Vector3(0, 0, m_tri.m_rotateAngel);
		m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject.SetActive(true);
	
		m_consult.SetActive(true);
		m_consult.transform.position = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).position;
		
		// Bar x scale is the bottom length over the bar's unscaled prefab width, times 7.01. For
		// example, a bottom length of 2 with a 1-unit prefab bar gives scale 14.02.
		m_consult.transform.Find("Square").Find("1").localScale = new Vector3(m_tri.m_bottomLength / m_consultPrefab.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x * 7.01f, 1, 1);
		// End piece "2" moves to the scaled bar's right end, read after the scale change.
		m_consult.transform.Find("Square").Find("2").position = new Vector3(m_consult.transform.Find("Square").Find("1").position.x + m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x, m_consult.transform.Find("Square").Find("2").position.y, 0);
		
		// The rest runs as a coroutine so the holder can animate before dragging is enabled.
		StartCoroutine(MoveConsult(sender));
	}
	
	/// <summary>
	/// After a 0.5 s pause, the holder slides to (2, −2) over 0.5 s. Dragging is enabled only after
	/// a further 0.55 s wait, so Update never measures against a moving outline.
	/// </summary>
	IEnumerator MoveConsult(GameObject m_sender) {
		yield return new WaitForSeconds(0.5f);

		iTween.MoveTo(m_consult, iTween.Hash("x",2, "y",-2, "time", 0.5f, "EaseType","linear"));
        
        yield return new WaitForSeconds(0.55f);
		
        m_quadrilateral.SetActive(true);

		m_controlUpdate = true;
		m_controlRodo = false;
			
		// The picked choice's name selects the Update and MyAnimation branch for this pick.
		m_description = m_sender.name;
		m_bgCollider.SetActive(true);

		// The confirm button is shown now that there is a shape to confirm.
		ChangeiOSConfirmButton(true);

	}
	
	/// <summary>
	/// Restarts the current test by clearing the result flag and rebuilding through NewTest, which
	/// keeps m_currentTest and so the same shape.
	/// </summary>
	private void RedoCurrentTest() {
        // 重置现在所进行的测试
        m_currentTestIsCorrect = false;

        NewTest();
    }

	/// <summary>
	/// Tears down the current test's objects, rebuilds the scene for m_currentTest, then releases
	/// the input locks.
	/// </summary>
	protected override void NewTest() {

        // 清除现存的图形和背景,构建新的一环
		
		Destroy(m_bgCollider);
		// Destroying the holder also removes the outline parented to it.
		Destroy(m_choiceBorder);
		Destroy(m_randomQuadrilateral);
		Destroy(m_consult);
		Destroy(m_tempQuad);
		
		// Pick counters reset so the rebuilt test starts with no picks made.
		m_index = 0;
		m_clickIndex = 0;

        BuildSectionUI();
		
		// The locks left by the previous pick are released only after the new scene exists.
		m_duringAnimation = false;
		m_controlRodo = false;
    }

    /// <summary>
    /// Forwards to the base-class version; Finish calls this on a wrong answer.
    /// </summary>
    private void UpdatePlayerOnFailure() {
    	base.UpdatePlayerOnFailure();
    }
	
	/// <summary>
	/// Reports the result. A correct answer advances m_currentTest and reports progress; a wrong
	/// one reports failure without advancing.
	/// </summary>
	private void Finish() {
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            // Progress after this test; the third correct answer gives 3 / 7 ≈ 0.43. The float
            // casts avoid integer division, which would give 0.
            float percentageDone = (float)(m_currentTest) / (float)(m_maxTest);

            // update player and stars
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentageDone);
            
        } else {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

	#endregion
	
	#region Action Command Functions

	/// <summary>
	/// Waits one second, then ends the test through OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1.0f);
		
        OnTestFinished();
    }
	
	/// <summary>
	/// Success sequence: the White silhouette slides to the outline and changes colour. It is then
	/// grouped under the holder and faded out before Finish records the success.
	/// </summary>
	private IEnumerator CorrectAnimation() {

		iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x",2, "y",-1.8f, "time", 0.5f, "EaseType","linear"));
		
		yield return new WaitForSeconds(0.5f);
		
		m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Vector4(0.39215686f, 0.23529412f, 0, 1);
		
		yield return new WaitForSeconds(0.3f);
		
		m_randomQuadrilateral.transform.SetParent(m_consult.transform);
		
		// Alpha goes to 0 over 0.5 s, and the following wait lets the fade complete before Finish
		// runs.
		iTween.ColorTo(m_consult, iTween.Hash("a",0, "time", 0.5f, "EaseType","linear"));
		
		yield return new WaitForSeconds(0.5f);

        m_currentTestIsCorrect = true;
		Finish();

     }
     
     /// <summary>
     /// Failure sequence: the silhouette slides to the outline, turns red and drops to y −5.35. The
     /// middle beacon is then placed beside where it landed, and Finish records the failure.
     /// </summary>
     IEnumerator ErrorAnimation() {
		
		iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x",2, "y",-1.8f, "time", 0.5f, "EaseType","linear"));
		
		// Waits 0.55 s, slightly longer than the 0.5 s move, so the colour change follows the
		// silhouette's arrival.
		yield return new WaitForSeconds(0.55f);
		
		m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = Color.red;
		
		iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("y",-5.35f, "time", 0.8f, "EaseType","linear"));
		
		yield return new WaitForSeconds(0.8f);
		
		m_currentTestIsCorrect = false;
		// The beacon goes 0.5 to the right of the silhouette's final x, at y 0.
		p_beaconMiddle.transform.position = new Vector3(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").position.x + 0.5f, 0 ,0);
		
		Finish();
     }
     
     /// <summary>
     /// After a 0.5 s pause, checks the drawn outline against the target. Each branch recomputes
     /// the lengths the target implies and compares them with the m_gv values (within 0.15 for
     /// lengths, 10 degrees for angles). Targets named Otherquadrilateral0 to 5 are rejected. On a
     /// match, the outline snaps to the exact shape before the next step.
     /// </summary>
     IEnumerator MyAnimation(GameObject m_sender) {

		yield return new WaitForSeconds(0.5f);
		
		float m_bottomLength = 0;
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
		
		
		if (m_description == "Square") {
			m_bottomWidth = m_leftWidth = m_topWidth = m_rightWidth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;

			// The expected side is the target's bottom length less half an end piece.
			m_posX = m_posY = m_tri.m_bottomLength - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
			
			// A square passes when the drawn side is within 0.15 of the expected side, the
			// target's left length is too, and its left angle is exactly 90.
			if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_tri.m_leftLength - m_posY < 0.15f && m_tri.m_leftLength - m_posY > -0.15f && m_tri.m_leftAngle == 90 && m_tri.name != "Otherquadrilateral0" && m_tri.name != "Otherquadrilateral1" && m_tri.name != "Otherquadrilateral2" && m_tri.name != "Otherquadrilateral3" && m_tri.name != "Otherquadrilateral4" && m_tri.name != "Otherquadrilateral5") {
				m_bottomScaleX = m_posX / m_bottomWidth;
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

				// Runs when fewer correct picks have been made than the target needs. For a Square
				// target (m_clickIndex 3), the first and second correct picks have m_index 1 and
				// 2, so the scene resets for another pick. The third has m_index 3 and goes to
				// CorrectAnimation.
				if (m_index < m_clickIndex) {
					iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x",2, "y",-1.8f, "time", 0.5f, "EaseType","linear"));
		        
			        yield return new WaitForSeconds(0.5f);
			        
					m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Vector4(0.39215686f, 0.23529412f, 0, 1);
					
					yield return new WaitForSeconds(0.3f);
					
					m_randomQuadrilateral.transform.SetParent(m_consult.transform);
					
					iTween.ColorTo(m_consult, iTween.Hash("a",0, "time", 0.5f, "EaseType","linear"));
		
				 	yield return new WaitForSeconds(0.5f);
				 	// The outline and shape are destroyed and rebuilt below rather than reset in
				 	// place, so the next pick starts from unscaled parts.
				 	Destroy(m_randomQuadrilateral);
					Destroy(m_quadrilateral);

					// Choices dimmed at the last pick have red 1, so they differ from m_myColor
					// and are re-enabled and recoloured. A choice whose description already has
					// m_myColor's red stays disabled. This branch's own choice is not checked and
					// stays disabled.
					Vector4 m_myColor = new Vector4(0.41960784f, 0.22352941f, 0, 1);

					if ( m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x ) {
					    m_choiceBorder.transform.Find("Rectangle").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Rectangle").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Rectangle").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color = new Vector4(0.41960784f, 0.22352941f, 0, 1);
					}

					if ( m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x ) {
					    m_choiceBorder.transform.Find("Rhombus").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Rhombus").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Rhombus").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color = new Vector4(0.41960784f, 0.22352941f, 0, 1);
					}
					
					// Trapezoid is re-enabled unconditionally.
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<SpriteRenderer>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<BoxCollider2D>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<OnMouseAction>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(0.41960784f, 0.22352941f, 0, 1);
					
					// Rebuilt as in BuildSectionUI. The holder's alpha is restored to 1 at once
					// before hiding it, so it is visible when the next pick shows it.
					m_quadrilateral = Instantiate(m_quadrilateralPrefab);
			        m_quadrilateral.name = "Quadrilateral";
			        m_quadrilateral.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
			        m_quadrilateral.transform.SetParent(m_consult.transform);
			        iTween.ColorTo(m_consult, iTween.Hash("a",1, "time", 0));
					m_consult.SetActive(false);
					
					// Uses the same shape index as before, since m_currentTest has not changed.
					m_randomQuadrilateral = Instantiate(m_randomQuadrilateralPrefab);
			        m_randomQuadrilateral.name = "RandomQuadrilateral";
			        m_randomQuadrilateral.transform.position = new Vector3(-3, 0, 0);
					m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).gameObject.SetActive(true);
					
					string m_tempStr = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).GetChild(0).name;
					string[] m_splitStr = m_tempStr.Split('_');
					
					// Only the first four fields are re-read. The other m_tri fields and
					// m_clickIndex keep their values, which come from the same shape.
					m_tri.name = m_splitStr[0];
					
					m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
					m_tri.m_bottomLength = float.Parse(m_splitStr[2]);
					m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
					
					// Input is unlocked and the background collider hidden. m_controlUpdate stays
					// off until the next pick's MoveConsult.
					m_duringAnimation = false;
					m_controlRodo = false;

					m_bgCollider.SetActive(false);		    
				}
				else
					StartCoroutine(CorrectAnimation());
			}
			else
				StartCoroutine(ErrorAnimation());
		}
		
		// Rectangle check: the expected width and height are the target's bottom and left lengths,
		// each less one full end piece.
		if (m_description == "Rectangle") {
			m_bottomWidth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_leftWidth = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;

			m_topWidth = m_bottomWidth;
			m_rightWidth = m_leftWidth;
			
			m_posX = m_tri.m_bottomLength - 1 * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
			m_posY = m_tri.m_leftLength - 1 * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;

			m_bottomScaleX = m_posX / m_bottomWidth;
			m_leftScaleX = m_posY / m_leftWidth;
			m_topScaleX = m_bottomScaleX;
			m_rightScaleX = m_leftScaleX;
			
			// Both drawn lengths must be within 0.15 of the expected ones, and the target's left
			// angle must be exactly 90. With an expected width of 2.5, a drawn 2.6 passes and 2.7
			// fails.
			if (m_gvPosx - m_posX > -0.15f && m_gvPosx - m_posX < 0.15f && m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_tri.m_leftAngle == 90 && m_tri.name != "Otherquadrilateral0" && m_tri.name != "Otherquadrilateral1" && m_tri.name != "Otherquadrilateral2" && m_tri.name != "Otherquadrilateral3" && m_tri.name != "Otherquadrilateral4" && m_tri.name != "Otherquadrilateral5") {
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
			
				// Same multi-pick handling as the Square branch. For a Rectangle target
				// m_clickIndex is 1, so its single pick goes straight to CorrectAnimation.
				if (m_index < m_clickIndex) {
					iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x",2, "y",-1.8f, "time", 0.5f, "EaseType","linear"));
			        
			        yield return new WaitForSeconds(0.5f);
			        
					m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Vector4(0.39215686f, 0.23529412f, 0, 1);
					
					yield return new WaitForSeconds(0.3f);
					
					m_randomQuadrilateral.transform.SetParent(m_consult.transform);
					
					iTween.ColorTo(m_consult, iTween.Hash("a",0, "time", 0.5f, "EaseType","linear"));
		
				 	yield return new WaitForSeconds(0.5f);
				 	Destroy(m_randomQuadrilateral);
					Destroy(m_quadrilateral);

					Vector4 m_myColor = new Vector4(0.41960784f, 0.22352941f, 0, 1);
					
					if ( m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x ) {
					    m_choiceBorder.transform.Find("Square").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Square").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Square").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color = new Vector4(0.41960784f, 0.22352941f, 0, 1);
					}
					
					if ( m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x ) {
					    m_choiceBorder.transform.Find("Rhombus").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Rhombus").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Rhombus").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color = new Vector4(0.41960784f, 0.22352941f, 0, 1);
					}
					
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<SpriteRenderer>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<BoxCollider2D>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<OnMouseAction>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(0.41960784f, 0.22352941f, 0, 1);
					
					m_quadrilateral = Instantiate(m_quadrilateralPrefab);
			        m_quadrilateral.name = "Quadrilateral";
			        m_quadrilateral.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
			        m_quadrilateral.transform.SetParent(m_consult.transform);
					iTween.ColorTo(m_consult, iTween.Hash("a",1, "time", 0));
					m_consult.SetActive(false);
					
					m_randomQuadrilateral = Instantiate(m_randomQuadrilateralPrefab);
			        m_randomQuadrilateral.name = "RandomQuadrilateral";
			        m_randomQuadrilateral.transform.position = new Vector3(-3, 0, 0);
					m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).gameObject.SetActive(true);
					
					string m_tempStr = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).GetChild(0).name;
					string[] m_splitStr = m_tempStr.Split('_');
					
					m_tri.name = m_splitStr[0];
					
					m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
					m_tri.m_bottomLength = float.Parse(m_splitStr[2]);
					m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
					
					m_duringAnimation = false;
					m_controlRodo = false;

					m_bgCollider.SetActive(false);		    
				}
				else
					StartCoroutine(CorrectAnimation());
			}
			else
				StartCoroutine(ErrorAnimation());
			}
		
		// Rhombus check: the side length comes from the reference bar as in Update, and the
		// expected angle is the target's left angle folded into 0 to 180.
		if (m_description == "Rhombus") {
			
			m_bottomWidth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_rightWidth = m_leftWidth = m_topWidth = m_bottomWidth;
			
			m_posX = m_posY = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
			
			m_bottomScaleX = m_posX / m_bottomWidth;
			m_rightScaleX = m_leftScaleX = m_topScaleX = m_bottomScaleX;
			
			float m_angle = m_tri.m_leftAngle;
			float tempX = 0;
			float tempY = 0;
			
			// A target left angle of −60, for example, becomes 120.
			if (m_angle < 0) {
				m_angle = 180f + m_angle;
			}
			
			if (m_angle < 90) {
				tempX = Mathf.Cos(m_angle * Mathf.Deg2Rad);
				tempY = Mathf.Sin(m_angle * Mathf.Deg2Rad);
			} else {
				tempX = -Mathf.Sin((m_angle - 90) * Mathf.Deg2Rad);
				tempY = Mathf.Cos((m_angle - 90) * Mathf.Deg2Rad);
			}
			
			// Passes when the drawn angle is within 10 degrees of the target's and the target's
			// left length is within 0.15 of the bar-based side. A target angle of 60 accepts drawn
			// angles above 50 and below 70.
			if (m_gvAngle - m_angle > -10 && m_gvAngle - m_angle < 10 && m_tri.m_leftLength - m_posY < 0.15f && m_tri.m_leftLength - m_posY > -0.15f && m_tri.name != "Otherquadrilateral0" && m_tri.name != "Otherquadrilateral1" && m_tri.name != "Otherquadrilateral2" && m_tri.name != "Otherquadrilateral3" && m_tri.name != "Otherquadrilateral4" && m_tri.name != "Otherquadrilateral5") {
				m_quadrilateral.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_angle);
                m_quadrilateral.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
                
                m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
                m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
                m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
                m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1, 1);
                
                m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
                m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("Circle").position.x + tempX * m_posX, m_quadrilateral.transform.Find("Left").Find("Circle").position.y + tempY * m_posY, 0);
                m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x + tempX * m_posX, m_quadrilateral.transform.Find("Right").Find("1").position.y + tempY * m_posY, 0);
                
                m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
			
				// Same reset path as the Square branch: another correct pick is needed only while
				// m_clickIndex exceeds the picks made so far.
				if (m_index < m_clickIndex) {
					iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x",2, "y",-1.8f, "time", 0.5f, "EaseType","linear"));
			        
			        yield return new WaitForSeconds(0.5f);
			        
					m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Vector4(0.39215686f, 0.23529412f, 0, 1);
					
					yield return new WaitForSeconds(0.3f);
					
					m_randomQuadrilateral.transform.SetParent(m_consult.transform);
					
					iTween.ColorTo(m_consult, iTween.Hash("a",0, "time", 0.5f, "EaseType","linear"));
		
				 	yield return new WaitForSeconds(0.5f);
				 	Destroy(m_randomQuadrilateral);
					Destroy(m_quadrilateral);

					Vector4 m_myColor = new Vector4(0.41960784f, 0.22352941f, 0, 1);
					
					if ( m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x ) {
					    m_choiceBorder.transform.Find("Square").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Square").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Square").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color = new Vector4(0.41960784f, 0.22352941f, 0, 1);
					}
					
					if ( m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x ) {
					    m_choiceBorder.transform.Find("Rectangle").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Rectangle").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Rectangle").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color = new Vector4(0.41960784f, 0.22352941f, 0, 1);
					}
					
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<SpriteRenderer>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<BoxCollider2D>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<OnMouseAction>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(0.41960784f, 0.22352941f, 0, 1);
					
					m_quadrilateral = Instantiate(m_quadrilateralPrefab);
			        m_quadrilateral.name = "Quadrilateral";
			        m_quadrilateral.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
			        m_quadrilateral.transform.SetParent(m_consult.transform);
			        iTween.ColorTo(m_consult, iTween.Hash("a",1, "time", 0));
					m_consult.SetActive(false);
					
					m_randomQuadrilateral = Instantiate(m_randomQuadrilateralPrefab);
			        m_randomQuadrilateral.name = "RandomQuadrilateral";
			        m_randomQuadrilateral.transform.position = new Vector3(-3, 0, 0);
					m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).gameObject.SetActive(true);
					
					string m_tempStr = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).GetChild(0).name;
					string[] m_splitStr = m_tempStr.Split('_');
					
					m_tri.name = m_splitStr[0];
					
					m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
					m_tri.m_bottomLength = float.Parse(m_splitStr[2]);
					m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
					
					m_duringAnimation = false;
					m_controlRodo = false;

					m_bgCollider.SetActive(false);			    
				}
				else
					StartCoroutine(CorrectAnimation());
				}
			else
				StartCoroutine(ErrorAnimation());
		}
		
		// Trapezoid check: the expected right-side angle is derived from the target's stored
		// angle, and the drawn right side's length and angle are compared against it.
		if (m_description == "Trapezoid") {
			m_bottomWidth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_leftWidth = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
			m_topWidth = m_quadrilateralPrefab.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_rightWidth = m_quadrilateralPrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y;
			
			// The expected right-side angle is 180 minus the target angle minus 2.2. A target
			// angle of 60 gives 117.8, so drawn angles strictly between 107.8 and 127.8 pass.
			float m_angle = 180 - m_tri.m_angle - 2.2f;
			float tempX = 0;
			float tempY = 0;
			
			float tempX0 = 0;
			float tempY0 = 0;
			
			float m_posX0 = 0;
			float m_posY0 = 0;
			
			if (m_angle < 0) {
				m_angle = 180f + m_angle;
			}
			
			// Direction vectors as in Update, with the left side using m_trapeAngle from the last
			// Update frame.
			if (m_angle < 90) {
				tempX = Mathf.Cos(m_trapeAngle * Mathf.Deg2Rad);
				tempY = Mathf.Sin(m_trapeAngle * Mathf.Deg2Rad);
				tempX0 = Mathf.Cos(m_angle * Mathf.Deg2Rad);
				tempY0 = Mathf.Sin(m_angle * Mathf.Deg2Rad);
			} else {
				tempX = -Mathf.Sin((m_trapeAngle - 90) * Mathf.Deg2Rad);
				tempY = Mathf.Cos((m_trapeAngle - 90) * Mathf.Deg2Rad);
				tempX0 = -Mathf.Sin((m_angle - 90) * Mathf.Deg2Rad);
				tempY0 = Mathf.Cos((m_angle - 90) * Mathf.Deg2Rad);
			}
			
			// Snap lengths: the bottom comes from the bar less one end piece, and the other sides
			// come straight from the target data.
			m_posX = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 1 * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
		    m_posY = m_tri.m_leftLength;
		    m_posX0 = m_tri.m_topLength;
		    m_posY0 = m_tri.m_rightLength;
		
		   	m_bottomScaleX = m_posX / m_bottomWidth;
			m_leftScaleX = m_posY / m_leftWidth;
			m_topScaleX = m_posX0 / m_topWidth;
			m_rightScaleX = m_posY0 / m_rightWidth;
			
			// Only targets named exactly Trapezoid can pass. The drawn right side must be within
			// 0.15 of the target's right length, with its angle within 10 degrees.
			if (m_gvPosy - m_posY0 > -0.15f && m_gvPosy - m_posY0 < 0.15f && m_gvAngle - m_angle > -10f && m_gvAngle - m_angle < 10f && m_tri.name == "Trapezoid" && m_tri.name != "Otherquadrilateral0" && m_tri.name != "Otherquadrilateral1" && m_tri.name != "Otherquadrilateral2" && m_tri.name != "Otherquadrilateral3" && m_tri.name != "Otherquadrilateral4" && m_tri.name != "Otherquadrilateral5") {
				m_quadrilateral.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_trapeAngle);
                m_quadrilateral.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
                
                m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
				m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
				m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
				m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1, 1);
				
				m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
				m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
				m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
				m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("Circle").position.x + tempX * m_posY, m_quadrilateral.transform.Find("Left").Find("Circle").position.y + tempY0 * m_posY0, 0);
				m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x + tempX0 * m_posY0, m_quadrilateral.transform.Find("Right").Find("1").position.y + tempY0 * m_posY0, 0);
				
				m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
				
				// There is no multi-pick path here: a trapezoid match always goes to
				// CorrectAnimation.
				StartCoroutine(CorrectAnimation());
			} else {
				StartCoroutine(ErrorAnimation());
			}
		}
	}

    #endregion

    /// <summary>
    /// Target shape data, parsed from the shape child's name in BuildSectionUI and MyAnimation.
    /// </summary>
    private struct m_triStruct {
	    /// <summary>
	    /// First name segment. The checks reject Otherquadrilateral0 to 5, and the Trapezoid check
	    /// requires exactly "Trapezoid".
	    /// </summary>
	    public string name;
	   	/// <summary>
	   	/// Angle of the target's left side in degrees; the Square and Rectangle checks require
	   	/// exactly 90.
	   	/// </summary>
	   	public float m_leftAngle;
	   	public float m_bottomLength;
	   	public float m_leftLength;
	   	/// <summary>
	   	/// Rotation that MouseDown applies to the shown shape.
	   	/// </summary>
	   	public float m_rotateAngel;
	   	/// <summary>
	   	/// Trapezoid targets only: source of the expected right-side angle in MyAnimation.
	   	/// </summary>
	   	public float m_angle;
	   	public float m_rightLength;
		public float m_topLength;
		public int m_clickIndex;
   	}
	/// <summary>
	/// Current target. Because this is a struct field, its members are written in place.
	/// </summary>
	private m_triStruct m_tri;
}
