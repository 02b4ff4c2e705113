/*
 * Handles pointer events for a screen where the player picks how many items to keep from each of
 * four groups (m_umbrellaList, m_leafList, m_waterList, m_butterflyList) or presses the group's
 * entry in m_buttonList to keep none. On desktop, hovering item i lights items 0 through i and a
 * press commits that count. On tablets a hover or press only previews and stores the choice in
 * m_iosClick, and a press on p_iOSConfirmButton commits it. Each commit sets m_duringAnimation and
 * m_controlRodo, increments m_clickIndex, then starts ChangeCollider, CreateNumMove, MyAnimation
 * or ZeroAnimation depending on the level and the answer count.
 */
using UnityEngine;



using Vectrosity;

public partial class PieChartFillDataManager : SectionManager {
    /// <summary>
    /// Filters input first: a running animation, locked navigation buttons, or a blocked base
    /// handler. It then runs the button loop and the four group loops in order, so one event is
    /// checked against every collection. When a tablet confirm commits, sender is reassigned to the
    /// stored choice, and every later comparison in this call sees that object instead of the
    /// confirm button.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Every commit below raises m_duringAnimation and this method never lowers it. After a
        // choice is committed, all input here is dropped, navigation and redo included, until the
        // flag is cleared somewhere else.
        if (m_duringAnimation)
        {
            return;
        }

