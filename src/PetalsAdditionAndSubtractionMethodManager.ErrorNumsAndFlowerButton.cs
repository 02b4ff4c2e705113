/*
 * Animates the check of a counted answer: a blue count label is cloned, lines are drawn from the
 * counted objects to it, the label slides to its slot, its text is compared with the slot's text,
 * and wrong entries are moved before Finish is called. The steps are chained by iTween.MoveTo
 * calls on this gameObject that carry only a time and an oncomplete method name, so each method
 * schedules the next one. The order is SetErrorNum or AnotherMoveErrorNum, then ShowErrorNum after
 * 0.25 s, MoveErrorNum after 0.5 s, CompareNum after 0.5 s, MoveErrorObject after 0.75 s and
 * Finish after 1 s. These steps share m_sumNum, ListLines and m_errorFlowerArray, and they branch
 * on m_clickNum for the column and on m_TempNum for the addend or augend row. ShowFlowerButton
 * works apart from this chain: it resets per-step state and switches which column's controls are
 * visible, or it starts the closing animation after the last column.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public partial class PetalsAdditionAndSubtractionMethodManager : SectionManager {

    /// <summary>
    /// Last stage of the chain, reached from CompareNum. It lifts both text parents to y 2.5,
    /// lowers each entry of m_errorFlowerArray to rest near the walking path, drops the path to y
    /// -5.6, and calls Finish after a 1 s timer. It sets m_duringAnimation true and does not clear
    /// it.
    /// </summary>
    private void MoveErrorObject() {
        m_currentTestIsCorrect = false;
        m_duringAnimation = true;
        //文本
        iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
        iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
        //对象
        for (int i = 0; i < m_errorFlowerArray.Count; i++) {
            // This special case applies only while the ones column is checked and there are fewer
            // than three wrong entries. Objects named "1", "2", "11" or "12" are placed by their
            // own height: with path height 1 and object height 1, y = -6.5 + 0.5 + 1 - 0.5 = -5.5.
            // The continue skips the general placement, so each object gets only one move.
            if (m_errorFlowerArray.Count < 3 && m_clickNum == 1) {
                if (m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || m_errorFlowerArray[i].name == "11" ||
                    m_errorFlowerArray[i].name == "12") {
                    iTween.MoveTo(
                    m_errorFlowerArray[i],
                    iTween.Hash(
                    "y",
                    -6.5f +
                    m_errorFlowerArray[i].GetComponent<Renderer>().bounds.size.y / 2 +
                    m_walkingPath.GetComponent<Renderer>().bounds.size.y - 0.5f,
                    "easeType",
                    "linear",
                    "time",
                    0.5f));

                    continue;
                }
            }
            // General placement: with path height 1, y is -5.5 when m_addendTenArray has items and
            // -5.0 when it is empty. Entries that CompareNum adds are red count labels named
            // "SumNum", so they never match the name case above and always land here.
            if (m_addendTenArray.Count != 0) {
                iTween.MoveTo(
                m_errorFlowerArray[i],
                iTween.Hash(
                "y",
                -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y,
                "easeType",
                "linear",
                "time",
                0.5f));
            }
            else {
                iTween.MoveTo(
                m_errorFlowerArray[i],
                iTween.Hash(
                "y",
                -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y + 0.5f,
                "easeType",
                "linear",
                "time",
                0.5f));
            }
        }
        // The walking path moves to the same fixed height that ShowFlowerButton's closing
        // animation uses.
        iTween.MoveTo(
            m_walkingPath,
            iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f));
        // No target position is given, so this tween only acts as a 1 s timer; when it ends,
        // iTween calls Finish on this gameObject.
        iTween.MoveTo(
            gameObject,
            iTween.Hash(
            "time",
            1,
            "oncomplete",
            "Finish",
            "onCompleteTarget",
            gameObject));
    }

    /// <summary>
    /// Starts the chain for the sum row of the current column. It clones the SumOneNum text object
    /// as the label, shows how many objects were clicked, fades that column's Up, Down and WhiteBox
    /// sprites to half alpha, hides its input box, and draws lines from every clicked object to the
    /// label while the label is still hidden.
    /// </summary>
    private void SetErrorNum() {
        m_currentTestIsCorrect = false;

        List<GameObject> tempGoList = new List<GameObject>();
        //对象
        m_sumNum =
            Instantiate(m_whiteBox.transform.Find("SumOneNum").gameObject);
        // drawBundleLines checks for the name "SumNum". While m_clickNum is 1, it then starts each
        // line at the clicked object's "Pos" child.
        m_sumNum.name = "SumNum";
        // The label shows the raw count. CompareNum later compares this text with the slot's text
        // as strings, so a count of 0 shows as "0".
        m_sumNum.GetComponent<TextMesh>().text =
            m_clickFlowerArray.Count.ToString();
        m_sumNum.GetComponent<TextMesh>().color =
            Color.blue;
        m_sumNum.transform.localScale = new Vector3(1f, 1f, 1f);
        
        // m_clickNum picks the column: 1 is the ones, 2 is the tens, and any other value is the
        // hundreds. The three branches differ only in the objects they search and the input box
        // they hide.
        if (m_clickNum == 1) {
            m_one.transform.Find("Up").GetComponent<SpriteRenderer>().color =
                new Color(1f, 1f, 1f, 0.5f);
            m_one.transform.Find("Down").GetComponent<SpriteRenderer>().color =
                new Color(1f, 1f, 1f, 0.5f);
            m_one.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().
                color = new Color(1f, 1f, 1f, 0.5f);
            // With clicked objects, the label sits m_oY/2 - 0.5 below Up; for example, Up at y 2
            // and m_oY 3 gives 2 - 1.5 + 0.5 = 1.0. With none, it sits at the Down sprite's
            // height. The same m_oY offset is used in all three columns.
            if (m_clickFlowerArray.Count > 0) {
                m_sumNum.transform.position = new Vector3(
                                 m_one.transform.Find("Up").position.x,
                                 m_one.transform.Find("Up").position.y - m_oY / 2 + 0.5f,
                                 0);
            }
            else {
                m_sumNum.transform.position = new Vector3(
                                 m_one.transform.Find("Up").position.x,
                                 m_one.transform.Find("Down").position.y,
                                 0);
            }
            // The column's input box is hidden before the label is shown.
            m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(false);
        }
        else if (m_clickNum == 2) {
            m_ten.transform.Find("Up").GetComponent<SpriteRenderer>().color =
                new Color(1f, 1f, 1f, 0.5f);
            m_ten.transform.Find("Down").GetComponent<SpriteRenderer>().color =
                new Color(1f, 1f, 1f, 0.5f);
            m_ten.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color =
                new Color(1f, 1f, 1f, 0.5f);
            if (m_clickFlowerArray.Count > 0) {
                m_sumNum.transform.position = new Vector3(
                             m_ten.transform.Find("Up").position.x,
                             m_ten.transform.Find("Up").position.y - m_oY / 2 + 0.5f,
                             0);
            }
            else {
                m_sumNum.transform.position = new Vector3(
                             m_ten.transform.Find("Up").position.x,
                             m_ten.transform.Find("Down").position.y,
                             0);
            }

            m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(false);
        }
        else {
            m_hundred.transform.Find("Up").GetComponent<SpriteRenderer>().color =
                new Color(1f, 1f, 1f, 0.5f);
            m_hundred.transform.Find("Down").GetComponent<SpriteRenderer>().color =
                new Color(1f, 1f, 1f, 0.5f);
            m_hundred.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color =
                new Color(1f, 1f, 1f, 0.5f);
            if (m_clickFlowerArray.Count > 0) {
                m_sumNum.transform.position = new Vector3(
                                 m_hundred.transform.Find("Up").position.x,
                                 m_hundred.transform.Find("Up").position.y - m_oY / 2 + 0.5f,
                                 0);
            }
            else {
                m_sumNum.transform.position = new Vector3(
                                 m_hundred.transform.Find("Up").position.x,
                                 m_hundred.transform.Find("Down").position.y,
                                 0);
            }
            m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(false);
        }
        // tempGoList now points to m_clickFlowerArray itself rather than a copy. The lines
        // therefore come from the clicked list as it stands, and ShowFlowerButton is where that
        // list is cleared.
        tempGoList = m_clickFlowerArray;
        // The label stays hidden while the lines are drawn. ShowErrorNum reveals it when the timer
        // below ends.
        m_sumNum.SetActive(false);
        drawBundleLines(tempGoList, m_sumNum);

        // This is a timer-only tween: ShowErrorNum is called after 0.25 s.
        iTween.MoveTo(
           gameObject,
           iTween.Hash(
               "time",
               0.25f,
               "oncomplete",
               "ShowErrorNum",
               "onCompleteTarget",
               gameObject));
    }

    /// <summary>
    /// Starts the same chain as SetErrorNum but for an operand row chosen by m_TempNum: the label
    /// shows the item count of that row's array, and lines are drawn from its items. With
    /// m_currentLevel 2, values 1 to 6 map to addend ones, tens and hundreds, then augend ones,
    /// tens and hundreds. At other levels, values 1 to 4 map to addend ones and tens, then augend
    /// ones and tens.
    /// </summary>
    private void AnotherMoveErrorNum() {
        m_currentTestIsCorrect = false;
        List<GameObject> tempGoList = new List<GameObject>();
        //对象
        m_sumNum =
             Instantiate(m_whiteBox.transform.Find("SumOneNum").gameObject);
        m_sumNum.name = "SumNum";
        m_sumNum.GetComponent<TextMesh>().color = Color.blue;
        m_sumNum.transform.localScale = new Vector3(1f, 1f, 1f);

        // Addend rows put the label above the column's Up sprite: 0.3 up when the row has items
        // and 1.5 up when it is empty. Augend rows further down put it 2.5 down with items and 1.5
        // down when empty. For example, Up at y 2 gives 2.3 or 3.5 for an addend row and -0.5 or
        // 0.5 for an augend row.
        if (m_TempNum == 1) {
            if (m_addendOneArray.Count != 0) {
                m_sumNum.transform.position = new Vector3(
                                 m_one.transform.Find("Up").position.x,
                                 m_one.transform.Find("Up").position.y + 0.3f,
                                 0);
            }
            else {
                m_sumNum.transform.position = new Vector3(
                                            m_one.transform.Find("Up").position.x,
                                            m_one.transform.Find("Up").position.y + 1.5f,
                                             0);
            }
            m_sumNum.GetComponent<TextMesh>().text =
                m_addendOneArray.Count.ToString();
            tempGoList = m_addendOneArray;
        }
        else if (m_TempNum == 2) {
            if (m_addendTenArray.Count != 0) {
                m_sumNum.transform.position = new Vector3(
                                                m_ten.transform.Find("Up").position.x,
                                                m_ten.transform.Find("Up").position.y + 0.3f,
                                                0);
            }
            else {
                m_sumNum.transform.position = new Vector3(
                                                m_ten.transform.Find("Up").position.x,
                                                m_ten.transform.Find("Up").position.y + 1.5f,
                                                0);
            }
            m_sumNum.GetComponent<TextMesh>().text =
                m_addendTenArray.Count.ToString();
            tempGoList = m_addendTenArray;
        }
        else if (m_TempNum == 3) {
            // At level 2, value 3 is the addend hundreds row; at other levels, 3 is the augend
            // ones row.
            if (m_currentLevel == 2) {
                if (m_addendHundredArray.Count != 0) {
                    m_sumNum.transform.position = new Vector3(
                                                 m_hundred.transform.Find("Up").position.x,
                                                 m_hundred.transform.Find("Up").position.y + 0.3f,
                                                 0);
                }
                else {
                    m_sumNum.transform.position = new Vector3(
                                                m_hundred.transform.Find("Up").position.x,
                                                m_hundred.transform.Find("Up").position.y + 1.5f,
                                                0);
                }

                m_sumNum.GetComponent<TextMesh>().text =
                    m_addendHundredArray.Count.ToString();
                tempGoList = m_addendHundredArray;
            }
            else {
                if (m_augendOneArray.Count != 0) {
                    m_sumNum.transform.position = new Vector3(
                                                  m_one.transform.Find("Up").position.x,
                                                  m_one.transform.Find("Up").position.y - 2.5f,
                                                  0);
                }
                else {
                    m_sumNum.transform.position = new Vector3(
                                                 m_one.transform.Find("Up").position.x,
                                                 m_one.transform.Find("Up").position.y - 1.5f,
                                                 0);
                }

                m_sumNum.GetComponent<TextMesh>().text =
                    m_augendOneArray.Count.ToString();
                tempGoList = m_augendOneArray;
            }
        }
        else if (m_TempNum == 4) {
            if (m_currentLevel == 2) {
                if (m_augendOneArray.Count != 0) {
                    m_sumNum.transform.position = new Vector3(
                                                  m_one.transform.Find("Up").position.x,
                                                  m_one.transform.Find("Up").position.y - 2.5f,
                                                  0);
                }
                else {
                    m_sumNum.transform.position = new Vector3(
                                                 m_one.transform.Find("Up").position.x,
                                                 m_one.transform.Find("Up").position.y - 1.5f,
                                                 0);
                }
                m_sumNum.GetComponent<TextMesh>().text =
                    m_augendOneArray.Count.ToString();
                tempGoList = m_augendOneArray;
            }
            else {
                if (m_augendTenArray.Count != 0) {
                    m_sumNum.transform.position = new Vector3(
                                                m_ten.transform.Find("Up").position.x,
                                                m_ten.transform.Find("Up").position.y - 2.5f,
                                                0);
                }
                else {
                    m_sumNum.transform.position = new Vector3(
                                                   m_ten.transform.Find("Up").position.x,
                                                   m_ten.transform.Find("Up").position.y - 1.5f,
                                                   0);
                }
                m_sumNum.GetComponent<TextMesh>().text =
                    m_augendTenArray.Count.ToString();
                tempGoList = m_augendTenArray;
            }
        }
        else if (m_TempNum == 5 && m_currentLevel == 2) {
            if (m_augendTenArray.Count != 0) {
                m_sumNum.transform.position = new Vector3(
                                              m_ten.transform.Find("Up").position.x,
                                              m_ten.transform.Find("Up").position.y - 2.5f,
                                              0);
            }
            else {
                m_sumNum.transform.position = new Vector3(
                                             m_ten.transform.Find("Up").position.x,
                                             m_ten.transform.Find("Up").position.y - 1.5f,
                                             0);
            }
            m_sumNum.GetComponent<TextMesh>().text =
                m_augendTenArray.Count.ToString();
            tempGoList = m_augendTenArray;
        }
        else if (m_TempNum == 6 && m_currentLevel == 2) {
            if (m_augendHundredArray.Count != 0) {
                m_sumNum.transform.position = new Vector3(
                                              m_hundred.transform.Find("Up").position.x,
                                              m_hundred.transform.Find("Up").position.y - 2.5f,
                                              0);
            }
            else {
                m_sumNum.transform.position = new Vector3(
                                             m_hundred.transform.Find("Up").position.x,
                                             m_hundred.transform.Find("Up").position.y - 1.5f,
                                             0);
            }
            m_sumNum.GetComponent<TextMesh>().text =
                m_augendHundredArray.Count.ToString();
            tempGoList = m_augendHundredArray;
        }
        // Values 5 and 6 are handled only at level 2. At other levels, and for values outside 1 to
        // 6, no branch runs: the label keeps the text and position that Instantiate gave it, and
        // tempGoList stays empty, so no lines are drawn. The label stays hidden until
        // ShowErrorNum, and the 0.25 s timer below matches SetErrorNum, so both entry points join
        // the chain at the same step.
        m_sumNum.SetActive(false);

        drawBundleLines(tempGoList, m_sumNum);

        iTween.MoveTo(
           gameObject,
           iTween.Hash(
               "time",
               0.25f,
               "oncomplete",
               "ShowErrorNum",
               "onCompleteTarget",
               gameObject));
    }

    /// <summary>
    /// Shows the label and parents it to m_removeParent, so the label rises with that parent when
    /// MoveErrorObject lifts it to y 2.5. MoveErrorNum runs after 0.5 s.
    /// </summary>
    private void ShowErrorNum() {
        m_sumNum.SetActive(true);
        // SetParent keeps the world position by default, so the label does not jump when it is
        // reparented.
        m_sumNum.transform.SetParent(m_removeParent.transform);
        iTween.MoveTo(
            gameObject,
            iTween.Hash(
            "time",
            0.5f,
            "oncomplete",
            "MoveErrorNum",
            "onCompleteTarget",
            gameObject));
    }

    /// <summary>
    /// Slides the label toward its slot in the white box, ending 0.5 left of the slot so that
    /// CompareNum can finish the move on a match. The m_TempNum chain targets addend or augend
    /// slots with the level mapping used by AnotherMoveErrorNum. A separate m_clickNum chain below
    /// targets the column's sum slots, so which moves start depends on both fields.
    /// </summary>
    private void MoveErrorNum() {
        if (m_TempNum == 1) {
            iTween.MoveTo(m_sumNum, iTween.Hash("x",
                                                m_whiteBox.transform.Find("AddendOneNum").position.x - 0.5f,
                                                "y",
                                                m_whiteBox.transform.Find("AddendOneNum").position.y,
                                                "easeType",
                                                "linear",
                                                "time",
                                                0.5f));
        }
        else if (m_TempNum == 2) {
            iTween.MoveTo(m_sumNum, iTween.Hash(
                                                "x",
                                                m_whiteBox.transform.Find("AddendTenNum").position.x - 0.5f,
                                                "y",
                                                m_whiteBox.transform.Find("AddendTenNum").position.y,
                                                "easeType",
                                                "linear",
                                                "time",
                                                0.5f));
        }
        else if (m_TempNum == 3) {
            // Level 2 sends value 3 to the addend hundreds slot. Other levels use the augend ones
            // slot, which matches where AnotherMoveErrorNum placed the label.
            if (m_currentLevel == 2) {
                iTween.MoveTo(m_sumNum, iTween.Hash(
                                                    "x",
                                                    m_whiteBox.transform.Find("AddendHundredNum").position.x - 0.5f,
                                                    "y",
                                                    m_whiteBox.transform.Find("AddendHundredNum").position.y,
                                                    "easeType",
                                                    "linear",
                                                    "time",
                                                    0.5f));
            }
            else {
                iTween.MoveTo(m_sumNum, iTween.Hash(
                                                    "x",
                                                    m_whiteBox.transform.Find("AugendOneNum").position.x - 0.5f,
                                                    "y",
                                                    m_whiteBox.transform.Find("AugendOneNum").position.y,
                                                    "easeType",
                                                    "linear",
                                                    "time",
                                                    0.5f));
            }
        }
        else if (m_TempNum == 4) {
            if (m_currentLevel == 2) {
                iTween.MoveTo(m_sumNum, iTween.Hash(
                                                    "x",
                                                    m_whiteBox.transform.Find("AugendOneNum").position.x - 0.5f,
                                                    "y",
                                                    m_whiteBox.transform.Find("AugendOneNum").position.y,
                                                    "easeType",
                                                    "linear",
                                                    "time",
                                                    0.5f));
            }
            else {
                iTween.MoveTo(m_sumNum, iTween.Hash(
                                                "x",
                                                m_whiteBox.transform.Find("AugendTenNum").position.x - 0.5f,
                                                "y",
                                                m_whiteBox.transform.Find("AugendTenNum").position.y,
                                                "easeType",
                                                "linear",
                                                "time",
                                                0.5f));
            }
        }
        else if (m_TempNum == 5) {
            // Values 5 and 6 are matched here without a test on m_currentLevel.
            iTween.MoveTo(m_sumNum, iTween.Hash(
                                                    "x",
                                                    m_whiteBox.transform.Find("AugendTenNum").position.x - 0.5f,
                                                    "y",
                                                    m_whiteBox.transform.Find("AugendTenNum").position.y,
                                                    "easeType",
                                                    "linear",
                                                    "time",
                                                    0.5f));
        }
        else if (m_TempNum == 6) {
            iTween.MoveTo(m_sumNum, iTween.Hash(
                                                   "x",
                                                   m_whiteBox.transform.Find("AugendHundredNum").position.x - 0.5f,
                                                   "y",
                                                   m_whiteBox.transform.Find("AugendHundredNum").position.y,
                                                   "easeType",
                                                   "linear",
                                                   "time",
                                                   0.5f));
        }
        // m_clickNum values 1, 2 and 3 move the label to the ones, tens or hundreds sum slot.
        // Value 0 and other values start no move in this chain.
        if (m_clickNum == 1) {
            iTween.MoveTo(m_sumNum, iTween.Hash(
                                                    "x",
                                                    m_whiteBox.transform.Find("SumOneNum").position.x - 0.5f,
                                                    "y",
                                                    m_whiteBox.transform.Find("SumOneNum").position.y,
                                                    "easeType",
                                                    "linear",
                                                    "time",
                                                    0.5f));
        }
        else if (m_clickNum == 2) {
            iTween.MoveTo(m_sumNum, iTween.Hash(
                                                    "x",
                                                    m_whiteBox.transform.Find("SumTenNum").position.x - 0.5f,
                                                    "y",
                                                    m_whiteBox.transform.Find("SumTenNum").position.y,
                                                    "easeType",
                                                    "linear",
                                                    "time",
                                                    0.5f));
        }
        else if (m_clickNum == 3) {
            iTween.MoveTo(m_sumNum, iTween.Hash(
                                                    "x",
                                                    m_whiteBox.transform.Find("SumHundredNum").position.x - 0.5f,
                                                    "y",
                                                    m_whiteBox.transform.Find("SumHundredNum").position.y,
                                                    "easeType",
                                                    "linear",
                                                    "time",
                                                    0.5f));
        }
        // The lines drawn by drawBundleLines are destroyed as the label leaves. ListLines is then
        // emptied, so the next drawBundleLines call starts from an empty list.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        // After 0.5 s, which is the length of the slide, CompareNum runs.
        iTween.MoveTo(
            gameObject,
            iTween.Hash(
                "time", 0.5f,
                "oncomplete", "CompareNum",
                "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Judges the label by exact string equality with the sum slot of the current column:
    /// m_clickNum 1 is the ones, 2 is the tens, and any other value is the hundreds. A match slides
    /// the label the last 0.5 onto the slot in 0.25 s and turns it dark green. A mismatch turns it
    /// red and adds it to m_errorFlowerArray, so MoveErrorObject moves it with the other wrong
    /// entries. For example, "7" against a slot showing "7" matches, but not against "07" or "8".
    /// </summary>
    private void CompareNum() {
        if (m_clickNum == 1) {
            if (m_sumNum.GetComponent<TextMesh>().text ==
                m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text) {
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumOneNum").position.x,
                                                    "y", m_whiteBox.transform.Find("SumOneNum").position.y,
                                                    "easeType", "linear", "time", 0.25f));
                m_sumNum.GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f, 1f);
            }
            else {
                m_sumNum.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f, 1f);
                m_errorFlowerArray.Add(m_sumNum);
            }
        }
        else if (m_clickNum == 2) {
            if (m_sumNum.GetComponent<TextMesh>().text ==
                m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text) {
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumTenNum").position.x,
                                                    "y", m_whiteBox.transform.Find("SumTenNum").position.y,
                                                    "easeType", "linear", "time", 0.25f));
                m_sumNum.GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f, 1f);
            }
            else {
                m_sumNum.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f, 1f);
                m_errorFlowerArray.Add(m_sumNum);
            }
        }
        else {
            if (m_sumNum.GetComponent<TextMesh>().text ==
                m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text) {
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumHundredNum").position.x,
                                                    "y", m_whiteBox.transform.Find("SumHundredNum").position.y,
                                                    "easeType", "linear", "time", 0.25f));
                m_sumNum.GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f, 1f);
            }
            else {
                m_sumNum.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f, 1f);
                m_errorFlowerArray.Add(m_sumNum);
            }
        }
        // Both outcomes go on to MoveErrorObject after 0.75 s. That method sets
        // m_currentTestIsCorrect false and ends in Finish, even when the label matched.
        iTween.MoveTo(
            gameObject,
            iTween.Hash(
                "time", 0.75f,
                "oncomplete", "MoveErrorObject",
                "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Prepares the next step after a correct check. It marks the test correct, clears
    /// m_clickComposeButton and the moved and clicked object lists, and then uses m_clickNum to
    /// show the controls of the next column. Values 0, 1 and 2 open the ones, tens and hundreds
    /// columns in turn, with hundreds only from level 2 up. Below level 2 after the tens, or for
    /// any value above 2, it hides the last column's controls and starts the closing animation that
    /// calls Finish.
    /// </summary>
    private void ShowFlowerButton() {
        m_currentTestIsCorrect = true;
        m_clickComposeButton = false;
        m_moveFlowerArray.Clear();
        m_clickFlowerArray.Clear();
        // m_clickNum 0 is the first step: only the ones column is shown and m_tips is hidden.
        if (m_clickNum == 0) {
            m_controlRodo = false;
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
            // Levels below 2 offset the fixed parent by half of all three column widths; other
            // levels use half of the tens and ones widths. With m_hX = m_tX = m_oX = 2, x is -3 or
            // -2.
            if (m_currentLevel < 2) {
                m_fixedParent.transform.position =
                    new Vector3(
                    -m_hX / 2 -
                    m_tX / 2 -
                    m_oX / 2, 0f, 0f);
            }
            else {
                m_fixedParent.transform.position =
                    new Vector3(
                        -m_tX / 2 -
                        m_oX / 2, 0f, 0f);
            }
            // Only the ten compose control becomes visible here. The hundred and thousand controls
            // are hidden but keep their colliders and OnMouseAction enabled, so they respond as
            // soon as they are activated.
            m_composeTen.SetActive(true);
            m_composeTen.GetComponent<BoxCollider2D>().enabled = true;
            m_composeTen.GetComponent<OnMouseAction>().enabled = true;

            m_composeHundred.SetActive(false);
            m_composeHundred.GetComponent<BoxCollider2D>().enabled = true;
            m_composeHundred.GetComponent<OnMouseAction>().enabled = true;

            m_composeThousand.SetActive(false);
            m_composeThousand.GetComponent<BoxCollider2D>().enabled = true;
            m_composeThousand.GetComponent<OnMouseAction>().enabled = true;
        }
        else if (m_clickNum == 1) {
            m_controlRodo = false;
            m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(false);
            // YellowBox moves sideways to the addend tens slot and keeps its height.
            m_whiteBox.transform.Find("YellowBox").position =
                new Vector3(
                m_whiteBox.transform.Find("AddendTenNum").position.x,
                m_whiteBox.transform.Find("YellowBox").position.y,
                0f);
            // When the tens row holds more items than m_addendTen gives for this test, the last
            // item's child named m_color[m_currentTest] is switched on; for example, with 2
            // expected and 3 present, the third item is marked. Both indexed arrays need an entry
            // for m_currentTest.
            if (m_addendTenArray.Count > m_addendTen[m_currentTest]) {
                m_addendTenArray[m_addendTenArray.Count - 1].
                    transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }
            // Above level 2, a tens addend row shorter than the tens augend row turns on
            // HundredToTenBorrowBg.
            if (m_currentLevel > 2 && m_addendTenArray.Count < m_augendTenArray.Count) {
                m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(true);
            }
            m_one.transform.Find("Up").gameObject.SetActive(false);
            m_one.transform.Find("Down").gameObject.SetActive(false);
            m_one.transform.Find("WhiteBox").gameObject.SetActive(false);

            m_ten.transform.Find("Up").gameObject.SetActive(true);
            m_ten.transform.Find("Down").gameObject.SetActive(true);
            m_ten.transform.Find("Zero").gameObject.SetActive(true);
            m_ten.transform.Find("Flower").gameObject.SetActive(true);
            // The hundred compose control appears only at level 3.
            if (m_currentLevel == 3) {
                m_composeHundred.SetActive(true);
                m_composeHundred.GetComponent<BoxCollider2D>().enabled = true;
                m_composeHundred.GetComponent<OnMouseAction>().enabled = true;
            }
        }
        else if (m_clickNum == 2) {
            // Same rule as for the tens: an item beyond m_addendHundred[m_currentTest] in the
            // hundreds row gets its m_color child switched on.
            if (m_addendHundredArray.Count > m_addendHundred[m_currentTest]) {
                m_addendHundredArray[m_addendHundredArray.Count - 1].
                    transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }
            m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(false);

            m_ten.transform.Find("WhiteBox").gameObject.SetActive(false);
            m_ten.transform.Find("Up").gameObject.SetActive(false);
            m_ten.transform.Find("Down").gameObject.SetActive(false);
            // Levels below 2 have no hundreds step, so after the tens the yellow box is hidden and
            // the closing animation runs. Both parents rise to y 2.5 and the walking path drops to
            // y -5.6, and that path tween's completion calls Finish.
            if (m_currentLevel < 2) {
                m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);
                iTween.MoveTo(
                    m_fixedParent,
                    iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(
                    m_removeParent,
                    iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(
                    m_walkingPath,
                    iTween.Hash(
                        "y",
                        -5.6f, "easeType",
                        "linear", "time",
                        0.5f, "oncomplete",
                        "Finish", "onCompleteTarget",
                        gameObject));
            }
            else {
                // From level 2 up, the hundreds column opens the same way the tens column opened
                // in the branch above.
                m_controlRodo = false;
                m_whiteBox.transform.Find("YellowBox").position =
                    new Vector3(
                        m_whiteBox.transform.Find("AddendHundredNum").position.x,
                        m_whiteBox.transform.Find("YellowBox").position.y,
                        0f);
                m_hundred.transform.Find("Up").gameObject.SetActive(true);
                m_hundred.transform.Find("Down").gameObject.SetActive(true);
                m_hundred.transform.Find("Zero").gameObject.SetActive(true);
                m_hundred.transform.Find("Flower").gameObject.SetActive(true);
            }
        }
        else {
            // Any other m_clickNum closes the hundreds column and runs the same closing animation
            // as the below-level-2 case.
            m_hundred.transform.Find("Up").gameObject.SetActive(false);
            m_hundred.transform.Find("Down").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(false);
            m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);
            m_hundred.transform.Find("WhiteBox").gameObject.SetActive(false);
            iTween.MoveTo(
                m_fixedParent,
                iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(
                m_removeParent,
                iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(
                m_walkingPath,
                iTween.Hash(
                    "y",
                    -5.6f, "easeType",
                    "linear", "time",
                    0.5f, "oncomplete",
                    "Finish", "onCompleteTarget",
                    gameObject));
        }
    }

    /// <summary>
    /// Draws one blue Vectrosity line, 0.05 wide, from each object in tempStart to a point near
    /// tempEnd, and keeps each line in ListLines so MoveErrorNum can destroy them together. The end
    /// point is tempEnd's position moved 0.5 up while m_clickNum is 0 and 0.4 down otherwise; for
    /// example, a label at y 1.0 gives an end at 0.6. An empty list draws nothing, but the canvas
    /// step at the end still runs.
    /// </summary>
    private void drawBundleLines(List<GameObject> tempStart,
                                 GameObject tempEnd) {
        float tempY = 0;

        float tempX = 0;

        //坐标
        if (m_clickNum == 0) {
            tempX = 0;
            tempY = 0.5f;
        }
        else {
            tempX = 0;
            tempY = -0.4f;
        }

        for (int i = 0; i < tempStart.Count; i++) {
            //划线数组
            if (tempEnd.name == "SumNum" && m_clickNum == 1) {
                // While the ones sum is checked, lines start at each object's "Pos" child; all
                // other cases start at the object's own position and need no such child.
                linePoints[0] =
                new Vector2(tempStart[i].transform.Find("Pos").position.x,
                      tempStart[i].transform.Find("Pos").position.y);
            }
            else {
                linePoints[0] =
                new Vector2(tempStart[i].transform.position.x,
                      tempStart[i].transform.position.y);
            }
            linePoints[1]
                = new Vector2(tempEnd.transform.position.x + tempX,
                              tempEnd.transform.position.y + tempY);

            // linePoints and line are fields reused on every pass. Each new VectorLine is drawn at
            // once, and its reference is kept in ListLines.
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Color(0f, 0f, 1f, 1f));
            line.Draw();
            ListLines.Add(line);
        }
        // The canvas found by the name "VectorCanvas" is switched to world space with sorting
        // order 9 when its order is under 7. Because 9 is not under 7, later calls leave it as it
        // is.
        if (GameObject.Find("VectorCanvas") &&
            GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 7) {
            GameObject tempCanvas = GameObject.Find("VectorCanvas");
            tempCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            tempCanvas.GetComponent<Canvas>().sortingOrder = 9;
        }
    }
}
