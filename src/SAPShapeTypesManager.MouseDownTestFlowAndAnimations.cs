/*
 * Runs the click-to-result flow of one shape test. A click handler marks the picked shape and
 * shows m_consult at its position, with its bar sized from m_tri.m_bottomLength. MoveConsult then
 * slides m_consult aside and turns input back on. Picking "Otherquadrilateral" runs
 * OtherQuadAnimation instead, which walks the shape past the slots of m_otherQuad and grades it by
 * m_tri.name. OtherQuadAnimation, CorrectAnimation and ErrorAnimation all end in Finish, which
 * reports success or failure to the base class, and NewTest destroys the per-test objects before
 * calling BuildSectionUI.
 */
using UnityEngine;
using System.Collections;

public partial class SAPShapeTypesManager : SectionManager
{
	/// <summary>
	/// Triangle click handler: at m_currentLevel 2 or above it works on m_randomTriangle, and below
	/// 2 on m_randomIsoOrEquilTriangle. Both branches run the same steps. The shape child is looked
	/// up by the string form of m_randomTriNum[m_currentTest], so m_currentTest must be a valid
	/// index and a child with that number as its name must exist.
	/// </summary>
	protected void MouseDown1(GameObject sender)
	{
		if (m_currentLevel >= 2)
		{
			// Only the z angle is set, so the whole group takes m_tri.m_rotateAngel and loses any
			// x or y rotation.
			m_randomTriangle.transform.localEulerAngles = new Vector3(0f, 0f, m_tri.m_rotateAngel);
			// Hides the sprite on the first child of the chosen shape and shows its "White" child
			// in its place; the later animations move and recolour that "White" object.
			m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject.SetActive(true);
			
			m_consult.SetActive(true);
			m_consult.transform.position = m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).position;
			
			// Bar x scale is m_tri.m_bottomLength divided by the width of bar "1" on
			// m_consultPrefab, times 7.01. The width is read from the prefab rather than the
			// instance being scaled, so the divisor is not the value this line changes. For
			// example, a length of 2 and a width of 1 give an x scale of 14.02.
			m_consult.transform.Find("Square").Find("1").localScale = new Vector3((m_tri.m_bottomLength / m_consultPrefab.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x) * 7.01f, 1f, 1f);
			
			// Moves piece "2" to piece 1's x plus piece 1's rendered width, after scaling, keeping
			// piece 2's y and setting z to 0. For example, with piece 1 at x = -1 and width 3,
			// piece 2 lands at x = 2.
			m_consult.transform.Find("Square").Find("2").position = new Vector3((m_consult.transform.Find("Square").Find("1").position.x + m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x), m_consult.transform.Find("Square").Find("2").position.y, 0f);
		}
		else
		{
			m_randomIsoOrEquilTriangle.transform.localEulerAngles = new Vector3(0f, 0f, m_tri.m_rotateAngel);
			m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject.SetActive(true);
			
			m_consult.SetActive(true);
			m_consult.transform.position = m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).position;
			
			m_consult.transform.Find("Square").Find("1").localScale = new Vector3((m_tri.m_bottomLength / m_consultPrefab.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x) * 7.01f, 1f, 1f);
			
