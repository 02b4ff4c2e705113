/*
 * Animates the tens and hundreds columns of a subtraction and sorts any mismatched items into an
 * error list. Each Click*Judge method sets m_duringAnimation and slides a blue minus sign over its
 * column. When that slide completes, iTween calls the matching Move*Petals method by name. The
 * Move*Petals coroutines pair items of the augend list with items of the addend list, carry each
 * pair's red mark away on a balloon, and move the unpaired addend items onto the entries of
 * m_clickFlowerArray. Surplus items go into the shared m_errorFlowerArray, and the coroutine
 * schedules ShowNumButton when counts match or MoveErrorObject otherwise, then clears
 * m_duringAnimation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class RegroupingDualModeSubtractionManager : SectionManager 
{
	/// <summary>
	/// Runs as the oncomplete target of ClickTenJudge, so it begins once the tens minus sign has
	/// reached its column. Every wait below matches the length of the tweens started just before
	/// it, so each stage starts only after the previous one finishes.
	/// </summary>
	private IEnumerator MoveTenPetals()
	{
		// The sign has finished its slide, so it is hidden before the tens items change.
		m_subSign.transform.Find("BlueTenSub").gameObject.SetActive(false);
		// Dims each augend ten's colour child to alpha 0.4 and shows its RedMesh, which is the
		// object flown onto an addend item in the next steps.
		if(m_augendTenArray.Count!=0)
		{
			for(int i=0; i<m_augendTenArray.Count; i++)
			{
				iTween.ColorTo(m_augendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
				m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}

		// When there are at least as many addend tens as augend tens, every augend ten gets a
		// partner and only addend or click surplus can occur. Otherwise the else branch handles
		// leftover augend tens.
		if(m_addendTenArray.Count>=m_augendTenArray.Count)
		{
			// With no augend tens, the pairing animation is skipped and every addend ten counts as
			// unpaired.
			if(m_augendTenArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
				for(int i=0; i<m_augendTenArray.Count; i++)
				{
					// The index simplifies to addendCount - augendCount + i, so augend tens pair
					// with the last addend tens. For example, with 5 addend and 2 augend, i = 0
					// and 1 target addend indices 3 and 4, which leaves indices 0 to 2 unpaired
					// for the click check below.
					iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count-1-m_augendTenArray.Count+i+1].transform.Find("RedMesh").position.x,
						"y", m_addendTenArray[m_addendTenArray.Count-1-m_augendTenArray.Count+i+1].transform.Find("RedMesh").position.y,
						"easeType", "linear",
						"time", 0.5f));
				}

				yield return new WaitForSeconds(0.5f);
				for(int i=0; i<m_augendTenArray.Count; i++)
				{
					// Each balloon is placed one sorting step above its item's colour sprite, plus
					// i. Later balloons therefore draw over earlier ones where they overlap.
					m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					iTween.ScaleTo(m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2.0f, "y", 2.0f, "time", 0.5f, "easeType", "linear"));
				}

				yield return new WaitForSeconds(0.5f);
				for(int i=0; i<m_augendTenArray.Count; i++)
				{
					// Lifts each red mark 4 units above where it landed and dims the paired addend
					// ten to alpha 0.4 at the same time.
					iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendTenArray[i].transform.Find("RedMesh").position.y+4.0f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[m_addendTenArray.Count-1-m_augendTenArray.Count+i+1], iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
				}

				yield return new WaitForSeconds(0.5f);
				for(int i=0; i<m_augendTenArray.Count; i++)
				{
					// Hides the red marks once the lift has had its 0.5 seconds, so no paired mark
					// remains on screen.
					m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}		
			}

			// The unpaired addend count (addend minus augend) is compared with the number of
			// entries in m_clickFlowerArray. Equal counts take the success path, and unequal
			// counts take one of the two error paths.
			if(m_addendTenArray.Count-m_augendTenArray.Count == m_clickFlowerArray.Count)
			{
				// Walks indices 0 to diff - 1. These are exactly the addend tens not used as
				// pairing targets, because pairing took the list's tail.
				for(int i=0; i<m_addendTenArray.Count-m_augendTenArray.Count; i++)
				{
					// The nested child shares the colour name of its parent. It is shown, then
					// moved and rotated to the position and z angle of the click entry with the
					// same index.
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i]. transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));

					// The relative scale is used when counts are equal, when there are no augend
					// tens, or when there are fewer than 9 addend tens. Any other case uses a
					// fixed 0.85 scale.
					if((m_addendTenArray.Count == m_augendTenArray.Count)||(m_augendTenArray.Count==0)||(m_addendTenArray.Count<9))
					{
						// Items at index 5 and up get a negative y scale, which mirrors them
						// vertically relative to the first five.
						if(i<5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.35f, 0.35f, 0.0f), "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.35f, -0.35f, 0.0f), "time", 0.5f, "easeType", "linear"));
						}
					}
					else
					{
						if(i<5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.85f, "y", 0.85f, "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.85f, "y", -0.85f, "time", 0.5f, "easeType", "linear"));
						}
					}

					// The parent colour sprite is dimmed, while the moving nested copy is set to
					// full alpha at once, so only the moving copy stands out.
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				// This tween gives only a time and no target position. It serves as a 0.5 second
				// timer whose oncomplete calls ShowNumButton on this object.
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowNumButton", "onCompleteTarget", gameObject));
			}
			else if(m_addendTenArray.Count-m_augendTenArray.Count > m_clickFlowerArray.Count)
			{
				// Counts the addend tens beyond the number of click entries. For example, 7
				// addend, 2 augend and 3 clicks give diff 5 and m_tempNum 2.
				int m_tempNum = m_addendTenArray.Count-m_augendTenArray.Count-m_clickFlowerArray.Count;
				// The bound equals m_clickFlowerArray.Count, so only items that have a click entry
				// to land on are moved. In the example that is indices 0 to 2.
				for(int i=0; i<m_addendTenArray.Count-m_augendTenArray.Count-m_tempNum; i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i]. transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));

					if((m_addendTenArray.Count == m_augendTenArray.Count)||(m_augendTenArray.Count==0)||(m_addendTenArray.Count<9))
					{
						if(i<5)
						{
							// Uses a larger 0.65 offset than the matching branch's 0.35, applied
							// to the click entry's local scale.
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.65f, 0.65f, 0.0f), "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.65f, -0.65f, 0.0f), "time", 0.5f, "easeType", "linear"));
						}
					}
					else
					{
						// This fixed-scale case has no mirrored variant for index 5 and up, unlike
						// the other two branches.
						iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.85f, "y", 0.85f, "time", 0.5f, "easeType", "linear"));
					}

					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}

				// The addend tens left without a click entry are queued as errors. In the example
				// these are indices 3 and 4.
				for(int i=m_addendTenArray.Count-m_augendTenArray.Count-m_tempNum; i<m_addendTenArray.Count-m_augendTenArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendTenArray[i]);
				}
				// A 1 second timer, longer than the 0.5 second one on the success path, that then
				// calls MoveErrorObject.
				iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}
			else
			{
				// Here there are more click entries than unpaired addend tens, so every unpaired
				// ten has a target.
				for(int i=0; i<m_addendTenArray.Count-m_augendTenArray.Count; i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i]. transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));

					if((m_addendTenArray.Count == m_augendTenArray.Count)||(m_augendTenArray.Count==0)||(m_addendTenArray.Count<9))
					{
						if(i<5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.35f, 0.35f, 0.0f), "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.35f, -0.35f, 0.0f), "time", 0.5f, "easeType", "linear"));
						}
					}
					else
					{
						if(i<5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.85f, "y", 0.85f, "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.85f, "y", -0.85f, "time", 0.5f, "easeType", "linear"));
						}
					}

					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				// The extra click entries, from index diff up to the click count, become the
				// errors. For example, 4 addend, 1 augend and 5 clicks give diff 3, so click
				// entries 3 and 4 are queued.
				for(int i=m_addendTenArray.Count-m_augendTenArray.Count; i<m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}		
		}
		else
		{
			// More augend tens than addend tens. Only addendCount pairs can form, and m_tempNum
			// augend tens stay unpaired. This branch never reads m_clickFlowerArray.
			int m_tempNum = m_augendTenArray.Count-m_addendTenArray.Count;

			yield return new WaitForSeconds(0.2f);
			// The bound is addend count. Unlike the other branch, pairs match from the start of
			// both lists: augend i goes to addend i.
			for(int i=0; i<m_augendTenArray.Count-m_tempNum; i++)
			{
				iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendTenArray[i].transform.Find("RedMesh").position.x,
					"y", m_addendTenArray[i].transform.Find("RedMesh").position.y,
					"easeType", "linear",
					"time", 0.5f));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i=0; i<m_augendTenArray.Count-m_tempNum; i++)
			{
				m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
				iTween.ScaleTo(m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2.0f, "y", 2.0f, "time", 0.5f, "easeType", "linear"));
			}

			yield return new WaitForSeconds(0.5f);
			for(int i=0; i<m_augendTenArray.Count-m_tempNum; i++)
			{
				iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendTenArray[i].transform.Find("RedMesh").position.y+4.0f, "time", 0.5f, "easeType", "linear"));
				iTween.ColorTo(m_addendTenArray[i], iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
			}
			
			yield return new WaitForSeconds(0.5f);
			for(int i=0; i<m_augendTenArray.Count-m_tempNum; i++)
			{
				m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}
			
			// The trailing augend tens without a partner are queued as errors. For example, 5
			// augend and 3 addend queue augend indices 3 and 4.
			for(int i=m_augendTenArray.Count-m_tempNum; i<m_augendTenArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendTenArray[i]);
			}
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
		}

		// The flag is cleared once the last tweens and the callback timer have been started. Those
		// tweens and the timer are still running at this point.
		m_duringAnimation = false;
	}

	/// <summary>
	/// Runs as the oncomplete target of ClickHundredJudge and follows the tens sequence step for
	/// step. The differences are larger 2.5 balloons and a fixed 0.6 petal scale with no mirroring
	/// or count-based choice.
	/// </summary>
	private IEnumerator MoveHundredPetals()
	{
		m_subSign.transform.Find("BlueHundredSub").gameObject.SetActive(false);
		if(m_augendHundredArray.Count!=0)
		{
			for(int i=0; i<m_augendHundredArray.Count; i++)
			{
				iTween.ColorTo(m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
				m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}

		// Same branching as the tens version: with at least as many addend hundreds as augend
		// hundreds, only addend or click surplus can occur.
		if(m_addendHundredArray.Count>=m_augendHundredArray.Count)
		{
			if(m_augendHundredArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
				for(int i=0; i<m_augendHundredArray.Count; i++)
				{
					// The augend hundreds pair with the last addend hundreds, at index addendCount
					// - augendCount + i.
					iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count-1-m_augendHundredArray.Count+i+1].transform.Find("RedMesh").position.x,
						"y", m_addendHundredArray[m_addendHundredArray.Count-1-m_augendHundredArray.Count+i+1].transform.Find("RedMesh").position.y,
						"easeType", "linear",
						"time", 0.5f));
				}

				yield return new WaitForSeconds(0.5f);
				for(int i=0; i<m_augendHundredArray.Count; i++)
				{
					m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					// Stacks the balloons above their hundreds sprites so that later ones draw on
					// top, as in the tens version.
					m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					iTween.ScaleTo(m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
				}

				yield return new WaitForSeconds(0.5f);
				for(int i=0; i<m_augendHundredArray.Count; i++)
				{
					iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendHundredArray[i].transform.Find("RedMesh").position.y+4.0f, "time", 0.5f, "easeType", "linear"));
					// Dims the paired addend hundred while its red mark rises 4 units.
					iTween.ColorTo(m_addendHundredArray[m_addendHundredArray.Count-1-m_augendHundredArray.Count+i+1], iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
				}

				yield return new WaitForSeconds(0.5f);
				for(int i=0; i<m_augendHundredArray.Count; i++)
				{
					m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}		
			}

			// Success path: every unpaired addend hundred has exactly one click entry to land on.
			if(m_addendHundredArray.Count-m_augendHundredArray.Count == m_clickFlowerArray.Count)
			{
				for(int i=0; i<m_addendHundredArray.Count-m_augendHundredArray.Count; i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i]. transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					// A fixed 0.6 scale, independent of the click entry's scale and of the item
					// index.
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				// A 0.5 second timer whose oncomplete calls ShowNumButton.
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowNumButton", "onCompleteTarget", gameObject));
			}
			else if(m_addendHundredArray.Count-m_augendHundredArray.Count > m_clickFlowerArray.Count)
			{
				// Counts the unpaired addend hundreds that have no click entry. The loop below
				// moves only as many items as there are click entries.
				int m_tempNum = m_addendHundredArray.Count-m_augendHundredArray.Count-m_clickFlowerArray.Count;
				for(int i=0; i<m_addendHundredArray.Count-m_augendHundredArray.Count-m_tempNum; i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i]. transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}

				// The addend hundreds beyond the click count are queued as errors.
				for(int i=m_addendHundredArray.Count-m_augendHundredArray.Count-m_tempNum; i<m_addendHundredArray.Count-m_augendHundredArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendHundredArray[i]);
				}
				iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}
			else
			{
				for(int i=0; i<m_addendHundredArray.Count-m_augendHundredArray.Count; i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i]. transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				// Click entries beyond the unpaired addend count are queued as errors.
				for(int i=m_addendHundredArray.Count-m_augendHundredArray.Count; i<m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}		
		}
		else
		{
			// More augend hundreds than addend hundreds. Pairing runs by index from the start, and
			// the trailing m_tempNum augend hundreds become errors.
			int m_tempNum = m_augendHundredArray.Count-m_addendHundredArray.Count;

			yield return new WaitForSeconds(0.2f);
			for(int i=0; i<m_augendHundredArray.Count-m_tempNum; i++)
			{
				iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendHundredArray[i].transform.Find("RedMesh").position.x,
					"y", m_addendHundredArray[i].transform.Find("RedMesh").position.y,
					"easeType", "linear",
					"time", 0.5f));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i=0; i<m_augendHundredArray.Count-m_tempNum; i++)
			{
				m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
				iTween.ScaleTo(m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
			}

			yield return new WaitForSeconds(0.5f);
			for(int i=0; i<m_augendHundredArray.Count-m_tempNum; i++)
			{
				iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendHundredArray[i].transform.Find("RedMesh").position.y+4.0f, "time", 0.5f, "easeType", "linear"));
				iTween.ColorTo(m_addendHundredArray[i], iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
			}
			
			yield return new WaitForSeconds(0.5f);
			for(int i=0; i<m_augendHundredArray.Count-m_tempNum; i++)
			{
				m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}
			
			// Queues augend hundreds at index addendCount and above, which had no partner.
			for(int i=m_augendHundredArray.Count-m_tempNum; i<m_augendHundredArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendHundredArray[i]);
			}
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
		}

		// Cleared here while the final tweens and timer may still be running, as in the tens
		// version.
		m_duringAnimation = false;
	}

	/// <summary>
	/// Sets m_duringAnimation before the sign starts moving. iTween calls MoveOnePetals by name
	/// when the 0.5 second slide ends, so renaming that method breaks the link.
	/// </summary>
	private void ClickOneJudge()
	{
		m_duringAnimation = true;
		// The target x is the TransparentUp child's world x. The target y is half of that child's
		// world y, not an offset from it.
		iTween.MoveTo(m_subSign.transform.Find("BlueSub").gameObject, iTween.Hash("x", m_one.transform.Find("TransparentUp").gameObject.transform.position.x, "y", m_one.transform.Find("TransparentUp").gameObject.transform.position.y/2.0f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveOnePetals", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Starts the tens sequence. The sign slide calls MoveTenPetals by name, and that coroutine
	/// clears m_duringAnimation at its end.
	/// </summary>
	private void ClickTenJudge()
	{
		m_duringAnimation = true;
		// Uses the same target as the ones column: TransparentUp's x and half its y, this time
		// under m_ten.
		iTween.MoveTo(m_subSign.transform.Find("BlueTenSub").gameObject, iTween.Hash("x", m_ten.transform.Find("TransparentUp").gameObject.transform.position.x, "y", m_ten.transform.Find("TransparentUp").gameObject.transform.position.y/2.0f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveTenPetals", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Starts the hundreds sequence. The sign slide calls MoveHundredPetals by name, and that
	/// coroutine clears m_duringAnimation at its end.
	/// </summary>
	private void ClickHundredJudge()
	{
		m_duringAnimation = true;
		iTween.MoveTo(m_subSign.transform.Find("BlueHundredSub").gameObject, iTween.Hash("x", m_hundred.transform.Find("TransparentUp").gameObject.transform.position.x, "y", m_hundred.transform.Find("TransparentUp").gameObject.transform.position.y/2.0f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveHundredPetals", "onCompleteTarget", gameObject));
	}

}
