/*
 * Animates the player's brown and yellow squares into a row of ten slots, then judges the whole
 * answer from how many squares, bars and thousand squares were placed. A marker copied from
 * m_squarePosPrefab supplies the slots: its own position is slot 0 and its children named "1" to
 * "9" are the others. The marker is placed once at x = -1.5 and then moved, so the squares travel
 * in two passes, the second usually onto the right balloon. The path splits on whether the squares
 * total exactly ten, more than ten or fewer. Each path may flash error markers gathered in
 * m_errorList, moves p_beaconMiddle, sets m_currentTestIsCorrect and calls Finish.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public partial class BuildingBlocksTo1000Manager : SectionManager {

   
    /// <summary>
    /// This is a coroutine, so it only does its work when started through StartCoroutine. Every
    /// iTween.MoveTo call starts a tween and returns at once, so the WaitForSeconds yields are what
    /// hold each pass back until the previous tweens have played. It reads every list count at the
    /// moment each check runs, and nothing in this method adds to or removes from the square, bar
    /// or thousand-square lists.
    /// </summary>
    IEnumerator MoveSquareAnimation() {
        // Each call makes a fresh copy of the marker and stores it in m_squarePos. Every slot
        // lookup below reads this copy's position and its numbered children.
        m_squarePos = Instantiate(m_squarePosPrefab);
        // With nine or fewer thousand squares, the first row sits at the height of the first brown
        // square. With ten or more, it sits 0.2 below the last yellow bar. The x of -1.5 is the
        // same in both cases.
        if (m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count <= 9)
        {
            m_squarePos.transform.position = new Vector3(-1.5f, m_brownSquareList[0].transform.position.y, 0);
        }
        else {
            m_squarePos.transform.position = new Vector3(-1.5f, m_yellowBarList[m_yellowBarList.Count - 1].transform.position.y - 0.2f, 0);
        }

        // Exactly ten small squares, for example 6 brown and 4 yellow. This is the only branch in
        // which m_currentTestIsCorrect can end up true.
        if (m_brownSquareList.Count + m_yellowSquareList.Count == 10)
        {
            // Brown squares are taken from the end of the list. For i = 0 the last brown square
            // goes to slot 0, the marker's own position. For i = 1 the one before it goes to child
            // "1", and so on. With 6 brown squares, brown[5] lands in slot 0 and brown[0] in child
            // "5".
            for (int i = 0; i < m_brownSquareList.Count; i++)
            {
                // When yellow squares exist, brown square i is drawn i + 1 orders above the first
                // yellow square. This puts every brown square in front of it. A higher
                // sortingOrder draws nearer the front.
                if (m_yellowSquareList.Count > 0)
                {
                    m_brownSquareList[i].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder = m_yellowSquareList[0].GetComponent<SpriteRenderer>().sortingOrder + i + 1; ;
                }
                if (i == 0)
                {
                    // Only the BrownSquare/2 child of each entry is tweened, so the entry's root
                    // transform stays where it was. Later beacon and sorting steps read this child
                    // for the same reason.
                    iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                        iTween.Hash("position", m_squarePos.transform.position, "time", 0.5f, "EaseType", "linear"));
                }
                else {
                    iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                        iTween.Hash("position", m_squarePos.transform.Find(i.ToString()).position, "time", 0.5f, "EaseType", "linear"));
                }
            }
            // The 0.55 s wait is a little longer than the 0.5 s tweens. This lets the brown
            // squares land before the yellow ones start moving.
            yield return new WaitForSeconds(0.55f);

            // Yellow squares take the slots after the brown ones, in list order. With 6 brown
            // squares, yellow[0] goes to child "6" and yellow[3] to child "9".
            for (int i = 0; i < m_yellowSquareList.Count; i++)
            {
                iTween.MoveTo(m_yellowSquareList[i],
                    iTween.Hash("position", m_squarePos.transform.Find((i + m_brownSquareList.Count).ToString()).position, "time", 0.5f, "EaseType", "linear"));
            }
            // The pause is skipped when no yellow square moved, so an answer with only brown
            // squares goes straight on.
            if (m_yellowSquareList.Count > 0)
            {
                yield return new WaitForSeconds(0.55f);
            }

            // This places the marker for the second pass. With more than nine bars it stays at x =
            // -1.5. It goes to y = -5 for exactly ten bars, or 0.2 below the brown bar at index 10
            // minus the yellow bar count when there are nine or fewer thousand squares. For
            // example, 11 bars with 4 yellow picks brown bar 6. With ten or more thousand squares
            // it goes 0.2 below the last yellow bar instead.
            if (m_yellowBarList.Count + m_brownBarList.Count > 9)
            {
                if (m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count <= 9)
                {
                    if (m_yellowBarList.Count + m_brownBarList.Count == 10)
                    {
                        m_squarePos.transform.position = new Vector3(-1.5f, -5, 0);
                    }
                    else
                    {
                        m_squarePos.transform.position = new Vector3(-1.5f, m_brownBarList[10 - m_yellowBarList.Count].transform.position.y - 0.2f, 0);
                    }
                }
                else
                {
                    m_squarePos.transform.position = new Vector3(-1.5f, m_yellowBarList[m_yellowBarList.Count - 1].transform.position.y - 0.2f, 0);
                }
            }
            else {
                // With nine or fewer bars, the marker moves onto the right balloon. Its x steps
                // left from ThousandSquare/SquarePos by m_squareWidth - 0.005 for each thousand
                // square, capped at nine. Its y rises one m_barHeight per bar, plus 0.02. For
                // example, 3 thousand squares and 5 bars give x = SquarePos.x - 3 * (m_squareWidth
                // - 0.005) and y = SquarePos.y + 5 * m_barHeight + 0.02.
                if (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count <= 9)
                {
                    m_squarePos.transform.position = new Vector3(m_rightBalloon.transform.Find("ThousandSquare/SquarePos").position.x - (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count) * (m_squareWidth-0.005f),
                    m_rightBalloon.transform.Find("ThousandSquare/SquarePos").position.y + (m_yellowBarList.Count + m_brownBarList.Count) * m_barHeight + 0.02f, 0);
                }
                else {
                    m_squarePos.transform.position = new Vector3(m_rightBalloon.transform.Find("ThousandSquare/SquarePos").position.x - 9* (m_squareWidth - 0.005f),
                   m_rightBalloon.transform.Find("ThousandSquare/SquarePos").position.y + (m_yellowBarList.Count + m_brownBarList.Count) * m_barHeight + 0.02f, 0);
                }
            }
          
            // The second move happens only while there are fewer than ten thousand squares.
            // Otherwise the squares stay in the first row.
            if (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count < 10)
            {
                for (int i = 0; i < m_brownSquareList.Count; i++)
                {
                    if (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count <= 9)
                    {
                        // Before the second move, each brown square is drawn behind a reference
                        // thousand square. The reference is the first yellow thousand square if
                        // there is one, otherwise the Rotate/2 child of the first brown thousand
                        // square. The last brown square gets the reference order minus 1, the one
                        // before it minus 2, and so on.
                        if (m_yellowThousandSquareList.Count > 0)
                        {
                            m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder = m_yellowThousandSquareList[0].GetComponent<SpriteRenderer>().sortingOrder - 1 - i;
                        }
                        else
                        {
                            m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder = m_brownThousandSquareList[0].transform.Find("Rotate/2").GetComponent<SpriteRenderer>().sortingOrder - 1 - i; ;
                        }
                    }
                    else
                    {
                        if (m_yellowThousandSquareList.Count > 0)
                        {
                            m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder = m_yellowThousandSquareList[m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count - 10].GetComponent<SpriteRenderer>().sortingOrder - 1 - i;

                        }
                        else
                        {
                            m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder = m_brownThousandSquareList[0].transform.Find("Rotate/2").GetComponent<SpriteRenderer>().sortingOrder - 1 - i; ;
                        }
                    }

                    // The same slot rule as the first pass applies, now at the moved marker: the
                    // last brown square goes to slot 0, then children "1" upward.
                    if (i == 0)
                    {
                        iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                            iTween.Hash("position", m_squarePos.transform.position, "time", 0.5f, "EaseType", "linear"));
                    }
                    else
                    {
                        iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                            iTween.Hash("position", m_squarePos.transform.Find(i.ToString()).position, "time", 0.5f, "EaseType", "linear"));
                    }
                }
                // Yellow square i is drawn 1 + i orders behind brown[0]. Brown[0] got the lowest
                // brown order in the loop above, so every yellow square ends up behind every brown
                // square.
                for (int i = 0; i < m_yellowSquareList.Count; i++)
                {
                    m_yellowSquareList[i].GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[0].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder - 1 - i;
                    iTween.MoveTo(m_yellowSquareList[i],
                        iTween.Hash("position", m_squarePos.transform.Find((i + m_brownSquareList.Count).ToString()).position, "time", 0.5f, "EaseType", "linear"));
                }
                // This wait is 0.5 s, the same as the tween time.
                yield return new WaitForSeconds(0.5f);
            }
            // From here on the brown squares cannot be clicked or hit: both the OnMouseAction
            // script and the BoxCollider2D on their BrownSquare child are turned off.
            for (int i = 0; i < m_brownSquareList.Count; i++)
            {
                m_brownSquareList[i].transform.Find("BrownSquare").GetComponent<OnMouseAction>().enabled = false;
                m_brownSquareList[i].transform.Find("BrownSquare").GetComponent<BoxCollider2D>().enabled = false;
            }

            // With exactly nine bars, the squares become children of m_rightBalloon, so they
            // travel with it if the balloon is tweened upward further down. With any other bar
            // count they stay in place.
            if (m_brownBarList.Count + m_yellowBarList.Count == 9)
            {
                for (int i = 0; i < m_brownSquareList.Count; i++)
                {
                    m_brownSquareList[i].transform.SetParent(m_rightBalloon.transform);
                }

                for (int i = 0; i < m_yellowSquareList.Count; i++)
                {
                    m_yellowSquareList[i].transform.SetParent(m_rightBalloon.transform);
                }
            }
            // A short wait so the reparenting and collider changes are in place before the judging
            // step.
            yield return new WaitForSeconds(0.05f);
            // Because && binds tighter than ||, this reads (bars < 9 and thousand squares < 10) or
            // thousand squares < 9. The balloon path in the else therefore runs for ten or more
            // thousand squares with any bar count, or for exactly nine thousand squares with nine
            // or more bars.
            if (m_brownBarList.Count + m_yellowBarList.Count < 9 && m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count < 10 || (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count < 9))
            {
                // With fewer than nine bars, one error bar is added for each missing bar, stacked
                // above the placed bars in the balloon's bar column. For example, 6 bars give
                // three error bars named "0" to "2", at 7, 8 and 9 bar heights above BarPos plus
                // 0.02. Their x shifts left by one thousand-square step per placed thousand
                // square.
                if (m_brownBarList.Count + m_yellowBarList.Count < 9)
                {
                    for (int i = 0; i < 9 - (m_brownBarList.Count + m_yellowBarList.Count); i++)
                    {
                        // m_errorBar only holds the newest copy. m_errorList is what later steps
                        // use to reach all the markers.
                        m_errorBar = Instantiate(m_errorBarPrefab);
                        m_errorBar.SetActive(true);
                        m_errorBar.name = i.ToString();
                        m_errorBar.transform.position = new Vector3(m_rightBalloon.transform.Find("ThousandSquare/BarPos").position.x - (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count) * (m_squareWidth - 0.005f),
                            m_rightBalloon.transform.Find("ThousandSquare/BarPos").position.y + (m_yellowBarList.Count + m_brownBarList.Count + 1 + i) * m_barHeight + 0.02f, 0);
                        // Error markers are parented under m_parent, not the balloon, so they do
                        // not follow the balloon.
                        m_errorBar.transform.SetParent(m_parent.transform);
                        m_errorList.Add(m_errorBar);
                    }
                    // The error bars are drawn behind the reference thousand square. The
                    // last-added entry gets the reference order minus 1, the one before it minus
                    // 2, and so on, so m_errorList[0] ends up with the lowest order.
                    for (int i = 0; i < m_errorList.Count; i++)
                    {
                        if (m_yellowThousandSquareList.Count > 0)
                        {
                            m_errorList[m_errorList.Count - 1 - i].GetComponent<SpriteRenderer>().sortingOrder = m_yellowThousandSquareList[0].GetComponent<SpriteRenderer>().sortingOrder - 1 - i; ;
                        }
                        else
                        {
                            m_errorList[m_errorList.Count - 1 - i].GetComponent<SpriteRenderer>().sortingOrder = m_brownThousandSquareList[0].transform.Find("Rotate/2").GetComponent<SpriteRenderer>().sortingOrder - 1 - i;
                        }
                    }
                    // Brown squares go behind the first error entry, and yellow squares go behind
                    // brown[0]. From front to back the stack is then: thousand square, error bars,
                    // brown squares, yellow squares.
                    for (int i = 0; i < m_brownSquareList.Count; i++)
                    {
                        m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder = m_errorList[0].GetComponent<SpriteRenderer>().sortingOrder - 1 - i;
                    }
                    for (int i = 0; i < m_yellowSquareList.Count; i++)
                    {
                        m_yellowSquareList[i].GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[0].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder - 1 - i;
                    }
                }
                else
                {
                    // Here there are nine or more bars but fewer than nine thousand squares. One
                    // choice thousand square is added for each missing one, in a row going left
                    // from ThousandSquare/Pos. For example, 7 thousand squares give two markers,
                    // at 8 and 9 steps of (m_squareWidth - 0.005) left of Pos.
                    for (int i = 0; i < 9 - (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count); i++)
                    {
                        // m_errorBar is reused here to hold a choice thousand square. It is added
                        // to the same m_errorList as the error bars.
                        m_errorBar = Instantiate(m_choiceThousandSquarePrefab);
                        m_errorBar.name = i.ToString();
                        m_errorBar.transform.position = new Vector3(m_rightBalloon.transform.Find("ThousandSquare/Pos").position.x - (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count + 1 + i) * (m_squareWidth - 0.005f),
                            m_rightBalloon.transform.Find("ThousandSquare/Pos").position.y, 0);
                        m_errorBar.transform.SetParent(m_parent.transform);

                        m_errorList.Add(m_errorBar);
                    }

                }
                // Each error marker flashes red, then white, then red, with 0.3 s between changes,
                // and is left red.
                yield return new WaitForSeconds(0.3f);

                for (int i = 0; i < m_errorList.Count; i++)
                {
                    m_errorList[i].GetComponent<SpriteRenderer>().color = Color.red;
                }
                yield return new WaitForSeconds(0.3f);

                for (int i = 0; i < m_errorList.Count; i++)
                {
                    m_errorList[i].GetComponent<SpriteRenderer>().color = Color.white;
                }
                yield return new WaitForSeconds(0.3f);

                for (int i = 0; i < m_errorList.Count; i++)
                {
                    m_errorList[i].GetComponent<SpriteRenderer>().color = Color.red;
                }
                yield return new WaitForSeconds(0.3f);

                // With too few bars, the beacon goes 0.25 to the right of the last brown square's
                // child. Otherwise it goes to the last error marker's x. Its y and z are set to 0
                // in both cases.
                if (m_brownBarList.Count + m_yellowBarList.Count < 9)
                {
                    p_beaconMiddle.transform.position = new Vector3(m_brownSquareList[m_brownSquareList.Count - 1].transform.Find("BrownSquare/2").position.x + 0.25f, 0, 0);
                }
                else
                {
                    p_beaconMiddle.transform.position = new Vector3(m_errorList[m_errorList.Count - 1].transform.position.x, 0, 0);
                }
            }

            else {
                // Enough pieces are present, so m_rightBalloon rises to y = 15 over 2 s, taking
                // along any squares reparented to it above.
                iTween.MoveTo(m_rightBalloon,
                    iTween.Hash("y", 15, "time", 2f, "EaseType", "linear"));

                // With ten or more thousand squares, the surplus over ten is dropped. For 12
                // thousand squares, yellow thousand squares 0 and 1 fall to y = -3.3 over 1 s.
                // Each is drawn above p_player so it shows in front of it. With exactly ten, the
                // loop runs zero times.
                if (m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count > 9)
                {
                    for (int i = 0; i < m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count - 10; i++)
                    {
                        m_yellowThousandSquareList[i].GetComponent<SpriteRenderer>().sortingOrder = p_player.GetComponent<SpriteRenderer>().sortingOrder + 1 + i;

                        iTween.MoveTo(m_yellowThousandSquareList[i],
                          iTween.Hash("y", -3.3f, "time", 1f, "EaseType", "linear"));
                    }

                    // The wait is slightly longer than the 1 s drop. Only y is tweened, so the x
                    // read next is final either way.
                    yield return new WaitForSeconds(1.05f);
                    p_beaconMiddle.transform.position = new Vector3(m_yellowThousandSquareList[0].transform.position.x, 0, 0);
                }
                else if(m_brownBarList.Count + m_yellowBarList.Count > 9)
                {
                    // Otherwise, with more than nine bars, the beacon goes to the x of the first
                    // brown square's child. With exactly nine bars and nine thousand squares, the
                    // beacon is not moved here.
                    p_beaconMiddle.transform.position = new Vector3(m_brownSquareList[0].transform.Find("BrownSquare/2").position.x, 0, 0);
                }
            }
            // A pause after the balloon or error display, before the result is recorded.
            yield return new WaitForSeconds(0.5f);

            // The answer counts as correct only when, on top of the ten squares, there are exactly
            // nine bars and exactly nine thousand squares. Any other count in this branch sets the
            // result to false. Both outcomes call Finish.
            if (m_brownBarList.Count + m_yellowBarList.Count == 9 && m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count == 9)
            {
                m_currentTestIsCorrect = true;

                Finish();
            }
            else
            {
                m_currentTestIsCorrect = false;

                Finish();
            }
        }
        else
        {
            // More than ten squares. The excess is the square total minus 10; for example, 7 brown
            // and 5 yellow give an excess of 2.
            if (m_brownSquareList.Count + m_yellowSquareList.Count > 10)
            {
                // With fewer than ten yellow squares, only 10 minus the yellow count brown squares
                // join the row. The loop runs i from the excess up to the brown count minus 1,
                // moving brown[brown - 1 - i]. With 7 brown and 5 yellow, i runs 2 to 6: brown[4]
                // goes to slot 0 and brown[3] down to brown[0] go to children "1" to "4", while
                // brown[5] and brown[6] stay where they were.
                if (m_yellowSquareList.Count < 10)
                {
                    for (int i = m_brownSquareList.Count + m_yellowSquareList.Count - 10; i < m_brownSquareList.Count; i++)
                    {
                        // The sorting step walks brown[i - excess], starting from brown[0]. The
                        // first 10 minus yellow brown squares get orders one and upward above the
                        // first yellow square; in the 7 + 5 example, brown[0] to brown[4] get +1
                        // to +5.
                        if (m_yellowSquareList.Count > 0)
                        {
                            m_brownSquareList[i - (m_brownSquareList.Count + m_yellowSquareList.Count - 10)].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder =
                                m_yellowSquareList[0].GetComponent<SpriteRenderer>().sortingOrder + (i - (m_brownSquareList.Count + m_yellowSquareList.Count - 10)) + 1; ;
                        }

                        if (i == m_brownSquareList.Count + m_yellowSquareList.Count - 10)
                        {
                            iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                                iTween.Hash("position", m_squarePos.transform.position, "time", 0.5f, "EaseType", "linear"));
                        }
                        else
                        {
                            iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                                iTween.Hash("position", m_squarePos.transform.Find((i - (m_brownSquareList.Count + m_yellowSquareList.Count - 10)).ToString()).position, "time", 0.5f, "EaseType", "linear"));
                        }
                    }
                    yield return new WaitForSeconds(0.55f);

                    // Yellow square i goes to child i + (10 - yellow count); with 5 yellow
                    // squares, that is children "5" to "9". With exactly ten yellow squares,
                    // yellow[0] takes slot 0, the marker's own position, and the rest take
                    // children "1" upward.
                    for (int i = 0; i < m_yellowSquareList.Count; i++)
                    {
                        if (m_yellowSquareList.Count == 10)
                        {
                            if (i == 0)
                            {
                                iTween.MoveTo(m_yellowSquareList[i],
                                iTween.Hash("position", m_squarePos.transform.position, "time", 0.5f, "EaseType", "linear"));
                            }
                            else
                            {
                                iTween.MoveTo(m_yellowSquareList[i],
                                iTween.Hash("position", m_squarePos.transform.Find((i + (10 - m_yellowSquareList.Count)).ToString()).position, "time", 0.5f, "EaseType", "linear"));
                            }
                        }
                        else
                        {
                            iTween.MoveTo(m_yellowSquareList[i],
                            iTween.Hash("position", m_squarePos.transform.Find((i + (10 - m_yellowSquareList.Count)).ToString()).position, "time", 0.5f, "EaseType", "linear"));
                        }
                    }
                }
                else
                {
                    // With ten or more yellow squares, no brown square gets a slot. Each brown
                    // square is drawn behind the last brown bar's BrownBar/2 child, one order
                    // lower per step. Each is only shifted sideways, to its slot's x minus one
                    // m_squareWidth, with its y left as it is.
                    for (int i = 0; i < m_brownSquareList.Count; i++)
                    {
                        m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].transform.Find("BrownBar/2").GetComponent<SpriteRenderer>().sortingOrder - i - 1;

                        if (i == 0)
                        {
                            iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                                iTween.Hash("x", m_squarePos.transform.position.x - m_squareWidth, "time", 0.5f, "EaseType", "linear"));
                        }
                        else
                        {
                            iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                                iTween.Hash("x", m_squarePos.transform.Find(i.ToString()).position.x - m_squareWidth, "time", 0.5f, "EaseType", "linear"));
                        }
                    }
                }

                // Pause only when yellow squares were sent moving.
                if (m_yellowSquareList.Count > 0)
                {
                    yield return new WaitForSeconds(0.55f);
                }

                // The marker is placed for the second pass using the same rules as in the
                // exact-ten branch.
                if (m_yellowBarList.Count + m_brownBarList.Count > 9)
                {
                    if (m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count <= 9)
                    {
                        if (m_yellowBarList.Count + m_brownBarList.Count == 10)
                        {
                            m_squarePos.transform.position = new Vector3(-1.5f, -5, 0);
                        }
                        else
                        {
                            m_squarePos.transform.position = new Vector3(-1.5f, m_brownBarList[10 - m_yellowBarList.Count].transform.position.y - 0.2f, 0);
                        }
                    }
                    else
                    {
                        m_squarePos.transform.position = new Vector3(-1.5f, m_yellowBarList[m_yellowBarList.Count - 1].transform.position.y - 0.2f, 0);
                    }
                }
                else if (m_yellowBarList.Count + m_brownBarList.Count <= 9)
                {
                    m_squarePos.transform.position = new Vector3(m_rightBalloon.transform.Find("ThousandSquare/SquarePos").position.x - (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count) * (m_squareWidth - 0.005f),
                    m_rightBalloon.transform.Find("ThousandSquare/SquarePos").position.y + (m_yellowBarList.Count + m_brownBarList.Count) * m_barHeight + 0.02f, 0);
                }
                else
                {
                    m_squarePos.transform.position = new Vector3(m_rightBalloon.transform.Find("ThousandSquare/SquarePos").position.x - 9 * (m_squareWidth - 0.005f),
                   m_rightBalloon.transform.Find("ThousandSquare/SquarePos").position.y + (m_yellowBarList.Count + m_brownBarList.Count) * m_barHeight + 0.02f, 0);
                }


                // The second pass moves the same brown squares as the first, to the same slot
                // numbers at the marker's new position.
                if (m_yellowSquareList.Count < 10)
                {
                    for (int i = m_brownSquareList.Count + m_yellowSquareList.Count - 10; i < m_brownSquareList.Count; i++)
                    {
                        if (i == m_brownSquareList.Count + m_yellowSquareList.Count - 10)
                        {
                            iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                            iTween.Hash("position", m_squarePos.transform.position, "time", 0.5f, "EaseType", "linear"));
                        }
                        else
                        {
                            iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                       iTween.Hash("position", m_squarePos.transform.Find((i - (m_brownSquareList.Count + m_yellowSquareList.Count - 10)).ToString()).position, "time", 0.5f, "EaseType", "linear"));
                        }
                    }
                }
                else
                {
                    // With ten or more yellow squares, every brown square moves only vertically,
                    // from its current child y by the brown bar count times m_barHeight, minus
                    // 4.2. For example, with 3 brown bars the target is y + 3 * m_barHeight - 4.2.
                    for (int i = 0; i < m_brownSquareList.Count; i++)
                    {
                        iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                            iTween.Hash("y", m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").position.y + m_brownBarList.Count * m_barHeight - 4.2f, "time", 0.5f, "EaseType", "linear"));
                    }
                }

                // Yellow squares move to the same slot numbers as in the first pass, now at the
                // marker's new position.
                for (int i = 0; i < m_yellowSquareList.Count; i++)
                {
                    if (m_yellowSquareList.Count == 10)
                    {
                        if (i == 0)
                        {
                            iTween.MoveTo(m_yellowSquareList[i],
                            iTween.Hash("position", m_squarePos.transform.position, "time", 0.5f, "EaseType", "linear"));
                        }
                        else
                        {
                            iTween.MoveTo(m_yellowSquareList[i],
                            iTween.Hash("position", m_squarePos.transform.Find((i + (10 - m_yellowSquareList.Count)).ToString()).position, "time", 0.5f, "EaseType", "linear"));
                        }
                    }
                    else
                    {
                        iTween.MoveTo(m_yellowSquareList[i],
                            iTween.Hash("position", m_squarePos.transform.Find((i + (10 - m_yellowSquareList.Count)).ToString()).position, "time", 0.5f, "EaseType", "linear"));
                    }
                }
                yield return new WaitForSeconds(0.55f);

                // With exactly nine bars, only the squares that got slots are handed to the
                // balloon: brown[0] up to brown[9 - yellow] and every yellow square. In the 7 + 5
                // example that is brown[0] to brown[4]. With ten or more yellow squares, no brown
                // square is reparented.
                if (m_brownBarList.Count + m_yellowBarList.Count == 9)
                {
                    for (int i = 0; i < 10 - m_yellowSquareList.Count; i++)
                    {
                        m_brownSquareList[i].transform.SetParent(m_rightBalloon.transform);
                    }

                    for (int i = 0; i < m_yellowSquareList.Count; i++)
                    {
                        m_yellowSquareList[i].transform.SetParent(m_rightBalloon.transform);
                    }

                }

              
                // The error path here runs when there are fewer than nine bars or fewer than nine
                // thousand squares. Unlike the exact-ten branch, both kinds of marker can be
                // created in the same pass.
                if (m_brownBarList.Count + m_yellowBarList.Count < 9 || (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count < 9))
                {
                    if (m_brownBarList.Count + m_yellowBarList.Count < 9)
                    {
                        // Error bars use the same count, position and naming rules as in the
                        // exact-ten branch.
                        for (int i = 0; i < 9 - (m_brownBarList.Count + m_yellowBarList.Count); i++)
                        {
                            m_errorBar = Instantiate(m_errorBarPrefab);
                            m_errorBar.SetActive(true);
                            m_errorBar.name = i.ToString();
                            m_errorBar.transform.position = new Vector3(m_rightBalloon.transform.Find("ThousandSquare/BarPos").position.x - (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count) * (m_squareWidth - 0.005f),
                                m_rightBalloon.transform.Find("ThousandSquare/BarPos").position.y + (m_yellowBarList.Count + m_brownBarList.Count + 1 + i) * m_barHeight + 0.02f, 0);
                            m_errorBar.transform.SetParent(m_parent.transform);
                            m_errorList.Add(m_errorBar);
                        }
                        // Sorting runs in the same order as before: thousand square in front, then
                        // error bars, brown squares and yellow squares.
                        for (int i = 0; i < m_errorList.Count; i++)
                        {
                            if (m_yellowThousandSquareList.Count > 0)
                            {
                                m_errorList[m_errorList.Count - 1 - i].GetComponent<SpriteRenderer>().sortingOrder = m_yellowThousandSquareList[0].GetComponent<SpriteRenderer>().sortingOrder - 1 - i; ;
                            }
                            else
                            {
                                m_errorList[m_errorList.Count - 1 - i].GetComponent<SpriteRenderer>().sortingOrder = m_brownThousandSquareList[0].transform.Find("Rotate/2").GetComponent<SpriteRenderer>().sortingOrder - 1 - i;
                            }
                        }
                        for (int i = 0; i < m_brownSquareList.Count; i++)
                        {
                            m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder = m_errorList[0].GetComponent<SpriteRenderer>().sortingOrder - 1 - i;
                        }
                        for (int i = 0; i < m_yellowSquareList.Count; i++)
                        {
                            m_yellowSquareList[i].GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[0].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder - 1 - i;
                        }
                    }
                    if (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count < 9)
                    {
                        // Choice thousand squares fill the gaps up to nine, in a row going left
                        // from ThousandSquare/Pos, one step of (m_squareWidth - 0.005) each.
                        for (int i = 0; i < 9 - (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count); i++)
                        {
                            m_errorBar = Instantiate(m_choiceThousandSquarePrefab);
                            m_errorBar.name = i.ToString();
                            m_errorBar.transform.position = new Vector3(m_rightBalloon.transform.Find("ThousandSquare/Pos").position.x - (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count + 1 + i) * (m_squareWidth - 0.005f),
                                m_rightBalloon.transform.Find("ThousandSquare/Pos").position.y, 0);
                            m_errorBar.transform.SetParent(m_parent.transform);

                            m_errorList.Add(m_errorBar);
                        }
                    }

                    // Markers flash red, white, red, 0.3 s apart, and are left red.
                    yield return new WaitForSeconds(0.3f);

                    for (int i = 0; i < m_errorList.Count; i++)
                    {
                        m_errorList[i].GetComponent<SpriteRenderer>().color = Color.red;
                    }
                    yield return new WaitForSeconds(0.3f);

                    for (int i = 0; i < m_errorList.Count; i++)
                    {
                        m_errorList[i].GetComponent<SpriteRenderer>().color = Color.white;
                    }
                    yield return new WaitForSeconds(0.3f);

                    for (int i = 0; i < m_errorList.Count; i++)
                    {
                        m_errorList[i].GetComponent<SpriteRenderer>().color = Color.red;
                    }
                    yield return new WaitForSeconds(0.3f);

                    // Since the total is above ten here, the surplus brown squares, counted from
                    // the end of the list (brown[6] and brown[5] in the 7 + 5 example), drop by
                    // the brown bar count times m_barHeight, minus 4.2.
                    if (m_brownSquareList.Count + m_yellowSquareList.Count > 9)
                    {
                        for (int i = 0; i < m_brownSquareList.Count + m_yellowSquareList.Count - 10; i++)
                        {
                            iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                            iTween.Hash("y", m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").position.y + m_brownBarList.Count * m_barHeight - 4.2f, "time", 0.5f, "EaseType", "linear"));
                        }

                        p_beaconMiddle.transform.position = new Vector3(m_brownSquareList[0].transform.Find("BrownSquare/2").position.x, 0, 0);
                    }

                    // The beacon ends at 0.25 right of the last brown square's child when bars are
                    // short, otherwise at the last error marker's x.
                    if (m_brownBarList.Count + m_yellowBarList.Count < 9)
                    {
                        p_beaconMiddle.transform.position = new Vector3(m_brownSquareList[m_brownSquareList.Count - 1].transform.Find("BrownSquare/2").position.x + 0.25f, 0, 0);
                    }
                    else
                    {
                        p_beaconMiddle.transform.position = new Vector3(m_errorList[m_errorList.Count - 1].transform.position.x, 0, 0);
                    }
                }

                else
                {
                    // Both bars and thousand squares number nine or more, so the balloon rises to
                    // y = 15 over 2 s.
                    iTween.MoveTo(m_rightBalloon,
                   iTween.Hash("y", 15, "time", 2f, "EaseType", "linear"));

                    // The surplus yellow thousand squares beyond ten are dropped, exactly as in
                    // the exact-ten branch. If there is no surplus, the extra brown squares are
                    // dropped instead, and the beacon goes to brown[0]'s child.
                    if (m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count > 9)
                    {
                        for (int i = 0; i < m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count - 10; i++)
                        {
                            m_yellowThousandSquareList[i].GetComponent<SpriteRenderer>().sortingOrder = p_player.GetComponent<SpriteRenderer>().sortingOrder + 1 + i;

                            iTween.MoveTo(m_yellowThousandSquareList[i],
                              iTween.Hash("y", -3.3f, "time", 1f, "EaseType", "linear"));
                        }
                        yield return new WaitForSeconds(1.05f);
                        p_beaconMiddle.transform.position = new Vector3(m_yellowThousandSquareList[0].transform.position.x, 0, 0);
                    }
                    else if (m_brownSquareList.Count + m_yellowSquareList.Count > 9)
                    {
                        for (int i = 0; i < m_brownSquareList.Count + m_yellowSquareList.Count - 10; i++)
                        {
                            iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                            iTween.Hash("y", m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").position.y + m_brownBarList.Count * m_barHeight - 4.2f, "time", 0.5f, "EaseType", "linear"));
                        }
                        p_beaconMiddle.transform.position = new Vector3(m_brownSquareList[0].transform.Find("BrownSquare/2").position.x, 0, 0);
                    }

                }
                // A pause after the drops or the error display.
                yield return new WaitForSeconds(0.55f);

                // The result is false on this branch whatever the bar and thousand-square counts
                // are.
                m_currentTestIsCorrect = false;

                // With nine or fewer thousand squares, the beacon is moved once more, to 0.25
                // right of the last brown square's child. This replaces any position chosen above.
                if (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count <= 9)
                {
                    p_beaconMiddle.transform.position = new Vector3(m_brownSquareList[m_brownSquareList.Count - 1].transform.Find("BrownSquare/2").position.x + 0.25f, 0, 0);
                }

                Finish();
            }
            else
            {
                // Fewer than ten squares. The first pass is the same as in the exact-ten branch:
                // brown squares from the end of the list into slot 0 upward, then yellow squares
                // after them.
                for (int i = 0; i < m_brownSquareList.Count; i++)
                {
                    if (m_yellowSquareList.Count > 0)
                    {
                        m_brownSquareList[i].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder = m_yellowSquareList[0].GetComponent<SpriteRenderer>().sortingOrder + i + 1; ;
                    }
                    if (i == 0)
                    {
                        iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                            iTween.Hash("position", m_squarePos.transform.position, "time", 0.5f, "EaseType", "linear"));
                    }
                    else
                    {
                        iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                            iTween.Hash("position", m_squarePos.transform.Find(i.ToString()).position, "time", 0.5f, "EaseType", "linear"));
                    }
                }
                yield return new WaitForSeconds(0.55f);

                for (int i = 0; i < m_yellowSquareList.Count; i++)
                {
                    iTween.MoveTo(m_yellowSquareList[i],
                        iTween.Hash("position", m_squarePos.transform.Find((i + m_brownSquareList.Count).ToString()).position, "time", 0.5f, "EaseType", "linear"));
                }

                if (m_yellowSquareList.Count > 0)
                {
                    yield return new WaitForSeconds(0.55f);
                }

                // The marker is placed for the second pass using the same bar and thousand-square
                // rules as before.
                if (m_yellowBarList.Count + m_brownBarList.Count > 9)
                {
                    if (m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count <= 9)
                    {
                        if (m_yellowBarList.Count + m_brownBarList.Count == 10)
                        {
                            m_squarePos.transform.position = new Vector3(-1.5f, -5, 0);
                        }
                        else
                        {
                            m_squarePos.transform.position = new Vector3(-1.5f, m_brownBarList[10 - m_yellowBarList.Count].transform.position.y - 0.2f, 0);
                        }
                    }
                    else
                    {
                        m_squarePos.transform.position = new Vector3(-1.5f, m_yellowBarList[m_yellowBarList.Count - 1].transform.position.y - 0.2f, 0);
                    }
                }
                else
                {
                    if (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count <= 9)
                    {
                        m_squarePos.transform.position = new Vector3(m_rightBalloon.transform.Find("ThousandSquare/SquarePos").position.x - (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count) * (m_squareWidth - 0.005f),
                        m_rightBalloon.transform.Find("ThousandSquare/SquarePos").position.y + (m_yellowBarList.Count + m_brownBarList.Count) * m_barHeight + 0.02f, 0);
                    }
                    else {
                        m_squarePos.transform.position = new Vector3(m_rightBalloon.transform.Find("ThousandSquare/SquarePos").position.x - 9 * (m_squareWidth - 0.005f),
                       m_rightBalloon.transform.Find("ThousandSquare/SquarePos").position.y + (m_yellowBarList.Count + m_brownBarList.Count) * m_barHeight + 0.02f, 0);
                    }
                }

                // With exactly nine bars, brown squares are sorted behind the reference thousand
                // square before moving, and yellow squares behind brown[0]. All squares are then
                // reparented to m_rightBalloon right after their tweens start.
                if (m_brownBarList.Count + m_yellowBarList.Count == 9)
                {
                    for (int i = 0; i < m_brownSquareList.Count; i++)
                    {
                        if (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count <= 9)
                        {
                            if (m_yellowThousandSquareList.Count > 0)
                            {
                                // With nine or fewer thousand squares, the reference is the first
                                // yellow thousand square, or the Rotate/2 child of the first brown
                                // thousand square when there are no yellow ones.
                                m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder = m_yellowThousandSquareList[0].GetComponent<SpriteRenderer>().sortingOrder - 1 - i;
                            }
                            else
                            {
                                m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder = m_brownThousandSquareList[0].transform.Find("Rotate/2").GetComponent<SpriteRenderer>().sortingOrder - 1 - i; ;
                            }
                        }
                        else
                        {
                            if (m_yellowThousandSquareList.Count > 0)
                            {
                                // With ten or more plates, the reference is the yellow plate at
                                // index (plates - 10), the same as in the exact-ten branch.
                                m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder = m_yellowThousandSquareList[m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count - 10].GetComponent<SpriteRenderer>().sortingOrder - 1 - i;

                            }
                            else
                            {
                                m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder = m_brownThousandSquareList[0].transform.Find("Rotate/2").GetComponent<SpriteRenderer>().sortingOrder - 1 - i; ;
                            }
                        }


                        if (i == 0)
                        {
                            iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                                iTween.Hash("position", m_squarePos.transform.position, "time", 0.5f, "EaseType", "linear"));
                        }
                        else
                        {
                            iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                                iTween.Hash("position", m_squarePos.transform.Find(i.ToString()).position, "time", 0.5f, "EaseType", "linear"));
                        }
                    }

                    for (int i = 0; i < m_yellowSquareList.Count; i++)
                    {
                        m_yellowSquareList[i].GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[0].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder - 1 - i;
                        iTween.MoveTo(m_yellowSquareList[i],
                            iTween.Hash("position", m_squarePos.transform.Find((i + m_brownSquareList.Count).ToString()).position, "time", 0.5f, "EaseType", "linear"));
                    }
                    for (int i = 0; i < m_brownSquareList.Count; i++)
                    {
                        m_brownSquareList[i].transform.SetParent(m_rightBalloon.transform);
                    }

                    for (int i = 0; i < m_yellowSquareList.Count; i++)
                    {
                        m_yellowSquareList[i].transform.SetParent(m_rightBalloon.transform);
                    }
                }
                else
                {
                    // With any other bar count, the brown squares keep their current orders and
                    // only move. Yellow squares are still placed behind brown[0].
                    for (int i = 0; i < m_brownSquareList.Count; i++)
                    {

                        if (i == 0)
                        {
                            iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                                iTween.Hash("position", m_squarePos.transform.position, "time", 0.5f, "EaseType", "linear"));
                        }
                        else
                        {
                            iTween.MoveTo(m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").gameObject,
                                iTween.Hash("position", m_squarePos.transform.Find(i.ToString()).position, "time", 0.5f, "EaseType", "linear"));
                        }
                    }

                    for (int i = 0; i < m_yellowSquareList.Count; i++)
                    {
                        m_yellowSquareList[i].GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[0].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder - 1 - i;
                        iTween.MoveTo(m_yellowSquareList[i],
                            iTween.Hash("position", m_squarePos.transform.Find((i + m_brownSquareList.Count).ToString()).position, "time", 0.5f, "EaseType", "linear"));
                    }
                }

                // Turning off these components stops any further clicks on the placed brown
                // squares.
                for (int i = 0; i < m_brownSquareList.Count; i++)
                {
                    m_brownSquareList[i].transform.Find("BrownSquare").GetComponent<OnMouseAction>().enabled = false;
                    m_brownSquareList[i].transform.Find("BrownSquare").GetComponent<BoxCollider2D>().enabled = false;
                }
                // The wait lets the second-pass tweens finish before the beacon reads positions.
                yield return new WaitForSeconds(0.55f);

                // Surplus yellow thousand squares beyond ten fall to y = -3.3 and are drawn above
                // p_player. No pause follows, but only y is tweened, so yellow[0]'s x is already
                // final for the beacon.
                if (m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count > 9)
                {
                    for (int i = 0; i < m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count - 10; i++)
                    {
                        m_yellowThousandSquareList[i].GetComponent<SpriteRenderer>().sortingOrder = p_player.GetComponent<SpriteRenderer>().sortingOrder + 1 + i;

                        iTween.MoveTo(m_yellowThousandSquareList[i],
                          iTween.Hash("y", -3.3f, "time", 1f, "EaseType", "linear"));
                    }
                    p_beaconMiddle.transform.position = new Vector3(m_yellowThousandSquareList[0].transform.position.x, 0, 0);
                }
                else if (m_brownBarList.Count + m_yellowBarList.Count > 9)
                {
                    // With more than nine bars and no surplus thousand squares, the beacon goes to
                    // the last brown bar's BrownBar/2 child.
                    p_beaconMiddle.transform.position = new Vector3(m_brownBarList[m_brownBarList.Count - 1].transform.Find("BrownBar/2").position.x, 0, 0);
                }
                else if (m_brownSquareList.Count + m_yellowSquareList.Count > 9)
                {
                    p_beaconMiddle.transform.position = new Vector3(m_brownSquareList[m_brownSquareList.Count - 1].transform.Find("BrownSquare/2").position.x, 0, 0);
                }

              
                    // One choice square is created for each empty slot, 10 minus the square total,
                    // each placed at the next free slot of the marker. For example, 4 brown and 3
                    // yellow give three markers named Error0 to Error2 at children "7", "8" and
                    // "9". Each is drawn behind the last yellow square, or behind brown[0]'s child
                    // when there are no yellow squares.
                    for (int i = 0; i < 10 - (m_yellowSquareList.Count + m_brownSquareList.Count); i++)
                    {
                        m_errorObj = Instantiate(m_choiceSquarePrefab);
                        m_errorObj.name = "Error" + i.ToString();
                        if (m_yellowSquareList.Count > 0)
                        {
                            m_errorObj.GetComponent<SpriteRenderer>().sortingOrder = m_yellowSquareList[m_yellowSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder - 1 - i;
                        }
                        else
                        {
                            m_errorObj.GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[0].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder - 1 - i;
                        }
                        // Only the slot's x and y are copied; z is set to 0.
                        m_errorObj.transform.position = new Vector3(m_squarePos.transform.Find((m_yellowSquareList.Count + m_brownSquareList.Count + i).ToString()).position.x, m_squarePos.transform.Find((m_yellowSquareList.Count + m_brownSquareList.Count + i).ToString()).position.y, 0);
                        m_errorObj.transform.SetParent(m_parent.transform);

                        m_errorList.Add(m_errorObj);
                    }
                

                // Error bars are appended after the square markers, so the index arithmetic below
                // skips the first 10 minus total entries of m_errorList.
                if (m_brownBarList.Count + m_yellowBarList.Count < 9)
                {
                    for (int i = 0; i < 9 - (m_brownBarList.Count + m_yellowBarList.Count); i++)
                    {
                        m_errorBar = Instantiate(m_errorBarPrefab);
                        m_errorBar.SetActive(true);
                        m_errorBar.name = i.ToString();
                        m_errorBar.transform.position = new Vector3(m_rightBalloon.transform.Find("ThousandSquare/BarPos").position.x - (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count) * (m_squareWidth - 0.005f),
                            m_rightBalloon.transform.Find("ThousandSquare/BarPos").position.y + (m_yellowBarList.Count + m_brownBarList.Count + 1 + i) * m_barHeight + 0.02f, 0);
                        m_errorBar.transform.SetParent(m_parent.transform);
                        m_errorList.Add(m_errorBar);
                    }
                    // The loop starts just past the square markers and counts bars from 0 with i -
                    // (10 - total). The last entry gets the reference order minus 1, the one
                    // before it minus 2. With 3 square markers and 2 bars, i = 3 sets
                    // m_errorList[4] to ref - 1, and i = 4 sets m_errorList[3] to ref - 2.
                    for (int i = 10 - (m_yellowSquareList.Count + m_brownSquareList.Count); i < m_errorList.Count; i++)
                    {
                        if (m_yellowThousandSquareList.Count > 0)
                        {
                            m_errorList[m_errorList.Count - 1 - (i - (10 - (m_yellowSquareList.Count + m_brownSquareList.Count)))].GetComponent<SpriteRenderer>().sortingOrder =
                                m_yellowThousandSquareList[0].GetComponent<SpriteRenderer>().sortingOrder - 1 - (i - (10 - (m_yellowSquareList.Count + m_brownSquareList.Count))); ;
                        }
                        else
                        {
                            m_errorList[m_errorList.Count - 1 - (i - (10 - (m_yellowSquareList.Count + m_brownSquareList.Count)))].GetComponent<SpriteRenderer>().sortingOrder =
                                m_brownThousandSquareList[0].transform.Find("Rotate/2").GetComponent<SpriteRenderer>().sortingOrder - 1 - (i - (10 - (m_yellowSquareList.Count + m_brownSquareList.Count)));
                        }
                    }
                    for (int i = 0; i < m_brownSquareList.Count; i++)
                    {
                        // Brown squares go behind the first error bar, which is at index 10 minus
                        // total, the lowest of the bars.
                        m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder = m_errorList[10 - (m_yellowSquareList.Count + m_brownSquareList.Count)].GetComponent<SpriteRenderer>().sortingOrder - 1 - i;
                    }
                    for (int i = 0; i < m_yellowSquareList.Count; i++)
                    {
                        m_yellowSquareList[i].GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[0].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder - 1 - i;
                    }
                    // The square markers are sorted again: marker i goes 1 + i behind yellow[i]
                    // while there is such a yellow square, otherwise behind brown[0]. With 2
                    // yellow squares and 3 markers, markers 0 and 1 follow yellow[0] and
                    // yellow[1], and marker 2 follows brown[0].
                    for (int i = 0; i < 10- (m_yellowSquareList.Count + m_brownSquareList.Count); i++)
                    {
                        if (m_yellowSquareList.Count > 0 && i < m_yellowSquareList.Count)
                        {
                            m_errorList[i].GetComponent<SpriteRenderer>().sortingOrder = m_yellowSquareList[i].GetComponent<SpriteRenderer>().sortingOrder - 1 - i; ;
                        }
                        else
                        {
                            m_errorList[i].GetComponent<SpriteRenderer>().sortingOrder = m_brownSquareList[0].transform.Find("BrownSquare/2").GetComponent<SpriteRenderer>().sortingOrder - 1 - i;
                        }
                    }

                }

                // Missing thousand squares, up to nine, are shown as choice thousand squares going
                // left from ThousandSquare/Pos. Each gets sortingOrder 3, and p_player is set to
                // 2, so the markers draw in front of the player.
                if (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count < 9)
                {
                    for (int i = 0; i < 9 - (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count); i++)
                    {
                        m_errorBar = Instantiate(m_choiceThousandSquarePrefab);
                        m_errorBar.name = i.ToString();
                        m_errorBar.GetComponent<SpriteRenderer>().sortingOrder = 3;
                        m_errorBar.transform.position = new Vector3(m_rightBalloon.transform.Find("ThousandSquare/Pos").position.x - (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count + 1 + i) * (m_squareWidth - 0.005f),
                            m_rightBalloon.transform.Find("ThousandSquare/Pos").position.y, 0);
                        m_errorBar.transform.SetParent(m_parent.transform);

                        m_errorList.Add(m_errorBar);
                    }
                    p_player.GetComponent<SpriteRenderer>().sortingOrder = 2;
                }
                // All markers created in this branch flash together: red, white, red, 0.3 s apart,
                // and stay red.
                yield return new WaitForSeconds(0.3f);

                for (int i = 0; i < m_errorList.Count; i++)
                {
                    m_errorList[i].GetComponent<SpriteRenderer>().color = Color.red;
                }
                yield return new WaitForSeconds(0.3f);

                for (int i = 0; i < m_errorList.Count; i++)
                {
                    m_errorList[i].GetComponent<SpriteRenderer>().color = Color.white;
                }
                yield return new WaitForSeconds(0.3f);

                for (int i = 0; i < m_errorList.Count; i++)
                {
                    m_errorList[i].GetComponent<SpriteRenderer>().color = Color.red;
                }
                yield return new WaitForSeconds(0.3f);

                // Fewer than ten squares always gives a wrong result.
                m_currentTestIsCorrect = false;

                // The two thousand-square bounds together mean exactly nine. With nine or fewer
                // bars as well, the beacon goes 0.25 right of the last brown square. With fewer
                // than ten bars and fewer than nine thousand squares, it goes to the last error
                // marker, which is then the last choice thousand square. In any other case the
                // beacon keeps the position set after the second pass.
                if (m_brownBarList.Count + m_yellowBarList.Count <= 9 && m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count <= 9 && m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count >= 9)
                {
                    p_beaconMiddle.transform.position = new Vector3(m_brownSquareList[m_brownSquareList.Count - 1].transform.Find("BrownSquare/2").position.x + 0.25f, 0, 0);
                }
                else if (m_brownBarList.Count + m_yellowBarList.Count < 10 && (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count < 9) && m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count < 9 )
                {
                    p_beaconMiddle.transform.position = new Vector3(m_errorList[m_errorList.Count - 1].transform.position.x, 0, 0);
                }
                Finish();
            }
        }
    }
}
