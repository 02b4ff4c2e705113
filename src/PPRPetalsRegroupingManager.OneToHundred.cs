/*
 * Gathers single petals into a new hundred-flower and lays all hundred-flowers out in a grid. With
 * at least 100 single petals, it spawns a flower, tweens a block of 100 petals into its 100 slots,
 * destroys them, re-lays and rescales the flower list, switches the flower to its filled look and
 * refreshes the two count labels. With fewer than 100, it spawns a flower the same way, tweens
 * every petal into its slots and blinks red markers on the empty ones. After that, from level 2 up
 * it returns the petals and discards the flower; below that it drops the flower with the petals
 * attached and ends the round through Finish. The shared fields m_duringAnimation, m_testEnded and
 * m_controlRodo decide in the tail whether control is handed back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class PPRPetalsRegroupingManager : SectionManager {

    /// <summary>
    /// Runs as a Unity coroutine, so each yield pauses it for the given seconds while the iTween
    /// moves started before the wait keep playing. It expects m_saveHundredNum to have an entry at
    /// m_currentTest. It also expects the flower prefab to have Colour, Colour1, Sprig and Red
    /// children, with slot children under Flower0 to Flower9 found by name.
    /// </summary>
    IEnumerator OneToHundred()
    {

        // The 100-petal threshold chooses between a real regroup, which consumes exactly 100
        // petals, and a trial fill, which shows how many slots would stay empty.
        if (m_onePetalList.Count >= 100)
        {
            // The flower is spawned with the prefab's own transform, and its position is set
            // further down from its index in the list.
            m_hundredPetals = Instantiate(m_hundredPetalsPrefab);
            // The first flower of all starts at scale 0.21. Later ones copy the first flower's
            // scale so they match the current grid density.
            if (m_hundredFlowersList.Count == 0)
            {
                m_hundredPetals.transform.localScale = new Vector3(0.21f, 0.21f, 1f);
            }
            else
            {
                m_hundredPetals.transform.localScale = m_hundredFlowersList[0].transform.localScale;
            }

            // The flower is added before it is positioned, so its grid index is Count - 1, and
            // that value drives every branch below.
            m_hundredFlowersList.Add(m_hundredPetals);

            if (m_hundredFlowersList.Count != 0)
            {
                // When the saved number for the current test is 10 or less, flowers stack in two
                // columns whatever their index. Otherwise the 20-per-block layout below applies.
                if (m_saveHundredNum[m_currentTest] <= 10)
                {
                    if(m_hundredFlowersList.Count - 1 == 0)
                    {
                        // Index 0 goes to the top-left spot (-2.3, 3.5), which is also what the
                        // general formula gives for row 0, since 4 - 0 - 0.5 = 3.5.
                        m_hundredPetals.transform.position = new Vector3(-2.3f, 3.5f, 0f);
                    }
                    else if ((m_hundredFlowersList.Count - 1) % 2 != 0)  //2,4,6
                    {
                        // Odd indices go in the right column. x steps one renderer width to the
                        // right, and y drops one renderer height per pair, so index 3 lands at
                        // (-2.3 + w, 3.5 - h).
                        m_hundredPetals.transform.position = new Vector3(-2.3f + (m_hundredFlowersList.Count - 1) % 2 * m_hundredPetals.GetComponent<Renderer>().bounds.size.x, 4f - ((m_hundredFlowersList.Count - 1) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    else if ((m_hundredFlowersList.Count - 1) % 2 == 0)
                    {
                        // Even indices stay at x = -2.3. Index 4 sits two heights below the top,
                        // at (-2.3, 3.5 - 2h).
                        m_hundredPetals.transform.position = new Vector3(-2.3f, 4f - ((m_hundredFlowersList.Count - 1) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if (m_hundredFlowersList.Count - 1 < 20)
                {
                    // Indices 0 to 19 form the first block: two columns and ten rows, using the
                    // same formulas as the two-column stack.
                    if ((m_hundredFlowersList.Count - 1) % 2 != 0)  //2,4,6
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f + (m_hundredFlowersList.Count - 1) % 2 * m_hundredPetals.GetComponent<Renderer>().bounds.size.x, 4f - ((m_hundredFlowersList.Count - 1) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    else if ((m_hundredFlowersList.Count - 1) % 2 == 0)
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f, 4f - ((m_hundredFlowersList.Count - 1) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if (m_hundredFlowersList.Count - 1 < 40)
                {
                    // Indices 20 to 39 fill columns 2 and 3 from the top again. (n - 20) % 2 + 2
                    // picks the column and (n - 20) / 2 the row, so n = 25 lands at (-2.3 + 3w,
                    // 3.5 - 2h).
                    if ((m_hundredFlowersList.Count - 1) % 2 != 0)
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f + ((m_hundredFlowersList.Count - 1 - 20) % 2 + 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.x, 4f - ((m_hundredFlowersList.Count - 1 - 20) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    else if ((m_hundredFlowersList.Count - 1) % 2 == 0)
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f + 2 * m_hundredPetals.GetComponent<Renderer>().bounds.size.x, 4f - ((m_hundredFlowersList.Count - 1 - 20) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if (m_hundredFlowersList.Count - 1 < 60)
                {
                    // Indices 40 to 59 return to columns 0 and 1 but start at row 10, because the
                    // row is still (n - 20) / 2. For example, n = 40 gives row 10.
                    if ((m_hundredFlowersList.Count - 1) % 2 != 0)
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f + (m_hundredFlowersList.Count - 1) % 2 * m_hundredPetals.GetComponent<Renderer>().bounds.size.x, 4f - ((m_hundredFlowersList.Count - 1 - 20) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    else if ((m_hundredFlowersList.Count - 1) % 2 == 0)
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f, 4f - ((m_hundredFlowersList.Count - 1 - 20) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if (m_hundredFlowersList.Count - 1 < 80)
                {
                    // Indices 60 to 79 use columns 2 and 3 from row 10, with the row taken as (n -
                    // 40) / 2. For example, n = 61 gives column 3, row 10.
                    if ((m_hundredFlowersList.Count - 1) % 2 != 0)
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f + ((m_hundredFlowersList.Count - 1 - 20) % 2 + 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.x, 4f - ((m_hundredFlowersList.Count - 1 - 40) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    else if ((m_hundredFlowersList.Count - 1) % 2 == 0)
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f + 2 * m_hundredPetals.GetComponent<Renderer>().bounds.size.x, 4f - ((m_hundredFlowersList.Count - 1 - 40) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
            }
            else
            {
                m_hundredPetals.transform.position = new Vector3(-2.3f, 3.5f, 0f);
            }


            // Before the petals arrive, the Sprig is drawn above the flower body (sorting 2 over
            // -1) and Colour1 is hidden. Colour1 is switched on only after the petals are
            // consumed.
            m_hundredPetals.transform.Find("Colour1").gameObject.SetActive(false);
            m_hundredPetals.GetComponent<SpriteRenderer>().sortingOrder = -1;
            m_hundredPetals.transform.Find("Sprig").gameObject.SetActive(true);
            m_hundredPetals.transform.Find("Sprig").GetComponent<SpriteRenderer>().sortingOrder = 2;

            // temp becomes the index of the first petal whose Red child is active, or 0 if no
            // petal has one. The block of 100 then starts there.
            int temp = 0;
            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                if (m_onePetalList[i].transform.Find("Red").gameObject.activeSelf)
                {
                    temp = i;
                    break;
                }
            }


            // The block starting at temp is used only if 100 petals exist from that index on.
            // Otherwise the code falls back to the first 100 petals.
            if (temp + 100 <= m_onePetalList.Count)
            {
                // Walks slots k = i - temp from 0 to 99 and picks petals in reverse (index 100 +
                // 2*temp - 1 - i), so the block's last petal fills slot 0. With temp = 5, slot 0
                // gets petal 104 and slot 99 gets petal 5.
                for (int i = temp; i < 100 + temp; i++)
                {
                    // Slot k is the child Colour/Flower{k/10}/{k%10}, so k = 37 is Flower3/7. The
                    // petal moves to that slot's world x and y over 0.5 s.
                    iTween.MoveTo(m_onePetalList[100 + (2 * temp) - 1 - i], iTween.Hash("x", m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour").Find("Flower" + ((i - temp) / 10).ToString()).Find(((i - temp) % 10).ToString()).position.x, "y", m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour").Find("Flower" + ((i - temp) / 10).ToString()).Find(((i - temp) % 10).ToString()).position.y, "time", 0.5f, "easeType", "linear"));
                    // Rotation targets the slot's world z angle so the petal lines up with the
                    // slot's drawn orientation.
                    iTween.RotateTo(m_onePetalList[100 + (2 * temp) - 1 - i], iTween.Hash("z", m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour").Find("Flower" + ((i - temp) / 10).ToString()).Find(((i - temp) % 10).ToString()).eulerAngles.z, "time", 0.5f, "easeType", "linear"));
                    // On each axis, the target scale is the product of three local scales: the
                    // slot's, its Flower group's and the flower root's.
                    iTween.ScaleTo(m_onePetalList[100 + (2 * temp) - 1 - i], iTween.Hash("x", m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour").Find("Flower" + ((i - temp) / 10).ToString()).Find(((i - temp) % 10).ToString()).localScale.x * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.localScale.x * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour").Find("Flower" + ((i - temp) / 10).ToString()).localScale.x, "y", m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour").Find("Flower" + ((i - temp) / 10).ToString()).Find(((i - temp) % 10).ToString()).localScale.y * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.localScale.y * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour").Find("Flower" + ((i - temp) / 10).ToString()).localScale.y, "time", 0.5f, "easeType", "linear"));

                    // A 0.05 s pause before slots 10, 20 and so on up to 90 launches the petals
                    // one group of ten at a time. Slot 0 starts with no pause, so there are nine
                    // pauses in all.
                    if ((i - temp) % 10 == 0 && (i - temp) != 0)
                    {
                        yield return new WaitForSeconds(0.05f);
                    }
                }
                // The 0.6 s wait outlasts the 0.5 s tweens, so the petals are in place before they
                // are removed.
                yield return new WaitForSeconds(0.6f);
                for (int i = temp; i < 100 + temp; i++)
                {
                    // Each removal shifts the next petal of the block down to index temp, so
                    // removing at temp 100 times clears exactly the block. Unity's Destroy takes
                    // effect at frame end, while the list shrinks immediately.
                    Destroy(m_onePetalList[temp]);
                    m_onePetalList.Remove(m_onePetalList[temp]);
                }
            }
            else
            {
                // The fallback maps petal 99 - i to slot i, consuming petals 0 to 99, with the
                // same tween targets and ten-at-a-time pauses.
                for (int i = 0; i < 100; i++)
                {
                    iTween.MoveTo(m_onePetalList[99 - i], iTween.Hash("x", m_hundredPetals.transform.Find("Colour").Find("Flower" + ((i / 10).ToString())).Find((i % 10).ToString()).position.x, "y", m_hundredPetals.transform.Find("Colour").Find("Flower" + ((i / 10).ToString())).Find((i % 10).ToString()).position.y, "time", 0.5f, "easeType", "linear"));
                    iTween.RotateTo(m_onePetalList[99 - i], iTween.Hash("z", m_hundredPetals.transform.Find("Colour").Find("Flower" + ((i / 10).ToString())).Find((i % 10).ToString()).eulerAngles.z, "time", 0.5f, "easeType", "linear"));
                    iTween.ScaleTo(m_onePetalList[99 - i], iTween.Hash("x", m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour").Find("Flower" + ((i / 10).ToString())).Find((i % 10).ToString()).localScale.x * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.localScale.x * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour").Find("Flower" + ((i / 10).ToString())).localScale.x, "y", m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour").Find("Flower" + ((i / 10).ToString())).Find((i % 10).ToString()).localScale.y * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.localScale.y * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour").Find("Flower" + ((i / 10).ToString())).localScale.y, "time", 0.5f, "easeType", "linear"));

                    if (i % 10 == 0 && i != 0)
                    {
                        yield return new WaitForSeconds(0.05f);
                    }
                }
                yield return new WaitForSeconds(0.6f);
                // The fallback waits the same 0.6 s before removal as the main path.
                for (int i = 0; i < 100; i++)
                {
                    // The same shifting removal, done at index 0, clears the first 100 petals of
                    // the list.
                    Destroy(m_onePetalList[0]);
                    m_onePetalList.Remove(m_onePetalList[0]);
                }
            }

            bool m_flag = false;
            // Reaching 11 or 41 flowers (an index of 10 or 40) changes the grid density, so every
            // existing flower is re-laid and shrunk.
            if (m_hundredFlowersList.Count - 1 == 10 || m_hundredFlowersList.Count - 1 == 40)
            {
                m_flag = true;
            }
            if (m_flag)
            {

                // Positions follow the same four 20-flower blocks used for placement, sized by the
                // first flower's renderer bounds. Flower 0 always lands at (-2.3, 3.5) because its
                // row term is zero.
                for (int i = 0; i < m_hundredFlowersList.Count; i++)
                {
                    if (i < 20)
                    {
                        if (i % 2 != 0)
                        {
                            iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", -2.3f + i % 2 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, "y", 4f - ((i) / 2) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, "time", 0.5f, "easeType", "linear"));

                        }
                        else if (i % 2 == 0)
                        {
                            iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", -2.3f, "y", 4f - ((i) / 2) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, "time", 0.5f, "easeType", "linear"));
                        }
                    }
                    else if (i < 40)
                    {
                        if (i % 2 != 0)
                        {
                            // Flowers 20 to 39 go to columns 2 and 3. For example, i = 23 goes to
                            // column 3, row 1.
                            iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", -2.3f + ((i - 20) % 2 + 2) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, "y", 4f - ((i - 20) / 2) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, "time", 0.5f, "easeType", "linear"));

                        }
                        else if (i % 2 == 0)
                        {
                            iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", -2.3f + 2 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, "y", 4f - ((i - 20) / 2) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, "time", 0.5f, "easeType", "linear"));
                        }
                    }
                    else if (i < 60)
                    {
                        if (i % 2 != 0)
                        {
                            // Flowers 40 to 59 go to columns 0 and 1 from row 10 down.
                            iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", -2.3f + (i) % 2 * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, "y", 4f - ((i - 20) / 2) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, "time", 0.5f, "easeType", "linear"));

                        }
                        else if (i % 2 == 0)
                        {
                            iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", -2.3f, "y", 4f - ((i - 20) / 2) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, "time", 0.5f, "easeType", "linear"));
                        }
                    }
                    else if (i < 80)
                    {
                        if (i % 2 != 0)
                        {
                            // Flowers 60 to 79 go to columns 2 and 3 from row 10 down.
                            iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", -2.3f + ((i - 20) % 2 + 2) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, "y", 4f - ((i - 40) / 2) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, "time", 0.5f, "easeType", "linear"));

                        }
                        else if (i % 2 == 0)
                        {
                            iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", -2.3f + (2) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, "y", 4f - ((i - 40) / 2) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.5f, "time", 0.5f, "easeType", "linear"));
                        }
                    }

                    // At 11 flowers the scale snaps to 0.1, and at 41 it snaps to 0.05. The scale
                    // change is immediate, while the moves are tweened.
                    if(m_hundredFlowersList.Count - 1 == 10)
                    {
                        m_hundredFlowersList[i].transform.localScale = new Vector3(0.1f, 0.1f, 1f);
                    }
                    else
                    {
                        m_hundredFlowersList[i].transform.localScale = new Vector3(0.05f, 0.05f, 1f);
                    }

                }
            }

            // These are the step sizes for the final layout. They are measured from the first
            // flower and converted to the size it will have after the ScaleTo calls below. The
            // vertical step, m_tenFlowerWidth, comes from bounds.size.y, and the horizontal step,
            // m_tenFlowerHeight, comes from bounds.size.x.
            float m_tenFlowerWidth = 0f;
            float m_tenFlowerHeight = 0f;
            if (m_hundredFlowersList.Count <= 10)
            {
                // The exact float tests match scales assigned from the 0.1f and 0.05f literals
                // used in this method. Any other scale is treated as already being the 0.21
                // target.
                if (m_hundredFlowersList[0].transform.localScale.x == 0.1f)
                {
                    // Converts to the 0.21 target scale: a bounds height of 0.5 at scale 0.1
                    // becomes a step of 0.5 * 0.21 / 0.1 = 1.05.
                    m_tenFlowerWidth = m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y * 0.21f / 0.1f;
                    m_tenFlowerHeight = m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x * 0.21f / 0.1f;
                }
                else if (m_hundredFlowersList[0].transform.localScale.x == 0.05f)
                {
                    // From scale 0.05 the factor is 4.2, so 0.25 becomes 1.05.
                    m_tenFlowerWidth = m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y * 0.21f / 0.05f;
                    m_tenFlowerHeight = m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x * 0.21f / 0.05f;
                }
                else
                {
                    m_tenFlowerWidth = m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y;
                    m_tenFlowerHeight = m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x;
                }
                
            }
            else
            {
                // Above 10 flowers the target scale is 0.1, so a flower measured at 0.05 has its
                // size doubled, turning 0.4 into 0.8.
                if ((m_hundredFlowersList.Count > 10) && (m_hundredFlowersList[0].transform.localScale.x != 0.1f))
                {
                    m_tenFlowerWidth = m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y * 0.1f / 0.05f;
                    m_tenFlowerHeight = m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x * 0.1f / 0.05f;
                }
                else
                {
                    // A flower already at 0.1 is measured as it is, with no conversion.
                    m_tenFlowerWidth = m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y;
                    m_tenFlowerHeight = m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x;
                }      
            }


            // With up to 10 flowers, the layout is two columns at scale 0.21, with flower 0 pinned
            // at (-2.3, 3.5).
            if (m_hundredFlowersList.Count <= 10)
            {
                for (int i = 0; i < m_hundredFlowersList.Count; i++)
                {
                    if (i == 0)
                    {
                        iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", -2.3f, "y", 3.5f, "time", 0.5f, "easeType", "linear"));
                    }
                    else if (i % 2 != 0)
                    {
                        // Odd flowers go one horizontal step to the right. Each pair drops by one
                        // vertical step.
                        iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", -2.3f + i % 2 * m_tenFlowerHeight, "y", 4f - ((i) / 2) * m_tenFlowerWidth - 0.5f, "time", 0.5f, "easeType", "linear"));

                    }
                    else if (i % 2 == 0)
                    {
                        iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", -2.3f, "y", 4f - ((i) / 2) * m_tenFlowerWidth - 0.5f, "time", 0.5f, "easeType", "linear"));
                    }

                    // Every flower, including the new one, grows or shrinks to 0.21 over the same
                    // 0.5 s as the move.
                    iTween.ScaleTo(m_hundredFlowersList[i], iTween.Hash("x", 0.21f, "y", 0.21f, "time", 0.5f, "easeType", "linear"));
                }
            }
            else if(m_hundredFlowersList.Count <= 40)
            {
                // With 11 to 40 flowers, the two top 20-flower blocks are used at scale 0.1. Above
                // 40 flowers this step starts no tween, and any 0.05 scale set earlier stays.
                for (int i = 0; i < m_hundredFlowersList.Count; i++)
                {
                    if (i < 20)
                    {
                        if (i % 2 != 0)
                        {
                            iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", -2.3f + (i) % 2 * m_tenFlowerHeight, "y", 4f - ((i) / 2) * m_tenFlowerWidth - 0.5f, "time", 0.5f, "easeType", "linear"));
                        }
                        else if (i % 2 == 0)
                        {
                            iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", -2.3f, "y", 4f - ((i) / 2) * m_tenFlowerWidth - 0.5f, "time", 0.5f, "easeType", "linear"));
                        }
                    }
                    else if (i < 40)
                    {
                        if (i % 2 != 0)
                        {
                            // Flowers from 20 onward go to columns 2 and 3, using the same column
                            // and row rules as the placement above.
                            iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", -2.3f + ((i - 20) % 2 + 2) * m_tenFlowerHeight, "y", 4f - ((i - 20) / 2) * m_tenFlowerWidth - 0.5f, "time", 0.5f, "easeType", "linear"));

                        }
                        else if (i % 2 == 0)
                        {
                            iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", -2.3f + 2 * m_tenFlowerHeight, "y", 4f - ((i - 20) / 2) * m_tenFlowerWidth - 0.5f, "time", 0.5f, "easeType", "linear"));
                        }
                    }
                    iTween.ScaleTo(m_hundredFlowersList[i], iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f, "easeType", "linear"));
                }
            }
            // After the regroup the flower switches to its filled look: Colour1 is drawn on top,
            // the Sprig goes behind, and the petal slots under Colour are hidden.
            m_hundredPetals.transform.Find("Sprig").GetComponent<SpriteRenderer>().sortingOrder = -1;

            m_hundredPetals.transform.Find("Colour1").GetComponent<SpriteRenderer>().sortingOrder = 2;
            m_hundredPetals.transform.Find("Colour1").gameObject.SetActive(true);
            for (int j = 0; j < 10; j++)
            {
                m_hundredPetals.transform.Find("Colour").gameObject.SetActive(false);
            }
            // The labels read the list counts after removal. For example, 130 petals and 2 flowers
            // before this call show 30 and 3.
            m_greenGround.transform.Find("One").GetComponent<TextMesh>().text = m_onePetalList.Count.ToString();
            m_greenGround.transform.Find("Hundred").GetComponent<TextMesh>().text = m_hundredFlowersList.Count.ToString();
            // The busy flag is cleared here and again in the shared tail below.
            m_duringAnimation = false;
        }
        else
        {
            // This trial path spawns and places the flower exactly as the regroup path does. From
            // level 2 up, the flower is destroyed again afterwards.
            m_hundredPetals = Instantiate(m_hundredPetalsPrefab);
            if (m_hundredFlowersList.Count == 0)
            {
                m_hundredPetals.transform.localScale = new Vector3(0.21f, 0.21f, 1f);
            }
            else
            {
                m_hundredPetals.transform.localScale = m_hundredFlowersList[0].transform.localScale;
            }

            m_hundredFlowersList.Add(m_hundredPetals);

            if (m_hundredFlowersList.Count != 0)
            {
                // The placement rules here are identical to the regroup path: two columns for
                // small targets, then four 20-flower blocks.
                if (m_saveHundredNum[m_currentTest] <= 10)
                {
                    if (m_hundredFlowersList.Count - 1 == 0)
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f, 3.5f, 0f);
                    }
                    else if ((m_hundredFlowersList.Count - 1) % 2 != 0)  //2,4,6
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f + (m_hundredFlowersList.Count - 1) % 2 * m_hundredPetals.GetComponent<Renderer>().bounds.size.x, 4f - ((m_hundredFlowersList.Count - 1) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    else if ((m_hundredFlowersList.Count - 1) % 2 == 0)
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f, 4f - ((m_hundredFlowersList.Count - 1) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if(m_hundredFlowersList.Count - 1 < 20)
                {
                    if ((m_hundredFlowersList.Count - 1) % 2 != 0)  //2,4,6
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f + (m_hundredFlowersList.Count - 1) % 2 * m_hundredPetals.GetComponent<Renderer>().bounds.size.x, 4f - ((m_hundredFlowersList.Count - 1) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    else if ((m_hundredFlowersList.Count - 1) % 2 == 0)
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f, 4f - ((m_hundredFlowersList.Count - 1) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if (m_hundredFlowersList.Count - 1 < 40)
                {
                    if ((m_hundredFlowersList.Count - 1) % 2 != 0)
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f + ((m_hundredFlowersList.Count - 1 - 20) % 2 + 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.x, 4f - ((m_hundredFlowersList.Count - 1 - 20) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    else if ((m_hundredFlowersList.Count - 1) % 2 == 0)
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f + 2 * m_hundredPetals.GetComponent<Renderer>().bounds.size.x, 4f - ((m_hundredFlowersList.Count - 1 - 20) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if (m_hundredFlowersList.Count - 1 < 60)
                {
                    if ((m_hundredFlowersList.Count - 1) % 2 != 0)
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f + (m_hundredFlowersList.Count - 1) % 2 * m_hundredPetals.GetComponent<Renderer>().bounds.size.x, 4f - ((m_hundredFlowersList.Count - 1 - 20) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    else if ((m_hundredFlowersList.Count - 1) % 2 == 0)
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f, 4f - ((m_hundredFlowersList.Count - 1 - 20) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
                else if (m_hundredFlowersList.Count - 1 < 80)
                {
                    if ((m_hundredFlowersList.Count - 1) % 2 != 0)
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f + ((m_hundredFlowersList.Count - 1 - 20) % 2 + 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.x, 4f - ((m_hundredFlowersList.Count - 1 - 40) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                    else if ((m_hundredFlowersList.Count - 1) % 2 == 0)
                    {
                        m_hundredPetals.transform.position = new Vector3(-2.3f + 2 * m_hundredPetals.GetComponent<Renderer>().bounds.size.x, 4f - ((m_hundredFlowersList.Count - 1 - 40) / 2) * m_hundredPetals.GetComponent<Renderer>().bounds.size.y - 0.5f, 0f);
                    }
                }
            }
            else
            {
                m_hundredPetals.transform.position = new Vector3(-2.3f, 3.5f, 0f);
            }


            // The Sprig is shown on top and the base sprite is enabled, so the empty slots stay
            // visible while the petals fill them.
            m_hundredPetals.transform.Find("Sprig").gameObject.SetActive(true);
            m_hundredPetals.transform.Find("Sprig").GetComponent<SpriteRenderer>().sortingOrder = 2;
            m_hundredPetals.transform.Find("Colour1").gameObject.SetActive(false);
            m_hundredPetals.GetComponent<SpriteRenderer>().enabled = true;
            // Each petal's world position, local Euler angles and local scale are saved by list
            // index. From level 2 up, the petals are tweened back to these values once the
            // shortfall has been shown.
            Vector3[] m_tempOnePetalPos = new Vector3[m_onePetalList.Count];
            Vector3[] m_tempOnePetalEul = new Vector3[m_onePetalList.Count];
            Vector3[] m_tempOnePetalScale = new Vector3[m_onePetalList.Count];
            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                m_tempOnePetalPos[i] = m_onePetalList[i].transform.position;
                m_tempOnePetalEul[i] = m_onePetalList[i].transform.localEulerAngles;
                m_tempOnePetalScale[i] = m_onePetalList[i].transform.localScale;
            }

            // Fills slots 0 to Count - 1, last petal first, pausing 0.01 s per petal. With 73
            // petals, slot 0 gets petal 72 and slots 73 to 99 stay empty.
            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                iTween.MoveTo(m_onePetalList[m_onePetalList.Count - 1 - i], iTween.Hash("x", m_hundredPetals.transform.Find("Colour").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).position.x, "y", m_hundredPetals.transform.Find("Colour").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).position.y, "time", 0.5f, "easeType", "linear"));
                iTween.RotateTo(m_onePetalList[m_onePetalList.Count - 1 - i], iTween.Hash("z", m_hundredPetals.transform.Find("Colour").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).eulerAngles.z, "time", 0.5f, "easeType", "linear"));
                // The target scale is built the same way as in the regroup path: slot scale times
                // Flower group scale times flower root scale.
                iTween.ScaleTo(m_onePetalList[m_onePetalList.Count - 1 - i], iTween.Hash("x", m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).localScale.x * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.localScale.x * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour").Find("Flower" + (i / 10).ToString()).localScale.x, "y", m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour").Find("Flower" + (i / 10).ToString()).Find((i % 10).ToString()).localScale.y * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.localScale.y * m_hundredFlowersList[m_hundredFlowersList.Count - 1].transform.Find("Colour").Find("Flower" + (i / 10).ToString()).localScale.y, "time", 0.5f, "easeType", "linear"));

                yield return new WaitForSeconds(0.01f);
            }

            
            // On levels below 2 the round ends after the blink, so the ground, all arrows and the
            // number object are hidden, and m_controlArrow is set.
            if (m_currentLevel < 2)
            {
                m_rabbitGround.SetActive(false);
                m_hundredArrow.SetActive(false);
                m_oneArrow.SetActive(false);
                m_tenArrow.SetActive(false);
                m_thousandArrowFromHundred.SetActive(false);
                m_thousandArrowFromTen.SetActive(false);
                m_randomNum.SetActive(false);
                m_controlArrow = true;
                // Level 1 also destroys its arrow objects and sets the player's BoxCollider2D to a
                // fixed size and offset.
                if (m_currentLevel == 1)
                {
                    for (int i = 0; i < m_arrowList.Count; i++)
                    {
                        Destroy(m_arrowList[i]);
                    }
                    p_player.GetComponent<BoxCollider2D>().size = new Vector2(1.18f, 2.97f);
                    p_player.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0.05f);
                }
            }

            // The wait lets the last 0.5 s tweens finish before the blinking starts.
            yield return new WaitForSeconds(0.5f);

            // The red markers on the unfilled slots, Count to 99, blink on and off three times,
            // 0.1 s apart. With 73 petals that is 27 markers. With 0 petals all 100 blink.
            for (int j = m_onePetalList.Count; j < 100; j++)
            {
                m_hundredPetals.transform.Find("Red").Find("Flower" + (j / 10).ToString()).Find((j % 10).ToString()).gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.1f);
            for (int j = m_onePetalList.Count; j < 100; j++)
            {

                m_hundredPetals.transform.Find("Red").Find("Flower" + (j / 10).ToString()).Find((j % 10).ToString()).gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.1f);
            for (int j = m_onePetalList.Count; j < 100; j++)
            {

                m_hundredPetals.transform.Find("Red").Find("Flower" + (j / 10).ToString()).Find((j % 10).ToString()).gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.1f);
            for (int j = m_onePetalList.Count; j < 100; j++)
            {

                m_hundredPetals.transform.Find("Red").Find("Flower" + (j / 10).ToString()).Find((j % 10).ToString()).gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.1f);
            for (int j = m_onePetalList.Count; j < 100; j++)
            {

                m_hundredPetals.transform.Find("Red").Find("Flower" + (j / 10).ToString()).Find((j % 10).ToString()).gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.1f);
            for (int j = m_onePetalList.Count; j < 100; j++)
            {

                m_hundredPetals.transform.Find("Red").Find("Flower" + (j / 10).ToString()).Find((j % 10).ToString()).gameObject.SetActive(false);
            }


            // From level 2 up the attempt is undone. Each petal returns to its saved position, z
            // angle and scale, which works because the list order has not changed since the save.
            if (m_currentLevel > 1)
            {
                for (int i = 0; i < m_onePetalList.Count; i++)
                {
                    iTween.MoveTo(m_onePetalList[i], iTween.Hash("x", m_tempOnePetalPos[i].x, "y", m_tempOnePetalPos[i].y, "time", 0.5f, "easeType", "linear"));
                    iTween.RotateTo(m_onePetalList[i], iTween.Hash("z",m_tempOnePetalEul[i].z, "time", 0.5f, "easeType", "linear"));
                    iTween.ScaleTo(m_onePetalList[i], iTween.Hash("x", m_tempOnePetalScale[i].x, "y", m_tempOnePetalScale[i].y, "time", 0.5f, "easeType", "linear"));

                }

                // The new flower is destroyed and its entry, the last one added, is removed from
                // the list, so the flower count is back to where it started.
                Destroy(m_hundredPetals);
                m_hundredFlowersList.Remove(m_hundredFlowersList[m_hundredFlowersList.Count - 1]);

                // The wait lets the 0.5 s return tweens finish before the busy flag is cleared.
                yield return new WaitForSeconds(0.5f);


                m_duringAnimation = false;
            }
            else
            {
                // Below level 2 the petals are parented to the flower, so the 1 s drop to y =
                // -5.25 carries them along.
                for (int i = 0; i < m_onePetalList.Count; i++)
                {

                    m_onePetalList[i].transform.SetParent(m_hundredPetals.transform);

                }

                iTween.MoveTo(m_hundredPetals, iTween.Hash("y", -5.25f, "time", 1f, "easeType", "linear"));
                yield return new WaitForSeconds(1f);

                // m_testEnded marks the round as finished, which stops the tail below from handing
                // control back.
                m_testEnded = true;
                // The round is scored as not correct, and the beacon is placed 0.15 to the right
                // of the flower's final x before Finish runs.
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(m_hundredPetals.transform.position.x + 0.15f, 0f, 0f);
                Finish();
            }

        }

        // Both paths reach this shared tail. After 0.5 s, control is handed back unless the round
        // has ended.
        yield return new WaitForSeconds(0.5f);
        // On level 1, control returns only while m_tempIndex is below the arrow count. On every
        // other level this test always passes.
        if ((m_currentLevel == 1 && m_tempIndex < m_arrowList.Count) || m_currentLevel != 1)
        {
            if (!m_testEnded)
            {
                // Clearing both flags lets input and the next animation start again.
                m_controlRodo = false;
                m_duringAnimation = false;
            }
        }

        
    }
    
}
