/*
 * Checks, for two answer columns of an addition equation, whether the digit the learner picked
 * matches the beads stacked for that place, and animates the outcome. EquationAddAnswer3 gathers
 * both operands' beads, plus a carried bead when one is marked, into m_listCurrBead and then
 * starts EquationAnswer3Carry. EquationAnswer2Carry runs the same check for the column using
 * m_listBeadIndiviual slots, with an extra path for ten or more beads. Both checkers read the
 * picked digit from m_pickedObj's name and fly a copy of it to a slot in m_listTextEquation3. They
 * then hide the texts in m_listMoveText and either light the counted beads or paint an answer text
 * red and call Failing. State passes between the coroutines only through shared fields such as
 * m_listCurrBead, m_listMoveText, m_listAnswerText and m_duringAnimation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public partial class ArithmeticAlgorithmManager : SectionManager {
 	#region Equation Intialize Function
	/// <summary>
	/// Compares the picked digit with m_listCurrBead.Count along one of three paths: ten or more
	/// beads (carry), no beads, or one to nine beads. Every success path clears m_duringAnimation
	/// and moves m_border under m_listTextEquation1[4]. Every failure path sets m_duringAnimation
	/// and ends in Failing.
	/// </summary>
	IEnumerator EquationAnswer2Carry()
	{
		// With ten or more beads a carry is due, so the expected digit is Count - 10. For example,
		// 13 beads expect "3".
		if (m_listCurrBead.Count > 9)
		{
			// CarryMove runs on its own while this coroutine waits a fixed 2 seconds, so the carry
			// animation must finish within that time.
			StartCoroutine(CarryMove(m_bead.transform.GetChild(3).gameObject, 4, 2));  // carry move
			yield return new WaitForSeconds(2);
			// Exactly ten beads leave nothing in this place, so the only correct digit is "0" and
			// no beads are shown.
			if (m_listCurrBead.Count - 10 == 0)
			{
				// The copy starts above the ninth slot of m_listBeadIndiviual, so that list needs
				// at least nine entries.
				GameObject m_changeText = Instantiate(m_text, new Vector2(m_listBeadIndiviual[0].transform.position.x, m_listBeadIndiviual[8].transform.position.y + 0.5f), Quaternion.identity);
				// The learner's digit is the fifth character of m_pickedObj's name, so that name must
				// be at least five characters long.
				m_changeText.GetComponent<TextMesh>().text = m_pickedObj.name.Substring(4, 1);
				m_changeText.GetComponent<TextMesh>().fontSize = 100;
				m_listAnswerText.Add(m_changeText);
				m_changeText.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
				// The text first lands one unit below its slot and only rises into the slot on a
				// correct answer. A wrong answer leaves it short of the slot.
				iTween.MoveTo(m_changeText, iTween.Hash("x", m_listTextEquation3[3].transform.position.x, "y", m_listTextEquation3[3].transform.position.y - 1, 
				                                        "time", 1f, "easetype", iTween.EaseType.easeInBounce)); // replacement text 
				yield return new WaitForSeconds(1.1f);
				// Texts carried by earlier steps are hidden by scaling them to zero rather than
				// destroying them, so they stay in m_listMoveText.
				for (int i = 0; i < m_listMoveText.Count; i++) // replacement text 
				{
					m_listMoveText[i].transform.localScale = new Vector2(0, 0);
				}
				// This compares strings because the zero case has no bead count to compare
				// against.
				if (m_pickedObj.name.Substring(4, 1) == "0")
				{
					iTween.MoveTo(m_changeText, iTween.Hash("x", m_listTextEquation3[3].transform.position.x, "y", m_listTextEquation3[3].transform.position.y,
					                                        "time", 0.5f, "easetype", iTween.EaseType.easeInBounce)); // replacement text to number
					yield return new WaitForSeconds(0.55f);
					m_duringAnimation = false;
					// If the target slot in the equation has no text, the flown copy is hidden as
					// well.
					if (m_listTextEquation3[3].GetComponent<TextMesh>().text == string.Empty)
					{
						m_changeText.transform.localScale = new Vector2(0, 0);
					}
					m_border.transform.position = new Vector2(m_listTextEquation1[4].transform.position.x, m_listTextEquation1[4].transform.position.y - 2.5f); // color transfer the equation line
				}
				else
				{
					// m_duringAnimation is set before the failure animation so that nothing else
					// starts while it plays.
					m_duringAnimation = true;
					// The third entry of m_listAnswerText is painted red and dropped to y -4.5.
					// This requires at least three answer texts to exist by now.
					m_listAnswerText[2].GetComponent<TextMesh>().color = Color.red;
					iTween.MoveTo(m_listAnswerText[2].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.easeInBounce)); // what you need
					yield return new WaitForSeconds(0.81f);
					Failing();
				}
			}
			else
			{
				// Only the Count - 10 beads left after the carry are placed. Bead i lifts to 0.8
				// above the top slot at slot i's x, then drops to slot i's y. With 13 beads, beads
				// 0 to 2 fill slots 0 to 2.
				for (int i = 0; i < m_listCurrBead.Count - 10; i++)
				{
					iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash("x", m_listBeadIndiviual[i].transform.position.x, 
					                                                        "y", m_listBeadIndiviual[m_listBeadIndiviual.Count-1].transform.position.y + 0.8f,  // go up
					                                                        "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
				}
				// The wait of 0.81 s exceeds the 0.5 s tween, so the drop starts after the lift
				// ends.
				yield return new WaitForSeconds(0.81f);
				for (int i = 0; i < m_listCurrBead.Count - 10; i++)
				{
					iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash("y", m_listBeadIndiviual[i].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
				}
				yield return new WaitForSeconds(0.51f); 
				// The copy starts one unit above the top slot of m_listBeadIndiviual, not above
				// slot 8 as on the zero paths.
				GameObject m_changeText = Instantiate(m_text, new Vector2(m_listBeadIndiviual[0].transform.position.x, 
				                                                          m_listBeadIndiviual[m_listBeadIndiviual.Count-1].transform.position.y + 1), 
				                                                          Quaternion.identity);
				m_changeText.GetComponent<TextMesh>().text = m_pickedObj.name.Substring(4, 1);
				m_changeText.GetComponent<TextMesh>().fontSize = 100;
				m_changeText.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
				m_listAnswerText.Add(m_changeText);
				iTween.MoveTo(m_changeText, iTween.Hash("x", m_listTextEquation3[3].transform.position.x, "y", m_listTextEquation3[3].transform.position.y - 1, 
				                                        "time", 1f, "easetype", iTween.EaseType.easeInBounce)); // replacement text  
				yield return new WaitForSeconds(1.1f);
				for (int i = 0; i < m_listMoveText.Count; i++) // replacement text 
				{
					m_listMoveText[i].transform.localScale = new Vector2(0, 0);
				}
				// int.Parse throws if the fifth character is not a digit. For example, the digit 3
				// with 13 beads passes because 3 + 10 == 13.
				if (int.Parse(m_pickedObj.name.Substring(4, 1)) + 10 == m_listCurrBead.Count)
				{
					iTween.MoveTo(m_changeText, iTween.Hash("x", m_listTextEquation3[3].transform.position.x, "y", m_listTextEquation3[3].transform.position.y,
					                                        "time", 0.5f, "easetype", iTween.EaseType.easeInBounce)); // replacement text to number
					yield return new WaitForSeconds(0.55f);
					// Each occupied slot switches its sprite from child 2 to child 1, marking the
					// beads as counted.
					for (int i = 0; i < m_listCurrBead.Count - 10; i++)
					{
						m_listBeadIndiviual[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						m_listBeadIndiviual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					}
					m_duringAnimation = false;
					if (m_listTextEquation3[3].GetComponent<TextMesh>().text == string.Empty)
					{
						m_changeText.transform.localScale = new Vector2(0, 0);
					}
					m_border.transform.position = new Vector2(m_listTextEquation1[4].transform.position.x, m_listTextEquation1[4].transform.position.y - 2.5f); // color transfer the equation line
				}
				else
				{
					// This is the same failure sequence as the exactly-ten case: red answer text,
					// drop, then Failing.
					m_duringAnimation = true;
					m_listAnswerText[2].GetComponent<TextMesh>().color = Color.red;
					iTween.MoveTo(m_listAnswerText[2].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.easeInBounce));
					yield return new WaitForSeconds(0.81f);
					Failing();
				}
			}
		}
		else if (m_listCurrBead.Count == 0)
		{
			// With no beads at all, the expected digit is "0". This path matches the exactly-ten
			// path, except that no carry runs.
			GameObject m_changeText = Instantiate(m_text, new Vector2(m_listBeadIndiviual[0].transform.position.x, m_listBeadIndiviual[8].transform.position.y + 0.5f), Quaternion.identity);
			m_changeText.GetComponent<TextMesh>().text = m_pickedObj.name.Substring(4, 1);
			m_changeText.GetComponent<TextMesh>().fontSize = 100;
			m_listAnswerText.Add(m_changeText);
			m_changeText.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
			iTween.MoveTo(m_changeText, iTween.Hash("x", m_listTextEquation3[3].transform.position.x, "y", m_listTextEquation3[3].transform.position.y - 1, 
			                                        "time", 1f, "easetype", iTween.EaseType.easeInBounce)); // replacement text  
			yield return new WaitForSeconds(1.1f);
			for (int i = 0; i < m_listMoveText.Count; i++) // replacement text 
			{
				m_listMoveText[i].transform.localScale = new Vector2(0, 0);
			}
			if (m_pickedObj.name.Substring(4, 1) == "0")
			{
				iTween.MoveTo(m_changeText, iTween.Hash("x", m_listTextEquation3[3].transform.position.x, "y", m_listTextEquation3[3].transform.position.y,
				                                        "time", 0.5f, "easetype", iTween.EaseType.easeInBounce)); // replacement text to number
				yield return new WaitForSeconds(0.55f);
				m_duringAnimation = false;
				if (m_listTextEquation3[3].GetComponent<TextMesh>().text == string.Empty)
				{
					m_changeText.transform.localScale = new Vector2(0, 0);
				}
				m_border.transform.position = new Vector2(m_listTextEquation1[4].transform.position.x, m_listTextEquation1[4].transform.position.y - 2.5f); // color transfer the equation line
			}
			else
			{
				m_duringAnimation = true;
				m_listAnswerText[2].GetComponent<TextMesh>().color = Color.red;
				iTween.MoveTo(m_listAnswerText[2].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.easeInBounce)); // what you need
				yield return new WaitForSeconds(0.81f);
				Failing();
			}
		}
		else
		{
			// With one to nine beads, every bead moves into the slot with the same index. The lift
			// and drop follow the same timing as the leftover beads in the carry path.
			for (int i = 0; i < m_listCurrBead.Count; i++)
			{
				iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash("x", m_listBeadIndiviual[i].transform.position.x, 
				                                                        "y", m_listBeadIndiviual[m_listBeadIndiviual.Count-1].transform.position.y + 0.8f,  // go up
				                                                        "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
			}
			yield return new WaitForSeconds(0.81f);
			for (int i = 0; i < m_listCurrBead.Count; i++)
			{
				iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash("y", m_listBeadIndiviual[i].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
			}
			yield return new WaitForSeconds(0.51f); 
			GameObject m_changeText = Instantiate(m_text, new Vector2(m_listBeadIndiviual[0].transform.position.x, m_listBeadIndiviual[m_listBeadIndiviual.Count-1].transform.position.y + 1), Quaternion.identity);
			m_changeText.GetComponent<TextMesh>().text = m_pickedObj.name.Substring(4, 1);
			m_changeText.GetComponent<TextMesh>().fontSize = 100;
			m_changeText.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
			m_listAnswerText.Add(m_changeText);
			iTween.MoveTo(m_changeText, iTween.Hash("x", m_listTextEquation3[3].transform.position.x, "y", m_listTextEquation3[3].transform.position.y - 1, 
			                                        "time", 1f, "easetype", iTween.EaseType.easeInBounce)); // replacement text  
			yield return new WaitForSeconds(1.1f);
			for (int i = 0; i < m_listMoveText.Count; i++) // replacement text 
			{
				m_listMoveText[i].transform.localScale = new Vector2(0, 0);
			}
			// The digit must equal the bead count directly. For example, with 7 beads, "7" passes
			// and "5" fails.
			if (int.Parse(m_pickedObj.name.Substring(4, 1)) == m_listCurrBead.Count)
			{
				iTween.MoveTo(m_changeText, iTween.Hash("x", m_listTextEquation3[3].transform.position.x, "y", m_listTextEquation3[3].transform.position.y,
				                                        "time", 0.5f, "easetype", iTween.EaseType.easeInBounce)); // replacement text to number
				yield return new WaitForSeconds(0.55f);
				// Only the first Count slots are marked, so the slots above the stack keep their
				// original sprites.
				for (int i = 0; i < m_listCurrBead.Count; i++)
				{
					m_listBeadIndiviual[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					m_listBeadIndiviual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
				}
				m_duringAnimation = false;
				if (m_listTextEquation3[3].GetComponent<TextMesh>().text == string.Empty)
				{
					m_changeText.transform.localScale = new Vector2(0, 0);
				}
				m_border.transform.position = new Vector2(m_listTextEquation1[4].transform.position.x, m_listTextEquation1[4].transform.position.y - 2.5f); // color transfer the equation line
			}
			else
			{
				m_duringAnimation = true;
				m_listAnswerText[2].GetComponent<TextMesh>().color = Color.red;
				iTween.MoveTo(m_listAnswerText[2].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.easeInBounce));
				yield return new WaitForSeconds(0.81f);
				Failing();
			}
		}
	}
	/// <summary>
	/// Builds the bead stack for the next column from the operand beads and any carry, then hands
	/// the check to EquationAnswer3Carry.
	/// </summary>
	IEnumerator EquationAddAnswer3()
	{
		// DesstroyList is called on m_listCurrBead before the list is filled again below.
		DesstroyList(m_listCurrBead);
		// The second operand's column is animated first. The first operand's starts 0.85 s later,
		// and both use bead prefab child 3, the same one CarryMove uses.
		StartCoroutine(Equation2(m_listTextEquation2, 4, new Vector2(3, -4.5f), m_listBeadTen2, m_bead.transform.GetChild(3).gameObject, false));
		yield return new WaitForSeconds(0.85f);
		StartCoroutine(Equation2(m_listTextEquation1, 4, new Vector2(1, -4.5f), m_listBeadTen1, m_bead.transform.GetChild(3).gameObject, false));
		// The symbol moved here is index 0. Index 2 is moved later, and only when a carry is
		// marked.
		Movesymbol(true, 0);
		yield return new WaitForSeconds(0.85f);
		// Each bead of the second operand is stacked on top of the first operand's column. Bead i
		// rises (i + 1) bead lengths above its base. For example, with two beads in the first
		// operand and three in the second, they sit 1, 2 and 3 lengths above the top one.
		for (int i = 0; i < m_listBeadTen2.Count; i++)
		{
			// If the first operand has no beads, the stack starts from x = 1 and y = -4 instead of
			// from its top bead.
			if (m_listBeadTen1.Count == 0)
			{
				iTween.MoveTo(m_listBeadTen2[i].gameObject, iTween.Hash("x", 1f, "y", -4 + m_beadlength * (i + 1), "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
			}
			else
			{
				// The top bead's position is read at the time of this call, so that column must
				// already sit where it will stay.
				iTween.MoveTo(m_listBeadTen2[i].gameObject, iTween.Hash("x", m_listBeadTen1[0].transform.position.x, "y", m_listBeadTen1[m_listBeadTen1.Count - 1].transform.position.y + m_beadlength * (i + 1), "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
			}
		}
		yield return new WaitForSeconds(0.55f);
		// The order is first operand, then second operand, which matches bottom-to-top in the
		// stack. The carry bead is appended last, and EquationAnswer3Carry maps list index i to
		// slot i.
		for (int i = 0; i < m_listBeadTen1.Count; i++)
		{
			m_listCurrBead.Add(m_listBeadTen1[i]);
		}
		for (int i = 0; i < m_listBeadTen2.Count; i++)
		{
			m_listCurrBead.Add(m_listBeadTen2[i]);
		}
		// A "1" in m_listRegroupText[2] marks a carry from the tens column. The carry digit moves down and
		// becomes one extra bead on top of the stack.
		if (m_listRegroupText[2].GetComponent<TextMesh>().text == "1")
		{
			// The clone starts at the regroup digit's position and flies to (5, -4.5).
			GameObject m_textClone1 = Instantiate(m_text, m_listRegroupText[2].transform.position, Quaternion.identity);
			m_textClone1.GetComponent<TextMesh>().text = "1";
			m_textClone1.GetComponent<TextMesh>().fontSize = 100;
			m_textClone1.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
			// Adding the clone to m_listMoveText lets the checker hide it once the answer text
			// arrives.
			m_listMoveText.Add(m_textClone1);
			iTween.MoveTo(m_textClone1, iTween.Hash("x", 5, "y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.easeInBounce));
			Movesymbol(true, 2);
			yield return new WaitForSeconds(0.81f);
			// The carry bead appears at (5, -4) with its child 1 sprite enabled, so it shows in
			// the counted style right away.
			GameObject m_beadClone = Instantiate(m_bead.transform.GetChild(3).gameObject, new Vector2(5, -4), Quaternion.identity);
			m_beadClone.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			// With no operand beads, the carry bead becomes the bottom of the stack at y = -4.
			// Otherwise it sits one bead length above the current top bead.
			if (m_listCurrBead.Count == 0)
			{
				iTween.MoveTo(m_beadClone, iTween.Hash("x", 1, "y", -4, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
			}
			else
			{
				iTween.MoveTo(m_beadClone, iTween.Hash("x", 1, "y", m_listCurrBead[m_listCurrBead.Count - 1].transform.position.y + m_beadlength, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
			}
			yield return new WaitForSeconds(0.51f);
			m_listCurrBead.Add(m_beadClone);
			// The bead is added only after its 0.51 s move, so the checker counts it in
			// m_listCurrBead.
			StartCoroutine(EquationAnswer3Carry());
		}
		else
		{
			StartCoroutine(EquationAnswer3Carry());
		}
	}
	/// <summary>
	/// Checks the picked digit against the stack built by EquationAddAnswer3, using m_listBeadTen
	/// slots, m_listTextEquation3[4] and the fourth entry of m_listAnswerText. It has no path for
	/// ten or more beads.
	/// </summary>
	IEnumerator EquationAnswer3Carry()
	{
		// An empty stack expects "0". The copy starts above the ninth m_listBeadTen slot, so that
		// list needs at least nine entries.
		if (m_listCurrBead.Count == 0)
		{
			GameObject m_changeText = Instantiate(m_text, new Vector2(m_listBeadTen[0].transform.position.x, m_listBeadTen[8].transform.position.y + 0.5f), Quaternion.identity);
			m_changeText.GetComponent<TextMesh>().text = m_pickedObj.name.Substring(4, 1);
			m_changeText.GetComponent<TextMesh>().fontSize = 100;
			m_listAnswerText.Add(m_changeText);
            m_changeText.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
			iTween.MoveTo(m_changeText, iTween.Hash("x", m_listTextEquation3[4].transform.position.x, "y", m_listTextEquation3[4].transform.position.y - 1, 
			                                        "time", 1f, "easetype", iTween.EaseType.easeInBounce)); // replacement text 
			yield return new WaitForSeconds(1.1f);
			for (int i = 0; i < m_listMoveText.Count; i++) // replacement text 
			{
				m_listMoveText[i].transform.localScale = new Vector2(0, 0);
			}
			// Success here also hides the flown copy without checking the slot's text, and then
			// calls PassTrouble.
			if (m_pickedObj.name.Substring(4, 1) == "0")
			{
				iTween.MoveTo(m_changeText, iTween.Hash("x", m_listTextEquation3[4].transform.position.x, "y", m_listTextEquation3[4].transform.position.y,
				                                        "time", 0.5f, "easetype", iTween.EaseType.easeInBounce)); // replacement text to number
				yield return new WaitForSeconds(0.55f);
				// Unlike the success paths in EquationAnswer2Carry, m_duringAnimation is set to
				// true, not cleared, before PassTrouble.
				m_duringAnimation = true;
				m_changeText.transform.localScale = new Vector2(0, 0);
				PassTrouble();
			}
			else
			{
				m_duringAnimation = true;
				m_listAnswerText[3].GetComponent<TextMesh>().color = Color.red;
				iTween.MoveTo(m_listAnswerText[3].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.easeInBounce)); // what you need
				yield return new WaitForSeconds(0.81f);
				Failing();
			}
		}
		else
		{
			// Stack bead i moves to m_listBeadTen slot i, so the slot list must hold at least
			// m_listCurrBead.Count entries.
			for (int i = 0; i < m_listCurrBead.Count; i++)
			{
				iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash("x", m_listBeadTen[i].transform.position.x, 
				                                                        "y", m_listBeadTen[m_listBeadTen.Count-1].transform.position.y + 0.8f,  // go up
				                                                        "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
			}
			yield return new WaitForSeconds(0.81f);
			for (int i = 0; i < m_listCurrBead.Count; i++)
			{
				iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash("y", m_listBeadTen[i].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
			}
			yield return new WaitForSeconds(0.51f); 
			GameObject m_changeText = Instantiate(m_text, new Vector2(m_listBeadTen[0].transform.position.x, m_listBeadTen[m_listBeadTen.Count-1].transform.position.y + 1), Quaternion.identity);
			m_changeText.GetComponent<TextMesh>().text = m_pickedObj.name.Substring(4, 1);
			m_changeText.GetComponent<TextMesh>().fontSize = 100;
			m_changeText.GetComponent<TextMesh>().color =  new Color32(47, 47, 47, 255);
			m_listAnswerText.Add(m_changeText);
			iTween.MoveTo(m_changeText, iTween.Hash("x", m_listTextEquation3[4].transform.position.x, "y", m_listTextEquation3[4].transform.position.y - 1, 
			                                        "time", 1f, "easetype", iTween.EaseType.easeInBounce)); // replacement text  
			yield return new WaitForSeconds(1.1f);
			for (int i = 0; i < m_listMoveText.Count; i++) // replacement text 
			{
				m_listMoveText[i].transform.localScale = new Vector2(0, 0);
			}
			// This is a direct comparison. For example, two operand beads plus one carry bead make
			// 3, so only "3" passes.
			if (int.Parse(m_pickedObj.name.Substring(4, 1)) == m_listCurrBead.Count)
			{
				iTween.MoveTo(m_changeText, iTween.Hash("x", m_listTextEquation3[4].transform.position.x, "y", m_listTextEquation3[4].transform.position.y,
				                                        "time", 0.55f, "easetype", iTween.EaseType.easeInBounce)); // replacement text to number
				yield return new WaitForSeconds(0.55f);
				for (int i = 0; i < m_listCurrBead.Count; i++)
				{
					m_listBeadTen[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					m_listBeadTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
				}
				// As on the zero path, success leaves m_duringAnimation true and passes control to
				// PassTrouble.
				m_duringAnimation = true;
				PassTrouble();
			}
			else
			{
				// On failure, the fourth entry of m_listAnswerText is painted red and dropped to y
				// -4.5 before Failing.
				m_duringAnimation = true;
				m_listAnswerText[3].GetComponent<TextMesh>().color = Color.red;
				iTween.MoveTo(m_listAnswerText[3].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.easeInBounce)); // what you need
				yield return new WaitForSeconds(0.81f);
				Failing();
			}
		}
	}
	#endregion
}
