/*
 * Handles pointer events for a place-value flower exercise. Hover ('enter'/'exit') previews a
 * choice, and a commit locks it in: 'down' with a mouse, or on a tablet either 'up' or a 'down' on
 * p_iOSConfirmButton. MouseActions first drops events during animation or while m_controlRodo is
 * set, then calls the base SectionManager handler, then dispatches on the sender: answer buttons
 * under ButtonBoxDown/ButtonBoxUp, the compose and borrow controls, the per-column Zero objects,
 * or numbered flowers 1 to 20. m_clickNum tracks the column being answered (0 ones, 1 tens, 2
 * hundreds), and each flower or Zero commit hands off to ClickOneJudge, ClickTenJudge or
 * ClickHundredJudge. On tablets a flower or Zero choice waits in m_clickObj until confirmed,
 * m_iosObj remembers the last touched button, and m_clickComposeButton makes levels 0 and 2 count
 * flowers from 11.
 */
using UnityEngine;

public partial class PetalsAdditionAndSubtractionsMethodManager : SectionManager
{
    /// <summary>
    /// Event strings compared here are "enter", "exit", "down" and "up". The early exits and the
    /// base call run first, then exactly one of four sender branches is taken. Mouse input commits
    /// on "down". Tablet input never uses hover: it highlights on "down" and commits on "up" for
    /// buttons, or on a confirm-button "down" for flowers and Zero. Every commit sets
    /// m_controlRodo, which the filter just below relies on.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Every event is dropped while m_duringAnimation is set, before even the base handler sees
        // it, so clicks cannot reach the objects the tweens below are moving.
        if (m_duringAnimation)
        {
            return;
        }

        // m_controlRodo is set by each commit in this method. While it is set, the level-exit,
        // info and gold buttons are swallowed before base.MouseActions. Every other sender still
        // passes through.
        if (m_controlRodo)
        {
            if (sender == p_returnToLevels ||
                sender == p_info ||
                sender == p_gold)
            {
                return;
            }
        }

        // The base handler sees the event before p_blocked is tested, so base-level handling
        // happens even when this section then ignores the event.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo fires only on a press and only while no answer is being processed. The method does
        // not return after it, so p_redo is still tested against the branches below.
        if (sender == p_redo)
        {
            if (eventString == "down" && !m_controlRodo)
            {
                RedoCurrentTest();
            }
        }
        // Answer buttons are recognised by the name of their parent container rather than by
        // reference. The confirm button is excluded so that a tablet confirm press falls through
        // to the Zero or number-flower branches.
        if (sender != p_iOSConfirmButton &&
            (sender.transform.parent.name == "ButtonBoxDown" ||
            sender.transform.parent.name == "ButtonBoxUp"))
        {
            // With a mouse, hovering turns on the button's "Enter" child as a highlight. On a
            // tablet the highlight is turned on by the press instead.
            if (eventString == "enter")
            {
                if (!ResourceManager.Instance.isTablet)
                {
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                }
            }
            // Leaving the button always hides the highlight. On a tablet it also forgets the
            // button if it was the one last pressed, so sliding a finger off and lifting it does
            // not commit.
            if (eventString == "exit")
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                if (ResourceManager.Instance.isTablet)
                {
                    if (m_iosObj == sender)
                    {
                        m_iosObj = null;
                    }
                }
            }
            // A tablet press only highlights the button and records it in m_iosObj. The commit
            // waits for the matching "up".
            if (ResourceManager.Instance.isTablet)
            {
                if (eventString == "down")
                {
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                    m_iosObj = sender;
                }
            }

