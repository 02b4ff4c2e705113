/*
 * Runs the animated check of one column in a place-value subtraction exercise. AnotherMoveErrorNum
 * clones a number label, sets its text to the block count of one column list, and draws lines from
 * each block to it. iTween MoveTo calls on the manager's own gameObject act as timers whose
 * oncomplete hands control to ShowErrorNum, then MoveErrorNum, then CompareNum, then the method
 * named MoveErrorObject. m_TempNum picks the source list and m_clickNum picks the sum slot. Lines
 * live in ListLines from drawBundleLines until MoveErrorNum destroys them. ShowFlowerButton
 * advances the on-screen controls column by column and ends with a slide-out that calls Finish.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public partial class RegroupingDualModeSubtractionManager : SectionManager
{
    /// <summary>
    /// Clears m_currentTestIsCorrect and raises m_duringAnimation before anything moves. m_TempNum
    /// values 1–3 pick the ones, tens and hundreds addend lists and put the label above that
    /// column's Up marker. Values 4–6 pick the augend lists and put it below. Any other value
    /// leaves temp empty and the clone where Instantiate placed it.
    /// </summary>
    private void AnotherMoveErrorNum()
    {
        m_currentTestIsCorrect = false;

        m_duringAnimation = true;
        // If no branch below matches, temp stays this empty list, so drawBundleLines draws
        // nothing.
        List<GameObject> temp = new List<GameObject>();

        // The clone copies SumOneNum's TextMesh font and style; its text is replaced below with a
        // block count.
        m_sumNum = Instantiate(m_whiteBox.transform.Find("SumOneNum").gameObject);
        // drawBundleLines checks for this exact name to choose the Pos start point, so renaming it
        // changes where the lines begin.
        m_sumNum.name = "SumNum";

        m_sumNum.GetComponent<TextMesh>().color = Color.blue;
        m_sumNum.transform.localScale = new Vector3(1f, 1f, 1f);

        if (m_TempNum == 1)
        {
            // A column with blocks puts the label 0.3 above Up; an empty one puts it 1.5 above.
            // For example, Up at y=2 gives 2.3 or 3.5.
            if (m_addendOneArray.Count != 0)
            {
                m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x, m_one.transform.Find("Up").position.y + 0.3f, 0f);
            }
            else
            {
                m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x, m_one.transform.Find("Up").position.y + 1.5f, 0f);
            }
            // The label shows the list's Count, so seven blocks give "7". temp refers to the same
            // list object, not a copy.
            m_sumNum.GetComponent<TextMesh>().text = m_addendOneArray.Count.ToString();
            temp = m_addendOneArray;
        }
        else if (m_TempNum == 2)
        {
            if (m_addendTenArray.Count != 0)
            {
                m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x, m_ten.transform.Find("Up").position.y + 0.3f, 0f);
            }
            else
            {
                m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x, m_ten.transform.Find("Up").position.y + 1.5f, 0f);
            }
            m_sumNum.GetComponent<TextMesh>().text = m_addendTenArray.Count.ToString();
            temp = m_addendTenArray;
        }
        else if (m_TempNum == 3)
        {
            if (m_addendHundredArray.Count != 0)
            {
                m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x, m_hundred.transform.Find("Up").position.y + 0.3f, 0f);
            }
            else
            {
                m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x, m_hundred.transform.Find("Up").position.y + 1.5f, 0f);
            }
            m_sumNum.GetComponent<TextMesh>().text = m_addendHundredArray.Count.ToString();
            temp = m_addendHundredArray;
        }
        else if (m_TempNum == 4)
        {
            // Augend labels go below Up: 2.5 below when the column has blocks, 1.5 below when it
            // is empty.
            if (m_augendOneArray.Count != 0)
            {
                m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x, m_one.transform.Find("Up").position.y - 2.5f, 0f);
            }
            else
            {
                m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x, m_one.transform.Find("Up").position.y - 1.5f, 0f);
            }
            m_sumNum.GetComponent<TextMesh>().text = m_augendOneArray.Count.ToString();
            temp = m_augendOneArray;
        }
        else if (m_TempNum == 5)
        {
            if (m_augendTenArray.Count != 0)
            {
                m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x, m_ten.transform.Find("Up").position.y - 2.5f, 0f);
            }
            else
            {
                m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x, m_ten.transform.Find("Up").position.y - 1.5f, 0f);
            }
            m_sumNum.GetComponent<TextMesh>().text = m_augendTenArray.Count.ToString();
            temp = m_augendTenArray;
        }
        else if (m_TempNum == 6)
        {
            if (m_augendHundredArray.Count != 0)
            {
                m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x, m_hundred.transform.Find("Up").position.y - 2.5f, 0f);
            }
            else
            {
                m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x, m_hundred.transform.Find("Up").position.y - 1.5f, 0f);
            }
            m_sumNum.GetComponent<TextMesh>().text = m_augendHundredArray.Count.ToString();
            temp = m_augendHundredArray;
        }

        // Kept hidden so the lines appear first; ShowErrorNum reveals it 0.25 s later.
        m_sumNum.SetActive(false);

        drawBundleLines(temp, m_sumNum);
        // A MoveTo with no target works only as a 0.25-second delay. iTween calls ShowErrorNum by
        // its string name, so renaming that method breaks the chain.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.25f, "oncomplete", "ShowErrorNum", "onCompleteTarget", gameObject));
    }

    private void ShowErrorNum()
    {
        m_sumNum.SetActive(true);
        // Putting the label under m_removeParent makes it ride along when ShowFlowerButton slides
        // that parent to y 2.5.
        m_sumNum.transform.SetParent(m_removeParent.transform);

        // A 0.5-second pause before the label starts moving.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorNum", "onCompleteTarget", gameObject));
    }

    private void MoveErrorNum()
    {
        // At level 1, m_TempNum also starts a move toward the source digit's slot, 0.5 left of it,
        // in the same call as the sum-slot move below.
        if (m_currentLevel == 1)
        {
            if (m_TempNum == 1)
            {
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("AddendOneNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("AddendOneNum").position.y, "easeType", "linear", "time", 0.5f));
            }
            else if (m_TempNum == 2)
            {
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("AddendTenNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("AddendTenNum").position.y, "easeType", "linear", "time", 0.5f));
            }
            else if (m_TempNum == 3)
            {
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("AddendHundredNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("AddendHundredNum").position.y, "easeType", "linear", "time", 0.5f));
            }
            else if (m_TempNum == 4)
            {
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("AugendOneNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("AugendOneNum").position.y, "easeType", "linear", "time", 0.5f));
            }
            else if (m_TempNum == 5)
            {
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("AugendTenNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("AugendTenNum").position.y, "easeType", "linear", "time", 0.5f));
            }
            else if (m_TempNum == 6)
            {
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("AugendHundredNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("AugendHundredNum").position.y, "easeType", "linear", "time", 0.5f));
            }
        }
        // m_clickNum 1, 2 and 3 aim at the ones, tens and hundreds sum slots, stopping 0.5 to
        // their left so the label lands beside the digit it is compared with. Other values start
        // no move here.
        if (m_clickNum == 1)
        {
            iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumOneNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("SumOneNum").position.y, "easeType", "linear", "time", 0.5f));
        }
        else if (m_clickNum == 2)
        {
            iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumTenNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("SumTenNum").position.y, "easeType", "linear", "time", 0.5f));
        }
        else if (m_clickNum == 3)
        {
            iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumHundredNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("SumHundredNum").position.y, "easeType", "linear", "time", 0.5f));
        }

        // Destroys the lines once the label is travelling. Clearing the list leaves ListLines
        // holding only lines that still exist, ready for the next drawBundleLines.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        // This wait matches the 0.5 s move, so CompareNum runs as the label arrives.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "CompareNum", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Compares the label's string to the slot's string, so the slot must be formatted like
    /// Count.ToString(): "07" would not match "7". Any m_clickNum other than 1 or 2, including 0,
    /// falls to the hundreds slot. On a match the label slides the last 0.5 into the slot over 0.25
    /// s and turns dark green. On a mismatch it turns red, stays beside the slot, and is queued in
    /// m_errorFlowerArray.
    /// </summary>
    private void CompareNum()
    {
        if (m_clickNum == 1)
        {
            if (m_sumNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text)
            {
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumOneNum").position.x, "y", m_whiteBox.transform.Find("SumOneNum").position.y, "easeType", "linear", "time", 0.25f));

                m_sumNum.GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f, 1f);
            }
            else
            {
                m_sumNum.GetComponent<TextMesh>().color = Color.red;
                m_errorFlowerArray.Add(m_sumNum);
            }
        }
        else if (m_clickNum == 2)
        {
            if (m_sumNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text)
            {
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumTenNum").position.x, "y", m_whiteBox.transform.Find("SumTenNum").position.y, "easeType", "linear", "time", 0.25f));

                m_sumNum.GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f, 1f);
            }
            else
            {
                m_sumNum.GetComponent<TextMesh>().color = Color.red;
                m_errorFlowerArray.Add(m_sumNum);
            }
        }
        else
        {
            if (m_sumNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text)
            {
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumHundredNum").position.x, "y", m_whiteBox.transform.Find("SumHundredNum").position.y, "easeType", "linear", "time", 0.25f));
                m_sumNum.GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f, 1f);
            }
            else
            {
                m_sumNum.GetComponent<TextMesh>().color = Color.red;
                m_errorFlowerArray.Add(m_sumNum);
            }
        }
        // The method named MoveErrorObject runs after 0.75 s, whether or not the digits matched.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Resets the correctness and compose flags and empties both flower lists, then sets up the
    /// next column by m_clickNum. At 0 it shows only the ones column; at 1 it switches to tens. At
    /// 2 it either finishes (level 0) or switches to hundreds. Any larger value finishes.
    /// </summary>
    private void ShowFlowerButton()
    {
        m_currentTestIsCorrect = true;
        m_clickComposeButton = false;

        m_moveFlowerArray.Clear();
        m_clickFlowerArray.Clear();

        if (m_clickNum == 0)
        {
            m_one.transform.Find("Up").gameObject.SetActive(true);
            m_one.transform.Find("Down").gameObject.SetActive(true);
            m_one.transform.Find("Zero").gameObject.SetActive(true);
            m_one.transform.Find("Flower").gameObject.SetActive(true);

            m_ten.transform.Find("Up").gameObject.SetActive(false);
            m_ten.transform.Find("Down").gameObject.SetActive(false);
            m_ten.transform.Find("Zero").gameObject.SetActive(false);
            m_ten.transform.Find("Flower").gameObject.SetActive(false);

            m_hundred.transform.Find("Up").gameObject.SetActive(false);
            m_hundred.transform.Find("Down").gameObject.SetActive(false);
            m_hundred.transform.Find("Zero").gameObject.SetActive(false);
            m_hundred.transform.Find("Flower").gameObject.SetActive(false);

            m_tips.SetActive(false);

            // Centres the block area. Below level 1 it uses half of three column widths, otherwise
            // half of two. With m_hX=4, m_tX=3 and m_oX=2 this gives x=-4.5 or x=-2.5.
            if (m_currentLevel < 1)
            {
                m_fixedParent.transform.position = new Vector3((-m_hX / 2) - (m_tX / 2) - (m_oX / 2), 0f, 0f);
            }
            else
            {
                m_fixedParent.transform.position = new Vector3((-m_tX / 2) - (m_oX / 2), 0f, 0f);
            }

            m_composeTen.SetActive(true);
            m_composeTen.GetComponent<BoxCollider2D>().enabled = true;
            m_composeTen.GetComponent<OnMouseAction>().enabled = true;
            // Hundred and thousand stay hidden but keep their collider and OnMouseAction enabled,
            // so they respond as soon as they are shown.
            m_composeHundred.SetActive(false);
            m_composeHundred.GetComponent<BoxCollider2D>().enabled = true;
            m_composeHundred.GetComponent<OnMouseAction>().enabled = true;
            m_composeThousand.SetActive(false);
            m_composeThousand.GetComponent<BoxCollider2D>().enabled = true;
            m_composeThousand.GetComponent<OnMouseAction>().enabled = true;
        }
        else if (m_clickNum == 1)
        {
            m_controlRodo = false;

            m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(false);
            // YellowBox keeps its y and moves to the tens addend slot's x.
            m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x, m_whiteBox.transform.Find("YellowBox").position.y, 0f);

            // If the tens list has more blocks than this test's m_addendTen value, the last
            // block's child named by this test's m_color entry is shown.
            if (m_addendTenArray.Count > m_addendTen[m_currentTest])
            {
                m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }

            if (m_currentLevel > 0)
            {
                // At level 1 and above, if tens addend blocks are fewer than tens augend blocks,
                // the hundred compose control and HundredToTenBorrowBg are shown.
                if (m_addendTenArray.Count < m_augendTenArray.Count)
                {
                    m_composeHundred.SetActive(true);
                    m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(true);
                }
            }
            // Turns off input on composeTen once the ones column is done.
            m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
            m_composeTen.GetComponent<OnMouseAction>().enabled = false;

            m_one.transform.Find("Up").gameObject.SetActive(false);
            m_one.transform.Find("Down").gameObject.SetActive(false);
            m_one.transform.Find("WhiteBox").gameObject.SetActive(false);

            m_ten.transform.Find("Up").gameObject.SetActive(true);
            m_ten.transform.Find("Down").gameObject.SetActive(true);
            m_ten.transform.Find("Zero").gameObject.SetActive(true);
            m_ten.transform.Find("Flower").gameObject.SetActive(true);
        }
        else if (m_clickNum == 2)
        {
            // Same surplus test for hundreds: the last block's colour child is shown when the
            // count exceeds m_addendHundred for this test.
            if (m_addendHundredArray.Count > m_addendHundred[m_currentTest])
            {
                m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }

            if (m_addendTenArray.Count > m_addendTen[m_currentTest])
            {
                // Unity destroys the object at the end of the frame; the entry is not removed from
                // m_addendTenArray here.
                Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
            }

            m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(false);
            m_ten.transform.Find("WhiteBox").gameObject.SetActive(false);
            m_ten.transform.Find("Up").gameObject.SetActive(false);
            m_ten.transform.Find("Down").gameObject.SetActive(false);

            // Level 0 has no hundreds step, so it slides out after tens. The fixed and remove
            // parents move to y 2.5 and the walking path to y -5.6 over 0.5 s. Only the path tween
            // carries the Finish callback; it fires when all three moves end together.
            if (m_currentLevel < 1)
            {
                m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);

                iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
            }
            else
            {
                // Level 1 and above go on to hundreds: the box moves to the hundreds slot, input
                // on composeHundred is turned off, and the hundreds controls are shown.
                m_controlRodo = false;

                m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.Find("AddendHundredNum").position.x, m_whiteBox.transform.Find("YellowBox").position.y, 0f);
                m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
                m_composeHundred.GetComponent<OnMouseAction>().enabled = false;

                m_hundred.transform.Find("Up").gameObject.SetActive(true);
                m_hundred.transform.Find("Down").gameObject.SetActive(true);
                m_hundred.transform.Find("Zero").gameObject.SetActive(true);
                m_hundred.transform.Find("Flower").gameObject.SetActive(true);
            }
        }
        else
        {
            // After the hundreds column this sets m_controlRodo and hides the remaining controls.
            // It then runs the same slide-out and Finish callback as level 0.
            m_controlRodo = true;

            m_hundred.transform.Find("Up").gameObject.SetActive(false);
            m_hundred.transform.Find("Down").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(false);

            m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);
            m_hundred.transform.Find("WhiteBox").gameObject.SetActive(false);

            iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
        }
    }

    /// <summary>
    /// Chooses where the lines end relative to tempEnd. At level 1 with m_clickNum 0 they aim 0.5
    /// above it; in every other case they aim 0.4 below. It then draws one blue two-point line of
    /// width 0.05 per block and adds each to ListLines.
    /// </summary>
    private void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd)
    {
        float correctX = 0f;
        float correctY = 0f;
        if (m_currentLevel == 1)
        {
            if (m_clickNum == 0)
            {
                correctX = 0f;
                correctY = 0.5f;
            }
            else
            {
                correctX = 0f;
                correctY = -0.4f;
            }
        }
        else
        {
            correctX = 0f;
            correctY = -0.4f;
        }

        // linePoints is refilled for each block before a new VectorLine is built from it.
        for (int i = 0; i < tempStart.Count; i++)
        {
            // Only the cloned label with m_clickNum 1 starts lines at each block's Pos child. A
            // block without Pos makes Find return null and the position access throw.
            if (tempEnd.name == "SumNum" && m_clickNum == 1)
            {
                linePoints[0] = new Vector2(tempStart[i].transform.Find("Pos").position.x, tempStart[i].transform.Find("Pos").position.y);
            }
            else
            {
                linePoints[0] = new Vector2(tempStart[i].transform.position.x, tempStart[i].transform.position.y);
            }
            // The end point is the same for every block, so the lines fan out from the blocks and
            // meet at the label.
            linePoints[1] = new Vector2(tempEnd.transform.position.x + correctX, tempEnd.transform.position.y + correctY);

            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();

            ListLines.Add(line);
        }

        // Switches the Vectrosity canvas to world space with sortingOrder 9, but only while its
        // order is below 7. An order of 7 or 8 is left unchanged.
        if (GameObject.Find("VectorCanvas"))
        {
            if (GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 7)
            {
                GameObject vectorCanvas = GameObject.Find("VectorCanvas");
                vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                vectorCanvas.GetComponent<Canvas>().sortingOrder = 9;
            }
        }
    }
}
