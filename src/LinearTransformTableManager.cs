/*
 * Runs a number-line arithmetic exercise in which a UFO flies from a start number through one or
 * two operation nodes to a target number, over seven problems generated per level. Start loads the
 * prefabs and sets their fonts, generates every problem up front, then BuildSectionUI lays out the
 * current problem under one parent object. On odd levels the numbers are shown and the player
 * picks operation buttons (SetScene1). On even levels the operations are shown and the player
 * types a two-digit start or end number (SetScene0). When the last choice is made, MoveButton or
 * MouseDown starts MoveUFO, which computes each step from the label texts, compares the result
 * with the final node and calls Finish. m_duringAnimation blocks input while coroutines run, and
 * NewTest destroys the parent and rebuilds the scene for m_currentTest.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every per-problem object ends up under m_parent, so NewTest can discard them all with one
/// Destroy. m_downBK and the background sprite are set outside it, so they outlive each test.
/// </summary>
public class LinearTransformTableManager : SectionManager {
	private List<GameObject> m_inputBox=new List<GameObject>();
	/// <summary>
	/// Nodes the UFO visits in order. Index 0 is the line's "1" child and the last is its "4"
	/// child, with one or two operation nodes between, so Count is 3 or 4. Count &gt; 3 is the test
	/// for a second operation throughout.
	/// </summary>
	private List<GameObject> m_UFOPath=new List<GameObject>();
	/// <summary>
	/// Yellow add/subtract choice buttons. Every one is named "＋" whatever its label, so MouseDown,
	/// the highlight methods and MoveButton route both kinds by that name.
	/// </summary>
	private List<GameObject> m_buttonAdd=new List<GameObject>();
	/// <summary>
	/// Green multiply/divide choice buttons, all named "×". MoveUFO reads the actual operator from
	/// the label text, not from the name.
	/// </summary>
	private List<GameObject> m_buttonDivision=new List<GameObject>();
	private GameObject m_parent;
	private GameObject m_downBK;
	private GameObject m_line;
	private GameObject m_UFO;
	private GameObject m_digitButton;
	/// <summary>
	/// Used on tablets only: the object highlighted by the last "down", which is activated on "up".
	/// </summary>
	private GameObject m_clickObj;
	/// <summary>
	/// Index into the generated problem arrays. Only Finish advances it, so NewTest after a failure
	/// or a redo rebuilds the same problem.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True while a button or UFO coroutine runs, and MouseActions drops all input while it is set.
	/// MoveButton clears it when another choice remains, and NewTest clears it otherwise.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Per problem: start, operand(s), result. The array has length 3 on level 1 and 4 on other
	/// levels, and the result is always the last element.
	/// </summary>
	private int[][] m_Num;
	private string[][] m_sign;
	/// <summary>
	/// Line slot the player types into on even levels: 4 on level 0, 1 on the other even levels. It
	/// is not set on odd levels and stays 0 there.
	/// </summary>
	private int[] m_inputNum;
	private int m_maxTest=7;
	private GameObject m_BKPrefab;
	private GameObject m_DownBKPrefab;
	private GameObject m_digitButtonPrefab;
	private GameObject m_inputPrefab;
	private GameObject m_linePrefab;
	private GameObject m_buttonPrefab;
	private GameObject m_showNumPrefab;
	private GameObject m_UFOPrefab;

	// Use this for initialization
	void Start () {
		// Order matters: InitGameVariables instantiates prefabs that LoadAssetBundle assigns, and
		// BuildSectionUI reads m_Num, m_sign and m_downBK.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}

	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Loads each prefab from p_assetBundle and puts the default Chinese font and its material on
	/// every TextMesh child, so instances created later inherit them. Each child path it names
	/// ("text", "ten"/"one", "1"/"4", "0" to "9") must exist in its prefab, or Find returns null
	/// and the call throws.
	/// </summary>
	protected override void LoadAssetBundle(){
		Font SimHeiFont=ResourceManager.Instance.defaultChineseFont;
		
		m_BKPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_BK");
		m_DownBKPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_DownBK");
		
		m_digitButtonPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_digitButton");
		m_digitButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font=SimHeiFont;
		m_digitButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material=SimHeiFont.material;
		// The digit pad has one child per digit, named "0" to "9". MouseDown writes a pressed
		// object's name into the input cell as the digit.
		for(int i=0;i<10;i++){
			m_digitButtonPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font=SimHeiFont;
			m_digitButtonPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material=SimHeiFont.material;
		}
		
		m_inputPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_input");
		m_inputPrefab.transform.Find("ten").Find("text").GetComponent<TextMesh>().font=SimHeiFont;
		m_inputPrefab.transform.Find("ten").Find("text").GetComponent<MeshRenderer>().material=SimHeiFont.material;
		m_inputPrefab.transform.Find("one").Find("text").GetComponent<TextMesh>().font=SimHeiFont;
		m_inputPrefab.transform.Find("one").Find("text").GetComponent<MeshRenderer>().material=SimHeiFont.material;
		
		m_linePrefab=p_assetBundle.LoadAsset<GameObject>("Section3_line");
		m_linePrefab.transform.Find("1").Find("text").GetComponent<TextMesh>().font=SimHeiFont;
		m_linePrefab.transform.Find("1").Find("text").GetComponent<MeshRenderer>().material=SimHeiFont.material;
		m_linePrefab.transform.Find("4").Find("text").GetComponent<TextMesh>().font=SimHeiFont;
		m_linePrefab.transform.Find("4").Find("text").GetComponent<MeshRenderer>().material=SimHeiFont.material;
		
		m_showNumPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_ShowNum");
		m_showNumPrefab.transform.Find("text").GetComponent<TextMesh>().font=SimHeiFont;
		m_showNumPrefab.transform.Find("text").GetComponent<MeshRenderer>().material=SimHeiFont.material;
		
		m_buttonPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_button");
		m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font=SimHeiFont;
		m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material=SimHeiFont.material;
		
		m_UFOPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_UFO");
		m_UFOPrefab.transform.Find("text").GetComponent<TextMesh>().font=SimHeiFont;
		m_UFOPrefab.transform.Find("text").GetComponent<MeshRenderer>().material=SimHeiFont.material;
	}
	
	/// <summary>
	/// Generates all m_maxTest problems at once. UnityEngine.Random.Range(int,int) excludes its
	/// upper bound, so Range(1,6) yields 1 to 5. Division problems build the dividend as a product,
	/// so every quotient is whole.
	/// </summary>
	protected override void InitGameVariables(){
		m_currentLevel=GameController.Instance.currentLevel;
		m_duringAnimation=false;
		m_Num=new int[m_maxTest][];
		m_sign=new string[m_maxTest][];
		m_inputNum=new int[m_maxTest];
		for(int i=0;i<m_maxTest;i++){
			// Even levels: two-step problems that multiply or divide first, then add or subtract.
			if(m_currentLevel%2==0){
				m_Num[i]=new int[4];
				m_sign[i]=new string[2];
				switch(UnityEngine.Random.Range(0,4)){
					case 0:
					m_sign[i][0]="×";
					m_sign[i][1]="＋";
					// Example for case 0: a=4, b=3, c=2 gives 4×3＋2 = 14.
					m_Num[i][0]=UnityEngine.Random.Range(1,6);
					m_Num[i][1]=UnityEngine.Random.Range(1,6);
					m_Num[i][2]=UnityEngine.Random.Range(1,6);
					m_Num[i][3]=m_Num[i][0]*m_Num[i][1]+m_Num[i][2];
					break;
					case 1:
					m_sign[i][0]="×";
					m_sign[i][1]="－";
					m_Num[i][0]=UnityEngine.Random.Range(1,6);
					m_Num[i][1]=UnityEngine.Random.Range(1,6);
					// The subtracted number is drawn below the product, so the result stays at
					// least 1. For example, 2×3 allows c from 1 to 5.
					m_Num[i][2]=UnityEngine.Random.Range(1,m_Num[i][0]*m_Num[i][1]);
					m_Num[i][3]=m_Num[i][0]*m_Num[i][1]-m_Num[i][2];
					break;
					case 2:
					m_sign[i][0]="÷";
					m_sign[i][1]="＋";
					m_Num[i][0]=UnityEngine.Random.Range(1,6);
					m_Num[i][1]=UnityEngine.Random.Range(1,6);
					// The dividend is replaced by a×b so the quotient is exact. For example, a=3,
					// b=4 turns the problem into 12÷4＋c.
					m_Num[i][0]=m_Num[i][0]*m_Num[i][1];
					m_Num[i][2]=UnityEngine.Random.Range(1,6);
					m_Num[i][3]=m_Num[i][0]/m_Num[i][1]+m_Num[i][2];
					break;
					case 3:
					m_sign[i][0]="÷";
					m_sign[i][1]="－";
					m_Num[i][0]=UnityEngine.Random.Range(1,6);
					m_Num[i][1]=UnityEngine.Random.Range(1,6);
					m_Num[i][0]=m_Num[i][0]*m_Num[i][1];
					// c is drawn below the quotient. For example, 12÷4 = 3 allows c of 1 or 2,
					// giving a result of 2 or 1.
					m_Num[i][2]=UnityEngine.Random.Range(1,m_Num[i][0]/m_Num[i][1]);
					m_Num[i][3]=m_Num[i][0]/m_Num[i][1]-m_Num[i][2];
					break;
					default:
					break;
				}
				// Level 0 asks for the final slot "4"; the other even levels ask for the starting
				// slot "1".
				if(m_currentLevel==0){
					m_inputNum[i]=4;
				}else{
					m_inputNum[i]=1;
				}
			}else{
				// Level 1: one operation on three numbers, start, operand and result.
				if(m_currentLevel==1){
					m_Num[i]=new int[3];
					m_sign[i]=new string[1];
					int j=UnityEngine.Random.Range(0,4);
					switch(j){
						case 0:
						m_sign[i][0]="＋";
						m_Num[i][0]=UnityEngine.Random.Range(1,10);
						m_Num[i][1]=UnityEngine.Random.Range(1,5);
						m_Num[i][2]=m_Num[i][0]+m_Num[i][1];
						break;
						case 1:
						// Subtraction and division are built backwards from operand and result, so
						// the start is b+c or b×c and the answer stays positive and exact. For
						// example, b=3, c=7 gives 10－3 = 7.
						m_sign[i][0]="－";
						m_Num[i][1]=UnityEngine.Random.Range(1,5);
						m_Num[i][2]=UnityEngine.Random.Range(1,10);
						m_Num[i][0]=m_Num[i][1]+m_Num[i][2];
						break;
						case 2:
						m_sign[i][0]="÷";
						m_Num[i][1]=UnityEngine.Random.Range(1,6);
						m_Num[i][2]=UnityEngine.Random.Range(1,5);
						m_Num[i][0]=m_Num[i][1]*m_Num[i][2];
						break;
						case 3:
						m_sign[i][0]="×";
						m_Num[i][0]=UnityEngine.Random.Range(1,6);
						m_Num[i][1]=UnityEngine.Random.Range(1,5);
						m_Num[i][2]=m_Num[i][0]*m_Num[i][1];
						break;
						default:
						break;
					}
				}else{
					// Odd levels above 1 use the same two-step shapes as even levels, but an added
					// number stays within 1 to 4, and after a product the subtracted one stays
					// below min(product, 6).
					m_Num[i]=new int[4];
					m_sign[i]=new string[2];
					switch(UnityEngine.Random.Range(0,4)){
						case 0:
						m_sign[i][0]="×";
						m_sign[i][1]="＋";
						m_Num[i][0]=UnityEngine.Random.Range(1,6);
						m_Num[i][1]=UnityEngine.Random.Range(1,6);
						m_Num[i][2]=UnityEngine.Random.Range(1,5);
						m_Num[i][3]=m_Num[i][0]*m_Num[i][1]+m_Num[i][2];
						break;
						case 1:
						m_sign[i][0]="×";
						m_sign[i][1]="－";
						m_Num[i][0]=UnityEngine.Random.Range(1,6);
						m_Num[i][1]=UnityEngine.Random.Range(1,6);
						m_Num[i][2]=UnityEngine.Random.Range(1,Math.Min(m_Num[i][0]*m_Num[i][1],6));
						m_Num[i][3]=m_Num[i][0]*m_Num[i][1]-m_Num[i][2];
						break;
						case 2:
						m_sign[i][0]="÷";
						m_sign[i][1]="＋";
						m_Num[i][0]=UnityEngine.Random.Range(1,6);
						m_Num[i][1]=UnityEngine.Random.Range(1,6);
						m_Num[i][0]=m_Num[i][0]*m_Num[i][1];
						m_Num[i][2]=UnityEngine.Random.Range(1,5);
						m_Num[i][3]=m_Num[i][0]/m_Num[i][1]+m_Num[i][2];
						break;
						case 3:
						m_sign[i][0]="÷";
						m_sign[i][1]="－";
						m_Num[i][0]=UnityEngine.Random.Range(1,6);
						m_Num[i][1]=UnityEngine.Random.Range(1,6);
						m_Num[i][0]=m_Num[i][0]*m_Num[i][1];
						m_Num[i][2]=UnityEngine.Random.Range(1,m_Num[i][0]/m_Num[i][1]);
						m_Num[i][3]=m_Num[i][0]/m_Num[i][1]-m_Num[i][2];
						break;
						default:
						break;
					}
				}
			}
		}
		
		// The background sprite and the lower strip are created here, outside m_parent, so NewTest
		// does not remove them.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
		m_downBK=Instantiate(m_DownBKPrefab);
		m_downBK.transform.position=new Vector3(0.0f,-5.6f,0.0f);
	}

	/// <summary>
	/// Builds the current problem's scene under a fresh m_parent. It is called from Start and from
	/// NewTest, and each object it creates is either parented there or is a child of m_line.
	/// </summary>
	protected override void BuildSectionUI(){
		m_parent=new GameObject("Parent");
		
		m_UFO=Instantiate(m_UFOPrefab);
		m_UFO.transform.position=new Vector3(-6.0f,4.2f,0.0f);
		m_UFO.transform.SetParent(m_parent.transform);
		
		m_line=Instantiate(m_linePrefab);
		m_line.transform.SetParent(m_parent.transform);
		
		if(m_currentLevel%2==1){
			SetScene1();
		}else{
			SetScene0();
		}

		p_player.SetActive (false);
		// The player is hidden until Finish and stands at x=-9 on top of the lower strip. Its y is
		// the strip's centre plus half of both heights, lowered by 0.1.
		p_player.transform.position = new Vector3 (-9, m_downBK.transform.position.y + (m_downBK.GetComponent<Renderer>().bounds.size.y + p_player.GetComponent<Renderer>().bounds.size.y) / 2 - 0.1f, 0);
	}

	/// <summary>
	/// Drops all events while an animation runs or when the base class sets p_blocked. It also
	/// handles redo on a press of p_redo and ignores status-bar children. On tablets a press only
	/// highlights and remembers the object and the release activates it, so moving off first
	/// cancels the press. Elsewhere, hover highlights and a press acts at once.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		if (m_duringAnimation) {
			return;
		}

		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}

		if (sender == p_redo && eventString == "down" && !m_duringAnimation) {
			RedoCurrentTest ();
		}
		
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		
		if (ResourceManager.Instance.isTablet) {
			if(sender!=p_iOSConfirmButton){
				if(eventString=="down"){
					// A new press first clears the highlight of the previously pressed object, so
					// only one stays lit.
					if(m_clickObj){
						MouseExit(m_clickObj);
					}
					m_clickObj=sender;
					MouseEnetr(sender);
				}
				if(eventString=="exit"){
					if(m_clickObj){
						if(sender==m_clickObj){
							MouseExit(m_clickObj);
							m_clickObj=null;
						}
					}
				}
				if(eventString=="up"){
					if(m_clickObj){
						MouseExit(m_clickObj);
						MouseDown(m_clickObj);
					}
				}
			}
		}else{
			if(eventString=="enter"){
				MouseEnetr(sender);
			}
			if(eventString=="exit"){
				MouseExit(sender);
			}
			if(eventString=="down"){
				MouseDown(sender);
			}
		}
	}
	
	/// <summary>
	/// Acts on an activated object by its name. Operation buttons start MoveButton and "back"
	/// clears the entry. Any other name is written as a digit, first into the tens cell and then
	/// into the ones cell.
	/// </summary>
	private void MouseDown(GameObject sender){
		if(sender.name=="＋"||sender.name=="×"){
			m_duringAnimation=true;
			StartCoroutine(MoveButton(sender));
		}else if(sender.name=="back"){
			// Back empties both cells and moves the label and index marker to the tens column, so
			// entry restarts at the first digit.
			m_inputBox[0].transform.Find("ten").Find("enter").gameObject.SetActive(false);
			m_inputBox[0].transform.Find("one").Find("enter").gameObject.SetActive(true);
			m_inputBox[0].transform.Find("ten").Find("text").GetComponent<TextMesh>().text=string.Empty;
			m_inputBox[0].transform.Find("one").Find("text").GetComponent<TextMesh>().text=string.Empty;
			m_digitButton.transform.Find("back").gameObject.SetActive(false);
			m_digitButton.transform.Find("text").GetComponent<TextMesh>().text="十位";
			m_digitButton.transform.Find("index").position=new Vector3(m_inputBox[0].transform.Find("ten").position.x,m_digitButton.transform.Find("index").position.y,0.0f);
		}else if(m_inputBox[0].transform.Find("ten").Find("text").GetComponent<TextMesh>().text==string.Empty){
			m_inputBox[0].transform.Find("ten").Find("enter").gameObject.SetActive(false);
			m_inputBox[0].transform.Find("one").Find("enter").gameObject.SetActive(false);
			m_inputBox[0].transform.Find("ten").Find("text").GetComponent<TextMesh>().text=sender.name;
			m_inputBox[0].transform.Find("one").Find("text").GetComponent<TextMesh>().text=string.Empty;
			m_digitButton.transform.Find("back").gameObject.SetActive(true);
			m_digitButton.transform.Find("back").Find("enter").gameObject.SetActive(false);
			m_digitButton.transform.Find("text").GetComponent<TextMesh>().text="个位";
			m_digitButton.transform.Find("index").position=new Vector3(m_inputBox[0].transform.Find("one").position.x,m_digitButton.transform.Find("index").position.y,0.0f);
		}else if(m_inputBox[0].transform.Find("one").Find("text").GetComponent<TextMesh>().text==string.Empty){
			m_inputBox[0].transform.Find("one").Find("text").GetComponent<TextMesh>().text=sender.name;
			m_duringAnimation=true;
			Destroy(m_digitButton);
			string Str=m_inputBox[0].transform.Find("ten").Find("text").GetComponent<TextMesh>().text+m_inputBox[0].transform.Find("one").Find("text").GetComponent<TextMesh>().text;
			if(m_inputNum[m_currentTest]==1){
				// int.Parse drops a leading zero, so typing 0 then 7 writes "7". That matches the
				// unpadded numbers MoveUFO produces.
				m_line.transform.Find("1").Find("text").GetComponent<TextMesh>().text=int.Parse(Str).ToString();
			}else{
				m_line.transform.Find("4").Find("text").GetComponent<TextMesh>().text=int.Parse(Str).ToString();
			}
			Destroy(m_inputBox[0]);
			StartCoroutine(MoveUFO());
		}
	}
	
	/// <summary>
	/// Choice buttons keep their hover overlay under their colour child ("yellow" or "green"); any
	/// other object has it directly under "enter".
	/// </summary>
	private void MouseEnetr(GameObject sender){
		if(sender.name=="＋"){
			sender.transform.Find("yellow").Find("enter").gameObject.SetActive(true);
		}else if(sender.name=="×"){
			sender.transform.Find("green").Find("enter").gameObject.SetActive(true);
		}else{
			sender.transform.Find("enter").gameObject.SetActive(true);
		}
	}
	
	private void MouseExit(GameObject sender){
		if(sender.name=="＋"){
			sender.transform.Find("yellow").Find("enter").gameObject.SetActive(false);
		}else if(sender.name=="×"){
			sender.transform.Find("green").Find("enter").gameObject.SetActive(false);
		}else{
			sender.transform.Find("enter").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Destroying m_parent removes the UFO, line, path nodes, buttons, pad and box together. The
	/// lists still hold those destroyed references, so they are cleared before BuildSectionUI
	/// refills them. The animation lock is released last.
	/// </summary>
	protected override void NewTest(){
		Destroy (m_parent);
		m_inputBox.Clear();
		m_UFOPath.Clear();
		m_buttonAdd.Clear();
		m_buttonDivision.Clear();
		BuildSectionUI ();
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Replays the same problem, because only Finish changes m_currentTest.
	/// </summary>
	private void RedoCurrentTest(){
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	/// <summary>
	/// Shows the player and reports the outcome. On success the progress value is the fraction
	/// solved: the third success gives 3/7 ≈ 0.43 and the seventh gives 1.
	/// </summary>
	private void Finish(){
		p_player.SetActive (true);
		
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			
			float targetAlpha;
			targetAlpha = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (targetAlpha);
			
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	
	/// <summary>
	/// Moves the chosen button onto its path node, copies its label there and swaps the node's gray
	/// backing for the button's colour. The other buttons in that row are destroyed and the row
	/// list cleared, which marks the row as done. When both lists are empty the UFO starts;
	/// otherwise input unlocks for the remaining row.
	/// </summary>
	private IEnumerator MoveButton(GameObject sender){
		if(sender.name=="＋"){
			for(int i=0;i<m_buttonAdd.Count;i++){
				if(m_buttonAdd[i]!=sender){
					Destroy(m_buttonAdd[i]);
				}
			}
			m_buttonAdd.Clear();
			// With four nodes, add/subtract is the second operation at node 2; with three, it is
			// the only one at node 1.
			if(m_UFOPath.Count>3){
				iTween.MoveTo(sender,iTween.Hash("x",m_UFOPath[2].transform.position.x,"y",m_UFOPath[2].transform.position.y+0.3f,"easeType","linear","time",0.5f));
				// Waits slightly longer than the 0.5 s tween, so the button has arrived before its
				// label is copied.
				yield return new WaitForSeconds(0.55f);
				m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text=sender.transform.Find("text").GetComponent<TextMesh>().text;
				m_UFOPath[2].transform.Find("yellow").gameObject.SetActive(true);
				m_UFOPath[2].transform.Find("gray").gameObject.SetActive(false);
			}else{
				iTween.MoveTo(sender,iTween.Hash("x",m_UFOPath[1].transform.position.x,"y",m_UFOPath[1].transform.position.y+0.3f,"easeType","linear","time",0.5f));
				yield return new WaitForSeconds(0.55f);
				m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text=sender.transform.Find("text").GetComponent<TextMesh>().text;
				m_UFOPath[1].transform.Find("yellow").gameObject.SetActive(true);
				m_UFOPath[1].transform.Find("gray").gameObject.SetActive(false);
			}
		}else{
			for(int i=0;i<m_buttonDivision.Count;i++){
				if(m_buttonDivision[i]!=sender){
					Destroy(m_buttonDivision[i]);
				}
			}
			m_buttonDivision.Clear();
			// Multiply/divide always fills node 1, the first operation.
			iTween.MoveTo(sender,iTween.Hash("x",m_UFOPath[1].transform.position.x,"y",m_UFOPath[1].transform.position.y+0.3f,"easeType","linear","time",0.5f));
			yield return new WaitForSeconds(0.55f);
			m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text=sender.transform.Find("text").GetComponent<TextMesh>().text;
			m_UFOPath[1].transform.Find("green").gameObject.SetActive(true);
			m_UFOPath[1].transform.Find("gray").gameObject.SetActive(false);
		}
		Destroy(sender);
		if(m_buttonAdd.Count<1&&m_buttonDivision.Count<1){
			StartCoroutine(MoveUFO());
		}else{
			m_duringAnimation=false;
		}
	}
	
	/// <summary>
	/// Flies the UFO along m_UFOPath and computes each step from label texts rather than m_Num, so
	/// a wrong choice or typed number gives a different result. At each operation node the UFO's
	/// old number is parked on the node, and a clone showing "＝result" then moves into the UFO as
	/// its new number. The final value is compared with the last node's text.
	/// </summary>
	private IEnumerator MoveUFO(){
		float FirstNum=0.0f;
		float SecondNum=0.0f;
		float ThirdNum=0.0f;
		
		m_UFO.GetComponent<SpriteRenderer>().color=Color.white;
		
		iTween.MoveTo(m_UFO,iTween.Hash("position",m_UFOPath[0].transform.position,"easeType","linear","time",0.5f));
		yield return new WaitForSeconds(0.55f);
		// The start number comes from node 0, whether it was shown or typed.
		m_UFO.transform.Find("text").GetComponent<TextMesh>().text=m_UFOPath[0].transform.Find("text").GetComponent<TextMesh>().text;
		m_UFOPath[0].SetActive(false);
		iTween.MoveTo(m_UFO,iTween.Hash("x",m_UFOPath[1].transform.position.x,"y",m_UFOPath[1].transform.position.y-0.2f,"easeType","linear","time",0.75f));
		yield return new WaitForSeconds(0.80f);
		// Lifts the UFO's number up and to the left, further for longer numbers at 0.1 per
		// character, and raises the node's label by 1.
		iTween.MoveBy(m_UFO.transform.Find("text").gameObject,iTween.Hash("x",-0.65f-m_UFO.transform.Find("text").GetComponent<TextMesh>().text.Length*0.1f,"y",1.8f,"easeType","linear","time",0.5f));
		iTween.MoveBy(m_UFOPath[1].transform.Find("text").gameObject,iTween.Hash("y",1.0f,"easeType","linear","time",0.5f));
		yield return new WaitForSeconds(0.55f);
		// The clone keeps the name "text", so once the original is reparented away, Find("text")
		// on the UFO resolves to the clone.
		GameObject MoveText=Instantiate(m_UFO.transform.Find("text").gameObject);
		MoveText.name="text";
		MoveText.transform.position=new Vector3(m_UFOPath[1].transform.Find("text").position.x+0.95f,m_UFOPath[1].transform.Find("text").position.y,0.0f);
		// Splits the label on each sign in turn. A present sign leads the label, so the part
		// before it is empty. An absent sign leaves the whole label, at least two characters long,
		// in Str[0]. Str[1] is the operand: "÷4" gives "" and "4", turning 12 into 3.
		string[] Str=m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text.Split(new char[]{'÷'});
		if(Str[0].Length>1){
			Str=m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text.Split(new char[]{'×'});
			if(Str[0].Length>1){
				Str=m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text.Split(new char[]{'＋'});
				if(Str[0].Length>1){
					Str=m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text.Split(new char[]{'－'});
					FirstNum=float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
					SecondNum=float.Parse(Str[1]);
					ThirdNum=FirstNum-SecondNum;
				}else{
					FirstNum=float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
					SecondNum=float.Parse(Str[1]);
					ThirdNum=FirstNum+SecondNum;
				}
			}else{
				FirstNum=float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
				SecondNum=float.Parse(Str[1]);
				ThirdNum=FirstNum*SecondNum;
			}
		}else{
			FirstNum=float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
			SecondNum=float.Parse(Str[1]);
			ThirdNum=FirstNum/SecondNum;
		}
		// Whole float results print without decimals (3f gives "3"), so they can match the integer
		// labels.
		MoveText.GetComponent<TextMesh>().text="＝"+ThirdNum.ToString();
		// Two-digit results shift right by 0.1 per character, so "＝14" moves 0.3.
		if(ThirdNum>9){
			MoveText.transform.position=new Vector3(MoveText.transform.position.x+0.1f*MoveText.GetComponent<TextMesh>().text.Length,MoveText.transform.position.y,0.0f);
		}
		// Parking the old number on the node makes it disappear when that node is deactivated.
		m_UFO.transform.Find("text").SetParent(m_UFOPath[1].transform);
		yield return new WaitForSeconds(0.25f);
		iTween.MoveTo(MoveText,iTween.Hash("x",m_UFO.transform.position.x,"y",m_UFO.transform.position.y+0.2f,"easeType","linear","time",0.5f));
		yield return new WaitForSeconds(0.55f);
		MoveText.GetComponent<TextMesh>().text=ThirdNum.ToString();
		MoveText.transform.SetParent(m_UFO.transform);
		m_UFOPath[1].SetActive(false);
		yield return new WaitForSeconds(0.25f);
		// Second step, only on four-node paths. Every label placed on node 2 is add or subtract,
		// so only those two signs are tested.
		if(m_UFOPath.Count>3){
			iTween.MoveTo(m_UFO,iTween.Hash("x",m_UFOPath[2].transform.position.x,"y",m_UFOPath[2].transform.position.y-0.2f,"easeType","linear","time",0.75f));
			yield return new WaitForSeconds(0.80f);
			iTween.MoveBy(m_UFO.transform.Find("text").gameObject,iTween.Hash("x",-0.65f-m_UFO.transform.Find("text").GetComponent<TextMesh>().text.Length*0.1f,"y",1.8f,"easeType","linear","time",0.5f));
			iTween.MoveBy(m_UFOPath[2].transform.Find("text").gameObject,iTween.Hash("y",1.0f,"easeType","linear","time",0.5f));
			yield return new WaitForSeconds(0.55f);
			MoveText=Instantiate(m_UFO.transform.Find("text").gameObject);
			MoveText.name="text";
			MoveText.transform.position=new Vector3(m_UFOPath[2].transform.Find("text").position.x+0.95f,m_UFOPath[2].transform.Find("text").position.y,0.0f);
			Str=m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text.Split(new char[]{'＋'});
			if(Str[0].Length>1){
				Str=m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text.Split(new char[]{'－'});
				FirstNum=float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
				SecondNum=float.Parse(Str[1]);
				ThirdNum=FirstNum-SecondNum;
			}else{
				FirstNum=float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
				SecondNum=float.Parse(Str[1]);
				ThirdNum=FirstNum+SecondNum;
			}
			MoveText.GetComponent<TextMesh>().text="＝"+ThirdNum.ToString();
			if(ThirdNum>9){
				MoveText.transform.position=new Vector3(MoveText.transform.position.x+0.1f*MoveText.GetComponent<TextMesh>().text.Length,MoveText.transform.position.y,0.0f);
			}
			m_UFO.transform.Find("text").SetParent(m_UFOPath[2].transform);
			yield return new WaitForSeconds(0.25f);
			iTween.MoveTo(MoveText,iTween.Hash("x",m_UFO.transform.position.x,"y",m_UFO.transform.position.y+0.2f,"easeType","linear","time",0.5f));
			yield return new WaitForSeconds(0.55f);
			MoveText.GetComponent<TextMesh>().text=ThirdNum.ToString();
			MoveText.transform.SetParent(m_UFO.transform);
			m_UFOPath[2].SetActive(false);
			yield return new WaitForSeconds(0.25f);
		}
		// The answer counts as correct only when the computed text equals the target label
		// exactly. On level 0 that label is the number the player typed.
		if(MoveText.GetComponent<TextMesh>().text==m_UFOPath[m_UFOPath.Count-1].transform.Find("text").GetComponent<TextMesh>().text){
			m_currentTestIsCorrect=true;
			iTween.MoveTo(m_UFO,iTween.Hash("position",m_UFOPath[m_UFOPath.Count-1].transform.position,"easeType","linear","time",0.75f));
			yield return new WaitForSeconds(0.80f);
			m_UFOPath[m_UFOPath.Count-1].SetActive(false);
			Finish();
		}else{
			m_currentTestIsCorrect=false;
			// X is the sum of both widths, so stopping at the target's x minus X/2 leaves the UFO
			// just touching the node's left side before it falls.
			float X=m_UFOPath[m_UFOPath.Count-1].GetComponent<Renderer>().bounds.size.x+m_UFO.GetComponent<Renderer>().bounds.size.x;
			iTween.MoveTo(m_UFO,iTween.Hash("x",m_UFOPath[m_UFOPath.Count-1].transform.position.x-X/2.0f,"y",m_UFOPath[m_UFOPath.Count-1].transform.position.y,"easeType","linear","time",0.75f));
			yield return new WaitForSeconds(0.75f);
			MoveText.GetComponent<TextMesh>().color=Color.red;
			iTween.MoveTo(m_UFO,iTween.Hash("y",-4.65f,"easeType","linear","time",0.75f));
			yield return new WaitForSeconds(0.80f);
			// The beacon is placed at the left edge of the fallen UFO.
			p_beaconMiddle.transform.position=new Vector3(m_UFO.transform.position.x-m_UFO.GetComponent<Renderer>().bounds.size.x/2.0f,0.0f,0.0f);
			Finish();
		}
	}
	
	/// <summary>
	/// Odd levels: both end numbers are shown, and the middle node starts gray and empty until
	/// MoveButton fills it. Level 3 and above add a second such node.
	/// </summary>
	private void SetScene1(){
		m_UFOPath.Add(m_line.transform.Find("1").gameObject);
		
		m_UFOPath.Add(Instantiate(m_showNumPrefab));
		m_UFOPath[1].transform.position=m_line.transform.Find("2").position;
		m_UFOPath[1].transform.SetParent(m_parent.transform);
		m_UFOPath[1].transform.Find("text").gameObject.SetActive(true);
		m_UFOPath[1].transform.Find("gray").gameObject.SetActive(true);
		m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text=string.Empty;
		if(m_currentLevel>2){
			m_UFOPath.Add(Instantiate(m_showNumPrefab));
			m_UFOPath[2].transform.position=m_line.transform.Find("3").position;
			m_UFOPath[2].transform.SetParent(m_parent.transform);
			m_UFOPath[2].transform.Find("text").gameObject.SetActive(true);
			m_UFOPath[2].transform.Find("gray").gameObject.SetActive(true);
			m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text=string.Empty;
		}
		
		m_UFOPath.Add(m_line.transform.Find("4").gameObject);
		
		// The last element of m_Num is the target for both 3- and 4-number problems.
		m_line.transform.Find("4").Find("text").GetComponent<TextMesh>().text=m_Num[m_currentTest][m_Num[m_currentTest].Length-1].ToString();
		m_line.transform.Find("1").Find("text").GetComponent<TextMesh>().text=m_Num[m_currentTest][0].ToString();
		
		// Level 3 shows rows of choices; level 1 shows two buttons, the right operator and its
		// opposite, with the same operand.
		if(m_currentLevel==3){
			if(m_sign[m_currentTest][0]=="×"){
				for(int i=0;i<5;i++){
					m_buttonDivision.Add(Instantiate(m_buttonPrefab));
					m_buttonDivision[i].name="×";
					m_buttonDivision[i].transform.SetParent(m_parent.transform);
					m_buttonDivision[i].transform.Find("green").gameObject.SetActive(true);
					m_buttonDivision[i].transform.Find("text").GetComponent<TextMesh>().text="×"+(i+1).ToString();
					m_buttonDivision[i].transform.position=new Vector3(-5.0f+i*1.25f,-2.75f,0.0f);
				}
			}
			if(m_sign[m_currentTest][0]=="÷"){
				// Division offers every divisor of the start number. For example, 12 gives ÷1, ÷2,
				// ÷3, ÷4, ÷6 and ÷12, placed at x = -5 + 1.25·i.
				List<int> DivisionsList=new List<int>();
				for(int i=1;i<=m_Num[m_currentTest][0];i++){
					if(m_Num[m_currentTest][0]%i==0){
						DivisionsList.Add(i);
					}
				}
				for(int i=0;i<DivisionsList.Count;i++){
					m_buttonDivision.Add(Instantiate(m_buttonPrefab));
					m_buttonDivision[i].name="×";
					m_buttonDivision[i].transform.SetParent(m_parent.transform);
					m_buttonDivision[i].transform.Find("green").gameObject.SetActive(true);
					m_buttonDivision[i].transform.Find("text").GetComponent<TextMesh>().text="÷"+DivisionsList[i].ToString();
					m_buttonDivision[i].transform.position=new Vector3(-5.0f+i*1.25f,-2.75f,0.0f);
					// With fewer than four divisors, the row is padded after the last one with ×
					// buttons labelled by their index, up to index 4. For example, 5 gives ÷1, ÷5,
					// ×2, ×3, ×4.
					if(DivisionsList.Count<4){
						if(i==DivisionsList.Count-1){
							for(int j=i+1;j<5;j++){
								m_buttonDivision.Add(Instantiate(m_buttonPrefab));
								m_buttonDivision[j].name="×";
								m_buttonDivision[j].transform.SetParent(m_parent.transform);
								m_buttonDivision[j].transform.Find("green").gameObject.SetActive(true);
								m_buttonDivision[j].transform.Find("text").GetComponent<TextMesh>().text="×"+j.ToString();
								m_buttonDivision[j].transform.position=new Vector3(-5.0f+j*1.25f,-2.75f,0.0f);
							}
						}
					}
				}
			}
			// The add and subtract rows both offer 1 to 5, which covers every value the generator
			// draws for level 3.
			if(m_sign[m_currentTest][1]=="＋"){
				for(int i=0;i<5;i++){
					m_buttonAdd.Add(Instantiate(m_buttonPrefab));
					m_buttonAdd[i].name="＋";
					m_buttonAdd[i].transform.SetParent(m_parent.transform);
					m_buttonAdd[i].transform.Find("yellow").gameObject.SetActive(true);
					m_buttonAdd[i].transform.Find("text").GetComponent<TextMesh>().text="＋"+(i+1).ToString();
					m_buttonAdd[i].transform.position=new Vector3(-5.0f+i*1.25f,-4.0f,0.0f);
				}
			}
			if(m_sign[m_currentTest][1]=="－"){
				for(int i=0;i<5;i++){
					m_buttonAdd.Add(Instantiate(m_buttonPrefab));
					m_buttonAdd[i].name="＋";
					m_buttonAdd[i].transform.SetParent(m_parent.transform);
					m_buttonAdd[i].transform.Find("yellow").gameObject.SetActive(true);
					m_buttonAdd[i].transform.Find("text").GetComponent<TextMesh>().text="－"+(i+1).ToString();
					m_buttonAdd[i].transform.position=new Vector3(-5.0f+i*1.25f,-4.0f,0.0f);
				}
			}
		}else if(m_currentLevel==1){
			// The operand is the problem's middle number, so the player only picks the sign.
			if(m_sign[m_currentTest][0]=="＋"||m_sign[m_currentTest][0]=="－"){
				m_buttonAdd.Add(Instantiate(m_buttonPrefab));
				m_buttonAdd[0].name="＋";
				m_buttonAdd[0].transform.SetParent(m_parent.transform);
				m_buttonAdd[0].transform.Find("yellow").gameObject.SetActive(true);
				m_buttonAdd[0].transform.Find("text").GetComponent<TextMesh>().text="＋"+m_Num[m_currentTest][1].ToString();
				m_buttonAdd[0].transform.position=new Vector3(-5.0f,-4.0f,0.0f);
				m_buttonAdd.Add(Instantiate(m_buttonPrefab));
				m_buttonAdd[1].name="＋";
				m_buttonAdd[1].transform.SetParent(m_parent.transform);
				m_buttonAdd[1].transform.Find("yellow").gameObject.SetActive(true);
				m_buttonAdd[1].transform.Find("text").GetComponent<TextMesh>().text="－"+m_Num[m_currentTest][1].ToString();
				m_buttonAdd[1].transform.position=new Vector3(-3.75f,-4.0f,0.0f);
			}else{
				m_buttonDivision.Add(Instantiate(m_buttonPrefab));
				m_buttonDivision[0].name="×";
				m_buttonDivision[0].transform.SetParent(m_parent.transform);
				m_buttonDivision[0].transform.Find("green").gameObject.SetActive(true);
				m_buttonDivision[0].transform.Find("text").GetComponent<TextMesh>().text="×"+m_Num[m_currentTest][1].ToString();
				m_buttonDivision[0].transform.position=new Vector3(-5.0f,-2.75f,0.0f);
				m_buttonDivision.Add(Instantiate(m_buttonPrefab));
				m_buttonDivision[1].name="×";
				m_buttonDivision[1].transform.SetParent(m_parent.transform);
				m_buttonDivision[1].transform.Find("green").gameObject.SetActive(true);
				m_buttonDivision[1].transform.Find("text").GetComponent<TextMesh>().text="÷"+m_Num[m_currentTest][1].ToString();
				m_buttonDivision[1].transform.position=new Vector3(-3.75f,-2.75f,0.0f);
			}
		}
		
		
	}
	
	/// <summary>
	/// Even levels: every operation node shows its sign and operand, and the player types one end
	/// of the line on the digit pad. Level 2 and above add a second node built from the second sign
	/// and operand.
	/// </summary>
	private void SetScene0(){
		m_UFOPath.Add(m_line.transform.Find("1").gameObject);
		
		m_UFOPath.Add(Instantiate(m_showNumPrefab));
		m_UFOPath[1].transform.position=m_line.transform.Find("2").position;
		m_UFOPath[1].transform.SetParent(m_parent.transform);
		m_UFOPath[1].transform.Find("text").gameObject.SetActive(true);
		// Add and subtract nodes use the yellow backing and multiply and divide use the green one,
		// matching the button colours used on odd levels.
		if(m_sign[m_currentTest][0]=="＋"){
			m_UFOPath[1].transform.Find("yellow").gameObject.SetActive(true);
			m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text="＋"+m_Num[m_currentTest][1].ToString();
		}else if(m_sign[m_currentTest][0]=="－"){
			m_UFOPath[1].transform.Find("yellow").gameObject.SetActive(true);
			m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text="－"+m_Num[m_currentTest][1].ToString();
		}else if(m_sign[m_currentTest][0]=="×"){
			m_UFOPath[1].transform.Find("green").gameObject.SetActive(true);
			m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text="×"+m_Num[m_currentTest][1].ToString();
		}else if(m_sign[m_currentTest][0]=="÷"){
			m_UFOPath[1].transform.Find("green").gameObject.SetActive(true);
			m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text="÷"+m_Num[m_currentTest][1].ToString();
		}
		if(m_currentLevel>1){
			m_UFOPath.Add(Instantiate(m_showNumPrefab));
			m_UFOPath[2].transform.position=m_line.transform.Find("3").position;
			m_UFOPath[2].transform.SetParent(m_parent.transform);
			m_UFOPath[2].transform.Find("text").gameObject.SetActive(true);
			if(m_sign[m_currentTest][1]=="＋"){
				m_UFOPath[2].transform.Find("yellow").gameObject.SetActive(true);
				m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text="＋"+m_Num[m_currentTest][2].ToString();
			}else if(m_sign[m_currentTest][1]=="－"){
				m_UFOPath[2].transform.Find("yellow").gameObject.SetActive(true);
				m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text="－"+m_Num[m_currentTest][2].ToString();
			}else if(m_sign[m_currentTest][1]=="×"){
				m_UFOPath[2].transform.Find("green").gameObject.SetActive(true);
				m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text="×"+m_Num[m_currentTest][2].ToString();
			}else if(m_sign[m_currentTest][1]=="÷"){
				m_UFOPath[2].transform.Find("green").gameObject.SetActive(true);
				m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text="÷"+m_Num[m_currentTest][2].ToString();
			}
		}
		
		m_UFOPath.Add(m_line.transform.Find("4").gameObject);
		
		m_digitButton=Instantiate(m_digitButtonPrefab);
		m_digitButton.transform.SetParent(m_parent.transform);

		m_inputBox.Add(Instantiate(m_inputPrefab));
		m_inputBox[0].transform.SetParent(m_parent.transform);
		// For slot 1, the target is shown, the box sits on the start and the pad goes to the left.
		// Otherwise the start is shown, the box sits on the target and the pad goes lower right.
		// MouseDown later fills the empty slot's text.
		if(m_inputNum[m_currentTest]==1){
			m_inputBox[0].transform.position=m_line.transform.Find("1").position;
			m_line.transform.Find("4").Find("text").GetComponent<TextMesh>().text=m_Num[m_currentTest][m_Num[m_currentTest].Length-1].ToString();
			m_digitButton.transform.position=new Vector3(-5.5f,0.3f,0.0f);
		}else{
			m_inputBox[0].transform.position=m_line.transform.Find("4").position;
			m_line.transform.Find("1").Find("text").GetComponent<TextMesh>().text=m_Num[m_currentTest][0].ToString();
			m_digitButton.transform.position=new Vector3(5.5f,-2.7f,0.0f);
		}
		// The index marker starts under the tens column, which matches the first digit branch of
		// MouseDown.
		m_digitButton.transform.Find("index").position=new Vector3(m_inputBox[0].transform.Find("ten").position.x,m_digitButton.transform.Find("index").position.y,0.0f);
	}

}
