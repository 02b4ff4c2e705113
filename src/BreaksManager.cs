/*
 * Runs a drag-and-drop puzzle section. A row of numbered shapes hangs from stretchable lines at
 * the top, and the player drags them onto a target shape resting on a lower board.
 * InitGameVariables draws one random row of shape values (m_Num) and one target code (m_Num1) per
 * test. BuildSectionUI builds the current test under a single "Parent" object, which NewTest
 * destroys and rebuilds. MouseActions starts and ends a drag, Update keeps the grabbed line
 * pointed at the shape, and MouseUp judges the drop with rules that differ by level. Every outcome
 * then runs through iTween oncomplete callbacks to ContinueClick, MoveErrorRect or Finish, and
 * m_duringAnimation blocks input in between.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BreaksManager : SectionManager {
	/// <summary>
	/// Root of every per-test line, shape and target, so destroying it in NewTest removes the whole
	/// test at once.
	/// </summary>
	private GameObject m_parent;
	/// <summary>
	/// Lower board instance; BuildSectionUI stacks the target shape on its top edge.
	/// </summary>
	private GameObject m_BKDown;
	/// <summary>
	/// Holds the line1 to line5 templates that are cloned for each test; only its children named R
	/// and L stay visible.
	/// </summary>
	private GameObject m_UpLine;
	/// <summary>
	/// Shape being dragged or animating after a drop, null between drags; its name is the shape's
	/// value.
	/// </summary>
	private GameObject m_clickRect;
	/// <summary>
	/// Line named "Line" plus the dragged shape's value, looked up in MouseActions.
	/// </summary>
	private GameObject m_clickLine;
	/// <summary>
	/// Target shape on the lower board; its name holds the target value that dropped shapes are
	/// compared with.
	/// </summary>
	private GameObject m_tipRect;
	private GameObject m_iosClickObj;
	
	/// <summary>
	/// Per-slot clones, indexed in the same order as m_Num[m_currentTest].
	/// </summary>
	private List<GameObject> m_inputRect = new List<GameObject>();
	private List<GameObject> m_inputLine = new List<GameObject>();
	
	/// <summary>
	/// Tests per run; InitGameVariables lowers it to 2 above level 1, and m_Num and m_Num1 are
	/// sized from it.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentTest;
	/// <summary>
	/// Cleared by a wrong drop in the current test, and read by Finish to choose between success
	/// and failure.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True from mouse up until a callback ends the drop animation; MouseActions ignores all events
	/// while it is set.
	/// </summary>
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	
	/// <summary>
	/// One row of distinct shape values per test.
	/// </summary>
	private int[][] m_Num;
	/// <summary>
	/// Target code per test. At level 0 it is a doubled digit such as 33, whose tens digit is the
	/// target value.
	/// </summary>
	private int[] m_Num1;
	
	/// <summary>
	/// True while the button is held on a shape, which makes Update drag it.
	/// </summary>
	private bool m_isClick;
	/// <summary>
	/// Number of shapes dropped on the target in the current test; the multi-drop rules use it to
	/// decide when to finish.
	/// </summary>
	private int m_clickNum = 0;
	/// <summary>
	/// Reference value for the grouping rules in MouseUp; BuildSectionUI resets it to empty for
	/// each test.
	/// </summary>
	private string m_OneName;
	/// <summary>
	/// Set while a missed shape slides back, so that Update keeps its line following it.
	/// </summary>
	private bool m_noClick;
	private Color[] m_color;
	/// <summary>
	/// Shapes dropped on a target named 3, in drop order; MouseUp checks the first entry and
	/// searches the list for a 6.
	/// </summary>
	private List<GameObject> m_clickObjList = new List<GameObject>();
	
	private GameObject m_BK;
	private GameObject m_BK_Up;
	private GameObject m_BKDownPrefab;
	private GameObject m_UpLinePrefab;
	private GameObject m_Lv1RectPrefab;
	private GameObject m_Lv2RectPrefab;
	private GameObject m_Lv3RectPrefab;
	
	/// <summary>
	/// Order matters: InitGameVariables instantiates prefabs that LoadAssetBundle fetched, and
	/// BuildSectionUI reads m_Num for test 0.
	/// </summary>
	void Start(){
		
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();

		m_currentTest = 0;
		
		BuildSectionUI();
	}
	void Update () {
		if (!p_blocked) {
			if (m_isClick && m_clickRect) {
				// The mouse position is mapped to world space and flattened to z 0, so the shape
				// stays in the sprite plane.
				Vector3 t_currentPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				m_clickRect.transform.position = new Vector3 (t_currentPos.x, t_currentPos.y, 0);
				Vector3 t_target = m_clickRect.transform.position - m_clickLine.transform.position;
				t_target.Normalize ();
				// The line keeps its position. Adding 90 degrees turns it so that its local
				// downward axis points from its position to the shape.
				float t_angle = Mathf.Atan2 (t_target.y, t_target.x) * Mathf.Rad2Deg;
				m_clickLine.transform.rotation = Quaternion.Euler (0, 0, t_angle + 90);
				float t_distance = Vector3.Distance (m_clickLine.transform.position, m_clickRect.transform.position);
				// 1.34 world units is the line length at y scale 1, so a shape 2.68 units away
				// gives scale 2, the scale used above level 0.
				m_clickLine.transform.localScale = new Vector3 (1, t_distance / 1.34f, 1);
			}
			// During the slide back after a missed drop, iTween moves the shape instead of the
			// mouse, but the line still has to track it.
			if(m_noClick){
				Vector3 t_target = m_clickRect.transform.position - m_clickLine.transform.position;
				t_target.Normalize ();
				float t_angle = Mathf.Atan2 (t_target.y, t_target.x) * Mathf.Rad2Deg;
				m_clickLine.transform.rotation = Quaternion.Euler (0, 0, t_angle + 90);
				float t_distance = Vector3.Distance (m_clickLine.transform.position, m_clickRect.transform.position);
				m_clickLine.transform.localScale = new Vector3 (1, t_distance / 1.34f, 1);
			}
		}
	}
	/// <summary>
	/// The three Lv prefabs act as parents; BuildSectionUI looks up their children by name.
	/// </summary>
	protected override void LoadAssetBundle () {
		m_BK = p_assetBundle.LoadAsset<GameObject> ("Section1_BK");
		m_BK_Up = p_assetBundle.LoadAsset<GameObject> ("Section1_BKUp");
		m_BKDownPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_BKDown");
		m_UpLinePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_UpLine");
		m_Lv1RectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_Lv1");
		m_Lv2RectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_Lv2");
		m_Lv3RectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_Lv3");
	}
	
	protected override void InitGameVariables () {
		
		m_currentLevel = GameController.Instance.currentLevel;
		
		// Above level 1 only two tests are played, which the last-test branch below relies on to
		// fill both m_Num1[0] and m_Num1[1].
		if(m_currentLevel > 1){
			m_maxTest = 2;
		}
		
		// One color per slot; BuildSectionUI tints slot i with m_color[i].
		m_color = new Color[6];
		m_color [0] = new Color32 (128, 194, 105, 255);
		m_color [1] = new Color32 (255, 228, 100, 255);
		m_color [2] = new Color32 (200, 130, 100, 255);
		m_color [3] = new Color32 (205, 248, 103, 255);
		m_color [5] = new Color32 (92, 140, 168, 255);
		m_color [4] = new Color32 (128, 231, 254, 255);
		
		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			if(m_currentLevel == 1){
				m_Num [i] = new int[4];
				for (int j = 0; j < 4; j++) {
					// Integer Random.Range excludes the upper bound, so values run from 1 to 6. A
					// repeat of an earlier value decrements j so the slot is drawn again, giving
					// four distinct values.
					m_Num [i] [j] = UnityEngine.Random.Range (1, 7);
					for (int k = 0; k < j; k++) {
						if (m_Num [i] [k] == m_Num [i] [j]) {
							j--;
						}
					}
				}
				// Either 1 or 2; it is used as the target name and as the prefix of the Lv3 child
				// names.
				m_Num1[i] = UnityEngine.Random.Range(1,3);
			}
			else{
				m_Num [i] = new int[5];
				for (int j = 0; j < 5; j++) {
					// Level 0 draws values from 1 to 7 here, and levels 2 and up draw from 1 to 6.
					if(m_currentLevel < 2){
						m_Num [i] [j] = UnityEngine.Random.Range (1, 8);
					}
					else{
						m_Num [i] [j] = UnityEngine.Random.Range(1,7);
					}
					for (int k = 0; k < j; k++) {
						if (m_Num [i] [k] == m_Num [i] [j]) {
							j--;
						}
						// For the first test above level 1, a slot is redrawn whenever it and an
						// earlier slot both exceed 4, so at most one value above 4 remains.
						if(m_Num [i] [k] > 4 && m_Num [i] [j] > 4 && m_currentLevel > 1 && i == 0){
							j--;
						}
					}
				}
				if(m_currentLevel < 2){
					m_Num1[i] = UnityEngine.Random.Range(1,8);
					// Doubles the digit, e.g. 5 becomes 55; dividing by 10 later recovers 5.
					m_Num1[i] = m_Num1[i] + m_Num1[i] * 10;
					bool t_equal = false;
					for(int j = 0; j < 5;j++){
						if(m_Num1[i]/10 == m_Num[i][j]){
							t_equal = true;
						}
					}
					// If the target value is absent from the row, one random slot is overwritten
					// with it so the test has a matching shape. Because the value was absent, the
					// row stays distinct.
					if(!t_equal){
						m_Num[i][UnityEngine.Random.Range(0,5)] = m_Num1[i]/10;
					}
				}
				else if(i == m_maxTest-1){
					// Runs on the last test and sets both target codes at once. Level 2 draws 3 or
					// 4 and ends with 44 for the first test and 33 for the second; higher levels
					// draw 1 or 2 and end with 11 and 22.
					m_Num1[0] = UnityEngine.Random.Range(m_currentLevel == 2? 3 : 1,m_currentLevel == 2? 5 : 3);
					if(m_Num1[0] == 1){
						m_Num1[1] = 22;
						m_Num1[0] = 11;
					}
					else if(m_Num1[0] == 2){
						m_Num1[1] = 22;
						m_Num1[0] = 11;
					}
					else if(m_Num1[0] == 3){
						m_Num1[1] = 33;
						m_Num1[0] = 44;
					}
					else if(m_Num1[0] == 4){
						m_Num1[1] = 33;
						m_Num1[0] = 44;
					}
				}
			}
		}
		
		m_currentTestIsCorrect = true;
		
		//生成皮肤、木板、划线板...
		GameObject.Find ("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		
		GameObject t_BKUp = GameObject.Instantiate (m_BK_Up);
		t_BKUp.transform.position = new Vector3(0,5.6f,0);
		
		m_BKDown = GameObject.Instantiate (m_BKDownPrefab);
		m_BKDown.transform.position = new Vector3 (0, -5.4f, 0);
		
		m_UpLine = GameObject.Instantiate (m_UpLinePrefab);
		m_UpLine.transform.position = new Vector3(0,5,0);
		// The line children stay hidden as templates; BuildSectionUI clones them.
		foreach (Transform child in m_UpLine.transform) {
			if(child.gameObject.name != "R" && child.gameObject.name != "L")
				child.gameObject.SetActive(false);		
		}
	}
	
	protected override void BuildSectionUI () {
		// Fresh container for this test; NewTest destroys the previous one first.
		m_parent = new GameObject("Parent");

		m_isClick = false;
		m_clickRect = null;
		m_noClick = false;
		m_clickNum = 0;
		m_OneName = "";

		GameObject t_tempObj;
		// Level 1 uses four slots and other levels five, matching the row lengths from
		// InitGameVariables.
		int t_num = 5;
		if(m_currentLevel == 1){
			t_num = 4;
		}
		
		for (int i = 0; i < t_num; i++) {
			t_tempObj = m_UpLine.transform.Find ("line" + (i + 1).ToString ()).gameObject;
			m_inputLine.Add (GameObject.Instantiate (t_tempObj));
			// Naming the line after the shape's value lets MouseActions find it from the grabbed
			// shape's name.
			m_inputLine [i].name = "Line" + m_Num [m_currentTest] [i].ToString ();
			m_inputLine [i].transform.position = t_tempObj.transform.position;
			m_inputLine [i].transform.SetParent (m_parent.transform);
			m_inputLine [i].SetActive(true);
			
			// ContinueClick and the miss slide-back in MouseUp rely on this scale: 1 at level 0
			// and 2 above.
			if(m_currentLevel > 0){
				m_inputLine[i].transform.localScale = new Vector3(1,2,1);
			}
			
			if(m_currentLevel == 1){
				// Level 1 spaces its four lines evenly at x = -5.55, -1.85, 1.85 and 5.55.
				m_inputLine [i].transform.localPosition = new Vector3(-5.55f + 3.7f * i,5);
				// Child names combine target and value, e.g. target 2 and value 5 give "2_5".
				m_inputRect.Add (GameObject.Instantiate (m_Lv3RectPrefab.transform.Find (m_Num1[m_currentTest].ToString()+"_"+m_Num [m_currentTest] [i].ToString ()).gameObject));
			}
			else if(m_currentLevel < 2){
				m_inputRect.Add (GameObject.Instantiate (m_Lv1RectPrefab.transform.Find (m_Num [m_currentTest] [i].ToString ()).gameObject));
			}
			else{
				// The prefix is the target's tens digit, e.g. 44 / 10 = 4, so value 3 gives "4_3".
				m_inputRect.Add (GameObject.Instantiate (m_Lv2RectPrefab.transform.Find ((m_Num1[m_currentTest]/10).ToString()+"_"+m_Num [m_currentTest] [i].ToString ()).gameObject));
			}
			
			// The shape's name is its value; MouseUp parses and compares it.
			m_inputRect [i].name = m_Num [m_currentTest] [i].ToString ();
			m_inputRect[i].transform.SetParent (m_parent.transform);
			// Hung so that its center sits one shape height below the line's position.
			m_inputRect [i].transform.position = new Vector3(m_inputLine[i].transform.position.x,m_inputLine[i].transform.position.y - GetRectSizeY(m_inputLine[i]),0);

			m_inputRect [i].GetComponent<SpriteRenderer> ().color = m_color [i];
		}
		if(m_currentLevel == 1){
			m_tipRect = GameObject.Instantiate (m_Lv3RectPrefab.transform.Find (m_Num1[m_currentTest].ToString()).gameObject);
			m_tipRect.name = m_Num1[m_currentTest].ToString();
		}
		else if(m_currentLevel < 2){
			m_tipRect = GameObject.Instantiate (m_Lv1RectPrefab.transform.Find(m_Num1[m_currentTest].ToString()).gameObject);
		}
		else{
			m_tipRect = GameObject.Instantiate (m_Lv2RectPrefab.transform.Find(m_Num1[m_currentTest].ToString()).gameObject);
		}
		// Outside level 1 the target name is the tens digit, e.g. 33 becomes "3", which MouseUp
		// compares against shape names.
		if(m_currentLevel != 1){
			m_tipRect.name = (m_Num1[m_currentTest]/10).ToString();
		}
		// Board center plus half of each height puts the target's bottom edge on the board's top
		// edge.
		m_tipRect.transform.position = new Vector3 (0, m_BKDown.transform.position.y + (GetRectSizeY(m_BKDown) + GetRectSizeY(m_tipRect))/2, 0);
		m_tipRect.transform.SetParent (m_parent.transform);
		m_currentTestIsCorrect = true;
				
		// The player stays hidden until Finish shows it.
		p_player.SetActive (false);
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 0.0f);
		p_player.transform.position = new Vector3 (-9, -5, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}
	
	/// <summary>
	/// World-space height from the renderer bounds, so it includes scale.
	/// </summary>
	private float GetRectSizeY(GameObject Temp){
		return Temp.GetComponent<Renderer>().bounds.size.y;
	}
	
	
	protected override void MouseActions (GameObject sender, string eventString) {
		// Events that arrive during a drop animation are discarded before any base handling.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions(sender, eventString);
		if (p_blocked) {
			return;
		}
		if(sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}
		// Status bar buttons get only the base handling.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		// Precondition: the sender is a shape whose name matches a Line child of m_parent.
		if(eventString == "down"){
			m_isClick = true;
			SpriteRenderer t_sprite = sender.GetComponent<SpriteRenderer> ();
			// The grabbed shape's sorting order rises by 1 here and by 10 below, and its line's by
			// 10, so both draw above the rest. ContinueClick subtracts the same amounts.
			t_sprite.sortingOrder = t_sprite.sortingOrder + 1;
			m_clickRect = sender;
			m_clickLine = m_parent.transform.Find ("Line" + sender.name).gameObject;
			SpriteRenderer t_rectSprite = m_clickRect.GetComponent<SpriteRenderer> ();
			t_rectSprite.sortingOrder = t_rectSprite.sortingOrder + 10;
			SpriteRenderer t_lineSprite = m_clickLine.GetComponent<SpriteRenderer> ();
			t_lineSprite.sortingOrder = t_lineSprite.sortingOrder + 10;
		}
		if (eventString == "up") {
			// Input stays locked until the callback chain started by MouseUp ends; with nothing
			// grabbed it is released at once.
			m_duringAnimation = true; 
			m_isClick = false;
			if(m_clickRect){
				MouseUp();
			}
			else{
				m_duringAnimation = false;
			}
		}
	}
	
	/// <summary>
	/// Rebuilds whatever m_currentTest indexes: the same row after a redo, or the next one once
	/// Finish has advanced the counter.
	/// </summary>
	protected override void NewTest () {
		GameObject.Destroy (m_parent);
		m_inputLine.Clear();
		m_inputRect.Clear ();
		m_clickObjList.Clear ();
		BuildSectionUI ();
		m_duringAnimation = false;
	}
	/// <summary>
	/// On tablets the confirm button is switched off before the test is rebuilt.
	/// </summary>
	private void RedoCurrentTest(){
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	private void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure ();
	}
	/// <summary>
	/// Reached by iTween callback. For a correct test the counter advances and the status bar gets
	/// the fraction done, e.g. after the third of seven tests 3/7 ≈ 0.43.
	/// </summary>
	private void Finish(){
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float t_fraction = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess(t_fraction);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure();
		}
	}
	/// <summary>
	/// A drop counts as on the target when the shape's center lies within half the target's width
	/// and half its height of the target's center.
	/// </summary>
	private void MouseUp(){
		float diffY = Mathf.Abs (m_clickRect.transform.position.y - m_tipRect.transform.position.y);
		float diffX = Mathf.Abs (m_clickRect.transform.position.x - m_tipRect.transform.position.x);
		if(diffY < m_tipRect.GetComponent<Renderer> ().bounds.size.y / 2){
			if(diffX < m_tipRect.GetComponent<Renderer> ().bounds.size.x / 2){
				// Removing the collider and OnMouseAction means the dropped shape can't be grabbed
				// again.
				Destroy(m_clickRect.GetComponent<PolygonCollider2D>());
				Destroy(m_clickRect.GetComponent<OnMouseAction>());
				// Fades the line out as the shape leaves it.
				iTween.ColorTo(m_clickLine,iTween.Hash("a",0,"easeType","linear","time",0.25f));
				if(m_currentLevel < 2){
					// Level 0: one drop decides the test, and the shape is right when its value
					// equals the target's name.
					if(m_currentLevel == 0){
						iTween.MoveTo(m_clickRect,iTween.Hash("position",m_tipRect.transform.position,"easeType","linear","time",0.25f));
						if(m_clickRect.name == m_tipRect.name){
							m_currentTestIsCorrect = true;
							// MoveTo on this manager's own object with only a time serves as a
							// timer for the named callback. Callback names are strings, so
							// renaming Finish, ContinueClick or MoveErrorRect breaks these calls.
							iTween.MoveTo(gameObject,iTween.Hash("time",0.5f,"oncomplete","Finish","onCompleteTarget",gameObject));
						}
						else{
							m_currentTestIsCorrect = false;
							iTween.MoveTo(gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveErrorRect","onCompleteTarget",gameObject));
						}
					}
					else{
						// Level 1: two drops make a test. Values pair up by (n + 1) / 2, so 1 and
						// 2 give 1, 3 and 4 give 2, and 5 and 6 give 3. The second shape must
						// share the first one's pair, e.g. 3 then 4 passes and 3 then 5 fails.
						m_clickNum ++;
						if(m_clickNum == 1){//第一次点击的名字用于以后的比较
							m_OneName = m_clickRect.name;
						}
						if(m_clickNum > 1){
							if((int.Parse(m_OneName) + 1)/2 == (int.Parse(m_clickRect.name) + 1)/2 && m_currentTestIsCorrect){
								m_currentTestIsCorrect = true;
							}
							else{
								m_currentTestIsCorrect = false;
							}
						}
						// The target must also have a slot child named after the shape.
						if(m_tipRect.transform.Find(m_clickRect.name) && m_currentTestIsCorrect){
							iTween.MoveTo(m_clickRect,iTween.Hash("position",m_tipRect.transform.Find(m_clickRect.name).position,"easeType","linear","time",0.25f));
							if(m_clickNum == 2){
								iTween.MoveTo(gameObject,iTween.Hash("time",0.3f,"oncomplete","Finish","onCompleteTarget",gameObject));
							}
							else{
								iTween.MoveTo(gameObject,iTween.Hash("time",0.3f,"oncomplete","ContinueClick","onCompleteTarget",gameObject));
							}
						}
						else{
							m_currentTestIsCorrect = false;
							iTween.MoveTo(m_clickRect,iTween.Hash("position",m_tipRect.transform.position,"easeType","linear","time",0.25f));
							// A wrong first drop still lets play continue; the next drop then
							// fails the correctness check above and ends the test through
							// MoveErrorRect.
							if(m_clickNum > 1){
								iTween.MoveTo(gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveErrorRect","onCompleteTarget",gameObject));
							}
							else{
								iTween.MoveTo(gameObject,iTween.Hash("time",0.3f,"oncomplete","ContinueClick","onCompleteTarget",gameObject));
							}
						}
					}
				}
				else if(int.Parse(m_tipRect.name) < 3){
					// Handles targets named 1 or 2, which the last-test codes 11 and 22 produce
					// above level 2.
					m_clickNum ++;
					if(m_clickNum == 1){//第一次点击的名字用于以后的比较
						m_OneName = m_clickRect.name;
					}
					if(m_clickNum > 1){
						// For target 2, each later shape must be on the same side of 3 as the
						// first: both at most 3, or both above it.
						if(m_tipRect.name == "2"){
							if(int.Parse(m_OneName) > 3 && int.Parse(m_clickRect.name) <= 3){
								m_currentTestIsCorrect = false;
							}
							if(int.Parse(m_OneName) <= 3 && int.Parse(m_clickRect.name) > 3){
								m_currentTestIsCorrect = false;
							}
						}
					}
					if(m_tipRect.transform.Find(m_clickRect.name) && m_currentTestIsCorrect){
						iTween.MoveTo(m_clickRect,iTween.Hash("position",m_tipRect.transform.Find(m_clickRect.name).position,"easeType","linear","time",0.25f));
						// Target 1 takes four shapes and target 2 takes three.
						if((m_tipRect.name == "1" && m_clickNum == 4) || (m_tipRect.name == "2" && m_clickNum == 3)){
							iTween.MoveTo(gameObject,iTween.Hash("time",0.3f,"oncomplete","Finish","onCompleteTarget",gameObject));
						}
						else{
							iTween.MoveTo(gameObject,iTween.Hash("time",0.3f,"oncomplete","ContinueClick","onCompleteTarget",gameObject));
						}
					}
					else{
						m_currentTestIsCorrect = false;
						iTween.MoveTo(m_clickRect,iTween.Hash("position",m_tipRect.transform.position,"easeType","linear","time",0.25f));
						if(m_clickNum > 1){
							iTween.MoveTo(gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveErrorRect","onCompleteTarget",gameObject));
						}
						else{
							iTween.MoveTo(gameObject,iTween.Hash("time",0.3f,"oncomplete","ContinueClick","onCompleteTarget",gameObject));
						}
					}
				}
				else{
					m_clickNum ++;
					// Target 3 takes four shapes, or three once a 6 has been dropped; t_num holds
					// that count.
					if(m_tipRect.name == "3"){
						m_clickObjList.Add(m_clickRect);
						int t_num = 4;
						for(int i = 0;i < m_clickObjList.Count;i++){
							if(m_clickObjList[i].name =="6"){
								t_num = 3;
							}
						}
						// If the first shape is below 5 it takes slot 1, and later shapes below 5
						// take the slot matching the drop count, or slot 2 once a 6 is in. A 6
						// before the fourth drop takes slot 6, while a 5, or a 6 on the fourth
						// drop, is wrong.
						if(int.Parse(m_clickObjList[0].name) < 5){
							if(m_clickNum == 1){
								iTween.MoveTo(m_clickRect,iTween.Hash("position",m_tipRect.transform.Find("1").position,"easeType","linear","time",0.25f));
							}
							else if(int.Parse(m_clickRect.name) < 5){
								if( t_num == 3){
									iTween.MoveTo(m_clickRect,iTween.Hash("position",m_tipRect.transform.Find("2").position,"easeType","linear","time",0.25f));
								}
								else{
									iTween.MoveTo(m_clickRect,iTween.Hash("position",m_tipRect.transform.Find(m_clickNum.ToString()).position,"easeType","linear","time",0.25f));
								}
							}
							else if(m_clickRect.name == "6" && m_clickNum < 4){
								iTween.MoveTo(m_clickRect,iTween.Hash("position",m_tipRect.transform.Find("6").position,"easeType","linear","time",0.25f));
							}
							else if(m_clickRect.name == "5" || (m_clickNum == 4 && m_clickRect.name == "6")){
								m_currentTestIsCorrect = false;
								iTween.MoveTo(m_clickRect,iTween.Hash("position",m_tipRect.transform.position,"easeType","linear","time",0.25f));
							}
						}
						else if(m_clickObjList[0].name == "6"){
							// If a 6 comes first it takes slot 5, and later shapes below 5 shift
							// up one slot, e.g. the second drop takes slot 3; a 5 is wrong.
							if(m_clickNum == 1){
								iTween.MoveTo(m_clickRect,iTween.Hash("position",m_tipRect.transform.Find("5").position,"easeType","linear","time",0.25f));
							}
							else if(int.Parse(m_clickRect.name) < 5){
								iTween.MoveTo(m_clickRect,iTween.Hash("position",m_tipRect.transform.Find((m_clickNum + 1).ToString()).position,"easeType","linear","time",0.25f));
							}
							else if(m_clickRect.name == "5"){
								m_currentTestIsCorrect = false;
								iTween.MoveTo(m_clickRect,iTween.Hash("position",m_tipRect.transform.position,"easeType","linear","time",0.25f));
							}
						}
						else{
							// A first shape of 5 fails the test.
							m_currentTestIsCorrect = false;
							iTween.MoveTo(m_clickRect,iTween.Hash("position",m_tipRect.transform.position,"easeType","linear","time",0.25f));
						}
						if(m_currentTestIsCorrect){
							if(m_clickNum == t_num){
								iTween.MoveTo(gameObject,iTween.Hash("time",0.3f,"oncomplete","Finish","onCompleteTarget",gameObject));
							}
							else{
								iTween.MoveTo(gameObject,iTween.Hash("time",0.3f,"oncomplete","ContinueClick","onCompleteTarget",gameObject));
							}
						}
						else{
							if(m_clickNum > 1){
								iTween.MoveTo(gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveErrorRect","onCompleteTarget",gameObject));
							}
							else{
								iTween.MoveTo(gameObject,iTween.Hash("time",0.3f,"oncomplete","ContinueClick","onCompleteTarget",gameObject));
							}
						}
					}
					else{
						// Target 4: the first shape decides the rule, and a 2 hands that choice to
						// the second shape. With 1 in charge, no shape above 2 may follow and two
						// drops finish; with a value above 2 in charge, a 1 is wrong and three
						// drops finish.
						if(m_clickNum == 1){//第一次点击的名字用于以后的比较
							m_OneName = m_clickRect.name;
						}
						
						if(m_OneName == "2" && m_clickNum == 2){
							m_OneName = m_clickRect.name;
						}
						if(m_OneName == "1"){
							if(int.Parse(m_clickRect.name) > 2){
								m_currentTestIsCorrect = false;
							}
						}
						if(int.Parse(m_OneName) > 2){
							if(m_clickRect.name == "1"){
								m_currentTestIsCorrect = false;
							}
						}
						if(m_tipRect.transform.Find(m_clickRect.name) && m_currentTestIsCorrect){
							iTween.MoveTo(m_clickRect,iTween.Hash("position",m_tipRect.transform.Find(m_clickRect.name).position,"easeType","linear","time",0.25f));
							if((m_OneName == "1" && m_clickNum == 2) || (int.Parse(m_OneName) > 2 && m_clickNum == 3)){
								iTween.MoveTo(gameObject,iTween.Hash("time",0.3f,"oncomplete","Finish","onCompleteTarget",gameObject));
							}
							else{
								iTween.MoveTo(gameObject,iTween.Hash("time",0.3f,"oncomplete","ContinueClick","onCompleteTarget",gameObject));
							}
						}
						else{
							// Unlike the other rules, a wrong drop here ends the test at once,
							// even on the first drop.
							m_currentTestIsCorrect = false;
							iTween.MoveTo(m_clickRect,iTween.Hash("position",m_tipRect.transform.position,"easeType","linear","time",0.25f));
							iTween.MoveTo(gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveErrorRect","onCompleteTarget",gameObject));
						}
					}
				}
			}
			else{
				// Dropped beside the target: the shape slides back to hang under its line, and the
				// drag can be retried.
				m_noClick = true;
				if(m_currentLevel == 0){
					// The rest offset is one line length: 1.34 at scale 1, or 2.68 at scale 2.
					iTween.MoveTo(m_clickRect,iTween.Hash("x",m_clickLine.transform.position.x,"y",m_clickLine.transform.position.y - 1.34f,"easeType","linear","time",0.5f));
				}
				else{
					iTween.MoveTo(m_clickRect,iTween.Hash("x",m_clickLine.transform.position.x,"y",m_clickLine.transform.position.y - 2.68f,"easeType","linear","time",0.5f));
				}
				iTween.MoveTo(gameObject,iTween.Hash("time",0.5f,"oncomplete","ContinueClick","onCompleteTarget",gameObject));
			}
		}
		else{
			// Dropped above or below the target: the same slide back as a horizontal miss.
			m_noClick = true;
			if(m_currentLevel == 0){
				iTween.MoveTo(m_clickRect,iTween.Hash("x",m_clickLine.transform.position.x,"y",m_clickLine.transform.position.y - 1.34f,"easeType","linear","time",0.5f));
			}
			else{
				iTween.MoveTo(m_clickRect,iTween.Hash("x",m_clickLine.transform.position.x,"y",m_clickLine.transform.position.y - 2.68f,"easeType","linear","time",0.5f));
			}
			iTween.MoveTo(gameObject,iTween.Hash("time",0.5f,"oncomplete","ContinueClick","onCompleteTarget",gameObject));
		}
	}
	/// <summary>
	/// Undoes the drag state set in MouseActions and MouseUp so that the next shape can be grabbed;
	/// the line returns upright at the level's scale.
	/// </summary>
	private void ContinueClick(){
		m_noClick = false;
		m_clickLine.transform.eulerAngles = new Vector3(0,0,0);
		if(m_currentLevel == 0)
			m_clickLine.transform.localScale = new Vector3 (1, 1, 1);
		else{
			m_clickLine.transform.localScale = new Vector3 (1, 2, 1);
		}
		// The shape's sorting order drops by 10 and then 1, and the line's by 10, matching the
		// amounts added on mouse down.
		SpriteRenderer t_spr = m_clickRect.GetComponent<SpriteRenderer> ();
		t_spr.sortingOrder = t_spr.sortingOrder -10;
		SpriteRenderer t_lineSprite = m_clickLine.GetComponent<SpriteRenderer> ();
		t_lineSprite.sortingOrder = t_lineSprite.sortingOrder -10;
		SpriteRenderer t_rectSprite = m_clickRect.GetComponent<SpriteRenderer> ();
		t_rectSprite.sortingOrder = t_rectSprite.sortingOrder -1;
		m_clickRect = null;
		m_clickLine = null;
		m_duringAnimation = false;
	}
	/// <summary>
	/// Tints the offending shape red and moves p_beaconMiddle to 0.25 inside the shape's left edge.
	/// It then lowers the shape to the player's level before Finish reports failure.
	/// </summary>
	private void MoveErrorRect(){
		m_clickRect.GetComponent<SpriteRenderer>().color = Color.red;
		p_beaconMiddle.transform.position = new Vector3 (m_clickRect.transform.position.x - (m_clickRect.GetComponent<Renderer> ().bounds.size.x / 2) + 0.25f, 0, 0);
		// Player center minus half its height gives its bottom; adding half the shape's height
		// puts the shape's center so its bottom lines up there.
		float t_height = p_player.transform.position.y - p_player.GetComponent<Renderer>().bounds.size.y / 2 + m_clickRect.GetComponent<Renderer> ().bounds.size.y / 2;
		iTween.MoveTo (m_clickRect, iTween.Hash ("y",t_height ,"easeType", "linear", "time", 0.5f,"oncomplete","Finish","onCompleteTarget",gameObject));
	}
}
