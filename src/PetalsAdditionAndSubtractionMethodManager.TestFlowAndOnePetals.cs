/*
 * Runs one question of a petal-and-flower place-value exercise: rebuilding the question, breaking
 * a larger unit into ten smaller ones when borrowing, and animating the take-away in the ones
 * column. MoveComposeFloaer replaces the last tens or hundreds flower with ten new pieces parented
 * under m_removeParent and lays them out in grids, while MoveNum animates the matching digit
 * change on the white box. MoveOnePetals cancels addend ones petals against augend ones petals and
 * then checks what remains against m_clickFlowerArray. A full match leads to ShowNumButton; any
 * mismatch fills m_errorFlowerArray and leads to MoveErrorObject. Finish then reports success or
 * failure, and NewTest empties every list so the next question starts from nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PetalsAdditionAndSubtractionMethodManager : SectionManager
{
	/// <summary>
	/// Resets all per-question state and rebuilds the scene, so it must run before the lists below
	/// are filled again.
	/// </summary>
	protected override void NewTest()
	{
		// Unity's Destroy is deferred to the end of the frame, so both parents and their children,
		// including the pieces MoveComposeFloaer parents under m_removeParent, are still present
		// for the rest of this frame.
		Destroy(m_fixedParent);
		Destroy(m_removeParent);
		
		m_addendOneArray.Clear();
		m_addendTenArray.Clear();
		m_addendHundredArray.Clear();
		
		m_augendOneArray.Clear();
		m_augendTenArray.Clear();
		m_augendHundredArray.Clear();

		// These lists are refilled during play, so leftover entries would shift the index pairing
		// in MoveOnePetals.
		m_clickFlowerArray.Clear();
		m_moveFlowerArray.Clear();
		m_errorFlowerArray.Clear();
	
		m_controlRodo = false;
		
		BuildSectionUI();
		
		// Cleared only after BuildSectionUI returns, so the flag is still in its previous state
		// while the UI is being built.
		m_duringAnimation = false;
		
		m_TempNum = 0;
	}

	/// <summary>
	/// Marks the retried question as not answered correctly before rebuilding it, so a later Finish
	/// takes the failure branch unless the flag is set true again.
	/// </summary>
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();	
	}
	
	/// <summary>
	/// Shifts the beacon horizontally to an error flower before the shared failure handling runs.
	/// With an empty error list, the loop does nothing and the beacon keeps its current position.
	/// </summary>
	void UpdatePlayerOnFailure()
	{	
		Vector3 pos = p_beaconMiddle.transform.position;
		// The first error flower sets x. Each later one replaces it only when it lies left of the
		// entry just before it in the list, not left of the value stored so far. For x values 3,
		// 1, 2 the result is 1; for 1, 3, 2 it is 2.
		for(int i = 0;i < m_errorFlowerArray.Count;i++)
		{	
			if(i == 0)
			{
				pos.x = m_errorFlowerArray[i].transform.position.x;
			}
			else
			{
				if(m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i - 1].transform.position.x)
				{
					pos.x = m_errorFlowerArray[i].transform.position.x;
				}
			}
		}
		
		// Only x changes. y and z come from the beacon's own position read above.
		p_beaconMiddle.transform.position = pos;
		
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Ends a question by placing the player at the start of the path and then branching on whether
	/// the question was answered correctly.
	/// </summary>
	void Finish()
	{
		// The player stands at x = -8.5, with y equal to the path's y plus its full rendered
		// height.
		p_player.transform.position = new Vector3(-8.5f * 1f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0f);

		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress is the share of questions completed after this one. For example, finishing
			// the third of ten questions gives 3 / 10 = 0.3.
			float progress = (float)m_currentTest / (float)m_maxTest;
			
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(progress);

		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Handles the case where the tens flower being broken up is at zero: removes the zero marker
	/// and lists the compose-ten object as an error.
	/// </summary>
	void TenFlowerIsZero()
	{
		Destroy(m_flowerIsZero);
		
		m_errorFlowerArray.Add(m_composeTen);
		
		// The MoveTo call has no target coordinates. It is used so that its oncomplete calls
		// MoveErrorObject on this object after 0.5 s.
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Same as TenFlowerIsZero, but for the hundreds marker and the compose-hundred object.
	/// </summary>
	void HundredFlowerIsZero()
	{
		Destroy(m_hundredFlowerIsZero);
		
		m_errorFlowerArray.Add(m_composeHundred);
		
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Animates the borrow on the white box digits. str is compared with object names, so it must
	/// equal the compose object's name or the borrow background's name; any other value does
	/// nothing. int.Parse throws if a digit TextMesh holds non-numeric text.
	/// </summary>
	IEnumerator MoveNum(string str)
	{
		if(str == m_composeTen.name || str == m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.name)
		{
			// The remainder digit is placed one unit above the tens digit before its text is set
			// and it is shown.
			m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x, m_whiteBox.transform.Find("AddendTenNum").position.y + 1, 0);
			
			// A "1" in ShowMoveText means a hundred was already borrowed into the tens, so the
			// tens gain 10 before lending one. Tens 3 with that mark gives 3 + 10 - 1 = 12;
			// without it, 3 - 1 = 2.
			if(int.Parse(m_whiteBox.transform.Find("AddendTenNum").Find("ShowMoveText").GetComponent<TextMesh>().text) == 1)
			{
				m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text) + 10 - 1).ToString();
			}
			else
			{
				m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text) - 1).ToString();
			}
			
			// The lent "1" slides one unit right over 0.5 s.
			iTween.MoveTo(m_whiteBox.transform.Find("AddendTenNum").Find("MoveText").gameObject, iTween.Hash("x", m_whiteBox.transform.Find("AddendTenNum").position.x + 1, "time", 0.5f, "easeType", "linear"));
			
			// The remainder appears after 0.05 s, while the slide is still running.
			yield return new WaitForSeconds(0.55f - 0.5f);
			
			m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").gameObject.SetActive(true);
			
			// The waits add up so that the upward move starts 0.55 s after the slide began, once
			// the slide has finished.
			yield return new WaitForSeconds(0.5f);
				
			iTween.MoveTo(m_whiteBox.transform.Find("AddendTenNum").Find("MoveText").gameObject, iTween.Hash("y", m_whiteBox.transform.Find("AddendTenNum").position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
			
			// After a further 0.45 s the lent "1" is hidden, and the ones column's MoveText
			// appears left of and above the ones digit to show the ten received.
			yield return new WaitForSeconds(0.95f - 0.5f);
			
			m_whiteBox.transform.Find("AddendTenNum").Find("MoveText").gameObject.SetActive(false);
			
			m_whiteBox.transform.Find("AddendOneNum").Find("MoveText").position = new Vector3(m_whiteBox.transform.Find("AddendOneNum").position.x - 0.3f, m_whiteBox.transform.Find("AddendOneNum").position.y + 0.5f, 0);
			
			m_whiteBox.transform.Find("AddendOneNum").Find("MoveText").gameObject.SetActive(true);
		}
		else if(str == m_composeHundred.name || str == m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.name)
		{
			// Hundreds borrow: the same timeline as the tens branch, but the hundreds digit is
			// always reduced by exactly one.
			m_whiteBox.transform.Find("AddendHundredNum").Find("Remainder").position = new Vector3(m_whiteBox.transform.Find("AddendHundredNum").position.x, m_whiteBox.transform.Find("AddendHundredNum").position.y + 1, 0);
			
			// For example, a hundreds digit of 4 shows a remainder of 3.
			m_whiteBox.transform.Find("AddendHundredNum").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text) - 1).ToString();
			
			iTween.MoveTo(m_whiteBox.transform.Find("AddendHundredNum").Find("MoveText").gameObject, iTween.Hash("x", m_whiteBox.transform.Find("AddendHundredNum").position.x + 1, "time", 0.5f, "easeType", "linear"));
			
			yield return new WaitForSeconds(0.55f - 0.5f);
			
			m_whiteBox.transform.Find("AddendHundredNum").Find("Remainder").gameObject.SetActive(true);
			
			yield return new WaitForSeconds(0.5f);
				
			iTween.MoveTo(m_whiteBox.transform.Find("AddendHundredNum").Find("MoveText").gameObject, iTween.Hash("y", m_whiteBox.transform.Find("AddendHundredNum").position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
			
			yield return new WaitForSeconds(0.95f - 0.5f);
			
			m_whiteBox.transform.Find("AddendHundredNum").Find("MoveText").gameObject.SetActive(false);
			
			// This ShowMoveText is the same child that the tens branch reads. Showing it here is
			// what makes a later tens borrow add 10.
			m_whiteBox.transform.Find("AddendTenNum").Find("ShowMoveText").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x - 0.3f, m_whiteBox.transform.Find("AddendTenNum").position.y + 0.5f, 0);
			
			m_whiteBox.transform.Find("AddendTenNum").Find("ShowMoveText").gameObject.SetActive(true);
			
			// The tens remainder text is set to include the borrowed ten, but this branch does not
			// make it visible. Tens 2 gives 2 + 10 - 1 = 11.
			m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text) + 10 - 1).ToString();
		}
	}
	
	/// <summary>
	/// Breaks the last addend tens flower into ten ones petals, or the last hundreds flower into
	/// ten tens flowers, and animates every piece in that column into its grid slot. str selects
	/// the branch using the same name test as MoveNum.
	/// </summary>
	void MoveComposeFloaer(string str)
	{
		// The size of the ones area's TransparentUp is cached here and used for the ones grid
		// spacing below.
		m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		
		if(str == m_composeTen.name || str == m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.name)
		{
			// Each new petal copies the world position, rotation and scale of the matching Pos1 to
			// Pos10 child of the flower being broken, so it starts exactly where that petal was
			// drawn.
			for(int i = 0;i < 10;i++)
			{
				GameObject tempObj = Instantiate(m_petalPrefab);
				
				tempObj.transform.position = m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position;
				tempObj.transform.eulerAngles = m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles;
				tempObj.transform.localScale = m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale;
				
				// m_color is indexed by the current question number, so every piece created in one
				// question shows the same colour child.
				tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				
				m_addendOneArray.Add(tempObj);
				
				// Parenting under m_removeParent means the next NewTest destroys these pieces
				// together with that parent.
				tempObj.transform.SetParent(m_removeParent.transform);
			}

			// The broken flower is hidden as well as removed from the list, so it leaves the
			// screen but is not destroyed here.
			m_addendTenArray[m_addendTenArray.Count - 1].SetActive(false);
			m_addendTenArray.Remove(m_addendTenArray[m_addendTenArray.Count - 1]);
							
			// Lays out every addend ones petal, old and new, in rows of five: row i / 5, column i
			// % 5. For example, i = 7 sits in row 1, column 2. Rows are oY / 8 apart and columns
			// oX / 6 apart.
			for(int i = 0;i < m_addendOneArray.Count;i++)
			{	
				float posY, posX;
				
				// A count of exactly 10 means the ones column was empty before the borrow. Any
				// other count shifts the grid up by 0.3 and drops the 0.15 shift to the right.
				if(m_addendOneArray.Count == 10)
				{
					posY = m_one.transform.Find("TransparentUp").position.y + (m_oY / 2) - (m_oY / 2) / 2 / 2 - (m_oY / 2) / 2 / 2 * (i / 5) - (m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2);
					posX = m_one.transform.Find("TransparentUp").position.x + 0.15f - (m_oX / 2) + (m_oX / 2) / 2 / 1.5f * (i % 5) + (m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f) - (0.68f);
				}
				else
				{
					posY = m_one.transform.Find("TransparentUp").position.y + 0.3f +(m_oY / 2) - (m_oY / 2) / 2 / 2 - (m_oY / 2) / 2 / 2 * (i / 5) - (m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2);
					posX = m_one.transform.Find("TransparentUp").position.x - (m_oX / 2) + (m_oX / 2) / 2 / 1.5f * (i % 5) + (m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f) - (0.68f);
				}
				
				iTween.MoveTo(m_addendOneArray[i], iTween.Hash("x", posX, "y", posY, "time", 0.5f, "easeType", "linear"));
				
				// The rotation is set at once, while the position is tweened over 0.5 s.
				m_addendOneArray[i].transform.eulerAngles = new Vector3(0, 0, -30);
			}
		}
		else if(str == m_composeHundred.name || str == m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.name)
		{
			// Hundreds case: ten tens flowers replace the last hundreds flower, using the same
			// copy-and-parent steps as the ones petals above.
			for(int i = 0;i < 10;i++)
			{
				GameObject tempObj = Instantiate(m_flowerPrefab);
				
				tempObj.transform.position = m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position;
				tempObj.transform.eulerAngles = m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles;
				tempObj.transform.localScale = m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale;
				
				tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				
				m_addendTenArray.Add(tempObj);
				
				tempObj.transform.SetParent(m_removeParent.transform);
			}

			m_addendHundredArray[m_addendHundredArray.Count - 1].SetActive(false);
			m_addendHundredArray.Remove(m_addendHundredArray[m_addendHundredArray.Count - 1]);

			// Only the ten flowers just appended get the 30 degree tilt. Flowers already in the
			// list keep their rotation.
			for(int i = m_addendTenArray.Count - 10;i < m_addendTenArray.Count;i++)
			{
				m_addendTenArray[i].transform.localEulerAngles = new Vector3(0, 0, 30);		
			}
			
			float posY, posX;
			
			// Addend tens fill the top half of the tens area, starting at its centre y plus half
			// its height.
			for(int i = 0;i < m_addendTenArray.Count;i++)
			{	
				// More than 16 flowers switch the grid from 4 to 5 columns and use a smaller scale
				// of 0.2 instead of 0.25. For example, 3 existing tens plus 10 gives 13, so the
				// grid has 4 columns and flower i = 9 sits in row 2, column 1.
				if(m_addendTenArray.Count > 16)
				{
					posY = m_ten.transform.Find("TransparentUp").position.y + (m_tY / 2) - ((m_tY / 2) / 5 / 2 + (0.15f)) - ((m_tY / 2) / 5 - 0.1f) * (i / 5);
					posX = m_ten.transform.Find("TransparentUp").position.x - (m_tX / 2) + ((m_tX / 5 / 2) + (0.15f)) + (m_tX / 5 - 0.1f) * (i % 5);
				}
				else
				{
					posY = m_ten.transform.Find("TransparentUp").position.y + (m_tY / 2) - ((m_tY / 2) / 4 / 2 + (0.15f)) - ((m_tY / 2) / 4 - 0.15f) * (i / 4);
					posX = m_ten.transform.Find("TransparentUp").position.x - (m_tX / 2) + ((m_tX / 4 / 2) + (0.15f)) + (m_tX / 4 - 0.15f) * (i % 4);
				}
				
				iTween.MoveTo(m_addendTenArray[i], iTween.Hash("x", posX, "y", posY, "time", 0.5f, "easeType", "linear"));
				
				if(m_addendTenArray.Count <= 16)
				{
					iTween.ScaleTo(m_addendTenArray[i], iTween.Hash("x", 0.25f, "y", 0.25f, "time", 0.5f, "easeType", "linear"));
				}
				else
				{
					iTween.ScaleTo(m_addendTenArray[i], iTween.Hash("x", 0.2f, "y", 0.2f, "time", 0.5f, "easeType", "linear"));
				}
			}
			
			// Augend tens are laid out from the centre y downward. Their column count and scale
			// follow the addend tens count, not their own, so both halves use the same grid.
			for(int i = 0;i < m_augendTenArray.Count;i++)
			{
				if(m_addendTenArray.Count > 16)
				{
					posY = m_ten.transform.Find("TransparentUp").position.y - ((m_tY / 2) / 5 / 2 + (0.15f)) - ((m_tY / 2) / 5 - 0.1f) * (i / 5);
					posX = m_ten.transform.Find("TransparentUp").position.x - (m_tX / 2) + ((m_tX / 5 / 2) + (0.15f)) + (m_tX / 5 - 0.1f) * (i % 5);
				}
				else
				{
					posY = m_ten.transform.Find("TransparentUp").position.y - ((m_tY / 2) / 4 / 2 + (0.15f)) - ((m_tY / 2) / 4 - 0.1f) * (i / 4);
					posX = m_ten.transform.Find("TransparentUp").position.x - (m_tX / 2) + ((m_tX / 4 / 2) + (0.15f)) + (m_tX / 4 - 0.1f) * (i % 4);
				}
				
				iTween.MoveTo(m_augendTenArray[i], iTween.Hash("x", posX, "y", posY, "time", 0.5f, "easeType", "linear"));
				
				if(m_augendTenArray.Count != 0)
				{
					if(m_addendTenArray.Count <= 16)
					{
						iTween.ScaleTo(m_augendTenArray[i], iTween.Hash("x", 0.25f, "y", 0.25f, "time", 0.5f, "easeType", "linear"));
					}
					else
					{
						iTween.ScaleTo(m_augendTenArray[i], iTween.Hash("x", 0.2f, "y", 0.2f, "time", 0.5f, "easeType", "linear"));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Animates the ones-column subtraction and then judges the player's placed petals. It reads
	/// m_addendOneArray, m_augendOneArray and m_clickFlowerArray, and appends to
	/// m_errorFlowerArray. Every path ends with an iTween oncomplete calling either ShowNumButton
	/// or MoveErrorObject.
	/// </summary>
	IEnumerator MoveOnePetals()
	{
		m_subSign.transform.Find("BlueSub").gameObject.SetActive(false);
		
		// Every augend petal fades to half alpha and shows its RedMesh marker, which later travels
		// to the petal it cancels.
		if(m_augendOneArray.Count != 0)
		{
			for(int i = 0;i < m_augendOneArray.Count;i++)
			{
				iTween.ColorTo(m_augendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				
				m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		
		// Enough addend petals to take away every augend petal.
		if(m_addendOneArray.Count >= m_augendOneArray.Count)
		{
			if(m_augendOneArray.Count != 0)
			{
				// The combined waits place each stage 0.5 s apart, so a stage starts only after
				// the previous 0.5 s tween has finished.
				yield return new WaitForSeconds(0.7f - 0.5f);
				
				for(int i = 0;i < m_augendOneArray.Count;i++)
				{
					// Augend petal i pairs with addend index Count - augendCount + i, which takes
					// petals from the end of the addend list. For 7 addend and 3 augend petals,
					// the pairs use addend indices 4, 5 and 6.
					iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, 
						iTween.Hash("x", m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find("RedMesh").position.x, 
							"y", m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
				}
				
				yield return new WaitForSeconds(1.2f - 0.7f);
				
				for(int i = 0;i < m_augendOneArray.Count;i++)
				{
					m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					
					// Each balloon draws above its petal's colour sprite by i + 1, so later
					// balloons stack above earlier ones.
					m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + (i + 1);
					
					iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, 
						iTween.Hash("x", 2f, "y", 2f, "time", 0.5f, "easeType", "linear"));
				}
				
				yield return new WaitForSeconds(1.7f - 1.2f);
				
				for(int i = 0;i < m_augendOneArray.Count;i++)
				{
					// The markers rise 4 units while the paired addend petals fade to half alpha,
					// showing them as taken away.
					iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, 
						iTween.Hash("y", m_augendOneArray[i].transform.Find("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
			
					iTween.ColorTo(m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				}
				
				yield return new WaitForSeconds(0.5f);
				
				// The markers are hidden once their rise has had its 0.5 s.
				for(int i = 0;i < m_augendOneArray.Count;i++)
				{
					m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}
			}
			
			// addendCount - augendCount is the number of petals left over, and it is compared with
			// the number of flowers the player placed. The remaining petals are always the front
			// of the list, indices 0 up to that difference.
			if(m_addendOneArray.Count - m_augendOneArray.Count == m_clickFlowerArray.Count)
			{
				for(int i = 0;i < m_addendOneArray.Count - m_augendOneArray.Count;i++)
				{
					// The inner child with the same colour name is shown and tweened onto click
					// flower i, matching its rotation at scale 1. Its parent fades to half alpha
					// and the inner child is set to full alpha at once.
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, 
					iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
				
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
					
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				
				// All placed flowers match, so ShowNumButton is called after 0.5 s, using the same
				// no-target MoveTo as a timer.
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowNumButton", "onCompleteTarget", gameObject));
			}
			else if(m_addendOneArray.Count - m_augendOneArray.Count > m_clickFlowerArray.Count)
			{
				// The player placed too few. For example, 9 addend and 3 augend petals leave 6;
				// with 4 placed, m_tempNum is 2, petals 0 to 3 move to the placed flowers, and
				// petals 4 and 5 become errors.
				int m_tempNum = (m_addendOneArray.Count - m_augendOneArray.Count) - m_clickFlowerArray.Count;
				
				for(int i = 0;i < m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum;i++)
				{
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, 
					iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
				
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
					
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				
				// The leftover addend petals that have no placed flower become errors.
				for(int i = m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum;i < m_addendOneArray.Count - m_augendOneArray.Count;i++)
				{
					m_errorFlowerArray.Add(m_addendOneArray[i]);
				}
				
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}
			else
			{
				// The player placed too many. Every remaining petal moves to a placed flower, and
				// the extra placed flowers become errors. For example, 6 remaining with 8 placed
				// marks placed flowers 6 and 7.
				for(int i = 0;i < m_addendOneArray.Count - m_augendOneArray.Count;i++)
				{
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, 
					iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
				
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
					
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				
				for(int i = m_addendOneArray.Count - m_augendOneArray.Count;i < m_clickFlowerArray.Count;i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}
		}
		else
		{
			// Fewer addend than augend petals: only the first addendCount augend petals are
			// cancelled, each paired with the addend petal at the same index, from the front
			// rather than the end. For example, 5 augend and 3 addend petals gives m_tempNum 2.
			int m_tempNum = m_augendOneArray.Count - m_addendOneArray.Count;
			
			yield return new WaitForSeconds(0.7f - 0.5f);
				
			// The loop bound equals the addend count, so every addend petal gets paired.
			for(int i = 0;i < m_augendOneArray.Count - m_tempNum;i++)
			{
				iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, 
					iTween.Hash("x", m_addendOneArray[i].transform.Find("RedMesh").position.x, 
						"y", m_addendOneArray[i].transform.Find("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
			}
			
			yield return new WaitForSeconds(1.2f - 0.7f);
			
			for(int i = 0;i < m_augendOneArray.Count - m_tempNum;i++)
			{
				m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				
				m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + (i + 1);
				
				iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, 
					iTween.Hash("x", 2, "y", 2, "time", 0.5f, "easeType", "linear"));
			}
			
			yield return new WaitForSeconds(1.7f - 1.2f);
			
			for(int i = 0;i < m_augendOneArray.Count - m_tempNum;i++)
			{
				iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, 
					iTween.Hash("y", m_augendOneArray[i].transform.Find("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
	
				iTween.ColorTo(m_addendOneArray[i], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0;i < m_augendOneArray.Count - m_tempNum;i++)
			{
				m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}
			
			// Augend petals with no addend partner, at indices addendCount to augendCount - 1,
			// become errors. Their RedMesh markers were shown above and are not hidden by this
			// method.
			for(int i = m_augendOneArray.Count - m_tempNum;i < m_augendOneArray.Count;i++)
			{
				m_errorFlowerArray.Add(m_augendOneArray[i]);
			}
			
			// This branch always ends in the error path, whatever the player placed.
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
		}
	}
}
