/*
 * A coroutine that checks which of the current question's three operator symbols the learner has
 * placed, and in what order. It then either animates the worked calculation row by row or plays
 * the failure feedback. Each run reads the question's three operator codes and four counts and
 * picks one of two branches by the operator pattern. Inside a branch the work follows one of two
 * orders: both side pairs first and the middle operator last, or one side pair and then the middle
 * operator chained onto its result. The flags m_bl to m_bl7 stop a step from replaying on later
 * runs, while setting enter3 to enter6 to 50 shuts off the chain for the order not taken. Later
 * steps read text objects back from m_listTextH by fixed index, so they rely on earlier steps
 * having added their entries in sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class OperationRaceManager : SectionManager {

	/********************************************************************问题探测 加减*******************************************************/
	//左减法右加法 测试
	IEnumerator DetectionSymboFEG() {
		// The three sorting orders are read once at the start, so a symbol placed while this
		// coroutine is waiting is only seen by a later run.
		int firstOrder;
		int secondOrder;
		int thirdOrder;
		// Question data is stored flat: three operator codes per question in m_listtopicgraph and
		// four counts in m_listtopiccount. For m_currentTest = 2 this reads codes 6, 7 and 8;
		// counts 8 and 9 pair with code 6, counts 10 and 11 pair with code 8, and code 7 joins the
		// two results.
		int firstGraph = m_listtopicgraph[m_currentTest * 3];
		int secondGraph = m_listtopicgraph[m_currentTest * 3 + 1];
		int thirdGraph = m_listtopicgraph[m_currentTest * 3 + 2];
		// A sorting order of -10 marks a symbol as placed, and firstOrder, secondOrder and
		// thirdOrder are tested against it to tell which steps the learner has already chosen.
		firstOrder = m_listSymbolGraph1[0].GetComponent<SpriteRenderer>().sortingOrder;
		secondOrder = m_listSymbolGraph1[1].GetComponent<SpriteRenderer>().sortingOrder;
		thirdOrder = m_listSymbolGraph1[2].GetComponent<SpriteRenderer>().sortingOrder;
		int result = 0;

		// && binds tighter than ||, so thirdGraph 2 with firstGraph 3 lands here. The other branch
		// takes thirdGraph 2 with firstGraph 4, or thirdGraph 3 with any firstGraph, and every
		// other combination does nothing.
		if (thirdGraph == 2 && firstGraph == 3)   //左减右加
		{

			// enter5 becomes 50 once the right-hand pair has been worked first in the chain below,
			// which closes this left-first chain for the rest of the question.
			if (enter5 == 50)
			{
				//没有动作
			}
			else if (firstOrder == -10 && secondOrder != -10 && thirdOrder != -10) {
			// m_bl makes this step one-shot: a later run with the same symbol state skips it
			// instead of building the row a second time.
			if (m_bl == false) {
				// m_direction is put at x -3.0, 0.3 below the row being built: -3.1 for row one at
				// -2.8, -2.3 for row two at -2 and -1.5 for row three at -1.2.
				m_direction.transform.position = new Vector2(-3.0f, -3.1f);
				m_duringAnimation = true;
				m_bl = true;
				// Closing the right-first chain here keeps its all-placed step from firing, so the
				// final combination runs once, from this chain.
				enter6 = 50;
	
				// Row one at y -2.8 holds the left pair (first count, first operator, second
				// count), with index arguments 0, 1 and 2.
				StartCoroutine(FactorCountNumber(m_listtopiccount [m_currentTest * 4], new Vector2(-2.48f, -2.8f), 0));
				StartCoroutine(FactorCountSymbol(m_listtopicgraph [m_currentTest * 3], new Vector2(-0.79f, -2.8f), 1));
				StartCoroutine(FactorCountNumber(m_listtopiccount [m_currentTest * 4 + 1], new Vector2(0.88f, -2.8f), 2));

				// The 0.55 s wait gives the three started coroutines time to run before the equals
				// sign and result are added.
				yield return new WaitForSeconds(0.55f);

				InitTextNumber("=", new Vector2(1.66f, -2.8f));
				m_listTextH[3].transform.localScale = new Vector2(1.0f, 1.0f);
	
				// result starts at 0 and is passed in, so the row result depends only on the two
				// counts and the operator code.
				result = CountNumber(m_listtopiccount[m_currentTest * 4], m_listtopiccount[m_currentTest * 4 + 1], m_listtopicgraph[m_currentTest * 3], result);
				// The result text, taken as the last entry of m_listTextH, slides to the height of
				// m_listTextH[0] and grows to scale 1 over 0.2 s. The all-placed step later parses
				// it back as m_listTextH[4].
				InitTextNumber(result + string.Empty, new Vector2(2.48f, -2.8f));
				yield return new WaitForSeconds(0.1f);
				iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[0].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
	
				yield return new WaitForSeconds(0.5f);
				m_duringAnimation = false;
			}
			}
			else if (firstOrder == -10 && secondOrder != -10 && thirdOrder == -10) {
				// Left pair done, right symbol placed, middle one not: the right pair (third and
				// fourth counts with the third operator) fills row two at y -2, with index
				// arguments 5 to 7 and its equals at m_listTextH[8].
				if (m_bl2 == false) {
					m_duringAnimation = true;
					m_direction.transform.position = new Vector2(-3.0f, -2.3f);
					m_bl2 = true;

					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 2], new Vector2(-2.48f, -2f), 5));
					StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 2], new Vector2(-0.79f, -2f), 6));
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 3], new Vector2(0.88f, -2f), 7));

					yield return new WaitForSeconds(0.55f);
					InitTextNumber("=", new Vector2(1.66f, -2f));
					m_listTextH [8].transform.localScale = new Vector2 (1.0f, 1.0f);
					result = CountNumber (m_listtopiccount [m_currentTest * 4 + 2], m_listtopiccount [m_currentTest * 4 + 3], m_listtopicgraph [m_currentTest * 3 + 2], result);
					InitTextNumber (result+string.Empty, new Vector2 (2.48f, -2f));
					yield return new WaitForSeconds (0.1f);
					// The new result lines up with m_listTextH[5], the first operand of this row;
					// the final step reads it as m_listTextH[9].
					iTween.MoveTo (m_listTextH [m_listTextH.Count-1].gameObject, iTween.Hash ("y", m_listTextH [5].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo (m_listTextH [m_listTextH.Count-1].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
					yield return new WaitForSeconds (0.5f);
					m_duringAnimation = false;
				}
			} else if (firstOrder == -10 && secondOrder == -10 && thirdOrder == -10) {
				// All three are placed, so the two row results are combined with the middle
				// operator on row three. This step has no one-shot flag.
				m_duringAnimation = true;
				m_direction.transform.position = new Vector2(-3.0f, -1.5f);
				// int.Parse throws if either text is not a plain integer. aa1 holds the row-one
				// result and aa the row-two result, and CountNumber below gets aa first.
				int aa1 = int.Parse (m_listTextH [4].GetComponent<TextMesh> ().text);
				int aa = int.Parse (m_listTextH [9].GetComponent<TextMesh> ().text);
				// Copies, not the originals, fly to row three, so rows one and two stay on screen:
				// the copy of [4] goes to x -2.48 and the copy of [9] to x 0.88.
				GameObject gO = Instantiate (m_listTextH [4].gameObject);
				gO.name = "1111";
				iTween.MoveTo (gO, iTween.Hash ("x", -2.48f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				gO.transform.localScale = new Vector2 (1.0f, 1.0f);
				GameObject gO01 = Instantiate (m_listTextH [9].gameObject);
				gO01.name = "1110";
				iTween.MoveTo (gO01, iTween.Hash ("x", 0.88f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				gO01.transform.localScale = new Vector2 (1.0f, 1.0f);
				yield return new WaitForSeconds (0.55f);
				// The middle operator gets index 10 and the result index 12. m_listTextH[11]
				// scaled below follows the equals added in between, and [12] is later cloned for
				// the large answer.
				StartCoroutine (FactorCountSymbol (m_listtopicgraph [m_currentTest * 3 + 1], new Vector2 (-0.79f, -1.2f), 10));
				yield return new WaitForSeconds(0.1f);
				InitTextNumber("=", new Vector2(1.66f, -1.2f));
				yield return new WaitForSeconds(0.1f);
				iTween.ScaleTo(m_listTextH[11].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.1f);
				result = CountNumber (aa, aa1, m_listtopicgraph [m_currentTest * 3 + 1], result);
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (FactorCountNumber(result, new Vector2(2.48f, -1.2f), 12));
				yield return new WaitForSeconds (0.6f);
				// A new "=" from the m_text prefab at (5.65, -3.39), plus a copy of the result
				// moved to (6.97, -3.39) and scaled to 2.5, form the large answer beside the work.
				GameObject gO2 = Instantiate (m_text);
				gO2.name = "222";
				gO2.GetComponent<TextMesh> ().text = "=";
				gO2.transform.position = new Vector2 (5.65f, -3.39f);
				yield return new WaitForSeconds (0.1f);
				GameObject gO1 = Instantiate (m_listTextH [12].gameObject);
				iTween.MoveTo (gO1, iTween.Hash ("x", 6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo (gO1, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
				// These are appended only after every fixed-index read in this step, so the
				// positions used above do not shift.
				m_listTextH.Add (gO); 
				m_listTextH.Add (gO01);
				m_listTextH.Add (gO1);
				m_listTextH.Add (gO2);
				yield return new WaitForSeconds (0.8f);
				MoveFactor ();
				yield return new WaitForSeconds (0.6f);
				// Unlike the other steps, m_duringAnimation is left true here rather than lowered,
				// and stays set through PassTrouble.
				m_duringAnimation = true;
				PassTrouble ();
			}
	
			// enter6 is 50 after the left-first step ran, so this right-first chain is skipped
			// once the learner has started with the left symbol.
			if (enter6 == 50)
			{
				//没有动作
			}
			//右加法
			else if (firstOrder != -10 && secondOrder != -10 && thirdOrder == -10) {
			// The right symbol alone was placed first, so the right pair goes on row one at y -2.8
			// with indices 0 to 2. Setting enter5 then stops the left-first chain's all-placed
			// step.
			if (m_bl3 == false) {
				m_direction.transform.position = new Vector2(-3.0f, -3.1f);
				m_duringAnimation = true;
				m_bl3 = true;
			enter5 = 50;
	
				StartCoroutine (FactorCountNumber (m_listtopiccount [m_currentTest * 4 + 2], new Vector2 (-2.48f, -2.8f), 0));
				StartCoroutine (FactorCountSymbol (m_listtopicgraph [m_currentTest * 3 + 2], new Vector2 (-0.79f, -2.8f), 1));
				StartCoroutine (FactorCountNumber (m_listtopiccount [m_currentTest * 4 + 3], new Vector2 (0.88f, -2.8f), 2));
				yield return new WaitForSeconds (0.55f);
				InitTextNumber ("=", new Vector2 (1.66f, -2.8f));
				m_listTextH [3].transform.localScale = new Vector2 (1.0f, 1.0f);
				result = CountNumber (m_listtopiccount [m_currentTest * 4 + 2], m_listtopiccount [m_currentTest * 4 + 3], m_listtopicgraph [m_currentTest * 3 + 2], result);
				InitTextNumber (result + string.Empty, new Vector2 (2.48f, -2.8f));
				yield return new WaitForSeconds (0.1f);
				iTween.MoveTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash ("y", m_listTextH [0].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.5f);
				m_duringAnimation = false;
				}
			} else if (firstOrder == -10 && secondOrder != -10 && thirdOrder == -10) {
				// This is the same symbol state as the row-two step of the left-first chain, but
				// here the left pair fills row two, so whichever side was chosen first always
				// lands on row one.
				if (m_bl4 == false) {
					m_duringAnimation = true;
					m_direction.transform.position = new Vector2(-3.0f, -2.3f);
					m_bl4 = true;
	
					StartCoroutine(FactorCountNumber(m_listtopiccount [m_currentTest * 4], new Vector2(-2.48f, -2f), 5));
					StartCoroutine (FactorCountSymbol (m_listtopicgraph [m_currentTest * 3], new Vector2 (-0.79f, -2f), 6));
					StartCoroutine (FactorCountNumber (m_listtopiccount [m_currentTest * 4 + 1], new Vector2 (0.88f, -2f), 7));

					yield return new WaitForSeconds (0.55f);
					InitTextNumber ("=", new Vector2 (1.66f, -2f));
					m_listTextH [8].transform.localScale = new Vector2 (1.0f, 1.0f);
					result = CountNumber(m_listtopiccount[m_currentTest * 4], m_listtopiccount[m_currentTest * 4 + 1], m_listtopicgraph[m_currentTest * 3], result);
					InitTextNumber (result + string.Empty, new Vector2 (2.48f, -2f));
					yield return new WaitForSeconds (0.1f);
					iTween.MoveTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash ("y", m_listTextH [5].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
					yield return new WaitForSeconds (0.5f);
					m_duringAnimation = false;
				}
			} else if (firstOrder == -10 && secondOrder == -10 && thirdOrder == -10) {
				// The index reads match the left-first finish, but [4] now holds the right result
				// and [9] the left one. The copy of [4] moves to x 0.88 and the copy of [9] to x
				// -2.48, so each result returns to its own side. CountNumber still gets the [9]
				// value first.
				m_duringAnimation = true;
				m_direction.transform.position = new Vector2(-3.0f, -1.5f);
				int aa1 = int.Parse (m_listTextH [4].GetComponent<TextMesh> ().text);
				int aa = int.Parse (m_listTextH [9].GetComponent<TextMesh> ().text);
				GameObject gO = Instantiate (m_listTextH [4].gameObject);
				gO.name = "1111";
				iTween.MoveTo (gO, iTween.Hash ("x", 0.88f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				gO.transform.localScale = new Vector2 (1.0f, 1.0f);
				GameObject gO01 = Instantiate (m_listTextH [9].gameObject);
				gO01.name = "1110";
				iTween.MoveTo(gO01, iTween.Hash("x", -2.48f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				gO01.transform.localScale = new Vector2(1.0f, 1.0f);

				yield return new WaitForSeconds (0.55f);
				StartCoroutine (FactorCountSymbol (m_listtopicgraph [m_currentTest * 3 + 1], new Vector2 (-0.79f, -1.2f), 10));
				yield return new WaitForSeconds (0.1f);
				InitTextNumber ("=", new Vector2 (1.66f, -1.2f));
				yield return new WaitForSeconds (0.1f);
				iTween.ScaleTo (m_listTextH [11].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.1f);
				result = CountNumber (aa,aa1, m_listtopicgraph [m_currentTest * 3 + 1], result);
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (FactorCountNumber (result, new Vector2 (2.48f, -1.2f), 12));
				yield return new WaitForSeconds (0.6f);
				GameObject gO2 = Instantiate (m_text);
				gO2.name = "222";
				gO2.GetComponent<TextMesh> ().text = "=";
				gO2.transform.position = new Vector2 (5.65f, -3.39f);
				yield return new WaitForSeconds (0.1f);
				GameObject gO1 = Instantiate (m_listTextH [12].gameObject);
				iTween.MoveTo (gO1, iTween.Hash ("x", 6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo (gO1, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
				m_listTextH.Add (gO); 
				m_listTextH.Add (gO01);
				m_listTextH.Add (gO1);
				m_listTextH.Add (gO2);
				yield return new WaitForSeconds (0.8f);
				MoveFactor ();
				yield return new WaitForSeconds (0.6f);
				m_duringAnimation = true;
				PassTrouble ();
			}
	
			// These failure checks run in the same call after both chains. Placing the middle
			// symbol before both side pairs are done ends the attempt. The cloud gets (0, 1) when
			// the left symbol is missing and (2, 1) when only the right one is, followed by a
			// one-second pause and Failing.
			if (firstOrder != -10 && secondOrder == -10 && thirdOrder != -10) {
				CloudPosition(0, 1);
				yield return new WaitForSeconds(1.0f);
				Failing();
			} else if (firstOrder == -10 && secondOrder == -10 && thirdOrder != -10) {
				CloudPosition(2, 1);
				yield return new WaitForSeconds(1.0f);
				Failing();
			} else if (firstOrder != -10 && secondOrder == -10 && thirdOrder == -10) {
				CloudPosition(0, 1);
				yield return new WaitForSeconds(1.0f);
				Failing();
			}
		}
//左加右减
else if (thirdGraph == 2 && firstGraph == 4 || thirdGraph == 3) {

			// In this branch the right-hand step (the third symbol) is expected first.
			if (thirdOrder == -10 && firstOrder != -10 && secondOrder != -10) {
				// In this branch, the right symbol alone puts the right pair on row one at y -2.8
				// with indices 0 to 2 and its equals at m_listTextH[3]. Unlike the first branch,
				// this step sets no enter flag.
				if (m_bl5 == false)
				{
					m_direction.transform.position = new Vector2(-3.0f, -3.1f);
					m_duringAnimation = true;
					m_bl5 = true;
	
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 2], new Vector2(-2.48f, -2.8f), 0));
					StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 2], new Vector2(-0.79f, -2.8f), 1));
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 3], new Vector2(0.88f, -2.8f), 2));

					yield return new WaitForSeconds(0.55f);
					InitTextNumber("=", new Vector2(1.66f, -2.8f));
					m_listTextH[3].transform.localScale = new Vector2(1.0f, 1.0f);
					result = CountNumber(m_listtopiccount[m_currentTest * 4 + 2], m_listtopiccount[m_currentTest * 4 + 3], m_listtopicgraph[m_currentTest * 3 + 2], result);
					InitTextNumber(result + string.Empty, new Vector2(2.48f, -2.8f));
					yield return new WaitForSeconds(0.1f);
					iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[0].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
					yield return new WaitForSeconds(0.5f);
					m_duringAnimation = false;
				}
			}

			// Right then left: the left pair fills row two with indices 5 to 7. Setting enter4 to
			// 50 closes the chain that applies the middle operator to row one, leaving the
			// enter3-gated step to combine both rows.
			if (thirdOrder == -10 && firstOrder == -10 && secondOrder != -10) {
				if (m_bl6 == false) {
				m_direction.transform.position = new Vector2(-3.0f, -2.3f);
				m_duringAnimation = true;
				m_bl6 = true;
				enter4 = 50;
	
				StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4], new Vector2(-2.48f, -2f), 5));
				StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3], new Vector2(-0.79f, -2f), 6));
				StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 1], new Vector2(0.88f, -2f), 7));

				yield return new WaitForSeconds(0.55f);
				InitTextNumber("=", new Vector2(1.66f, -2f));
				m_listTextH[8].transform.localScale = new Vector2(1.0f, 1.0f);
				result = CountNumber(m_listtopiccount[m_currentTest * 4], m_listtopiccount[m_currentTest * 4 + 1], m_listtopicgraph[m_currentTest * 3], result);
				InitTextNumber(result + string.Empty, new Vector2(2.48f, -2f));
				yield return new WaitForSeconds(0.1f);
				iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[5].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
	
				yield return new WaitForSeconds(0.5f);
				m_duringAnimation = false;
			}
			}
				// enter3 is 50 once the right-then-middle route has started, which skips this
				// two-row combination.
				if (enter3 == 50)
				{
					//没有动作
				}
				else if (thirdOrder == -10 && firstOrder == -10 && secondOrder == -10) {
					// Here m_listTextH[4] holds the right pair's result and [9] the left pair's.
					// The copy of [9] goes left and the copy of [4] right, and CountNumber gets
					// the left result first.
					m_direction.transform.position = new Vector2(-3.0f, -1.5f);
					m_duringAnimation = true;
					int aa1 = int.Parse(m_listTextH[4].GetComponent<TextMesh>().text);
					int aa = int.Parse(m_listTextH[9].GetComponent<TextMesh>().text);
					GameObject gO = Instantiate(m_listTextH[4].gameObject);
					gO.name = "1111";
					iTween.MoveTo(gO, iTween.Hash("x", 0.88f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					gO.transform.localScale = new Vector2(1.0f, 1.0f);
					GameObject gO01 = Instantiate(m_listTextH[9].gameObject);
					gO01.name = "1110";
					iTween.MoveTo(gO01, iTween.Hash("x", -2.48f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					gO01.transform.localScale = new Vector2(1.0f, 1.0f);

					yield return new WaitForSeconds(0.55f);
					StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 1], new Vector2(-0.79f, -1.2f), 10));
					yield return new WaitForSeconds(0.1f);
					InitTextNumber("=", new Vector2(1.66f, -1.2f));
					yield return new WaitForSeconds(0.1f);
					iTween.ScaleTo(m_listTextH[11].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
					yield return new WaitForSeconds(0.1f);
					result = CountNumber(aa, aa1, m_listtopicgraph[m_currentTest * 3 + 1], result);
					yield return new WaitForSeconds(0.1f);
					StartCoroutine(FactorCountNumber(result, new Vector2(2.48f, -1.2f), 12));
					yield return new WaitForSeconds(0.6f);
					GameObject gO2 = Instantiate(m_text);
					gO2.name = "222";
					gO2.GetComponent<TextMesh>().text = "=";
					gO2.transform.position = new Vector2(5.65f, -3.39f);
					yield return new WaitForSeconds(0.1f);
					GameObject gO1 = Instantiate(m_listTextH[12].gameObject);
					iTween.MoveTo(gO1, iTween.Hash("x", 6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo(gO1, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
					m_listTextH.Add(gO);
					m_listTextH.Add(gO01);
					m_listTextH.Add(gO1);
					m_listTextH.Add(gO2);
					yield return new WaitForSeconds(0.8f);
					MoveFactor();
					yield return new WaitForSeconds(0.6f);
					m_duringAnimation = true;
					PassTrouble();
				}

				// Right then middle, left still open: instead of a second pair, the middle
				// operator is applied to the row-one result and the second count. Setting enter3
				// blocks the two-row combination.
				if (thirdOrder == -10 && secondOrder == -10 && firstOrder != -10) {
					if (m_bl7 == false)
					{
						m_direction.transform.position = new Vector2(-3.0f, -2.3f);
						m_duringAnimation = true;
						m_bl7 = true;
				enter3 = 50;
				// The last entry of m_listTextH is expected to be the row-one result. Its copy is
				// appended at once, becoming the new last entry, and moves to x 0.88 on row two.
				int aa = int.Parse (m_listTextH [m_listTextH.Count - 1].GetComponent<TextMesh> ().text);
				GameObject gO = Instantiate (m_listTextH [m_listTextH.Count - 1].gameObject);
				gO.name = "1111";
				m_listTextH.Add (gO);
				iTween.MoveTo (gO, iTween.Hash ("x", 0.88f, "y", -2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				gO.transform.localScale = new Vector2 (1.0f, 1.0f);
				yield return new WaitForSeconds (0.55f);
				StartCoroutine (FactorCountSymbol (m_listtopicgraph [m_currentTest * 3 + 1], new Vector2 (-0.79f, -2f), 6));
				yield return new WaitForSeconds (0.1f);
				// The second count sits at x -2.48, left of the middle operator, while CountNumber
				// receives the row-one result first and the second count second.
				StartCoroutine (FactorCountNumber (m_listtopiccount [m_currentTest * 4 + 1], new Vector2 (-2.48f, -2f), 7));
				yield return new WaitForSeconds (0.55f);
				InitTextNumber ("=", new Vector2 (1.66f, -2f));
				yield return new WaitForSeconds (0.1f);
				iTween.ScaleTo (m_listTextH [m_listTextH.Count-1].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.1f);
				result = CountNumber (aa, m_listtopiccount [m_currentTest * 4 + 1], m_listtopicgraph [m_currentTest * 3 + 1], result);
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (FactorCountNumber (result, new Vector2 (2.48f, -2f), 8));
				yield return new WaitForSeconds (0.1f);
				iTween.MoveTo (m_listTextH [m_listTextH.Count-1].gameObject, iTween.Hash ("y", m_listTextH [5].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo (m_listTextH [m_listTextH.Count-1].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.5f);
				m_duringAnimation = false;
			}
			}
			// enter4 is 50 after the right-then-left step, so this chained finish only runs on the
			// right-then-middle route.
			if (enter4 == 50)
			{
				//没有动作
			}
			else if (thirdOrder == -10 && secondOrder == -10 && firstOrder == -10) {
				// This is the chained route's last step. The newest entry is copied to x 0.88 on
				// row three, the first operator and first count complete the expression on its
				// left, and CountNumber takes the carried value first.
				m_direction.transform.position = new Vector2(-3.0f, -1.5f);
				m_duringAnimation = true;
				int aa = int.Parse (m_listTextH [m_listTextH.Count-1].GetComponent<TextMesh> ().text);
				GameObject gO = Instantiate (m_listTextH [m_listTextH.Count-1].gameObject);
				gO.name = "1111";
				m_listTextH.Add (gO);
				iTween.MoveTo (gO, iTween.Hash ("x", 0.88f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				gO.transform.localScale = new Vector2 (1.0f, 1.0f);
				yield return new WaitForSeconds (0.55f);
				StartCoroutine(FactorCountSymbol (m_listtopicgraph [m_currentTest * 3], new Vector2 (-0.79f, -1.2f), 11));
				yield return new WaitForSeconds (0.1f);
				StartCoroutine(FactorCountNumber (m_listtopiccount [m_currentTest * 4], new Vector2 (-2.48f, -1.2f), 12));
				yield return new WaitForSeconds (0.55f);
				InitTextNumber ("=", new Vector2 (1.66f, -1.2f));
				yield return new WaitForSeconds (0.1f);
				// Indices 9 and 13 here are fixed positions this route expects in m_listTextH.
				// Index 14 matches the argument given for the result and is the entry cloned into
				// the large answer.
				iTween.ScaleTo (m_listTextH [9].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.1f);
				result = CountNumber (aa, m_listtopiccount [m_currentTest * 4], m_listtopicgraph [m_currentTest * 3], result);
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (FactorCountNumber (result, new Vector2 (2.48f, -1.2f), 14));
				yield return new WaitForSeconds (0.6f);
				m_listTextH [m_listTextH.Count-1] .transform.localScale = new Vector2 (1.0f, 1.0f);
				m_listTextH[13].transform.localScale = new Vector2(1.0f, 1.0f);

				GameObject gO2 = Instantiate (m_text);
				gO2.name = "222";
				gO2.GetComponent<TextMesh> ().text = "=";
				gO2.transform.position = new Vector2 (5.65f, -3.39f);
				yield return new WaitForSeconds(0.5f);
				GameObject gO1 = Instantiate (m_listTextH [14].gameObject);
				iTween.MoveTo (gO1, iTween.Hash ("x", 6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo (gO1, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
				// Only the answer copy and the equals are appended, because the row-three copy was
				// added when it was created.
				m_listTextH.Add (gO1);
				m_listTextH.Add (gO2);
				yield return new WaitForSeconds (0.8f);
				MoveFactor ();
				yield return new WaitForSeconds (0.6f);
				m_duringAnimation = true;
				PassTrouble ();
			}

			// In this branch the right symbol must come first. The left symbol alone shows the
			// cloud with (2, 0) and the middle one alone with (2, 1), each followed by a
			// one-second pause and Failing.
			if (thirdOrder != -10 && firstOrder == -10 && secondOrder != -10) {
				CloudPosition(2, 0);
				yield return new WaitForSeconds(1.0f);
				Failing();
			} else if (thirdOrder != -10 && firstOrder != -10 && secondOrder == -10) {
				CloudPosition(2, 1);
			yield return new WaitForSeconds(1.0f);
			Failing();
			}
		}

	}

}
