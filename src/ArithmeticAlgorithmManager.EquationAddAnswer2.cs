/*
 * Animates the column-addition steps of a bead-based arithmetic exercise as Unity coroutines,
 * timed by iTween tweens and fixed WaitForSeconds pauses. EquationAddAnswer2 rebuilds the bead
 * stacks for two equation rows, stacks the second row's beads on top of the first, and records
 * them bottom to top in m_listCurrBead. It adds a carry bead when the regroup text reads "1", then
 * hands off to EquationAnswer2Carry. EquationAnswer1Carry uses m_listCurrBead's count to decide
 * whether ten beads carry away, settles the remaining beads into the m_listBeadTenthDiec slots,
 * and grades the picked digit. Both methods share m_listCurrBead and m_listMoveText, and
 * EquationAnswer1Carry sets m_duringAnimation false on a correct digit and true on a wrong one.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
using System.Linq;

public partial class ArithmeticAlgorithmManager : SectionManager
{
	/// <summary>
	/// Checks the learner's ones-column answer digit, taken from m_pickedObj's name at index 4, against
	/// the bead count in m_listCurrBead. A correct digit settles into m_listTextEquation3[1]; a
	/// wrong one turns red, drops and Failing() runs.
	/// </summary>
	IEnumerator EquationAnswer1Carry()
	{
		// There are three cases by bead count: ten or more means a carry, zero means the answer
		// must be 0, and one to nine means the digit must equal the count.
		if (m_listCurrBead.Count > 9)
		{
			// CarryMove runs alongside this coroutine, and the fixed 2-second wait gives it time
			// before the answer steps begin.
			StartCoroutine(CarryMove(m_bead.transform.GetChild(2).gameObject, 3, 1));
			yield return new WaitForSeconds(2.0f);
			// Exactly ten beads leave nothing in the ones column, so no beads move into the slots
			// and the only correct digit is 0.
			if (m_listCurrBead.Count - 10 == 0)
			{
				// The picked digit appears as text 0.5 above slot 8 and is appended to
				// m_listAnswerText.
				GameObject obj = Instantiate(m_text, 
				                             new Vector2(m_listBeadTenthDiec[0].transform.position.x, m_listBeadTenthDiec[8].transform.position.y + 0.5f), 
				                             Quaternion.identity);
				obj.GetComponent<TextMesh>().text = m_pickedObj.name.Substring(4 , 1);
				obj.GetComponent<TextMesh>().fontSize = 100;
				m_listAnswerText.Add(obj);
				obj.GetComponent<TextMesh>().color = new Color32(47 , 47 , 47 , 255);
				// The text first stops 1 unit below m_listTextEquation3[1]; the 1.1-second wait
				// outlasts this 1-second tween.
				iTween.MoveTo(obj, iTween.Hash("x", m_listTextEquation3[1].transform.position.x,"y", m_listTextEquation3[1].transform.position.y - 1.0f ,"time",1.0f ,"easetype",iTween.EaseType.easeOutExpo));
				yield return new WaitForSeconds(1.1f);
				// Texts flown earlier, such as the carry "1" that EquationAddAnswer2 adds to
				// m_listMoveText, are hidden by scaling them to zero rather than destroyed.
				for (int i = 0; i < m_listMoveText.Count; i++)
				{
					m_listMoveText[i].transform.localScale = new Vector2(0 , 0);
				}
				if (m_pickedObj.name.Substring(4 , 1) == "0")
				{
					iTween.MoveTo(obj, iTween.Hash("x", m_listTextEquation3[1].transform.position.x,"y", m_listTextEquation3[1].transform.position.y ,"time",0.5f ,"easetype",iTween.EaseType.easeOutExpo));
					yield return new WaitForSeconds(0.55f);
					m_duringAnimation = false;
					// If the target slot holds no text of its own, the settled answer text is
					// hidden as well.
					if (m_listTextEquation3[1].GetComponent<TextMesh>().text == string.Empty)
					{
						obj.transform.localScale = new Vector2(0 , 0);
					}
					// The border is placed 2.5 units below m_listTextEquation1[3].
					m_border.transform.position = new Vector2(m_listTextEquation1[3].transform.position.x ,m_listTextEquation1[3].transform.position.y - 2.5f );
				}
				else
				{
					// On a wrong digit, m_duringAnimation is set true while m_listAnswerText[1]
					// turns red and drops to y -4.5. Failing() runs only after the 0.81-second
					// wait, which outlasts the 0.8-second drop.
					m_duringAnimation = true;
					m_listAnswerText[1].GetComponent<TextMesh>().color = Color.red;
					iTween.MoveTo(m_listAnswerText[1].gameObject, iTween.Hash("y",- 4.5f,"time",0.8f ,"easetype",iTween.EaseType.easeOutExpo));
					yield return new WaitForSeconds(0.81f);
					Failing();
				}
			}
			else
			{
				// Only the beads left after removing ten are placed. With 13 beads, indices 0 to 2
				// rise to 0.8 above the top slot at each slot's x, then drop onto slots 0 to 2.
				for (int i = 0; i < m_listCurrBead.Count - 10; i++)
				{
					iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash("x", m_listBeadTenthDiec[i].transform.position.x, 
					                                                        "y", m_listBeadTenthDiec[m_listBeadTenthDiec.Count - 1].transform.position.y + 0.8f, 
					                                                        "time",0.5f ,"easetype",iTween.EaseType.easeOutExpo));
				}
				yield return new WaitForSeconds(0.81f);
				for (int i = 0; i < m_listCurrBead.Count - 10; i++)
				{
					iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash("y", m_listBeadTenthDiec[i].transform.position.y, 
					                                                        "time",0.5f ,"easetype",iTween.EaseType.easeOutExpo));
				}
				yield return new WaitForSeconds(0.51f);
				// The digit text starts 1.0 above the top slot, clear of the beads that just
				// landed.
				GameObject obj = Instantiate(m_text, 
				                             new Vector2(m_listBeadTenthDiec[0].transform.position.x, m_listBeadTenthDiec[m_listBeadTenthDiec.Count - 1].transform.position.y + 1.0f), 
				                             Quaternion.identity);
				obj.GetComponent<TextMesh>().text = m_pickedObj.name.Substring(4 , 1);
				obj.GetComponent<TextMesh>().fontSize = 100;
				obj.GetComponent<TextMesh>().color = new Color32(47 , 47 , 47 , 255);
				m_listAnswerText.Add(obj);
				iTween.MoveTo(obj, iTween.Hash("x", m_listTextEquation3[1].transform.position.x ,"y", m_listTextEquation3[1].transform.position.y - 1.0f ,"time",1.0f ,"easetype",iTween.EaseType.easeOutExpo));
				yield return new WaitForSeconds(1.1f);
				for (int i = 0; i < m_listMoveText.Count; i++)
				{
					m_listMoveText[i].transform.localScale = new Vector2(0 , 0);
				}
				// The digit is correct when it plus ten equals the count. For example, 13 beads
				// need the digit 3, since 3 + 10 = 13.
				if (int.Parse(m_pickedObj.name.Substring(4 , 1)) + 10 == m_listCurrBead.Count)
				{
					iTween.MoveTo(obj, iTween.Hash("x", m_listTextEquation3[1].transform.position.x,"y", m_listTextEquation3[1].transform.position.y ,"time",0.5f ,"easetype",iTween.EaseType.easeOutExpo));
					yield return new WaitForSeconds(0.55f);
					// Each slot that received a bead swaps sprites, enabling child 1 and disabling
					// child 2. This covers the same count - 10 slots the beads landed on.
					for (int i = 0; i < m_listCurrBead.Count - 10; i++)
					{
						m_listBeadTenthDiec[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						m_listBeadTenthDiec[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					}
					m_duringAnimation = false;
					if (m_listTextEquation3[1].GetComponent<TextMesh>().text == string.Empty)
					{
						obj.transform.localScale = new Vector2(0 , 0);
					}
					m_border.transform.position = new Vector2(m_listTextEquation1[3].transform.position.x ,m_listTextEquation1[3].transform.position.y - 2.5f );
				}
				else
				{
					m_duringAnimation = true;
					m_listAnswerText[1].GetComponent<TextMesh>().color = Color.red;
					iTween.MoveTo(m_listAnswerText[1].gameObject, iTween.Hash("y",- 4.5f,"time",0.8f ,"easetype",iTween.EaseType.easeOutExpo));
					yield return new WaitForSeconds(0.81f);
					Failing();
				}
			}
		}
		else if (m_listCurrBead.Count == 0)
		{
			// With no beads there is nothing to move into the slots, so the digit text appears
			// straight away and only "0" is accepted.
			GameObject obj = Instantiate(m_text, 
			                             new Vector2(m_listBeadTenthDiec[0].transform.position.x, m_listBeadTenthDiec[8].transform.position.y + 0.5f), 
			                             Quaternion.identity);
			obj.GetComponent<TextMesh>().text = m_pickedObj.name.Substring(4 , 1);
			obj.GetComponent<TextMesh>().fontSize = 100;
			m_listAnswerText.Add(obj);
			obj.GetComponent<TextMesh>().color = new Color32(47 , 47 , 47 , 255);
			iTween.MoveTo(obj, iTween.Hash("x", m_listTextEquation3[1].transform.position.x,"y", m_listTextEquation3[1].transform.position.y - 1.0f ,"time",1.0f ,"easetype",iTween.EaseType.easeOutExpo));
			yield return new WaitForSeconds(1.1f);
			for (int i = 0; i < m_listMoveText.Count; i++)
			{
				m_listMoveText[i].transform.localScale = new Vector2(0 , 0);
			}
			if (m_pickedObj.name.Substring(4 , 1) == "0")
			{
				iTween.MoveTo(obj, iTween.Hash("x", m_listTextEquation3[1].transform.position.x,"y", m_listTextEquation3[1].transform.position.y ,"time",0.5f ,"easetype",iTween.EaseType.easeOutExpo));
				yield return new WaitForSeconds(0.55f);
				m_duringAnimation = false;
				if (m_listTextEquation3[1].GetComponent<TextMesh>().text == string.Empty)
				{
					obj.transform.localScale = new Vector2(0 , 0);
				}
				m_border.transform.position = new Vector2(m_listTextEquation1[3].transform.position.x ,m_listTextEquation1[3].transform.position.y - 2.5f );
			}
			else
			{
				m_duringAnimation = true;
				m_listAnswerText[1].GetComponent<TextMesh>().color = Color.red;
				iTween.MoveTo(m_listAnswerText[1].gameObject, iTween.Hash("y",- 4.5f,"time",0.8f ,"easetype",iTween.EaseType.easeOutExpo));
				yield return new WaitForSeconds(0.81f);
				Failing();
			}
		}
		else
		{
			// With one to nine beads, every bead rises above the top slot and drops into slot i,
			// so m_listBeadTenthDiec needs a slot for each bead index.
			for (int i = 0; i < m_listCurrBead.Count; i++)
			{
				iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash("x", m_listBeadTenthDiec[i].transform.position.x, 
				                                                        "y", m_listBeadTenthDiec[m_listBeadTenthDiec.Count - 1].transform.position.y + 0.8f, 
				                                                        "time",0.5f ,"easetype",iTween.EaseType.easeOutExpo));
			}
			yield return new WaitForSeconds(0.81f);
			for (int i = 0; i < m_listCurrBead.Count; i++)
			{
				iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash("y", m_listBeadTenthDiec[i].transform.position.y, 
				                                                        "time",0.5f ,"easetype",iTween.EaseType.easeOutExpo));
			}
			yield return new WaitForSeconds(0.51f);
			GameObject obj = Instantiate(m_text, 
			                             new Vector2(m_listBeadTenthDiec[0].transform.position.x, m_listBeadTenthDiec[m_listBeadTenthDiec.Count - 1].transform.position.y + 1.0f), 
			                             Quaternion.identity);
			obj.GetComponent<TextMesh>().text = m_pickedObj.name.Substring(4 , 1);
			obj.GetComponent<TextMesh>().fontSize = 100;
			obj.GetComponent<TextMesh>().color = new Color32(47 , 47 , 47 , 255);
			m_listAnswerText.Add(obj);
			iTween.MoveTo(obj, iTween.Hash("x", m_listTextEquation3[1].transform.position.x ,"y", m_listTextEquation3[1].transform.position.y - 1.0f ,"time",1.0f ,"easetype",iTween.EaseType.easeOutExpo));
			yield return new WaitForSeconds(1.1f);
			for (int i = 0; i < m_listMoveText.Count; i++)
			{
				m_listMoveText[i].transform.localScale = new Vector2(0 , 0);
			}
			// The digit is correct when it equals the count; for example, 7 beads need "7".
			// int.Parse expects the character at index 4 of the picked object's name to be a
			// digit.
			if (int.Parse(m_pickedObj.name.Substring(4 , 1)) == m_listCurrBead.Count)
			{
				iTween.MoveTo(obj, iTween.Hash("x", m_listTextEquation3[1].transform.position.x,"y", m_listTextEquation3[1].transform.position.y ,"time",0.5f ,"easetype",iTween.EaseType.easeOutExpo));
				yield return new WaitForSeconds(0.55f);
				m_duringAnimation = false;
				// Only the slots that now hold beads switch to the child 1 sprite.
				for (int i = 0; i < m_listCurrBead.Count; i++)
				{
					m_listBeadTenthDiec[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					m_listBeadTenthDiec[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
				}
				if (m_listTextEquation3[1].GetComponent<TextMesh>().text == string.Empty)
				{
					obj.transform.localScale = new Vector2(0 , 0);
				}
				m_border.transform.position = new Vector2(m_listTextEquation1[3].transform.position.x ,m_listTextEquation1[3].transform.position.y - 2.5f );
			}
			else
			{
				m_duringAnimation = true;
				m_listAnswerText[1].GetComponent<TextMesh>().color = Color.red;
				iTween.MoveTo(m_listAnswerText[1].gameObject, iTween.Hash("y",- 4.5f,"time",0.8f ,"easetype",iTween.EaseType.easeOutExpo));
				yield return new WaitForSeconds(0.81f);
				Failing();
			}
		}
	}

	/// <summary>
	/// Calls Equation2 for row 2 at (3, -4.5) and, 0.85 seconds later, for row 1 at (1, -4.5),
	/// passing each row its own m_listBeadIndiviual list and child 2 of m_bead. It then stacks row
	/// 2's beads onto row 1, collects both in m_listCurrBead, and checks for a carry before the
	/// next answer step.
	/// </summary>
	IEnumerator EquationAddAnswer2()
	{
		// m_listCurrBead is only appended to below, so whatever it held is handed to DesstroyList
		// first.
		DesstroyList(m_listCurrBead);
		StartCoroutine(Equation2(m_listTextEquation2 , 3 , new Vector2(3 , - 4.5f) , m_listBeadIndiviual2 , m_bead.transform.GetChild(2).gameObject , false));
		yield return new WaitForSeconds(0.85f);
		StartCoroutine(Equation2(m_listTextEquation1 , 3 , new Vector2(1 , - 4.5f), m_listBeadIndiviual1 , m_bead.transform.GetChild(2).gameObject , false));
		Movesymbol(true , 0.0f);
		yield return new WaitForSeconds(0.85f);
		// Row 2's beads stack onto row 1's top bead, one bead length apart: bead i goes to that
		// top y + m_beadlength * (i + 1). If row 1 is empty they stack from x 1, y -4, so the
		// first lands at -4 + m_beadlength.
		for (int i = 0; i < m_listBeadIndiviual2.Count; i++)
		{
			if (m_listBeadIndiviual1.Count == 0)
			{
				iTween.MoveTo(m_listBeadIndiviual2[i].gameObject, iTween.Hash("x", 1f, "y", - 4 + m_beadlength * (i + 1),"time",0.5f ,"easetype",iTween.EaseType.easeOutExpo));
			}
			else
			{
				iTween.MoveTo(m_listBeadIndiviual2[i].gameObject, iTween.Hash("x", m_listBeadIndiviual1[0].transform.position.x, "y", m_listBeadIndiviual1[m_listBeadIndiviual1.Count - 1].transform.position.y + m_beadlength * (i + 1),"time",0.5f ,"easetype",iTween.EaseType.easeOutExpo));
			}
		}
		yield return new WaitForSeconds(0.55f);
		// The list order is row 1, then row 2, so entries run bottom to top and the last entry is
		// the highest bead.
		for (int i = 0; i < m_listBeadIndiviual1.Count; i++)
		{
			m_listCurrBead.Add(m_listBeadIndiviual1[i].gameObject);
		}
		for (int j = 0; j < m_listBeadIndiviual2.Count; j++)
		{
			m_listCurrBead.Add(m_listBeadIndiviual2[j].gameObject);
		}
		// A "1" in m_listRegroupText[1] is the carry from the ones column. It flies over as text and becomes
		// an extra bead on top of the stack.
		if (m_listRegroupText[1].GetComponent<TextMesh>().text == "1")
		{
			GameObject obj1 = Instantiate(m_text , m_listRegroupText[1].transform.position , Quaternion.identity);
			obj1.GetComponent<TextMesh>().text = "1";
			obj1.GetComponent<TextMesh>().fontSize = 100;
			obj1.GetComponent<TextMesh>().color = new Color32(47 , 47 , 47 , 255);
			// Adding the flying text to m_listMoveText lets EquationAnswer1Carry hide it later by
			// scaling it to zero.
			m_listMoveText.Add(obj1);
			iTween.MoveTo(obj1, iTween.Hash("x", 5, "y",- 4.5f ,"time",0.8f ,"easetype",iTween.EaseType.easeOutExpo));
			Movesymbol(true , 2.0f);
			yield return new WaitForSeconds(0.81f);
			// Once the text reaches (5, -4.5), a copy of the bead prefab appears at (5, -4) with
			// child 1's sprite enabled. It then moves to x 1, one bead length above the current
			// top bead, or to y -4 if the stack is empty.
			GameObject obj = Instantiate(m_bead.transform.GetChild(2).gameObject , new Vector2(5 , - 4) , Quaternion.identity);
			obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			if (m_listCurrBead.Count == 0)
			{
				iTween.MoveTo(obj, iTween.Hash("x", 1, "y", - 4,"time",0.5f ,"easetype",iTween.EaseType.easeOutExpo));
			}
			else
			{
				iTween.MoveTo(obj, iTween.Hash("x", 1, "y", m_listCurrBead[m_listCurrBead.Count - 1].transform.position.y + m_beadlength ,"time",0.5f ,"easetype",iTween.EaseType.easeOutExpo));
			}
			yield return new WaitForSeconds(0.51f);
			// The carry bead joins m_listCurrBead after its move, so the count that
			// EquationAnswer2Carry sees includes the carry.
			m_listCurrBead.Add(obj);
			StartCoroutine(EquationAnswer2Carry());	
		}
		else
		{
			// Without a carry, the stack goes to EquationAnswer2Carry unchanged.
			StartCoroutine(EquationAnswer2Carry());	
		}
	}
}
