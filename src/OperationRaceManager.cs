/*
 * Handles press-and-release input for a puzzle in which the player picks objects whose names start
 * with a letter from a to f, and then checks the order in which two operator symbols were chosen.
 * MouseActions filters input and sends it either to the tablet path in iOSMouseActions or to the
 * inline desktop path; both call MouseDown on "down" and MouseUp on "up". MouseUp removes drawn
 * lines, restores the colliders and sprites that MouseDown changed, and starts DetectionSymbol2 or
 * DetectionSymbol3. DetectionSymbol2 compares the symbols' sorting orders against -10, builds an
 * equation row of text, and ends in PassTrouble or Failing. m_duringAnimation, m_targetObj and
 * m_pressedObj are shared by all these paths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public partial class OperationRaceManager : SectionManager {
	/// <summary>
	/// Clears m_currentTestIsCorrect before calling NewTest, so the redone test does not start out
	/// marked correct.
	/// </summary>
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

    /// <summary>
    /// Tablet path. m_targetObj follows any sender except the confirm button, so that button does not
    /// replace the current target.
    /// </summary>
    void iOSMouseActions( GameObject sender, string eventString ) {
        // Keep track of which gameObject this manager should respond to
        if (sender != p_iOSConfirmButton ) { 
			
            m_targetObj = sender;
        }

		// Substring(0,1) needs a sender name at least one character long, because the first letter
		// decides whether the object takes part in the press logic.
		string name1 = sender.name;
		string name2 = name1.Substring(0,1);
		if ( name2 == "a" || name2 == "b" ||  name2 == "c" || name2 == "d" || name2 == "e" || name2 == "f" ) 
		{
			if (eventString == "down") 
            {

                m_targetObj = sender;

				MouseDown (m_targetObj);

                // m_pressedObj keeps the object that was pressed, so that "up" releases that object even
                // when it fires over a different one.
                m_pressedObj = m_targetObj;
			}
			
			if (eventString == "up") 
            {  

                MouseUp (m_pressedObj);
				
				// The reset runs before the detection coroutine that MouseUp started sets
				// m_duringAnimation again, because that coroutine first waits 0.1 s.
				m_duringAnimation = false;
			}
			
			// Leaving the pressed object clears m_pressedObj. A later "up" then calls MouseUp with null.
			if (eventString == "exit" && sender == m_pressedObj) 
            {
				m_pressedObj = null; 
			}
		}
    }

	/// <summary>
	/// While m_duringAnimation is true, every event is dropped before the base class sees it.
	/// p_blocked is checked only after the base call, so the base handling still runs when the
	/// section is blocked.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation) return;

		base.MouseActions(sender, eventString);

		if (p_blocked) return;

		// Redo does not return here, so the same event goes on through the status-bar check and
		// the name filter below.
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		} 

		// Objects parented directly to the status bar never reach the press logic.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		if (ResourceManager.Instance.isTablet)
		{
            iOSMouseActions( sender, eventString );
        }
		
		else
		{
			// Unlike the tablet path, m_targetObj changes only on "down", and an "exit" leaves
			// m_pressedObj as it is.
			string name1 = sender.name;
			string name2 = name1.Substring(0,1);
			if ( name2 == "a" || name2 == "b" ||  name2 == "c" || name2 == "d" || name2 == "e" || name2 == "f" ) 
			{
				if (eventString == "down") 
                {
					m_targetObj = sender;
					
					MouseDown  ( m_targetObj );
					
                    m_pressedObj = m_targetObj;
				}
			
				if (eventString == "up") 
                {  

					MouseUp( m_pressedObj );
					
					m_duringAnimation = false;
				}
				
				else if (eventString == "exit") 
                {
				}
			}
		}
	}	
	private void MouseEnter(GameObject gameobj)
	{
	
	}

	/// <summary>
	/// Turns off every graph's child-0 BoxCollider2D and then turns the pressed object's collider
	/// back on, so it is the only one that can be hit while the press lasts. The pressed object
	/// must have a BoxCollider2D and a parent with at least two children.
	/// </summary>
	private void MouseDown(GameObject gameobj)
	{
		m_down = true;

		for (int n = 0; n < m_listGraph.Count; n ++)
		{
			if(m_listGraph[n].transform.GetChild(0).GetComponent<BoxCollider2D>() != null)
					m_listGraph[n].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
		}
        gameobj.GetComponent<BoxCollider2D>().enabled = true;

		// Hides the sprite at child index 1 of the pressed object's parent; MouseUp turns all of
		// these back on.
		gameobj.transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
	}

	/// <summary>
	/// The gameobj argument is never read in this body, so the null that the tablet path can pass
	/// after an "exit" reaches no member access.
	/// </summary>
	private void MouseUp(GameObject gameobj)
	{
		m_down = false;
		// Empties the start and stop point lists and destroys the Vectrosity lines in ListLines.
		m_listvecStart.Clear();
		m_listvecStop.Clear();

		for(int n = 0;n < ListLines.Count; n ++)
		{
			VectorLine.Destroy (ListLines);
		}
		ListLines.Clear();



		// m_targetObj is passed here, not the argument; on tablet the two can differ after an exit.
		MouseUpReturn(m_targetObj);

		// Undoes MouseDown for every graph: the child-1 sprites show again and the child-0
		// colliders that exist are re-enabled.
		for (int n = 0; n < m_listGraph.Count; n ++)
		{
			m_listGraph[n].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			if(m_listGraph[n].transform.GetChild(0).GetComponent<BoxCollider2D>() != null)
					m_listGraph[n].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
		}

		// Levels 0 to 2 use the two-symbol check; level 3 and above use DetectionSymbol3.
		if (m_currentLevel < 3) 
		{
			StartCoroutine(DetectionSymbol2());
		} 
		else 
		{
			StartCoroutine(DetectionSymbol3());
		}
	}

	/// <summary>
	/// Creates the text at vec1, waits 0.1 s, and then tweens m_listTextH[a1] to vec1.y and scale
	/// 1. The tween targets the list entry by index, not the new object, so a1 must match the
	/// position that entry holds in m_listTextH.
	/// </summary>
	IEnumerator FactorCountNumber(int a, Vector2 vec1, int a1)
	{
		InitTextNumber(a + string.Empty, vec1);
		
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(m_listTextH[a1].gameObject, iTween.Hash("y", vec1.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(m_listTextH[a1].gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// Does the same as FactorCountNumber, but creates the entry with InitTextNumber1 from the int
	/// symbol code c.
	/// </summary>
	IEnumerator FactorCountSymbol(int c, Vector2 vec2, int b1)
	{
		InitTextNumber1(c, vec2);
		
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(m_listTextH[b1].gameObject, iTween.Hash("y", vec2.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(m_listTextH[b1].gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// For test t, reads the symbol codes a and b from m_listtopicgraph[2t] and [2t+1] and the
	/// three numbers from m_listtopiccount[3t..3t+2]; for example, t=1 reads graph indices 2 and 3
	/// and count indices 3, 4 and 5. n and n1 are the sorting orders of the two symbols, and each
	/// is compared with -10.
	/// </summary>
	IEnumerator DetectionSymbol2()
	{
		int n = m_listSymbolGraph1[0].GetComponent<SpriteRenderer>().sortingOrder;
		int n1 = m_listSymbolGraph1[1].GetComponent<SpriteRenderer>().sortingOrder;
		
		int a = m_listtopicgraph[m_currentTest * 2];
		int b = m_listtopicgraph[m_currentTest * 2 + 1];

		int n2 = 0;
		
		yield return new WaitForSeconds(0.1f);
		
		// enter2 is set to 50 only in the second block's first step. Once that step has run, this
		// first block is skipped on later calls.
		if ( enter2 == 50 )
		{
		}
		else if ( a < b || ( a > b && a == 5 && b == 4) || ( a > b && a == 3 && b == 2) )
		{
			
			if(n == -10 && n1 != -10 && !m_bl)
			{
				m_duringAnimation = true;
				enter1 = 50;
				
				m_bl = true;
				
				m_direction.transform.position = new Vector2(-3f, -3.1f);
				
				// Top row at y -2.8, filled into indices 0 to 3: count[3t], symbol a, count[3t+1],
				// "=". The result of CountNumber follows as the last entry.
				StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 3], new Vector2(-2.48f, -2.8f), 0));
				
				StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 2], new Vector2(-0.79f, -2.8f), 1));
				
				StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 3 + 1], new Vector2(0.88f, -2.8f), 2));
				
				yield return new WaitForSeconds(0.55f);
				
				InitTextNumber("=", new Vector2(1.66f, -2.8f));
				
				m_listTextH[3].transform.localScale = new Vector2(1f, 1f);
				
				n2 = CountNumber(m_listtopiccount[m_currentTest * 3], m_listtopiccount[m_currentTest * 3 + 1], m_listtopicgraph[m_currentTest * 2], n2);
				
				InitTextNumber(n2 + string.Empty, new Vector2(2.48f, -2.8f));
				
				yield return new WaitForSeconds(0.1f);
				iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[0].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds(0.5f);
				m_duringAnimation = false;
				
			}
			
			// Both symbols are at -10. The last text entry, the earlier result, is cloned into the
			// left operand slot (x -2.48). Symbol b and count[3t+2] follow it, so the total is
			// (count[3t] a count[3t+1]) b count[3t+2].
			if(n == -10 && n1 == -10)
			{
				m_duringAnimation = true;
				
				m_direction.transform.position = new Vector2(-3f, -2.3f);
				
				GameObject tempObj;
				
				tempObj = Instantiate(m_listTextH[m_listTextH.Count - 1].gameObject);
				
				tempObj.name = "1111";
				iTween.MoveTo(tempObj, iTween.Hash("x", -2.48f, "y", -2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				tempObj.transform.localScale = new Vector2(1f, 1f);
				
				yield return new WaitForSeconds(0.55f);
				
				StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 2 + 1], new Vector2(-0.79f, -2f), 5));
				
				yield return new WaitForSeconds(0.1f);
				
				StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 3 + 2], new Vector2(0.88f, -2f), 6));
				
				yield return new WaitForSeconds(0.55f);
				
				InitTextNumber("=", new Vector2(1.66f, -2f));
				
				yield return new WaitForSeconds(0.1f);
				iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				
				yield return new WaitForSeconds(0.1f);
				
				n2 = CountNumber(m_listtopiccount[m_currentTest * 3], m_listtopiccount[m_currentTest * 3 + 1], m_listtopicgraph[m_currentTest * 2], n2);
				n2 = CountNumber(n2, m_listtopiccount[m_currentTest * 3 + 2], m_listtopicgraph[m_currentTest * 2 + 1], n2);
				
				yield return new WaitForSeconds(0.1f);
				
				StartCoroutine(FactorCountNumber(n2, new Vector2(2.48f, -2f), 8));
				
				yield return new WaitForSeconds(0.6f);
				
				GameObject tempObj1;
				
				tempObj1 = Instantiate(m_text);
				
				tempObj1.name = "222";
				
				tempObj1.GetComponent<TextMesh>().text = "=";
				
				tempObj1.transform.position = new Vector2 (4.94f, -3.39f);
				
				yield return new WaitForSeconds(0.1f);
				
				GameObject tempObj3;
				
				// Clones entry 8, the final result, and tweens it to scale 2.5 beside the "=" that
				// was placed at x 4.94. The three clones are added to m_listTextH only after this,
				// so index 8 still points to the result.
				tempObj3 = Instantiate(m_listTextH[8].gameObject);
				
				iTween.MoveTo(tempObj3, iTween.Hash("x", 6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo(tempObj3, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
				
				m_listTextH.Add(tempObj);
				m_listTextH.Add(tempObj3);
				m_listTextH.Add(tempObj1);
				
				yield return new WaitForSeconds(0.8f);
				
				MoveFactor();
				
				yield return new WaitForSeconds(0.6f);
				
				// m_duringAnimation stays true into PassTrouble, so input remains blocked.
				m_duringAnimation = true;
				PassTrouble();
			}
			
			// With these symbol pairs, choosing symbol 1 first is an error: both symbols are shown
			// in red with sorting order 10, a cloud grows above symbol 0, and Failing runs after 1
			// s. For (2,3) and (4,5) this test is false and the second block is entered instead,
			// so either order is accepted.
			if ((a < b && (a == 1 || (a == 2 && b != 3) || a == 3) ) || (a > b && (b == 2 || b == 3 || b == 4) )) 
			{
				if(n != -10 && n1 == -10)
				{
					m_duringAnimation = true;
					m_listSymbolGraph1[0].GetComponent<SpriteRenderer>().enabled = false;
					m_listSymbolGraph1[1].GetComponent<SpriteRenderer>().enabled = false;
					m_listSymbolGraph2[0].GetComponent<SpriteRenderer>().enabled = true;
					m_listSymbolGraph2[1].GetComponent<SpriteRenderer>().enabled = true;
				
					m_listSymbolGraph2[0].GetComponent<SpriteRenderer>().sortingOrder = 10;
					m_listSymbolGraph2[1].GetComponent<SpriteRenderer>().sortingOrder = 10;
					m_listSymbolGraph2[0].GetComponent<SpriteRenderer>().color = Color.red;
					m_listSymbolGraph2[1].GetComponent<SpriteRenderer>().color = Color.red;
					
					m_cloud.transform.position = m_listSymbolGraph1[0].transform.position;
					m_cloud.transform.localScale = new Vector2(0f, 0f);
					iTween.ScaleTo(m_cloud, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack) );
					iTween.MoveTo(m_cloud, iTween.Hash("x", m_listSymbolGraph1[0].transform.position.x,
					                                   "y", m_listSymbolGraph1[0].transform.position.y + 1.3f,
				                                       "time", 0.6f, "easetype", iTween.EaseType.linear));
					yield return new WaitForSeconds(1f);
					
					Failing();
				}
			}
		}
		
		// Once the first block's first step has run, the second block is never evaluated for the
		// remaining presses.
		if( enter1 == 50 )
			yield break;
		else if ( ( a > b && (b == 1 || b == 3 || (b == 2 && a != 3) || (b == 4 && a != 5) ) ) || ((a == 2 && b == 3) || (a == 4 && b == 5) ) ) 
		{
			
			// Mirror of the first step: symbol 1 is chosen first, so count[3t+1] b count[3t+2] is
			// shown in the top row and enter2 blocks the first block from now on.
			if(n != -10 && n1 == -10 && !m_bl)
			{
				m_direction.transform.position = new Vector2(-3f, -3.1f);
				m_duringAnimation = true;
				enter2 = 50;
				
				m_bl = true;
				
				StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 3 + 1], new Vector2(-2.48f, -2.8f), 0));
				
				StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 2 + 1], new Vector2(-0.79f, -2.8f), 1));
				
				StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 3 + 2], new Vector2(0.88f, -2.8f), 2));
				
				yield return new WaitForSeconds(0.55f);
				
				InitTextNumber("=", new Vector2(1.66f, -2.8f));
				
				m_listTextH[3].transform.localScale = new Vector2(1f, 1f);
				
				n2 = CountNumber(m_listtopiccount[m_currentTest * 3 + 1], m_listtopiccount[m_currentTest * 3 + 2], m_listtopicgraph[m_currentTest * 2 + 1], n2);
				
				InitTextNumber(n2 + string.Empty, new Vector2(2.48f, -2.8f));
				
				yield return new WaitForSeconds(0.1f);
				iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[0].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds(0.5f);
				m_duringAnimation = false;
				
			}
			
			// Here the earlier result is cloned into the right operand slot (x 0.88). count[3t]
			// and symbol a fill the left, so the total is count[3t] a (count[3t+1] b count[3t+2]).
			if(n == -10 && n1 == -10)
			{
				m_direction.transform.position = new Vector2(-3f, -2.3f);
				
				m_duringAnimation = true;
				
				GameObject tempObj;
				
				tempObj = Instantiate(m_listTextH[m_listTextH.Count - 1].gameObject);
				
				tempObj.name = "1111";
				iTween.MoveTo(tempObj, iTween.Hash("x", 0.88f, "y", -2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				tempObj.transform.localScale = new Vector2(1f, 1f);
				
				yield return new WaitForSeconds(0.55f);
				
				StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 2], new Vector2(-0.79f, -2f), 5));
				
				yield return new WaitForSeconds(0.1f);
				
				StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 3], new Vector2(-2.48f, -2f), 6));
				
				yield return new WaitForSeconds(0.55f);
				
				InitTextNumber("=", new Vector2(1.66f, -2f));
				
				yield return new WaitForSeconds(0.1f);
				iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				
				yield return new WaitForSeconds(0.1f);
				
				n2 = CountNumber(m_listtopiccount[m_currentTest * 3 + 1], m_listtopiccount[m_currentTest * 3 + 2], m_listtopicgraph[m_currentTest * 2 + 1], n2);
				n2 = CountNumber(m_listtopiccount[m_currentTest * 3], n2, m_listtopicgraph[m_currentTest * 2], n2);
				
				yield return new WaitForSeconds(0.1f);
				
                StartCoroutine( FactorCountNumber( n2, new Vector2( 2.48f, -2f ), 8 ) );
				
				yield return new WaitForSeconds(0.6f);
				
				GameObject tempObj1;
				
				tempObj1 = Instantiate(m_text);
				
				tempObj1.name = "222";
				
				tempObj1.GetComponent<TextMesh>().text = "=";
				
				tempObj1.transform.position = new Vector2 (4.94f, -3.39f);
				
				yield return new WaitForSeconds(0.1f);
				
				GameObject tempObj3;
				
				tempObj3 = Instantiate(m_listTextH[8].gameObject);
				
				iTween.MoveTo(tempObj3, iTween.Hash("x", 6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo(tempObj3, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
				
				m_listTextH.Add(tempObj);
				m_listTextH.Add(tempObj3);
				m_listTextH.Add(tempObj1);
				
				yield return new WaitForSeconds(0.8f);
				
				MoveFactor();
				
				yield return new WaitForSeconds(0.6f);

				m_duringAnimation = true;
				PassTrouble();
			}
			// Choosing symbol 0 first is an error for a > b, except when b is 4. The cloud appears
			// above symbol 1 this time, and Failing runs after 1 s.
			if( a > b && b != 4 && n == -10 && n1 != -10 )
			{
				m_duringAnimation = true;
				m_listSymbolGraph1[0].GetComponent<SpriteRenderer>().enabled = false;
				m_listSymbolGraph1[1].GetComponent<SpriteRenderer>().enabled = false;
				m_listSymbolGraph2[0].GetComponent<SpriteRenderer>().enabled = true;
				m_listSymbolGraph2[1].GetComponent<SpriteRenderer>().enabled = true;

				m_listSymbolGraph2[0].GetComponent<SpriteRenderer>().sortingOrder = 10;
				m_listSymbolGraph2[1].GetComponent<SpriteRenderer>().sortingOrder = 10;
				m_listSymbolGraph2[0].GetComponent<SpriteRenderer>().color = Color.red;
				m_listSymbolGraph2[1].GetComponent<SpriteRenderer>().color = Color.red;
				
				m_cloud.transform.position = m_listSymbolGraph1[1].transform.position;
				m_cloud.transform.localScale = new Vector2(0f, 0f);
				iTween.ScaleTo(m_cloud, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack) );
				iTween.MoveTo(m_cloud, iTween.Hash("x", m_listSymbolGraph1[1].transform.position.x,
				                                   "y", m_listSymbolGraph1[1].transform.position.y + 1.3f,
				                                   "time", 0.6f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds(1f);
				
				Failing();
			}
		}
	}
}
