/*
 * Runs a multiplication-by-grouping exercise. Each of seven tests draws a column count from 1 to 9
 * and a stack height from 2 to 4, then lays out ten selector buttons, twelve rect stacks and a box
 * sized to hold the product, and slides them in from the right. Picking a button count (or a
 * digit, from level 2) sets how many stacks get carried. From level 1 the box starts hidden, and
 * the product is first spread into single rects that fill it. Carrying runs as a chain of iTween
 * completion callbacks, once per chosen button, with m_loop as the target column. It succeeds only
 * when the buttons run out exactly as the last column fills; otherwise the offending rects flash
 * red.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class SASPHelicopterManager : SectionManager {

	/// <summary>
	/// Root of every per-test object; NewTest destroys it, which removes everything parented under
	/// it at once.
	/// </summary>
	GameObject m_parent;
	/// <summary>
	/// On tablets, the button picked but not yet committed; it is committed by the confirm button
	/// or, from level 2, by the release.
	/// </summary>
	GameObject m_clickObj;
	GameObject m_hezi;
	GameObject m_text;
	GameObject m_inputText;
	GameObject m_digitButton;
	
	/// <summary>
	/// Index into m_Num; it only advances on success, so a failed test is rebuilt with the same
	/// numbers.
	/// </summary>
	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Input lock. BuildSectionUI and MouseDown set it, and it is cleared only by ContinueClick
	/// once the slide-in ends.
	/// </summary>
	bool m_duringAnimation;
	int m_currentLevel;
	int m_maxTest = 7;
	/// <summary>
	/// Per test, [0] is the column count and [1] is the stack height; the upper bound of
	/// Random.Range for ints is exclusive.
	/// </summary>
	int[][] m_Num;
	float m_rectSizeX,m_rectSizeY;
	/// <summary>
	/// Count of buttons already delivered, which is also the index of the next target column in
	/// m_rectD.
	/// </summary>
	int m_loop;
	
	/// <summary>
	/// Selector buttons. After a choice they are replaced by their "enter" children, and the last
	/// one is consumed each time it carries a stack.
	/// </summary>
	List<GameObject> m_button = new List<GameObject>();
	/// <summary>
	/// Root (top) rect of each loose stack, left to right; index 0 is always the next stack to
	/// carry.
	/// </summary>
	List<GameObject> m_rectR = new List<GameObject>();
	/// <summary>
	/// Root (top) rect of each translucent target column inside the box, one per column.
	/// </summary>
	List<GameObject> m_rectD = new List<GameObject>();
	List<GameObject> m_error = new List<GameObject>();
	/// <summary>
	/// Empty objects that fly from the product text to each single rect, serving only as line
	/// endpoints.
	/// </summary>
	List<GameObject> m_moveRect = new List<GameObject>();
	float m_scale = 1f;
	bool m_isDrawLine,m_isDrawLine1;
	/// <summary>
	/// Rebuilt from scratch every frame while a line flag is set.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	Vector2[] linePoints = new[] { Vector2.zero, Vector2.zero };
	VectorLine line;
	
	GameObject m_BKPrefab;
	GameObject m_BK1Prefab;
	GameObject m_rectPrefab;
	GameObject m_buttonPrefab;
	GameObject m_heziPrefab;
	GameObject m_textPrefab;
	GameObject m_digitButtonsPrefab;
	
	// Use this for initialization
	void Start () {
		// LoadAssetBundle must run before InitGameVariables, which reads the rect prefab's bounds
		// and the background prefabs. m_currentTest must be set before BuildSectionUI indexes
		// m_Num.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	void Update () {
		// The guide lines follow moving iTween objects, so they are redrawn each frame while a
		// flag is on and the section is not blocked.
		if (m_isDrawLine && !p_blocked) {
			drawBundleLines (m_moveRect, m_text);
		}
		if (m_isDrawLine1 && !p_blocked) {
			drawBundleLines (m_button, m_inputText);
		}
	}

	protected override void LoadAssetBundle(){
		Font _Font = ResourceManager.Instance.defaultChineseFont;
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_BG");
		m_BK1Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_BG_1");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_rect");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_button");
		m_heziPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_hezi");
		m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Text");
		// The font is set on the prefab itself, so every later instance inherits it.
		m_textPrefab.transform.GetComponent<TextMesh>().font = _Font;
		m_textPrefab.transform.GetComponent<MeshRenderer>().material = _Font.material;
		m_digitButtonsPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_digitButton");
		m_digitButtonsPrefab.transform.Find ("inputRect").Find ("text").GetComponent<TextMesh> ().font = _Font;
		m_digitButtonsPrefab.transform.Find ("inputRect").Find ("text").GetComponent<MeshRenderer> ().material = _Font.material;
		// The digit panel has children named "0" to "10", matching the up to ten buttons a digit
		// can keep.
		for (int i=0; i<11; i++) {
			m_digitButtonsPrefab.transform.Find(i.ToString()).Find ("text").GetComponent<TextMesh> ().font = _Font;
			m_digitButtonsPrefab.transform.Find(i.ToString()).Find ("text").GetComponent<MeshRenderer> ().material = _Font.material;
		}
	}
	
	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		m_duringAnimation = false;
		m_Num = new int[m_maxTest][];
		for(int i=0;i<m_maxTest;i++){
			m_Num[i] = new int[2];
			m_Num[i][0] = Random.Range(1,10);
			// Stack height, 2 to 4.
			m_Num[i][1] = Random.Range(2,5);
		}
		// Rect sizes drive all box scaling and the slot positions used later.
		m_rectSizeX = m_rectPrefab.GetComponent<Renderer>().bounds.size.x;
		m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite 
			= m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
		GameObject BK1 = Instantiate(m_BK1Prefab);
		BK1.transform.position = new Vector3(0,5.6f,0);
	}
	
	protected override void BuildSectionUI(){
		// All objects are placed in world space at the origin and then parented, so moving
		// m_parent to x=16 at the end carries them off-screen for the slide-in.
		m_parent = new GameObject ("Parent");
		m_duringAnimation = true;
		m_loop = 0;
		m_isDrawLine = false;
		m_isDrawLine1 = false;
		for (int j = 0; j < 10; j++) {
			m_button.Add (Instantiate (m_buttonPrefab));
			m_button[j].name = (j+1).ToString();
			// Ten buttons spaced 14/9 apart from x=-7 to x=7, named "1" to "10" so the name is the
			// count they select.
			m_button[j].transform.position = new Vector3(-7+j*14f/9f,5.05f,0);
			m_button[j].transform.SetParent(m_parent.transform);
			m_button[j].AddComponent<OnMouseAction>();
		}
		for(int i=0;i<12;i++){
			// Each stack is built top-down; the first (top) rect becomes the root in m_rectR, and
			// the lower rects are its children. Stacks sit 2 units apart from x=4.5.
			for(int j=m_Num[m_currentTest][1];j>0;j--){
				GameObject _RectPrefab = Instantiate(m_rectPrefab);
				_RectPrefab.transform.position = new Vector3(4.5f+i*2,-0.2f+(j-1)*m_rectSizeY,0);
				if(j==m_Num[m_currentTest][1]){
					m_rectR.Add(_RectPrefab);
					m_rectR[i].name = i.ToString();
					m_rectR[i].transform.SetParent(m_parent.transform);
				}else {
					_RectPrefab.transform.SetParent(m_rectR[i].transform);
					_RectPrefab.name = j.ToString();
				}
			}
		}
		
		m_hezi = Instantiate(m_heziPrefab);
		m_hezi.transform.SetParent (m_parent.transform);
		float _scaleX = 1f,_scaleY = 1f;
		GameObject _down = m_hezi.transform.Find ("down").gameObject;
		// Scales the bottom bar's middle so that L plus M spans exactly column-count rect widths;
		// R is then moved to M's right edge.
		_scaleX = (m_rectSizeX * m_Num[m_currentTest][0] - _down.transform.Find ("L").GetComponent<Renderer>().bounds.size.x)/_down.transform.Find ("M").GetComponent<Renderer>().bounds.size.x;
		_down.transform.Find ("M").localScale = new Vector3 (_scaleX,1,1);
		_down.transform.Find ("R").position = new Vector3 (_down.transform.Find ("M").position.x + _down.transform.Find ("M").GetComponent<Renderer>().bounds.size.x,_down.transform.Find ("R").transform.position.y,0);
		
		// The box interior is scaled to column count × stack height rects, and R is pulled left by
		// the width it lost.
		_scaleX = m_rectSizeX*m_Num [m_currentTest][0]/m_hezi.transform.Find ("M").GetComponent<Renderer>().bounds.size.x;
		_scaleY = m_rectSizeY*m_Num [m_currentTest][1]/m_hezi.transform.Find ("M").GetComponent<Renderer>().bounds.size.y;
		m_hezi.transform.Find ("M").localScale = new Vector3 (_scaleX,_scaleY,1);
		float _rectR = m_heziPrefab.transform.Find ("M").GetComponent<Renderer>().bounds.size.x - m_hezi.transform.Find ("M").GetComponent<Renderer>().bounds.size.x;
		m_hezi.transform.Find ("R").transform.position = new Vector3 (m_hezi.transform.Find ("R").position.x - _rectR + 0.034f,m_hezi.transform.Find ("R").position.y,0);
		// The side walls' middles are scaled so middle plus cap U equals the stack height; each
		// cap is then moved to its middle's top edge.
		_scaleY = (m_rectSizeY*m_Num [m_currentTest][1] - m_hezi.transform.Find ("R").Find ("U").GetComponent<Renderer>().bounds.size.y)/m_hezi.transform.Find ("R").Find ("M").GetComponent<Renderer>().bounds.size.y;
		m_hezi.transform.Find ("L").Find ("M").localScale = new Vector3(1,_scaleY);
		m_hezi.transform.Find ("L").Find ("U").position = new Vector3 (m_hezi.transform.Find ("L").Find ("U").position.x,m_hezi.transform.Find ("L").Find ("M").position.y + m_hezi.transform.Find ("L").Find ("M").GetComponent<Renderer>().bounds.size.y);
		m_hezi.transform.Find ("R").Find ("M").localScale = new Vector3(1,_scaleY);
		m_hezi.transform.Find ("R").Find ("U").position = new Vector3 (m_hezi.transform.Find ("R").Find ("U").position.x,m_hezi.transform.Find ("R").Find ("M").position.y + m_hezi.transform.Find ("R").Find ("M").GetComponent<Renderer>().bounds.size.y);
		for(int j=0;j<m_Num[m_currentTest][0];j++){
			for(int i=m_Num[m_currentTest][1];i>0;i--){
				GameObject _RectPrefab = Instantiate(m_rectPrefab);
				_RectPrefab.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.25f);
				_RectPrefab.transform.Find ("R").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.25f);
				_RectPrefab.transform.Find ("U").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.25f);
				// Target slot x starts half a rect inside the bottom bar's left piece and steps
				// one rect per column. For example, column 2 sits at left + rectSizeX/2 +
				// 2·rectSizeX.
				_RectPrefab.transform.position = new Vector3(m_hezi.transform.Find("down").Find("L").position.x - m_hezi.transform.Find("down").Find("L").GetComponent<Renderer>().bounds.size.x + m_rectSizeX/2 + j*m_rectSizeX,-3.97f+(i-1)*m_rectSizeY,0);
				if(i==m_Num[m_currentTest][1]){
					m_rectD.Add(_RectPrefab);
					m_rectD[j].transform.SetParent(m_parent.transform);
				}else {
					_RectPrefab.transform.SetParent(m_rectD[j].transform);
				}
			}
		}
		
		// From level 1 the box and targets are hidden and only the product is shown. For 3 columns
		// of height 4 the text reads "12", which SetRect later expands into rects.
		if (m_currentLevel > 0) {
			m_hezi.SetActive(false);
			for(int i=0;i<m_rectD.Count;i++){
				m_rectD[i].SetActive(false);
			}
			m_text = Instantiate (m_textPrefab);
			m_text.transform.position = new Vector3(-4.5f,-3.6f,0);
			m_text.transform.SetParent(m_parent.transform);
			m_text.GetComponent<TextMesh>().text = (m_Num[m_currentTest][0] * m_Num[m_currentTest][1]).ToString();
		}
		// From level 2 the count comes from the digit panel. Each button becomes its "enter"
		// child, all stacked at one spot until MoveText spreads the kept ones.
		if (m_currentLevel >= 2) {
			m_digitButton = Instantiate (m_digitButtonsPrefab);
			m_digitButton.transform.position = new Vector3(-3.25f,4.5f,0);
			m_digitButton.transform.SetParent(m_parent.transform);
			for(int i=0;i<m_button.Count;i++){
				GameObject _button = m_button[i];
				m_button[i] = _button.transform.Find ("enter").gameObject;
				m_button[i].SetActive(true);
				m_button[i].transform.position = new Vector3(-2.25f,3.5f,0);
				m_button[i].transform.SetParent(m_parent.transform);
				Destroy(_button);
			}
		}
		
		m_currentTestIsCorrect = true;
		ChangeiOSConfirmButton(false);
		
		p_player.SetActive (false);
		m_parent.transform.position = new Vector3 (16f,0,0);
		if(m_currentLevel<3)
			p_player.transform.position = new Vector3(-7.2f,-0.4f,0);
		else
			p_player.transform.position = new Vector3(-9f,0.5999999f,0);
		// ContinueClick lifts the input lock only when the 1 s slide-in ends.
		iTween.MoveTo(m_parent,iTween.Hash("x",0f,"easeType","linear","time",1f,"oncomplete","ContinueClick","onCompleteTarget",gameObject));
	}

	void ContinueClick(){
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// The lock is checked before the base handler, so the redo and status-bar buttons are ignored
	/// during animations too.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		if (m_duringAnimation) return;
		base.MouseActions (sender, eventString);
		if (p_blocked) return;
		if(sender == p_redo && eventString=="down"){
			RedoCurrentTest ();
		}
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		if (ResourceManager.Instance.isTablet) {
			if(sender != p_iOSConfirmButton){
				// Below level 2 on tablets, enter or down only previews the choice and shows the
				// confirm button. From level 2, down previews, up commits, and leaving the pressed
				// button cancels.
				if (m_currentLevel < 2) {
					if(eventString == "enter" || eventString == "down"){
						if(m_clickObj){
							MouseExit(m_clickObj);
						}
						m_clickObj = sender;
						MouseEnetr(sender);
						ChangeiOSConfirmButton(true);
					}
				}else{
					if(eventString == "down"){
						if(m_clickObj){
							MouseExit(m_clickObj);
						}
						m_clickObj = sender;
						MouseEnetr(sender);
					}
					if(eventString == "exit" && m_clickObj && sender == m_clickObj){
						MouseExit(sender);
						m_clickObj = null;
					}
					if(eventString == "up" && m_clickObj){
						MouseDown(m_clickObj);
						m_clickObj = null;
					}
				}
			}
			// Commits the pending choice, then hides the confirm button and clears it.
			if(sender == p_iOSConfirmButton && eventString=="down"){
				MouseDown(m_clickObj);
				ChangeiOSConfirmButton(false);
				m_clickObj = null;
			}
		} else {
			if(eventString == "enter"){
				MouseEnetr(sender);
			}
			if(eventString == "exit"){
				MouseExit(sender);
			}
			if(eventString == "down"){
				MouseDown(sender);
			}
		}
	}
	
	void MouseDown(GameObject sender){
		// Input stays locked until the next rebuild; no path here clears it.
		m_duringAnimation = true;
		if (m_currentLevel < 2) {
			// Below level 2, button n keeps the first n buttons as highlighted "enter" children.
			// Later ones are destroyed, with i decremented because Remove shifts the list left.
			int _ButtonName = int.Parse (sender.name);
			for(int i=0;i<m_button.Count;i++){
				if(i<_ButtonName){
					GameObject _button = m_button[i];
					m_button[i] = _button.transform.Find ("enter").gameObject;
					m_button[i].transform.SetParent(m_parent.transform);
					Destroy(_button);
				}else {
					Destroy(m_button[i]);
					m_button.Remove(m_button[i]);
					i--;
				}
			}
			// Level 0 already shows the box and starts carrying. Level 1 first fills the box from
			// the product text.
			if(m_currentLevel==0){
				MoveButtonToRectX ();
			}else if(m_currentLevel==1){
				StartCoroutine(SetRect());
			}
		}else {
			int _clickButtonName = int.Parse (sender.name);
			// The digit's name is the chosen count; only "10" has two characters, so only it gets
			// a smaller character size.
			m_digitButton.transform.Find("inputRect").Find ("text").GetComponent<TextMesh> ().text = sender.name;
			if(_clickButtonName>9){
				m_digitButton.transform.Find("inputRect").Find ("text").GetComponent<TextMesh> ().characterSize = 0.04f;
			}
			// The text is detached before the panel is destroyed so it survives to be animated.
			m_inputText = m_digitButton.transform.Find("inputRect").Find ("text").gameObject;
			m_inputText.transform.SetParent(m_parent.transform);
			Destroy(m_digitButton);
			m_inputText.GetComponent<TextMesh>().color = Color.blue;
			for(int i=0;i<m_button.Count;i++){
				if(i>=_clickButtonName){
					Destroy(m_button[i]);
					m_button.Remove(m_button[i]);
					i--;
				}
			}
			// Choosing 0 leaves no buttons, so the line step is skipped and the run goes straight
			// to filling the box.
			if(m_button.Count<=0){
				Destroy(m_inputText);
				StartCoroutine(SetRect());
			}else {
				iTween.MoveTo(m_inputText,iTween.Hash("x",m_button[0].transform.position.x,"y",m_button[0].transform.position.y + 1f,
				                                      "easeType","linear","time",0.5f,"oncomplete","MoveText","onCompleteTarget",gameObject));
			}
		}
	}
	
	void MouseEnetr(GameObject sender){
		// Below level 2, hovering button n lights buttons 1 to n as a bar; from level 2 only the
		// sender lights.
		if (m_currentLevel < 2) {
			int _ButtonName = int.Parse (sender.name);
			for(int i=0;i<_ButtonName;i++){
				m_button[i].transform.Find ("enter").gameObject.SetActive(true);
			}
		}else{
			sender.transform.Find ("enter").gameObject.SetActive(true);
		}
	}
	
	void MouseExit(GameObject sender){
		if (m_currentLevel < 2) {
			for(int i=0;i<m_button.Count;i++){
				m_button[i].transform.Find("enter").gameObject.SetActive(false);
			}
		}else{
			sender.transform.Find ("enter").gameObject.SetActive(false);
		}
	}
	
	protected override void NewTest(){
		// Destroying m_parent removes every object, but the lists still hold dead references, so
		// they are cleared before rebuilding.
		Destroy (m_parent);
		m_button.Clear();
		m_rectR.Clear ();
		m_rectD.Clear ();
		m_error.Clear ();
		m_moveRect.Clear ();
		m_duringAnimation = false;
		BuildSectionUI ();
	}

	void RedoCurrentTest(){
		// The flag is cleared after the rebuild, because BuildSectionUI sets it to true.
		NewTest ();
		m_currentTestIsCorrect = false;
	}
	
	void Finish(){
		OnTestFinished ();
	}

	IEnumerator MoveText(){
		m_isDrawLine1 = true;
		// Centres the kept buttons with the same 14/9 spacing as the row. For example, 3 buttons
		// give _posX = 14/9, placing them at -14/9, 0 and 14/9.
		float _posX = 1.5555556f * (m_button.Count-1)/2;
		for(int i=0;i<m_button.Count;i++){
			iTween.MoveTo(m_button[i],iTween.Hash("x",-_posX + i*1.5555556f,"easeType","linear","time",0.5f));
		}
		// The waits run slightly longer than the 0.5 s tweens so each move has finished before the
		// next step.
		yield return new WaitForSeconds (0.55f);
		m_isDrawLine1 = false;
		Destroy (m_inputText);
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		for(int i=0;i<m_button.Count;i++){
			iTween.MoveTo(m_button[i],iTween.Hash("y",5.05f,"easeType","linear","time",0.5f));
		}
		yield return new WaitForSeconds (0.55f);
		StartCoroutine(SetRect());
	}

	IEnumerator SetRect(){
		List<GameObject> _tempRect = new List<GameObject> ();
		// m_text exists only from level 1, and this coroutine is only started at those levels.
		m_text.GetComponent<TextMesh> ().color = Color.blue;
		for (int i=0; i<int.Parse(m_text.GetComponent<TextMesh> ().text); i++) {
			_tempRect.Add(Instantiate(m_rectPrefab));
			// Rects are laid out 10 per row. For example, i=13 goes to x = -7 + 3·0.8 = -4.6 and y
			// = 1.5 - 0.9 = 0.6.
			_tempRect[i].transform.position = new Vector3(-7 + i%10*0.8f,1.5f - i/10*0.9f,0);
			_tempRect[i].SetActive(false);
			m_moveRect.Add(new GameObject("temp"));
			// Every mover starts just above the text, so the lines fan out from there to each
			// rect.
			m_moveRect[i].transform.position = new Vector3(m_text.transform.position.x,m_text.transform.position.y + 0.5f,0);
		}
		m_isDrawLine = true;
		for (int i=0; i<m_moveRect.Count; i++) {
			iTween.MoveTo(m_moveRect[i],iTween.Hash("x",_tempRect[i].transform.position.x,"y",_tempRect[i].transform.position.y,"easeType","linear","time",0.5f));
		}
		yield return new WaitForSeconds (0.5f);
		m_isDrawLine = false;
		for (int i=0; i<m_moveRect.Count; i++) {
			Destroy(m_moveRect[i]);
			_tempRect[i].SetActive(true);
		}
		m_moveRect.Clear();
		yield return new WaitForSeconds (0.25f);
		VectorLine.Destroy(ListLines);
		ListLines.Clear ();
		Destroy (m_text);
		for (int i=0; i<_tempRect.Count; i++) {
			// Rect i goes to column i / height and row i % height of the box. With height 3, i=7
			// lands in column 2, row 1, matching the target slots.
			iTween.MoveTo(_tempRect[i],iTween.Hash("x",m_hezi.transform.Find("down").Find("L").position.x - 
			              m_hezi.transform.Find("down").Find("L").GetComponent<Renderer>().bounds.size.x + m_rectSizeX / 2 + i/m_Num[m_currentTest][1] * m_rectSizeX,"y",-3.97f+(i%m_Num[m_currentTest][1])*m_rectSizeY,"easeType","linear","time",0.5f));
		}
		yield return new WaitForSeconds (0.55f);
		m_hezi.SetActive (true);
		for (int i=0; i<m_rectD.Count; i++) {
			m_rectD [i].SetActive (true);
		}
		for (int i=0; i<_tempRect.Count; i++) {
			Destroy(_tempRect [i]);
		}
		_tempRect.Clear ();
		// Once the box is full, the carrying loop starts exactly as at level 0.
		MoveButtonToRectX ();
	}

	void MoveButtonToRectX(){
		// Each pass carries one stack while buttons remain and nothing has failed. A false flag on
		// entry, as after a redo or an overflow, goes straight to failure handling.
		if(m_button.Count>0 && m_currentTestIsCorrect){
			iTween.MoveTo(m_button[m_button.Count-1],iTween.Hash("x",m_rectR[0].transform.position.x
			        ,"easeType","linear","time",0.5f,"oncomplete","MoveButtonToRectY","onCompleteTarget",gameObject));
		}else {
			if(!m_currentTestIsCorrect){
				// Flags the stack that could not be placed. Its "R" and "U" children are edge
				// sprites, not rects, so only child rects are added.
				m_error.Add(m_rectR[0]);
				foreach(Transform obj in m_rectR[0].transform){
					if(obj.gameObject.name != "R" && obj.gameObject.name != "U"){
						m_error.Add(obj.gameObject);
					}
				}
				UpdateStatusBarOnFailure ();
			}
			else if (m_loop != m_rectD.Count) {
				for (int i = 0; i < m_rectD.Count; i++) {
					if (i >= m_loop) {
						m_error.Add (m_rectD [i]);
						foreach (Transform obj in m_rectD[i].transform) {
							if (obj.gameObject.name != "R" && obj.gameObject.name != "U") {
								m_error.Add (obj.gameObject);
							}
						}
					}
				}
				UpdateStatusBarOnFailure ();
				m_currentTestIsCorrect = false;
			} else {
				// Exact match: the buttons ran out just as m_loop reached the column count.
				m_currentTest++;
				float _successRatio = (float)m_currentTest/(float)m_maxTest;
				UpdateStatusBarOnSuccess (_successRatio);
			}
			if (m_error.Count > 0) {
				StartCoroutine (Error ());
			} else {
				// A tween with only a duration acts as a 1.5 s delay before Finish.
				iTween.MoveTo (gameObject, iTween.Hash ("time", 1.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
			}
		}
	}

	IEnumerator Error(){
		// Three flashes alternating white and red every 0.25 s; the red is left on before
		// finishing.
		for (int j=0; j<3; j++) {
			for (int i=0; i<m_error.Count; i++) {
				m_error[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
				m_error[i].transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
				m_error[i].transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
			}
			yield return new WaitForSeconds (0.25f);
			for (int i=0; i<m_error.Count; i++) {
				m_error[i].GetComponent<SpriteRenderer>().color = new Color(1,0,0,1);
				m_error[i].transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(1,0,0,1);
				m_error[i].transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(1,0,0,1);
			}
			yield return new WaitForSeconds (0.25f);
		}
		yield return new WaitForSeconds (0.5f);
		Finish ();
	}
	
	void MoveButtonToRectY(){
		// Distance from the line's position down to a fixed offset above the stack root. Dividing
		// it by the line's world height and multiplying by its current scale gives the
		// localScale.y at which the line spans that distance.
		float _scale1 = m_button[m_button.Count-1].transform.Find ("line").position.y - (m_rectR[0].transform.position.y + 1.48f);
		_scale1 = _scale1/m_button[m_button.Count-1].transform.Find ("line").GetComponent<Renderer> ().bounds.size.y
		 	*m_button[m_button.Count-1].transform.Find ("line").localScale.y;
		iTween.ScaleTo (m_button [m_button.Count - 1].transform.Find ("line").gameObject, iTween.Hash ("y", _scale1, "easeType", "linear", "time", 0.5f));
		iTween.MoveTo(m_button [m_button.Count - 1].transform.Find ("down").gameObject, iTween.Hash ("y", m_rectR[0].transform.position.y + 1.48f
		                                                                                             ,"easeType","linear","time",0.5f
		                                                                                             ,"oncomplete","MoveButtonToRectDX","onCompleteTarget",gameObject));
	}
	
	void MoveButtonToRectDX(){
		// Parenting the stack to the button makes it ride along with the horizontal move.
		m_rectR [0].transform.SetParent (m_button [m_button.Count - 1].transform);
		if (m_loop < m_rectD.Count) {
			iTween.MoveTo (m_button [m_button.Count - 1], iTween.Hash ("x", m_rectD [m_loop].transform.position.x
			                                                        ,"easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", gameObject));
		}else {
			// More buttons than columns: the extra stack is dropped two rect widths right of the
			// last column and the test is marked failed.
			m_currentTestIsCorrect = false;
        	iTween.MoveTo(m_button [m_button.Count - 1], iTween.Hash("x", m_rectD [m_rectD.Count - 1].transform.position.x + m_rectSizeX * 2
				,"easeType","linear","time",0.5f,"oncomplete","MoveButtonToRectDY","onCompleteTarget",gameObject));
		}
	}
	
	void MoveButtonToRectDY(){
		// The stack is unparented before dropping, so the button keeps its height while the stack
		// lowers alone.
		m_rectR [0].transform.SetParent (m_parent.transform);
		if (m_loop < m_rectD.Count) {
			iTween.MoveTo (m_rectR [0], iTween.Hash ("y", m_rectD [m_loop].transform.position.y
			     ,"easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", gameObject));
		} else {
			iTween.MoveTo (m_rectR [0], iTween.Hash ("y", m_rectD [m_rectD.Count - 1].transform.position.y
			     ,"easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", gameObject));
		}
	}
	
	void RemoveButton(){
		// A stack is consumed only when placed correctly; on failure it stays at index 0 for
		// MoveButtonToRectX to flag. The rest shift left 2 units, the stack spacing, so the next
		// one takes its place.
		if (m_currentTestIsCorrect) {
			m_rectR.Remove (m_rectR [0]);
			for (int i = 0; i < m_rectR.Count; i++) {
				iTween.MoveBy (m_rectR [i], iTween.Hash ("x", -2f, "easeType", "linear", "time", 0.5f));
			}
		}
		iTween.MoveTo (m_button [m_button.Count-1], iTween.Hash ("x", -10, "easeType", "linear", "time", 0.5f
		                                                         ,"oncomplete", "MoveButton", "onCompleteTarget", gameObject));
	}
	
	void MoveButton(){
		// Counting the delivery before re-entering the loop advances the target column.
		m_loop++;
		Destroy (m_button [m_button.Count - 1]);
		m_button.Remove (m_button [m_button.Count - 1]);
		MoveButtonToRectX ();
	}
	
	void drawBundleLines(List<GameObject> t1, GameObject t2){
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		for(int i = 0; i < t1.Count; i++){
			// In SetRect the lines start above the text; in MoveText they start below it, toward
			// the buttons placed one unit beneath it.
			if (m_isDrawLine) {
				linePoints [0] = new Vector2(t2.transform.position.x,t2.transform.position.y + 0.5f);
				linePoints [1] = new Vector2(t1 [i].transform.position.x,t1[i].transform.position.y);
			} else {
				linePoints [0] = new Vector2(t2.transform.position.x,t2.transform.position.y - 0.5f);
				linePoints [1] = new Vector2(t1 [i].transform.position.x,t1[i].transform.position.y);
			}
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}
		// The line canvas is switched to world space with a sorting order so the lines sit among
		// the scene's sprites.
		if(GameObject.Find("VectorCanvas")){
			GameObject _canvas = GameObject.Find("VectorCanvas");
			_canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			_canvas.GetComponent<Canvas>().sortingOrder = 4;
		}
	}
}
