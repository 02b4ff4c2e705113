/*
 * Regroups counted flowers into the next place value with animation: ten ten-flowers become one
 * hundred flower, and ten hundred flowers become one thousand flower. Each coroutine creates a new
 * larger flower and places it in a grid slot found from how many of that kind already exist. It
 * tweens the smaller flowers into that flower's child slots with iTween, waits, destroys them and
 * reveals the finished flower. With fewer than ten, it blinks the empty slots instead, tweens the
 * flowers back and destroys the new flower. The shared lists, the m_hundredPetals and
 * m_thousandPetals fields and the greenground counters are changed here, and the WaitForSeconds
 * yields mean both methods must run as Unity coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PlaceValuePetalsRegroupingManager : SectionManager {

    #region Ten to Hundred

    /// <summary>
    /// Merges ten ten-flowers into one hundred flower, or shows the gap when there are too few.
    /// When m_hundredFlowersList is non-empty, the renderer bounds of its first entry set the grid
    /// cell size for every slot computed below.
    /// </summary>
    IEnumerator TenToHundred(){
        
        // Ten is enough to regroup; with more than ten, only the last ten are used and the rest
        // stay in the list.
        if(m_tenFlowerList.Count >= 10){
            // The new hundred is placed using the count before it is added to the list, so that
            // count is its slot index.
            m_hundredPetals = Instantiate(m_hundredPetalsPrefab);

            if(m_hundredFlowersList.Count!=0){
                if(m_hundredFlowersList.Count <= 10){
                    // A first hundred flower still at scale 0.15 means the large two-column
                    // layout: column = count%2, row = count/2. E.g. count 3 gives x = -2 + w, y =
                    // 3.2 - h, where w and h are the first flower's world bounds.
                    if(m_hundredFlowersList[0].transform.localScale.x==0.15f){
                        m_hundredPetals.transform.position 
                            = new Vector3(-2f+m_hundredFlowersList.Count%2*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
                            4f-m_hundredFlowersList.Count/2*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f, 0);
                    }else{
                        // Otherwise the grid uses five-row columns: column = count/5, row =
                        // count%5, and the new flower gets the small 0.06 scale. E.g. count 7
                        // gives column 1, row 2.
                        m_hundredPetals.transform.position 
                            = new Vector3(-2.5f+m_hundredFlowersList.Count/5*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
                                4f-m_hundredFlowersList.Count%5*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f, 0);
                        m_hundredPetals.transform.localScale = new Vector3(0.06f,0.06f,0f);
                    }
                }else{
                    // Past ten, every new hundred uses the small scale and the five-row grid,
                    // split into blocks of rows and columns.
                    m_hundredPetals.transform.localScale = new Vector3(0.06f,0.06f,0f);
                    if(m_hundredFlowersList.Count<20){
                        m_hundredPetals.transform.position 
                            = new Vector3(-2.5f+m_hundredFlowersList.Count/5*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
                                4f-m_hundredFlowersList.Count%5*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f, 0);
                    }else if(m_hundredFlowersList.Count<40){
                        // Counts 20–39 reuse columns 0–3 but with rows 5–9: count 23 gives column
                        // 23/5-4 = 0 and row 3+5 = 8.
                        m_hundredPetals.transform.position 
                            = new Vector3(-2.5f+(m_hundredFlowersList.Count/5-4)*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
                                4f-(m_hundredFlowersList.Count%5+5)*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f, 0);
                    }else if(m_hundredFlowersList.Count<60){
                        // Counts 40–59 reuse columns 0–3 again with rows 10–14; count 40 gives
                        // column 0, row 10.
                        m_hundredPetals.transform.position 
                            = new Vector3(-2.5f+(m_hundredFlowersList.Count/5-8)*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
                                4f-(m_hundredFlowersList.Count%5+10)*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f, 0);
                    }else if(m_hundredFlowersList.Count<80){
                        // Counts 60–79 start columns 4–7 back at rows 0–4; count 60 gives column
                        // 60/5-8 = 4, row 0.
                        m_hundredPetals.transform.position 
                            = new Vector3(-2.5f+(m_hundredFlowersList.Count/5-8)*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
                                4f-m_hundredFlowersList.Count%5*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f, 0);
                    }else{
                        // Counts of 80 and more use columns from 4 with rows 5–9; count 80 gives
                        // column 4, row 5.
                        m_hundredPetals.transform.position 
                            = new Vector3(-2.5f+(m_hundredFlowersList.Count/5-12)*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
                                4f-(m_hundredFlowersList.Count%5+5)*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f, 0);
                    }
                }
            }else{
                // This is the point the formulas give for count 0 (4 - 0.8 = 3.2), set directly
                // because there is no first flower to measure yet.
                m_hundredPetals.transform.position = new Vector3(-2f, 3.2f, 0);
            }
            // The hundred body is pushed behind while its sprig is drawn in front during the
            // merge.
            m_hundredPetals.GetComponent<SpriteRenderer>().sortingOrder = -1;
            //show the sprig
            m_hundredPetals.transform.Find("Sprig").gameObject.SetActive(true);
            m_hundredPetals.transform.Find("Sprig").GetComponent<SpriteRenderer>().sortingOrder = 2;

            // Added before the tweens, so m_hundredFlowersList.Count-1 below is this new flower
            // and the count in the scale test includes it.
            m_hundredFlowersList.Add(m_hundredPetals);

            //add flowerwithppetalbones to the hundrenedflowerspetals
            if(m_tenFlowerList.Count==10){
                //petals' bones move to the position of the hundred flower
                for(int i = 0; i < 10; i ++){
                    // Ten-flower i flies to child Flower i under the new hundred's Colour, in a
                    // 0.5 s linear tween.
                    iTween.MoveTo(m_tenFlowerList[i], iTween.Hash("x", 
                        m_hundredFlowersList[m_hundredFlowersList.Count-1].transform.Find("Colour").Find("Flower"+i).position.x, "y", 
                        m_hundredFlowersList[m_hundredFlowersList.Count-1].transform.Find("Colour").Find("Flower"+i).position.y, "time", 0.5f, "easeType", "linear"));
                    //scale down
                    if(m_hundredFlowersList.Count>10 || (m_hundredFlowersList.Count==10 && m_hundredFlowersList.Count!=0 && m_hundredFlowersList[0].transform.localScale.x != 0.15f)){
                        // The count here includes the new flower, so 0.03 is chosen once there are
                        // more than ten hundreds, or exactly ten when the first one is no longer
                        // at 0.15; otherwise 0.075 suits the large two-column layout.
                        iTween.ScaleTo(m_tenFlowerList[i], iTween.Hash("x", 0.03f, "y", 0.03f, "time", 0.5f, "easeType", "linear"));
                    }else{
                        iTween.ScaleTo(m_tenFlowerList[i], iTween.Hash("x", 0.075f, "y", 0.075f, "time", 0.5f, "easeType", "linear"));
                    }    
                }

                // 0.6 s outlasts the 0.5 s tweens, so the flowers land before they are destroyed.
                yield return new WaitForSeconds(0.6f);
                
                for(int i = 0; i < 10; i ++){//remove the faled flowers
                    // This branch has exactly ten, so removing index 0 ten times empties the list.
                    Destroy(m_tenFlowerList[0]);
                    m_tenFlowerList.Remove(m_tenFlowerList[0]);
                }
            }else if(m_tenFlowerList.Count>10){
                //get the last 10
                int n=9;
                // Walks the last ten indices downward while n counts 9 to 0, keeping their order:
                // with 13 flowers, index 12 goes to Flower9 and index 3 to Flower0. The bound
                // reads Count, which stays fixed until the removal loop.
                for(int i = m_tenFlowerList.Count-1; i > m_tenFlowerList.Count-1-10; i--,n--){
                    iTween.MoveTo(m_tenFlowerList[i], iTween.Hash("x", 
                        m_hundredFlowersList[m_hundredFlowersList.Count-1].transform.Find("Colour").Find("Flower"+n).position.x, "y", 
                        m_hundredFlowersList[m_hundredFlowersList.Count-1].transform.Find("Colour").Find("Flower"+n).position.y, "time", 0.5f, "easeType", "linear"));
                    //scale down
                    if(m_hundredFlowersList.Count>10 || (m_hundredFlowersList.Count==10 && m_hundredFlowersList.Count!=0 && m_hundredFlowersList[0].transform.localScale.x != 0.15f)){
                        iTween.ScaleTo(m_tenFlowerList[i], iTween.Hash("x", 0.03f, "y", 0.03f, "time", 0.5f, "easeType", "linear"));
                    }else{
                        iTween.ScaleTo(m_tenFlowerList[i], iTween.Hash("x", 0.075f, "y", 0.075f, "time", 0.5f, "easeType", "linear"));
                    }    
                }

                yield return new WaitForSeconds(0.6f);

                for(int i = 0; i < 10; i ++){//remove the faled flowers
                    // Removes from the end ten times, the same ten that were tweened; 13 flowers
                    // leave indices 0–2.
                    Destroy(m_tenFlowerList[m_tenFlowerList.Count-1]);
                    m_tenFlowerList.Remove(m_tenFlowerList[m_tenFlowerList.Count-1]);
                }
            }
            // After the merge the sprig drops behind and the Colour layer is drawn in front of it.
            m_hundredPetals.transform.Find("Sprig").GetComponent<SpriteRenderer>().sortingOrder = -1;
            m_hundredPetals.transform.Find("Colour").GetComponent<SpriteRenderer>().sortingOrder = 2;
            //show the colour
            m_hundredPetals.transform.Find("Colour").gameObject.SetActive(true);

            //close those flowers
            for(int i = 0; i < 10; i ++){
                // The Flower0–Flower9 children, used above as tween targets, are hidden so only
                // the Colour layer remains.
                m_hundredPetals.transform.Find("Colour").Find("Flower"+i).gameObject.SetActive(false);
            }

            //update greenground ui
            m_greenGround.transform.Find("Ten").GetComponent<TextMesh>().text = m_tenFlowerList.Count.ToString();
            // Both counters are written after the removal and addition: starting from 13 tens and
            // 2 hundreds, Ten shows 3 and Hundred shows 3.
            m_greenGround.transform.Find("Hundred").GetComponent<TextMesh>().text = m_hundredFlowersList.Count.ToString();
        }else{
            //create a new flower on the position
            m_hundredPetals = Instantiate(m_hundredPetalsPrefab);

            // With fewer than ten, a provisional hundred is built and placed exactly as above, but
            // it is never added to m_hundredFlowersList.
            if(m_hundredFlowersList.Count!=0){
                if(m_hundredFlowersList.Count <= 10){
                    if(m_hundredFlowersList[0].transform.localScale.x==0.15f){
                        m_hundredPetals.transform.position 
                            = new Vector3(-2f+m_hundredFlowersList.Count%2*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
                                4f-m_hundredFlowersList.Count/2*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f, 0);
                    }else{
                        m_hundredPetals.transform.position 
                            = new Vector3(-2.5f+m_hundredFlowersList.Count/5*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
                                4f-m_hundredFlowersList.Count%5*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f, 0);
                        m_hundredPetals.transform.localScale = new Vector3(0.06f,0.06f,0f);
                    }
                }else{
                    m_hundredPetals.transform.localScale = new Vector3(0.06f,0.06f,0f);
                    if(m_hundredFlowersList.Count<20){
                        m_hundredPetals.transform.position 
                            = new Vector3(-2.5f+m_hundredFlowersList.Count/5*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
                                4f-m_hundredFlowersList.Count%5*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f, 0);
                    }else if(m_hundredFlowersList.Count<40){
                        m_hundredPetals.transform.position 
                            = new Vector3(-2.5f+(m_hundredFlowersList.Count/5-4)*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
                                4f-(m_hundredFlowersList.Count%5+5)*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f, 0);
                    }else if(m_hundredFlowersList.Count<60){
                        m_hundredPetals.transform.position 
                            = new Vector3(-2.5f+(m_hundredFlowersList.Count/5-8)*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
                                4f-(m_hundredFlowersList.Count%5+10)*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f, 0);
                    }else if(m_hundredFlowersList.Count<80){
                        m_hundredPetals.transform.position 
                            = new Vector3(-2.5f+(m_hundredFlowersList.Count/5-8)*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
                                4f-m_hundredFlowersList.Count%5*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f, 0);
                    }else{
                        m_hundredPetals.transform.position 
                            = new Vector3(-2.5f+(m_hundredFlowersList.Count/5-12)*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
                                4f-(m_hundredFlowersList.Count%5+5)*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f, 0);
                    }
                }
            }else{
                m_hundredPetals.transform.position = new Vector3(-2f, 3.2f, 0);
            }
            m_hundredPetals.GetComponent<SpriteRenderer>().sortingOrder = -1;
            //show the sprig
            m_hundredPetals.transform.Find("Sprig").gameObject.SetActive(true);
            m_hundredPetals.transform.Find("Sprig").GetComponent<SpriteRenderer>().sortingOrder = 2;
            // Starting positions and scales are saved so the flowers can be sent back after the
            // blink. The count is below ten and may be zero, in which case nothing moves and all
            // ten slots blink.
            Vector3[] m_tempOnePetalPos = new Vector3[m_tenFlowerList.Count];
            Vector3[] m_tempOnePetalScale = new Vector3[m_tenFlowerList.Count];
            //add flowerwithppetalbones to the hundrenedflowerspetals
            //petals' bones move to the position of the hundred flower
            for(int i = 0; i < m_tenFlowerList.Count; i ++){
                m_tempOnePetalPos[i] = m_tenFlowerList[i].transform.position;
                m_tempOnePetalScale[i] = m_tenFlowerList[i].transform.localScale;

                // Targets are read from m_hundredPetals directly, because the provisional flower
                // is not in the list.
                iTween.MoveTo(m_tenFlowerList[i], iTween.Hash("x", 
                    m_hundredPetals.transform.Find("Colour").Find("Flower"+i).position.x, "y", 
                    m_hundredPetals.transform.Find("Colour").Find("Flower"+i).position.y, "time", 0.5f, "easeType", "linear"));
                //scale down
                if(m_hundredFlowersList.Count>10 || (m_hundredFlowersList.Count<=10 && m_hundredFlowersList.Count!=0 && m_hundredFlowersList[0].transform.localScale.x != 0.15f)){
                    // The list does not hold the new flower here, so the test reads count <= 10
                    // with a first flower no longer at 0.15.
                    iTween.ScaleTo(m_tenFlowerList[i], iTween.Hash("x", 0.03f, "y", 0.03f, "time", 0.5f, "easeType", "linear"));
                }else{
                    iTween.ScaleTo(m_tenFlowerList[i], iTween.Hash("x", 0.075f, "y", 0.075f, "time", 0.5f, "easeType", "linear"));
                }    
            }

            //empty  the left colour
            yield return new WaitForSeconds(0.5f);
            // Children named 0–9 directly under the hundred mark slots; those from the current
            // ten-count up to 9 are the missing ones. E.g. 7 tens light slots 7, 8 and 9.
            for(int i = m_tenFlowerList.Count; i < 10; i ++){
                m_hundredPetals.transform.Find(i+"").gameObject.SetActive(true);
            }
            //blink the colour
            yield return new WaitForSeconds(0.1f);
            // Toggling every 0.1 s gives three visible phases and ends with the slots hidden.
            for(int i = m_tenFlowerList.Count; i < 10; i ++){
                m_hundredPetals.transform.Find(i+"").gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.1f);
            for(int i = m_tenFlowerList.Count; i < 10; i ++){
                m_hundredPetals.transform.Find(i+"").gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.1f);
            for(int i = m_tenFlowerList.Count; i < 10; i ++){
                m_hundredPetals.transform.Find(i+"").gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.1f);
            for(int i = m_tenFlowerList.Count; i < 10; i ++){
                m_hundredPetals.transform.Find(i+"").gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.1f);
            for(int i = m_tenFlowerList.Count; i < 10; i ++){
                m_hundredPetals.transform.Find(i+"").gameObject.SetActive(false);
            }

            // Return tweens use the saved values; rotation is not saved because the forward tweens
            // only move and scale.
            for(int i = 0; i < m_tenFlowerList.Count; i ++){//back the failed flowers
                iTween.MoveTo(m_tenFlowerList[i], iTween.Hash("x", m_tempOnePetalPos[i].x, "y", m_tempOnePetalPos[i].y, "time", 0.5f , "easeType", "linear"));
                iTween.ScaleTo(m_tenFlowerList[i], iTween.Hash("x", m_tempOnePetalScale[i].x, "y", m_tempOnePetalScale[i].y, "time", 0.5f , "easeType", "linear"));
            }

            //delete new
            Destroy(m_hundredPetals);
        }
        
    }

    #endregion

    #region hundred to thousand

    /// <summary>
    /// Merges ten hundred flowers into one thousand flower, or blinks the missing slots and sends
    /// them back, in the same order of steps as TenToHundred. The cell size comes from the new
    /// thousand's own bounds, so no earlier thousand is needed to place it.
    /// </summary>
    IEnumerator HundredToThousand(){
        
        if(m_hundredFlowersList.Count >= 10){
            m_thousandPetals = Instantiate(m_thousandPetalsPrefab);
            // Scale is set before the bounds are read below, so w and h are the world size at
            // 0.45.
            m_thousandPetals.transform.localScale = new Vector3(0.45f,0.45f,0f);

            if(m_thousandFlowersList.Count!=0){
                // Three-column grid: column = count%3, row = count/3. E.g. count 4 gives x = -6.35
                // + w, y = 3.2 - h.
                m_thousandPetals.transform.position 
                    = new Vector3(-6.35f+m_thousandFlowersList.Count%3*m_thousandPetals.GetComponent<Renderer>().bounds.size.x, 
                        4f-m_thousandPetals.GetComponent<Renderer>().bounds.size.y*(m_thousandFlowersList.Count/3)-0.8f, 0);
            }else{
                // Matches what the formula gives at count 0.
                m_thousandPetals.transform.position = new Vector3(-6.35f, 3.2f, 0);
            }
            
            // Added before the tweens, so the Thousand counter set later includes it.
            m_thousandFlowersList.Add(m_thousandPetals);

            //add the hundred flowers to the thousand petals
            if(m_hundredFlowersList.Count==10){
                //hundred flowers move to the position of the thousand flower
                for(int i = 0; i < 10; i ++){
                    // Hundred i goes to the thousand's child named i and shrinks to 0.04, whatever
                    // scale its layout gave it.
                    iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", 
                        m_thousandPetals.transform.Find(i+"").position.x, "y", 
                        m_thousandPetals.transform.Find(i+"").position.y, "time", 0.5f, "easeType", "linear"));
                    //scale to 0.04,0.04
                    iTween.ScaleTo(m_hundredFlowersList[i], iTween.Hash("x", 0.04f, "y", 0.04f, "time", 0.5f, "easeType", "linear"));
                }

                yield return new WaitForSeconds(0.6f);
                
                for(int i = 0; i < 10; i ++){//remove the faled flowers
                    // With exactly ten, removing from the end ten times takes them all.
                    Destroy(m_hundredFlowersList[m_hundredFlowersList.Count-1]);
                    m_hundredFlowersList.Remove(m_hundredFlowersList[m_hundredFlowersList.Count-1]);
                }
            }else if(m_hundredFlowersList.Count>10){
                //get the last 10
                for(int i = m_hundredFlowersList.Count-1; i > m_hundredFlowersList.Count-1-10; i--){
                    // The child index is Count-1-i, so the order is reversed from TenToHundred:
                    // with 12 hundreds, index 11 goes to slot 0 and index 2 to slot 9.
                    iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", 
                        m_thousandPetals.transform.Find((m_hundredFlowersList.Count-1-i)+"").position.x, "y", 
                        m_thousandPetals.transform.Find((m_hundredFlowersList.Count-1-i)+"").position.y, "time", 0.5f, "easeType", "linear"));
                    //scale to 0.04,0.04
                    iTween.ScaleTo(m_hundredFlowersList[i], iTween.Hash("x", 0.04f, "y", 0.04f, "time", 0.5f, "easeType", "linear"));
                }

                // Waits the 0.5 s tween length before the flowers are destroyed.
                yield return new WaitForSeconds(0.5f);
                //remove themselves
                for(int i = 0; i < 10; i ++){//remove the faled flowers
                    // Removes the same last ten that were tweened; 12 hundreds leave indices 0 and
                    // 1.
                    Destroy(m_hundredFlowersList[m_hundredFlowersList.Count-1]);
                    m_hundredFlowersList.Remove(m_hundredFlowersList[m_hundredFlowersList.Count-1]);
                }
            }
            // The thousand body goes behind before the ThousandFlower layer is switched on.
            m_thousandPetals.GetComponent<SpriteRenderer>().sortingOrder = -1;
            //show the colour
            m_thousandPetals.transform.Find("ThousandFlower").gameObject.SetActive(true);

            //update greenground ui
            m_greenGround.transform.Find("Hundred").GetComponent<TextMesh>().text = m_hundredFlowersList.Count.ToString();
            // Only the Hundred and Thousand counters are refreshed; the Ten counter is not touched
            // by this merge.
            m_greenGround.transform.Find("Thousand").GetComponent<TextMesh>().text = m_thousandFlowersList.Count.ToString();
        }else{
            //create a new flower on the position
            m_thousandPetals = Instantiate(m_thousandPetalsPrefab);
            m_thousandPetals.transform.localScale = new Vector3(0.45f,0.45f,0f);

            if(m_thousandFlowersList.Count!=0){
                
                m_thousandPetals.transform.position 
                    = new Vector3(-6.35f+m_thousandFlowersList.Count%3*m_thousandPetals.GetComponent<Renderer>().bounds.size.x, 
                        4f-m_thousandPetals.GetComponent<Renderer>().bounds.size.y*(m_thousandFlowersList.Count/3)-0.8f, 0);
            }else{
                m_thousandPetals.transform.position = new Vector3(-6.35f, 3.2f, 0);
            }
            // With fewer than ten hundreds, position, local Euler angles and scale are saved for
            // the return; the count may be zero, leaving all ten slots to blink.
            Vector3[] m_tempOnePetalPos = new Vector3[m_hundredFlowersList.Count];
            Vector3[] m_tempOnePetalEul = new Vector3[m_hundredFlowersList.Count];
            Vector3[] m_tempOnePetalScale = new Vector3[m_hundredFlowersList.Count];
            //add the hundred flowers to the thousand petals
            for(int i = 0; i < m_hundredFlowersList.Count; i ++){
                m_tempOnePetalPos[i] = m_hundredFlowersList[i].transform.position;
                m_tempOnePetalEul[i] = m_hundredFlowersList[i].transform.localEulerAngles;
                m_tempOnePetalScale[i] = m_hundredFlowersList[i].transform.localScale;

                iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", 
                    m_thousandPetals.transform.Find(i+"").position.x, "y", 
                    m_thousandPetals.transform.Find(i+"").position.y, "time", 0.5f, "easeType", "linear"));
                //scale to 0.04,0.04
                iTween.ScaleTo(m_hundredFlowersList[i], iTween.Hash("x", 0.04f, "y", 0.04f, "time", 0.5f, "easeType", "linear"));
            }
            // The new thousand's sprite is only enabled after this wait, once the hundreds have
            // arrived.
            yield return new WaitForSeconds(0.5f);

            // Turns on the thousand's own SpriteRenderer so it shows behind the blinking slots.
            m_thousandPetals.GetComponent<SpriteRenderer>().enabled = true;
            //show the empty colour
            for(int i = m_hundredFlowersList.Count; i < 10; i ++){
                for(int j = 0; j < 10; j ++){
                    // Each missing slot i lights all ten Red children 0–9 under it; e.g. 8
                    // hundreds light slots 8 and 9, twenty children in all.
                    m_thousandPetals.transform.Find(i+"").Find("Red").Find(j+"").gameObject.SetActive(true);
                }
            }
            //blink the colour
            yield return new WaitForSeconds(0.1f);
            // Same three on/off phases of 0.1 s as in TenToHundred, ending with the slots hidden.
            for(int i = m_hundredFlowersList.Count; i < 10; i ++){
                for(int j = 0; j < 10; j ++){
                    m_thousandPetals.transform.Find(i+"").Find("Red").Find(j+"").gameObject.SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.1f);
            for(int i = m_hundredFlowersList.Count; i < 10; i ++){
                for(int j = 0; j < 10; j ++){
                    m_thousandPetals.transform.Find(i+"").Find("Red").Find(j+"").gameObject.SetActive(true);
                }
            }
            yield return new WaitForSeconds(0.1f);
            for(int i = m_hundredFlowersList.Count; i < 10; i ++){
                for(int j = 0; j < 10; j ++){
                    m_thousandPetals.transform.Find(i+"").Find("Red").Find(j+"").gameObject.SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.1f);
            for(int i = m_hundredFlowersList.Count; i < 10; i ++){
                for(int j = 0; j < 10; j ++){
                    m_thousandPetals.transform.Find(i+"").Find("Red").Find(j+"").gameObject.SetActive(true);
                }
            }
            yield return new WaitForSeconds(0.1f);
            for(int i = m_hundredFlowersList.Count; i < 10; i ++){
                for(int j = 0; j < 10; j ++){
                    m_thousandPetals.transform.Find(i+"").Find("Red").Find(j+"").gameObject.SetActive(false);
                }
            }

            // The hundreds tween back over 0.5 s to their saved values before the provisional
            // thousand is destroyed.
            for(int i = 0; i < m_hundredFlowersList.Count; i ++){//back the failed flowers
                iTween.MoveTo(m_hundredFlowersList[i], iTween.Hash("x", m_tempOnePetalPos[i].x, "y", m_tempOnePetalPos[i].y, "time", 0.5f , "easeType", "linear"));
                // Only the z angle is tweened back, taken from the saved local Euler angles.
                iTween.RotateTo(m_hundredFlowersList[i], iTween.Hash("z", m_tempOnePetalEul[i].z, "time", 0.5f , "easeType", "linear"));
                iTween.ScaleTo(m_hundredFlowersList[i], iTween.Hash("x", m_tempOnePetalScale[i].x, "y", m_tempOnePetalScale[i].y, "time", 0.5f , "easeType", "linear"));
            }

            //delete new
            Destroy(m_thousandPetals);
        }
        
    }

    #endregion
}
