using UnityEngine;
using System.Collections;

public partial class BuildingBlocksTo1000Manager: SectionManager
{
	/// <summary>
	/// eventString is compared against "enter", "exit", "down" and "up". All blocks below run in
	/// order within one call, so a later block sees any change an earlier block made to sender or
	/// to the shared fields.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// While a step animates, every event is dropped, including those that base.MouseActions
		// would otherwise handle.
		if(m_duringAnimation)
			return;
		// Once an answer is committed, these three buttons are kept from the base handler; other
		// senders still pass through.
		if(m_controlRodo)
		{
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
				return;
		}
		base.MouseActions(sender, eventString); 
		
		// Checked after the base call, so the base class still reacts to the event while p_blocked
		// stops only this section's handling.
		if(p_blocked)
			return;

		// Redo is refused once a committed answer has set m_controlRodo.
		if(sender == p_redo && eventString == "down" && !m_controlRodo)
		{
			RedoCurrentTest();
		}

		// Choice square i stands for a count of i+1: hovering it lights yellow squares 0..i and
		// labels the last one. For example, entering choice 3 lights four yellow squares and shows
		// "4".
		for (int i = 0; i < m_choiceSquareList.Count; i++)
		{
			if( sender == m_choiceSquareList[i] && eventString == "enter")
			{
				// On a tablet a new tap can arrive while an earlier selection is still lit. Every
				// yellow square and the zero button's highlight are cleared first, so only the new
				// range stays lit.
				if(m_iosClick)
				{
					for(int j = 0; j < m_yellowSquareList.Count; j++)
					{
						m_yellowSquareList[j].SetActive(false);
						m_yellowSquareList[j].transform.Find("ShowNumBg").gameObject.SetActive(false);
					}
					m_zeroButton.transform.Find("Button").gameObject.SetActive(false);
					m_zeroButton.transform.Find("ShowNum").gameObject.SetActive(false);
				}
				
				for(int j = 0; j <= i; j++)
				{
					m_yellowSquareList[j].SetActive(true);
				}
				m_yellowSquareList[i].transform.Find("ShowNumBg").gameObject.SetActive(true);
				m_yellowSquareList[i].transform.Find("ShowNumBg").Find("Num").GetComponent<TextMesh>().text = (i+1).ToString();
				// Tablets have no hover, so the tap is only remembered and the confirm button
				// shown; committing waits for a press on p_iOSConfirmButton.
				if(ResourceManager.Instance.isTablet)
				{
					m_iosClick = sender;
					ChangeiOSConfirmButton(true);
				}
			}
			// On desktop, leaving the choice undoes the preview; on tablets the preview stays
			// until another tap or a confirm.
			if( sender == m_choiceSquareList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				for(int j = 0; j <= i; j++)
				{
					m_yellowSquareList[j].SetActive(false);
				}
				m_yellowSquareList[i].transform.Find("ShowNumBg").gameObject.SetActive(false);
			}
			// Commits on a desktop click on choice i, or on a tablet confirm press while
			// m_iosClick is choice i. The && operators bind before ||, so the two sides are
			// separate cases.
			if(!ResourceManager.Instance.isTablet && sender == m_choiceSquareList[i] && eventString == "down" ||
			   (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down" && m_iosClick == m_choiceSquareList[i]))
			{
				// sender becomes the chosen square and m_iosClick is cleared, so later blocks in
				// this same call no longer see a confirm press.
				if(ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(false);
					sender = m_iosClick;
					m_iosClick = null;
				}
				// m_index counts committed stages: 0 is squares, 1 is bars and 2 is thousand
				// squares, matching the lists the zero-button branch clears for each value.
				m_index++;
				m_duringAnimation = true;
				m_controlRodo = true;
				m_yellowSquareList[i].transform.Find("ShowNumBg").gameObject.SetActive(false);
				for(int j = 0; j < m_choiceSquareList.Count; j++)
				{
					m_choiceSquareList[j].SetActive(false);
				}
				// The lit yellow squares 0..i are queued in m_tempList for the move coroutine; for
				// example, choice 2 queues three squares.
				for(int j = 0; j <= i; j++)
				{
					m_tempList.Add(m_yellowSquareList[j]);
				}
				m_zeroButton.SetActive(false);
				StartCoroutine (MoveYellowSquare());
			}
		}

		// Bars use the same preview, confirm and commit flow as the square choices, with the
		// commit starting MoveYellowBar(0).
		for (int i = 0; i < m_choiceBarList.Count; i++)
		{
			if( sender == m_choiceBarList[i] && eventString == "enter")
			{
				if(m_iosClick)
				{
					for(int j = 0; j < m_yellowBarList.Count; j++)
					{
						m_yellowBarList[j].SetActive(false);
						m_yellowBarList[j].transform.Find("ShowNumBg").gameObject.SetActive(false);
					}
					m_zeroButton.transform.Find("Button").gameObject.SetActive(false);
					m_zeroButton.transform.Find("ShowNum").gameObject.SetActive(false);
				}
				for(int j = 0; j <= i; j++)
				{
					m_yellowBarList[j].SetActive(true);
				}
				m_yellowBarList[i].transform.Find("ShowNumBg").gameObject.SetActive(true);
				m_yellowBarList[i].transform.Find("ShowNumBg").Find("Num").GetComponent<TextMesh>().text = (i+1).ToString();
				if(ResourceManager.Instance.isTablet)
				{
					m_iosClick = sender;
					ChangeiOSConfirmButton(true);
				}
			}
			if( sender == m_choiceBarList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				for(int j = 0; j <= i; j++)
				{
					m_yellowBarList[j].SetActive(false);
				}
				m_yellowBarList[i].transform.Find("ShowNumBg").gameObject.SetActive(false);
			}
			if(!ResourceManager.Instance.isTablet && sender == m_choiceBarList[i] && eventString == "down" ||
			   (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down" && m_iosClick == m_choiceBarList[i]))
			{
				if(ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(false);
					sender = m_iosClick;
					m_iosClick = null;
				}
				m_index++;
				m_duringAnimation = true;
				m_controlRodo = true;
				m_yellowBarList[i].transform.Find("ShowNumBg").gameObject.SetActive(false);
				for(int j = 0; j < m_choiceBarList.Count; j++)
				{
					m_choiceBarList[j].SetActive(false);
				}
				for(int j = 0; j <= i; j++)
				{
					m_tempList.Add(m_yellowBarList[j]);
				}
				m_zeroButton.SetActive(false);
				StartCoroutine (MoveYellowBar(0));
			}
		}

		// Third stage, for thousand squares. Besides the common flow, a commit disables the
		// colliders and OnMouseAction components of every brown piece before the animation starts.
		for (int i = 0; i < m_choiceThousandSquareList.Count; i++)
		{
			if( sender == m_choiceThousandSquareList[i] && eventString == "enter")
			{
				if(m_iosClick)
				{
					for(int j = 0; j < m_yellowThousandSquareList.Count; j++)
					{
						m_yellowThousandSquareList[j].SetActive(false);
						m_yellowThousandSquareList[j].transform.Find("ShowNumBg").gameObject.SetActive(false);
					}
					m_zeroButton.transform.Find("Button").gameObject.SetActive(false);
					m_zeroButton.transform.Find("ShowNum").gameObject.SetActive(false);
				}
				for(int j = 0; j <= i; j++)
				{
					m_yellowThousandSquareList[j].SetActive(true);
				}
				m_yellowThousandSquareList[i].transform.Find("ShowNumBg").gameObject.SetActive(true);
				m_yellowThousandSquareList[i].transform.Find("ShowNumBg").Find("Num").GetComponent<TextMesh>().text = (i+1).ToString();
				if(ResourceManager.Instance.isTablet)
				{
					m_iosClick = sender;
					ChangeiOSConfirmButton(true);
				}
			}
			if( sender == m_choiceThousandSquareList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				for(int j = 0; j <= i; j++)
				{
					m_yellowThousandSquareList[j].SetActive(false);
				}
				m_yellowThousandSquareList[i].transform.Find("ShowNumBg").gameObject.SetActive(false);
			}
			if((sender == m_choiceThousandSquareList[i] && eventString == "down" && !ResourceManager.Instance.isTablet) ||
			   (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down" && m_iosClick == m_choiceThousandSquareList[i]))
			{
				if(ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(false);
					sender = m_iosClick;
					m_iosClick = null;
				}
				m_index++;
				m_duringAnimation = true;
				m_controlRodo = true;
				m_yellowThousandSquareList[i].transform.Find("ShowNumBg").gameObject.SetActive(false);
				// Each brown list keeps its collider on a differently named child ("Rotate",
				// "BrownBar", "BrownSquare"), and the collider types differ, so each list needs
				// its own loop.
				for(int j = 0; j < m_brownThousandSquareList.Count; j++)
				{
					m_brownThousandSquareList[j].transform.Find("Rotate").GetComponent<PolygonCollider2D>().enabled = false;
					m_brownThousandSquareList[j].transform.Find("Rotate").GetComponent<OnMouseAction>().enabled = false;
				}
				for(int j = 0; j < m_brownBarList.Count; j++)
				{
					m_brownBarList[j].transform.Find("BrownBar").GetComponent<PolygonCollider2D>().enabled = false;
					m_brownBarList[j].transform.Find("BrownBar").GetComponent<OnMouseAction>().enabled = false;
				}
				for(int j = 0; j < m_brownSquareList.Count; j++)
				{
					m_brownSquareList[j].transform.Find("BrownSquare").GetComponent<BoxCollider2D>().enabled = false;
					m_brownSquareList[j].transform.Find("BrownSquare").GetComponent<OnMouseAction>().enabled = false;
				}
				for(int j = 0; j < m_choiceThousandSquareList.Count; j++)
				{
					m_choiceThousandSquareList[j].SetActive(false);
				}
				for(int j = 0; j <= i; j++)
				{
					m_tempList.Add(m_yellowThousandSquareList[j]);
				}
				m_zeroButton.SetActive(false);
				StartCoroutine (MoveThousandYellowSquare());
			}
		}

		// The zero button answers "none" for the current stage. p_iOSConfirmButton is admitted
		// here as well, so a tablet confirm of a zero selection reaches the commit check below.
		if(sender == m_zeroButton || sender == p_iOSConfirmButton)
		{
			// Enter is handled only for the zero button, so the confirm button itself never
			// receives the highlight.
			if(eventString=="enter" && sender != p_iOSConfirmButton)
			{
				if(m_iosClick)
				{
					// m_index picks the yellow list that an earlier tablet tap may have lit: 0 for
					// squares, 1 for bars, 2 for thousand squares.
					if(m_index == 0)
					{
						for(int i = 0; i < m_yellowSquareList.Count; i++)
						{
							m_yellowSquareList[i].SetActive(false);
							m_yellowSquareList[i].transform.Find("ShowNumBg").gameObject.SetActive(false);
						}
					}else{
						if(m_index == 1)
						{
							for(int i = 0; i < m_yellowBarList.Count; i++)
							{
								m_yellowBarList[i].SetActive(false);
								m_yellowBarList[i].transform.Find("ShowNumBg").gameObject.SetActive(false);
							}
						}else{
							if(m_index == 2)
							{
								for(int i = 0; i < m_yellowThousandSquareList.Count; i++)
								{
									m_yellowThousandSquareList[i].SetActive(false);
									m_yellowThousandSquareList[i].transform.Find("ShowNumBg").gameObject.SetActive(false);
								}
							}
						}
					}
					m_zeroButton.transform.Find("Button").gameObject.SetActive(false);
					m_zeroButton.transform.Find("ShowNum").gameObject.SetActive(false);
				}
				
				sender.transform.Find("Button").gameObject.SetActive(true);
				sender.transform.Find("ShowNum").gameObject.SetActive(true);
				if(ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(true);
					m_iosClick = sender;
				}
			}
			if(eventString=="exit" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Button").gameObject.SetActive(false);
				sender.transform.Find("ShowNum").gameObject.SetActive(false);
			}
			// Commits on any desktop click on the zero button, or on a tablet confirm while
			// m_iosClick is the zero button.
			if(!ResourceManager.Instance.isTablet && eventString=="down" ||
			   (ResourceManager.Instance.isTablet && eventString=="down" && sender == p_iOSConfirmButton && m_iosClick == m_zeroButton))
			{
				if(ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(false);
					sender = m_iosClick;
					m_iosClick = null;
				}
				// Incremented before the checks below. Zero at stage 0 gives 1 and starts the
				// square step; zero at stage 2 gives 3 and runs the final branch.
				m_index++;
				m_zeroButton.SetActive(false);
				m_zeroButton.transform.Find("Button").gameObject.SetActive(false);
				m_zeroButton.transform.Find("ShowNum").gameObject.SetActive(false);
				m_zeroButton.GetComponent<BoxCollider2D>().enabled = false;
				m_zeroButton.GetComponent<OnMouseAction>().enabled = false;
				if(m_index == 1)
				{
					for(int i = 0; i < m_choiceSquareList.Count; i++)
					{
						m_choiceSquareList[i].SetActive(false);
					}
					StartCoroutine (MoveYellowSquare());
				}else{
					if(m_index == 2)
					{
						for(int i = 0; i < m_choiceBarList.Count; i++)
						{
							m_choiceBarList[i].SetActive(false);
						}
						StartCoroutine (MoveYellowBar(0));
					}else{
						// Final stage answered with zero: brown pieces are locked and the yellow
						// thousand list is emptied before the level's finishing coroutine. Levels
						// 0 and 1 rotate, levels 2 to 4 build, and any other level starts neither.
						if(m_index == 3)
						{
							m_controlRodo = true;
							for(int i = 0; i < m_brownThousandSquareList.Count; i++)
							{
								m_brownThousandSquareList[i].transform.Find("Rotate").GetComponent<PolygonCollider2D>().enabled = false;
								m_brownThousandSquareList[i].transform.Find("Rotate").GetComponent<OnMouseAction>().enabled = false;
							}
							for(int i = 0; i < m_brownBarList.Count; i++)
							{
								m_brownBarList[i].transform.Find("BrownBar").GetComponent<PolygonCollider2D>().enabled = false;
								m_brownBarList[i].transform.Find("BrownBar").GetComponent<OnMouseAction>().enabled = false;
							}
							for(int i = 0; i < m_brownSquareList.Count; i++)
							{
								m_brownSquareList[i].transform.Find("BrownSquare").GetComponent<BoxCollider2D>().enabled = false;
								m_brownSquareList[i].transform.Find("BrownSquare").GetComponent<OnMouseAction>().enabled = false;
							}
							for(int i = 0; i < m_choiceThousandSquareList.Count; i++)
							{
								m_choiceThousandSquareList[i].SetActive(false);
							}
							m_yellowThousandSquareList.Clear();
							if(m_currentLevel == 0 || m_currentLevel == 1)
								StartCoroutine (RotateBrownSquare());
							else
							if(m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
								StartCoroutine (BuildBrownSquareAndBar());
						}
					}
				}
			}
		}

		// On desktop a hover, or on a tablet a press, over any brown square shows m_showNum; exit
		// or release hides it. Only the sender's identity matters, not its index.
		for (int i = 0; i < m_brownSquareList.Count; i++)
		{
			if(sender == m_brownSquareList[i].transform.Find("BrownSquare").gameObject)
			{
				if(eventString == "enter" || (ResourceManager.Instance.isTablet && eventString == "down"))
				{
					m_showNum.SetActive(true);
				}
			}
			if(sender == m_brownSquareList[i].transform.Find("BrownSquare").gameObject)
			{
				if(eventString == "exit" || (ResourceManager.Instance.isTablet && eventString == "up"))
				{
					m_showNum.SetActive(false);
				}
			}
		}
		
		// Brown bars toggle m_showNum in the same way.
		for (int i = 0; i < m_brownBarList.Count; i++)
		{
			if(sender == m_brownBarList[i].transform.Find("BrownBar").gameObject)
			{
				if(eventString == "enter" || (ResourceManager.Instance.isTablet && eventString == "down"))
				{
					m_showNum.SetActive(true);
				}
			}
			if(sender == m_brownBarList[i].transform.Find("BrownBar").gameObject)
			{
				if(eventString == "exit" || (ResourceManager.Instance.isTablet && eventString == "up"))
				{
					m_showNum.SetActive(false);
				}
			}
		}
		
		// Brown thousand squares toggle m_showNum in the same way, through their "Rotate" child.
		for (int i = 0; i < m_brownThousandSquareList.Count; i++)
		{
			if(sender == m_brownThousandSquareList[i].transform.Find("Rotate").gameObject)
			{
				if(eventString == "enter" || (ResourceManager.Instance.isTablet && eventString == "down"))
				{
					m_showNum.SetActive(true);
				}
			}
			if(sender == m_brownThousandSquareList[i].transform.Find("Rotate").gameObject)
			{
				if(eventString == "exit" || (ResourceManager.Instance.isTablet && eventString == "up"))
				{
					m_showNum.SetActive(false);
				}
			}
		}
		
		// A digit key's index is the digit it enters: key i writes i.ToString() and passes i on as
		// the digit value.
		for (int i = 0; i < m_numList.Count; i++)
		{
			// Desktop highlights a key on hover. Tablets highlight on press and commit on release,
			// with m_iosObj holding the pressed key; an exit clears it, so sliding off a key and
			// releasing enters nothing.
			if( sender == m_numList[i] && eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}
			if( sender == m_numList[i] && eventString == "exit")
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				if(ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}
			if( sender == m_numList[i] && eventString == "down" && ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
				m_iosObj = sender;
			}
			// Commits on a desktop press, or on a tablet release while m_iosObj is key i.
			if((sender == m_numList[i] && eventString == "down" && !ResourceManager.Instance.isTablet) ||
			   (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj == m_numList[i]))
			{
				if(ResourceManager.Instance.isTablet)
				{
					m_iosObj = null;
					sender.transform.Find("Enter").gameObject.SetActive(false);
				}
				// m_numIndex counts entered digits: 1 fills the ones place, 2 the tens and 3 the
				// hundreds before building, so digits are typed from the lowest place up.
				m_numIndex++;
				if(m_numIndex == 1)
				{
					// Levels 1 and 3 write into the m_tenAndOne slots and move the whole
					// m_choiceNum to the next slot. Level 4 writes into m_show and moves only the
					// Top/Point marker.
					if(m_currentLevel == 1 || m_currentLevel == 3)
					{
						m_choiceNum.transform.position = m_tenAndOne.transform.Find("Ten").position;
						m_tenAndOne.transform.Find("One").Find("Bg").gameObject.SetActive(true);
						m_tenAndOne.transform.Find("One").GetComponent<SpriteRenderer>().enabled = false;
						// m_onesDigit holds the ones digit and m_tensDigit the tens; the hundreds
						// digit is passed directly as i. Example: keys 4, 2, 3 build 324.
						m_tenAndOne.transform.Find("One").Find("Num").GetComponent<TextMesh>().text = i.ToString();
						m_onesDigit = i;
					}else
					if(m_currentLevel == 4)
					{
						// Only x follows the next slot; the marker keeps its own y, and z is set
						// to 0.
						m_choiceNum.transform.Find("Top/Point").position = new Vector3(m_show.transform.Find("Ten").position.x, m_choiceNum.transform.Find("Top/Point").position.y, 0);
						m_show.transform.Find("One").gameObject.SetActive(false);
						m_show.transform.Find("OneNum").GetComponent<TextMesh>().text = i.ToString();
						m_onesDigit = i;
					}
				}else{
					if(m_numIndex == 2)
					{
						if(m_currentLevel == 1 || m_currentLevel == 3)
						{
							m_choiceNum.transform.position = m_tenAndOne.transform.Find("Hundred").position;
							m_tenAndOne.transform.Find("Ten").Find("Bg").gameObject.SetActive(true);
							m_tenAndOne.transform.Find("Ten").GetComponent<SpriteRenderer>().enabled = false;
							m_tenAndOne.transform.Find("Ten").Find("Num").GetComponent<TextMesh>().text = i.ToString();
							m_tensDigit = i;
						}else
						if(m_currentLevel == 4)
						{
							m_choiceNum.transform.Find("Top/Point").position = new Vector3(m_show.transform.Find("Hundred").position.x, m_choiceNum.transform.Find("Top/Point").position.y, 0);
							m_show.transform.Find("Ten").gameObject.SetActive(false);
							m_show.transform.Find("TenNum").GetComponent<TextMesh>().text = i.ToString();
							m_tensDigit = i;
						}
					}else{
						if(m_numIndex == 3)
						{
							// After the third digit, input is locked and every brown piece
							// disabled before the build coroutine starts.
							m_duringAnimation = true;
							m_controlRodo = true;
							m_choiceNum.SetActive(false);
							for(int j = 0; j < m_brownThousandSquareList.Count; j++)
							{
								m_brownThousandSquareList[j].transform.Find("Rotate").GetComponent<PolygonCollider2D>().enabled = false;
								m_brownThousandSquareList[j].transform.Find("Rotate").GetComponent<OnMouseAction>().enabled = false;
							}
							for(int j = 0; j < m_brownBarList.Count; j++)
							{
								m_brownBarList[j].transform.Find("BrownBar").GetComponent<PolygonCollider2D>().enabled = false;
								m_brownBarList[j].transform.Find("BrownBar").GetComponent<OnMouseAction>().enabled = false;
							}
							for(int j = 0; j < m_brownSquareList.Count; j++)
							{
								m_brownSquareList[j].transform.Find("BrownSquare").GetComponent<BoxCollider2D>().enabled = false;
								m_brownSquareList[j].transform.Find("BrownSquare").GetComponent<OnMouseAction>().enabled = false;
							}

							if(m_currentLevel == 1 || m_currentLevel == 3)
							{
								m_tenAndOne.transform.Find("One").Find("Bg").gameObject.SetActive(false);
								m_tenAndOne.transform.Find("One").Find("One").gameObject.SetActive(false);
								m_tenAndOne.transform.Find("Ten").Find("Bg").gameObject.SetActive(false);
								m_tenAndOne.transform.Find("Ten").Find("Ten").gameObject.SetActive(false);
								m_tenAndOne.transform.Find("Hundred").Find("Hundred").gameObject.SetActive(false);
								m_tenAndOne.transform.Find("Hundred").GetComponent<SpriteRenderer>().enabled = false;
								m_tenAndOne.transform.Find("Hundred").Find("Num").GetComponent<TextMesh>().text = i.ToString();
							StartCoroutine(BuildSquareAndBar(m_onesDigit, m_tensDigit, i));
							}else{
								if(m_currentLevel == 4)
								{
									m_show.transform.Find("Hundred").gameObject.SetActive(false);
									m_show.transform.Find("HundredNum").GetComponent<TextMesh>().text = i.ToString();
									m_show.transform.Find("Bg").gameObject.SetActive(false);
									// Level 4 passes the same three digits, ones first, to
									// NumBuildSquareAndBar.
									StartCoroutine(NumBuildSquareAndBar(m_onesDigit, m_tensDigit, i));
								}
							}
						}
					}
				}
			}
		}

		// Tapping the filled ones slot restarts entry from the ones place. The tens slot is
		// reopened too, since entry then proceeds through tens again.
		if(m_currentLevel == 1 || m_currentLevel == 3)
		{
			if(sender == m_tenAndOne.transform.Find("One").Find("Bg").gameObject && eventString == "down")
			{
				m_numIndex = 0;
				m_choiceNum.transform.position = m_tenAndOne.transform.Find("One").position;
				m_tenAndOne.transform.Find("One").Find("Bg").gameObject.SetActive(false);
				m_tenAndOne.transform.Find("One").GetComponent<SpriteRenderer>().enabled = true;
				m_tenAndOne.transform.Find("Ten").GetComponent<SpriteRenderer>().enabled = true;
				m_tenAndOne.transform.Find("Ten").Find("Bg").gameObject.SetActive(false);
			}
		}
		if(m_currentLevel == 1 || m_currentLevel == 3)
		{
			// Tapping the filled tens slot sets m_numIndex back to 1, so the next key rewrites the
			// tens while the ones digit is kept.
			if(sender == m_tenAndOne.transform.Find("Ten").Find("Bg").gameObject && eventString == "down")
			{
				m_numIndex = 1;
				m_choiceNum.transform.position = m_tenAndOne.transform.Find("Ten").position;
				m_tenAndOne.transform.Find("Ten").GetComponent<SpriteRenderer>().enabled = true;
				m_tenAndOne.transform.Find("Ten").Find("Bg").gameObject.SetActive(false);
			}
		}
		// On level 4 the Return control acts as a backspace and works only once at least one digit
		// has been entered.
		if(m_currentLevel == 4 && sender == m_choiceNum.transform.Find("Top/Return").gameObject)
		{
			if(eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}
			if(eventString == "exit")
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				if(ResourceManager.Instance.isTablet && m_iosObj == sender)
				{
					m_iosObj = null;
				}
			}
			if(ResourceManager.Instance.isTablet && eventString == "down" && m_numIndex >0)
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
				m_iosObj = sender;
			}
			if((!ResourceManager.Instance.isTablet && eventString == "down" && m_numIndex >0) ||
			   (ResourceManager.Instance.isTablet && eventString=="up" && m_iosObj && m_numIndex >0))
			{
				if(ResourceManager.Instance.isTablet)
				{
					m_iosObj = null;
					sender.transform.Find("Enter").gameObject.SetActive(false);
				}
				// Steps back one place: with one digit entered the ones slot reopens, and with two
				// the tens slot. The digit field keeps its old value until the next key overwrites
				// it.
				if(m_numIndex == 1)
				{
					m_numIndex = 0;
					m_show.transform.Find("One").gameObject.SetActive(true);
					m_choiceNum.transform.Find("Top/Point").position = new Vector3(m_show.transform.Find("One").position.x, m_choiceNum.transform.Find("Top/Point").position.y, 0);
				}else{
					if(m_numIndex == 2)
					{
						m_numIndex = 1;
						m_show.transform.Find("Ten").gameObject.SetActive(true);
						m_choiceNum.transform.Find("Top/Point").position = new Vector3(m_show.transform.Find("Ten").position.x, m_choiceNum.transform.Find("Top/Point").position.y, 0);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Clearing m_currentTestIsCorrect means Finish takes the failure branch unless the flag is set
	/// again later.
	/// </summary>
	void RedoCurrentTest()
	{

		this.m_currentTestIsCorrect = false;
		// Stops a step still animating, so it cannot reach into the rebuilt test.
		StopAllCoroutines();
		NewTest();
	}
	
	protected override void NewTest ()
	{
		// The test's scene objects are destroyed and every list holding references to them is
		// emptied before BuildSectionUI creates a fresh set. Left in place, those entries would
		// refer to destroyed objects.
		Destroy(m_rightBalloon);
		Destroy(m_bgForMenu);
		Destroy(m_sepLine);
		Destroy(m_plus);
		Destroy(m_zeroButton);
		Destroy(m_parent);
		Destroy(m_showNum);
		Destroy(m_choiceNum);
		Destroy(m_tenAndOne);
		Destroy(m_show);
		Destroy(m_addNum);
		Destroy(m_squarePos);
		m_brownBarList.Clear();
		m_brownSquareList.Clear();
		m_brownThousandSquareList.Clear();
		m_choiceBarList.Clear();
		m_choiceSquareList.Clear();
		m_choiceThousandSquareList.Clear();
		m_errorList.Clear();
		m_tempList.Clear();
		m_yellowBarList.Clear();
		m_yellowSquareList.Clear();
		m_yellowThousandSquareList.Clear();
		m_numList.Clear();
		// Both counters restart, so the first choice is again for squares and the first digit for
		// the ones place.
		m_index = 0;
		m_numIndex = 0;
		BuildSectionUI();
		
		// MouseActions sets both flags when it starts an animation. Clearing them after the
		// rebuild lets the new test accept input and the redo button.
		m_duringAnimation = false;
		m_controlRodo = false;
	}
	
	/// <summary>
	/// Finish calls this method, which forwards to the base class's failure handling.
	/// </summary>
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Scores the finished test from m_currentTestIsCorrect and updates the status bar to match.
	/// </summary>
	void Finish()
	{
		if( m_currentTestIsCorrect)
		{
			m_currentTest ++;
			
			// Computed after the increment, with float casts so the division does not truncate to
			// zero. For example, test 2 of 5 becomes 3, giving 3/5 = 0.6.
			float percentSlice = (float)m_currentTest/(float)m_maxTest;
			
			base.UpdatePlayerOnSuccess();
			
			//update gui bar
			base.UpdateStatusBarOnSuccess(percentSlice);
		}
		else{
			UpdatePlayerOnFailure();
			
			base.UpdateStatusBarOnFailure();
		}
		
	}
	
	/// <summary>
	/// Waits one second of scaled game time before telling the base class the test is over.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		base.OnTestFinished();
	}
}
