/*
 * Runs a missing-addend exercise: each test shows a first addend and a total in a cloud with the
 * middle addend blank, and the learner keys the missing number in as a tens digit and then a ones
 * digit on an on-screen keyboard. Start loads the prefabs and sets their fonts, generates seven
 * random tests, and then builds the scene under one parent object that NewTest destroys and
 * rebuilds. MouseActions routes input to MouseDown, which fills the two digit slots and, on the
 * second digit, sets m_duringAnimation and starts MoveText. That coroutine draws the three numbers
 * as bars on a car, checks the first addend plus the entered number against the total, and ends in
 * Finish.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 3.4.3 漏加数
/// </summary>
public class MissingAddendLIManager : SectionManager
{
	/// <summary>
	/// Root of every per-test object, so NewTest can remove the car, cloud, input and any remaining
	/// keyboard with one Destroy.
	/// </summary>
	private GameObject m_parent;
	private GameObject m_car;
	private GameObject m_cloud;
	private GameObject m_input;
	private GameObject m_keyboard;
	/// <summary>
	/// On tablets, the object pressed last and still highlighted; an "up" event commits it through
	/// MouseDown.
	/// </summary>
	private GameObject m_iosClickObj;

	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when the second digit is entered and cleared only in NewTest; while it is set,
	/// MouseActions ignores all input.
	/// </summary>
	private bool m_duringAnimation;
	private int m_maxTest = 7;
	/// <summary>
	/// 0 selects totals from 20 to 59; any other level selects totals from 60 to 99.
	/// </summary>
	private int m_currentLevel;
	/// <summary>
	/// Indexed [test][slot]: slot 0 is the shown first addend, slot 1 the missing addend and slot 2
	/// the total.
	/// </summary>
	private int[][] m_Num;
	
	private GameObject m_BK;
	private GameObject m_carPrefab;
	private GameObject m_cloudPrefab;
	private GameObject m_inputPrefab;
	private GameObject m_keyboardPrefab;

	/// <summary>
	/// Order matters: InitGameVariables reads m_BK, so the bundle must load first, and
	/// BuildSectionUI indexes m_Num with m_currentTest, so both must be set before it runs.
	/// </summary>
	private void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest=0;  
		BuildSectionUI();
	}

	void Update()
	{
		
	}

	// 加载素材
	protected override void LoadAssetBundle()
	{
		// Font and material are set on the loaded prefabs themselves, so every instance made later
		// in BuildSectionUI inherits them; the car has text1 to text3, the cloud add1 to add3 and
		// sign1 to sign2, and the keyboard a label plus keys named 0 to 9.
		Font defaultChineseFont=ResourceManager.Instance.defaultChineseFont;
		m_BK=p_assetBundle.LoadAsset<GameObject>("Section3_BK");
		m_carPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_Car");
		m_cloudPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_Cloud");
		for(int i=1;i<4;i++)
		{
			m_carPrefab.transform.Find("text"+i.ToString()).GetComponent<TextMesh>().font=defaultChineseFont;//修改文字字体
			m_carPrefab.transform.Find("text"+i.ToString()).GetComponent<MeshRenderer>().material=defaultChineseFont.material;//修改文字字体
			m_cloudPrefab.transform.Find("add"+i.ToString()).GetComponent<TextMesh>().font=defaultChineseFont;//修改文字字体
			m_cloudPrefab.transform.Find("add"+i.ToString()).GetComponent<MeshRenderer>().material=defaultChineseFont.material;
			if(i<3)
            {
				m_cloudPrefab.transform.Find("sign"+i.ToString()).GetComponent<TextMesh>().font=defaultChineseFont;//修改文字字体
				m_cloudPrefab.transform.Find("sign"+i.ToString()).GetComponent<MeshRenderer>().material=defaultChineseFont.material;
			}
		}
		m_inputPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_Input");
		m_inputPrefab.transform.Find("ten").Find("text").GetComponent<TextMesh>().font=defaultChineseFont;//修改文字字体
		m_inputPrefab.transform.Find("ten").Find("text").GetComponent<MeshRenderer>().material=defaultChineseFont.material;
		m_inputPrefab.transform.Find("one").Find("text").GetComponent<TextMesh>().font=defaultChineseFont;//修改文字字体
		m_inputPrefab.transform.Find("one").Find("text").GetComponent<MeshRenderer>().material=defaultChineseFont.material;
		m_keyboardPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_keyboard");
		m_keyboardPrefab.transform.Find("text").GetComponent<TextMesh>().font=defaultChineseFont;//修改文字字体
		m_keyboardPrefab.transform.Find("text").GetComponent<MeshRenderer>().material=defaultChineseFont.material;
		for(int i=0;i<10;i++)
        {
			m_keyboardPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font=defaultChineseFont;//修改文字字体
			m_keyboardPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material=defaultChineseFont.material;
        }
	}

	// 初始化变量
	protected override void InitGameVariables()
	{
		m_currentLevel=GameController.Instance.currentLevel;
		m_Num=new int[m_maxTest][];
		for(int i=0;i<m_maxTest;i++)
        {
			m_Num[i]=new int[3];
			// The first three tests use whole tens: the int overload of Random.Range excludes its
			// upper bound, so 20 to 59 becomes 20, 30, 40 or 50 after /10*10.
			if(i<3)
            {
				if(m_currentLevel==0)
					m_Num[i][2]=Random.Range(20,60)/10*10;
				else
					m_Num[i][2]=Random.Range(60,100)/10*10;
			}
			else
            {
				if(m_currentLevel==0)
					m_Num[i][2]=Random.Range(20,60);
				else
					m_Num[i][2]=Random.Range(60,100);
			}
			// The first addend is 10 to total−1, so the missing addend is at least 1; for example,
			// total 40 and first addend 27 give 13.
			m_Num[i][0]=Random.Range(10,m_Num[i][2]);
			m_Num[i][1]=m_Num[i][2]-m_Num[i][0];
        }
		m_currentTestIsCorrect=true;
		// Copies the bundle's background sprite onto the scene's existing Background object.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_BK.GetComponent<SpriteRenderer>().sprite;
	}

	protected override void BuildSectionUI()
	{
		m_parent=new GameObject("Parent");
		m_car=Object.Instantiate(m_carPrefab);
		m_car.transform.position=new Vector3(0,-3.5f,0);
		m_car.transform.SetParent(m_parent.transform);
		// Bars and labels start hidden; MoveText reveals them one at a time.
		for(int i=1;i<4;i++)
        {
			m_car.transform.Find("Rect"+i.ToString()).gameObject.SetActive(false);
			m_car.transform.Find("text"+i.ToString()).gameObject.SetActive(false);
        }
		m_cloud=Object.Instantiate(m_cloudPrefab);
		m_cloud.transform.position=new Vector3(0,3.5f,0);
		m_cloud.transform.SetParent(m_parent.transform);
		m_cloud.transform.Find("add1").GetComponent<TextMesh>().text=m_Num[m_currentTest][0].ToString();
		// The middle addend is blank, and the two-slot input is placed over it.
		m_cloud.transform.Find("add2").GetComponent<TextMesh>().text=string.Empty;
		m_cloud.transform.Find("add3").GetComponent<TextMesh>().text=m_Num[m_currentTest][2].ToString();
		m_input=Object.Instantiate(m_inputPrefab);
		m_input.transform.SetParent(m_parent.transform);
		m_input.transform.position=m_cloud.transform.Find("add2").position;
		m_keyboard=Object.Instantiate(m_keyboardPrefab);
		m_keyboard.transform.SetParent(m_parent.transform);
		m_keyboard.transform.position=new Vector3(0,1.85f,0);
		// Moves the keyboard's pointer under the tens slot, because the tens digit is always
		// entered first.
		m_keyboard.transform.Find("index").position=new Vector3(m_input.transform.Find("ten").position.x,m_keyboard.transform.Find("index").position.y,0);
		m_currentTestIsCorrect=true;
		p_player.transform.localScale=new Vector3(0.6f,0.6f,0);
		p_player.transform.position = new Vector3(-9.0f,-4.0f,0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder=100; // 调整Player的图层顺序，避免遮挡小车
	}

	protected override void MouseActions(GameObject sender, string eventString)  
	{
		// Drops all input while the answer animation runs, including redo.
		if(m_duringAnimation)
			return ;
		base.MouseActions(sender, eventString);
		if(p_blocked)
		{
			return ;
		}
		//重做按钮
		if(sender == p_redo && eventString == "down" && !m_duringAnimation) 
		{   
			RedoCurrentTest();
		}
		//状态条按钮
		if(sender.transform.parent == p_statusBar.transform)
		{
			return ;
		}
		// Tablets have no hover, so a press highlights its object, and the press only counts when
		// released.
		if (ResourceManager.Instance.isTablet)
        {
			if(sender!=p_iOSConfirmButton)
            {
				if (eventString == "down")
				{
					if (m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
					}
					MouseEnter(sender);
					m_iosClickObj = sender;
				}
				// An exit from the pressed object clears it, so sliding off before release cancels
				// the press.
				if (eventString=="exit")
				{
					if (m_iosClickObj != null)
					{
						if (sender == m_iosClickObj)
						{
							MouseExit(m_iosClickObj);
							m_iosClickObj = null;
						}
					}
				}
				if(eventString=="up")
				{
					 if (m_iosClickObj != null)
					 {
						MouseDown(m_iosClickObj);
				    	m_iosClickObj = null;
					 }
				 }
			}
		}
		else
        {
			// On desktop, hover and press map directly onto highlight and MouseDown.
			if(eventString=="enter") {
				MouseEnter(sender);
			}
			if(eventString=="exit") {
				MouseExit(sender);
			}
			if(eventString=="down") {
				MouseDown(sender);
			}
		}
	}

	private void MouseDown(GameObject sender) 
	{
		// Every clickable object here needs an "enter" child, since MouseEnter, MouseExit and
		// MouseDown all look it up.
		sender.transform.Find("enter").gameObject.SetActive(false);
		// "brak" undoes the tens digit: it clears the slot, restores the ones slot's "enter"
		// child, moves the pointer back to tens and hides itself until a tens digit is entered
		// again.
		if(sender.name=="brak")
        {
			m_input.transform.Find("ten").Find("text").GetComponent<TextMesh>().text=string.Empty;
			m_input.transform.Find("one").Find("enter").gameObject.SetActive(true);
			m_keyboard.transform.Find("text").GetComponent<TextMesh>().text="十位";
			m_keyboard.transform.Find("index").position=new Vector3(m_input.transform.Find("ten").position.x,m_keyboard.transform.Find("index").position.y,0);
			sender.SetActive(false);
        }
		else
        {
			// An empty tens slot means this key is the first digit; the key's object name is the
			// digit written into the slot.
			if(m_input.transform.Find("ten").Find("text").GetComponent<TextMesh>().text==string.Empty)
            {
				m_input.transform.Find("ten").Find("text").GetComponent<TextMesh>().text=sender.name;
				m_keyboard.transform.Find("text").GetComponent<TextMesh>().text="个位";
				m_keyboard.transform.Find("index").position=new Vector3(m_input.transform.Find("one").position.x,m_keyboard.transform.Find("index").position.y,0);
				m_input.transform.Find("one").Find("enter").gameObject.SetActive(false);
				m_keyboard.transform.Find("brak").gameObject.SetActive(true);
            }
			else
            {
				// The second digit locks input and destroys the keyboard before the animation, so
				// no third digit can be entered.
				m_duringAnimation=true;
				m_input.transform.Find("one").Find("text").GetComponent<TextMesh>().text=sender.name;
				Destroy(m_keyboard);
                StartCoroutine(MoveText());
            }
        }
	}

	private void MouseEnter(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(true);
	}

	private void MouseExit(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(false);
	}

	protected override void NewTest()
	{
		// Rebuilding reads m_Num[m_currentTest], so it shows the next test after a correct Finish
		// and the same test after a redo.
		Destroy(m_parent);
		BuildSectionUI();
		m_duringAnimation=false;
	}

	private void RedoCurrentTest() 
	{
		// On tablets, redo first switches off the confirm button through
		// ChangeiOSConfirmButton(false).
		if (ResourceManager.Instance.isTablet)
         {
			 ChangeiOSConfirmButton(false);
		 }
		m_currentTestIsCorrect = false;
		NewTest ();
	}


	private void UpdatePlayerOnFailure()
	{
		// Places the middle beacon at the car's horizontal centre, using half the car renderer's
		// bounds width, before calling the base version.
		p_beaconMiddle.transform.position=new Vector3(m_car.transform.position.x-m_car.GetComponent<Renderer>().bounds.size.x/2,0,0);
		base.UpdatePlayerOnFailure();
	}

	private void Finish()
	{
		p_player.SetActive(true);
		if(m_currentTestIsCorrect) 
		{
			m_currentTest++;
			// Progress is the fraction of tests passed, e.g. 3/7 ≈ 0.43 after the third correct
			// test.
			float progressValue = (float)(m_currentTest)/(float)(m_maxTest);
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progressValue);
		}
		else 
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	IEnumerator MoveText()
	{
		yield return new WaitForSeconds(0.25f);
		// Joins the two entered digits into one number, e.g. "1" and "3" give 13; a tens digit of
		// "0" gives a single-digit value.
		int num1=int.Parse(m_input.transform.Find("ten").Find("text").GetComponent<TextMesh>().text)*10+
		int.Parse(m_input.transform.Find("one").Find("text").GetComponent<TextMesh>().text);
		m_cloud.transform.Find("add2").GetComponent<TextMesh>().text=num1.ToString();
		Destroy(m_input);
		int num=int.Parse(m_cloud.transform.Find("add1").GetComponent<TextMesh>().text);
		int num2=int.Parse(m_cloud.transform.Find("add3").GetComponent<TextMesh>().text);
		// Bar widths are scaled in proportion to Rect1's width, which stands for the total: with
		// Rect1 at 4, 27 of 40 gives 2.7 and an entered 13 gives 1.3, so a wrong answer makes
		// Rect2 plus Rect3 shorter or longer than Rect1.
		float ScX=m_car.transform.Find("Rect1").transform.localScale.x*(float)num/(float)num2;
		m_car.transform.Find("Rect2").localScale=new Vector3(ScX,m_car.transform.Find("Rect2").localScale.y,1f);
		// Moves each label left from its bar's position by half the bar's width.
		m_car.transform.Find("text2").position=new Vector3(m_car.transform.Find("Rect2").position.x-m_car.transform.Find("Rect2").GetComponent<Renderer>().bounds.size.x/2,m_car.transform.Find("Rect2").position.y,0);
		ScX=m_car.transform.Find("Rect1").transform.localScale.x*(float)num1/(float)num2;
		m_car.transform.Find("Rect3").localScale=new Vector3(ScX,m_car.transform.Find("Rect3").localScale.y,1f);
		// Rect3 is placed one Rect2 width to the left of Rect2, so the two addend bars sit side by
		// side from right to left.
		m_car.transform.Find("Rect3").position=new Vector3(m_car.transform.Find("Rect2").position.x-m_car.transform.Find("Rect2").GetComponent<Renderer>().bounds.size.x,m_car.transform.Find("Rect2").position.y,0);
		m_car.transform.Find("text3").position=new Vector3(m_car.transform.Find("Rect3").position.x-m_car.transform.Find("Rect3").GetComponent<Renderer>().bounds.size.x/2,m_car.transform.Find("Rect3").position.y,0);
		// A copy of the total flies to the car while the original stays in the cloud, greyed out.
		GameObject Movetext=Instantiate(m_cloud.transform.Find("add3").gameObject);
		Movetext.transform.position=m_cloud.transform.Find("add3").position;
		m_cloud.transform.Find("add3").GetComponent<TextMesh>().color=Color.gray;
		iTween.MoveTo(Movetext,iTween.Hash("x",m_car.transform.Find("Rect1").position.x-m_car.transform.Find("Rect1").GetComponent<Renderer>().bounds.size.x/2,"y", m_car.transform.Find("Rect1").position.y,"easeType","linear","time",1.0f));
		// Each wait is slightly longer than the one-second tween, so the copy has arrived before
		// its text is read and it is destroyed.
		yield return new WaitForSeconds(1.05f);
		m_car.transform.Find("Rect1").gameObject.SetActive(true);
		// Rect1's label is "核载" followed by the total.
		m_car.transform.Find("text1").GetComponent<TextMesh>().text="核载"+Movetext.GetComponent<TextMesh>().text;
		m_car.transform.Find("text1").gameObject.SetActive(true);
        Destroy(Movetext);
		// The same fly, reveal and destroy sequence repeats for the first addend and then for the
		// entered addend.
		Movetext=Instantiate(m_cloud.transform.Find("add1").gameObject);
		Movetext.transform.position=m_cloud.transform.Find("add1").position;
		m_cloud.transform.Find("add1").GetComponent<TextMesh>().color=Color.gray;
		iTween.MoveTo(Movetext,iTween.Hash("position",m_car.transform.Find("text2").position,"easeType","linear","time",1.0f));
		yield return new WaitForSeconds(1.05f);
		m_car.transform.Find("Rect2").gameObject.SetActive(true);
		m_car.transform.Find("text2").GetComponent<TextMesh>().text=Movetext.GetComponent<TextMesh>().text;
		m_car.transform.Find("text2").gameObject.SetActive(true);
        Destroy(Movetext);
		Movetext=Instantiate(m_cloud.transform.Find("add2").gameObject);
		Movetext.transform.position=m_cloud.transform.Find("add2").position;
		m_cloud.transform.Find("add2").GetComponent<TextMesh>().color=Color.gray;
		iTween.MoveTo(Movetext,iTween.Hash("position",m_car.transform.Find("text3").position,"easeType","linear","time",1.0f));
		yield return new WaitForSeconds(1.05f);
		m_car.transform.Find("Rect3").gameObject.SetActive(true);
		m_car.transform.Find("text3").GetComponent<TextMesh>().text=Movetext.GetComponent<TextMesh>().text;
		m_car.transform.Find("text3").gameObject.SetActive(true);
        Destroy(Movetext);
		// A correct sum sends the car off to x = 15 over three seconds while Finish runs.
		if(num+num1==num2)
        {
			m_currentTestIsCorrect=true;
			iTween.MoveTo(m_car,iTween.Hash("x",15f,"easeType","linear","time",3.0f));
			Finish();
        }
		else
        {
			m_car.transform.Find("error").gameObject.SetActive(true);
			// A short sum is labelled "未满" and the marker is placed 0.1 units to the left of the
			// Rect3 bar; an overlong sum is labelled "超载" and the marker is placed 0.1 units to
			// the left of Rect1.
			if(num+num1<num2)
            {
				m_car.transform.Find("error").Find("text").GetComponent<TextMesh>().text="未满";
				m_car.transform.Find("error").position=new Vector3(m_car.transform.Find("Rect3").position.x-m_car.transform.Find("Rect3").GetComponent<Renderer>().bounds.size.x-0.1f,m_car.transform.Find("error").position.y,0);
            }
			else
            {
				m_car.transform.Find("error").Find("text").GetComponent<TextMesh>().text="超载";
				m_car.transform.Find("error").position=new Vector3(m_car.transform.Find("Rect1").position.x-m_car.transform.Find("Rect1").GetComponent<Renderer>().bounds.size.x-0.1f,m_car.transform.Find("error").position.y,0);
			}
			m_currentTestIsCorrect=false;
			// Tints the entered addend's bar translucent red, then waits half a second before
			// Finish.
			m_car.transform.Find("Rect3").GetComponent<SpriteRenderer>().color=new Color(1,0,0,0.75f);
			yield return new WaitForSeconds(0.5f);
			Finish();
        }
	}
}
