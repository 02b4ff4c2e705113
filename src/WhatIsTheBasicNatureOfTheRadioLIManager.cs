/*
 * Runs a section of up to seven proportion puzzles in which the player drags one of four number
 * tiles onto another to make left-up over left-down equal right-up over right-down.
 * InitGameVariables builds every puzzle's numbers up front, and BuildSectionUI shows puzzle
 * m_currentTest. A "down" on a tile clones it, and Update makes the clone follow the pointer. On
 * "up" the clone snaps to the tile it was dropped on. That target tile's value is multiplied by
 * the dragged value, and the source tile is set to "1". The first move runs FirstAnimation, the
 * second runs MyAnimation, and MyAnimation compares the two ratios and reports the result through
 * Finish.
 */
using UnityEngine;
using System.Collections;

public class WhatIsTheBasicNatureOfTheRadioLIManager : SectionManager
{
	private GameObject m_buildBg;			// the background
	private GameObject m_expression;
	private GameObject m_tempObject;
	/// <summary>
	/// Helper object hidden at build time and shown next to the moved clone during the move
	/// animations before being faded out.
	/// </summary>
	private GameObject m_num;


	/// <summary>
	/// Assets pulled from p_assetBundle by LoadAssetBundle; the Big prefab supplies wider tile
	/// sprites used at level 2, where the lower tiles hold fractions.
	/// </summary>
	private Sprite m_BGPrefab;
	private GameObject m_buildBgPrefab;
	private GameObject m_expressionPrefab;
	private GameObject m_numPrefab;
	private GameObject m_bigPrefab;

	/// <summary>
	/// Number of puzzles per section; sizes every per-puzzle array and is the denominator of
	/// status-bar progress.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentTest;
	/// <summary>
	/// Set by MyAnimation's ratio check and read by Finish to choose success or failure handling.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores all input; set on drag start and drop, cleared by Sleep,
	/// FirstAnimation or NewTest.
	/// </summary>
	private bool m_duringAnimation;



	private int m_currentLevel;
	/// <summary>
	/// True from a drop until its animation ends; during that time redo and the return, info and
	/// gold buttons are ignored.
	/// </summary>
	private bool m_controlRedo;

	/// <summary>
	/// Per-puzzle tile values indexed by test number; generated so that leftUp/leftDown equals
	/// rightUp/rightDown before any move.
	/// </summary>
	private float[] m_leftUpNum;
	private float[] m_leftDownNum;
	private float[] m_rightUpNum;
	private float[] m_rightDownNum;

	/// <summary>
	/// Level 2 only: numerators of the fractions shown in the LeftDown and RightDown tiles, whose
	/// denominators are m_leftDownNum and m_rightDownNum.
	/// </summary>
	private int[] m_leftUpNum0;
	private int[] m_rightUpNum0;

	/// <summary>
	/// While true, Update moves m_sender to the pointer every frame; on during a drag, off at drop.
	/// </summary>
	private bool m_controlUpdate;
	private GameObject m_sender;
	/// <summary>
	/// Index under Choice of the tile the clone was dropped on; the animations write the product
	/// into this tile.
	/// </summary>
	private int m_choiceNum;

	/// <summary>
	/// On tablets, the tile that got the "down"; an "up" counts only while this is set, and "exit"
	/// or the drop clears it.
	/// </summary>
	private GameObject m_iosClick;

	/// <summary>
	/// Moves made in the current puzzle: 1 runs FirstAnimation, 2 runs MyAnimation, and a drop that
	/// lands nowhere is undone.
	/// </summary>
	private int m_index;

