/*
 * Runs a seven-round matching game. Each round shows a target number from 10 to 99 in one written
 * form: 成, 十分之…点…, or a percentage. The player must pick, from four cards written in other forms,
 * the card worth the same amount. InitGameVariables draws the values and the prompt form for every
 * round up front. BuildSectionUI reads the entry for m_currentTest and builds the prompt and cards
 * under one parent object; the card built from value index 0, named "0", is the right answer. A
 * press goes from MouseActions to MouseDown, which starts StartAnimation to reveal the target in
 * the chosen card's form and then calls Finish to score.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/*
 * 关于百分数的题目. 目前最全面的是：成-分-百分数-点  （同时存在的只有成-分-百分数， 成-点-百分数  分-点-百分数
 */
public class AboutThePercentageManager : SectionManager
{
	/// <summary>
	/// Root of each round's objects, so destroying it in NewTest removes the cards, the prompt and
	/// the reveal text together.
	/// </summary>
	private GameObject parentGo;							//总父物体
	private GameObject selectButtonGo;							//选项按钮父物体
	private int clickNum;								//点击次数
	/// <summary>
	/// Prompt form for each round: "成", "分" or "百". It is always "成" at level 0 and random at
	/// higher levels.
	/// </summary>
	private string[] typeArr;
	/// <summary>
	/// Starting at 1 makes a cast of a digit from 1 to 9 print its numeral name. Values are 10–99,
	/// so the tens digit is never 0, and every use skips a units digit of 0.
	/// </summary>
	enum chineseText{一=1,二,三,四,五,六,七,八,九}
	/// <summary>
	/// Four distinct whole numbers per round, stored as floats; index 0 is the target value.
	/// </summary>
	private List<float[]> dataList;
	private int m_maxTest = 7;										//最大测试次数
	/// <summary>
	/// Index into dataList and typeArr. Finish advances it only on a correct answer.
	/// </summary>
	private int m_currentTest;										//当前测试次数
	private bool m_currentTestIsCorrect;							//测试对与错
	/// <summary>
	/// Set when a card is pressed and cleared only when BuildSectionUI runs, so all input is
	/// dropped from a pick until the next round is built.
	/// </summary>
	private bool m_duringAnimation;									//正在动画表现中	
	private int m_currentLevel;										//关卡数
	/// <summary>
	/// Card remembered by a tablet "down", so an "up" or "exit" on a different object does nothing.
	/// </summary>
	private GameObject m_obj;										//当前鼠标选择物体
	private GameObject Section_Prefab;								//预制体
	private GameObject m_iOSConfirmButton;							//iPad上模拟确定按钮
	private GameObject m_confirmedResult;							//选择点击的物体
	private List<VectorLine>ListLines = new List<VectorLine>();
	private Vector2[]linePoints = new Vector2[]{Vector2.zero,Vector2.zero};
	private VectorLine line;
	/// <summary>
	/// Ensures the vector canvas is switched to world space only once.
	/// </summary>
	private bool draw;

	/// <summary>
	/// The order matters: the bundle must be loaded before prefabs are read, and round data must
	/// exist before BuildSectionUI indexes dataList at test 0.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		
		LoadAssetBundle();
		
		InitAllfont();
		
		InitGameVariables();
		
		m_currentTest = 0;
		
