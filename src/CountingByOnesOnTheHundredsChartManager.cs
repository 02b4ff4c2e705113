/*
 * Runs a hundreds-chart addition exercise in Unity: for each of six problems it shows "a + b", the
 * player picks the cell holding the sum, and a coroutine animates counting on by ones from cell a
 * before judging the pick. The problem pairs are drawn once at start and are indexed by
 * m_currentTest. Each new or redone problem tears down every scene object and rebuilds it from the
 * loaded prefabs. Pointer input goes through MouseActions, which routes tablets to
 * iOSMouseActions, and a click or tap starts SubmitAnswer. SubmitAnswer ends in PassTrouble or
 * Failing, which both call Finish to update the player and progress bar.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class CountingByOnesOnTheHundredsChartManager : SectionManager
{
	private GameObject m_bj;
	private GameObject m_cube;
	private GameObject m_wire;
	private GameObject m_flag;
	private GameObject m_thunder;
	private GameObject m_border;
	private GameObject m_table;
	private GameObject m_text;
	private List<GameObject> m_listcube=new List<GameObject>();
	private List<GameObject> m_listtext=new List<GameObject>();
	private List<GameObject> m_listtext1=new List<GameObject>();
	/// <summary>
	/// Holds two entries per problem: the first addend at index 2k and the second at 2k+1 for
	/// problem k.
	/// </summary>
	private List<int> m_listtopic=new List<int>();
	private float m_cubeW;
	private float m_cubeH;
	private GameObject m_obj;
	private GameObject m_obj2;
	private GameObject m_enter;
	private int m_currentTest;
	private int m_maxTest=6;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores all input, so only one answer animation runs at a time.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	private GameObject m_bjPrefabs;
	private GameObject m_cubePrefabs;
	private GameObject m_wirePrefabs;
	private GameObject m_flagPrefabs;
	private GameObject m_thunderPrefabs;
	private GameObject m_borderPrefabs;
	private GameObject m_tablePrefabs;
	private GameObject m_textPrefabs;
	
	/// <summary>
	/// InitAllfont must run before BuildSectionUI, because the text template and every label cloned
	/// from it copy the font from the prefab.
	/// </summary>
	void Start () {

		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest=0;
		InitAllfont();
		BuildSectionUI();
	}
	
	void Update () {
	}

	protected override void LoadAssetBundle(){
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section3_bj");
		m_cubePrefabs = p_assetBundle.LoadAsset<GameObject>("section3_cube");
		m_wirePrefabs = p_assetBundle.LoadAsset<GameObject>("section3_wire");
		m_flagPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_flag");
		m_thunderPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_thunder");
		m_borderPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_border");
		m_tablePrefabs = p_assetBundle.LoadAsset<GameObject>("section3_table");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_text");
	}

	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		// Draws all six problem pairs up front, so a redo or rebuild shows the same pair for the
		// same m_currentTest.
		for(int i=0;i<m_maxTest;i++){
			InitTopicnumber();
		}

	}

	private void InitTopicnumber(){                  //two number of topic 
		// Random.Range with ints excludes the upper bound, so the first addend is 1 to 90 and the
		// second is 1 to 10, and the sum never passes 100.
		int num1=UnityEngine.Random.Range(1,91);
		int num2=UnityEngine.Random.Range(1,11);
		m_listtopic.Add(num1);
		m_listtopic.Add(num2);
	}
	private void InitCube(){
		// Lays the cells out row by row from the border's top-left corner with a 0.2 inset; for
		// example i=23 lands in column 3, row 2, and is labelled 24.
		for(int i=0;i<100;i++){
			GameObject cube=GameObject.Instantiate(m_cube);
			cube.transform.position=new Vector2(m_border.transform.position.x+m_cubeW/2+0.2f+m_cubeW*(i%10),
			                                    m_border.transform.position.y-0.2f-m_cubeH/2-m_cubeH*(i/10));
			// The "CC" prefix is what the input handlers check to recognise a chart cell, and
			// child 6 holds the number that SubmitAnswer parses as the answer.
			cube.name="CC"+(i+1)+"";
			cube.transform.GetChild(6).GetComponent<TextMesh>().text=(i+1)+"";
			cube.transform.parent=m_border.transform;
			m_listcube.Add(cube);
		}
	}

	private void InitTopic(){
		for(int i=0;i<4;i++){
			GameObject tt=GameObject.Instantiate(m_text);
			tt.transform.position=new Vector2(-2+i,4.8f);
			m_listtext.Add(tt);
		}
		// Shows "a + b" for the current problem; the "=" is hidden until the counting animation
		// has finished.
		m_listtext[0].GetComponent<TextMesh>().text=m_listtopic[m_currentTest*2]+"";
		m_listtext[1].GetComponent<TextMesh>().text="+";
		m_listtext[2].GetComponent<TextMesh>().text=m_listtopic[m_currentTest*2+1]+"";
		m_listtext[3].GetComponent<TextMesh>().text="=";
		m_listtext[3].GetComponent<MeshRenderer>().enabled=false;
	}

	protected override void BuildSectionUI(){
		p_player.transform.position=new Vector2(-9,-3.8f);
		// The background, cube, thunder and text objects are created off screen at (100,100) and
		// serve as templates or sprite sources rather than visible pieces.
		m_bj=Instantiate(m_bjPrefabs,new Vector2(100,100),Quaternion.identity);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_bj.GetComponent<SpriteRenderer>().sprite;
		m_cube=Instantiate(m_cubePrefabs,new Vector2(100,100),Quaternion.identity);
		m_wire=Instantiate(m_wirePrefabs,new Vector2(-4.94f,2.83f),Quaternion.identity);
		m_flag=Instantiate(m_flagPrefabs,new Vector2(-3.97f,2.23f),Quaternion.identity);
		m_thunder=Instantiate(m_thunderPrefabs,new Vector2(100,100),Quaternion.identity);
		m_border=Instantiate(m_borderPrefabs,new Vector2(0.22f,3.86f),Quaternion.identity);
		m_table=Instantiate(m_tablePrefabs,new Vector2(-4.65f,-2.48f),Quaternion.identity);
		m_text=Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.identity);

		// The cell size is measured from child 0's sprite bounds and must be known before InitCube
		// places the grid.
		m_cubeW=m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
		m_cubeH=m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y;
		InitCube();
		InitTopic();
	}



	private void RedoCurrentTest(){
		m_currentTestIsCorrect=false;
		NewTest();
	}

	/// <summary>
	/// Tablets need two steps: "down" highlights a cell and remembers it in m_obj2, and only an
	/// "up" on that same cell submits it.
	/// </summary>
	private void iOSMouseActions(GameObject sender,string eventString){
		if(sender!=p_iOSConfirmButton){
			m_obj=sender;
		}
		string name=sender.name.Substring(0,2);
		if(name=="CC"){
			if(eventString=="down"){
				m_enter=sender;
				m_obj=sender;
				m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				m_obj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled=true;
				m_obj2=m_obj;
			}
			if(eventString=="up" &&sender==m_obj2){
				m_duringAnimation=true;
				m_obj2=sender;
				m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				m_obj2.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled=true;
				StartCoroutine(SubmitAnswer(m_obj2));
			}
			// Leaving the remembered cell clears every highlight and m_obj2, so a later "up" on it
			// no longer submits.
			if(eventString=="exit" && sender==m_obj2){
				m_enter=null;
				for(int i=0;i<m_listcube.Count;i++){
					// Hides every child sprite except the last, then shows child 0 again, so each
					// cell returns to its plain look.
					for(int j=0;j<m_listcube[i].transform.childCount-1;j++){
						m_listcube[i].transform.GetChild(j).GetComponent<SpriteRenderer>().enabled=false;
					}
					m_listcube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
				}
				m_obj2=null;
			}
		}
	}

	protected override void MouseActions(GameObject sender,string eventString){
		if(m_duringAnimation){
			return ;
		}
		base.MouseActions(sender,eventString);

		if(p_blocked){
			return ;
		}

		if(sender==p_redo && eventString=="down"){
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}

		// Presses on status-bar buttons stop here so they are never read as chart cells.
		if(sender.transform.parent==p_statusBar.transform){
			return;
		}
		if(ResourceManager.Instance.isTablet){
			iOSMouseActions(sender,eventString);
			return;
		}

		string name=sender.name.Substring(0,2);
		if(name=="CC"){
			// On desktop, hovering highlights a cell with the sprite for the current level (child
			// level+1), and a press submits it at once.
			if(eventString=="enter"){
				m_obj=sender;
				m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				m_obj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled=true;
				m_obj2=m_obj;
			}
			if(eventString=="down"){
				m_duringAnimation=true;
				m_obj2=sender;
				m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				m_obj2.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled=true;
				StartCoroutine(SubmitAnswer(m_obj2));
			}
			if(eventString=="exit"){
				for(int i=0;i<m_listcube.Count;i++){
					for(int j=0;j<m_listcube[i].transform.childCount-1;j++){
						m_listcube[i].transform.GetChild(j).GetComponent<SpriteRenderer>().enabled=false;
					}
					m_listcube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
				}
			}
		}
	}

	private IEnumerator SubmitAnswer(GameObject gameobj){
		// Parses the picked cell's label and computes the expected sum before any animation runs.
		int tem=int.Parse(gameobj.transform.GetChild(6).GetComponent<TextMesh>().text);
		int num=m_listtopic[m_currentTest*2]+m_listtopic[m_currentTest*2+1];
		yield return new WaitForSeconds(0.1f);
		GameObject text=GameObject.Instantiate(m_text);
		text.transform.GetComponent<TextMesh>().text=m_listtopic[m_currentTest*2]+"";
		text.transform.position=m_listtext[0].transform.position;
		m_listtext1.Add(text);
		// Drops a copy of the first addend one unit, then flies it onto its own cell; the waits of
		// 0.3 and 1.05 seconds let each tween end before the next step.
		iTween.MoveTo(text,iTween.Hash(
			"y",text.transform.position.y-1.0f,
			"time",0.3f,
			"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(text,iTween.Hash(
			"x",m_listcube[m_listtopic[m_currentTest*2]-1].transform.GetChild(6).position.x,
			"y",m_listcube[m_listtopic[m_currentTest*2]-1].transform.GetChild(6).position.y,
			"time",1f,
			"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(1.05f);
		text.transform.position=new Vector2(100,100);

		m_listcube[m_listtopic[m_currentTest*2]-1].transform.GetChild(m_currentLevel + 1).GetComponent<SpriteRenderer>().enabled=true;
		yield return new WaitForSeconds(0.1f);
		// Counts on one cell per step from the first addend; for 37 + 5 the highlight moves
		// through indices 37 to 41, which are cells 38 to 42.
		for(int i=0;i<m_listtopic[m_currentTest*2+1];i++){
			m_listcube[m_listtopic[m_currentTest*2]-1].transform.GetChild(m_currentLevel + 1).GetComponent<SpriteRenderer>().enabled=false;
			m_listcube[m_listtopic[m_currentTest*2]-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
			m_listcube[m_listtopic[m_currentTest*2]+i].transform.GetChild(m_currentLevel + 1).GetComponent<SpriteRenderer>().enabled=true;
			m_listcube[m_listtopic[m_currentTest*2]+i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
			yield return new WaitForSeconds(0.2f);
			m_listcube[m_listtopic[m_currentTest*2]+i].transform.GetChild(m_currentLevel + 1).GetComponent<SpriteRenderer>().enabled=false;
			// Each step leaves the visited cell highlighted and reasserts the highlight on the
			// picked cell.
			m_listcube[m_listtopic[m_currentTest*2]+i].transform.GetChild(m_currentLevel + 1).GetComponent<SpriteRenderer>().enabled=true;
			gameobj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled=true;
			yield return new WaitForSeconds(0.2f);
		}
		yield return new WaitForSeconds((m_listtopic[m_currentTest*2+1]-1)*0.2f+0.1f);
		m_listtext[3].GetComponent<MeshRenderer>().enabled=true;
		// Turns off every cell collider once the count is shown so no second answer can be picked;
		// the rebuild in NewTest brings fresh colliders.
		for(int i=0;i<m_listcube.Count;i++){
			m_listcube[i].GetComponent<BoxCollider2D>().enabled=false;
		}

		// For a correct pick, a copy of the picked label moves to the right of "=" and the flag
		// flies onto the cell.
		if(tem==num){                      //get the correct answer
			GameObject text1=GameObject.Instantiate(m_text);
			text1.transform.position=gameobj.transform.GetChild(6).transform.position;
			text1.GetComponent<TextMesh>().text=gameobj.transform.GetChild(6).GetComponent<TextMesh>().text;
			m_listtext1.Add(text1);
			iTween.MoveTo(text1,iTween.Hash(
				"x",m_listtext[3].transform.position.x+1.0f,
				"y",m_listtext[3].transform.position.y,
				"time",1f,
				"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds(1.05f);
			iTween.MoveTo(m_flag,iTween.Hash(
				"x",gameobj.transform.position.x,
				"y",gameobj.transform.position.y,
				"time",1.2f,
				"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds(1.25f);
			PassTrouble();
		}else{                             //get the wrong answer
			m_thunder.transform.position=gameobj.transform.position;
			yield return new WaitForSeconds(0.2f);
			m_thunder.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
			m_thunder.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
			yield return new WaitForSeconds(0.25f);
			// Parenting the thunder to the cell makes it fall together with the cell.
			m_thunder.transform.parent=gameobj.transform;
			// Raises every sprite of the cell by 6 sorting steps and pins the label to order 12
			// after removing its SetSortingOrder component, so the falling cell draws above the
			// grid.
			for(int i=0;i<gameobj.transform.childCount;i++){
				if(gameobj.transform.GetChild(i).GetComponent<SpriteRenderer>()!=null){
					gameobj.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder=gameobj.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder+6;
				}
				if(gameobj.transform.GetChild(i).GetComponent<SetSortingOrder>()!=null){
					Destroy(gameobj.transform.GetChild(i).GetComponent<SetSortingOrder>());
					gameobj.transform.GetChild(i).GetComponent<Renderer>().sortingOrder=12;
				}
			}
			m_thunder.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder=m_thunder.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder+6;
			yield return new WaitForSeconds(0.1f);
			iTween.MoveTo(gameobj,iTween.Hash(
				"y",-4.78f,
				"time",1f,
				"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds(1f);
			p_beaconMiddle.transform.position = new Vector2(gameobj.transform.position.x-m_cubeW/2,0);
			GameObject text2=GameObject.Instantiate(m_text);
			text2.transform.position=new Vector2(m_listtext[3].transform.position.x+1.0f,
			                                     m_listtext[3].transform.position.y);
			// After a wrong pick, the correct sum is written to the right of "=" so the player
			// sees the answer.
			text2.GetComponent<TextMesh>().text=num+"";
			m_listtext1.Add(text2);
			yield return new WaitForSeconds(0.3f);
			Failing();
		}
	}

	private void PassTrouble(){
		m_duringAnimation=true;
		m_currentTestIsCorrect=true;
		Finish();
	}
	
	private void Failing(){
		m_duringAnimation=true;
		m_currentTestIsCorrect=false;
		Finish();
	}

	private void InitAllfont(){
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// Destroys every object this section created and clears the lists, then rebuilds the scene for
	/// the problem at m_currentTest; this gives the next pair after success, or the same pair again
	/// after failure or redo.
	/// </summary>
	protected override void  NewTest () {
		DesstroyList(m_listcube);
		DesstroyList(m_listtext);
		DesstroyList(m_listtext1);

		Destroy(m_bj);
		Destroy(m_cube);
		Destroy(m_wire);
		Destroy(m_flag);
		Destroy(m_thunder);
		Destroy(m_border);
		Destroy(m_table);
		Destroy(m_text);
		m_cubeW=0;
		m_cubeH=0;
		m_enter=null;
		m_duringAnimation = false;
		BuildSectionUI ();
		ChangeiOSConfirmButton(false);
	}

	private void DesstroyList(List<GameObject> list){
		for(int i=0;i<list.Count;i++){
			Destroy(list[i]);
		}
		list.Clear();
	}

	private void UpdatePlayerOnFailure(){               
		// Forwards to the base class, and Finish's failure branch reaches the base update through
		// this method.
		base.UpdatePlayerOnFailure();
	}
	
	private void StartAnimation(){

	}

	private void Finish(){                          //update status bar and player
		if(m_currentTestIsCorrect){
			m_currentTest++;
			// Progress is the share of problems solved out of six; for example, after the third
			// success the bar target is 3/6 = 0.5.
			float progressBarTargetX=(float)m_currentTest/m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progressBarTargetX);
		}else{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	private IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}
	
}
