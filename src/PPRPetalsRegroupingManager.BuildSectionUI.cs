/*
 * Builds the scene for one regrouping test: it sets the background, places the player and a
 * level-specific number display or button, spawns the green ground counter and five arrow objects,
 * then instantiates thousand, hundred, ten and one petal objects in the counts held by the
 * m_save*Num arrays at index m_currentTest. Each spawned object goes into its list, and each
 * list's count is written into the matching TextMesh on the green ground. Ten petals and one
 * petals share a five-colour cycle, and the one petals continue it from the last ten petal. On
 * level 1 it also lays out a grid of arrows whose count comes from carry arithmetic over those
 * list counts.
 */
using UnityEngine;
using Vectrosity;

public partial class PPRPetalsRegroupingManager : SectionManager
{
	protected override void BuildSectionUI()
	{
		// GameObject.Find returns null when no active object has this name, so the scene must
		// contain an active Background with a SpriteRenderer or this line throws.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;
		
		// Levels 0 and 1 get a clickable player and a visible number display, 2 and 3 get the
		// figure button and a hidden display; any other level skips both and goes straight to the
		// shared objects.
		if(m_currentLevel==0||m_currentLevel==1)
		{
			p_player.transform.position = new Vector3(-7.1f,-4.6f,0f);
			p_player.transform.localScale = new Vector3(0.6f,0.6f,0f);
			p_player.GetComponent<SpriteRenderer>().sortingOrder = 31;
			p_player.AddComponent<OnMouseAction>();
			// Resizing assumes the player already carries a BoxCollider2D; only OnMouseAction is
			// added here.
			p_player.GetComponent<BoxCollider2D>().size = new Vector2(2.6f, 2.97f);
			p_player.GetComponent<BoxCollider2D>().offset = new Vector2(0.7f, 0.05f);
			
			// Widens the beacon by 0.1 on top of its current x scale, so every call adds another
			// 0.1.
			p_beaconMiddle.transform.localScale = new Vector3(p_beaconMiddle.transform.localScale.x+0.1f,p_beaconMiddle.transform.localScale.y,p_beaconMiddle.transform.localScale.z);
			
			m_rabbitGround = Instantiate (m_rabbitGroundPrefab);
			m_rabbitGround.transform.position = new Vector3(-6.2f,-4.8f,0f);
			m_rabbitGround.transform.localScale = new Vector3(0.5f,0.5f,1f);
			
			m_randomNum = Instantiate (m_randomNumPrefab);
			m_randomNum.name = "randomnum";
			m_randomNum.transform.position = new Vector3(m_randomNum.transform.position.x,m_randomNum.transform.position.y-0.8f,0f);
			// The four digit labels read the m_tempSave*Test arrays at m_currentTest, and the
			// thousands digit gets a trailing comma, so digits 1, 2, 3, 4 show as "1," "2" "3"
			// "4".
			m_randomNum.transform.Find("Thousand").GetComponent<TextMesh>().text = m_tempSaveThousandTest[m_currentTest].ToString()+",";
			m_randomNum.transform.Find("Hundred").GetComponent<TextMesh>().text = m_tempSaveHundredTest[m_currentTest].ToString();
			m_randomNum.transform.Find("Ten").GetComponent<TextMesh>().text = m_tempSaveTenTest[m_currentTest].ToString();
			m_randomNum.transform.Find("One").GetComponent<TextMesh>().text = m_tempSaveOneTest[m_currentTest].ToString();
			
		} else if(m_currentLevel==3||m_currentLevel==2)
		{
			p_player.transform.position = new Vector3(-8.6f,-4.4f,0f);
			p_player.transform.localScale = new Vector3(0.6f,0.6f,0f);
			p_player.GetComponent<SpriteRenderer>().sortingOrder = 31;
			
			m_figureButton = Instantiate (m_figureButtonPrefab);
			// Hides the White child and lowers the button to y -9.7; its Ok background is drawn at
			// sorting order 12.
			m_figureButton.transform.Find("White").gameObject.SetActive(false);
			m_figureButton.transform.position = new Vector3(m_figureButton.transform.position.x,-9.7f,0f);
			m_figureButton.transform.Find("Purple/Ok/Bg").GetComponent<SpriteRenderer>().sortingOrder = 12;
			
			m_randomNum = Instantiate (m_randomNumPrefab);
			m_randomNum.name = "randomnum";
			m_randomNum.transform.position = new Vector3(0f,-3.9f,0f);
			// On these levels the display exists, at a fixed point, but starts hidden.
			m_randomNum.SetActive(false);
		}
		
		m_greenGround = Instantiate (m_greenGroundPrefab);
		m_greenGround.name = "greenground";
		// The shared objects are all moved down by 0.8, and the petal and arrow grids below
		// subtract the same 0.8.
		m_greenGround.transform.position = new Vector3(m_greenGround.transform.position.x,m_greenGround.transform.position.y-0.8f,0f);
		
		m_oneArrow = Instantiate (m_oneArrowPrefab);
		m_oneArrow.name = "onearrow";
		m_oneArrow.AddComponent<OnMouseAction>();		
		m_oneArrow.transform.position = new Vector3(m_oneArrow.transform.position.x+1.5f,m_oneArrow.transform.position.y-0.8f,0f);
		
		m_tenArrow = Instantiate (m_tenArrowPrefab);
		m_tenArrow.name = "tenarrow";
		m_tenArrow.AddComponent<OnMouseAction>();	
		m_tenArrow.transform.position = new Vector3(m_tenArrow.transform.position.x+4.5f-0.38f,m_tenArrow.transform.position.y-0.8f,0f);
		
		m_hundredArrow = Instantiate (m_hundredArrowPrefab);
		m_hundredArrow.name = "hundredarrow";
		m_hundredArrow.AddComponent<OnMouseAction>();
		m_hundredArrow.transform.position = new Vector3(m_hundredArrow.transform.position.x+4.0f-0.77f,m_hundredArrow.transform.position.y-0.7f-0.8f,0f);		

		// The thousands arrow from the tens reuses the hundreds-arrow prefab, and the one from the
		// hundreds below reuses the tens-arrow prefab; each is moved by its own offset from the
		// prefab position.
		m_thousandArrowFromTen = Instantiate (m_hundredArrowPrefab);
		m_thousandArrowFromTen.name = "thousandarrowfromten";
		m_thousandArrowFromTen.AddComponent<OnMouseAction>();		
		m_thousandArrowFromTen.transform.localScale = new Vector3(1f,1f,1f);
		m_thousandArrowFromTen.transform.position = new Vector3(m_thousandArrowFromTen.transform.position.x-0.77f,m_thousandArrowFromTen.transform.position.y+0.2f-0.8f,0f);
		
		m_thousandArrowFromHundred = Instantiate (m_tenArrowPrefab);
		m_thousandArrowFromHundred.name = "thousandarrowfromhundred";
		m_thousandArrowFromHundred.AddComponent<OnMouseAction>();	
		m_thousandArrowFromHundred.transform.position = new Vector3(m_thousandArrowFromHundred.transform.position.x,m_thousandArrowFromHundred.transform.position.y-0.8f,0f);
		
		// Thousand petals fill a grid three wide from (-6.8, 3.2), one sprite width per column and
		// one height per row; e.g. i = 4 sits in column 1 of row 1.
		for(int i=0;i<m_saveThousandNum[m_currentTest];i++)
		{
			m_thousandPetals = Instantiate (m_thousandPetalsPrefab);
			m_thousandPetals.name = "thousandpetal";
			// The base sprite is hidden and its ThousandFlower child shown instead, while the
			// parent's renderer bounds still set the grid spacing.
			m_thousandPetals.GetComponent<SpriteRenderer>().enabled = false;
			m_thousandPetals.transform.Find("ThousandFlower").gameObject.SetActive(true);
			m_thousandPetals.transform.localScale = new Vector3(0.2f,0.2f,1f);
			m_thousandPetals.transform.position = new Vector3(-6.8f+i%3*m_thousandPetals.GetComponent<Renderer>().bounds.size.x,4.0f-m_thousandPetals.GetComponent<Renderer>().bounds.size.y*(i/3)-0.8f,0f);
			m_thousandFlowersList.Add(m_thousandPetals);
		}
		// The label shows the list count, so it matches what was spawned.
		m_greenGround.transform.Find("Thousand").GetComponent<TextMesh>().text = m_thousandFlowersList.Count.ToString();
					
		for(int i=0;i<m_saveHundredNum[m_currentTest];i++)
		{
			m_hundredPetals = Instantiate (m_hundredPetalsPrefab);
			m_hundredPetals.name = "hundredpetal";
			m_hundredPetals.transform.localScale = new Vector3(0.21f,0.21f,1f);
			m_hundredPetals.transform.Find("Colour").gameObject.SetActive(true);
			// All ten Flower children, Flower0 to Flower9, start hidden.
			for(int j=0;j<10;j++)
			{
				m_hundredPetals.transform.Find("Colour").Find("Flower"+j.ToString()).gameObject.SetActive(false);
			}
			m_hundredFlowersList.Add(m_hundredPetals);
			
			// Up to ten hundred petals sit in two columns at x -2.3, odd i on the right, row i/2;
			// i = 0 gets the same (-2.3, 3.5) spot the even formula would give.
			if(m_saveHundredNum[m_currentTest]<=10)
			{
				if(i==0)
				{
					m_hundredPetals.transform.position = new Vector3(-2.3f,3.5f,0f);
				} else if(i%2!=0)
				{
					m_hundredPetals.transform.position = new Vector3(-2.3f+i%2*m_hundredPetals.GetComponent<Renderer>().bounds.size.x,4.0f-i/2*m_hundredPetals.GetComponent<Renderer>().bounds.size.y-0.5f,0f);
				} else if(i%2==0)
				{
					m_hundredPetals.transform.position = new Vector3(-2.3f,4.0f-i/2*m_hundredPetals.GetComponent<Renderer>().bounds.size.y-0.5f,0f);
				}	
			}
			else
			{
				// Above ten, petals shrink to 0.1 below 40 and 0.05 below 80; a count of 80 or
				// more keeps the 0.21 scale.
				if(m_saveHundredNum[m_currentTest]<40)
				{
					m_hundredPetals.transform.localScale = new Vector3(0.1f,0.1f,0f);
				} else if(m_saveHundredNum[m_currentTest]<80)
				{
					m_hundredPetals.transform.localScale = new Vector3(0.05f,0.05f,0f);
				}
				
				
				// Blocks of twenty fill two columns each: i < 20 in columns 0-1, rows 0-9; 20-39
				// in columns 2-3, rows 0-9; 40-59 in columns 0-1, rows 10-19; 60-79 in columns
				// 2-3, rows 10-19. For example, i = 45 is odd and lands in column 1, row 12. Any i
				// of 80 or more keeps its prefab position.
				if(i<20)
				{
					if(i%2!=0)
					{
						m_hundredPetals.transform.position = new Vector3(-2.3f+i%2*m_hundredPetals.GetComponent<Renderer>().bounds.size.x,4.0f-i/2*m_hundredPetals.GetComponent<Renderer>().bounds.size.y-0.5f,0f);
					}
					else if(i%2==0)
					{
						m_hundredPetals.transform.position = new Vector3(-2.3f,4.0f-i/2*m_hundredPetals.GetComponent<Renderer>().bounds.size.y-0.5f,0f);
					}	
				}
				
				else if(i<40)
				{
					if(i%2!=0)
					{
						m_hundredPetals.transform.position = new Vector3(-2.3f+(i%2+2)*m_hundredPetals.GetComponent<Renderer>().bounds.size.x,4.0f-(i-20)/2*m_hundredPetals.GetComponent<Renderer>().bounds.size.y-0.5f,0f);
					}
					else if(i%2==0)
					{
						m_hundredPetals.transform.position = new Vector3(-2.3f+2*m_hundredPetals.GetComponent<Renderer>().bounds.size.x,4.0f-(i-20)/2*m_hundredPetals.GetComponent<Renderer>().bounds.size.y-0.5f,0f);
					}	
				}
				
				else if(i<60)
				{
					if(i%2!=0)
					{
						m_hundredPetals.transform.position = new Vector3(-2.3f+i%2*m_hundredPetals.GetComponent<Renderer>().bounds.size.x,4.0f-(i-20)/2*m_hundredPetals.GetComponent<Renderer>().bounds.size.y-0.5f,0f);
					}
					else if(i%2==0)
					{
						m_hundredPetals.transform.position = new Vector3(-2.3f,4.0f-(i-20)/2*m_hundredPetals.GetComponent<Renderer>().bounds.size.y-0.5f,0f);
					}	
				}
				
				else if(i<80)
				{
					if(i%2!=0)
					{
						m_hundredPetals.transform.position = new Vector3(-2.3f+(i%2+2)*m_hundredPetals.GetComponent<Renderer>().bounds.size.x,4.0f-(i-40)/2*m_hundredPetals.GetComponent<Renderer>().bounds.size.y-0.5f,0f);
					}
					else if(i%2==0)
					{
						m_hundredPetals.transform.position = new Vector3(-2.3f+2*m_hundredPetals.GetComponent<Renderer>().bounds.size.x,4.0f-(i-40)/2*m_hundredPetals.GetComponent<Renderer>().bounds.size.y-0.5f,0f);
					}	
				}
			}
		}
		// Set only after the loop, so the label shows the final count.
		m_greenGround.transform.Find("Hundred").GetComponent<TextMesh>().text = m_hundredFlowersList.Count.ToString();
		
		for(int i=0;i<m_saveTenNum[m_currentTest];i++)
		{
			m_tenPetals = Instantiate (m_tenPetalsPrefab);
			m_tenPetals.name = "tenpetal";
			m_tenPetals.transform.localScale = new Vector3(0.4f,0.4f,0f);
			m_tenFlowerList.Add(m_tenPetals);
			
			// Up to ten ten-petals stand in two columns of five at x 1.5, spaced by the
			// YellowFlower child's bounds.
			if(m_saveTenNum[m_currentTest]<=10)
			{
				if(i<5)
				{
					m_tenPetals.transform.position = new Vector3(1.5f,4.0f-i*m_tenPetals.transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0f);
				}
				else
				{
					m_tenPetals.transform.position = new Vector3(1.5f+m_tenPetals.transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4.0f-(i-5)*m_tenPetals.transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0f);
				}
				
				// i % 5 picks which coloured child to show, cycling red, orange, yellow, blue,
				// purple.
				if(i%5==0)
				{
					m_tenPetals.transform.Find("RedFlower").gameObject.SetActive(true);
				} else if(i%5==1)
				{
					m_tenPetals.transform.Find("OrangerFlower").gameObject.SetActive(true);
				} else if(i%5==2)
				{
					m_tenPetals.transform.Find("YellowFlower").gameObject.SetActive(true);
				} else if(i%5==3)
				{
					m_tenPetals.transform.Find("BlueFlower").gameObject.SetActive(true);
				} else if(i%5==4)
				{
					m_tenPetals.transform.Find("PurpleFlower").gameObject.SetActive(true);
				}
				
			}
			else
			{
				// Above ten, ten petals shrink to 0.25 below 40 and 0.11 below 80; 80 or more keep
				// 0.4.
				if(m_saveTenNum[m_currentTest]<40)
				{
					m_tenPetals.transform.localScale = new Vector3(0.25f,0.25f,0f);
				} else if(m_saveTenNum[m_currentTest]<80)
				{
					m_tenPetals.transform.localScale = new Vector3(0.11f,0.11f,0f);
				}
				
				// Spacing comes from the first petal's YellowFlower, so every cell is the same
				// size. Each run of ten fills a two-column, five-row block, and the blocks tile a
				// four-column, twenty-row grid: 0-9 and 10-19 stack in columns 0-1, 20-39 in
				// columns 2-3, 40-59 in columns 0-1 rows 10-19, 60-79 in columns 2-3 rows 10-19.
				// For example, i = 37 gives column 7-4 = 3 and row 2+5 = 7. Any i of 80 or more
				// keeps its prefab position.
				if(i<10)
				{
					m_tenPetals.transform.position = new Vector3(1.5f+i/5*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4.0f-i%5*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0f);
				}
				else if(i<20)
				{
					m_tenPetals.transform.position = new Vector3(1.5f+(i/5-2)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4.0f-(i%5+5)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0f);
				}
				else if(i<30)
				{
					m_tenPetals.transform.position = new Vector3(1.5f+(i/5-2)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4.0f-i%5*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0f);		
				}
				else if(i<40)
				{
					m_tenPetals.transform.position = new Vector3(1.5f+(i/5-4)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4.0f-(i%5+5)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0f);	
				}
				else if(i<50)
				{
					m_tenPetals.transform.position = new Vector3(1.5f+(i/5-8)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4.0f-(i%5+10)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}
				else if(i<60)
				{
					m_tenPetals.transform.position = new Vector3(1.5f+(i/5-10)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4.0f-(i%5+15)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}
				else if(i<70)
				{
					m_tenPetals.transform.position = new Vector3(1.5f+(i/5-10)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4.0f-(i%5+10)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}
				else if(i<80)
				{
					m_tenPetals.transform.position = new Vector3(1.5f+(i/5-12)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.x,4.0f-(i%5+15)*m_tenFlowerList[0].transform.Find("YellowFlower").GetComponent<Renderer>().bounds.size.y-0.3f,0);
				}
				
				// Same five-colour cycle as the small layout above.
				if(i%5==0)
				{
					m_tenPetals.transform.Find("RedFlower").gameObject.SetActive(true);
				} else if(i%5==1)
				{
					m_tenPetals.transform.Find("OrangerFlower").gameObject.SetActive(true);
				} else if(i%5==2)
				{
					m_tenPetals.transform.Find("YellowFlower").gameObject.SetActive(true);
				} else if(i%5==3)
				{
					m_tenPetals.transform.Find("BlueFlower").gameObject.SetActive(true);
				} else if(i%5==4)
				{
					m_tenPetals.transform.Find("PurpleFlower").gameObject.SetActive(true);
				}
			}
		
		}
		m_greenGround.transform.Find("Ten").GetComponent<TextMesh>().text = m_tenFlowerList.Count.ToString();
					
		// m starts at the last ten petal's index, so the first group of one petals takes the next
		// colour in the cycle.
		int m = m_tenFlowerList.Count-1;
		for(int i=0;i<m_saveOneNum[m_currentTest];i++)
		{
			m_onePetals = Instantiate (m_onePetalsPrefab);
			m_onePetals.name = "onepetal"+i.ToString();
			// One petals get a random tilt between -90 and 90 degrees and a random spot inside x 5
			// to 7.5 and y -0.3 to 3.7, so they are scattered rather than gridded.
			m_onePetals.transform.eulerAngles = new Vector3(0f,0f,Random.Range(-90.0f,90.0f));			
			m_onePetals.transform.position = new Vector3(Random.Range(5f,7.5f),Random.Range(-0.3f,3.7f),0f);
			
			// When the test's tens digit is at least the number of ten petals, the last
			// m_tempSaveOneTest petals are split off into a group of their own colour.
			if(m_tempSaveTenTest[m_currentTest]>=m_saveTenNum[m_currentTest])
			{
				if(i<m_saveOneNum[m_currentTest]-m_tempSaveOneTest[m_currentTest])
				{
					// Every tenth petal starts a new group, so each ten one petals share one
					// colour; with three ten petals, m goes 3, 4, 5, giving blue, purple, red.
					if(i%10==0)
					{
						m++;
					}
					if(m%5==0)
					{
						m_onePetals.transform.Find("Red").gameObject.SetActive(true);
					} else if(m%5==1)
					{
						m_onePetals.transform.Find("Orange").gameObject.SetActive(true);
					} else if(m%5==2)
					{
						m_onePetals.transform.Find("Yellow").gameObject.SetActive(true);
					} else if(m%5==3)
					{
						m_onePetals.transform.Find("Blue").gameObject.SetActive(true);
					} else if(m%5==4)
					{
						m_onePetals.transform.Find("Purple").gameObject.SetActive(true);
					}
					
					m_onePetalList.Add(m_onePetals);
				}
				else
				{
					// The split point bumps m once and the remaining petals keep that colour. With
					// 23 ones and a ones digit of 5, i 0-9, 10-17 and 18-22 form the groups, where
					// the plain rule would split at 20.
					if(i==m_saveOneNum[m_currentTest]-m_tempSaveOneTest[m_currentTest])
					{
						m++;
					}
					if(m%5==0)
					{
						m_onePetals.transform.Find("Red").gameObject.SetActive(true);
					} else if(m%5==1)
					{
						m_onePetals.transform.Find("Orange").gameObject.SetActive(true);
					} else if(m%5==2)
					{
						m_onePetals.transform.Find("Yellow").gameObject.SetActive(true);
					} else if(m%5==3)
					{
						m_onePetals.transform.Find("Blue").gameObject.SetActive(true);
					} else if(m%5==4)
					{
						m_onePetals.transform.Find("Purple").gameObject.SetActive(true);
					}
					
					m_onePetalList.Add(m_onePetals);
				}
				
			}
			else
			{
				// Without the split, groups of ten change colour at i 0, 10, 20 and so on.
				if(i%10==0)
				{
					m++;
				}
				if(m%5==0)
				{
					m_onePetals.transform.Find("Red").gameObject.SetActive(true);
				} else if(m%5==1)
				{
					m_onePetals.transform.Find("Orange").gameObject.SetActive(true);
				} else if(m%5==2)
				{
					m_onePetals.transform.Find("Yellow").gameObject.SetActive(true);
				} else if(m%5==3)
				{
					m_onePetals.transform.Find("Blue").gameObject.SetActive(true);
				} else if(m%5==4)
				{
					m_onePetals.transform.Find("Purple").gameObject.SetActive(true);
				}
				
				m_onePetalList.Add(m_onePetals);
			}
			
		}
		// Every branch adds its petal to the list, so this count always equals m_saveOneNum at
		// m_currentTest.
		m_greenGround.transform.Find("One").GetComponent<TextMesh>().text = m_onePetalList.Count.ToString();
		
		if(m_currentLevel == 1)
		{
			// Adds the carries of a column-by-column regrouping: ones into tens, tens plus that
			// carry into hundreds, hundreds plus that carry into thousands. With 25 ones, 18 tens
			// and 3 hundreds this gives 2 + 2 + 0 = 4.
			int temp = m_onePetalList.Count/10+(m_onePetalList.Count/10+m_tenFlowerList.Count)/10+((m_onePetalList.Count/10+m_tenFlowerList.Count)/10+m_hundredFlowersList.Count)/10;
			if(temp>30)
			{
				// Above 30, the count is rebuilt by first splitting the ones into hundreds and a
				// remainder. With 350 ones and 5 tens the first formula gives 39, and this one
				// gives 3 + 5 + 1 + 0 + 0 = 9.
				temp = m_onePetalList.Count/100 + (m_onePetalList.Count-m_onePetalList.Count/100*100)/10 + (m_tenFlowerList.Count+(m_onePetalList.Count-m_onePetalList.Count/100*100)/10)/10 + (m_hundredFlowersList.Count+m_onePetalList.Count/100+(m_tenFlowerList.Count+(m_onePetalList.Count-m_onePetalList.Count/100*100)/10)/10)/10 + (m_tenFlowerList.Count+(m_onePetalList.Count-m_onePetalList.Count/100*100)/10)/100;
			}
			float x = 0f;
			for(int i=0;i<temp;i++)
			{
				m_arrow = Instantiate (m_arrowPrefab);
				// The grid starts at x -5 for fewer than five arrows, otherwise at x -4.
				if(temp<5)
				{
					x=-5f;
				}
				else
				{
					x=-4f;
				}
				
				// All three branches give the same result: column i % 5 going left by one arrow
				// width, row i / 5 going down from y -3.8. For example, i = 7 sits at x - 2w, one
				// arrow height below the first row.
				if(i%5==0&&i!=0)
				{
					m_arrow.transform.position = new Vector3(x-i%5*m_arrow.GetComponent<Renderer>().bounds.size.x,-3.0f-(i/5)*m_arrow.GetComponent<Renderer>().bounds.size.y-0.8f,0f);
				}
				else if(i==0)
				{
					m_arrow.transform.position = new Vector3(x,-3.8f,0f);
				}
				else if(i%5!=0)
				{
					m_arrow.transform.position = new Vector3(x-i%5*m_arrow.GetComponent<Renderer>().bounds.size.x,-3f-(i/5)*m_arrow.GetComponent<Renderer>().bounds.size.y-0.8f,0f);
				}
				// Every arrow is kept in m_arrowList in creation order.
				m_arrowList.Add(m_arrow);
			}
		}
	}	
}
