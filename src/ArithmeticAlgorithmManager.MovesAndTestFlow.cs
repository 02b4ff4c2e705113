/*
 * Animates borrows and carries in column arithmetic with beads, and scores and resets each test.
 * LoanMove, CarryMove and BalloonMove are coroutines that move beads with iTween and wait about as
 * long as each tween before the next step. LoanMove appends the receiving column and ten new beads
 * to m_listCurrBead. CarryMove later merges the last ten entries of that list, and BalloonMove
 * pairs its entries by index with its own list. PassTrouble and Failing both disable input and
 * hand the result to Finish, which updates the player and the status bar. NewTest destroys every
 * list and object built for a test and calls BuildSectionUI to start again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class ArithmeticAlgorithmManager : SectionManager {

    /// <summary>
    /// Animates a borrow in column subtraction. lendSlot is the column that lends, receiveSlot is
    /// the column that receives the ten, and secondLendSlot and thirdLendSlot are the next two
    /// lending columns, used only when lendSlot shows 0 and the flags hasSecondLender and
    /// hasThirdLender say that those columns hold a digit.
    /// </summary>
    private IEnumerator LoanMove(int lendSlot, List<GameObject> receiveColumnBeads, GameObject lendBead, GameObject receiveBead,int receiveSlot,int secondLendSlot,int thirdLendSlot,bool hasSecondLender,bool hasThirdLender)
    {
        
        // Loan beads from any earlier borrow are destroyed and the list emptied, so m_listloan
        // ends up holding only the ten beads created below.
        DesstroyList(m_listloan);
        // The lending column's m_listdelate sprite is switched on. The sprites of the second and
        // third lending columns are switched on further down only when a zero forces the borrow
        // onward.
        m_listdelate[lendSlot].GetComponent<SpriteRenderer>().enabled = true;
        // A small blue "1" is placed just left of and above the receiving digit. It goes into
        // m_listMoveText so that NewTest removes it.
        GameObject loantext = Instantiate(m_text, new Vector2(m_listTextEquation1[receiveSlot].transform.position.x - 0.3f, m_listTextEquation1[receiveSlot].transform.position.y + 0.1f), Quaternion.identity);
        TextMesh textloan = loantext.GetComponent<TextMesh>();
        textloan.text = "1";
        textloan.color = Color.blue;
        textloan.fontSize = 60;
        m_listMoveText.Add(loantext);
        //个位减1借10
        if (int.Parse(m_listTextEquation1[lendSlot].GetComponent<TextMesh>().text) > 0) 
            m_listRegroupText[lendSlot].GetComponent<TextMesh>().text = (int.Parse(m_listTextEquation1[lendSlot].GetComponent<TextMesh>().text) - 1)+"";
        else
        {
            // A lending digit of 0 cannot give a ten, so it shows 9 and the borrow passes to
            // secondLendSlot, and after a second 0 on to thirdLendSlot. Example: borrowing from 1
            // 0 0 shows 9, 9 and 0 from right to left, while a digit above 0 just drops by one, 7
            // becoming 6.
            m_listRegroupText[lendSlot].GetComponent<TextMesh>().text = "9";
            m_listdelate[secondLendSlot].GetComponent<SpriteRenderer>().enabled = true;
            //判断十位有没有数
            if (hasSecondLender)
            {
                // Each digit is read from the displayed text with int.Parse, so the column's
                // TextMesh must hold a single integer.
                if (int.Parse(m_listTextEquation1[secondLendSlot].GetComponent<TextMesh>().text) > 0)
                {
                    m_listRegroupText[secondLendSlot].GetComponent<TextMesh>().text = (int.Parse(m_listTextEquation1[secondLendSlot].GetComponent<TextMesh>().text) - 1) + "";
                    // Regroup digits sit 0.7 above the original digit at size 80, light blue and
                    // full scale. The same four steps repeat for every lending column touched.
                    m_listRegroupText[secondLendSlot].transform.position = new Vector2(m_listTextEquation1[secondLendSlot].transform.position.x, m_listTextEquation1[secondLendSlot].transform.position.y + 0.7f); 
                    m_listRegroupText[secondLendSlot].GetComponent<TextMesh>().fontSize = 80;
                    m_listRegroupText[secondLendSlot].GetComponent<TextMesh>().color = new Color32(98, 174, 238, 255);
                    m_listRegroupText[secondLendSlot].transform.localScale = new Vector2(1, 1);
                }
                else
                {
                    m_listRegroupText[secondLendSlot].GetComponent<TextMesh>().text = "9";
                    // The second digit is also 0, so the borrow moves to the third column, whose
                    // sprite is switched on before hasThirdLender is checked.
                    m_listdelate[thirdLendSlot].GetComponent<SpriteRenderer>().enabled = true;
                    m_listRegroupText[secondLendSlot].transform.position = new Vector2(m_listTextEquation1[secondLendSlot].transform.position.x, m_listTextEquation1[secondLendSlot].transform.position.y + 0.7f); 
                    m_listRegroupText[secondLendSlot].GetComponent<TextMesh>().fontSize = 80;
                    m_listRegroupText[secondLendSlot].GetComponent<TextMesh>().color = new Color32(98, 174, 238, 255);
                    m_listRegroupText[secondLendSlot].transform.localScale = new Vector2(1, 1);
                    if (hasThirdLender)
                    {
                        if (int.Parse(m_listTextEquation1[thirdLendSlot].GetComponent<TextMesh>().text) > 0)
                        {
                            m_listRegroupText[thirdLendSlot].GetComponent<TextMesh>().text = (int.Parse(m_listTextEquation1[thirdLendSlot].GetComponent<TextMesh>().text) - 1) + "";
                            m_listRegroupText[thirdLendSlot].transform.position = new Vector2(m_listTextEquation1[thirdLendSlot].transform.position.x, m_listTextEquation1[thirdLendSlot].transform.position.y + 0.7f); ;
                            m_listRegroupText[thirdLendSlot].GetComponent<TextMesh>().fontSize = 80;
                            m_listRegroupText[thirdLendSlot].GetComponent<TextMesh>().color = new Color32(98, 174, 238, 255);
                            m_listRegroupText[thirdLendSlot].transform.localScale = new Vector2(1, 1);
                        }
                        else
                        {
                            // A third zero also shows 9, and with no fourth lender the chain stops
                            // here.
                            m_listRegroupText[thirdLendSlot].GetComponent<TextMesh>().text = "9";
                            m_listRegroupText[thirdLendSlot].transform.position = new Vector2(m_listTextEquation1[thirdLendSlot].transform.position.x, m_listTextEquation1[thirdLendSlot].transform.position.y + 0.7f); ;
                            m_listRegroupText[thirdLendSlot].GetComponent<TextMesh>().fontSize = 80;
                            m_listRegroupText[thirdLendSlot].GetComponent<TextMesh>().color = new Color32(98, 174, 238, 255);
                            m_listRegroupText[thirdLendSlot].transform.localScale = new Vector2(1, 1);
                        }
                    }
                }
            }
        }

        // The lending column's own regroup digit is styled after the chain, whichever branch set
        // its text.
        m_listRegroupText[lendSlot].transform.position = new Vector2(m_listTextEquation1[lendSlot].transform.position.x, m_listTextEquation1[lendSlot].transform.position.y + 0.7f); 
        m_listRegroupText[lendSlot].GetComponent<TextMesh>().fontSize = 80;
        m_listRegroupText[lendSlot].GetComponent<TextMesh>().color = new Color32(98, 174, 238, 255);
        m_listRegroupText[lendSlot].transform.localScale = new Vector2(1, 1);
        
        // A copy of lendBead starts at the lending digit and stands for the borrowed ten on its
        // way to the receiving column at x = 1.
        GameObject staybead = Instantiate(lendBead, new Vector2(m_listTextEquation1[lendSlot].transform.position.x, m_listTextEquation1[lendSlot].transform.position.y + 0.1f), Quaternion.identity);
        staybead.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        // The bead is stacked on top of the existing column in receiveColumnBeads, or placed at
        // the floor (y = -4) plus half a bead height when the column is empty, so adjacent beads
        // touch.
        if (receiveColumnBeads.Count == 0)
            iTween.MoveTo(staybead, iTween.Hash("x", 1, "y", -4 + m_beadlength / 2, "time", 0.8f, "easetype", iTween.EaseType.linear));
        else
            iTween.MoveTo(staybead, iTween.Hash("x", 1, "y", receiveColumnBeads[receiveColumnBeads.Count - 1].transform.position.y + m_beadlength, "time", 0.8f, "easetype", iTween.EaseType.linear));
        // The 0.85 s wait is just longer than the 0.8 s move, so the bead has arrived before it is
        // split.
        yield return new WaitForSeconds(0.85f);
            // The borrowed bead is replaced by ten receiveBead copies that all start at its
            // position. These are the ten units the receiving column gains.
            for (int i = 0; i < 10; i++)
            {
                GameObject newbead1 = Instantiate(receiveBead, staybead.transform.position, Quaternion.identity);
                newbead1.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_listloan.Add(newbead1);
            }

            // A large dark "1" is placed at (0.5, -4.5) and named "000". Like the small one, it is
            // tracked in m_listMoveText for removal.
            GameObject currentNumberText = Instantiate(m_text, new Vector2(0.5f, -4.5f), Quaternion.identity);
            TextMesh text = currentNumberText.GetComponent<TextMesh>();
            text.text = "1";
            text.fontSize = 100;
            text.color = new Color32(47, 47, 47, 255);
            currentNumberText.transform.localScale = new Vector2(1, 1);
            currentNumberText.name = "000";
            m_listMoveText.Add(currentNumberText);
            Destroy(staybead);
            // All ten beads begin at one point, so moving bead i to the first bead's y plus i bead
            // lengths fans them into a touching stack. Bead 0 stays put and bead 9 rises nine bead
            // lengths.
            for (int i = 0; i < m_listloan.Count; i++)
            {
                iTween.MoveTo(m_listloan[i].gameObject, iTween.Hash("y", m_listloan[0].transform.position.y + m_beadlength * i, "time", 0.5f,"easetype",iTween.EaseType.linear));
            }
            yield return new WaitForSeconds(0.51f);
            // The receiving column's beads are appended before the ten loan beads, so the loan
            // beads are the last ten entries of m_listCurrBead. That is the slice CarryMove
            // merges.
            for (int i = 0; i < receiveColumnBeads.Count; i++)
            {
                m_listCurrBead.Add(receiveColumnBeads[i].gameObject);
            }
            for (int i = 0; i < m_listloan.Count; i++)
            {
                m_listCurrBead.Add(m_listloan[i].gameObject);
            }
    }

    /// <summary>
    /// Slides the beads in list to x = 1 and hooks each one under the m_listCurrBead entry at the
    /// same index, with that entry under m_ballon. It then flies the balloon left and 10 units up.
    /// list must be non-empty and m_listCurrBead must hold at least list.Count entries, or the
    /// indexing throws.
    /// </summary>
    private IEnumerator BalloonMove(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
            iTween.MoveTo(list[i].gameObject, iTween.Hash("x", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        // The balloon is placed 1 unit above the last bead in list, read after the slide has
        // finished.
        m_ballon.transform.position = new Vector2(list[list.Count - 1].transform.position.x,list[list.Count-1].transform.position.y + 1.0f); ;
        for (int i = 0; i < list.Count; i++)
        {
            // Parenting list[i] to m_listCurrBead[i] and that entry to the balloon makes both
            // beads follow the balloon's later moves without moving each one.
            list[i].transform.parent = m_listCurrBead[i].transform;
            m_listCurrBead[i].transform.parent = m_ballon.transform;
        }
        iTween.MoveTo(m_ballon, iTween.Hash("x", -0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_ballon, iTween.Hash("y", m_ballon.transform.position.y + 10, "time", 2f, "easetype", iTween.EaseType.linear))  ;
        yield return new WaitForSeconds(2.1f);
        for (int i = 0; i < list.Count; i++)
        {
            // After the rise, each carried m_listCurrBead entry is detached and scaled to zero.
            // list[i] is still its child, so it vanishes with it. The objects stay in their lists
            // until NewTest destroys them.
            m_listCurrBead[i].transform.parent = null;
            m_listCurrBead[i].transform.localScale = new Vector2(0f, 0f);
        }



    }
    /// <summary>
    /// Animates a carry. The last ten entries of m_listCurrBead merge into one bead that flies to
    /// column targetSlot, and m_listRegroupText[carrySlot] then shows the carried "1". Needs at
    /// least ten current beads.
    /// </summary>
    private IEnumerator CarryMove(GameObject bead, int targetSlot, int carrySlot)
    {
        
        // The loop runs from the last index down to Count - 10, which is exactly ten beads. With
        // 13 entries it touches indices 12 to 3, and each is lifted 0.5 units.
        for (int i = m_listCurrBead.Count-1; i > m_listCurrBead.Count - 11; i--)
            iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash("y", m_listCurrBead[i].transform.position.y+0.5f, "time", 0.3f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.31f);
        // All ten then drop to the current y of entry Count - 10, the first of the ten in list
        // order, so they gather at one height.
        for (int i = m_listCurrBead.Count - 1; i > m_listCurrBead.Count - 11; i--)
            iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash("y", m_listCurrBead[m_listCurrBead.Count - 10].transform.position.y, "time", 0.3f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        // The merged bead appears at entry Count - 9 before the ten are hidden by zero scale. They
        // are not removed from m_listCurrBead.
        GameObject newbead1 = Instantiate(bead, m_listCurrBead[m_listCurrBead.Count - 9].transform.position, Quaternion.identity);
        newbead1.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        for (int i = m_listCurrBead.Count - 1; i > m_listCurrBead.Count - 11; i--)
            m_listCurrBead[i].transform.localScale = new Vector2(0f, 0f);
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(newbead1, iTween.Hash("x", m_listTextEquation1[targetSlot].transform.position.x, "y", m_listTextEquation1[targetSlot].transform.position.y + 0.1f, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.8f);
        // The carry digit is placed 0.7 above where the merged bead landed. It starts at zero
        // scale so it can grow while the bead shrinks over the same 0.3 s.
        m_listRegroupText[carrySlot].transform.position = new Vector2(newbead1.transform.position.x, newbead1.transform.position.y + 0.7f);
        m_listRegroupText[carrySlot].GetComponent<TextMesh>().text = "1";
        m_listRegroupText[carrySlot].GetComponent<TextMesh>().fontSize = 80;
        m_listRegroupText[carrySlot].GetComponent<TextMesh>().color = new Color32(98, 174, 238, 255);
        m_listRegroupText[carrySlot].transform.localScale = new Vector2(0f, 0f);
        iTween.ScaleTo(newbead1, iTween.Hash("x", 0, "y", 0,"time",0.3f,"easetype",iTween.EaseType.linear));
        iTween.ScaleTo(m_listRegroupText[carrySlot], iTween.Hash("x", 1, "y", 1, "time", 0.3f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.31f);
        // The merged bead is destroyed only after the 0.31 s wait lets its shrink finish.
        Destroy(newbead1);


    }
    /// <summary>
    /// Disables clicks on every bead and zero object. The bead loop takes its count from
    /// m_listBeadHundredthCenti and uses it to index the other three lists, so they must be at
    /// least as long.
    /// </summary>
    private void TurnOffColliders()
    {
        for (int i = 0; i < m_listBeadHundredthCenti.Count; i++)
        {
            m_listBeadHundredthCenti[i].GetComponent<BoxCollider2D>().enabled = false;
            m_listBeadTenthDiec[i].GetComponent<BoxCollider2D>().enabled = false;
            m_listBeadIndiviual[i].GetComponent<BoxCollider2D>().enabled = false;
            m_listBeadTen[i].GetComponent<BoxCollider2D>().enabled = false;
        }
        for (int i = 0; i < m_listZero.Count; i++)
        {
            m_listZero[i].GetComponent<BoxCollider2D>().enabled = false;
        }
        
    }
    /// <summary>
    /// Handles a correct answer. It sets m_duringAnimation, disables colliders so no further clicks
    /// register, marks the test correct and scores it through Finish.
    /// </summary>
    protected void PassTrouble()
    {
        m_duringAnimation = true;
        TurnOffColliders();
        m_currentTestIsCorrect = true;
        Finish();



    }
    protected void Failing()
    {
        m_duringAnimation = true;
        TurnOffColliders();
        // m_click picks where p_beaconMiddle goes: 0.4 left of an equation digit, at y = 0. The
        // values 1, 2, 3 and 4 map to entries 0, 1, 3 and 4, and any other value leaves it where
        // it is.
        switch (m_click)
        {
            case 1:
                p_beaconMiddle.transform.position = new Vector2(m_listTextEquation1[0].transform.position.x - 0.4f, 0);
                break;
            case 2:
                p_beaconMiddle.transform.position = new Vector2(m_listTextEquation1[1].transform.position.x - 0.4f, 0);
                break;
            case 3:
                p_beaconMiddle.transform.position = new Vector2(m_listTextEquation1[3].transform.position.x - 0.4f, 0);
                break;
            case 4:
                p_beaconMiddle.transform.position = new Vector2(m_listTextEquation1[4].transform.position.x - 0.4f, 0);
                break;
            default:
                break;
        }
        
        m_currentTestIsCorrect = false;
        Finish();
    }
    private void InitAllfont()
    {
        // A TextMesh draws with its MeshRenderer's material, so the material is taken from the
        // same font for its glyphs to show.
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Tears down the whole scene and rebuilds it for the next test. Every list is destroyed and
    /// cleared and every single object destroyed before BuildSectionUI runs. The click count,
    /// animation flag and both lengths are reset so the new build starts from zero.
    /// </summary>
    protected override void NewTest()
    {
        DesstroyList(m_listdelate);
        DesstroyList(m_listZero);
        DesstroyList(m_listRegroupText);
        DesstroyList(m_listText);
        DesstroyList(m_listAnswerText);
        DesstroyList(m_listMoveText);
        DesstroyList(m_listTextEquation1);
        DesstroyList(m_listTextEquation2);
        DesstroyList(m_listTextEquation3);
        DesstroyList(m_listCurrBead);
        DesstroyList(m_listPialler);
        DesstroyList(m_listloan);
        DesstroyList(m_listBeadTen);
        DesstroyList(m_listBeadTen1);
        DesstroyList(m_listBeadTen2);
        DesstroyList(m_listBeadIndiviual);
        DesstroyList(m_listBeadIndiviual1);
        DesstroyList(m_listBeadIndiviual2);
        DesstroyList(m_listBeadTenthDiec);
        DesstroyList(m_listBeadTenthDiec1);
        DesstroyList(m_listBeadTenthDiec2);
        DesstroyList(m_listBeadHundredthCenti);
        DesstroyList(m_listBeadHundredthCenti1);
        DesstroyList(m_listBeadHundredthCenti2);
        
        Destroy(m_bj);
        Destroy(m_road);
        Destroy(m_zero);
        Destroy(m_text);
        Destroy(m_bead);
        Destroy(m_border);
        Destroy(m_ballon);
        Destroy(m_tree);
        Destroy(m_piller);
        Destroy(m_empty);
        Destroy(m_line);
        Destroy(m_equationsymbol);
        Destroy(m_beadborder);
        Destroy(m_delate);
        m_enter = true;
        m_pillerlength = 0f;
        m_beadlength = 0f;
        m_click = 0;
        m_duringAnimation = false;
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
    }
    /// <summary>
    /// Destroys every object in list and then clears it, so later code iterating the list sees no
    /// destroyed entries. An empty list is just cleared. Unity's Destroy takes effect at the end of
    /// the frame.
    /// </summary>
    private void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++) 
        {
            Destroy(list[i]);
        }
        list.Clear();
    }
    
    protected override void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    private void StartAnimation()
    {

    }

    /// <summary>
    /// Scores the finished test. On success m_currentTest goes up first, and progress is its share
    /// of m_maxTest, computed in float so integer division does not cut it to zero. After the 3rd
    /// of 10 tests, progress is 0.3. A failure leaves m_currentTest unchanged.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;

            float progress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
        
        
    }
    /// <summary>
    /// A coroutine that waits one second and then calls OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }



}