		BuildSectionUI();
	}
	
	
	void Update()
	{
	}
	
	
	protected override void LoadAssetBundle()
	{
		Section_Prefab = p_assetBundle.LoadAsset<GameObject> ("Section3_Prefab");
	}
	
	
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		dataList = new List<float[]>();
		typeArr = new string[m_maxTest];
		for (int i = 0; i < m_maxTest; i ++)
		{
			float[]tempArr = new float[4];
			List<int>tempList = new List<int>();
			// The candidate list of 10–99 is refilled for each round, and removing every draw
			// keeps a round's four values distinct.
			for (int j = 10; j < 100; j ++) {
				tempList.Add (j);
			}
			for(int t = 0; t<tempArr.Length; t++)
			{
				int lid = UnityEngine.Random.Range(0,tempList.Count);
				tempArr[t] = tempList[lid];
				tempList.Remove(tempList[lid]);
			}
			if(m_currentLevel > 0)
			{
				// Range(0,3) returns 0, 1 or 2, so each of the three forms is equally likely.
				int typeid = UnityEngine.Random.Range(0,3);
				if(typeid == 0){ typeArr [i] = "成";}
				else if(typeid ==  1){ typeArr [i] = "分";}
				else { typeArr [i] = "百";}
			}
			else
			{
				typeArr[i] = "成";
			}
			dataList.Add (tempArr);
		}
	}
	
	
	private void InitAllfont()
	{
	}
	
	
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{

	}
	
	
	protected override void BuildSectionUI ()
	{
		p_player.transform.position = new Vector3 (-9.0f, -3.8f, 0.0f);
		m_duringAnimation = false;
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("Section3_Bg");
		parentGo = new GameObject ("Parent");//实例化总父物体
		clickNum = 0;								//初始化点击次数
		//=====初始化数据表======================
		float[]tempnArr = dataList[m_currentTest];
		selectButtonGo = new GameObject("SelectButton");
		selectButtonGo.transform.parent = parentGo.transform;
		List<Vector3>rendomPos = new List<Vector3>();
		// Four slots at x = -4.5, -1.5, 1.5 and 4.5. Each card takes a random remaining slot, so
		// the correct card moves around although it is always built first.
		for(int p = 0; p < 4;p ++)
		{
			rendomPos.Add(new Vector3(-4.5f + p*3,-1.88f));
		}
		for (int i = 0; i < 4; i ++)
		{
			GameObject go = GameObject.Instantiate (Section_Prefab.transform.Find("Button").gameObject);//动态创建物体
			go.name = i.ToString();
			go.transform.parent = selectButtonGo.transform;
			// This child's name records the card's form. StartAnimation reads it to choose how the
			// target is revealed.
			GameObject numb_go = new GameObject("0");
			numb_go.transform.parent = go.transform;
			// At level 0 every card shows a percentage, while the prompt, whose type is always
			// "成", shows the 成 form.
			if(m_currentLevel == 0)
			{
				go.transform.Find("Text").GetComponent<TextMesh>().text = tempnArr[i]+"%";
				numb_go.name = "百";
			}
			else
			{
				// Cards use the two forms other than the prompt's: the first two cards take one
				// form and the last two the other, so the target card never matches the prompt's
				// form.
				if(typeArr[m_currentTest] == "成")
				{
					if(i < 2)
					{
						go.transform.Find("Text").GetComponent<TextMesh>().text = tempnArr[i]+"%";
						numb_go.name = "百";
					}
					else
					{
						// For 37 this builds 十分之三点七 at scale 0.55, since the longer text needs a
						// smaller scale. For 30 it builds 十分之三 at scale 0.8.
						go.transform.Find("Text").GetComponent<TextMesh>().text = "十分之"+(chineseText)((int)(tempnArr[i]/10));
						go.transform.Find("Text").localScale = new Vector3(0.8f,0.8f);
						int rest = (int)(tempnArr[i] % 10);
						if(rest != 0){ 
							go.transform.Find("Text").GetComponent<TextMesh>().text+="点"+(chineseText)rest; 
							go.transform.Find("Text").localScale = new Vector3(0.55f,0.55f);
						}
						numb_go.name = "分";
					}
				}
				else if(typeArr[m_currentTest] == "分")
				{
					if(i < 2)
					{
						// 37 becomes 三成七, and 30 becomes 三成.
						go.transform.Find("Text").GetComponent<TextMesh>().text = (chineseText)((int)(tempnArr[i]/10))+"成";
						int rest = (int)(tempnArr[i] % 10);
						if(rest != 0)
						{
							go.transform.Find("Text").GetComponent<TextMesh>().text+=(chineseText)rest;
						}
						numb_go.name = "成";
					}else
					{
						go.transform.Find("Text").GetComponent<TextMesh>().text = tempnArr[i]+"%";
						numb_go.name = "百";
					}
				}
				else
				{
					if(i < 2)
					{
						go.transform.Find("Text").GetComponent<TextMesh>().text = "十分之"+(chineseText)((int)(tempnArr[i]/10));
						go.transform.Find("Text").localScale = new Vector3(0.8f,0.8f);
						int rest = (int)(tempnArr[i] % 10);
						if(rest != 0){ 
							go.transform.Find("Text").GetComponent<TextMesh>().text+="点"+(chineseText)rest; 
							go.transform.Find("Text").localScale = new Vector3(0.55f,0.55f);
						}
						numb_go.name = "分";
					}else
					{
						go.transform.Find("Text").GetComponent<TextMesh>().text = (chineseText)((int)(tempnArr[i]/10))+"成";
						int rest = (int)(tempnArr[i] % 10);
						if(rest != 0)
						{
							go.transform.Find("Text").GetComponent<TextMesh>().text+=(chineseText)rest;
						}
						numb_go.name = "成";
					}
				}
			}
			int rid = UnityEngine.Random.Range(0,rendomPos.Count);
			go.transform.position = rendomPos[rid];
			rendomPos.Remove(rendomPos[rid]);
		}
		// The prompt shows the target tempnArr[0] in the round's form, above the cards at y 2.3.
		GameObject bottom_go = GameObject.Instantiate (Section_Prefab.transform.Find("Button/Text").gameObject);
		if(typeArr[m_currentTest] == "成")
		{
			bottom_go.transform.localScale = new Vector3(2,2);
			bottom_go.GetComponent<TextMesh>().text = (chineseText)((int)(tempnArr[0]/10))+"成";
			int rest = (int)(tempnArr[0] % 10);
			if(rest != 0)
			{
				bottom_go.GetComponent<TextMesh>().text+=(chineseText)rest;
			}
		}
		else if(typeArr[m_currentTest] == "分")
		{
			bottom_go.transform.localScale = new Vector3(1.1f,1.1f);
			bottom_go.GetComponent<TextMesh>().text = "十分之"+(chineseText)((int)(tempnArr[0]/10));
			int rest = (int)(tempnArr[0] % 10);
			if(rest != 0){ 
				bottom_go.GetComponent<TextMesh>().text+="点"+(chineseText)rest; 
			}
		}
		else
		{
			bottom_go.transform.localScale = new Vector3(2,2);
			bottom_go.GetComponent<TextMesh>().text = tempnArr[0]+"%";
		}
		bottom_go.transform.position = new Vector3(0,2.3f);
		bottom_go.transform.parent =parentGo.transform;
		bottom_go.GetComponent<TextMesh>().color = new Vector4(31f/255f,120f/255f,231f/255f,1);
	}
	
	
	/// <summary>
	/// On tablets, "down" only highlights a card. Releasing on the same card presses it, and "exit"
	/// from it clears the highlight.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		if (eventString == "down") 
		{
			MouseEnter (sender);
		}
		
		if (eventString == "up" && m_obj == sender)
		{
			MouseDown (sender);
		}
		
		if (eventString == "exit" && m_obj == sender)
		{
			MouseExit (sender);
		}
	}
	
	
	/** 
	* @see delegate function
	*/
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// This check runs before the base handler, so during an animation even the base class sees
		// no events.
		if (m_duringAnimation) 
		{
			return;
		}
		
		base.MouseActions (sender, eventString);
		
		if (p_blocked) 
		{
			return;
		}
		
		// A redo press is handled before the status-bar check, so it takes effect even though
		// status-bar objects return right after.
		if (sender == p_redo && eventString == "down" && !m_duringAnimation) 
		{
			RedoCurrentTest ();
		}
		
		
		// Return if it is UI button
		if (sender.transform.parent == p_statusBar.transform) 
		{
			return;
		}
		
		if (ResourceManager.Instance.isTablet) 
		{
			iOSMouseActions (sender, eventString);
		} 
		else 
		{
			// Desktop: hovering enlarges a card to 1.2. Any event other than enter or down
			// restores it.
			if (eventString == "enter") 
			{
				MouseEnter (sender);
			} 
			else if (eventString == "down") 
			{
				MouseDown (sender);
			} 
			else 
			{
				MouseExit (sender);
			}
		}
	}
	
	
	private void MouseDown(GameObject sender)
	{
		sender.GetComponent<SpriteRenderer> ().color = new Vector4 (223f / 255f, 187f / 255f, 43f / 255f, 1);
		// MouseActions drops every event once the coroutine sets m_duringAnimation.
		StartCoroutine (StartAnimation(sender));	
	}
	
	
	private void MouseExit(GameObject sender)
	{
		m_obj = null;
		
		if (ResourceManager.Instance.isTablet) 
		{
			sender.GetComponent<SpriteRenderer>().color = Vector4.one;
		} 
		else 
		{
			sender.transform.localScale = Vector3.one;
		}
	}
	
	
	private void MouseEnter(GameObject sender)
	{
		m_obj = sender;
		if (ResourceManager.Instance.isTablet) 
		{
			sender.GetComponent<SpriteRenderer>().color = new Vector4(223f/255f, 187f/255f, 43f/255f, 1);
		} 
		else 
		{
			sender.transform.localScale = new Vector3(1.2f, 1.2f, 0.0f);
		}
	}
	
	/// <summary>
	/// Waits 0.7 s, then removes all lines in ListLines and lets the canvas setup in
	/// drawBundleLines run again.
	/// </summary>
	private IEnumerator DestroyLines()
	{
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.7f);
		draw = false;
		VectorLine.Destroy(ListLines);
	}
	
	/// <summary>
	/// Draws one line for each array[i], for i from num1 up to num-1. Each line runs from 0.4 below
	/// go to the top edge of that object's "GameObject" sprite; above level 1, when num1 is 0, the
	/// end x is fixed at -7.6.
	/// </summary>
	private void drawBundleLines(List<GameObject>array,GameObject go,int num,int num1)
	{
		for(int j = 0;j < ListLines.Count;j ++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		
		for(int i = num1;i < num;i ++)
		{
			//起点赋值
			linePoints[0] = new Vector2(go.transform.position.x,go.transform.position.y-0.4f);
			if(m_currentLevel > 1 && num1 == 0)
			{
				linePoints[1] = new Vector2(-7.6f,array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2);
			}else
			{
				linePoints[1] = new Vector2(array[i].transform.position.x,array[i].transform.position.y+array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2);
			}
			//创建线
			line = new VectorLine("Line",linePoints,null,0.05f);
			//赋值颜色
			line.SetColor(new Vector4(121f/255f,165f/255f,159f/255f,1));
			//画线
			line.Draw();
			ListLines.Add(line);
		}
		if(GameObject.Find("VectorCanvas") && !draw)
		{
			draw =true;
			GameObject c = GameObject.Find("VectorCanvas");
			c.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			c.GetComponent<Canvas>().sortingOrder = 2;
		}
		//删除线
		StartCoroutine(DestroyLines());
	}
	
	private IEnumerator StartAnimation(GameObject sender)
	{
		m_duringAnimation = true;
		// Disabling the pressed card's collider stops it from being picked twice.
		sender.GetComponent<BoxCollider2D> ().enabled = false;
		if (!ResourceManager.Instance.isTablet) 
		{
			yield return new WaitForSeconds (0.1f);
			sender.transform.localScale = Vector3.one;
		}
		
		sender.GetComponent<SpriteRenderer> ().color = Vector4.one;
		float []dataArr = dataList[m_currentTest];
		
		// The other cards turn edge-on over 0.5 s. While they are invisible, their sprite is
		// swapped to the card back and their text hidden, then they finish turning to 180 and
		// shrink to zero.
		foreach(Transform child in selectButtonGo.transform)
		{
			if(child.gameObject != sender)
			{
				iTween.RotateTo(child.gameObject,iTween.Hash("y",90,"easeType","Linear","time",0.5f));
			}
		}
		yield return new WaitForSeconds(0.5f);
		
		foreach(Transform child in selectButtonGo.transform)
		{
			if(child.gameObject != sender)
			{
				child.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("BackSprite").GetComponent<SpriteRenderer>().sprite;
				child.Find("Text").gameObject.SetActive(false);
				iTween.RotateTo(child.gameObject,iTween.Hash("y",180,"easeType","Linear","time",0.5f));
			}
		}
		
		yield return new WaitForSeconds(0.5f);
		foreach(Transform child in selectButtonGo.transform)
		{
			if(child.gameObject != sender)
			{
				iTween.ScaleTo(child.gameObject,iTween.Hash("x",0,"y",0,"easeType","Linear","time",0.5f));
			}
		}
		yield return new WaitForSeconds(0.5f);
		string type_n = null;
		// type_n ends as the name of the child not called "Text", which is the form tag set in
		// BuildSectionUI.
		foreach(Transform child in sender.transform)
		{
			if(child.name != "Text")
			{
				type_n = child.name;
			}
		}
		yield return new WaitForSeconds(0.5f);
		// A vertical "=" is placed between the prompt at y 2.3 and the reveal text at y 0.02.
		GameObject equalGo = GameObject.Instantiate (Section_Prefab.transform.Find("Button/Text").gameObject);
		equalGo.transform.parent = parentGo.transform;
		equalGo.GetComponent<TextMesh>().text = "=";
		equalGo.transform.position = new Vector3(-0.12f, 1.14f,0);
		equalGo.transform.localScale = new Vector3(2,2);
		equalGo.transform.eulerAngles = new Vector3(0,0,90);
		equalGo.GetComponent<TextMesh>().color = new Vector4(31f/255f,120f/255f,231f/255f,1);
		yield return new WaitForSeconds(0.2f);
		GameObject bottom_go = GameObject.Instantiate (Section_Prefab.transform.Find("Button/Text").gameObject);
		if(type_n == "成")
		{
			bottom_go.transform.localScale = new Vector3(2,2);
			bottom_go.GetComponent<TextMesh>().text = (chineseText)((int)(dataArr[0]/10))+"成";
			int rest = (int)(dataArr[0] % 10);
			if(rest != 0)
			{
				bottom_go.GetComponent<TextMesh>().text+=(chineseText)rest;
			}
		}
		else if(type_n == "分")
		{
			bottom_go.transform.localScale = new Vector3(1.1f,1.1f);
			bottom_go.GetComponent<TextMesh>().text = "十分之"+(chineseText)((int)(dataArr[0]/10));
			int rest = (int)(dataArr[0] % 10);
			if(rest != 0){ 
				bottom_go.GetComponent<TextMesh>().text+="点"+(chineseText)rest; 
			}
		}
		else
		{
			bottom_go.transform.localScale = new Vector3(2,2);
			bottom_go.GetComponent<TextMesh>().text = dataArr[0]+"%";
		}
		// This replaces the scale set in each branch, so every form first appears at scale 2
		// before shrinking to the chosen card's text scale.
		bottom_go.transform.localScale = new Vector3(2,2);
		bottom_go.transform.position = new Vector3(0,0.02f);
		bottom_go.transform.parent = parentGo.transform;
		bottom_go.GetComponent<TextMesh>().color = new Vector4(31f/255f,120f/255f,231f/255f,1);
		yield return new WaitForSeconds(0.5f);
		equalGo.SetActive(false);
		
		// The reveal shrinks to the card text's scale and moves to 0.8 above it, so the player can
		// compare the two.
		iTween.ScaleTo(bottom_go,iTween.Hash("x",sender.transform.Find("Text").localScale.x,"y",sender.transform.Find("Text").localScale.y,"easeType","Linear","time",0.5f));
		iTween.MoveTo(bottom_go,iTween.Hash("x",sender.transform.Find("Text").position.x,"y",sender.transform.Find("Text").position.y+0.8f,"easeType","Linear","time",0.5f));
	
		yield return new WaitForSeconds(0.7f);
		// Only the card named "0", built from the target value, is correct, so the reveal settles
		// exactly onto its text.
		if (sender.name == "0") 
		{
			m_currentTestIsCorrect = true;
			iTween.MoveTo(bottom_go,iTween.Hash("x",sender.transform.Find("Text").position.x,"y",sender.transform.Find("Text").position.y,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.7f);
			Finish();
		} 
		else 
		{
			m_currentTestIsCorrect = false;
			// Five 0.2 s flashes run red, grey, red, grey, red, so the wrong card's text ends red.
			// Then the reveal takes its place and the old text drops to y -5.1.
			for(int i = 0; i < 5;i ++)
			{
				Vector4 g_color;
				if(i % 2 ==0){ g_color = new Vector4(255f/255f,30f/255f,30f/255f,1);}
				else{ g_color = new Vector4(64f/255f,65f/255f,65f/255f,1); }
				sender.transform.Find("Text").GetComponent<TextMesh>().color = g_color;
				
				yield return new WaitForSeconds(0.2f);
			}
			iTween.MoveTo(bottom_go,iTween.Hash("x",sender.transform.Find("Text").position.x,"y",sender.transform.Find("Text").position.y,"easeType","Linear","time",0.2f));
			iTween.MoveTo(sender.transform.Find("Text").gameObject,iTween.Hash("y",-5.1f,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);
			// The beacon is placed 0.6 left of the wrong card.
			p_beaconMiddle.transform.position = new Vector3(sender.transform.position.x-0.6f, 0.0f, 0.0f);
			Finish ();
		}
	}
	
	
	/// <summary>
	/// A correct answer advances the test and reports the ratio; after the third success it is 3/7
	/// ≈ 0.43. A failure leaves m_currentTest as it is, so a rebuilt round reuses the same values
	/// with reshuffled positions.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect) 
		{
			m_currentTest ++;
			float successRatio = (float) m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (successRatio);
		} 
		else 
		{
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	
	
	/// <summary>
	/// Waits 1 s, then calls OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds (1.0f);
		OnTestFinished ();
	}
	
	
	private void UpdatePlayerOnFailure() 
	{	
		base.UpdatePlayerOnFailure ();
	}
	
	
	protected override void NewTest ()
	{
		// Destroying the parent removes the cards, prompt and reveal objects before the same
		// dataList entry is rebuilt.
		Destroy(parentGo);
		BuildSectionUI ();
	}
	
	
	/// <summary>
	/// Refused while an animation runs. Because m_currentTest does not change, the same round is
	/// rebuilt with its cards in new random slots.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (m_duringAnimation) 
		{
			return;
		}
		
		if (m_confirmedResult) 
		{
			this.MouseExit(m_confirmedResult);
		}
		
		ChangeiOSConfirmButton (false);
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	
	private void InitBarrier()
	{
	}
}
