/*
 * Coroutines on the regrouping manager that restore the arrow objects after a delay, reveal and
 * check the place-value answer, and play a short arrow removal. MoveNum gets a thousand, hundred,
 * ten and one digit text under m_randomNum, moves those texts into a row and compares each in turn
 * with the count of the matching flower or petal list. A matching place is copied to a "Blue" twin
 * and turned green. The first place that does not match shows the real count in red, moves down,
 * places p_beaconMiddle under that column and calls Finish. All four methods read m_currentLevel
 * and look up children by name, so those child names must exist.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public partial class PPRPetalsRegroupingManager : SectionManager {

	/// <summary>
	/// Waits, then brings the arrows back unless m_controlArrow is set. The delay is 1 second when
	/// m_hundredFlowersList holds at least ten items and 1.5 seconds otherwise. Each arrow must
	/// have at least two children, because children 0 and 1 are hidden by index.
	/// </summary>
	IEnumerator HundredToThousandSleep()
	{
		// With ten or more hundreds, for example 10, the shorter 1 second wait is used. With 9 the
		// wait is 1.5 seconds.
		if(m_hundredFlowersList.Count>=10)
		{
			yield return new WaitForSeconds(1f);
		}
		else
		{
			yield return new WaitForSeconds(1.5f);
		}
		// The flag is read after the delay, so setting m_controlArrow during the wait still stops
		// the arrows from coming back.
		if(m_controlArrow==false)
		{
			m_oneArrow.SetActive(true);
			m_tenArrow.SetActive(true);
			m_hundredArrow.SetActive(true);
			m_thousandArrowFromTen.SetActive(true);
			// Here m_thousandArrowFromHundred is not set active; only its BoxCollider2D is turned
			// back on.
			m_thousandArrowFromHundred.GetComponent<BoxCollider2D>().enabled = true;
			// Children 0 and 1 of every arrow are hidden, so each arrow comes back with its first
			// two children turned off.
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
		}
	}
	/// <summary>
	/// Same delay rule as HundredToThousandSleep, still based on m_hundredFlowersList. The roles of
	/// the two thousand arrows are swapped: m_thousandArrowFromHundred is set active and only the
	/// collider of m_thousandArrowFromTen is enabled.
	/// </summary>
	IEnumerator TenToThousandSleep()
	{
		if(m_hundredFlowersList.Count>=10)
		{
			yield return new WaitForSeconds(1f);
		}
		else
		{
			yield return new WaitForSeconds(1.5f);
		}
		if(m_controlArrow==false)
		{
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
		}
	}
	/// <summary>
	/// Runs the answer reveal. Levels 2 and 3 take the digits from m_figureButton and destroy it,
	/// while levels 0 and 1 fill in the stored test digits. Every non-empty place text must start
	/// with a digit, because int.Parse reads its first character. Checking stops at the first place
	/// that fails, and each finishing branch calls Finish after setting m_currentTestIsCorrect.
	/// </summary>
	IEnumerator MoveNum()
	{
		// On levels 0 and 1 the rabbit ground is hidden and the player's BoxCollider2D gets a
		// fixed size of 1.18 by 2.97 with a 0.05 upward offset.
		if(m_currentLevel == 0 || m_currentLevel == 1)
		{
			m_rabbitGround.SetActive(false);
			p_player.GetComponent<BoxCollider2D>().size = new Vector2(1.18f,2.97f);
			p_player.GetComponent<BoxCollider2D>().offset = new Vector2(0,0.05f);
		}
		// The one-second pause happens only when m_arrowList holds entries. Destroyed arrows still
		// count, since Destroy does not remove them from the list.
		if(m_arrowList.Count!=0)
		{
			yield return new WaitForSeconds(1f);
		}
		// All five arrows are hidden before the numbers move, whichever level is running.
		m_hundredArrow.SetActive(false);
		m_oneArrow.SetActive(false);
		m_tenArrow.SetActive(false);
		m_thousandArrowFromHundred.SetActive(false);
		m_thousandArrowFromTen.SetActive(false);
		// Each of the four digit texts is copied from the TextThousand, TextHundred, TextTen and
		// TextOne children under m_figureButton's "Text" child. The button object is then
		// destroyed and m_randomNum is shown in its place.
		if(m_currentLevel == 3 || m_currentLevel == 2)
		{
			m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text;
			m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text;
			m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
			m_randomNum.transform.Find("One").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text;
			Destroy(m_figureButton);
			m_randomNum.SetActive(true);
		}
		// Keeps only the part of the thousand text before the first comma. A text with no comma is
		// left unchanged.
		string[] sp = m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text.Split(',');
		m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text = sp[0];
		// The four texts slide over 0.5 seconds to y -1.8, at x -4.5, -1, 2.8 and 6.2. Each Blue
		// twin and the red correction later use these same x positions.
		iTween.MoveTo(m_randomNum.transform.Find("Thousand").gameObject,iTween.Hash("x",-4.5f,"y",-1.8f,"time",0.5f,"EaseType","linear"));
		iTween.MoveTo(m_randomNum.transform.Find("Hundred").gameObject,iTween.Hash("x",-1f,"y",-1.8f,"time",0.5f,"EaseType","linear"));
		iTween.MoveTo(m_randomNum.transform.Find("Ten").gameObject,iTween.Hash("x",2.8f,"y",-1.8f,"time",0.5f,"EaseType","linear"));
		iTween.MoveTo(m_randomNum.transform.Find("One").gameObject,iTween.Hash("x",6.2f,"y",-1.8f,"time",0.5f,"EaseType","linear"));
		// Font size 30 is set at the start of the move, not after it.
		m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().fontSize = 30;
		m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().fontSize = 30;
		m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().fontSize = 30;
		m_randomNum.transform.Find("One").GetComponent<TextMesh>().fontSize = 30;
		// Waits for the 0.5 second move to finish before the texts are rewritten.
		yield return new WaitForSeconds(0.5f);
		// Levels 0 and 1 replace the texts with the saved digits at index m_currentTest, each
		// followed by its place-name suffix in parentheses.
		if(m_currentLevel == 0 || m_currentLevel == 1)
		{
			m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text =  m_tempSaveThousandTest[m_currentTest].ToString()+" (千位)";
			m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text = m_tempSaveHundredTest[m_currentTest].ToString()+" (百位)";
			m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text = m_tempSaveTenTest[m_currentTest].ToString()+" (十位)";
			m_randomNum.transform.Find("One").GetComponent<TextMesh>().text = m_tempSaveOneTest[m_currentTest].ToString()+" (个位)";
		}
		else if(m_currentLevel == 3 || m_currentLevel == 2)
		{
			// A suffix is added only to non-empty texts. An empty place stays empty and later
			// counts as a match.
			if(m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text != string.Empty)
			{
				m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text =  m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text+" (千位)";
			}
			if(m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text != string.Empty)
			{
				m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text =  m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text+" (百位)";
			}
			if(m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text != string.Empty)
			{
				m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text =  m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text+" (十位)";
			}
			if(m_randomNum.transform.Find("One").GetComponent<TextMesh>().text != string.Empty)
			{
				m_randomNum.transform.Find("One").GetComponent<TextMesh>().text =  m_randomNum.transform.Find("One").GetComponent<TextMesh>().text+" (个位)";
			}
		}
		// Since && binds tighter than ||, this reads as (non-empty and first digit equals the
		// count) or empty. For example, "3 (千位)" gives Substring "3", which passes only when
		// m_thousandFlowersList.Count is 3. Only one character is compared, so a count of 10 or
		// more can never match.
		if(m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text != string.Empty&&int.Parse(m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text.Substring(0,1)) == m_thousandFlowersList.Count||m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text == string.Empty)
		{				
			// The Blue twin copies the correct text and moves to the same spot. After 0.5 seconds
			// it turns green, so the places are confirmed one after another.
			if(m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text != string.Empty)
			{
				m_randomNum.transform.Find("BlueThousand").gameObject.SetActive(true);
				m_randomNum.transform.Find("BlueThousand").GetComponent<TextMesh>().text = m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text;
				iTween.MoveTo(m_randomNum.transform.Find("BlueThousand").gameObject,iTween.Hash("x",-4.5f,"y",-1.8f,"time",0.5f,"EaseType","linear"));
				m_randomNum.transform.Find("BlueThousand").GetComponent<TextMesh>().fontSize = 30;
				yield return new WaitForSeconds(0.5f);
				m_randomNum.transform.Find("BlueThousand").GetComponent<TextMesh>().color = Color.green;
			}
			// The hundreds check is nested inside the thousands success branch. A thousands
			// mismatch means the lower places are never checked or shown.
			if(m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text != string.Empty&&int.Parse(m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text.Substring(0,1)) == m_hundredFlowersList.Count||m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text == string.Empty)
			{				
				if(m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text != string.Empty)
				{
					m_randomNum.transform.Find("BlueHundred").gameObject.SetActive(true);
					m_randomNum.transform.Find("BlueHundred").GetComponent<TextMesh>().text = m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text;
					iTween.MoveTo(m_randomNum.transform.Find("BlueHundred").gameObject,iTween.Hash("x",-1f,"y",-1.8f,"time",0.5f,"EaseType","linear"));
					m_randomNum.transform.Find("BlueHundred").GetComponent<TextMesh>().fontSize = 30;
					yield return new WaitForSeconds(0.5f);
					m_randomNum.transform.Find("BlueHundred").GetComponent<TextMesh>().color = Color.green;
				}
				if(m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text != string.Empty&&int.Parse(m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text.Substring(0,1)) == m_tenFlowerList.Count||m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text == string.Empty)
				{
					if(m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text != string.Empty)
					{
						m_randomNum.transform.Find("BlueTen").gameObject.SetActive(true);
						m_randomNum.transform.Find("BlueTen").GetComponent<TextMesh>().text = m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text;
						iTween.MoveTo(m_randomNum.transform.Find("BlueTen").gameObject,iTween.Hash("x",2.8f,"y",-1.8f,"time",0.5f,"EaseType","linear"));
						m_randomNum.transform.Find("BlueTen").GetComponent<TextMesh>().fontSize = 30;
						yield return new WaitForSeconds(0.5f);
						m_randomNum.transform.Find("BlueTen").GetComponent<TextMesh>().color = Color.green;
					}
					// This is the last place. Only a non-empty ones text that matches sets
					// m_currentTestIsCorrect to true and calls Finish.
					if(m_randomNum.transform.Find("One").GetComponent<TextMesh>().text != string.Empty&&int.Parse(m_randomNum.transform.Find("One").GetComponent<TextMesh>().text.Substring(0,1)) == m_onePetalList.Count||m_randomNum.transform.Find("One").GetComponent<TextMesh>().text == string.Empty)
					{
						if(m_randomNum.transform.Find("One").GetComponent<TextMesh>().text != string.Empty)
						{
							m_randomNum.transform.Find("BlueOne").gameObject.SetActive(true);
							m_randomNum.transform.Find("BlueOne").GetComponent<TextMesh>().text = m_randomNum.transform.Find("One").GetComponent<TextMesh>().text;
							iTween.MoveTo(m_randomNum.transform.Find("BlueOne").gameObject,iTween.Hash("x",6.2f,"y",-1.8f,"time",0.5f,"EaseType","linear"));
							m_randomNum.transform.Find("BlueOne").GetComponent<TextMesh>().fontSize = 30;
							yield return new WaitForSeconds(0.5f);
							m_randomNum.transform.Find("BlueOne").GetComponent<TextMesh>().color = Color.green;
							m_currentTestIsCorrect = true;

							Finish();
						}
					}
					else
					{
						// The ones text did not match. The Blue twin shows m_onePetalList.Count,
						// for example "4 (个位)", rather than the typed digit.
						if(m_randomNum.transform.Find("One").GetComponent<TextMesh>().text != string.Empty)
						{
							m_randomNum.transform.Find("BlueOne").gameObject.SetActive(true);
							m_randomNum.transform.Find("BlueOne").GetComponent<TextMesh>().text =m_onePetalList.Count.ToString()+" (个位)";
							iTween.MoveTo(m_randomNum.transform.Find("BlueOne").gameObject,iTween.Hash("x",6.2f,"y",-1.8f,"time",0.5f,"EaseType","linear"));
							m_randomNum.transform.Find("BlueOne").GetComponent<TextMesh>().fontSize = 30;
							// The 0.51 second wait is slightly longer than the 0.5 second move, so
							// the red colour and the drop start after the move ends.
							yield return new WaitForSeconds(0.51f);
							m_randomNum.transform.Find("BlueOne").GetComponent<TextMesh>().color = Color.red;


							// Only y is given, so the red correction drops straight down from x
							// 6.2 to y -4.75.
							iTween.MoveTo(m_randomNum.transform.Find("BlueOne").gameObject,iTween.Hash("y",-4.75f,"time",0.5f,"EaseType","linear"));
							yield return new WaitForSeconds(0.5f);
							m_currentTestIsCorrect = false;

							// The beacon x values of -5.1, -1.62, 2.18 and 5.58 each sit about 0.6
							// left of the column x values of -4.5, -1, 2.8 and 6.2.
							p_beaconMiddle.transform.position = new Vector3(5.58f,0f,0f);
							Finish();
						}
					}
				}
				else
				{
					if(m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text != string.Empty)
					{
						m_randomNum.transform.Find("BlueTen").gameObject.SetActive(true);
						// For a tens mismatch the real m_tenFlowerList.Count is shown in red. The
						// ones place is never evaluated.
						m_randomNum.transform.Find("BlueTen").GetComponent<TextMesh>().text = m_tenFlowerList.Count+" (十位)";
						iTween.MoveTo(m_randomNum.transform.Find("BlueTen").gameObject,iTween.Hash("x",2.8f,"y",-1.8f,"time",0.5f,"EaseType","linear"));
						m_randomNum.transform.Find("BlueTen").GetComponent<TextMesh>().fontSize = 30;
						yield return new WaitForSeconds(0.51f);
						m_randomNum.transform.Find("BlueTen").GetComponent<TextMesh>().color = Color.red;
						
						
						iTween.MoveTo(m_randomNum.transform.Find("BlueTen").gameObject,iTween.Hash("y",-4.75f,"time",0.5f,"EaseType","linear"));
						yield return new WaitForSeconds(0.5f);
						m_currentTestIsCorrect = false;

						p_beaconMiddle.transform.position = new Vector3(2.18f,0f,0f);
						Finish();
					}
				}
			}
			else
			{
				if(m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text != string.Empty)
				{
					m_randomNum.transform.Find("BlueHundred").gameObject.SetActive(true);
					m_randomNum.transform.Find("BlueHundred").GetComponent<TextMesh>().text = m_hundredFlowersList.Count+" (百位)";
					iTween.MoveTo(m_randomNum.transform.Find("BlueHundred").gameObject,iTween.Hash("x",-1f,"y",-1.8f,"time",0.5f,"EaseType","linear"));
					m_randomNum.transform.Find("BlueHundred").GetComponent<TextMesh>().fontSize = 30;
					yield return new WaitForSeconds(0.51f);
					m_randomNum.transform.Find("BlueHundred").GetComponent<TextMesh>().color = Color.red;
					
					
					iTween.MoveTo(m_randomNum.transform.Find("BlueHundred").gameObject,iTween.Hash("y",-4.75f,"time",0.5f,"EaseType","linear"));
					yield return new WaitForSeconds(0.5f);
					m_currentTestIsCorrect = false;

					// A hundreds mismatch moves the beacon under the hundreds column at x -1.62
					// and ends the test as incorrect.
					p_beaconMiddle.transform.position = new Vector3(-1.62f,0f,0f);
					Finish();
				}
			}
		}
		else
		{
			if(m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text != string.Empty)
			{
				m_randomNum.transform.Find("BlueThousand").gameObject.SetActive(true);
				m_randomNum.transform.Find("BlueThousand").GetComponent<TextMesh>().text = m_thousandFlowersList.Count+" (千位)";
				iTween.MoveTo(m_randomNum.transform.Find("BlueThousand").gameObject,iTween.Hash("x",-4.5f,"y",-1.8f,"time",0.5f,"EaseType","linear"));
				m_randomNum.transform.Find("BlueThousand").GetComponent<TextMesh>().fontSize = 30;
				yield return new WaitForSeconds(0.51f);
				m_randomNum.transform.Find("BlueThousand").GetComponent<TextMesh>().color = Color.red;

				iTween.MoveTo(m_randomNum.transform.Find("BlueThousand").gameObject,iTween.Hash("y",-4.75f,"time",0.5f,"EaseType","linear"));
				yield return new WaitForSeconds(0.5f);
				m_currentTestIsCorrect = false;

				// The outermost failure case is a thousands mismatch, shown with
				// m_thousandFlowersList.Count, and the beacon goes to x -5.1.
				p_beaconMiddle.transform.position = new Vector3(-5.1f,0f,0f);
				Finish();
			}
		}
	}
	/// <summary>
	/// Does something only on level 1. The arrow at index goes behind other sprites, its "11_20"
	/// child is shown, and the arrow is destroyed 0.4 seconds after the call. The index is used
	/// again after each wait, so the list must still hold an arrow at that position.
	/// </summary>
	IEnumerator ChangeArrow(int index)
	{
		if(m_currentLevel == 1)
		{
			yield return new WaitForSeconds(0.2f);
			// A sorting order of -1 draws the arrow sprite behind sprites with a higher order once
			// the first 0.2 seconds have passed.
			m_arrowList[index].GetComponent<SpriteRenderer>().sortingOrder = -1;
			m_arrowList[index].transform.Find("11_20").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			// Destroy removes the GameObject, but its entry stays in m_arrowList as a destroyed
			// reference.
			Destroy(m_arrowList[index]);
		}
	}
}