        // m_controlRodo turns true on the first commit. From then on, events from the return, info
        // and gold buttons are swallowed before the base handler can react to them.
        if (m_controlRodo)
        {
            if (sender == p_returnToLevels || sender == p_info
                || sender == p_gold)
            {
                return;
            }
        }
        // The shared base handling runs before any group logic, and it may set p_blocked. When it
        // does, nothing else in this method runs for that event.
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }

        // Redo is only honoured on a press and only while nothing has been committed. Both kinds
        // of commit set m_controlRodo, so redo disappears as soon as one group is answered.
        if (sender == p_redo && eventString == "down" && m_controlRodo == false)
        {
            RedoCurrentTest();
        }

       

        // Entry k of m_buttonList pairs with the k-th group, as the destroy loops below show: 0
        // umbrellas, 1 leaves, 2 water, 3 butterflies. Pressing one answers that group with a
        // count of zero.
        for( int i = 0; i < m_buttonList.Count; i++ )
        {
            // A hover over a zero button highlights it by activating its child named "Bg". Every
            // button and item touched here must have a direct "Bg" child, because Transform.Find
            // returns null otherwise and the .gameObject access would throw.
            if( sender == m_buttonList[i] && eventString == "enter" )
            {
                // A GameObject converts to false when it is null or destroyed, so this reset runs
                // only while a tablet preview is stored. In this method m_iosClick is only ever
                // set inside tablet branches.
                if( m_iosClick )
                {
                    // Undoing a preview means putting every still-clickable umbrella back to its
                    // unlit look: sprite off, Bg on. Committed items had their BoxCollider2D
                    // disabled at commit, so the enabled-collider test leaves them untouched.
                    for( int q = 0; q < m_umbrellaList.Count; q++ )
                    {
                        if (m_umbrellaList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_umbrellaList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_umbrellaList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    // The leaf group gets the same reset, restricted to leaves whose collider is
                    // still on.
                    for (int q = 0; q < m_leafList.Count; q++)
                    {
                        if (m_leafList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_leafList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_leafList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    // Uncommitted water items go back to unlit in the same way.
                    for (int q = 0; q < m_waterList.Count; q++)
                    {
                        if (m_waterList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_waterList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_waterList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    // Uncommitted butterflies are reset in the same way, so a preview in any group
                    // is wiped regardless of which group it was in.
                    for (int q = 0; q < m_butterflyList.Count; q++)
                    {
                        if (m_butterflyList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_butterflyList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_butterflyList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    // Zero buttons have no sprite toggle, so only their Bg highlight is removed. A
                    // button already used at level 0 has its collider off and keeps Bg on, which
                    // marks the group as answered with zero.
                    for (int q = 0; q < m_buttonList.Count; q++)
                    {
                        if (m_buttonList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_buttonList[q].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }
                }

                // The highlight is set after the reset, so the reset cannot wipe the button that
                // is being hovered now.
                sender.transform.Find("Bg").gameObject.SetActive( true );
                // On tablets a hover counts as a selection. The confirm button is enabled and this
                // button becomes the pending choice that the commit branch below looks for.
                if(ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }

            // Only desktop removes the highlight when the pointer leaves. On tablets the highlight
            // stays as the visible preview until another choice clears it or a confirm commits it.
            if (sender == m_buttonList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Bg").gameObject.SetActive(false);
            }

            // A tablet press on a zero button does not commit it. It runs the same
            // clear-and-preview steps as a hover, and committing waits for p_iOSConfirmButton.
            if (ResourceManager.Instance.isTablet && sender == m_buttonList[i] && eventString == "down")
            {
                // Any earlier preview is cleared here, for example a lit leaf prefix left over
                // from before the player switched to a zero button.
                if (m_iosClick)
                {
                    for (int q = 0; q < m_umbrellaList.Count; q++)
                    {
                        if (m_umbrellaList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_umbrellaList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_umbrellaList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_leafList.Count; q++)
                    {
                        if (m_leafList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_leafList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_leafList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_waterList.Count; q++)
                    {
                        if (m_waterList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_waterList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_waterList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_butterflyList.Count; q++)
                    {
                        if (m_butterflyList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_butterflyList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_butterflyList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    // Zero buttons that are still clickable lose their Bg, so at most one button
                    // highlight survives the reset.
                    for (int q = 0; q < m_buttonList.Count; q++)
                    {
                        if (m_buttonList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_buttonList[q].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }
                }
                // The tapped button is highlighted only after the reset has run, and it becomes
                // the new pending choice.
                sender.transform.Find("Bg").gameObject.SetActive(true);
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }

            // The commit test. On desktop it is a press on this button. On tablets it is a press
            // on p_iOSConfirmButton while this button is the stored choice. The tablet side
            // matches on m_iosClick rather than sender, so index i still identifies the chosen
            // group.
            if ((!ResourceManager.Instance.isTablet && sender == m_buttonList[i] && eventString == "down")
                || (ResourceManager.Instance.isTablet && m_iosClick == m_buttonList[i] && eventString == "down"
                && sender == p_iOSConfirmButton))
            {
                // Input and navigation are locked, and this commit counts as one of the four group
                // answers.
                m_duringAnimation = true;
                m_controlRodo = true;
                m_clickIndex++;

                // The confirm button is hidden and sender is swapped to the stored button, so the
                // disable and highlight steps below act on the chosen button and not on the
                // confirm button. Nulling m_iosClick stops later reset blocks from running on
                // stale state.
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(false);
                    sender = m_iosClick;
                    m_iosClick = null;
                }

                // At level 0 a zero button leaves a permanent marker. The button stays visible
                // with Bg on but can no longer be hit, and every object in its group is destroyed.
                if (m_currentLevel == 0)
                {
                    // Index 0 pairs with the umbrella group.
                    if (i == 0)
                    {
                        // Both the collider and OnMouseAction are switched off, so the button can
                        // neither be hit nor pass on further events. The disabled collider also
                        // keeps the reset loops from removing its Bg.
                        sender.GetComponent<BoxCollider2D>().enabled = false;
                        sender.GetComponent<OnMouseAction>().enabled = false;
                        sender.transform.Find("Bg").gameObject.SetActive(true);
                        // Destroy only takes effect later in the frame. The list is cleared right
                        // away, though, so the umbrella term in the sum below is already zero.
                        for (int q = 0; q < m_umbrellaList.Count; q++)
                        {
                            Destroy(m_umbrellaList[q]);
                        }

                        m_umbrellaList.Clear();

                        // Four commits at level 0 end the round. For example, zero umbrellas, 2
                        // leaves, 1 water and 3 butterflies give sum = 0 + 2 + 1 + 3 = 6 and start
                        // MyAnimation(6). If all four answers were zero buttons the sum is 0 and
                        // ZeroAnimation runs instead.
                        if (m_clickIndex == 4)
                        {
                            // Once the answer set is complete, every zero button is hidden,
                            // including the one just pressed.
                            for (int q = 0; q < m_buttonList.Count; q++)
                            {
                                m_buttonList[q].SetActive(false);
                            }
                            int sum = m_umbrellaList.Count + m_leafList.Count + m_waterList.Count + m_butterflyList.Count; 
                            if (sum == 0)
                            {
                                StartCoroutine(ZeroAnimation());
                            }
                            else
                            {
                                StartCoroutine(MyAnimation(sum));
                            }
                        }
                        else
                        {
                            // With fewer than four answers, ChangeCollider is started instead of a
                            // final animation.
                            StartCoroutine(ChangeCollider());
                        }
                    }
                    else if (i == 1)
                    {
                        // Index 1 pairs with the leaf group. The steps mirror the umbrella branch:
                        // disable the button, keep its Bg on as a marker, destroy the group.
                        sender.GetComponent<BoxCollider2D>().enabled = false;
                        sender.GetComponent<OnMouseAction>().enabled = false;
                        sender.transform.Find("Bg").gameObject.SetActive(true);
                        // Removing every leaf object means the leaf group adds nothing when the
                        // fourth answer is summed.
                        for (int q = 0; q < m_leafList.Count; q++)
                        {
                            Destroy(m_leafList[q]);
                        }

                        m_leafList.Clear();

                        if (m_clickIndex == 4)
                        {
                            for (int q = 0; q < m_buttonList.Count; q++)
                            {
                                m_buttonList[q].SetActive(false);
                            }
                            // The sum is read after the clear, so the leaf term is always zero
                            // here, and a final sum of zero is only possible if every other group
                            // was also answered with its zero button.
                            int sum = m_umbrellaList.Count + m_leafList.Count + m_waterList.Count + m_butterflyList.Count;
                            if (sum == 0)
                            {
                                StartCoroutine(ZeroAnimation());
                            }
                            else
                            {
                                StartCoroutine(MyAnimation(sum));
                            }
                        }
                        else
                        {
                            StartCoroutine(ChangeCollider());
                        }
                    }
                    else if (i == 2)
                    {
                        // Index 2 pairs with the water group. Its items are destroyed and the list
                        // is emptied the same way.
                        sender.GetComponent<BoxCollider2D>().enabled = false;
                        sender.GetComponent<OnMouseAction>().enabled = false;
                        sender.transform.Find("Bg").gameObject.SetActive(true);
                        for (int q = 0; q < m_waterList.Count; q++)
                        {
                            Destroy(m_waterList[q]);
                        }

                        m_waterList.Clear();
                        if (m_clickIndex == 4)
                        {
                            for (int q = 0; q < m_buttonList.Count; q++)
                            {
                                m_buttonList[q].SetActive(false);
                            }
                            // Example: 4 umbrellas, 1 leaf, no water and 2 butterflies give 4 + 1
                            // + 0 + 2 = 7, so MyAnimation(7) starts.
                            int sum = m_umbrellaList.Count + m_leafList.Count + m_waterList.Count + m_butterflyList.Count;
                            if (sum == 0)
                            {
                                StartCoroutine(ZeroAnimation());
                            }
                            else
                            {
                                StartCoroutine(MyAnimation(sum));
                            }
                        }
                        else
                        {
                            StartCoroutine(ChangeCollider());
                        }
                    }
                    else if (i == 3)
                    {
                        // Index 3 pairs with the butterfly group and is handled the same way as
                        // the other three.
                        sender.GetComponent<BoxCollider2D>().enabled = false;
                        sender.GetComponent<OnMouseAction>().enabled = false;
                        sender.transform.Find("Bg").gameObject.SetActive(true);
                        for (int q = 0; q < m_butterflyList.Count; q++)
                        {
                            Destroy(m_butterflyList[q]);
                        }

                        m_butterflyList.Clear();

                        if (m_clickIndex == 4)
                        {
                            // At the fourth answer the remaining group sizes decide between
                            // ZeroAnimation, for a total of zero, and MyAnimation with that total.
                            int sum = m_umbrellaList.Count + m_leafList.Count + m_waterList.Count + m_butterflyList.Count;
                            if (sum == 0)
                            {
                                StartCoroutine(ZeroAnimation());
                            }
                            else
                            {
                                StartCoroutine(MyAnimation(sum));
                            }
                        }
                        else
                        {
                            StartCoroutine(ChangeCollider());
                        }
                    }
                }
                else if (m_currentLevel > 0)
                {
                    // At levels above 0 a zero button hides itself and empties its group, and no
                    // four-answer check is made here. Only indices 1 to 3 have branches, and the
                    // coroutine after them starts in every case.
                    if (i == 1)
                    {
                        // Here the button is deactivated outright rather than kept as a disabled,
                        // highlighted marker as at level 0.
                        m_buttonList[i].SetActive(false);
                        for (int q = 0; q < m_leafList.Count; q++)
                        {
                            Destroy(m_leafList[q]);
                        }

                        // Clearing the list right after the destroy loop means the leaf group is
                        // treated as empty for the rest of this call.
                        m_leafList.Clear();
                    }
                    else if (i == 2)
                    {
                        m_buttonList[i].SetActive(false);
                        for (int q = 0; q < m_waterList.Count; q++)
                        {
                            Destroy(m_waterList[q]);
                        }

                        m_waterList.Clear();
                    }
                    else if (i == 3)
                    {
                        m_buttonList[i].SetActive(false);

                        for (int q = 0; q < m_butterflyList.Count; q++)
                        {
                            Destroy(m_butterflyList[q]);
                        }

                        m_butterflyList.Clear();
                    }
                    // m_clickIndex has already been incremented, so the first answer passes 1, the
                    // second 2, and so on.
                    StartCoroutine(CreateNumMove(m_clickIndex));
                }
            }
        }


        // Umbrella items form a counting row. Hovering or tapping item i selects items 0 through
        // i, so the chosen count is i + 1.
        for( int i = 0; i < m_umbrellaList.Count; i++ )
        {
            if( sender == m_umbrellaList[i] && eventString == "enter" )
            {
                // A held tablet preview is cleared before the new umbrella prefix is lit, so only
                // one selection is visible across all groups and buttons.
                if (m_iosClick)
                {
                    for (int q = 0; q < m_umbrellaList.Count; q++)
                    {
                        if (m_umbrellaList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_umbrellaList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_umbrellaList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_leafList.Count; q++)
                    {
                        if (m_leafList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_leafList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_leafList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_waterList.Count; q++)
                    {
                        if (m_waterList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_waterList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_waterList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_butterflyList.Count; q++)
                    {
                        if (m_butterflyList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_butterflyList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_butterflyList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_buttonList.Count; q++)
                    {
                        if (m_buttonList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_buttonList[q].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }
                }
                // The prefix is lit by turning the sprite on and Bg off for items 0 through i. For
                // example, entering the third umbrella (i = 2) lights three umbrellas and leaves
                // the rest unlit.
                for( int q = 0; q <= i; q++ )
                {
                    m_umbrellaList[q].GetComponent<SpriteRenderer>().enabled = true;
                    m_umbrellaList[q].transform.Find( "Bg" ).gameObject.SetActive( false );
                }
                // On tablets the lit prefix becomes the pending choice, stored as its last item,
                // so its index later gives the count.
                if(ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }

            // On desktop, leaving the item returns the same prefix 0 through i to unlit. Items
            // after i were never changed by the hover and need no reset.
            if (sender == m_umbrellaList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                for (int q = 0; q <= i; q++)
                {
                    m_umbrellaList[q].GetComponent<SpriteRenderer>().enabled = false;
                    m_umbrellaList[q].transform.Find("Bg").gameObject.SetActive(true);
                }
            }

            // A tablet press on an umbrella repeats the hover preview. Nothing is committed until
            // the confirm button is pressed.
            if (ResourceManager.Instance.isTablet && sender == m_umbrellaList[i] && eventString == "down")
            {
                if (m_iosClick)
                {
                    for (int q = 0; q < m_umbrellaList.Count; q++)
                    {
                        if (m_umbrellaList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_umbrellaList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_umbrellaList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_leafList.Count; q++)
                    {
                        if (m_leafList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_leafList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_leafList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_waterList.Count; q++)
                    {
                        if (m_waterList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_waterList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_waterList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_butterflyList.Count; q++)
                    {
                        if (m_butterflyList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_butterflyList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_butterflyList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_buttonList.Count; q++)
                    {
                        if (m_buttonList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_buttonList[q].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }
                }
                // The prefix is lit after the reset, which may just have unlit it. Tapping a lower
                // item therefore shrinks the shown selection, for example from five umbrellas to
                // two.
                for (int q = 0; q <= i; q++)
                {
                    m_umbrellaList[q].GetComponent<SpriteRenderer>().enabled = true;
                    m_umbrellaList[q].transform.Find("Bg").gameObject.SetActive(false);
                }

                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }

            // Umbrella commit: a direct press on desktop, or a confirm press on tablets while
            // m_iosClick is umbrella i. Because m_iosClick is the last item of the chosen prefix,
            // i equals the chosen count minus one.
            if ((!ResourceManager.Instance.isTablet && sender == m_umbrellaList[i] && eventString == "down")
                || (ResourceManager.Instance.isTablet && m_iosClick == m_umbrellaList[i] && eventString == "down"
                && sender == p_iOSConfirmButton))
            {
                // The lock is raised before any list is changed, so a second event arriving during
                // the coroutines is ignored at the top of the method.
                m_duringAnimation = true;
                m_controlRodo = true;
                // On tablets sender becomes the stored umbrella, and the group loops that run
                // later in this call compare against that item.
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(false);
                    sender = m_iosClick;
                    m_iosClick = null;
                }
                // m_tempSaveList is a scratch list reused by every group commit, so it is emptied
                // before collecting the kept items.
                m_clickIndex++;
                m_tempSaveList.Clear();

                // Button 0 is hidden, which removes the option to answer zero umbrellas once a
                // count has been picked.
                m_buttonList[0].SetActive(false);

                // Every umbrella stops taking input. Items 0 through i are kept. Items after i
                // only have Bg turned off, and they are not destroyed. Example: with 5 umbrellas
                // and i = 2, items 0, 1 and 2 are saved and items 3 and 4 lose their Bg.
                for (int q = 0; q < m_umbrellaList.Count; q++)
                {
                    m_umbrellaList[q].GetComponent<BoxCollider2D>().enabled = false;
                    m_umbrellaList[q].GetComponent<OnMouseAction>().enabled = false;
                    if (q <= i)
                    {
                        m_tempSaveList.Add(m_umbrellaList[q]);
                    }
                    else
                    {
                        m_umbrellaList[q].transform.Find("Bg").gameObject.SetActive(false);
                    }
                }

                // The list is rebuilt to hold only the chosen prefix, so m_umbrellaList.Count now
                // equals the chosen number. The dropped objects stay in the scene but leave the
                // list.
                m_umbrellaList.Clear();

                for (int q = 0; q < m_tempSaveList.Count; q++)
                {
                    m_umbrellaList.Add(m_tempSaveList[q]);
                    // m_sumList collects every kept item from every group, in commit order.
                    m_sumList.Add(m_tempSaveList[q]);
                }

                // The umbrella commit has no level check and always follows the level-0 flow. A
                // counted group keeps at least one item, so the sum is at least 1 and MyAnimation
                // starts without the zero check used by the buttons.
                if (m_clickIndex == 4)
                {
                    for (int q = 0; q < m_buttonList.Count; q++)
                    {
                        m_buttonList[q].SetActive(false);
                    }
                    int sum = m_umbrellaList.Count + m_leafList.Count + m_waterList.Count + m_butterflyList.Count;
                    StartCoroutine(MyAnimation(sum));
                }
                else
                {
                    // Until four answers exist, ChangeCollider is started after the umbrella count
                    // is stored.
                    StartCoroutine(ChangeCollider());
                }
            }
        }

        // Leaf items use the same prefix selection as umbrellas, with button 1 as their zero
        // option.
        for( int i = 0; i < m_leafList.Count; i++ )
        {
            if( sender == m_leafList[i] && eventString == "enter" )
            {
                // Only a held tablet preview needs clearing before a new leaf prefix is shown.
                if (m_iosClick)
                {
                    for (int q = 0; q < m_umbrellaList.Count; q++)
                    {
                        if (m_umbrellaList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_umbrellaList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_umbrellaList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_leafList.Count; q++)
                    {
                        if (m_leafList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_leafList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_leafList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_waterList.Count; q++)
                    {
                        if (m_waterList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_waterList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_waterList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_butterflyList.Count; q++)
                    {
                        if (m_butterflyList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_butterflyList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_butterflyList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    // Button highlights are cleared too, so a zero button previewed earlier no
                    // longer looks selected while leaves are lit.
                    for (int q = 0; q < m_buttonList.Count; q++)
                    {
                        if (m_buttonList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_buttonList[q].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }
                }

                // Example: entering leaf index 0 lights a single leaf, which is a count of one.
                for ( int q = 0; q <= i; q++ )
                {
                    m_leafList[q].GetComponent<SpriteRenderer>().enabled = true;
                    m_leafList[q].transform.Find( "Bg" ).gameObject.SetActive( false );
                }

                // The last hovered leaf becomes the pending tablet choice, and the confirm button
                // is shown for it.
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }
            // On desktop, leaving the leaf puts leaves 0 through i back to a hidden sprite with Bg
            // showing.
            if (sender == m_leafList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                for (int q = 0; q <= i; q++)
                {
                    m_leafList[q].GetComponent<SpriteRenderer>().enabled = false;
                    m_leafList[q].transform.Find("Bg").gameObject.SetActive(true);
                }
            }

            // A tablet tap on a leaf previews the same way a hover does and waits for
            // confirmation.
            if (ResourceManager.Instance.isTablet && sender == m_leafList[i] && eventString == "down")
            {
                // The earlier preview in any group is removed before the tapped prefix is drawn.
                if (m_iosClick)
                {
                    for (int q = 0; q < m_umbrellaList.Count; q++)
                    {
                        if (m_umbrellaList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_umbrellaList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_umbrellaList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_leafList.Count; q++)
                    {
                        if (m_leafList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_leafList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_leafList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_waterList.Count; q++)
                    {
                        if (m_waterList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_waterList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_waterList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_butterflyList.Count; q++)
                    {
                        if (m_butterflyList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_butterflyList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_butterflyList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_buttonList.Count; q++)
                    {
                        if (m_buttonList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_buttonList[q].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }
                }
                // Leaves 0 through i are shown lit, which replaces whatever prefix was previewed
                // before.
                for (int q = 0; q <= i; q++)
                {
                    m_leafList[q].GetComponent<SpriteRenderer>().enabled = true;
                    m_leafList[q].transform.Find("Bg").gameObject.SetActive(false);
                }
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }

            // Leaf commit. On tablets the confirm button is the event's sender until it is swapped
            // for the stored leaf below.
            if ((!ResourceManager.Instance.isTablet && sender == m_leafList[i] && eventString == "down")
                || (ResourceManager.Instance.isTablet && m_iosClick == m_leafList[i] && eventString == "down"
                && sender == p_iOSConfirmButton))
            {
                m_duringAnimation = true;
                m_controlRodo = true;
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(false);
                    sender = m_iosClick;
                    m_iosClick = null;
                }
                // Incrementing happens after the tablet swap here, while the button branch
                // increments first. Both orders give the same count.
                m_clickIndex++;
                m_tempSaveList.Clear();

                // Button 1, the zero option for leaves, is hidden once a leaf count is chosen.
                m_buttonList[1].SetActive(false);

                // All leaves lose their collider and OnMouseAction, so none of them can change the
                // answer. Leaves after i get Bg off and remain in the scene.
                for (int q = 0; q < m_leafList.Count; q++)
                {
                    m_leafList[q].GetComponent<BoxCollider2D>().enabled = false;
                    m_leafList[q].GetComponent<OnMouseAction>().enabled = false;
                    if (q <= i)
                    {
                        m_tempSaveList.Add(m_leafList[q]);
                    }
                    else
                    {
                        m_leafList[q].transform.Find("Bg").gameObject.SetActive(false);
                    }
                }

                // After the rebuild, m_leafList.Count is i + 1, and those same objects are
                // appended to m_sumList.
                m_leafList.Clear();

                for (int q = 0; q < m_tempSaveList.Count; q++)
                {
                    m_leafList.Add(m_tempSaveList[q]);
                    m_sumList.Add(m_tempSaveList[q]);
                }

                // Leaf commits branch on the level. Level 0 moves toward four-answer completion,
                // and higher levels pass the running answer count to CreateNumMove.
                if (m_currentLevel == 0)
                {
                    if (m_clickIndex == 4)
                    {
                        for (int q = 0; q < m_buttonList.Count; q++)
                        {
                            m_buttonList[q].SetActive(false);
                        }
                        // Example at the fourth answer: 3 umbrellas, 2 leaves, zero water and 1
                        // butterfly give MyAnimation(6).
                        int sum = m_umbrellaList.Count + m_leafList.Count + m_waterList.Count + m_butterflyList.Count;
                        StartCoroutine(MyAnimation(sum));
                    }
                    else
                    {
                        StartCoroutine(ChangeCollider());
                    }
                }
                else if (m_currentLevel > 0)
                {
                    // Above level 0 the count coroutine receives m_clickIndex, which was
                    // incremented just above.
                    StartCoroutine(CreateNumMove(m_clickIndex));
                }
            }

        }

        // Water items repeat the prefix selection pattern, with button 2 as their zero option.
        for( int i = 0; i < m_waterList.Count; i++ )
        {
            if( sender == m_waterList[i] && eventString == "enter" )
            {
                // A tablet preview left in any group is undone before water items are lit.
                if (m_iosClick)
                {
                    for (int q = 0; q < m_umbrellaList.Count; q++)
                    {
                        if (m_umbrellaList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_umbrellaList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_umbrellaList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_leafList.Count; q++)
                    {
                        if (m_leafList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_leafList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_leafList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_waterList.Count; q++)
                    {
                        if (m_waterList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_waterList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_waterList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_butterflyList.Count; q++)
                    {
                        if (m_butterflyList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_butterflyList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_butterflyList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_buttonList.Count; q++)
                    {
                        if (m_buttonList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_buttonList[q].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }
                }
                // Entering water index i lights i + 1 water items. Items past i keep whatever look
                // they had.
                for (int q = 0; q <= i; q++)
                {
                    m_waterList[q].GetComponent<SpriteRenderer>().enabled = true;
                    m_waterList[q].transform.Find("Bg").gameObject.SetActive(false);
                }

                // Hovering on a tablet makes this water item the stored choice and shows the
                // confirm button.
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }

            // A desktop exit unlights exactly the prefix that the matching enter lit.
            if (sender == m_waterList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                for (int q = 0; q <= i; q++)
                {
                    m_waterList[q].GetComponent<SpriteRenderer>().enabled = false;
                    m_waterList[q].transform.Find("Bg").gameObject.SetActive(true);
                }
            }

            // Tablet taps on water only preview a count. The confirm button commits it.
            if (ResourceManager.Instance.isTablet && sender == m_waterList[i] && eventString == "down")
            {
                if (m_iosClick)
                {
                    for (int q = 0; q < m_umbrellaList.Count; q++)
                    {
                        if (m_umbrellaList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_umbrellaList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_umbrellaList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_leafList.Count; q++)
                    {
                        if (m_leafList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_leafList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_leafList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_waterList.Count; q++)
                    {
                        if (m_waterList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_waterList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_waterList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_butterflyList.Count; q++)
                    {
                        if (m_butterflyList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_butterflyList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_butterflyList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for(int q = 0; q < m_buttonList.Count; q++ )
                    {
                        if(m_buttonList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_buttonList[q].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }
                }
                // The tapped prefix is lit after the reset so it survives the reset.
                for (int q = 0; q <= i; q++)
                {
                    m_waterList[q].GetComponent<SpriteRenderer>().enabled = true;
                    m_waterList[q].transform.Find("Bg").gameObject.SetActive(false);
                }

                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }

            // Water commit, on a desktop press or on a tablet confirm while a water item is
            // stored.
            if ((!ResourceManager.Instance.isTablet && sender == m_waterList[i] && eventString == "down")
                || (ResourceManager.Instance.isTablet && m_iosClick == m_waterList[i] && eventString == "down"
                    && sender == p_iOSConfirmButton))
            {
                m_duringAnimation = true;
                m_controlRodo = true;
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(false);
                    sender = m_iosClick;
                    m_iosClick = null;
                }
                // This commit is one more of the four answers that the level-0 check below counts.
                m_clickIndex++;
                m_tempSaveList.Clear();
                // Button 2 is the zero option for water and is hidden once a count is chosen.
                m_buttonList[2].SetActive(false);

                // Every water item becomes unclickable. Items after i lose Bg, and items 0 through
                // i are kept as the answer.
                for (int q = 0; q < m_waterList.Count; q++)
                {
                    m_waterList[q].GetComponent<BoxCollider2D>().enabled = false;
                    m_waterList[q].GetComponent<OnMouseAction>().enabled = false;
                    if (q <= i)
                    {
                        m_tempSaveList.Add(m_waterList[q]);
                    }
                    else
                    {
                        m_waterList[q].transform.Find("Bg").gameObject.SetActive(false);
                    }
                }

                // Rebuilding the list leaves exactly the chosen water items, so the Count used in
                // later sums equals the answer.
                m_waterList.Clear();

                for (int q = 0; q < m_tempSaveList.Count; q++)
                {
                    m_waterList.Add(m_tempSaveList[q]);
                    m_sumList.Add(m_tempSaveList[q]);
                }

                // At level 0 the fourth answer triggers the final animation. Above it,
                // CreateNumMove runs after every water commit.
                if (m_currentLevel == 0)
                {
                    if (m_clickIndex == 4)
                    {
                        for (int q = 0; q < m_buttonList.Count; q++)
                        {
                            m_buttonList[q].SetActive(false);
                        }
                        // Example: 2 umbrellas, zero leaves, 3 water and 2 butterflies give
                        // MyAnimation(7).
                        int sum = m_umbrellaList.Count + m_leafList.Count + m_waterList.Count + m_butterflyList.Count;
                        StartCoroutine(MyAnimation(sum));
                    }
                    else
                    {
                        StartCoroutine(ChangeCollider());
                    }
                }
                else if (m_currentLevel > 0)
                {
                    StartCoroutine(CreateNumMove(m_clickIndex));
                }
            }
        }

        // Butterflies complete the four groups, with button 3 as their zero option.
        for( int i = 0; i < m_butterflyList.Count; i++ )
        {
            if( sender == m_butterflyList[i] && eventString == "enter" )
            {
                // A stored tablet preview from another group is cleared before butterflies are
                // lit.
                if (m_iosClick)
                {
                    for (int q = 0; q < m_umbrellaList.Count; q++)
                    {
                        if (m_umbrellaList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_umbrellaList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_umbrellaList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_leafList.Count; q++)
                    {
                        if (m_leafList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_leafList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_leafList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_waterList.Count; q++)
                    {
                        if (m_waterList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_waterList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_waterList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_butterflyList.Count; q++)
                    {
                        if (m_butterflyList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_butterflyList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_butterflyList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_buttonList.Count; q++)
                    {
                        if (m_buttonList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_buttonList[q].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }
                }
                // Butterflies 0 through i are shown lit, giving a count of i + 1.
                for (int q = 0; q <= i; q++)
                {
                    m_butterflyList[q].GetComponent<SpriteRenderer>().enabled = true;
                    m_butterflyList[q].transform.Find("Bg").gameObject.SetActive(false);
                }
                // On tablets the hovered butterfly becomes the pending choice for the confirm
                // button.
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }

            // Desktop only: leaving a butterfly returns the lit prefix to hidden sprites with Bg
            // showing.
            if (sender == m_butterflyList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                for (int q = 0; q <= i; q++)
                {
                    m_butterflyList[q].GetComponent<SpriteRenderer>().enabled = false;
                    m_butterflyList[q].transform.Find("Bg").gameObject.SetActive(true);
                }
            }

            // A tablet tap on a butterfly previews a count and waits for the confirm button.
            if (ResourceManager.Instance.isTablet && sender == m_butterflyList[i] && eventString == "down")
            {
                if (m_iosClick)
                {
                    for (int q = 0; q < m_umbrellaList.Count; q++)
                    {
                        if (m_umbrellaList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_umbrellaList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_umbrellaList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_leafList.Count; q++)
                    {
                        if (m_leafList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_leafList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_leafList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_waterList.Count; q++)
                    {
                        if (m_waterList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_waterList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_waterList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_butterflyList.Count; q++)
                    {
                        if (m_butterflyList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_butterflyList[q].GetComponent<SpriteRenderer>().enabled = false;
                            m_butterflyList[q].transform.Find("Bg").gameObject.SetActive(true);
                        }
                    }
                    for (int q = 0; q < m_buttonList.Count; q++)
                    {
                        if (m_buttonList[q].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_buttonList[q].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }
                }
                // Lighting comes after the reset, so tapping a butterfly always shows exactly
                // items 0 through i.
                for (int q = 0; q <= i; q++)
                {
                    m_butterflyList[q].GetComponent<SpriteRenderer>().enabled = true;
                    m_butterflyList[q].transform.Find("Bg").gameObject.SetActive(false);
                }

                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }

            // Butterfly commit, on a desktop press or on a tablet confirm while a butterfly is
            // stored.
            if ((!ResourceManager.Instance.isTablet && sender == m_butterflyList[i] && eventString == "down")
                || (ResourceManager.Instance.isTablet && m_iosClick == m_butterflyList[i] && eventString == "down"
                && sender == p_iOSConfirmButton))
            {
                m_duringAnimation = true;
                m_controlRodo = true;
                // The confirm button is hidden and the stored butterfly takes the place of sender.
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(false);
                    sender = m_iosClick;
                    m_iosClick = null;
                }
                // m_tempSaveList is emptied before reuse, since umbrella, leaf and water commits
                // fill the same list.
                m_clickIndex++;
                m_tempSaveList.Clear();
                // Button 3, the zero option for butterflies, is hidden once a count has been
                // chosen.
                m_buttonList[3].SetActive(false);

                // All butterflies stop responding. Those after i get Bg off and stay in the scene
                // but drop out of the list.
                for (int q = 0; q < m_butterflyList.Count; q++)
                {
                    m_butterflyList[q].GetComponent<BoxCollider2D>().enabled = false;
                    m_butterflyList[q].GetComponent<OnMouseAction>().enabled = false;
                    if (q <= i)
                    {
                        m_tempSaveList.Add(m_butterflyList[q]);
                    }
                    else
                    {
                        m_butterflyList[q].transform.Find("Bg").gameObject.SetActive(false);
                    }
                }

                // After the rebuild, m_butterflyList.Count equals the chosen count i + 1.
                m_butterflyList.Clear();

                for (int q = 0; q < m_tempSaveList.Count; q++)
                {
                    m_butterflyList.Add(m_tempSaveList[q]);
                    m_sumList.Add(m_tempSaveList[q]);
                }

                // At level 0 the fourth answer starts MyAnimation with the total of all four
                // groups; otherwise ChangeCollider starts.
                if (m_currentLevel == 0)
                {
                    if (m_clickIndex == 4)
                    {
                        for (int q = 0; q < m_buttonList.Count; q++)
                        {
                            m_buttonList[q].SetActive(false);
                        }
                        // Every counted group contributes at least 1 here, so the total is
                        // positive and no zero check is needed.
                        int sum = m_umbrellaList.Count + m_leafList.Count + m_waterList.Count + m_butterflyList.Count;
                        StartCoroutine(MyAnimation(sum));
                    }
                    else
                    {
                        StartCoroutine(ChangeCollider());
                    }
                }
                else if (m_currentLevel > 0)
                {
                    // Above level 0, CreateNumMove receives the number of answers made so far.
                    StartCoroutine(CreateNumMove(m_clickIndex));
                }
            }
        }
    }
}
