/*
 * Animates a worked equation in three steps as the player picks the three symbols of the current
 * test. A symbol counts as picked when its SpriteRenderer sorting order is -10. Each run reads the
 * picked set and draws the matching row of number, symbol, number, "=" and result texts. Once all
 * three are picked, it combines the two row results into a final row, shows an enlarged copy of
 * the answer, then calls MoveFactor and PassTrouble. Progress between runs lives in the m_bl…m_bl6
 * flags, enter5/enter6 and the growing m_listTextH list, whose fixed indices this code reads, so
 * the order in which texts are created matters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class OperationRaceManager : SectionManager {

	/// <summary>
	/// Each start of this coroutine re-reads the current picks, so one run handles one state. Row
	/// branches are guarded by once-flags, but the final branches are not.
	/// </summary>
	IEnumerator DetectionSymboFGE()
	{
		// Each test owns three graph ids here and four counts in m_listtopiccount (read as
		// m_currentTest * 4 + k). For m_currentTest = 2 the graphs are entries 6, 7 and 8 and the
		// counts are entries 8 to 11. The first and third ids choose the layout below.
		int firstGraph = m_listtopicgraph [m_currentTest * 3];
		int secondGraph = m_listtopicgraph [m_currentTest * 3 + 1];
		int thirdGraph = m_listtopicgraph [m_currentTest * 3 + 2];
		
		// Only equality with -10 is tested; any other sorting order counts as not picked.
		int sortOrder1 = m_listSymbolGraph1 [0].GetComponent<SpriteRenderer> ().sortingOrder;
		int sortOrder2 = m_listSymbolGraph1 [1].GetComponent<SpriteRenderer> ().sortingOrder;
		int sortOrder3 = m_listSymbolGraph1 [2].GetComponent<SpriteRenderer> ().sortingOrder;
        // count starts at 0, is passed into CountNumber, and is replaced by its return value; each
        // branch computes one result.
        int count=0;

        // In this layout either outer pair can be worked first. The chain below handles the left
        // symbol first; the chain starting at the enter6 check handles the right symbol first.
        if (firstGraph == 2 && thirdGraph == 3)
		{
			// enter5 becomes 50 when the right pair was worked first, which shuts this chain off
			// so the two chains never both draw rows; the empty block exists only to skip.
			if(enter5 == 50)
			{
				
			}
			else if(sortOrder1 == -10 && sortOrder2 != -10 && sortOrder3 != -10)
			{
				// m_bl makes this row draw once, although the same picked state is seen again on
				// later runs.
				if(!m_bl)
				{
					m_direction.transform.position = new Vector2(-3f, -3.1f);
					m_duringAnimation = true;
					m_bl = true;
					// Shuts the mirror chain off from now on. Without it, once the right symbol is
					// also picked, that chain's left-pair branch would draw this pair a second
					// time.
					enter6 = 50;
					// First row at y -2.8: the first count, the first graph id and the second
					// count. The coroutines are started, not awaited; the 0.55 s wait gives them
					// time before "=" is placed.
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4], new Vector2(-2.48f, -2.8f),0));
					StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3], new Vector2(-0.79f, -2.8f),1));
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 1], new Vector2(0.88f, -2.8f),2));
					
					yield return new WaitForSeconds(0.55f);
					
					InitTextNumber("=",new Vector2(1.66f,-2.8f));
					
					m_listTextH[3].transform.localScale = new Vector2(1, 1);
					
					// CountNumber receives both counts and the first graph id; its return is shown
					// as the row result at x 2.48.
					count=CountNumber(m_listtopiccount[m_currentTest * 4], m_listtopiccount[m_currentTest * 4 + 1],m_listtopicgraph[m_currentTest * 3],count);
					
					InitTextNumber(count+"",new Vector2(2.48f,-2.8f));
					
					yield return new WaitForSeconds(0.1f);
					
					// The newest entry of m_listTextH is treated as the result just created. It is
					// moved to the height of entry 0 and scaled to full size over 0.2 s.
					iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y",m_listTextH[0].transform.position.y,"time",0.2f,"easetype",iTween.EaseType.linear));
					
					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
					
					yield return new WaitForSeconds(0.5f);
					// Cleared only after the 0.5 s wait, so the tweens have finished.
					m_duringAnimation =false;
				}
			}
			else if(sortOrder1 == -10 && sortOrder2 != -10 && sortOrder3 == -10)
			{
				// Second row at y -2 for the right pair (third graph id, counts 2 and 3). Its
				// trailing numbers are 5 to 7 and it uses entries 8 and 5, each five above the
				// first row's 0 to 2, 3 and 0.
				if(!m_bl2)
				{
					m_duringAnimation = true;
					m_bl2 = true;
					m_direction.transform.position = new Vector2(-3f,-2.3f);

					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 2], new Vector2(-2.48f, -2f),5));
					StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 2], new Vector2(-0.79f, -2f),6));
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 3], new Vector2(0.88f, -2f),7));
					
					yield return new WaitForSeconds(0.55f);
					
					InitTextNumber("=",new Vector2(1.66f,-2f));
					
					m_listTextH[8].transform.localScale = new Vector2(1, 1);
					
					count=CountNumber(m_listtopiccount[m_currentTest * 4 + 2], m_listtopiccount[m_currentTest * 4 + 3],m_listtopicgraph[m_currentTest * 3 + 2],count);
					
					InitTextNumber(count+"",new Vector2(2.48f,-2f));
					
					yield return new WaitForSeconds(0.1f);
					
					iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[5].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
					
					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
					
					yield return new WaitForSeconds(0.5f);
					m_duringAnimation =false;
				}
				
			}
			else if(sortOrder1 == -10 && sortOrder2 == -10 && sortOrder3 == -10)
			{
				// All three picked: final row at y -1.2, built from the two row results.
				// enter5/enter6 keep this to the chain that began the test.
				m_duringAnimation = true;
				m_direction.transform.position = new Vector2(-3f,-1.5f);

				// Entries 4 and 9 are read as the first and second row results; int.Parse throws
				// if either text is not a whole number.
				int number1 = int.Parse(m_listTextH[4].GetComponent<TextMesh>().text);
				int number = int.Parse(m_listTextH[9].GetComponent<TextMesh>().text);
				// Clones of both results slide in over 0.5 s: entry 4's to the left slot (x -2.48)
				// and entry 9's to the right slot (x 0.88).
				GameObject Text = Instantiate(m_listTextH[4].gameObject);
				Text.name = "1111";
				iTween.MoveTo(Text, iTween.Hash("x", -2.48f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				Text.transform.localScale = new Vector2(1, 1);
				GameObject Text1 = Instantiate(m_listTextH[9].gameObject);
				Text1.name = "1110";
				iTween.MoveTo(Text1, iTween.Hash("x", 0.88f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				Text1.transform.localScale = new Vector2(1, 1);
				
				yield return new WaitForSeconds(0.55f);
				
				// The middle symbol (graph entry + 1) joins them at x -0.79.
				StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 1], new Vector2(-0.79f, -1.2f),10));
				
				yield return new WaitForSeconds(0.1f);
				
				InitTextNumber("=",new Vector2(1.66f,-1.2f));
				yield return new WaitForSeconds(0.1f);
				
				iTween.ScaleTo(m_listTextH[11].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds(0.1f);
				
				// number comes from entry 9 and number1 from entry 4, so the second row's result
				// is passed first, together with the middle graph id.
				count=CountNumber(number,number1,m_listtopicgraph[m_currentTest * 3 + 1],count);
				
				yield return new WaitForSeconds(0.1f);
				
				// The final result is drawn with trailing number 12, and entry 12 is cloned as the
				// answer below.
				StartCoroutine(FactorCountNumber(count, new Vector2(2.48f, -1.2f),12));
				
				yield return new WaitForSeconds(0.6f);
				
				// A new "=" from the m_text template at (5.65, -3.39), to the left of where the
				// enlarged answer lands at x 6.97.
				GameObject text = Instantiate(m_text);
				text.name ="222";
				text.GetComponent<TextMesh>().text = "=";
				text.transform.position = new Vector2(5.65f,-3.39f);
				
				yield return new WaitForSeconds(0.1f);
				
                // The clone of entry 12 moves beside that "=" while growing to 2.5 times scale.
                GameObject text2 = Instantiate(m_listTextH[12].gameObject);
				
				iTween.MoveTo(text2, iTween.Hash("x",6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(text2, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
				// These four objects are appended after every fixed-index read above, so they
				// never shift those indices.
				m_listTextH.Add(Text);
				m_listTextH.Add(Text1);
				m_listTextH.Add(text2);
				m_listTextH.Add(text);
				yield return new WaitForSeconds(0.8f);
				// MoveFactor runs once the 0.8 s tweens are done, and PassTrouble 0.6 s later.
				// Unlike the row branches, m_duringAnimation is left true here.
				MoveFactor();
				yield return new WaitForSeconds(0.6f);
				m_duringAnimation = true;
				PassTrouble();
			}
			
			// Mirror chain for when the right symbol is picked first; enter6 = 50, set when the
			// left pair went first, skips it.
			if(enter6 == 50)
			{
				
			}
			else if(sortOrder1 != -10 && sortOrder2 != -10 && sortOrder3 == -10)
			{
				// m_bl3 keeps this first row from being drawn again on later runs.
				if(!m_bl3)
				{
					m_direction.transform.position = new Vector2(-3f,-3.1f);
					m_duringAnimation = true;
					m_bl3 = true;
					// Shuts the first chain off; otherwise, once the left symbol is picked, that
					// chain's right-pair branch would redraw this pair.
					enter5 = 50;
					// Uses the same first-row slots (0 to 2, y -2.8) as the other chain, but with
					// the right pair: counts 2 and 3 and the third graph id.
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 2], new Vector2(-2.48f, -2.8f),0));
					StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 2], new Vector2(-0.79f,-2.8f),1));
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 3], new Vector2(0.88f, -2.8f),2));
					
					yield return new WaitForSeconds(0.55f);
					
					InitTextNumber("=",new Vector2(1.66f,-2.8f));
					
					m_listTextH[3].transform.localScale = new Vector2(1, 1);
					
					count=CountNumber(m_listtopiccount[m_currentTest * 4 + 2], m_listtopiccount[m_currentTest * 4 + 3],m_listtopicgraph[m_currentTest * 3 + 2],count);
					
					InitTextNumber(count+"",new Vector2(2.48f,-2.8f));
					
					yield return new WaitForSeconds(0.1f);
					
					iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[0].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
					
					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
					
					yield return new WaitForSeconds(0.5f);
					m_duringAnimation =false;
				}
			}
			else if(sortOrder1 == -10 && sortOrder2 != -10 && sortOrder3 == -10)
			{
				// Second row now draws the left pair (counts 0 and 1, first graph id) in slots 5
				// to 7.
				if(!m_bl4)
				{
					m_duringAnimation = true;
					m_direction.transform.position = new Vector2(-3f,-2.3f);
					m_bl4 = true;
					
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4], new Vector2(-2.48f, -2f), 5));
					StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3], new Vector2(-0.79f, -2f), 6));
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 1], new Vector2(0.88f, -2f), 7));
					
					yield return new WaitForSeconds(0.55f);
						
					InitTextNumber("=",new Vector2(1.66f,-2f));
					
					m_listTextH[8].transform.localScale = new Vector2(1, 1);
					
					count=CountNumber(m_listtopiccount[m_currentTest * 4], m_listtopiccount[m_currentTest * 4 + 1],m_listtopicgraph[m_currentTest * 3],count);
					
					InitTextNumber(count+"",new Vector2(2.48f,-2f));
					
					yield return new WaitForSeconds(0.1f);
					
					iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[5].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
					
					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				
					yield return new WaitForSeconds(0.5f);
					m_duringAnimation =false;
				}
			}
			else if(sortOrder1 == -10 && sortOrder2 == -10 && sortOrder3 == -10)
			{
				// Final row of this chain, built like the one above but with the clone positions
				// and the "=" position changed.
				m_duringAnimation = true;
				m_direction.transform.position = new Vector2(-3f,-1.5f);
				
				int number1 = int.Parse(m_listTextH[4].GetComponent<TextMesh>().text);
				int number = int.Parse(m_listTextH[9].GetComponent<TextMesh>().text);
				
				GameObject Text = Instantiate(m_listTextH[4].gameObject);
				Text.name = "1111";
				// Here entry 4 holds the right pair's result, since that row was drawn first, so
				// its clone goes to the right slot and entry 9's goes left; each result sits on
				// its own pair's side.
				iTween.MoveTo(Text, iTween.Hash("x",0.88f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				Text.transform.localScale = new Vector2(1, 1);
				
				GameObject Text1 = Instantiate(m_listTextH[9].gameObject);
                Text1.name = "1110";
                iTween.MoveTo(Text1, iTween.Hash("x", -2.48f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				Text1.transform.localScale = new Vector2(1, 1);
				
				yield return new WaitForSeconds(0.55f);
				
				StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 1], new Vector2(-0.79f, -1.2f),10));
				
				yield return new WaitForSeconds(0.1f);
				
				InitTextNumber("=",new Vector2(1.66f,-1.2f));
				yield return new WaitForSeconds(0.1f);
				
				iTween.ScaleTo(m_listTextH[11].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				
				yield return new WaitForSeconds(0.1f);
				
				// Entry 9, the left pair's result in this chain, is passed first.
				count=CountNumber(number,number1,m_listtopicgraph[m_currentTest * 3 + 1],count);
				
				yield return new WaitForSeconds(0.1f);
				
				StartCoroutine(FactorCountNumber(count, new Vector2(2.48f, -1.2f),12));
				
				yield return new WaitForSeconds(0.6f);
				
				GameObject text = Instantiate(m_text);
				text.name ="222";
				text.GetComponent<TextMesh>().text = "=";
				// The "=" sits at x 4.94 here instead of 5.65.
				text.transform.position = new Vector2(4.94f,-3.39f);
				
				yield return new WaitForSeconds(0.1f);
				GameObject text2 = Instantiate(m_listTextH[12].gameObject);
				iTween.MoveTo(text2, iTween.Hash("x",6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(text2, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
				m_listTextH.Add(Text);
				m_listTextH.Add(Text1);
				m_listTextH.Add(text2);
				m_listTextH.Add(text);
				
				yield return new WaitForSeconds(0.8f);
				
				MoveFactor();
				yield return new WaitForSeconds(0.6f);
				m_duringAnimation = true;
				PassTrouble();
				
			}
			
			// Failure checks run after both chains in the same run and cover picking the middle
			// symbol before both outer ones. Middle alone gives CloudPosition(0, 1), then Failing
			// after 1 s.
			if(sortOrder1 != -10 && sortOrder2 == -10 && sortOrder3 != -10)
			{
				CloudPosition(0,1);
				yield return new WaitForSeconds(1f);
				Failing();
			}
			
			else if(sortOrder1 == -10 && sortOrder2 == -10 && sortOrder3 != -10)
			{
				// Left and middle picked without the right symbol.
				CloudPosition(2, 1);								
				yield return new WaitForSeconds(1f);
				Failing();
			}
			
			else if(sortOrder1 != -10 && sortOrder2 == -10 && sortOrder3 == -10)
			{
				// Middle and right picked without the left symbol; this uses the same arguments as
				// the middle-alone case.
				CloudPosition(0, 1);
				yield return new WaitForSeconds(1f);
				Failing();
			}
			
		}
		
		
		else if(firstGraph == 2 && thirdGraph == 4
		        || firstGraph==3 )
		{
			// && binds tighter than ||, so this layout covers ids 2 with 4 and any test whose
			// first id is 3. Rows build only in the order left, then left + middle, then all
			// three.
			if(sortOrder1 == -10 && sortOrder2 != -10 && sortOrder3 != -10)
			{
				// m_bl5 keeps the first row from being drawn again; no enter flag is needed, since
				// only one order builds rows here.
				if(!m_bl5)
				{
					m_direction.transform.position = new Vector2(-3f,-3.1f);
					m_duringAnimation = true;
					m_bl5 = true;
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4], new Vector2(-2.48f, -2.8f),0));
					StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3], new Vector2(-0.79f, -2.8f),1));
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 1], new Vector2(0.88f, -2.8f),2));
					
					yield return new WaitForSeconds(0.55f);
					
					InitTextNumber("=",new Vector2(1.66f,-2.8f));
					
					m_listTextH[3].transform.localScale = new Vector2(1, 1);
					
					count=CountNumber(m_listtopiccount[m_currentTest * 4], m_listtopiccount[m_currentTest * 4 + 1],m_listtopicgraph[m_currentTest * 3],count);
					
					InitTextNumber(count+"",new Vector2(2.48f,-2.8f));
					
					yield return new WaitForSeconds(0.1f);
					
					iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y",m_listTextH[0].transform.position.y,"time",0.2f,"easetype",iTween.EaseType.linear));
					
					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
					
					yield return new WaitForSeconds(0.5f);
					m_duringAnimation =false;
				}
			}
			else if(sortOrder1 == -10 && sortOrder2 == -10 && sortOrder3 !=-10)
			{
				// The second row chains onto the first: its left operand is a clone of the newest
				// text rather than a fresh count.
				if(!m_bl6)
				{
					m_duringAnimation = true;
					m_direction.transform.position = new Vector2(-3f,-2.3f);

					m_bl6 = true;
					// number is read before the clone is added. Adding the clone at once makes it
					// the newest entry, so later Count - 1 reads start from it.
					int number =int.Parse(m_listTextH[m_listTextH.Count - 1].GetComponent<TextMesh>().text);
					
					GameObject Text = Instantiate(m_listTextH[m_listTextH.Count - 1].gameObject);
					Text.name = "1111";
					m_listTextH.Add(Text);
					iTween.MoveTo(Text, iTween.Hash("x", -2.48f, "y", -2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					Text.transform.localScale = new Vector2(1, 1);
				
					yield return new WaitForSeconds(0.55f);
					
					StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 1], new Vector2(-0.79f, -2f),6));
					
					yield return new WaitForSeconds(0.1f);
					
					StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 2], new Vector2(0.88f, -2f),7));
					
					yield return new WaitForSeconds(0.55f);
					
					InitTextNumber("=",new Vector2(1.66f,-2f));
					
					yield return new WaitForSeconds(0.1f);
					
					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
					
					yield return new WaitForSeconds(0.1f);
					
					// Combines number with count entry 2 and the middle graph id. The result uses
					// trailing number 8 and is lifted to the height of entry 7.
					count=CountNumber(number,m_listtopiccount[m_currentTest * 4 + 2],m_listtopicgraph[m_currentTest * 3 + 1],count);
					
					yield return new WaitForSeconds(0.1f);
					
					StartCoroutine(FactorCountNumber(count, new Vector2(2.48f, -2f),8));
					
					yield return new WaitForSeconds(0.1f);
					
					iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[7].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
					
					iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
					yield return new WaitForSeconds(0.5f);
					m_duringAnimation =false;
				}
			}
			else if(sortOrder1 == -10 && sortOrder2 == -10 && sortOrder3 == -10)
			{
				m_direction.transform.position = new Vector2(-3f,-1.5f);
				m_duringAnimation = true;
				// The final row takes the newest text, the second row's result, the same way, and
				// pairs it with the third symbol and count entry 3 at y -1.2.
				int number =int.Parse(m_listTextH[m_listTextH.Count - 1].GetComponent<TextMesh>().text);
				
				GameObject Text = Instantiate(m_listTextH[m_listTextH.Count - 1].gameObject);
				Text.name = "1111";
				m_listTextH.Add(Text);
				iTween.MoveTo(Text, iTween.Hash("x",-2.48f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				Text.transform.localScale = new Vector2(1, 1);
				
				yield return new WaitForSeconds(0.55f);
				
				StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 2], new Vector2(-0.79f, -1.2f),11));
				
				yield return new WaitForSeconds(0.1f);
				
				StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 3], new Vector2(0.88f, -1.2f),12));
				
				yield return new WaitForSeconds(0.55f);
				
				InitTextNumber("=",new Vector2(1.66f,-1.2f));
				
				yield return new WaitForSeconds(0.1f);
				
				// Entry 9 is scaled up here; entries 13 and the newest are reset to scale 1 after
				// the result, and entry 14 is cloned as the enlarged answer.
				iTween.ScaleTo(m_listTextH[9].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
				
				yield return new WaitForSeconds(0.1f);
				
				count=CountNumber(number,m_listtopiccount[m_currentTest * 4 + 3],m_listtopicgraph[m_currentTest * 3 + 2],count);
				
				yield return new WaitForSeconds(0.1f);
				
				StartCoroutine(FactorCountNumber(count, new Vector2(2.48f, -1.2f),14));
				
				yield return new WaitForSeconds(0.6f);
				
				m_listTextH[m_listTextH.Count - 1].transform.localScale = new Vector2(1, 1);
				m_listTextH[13].transform.localScale = new Vector2(1, 1);
				
				GameObject text = Instantiate(m_text);
				text.name = "222";
				text.GetComponent<TextMesh>().text = "=";
				text.transform.position = new Vector2(5.65f,-3.39f);
				yield return new WaitForSeconds(0.5f);
				
				GameObject text2 = Instantiate(m_listTextH[14].gameObject);
				
				iTween.MoveTo(text2, iTween.Hash("x",6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(text2, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
				// Only the answer and "=" are appended here, since the left clone was added when
				// it was made.
				m_listTextH.Add(text2);
				m_listTextH.Add(text);
				yield return new WaitForSeconds(0.8f);
				
				MoveFactor();
				
				yield return new WaitForSeconds(0.6f);
				// m_duringAnimation is left true before PassTrouble, as in the other final rows.
				m_duringAnimation = true;
				PassTrouble();
			}
			// Failure checks for this layout, each followed by Failing after 1 s: middle alone
			// gives (0, 1), right alone gives (0, 2), and both outer symbols without the middle
			// gives (1, 2). Middle plus right without left matches no branch here.
			if(sortOrder1 != -10 && sortOrder2 == -10 && sortOrder3 != -10)
			{
				
				CloudPosition(0,1);
				yield return new WaitForSeconds(1f);
				Failing();
			}
			else if(sortOrder1 != -10 && sortOrder2 != -10 && sortOrder3 == -10)
			{
				CloudPosition(0, 2);	
				yield return new WaitForSeconds(1f);
				Failing();
			}
			else if(sortOrder1 == -10 && sortOrder2 != -10 && sortOrder3 == -10)
			{
				CloudPosition(1, 2);
				
				yield return new WaitForSeconds(1f);
				Failing();
			}
		}
	}
}
