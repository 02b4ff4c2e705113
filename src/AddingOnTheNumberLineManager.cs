/*
 * Runs a number-line addition exercise: two random numbers are shown as "a + b", the player picks
 * the sum from the labels on a 0–10 or 0–20 axis, and the addition is then animated as two arcs
 * along the axis. Start loads prefabs and fonts, then BuildSectionUI creates the background and
 * calls newPuzzle, which picks the numbers and calls CreateScene to lay out the axis labels, the
 * movable marker and the problem text. A pick goes from MouseActions to MouseDown, which records
 * whether the clicked label's name equals the sum and tweens the first term. When that tween
 * completes, iTween calls moveNum, which draws the arcs, builds the equation and ends in Finish.
 * NewTest destroys the scene and rebuilds it, keeping the same numbers after a wrong answer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AddingOnTheNumberLineManager : SectionManager
{
	//Assets
	
	//渲染的人
	GameObject MoveButtonDPrefab;
	//渲染的人
	GameObject MoveButtonXPrefab;
	/// <summary>
	/// Axis graphic for level 0 and for the 0–20 level respectively.
	/// </summary>
	GameObject LineSegmentLe1_2Prefab;
	GameObject LineSegmentLe3Prefab;
	/// <summary>
	/// Containers of arc pieces whose children are named "1", "2", …; BuildSectionUI copies them
	/// into Lines10 and Lines20, so the arc for a hop of n units is at index n-1.
	/// </summary>
	GameObject m_line10Prefab;
	GameObject m_line20Prefab;
	GameObject NumLabelPrefab;
	GameObject NumXLabelPrefab;
	GameObject equationPrefab;
	GameObject m_bgPrefab;
	GameObject m_bg;
	GameObject equation;
	GameObject LineSegmentLe;
	GameObject Line4;
	//渲染的人
	GameObject MoveButton;
	/// <summary>
	/// Scratch references to the most recently created arc and label, reused by CreateScene,
	/// MouseDown and moveNum.
	/// </summary>
	GameObject line;
	GameObject Num;
	GameObject MoveNum;
	//数字数量
	int number;
	//加数
	int addend;
	//被加数
	int augend;
	//和
	int sum;
	//数字盒子
	GameObject NumRect;
	//数字标准盒子
	GameObject calibrationNumRect;
	//线盒子
	GameObject LinesRect;
	//生成线段
	List<GameObject> Lines10 = new List<GameObject>();
	List<GameObject> Lines20 = new List<GameObject>();
	//线组
	List<GameObject> lineArray = new List<GameObject>();
	//生成数字组
	List<GameObject> NumArray = new List<GameObject>();
	//移动数字数组
	List<GameObject> MoveNumArray = new List<GameObject>();
	//标准数字数组
	List<GameObject> calibrationNumArray = new List<GameObject>();
	/// <summary>
	/// Counts correct answers only; Finish divides it by m_maxTest for the status-bar progress.
	/// </summary>
	private int m_currentTest;
	// Records whether the current test is correct or not.
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when an answer is committed and left set until NewTest clears it after the rebuild, so
	/// all input is ignored for the whole animation.
	/// </summary>
	private bool m_duringAnimation;
	
	private int m_maxTest = 7;

	//用于判断闯关模式
	private int m_currentLevel;

	/// <summary>
	/// Tablet only: the label last entered or pressed, which the confirm button passes to
	/// MouseDown.
	/// </summary>
	private GameObject m_confirmedResult;

	/// <summary>
	/// LoadFont edits the prefabs that LoadAssetBundle fetched, so it must run after it;
	/// InitGameVariables sets m_currentTestIsCorrect so the first newPuzzle generates fresh
	/// numbers.
	/// </summary>
	void Start()
	{	
		BuildCommonUI();
		LoadAssetBundle();
		//加载字体
		LoadFont();
		
		InitGameVariables();
		m_currentTest = 0;
		
		BuildSectionUI();
	}

	void Update()
	{

	}

	protected override void LoadAssetBundle()
	{
		//加载移动button物体
		MoveButtonDPrefab = p_assetBundle.LoadAsset<GameObject>("buttonD");
		MoveButtonXPrefab = p_assetBundle.LoadAsset<GameObject>("buttonX");
		//加载数轴物件
		LineSegmentLe1_2Prefab = p_assetBundle.LoadAsset<GameObject>("LineSegmentLe1_2");
		LineSegmentLe3Prefab = p_assetBundle.LoadAsset<GameObject>("LineSegmentLe3");
		//加载标题
		NumLabelPrefab = p_assetBundle.LoadAsset<GameObject>("Num");
		//加载开放数轴标题
		NumXLabelPrefab = p_assetBundle.LoadAsset<GameObject>("NumX");
		//加载算式
		equationPrefab = p_assetBundle.LoadAsset<GameObject>("equation");
		//加载十以内线
		m_line10Prefab = p_assetBundle.LoadAsset<GameObject>("Lines");
		//加载二十以内内线
		m_line20Prefab = p_assetBundle.LoadAsset<GameObject>("Lines1");
		//加载背景
		m_bgPrefab = p_assetBundle.LoadAsset<GameObject>("lvyiao");
	}

//不用多说，加载字体
	protected void LoadFont()
	{
		Font myFont = ResourceManager.Instance.defaultChineseFont;
		
		// Changing the prefab assets means every label instantiated later inherits the font; the
		// renderer's material is swapped with it so TextMesh draws from that font's glyph texture.
		NumLabelPrefab.GetComponent<TextMesh>().font = myFont;
		NumLabelPrefab.GetComponent<MeshRenderer>().material = myFont.material;
		NumXLabelPrefab.GetComponent<TextMesh>().font = myFont;
		NumXLabelPrefab.GetComponent<MeshRenderer>().material = myFont.material;

		equationPrefab.transform.Find("NumLable").GetComponent<TextMesh>().font = myFont;
		equationPrefab.transform.Find("NumLable").GetComponent<MeshRenderer>().material = myFont.material;

	}

	protected override void InitGameVariables()
	{
		// Level 0 gives the 0–10 axis; newPuzzle treats any other level as the 0–20 range, while
		// CreateScene builds the axis only for level 1.
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_currentTestIsCorrect = true;
	}

	protected override void BuildSectionUI()
	{
		base.ChangeiOSConfirmButton(false);
		
		
		p_player.transform.position = new Vector3(p_player.transform.position.x, -2.97f, 0);
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1.0f);

		// 产生背景去掉小女孩
		m_bg = Instantiate(m_bgPrefab);
		m_bg.name = "Bg";
		// Children are looked up by name "1" to "10" and "1" to "20", so Lines10[k] is the arc for
		// a hop of k+1 units.
		for (int i = 0; i < 10; i++)
		{
			Lines10.Add(m_line10Prefab.transform.Find((i + 1).ToString()).gameObject);
		}
		for (int i = 0; i < 20; i++)
		{
			Lines20.Add(m_line20Prefab.transform.Find((i + 1).ToString()).gameObject);
		}
		newPuzzle();
	}

	/// <summary>
	/// Tablets choose in two steps: touching a label moves the marker there and arms the confirm
	/// button, and pressing confirm commits the remembered label.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		if (sender != p_iOSConfirmButton)
		{
			if (eventString == "enter")
			{
				MouseEnter(sender);
				
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}
			if (eventString == "down")
			{
				m_confirmedResult = sender;
			}
		}
				
		if (sender == p_iOSConfirmButton)
		{
			if (eventString == "down")
			{
				// Input is locked before MouseDown so no second confirm can start another
				// animation.
				m_duringAnimation = true;
				MouseDown(m_confirmedResult);
				ChangeiOSConfirmButton(false);
			}
		}
	}

	protected override void MouseActions(GameObject sender, string eventString)		
	{
		// While animating, even the Redo button and the base handling are skipped.
		if (m_duringAnimation)
		{
			return;
		}

		
		base.MouseActions(sender, eventString);
		
		if (p_blocked)
		{
			return;
		}
		
		
		// If the player has clicked on the Redo button...
		if (sender == p_redo && eventString == "down")
		{
			// ... then allow the player to Redo the current test
			RedoCurrentTest();
		}


		// Status-bar buttons are handled above and by the base class, so they are never treated as
		// answers.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			if (eventString == "down" && !m_duringAnimation)
			{

				MouseDown(sender);
			}
			else if (eventString == "enter" && !m_duringAnimation)
			{
				MouseEnter(sender);
			}
			else if (eventString == "up")
			{
				// Releasing the mouse hides the pressed look of the marker.
				MoveButton.transform.Find("button2").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Commits an answer: copies the first term as "+addend", greys the original, marks the result
	/// and tweens the copy above the first arc; the tween's completion starts moveNum.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		
		m_duringAnimation = true;
		MoveButton.transform.Find("button2").gameObject.SetActive(true);
		//清空数字盒子
		MoveNumArray.Clear();

		//创建要移动的数字
		Num = Instantiate(NumLabelPrefab);
		Num.transform.position = NumArray[0].transform.position;
		Num.GetComponent<TextMesh>().text = "+" + addend.ToString();
		Num.GetComponent<TextMesh>().color = Color.black;
		Num.transform.SetParent(NumRect.transform);
		MoveNumArray.Add(Num);
		NumArray[0].GetComponent<TextMesh>().color = Color.gray;

		//移除物体的碰撞体
		for (int i = 0; i < calibrationNumArray.Count; i++)
		{
			// Stripping the colliders from every axis label stops them being hit again in this
			// test; CreateScene builds new labels for the next one.
			Destroy(calibrationNumArray[i].GetComponent<BoxCollider2D>());
		}
		// Each axis label is named after its number in CreateScene, so clicking label "7" when sum
		// is 7 counts as correct.
		if (sum == int.Parse(sender.name))
		{
			m_currentTestIsCorrect = true;
		}
		else
		{
			m_currentTestIsCorrect = false;
		}


		// Target x is 0.72*addend - 7.2, the midpoint between 0 and addend on the 1.44-spaced
		// axis; for addend 3 that is -5.04, halfway between -7.2 and -2.88. Level 1 halves both
		// the spacing and the target and shrinks the label to 0.65.
		if(m_currentLevel == 0)
		{
			//方到物体上面
			iTween.MoveTo(Num, iTween.Hash("x", 0.72f+0.72f*(float)(addend-1)-7.2f, "y", 1.7f, "easeType", "linear", "time", 1,
			                               "oncomplete", "moveNum", "onCompleteTarget", gameObject));
		}
		else
		{
			iTween.ScaleTo(Num, iTween.Hash("x", 0.65f, "y", 0.65f, "easeType", "linear", "time", 1));
			iTween.MoveTo(Num, iTween.Hash("x", 0.36f+0.36f*(float)(addend-1)-7.2f, "y", 1.7f, "easeType", "linear", "time", 1,
			                               "oncomplete", "moveNum", "onCompleteTarget", gameObject));  
		}
	}

	void MouseEnter(GameObject sender)
	{
		// Only x follows the hovered object; the marker keeps its height.
		MoveButton.transform.position = new Vector3(sender.transform.position.x, MoveButton.transform.position.y, 0);
	}

	protected override void NewTest()
	{
		// First, dispose of the previous test's visual elements
		if (NumRect)
		{
			// The equation is parented to MoveButton and the moved labels to NumRect, so
			// destroying these containers also removes them.
			Destroy(NumRect);
		}
		if (MoveButton)
		{
			Destroy(MoveButton);
		}
		if (calibrationNumRect)
		{
			Destroy(calibrationNumRect);
		}
		if (LinesRect)
		{
			Destroy(LinesRect);
		}
		if (LineSegmentLe)
		{
			Destroy(LineSegmentLe);
		}
		if (m_bg)
		{
			Destroy(m_bg);
		}

		BuildSectionUI();
		m_duringAnimation = false;
	}

	void RedoCurrentTest()
	{
		// Marking the test as failed makes newPuzzle keep the current numbers, so the same problem
		// is rebuilt.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	// Update the player articulation based on the test performance
	new void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}


	/// <summary>
	/// Hides the base Finish; on success the counter rises before the progress is computed.
	/// </summary>
	new void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			// Increment the test counter
			m_currentTest++;
			// After the third correct answer this is 3/7, about 0.43.
			float progress = (float)m_currentTest / (float)m_maxTest; 
			UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			
			base.UpdateStatusBarOnFailure();
		}
	}

	IEnumerator WaitOnFailure()
	{	
		yield return new WaitForSeconds(1.0f);
		
		base.OnTestFinished();
	}
	
	void newPuzzle()
	{
		// Number of terms; CreateScene and moveNum lay out and animate this many labels.
		number = 2;
		// After a wrong answer or Redo the previous sum, addend and augend are reused unchanged.
		if (m_currentTestIsCorrect)
		{ //产生不不可使用重复数

			if (m_currentLevel == 0)
			{
				// Random.Range with ints excludes the upper bound: sum is 2–9, addend 1–sum-1, so
				// augend is at least 1; e.g. sum 7, addend 3, augend 4.
				sum = Random.Range(number, 10);

				addend = Random.Range(1, sum);
				augend = sum - addend;
				if (augend <= 0)
				{
					augend = 1;
					addend--;
				}
			}
			else
			{
				// Same scheme for any non-zero level with sum 2–19, so each hop is at most 18 and
				// fits in Lines20.
				sum = Random.Range(number, 20);
				
				addend = Random.Range(1, sum);
				augend = sum - addend;
				if (augend <= 0)
				{
					augend = 1;
					addend--;
				}
			}
		}
		
		CreateScene();
	}

	void CreateScene()
	{
		//加法
	
		//标准数字盒子
		calibrationNumRect = new GameObject("calibrationNumRect");
		calibrationNumArray.Clear();
		//创建数轴物件
		if (m_currentLevel == 0)
		{
			LineSegmentLe = Instantiate(LineSegmentLe1_2Prefab);
			LineSegmentLe.transform.position = new Vector3(0, -0.8f, 0);
			//创建MoveButton
			MoveButton = Instantiate(MoveButtonDPrefab);
			MoveButton.transform.position = new Vector3(0, -3.7f, 0);
			MoveButton.name = "MoveButton";
			//创建数轴标准数字
			for (int i = 0; i <= 10; i++)
			{
				Num = Instantiate(NumXLabelPrefab);
				// Labels are 1.44 apart, so 0 sits at -7.2, 5 at 0 and 10 at 7.2.
				Num.transform.position = new Vector3(i * 1.44f-7.2f, -1.4f, 0);
				Num.name = i.ToString();
				Num.GetComponent<TextMesh>().text = i.ToString();
				Num.transform.SetParent(calibrationNumRect.transform);
				calibrationNumArray.Add(Num);
			}
		}
		if (m_currentLevel == 1)
		{
			LineSegmentLe = Instantiate(LineSegmentLe3Prefab);
			LineSegmentLe.transform.position = new Vector3(0, -0.8f, 0);
			//创建MoveButton
			MoveButton = Instantiate(MoveButtonXPrefab);
			MoveButton.transform.position = new Vector3(0, -3.7f, 0);
			MoveButton.name = "MoveButton";
			//创建数轴标准数字
			for (int i = 0; i <= 20; i++)
			{
				Num = Instantiate(NumXLabelPrefab);
				// Half the spacing for twice as many labels: 0 at -7.2, 10 at 0, 20 at 7.2.
				Num.transform.position = new Vector3(i * 0.72f-7.2f, -1.4f, 0);
				Num.name = i.ToString();
				Num.GetComponent<TextMesh>().text = i.ToString();
				Num.transform.SetParent(calibrationNumRect.transform);
				calibrationNumArray.Add(Num);
			}
		}

		//标准数字盒子
		NumRect = new GameObject("NumRect");
		NumArray.Clear();
		for (int i = 0; i < number; i++)
		{
			Num = Instantiate(NumLabelPrefab);
			if (i == 0)
			{
				// (number - 1) / 2 is integer division, 0 for two terms, so the first label lands
				// at x = -0.25.
				Num.transform.position = new Vector3(7.2f - ((number - 1) / 2 * 1.1f + 0.25f)-7.2f, 4.5f, 0);
				Num.GetComponent<TextMesh>().text = addend.ToString();
			}
			else
			{
				// The gap grows from 1.25 to 1.6 when either number has two digits.
				if (augend < 10 && addend < 10)
				{
					Num.transform.position = new Vector3(NumArray[i - 1].transform.position.x + 1.1f+0.15f, 4.5f, 0);
				}
				else
				{
					Num.transform.position = new Vector3(NumArray[i - 1].transform.position.x + 1.1f+0.5f, 4.5f, 0);
				}
				// The space after the plus sign is stripped again by moveNum when it copies this
				// text.
				Num.GetComponent<TextMesh>().text = "+ " + augend;
			}
			Num.transform.SetParent(NumRect.transform);
			NumArray.Add(Num);
		}
		// Shifting the parent after the labels are attached moves both labels 0.59 to the left
		// together.
		NumRect.transform.position = new Vector3(NumRect.transform.position.x-0.59f, NumRect.transform.position.y, 0);
	}
	
	/// <summary>
	/// Runs after the first label's tween: places the arc for the first hop, then for each later
	/// term moves its label and draws the next arc, then builds the equation and settles the
	/// result.
	/// </summary>
	IEnumerator moveNum()
	{
		MoveButton.transform.Find("button2").gameObject.SetActive(false);
		//创建线盒子
		LinesRect = new GameObject("LineSRect");
		//创建弯曲的数轴

		if (m_currentLevel == 0)
		{
			line = Instantiate(Lines10[addend - 1]);
			// Centred over the midpoint of the first hop, 0.03 left; for addend 3 on level 0 that
			// is -5.07.
			line.transform.position = new Vector3(0.72f+0.72f * (float)(addend-1)-7.2f - 0.03f, 0.03f, 0);
		}
		else
		{
			line = Instantiate(Lines20[addend - 1]);
			line.transform.position = new Vector3(0.36f+0.36f * (float)(addend-1)-7.2f - 0.03f, 0.03f, 0);
		}
		line.transform.SetParent(LinesRect.transform);
		lineArray.Add(line);
		
		// With two terms this body runs once, for the augend.
		for (int i = 1; i < number; i++)
		{
			
			//创建加数数字
			Num = Instantiate(NumLabelPrefab);
			Num.transform.position = NumArray[i].transform.position;
			string str = NumArray[i].GetComponent<TextMesh>().text;

			// "+ 4" becomes "+4" on the moving copy.
			string m_str = str.Replace(" ", string.Empty);

			Num.GetComponent<TextMesh>().text = m_str;
			Num.GetComponent<TextMesh>().color = Color.black;
			NumArray[i].GetComponent<TextMesh>().color = Color.gray;
			Num.transform.SetParent(NumRect.transform);
			MoveNumArray.Add(Num);
			//数字在数轴上移动
			if (i == 1)
			{

				if (m_currentLevel == 0)
				{
					// Doubling the arc's x and adding 7.2 recovers the addend's position (less
					// 0.06), and 0.72*augend reaches the second hop's midpoint: addend 3, augend 4
					// gives -10.14 + 2.88 + 7.2 = -0.06, close to 0, halfway between 3 and 7.
					iTween.MoveTo(Num, iTween.Hash("x", lineArray[lineArray.Count - 1].transform.position.x * 2.0f + 0.72f+0.72f * (float)(augend-1)+7.2f, "y", 1.7f, "easeType", "linear", "time", 1));
				}
				else
				{
					iTween.ScaleTo(Num, iTween.Hash("x", 0.65f, "y", 0.65f, "easeType", "linear", "time", 1));
					iTween.MoveTo(Num, iTween.Hash("x", lineArray[lineArray.Count - 1].transform.position.x * 2.0f + 0.36f+0.36f * (float)(augend-1)+7.2f, "y", 1.7f, "easeType", "linear", "time", 1));
				}

			}
			else
			{
				if (m_currentLevel == 0)
				{
					iTween.MoveTo(Num, iTween.Hash("x", lineArray[lineArray.Count - 1].transform.position.x + 1.44f, "y", 1.7f, "easeType", "linear", "time", 1));
				}
				else
				{
					iTween.ScaleTo(Num, iTween.Hash("x", 0.65f, "y", 0.65f, "easeType", "linear", "time", 1));
					iTween.MoveTo(Num, iTween.Hash("x", lineArray[lineArray.Count - 1].transform.position.x + 0.72f, "y", 1.7f, "easeType", "linear", "time", 1));
				}

			}
			
			
			// Matches the one-second tween so the arc appears once the label has arrived.
			yield return new WaitForSeconds(1.0f);
			
			//提起移动按钮
			MoveButton.transform.Find("button2").gameObject.SetActive(false);
			//创建弯曲的数轴

			if (m_currentLevel == 0)
			{
				line = Instantiate(Lines10[augend  - 1]);
			}
			else
			{
				line = Instantiate(Lines20[augend  - 1]);
			}

			if (i == 1)
			{
				if (m_currentLevel == 0)
				{
					// The second arc takes the label's target x plus a small horizontal
					// correction.
					line.transform.position = new Vector3(lineArray[lineArray.Count-1].transform.position.x*2.0f+0.72f+0.72f*(float)(augend-1)+7.2f + 0.05f, 0.03f, 0);
				}
				else
				{
					
					// On the 0–20 axis the correction depends on the digit counts: 0.03 for a
					// one-digit sum, 0.10 for a two-digit sum with a one-digit augend, 0.05
					// otherwise.
					if (sum < 10)
					{
						line.transform.position = new Vector3(lineArray[lineArray.Count-1].transform.position.x*2.0f+0.36f+0.36f*(float)(augend-1)+7.2f + 0.03f, 0.03f, 0);	
					}
					else if (augend < 10)
					{
						line.transform.position = new Vector3(lineArray[lineArray.Count-1].transform.position.x*2.0f+0.36f+0.36f*(float)(augend-1)+7.2f + 0.10f, 0.03f, 0);	
					}
					else
					{
						line.transform.position = new Vector3(lineArray[lineArray.Count-1].transform.position.x*2.0f+0.36f+0.36f*(float)(augend-1)+7.2f + 0.05f, 0.03f, 0);		
					}
				}
			}
			else
			{
				if (m_currentLevel == 0)
				{
					line.transform.position = new Vector3(lineArray[lineArray.Count-1].transform.position.x+1.44f, 0.03f, 0);	
				}
				else
				{
					line.transform.position = new Vector3(lineArray[lineArray.Count-1].transform.position.x+0.72f, 0.03f, 0);
				}

			}

			line.transform.SetParent(LinesRect.transform);

			lineArray.Add(line);

		}
		
		//产生方程
		yield return new WaitForSeconds(0.5f);
		equation = Instantiate(equationPrefab);
		// Axis label i shows number i, so index sum is the correct answer's label.
		equation.transform.position = new Vector3(calibrationNumArray[sum].transform.position.x, -0.4f, 0);
		//选择长度
		if (m_currentLevel == 0)
		{
			equation.transform.Find("equationD").gameObject.SetActive(false);
		}
		else
		{
			equation.transform.Find("equationD").gameObject.SetActive(false);
			// Two-digit sums stretch the equation background 1.4 times in x.
			if (sum > 9)
			{
				equation.transform.Find("equationX").localScale = new Vector3(1.4f, 1.0f, 1.0f);
			}
		}
		
		// Builds the text in order, e.g. "3", "3+4", "3+4=7".
		for (int i = 0; i <= number; i++)
		{
			if (i == 0)
			{
				equation.transform.Find("NumLable").GetComponent<TextMesh>().text = addend.ToString(); 
			}
			else if (i == number)
			{
				equation.transform.Find("NumLable").GetComponent<TextMesh>().text += "="+sum.ToString();
			}
			else
			{
				equation.transform.Find("NumLable").GetComponent<TextMesh>().text += "+" + augend.ToString(); 
			}
		}

	
		// Drops the equation to half the background's height above the marker, then parents it so
		// it travels and is destroyed with the marker.
		iTween.MoveTo(equation, iTween.Hash("y", MoveButton.transform.position.y + equationPrefab.transform.Find("equationX").GetComponent<Renderer>().bounds.size.y*0.5f, "easeType", "linear", "time", 0.5f));
		equation.transform.SetParent(MoveButton.transform);
				
		//判断方程是否正确
		
		
		yield return new WaitForSeconds(0.5f);
		// A correct answer sends the marker off to x = 9 and reports success right away.
		if (m_currentTestIsCorrect)
		{
			//跳出物体
			iTween.MoveTo(MoveButton, iTween.Hash("x", 9f, "easeType", "linear", "speed", 5f));

			// Finish reports through the status bar; the scene stays locked until NewTest rebuilds
			// it.
			Finish();
			
		}
		else
		{
			//指到
			if (equation.transform.position.x > MoveButton.transform.position.x)
			{
				// When the equation lies right of the marker, the beacon points 0.5 left of the
				// marker at the chosen label.
				p_beaconMiddle.transform.position = new Vector3(MoveButton.transform.position.x - 0.5f, MoveButton.transform.position.y, 0);
			}
			else
			{
				// Otherwise it points just left of the equation at the correct sum; the equation
				// then drops to y = -3.5 and Finish runs when that tween completes.
				p_beaconMiddle.transform.position = new Vector3(equation.transform.position.x - 0.5f, equation.transform.position.y, 0);
			}
			//跳出物体
			iTween.MoveTo(equation, iTween.Hash("y", -3.5f, "easeType", "linear", "time", 0.5f,
			                                    "oncomplete", "Finish", "onCompleteTarget", gameObject));
		}
	}
}
