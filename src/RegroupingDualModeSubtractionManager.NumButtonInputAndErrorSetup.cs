/*
 * Runs the number-entry and wrong-answer steps of a place-value subtraction exercise, where flower
 * objects stand for ones, tens and hundreds. The state shared across methods drives it: m_TempNum
 * picks which top-row or middle-row digit box is being checked, m_clickNum picks the answer column
 * (1 ones, 2 tens, anything else hundreds), m_currentLevel decides which steps take typed digits,
 * and the counts of the flower lists are the expected answers. ShowNumButton opens the answer box
 * for the current column. JudgeInputNun takes the pressed digit button, whose name becomes the
 * typed digit, and compares it with a list count; on a match it moves the highlight and guide on,
 * and on a mismatch it calls AnotherMoveErrorNum or SetErrorNum. Several methods run a timed
 * iTween MoveTo on this object with an oncomplete name, which calls MoveTenPetals, Finish or
 * ShowErrorNum by name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Regrouping dual mode subtraction manager.
/// </summary>
public partial class RegroupingDualModeSubtractionManager : SectionManager {

    /// <summary>
    /// Changes the size of the flower.
    /// </summary>
    private IEnumerator ChangeFlowerSize() {

        // && binds tighter than ||, so the test reads (10 to 16 tens flowers) or (the current
        // test's addend has zero tens). With 20 flowers and zero addend tens, the 0.35 branch wins
        // over the 0.2 one. Fewer than 10 flowers with nonzero addend tens skips both the resizing
        // and the wait, and goes straight to the tween.
        if (m_addendTenArray.Count >= 10 && m_addendTenArray.Count <= 16 || m_addendTen[m_currentTest] == 0) {

            for (int i = 0; i < m_augendTenArray.Count; i++) {
                m_augendTenArray[i].transform.localScale = new Vector3(0.35f, 0.35f, 0);
            }
            // Pauses half a second after the resize, so the sign tween below starts only after the
            // new scale has been applied.
            yield return new WaitForSeconds(0.5f);
        } else if (m_addendTenArray.Count > 16) {
            for (int i = 0; i < m_augendTenArray.Count; i++) {
                m_augendTenArray[i].transform.localScale = new Vector3(0.2f, 0.2f, 0);
            }
            yield return new WaitForSeconds(0.5f);
        }

        // BlueTenSub travels to TransparentUp's x and half of its y, linearly in 0.5s. When the
        // tween ends, iTween calls MoveTenPetals by name on this object, so the next step of the
        // animation is started from there, not from this coroutine.
        iTween.MoveTo(m_subSign.transform.Find("BlueTenSub").gameObject, iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x, "y", m_ten.transform.Find("TransparentUp").position.y / 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveTenPetals", "onCompleteTarget", this.gameObject));
    }


    /// <summary>
    /// Shows the number button.
    /// </summary>
    private void ShowNumButton() {

        m_controlRodo = false;
        for (int i = 0; i < m_clickFlowerArray.Count; i++) {
            // For m_clickNum of 2 or less, the child named by this test's colour is switched on.
            // From 3 up, the flower's own sprite is instead replaced with the sprite of the
            // same-named child of m_flowerBindPrefab.
            if(m_clickNum <= 2){
                m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }else{
                m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
            }
        }

        // Applies only in the ones column, and only when the tens list holds more items than the
        // current test's addend tens. For example, with addend tens 3 and four items, the fourth
        // item gets the colour child.
        if(m_addendTenArray.Count > m_addendTen[m_currentTest] && m_clickNum == 1){
            m_addendTenArray[m_addendTenArray.Count -1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
        }

        // The same rule for the hundreds list, applied in the tens column.
        if(m_addendHundredArray.Count > m_addendHundred[m_currentTest] && m_clickNum == 2){
            m_addendHundredArray[m_addendHundredArray.Count -1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);       
        }

        for (int i = 0; i < m_moveFlowerArray.Count; i++) {//移除掉剛剛顯示出來的花
            Destroy(m_moveFlowerArray[i]);
        }

        // ButtonBoxDown is switched on before the branch, so every column gets the bottom digit
        // row.
        m_whiteBox.transform.Find("ButtonBoxDown").gameObject.SetActive(true);//輸入框底下的按鈕打開
        // Each branch opens one column's answer box the same way: the box sprite is hidden, the
        // dotted line and text box are shown, and the filled Box is hidden. GuideDown then slides
        // horizontally under that box while keeping its own height.
        if (m_clickNum == 1) {
            m_composeTen.SetActive(false);
            m_one.transform.Find("WhiteBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxOne").GetComponent<SpriteRenderer>().enabled = false;
            m_whiteBox.transform.Find("InputBoxOne").Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxOne").Find("TextBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxOne").Find("Box").gameObject.SetActive(false);
            m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxOne").position.x, m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y, 0);
        } else if (m_clickNum == 2) {
            // At level 0, composeHundred and the tens WhiteBox are left as they are. Only the
            // input box is opened.
            if (m_currentLevel > 0) {
                m_composeHundred.SetActive(false);
                m_ten.transform.Find("WhiteBox").gameObject.SetActive(true);
            }
            m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxTen").GetComponent<SpriteRenderer>().enabled = false;
            m_whiteBox.transform.Find("InputBoxTen").Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxTen").Find("TextBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxTen").Find("Box").gameObject.SetActive(false);
            m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxTen").position.x, m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y, 0);
        } else {
            m_hundred.transform.Find("WhiteBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxHundred").GetComponent<SpriteRenderer>().enabled = false;
            m_whiteBox.transform.Find("InputBoxHundred").Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxHundred").Find("TextBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxHundred").Find("Box").gameObject.SetActive(false);
            m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxHundred").position.x, m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y, 0);
        }
    }

    //進位的亂數若等於input所按的亂數，就可以繼續往下進行
    /// <summary>
    /// Judges the input nun.
    /// </summary>
    /// <param name="buttonName">Button name.</param>
    private void JudgeInputNun(GameObject buttonName) {

        // Hides the whole button row that held the pressed button. Within this method, only a
        // correct top-row or middle-row answer switches ButtonBoxUp back on.
        buttonName.transform.parent.gameObject.SetActive(false);
        // m_TempNum 1 to 3 check the top row (ones, tens, hundreds) against the m_addend list
        // counts. Values 4 to 6 check the middle row against the m_augend list counts. A digit is
        // written into the box only when it came from ButtonBoxUp at level 1. The comparison then
        // runs on whatever text the box holds.
        if (m_TempNum == 1) {

            // Swaps the ones placeholder for the typed digit and turns off the ones header
            // highlight.
            if (buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 1) {
                m_whiteBox.transform.Find("InputSubOne").gameObject.SetActive(false);
                m_whiteBox.transform.Find("AddendOneNum").gameObject.SetActive(true);
                m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text = buttonName.name;
                m_one.transform.Find("OneTop").Find("Bg").gameObject.SetActive(false);
            }

            // The check is a string comparison against the list count, so button "4" matches
            // exactly four items. A mismatch calls AnotherMoveErrorNum and leaves the button row
            // hidden.
            if (m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text != string.Empty) {
                if (m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text == m_addendOneArray.Count.ToString()) {

                    // A match moves the highlight to the tens header, opens the InputSubTen
                    // placeholder and shows the row again.
                    m_ten.transform.Find("TenTop").Find("Bg").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
					m_whiteBox.transform.Find ("InputSubTen").GetComponent<SpriteRenderer>().sortingOrder = -1;
					m_whiteBox.transform.Find ("InputSubTen").transform.Find ("DottedLine").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputSubTen").transform.Find ("TextBox").gameObject.SetActive (true);
                    var guide = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                    // The shift is relative to GuideUp's current x, so each correct step moves it
                    // a further 1.15 to the left, one column along.
                    guide.transform.position = new Vector3(guide.transform.position.x - 1.15f, guide.transform.position.y, 0);
                } else {
                    AnotherMoveErrorNum();
                }
            }
        } else if (m_TempNum == 2) {

            // The tens version of the step above: the tens header highlight goes off and the typed
            // digit replaces the InputSubTen placeholder.
            if (buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 1) {
                m_ten.transform.Find("TenTop").Find("Bg").gameObject.SetActive(false);
                m_whiteBox.transform.Find("InputSubTen").gameObject.SetActive(false);
                m_whiteBox.transform.Find("AddendTenNum").gameObject.SetActive(true);
                m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = buttonName.name;
            }

            if (m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text != string.Empty) {
                if (m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text == m_addendTenArray.Count.ToString()) {

                    // A match moves the highlight to the hundreds header and prepares
                    // InputSubHundred, the last box of the top row.
                    m_hundred.transform.Find("HundredTop").Find("Bg").gameObject.SetActive(true);
					m_whiteBox.transform.Find ("InputSubHundred").GetComponent<SpriteRenderer>().sortingOrder = -1;
					m_whiteBox.transform.Find ("InputSubHundred").transform.Find ("DottedLine").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputSubHundred").transform.Find ("TextBox").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (true);
                    var guide = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                    guide.transform.position = new Vector3(guide.transform.position.x - 1.15f, guide.transform.position.y, 0);
                } else {
                    AnotherMoveErrorNum();
                }
            }
        } else if (m_TempNum == 3) {
            if (buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 1) {
                m_whiteBox.transform.Find("InputSubHundred").gameObject.SetActive(false);
                m_whiteBox.transform.Find("AddendHundredNum").gameObject.SetActive(true);
                m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = buttonName.name;
                m_hundred.transform.Find("HundredTop").Find("Bg").gameObject.SetActive(false);
            }

            if (m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text != string.Empty) {
                if (m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text == m_addendHundredArray.Count.ToString()) {

                    // With the top row finished, the Top objects of all three columns are hidden
                    // and the Middle objects shown, and the ones middle box becomes the next one
                    // to fill.
                    m_one.transform.Find("OneMiddle").Find("Bg").gameObject.SetActive(true);
                    m_one.transform.Find("OneTop").gameObject.SetActive(false);
                    m_ten.transform.Find("TenTop").gameObject.SetActive(false);
                    m_hundred.transform.Find("HundredTop").gameObject.SetActive(false);
                    m_one.transform.Find("OneMiddle").gameObject.SetActive(true);
                    m_ten.transform.Find("TenMiddle").gameObject.SetActive(true);
                    m_hundred.transform.Find("HundredMiddle").gameObject.SetActive(true);
					m_whiteBox.transform.Find ("InputMinuOne").GetComponent<SpriteRenderer>().sortingOrder = -1;
					m_whiteBox.transform.Find ("InputMinuOne").transform.Find ("DottedLine").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputMinuOne").transform.Find ("TextBox").gameObject.SetActive (true);
                    m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
                    var guide = m_whiteBox.transform.Find("CrossYellowBox").gameObject;
                    // CrossYellowBox is placed at a fixed offset (+0.55, -0.8) from m_whiteBox,
                    // not relative to its own position.
                    guide.transform.position = new Vector3(m_whiteBox.transform.position.x + .55f, m_whiteBox.transform.position.y - .8f, 0);
                    // ButtonBoxUp drops by 2.0 to sit under the middle row.
                    m_whiteBox.transform.Find("ButtonBoxUp").position = new Vector3(m_whiteBox.transform.Find("ButtonBoxUp").position.x, m_whiteBox.transform.Find("ButtonBoxUp").position.y - 2.0f, 0);
                    var guideU = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                    // +2.3 undoes the two 1.15 left shifts made after the ones and tens steps,
                    // bringing GuideUp back over the ones column. For example, 0 moves to -1.15,
                    // then -2.3, then back to 0.
                    guideU.transform.position = new Vector3(guideU.transform.position.x + 2.3f, guideU.transform.position.y, 0);
                } else {
                    AnotherMoveErrorNum();
                }
            }
        } else if (m_TempNum == 4) {
            // The middle-row steps mirror the top row: the typed digit replaces the InputMinu
            // placeholder and the header highlight moves one column left per match.
            if (buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 1) {
                m_whiteBox.transform.Find("InputMinuOne").gameObject.SetActive(false);
                m_whiteBox.transform.Find("AugendOneNum").gameObject.SetActive(true);
                m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text = buttonName.name;
                m_one.transform.Find("OneMiddle").Find("Bg").gameObject.SetActive(false);
            }

            if (m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text != string.Empty) {
                // The ones middle digit must equal the m_augendOneArray count.
                if (m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text == m_augendOneArray.Count.ToString()) {

                    m_ten.transform.Find("TenMiddle").Find("Bg").gameObject.SetActive(true);
					m_whiteBox.transform.Find ("InputMinuTen").GetComponent<SpriteRenderer>().sortingOrder = -1;
					m_whiteBox.transform.Find ("InputMinuTen").transform.Find ("DottedLine").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputMinuTen").transform.Find ("TextBox").gameObject.SetActive (true);
                    m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
                    var guide = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                    guide.transform.position = new Vector3(guide.transform.position.x - 1.15f, guide.transform.position.y, 0);
                } else {
                    AnotherMoveErrorNum();
                }
            }
        } else if (m_TempNum == 5) {
            if (buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 1) {
                m_whiteBox.transform.Find("InputMinuTen").gameObject.SetActive(false);
                m_whiteBox.transform.Find("AugendTenNum").gameObject.SetActive(true);
                m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = buttonName.name;
                m_ten.transform.Find("TenMiddle").Find("Bg").gameObject.SetActive(false);
            }

            if (m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text != string.Empty) {
                // The tens middle digit must equal the m_augendTenArray count. A match opens
                // InputMinuHundred for the last entry.
                if (m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text == m_augendTenArray.Count.ToString()) {
                    m_hundred.transform.Find("HundredMiddle").Find("Bg").gameObject.SetActive(true);
					m_whiteBox.transform.Find ("InputMinuHundred").GetComponent<SpriteRenderer>().sortingOrder = -1;
					m_whiteBox.transform.Find ("InputMinuHundred").transform.Find ("DottedLine").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputMinuHundred").transform.Find ("TextBox").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (true);
                    var guide = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                    guide.transform.position = new Vector3(guide.transform.position.x - 1.15f, guide.transform.position.y, 0);
                } else {
                    AnotherMoveErrorNum();
                }
            }
        } else if (m_TempNum == 6) {
            if (buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 1) {
                m_whiteBox.transform.Find("InputMinuHundred").gameObject.SetActive(false);
                m_whiteBox.transform.Find("AugendHundredNum").gameObject.SetActive(true);
                m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = buttonName.name;
                m_hundred.transform.Find("HundredMiddle").Find("Bg").gameObject.SetActive(false);
            }
            if (m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text != string.Empty) {

                if (m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text == m_augendHundredArray.Count.ToString()) {
                    // The last middle digit is correct, so the input row, cross box and Middle
                    // objects are hidden. The borrowing stage is laid out: the ones Up, Down and
                    // Zero (with its collider on) and Flower, both compose objects, and both
                    // borrow backgrounds.
                    m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(false);
                    m_whiteBox.transform.Find("CrossYellowBox").gameObject.SetActive(false);
                    m_one.transform.Find("OneMiddle").gameObject.SetActive(false);
                    m_ten.transform.Find("TenMiddle").gameObject.SetActive(false);
                    m_hundred.transform.Find("HundredMiddle").gameObject.SetActive(false);
                    m_one.transform.Find("Up").gameObject.SetActive(true);
                    m_one.transform.Find("Down").gameObject.SetActive(true);
                    m_one.transform.Find("Zero").gameObject.SetActive(true);
                    m_one.transform.Find("Zero").GetComponent<BoxCollider2D>().enabled = true;
                    m_one.transform.Find("Flower").gameObject.SetActive(true);
                    m_composeTen.SetActive(true);
                    m_composeHundred.SetActive(true);
                    m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(true);
                    // Turns on the PolygonCollider2D of the Flower children named "1" to "9",
                    // which is nine children. A child named "0" is not touched.
                    for (int i = 1; i < 10; i++) {
                       m_one.transform.Find("Flower").Find(i.ToString()).GetComponent<PolygonCollider2D>().enabled = true;
                    }
                } else {
                    AnotherMoveErrorNum();
                }
            }
        }
        // The answer row. The digit is compared with the number of clicked flowers: a match calls
        // ShowFlowerButton, anything else calls SetErrorNum.
        if (m_clickNum == 1) {

            // Only a press from ButtonBoxDown fills the ones answer. The filled Box replaces the
            // dotted line.
            if (buttonName.transform.parent.name == "ButtonBoxDown") {
                m_whiteBox.transform.Find("InputBoxOne").Find("DottedLine").gameObject.SetActive(false);
                m_whiteBox.transform.Find("InputBoxOne").Find("Box").gameObject.SetActive(true);
                m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text = buttonName.name;
            }

            // An empty answer text skips the check completely in the ones column.
            if (m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text != string.Empty) {

                if (m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString()) {

                    ShowFlowerButton();
                } else {
                    SetErrorNum();
                }
            }
        } else if (m_clickNum == 2) {

            if (buttonName.transform.parent.name == "ButtonBoxDown") {
                m_whiteBox.transform.Find("InputBoxTen").Find("DottedLine").gameObject.SetActive(false);
                m_whiteBox.transform.Find("InputBoxTen").Find("Box").gameObject.SetActive(true);
                m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = buttonName.name;
            }
            // Above level 0, empty text skips this branch. The else-if then still catches level 1
            // with empty text, and catches level 0 every time, because level 0 always fails the
            // first test. At level 2 or more with empty text, neither branch runs.
            if (m_currentLevel > 0 && m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text != string.Empty) {
                if (m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString()) {
                    ShowFlowerButton();
                } else {
                    SetErrorNum();
                }
            } else if (m_currentLevel <= 1) {
                if (m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString()) {
                    ShowFlowerButton();
                } else {
                    SetErrorNum();
                }
            }
            // Below level 1, the animation flag is set after the tens answer is judged, whether it
            // was right or wrong.
            if (m_currentLevel < 1) {
                m_duringAnimation = true;
            }
        } else if (m_clickNum == 3) {
            // The hundreds column writes the digit without checking which row it came from, and
            // always sets m_duringAnimation afterwards.
            m_whiteBox.transform.Find("InputBoxHundred").Find("DottedLine").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputBoxHundred").Find("Box").gameObject.SetActive(true);
            m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text = buttonName.name;
            if (m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString()) {
                ShowFlowerButton();
            } else {
                SetErrorNum();
            }
            m_duringAnimation = true;
        }

    }

    /// <summary>
    /// Moves the error object.
    /// </summary>
    private void MoveErrorObject() {
        // Marks the current test as answered wrongly and flags an animation in progress before
        // anything moves.
        m_currentTestIsCorrect = false;
        m_duringAnimation = true;
        // Both parents rise to y 2.5 in 0.5s, in step with the flower and path moves below.
        iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
        iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
        for (int i = 0; i < m_errorFlowerArray.Count; i++) {
            // Applies only with fewer than three error flowers in the ones column. Flowers named
            // 1, 2, 11 or 12 land higher by half the first error flower's height. With path height
            // 1 and flower height 0.8, the others end at -5.5 and these at -5.1.
            if (m_errorFlowerArray.Count < 3 && m_clickNum == 1) {
                if (m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12") {
                    iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_errorFlowerArray[0].GetComponent<Renderer>().bounds.size.y / 2 + m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5));
                    // continue skips the default move, so each flower gets exactly one tween.
                    continue;
                }
            }
            // The default landing height is -6.5 raised by the walking path's rendered height.
            iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5));
        }
        iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5));
        // A tween that has only a time acts as a 1s timer here. When it ends, iTween calls Finish
        // on this object.
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "Finish", "onCompleteTarget",this.gameObject ));
    }

    /// <summary>
    /// Sets the error number.
    /// </summary>
    private void SetErrorNum() {
        // Sets the same wrong-answer and animation flags as MoveErrorObject.
        m_currentTestIsCorrect = false;
        m_duringAnimation = true;
        List<GameObject> objArray = new List<GameObject>();
        // The number is cloned from SumOneNum for every column. Its text is then set to the
        // correct answer, the number of clicked flowers, in blue.
        m_sumNum = Instantiate(m_whiteBox.transform.Find("SumOneNum").gameObject);
        m_sumNum.name = "SumNum";
		m_sumNum.GetComponent<TextMesh>().text = m_clickFlowerArray.Count.ToString();
		m_sumNum.GetComponent<TextMesh>().color = Color.blue;
        // The clone's scale is forced to 1 on all axes, whatever scale it copied.
        m_sumNum.transform.localScale = new Vector3(1f, 1f, 1f);
        if (m_clickNum == 1) {//個位的數字框框
			m_one.transform.Find("Up").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_one.transform.Find("Down").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_one.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			// With flowers present, the number sits m_oY/2 below Up, then 0.5 higher. For Up y 1
			// and m_oY 2 that gives 0.5. With no flowers it takes Down's y.
			if (m_clickFlowerArray.Count > 0) {
				m_sumNum.transform.position = new Vector3 (m_one.transform.Find ("Up").position.x, m_one.transform.Find ("Up").position.y - (m_oY / 2) + .5f, 0);
            } else {
				m_sumNum.transform.position = new Vector3 (m_one.transform.Find ("Up").position.x, m_one.transform.Find ("Down").position.y, 0);
            }

            // The typed ones answer box is hidden once the correct number has been made.
            m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(false);
        } else if (m_clickNum == 2) {		//十位的數字框框
			m_ten.transform.Find("Up").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_ten.transform.Find("Down").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_ten.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			if (m_clickFlowerArray.Count > 0) {
				m_sumNum.transform.position = new Vector3 (m_ten.transform.Find ("Up").position.x, m_ten.transform.Find ("Up").position.y - (m_oY / 2) + .5f, 0);
            } else {
				m_sumNum.transform.position = new Vector3 (m_ten.transform.Find ("Up").position.x, m_ten.transform.Find ("Down").position.y, 0);
            }
            m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(false);
        } else {						//百位的數字框框
			m_hundred.transform.Find("Up").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_hundred.transform.Find("Down").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_hundred.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			if (m_clickFlowerArray.Count > 0) {
				m_sumNum.transform.position = new Vector3 (m_hundred.transform.Find ("Up").position.x, m_hundred.transform.Find ("Up").position.y - (m_oY / 2) + .5f, 0);
            } else {
				m_sumNum.transform.position = new Vector3 (m_hundred.transform.Find ("Up").position.x, m_hundred.transform.Find ("Down").position.y, 0);
            }
            m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(false);
        }
        // objArray now refers to the same list object as m_clickFlowerArray. No copy of the
        // flowers is made.
        objArray = m_clickFlowerArray;

        // The number stays hidden while drawBundleLines receives the flowers and the number. After
        // a 0.25s timer tween, iTween calls ShowErrorNum on this object.
        m_sumNum.SetActive(false);
        drawBundleLines(objArray, m_sumNum);
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.25, "oncomplete", "ShowErrorNum", "onCompleteTarget", this.gameObject));
    }
}
