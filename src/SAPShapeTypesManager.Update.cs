/*
 * Each frame, while m_controlUpdate is set and p_blocked is false, the pointer position becomes a
 * world point and one of two prebuilt figures, m_quadrilateral or m_triangle, is reshaped so its
 * sides follow it. The string m_description picks the branch: five quadrilateral kinds and five
 * triangle kinds. Each branch derives side lengths and angles from the pointer, from prefab child
 * sizes and from the width of m_consult's Square/1 renderer. A side is a group whose "1" child is
 * stretched through its x localScale and whose "2" child is moved to the stretched end, after
 * which the Right and Top groups are re-anchored to the corners just found. The derived angles and
 * lengths are also written to m_gvAngle, m_gvLeftAngle, m_gvPosx and m_gvPosy, fields shared
 * across this partial class.
 */
using UnityEngine;
using Vectrosity;

public partial class SAPShapeTypesManager : SectionManager {

	
	/// <summary>
	/// Runs once per frame as a Unity message. At most one m_description branch can match, since
	/// each one compares against a different literal.
	/// </summary>
	void Update () {
		
		if (m_controlUpdate && p_blocked == false) {
			Camera fingerCam = Camera.main;

			// The negated camera z is passed as the distance in front of the camera. With the
			// camera on the negative z axis looking toward +z, the world point lands on z = 0.
			// Only dot.x and dot.y are read below.
			Vector3 dot =fingerCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
			// Per-frame scratch values. In several branches b, l, t and r first hold unscaled
			// prefab side lengths and are later overwritten with scale factors.
			float unitLenth = 0;
			float l = 0;
			float r = 0;
			float b = 0;
			float t = 0;
			float lFillOff = 0;
			float bFillOff = 0;
			float xOff = 0;
			float yOff = 0;
			float angle = 0;
			float posx = 0;
			float posy = 0;
		
			// On tablets, a pointer above world y 4.5 skips the whole frame, so the figure and the
			// m_gv fields keep their previous values.
			if(ResourceManager.Instance.isTablet){
				if(dot.y>4.5f)
					return;
			}
			
			// Square: one length, the pointer's x distance from the left corner circle, sets all
			// four sides, so only horizontal pointer movement matters.
			if (m_description == "Square") {
				
				// unitLenth is the prefab's unscaled bottom segment width. Dividing a world length
				// by it gives the localScale x that makes a segment that long.
				unitLenth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
				
				b = t = l = r = unitLenth;
				
				lFillOff = dot.x - m_quadrilateral.transform.Find("Left").Find("Circle").position.x;
				
				
				// Example: left circle at x 0, dot.x 3 and a child "0" width of 0.4 give lFillOff
				// 3 and posx 3 - 0.6 = 2.4. With unitLenth 1, every side scales to 2.4.
				posx = lFillOff - 1.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
				posy = posx;		
				
				// A square always reports 90 degrees, and posy copies posx because all sides are
				// equal.
				m_gvAngle = 90f;
				m_gvPosx =posx;
				m_gvPosy = posy;
			
				// The figure changes only while the pointer is above and to the right of the left
				// corner circle. Otherwise the m_gv fields still update, but the drawn shape stays
				// as it was.
				if (dot.x > m_quadrilateral.transform.Find("Left").Find("Circle").position.x) {
					if (dot.y > m_quadrilateral.transform.Find("Left").Find("Circle").position.y) {
						bFillOff = posx/unitLenth;
						
						// Scaling must come first, because each following step reads the Renderer
						// bounds of the rescaled "1" children to find where they now end.
						m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3 (bFillOff,1,1);
						m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3 (bFillOff,1,1);
						m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3 (bFillOff,1,1);
						m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3 (bFillOff,1,1);
	
						// Bottom's "2" child moves to the right end of the stretched bottom
						// segment and keeps its own y. The Right group is then placed on that same
						// corner so the right side starts there.
						m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x	,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0);
						m_quadrilateral.transform.Find("Right").position = new Vector3 (m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x	,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0);
						m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x	,m_quadrilateral.transform.Find("Top").Find("2").position.y,0);
						
						// Left and Right "2" children go to the top of their vertical segments,
						// using bounds height. This runs after the Right group has moved, because
						// Right/1's world position moves with its parent.
						m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Left").Find("1").position.x	,m_quadrilateral.transform.Find("Left").Find("1").position.y + m_quadrilateral.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y,0);
						m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Right").Find("1").position.x	,m_quadrilateral.transform.Find("Right").Find("1").position.y + m_quadrilateral.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y,0);
						
						// Top is anchored last, on the left side's upper end, so it depends on the
						// Left "2" position set just above.
						m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
					}
				}
				

			}
			
