/*
 * Checks which of three on-screen symbols have their sorting order set to -10 and animates the
 * equation row that this choice builds for the current test. The test's three operator codes come
 * from m_listtopicgraph and its four operand counts from m_listtopiccount. Each row writes an
 * operand, an operator, an operand, "=" and a result into m_listTextH, and each later row parses
 * the previous row's result text back out as its first input. Once-only flags (m_bl to m_bl5) and
 * the enter5/enter6 markers record which steps have already played across calls. A finished third
 * row copies the final result to a large readout and hands off to MoveFactor and PassTrouble,
 * while disallowed selection patterns show a cloud and call Failing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class OperationRaceManager : SectionManager {

	/// <summary>
	/// Coroutine that is re-run as the selection changes. Each run re-reads the sprite orders and
	/// plays only the steps whose pattern matches and whose once-only flag is still clear.
	/// m_duringAnimation is raised for the length of a step and lowered at its end, except after a
	/// bottom row, where it is left raised.
	/// </summary>
	IEnumerator DetectionSymboGEF() {
		// Each test owns three consecutive operator codes and four consecutive counts. For
		// m_currentTest = 2, the codes are at indices 6, 7 and 8, and the counts are at indices 8
		// to 11 of m_listtopiccount.
		int firstGraph = m_listtopicgraph [m_currentTest * 3];
		int secondGraph = m_listtopicgraph [m_currentTest * 3 + 1];
		int thirdGraph = m_listtopicgraph [m_currentTest * 3 + 2];
		// A sorting order of exactly -10 is what this method treats as a chosen symbol, and every
		// branch below tests only for that value.
		int firstOrder = m_listSymbolGraph1 [0].GetComponent<SpriteRenderer> ().sortingOrder;
		int secondOrder = m_listSymbolGraph1 [1].GetComponent<SpriteRenderer> ().sortingOrder;
		int thirdOrder = m_listSymbolGraph1 [2].GetComponent<SpriteRenderer> ().sortingOrder;
		int result = 0;
		// First rule set, taken when operator codes 3 and 2 sit in the first two slots. Symbols
		// must be chosen in the order first, second, third, and each row uses the next count and
		// operator.
		if (secondGraph == 2 && firstGraph == 3) {
			// Only the first symbol is chosen, so this builds the top row from counts 0 and 1
			// joined by operator 0.
			if (firstOrder == -10 && secondOrder != -10 && thirdOrder != -10) {
				if (!m_bl) {
					m_duringAnimation = true;
					// Moves the pointer beside the row being written. The rows sit at y -2.8, -2
					// and -1.2, and the pointer sits at -3.1, -2.3 and -1.5.
					m_direction.transform.position = new Vector2 (-3f, -3.1f);
					m_bl = true;
					// The three parts start in parallel as separate coroutines, and the 0.55 s
					// wait that follows gives them time before "=" is placed.
					StartCoroutine (FactorCountNumber (m_listtopiccount [m_currentTest * 4], new Vector2 (-2.48f, -2.8f), 0));
					StartCoroutine (FactorCountSymbol (m_listtopicgraph [m_currentTest * 3], new Vector2 (-0.79f, -2.8f), 1));
					StartCoroutine (FactorCountNumber (m_listtopiccount [m_currentTest * 4 + 1], new Vector2 (0.88f, -2.8f), 2));
					yield return new WaitForSeconds (0.55f);
					InitTextNumber ("=", new Vector2 (1.66f, -2.8f));
					m_listTextH [3].transform.localScale = new Vector2 (1f, 1f);
					// CountNumber receives the left operand, the right operand, the operator code
					// and result (still 0). Its return value is written as text so that the next
					// row can parse it back.
					result = CountNumber (m_listtopiccount [m_currentTest * 4], m_listtopiccount [m_currentTest * 4 + 1], m_listtopicgraph [m_currentTest * 3], result);
					InitTextNumber (result + "", new Vector2 (2.48f, -2.8f));
					yield return new WaitForSeconds (0.1f);
					// Slides the newest entry, the result just added, to the height of entry 0 and
					// scales it to full size.
					iTween.MoveTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash ("y", m_listTextH [0].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
					yield return new WaitForSeconds (0.5f);
					m_duringAnimation = false;
				}
			} else if (firstOrder == -10 && secondOrder == -10 && thirdOrder != -10) {
				// The first and second symbols are chosen but not the third, so this builds the
				// middle row starting from the top row's result.
				if (!m_bl2) {
					m_direction.transform.position = new Vector2 (-3f, -2.3f);
					m_duringAnimation = true;
					m_bl2 = true;
					// Reads the previous result from the text of the last entry. Int32.Parse
					// throws if that text is not a plain integer, so the previous row must end
					// with its numeric result.
					int lastNumber = System.Int32.Parse (m_listTextH [m_listTextH.Count - 1].GetComponent<TextMesh> ().text);
					// Appends a copy of that result and slides it to the left operand slot of the
					// new row. The carried value appears as this row's first operand while the
					// original stays in the row above.
					GameObject obj = Instantiate (m_listTextH [m_listTextH.Count - 1].gameObject);
					obj.name = "1111";
					m_listTextH.Add (obj);
					iTween.MoveTo (obj, iTween.Hash ("x", -2.48f, "y", -2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					obj.transform.localScale = new Vector2 (1f, 1f);
					yield return new WaitForSeconds (0.55f);
					StartCoroutine (FactorCountSymbol (m_listtopicgraph [m_currentTest * 3 + 1], new Vector2 (-0.79f, -2f), 6));
					yield return new WaitForSeconds (0.1f);
					StartCoroutine (FactorCountNumber (m_listtopiccount [m_currentTest * 4 + 2], new Vector2 (0.88f, -2f), 7));
					yield return new WaitForSeconds (0.55f);
					InitTextNumber ("=", new Vector2 (1.66f, -2f));
					yield return new WaitForSeconds (0.1f);
					iTween.ScaleTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
					yield return new WaitForSeconds (0.1f);
					// Combines the carried result with count 2 using operator 1.
					result = CountNumber (lastNumber, m_listtopiccount [m_currentTest * 4 + 2], m_listtopicgraph [m_currentTest * 3 + 1], result);
					yield return new WaitForSeconds (0.1f);
					StartCoroutine (FactorCountNumber (result, new Vector2 (2.48f, -2f), 8));
					yield return new WaitForSeconds (0.1f);
					// Later lines address m_listTextH by fixed positions (3, 5, 7, 9, 13, 14), so
					// the number and order of entries added before them must not change.
					iTween.MoveTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash ("y", m_listTextH [7].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
					yield return new WaitForSeconds (0.5f);
					m_duringAnimation = false;
				}
			} else if (firstOrder == -10 && secondOrder == -10 && thirdOrder == -10) {
				// All three symbols are chosen, so this builds the bottom row with count 3 and
				// operator 2. This block has no once-only flag, so it plays on every call that
				// finds all three symbols at -10.
				m_direction.transform.position = new Vector2 (-3f, -1.5f);
				m_duringAnimation = true;
				int lastNumber = System.Int32.Parse (m_listTextH [m_listTextH.Count - 1].GetComponent<TextMesh> ().text);
				GameObject obj = Instantiate (m_listTextH [m_listTextH.Count - 1].gameObject);
				obj.name = "1111";
				m_listTextH.Add (obj);
				iTween.MoveTo (obj, iTween.Hash ("x", -2.48f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				obj.transform.localScale = new Vector2 (1f, 1f);
				yield return new WaitForSeconds (0.55f);
				StartCoroutine (FactorCountSymbol (m_listtopicgraph [m_currentTest * 3 + 2], new Vector2 (-0.79f, -1.2f), 11));
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (FactorCountNumber (m_listtopiccount [m_currentTest * 4 + 3], new Vector2 (0.88f, -1.2f), 12));
				yield return new WaitForSeconds (0.55f);
				InitTextNumber ("=", new Vector2 (1.66f, -1.2f));
				yield return new WaitForSeconds (0.1f);
				iTween.ScaleTo (m_listTextH [9].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.1f);
				result = CountNumber (lastNumber, m_listtopiccount [m_currentTest * 4 + 3], m_listtopicgraph [m_currentTest * 3 + 2], result);
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (FactorCountNumber (result, new Vector2 (2.48f, -1.2f), 14));
				// The longer wait gives the result coroutine started just above time to run before
				// entry 13 and the last entry are set to full size.
				yield return new WaitForSeconds (0.6f);
				m_listTextH [m_listTextH.Count - 1].transform.localScale = new Vector2 (1f, 1f);
				m_listTextH [13].transform.localScale = new Vector2 (1f, 1f);
				// Builds the final readout: a new "=" at (5.65, -3.39), then a copy of entry 14
				// grown to 2.5 times and slid to x 6.97 beside it. Both are appended to
				// m_listTextH after the copy is made.
				GameObject text2 = Instantiate (m_text);
				text2.name = "222";
				text2.GetComponent<TextMesh> ().text = "=";
				text2.transform.position = new Vector2 (5.65f, -3.39f);
				yield return new WaitForSeconds (0.5f);
				GameObject obj3 = Instantiate (m_listTextH [14].gameObject);
				iTween.MoveTo (obj3, iTween.Hash ("x", 6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo (obj3, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
				m_listTextH.Add (obj3);
				m_listTextH.Add (text2);
				yield return new WaitForSeconds (0.8f);
				// MoveFactor runs once the readout settles, and PassTrouble follows 0.6 s later.
				// m_duringAnimation is set true again just before this hand-off.
				MoveFactor ();
				yield return new WaitForSeconds (0.6f);
				m_duringAnimation = true;
				PassTrouble ();
			}
			// Rejected patterns for this rule set, checked after the steps above: the second
			// symbol alone, the third alone, or the first and third without the second. Each shows
			// a cloud for the two given symbol positions and calls Failing one second later.
			if (secondOrder == -10 && firstOrder != -10 && thirdOrder != -10) {
				CloudPosition (0, 1);
				yield return new WaitForSeconds (1f);
				Failing ();
			} else if (secondOrder != -10 && firstOrder != -10 && thirdOrder == -10) {
				CloudPosition (0, 2);
				yield return new WaitForSeconds (1f);
				Failing ();
			} else if (firstOrder == -10 && secondOrder != -10 && thirdOrder == -10) {
				CloudPosition (1, 2);
				yield return new WaitForSeconds (1f);
				Failing ();
			}
		} else if (secondGraph == 2 && firstGraph == 4 || secondGraph == 3) {
			// Only the second symbol is chosen, so this builds the top row from counts 1 and 2
			// joined by operator 1.
			if (secondOrder == -10 && firstOrder != -10 && thirdOrder != -10 && !m_bl3) {
				m_direction.transform.position = new Vector2 (-3f, -3.1f);
				m_duringAnimation = true;
				m_bl3 = true;
				StartCoroutine (FactorCountNumber (m_listtopiccount [m_currentTest * 4 + 1], new Vector2 (-2.48f, -2.8f), 0));
				StartCoroutine (FactorCountSymbol (m_listtopicgraph [m_currentTest * 3 + 1], new Vector2 (-0.79f, -2.8f), 1));
				StartCoroutine (FactorCountNumber (m_listtopiccount [m_currentTest * 4 + 2], new Vector2 (0.88f, -2.8f), 2));
				yield return new WaitForSeconds (0.55f);
				InitTextNumber ("=", new Vector2 (1.66f, -2.8f));
				m_listTextH [3].transform.localScale = new Vector2 (1f, 1f);
				result = CountNumber (m_listtopiccount [m_currentTest * 4 + 1], m_listtopiccount [m_currentTest * 4 + 2], m_listtopicgraph [m_currentTest * 3 + 1], result);
				InitTextNumber (result + "", new Vector2 (2.48f, -2.8f));
				yield return new WaitForSeconds (0.1f);
				iTween.MoveTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash ("y", m_listTextH [0].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.5f);
				m_duringAnimation = false;
			}
			// The second and first symbols are chosen. The middle row puts the carried result on
			// the right (x 0.88) and count 0 with operator 0 on the left. Setting enter6 to 50
			// makes the later all-three block that uses operator 0 be skipped.
			if (secondOrder == -10 && firstOrder == -10 && thirdOrder != -10 && !m_bl4) {
				m_direction.transform.position = new Vector2 (-3f, -2.3f);
				m_duringAnimation = true;
				m_bl4 = true;
				enter6 = 50;
				int lastNumber = System.Int32.Parse (m_listTextH [m_listTextH.Count - 1].GetComponent<TextMesh> ().text);
				GameObject obj = Instantiate (m_listTextH [m_listTextH.Count - 1].gameObject);
				obj.name = "1111";
				m_listTextH.Add (obj);
				iTween.MoveTo (obj, iTween.Hash ("x", 0.88f, "y", -2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				obj.transform.localScale = new Vector2 (1f, 1f);
				yield return new WaitForSeconds (0.55f);
				StartCoroutine (FactorCountSymbol (m_listtopicgraph [m_currentTest * 3], new Vector2 (-0.79f, -2f), 6));
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (FactorCountNumber (m_listtopiccount [m_currentTest * 4], new Vector2 (-2.48f, -2f), 7));
				yield return new WaitForSeconds (0.55f);
				InitTextNumber ("=", new Vector2 (1.66f, -2f));
				yield return new WaitForSeconds (0.1f);
				iTween.ScaleTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.1f);
				// The carried value is still passed as CountNumber's first argument, even though
				// it is drawn in the right operand slot.
				result = CountNumber (lastNumber, m_listtopiccount [m_currentTest * 4], m_listtopicgraph [m_currentTest * 3], result);
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (FactorCountNumber (result, new Vector2 (2.48f, -2f), 8));
				yield return new WaitForSeconds (0.1f);
				// Aligns the new result with the height of entry 5.
				iTween.MoveTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash ("y", m_listTextH [5].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.5f);
				m_duringAnimation = false;
			}
			// Bottom row for the case where the middle row used operator 0: it combines the
			// carried result with count 3 and operator 2. It is skipped once enter5 is 50, which
			// means the middle row already used operator 2.
			if (enter5 == 50) {
			} else if (secondOrder == -10 && firstOrder == -10 && thirdOrder == -10) {
				m_duringAnimation = true;
				m_direction.transform.position = new Vector2 (-3f, -1.5f);
				int lastNumber = System.Int32.Parse (m_listTextH [m_listTextH.Count - 1].GetComponent<TextMesh> ().text);
				GameObject obj = Instantiate (m_listTextH [m_listTextH.Count - 1].gameObject);
				obj.name = "1111";
				m_listTextH.Add (obj);
				iTween.MoveTo (obj, iTween.Hash ("x", -2.48f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				obj.transform.localScale = new Vector2 (1f, 1f);
				yield return new WaitForSeconds (0.55f);
				StartCoroutine (FactorCountSymbol (m_listtopicgraph [m_currentTest * 3 + 2], new Vector2 (-0.79f, -1.2f), 11));
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (FactorCountNumber (m_listtopiccount [m_currentTest * 4 + 3], new Vector2 (0.88f, -1.2f), 12));
				yield return new WaitForSeconds (0.55f);
				InitTextNumber ("=", new Vector2 (1.66f, -1.2f));
				yield return new WaitForSeconds (0.1f);
				iTween.ScaleTo (m_listTextH [9].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.1f);
				result = CountNumber (lastNumber, m_listtopiccount [m_currentTest * 4 + 3], m_listtopicgraph [m_currentTest * 3 + 2], result);
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (FactorCountNumber (result, new Vector2 (2.48f, -1.2f), 14));
				yield return new WaitForSeconds (0.6f);
				m_listTextH [m_listTextH.Count - 1].transform.localScale = new Vector2 (1f, 1f);
				m_listTextH [13].transform.localScale = new Vector2 (1f, 1f);
				GameObject text2 = Instantiate (m_text);
				text2.name = "222";
				text2.GetComponent<TextMesh> ().text = "=";
				text2.transform.position = new Vector2 (5.65f, -3.39f);
				yield return new WaitForSeconds (0.5f);
				GameObject obj3 = Instantiate (m_listTextH [14].gameObject);
				iTween.MoveTo (obj3, iTween.Hash ("x", 6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo (obj3, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
				m_listTextH.Add (obj3);
				m_listTextH.Add (text2);
				yield return new WaitForSeconds (0.8f);
				MoveFactor ();
				yield return new WaitForSeconds (0.6f);
				m_duringAnimation = true;
				PassTrouble ();
			}
			// The second and third symbols are chosen but not the first. The middle row combines
			// the carried result with count 3 and operator 2, and setting enter5 to 50 leaves the
			// final row to the block further down that uses operator 0.
			if (secondOrder == -10 && thirdOrder == -10 && firstOrder != -10 && !m_bl5) {
				m_duringAnimation = true;
				m_bl5 = true;
				enter5 = 50;
				m_direction.transform.position = new Vector2 (-3f, -2.3f);
				int lastNumber = System.Int32.Parse (m_listTextH [m_listTextH.Count - 1].GetComponent<TextMesh> ().text);
				GameObject obj = Instantiate (m_listTextH [m_listTextH.Count - 1].gameObject);
				obj.name = "1111";
				m_listTextH.Add (obj);
				iTween.MoveTo (obj, iTween.Hash ("x", -2.48f, "y", -2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				obj.transform.localScale = new Vector2 (1f, 1f);
				yield return new WaitForSeconds (0.55f);
				StartCoroutine (FactorCountSymbol (m_listtopicgraph [m_currentTest * 3 + 2], new Vector2 (-0.79f, -2f), 6));
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (FactorCountNumber (m_listtopiccount [m_currentTest * 4 + 3], new Vector2 (0.88f, -2f), 7));
				yield return new WaitForSeconds (0.55f);
				InitTextNumber ("=", new Vector2 (1.66f, -2f));
				yield return new WaitForSeconds (0.1f);
				iTween.ScaleTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.1f);
				result = CountNumber (lastNumber, m_listtopiccount [m_currentTest * 4 + 3], m_listtopicgraph [m_currentTest * 3 + 2], result);
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (FactorCountNumber (result, new Vector2 (2.48f, -2f), 8));
				yield return new WaitForSeconds (0.1f);
				iTween.MoveTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash ("y", m_listTextH [7].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo (m_listTextH [m_listTextH.Count - 1].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.5f);
				m_duringAnimation = false;
			}

			// Bottom row for the case where the middle row used operator 2: it combines the
			// carried result with count 0 and operator 0. It is skipped once enter6 is 50, which
			// means the middle row already used operator 0.
			if (enter6 == 50) {
			} else if (secondOrder == -10 && firstOrder == -10 && thirdOrder == -10) {
				m_duringAnimation = true;
				m_direction.transform.position = new Vector2 (-3f, -1.5f);
				int lastNumber = System.Int32.Parse (m_listTextH [m_listTextH.Count - 1].GetComponent<TextMesh> ().text);
				GameObject obj = Instantiate (m_listTextH [m_listTextH.Count - 1].gameObject);
				obj.name = "1111";
				m_listTextH.Add (obj);
				iTween.MoveTo (obj, iTween.Hash ("x", -2.48f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				obj.transform.localScale = new Vector2 (1f, 1f);
				yield return new WaitForSeconds (0.55f);
				StartCoroutine (FactorCountSymbol (m_listtopicgraph [m_currentTest * 3], new Vector2 (-0.79f, -1.2f), 11));
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (FactorCountNumber (m_listtopiccount [m_currentTest * 4], new Vector2 (0.88f, -1.2f), 12));
				yield return new WaitForSeconds (0.55f);
				InitTextNumber ("=", new Vector2 (1.66f, -1.2f));
				yield return new WaitForSeconds (0.1f);
				iTween.ScaleTo (m_listTextH [9].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.1f);
				result = CountNumber (lastNumber, m_listtopiccount [m_currentTest * 4], m_listtopicgraph [m_currentTest * 3], result);
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (FactorCountNumber (result, new Vector2 (2.48f, -1.2f), 14));
				yield return new WaitForSeconds (0.6f);
				m_listTextH [m_listTextH.Count - 1].transform.localScale = new Vector2 (1f, 1f);
				m_listTextH [13].transform.localScale = new Vector2 (1f, 1f);
				GameObject text2 = Instantiate (m_text);
				text2.name = "222";
				text2.GetComponent<TextMesh> ().text = "=";
				text2.transform.position = new Vector2 (5.65f, -3.39f);
				yield return new WaitForSeconds (0.5f);
				GameObject obj3 = Instantiate (m_listTextH [14].gameObject);
				iTween.MoveTo (obj3, iTween.Hash ("x", 6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo (obj3, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
				m_listTextH.Add (obj3);
				m_listTextH.Add (text2);
				yield return new WaitForSeconds (0.8f);
				MoveFactor ();
				yield return new WaitForSeconds (0.6f);
				m_duringAnimation = true;
				PassTrouble ();
			}
			// Rejected patterns for this rule set: the first symbol alone, or the third alone.
			// Each shows a cloud and calls Failing after one second.
			if (secondOrder != -10 && firstOrder == -10 && thirdOrder != -10) {
				CloudPosition (1, 0);
				yield return new WaitForSeconds (1f);
				Failing ();
			} else if (secondOrder != -10 && firstOrder != -10 && thirdOrder == -10) {
				CloudPosition (1, 2);
				yield return new WaitForSeconds (1f);
				Failing ();
			}
		}
	}
}
