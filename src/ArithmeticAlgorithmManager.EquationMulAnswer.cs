/*
 * Two coroutines each play out one column of a column-by-column answer check: EquationMulAnswer
 * handles index 0 of the equation text lists and EquationMulAnswer1 handles index 1. Each lays out
 * bead objects for the first and second operand digits. It starts LoanMove first when the first
 * operand is smaller, then runs BalloonMove and MulMove, and compares the result digit in
 * m_listTextEquation3 with the digit the player picked. A match slides the picked answer text into
 * place, clears m_duringAnimation and moves m_border under m_listTextEquation1; a mismatch turns
 * the answer red, drops it and calls Failing. Steps are ordered only by fixed WaitForSeconds
 * pauses, and both methods share m_listCurrBead and m_listMoveText, so EquationMulAnswer1 first
 * passes column 0's m_listCurrBead to DesstroyList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Vectrosity;
using System.Collections;
using UnityEngine;

public partial class ArithmeticAlgorithmManager : SectionManager
{
    /// <summary>
    /// Handles column 0. The outer branches differ only in what runs before the answer check:
    /// LoanMove and BalloonMove when the first digit is smaller, otherwise BalloonMove only when
    /// the second bead list is non-empty; MulMove runs in every branch.
    /// </summary>
    private IEnumerator EquationMulAnswer()
    {
        // Starts Equation2 for the first operand digit at index 0, placed at (1, -4.5) with
        // m_bead's first child as the bead; the 0.85 s pause lets it run before the second operand
        // starts.
        StartCoroutine(Equation2(m_listTextEquation1, 0, new Vector2(1, -4.5f), m_listBeadHundredthCenti1, m_bead.transform.GetChild(0).gameObject, true));
        yield return new WaitForSeconds(0.85f);

        // The second operand goes to x = 3 with m_beadborder as its bead, and Movesymbol runs
        // alongside it.
        StartCoroutine(Equation2(m_listTextEquation2, 0, new Vector2(3, -4.5f), m_listBeadHundredthCenti2, m_beadborder, true));
        Movesymbol(false, 0);
        yield return new WaitForSeconds(0.85f);

        // Both index 0 texts must hold integers here or int.Parse throws. Digits 2 and 5 take the
        // LoanMove path; equal digits such as 4 and 4 go to the else branch.
        if (int.Parse(m_listTextEquation1[0].GetComponent<TextMesh>().text) < int.Parse(m_listTextEquation2[0].GetComponent<TextMesh>().text))
        {
            // LoanMove gets column 0 and m_bead's second and first children; the 1.5 s wait holds
            // BalloonMove back until it has run.
            StartCoroutine(LoanMove(1, m_listBeadHundredthCenti1, m_bead.transform.GetChild(1).gameObject, m_bead.transform.GetChild(0).gameObject, 0, 3, 4, true, true));
            yield return new WaitForSeconds(1.5f);

            StartCoroutine(BalloonMove(m_listBeadHundredthCenti2));
            yield return new WaitForSeconds(3.3f);

            // MulMove works from the second operand list into m_listBeadHundredthCenti, the list
            // whose sprites are re-enabled after a correct answer.
            StartCoroutine(MulMove(m_listBeadHundredthCenti2, m_listBeadHundredthCenti, 0));
            yield return new WaitForSeconds(2.7f);

            // Moved texts are hidden by zero scale rather than destroyed, so they stay in
            // m_listMoveText.
            for (int i = 0; i < m_listMoveText.Count; i++)
                m_listMoveText[i].transform.localScale = new Vector2(0, 0);

            // An empty result would make int.Parse below throw, so it becomes "0" and is hidden by
            // zero scale; a zero in this column is compared but not shown.
            if (m_listTextEquation3[0].GetComponent<TextMesh>().text == string.Empty)
            {
                m_listTextEquation3[0].GetComponent<TextMesh>().text = "0";
                m_listTextEquation3[0].transform.localScale = new Vector2(0, 0);
            }

            // The picked answer is read from the fifth character of m_pickedObj's name. That name must
            // be at least five characters long and have a digit there, or Substring or int.Parse
            // throws.
            if (int.Parse(m_pickedObj.name.Substring(4, 1)) == int.Parse(m_listTextEquation3[0].GetComponent<TextMesh>().text))
            {
                // The 0.55 s wait outlasts the 0.5 s tween, so later steps see the answer text in
                // its final place.
                iTween.MoveTo(m_listAnswerText[0].gameObject, iTween.Hash("x", m_listTextEquation3[0].transform.position.x,
                    "y", m_listTextEquation3[0].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.55f);

                // Only a correct answer clears this flag; the wrong-answer path sets it true
                // before Failing.
                m_duringAnimation = false;

                if (m_listTextEquation3[0].GetComponent<TextMesh>().text == string.Empty)
                {
                    m_listAnswerText[0].transform.localScale = new Vector2(0, 0);
                }

                // Re-enables children 1 and 2 on the first (m_listCurrBead count minus second list
                // count) beads of m_listBeadHundredthCenti. With 7 current beads and 3
                // second-operand beads, beads 0 to 3 are shown. A zero or negative difference runs
                // no pass, and the result list must hold at least that many beads.
                for (int i = 0; i < m_listCurrBead.Count - m_listBeadHundredthCenti2.Count; i++)
                {
                    m_listBeadHundredthCenti[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listBeadHundredthCenti[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                }
                // Puts m_border 2.5 units below the digit at index 1 of m_listTextEquation1, the
                // column EquationMulAnswer1 handles next.
                m_border.transform.position = new Vector2(m_listTextEquation1[1].transform.position.x, m_listTextEquation1[1].transform.position.y - 2.5f);
            }
            else
            {
                m_duringAnimation = true;

                m_listAnswerText[0].GetComponent<TextMesh>().color = Color.red;
                // Only y is tweened, so the red answer falls straight down to -4.5; the 0.81 s
                // wait lets the 0.8 s tween end before Failing.
                iTween.MoveTo(m_listAnswerText[0].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.81f);
                Failing();
            }
        }
        else
        {
            // Without a loan, the first operand beads join m_listCurrBead directly; that list sets
            // the bound of the re-enable loop and is later passed to DesstroyList.
            for (int i = 0; i < m_listBeadHundredthCenti1.Count; i++)
                m_listCurrBead.Add(m_listBeadHundredthCenti1[i].gameObject);

            if (m_listBeadHundredthCenti2.Count != 0)
            {
                // Runs only when the second operand has beads; the steps after it match the loan
                // path.
                StartCoroutine(BalloonMove(m_listBeadHundredthCenti2));
                yield return new WaitForSeconds(3.3f);

                StartCoroutine(MulMove(m_listBeadHundredthCenti2, m_listBeadHundredthCenti, 0));
                yield return new WaitForSeconds(2.7f);

                for (int i = 0; i < m_listMoveText.Count; i++)
                    m_listMoveText[i].transform.localScale = new Vector2(0, 0);

                if (m_listTextEquation3[0].GetComponent<TextMesh>().text == string.Empty)
                {
                    m_listTextEquation3[0].GetComponent<TextMesh>().text = "0";
                    m_listTextEquation3[0].transform.localScale = new Vector2(0, 0);
                }

                // Same picked-digit check as in the loan branch.
                if (int.Parse(m_pickedObj.name.Substring(4, 1)) == int.Parse(m_listTextEquation3[0].GetComponent<TextMesh>().text))
                {
                    iTween.MoveTo(m_listAnswerText[0].gameObject, iTween.Hash("x", m_listTextEquation3[0].transform.position.x,
                        "y", m_listTextEquation3[0].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.55f);

                    m_duringAnimation = false;

                    if (m_listTextEquation3[0].GetComponent<TextMesh>().text == string.Empty)
                    {
                        m_listAnswerText[0].transform.localScale = new Vector2(0, 0);
                    }

                    for (int i = 0; i < m_listCurrBead.Count - m_listBeadHundredthCenti2.Count; i++)
                    {
                        m_listBeadHundredthCenti[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listBeadHundredthCenti[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                    }
                    m_border.transform.position = new Vector2(m_listTextEquation1[1].transform.position.x, m_listTextEquation1[1].transform.position.y - 2.5f);
                }
                else
                {
                    m_duringAnimation = true;

                    m_listAnswerText[0].GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_listAnswerText[0].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.81f);
                    Failing();
                }
            }
            else
            {
                // With no second operand beads, BalloonMove and its 3.3 s wait are skipped and
                // MulMove starts at once.
                StartCoroutine(MulMove(m_listBeadHundredthCenti2, m_listBeadHundredthCenti, 0));
                yield return new WaitForSeconds(2.7f);

                for (int i = 0; i < m_listMoveText.Count; i++)
                    m_listMoveText[i].transform.localScale = new Vector2(0, 0);

                if (m_listTextEquation3[0].GetComponent<TextMesh>().text == string.Empty)
                {
                    m_listTextEquation3[0].GetComponent<TextMesh>().text = "0";
                    m_listTextEquation3[0].transform.localScale = new Vector2(0, 0);
                }

                if (int.Parse(m_pickedObj.name.Substring(4, 1)) == int.Parse(m_listTextEquation3[0].GetComponent<TextMesh>().text))
                {
                    iTween.MoveTo(m_listAnswerText[0].gameObject, iTween.Hash("x", m_listTextEquation3[0].transform.position.x,
                        "y", m_listTextEquation3[0].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.55f);

                    m_duringAnimation = false;

                    if (m_listTextEquation3[0].GetComponent<TextMesh>().text == string.Empty)
                    {
                        m_listAnswerText[0].transform.localScale = new Vector2(0, 0);
                    }

                    // Here the border moves before the sprites are re-enabled; no yield lies
                    // between them, so both land in the same frame.
                    m_border.transform.position = new Vector2(m_listTextEquation1[1].transform.position.x, m_listTextEquation1[1].transform.position.y - 2.5f);

                    for (int i = 0; i < m_listCurrBead.Count - m_listBeadHundredthCenti2.Count; i++)
                    {
                        m_listBeadHundredthCenti[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listBeadHundredthCenti[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
                else
                {
                    m_duringAnimation = true;

                    m_listAnswerText[0].GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_listAnswerText[0].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.81f);
                    Failing();
                }
            }
        }
    }

    /// <summary>
    /// Handles column 1. Unlike column 0, the first operand is not laid out by Equation2. A text
    /// clone is tweened to (1, -4.5), and one bead per unit is instantiated above it.
    /// </summary>
    private IEnumerator EquationMulAnswer1()
    {
        // Passes column 0's beads to DesstroyList before new ones are built; the list is refilled
        // further down when no loan is needed.
        DesstroyList(m_listCurrBead);

        // The clone starts on the index 1 digit and is tracked in m_listMoveText, so the hide loop
        // further down scales it to zero as well.
        var text = Instantiate(m_text, m_listTextEquation1[1].transform.position, Quaternion.identity);
        m_listMoveText.Add(text);
        text.GetComponent<TextMesh>().fontSize = 100;
        text.GetComponent<TextMesh>().color = new Color32(47,47,47,255);
        if (m_listTextEquation1[1].GetComponent<TextMesh>().text == string.Empty)
        {
            // An empty digit becomes "0", so the comparisons below treat it as a count of zero
            // beads.
            m_listTextEquation1[1].GetComponent<TextMesh>().text = "0";
        }

        // When the digit's first child sprite is shown, the count comes from m_listRegroupText[1] instead of
        // the equation text.
        if (m_listTextEquation1[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
        {
            if (m_listRegroupText[1].GetComponent<TextMesh>().text != "0")
            {
                text.GetComponent<TextMesh>().text = m_listRegroupText[1].GetComponent<TextMesh>().text;
                // The clone slides to (1, -4.5), the spot Equation2 uses for the first operand in
                // column 0. The 0.85 s wait lets the 0.8 s tween finish, so the beads stack at the
                // clone's final place.
                iTween.MoveTo(text, iTween.Hash("x", 1, "y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.85f);

                // One bead per unit of the regroup text, copied from m_bead's second child; that
                // text must parse as an integer.
                for (int i = 0; i < int.Parse(m_listRegroupText[1].GetComponent<TextMesh>().text); i++)
                {
                    var g = GameObject.Instantiate(m_bead.transform.GetChild(1).gameObject);
                    m_listBeadTenthDiec1.Add(g);
                }
                for (int i = 0; i < m_listBeadTenthDiec1.Count; i++)
                {
                    // Bead centres rise from 0.5 above the text in steps of m_beadlength. With
                    // m_beadlength 0.4 and the text at y = -4.5, bead 0 sits at -3.8 and bead 1 at
                    // -3.4. Any beads already in the list are placed too.
                    m_listBeadTenthDiec1[i].transform.position = new Vector2(text.transform.position.x,
                        text.transform.position.y + 0.5f + m_beadlength * (i + 0.5f));
                    m_listBeadTenthDiec1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            else
            {
                // A zero count gets no beads and no wait of its own; the shared 0.85 s wait below
                // still covers the tween.
                text.GetComponent<TextMesh>().text = "0";
                iTween.MoveTo(text, iTween.Hash("x", 1, "y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
            }
        }
        else
        {
            if (m_listTextEquation1[1].GetComponent<TextMesh>().text != "0")
            {
                // Same layout as the regroup case, driven by the equation digit itself.
                text.GetComponent<TextMesh>().text = m_listTextEquation1[1].GetComponent<TextMesh>().text;
                iTween.MoveTo(text, iTween.Hash("x", 1, "y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.85f);

                for (int i = 0; i < int.Parse(m_listTextEquation1[1].GetComponent<TextMesh>().text); i++)
                {
                    var g = GameObject.Instantiate(m_bead.transform.GetChild(1).gameObject);
                    m_listBeadTenthDiec1.Add(g);
                }

                for (int i = 0; i < m_listBeadTenthDiec1.Count; i++)
                {
                    m_listBeadTenthDiec1[i].transform.position = new Vector2(text.transform.position.x,
                        text.transform.position.y + 0.5f + m_beadlength * (i + 0.5f));
                    m_listBeadTenthDiec1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            else
            {
                text.GetComponent<TextMesh>().text = "0";
                iTween.MoveTo(text, iTween.Hash("x", 1, "y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
            }
        }

        yield return new WaitForSeconds(0.85f);
        // The second operand for column 1 is built by Equation2 at x = 3 into
        // m_listBeadTenthDiec2.
        StartCoroutine(Equation2(m_listTextEquation2, 1, new Vector2(3, -4.5f), m_listBeadTenthDiec2, m_beadborder, true));
        Movesymbol(false, 0);
        yield return new WaitForSeconds(0.85f);


        // Unlike column 0, this decision compares bead counts, not texts. On the regroup path, the
        // first count comes from m_listRegroupText[1].
        if (m_listBeadTenthDiec1.Count < m_listBeadTenthDiec2.Count)
        {
            // LoanMove gets column 1 and m_bead's third and second children, one child along from
            // column 0's call.
            StartCoroutine(LoanMove(3, m_listBeadTenthDiec1, m_bead.transform.GetChild(2).gameObject, m_bead.transform.GetChild(1).gameObject, 1, 4, 5, true, false));
            yield return new WaitForSeconds(1.5f);

            StartCoroutine(BalloonMove(m_listBeadTenthDiec2));
            yield return new WaitForSeconds(3.3f);

            StartCoroutine(MulMove(m_listBeadTenthDiec2, m_listBeadTenthDiec, 1));
            yield return new WaitForSeconds(2.7f);

            for (int i = 0; i < m_listMoveText.Count; i++)
                m_listMoveText[i].transform.localScale = new Vector2(0, 0);

            // Same empty-to-"0" guard as in column 0, here for index 1.
            if (m_listTextEquation3[1].GetComponent<TextMesh>().text == string.Empty)
            {
                m_listTextEquation3[1].GetComponent<TextMesh>().text = "0";
                m_listTextEquation3[1].transform.localScale = new Vector2(0, 0);
            }

            if (int.Parse(m_pickedObj.name.Substring(4, 1)) == int.Parse(m_listTextEquation3[1].GetComponent<TextMesh>().text))
            {
                iTween.MoveTo(m_listAnswerText[1].gameObject, iTween.Hash("x", m_listTextEquation3[1].transform.position.x,
                    "y", m_listTextEquation3[1].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.55f);

                m_duringAnimation = false;

                if (m_listTextEquation3[1].GetComponent<TextMesh>().text == string.Empty)
                {
                    m_listAnswerText[1].transform.localScale = new Vector2(0, 0);
                }

                // The border goes 2.5 units below the text at index 3 of m_listTextEquation1.
                m_border.transform.position = new Vector2(m_listTextEquation1[3].transform.position.x, m_listTextEquation1[3].transform.position.y - 2.5f);

                // Same re-enable loop as column 0, here over m_listBeadTenthDiec with the second
                // operand count subtracted.
                for (int i = 0; i < m_listCurrBead.Count - m_listBeadTenthDiec2.Count; i++)
                {
                    m_listBeadTenthDiec[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listBeadTenthDiec[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            else
            {
                m_duringAnimation = true;

                m_listAnswerText[1].GetComponent<TextMesh>().color = Color.red;
                iTween.MoveTo(m_listAnswerText[1].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.81f);
                Failing();
            }
        }
        else
        {
            // No loan: the first operand beads join m_listCurrBead, which sets the bound of the
            // re-enable loop.
            for (int i = 0; i < m_listBeadTenthDiec1.Count; i++)
                m_listCurrBead.Add(m_listBeadTenthDiec1[i].gameObject);

            if (m_listBeadTenthDiec2.Count != 0)
            {
                StartCoroutine(BalloonMove(m_listBeadTenthDiec2));
                yield return new WaitForSeconds(3.3f);

                StartCoroutine(MulMove(m_listBeadTenthDiec2, m_listBeadTenthDiec, 1));
                yield return new WaitForSeconds(2.7f);

                for (int i = 0; i < m_listMoveText.Count; i++)
                    m_listMoveText[i].transform.localScale = new Vector2(0, 0);


                if (m_listTextEquation3[1].GetComponent<TextMesh>().text == string.Empty)
                {
                    m_listTextEquation3[1].GetComponent<TextMesh>().text = "0";
                    m_listTextEquation3[1].transform.localScale = new Vector2(0, 0);
                }


                if (int.Parse(m_pickedObj.name.Substring(4, 1)) == int.Parse(m_listTextEquation3[1].GetComponent<TextMesh>().text))
                {
                    iTween.MoveTo(m_listAnswerText[1].gameObject, iTween.Hash("x", m_listTextEquation3[1].transform.position.x,
                        "y", m_listTextEquation3[1].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.55f);

                    m_duringAnimation = false;

                    if (m_listTextEquation3[1].GetComponent<TextMesh>().text == string.Empty)
                    {
                        m_listAnswerText[1].transform.localScale = new Vector2(0, 0);
                    }

                    for (int i = 0; i < m_listCurrBead.Count - m_listBeadTenthDiec2.Count; i++)
                    {
                        m_listBeadTenthDiec[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listBeadTenthDiec[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                    }

                    m_border.transform.position = new Vector2(m_listTextEquation1[3].transform.position.x, m_listTextEquation1[3].transform.position.y - 2.5f);
                }
                else
                {
                    m_duringAnimation = true;

                    m_listAnswerText[1].GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_listAnswerText[1].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.81f);
                    Failing();
                }
            }
            else
            {
                // Empty second operand: straight to MulMove, skipping BalloonMove.
                StartCoroutine(MulMove(m_listBeadTenthDiec2, m_listBeadTenthDiec, 1));
                yield return new WaitForSeconds(2.7f);

                for (int i = 0; i < m_listMoveText.Count; i++)
                    m_listMoveText[i].transform.localScale = new Vector2(0, 0);

                if (m_listTextEquation3[1].GetComponent<TextMesh>().text == string.Empty)
                {
                    m_listTextEquation3[1].GetComponent<TextMesh>().text = "0";
                    m_listTextEquation3[1].transform.localScale = new Vector2(0, 0);
                }


                if (int.Parse(m_pickedObj.name.Substring(4, 1)) == int.Parse(m_listTextEquation3[1].GetComponent<TextMesh>().text))
                {
                    iTween.MoveTo(m_listAnswerText[1].gameObject, iTween.Hash("x", m_listTextEquation3[1].transform.position.x,
                        "y", m_listTextEquation3[1].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.55f);

                    m_duringAnimation = false;

                    if (m_listTextEquation3[1].GetComponent<TextMesh>().text == string.Empty)
                    {
                        m_listAnswerText[1].transform.localScale = new Vector2(0, 0);
                    }

                    m_border.transform.position = new Vector2(m_listTextEquation1[3].transform.position.x, m_listTextEquation1[3].transform.position.y - 2.5f);

                    for (int i = 0; i < m_listCurrBead.Count - m_listBeadTenthDiec2.Count; i++)
                    {
                        m_listBeadTenthDiec[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listBeadTenthDiec[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                    }


                }
                else
                {
                    // Wrong pick for column 1: answer text 1 turns red, drops to y = -4.5, and
                    // Failing runs after the tween.
                    m_duringAnimation = true;

                    m_listAnswerText[1].GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_listAnswerText[1].gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.81f);
                    Failing();
                }
            }
        }

    }
}