	/// <summary>
	/// Variables must be generated before BuildSectionUI, which reads the arrays at m_currentTest.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update()
	{
		if(m_controlUpdate)
		{
			// The depth is the negated camera z, so for an unrotated camera at negative z the
			// point lands on the z = 0 plane the tiles use.
			Vector3 m_temp = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,-Camera.main.transform.position.z));
			m_sender.transform.position = m_temp;
		}
	}

	// Load the bundle asset
	protected override void LoadAssetBundle()
	{
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section1");
		m_buildBgPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_BuildBg");
		m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Expression");
		m_numPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Num");
		m_bigPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Big");
	}

	// Reads the default font
	protected void LoadFont()
	{
		Font defaultFont = ResourceManager.Instance.defaultChineseFont;
	}
	
	// Initializes the game variables
	protected override void InitGameVariables()
	{
		// Level 0 uses whole numbers, level 1 uses tenths, level 2 mixes tenths in the upper tiles
		// with fractions in the lower ones.
		m_currentLevel = GameController.Instance.currentLevel;

		m_leftUpNum = new float[m_maxTest];
		m_leftDownNum = new float[m_maxTest];
		m_rightUpNum = new float[m_maxTest];
		m_rightDownNum = new float[m_maxTest];
		m_leftUpNum0 = new int[m_maxTest];
		m_rightUpNum0 = new int[m_maxTest];

		float m_random0 = 0f;
		int m_random1 = 0;
		for(int i=0;i<m_maxTest;i++)
		{
			// The int overload of Random.Range excludes the maximum, so the scale factor is 2, 3
			// or 4.
			m_random0 = Random.Range(2,5);
			switch(m_currentLevel)
			{
			// Example: leftUp 3, leftDown 6, factor 2 gives rightUp 6 and rightDown 12, so 3/6 =
			// 6/12; leftDown is drawn from leftUp to 9, so it is never below leftUp.
			case 0: m_leftUpNum[i] = Random.Range(1,10); m_leftDownNum[i] = Random.Range((int)m_leftUpNum[i],10); m_rightUpNum[i] = m_leftUpNum[i] * m_random0; m_rightDownNum[i] = m_leftDownNum[i] * m_random0;	
				break;
			// Same as level 0 but divided by ten, e.g. 0.3/0.6 = 0.6/1.2.
			case 1: m_random1 = Random.Range(1,10); m_leftUpNum[i] = m_random1 * 1f/10f; m_leftDownNum[i] = Random.Range(m_random1,10) * 1f/10f; m_rightUpNum[i] = m_leftUpNum[i] * m_random0 * 1f; m_rightDownNum[i] = m_leftDownNum[i] * m_random0 * 1f;
				break;
			// Example: leftUp 0.4 and factor 3 give rightUp 1.2; numerator 2 over 7 gives rightUp
			// numerator 6 over the same 7, so 0.4/(2/7) = 1.2/(6/7) = 1.4.
			case 2: m_random1 = Random.Range(1,10); m_leftUpNum[i] = m_random1 * 1f/10f;  m_rightUpNum[i] = m_leftUpNum[i] * m_random0 * 1f; 
					m_leftUpNum0[i] = Random.Range(1,6); m_leftDownNum[i] = Random.Range(m_leftUpNum0[i],10); m_rightUpNum0[i] = m_leftUpNum0[i] * (int)m_random0; m_rightDownNum[i] = m_leftDownNum[i];
					break;
			default: break;
			}

			// Equal upper and lower values would make a trivial puzzle, so the same slot is
			// regenerated.
			if(m_leftUpNum[i] == m_leftDownNum[i])
				i--;
		}
	}
	
	// Build section UI
	protected override void BuildSectionUI()
	{
		// Build the background
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		// Moves the player to a fixed height, keeping its x.
		p_player.transform.position = new Vector3(p_player.transform.position.x,-3.6f,0f);
		// Build the background
		m_buildBg = Instantiate(m_buildBgPrefab);
		m_buildBg.name = "BuildBg";
		m_buildBg.transform.Find("Description").GetComponent<TextMesh>().text = "移动两项 使等式成立";

		m_expression = Instantiate(m_expressionPrefab);
		m_expression.name = "Expression";
		// Tiles are located by name, so the expression prefab must keep the Choice/LeftUp,
		// RightUp, LeftDown, RightDown paths.
		m_expression.transform.Find("Choice/LeftUp/Num").GetComponent<TextMesh>().text = m_leftUpNum[m_currentTest].ToString();
		m_expression.transform.Find("Choice/RightUp/Num").GetComponent<TextMesh>().text = m_rightUpNum[m_currentTest].ToString();

		// Levels 0 and 1 show plain numbers below; level 2 shows "numerator/denominator" text,
		// which later code splits on '/'.
		if(m_currentLevel < 2)
		{
			m_expression.transform.Find("Choice/LeftDown/Num").GetComponent<TextMesh>().text = m_leftDownNum[m_currentTest].ToString();
			m_expression.transform.Find("Choice/RightDown/Num").GetComponent<TextMesh>().text = m_rightDownNum[m_currentTest].ToString();	
		}
		else
		{
			m_expression.transform.Find("Choice/LeftDown/Num").GetComponent<TextMesh>().text = m_leftUpNum0[m_currentTest].ToString() + "/" + m_leftDownNum[m_currentTest].ToString();
			m_expression.transform.Find("Choice/RightDown/Num").GetComponent<TextMesh>().text = m_rightUpNum0[m_currentTest].ToString() + "/" + m_rightDownNum[m_currentTest].ToString();	

			// Level 2 swaps every tile and its hover highlight to the wider sprites so the
			// fraction text fits.
			for(int i=0;i<m_expression.transform.Find("Choice").childCount;i++)
			{
				m_expression.transform.Find("Choice").GetChild(i).GetComponent<SpriteRenderer>().sprite = m_bigPrefab.GetComponent<SpriteRenderer>().sprite;
				m_expression.transform.Find("Choice").GetChild(i).Find("Enter").GetComponent<SpriteRenderer>().sprite = m_bigPrefab.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
			}
		}

		m_num = Instantiate(m_numPrefab);
		m_num.name = "Num";
		m_num.SetActive(false);

	}
	
	// Handles mouse action on the given object
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Any pointer event during a drop animation is dropped before the base class sees it.
		if(m_duringAnimation)
		{
			return;
		}

		if(m_controlRedo)
		{
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}

		// The base class handles the shared buttons; p_blocked then stops puzzle handling.
		base.MouseActions(sender, eventString);
		if(p_blocked)
		{
			return;
		}

		// Redo rebuilds the current puzzle, and is refused while a drop is being animated.
		if(sender == p_redo && eventString == "down" && !m_controlRedo)
		{
			RedoCurrentTest();
		}

		for(int i=0;i<m_expression.transform.Find("Choice").childCount;i++)
		{
			// Hover highlight only on non-tablet devices, since tablets give no hover.
			if(sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				m_expression.transform.Find("Choice").GetChild(i).Find("Enter").gameObject.SetActive(true);
			}

			if(sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "exit")
			{
				m_expression.transform.Find("Choice").GetChild(i).Find("Enter").gameObject.SetActive(false);

				if(ResourceManager.Instance.isTablet && m_iosClick == sender)
				{
					m_iosClick = null;
				}
			}

			// Both branches accept any "down" on this tile; the tablet branch also records the
			// tile in m_iosClick further on.
			if((!ResourceManager.Instance.isTablet && sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "down") 
			   || (ResourceManager.Instance.isTablet && sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "down"))
			{
				// Sleep clears this flag after 0.01 s, so the matching "up" is not swallowed.
				m_duringAnimation = true;
				StartCoroutine(Sleep());

				// The clone comes from the prefab, not the live tile, so it starts with the
				// prefab's look; its text is copied from the live tile.
				m_tempObject = Instantiate(m_expressionPrefab.transform.Find("Choice").GetChild(i).gameObject);
				m_tempObject.transform.Find("Num").GetComponent<TextMesh>().text = m_expression.transform.Find("Choice").GetChild(i).Find("Num").GetComponent<TextMesh>().text;
				// The source tile shows "1" while its value is carried; if the drop misses, the
				// copied text is put back.
				m_expression.transform.Find("Choice").GetChild(i).Find("Num").GetComponent<TextMesh>().text = "1";
				if(m_currentLevel == 2)
				{
					m_tempObject.GetComponent<SpriteRenderer>().sprite = m_bigPrefab.GetComponent<SpriteRenderer>().sprite;
				}
				m_tempObject.GetComponent<SpriteRenderer>().sortingOrder = 8;
				// Replaces the text's sorting component so the clone's number (9) draws above the
				// clone's sprite (8).
				Destroy(m_tempObject.transform.Find("Num").GetComponent<SetSortingOrder>());
				m_tempObject.transform.Find("Num").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 9;
				m_expression.transform.Find("Choice").GetChild(i).Find("Enter").gameObject.SetActive(true);
				if(ResourceManager.Instance.isTablet)
				{
					m_iosClick = sender;
				}

				// All tiles stop receiving pointer events while one is being dragged, so no second
				// drag can start.
				for(int j=0;j<m_expression.transform.Find("Choice").childCount;j++)
				{
					m_expression.transform.Find("Choice").GetChild(j).GetComponent<BoxCollider2D>().enabled = false;
					m_expression.transform.Find("Choice").GetChild(j).GetComponent<OnMouseAction>().enabled = false;
				}

				m_sender = m_tempObject;
				iTween.ShakePosition(m_tempObject,iTween.Hash("x",0.05f,"y",0.05f,"time",0.1f));
				m_controlUpdate = true;
			}

			// On tablets the "up" counts only if m_iosClick still holds a tile from the matching
			// "down".
			if((!ResourceManager.Instance.isTablet && sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "up") ||
			   (ResourceManager.Instance.isTablet && sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "up" && m_iosClick))
			{
				if(ResourceManager.Instance.isTablet)
				{
					m_iosClick = null;
				}

				m_duringAnimation = true;
				m_controlRedo = true;
				m_controlUpdate = false;

				// Counted before knowing whether the drop hits a tile; the miss path below undoes
				// it.
				m_index++;

				Vector3 m_location = m_tempObject.transform.position;
				Vector3 m_location0;
				// Hit test uses the first tile's size for every tile, so all tiles are treated as
				// the same size.
				float m_lengthX = m_expression.transform.Find("Choice").GetChild(0).GetComponent<Renderer>().bounds.size.x;
				float m_lengthY = m_expression.transform.Find("Choice").GetChild(0).GetComponent<Renderer>().bounds.size.y;

				for(int k=0;k<m_expression.transform.Find("Choice").childCount;k++)
				{
					m_location0 = m_expression.transform.Find("Choice").GetChild(k).position;

					// Accepts a drop whose point lies inside another tile's box, e.g. tile width 2
					// at x = 3 accepts x from 2 to 4, and the clone snaps to that tile's centre.
					if(k != i && m_location.x > m_location0.x - m_lengthX * 0.5f
					   && m_location.x < m_location0.x + m_lengthX * 0.5f
					   && m_location.y > m_location0.y - m_lengthY * 0.5f
					   && m_location.y < m_location0.y + m_lengthY * 0.5f)
					{
						m_tempObject.transform.position = m_location0;
						m_choiceNum = k;
						break;
					}
					else
					{
						m_tempObject.transform.position = sender.transform.position;
					}
				}

				// The clone is still at the source tile only when no other tile was hit, so the
				// move is undone: tiles re-enabled, text restored, clone destroyed.
				if(sender.transform.position == m_tempObject.transform.position)
				{
					for(int j=0;j<m_expression.transform.Find("Choice").childCount;j++)
					{
						m_expression.transform.Find("Choice").GetChild(j).GetComponent<BoxCollider2D>().enabled = true;
						m_expression.transform.Find("Choice").GetChild(j).GetComponent<OnMouseAction>().enabled = true;
					}

					m_expression.transform.Find("Choice").GetChild(i).Find("Enter").gameObject.SetActive(false);
					m_expression.transform.Find("Choice").GetChild(i).Find("Num").GetComponent<TextMesh>().text = 
						m_tempObject.transform.Find("Num").GetComponent<TextMesh>().text;
					Destroy(m_tempObject);
					m_index--;
					StartCoroutine(Sleep());
				}
				else
				{
					// Counts above two start no animation.
					if(m_index == 1)
					{
						StartCoroutine(FirstAnimation(i));
					}
					else if(m_index == 2)
					{
						StartCoroutine(MyAnimation(i));
					}
				}
			}
		}
	}

	/// <summary>
	/// Short delay that reopens input after a drag start or an undone drop.
	/// </summary>
	IEnumerator Sleep()
	{
		yield return new WaitForSeconds(0.01f);
		m_duringAnimation = false;
		m_controlRedo = false;
	}

	/// <summary>
	/// Rebuilds the same puzzle, since m_currentTest is unchanged, and marks it not solved.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	// NewTest
	protected override void NewTest()
	{
		// Removes every object this class built for the puzzle, including a clone in flight, then
		// rebuilds and resets the move count.
		Destroy(m_buildBg);
		Destroy(m_expression);
		Destroy(m_num);
		Destroy(m_tempObject);
		BuildSectionUI();
		m_duringAnimation = false;
		m_controlRedo = false;

		m_index = 0;
	}

	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	private void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress is solved puzzles over m_maxTest, e.g. 3 of 7 gives about 0.43.
			float statusBarProgress = (float)m_currentTest/(float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(statusBarProgress);
		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second before OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);		
		OnTestFinished();	
	}

	/// <summary>
	/// First move: slides the clone left, shows m_num beside it, fades the clone, m_num and the
	/// target's number, then writes the product into the target tile and re-enables input. m_para
	/// is the source tile's index.
	/// </summary>
	IEnumerator FirstAnimation(int m_para)
	{
		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(m_tempObject,iTween.Hash("x",m_tempObject.transform.position.x - 1.7f,"time",0.5f,"EaseType","linear"));
		yield return new WaitForSeconds(0.55f);
		m_tempObject.GetComponent<SpriteRenderer>().enabled = false;
		m_num.SetActive(true);
		m_num.transform.position = m_tempObject.transform.position + new Vector3(0.7f,0f,0f);
		yield return new WaitForSeconds(0.3f);
		iTween.ColorTo(m_num,iTween.Hash("a",0,"time",0.5f));
		iTween.ColorTo(m_tempObject,iTween.Hash("a",0,"time",0.5f));
		iTween.ColorTo(m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").gameObject,iTween.Hash("a",0,"time",0.5f));
		yield return new WaitForSeconds(0.55f);

		float m_temp = 0f;
		float m_temp0 = 0f;
		float m_tempNum = 0f;
		// Levels 0 and 1 parse both tile texts; e.g. moving 3 onto 12 writes 36.
		if(m_currentLevel < 2)
		{
			m_temp = float.Parse(m_tempObject.transform.Find("Num").GetComponent<TextMesh>().text);
			m_temp0 = float.Parse(m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text);
		}
		else
		{
			// At level 2 the lower tiles' values come from the generated arrays rather than their
			// text; this works because nothing has changed the tiles before the first move.
			if(m_expression.transform.Find("Choice").GetChild(m_para).name == "LeftDown")
			{
				m_temp = (float)m_leftUpNum0[m_currentTest] * 1f/m_leftDownNum[m_currentTest];
			}
			else if(m_expression.transform.Find("Choice").GetChild(m_para).name == "RightDown")
			{
				m_temp = (float)m_rightUpNum0[m_currentTest] * 1f/m_rightDownNum[m_currentTest];
			}
			else
			{
				m_temp = float.Parse(m_tempObject.transform.Find("Num").GetComponent<TextMesh>().text);
				m_tempNum = float.Parse(m_tempObject.transform.Find("Num").GetComponent<TextMesh>().text);
			}

			if(m_expression.transform.Find("Choice").GetChild(m_choiceNum).name == "LeftDown")
			{
				m_temp0 = (float)m_leftUpNum0[m_currentTest] * 1f/m_leftDownNum[m_currentTest];
			}
			else if(m_expression.transform.Find("Choice").GetChild(m_choiceNum).name == "RightDown")
			{
				m_temp0 = (float)m_rightUpNum0[m_currentTest] * 1f/m_rightDownNum[m_currentTest];
			}
			else
			{
				m_temp0 = float.Parse(m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text);
				m_tempNum = float.Parse(m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text);
			}
		}
		// Restores full opacity after the fade so the new product is visible.
		m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<MeshRenderer>().material.color = new Vector4(0f,0f,0f,1f);


		if(m_currentLevel < 2)
		{
			m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = (m_temp * m_temp0).ToString();
		}
		else
		{
			// At level 2 the product keeps fraction form: two fractions multiply numerators and
			// denominators, e.g. 2/7 onto 6/7 gives 12/49. A decimal onto a fraction scales only
			// the numerator, e.g. 2/7 onto 0.4 gives 0.8/7.
			if(m_expression.transform.Find("Choice").GetChild(m_para).name == "LeftDown")
			{
				if(m_expression.transform.Find("Choice").GetChild(m_choiceNum).name == "RightDown")
				{
					m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = 
						(m_leftUpNum0[m_currentTest] * m_rightUpNum0[m_currentTest]).ToString() + "/" 
						+ (m_leftDownNum[m_currentTest] * m_rightDownNum[m_currentTest]).ToString();
				}
				else
				{
					// m_tempNum holds the parsed decimal of the upper tile involved in the move;
					// here that is the target.
					m_temp0 = m_tempNum;
					m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = 
						(m_leftUpNum0[m_currentTest] * m_temp0).ToString() + "/" 
							+ m_leftDownNum[m_currentTest].ToString();
				}
			}
			else if(m_expression.transform.Find("Choice").GetChild(m_para).name == "RightDown")
			{
				if(m_expression.transform.Find("Choice").GetChild(m_choiceNum).name == "LeftDown")
				{
					m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = 
						(m_leftUpNum0[m_currentTest] * m_rightUpNum0[m_currentTest]).ToString() + "/" 
							+ (m_leftDownNum[m_currentTest] * m_rightDownNum[m_currentTest]).ToString();
				}
				else
				{
					m_temp0 = m_tempNum;
					m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = 
						(m_rightUpNum0[m_currentTest] * m_temp0).ToString() + "/" 
							+ m_rightDownNum[m_currentTest].ToString();
				}
			}
			else if(m_expression.transform.Find("Choice").GetChild(m_choiceNum).name == "RightDown")
			{
				m_temp0 = m_tempNum;
				m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = 
					(m_temp0 * m_rightUpNum0[m_currentTest]).ToString() + "/" 
						+ m_rightDownNum[m_currentTest].ToString();
			}
			else if(m_expression.transform.Find("Choice").GetChild(m_choiceNum).name == "LeftDown")
			{
				m_temp0 = m_tempNum;
				m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = 
					(m_leftUpNum0[m_currentTest] * m_temp0).ToString() + "/" 
						+ m_leftDownNum[m_currentTest].ToString();
			}
			else
			{
				m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = (m_temp * m_temp0).ToString();
			}
		}

		// Reopens input for the second move; the colliders were disabled at drag start.
		m_duringAnimation = false;
		m_controlRedo = false;

		for(int i=0;i<m_expression.transform.Find("Choice").childCount;i++)
		{
			m_expression.transform.Find("Choice").GetChild(i).GetComponent<BoxCollider2D>().enabled = true;
			m_expression.transform.Find("Choice").GetChild(i).GetComponent<OnMouseAction>().enabled = true;
		}
	}

	/// <summary>
	/// Second move: same motion as FirstAnimation, then multiplies by parsing the current tile
	/// texts, because the first move may already have changed them. It then checks whether the
	/// proportion holds.
	/// </summary>
	IEnumerator MyAnimation(int m_para)
	{
		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(m_tempObject,iTween.Hash("x",m_tempObject.transform.position.x - 1.7f,"time",0.5f,"EaseType","linear"));
		yield return new WaitForSeconds(0.55f);
		m_tempObject.GetComponent<SpriteRenderer>().enabled = false;
		// m_num was faded to transparent in the first move, so its colour is reset to opaque
		// before it fades again.
		m_num.GetComponent<MeshRenderer>().material.color = new Vector4(0f,0f,0f,1f);
		m_num.transform.position = m_tempObject.transform.position + new Vector3(0.7f,0f,0f);
		yield return new WaitForSeconds(0.3f);
		iTween.ColorTo(m_num,iTween.Hash("a",0,"time",0.5f));
		iTween.ColorTo(m_tempObject,iTween.Hash("a",0,"time",0.5f));
		iTween.ColorTo(m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").gameObject,iTween.Hash("a",0,"time",0.5f));
		yield return new WaitForSeconds(0.55f);

		string m_str0 = m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text;
		string m_str1 = m_tempObject.transform.Find("Num").GetComponent<TextMesh>().text;

		// Splitting on '/' gives one part for a plain number and two for a fraction; a numerator
		// is always multiplied, and a denominator is carried or multiplied.
		string[] m_split0 = m_str0.Split('/');
		string[] m_split1 = m_str1.Split('/');
		m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<MeshRenderer>().material.color = new Vector4(0f,0f,0f,1f);
		if(m_split0.Length == 1 && m_split1.Length == 1)
		{
			m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = (float.Parse(m_split0[0]) * float.Parse(m_split1[0])).ToString();
		
		}
		else if(m_split0.Length == 2 && m_split1.Length == 1)
		{
			m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = (float.Parse(m_split0[0]) * float.Parse(m_split1[0])).ToString() + "/" + (m_split0[1]);
		
		}
		else if(m_split0.Length == 1 && m_split1.Length == 2)
		{
			m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = (float.Parse(m_split0[0]) * float.Parse(m_split1[0])).ToString() + "/" + (m_split1[1]);
		}
		else
		{
			// Both fractions: e.g. "2/7" times "3/5" gives "6/35".
			m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = (float.Parse(m_split0[0]) * float.Parse(m_split1[0])).ToString() + "/" + (float.Parse(m_split0[1]) * float.Parse(m_split1[1])).ToString();

		}

		float m_leftUp = 0f;
		float m_rightUp = 0f;
		float m_leftDown = 0f;
		float m_rightDown = 0f;
		// Reads children by index, treating 0, 1, 2, 3 as left-up, left-down, right-up,
		// right-down, so the Choice children must stay in that order.
		string m_str2 = m_expression.transform.Find("Choice").GetChild(0).Find("Num").GetComponent<TextMesh>().text;
		string m_str3 = m_expression.transform.Find("Choice").GetChild(1).Find("Num").GetComponent<TextMesh>().text;
		string m_str4 = m_expression.transform.Find("Choice").GetChild(2).Find("Num").GetComponent<TextMesh>().text;
		string m_str5 = m_expression.transform.Find("Choice").GetChild(3).Find("Num").GetComponent<TextMesh>().text;
		
		string[] m_split2 = m_str2.Split('/');
		string[] m_split3 = m_str3.Split('/');
		string[] m_split4 = m_str4.Split('/');
		string[] m_split5 = m_str5.Split('/');
		
		// Fractions are turned into decimals so the two sides can be compared.
		if(m_split2.Length == 1)
		{
			m_leftUp = float.Parse(m_split2[0]);
		}
		else if(m_split2.Length == 2)
		{
			m_leftUp = float.Parse(m_split2[0]) / float.Parse(m_split2[1]);
		}

		if(m_split3.Length == 1)
		{
			m_leftDown = float.Parse(m_split3[0]);
		}
		else if(m_split3.Length == 2)
		{
			m_leftDown = float.Parse(m_split3[0]) / float.Parse(m_split3[1]);
		}

		if(m_split4.Length == 1)
		{
			m_rightUp = float.Parse(m_split4[0]);
		}
		else if(m_split4.Length == 2)
		{
			m_rightUp = float.Parse(m_split4[0]) / float.Parse(m_split4[1]);
		}

		if(m_split5.Length == 1)
		{
			m_rightDown = float.Parse(m_split5[0]);
		}
		else if(m_split5.Length == 2)
		{
			m_rightDown = float.Parse(m_split5[0]) / float.Parse(m_split5[1]);
		}

		// Both ratios are compared as text rounded to two decimals, so float rounding in the
		// products does not fail a correct answer.
		if((m_leftUp * 1f/m_leftDown).ToString("F2") == (m_rightUp * 1f/m_rightDown).ToString("F2"))
		{
			m_currentTestIsCorrect = true;
			Finish();
		}
		else
		{
			// On failure the equals sign becomes "≠", a NotEqual label turns red and slides down,
			// and only then is failure reported.
			m_expression.transform.Find("Equal").GetComponent<TextMesh>().text = "≠";
			m_expression.transform.Find("NotEqual").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			m_expression.transform.Find("NotEqual").GetComponent<TextMesh>().color = Color.red;
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo(m_expression.transform.Find("NotEqual").gameObject,iTween.Hash("y",-5f,"time",1f,"EaseType","linear"));
			yield return new WaitForSeconds(1f);
			m_currentTestIsCorrect = false;
			// The beacon is placed just right of the NotEqual label's x position.
			p_beaconMiddle.transform.position = new Vector3(m_expression.transform.Find("NotEqual").position.x + 0.5f,0f,0f);
			Finish();
		}
	}

}
