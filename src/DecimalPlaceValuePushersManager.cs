/*
 * Runs a place-value game of six tests: each shows a random whole number from 100 to 99999 as
 * digits over a row of cubes, drawn with two decimal places, and asks the player to pick the cube
 * for a named place. InitGameVariables picks every test's number and target place once at start.
 * BuildSectionUI builds the scene for the current test through ResolutionNumber, InitInterface and
 * initPlace. A cube click runs the Submit coroutine, which animates the chosen place value into
 * its column and then starts Examine to play the balloon or mushroom outcome. NewTest tears
 * everything down and rebuilds for m_currentTest, so the same numbers recur on a retry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DecimalPlaceValuePushersManager : SectionManager
{

	private GameObject m_bj;
	private GameObject m_bjbd;
	private GameObject m_balloon;
	private GameObject m_mushroom;
	private GameObject m_wall;
	private GameObject m_cube;
	private GameObject m_text;
	private GameObject m_word;
	private GameObject m_point1;
	private GameObject m_point2;
	/// <summary>
	/// Cube the pointer last entered or pressed; its highlight and normal sprites are toggled when
	/// a click is accepted.
	/// </summary>
	private GameObject m_obj;
	/// <summary>
	/// Cube that counts as pressed; on tablets a touch-up only submits if it lands on this same
	/// cube, and leaving that cube clears it.
	/// </summary>
	private GameObject m_obj2;
	/// <summary>
	/// Index into m_listnumber and m_listplace; it only advances in Finish after a correct answer.
	/// </summary>
	private int m_currentTest; 
	private bool m_currentTestIsCorrect = false; 
	/// <summary>
	/// Set once a cube is submitted; MouseActions ignores all input while it is true, and only
	/// NewTest clears it.
	/// </summary>
	private bool m_duringAnimation = false;
	private int m_currentLevel = -1;
	private int m_maxTest = 6;

	private List<GameObject> m_listText = new List<GameObject>();
	/// <summary>
	/// Five digit texts of the current number: index 0 holds its last digit and index 4 its first,
	/// matching the cube and place indices.
	/// </summary>
	private List<GameObject> m_listText1 = new List<GameObject>();
	/// <summary>
	/// Digit texts of the place value that flies into the columns, in the order they are written,
	/// such as "0","0","1".
	/// </summary>
	private List<GameObject> m_listText2 = new List<GameObject>();
	private List<GameObject> m_listWall = new List<GameObject>();
	private List<GameObject> m_listCube = new List<GameObject>();

	/// <summary>
	/// One number per test, filled once in InitGameVariables and never regenerated.
	/// </summary>
	private List<int> m_listnumber = new List<int>();
	/// <summary>
	/// Target place per test: 0 hundredths, 1 tenths, 2 ones, 3 tens, 4 ten-thousandths digit
	/// column.
	/// </summary>
	private List<int> m_listplace = new List<int>();

	private GameObject m_textPrefabs;
	private GameObject m_bjPrefabs;
	private GameObject m_bjbdPrefabs;
	private GameObject m_balloonPrefabs;
	private GameObject m_mushroomPrefabs;
	private GameObject m_wallPrefabs;
	private GameObject m_cubePrefabs;
	private GameObject m_wordPrefabs;


	private int m_cubecount = 0;
	/// <summary>
	/// Half the width of the cube sprite; column spacing is twice this, one full cube width.
	/// </summary>
	private float m_cubeW = 0;
	private float m_cubeH = 0;
	/// <summary>
	/// How many digit places the last examined number has, used to bound the random target place.
	/// </summary>
	private int m_placecount = 0;
	private GameObject m_enter = null;
	private GameObject m_topic;

	// Use this for initialization
	void Start ()
	{
		// The font is set on the text prefab before BuildSectionUI clones it, so every text object
		// built from it gets that font.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		InitAllfont();
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
 

	protected override void LoadAssetBundle() 
	{
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("sectino4_text"); 
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section5_bj");
		m_bjbdPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_bjbd");
		m_balloonPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_balloon");
		m_mushroomPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_mushroom");
		m_wallPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_wall");
		m_cubePrefabs = p_assetBundle.LoadAsset<GameObject>("section5_cube");
		m_wordPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_word");  
	} 

	protected override void InitGameVariables() 
	{ 

		m_currentLevel = GameController.Instance.currentLevel;

		p_beaconMiddle.transform.localScale = new Vector2(0.1f,12);
 
		// Each of the m_maxTest tests gets its number and its target place here, so the place
		// always fits within that number's digit count.
		for(int i=0;i<m_maxTest;i++)
		{
			int random = 0;
			int jishu = 0;
			do
			{
				// Random.Range with integers excludes the upper bound, so numbers run from 100 to
				// 99999 and always have at least three digits.
				random = Random.Range(100,100000);
			}while(random == jishu);
			jishu = random;
			m_listnumber.Add(random);

			Initpace(random);
			// Example: 4567 gives a place count of 4, so the target place is 0, 1, 2 or 3; it
			// never falls on a blank leading column.
			int pace = Random.Range(0,m_placecount);
			m_listplace.Add(pace);
		}

	}

	/// <summary>
	/// Splits x into five decimal digits and counts its digits without leading zeros, as 5, 4 or 3;
	/// the same split is repeated in ResolutionNumber.
	/// </summary>
	private void Initpace(int x)
	{ 
		m_placecount = 0;

		int ten4 = x/10000;
		int ten3 = (x - 10000*ten4)/1000;
		int ten2 = (x- 10000*ten4 - 1000*ten3)/100;
		int ten1 = (x- 10000*ten4 - 1000*ten3 - 100*ten2)/10;
		int ten0 = (x- 10000*ten4 - 1000*ten3 - 100*ten2 - 10*ten1);

		// Since x is at least 100, one of the lower digits is always nonzero, so a zero first
		// digit means 4 places and a zero second digit too means 3.
		m_placecount = 5;

		if(ten4 == 0)
		{
			if(ten3 != 0 || ten2 != 0 || ten1 != 0 || ten0 != 0)
			{
				m_placecount = 4;
			}
		}
		if(ten4 == 0 && ten3 == 0)
		{
			if(ten2 != 0 || ten1 != 0 || ten0 != 0)
			{
				m_placecount = 3;
			}
		}
	}
	/// <summary>
	/// Creates five digit texts from the m_text template and fills them right to left; it sets
	/// m_cubecount to the digit count and blanks leading zero digits.
	/// </summary>
	private void ResolutionNumber(int x) 
	{

		for(int i=0;i<5;i++)
		{
			GameObject obj = Instantiate(m_text);
			obj.GetComponent<TextMesh>().fontSize = 100;
			m_listText1.Add(obj);
		}

		// Example: 4567 gives ten4 0, ten3 4, ten2 5, ten1 6, ten0 7; index 4 is then blanked and
		// four cubes are made.
		int ten4 = x/10000;


		m_listText1[4].GetComponent<TextMesh>().text = ten4.ToString();


		int ten3 = (x - 10000*ten4)/1000;

		m_listText1[3].GetComponent<TextMesh>().text  = ten3.ToString();

		int ten2 = (x- 10000*ten4 - 1000*ten3)/100;

		m_listText1[2].GetComponent<TextMesh>().text  = ten2.ToString();

		int ten1 = (x- 10000*ten4 - 1000*ten3 - 100*ten2)/10;

		m_listText1[1].GetComponent<TextMesh>().text  = ten1.ToString();

		int ten0 = (x- 10000*ten4 - 1000*ten3 - 100*ten2 - 10*ten1);

		m_listText1[0].GetComponent<TextMesh>().text  = ten0.ToString();

		m_cubecount = 5;

		if(ten4 == 0)
		{
			if(ten3 != 0 || ten2 != 0 || ten1 != 0 || ten0 != 0)
			{
				m_listText1[4].GetComponent<TextMesh>().text = string.Empty;
				m_cubecount = 4;
			}
		}
		if(ten4 == 0 && ten3 == 0)
		{
			if(ten2 != 0 || ten1 != 0 || ten0 != 0)
			{
				m_listText1[3].GetComponent<TextMesh>().text = string.Empty;
				m_cubecount = 3;
			}
		}
		
	}  

	/// <summary>
	/// Must run after ResolutionNumber, since it reads m_cubecount and places the first m_cubecount
	/// digit texts on their cubes.
	/// </summary>
	private void InitInterface()
	{
   
		for(int i=0;i<m_cubecount;i++)
		{
			// Names run "CB0", "CB1" and so on; the "CB" prefix marks cubes for the mouse handlers
			// and the digit after it is read back as the chosen place in Examine.
			GameObject obj = Instantiate(m_cube);
			obj.name = "CB"+i+string.Empty;
			m_listCube.Add(obj);  

		}
		for(int i=0;i<m_listCube.Count;i++)
		{
			// Cube 0 sits at x 2.6 and each next cube one cube width to the left, so higher places
			// lie further left, as in written numbers.
			m_listCube[i].transform.position = new Vector2(2.6f - m_cubeW*2*i,0.0f);
			m_listText1[i].transform.position = new Vector2 (m_listCube[i].transform.position.x,m_listCube[i].transform.position.y + 0.47f);
		}


		// Level 0 lines ten walls on each side of the cube row; other levels put one wall at each
		// end plus three lower walls at y -1.5 near the lower player start.
		if(m_currentLevel == 0)
		{
			for(int i=0;i<10;i++)
			{
				GameObject obj = Instantiate(m_wall);
				obj.transform.position = new Vector2(m_listCube[0].transform.position.x + m_cubeW*2*(i+1),m_listCube[0].transform.position.y);
				m_listWall.Add(obj);
			}
			for(int i=0;i<10;i++)
			{
				GameObject obj = Instantiate(m_wall);
				obj.transform.position = new Vector2(m_listCube[m_listCube.Count-1].transform.position.x - m_cubeW*2*(i+1),m_listCube[0].transform.position.y);
				m_listWall.Add(obj);
			}
		}
		else
		{
			GameObject obj = Instantiate(m_wall);
			obj.transform.position = new Vector2(m_listCube[0].transform.position.x + m_cubeW*2*1,m_listCube[0].transform.position.y);
			m_listWall.Add(obj);
			GameObject obj1 = Instantiate(m_wall);
			obj1.transform.position = new Vector2(m_listCube[m_listCube.Count-1].transform.position.x - m_cubeW*2*1,m_listCube[0].transform.position.y);
			m_listWall.Add(obj1);

			for(int i=0;i<3;i++)
			{
				GameObject obj2  = Instantiate(m_wall);
				obj2.transform.position = new Vector2(-3.15f - m_cubeW*2*(i+1),-1.5f);
				m_listWall.Add(obj2);
			}
		}
	}


	/// <summary>
	/// Writes the question label for the target place: Chinese place names on level 0 and the
	/// place's numeric value, 0.01 to 100, on other levels.
	/// </summary>
	private void initPlace()
	{
		if(m_currentLevel == 0)
		{
			switch(m_listplace[m_currentTest])
			{
				case 0:
					m_topic.GetComponent<TextMesh>().text  = "百分";
					break;
				case 1:
					m_topic.GetComponent<TextMesh>().text  = "十分";
					break;
				case 2:
					m_topic.GetComponent<TextMesh>().text  = "个";
					break;
				case 3:
					m_topic.GetComponent<TextMesh>().text  = "十";
					break;
				case 4:
					m_topic.GetComponent<TextMesh>().text  = "百";
					break;
				default:
					break;
			}
		}
		else
		{
			switch(m_listplace[m_currentTest])
			{
				case 0:
					m_topic.GetComponent<TextMesh>().text  = "0.01";
					break;
				case 1:
					m_topic.GetComponent<TextMesh>().text  = "0.1";
					break;
				case 2:
					m_topic.GetComponent<TextMesh>().text  = "1";
					break;
				case 3:
					m_topic.GetComponent<TextMesh>().text  = "10";
					break;
				case 4:
					m_topic.GetComponent<TextMesh>().text  = "100";
					break;
				default:
					break;
			}
		} 
	}
	// Build the UI elements for this section, like textboxes, etc.
	protected override void BuildSectionUI() 
	{

		// Anchor and alignment are set on the prefab so every text cloned from it is centred below
		// its position.
		m_textPrefabs.GetComponent<TextMesh>().anchor = TextAnchor.UpperCenter;
		m_textPrefabs.GetComponent<TextMesh>().alignment = TextAlignment.Center;
		p_beaconMiddle.transform.position = new Vector2(-12f,0.0f);
		if(m_currentLevel == 0)
		{
			p_player.transform.position = new Vector2(-9f,2.15f);
		}
		else
		{
			p_player.transform.position = new Vector2(-9f,-4.35f);
		}   
		// Background, balloon, mushroom, wall, cube and text are made at (100,100) as off-screen
		// templates that later steps clone or move into view.
		m_bj = Instantiate(m_bjPrefabs,new Vector2(100f,100f), Quaternion.identity); 

		// Only the sprite of the instantiated background is reused, copied onto the scene's
		// existing Background renderer.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
		m_bjbd = Instantiate(m_bjbdPrefabs,new Vector2(0f,5.636f), Quaternion.identity);
		m_balloon = Instantiate(m_balloonPrefabs,new Vector2(100f,100f), Quaternion.identity);
		m_mushroom = Instantiate(m_mushroomPrefabs,new Vector2(100,100), Quaternion.identity);
		m_wall = Instantiate(m_wallPrefabs,new Vector2(100,100), Quaternion.identity);
		m_cube = Instantiate(m_cubePrefabs,new Vector2(100,100), Quaternion.identity);
  
		m_text = Instantiate(m_textPrefabs,new Vector2(100,100), Quaternion.identity);
		m_topic = Instantiate(m_textPrefabs,new Vector2(100,100), Quaternion.identity);
		m_topic.GetComponent<TextMesh>().fontSize = 100;
		m_word = Instantiate(m_wordPrefabs,new Vector2(0,4.73f), Quaternion.identity);
		m_point1 = Instantiate(m_textPrefabs,new Vector2(100,100), Quaternion.identity);
		m_point2 = Instantiate(m_textPrefabs,new Vector2(100,100), Quaternion.identity);
		m_point1.GetComponent<TextMesh>().color = new Color32(41,41,41,255);
		m_point2.GetComponent<TextMesh>().color = new Color32(41,41,41,255);
		m_point1.GetComponent<TextMesh>().fontSize = 100;
		m_point2.GetComponent<TextMesh>().fontSize = 100;
		m_point1.GetComponent<TextMesh>().text = ".";
		m_point2.GetComponent<TextMesh>().text = ".";
  
		// Cube size must be known before ResolutionNumber and InitInterface run, because all
		// column positions are multiples of it.
		m_cubeW = m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x/2;
		m_cubeH = m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y/2;

		ResolutionNumber(m_listnumber[m_currentTest]); 
		InitInterface();
		initPlace();

		// The decimal point sits half a cube left of digit index 1, between the ones and tenths
		// columns, so 4567 reads as 45.67.
		m_point1.transform.position = new Vector2(m_listText1[1].transform.position.x - m_cubeW,m_listText1[1].transform.position.y);
		m_topic.transform.position = new Vector2(0f,4.85f);
		
	}
  

	/// <summary>
	/// Abandons the current attempt and rebuilds the same test from scratch.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Touch handling: "down" highlights a cube, "up" on the same cube submits it, and "exit" from
	/// the pressed cube cancels so a later release does nothing.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		
		string str = sender.name.Substring(0,2);
		if(str == "CB")
		{
			//eventString 手指触摸方式 。
			if(eventString == "down")
			{
				m_enter = sender;

				m_obj = sender;
				m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
				m_obj2 = m_obj;
			}
			//在同一个位置松手。
			if(eventString == "up")
			{
				if(sender == m_obj2)
				{ 
					m_duringAnimation = true; 
					// All cube colliders are disabled so no second cube can be picked; NewTest
					// makes fresh cubes, which restores input.
					for(int i=0;i<m_listCube.Count;i++)
					{
						m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
					}

				
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;

					// Submit plays the answer animation and then starts Examine; m_duringAnimation
					// stays set throughout.
					StartCoroutine(Submit(m_obj2));

				}
			}
			//手指在多个上来回滑动。
			if(eventString == "exit")
			{
				if(sender == m_obj2)
				{
					m_obj2 = null;
					for(int i=0;i<m_listCube.Count;i++)
					{
						m_listCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					}
				}
				 
			}
		}
	}
	
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is dropped during the answer animation, before the base handler, the redo button
		// or the cubes can react.
		if(m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender,eventString);
		if(p_blocked) 
		{
			return;
		}
		if(sender == p_redo)
		{
			if(eventString == "down")
			{
				if(!m_duringAnimation)
				{
					RedoCurrentTest();
					ChangeiOSConfirmButton(false);
				}
			}
		}
		// Status bar buttons are handled by the base class only and never reach the cube logic.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
  

		// Tablets use a press-and-release flow; otherwise hovering highlights and a single press
		// submits.
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender,eventString);
		}
		else
		{
			string str = sender.name.Substring(0,2);
			if(str == "CB")
			{
				//鼠标进入第一个。
				if(eventString == "enter")
				{
					m_obj = sender;
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
					m_obj2 = m_obj;
				}
				//鼠标点击第一个。
				if(eventString == "down")
				{
					m_obj2 = sender;
					m_duringAnimation = true; 
					for(int i=0;i<m_listCube.Count;i++)
					{
						m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
					} 
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;

					StartCoroutine(Submit(m_obj2));
				}
				//鼠标离开第一个。
				if(eventString == "exit")
				{
						// Leaving any cube resets every cube to its normal sprite and hides all
						// highlights.
						for(int i=0;i<m_listCube.Count;i++)
						{
							m_listCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
							m_listCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						}
				} 
			}
		}
	}
	 
	/// <summary>
	/// Animates the target place value flying into the digit columns, bounces its 1, bumps the
	/// target column and then starts Examine with the clicked cube.
	/// </summary>
	IEnumerator Submit(GameObject mouseobj)
	{
		yield return new WaitForSeconds(0.1f);
		// A clone of the question label grows from nothing and slides down-left, while the
		// original is greyed out.
		GameObject obj = Instantiate(m_topic);
		obj.transform.localScale = new Vector2(0f,0f);
		obj.transform.position = m_topic.transform.position;
		obj.GetComponent<TextMesh>().fontSize = 80;
		m_topic.GetComponent<TextMesh>().color = new Color32(165,165,165,255);
		m_listText.Add(obj);
		iTween.MoveTo(obj,iTween.Hash("x",(obj.transform.position.x - 1.8f) , "y" , (obj.transform.position.y- 1.2f),"time",0.5f,"easetype" , iTween.EaseType.linear));
		iTween.ScaleTo(obj,iTween.Hash("x",(1) , "y" , (1),"time",0.5f,"easetype" , iTween.EaseType.linear));

		yield return new WaitForSeconds(0.55f);
		GameObject obj1 = Instantiate(m_text);
		obj1.GetComponent<TextMesh>().text = "=";
		obj1.transform.position = new Vector2(obj.transform.position.x + 1.2f ,obj.transform.position.y);
		m_listText.Add(obj1);

		// This empty text is only kept in m_listText so NewTest destroys it along with the others.
		GameObject obj2 = Instantiate(m_text);
		obj2.GetComponent<TextMesh>().text = string.Empty;
		obj2.transform.position = new Vector2(obj1.transform.position.x + 1f,obj.transform.position.y);
		m_listText.Add(obj2);


		// The place value is written without its decimal point; for 0.01 and 0.1 InitText2
		// attaches a separate point to the first digit.
		string str = "a";
		switch (m_listplace[m_currentTest]) 
		{
			case 0:
				str = "001";
				break;
			case 1:
				str = "01";
				break;
			case 2:
				str = "1";
				break;
			case 3:
				str = "10";
				break;
			case 4:
				str = "100";
				break;
			default:
							break;
		}
  
		InitText2(str,obj1);

		yield return new WaitForSeconds(0.2f);
		//动画隐藏
		obj.transform.localScale = new Vector2(0f,0f);
		obj1.transform.localScale = new Vector2(0f,0f);

		//目标物体的位置
		for(int i=0;i<m_listText2.Count;i++)
		{
			// Digits are taken from the end of the string so the last digit lands in column 0 or
			// the offset column; for "001" the 1 goes to column 0, for "10" the 1 goes to column 3
			// and the 0 to column 2.
			switch (m_listplace[m_currentTest]) 
			{
				case 0:
					iTween.MoveTo(m_listText2[m_listText2.Count-1-i].gameObject,iTween.Hash("x",m_listText1[i].transform.position.x ,"y",(m_listText1[i].transform.position.y-1.5f),"time",0.8f,"easetype" , iTween.EaseType.linear));
					str = "001";
					break;
				case 1:
					iTween.MoveTo(m_listText2[m_listText2.Count-1-i].gameObject,iTween.Hash("x",m_listText1[i+1].transform.position.x ,"y",(m_listText1[i+1].transform.position.y-1.5f),"time",0.8f,"easetype" , iTween.EaseType.linear));
					str = "01";
					break;
				case 2:
					iTween.MoveTo(m_listText2[m_listText2.Count-1-i].gameObject,iTween.Hash("x",m_listText1[i+2].transform.position.x ,"y",(m_listText1[i+2].transform.position.y-1.5f),"time",0.8f,"easetype" , iTween.EaseType.linear));
					str = "1";
					break;
				case 3:
					iTween.MoveTo(m_listText2[m_listText2.Count-1-i].gameObject,iTween.Hash("x",m_listText1[i+2].transform.position.x ,"y",(m_listText1[i+2].transform.position.y-1.5f),"time",0.8f,"easetype" , iTween.EaseType.linear));
					str = "10";
					break;
				case 4:
					iTween.MoveTo(m_listText2[m_listText2.Count-1-i].gameObject,iTween.Hash("x",m_listText1[i+2].transform.position.x ,"y",(m_listText1[i+2].transform.position.y-1.5f),"time",0.8f,"easetype" , iTween.EaseType.linear));
					str = "100";
					break;
				default:
					break;
			}

		}
		yield return new WaitForSeconds(0.85f);

		for(int i=0;i<m_listText2.Count;i++)
		{
			// Only the digit "1" bounces, up 0.6 and back, marking the column of the target place.
			if(m_listText2[i].GetComponent<TextMesh>().text == "1")
			{
				iTween.MoveTo(m_listText2[i].gameObject,iTween.Hash("y",(m_listText2[i].transform.position.y+0.6f),"time",0.3f,"easetype" , iTween.EaseType.linear));
			}
		} 
		yield return new WaitForSeconds(0.3f);

		for(int i=0;i<m_listText2.Count;i++)
		{
			if(m_listText2[i].GetComponent<TextMesh>().text == "1")
			{
				iTween.MoveTo(m_listText2[i].gameObject,iTween.Hash("y",(m_listText2[i].transform.position.y-0.6f),"time",0.35f,"easetype" , iTween.EaseType.linear));
			}
		}

		// The digit text and cube of the target column rise 0.3 and drop back after Examine has
		// started.
		iTween.MoveTo(m_listText1[m_listplace[m_currentTest]].gameObject,iTween.Hash("y",(m_listText1[m_listplace[m_currentTest]].transform.position.y+0.3f),"time",0.2f,"easetype" , iTween.EaseType.linear));
		iTween.MoveTo(m_listCube[m_listplace[m_currentTest]].gameObject,iTween.Hash("y",(m_listCube[m_listplace[m_currentTest]].transform.position.y+0.3f),"time",0.2f,"easetype" , iTween.EaseType.linear));
		yield return new WaitForSeconds(0.23f);
		 

		StartCoroutine(Examine(mouseobj));
		iTween.MoveTo(m_listText1[m_listplace[m_currentTest]].gameObject,iTween.Hash("y",(m_listText1[m_listplace[m_currentTest]].transform.position.y-0.3f),"time",0.1f,"easetype" , iTween.EaseType.linear));
		iTween.MoveTo(m_listCube[m_listplace[m_currentTest]].gameObject,iTween.Hash("y",(m_listCube[m_listplace[m_currentTest]].transform.position.y-0.3f),"time",0.1f,"easetype" , iTween.EaseType.linear));
	}

	/// <summary>
	/// Compares the clicked cube's index with the target place; a match floats a balloon from the
	/// target digit, any other cube grows a mushroom there and swaps that cube to its second
	/// sprite.
	/// </summary>
	IEnumerator Examine(GameObject mouseobj)
	{
		yield return new WaitForSeconds(0.1f);
		// Reads the single character after "CB", the cube index given in InitInterface.
		int wrongID = int.Parse(mouseobj.name.Substring(2,1));
		if(wrongID == m_listplace[m_currentTest])
		{
			m_balloon.transform.localScale = new Vector2(0f,0f);
			m_balloon.transform.position = new Vector2(m_listText1[m_listplace[m_currentTest]].transform.position.x, m_listText1[m_listplace[m_currentTest]].transform.position.y);
			iTween.ScaleTo(m_balloon,iTween.Hash("x",(1) , "y" , (1),"time",0.3f,"easetype" , iTween.EaseType.linear));
			iTween.MoveTo(m_balloon,iTween.Hash("y",(m_balloon.transform.position.y+7) ,"time",1.5f,"easetype" , iTween.EaseType.linear));

			// Waits slightly past the balloon's 1.5-second rise before the success is reported.
			yield return new WaitForSeconds(1.53f);
			PassTrouble();
		}
		else
		{
			// Half the mushroom's height, used as extra room on the right during the fall-off
			// path.
			float mushh = m_mushroom.GetComponent<SpriteRenderer>().bounds.size.y/2;
			if(m_currentLevel == 0)
			{
				m_mushroom.transform.position = new Vector2(m_listText1[m_listplace[m_currentTest]].transform.position.x, m_listText1[m_listplace[m_currentTest]].transform.position.y);
				m_mushroom.transform.localScale = new Vector2(0f,0f);
				iTween.ScaleTo(m_mushroom,iTween.Hash("x",(0.3f) , "y" , (0.3f),"time",0.3f,"easetype" , iTween.EaseType.linear));
				yield return new WaitForSeconds(0.3f);
				iTween.ScaleTo(m_mushroom,iTween.Hash("x",(1f) , "y" , (1f),"time",0.5f,"easetype" , iTween.EaseType.easeOutBack));

				yield return new WaitForSeconds(0.53f);
				m_listCube[m_listplace[m_currentTest]].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				m_listCube[m_listplace[m_currentTest]].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;


				yield return new WaitForSeconds(0.13f);
				Failing();
			}
			else
			{
				m_mushroom.transform.position = new Vector2(m_listText1[m_listplace[m_currentTest]].transform.position.x, m_listText1[m_listplace[m_currentTest]].transform.position.y);
				m_mushroom.transform.localScale = new Vector2(0f,0f);
				iTween.ScaleTo(m_mushroom,iTween.Hash("x",(0.3f) , "y" , (0.3f),"time",0.3f,"easetype" , iTween.EaseType.linear));
				yield return new WaitForSeconds(0.3f);
				iTween.ScaleTo(m_mushroom,iTween.Hash("x",(1f) , "y" , (1f),"time",0.5f,"easetype" , iTween.EaseType.easeOutBack));
				yield return new WaitForSeconds(0.53f);
				// On other levels the mushroom drops to y 0.55, walks right past the right end
				// wall and then falls through Mushfall before Failing runs.
				iTween.MoveTo(m_mushroom,iTween.Hash("y",(0.55f) ,"time",0.1f,"easetype" , iTween.EaseType.linear));
				m_listCube[m_listplace[m_currentTest]].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				m_listCube[m_listplace[m_currentTest]].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				yield return new WaitForSeconds(0.13f);
				// The target x is column 0 plus three half-cube widths plus half the mushroom
				// height; iTween calls Mushfall on this component when the move ends.
				iTween.MoveTo(m_mushroom,iTween.Hash("x",(m_listText1[0].transform.position.x + m_cubeW*3 + mushh) , "speed" , 3f , "easetype" , iTween.EaseType.linear ,"oncomplete","Mushfall","oncompletetarget", this.gameObject));
			}
		} 
	}
 

	/// <summary>
	/// Second leg of the failure path: drops the mushroom to y -5.79 and then calls Failing through
	/// iTween's completion callback.
	/// </summary>
	void Mushfall()
	{
		iTween.MoveTo(m_mushroom,iTween.Hash("y",(-5.79f) , "speed" , 5f , "easetype" , iTween.EaseType.linear,"oncomplete","Failing" , "oncompletetarget" ,this.gameObject));
	}


	/// <summary>
	/// Makes one text per character of str, laid out left to right at half-cube steps starting 0.8
	/// right of gameobj; str must be all digits, as int.Parse runs on it.
	/// </summary>
	private void InitText2(string str , GameObject gameobj)
	{ 
		int len = str.Length;
		int intstring = int.Parse(str);

		for(int i=0;i<len;i++)
		{
			GameObject obj = Instantiate(m_text);
			obj.GetComponent<TextMesh>().text = str.Substring(i,1);
			m_listText2.Add(obj); 
		}

		for(int i=0;i<m_listText2.Count;i++)
		{   
			m_listText2[i].transform.position = new Vector2(gameobj.transform.position.x + 0.8f + i*m_cubeW , gameobj.transform.position.y);
		} 

		if(str == "001" || str == "01")
		{  
			m_point2.transform.position = new Vector2(m_listText2[0].transform.position.x + m_cubeW , m_listText2[0].transform.position.y);
			// Parenting the decimal point to the first digit makes it follow that digit into the
			// columns, landing between the ones and tenths columns.
			m_point2.transform.parent = m_listText2[0].transform;
		}

	}

	private void PassTrouble()
	{
		m_currentTestIsCorrect = true;
		Finish();
	}

	private void Failing()
	{
		// The beacon widens and moves to where the mushroom ended, at the target column on level 0
		// or at the bottom of its fall on other levels.
		p_beaconMiddle.transform.localScale = new Vector2(1.05f ,12);
		p_beaconMiddle.transform.position = m_mushroom.transform.position;

		m_currentTestIsCorrect = false;
		Finish();
	}

	private void InitAllfont()
	{
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// Destroys every object of the current test, resets per-test fields and rebuilds with
	/// BuildSectionUI for m_listnumber[m_currentTest].
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_bj);
		Destroy(m_bjbd);
		Destroy(m_balloon);
		Destroy(m_mushroom);
		Destroy(m_wall);
		Destroy(m_cube);
		Destroy(m_text);
		Destroy(m_word);
		Destroy(m_point1);
		Destroy(m_point2);
		Destroy(m_topic);
		// The lists are cleared, not just emptied of objects, because ResolutionNumber and
		// InitInterface index them from 0 on the next build.
		DesstroyList(m_listText);
		DesstroyList(m_listText1);
		DesstroyList(m_listText2);
		DesstroyList(m_listWall);
		DesstroyList(m_listCube);
  
		// Clearing the flag here is what allows input again after an answer or redo.
		m_duringAnimation = false;
		m_cubecount = 0;
		m_cubeW = 0;
		m_cubeH = 0;
		m_placecount = 0;
		m_enter = null;

		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}
 
	/// <summary>
	/// Destroys each object in list and then empties it so no destroyed references remain.
	/// </summary>
	private void DesstroyList(List<GameObject> list)
	{
		for(int i=0;i<list.Count;i++)
		{
			Destroy(list[i]);
		}
		list.Clear();
	}

	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	private void StartAnimation()
	{

	}

	private void Finish()
	{
		if (m_currentTestIsCorrect) {
			m_currentTest += 1; 
			// Example: after the first correct answer progress is 1/6, about 0.167; it reaches 1
			// after the sixth.
			float progress = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (progress);
		} 
		else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Waits one second before handing control to OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
}
