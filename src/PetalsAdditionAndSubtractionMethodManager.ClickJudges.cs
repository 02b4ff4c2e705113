/*
 * Judges the flowers in m_clickFlowerArray against clones of one column's addend and augend
 * flowers (ones, tens or hundreds) and animates the outcome. In levels 0 and 2 each judge copies
 * that column's flowers into m_moveFlowerArray and fades the originals. It then compares the clone
 * count with a capacity, tweens clones onto clicked flowers or onto a ring on the last flower of
 * the next column up, and sets m_currentTestIsCorrect. Unmatched flowers go into
 * m_errorFlowerArray, and a follow-up is scheduled by name through iTween oncomplete:
 * MoveErrorObject, MoveMoreClick, MoveLessClick or ShowNumButton. In levels 1 and 3 the judges
 * only slide a blue minus sign and hand off to MoveOnePetals, MoveTenPetals or MoveHundredPetals,
 * and ChangeFlowerSize resizes the tens augend flowers before starting that same tens hand-off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class PetalsAdditionAndSubtractionMethodManager : SectionManager {
    /// <summary>
    /// In levels 0 and 2 this compares the ones clones with a capacity of k * 10 plus the clicked
    /// count, where k is m_addendTenArray.Count minus m_addendTen[m_currentTest]. When k is 1, the
    /// first ten clones form a ring on the last tens flower and later clones fill clicked flowers
    /// from index 0. When k is anything else, clone i maps straight to clicked flower i.
    /// </summary>
    private void ClickOneJudge() {
        if (m_currentLevel == 0 || m_currentLevel == 2) {
            // This loop reads m_moveFlowerArray[i], so clone i sits at index i only when the list
            // is empty on entry. The second loop appends after these clones and therefore reads
            // the last element instead.
            for (int i = 0; i < m_addendOneArray.Count; i++) {
                // The root renderer is switched off before Instantiate, so the clone also starts
                // with it off. The tint on the colour child happens after the copy, so only the
                // original fades to 40% alpha while the clone keeps its colour.
                m_addendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
                m_moveFlowerArray.Add(Instantiate(m_addendOneArray[i]));
                m_addendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
                // Clones are reparented under m_removeParent, while the faded originals stay where
                // they were.
                m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
            }
            // Augend clones are appended after the addend clones, so in every mapping below the
            // addend clones take the lowest indices.
            for (int i = 0; i < m_augendOneArray.Count; i++) {
                m_augendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
                m_moveFlowerArray.Add(Instantiate(m_augendOneArray[i]));
                m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
                m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
            }

            // Example: with k = 1, three clicked flowers and fifteen clones, the capacity is 10 +
            // 3 = 13. That is less than 15, so this branch runs with two clones too many.
            if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count) {
                m_currentTestIsCorrect = false;
                for (int i = 0; i < m_moveFlowerArray.Count; i++) {
                    // Only clones below the capacity get a target; the rest fall through to the
                    // error list.
                    if (i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count) {
                        // With k = 1 each of the first ten clones moves to the last tens flower,
                        // shrinks to 0.35 and turns by i * -36 degrees. Clones 0 to 9 therefore
                        // cover 0 to -324 degrees, one full ring of ten.
                        if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1 && i < 10) {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.35f, "y", 0.35f, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", i * -36, "easeType", "linear", "time", 0.5f));
                        }
                        else if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1) {
                            // The first ten clones are used by the ring, so clone i maps to
                            // clicked flower i - 10. In the example, clones 10, 11 and 12 land on
                            // clicked flowers 0, 1 and 2 and copy their position, scale and world
                            // z angle.
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                        }
                        else {
                            // When k is 0 the capacity is just the clicked count, so clone i has a
                            // clicked flower i to take.
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                        }
                    }
                    else {
                        // Clones at or past the capacity, clones 13 and 14 in the example, are
                        // kept for MoveErrorObject.
                        m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                    }
                }
                // This tween gives no x or y, so it serves only as a one-second timer. iTween then
                // sends the MoveErrorObject message to this gameObject by name, so the string must
                // match that method.
                iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
            }
            else if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count) {
                // Capacity is above the clone count, so this loop runs up to the capacity instead
                // of the clone count; the targets left without a clone are the ones that get
                // flagged.
                m_currentTestIsCorrect = false;
                for (int i = 0; i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count; i++) {
                    if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1) {
                        // Fewer than ten clones cannot complete the ring on the last tens flower,
                        // so that flower itself is flagged once, on the pass where i is 0.
                        if (m_moveFlowerArray.Count < 10) {
                            if (i == 0) {
                                m_errorFlowerArray.Add(m_addendTenArray[m_addendTenArray.Count - 1]);
                            }
                            // Clones fill clicked flowers first, by matching index.
                            if (i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count) {
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                            }
                            else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count) {
                                // Clones left over after the clicked flowers still go to the ring
                                // and are also flagged. Example: with 2 clicked and 5 clones,
                                // clones 0 and 1 land on clicked flowers, and clones 2, 3 and 4 go
                                // to the ring and into the error list.
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.35f, "y", 0.35f, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", i * -36, "easeType", "linear", "time", 0.5f));
                                m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                            }
                            else if (i < m_clickFlowerArray.Count) {
                                // A clicked flower with no clone left for it is flagged. Indices
                                // at or past both counts match no branch and do nothing.
                                m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                            }
                        }
                        else {
                            // Ten or more clones fill the ring with clones 0 to 9, and later
                            // clones go to clicked flower i - 10. Example: with 4 clicked and 12
                            // clones the capacity is 14. Clones 10 and 11 reach clicked flowers 0
                            // and 1, and clicked flowers 2 and 3 are flagged when i is 12 and 13.
                            if (i < m_moveFlowerArray.Count) {
                                if (i < 10) {
                                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f));
                                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.35f, "y", 0.35f, "easeType", "linear", "time", 0.5f));
                                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", i * -36, "easeType", "linear", "time", 0.5f));
                                }
                                else {
                                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                                }
                            }
                            else {
                                m_errorFlowerArray.Add(m_clickFlowerArray[i - 10]);
                            }
                        }
                    }
                    else {
                        // When k is not 1, clone i goes to clicked flower i, and clicked flowers
                        // past the clone count are flagged.
                        if (i < m_moveFlowerArray.Count) {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                        }
                        else {
                            m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                        }
                    }
                }
                // This is the same one-second timer that leads to MoveErrorObject in the surplus
                // branch.
                iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
            }
            else {
                // The counts match, so the answer is marked correct and every clone gets a target
                // with the same mapping: the ring first when k is 1, then the clicked flowers.
                m_currentTestIsCorrect = true;
                for (int i = 0; i < m_moveFlowerArray.Count; i++) {
                    if (i < 10 && m_addendTenArray.Count - m_addendTen[m_currentTest] == 1) {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.35f, "y", 0.35f, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", i * -36, "easeType", "linear", "time", 0.5f));
                    }
                    else if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1) {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                    }
                    else {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                    }
                }
                // ShowNumButton is scheduled only when fewer than ten flowers were clicked; at ten
                // or more this method queues no follow-up.
                if (m_clickFlowerArray.Count < 10) {
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowNumButton", "onCompleteTarget", gameObject));
                }
            }
        } else if (m_currentLevel == 1 || m_currentLevel == 3) {
            // Levels 1 and 3 skip the comparison. The BlueSub sign slides to the x of m_one's
            // TransparentUp and to half its y over 0.5 seconds, and MoveOnePetals runs when the
            // tween completes.
            iTween.MoveTo(m_subSign.transform.Find("BlueSub").gameObject, iTween.Hash("x", m_one.transform.Find("TransparentUp").position.x,
                "y", m_one.transform.Find("TransparentUp").position.y/2f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveOnePetals",
                "onCompleteTarget", gameObject));
        }
    }



    /// <summary>
    /// This judge follows the ones judge one column up: tens clones are compared with k * 10 plus
    /// the clicked count, where k is m_addendHundredArray.Count minus
    /// m_addendHundred[m_currentTest]. Ring targets are the children pos1 to pos10 of the last
    /// hundreds flower at scale 0.15. Angles come from 90 minus a clicked flower's local z instead
    /// of fixed steps.
    /// </summary>
    private void ClickTenJudge() {
        if (m_currentLevel == 0 || m_currentLevel == 2) {
            // As in the ones judge, this loop relies on m_moveFlowerArray being empty on entry, so
            // that clone i is at index i.
            for (int i = 0; i < m_addendTenArray.Count; i++) {
                m_addendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
                m_moveFlowerArray.Add(Instantiate(m_addendTenArray[i]));
                m_addendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
                m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
            }
            for (int i = 0; i < m_augendTenArray.Count; i++) {
                m_augendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
                m_moveFlowerArray.Add(Instantiate(m_augendTenArray[i]));
                m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
                m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
            }

            // Example: with k = 0, two clicked and four clones, the capacity is 2 and 2 < 4.
            // Clones 0 and 1 go to clicked flowers, and clones 2 and 3 are flagged.
            if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count) {
                m_currentTestIsCorrect = false;
                for (int i = 0; i < m_moveFlowerArray.Count; i++) {
                    if (i < (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count) {
                        if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1 && i < 10) {
                            // Clone i goes to the child named pos followed by i + 1, so clone 0
                            // lands on pos1 and clone 9 on pos10. Find returns null for a missing
                            // name, so each of pos1 to pos10 has to exist under that flower.
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1)).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5f));
                            // The angle is taken from clicked flower i when it exists, otherwise
                            // the clone keeps its current angle.
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", i < m_clickFlowerArray.Count ? 90 - m_clickFlowerArray[i].transform.localEulerAngles.z : m_moveFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                        }
                        else if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1) {
                            // Clones from index 10 on fill clicked flowers starting at index 0, as
                            // in the ones judge.
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                            // The angle here is 90 minus the clicked flower's local z, not its
                            // world angle as in the ones judge.
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_clickFlowerArray[i - 10].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
                        }
                        else {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
                        }
                    }
                    else {
                        // Clones past the capacity are collected for MoveErrorObject.
                        m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                    }
                }
                // A one-second timer with no movement, ending in the MoveErrorObject message.
                iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
            }
            else if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count)//被减数大
            {
                // The loop runs up to the capacity, so targets beyond the clone count can be
                // flagged.
                m_currentTestIsCorrect = false;
                for (int i = 0; i < (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count; i++) {
                    if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1) {
                        // Fewer than ten clones cannot fill pos1 to pos10, so the last hundreds
                        // flower is flagged once, when i is 0.
                        if (m_moveFlowerArray.Count < 10) {
                            if (i == 0) {
                                m_errorFlowerArray.Add(m_addendHundredArray[m_addendHundredArray.Count - 1]);
                            }
                            // Clones first go to clicked flowers that have the same index.
                            if (i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count) {
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
                            }
                            else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count) {
                                // Leftover clones still go to their pos slot at scale 0.15, and
                                // they are also flagged.
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1)).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5f));
                                // No clicked flower exists for i in this branch, so the clone
                                // keeps its current angle.
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_moveFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                                m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                            }
                            else if (i < m_clickFlowerArray.Count) {
                                // A clicked flower past the clone count is flagged; indices past
                                // both counts are skipped.
                                m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                            }
                        }
                        else {
                            // With ten or more clones the pos slots are filled first, then clicked
                            // flower i - 10. Unmatched clicked flowers are flagged using the same
                            // offset.
                            if (i < m_moveFlowerArray.Count) {
                                if (i < 10) {
                                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1)).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5f));
                                    // The angle is taken from clicked flower i when it exists,
                                    // otherwise the clone keeps its current angle.
                                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", i < m_clickFlowerArray.Count ? 90 - m_clickFlowerArray[i].transform.localEulerAngles.z : m_moveFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                                }
                                else {
                                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_clickFlowerArray[i - 10].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
                                }
                            }
                            else {
                                m_errorFlowerArray.Add(m_clickFlowerArray[i - 10]);
                            }
                        }
                    }
                    else {
                        // When k is not 1, clone i goes to clicked flower i, and surplus clicked
                        // flowers are flagged.
                        if (i < m_moveFlowerArray.Count) {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
                        }
                        else {
                            m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                        }
                    }
                }
                // The same one-second timer into MoveErrorObject.
                iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
            }
            else {
                // The counts match, so the answer is correct and the clones use the same mapping.
                // No rotation is tweened in this branch, so each clone keeps its current angle.
                m_currentTestIsCorrect = true;
                for (int i = 0; i < m_moveFlowerArray.Count; i++) {
                    if (i < 10 && m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1) {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1)).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5f));
                    }
                    else if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1) {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    }
                    else {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    }
                }
                // As in the ones judge, ShowNumButton follows only when fewer than ten flowers
                // were clicked.
                if (m_clickFlowerArray.Count < 10) {
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowNumButton", "onCompleteTarget", gameObject));
                }
            }
        } else if (m_currentLevel == 1 || m_currentLevel == 3) {
            // In levels 1 and 3 BlueTenSub slides to m_ten's TransparentUp at half its height,
            // then MoveTenPetals runs. ChangeFlowerSize ends with this same tween.
            iTween.MoveTo(m_subSign.transform.Find("BlueTenSub").gameObject, iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x,
                "y", m_ten.transform.Find("TransparentUp").position.y/2f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveTenPetals",
                "onCompleteTarget", gameObject));
        }
    }

    /// <summary>
    /// There is no ring step here: the capacity is simply the clicked count, and only position and
    /// scale are tweened. Each kind of mismatch has its own follow-up after 0.5 seconds,
    /// MoveMoreClick when clones are left over and MoveLessClick when clicked flowers are left
    /// over.
    /// </summary>
    private void ClickHundredJudge() {
        if (m_currentLevel == 0 || m_currentLevel == 2) {
            // As in the other judges, this loop expects m_moveFlowerArray to be empty on entry.
            for (int i = 0; i < m_addendHundredArray.Count; i++) {
                m_addendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
                m_moveFlowerArray.Add(Instantiate(m_addendHundredArray[i]));
                m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
                m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
            }
            for (int i = 0; i < m_augendHundredArray.Count; i++) {
                m_augendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
                m_moveFlowerArray.Add(Instantiate(m_augendHundredArray[i]));
                m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
                m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
            }

            // Example: with three clicked and five clones, clones 0 to 2 land on the clicked
            // flowers and clones 3 and 4 are flagged.
            if (m_clickFlowerArray.Count < m_moveFlowerArray.Count)//减数大
            {
                m_currentTestIsCorrect = false;
                for (int i = 0; i < m_moveFlowerArray.Count; i++) {
                    if (i < m_clickFlowerArray.Count) {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    }
                    else {
                        m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                    }
                }
                // A half-second timer before MoveMoreClick, shorter than the one-second wait used
                // for MoveErrorObject in the other judges.
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveMoreClick", "onCompleteTarget", gameObject));
            }
            else if (m_clickFlowerArray.Count > m_moveFlowerArray.Count)//被减数大
            {
                m_currentTestIsCorrect = false;
                // The loop runs over the clicked flowers, and those at or past the clone count are
                // flagged. Example: with five clicked and three clones, clicked flowers 3 and 4
                // are flagged.
                for (int i = 0; i < m_clickFlowerArray.Count; i++) {
                    if (i < m_moveFlowerArray.Count) {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    }
                    else {
                        m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                    }
                }
                // A half-second timer that ends in the MoveLessClick message.
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveLessClick", "onCompleteTarget", gameObject));
            }
            else {
                // The counts are equal, so indexing m_clickFlowerArray by i stays in range for
                // every clone.
                m_currentTestIsCorrect = true;
                for (int i = 0; i < m_moveFlowerArray.Count; i++) {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                }
                // ShowNumButton follows only when fewer than ten flowers were clicked, the same
                // rule as in the other judges.
                if (m_clickFlowerArray.Count < 10) {
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowNumButton", "onCompleteTarget", gameObject));
                }
            }
        } else if (m_currentLevel == 1 || m_currentLevel == 3) {
            // In levels 1 and 3 BlueHundredSub slides to m_hundred's TransparentUp at half its
            // height, then MoveHundredPetals runs.
            iTween.MoveTo(m_subSign.transform.Find("BlueHundredSub").gameObject, iTween.Hash("x", m_hundred.transform.Find("TransparentUp").position.x,
                "y", m_hundred.transform.Find("TransparentUp").position.y/2f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveHundredPetals",
                "onCompleteTarget", gameObject));
        }
    }

    /// <summary>
    /// This coroutine sets the scale of the tens augend flowers from the number of tens addend
    /// flowers and waits half a second when it did so. It then starts the BlueTenSub tween that
    /// leads to MoveTenPetals. It has to be started with StartCoroutine, because calling the
    /// iterator directly runs none of its body.
    /// </summary>
    private IEnumerator ChangeFlowerSize() {
        // && binds tighter than ||, so this reads as 10 to 16 flowers, or
        // m_addendTen[m_currentTest] equal to 0. Example: 20 flowers with m_addendTen at 0 still
        // take this branch and get 0.35, not 0.2.
        if (m_addendTenArray.Count >= 10 && m_addendTenArray.Count <= 16 || m_addendTen[m_currentTest] == 0) {
            for (int i = 0; i < m_augendTenArray.Count; i++) {
                // The scale is set directly rather than tweened, so the change is instant, and z
                // is set to 0 together with x and y.
                m_augendTenArray[i].transform.localScale = new Vector3(0.35f, 0.35f, 0);
            }
            yield return new WaitForSeconds(0.5f);
        }
        else if (m_addendTenArray.Count > 16) {
            // More than 16 tens addend flowers, with a nonzero m_addendTen, get the smaller 0.2
            // scale.
            for (int i = 0; i < m_augendTenArray.Count; i++) {
                m_augendTenArray[i].transform.localScale = new Vector3(0.2f, 0.2f, 0);
            }
            yield return new WaitForSeconds(0.5f);
        }
        // With fewer than 10 flowers and a nonzero m_addendTen, neither branch runs, so this tween
        // starts at once with no resize and no wait.
        iTween.MoveTo(m_subSign.transform.Find("BlueTenSub").gameObject, iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x,
                "y", m_ten.transform.Find("TransparentUp").position.y / 2f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveTenPetals",
                "onCompleteTarget", gameObject));
    }
}
