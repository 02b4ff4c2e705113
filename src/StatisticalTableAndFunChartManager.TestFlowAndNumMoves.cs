/*
 * Runs one round of a counting exercise: NewTest destroys the previous round's objects, resets all
 * shared lists and counters, then rebuilds the UI. BuildObject lays out ten clickable slots for
 * one category row, and CreateNumMove turns that row's counted items into a number that flies into
 * the row's label. It then either builds the next row or, after the last row, compares a computed
 * total with m_sum[m_currentTest]. A match starts MoveNum, which expands a row's number back into
 * spread-out copies; a mismatch animates the wrong total in red and records a failure through
 * Finish. Almost all state lives in fields shared across these methods, so each step assumes the
 * lists filled by the step before it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class StatisticalTableAndFunChartManager : SectionManager
{
	// GAMEPLAY
	private IEnumerator ChangeCollider()
	{
        // Clears both flags only after a 0.1 second delay, so they stay set for a short time after
        // the caller starts this coroutine.
        yield return new WaitForSeconds(.1f);
        m_duringAnimation = false;
        m_controlRodo = false;
	}

    private void RedoCurrentTest()
    {
        // Setting the flag false before NewTest makes NewTest also destroy the objects in
        // m_numList, which it otherwise leaves in the scene.
        m_currentTestIsCorrect = false;
        NewTest();
    }
	
	protected override void NewTest()
	{
        // Unity defers Destroy to the end of the frame, so these fields still refer to the doomed
        // objects until BuildSectionUI assigns new ones.
        Destroy(m_circle); Destroy(m_showNum); Destroy(m_bg); Destroy(m_parent); Destroy(m_parent0);

        // After a correct test the number objects are left alive, but the list is cleared below,
        // so they are no longer reachable through m_numList.
        if (!m_currentTestIsCorrect)
        {
            for (int i = 0; i < m_numList.Count; i++)
            {
                Destroy(m_numList[i]);
            }
        }

        // Clearing the lists does not destroy their items; slots and copies parented to m_bg or
        // m_parent go away with the parents destroyed above.
        m_butterflyList.Clear(); m_choiceCircleList.Clear(); m_circleList.Clear();
        m_hideCircleList.Clear(); m_hideLineList.Clear(); m_leafList.Clear(); m_numList.Clear();
        m_umbrellaList.Clear(); m_waterList.Clear(); m_tempList.Clear(); m_choiceList.Clear(); 
        m_tempCircleList.Clear(); m_clickNum = 0; m_clickIndex = 0; m_tempSaveList.Clear();
        m_tempLineList.Clear(); m_sumList.Clear(); m_errorList.Clear();
        m_buttonList.Clear();

        m_duringAnimation = false;

        m_controlRodo = false;
        
        m_moveIndex = 0;
        m_clickIndex = 0;
        m_index = 0;

		// Runs last, so the rebuild starts from empty lists, zeroed indices and cleared animation
		// flags.
		BuildSectionUI();
	}
	
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure(); //base
    }
	
	private void Finish()
	{
        // Only a correct test advances m_currentTest, so a failed test is retried at the same
        // index.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;

            // the percent complete for the current section. 
            float percentComplete = (float)(m_currentTest) / (float)(m_maxTest);

            //Update Player and status bar
            base.UpdatePlayerOnSuccess();
            // The float casts avoid integer division: after advancing from 2 to 3 with m_maxTest
            // 10 the bar receives 0.3 instead of 0.
            base.UpdateStatusBarOnSuccess(percentComplete);
        }
        else
        {
            // Goes through the private wrapper, which only forwards to the base implementation.
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
	}
	
	private IEnumerator WaitOnFailure()
	{
        // Holds for one second before handing control back to the base class.
        yield return new WaitForSeconds(1.0f);
		
		base.OnTestFinished();
	}

    /// <summary>
    /// m_para indexes m_choiceList, and that row's name ("1", "2" or "3") selects which item list
    /// is hidden and counted. Any other name skips straight to the follow-up step below.
    /// </summary>
    private IEnumerator CreateNumMove(int m_para = 1)
    {
        if (m_choiceList[m_para].name == "1")//leaf
        {
            for (int i = 0; i < m_leafList.Count; i++)
            {
                m_leafList[i].SetActive(false);
            }

            // The count appears midway between the first and last item: with items at x = -7.2 and
            // x = -2.2 it starts at x = -4.7 on the row's y.
            m_sumNum = Instantiate(m_sumNumPrefab);
            m_sumNum.name = "LeafNum";
            m_sumNum.GetComponent<TextMesh>().text = m_leafList.Count.ToString();
            if (m_leafList.Count > 0)
            {
                m_sumNum.transform.position = new Vector3(((m_leafList[m_leafList.Count - 1].transform.position.x - m_leafList[0].transform.position.x) * 0.5f + m_leafList[0].transform.position.x), m_leafList[0].transform.position.y, 0 );
            }
            else
            {
                // With no items the count starts 0.5 to the right of the row's button; BuildObject
                // creates four buttons, so index 1 exists and matches category "1".
                m_sumNum.transform.position = m_buttonList[1].transform.position + new Vector3(0.5f, 0, 0);
            }
            
            iTween.MoveTo(m_sumNum, iTween.Hash("position", m_choiceList[m_para].transform.Find("Num").position, "time", 0.6f, "EaseType", "linear"));

            // Waits 0.05 seconds longer than the 0.6 second tween so the number arrives before it
            // is destroyed and the label takes over.
            yield return new WaitForSeconds(0.65f);

            Destroy(m_sumNum);
            // Hides the label's background and writes the count into the label itself, so the row
            // keeps showing the number after the flying copy is gone.
            m_choiceList[m_para].transform.Find("Num/Bg").gameObject.SetActive(false);
            m_choiceList[m_para].transform.Find("Num").GetComponent<TextMesh>().text = m_leafList.Count.ToString();
        }
        else if (m_choiceList[m_para].name == "2")//water
        {
            for (int i = 0; i < m_waterList.Count; i++)
            {
                m_waterList[i].SetActive(false);
            }

            m_sumNum = Instantiate(m_sumNumPrefab);
            m_sumNum.name = "LeafNum";
            m_sumNum.GetComponent<TextMesh>().text = m_waterList.Count.ToString();
            if (m_waterList.Count > 0)
            {
                m_sumNum.transform.position = new Vector3(((m_waterList[m_waterList.Count - 1].transform.position.x - m_waterList[0].transform.position.x) * 0.5f + m_waterList[0].transform.position.x), m_waterList[0].transform.position.y, 0);
            }
            else
            {
                // Index 2 is the button whose name matches category "2".
                m_sumNum.transform.position = m_buttonList[2].transform.position + new Vector3(0.5f, 0, 0);
            }
            
            iTween.MoveTo(m_sumNum, iTween.Hash("position", m_choiceList[m_para].transform.Find("Num").position, "time", 0.6f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.65f);

            Destroy(m_sumNum);
            m_choiceList[m_para].transform.Find("Num/Bg").gameObject.SetActive(false);
            m_choiceList[m_para].transform.Find("Num").GetComponent<TextMesh>().text = m_waterList.Count.ToString();
        }
        else if(m_choiceList[m_para].name == "3")//butterfly
        {
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                m_butterflyList[i].SetActive(false);
            }

            m_sumNum = Instantiate(m_sumNumPrefab);
            m_sumNum.name = "LeafNum";
            m_sumNum.GetComponent<TextMesh>().text = m_butterflyList.Count.ToString();
            if (m_butterflyList.Count > 0)
            {
                m_sumNum.transform.position = new Vector3(((m_butterflyList[m_butterflyList.Count - 1].transform.position.x - m_butterflyList[0].transform.position.x) * 0.5f + m_butterflyList[0].transform.position.x), m_butterflyList[0].transform.position.y, 0);
            }
            else
            {
                // Index 3 is the button whose name matches category "3".
                m_sumNum.transform.position = m_buttonList[3].transform.position + new Vector3(0.5f, 0, 0);
            }
            
            iTween.MoveTo(m_sumNum, iTween.Hash("position", m_choiceList[m_para].transform.Find("Num").position, "time", 0.6f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.65f);

            Destroy(m_sumNum);
            m_choiceList[m_para].transform.Find("Num/Bg").gameObject.SetActive(false);
            m_choiceList[m_para].transform.Find("Num").GetComponent<TextMesh>().text = m_butterflyList.Count.ToString();
        }

        // More rows remain, so the next row's slots are built and both flags are cleared so the
        // new row can be used. The counted items of this row stay hidden in their list and feed
        // the total computed after the last row.
        if (m_para + 1 < m_choiceList.Count)
        {
            BuildObject( m_para + 1); m_duringAnimation = false; m_controlRodo = false;
        }
        else
        {
            // Last category placed: the tally total is computed from the counted lists plus the
            // preset count of the first nonzero row, checked in the order umbrella, leaf, water.
            // If all three preset counts are zero, shownTotal stays 0.
            p_player.transform.position = new Vector3(-4.7f, -3.68f, 0);
            p_beaconLeft.transform.position = new Vector3(-10, 0, 0);

            int shownTotal = 0;

            if (m_umbrellaNum[m_currentTest] != 0)
            {
                // Example: a preset umbrella count of 2 with 3 leaves, 1 water item and 4
                // butterflies gives 2 + 3 + 1 + 4 = 10.
                shownTotal = m_butterflyList.Count + m_waterList.Count + m_leafList.Count + m_umbrellaNum[m_currentTest];
            }
            //leaf
            else if (m_leafNum[m_currentTest] != 0)
            {
                // Here the leaf list's size is not added; the preset leaf count stands in for it,
                // e.g. 4 butterflies + 1 water item + a preset of 3 gives 8.
                shownTotal = m_butterflyList.Count + m_waterList.Count + m_leafNum[m_currentTest];
            }
            //water
            else if (m_waterNum[m_currentTest] != 0)
            {
                shownTotal = m_butterflyList.Count + m_waterNum[m_currentTest];
            }

            // On a match the reveal begins with the row at m_moveIndex, which NewTest resets to 0.
            if (shownTotal == m_sum[m_currentTest])
            {
                StartCoroutine(MoveNum(m_moveIndex));
            }
            else
            {
                // Shows the wrong total, then moves it beside Num1 of the first m_numList entry
                // while scaling it to 1. It shifts 0.25 right and back, turns red and drops to y =
                // -5. Each wait runs slightly past its tween so the steps never overlap.
                m_parent.transform.Find("Sum/Num").GetComponent<TextMesh>().text = shownTotal.ToString();
                yield return new WaitForSeconds(0.5f);
                iTween.MoveTo(m_parent.transform.Find("Sum/Num").gameObject, iTween.Hash("x", m_numList[0].transform.Find("Num1").position.x - 0.5f, "y", m_numList[0].transform.Find("Num1").position.y, "time", 0.8f, "EaseType", "linear"));
                iTween.ScaleTo(m_parent.transform.Find("Sum/Num").gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.85f);
                iTween.MoveTo(m_parent.transform.Find("Sum/Num").gameObject, iTween.Hash("x", m_numList[0].transform.Find("Num1").position.x - 0.25f, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                iTween.MoveTo(m_parent.transform.Find("Sum/Num").gameObject, iTween.Hash("x", m_numList[0].transform.Find("Num1").position.x - 0.5f, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.51f);
                m_parent.transform.Find("Sum/Num").GetComponent<TextMesh>().color = Color.red;
                iTween.MoveTo(m_parent.transform.Find("Sum/Num").gameObject, iTween.Hash("y", -5, "time", 0.8f, "EaseType", "linear"));
                
                yield return new WaitForSeconds(0.8f);
                // Marks the test failed before Finish so Finish takes its failure branch; the
                // beacons are placed relative to where the red number ended up.
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(m_parent.transform.Find("Sum/Num").position.x + 0.5f, 0, 0);
                p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0);

                Finish();
            }
        }
    }

    /// <summary>
    /// Creates ten copies of m_choiceList[m_para] in two rows of five under m_bg and adds each copy
    /// to the list for its category.
    /// </summary>
    private void BuildObject(int m_para = 1)
    {
        // The horizontal and vertical spacing below is read from this child's renderer bounds, so
        // its scale is set before any slot is placed.
        m_choiceObjPrefab.transform.Find("2").localScale = new Vector3(0.8f, 0.8f, 1);

        for(int i = 0; i < 10; i++)
        {
            m_choiceObj = Instantiate(m_choiceList[m_para]);
            m_choiceObj.name = i.ToString();
            m_choiceObj.transform.Find("Num").gameObject.SetActive(false);
            m_choiceObj.transform.Find("Bg").gameObject.SetActive(true);
            // Each slot starts with its sprite and number hidden and only the background showing,
            // while its collider and OnMouseAction stay enabled so it can receive mouse input.
            m_choiceObj.GetComponent<SpriteRenderer>().enabled = false;
            m_choiceObj.GetComponent<BoxCollider2D>().enabled = true;
            m_choiceObj.GetComponent<OnMouseAction>().enabled = true;

            if (i < 5)
            {
                if (i == 0)
                {
                    // The first slot of a row gets a collider 0.85 wide shifted 0.05 to the right;
                    // the last gets the same width shifted 0.05 to the left. The middle three are
                    // a full 1 wide.
                    m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1-0.15f, 0.72f);
                    m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.05f, 0);
                }
                else if(i == 4)
                {
                    m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1-0.15f, 0.72f);
                    m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(-0.05f, 0);
                }
                else
                {
                    m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1, 0.72f);
                    m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0, 0);
                }

                // x = -7.2 + i * (w + 0.25), where w is the measured width; with w = 1 the five
                // slots sit at -7.2, -5.95, -4.7, -3.45 and -2.2 on y = 3.
                m_choiceObj.transform.position = new Vector3(-7.2f + i * ((m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f)), 3, 0);
            }
            else
            {
                if (i - 5 == 0)
                {
                    m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1-0.15f, 0.72f);
                    m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.05f, 0);
                }
                else if (i - 5 == 4)
                {
                    m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1-0.15f, 0.72f);
                    m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(-0.05f, 0);
                }
                else
                {
                    m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1, 0.72f);
                    m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0, 0);
                }

                // The second row reuses the first row's columns via i - 5 and sits one measured
                // height plus 0.2 below y = 3.
                m_choiceObj.transform.position = new Vector3(-7.2f + (i - 5) * ((m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f)), 3 - m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.y - 0.2f, 0);
            }

            m_choiceObj.transform.SetParent(m_bg.transform);

            if (m_choiceList[m_para].name == "1")
            {
                m_leafList.Add(m_choiceObj);
            }
            else if (m_choiceList[m_para].name == "2")
            {
                m_waterList.Add(m_choiceObj);
            }
            else if (m_choiceList[m_para].name == "3")
            {
                m_butterflyList.Add(m_choiceObj);
            }

            // The buttons are rebuilt once per call, on the first slot, so they can take that
            // slot's y.
            if (i == 0)
            {
                m_buttonList.Clear();
                for(int k = 0; k < 4; k++)
                {
                    m_button = Instantiate(m_buttonPrefab);
                    m_button.name = k.ToString();
                    m_button.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                    m_button.transform.position = new Vector3(-7.75f, m_choiceObj.transform.position.y, 0);
                    m_button.transform.SetParent(m_bg.transform);
                    m_buttonList.Add(m_button);

                    // Only the button whose index equals the row's numeric name stays active: for
                    // row "2", button "2". int.Parse throws if the name is not an integer.
                    if (k != int.Parse(m_choiceList[m_para].name))
                    {
                        m_button.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Advances m_moveIndex first, so the next call handles the following row. Copies the row's
    /// label into a flying number and empties the label, then lifts the row to y = 3. It spawns as
    /// many copies as the number shows and spreads them out around the row's position.
    /// </summary>
    private IEnumerator MoveNum(int rowIndex)
    {
        m_moveIndex++;

        m_number = Instantiate(m_numberPrefab);
        m_number.GetComponent<TextMesh>().text = m_choiceList[rowIndex].transform.Find("Num").GetComponent<TextMesh>().text;
        m_number.transform.position = m_choiceList[rowIndex].transform.Find("Num").position;
        m_choiceList[rowIndex].transform.Find("Num").GetComponent<TextMesh>().text = string.Empty;
        iTween.MoveTo(m_number, iTween.Hash("x", -6.0f, "y", 4.2f, "time", 0.5f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(m_choiceList[rowIndex], iTween.Hash("y", 3.0f, "time", 0.5f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.55f);

        GameObject m_tempObj = null;
        // The loop bound is parsed from the flying number's text, so that text must be an integer
        // string; "0" spawns no copies.
        for(int i = 0; i < int.Parse(m_number.GetComponent<TextMesh>().text); i++)
        {
            m_tempObj = Instantiate(m_choiceList[rowIndex]);
            m_tempObj.name = i.ToString();
            m_tempObj.transform.SetParent(m_parent.transform);
            m_tempObj.transform.position = m_choiceList[rowIndex].transform.position;
            m_tempList.Add(m_tempObj);
        }

        // The original row is hidden, not destroyed, once its copies stand in its place.
        m_choiceList[rowIndex].SetActive(false);

        for (int i = 0; i < m_tempList.Count; i++)
        {
            // The two lists are filled index-aligned: each copy is paired with the flying number
            // while m_isDrawLine is true.
            m_lineStartPos.Add(m_tempList[i]);
        }

        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            m_lineEndPos.Add(m_number);
        }

        m_isDrawLine = true;

        // Lets the copies sit stacked for 0.3 seconds before they spread.
        yield return new WaitForSeconds(0.3f);

        //偶数
        if (m_tempList.Count%2 == 0)
        {
            for(int i = 0; i < m_tempList.Count; i++)
            {
                // Each copy shifts by (w + 0.05) * (n - 1 - 2i) / 2. For n = 3 and w = 1 the
                // copies move to x - 1.05, x and x + 1.05; for n = 4 the shifts are -1.575,
                // -0.525, +0.525 and +1.575, which centres either count on x.
                iTween.MoveTo(m_tempList[i], iTween.Hash("x", m_tempList[i].transform.position.x - ((m_tempList[i].transform.GetComponent<Renderer>().bounds.size.x+0.05f) * (m_tempList.Count - 1 - i * 2) / 2), "time", 0.35f, "EaseType", "linear"));
            }
        }
        //奇数
        else
        {
            for (int i = 0; i < m_tempList.Count; i++)
            {
                iTween.MoveTo(m_tempList[i], iTween.Hash("x", m_tempList[i].transform.position.x - ((m_tempList[i].transform.GetComponent<Renderer>().bounds.size.x+0.05f) * (m_tempList.Count - 1 - i * 2) / 2), "time", 0.35f, "EaseType", "linear"));
            }
        }

        yield return new WaitForSeconds(0.5f);
        // Line drawing stops only after the 0.35 second spread has finished, then the flying
        // number and the line pairs are discarded.
        m_isDrawLine = false;

        Destroy(m_number);
       
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();

        if (m_choiceList[rowIndex].name == "3")
        {
            // The spread copies replace the category's list, so later steps work on them instead
            // of the grid slots. The extra animation runs only when m_currentLevel is above 0.
            m_butterflyList.Clear();
            for (int i = 0; i < m_tempList.Count; i++)
            {
                m_butterflyList.Add(m_tempList[i]);
            }
            m_tempList.Clear();

            if (m_currentLevel > 0)
            {
                StartCoroutine(ButterAnimation());
            }
        }
        //leaf
        else if (m_choiceList[rowIndex].name == "1")
        {
            // Same replacement as for "3", for the leaf list.
            m_leafList.Clear();
            for (int i = 0; i < m_tempList.Count; i++)
            {
                m_leafList.Add(m_tempList[i]);
            }
            m_tempList.Clear();

            if (m_currentLevel > 0)
            {
                StartCoroutine(LeafAnimation());
            }
        }
        else if (m_choiceList[rowIndex].name == "0")
        {
            // Row "0" fills m_umbrellaList, which the grid builder never fills.
            m_umbrellaList.Clear();
            for (int i = 0; i < m_tempList.Count; i++)
            {
                m_umbrellaList.Add(m_tempList[i]);
            }
            m_tempList.Clear();

            if (m_currentLevel > 0)
            {
                StartCoroutine(UmbrellaAnimation());
            }
        }
        //water
        else if (m_choiceList[rowIndex].name == "2")
        {
            // Same replacement for the water list; a row whose name matches none of the four
            // leaves m_tempList holding its copies.
            m_waterList.Clear();
            for (int i = 0; i < m_tempList.Count; i++)
            {
                m_waterList.Add(m_tempList[i]);
            }
            m_tempList.Clear();

            if (m_currentLevel > 0)
            {
                StartCoroutine(WaterAnimation());
            }
        }
    }
}
