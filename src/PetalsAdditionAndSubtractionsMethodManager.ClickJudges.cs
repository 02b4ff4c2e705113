/*
 * Judges how many flower pieces the pupil placed in the ones, tens or hundreds column, then
 * animates the result. In levels 0 and 2, each judge hides the addend and augend pieces of its
 * column and clones them into m_moveFlowerArray. It compares the clone count with the expected
 * count: the placed pieces in m_clickFlowerArray, plus ten for each bar of the next column up
 * beyond its target count. Clones are tweened onto the placed pieces or onto the broken bar; on a
 * mismatch m_currentTestIsCorrect becomes false, leftovers go into m_errorFlowerArray and a timer
 * tween on the manager's own object fires a callback. In levels 1 and 3, each judge only moves a
 * blue minus sign and hands over to MoveOnePetals, MoveTenPetals or MoveHundredPetals, and
 * ChangeFlowerSize resizes augend tens before doing the same for tens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PetalsAdditionAndSubtractionsMethodManager : SectionManager 
{
    /// <summary>
    /// 判斷所移動的花片數量是否正確
    /// </summary>
    void ClickOneJudge()
    {
        // Levels 0 and 2 check a carry. Levels 1 and 3 only start the subtraction animation.
        if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            // Each addend ones piece goes through three steps whose order matters: hide, clone,
            // then tint. Unity's Instantiate copies the object as it is at that moment, so the
            // clone inherits the disabled root renderer but not the 0.4 alpha tint, which is
            // applied to the original only afterwards.
            for (int i = 0; i < m_addendOneArray.Count; i++)
            {
                // Only the root SpriteRenderer is disabled here. Child renderers such as the
                // coloured one keep drawing, and that is what leaves the faint copy behind.
                m_addendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;

                // The clone is what animates. The original stays in place, hidden and tinted, so
                // the pupil still sees a faint copy of where the petal came from.
                m_moveFlowerArray.Add(Instantiate(m_addendOneArray[i]));

                // The tint goes on the child named by m_color[m_currentTest], so m_color needs an
                // entry for the current test and every piece needs a child with that name.
                // Otherwise Find returns null and the GetComponent call throws.
                m_addendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);

                // Indexing by i only reaches this loop's own clone when m_moveFlowerArray is empty
                // on entry, because the addend clones are added first.
                m_moveFlowerArray[i].transform.parent = m_removeParent.transform;
            }

            // Augend ones are cloned the same way after the addend ones. In m_moveFlowerArray the
            // addend clones therefore take the first indices and the augend clones follow.
            for (int i = 0; i < m_augendOneArray.Count; i++)
            {
                m_augendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;

                m_moveFlowerArray.Add(Instantiate(m_augendOneArray[i]));

                m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);

                // Augend clones are appended after the addend clones, so the newest clone sits at
                // Count - 1 and not at i.
                m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.parent = m_removeParent.transform;
            }

            //若欠缺花片數量
            if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count)
            {
                //這題答錯
                m_currentTestIsCorrect = false;

                // Example: 3 ten-bars, a target of 2 tens and 4 placed petals give an expected (3
                // - 2) * 10 + 4 = 14. With 16 clones, clones 0 to 9 go to the broken bar, 10 to 13
                // go onto placed petals 0 to 3, and 14 and 15 are added to m_errorFlowerArray.
                for (int i = 0; i < m_moveFlowerArray.Count; i++)
                {
                    // Clones past the expected count have no target slot, so they are collected as
                    // wrong ones.
                    if (i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count)
                    {
                        //如果只要花第一區的1條花片
                        if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1 && i < 10)
                        {
                            //移動花片
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f));
                            // Ones that land on a ten-bar shrink to a fixed 0.35 instead of
                            // copying a placed petal's scale.
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.35f, "y", 0.35f, "easeType", "linear", "time", 0.5f));
                            // When exactly one ten is broken, the first 10 clones gather on the
                            // last ten-bar and are turned i * -36 degrees each. This spreads the
                            // ten petals over 0 to -324 degrees, one full ring.
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", i * -36, "easeType", "linear", "time", 0.5f));
                        }
                        else if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
                        {
                            // Past the first 10, clone i lands on placed petal i - 10. This needs
                            // at least i - 9 placed petals, and the shortfall branch holds i below
                            // the expected count, which keeps that true.
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                            // Scale and angle come from the same placed petal as the position, so
                            // the clone ends up exactly over it.
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                        }
                        else
                        {
                            //移動花片
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                            // When no ten is broken, the expected count equals the placed count,
                            // so i stays below it and clone i covers placed petal i.
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                        }
                    }
                    else
                    {
                        //移動至錯誤組
                        m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                    }
                }

                //依時間移動錯誤組花片
                iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
            }
            //若花片超出
            else if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count)
            {
                //這題答錯
                m_currentTestIsCorrect = false;

                // Here the expected count is larger than the clone count, so the loop runs over
                // expected slots. Any index past the clones refers to a placed petal or a broken
                // bar that has nothing to fill it.
                for (int i = 0; i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count; i++)
                {
                    //如果只要花第一區的1條花片
                    if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
                    {
                        // With fewer than 10 clones, even a whole broken ten cannot be filled. The
                        // broken ten-bar itself is therefore marked wrong, and only once, at i ==
                        // 0.
                        if (m_moveFlowerArray.Count < 10)
                        {
                            // Because this test is on i == 0, the bar is added to the error list
                            // once per call, not once per slot.
                            if (i == 0)
                            {
                                m_errorFlowerArray.Add(m_addendTenArray[m_addendTenArray.Count - 1]);
                            }

                            // Placed petals are filled first. Leftover clones after that go onto
                            // the broken bar but are still counted as wrong.
                            if (i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                            {
                                //移動花片
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                            }
                            else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                            {
                                //移動花片
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f));
                                // Example: 3 placed petals and 5 clones give an expected 13.
                                // Clones 0 to 2 fill the placed petals, clones 3 and 4 move onto
                                // the bar and are marked wrong, and iterations 5 to 12 match no
                                // branch and do nothing.
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.35f, "y", 0.35f, "easeType", "linear", "time", 0.5f));
                                // The i * -36 angle uses the same ring spacing as a full bar, so
                                // these partial clones sit where they would on a complete ten.
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", i * -36, "easeType", "linear", "time", 0.5f));
                                m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                            }
                            else if (i < m_clickFlowerArray.Count)
                            {
                                // Example: 5 placed petals and 3 clones. At i = 3 and 4 no clone
                                // exists, so placed petals 3 and 4 are left uncovered and marked
                                // wrong.
                                m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                            }
                        }
                        else if (i < m_moveFlowerArray.Count)
                        {
                            // This branch is reached only with 10 or more clones, so the first 10
                            // always complete the ring and only the rest reach placed petals.
                            // Example: 4 placed petals and 12 clones expect 14. Clones 0 to 9 fill
                            // the bar, 10 and 11 cover placed petals 0 and 1, and petals 2 and 3
                            // become wrong at i = 12 and 13.
                            if (i < 10)
                            {
                                //移動花片
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.35f, "y", 0.35f, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", i * -36, "easeType", "linear", "time", 0.5f));
                            }
                            else
                            {
                                //移動花片
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                                // As in the shortfall branch, the clone copies the placed petal's
                                // scale and world angle along with its position.
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                            }
                        }
                        else
                        {
                            // Here i is at least the clone count, which is 10 or more, so i - 10
                            // lands on a placed petal that no clone reaches.
                            m_errorFlowerArray.Add(m_clickFlowerArray[i - 10]);
                        }
                    }
                    else if (i < m_moveFlowerArray.Count)
                    {
                        //移動花片
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        // When no ten is broken, the loop bound equals the placed count and clone
                        // i pairs directly with placed petal i.
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        // Placed petals past the clone count have no clone to cover them. They are
                        // the excess and are marked wrong.
                        m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                    }
                }

                //依時間移動錯誤組花片
                iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
            }
            else
            {
                //正確
                m_currentTestIsCorrect = true;

                // The counts match here, so every clone has a slot. The first 10 go onto the
                // broken bar only when exactly one ten is broken.
                for (int i = 0; i < m_moveFlowerArray.Count; i++)
                {
                    //如果只要花第一區的1條花片
                    if (i < 10 && m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
                    {
                        //移動花片
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f));
                        // This uses the same 0.35 scale and 0 to -324 degree ring as the wrong
                        // branches, so a filled bar looks the same whether or not the answer was
                        // right.
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.35f, "y", 0.35f, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", i * -36, "easeType", "linear", "time", 0.5f));
                    }
                    else if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
                    {
                        // The counts are equal here, so one broken ten means exactly 10 plus the
                        // placed count clones, and i - 10 runs from 0 to the last placed petal.
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        //移動花片
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        // With no broken ten the clone count equals the placed count, so every
                        // clone has a placed petal at the same index.
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                    }
                }

                //檢測是否全數字為正確 是則執行 否則等待花片移動完成後執行
                if (m_clickFlowerArray.Count < 10)
                {
                    // This is a 0.5 s timer tween, matching the petal tweens, so the number button
                    // appears once they land.
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowNumButton", "onCompleteTarget", gameObject));
                }
            }
        }
        else if (m_currentLevel == 1 || m_currentLevel == 3)
        {
            //移動減號
            iTween.MoveTo(m_subSign.transform.Find("BlueSub").gameObject, iTween.Hash("x", m_one.transform.Find("TransparentUp").position.x, "y", m_one.transform.Find("TransparentUp").position.y / 2f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveOnePetals", "onCompleteTarget", gameObject));
        }
    }
    
    /// <summary>
    /// 判斷所移動的花片數量是否正確
    /// </summary>
    void ClickTenJudge()
    {
        // Tens are judged like ones, one column up. The broken bar is a hundred-bar, and the
        // expected count is ten for each hundred-bar above m_addendHundred[m_currentTest], plus
        // the placed tens.
        if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            // The same cloning rule applies as for ones. The list must be empty on entry so that
            // index i matches the addend clone.
            for (int i = 0; i < m_addendTenArray.Count; i++)
            {
                m_addendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;

                // As with ones, the renderer is disabled before cloning and the tint is applied
                // after, so the clone keeps the full-colour child while the original fades.
                m_moveFlowerArray.Add(Instantiate(m_addendTenArray[i]));

                m_addendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);

                m_moveFlowerArray[i].transform.parent = m_removeParent.transform;
            }

            for (int i = 0; i < m_augendTenArray.Count; i++)
            {
                m_augendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;

                m_moveFlowerArray.Add(Instantiate(m_augendTenArray[i]));

                m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);

                m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.parent = m_removeParent.transform;
            }

            //若欠缺花片數量
            if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count)
            {
                //這題答錯
                m_currentTestIsCorrect = false;

                // Example: 2 hundred-bars with a target of 1 and 3 placed tens expect 13. With 15
                // clones, clones 0 to 9 go to pos1 to pos10 on the last hundred-bar, 10 to 12
                // cover placed tens 0 to 2, and 13 and 14 are wrong.
                for (int i = 0; i < m_moveFlowerArray.Count; i++)
                {
                    // Slots on a hundred-bar are its children pos1 to pos10, and clone i goes to
                    // pos(i + 1). A bar without those children makes Find return null when a clone
                    // is sent there.
                    if (i < (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count)
                    {
                        //如果只要花第一區的1條花片
                        if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1 && i < 10)
                        {
                            //移動花片
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1).ToString()).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
                            // 0.15 is the size of a ten-piece sitting on a hundred-bar, while ones
                            // use 0.35.
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5f));
                            // The angle is taken from placed petal i when it exists, otherwise the
                            // clone keeps its current angle.
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", i < m_clickFlowerArray.Count ? 90 - m_clickFlowerArray[i].transform.localEulerAngles.z : m_moveFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                        }
                        else if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
                        {
                            // Tens past the first 10 land on placed ten i - 10 and take its scale.
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                            // Tens turn to 90 minus the placed piece's local z angle, whereas ones
                            // copy the world angle directly.
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_clickFlowerArray[i - 10].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
                        }
                        else
                        {
                            //移動花片
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
                        }
                    }
                    else
                    {
                        //移動至錯誤組
                        m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                    }
                }

                //依時間移動錯誤組花片
                iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
            }
            //若花片超出
            else if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count)
            {
                //這題答錯
                m_currentTestIsCorrect = false;

                // This uses the same excess logic as for ones, with the pos1 to pos10 slots of the
                // hundred-bar in place of the ring of angles.
                for (int i = 0; i < (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count; i++)
                {
                    //如果只要花第一區的1條花片
                    if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
                    {
                        if (m_moveFlowerArray.Count < 10)
                        {
                            if (i == 0)
                            {
                                // With fewer than 10 tens clones, the broken hundred-bar cannot be
                                // filled and is marked wrong once.
                                m_errorFlowerArray.Add(m_addendHundredArray[m_addendHundredArray.Count - 1]);
                            }

                            // Example: 2 placed tens and 6 clones expect 12. Clones 0 and 1 fill
                            // the placed tens, clones 2 to 5 go to pos3 to pos6 and are wrong, and
                            // iterations 6 to 11 do nothing.
                            if (i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                            {
                                //移動花片
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
                            }
                            else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                            {
                                //移動花片
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1).ToString()).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5f));
                                // The target angle is the clone's own current angle, so this
                                // rotate tween leaves it unchanged.
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_moveFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                                m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                            }
                            else if (i < m_clickFlowerArray.Count)
                            {
                                // Placed tens that no clone reaches are the excess and are marked
                                // wrong.
                                m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                            }
                        }
                        else if (i < m_moveFlowerArray.Count)
                        {
                            if (i < 10)
                            {
                                //移動花片
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1).ToString()).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5f));
                                // In the first 10 the position is a pos slot on the bar, but the
                                // angle is borrowed from placed ten i when one exists.
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", i < m_clickFlowerArray.Count ? 90 - m_clickFlowerArray[i].transform.localEulerAngles.z : m_moveFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                            }
                            else
                            {
                                //移動花片
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_clickFlowerArray[i - 10].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
                            }
                        }
                        else
                        {
                            // Here i is at least the clone count, 10 or more, so i - 10 names a
                            // placed ten that no clone covers.
                            m_errorFlowerArray.Add(m_clickFlowerArray[i - 10]);
                        }
                    }
                    else if (i < m_moveFlowerArray.Count)
                    {
                        //移動花片
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        // Without a broken hundred, placed tens at or past the clone count are the
                        // excess and are marked wrong.
                        m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                    }
                }

                //依時間移動錯誤組花片
                iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
            }
            else
            {
                //正確
                m_currentTestIsCorrect = true;

                // This branch tweens only position and scale. No RotateTo is issued, so clones
                // keep the angle they had as originals.
                for (int i = 0; i < m_moveFlowerArray.Count; i++)
                {
                    //如果只要花第一區的1條花片
                    if (i < 10 && m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
                    {
                        //移動花片
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1).ToString()).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5f));
                    }
                    else if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
                    {
                        //移動花片
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                        // With equal counts and one broken hundred there are 10 plus the placed
                        // count clones, so i - 10 stays within the placed tens.
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        //移動花片
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    }
                }

                //檢測是否全數字為正確 是則執行 否則等待花片移動完成後執行
                if (m_clickFlowerArray.Count < 10)
                {
                    // The 0.5 s timer matches the piece tweens, so ShowNumButton runs as they
                    // land. With 10 or more placed tens nothing is scheduled from here.
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowNumButton", "onCompleteTarget", gameObject));
                }
            }
        }
        else if (m_currentLevel == 1 || m_currentLevel == 3)
        {
            //移動減號
            iTween.MoveTo(m_subSign.transform.Find("BlueTenSub").gameObject, iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x, "y", m_ten.transform.Find("TransparentUp").position.y / 2f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveTenPetals", "onCompleteTarget", gameObject));
        }
    }

    /// <summary>
    /// 判斷所移動的花片數量是否正確
    /// </summary>
    void ClickHundredJudge()
    {
        // Hundreds have no higher column to break, so the expected count is simply the number of
        // placed hundreds.
        if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            // The same cloning rule applies. Addend hundred clones come first, then augend ones.
            for (int i = 0; i < m_addendHundredArray.Count; i++)
            {
                m_addendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;

                // The same hide, clone and tint order keeps the clone at full colour while the
                // original fades.
                m_moveFlowerArray.Add(Instantiate(m_addendHundredArray[i]));

                m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);

                m_moveFlowerArray[i].transform.parent = m_removeParent.transform;
            }

            for (int i = 0; i < m_augendHundredArray.Count; i++)
            {
                m_augendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;

                m_moveFlowerArray.Add(Instantiate(m_augendHundredArray[i]));

                m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);

                m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.parent = m_removeParent.transform;
            }

            //若欠缺花片數量
            if (m_clickFlowerArray.Count < m_moveFlowerArray.Count)
            {
                //這題答錯
                m_currentTestIsCorrect = false;

                // Example: 2 placed hundreds and 3 clones. Clones 0 and 1 cover the placed pieces,
                // clone 2 is wrong, and MoveMoreClick runs after 0.5 s instead of the 1 s
                // MoveErrorObject timer used for ones and tens.
                for (int i = 0; i < m_moveFlowerArray.Count; i++)
                {
                    // Clones beyond the placed count have no slot and are collected as wrong.
                    if (i < m_clickFlowerArray.Count)
                    {
                        //移動花片
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        // Hundreds copy only position and scale. No angle is tweened anywhere in
                        // this method.
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        //移動至錯誤組
                        m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                    }
                }

                //依時間移動錯誤組花片
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveMoreClick", "onCompleteTarget", gameObject));
            }
            //若花片超出
            else if (m_clickFlowerArray.Count > m_moveFlowerArray.Count)
            {
                //這題答錯
                m_currentTestIsCorrect = false;

                // The loop runs over placed hundreds. Those past the clone count are collected as
                // wrong, and MoveLessClick fires after 0.5 s.
                for (int i = 0; i < m_clickFlowerArray.Count; i++)
                {
                    if (i < m_moveFlowerArray.Count)
                    {
                        //移動花片
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                    }
                }

                //依時間移動錯誤組花片
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveLessClick", "onCompleteTarget", gameObject));
            }
            else
            {
                //正確
                m_currentTestIsCorrect = true;

                // The counts are equal, so m_clickFlowerArray[i] exists for every clone index.
                for (int i = 0; i < m_moveFlowerArray.Count; i++)
                {
                    //移動花片
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                }

                //檢測是否全數字為正確 是則執行 否則等待花片移動完成後執行
                if (m_clickFlowerArray.Count < 10)
                {
                    // The correct result shows the number button after the 0.5 s petal tweens, but
                    // only below 10 placed pieces.
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowNumButton", "onCompleteTarget", gameObject));
                }
            }
        }
        else if (m_currentLevel == 1 || m_currentLevel == 3)
        {
            //移動減號
            iTween.MoveTo(m_subSign.transform.Find("BlueHundredSub").gameObject, iTween.Hash("x", m_hundred.transform.Find("TransparentUp").position.x, "y", m_hundred.transform.Find("TransparentUp").position.y / 2f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveHundredPetals", "onCompleteTarget", gameObject));
        }
    }

    /// <summary>
    /// 花片大小變換
    /// </summary>
    IEnumerator ChangeFlowerSize()
    {
        // The augend tens are resized to match the ten-bar area. 10 to 16 bars, or a target of 0
        // tens, gives 0.35, and more than 16 gives 0.2.
        if ((m_addendTenArray.Count >= 10 && m_addendTenArray.Count <= 16) || m_addendTen[m_currentTest] == 0)
        {
            //去取代中間的花片
            for (int i = 0; i < m_augendTenArray.Count; i++)
            {
                // Z scale is 0, which is harmless for flat sprites.
                m_augendTenArray[i].transform.localScale = new Vector3(0.35f, 0.35f, 0);
            }

            // This pause lets the resize show before the minus sign moves.
            yield return new WaitForSeconds(0.5f);
        }
        else if (m_addendTenArray.Count > 16)
        {
            //去取代中間的花片
            for (int i = 0; i < m_augendTenArray.Count; i++)
            {
                // This is an IEnumerator, so it runs only when started as a coroutine. The
                // minus-sign tween at the end happens after the wait, not on the first step.
                m_augendTenArray[i].transform.localScale = new Vector3(0.2f, 0.2f, 0);
            }

            // The wait happens only when a resize was made. With 5 ten-bars and a target of 3
            // tens, neither branch runs, the sizes stay as they are and the minus sign moves at
            // once.
            yield return new WaitForSeconds(0.5f);
        }

        //移動減號
        iTween.MoveTo(m_subSign.transform.Find("BlueTenSub").gameObject, iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x, "y", m_ten.transform.Find("TransparentUp").position.y / 2f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveTenPetals", "onCompleteTarget", gameObject));
    }
}
