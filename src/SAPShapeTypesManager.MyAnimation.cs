/*
 * Checks which shape type the learner picked against the current shape's geometry, and then either
 * moves on to the next shape or starts a feedback coroutine. MyAnimation waits briefly and then
 * branches on the label in m_description. It recomputes the expected side lengths and angles,
 * either from m_tri or from the width of m_consult's "Square" piece. It compares them with the
 * m_gv fields (m_gvPosy, m_gvPosx, m_gvLeftAngle, m_gvAngle) using a tolerance that differs per
 * label. On a match it stretches and rotates the bar pieces of m_triangle or m_quadrilateral to
 * that geometry; then, while m_index is below the click index, it fades out the current shapes,
 * rebuilds fresh ones for test m_currentTest, reloads m_tri and re-enables the other choice
 * buttons, and otherwise it starts CorrectAnimation. On a mismatch it starts ErrorAnimation
 * instead.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;
using System.Collections.Generic;

public partial class SAPShapeTypesManager : SectionManager {
	/// <summary>
	/// Coroutine, so it has to be started with StartCoroutine to run its WaitForSeconds pauses. The
	/// label tests below are separate if statements rather than else-if, so m_description is read
	/// again before each block. Every block follows the same plan: read the base widths, work out
	/// the target lengths, run the tolerance test, reshape the drawn figure, then go to the
	/// next-test path, CorrectAnimation or ErrorAnimation. Because the next-test path yields
	/// several times, fields read after a pause, such as m_currentTest, m_randomTriNum and
	/// m_consult, are read in a later frame than the geometry.
	/// </summary>
	private IEnumerator MyAnimation(GameObject m_sender)
	{
		// The pause comes before any field is read. m_description, m_tri and the m_gv values are
		// therefore taken as they stand half a second after the coroutine starts, not as they were
		// when it was started.
		yield return new WaitForSeconds(0.5f);
		// Working values shared by all branches. m_posX and m_posY end up holding the wanted
		// bottom and left side lengths, each ...Width holds the unscaled width of one bar piece
		// read from a prefab, and each ...ScaleX is the wanted length divided by that width. For
		// example, a 2.4-unit side drawn with a 0.8-unit piece gives a scale of 3.
		float m_bottomLength  = 0;
		float m_topLength  = 0;
		float m_leftLength  = 0;
		float m_rightLength  = 0;
		float m_bottomWidth  = 0;
		float m_topWidth  = 0;
		float m_leftWidth  = 0;
		float m_rightWidth  = 0;
		float m_posX  = 0;
		float m_posY  = 0;
		float m_bottomScaleX  = 0;
		float m_topScaleX  = 0;
		float m_leftScaleX  = 0;
		float m_rightScaleX  = 0;
		// Equilateral branch: both lengths come straight from m_tri. The right side is given the
		// same length as the left side, so only the bottom and left values from m_tri matter here.
		if (m_description == "Equilateral")
		{
			// Base widths of the three middle pieces (child "1" of each bar) are measured on x
			// from the prefab, not from the live m_triangle. They are the divisors for the scale
			// factors computed below.
			m_bottomWidth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_leftWidth = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_rightWidth = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;

			float m_posX0 = 0;
			float m_posY0 = 0;
			// m_angle is the turning angle at the right base corner, measured from the bottom's
			// direction. With m_tri.m_angle 60 it is 120, which leaves an interior angle of 180 -
			// 120 = 60 at that corner.
			float m_leftAngle = m_tri.m_leftAngle;
			float m_angle = 180 - m_tri.m_angle;
			// Negative angles are wrapped by adding 180. For example, m_tri.m_angle 200 gives 180
			// - 200 = -20, which becomes 160, and a left angle of -30 becomes 150. Zero is left
			// unchanged.
			if (m_angle < 0) { m_angle = 180 + m_angle; }
			if (m_leftAngle < 0) { m_leftAngle = 180 + m_leftAngle; }
			m_posX = m_tri.m_bottomLength;
			// The chained assignment gives the right side (m_posY0) the left side's length. This
			// is what makes the drawn triangle have two equal slanted sides.
			m_posY0 = m_posY = m_tri.m_leftLength;
			m_bottomScaleX = m_posX / m_bottomWidth;
			m_leftScaleX = m_posY / m_leftWidth;
			m_rightScaleX = m_posY0 / m_rightWidth;
			// Acceptance test: the given length must lie strictly within 0.15 of the left length,
			// and the given left angle strictly within 3 degrees. For example, with
			// m_tri.m_leftLength 2.0, an m_gvPosy of 2.1 passes and 2.2 fails; with a left angle
			// of 60, an m_gvLeftAngle of 62.5 passes and 63 fails.
			if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_gvLeftAngle - m_leftAngle > -3.0f && m_gvLeftAngle - m_leftAngle < 3.0f)
			{
				// The Left group is rotated about z by the left angle. The Right group is rotated
				// by m_angle - 90, so an m_angle of 120 turns it by 30 degrees.
				m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);

				m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
				// Only the x scale of each middle piece changes, which stretches the bar along its
				// own length and leaves its thickness at 1.
				m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
				m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
				m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
				// The bottom end piece "2" is moved to the right edge of the bottom middle piece,
				// read from its renderer bounds. The scale on the line above must therefore
				// already be applied. The Right group is then placed at that same corner, so the
				// right side starts exactly where the bottom ends.
				m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
				m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
				// The left side's end piece is placed m_posY away from the Left group's "Circle",
				// in the direction of the left angle. With an angle of 60 and a length of 2, the
				// offset is (2·cos60, 2·sin60) = (1, 1.732).
				m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + m_posY * Mathf.Cos(m_leftAngle * Mathf.PI / 180),
				    m_triangle.transform.Find("Left").Find("Circle").position.y + m_posY * Mathf.Sin(m_leftAngle * Mathf.PI / 180), 0);
				// The right side's end piece is placed m_posY0 away from the right middle piece,
				// going left by the cosine and up by the sine of the interior angle 180 - m_angle.
				// With m_angle 120 the interior angle is 60, so a side of 2 gives an offset of
				// (-1, 1.732).
				m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - m_posY0 * Mathf.Cos((180 - m_angle) * Mathf.PI / 180),
				    m_triangle.transform.Find("Right").Find("1").position.y + m_posY0 * Mathf.Sin((180 - m_angle) * Mathf.PI / 180), 0);
				// The next-test path runs only while m_index is below m_tri.m_clickIndex. When
				// m_index is equal to or greater than it, CorrectAnimation is started instead and
				// the current figures are left in place.
				if (m_index < m_tri.m_clickIndex)
				{
					// The "White" child of the current random triangle slides to world (2, -1.8)
					// over 0.5 s with linear easing. The child is found by converting
					// m_randomTriNum[m_currentTest] to a string. If no child has that name, Find
					// returns null and the chained Find throws. The 0.5 s wait that follows
					// matches the tween time, so the recolour happens after it arrives.
					iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
						// The moved piece is recoloured to (100, 60, 0)/255 at full opacity, and
						// the 0.3 s wait holds it in that state before the fade starts.
						m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").Find("White").GetComponent<SpriteRenderer>().color = new Vector4(100 / 255.0f, 60 / 255.0f, 0 / 255.0f, 1.0f);
					yield return new WaitForSeconds(0.3f);
					// The random triangle is placed under m_consult before m_consult is faded to
					// alpha 0 over 0.5 s. This groups it with the object being faded, and the next
					// wait matches the fade time.
					m_randomTriangle.transform.SetParent(m_consult.transform);
					iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
					// Unity defers the actual destruction until after the current frame's update.
					// Both fields are reassigned to new instances further down, and nothing later
					// in this path reads the old objects.
					Destroy(m_randomTriangle);
					Destroy(m_triangle);

					// Button restore: for each other label, the code compares the red channel of
					// its Description text with 107/255. Any button whose red channel differs gets
					// its sprite, collider and OnMouseAction turned back on, and its text set to
					// this brown. Buttons already showing the brown are skipped. Both sides come
					// from the same float expression, so a button set by these lines compares
					// equal next time. The label being checked, here Equilateral, is not in the
					// list.
					Vector4 m_myColor = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					if (m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}

					// The new triangle is placed 0.2 above m_consult and then parented to it.
					// Because m_consult is moved to (-4, -1) a few lines later, the child keeps
					// its offset and ends up at (-4, -0.8).
					m_triangle = Instantiate(m_trianglePrefab);
					m_triangle.name = "Triangle";
					m_triangle.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
					m_triangle.transform.SetParent(m_consult.transform);
					// A fresh random-triangle set is created and only the child named by
					// m_randomTriNum[m_currentTest] is activated. Which child that is depends on
					// the value m_currentTest holds at this point.
					m_randomTriangle = Instantiate(m_randomTrianglePrefab);
					m_randomTriangle.name = "RandomTriangle";
					m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").gameObject.SetActive(true);
					m_randomTriangle.transform.position = new Vector3(-4, -1, 0);
					m_consult.transform.position = m_randomTriangle.transform.position;
					// A zero-length fade back to alpha 1 is requested before m_consult is hidden.
					// This undoes the earlier fade to 0, so the object is not left transparent
					// from this coroutine's side.
					iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", 0));
					m_consult.SetActive(false);
					// The next shape's data is read from the name of the first child of the active
					// entry, split on '_' into name, left angle, bottom length, rotation and
					// angle. For example, "Acute_50_3_0_70" sets name Acute, m_leftAngle 50,
					// m_bottomLength 3, m_rotateAngel 0 and m_angle 70. float.Parse uses the
					// current culture and throws on text that is not a number. A name with fewer
					// than five parts throws IndexOutOfRangeException. m_tri.m_leftLength is not
					// set here.
					string m_tempStr = m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").GetChild(0).name;
					string[] m_splitStr = m_tempStr.Split('_');
					m_tri.name = m_splitStr[0];
					m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
					m_tri.m_bottomLength = float.Parse(m_splitStr[2]);
					m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
					m_tri.m_angle = float.Parse(m_splitStr[4]);
					// The state flags are cleared and the background collider is turned off, but
					// only on this next-test path. The CorrectAnimation and ErrorAnimation paths
					// leave these fields as they are within this coroutine.
					m_duringAnimation = false;
					m_controlRodo = false;
					m_bgCollider.SetActive(false);
				} else { StartCoroutine(CorrectAnimation()); }
			} 
			else 
				{ StartCoroutine(ErrorAnimation()); }
		}
		// Isosceles branch: the lengths come from m_tri as in the Equilateral case, but the right
		// corner's angle is mirrored from the left angle instead of read from m_tri.m_angle.
		if (m_description == "Isosceles")
		{
			m_bottomWidth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_leftWidth = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_rightWidth = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;

			float m_posX0 = 0;
			float m_posY0 = 0;
			float m_leftAngle = m_tri.m_leftAngle;
			// Because m_angle is 180 minus the left angle, the triangle comes out symmetric. A
			// left angle of 70 gives m_angle 110, so the Right group turns by 20 degrees and the
			// interior right angle is also 70. The raw m_tri.m_leftAngle is used here, before the
			// wrap two lines down, so a negative left angle such as -110 gives 290 here while the
			// left angle itself becomes 70.
			float m_angle = 180 - m_leftAngle;
			if (m_angle < 0) { m_angle = 180 + m_angle; }
			if (m_leftAngle < 0) { m_leftAngle = 180 + m_leftAngle; }
			float m_middleAngle = m_angle - m_leftAngle;
			m_posX = m_tri.m_bottomLength;
			m_posY = m_tri.m_leftLength;
			m_posY0 = m_posY;
			m_bottomScaleX = m_posX / m_bottomWidth;
			m_leftScaleX = m_posY / m_leftWidth;
			m_rightScaleX = m_posY0 / m_rightWidth;
			// The same tolerances as the Equilateral branch apply: within 0.15 on the left length
			// and within 3 degrees on the left angle, both strict.
			if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_gvLeftAngle - m_leftAngle > -3.0f && m_gvLeftAngle - m_leftAngle < 3.0f)
			{
				m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);

				m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
				m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
				m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
				m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
				// The bottom end piece and the Right group are placed at the right edge of the
				// scaled bottom piece. This relies on the scale set on the lines just above.
				m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
				m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
				m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + m_posY * Mathf.Cos(m_leftAngle * Mathf.PI / 180),
				    m_triangle.transform.Find("Left").Find("Circle").position.y + m_posY * Mathf.Sin(m_leftAngle * Mathf.PI / 180), 0);
				m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - m_posY0 * Mathf.Cos((180 - m_angle) * Mathf.PI / 180),
				    m_triangle.transform.Find("Right").Find("1").position.y + m_posY0 * Mathf.Sin((180 - m_angle) * Mathf.PI / 180), 0);
				// The next-test path mirrors the Equilateral one. The only difference is that the
				// restore list below holds Equilateral instead of Isosceles.
				if (m_index < m_tri.m_clickIndex)
				{
					iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
						m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").Find("White").GetComponent<SpriteRenderer>().color = new Vector4(100 / 255.0f, 60 / 255.0f, 0 / 255.0f, 1.0f);
					yield return new WaitForSeconds(0.3f);
					m_randomTriangle.transform.SetParent(m_consult.transform);
					iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
					Destroy(m_randomTriangle);
					Destroy(m_triangle);

					Vector4 m_myColor = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					if (m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}

					// A new triangle is created under m_consult before m_consult moves, so it
					// follows to (-4, -0.8). After that, m_tri is reloaded from the newly
					// activated random entry.
					m_triangle = Instantiate(m_trianglePrefab);
					m_triangle.name = "Triangle";
					m_triangle.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
					m_triangle.transform.SetParent(m_consult.transform);
					m_randomTriangle = Instantiate(m_randomTrianglePrefab);
					m_randomTriangle.name = "RandomTriangle";
					m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").gameObject.SetActive(true);
					m_randomTriangle.transform.position = new Vector3(-4, -1, 0);
					m_consult.transform.position = m_randomTriangle.transform.position;
					iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", 0));
					m_consult.SetActive(false);
					string m_tempStr = m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").GetChild(0).name;
					string[] m_splitStr = m_tempStr.Split('_');
					m_tri.name = m_splitStr[0];
					m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
					m_tri.m_bottomLength = float.Parse(m_splitStr[2]);
					m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
					m_tri.m_angle = float.Parse(m_splitStr[4]);
					m_duringAnimation = false;
					m_controlRodo = false;
					m_bgCollider.SetActive(false);
				} else { StartCoroutine(CorrectAnimation()); }
			} 
			else 
				{ StartCoroutine(ErrorAnimation()); }
		}
		// Right branch: the bottom length does not come from m_tri. It is the width of m_consult's
		// Square.1 piece minus half the width of the prefab's Bottom.0 end piece, and one of the
		// three corners is then snapped to 90 degrees.
		if (m_description == "Right")
		{
			m_bottomWidth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_leftWidth = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_rightWidth = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;


			float m_posX0 = 0;
			float m_posY0 = 0;
			float m_leftAngle = m_tri.m_leftAngle;
			float m_angle = 180 - m_tri.m_angle;
			if (m_angle < 0) { m_angle = 180 + m_angle; }
			if (m_leftAngle < 0) { m_leftAngle = 180 + m_leftAngle; }
			// Snapping rules. If the left angle and the interior right angle (180 - m_angle) are
			// both under 90, m_angle becomes 90 + left angle, which puts the right angle at the
			// top corner; for example, a left angle of 40 gives m_angle 130, with interior angles
			// 40 and 50. If only the left angle is under 90, the right base corner becomes 90.
			// Otherwise the left corner becomes 90.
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
			// For example, with a Square.1 width of 3 and an end-piece width of 0.2, the bottom
			// becomes 3 - 0.1 = 2.9. Both widths are read from their renderer bounds on x.
			float m_width = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x;
				m_posX = m_width - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;

			// Right angle at the left base corner: the left leg is the bottom times the tangent of
			// the right corner's interior angle, and the right side (the hypotenuse) is the bottom
			// divided by its cosine. With an interior angle of 30 and a bottom of 2.9, the legs
			// are about 1.674 and 3.349.
			if (m_leftAngle == 90)
			{
				m_posY = m_posX * Mathf.Tan((180 - m_angle) * Mathf.PI / 180);
				m_posY0 = m_posX / Mathf.Cos((180 - m_angle) * Mathf.PI / 180);
			}
			else if (m_angle == 90)
			{
				// Right angle at the right base corner: the left side becomes the hypotenuse,
				// bottom / cos(left), and the right leg is bottom · tan(left). With a left angle
				// of 60 these are 2 and 1.732 times the bottom. This case is also reached when the
				// left angle is 0, because the first snapping rule then gives m_angle 90.
				m_posY = m_posX / Mathf.Cos(m_leftAngle * Mathf.PI / 180);
				m_posY0 = m_posX * Mathf.Tan((m_leftAngle) * Mathf.PI / 180);
			}
			else {
				// Right angle at the top corner: the bottom is the hypotenuse, so the left side is
				// bottom · cos(left) and the right side is bottom · sin(left). With a left angle
				// of 40 these are 0.766 and 0.643 times the bottom.
				m_posY = m_posX * Mathf.Cos(m_leftAngle * Mathf.PI / 180);
				m_posY0 = m_posX * Mathf.Sin(m_leftAngle * Mathf.PI / 180);
			}
			m_bottomScaleX = m_posX / m_bottomWidth;
			m_leftScaleX = m_posY / m_leftWidth;
			m_rightScaleX = m_posY0 / m_rightWidth;
			// The angle test here has no tolerance. After snapping, m_gvLeftAngle must equal the
			// left angle exactly, so it is either 90 or the raw angle from m_tri, compared as
			// floats. The length check is still within 0.15.
			if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_leftAngle == m_gvLeftAngle)
			{
				// In this branch the bottom piece is scaled before the rotations. The order only
				// matters for the end-piece placement further down, which reads the scaled bounds
				// and still comes after the scaling.
				m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
				m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
				m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
				m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
				m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
				m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
				m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
				m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + m_posY * Mathf.Cos(m_leftAngle * Mathf.PI / 180),
				    m_triangle.transform.Find("Left").Find("Circle").position.y + m_posY * Mathf.Sin(m_leftAngle * Mathf.PI / 180), 0);
				// The right side's end piece uses the snapped m_angle. When the right base corner
				// is 90, the interior angle is 90, so the offset is straight up by m_posY0.
				m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - m_posY0 * Mathf.Cos((180 - m_angle) * Mathf.PI / 180),
				    m_triangle.transform.Find("Right").Find("1").position.y + m_posY0 * Mathf.Sin((180 - m_angle) * Mathf.PI / 180), 0);
				// The next-test path is the same as in the other triangle branches. The restore
				// list leaves out Right, the label being checked.
				if (m_index < m_tri.m_clickIndex)
				{
					iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
						m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").Find("White").GetComponent<SpriteRenderer>().color = new Vector4(100 / 255.0f, 60 / 255.0f, 0 / 255.0f, 1.0f);
					yield return new WaitForSeconds(0.3f);
					m_randomTriangle.transform.SetParent(m_consult.transform);
					iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
					Destroy(m_randomTriangle);
					Destroy(m_triangle);

					Vector4 m_myColor = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					if (m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}

					// The new triangle follows m_consult to the random triangle's spot (-4, -1).
					// It ends 0.2 higher because it was positioned before m_consult moved.
					m_triangle = Instantiate(m_trianglePrefab);
					m_triangle.name = "Triangle";
					m_triangle.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
					m_triangle.transform.SetParent(m_consult.transform);
					m_randomTriangle = Instantiate(m_randomTrianglePrefab);
					m_randomTriangle.name = "RandomTriangle";
					m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").gameObject.SetActive(true);
					m_randomTriangle.transform.position = new Vector3(-4, -1, 0);
					m_consult.transform.position = m_randomTriangle.transform.position;
					iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", 0));
					m_consult.SetActive(false);
					// The same five-part name parse as in the other branches: the fifth part
					// refreshes m_tri.m_angle for the next check, and m_tri.m_leftLength is left
					// as it was.
					string m_tempStr = m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").GetChild(0).name;
					string[] m_splitStr = m_tempStr.Split('_');
					m_tri.name = m_splitStr[0];
					m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
					m_tri.m_bottomLength = float.Parse(m_splitStr[2]);
					m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
					m_tri.m_angle = float.Parse(m_splitStr[4]);
					m_duringAnimation = false;
					m_controlRodo = false;
					m_bgCollider.SetActive(false);
				} else { StartCoroutine(CorrectAnimation()); }
			} 
			
			else { StartCoroutine(ErrorAnimation()); }
		}
		// Acute branch: the bottom comes from m_consult's Square.1 width as in the Right branch.
		// The two slanted sides are then found with the law of sines, using the top corner's angle
		// m_middleAngle = m_angle - left angle.
		if (m_description == "Acute")
		{
			m_bottomWidth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_leftWidth = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_rightWidth = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;


			float m_posX0 = 0;
			float m_posY0 = 0;
			float m_leftAngle = m_tri.m_leftAngle;
			float m_angle = 180 - m_tri.m_angle;
			if (m_angle < 0) { m_angle = 180 + m_angle; }
			if (m_leftAngle < 0) { m_leftAngle = 180 + m_leftAngle; }
			// m_middleAngle is the top corner: 180 minus the left interior angle minus the right
			// interior angle (180 - m_angle) simplifies to m_angle - left. For example, a left
			// angle of 50 and m_tri.m_angle 70 give m_angle 110, an interior right angle of 70 and
			// a top angle of 60.
			float m_middleAngle = m_angle - m_leftAngle;
			float m_width = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x;
				m_posX = m_width - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
			m_bottomScaleX = m_posX / m_bottomWidth;
			// Law of sines: each side equals the bottom divided by sin(top angle), times the sine
			// of the angle opposite it. With the angles above, the left side is bottom · sin70 /
			// sin60 ≈ 1.085 · bottom, and the right side is bottom · sin50 / sin60 ≈ 0.885 ·
			// bottom. A top angle of 0 or 180 makes the divisor zero.
			m_posY = (m_posX / Mathf.Sin(m_middleAngle * Mathf.PI / 180)) * Mathf.Sin((180 - m_angle) * Mathf.PI / 180);
			m_posY0 = (m_posX / Mathf.Sin(m_middleAngle * Mathf.PI / 180)) * Mathf.Sin(m_leftAngle * Mathf.PI / 180);
			m_leftScaleX = m_posY / m_leftWidth;
			m_rightScaleX = m_posY0 / m_rightWidth;
			print(m_gvPosy);
			print(m_posY);
			// Acceptance for Acute: the given length must be within 0.15 of the computed left
			// side, and the given left angle within 10 degrees, both strict. For example, a left
			// angle of 50 accepts m_gvLeftAngle values from just over 40 to just under 60.
			if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_gvLeftAngle > m_leftAngle - 10.0f && m_gvLeftAngle < m_leftAngle + 10.0f)
			{
				// Here the bottom is scaled and its end piece and the Right group are placed
				// before any rotation. This places the right corner from the bottom's final scaled
				// width.
				m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
				m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
				m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

				m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
				m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
				m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
				m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);

				// The end pieces are placed with the law-of-sines lengths, from the Left "Circle"
				// along the left angle and from the right middle piece along the interior right
				// angle.
				m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + m_posY * Mathf.Cos(m_leftAngle * Mathf.PI / 180),
				    m_triangle.transform.Find("Left").Find("Circle").position.y + m_posY * Mathf.Sin(m_leftAngle * Mathf.PI / 180), 0);
				m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - m_posY0 * Mathf.Cos((180 - m_angle) * Mathf.PI / 180),
				    m_triangle.transform.Find("Right").Find("1").position.y + m_posY0 * Mathf.Sin((180 - m_angle) * Mathf.PI / 180), 0);
				// The next-test path is the same as in the other triangle branches. The restore
				// list below leaves out Acute, the label being checked.
				if (m_index < m_tri.m_clickIndex)
				{
					iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
						m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").Find("White").GetComponent<SpriteRenderer>().color = new Vector4(100 / 255.0f, 60 / 255.0f, 0 / 255.0f, 1.0f);
					yield return new WaitForSeconds(0.3f);
					m_randomTriangle.transform.SetParent(m_consult.transform);
					iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
					Destroy(m_randomTriangle);
					Destroy(m_triangle);

					Vector4 m_myColor = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					if (m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Obtuse").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Obtuse").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}

					// The new triangle is created under m_consult and moved along with it to about
					// (-4, -0.8). The fade set up earlier is then undone before m_consult is
					// hidden.
					m_triangle = Instantiate(m_trianglePrefab);
					m_triangle.name = "Triangle";
					m_triangle.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
					m_triangle.transform.SetParent(m_consult.transform);
					m_randomTriangle = Instantiate(m_randomTrianglePrefab);
					m_randomTriangle.name = "RandomTriangle";
					m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").gameObject.SetActive(true);
					m_randomTriangle.transform.position = new Vector3(-4, -1, 0);
					m_consult.transform.position = m_randomTriangle.transform.position;
					iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", 0));
					m_consult.SetActive(false);
					// The five-part parse is repeated for the next shape. Any part that
					// float.Parse cannot read throws at this point, before the state flags below
					// are cleared.
					string m_tempStr = m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").GetChild(0).name;
					string[] m_splitStr = m_tempStr.Split('_');
					m_tri.name = m_splitStr[0];
					m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
					m_tri.m_bottomLength = float.Parse(m_splitStr[2]);
					m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
					m_tri.m_angle = float.Parse(m_splitStr[4]);
					m_duringAnimation = false;
					m_controlRodo = false;
					m_bgCollider.SetActive(false);
				} else { StartCoroutine(CorrectAnimation()); }
			} 
			else { StartCoroutine(ErrorAnimation()); }
		}
		// Obtuse branch: the geometry is the same law-of-sines construction as in the Acute
		// branch, with the bottom taken from m_consult's Square.1 width.
		if (m_description == "Obtuse")
		{
			m_bottomWidth = m_trianglePrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_leftWidth = m_trianglePrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_rightWidth = m_trianglePrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.x;


			float m_posX0 = 0;
			float m_posY0 = 0;
			float m_leftAngle = m_tri.m_leftAngle;
			float m_angle = 180 - m_tri.m_angle;
			if (m_angle < 0) { m_angle = 180 + m_angle; }
			if (m_leftAngle < 0) { m_leftAngle = 180 + m_leftAngle; }
			float m_middleAngle = m_angle - m_leftAngle;
			float m_width = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x;
				m_posX = m_width - 0.5f * m_trianglePrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
			m_bottomScaleX = m_posX / m_bottomWidth;
			// For an obtuse top corner, for example a left angle of 20 and m_tri.m_angle 30
			// (interior right angle 30, top angle 130), the left side is bottom · sin30 / sin130 ≈
			// 0.653 · bottom and the right side is bottom · sin20 / sin130 ≈ 0.446 · bottom.
			m_posY = (m_posX / Mathf.Sin(m_middleAngle * Mathf.PI / 180)) * Mathf.Sin((180 - m_angle) * Mathf.PI / 180);
			m_posY0 = (m_posX / Mathf.Sin(m_middleAngle * Mathf.PI / 180)) * Mathf.Sin(m_leftAngle * Mathf.PI / 180);
			m_gvPosx = m_posX0;
			m_gvPosy = m_posY;
			m_leftScaleX = m_posY / m_leftWidth;
			m_rightScaleX = m_posY0 / m_rightWidth;
			// The angle tolerance is 3 degrees here, compared with 10 in the Acute branch. For
			// example, a left angle of 20 accepts m_gvLeftAngle values strictly between 17 and 23.
			if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_gvLeftAngle > m_leftAngle - 3.0f && m_gvLeftAngle < m_leftAngle + 3.0f)
			{
				// The bottom is scaled and its right corner fixed first; then the sides are
				// rotated, scaled and capped, in the same order as the Acute branch.
				m_triangle.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
				m_triangle.transform.Find("Bottom").Find("2").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);
				m_triangle.transform.Find("Right").position = new Vector3(m_triangle.transform.Find("Bottom").Find("1").position.x + m_triangle.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_triangle.transform.Find("Bottom").Find("2").position.y, 0);

				m_triangle.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_leftAngle);
				m_triangle.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);
				m_triangle.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
				m_triangle.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
				m_triangle.transform.Find("Left").Find("2").position = new Vector3(m_triangle.transform.Find("Left").Find("Circle").position.x + m_posY * Mathf.Cos(m_leftAngle * Mathf.PI / 180),
				    m_triangle.transform.Find("Left").Find("Circle").position.y + m_posY * Mathf.Sin(m_leftAngle * Mathf.PI / 180), 0);
				m_triangle.transform.Find("Right").Find("2").position = new Vector3(m_triangle.transform.Find("Right").Find("1").position.x - m_posY0 * Mathf.Cos((180 - m_angle) * Mathf.PI / 180),
				    m_triangle.transform.Find("Right").Find("1").position.y + m_posY0 * Mathf.Sin((180 - m_angle) * Mathf.PI / 180), 0);
				// The next-test path is the same as in the other triangle branches. The restore
				// list below leaves out Obtuse, the label being checked.
				if (m_index < m_tri.m_clickIndex)
				{
					iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
						m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").Find("White").GetComponent<SpriteRenderer>().color = new Vector4(100 / 255.0f, 60 / 255.0f, 0 / 255.0f, 1.0f);
					yield return new WaitForSeconds(0.3f);
					m_randomTriangle.transform.SetParent(m_consult.transform);
					iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
					Destroy(m_randomTriangle);
					Destroy(m_triangle);

					Vector4 m_myColor = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					if (m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Right").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Right").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Acute").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Acute").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Equilateral").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Equilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Isosceles").GetComponent<OnMouseAction>().enabled = true;
						m_choiceAngleIsoOrEquil.transform.Find("Isosceles").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}

					// The fresh triangle is parented before m_consult is moved, so it ends 0.2
					// above the new random triangle.
					m_triangle = Instantiate(m_trianglePrefab);
					m_triangle.name = "Triangle";
					m_triangle.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
					m_triangle.transform.SetParent(m_consult.transform);
					m_randomTriangle = Instantiate(m_randomTrianglePrefab);
					m_randomTriangle.name = "RandomTriangle";
					m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").gameObject.SetActive(true);
					m_randomTriangle.transform.position = new Vector3(-4, -1, 0);
					m_consult.transform.position = m_randomTriangle.transform.position;
					iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", 0));
					m_consult.SetActive(false);
					// The five-part name parse reloads m_tri for the next round. The name part
					// feeds the Otherquadrilateral name checks in the quadrilateral branches.
					string m_tempStr = m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest] + "").GetChild(0).name;
					string[] m_splitStr = m_tempStr.Split('_');
					m_tri.name = m_splitStr[0];
					m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
					m_tri.m_bottomLength = float.Parse(m_splitStr[2]);
					m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
					m_tri.m_angle = float.Parse(m_splitStr[4]);
					m_duringAnimation = false;
					m_controlRodo = false;
					m_bgCollider.SetActive(false);
				} else { StartCoroutine(CorrectAnimation()); }
			} 
			else { StartCoroutine(ErrorAnimation()); }
		}
		// Square branch: it works on the quadrilateral prefab and m_quadrilateral. All four side
		// widths are taken from the prefab's Bottom.1 width, so every side gets the same scale.
		if (m_description == "Square")
		{
			m_bottomWidth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_rightWidth = m_leftWidth = m_topWidth = m_bottomWidth;
			// The side length is m_tri.m_bottomLength minus half the prefab's Bottom.0 end-piece
			// width. For example, 3.0 - 0.5 · 0.2 = 2.9, and the left side is given the same
			// value.
			m_posX = m_tri.m_bottomLength - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
			m_posY = m_posX;
			// Accepted only when m_gvPosy and m_tri.m_leftLength are both strictly within 0.15 of
			// that length, the left angle is exactly 90, and the shape's name is none of
			// Otherquadrilateral0 to Otherquadrilateral5.
			if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_tri.m_leftLength - m_posY < 0.15f && m_tri.m_leftLength - m_posY > -0.15f && m_tri.m_leftAngle == 90 && m_tri.name != "Otherquadrilateral0" && m_tri.name != "Otherquadrilateral1" && m_tri.name != "Otherquadrilateral2" && m_tri.name != "Otherquadrilateral3" && m_tri.name != "Otherquadrilateral4" && m_tri.name != "Otherquadrilateral5")
			{
				// The scale factors are computed only after the test passes, and all four sides
				// share the bottom's factor.
				m_bottomScaleX = m_posX / m_bottomWidth;
				m_rightScaleX = m_leftScaleX = m_topScaleX = m_bottomScaleX;

				m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
				m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
				m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
				m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1, 1);
				m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
				m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
				// The top end piece goes to the right edge of the top middle piece. The left and
				// right end pieces are placed straight above their middle pieces, using the bounds
				// height on y.
				m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
				m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("1").position.x, m_quadrilateral.transform.Find("Left").Find("1").position.y + m_quadrilateral.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y, 0);
				m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x, m_quadrilateral.transform.Find("Right").Find("1").position.y + m_quadrilateral.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y, 0);
				// The Top group is moved to the left end piece, so the top side starts at the
				// top-left corner. This line has to come after the left end piece is placed,
				// because it copies that position.
				m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;

				// Quadrilateral branches compare m_index with the class field m_clickIndex, not
				// m_tri.m_clickIndex as the triangle branches do; otherwise they go to
				// CorrectAnimation in the same way.
				if (m_index < m_clickIndex)
				{
					// The "White" child of the current random quadrilateral entry is found through
					// m_randomQuadNum, then slid, recoloured and faded with the same timings as in
					// the triangle branches.
					iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest] + "").Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
						m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest] + "").Find("White").GetComponent<SpriteRenderer>().color = new Vector4(100 / 255.0f, 60 / 255.0f, 0 / 255.0f, 1.0f);
					yield return new WaitForSeconds(0.3f);
					m_randomQuadrilateral.transform.SetParent(m_consult.transform);
					iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
					Destroy(m_randomQuadrilateral);
					Destroy(m_quadrilateral);

					Vector4 m_myColor = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					// The quadrilateral buttons live on m_choiceBorder. Rectangle, Rhombus and
					// Parallelogram are restored only when their text is not already brown.
					// Trapezoid and Otherquadrilateral are re-enabled and recoloured every time,
					// without the colour test.
					if (m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceBorder.transform.Find("Rectangle").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Rectangle").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Rectangle").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceBorder.transform.Find("Rhombus").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Rhombus").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Rhombus").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<SpriteRenderer>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<BoxCollider2D>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<OnMouseAction>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					if (m_choiceBorder.transform.Find("Parallelogram").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceBorder.transform.Find("Parallelogram").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Parallelogram").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Parallelogram").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Parallelogram").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					m_choiceBorder.transform.Find("Otherquadrilateral").GetComponent<SpriteRenderer>().enabled = true;
					m_choiceBorder.transform.Find("Otherquadrilateral").GetComponent<BoxCollider2D>().enabled = true;
					m_choiceBorder.transform.Find("Otherquadrilateral").GetComponent<OnMouseAction>().enabled = true;
					m_choiceBorder.transform.Find("Otherquadrilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);

					// The new quadrilateral is placed 0.2 above m_consult and parented to it.
					// Unlike the triangle path, m_consult is not moved here, so it keeps its
					// current position.
					m_quadrilateral = Instantiate(m_quadrilateralPrefab);
					m_quadrilateral.name = "Quadrilateral";
					m_quadrilateral.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
					m_quadrilateral.transform.SetParent(m_consult.transform);
					iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", 0));
					m_consult.SetActive(false);
					m_randomQuadrilateral = Instantiate(m_randomQuadrilateralPrefab);
					m_randomQuadrilateral.name = "RandomQuadrilateral";
					// The random quadrilateral set is placed at (-3, 0), and only then is the
					// entry for m_currentTest activated.
					m_randomQuadrilateral.transform.position = new Vector3(-3, 0, 0);
					m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest] + "").gameObject.SetActive(true);

					// Only four parts are parsed here: name, left angle, bottom length and
					// rotation. m_tri.m_angle keeps its earlier value, and a name with fewer than
					// four parts throws IndexOutOfRangeException.
					string m_tempStr = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest] + "").GetChild(0).name;
					string[] m_splitStr = m_tempStr.Split('_');
					m_tri.name = m_splitStr[0];
					m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
					m_tri.m_bottomLength = float.Parse(m_splitStr[2]);
					m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
					m_duringAnimation = false;
					m_controlRodo = false;
					m_bgCollider.SetActive(false);
				} else { StartCoroutine(CorrectAnimation()); }
			} 
			else { StartCoroutine(ErrorAnimation()); }
		}
		// Rectangle branch: the bottom and top share one base width, measured on x, and the left
		// and right share another, measured on y from the prefab's Left.1 piece.
		if (m_description == "Rectangle")
		{
			m_bottomWidth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_leftWidth = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
			m_topWidth = m_bottomWidth;
			m_rightWidth = m_leftWidth;
			// A full end-piece width is subtracted from both sides. For example, a bottom of 3.0
			// and a left side of 2.0 with a 0.2 end piece give 2.8 and 1.8.
			m_posX = m_tri.m_bottomLength - 1.0f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
			m_posY = m_tri.m_leftLength  - 1.0f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
			m_bottomScaleX = m_posX / m_bottomWidth;
			m_leftScaleX = m_posY / m_leftWidth;
			m_topScaleX = m_bottomScaleX;
			m_rightScaleX = m_leftScaleX;
			// Both the bottom (m_gvPosx) and the left side (m_gvPosy) must lie within 0.15, with
			// the left angle exactly 90 and the name not one of the six Otherquadrilateral names.
			if (m_gvPosx - m_posX > -0.15f && m_gvPosx - m_posX < 0.15f && m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_tri.m_leftAngle == 90 && m_tri.name != "Otherquadrilateral0" && m_tri.name != "Otherquadrilateral1" && m_tri.name != "Otherquadrilateral2" && m_tri.name != "Otherquadrilateral3" && m_tri.name != "Otherquadrilateral4" && m_tri.name != "Otherquadrilateral5")
			{
				m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
				m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
				m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
				m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1, 1);
				m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
				m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
				m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
				// The vertical end pieces sit directly above their middle pieces, using the height
				// on y. The Top group is then moved to the left one, which closes the rectangle at
				// its top-left corner.
				m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("1").position.x, m_quadrilateral.transform.Find("Left").Find("1").position.y + m_quadrilateral.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y, 0);
				m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x, m_quadrilateral.transform.Find("Right").Find("1").position.y + m_quadrilateral.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y, 0);
				m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;

				// The next-test path is the same as the Square one, using m_clickIndex. The
				// restore list below has Square instead of Rectangle.
				if (m_index < m_clickIndex)
				{
					iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest] + "").Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
						m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest] + "").Find("White").GetComponent<SpriteRenderer>().color = new Vector4(100 / 255.0f, 60 / 255.0f, 0 / 255.0f, 1.0f);
					yield return new WaitForSeconds(0.3f);
					m_randomQuadrilateral.transform.SetParent(m_consult.transform);
					iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
					Destroy(m_randomQuadrilateral);
					Destroy(m_quadrilateral);

					Vector4 m_myColor = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					if (m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceBorder.transform.Find("Square").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Square").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Square").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceBorder.transform.Find("Rhombus").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Rhombus").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Rhombus").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<SpriteRenderer>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<BoxCollider2D>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<OnMouseAction>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					if (m_choiceBorder.transform.Find("Parallelogram").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceBorder.transform.Find("Parallelogram").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Parallelogram").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Parallelogram").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Parallelogram").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					m_choiceBorder.transform.Find("Otherquadrilateral").GetComponent<SpriteRenderer>().enabled = true;
					m_choiceBorder.transform.Find("Otherquadrilateral").GetComponent<BoxCollider2D>().enabled = true;
					m_choiceBorder.transform.Find("Otherquadrilateral").GetComponent<OnMouseAction>().enabled = true;
					m_choiceBorder.transform.Find("Otherquadrilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);

					// A new quadrilateral is created under m_consult, m_consult is reset and
					// hidden, and a random quadrilateral set is built for m_currentTest.
					m_quadrilateral = Instantiate(m_quadrilateralPrefab);
					m_quadrilateral.name = "Quadrilateral";
					m_quadrilateral.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
					m_quadrilateral.transform.SetParent(m_consult.transform);
					iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", 0));
					m_consult.SetActive(false);
					m_randomQuadrilateral = Instantiate(m_randomQuadrilateralPrefab);
					m_randomQuadrilateral.name = "RandomQuadrilateral";
					m_randomQuadrilateral.transform.position = new Vector3(-3, 0, 0);
					m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest] + "").gameObject.SetActive(true);

					// The same four-part parse as in the Square branch; m_tri.m_leftLength and
					// m_tri.m_angle are not touched.
					string m_tempStr = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest] + "").GetChild(0).name;
					string[] m_splitStr = m_tempStr.Split('_');
					m_tri.name = m_splitStr[0];
					m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
					m_tri.m_bottomLength = float.Parse(m_splitStr[2]);
					m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
					m_duringAnimation = false;
					m_controlRodo = false;
					m_bgCollider.SetActive(false);
				} else { StartCoroutine(CorrectAnimation()); }
			} 
			else { StartCoroutine(ErrorAnimation()); }
		}
		// Rhombus branch: all four sides share the length from m_consult's Square.1 width minus
		// half the end-piece width, so only the angle and the given left length decide the result.
		if (m_description == "Rhombus")
		{
			m_bottomWidth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_rightWidth = m_leftWidth = m_topWidth = m_bottomWidth;
			float m_width = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x;
				m_posX = m_width - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
			m_posY = m_posX;
			m_bottomScaleX = m_posX / m_bottomWidth;
			m_rightScaleX = m_leftScaleX = m_topScaleX = m_bottomScaleX;
			// The left angle from m_tri is wrapped into 0–180 if it is negative. For example, -60
			// becomes 120.
			float m_angle = m_tri.m_leftAngle;
			float tempX = 0;
			float tempY = 0;
			if (m_angle < 0) { m_angle = 180 + m_angle; }
			// Both branches yield the unit vector (cos a, sin a): for a at or above 90, -sin(a -
			// 90) equals cos a and cos(a - 90) equals sin a. For example, a = 120 gives (-0.5,
			// 0.866) either way.
			if (m_angle < 90)
			{
				tempX = Mathf.Cos(m_angle * Mathf.PI / 180);
				tempY = Mathf.Sin(m_angle * Mathf.PI / 180);
			}
			else
			{
				tempX = -Mathf.Sin((m_angle - 90) * Mathf.PI / 180);
				tempY = Mathf.Cos((m_angle - 90) * Mathf.PI / 180);
			}
			// Accepted when m_gvAngle is strictly within 10 degrees of the wrapped angle,
			// m_tri.m_leftLength is strictly within 0.15 of the side length, and the name is not
			// one of the Otherquadrilateral names. For example, an angle of 60 accepts m_gvAngle
			// 68 but not 70.
			if (m_gvAngle - m_angle > -10.0f && m_gvAngle - m_angle < 10.0f && m_tri.m_leftLength - m_posY < 0.15f && m_tri.m_leftLength - m_posY > -0.15f && m_tri.name != "Otherquadrilateral0" && m_tri.name != "Otherquadrilateral1" && m_tri.name != "Otherquadrilateral2" && m_tri.name != "Otherquadrilateral3" && m_tri.name != "Otherquadrilateral4" && m_tri.name != "Otherquadrilateral5")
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
				// The left and right end pieces both get the offset (tempX, tempY) times the side
				// length, from the left "Circle" and from the right middle piece, so the two
				// slanted sides are parallel. With a = 60 and a side of 2.9, the offset is (1.45,
				// 2.511).
				m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("Circle").position.x + tempX * m_posX,
				    m_quadrilateral.transform.Find("Left").Find("Circle").position.y + tempY * m_posY, 0);
				m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x + tempX * m_posX,
				    m_quadrilateral.transform.Find("Right").Find("1").position.y + tempY * m_posY, 0);
				// The Top group is moved onto the left end piece so the top side begins at the
				// top-left corner. This must follow the placement just above.
				m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;

				// The next-test path is the same as in the other quadrilateral branches. The
				// restore list below holds Square, Rectangle and Parallelogram, plus the two
				// buttons that are always restored.
				if (m_index < m_clickIndex)
				{
					iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest] + "").Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
						m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest] + "").Find("White").GetComponent<SpriteRenderer>().color = new Vector4(100 / 255.0f, 60 / 255.0f, 0 / 255.0f, 1.0f);
					yield return new WaitForSeconds(0.3f);
					m_randomQuadrilateral.transform.SetParent(m_consult.transform);
					iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
					Destroy(m_randomQuadrilateral);
					Destroy(m_quadrilateral);

					Vector4 m_myColor = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					if (m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceBorder.transform.Find("Square").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Square").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Square").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceBorder.transform.Find("Rectangle").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Rectangle").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Rectangle").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<SpriteRenderer>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<BoxCollider2D>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<OnMouseAction>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					if (m_choiceBorder.transform.Find("Parallelogram").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceBorder.transform.Find("Parallelogram").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Parallelogram").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Parallelogram").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Parallelogram").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					m_choiceBorder.transform.Find("Otherquadrilateral").GetComponent<SpriteRenderer>().enabled = true;
					m_choiceBorder.transform.Find("Otherquadrilateral").GetComponent<BoxCollider2D>().enabled = true;
					m_choiceBorder.transform.Find("Otherquadrilateral").GetComponent<OnMouseAction>().enabled = true;
					m_choiceBorder.transform.Find("Otherquadrilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);

					m_quadrilateral = Instantiate(m_quadrilateralPrefab);
					m_quadrilateral.name = "Quadrilateral";
					m_quadrilateral.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
					m_quadrilateral.transform.SetParent(m_consult.transform);
					iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", 0));
					m_consult.SetActive(false);
					m_randomQuadrilateral = Instantiate(m_randomQuadrilateralPrefab);
					m_randomQuadrilateral.name = "RandomQuadrilateral";
					m_randomQuadrilateral.transform.position = new Vector3(-3, 0, 0);
					m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest] + "").gameObject.SetActive(true);

					// The four-part parse reloads m_tri for the next quadrilateral; the side
					// lengths that this branch checks against are not part of it.
					string m_tempStr = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest] + "").GetChild(0).name;
					string[] m_splitStr = m_tempStr.Split('_');
					m_tri.name = m_splitStr[0];
					m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
					m_tri.m_bottomLength = float.Parse(m_splitStr[2]);
					m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
					m_duringAnimation = false;
					m_controlRodo = false;
					m_bgCollider.SetActive(false);
				} else { StartCoroutine(CorrectAnimation()); }
			} 
			else { StartCoroutine(ErrorAnimation()); }
		}
		// Trapezoid branch: each of the four sides has its own base width. The bottom and top are
		// measured on x and the left and right on y, because the top and right lengths differ from
		// the bottom and left.
		if (m_description == "Trapezoid")
		{
			m_bottomWidth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_leftWidth = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
			m_topWidth = m_quadrilateralPrefab.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_rightWidth = m_quadrilateralPrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y;
			// The right side's angle is 180 - m_tri.m_angle - 2.2. For example, m_tri.m_angle 70
			// gives 107.8. The left side instead uses the field m_trapeAngle.
			float m_angle = 180 - m_tri.m_angle - 2.2f;
			float tempX = 0;
			float tempY = 0;
			float tempX0 = 0;
			float tempY0 = 0;
			float m_posX0 = 0;
			float m_posY0 = 0;
			if (m_angle < 0) { m_angle = 180 + m_angle; }
			// The test is on m_angle, but it picks the formula for both unit vectors. Each form
			// gives (cos, sin) of its own angle, as in the Rhombus branch, so the choice does not
			// change the values.
			if (m_angle < 90)
			{
				tempX = Mathf.Cos(m_trapeAngle * Mathf.PI / 180);
				tempY = Mathf.Sin(m_trapeAngle * Mathf.PI / 180);
				tempX0 = Mathf.Cos(m_angle * Mathf.PI / 180);
				tempY0 = Mathf.Sin(m_angle * Mathf.PI / 180);
			}
			else
			{
				tempX = -Mathf.Sin((m_trapeAngle - 90) * Mathf.PI / 180);
				tempY = Mathf.Cos((m_trapeAngle - 90) * Mathf.PI / 180);
				tempX0 = -Mathf.Sin((m_angle - 90) * Mathf.PI / 180);
				tempY0 = Mathf.Cos((m_angle - 90) * Mathf.PI / 180);
			}
			// The bottom is m_consult's Square.1 width minus one full end-piece width. The left,
			// top and right lengths are taken directly from m_tri.
			float width = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x;
				m_posX = width - 1 * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
			m_posY = m_tri.m_leftLength;
			m_posX0 = m_tri.m_topLength;
			m_posY0 = m_tri.m_rightLength;
			m_bottomScaleX = m_posX / m_bottomWidth;
			m_leftScaleX = m_posY / m_leftWidth;
			m_topScaleX = m_posX0 / m_topWidth;
			m_rightScaleX = m_posY0 / m_rightWidth;
			print(m_gvPosy - m_posY0);
			print(m_gvAngle - m_angle);
			// Accepted when the right side length m_posY0 is strictly within 0.15 of m_gvPosy,
			// m_gvAngle is strictly within 10 degrees of m_angle, and m_tri.name is exactly
			// "Trapezoid", which also rules out the Otherquadrilateral names.
			if (m_gvPosy - m_posY0 > -0.15f && m_gvPosy - m_posY0 < 0.15f && m_gvAngle - m_angle > -10.0f && m_gvAngle - m_angle < 10.0f && m_tri.name == "Trapezoid" && m_tri.name != "Otherquadrilateral0" && m_tri.name != "Otherquadrilateral1" && m_tri.name != "Otherquadrilateral2" && m_tri.name != "Otherquadrilateral3" && m_tri.name != "Otherquadrilateral4" && m_tri.name != "Otherquadrilateral5")
			{
				// The Left group turns by m_trapeAngle and the Right group by m_angle - 90. For
				// example, 107.8 turns the right side by 17.8 degrees.
				m_quadrilateral.transform.Find("Left").localEulerAngles = new Vector3(0, 0, m_trapeAngle);
				m_quadrilateral.transform.Find("Right").localEulerAngles = new Vector3(0, 0, m_angle - 90);

				m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX, 1, 1);
				m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX, 1, 1);
				m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX, 1, 1);
				m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX, 1, 1);
				m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
				m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Bottom").Find("2").position.y, 0);
				m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x, m_quadrilateral.transform.Find("Top").Find("2").position.y, 0);
				m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("Circle").position.x + tempX * m_posY,
				    m_quadrilateral.transform.Find("Left").Find("Circle").position.y + tempY0 * m_posY0, 0);
				m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x + tempX0 * m_posY0,
				    m_quadrilateral.transform.Find("Right").Find("1").position.y + tempY0 * m_posY0, 0);
				// The Top group is moved to the left end piece, as in the other quadrilateral
				// branches, so the top side starts at the top-left corner.
				m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
				// Unlike the other labels, a match here goes straight to CorrectAnimation. There
				// is no m_index comparison and no rebuild of the next shape in this branch.
				StartCoroutine(CorrectAnimation());
			} 
			else { StartCoroutine(ErrorAnimation()); }

		}
		// Parallelogram branch: the top copies the bottom and the right copies the left, with each
		// pair's base width measured on x and y respectively.
		if (m_description == "Parallelogram")
		{
			m_bottomWidth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_leftWidth = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
			m_topWidth = m_bottomWidth;
			m_rightWidth = m_leftWidth;
			float m_angle = m_tri.m_leftAngle;
			float tempX = 0;
			float tempY = 0;
			// The left angle is wrapped and turned into a unit vector the same way as in the
			// Rhombus branch. For example, 45 gives (0.707, 0.707).
			if (m_angle < 0) { m_angle = 180 + m_angle; }
			if (m_angle < 90)
			{
				tempX = Mathf.Cos(m_angle * Mathf.PI / 180);
				tempY = Mathf.Sin(m_angle * Mathf.PI / 180);
			}
			else
			{
				tempX = -Mathf.Sin((m_angle - 90) * Mathf.PI / 180);
				tempY = Mathf.Cos((m_angle - 90) * Mathf.PI / 180);
			}
			// The bottom comes from m_consult's Square.1 width minus half the end-piece width. The
			// slanted sides take m_tri.m_leftLength.
			float width = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x;
				m_posX = width - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
			m_posY = m_tri.m_leftLength;
	
			m_bottomScaleX = m_posX / m_bottomWidth;
			m_leftScaleX = m_posY / m_leftWidth;
			m_topScaleX = m_bottomScaleX;

			m_rightScaleX = m_leftScaleX;
			// Accepted when m_gvPosy is strictly within 0.15 of the left length, m_gvAngle is
			// strictly within 10 degrees of the angle, and the name is not one of the six
			// Otherquadrilateral names.
			if (m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f && m_gvAngle - m_angle > -10.0f && m_gvAngle - m_angle < 10.0f && m_tri.name != "Otherquadrilateral0" && m_tri.name != "Otherquadrilateral1" && m_tri.name != "Otherquadrilateral2" && m_tri.name != "Otherquadrilateral3" && m_tri.name != "Otherquadrilateral4" && m_tri.name != "Otherquadrilateral5")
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

				// The left and right end pieces get the same offset, the unit vector times the
				// left length. With an angle of 45 and a side of 2, the offset is (1.414, 1.414),
				// which keeps the two sides parallel.
				m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("Circle").position.x + tempX * m_posY,
				    m_quadrilateral.transform.Find("Left").Find("Circle").position.y + tempY * m_posY, 0);
				m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x + tempX * m_posY,
				    m_quadrilateral.transform.Find("Right").Find("1").position.y + tempY * m_posY, 0);
				// The Top group is moved onto the left end piece after that piece is placed, so
				// the top side begins at the top-left corner.
				m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;

				// The next-test path is the same as in the other quadrilateral branches. The
				// restore list below has Rhombus in place of Parallelogram.
				if (m_index < m_clickIndex)
				{
					iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest] + "").Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
						m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest] + "").Find("White").GetComponent<SpriteRenderer>().color = new Vector4(100 / 255.0f, 60 / 255.0f, 0 / 255.0f, 1.0f);
					yield return new WaitForSeconds(0.3f);
					m_randomQuadrilateral.transform.SetParent(m_consult.transform);
					iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
					Destroy(m_randomQuadrilateral);
					Destroy(m_quadrilateral);

					Vector4 m_myColor = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					if (m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceBorder.transform.Find("Square").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Square").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Square").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					if (m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceBorder.transform.Find("Rectangle").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Rectangle").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Rectangle").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<SpriteRenderer>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<BoxCollider2D>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").GetComponent<OnMouseAction>().enabled = true;
					m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					if (m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color.r != m_myColor.x)
					{
						m_choiceBorder.transform.Find("Rhombus").GetComponent<SpriteRenderer>().enabled = true;
						m_choiceBorder.transform.Find("Rhombus").GetComponent<BoxCollider2D>().enabled = true;
						m_choiceBorder.transform.Find("Rhombus").GetComponent<OnMouseAction>().enabled = true;
						m_choiceBorder.transform.Find("Rhombus").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);
					}
					m_choiceBorder.transform.Find("Otherquadrilateral").GetComponent<SpriteRenderer>().enabled = true;
					m_choiceBorder.transform.Find("Otherquadrilateral").GetComponent<BoxCollider2D>().enabled = true;
					m_choiceBorder.transform.Find("Otherquadrilateral").GetComponent<OnMouseAction>().enabled = true;
					m_choiceBorder.transform.Find("Otherquadrilateral").Find("Description").GetComponent<TextMesh>().color = new Vector4(107 / 255.0f, 57 / 255.0f, 0, 1);

					// The new quadrilateral is placed 0.2 above m_consult, which stays where it
					// is. The random set for m_currentTest is rebuilt at (-3, 0).
					m_quadrilateral = Instantiate(m_quadrilateralPrefab);
					m_quadrilateral.name = "Quadrilateral";
					m_quadrilateral.transform.position = m_consult.transform.position + new Vector3(0, 0.2f, 0);
					m_quadrilateral.transform.SetParent(m_consult.transform);
					iTween.ColorTo(m_consult, iTween.Hash("a", 1, "time", 0));
					m_consult.SetActive(false);
					m_randomQuadrilateral = Instantiate(m_randomQuadrilateralPrefab);
					m_randomQuadrilateral.name = "RandomQuadrilateral";
					m_randomQuadrilateral.transform.position = new Vector3(-3, 0, 0);
					m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest] + "").gameObject.SetActive(true);

					// The last four-part parse refreshes the name, left angle, bottom length and
					// rotation. The state flags are cleared only after all four values parse
					// without error.
					string m_tempStr = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest] + "").GetChild(0).name;
					string[] m_splitStr = m_tempStr.Split('_');
					m_tri.name = m_splitStr[0];
					m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
					m_tri.m_bottomLength = float.Parse(m_splitStr[2]);
					m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
					m_duringAnimation = false;
					m_controlRodo = false;
					m_bgCollider.SetActive(false);
				} else { StartCoroutine(CorrectAnimation()); }
			} 
			else { StartCoroutine(ErrorAnimation()); }
		}
	}
}