			// Rectangle: the width follows the pointer's x distance and the height its y distance
			// from the left corner circle. Each is reduced by 1.5 times the width of the prefab's
			// bottom "0" child.
			if (m_description == "Rectangle") {
				
				unitLenth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
				// l is the unscaled left segment height, the divisor that turns the vertical
				// length into a scale factor.
				l = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
				
				m_gvAngle = 90f;
				
				b = t = unitLenth;
				l = r = l;
			
				lFillOff = dot.x - m_quadrilateral.transform.Find("Left").Find("Circle").position.x;
				lFillOff = lFillOff - 1.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
					
				// Example: corner circle at (0,0), dot (3,2) and a "0" width of 0.4 give a width
				// of 3 - 0.6 = 2.4 and a height of 2 - 0.6 = 1.4. With unit sizes of 1, bottom and
				// top scale to 2.4 and the sides to 1.4.
				float l2FillOff = dot.y - m_quadrilateral.transform.Find("Left").Find("Circle").position.y;
				l2FillOff = l2FillOff - 1.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
				posx = lFillOff;
				posy = l2FillOff;
				
				m_gvPosx = posx;
				m_gvPosy = posy;
				
				if (dot.x > m_quadrilateral.transform.Find("Left").Find("Circle").position.x) {
					if (dot.y > m_quadrilateral.transform.Find("Left").Find("Circle").position.y) {
						// bFillOff scales the horizontal sides. lFillOff, reused here as a factor,
						// scales the vertical sides.
						bFillOff = posx/unitLenth;
						lFillOff = l2FillOff/l;
						b = bFillOff;
						t = lFillOff;
						
						m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3 (bFillOff,1,1);
						m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3 (lFillOff,1,1);
						m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3 (lFillOff,1,1);
						m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3 (bFillOff,1,1);	
						
						// The same order as for the square follows: bottom end, Right group, top
						// end, then the vertical ends and finally the Top anchor.
						m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x	,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0);
						m_quadrilateral.transform.Find("Right").position = new Vector3 (m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x	,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0);
						m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x	,m_quadrilateral.transform.Find("Top").Find("2").position.y,0);
						
						m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Left").Find("1").position.x	,m_quadrilateral.transform.Find("Left").Find("1").position.y + m_quadrilateral.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y,0);
						m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Right").Find("1").position.x	,m_quadrilateral.transform.Find("Right").Find("1").position.y + m_quadrilateral.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y,0);
						
						m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
						
						
					}
				}
		
		
			}
			
			// Rhombus: the side length does not follow the pointer. It is fixed at the width of
			// m_consult's Square/1 renderer less half the bottom "0" width, and only the lean
			// angle tracks the pointer.
			if (m_description == "Rhombus") {
				
				unitLenth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
				
				l = t = b = r = unitLenth;	
				

				
				float yppFillOff = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x;
	
				yppFillOff = yppFillOff - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
				
	
				
				lFillOff = yppFillOff;

				bFillOff = lFillOff;
				
				posx = lFillOff; 
				posy = bFillOff;	
				
				m_gvPosx = posx;
				m_gvPosy = posy;
				
				// posx1 turns that fixed length into one scale factor, which all four sides share.
				float posx1 = lFillOff/unitLenth;
				
				l = posx1;
				b = posx1;
				r = posx1;
				t = posx1;
				
				// The rhombus is reshaped only when the pointer is above the left corner circle.
				if (dot.y > m_quadrilateral.transform.Find("Left").Find("Circle").position.y) {
					float lengthDis = dot.y - m_quadrilateral.transform.Find("Left").position.y;
					// Atan of dy/dx lies between -90 and 90 degrees. Adding 180 to a negative
					// result maps a pointer up and to the left onto 90 to 180; for example, dy 1
					// and dx -1 give -45 and then 135. A positive dy over a zero dx yields
					// +Infinity in float division, and Atan returns 90.
					angle = Mathf.Atan (lengthDis/ (dot.x - m_quadrilateral.transform.Find("Left").position.x))* Mathf.Rad2Deg;
					float cosAngle = 0;
					float sinAngle = 0;
					
					if(angle<0)
						angle  =180+angle;
					// Both branches give the cosine and sine of angle, since cos a = -sin(a - 90)
					// and sin a = cos(a - 90). For example, 120 degrees gives -sin 30 = -0.5 and
					// cos 30 = 0.866.
					if (angle<90) {
						cosAngle = Mathf.Cos(angle*Mathf.Deg2Rad);
						sinAngle = Mathf.Sin(angle*Mathf.Deg2Rad);
					} else {
						cosAngle = -Mathf.Sin((angle-90)*Mathf.Deg2Rad);
						sinAngle = Mathf.Cos((angle-90)*Mathf.Deg2Rad);
					}
					m_gvAngle = angle;
		
					// Left turns to the pointer direction, and Right takes angle - 90.
					m_quadrilateral.transform.Find("Left").localEulerAngles = new Vector3(0,0,angle);				
					m_quadrilateral.transform.Find("Right").localEulerAngles = new Vector3(0,0,angle-90);		

					m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3 (posx1,1,1);
					m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3 (posx1,1,1);
					m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3 (posx1,1,1);
					m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3 (posx1,1,1);	
					
					m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x	,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0);
					m_quadrilateral.transform.Find("Right").position = new Vector3 (m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x	,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0);
					m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x	,m_quadrilateral.transform.Find("Top").Find("2").position.y,0);

					
					// The slanted ends are placed by walking the fixed side length along the
					// pointer direction, from the left corner circle and from Right/1. lFillOff
					// and bFillOff are equal here, so both components use the same length.
					m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Left").Find("Circle").position.x + cosAngle*lFillOff	,m_quadrilateral.transform.Find("Left").Find("Circle").position.y + sinAngle*bFillOff,0);
					m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Right").Find("1").position.x + cosAngle*lFillOff	,m_quadrilateral.transform.Find("Right").Find("1").position.y + sinAngle*bFillOff,0);
					
					m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
				}
			}
			
			// Trapezoid: the left side keeps the angle m_trapeAngle, copied from
			// m_tri.m_leftAngle. The right side turns toward the pointer about the Right group,
			// and the top takes whatever length closes the figure at the pointer's height.
			if (m_description == "Trapezoid") {
				
				// These are the unscaled prefab lengths of all four sides, later used as divisors
				// to turn world lengths into scale factors.
				b = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
				l = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
				t = m_quadrilateralPrefab.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x;
				r = m_quadrilateralPrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y;
				
				
				m_trapeAngle = m_tri.m_leftAngle;
				
				float lengthDis = dot.y - m_quadrilateral.transform.Find("Right").position.y;
				angle = Mathf.Atan (lengthDis/ (dot.x - m_quadrilateral.transform.Find("Right").position.x))* Mathf.Rad2Deg;
				float cosAngle = 0;
				float sinAngle = 0;
				float cosAngle1 = 0;
				float sinAngle1 = 0;
				
				if(angle<0)
					angle  =180+angle;
				
				// When m_trapeAngle is exactly 90 and the right angle lies strictly between 89 and
				// 91, the right angle is pushed 2 degrees further from 90. So 89.5 becomes 87.5,
				// while 90 and 90.5 become 92 and 92.5, and the right side is never within a
				// degree of vertical next to a vertical left side.
				if (m_trapeAngle == 90 && angle > 89 && angle < 91)
				{
					if (angle < 90)
					{
						angle = angle - 2;
					} else {
						angle = angle + 2;
					}
				}
					
				m_gvAngle = angle;
				
				// The test reads angle while the first pair is computed from m_trapeAngle. Because
				// both forms are identities, cosAngle and sinAngle are the cosine and sine of
				// m_trapeAngle, and cosAngle1 and sinAngle1 those of angle, whichever branch runs.
				if (angle<90) {
					cosAngle = Mathf.Cos(m_trapeAngle*Mathf.Deg2Rad);
					sinAngle = Mathf.Sin(m_trapeAngle*Mathf.Deg2Rad);
					
					
					 cosAngle1 = Mathf.Cos(angle*Mathf.Deg2Rad);
					 sinAngle1 = Mathf.Sin(angle*Mathf.Deg2Rad);
				} else {
					cosAngle = -Mathf.Sin((m_trapeAngle-90)*Mathf.Deg2Rad);
					sinAngle = Mathf.Cos((m_trapeAngle-90)*Mathf.Deg2Rad);
					
					cosAngle1 = -Mathf.Sin((angle-90)*Mathf.Deg2Rad);
					 sinAngle1 = Mathf.Cos((angle-90)*Mathf.Deg2Rad);
				}
				
				// yppFillOff, the base length, is m_consult's Square/1 width less half the bottom
				// "0" width. The same width without that reduction is read again below as
				// baseLength.
				float yppFillOff = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x;
	
				yppFillOff = yppFillOff - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
				
				// x is the slant length the left side needs to climb from its corner circle to the
				// pointer's height: the rise divided by sinAngle, minus 1.5 times the left "0"
				// height. For example, a rise of 2 at m_trapeAngle 90 gives 2 before the
				// reduction.
				float x = (dot.y - m_quadrilateral.transform.Find("Left").Find("Circle").position.y)/sinAngle;

				x = x - 1.5f*m_quadrilateralPrefab.transform.Find("Left").Find("0").GetComponent<Renderer>().bounds.size.y;
				
				// x1FillOff is the matching slant length for the right side, measured from the
				// right corner circle along angle. It is reduced by only half the left "0" height.
				float x1FillOff = dot.y - m_quadrilateral.transform.Find("Right").Find("Circle").position.y;
				x1FillOff = x1FillOff/sinAngle1;

				x1FillOff = x1FillOff - 0.5f*m_quadrilateralPrefab.transform.Find("Left").Find("0").GetComponent<Renderer>().bounds.size.y;
				
				float baseLength = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x;
				// The top length is the base, minus how far the left side leans right
				// (x*cosAngle), plus how far the right side leans right (x1FillOff*cosAngle1).
				// Example: baseLength 4, "0" width 0.4, a vertical left side (cosAngle 0) and
				// x1FillOff 2 at 120 degrees (cosAngle1 -0.5) give 4 - 0.2 - 0 - 1 = 2.8.
				float topFillOff = baseLength - 0.5f*m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x-x*cosAngle+x1FillOff*cosAngle1;
				
				posx = topFillOff;
				posy = x1FillOff;
				
				m_gvPosx = posx;
				m_gvPosy = x1FillOff;
				
				// Each side's world length divided by its unscaled prefab length gives that side's
				// localScale x.
				b = yppFillOff/b;
				l = x/l;
				t = posx/t;
				r = x1FillOff/r;
				
				// The trapezoid changes only when the pointer is above the left corner circle, to
				// the right of the Top group's circle, and t is not negative, so the top is never
				// scaled by a negative factor.
				if (dot.y > m_quadrilateral.transform.Find("Left").Find("Circle").position.y) {
					if (dot.x > m_quadrilateral.transform.Find("Top").Find("Circle").position.x ) {
						if (t >= 0) {
							
							m_quadrilateral.transform.Find("Left").localEulerAngles = new Vector3(0,0,m_trapeAngle);				
							m_quadrilateral.transform.Find("Right").localEulerAngles = new Vector3(0,0,angle-90);		
							
							m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3 (b,1,1);
							m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3 (l,1,1);
							m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3 (r,1,1);
							m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3 (t,1,1);	
						
							
							m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x	,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0);
							m_quadrilateral.transform.Find("Right").position = new Vector3 (m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x ,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0);
							m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x	,m_quadrilateral.transform.Find("Top").Find("2").position.y,0);
							
							
							// The left top end takes its horizontal offset from the left side's
							// lean (cosAngle*x). Its height comes from the right side's rise
							// (sinAngle1*x1FillOff), the same rise used for the right top end.
							m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Left").Find("Circle").position.x + cosAngle*x	,m_quadrilateral.transform.Find("Left").Find("Circle").position.y + sinAngle1*x1FillOff,0);
							m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Right").Find("1").position.x + cosAngle1*x1FillOff	,m_quadrilateral.transform.Find("Right").Find("1").position.y + sinAngle1*x1FillOff,0);
						
		
							
							
							m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
						}
					}
				}

			}
			
			// Parallelogram: the horizontal sides keep the fixed m_consult-based length. Both
			// slanted sides take the pointer's direction and the slant length needed to reach its
			// height.
			if (m_description == "Parallelogram") {
				
				unitLenth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
				
				float slantUnitLength = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
				b = l = r = unitLenth;
				t = r = slantUnitLength;
				
				float lengthDis = dot.y - m_quadrilateral.transform.Find("Left").position.y;
				angle = Mathf.Atan (lengthDis/ (dot.x - m_quadrilateral.transform.Find("Left").position.x))* Mathf.Rad2Deg;
				float cosAngle = 0;
				float sinAngle = 0;
				if(angle<0)
					angle  =180+angle;
				if (angle<90) {
					cosAngle = Mathf.Cos(angle*Mathf.Deg2Rad);
					sinAngle = Mathf.Sin(angle*Mathf.Deg2Rad);
				} else {
					cosAngle = -Mathf.Sin((angle-90)*Mathf.Deg2Rad);
					sinAngle = Mathf.Cos((angle-90)*Mathf.Deg2Rad);
				}
				
				m_gvAngle = angle;
				
				float yppFillOff = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x;
	
				yppFillOff = yppFillOff - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
				
				
				// x is the rise to the pointer divided by sinAngle, which is the slant length
				// along the pointer direction, minus 1.5 times the left "0" height. At 90 degrees
				// it equals the plain rise.
				float x = (dot.y - m_quadrilateral.transform.Find("Left").Find("Circle").position.y)/sinAngle;

				x = x - 1.5f * m_quadrilateralPrefab.transform.Find("Left").Find("0").GetComponent<Renderer>().bounds.size.y;
					

				posx = yppFillOff;
				posy = x;
				
				m_gvPosx = posx;
				m_gvPosy = posy;
				
				// l and r hold the horizontal factor, applied below to Bottom and Top. t and b
				// hold the slant factor, applied to Left and Right.
				l = posx/unitLenth;
				t = x/slantUnitLength;
				r = l;
				b = t;
				
				if (dot.y > m_quadrilateral.transform.Find("Left").Find("Circle").position.y) {
					m_quadrilateral.transform.Find("Left").localEulerAngles = new Vector3(0,0,angle);				
					m_quadrilateral.transform.Find("Right").localEulerAngles = new Vector3(0,0,angle-90);		
					
					m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3 (l,1,1);
					m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3 (t,1,1);
					m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3 (b,1,1);
					m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3 (r,1,1);	
					
					m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x 	,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0);
					m_quadrilateral.transform.Find("Right").position = new Vector3 (m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x	,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0);
					m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x	,m_quadrilateral.transform.Find("Top").Find("2").position.y,0);
					
					
					// Both slanted ends are reached by walking x along (cosAngle, sinAngle), from
					// the left corner circle and from Right/1, so the two slanted sides come out
					// parallel and of equal length.
					m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Left").Find("Circle").position.x + cosAngle*x	,m_quadrilateral.transform.Find("Left").Find("Circle").position.y + sinAngle*x,0);
					m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3 (m_quadrilateral.transform.Find("Right").Find("1").position.x + cosAngle*x	,m_quadrilateral.transform.Find("Right").Find("1").position.y + sinAngle*x,0);
					
					m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
				}
			}
			
			// Right triangle: angLeft follows the pointer as seen from the Left group, and angle
			// as seen from the Right group. One of the three corners is then forced to 90 degrees.
			if (m_description == "Right") {
				
				unitLenth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
				l = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
				r = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
				
				xOff = 0;
				yOff = 0;
				float lengthC = dot.y - m_triangle.transform.Find("Left").position.y;
				float angLeft = Mathf.Atan (lengthC/ (dot.x - m_triangle.transform.Find("Left").position.x))* Mathf.Rad2Deg;
				float lengthDiss = dot.y - m_triangle.transform.Find("Right").position.y;
				angle = Mathf.Atan (lengthDiss/ (dot.x - m_triangle.transform.Find("Right").position.x))* Mathf.Rad2Deg;
				
				if(angle<0)
					angle  =180+angle;
				
				if(angLeft<0)
					angLeft  =180+angLeft;
				
				// If angLeft is 90 or more, it is clamped to 90, giving a square left corner. If
				// angLeft is under 90 and angle exceeds 90, angle becomes 90 + angLeft and the
				// right side is perpendicular to the left, giving a square apex. Otherwise angle
				// becomes 90, giving a vertical right side and a square right corner.
				if(angLeft<90){
					if(180-angle<90)
						angle = 90+angLeft;
					else
						angle =90;
				}
				else
					angLeft =90;
				
				m_gvAngle = angle;
				m_gvLeftAngle = angLeft;
				
				float ypFillOff = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x;
				
				ypFillOff = ypFillOff - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
				
				// With the left corner square, the left leg is base*tan of the right base angle
				// and the hypotenuse is base over its cosine. For example, base 4 and angle 135
				// give 4 and 5.66.
				if(angLeft==90){
					xOff = ypFillOff*Mathf.Tan((180-angle)*Mathf.Deg2Rad);
					yOff = ypFillOff/Mathf.Cos((180-angle)*Mathf.Deg2Rad);
				}
				else if(angle==90){	
					xOff = ypFillOff/Mathf.Cos(angLeft*Mathf.Deg2Rad);
					yOff = ypFillOff*Mathf.Tan(angLeft*Mathf.Deg2Rad);
				}
				else{
					xOff = ypFillOff*Mathf.Cos(angLeft*Mathf.Deg2Rad);
					yOff =  ypFillOff*Mathf.Sin(angLeft*Mathf.Deg2Rad);
				}
				posx = lFillOff;
				posy = xOff;

				m_gvPosx = posx;
				m_gvPosy = posy;
				
				// b, l and r become scale factors: each side's world length over the prefab's
				// unscaled length for that side.
				b = ypFillOff/unitLenth;
				l = xOff/l;
				r = yOff/r;
				
				// In this branch the bottom scale is applied every frame, even while the pointer
				// is below the left corner circle.
				m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3 (b,1,1);
				
				if (dot.y > m_triangle.transform.Find("Left").Find("Circle").position.y) {

					m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0,0,angLeft);				
					m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0,0,angle-90);		
					
					m_triangle.transform.Find("Left").Find("1").localScale = new Vector3 (l,1,1);
					m_triangle.transform.Find("Right").Find("1").localScale = new Vector3 (r,1,1);
					
					m_triangle.transform.Find("Bottom").Find("2").position = new Vector3 (m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x 	,m_triangle.transform.Find("Bottom").Find("2").position.y,0);
					m_triangle.transform.Find("Right").position = new Vector3 (m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,m_triangle.transform.Find("Bottom").Find("2").position.y,0);
					
					// The left end walks xOff along angLeft from the left corner circle. The right
					// end walks yOff from Right/1 toward the upper left, using the supplement 180
					// - angle, so its x offset is subtracted.
					m_triangle.transform.Find("Left").Find("2").position = new Vector3 (m_triangle.transform.Find("Left").Find("Circle").position.x + xOff*Mathf.Cos(angLeft*Mathf.Deg2Rad)	,m_triangle.transform.Find("Left").Find("Circle").position.y + xOff*Mathf.Sin(angLeft*Mathf.Deg2Rad),0);
					m_triangle.transform.Find("Right").Find("2").position = new Vector3 (m_triangle.transform.Find("Right").Find("1").position.x - yOff*Mathf.Cos((180-angle)*Mathf.Deg2Rad)	,m_triangle.transform.Find("Right").Find("1").position.y + yOff*Mathf.Sin((180-angle)*Mathf.Deg2Rad),0);
				}
			}
			
			// Acute triangle: both base angles follow the pointer, measured from the Left and
			// Right groups, and the side lengths come from the law of sines.
			if (m_description == "Acute") {
				unitLenth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
				float lLength = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
				float rLength = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
				
				xOff = 0;
				yOff = 0;
				
				float lengthDis = dot.y - m_triangle.transform.Find("Left").position.y;
				angle = Mathf.Atan (lengthDis/ (dot.x - m_triangle.transform.Find("Left").position.x))* Mathf.Rad2Deg;
				
				float lengthDiss = dot.y - m_triangle.transform.Find("Right").position.y;
				float angle1 = Mathf.Atan (lengthDiss/ (dot.x - m_triangle.transform.Find("Right").position.x))* Mathf.Rad2Deg;
				
				if(angle1<0)
					angle1  =180+angle1;
				
				if(angle<0)
					angle  =180+angle;
				
				// By the exterior angle rule, the Right group's direction angle1 equals the left
				// base angle plus the apex, so angled is the apex angle.
				float angled = angle1-angle;
	
				m_gvAngle = angle1;
				m_gvLeftAngle = angle;
				
				float yppFillOff = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x;
	
				yppFillOff = yppFillOff - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
				
				
				b = yppFillOff/unitLenth;
				
				// Side lengths are recomputed only when all three angles are under 90 degrees and
				// the apex exceeds 10 degrees.
				if (angle<90 && 180-angle1 <90 && angled<90 && angled>10) {
					// Law of sines: the left side lies opposite the right base angle 180 - angle1,
					// so it is base/sin(apex)*sin(180 - angle1). Example: base 4, angle 50 and
					// angle1 110 give an apex of 60, a left side of 4/0.866*0.940 = 4.34 and a
					// right side of 4/0.866*0.766 = 3.54.
					xOff = yppFillOff/Mathf.Sin(angled*Mathf.Deg2Rad)*Mathf.Sin((180-angle1)*Mathf.Deg2Rad);
					yOff = yppFillOff/Mathf.Sin(angled*Mathf.Deg2Rad)*Mathf.Sin((angle)*Mathf.Deg2Rad);
					posx = lFillOff;
					posy = xOff;
					
					m_gvPosx = posx;
					m_gvPosy = posy;
					
					l = xOff/lLength;
					r = yOff/rLength;
				}
				
				if (dot.y > m_triangle.transform.Find("Left").Find("Circle").position.y) {

					// The bottom, and with it the Right group's position, update whenever the
					// pointer is above the left corner, even when the angle test below leaves the
					// slanted sides unchanged.
					m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3 (b,1,1);
					
					m_triangle.transform.Find("Bottom").Find("2").position = new Vector3 (m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x 	,m_triangle.transform.Find("Bottom").Find("2").position.y,0);
					m_triangle.transform.Find("Right").position = new Vector3 (m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,m_triangle.transform.Find("Bottom").Find("2").position.y,0);
					
					if (angle<90 && 180-angle1 <90 && angled<90) {
						
						m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0,0,angle);				
						m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0,0,angle1-90);		
						
						m_triangle.transform.Find("Left").Find("1").localScale = new Vector3 (l,1,1);
						m_triangle.transform.Find("Right").Find("1").localScale = new Vector3 (r,1,1);
						m_triangle.transform.Find("Left").Find("2").position = new Vector3 (m_triangle.transform.Find("Left").Find("Circle").position.x + xOff*Mathf.Cos(angle*Mathf.Deg2Rad)	,m_triangle.transform.Find("Left").Find("Circle").position.y + xOff*Mathf.Sin(angle*Mathf.Deg2Rad),0);
						m_triangle.transform.Find("Right").Find("2").position = new Vector3 (m_triangle.transform.Find("Right").Find("1").position.x - yOff*Mathf.Cos((180-angle1)*Mathf.Deg2Rad)	,m_triangle.transform.Find("Right").Find("1").position.y + yOff*Mathf.Sin((180-angle1)*Mathf.Deg2Rad),0);
					}
				}
			}
			
			// Obtuse triangle: the construction matches the acute case, but sides update only when
			// at least one of the three angles exceeds 90 degrees.
			if (m_description == "Obtuse") {
				
				unitLenth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
				float lLength = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
				float rLength = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
				
				xOff = 0;
				yOff = 0;
				
				float lengthDis = dot.y - m_triangle.transform.Find("Left").position.y;
				angle = Mathf.Atan (lengthDis/ (dot.x - m_triangle.transform.Find("Left").position.x))* Mathf.Rad2Deg;
				
				float lengthDiss = dot.y - m_triangle.transform.Find("Right").position.y;
				float angle1 = Mathf.Atan (lengthDiss/ (dot.x - m_triangle.transform.Find("Right").position.x))* Mathf.Rad2Deg;
				
				if(angle1<0)
					angle1  =180+angle1;
				
				if(angle<0)
					angle  =180+angle;
				
				float angled = angle1-angle;
				
				m_gvAngle = angle1;
				m_gvLeftAngle = angle;
				
				float yppFillOff = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x;
	
				yppFillOff = yppFillOff - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
				
				
				b = yppFillOff/unitLenth;
				
				if (angle>90 || 180-angle1 >90 || angled>90) {
					// The apex must also exceed 5 degrees, which keeps the divisor sin(apex) away
					// from zero. Example: base 4, angle 30 and angle1 140 give an apex of 110, a
					// left side of 4/0.940*0.643 = 2.74 and a right side of 4/0.940*0.5 = 2.13.
					if(angled>5){
						xOff = yppFillOff/Mathf.Sin(angled*Mathf.Deg2Rad)*Mathf.Sin((180-angle1)*Mathf.Deg2Rad);
						yOff = yppFillOff/Mathf.Sin(angled*Mathf.Deg2Rad)*Mathf.Sin((angle)*Mathf.Deg2Rad);
						posx = lFillOff;
						posy = xOff;
						
						m_gvPosx = posx;
						m_gvPosy = posy;
						
						l = xOff/lLength;
						r = yOff/rLength;
					}
				}
				
				if (dot.y > m_triangle.transform.Find("Left").Find("Circle").position.y) {
					
					m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3 (b,1,1);
					
					m_triangle.transform.Find("Bottom").Find("2").position = new Vector3 (m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x 	,m_triangle.transform.Find("Bottom").Find("2").position.y,0);
					m_triangle.transform.Find("Right").position = new Vector3 (m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x	,m_triangle.transform.Find("Bottom").Find("2").position.y,0);
					
					if (angle>90 || 180-angle1 >90 || angled>90) {
						
						m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0,0,angle);				
						m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0,0,angle1-90);		
						
						m_triangle.transform.Find("Left").Find("1").localScale = new Vector3 (l,1,1);
						m_triangle.transform.Find("Right").Find("1").localScale = new Vector3 (r,1,1);
						m_triangle.transform.Find("Left").Find("2").position = new Vector3 (m_triangle.transform.Find("Left").Find("Circle").position.x + xOff*Mathf.Cos(angle*Mathf.Deg2Rad)	,m_triangle.transform.Find("Left").Find("Circle").position.y + xOff*Mathf.Sin(angle*Mathf.Deg2Rad),0);
						m_triangle.transform.Find("Right").Find("2").position = new Vector3 (m_triangle.transform.Find("Right").Find("1").position.x - yOff*Mathf.Cos((180-angle1)*Mathf.Deg2Rad)	,m_triangle.transform.Find("Right").Find("1").position.y + yOff*Mathf.Sin((180-angle1)*Mathf.Deg2Rad),0);
					}
				}
			}
			
			// Equilateral: the angles are fixed at 60 and 120 degrees, so the negative-angle
			// corrections below never change them. The side length follows the pointer's x
			// distance from the left corner circle.
			if (m_description == "Equilateral") {
				
				unitLenth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
				l = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
				r = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
				
				xOff = 0;
				yOff = 0;
				
				
				angle = 60;
				float angle1 = 120;

				
				if(angle1<0)
					angle1  =180+angle1;
				
				if(angle<0)
					angle  =180+angle;
				
	
				m_gvAngle = angle1;
				m_gvLeftAngle = angle;
				
				// Example: corner circle at x 0, dot.x 3 and a bottom "0" width of 0.4 give a side
				// of 3 - 0.2 = 2.8, used for all three sides.
				float yppFillOff = dot.x - m_triangle.transform.Find("Left").Find("Circle").position.x;
	
				yppFillOff = yppFillOff - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
				
				
				xOff = yOff = yppFillOff;
				
				posx = lFillOff;
				posy = xOff;
				
				m_gvPosx = posx;
				m_gvPosy = posy;
				
				// All three factors come from the same length; only the divisors differ, each
				// being that side's unscaled prefab length.
				b = xOff/unitLenth;
				l = xOff/l;
				r =yOff/r;
				// The triangle is reshaped only when the pointer is above and to the right of the
				// left corner circle.
				if (dot.y > m_triangle.transform.Find("Left").Find("Circle").position.y) {
					if (dot.x > m_triangle.transform.Find("Left").Find("Circle").position.x) {
						
						m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0,0,angle);				
						m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0,0,angle1-90);		
						
						m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3 (b,1,1);
						m_triangle.transform.Find("Left").Find("1").localScale = new Vector3 (l,1,1);
						m_triangle.transform.Find("Right").Find("1").localScale = new Vector3 (r,1,1);
						
						m_triangle.transform.Find("Bottom").Find("2").position = new Vector3 (m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x 	,m_triangle.transform.Find("Bottom").Find("2").position.y,0);
						m_triangle.transform.Find("Right").position = new Vector3 (m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x	,m_triangle.transform.Find("Bottom").Find("2").position.y,0);
						
						m_triangle.transform.Find("Left").Find("2").position = new Vector3 (m_triangle.transform.Find("Left").Find("Circle").position.x + xOff*Mathf.Cos(angle*Mathf.Deg2Rad)	,m_triangle.transform.Find("Left").Find("Circle").position.y + xOff*Mathf.Sin(angle*Mathf.Deg2Rad),0);
						m_triangle.transform.Find("Right").Find("2").position = new Vector3 (m_triangle.transform.Find("Right").Find("1").position.x - yOff*Mathf.Cos((180-angle1)*Mathf.Deg2Rad)	,m_triangle.transform.Find("Right").Find("1").position.y + yOff*Mathf.Sin((180-angle1)*Mathf.Deg2Rad),0);
					}
				}
			}
			
			// Isosceles: the pointer's height sets the base angle and the right base angle mirrors
			// it. Both slanted sides get the same law-of-sines length.
			if (m_description == "Isosceles") {
				
				
				unitLenth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
				l = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
				r = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;
				
				xOff = 0;
				yOff = 0;
				
				float lengthDis = dot.y - m_triangle.transform.Find("Left").position.y;
				// The base angle is atan of the pointer's height above the Left group over half of
				// m_consult's Square/1 width, as if the pointer sat above the base midpoint. For
				// example, height 2 over half-width 2 gives 45 degrees.
				angle = Mathf.Atan (lengthDis/ (m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x*0.5f))* Mathf.Rad2Deg;
				float angle1 = 180-angle;
				
				if(angle1<0)
					angle1  =180+angle1;
				
				if(angle<0)
					angle  =180+angle;
				
				// angled equals 180 - 2*angle, the apex angle; for a base angle of 45 it is 90.
				float angled = angle1-angle;
				
				m_gvAngle = angle1;
				m_gvLeftAngle = angle;
				
				float yppFillOff = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x;
	
				yppFillOff = yppFillOff - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
				
				// xOff is base/sin(apex)*sin(angle). With base 3.8 and angle 45 this is
				// 3.8/1*0.707 = 2.69 for each slanted side.
				xOff = yppFillOff/Mathf.Sin(angled*Mathf.Deg2Rad)*Mathf.Sin((180-angle1)*Mathf.Deg2Rad);
				yOff = xOff;
				
				posx = lFillOff;
				posy = yOff;
				
				m_gvPosx = posx;
				m_gvPosy = posy;
				
				b = yppFillOff/unitLenth;
				l = xOff/l;
				r =yOff/r;
				
				// This branch has no x test: the shape updates whenever the pointer is above the
				// left corner circle.
				if (dot.y > m_triangle.transform.Find("Left").Find("Circle").position.y) {

						
						m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0,0,angle);				
						m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0,0,angle1-90);		
						
						m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3 (b,1,1);
						m_triangle.transform.Find("Left").Find("1").localScale = new Vector3 (l,1,1);
						m_triangle.transform.Find("Right").Find("1").localScale = new Vector3 (r,1,1);
						
						m_triangle.transform.Find("Bottom").Find("2").position = new Vector3 (m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x 	,m_triangle.transform.Find("Bottom").Find("2").position.y,0);
						m_triangle.transform.Find("Right").position = new Vector3 (m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x	,m_triangle.transform.Find("Bottom").Find("2").position.y,0);
						// Both slanted ends use the same length, walked along angle from the left
						// corner circle and along the supplement 180 - angle1 from Right/1, so the
						// apex is mirrored across the base midpoint.
						m_triangle.transform.Find("Left").Find("2").position = new Vector3 (m_triangle.transform.Find("Left").Find("Circle").position.x + xOff*Mathf.Cos(angle*Mathf.Deg2Rad)	,m_triangle.transform.Find("Left").Find("Circle").position.y + xOff*Mathf.Sin(angle*Mathf.Deg2Rad),0);
						m_triangle.transform.Find("Right").Find("2").position = new Vector3 (m_triangle.transform.Find("Right").Find("1").position.x - yOff*Mathf.Cos((180-angle1)*Mathf.Deg2Rad)	,m_triangle.transform.Find("Right").Find("1").position.y + yOff*Mathf.Sin((180-angle1)*Mathf.Deg2Rad),0);
				}
			}
				
		}

	}
}
