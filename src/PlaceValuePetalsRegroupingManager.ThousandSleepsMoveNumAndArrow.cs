/*
 * Animates the end of a place-value regrouping step and then checks the learner's answer. The two
 * sleep coroutines wait briefly, bring the arrow objects back with their first two children
 * hidden, and set m_controlRodo and m_duringAnimation from m_tempIndex and the level. MoveNum
 * hides the arrows and slides the number's four digit texts into their columns. It then compares
 * each digit with the item count of the matching list, from thousands down to ones. Every match
 * shows a green copy of the digit, and the first mismatch shows the real count in red, moves
 * p_beaconMiddle to that column and calls Finish. ChangeArrow swaps one arrow's look and then
 * destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PlaceValuePetalsRegroupingManager : SectionManager
{
	/// <summary>
	/// The delay depends on the hundred list: 10 or more items wait 1.0s and 9 or fewer wait 1.5s.
	/// Afterwards m_thousandArrowFromTen is shown, but m_thousandArrowFromHundred only has its
	/// BoxCollider2D turned back on; its active state is left as it was.
	/// </summary>
	IEnumerator HundredToThousandSleep()
	{
		if (m_hundredFlowersList.Count >= 10) {
			yield return new WaitForSeconds(1.0f);
		}
		else {
			yield return new WaitForSeconds(1.5f);
		}
		m_oneArrow.SetActive(true);
		m_tenArrow.SetActive(true);
		m_hundredArrow.SetActive(true);

		m_thousandArrowFromTen.SetActive(true);
		m_thousandArrowFromHundred.GetComponent<BoxCollider2D>().enabled = true;

		// Each arrow comes back with children 0 and 1 switched off, so every arrow needs at least
		// two child objects.
		m_oneArrow.transform.GetChild(0).gameObject.SetActive(false);
		m_oneArrow.transform.GetChild(1).gameObject.SetActive(false);

		m_tenArrow.transform.GetChild(0).gameObject.SetActive(false);
		m_tenArrow.transform.GetChild(1).gameObject.SetActive(false);

		m_hundredArrow.transform.GetChild(0).gameObject.SetActive(false);
		m_hundredArrow.transform.GetChild(1).gameObject.SetActive(false);

		m_thousandArrowFromTen.transform.GetChild(0).gameObject.SetActive(false);
		m_thousandArrowFromTen.transform.GetChild(1).gameObject.SetActive(false);

		m_thousandArrowFromHundred.transform.GetChild(0).gameObject.SetActive(false);
		m_thousandArrowFromHundred.transform.GetChild(1).gameObject.SetActive(false);

		// Both flags are cleared first and set to true only when m_tempIndex equals
		// m_arrowList.Count and the level is below 3. For example, level 3 always leaves both
		// flags false here.
		m_controlRodo = false;
		m_duringAnimation = false;
		if (m_tempIndex == m_arrowList.Count && m_currentLevel < 3) {
			m_controlRodo = true;
			m_duringAnimation = true;
		}
	}

	/// <summary>
	/// This mirrors HundredToThousandSleep with the two thousand arrows swapped.
	/// m_thousandArrowFromHundred is shown, while m_thousandArrowFromTen only gets its collider
	/// back. The delay is still chosen from the hundred list.
	/// </summary>
	IEnumerator TenToThousandSleep()
	{
		if (m_hundredFlowersList.Count >= 10) {
			yield return new WaitForSeconds(1.0f);
		}
		else {
			yield return new WaitForSeconds(1.5f);
		}
		m_oneArrow.SetActive(true);
		m_tenArrow.SetActive(true);
		m_thousandArrowFromHundred.SetActive(true);
		m_hundredArrow.SetActive(true);

		m_thousandArrowFromTen.GetComponent<BoxCollider2D>().enabled = true;

		m_oneArrow.transform.GetChild(0).gameObject.SetActive(false);
		m_oneArrow.transform.GetChild(1).gameObject.SetActive(false);

		m_tenArrow.transform.GetChild(0).gameObject.SetActive(false);
		m_tenArrow.transform.GetChild(1).gameObject.SetActive(false);

		m_hundredArrow.transform.GetChild(0).gameObject.SetActive(false);
		m_hundredArrow.transform.GetChild(1).gameObject.SetActive(false);

		m_thousandArrowFromTen.transform.GetChild(0).gameObject.SetActive(false);
		m_thousandArrowFromTen.transform.GetChild(1).gameObject.SetActive(false);

		m_thousandArrowFromHundred.transform.GetChild(0).gameObject.SetActive(false);
		m_thousandArrowFromHundred.transform.GetChild(1).gameObject.SetActive(false);

		m_controlRodo = false;
		m_duringAnimation = false;
		if (m_tempIndex == m_arrowList.Count && m_currentLevel < 3) {
			m_controlRodo = true;
			m_duringAnimation = true;
		}
	}

	IEnumerator MoveNum()
	{
		// Levels 0, 1 and 2 hide m_rabbitGround, and any other level keeps it.
		if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2) {
			m_rabbitGround.SetActive(false);
		}

		// An empty arrow list skips the one-second pause before the arrows are hidden.
		if (m_arrowList.Count != 0) {
			yield return new WaitForSeconds(1.0f);
		}
		m_hundredArrow.SetActive(false);
		m_oneArrow.SetActive(false);
		m_tenArrow.SetActive(false);
		m_thousandArrowFromHundred.SetActive(false);
		m_thousandArrowFromTen.SetActive(false);

		// At level 3 the four digit texts are copied from the Text children of m_figureButton
		// before the button is destroyed, because they are read from it. m_randomNum is then made
		// visible.
		if (m_currentLevel == 3) {
			m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text;
			m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text;
			m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
			m_randomNum.transform.Find("One").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text;
			Destroy(m_figureButton);
			m_randomNum.SetActive(true);
		}

		// Keeps only the part of the thousand text before its first comma; for example "2,5"
		// becomes "2".
		string[] sp = m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text.Split(',');
		m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text = sp[0];

		// All four digits move to y -1.8 at x -5.5, -0.7, 3.2 and 6.4 over 0.5s. The Blue copies
		// later use the same positions so they land on top of the originals.
		iTween.MoveTo(m_randomNum.transform.Find("Thousand").gameObject, iTween.Hash("x", -5.5f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
		iTween.MoveTo(m_randomNum.transform.Find("Hundred").gameObject, iTween.Hash("x", -0.7f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
		iTween.MoveTo(m_randomNum.transform.Find("Ten").gameObject, iTween.Hash("x", 3.2f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
		iTween.MoveTo(m_randomNum.transform.Find("One").gameObject, iTween.Hash("x", 6.4f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));

		m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().fontSize = 30;
		m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().fontSize = 30;
		m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().fontSize = 30;
		m_randomNum.transform.Find("One").GetComponent<TextMesh>().fontSize = 30;
		// This wait matches the 0.5s tween, so the labels are only written after the digits
		// arrive.
		yield return new WaitForSeconds(0.5f);


		// Levels 0–2 rebuild each text from the saved test arrays at index m_currentTest, while
		// level 3 appends the place label to the text already shown. Any other level leaves the
		// texts unchanged.
		if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2) {
			m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text = m_tempSaveThousandTest[m_currentTest].ToString() + " (千位数)";
			m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text = m_tempSaveHundredTest[m_currentTest].ToString() + " (百位数)";
			m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text = m_tempSaveTenTest[m_currentTest].ToString() + " (十位数)";
			m_randomNum.transform.Find("One").GetComponent<TextMesh>().text = m_tempSaveOneTest[m_currentTest].ToString() + " (个位数)";
		}
		else if (m_currentLevel == 3) {
			m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text = m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text + " (千位数)";
			m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text = m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text + " (百位数)";
			m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text = m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text + " (十位数)";
			m_randomNum.transform.Find("One").GetComponent<TextMesh>().text = m_randomNum.transform.Find("One").GetComponent<TextMesh>().text + " (个位数)";
		}


		// Only the first character is parsed, so "7 (label)" gives 7, which is compared with the
		// thousand list count. A count of 10 or more can never equal a single digit, and a
		// non-digit first character makes int.Parse throw.
		if (int.Parse(m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text.Substring(0, 1)) == m_thousandFlowersList.Count) {
			// On a match, the blue copy takes the same text, moves over the digit and turns green
			// after 0.5s, and then the next column is checked. The nesting means checking stops at
			// the first column that does not match.
			m_randomNum.transform.Find("BlueThousand").gameObject.SetActive(true);
			m_randomNum.transform.Find("BlueThousand").GetComponent<TextMesh>().text = m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text;
			iTween.MoveTo(m_randomNum.transform.Find("BlueThousand").gameObject, iTween.Hash("x", -5.5f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
			m_randomNum.transform.Find("BlueThousand").GetComponent<TextMesh>().fontSize = 30;
			yield return new WaitForSeconds(0.5f);

			m_randomNum.transform.Find("BlueThousand").GetComponent<TextMesh>().color = Color.green;
			if (int.Parse(m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text.Substring(0, 1)) == m_hundredFlowersList.Count) {
				m_randomNum.transform.Find("BlueHundred").gameObject.SetActive(true);
				m_randomNum.transform.Find("BlueHundred").GetComponent<TextMesh>().text = m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text;
				iTween.MoveTo(m_randomNum.transform.Find("BlueHundred").gameObject, iTween.Hash("x", -0.7f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
				m_randomNum.transform.Find("BlueHundred").GetComponent<TextMesh>().fontSize = 30;
				yield return new WaitForSeconds(0.5f);

				m_randomNum.transform.Find("BlueHundred").GetComponent<TextMesh>().color = Color.green;
				if (int.Parse(m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text.Substring(0, 1)) == m_tenFlowerList.Count) {
					m_randomNum.transform.Find("BlueTen").gameObject.SetActive(true);
					m_randomNum.transform.Find("BlueTen").GetComponent<TextMesh>().text = m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text;
					iTween.MoveTo(m_randomNum.transform.Find("BlueTen").gameObject, iTween.Hash("x", 3.2f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
					m_randomNum.transform.Find("BlueTen").GetComponent<TextMesh>().fontSize = 30;
					yield return new WaitForSeconds(0.5f);

					m_randomNum.transform.Find("BlueTen").GetComponent<TextMesh>().color = Color.green;
					if (int.Parse(m_randomNum.transform.Find("One").GetComponent<TextMesh>().text.Substring(0, 1)) == m_onePetalList.Count) {
						m_randomNum.transform.Find("BlueOne").gameObject.SetActive(true);
						m_randomNum.transform.Find("BlueOne").GetComponent<TextMesh>().text = m_randomNum.transform.Find("One").GetComponent<TextMesh>().text;
						iTween.MoveTo(m_randomNum.transform.Find("BlueOne").gameObject, iTween.Hash("x", 6.4f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
						m_randomNum.transform.Find("BlueOne").GetComponent<TextMesh>().fontSize = 30;
						yield return new WaitForSeconds(0.5f);

						m_randomNum.transform.Find("BlueOne").GetComponent<TextMesh>().color = Color.green;
						// The correct flag is only set once all four columns have matched.
						m_currentTestIsCorrect = true;
						Finish();
					}
					else {
						// On a mismatch, the blue copy shows the actual petal count instead of the
						// typed digit. It turns red and drops to y -4.55 so it sits below the
						// wrong digit.
						m_randomNum.transform.Find("BlueOne").gameObject.SetActive(true);
						m_randomNum.transform.Find("BlueOne").GetComponent<TextMesh>().text = m_onePetalList.Count.ToString() + "(个位数)";
						iTween.MoveTo(m_randomNum.transform.Find("BlueOne").gameObject, iTween.Hash("x", 6.4f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
						m_randomNum.transform.Find("BlueOne").GetComponent<TextMesh>().fontSize = 30;
						yield return new WaitForSeconds(0.5f);

						m_randomNum.transform.Find("BlueOne").GetComponent<TextMesh>().color = Color.red;
						iTween.MoveTo(m_randomNum.transform.Find("BlueOne").gameObject, iTween.Hash("y", -4.55f, "time", 0.5f, "EaseType", "linear"));
						yield return new WaitForSeconds(0.5f);
						m_currentTestIsCorrect = false;
						// The beacon's x follows the failing column: 5.5 for ones, 2.4 for tens,
						// -1.5 for hundreds and -6.3 for thousands.
						p_beaconMiddle.transform.position = new Vector3(5.5f, 0f, 0f);
						Finish();
					}
				}
				else {
					m_randomNum.transform.Find("BlueTen").gameObject.SetActive(true);
					m_randomNum.transform.Find("BlueTen").GetComponent<TextMesh>().text = m_tenFlowerList.Count.ToString() + "(十位数)";
					iTween.MoveTo(m_randomNum.transform.Find("BlueTen").gameObject, iTween.Hash("x", 3.2f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
					m_randomNum.transform.Find("BlueTen").GetComponent<TextMesh>().fontSize = 30;
					yield return new WaitForSeconds(0.5f);

					m_randomNum.transform.Find("BlueTen").GetComponent<TextMesh>().color = Color.red;
					iTween.MoveTo(m_randomNum.transform.Find("BlueTen").gameObject, iTween.Hash("y", -4.55f, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
					m_currentTestIsCorrect = false;
					// This is the tens column, at x 2.4.
					p_beaconMiddle.transform.position = new Vector3(2.4f, 0f, 0f);
					Finish();
				}
			}
			else {
				m_randomNum.transform.Find("BlueHundred").gameObject.SetActive(true);
				// The hundred count is written with its label; a count of 10 or more shows as two
				// digits.
				m_randomNum.transform.Find("BlueHundred").GetComponent<TextMesh>().text = m_hundredFlowersList.Count.ToString() + "(百位数)";
				iTween.MoveTo(m_randomNum.transform.Find("BlueHundred").gameObject, iTween.Hash("x", -0.7f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
				m_randomNum.transform.Find("BlueHundred").GetComponent<TextMesh>().fontSize = 30;
				yield return new WaitForSeconds(0.5f);

				m_randomNum.transform.Find("BlueHundred").GetComponent<TextMesh>().color = Color.red;
				iTween.MoveTo(m_randomNum.transform.Find("BlueHundred").gameObject, iTween.Hash("y", -4.55f, "time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds(0.5f);
				m_currentTestIsCorrect = false;
				// This is the hundreds column, at x -1.5.
				p_beaconMiddle.transform.position = new Vector3(-1.5f, 0f, 0f);
				Finish();
			}
		}
		else {
			m_randomNum.transform.Find("BlueThousand").gameObject.SetActive(true);
			// Shows the real thousand count; the comparison above used only the first character of
			// the typed thousand text.
			m_randomNum.transform.Find("BlueThousand").GetComponent<TextMesh>().text = m_thousandFlowersList.Count.ToString() + "(千位数)";
			iTween.MoveTo(m_randomNum.transform.Find("BlueThousand").gameObject, iTween.Hash("x", -5.5f, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
			m_randomNum.transform.Find("BlueThousand").GetComponent<TextMesh>().fontSize = 30;
			yield return new WaitForSeconds(0.5f);

			m_randomNum.transform.Find("BlueThousand").GetComponent<TextMesh>().color = Color.red;
			// For levels 0–2 the red thousand copy moves to (-4.0, -4.35). At level 3 only y
			// changes, to -4.55, and x stays at -5.5.
			if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2) {
				iTween.MoveTo(m_randomNum.transform.Find("BlueThousand").gameObject, iTween.Hash("x", -4.0f, "y", -4.35f, "time", 0.5f, "EaseType", "linear"));
			}
			else if (m_currentLevel == 3) {
				iTween.MoveTo(m_randomNum.transform.Find("BlueThousand").gameObject, iTween.Hash("y", -4.55f, "time", 0.5f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds(0.5f);
			m_currentTestIsCorrect = false;
			// This is the thousands column, at x -6.3. Every branch of MoveNum ends in Finish
			// after the last wait.
			p_beaconMiddle.transform.position = new Vector3(-6.3f, 0f, 0f);
			Finish();
		}
	}

	/// <summary>
	/// index must be valid in m_arrowList on both accesses, 0.2s apart, so entries must not be
	/// removed or reordered while this runs.
	/// </summary>
	IEnumerator ChangeArrow(int index)
	{
		yield return new WaitForSeconds(0.2f);
		// A sorting order of -1 draws this sprite behind sprites of the same sorting layer that
		// have order 0 or higher. The child "11_20" is shown at the same moment.
		m_arrowList[index].GetComponent<SpriteRenderer>().sortingOrder = -1;
		m_arrowList[index].transform.Find("11_20").gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		// Destroy leaves the destroyed object's reference in m_arrowList, so the list count does
		// not change here.
		Destroy(m_arrowList[index]);
	}
}
