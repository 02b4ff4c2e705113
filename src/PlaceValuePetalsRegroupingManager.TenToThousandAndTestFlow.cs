/*
 * Animates regrouping a hundred ten-flowers into one thousand-flower, and resets the section for
 * each new test. TenToThousand, a coroutine, creates a thousand-petals object in a three-column
 * grid slot chosen from m_thousandFlowersList.Count. With at least a hundred ten-flowers it tweens
 * a hundred of them into its slots, destroys them and updates the count labels. With fewer, it
 * fills what it can, blinks red markers on the empty slots and then, depending on m_currentLevel,
 * ends the test as failed through Finish or returns the flowers. NewTest destroys every object the
 * flow created, clears the shared lists and rebuilds the UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 
/// This class manages everything to do in this section (rules, logic, update UI...)
/// 
/// </summary>
public partial class PlaceValuePetalsRegroupingManager : SectionManager
{
    #region Simple Coroutine Examples
    /// <summary>
    /// The prefab must have children named "0" to "9", each holding "Colour/Flower0" to "Flower9"
    /// and "Red/0" to "9", which gives a hundred slots. Slot k sits in row k / 10 at position k %
    /// 10, and a missing child makes Find return null and throw.
    /// </summary>
    IEnumerator TenToThousand()
    {       
        // The hundred threshold chooses between a real regroup and a display of how many
        // ten-flowers are missing.
        if (m_tenFlowerList.Count >= 100)
        {
            m_thousandPetals = Instantiate(m_thousandPetalsPrefab);
					m_thousandPetals.transform.localScale = new Vector3 (0.45f, 0.45f, 0f);
            if (m_thousandFlowersList.Count != 0)
            {
                // Lays thousand objects out three per row. With 4 already placed, column 4 % 3 = 1
                // and row 4 / 3 = 1, so x = -6.35 plus one width and y = 3.2 minus one height. A
                // count of 0 gives the same (-6.35, 3.2) as the else branch.
                m_thousandPetals.transform.position = new Vector3(-6.35f + (m_thousandFlowersList.Count % 3) * m_thousandPetals.GetComponent<Renderer>().bounds.size.x, 4f - m_thousandPetals.GetComponent<Renderer>().bounds.size.y * (m_thousandFlowersList.Count / 3) - 0.8f, 0);
            }
            else
            {
                m_thousandPetals.transform.position = new Vector3(-6.35f, 3.2f, 0);
            }
            // Added before the tweens so the Thousand label below counts this new object.
            m_thousandFlowersList.Add(m_thousandPetals);
            // Exactly 100 uses the list in order: counter runs 0 to 99 while i and j fill rows 0
            // to 9 slot by slot.
            if (m_tenFlowerList.Count == 100)
            {
                int counter = 0;
                for (int i = 0; i < 10; i++)
                {
                    for (int j = 0; j < 10; j++)
                    {
                        iTween.MoveTo(m_tenFlowerList[counter], iTween.Hash("x", m_thousandPetals.transform.Find(i.ToString()).Find("Colour").Find("Flower" + j.ToString()).position.x,
                                                                            "y", m_thousandPetals.transform.Find(i.ToString()).Find("Colour").Find("Flower" + j.ToString()).position.y,
                                                                            "time", 0.5f,
                                                                            "easeType", "linear"));
                        iTween.ScaleTo(m_tenFlowerList[counter], iTween.Hash("x", 0.045f,
                                                                             "y", 0.045f,
                                                                             "time", 0.5f,
                                                                             "easeType", "linear"));
                        counter++;
                    }
                }
                // Waits just past the 0.5 s tweens so the flowers reach their slots before they
                // are destroyed.
                yield return new WaitForSeconds(0.6f);
                for (int i = 0; i < 100; i++)
                {
                    // Removing index 0 each time shifts the rest down, so 100 passes clear exactly
                    // the first hundred. Destroy is deferred to the end of the frame, so the
                    // reference still matches for Remove.
                    Destroy(m_tenFlowerList[0]);
                    m_tenFlowerList.Remove(m_tenFlowerList[0]);
                }
            }
            else if (m_tenFlowerList.Count > 100)
            {
                // With more than 100 flowers, the last hundred entries are used, walking backward.
                // For 130 flowers counter runs 129 down to 30, and the 30 earliest entries stay in
                // the list.
                int counter = m_tenFlowerList.Count - 1;
                for (int i = 0; i < 10; i++)
                {
                    for (int j = 0; j < 10; j++)
                    {
                        iTween.MoveTo(m_tenFlowerList[counter], iTween.Hash("x", m_thousandPetals.transform.Find(i.ToString()).Find("Colour").Find("Flower" + j.ToString()).position.x,
                                                                            "y", m_thousandPetals.transform.Find(i.ToString()).Find("Colour").Find("Flower" + j.ToString()).position.y,
                                                                            "time", 0.5f,
                                                                            "easeType", "linear"));
                         iTween.ScaleTo(m_tenFlowerList[counter], iTween.Hash("x", 0.045f,
                                                                              "y", 0.045f,
                                                                              "time", 0.5f,
                                                                              "easeType", "linear"));
                        counter--;
                    }
                }
                // This wait equals the tween time, so the shrink finishes as the flowers are
                // destroyed.
                yield return new WaitForSeconds(0.5f);
                for (int i = 0; i < 100; i++)
                {
                    // Each pass removes the current last entry, so after 100 passes only the first
                    // Count - 100 items remain.
                    Destroy(m_tenFlowerList[m_tenFlowerList.Count-1]);
                    m_tenFlowerList.Remove(m_tenFlowerList[m_tenFlowerList.Count - 1]);
                }
            }
            // Sorting order -1 draws the thousand object behind order-0 sprites in the same layer,
            // and its ThousandFlower child is switched on to show the finished group.
            m_thousandPetals.GetComponent<SpriteRenderer>().sortingOrder = -1;
            m_thousandPetals.transform.Find("ThousandFlower").gameObject.SetActive(true);

            // The labels show the ten-flowers left over and the total of thousand objects, for
            // example 30 and 1 after regrouping 130.
            m_greenGround.transform.Find("Ten").GetComponent<TextMesh>().text = m_tenFlowerList.Count.ToString();
            m_greenGround.transform.Find("Thousand").GetComponent<TextMesh>().text = m_thousandFlowersList.Count.ToString();
        }
        else
        {
            // With fewer than 100, the object goes in the next free grid slot but is not added to
            // m_thousandFlowersList, so it never counts as a thousand.
            m_thousandPetals = Instantiate(m_thousandPetalsPrefab);
					m_thousandPetals.transform.localScale = new Vector3 (0.45f, 0.45f, 0f);
            if (m_thousandFlowersList.Count != 0)
            {
                m_thousandPetals.transform.position = new Vector3(-6.35f + (m_thousandFlowersList.Count % 3) * m_thousandPetals.GetComponent<Renderer>().bounds.size.x, 4f - m_thousandPetals.GetComponent<Renderer>().bounds.size.y * (m_thousandFlowersList.Count / 3) - 0.8f, 0);
            }
            else
            {
                m_thousandPetals.transform.position = new Vector3(-6.35f, 3.2f, 0);
            }

            // Positions and scales are saved before any tween so that level 3 can send the flowers
            // back.
            Vector3[] m_tempOnePetalPos = new Vector3[m_tenFlowerList.Count];
            Vector3[] m_tempOnePetalScale = new Vector3[m_tenFlowerList.Count];
            for (int i = 0; i < m_tenFlowerList.Count; i++)
            {
                m_tempOnePetalPos[i] = m_tenFlowerList[i].transform.position;
                m_tempOnePetalScale[i] = m_tenFlowerList[i].transform.localScale;

                // Flowers are taken from the end of the list: flower Count - 1 - i goes to slot i.
                // With 37 flowers the last fills slot 0 (row 0, Flower0) and the first fills slot
                // 36 (row 3, Flower6). The scale tween uses index i, but since i covers every
                // index, all flowers shrink to 0.045.
                iTween.MoveTo(m_tenFlowerList[m_tenFlowerList.Count - 1 - i], iTween.Hash("x", m_thousandPetals.transform.Find((i / 10).ToString()).Find("Colour").Find("Flower" + (i % 10).ToString()).position.x,
                                                                                            "y", m_thousandPetals.transform.Find((i / 10).ToString()).Find("Colour").Find("Flower" + (i % 10).ToString()).position.y,
                                                                                           
                                                                                            "time", 0.5f,
                                                                                            "easeType", "linear"));
                iTween.ScaleTo(m_tenFlowerList[i], iTween.Hash("x", 0.045f,
                                                               "y", 0.045f,
                                                               "time", 0.5f,
                                                               "easeType", "linear"));
            }
            yield return new WaitForSeconds(0.5f);


            m_thousandPetals.GetComponent<SpriteRenderer>().enabled = true;
            
            // Lights the red marker of every empty slot, from slot Count to 99. For 37 flowers, j
            // starts at row 3 at position 37 % 10 = 7, and rows 4 to 9 light in full, 63 markers
            // in all. A multiple of ten such as 40 starts at row 4 on the full-row branch, and 0
            // flowers light all hundred.
            for (int j = m_tenFlowerList.Count / 10; j < 10; j++)
            {
                if (j == m_tenFlowerList.Count / 10 && m_tenFlowerList.Count % 10 != 0)
                {
                    for (int i = m_tenFlowerList.Count % 10; i < 10; i++)
                    {
                        m_thousandPetals.transform.Find(j.ToString()).Find("Red").Find(i.ToString()).gameObject.SetActive(true);
                    }
                }
                else
                {
                    for (int i = 0; i < 10; i++)
                    {
                        m_thousandPetals.transform.Find(j.ToString()).Find("Red").Find(i.ToString()).gameObject.SetActive(true);
                    }
                } 
            }
            // The five passes that follow repeat the same slot range, turning markers off and on
            // at 0.1 s steps, so they blink three times and end switched off.
            yield return new WaitForSeconds(0.1f);
            for (int j = m_tenFlowerList.Count / 10; j < 10; j++)
            {
                if (j == m_tenFlowerList.Count / 10 && m_tenFlowerList.Count % 10 != 0)
                {
                    for (int i = m_tenFlowerList.Count % 10; i < 10; i++)
                    {
                        m_thousandPetals.transform.Find(j.ToString()).Find("Red").Find(i.ToString()).gameObject.SetActive(false);
                    }
                }
                else
                {
                    for (int i = 0; i < 10; i++)
                    {
                        m_thousandPetals.transform.Find(j.ToString()).Find("Red").Find(i.ToString()).gameObject.SetActive(false);
                    }
                }
            } 
            yield return new WaitForSeconds(0.1f);
            for (int j = m_tenFlowerList.Count / 10; j < 10; j++)
            {
                if (j == m_tenFlowerList.Count / 10 && m_tenFlowerList.Count % 10 != 0)
                {
                    for (int i = m_tenFlowerList.Count%10; i < 10; i++)
                    {
                        m_thousandPetals.transform.Find(j.ToString()).Find("Red").Find(i.ToString()).gameObject.SetActive(true);
                    }
                }
                else
                {
                    for (int i = 0; i < 10; i++)
                    {
                        m_thousandPetals.transform.Find(j.ToString()).Find("Red").Find(i.ToString()).gameObject.SetActive(true);
                    }
                }
                
            }
            yield return new WaitForSeconds(0.1f);
            for (int j = m_tenFlowerList.Count / 10; j < 10; j++)
            {
                if (j == m_tenFlowerList.Count / 10 && m_tenFlowerList.Count % 10 != 0)
                {
                    for (int i = m_tenFlowerList.Count % 10; i < 10; i++)
                    {
                        m_thousandPetals.transform.Find(j.ToString()).Find("Red").Find(i.ToString()).gameObject.SetActive(false);
                    }
                }
                else
                {
                    for (int i = 0; i < 10; i++)
                    {
                        m_thousandPetals.transform.Find(j.ToString()).Find("Red").Find(i.ToString()).gameObject.SetActive(false);
                    }
                }

            } 
            yield return new WaitForSeconds(0.1f);
            for (int j = m_tenFlowerList.Count / 10; j < 10; j++)
            {
                if (j == m_tenFlowerList.Count / 10 && m_tenFlowerList.Count % 10 != 0)
                {
                    for (int i = m_tenFlowerList.Count % 10; i < 10; i++)
                    {
                        m_thousandPetals.transform.Find(j.ToString()).Find("Red").Find(i.ToString()).gameObject.SetActive(true);
                    }
                }
                else
                {
                    for (int i = 0; i < 10; i++)
                    {
                        m_thousandPetals.transform.Find(j.ToString()).Find("Red").Find(i.ToString()).gameObject.SetActive(true);
                    }
                }

            } 
            yield return new WaitForSeconds(0.1f);
            for (int j = m_tenFlowerList.Count / 10; j < 10; j++)
            {
                if (j == m_tenFlowerList.Count / 10 && m_tenFlowerList.Count % 10 != 0)
                {
                    for (int i = m_tenFlowerList.Count % 10; i < 10; i++)
                    {
                        m_thousandPetals.transform.Find(j.ToString()).Find("Red").Find(i.ToString()).gameObject.SetActive(false);
                    }
                }
                else
                {
                    for (int i = 0; i < 10; i++)
                    {
                        m_thousandPetals.transform.Find(j.ToString()).Find("Red").Find(i.ToString()).gameObject.SetActive(false);
                    }
                }

            }
            // Levels 0 to 2 treat too few ten-flowers as a wrong answer. The flowers are parented
            // to the thousand object so one tween moves the whole group to (-4.45, -4.7).
            if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
            {
                for (int i = 0; i < m_tenFlowerList.Count; i++)
                {
                    iTween.ScaleTo(m_tenFlowerList[i], iTween.Hash("x", 0.1f,
                                                                    "y", 0.1f,
                                                                    "time", 0.5f,
                                                                    "easeType", "linear"));
                    // SetParent keeps world position by default, so each flower stays put and then
                    // follows its parent's tween.
                    m_tenFlowerList[i].transform.SetParent(m_thousandPetals.transform);
                }
                iTween.MoveTo(m_thousandPetals, iTween.Hash("x", -4.45f,
                                                            "y", -4.7f,
                                                            "time", 0.5f,
                                                            "easeType", "linear"));
                yield return new WaitForSeconds(0.5f);
                // Once the group has moved, the rabbit ground and every arrow are removed before
                // the result is reported.
                Destroy(m_rabbitGround);
                for (int i = 0; i < m_arrowList.Count;i++)
                {
                    Destroy(m_arrowList[i]);
                }
                Destroy(m_thousandArrowFromTen);
                Destroy(m_thousandArrowFromHundred);
                Destroy(m_hundredArrow);
                Destroy(m_tenArrow);
                Destroy(m_oneArrow);
                // Setting this false makes Finish take its failure path.
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(-5f, 0f, 0f);
                Finish();
            }
            else if (m_currentLevel == 3)
            {
                // Level 3 undoes the move without calling Finish. Each flower tweens to a saved
                // position and scale, pairing flower Count - 1 - i with saved entry i as the
                // outward move did.
                for (int i = 0; i < m_tenFlowerList.Count; i++)
                {
                    iTween.MoveTo(m_tenFlowerList[m_tenFlowerList.Count - 1 - i], iTween.Hash("x", m_tempOnePetalPos[i].x,
                                                                                              "y", m_tempOnePetalPos[i].y,
                                                                                              "time", 0.5f,
                                                                                              "easeType", "linear"));
                    iTween.ScaleTo(m_tenFlowerList[i], iTween.Hash("x", m_tempOnePetalScale[i].x,
                                                                   "y", m_tempOnePetalScale[i].y,
                                                                   "time", 0.5f,
                                                                   "easeType", "linear"));
                }
                // On this path the flowers were never parented to the object, so destroying it
                // leaves them in m_tenFlowerList.
                Destroy(m_thousandPetals);
            }
        }
    }
    #endregion
    #region ---Start a new test. The TestNumber is different everytime///---
    /// <summary>
    /// Tears down everything the previous test built, then rebuilds. Each list is destroyed element
    /// by element before Clear, because Clear alone drops the references and leaves the GameObjects
    /// in the scene.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_greenGround);
        Destroy(m_rabbitGround);
        Destroy(m_randomNum);
        Destroy(m_thousandArrowFromTen);
        Destroy(m_thousandArrowFromHundred);
        Destroy(m_hundredArrow);
        Destroy(m_tenArrow);
        Destroy(m_oneArrow);
        Destroy(m_figureButton);
        // Unity's bool conversion is false for a destroyed or unassigned object, so a regroup
        // object left by TenToThousand is destroyed only when present.
        if (m_thousandPetals)
        {
            Destroy(m_thousandPetals);
        }
        for (int i = 0; i < m_thousandFlowersList.Count; i++)
        {
            Destroy(m_thousandFlowersList[i]);
        }
        for (int i = 0; i < m_hundredFlowersList.Count; i++)
        {
            Destroy(m_hundredFlowersList[i]);
        }
        for (int i = 0; i < m_tenFlowerList.Count; i++)
        {
            Destroy(m_tenFlowerList[i]);
        }
        for (int i = 0; i < m_onePetalList.Count; i++)
        {
            Destroy(m_onePetalList[i]);
        }
        for (int i = 0; i < m_arrowList.Count; i++)
        {
            Destroy(m_arrowList[i]);
        }
        m_thousandFlowersList.Clear();
        m_hundredFlowersList.Clear();
        m_tenFlowerList.Clear();
        m_onePetalList.Clear();
        m_arrowList.Clear();


        // The UI is rebuilt after every list is emptied, and the animation flags, index and click
        // counter are reset after it.
        BuildSectionUI();
        m_duringAnimation = false;
        m_controlRodo = false;
        m_tempIndex = 0;
        m_figureClickNum = 0;
    }
    #endregion

    #region ---Use this to update the player if the answer is incorrect///---
    /// <summary>
    /// Declared without override or new, so it hides the base member of this name; calls made from
    /// this class still reach the base version.
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    #endregion

    /// <summary>
    /// Chooses the outcome from m_currentTestIsCorrect, which the caller must set first.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect == true)
        {
            m_currentTest++;
            // The float cast avoids integer division: test 3 of 10 gives 0.3 instead of 0, and
            // that fraction is passed to the status bar.
            float ease = (float)m_currentTest / m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(ease);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Calls base.OnTestFinished after one second. As a coroutine, it must be started with
    /// StartCoroutine for the wait to happen.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        base.OnTestFinished();
    }
}
