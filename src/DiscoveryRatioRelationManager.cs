/*
 * Runs a seven-test ratio drill. Each test shows two rows of four numbers, where every bottom
 * number is the top number times one factor shared by the row. Some cells are hidden, and the
 * player types the hidden values on a digit keypad. Start loads prefabs and fonts, generates every
 * test's numbers and hidden cells up front, then builds the current test under one parent object.
 * MouseActions routes input to MouseDown, which fills the current box and moves on through
 * NextInputBox. After the last box, Judge and then MoveText check the boxes left to right by
 * animating the multiplication or division from the known cell, and Finish reports the outcome
 * through inherited status-bar and player methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DiscoveryRatioRelationManager : SectionManager
{
	/// <summary>
	/// Root of everything built for one test: the path, the number table with its input boxes, and
	/// the formula objects. NewTest destroys it to remove the whole test at once.
	/// </summary>
	private GameObject m_parent;
	/// <summary>
	/// Instance of the number table. Its children are named row_column, so "1_3" is the top row,
	/// third column.
	/// </summary>
	private GameObject m_inputBK;
	private GameObject m_Li;
	private GameObject m_path;
	/// <summary>
	/// On tablets, the object currently pressed. It receives MouseDown only when the press is
	/// released, and it is null when nothing is pressed.
	/// </summary>
	private GameObject m_iosClickObj;

	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set from the last entry until NewTest. MouseActions ignores all input while it is true.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;

	/// <summary>
	/// Per test, the four top-row values. Index 0 is the reference pair shown in column 2, and
	/// indices 1 to 3 fill columns 3 to 5.
	/// </summary>
	private int[][] m_Num;
	/// <summary>
	/// Per test, the bottom-row values. Each is the top value at the same index times the row's
	/// shared factor.
	/// </summary>
	private int[][] m_Num1;
	/// <summary>
	/// Per test, the codes of hidden cells, written as row times ten plus column; 24 means cell
	/// "2_4".
	/// </summary>
	private int[][] m_hide;
	/// <summary>
	/// Digit presses still expected for the current box: 1 for a one-digit box and 2 for a
	/// two-digit box, counting down as digits are entered.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// Index in m_inputBox of the box currently accepting input.
	/// </summary>
	private int m_inputNum;

	private GameObject m_BK;
	private GameObject m_BK_1;
	private GameObject m_BoxDSprite;
	private GameObject m_BoxUSprite;
	private GameObject m_inputBKPrefab;
	private GameObject m_inputBoxDPrefab;
	private GameObject m_inputBoxXPrefab;
	private GameObject m_LiPrefab;
	private GameObject m_pathPrefab;

	/// <summary>
	/// Input boxes of the current test, sorted left to right. MoveText judges them from the front
	/// and removes each one it judges correct.
	/// </summary>
	private List<GameObject> m_inputBox = new List<GameObject>();
	private int m_maxTest = 7;

	public DiscoveryRatioRelationManager()
	{
	}

	// Use this for initialization
	void Start () {
		
		// The order matters. LoadAssetBundle fills the prefab fields that InitGameVariables and
		// BuildSectionUI instantiate, and BuildSectionUI reads the arrays that InitGameVariables
		// generates.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		
		m_currentTest = 0;
	
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	override protected void LoadAssetBundle(){

		// Gives each loaded prefab's text children the shared Chinese font here, so every instance
		// made from them later already carries it.
		Font GameFont = ResourceManager.Instance.defaultChineseFont;

		// background
		m_BK = p_assetBundle.LoadAsset<GameObject> ("Section1_BK_0");
		m_BK_1 = p_assetBundle.LoadAsset<GameObject> ("Section1_BK_1");

		// input Sprite
		m_BoxDSprite = p_assetBundle.LoadAsset<GameObject> ("Section1_BoxD");
		m_BoxUSprite = p_assetBundle.LoadAsset<GameObject> ("Section1_BoxU");

		// inputBK prefab
		m_inputBKPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_inputBK");
		// Sets the font on table cells in columns 1 to 5 of both rows. The first column of each
		// row also has a nested child with the same name.
		for(int i=1;i<6;i++){
			SetTextFont(m_inputBKPrefab.transform.Find("1_" + i).gameObject,GameFont);
			SetTextFont(m_inputBKPrefab.transform.Find("2_" + i).gameObject,GameFont);
			if(i==1){
				SetTextFont(m_inputBKPrefab.transform.Find("1_" + i).Find("1_1").gameObject,GameFont);
				SetTextFont(m_inputBKPrefab.transform.Find("2_" + i).Find("2_1").gameObject,GameFont);
			}
		}

		// inputBox prefab
		m_inputBoxDPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_inputBoxD");
		m_inputBoxXPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_inputBoxX");
		SetTextFont(m_inputBoxXPrefab.transform.Find("text").gameObject,GameFont);		
		SetTextFont(m_inputBoxDPrefab.transform.Find("text").gameObject,GameFont);	
		SetTextFont(m_inputBoxDPrefab.transform.Find("text1").gameObject,GameFont);	
		SetTextFont(m_inputBoxDPrefab.transform.Find("input").Find("text").gameObject,GameFont);	
		// Both keypads have keys named 0 to 9; MouseDown uses these names as the entered digits.
		for(int i=0;i<10;i++){
			SetTextFont(m_inputBoxDPrefab.transform.Find("input").Find(i + "").Find("text").gameObject,GameFont);
			SetTextFont(m_inputBoxXPrefab.transform.Find("input").Find(i + "").Find("text").gameObject,GameFont);
		}

		// Li prefab
		m_LiPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_Li");
		SetTextFont(m_LiPrefab.transform.Find("line").Find("=").gameObject,GameFont);	
		SetTextFont(m_LiPrefab.transform.Find("line").Find("=").Find("=").gameObject,GameFont);
		SetTextFont(m_LiPrefab.transform.Find("line1").Find("=").gameObject,GameFont);
		for(int i=1;i<4;i++){
			SetTextFont(m_LiPrefab.transform.Find("line").Find(i + "").gameObject,GameFont);	
			SetTextFont(m_LiPrefab.transform.Find("line").Find(i + "").Find(i + "").gameObject,GameFont);
			SetTextFont(m_LiPrefab.transform.Find("line1").Find(i + "").gameObject,GameFont);
		}

		// path prefab
		m_pathPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_path");

	}

	/// <summary>
	/// A TextMesh draws through its MeshRenderer's material, so the font and the font's material
	/// are assigned together to keep them matched.
	/// </summary>
	void SetTextFont(GameObject Obj , Font font){
		Obj.GetComponent<TextMesh> ().font = font;
		Obj.GetComponent<MeshRenderer> ().material = font.material;
	}
	
	override protected void InitGameVariables(){

		// check level
		m_currentLevel = GameController.Instance.currentLevel;

		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest][];
		m_hide = new int[m_maxTest][];

		// set data
		for (int i=0; i<m_maxTest; i++) {
			m_Num[i] = new int[4];
			m_Num1[i] = new int[4];
			// Index 0 is the base pair: a top value of 1 to 9, and a bottom value equal to that
			// top times a factor of 2 to 9. Integer division of bottom by top therefore gives the
			// factor back exactly; for example, top 3 with factor 4 gives bottom 12.
			m_Num[i][0] = Random.Range(1,10);
			m_Num1[i][0] = Random.Range(2,10) * m_Num[i][0];
			// Indices 1 to 3 take top values of 2 to 9, each scaled by the same factor. If a value
			// repeats an earlier top value in the row, j is decremented so that slot is redrawn,
			// leaving four distinct top values. With top 5 and factor 4 the bottom is 20; the
			// largest possible bottom is 9 times 9, or 81.
			for(int j=1;j<4;j++){
				m_Num[i][j] = Random.Range(2,10);
				m_Num1[i][j] = m_Num[i][j] * (m_Num1[i][0] / m_Num[i][0]);
				for(int k=0;k<j;k++){
					if(m_Num[i][k] == m_Num[i][j]){
						j--;
					}
				}
			}
			// Each test hides currentLevel + 1 cells, each in row 1 or 2 and in column 3, 4 or 5.
			// A repeated column is redrawn, so no column has both cells hidden and column 2 stays
			// visible as the reference. Since there are only three columns, this loop needs
			// currentLevel + 1 to be at most three.
			m_hide[i] = new int[m_currentLevel + 1];
			for(int j=0;j<m_currentLevel + 1;j++){
				m_hide[i][j] = Random.Range(1,3) * 10 + Random.Range(3,6);
				for(int k=0;k<j;k++){
					if((m_hide[i][j] % 10) == (m_hide[i][k] % 10)){
						j--;
					}
				}
			}
		}
		// Swaps the scene's Background sprite for the loaded one and adds the second background
		// layer. Neither object is under m_parent, so both survive NewTest.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		GameObject BK_1 = Instantiate(m_BK_1);
		BK_1.transform.position = new Vector3(0f,5.6f,0f);
	}
	
	override protected void BuildSectionUI(){

		// Builds the test at m_currentTest from the stored arrays. Everything created here goes
		// under a fresh m_parent so that NewTest can destroy it in one call.
		m_parent = new GameObject("Parent");

		m_path = Instantiate (m_pathPrefab);
		m_path.transform.position = new Vector3 (-8f, -7.6f);
		m_path.transform.SetParent (m_parent.transform);

		m_inputBK = Instantiate (m_inputBKPrefab);
		m_inputBK.transform.SetParent(m_parent.transform);
		m_inputBK.transform.position = new Vector3 (0f, 0f, 0f);
		// Cells "1_2" to "1_5" and "2_2" to "2_5" show indices 0 to 3 of the top and bottom
		// arrays, so column c holds index c - 2.
		for(int i=1;i<5;i++){
			m_inputBK.transform.Find ("1_" + (i + 1) ).GetComponent<TextMesh> ().text = m_Num [m_currentTest][i - 1] + "";
			m_inputBK.transform.Find ("2_" + (i + 1) ).GetComponent<TextMesh> ().text = m_Num1 [m_currentTest][i - 1] + "";
		}

		int m_length = 0;
		GameObject m_inputObj ;
		// For each hidden cell, the text is kept but its renderer is disabled, and an input box is
		// placed as a child at the cell's position. A value under 10 gets a one-digit box named X;
		// a larger value gets a two-digit box named D.
		for(int i=0;i<m_hide[m_currentTest].Length;i++){
			m_inputObj = m_inputBK.transform.Find (m_hide[m_currentTest][i] / 10 + "_" + m_hide[m_currentTest][i] % 10 ).gameObject;
			m_inputObj.GetComponent<MeshRenderer> ().enabled = false;
			m_length = int.Parse (m_inputObj.GetComponent<TextMesh> ().text);
			if (m_length < 10 ) {
				m_inputBox.Add (Instantiate (m_inputBoxXPrefab));
				m_inputBox [m_inputBox.Count - 1].name = "X";
				m_inputBox [m_inputBox.Count - 1].transform.position = m_inputObj.transform.position;
				m_inputBox [m_inputBox.Count - 1].transform.SetParent (m_inputObj.transform);
				// One-digit boxes in the top row take the U sprites, have their keypad mirrored in
				// local y, and get an upright index marker.
				if(m_hide[m_currentTest][i] / 10 == 1){
					m_inputBox [m_inputBox.Count - 1].GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.GetComponent<SpriteRenderer> ().sprite;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("line").GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.transform.Find ("line").GetComponent<SpriteRenderer> ().sprite;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("BK").GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.transform.Find ("BK").GetComponent<SpriteRenderer> ().sprite;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("text").GetComponent<TextMesh> ().color = m_BoxUSprite.transform.Find ("text").GetComponent<TextMesh> ().color;

					m_inputBox [m_inputBox.Count - 1].transform.Find("input").localPosition = new Vector3(m_inputBox [m_inputBox.Count - 1].transform.Find("input").localPosition.x,-m_inputBox [m_inputBox.Count - 1].transform.Find("input").localPosition.y);
					m_inputBox [m_inputBox.Count - 1].transform.Find("input").Find("index").eulerAngles = new Vector3(0f,0f,0f);
					m_inputBox [m_inputBox.Count - 1].transform.Find("input").Find("index").localPosition = new Vector3(m_inputBox [m_inputBox.Count - 1].transform.Find("input").Find("index").localPosition.x,-m_inputBox [m_inputBox.Count - 1].transform.Find("input").Find("index").localPosition.y);

				}else{
					m_inputBox [m_inputBox.Count - 1].GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.GetComponent<SpriteRenderer> ().sprite;	
					m_inputBox [m_inputBox.Count - 1].transform.Find ("line").GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.transform.Find ("line").GetComponent<SpriteRenderer> ().sprite;	
					m_inputBox [m_inputBox.Count - 1].transform.Find ("BK").GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.transform.Find ("BK").GetComponent<SpriteRenderer> ().sprite;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("text").GetComponent<TextMesh> ().color = m_BoxDSprite.transform.Find ("text").GetComponent<TextMesh> ().color;	
				}
				

				// Each digit key gets a collider and an OnMouseAction; the key's name later
				// becomes the entered digit.
				for(int j=0;j<10;j++){
					m_inputBox [m_inputBox.Count - 1].transform.Find("input").Find(j + "").gameObject.AddComponent<BoxCollider2D>();
					m_inputBox [m_inputBox.Count - 1].transform.Find("input").Find(j + "").gameObject.AddComponent<OnMouseAction>();
				}
			}else{

				m_inputBox.Add (Instantiate (m_inputBoxDPrefab));
				m_inputBox [m_inputBox.Count - 1].name = "D";
				m_inputBox [m_inputBox.Count - 1].transform.position = m_inputObj.transform.position;
				m_inputBox [m_inputBox.Count - 1].transform.SetParent (m_inputObj.transform);
				// Two-digit boxes in the top row take U sprites for both digit slots, with the
				// second slot using box1, BK1 and text1. Bottom-row ones take D sprites and have
				// their keypad mirrored, with the marker turned 180 degrees.
				if(m_hide[m_currentTest][i] / 10 == 1){
					m_inputBox [m_inputBox.Count - 1].transform.Find ("box").GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.GetComponent<SpriteRenderer> ().sprite;	
					m_inputBox [m_inputBox.Count - 1].transform.Find ("line").GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.transform.Find ("line").GetComponent<SpriteRenderer> ().sprite;	
					m_inputBox [m_inputBox.Count - 1].transform.Find ("BK").GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.transform.Find ("BK").GetComponent<SpriteRenderer> ().sprite;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("text").GetComponent<TextMesh> ().color = m_BoxUSprite.transform.Find ("text").GetComponent<TextMesh> ().color;	
					m_inputBox [m_inputBox.Count - 1].transform.Find ("box1").GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.GetComponent<SpriteRenderer> ().sprite;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("BK1").GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.transform.Find ("BK").GetComponent<SpriteRenderer> ().sprite;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("text1").GetComponent<TextMesh> ().color = m_BoxUSprite.transform.Find ("text").GetComponent<TextMesh> ().color;
				}else{
					m_inputBox [m_inputBox.Count - 1].transform.Find ("box").GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.GetComponent<SpriteRenderer> ().sprite;	
					m_inputBox [m_inputBox.Count - 1].transform.Find ("line").GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.transform.Find ("line").GetComponent<SpriteRenderer> ().sprite;	
					m_inputBox [m_inputBox.Count - 1].transform.Find ("BK").GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.transform.Find ("BK").GetComponent<SpriteRenderer> ().sprite;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("text").GetComponent<TextMesh> ().color = m_BoxDSprite.transform.Find ("text").GetComponent<TextMesh> ().color;	
					m_inputBox [m_inputBox.Count - 1].transform.Find ("box1").GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.GetComponent<SpriteRenderer> ().sprite;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("BK1").GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.transform.Find ("BK").GetComponent<SpriteRenderer> ().sprite;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("text1").GetComponent<TextMesh> ().color = m_BoxDSprite.transform.Find ("text").GetComponent<TextMesh> ().color;
					m_inputBox [m_inputBox.Count - 1].transform.Find("input").localPosition = new Vector3(m_inputBox [m_inputBox.Count - 1].transform.Find("input").localPosition.x,-m_inputBox [m_inputBox.Count - 1].transform.Find("input").localPosition.y);
					m_inputBox [m_inputBox.Count - 1].transform.Find("input").Find("index").eulerAngles = new Vector3(0f,0f,180f);
					m_inputBox [m_inputBox.Count - 1].transform.Find("input").Find("index").localPosition = new Vector3(m_inputBox [m_inputBox.Count - 1].transform.Find("input").Find("index").localPosition.x,-m_inputBox [m_inputBox.Count - 1].transform.Find("input").Find("index").localPosition.y);

				}
				for(int j=0;j<10;j++){
					m_inputBox [m_inputBox.Count - 1].transform.Find("input").Find(j + "").gameObject.AddComponent<BoxCollider2D>();
					m_inputBox [m_inputBox.Count - 1].transform.Find("input").Find(j + "").gameObject.AddComponent<OnMouseAction>();
				}
				// The break key, which undoes the first digit, also gets a collider and an
				// OnMouseAction.
				m_inputBox [m_inputBox.Count - 1].transform.Find("input").Find("break").gameObject.AddComponent<BoxCollider2D>();
				m_inputBox [m_inputBox.Count - 1].transform.Find("input").Find("break").gameObject.AddComponent<OnMouseAction>();
			}
		}

		// 排序规则(由左至右)
		for(int i=0;i<m_inputBox.Count;i++){
			// Compares each pair of boxes by world x and swaps them when out of order, so
			// afterwards index 0 is the leftmost box. MoveText relies on this order when it judges
			// from the front.
			for(int j=i+1;j<m_inputBox.Count;j++){
				if(m_inputBox[i].transform.position.x > m_inputBox[j].transform.position.x){
					GameObject m_tempBox = m_inputBox[i];
					m_inputBox[i] = m_inputBox[j];
					m_inputBox[j] = m_tempBox;
				}
			}
		}

		// Opens the keypad and line on the first box only; NextInputBox opens the rest one at a
		// time.
		m_inputNum = 0;
		m_inputBox[m_inputNum].transform.Find("input").gameObject.SetActive(true);
		m_inputBox[m_inputNum].transform.Find("line").gameObject.SetActive(true);
		// If a keypad's world x is beyond 2.9, it is moved to local x -0.75 and its index marker
		// is realigned over BK. NextInputBox does the same with a threshold of 3.
		if(m_inputBox[m_inputNum].transform.Find("input").position.x > 2.9f){
			m_inputBox[m_inputNum].transform.Find("input").localPosition = new Vector3(-0.75f,m_inputBox [m_inputNum].transform.Find("input").localPosition.y);
			m_inputBox[m_inputNum].transform.Find("input").Find("index").position = new Vector3(m_inputBox [m_inputNum].transform.Find("BK").position.x,m_inputBox [m_inputNum].transform.Find("input").Find("index").position.y);
		}
		if (m_inputBox [m_inputNum].name == "D") {
						m_clickNum = 2;
				} else {
						m_clickNum = 1;
				}
		// Every build starts as correct; MoveText sets this false when an answer is wrong.
		m_currentTestIsCorrect = true;
		// Shrinks the player sprite, places it at x -9 (-1.5 times 6), and draws it above the
		// table.
		p_player.transform.localScale = new Vector3(0.6f,0.6f,0f);
		p_player.transform.position = new Vector3 (-1.5f * 6, -4.3f, 0f);
		p_player.transform.GetComponent<SpriteRenderer> ().sortingOrder = 100;
	}

	override protected void MouseActions(GameObject sender, string eventString)
	{
		// Input is dropped while answers are being judged, and also after the base handling when
		// p_blocked is set.
		if (m_duringAnimation) return;
		
		base.MouseActions (sender, eventString);
		
		if (p_blocked){
			return;
		}else if(sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}
		if (sender.transform.parent == p_statusBar.transform)
						return;
		// On tablets, a press only highlights its object, and the action fires on release through
		// MouseDown. Sliding off the object first cancels the action, and a new press clears the
		// previous object's highlight.
		if(ResourceManager.Instance.isTablet){
			if(eventString == "down"){
				if(m_iosClickObj)
					MouseExit(m_iosClickObj);
				m_iosClickObj = sender;
				MouseEnter(sender);
			}
			if(eventString == "exit"){
				if(m_iosClickObj && (sender == m_iosClickObj)){
					MouseExit (m_iosClickObj);
					m_iosClickObj = null;
				}
			}
			if(eventString == "up"){
				if(m_iosClickObj){
					MouseExit(m_iosClickObj);
					MouseDown (m_iosClickObj);
					m_iosClickObj = null;
				}
			}
		}else{
			// With a mouse, hovering toggles the highlight and a press acts at once.
			if(eventString == "enter"){
				MouseEnter(sender);
			}
			if(eventString == "exit"){
				MouseExit(sender);
			}
			if(eventString == "down"){
				MouseDown (sender);
			}
		}
	}

	private void MouseEnter(GameObject sender){
		// The sender's child named enter is the highlight shown while the object is hovered or
		// pressed.
		sender.transform.Find("enter").gameObject.SetActive(true);
	}

	private void MouseExit(GameObject sender){
		sender.transform.Find("enter").gameObject.SetActive(false);
	}

	private void MouseDown(GameObject sender){
		// A one-digit box takes the key's name as its digit and is done at once. A two-digit box
		// counts m_clickNum down from 2: the first digit goes to text, moves the marker to the
		// second slot and shows break with the ones-place label; the second digit goes to text1
		// and finishes the box. Break puts the count back to 2, clears text and restores the
		// tens-place state. Pressing 4, break, 7, 2 leaves 72.
		if (m_inputBox [m_inputNum].name == "X") {
						m_inputBox [m_inputNum].transform.Find ("text").GetComponent<TextMesh> ().text = sender.name;	
						NextInputBox ();
				} else {
			if(sender.name == "break"){
				m_clickNum ++;
				m_inputBox [m_inputNum].transform.Find ("text").GetComponent<TextMesh> ().text = "";	
				m_inputBox [m_inputNum].transform.Find("input").Find("index").position = new Vector3(m_inputBox [m_inputNum].transform.Find("BK").position.x,m_inputBox [m_inputNum].transform.Find("input").Find("index").position.y);
				m_inputBox [m_inputNum].transform.Find ("input").Find ("break").gameObject.SetActive(false);	
				m_inputBox [m_inputNum].transform.Find ("input").Find ("text").GetComponent<TextMesh> ().text = "十位";
			}else{
				
				m_clickNum--;
				if(m_clickNum == 1){
					
					m_inputBox [m_inputNum].transform.Find ("text").GetComponent<TextMesh> ().text = sender.name;
					m_inputBox [m_inputNum].transform.Find("input").Find("index").position = new Vector3(m_inputBox [m_inputNum].transform.Find("BK1").position.x,m_inputBox [m_inputNum].transform.Find("input").Find("index").position.y);
					m_inputBox [m_inputNum].transform.Find ("input").Find ("break").gameObject.SetActive(true);	
					m_inputBox [m_inputNum].transform.Find ("input").Find ("text").GetComponent<TextMesh> ().text = "个位";
				}
				if(m_clickNum == 0){
					m_inputBox [m_inputNum].transform.Find ("text1").GetComponent<TextMesh> ().text = sender.name;						
					NextInputBox();
				}
			}
		}
	}

	/// <summary>
	/// Closes the current box's keypad and line, then opens the next box and sets how many presses
	/// it expects. After the last box, it locks input and starts judging.
	/// </summary>
	void NextInputBox(){
		m_inputBox[m_inputNum].transform.Find("input").gameObject.SetActive(false);
		m_inputBox[m_inputNum].transform.Find("line").gameObject.SetActive(false);
		if (m_inputNum < m_inputBox.Count - 1) {
			m_inputNum++;
			m_inputBox [m_inputNum].transform.Find("input").gameObject.SetActive(true);
			m_inputBox [m_inputNum].transform.Find("line").gameObject.SetActive(true);
			if(m_inputBox[m_inputNum].transform.Find("input").position.x > 3f){
				m_inputBox[m_inputNum].transform.Find("input").localPosition = new Vector3(-0.75f,m_inputBox [m_inputNum].transform.Find("input").localPosition.y);
				m_inputBox[m_inputNum].transform.Find("input").Find("index").position = new Vector3(m_inputBox [m_inputNum].transform.Find("BK").position.x,m_inputBox [m_inputNum].transform.Find("input").Find("index").position.y);
			}
			if (m_inputBox [m_inputNum].name == "D") {
				m_clickNum = 2;
			} else {
				m_clickNum = 1;
			}
		} else {
			// Set before Judge starts, so no click reaches MouseDown while boxes are being checked
			// and removed.
			m_duringAnimation = true;
			StartCoroutine (Judge ());
		}
	}

	override protected void NewTest()
	{
		// Destroys m_parent, which carries the table, its input boxes and any formula objects. The
		// list of now-destroyed boxes is then cleared so the rebuild does not append to stale
		// entries. The rebuild reuses the stored numbers and hidden cells for m_currentTest.
		Destroy(m_parent);
		m_inputBox.Clear ();
		BuildSectionUI();
		m_duringAnimation = false;
	}
	
	private void RedoCurrentTest()
	{
		// Rebuilds the same test without advancing m_currentTest, so the numbers and hidden cells
		// stay the same.
		if(ResourceManager.Instance.isTablet) ChangeiOSConfirmButton(false);
		
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void Finish()
	{
		p_player.SetActive (true);
		// Only a correct test advances m_currentTest. The progress passed on is the completed
		// fraction, such as 3 / 7 ≈ 0.43 after the third correct test.
		if (m_currentTestIsCorrect)
		{
			m_currentTest ++;
			float prg = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(prg);

		} else {
		    UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure ();
		}
	}

	IEnumerator Judge(){

		// Shows the reference pair and its factor enlarged, for example 3, 12 and 4. After half a
		// second it shrinks and slides left over another half second, and then MoveText begins
		// checking boxes.
		m_Li = Instantiate (m_LiPrefab);
		m_Li.transform.SetParent(m_parent.transform);
		m_Li.transform.position = new Vector3 (-3f , -0.3f);
		m_Li.transform.localScale = new Vector3 (1.5f, 1.5f);
		m_Li.transform.Find ("line1").Find ("1").GetComponent<TextMesh> ().text = m_Num [m_currentTest] [0] + "";
		m_Li.transform.Find ("line1").Find ("2").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [0] + "";
		// Integer division gives the factor exactly, because the bottom value was built as top
		// times factor.
		m_Li.transform.Find ("line1").Find ("3").GetComponent<TextMesh> ().text = (m_Num1 [m_currentTest] [0] / m_Num [m_currentTest] [0]) + "";
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(m_Li,iTween.Hash("x",-4.5f,"y",-0.8f,"easeType","linear","time",0.5));
		iTween.ScaleTo(m_Li,iTween.Hash("x",1f,"y",1f,"easeType","linear","time",0.5));

		yield return new WaitForSeconds(0.5f);
		StartCoroutine (MoveText ());
	}

	IEnumerator MoveText(){
		GameObject SiZi = new GameObject("SiZi");
		SiZi.transform.SetParent(m_parent.transform);

		// Judges only m_inputBox[0], the leftmost remaining box. The box's parent is its hidden
		// cell, so the parent's name "row_column" gives the row and the column, and column c maps
		// to array index c - 2.
		string[] m_InputNum = m_inputBox[0].transform.parent.name.Split('_');
		int m_Temp = int.Parse (m_InputNum [1]);
		GameObject m_Text ;
		GameObject m_Text1;
		// A hidden top value comes from dividing the visible bottom value in its column by the
		// factor; a hidden bottom value comes from multiplying the top one. The copied known cell
		// slides to x -1.5, then the operator, factor, equals sign and answer appear at x -0.75,
		// 0, 0.75 and 1.5 on y -4. For example, with factor 4 and bottom 20, a hidden top shows 20
		// ÷ 4 = 5.
		if (m_InputNum [0] == "1") {
				m_Text = Instantiate (m_inputBK.transform.Find ("2_" + m_InputNum [1]).gameObject);
				m_Text.AddComponent<SetSortingOrder> ().sortingOrder = 10;
				m_Text.transform.localScale = new Vector3 (1.5f, 1.5f);
				m_Text.GetComponent<TextMesh> ().color = Color.black;
				m_Text.transform.position = m_inputBK.transform.Find ("2_" + m_InputNum [1]).position;
				m_Text.transform.SetParent (SiZi.transform);
				iTween.MoveTo (m_Text, iTween.Hash ("x", -1.5f, "y", -4.0f, "easeType", "linear", "time", 1));
				yield return new WaitForSeconds (1.1f);
				// Each further symbol is cloned from a text object already placed, then given its
				// own position and text.
				m_Text1 = Instantiate (m_Text);
				m_Text1.transform.localScale = new Vector3 (1.5f, 1.5f);
				m_Text1.GetComponent<TextMesh> ().color = Color.black;
				m_Text1.transform.position = new Vector3 (-0.75f, -4.0f);
				m_Text1.transform.SetParent (SiZi.transform);
				m_Text1.GetComponent<TextMesh> ().text = "÷";
				m_Text1 = Instantiate (m_Text);
				m_Text1.transform.localScale = new Vector3 (1.5f, 1.5f);
				m_Text1.GetComponent<TextMesh> ().color = Color.black;
				m_Text1.transform.position = new Vector3 (0f, -4.0f);
				m_Text1.transform.SetParent (SiZi.transform);
				m_Text1.GetComponent<TextMesh> ().text = (m_Num1 [m_currentTest] [0] / m_Num [m_currentTest] [0]) + "";
				m_Text1 = Instantiate (m_Text);
				m_Text1.transform.localScale = new Vector3 (1.5f, 1.5f);
				m_Text1.GetComponent<TextMesh> ().color = Color.black;
				m_Text1.transform.position = new Vector3 (0.75f, -4.0f);
				m_Text1.transform.SetParent (SiZi.transform);
				m_Text1.GetComponent<TextMesh> ().text = "=";
				// From here m_Text points to the answer, which is moved onto the box and compared
				// below.
				m_Text = Instantiate (m_Text1);
				m_Text.transform.localScale = new Vector3 (1.5f, 1.5f);
				m_Text.GetComponent<TextMesh> ().color = Color.black;
				m_Text.transform.position = new Vector3 (1.5f, -4.0f);
				m_Text.transform.SetParent (SiZi.transform);
				m_Text.GetComponent<TextMesh> ().text = m_Num [m_currentTest] [m_Temp - 2] + "";
		} else {
				m_Text = Instantiate (m_inputBK.transform.Find ("1_" + m_InputNum [1]).gameObject);
				m_Text.AddComponent<SetSortingOrder> ().sortingOrder = 10;
				m_Text.transform.localScale = new Vector3 (1.5f, 1.5f);
				m_Text.GetComponent<TextMesh> ().color = Color.black;
				m_Text.transform.position = m_inputBK.transform.Find ("1_" + m_InputNum [1]).position;
				m_Text.transform.SetParent (SiZi.transform);
			    iTween.MoveTo (m_Text, iTween.Hash ("x", -1.5f, "y", -4.0f, "easeType", "linear", "time", 1));
				yield return new WaitForSeconds (1.1f);
				m_Text1 = Instantiate (m_Text);
				m_Text1.transform.localScale = new Vector3 (1.5f, 1.5f);
				m_Text1.GetComponent<TextMesh> ().color = Color.black;
				m_Text1.transform.position = new Vector3 (-0.75f, -4.0f);
				m_Text1.transform.SetParent (SiZi.transform);
				m_Text1.GetComponent<TextMesh> ().text = "×";
				m_Text1 = Instantiate (m_Text);
				m_Text1.transform.localScale = new Vector3 (1.5f, 1.5f);
				m_Text1.GetComponent<TextMesh> ().color = Color.black;
				m_Text1.transform.position = new Vector3 (0f, -4.0f);
				m_Text1.transform.SetParent (SiZi.transform);
				m_Text1.GetComponent<TextMesh> ().text = (m_Num1 [m_currentTest] [0] / m_Num [m_currentTest] [0]) + "";
				m_Text1 = Instantiate (m_Text);
				m_Text1.transform.localScale = new Vector3 (1.5f, 1.5f);
				m_Text1.GetComponent<TextMesh> ().color = Color.black;
				m_Text1.transform.position = new Vector3 (0.75f, -4.0f);
				m_Text1.transform.SetParent (SiZi.transform);
				m_Text1.GetComponent<TextMesh> ().text = "=";
				m_Text = Instantiate (m_Text1);
				m_Text.transform.localScale = new Vector3 (1.5f, 1.5f);
				m_Text.GetComponent<TextMesh> ().color = Color.black;
				m_Text.transform.position = new Vector3 (1.5f, -4.0f);
				m_Text.transform.SetParent (SiZi.transform);
				m_Text.GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [m_Temp - 2] + "";
	   }
		yield return new WaitForSeconds (0.5f);

		// Moves the answer to 0.75 units below the box over one second.
		iTween.MoveTo (m_Text, iTween.Hash ("x", m_inputBox [0].transform.position.x,"y",m_inputBox [0].transform.position.y - 0.75f, "easeType", "linear", "time", 1));

		yield return new WaitForSeconds (1.5f);
		// A two-digit entry is the concatenation of its two slots, so entering 7 then 2 matches
		// "72". The comparison is on strings, not numbers, and a mismatch turns the entered digits
		// red.
		if (m_inputBox [0].name == "D") {
						if (m_inputBox [0].transform.Find ("text").GetComponent<TextMesh> ().text + m_inputBox [0].transform.Find ("text1").GetComponent<TextMesh> ().text == m_Text.GetComponent<TextMesh> ().text) {
								m_currentTestIsCorrect = true;
						} else {
								m_currentTestIsCorrect = false;
								m_inputBox [0].transform.Find ("text").GetComponent<TextMesh> ().color = Color.red;	
								m_inputBox [0].transform.Find ("text1").GetComponent<TextMesh> ().color = Color.red;	
						}
				} else {
						if (m_inputBox [0].transform.Find ("text").GetComponent<TextMesh> ().text == m_Text.GetComponent<TextMesh> ().text) {
								m_currentTestIsCorrect = true;
						} else {
								m_inputBox [0].transform.Find ("text").GetComponent<TextMesh> ().color = Color.red;	
								m_currentTestIsCorrect = false;
						}
				}
		// Slides the answer onto the box before the outcome is shown.
		iTween.MoveTo (m_Text, iTween.Hash ("x", m_inputBox [0].transform.position.x,"y",m_inputBox [0].transform.position.y, "easeType", "linear", "time", 0.25f));
		yield return new WaitForSeconds (0.25f);
		// A correct box reveals the original cell and removes the box, the answer and this
		// formula. The test then finishes if no boxes are left; otherwise MoveText runs again for
		// the next box.
		if (m_currentTestIsCorrect) {
						m_inputBox [0].transform.parent.gameObject.GetComponent<MeshRenderer> ().enabled = true;
						Destroy (m_Text);
						Destroy (m_inputBox [0]);
						m_inputBox.Remove (m_inputBox [0]);		
						Destroy(SiZi);
						
						if (m_inputBox.Count < 1) {
								// Moving m_parent lifts everything built for this test together.
								iTween.MoveTo (m_parent, iTween.Hash ("y", 2f, "easeType", "linear", "time", 0.5f));
								yield return new WaitForSeconds (1.0f);
								Finish ();	
						} else {
								continueDestroyBox();
						}
				} else {
						// On a wrong answer, the box drops to y -4.825, the cell shows its real
						// value in black, and the beacon moves to the box's x. Any remaining boxes
						// are left unjudged, and the test ends as failed.
						iTween.MoveTo (m_inputBox [0], iTween.Hash ("y", -4.825f, "easeType", "linear", "time", 1f));
						m_inputBox [0].transform.parent.gameObject.GetComponent<MeshRenderer> ().enabled = true;
						m_inputBox [0].transform.parent.gameObject.GetComponent<TextMesh> ().color = Color.black;
						Destroy (m_Text);
			    p_beaconMiddle.transform.position = new Vector3 (m_inputBox [0].transform.position.x, 0f, 0f);
						iTween.MoveTo (m_parent, iTween.Hash ("y", 2f, "easeType", "linear", "time", 1f));
						yield return new WaitForSeconds (1.0f);
						Finish ();
				}

	}

	void continueDestroyBox(){
		// Starts a new MoveText coroutine. The calling coroutine ends right after this call, so
		// the checks run one after another.
		StartCoroutine (MoveText ());
	}
}
