/*
 * Routes pointer events ("enter", "exit", "down", "up") for a column-by-column subtraction
 * exercise, covering the ButtonBoxDown/ButtonBoxUp buttons, the borrow controls that move a unit
 * from one column to the next, and each column's numbered counters and Zero option. On desktop,
 * hovering previews and "down" commits. On a tablet, "down" previews, and the commit comes on "up"
 * for buttons or on p_iOSConfirmButton for counters and Zero. m_iosObj and m_clickObj hold the
 * pending object between those events. m_clickNum counts committed columns (ones, then tens, then
 * hundreds), and each commit hands off to ClickOneJudge, ClickTenJudge or ClickHundredJudge.
 */
using UnityEngine;

public partial class RegroupingDualModeSubtractionManager : SectionManager {

    /// <summary>
    /// Sections are tested in order: buttons, borrow controls, Zero, then counters. The first three
    /// end with return, so an object matching an earlier section never reaches a later one.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {
        // While m_duringAnimation is set, every event is dropped, hover included. The borrow
        // animations below set it, and nothing in this method clears it.
        if (m_duringAnimation) {
            return;
        }
        // Once m_controlRodo is set by any commit below, the return-to-levels, info and gold
        // buttons are ignored before the base handler can act on them.
        if (m_controlRodo) {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
                return;
            }
        }

        // The base handler runs first for shared UI, and p_blocked, read right after it, stops all
        // exercise input for this event.
        base.MouseActions(sender, eventString);
        if (p_blocked) return;

        // Redo is reachable only until the first commit, because every commit path below sets
        // m_controlRodo.
        if (sender == p_redo && eventString == "down" && !m_controlRodo) { // 重做这道题
            RedoCurrentTest();
        }

        // 提示条只响应tips
        if (sender.transform.parent == p_statusBar.transform) return;
        // The tablet confirm button is kept out of this section so it can fall through to the Zero
        // and counter sections that own the pending selection. ButtonBoxUp buttons count only at
        // level 1.
        if (sender != p_iOSConfirmButton) {
            if (sender.transform.parent.name == "ButtonBoxDown" || (sender.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 1)) {
                // The hover highlight is desktop only, since a tablet has no hover; on a tablet
                // the same "Enter" child is lit on "down".
                if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                }

                if (eventString == "exit") {
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                    // Sliding off a pressed button on a tablet clears m_iosObj, so the following
                    // "up" does not commit it.
                    if (ResourceManager.Instance.isTablet && m_iosObj == sender) {
                        m_iosObj = null;
                    }
                }

                if (ResourceManager.Instance.isTablet && eventString == "down") {
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                    m_iosObj = sender;
                }
                
                // Commit happens on desktop "down", or on tablet "up" while m_iosObj holds a
                // pressed object. m_iosObj is only tested for being set, not compared with sender.
                if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) {
                    if (ResourceManager.Instance.isTablet) {
                        m_iosObj = null;
                    }

                    sender.transform.Find("Enter").gameObject.SetActive(false);
                    // At level 1, m_TempNum counts committed presses before JudgeInputNun
                    // evaluates the pressed object.
                    if (m_currentLevel == 1) {
                        m_TempNum++;
                    }
                    JudgeInputNun(sender); 
                }
                // Every event on these buttons ends here, whether or not it committed.
                return;
            }
        }

        // Borrow controls: the three compose buttons and the two borrow backgrounds found under
        // m_whiteBox. Highlighting and commit follow the same desktop and tablet rules as the
        // buttons above.
        if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand || sender == m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject || sender == m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject) { // 退位符号之上的的操作 多件位
            if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
                sender.transform.Find("Enter").gameObject.SetActive(true);
            }
            
            if (eventString == "exit") {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
                    m_iosObj = null;
                }
            }

            // Pressing a borrow control on a tablet abandons any pending counter or Zero preview
            // in m_clickObj before arming this control.
            if (ResourceManager.Instance.isTablet && eventString == "down") {
                if (m_clickObj) {
                    // _num is how many counters the pending preview marked: 0 for Zero, otherwise
                    // the name parsed as a count, so "7" reverts counters 1 to 7.
                    int _num = 0;

                    if (m_clickObj.name == "Zero") {
                        _num = 0;
                    } else {
                        _num = int.Parse(m_clickObj.name);
                    }
                    for (int i = 1; i <= _num; i++) {
                        // While m_clickNum is 0 or 1 (ones or tens), a preview is a coloured child
                        // named by m_color[m_currentTest]. From hundreds on, it is a sprite swap,
                        // so undoing restores the plain sprite from m_flowerBindPrefab.
                        if (m_clickNum < 2) {
                            m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        } else {
                            m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                            // Because i starts at 1, both Nursery overlays are hidden whenever at
                            // least one counter had been previewed.
                            if (i < 10 && m_clickObj.transform.parent.Find("Nursery1")) {
                                m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                            }

                            if (i < 20 && m_clickObj.transform.parent.Find("Nursery2")) {
                                m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                            }
                        }
                    }
                    
                    // The tip and every column's Zero highlight are cleared, and the confirm
                    // button is hidden, because no selection is pending any more.
                    m_tips.SetActive(false);
                    m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    ChangeiOSConfirmButton(false);
                }
                // Recording the control in m_iosObj arms it for commit on the following "up".
                sender.transform.Find("Enter").gameObject.SetActive(true);
                m_iosObj = sender;
            }

            if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) {
                if (ResourceManager.Instance.isTablet) {
                    m_iosObj = null;
                }

                sender.transform.Find("Enter").gameObject.SetActive(false);
                // The control hides itself, so a borrow cannot be triggered twice from the same
                // control.
                sender.SetActive(false);
                
                // Setting m_clickComposeButton makes later counter tips show the count modulo 10.
                m_clickComposeButton = true;
                // Ten-to-ones borrow. ComposeTen and TenToOneBorrowBg are alternatives for the
                // same action, so whichever was not used is hidden too.
                if (sender.name == "ComposeTen" || sender.name == "TenToOneBorrowBg") { // 退1位 操作后  
                    m_controlRodo = true;//无法点击返回按钮和重做按钮
                    // m_duringAnimation locks all input for the animation, and m_controlRodo keeps
                    // navigation and redo locked afterwards.
                    m_duringAnimation = true;
                    if (sender.name == "ComposeTen") {
                        m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(false);
                    } else {
                        m_composeTen.SetActive(false);
                    }
                    // When m_addendTenArray has entries, its last entry flies to the ones column.
                    // The target is TransparentUp's x and twice its y, and the MoveComposeFloaer
                    // callback receives sender.name.
                    if (m_addendTenArray.Count != 0) {
                        iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], iTween.Hash("x", m_one.transform.Find("TransparentUp").position.x, "y", m_one.transform.Find("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", gameObject, "oncompleteparams", sender.name));
                        // The red line and MoveText appear on AddendTenNum. MoveText rises one
                        // unit above AddendTenNum over 0.5 s, then MoveNum is called with
                        // sender.name.
                        m_whiteBox.transform.Find("AddendTenNum").Find("RedLine").gameObject.SetActive(true);
                        m_whiteBox.transform.Find("AddendTenNum").Find("MoveText").gameObject.SetActive(true);
                        iTween.MoveTo(m_whiteBox.transform.Find("AddendTenNum").Find("MoveText").gameObject, iTween.Hash("y", m_whiteBox.transform.Find("AddendTenNum").position.y + 1, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveNum", "onCompleteTarget", gameObject, "oncompleteparams", sender.name));
                    } else {
                        // With no tens entry to move, both compose buttons are shown with their
                        // colliders off, so they are visible but not clickable. An
                        // m_flowerIsZeroPrefab instance is then animated at the tens column.
                        m_composeTen.SetActive(true);
                        m_composeHundred.SetActive(true);
                        m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
                        m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
                        m_flowerIsZero = Instantiate(m_flowerIsZeroPrefab);
                        // Worked example: with tens TransparentUp at (2, 1), the instance sits at
                        // (2, 1.5). Its FlowerIsZero child starts at (2.5, 2) and slides onto (2,
                        // 1.5) in 0.5 s, then TenFlowerIsZero is called.
                        m_flowerIsZero.transform.position = new Vector3(m_ten.transform.Find("TransparentUp").position.x, m_ten.transform.Find("TransparentUp").position.y * 2 - 0.5f, 0);
                        m_flowerIsZero.transform.Find("FlowerIsZero").position = new Vector3((m_ten.transform.Find("TransparentUp").position.x + 0.5f), m_ten.transform.Find("TransparentUp").position.y * 2, 0);
                        iTween.MoveTo(m_flowerIsZero.transform.Find("FlowerIsZero").gameObject, iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x, "y", m_ten.transform.Find("TransparentUp").position.y * 2 - 0.5f, "easeType", "linear", "time", 0.5f, "oncomplete", "TenFlowerIsZero", "onCompleteTarget", gameObject));
                    }
                } else if (sender.name == "ComposeHundred" || sender.name == "HundredToTenBorrowBg") { // 退2位
                    m_controlRodo = true;//无法点击返回按钮和重做按钮
                    m_duringAnimation = true;
                    // Hundreds-to-tens borrow, mirroring the tens case: the unused alternative of
                    // ComposeHundred and HundredToTenBorrowBg is hidden.
                    if (sender.name == "ComposeHundred") {
                        m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(false);
                    } else {
                        m_composeHundred.SetActive(false);
                    }
                    if (m_addendHundredArray.Count != 0) {
                        // The last entry of m_addendHundredArray flies to the tens column at
                        // TransparentUp's x and twice its y, with the same callback and parameter
                        // as the tens case.
                        iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x, "y", m_ten.transform.Find("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", gameObject, "oncompleteparams", sender.name));
                        m_whiteBox.transform.Find("AddendHundredNum").Find("RedLine").gameObject.SetActive(true);
                        m_whiteBox.transform.Find("AddendHundredNum").Find("MoveText").gameObject.SetActive(true);
                        //--- 关键！！！劫持了 MoveText 物体的上浮角标 1 ------
                        m_whiteBox.transform.Find("AddendTenNum").Find("ShowMoveText").GetComponent<TextMesh>().text = 1.ToString();
                        // MoveText of AddendHundredNum rises one unit over 0.5 s, then MoveNum is
                        // called with sender.name.
                        iTween.MoveTo(m_whiteBox.transform.Find("AddendHundredNum").Find("MoveText").gameObject, iTween.Hash("y", m_whiteBox.transform.Find("AddendHundredNum").position.y + 1, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveNum", "onCompleteTarget", gameObject, "oncompleteparams", sender.name));
                    } else {
                        // With no hundreds entry, only m_composeHundred is shown, with its
                        // collider off. The m_hundredFlowerIsZeroPrefab instance sits at twice
                        // TransparentUp's y, and its child slides from 0.5 right and 0.5 up onto
                        // it, then HundredFlowerIsZero is called.
                        m_composeHundred.SetActive(true);
                        m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
                        m_hundredFlowerIsZero = Instantiate(m_hundredFlowerIsZeroPrefab);
                        m_hundredFlowerIsZero.transform.position = new Vector3(m_hundred.transform.Find("TransparentUp").position.x, m_hundred.transform.Find("TransparentUp").position.y * 2, 0);
                        m_hundredFlowerIsZero.transform.Find("HundredFlowerIsZero").position = new Vector3((m_hundred.transform.Find("TransparentUp").position.x + 0.5f), m_hundred.transform.Find("TransparentUp").position.y * 2 + 0.5f, 0);
                        iTween.MoveTo(m_hundredFlowerIsZero.transform.Find("HundredFlowerIsZero").gameObject, iTween.Hash("x", m_hundred.transform.Find("TransparentUp").position.x, "y", m_hundred.transform.Find("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f, "oncomplete", "HundredFlowerIsZero", "onCompleteTarget", gameObject));
                    }
                }
            }
            // Every event on a borrow control ends here.
            return;
        }

        // 数字0的操作
        if (sender.name == "Zero" || (sender == p_iOSConfirmButton && m_clickObj && m_clickObj.name == "Zero")) { // 为 0 的情况 单击为 0 螺钉位置消失，并显示“0”，再次单击恢复螺钉位
            // Zero preview, on desktop hover or tablet press. The confirm button is excluded
            // because it only commits the pending Zero.
            if (((eventString == "enter" && sender != p_iOSConfirmButton) || (eventString == "down" && ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton))) {
                if (m_clickObj) {
                    int _num = 0;

                    if (m_clickObj.name == "Zero") {
                        _num = 0;
                    } else {
                        _num = int.Parse(m_clickObj.name);
                    }
                    for (int i = 1; i <= _num; i++) {
                        if (m_clickNum < 2) {
                            m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        } else {
                            m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                            if (i < 10 && m_clickObj.transform.parent.Find("Nursery1")) {
                                m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                            }

                            if (i < 20 && m_clickObj.transform.parent.Find("Nursery2")) {
                                m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                            }
                        }
                    }
                    
                    m_tips.SetActive(false);
                    m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
                }
                // Any earlier pending preview has been undone above, so only this Zero is
                // highlighted.
                sender.transform.Find("Enter").gameObject.SetActive(true);

                // The tip's top-left corner is aligned with the top-left of the current column's
                // TransparentDown, treating positions as centres. TransparentDown at (0, 0) sized
                // 4×2 with a 1×0.5 tip gives (-1.5, 0.75). For m_clickNum above 2 the tip stays
                // where it was.
                if (m_clickNum == 0) {
                    m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, (m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2));
                } else if (m_clickNum == 1) {
                    m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, (m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2));
                } else if (m_clickNum == 2) {
                    m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, (m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2));
                }
                m_tips.SetActive(true);
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 0.ToString();
                // On a tablet, the Zero becomes the pending selection and the confirm button
                // appears for it.
                if (ResourceManager.Instance.isTablet) {
                    ChangeiOSConfirmButton(true);
                    m_clickObj = sender;
                }
            }

            // On desktop, leaving the Zero removes its highlight and tip. On a tablet, they stay
            // until another object replaces them.
            if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                m_tips.SetActive(false);
            }

            // Commit Zero: desktop "down", or tablet "down" on the confirm button while m_clickObj
            // is set.
            if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj)) { // 第一次点击 进行第一个功能 消除螺钉、添加 0 头 、退位   
                if (ResourceManager.Instance.isTablet) {
                    // On a tablet, sender is replaced by the pending Zero, so the code below acts
                    // on the Zero itself, never on the confirm button.
                    sender = m_clickObj;
                    m_clickObj = null;
                    ChangeiOSConfirmButton(false);
                }

                m_controlRodo = true;//无法点击返回按钮和重做按钮
                // After the increment, m_clickNum is the 1-based index of the column being
                // committed: 1 ones, 2 tens, 3 hundreds.
                m_clickNum++;
                // Removing the collider and OnMouseAction means this Zero can never raise events
                // again.
                Destroy(sender.GetComponent<BoxCollider2D>());
                Destroy(sender.GetComponent<OnMouseAction>());
                m_composeTen.SetActive(false);
                m_composeHundred.SetActive(false);
                m_tips.SetActive(false);
                sender.SetActive(false);
                m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(false);
                m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(false);
                // The committed column's Flower and Zero children are hidden. Any value other than
                // 1 or 2 maps to the hundreds column.
                if (m_clickNum == 1) {
                    m_one.transform.Find("Flower").gameObject.SetActive(false);
                    m_one.transform.Find("Zero").gameObject.SetActive(false);
                } else if (m_clickNum == 2) {
                    m_ten.transform.Find("Flower").gameObject.SetActive(false);
                    m_ten.transform.Find("Zero").gameObject.SetActive(false);
                } else {
                    m_hundred.transform.Find("Flower").gameObject.SetActive(false);
                    m_hundred.transform.Find("Zero").gameObject.SetActive(false);
                }
                // The same m_clickNum then picks the matching column judge.
                if (m_clickNum == 1) {
                    ClickOneJudge();
                } else if (m_clickNum == 2) {
                    ClickTenJudge();
                } else {
                    ClickHundredJudge();
                }
            }
            return;
        }

        // 数字的操作
        if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton) {
            // Only objects named "1" to "20" are counters, and any other sender ends here. On a
            // tablet, the confirm button skips this test because the counter is held in
            // m_clickObj.
            bool _true = false;
            for (int i = 1; i <= 20; i++) {
                if (i.ToString() == sender.name) {
                    _true = true;
                }
            }
            if (!_true) return;

            // The tip is placed with the same top-left alignment as for Zero, before any preview
            // or commit step below.
            if (m_clickNum == 0) {
                m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, (m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2));
            } else if (m_clickNum == 1) {
                m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, (m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2));
            } else if (m_clickNum == 2) {
                m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, (m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2));
            }
        }

        // Hover preview: any pending preview is undone first, then counters 1 to N in the sender's
        // parent are marked, where N is the sender's name.
        if (eventString == "enter" && sender != p_iOSConfirmButton) { // Tips
            if (m_clickObj) {
                int _num = 0;

                if (m_clickObj.name == "Zero") {
                    _num = 0;
                } else {
                    _num = int.Parse(m_clickObj.name);
                }
                for (int i = 1; i <= _num; i++) { // 恢复螺钉位
                    if (m_clickNum < 2) {
                        m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                    } else {
                        m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                        if (i < 10 && m_clickObj.transform.parent.Find("Nursery1")) {
                            m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                        }

                        if (i < 20 && m_clickObj.transform.parent.Find("Nursery2")) {
                            m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                        }
                    }
                }
                
                m_tips.SetActive(false);
                m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
            }
            // Before hundreds, marking shows the colour child. From hundreds on, it swaps in the
            // coloured sprite from m_flowerBindPrefab and shows Nursery1 at the 10th counter and
            // Nursery2 at the 20th.
            for (int i = 1; i <= int.Parse(sender.name); i++) { // 隐藏螺钉位
                if (m_clickNum < 2) {
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                } else {
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
                    if (i == 10 && sender.transform.parent.Find("Nursery1")) {
                        sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
                    }

                    if (i == 20 && sender.transform.parent.Find("Nursery2")) {
                        sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
                    }
                }
            }
            m_tips.SetActive(true);
            // After a borrow, the tip shows N mod 10, with whole tens shown as "10": 13 shows "3",
            // while 10 and 20 both show "10". Without a borrow, the name is shown unchanged.
            if (m_clickComposeButton) {
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
                if (int.Parse(sender.name) % 10 == 0) {
                    m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10";
                }
            } else {
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
            }
            // On a tablet, this preview also becomes the pending selection behind the confirm
            // button.
            if (ResourceManager.Instance.isTablet) {
                m_clickObj = sender;
                ChangeiOSConfirmButton(true);
            }
        }

        // On desktop, leaving a counter reverts its own marking of counters 1 to N and hides the
        // tip.
        if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
            for (int i = 1; i <= int.Parse(sender.name); i++) { // 恢复螺钉位
                if (m_clickNum < 2) {
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                } else {
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                    if (i < 10 && sender.transform.parent.Find("Nursery1")) {
                        sender.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                    }

                    if (i < 20 && sender.transform.parent.Find("Nursery2")) {
                        sender.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                    }
                }
            }
            m_tips.SetActive(false);
        }

        // A tablet press on a counter repeats the hover preview, so each press replaces the
        // pending selection and re-arms the confirm button.
        if (eventString == "down" && ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton) {
            if (m_clickObj) {
                int _num = 0;

                if (m_clickObj.name == "Zero") {
                    _num = 0;
                } else {
                    _num = int.Parse(m_clickObj.name);
                }
                for (int i = 1; i <= _num; i++) { // 恢复螺钉位
                    if (m_clickNum < 2) {
                        m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                    } else {
                        m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                        if (i < 10 && m_clickObj.transform.parent.Find("Nursery1")) {
                            m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                        }

                        if (i < 20 && m_clickObj.transform.parent.Find("Nursery2")) {
                            m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                        }
                    }
                }
                
                m_tips.SetActive(false);
                m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
            }
            for (int i = 1; i <= int.Parse(sender.name); i++) { // 隐藏螺钉位
                if (m_clickNum < 2) {
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                } else {
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
                    if (i == 10 && sender.transform.parent.Find("Nursery1")) {
                        sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
                    }

                    if (i == 20 && sender.transform.parent.Find("Nursery2")) {
                        sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
                    }
                }
            }
            m_tips.SetActive(true);
            if (m_clickComposeButton) {
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
                if (int.Parse(sender.name) % 10 == 0) {
                    m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10";
                }
            } else {
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
            }
            if (ResourceManager.Instance.isTablet) {
                m_clickObj = sender;
                ChangeiOSConfirmButton(true);
            }
        }

        // Commit a counter: desktop "down", or tablet "down" on the confirm button while
        // m_clickObj is set.
        if ((!ResourceManager.Instance.isTablet && eventString == "down") || (eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj)) { // 第一次点击 进行第一个功能 消除螺钉、添加 0 头 、退位   
            if (ResourceManager.Instance.isTablet) {
                // On a tablet, the pending counter stands in for sender, and the pending state and
                // confirm button are cleared.
                sender = m_clickObj;
                m_clickObj = null;
                ChangeiOSConfirmButton(false);
            }

            m_controlRodo = true;//无法点击返回按钮和重做按钮
            m_tips.SetActive(false);
            m_composeTen.SetActive(false);
            m_composeHundred.SetActive(false);
            m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(false);
            m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(false);
            // m_clickNum now names the committed column, and the column's Zero option is hidden
            // through the counter's grandparent.
            m_clickNum++;
            sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);
            // Counters 1 to 9 are processed. Those above N are destroyed, and the rest lose their
            // click handling and are collected in m_clickFlowerArray, so N = 4 keeps 1 to 4 and
            // destroys 5 to 9.
            for (int i = 1; i < 10; i++) {
                if (i > int.Parse(sender.name)) { // 把之后不需要的螺钉删除
                    Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
                } else {
                    Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
                    if (!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>()) { // 铁网的碰撞体是 PolygonCollider2D，需要消除点击事件
                        Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
                    } else {
                        Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
                    }
                    m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
                }
            }
            // Preview marking is cleared on every collected counter. The test is <= 2 here because
            // m_clickNum was already incremented, matching the preview's < 2 test.
            for (int i = 0; i < m_clickFlowerArray.Count; i++) {
                if (m_clickNum <= 2) {
                    m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
                } else {
                    m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                }
            }
            // The column judge is chosen from the incremented m_clickNum, the same way as for
            // Zero.
            if (m_clickNum == 1) {
                ClickOneJudge();
            } else if (m_clickNum == 2) {
                ClickTenJudge();
            } else {
                ClickHundredJudge();
            }
            
        }
    }
}
