/*
 * Coroutine on OperationRaceManager that checks which of three symbol sprites are marked with
 * sortingOrder -10. Based on the current question's operator codes, it either plays the next step
 * of a worked calculation or shows a cloud and calls Failing. Each question stores three operator
 * codes in m_listtopicgraph and four operands in m_listtopiccount. A step combines two operands,
 * or a previous result with one operand, through CountNumber, and draws a row of number, symbol,
 * number, equals and result with FactorCountNumber, FactorCountSymbol and InitTextNumber. The
 * shared fields m_bl to m_bl6, enter3 and enter4 keep a finished step from replaying on later
 * calls, and m_duringAnimation is true while a step plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

//--------------------------------------------------------------
public partial class OperationRaceManager : SectionManager
{
	/// <summary>
	/// Must be started with StartCoroutine because it yields WaitForSeconds between animation
	/// stages. Each call reads the sprite state once and plays only the steps whose conditions hold
	/// at that moment. Rows stack upward at y -2.8, -2 and -1.2, and m_direction is moved beside
	/// whichever row is being drawn.
	/// </summary>
	IEnumerator DetectionSymboEGF()
	{
		int num, num1, num3;//此变量记录当前题的具体信息
		// Operator codes are stored three per question and operands four per question. For
		// m_currentTest 2, the codes come from indices 6, 7 and 8 here, and the operands from
		// indices 8 to 11 of m_listtopiccount.
		num = m_listtopicgraph[m_currentTest * 3];
		num1 = m_listtopicgraph[m_currentTest * 3 + 1];
		num3 = m_listtopicgraph[m_currentTest * 3 + 2];
		// The three sortingOrder values are read once, before any yield. A marking that changes
		// while this call is waiting is not seen until the next call.
		int l1 = m_listSymbolGraph1[0].GetComponent<SpriteRenderer> ().sortingOrder;
		int l2 = m_listSymbolGraph1[1].GetComponent<SpriteRenderer> ().sortingOrder;
		int l3 = m_listSymbolGraph1[2].GetComponent<SpriteRenderer> ().sortingOrder;
		// Passed into CountNumber as its last argument and overwritten by its return value, so
		// each step uses it as that step's result.
		int ss = 0;

		// In this case the first step may use the second operator (operands 1 and 2) or the third
		// operator (operands 2 and 3). The two if-chains below cover those two orders.
		if (num1 == 2 && num3 == 3)
		{
			// enter4 is set to 50 when the third-operator-first path starts. While it keeps that
			// value, this whole chain is skipped, so the middle-first steps cannot also run for
			// that question.
			if (enter4 == 50)
			{
			}
			else if (l2 == -10 && l1 != -10 && l3 != -10)//乘号处理
			{
				// Once-only guard: after the step has started, later calls with the same marks
				// skip it while m_bl stays true.
				if (!m_bl)
				{
					m_direction.transform.position = new Vector2(-3,-3.10f);
					m_duringAnimation = true;
					m_bl = true;
					// Locks out the second chain below, which checks enter3 == 50 before doing
					// anything.
					enter3 = 50;
					// The three coroutines start together, and the 0.55 s wait gives them time to
					// show before the equals sign appears.
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 1], new Vector2(-2.48f, -2.8f), 0));
					StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 1], new Vector2(-0.79f, -2.8f), 1));
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 2], new Vector2(0.88f, -2.8f), 2));
					yield return new WaitForSeconds(0.55f);
					InitTextNumber("=", new Vector2(1.66f, -2.8f));
					// Relies on m_listTextH already holding at least four entries at this point.
					m_listTextH[3].transform.localScale = new Vector2(1, 1);
					// The result is operand 1 combined with operand 2 by operator 1, and
					// InitTextNumber shows it in the result slot at x 2.48.
					ss = CountNumber(m_listtopiccount[m_currentTest * 4 + 1], m_listtopiccount[m_currentTest * 4 + 2], m_listtopicgraph[m_currentTest * 3 + 1], ss);
					InitTextNumber(ss + string.Empty, new Vector2(2.48f, -2.8f));

					yield return new WaitForSeconds(0.1f);
					// The newest entry, the result just created, is moved to the height of
					// m_listTextH[0] so it lines up with the row while it scales to 1.
					iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[0].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear)); 
					yield return new WaitForSeconds(0.5f);

					// Cleared only at the end of the step, after the final 0.5 s wait, so the
					// whole sequence counts as one animation.
					m_duringAnimation = false;
				}

			}
			else if (l2 == -10 && l3 == -10 && l1 != -10)
			{
				if (!m_bl2)
				{
					m_direction.transform.position = new Vector2(-3,-2.30f);
					m_duringAnimation = true;
					m_bl2 = true;
					// Reads the previous row's result back from the newest TextMesh. int.Parse
					// throws if that text is not a whole number, for example if some other text
					// was appended after the result.
					int zi = int.Parse(m_listTextH[m_listTextH.Count - 1].GetComponent<TextMesh>().text);
					// The clone slides into the left slot of the new row at x -2.48, so the row
					// below keeps showing its own result. The clone is appended to m_listTextH,
					// which shifts every later Count - 1 lookup.
					GameObject t0 = Instantiate(m_listTextH[m_listTextH.Count - 1].gameObject);
					t0.name = "1111";
					m_listTextH.Add(t0);
					iTween.MoveTo(t0, iTween.Hash("x", -2.48f, "y", -2f, "time", 0.5f,"easetype",iTween.EaseType.linear));
					t0.transform.localScale = new Vector2(1, 1);
					yield return new WaitForSeconds(0.55f);

					// Operator 2 and operand 3 fill the symbol and right slots, so this row reads
					// previous result, operator 2, operand 3.
					StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 2], new Vector2(-0.79f, -2f), 6));
					yield return new WaitForSeconds(0.1f);
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 3], new Vector2(0.88f, -2f), 7));
					yield return new WaitForSeconds(0.55f);

					InitTextNumber("=", new Vector2(1.66f, -2f));
					yield return new WaitForSeconds(0.1f);

					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
					yield return new WaitForSeconds(0.1f);
					ss = CountNumber(zi, m_listtopiccount[m_currentTest * 4 + 3], m_listtopicgraph[m_currentTest * 3 + 2], ss);
					yield return new WaitForSeconds(0.1f);

					StartCoroutine(FactorCountNumber(ss, new Vector2(+2.48f, -2f), 8));
					yield return new WaitForSeconds(0.1f);
					// Aligns the new result with the height of m_listTextH[5], a fixed index that
					// assumes the earlier step appended its entries in this same order.
					iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[5].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear)); 
					yield return new WaitForSeconds(0.5f);
					m_duringAnimation = false;
				}

			}
			else if (l2 == -10 && l3 == -10 && l1 == -10)//9
			{
				m_direction.transform.position = new Vector2(-3,-1.5f);
				m_duringAnimation = true;
				int zi = int.Parse(m_listTextH[m_listTextH.Count - 1].GetComponent<TextMesh>().text);
				GameObject t0 = Instantiate(m_listTextH[m_listTextH.Count - 1].gameObject);
				t0.name = "1111";
				m_listTextH.Add(t0);
				iTween.MoveTo(t0, iTween.Hash("x", 0.88f, "y", -1.2f, "time", 0.5f,"easetype",iTween.EaseType.linear));
				t0.transform.localScale = new Vector2(1, 1);
				yield return new WaitForSeconds(0.55f);

				StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3], new Vector2(-0.79f, -1.2f), 11));
				yield return new WaitForSeconds(0.1f);
				StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4], new Vector2(-2.48f, -1.2f), 12));
				yield return new WaitForSeconds(0.55f);

				InitTextNumber("=", new Vector2(1.66f, -1.2f));
				yield return new WaitForSeconds(0.1f);
				// The fixed indices 9, 13 and 14 used in this block depend on how many objects the
				// two earlier steps appended. Adding or removing an append there changes what
				// these indices point to.
				iTween.ScaleTo(m_listTextH[9].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds(0.1f);

				ss = CountNumber(zi, m_listtopiccount[m_currentTest * 4], m_listtopicgraph[m_currentTest * 3], ss);
				yield return new WaitForSeconds(0.1f);

				StartCoroutine(FactorCountNumber(ss, new Vector2(+2.48f, -1.2f), 14));
				yield return new WaitForSeconds(0.6f);
				m_listTextH[m_listTextH.Count - 1].transform.localScale = new Vector2(1, 1);
				m_listTextH[13].transform.localScale = new Vector2(1, 1);
				// A new equals sign is built from the m_text prefab at (5.65, -3.39), to the right
				// of the stacked rows.
				GameObject test = Instantiate(m_text);
				test.name = "222";
				test.GetComponent<TextMesh>().text = "=";
				test.transform.position = new Vector2(5.65f, -3.39f);
				yield return new WaitForSeconds(0.5f);

				// m_listTextH[14] is cloned, moved beside that equals sign and grown to 2.5 times
				// its size as the enlarged final answer. Both new objects are then appended to
				// m_listTextH.
				GameObject obj1 = Instantiate(m_listTextH[14].gameObject);
				iTween.MoveTo(obj1, iTween.Hash("x", 6.97f, "y",-3.39f, "time", 0.5f,"easetype",iTween.EaseType.linear));
				iTween.ScaleTo(obj1, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
				m_listTextH.Add(obj1);
				m_listTextH.Add(test);
				yield return new WaitForSeconds(0.8f);

				MoveFactor();
				yield return new WaitForSeconds(0.6f);

				// Set to true again and not cleared in this method, so the busy state stays on
				// when PassTrouble is called after MoveFactor.
				m_duringAnimation = true;
				PassTrouble();
			}
			//===========================
			if (enter3 == 50)
			{
			}
			else if (l3 == -10 && l1 != -10 && l2 != -10)//乘号处理
			{
				if (!m_bl3)
				{
					m_direction.transform.position = new Vector2(-3,-3.10f);
					m_duringAnimation = true;
					m_bl3 = true;
					enter4 = 50;
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 2], new Vector2(-2.48f, -2.8f), 0));
					StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 2], new Vector2(-0.79f, -2.8f), 1));
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 3], new Vector2(0.88f, -2.8f), 2));
					yield return new WaitForSeconds(0.55f);
					InitTextNumber("=", new Vector2(1.66f, -2.8f));
					m_listTextH[3].transform.localScale = new Vector2(1, 1);
					ss = CountNumber(m_listtopiccount[m_currentTest * 4 + 2], m_listtopiccount[m_currentTest * 4 + 3], m_listtopicgraph[m_currentTest * 3 + 2], ss);
					InitTextNumber(ss + string.Empty, new Vector2(2.48f, -2.8f));

					yield return new WaitForSeconds(0.1f);
					iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[0].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear)); 
					yield return new WaitForSeconds(0.5f);
					m_duringAnimation = false;
				}

			}
			else if (l3 == -10 && l2 == -10 && l1 != -10)
			{
				if (!m_bl4)
				{
					m_direction.transform.position = new Vector2(-3,-2.30f);
					m_duringAnimation = true;
					m_bl4 = true;
					int zi = int.Parse(m_listTextH[m_listTextH.Count - 1].GetComponent<TextMesh>().text);
					GameObject t0 = Instantiate(m_listTextH[m_listTextH.Count - 1].gameObject);
					t0.name = "1111";
					m_listTextH.Add(t0);
					iTween.MoveTo(t0, iTween.Hash("x", 0.88f, "y", -2f, "time", 0.5f,"easetype",iTween.EaseType.linear));
					t0.transform.localScale = new Vector2(1, 1);
					yield return new WaitForSeconds(0.55f);

					StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 1], new Vector2(-0.79f, -2f), 6));
					yield return new WaitForSeconds(0.1f);
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 1], new Vector2(-2.48f, -2f), 7));
					yield return new WaitForSeconds(0.55f);

					InitTextNumber("=", new Vector2(1.66f, -2f));
					yield return new WaitForSeconds(0.1f);

					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
					yield return new WaitForSeconds(0.1f);
					ss = CountNumber(zi, m_listtopiccount[m_currentTest * 4 + 1], m_listtopicgraph[m_currentTest * 3 + 1], ss);
					yield return new WaitForSeconds(0.1f);
					StartCoroutine(FactorCountNumber(ss, new Vector2(+2.48f, -2f), 8));
					yield return new WaitForSeconds(0.1f);
					iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[5].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear)); 
					yield return new WaitForSeconds(0.5f);
					m_duringAnimation = false;
				}

			}
			else if (l3 == -10 && l2 == -10 && l1 == -10)//9
			{
				m_duringAnimation = true;
				m_direction.transform.position = new Vector2(-3,-1.5f);
				int zi = int.Parse(m_listTextH[m_listTextH.Count - 1].GetComponent<TextMesh>().text);
				GameObject t0 = Instantiate(m_listTextH[m_listTextH.Count - 1].gameObject);
				t0.name = "1111";
				m_listTextH.Add(t0);
				iTween.MoveTo(t0, iTween.Hash("x", 0.88f, "y", -1.2f, "time", 0.5f,"easetype",iTween.EaseType.linear));
				t0.transform.localScale = new Vector2(1, 1);
				yield return new WaitForSeconds(0.55f);

				StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3], new Vector2(-0.79f, -1.2f), 11));
				yield return new WaitForSeconds(0.1f);
				StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4], new Vector2(-2.48f, -1.2f), 12));
				yield return new WaitForSeconds(0.55f);

				InitTextNumber("=", new Vector2(1.66f, -1.2f));
				yield return new WaitForSeconds(0.1f);
				iTween.ScaleTo(m_listTextH[9].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds(0.1f);

				ss = CountNumber(zi, m_listtopiccount[m_currentTest * 4], m_listtopicgraph[m_currentTest * 3], ss);
				yield return new WaitForSeconds(0.1f);

				StartCoroutine(FactorCountNumber(ss, new Vector2(+2.48f, -1.2f), 14));
				yield return new WaitForSeconds(0.6f);
				m_listTextH[m_listTextH.Count - 1].transform.localScale = new Vector2(1, 1);
				m_listTextH[13].transform.localScale = new Vector2(1, 1);
				GameObject test = Instantiate(m_text);
				test.name = "222";
				test.GetComponent<TextMesh>().text = "=";
				test.transform.position = new Vector2(5.65f, -3.39f);
				yield return new WaitForSeconds(0.5f);

				GameObject obj1 = Instantiate(m_listTextH[14].gameObject);
				iTween.MoveTo(obj1, iTween.Hash("x", 6.97f, "y",-3.39f, "time", 0.5f,"easetype",iTween.EaseType.linear));
				iTween.ScaleTo(obj1, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
				m_listTextH.Add(obj1);
				m_listTextH.Add(test);
				yield return new WaitForSeconds(0.8f);
				MoveFactor();
				yield return new WaitForSeconds(0.6f);
				m_duringAnimation = true;
				PassTrouble();
			}


			// Checked in the same call after the step chains. Each mark pattern that no accepted
			// order can produce shows a cloud through CloudPosition, waits 1 s, then calls
			// Failing. Marking only the first sprite, for example, gives CloudPosition(1, 0).
			if (l1 == -10 && l3 != -10 && l2 != -10)
			{
				CloudPosition(1, 0);
				yield return new WaitForSeconds(1f);
				Failing();
			}
			else if (l2 == -10 && l1 == -10 && l3 != -10)
			{
				CloudPosition(2, 0);
				yield return new WaitForSeconds(1f);
				Failing();
			}
			else if (l3 == -10 && l2 != -10 && l1 == -10)
			{
				CloudPosition(1, 0);
				yield return new WaitForSeconds(1f);
				Failing();
			}

		}
		else if (num1 == 2 && num3 == 4 || num1 == 3)
		{
			// First step: operand 1 combined with operand 2 by operator 1. It is guarded by m_bl5
			// and sets no enter gate, because this branch has only one order.
			if (l2 == -10 && l1 != -10 && l3 != -10)//乘号处理
			{
				if (!m_bl5)
				{
					m_direction.transform.position = new Vector2(-3,-3.10f);
					m_duringAnimation = true;
					m_bl5 = true;
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 1], new Vector2(-2.48f, -2.8f), 0));
					StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 1], new Vector2(-0.79f, -2.8f), 1));
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 2], new Vector2(0.88f, -2.8f), 2));
					yield return new WaitForSeconds(0.55f);
					InitTextNumber("=", new Vector2(1.66f, -2.8f));
					m_listTextH[3].transform.localScale = new Vector2(1, 1);
					ss = CountNumber(m_listtopiccount[m_currentTest * 4 + 1], m_listtopiccount[m_currentTest * 4 + 2], m_listtopicgraph[m_currentTest * 3 + 1], ss);
					InitTextNumber(ss + string.Empty, new Vector2(2.48f, -2.8f));

					yield return new WaitForSeconds(0.1f);
					iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[0].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear)); 
					yield return new WaitForSeconds(0.5f);
					m_duringAnimation = false;
				}

			}
			else if (l2 == -10 && l1 == -10 && l3 != -10)
			{
				if (!m_bl6)
				{
					m_duringAnimation = true;
					m_direction.transform.position = new Vector2(-3,-2.30f);
					m_bl6 = true;
					int zi = int.Parse(m_listTextH[m_listTextH.Count - 1].GetComponent<TextMesh>().text);
					GameObject t0 = Instantiate(m_listTextH[m_listTextH.Count - 1].gameObject);
					t0.name = "1111";
					m_listTextH.Add(t0);
					iTween.MoveTo(t0, iTween.Hash("x", 0.88f, "y", -2f, "time", 0.5f,"easetype",iTween.EaseType.linear));
					t0.transform.localScale = new Vector2(1, 1);
					yield return new WaitForSeconds(0.55f);

					StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3], new Vector2(-0.79f, -2f), 6));
					yield return new WaitForSeconds(0.1f);
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4], new Vector2(-2.48f, -2f), 7));
					yield return new WaitForSeconds(0.55f);

					InitTextNumber("=", new Vector2(1.66f, -2f));
					yield return new WaitForSeconds(0.1f);

					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
					yield return new WaitForSeconds(0.1f);
					ss = CountNumber(zi, m_listtopiccount[m_currentTest * 4], m_listtopicgraph[m_currentTest * 3], ss);
					yield return new WaitForSeconds(0.1f);
					StartCoroutine(FactorCountNumber(ss, new Vector2(+2.48f, -2f), 8));
					yield return new WaitForSeconds(0.1f);
					iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[5].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear)); 
					yield return new WaitForSeconds(0.5f);
					m_duringAnimation = false;
				}

			}
			else if (l2 == -10 && l1 == -10 && l3 == -10)//9
			{
				m_direction.transform.position = new Vector2(-3,-1.5f);
				m_duringAnimation = true;
				int zi = int.Parse(m_listTextH[m_listTextH.Count - 1].GetComponent<TextMesh>().text);
				GameObject t0 = Instantiate(m_listTextH[m_listTextH.Count - 1].gameObject);
				t0.name = "1111";
				m_listTextH.Add(t0);
				iTween.MoveTo(t0, iTween.Hash("x", -2.48f, "y", -1.2f, "time", 0.5f,"easetype",iTween.EaseType.linear));
				t0.transform.localScale = new Vector2(1, 1);
				yield return new WaitForSeconds(0.55f);

				StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 2], new Vector2(-0.79f, -1.2f), 11));
				yield return new WaitForSeconds(0.1f);
				StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 3], new Vector2(0.88f, -1.2f), 12));
				yield return new WaitForSeconds(0.55f);

				InitTextNumber("=", new Vector2(1.66f, -1.2f));
				yield return new WaitForSeconds(0.1f);
				iTween.ScaleTo(m_listTextH[9].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds(0.1f);

				ss = CountNumber(zi, m_listtopiccount[m_currentTest * 4 + 3], m_listtopicgraph[m_currentTest * 3 + 2], ss);
				yield return new WaitForSeconds(0.1f);

				StartCoroutine(FactorCountNumber(ss, new Vector2(+2.48f, -1.2f), 14));
				yield return new WaitForSeconds(0.6f);
				m_listTextH[m_listTextH.Count - 1].transform.localScale = new Vector2(1, 1);
				m_listTextH[13].transform.localScale = new Vector2(1, 1);
				GameObject test = Instantiate(m_text);
				test.name = "222";
				test.GetComponent<TextMesh>().text = "=";
				test.transform.position = new Vector2(5.65f, -3.39f);
				yield return new WaitForSeconds(0.5f);

				GameObject obj1 = Instantiate(m_listTextH[14].gameObject);
				iTween.MoveTo(obj1, iTween.Hash("x", 6.97f, "y",-3.39f, "time", 0.5f,"easetype",iTween.EaseType.linear));
				iTween.ScaleTo(obj1, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
				m_listTextH.Add(obj1);
				m_listTextH.Add(test);
				yield return new WaitForSeconds(0.8f);

				MoveFactor();
				yield return new WaitForSeconds(0.6f);

				m_duringAnimation = true;
				PassTrouble();
			}


			// Failure patterns for this branch: only the first marked, only the last marked, or
			// middle and last marked without the first. Each gets its own pair of cloud indices.
			if (l2 != -10 && l1 == -10 && l3 != -10)
			{
				CloudPosition(1, 0);
				yield return new WaitForSeconds(1f);
				Failing();
			}
			else if (l2 != -10 && l1 != -10 && l3 == -10)
			{
				CloudPosition(1, 2);
				yield return new WaitForSeconds(1f);
				Failing();
			}
			else if (l2 == -10 && l3 == -10 && l1 != -10)
			{
				CloudPosition(0, 2);
				yield return new WaitForSeconds(1f);
				Failing();
			}
		}
	}
}
