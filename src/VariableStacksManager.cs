/*
 * Runs a balance puzzle of five tests in which the left pan holds a known count of squares and the
 * right pan holds fewer squares plus a letter term, which may have a coefficient of 2 or 3 at
 * higher levels. The player picks a value from 1 to 10 for the letter. Start generates all test
 * numbers once, and BuildSectionUI lays out the current test from them. Mouse or tablet input
 * reaches MouseDown, which runs the StartAnimation coroutine: it stacks copies of the chosen
 * squares, draws lines to them each frame through Update, pours them onto the right pan, and then
 * shows the balance level or tilted before Finish reports the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class VariableStacksManager : SectionManager 
{
	/// <summary>
	/// Letter shown for a test; each letterTypeArr entry (0 to 2) is cast to this enum, and its
	/// name is the displayed text.
	/// </summary>
	enum letterType
	{
		x,
		y,
		z
	}

	private GameObject parentGo;
	private GameObject balanceGo;

	private GameObject selectButtonGo;
	private GameObject numBorderGo;
	private GameObject textGo;
	private GameObject rightTextGo;
	private GameObject barBgGo;

	private bool isDraw = false;

	private float _distance;

	/// <summary>
	/// Stacks built in StartAnimation: the first is the original group and the rest are one copy
	/// per coefficient step; Update draws a line to each one.
	/// </summary>
	private List< GameObject > square_List;
	/// <summary>
	/// Object the bundle lines start from, which is the right-side letter label.
	/// </summary>
	private GameObject _go;

	/// <summary>
	/// Per-test total of squares on the left pan, indexed by m_currentTest.
	/// </summary>
	private int[] allNumArr;
	/// <summary>
	/// Per-test value hidden in the letter term times its coefficient, so the correct pick is this
	/// divided by level + 1.
	/// </summary>
	private int[] letterNumArr;
	/// <summary>
	/// Per-test letter index from 0 to 2, cast to letterType for display.
	/// </summary>
	private int[] letterTypeArr;

	private int m_currentTest;
	private bool m_currentTestIsCorrect;

	/// <summary>
	/// Set while a pick is being animated so MouseActions ignores input; BuildSectionUI clears it
	/// for the next test.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;
	private bool m_isDown;

	GameObject Section_Prefab;

	GameObject m_iOSConfirmButton;
	/// <summary>
	/// Last button highlighted in tablet mode, later committed by the confirm button or cleared on
	/// redo.
	/// </summary>
	GameObject m_confirmedResult;

	/// <summary>
	/// Number of tests; progress in Finish is m_currentTest divided by this.
	/// </summary>
	int m_maxTest = 5;


	/// <summary>
	/// The asset bundle prefab and the generated arrays must both exist before BuildSectionUI reads
	/// them, so the order of these calls matters.
	/// </summary>
	void Start() 
	{
		base.BuildCommonUI();

		LoadAssetBundle();
		InitAllfont();

		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}

	/// <summary>
	/// Lines are rebuilt every frame while StartAnimation has isDraw set, so they follow the stacks
	/// as they move.
	/// </summary>
	void Update() 
	{
		if(isDraw && !p_blocked)
		{
		drawBundleLines(square_List,_go);
		}
	}

	protected override void LoadAssetBundle()
	{
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
	}

	/// <summary>
	/// Rolls all five tests up front, so a redo or a failed test rebuilds the same numbers because
	/// m_currentTest is unchanged. Unity's int Random.Range excludes its upper bound, and in levels
	/// 0 to 2 the letter value always stays below the total, so the right pan always keeps at least
	/// one square.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		letterNumArr = new int[m_maxTest];
		allNumArr = new int[m_maxTest];
		letterTypeArr = new int[m_maxTest];

		for(int i=0;i<m_maxTest;i++)
		{
			letterTypeArr[i] = Random.Range(0, 3);
			
			if(m_currentLevel == 0)
			{
				// Level 0 totals are 2 to 16. Any total above 10 gets a letter value from 1 to 9,
				// so the answer always fits the ten buttons.
				allNumArr[i] = Random.Range(2,17);
				letterNumArr[i] = Random.Range(1,allNumArr[i]);
			
				if(allNumArr[i] > 10)
					letterNumArr[i] = Random.Range(1,10);
			}
			else if(m_currentLevel == 1)
			{
				allNumArr[i] = Random.Range(3,17);
				// The draw is rounded down to an even number, e.g. a draw of 7 becomes 6. The
				// answer is then letter/2 with the coefficient 2, at most 7 for a total of 16.
				letterNumArr[i] = Random.Range(2,allNumArr[i]) / 2 * 2;
			}
			else if(m_currentLevel == 2)
			{
				allNumArr[i] = Random.Range(4,17);
				// The draw is rounded down to a multiple of 3, e.g. 14 becomes 12, which matches
				// the coefficient 3. The largest answer is 15/3 = 5.
				letterNumArr[i] = Random.Range(3,allNumArr[i]) / 3 * 3;
			}
		}


	}

	void InitAllfont()
	{
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
	}

	void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}

	/// <summary>
	/// Builds one test under the new parentGo, which holds the balance, labels, number buttons and
	/// later stacks, so NewTest can remove them all with one Destroy.
	/// </summary>
	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3(-9f, -4.15f, 0);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section1_Bg");

		m_duringAnimation = false;

		barBgGo=Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);;

		parentGo = new GameObject("Parent");

		balanceGo = Instantiate(Section_Prefab.transform.Find("Balance").gameObject);
		balanceGo.transform.parent = parentGo.transform;

		int leftNum = allNumArr[m_currentTest];
		// The right pan shows only the known part; the letter term stands for the remaining
		// letterNumArr squares.
		int rightNum = leftNum - letterNumArr[m_currentTest];

		// The first square sits centred on top of its pan: pan centre y, plus half the pan height,
		// plus half the square height.
		Vector3 leftFirstPos = new Vector3(balanceGo.transform.Find("Rod/Left").position.x,balanceGo.transform.Find("Rod/Left").position.y + balanceGo.transform.Find("Rod/Left").GetComponent<SpriteRenderer>().bounds.size.y/2 + Section_Prefab.transform.Find("Square/Enter").GetComponent<SpriteRenderer>().bounds.size.y/2,0);
		Vector3 rightFirstPos = new Vector3(balanceGo.transform.Find("Rod/Right").position.x,balanceGo.transform.Find("Rod/Left").position.y + balanceGo.transform.Find("Rod/Right").GetComponent<SpriteRenderer>().bounds.size.y/2 + Section_Prefab.transform.Find("Square/Enter").GetComponent<SpriteRenderer>().bounds.size.y/2,0);
		_distance = 0.8f;

		for(int i=0;i<leftNum;i++)
		{
			GameObject sg=Instantiate(Section_Prefab.transform.Find("Square/Enter").gameObject);
			sg.name=(i+1).ToString();
			sg.SetActive(true);
			// Lays squares in rows of four. The column offsets (i%4 - 1.5)*0.8 give -1.2, -0.4,
			// 0.4 and 1.2, and each row rises 0.8, e.g. i = 5 lands in column 1 of row 1.
			sg.transform.position=new Vector3(leftFirstPos.x + (i % 4 - 1.5f) * _distance,leftFirstPos.y + i/4 * _distance, 0);
			sg.transform.parent = balanceGo.transform.Find("Rod/Left");
		}
		
		for(int i=0;i<rightNum;i++)
		{
			GameObject sg=Instantiate(Section_Prefab.transform.Find("Square/Enter").gameObject);
			sg.name=(i+1).ToString();
			sg.SetActive(true);
			sg.transform.position=new Vector3(rightFirstPos.x + (i % 4 - 1.5f) * _distance,rightFirstPos.y + i/4 * _distance, 0);
			sg.transform.parent = balanceGo.transform.Find("Rod/Right");
		}

		rightTextGo = Instantiate(Section_Prefab.transform.Find("RightText").gameObject);
		rightTextGo.transform.parent = parentGo.transform;
		// Places the letter label left of the right pan, just above the square named rightNum,
		// which is the last one on that pan. This relies on rightNum being at least 1.
		rightTextGo.transform.position = new Vector3(rightFirstPos.x - rightTextGo.GetComponent<SpriteRenderer>().bounds.size.x,balanceGo.transform.Find("Rod/Right/" + rightNum).position.y + _distance/2 + rightTextGo.GetComponent<SpriteRenderer>().bounds.size.y /2,0);

		numBorderGo = Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
		numBorderGo.transform.parent = parentGo.transform;
		numBorderGo.SetActive(false);

		textGo = Instantiate(Section_Prefab.transform.Find("Text").gameObject);
		textGo.transform.position = new Vector3(-5,-5,0);
		textGo.transform.parent = parentGo.transform;


		selectButtonGo = new GameObject("SelectButton");
		selectButtonGo.transform.parent = parentGo.transform;
		selectButtonGo.transform.position = new Vector3(0,textGo.transform.Find("Letter").position.y,0);

		// Ten number buttons are spaced one unit apart to the right of the symbol and named 1 to
		// 10, so int.Parse(sender.name) in the handlers gives the chosen value.
		for(int i=1;i<=10;i++)
		{
			GameObject sg=Instantiate(Section_Prefab.transform.Find("Square").gameObject);
			sg.transform.position=new Vector3(textGo.transform.Find("Symbol").position.x+i, selectButtonGo.transform.position.y, 0); 
			sg.transform.parent = selectButtonGo.transform;
			sg.AddComponent<BoxCollider2D>();
			sg.AddComponent<OnMouseAction>();
			sg.transform.GetComponent<BoxCollider2D>().size = new Vector2(1,1);
			sg.name = i.ToString();
		}

		int _letterType = letterTypeArr[m_currentTest];
		textGo.transform.Find("Letter").GetComponent<TextMesh>().text = ((letterType)_letterType).ToString();
		rightTextGo.transform.Find("Letter").GetComponent<TextMesh>().text = ((letterType)_letterType).ToString();
		// Level 0 has no coefficient, so the letter is moved to the label's centre. Otherwise the
		// Num text shows level + 1, giving 2 or 3.
		if(m_currentLevel == 0)
		{
			rightTextGo.transform.Find("Letter").localPosition = new Vector3(0, 0.07f,0);
		}
		else
		{
			rightTextGo.transform.Find("Num").GetComponent<TextMesh>().text = (m_currentLevel+1).ToString();
		}

		// For the letter y, the text is raised and drawn smaller.
		if(_letterType == 1)
		{
			rightTextGo.transform.Find("Letter").localPosition = new Vector3(rightTextGo.transform.Find("Letter").localPosition.x, 0.14f,0);
			rightTextGo.transform.Find("Letter").GetComponent<TextMesh>().characterSize = 0.07f;
		}
		balanceGo.transform.Find("Down/Yellow").gameObject.SetActive(true);
	}

	/// <summary>
	/// Tablet flow: a touch only highlights a button and remembers it while showing the confirm
	/// button. Only a press on the confirm button commits the remembered choice through MouseDown.
	/// </summary>
	void iOSMouseActions( GameObject sender, string eventString )
	{
		if(sender != p_iOSConfirmButton)
		{
			if(eventString == "enter")
			{
				if(m_confirmedResult)
				{
					MouseExit(m_confirmedResult);
				}

				MouseEnter(sender);

				m_confirmedResult = sender;

				base.ChangeiOSConfirmButton(true) ;
			}

			if(eventString == "down")
			{
				m_confirmedResult = sender;
			}
		}

		if(sender == p_iOSConfirmButton && eventString == "down")
		{
			MouseDown(m_confirmedResult);

			base.ChangeiOSConfirmButton(false) ;
		}
	}

	/// <summary>
	/// The base class handles the shared UI first. Input is then dropped if the base has blocked
	/// it, and clicks on status bar children stop after the redo check.
	/// </summary>
	protected override void MouseActions( GameObject sender, string eventString )
	{
		if(m_duringAnimation)
			return;
		
		base.MouseActions(sender, eventString);
		
		if(p_blocked)
			return;
		
		if(sender == p_redo && eventString == "down" && !m_duringAnimation)
		{
			RedoCurrentTest();
		}

		if(sender.transform.parent == p_statusBar.transform)
			return;

		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			if(eventString == "enter")
			{
				MouseEnter(sender);
			}
			else if(eventString == "down")
			{
				MouseDown(sender);
			}
			else if(eventString != "up")
			{
				MouseExit(sender);
			}
		}
	}

	/// <summary>
	/// Hides every button above the chosen value, so only the picked squares stay visible during
	/// the animation.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		for(int i=int.Parse(sender.name) + 1;i <= 10;i++)
			selectButtonGo.transform.Find(i.ToString()).gameObject.SetActive(false);

		numBorderGo.SetActive(false);
		StartCoroutine(StartAnimation(sender));

	}

	void MouseExit(GameObject sender)
	{
		numBorderGo.SetActive(false);
		for(int i=1;i<=10;i++)
			sender.transform.parent.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows a bubble with the hovered number and lights the Enter highlight of buttons 1 to n. For
	/// example, hovering 4 lights 1 to 4 after first clearing all ten.
	/// </summary>
	void MouseEnter(GameObject sender)
	{
		numBorderGo.SetActive(true);
		numBorderGo.transform.position = new Vector3(sender.transform.position.x,sender.transform.position.y+0.7f);
		numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = sender.name;
		for(int i=1;i<=10;i++)
			sender.transform.parent.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
		for(int i=1;i<=int.Parse(sender.name);i++)
			sender.transform.parent.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
	}

	/// <summary>
	/// All button colliders are disabled first, so no second pick can start while this runs.
	/// </summary>
	IEnumerator StartAnimation(GameObject sender)
	{
		m_duringAnimation = true;

		foreach(Transform child in selectButtonGo.transform)
		{
			child.GetComponent<BoxCollider2D>().enabled = false;
		}

		int _num = int.Parse(sender.name);

		GameObject parent = new GameObject("Square_x");
		GameObject parentStay = Instantiate(parent);

		// The group pivot is placed at the left edge of button 1's highlight, so the clones keep
		// their world positions relative to it as they fly.
		parent.transform.position = new Vector3(selectButtonGo.transform.Find("1/Enter").position.x - selectButtonGo.transform.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x / 2,selectButtonGo.transform.Find("1/Enter").position.y,0);
		parent.transform.parent = parentGo.transform;

		for(int i=1;i<=_num;i++)
		{
			GameObject gg=Instantiate(selectButtonGo.transform.Find(i.ToString() + "/Enter").gameObject);
			gg.name = i.ToString();
			gg.transform.position = selectButtonGo.transform.Find(i.ToString() + "/Enter").position;
			gg.transform.parent = parent.transform;
		}

		iTween.MoveTo(parent,iTween.Hash("y" , rightTextGo.transform.Find("Num").position.y + 0.1f, "x" ,rightTextGo.transform.Find("Num").position.x + 1 , "easeType", "Linear",  "time", 0.5f));

		yield return new WaitForSeconds(0.6f);

		for(int i=1;i<=_num;i++)
		{
			// Closes the one-unit gaps between clones by sliding square i left by (i-1)*0.2, e.g.
			// the third square moves 0.4.
			iTween.MoveTo(parent.transform.Find(i.ToString()).gameObject,iTween.Hash("x" , parent.transform.Find(i.ToString()).position.x - (i - 1) * 0.2f , "easeType", "Linear",  "time", 0.5f));
		}

		yield return new WaitForSeconds(0.5f);
		square_List = new List<GameObject>();
		square_List.Add(parent);

		yield return new WaitForSeconds(0.2f);
		// Adds one copy of the group per coefficient step above 1, each raised by another 0.8, so
		// level 2 ends with three stacks.
		for(int i=0;i<m_currentLevel;i++)
		{
			GameObject square=Instantiate(parent);
			square.transform.position = parent.transform.position;
			square.transform.parent = parentGo.transform;
			square_List.Add(square);
			iTween.MoveTo(square, iTween.Hash("y" , square.transform.position.y + (i+1) * _distance, "easeType", "Linear",  "time", 0.5f));
		}

		// Groups of more than six squares are drawn at half size while in the air; the pour below
		// scales them back to 1.
		if(_num > 6)
		{
			foreach(GameObject go in square_List)
			{
				iTween.ScaleTo(go, iTween.Hash("x" , 0.5f , "y" , 0.5f , "easeType", "Linear",  "time", 0.5f));
			}
		}
		_go = rightTextGo;
		isDraw = true;
		if(m_currentLevel > 0)
			yield return new WaitForSeconds(0.5f);
		
		yield return new WaitForSeconds(0.1f);
		// Stops the per-frame redraw and removes the lines after DestroyLines' half-second delay.
		isDraw = false;
		StartCoroutine(DestroyLines());
		yield return new WaitForSeconds(0.5f);


		int _rightNum = allNumArr[m_currentTest] - letterNumArr[m_currentTest];

		for(int i=0;i<square_List.Count;i++)
		{
			for(int j=1;j<=_num;j++)
			{
				GameObject go = square_List[i].transform.Find(j.ToString()).gameObject;
				// Renames poured squares to continue after the right pan's squares. With rightNum
				// 5, a pick of 3 and level 1, the first stack becomes 6 to 8 and the second 9 to
				// 11, so the names stay contiguous for the layout loop.
				go.name = (_rightNum + i * _num + j).ToString();
				go.transform.parent = balanceGo.transform.Find("Rod/Right");
			}
			
			Destroy(square_List[i]);
		}
		rightTextGo.SetActive(false);

		// Moves every right-pan square into the same four-wide grid, measured from square 1's
		// position.
		for(int i=1;i<=_rightNum + (m_currentLevel+1) * _num;i++)
		{
			iTween.MoveTo(balanceGo.transform.Find("Rod/Right/" + i.ToString()).gameObject,iTween.Hash("x" , balanceGo.transform.Find("Rod/Right/1").position.x + (i-1)%4 * _distance, "y" , balanceGo.transform.Find("Rod/Right/1").position.y + (i-1)/4 * _distance , "easeType", "Linear",  "time", 0.5f));
			iTween.ScaleTo(balanceGo.transform.Find("Rod/Right/" + i.ToString()).gameObject, iTween.Hash("x" , 1 , "y" , 1 , "easeType", "Linear",  "time", 0.5f));
		}

		yield return new WaitForSeconds(0.5f);
		// Correct when the pick times the coefficient equals the letter value. letterNumArr is
		// always a multiple of level + 1 in levels 0 to 2, so the division is exact.
		if(_num == letterNumArr[m_currentTest] / ( m_currentLevel + 1))
		{
			m_currentTestIsCorrect = true;
			balanceGo.transform.Find("Down/Yellow").gameObject.SetActive(false);
			balanceGo.transform.Find("Down/Green").gameObject.SetActive(true);
			textGo.SetActive(false);
			selectButtonGo.SetActive(false);
			yield return new WaitForSeconds(0.5f);

			Finish();
		}
		else
		{
			m_currentTestIsCorrect = false;
			// Tilt grows with the imbalance. With level 1, a total of 12, rightNum 4 and a pick of
			// 2, the right pan holds 8 and the angle is (12-8)/20*15 = 3. A right pan heavier than
			// the left flips the sign.
			float rotate_z = ((float)allNumArr[m_currentTest] - (float)(_rightNum + _num*(m_currentLevel + 1)))/((m_currentLevel + 1) * 10) * 15f;
			// The pointer turns twice the rod angle. The pans are rotated back to 0, so they hang
			// level while the rod tilts.
			iTween.RotateTo(balanceGo.transform.Find("Rod").gameObject,iTween.Hash("z" , rotate_z , "easeType", "Linear",  "time", 0.5f));
			iTween.RotateTo(balanceGo.transform.Find("Down/Point").gameObject,iTween.Hash("z" , rotate_z * 2 , "easeType", "Linear",  "time", 0.5f));
			iTween.RotateTo(balanceGo.transform.Find("Rod/Left").gameObject,iTween.Hash("z" , 0 , "easeType", "Linear",  "time", 0.5f));
			iTween.RotateTo(balanceGo.transform.Find("Rod/Right").gameObject,iTween.Hash("z" , 0, "easeType", "Linear",  "time", 0.5f));
			balanceGo.transform.Find("Down/Yellow").gameObject.SetActive(false);
			balanceGo.transform.Find("Down/Red").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			balanceGo.transform.Find("Down/Red").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			balanceGo.transform.Find("Down/Red").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			balanceGo.transform.Find("Down/Red").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			balanceGo.transform.Find("Down/Red").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			balanceGo.transform.Find("Down/Red").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			balanceGo.transform.Find("Down/Red").gameObject.SetActive(true);
			Finish();
		}

		yield return new WaitForSeconds(1f);
	}

	List<VectorLine> ListLines = new List<VectorLine>();
	Vector2 [] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero};
	VectorLine line;
	bool draw = false;
	/// <summary>
	/// Rebuilds one VectorLine per stack each call, running from 0.3 right of the label to the
	/// stack's position.
	/// </summary>
	void drawBundleLines(List<GameObject> array , GameObject go)
	{
			for(int i=0;i<ListLines.Count;i++)
			{
				VectorLine.Destroy(ListLines);
			}
		ListLines.Clear();
		
		for(int i = 0; i < array.Count; i++)
		{
			linePoints[0] = new Vector2 (go.transform.position.x + 0.3f , go.transform.position.y);
			linePoints[1] = new Vector2 (array[i].transform.position.x, array[i].transform.position.y);
			
			line = new VectorLine("Line", linePoints, null, 0.05f);
			line.SetColor(new Vector4(73f/255, 122f/255, 213f/255, 1f));

			line.Draw();
			ListLines.Add(line);	
		}
		// The canvas is switched to world space with sorting order 2 only once per animation,
		// guarded by draw, which DestroyLines resets.
		if(GameObject.Find("VectorCanvas") && !draw)
		{
			draw = true;
			GameObject go1 = GameObject.Find("VectorCanvas");
			go1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			go1.GetComponent<Canvas>().sortingOrder = 2;
		}
	}

	/// <summary>
	/// Keeps input locked while the lines stay up for half a second, then removes them.
	/// </summary>
	IEnumerator DestroyLines()
	{
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.5f);
		draw = false;
		VectorLine.Destroy(ListLines);
	}

	/// <summary>
	/// A correct result advances m_currentTest and reports progress; a wrong one leaves it
	/// unchanged, so the same test is rebuilt.
	/// </summary>
	void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			m_currentTest ++;
			// For example, after the second correct test the value is 2/5 = 0.4.
			float value = (float)m_currentTest / m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(value);
		}
		else
		{
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
	
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	
	/// <summary>
	/// Destroying parentGo removes every object made for the test except the bar background, which
	/// is destroyed separately before rebuilding.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(parentGo);
		Destroy(barBgGo);
		BuildSectionUI();
	}
	
	/// <summary>
	/// Ignored during an animation. Otherwise it clears any tablet highlight and the confirm
	/// button, then rebuilds the current test with the same numbers.
	/// </summary>
	void RedoCurrentTest()
	{
		if(m_duringAnimation)
			return;
		
		if(m_confirmedResult)
		{
			MouseExit(m_confirmedResult);
		}

		base.ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
		NewTest();
	}
	
	void InitBarrier()
	{
	}
}
