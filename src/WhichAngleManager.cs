/*
 * Runs an angle-sorting quiz over m_maxTest rounds, with a layout that depends on GameController's
 * current level. Start loads the prefabs and rolls every round's values into m_Num ahead of time,
 * plus the target category into m_Num1 for levels below 2. BuildSectionUI then spawns the round
 * under a single m_parent, so NewTest can wipe it with one Destroy. Clicks pass through
 * MouseActions to MouseDown, which starts a coroutine that ends in Finish or, in level 2's
 * two-step flow, hands input back. m_duringAnimation blocks clicks while a coroutine runs, and
 * m_currentTestIsCorrect starts true on each build until a wrong answer clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WhichAngleManager : SectionManager {
	
	//parent
	private GameObject m_parent;
	//text
	private GameObject m_text;
	//moveText
	private GameObject m_moveText;
	//moveRect
	private GameObject m_moveRect;
	
	/// <summary>
	/// Object chosen by the latest click; the coroutines move, judge and drop it, and Update aims
	/// the hand at it.
	/// </summary>
	private GameObject m_clickObj;
	
	//button
	private List <GameObject> m_button =  new List<GameObject>();
	//prefab
	private GameObject m_ruler;
	private GameObject m_lv3BK;
	private GameObject m_hand;
	//int
	private GameObject m_iosClickObj;
	/// <summary>
	/// Number of rounds; it sizes m_Num and m_Num1 and is the denominator of the success percentage
	/// in Finish.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by MouseDown and cleared when a coroutine finishes or hands input back; MouseActions
	/// drops every event while it is true.
	/// </summary>
	private bool m_duringAnimation = false;
	private int m_currentLevel;
	
	/// <summary>
	/// Per-round values: four numbers on a 1-18 scale below level 2, three multiples of ten at
	/// level 2. Their strings double as child names looked up in the prefabs.
	/// </summary>
	private int[][] m_Num;
	/// <summary>
	/// Per-round target category 0-3, rolled below level 2 but read only by the level 1 paths.
	/// </summary>
	private int[][] m_Num1;
	/// <summary>
	/// Level 2 step: 0 while a category button is awaited, 1 while a number is awaited.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// While true, Update re-aims the hand at m_clickObj every frame, so the hand follows the
	/// number as it tweens.
	/// </summary>
	private bool m_isRotatison;
	
	//string
	private string m_clickName = string.Empty;
	//AssetBundle
	private GameObject m_BK;
	private GameObject m_rectPrefabL1;
	private GameObject m_TextPrefabL1;
	private GameObject m_rulerPrefab;
	private GameObject m_lv3Prefab;
	private GameObject m_handPrefab;

	// Use this for initialization
	void Start () {
		// Order matters: InitGameVariables reads m_BK for the background, so the bundle must load
		// first, and m_currentTest must be set before BuildSectionUI indexes m_Num with it.
		base.BuildCommonUI();
		//assetBundle
		LoadAssetBundle();
		//genarate random number
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update () {

		// p_blocked pauses hand tracking along with input.
		if(m_isRotatison==true && p_blocked==false) {
			HandeScale(m_clickObj);
		}

	}
	//loading AssetBundle
	protected override void LoadAssetBundle(){
		Font resourceFont = ResourceManager.Instance.defaultChineseFont;
		
		// Using the assetBundle we loaded
		m_BK =p_assetBundle.LoadAsset<GameObject>("Section2_BK");
		m_rectPrefabL1 =p_assetBundle.LoadAsset<GameObject>("Section2_rect");
		m_TextPrefabL1 = p_assetBundle.LoadAsset<GameObject>("Section2_text");
		// The prefab root and its "text" child each carry a TextMesh, so both need the font.
		SetFont(m_TextPrefabL1, resourceFont);
		SetFont(m_TextPrefabL1.transform.Find("text").gameObject, resourceFont);
		m_rulerPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_liangjiaoqi");
		SetFont(m_rulerPrefab.transform.Find("1t").gameObject, resourceFont);
		SetFont(m_rulerPrefab.transform.Find("2t").gameObject, resourceFont);
		SetFont(m_rulerPrefab.transform.Find("9t").gameObject, resourceFont);
		SetFont(m_rulerPrefab.transform.Find("18t").gameObject, resourceFont);
		m_lv3Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_lv3");
		SetFont(m_lv3Prefab.transform.Find("1").Find("button").Find("text").gameObject, resourceFont);
		SetFont(m_lv3Prefab.transform.Find("2").Find("button").Find("text").gameObject, resourceFont);
		SetFont(m_lv3Prefab.transform.Find("3").Find("button").Find("text").gameObject, resourceFont);
		SetFont(m_lv3Prefab.transform.Find("4").Find("button").Find("text").gameObject, resourceFont);
		m_handPrefab =p_assetBundle.LoadAsset<GameObject>("Section2_hand");
	}

	void SetFont(GameObject obj, Font font)
	{
		obj.GetComponent<TextMesh>().font = font;
		// The renderer's material is swapped to the font's material too, because a TextMesh draws
		// its glyphs from the font texture through that material.
		obj.GetComponent<MeshRenderer>().material = font.material;
	}
	
	//void
	protected override void InitGameVariables (){
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num =new int[m_maxTest][];
		m_Num1 =new int[m_maxTest][];
		//generate Test numbers
		for(int i=0;i<m_maxTest;i++)
		{
			if(m_currentLevel<2)
			{
				m_Num[i] = new int[4];
				m_Num1[i] = new int[1];
				// Integer Random.Range excludes the upper bound, so the target is 0-3; the while
				// loop rerolls until it differs from the previous round's target.
				m_Num1[i][0] = Random.Range(0,4);  
				while(i>0 && m_Num1[i][0] == m_Num1[i-1][0])
				{
					m_Num1[i][0] = Random.Range(0,4);
				}
				//generate four random numbers
				for(int j=0;j<4;j++)
				{
					// Draws four distinct categories from 1-4; a repeat steps j back so the same
					// slot is drawn again, making each row a shuffle of 1,2,3,4.
					m_Num[i][j] = Random.Range(1,5);
					//generate four different random numbers
					for(int k=0;k<j;k++)
					{
						if(m_Num[i][k] == m_Num[i][j])
						{
							j--;
						}
					}
				}
				//set random number's range
				for(int j =0;j<4;j++)
				{
					// Maps each category to a value: 1 gives 1-8, 2 gives 9, 3 gives 10-17, 4
					// gives 18. Example: categories [3,1,4,2] can become [14,5,18,9], so every
					// round holds exactly one 9 and one 18.
					switch(m_Num[i][j])
					{
					case 1:
						m_Num[i][j] = Random.Range(1,9);
						break;
					case 2:
						m_Num[i][j] = 9;
						break;
					case 3:
						m_Num[i][j] = Random.Range(10,18);
						break;
					case 4:
						m_Num[i][j] = 18;
						break;
					default:
						m_Num[i][j] = Random.Range(1,19);
						break;
					}
				}
			}
			else
			{
				// Level 2 keeps three distinct categories and scales them by ten, e.g. [2,4,1] can
				// become [90,180,30].
				m_Num[i] = new int[3];
				//generate three random numbers
				for(int j=0;j<3;j++)
				{
					m_Num[i][j] = Random.Range(1,5);
					//generate three different random numbers
					for(int k=0;k<j;k++)
					{
						if(m_Num[i][k] == m_Num[i][j])
						{
							j--;
						}
					}
				}
				//set random numbers' range
				for(int j =0;j<3;j++)
				{
					switch(m_Num[i][j])
					{
					case 1:
						m_Num[i][j] = Random.Range(1,9)*10;
						break;
					case 2:
						m_Num[i][j] = 90;
						break;
					case 3:
						m_Num[i][j] = Random.Range(10,18)*10;
						break;
					case 4:
						m_Num[i][j] = 180;
						break;
					default:
						m_Num[i][j] = Random.Range(1,19)*10;
						break;
					}
				}
			}
		}
		m_currentTestIsCorrect = true;
		// Replaces the scene background sprite with the bundle's sprite.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent <SpriteRenderer>().sprite;
		
	}
	
	protected override void BuildSectionUI (){
		//parent
		m_parent = new GameObject("Parent");
		
		// Levels 0 and 1 share the four-button layout; any other level builds the three-number
		// board.
		if(m_currentLevel<2)
		{
			SceneLV1();
		}
		else
		{
			// A new level 2 round starts at the category-choosing step.
			m_clickNum = 0;
			m_lv3BK = Instantiate(m_lv3Prefab);
			m_lv3BK.transform.SetParent(m_parent.transform);
			m_lv3BK.transform.position = new Vector3(2.1f,2.8f);

			m_lv3BK.transform.Find("Section2_SC4_8").localScale = new Vector3(0.5f,1f);
			m_lv3BK.transform.Find("line").localScale = new Vector3(1f,0.91f);
			m_lv3BK.transform.Find("Section2_SC4_8").localPosition = new Vector3(-0.95f,0f);
			GameObject iText = null;
			for(int i=0;i<3;i++)
			{
				// The lv3 prefab holds hidden children named after each value, such as "30"; the
				// matching one is copied onto slot "5", "6" or "7".
				iText = Instantiate(m_lv3BK.transform.Find(m_Num[m_currentTest][i].ToString()).gameObject);
				iText.transform.position = m_lv3BK.transform.Find((i+5).ToString()).position;
				iText.transform.SetParent(m_lv3BK.transform.Find((i+5).ToString()));
				iText.SetActive(true);
				iText.transform.localScale = new Vector3(0.5f,0.5f,1f);
				// Instantiate adds a suffix to the copy's name, so the bare value string is
				// restored; MoveLine and MoveHand parse it and Find slots by it.
				iText.name = m_Num[m_currentTest][i].ToString();
				// The middle copy keeps its object but has its sprite hidden.
				if(i==1)
					iText.GetComponent<SpriteRenderer>().enabled = false;
				m_button.Add(iText);
			}
		}
		if(ResourceManager.Instance.isTablet == true)
		{	
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = true;
		
		p_player.transform.localScale = new Vector3(0.6f,0.6f,0f);
		p_player.transform.position = new Vector3(-9f,-5f,0f);
		
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
		
	}

	void SceneLV1(){
		//text
		m_text = Instantiate(m_TextPrefabL1);
		m_text.transform.SetParent (m_parent.transform);
		m_text.transform.position = new Vector3(-1f,4.5f,0f);
		if(m_currentLevel ==0)
		{
			// Level 0 alternates prompts by round parity: even rounds show the prompt MoveText
			// pairs with 9, odd rounds the one it pairs with 18.
			if(m_currentTest % 2 ==0)
				m_text.transform.Find("text").GetComponent<TextMesh>().text = "直角?";
			else
				m_text.transform.Find("text").GetComponent<TextMesh>().text = "平角?";
		}
		//level 2
		else
		{
			//ruler
			m_ruler = Instantiate(m_rulerPrefab);
			m_ruler.transform.SetParent(m_parent.transform);
			m_ruler.transform.position = new Vector3(2.1f,0f,0f);
			// m_Num1 picks the prompt and the ruler marker: 0 shows "9", 1 shows "18", 2 shows "1"
			// and 3 shows "2", matching the rules in MoveRectL1.
			if(m_Num1[m_currentTest][0] == 0)
			{
				m_text.transform.Find("text").GetComponent<TextMesh>().text = "直角?";
				m_ruler.transform.Find("9").gameObject.SetActive(true);
			}
			else if(m_Num1[m_currentTest][0] == 1)
			{
				m_text.transform.Find("text").GetComponent<TextMesh>().text = "平角?";
				m_ruler.transform.Find("18").gameObject.SetActive(true);
			}
			else if(m_Num1[m_currentTest][0] == 2)
			{
				m_text.transform.Find("text").GetComponent<TextMesh>().text = "锐角?";
				m_ruler.transform.Find("1").gameObject.SetActive(true);
			}
			else
			{
				m_text.transform.Find("text").GetComponent<TextMesh>().text = "钝角?";
				m_ruler.transform.Find("2").gameObject.SetActive(true);
			}
		}
		for(int i=0;i<4;i++)
		{
			//button
			m_button.Add(Instantiate(m_rectPrefabL1.transform.Find(m_Num[m_currentTest][i].ToString()).gameObject));
			float w = m_button[i].GetComponent<Renderer>().bounds.size.x;
			if(i == 0)
			{
				// The first button sits at -7 plus its own width, and each later one sits its own
				// width plus 0.4 right of the previous one. With widths of 2, x runs -5, -2.6,
				// -0.2, 2.2.
				m_button[i].transform.position = new Vector3(-7f+w,-4.1f,0f);
			}
			else
			{
				m_button[i].transform.position = new Vector3(m_button[i-1].transform.position.x+w+0.4f,-4.1f,0f);
			}
			m_button[i].transform.SetParent(m_parent.transform);	
			// The copy takes the prefab child's name, which is the value string that MoveText
			// compares and MoveRectL1 parses.
			m_button[i].name = m_rectPrefabL1.transform.Find(m_Num[m_currentTest][i].ToString()).name; 		
			// The collider makes the copy clickable; MoveText and MoveRectL1 strip both components
			// again once it is chosen.
			m_button[i].AddComponent<BoxCollider2D>();
			m_button[i].AddComponent<OnMouseAction>();
		}
		

	}

	//MouseActions
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Checked before the base call, so events during an animation reach neither this class nor
		// the base.
		if(m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender,eventString);
		
		if(p_blocked){
			return;
		}
		
		//click redo
		if(sender == p_redo && eventString == "down" && m_duringAnimation == false){
			RedoCurrentTest();
		}
		
		// Status-bar children are handled only by the base.
		if(sender.transform.parent == p_statusBar.transform) {
			return;
		}		

		// On tablets a touch down highlights and remembers the object, sliding off forgets it, and
		// lifting the finger passes the remembered object to MouseDown; the confirm button is
		// skipped here.
		if(ResourceManager.Instance.isTablet == true)
		{
			if(sender != p_iOSConfirmButton)
			{
				if(eventString == "down")
				{
					// A null or destroyed remembered object tests false and is skipped.
					if(m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
					}
					MouseEnter(sender);
					m_iosClickObj = sender;
				}
				if(eventString == "exit" && m_iosClickObj && sender == m_iosClickObj)
				{
					MouseExit(m_iosClickObj);
					m_iosClickObj = null;
				}
				
				if(eventString == "up" && m_iosClickObj)
				{
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
				}
			}
			
		}
        else
        {
			//mouse actions
			if(eventString == "enter")
			{
				MouseEnter(sender);
			}
			if(eventString == "exit")
			{
				MouseExit(sender);
			}
			if(eventString == "down")
			{
				MouseDown(sender);
			}
        }
	}
	
	private	void MouseDown(GameObject sender){
		m_duringAnimation = true;
		// Dispatches by level; at level 2 m_clickNum decides whether the click picks a category
		// (MoveLine) or a number (MoveHand).
		if(m_currentLevel ==0)
		{
			StartCoroutine(MoveText(sender));
		}
		if(m_currentLevel ==1)
		{
			StartCoroutine(MoveRectL1(sender));
		}
		if(m_currentLevel ==2)
		{
			if(m_clickNum == 0)
			{
				StartCoroutine(MoveLine(sender));
			}
			else
			{
				StartCoroutine(MoveHand(sender));
			}
		}
	}
	
	private	void MouseEnter(GameObject sender){
		// While a number is awaited at level 2, hovering aims the hand at it instead of showing
		// the "enter" highlight. Leaving does nothing, so the hand stays where it was last aimed.
		if(m_currentLevel == 2 && m_clickNum == 1)
		{
			HandeScale(sender);
		}
		else
			sender.transform.Find("enter").gameObject.SetActive(true);
	}
	
	private	void MouseExit(GameObject sender){
		if(m_currentLevel == 2 && m_clickNum == 1)
		{
		}
		else
			sender.transform.Find("enter").gameObject.SetActive(false);
	}

	protected override void NewTest(){

		// m_parent owns every object spawned for the round, so one Destroy clears them all; the
		// list still holds the destroyed objects and must be emptied too.
		Destroy(m_parent);
		m_button.Clear();
		
		BuildSectionUI();
		
		// Input reopens only after the new round exists.
		m_duringAnimation =  false;

	}
	
	//RedoCurrentTest
	void RedoCurrentTest(){
		if(ResourceManager.Instance.isTablet == true)
		{
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		
		NewTest();
	}
	//UpdatePlayerOnFailure
	void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure();
	}
	//Finish
	void Finish(){
		p_player.SetActive(true);
		
		
		if(m_currentTestIsCorrect){
			// Only a correct round advances m_currentTest, so after a failure the same m_Num row
			// stays current. Example: after the third correct round, 3/7 (about 0.43) goes to the
			// status bar.
			m_currentTest++;
		    float successpercent = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(successpercent);
		}
		else{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();

		}
		
	}
	
	//enter level 1 L1 move text
	IEnumerator MoveText(GameObject sender){
		m_clickObj = sender;
		//disable button
		Destroy(sender.GetComponent<BoxCollider2D>());
		Destroy(sender.GetComponent<OnMouseAction>());
		//Destroy other buttons
		for(int i = 0;i<m_button.Count;i++)
		{
			if(sender!=m_button[i])
			{
				Destroy(m_button[i]);
			}
		}
		m_button.Clear();
		// A copy of the prompt without the "?" flies to (0,1) while the original turns grey.
		m_moveText = Instantiate(m_text.transform.Find("text").gameObject);
		if(m_moveText.GetComponent<TextMesh>().text == 	"直角?" )
		{
			m_moveText.GetComponent<TextMesh>().text = "直角"; 
		}
		else
		{
			
			m_moveText.GetComponent<TextMesh>().text = "平角"; 
		}

		m_moveText.GetComponent<TextMesh>().color = Color.blue;
		m_moveText.transform.position = m_text.transform.Find("text").position;
		m_text.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		iTween.MoveTo(m_moveText, iTween.Hash("x",0, "y",1f,"easeType","linear","time",0.5));
		// Waits slightly longer than the 0.5 s tween so the move has ended before the next step.
		yield return new WaitForSeconds(0.55f);

		//create moveRect
		if(m_moveText.GetComponent<TextMesh>().text == "直角")
		{
			// A reference rect for 9 or 18 is spawned with its corner at the text's spot, offset
			// by half its size, and then slid onto the chosen button.
			m_moveRect = Instantiate(m_rectPrefabL1.transform.Find("9").gameObject);
			m_moveRect.name = "9";
		}
		else
		{
			m_moveRect = Instantiate(m_rectPrefabL1.transform.Find("18").gameObject);
			m_moveRect.name = "18";
		}
		m_moveRect.transform.SetParent(m_parent.transform);
		m_moveRect.transform.position = new Vector3(m_moveText.transform.position.x +m_moveRect.GetComponent<Renderer>().bounds.size.x/2, m_moveText.transform.position.y - m_moveRect.GetComponent<Renderer>().bounds.size.y/2);
		m_moveRect.transform.Find("down").gameObject.SetActive(true);
		//clear m_MoveText
		Destroy(m_moveText);
		yield return new WaitForSeconds(0.25f);

		//move the rect to line
		iTween.MoveTo(m_moveRect, iTween.Hash("position",m_clickObj.transform.position,"easeType","linear","time",0.5));
		yield return new WaitForSeconds(0.75f);

		//judge if is it the guide
		if(m_moveRect.name == m_clickObj.name )
		{
			m_currentTestIsCorrect = true;
			Finish();
		}
		else
		{
			m_currentTestIsCorrect = false;
			// On a wrong answer the button is tinted red, raised above the others and dropped to y
			// -5.85, and p_beaconMiddle is placed from its new x before Finish.
			m_clickObj.GetComponent<SpriteRenderer>().color = Color.red;
			m_clickObj.GetComponent<SpriteRenderer>().sortingOrder = 5;
			yield return new WaitForSeconds(0.25f);
			iTween.MoveTo(m_clickObj, iTween.Hash("y",-5.85f,"easeType","linear","time",0.5));
			yield return new WaitForSeconds(0.55f);
			p_beaconMiddle.transform.position = new Vector3(m_clickObj.transform.position.x -m_clickObj.GetComponent<Renderer>().bounds.size.x +0.5f,0f,0f);					
			Finish();
		}
	}
	
	//enter level 1 L1 move rect
	IEnumerator MoveRectL1(GameObject sender){
		m_clickObj = sender;
		//disable button
		Destroy(sender.GetComponent<BoxCollider2D>());
		Destroy(sender.GetComponent<OnMouseAction>());
		//Destroy other buttons
		for(int i = 0;i<m_button.Count;i++)
		{
			if(sender!=m_button[i])
			{
				Destroy(m_button[i]);
			}
		}
		m_button.Clear();
		yield return new WaitForSeconds(0.25f);
		// Slides the chosen button onto the ruler with a fixed 0.165 x offset.
		iTween.MoveTo(m_clickObj, iTween.Hash("x",m_ruler.transform.position.x + 0.165f,"y",m_ruler.transform.position.y,"easeType","linear","time",0.5));
		yield return new WaitForSeconds(0.55f);
		
		// Level 1 button names are plain integers set in SceneLV1, so the parse succeeds.
		int senderNun= int.Parse(m_clickObj.name);
		// Rules by target: 0 needs exactly 9, 1 needs exactly 18, 2 accepts 1-8, and 3 accepts
		// 10-17. Example: for target 3, 14 stays correct, while 9 or 18 fails.
		if(m_Num1[m_currentTest][0] == 0)
		{
			if(senderNun !=9)
				m_currentTestIsCorrect = false;
		}
		else if(m_Num1[m_currentTest][0] == 1)
		{
			if(senderNun !=18)
				m_currentTestIsCorrect = false;
		}
		else if(m_Num1[m_currentTest][0] == 2)
		{
			if(senderNun >8)
				m_currentTestIsCorrect = false;
		}
		else
		{
			if(senderNun <10 || senderNun ==18)
				m_currentTestIsCorrect = false;
		}
		
		//judge if is it the guide
		if(m_currentTestIsCorrect == true)
		{
			Finish();
		}
		else
		{
			m_currentTestIsCorrect = false;
			m_clickObj.GetComponent<SpriteRenderer>().color = Color.red;
			m_clickObj.GetComponent<SpriteRenderer>().sortingOrder = 5;
			yield return new WaitForSeconds(0.25f);
			iTween.MoveTo(m_clickObj, iTween.Hash("y",-5.85f,"easeType","linear","time",0.5));
			yield return new WaitForSeconds(0.55f);
			p_beaconMiddle.transform.position = new Vector3(m_clickObj.transform.position.x -m_clickObj.GetComponent<Renderer>().bounds.size.x +0.5f,0f,0f);					
			Finish();
		}
	}
	
	IEnumerator MoveLine(GameObject sender){
		float rotationZ=0f;
		
		// The category button's parent, named "1" to "4", picks the label and the rotation. The
		// rotation is the last board number in that range, or 45, 90, 135 or 180 when there is
		// none. Example: board [90,180,30] with "1" gives 30.
		switch (sender.transform.parent.name)
		{
			case "1":
				m_clickName = "锐角";
				for(int i=0;i<m_button.Count;i++)
				{
					if(int.Parse(m_button[i].name)<90)					
						rotationZ = float.Parse(m_button[i].name);
				}
				if(rotationZ == 0f)	
					rotationZ =45f;

				break;
			
			case "2":
				m_clickName = "直角";
				for(int i=0;i<m_button.Count;i++)
				{
					if(int.Parse(m_button[i].name)==90)					
						rotationZ = float.Parse(m_button[i].name);
				}
				if(rotationZ == 0f)	
					rotationZ =90f;

				break;
				
			case "3":
				m_clickName = "钝角";
				for(int i=0;i<m_button.Count;i++)
				{
					if(int.Parse(m_button[i].name)>90 && int.Parse(m_button[i].name)!=180)					
						rotationZ = float.Parse(m_button[i].name);
				}
				if(rotationZ == 0f)	
					rotationZ =135f;

				break;
				
			case "4":
				m_clickName = "平角";
				for(int i=0;i<m_button.Count;i++)
				{
					if(int.Parse(m_button[i].name)==180)					
						rotationZ = float.Parse(m_button[i].name);
				}
				if(rotationZ == 0f)	
					rotationZ =180f;

				break;

		}
		
		//line rotate
		if(rotationZ == 180f)
		{
			if(m_lv3BK.transform.Find("line").eulerAngles.z == -90f || m_lv3BK.transform.Find("line").eulerAngles.z == 270f)
			{
				iTween.RotateTo(m_lv3BK.transform.Find("line").gameObject, iTween.Hash("z",0, "easeType","linear","time",0.25));
				yield return new WaitForSeconds(0.3f);
				iTween.RotateTo(m_lv3BK.transform.Find("line").gameObject, iTween.Hash("z",90f, "easeType","linear","time",0.25));

			}
			else
			{
				iTween.RotateTo(m_lv3BK.transform.Find("line").gameObject, iTween.Hash("z",-90+rotationZ, "easeType","linear","time",0.5));
			}
		}
		else
		{
			iTween.RotateTo(m_lv3BK.transform.Find("line").gameObject, iTween.Hash("z",-90+rotationZ, "easeType","linear","time",0.5));
		}
		yield return new WaitForSeconds(0.55f);
		
		// The category buttons are switched off and the numbers made clickable for the second
		// step; the pressed category keeps its highlight.
		for(int i = 1;i<=4;i++)
		{
			m_lv3BK.transform.Find(i.ToString()).Find("button").GetComponent<BoxCollider2D>().enabled = false;
			m_lv3BK.transform.Find(i.ToString()).Find("button").GetComponent<OnMouseAction>().enabled = false;
		}
		sender.transform.Find("enter").gameObject.SetActive(true);
		
		
		for(int i=0;i<m_button.Count;i++)
		{
			m_button[i].AddComponent<BoxCollider2D>();
			m_button[i].AddComponent<OnMouseAction>();
		}
		
		// MoveHand destroys the hand each time, and a destroyed object tests false, so a fresh
		// hand is spawned here when needed.
		if(!m_hand)
		{
			//L3 move hand
			m_hand = Instantiate(m_handPrefab);
			m_hand.transform.SetParent(m_parent.transform);
		}
		
		m_hand.transform.position = new Vector3(sender.transform.position.x+0.85f,sender.transform.position.y,0f);
		// Aims the hand at the first number before any hover happens.
		HandeScale(m_button[0]);
		// Moves to the number-choosing step and reopens input without calling Finish.
		m_clickNum = 1;

		m_duringAnimation =  false;
	}

	IEnumerator MoveHand(GameObject sender){
		
		m_clickObj = sender;
		m_isRotatison = true;
		// The number flies to the lv3 child named by its value, and Update keeps the hand aimed at
		// it while m_isRotatison is set.
		iTween.MoveTo(m_clickObj, iTween.Hash("x",m_lv3BK.transform.Find(m_clickObj.name).position.x,"y",m_lv3BK.transform.Find(m_clickObj.name).position.y,"easeType","linear","time",0.5));
		yield return new WaitForSeconds(0.55f);	
		
		m_isRotatison = false;
		// The hand fades out over 0.5 s and is then destroyed.
		iTween.ColorTo(m_hand,iTween.Hash("A",0,"easeType","linear","time",0.5));
		yield return new WaitForSeconds(0.5f);
		Destroy(m_hand);
		// Correct when the chosen number fits the category picked in MoveLine: below 90, exactly
		// 90, above 90 but not 180, or exactly 180.
		if(m_clickName == "锐角" && int.Parse(m_clickObj.name)<90)
		{
			m_currentTestIsCorrect = true;
		}
		else if(m_clickName== "直角" && int.Parse(m_clickObj.name)==90)
		{
			m_currentTestIsCorrect = true;
		}
		else if(m_clickName == "钝角" && int.Parse(m_clickObj.name)!=180 && int.Parse(m_clickObj.name)>90)
		{
			m_currentTestIsCorrect = true;
		}
		else if(m_clickName == "平角" && int.Parse(m_clickObj.name)==180)
		{
			m_currentTestIsCorrect = true;
		}
		else
		{
			m_currentTestIsCorrect = false;
		}
		
		if(m_lv3BK.transform.Find("line").eulerAngles.z == -90f)
		{
			m_currentTestIsCorrect = false;
		}
		
		if(m_currentTestIsCorrect)
		{
			// On success the category buttons are reset and re-enabled, the numbers lose their
			// clickability, and the chosen number is removed and faded. The i-- keeps the loop
			// from skipping the item that shifts into the removed slot.
			for(int i = 1;i<=4;i++)
			{
				m_lv3BK.transform.Find(i.ToString()).Find("button").Find("enter").gameObject.SetActive(false);
				m_lv3BK.transform.Find(i.ToString()).Find("button").GetComponent<BoxCollider2D>().enabled = true;
				m_lv3BK.transform.Find(i.ToString()).Find("button").GetComponent<OnMouseAction>().enabled = true;
			}
			for(int i=0;i<m_button.Count;i++)
			{
				Destroy(m_button[i].GetComponent<BoxCollider2D>());
				Destroy(m_button[i].GetComponent<OnMouseAction>());
				if(m_button[i].name == m_clickObj.name)
				{
					m_button.Remove(m_button[i]);
					i--;
				}

			}
			iTween.ColorTo(m_clickObj, iTween.Hash("A",0,"easeType","linear","time",0.5));
			m_clickNum = 0;
			// The round finishes only when every number has been placed; until then, input reopens
			// at the category step.
			if(m_button.Count>0)
			{
				m_duringAnimation =  false;
			}
			else
			{
				Finish();
			}
		}
		else
		{
			// A wrong number is dropped and the beacon placed as in the level 0 and 1 coroutines,
			// but without the red tint.
			m_clickObj.GetComponent<SpriteRenderer>().sortingOrder = 7;
			yield return new WaitForSeconds(0.25f);
			iTween.MoveTo(m_clickObj, iTween.Hash("y",-5.85f,"easeType","linear","time",0.5));
			yield return new WaitForSeconds(0.55f);
			p_beaconMiddle.transform.position = new Vector3(m_clickObj.transform.position.x -m_clickObj.GetComponent<Renderer>().bounds.size.x +0.5f,0f,0f);					
			Finish();
		}
	}
	
	/// <summary>
	/// Aims the hand toward the button's top-left corner and stretches its "line" child toward the
	/// button.
	/// </summary>
	void HandeScale(GameObject button)
	{
		float w = button.GetComponent<Renderer>().bounds.size.x;
		float h = button.GetComponent<Renderer>().bounds.size.y;
		
		//hand rotate
		Vector3 pointA =  new Vector3 (button.transform.position.x-w/2,button.transform.position.y + h/2,0f) - m_hand.transform.position ;
		pointA.Normalize();
		// Atan2 gives the direction, which becomes -180 to 180 degrees after conversion; a target
		// straight above the hand gives 90.
		float r = (Mathf.Atan2(pointA.y,pointA.x)) *Mathf.Rad2Deg;
		m_hand.transform.rotation = Quaternion.Euler(0f,0f,r);

		
		//hand scale
		float scale = Vector3.Distance(new Vector3(button.transform.position.x-w,button.transform.position.y - h/2,0f),m_hand.transform.Find("line").transform.position);
		m_hand.transform.Find("line").localScale = new Vector3(Mathf.Abs(scale)/10.16f,1f,1f);

		// "R" and "hand" are placed at the stretched line's end, using the prefab's unscaled line
		// width times the new scale; "hand" sits a further "R" width out.
		m_hand.transform.Find("R").localPosition = new Vector3(m_handPrefab.transform.Find("line").GetComponent<Renderer>().bounds.size.x *m_hand.transform.Find("line").localScale.x,0f,0f);

		m_hand.transform.Find("hand").localPosition = new Vector3(m_handPrefab.transform.Find("line").GetComponent<Renderer>().bounds.size.x *m_hand.transform.Find("line").localScale.x +m_handPrefab.transform.Find("R").GetComponent<Renderer>().bounds.size.x ,0f,0f);	
	}
}
