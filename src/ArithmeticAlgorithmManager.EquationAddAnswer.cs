/*
 * Animates and checks one column of an addition with beads. Each addend digit is copied down to a
 * work row and turned into a stack of beads, and the second stack slides onto the first. The
 * combined beads in m_listCurrBead are then compared with the digit the learner picked.
 * EquationAddAnswer handles the rightmost column, including a carry when ten or more beads result,
 * and on success moves m_border to the next column. EquationAddAnswer1 handles that next column,
 * adds a carry bead when m_listRegroupText[0] shows "1", and then starts EquationAnswer1Carry.
 * Equation2 and Movesymbol record every text copy in m_listMoveText so the copies can all be
 * hidden in one pass before the answer lands.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public partial class ArithmeticAlgorithmManager : SectionManager
{

    /*
     * 將算式中的數字移到下方，並依數字產生珠子
     */
    IEnumerator Equation2(List<GameObject> list1, int a, Vector2 vec, List<GameObject> list2, GameObject bead, bool look)
    {
        // The digit is copied rather than moved, so the original stays in the equation while the
        // copy travels to vec.
        GameObject o = Instantiate(m_text, list1[a].transform.position, Quaternion.identity);
        // Recording the copy lets EquationAddAnswer hide every moved copy at once by scaling it to
        // zero.
        m_listMoveText.Add(o);
        o.GetComponent<TextMesh>().fontSize = 100;
        o.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
        // An empty digit slot counts as zero. When look is false, the original slot is also
        // hidden, so a zero that was never written does not appear in the equation.
        if (list1[a].GetComponent<TextMesh>().text == "")
        {
            list1[a].GetComponent<TextMesh>().text = "0";
            if (!look)
                list1[a].transform.localScale = new Vector2(0f, 0f);
        }
        // Only non-zero digits produce beads; the zero case in the else branch just moves a "0"
        // copy.
        if (list1[a].GetComponent<TextMesh>().text != "0")
        {
            o.GetComponent<TextMesh>().text = list1[a].GetComponent<TextMesh>().text;
            iTween.MoveTo(o, iTween.Hash(
                "x", vec.x,
                "y", vec.y,
                "time", 0.8f,
                "easetype", iTween.EaseType.linear
            ));
            // This waits slightly longer than the 0.8 s move, so the copy has arrived before the
            // beads are placed relative to its position.
            yield return new WaitForSeconds(0.85f);
            // The bead count is parsed from the digit's text. Example: "7" creates seven bead
            // instances from the given prefab. Text that is not an integer makes int.Parse throw.
            for (int i = 0; i < int.Parse(list1[a].GetComponent<TextMesh>().text); i++)
            {
                // The beads are appended to list2, which the caller owns and later reads to merge
                // the columns.
                GameObject bd = Instantiate(bead);
                list2.Add(bd);
            }
            // This loop runs over the whole of list2, not only the beads just created. Bead i is
            // centred at the copy's y plus 0.5 plus m_beadlength times (i + 0.5). The stack
            // therefore starts half a bead above a 0.5 gap and grows upward one bead length per
            // item.
            for (int i = 0; i < list2.Count; i++)
            {
                // All beads share the copy's x, so each stack sits directly above its digit in the
                // work row.
                list2[i].transform.position = new Vector2(o.transform.position.x, o.transform.position.y + 0.5f + m_beadlength * (i + 0.5f));
                //珠子排列
                list2[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        else
        {
            // For zero, the coroutine ends right after starting the move, with no wait, so the
            // caller's own waits keep the timing.
            o.GetComponent<TextMesh>().text = "0";
            iTween.MoveTo(o, iTween.Hash(
            "x", vec.x,
            "y", vec.y,
            "time", 0.8f,
            "easetype", iTween.EaseType.linear
            ));
        }
    }

    /*
     * 相加算法符號定義
     */
    void Movesymbol(bool add, float a)
    {
        // The sign starts where the equation's operator is drawn and travels down to the work row.
        GameObject o = Instantiate(m_text, m_equationsymbol.transform.position, Quaternion.identity);
        // The sign is tracked with the moved digits so it is hidden together with them.
        m_listMoveText.Add(o);
        // Both callers here pass true, so only "+" is produced in this code.
        if (add)
        {
            o.GetComponent<TextMesh>().text = "+";
        }
        else
        {
            o.GetComponent<TextMesh>().text = "-";
        }
        o.GetComponent<TextMesh>().fontSize = 100;
        o.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
        // With a = 0, the sign lands at x = 2, between the addends at x = 1 and x = 3. With a = 2,
        // it lands at x = 4, between the second addend and a carry placed at x = 5. The y of -4.5
        // matches the row Equation2 is given.
        iTween.MoveTo(o, iTween.Hash(
                    "x", 2f + a,
                    "y", -4.5f,
                    "time", 0.8f,
                    "easetype", iTween.EaseType.linear
            ));
    }

    /// <summary>
    /// Checks the rightmost column: lays the beads of both digits side by side, carries ten if
    /// needed, and compares the learner's digit with the bead count. The learner's digit is read as
    /// the single character at index 4 of m_pickedObj's name, so that name must be at least five
    /// characters long.
    /// </summary>
    IEnumerator EquationAddAnswer()
    {
        /*
         * 第一次相加
         * 將 m_listBeadHundredthCenti2 加到 m_listBeadHundredthCenti1，m_listCurrBead 存相加後的珠子
         */
        StartCoroutine(Equation2(m_listTextEquation2, 0, new Vector2(3f, -4.5f), m_listBeadHundredthCenti2, m_bead.transform.GetChild(0).gameObject, false));
        // The second row's digit is sent first, to x = 3. The wait lets its move and bead creation
        // finish before the first row's digit starts.
        yield return new WaitForSeconds(0.85f);
        // The first row's digit goes to x = 1, left of the "+" that follows.
        StartCoroutine(Equation2(m_listTextEquation1, 0, new Vector2(1f, -4.5f), m_listBeadHundredthCenti1, m_bead.transform.GetChild(0).gameObject, false));
        Movesymbol(true, 0f);
        // After this wait, both bead stacks exist and can be merged.
        yield return new WaitForSeconds(0.85f);
        // Each bead of the second addend is moved onto the top of the first addend's column. Bead
        // i goes one bead length times (i + 1) above the current top bead, so the order is kept.
        for (int i = 0; i < m_listBeadHundredthCenti2.Count; i++)
        {
            // With no beads in the first addend (digit 0), there is no column to stack on. The
            // stack instead starts at x = 1 from a base of y = -4.
            if (m_listBeadHundredthCenti1.Count == 0)
            {
                iTween.MoveTo(m_listBeadHundredthCenti2[i].gameObject, iTween.Hash(
                "x", 1f,
                "y", -4f + m_beadlength * (i + 1),
                "time", 0.5f,
                "easetype", iTween.EaseType.linear
                ));//珠子移校
            }
            else
            {
                iTween.MoveTo(m_listBeadHundredthCenti2[i].gameObject, iTween.Hash(
                "x", m_listBeadHundredthCenti1[0].transform.position.x,
                "y", m_listBeadHundredthCenti1[m_listBeadHundredthCenti1.Count - 1].transform.position.y + m_beadlength * (i + 1),
                "time", 0.5f,
                "easetype", iTween.EaseType.linear
                ));//珠子移校
            }
        }
        // This waits just past the 0.5 s bead moves before the lists are merged.
        yield return new WaitForSeconds(0.55f);
        // m_listCurrBead receives the first addend's beads and then the second's, bottom to top.
        // Index order therefore matches height.
        for (int i = 0; i < m_listBeadHundredthCenti1.Count; i++)
        {
            m_listCurrBead.Add(m_listBeadHundredthCenti1[i].gameObject);
        }
        for (int i = 0; i < m_listBeadHundredthCenti2.Count; i++)
        {
            m_listCurrBead.Add(m_listBeadHundredthCenti2[i].gameObject);
        }
        //進位
        if (m_listCurrBead.Count > 9)
        {
            // CarryMove is given the bead prefab that EquationAddAnswer1 uses for the next column.
            // The 2 s wait leaves time for it to run.
            StartCoroutine(CarryMove(m_bead.transform.GetChild(1).gameObject, 1, 0));
            yield return new WaitForSeconds(2f);
            // Exactly ten beads leave nothing in this column, so the only correct digit is "0".
            // Example: 4 + 6.
            if (m_listCurrBead.Count - 10 == 0)
            {
                // The answer digit appears above the ninth slot of m_listBeadHundredthCenti, so
                // that list must hold at least nine entries.
                GameObject number = Instantiate(m_text, new Vector2(m_listBeadHundredthCenti[0].transform.position.x, m_listBeadHundredthCenti[8].transform.position.y + 0.5f), Quaternion.identity);
                number.GetComponent<TextMesh>().text = m_pickedObj.name.Substring(4, 1);
                number.GetComponent<TextMesh>().fontSize = 100;
                m_listAnswerText.Add(number);
                number.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
                // The picked digit first stops one unit below the answer slot. It moves into the
                // slot only if it is correct.
                iTween.MoveTo(number, iTween.Hash(
                "x", m_listTextEquation3[0].transform.position.x,
                "y", m_listTextEquation3[0].transform.position.y - 1f,
                "time", 1f,
                "easetype", iTween.EaseType.linear
                ));
                yield return new WaitForSeconds(1.1f);
                // The moved digits and signs are hidden by scaling, not destroyed. They stay in
                // m_listMoveText.
                for (int i = 0; i < m_listMoveText.Count; i++)
                {
                    m_listMoveText[i].transform.localScale = new Vector2(0f, 0f);
                }
                // This branch compares text with "0", so no parse happens here.
                if (m_pickedObj.name.Substring(4, 1) == "0")
                {
                    iTween.MoveTo(number, iTween.Hash(
                "x", m_listTextEquation3[0].transform.position.x,
                "y", m_listTextEquation3[0].transform.position.y,
                "time", 0.5f,
                "easetype", iTween.EaseType.linear
                ));
                    yield return new WaitForSeconds(0.55f);
                    // Clearing m_duringAnimation only on success ends this step. The failure
                    // branch keeps it set.
                    m_duringAnimation = false;
                    // If the answer slot itself holds no text, the placed digit is hidden as well.
                    if (m_listTextEquation3[0].GetComponent<TextMesh>().text == "")
                        number.transform.localScale = new Vector2(0f, 0f);
                    // m_border moves to the next column, index 1, 2.5 units below the first row,
                    // ready for EquationAddAnswer1.
                    m_border.transform.position = new Vector2(m_listTextEquation1[1].transform.position.x, m_listTextEquation1[1].transform.position.y - 2.5f);
                }
                else
                {
                    m_duringAnimation = true;
                    // This recolours the first entry of m_listAnswerText, which is then dropped to
                    // the work row before Failing runs.
                    m_listAnswerText[0].GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_listAnswerText[0].gameObject, iTween.Hash(
                        "y", -4.5f,
                        "time", 0.8f,
                        "easetype", iTween.EaseType.linear
                    ));
                    yield return new WaitForSeconds(0.81f);
                    Failing();
                }
            }
            else
            {
                // Only the leftover beads, Count - 10 of them, are sent to slots, taken from the
                // bottom of m_listCurrBead. Example: 12 beads moves beads 0 and 1.
                for (int i = 0; i < m_listCurrBead.Count - 10; i++)
                {
                    // Each bead first goes to its slot's x at 0.8 above the last slot's y, so it
                    // stays clear of the slot column.
                    iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash(
                    "x", m_listBeadHundredthCenti[i].transform.position.x,
                    "y", m_listBeadHundredthCenti[m_listBeadHundredthCenti.Count - 1].transform.position.y + 0.8f,
                    "time", 0.5f,
                    "easetype", iTween.EaseType.linear
                    ));
                }
                yield return new WaitForSeconds(0.81f);
                for (int i = 0; i < m_listCurrBead.Count - 10; i++)
                {
                    // In the second phase, each bead drops straight down onto its slot's y. The x
                    // from the first phase is kept.
                    iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash(
                    "y", m_listBeadHundredthCenti[i].transform.position.y,
                    "time", 0.5f,
                    "easetype", iTween.EaseType.linear
                    ));
                }
                yield return new WaitForSeconds(0.51f);
                // The digit appears 1 unit above the last slot instead of at a fixed slot index.
                GameObject number = Instantiate(m_text, new Vector2(m_listBeadHundredthCenti[0].transform.position.x, m_listBeadHundredthCenti[m_listBeadHundredthCenti.Count - 1].transform.position.y + 1f), Quaternion.identity);
                number.GetComponent<TextMesh>().text = m_pickedObj.name.Substring(4, 1);
                number.GetComponent<TextMesh>().fontSize = 100;
                number.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
                m_listAnswerText.Add(number);
                iTween.MoveTo(number, iTween.Hash(
                "x", m_listTextEquation3[0].transform.position.x,
                "y", m_listTextEquation3[0].transform.position.y - 1f,
                "time", 1f,
                "easetype", iTween.EaseType.linear
                ));
                yield return new WaitForSeconds(1.1f);
                for (int i = 0; i < m_listMoveText.Count; i++)
                {
                    m_listMoveText[i].transform.localScale = new Vector2(0f, 0f);
                }
                // The picked digit plus ten must equal the bead count. Example: 12 beads needs
                // "2". A non-digit character at index 4 makes int.Parse throw.
                if (int.Parse(m_pickedObj.name.Substring(4, 1)) + 10 == m_listCurrBead.Count)
                {
                    iTween.MoveTo(number, iTween.Hash(
                "x", m_listTextEquation3[0].transform.position.x,
                "y", m_listTextEquation3[0].transform.position.y,
                "time", 0.5f,
                "easetype", iTween.EaseType.linear
                ));
                    yield return new WaitForSeconds(0.55f);
                    // On success, the answer slot's text is set to the same dark grey used for the
                    // other digits.
                    m_listTextEquation3[0].GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
                    m_duringAnimation = false;
                    // In each filled slot, child 1's sprite is shown and child 2's is hidden. The
                    // loop covers exactly the Count - 10 slots that received beads.
                    for (int i = 0; i < m_listCurrBead.Count - 10; i++)
                    {
                        m_listBeadHundredthCenti[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listBeadHundredthCenti[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    if (m_listTextEquation3[0].GetComponent<TextMesh>().text == "")
                        number.transform.localScale = new Vector2(0f, 0f);
                    m_border.transform.position = new Vector2(m_listTextEquation1[1].transform.position.x, m_listTextEquation1[1].transform.position.y - 2.5f);
                }
                else
                {
                    m_duringAnimation = true;
                    m_listAnswerText[0].GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_listAnswerText[0].gameObject, iTween.Hash(
                        "y", -4.5f,
                        "time", 0.8f,
                        "easetype", iTween.EaseType.linear
                    ));
                    yield return new WaitForSeconds(0.81f);
                    Failing();
                }
            }
        }
        else if (m_listCurrBead.Count == 0)
        {
            // With no beads, both digits were zero or empty, and the answer digit must be "0". The
            // answer again spawns above the ninth slot.
            GameObject number = Instantiate(m_text, new Vector2(m_listBeadHundredthCenti[0].transform.position.x, m_listBeadHundredthCenti[8].transform.position.y + 0.5f), Quaternion.identity);
            m_listAnswerText.Add(number);
            number.GetComponent<TextMesh>().text = m_pickedObj.name.Substring(4, 1);
            number.GetComponent<TextMesh>().fontSize = 100;
            number.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
            iTween.MoveTo(number, iTween.Hash(
                "x", m_listTextEquation3[0].transform.position.x,
                "y", m_listTextEquation3[0].transform.position.y - 1f,
                "time", 1f,
                "easetype", iTween.EaseType.linear
            ));
            yield return new WaitForSeconds(1.1f);
            for (int i = 0; i < m_listMoveText.Count; i++)
            {
                m_listMoveText[i].transform.localScale = new Vector2(0f, 0f);
            }
            // The correct digit here is "0". Any other pick goes to the failure branch.
            if (m_pickedObj.name.Substring(4, 1) == "0")
            {
                iTween.MoveTo(number, iTween.Hash(
            "x", m_listTextEquation3[0].transform.position.x,
            "y", m_listTextEquation3[0].transform.position.y,
            "time", 0.5f,
            "easetype", iTween.EaseType.linear
            ));
                yield return new WaitForSeconds(0.55f);
                m_duringAnimation = false;
                if (m_listTextEquation3[0].GetComponent<TextMesh>().text == "")
                    number.transform.localScale = new Vector2(0f, 0f);
                m_border.transform.position = new Vector2(m_listTextEquation1[1].transform.position.x, m_listTextEquation1[1].transform.position.y - 2.5f);
            }
            else
            {
                m_duringAnimation = true;
                m_listAnswerText[0].GetComponent<TextMesh>().color = Color.red;
                iTween.MoveTo(m_listAnswerText[0].gameObject, iTween.Hash(
                    "y", -4.5f,
                    "time", 0.8f,
                    "easetype", iTween.EaseType.linear
                ));
                yield return new WaitForSeconds(0.81f);
                Failing();
            }
        }
        else
        {
            // With one to nine beads and no carry, every bead in m_listCurrBead gets a slot, using
            // the same two-phase move as the carry case.
            for (int i = 0; i < m_listCurrBead.Count; i++)
            {
                iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash(
                "x", m_listBeadHundredthCenti[i].transform.position.x,
                "y", m_listBeadHundredthCenti[m_listBeadHundredthCenti.Count - 1].transform.position.y + 0.8f,
                "time", 0.5f,
                "easetype", iTween.EaseType.linear
                ));
            }
            yield return new WaitForSeconds(0.81f);
            for (int i = 0; i < m_listCurrBead.Count; i++)
            {
                iTween.MoveTo(m_listCurrBead[i].gameObject, iTween.Hash(
                "y", m_listBeadHundredthCenti[i].transform.position.y,
                "time", 0.5f,
                "easetype", iTween.EaseType.linear
                ));
            }
            yield return new WaitForSeconds(0.51f);
            GameObject number = Instantiate(m_text, new Vector2(m_listBeadHundredthCenti[0].transform.position.x, m_listBeadHundredthCenti[m_listBeadHundredthCenti.Count - 1].transform.position.y + 1f), Quaternion.identity);
            number.GetComponent<TextMesh>().text = m_pickedObj.name.Substring(4, 1);
            number.GetComponent<TextMesh>().fontSize = 100;
            number.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
            m_listAnswerText.Add(number);
            iTween.MoveTo(number, iTween.Hash(
            "x", m_listTextEquation3[0].transform.position.x,
            "y", m_listTextEquation3[0].transform.position.y - 1f,
            "time", 1f,
            "easetype", iTween.EaseType.linear
            ));
            yield return new WaitForSeconds(1.1f);
            for (int i = 0; i < m_listMoveText.Count; i++)
            {
                m_listMoveText[i].transform.localScale = new Vector2(0f, 0f);
            }
            // Without a carry, the picked digit must equal the bead count exactly. Example: 3 + 4
            // needs "7".
            if (int.Parse(m_pickedObj.name.Substring(4, 1)) == m_listCurrBead.Count)
            {
                iTween.MoveTo(number, iTween.Hash(
            "x", m_listTextEquation3[0].transform.position.x,
            "y", m_listTextEquation3[0].transform.position.y,
            "time", 0.5f,
            "easetype", iTween.EaseType.linear
            ));
                yield return new WaitForSeconds(0.55f);
                // Slot i shows child 1 and hides child 2 for each bead placed. Slots past the
                // count are left unchanged.
                for (int i = 0; i < m_listCurrBead.Count; i++)
                {
                    m_listBeadHundredthCenti[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listBeadHundredthCenti[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                }
                m_duringAnimation = false;
                if (m_listTextEquation3[0].GetComponent<TextMesh>().text == "")
                    number.transform.localScale = new Vector2(0f, 0f);
                m_border.transform.position = new Vector2(m_listTextEquation1[1].transform.position.x, m_listTextEquation1[1].transform.position.y - 2.5f);
            }
            else
            {
                m_duringAnimation = true;
                m_listAnswerText[0].GetComponent<TextMesh>().color = Color.red;
                iTween.MoveTo(m_listAnswerText[0].gameObject, iTween.Hash(
                    "y", -4.5f,
                    "time", 0.8f,
                    "easetype", iTween.EaseType.linear
                ));
                yield return new WaitForSeconds(0.81f);
                Failing();
            }
        }
    }

    /// <summary>
    /// Checks the second column. It clears last column's beads, merges the two digits, and then
    /// adds a carry bead if m_listRegroupText[0] shows "1".
    /// </summary>
    IEnumerator EquationAddAnswer1()
    {
        /*
         * 第二次相加
         * 將 m_listBeadTenthDiec2加到 m_listBeadTenthDiec1，m_listCurrBead 存相加後的珠子
         */
        DesstroyList(m_listCurrBead);
        // This repeats EquationAddAnswer's opening for digit index 1, using the second bead
        // prefab, child 1 of m_bead.
        StartCoroutine(Equation2(m_listTextEquation2, 1, new Vector2(3f, -4.5f), m_listBeadTenthDiec2, m_bead.transform.GetChild(1).gameObject, false));
        yield return new WaitForSeconds(0.85f);
        StartCoroutine(Equation2(m_listTextEquation1, 1, new Vector2(1f, -4.5f), m_listBeadTenthDiec1, m_bead.transform.GetChild(1).gameObject, false));
        Movesymbol(true, 0f);
        yield return new WaitForSeconds(0.85f);
        // This uses the same stacking rule as the first column. The second addend's bead i sits
        // m_beadlength times (i + 1) above the first addend's top bead, or starts from y = -4 at x
        // = 1 when that column is empty.
        for (int i = 0; i < m_listBeadTenthDiec2.Count; i++)
        {
            if (m_listBeadTenthDiec1.Count == 0)
            {
                iTween.MoveTo(m_listBeadTenthDiec2[i].gameObject, iTween.Hash(
                "x", 1f,
                "y", -4f + m_beadlength * (i + 1),
                "time", 0.5f,
                "easetype", iTween.EaseType.linear
                ));//珠子移校
            }
            else
            {
                iTween.MoveTo(m_listBeadTenthDiec2[i].gameObject, iTween.Hash(
                "x", m_listBeadTenthDiec1[0].transform.position.x,
                "y", m_listBeadTenthDiec1[m_listBeadTenthDiec1.Count - 1].transform.position.y + m_beadlength * (i + 1),
                "time", 0.5f,
                "easetype", iTween.EaseType.linear
                ));//珠子移校
            }
        }
        yield return new WaitForSeconds(0.55f);
        // m_listCurrBead is appended to here. The previous column's beads were therefore handed to
        // DesstroyList first.
        for (int i = 0; i < m_listBeadTenthDiec1.Count; i++)
        {
            m_listCurrBead.Add(m_listBeadTenthDiec1[i].gameObject);
        }
        for (int i = 0; i < m_listBeadTenthDiec2.Count; i++)
        {
            m_listCurrBead.Add(m_listBeadTenthDiec2[i].gameObject);
        }
        // A "1" in m_listRegroupText[0] is the carry from the rightmost column. It is shown as a third
        // addend at x = 5, with a second "+" at x = 4.
        if (m_listRegroupText[0].GetComponent<TextMesh>().text == "1")
        {
            //進位
            GameObject number = Instantiate(m_text, m_listRegroupText[0].transform.position, Quaternion.identity);
            // The carry copy always reads "1" and is added to m_listMoveText, so later hiding
            // treats it like the other moved digits.
            number.GetComponent<TextMesh>().text = "1";
            number.GetComponent<TextMesh>().fontSize = 100;
            number.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
            m_listMoveText.Add(number);
            iTween.MoveTo(number, iTween.Hash(
                    "x", 5,
                    "y", -4.5f,
                    "time", 0.8f,
                    "easetype", iTween.EaseType.linear
            ));
            // An offset of 2 puts this "+" at x = 4, between the second addend at x = 3 and the
            // carry at x = 5.
            Movesymbol(true, 2f);
            yield return new WaitForSeconds(0.81f);
            // The carry bead is created at (5, -4) from the same prefab as this column's beads,
            // and its child 1 sprite is shown, as Equation2 does for its beads.
            GameObject b = Instantiate(m_bead.transform.GetChild(1).gameObject, new Vector2(5f, -4f), Quaternion.identity);
            b.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            // With no beads yet, the carry bead becomes the bottom of the stack at x = 1, y = -4.
            // Otherwise it goes one bead length above the current top bead.
            if (m_listCurrBead.Count == 0)
            {
                iTween.MoveTo(b, iTween.Hash(
                        "x", 1,
                        "y", -4,
                        "time", 0.5f,
                        "easetype", iTween.EaseType.linear
                ));//珠子移校
            }
            else
            {
                iTween.MoveTo(b, iTween.Hash(
                        "x", 1,
                        "y", m_listCurrBead[m_listCurrBead.Count - 1].transform.position.y + m_beadlength,
                        "time", 0.5f,
                        "easetype", iTween.EaseType.linear
                ));//珠子移校
            }
            yield return new WaitForSeconds(0.51f);
            // The carry bead is counted in m_listCurrBead only after its move, so
            // EquationAnswer1Carry sees the column total including the carry. Example: 4 + 5 + 1
            // gives 10.
            m_listCurrBead.Add(b);
            StartCoroutine(EquationAnswer1Carry());
        }
        else
        {
            // With no carry, the merged beads go straight to the same follow-up coroutine.
            StartCoroutine(EquationAnswer1Carry());
        }
    }
}
