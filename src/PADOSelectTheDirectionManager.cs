/*
 * Runs a seven-question direction quiz in which the player picks where one animal's home lies
 * relative to another. On start, it loads the prefabs, then pre-rolls every question's animals,
 * target direction and answer choices into parallel arrays indexed by m_currentTest, and then
 * builds the first question. Level 0 uses only the four main directions and an arrow-flight
 * answer. Other levels offer four buttons from one half of the eight-way compass and draw a line
 * toward the home. Each question's objects hang under m_parent, so NewTest can destroy the whole
 * question at once and rebuild it for the next index. m_duringAnimation locks input from a press
 * until the next question is built.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class PADOSelectTheDirectionManager : SectionManager
{
	//Game Objects
	private GameObject m_parent;
	private GameObject m_moveObj;
	private GameObject m_tips;
	private GameObject m_rootTips;
	private GameObject m_kuang;
	private GameObject m_tipsButton;
	private GameObject m_tipsButton1;
	private GameObject m_iosClickObj;
	
	//Game Variables
	private List<GameObject> m_button = new List<GameObject>();
	/// <summary>
	/// Index of the question being shown. It only advances on a correct answer, so it doubles as
	/// the success count.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Number of questions. It sizes m_Num, m_RootNum and m_tipsNum, and it is the divisor for
	/// status-bar progress.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Per-question target direction index, 0 to 7, in the order used by GetDirection. Level 0
	/// keeps only the even values.
	/// </summary>
	private int[] m_Num;
	/// <summary>
	/// Per-question set of four distinct direction indices, offered as the answer buttons on level
	/// 1 and up.
	/// </summary>
	private int[][] m_tipsNum;
	/// <summary>
	/// Per-question animal keys. Slot 0 is the home animal, slot 1 is the animal placed in the
	/// target direction, and slot 2 is the remaining one, used on wrong choices.
	/// </summary>
	private string[][] m_RootNum;
	
	//Asset bundle objects
	private GameObject m_BK;
	private GameObject m_BK_1;
	private GameObject m_buttonPrefab;
	private GameObject m_tipsPrefab;
	private GameObject m_tips2Prefab;
	private GameObject m_button2Prefab;
	private GameObject m_KuangPrefab;
	
	
	private void Start()
	{
		// LoadAssetBundle must run before InitGameVariables, which reads m_BK and m_BK_1. Both
		// must run before BuildSectionUI, which needs the prefabs and the pre-rolled arrays.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	// Update is called once per frame
	private void Update()
	{
	}

	protected override void LoadAssetBundle()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section_BG_0");
		m_BK_1 = p_assetBundle.LoadAsset<GameObject>("Section_BG_1");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_button");
		SetFont(m_buttonPrefab.transform.Find("text"),font);
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_tips");
		SetFont(m_tipsPrefab.transform.Find("text1"),font);
		SetFont(m_tipsPrefab.transform.Find("text2"),font);
		SetFont(m_tipsPrefab.transform.Find("text3"),font);
		m_tips2Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_tips2");
		SetFont(m_tips2Prefab.transform.Find("text"),font);
		m_button2Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_button2");
		SetFont(m_button2Prefab.transform.Find("text"),font);
		m_KuangPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_kuang");
		SetFont(m_KuangPrefab.transform.Find("text"),font);
	}
	
	/// <summary>
	/// Sets the font on the prefab's TextMesh and gives its MeshRenderer the font's material, so
	/// glyphs render from the matching font texture. Doing this on the prefabs in LoadAssetBundle
	/// means every later instance inherits it.
	/// </summary>
	private void SetFont(Transform obj,Font font){
		obj.GetComponent<TextMesh>().font = font;
		obj.GetComponent<MeshRenderer>().material = font.material;
	}


	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest];
		m_RootNum = new string[m_maxTest][];
		m_tipsNum = new int[m_maxTest][];
		
		for(int i = 0; i < m_maxTest; i++)
		{
			m_RootNum[i] = new string[3];
			m_tipsNum[i] = new int[4];
			// Range with int bounds excludes the upper bound, so a and b are each 1, 2 or 3. The
			// loop rerolls b until it differs from a.
			int a = UnityEngine.Random.Range(1,4);//家的位置
			int b = UnityEngine.Random.Range(1,4);//其他位置
			while(a == b)
			{
				b = UnityEngine.Random.Range(1,4);
			}
			// Maps the pair to three distinct animal keys. Slot 0 follows a, slot 1 follows b, and
			// slot 2 takes whichever is left. For example, a=2 and b=3 give simian, bear, lion.
			switch(a)
			{
				case 1:
					m_RootNum[i][0] = "lion";
					switch(b)
					{
						case 2:
							m_RootNum[i][1] = "simian";
							m_RootNum[i][2] = "bear";
							break;
						case 3:
							m_RootNum[i][1] = "bear";
							m_RootNum[i][2] = "simian";
							break;
					}
					break;
				case 2:
					m_RootNum[i][0] = "simian";
					switch(b)
					{
						case 1:
							m_RootNum[i][1] = "lion";
							m_RootNum[i][2] = "bear";
							break;
						case 3:
							m_RootNum[i][1] = "bear";
							m_RootNum[i][2] = "lion";
							break;
					}
					break;
				case 3:
					m_RootNum[i][0] = "bear";
					switch(b)
					{
						case 1:
							m_RootNum[i][1] = "lion";
							m_RootNum[i][2] = "simian";
							break;
						case 2:
							m_RootNum[i][1] = "simian";
							m_RootNum[i][2] = "lion";
							break;
					}
					break;
			}
			m_Num[i] = UnityEngine.Random.Range(0,8);
			if(m_currentLevel == 0)
			{
				// Level 0 rounds down to an even index, so only 0, 2, 4 or 6 remain. For example,
				// 5 becomes 4.
				m_Num[i] = (m_Num[i] / 2) * 2;
			}
			// Draws four values from the same four-value half (0 to 3 or 4 to 7) as the target.
			// Each draw that repeats an earlier entry steps j back to redraw, so the four end up
			// as a shuffled copy of that whole half and always include the target.
			for(int j = 0; j < 4; j++)
			{
				if(m_Num[i] < 4)
			{
					m_tipsNum[i][j] = UnityEngine.Random.Range(0,4);
				}
				else{
					m_tipsNum[i][j] = UnityEngine.Random.Range(4,8);
				}
				for(int x = 0;x < j;x++)
				{
					if(m_tipsNum[i][x] == m_tipsNum[i][j])
					{
						j--;
					}
				}
			}
			// Steps i back so this question is rerolled whenever its target equals the previous
			// question's target.
			if(i > 0 && m_Num[i-1] == m_Num[i])
			{
				i--;
			}
		}
		
		// Swaps the scene's Background sprite for the bundle's and adds a second backdrop above
		// it. These objects are not under m_parent, so they survive NewTest.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		GameObject G = GameObject.Instantiate(m_BK_1);
		G.transform.position = new Vector3(0f,5.6f,0f);
		
	}

	protected override void BuildSectionUI()
	{
		// Container for every object of the current question. NewTest destroys it to clear the
		// screen.
		m_parent = new GameObject("Parent");
		if(m_currentLevel == 0)
		{
			SetSceneLv1();
		}
		else
		{
			SetSceneLv2();
		}
		// Each build starts the question as correct. The choice coroutines overwrite it with the
		// real result.
		m_currentTestIsCorrect = true;
		p_player.transform.localScale = new Vector3(0.6f,0.6f,0f);
		p_player.transform.position = new Vector3(-9f,-4.7f,0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Ignores all input while a choice animation runs. NewTest clears this flag.
		if(m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);
			
		if (p_blocked)
		{
			return;
		}
		
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		// On tablets, a press only highlights the touched object and remembers it in
		// m_iosClickObj. Release commits that remembered object, and sliding off it cancels. On
		// other platforms, hovering highlights and a press commits immediately.
		if(ResourceManager.Instance.isTablet){
			if( eventString == "down"){
				if(m_iosClickObj){
					MouseExit(m_iosClickObj);
				}
				
				m_iosClickObj = sender;
				
				MouseEnter(m_iosClickObj);
				
			}
			
			if(eventString == "exit" && m_iosClickObj){
				if(sender == m_iosClickObj){
					MouseExit(m_iosClickObj);
					m_iosClickObj = null;
				}
			}
			
			if(eventString == "up" && m_iosClickObj){
				MouseExit(m_iosClickObj);
				MouseDown(m_iosClickObj);
				m_iosClickObj = null;
			}
		}else{
			if (eventString == "enter") { MouseEnter(sender); }
			if (eventString == "exit") { MouseExit(sender); }
			if (eventString == "down") 
			{ 
				MouseExit(sender);
				MouseDown(sender); 
			}
		}
	}
	
	/// <summary>
	/// Hover highlight is a 1.2x scale. MouseExit restores 1x before MouseDown so the pressed
	/// object animates at normal size.
	/// </summary>
	private void MouseEnter(GameObject sender){
		sender.transform.localScale = new Vector3(1.2f,1.2f);
	}
	private void MouseExit(GameObject sender){
		sender.transform.localScale = new Vector3(1f,1f);
	}
	
	private void MouseDown(GameObject sender)
	{
		m_duringAnimation = true;
		if(m_currentLevel == 0)
		{
		StartCoroutine(Lv0MoveObj(sender));
		}
		else{
			StartCoroutine(Lv1MoveObj(sender));
		}
	}
	
	#region Scene_Game

	/// <summary>
	/// Rebuilds the question at the current m_currentTest. Called after a correct answer advances
	/// the index, it shows the next question; from RedoCurrentTest it rebuilds the same one.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_parent);
		m_button.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
	}

	private void RedoCurrentTest()
	{
		// ********** IOS cancel feature ********** //
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		}
		// ********** IOS cancel feature ********** //
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// On success, advances the index and reports progress as a fraction. For example, after the
	/// third correct answer T = 3/7 ≈ 0.43. Otherwise it hands over to OnTestFinished without
	/// advancing.
	/// </summary>
	private void Finish()
	{
		p_player.SetActive(true);
		if(m_currentTestIsCorrect)
		{
			m_currentTest ++;
			float T = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(T);
		}else{
			OnTestFinished();
		}
	}
	private void SetSceneLv1()
	{
		m_tips = GameObject.Instantiate (m_tipsPrefab);
		m_tips.transform.position = new Vector3(0,4);
		m_tips.transform.SetParent(m_parent.transform);
		// Tip row shows the other animal in slots 1 and 3 and the home animal in slot 2.
		m_tips.transform.Find("1").Find(m_RootNum[m_currentTest][1]).gameObject.SetActive(true);
		m_tips.transform.Find("3").Find(m_RootNum[m_currentTest][1]).gameObject.SetActive(true);
		m_tips.transform.Find("2").Find(m_RootNum[m_currentTest][0]).gameObject.SetActive(true);
		
		m_rootTips = GameObject.Instantiate (m_buttonPrefab);
		m_rootTips.transform.SetParent(m_parent.transform);
		m_rootTips.transform.position = new Vector3(0,0);
		m_rootTips.transform.Find("w").gameObject.SetActive(false);
		m_rootTips.transform.Find("root").gameObject.SetActive(true);
		// The centre button is the home. It shows the home animal's picture and a label chosen
		// from slot 0's key.
		m_rootTips.transform.Find("root").Find(m_RootNum[m_currentTest][0]).gameObject.SetActive(true);
		
		switch(m_RootNum[m_currentTest][0])
		{
			case "lion":
				m_rootTips.transform.Find("text").GetComponent<TextMesh>().text = "狮子家";
				break;
			case "simian":
				m_rootTips.transform.Find("text").GetComponent<TextMesh>().text = "猴子家";
				break;
			case "bear":
				m_rootTips.transform.Find("text").GetComponent<TextMesh>().text = "熊猫家";
				break;
		}
		
		for(int i = 0 ; i < 4 ; i++)
		{
			m_button.Add(GameObject.Instantiate (m_buttonPrefab));
			m_button[i].transform.SetParent(m_parent.transform);
			m_button[i].transform.Find("text").gameObject.SetActive(false);
			m_button[i].AddComponent<BoxCollider2D>().size = new Vector2(2.68f,1.54f);
			m_button[i].AddComponent<OnMouseAction>();
			// Buttons are named 0, 2, 4 and 6, matching the even direction indices. This lets a
			// press be graded by comparing the name with m_Num.
			m_button[i].name = (i * 2).ToString();
		}
		
		// Buttons sit east (4,0), south (0,-2.5), west (-4,0) and north (0,2.5) of the home. Only
		// the one whose index equals the target shows animal slot 1 and sets the tip's direction
		// text. The rest show slot 2.
		m_button[0].transform.position = new Vector3(4f,0);
		if(m_Num[m_currentTest] == 0)
		{
			m_tips.transform.Find("text2").GetComponent<TextMesh>().text = "家的正东方,";
			m_button[0].transform.Find("root").Find(m_RootNum[m_currentTest][1]).gameObject.SetActive(true);
		}else{
			m_button[0].transform.Find("root").Find(m_RootNum[m_currentTest][2]).gameObject.SetActive(true);
		}
				
		m_button[1].transform.position = new Vector3(0,-2.5f);
		if(m_Num[m_currentTest] == 2)
		{
			m_tips.transform.Find("text2").GetComponent<TextMesh>().text = "家的正南方,";
			m_button[1].transform.Find("root").Find(m_RootNum[m_currentTest][1]).gameObject.SetActive(true);
		}
		else{
			m_button[1].transform.Find("root").Find(m_RootNum[m_currentTest][2]).gameObject.SetActive(true);
		}

		m_button[2].transform.position = new Vector3(-4f,0);
		if(m_Num[m_currentTest] == 4)
		{
			m_tips.transform.Find("text2").GetComponent<TextMesh>().text = "家的正西方,";
			m_button[2].transform.Find("root").Find(m_RootNum[m_currentTest][1]).gameObject.SetActive(true);
		}else{
			m_button[2].transform.Find("root").Find(m_RootNum[m_currentTest][2]).gameObject.SetActive(true);
		}
		
		m_button[3].transform.position = new Vector3(0,2.5f);
		if(m_Num[m_currentTest] == 6)
		{
			m_tips.transform.Find("text2").GetComponent<TextMesh>().text = "家的正北方,";
			m_button[3].transform.Find("root").Find(m_RootNum[m_currentTest][1]).gameObject.SetActive(true);
		}
		else{
			m_button[3].transform.Find("root").Find(m_RootNum[m_currentTest][2]).gameObject.SetActive(true);
		}
		
	}
	private IEnumerator Lv0MoveObj(GameObject sender)
	{
		sender.transform.Find("root").gameObject.SetActive(true);
		sender.transform.Find("w").gameObject.SetActive(false);
		if(sender.name == m_Num[m_currentTest].ToString())
		{
			m_currentTestIsCorrect = true;
		}else{
			m_currentTestIsCorrect = false;
		}
		
		// A copy of the tip's slot-1 animal is what flies to the correct button, so the original
		// tip stays in place.
		m_moveObj = GameObject.Instantiate(m_tips.transform.Find("1").gameObject);
		m_moveObj.transform.position = m_tips.transform.Find("1").position;
		m_moveObj.transform.SetParent(m_parent.transform);
		
		yield return new WaitForSeconds(0.5f);
		
		for(int i = 0 ;i < m_button.Count;i++)
		{
			// Removing every button's collider stops further clicks on this question while the
			// result plays out.
			Destroy(m_button[i].GetComponent<BoxCollider2D>());
			if(m_Num[m_currentTest].ToString() == m_button[i].name)
			{
				m_button[i].transform.Find("w").gameObject.SetActive(false);
				m_button[i].transform.Find("root").gameObject.SetActive(true);
				// Flies the copy to just above the correct button, not the pressed one, and scales
				// it to that button's animal size. This shows the right answer even after a wrong
				// choice.
				iTween.MoveTo(m_moveObj,iTween.Hash("x",m_button[i].transform.position.x,"y",m_button[i].transform.position.y + 0.4f,"easeType","linear","time",1));
				iTween.ScaleTo(m_moveObj,iTween.Hash("x",m_button[i].transform.Find("root").localScale.x,"y",m_button[i].transform.Find("root").localScale.y,"easeType","linear","time",1));
			}
		}
		
		// 1.1 s outlasts the 1 s tweens, so the move has finished before grading continues.
		yield return new WaitForSeconds(1.1f);
		if(m_currentTestIsCorrect)
		{
			Finish();
		}
		else
		{
			UpdateStatusBarOnFailure();
			// A wrong choice blinks the pressed button red and white three times, 0.15 s per step,
			// then holds it red for 1 s before Finish.
			for(int i = 0;i < 3;i ++)
			{
				sender.GetComponent<SpriteRenderer>().color = Color.red;
				sender.transform.Find("down").GetComponent<SpriteRenderer>().color = Color.red;
				yield return new WaitForSeconds(0.15f);
				sender.GetComponent<SpriteRenderer>().color = Color.white;
				sender.transform.Find("down").GetComponent<SpriteRenderer>().color = Color.white;
				yield return new WaitForSeconds(0.15f);
			}
			sender.GetComponent<SpriteRenderer>().color = Color.red;
			sender.transform.Find("down").GetComponent<SpriteRenderer>().color = Color.red;
			yield return new WaitForSeconds(1f);
			Finish();
		}
	}
	private void SetSceneLv2()
	{
		// The frame object is created only once and is not parented to m_parent, so it persists
		// across questions.
		if(!m_kuang)
		{
		m_kuang = GameObject.Instantiate(m_KuangPrefab);
		}
		
		m_tips = GameObject.Instantiate (m_tips2Prefab);
		m_tips.transform.position = new Vector3(0,4);
		m_tips.transform.SetParent(m_parent.transform);
		m_tips.transform.Find("1").Find(m_RootNum[m_currentTest][0]).gameObject.SetActive(true);
		m_tips.transform.Find("2").Find(m_RootNum[m_currentTest][1]).gameObject.SetActive(true);
		m_tips.transform.Find("text").GetComponent<TextMesh>().text = GetDirection(m_Num[m_currentTest]);
		// The target direction's name is written into the tip but hidden.
		m_tips.transform.Find("text").gameObject.SetActive(false);
		
		for(int i = 0 ;i < 4;i ++)
		{
			m_button.Add(GameObject.Instantiate(m_button2Prefab));
			// Four answer buttons in a row at x = -3.6, -1.2, 1.2 and 3.6 (2.4 apart), y = 2.6.
			// Each is named by its direction index and labelled with its direction name.
			m_button[i].transform.position = new Vector3(-3.6f + i * 2.4f,2.6f);
			m_button[i].transform.SetParent(m_parent.transform);
			m_button[i].name = m_tipsNum[m_currentTest][i].ToString();
			m_button[i].transform.Find("text").GetComponent<TextMesh>().text = GetDirection(m_tipsNum[m_currentTest][i]);
		}
		
		m_tipsButton = GameObject.Instantiate (m_buttonPrefab);
		m_tipsButton.transform.localScale = new Vector3(0.6f,0.6f);
		m_tipsButton.transform.Find("w").gameObject.SetActive(false);
		m_tipsButton.transform.Find("root").gameObject.SetActive(true);
		m_tipsButton.transform.Find("root").Find(m_RootNum[m_currentTest][0]).gameObject.SetActive(true);
		m_tipsButton.transform.Find("text").GetComponent<TextMesh>().text = SetRootName(m_RootNum[m_currentTest][0]);
		// SetTipsPos returns the home marker's position in x and y, and its line's length scale in
		// z.
		Vector3 C1 = SetTipsPos(m_Num[m_currentTest],0); 
		m_tipsButton.transform.position = new Vector3(C1.x,C1.y);
		m_tipsButton.transform.Find("line").localScale = new Vector3(C1.z,1.6666666f);
		// Rotates the line by the target index times 45 degrees, measured back from 360. For
		// example, index 1 gives 315.
		m_tipsButton.transform.Find("line").eulerAngles = new Vector3(0,0,360 - m_Num[m_currentTest] * 45 );
		m_tipsButton.transform.Find("line").GetComponent<SpriteRenderer>().color = Color.black;
		m_tipsButton.transform.SetParent(m_parent.transform);
		
		m_tipsButton1 = GameObject.Instantiate (m_buttonPrefab);
		m_tipsButton1.transform.localScale = new Vector3(0.6f,0.6f);
		m_tipsButton1.transform.Find("w").gameObject.SetActive(false);
		m_tipsButton1.transform.Find("root").gameObject.SetActive(true);
		m_tipsButton1.transform.Find("root").Find(m_RootNum[m_currentTest][1]).gameObject.SetActive(true);
		m_tipsButton1.transform.Find("text").GetComponent<TextMesh>().text = SetRootName(m_RootNum[m_currentTest][1]);
		C1 = SetTipsPos(m_Num[m_currentTest], 1);
		m_tipsButton1.transform.position = new Vector3(C1.x,C1.y);
		m_tipsButton1.transform.SetParent(m_parent.transform);
	}
	
	private IEnumerator Lv1MoveObj(GameObject sender)
	{
		
		// Destroys every button except the pressed one. i is stepped back after each Remove so the
		// element that shifts into the freed index is still checked.
		for(int i = 0;i < m_button.Count;i++)
		{
			if(sender != m_button[i])
			{
				Destroy(m_button[i]);
				m_button.Remove(m_button[i]);
				i--;
			}
		}
		
		if(sender.name == m_Num[m_currentTest].ToString())
		{
			m_currentTestIsCorrect = true;
		}else{
			m_currentTestIsCorrect = false;
		}
		
		
		m_tipsButton.transform.Find("line").gameObject.SetActive(true);
		// The copy is not parented under m_tipsButton, so it loses that button's 0.6 scale.
		// Multiplying x by 0.6 restores the drawn length, and y = 1 equals the original 1.6666666
		// × 0.6.
		m_moveObj = GameObject.Instantiate(m_tipsButton.transform.Find("line").gameObject);
		m_moveObj.transform.SetParent(m_parent.transform);
		
		SpriteRenderer S = m_moveObj.GetComponent<SpriteRenderer>();
		// Sorting one step higher draws the blue guess line above the black answer line it is
		// compared with.
		S.sortingOrder = S.sortingOrder + 1;
		
		m_moveObj.transform.localScale = new Vector3(m_moveObj.transform.localScale.x*0.6f,1f);
		// Points the copy in the pressed button's direction, using the same 360 minus index × 45
		// rule as the answer line.
		m_moveObj.transform.eulerAngles = new Vector3(0,0,360 - int.Parse(sender.name) * 45);
		m_moveObj.transform.position = sender.transform.position;
		m_moveObj.transform.GetComponent<SpriteRenderer>().color = Color.blue;

		
		float X = 0;
		float Y = 0;
		
		// Shifts the copy by half its bounds on each axis, away from the side where its dot child
		// lies.
		if(m_moveObj.transform.Find("dot").position.x > sender.transform.position.x)
		{
			X = sender.transform.position.x - m_moveObj.GetComponent<SpriteRenderer>().bounds.size.x / 2f;
		}else{
			X = sender.transform.position.x + m_moveObj.GetComponent<SpriteRenderer>().bounds.size.x / 2f;
		}
		
		if(m_moveObj.transform.Find("dot").position.y > sender.transform.position.y)
		{
			Y = sender.transform.position.y - m_moveObj.GetComponent<SpriteRenderer>().bounds.size.y / 2f;
		}else{
			Y = sender.transform.position.y + m_moveObj.GetComponent<SpriteRenderer>().bounds.size.y / 2f;
		}
		m_moveObj.transform.position = new Vector3(X,Y);
		
		yield return new WaitForSeconds(0.5f);
		
			// Slides the guess line to the home marker over 1 s. The following 1 s wait lets the
			// slide finish before grading.
			iTween.MoveTo(m_moveObj,iTween.Hash("x",m_tipsButton.transform.position.x,"y",m_tipsButton.transform.position.y,"easeType","linear","time",1));
		
		yield return new WaitForSeconds(1f);
		if(m_currentTestIsCorrect)
		{
			// On a correct guess, the button's own sprite is hidden and the button moves to the
			// tip row over 0.5 s before Finish.
			sender.GetComponent<SpriteRenderer>().enabled = false;
			iTween.MoveTo(sender, iTween.Hash("x",m_tips.transform.position.x,"y",m_tips.transform.position.y,"easeType","linear","time",0.5));
			yield return new WaitForSeconds(0.5f);
	
			Finish();
		}
		else
		{
			UpdateStatusBarOnFailure();
			// A wrong guess blinks the guess line red and blue three times, holds it red for 1 s,
			// then calls Finish.
			for(int i = 0; i < 3;i++)
			{
				m_moveObj.GetComponent<SpriteRenderer>().color = Color.red;
				yield return new WaitForSeconds(0.15f);
				m_moveObj.GetComponent<SpriteRenderer>().color = Color.blue;
				yield return new WaitForSeconds(0.15f);
			}
			m_moveObj.GetComponent<SpriteRenderer>().color = Color.red;
			yield return new WaitForSeconds(1f);
			Finish();
		}
	}
	
	/// <summary>
	/// Maps a direction index to its name, going clockwise from east: 0 east, 2 south, 4 west, 6
	/// north, with the diagonals on odd values. Any other value yields error.
	/// </summary>
	private string GetDirection(int T)
	{
		string S = string.Empty;
		switch(T)
		{
			case 0:
				S = "东";
				break;
			case 1:
				S = "东南";
				break;
			case 2:
				S = "南";
				break;
			case 3:
				S = "西南";
				break;
			case 4:
				S = "西";
				break;
			case 5:
				S = "西北";
				break;
			case 6:
				S = "北";
				break;
			case 7:
				S = "东北";
				break;
			default:
				S = "error";
				break;
		}
		
		return S;
	}
	
	/// <summary>
	/// Maps an animal key to the home label text shown under its picture. Unknown keys give error.
	/// </summary>
	private string SetRootName(string T)
	{
		string S = string.Empty;
		switch(T)
		{
			case "lion":
				S = "狮子家";
				break;
			case "simian":
				S = "猴子家";
				break;
			case "bear":
				S = "熊猫家";
				break;
			default:
				S = "error";
				break;
		}
		
		return S;
	}
	
	/// <summary>
	/// Lays out level 1 and up. index 0 is the home marker and index 1 the other animal's. Opposite
	/// directions (n and n+4) swap the two positions; for example, 0 puts the home at (-2.5,-1) and
	/// the other at (1.7,-1), and 4 reverses them. z is the line length scale: 2.6 for south and
	/// north, 3.65 otherwise. Out-of-range input returns zero.
	/// </summary>
	private Vector3 SetTipsPos(int T, int index)
	{
		Vector3 tips = new Vector3();
		switch(T)
		{
			case 0:
				if(index == 0)
				{
					tips = new Vector3(-2.5f,-1,3.65f);
				}
				else{
					tips = new Vector3(1.7f,-1,3.65f);
				}
				break;
			case 1:
				if(index == 0)
				{
					tips = new Vector3(-2.5f,.5f,3.65f);
				}
				else{
					tips = new Vector3(0.5f,-2.5f,3.65f);
				}
				break;
			case 2:
				if(index == 0)
				{
					tips = new Vector3(0f,.5f,2.6f);
				}
				else{
					tips = new Vector3(0f,-2.5f,2.6f);
				}
				break;
			case 3:
				if(index == 0)
				{
					tips = new Vector3(0.5f,.5f,3.65f);
				}
				else{
					tips = new Vector3(-2.5f,-2.5f,3.65f);
				}
				break;
			case 4:
				if(index == 0)
				{
					tips = new Vector3(1.7f,-1,3.65f);
				}
				else{
					tips = new Vector3(-2.5f,-1,3.65f);
				}
				break;
			case 5:
				if(index == 0)
				{
					tips = new Vector3(0.5f,-2.5f,3.65f);
				}
				else{
					tips = new Vector3(-2.5f,.5f,3.65f);
				}
				break;
			case 6:
				if(index == 0)
				{
					tips = new Vector3(0f,-2.5f,2.6f);
				}
				else{
					tips = new Vector3(0f,.5f,2.6f);
				}
				break;
			case 7:
				if(index == 0)
				{
					tips = new Vector3(-2.5f,-2.5f,3.65f);
				}
				else{
					tips = new Vector3(0.5f,.5f,3.65f);
				}
				break;
			default:
				tips = Vector3.zero;
				break;
		}
		
		return tips;
	}
	
	#endregion
}
