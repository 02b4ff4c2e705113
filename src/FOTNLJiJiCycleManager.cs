/*
 * Runs a fraction exercise on a number line in which the player lays unit squares end to end so
 * that a ladder is reached. InitGameVariables picks a denominator per level and a numerator for
 * each test. BuildSectionUI then places the line, a start block under the player, six clickable
 * borders, six yellow squares each 1/denominator of a segment wide, and a faded ladder numerator
 * squares past Point0. MouseActions highlights squares up to the chosen border and commits by
 * trimming the square list and starting MyAnimation, which leads to Finish. NewTest tears the
 * scene down and rebuilds it from the same fields, and m_duringAnimation blocks input in between.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
using System;

public class FOTNLJiJiCycleManager : SectionManager
{

	private GameObject m_line;
	private GameObject m_yellowSquare;
	private GameObject m_choiceBorder;
	private GameObject m_parent;
	private GameObject m_squareParent;
	private GameObject m_ladder;
	/// <summary>
	/// Holds the border tapped on a tablet until the confirm button commits it; null means nothing
	/// is selected.
	/// </summary>
	private GameObject m_clickObj;
	
	private Sprite m_BGPrefab;
	private GameObject m_linePrefab;
	private GameObject m_yellowSquarePrefab;
	private GameObject m_choiceBorderPrefab;
	private GameObject m_ladderPrefab;
	
	/// <summary>
	/// Border i and square i share an index, so selecting border i means keeping squares 0 through
	/// i.
	/// </summary>
	private List<GameObject> m_choiceborderList=new List<GameObject>();
	private List<GameObject> m_squareList= new List <GameObject>();
	private List<GameObject> m_lineStartPos=new List<GameObject> ();
	private List<GameObject> m_lineEndPos=new List<GameObject> ();
	
	/// <summary>
	/// Sets the number of tests per section and the length of the per-test numerator and
	/// denominator arrays.
	/// </summary>
	private int m_maxTest=7;
	private int m_currentTest;
	
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	private int[] m_denoNum;
	private int[] m_numerNum;
	
	// Use this for initialization
	void Start ()
	{
		BuildCommonUI ();
		LoadAssetBundle ();
		LoadFont ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	protected override void LoadAssetBundle ()
	{
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1_1");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Line");
		m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_YellowSquare");
		m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_ChoiceBorder");
		m_ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Ladder");
	}
	
	protected void LoadFont ()
	{
		
		// Fonts go onto the prefabs before anything is instantiated, so every copy that
		// BuildSectionUI makes already carries them.
		Font numeralFont = ResourceManager.Instance.defaultChineseFont;
		for (int i = 0; i < 4; i++) {
			m_linePrefab.transform.Find ("Point" + i).Find ("Num").GetComponent<TextMesh> ().font = numeralFont;
			// A TextMesh draws with its renderer's material, so the font's material is assigned
			// together with the font.
			m_linePrefab.transform.Find ("Point" + i).Find ("Num").GetComponent<MeshRenderer> ().material = numeralFont.material;
		}
		
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<TextMesh>().font = numeralFont;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<MeshRenderer>().material = numeralFont.material;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<TextMesh>().font = numeralFont;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<MeshRenderer>().material = numeralFont.material;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<TextMesh>().font = numeralFont;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<MeshRenderer>().material = numeralFont.material;

	}
	
	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		// The arrays are indexed by m_currentTest, which Finish advances only after a correct
		// answer.
		m_denoNum=new int[m_maxTest];
		m_numerNum =new int [m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			
			if(m_currentLevel==0){
				m_denoNum[i]=1;
				// Random.Range with ints excludes its upper bound, so this gives 1 to 4. A single
				// reroll makes an immediate repeat less likely but does not rule it out.
				m_numerNum[i]=UnityEngine.Random.Range(1,5);
				if(i!=0 && m_numerNum[i]==m_numerNum[i-1]){
					m_numerNum[i]=UnityEngine.Random.Range(1,5);
				}
				
			}else if (m_currentLevel==1){
				// For example, at level 1 a numerator of 3 makes the target 3/2, which is one and
				// a half segments from Point0.
				m_denoNum[i]=2;
				m_numerNum[i]=UnityEngine.Random.Range(1,6);
				if(i!=0 && m_numerNum[i]==m_numerNum[i-1]){
					m_numerNum[i]=UnityEngine.Random.Range(1,5);
				}
				
			}else if (m_currentLevel==2){
				m_denoNum[i]=4;
				m_numerNum[i]=UnityEngine.Random.Range(1,6);
				if(i!=0 &&m_numerNum[i]==m_numerNum[i-1]){
					m_numerNum[i]=UnityEngine.Random.Range(1,6);
				}
				
			}else if (m_currentLevel==3){
				m_denoNum[i]=3;
				m_numerNum[i]=UnityEngine.Random.Range(1,6);
				if(i!=0 &&m_numerNum[i]==m_numerNum[i-1]){
					m_numerNum[i]=UnityEngine.Random.Range(1,6);
				}
			}
		}
	}
	
	protected override void BuildSectionUI ()
	{
		//Change Confirm button to image on iOS
		ChangeiOSConfirmButton (false);
		
		//Background
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;
		
		// The line is instantiated again on every NewTest, so it picks up level-dependent
		// positions from scratch.
		m_line = Instantiate (m_linePrefab);
		m_line.name = "Line";
		m_line.transform.position = new Vector3 (0f, -1f, 0f);
		
		// The prefab's collider and OnMouseAction come off so that the line itself never reaches
		// MouseActions.
		Destroy (m_line.GetComponent<BoxCollider2D> ());
		Destroy (m_line.GetComponent<OnMouseAction> ());
		if (m_currentLevel != 0) {
			// At levels above 0 four points remain, placed 3.2 apart: -4.8, -1.6, 1.6 and 4.8.
			m_line.transform.Find ("Point4").gameObject.SetActive (false);
			for (int i = 0; i < 4; i++) {
				m_line.transform.Find ("Point" + i).position = new Vector3 (-4.8f + i * 3.2f, m_line.transform.Find ("Point" + i).position.y, 0f);
			}
		}
		
		m_yellowSquare = Instantiate (m_yellowSquarePrefab);
		m_yellowSquare.name = "YellowSquare";
		m_yellowSquare.GetComponent<SpriteRenderer> ().enabled = false;
		m_yellowSquare.transform.Find ("Bg").gameObject.SetActive (true);
		// The start block is left of the line at x = -8, and half its height is added so that its
		// bottom rests on the line.
		m_yellowSquare.transform.position = new Vector3 (-8, m_line.transform.position.y + m_yellowSquare.GetComponent<Renderer> ().bounds.size.y * 0.5f, 0f);
		if (m_currentLevel == 0) {
			// Scaling by target width over current width makes the block 2 units wide at level 0
			// and 3.2 units wide otherwise.
			m_yellowSquare.transform.localScale = new Vector3 (2f / m_yellowSquare.GetComponent<Renderer> ().bounds.size.x, 1f, 1f);
		} else {
			m_yellowSquare.transform.localScale = new Vector3 (3.2f / m_yellowSquare.GetComponent<Renderer> ().bounds.size.x, 1f, 1f);
		}
		m_yellowSquare.transform.SetParent (m_line.transform);
		
		p_player.transform.localScale = new Vector3 (0.8f, 0.8f, 1);
		// The player stands on top of the start block, 0.3 in from its right edge; the walk
		// distance in MyAnimation is measured from here.
		p_player.transform.position = new Vector3 (-8 + m_yellowSquare.GetComponent<Renderer> ().bounds.size.x - 0.3f, m_yellowSquare.transform.position.y + m_yellowSquare.GetComponent<Renderer> ().bounds.size.y * 0.5f + p_player.GetComponent<Renderer> ().bounds.size.y * 0.5f - 0.05f, 0);
		
		m_parent = new GameObject ("Parent");
		
		for (int i = 0; i < 6; i++) {
			m_choiceBorder = Instantiate (m_choiceBorderPrefab);
			m_choiceBorder.name = i+"";
			if (m_currentLevel == 0) {
				m_choiceBorder.transform.localScale = new Vector3 (3 / m_choiceBorder.GetComponent<Renderer> ().bounds.size.x, 1f, 1f);
			} else {
				m_choiceBorder.transform.localScale = new Vector3 (3.2f / m_choiceBorder.GetComponent<Renderer> ().bounds.size.x, 1f, 1f);
			}
			if (m_currentLevel == 0) {
				// Index i % 3 picks a column and i / 3 a row, giving y = 4 or y = 3. For example,
				// at level 1, i = 4 lands at Point1.x - 0.5 + 0.5 = -1.6 and y = 3.
				m_choiceBorder.transform.position = new Vector3 (m_line.transform.Find ("Point" + (i % 3)).position.x + 1 + (i % 3) * 0.5f, 4 - i / 3 * 1f, 0f);
			} else {
				m_choiceBorder.transform.position = new Vector3 (m_line.transform.Find ("Point" + (i % 3)).position.x - 0.5f + (i % 3) * 0.5f, 4 - i / 3 * 1f, 0f);
			}
			m_choiceBorder.transform.SetParent (m_parent.transform);
			// The added collider and OnMouseAction are what route hover and click events into
			// MouseActions. Each index below gets a hand-set hit box.
			m_choiceBorder.AddComponent <BoxCollider2D> ();
			m_choiceBorder.AddComponent <OnMouseAction> ();
			if (i == 0) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (3.7f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.86f, -0.08f);
			} else if (i == 1) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (4.06f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.69f, -0.08f);
			} else if (i == 2) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (3.8f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.58f, -0.08f);
			} else if (i == 3) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (3.7f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.86f, 0.08f);
			} else if (i == 4) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (4.06f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.69f, 0.08f);
			} else if (i == 5) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (3.8f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.58f, 0.08f);
			}    
			m_choiceborderList.Add (m_choiceBorder);
		}
		
		m_squareParent = new GameObject ("SquareParent");
		for (int i = 0; i < m_choiceborderList.Count; i++) {
			m_yellowSquare = Instantiate (m_yellowSquarePrefab);
			m_yellowSquare.name =i+"";
			m_yellowSquare.transform.position = m_choiceborderList [i].transform.position;
			if(m_currentLevel==0){
				// Dividing by the denominator makes each square one fraction of a segment. At
				// level 2 a square is about 3.2 / 4 = 0.8 wide.
				m_yellowSquare.transform.localScale = new Vector3 (3f / (m_yellowSquare.GetComponent<Renderer> ().bounds.size.x - 0.01f) / (float)(m_denoNum[m_currentTest]), 1f, 1f);
			}else{
				m_yellowSquare.transform.localScale = new Vector3 (3.2f / (m_yellowSquare.GetComponent<Renderer> ().bounds.size.x - 0.01f )/ (float)(m_denoNum[m_currentTest]), 1f, 1f);
			}
			m_yellowSquare.transform.SetParent (m_squareParent.transform);
			m_squareList.Add (m_yellowSquare);		
		}
		
		m_ladder = Instantiate (m_ladderPrefab);
		m_ladder.name = "Ladder";
		// The ladder sits numerator square widths past Point0. For example, with numerator 3 at
		// level 2: -4.8 + 3 × 0.8 = -2.4.
		m_ladder.transform.position = new Vector3 (m_line.transform.Find ("Point0").position.x + m_squareList [0].GetComponent<Renderer> ().bounds.size.x * (m_numerNum[m_currentTest]), -0.35f, 0f);
		m_ladder.GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
	}
	
	protected override void MouseActions (GameObject sender, string eventString)
	{
		// Input is ignored from commit until NewTest clears the flag, so squares cannot be
		// reselected while they move.
		if(m_duringAnimation){
			return;
		}
		
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}
		if (sender == p_redo) {
			if(eventString == "down")
			{
				RedoCurrentTest();
			}
		}
		
		// Only the six borders are parented to m_parent, so this test picks out answer clicks, and
		// the border's name gives its index.
		if(sender!=p_iOSConfirmButton && sender.transform.parent == m_parent.transform){
			int index=int.Parse(sender.name);
			
			if(eventString == "enter"){
				if(!ResourceManager.Instance.isTablet ||(ResourceManager.Instance.isTablet && sender!=p_iOSConfirmButton)){
					if(m_clickObj!=null){
						for(int j=0;j<m_squareList.Count;j++){
							m_squareList[j].transform.Find("Bg").gameObject.SetActive(false);
						}
					}
					// Highlighting squares 0 through index previews how many squares the answer
					// will use.
					for(int i=0;i<=index;i++){
						m_squareList[i].transform.Find("Bg").gameObject.SetActive(true);
					}
					if(ResourceManager.Instance.isTablet){
						m_clickObj=sender;
						ChangeiOSConfirmButton(true);
					}
				}
			}
			if(eventString == "exit" && !ResourceManager.Instance.isTablet){
				for(int j=0;j<m_squareList.Count;j++){
					m_squareList[j].transform.Find("Bg").gameObject.SetActive(false);
				}
				
				if(ResourceManager.Instance.isTablet){
					m_clickObj=sender;
					ChangeiOSConfirmButton(false);
				}
			}
			// On tablets a tap only previews the answer and shows the confirm button; the commit
			// happens in the confirm branch further down.
			if(eventString == "down"  && ResourceManager.Instance.isTablet){
				if(m_clickObj!=null){
					for(int j=0;j<m_squareList.Count;j++){
						m_squareList[j].transform.Find("Bg").gameObject.SetActive(false);
					}
				}
				for(int i=0;i<=index;i++){
					m_squareList[i].transform.Find("Bg").gameObject.SetActive(true);
				}
				if(ResourceManager.Instance.isTablet){
					m_clickObj=sender;
					ChangeiOSConfirmButton(true);
				}
			}
			// With a mouse, a click commits at once. Borders are destroyed and squares above index
			// are removed, leaving index + 1 squares; for example, index 2 keeps three.
			if (eventString == "down" && !ResourceManager.Instance.isTablet) {
				m_duringAnimation=true;
				for(int j=0;j<m_choiceborderList.Count;j++){
					Destroy(m_parent);
				}
				// Destroying the objects and then removing the same number of entries from the end
				// of the list keeps m_squareList free of destroyed entries for MyAnimation.
				for(int j=index+1;j<m_squareList.Count;j++){
					Destroy(m_squareList[j]);
				}
				for(int j=index+1;j<m_choiceborderList.Count;j++){
					m_squareList.Remove(m_squareList[m_squareList.Count-1]);
				}
				StartCoroutine (MyAnimation ());
			}
		}else if(eventString == "down" && sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet){
			// A confirm press with no border selected does nothing.
			if(m_clickObj==null)return;
			m_duringAnimation=true;
			for(int i=0;i<m_choiceborderList.Count;i++){
				Destroy(m_parent);
			}
			// This trims the squares in the same way as the mouse branch, using the stored
			// selection, because the sender here is the confirm button.
			for(int i=int.Parse(m_clickObj.name)+1;i<m_squareList.Count;i++){
				Destroy(m_squareList[i]);
			}
			for(int i=int.Parse(m_clickObj.name)+1;i<m_choiceborderList.Count;i++){
				m_squareList.Remove(m_squareList[m_squareList.Count-1]);
			}
			StartCoroutine (MyAnimation ());
			if(ResourceManager.Instance.isTablet){
				sender=m_clickObj;
				m_clickObj=null;
				ChangeiOSConfirmButton(false);
			}
		}
	}
	
	/// <summary>
	/// Marks the test as not correct and rebuilds it with the same numerator and denominator, since
	/// m_currentTest does not change.
	/// </summary>
	private void RedoCurrentTest ()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		}
	}
	
	protected override void NewTest ()
	{
		// Everything BuildSectionUI creates is destroyed and both lists are cleared first, because
		// BuildSectionUI appends to the lists instead of replacing them.
		Destroy(m_squareParent);
		Destroy(m_ladder);
		Destroy(m_line);
		Destroy(m_parent);
		m_squareList.Clear();
		m_choiceborderList.Clear();
		BuildSectionUI ();
		m_duringAnimation=false;
	}
	
	private void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure ();
	}
	
	private void Finish ()
	{
		if (m_currentTestIsCorrect) {
			// Progress is the count of solved tests over m_maxTest. For example, after the third
			// correct test it is 3 / 7, about 0.43.
			m_currentTest++;
			//start from 1
			float m_localCurrentTargetNumber = (float)m_currentTest;
			float currentProgress = m_localCurrentTargetNumber / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (currentProgress);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	
	private IEnumerator WaitOnFailure ()
	{
		// Waits one second, then hands control to OnTestFinished.
		yield return new WaitForSeconds (1.0f);
		OnTestFinished ();
	}
	
	private IEnumerator MyAnimation ()
	{
		
		if (m_squareList.Count == m_numerNum[m_currentTest]) {

		} else {
			// On a wrong count the ladder's sorting order is raised to 5 before the squares move.
			m_ladder.GetComponent<SpriteRenderer> ().sortingOrder = 5;
		}
		for (int i = 0;i<m_squareList.Count; i++) {
			// Square i goes to Point0.x + i × width, moved left by (i + 1) × 0.01, and rests on
			// the line. Each 0.8-second tween is followed by a 0.85-second wait, so the squares
			// arrive one after another.
			iTween.MoveTo (m_squareList [i], iTween.Hash ("x", m_line.transform.Find ("Point0").position.x + i * m_squareList [0].GetComponent<Renderer> ().bounds.size.x - (i + 1) * 0.01f, "y", m_line.transform.position.y + m_squareList [0].GetComponent<Renderer> ().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.85f);
		}
		// The answer is correct only when the number of kept squares equals the numerator, which
		// puts the last square's right edge at the ladder.
		if (m_squareList.Count == m_numerNum[m_currentTest]) {
			m_ladder.GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 1f, 1f, 1f);
			p_playerAnimator.SetInteger ("walkstatus", 1);
			float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
			// Because the move runs at speed 3.5, waiting distance / 3.5 matches the tween's
			// duration before the next animation state starts.
			iTween.MoveBy (p_player, iTween.Hash ("x", m_distance, "speed", 3.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (m_distance / 3.5f);
			p_playerAnimator.SetInteger ("walkstatus", 3);
			// The climb runs from a quarter of the player's height above its centre down to the
			// ladder's bottom edge.
			m_distance = (p_player.transform.position.y + p_player.GetComponent<Renderer> ().bounds.size.y * 0.25f) - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer> ().bounds.size.y * 0.5f);
			iTween.MoveBy (p_player, iTween.Hash ("y", -m_distance, "speed", 3.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (m_distance / 3.5f+0.08f);
			p_playerAnimator.SetInteger ("walkstatus", 4);
			yield return new WaitForSeconds (0.15f);
			m_currentTestIsCorrect = true;
			Finish ();
		} else {
			m_currentTestIsCorrect = false;
			// On failure the beacon marks where the laid squares end, 0.5 past the last square, to
			// show the gap from the ladder.
			p_beaconMiddle.transform.position = new Vector3 (m_line.transform.Find ("Point0").position.x + m_squareList.Count * m_squareList [0].GetComponent<Renderer> ().bounds.size.x + 0.5f, 0, 0);
			Finish ();
		}
	}
}
