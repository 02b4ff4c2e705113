/*
 * Runs one regrouping step of a place-value scene as a Unity coroutine, turning loose single
 * petals into a ten-petal flower. When at least ten petals are loose, the first ten fly into the
 * ten slots of a new flower, are destroyed, and the flower joins m_tenFlowerList. The flowers are
 * then laid out in columns of five, each flower gets a colour, and the two TextMesh counters are
 * refreshed. With fewer than ten petals, a preview flower is placed instead. The petals fly into
 * its slots, the empty slots blink, the petals return to where they were, and the preview is
 * destroyed, so neither list changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class PlaceValuePetalsRegroupingManager : SectionManager
{
    /// <summary>
    /// Does nothing until it is started as a coroutine, because its waits are WaitForSeconds
    /// yields. The prefab must have a FlowerBg child holding slots named "0" to "9", a YellowFlower
    /// child with a Renderer, and the colour children looked up below. m_greenGround must hold
    /// TextMesh children named One and Ten.
    /// </summary>
    IEnumerator OneToTen()
    {
        // Ten is the exchange rate. Only this branch changes m_onePetalList and m_tenFlowerList;
        // the else branch only animates and then restores everything.
        if (m_onePetalList.Count >= 10)
        {
            // m_tenPetals holds the new flower. Its position is set here, before the petals move,
            // because the petals fly to its slot positions.
            m_tenPetals = Instantiate(m_tenPetalsPrefab);

            // Placement uses columns of five. Count / 5 (integer division) picks the column and
            // Count % 5 picks the row. Cell width and height are the world bounds of the first
            // flower's YellowFlower renderer, and row 0 sits at y = 4 - 0.8 = 3.2. Block offsets
            // such as "- 2" columns and "+ 5" rows move later groups of ten below or beside
            // earlier ones. When Count is above 90, no branch matches and the flower keeps the
            // position Instantiate gave it.
            if (m_tenFlowerList.Count != 0)
            {
                if(m_tenFlowerList.Count <= 10)
                {
                    // Flowers at scale 0.3 use the x origin 2.5, other scales use 2.0. Example:
                    // with Count = 7 at scale 0.3, the column is 7 / 5 = 1 and the row is 7 % 5 =
                    // 2. The position is then (2.5 + w, 3.2 - 2h).
                    if (m_tenFlowerList[0].transform.localScale.x==0.3f)
                    {
                        m_tenPetals.transform.position = new Vector3(2.5f + m_tenFlowerList.Count / 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                          4f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                    }
                    else
                    {
                        m_tenPetals.transform.position = new Vector3(2.0f + (m_tenFlowerList.Count / 5 ) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                          4f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                    }
                }
                else if (m_tenFlowerList.Count <= 20)
                {
                    // Element 10 is the eleventh flower, which exists because Count is at least 11
                    // here. If it sits below y = 2, the second ten is stacked under the first, two
                    // columns back and five rows down. Example: Count = 12 gives column 12 / 5 - 2
                    // = 0 and row 2 + 5 = 7.
                    if (m_tenFlowerList[10].transform.position.y < 2f)
                    {
                        m_tenPetals.transform.position = new Vector3(2.0f + (m_tenFlowerList.Count / 5 - 2) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                          4f - (m_tenFlowerList.Count % 5+5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                    }
                    else
                    {
                        m_tenPetals.transform.position = new Vector3(2.0f + m_tenFlowerList.Count / 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                           4f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                    }
                    // A twentieth flower starts a third group, so this overrides the position just
                    // set. If the second group is stacked below, it goes to column 20 / 5 - 2 = 2,
                    // row 0. Otherwise it goes to column 0, row 5.
                    if (m_tenFlowerList.Count == 20)
                    {
                        if (m_tenFlowerList[10].transform.position.y < 2f)
                        {
                            m_tenPetals.transform.position = new Vector3(2.0f + (m_tenFlowerList.Count / 5 - 2) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                           4f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                        }
                        else
                        {
                            m_tenPetals.transform.position = new Vector3(2.0f + (m_tenFlowerList.Count / 5 - 4) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                          4f - (m_tenFlowerList.Count % 5+5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                        }
                    }
                }
                else if (m_tenFlowerList.Count <= 30)
                {
                    // For 21 to 30 flowers, the column is Count / 5 - 4 and the row is shifted
                    // down five. Example: Count = 27 gives column 1, row 2 + 5 = 7.
                    if (m_tenFlowerList[0].transform.localScale.x == 0.15f)
                    {
                        m_tenPetals.transform.position = new Vector3(2.0f + (m_tenFlowerList.Count / 5 - 4) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                        4f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                    }
                    else
                    {
                        m_tenPetals.transform.position = new Vector3(2.0f + (m_tenFlowerList.Count / 5 - 4) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                          4f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                    }
                }else if (m_tenFlowerList.Count <= 40)
                {
                    if (m_tenFlowerList[0].transform.localScale.x == 0.15f)
                    {
                        m_tenPetals.transform.position = new Vector3(2.0f + (m_tenFlowerList.Count / 5 - 4) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                       4f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                    }
                    else
                    {
                        m_tenPetals.transform.position = new Vector3(2.0f + (m_tenFlowerList.Count / 5 - 4) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                    4f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                    }
                    // The fortieth flower starts a new group at column 40 / 5 - 8 = 0, row 0 + 10
                    // = 10.
                    if (m_tenFlowerList.Count == 40)
                    {
                        m_tenPetals.transform.position = new Vector3(2.0f + (m_tenFlowerList.Count / 5 - 8) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                        4f - (m_tenFlowerList.Count % 5 + 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                    }
                  
                }
                else if(m_tenFlowerList.Count <= 50)
                { 
                    // For 41 to 50, the group sits ten rows down. Example: Count = 43 gives column
                    // 0, row 13.
                    m_tenPetals.transform.position = new Vector3(2.0f + (m_tenFlowerList.Count / 5 - 8) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                       4f - (m_tenFlowerList.Count % 5 + 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);

                }
                else if (m_tenFlowerList.Count <= 60)
                {
                    m_tenPetals.transform.position = new Vector3(2.0f + (m_tenFlowerList.Count / 5 - 8) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                       4f - (m_tenFlowerList.Count % 5 + 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);

                    if (m_tenFlowerList.Count == 60)
                    {
                        // The sixtieth flower goes to column 60 / 5 - 12 = 0, row 15. This
                        // replaces the position computed just above.
                        m_tenPetals.transform.position = new Vector3(2.0f + (m_tenFlowerList.Count / 5 - 12) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                       4f - (m_tenFlowerList.Count % 5 + 15) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                    }
                }
                else if (m_tenFlowerList.Count <= 70)
                {
                    m_tenPetals.transform.position = new Vector3(2.0f + (m_tenFlowerList.Count / 5 - 12) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                       4f - (m_tenFlowerList.Count % 5 + 15) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                }
                else if (m_tenFlowerList.Count <= 80)
                {
                    m_tenPetals.transform.position = new Vector3(2.0f + (m_tenFlowerList.Count / 5 - 12) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                       4f - (m_tenFlowerList.Count % 5 + 15) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);

                    if (m_tenFlowerList.Count == 80)
                    {
                        // The eightieth flower goes to column 80 / 5 - 16 = 0, row 20.
                        m_tenPetals.transform.position = new Vector3(2.0f + (m_tenFlowerList.Count / 5 - 16) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                      4f - (m_tenFlowerList.Count % 5 + 20) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                    }
                }
                else if (m_tenFlowerList.Count <= 90)
                {
                    // For 81 to 90, there is no row offset. Example: Count = 83 gives column 16 -
                    // 12 = 4, row 3.
                    m_tenPetals.transform.position = new Vector3(2.0f + (m_tenFlowerList.Count / 5 - 12) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                       4f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                }
            }
            else
            {
                // The first flower takes the fixed start (2.5, 3.2), which matches row 0 of the
                // 0.3-scale layout.
                m_tenPetals.transform.position = new Vector3(2.5f, 2.9f + 0.3f, 0);
            }

            // Only indices 0 to 9 are animated: those are the ten petals removed after the wait.
            // Petal i flies to slot child "i" and turns to that slot's z angle over 0.5 seconds.
            for (int i = 0; i < 10; i++)
            {
                iTween.MoveTo(m_onePetalList[i], iTween.Hash("x", m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).position.x,
                        "y", m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).position.y,
                        "time", 0.5f, "easeType", "linear"));
                iTween.RotateTo(m_onePetalList[i], iTween.Hash("z", m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).localEulerAngles.z,
                      "time", 0.5f, "easeType", "linear"));
            }

            // The first flower gets scale 0.3. Later flowers copy the first flower's scale, so a
            // new flower matches the current layout, whether large (0.3) or shrunk (0.15).
            if (m_tenFlowerList.Count == 0)
            {
                m_tenPetals.transform.localScale = new Vector3(0.3f, 0.3f, 1);
            }
            else
            {
                m_tenPetals.transform.localScale = m_tenFlowerList[0].transform.localScale;
            }

            if (m_tenFlowerList.Count == 0)
            {
                m_tenPetals.transform.localScale = new Vector3(0.3f, 0.3f, 1);
            }
            else
            {
                m_tenPetals.transform.localScale = m_tenFlowerList[0].transform.localScale;
               
                // The ten petals shrink toward the same scale as the flowers, so they fit the
                // slots of a shrunk flower.
                for (int i = 0; i < 10; i++)
                {
                    iTween.ScaleTo(m_onePetalList[i], iTween.Hash("x", m_tenFlowerList[0].transform.localScale.x,
                       "y", m_tenFlowerList[0].transform.localScale.y,
                       "time", 0.5f, "easeType", "linear"));
                }

            }

            // Waits 0.6 seconds, longer than the 0.5-second tweens, so the petals land before they
            // are destroyed.
            yield return new WaitForSeconds(0.6f);

            for (int i = 0; i < 10; i++)
            {
                // Always takes index 0, because Remove shifts the list down. Ten passes therefore
                // remove exactly the ten petals animated above. The guard at the top guarantees at
                // least ten exist.
                Destroy((m_onePetalList[0]));
                m_onePetalList.Remove(m_onePetalList[0]);
            }
            // Read before Add, which changes Count. The flag is true only when this flower becomes
            // the eleventh.
            bool m_flag = false;
            if (m_tenFlowerList.Count == 10)
            {
               
                m_flag = true;
            }
            // Append order decides each flower's column, row and colour in the layouts below.
            m_tenFlowerList.Add(m_tenPetals);

            if (m_flag)
            {
                // Reaching eleven flowers shrinks all of them to 0.15 and repacks them from x = 2.
                // -i / 5 truncates toward zero, so 2 - (-i / 5) * w equals 2 + (i / 5) * w.
                // Example: i = 7 moves to (2 + w, 3.2 - 2h). The width and height are read from
                // element 0's bounds on each pass.
                for(int i = 0; i < m_tenFlowerList.Count; i++)
                {
                   
                    iTween.MoveTo(m_tenFlowerList[i], iTween.Hash("x", 2 - (-i / 5)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                  "y", 4 - i % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f,
                  "time", 0.5f, "easeType", "linear"));
                    m_tenFlowerList[i].transform.localScale = new Vector3(0.15f, 0.15f, 1);
                }
            }
            // With one to nine flowers after the Add, all are repacked at scale 0.3 from x = 2.5.
            // At exactly ten, and above eleven, neither relayout runs and the flowers keep their
            // places.
            if (m_tenFlowerList.Count < 10)
            {
                for (int i = 0; i < m_tenFlowerList.Count; i++)
                {
                    iTween.MoveTo(m_tenFlowerList[i], iTween.Hash("x", 2.5f - (-i / 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                  "y", 4 - i % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f,
                  "time", 0.5f, "easeType", "linear"));
                    m_tenFlowerList[i].transform.localScale = new Vector3(0.3f, 0.3f, 1);
                }
            }

            // The colour is chosen from the new flower's index, Count - 1, modulo 5, which matches
            // its row in the column layout. Each row therefore shares one colour. Example: the
            // seventh flower has index 6, and 6 % 5 = 1, so it gets OrangerFlower.
            if ((m_tenFlowerList.Count - 1) % 5 == 0)
            {
                m_tenPetals.transform.Find("RedFlower").gameObject.SetActive(true);
            }
            else if ((m_tenFlowerList.Count - 1) % 5 == 1)
            {
                m_tenPetals.transform.Find("OrangerFlower").gameObject.SetActive(true);
            }
            else if ((m_tenFlowerList.Count - 1) % 5 == 2)
            {
                m_tenPetals.transform.Find("YellowFlower").gameObject.SetActive(true);
            }
            else if ((m_tenFlowerList.Count - 1) % 5 == 3)
            {
                m_tenPetals.transform.Find("BlueFlower").gameObject.SetActive(true);
            }
            else if ((m_tenFlowerList.Count - 1) % 5 == 4)
            {
                m_tenPetals.transform.Find("PurpleFlower").gameObject.SetActive(true);
            }
            // The labels show the counts after the exchange. Example: 13 loose petals leave 3 on
            // One, and Ten goes up by one.
            m_greenGround.transform.Find("One").GetComponent<TextMesh>().text = m_onePetalList.Count.ToString();
            m_greenGround.transform.Find("Ten").GetComponent<TextMesh>().text = m_tenFlowerList.Count.ToString();
        }
        else
        {
            // Here m_tenPetals is only a preview. It is destroyed at the end, and neither list is
            // changed in this branch.
            m_tenPetals = Instantiate(m_tenPetalsPrefab);
            // With no flower yet, the preview takes the fixed starting place. Otherwise the
            // placement reads m_tenFlowerList[0].
            if (m_tenFlowerList.Count == 0)
            {
                m_tenPetals.transform.position = new Vector3(2.5f, 2.9f + 0.3f, 0);
            }
            else if (m_tenFlowerList.Count <= 10)
            {

                if (m_tenFlowerList[0].transform.localScale.x == 0.3f)
                {
                    m_tenPetals.transform.position = new Vector3(2.5f + m_tenFlowerList.Count / 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                 4f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                }
                else
                {
                    // For shrunk flowers, the preview starts one column further left from x = 2.4.
                    // Example: Count = 7 gives column 7 / 5 - 1 = 0, row 2.
                    m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 1) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                 4f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                }

                
            }
            else if (m_tenFlowerList.Count <= 20)
            {
                // For 11 to 20 flowers at scale 0.15, the preview is placed three columns back and
                // five rows down. Example: Count = 13 gives column 0, row 8. Any other scale uses
                // two columns back and no row shift.
                if (m_tenFlowerList[0].transform.localScale.x == 0.15f)
                {
                    m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 3) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                    4f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                }
                else
                {
                    m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 2) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                   4f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                }
                // Twenty flowers override the position just set. The test reads element 11, which
                // exists because Count is 20.
                if (m_tenFlowerList.Count == 20)
                {
                    // If the twelfth flower is below y = 2, the preview goes to column 1, row 0.
                    // Otherwise it goes to column -1, row 5.
                    if (m_tenFlowerList[11].transform.position.y < 2f)
                    {
                        m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 3) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                       4f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                    }
                    else
                    {
                        m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                 4f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                    }
                }

            }else if (m_tenFlowerList.Count <= 30)
            {
                // For 21 to 30 flowers, a 0.15 scale subtracts five columns and other scales
                // subtract six. Both shift five rows down.
                if (m_tenFlowerList[0].transform.localScale.x == 0.15f)
                {
                    m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                  4f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                }
                else
                {
                    m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 6) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                   4f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                }
            }else if (m_tenFlowerList.Count <= 40)
            {
                if (m_tenFlowerList[0].transform.localScale.x == 0.15f)
                {
                    m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                    4f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                }
                else
                {
                    m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 6) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                     4f - (m_tenFlowerList.Count % 5 + 5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                }
                // Forty flowers override this to column 40 / 5 - 10 = -2, row 10.
                if (m_tenFlowerList.Count == 40)
                {
                    m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                  4f - (m_tenFlowerList.Count % 5 + 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                }

            }
            else if (m_tenFlowerList.Count <= 50)
            {
                // For 41 to 50, the preview uses Count / 5 - 10 columns and is shifted ten rows
                // down.
                m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                   4f - (m_tenFlowerList.Count % 5 + 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
               
            }else if (m_tenFlowerList.Count <= 60)
            {
                m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                   4f - (m_tenFlowerList.Count % 5 + 10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                // Sixty flowers override this to column 60 / 5 - 14 = -2, row 15.
                if (m_tenFlowerList.Count == 60)
                {
                    m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 14) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                   4f - (m_tenFlowerList.Count % 5 + 15) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                }
            }else if (m_tenFlowerList.Count <= 70)
            {
                m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 14) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                   4f - (m_tenFlowerList.Count % 5 + 15) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
            }else if (m_tenFlowerList.Count <= 80)
            {
                m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 14) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                   4f - (m_tenFlowerList.Count % 5 + 15) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                // Eighty flowers override this to column 80 / 5 - 18 = -2, row 20.
                if (m_tenFlowerList.Count == 80)
                {
                    m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 18) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                  4f - (m_tenFlowerList.Count % 5 + 20) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                }
            }else if (m_tenFlowerList.Count <= 90)
            {
                // For 81 to 90, there is no row shift. Example: Count = 84 gives column 16 - 14 =
                // 2, row 4.
                m_tenPetals.transform.position = new Vector3(2.4f + (m_tenFlowerList.Count / 5 - 14) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
                   4f - m_tenFlowerList.Count % 5 * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
                
            }

            // These arrays snapshot every loose petal's position, rotation and scale before any
            // tween runs. The return trip below reads them back by index, so they are sized to the
            // current count.
            Vector3[] m_tempOnePetalPos = new Vector3[m_onePetalList.Count];
            Vector3[] m_tempOnePetalEul = new Vector3[m_onePetalList.Count];
            Vector3[] m_tempOnePetalScale = new Vector3[m_onePetalList.Count];
            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                m_tempOnePetalPos[i] = m_onePetalList[i].transform.position;
                m_tempOnePetalEul[i] = m_onePetalList[i].transform.localEulerAngles;
                m_tempOnePetalScale[i] = m_onePetalList[i].transform.localScale;
                // All loose petals move here, fewer than ten, and petal i goes to slot "i". The
                // slots from the count up to 9 stay empty; they are the petals still missing.
                iTween.MoveTo(m_onePetalList[i], iTween.Hash("x", m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).position.x,
                        "y", m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).position.y,
                        "time", 0.5f, "easeType", "linear"));
                iTween.RotateTo(m_onePetalList[i], iTween.Hash("z", m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).localEulerAngles.z,
                      "time", 0.5f, "easeType", "linear"));
            }
            // Uses the same scale rule as the exchange branch: 0.3 when there are no flowers yet,
            // otherwise the first flower's scale, which the petals also shrink toward.
            if (m_tenFlowerList.Count == 0)
            {
                m_tenPetals.transform.localScale = new Vector3(0.3f, 0.3f, 1);
            }
            else
            {
                m_tenPetals.transform.localScale = m_tenFlowerList[0].transform.localScale;
               
                for (int i = 0; i < m_onePetalList.Count; i++)
                {
                    iTween.ScaleTo(m_onePetalList[i], iTween.Hash("x", m_tenFlowerList[0].transform.localScale.x,
                    "y", m_tenFlowerList[0].transform.localScale.y,
                    "time", 0.5f, "easeType", "linear"));
                }
            }

            // A 0.51-second wait lets the 0.5-second move tweens finish before the petals are
            // snapped.
            yield return new WaitForSeconds(0.51f);
            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                // Each petal is placed exactly on its slot's current position. The move targets
                // were read before the preview's scale was changed, so the slots may have moved
                // since.
                m_onePetalList[i].transform.position = m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).position;
            }
            // The empty slots are toggled on and off three times, 0.1 seconds apart, and end
            // hidden. Example: with 7 petals, slots 7, 8 and 9 blink, showing that three more are
            // needed.
            for (int i = m_onePetalList.Count; i < 10; i++)
            {
                m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.1f);
            for (int i = m_onePetalList.Count; i < 10; i++)
            {
                m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.1f);
            for (int i = m_onePetalList.Count; i < 10; i++)
            {
                m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.1f);

            for (int i = m_onePetalList.Count; i <10; i++)
            {
                m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).gameObject.SetActive(false);
            }

            yield return new WaitForSeconds(0.1f);

            for (int i = m_onePetalList.Count; i < 10; i++)
            {
                m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).gameObject.SetActive(true);
            }

            yield return new WaitForSeconds(0.1f);

            // This last pass leaves the missing slots hidden before the petals fly back.
            for (int i = m_onePetalList.Count; i < 10; i++)
            {
                m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).gameObject.SetActive(false);
            }

            // Each petal returns to its snapshot position, z angle and scale over 0.5 seconds, so
            // the lists and the layout end as they began.
            for (int i = 0; i < m_onePetalList.Count; i++)
            {
                iTween.MoveTo(m_onePetalList[i], iTween.Hash("x", m_tempOnePetalPos[i].x,
                        "y", m_tempOnePetalPos[i].y,
                        "time", 0.5f, "easeType", "linear"));
                iTween.RotateTo(m_onePetalList[i], iTween.Hash("z", m_tempOnePetalEul[i].z,
                      "time", 0.5f, "easeType", "linear"));
                iTween.ScaleTo(m_onePetalList[i], iTween.Hash("x", m_tempOnePetalScale[i].x,
                      "y", m_tempOnePetalScale[i].y,
                      "time", 0.5f, "easeType", "linear"));
            }

            // Waits for the return tweens to finish before the preview is destroyed.
            yield return new WaitForSeconds(0.5f);

            // Only the preview is destroyed. The loose petals stay in m_onePetalList, and the
            // labels are unchanged because no counts changed.
            Destroy((m_tenPetals));
        }
    }
}
