/*
 * Handles pointer input for the petal-regrouping exercise. A digit keypad builds the answer in
 * four place-value text fields, five arrows each start a regrouping coroutine, and a player button
 * finishes the test through MoveNum. On desktop a control acts on the press. On tablet a press
 * only highlights the control and records it in m_iosObj, the action fires on release, and an exit
 * clears the record so dragging off cancels. An arrow click or the Ok key sets m_duringAnimation,
 * which makes MouseActions ignore every event until it is cleared. Each arrow click pairs a
 * regrouping coroutine with a sleep coroutine that later restores the hidden arrows unless
 * m_controlArrow is set.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public partial class PPRPetalsRegroupingManager : SectionManager  
{
	/// <summary>
	/// Runs on every pointer event, with eventString compared against "enter", "exit", "down" and
	/// "up". The if blocks below are independent, so one event can pass through more than one of
	/// them, in order.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Dropping all input while m_duringAnimation is set keeps a second arrow or Ok press from
		// starting another regroup or MoveNum while one runs. This check comes before
		// base.MouseActions, so the base handling is skipped as well.
		if ( m_duringAnimation )
		{
			return;
		}

		// Once an arrow or the player button has set m_controlRodo, the return, info and gold
		// buttons no longer reach the base handler.
		if ( m_controlRodo )
		{
			if ( sender == p_returnToLevels || sender == p_info || sender == p_gold )
			{
				return;
			}
		}

		base.MouseActions(sender, eventString);

		// p_blocked is read after the base call, so anything it holds at that point stops all of
		// the handling below.
		if( p_blocked )
		{
			return;
		}	

		// Redo is only honoured before any arrow or the player button has been used, since those
		// set m_controlRodo.
		if( sender == p_redo && eventString == "down" && !m_controlRodo)
		{
			RedoCurrentTest();
		}

		// Keypad keys are recognised by their parent being named Purple, and each key has an Enter
		// child used as its highlight.
		if ( sender.transform.parent != null && sender.transform.parent.name == "Purple" )
		{
			if ( eventString == "enter" && !ResourceManager.Instance.isTablet )
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}
			
			if ( eventString == "exit" )
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);

				// On tablet, leaving the key clears the recorded press, so lifting the finger
				// elsewhere does not type anything.
				if ( ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}
			
			// On tablet the press only highlights and records the key, and the key acts on the
			// matching up event below.
			if ( ( eventString == "down" ) && m_figureClickNum <= m_maxFigureClickNum && ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
				m_iosObj = sender;
			}
			
			// Desktop acts on the press, while tablet acts on release only if some object is still
			// recorded in m_iosObj. The <= comparison lets Return and Ok still work once the digit
			// limit has been reached.
			if ( ( ( eventString == "down" ) && ( m_figureClickNum <= m_maxFigureClickNum ) && !ResourceManager.Instance.isTablet ) || 
				( ( eventString == "up" ) && ( m_figureClickNum <= m_maxFigureClickNum ) && ResourceManager.Instance.isTablet && m_iosObj ) )
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);

				
				// Return removes the last digit by shifting every place one step right. With
				// "2,345" shown (Thousand "2,", Hundred "3", Ten "4", One "5"), the result is One
				// "4", Ten "3", Hundred "2" after the comma is split off, and Thousand empty.
				if ( sender.name == "Return" )
				{
					// At zero digits there is nothing to remove, so the fields and the counter
					// stay unchanged.
					if ( m_figureClickNum > 0 )
					{
						m_figureClickNum--;
						
						m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
						m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text;
						if ( m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text != string.Empty )
						{
							string[] temp = m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text.Split(new char[1]{','});
							m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = temp[0];
						}
						else
						{
							m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text;
						}
						m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
					}
				}
				else if ( sender.name == "Ok" )
				{
					// Ok needs at least one entered digit before it locks input and hides the
					// keypad.
					if (m_figureClickNum > 0)
					{
						m_duringAnimation = true;

						m_figureButton.transform.Find("Purple").gameObject.SetActive(false);
						
						// Places that hold flowers but got no typed digit are filled with zeros,
						// so the answer shows a 0 instead of a blank in those columns. The
						// thousands zero carries the comma used as the separator.
						if ( m_thousandFlowersList.Count > 0 && m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text == string.Empty )
						{
							m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = "0,";
						}
						
						if ( m_hundredFlowersList.Count > 0 && m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text == string.Empty )
						{
							m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = "0";
						}
						
						if ( m_tenFlowerList.Count > 0 && m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text == string.Empty )
						{
						m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = "0";
						}

						// The text slides to x 0 linearly over half a second, and MoveNum is
						// called on this object when the tween finishes. m_duringAnimation stays
						// set during the tween, blocking input here.
						iTween.MoveTo(m_figureButton.transform.Find("Text").gameObject,iTween.Hash("x",0,"easeType", "linear", "time",0.5,"oncomplete","MoveNum","onCompleteTarget",gameObject));
					}
				}
				else
				{
					// Digits are refused once m_maxFigureClickNum have been typed, and a leading 0
					// is refused so the answer never starts with zero.
					if ( m_figureClickNum < m_maxFigureClickNum )
					{
						if ( m_figureClickNum == 0 && sender.name == "0" )
							return;
						
						m_figureClickNum++;
						
						// Typing shifts every place one step left and puts the key's name (its
						// digit) in the ones field. With "34" shown and 5 pressed, the fields
						// become Hundred "3", Ten "4", One "5". Pressing 6 next moves "3" plus a
						// comma into Thousand, giving "3,456". Thousand is only rewritten when
						// Hundred already held a digit.
						if ( m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text != string.Empty )
						{
							m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = 
								m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text + ",";
						}
						
						m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
						
						m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text;
						
						
						m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = sender.name;
						
					}
				}
			}
		}

		// Hover highlight for the hundred and thousand arrows: the hovered arrow shows one named
		// child and each other arrow shows another. The exit block below turns the same children
		// off, so the names here and there must stay paired.
		if ( sender == m_hundredArrow || sender == m_thousandArrowFromHundred || sender == m_thousandArrowFromTen )
		{
			if ( eventString == "enter" && !ResourceManager.Instance.isTablet )
			{
				if ( sender == m_hundredArrow )
				{
					m_hundredArrow.transform.Find("11_11").gameObject.SetActive(true);
					m_thousandArrowFromHundred.transform.Find("11_4").gameObject.SetActive(true);
					m_thousandArrowFromTen.transform.Find("11_5").gameObject.SetActive(true);
				}
				
				if ( sender == m_thousandArrowFromHundred )
				{
					m_thousandArrowFromHundred.transform.Find("11_10").gameObject.SetActive(true);
					m_hundredArrow.transform.Find("11_5").gameObject.SetActive(true);
					m_thousandArrowFromTen.transform.Find("11_5").gameObject.SetActive(true);
				}
				
				if ( sender == m_thousandArrowFromTen )
				{
					m_thousandArrowFromTen.transform.Find("11_11").gameObject.SetActive(true);
					m_thousandArrowFromHundred.transform.Find("11_4").gameObject.SetActive(true);
					m_hundredArrow.transform.Find("11_5").gameObject.SetActive(true);
				}
				
				m_tenArrow.transform.Find("11_4").gameObject.SetActive(true);
				m_oneArrow.transform.Find("11_4").gameObject.SetActive(true);
			}
		}

		if ( sender == m_hundredArrow || sender == m_thousandArrowFromHundred || sender == m_thousandArrowFromTen )
		{
			// Exit also clears a tablet press recorded on this arrow, which cancels its action on
			// release.
			if ( eventString == "exit" )
			{
				if ( sender == m_hundredArrow )
				{
					m_hundredArrow.transform.Find("11_11").gameObject.SetActive(false);
					m_thousandArrowFromHundred.transform.Find("11_4").gameObject.SetActive(false);
					m_thousandArrowFromTen.transform.Find("11_5").gameObject.SetActive(false);
				}
				
				if ( sender == m_thousandArrowFromHundred )
				{
					m_thousandArrowFromHundred.transform.Find("11_10").gameObject.SetActive(false);
					m_hundredArrow.transform.Find("11_5").gameObject.SetActive(false);
					m_thousandArrowFromTen.transform.Find("11_5").gameObject.SetActive(false);
				}
				
				if ( sender == m_thousandArrowFromTen )
				{
					m_thousandArrowFromTen.transform.Find("11_11").gameObject.SetActive(false);
					m_thousandArrowFromHundred.transform.Find("11_4").gameObject.SetActive(false);
					m_hundredArrow.transform.Find("11_5").gameObject.SetActive(false);
				}
				
				m_tenArrow.transform.Find("11_4").gameObject.SetActive(false);
				m_oneArrow.transform.Find("11_4").gameObject.SetActive(false);

				if ( ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}
		}

		if ( sender == m_hundredArrow || sender == m_thousandArrowFromHundred || sender == m_thousandArrowFromTen )
		{
			// On tablet the press shows the same highlight as desktop hover and records the arrow,
			// and the regroup starts on release below.
			if ( eventString == "down" && ResourceManager.Instance.isTablet )
			{
				if ( sender == m_hundredArrow )
				{
					m_hundredArrow.transform.Find("11_11").gameObject.SetActive(true);
					m_thousandArrowFromHundred.transform.Find("11_4").gameObject.SetActive(true);
					m_thousandArrowFromTen.transform.Find("11_5").gameObject.SetActive(true);
				}
				
				if ( sender == m_thousandArrowFromHundred )
				{
					m_thousandArrowFromHundred.transform.Find("11_10").gameObject.SetActive(true);
					m_hundredArrow.transform.Find("11_5").gameObject.SetActive(true);
					m_thousandArrowFromTen.transform.Find("11_5").gameObject.SetActive(true);
				}
				
				if ( sender == m_thousandArrowFromTen )
				{
					m_thousandArrowFromTen.transform.Find("11_11").gameObject.SetActive(true);
					m_thousandArrowFromHundred.transform.Find("11_4").gameObject.SetActive(true);
					m_hundredArrow.transform.Find("11_5").gameObject.SetActive(true);
				}
				
				m_tenArrow.transform.Find("11_4").gameObject.SetActive(true);
				m_oneArrow.transform.Find("11_4").gameObject.SetActive(true);
				m_iosObj = sender;
			}
		}

		if ((( sender == m_hundredArrow || sender == m_thousandArrowFromHundred ||
			  sender == m_thousandArrowFromTen ) && eventString == "down" && !ResourceManager.Instance.isTablet ) ||
			(( sender == m_hundredArrow || sender == m_thousandArrowFromHundred ||
			  sender == m_thousandArrowFromTen ) && eventString == "up" && ResourceManager.Instance.isTablet && m_iosObj != null))
		{
			// m_controlRodo locks the redo, return, info and gold buttons, and m_duringAnimation
			// blocks all input here. The other arrows are hidden and the clicked arrow's collider
			// is turned off. The sleep coroutine started beside each regroup coroutine turns them
			// back on after its wait.
			m_controlRodo = true;
			m_duringAnimation = true;

			if ( sender == m_hundredArrow )
			{
				m_tenArrow.SetActive(false);
				m_oneArrow.SetActive(false);
				m_thousandArrowFromHundred.SetActive(false);
				m_thousandArrowFromTen.SetActive(false);
				m_hundredArrow.GetComponent<BoxCollider2D>().enabled = false;
				StartCoroutine(HundredArrowSleep());
				StartCoroutine(OneToHundred());
			}
			
			if ( sender == m_thousandArrowFromHundred )
			{
				m_tenArrow.SetActive(false);
				m_oneArrow.SetActive(false);
				m_hundredArrow.SetActive(false);
				m_thousandArrowFromTen.SetActive(false);
				m_thousandArrowFromHundred.GetComponent<BoxCollider2D>().enabled = false;
				StartCoroutine(HundredToThousandSleep());
				StartCoroutine(HundredToThousand());
			}
			
			if ( sender == m_thousandArrowFromTen )
			{
				m_tenArrow.SetActive(false);
				m_oneArrow.SetActive(false);
				m_thousandArrowFromHundred.SetActive(false);
				m_hundredArrow.SetActive(false);
				m_thousandArrowFromTen.GetComponent<BoxCollider2D>().enabled = false;
				StartCoroutine(TenToThousandSleep());
				StartCoroutine(TenToThousand());
			}
			
			// On level 1, the arrows in m_arrowList advance one at a time through ChangeArrow, but
			// only when the click has enough items to regroup. That means 100 petals for a
			// hundred, 10 hundred flowers for a thousand, or 100 ten flowers for a thousand.
			if ( m_currentLevel == 1 )
			{
				if (( sender == m_hundredArrow && m_onePetalList.Count >= 100 ) ||
				    ( sender == m_thousandArrowFromHundred && m_hundredFlowersList.Count >= 10 ) ||
				    ( sender == m_thousandArrowFromTen && m_tenFlowerList.Count >= 100 ))
				{
					StartCoroutine(ChangeArrow(m_tempIndex));
					m_tempIndex++;
				}
				
				// This test does not depend on whether this click advanced m_tempIndex. Once the
				// index equals the list's count, MoveNum is started.
				if (m_tempIndex == m_arrowList.Count)
				{
					StartCoroutine(MoveNum());
				}
			}
		}

		// The ten and one arrows repeat the hover, tablet press and start pattern of the blocks
		// above, each with its own set of highlighted children.
		if ( sender == m_tenArrow && eventString == "enter" && !ResourceManager.Instance.isTablet)
		{
			m_tenArrow.transform.Find("11_10").gameObject.SetActive(true);
			m_hundredArrow.transform.Find("11_5").gameObject.SetActive(true);
			m_thousandArrowFromTen.transform.Find("11_5").gameObject.SetActive(true);
			m_oneArrow.transform.Find("11_4").gameObject.SetActive(true);
			m_thousandArrowFromHundred.transform.Find("11_4").gameObject.SetActive(true);
		}
		
		if ( sender == m_tenArrow && eventString == "exit" )
		{
			m_tenArrow.transform.Find("11_10").gameObject.SetActive(false);
			m_hundredArrow.transform.Find("11_5").gameObject.SetActive(false);
			m_thousandArrowFromTen.transform.Find("11_5").gameObject.SetActive(false);
			m_oneArrow.transform.Find("11_4").gameObject.SetActive(false);
			m_thousandArrowFromHundred.transform.Find("11_4").gameObject.SetActive(false);

			if ( ResourceManager.Instance.isTablet && sender == m_iosObj)
			{
				m_iosObj = null;
			}
		}
		
		if ( sender == m_tenArrow && eventString == "down" && ResourceManager.Instance.isTablet )
		{
			m_tenArrow.transform.Find("11_10").gameObject.SetActive(true);
			m_hundredArrow.transform.Find("11_5").gameObject.SetActive(true);
			m_thousandArrowFromTen.transform.Find("11_5").gameObject.SetActive(true);
			m_oneArrow.transform.Find("11_4").gameObject.SetActive(true);
			m_thousandArrowFromHundred.transform.Find("11_4").gameObject.SetActive(true);
			m_iosObj = sender;
		}

		// Starts a tens regroup through TenToHundred. On level 1 it advances the arrow list only
		// when there are at least 10 ten flowers.
		if ( ( sender == m_tenArrow && eventString == "down" && !ResourceManager.Instance.isTablet ) || 
			( sender == m_tenArrow && eventString == "up" && ResourceManager.Instance.isTablet && m_iosObj != null) )
		{
			m_controlRodo = true;
			m_duringAnimation = true;
			m_oneArrow.SetActive(false);
			m_hundredArrow.SetActive(false);
			m_thousandArrowFromHundred.SetActive(false);
			m_thousandArrowFromTen.SetActive(false);
			m_tenArrow.GetComponent<BoxCollider2D>().enabled = false;
			StartCoroutine(TenArrowSleep());
			StartCoroutine(TenToHundred());
			
			if ( m_currentLevel == 1 )
			{
				if ( sender == m_tenArrow && m_tenFlowerList.Count >= 10 )
				{
					StartCoroutine(ChangeArrow(m_tempIndex));
					m_tempIndex++;
				}
				
				if (m_tempIndex == m_arrowList.Count)
				{
					StartCoroutine(MoveNum());
				}
			}
		}

		if ( sender == m_oneArrow && eventString == "enter" && !ResourceManager.Instance.isTablet)
		{
			m_oneArrow.transform.Find("11_10").gameObject.SetActive(true);
			m_hundredArrow.transform.Find("11_5").gameObject.SetActive(true);
			m_tenArrow.transform.Find("11_4").gameObject.SetActive(true);
			m_thousandArrowFromTen.transform.Find("11_5").gameObject.SetActive(true);
			m_thousandArrowFromHundred.transform.Find("11_4").gameObject.SetActive(true);
		}
		
		if ( sender == m_oneArrow && eventString == "exit" )
		{
			m_oneArrow.transform.Find("11_10").gameObject.SetActive(false);
			m_hundredArrow.transform.Find("11_5").gameObject.SetActive(false);
			m_tenArrow.transform.Find("11_4").gameObject.SetActive(false);
			m_thousandArrowFromTen.transform.Find("11_5").gameObject.SetActive(false);
			m_thousandArrowFromHundred.transform.Find("11_4").gameObject.SetActive(false);

			if ( ResourceManager.Instance.isTablet && sender == m_iosObj)
			{
				m_iosObj = null;
			}
		}
		
		if ( sender == m_oneArrow && eventString == "down" && ResourceManager.Instance.isTablet )
		{
			m_oneArrow.transform.Find("11_10").gameObject.SetActive(true);
			m_hundredArrow.transform.Find("11_5").gameObject.SetActive(true);
			m_tenArrow.transform.Find("11_4").gameObject.SetActive(true);
			m_thousandArrowFromTen.transform.Find("11_5").gameObject.SetActive(true);
			m_thousandArrowFromHundred.transform.Find("11_4").gameObject.SetActive(true);
			m_iosObj = sender;
		}

		// Starts a ones regroup through OneToTen. On level 1 it needs at least 10 petals to
		// advance the arrow list.
		if ( ( sender == m_oneArrow && eventString == "down" && !ResourceManager.Instance.isTablet) ||
			 ( sender == m_oneArrow && eventString == "up" && ResourceManager.Instance.isTablet && m_iosObj != null))
		{
			m_controlRodo = true;
			m_duringAnimation = true;
			m_tenArrow.SetActive(false);
			m_hundredArrow.SetActive(false);
			m_thousandArrowFromHundred.SetActive(false);
			m_thousandArrowFromTen.SetActive(false);
			m_oneArrow.GetComponent<BoxCollider2D>().enabled = false;
			StartCoroutine(OneArrowSleep());
			StartCoroutine(OneToTen());
			
			if ( m_currentLevel == 1 )
			{
				if ( sender == m_oneArrow && m_onePetalList.Count >= 10 )
				{
					StartCoroutine(ChangeArrow(m_tempIndex));
					m_tempIndex++;
				}
				
				if (m_tempIndex == m_arrowList.Count)
				{
					StartCoroutine(MoveNum());
				}
			}
		}

		// Tablet press tracking for the player button, following the same record-and-clear rule as
		// the keys and arrows.
		if ( ResourceManager.Instance.isTablet && sender == p_player )
		{
			if ( eventString == "exit" && sender == m_iosObj)
			{
				m_iosObj = null;
			}

			if ( eventString == "down" )
			{
				m_iosObj = sender;
			}
		}

		if (( sender == p_player && eventString == "down" && !ResourceManager.Instance.isTablet ) ||
			( sender == p_player && eventString == "up" && ResourceManager.Instance.isTablet && m_iosObj ))
		{
			// Finishing through the player button destroys every object in m_arrowList and keeps
			// only the text before the first comma in the target number's thousands field ("3,"
			// becomes "3"). It then starts MoveNum. Unlike the arrows, this path does not set
			// m_duringAnimation.
			m_controlRodo = true;
			if ( m_arrowList.Count != 0 )
			{
				for ( int i = 0 ; i < m_arrowList.Count ; ++i )
				{
					Destroy(m_arrowList[i]);
				}
				m_arrowList.Clear();
			}
			string[] temp = m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text.Split(new char[1]{','});
			m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text = temp[0];

			// MoveNum is started whether or not the saved counts for the current test match the
			// current list counts.
			if (m_tempSaveHundredTest[m_currentTest] != m_hundredFlowersList.Count
				|| m_tempSaveTenTest[m_currentTest] != m_tenFlowerList.Count
				|| m_tempSaveOneTest[m_currentTest] != m_onePetalList.Count)
			{
				StartCoroutine(MoveNum());
			}
			else
			{
				StartCoroutine(MoveNum());
			}
		}
	}

	/// <summary>
	/// Restores the arrow controls after a ones regroup. The wait is 0.7 s with 10 or more petals
	/// and 1.5 s otherwise. If m_controlArrow is set by then, the arrows stay hidden and the
	/// collider stays off.
	/// </summary>
	IEnumerator OneArrowSleep()
	{
		if ( m_onePetalList.Count >= 10 )
		{
			yield return new WaitForSeconds(0.7f);
		}
		else
		{
			yield return new WaitForSeconds(1.5f);
		}

		if ( m_controlArrow )
		{
			yield break;
		}

		// Shows the arrows hidden on click and re-enables the clicked arrow's collider. It also
		// turns off the first two children of every arrow, clearing any highlight left from hover
		// or a tablet press. m_duringAnimation is not cleared here.
		m_tenArrow.SetActive(true);
		m_hundredArrow.SetActive(true);
		m_thousandArrowFromHundred.SetActive(true);
		m_thousandArrowFromTen.SetActive(true);
		m_oneArrow.GetComponent<BoxCollider2D>().enabled = true;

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
	
	/// <summary>
	/// Same restore as OneArrowSleep but for a tens regroup, with the short 0.7 s wait chosen when
	/// there are 10 or more ten flowers.
	/// </summary>
	IEnumerator TenArrowSleep()
	{
		if ( m_tenFlowerList.Count >= 10 )
		{
			yield return new WaitForSeconds(0.7f);
		}
		else
		{
			yield return new WaitForSeconds(1.5f);
		}

		if ( m_controlArrow )
		{
			yield break;
		}

		m_oneArrow.SetActive(true);
		m_hundredArrow.SetActive(true);
		m_thousandArrowFromHundred.SetActive(true);
		m_thousandArrowFromTen.SetActive(true);
		m_tenArrow.GetComponent<BoxCollider2D>().enabled = true;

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

	/// <summary>
	/// Restore after a hundred-arrow regroup, with longer waits: 1.5 s with 100 or more petals and
	/// 2 s otherwise. As in the other sleeps, a set m_controlArrow leaves every arrow hidden.
	/// </summary>
	IEnumerator HundredArrowSleep()
	{
		if ( m_onePetalList.Count >= 100 )
		{
			yield return new WaitForSeconds(1.5f);
		}
		else
		{
			yield return new WaitForSeconds(2.0f);
		}

		if ( m_controlArrow )
		{
			yield break;
		}

		// Shows the four arrows hidden on click, re-enables the hundred arrow's collider and
		// clears every highlight child.
		m_oneArrow.SetActive(true);
		m_tenArrow.SetActive(true);
		m_thousandArrowFromHundred.SetActive(true);
		m_thousandArrowFromTen.SetActive(true);
		m_hundredArrow.GetComponent<BoxCollider2D>().enabled = true;
		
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
