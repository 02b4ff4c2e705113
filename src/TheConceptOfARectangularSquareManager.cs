/*
 * Runs a six-round exercise in which each round shows one rectangle or square variant, and the
 * player clicks either m_jiao or m_chang. Both objects then animate over the shape in click order:
 * m_jiao visits the four corners, and m_chang is laid along the four sides. Each animation reveals
 * the shape's hidden marks. Start runs LoadAssetBundle before InitGameVariables, because the
 * latter reads m_BK, and the random round list must exist before BuildSectionUI indexes it.
 * Control flows MouseActions → MouseDown → MoveJiao/MoveChang → PlayGo → Finish, and the last
 * round first shows every shape with a text in ShowRect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TheConceptOfARectangularSquareManager : SectionManager {
	/// <summary>
	/// Holds every per-round object, so NewTest clears a round by destroying only this.
	/// </summary>
	private GameObject m_parent;
	private GameObject m_rect;
	private GameObject m_jiao;
	private GameObject m_chang;

	private GameObject m_clickObj;
	/// <summary>
	/// On tablets, the object highlighted by a "down" and not yet acted on; it is committed by a
	/// later "up" or "down".
	/// </summary>
	private GameObject m_iosClickObj;

	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set in MouseDown and cleared only in NewTest; while true, MouseActions ignores all input.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;
	/// <summary>
	/// Shape code per round: below 3 picks the rectangle prefab, and 3 or more picks the square
	/// prefab; m_Num1 holds the child variant name, 1 to 7.
	/// </summary>
	private int[] m_Num;
	private int[] m_Num1;

	private GameObject m_BK;
	private GameObject m_BK_1;
	private GameObject m_jiaoPrefab;
	private GameObject m_changPriFab;
	private GameObject m_rectangularPrefab;
	private GameObject m_squarePrefab;
	private GameObject m_textPrefab;
	/// <summary>
	/// Overwritten with 6 in InitGameVariables, which also sizes m_Num and m_Num1.
	/// </summary>
	private int m_maxTest=7;	

	private void Start() {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	private void Update () {

	}
	
	protected override void LoadAssetBundle() {
		Font font = ResourceManager.Instance.defaultChineseFont;

		m_BK = p_assetBundle.LoadAsset<GameObject>("Section2_BK_0");
		m_BK_1 = p_assetBundle.LoadAsset<GameObject>("Section2_BK_1");
		m_jiaoPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_jiao");
		m_changPriFab = p_assetBundle.LoadAsset<GameObject>("Section2_chang");
		m_rectangularPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Rectangular");
		m_squarePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Square");
		m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_text");
		// The font and its material are set together so the TextMesh draws with the Chinese font's
		// glyph texture.
		m_textPrefab.GetComponent<TextMesh>().font = font;
		m_textPrefab.GetComponent<MeshRenderer>().material = font.material;
	}
	
	protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;
		m_maxTest = 6;
		m_Num = new int[m_maxTest];
		m_Num1 = new int[m_maxTest];
		for(int i=0;i<m_maxTest;i++){
			// Range(int, int) excludes its maximum, so level 0 draws codes 0–4 and every level
			// draws variants 1–7; other levels use only squares.
			if(m_currentLevel==0){
				m_Num[i] = UnityEngine.Random.Range(0,5);
				m_Num1[i] = UnityEngine.Random.Range(1,8);
			}
			else{
				m_Num[i] = 5;
				m_Num1[i] = UnityEngine.Random.Range(1,8);
			}
			for(int j=0;j<i;j++){
				// Rejects a repeat of shape kind plus variant by redoing index i. For example,
				// codes 1 and 2 with variant 4 both count as rectangle 4. Other levels need 6
				// distinct variants from 7, so the loop still ends.
				if((m_Num[i]<3 && m_Num[j]<3) || (m_Num[i]>2 && m_Num[j]>2)){
					if(m_Num1[i]==m_Num1[j]){
						i--;
					}
				}
			}

		}

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		GameObject Temp = GameObject.Instantiate(m_BK_1);
		Temp.transform.position = new Vector3(0,5.6f,0);


	}
	
	protected override void BuildSectionUI() {
		m_parent = new GameObject("Parent");

		m_jiao = GameObject.Instantiate(m_jiaoPrefab);
		m_jiao.transform.SetParent(m_parent.transform);
		m_jiao.transform.position = new Vector3(-5.5f,-4.2f);
        m_chang = GameObject.Instantiate(m_changPriFab);
		m_chang.transform.SetParent(m_parent.transform);
        m_chang.transform.position = new Vector3(2.2f,-3.8f);

		// The variant is a child of the prefab, found by its number and instantiated alone.
		if(m_Num[m_currentTest]<3){
			m_rect = GameObject.Instantiate(m_rectangularPrefab.transform.Find(m_Num1[m_currentTest].ToString()).gameObject);
		}
		else{
			m_rect = GameObject.Instantiate(m_squarePrefab.transform.Find(m_Num1[m_currentTest].ToString()).gameObject);
		}

		m_rect.transform.SetParent(m_parent.transform);
		m_rect.transform.position = new Vector3(0,2f);
		// Hides the side marks "1"–"4" and corner marks "j1"–"j4" that the animations reveal one
		// by one.
		for(int i=1;i<=4;i++){
			m_rect.transform.Find(i.ToString()).gameObject.SetActive(false);
			m_rect.transform.Find("j"+i.ToString()).gameObject.SetActive(false);
		}

        if (ResourceManager.Instance.isTablet) {
            ChangeiOSConfirmButton(false);
        }

		// Each round starts as correct; only RedoCurrentTest clears this.
		m_currentTestIsCorrect = true;
		p_player.transform.localScale = new Vector3(0.6f,0.6f,0f);
		p_player.transform.position = new Vector3(-9f,-4.5f,0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 90;
	}
	
	protected override void MouseActions(GameObject sender, string eventString) {
		if(m_duringAnimation){
			return;
		}
		base.MouseActions(sender, eventString);
		if(p_blocked){
			return;
		}
        if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}
        // Status-bar buttons are handled by the base class and must not reach the shape handlers,
        // which look for an "enter" child.
        if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		if(ResourceManager.Instance.isTablet){
			// A second touch commits the pending object before the new one is highlighted, so a
			// tap that gets no "up" still acts.
			if(eventString=="down"){
				if(m_iosClickObj){
					MouseDown(m_iosClickObj);
				}
				m_iosClickObj = sender;
				MouseEnder(m_iosClickObj);
			}
			if(eventString=="exit" && m_iosClickObj && m_iosClickObj==sender){
				MouseExit(m_iosClickObj);
				m_iosClickObj = null;
			}
			if(eventString=="up" && m_iosClickObj){
				MouseDown(m_iosClickObj);
				m_iosClickObj = null;
			}
		}
		else{
			if (eventString == "enter") {
				MouseEnder(sender);
			}
			if (eventString == "exit") {
				MouseExit(sender);
			}
			if (eventString == "down") {
				MouseDown(sender);
			}
		}
	}

	private void MouseEnder(GameObject sender){
		sender.transform.Find("enter").gameObject.SetActive(true);
	}
	private void MouseExit(GameObject sender){
		sender.transform.Find("enter").gameObject.SetActive(false);
	}
	/// <summary>
	/// The clicked object is stored so the coroutines can tell which animation ran first and chain
	/// the other one.
	/// </summary>
	private void MouseDown(GameObject sender){
		m_duringAnimation = true;
		MouseExit(sender);
		m_clickObj = sender;
		if(sender==m_jiao){
			StartCoroutine(MoveJiao());
		}
		else{
			StartCoroutine(MoveChang());
		}
	}
	
	protected override void NewTest() {
		Destroy(m_parent);
		BuildSectionUI();
		// Clearing the flag here, after the rebuild, keeps input blocked until the new shape
		// exists.
		m_duringAnimation = false;
	}
	
	private void RedoCurrentTest() {
        if (ResourceManager.Instance.isTablet) {
            ChangeiOSConfirmButton(false);
        }
		// Marks the test as failed after rebuilding it (BuildSectionUI resets the flag), so that
		// Finish treats a redone test as not correct.
		NewTest();
		m_currentTestIsCorrect = false;
	}
	
	private void Finish(){
		p_player.SetActive(true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Progress counts completed rounds, so after the third correct round it is 3 / 6 =
			// 0.5.
			float m_progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(m_progress);
		}
		else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	private IEnumerator MoveJiao(){
		for(int i=1;i<=4;i++){
			// Rotates to the corner mark's angle less 90° while moving onto it, then waits 1.5 s
			// so the 1 s tween ends before the mark shows.
			iTween.RotateTo(m_jiao, iTween.Hash("z",m_rect.transform.Find("j"+i.ToString()).localEulerAngles.z-90f,"easeType","linear","time",1));
			iTween.MoveTo(m_jiao, iTween.Hash("position",m_rect.transform.Find("j"+i.ToString()).position,"easeType","linear","time",1));
			yield return new WaitForSeconds(1.5f);
			m_rect.transform.Find("j"+i.ToString()).gameObject.SetActive(true);
		}
		iTween.ColorTo(m_jiao,iTween.Hash("a",0,"easeType","linear","time",0.5));
		yield return new WaitForSeconds(0.55f);
		// If m_jiao was clicked, m_chang still has to run; otherwise this was the second animation
		// and the round ends.
		if(m_clickObj==m_jiao){
			StartCoroutine(MoveChang());
		}
		else{
			PlayGo();
		}
	}

	private IEnumerator MoveChang(){
		// Places m_chang 0.05 below the shape's bottom edge. X shifts it so its child "0" lands on
		// the shape's left edge: x + (rect.x − zero.x − halfWidth).
		float Y = m_rect.transform.position.y - m_rect.GetComponent<Renderer>().bounds.size.y/2 - 0.05f - m_chang.GetComponent<Renderer>().bounds.size.y/2;
        float X = m_chang.transform.position.x + (m_rect.transform.position.x - m_chang.transform.Find("0").position.x - m_rect.GetComponent<Renderer>().bounds.size.x/2);
        iTween.MoveTo(m_chang, iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 1));


		yield return new WaitForSeconds(1.5f);
		m_rect.transform.Find("1").gameObject.SetActive(true);

        // Moves to the top edge; the bounds are read again because the tween changed m_chang's
        // position.
        Y = m_rect.transform.position.y + m_rect.GetComponent<Renderer>().bounds.size.y / 2f - 0.05f - m_chang.GetComponent<Renderer>().bounds.size.y / 2;
        X = m_chang.transform.position.x + (m_rect.transform.position.x - m_chang.transform.Find("0").position.x - m_rect.GetComponent<Renderer>().bounds.size.x / 2f);
        iTween.MoveTo(m_chang, iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 1));



		yield return new WaitForSeconds(1.5f);
		m_rect.transform.Find("2").gameObject.SetActive(true);
		iTween.RotateTo(m_chang, iTween.Hash("z",90,"easeType","linear","time",1));
		yield return new WaitForSeconds(1.10f);

        // Renderer bounds are world-axis aligned, so after the 90° turn they give the rotated
        // width and height. This aligns child "0" with the bottom edge and sits m_chang just right
        // of the right edge.
        Y = m_chang.transform.position.y + (m_rect.transform.position.y - m_chang.transform.Find("0").position.y - m_rect.GetComponent<Renderer>().bounds.size.y / 2f);
        X = m_rect.transform.position.x + m_rect.GetComponent<Renderer>().bounds.size.x / 2f + 0.05f + m_chang.GetComponent<Renderer>().bounds.size.x / 2f;
        iTween.MoveTo(m_chang, iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 1));
		yield return new WaitForSeconds(1.5f);
		m_rect.transform.Find("3").gameObject.SetActive(true);

        // Only X is tweened, moving the vertical m_chang from the right edge to just inside the
        // left edge.
        X = m_rect.transform.position.x - m_rect.GetComponent<Renderer>().bounds.size.x / 2f + 0.05f + m_chang.GetComponent<Renderer>().bounds.size.x / 2f;
        iTween.MoveTo(m_chang, iTween.Hash("x", X, "easeType", "linear", "time", 1));		
		yield return new WaitForSeconds(1.5f);
		m_rect.transform.Find("4").gameObject.SetActive(true);

		iTween.ColorTo(m_chang,iTween.Hash("a",0,"easeType","linear","time",0.5));
		yield return new WaitForSeconds(0.5f);
		if(m_clickObj==m_chang){
			StartCoroutine(MoveJiao());
		}
		else{
			PlayGo();
		}
	}

	private void PlayGo(){
		// On the last round, the summary is shown before Finish; earlier rounds go straight to
		// Finish.
		if((m_currentTest+1)==m_maxTest){
			StartCoroutine(ShowRect());
		}
		else{
			Finish();
		}
	}
	
	private IEnumerator ShowRect(){
		iTween.MoveTo(m_rect,iTween.Hash("x",4f,"y",-1.2f,"easeType","linear","time",0.5));
		yield return new WaitForSeconds(0.6f);
		GameObject Temp1 = null;
		// Lays out earlier rounds in a 3-column grid 4 units apart: i = 4 gives x = −4 + 1·4 = 0
		// and y = 2.8 − 4 = −1.2.
		for(int i=0;i<m_currentTest;i++){
			GameObject Temp;
			if(m_Num[i]<3){
				Temp = GameObject.Instantiate(m_rectangularPrefab.transform.Find(m_Num1[i].ToString()).gameObject);
			}
			else{
				Temp = GameObject.Instantiate(m_squarePrefab.transform.Find(m_Num1[i].ToString()).gameObject);
			}
			Temp.transform.SetParent(m_parent.transform);
			Temp.transform.position = new Vector3(-4f+i%3*4f,2.8f-i/3*4f);
			if(i%3>0 && Temp1!=null){
				// If two neighbours' half-widths add past the 4-unit spacing, the shape shifts
				// right by the overlap plus 0.5. For example, widths 5 and 4 give 2.5 + 2 − 4 =
				// 0.5, a 1.0 shift.
				float X = (Temp.GetComponent<Renderer>().bounds.size.x/2+Temp1.GetComponent<Renderer>().bounds.size.x/2-4);
				if(X>0){
					Temp.transform.position = new Vector3(Temp.transform.position.x+X+0.5f,2.8f-i/3*4f);
				}
			}
			Temp1 = Temp;
		}
		// Uses the same overlap rule against the last grid shape to keep the current shape from
		// touching it.
		float X1 = (m_rect.GetComponent<Renderer>().bounds.size.x/2+Temp1.GetComponent<Renderer>().bounds.size.x/2-4);
		if(X1>0){
			m_rect.transform.position = new Vector3(m_rect.transform.position.x+X1+0.5f,m_rect.transform.position.y);
		}
		GameObject Temp2 = GameObject.Instantiate(m_textPrefab);
		Temp2.transform.SetParent(m_parent.transform);
		Temp2.transform.position = new Vector3(0f,-3.5f);
		// Level 0 shows the rectangle definition, and other levels show the square definition.
		if(m_currentLevel==0){
			Temp2.GetComponent<TextMesh>().text = "四个角都是直角,且对边相等的平行四边形叫做长方形。";
		}
		else{
			Temp2.GetComponent<TextMesh>().text = "四条边都相等,四个角都是直角的四边形是正方形,\n正方形是特殊的长方形。";
		}
		
		yield return new WaitForSeconds(0.5f);
		Finish();
	}
}
