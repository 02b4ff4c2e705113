/*
 * Animates the ones-column and tens-column steps of a bead-abacus multiplication, then grades the
 * learner's picked digit for each column. EquationMulAnswer2 handles column 3 of the equation text
 * lists with individual beads, and EquationMulAnswer3 handles column 4 with ten beads. Each one
 * clears m_listCurrBead, turns the first operand's digit (or its regrouped digit) into a moving
 * label and a stack of beads, and starts Equation2 for the second operand. It then runs
 * BalloonMove and MulMove, with fixed waits sized to outlast each tween. A match in column 3
 * clears m_duringAnimation and moves m_border under column 4. A match in column 4 calls
 * PassTrouble, and any mismatch turns the answer red and calls Failing.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public partial class ArithmeticAlgorithmManager : SectionManager
{

    //.............. 곱셈
    IEnumerator EquationMulAnswer2()
    {

        // Beads left over from the previous step are removed first, so that later counts of
        // m_listCurrBead only see beads added during this step.
        DesstroyList(m_listCurrBead);

        // The label starts at the first operand's column-3 cell and is recorded in m_listMoveText,
        // so it can be hidden together with the other moving labels once MulMove has run.
        GameObject obj = Instantiate(m_text, m_listTextEquation1[3].transform.position, Quaternion.identity);
        m_listMoveText.Add(obj);
        obj.GetComponent<TextMesh>().fontSize = 100;
        obj.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);

     
        // An empty cell becomes "0", so the comparisons below send it to the no-bead path instead
        // of reaching int.Parse on an empty string.
        if (m_listTextEquation1[3].GetComponent<TextMesh>().text == string.Empty)
        {
            m_listTextEquation1[3].GetComponent<TextMesh>().text = "0";
        }

        // When the child sprite of the equation cell is enabled, the digit shown comes from
        // m_listRegroupText rather than from the equation text itself.
        if (m_listTextEquation1[3].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
        {
            // A regrouped digit of "0" skips bead creation. Only the label slides down, and the
            // method goes straight on to the second operand.
            if (m_listRegroupText[3].GetComponent<TextMesh>().text != "0")
            {
                obj.GetComponent<TextMesh>().text = m_listRegroupText[3].GetComponent<TextMesh>().text;
                // The label tweens for 0.8 s and the wait lasts 0.85 s, so obj has reached (1,
                // -4.5) before its position is read to place the beads.
                iTween.MoveTo(obj, iTween.Hash("x", 1,"y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.85f);
                // One bead is cloned from child 2 of m_bead per unit of the digit, so the regroup
                // text must parse as an integer. For example, "3" yields three beads.
                for (int i = 0; i < int.Parse(m_listRegroupText[3].GetComponent<TextMesh>().text); i++)
                {
                    GameObject prefab = Instantiate(m_bead.transform.GetChild(2).gameObject);
                    m_listBeadIndiviual1.Add(prefab);
                }

                // Beads stack upward from the label. Index i sits at label y + 0.5 +
                // m_beadlength*(i + 0.5), so with the label at y = -4.5 the first bead is at -4 +
                // 0.5*m_beadlength.
                for (int i = 0; i < m_listBeadIndiviual1.Count; i++)
                {
                    m_listBeadIndiviual1[i].transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + 0.5f + m_beadlength * (i + 0.5f));//주판알 위치
                    m_listBeadIndiviual1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            else
            {
                // With a zero digit no beads are made. m_listBeadIndiviual1 keeps its current
                // count for the comparison against the second operand further down.
                obj.GetComponent<TextMesh>().text = "0";
                iTween.MoveTo(obj, iTween.Hash("x", 1, "y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
            }
        }
        else
        {
            // This path uses the equation cell's own digit, and the empty-to-"0" rewrite above
            // guarantees that int.Parse gets a value here.
            if (m_listTextEquation1[3].GetComponent<TextMesh>().text != "0")
            {
                obj.GetComponent<TextMesh>().text = m_listTextEquation1[3].GetComponent<TextMesh>().text;
                iTween.MoveTo(obj, iTween.Hash("x", 1, "y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.85f);
                // Same bead construction as the regrouped path, but the count comes from the
                // equation cell text.
                for (int i = 0; i < int.Parse(m_listTextEquation1[3].GetComponent<TextMesh>().text); i++)
                {
                    GameObject prefab = Instantiate(m_bead.transform.GetChild(2).gameObject);
                    m_listBeadIndiviual1.Add(prefab);
                }

                for (int i = 0; i < m_listBeadIndiviual1.Count; i++)
                {
                    m_listBeadIndiviual1[i].transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + 0.5f + m_beadlength * (i + 0.5f));//주판알 위치
                    m_listBeadIndiviual1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            else
            {
                obj.GetComponent<TextMesh>().text = "0";
                iTween.MoveTo(obj, iTween.Hash("x", 1, "y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
            }
            
         }

        // This extra 0.85 s lets the first operand's beads settle before the second operand is
        // animated beside them at x = 3.
        yield return new WaitForSeconds(0.85f);
        // Equation2 is started rather than awaited. The 0.85 s wait that follows gives it time to
        // act on m_listBeadIndiviual2 before the count comparison reads that list.
        StartCoroutine(Equation2(m_listTextEquation2, 3, new Vector2(3f, -4.5f), m_listBeadIndiviual2, m_beadborder, true));
        Movesymbol(false, 0f);
        yield return new WaitForSeconds(0.85f);

        //곱셈에서 첫번째 수의 일의 자리수가 두번째 수를 넘어가 곱셈이 될 경우
        if (m_listBeadIndiviual1.Count < m_listBeadIndiviual2.Count)
        {
            // In this branch m_listBeadIndiviual1 is handed to LoanMove rather than appended to
            // m_listCurrBead, and the following 1.5 s wait covers it before the balloon animation
            // starts.
            StartCoroutine(LoanMove(4, m_listBeadIndiviual1, m_bead.transform.GetChild(3).gameObject, m_bead.transform.GetChild(2).gameObject,3, 6,6,false, false));
            yield return new WaitForSeconds(1.5f);
            StartCoroutine(BalloonMove(m_listBeadIndiviual2));
            yield return new WaitForSeconds(3.3f);
            StartCoroutine(MulMove(m_listBeadIndiviual2, m_listBeadIndiviual, 3));
            yield return new WaitForSeconds(2.7f);

            // The operand labels are shrunk to zero scale, not destroyed, so the objects remain in
            // m_listMoveText.
            for (int i = 0; i < m_listMoveText.Count; i++)
            {
                m_listMoveText[i].transform.localScale = new Vector2(0f, 0f);
            }

            // An empty result cell is rewritten to "0" and hidden. This keeps the int.Parse below
            // valid and keeps a zero result out of view.
            if (m_listTextEquation3[3].GetComponent<TextMesh>().text == string.Empty)
            {
                m_listTextEquation3[3].GetComponent<TextMesh>().text = "0";
                m_listTextEquation3[3].transform.localScale = new Vector2(0f, 0f);
            }
          
            // The learner's choice is read from the fifth character of m_pickedObj's name, so that name
            // must hold a digit at index 4, or int.Parse throws and the coroutine stops before any
            // feedback is shown.
            if (int.Parse(m_pickedObj.name.Substring(4, 1)) == int.Parse(m_listTextEquation3[3].GetComponent<TextMesh>().text))
            {
                // On a correct pick, answer label 2 slides onto the column-3 result cell over 0.5
                // s, and the 0.55 s wait lets it land before input is re-enabled.
                iTween.MoveTo(m_listAnswerText[2].gameObject, iTween.Hash("x", m_listTextEquation3[3].transform.position.x, "y", m_listTextEquation3[3].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.55f);
                // Clearing m_duringAnimation here (unlike the column-4 success path) leaves the
                // exercise open for the learner's tens-column pick.
                m_duringAnimation = false;

                if (m_listTextEquation3[3].GetComponent<TextMesh>().text == string.Empty)
                {
                    m_listAnswerText[2].transform.localScale = new Vector2(0, 0);
                }
                // Both overlay sprites are enabled on the first m_listCurrBead.Count -
                // m_listBeadIndiviual2.Count beads of m_listBeadIndiviual. For example, 7 current
                // beads and 3 second-operand beads light indices 0 to 3. A zero or negative
                // difference lights none, and m_listBeadIndiviual must hold at least that many
                // entries.
                for (int i = 0; i < m_listCurrBead.Count - m_listBeadIndiviual2.Count; i++)
                {
                    m_listBeadIndiviual[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listBeadIndiviual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                }



                // The border moves 2.5 units below column 4 of the first operand, which marks the
                // tens column that EquationMulAnswer3 works on next.
                m_border.transform.position = new Vector2(m_listTextEquation1[4].transform.position.x, m_listTextEquation1[4].transform.position.y - 2.5f);
            }
            else
            {
                // m_duringAnimation stays true on a wrong pick, so no further picks are taken
                // while the failure animation and Failing run.
                m_duringAnimation = true;

                m_listAnswerText[2].GetComponent<TextMesh>().color = Color.red;
                iTween.MoveTo(m_listAnswerText[2].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.81f);

                // Failing is called only after the red label's 0.8 s drop has finished (0.81 s
                // wait).
                Failing();

            }
        }
        //일의 자리 계산의 결과가 10이 넘거나, 10은 넘지 않지만 그대로 중앙 주판에 남게 될 경우
        else
        {
            // With no borrowing needed, the first operand's beads join m_listCurrBead directly, so
            // MulMove gathers them together with the rest.
            for (int i = 0; i < m_listBeadIndiviual1.Count; i++)
            {
                m_listCurrBead.Add(m_listBeadIndiviual1[i]);
            }

            // An empty second-operand list skips BalloonMove and its 3.3 s wait. MulMove then
            // takes its branch that moves every bead in m_listCurrBead.
            if (m_listBeadIndiviual2.Count != 0)
            {
                StartCoroutine(BalloonMove(m_listBeadIndiviual2));
                yield return new WaitForSeconds(3.3f);
                StartCoroutine(MulMove(m_listBeadIndiviual2, m_listBeadIndiviual, 3));
                yield return new WaitForSeconds(2.7f);

                for (int i = 0; i < m_listMoveText.Count; i++)
                {
                    m_listMoveText[i].transform.localScale = new Vector2(0f, 0f);
                }

                if (m_listTextEquation3[3].GetComponent<TextMesh>().text == string.Empty)
                {
                    m_listTextEquation3[3].GetComponent<TextMesh>().text = "0";
                    m_listTextEquation3[3].transform.localScale = new Vector2(0f, 0f);
                }

                // Same check as the borrowing branch: the digit at index 4 of m_pickedObj's name
                // against the result cell in column 3.
                if (int.Parse(m_pickedObj.name.Substring(4, 1)) == int.Parse(m_listTextEquation3[3].GetComponent<TextMesh>().text))
                {
                    iTween.MoveTo(m_listAnswerText[2].gameObject, iTween.Hash("x", m_listTextEquation3[3].transform.position.x, "y", m_listTextEquation3[3].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.55f);
                    m_duringAnimation = false;

                    if (m_listTextEquation3[3].GetComponent<TextMesh>().text == string.Empty)
                    {
                        m_listAnswerText[2].transform.localScale = new Vector2(0, 0);
                    }


                    for (int i = 0; i < m_listCurrBead.Count - m_listBeadIndiviual2.Count; i++)
                    {
                        m_listBeadIndiviual[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listBeadIndiviual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                    }

                    m_border.transform.position = new Vector2(m_listTextEquation1[4].transform.position.x, m_listTextEquation1[4].transform.position.y - 2.5f);
                }
                else
                {
                    m_duringAnimation = true;

                    m_listAnswerText[2].GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_listAnswerText[2].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.81f);

                    Failing();

                }
            }
            else
            {
                // MulMove receives an empty list here, so it runs its all-beads branch.
                StartCoroutine(MulMove(m_listBeadIndiviual2, m_listBeadIndiviual, 3));
                yield return new WaitForSeconds(2.7f);

                for (int i = 0; i < m_listMoveText.Count; i++)
                {
                    m_listMoveText[i].transform.localScale = new Vector2(0f, 0f);
                }

                if (m_listTextEquation3[3].GetComponent<TextMesh>().text == string.Empty)
                {
                    m_listTextEquation3[3].GetComponent<TextMesh>().text = "0";
                    m_listTextEquation3[3].transform.localScale = new Vector2(0f, 0f);
                }

                // The grading and feedback below repeat the two branches above, for the case where
                // the second operand produced no beads.
                if (int.Parse(m_pickedObj.name.Substring(4, 1)) == int.Parse(m_listTextEquation3[3].GetComponent<TextMesh>().text))
                {
                    iTween.MoveTo(m_listAnswerText[2].gameObject, iTween.Hash("x", m_listTextEquation3[3].transform.position.x, "y", m_listTextEquation3[3].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.55f);
                    m_duringAnimation = false;

                    if (m_listTextEquation3[3].GetComponent<TextMesh>().text == string.Empty)
                    {
                        m_listAnswerText[2].transform.localScale = new Vector2(0, 0);
                    }


                    for (int i = 0; i < m_listCurrBead.Count - m_listBeadIndiviual2.Count; i++)
                    {
                        m_listBeadIndiviual[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listBeadIndiviual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                    }

                    m_border.transform.position = new Vector2(m_listTextEquation1[4].transform.position.x, m_listTextEquation1[4].transform.position.y - 2.5f);
                }
                else
                {
                    m_duringAnimation = true;

                    m_listAnswerText[2].GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_listAnswerText[2].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.81f);

                    Failing();
                }
            }
        }
    }

    /// <summary>
    /// Tens-column counterpart of EquationMulAnswer2. It reads column 4, uses ten beads from child
    /// 3 of m_bead with m_listBeadTen1, m_listBeadTen2 and m_listBeadTen, and has no borrowing
    /// branch. The first operand's beads always join m_listCurrBead. A correct pick hides a "0"
    /// answer label, lights the bead overlays and calls PassTrouble with m_duringAnimation left
    /// true. A wrong pick drops answer label 3 in red and calls Failing.
    /// </summary>
    IEnumerator EquationMulAnswer3()
    {
      

        // The ones-column beads are removed here, so m_listCurrBead is rebuilt from the tens
        // operand alone.
        DesstroyList(m_listCurrBead);

        GameObject obj = Instantiate(m_text, m_listTextEquation1[4].transform.position, Quaternion.identity);
        m_listMoveText.Add(obj);
        obj.GetComponent<TextMesh>().fontSize = 100;
        obj.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);


        if (m_listTextEquation1[4].GetComponent<TextMesh>().text == string.Empty)
        {
            m_listTextEquation1[4].GetComponent<TextMesh>().text = "0";
        }

        // The enabled child sprite selects m_listRegroupText[4] as the digit source, as in the
        // ones column.
        if (m_listTextEquation1[4].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
        {
            if (m_listRegroupText[4].GetComponent<TextMesh>().text != "0")
            {
                obj.GetComponent<TextMesh>().text = m_listRegroupText[4].GetComponent<TextMesh>().text;
                iTween.MoveTo(obj, iTween.Hash("x", 1, "y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.85f);
                for (int i = 0; i < int.Parse(m_listRegroupText[4].GetComponent<TextMesh>().text); i++)
                {
                    // Child 3 of m_bead is the ten-bead template, while the ones column clones
                    // child 2.
                    GameObject prefab = Instantiate(m_bead.transform.GetChild(3).gameObject);
                    m_listBeadTen1.Add(prefab);
                }

                for (int i = 0; i < m_listBeadTen1.Count; i++)
                {
                    m_listBeadTen1[i].transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + 0.5f + m_beadlength * (i + 0.5f));//주판알 위치
                    m_listBeadTen1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            else
            {
                obj.GetComponent<TextMesh>().text = "0";
                iTween.MoveTo(obj, iTween.Hash("x", 1, "y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
            }
        }
        else
        {
            if (m_listTextEquation1[4].GetComponent<TextMesh>().text != "0")
            {
                obj.GetComponent<TextMesh>().text = m_listTextEquation1[4].GetComponent<TextMesh>().text;
                iTween.MoveTo(obj, iTween.Hash("x", 1, "y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.85f);
                for (int i = 0; i < int.Parse(m_listTextEquation1[4].GetComponent<TextMesh>().text); i++)
                {
                    GameObject prefab = Instantiate(m_bead.transform.GetChild(3).gameObject);
                    m_listBeadTen1.Add(prefab);
                }

                for (int i = 0; i < m_listBeadTen1.Count; i++)
                {
                    m_listBeadTen1[i].transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + 0.5f + m_beadlength * (i + 0.5f));//주판알 위치
                    m_listBeadTen1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            else
            {
                obj.GetComponent<TextMesh>().text = "0";
                iTween.MoveTo(obj, iTween.Hash("x", 1, "y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
            }

        }

        // The wait lets the ten beads settle before Equation2 runs for column 4 of the second
        // operand.
        yield return new WaitForSeconds(0.85f);
        StartCoroutine(Equation2(m_listTextEquation2, 4, new Vector2(3f, -4.5f), m_listBeadTen2, m_beadborder, true));
        Movesymbol(false, 0f);
        yield return new WaitForSeconds(0.85f);

        // All ten beads of the first operand are appended before the branch, because the tens
        // column has no borrowing path that would hand them elsewhere.
        for (int i = 0; i < m_listBeadTen1.Count; i++)
        {
            m_listCurrBead.Add(m_listBeadTen1[i]);
        }

        // BalloonMove runs only when Equation2 left ten beads in m_listBeadTen2. Otherwise MulMove
        // is called directly with the empty list.
        if (m_listBeadTen2.Count != 0)
        {
            StartCoroutine(BalloonMove(m_listBeadTen2));
            yield return new WaitForSeconds(3.3f);
            StartCoroutine(MulMove(m_listBeadTen2, m_listBeadTen, 4));
            yield return new WaitForSeconds(2.7f);

            for (int i = 0; i < m_listMoveText.Count; i++)
            {
                m_listMoveText[i].transform.localScale = new Vector2(0f, 0f);
            }

            if (m_listTextEquation3[4].GetComponent<TextMesh>().text == string.Empty)
            {
                m_listTextEquation3[4].GetComponent<TextMesh>().text = "0";
                m_listTextEquation3[4].transform.localScale = new Vector2(0f, 0f);
            }

            if (int.Parse(m_pickedObj.name.Substring(4, 1)) == int.Parse(m_listTextEquation3[4].GetComponent<TextMesh>().text))
            {
                iTween.MoveTo(m_listAnswerText[3].gameObject, iTween.Hash("x", m_listTextEquation3[4].transform.position.x, "y", m_listTextEquation3[4].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.55f);

                if (m_listTextEquation3[4].GetComponent<TextMesh>().text == string.Empty)
                {
                    m_listAnswerText[3].transform.localScale = new Vector2(0, 0);
                }

                // A correct tens digit of "0" is hidden, so the finished product shows no leading
                // zero.
                if (m_listAnswerText[3].GetComponent<TextMesh>().text == "0")
                {
                    m_listAnswerText[3].transform.localScale = new Vector2(0, 0);
                }

                // The overlay loop starts at m_listBeadTen2.Count and stops before
                // m_listCurrBead.Count - m_listBeadTen2.Count. For example, 2 second-operand beads
                // and 7 current beads light indices 2 to 4. Fewer than twice as many current beads
                // as second-operand beads lights none.
                for (int i = m_listBeadTen2.Count; i < m_listCurrBead.Count - m_listBeadTen2.Count; i++)
                {
                    m_listBeadTen[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listBeadTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                }

                // m_duringAnimation is set to true, which keeps input blocked after the last
                // column, and PassTrouble follows.
                m_duringAnimation = true;

               
                PassTrouble();
            }
            else
            {
                m_duringAnimation = true;

                m_listAnswerText[3].GetComponent<TextMesh>().color = Color.red;
                iTween.MoveTo(m_listAnswerText[3].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.81f);

                Failing();

            }
        }
        else
        {
            // With an empty m_listBeadTen2, this is the only animation before grading.
            StartCoroutine(MulMove(m_listBeadTen2, m_listBeadTen, 4));
            yield return new WaitForSeconds(2.7f);

            for (int i = 0; i < m_listMoveText.Count; i++)
            {
                m_listMoveText[i].transform.localScale = new Vector2(0f, 0f);
            }

            if (m_listTextEquation3[4].GetComponent<TextMesh>().text == string.Empty)
            {
                m_listTextEquation3[4].GetComponent<TextMesh>().text = "0";
                m_listTextEquation3[4].transform.localScale = new Vector2(0f, 0f);
            }

            if (int.Parse(m_pickedObj.name.Substring(4, 1)) == int.Parse(m_listTextEquation3[4].GetComponent<TextMesh>().text))
            {
                iTween.MoveTo(m_listAnswerText[3].gameObject, iTween.Hash("x", m_listTextEquation3[4].transform.position.x, "y", m_listTextEquation3[4].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.55f);

                if (m_listTextEquation3[4].GetComponent<TextMesh>().text == string.Empty)
                {
                    m_listAnswerText[3].transform.localScale = new Vector2(0, 0);
                }

                if (m_listAnswerText[3].GetComponent<TextMesh>().text == "0")
                {
                    m_listAnswerText[3].transform.localScale = new Vector2(0, 0);
                }

                for (int i = m_listBeadTen2.Count; i < m_listCurrBead.Count - m_listBeadTen2.Count; i++)
                {
                    m_listBeadTen[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listBeadTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                }

                m_duringAnimation = true;
               
                PassTrouble();
            }
            else
            {
                m_duringAnimation = true;

                m_listAnswerText[3].GetComponent<TextMesh>().color = Color.red;
                iTween.MoveTo(m_listAnswerText[3].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.81f);

                Failing();

            }
        }

    }

    //주판안에 필셈의 결과값

    IEnumerator MulMove(List<GameObject> list, List<GameObject> list1, int a)
    {
        // Gathers beads from m_listCurrBead into the column of list1, then spawns the learner's
        // digit and drops it to the result row under column a of m_listTextEquation2. list1 must
        // be non-empty because list1[0] and its last entry set the target. An empty list moves
        // every current bead; otherwise moving starts at index list.Count - 1.
        if (list.Count == 0)
        {
            for (int i = 0; i < m_listCurrBead.Count; i++)
            {
                // Each bead first flies to half a unit above the top of list1, and the 1.1 s wait
                // lets this 1 s tween finish before the beads are restacked.
                iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash("x", list1[0].transform.position.x, "y", list1[list1.Count - 1].transform.position.y + 0.5f, "time", 1f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(1.1f);

            for (int i = 0; i < m_listCurrBead.Count; i++)
            {
                // Bead i is restacked at list1[0].y + m_beadlength*i, so the beads form one column
                // rising from the bottom of list1.
                iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash("x", list1[0].transform.position.x, "y", list1[0].transform.position.y + m_beadlength * i, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(0.55f);

            // The digit label appears one unit above the top of list1, which is the same spot the
            // beads passed through.
            GameObject obj = Instantiate(m_text, new Vector2(list1[0].transform.position.x, list1[list1.Count - 1].transform.position.y + 1), Quaternion.identity);

            // The text placed here is the learner's digit from m_pickedObj's name, not a computed
            // result, and it is added to m_listAnswerText after the entries the answer steps use
            // by index.
            obj.GetComponent<TextMesh>().text = m_pickedObj.name.Substring(4, 1);

            obj.GetComponent<TextMesh>().fontSize = 100;
            obj.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
            m_listAnswerText.Add(obj);

            // The label drops 2.5 units below the second operand's column-a cell. That is the row
            // where the answer steps later read the equation-3 result.
            iTween.MoveTo(obj, iTween.Hash("x", m_listTextEquation2[a].transform.position.x, "y", m_listTextEquation2[a].transform.position.y - 2.5f, "time", 1f, "easetype", iTween.EaseType.linear));
        }
        else
        {
            // Beads before index list.Count - 1 stay where they are. For example, list.Count = 2
            // with 5 current beads moves indices 1 to 4.
            for (int i = list.Count - 1; i < m_listCurrBead.Count; i++)
            {
                iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash("x", list1[0].transform.position.x, "y", list1[list1.Count - 1].transform.position.y + 0.5f, "time", 1f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(1.1f);

            for (int i = list.Count - 1; i < m_listCurrBead.Count; i++)
            {
                // The offset (i - list.Count) starts at -1. With list.Count = 2, index 1 goes one
                // bead length below list1[0], and indices 2, 3 and 4 go at 0, 1 and 2 bead
                // lengths.
                iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash("x", list1[0].transform.position.x, "y", list1[0].transform.position.y + m_beadlength * (i - list.Count), "time", 0.5f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(0.55f);

            GameObject obj = Instantiate(m_text, new Vector2(list1[0].transform.position.x, list1[list1.Count - 1].transform.position.y + 1), Quaternion.identity);

            obj.GetComponent<TextMesh>().text = m_pickedObj.name.Substring(4, 1);

            obj.GetComponent<TextMesh>().fontSize = 100;
            obj.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
            m_listAnswerText.Add(obj);

            iTween.MoveTo(obj, iTween.Hash("x", m_listTextEquation2[a].transform.position.x, "y", m_listTextEquation2[a].transform.position.y - 2.5f, "time", 1f, "easetype", iTween.EaseType.linear));
        }


    }


}
