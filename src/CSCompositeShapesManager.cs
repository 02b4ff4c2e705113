/*
 * Runs a drag-and-drop shape puzzle in which the player assembles a target shape from four
 * candidate pieces across a fixed number of rounds. InitGameVariables draws every round's data up
 * front: the target shape, four piece codes and a shuffled x position for each. BuildSectionUI
 * builds one round from that data under a single parent object. Mouse down starts a drag, Update
 * makes the piece follow the cursor, and mouse up hit-tests the drop against the target. Timed
 * iTween callbacks then finish the drop and clear m_duringAnimation, which blocks all input until
 * they run.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSCompositeShapesManager : SectionManager {


	private GameObject m_parent;
	private GameObject m_tipRect;
	private GameObject m_clickRect;
	/// <summary>
	/// Faded copy left at the dragged piece's start position; a piece dropped outside the target
	/// animates back to it.
	/// </summary>
	private GameObject m_clickRectTemp;
	private GameObject m_BKUp;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set on mouse up and cleared only by an iTween callback or NewTest, so no input is handled
	/// while a drop resolves.
	/// </summary>
	private bool m_duringAnimation;
	private int m_maxTest = 7;
	private int m_currentLevel;
	private int[] m_num;
	/// <summary>
	/// Four piece codes per round, each shape number times ten plus a piece index; for example, 52
	/// is child "5_2" of shape 5.
	/// </summary>
	private int[][] m_num1;
	/// <summary>
	/// Shuffled x positions of the four candidate pieces per round, a permutation of -6, -3, 3 and
	/// 6.
	/// </summary>
	private float[][] m_pos;
	private List<GameObject> m_buttonRect = new List<GameObject>();
	private bool m_isClick;
	/// <summary>
	/// Number of drops still to make, starting at the target's piece count; wrong and correct drops
	/// onto the target both lower it.
	/// </summary>
	private int m_clickNum;

	private GameObject m_BK;
	private GameObject m_BK1;
	private GameObject m_rectPrefab;


	void Start() {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();
	}
	void Update() {
		// The piece tracks the cursor in world space with z forced to 0.
		if(m_isClick==true && m_clickRect && !p_blocked) {
			Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			m_clickRect.transform.position=new Vector3(target.x, target.y, 0);
		}
	}
	
	protected override void LoadAssetBundle() {
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section3_BK");
		m_BK1 = p_assetBundle.LoadAsset<GameObject>("Section3_BKUp");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_rect"); 
	}
	
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		m_currentTestIsCorrect = true;
		// From level 3 on, a game has four rounds with fixed shapes 8 to 11 instead of seven
		// random ones.
		if(m_currentLevel >=3) {
			m_maxTest = 4;
		}
		m_num = new int[m_maxTest];
		m_num1 = new int[m_maxTest][];
		m_pos = new float[m_maxTest][];
		for(int num = 0; num< m_maxTest; num++) {
			if(m_currentLevel == 0) {
				m_num[num] = Random.Range(1,6); 
			}else if(m_currentLevel == 1) {
				m_num[num] = Random.Range(1,9); 
			}else if(m_currentLevel == 2) {
				m_num[num] = Random.Range(1,11); 
			}else {
				m_num[num] = 8 + num; 
			}
			m_num1[num] = new int[4];	
			m_pos[num] = new float[4];
			int t = 0;
			
			// Each non-"enter" child of the target is a correct piece named "shape_index"; joining
			// the two parts gives the same code as shape*10+index, so "10_2" becomes 102.
			foreach(Transform child in m_rectPrefab.transform.Find(m_num[num].ToString()).transform) {
				if(child.gameObject.name != "enter") {
					string[] t1 = child.gameObject.name.Split('_');
					m_num1[num][t] = int.Parse(t1[0] + t1[1]);
					t++;
				}
			}
			// Slots left after the correct pieces become distractors, each a random piece of
			// another shape from 1 to 11, skipping this round's shape and shape 3.
			for(int i = t; i<4; i++) {
				int i1 = Random.Range(1,12);
				while(i1 == m_num[num] || i1 == 3) {
					i1 = Random.Range(1,12);
				}
				int i2 = 1;
				foreach(Transform child in m_rectPrefab.transform.Find(i1.ToString()).transform) {
					if(child.gameObject.name != "enter") {
						i2++;
					}
				}
				// i2 is the piece count plus one, so a shape with three pieces yields an index
				// from 1 to 3.
				i2 = Random.Range(1,i2);
				m_num1[num][i] = i1 * 10 + i2;
			}
			List<int> t2 = new List<int>();
			t2.Add(1);t2.Add(2);t2.Add(3);t2.Add(4);
			int x = 0;
			// Picks without repeats from the four slots, so each candidate lands at a different x.
			for(int i = 0; i<4; i++) {
				x = Random.Range(0, t2.Count);
				if(t2[x] == 1) {
					m_pos[num][i] = -6f;
				}else if(t2[x] == 2) {
					m_pos[num][i] = -3f;
				}else if(t2[x] == 3) {
					m_pos[num][i] = 3f;
				}else {
					m_pos[num][i] = 6f;
				}
				t2.Remove(t2[x]);
			}
			// A round with the same shape as the one before it is regenerated by reusing this
			// index.
			if(num >0 && m_num[num] == m_num[num-1]) {
				num--;
			}
		}
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		m_BKUp = Instantiate(m_BK1);
		m_BKUp.transform.position = new Vector3(0, 5.6f,0);
	}
	
	protected override void BuildSectionUI() {
		m_parent = new GameObject("Parent");
		//问题框
		m_currentTestIsCorrect = true;
		m_isClick = false;
		m_tipRect = Instantiate(m_rectPrefab.transform.Find(m_num[m_currentTest].ToString()).gameObject);
		// Places the target so its bottom edge sits at y -2.94.
		m_tipRect.transform.position = new Vector3(0, -2.94f+m_tipRect.GetComponent<Renderer>().bounds.size.y/2, 0);
		m_tipRect.transform.SetParent(m_parent.transform);
		m_clickNum = 0;
		foreach(Transform child in m_tipRect.transform) {
			if(child.gameObject.name != "enter") {
				m_clickNum++;
			}
		}
		Debug.Log(m_clickNum);
		//buttonRect
		GameObject t = null; 
		for(int i = 0; i< 4; i++) {
			// Decodes the piece code: code/10 is the shape, code%10 the piece index.
			t = Instantiate(m_rectPrefab.transform.Find((m_num1[m_currentTest][i]/10).ToString()).transform.Find((m_num1[m_currentTest][i]/10).ToString() + "_" + (m_num1[m_currentTest][i] % 10).ToString()).gameObject);
			t.name = (m_num1[m_currentTest][i]/10).ToString() + "_" + (m_num1[m_currentTest][i] % 10).ToString();
			t.SetActive(true);
			// Bottom edge of each candidate sits at y 2.17.
			t.transform.position = new Vector3(m_pos[m_currentTest][i], 2.17f+t.GetComponent<Renderer>().bounds.size.y/2, 0);
			t.AddComponent<BoxCollider2D>();
			t.AddComponent<OnMouseAction>();
			t.GetComponent<SpriteRenderer>().sortingOrder = 10;
			t.transform.SetParent(m_parent.transform);
			m_buttonRect.Add(t);
		}
		p_player.transform.localScale = new Vector3(0.90f, 0.90f, 1);
		p_player.transform.position = new Vector3(-9, -4.5f, 0);
	}
    
	//处理鼠标动作
	protected override void MouseActions(GameObject sender, string eventString) {
		if(m_duringAnimation) return;
		base.MouseActions(sender, eventString);
		if(p_blocked == true) return;
		
		if(sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}
		
		if(sender.transform.parent == p_statusBar.transform) return;
		
		if(eventString == "enter") {
			MouseActionEnter(sender);
		}
		if(eventString == "exit") {
			MouseActionExit(sender);
		}
		if(eventString == "down") {
			MouseActionDown(sender);
		}
		if(eventString == "up") {
			m_duringAnimation = true;
			m_isClick = false;
			// An up event with nothing dragged releases the lock at once.
			if(m_clickRect) {
				MouseUp();
			}else {
				m_duringAnimation = false;
			}
		}
	}
	
	private void MouseActionDown(GameObject sender) {
		m_isClick = true;
		m_clickRectTemp = Instantiate(sender);
		m_clickRectTemp.transform.position = sender.transform.position;
		Destroy(m_clickRectTemp.GetComponent<BoxCollider2D>());
		Destroy(m_clickRectTemp.GetComponent<OnMouseAction>());
		m_clickRectTemp.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.25f);
		m_clickRectTemp.transform.SetParent(m_parent.transform);
		// Draws the dragged piece above the others; ContinueClick lowers it again if the drop
		// misses.
		sender.GetComponent<SpriteRenderer>().sortingOrder ++;
		m_clickRect = sender;
	}
	
	private void MouseActionEnter(GameObject sender) {
		
	}
	
	private void MouseActionExit(GameObject sender) {
	}
	
	protected override void NewTest() {
		if(m_parent) {
			// The parent holds the target, the candidates and any faded copy, so one Destroy
			// clears the round.
			Destroy(m_parent);
		}
		m_buttonRect.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
	}
	
	private void RedoCurrentTest() {
		// A redone round no longer counts as correct. The flag is cleared after NewTest, because
		// BuildSectionUI sets it to true.
		NewTest();
		m_currentTestIsCorrect = false;
	}
	
	private void Finish() {
		p_player.SetActive(true);
		if(m_currentTestIsCorrect) {
			m_currentTest ++;
			float startPoint = (float)m_currentTest/m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(startPoint);
		}else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	private void MouseUp() {
		// A drop counts as on the target when the piece's centre lies within half the target's
		// bounds on both axes.
		float t1 = Mathf.Abs(m_clickRect.transform.position.y-m_tipRect.transform.position.y);
		float t2 = Mathf.Abs(m_clickRect.transform.position.x-m_tipRect.transform.position.x);
		if(t1 < m_tipRect.GetComponent<Renderer>().bounds.size.y/2) {
			if(t2 < m_tipRect.GetComponent<Renderer>().bounds.size.x/2){
				// The piece can no longer be dragged once it is on the target, right or wrong.
				Destroy(m_clickRect.GetComponent<PolygonCollider2D>());
				Destroy(m_clickRect.GetComponent<OnMouseAction>());
				m_clickNum --;
				// The piece belongs to the target when it has a child of the same name; after any
				// wrong drop the round stays marked wrong.
				if(m_tipRect.transform.Find(m_clickRect.name) && m_currentTestIsCorrect) {
					m_clickRect.GetComponent<SpriteRenderer>().sortingOrder = m_tipRect.transform.Find(m_clickRect.name).GetComponent<SpriteRenderer>().sortingOrder;
					iTween.MoveTo(m_clickRect, iTween.Hash("position", m_tipRect.transform.Find(m_clickRect.name).position, "easeType", "linear", "time", 0.25));
					if(m_clickNum == 0) {
						Destroy(m_clickRectTemp);
						// A MoveTo on this object with only a time works as a delay before the
						// named callback runs.
						iTween.MoveTo(gameObject, iTween.Hash("time",0.3,"oncomplete","Finish", "onCompleteTarget",gameObject));
					}else {
						iTween.MoveTo(gameObject, iTween.Hash("time",0.3,"oncomplete","ContinueClick1", "onCompleteTarget",gameObject));
					}
				}else {
					m_currentTestIsCorrect = false;
					iTween.MoveTo(m_clickRect, iTween.Hash("position", m_tipRect.transform.position, "easeType", "linear", "time", 0.25));
					iTween.MoveTo(gameObject, iTween.Hash("time",0.5,"oncomplete","MoveErrorRect", "onCompleteTarget",gameObject));
				}
			}else{
				// A miss on x returns the piece to its faded copy's position, as does a miss on y
				// below.
				iTween.MoveTo(m_clickRect, iTween.Hash("x", m_clickRectTemp.transform.position.x, "y", m_clickRectTemp.transform.position.y, "easeType", "linear", "time", 0.5));
				iTween.MoveTo(gameObject, iTween.Hash("time",0.55,"oncomplete","ContinueClick", "onCompleteTarget",gameObject));
			}
		}else {
			iTween.MoveTo(m_clickRect, iTween.Hash("x", m_clickRectTemp.transform.position.x, "y", m_clickRectTemp.transform.position.y, "easeType", "linear", "time", 0.5));
			iTween.MoveTo(gameObject, iTween.Hash("time",0.55,"oncomplete","ContinueClick", "onCompleteTarget",gameObject));
		}
	}
	/// <summary>
	/// A placed piece keeps the sorting order it took from the target, so unlike ContinueClick
	/// nothing is lowered here.
	/// </summary>
	private void ContinueClick1() {
		Destroy(m_clickRectTemp);
		m_clickRect = null;
		m_duringAnimation = false;
	}
	private void ContinueClick() {
		Destroy(m_clickRectTemp);
		m_clickRect.GetComponent<SpriteRenderer>().sortingOrder = m_clickRect.GetComponent<SpriteRenderer>().sortingOrder - 1;
		m_clickRect = null;
		m_duringAnimation = false;
	}
	private void MoveErrorRect() {
		m_clickRect.GetComponent<SpriteRenderer>().color = Color.red;
		// Marks the wrong piece red, puts the beacon near its left edge, then drops it until its
		// bottom aligns with the player's bottom before Finish runs.
		p_beaconMiddle.transform.position = new Vector3(m_clickRect.transform.position.x - m_clickRect.GetComponent<Renderer>().bounds.size.x/2 + 0.25f, 0,0);
		float targetPosY = p_player.transform.position.y - p_player.GetComponent<Renderer>().bounds.size.y/2 + m_clickRect.GetComponent<Renderer>().bounds.size.y/2;
		iTween.MoveTo(m_clickRect, iTween.Hash("y",targetPosY, "easeType", "linear", "time", 0.5,"oncomplete","Finish", "onCompleteTarget",gameObject));
	}
}
