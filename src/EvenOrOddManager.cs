/*
 * Runs a parity exercise in which a count of blocks is shown (scattered on level 0, or as a number
 * bubble on higher levels) and the player picks the odd hook or the even hook. InitGameVariables
 * fills m_Num with seven numbers for the session, and BuildSectionUI lays out one test from
 * m_Num[m_currentTest] and records its parity in m_eAo. Choosing a hook starts a chain:
 * MoveRectMin stacks the blocks in two columns, MoveRectDown lowers the stack, Judge lifts the
 * last one or two blocks with the chosen hook, and Finish reports the result. m_duringAnimation
 * locks out input from the choice until NewTest rebuilds the next test.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Vectrosity;

public class EvenOrOddManager : SectionManager
{
	private GameObject m_parent;
	
	
	/// <summary>
	/// Hook index 0 is the odd target and indices 1 and 2 together form the even target; all three
	/// are children of m_parent, so NewTest destroys them with it.
	/// </summary>
	private GameObject[] m_gouzi= new GameObject[3];
	private GameObject m_downL;
	private GameObject m_downR;
	private GameObject m_tipUp;
	private GameObject m_paopao;
	/// <summary>
	/// Object touched on a tablet and waiting for its "up" event to commit the choice.
	/// </summary>
	private GameObject m_iosClickObj;	
	private int m_maxTest = 7;
	private int m_currentTest;
	/// <summary>
	/// Besides recording the answer, this flag decides whether a level-0 rebuild draws new
	/// scattered positions; after a failure or a redo the same layout is kept.
	/// </summary>
	private bool m_currentTestIsCorrect;
	private List<GameObject> m_rect = new List<GameObject>();
	/// <summary>
	/// Set on a choice and cleared only in NewTest, so every mouse event, including redo, is
	/// ignored while blocks and hooks are animating.
	/// </summary>
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	/// <summary>
	/// Holds the m_maxTest numbers for the session; each test shows m_Num[m_currentTest] blocks.
	/// </summary>
	private int[] m_Num;
	private float m_rectSize;
	/// <summary>
	/// While true, Update redraws each hook's rope toward its moving grabber.
	/// </summary>
	private bool m_MoveGouuZi;
	/// <summary>
	/// Twenty-one scatter slots for level 0 in three rows of seven, filled in InitGameVariables.
	/// </summary>
	private Vector3[] m_posList = new Vector3[21];
	/// <summary>
	/// Slot indices into m_posList, one distinct slot per block on level 0.
	/// </summary>
	private List<int> m_posIndex = new List<int>();
	private enum evenAndOdd{Even,Odd};
	private evenAndOdd m_eAo;

	#region Prefab
	private GameObject m_BKPrefab;
	private GameObject m_BKUpPrefab;
	private GameObject m_downLPrefab;
	private GameObject m_downRPrefab;
	private GameObject m_rectPrefab;
	private GameObject m_tipUpPrefab;
	private GameObject m_paopaoPrefab;
	private GameObject m_gouziPrefab;
	#endregion
	
	private VectorLine line;
	
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// A single two-point buffer reused for every line that drawBundleLines creates.
	/// </summary>
	Vector2[] linePoints = {Vector2.zero, Vector2.zero};
	// Use this for initialization
	void Start ()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI ();

	}
	
	// Update is called once per frame
	void Update ()
	{

		// Points each hook's "line" child at its "enter" child and stretches it by distance / 4.
		// For example, with "enter" straight below, q is (0,-1), rz is -90 and the rotation is 0;
		// a distance of 2 gives a y scale of 0.5.
		if(m_MoveGouuZi&&!p_blocked){
			for(int i = 0; i < 3; i ++){
				var q = m_gouzi[i].transform.Find("enter").position - m_gouzi[i].transform.Find("line").position;
				q.Normalize();
				float rz = (Mathf.Atan2(q.y, q.x) * 180 / Mathf.PI);
				m_gouzi[i].transform.Find("line").transform.rotation = Quaternion.Euler (0,0,rz+90);
				float dis = Vector3.Distance (m_gouzi[i].transform.Find("line").position , m_gouzi[i].transform.Find("enter").position);
				m_gouzi[i].transform.Find("line").localScale = new Vector3 (1f,Mathf.Abs (dis)/4f,1f);
            }
			
		}
	}
	/// <summary>
	/// Fonts are set on the prefabs before anything is instantiated, so every copy inherits them;
	/// each MeshRenderer gets the font's material so that the TextMesh draws its glyphs.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_BK_0");
		m_BKUpPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_BK_1");
		
		m_downLPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_L");
		m_downRPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_R");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_rect");
		m_tipUpPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_UP");

		GameObject JSText = m_tipUpPrefab.transform.Find ("JS").gameObject;
		JSText.GetComponent<TextMesh>().font = font;
		JSText.GetComponent<MeshRenderer>().material = font.material;

		GameObject OSText = m_tipUpPrefab.transform.Find ("OS").gameObject;
		OSText.GetComponent<TextMesh>().font = font;
		OSText.GetComponent<MeshRenderer>().material = font.material;
		
		m_paopaoPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_paopao");
		GameObject paopaoText = m_paopaoPrefab.transform.Find ("text").gameObject;
		paopaoText.GetComponent<TextMesh>().font = font;
		paopaoText.GetComponent<MeshRenderer>().material = font.material;
		m_gouziPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_gouzi");

	}
	
	protected override void InitGameVariables()
	{
		
		//0是全局整数
		//1是个位整数
		//2是十倍整数
		//3是对应个位的十倍整数
		//4是公共个位整数
		m_currentLevel = GameController.Instance.currentLevel;
		m_currentTestIsCorrect = true;
		// Each level has its own rule for the seven numbers. Level 0 picks 1 to 20 and level 1
		// picks 1 to 9. Level 2 alternates a digit with ten times that digit, e.g. 4, 40, 7, 70.
		m_Num = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			if(m_currentLevel ==0){
				m_Num[i] = UnityEngine.Random.Range (1,21);
			}else if(m_currentLevel ==1){
				m_Num[i] = UnityEngine.Random.Range (1,10);
			}else if(m_currentLevel ==2){
				if(i==0){
					m_Num[i] = UnityEngine.Random.Range (1,10);
				}else{
					if(m_Num[i-1]>9){
						m_Num[i] = UnityEngine.Random.Range (1,10);
					}else{
						m_Num[i] = m_Num[i-1]*10;
					}
					
				}
			
			}else if(m_currentLevel ==3){
				if(i%3==0){
					if(i>0){
						m_Num[i] =m_Num[0] +  i/3;
					}else{
						m_Num[i] =UnityEngine.Random.Range (1,7);
					}
				}else{
					// Level 3 uses groups of three. Index 0 is a base of 1 to 6, and indices 3 and
					// 6 are the base plus 1 and plus 2. The other indices add a random tens digit
					// to the group's base m_Num[i/3*3], e.g. base 3 gives 3, 53, 83, 4, 24, 64, 5.
					m_Num[i] = UnityEngine.Random.Range (1,10)*10 +  m_Num[i/3*3];
				}
			}else if(m_currentLevel ==4){

				// Level 4 restarts with a digit at indices 0, 3 and 6. After a value of 10 or
				// less, the next value puts a random tens digit in front of it; after a larger
				// value, the old units digit becomes the tens digit. For example, 3, then 53, then
				// 37.
				if(i%3==0){
					m_Num[i] = UnityEngine.Random.Range (1,10);
				}else{
					if(m_Num[i-1]>10){
						m_Num[i] = m_Num[i-1]%10 * 10 + UnityEngine.Random.Range (1,10);
					}else{
						m_Num[i] = UnityEngine.Random.Range (1,10) *10+ m_Num[i-1];
					}
				}
			}
							
			// Stepping i back redraws a value that equals its neighbour, so no two consecutive
			// tests show the same number.
			if(i>0 && m_Num[i] == m_Num[i-1]){
				i--;
			}
		}
		
		
		
		m_currentTest = 0;

		// Columns run from x -4.5 to 4.5 in steps of 1.5; indices 0-6, 7-13 and 14-20 take rows at
		// y 1.2, -0.3 and -1.8.
		for (int i = 0; i < 21; i++) {
			if(i<7){
				m_posList[i] = new Vector3(-4.5f+i*1.5f,1.2f);
			}else if(i>=7&&i<14){
				m_posList[i] = new Vector3(-4.5f+(i-7)*1.5f,-0.3f);
			}else{
				m_posList[i] = new Vector3(-4.5f+(i-14)*1.5f,-1.8f);
			}
		}
		m_rectSize = m_rectPrefab.GetComponent<Renderer>().bounds.size.x;

		// Swaps the sprite on the scene's existing Background object rather than creating a new
		// one.
		GameObject m_BK = GameObject.Find ("Background");
		m_BK.GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
		GameObject m_BKUp =  Instantiate (m_BKUpPrefab);
		m_BKUp.transform.position = new Vector3 (0,5.6f);
	}
	
	protected override void BuildSectionUI() {

		// Everything that is rebuilt per test is parented here so that NewTest can destroy it in
		// one call.
		m_parent = new GameObject("parent");

		//if gameObject don't exit,create it
		if(!m_tipUp){
			m_tipUp = Instantiate (m_tipUpPrefab);
			m_tipUp.transform.position = new Vector3 (0,4.8f);
			
			m_downL = Instantiate (m_downLPrefab);
			m_downL.transform.position = new Vector3 (-8f+m_downL.GetComponent<Renderer>().bounds.size.x,-6f);
			
			m_downR = Instantiate (m_downRPrefab);
			m_downR.transform.position = new Vector3 (m_downL.transform.position.x+m_rectSize*2f,-6);
		}
		//控制左侧白色柱子的形状
		
		if(m_Num[m_currentTest]<3){
			// Smaller counts get a taller white pillar: below 3 the y scale is 3, below 5 it is 2,
			// below 7 it is 1, and otherwise the pillar is flattened to 0.
			m_downL.transform.Find("M").localScale = new Vector3(1.01f,3,1);
		}else if(m_Num[m_currentTest]<5){
			m_downL.transform.Find("M").localScale = new Vector3(1.01f,2,1);
		}else if(m_Num[m_currentTest]<7){
			m_downL.transform.Find("M").localScale = new Vector3(1.01f,1,1);
		}else{
			m_downL.transform.Find("M").localScale = new Vector3(1.01f,0,1);
		}
		
		//控制钩子的形状
		
		for(int i=0;i<3;i++){
			m_gouzi[i] = Instantiate (m_gouziPrefab);
			m_gouzi[i].transform.SetParent (m_parent.transform);
		}
		m_gouzi[0].transform.position = new Vector3(-2.7f,4.15f);
		m_gouzi[0].name = "odd";
		// The even collider is 3 wide, offset 0.725 from x 1.9, so it spans about 1.1 to 4.1 and
		// covers the third hook at 3.35, which has no collider of its own.
		m_gouzi[0].AddComponent<BoxCollider2D> ().size = new Vector2 (1.5f,2f);
		m_gouzi[0].GetComponent<BoxCollider2D> ().offset = new Vector2 (0,-0.75f);
		m_gouzi[0].AddComponent <OnMouseAction>();
		
		m_gouzi[1].transform.position = new Vector3(1.9f,4.15f);
		m_gouzi[1].name = "even";
		m_gouzi[1].AddComponent<BoxCollider2D> ().size = new Vector2 (3f,2f);
		m_gouzi[1].GetComponent<BoxCollider2D> ().offset = new Vector2 (0.725f,-0.75f);
		m_gouzi[1].AddComponent <OnMouseAction>();
		
		m_gouzi[2].transform.position = new Vector3(3.35f,4.15f);
		
		//生成小方块
		if(m_currentTestIsCorrect){
			if(m_currentLevel==0){
				// Draws a random slot for each block and, when it repeats an earlier slot, removes
				// it and retries that block, so every block gets a distinct slot.
				m_posIndex.Clear ();
				for (int i = 0; i < m_Num[m_currentTest]; i++) {
					int m = UnityEngine.Random.Range (0,21);
					m_posIndex.Add(m);
					for (int j = 0; j < i; j++) {
						if(m_posIndex[i] == m_posIndex[j]){
							m_posIndex.Remove (m_posIndex[i]);
							i--;
						}
					}
				}
			}
		}
		for (int i = 0; i < m_Num[m_currentTest]; i++) {
			m_rect.Add (Instantiate (m_rectPrefab));
			m_rect[i].transform.SetParent (m_parent.transform);
			if(m_currentLevel==0){
				m_rect[i].transform.position =m_posList[m_posIndex[i]];
			}else if(m_currentLevel>0){
				// Even indices fill the left column and odd indices fill the right, with i/2
				// giving the row; for example, blocks 2 and 3 share the row at -2.37 + m_rectSize.
				if(i%2==0){
					m_rect[i].transform.position = new Vector3(m_downL.transform.position.x+m_rectSize/2,-2.37f+i/2*m_rectSize);
				}else{
					m_rect[i].transform.position = new Vector3(m_downL.transform.position.x+m_rectSize/2+m_rectSize,-2.37f+i/2*m_rectSize);
				}
				// On levels above 0 the blocks stay hidden until a choice is made, and only the
				// number bubble shows the count.
				m_rect[i].SetActive (false);
			}
		}
		if(m_currentLevel>0){
			m_paopao = Instantiate (m_paopaoPrefab);
			m_paopao.transform.position = new Vector3(m_downL.transform.position.x+m_rectSize,0.5f);
			m_paopao.transform.SetParent (m_parent.transform);
			m_paopao.transform.Find ("text").GetComponent<TextMesh>().text = m_Num[m_currentTest]+"";
		}
		
		//计算数字奇偶型
		m_eAo = m_Num[m_currentTest]%2==0?evenAndOdd.Even:evenAndOdd.Odd;
		p_player.transform.position = new Vector3 (-9f,-1.45f,0);
		p_player.transform.localScale = new Vector3 (0.6f,0.6f,1f);
	
		ChangeiOSConfirmButton(false);
	}
	
	/// <summary>
	/// On tablets a "down" event highlights the touched hook and "up" commits it; elsewhere
	/// hovering highlights and "down" commits straight away.
	/// </summary>
	override protected void MouseActions(GameObject sender, string eventString)
	{
		if(m_duringAnimation) return;
		base.MouseActions(sender, eventString);
		if(p_blocked)
			return;
		if(sender == p_redo) {
			if(eventString == "down") {
				RedoCurrentTest();
			}
		}
		

		// Status-bar buttons are handled by the base class and never reach the hook logic.
		if(sender.transform.parent == p_statusBar.transform) {
			return;
		}
		if(p_blocked)
			return;
		
		if (ResourceManager.Instance.isTablet) {
			if(sender != p_iOSConfirmButton) {
				if(eventString == "down") {
					if(m_iosClickObj) {
						MouseExit(m_iosClickObj);
					}
					m_iosClickObj = sender;
					MouseEnter(sender);
				}
				if(eventString == "exit") {
					if(m_iosClickObj)
					if(sender == m_iosClickObj) {
						MouseExit(m_iosClickObj);
						m_iosClickObj = null;
					}
				}
				if(eventString == "up") {
					if(m_iosClickObj) {
						MouseEnter(m_iosClickObj);
						MouseDown(m_iosClickObj);
						m_iosClickObj = null;
					}
				}
			}
		}else{
			if(eventString == "enter") {
				MouseEnter(sender);
			}
			if(eventString == "exit") {
				MouseExit(sender);
			}
			if(eventString == "down") {
				MouseEnter(sender);
				MouseDown(sender);
			}
		}
	}
	
	/// <summary>
	/// Hides the normal sprite of the chosen hook or hooks, then starts the animation chain that
	/// ends in Finish.
	/// </summary>
	void MouseDown(GameObject sender){
		m_duringAnimation = true;

		if(sender.name=="even"&&m_eAo==evenAndOdd.Even||
		   sender.name=="odd"&&m_eAo==evenAndOdd.Odd){
			m_currentTestIsCorrect = true;
		}else{
			m_currentTestIsCorrect = false;
		}
		
		if(sender.name=="even"){
			// Both even hooks change together because they act as one target.
			m_gouzi[1].transform.Find ("1").gameObject.SetActive (false);
			m_gouzi[2].transform.Find ("1").gameObject.SetActive (false);
		}else{
			m_gouzi[0].transform.Find ("1").gameObject.SetActive (false);
		}
	    
		if(m_currentLevel==0){
			MoveRectMin ();
		}else{
			// On levels above 0 the bubble gives way to the hidden blocks, which then animate from
			// their stacked spots.
			m_paopao.SetActive (false);
			for (int i = 0; i < m_rect.Count; i++) {
				m_rect[i].SetActive (true);
			}
			MoveRectMin ();
		}
	}
	void MouseEnter(GameObject sender){
		if(sender.name=="even"){
			m_gouzi[1].transform.Find ("2").gameObject.SetActive (true);
			m_gouzi[1].transform.Find ("enter").gameObject.SetActive (true);
			
			m_gouzi[2].transform.Find ("2").gameObject.SetActive (true);
			m_gouzi[2].transform.Find ("enter").gameObject.SetActive (true);
		}else{
			m_gouzi[0].transform.Find ("2").gameObject.SetActive (true);
			m_gouzi[0].transform.Find ("enter").gameObject.SetActive (true);
		}
	}
	void MouseExit(GameObject sender){
		if(sender.name=="even"){
			m_gouzi[1].transform.Find ("2").gameObject.SetActive (false);
			m_gouzi[1].transform.Find ("enter").gameObject.SetActive (false);
			
			m_gouzi[2].transform.Find ("2").gameObject.SetActive (false);
			m_gouzi[2].transform.Find ("enter").gameObject.SetActive (false);
		}else{
			m_gouzi[0].transform.Find ("2").gameObject.SetActive (false);
			m_gouzi[0].transform.Find ("enter").gameObject.SetActive (false);
		}
	}
	
	protected override void NewTest()
	{
		// Destroying m_parent removes the hooks, the blocks and the bubble; clearing m_rect keeps
		// BuildSectionUI from indexing into destroyed objects.
		Destroy (m_parent);
		m_rect.Clear ();
		BuildSectionUI ();
		m_duringAnimation = false;
	}
	
	private void RedoCurrentTest()
	{
		// Marking the test as incorrect makes the rebuild keep the current level-0 layout instead
		// of reshuffling it.
		m_currentTestIsCorrect = false;

		NewTest();
	}
	
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	private void Finish()
	{
		p_player.SetActive (true);
		if(m_currentTestIsCorrect){
			// Only a correct answer advances the test, so the score is the number of tests solved
			// over 7, e.g. 3/7 after the third success.
			m_currentTest ++;
			float score = (float)m_currentTest/(float)m_maxTest;
		
			base.UpdatePlayerOnSuccess();
		
			base.UpdateStatusBarOnSuccess(score);
		}else{		
			UpdatePlayerOnFailure();		
			base.UpdateStatusBarOnFailure();
		}
	}
	
	private void MoveRectMin(){

		for (int i = 0; i < m_rect.Count; i++) {
			var tt = Vector3.zero;
			if(i%2==0){
				tt = new Vector3(m_downL.transform.position.x+m_rectSize/2,-2.37f+i/2*m_rectSize);
			}else{
				tt = new Vector3(m_downL.transform.position.x+m_rectSize/2+m_rectSize,-2.37f+i/2*m_rectSize);
			}
			// Each block glides in one second to its two-column stack position.
			iTween.MoveTo (m_rect[i],iTween.Hash("x",tt.x,"y",tt.y,"easeType","linear","time",1));
		}
		// This tween has no target values and only serves as a 1.1-second timer on the manager
		// that calls MoveRectDown once the blocks have landed.
		iTween.MoveTo (gameObject,iTween.Hash("time",1.1f,"oncomplete","MoveRectDown","onCompleteTarget",gameObject));
	}

	private void MoveRectDown(){
		// m is the number of rows, the count divided by 2 and rounded up. The stack then shifts
		// down by m rows so that its top row ends at -2.37; for 5 blocks, m is 3, block 4 sits at
		// -2.37 and block 0 at -2.37 - 2 * m_rectSize.
		int m = m_rect.Count%2 ==0?m_rect.Count/2:m_rect.Count/2+1;
		for (int i = 0; i < m_rect.Count; i++) {
			var tt = Vector3.zero;
			if(i%2==0){
				tt = new Vector3(m_downL.transform.position.x+m_rectSize/2,-2.37f-(m)*m_rectSize+(i/2+1)*m_rectSize);
			}else{
				tt = new Vector3(m_downL.transform.position.x+m_rectSize/2+m_rectSize,-2.37f-(m)*m_rectSize+(i/2+1)*m_rectSize);
			}
			iTween.MoveTo (m_rect[i],iTween.Hash("x",tt.x,"y",tt.y,"easeType","linear","time",1));
		}
		iTween.MoveTo (gameObject,iTween.Hash("time",1.1f,"oncomplete","Judge","onCompleteTarget",gameObject));
	}
	
	IEnumerator Judge(){
		m_MoveGouuZi = true;
		// This branch runs whenever the player picked "even", whether that was right (an even
		// count) or wrong (an odd count).
		if((m_eAo==evenAndOdd.Even&&m_currentTestIsCorrect)||m_eAo==evenAndOdd.Odd&&!m_currentTestIsCorrect){
			if(!m_currentTestIsCorrect){
				// On failure the beacon is placed just right of the last block's edge.
				p_beaconMiddle.transform.position = new Vector3(m_rect[m_rect.Count-1].transform.position.x+m_rectSize/2+0.5f,0,0);
			}
			m_gouzi[1].transform.Find ("enter").Find ("enter").gameObject.SetActive (true);
			m_gouzi[1].transform.Find ("enter").GetComponent<SpriteRenderer>().enabled = false;
			
			m_gouzi[2].transform.Find ("enter").Find ("enter").gameObject.SetActive (true);
			m_gouzi[2].transform.Find ("enter").GetComponent<SpriteRenderer>().enabled = false;
			
			// With an even count the two hooks lift the full top row, blocks Count-2 and Count-1;
			// with an odd count they lift Count-1 and Count-2. Math.Max keeps the index at 0 for a
			// single block, so both hooks then target block 0.
			iTween.MoveTo(m_gouzi[1].transform.Find ("enter").gameObject,iTween.Hash("x",m_rect[m_rect.Count-(m_currentTestIsCorrect?2:1)].transform.position.x,"y",m_rect[m_rect.Count-(m_currentTestIsCorrect?2:1)].transform.position.y+2.5f,"easeType","linear","time",1));
			iTween.MoveTo(m_gouzi[2].transform.Find ("enter").gameObject,iTween.Hash("x",m_rect[Math.Max(0,m_rect.Count-(m_currentTestIsCorrect?1:2))].transform.position.x,"y",m_rect[Math.Max(0,m_rect.Count-(m_currentTestIsCorrect?1:2))].transform.position.y+2.5f,"easeType","linear","time",1));
			
			yield return new WaitForSeconds(1.1f);
			// Reparenting the grabbed blocks to the grabbers makes them ride back up with them.
			m_rect[m_rect.Count-(m_currentTestIsCorrect?2:1)].transform.SetParent (m_gouzi[1].transform.Find ("enter"));
			m_rect[Math.Max(0,m_rect.Count-(m_currentTestIsCorrect?1:2))].transform.SetParent (m_gouzi[2].transform.Find ("enter"));
			
			iTween.MoveTo(m_gouzi[1].transform.Find ("enter").gameObject,iTween.Hash("x",m_gouzi[1].transform.position.x,"y",m_gouzi[1].transform.position.y,"easeType","linear","time",1));
			iTween.MoveTo(m_gouzi[2].transform.Find ("enter").gameObject,iTween.Hash("x",m_gouzi[2].transform.position.x,"y",m_gouzi[2].transform.position.y,"easeType","linear","time",1));
			
		}else{
			if(!m_currentTestIsCorrect){
				p_beaconMiddle.transform.position = new Vector3(m_rect[m_rect.Count-1].transform.position.x+m_rectSize/2-0.5f,0,0);
			}
			m_gouzi[0].transform.Find ("enter").Find ("enter").gameObject.SetActive (true);
			m_gouzi[0].transform.Find ("enter").GetComponent<SpriteRenderer>().enabled = false;
			
			// The odd hook grabs the lone top block (Count-1) for an odd count, and the left block
			// of the full top row (Count-2) for an even count.
			iTween.MoveTo(m_gouzi[0].transform.Find ("enter").gameObject,iTween.Hash("x",m_rect[m_rect.Count-(m_Num[m_currentTest]%2==0?2:1)].transform.position.x,"y",m_rect[m_rect.Count-(m_Num[m_currentTest]%2==0?2:1)].transform.position.y+2.5f,"easeType","linear","time",1));
			
			yield return new WaitForSeconds(1.1f);
			
			m_rect[m_rect.Count-(m_Num[m_currentTest]%2==0?2:1)].transform.SetParent (m_gouzi[0].transform.Find ("enter"));
			
			iTween.MoveTo(m_gouzi[0].transform.Find ("enter").gameObject,iTween.Hash("x",m_gouzi[0].transform.position.x,"y",m_gouzi[0].transform.position.y,"easeType","linear","time",1));
		}
		// Waits for the return tween before the ropes stop updating and the result is reported.
		yield return new WaitForSeconds(1.1f);
		m_MoveGouuZi = false;
		Finish();
	}
	
	/// <summary>
	/// Draws a black line from 0.76 above each object to a point left of t2, set 0.65 back for
	/// fewer than 10 objects and 1.3 back otherwise.
	/// </summary>
	private void drawBundleLines(List<GameObject> t1, Vector3 t2){
		
		for(int i=0; i<ListLines.Count;i++)
			VectorLine.Destroy(ListLines);
		ListLines.Clear();
		

		for (int i = 0; i < t1.Count; i++) {
			linePoints[0] = new Vector2(t1[i].transform.position.x,t1[i].transform.position.y+0.76f);
			
			if(t1.Count<10){
				linePoints[1]= new Vector2(t2.x-0.65f,t2.y);
			}else{
				linePoints[1]= new Vector2(t2.x-1.3f,t2.y);
			}
			line = new VectorLine ("Line", linePoints, base.p_defaultMaterial, 0.025f);
			line.SetColor(Color.black);
			line.Draw();
			ListLines.Add (line);
		}
		// Puts the Vectrosity canvas in world space at sorting order 4, changing it only when the
		// order is not already 4.
		if(GameObject.Find ("VectorCanvas")){
			if(GameObject.Find ("VectorCanvas").GetComponent<Canvas>().sortingOrder!=4){		
				GameObject m_Canvas = GameObject.Find ("VectorCanvas");
				m_Canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
				m_Canvas.GetComponent<Canvas>().sortingOrder = 4;
			}
		}
	}
}
