/*
 * Runs the step that groups loose single petals into a ten-petal flower, as a coroutine on the
 * partial PPRPetalsRegroupingManager. With ten or more petals in m_onePetalList, it builds a
 * flower, flies the first ten petals into its slots and destroys them. It then lays out every
 * flower in m_tenFlowerList in blocks of five-row columns and updates the One and Ten counters.
 * With fewer than ten petals it still builds a flower, shows the petals inside it and blinks the
 * empty slots. It then either undoes the attempt (levels above 1) or drops the flower and ends the
 * test through Finish. Both paths share the two lists and the flags m_duringAnimation, m_testEnded
 * and m_controlRodo, which the closing step clears unless the test has ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
 
public partial class PPRPetalsRegroupingManager : SectionManager
{

	/// <summary>
	/// Each iTween call in this coroutine starts a 0.5 s linear tween. The WaitForSeconds values
	/// that follow are sized so those tweens end before objects are snapped, destroyed or reused.
	/// </summary>
	IEnumerator OneToTen()//big screen creates 10 petals
	{
		// Ten petals is the threshold: at ten or more a full flower is formed and kept, while with
		// fewer the other branch only shows how many petals are missing.
		if(m_onePetalList.Count >= 10){
			//create "flower"
			m_tenPetals = Instantiate(m_tenPetalsPrefab);
			if(m_tenFlowerList.Count == 0){
				// The first flower starts at scale 0.4. Later flowers copy element 0's scale, so
				// all flowers share one scale, which the relayout below changes when the 11th and
				// 41st flowers arrive.
				m_tenPetals.transform.localScale = new Vector3(0.4f,0.4f,0);
			}else{
				m_tenPetals.transform.localScale = m_tenFlowerList[0].transform.localScale;
			}
			m_tenFlowerList.Add(m_tenPetals);//save created petals animation object
			// Add has just run, so Count is at least 1. Each case places the new flower by its
			// count c, using n = c-1.
			if(m_tenFlowerList.Count != 0){
				if(m_tenFlowerList.Count <= 10){
					// Column n/5 (integer division) steps right by the x size of element 0's
					// YellowFlower renderer, and row n%5 steps down by its y size, from x 1.5, y
					// 3.7. Example: c=7 gives n=6, so column 1, row 1, x = 1.5+w and y = 3.7-h.
					m_tenPetals.transform.position = new Vector3(1.5f+(m_tenFlowerList.Count-1)/5*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4-(m_tenFlowerList.Count-1)%5*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}else if(m_tenFlowerList.Count <= 20){
					// Flowers 11 to 20 form a block five rows below the first. For c=11, the
					// column is 10/5-2 = 0 and the row is 0+5, so x = 1.5 and y = 3.7-5h.
					m_tenPetals.transform.position = new Vector3(1.5f+((m_tenFlowerList.Count-1)/5-2)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4-((m_tenFlowerList.Count-1)%5+5)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}else if(m_tenFlowerList.Count <= 30){
					// Flowers 21 to 30 start a third column at the top: c=21 gives column 20/5-2 =
					// 2 and row 0.
					m_tenPetals.transform.position = new Vector3(1.5f+((m_tenFlowerList.Count-1)/5-2)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4-((m_tenFlowerList.Count-1)%5)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}else if(m_tenFlowerList.Count <= 40){
					// Flowers 31 to 40 sit under that third column: c=31 gives column 30/5-4 = 2
					// and rows from 5.
					m_tenPetals.transform.position = new Vector3(1.5f+((m_tenFlowerList.Count-1)/5-4)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4-((m_tenFlowerList.Count-1)%5+5)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}else if(m_tenFlowerList.Count <= 50){
					// Flowers 41 to 50 start a third block of rows under column 0: c=41 gives
					// column 40/5-8 = 0 and row 10.
					m_tenPetals.transform.position = new Vector3(1.5f+((m_tenFlowerList.Count-1)/5-8)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4-((m_tenFlowerList.Count-1)%5+10)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}else if(m_tenFlowerList.Count <= 60){
					// Flowers 51 to 60 fall back to column 50/5-10 = 0, with rows 15 to 19.
					m_tenPetals.transform.position = new Vector3(1.5f+((m_tenFlowerList.Count-1)/5-10)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4-((m_tenFlowerList.Count-1)%5+15)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}else if(m_tenFlowerList.Count <= 70){
					// Flowers 61 to 70 use column 60/5-10 = 2, with rows 10 to 14.
					m_tenPetals.transform.position = new Vector3(1.5f+((m_tenFlowerList.Count-1)/5-10)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4-((m_tenFlowerList.Count-1)%5+10)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}else if(m_tenFlowerList.Count <= 80){
					// Flowers 71 to 80 use column 70/5-12 = 2, with rows 15 to 19. A count above
					// 80 matches no case, so the position stays where Instantiate put it.
					m_tenPetals.transform.position = new Vector3(1.5f+((m_tenFlowerList.Count-1)/5-12)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4-((m_tenFlowerList.Count-1)%5+15)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}
			}else{
				m_tenPetals.transform.position = new Vector3(1.5f,3.7f,0);
			}
			//onepetal run
			for(int i=0; i<10; i++){
				// Petal i flies to the FlowerBg child named i.ToString(), so the prefab needs
				// children "0" to "9". The branch guard means indices 0 to 9 exist in
				// m_onePetalList.
				iTween.MoveTo(m_onePetalList[i],iTween.Hash("x",m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).position.x,
				                                            "y",m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).position.y, 
				                                            "time",0.5f,
				                                            "easeType","linear"));
				// Each petal turns to its slot's local z angle, so it lies along its place in the
				// flower.
				iTween.RotateTo(m_onePetalList[i],iTween.Hash("z",m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).localEulerAngles.z,
				                                              "time",0.5f,
				                                              "easeType","linear"));
				// The petals are not yet children of the flower, so the slot's local scale is
				// multiplied by the flower's x scale to match the size the slot shows on screen.
				iTween.ScaleTo(m_onePetalList[i],iTween.Hash("scale",m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).localScale*m_tenPetals.transform.localScale.x,
				                                             "time",0.5f,
				                                             "easeType","linear"));
			}
			// The first flower (Count-1 == 0) keeps its 0.4 scale. Later flowers and the ten
			// petals are set straight to element 0's scale.
			if(m_tenFlowerList.Count-1 == 0){
			}else{
				for(int i=0; i<10; i++){
					m_tenPetals.transform.localScale = m_tenFlowerList[0].transform.localScale;
				}
				for(int i=0; i<10; i++){
					m_onePetalList[i].transform.localScale = m_tenFlowerList[0].transform.localScale;
				}
			}
			// 0.6 s lets the 0.5 s tweens end before the petals are destroyed.
			yield return new WaitForSeconds(0.6f);
			for(int i=0; i<10; i++){
				// Index 0 is removed on every pass, so the ten petals that flew in (indices 0 to
				// 9) are consumed. Any extra loose petals shift down to index 0 onward.
				Destroy(m_onePetalList[0]);
				m_onePetalList.Remove(m_onePetalList[0]);
			}

			//don't know why but when danwei is 1(displaying 11) something will be wrong, so i use bool(true) to change
			bool m_flag = false;
			// A full relayout runs only when the 11th flower (Count-1 == 10) or the 41st (Count-1
			// == 40) has just been added, because those are the counts at which the shared scale
			// changes.
			if(m_tenFlowerList.Count-1 == 10 || m_tenFlowerList.Count-1 == 40){
				m_flag = true;
			}
			if(m_flag){
				for(int i=0; i<m_tenFlowerList.Count; i++){
					//move flower to another line
					if(i < 10){
						// This repeats the block pattern above with the 0-based index i. C#
						// integer division truncates toward zero, so -i/5 for i=7 is -1, and x =
						// 1.5+w, the same as 1.5 + (i/5)*w.
						iTween.MoveTo(m_tenFlowerList[i],iTween.Hash("x",1.5f-(-i/5)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
						                                             "y",4-(i%5)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3,
						                                             "time",0.5f,
						                                             "easeType","linear"));
					}else if(i < 20){
						iTween.MoveTo(m_tenFlowerList[i],iTween.Hash("x",1.5f-(-i/5+2)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
						                                             "y",4-(i%5+5)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3,
						                                             "time",0.5f,
						                                             "easeType","linear"));
					}else if(i < 30){
						iTween.MoveTo(m_tenFlowerList[i],iTween.Hash("x",1.5f-(-i/5+2)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
						                                             "y",4-(i%5)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3,
						                                             "time",0.5f,
						                                             "easeType","linear"));
					}else if(i < 40){
						iTween.MoveTo(m_tenFlowerList[i],iTween.Hash("x",1.5f-(-i/5+4)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
						                                             "y",4-(i%5+5)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3,
						                                             "time",0.5f,
						                                             "easeType","linear"));
					}else if(i < 50){
						// Indices 50 and up match no case here and are not moved.
						iTween.MoveTo(m_tenFlowerList[i],iTween.Hash("x",1.5f-(-i/5+8)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,
						                                             "y",4-(i%5+10)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3,
						                                             "time",0.5f,
						                                             "easeType","linear"));
					}
					//set flower's size
					if(m_tenFlowerList.Count-1 == 10){
						// This is set directly, not tweened: at 11 flowers every flower drops to
						// 0.25.
						m_tenFlowerList[i].transform.localScale = new Vector3(0.25f,0.25f,1);
					}else{
						// At 41 flowers every flower drops to 0.11.
						m_tenFlowerList[i].transform.localScale = new Vector3(0.11f,0.11f,1);
					}
				}
			}
			/////after animation change petals back to original size////////
			float m_tenFlowerWidth = 0;
			// Renderer bounds are in world space and include the current scale, so the sizes below
			// are converted to the scale the final tween sets. The width takes the bounds' y size
			// and the height its x size. The moves below step columns by the height and rows by
			// the width.
			float m_tenFlowerHeight = 0;
			if(m_tenFlowerList.Count <= 10){
				// Up to ten flowers, the target scale is 0.4. A flower measured at 0.25 is
				// multiplied by 0.4/0.25 = 1.6, and one at 0.11 by 0.4/0.11 ≈ 3.64. Any other
				// scale uses the bounds as they are.
				if(m_tenFlowerList[0].transform.localScale.x == 0.25f){
					m_tenFlowerWidth = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y*0.4f/0.25f;
					m_tenFlowerHeight = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x*0.4f/0.25f;
				}else if(m_tenFlowerList[0].transform.localScale.x == 0.11f){
					m_tenFlowerWidth = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y*0.4f/0.11f;
					m_tenFlowerHeight = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x*0.4f/0.11f;
				}else{
					m_tenFlowerWidth = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y;
					m_tenFlowerHeight = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x;
				}
			}else{
				if(m_tenFlowerList.Count > 10){	
					// Above ten flowers, the target scale is 0.25. 2.5f/1.1f equals 0.25/0.11 ≈
					// 2.27, which turns a size measured at 0.11 into the size at 0.25. Any scale
					// other than 0.25 gets this factor.
					if(m_tenFlowerList[0].transform.localScale.x != 0.25f){
						m_tenFlowerWidth = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y*2.5f/1.1f;
						m_tenFlowerHeight = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x*2.5f/1.1f;
					}else{
						m_tenFlowerWidth = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y;
						m_tenFlowerHeight = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x;
					}
				}else{
					m_tenFlowerWidth = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y;
					m_tenFlowerHeight = m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x;
				}
			}
			// Every flower tweens to its grid slot using the converted sizes, and to scale 0.4 (up
			// to 10 flowers) or 0.25 (11 to 40). Above 40 no case runs, and the flowers keep the
			// positions and 0.11 scale from the relayout.
			if(m_tenFlowerList.Count <= 10){
				for(int i=0; i<m_tenFlowerList.Count; i++){
					iTween.MoveTo(m_tenFlowerList[i],iTween.Hash("x",1.5f-(-i/5)*m_tenFlowerHeight,
					                                             "y",4-(i%5)*m_tenFlowerWidth-0.3f,
					                                             "time",0.5f,
					                                             "easeType","linear"));
					// ScaleTo with only x and y leaves the z scale unchanged.
					iTween.ScaleTo(m_tenFlowerList[i],iTween.Hash("x",0.4f,
					                                              "y",0.4f,
					                                              "time",0.5f,"easeType","linear"));
				}
			}else if(m_tenFlowerList.Count <= 40){
				for(int i=0; i<m_tenFlowerList.Count; i++){
					//move flower to another line
					if(i < 10){
						iTween.MoveTo(m_tenFlowerList[i],iTween.Hash("x",1.5f-(-i/5)*m_tenFlowerHeight,
						                                             "y",4-(i%5)*m_tenFlowerWidth-0.3f,
						                                             "time",0.5f,
						                                             "easeType","linear"));
					}else if(i < 20){
						iTween.MoveTo(m_tenFlowerList[i],iTween.Hash("x",1.5f-(-i/5+2)*m_tenFlowerHeight,
						                                             "y",4-(i%5+5)*m_tenFlowerWidth-0.3f,
						                                             "time",0.5f,
						                                             "easeType","linear"));
					}else if(i < 30){
						iTween.MoveTo(m_tenFlowerList[i],iTween.Hash("x",1.5f-(-i/5+2)*m_tenFlowerHeight,
						                                             "y",4-(i%5)*m_tenFlowerWidth-0.3f,
						                                             "time",0.5f,
						                                             "easeType","linear"));
					}else if(i < 40){
						iTween.MoveTo(m_tenFlowerList[i],iTween.Hash("x",1.5f-(-i/5+4)*m_tenFlowerHeight,
						                                             "y",4-(i%5+5)*m_tenFlowerWidth-0.3f,
						                                             "time",0.5f,
						                                             "easeType","linear"));
					}
					// This runs for every flower, including those moved by the index cases above.
					iTween.ScaleTo(m_tenFlowerList[i],iTween.Hash("x",0.25f,
					                                              "y",0.25f,
					                                              "time",0.5f,"easeType","linear"));
				}
			}
			
			
			///stick a lable on the flower
			if((m_tenFlowerList.Count-1)%5 == 0){
				// The colour child switched on follows the new flower's row in its column,
				// (Count-1)%5. Example: the 7th flower gives 6%5 = 1, which shows "OrangerFlower".
				m_tenPetals.transform.Find("RedFlower").gameObject.SetActive(true);
			}else if((m_tenFlowerList.Count-1)%5 == 1){
				m_tenPetals.transform.Find("OrangerFlower").gameObject.SetActive(true);
			}else if((m_tenFlowerList.Count-1)%5 == 2){
				m_tenPetals.transform.Find("YellowFlower").gameObject.SetActive(true);
			}else if((m_tenFlowerList.Count-1)%5 == 3){
				m_tenPetals.transform.Find("BlueFlower").gameObject.SetActive(true);
			}else if((m_tenFlowerList.Count-1)%5 == 4){
				m_tenPetals.transform.Find("PurpleFlower").gameObject.SetActive(true);
			}
			// "One" shows the loose petals left after the ten were removed, and "Ten" shows the
			// number of flowers.
			m_greenGround.transform.Find("One").GetComponent<TextMesh>().text = m_onePetalList.Count.ToString();
			m_greenGround.transform.Find("Ten").GetComponent<TextMesh>().text = m_tenFlowerList.Count.ToString();
			// This is cleared before the shared 0.5 s tail, which may clear it again.
			m_duringAnimation = false;
		}else{
			//create "flower"
			m_tenPetals = Instantiate(m_tenPetalsPrefab);
			// Even with under ten petals a flower is created and placed the same way, so the
			// missing slots can be shown.
			if(m_tenFlowerList.Count == 0){
				m_tenPetals.transform.localScale = new Vector3(0.4f,0.4f,0);
			}else{
				m_tenPetals.transform.localScale = m_tenFlowerList[0].transform.localScale;
			}
			m_tenFlowerList.Add(m_tenPetals);//save created petals animation object
			if(m_tenFlowerList.Count != 0){
				if(m_tenFlowerList.Count <= 10){
					// These placement formulas match the ten-or-more branch case for case.
					m_tenPetals.transform.position = new Vector3(1.5f+(m_tenFlowerList.Count-1)/5*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4-(m_tenFlowerList.Count-1)%5*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}else if(m_tenFlowerList.Count <= 20){
					m_tenPetals.transform.position = new Vector3(1.5f+((m_tenFlowerList.Count-1)/5-2)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4-((m_tenFlowerList.Count-1)%5+5)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}else if(m_tenFlowerList.Count <= 30){
					m_tenPetals.transform.position = new Vector3(1.5f+((m_tenFlowerList.Count-1)/5-2)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4-((m_tenFlowerList.Count-1)%5)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}else if(m_tenFlowerList.Count <= 40){
					m_tenPetals.transform.position = new Vector3(1.5f+((m_tenFlowerList.Count-1)/5-4)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4-((m_tenFlowerList.Count-1)%5+5)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}else if(m_tenFlowerList.Count <= 50){
					m_tenPetals.transform.position = new Vector3(1.5f+((m_tenFlowerList.Count-1)/5-8)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4-((m_tenFlowerList.Count-1)%5+10)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}else if(m_tenFlowerList.Count <= 60){
					m_tenPetals.transform.position = new Vector3(1.5f+((m_tenFlowerList.Count-1)/5-10)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4-((m_tenFlowerList.Count-1)%5+15)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}else if(m_tenFlowerList.Count <= 70){
					m_tenPetals.transform.position = new Vector3(1.5f+((m_tenFlowerList.Count-1)/5-10)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4-((m_tenFlowerList.Count-1)%5+10)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}else if(m_tenFlowerList.Count <= 80){
					m_tenPetals.transform.position = new Vector3(1.5f+((m_tenFlowerList.Count-1)/5-12)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4-((m_tenFlowerList.Count-1)%5+15)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}
			}else{
				m_tenPetals.transform.position = new Vector3(1.5f,3.7f,0);
			}
			//onepetal run
			Vector3[] m_tempOnePetalPos = new Vector3[m_onePetalList.Count];
			// Each petal's position, angles and scale are saved so it can be sent back if the
			// attempt is undone above level 1.
			Vector3[] m_tempOnePetalEul = new Vector3[m_onePetalList.Count];
			Vector3[] m_tempOnePetalScale = new Vector3[m_onePetalList.Count];
			for(int i=0; i<m_onePetalList.Count; i++){
				m_tempOnePetalPos[i] = m_onePetalList[i].transform.position;
				m_tempOnePetalEul[i] = m_onePetalList[i].transform.localEulerAngles;
				m_tempOnePetalScale[i] = m_onePetalList[i].transform.localScale;
			}
			if(m_tenFlowerList.Count-1 == 0){
			}else{
					m_tenPetals.transform.localScale = m_tenFlowerList[0].transform.localScale;
			}

				// Loose petals fill slots 0 upward. Slots from Count to 9 stay empty and are the
				// ones blinked below.
				for(int i=0; i<m_onePetalList.Count; i++){
					iTween.MoveTo(m_onePetalList[i],iTween.Hash("x",m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).position.x,
					                                            "y",m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).position.y, 
					                                            "time",0.5f,
					                                            "easeType","linear"));
					iTween.RotateTo(m_onePetalList[i],iTween.Hash("z",m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).localEulerAngles.z,
					                                              "time",0.5f,
					                                              "easeType","linear"));
					// The x and y scales are taken separately from the slot, each multiplied by
					// the flower's matching axis.
					iTween.ScaleTo(m_onePetalList[i],iTween.Hash("x",m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).localScale.x*m_tenPetals.transform.localScale.x,
					                                             "y",m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).localScale.y*m_tenPetals.transform.localScale.y,
					                                             "time",0.5f,
					                                             "easeType","linear"));
				}
					// At levels 0 and 1, the helper objects are hidden and m_controlArrow is set
					// while the petals are still flying.
					if(m_currentLevel < 2){
						m_rabbitGround.SetActive(false);
						m_hundredArrow.SetActive(false);
						m_oneArrow.SetActive(false);
						m_tenArrow.SetActive(false);
						m_thousandArrowFromHundred.SetActive(false);
						m_thousandArrowFromTen.SetActive(false);
						m_randomNum.SetActive(false);
						m_controlArrow = true;
						if(m_currentLevel == 1){
							for(int i=0; i<m_arrowList.Count; i++){
								// Destroy does not remove entries, so m_arrowList keeps its Count,
								// which the closing check compares with m_tempIndex.
								Destroy(m_arrowList[i]);
							}
							// At level 1 the player's BoxCollider2D gets a fixed size and offset.
							p_player.GetComponent<BoxCollider2D>().size = new Vector2(1.18f,2.97f);
							p_player.GetComponent<BoxCollider2D>().offset = new Vector2(0,0.05f);
						}
					}
					// 0.51 s outlasts the 0.5 s tweens. The petals are then snapped exactly onto
					// their slots, and the flower's "Red" sprite is shown.
					yield return new WaitForSeconds(0.51f);
					m_tenPetals.transform.Find("Red").GetComponent<SpriteRenderer>().enabled = true;
					for(int i=0; i<m_onePetalList.Count; i++){
									m_onePetalList[i].transform.position = m_tenPetals.transform.Find("FlowerBg").Find(i.ToString()).position;
					}				
					// With 7 petals, for example, "Red" children 7, 8 and 9 mark the three missing
					// petals. They blink on and off three times at 0.1 s per step and end hidden.
					for(int i=m_onePetalList.Count; i<10; i++){
									m_tenPetals.transform.Find("Red").Find(i.ToString()).gameObject.SetActive(true);
					}
					yield return new WaitForSeconds(0.1f);
					for(int i=m_onePetalList.Count; i<10; i++){
						m_tenPetals.transform.Find("Red").Find(i.ToString()).gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.1f);
					for(int i=m_onePetalList.Count; i<10; i++){
									m_tenPetals.transform.Find("Red").Find(i.ToString()).gameObject.SetActive(true);
					}
					yield return new WaitForSeconds(0.1f);
					for(int i=m_onePetalList.Count; i<10; i++){
									m_tenPetals.transform.Find("Red").Find(i.ToString()).gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.1f);
					for(int i=m_onePetalList.Count; i<10; i++){
									m_tenPetals.transform.Find("Red").Find(i.ToString()).gameObject.SetActive(true);
					}
					yield return new WaitForSeconds(0.1f);
					for(int i=m_onePetalList.Count; i<10; i++){
						m_tenPetals.transform.Find("Red").Find(i.ToString()).gameObject.SetActive(false);
					}

					// Above level 1 the attempt is undone: petals tween back to their saved pose,
					// and the flower is destroyed and removed from m_tenFlowerList. The flower
					// count is therefore back where it was before the call.
					if(m_currentLevel > 1){
						for(int i=0; i<m_onePetalList.Count; i++){
							iTween.MoveTo(m_onePetalList[i],iTween.Hash("x",m_tempOnePetalPos[i].x,
							                                            "y",m_tempOnePetalPos[i].y, 
							                                            "time",0.5f,
							                                            "easeType","linear"));
							iTween.RotateTo(m_onePetalList[i],iTween.Hash("z",m_tempOnePetalEul[i].z,
							                                              "time",0.5f,
							                                              "easeType","linear"));
							iTween.ScaleTo(m_onePetalList[i],iTween.Hash("x",m_tempOnePetalScale[i].x,
							                                             "y",m_tempOnePetalScale[i].y,
							                                             "time",0.5f,
							                                             "easeType","linear"));
						}
						Destroy(m_tenPetals);
						// The last element is m_tenPetals, added at the start of this branch.
						m_tenFlowerList.Remove(m_tenFlowerList[m_tenFlowerList.Count-1]);
						yield return new WaitForSeconds(0.5f);
						m_duringAnimation = false;	
					}else{
						// At levels 0 and 1 the petals become children of the flower so they
						// travel with it. Their local scale is reset to that of Red slot "0"
						// because they now sit in the flower's local space.
						for(int i=0; i<m_onePetalList.Count; i++){
							m_onePetalList[i].transform.SetParent(m_tenPetals.transform);
							m_onePetalList[i].transform.localScale = m_tenPetals.transform.Find("Red").Find(0.ToString()).localScale;
						}
						// Only y is tweened, down to -5.25 over 1 s, and the wait below matches
						// it.
						iTween.MoveTo(m_tenPetals,iTween.Hash("y",-5.25f,
						                                  	  "time",1f,
						                                  	  "easeType","linear"));
						yield return new WaitForSeconds(1f);
						// Setting m_testEnded to true stops the flag reset at the end, because this
						// path ends the step through Finish.
						m_testEnded = true;
						// The attempt is scored as not correct, and the beacon is set 0.15 to the
						// right of the flower's x before Finish is called.
						m_currentTestIsCorrect = false;
						p_beaconMiddle.transform.position = new Vector3(m_tenPetals.transform.position.x+0.15f,0,0);
						Finish();
					}
		}
		// Both branches reach this 0.5 s tail, including the undo path, which has already waited
		// 0.5 s.
		yield return new WaitForSeconds(0.5f);
		// && binds tighter than ||, so this reads: level 1 with m_tempIndex below the arrow count,
		// or any level other than 1. At level 1 with m_tempIndex at or past that count,
		// m_controlRodo and m_duringAnimation are left as they are.
		if(m_currentLevel == 1 && m_tempIndex < m_arrowList.Count || m_currentLevel != 1){
			if(!m_testEnded){
				m_controlRodo = false;
				m_duringAnimation = false;
			}
		}

	}
}
