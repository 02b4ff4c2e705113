/*
 * Animates place-value regrouping for a test screen, in which ten hundred-flowers or one hundred
 * ten-flowers are gathered into a new thousand figure, and resets or scores the test.
 * HundredToThousand and TenToThousand share one pattern: they spawn a thousand figure in the next
 * grid cell, tween the smaller pieces onto its slots, and then either commit the swap or show the
 * missing slots flashing red and undo it. Both coroutines share m_thousandPetals, the flower lists
 * and the on-screen counters. They finish by clearing m_controlRodo and m_duringAnimation, unless
 * the test has ended. NewTest tears down every spawned object before rebuilding the UI, and Finish
 * and WaitOnFailure report the result to the base SectionManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PPRPetalsRegroupingManager : SectionManager {

	/// <summary>
	/// Coroutine with two outcomes. With ten or more hundred-flowers, the last ten are merged into
	/// a new thousand figure. With fewer, the attempt is shown and then undone. Each tween step
	/// takes 0.5 seconds, and the yields that follow wait exactly that long before the objects are
	/// changed.
	/// </summary>
	private IEnumerator HundredToThousand()
	{
		// The check uses the current list size, so a hundred list of 13 commits and leaves 3
		// behind.
		if (m_hundredFlowersList.Count >= 10) 
		{
			// A new figure is created in both branches. In the failing branch it is only a
			// temporary preview that is destroyed again.
			m_thousandPetals = Instantiate (m_thousandPetalsPrefab);
			m_thousandPetals.transform.localScale = new Vector3 (0.2f, 0.2f, 0);
			// Thousand figures fill a grid three columns wide, using the count before adding as
			// the cell index. Index 4, for example, gives column 4 % 3 = 1 and row 4 / 3 = 1, so x
			// = -6.8 + width and y = 3.2 - height. An index of 0 gives (-6.8, 3.2), which matches
			// the else branch.
			if (m_thousandFlowersList.Count != 0)
				m_thousandPetals.transform.position = new Vector3 (-6.8f + m_thousandFlowersList.Count % 3 * m_thousandPetals.GetComponent<Renderer> ().bounds.size.x, 4f - m_thousandPetals.GetComponent<Renderer> ().bounds.size.y * (m_thousandFlowersList.Count / 3) - 0.8f, 0);
			else
				m_thousandPetals.transform.position = new Vector3 (-6.8f, 3.2f, 0);
			// The figure is added before the tweens start, so the "Thousand" counter set after the
			// wait already includes it.
			m_thousandFlowersList.Add (m_thousandPetals);

			// Walks the last ten hundred-flowers from the end of the list. The slot name is
			// Count-1-i, so the last flower goes to child "0" and the tenth from last goes to
			// child "9".
			for (int i = m_hundredFlowersList.Count - 1; i > m_hundredFlowersList.Count - 1 - 10; i--) 
			{
				iTween.MoveTo (m_hundredFlowersList [i], iTween.Hash ("x", m_thousandPetals.transform.Find ((m_hundredFlowersList.Count - 1 - i).ToString ()).position.x, "y", m_thousandPetals.transform.Find ((m_hundredFlowersList.Count - 1 - i).ToString ()).position.y, "time", 0.5f, "easeType", "linear"));
				iTween.RotateTo (m_hundredFlowersList [i], iTween.Hash ("z", m_thousandPetals.transform.Find ((m_hundredFlowersList.Count - 1 - i).ToString ()).eulerAngles.z,  "time", 0.5f, "easeType", "linear"));
				// The target scale is child "0"'s local scale times the figure's 0.2 scale, which
				// gives the size a slot shows on screen. Every slot is assumed to share child
				// "0"'s scale.
				iTween.ScaleTo (m_hundredFlowersList [i], iTween.Hash ("x", m_thousandPetals.transform.Find ("0").localScale.x * m_thousandPetals.transform.localScale.x, "y", m_thousandPetals.transform.Find ("0").localScale.y * m_thousandPetals.transform.localScale.y, "time", 0.5f, "easeType", "linear"));
				
			}
			// The wait matches the 0.5 second tween time, so the flowers are already in their
			// slots when they are destroyed.
			yield return new WaitForSeconds (0.5f);
			
			// Removes from the end of the list ten times. These are the same ten flowers that were
			// just tweened, and the earlier entries keep their order.
			for (int i = 0; i < 10; i++) 
			{
				Destroy (m_hundredFlowersList [m_hundredFlowersList.Count - 1]);
				m_hundredFlowersList.Remove (m_hundredFlowersList [m_hundredFlowersList.Count - 1]);
			}
			// Once its pieces are gone, the figure is sent behind other sprites and its finished
			// thousand artwork is switched on.
			m_thousandPetals.GetComponent<SpriteRenderer> ().sortingOrder = -1;
			m_thousandPetals.transform.Find ("ThousandFlower").gameObject.SetActive (true);
			// The counters show list sizes taken after the removal and the addition.
			m_greenGround.transform.Find ("Hundred").GetComponent<TextMesh>().text = m_hundredFlowersList.Count.ToString();
			m_greenGround.transform.Find ("Thousand").GetComponent<TextMesh>().text = m_thousandFlowersList.Count.ToString();

		}
		else 
		{
			// Shortfall path. It builds the same figure and adds it to the list so its grid
			// position is correct, then later destroys it and removes it from the list again.
			m_thousandPetals = Instantiate (m_thousandPetalsPrefab);
			m_thousandPetals.transform.localScale = new Vector3 (0.2f, 0.2f, 0);
			m_thousandPetals.GetComponent<SpriteRenderer> ().enabled = true;
			if (m_thousandFlowersList.Count != 0)
				m_thousandPetals.transform.position = new Vector3 (-6.8f + m_thousandFlowersList.Count % 3 * m_thousandPetals.GetComponent<Renderer> ().bounds.size.x, 4f - m_thousandPetals.GetComponent<Renderer> ().bounds.size.y * (m_thousandFlowersList.Count / 3) - 0.8f, 0);
			else
				m_thousandPetals.transform.position = new Vector3 (-6.8f, 3.2f, 0);
			m_thousandFlowersList.Add (m_thousandPetals);

			// Records each hundred-flower's position, local rotation and scale, so it can be
			// returned exactly to where it was after the preview.
			Vector3[] m_tempOnePetalPos= new Vector3[m_hundredFlowersList.Count];
			Vector3[] m_tempOnePetalEul = new Vector3[m_hundredFlowersList.Count];
			Vector3[] m_tempOnePetalScale = new Vector3[m_hundredFlowersList.Count];
			for (int i = 0; i < m_hundredFlowersList.Count; i++) 
			{
				m_tempOnePetalPos[i] = m_hundredFlowersList [i].transform.position;
				m_tempOnePetalEul[i] = m_hundredFlowersList [i].transform.localEulerAngles;
				m_tempOnePetalScale[i] = m_hundredFlowersList [i].transform.localScale;

			}

			// In this branch flower i goes to slot i in list order. With 7 flowers, for example,
			// slots 0 to 6 are filled and slots 7 to 9 stay empty.
			for (int i = 0; i < m_hundredFlowersList.Count;i++) 
			{
				iTween.MoveTo (m_hundredFlowersList [i], iTween.Hash ("x", m_thousandPetals.transform.Find (i.ToString ()).position.x, "y", m_thousandPetals.transform.Find (i.ToString ()).position.y, "time", 0.5f, "easeType", "linear"));
				iTween.RotateTo (m_hundredFlowersList [i], iTween.Hash ("z", m_thousandPetals.transform.Find (i.ToString ()).eulerAngles.z, "time", 0.5f, "easeType", "linear"));
				iTween.ScaleTo (m_hundredFlowersList [i], iTween.Hash ("x", m_thousandPetals.transform.Find ("0").localScale.x * m_thousandPetals.transform.localScale.x, "y", m_thousandPetals.transform.Find ("0").localScale.y * m_thousandPetals.transform.localScale.y, "time", 0.5f, "easeType", "linear"));
			}
			yield return new WaitForSeconds (0.5f);

			m_thousandPetals.GetComponent<SpriteRenderer> ().enabled = true;
			// Marks the empty slots, from Count up to 9, by turning on their ten "Red" children.
			// If the count is 0, all ten slots are marked.
			for (int i = m_hundredFlowersList.Count; i <10; i++) 
			{
				for (int j = 0; j < 10; j++ ) 
				{
					m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find(j.ToString()).gameObject.SetActive (true);
				}
			}
			// The markers are switched on and off three times with 0.1 second pauses between the
			// steps, and they are left off at the end.
			yield return new WaitForSeconds (0.1f);
			for (int i = m_hundredFlowersList.Count; i <10; i++) 
			{
				for (int j = 0; j < 10; j++ ) 
				{
					m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find(j.ToString()).gameObject.SetActive (false);
				}
			}
			yield return new WaitForSeconds (0.1f);

			for (int i = m_hundredFlowersList.Count; i <10; i++) 
			{
				for (int j = 0; j < 10; j++ ) 
				{
					m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find(j.ToString()).gameObject.SetActive (true);
				}
			}
			yield return new WaitForSeconds (0.1f);
			for (int i = m_hundredFlowersList.Count; i <10; i++) 
			{
				for (int j = 0; j < 10; j++ ) 
				{
					m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find(j.ToString()).gameObject.SetActive (false);
				}
			}
			yield return new WaitForSeconds (0.1f);
			for (int i = m_hundredFlowersList.Count; i <10; i++) 
			{
				for (int j = 0; j < 10; j++ ) 
				{
					m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find(j.ToString()).gameObject.SetActive (true);
				}
			}
			yield return new WaitForSeconds (0.1f);
			for (int i = m_hundredFlowersList.Count; i <10; i++) 
			{
				for (int j = 0; j < 10; j++ ) 
				{
					m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find(j.ToString()).gameObject.SetActive (false);
				}
			}


			// Tweens each flower back to its recorded transform, with index i matching its own
			// snapshot.
			for (int i = 0; i < m_hundredFlowersList.Count;i++) 
			{

				iTween.MoveTo (m_hundredFlowersList [i], iTween.Hash ("x", m_tempOnePetalPos [i].x, "y", m_tempOnePetalPos [i].y, "time", 0.5f, "easeType", "linear"));
				iTween.RotateTo (m_hundredFlowersList [i], iTween.Hash ("z", m_tempOnePetalEul[i].z, "time", 0.5f, "easeType", "linear"));
				iTween.ScaleTo (m_hundredFlowersList [i], iTween.Hash ("x", m_tempOnePetalScale[i].x, "y", m_tempOnePetalScale[i].y, "time", 0.5f, "easeType", "linear"));
			}
			// Only the figure is destroyed here. The flowers are separate objects, so their return
			// tweens carry on.
			Destroy(m_thousandPetals);
			// Drops the entry added above, which leaves the thousand list as it was before the
			// attempt.
			m_thousandFlowersList.Remove (m_thousandFlowersList [m_thousandFlowersList.Count - 1]);

		}
		// Controls are released only when m_testEnded is false, and on level 1 only while arrows remain
		// past m_tempIndex.
		if ((m_currentLevel == 1 && m_tempIndex < m_arrowList.Count) || m_currentLevel != 1) 
		{
			// Releasing these flags lets the player act again. When the test has ended they stay
			// set.
			if (!m_testEnded) 
			{
				m_controlRodo = false;
				m_duringAnimation = false;
			}
		}
	}





	/// <summary>
	/// Same flow as HundredToThousand, but one step lower. Ten-flowers are placed two levels deep,
	/// on slot i/Colour/Flower j, so a thousand figure takes 100 of them.
	/// </summary>
	private IEnumerator TenToThousand()
	{
		if (m_tenFlowerList.Count >= 100) 
		{
			m_thousandPetals = Instantiate (m_thousandPetalsPrefab);
			m_thousandPetals.transform.localScale = new Vector3 (0.2f, 0.2f, 0);
			if (m_thousandFlowersList.Count != 0)
				m_thousandPetals.transform.position = new Vector3 (-6.8f + m_thousandFlowersList.Count % 3 * m_thousandPetals.GetComponent<Renderer> ().bounds.size.x, 4f - m_thousandPetals.GetComponent<Renderer> ().bounds.size.y * (m_thousandFlowersList.Count / 3) - 0.8f, 0);
			else
				m_thousandPetals.transform.position = new Vector3 (-6.8f, 3.2f, 0);
			m_thousandFlowersList.Add (m_thousandPetals);

			// k counts down from the last ten-flower while slot i and flower j count up, so index
			// Count-1 lands on 0/Flower0 and index Count-100 lands on 9/Flower9.
			int k = m_tenFlowerList.Count - 1;
			for (int i = 0; i < 10; i++) 
			{
				for (int j = 0; j < 10; j++) 
				{
					iTween.MoveTo (m_tenFlowerList [k], iTween.Hash ("x", m_thousandPetals.transform.Find (i.ToString ()).Find ("Colour").Find ("Flower" + j.ToString ()).position.x, "y", m_thousandPetals.transform.Find (i.ToString ()).Find ("Colour").Find ("Flower" + j.ToString ()).position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_tenFlowerList [k], iTween.Hash ("z", m_thousandPetals.transform.Find (i.ToString ()).Find ("Colour").Find ("Flower" + j.ToString ()).eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					// The target scale multiplies every scale on the path down to the flower: the
					// figure, child "0", "0/Colour" and the target flower itself. Child "0" stands
					// in for the scale of every slot.
					iTween.ScaleTo (m_tenFlowerList [k], iTween.Hash ("x", m_thousandPetals.transform.localScale.x*m_thousandPetals.transform.Find ("0").localScale.x*m_thousandPetals.transform.Find ("0").Find("Colour").localScale.x * m_thousandPetals.transform.Find (i.ToString ()).Find ("Colour").Find ("Flower" + j.ToString ()).localScale.x
						, "y", m_thousandPetals.transform.localScale.y*m_thousandPetals.transform.Find ("0").localScale.y*m_thousandPetals.transform.Find ("0").Find("Colour").localScale.y * m_thousandPetals.transform.Find (i.ToString ()).Find ("Colour").Find ("Flower" + j.ToString ()).localScale.y
						, "time", 0.5f, "easeType", "linear"));
				    k--;
				}
			}
			yield return new WaitForSeconds (0.5f);
			
			// Destroys and removes the last 100 entries, which are the ones tweened above.
			for (int i = 0; i < 100; i++) 
			{
				Destroy (m_tenFlowerList [m_tenFlowerList.Count - 1]);
				m_tenFlowerList.Remove (m_tenFlowerList [m_tenFlowerList.Count - 1]);
			}
			m_thousandPetals.GetComponent<SpriteRenderer> ().sortingOrder = -1;
			m_thousandPetals.transform.Find ("ThousandFlower").gameObject.SetActive (true);
			m_greenGround.transform.Find ("Ten").GetComponent<TextMesh>().text = m_tenFlowerList.Count.ToString();
			m_greenGround.transform.Find ("Thousand").GetComponent<TextMesh>().text = m_thousandFlowersList.Count.ToString();
		}
		else 
		{
			m_thousandPetals = Instantiate (m_thousandPetalsPrefab);
			m_thousandPetals.transform.localScale = new Vector3 (0.2f, 0.2f, 0);
			if (m_thousandFlowersList.Count != 0)
				m_thousandPetals.transform.position = new Vector3 (-6.8f + m_thousandFlowersList.Count % 3 * m_thousandPetals.GetComponent<Renderer> ().bounds.size.x, 4f - m_thousandPetals.GetComponent<Renderer> ().bounds.size.y * (m_thousandFlowersList.Count / 3) - 0.8f, 0);
			else
				m_thousandPetals.transform.position = new Vector3 (-6.8f, 3.2f, 0);
			m_thousandFlowersList.Add (m_thousandPetals);


			// Snapshot for the undo path. Rotation is read here from world eulerAngles.
			Vector3[] m_tempOnePetalPos= new Vector3[m_tenFlowerList.Count];
			Vector3[] m_tempOnePetalScale = new Vector3[m_tenFlowerList.Count];
			Vector3[] m_tempOnePetalEulerAngles = new Vector3[m_tenFlowerList.Count];
			for (int i = 0; i < m_tenFlowerList.Count; i++)
			{
				m_tempOnePetalPos[i] = m_tenFlowerList [i].transform.position;
				m_tempOnePetalScale[i] = m_tenFlowerList [i].transform.localScale;
				m_tempOnePetalEulerAngles[i] = m_tenFlowerList [i].transform.eulerAngles;
			}
			// Fills the figure in reverse list order. Step i moves flower Count-1-i to slot i/10,
			// flower i%10. With 23 flowers, for example, slots 0 and 1 are filled and slot 2 gets
			// flowers 0 to 2.
			for (int i = 0; i < m_tenFlowerList.Count; i++) 
			{
				
				iTween.MoveTo (m_tenFlowerList [m_tenFlowerList.Count-1-i], iTween.Hash ("x", m_thousandPetals.transform.Find ((i/10).ToString()).Find ("Colour").Find ("Flower" + (i%10).ToString ()).position.x, "y", m_thousandPetals.transform.Find ((i/10).ToString()).Find ("Colour").Find ("Flower" + (i%10).ToString ()).position.y, "time", 0.5f, "easeType", "linear"));
				iTween.RotateTo (m_tenFlowerList [m_tenFlowerList.Count-1-i], iTween.Hash ("z", m_thousandPetals.transform.Find ((i/10).ToString()).Find ("Colour").Find ("Flower" + (i%10).ToString ()).eulerAngles.z, "time", 0.5f, "easeType", "linear"));
				iTween.ScaleTo (m_tenFlowerList [m_tenFlowerList.Count-1-i], iTween.Hash ("x", m_thousandPetals.transform.localScale.x*m_thousandPetals.transform.Find ("0").localScale.x*m_thousandPetals.transform.Find ("0").Find("Colour").localScale.x * m_thousandPetals.transform.Find ((i/10).ToString()).Find ("Colour").Find ("Flower" + (i%10).ToString ()).localScale.x
					, "y", m_thousandPetals.transform.localScale.y*m_thousandPetals.transform.Find ("0").localScale.y*m_thousandPetals.transform.Find ("0").Find("Colour").localScale.y * m_thousandPetals.transform.Find ((i/10).ToString()).Find ("Colour").Find ("Flower" + (i%10).ToString ()).localScale.y
					, "time", 0.5f, "easeType", "linear"));
			}
			yield return new WaitForSeconds (0.5f);
			m_thousandPetals.GetComponent<SpriteRenderer> ().enabled = true;
			// Marks every flower position from Count to 99 in red. Slot Count/10 is partly marked
			// from index Count%10 onward, and the later slots are fully marked. With 47 flowers,
			// slot 4 is marked for 7 to 9 and slots 5 to 9 fully, which makes 53 markers, equal to
			// 100 - 47.
			for (int i = (m_tenFlowerList.Count / 10); i < 10; i++) 
			{
				// When Count is a multiple of ten, the partial slot starts at 0 and is handled by
				// the full-slot branch instead. The result is the same.
				if (i == (m_tenFlowerList.Count / 10) && m_tenFlowerList.Count % 10 != 0) 
				{
					for (int j = m_tenFlowerList.Count % 10; j < 10; j++) 
					{
						m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find (j.ToString ()).gameObject.SetActive (true);
					}
				}
				else 
				{
					for (int j = 0; j < 10; j++) 
					{
						m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find (j.ToString ()).gameObject.SetActive (true);
					}
				}

			}
			// Blink sequence: on, off, on, off, on, off, with 0.1 second pauses between the steps.
			yield return new WaitForSeconds (0.1f);
			for (int i = (m_tenFlowerList.Count / 10); i < 10; i++) 
			{
				if (i == (m_tenFlowerList.Count / 10) && m_tenFlowerList.Count % 10 != 0) 
				{
					for (int j = m_tenFlowerList.Count % 10; j < 10; j++) 
					{
						m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find (j.ToString ()).gameObject.SetActive (false);
					}
				}
				else 
				{
					for (int j = 0; j < 10; j++) 
					{
						m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find (j.ToString ()).gameObject.SetActive (false);
					}
				}

			}
			yield return new WaitForSeconds (0.1f);

			for (int i = (m_tenFlowerList.Count / 10); i < 10; i++) 
			{
				if (i == (m_tenFlowerList.Count / 10) && m_tenFlowerList.Count % 10 != 0) 
				{
					for (int j = m_tenFlowerList.Count % 10; j < 10; j++) 
					{
						m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find (j.ToString ()).gameObject.SetActive (true);
					}
				}
				else 
				{
					for (int j = 0; j < 10; j++) 
					{
						m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find (j.ToString ()).gameObject.SetActive (true);
					}
				}

			}
			yield return new WaitForSeconds (0.1f);
			for (int i = (m_tenFlowerList.Count / 10); i < 10; i++) 
			{
				if (i == (m_tenFlowerList.Count / 10) && m_tenFlowerList.Count % 10 != 0) 
				{
					for (int j = m_tenFlowerList.Count % 10; j < 10; j++) 
					{
						m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find (j.ToString ()).gameObject.SetActive (false);
					}
				}
				else 
				{
					for (int j = 0; j < 10; j++) 
					{
						m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find (j.ToString ()).gameObject.SetActive (false);
					}
				}

			}
			yield return new WaitForSeconds (0.1f);
			for (int i = (m_tenFlowerList.Count / 10); i < 10; i++) 
			{
				if (i == (m_tenFlowerList.Count / 10) && m_tenFlowerList.Count % 10 != 0) 
				{
					for (int j = m_tenFlowerList.Count % 10; j < 10; j++) 
					{
						m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find (j.ToString ()).gameObject.SetActive (true);
					}
				}
				else 
				{
					for (int j = 0; j < 10; j++) 
					{
						m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find (j.ToString ()).gameObject.SetActive (true);
					}
				}

			}
			yield return new WaitForSeconds (0.1f);
			for (int i = (m_tenFlowerList.Count / 10); i < 10; i++) 
			{
				if (i == (m_tenFlowerList.Count / 10) && m_tenFlowerList.Count % 10 != 0) 
				{
					for (int j = m_tenFlowerList.Count % 10; j < 10; j++) 
					{
						m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find (j.ToString ()).gameObject.SetActive (false);
					}
				}
				else 
				{
					for (int j = 0; j < 10; j++) 
					{
						m_thousandPetals.transform.Find (i.ToString ()).Find ("Red").Find (j.ToString ()).gameObject.SetActive (false);
					}
				}

			}



			// Index i is paired with its own snapshot, so each ten-flower goes back to where it
			// started, even though it was placed in reverse order.
			for (int i = 0; i < m_tenFlowerList.Count;i++) 
			{
				iTween.MoveTo (m_tenFlowerList [i], iTween.Hash ("x", m_tempOnePetalPos [i].x, "y", m_tempOnePetalPos [i].y, "time", 0.5f, "easeType", "linear"));
				iTween.RotateTo (m_tenFlowerList [i], iTween.Hash ("z", m_tempOnePetalEulerAngles[i].z, "time", 0.5f, "easeType", "linear"));
				iTween.ScaleTo (m_tenFlowerList [i], iTween.Hash ("x", m_tempOnePetalScale[i].x, "y", m_tempOnePetalScale[i].y, "time", 0.5f, "easeType", "linear"));
			}
			// Removing the temporary figure and its list entry undoes the attempt, so the
			// ten-flower count stays the same.
			Destroy (m_thousandPetals);
			m_thousandFlowersList.Remove (m_thousandFlowersList [m_thousandFlowersList.Count - 1]);
		}

		// Same release rule as at the end of HundredToThousand.
		if ((m_currentLevel == 1 && m_tempIndex < m_arrowList.Count) || m_currentLevel != 1) 
		{
			if (!m_testEnded) 
			{
				m_controlRodo = false;
				m_duringAnimation = false;
			}
		}
	}







	/// <summary>
	/// Marks the current test as failed before rebuilding it, so that state is cleared ahead of the
	/// next result.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Resets the screen. Every spawned object is destroyed, the lists are emptied, the UI is
	/// rebuilt and the interaction flags are cleared.
	/// </summary>
	protected override void NewTest()
	{

		Destroy (m_greenGround);
		Destroy(m_rabbitGround);

		Destroy(m_randomNum);
		Destroy(m_thousandArrowFromTen);
		Destroy(m_thousandArrowFromHundred);
		Destroy (m_hundredArrow);
		Destroy (m_tenArrow);
		Destroy (m_oneArrow);
		Destroy (m_figureButton);

		// This uses Unity's object truth test, which is false when the field is unassigned or
		// already destroyed.
		if (m_thousandPetals) 
		{
			Destroy (m_thousandPetals);
		}
			
		// Each object must be destroyed through its list entry before Clear runs below, because
		// after that the references are gone.
		for (int i = 0; i < m_thousandFlowersList.Count; i++) 
		{
			Destroy (m_thousandFlowersList [i]);
		}
		for (int i = 0; i < m_hundredFlowersList.Count; i++) 
		{
			Destroy (m_hundredFlowersList [i]);
		}
		for (int i = 0; i < m_tenFlowerList.Count; i++) 
		{
			Destroy (m_tenFlowerList [i]);
		}
		for (int i = 0; i < m_onePetalList.Count; i++) 
		{
			Destroy (m_onePetalList [i]);
		}
		for (int i = 0; i < m_arrowList.Count; i++) 
		{
			Destroy (m_arrowList [i]);
		}

		// The lists are cleared before BuildSectionUI runs, so they are empty when it is called.
		m_thousandFlowersList.Clear ();
		m_hundredFlowersList.Clear ();
		m_tenFlowerList.Clear ();
		m_onePetalList.Clear ();
		m_arrowList.Clear ();
		BuildSectionUI ();
		// The flags are reset after the rebuild, so the new test starts with input enabled, the
		// index at 0 and the ended state cleared.
		m_duringAnimation = false;
		m_tempIndex = 0;
		m_figureClickNum = 0;
		m_controlArrow = false;
		m_controlRodo = false;
		m_testEnded = false;
	}
	
	/// <summary>
	/// Forwards to the SectionManager implementation of the failure update.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Reports the result of the current test. Only a correct test moves m_currentTest forward and
	/// advances the status bar.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect == true)
		{
			m_currentTest++;
			
			// The fraction of tests completed. m_maxTest is turned into a float by parsing its
			// string form. With 3 done out of 10, for example, the bar value is 0.3.
			float statusBarPercentage = (float)m_currentTest/(float.Parse(m_maxTest.ToString()));
			
			base.UpdatePlayerOnSuccess();
			
			base.UpdateStatusBarOnSuccess(statusBarPercentage);
		}
		
		else
		{
			// The failure path leaves m_currentTest unchanged, so the same step is counted again
			// next time.
			UpdatePlayerOnFailure();				

			base.UpdateStatusBarOnFailure();					
		}
	}

	
	
	/// <summary>
	/// Coroutine that waits one second before handing control back to the base class's end-of-test
	/// handling.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds( 1f );
		
		base.OnTestFinished();

	}

}
