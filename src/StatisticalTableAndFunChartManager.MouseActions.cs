/*
 * Turns pointer events into counting decisions for four picture categories: for each category the
 * user either points at a picture, keeping it and every picture before it in its list, or presses
 * the category's button to keep none. A single override reads and changes state shared across the
 * partial class: the four item lists, m_buttonList, the pending tablet pick m_iosClick, the
 * counter m_clickIndex and the flags m_duringAnimation and m_controlRodo. On desktop a down event
 * commits at once. On tablets a touch only marks a pick, and a later down on p_iOSConfirmButton
 * commits it. Every commit sets the busy flag and starts a coroutine: ChangeCollider to keep
 * picking, MyAnimation or ZeroAnimation after the fourth decision at level 0, or CreateNumMove at
 * higher levels.
 */
using UnityEngine;

//次のクラス、SectionStatisticalTableAndFunChart1_1 SectionStatisticalTableAndFunChart1_2 SectionStatisticalTableAndFunChart1_3 SectionStatisticalTableAndFunChart1_4 SectionStatisticalTableAndFunChart2_1 SectionStatisticalTableAndFunChart2_2 SectionStatisticalTableAndFunChart3_1 SectionStatisticalTableAndFunChart3_2の共通の動き
public partial class StatisticalTableAndFunChartManager : SectionManager
{
    /// <summary>
    /// Routes every hover and click on this screen: four category buttons, plus four lists of
    /// picture items. Each committed choice sets the count for one category, and m_clickIndex
    /// counts those choices. At level 0 the result animation starts after the fourth.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is dropped entirely while an animation runs, even before the base class sees it,
        // so no choice can be committed twice.
        if (m_duringAnimation == false)
        {
            // Once any choice is committed in this round, the return, info and gold buttons are
            // swallowed here before the base class can act on them.
            if (m_controlRodo)
            {
                // The test compares by reference, so only these three exact objects are dropped;
                // every other sender still goes on to the base class.
                if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
                {
                    // Returning here also skips base.MouseActions, so neither the base class nor
                    // any handler below sees the event.
                    return;
                }
            }
            // The base class runs before p_blocked is checked, so anything it sets in p_blocked
            // already applies to this same event.
            base.MouseActions(sender, eventString);

            // When p_blocked is true, none of the redo, button or item handling below runs,
            // although the base class has already handled the event.
            if (p_blocked == true)
            {
                // This early return leaves m_iosClick and every highlight untouched, so a pending
                // tablet pick survives a blocked event.
                return;
            }

            // Redo only works before the first choice of the round is committed, because
            // committing sets m_controlRodo.
            if (sender == p_redo && eventString == "down" && m_controlRodo == false)
            {
                //現在のテストを繰り返す。
                RedoCurrentTest();
            }

            // The loop has no break, so every button index is tested for each event. The tests
            // compare sender or m_iosClick by reference, so only the index holding that object can
            // match.
            for (int i = 0; i < m_buttonList.Count; i++)
            {
                // On a button, a shown Bg child means highlighted. Every button needs a child
                // named Bg, because Find returns null otherwise and reading gameObject from it
                // throws.
                if (sender == m_buttonList[i] && (eventString == "enter"))
                {
                    //iPadでクリック済みの指示文アイコンがあるときはクリック解除する。
                    if (m_iosClick)
                    {
                        // A tablet choice is still pending, so every item that can still be
                        // clicked goes back to its hidden sprite with Bg shown, and every open
                        // button loses its Bg. Items with disabled colliders are already committed
                        // and keep their look.
                        for (int j = 0; j < m_umbrellaList.Count; j++)
                        {
                            if (m_umbrellaList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                // Hidden sprite plus shown Bg is the resting look of an open item.
                                // The lit look that enter and down produce is the reverse: sprite
                                // shown and Bg hidden.
                                m_umbrellaList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_umbrellaList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        // All four lists get the same reset because the earlier pending pick may
                        // belong to any category, not only the one now being pointed at.
                        for (int j = 0; j < m_leafList.Count; j++)
                        {
                            if (m_leafList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_leafList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_leafList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_waterList.Count; j++)
                        {
                            if (m_waterList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_waterList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_waterList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_butterflyList.Count; j++)
                        {
                            if (m_butterflyList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_butterflyList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_butterflyList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        // Only buttons with an enabled collider lose their Bg. A button committed
                        // at level 0 has its collider off and keeps Bg shown as its locked look.
                        for (int j = 0; j < m_buttonList.Count; j++)
                        {
                            if (m_buttonList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_buttonList[j].transform.Find("Bg").gameObject.SetActive(false);
                            }
                        }

                    }
                    // This runs after the reset above, so only the sender ends up highlighted.
                    sender.transform.Find("Bg").gameObject.SetActive(true);
                    //iPad版でのクリックを記録する。
                    if (ResourceManager.Instance.isTablet)
                    {
                        //iOS確認ボタンを表示
                        ChangeiOSConfirmButton(true);
                        // On tablets the pick is only remembered here. It is committed later by a
                        // down event on p_iOSConfirmButton.
                        m_iosClick = sender;
                    }

                }
                // On desktop, leaving a button hides its Bg and undoes the enter highlight. No
                // wider reset is needed, because this method records m_iosClick only on tablets.
                if (sender == m_buttonList[i] && (eventString == "exit"))
                {
                    // On tablets the highlight survives an exit, so the pending pick stays visible
                    // until it is confirmed or replaced.
                    if (ResourceManager.Instance.isTablet == false)
                    {
                        sender.transform.Find("Bg").gameObject.SetActive(false);
                    }
                }
                // Tablets have no hover, so a down event gets the same highlight-and-remember
                // treatment as enter does on desktop.
                if (ResourceManager.Instance.isTablet)
                {
                    // This tablet handler runs before the commit test in the same iteration. On
                    // tablets that test needs sender to be p_iOSConfirmButton, so touching the
                    // button itself only highlights it and never commits.
                    if (sender == m_buttonList[i] && (eventString == "down"))
                    {
                        //iPadでクリック済みの指示文アイコンがあるときはクリック解除する。
                        if (m_iosClick)
                        {
                            // On a tablet this reset is the only thing that clears the previous
                            // pending highlight, because exit leaves highlights in place there.
                            for (int j = 0; j < m_umbrellaList.Count; j++)
                            {
                                if (m_umbrellaList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_umbrellaList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_umbrellaList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_leafList.Count; j++)
                            {
                                if (m_leafList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_leafList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_leafList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_waterList.Count; j++)
                            {
                                if (m_waterList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_waterList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_waterList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_butterflyList.Count; j++)
                            {
                                if (m_butterflyList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_butterflyList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_butterflyList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_buttonList.Count; j++)
                            {
                                if (m_buttonList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_buttonList[j].transform.Find("Bg").gameObject.SetActive(false);
                                }
                            }
                        }
                        sender.transform.Find("Bg").gameObject.SetActive(true);
                        //iPad版でのクリックを記録する。
                        if (ResourceManager.Instance.isTablet)
                        {
                            //iOS確認ボタンを表示
                            ChangeiOSConfirmButton(true);
                            // Storing a new object here replaces any earlier pending pick, so only
                            // the most recent touch can be confirmed.
                            m_iosClick = sender;
                        }
                    }
                }

                //Clickイベントの判定を行う
                //もし、iPadの場合には、iOSConfirmButtonのdownイベントで判定を行う
                if ((ResourceManager.Instance.isTablet == false && sender == m_buttonList[i] && (eventString == "down")) ||
                (ResourceManager.Instance.isTablet && (m_iosClick == m_buttonList[i]) && (eventString == "down") && (sender == p_iOSConfirmButton)))
                {
                    // On desktop a down event on the button commits at once. On tablet the commit
                    // needs the confirm button while this button is the remembered pick.
                    m_duringAnimation = true;
                    // This method sets m_duringAnimation and m_controlRodo but never clears them.
                    // The next event is dropped at the top of the method, and redo plus the
                    // return, info and gold buttons stay shut until the flags are cleared again.
                    m_controlRodo = true;
                    // Counts categories decided so far. At level 0 the fourth choice ends the
                    // picking.
                    m_clickIndex++;
                    //iOS確認ボタン非表示
                    if (ResourceManager.Instance.isTablet)
                    {
                        // With the confirm button hidden again, nothing is left to confirm until a
                        // new pick shows it.
                        ChangeiOSConfirmButton(false);
                        // On tablet, sender is the confirm button here. Swapping in the remembered
                        // pick makes the Bg calls below light the chosen button.
                        sender = m_iosClick;
                        // Clearing m_iosClick stops the confirm-based commit test from matching
                        // again later in this same call. It also means the next enter or touch
                        // skips the reset blocks, because no pick is pending.
                        m_iosClick = null;
                    }

                    // At level 0 a category button means none of that kind: the button is locked
                    // with its Bg shown, and all its items are destroyed.
                    if (m_currentLevel == 0)
                    {
                        //0レベルだったらクリックしたパーツのグループのレイヤーを減らしAnimateする。
                        if (i == 0)
                        {
                            // The collider and OnMouseAction are switched off, but the button
                            // stays active. It therefore stays on screen as a locked choice, and
                            // the reset loops skip it because its collider is disabled.
                            m_buttonList[i].GetComponent<BoxCollider2D>().enabled = false;
                            m_buttonList[i].GetComponent<OnMouseAction>().enabled = false;
                            // On both platforms sender equals m_buttonList[i] at this point,
                            // because the tablet path swapped the remembered pick back in.
                            sender.transform.Find("Bg").gameObject.SetActive(true);
                            for (int j = 0; j < m_umbrellaList.Count; j++)
                            {
                                // Every umbrella is destroyed whether it was lit or not, since
                                // this choice means the category adds no pictures.
                                Destroy(m_umbrellaList[j]);
                            }
                            // Destroy only takes effect at the end of the frame, so the list is
                            // emptied now to make its Count 0 in the sum below.
                            m_umbrellaList.Clear();
                            // m_clickIndex already counts this commit. If umbrellas are decided
                            // after leaf, water and butterfly, the value is 4 and the result
                            // starts. If umbrellas are decided first, the value is 1 and picking
                            // goes on.
                            if (m_clickIndex == 4)
                            {
                                for (int j = 0; j < m_buttonList.Count; j++)
                                {
                                    // All four buttons are deactivated, including any already
                                    // locked, so none are left on screen while the result plays.
                                    m_buttonList[j].SetActive(false);
                                }
                                //なにかしらのパーツが出現する個数の総和
                                int termNumSum2 = m_umbrellaList.Count + m_leafList.Count + m_waterList.Count + m_butterflyList.Count;

                                //全てが０のとき
                                if (termNumSum2 == 0)
                                {
                                    // Reached only when every list is empty once four decisions
                                    // are made. Pressing all four category buttons gives 0+0+0+0 =
                                    // 0.
                                    StartCoroutine(ZeroAnimation());
                                }
                                else
                                {
                                    // Example: umbrellas cleared here, with 2 leaves, 3 water and
                                    // 1 butterfly kept earlier. The sum is 0+2+3+1 = 6, so
                                    // MyAnimation(6) starts.
                                    StartCoroutine(MyAnimation(termNumSum2));
                                }
                            }
                            else
                            {
                                // m_duringAnimation is still true when ChangeCollider starts, so
                                // input stays ignored until that flag is cleared.
                                StartCoroutine(ChangeCollider());
                            }
                        }
                        else if (i == 1)
                        {
                            // The same steps as index 0, applied to leaves: lock the button,
                            // destroy and empty m_leafList, then either finish the round or keep
                            // picking.
                            m_buttonList[i].GetComponent<BoxCollider2D>().enabled = false;
                            m_buttonList[i].GetComponent<OnMouseAction>().enabled = false;
                            sender.transform.Find("Bg").gameObject.SetActive(true);
                            for (int j = 0; j < m_leafList.Count; j++)
                            {
                                Destroy(m_leafList[j]);
                            }
                            // Clearing right after Destroy keeps the destroyed leaves out of every
                            // later loop in this call and out of the sum.
                            m_leafList.Clear();
                            if (m_clickIndex == 4)
                            {
                                for (int j = 0; j < m_buttonList.Count; j++)
                                {
                                    m_buttonList[j].SetActive(false);
                                }
                                //なにかしらのパーツが出現する個数の総和
                                int termNumSum2 = m_umbrellaList.Count + m_leafList.Count + m_waterList.Count + m_butterflyList.Count;

                                // With four decisions made, a zero sum means no category kept
                                // anything. Any item commit leaves at least one picture in its
                                // list, so only button choices lead here.
                                if (termNumSum2 == 0)
                                {
                                    StartCoroutine(ZeroAnimation());
                                }
                                else
                                {
                                    StartCoroutine(MyAnimation(termNumSum2));
                                }
                            }
                            else
                            {
                                StartCoroutine(ChangeCollider());
                            }
                        }
                        else if (i == 2)
                        {
                            // The same lock, destroy and empty sequence, for the water category
                            // and m_waterList.
                            m_buttonList[i].GetComponent<BoxCollider2D>().enabled = false;
                            m_buttonList[i].GetComponent<OnMouseAction>().enabled = false;
                            sender.transform.Find("Bg").gameObject.SetActive(true);
                            for (int j = 0; j < m_waterList.Count; j++)
                            {
                                Destroy(m_waterList[j]);
                            }
                            // After this Clear, the water loop further down runs zero times for
                            // this event.
                            m_waterList.Clear();
                            if (m_clickIndex == 4)
                            {
                                for (int j = 0; j < m_buttonList.Count; j++)
                                {
                                    m_buttonList[j].SetActive(false);
                                }
                                //なにかしらのパーツが出現する個数の総和
                                int termNumSum2 = m_umbrellaList.Count + m_leafList.Count + m_waterList.Count + m_butterflyList.Count;

                                // Either ZeroAnimation or MyAnimation starts here, depending on
                                // whether any picture survived in the four lists.
                                if (termNumSum2 == 0)
                                {
                                    StartCoroutine(ZeroAnimation());
                                }
                                else
                                {
                                    StartCoroutine(MyAnimation(termNumSum2));
                                }
                            }
                            else
                            {
                                StartCoroutine(ChangeCollider());
                            }
                        }
                        else if (i == 3)
                        {
                            // The same lock, destroy and empty sequence, for the butterfly
                            // category and m_butterflyList.
                            m_buttonList[i].GetComponent<BoxCollider2D>().enabled = false;
                            m_buttonList[i].GetComponent<OnMouseAction>().enabled = false;
                            sender.transform.Find("Bg").gameObject.SetActive(true);
                            for (int j = 0; j < m_butterflyList.Count; j++)
                            {
                                Destroy(m_butterflyList[j]);
                            }
                            m_butterflyList.Clear();
                            // As with the other buttons, only the fourth decision of the round
                            // reaches the sum.
                            if (m_clickIndex == 4)
                            {
                                //なにかしらのパーツが出現する個数の総和
                                int termNumSum2 = m_umbrellaList.Count + m_leafList.Count + m_waterList.Count + m_butterflyList.Count;

                                if (termNumSum2 == 0)
                                {
                                    // An empty set of lists at the fourth decision plays
                                    // ZeroAnimation instead of passing 0 to MyAnimation.
                                    StartCoroutine(ZeroAnimation());
                                }
                                else
                                {
                                    StartCoroutine(MyAnimation(termNumSum2));
                                }
                            }
                            else
                            {
                                // With fewer than four decisions made, ChangeCollider takes over
                                // and picking continues.
                                StartCoroutine(ChangeCollider());
                            }
                        }
                    }
                    else if (m_currentLevel > 0)
                    {
                        //0レベル以外だったらクリックしたパーツのグループのレイヤーを減らす。
                        if (i == 1)
                        {
                            // Above level 0 the button is deactivated outright, not locked with
                            // its Bg shown as at level 0.
                            m_buttonList[i].SetActive(false);
                            for (int j = 0; j < m_leafList.Count; j++)
                            {
                                // The leaves are removed the same way as at level 0, so the leaf
                                // loop below finds nothing for this event.
                                Destroy(m_leafList[j]);
                            }
                            m_leafList.Clear();
                        }
                        else if (i == 2)
                        {
                            // Water at a higher level: the button is hidden and all water pictures
                            // are destroyed.
                            m_buttonList[i].SetActive(false);
                            for (int j = 0; j < m_waterList.Count; j++)
                            {
                                Destroy(m_waterList[j]);
                            }
                            // Emptying the list keeps the destroyed water objects out of every
                            // later loop and count.
                            m_waterList.Clear();
                        }
                        else if (i == 3)
                        {
                            // Butterfly at a higher level: the button is hidden and all butterfly
                            // pictures are destroyed.
                            m_buttonList[i].SetActive(false);
                            for (int j = 0; j < m_butterflyList.Count; j++)
                            {
                                Destroy(m_butterflyList[j]);
                            }
                            // With the list emptied, the butterfly loop at the end of the method
                            // does not run for this event.
                            m_butterflyList.Clear();
                        }
                        // Gets the already incremented count, so the first choice passes 1.
                        StartCoroutine(CreateNumMove(m_clickIndex));
                    }
                }
            }

            //傘系のイベント
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                // i is the position in the current m_umbrellaList, so the count shown depends on
                // list order: index 0 always lights first.
                if (sender == m_umbrellaList[i] && (eventString == "enter"))
                {
                    //iPadでクリック済みの指示文アイコンがあるときはクリック解除する。
                    if (m_iosClick)
                    {
                        // The reset runs before the range below is lit. If the pending pick was in
                        // this same category, items past the new i go dark while items 0 through i
                        // light up again.
                        for (int j = 0; j < m_umbrellaList.Count; j++)
                        {
                            if (m_umbrellaList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_umbrellaList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_umbrellaList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_leafList.Count; j++)
                        {
                            if (m_leafList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_leafList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_leafList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_waterList.Count; j++)
                        {
                            if (m_waterList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_waterList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_waterList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_butterflyList.Count; j++)
                        {
                            if (m_butterflyList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_butterflyList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_butterflyList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_buttonList.Count; j++)
                        {
                            if (m_buttonList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_buttonList[j].transform.Find("Bg").gameObject.SetActive(false);
                            }
                        }

                    }
                    // Pointing at item i lights items 0 through i, so the count shown is i+1.
                    // Pointing at the third item shows three.
                    for (int j = 0; j <= i; j++)
                    {
                        // No collider check is made here, so every umbrella from 0 to i is lit
                        // regardless of its state.
                        m_umbrellaList[j].GetComponent<SpriteRenderer>().enabled = true;
                        m_umbrellaList[j].transform.Find("Bg").gameObject.SetActive(false);
                    }
                    //iPad版でのクリックを記録する。
                    if (ResourceManager.Instance.isTablet)
                    {
                        //iOS確認ボタンを表示
                        ChangeiOSConfirmButton(true);
                        // The tablet stores the umbrella object, not a count. At confirm time the
                        // count comes back from the index i at which that object is found.
                        m_iosClick = sender;
                    }

                }
                // Example: exiting umbrella 2 hides the sprites of umbrellas 0, 1 and 2 and shows
                // their Bg again.
                if (sender == m_umbrellaList[i] && (eventString == "exit"))
                {
                    if (ResourceManager.Instance.isTablet == false)
                    {
                        // Undoes the same 0 through i range that enter lit.
                        for (int j = 0; j <= i; j++)
                        {
                            m_umbrellaList[j].GetComponent<SpriteRenderer>().enabled = false;
                            m_umbrellaList[j].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                }
                // This lets a touch alone make a pick on tablets, with the reset inside clearing
                // whatever was pending before.
                if (ResourceManager.Instance.isTablet)
                {
                    if (sender == m_umbrellaList[i] && (eventString == "down"))
                    {
                        //iPadでクリック済みの指示文アイコンがあるときはクリック解除する。
                        if (m_iosClick)
                        {
                            // Same all-category reset as in enter, so at most one pending pick is
                            // lit at a time.
                            for (int j = 0; j < m_umbrellaList.Count; j++)
                            {
                                if (m_umbrellaList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_umbrellaList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_umbrellaList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_leafList.Count; j++)
                            {
                                if (m_leafList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_leafList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_leafList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_waterList.Count; j++)
                            {
                                if (m_waterList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_waterList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_waterList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_butterflyList.Count; j++)
                            {
                                if (m_butterflyList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_butterflyList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_butterflyList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_buttonList.Count; j++)
                            {
                                if (m_buttonList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_buttonList[j].transform.Find("Bg").gameObject.SetActive(false);
                                }
                            }

                        }
                        // Example: touching the fourth umbrella (i = 3) lights umbrellas 0 to 3, a
                        // pending count of four.
                        for (int j = 0; j <= i; j++)
                        {
                            m_umbrellaList[j].GetComponent<SpriteRenderer>().enabled = true;
                            m_umbrellaList[j].transform.Find("Bg").gameObject.SetActive(false);
                        }
                        //iPad版でのクリックを記録する。
                        if (ResourceManager.Instance.isTablet)
                        {
                            //iOS確認ボタンを表示
                            ChangeiOSConfirmButton(true);
                            // The touched umbrella becomes the only pick the confirm button can
                            // commit.
                            m_iosClick = sender;
                        }
                    }
                }

                //Clickイベントの判定を行う
                //もし、iPadの場合には、iOSConfirmButtonのdownイベントで判定を行う
                if ((ResourceManager.Instance.isTablet == false && sender == m_umbrellaList[i] && (eventString == "down")) ||
                (ResourceManager.Instance.isTablet && (m_iosClick == m_umbrellaList[i]) && (eventString == "down") && (sender == p_iOSConfirmButton)))
                {
                    // Committing the count i+1 for umbrellas.
                    m_duringAnimation = true;
                    // Both flags are set before any list changes, matching the order used by the
                    // button and other item commits.
                    m_controlRodo = true;
                    //iOS確認ボタン非表示
                    if (ResourceManager.Instance.isTablet)
                    {
                        ChangeiOSConfirmButton(false);
                        // After this swap sender is umbrella i, although nothing below reads
                        // sender. The loop index i alone decides how many umbrellas are kept.
                        sender = m_iosClick;
                        m_iosClick = null;
                    }
                    // The counter rises after the tablet swap here. The order has no effect,
                    // because nothing in between reads m_clickIndex.
                    m_clickIndex++;
                    // m_tempSaveList is shared by every category commit and must be empty before
                    // it collects this one.
                    m_tempSaveList.Clear();
                    // Picking items means the count isn't zero, so the "none" button for this
                    // category goes away.
                    m_buttonList[0].SetActive(false);
                    // This loop walks the full list as it was before the commit, so every
                    // umbrella, kept or not, is disabled.
                    for (int j = 0; j < m_umbrellaList.Count; j++)
                    {
                        // Every umbrella loses its collider and mouse handler, so this category
                        // can't be picked again or re-highlighted by the reset loops.
                        m_umbrellaList[j].GetComponent<BoxCollider2D>().enabled = false;
                        m_umbrellaList[j].GetComponent<OnMouseAction>().enabled = false;
                        // The j <= i test keeps exactly i+1 umbrellas, the count chosen by
                        // pointing at umbrella i.
                        if (j <= i)
                        {
                            m_tempSaveList.Add(m_umbrellaList[j]);
                        }
                        else
                        {
                            // Items past the chosen one lose their Bg but stay in the scene. They
                            // are only dropped from the list.
                            m_umbrellaList[j].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }
                    // The list is rebuilt to hold only items 0 through i. With 5 umbrellas and i =
                    // 2, 3 remain and Count becomes 3.
                    m_umbrellaList.Clear();
                    for (int j = 0; j < m_tempSaveList.Count; j++)
                    {
                        // Adding back in order keeps positions 0 to i unchanged. The list Count is
                        // now i+1, so the enclosing loop stops after this iteration.
                        m_umbrellaList.Add(m_tempSaveList[j]);
                        // m_sumList collects the kept items of every category across the round.
                        m_sumList.Add(m_tempSaveList[j]);
                    }
                    // This branch does not test m_currentLevel. An umbrella commit always either
                    // continues picking or, on the fourth decision, starts MyAnimation.
                    if (m_clickIndex == 4)
                    {
                        for (int j = 0; j < m_buttonList.Count; j++)
                        {
                            // All buttons are hidden before the result starts, including any left
                            // locked by a level 0 button choice.
                            m_buttonList[j].SetActive(false);
                        }
                        //なにかしらのパーツが出現する個数の総和
                        int termNumSum2 = m_umbrellaList.Count + m_leafList.Count + m_waterList.Count + m_butterflyList.Count;

                        // At least i+1 items were just kept, so the sum is at least 1 and the zero
                        // animation can't apply here.
                        StartCoroutine(MyAnimation(termNumSum2));
                    }
                    else
                    {
                        // Fewer than four categories are decided, so picking goes on.
                        StartCoroutine(ChangeCollider());
                    }
                }
            }

            //リーフ系のイベント
            for (int i = 0; i < m_leafList.Count; i++)
            {
                // The leaf hover logic matches the umbrella version, applied to m_leafList, with
                // positions counted from the start of the current list.
                if (sender == m_leafList[i] && (eventString == "enter"))
                {
                    //iPadでクリック済みの指示文アイコンがあるときはクリック解除する。
                    if (m_iosClick)
                    {
                        // The reset touches every open item in all four lists and unhighlights the
                        // open buttons, clearing any pending pick before the new range is lit.
                        for (int j = 0; j < m_umbrellaList.Count; j++)
                        {
                            if (m_umbrellaList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_umbrellaList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_umbrellaList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_leafList.Count; j++)
                        {
                            if (m_leafList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_leafList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_leafList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_waterList.Count; j++)
                        {
                            if (m_waterList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_waterList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_waterList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_butterflyList.Count; j++)
                        {
                            if (m_butterflyList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_butterflyList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_butterflyList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_buttonList.Count; j++)
                        {
                            if (m_buttonList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_buttonList[j].transform.Find("Bg").gameObject.SetActive(false);
                            }
                        }

                    }
                    // Example: pointing at leaf 1 lights leaves 0 and 1, a count of two.
                    for (int j = 0; j <= i; j++)
                    {
                        m_leafList[j].GetComponent<SpriteRenderer>().enabled = true;
                        m_leafList[j].transform.Find("Bg").gameObject.SetActive(false);
                    }
                    //iPad版でのクリックを記録する。
                    if (ResourceManager.Instance.isTablet)
                    {
                        //iOS確認ボタンを表示
                        ChangeiOSConfirmButton(true);
                        // On tablets this leaf becomes the pending pick, and the confirm button is
                        // shown for it.
                        m_iosClick = sender;
                    }

                }
                if (sender == m_leafList[i] && (eventString == "exit"))
                {
                    // Exit handling differs only by platform: desktop undoes the highlight, while
                    // tablets keep it as the pending pick.
                    if (ResourceManager.Instance.isTablet == false)
                    {
                        for (int j = 0; j <= i; j++)
                        {
                            m_leafList[j].GetComponent<SpriteRenderer>().enabled = false;
                            m_leafList[j].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                }
                if (ResourceManager.Instance.isTablet)
                {
                    // Tablets treat a touch on a leaf like an enter: clear the old pick, light
                    // leaves 0 to i and remember this leaf.
                    if (sender == m_leafList[i] && (eventString == "down"))
                    {
                        //iPadでクリック済みの指示文アイコンがあるときはクリック解除する。
                        if (m_iosClick)
                        {
                            // Without this reset, a leaf range lit earlier on a tablet would stay
                            // lit next to the new one.
                            for (int j = 0; j < m_umbrellaList.Count; j++)
                            {
                                if (m_umbrellaList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_umbrellaList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_umbrellaList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_leafList.Count; j++)
                            {
                                if (m_leafList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_leafList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_leafList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_waterList.Count; j++)
                            {
                                if (m_waterList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_waterList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_waterList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_butterflyList.Count; j++)
                            {
                                if (m_butterflyList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_butterflyList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_butterflyList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_buttonList.Count; j++)
                            {
                                if (m_buttonList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_buttonList[j].transform.Find("Bg").gameObject.SetActive(false);
                                }
                            }

                        }
                        // Example: touching leaf 0 lights only that leaf, a pending count of one.
                        for (int j = 0; j <= i; j++)
                        {
                            m_leafList[j].GetComponent<SpriteRenderer>().enabled = true;
                            m_leafList[j].transform.Find("Bg").gameObject.SetActive(false);
                        }
                        //iPad版でのクリックを記録する。
                        if (ResourceManager.Instance.isTablet)
                        {
                            //iOS確認ボタンを表示
                            ChangeiOSConfirmButton(true);
                            // The confirm commit later looks for this exact object in m_leafList
                            // to recover i.
                            m_iosClick = sender;
                        }
                    }
                }

                //Clickイベントの判定を行う
                //もし、iPadの場合には、iOSConfirmButtonのdownイベントで判定を行う
                if ((ResourceManager.Instance.isTablet == false && sender == m_leafList[i] && (eventString == "down")) ||
                (ResourceManager.Instance.isTablet && (m_iosClick == m_leafList[i]) && (eventString == "down") && (sender == p_iOSConfirmButton)))
                {
                    // The busy flag goes first, so any event during the coming coroutine is
                    // dropped at the top of the method.
                    m_duringAnimation = true;
                    m_controlRodo = true;
                    //iOS確認ボタン非表示
                    if (ResourceManager.Instance.isTablet)
                    {
                        ChangeiOSConfirmButton(false);
                        sender = m_iosClick;
                        // Nulling the pick here means the confirm-based test cannot match any
                        // later leaf index in this same loop.
                        m_iosClick = null;
                    }
                    m_clickIndex++;
                    // Emptied because an earlier commit left its items in m_tempSaveList. Without
                    // this, they would be added again to m_leafList and m_sumList.
                    m_tempSaveList.Clear();
                    // Index 1 is the leaf category's "none" button. The button order in
                    // m_buttonList must match umbrella, leaf, water, butterfly.
                    m_buttonList[1].SetActive(false);
                    for (int j = 0; j < m_leafList.Count; j++)
                    {
                        // With its collider off, every leaf is skipped by the reset loops from now
                        // on, so the kept leaves stay lit.
                        m_leafList[j].GetComponent<BoxCollider2D>().enabled = false;
                        m_leafList[j].GetComponent<OnMouseAction>().enabled = false;
                        if (j <= i)//クリックした以下だったら
                        {
                            m_tempSaveList.Add(m_leafList[j]);//クリックした以下のパーツを一時保存に映す。
                        }
                        else
                        {
                            // Leaves past the chosen one lose their Bg but are not destroyed. They
                            // are only dropped from m_leafList.
                            m_leafList[j].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }
                    m_leafList.Clear();//リストを空にする。
                    // m_tempSaveList holds i+1 leaves at this point, so m_leafList ends with Count
                    // i+1 and the enclosing loop stops after this iteration.
                    for (int j = 0; j < m_tempSaveList.Count; j++)
                    {
                        m_leafList.Add(m_tempSaveList[j]);//一時保存内のパーツをリストに戻す
                        m_sumList.Add(m_tempSaveList[j]);//一時保存内のパーツを合計リストに加える
                    }
                    // Level 0 waits for all four choices. Higher levels show each choice's result
                    // right away.
                    if (m_currentLevel == 0)
                    {
                        // Example: with umbrellas and water already decided, this leaf commit
                        // makes the count 3, so ChangeCollider runs. A fourth decision would start
                        // MyAnimation instead.
                        if (m_clickIndex == 4)
                        {
                            for (int j = 0; j < m_buttonList.Count; j++)
                            {
                                m_buttonList[j].SetActive(false);
                            }
                            //なにかしらのパーツが出現する個数の総和
                            int termNumSum2 = m_umbrellaList.Count + m_leafList.Count + m_waterList.Count + m_butterflyList.Count;

                            // The leaves just kept make the sum at least i+1, so MyAnimation
                            // always gets a positive number here.
                            StartCoroutine(MyAnimation(termNumSum2));
                        }
                        else
                        {
                            // ChangeCollider starts with m_duringAnimation still true, so input
                            // resumes only after that flag is cleared.
                            StartCoroutine(ChangeCollider());
                        }
                    }
                    else if (m_currentLevel > 0)
                    {
                        // The number of decisions so far is passed, not the number of leaves kept.
                        // The kept leaves stay in m_leafList and m_sumList.
                        StartCoroutine(CreateNumMove(m_clickIndex));
                    }
                }
            }

            //ウォーター系のイベント
            for (int i = 0; i < m_waterList.Count; i++)
            {
                // The water hover logic matches the umbrella and leaf versions, applied to
                // m_waterList.
                if (sender == m_waterList[i] && (eventString == "enter"))
                {
                    //iPadでクリック済みの指示文アイコンがあるときはクリック解除する。
                    if (m_iosClick)
                    {
                        // This reset runs only while a tablet pick is pending, because m_iosClick
                        // is set only on tablets in this method.
                        for (int j = 0; j < m_umbrellaList.Count; j++)
                        {
                            if (m_umbrellaList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_umbrellaList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_umbrellaList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_leafList.Count; j++)
                        {
                            if (m_leafList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_leafList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_leafList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_waterList.Count; j++)
                        {
                            if (m_waterList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_waterList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_waterList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_butterflyList.Count; j++)
                        {
                            if (m_butterflyList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_butterflyList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_butterflyList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_buttonList.Count; j++)
                        {
                            if (m_buttonList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_buttonList[j].transform.Find("Bg").gameObject.SetActive(false);
                            }
                        }

                    }
                    // Example: pointing at water item 2 lights items 0, 1 and 2, a count of three.
                    for (int j = 0; j <= i; j++)
                    {
                        m_waterList[j].GetComponent<SpriteRenderer>().enabled = true;
                        m_waterList[j].transform.Find("Bg").gameObject.SetActive(false);
                    }
                    //iPad版でのクリックを記録する。
                    if (ResourceManager.Instance.isTablet)
                    {
                        //iOS確認ボタンを表示
                        ChangeiOSConfirmButton(true);
                        // Storing the water object lets the confirm commit find it again by index
                        // in m_waterList.
                        m_iosClick = sender;
                    }
                }
                if (sender == m_waterList[i] && (eventString == "exit"))
                {
                    // On desktop, exit darkens the same 0 to i range that enter lit. On tablets
                    // the range stays lit.
                    if(ResourceManager.Instance.isTablet==false)
                    {
                        for (int j = 0; j <= i; j++)
                        {
                            m_waterList[j].GetComponent<SpriteRenderer>().enabled = false;
                            m_waterList[j].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                }
                if (ResourceManager.Instance.isTablet)
                {
                    // A touch on a water item highlights and remembers it but cannot commit,
                    // because the tablet commit needs the confirm button as sender.
                    if (sender == m_waterList[i] && (eventString == "down"))
                    {
                        //iPadでクリック済みの指示文アイコンがあるときはクリック解除する。
                        if (m_iosClick)
                        {
                            // The same all-category reset runs here, so a touch moving from one
                            // category to another leaves only the new range lit.
                            for (int j = 0; j < m_umbrellaList.Count; j++)
                            {
                                if (m_umbrellaList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_umbrellaList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_umbrellaList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_leafList.Count; j++)
                            {
                                if (m_leafList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_leafList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_leafList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_waterList.Count; j++)
                            {
                                if (m_waterList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_waterList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_waterList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_butterflyList.Count; j++)
                            {
                                if (m_butterflyList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_butterflyList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_butterflyList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_buttonList.Count; j++)
                            {
                                if (m_buttonList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_buttonList[j].transform.Find("Bg").gameObject.SetActive(false);
                                }
                            }

                        }
                        // Example: touching water item 1 lights items 0 and 1, a pending count of
                        // two.
                        for (int j = 0; j <= i; j++)
                        {
                            m_waterList[j].GetComponent<SpriteRenderer>().enabled = true;
                            m_waterList[j].transform.Find("Bg").gameObject.SetActive(false);
                        }
                        //iPad版でのクリックを記録する。
                        if (ResourceManager.Instance.isTablet)
                        {
                            //iOS確認ボタンを表示
                            ChangeiOSConfirmButton(true);
                            m_iosClick = sender;
                        }
                    }
                }

                //Clickイベントの判定を行う
                //もし、iPadの場合には、iOSConfirmButtonのdownイベントで判定を行う
                if ((ResourceManager.Instance.isTablet == false && sender == m_waterList[i] && (eventString == "down")) ||
                (ResourceManager.Instance.isTablet && (m_iosClick == m_waterList[i]) && (eventString == "down") && (sender == p_iOSConfirmButton)))
                {
                    // Setting the busy flag ends input handling for later events until it is
                    // cleared.
                    m_duringAnimation = true;
                    m_controlRodo = true;
                    //iOS確認ボタン非表示
                    if (ResourceManager.Instance.isTablet)
                    {
                        ChangeiOSConfirmButton(false);
                        sender = m_iosClick;
                        // m_iosClick is cleared so the next pick starts fresh and no other index
                        // can match the confirm test in this call.
                        m_iosClick = null;
                    }
                    m_clickIndex++;
                    // Cleared so that items saved by an earlier commit do not leak into
                    // m_waterList or m_sumList.
                    m_tempSaveList.Clear();
                    // Index 2 is the water category's button.
                    m_buttonList[2].SetActive(false);
                    for (int j = 0; j < m_waterList.Count; j++)
                    {
                        // Disabling the collider and OnMouseAction on every water item closes this
                        // category to further picks and keeps it out of the reset loops.
                        m_waterList[j].GetComponent<BoxCollider2D>().enabled = false;
                        m_waterList[j].GetComponent<OnMouseAction>().enabled = false;
                        // Only positions 0 to i survive in the list. Choosing item 2 of 5 keeps
                        // three.
                        if (j <= i)//クリックした以下だったら
                        {
                            m_tempSaveList.Add(m_waterList[j]);//クリックした以下のパーツを一時保存に映す。
                        }
                        else
                        {
                            // Water items past the pick lose their Bg and leave the list but stay
                            // in the scene.
                            m_waterList[j].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }
                    // Rebuilding from m_tempSaveList gives m_waterList a Count of i+1, which also
                    // ends the enclosing loop after this iteration.
                    m_waterList.Clear();//リストを空にする。
                    for (int j = 0; j < m_tempSaveList.Count; j++)
                    {
                        m_waterList.Add(m_tempSaveList[j]);//一時保存内のパーツをリストに戻す
                        m_sumList.Add(m_tempSaveList[j]);//一時保存内のパーツを合計リストに加える
                    }
                    // Level 0 counts up to four decisions before showing anything. Higher levels
                    // show each result as it comes.
                    if (m_currentLevel == 0)
                    {
                        if (m_clickIndex == 4)
                        {
                            for (int j = 0; j < m_buttonList.Count; j++)
                            {
                                m_buttonList[j].SetActive(false);
                            }
                            //なにかしらのパーツが出現する個数の総和
                            int termNumSum2 = m_umbrellaList.Count + m_leafList.Count + m_waterList.Count + m_butterflyList.Count;

                            // At least the water items just kept are in the sum, so the count
                            // passed is never zero.
                            StartCoroutine(MyAnimation(termNumSum2));
                        }
                        else
                        {
                            StartCoroutine(ChangeCollider());
                        }
                    }
                    else if (m_currentLevel > 0)
                    {
                        // The count of decisions made so far is passed to CreateNumMove, with the
                        // first decision giving 1.
                        StartCoroutine(CreateNumMove(m_clickIndex));
                    }
                }
            }

            //ちょうちょ系のイベント
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                // The butterfly hover logic matches the other categories, applied to
                // m_butterflyList.
                if (sender == m_butterflyList[i] && (eventString == "enter"))
                {
                    //iPadでクリック済みの指示文アイコンがあるときはクリック解除する。
                    if (m_iosClick)
                    {
                        // The previous pending pick, in any category, is cleared before this range
                        // lights up.
                        for (int j = 0; j < m_umbrellaList.Count; j++)
                        {
                            if (m_umbrellaList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_umbrellaList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_umbrellaList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_leafList.Count; j++)
                        {
                            if (m_leafList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_leafList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_leafList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_waterList.Count; j++)
                        {
                            if (m_waterList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_waterList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_waterList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_butterflyList.Count; j++)
                        {
                            if (m_butterflyList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_butterflyList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_butterflyList[j].transform.Find("Bg").gameObject.SetActive(true);
                            }
                        }
                        for (int j = 0; j < m_buttonList.Count; j++)
                        {
                            if (m_buttonList[j].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_buttonList[j].transform.Find("Bg").gameObject.SetActive(false);
                            }
                        }

                    }
                    // Example: pointing at butterfly 4 lights butterflies 0 to 4, a count of five.
                    for (int j = 0; j <= i; j++)
                    {
                        m_butterflyList[j].GetComponent<SpriteRenderer>().enabled = true;
                        m_butterflyList[j].transform.Find("Bg").gameObject.SetActive(false);
                    }
                    //iPad版でのクリックを記録する。
                    if (ResourceManager.Instance.isTablet)
                    {
                        //iOS確認ボタンを表示
                        ChangeiOSConfirmButton(true);
                        // The butterfly becomes the pending tablet pick, and the confirm button
                        // shows.
                        m_iosClick = sender;
                    }
                }
                if (sender == m_butterflyList[i] && (eventString == "exit"))
                {
                    // On desktop the lit butterflies go dark on exit. On tablets they stay lit as
                    // the pending pick.
                    if (ResourceManager.Instance.isTablet == false)
                    {
                        for (int j = 0; j <= i; j++)
                        {
                            m_butterflyList[j].GetComponent<SpriteRenderer>().enabled = false;
                            m_butterflyList[j].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                }
                if (ResourceManager.Instance.isTablet)
                {
                    // A touch on a butterfly marks the pick and does not commit it. Only a down on
                    // p_iOSConfirmButton commits.
                    if (sender == m_butterflyList[i] && (eventString == "down"))
                    {
                        //iPadでクリック済みの指示文アイコンがあるときはクリック解除する。
                        if (m_iosClick)
                        {
                            // Every open item and button is reset first, so the new pick is the
                            // only one lit.
                            for (int j = 0; j < m_umbrellaList.Count; j++)
                            {
                                if (m_umbrellaList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_umbrellaList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_umbrellaList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_leafList.Count; j++)
                            {
                                if (m_leafList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_leafList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_leafList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_waterList.Count; j++)
                            {
                                if (m_waterList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_waterList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_waterList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_butterflyList.Count; j++)
                            {
                                if (m_butterflyList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_butterflyList[j].GetComponent<SpriteRenderer>().enabled = false;
                                    m_butterflyList[j].transform.Find("Bg").gameObject.SetActive(true);
                                }
                            }
                            for (int j = 0; j < m_buttonList.Count; j++)
                            {
                                if (m_buttonList[j].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_buttonList[j].transform.Find("Bg").gameObject.SetActive(false);
                                }
                            }

                        }
                        // Example: touching butterfly 0 lights just that one, a pending count of
                        // one.
                        for (int j = 0; j <= i; j++)
                        {
                            m_butterflyList[j].GetComponent<SpriteRenderer>().enabled = true;
                            m_butterflyList[j].transform.Find("Bg").gameObject.SetActive(false);
                        }
                        //iPad版でのクリックを記録する。
                        if (ResourceManager.Instance.isTablet)
                        {
                            //iOS確認ボタンを表示
                            ChangeiOSConfirmButton(true);
                            // The last touch wins: any earlier pending pick is replaced by this
                            // butterfly.
                            m_iosClick = sender;
                        }
                    }
                }

                //Clickイベントの判定を行う
                //もし、iPadの場合には、iOSConfirmButtonのdownイベントで判定を行う
                if ((ResourceManager.Instance.isTablet == false && sender == m_butterflyList[i] && (eventString == "down")) ||
                (ResourceManager.Instance.isTablet && (m_iosClick == m_butterflyList[i]) && (eventString == "down") && (sender == p_iOSConfirmButton)))
                {
                    // From here on the event is a commit, so the busy flag blocks input until it
                    // is cleared.
                    m_duringAnimation = true;
                    m_controlRodo = true;
                    //iOS確認ボタン非表示
                    if (ResourceManager.Instance.isTablet)
                    {
                        ChangeiOSConfirmButton(false);
                        sender = m_iosClick;
                        // After clearing, no confirm-based test in the rest of this call can
                        // match.
                        m_iosClick = null;
                    }
                    m_clickIndex++;
                    // Items saved by an earlier commit are removed so they are not added to
                    // m_butterflyList or m_sumList.
                    m_tempSaveList.Clear();
                    // Index 3 is the butterfly category's button.
                    m_buttonList[3].SetActive(false);
                    for (int j = 0; j < m_butterflyList.Count; j++)
                    {
                        // Every butterfly is closed to further events and to the reset loops,
                        // whether kept or not.
                        m_butterflyList[j].GetComponent<BoxCollider2D>().enabled = false;
                        m_butterflyList[j].GetComponent<OnMouseAction>().enabled = false;
                        if (j <= i)//クリックした以下だったら
                        {
                            m_tempSaveList.Add(m_butterflyList[j]);//クリックした以下のパーツを一時保存に映す。
                        }
                        else
                        {
                            m_butterflyList[j].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }
                    // The rebuilt list holds butterflies 0 to i, so its Count is i+1 and the
                    // enclosing loop stops after this iteration.
                    m_butterflyList.Clear();//リストを空にする。
                    for (int j = 0; j < m_tempSaveList.Count; j++)
                    {
                        m_butterflyList.Add(m_tempSaveList[j]);//一時保存内のパーツをリストに戻す
                        m_sumList.Add(m_tempSaveList[j]);//一時保存内のパーツを合計リストに加える
                    }
                    // Level 0 goes on counting decisions toward four. Higher levels hand each
                    // decision straight to CreateNumMove.
                    if (m_currentLevel == 0)
                    {
                        if (m_clickIndex == 4)
                        {
                            for (int j = 0; j < m_buttonList.Count; j++)
                            {
                                m_buttonList[j].SetActive(false);
                            }
                            //なにかしらのパーツが出現する個数の総和
                            int termNumSum2 = m_umbrellaList.Count + m_leafList.Count + m_waterList.Count + m_butterflyList.Count;

                            // The butterflies just kept make the sum at least i+1, so MyAnimation
                            // always gets a positive count here.
                            StartCoroutine(MyAnimation(termNumSum2));
                        }
                        else
                        {
                            // Fewer than four decisions are made, so ChangeCollider takes over
                            // while input stays blocked.
                            StartCoroutine(ChangeCollider());
                        }
                    }
                    else if (m_currentLevel > 0)
                    {
                        // Above level 0, each butterfly commit moves straight to its number
                        // display using the count of choices made so far.
                        StartCoroutine(CreateNumMove(m_clickIndex));
                    }
                }
            }
        }
    }

}