			m_consult.transform.Find("Square").Find("2").position = new Vector3((m_consult.transform.Find("Square").Find("1").position.x + m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x), m_consult.transform.Find("Square").Find("2").position.y, 0f);
		}
		StartCoroutine(MoveConsult(sender));
	}
	
	/// <summary>
	/// Quadrilateral click handler. It uses m_randomQuadrilateral and
	/// m_randomQuadNum[m_currentTest] the same way MouseDown1 uses the triangle fields. The
	/// sender's name picks the path: "Otherquadrilateral" leads to OtherQuadAnimation, and any
	/// other name leads to MoveConsult.
	/// </summary>
	protected void MouseDown(GameObject sender)
	{
		// The rotation is skipped for "Otherquadrilateral", which leaves the shape at its current
		// angle for the slot walk.
		if (sender.name != "Otherquadrilateral")
		{
			m_randomQuadrilateral.transform.localEulerAngles = new Vector3(0f, 0f, m_tri.m_rotateAngel);
		}
		
		m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject.SetActive(true);
		
		m_consult.SetActive(true);
		m_consult.transform.position = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).position;
		
		m_consult.transform.Find("Square").Find("1").localScale = new Vector3((m_tri.m_bottomLength / m_consultPrefab.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x) * 7.01f, 1f, 1f);

		m_consult.transform.Find("Square").Find("2").position = new Vector3((m_consult.transform.Find("Square").Find("1").position.x + m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x), m_consult.transform.Find("Square").Find("2").position.y, 0f);
		
		if (sender.name == "Otherquadrilateral")
		{
			// On this path m_consult is sized and then hidden at once, and the slot panel
			// background of m_otherQuad is shown instead.
			m_otherQuad.transform.Find("Bg").gameObject.SetActive(true);
			m_consult.SetActive(false);
			
			// Turns the confirm button off and clears m_iosClick before the animation starts.
			ChangeiOSConfirmButton(false);
			
			m_iosClick = null;
			
			StartCoroutine(OtherQuadAnimation());
		}
		else
		{
			StartCoroutine(MoveConsult(sender));
		}
	}
	
	/// <summary>
	/// Waits 0.5 s, then tweens m_consult to world x 2, y -2 over 0.5 s. The second wait of 0.55 s
	/// gives the tween time to finish before input comes back.
	/// </summary>
	private IEnumerator MoveConsult(GameObject m_sender)
	{
		yield return new WaitForSeconds(0.5f);
		
		iTween.MoveTo(m_consult, iTween.Hash("x", 2, "y", -2, "time", 0.5f, "EaseType", "linear"));
		
		yield return new WaitForSeconds(0.5f + 0.05f);
		
		// Below level 2 it activates m_quadrilateral, otherwise m_triangle.
		if (m_currentLevel < 2)
		{
			m_quadrilateral.SetActive(true);
		}
		else
		{
			m_triangle.SetActive(true);
		}
		
		// Sets the shared flags: m_controlUpdate on, and m_controlRodo and m_duringAnimation off.
		// m_description takes the clicked object's name, and the background collider and confirm
		// button are turned back on.
		m_controlUpdate = true;
		
		m_controlRodo = false;
		
		m_duringAnimation = false;
		
		m_description = m_sender.name;
		
		m_bgCollider.SetActive(true);
		
		ChangeiOSConfirmButton(true);
	}
	
	/// <summary>
	/// Marks the current test as not correct and rebuilds it via NewTest. Finish is not called, so
	/// m_currentTest stays the same.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Destroys every object built for the previous test, resets m_index and m_clickIndex to 0, and
	/// calls BuildSectionUI. Unity's Destroy takes effect at the end of the frame, so the old
	/// objects still exist while BuildSectionUI runs.
	/// </summary>
	protected override void NewTest()
	{	
		Destroy(m_bgCollider);
		Destroy(m_choiceBorder);
		Destroy(m_choiceAngleIsoOrEquil);
		
		Destroy(m_randomQuadrilateral);
		Destroy(m_consult);
		Destroy(m_otherQuad);
		Destroy(m_tempQuad);
		
		Destroy(m_randomTriangle);
		Destroy(m_randomIsoOrEquilTriangle);
		
		m_index = 0;
		
		m_clickIndex = 0;
		
		BuildSectionUI();
		
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Forwards to the base implementation; Finish calls this method on its failure path.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// On success it advances m_currentTest before computing progress, so the next lookups use the
	/// next entry. Progress is computed in float to avoid integer division; for example, 2 of 10
	/// tests becomes 3 and gives 0.3. On failure m_currentTest is unchanged.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{	
			m_currentTest++;
			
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
	/// Waits 1 s and then calls base.OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		
		base.OnTestFinished();
	}
	
	/// <summary>
	/// After 0.5 s it creates "TempQuad" at m_randomQuadrilateral's position and moves the chosen
	/// shape under it. SetParent keeps world positions by default, so the shape does not jump, and
	/// the tweens below move and scale it apart from the rest of the group.
	/// </summary>
	private IEnumerator OtherQuadAnimation () {
		
		yield return new WaitForSeconds(0.5f);
		
		m_tempQuad =new GameObject("TempQuad");
		m_tempQuad.transform.position = m_randomQuadrilateral.transform.position;
		
		m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).SetParent(m_tempQuad.transform);
		
		// Any m_tri.name other than "Otherquadrilateral0" to "Otherquadrilateral5" counts as a
		// wrong choice for this button.
		if (m_tri.name != "Otherquadrilateral0" && m_tri.name != "Otherquadrilateral1" && m_tri.name != "Otherquadrilateral2" && m_tri.name != "Otherquadrilateral3" && m_tri.name != "Otherquadrilateral4" && m_tri.name != "Otherquadrilateral5")
		{
		
			// Each slot target is its "Bg" position shifted 2.5 to the left. The shape also scales
			// to 0.6 while it travels to slot 0.
			iTween.MoveTo(m_tempQuad, iTween.Hash("x", m_otherQuad.transform.Find("Bg").Find("0").Find("Bg").position.x - 2.5f, "y", m_otherQuad.transform.Find("Bg").Find("0").Find("Bg").position.y, "time", 0.5f, "EaseType", "linear"));
			iTween.ScaleTo(m_tempQuad, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "EaseType", "linear"));
			
			yield return  new WaitForSeconds (0.5f);
			
			// Visits slots 1 to 5 for 0.3 s each (1.5 s in all) without stopping, then turns
			// "White" red, drops the group to y = -5 and records a failure.
			for (int i=1 ; i< 6; i++)
			{
				iTween.MoveTo(m_tempQuad, iTween.Hash("x", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.x - 2.5f, "y", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.y, "time", 0.3f, "EaseType", "linear"));
				yield return  new WaitForSeconds (0.3f);
			}
			
			yield return  new WaitForSeconds (0.3f);
			
			m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = Color.red;
			
			iTween.MoveTo(m_tempQuad, iTween.Hash("y", -5f, "time", 0.5f, "EaseType", "linear"));
			
			yield return new WaitForSeconds(0.5f);
			
			m_currentTestIsCorrect = false;
			
			// The beacon goes to the x of "White" plus 0.5, with y and z at 0.
			p_beaconMiddle.transform.position = new Vector3(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").position.x + 0.5f, 0f, 0f);
			
			Finish();
		}
		else
		{
			// Correct choice: the shape first goes to slot 0, as in the wrong branch.
			iTween.MoveTo(m_tempQuad, iTween.Hash("x", m_otherQuad.transform.Find("Bg").Find("0").Find("Bg").position.x - 2.5f, "y", m_otherQuad.transform.Find("Bg").Find("0").Find("Bg").position.y, "time", 0.5f, "EaseType", "linear"));
			iTween.ScaleTo(m_tempQuad, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "EaseType", "linear"));
			
			yield return new WaitForSeconds(0.5f);
			
			// For "OtherquadrilateralN" the group steps through slots 1 to N, then "White" moves
			// onto slot N and fades to alpha 0. For example, "Otherquadrilateral3" loops i = 1, 2,
			// 3 (0.9 s) and then docks in slot "3". N = 0 skips the stepping.
			if (m_tri.name == "Otherquadrilateral0")
			{
				iTween.MoveTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("position", m_otherQuad.transform.Find("Bg").Find("0").position, "time", 0.5f, "EaseType", "linear"));
				
				// The 0.1 s added to the 0.5 s tween lets the move finish before the fade starts.
				yield return new WaitForSeconds(0.5f + 0.1f);
				
				iTween.ColorTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(0.5f);
				
				m_currentTestIsCorrect = true;
				
				Finish();
			}
			else if (m_tri.name == "Otherquadrilateral1")
			{
				iTween.MoveTo(m_tempQuad, iTween.Hash("x", m_otherQuad.transform.Find("Bg").Find("1").Find("Bg").position.x - 2.5f, "y", m_otherQuad.transform.Find("Bg").Find("1").Find("Bg").position.y, "time", 0.3f, "EaseType", "linear"));
			
				yield return new WaitForSeconds(0.3f);
				
				iTween.MoveTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("position", m_otherQuad.transform.Find("Bg").Find("1").position, "time", 0.5f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(0.5f + 0.1f);
				
				iTween.ColorTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(0.5f);
				
				m_currentTestIsCorrect = true;
				
				Finish();
			}
			else if (m_tri.name == "Otherquadrilateral2")
			{
				for (int i=1 ; i<3; i++)
				{
					iTween.MoveTo(m_tempQuad, iTween.Hash("x", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.x - 2.5f, "y", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.y, "time", 0.3f, "EaseType", "linear"));
				
					yield return new WaitForSeconds(0.3f);
				}

				iTween.MoveTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("position", m_otherQuad.transform.Find("Bg").Find("2").position, "time", 0.5f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(0.5f + 0.1f);
				
				iTween.ColorTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(0.5f);
				
				m_currentTestIsCorrect = true;
				
				Finish();
			}
			else if (m_tri.name == "Otherquadrilateral3")
			{
				for (int i=1 ; i<4; i++)
				{
					iTween.MoveTo(m_tempQuad, iTween.Hash("x", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.x - 2.5f, "y", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.y, "time", 0.3f, "EaseType", "linear"));
				
					yield return new WaitForSeconds(0.3f);
				}

				iTween.MoveTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("position", m_otherQuad.transform.Find("Bg").Find("3").position, "time", 0.5f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(0.5f + 0.1f);
				
				iTween.ColorTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(0.5f);
				
				m_currentTestIsCorrect = true;
				
				Finish();
			}
			else if (m_tri.name == "Otherquadrilateral4")
			{
				for (int i=1 ; i<5; i++)
				{
					iTween.MoveTo(m_tempQuad, iTween.Hash("x", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.x - 2.5f, "y", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.y, "time", 0.3f, "EaseType", "linear"));
				
					yield return new WaitForSeconds(0.3f);
				}

				iTween.MoveTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("position", m_otherQuad.transform.Find("Bg").Find("4").position, "time", 0.5f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(0.5f + 0.1f);
				
				iTween.ColorTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(0.5f);
				
				m_currentTestIsCorrect = true;
				
				Finish();
			}
			else if (m_tri.name == "Otherquadrilateral5")
			{
				for (int i=1 ; i<6; i++)
				{
					iTween.MoveTo(m_tempQuad, iTween.Hash("x", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.x - 2.5f, "y", m_otherQuad.transform.Find("Bg").Find(i.ToString()).Find("Bg").position.y, "time", 0.3f, "EaseType", "linear"));
				
					yield return new WaitForSeconds(0.3f);
				}

				iTween.MoveTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("position", m_otherQuad.transform.Find("Bg").Find("5").position, "time", 0.5f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(0.5f + 0.1f);
				
				iTween.ColorTo(m_tempQuad.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(0.5f);
				
				m_currentTestIsCorrect = true;
				
				Finish();
			}
		}
	}
	
	/// <summary>
	/// Moves "White" to (2, -1.8), tints it with RGB 100, 60, 0 out of 255 and, 0.3 s later, puts
	/// the whole shape group under m_consult. The group is then inside m_consult when m_consult
	/// fades to alpha 0 over 0.5 s. After that the test is marked correct and Finish runs.
	/// </summary>
	private IEnumerator CorrectAnimation()
	{
		if (m_currentLevel < 2)
		{
			iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
			
			yield return new WaitForSeconds(0.5f);
			
			m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Color(100f / 255f, 60f / 255f, 0f, 1f);
			
			yield return new WaitForSeconds(0.3f);
			
			m_randomQuadrilateral.transform.SetParent(m_consult.transform);
		}
		else if (m_currentLevel >= 2)
		{
			iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
			
			yield return new WaitForSeconds(0.5f);
			
			m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Color(100f / 255f, 60f / 255f, 0f, 1f);
			
			yield return new WaitForSeconds(0.3f);
			
			m_randomTriangle.transform.SetParent(m_consult.transform);
		}
		else
		{
			iTween.MoveTo(m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
			
			yield return new WaitForSeconds(0.5f);
			
			m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = new Color(100f / 255f, 60f / 255f, 0f, 1f);
			
			yield return new WaitForSeconds(0.3f);
			
			m_randomIsoOrEquilTriangle.transform.SetParent(m_consult.transform);
		}
		iTween.ColorTo(m_consult, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
		
		yield return new WaitForSeconds(0.5f);
		
		m_currentTestIsCorrect = true;
		
		Finish();
	}
	
	/// <summary>
	/// Moves "White" to (2, -1.8), turns it red and drops it to y = -5.35 over 0.8 s. It then waits
	/// those 0.8 s, marks the test wrong and places p_beaconMiddle before calling Finish. The
	/// quadrilateral branch waits 0.55 s before recolouring, and the triangle branches wait 0.5 s.
	/// </summary>
	private IEnumerator ErrorAnimation()
	{
		if (m_currentLevel < 2)
		{
			iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
			
			yield return new WaitForSeconds(0.5f + 0.05f);
			
			m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = Color.red;
			
			iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("y", -5.35f, "time", 0.8f, "EaseType", "linear"));
		}
		else if (m_currentLevel >= 2)
		{
			iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
			
			yield return new WaitForSeconds(0.5f);

			m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = Color.red;
			
			iTween.MoveTo(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("y", -5.35f, "time", 0.8f, "EaseType", "linear"));
		}
		else
		{
			iTween.MoveTo(m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("x", 2, "y", -1.8f, "time", 0.5f, "EaseType", "linear"));
			
			yield return new WaitForSeconds(0.5f);
			
			m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").GetComponent<SpriteRenderer>().color = Color.red;
			
			iTween.MoveTo(m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").gameObject, iTween.Hash("y", -5.35f, "time", 0.8f, "EaseType", "linear"));
		}
		
		yield return new WaitForSeconds(0.8f);
		
		m_currentTestIsCorrect = false;
		
		// The beacon sits 0.5 to the right of "White", with y and z at 0. When m_tri.name is
		// "Obtuse" it moves a further 1.4 to the left; for example, "White" at x = 1.2 gives 1.7
		// normally and 0.3 for "Obtuse".
		if (m_currentLevel < 2)
		{
			p_beaconMiddle.transform.position = new Vector3(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").position.x + 0.5f, 0f, 0f);
		}
		else if (m_tri.name != "Obtuse")
		{
			if (m_currentLevel >= 2)
			{
				p_beaconMiddle.transform.position = new Vector3(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").position.x + 0.5f, 0f, 0f);
			}
			else
			{
				p_beaconMiddle.transform.position = new Vector3(m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").position.x + 0.5f, 0f, 0f);
			}
		}
		else
		{
			if (m_currentLevel >= 2)
			{
				p_beaconMiddle.transform.position = new Vector3(m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").position.x + 0.5f - 1.4f, 0f, 0f);
			}
			else
			{
				p_beaconMiddle.transform.position = new Vector3(m_randomIsoOrEquilTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).Find("White").position.x + 0.5f - 1.4f, 0f, 0f);
			}
		}
		
		Finish();
	}
 }