            // && binds tighter than ||, so this reads as (mouse and "down") or (tablet and "up"
            // and m_iosObj set). m_iosObj uses Unity's object-to-bool test, which is false for
            // null or destroyed objects. Example: tablet "down" on a button, then "up", commits;
            // "down", "exit", "up" does not, because the exit cleared m_iosObj.
            if (!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)
            {
                // m_controlRodo is raised before judging so that redo and the level, info and gold
                // buttons stay inert meanwhile. m_TempNum counts committed answer presses, and the
                // button goes to JudgeInputNun with its highlight already off.
                m_controlRodo = true;
                if (ResourceManager.Instance.isTablet)
                {
                    m_iosObj = null;
                }
                sender.transform.Find("Enter").gameObject.SetActive(false);
                m_TempNum++;
                JudgeInputNun(sender);
            }
        }
        else if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand ||
                sender == m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject || sender == m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject)
        {
            // The three compose buttons and the two borrow backgrounds under m_whiteBox share this
            // hover, press and commit flow. Which action runs is then chosen by the sender's name.
            if (eventString == "enter")
            {
                if (!ResourceManager.Instance.isTablet)
                {
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                }
            }
            if (eventString == "exit")
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                if (ResourceManager.Instance.isTablet)
                {
                    if (sender == m_iosObj)
                    {
                        m_iosObj = null;
                    }
                }
            }
            // A tablet press here first cancels any flower or Zero choice still pending in
            // m_clickObj, so only one choice is ever shown lit.
            if (ResourceManager.Instance.isTablet)
            {
                if (eventString == "down")
                {
                    if (m_clickObj)
                    {
                        // endNum is the pending choice's count: 0 for "Zero", which makes the loop
                        // run no times, or else the parsed name. beginNum is 11 once a compose
                        // control was used, so with m_clickObj named "13" only flowers 11 to 13
                        // are reset.
                        int endNum = 0;
                        if (m_clickObj.name == "Zero")
                        {
                            endNum = 0;
                        }
                        else
                        {
                            endNum = int.Parse(m_clickObj.name);
                        }
                        int beginNum = 1;
                        if (m_clickComposeButton)
                        {
                            beginNum = 11;
                        }
                        for (int i = beginNum; i <= endNum; i++)
                        {
                            // This undoes the preview column by column. Ones hide each flower's
                            // colour child. Tens do the same, and past 10 also give the first ten
                            // tens flowers sorting order 6 again and hide the FlowerBg colour.
                            // Hundreds put back the plain m_flowerBindPrefab sprite.
                            if (m_clickNum == 0)
                            {
                                m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                            }
                            else if (m_clickNum == 1)
                            {
                                m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                if (i > 10)
                                {
                                    for (int j = 1; j < 11; j++)
                                    {
                                        m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                                        m_clickObj.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                    }
                                    m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                                // Nursery markers are hidden while i is below 10 or 20. When the
                                // loop starts at 1, both are turned off on its first pass, and
                                // each is looked up first because not every parent has them.
                                if (i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
                                    m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                                if (i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
                                    m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                            }
                        }
                        // The tip and every column's Zero highlight are cleared along with the
                        // flowers. ChangeiOSConfirmButton(false) reverses the true call made when
                        // a choice is taken.
                        m_tips.SetActive(false);
                        m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                        m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                        m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);

                        ChangeiOSConfirmButton(false);
                    }
                    // After cancelling, the compose or borrow control itself is highlighted and
                    // remembered, and its commit waits for the "up".
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                    m_iosObj = sender;
                }
            }

            // This uses the same commit rule as the answer buttons: mouse "down", or tablet "up"
            // with m_iosObj still set.
            if (!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)
            {
                if (ResourceManager.Instance.isTablet)
                {
                    m_iosObj = null;
                }
                sender.transform.Find("Enter").gameObject.SetActive(false);
                // The pressed control disappears. m_clickComposeButton is set for the rest of the
                // test, which starts level 0 and 2 flower ranges at 11 and shows tip text as the
                // name modulo 10.
                sender.SetActive(false);
                m_clickComposeButton = true;
                // ComposeTen and TenToOneBorrowBg lead to the same action. Whichever was pressed,
                // the other one is hidden too.
                if (sender.name == "ComposeTen" || sender.name == "TenToOneBorrowBg")
                {
                    m_controlRodo = true;
                    if (sender.name == "ComposeTen")
                    {
                        m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(false);
                    }
                    else
                    {
                        m_composeTen.SetActive(false);
                    }
                    // If a tens addend flower exists, the last one glides to above the ones column
                    // over 0.5 s: x of m_one's TransparentUp, y doubled (a TransparentUp at y 1.5
                    // gives target y 3). MoveComposeFloaer then receives sender.name.
                    if (m_addendTenArray.Count != 0)
                    {
                        iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1],
                                    iTween.Hash("x", m_one.transform.Find("TransparentUp").position.x,
                                                "y", m_one.transform.Find("TransparentUp").position.y * 2,
                                                "easeType", "linear",
                                                "time", 0.5f,
                                                "oncomplete", "MoveComposeFloaer",
                                                "onCompleteTarget", this.gameObject,
                                                "oncompleteparams", sender.name));
                        // AddendTenNum shows its red line, and its MoveText rises 1 unit above it
                        // in the same 0.5 s. MoveNum is then called with sender.name.
                        m_whiteBox.transform.Find("AddendTenNum").Find("RedLine").gameObject.SetActive(true);
                        m_whiteBox.transform.Find("AddendTenNum").Find("MoveText").gameObject.SetActive(true);

                        iTween.MoveTo(m_whiteBox.transform.Find("AddendTenNum").Find("MoveText").gameObject,
                                    iTween.Hash("y", m_whiteBox.transform.Find("AddendTenNum").position.y + 1.0f,
                                    "time", 0.5f,
                                    "easeType", "linear",
                                    "oncomplete", "MoveNum",
                                    "onCompleteTarget", this.gameObject,
                                    "oncompleteparams", sender.name));
                    }
                    else
                    {
                        // With no tens addend left, both compose buttons are shown with colliders
                        // off, so they are visible but unclickable. m_flowerIsZero is spawned at
                        // the tens TransparentUp (x, 2y − 0.5), with its FlowerIsZero child
                        // starting 0.5 right and 0.5 up. Example: TransparentUp (2, 1.5) puts the
                        // parent at (2, 2.5) and the child at (2.5, 3).
                        m_composeTen.SetActive(true);
                        m_composeHundred.SetActive(true);
                        m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
                        m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
                        m_flowerIsZero = Instantiate(m_flowerIsZeroPrefab);
                        m_flowerIsZero.transform.position = new Vector3(m_ten.transform.Find("TransparentUp").position.x, m_ten.transform.Find("TransparentUp").position.y * 2 - 0.5f, 0);
                        m_flowerIsZero.transform.Find("FlowerIsZero").position = new Vector3(m_ten.transform.Find("TransparentUp").position.x + 0.5f, m_ten.transform.Find("TransparentUp").position.y * 2, 0);


                        // The child slides onto the parent's position in 0.5 s, and
                        // TenFlowerIsZero runs when it arrives.
                        iTween.MoveTo(m_flowerIsZero.transform.Find("FlowerIsZero").gameObject,
                                    iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x,
                                                "y", m_ten.transform.Find("TransparentUp").position.y * 2 - 0.5f,
                                                "easeType", "linear",
                                                "time", 0.5f,
                                                "oncomplete", "TenFlowerIsZero",
                                                "onCompleteTarget", this.gameObject));
                    }
                }
                else if (sender.name == "ComposeHundred" || sender.name == "HundredToTenBorrowBg")
                {
                    // The hundreds action runs only while m_clickFlag is false and then sets it. A
                    // second press does nothing here, although the sender was already hidden and
                    // m_clickComposeButton set above. The tens path has no such guard.
                    if (!m_clickFlag)
                    {
                        m_controlRodo = true;
                        m_clickFlag = true;
                        if (sender.name == "ComposeHundred")
                        {
                            m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(false);
                        }
                        else
                        {
                            m_composeHundred.SetActive(false);
                        }
                        // The last hundreds addend flower glides to above the tens column (x of
                        // m_ten's TransparentUp, y doubled), and MoveComposeFloaer gets
                        // sender.name. AddendHundredNum's MoveText rises 1 unit, while
                        // AddendTenNum's ShowMoveText is set to "1".
                        if (m_addendHundredArray.Count != 0)
                        {
                            iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1],
                                            iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x,
                                            "y", m_ten.transform.Find("TransparentUp").position.y * 2,
                                            "easeType", "linear",
                                            "time", 0.5f,
                                            "oncomplete", "MoveComposeFloaer",
                                            "onCompleteTarget", this.gameObject,
                                            "oncompleteparams", sender.name));
                            m_whiteBox.transform.Find("AddendHundredNum").Find("RedLine").gameObject.SetActive(true);
                            m_whiteBox.transform.Find("AddendHundredNum").Find("MoveText").gameObject.SetActive(true);
                            m_whiteBox.transform.Find("AddendTenNum").Find("ShowMoveText").GetComponent<TextMesh>().text = 1.ToString();
                            iTween.MoveTo(m_whiteBox.transform.Find("AddendHundredNum").Find("MoveText").gameObject,
                                                iTween.Hash("y", m_whiteBox.transform.Find("AddendHundredNum").position.y + 1.0f,
                                                "time", 0.5f, "easeType", "linear",
                                                "oncomplete", "MoveNum",
                                                "onCompleteTarget", this.gameObject,
                                                "oncompleteparams", sender.name));
                        }
                        else
                        {
                            // With no hundreds addend, only the hundred compose button is shown,
                            // with its collider off. The spawned object sits at the hundreds
                            // TransparentUp (x, 2y), and its child starts 0.5 right and 0.5 up,
                            // then slides back onto it before HundredFlowerIsZero runs.
                            m_composeHundred.SetActive(true);
                            m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
                            m_hundredFlowerIsZero = Instantiate(m_hundredFlowerIsZeroPrefab);
                            m_hundredFlowerIsZero.transform.position = new Vector3(m_hundred.transform.Find("TransparentUp").position.x, m_hundred.transform.Find("TransparentUp").position.y * 2, 0);
                            m_hundredFlowerIsZero.transform.Find("HundredFlowerIsZero").position = new Vector3(m_hundred.transform.Find("TransparentUp").position.x + 0.5f, m_hundred.transform.Find("TransparentUp").position.y * 2 + 0.5f, 0);
                            iTween.MoveTo(m_hundredFlowerIsZero.transform.Find("HundredFlowerIsZero").gameObject,
                                            iTween.Hash("x", m_hundred.transform.Find("TransparentUp").position.x,
                                            "y", m_hundred.transform.Find("TransparentUp").position.y * 2,
                                            "easeType", "linear",
                                            "time", 0.5f,
                                            "oncomplete", "HundredFlowerIsZero",
                                            "onCompleteTarget", this.gameObject));
                        }
                    }
                }
            }
        }
        else if (sender.name == "Zero" || (sender == p_iOSConfirmButton && m_clickObj && m_clickObj.name == "Zero"))
        {
            // Each column has a "Zero" object. A confirm press also lands here when the pending
            // tablet choice is a Zero, so confirming zero goes through the same commit as clicking
            // it with a mouse.
            if (eventString == "enter")
            {
                // Taking a Zero choice first undoes any pending flower choice with the same
                // per-column reset used elsewhere, so a lit flower range never stays next to a lit
                // Zero.
                if (sender != p_iOSConfirmButton)
                {
                    if (m_clickObj)
                    {
                        int endNum = 0;
                        if (m_clickObj.name == "Zero")
                        {
                            endNum = 0;
                        }
                        else
                        {
                            endNum = int.Parse(m_clickObj.name);
                        }
                        int beginNum = 1;
                        if (m_clickComposeButton)
                        {
                            beginNum = 11;
                        }
                        for (int i = beginNum; i <= endNum; i++)
                        {
                            if (m_clickNum == 0)
                            {
                                m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                            }
                            else if (m_clickNum == 1)
                            {
                                m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                if (i > 10)
                                {
                                    for (int j = 1; j < 11; j++)
                                    {
                                        m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                                        m_clickObj.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                    }
                                    m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                                if (i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
                                    m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                                if (i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
                                    m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                            }
                        }
                        m_tips.SetActive(false);
                        m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                        m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                        m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    }
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                    // The tip is placed in the top-left corner of the current column's
                    // TransparentDown. x = centre − column width/2 + tip width/2, and y = centre +
                    // column height/2 − tip height/2. Example: column centred at x 0 with width 4
                    // and tip width 1 gives tip x −1.5, so both left edges sit at −2.
                    if (m_clickNum == 0)
                    {
                        m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                                                            m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
                    }
                    if (m_clickNum == 1)
                    {

                        m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                                                            m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
                    }
                    if (m_clickNum == 2)
                    {

                        m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                                                            m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
                    }

                    // The tip always reads 0 for a Zero, whatever m_clickComposeButton says.
                    m_tips.SetActive(true);
                    m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 0.ToString();
                    // On a tablet the hover itself takes the choice: the confirm button appears
                    // and this Zero becomes m_clickObj.
                    if (ResourceManager.Instance.isTablet)
                    {
                        ChangeiOSConfirmButton(true);
                        m_clickObj = sender;
                    }
                }
            }
            // Only a mouse leaving undoes the preview. On a tablet the choice stays until another
            // one replaces it or it is confirmed.
            if (eventString == "exit")
            {
                if (!ResourceManager.Instance.isTablet)
                {
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                    m_tips.SetActive(false);
                }
            }
            // The commit is a mouse "down" on the Zero, or a tablet "down" on the confirm button
            // with a pending choice. On the tablet, sender is swapped for the pending Zero and the
            // pending slot is emptied, so everything below works on the Zero.
            if (!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj)
            {
                if (ResourceManager.Instance.isTablet)
                {
                    sender = m_clickObj;
                    m_clickObj = null;
                    ChangeiOSConfirmButton(false);
                }
                m_controlRodo = true;
                m_clickNum++;
                // Removing the Zero's collider and OnMouseAction leaves it with no way to raise
                // further events.
                Destroy(sender.GetComponent<BoxCollider2D>());
                Destroy(sender.GetComponent<OnMouseAction>());
                // Compose buttons are hidden only in level 3, while both borrow backgrounds are
                // hidden on every Zero commit.
                if (m_currentLevel == 3)
                {
                    m_composeTen.SetActive(false);
                    m_composeHundred.SetActive(false);
                }
                m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(false);
                m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(false);
                // m_clickNum has already been incremented, so 1 means the ones column was just
                // answered and its flowers and Zero are hidden. 2 means tens, and anything higher
                // means hundreds. Example: the first commit moves m_clickNum from 0 to 1 and hides
                // m_one's Flower and Zero.
                if (m_clickNum == 1)
                {
                    m_one.transform.Find("Flower").gameObject.SetActive(false);
                    m_one.transform.Find("Zero").gameObject.SetActive(false);
                }
                else if (m_clickNum == 2)
                {
                    m_ten.transform.Find("Flower").gameObject.SetActive(false);
                    m_ten.transform.Find("Zero").gameObject.SetActive(false);
                }
                else
                {
                    m_hundred.transform.Find("Flower").gameObject.SetActive(false);
                    m_hundred.transform.Find("Zero").gameObject.SetActive(false);
                }
                // The judge for the column just answered runs last, after its objects are hidden.
                if (m_clickNum == 1)
                {
                    ClickOneJudge();
                }
                else if (m_clickNum == 2)
                {
                    ClickTenJudge();
                }
                else
                {
                    ClickHundredJudge();
                }
            }
        }
        else
        {
            // A sender reaches here only as a number flower, or as the tablet confirm button for a
            // pending flower. Names are checked against "1" to "20" exactly, so "0", "01" or "21"
            // end handling. The tablet confirm button skips the check, because its name is not a
            // number and its value comes from m_clickObj.
            if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
            {
                bool isDigit = false;
                for (int i = 1; i <= (20); i++)
                {
                    if (i.ToString() == sender.name)
                    {
                        isDigit = true;
                    }
                }
                if (!isDigit)
                {
                    return;
                }
                // The tip moves to the top-left corner of the column given by m_clickNum before
                // any level logic runs. It uses the same alignment as in the Zero branch.
                if (m_clickNum == 0)
                {
                    m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                                                            m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
                }
                if (m_clickNum == 1)
                {

                    m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                                                        m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
                }
                if (m_clickNum == 2)
                {

                    m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                                                        m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
                }
            }
            // Levels 0 and 2 count from beginNum, which is 11 after a compose control was used. In
            // the tens column they fold flowers 1 to 10 into a FlowerBg block once the count
            // passes 10.
            if (m_currentLevel == 0 || m_currentLevel == 2)
            {
                if (eventString == "enter")
                {
                    // Hovering a flower previews its count. Any pending choice is undone first,
                    // then flowers beginNum up to this flower's number are lit.
                    if (sender != p_iOSConfirmButton)
                    {
                        int beginNum = 1;
                        if (m_clickComposeButton)
                        {
                            beginNum = 11;
                        }
                        if (m_clickObj)
                        {
                            int endNum = 0;
                            if (m_clickObj.name == "Zero")
                            {
                                endNum = 0;
                            }
                            else
                            {
                                endNum = int.Parse(m_clickObj.name);
                            }
                            for (int i = beginNum; i <= endNum; i++)
                            {
                                if (m_clickNum == 0)
                                {
                                    m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                }
                                else if (m_clickNum == 1)
                                {
                                    m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                    if (i > 10)
                                    {
                                        for (int j = 1; j < 11; j++)
                                        {
                                            m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                                            m_clickObj.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                        }
                                        m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                    }
                                }
                                else
                                {
                                    m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                                    if (i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
                                        m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                                    if (i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
                                        m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                                }
                            }
                            m_tips.SetActive(false);
                            m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                            m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                            m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
                        }
                        // The preview lights beginNum up to the parsed name. Example: tens column,
                        // no compose, sender "12": flowers 1 to 12 light, and from i = 11 flowers
                        // 1 to 10 get sorting order −1 and hide their colour while FlowerBg's
                        // colour shows. Only 11 and 12 stay lit individually.
                        for (int i = beginNum; i <= int.Parse(sender.name); i++)
                        {
                            if (m_clickNum == 0)
                            {
                                sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                            }
                            else if (m_clickNum == 1)
                            {
                                sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                                if (i > 10)
                                {
                                    for (int j = 1; j < 11; j++)
                                    {
                                        m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = -1;
                                        sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                    }
                                    m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(true);
                                }
                            }
                            else
                            {
                                // In the hundreds column the preview swaps in the sprite of the
                                // prefab's colour child. Nursery1 appears on reaching 10 and
                                // Nursery2 on reaching 20.
                                sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
                                if (i == 10 && sender.transform.parent.Find("Nursery1"))
                                    sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
                                if (i == 20 && sender.transform.parent.Find("Nursery2"))
                                    sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
                            }
                        }
                        m_tips.SetActive(true);
                        // After a compose, the tip shows the name modulo 10, with 0 read as 10.
                        // For example "13" shows 3 and "20" shows 10. Otherwise it shows the name
                        // itself.
                        if (m_clickComposeButton)
                        {
                            m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
                            if (int.Parse(sender.name) % 10 == 0)
                            {
                                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10";
                            }
                        }
                        else
                        {
                            m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
                        }
                        // On a tablet the hover also takes the choice and raises the confirm
                        // button.
                        if (ResourceManager.Instance.isTablet)
                        {
                            m_clickObj = sender;
                            ChangeiOSConfirmButton(true);
                        }
                    }
                }
                // A mouse leaving reverses its own preview: colour children hidden, sorting order
                // back to 6, FlowerBg colour off, and the plain sprite restored in the hundreds
                // column.
                if (eventString == "exit")
                {
                    if (!ResourceManager.Instance.isTablet)
                    {
                        int beginNum = 1;
                        if (m_clickComposeButton)
                        {
                            beginNum = 11;
                        }
                        for (int i = beginNum; i <= int.Parse(sender.name); i++)
                        {
                            if (m_clickNum == 0)
                            {
                                sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                            }
                            else if (m_clickNum == 1)
                            {
                                sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                if (i > 10)
                                {
                                    for (int j = 1; j < 11; j++)
                                    {
                                        m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                                        sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                    }
                                    m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                                if (i < 10 && sender.transform.parent.Find("Nursery1"))
                                    sender.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                                if (i < 20 && sender.transform.parent.Find("Nursery2"))
                                    sender.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                            }

                        }

                        m_tips.SetActive(false);
                    }
                }
                // A tablet press does the same work as a hover, cancel then preview, and always
                // stores the flower in m_clickObj for the confirm button.
                if (eventString == "down" && ResourceManager.Instance.isTablet)
                {
                    if (sender != p_iOSConfirmButton)
                    {
                        int beginNum = 1;
                        if (m_clickComposeButton)
                        {
                            beginNum = 11;
                        }
                        if (m_clickObj)
                        {
                            int endNum = 0;
                            if (m_clickObj.name == "Zero")
                            {
                                endNum = 0;
                            }
                            else
                            {
                                endNum = int.Parse(m_clickObj.name);
                            }
                            for (int i = beginNum; i <= endNum; i++)
                            {
                                if (m_clickNum == 0)
                                {
                                    m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                }
                                else if (m_clickNum == 1)
                                {
                                    m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                    if (i > 10)
                                    {
                                        for (int j = 1; j < 11; j++)
                                        {
                                            m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                                            m_clickObj.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                        }
                                        m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                    }
                                }
                                else
                                {
                                    m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                                    if (i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
                                        m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                                    if (i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
                                        m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                                }

                            }

                            m_tips.SetActive(false);
                            m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                            m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                            m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
                        }

                        for (int i = beginNum; i <= int.Parse(sender.name); i++)
                        {
                            if (m_clickNum == 0)
                            {
                                sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                            }
                            else if (m_clickNum == 1)
                            {
                                sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                                if (i > 10)
                                {
                                    for (int j = 1; j < 11; j++)
                                    {
                                        m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = -1;
                                        sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                    }
                                    m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(true);
                                }
                            }
                            else
                            {
                                sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
                                if (i == 10 && sender.transform.parent.Find("Nursery1"))
                                    sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
                                if (i == 20 && sender.transform.parent.Find("Nursery2"))
                                    sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
                            }

                        }
                        m_tips.SetActive(true);
                        if (m_clickComposeButton)
                        {
                            m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
                            if (int.Parse(sender.name) % 10 == 0)
                            {
                                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10";
                            }

                        }
                        else
                        {
                            m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
                        }
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(true);
                    }
                }
                // The commit is a mouse "down" on a flower, or a tablet "down" on the confirm
                // button with a pending flower. On the tablet, sender becomes that flower.
                if (!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj)
                {
                    if (ResourceManager.Instance.isTablet)
                    {
                        sender = m_clickObj;
                        m_clickObj = null;
                        ChangeiOSConfirmButton(false);
                    }
                    m_controlRodo = true;
                    m_tips.SetActive(false);
                    if (m_currentLevel == 3)
                    {
                        m_composeTen.SetActive(false);
                        m_composeHundred.SetActive(false);
                    }
                    m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(false);
                    m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(false);
                    // The column counter advances before trimming. The column's Zero is found
                    // through the flower's grandparent, so flowers sit in a group that is a
                    // sibling of Zero.
                    m_clickNum++;
                    sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);
                    // After a compose, only 11 to 20 are trimmed. Flowers above the chosen number
                    // are destroyed, and the rest lose their input components and join
                    // m_clickFlowerArray. Example: "14" destroys 15 to 20 and keeps 11 to 14.
                    if (m_clickComposeButton)
                    {
                        for (int i = 11; i <= (20); i++)
                        {
                            if (i > int.Parse(sender.name))
                            {
                                Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
                            }
                            else
                            {
                                Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
                                if (!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>())
                                {
                                    Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
                                }
                                else
                                {
                                    Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
                                }
                                m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
                            }
                        }
                    }
                    else
                    {
                        // Without a compose, the whole 1 to 20 range is trimmed. For example "7"
                        // destroys 8 to 20 and keeps 1 to 7 without input.
                        for (int i = 1; i <= (20); i++)
                        {
                            if (i > int.Parse(sender.name))
                            {
                                Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
                            }
                            else
                            {
                                Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
                                if (!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>())
                                {
                                    Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
                                }
                                else
                                {
                                    Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
                                }
                                m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
                            }
                        }
                    }
                    // This method only ever adds to m_clickFlowerArray, so earlier commits'
                    // flowers are reset again too. Up to the tens column (m_clickNum ≤ 2 after the
                    // increment) their colour child is hidden. Beyond that, the plain sprite goes
                    // back.
                    for (int i = 0; i < m_clickFlowerArray.Count; i++)
                    {
                        if (m_clickNum <= 2)
                        {
                            m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                        else
                        {
                            m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;

                        }

                    }
                    // The judge for the just-answered column runs after trimming, so it sees only
                    // the kept flowers.
                    if (m_clickNum == 1)
                    {
                        ClickOneJudge();
                    }
                    else if (m_clickNum == 2)
                    {
                        ClickTenJudge();
                    }
                    else
                    {
                        ClickHundredJudge();
                    }
                }
            }
            else if (m_currentLevel == 1 || m_currentLevel == 3)
            {
                // Levels 1 and 3 always count from 1 and have no FlowerBg grouping.
                // m_clickComposeButton changes only the tip text, and the style switches from
                // colour children to sprites when m_clickNum reaches 2.
                if (eventString == "enter")
                {
                    if (sender != p_iOSConfirmButton)
                    {
                        if (m_clickObj)
                        {
                            int endNum = 0;
                            if (m_clickObj.name == "Zero")
                            {
                                endNum = 0;
                            }
                            else
                            {
                                endNum = int.Parse(m_clickObj.name);
                            }
                            // A pending choice is undone from 1 to its number, whatever
                            // m_clickComposeButton says.
                            for (int i = 1; i <= endNum; i++)
                            {
                                if (m_clickNum < 2)
                                {
                                    m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                }
                                else
                                {
                                    m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                                    if (i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
                                        m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                                    if (i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
                                        m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                                }
                            }
                            m_tips.SetActive(false);
                            m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                            m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                            m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
                        }
                        // The preview lights flowers 1 up to the hovered number. In the hundreds
                        // column it uses the prefab's colour sprite and shows the nursery markers
                        // at exactly 10 and 20.
                        for (int i = 1; i <= int.Parse(sender.name); i++)
                        {
                            if (m_clickNum < 2)
                            {
                                sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                            }
                            else
                            {
                                sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
                                if (i == 10 && sender.transform.parent.Find("Nursery1"))
                                    sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
                                if (i == 20 && sender.transform.parent.Find("Nursery2"))
                                    sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
                            }
                        }
                        // Tip text follows the same compose rule as levels 0 and 2, with the name
                        // modulo 10 and 0 shown as 10.
                        m_tips.SetActive(true);
                        if (m_clickComposeButton)
                        {
                            m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
                            if (int.Parse(sender.name) % 10 == 0)
                            {
                                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10";
                            }
                        }
                        else
                        {
                            m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
                        }
                        // As in the other levels, a tablet hover becomes the pending choice and
                        // shows the confirm button.
                        if (ResourceManager.Instance.isTablet)
                        {
                            m_clickObj = sender;
                            ChangeiOSConfirmButton(true);
                        }
                    }
                }
                // A mouse leaving undoes the preview from 1 up to this flower's number and hides
                // the tip.
                if (eventString == "exit")
                {
                    if (!ResourceManager.Instance.isTablet)
                    {
                        for (int i = 1; i <= int.Parse(sender.name); i++)
                        {
                            if (m_clickNum < 2)
                            {
                                sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                            }
                            else
                            {
                                sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                                if (i < 10 && sender.transform.parent.Find("Nursery1"))
                                    sender.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                                if (i < 20 && sender.transform.parent.Find("Nursery2"))
                                    sender.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                            }
                        }

                        m_tips.SetActive(false);
                    }
                }
                // A tablet press cancels any pending choice, previews this flower and makes it the
                // pending choice for confirmation.
                if (eventString == "down" && ResourceManager.Instance.isTablet)
                {
                    if (sender != p_iOSConfirmButton)
                    {
                        if (m_clickObj)
                        {
                            int endNum = 0;
                            if (m_clickObj.name == "Zero")
                            {
                                endNum = 0;
                            }
                            else
                            {
                                endNum = int.Parse(m_clickObj.name);
                            }
                            for (int i = 1; i <= endNum; i++)
                            {
                                if (m_clickNum < 2)
                                {
                                    m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                }
                                else
                                {
                                    m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                                    if (i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
                                        m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                                    if (i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
                                        m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                                }
                            }
                            m_tips.SetActive(false);
                            m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                            m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                            m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
                        }

                        for (int i = 1; i <= int.Parse(sender.name); i++)
                        {
                            if (m_clickNum < 2)
                            {
                                sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                            }
                            else
                            {
                                sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
                                if (i == 10 && sender.transform.parent.Find("Nursery1"))
                                    sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
                                if (i == 20 && sender.transform.parent.Find("Nursery2"))
                                    sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
                            }
                        }

                        m_tips.SetActive(true);
                        if (m_clickComposeButton)
                        {
                            m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
                            if (int.Parse(sender.name) % 10 == 0)
                            {
                                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10";
                            }
                        }
                        else
                        {
                            m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
                        }
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(true);
                    }
                }
                // This commit hides the tip before swapping sender on a tablet. The rest then
                // follows the level 0 and 2 commit.
                if (!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj)
                {
                    m_tips.SetActive(false);
                    m_controlRodo = true;
                    if (ResourceManager.Instance.isTablet)
                    {
                        sender = m_clickObj;
                        m_clickObj = null;
                        ChangeiOSConfirmButton(false);
                    }
                    if (m_currentLevel == 3)
                    {
                        m_composeTen.SetActive(false);
                        m_composeHundred.SetActive(false);
                    }
                    m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(false);
                    m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(false);
                    m_clickNum++;
                    sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);
                    // Only flowers 1 to 9 are trimmed here: those above the chosen number are
                    // destroyed and the rest are stripped of input and kept. Example: "4" destroys
                    // 5 to 9, while a choice of 9 or more destroys none.
                    for (int i = 1; i < 10; i++)
                    {
                        if (i > int.Parse(sender.name))
                        {
                            Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
                        }
                        else
                        {
                            Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
                            if (!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>())
                            {
                                Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
                            }
                            else
                            {
                                Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
                            }
                            m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
                        }
                    }
                    // Every flower collected so far, from this and earlier commits, has its
                    // highlight cleared in the style of the column just answered.
                    for (int i = 0; i < m_clickFlowerArray.Count; i++)
                    {
                        if (m_clickNum <= 2)
                        {
                            m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                        else
                        {
                            m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;

                        }

                    }
                    // The judge for the column the increment just completed is called last.
                    if (m_clickNum == 1)
                    {
                        ClickOneJudge();
                    }
                    else if (m_clickNum == 2)
                    {
                        ClickTenJudge();
                    }
                    else
                    {
                        ClickHundredJudge();
                    }
                }
            }
        }
    }
}
