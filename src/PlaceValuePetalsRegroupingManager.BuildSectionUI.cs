/*
 * Builds the scene for the current test of a place-value regrouping exercise. It places the player
 * and level-specific widgets, then creates a green ground with five clickable regrouping arrows.
 * Next it instantiates thousand, hundred, ten and one flowers from the m_save*Num counts at index
 * m_currentTest and lays them out in grids spaced by renderer bounds. Created objects are appended
 * to m_thousandFlowersList, m_hundredFlowersList, m_tenFlowerList, m_onePetalList and m_arrowList,
 * and each list count is written into the matching TextMesh on the green ground. The ten flowers
 * must be built before the ones, because the ones' colours continue the ten flowers' five-colour
 * cycle. Levels 0–2 also get a digit display and a row of arrows whose count is derived from the
 * place counts, while level 3 gets a button and a hidden number display.
 */
using UnityEngine;

public partial class PlaceValuePetalsRegroupingManager : SectionManager
{
	//===================================== UI =======================================
	protected override void BuildSectionUI()
	{
		//Set Background to white.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;

		// Levels 0 to 2 share one layout and level 3 takes the else-if branch. Any other level
		// value skips both, so no player placement, rabbit or number display is made for it.
		if(m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2){
			p_player.transform.position = new Vector3(-7.1f, -4.4f, 0f);
			p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
			p_player.GetComponent<SpriteRenderer>().sortingOrder = 31;
			// Levels 0–2 add an OnMouseAction component to the player each time this runs; the
			// level-3 branch adds none.
			p_player.AddComponent<OnMouseAction>();

			//Create h2 rabbit.
			m_rabbitGround = Instantiate(m_rabbitGroundPrefab);
			m_rabbitGround.transform.position = new Vector3(-6.1f, -4.6f, 0);
			m_rabbitGround.transform.localScale = new Vector3(0.5f, 0.5f, 1);

			//Create random number(h2).
			m_randomNum = Instantiate(m_randomNumPrefab);
			m_randomNum.name = "randomnum";
			// Shifted 0.8 units down from the prefab's own position, the same downward offset used
			// for most objects created below.
			m_randomNum.transform.position = new Vector3(m_randomNum.transform.position.x, m_randomNum.transform.position.y - 0.8f, 0);
			// Digits come from the m_tempSave*Test arrays at m_currentTest, while the flowers
			// further down come from the m_save*Num arrays. The thousands digit gets a trailing
			// comma, and the others become text by concatenating an empty string.
			m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text = m_tempSaveThousandTest[m_currentTest] + ",";
			m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text = m_tempSaveHundredTest[m_currentTest]+ "";
			m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text = m_tempSaveTenTest[m_currentTest] + "";
			m_randomNum.transform.Find("One").GetComponent<TextMesh>().text = m_tempSaveOneTest[m_currentTest] + "";
		}
		else if(m_currentLevel == 3){
			p_player.transform.position = new Vector3(-8.6f, -4.4f, 0f);
			p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
			p_player.GetComponent<SpriteRenderer>().sortingOrder = 31;

			// Level 3 uses a figure button instead of the rabbit: its White child is hidden, it is
			// moved to y = -9.5, and the Ok background is drawn at sorting order 12.
			m_figureButton = Instantiate(m_figureButtonPrefab);
			m_figureButton.transform.Find("White").gameObject.SetActive(false);
			m_figureButton.transform.position = new Vector3(m_figureButton.transform.position.x, -9.5f, 0f);
			m_figureButton.transform.Find("Purple/Ok/Bg").GetComponent<SpriteRenderer>().sortingOrder = 12;

			//Create h3 random number.
			m_randomNum = Instantiate(m_randomNumPrefab);
			m_randomNum.name = "randomnum";
			m_randomNum.transform.position = new Vector3(0f, -3.9f, 0f);
			// Created but deactivated, so the level-3 number display stays invisible until
			// something else activates it.
			m_randomNum.SetActive(false);
		}

		//Create green ground.
		m_greenGround = Instantiate(m_greenGroundPrefab);
		m_greenGround.name = "greenground";
		// The green ground's Thousand, Hundred, Ten and One text meshes are filled later, once the
		// matching flower lists have been built.
		m_greenGround.transform.position = new Vector3(m_greenGround.transform.position.x, m_greenGround.transform.position.y - 0.8f, 0);

		//Create green ground arrow1 (one). 
		m_oneArrow = Instantiate(m_oneArrowPrefab);
		m_oneArrow.name = "onearrow";
		// Each of the five arrows gets OnMouseAction and its own name, and is offset from its
		// prefab position. The x offsets +2, +4.5 and +4 set the one, ten and hundred arrows
		// apart.
		m_oneArrow.AddComponent<OnMouseAction>();
		m_oneArrow.transform.position = new Vector3(m_oneArrow.transform.position.x + 2f, m_oneArrow.transform.position.y - 0.8f, 0);

		//Create green ground arrow2 (t).
		m_tenArrow = Instantiate(m_tenArrowPrefab);
		m_tenArrow.name = "tenarrow";
		m_tenArrow.AddComponent<OnMouseAction>();
		m_tenArrow.transform.position = new Vector3(m_tenArrow.transform.position.x + 4.5f, m_tenArrow.transform.position.y - 0.8f, 0);

		//Create green ground arrow3 (h).
		m_hundredArrow = Instantiate(m_hundredArrowPrefab);
		m_hundredArrow.name = "hundredarrow";
		m_hundredArrow.AddComponent<OnMouseAction>();
		m_hundredArrow.transform.position = new Vector3(m_hundredArrow.transform.position.x + 4f, m_hundredArrow.transform.position.y - 0.7f - 0.8f, 0);

		//Create green ground arrow4 (th from ten).
		m_thousandArrowFromTen = Instantiate(m_hundredArrowPrefab);
		// Built from the hundred-arrow prefab but left at that prefab's x, nudged up by 0.2, with
		// its scale reset to 1.
		m_thousandArrowFromTen.name = "thousandarrowfromten";
		m_thousandArrowFromTen.AddComponent<OnMouseAction>();
		m_thousandArrowFromTen.transform.localScale = new Vector3(1f, 1f, 1f);
		m_thousandArrowFromTen.transform.position = new Vector3(m_thousandArrowFromTen.transform.position.x, m_thousandArrowFromTen.transform.position.y + 0.2f - 0.8f, 0);

		//Create green ground arrow5 (th from hundred).
		m_thousandArrowFromHundred = Instantiate(m_tenArrowPrefab);
		// Built from the ten-arrow prefab but placed at that prefab's own x, without the +4.5 used
		// for m_tenArrow.
		m_thousandArrowFromHundred.name = "thousandarrowfromhundred";
		m_thousandArrowFromHundred.AddComponent<OnMouseAction>();
		m_thousandArrowFromHundred.transform.position = new Vector3(m_thousandArrowFromHundred.transform.position.x, m_thousandArrowFromHundred.transform.position.y - 0.8f, 0);

		//Thousand's flower.
		for(int i = 0; i < m_saveThousandNum[m_currentTest]; i++){
			//Create thousand flower.
			m_thousandPetals = Instantiate(m_thousandPetalsPrefab);
			// m_thousandPetals only holds the latest instance; the list keeps every one created.
			m_thousandPetals.name = "thousandpetal";
			m_thousandPetals.transform.Find("ThousandFlower").gameObject.SetActive(true);
			m_thousandPetals.transform.localScale = new Vector3(0.45f, 0.45f, 1f);
			// Three per row: column i%3 and row i/3 step by the flower's scaled renderer width and
			// height from (-6.35, 3.2). For i = 4 that gives column 1, row 1.
			m_thousandPetals.transform.position = new Vector3(-6.35f + i%3 * m_thousandPetals.GetComponent<Renderer>().bounds.size.x,
				                                              4 - m_thousandPetals.GetComponent<Renderer>().bounds.size.y * (i/3) - 0.8f, 0);
			m_thousandFlowersList.Add(m_thousandPetals);
		}
		// Reads the list count rather than m_saveThousandNum, so any entries already in the list
		// before this call are counted too.
		m_greenGround.transform.Find("Thousand").GetComponent<TextMesh>().text = m_thousandFlowersList.Count + "";

		//Hundred's flower.
		for(int i = 0; i < m_saveHundredNum[m_currentTest]; i++){
			//Create hundred flower.
			m_hundredPetals = Instantiate(m_hundredPetalsPrefab);
			m_hundredPetals.name = "hundredpetal";
			// Turns on the Colour child and then switches off its children Flower0 to Flower9, so
			// each hundred flower starts with none of them shown. Transform.Find returns null for
			// a missing name, which would throw here.
			m_hundredPetals.transform.Find("Colour").gameObject.SetActive(true);
			for(int j = 0; j < 10; j++){
				m_hundredPetals.transform.Find("Colour").Find("Flower"+j).gameObject.SetActive(false);
			}
			m_hundredFlowersList.Add(m_hundredPetals);
		}
		m_greenGround.transform.Find("Hundred").GetComponent<TextMesh>().text = m_hundredFlowersList.Count + "";

		// Positions are set in a second pass because the layout depends on the final count. Up to
		// 10 flowers use a two-column grid at prefab scale; more than 10 shrinks every flower to
		// 0.06 and packs them in blocks of five rows.
		for(int i = 0; i < m_hundredFlowersList.Count; i++){
			if(m_hundredFlowersList.Count <= 10){
				// i = 0 sits at (-2, 3.2), the same spot the even-index formula gives for row 0.
				if(i == 0){
					m_hundredFlowersList[i].transform.position = new Vector3(-2f, 3.2f, 0);
				}
				else if(i % 2 != 0){
					// Odd indices go one width right of x = -2 and even ones stay at x = -2, both
					// in row i/2. So i = 3 lands in the right column of the second row.
					m_hundredFlowersList[i].transform.position = new Vector3(-2 + (i%2) * m_hundredFlowersList[i].GetComponent<Renderer>().bounds.size.x, 
					                                                         4 - (i/2) * m_hundredFlowersList[i].GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
				}
				else if(i % 2 == 0){
					m_hundredFlowersList[i].transform.position = new Vector3(-2, 4 - (i/2) * m_hundredFlowersList[i].GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
				}
			}
			else{
				// Scale is set before the bounds are read, so the spacing uses the shrunk size.
				m_hundredFlowersList[i].transform.localScale = new Vector3(0.06f, 0.06f, 0f);
				// Each block is four columns by five rows, filled top to bottom per column.
				// Indices 0–19 fill columns 0–3 rows 0–4, 20–39 rows 5–9, and 40–59 rows 10–14.
				// Indices 60–79 move to columns 4–7 rows 0–4, and 80 onward sit in columns 4–7
				// rows 5–9.
				if(i<10){
					m_hundredFlowersList[i].transform.position = new Vector3(-2.5f + (i/5) * m_hundredFlowersList[i].GetComponent<Renderer>().bounds.size.x, 
					                                                         4 - (i%5) * m_hundredFlowersList[i].GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
				}
				else if(i<20){
					// From here the first flower's bounds drive the spacing; every flower in this
					// branch shares the 0.06 scale, so the size matches.
					m_hundredFlowersList[i].transform.position = new Vector3(-2.5f + (i/5) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
					                                                         4 - (i%5) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
				}
				else if(i<40){
					m_hundredFlowersList[i].transform.position = new Vector3(-2.5f + ((i/5-4)) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
					                                                         4 - ((i%5)+5) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
				}
				else if(i<60){
					// Example: i = 47 gives column 47/5 - 8 = 1 and row 47%5 + 10 = 12.
					m_hundredFlowersList[i].transform.position = new Vector3(-2.5f + ((i/5-8)) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
					                                                         4 - ((i%5)+10) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
				}
				else if(i<80){
					m_hundredFlowersList[i].transform.position = new Vector3(-2.5f + ((i/5-8)) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
					                                                         4 - (i%5) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
				}
				else{
					m_hundredFlowersList[i].transform.position = new Vector3(-2.5f + ((i/5-12)) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x, 
					                                                         4 - ((i%5)+5) * m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
				}
			}
		}

		//Ten's flower.
		for(int i = 0; i < m_saveTenNum[m_currentTest]; i++){
			//Create ten flower.
			m_tenPetals = Instantiate(m_tenPetalsPrefab);
			m_tenPetals.name = "tenpetal";
			// Starts at 0.3; the layouts for more than 10 flowers override this with 0.15 or
			// 0.075.
			m_tenPetals.transform.localScale = new Vector3(0.3f, 0.3f, 0f);
			// Added before positioning, so m_tenFlowerList[0] already exists when i = 0, and later
			// flowers measure their spacing from it.
			m_tenFlowerList.Add(m_tenPetals);
			// For levels outside 0–3, ten flowers are still created and counted but keep the
			// prefab position and get no colour child turned on.
			if(m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3){
				// Up to ten flowers form two columns of five at 0.3 scale, with the second column
				// one YellowFlower width right of x = 2.5.
				if(m_saveTenNum[m_currentTest] <= 10){
					if(i<5){
						m_tenPetals.transform.position = new Vector3(2.5f, 4 - i * m_tenPetals.transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y -0.8f, 0);
					}
					else{
						m_tenPetals.transform.position = new Vector3(2.5f + m_tenPetals.transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 
						                                             4 - (i-5) * m_tenPetals.transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y -0.8f, 0);
					}

					// The colour children cycle by i%5 in the order Red, Oranger, Yellow, Blue,
					// Purple, and the one petals below continue this cycle.
					if(i % 5 == 0){
						m_tenPetals.transform.Find("RedFlower").gameObject.SetActive(true);
					}
					else if(i % 5 == 1){
						m_tenPetals.transform.Find("OrangerFlower").gameObject.SetActive(true);
					}
					else if(i % 5 == 2){
						m_tenPetals.transform.Find("YellowFlower").gameObject.SetActive(true);
					}
					else if(i % 5 == 3){
						m_tenPetals.transform.Find("BlueFlower").gameObject.SetActive(true);
					}
					else if(i % 5 == 4){
						m_tenPetals.transform.Find("PurpleFlower").gameObject.SetActive(true);
					}
				}
				else{
					// This covers level 1 at any count above 10, or levels 0, 2 and 3 with 11–20
					// flowers. They use 0.15 scale in columns of five from x = 2: indices 0–9 fill
					// columns 0–1 in rows 0–4, and 10 onward restart at column 0 in rows 5–9.
					if((m_currentLevel == 1)||(m_currentLevel == 0 && m_saveTenNum[m_currentTest] <=20)||(m_currentLevel == 2 && m_saveTenNum[m_currentTest] <= 20) 
					   ||(m_currentLevel == 3 && m_saveTenNum[m_currentTest] <=20)){
						if(i<10){
							m_tenPetals.transform.localScale = new Vector3(0.15f, 0.15f, 0f);
							m_tenPetals.transform.position = new Vector3(2f + ((i/5)* m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x), 
							                                             4 - (i%5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y -0.8f, 0);
						}
						else{
							m_tenPetals.transform.localScale = new Vector3(0.15f, 0.15f, 0f);
							// Example: i = 13 gives column 13/5 - 2 = 0 and row 13%5 + 5 = 8.
							m_tenPetals.transform.position = new Vector3(2f + ((i/5-2)) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 
							                                             4 - ((i%5)+5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
						}
					}
					else if(m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 0){
						// Above 20 flowers, levels 0, 2 and 3 stack blocks of four columns by five
						// rows downward. Indices 0–19 take rows 0–4, 20–39 rows 5–9, 40–59 rows
						// 10–14 and 60–79 rows 15–19, while 80 onward go to columns 4–7 rows 0–4.
						if(i<20){
							// Scale follows the total count: under 40 keeps 0.15 and 40 or more
							// uses 0.075. Indices from 40 up exist only in the second case, so
							// they are always 0.075.
							if(m_saveTenNum[m_currentTest] < 40){
								m_tenPetals.transform.localScale = new Vector3(0.15f, 0.15f, 0f);
								m_tenPetals.transform.position = new Vector3(2f + ((i/5)* m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x), 
								                                             4 - (i%5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y -0.8f, 0);
							}
							else{
								m_tenPetals.transform.localScale = new Vector3(0.075f, 0.075f, 0f);
								m_tenPetals.transform.position = new Vector3(2f + ((i/5)* m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x), 
								                                             4 - (i%5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y -0.8f, 0);
							}
						}
						else if(i<40){
							if(m_saveTenNum[m_currentTest] < 40){
								m_tenPetals.transform.localScale = new Vector3(0.15f, 0.15f, 0f);
								m_tenPetals.transform.position = new Vector3(2f + ((i/5-4)) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 
								                                             4 - ((i%5)+5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
							}
							else{
								m_tenPetals.transform.localScale = new Vector3(0.075f, 0.075f, 0f);
								m_tenPetals.transform.position = new Vector3(2f + ((i/5-4)) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 
								                                             4 - ((i%5)+5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
							}
						}
						else if(i<60){
							m_tenPetals.transform.localScale = new Vector3(0.075f, 0.075f, 0f);
							m_tenPetals.transform.position = new Vector3(2f + ((i/5-8)) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 
							                                             4 - ((i%5)+10) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
						}
						else if(i<80){
							m_tenPetals.transform.localScale = new Vector3(0.075f, 0.075f, 0f);
							// i/5 - 12 maps indices 60–79 back to columns 0–3. For example, i = 66
							// gives column 1 and row 66%5 + 15 = 16.
							m_tenPetals.transform.position = new Vector3(2f + ((i/5-12)) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 
							                                             4 - ((i%5)+15) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
						}
						else{
							m_tenPetals.transform.localScale = new Vector3(0.075f, 0.075f, 0f);
							// Here i/5 - 12 gives columns 4–7 for indices 80–99, back on rows 0–4
							// beside the first block.
							m_tenPetals.transform.position = new Vector3(2f + ((i/5-12)) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x, 
							                                             4 - (i%5) * m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y - 0.8f, 0);
						}
					}

					if(i % 5 == 0){
						m_tenPetals.transform.Find("RedFlower").gameObject.SetActive(true);
					}
					else if(i % 5 == 1){
						m_tenPetals.transform.Find("OrangerFlower").gameObject.SetActive(true);
					}
					else if(i % 5 == 2){
						m_tenPetals.transform.Find("YellowFlower").gameObject.SetActive(true);
					}
					else if(i % 5 == 3){
						m_tenPetals.transform.Find("BlueFlower").gameObject.SetActive(true);
					}
					else if(i % 5 == 4){
						m_tenPetals.transform.Find("PurpleFlower").gameObject.SetActive(true);
					}
				}
			}
		}
		m_greenGround.transform.Find("Ten").GetComponent<TextMesh>().text = m_tenFlowerList.Count + "";

		// The colour index for the ones starts one below the ten count and is bumped at the first
		// petal, so the first group of ten ones takes the colour after the last ten flower. For
		// example, 3 ten flowers (Red, Oranger, Yellow) give 2, which is bumped to 3, so the first
		// ones are Blue.
		int tempFlowerColorDivisionValue = m_tenFlowerList.Count - 1;

		//One's flower.
		for(int i = 0; i < m_saveOneNum[m_currentTest]; i++){
			// Levels 0–2 create one petal per unit with a random tilt within ±90° at a random spot
			// in x 5.5–7.5, y -0.3–3.7.
			if(m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2){
				m_onePetals = Instantiate(m_onePetalsPrefab);
				m_onePetals.name = "onepetal" + i;
				m_onePetals.transform.eulerAngles = new Vector3(0, 0, Random.Range(-90f, 90f));
				m_onePetals.transform.position = new Vector3(Random.Range(5.5f, 7.5f), Random.Range(-0.3f, 3.7f), 0f);

				// When the display's tens digit is at least the ten-flower count, only the first
				// (digit − count) × 10 petals are coloured in groups of ten, and the rest share
				// one more colour. Example: digit 5, 3 ten flowers and index starting at 2 give
				// petals 0–9 Blue, 10–19 Purple and 20 onward Red. When the digit equals the
				// count, the boundary is 0 and every petal takes one colour.
				if(m_tempSaveTenTest[m_currentTest] >= m_saveTenNum[m_currentTest]){
					if(i < (m_tempSaveTenTest[m_currentTest] - m_saveTenNum[m_currentTest]) * 10){
						if(i % 10 == 0){
							tempFlowerColorDivisionValue++;
						}
						if(tempFlowerColorDivisionValue % 5 == 0){
							m_onePetals.transform.Find("Red").gameObject.SetActive(true);
						}
						else if(tempFlowerColorDivisionValue % 5 == 1){
							m_onePetals.transform.Find("Orange").gameObject.SetActive(true);
						}
						else if(tempFlowerColorDivisionValue % 5 == 2){
							m_onePetals.transform.Find("Yellow").gameObject.SetActive(true);
						}
						else if(tempFlowerColorDivisionValue % 5 == 3){
							m_onePetals.transform.Find("Blue").gameObject.SetActive(true);
						}
						else if(tempFlowerColorDivisionValue % 5 == 4){
							m_onePetals.transform.Find("Purple").gameObject.SetActive(true);
						}
						m_onePetalList.Add(m_onePetals);
					}
					else{
						if(i == (m_tempSaveTenTest[m_currentTest] - m_saveTenNum[m_currentTest]) * 10){
							tempFlowerColorDivisionValue++;
						}
						if(tempFlowerColorDivisionValue % 5 == 0){
							m_onePetals.transform.Find("Red").gameObject.SetActive(true);
						}
						else if(tempFlowerColorDivisionValue % 5 == 1){
							m_onePetals.transform.Find("Orange").gameObject.SetActive(true);
						}
						else if(tempFlowerColorDivisionValue % 5 == 2){
							m_onePetals.transform.Find("Yellow").gameObject.SetActive(true);
						}
						else if(tempFlowerColorDivisionValue % 5 == 3){
							m_onePetals.transform.Find("Blue").gameObject.SetActive(true);
						}
						else if(tempFlowerColorDivisionValue % 5 == 4){
							m_onePetals.transform.Find("Purple").gameObject.SetActive(true);
						}
						m_onePetalList.Add(m_onePetals);
					}
				}
				else{
					// When the digit is below the ten count, every group of ten petals moves to
					// the next colour.
					if(i % 10 == 0){
						tempFlowerColorDivisionValue++;
					}
					if(tempFlowerColorDivisionValue % 5 == 0){
						m_onePetals.transform.Find("Red").gameObject.SetActive(true);
					}
					else if(tempFlowerColorDivisionValue % 5 == 1){
						m_onePetals.transform.Find("Orange").gameObject.SetActive(true);
					}
					else if(tempFlowerColorDivisionValue % 5 == 2){
						m_onePetals.transform.Find("Yellow").gameObject.SetActive(true);
					}
					else if(tempFlowerColorDivisionValue % 5 == 3){
						m_onePetals.transform.Find("Blue").gameObject.SetActive(true);
					}
					else if(tempFlowerColorDivisionValue % 5 == 4){
						m_onePetals.transform.Find("Purple").gameObject.SetActive(true);
					}
					m_onePetalList.Add(m_onePetals);
				}
			}
			else if(m_currentLevel == 3){
				// Level 3 colours the first hundreds × 100 + tens × 10 petals in groups of ten.
				// Petals beyond that bound use a wider x range starting at 4.5.
				if(i < m_saveHundredNum[m_currentTest] * 100 + m_saveTenNum[m_currentTest] * 10){
					m_onePetals = Instantiate(m_onePetalsPrefab);
					m_onePetals.name = "onepetal" + i;
					m_onePetals.transform.eulerAngles = new Vector3(0, 0, Random.Range(-90f, 90f));
					m_onePetals.transform.position = new Vector3(Random.Range(5.5f, 7.5f), Random.Range(-0.3f, 3.7f), 0f);
					if(i % 10 == 0){
						tempFlowerColorDivisionValue++;
					}
					if(tempFlowerColorDivisionValue % 5 == 0){
						m_onePetals.transform.Find("Red").gameObject.SetActive(true);
					}
					else if(tempFlowerColorDivisionValue % 5 == 1){
						m_onePetals.transform.Find("Orange").gameObject.SetActive(true);
					}
					else if(tempFlowerColorDivisionValue % 5 == 2){
						m_onePetals.transform.Find("Yellow").gameObject.SetActive(true);
					}
					else if(tempFlowerColorDivisionValue % 5 == 3){
						m_onePetals.transform.Find("Blue").gameObject.SetActive(true);
					}
					else if(tempFlowerColorDivisionValue % 5 == 4){
						m_onePetals.transform.Find("Purple").gameObject.SetActive(true);
					}
					m_onePetalList.Add(m_onePetals);
				}
				else{
					m_onePetals = Instantiate(m_onePetalsPrefab);
					m_onePetals.name = "onepetal" + i;
					m_onePetals.transform.eulerAngles = new Vector3(0, 0, Random.Range(-90f, 90f));
					m_onePetals.transform.position = new Vector3(Random.Range(4.5f, 7.5f), Random.Range(-0.3f, 3.7f), 0f);
					// Past that bound the colour index advances only at i equal to tens × 10. That
					// index is this branch's first petal only when the hundreds count is zero;
					// otherwise the remaining petals keep the last group's colour.
					if(i == m_saveTenNum[m_currentTest] * 10){
						tempFlowerColorDivisionValue++;
					}
					if(tempFlowerColorDivisionValue % 5 == 0){
						m_onePetals.transform.Find("Red").gameObject.SetActive(true);
					}
					else if(tempFlowerColorDivisionValue % 5 == 1){
						m_onePetals.transform.Find("Orange").gameObject.SetActive(true);
					}
					else if(tempFlowerColorDivisionValue % 5 == 2){
						m_onePetals.transform.Find("Yellow").gameObject.SetActive(true);
					}
					else if(tempFlowerColorDivisionValue % 5 == 3){
						m_onePetals.transform.Find("Blue").gameObject.SetActive(true);
					}
					else if(tempFlowerColorDivisionValue % 5 == 4){
						m_onePetals.transform.Find("Purple").gameObject.SetActive(true);
					}
					m_onePetalList.Add(m_onePetals);
				}
			}
		}
		// Levels other than 0–3 add no petals in the loop above.
		m_greenGround.transform.Find("One").GetComponent<TextMesh>().text = m_onePetalList.Count + "";

		// Only levels 0–2 get the row of arrow markers.
		if(m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2){
			// Adds the whole tens carried at each place: ones/10 into tens, then (that carry +
			// tens)/10 into hundreds, then (that carry + hundreds)/10 into thousands. Example: 25
			// ones, 8 tens and 3 hundreds give 2 + 1 + 0 = 3.
			int arrowValue = (m_onePetalList.Count / 10) + (m_onePetalList.Count / 10 + m_tenFlowerList.Count) / 10 + 
				(((m_onePetalList.Count / 10) + m_tenFlowerList.Count) / 10 + m_hundredFlowersList.Count) / 10;
			// Above 30, the count is recomputed after first taking whole hundreds out of the ones.
			// It adds ones/100, the remaining ones/10, the tens and hundreds carries, and a
			// tens/100 term. Example: 350 ones, 5 tens and 0 hundreds give 39 at first, then 3 + 5
			// + 1 + 0 + 0 = 9.
			if(arrowValue > 30){
				arrowValue = (m_onePetalList.Count / 100) + (m_onePetalList.Count - (m_onePetalList.Count / 100 * 100)) / 10 + 
					(m_tenFlowerList.Count + ((m_onePetalList.Count - (m_onePetalList.Count / 100 * 100)) / 10)) / 10 + 
						(m_hundredFlowersList.Count + (m_onePetalList.Count / 100) + (m_tenFlowerList.Count + ((m_onePetalList.Count - (m_onePetalList.Count / 100 * 100)) / 10)) / 10) / 10 +
					(m_tenFlowerList.Count + ((m_onePetalList.Count - (m_onePetalList.Count / 100 * 100)) / 10)) / 100;
			}

			// startValue is reassigned on each pass but depends only on arrowValue: −5 for fewer
			// than five arrows and −4 otherwise.
			float startValue = 0f;

			// Arrows run leftward in rows of five from startValue at y = -3.8, with each new row
			// one arrow height lower. A zero arrowValue creates none. The i%5 == 0 and i%5 != 0
			// branches use the same formula; for example, i = 7 goes two widths left of startValue
			// in row 1.
			for(int i = 0; i < arrowValue; i++){
				m_arrow = Instantiate(m_arrowPrefab);
				if(arrowValue < 5){
					startValue = -5f;
				}
				else{
					startValue = -4f;
				}
				if(i%5 == 0 && i!=0){
					m_arrow.transform.position = new Vector3(startValue - (i%5) * m_arrow.GetComponent<Renderer>().bounds.size.x, -3f - (i/5) * m_arrow.GetComponent<Renderer>().bounds.size.y -0.8f, 0);
				}
				else if(i == 0){
					m_arrow.transform.position = new Vector3(startValue, -3f - .8f, 0);
				}
				else if(i%5 != 0){
					m_arrow.transform.position = new Vector3(startValue - (i%5) * m_arrow.GetComponent<Renderer>().bounds.size.x, -3f - (i/5) * m_arrow.GetComponent<Renderer>().bounds.size.y -0.8f, 0);
				}
				m_arrowList.Add(m_arrow);
			}
		}
	}
}
