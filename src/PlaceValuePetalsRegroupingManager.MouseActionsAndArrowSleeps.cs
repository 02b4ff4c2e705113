/*
 * Handles pointer events for a place-value regrouping exercise. It covers the digit-entry buttons,
 * the regrouping arrows and the player or rabbit area, plus coroutines that unlock the arrows
 * after an animation. On desktop an action fires on "down". On tablet a "down" shows the hover
 * state and stores the object in m_iosObj, the later "up" fires it while m_iosObj is set, and
 * "exit" clears m_iosObj to cancel. Committing an arrow sets m_controlRodo and m_duringAnimation,
 * hides the other arrows and starts a sleep coroutine beside the regrouping coroutine. The sleep
 * coroutine restores the arrows and clears both flags, unless the arrow sequence for levels 0 to 2
 * is finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PlaceValuePetalsRegroupingManager : SectionManager
{
	#region EVENT METHODS

	/// <summary>
	/// The blocks below are separate ifs checked in order, so one event can pass through several of
	/// them; only the early returns stop the later blocks.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		// While an arrow or number animation runs, every event is dropped, hover included. The
		// commit branches below set this flag and the sleep coroutines clear it.
		if (m_duringAnimation)
			return;

		// After random number implementing, return to levels, info and gold buttons must not work.
		if (m_controlRodo) {
			// These three are dropped before the base class sees them, so the base handling for
			// them is skipped too.
			if (sender == p_returnToLevels ||
				sender == p_info || 
				sender == p_gold)
				return;
		} // End if

		// The base class handles the shared buttons first; if it leaves p_blocked set, none of
		// this section's handlers run.
		base.MouseActions (sender, eventString);
		if (p_blocked)
			return;

		if (sender == p_redo && eventString == "down") {
			// Redo is refused once m_controlRodo is set. Ok, any arrow commit and the player or
			// rabbit commit set it.
			if (!m_controlRodo)
				RedoCurrentTest ();
		}

		// Enter button control
		if (sender.transform.parent != null && sender.transform.parent.name == "Purple") {
			// Show enter text mesh
			if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
				// Desktop only, since a tablet has no hover; on tablet the label is shown on
				// "down" further below.
				sender.transform.Find ("Enter").gameObject.SetActive (true);
			}

			// Hide enter text mesh
			if (eventString == "exit") {
				sender.transform.Find ("Enter").gameObject.SetActive (false);

				// On tablet, leaving the pressed button cancels it: with m_iosObj cleared, the
				// later "up" does not pass the commit check.
				if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
					m_iosObj = null;
				}
			} 
			
			if (ResourceManager.Instance.isTablet) {
				if (eventString == "down") {
					sender.transform.Find ("Enter").gameObject.SetActive (true);
					// Remembers the pressed button so that the matching "up" can commit it.
					m_iosObj = sender;
				}
			}
		} // End if

		// Commit check: desktop commits on "down", tablet on "up" while m_iosObj is set. The <=
		// bound keeps Return and Ok usable when every digit slot is full, while the digit branch
		// below uses < so no extra digit is taken.
		if (((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) && m_figureClickNum <= m_maxFigureClickNum && sender.transform.parent != null && sender.transform.parent.name == "Purple") {
			sender.transform.Find ("Enter").gameObject.SetActive (false);
			if (ResourceManager.Instance.isTablet)
				m_iosObj = null;
			
			// Return button click
			if (sender.name == "Return") {
				// Deletes the last digit by shifting each slot one place right: ten to one,
				// hundred to ten, and thousand (comma removed) to hundred, then the thousand slot
				// is emptied. Example: "1,","2","3","4" becomes "","1","2","3".
				if (m_figureClickNum > 0) {
					m_figureClickNum--;

					m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
					m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text;

					if (m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text != string.Empty) {
						// The thousand slot holds its digit followed by a comma, so only the part
						// before the comma moves down.
						string[] temp = m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text.Split(new char[]{','});
						m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = temp[0];
					} else {
						m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text;
					} // End else

					m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
				} // End if
			} // End if
			// Ok button click
			else if (sender.name == "Ok") {
				if (m_figureClickNum > 0) {
					// Ok needs at least one typed digit. It locks Redo and the return, info and
					// gold buttons, and hides the keypad. It then fills an empty slot with zero
					// only where that place has flowers; for example, if hundred flowers exist but
					// only one digit was typed, the hundred slot becomes "0".
					m_controlRodo = true;

					m_figureButton.transform.Find("Purple").gameObject.SetActive (false);

					// Make the text '0' when it is not filled.
					if (m_thousandFlowersList.Count > 0 && m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text == string.Empty) {
						m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = "0,";
					} // End if

					if (m_hundredFlowersList.Count > 0 && m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text == string.Empty) {
						m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = "0";
					} // End if

					if (m_tenFlowerList.Count > 0 && m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text == string.Empty) {
						m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = "0";
					} // End if

					// The digit row slides to x 0 over half a second, and when the tween ends
					// iTween calls MoveNum on this object.
					iTween.MoveTo (m_figureButton.transform.Find("Text").gameObject, iTween.Hash ("x", 0, "easeType", "linear", "time", 0.5, "oncomplete", "MoveNum", "onCompleteTarget", this.gameObject));
				} // End if
			} // End if
			// Number button click to fill
			else if (m_figureClickNum < m_maxFigureClickNum) {
				// If user increase the max figure number to one, and press zero, we will not increase figureClickNum
				if (m_figureClickNum == 0 && sender.name == "0") {
					// A leading zero is ignored and does not use up a slot. Returning here also
					// skips every later block for this event.
					return;
				} // End if

				// Each digit shifts the row left and lands in the ones slot. Starting with all
				// four texts empty, typing 1, 2, 3, 4 gives "","","","1", then "","","1","2", then
				// "","1","2","3", and finally "1,","2","3","4".
				m_figureClickNum++;
				// We allow thousand digit is an empty string. Others are default 0. 
				if (m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text != string.Empty) {
					// Only a non-empty hundred is pushed up, so the thousand slot stays empty
					// until a fourth digit arrives.
					m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text + ",";
				}

				m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
				m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text;
				m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = sender.name;
			} // End else if
		} // End if

		// Arrows symbol 01
		if (sender == m_hundredArrow || sender == m_thousandArrowFromHundred || sender == m_thousandArrowFromTen) {
			// Show number
			if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
				// Each sender shows its own label child and one child on each of the other arrows.
				// The exit block and the tablet "down" block below toggle the same sets, so any
				// change here has to be repeated in both.
				if (sender == m_hundredArrow) {
					m_hundredArrow.transform.Find ("11_11").gameObject.SetActive (true);
					m_thousandArrowFromHundred.transform.Find ("11_4").gameObject.SetActive (true);
					m_thousandArrowFromTen.transform.Find ("11_5").gameObject.SetActive (true);
				}

				if (sender == m_thousandArrowFromHundred) {
					m_thousandArrowFromHundred.transform.Find ("11_10").gameObject.SetActive (true);
					m_hundredArrow.transform.Find ("11_5").gameObject.SetActive (true);
					m_thousandArrowFromTen.transform.Find ("11_5").gameObject.SetActive (true);
				}

				if (sender == m_thousandArrowFromTen) {
					m_thousandArrowFromTen.transform.Find ("11_11").gameObject.SetActive (true);
					m_thousandArrowFromHundred.transform.Find ("11_4").gameObject.SetActive (true);
					m_hundredArrow.transform.Find ("11_5").gameObject.SetActive (true);
				}

				// Always show
				m_tenArrow.transform.Find ("11_4").gameObject.SetActive (true);
				m_oneArrow.transform.Find ("11_4").gameObject.SetActive (true);
			} // End if
		} // End if

		if (sender == m_hundredArrow || sender == m_thousandArrowFromHundred || sender == m_thousandArrowFromTen) {
			// Hide number
			if (eventString == "exit") {
				if (sender == m_hundredArrow) {
					m_hundredArrow.transform.Find ("11_11").gameObject.SetActive (false);
					m_thousandArrowFromHundred.transform.Find ("11_4").gameObject.SetActive (false);
					m_thousandArrowFromTen.transform.Find ("11_5").gameObject.SetActive (false);
				}

				if (sender == m_thousandArrowFromHundred) {
					m_thousandArrowFromHundred.transform.Find ("11_10").gameObject.SetActive (false);
					m_hundredArrow.transform.Find ("11_5").gameObject.SetActive (false);
					m_thousandArrowFromTen.transform.Find ("11_5").gameObject.SetActive (false);
				}

				if (sender == m_thousandArrowFromTen) {
					m_thousandArrowFromTen.transform.Find ("11_11").gameObject.SetActive (false);
					m_thousandArrowFromHundred.transform.Find ("11_4").gameObject.SetActive (false);
					m_hundredArrow.transform.Find ("11_5").gameObject.SetActive (false);
				} // End if

				m_tenArrow.transform.Find ("11_4").gameObject.SetActive (false);
				m_oneArrow.transform.Find ("11_4").gameObject.SetActive (false);

				// On tablet, moving off the arrow cancels a pending press on it.
				if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
					m_iosObj = null;
				}
			} // End if
		} // End if

		if (ResourceManager.Instance.isTablet) {
			if (sender == m_hundredArrow || sender == m_thousandArrowFromHundred || sender == m_thousandArrowFromTen) {
				if (eventString == "down") {
					if (sender == m_hundredArrow) {
						m_hundredArrow.transform.Find ("11_11").gameObject.SetActive (true);
						m_thousandArrowFromHundred.transform.Find ("11_4").gameObject.SetActive (true);
						m_thousandArrowFromTen.transform.Find ("11_5").gameObject.SetActive (true);
					}

					if (sender == m_thousandArrowFromHundred) {
						m_thousandArrowFromHundred.transform.Find ("11_10").gameObject.SetActive (true);
						m_hundredArrow.transform.Find ("11_5").gameObject.SetActive (true);
						m_thousandArrowFromTen.transform.Find ("11_5").gameObject.SetActive (true);
					}

					if (sender == m_thousandArrowFromTen) {
						m_thousandArrowFromTen.transform.Find ("11_11").gameObject.SetActive (true);
						m_thousandArrowFromHundred.transform.Find ("11_4").gameObject.SetActive (true);
						m_hundredArrow.transform.Find ("11_5").gameObject.SetActive (true);
					} // End if

					m_tenArrow.transform.Find ("11_4").gameObject.SetActive (true);
					m_oneArrow.transform.Find ("11_4").gameObject.SetActive (true);

					// Arms the arrow; the commit block next fires it on the following "up".
					m_iosObj = sender;
				}
			}
		}

		// Switching to hundred and thousand arrows
		if (sender == m_hundredArrow || sender == m_thousandArrowFromHundred || sender == m_thousandArrowFromTen) {
			if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) {
				// controlRodo released in the matching sleep coroutine
				m_controlRodo = true;
				// With this flag set, the guard at the top of the method ignores every event until
				// the sleep coroutine clears it.
				m_duringAnimation = true;

				if (ResourceManager.Instance.isTablet)
					m_iosObj = null;

				// Control hundred arrow
				if (sender == m_hundredArrow) {
					// The other arrows are hidden and this arrow's collider is turned off, so no
					// second regroup can start before the sleep coroutine restores them.
					m_tenArrow.SetActive (false);
					m_oneArrow.SetActive (false);
					m_thousandArrowFromHundred.SetActive (false);
					m_thousandArrowFromTen.SetActive (false);
					m_hundredArrow.GetComponent<BoxCollider2D> ().enabled = false;

					// The sleep coroutine is started first. StartCoroutine runs it up to its first
					// yield at once, so its count check reads m_onePetalList before OneToHundred
					// has run at all.
					StartCoroutine (HundredArrowSleep ());
					StartCoroutine (OneToHundred ());
				} // End if

				// Control ThousandFromHundred arrow
				if (sender == m_thousandArrowFromHundred) {
					m_tenArrow.SetActive (false);
					m_oneArrow.SetActive (false);
					m_hundredArrow.SetActive (false);
					m_thousandArrowFromTen.SetActive (false);
					m_thousandArrowFromHundred.GetComponent<BoxCollider2D> ().enabled = false;

					StartCoroutine (HundredToThousandSleep ());
					StartCoroutine (HundredToThousand ());
				} // End if

				// Control ThousandFromTen arrow
				if (sender == m_thousandArrowFromTen) {
					m_tenArrow.SetActive (false);
					m_oneArrow.SetActive (false);
					m_thousandArrowFromHundred.SetActive (false);
					m_hundredArrow.SetActive (false);
					m_thousandArrowFromTen.GetComponent<BoxCollider2D> ().enabled = false;

					StartCoroutine (TenToThousandSleep ());
					StartCoroutine (TenToThousand ());
				} // End if

				// Enter random number
				if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2) {
					// For levels 0 to 2 only, a press counts when it can regroup: 100 ones into a
					// hundred, 10 hundreds into a thousand, or 100 tens into a thousand.
					// ChangeArrow then runs for the current m_tempIndex and the index advances;
					// once it equals m_arrowList.Count, MoveNum starts.
					if ((sender == m_hundredArrow && m_onePetalList.Count >= 100) ||
					   (sender == m_thousandArrowFromHundred && m_hundredFlowersList.Count >= 10) ||
					   (sender == m_thousandArrowFromTen && m_tenFlowerList.Count >= 100)) {
						StartCoroutine (ChangeArrow (m_tempIndex));
						m_tempIndex++;
					} // End if

					// Control figure enter
					if (m_tempIndex == m_arrowList.Count) {
						StartCoroutine (MoveNum ());
					} // End if
				}
			} // End if
		} // End if

		// Arrows symbol 10
		if (sender == m_tenArrow && eventString == "enter" && !ResourceManager.Instance.isTablet) {
			// The ten arrow shows its own label plus one child on each of the other four arrows;
			// the exit and tablet "down" blocks below toggle the same five children.
			m_tenArrow.transform.Find ("11_10").gameObject.SetActive (true);
			m_hundredArrow.transform.Find ("11_5").gameObject.SetActive (true);
			m_thousandArrowFromTen.transform.Find ("11_5").gameObject.SetActive (true);
			m_oneArrow.transform.Find ("11_4").gameObject.SetActive (true);
			m_thousandArrowFromHundred.transform.Find ("11_4").gameObject.SetActive (true);
		} // End if

		if (sender == m_tenArrow && eventString == "exit") {
			m_tenArrow.transform.Find ("11_10").gameObject.SetActive (false);
			m_hundredArrow.transform.Find ("11_5").gameObject.SetActive (false);
			m_thousandArrowFromTen.transform.Find ("11_5").gameObject.SetActive (false);
			m_oneArrow.transform.Find ("11_4").gameObject.SetActive (false);
			m_thousandArrowFromHundred.transform.Find ("11_4").gameObject.SetActive (false);

			if (ResourceManager.Instance.isTablet && m_iosObj == sender) {
				m_iosObj = null;
			}
		} // End if

		if (ResourceManager.Instance.isTablet) {
			if (sender == m_tenArrow && eventString == "down") {
				m_tenArrow.transform.Find ("11_10").gameObject.SetActive (true);
				m_hundredArrow.transform.Find ("11_5").gameObject.SetActive (true);
				m_thousandArrowFromTen.transform.Find ("11_5").gameObject.SetActive (true);
				m_oneArrow.transform.Find ("11_4").gameObject.SetActive (true);
				m_thousandArrowFromHundred.transform.Find ("11_4").gameObject.SetActive (true);

				m_iosObj = sender;
			}
		}

		// Switching to ten arrow
		if (sender == m_tenArrow) {
			if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) {
				// controlRodo released in TenArrowSleep
				m_controlRodo = true;
				m_duringAnimation = true;

				if (ResourceManager.Instance.isTablet)
					m_iosObj = null;

				m_oneArrow.SetActive (false);
				m_hundredArrow.SetActive (false);
				m_thousandArrowFromHundred.SetActive (false);
				m_thousandArrowFromTen.SetActive (false);
				m_tenArrow.GetComponent<BoxCollider2D> ().enabled = false;

				StartCoroutine (TenArrowSleep ());
				StartCoroutine (TenToHundred ());

				// Enter random number
				if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2) {
					// A ten-arrow press counts as a regroup when at least 10 tens exist.
					if (sender == m_tenArrow && m_tenFlowerList.Count >= 10) {
						StartCoroutine (ChangeArrow (m_tempIndex));
						m_tempIndex++;
					} // End if

					if (m_tempIndex == m_arrowList.Count) {
						StartCoroutine (MoveNum ());
					} // End if
				}
			} // End if
		} // End if

		// Arrows symbol 1
		if (sender == m_oneArrow && eventString == "enter" && !ResourceManager.Instance.isTablet) {
			m_oneArrow.transform.Find ("11_10").gameObject.SetActive (true);
			m_hundredArrow.transform.Find ("11_5").gameObject.SetActive (true);
			m_tenArrow.transform.Find ("11_4").gameObject.SetActive (true);
			m_thousandArrowFromTen.transform.Find ("11_5").gameObject.SetActive (true);
			m_thousandArrowFromHundred.transform.Find ("11_4").gameObject.SetActive (true);
		} // End if

		if (sender == m_oneArrow && eventString == "exit") {
			m_oneArrow.transform.Find ("11_10").gameObject.SetActive (false);
			m_hundredArrow.transform.Find ("11_5").gameObject.SetActive (false);
			m_tenArrow.transform.Find ("11_4").gameObject.SetActive (false);
			m_thousandArrowFromTen.transform.Find ("11_5").gameObject.SetActive (false);
			m_thousandArrowFromHundred.transform.Find ("11_4").gameObject.SetActive (false);

			if (ResourceManager.Instance.isTablet && m_iosObj == sender) {
				m_iosObj = null;
			}
		} // End if

		if (sender == m_oneArrow && eventString == "down" && ResourceManager.Instance.isTablet) {
			m_oneArrow.transform.Find ("11_10").gameObject.SetActive (true);
			m_hundredArrow.transform.Find ("11_5").gameObject.SetActive (true);
			m_tenArrow.transform.Find ("11_4").gameObject.SetActive (true);
			m_thousandArrowFromTen.transform.Find ("11_5").gameObject.SetActive (true);
			m_thousandArrowFromHundred.transform.Find ("11_4").gameObject.SetActive (true);

			m_iosObj = sender;
		}

		// Switching to one arrow
		if (sender == m_oneArrow) {
			if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) {
				// controlRodo released in OneArrowSleep
				m_controlRodo = true;
				m_duringAnimation = true;

				// The same lock and hide as for the other arrows; OneArrowSleep starts before
				// OneToTen so that its 10-petal check sees the count from before the regroup.
				m_tenArrow.SetActive (false);
				m_hundredArrow.SetActive (false);
				m_thousandArrowFromHundred.SetActive (false);
				m_thousandArrowFromTen.SetActive (false);
				m_oneArrow.GetComponent<BoxCollider2D> ().enabled = false;

				StartCoroutine (OneArrowSleep ());
				StartCoroutine (OneToTen ());

				// Enter random number
				if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2) {
					// A one-arrow press counts as a regroup when at least 10 one-petals exist.
					if (sender == m_oneArrow && m_onePetalList.Count >= 10) {
						StartCoroutine (ChangeArrow (m_tempIndex));
						m_tempIndex++;
					} // End if

					// Control figure enter
					if (m_tempIndex == m_arrowList.Count) {
						StartCoroutine (MoveNum ());
					} // End if
				}
			} // End if
		} // End if

		if (sender == p_player || sender == m_rabbitGround) {
			// Tablet press tracking for the player and rabbit ground works as it does for the
			// buttons above: "exit" cancels and "down" arms.
			if (ResourceManager.Instance.isTablet && eventString == "exit") {
				m_iosObj = null;
			}
		}

		if (sender == p_player || sender == m_rabbitGround) {
			if (ResourceManager.Instance.isTablet && eventString == "down") {
				m_iosObj = sender;
			}
		}

		// Move number
		if (sender == p_player || sender == m_rabbitGround) {
			if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) {
				// Locks input, then destroys every remaining arrow object and empties m_arrowList.
				m_controlRodo = true;
				m_duringAnimation = true;

				if (ResourceManager.Instance.isTablet)
					m_iosObj = null;

				// Before click below buttons, destroy all away arrows
				if (m_arrowList.Count != 0) {
					for (int i = 0; i < m_arrowList.Count; i++) {
						Destroy (m_arrowList [i]);
					}

					m_arrowList.Clear ();
				}

				#region CUT OK REGION

				// Delete coma symbol
				string[] temp = m_randomNum.transform.Find ("Thousand").GetComponent<TextMesh> ().text.Split (new char[]{ ',' });
				// Only the text before the comma is kept in the random number's thousand field.
				m_randomNum.transform.Find ("Thousand").GetComponent<TextMesh> ().text = temp [0];

				// If filled true answer is true
				if ( 
					(m_tempSaveHundredTest [m_currentTest] == m_hundredFlowersList.Count) && 
					(m_tempSaveTenTest [m_currentTest] == m_tenFlowerList.Count) && 
					(m_tempSaveOneTest [m_currentTest] == m_onePetalList.Count)) {
					StartCoroutine (MoveNum ());
				} else {
					StartCoroutine (MoveNum ());
				} // End else

				#endregion
			} // End if
		} // End if
	}

	#endregion
	void RedoCurrentTest ()
	{
		// Marks the current test as not answered correctly and rebuilds it through NewTest. It is
		// reached only from the Redo button while m_controlRodo is clear.
		m_currentTestIsCorrect = false;
		NewTest ();
	}//end RedoCurrentTest

	#region COROUTINES

	IEnumerator OneArrowSleep ()
	{
		// Waits 0.7 s when at least 10 one-petals exist and 1.5 s otherwise. MouseActions starts
		// this coroutine before OneToTen, so the count is read before that regroup runs.
		if (m_onePetalList.Count >= 10)
			yield return new WaitForSeconds (0.7f);
		else
			yield return new WaitForSeconds (1.5f);
		
		// Undoes the lock set in MouseActions: the other arrows reappear and this arrow's collider
		// is enabled again.
		m_tenArrow.SetActive (true);
		m_hundredArrow.SetActive (true);
		m_thousandArrowFromHundred.SetActive (true);
		m_thousandArrowFromTen.SetActive (true);
		m_oneArrow.GetComponent<BoxCollider2D> ().enabled = true;

		// Hides children 0 and 1 of every arrow so that no hover label stays on after the
		// animation; each arrow needs at least two children here.
		m_oneArrow.transform.GetChild (0).gameObject.SetActive (false);
		m_oneArrow.transform.GetChild (1).gameObject.SetActive (false);
		m_tenArrow.transform.GetChild (0).gameObject.SetActive (false);
		m_tenArrow.transform.GetChild (1).gameObject.SetActive (false);
		m_hundredArrow.transform.GetChild (0).gameObject.SetActive (false);
		m_hundredArrow.transform.GetChild (1).gameObject.SetActive (false);
		m_thousandArrowFromTen.transform.GetChild (0).gameObject.SetActive (false);
		m_thousandArrowFromTen.transform.GetChild (1).gameObject.SetActive (false);
		m_thousandArrowFromHundred.transform.GetChild (0).gameObject.SetActive (false);
		m_thousandArrowFromHundred.transform.GetChild (1).gameObject.SetActive (false);

		// Clears both locks, then sets them again for levels below 3 once m_tempIndex has reached
		// m_arrowList.Count. In that case MouseActions has already started MoveNum, so input stays
		// locked.
		m_controlRodo = false;
		m_duringAnimation = false;

		if (m_tempIndex == m_arrowList.Count && m_currentLevel < 3) {
			m_controlRodo = true;
			m_duringAnimation = true;
		}
	} // End of OneArrowSleep

	IEnumerator TenArrowSleep ()
	{
		// Works as OneArrowSleep does but is timed on m_tenFlowerList: 0.7 s with 10 or more tens,
		// 1.5 s otherwise.
		if (m_tenFlowerList.Count >= 10)
			yield return new WaitForSeconds (0.7f);
		else
			yield return new WaitForSeconds (1.5f);
		
		m_oneArrow.SetActive (true);
		m_hundredArrow.SetActive (true);
		m_thousandArrowFromHundred.SetActive (true);
		m_thousandArrowFromTen.SetActive (true);
		m_tenArrow.GetComponent<BoxCollider2D> ().enabled = true;

		m_oneArrow.transform.GetChild (0).gameObject.SetActive (false);
		m_oneArrow.transform.GetChild (1).gameObject.SetActive (false);
		m_tenArrow.transform.GetChild (0).gameObject.SetActive (false);
		m_tenArrow.transform.GetChild (1).gameObject.SetActive (false);
		m_hundredArrow.transform.GetChild (0).gameObject.SetActive (false);
		m_hundredArrow.transform.GetChild (1).gameObject.SetActive (false);
		m_thousandArrowFromTen.transform.GetChild (0).gameObject.SetActive (false);
		m_thousandArrowFromTen.transform.GetChild (1).gameObject.SetActive (false);
		m_thousandArrowFromHundred.transform.GetChild (0).gameObject.SetActive (false);
		m_thousandArrowFromHundred.transform.GetChild (1).gameObject.SetActive (false);

		m_controlRodo = false;
		m_duringAnimation = false;

		if (m_tempIndex == m_arrowList.Count && m_currentLevel < 3) {
			m_controlRodo = true;
			m_duringAnimation = true;
		}
	} // End of TenArrowSleep

	IEnumerator HundredArrowSleep ()
	{
		// Uses longer waits, 1.5 s when at least 100 one-petals exist and 2 s otherwise. It then
		// restores and unlocks the arrows the same way as the other sleep coroutines.
		if (m_onePetalList.Count >= 100)
			yield return new WaitForSeconds (1.5f);
		else
			yield return new WaitForSeconds (2f);
		
		m_oneArrow.SetActive (true);
		m_tenArrow.SetActive (true);
		m_thousandArrowFromHundred.SetActive (true);
		m_thousandArrowFromTen.SetActive (true);
		m_hundredArrow.GetComponent<BoxCollider2D> ().enabled = true;

		m_oneArrow.transform.GetChild (0).gameObject.SetActive (false);
		m_oneArrow.transform.GetChild (1).gameObject.SetActive (false);
		m_tenArrow.transform.GetChild (0).gameObject.SetActive (false);
		m_tenArrow.transform.GetChild (1).gameObject.SetActive (false);
		m_hundredArrow.transform.GetChild (0).gameObject.SetActive (false);
		m_hundredArrow.transform.GetChild (1).gameObject.SetActive (false);
		m_thousandArrowFromTen.transform.GetChild (0).gameObject.SetActive (false);
		m_thousandArrowFromTen.transform.GetChild (1).gameObject.SetActive (false);
		m_thousandArrowFromHundred.transform.GetChild (0).gameObject.SetActive (false);
		m_thousandArrowFromHundred.transform.GetChild (1).gameObject.SetActive (false);

		m_controlRodo = false;
		m_duringAnimation = false;

		if (m_tempIndex == m_arrowList.Count && m_currentLevel < 3) {
			m_controlRodo = true;
			m_duringAnimation = true;
		}
	} // End of HundredArrowSleep
	#endregion
} // End of PlaceValuePetalsRegroupingManager class
