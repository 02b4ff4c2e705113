/*
 * Runs a rounding exercise on a number line. One random six-digit number is rounded to finer
 * places over five tests, and the player picks the tick it rounds to. Start loads prefabs, shows
 * the number, and builds the line, a movable rectangle and a hidden index marker for the current
 * test. Mouse input moves the rectangle under a tick, directly on desktop or by
 * select-then-confirm on tablet. A click grades the choice and starts a chain of iTween animations
 * whose oncomplete callbacks lead through ShowIndex to Finish, which reports success or failure to
 * the base class; m_duringAnimation blocks input from that click until NewTest rebuilds the test.
 */
using UnityEngine;
using System;

public class RWNRoundToMultiplePlacesManager : SectionManager {

	private GameObject m_walkingPath;
	private GameObject m_roundOffLine;
	private GameObject m_roundOffRect;
	private GameObject m_roundOffIndex;
	private GameObject m_labelNum;
	/// <summary>
	/// Test index from 0 to m_maxTest - 1. Test t rounds to the nearest 10^(5-t), so test 0 rounds
	/// to hundred thousands and test 4 to tens.
	/// </summary>
	private int m_currentTest;
	private int m_maxTest = 5;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by a grading click and cleared only in NewTest. While it is true, MouseActions ignores
	/// every event.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Generated once in InitGameVariables and shared by every test, so each test rounds the same
	/// number at a finer place.
	/// </summary>
	private int m_Num;

	private string m_state;

	private GameObject m_walkingPathPrefab;
	private GameObject m_roundOffLinePrefab;
	private GameObject m_roundOffRectPrefab;
	private GameObject m_roundOffIndexPrefab;
	private GameObject m_labelPrefab;

	GameObject m_iOSConfirmButton;
	/// <summary>
	/// Tablet only: the tick last selected, which the confirm button grades.
	/// </summary>
	GameObject m_confirmedResult;
	

	// Use this for initialization
	void Start () {
		// Prefabs must be loaded and m_Num chosen before BuildSectionUI reads them.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	protected override void LoadAssetBundle() {
		Font font = ResourceManager.Instance.defaultChineseFont;
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("section2_WalkingPath");
		m_roundOffIndexPrefab = p_assetBundle.LoadAsset<GameObject>("section2_RoundOffIndex");
		m_roundOffLinePrefab = p_assetBundle.LoadAsset<GameObject>("section2_RoundOffLine");
		// Fonts are set on the prefab asset itself, so every line instantiated later inherits
		// them. Ticks are children named "0" to "10", each with a "text" child.
		for (int count = 0; count <= 10; count++){
			m_roundOffLinePrefab.transform.Find(count.ToString()).Find("text").GetComponent<TextMesh>().font = font;
			m_roundOffLinePrefab.transform.Find(count.ToString()).Find("text").GetComponent<MeshRenderer>().material = font.material;
			if(count == 10){
				// Only tick "10" gets its collider offset moved down.
				m_roundOffLinePrefab.transform.Find(count.ToString()).GetComponent<BoxCollider2D>().offset = new Vector2(0, -(1.30f));
			}
		}
		m_roundOffRectPrefab = p_assetBundle.LoadAsset<GameObject>("section2_RoundOffRect");
		m_labelPrefab = p_assetBundle.LoadAsset<GameObject>("section2_label");
		// Each text mesh in the label prefab's nested hierarchy gets the same font and material.
		m_labelPrefab.GetComponent<TextMesh>().font = font;
		m_labelPrefab.GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("one").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("one").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("ten").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("ten").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("ten").Find("one").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("ten").Find("one").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("hundred").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("hundred").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("thousand").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("thousand").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<MeshRenderer>().material = font.material;
	}
	
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = 0;
		for(int count = 0; count < 6; count++){
			// With integer arguments Random.Range(1, 10) returns 1 to 9, so every digit is nonzero
			// and m_Num lies between 111111 and 999999.
			m_Num += UnityEngine.Random.Range(1, 10) * (int)Mathf.Pow(10, count);
		}
		m_currentTestIsCorrect = true;
	}
	
	protected override void BuildSectionUI() {
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("BG_section2");
		ChangeiOSConfirmButton(false);

		// The path is created only once and survives NewTest. The player is placed standing on it
		// at x -9 and stays hidden until Finish.
		if (!m_walkingPath){
			m_walkingPath = Instantiate(m_walkingPathPrefab);
			m_walkingPath.transform.Find("walking").gameObject.SetActive(false);
			m_walkingPath.transform.localScale = new Vector3(1, 1, 1);
			m_walkingPath.transform.position = new Vector3(0.0f, -5.4f, 0.0f);
		}
		p_player.transform.position = new Vector3(-9.0f, m_walkingPath.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y / 2.0f, 0.0f);
		p_player.SetActive(false);

		m_labelNum = Instantiate(m_labelPrefab);
		m_labelNum.transform.localPosition = new Vector3(0.0f, 4.0f, 0.0f);
		// Prints thousands, a comma and the remainder, for example 347582 gives "347,582". Since
		// no digit is zero, the remainder always has three digits.
		m_labelNum.GetComponent<TextMesh>().text = (m_Num / 1000).ToString() + "," + (m_Num % 1000).ToString();
		m_labelNum.GetComponent<TextMesh>().color = Color.black;

		m_roundOffLine = Instantiate(m_roundOffLinePrefab);
		m_roundOffLine.transform.position = new Vector3(0.0f, -1.0f, 0.0f);
		// Tick value is base + count * 10^(5-t), where base is m_Num truncated to a multiple of
		// 10^(6-t). Example: t = 1 and 347582 give base 300000 and step 10000, so ticks run from
		// 300000 to 400000.
		for (int count = 0; count < 11; count++){
			if(m_currentTest < 3){
				// For t < 3 the step is a multiple of 1000, so the remainder prints as "0" and the
				// appended "00" completes it. Example: 310000 gives "310" + "," + "0" + "00",
				// which is "310,000".
				m_roundOffLine.transform.Find(count.ToString()).Find("text").GetComponent<TextMesh>().text = ((m_Num / (int)Mathf.Pow(10, 6 - m_currentTest) * (int)Mathf.Pow(10, 6 - m_currentTest) + count * (int)Mathf.Pow(10, 5 - m_currentTest)) / 1000).ToString() + "," + ((m_Num / (int)Mathf.Pow(10, 6 - m_currentTest) * (int)Mathf.Pow(10, 6 - m_currentTest) + count * (int)Mathf.Pow(10, 5 - m_currentTest)) % 1000).ToString() + "00";
			}
			else{
				m_roundOffLine.transform.Find(count.ToString()).Find("text").GetComponent<TextMesh>().text = ((m_Num / (int)Mathf.Pow(10, 6 - m_currentTest) * (int)Mathf.Pow(10, 6 - m_currentTest) + count * (int)Mathf.Pow(10, 5 - m_currentTest)) / 1000).ToString() + "," + ((m_Num / (int)Mathf.Pow(10, 6 - m_currentTest) * (int)Mathf.Pow(10, 6 - m_currentTest) + count * (int)Mathf.Pow(10, 5 - m_currentTest)) % 1000).ToString();
			}
			m_roundOffLine.transform.Find(count.ToString()).Find("text").GetComponent<TextMesh>().characterSize = 0.03f;
			// At t = 4 the base's hundreds digit is nonzero, so remainders stay between 100 and
			// 1000. Only a tick that lands on a whole thousand prints "0" and needs padding, for
			// example 348000 gives "348,0" then "348,000".
			if(m_currentTest > 3 && (m_Num / (int)Mathf.Pow(10, 6 - m_currentTest) * (int)Mathf.Pow(10, 6 - m_currentTest) + count * (int)Mathf.Pow(10, 5 - m_currentTest)) % 1000 == 0){
				m_roundOffLine.transform.Find(count.ToString()).Find("text").GetComponent<TextMesh>().text = m_roundOffLine.transform.Find(count.ToString()).Find("text").GetComponent<TextMesh>().text + "00";
			}
			// At t = 3 both end ticks are whole thousands, so their remainder prints as a bare
			// "0".
			if(m_currentTest == 3 && count == 0){
				m_roundOffLine.transform.Find(count.ToString()).Find("text").GetComponent<TextMesh>().text = m_roundOffLine.transform.Find(count.ToString()).Find("text").GetComponent<TextMesh>().text + "00";
			}
			if(m_currentTest == 3 && count == 10){
				m_roundOffLine.transform.Find(count.ToString()).Find("text").GetComponent<TextMesh>().text = m_roundOffLine.transform.Find(count.ToString()).Find("text").GetComponent<TextMesh>().text + "00";
			}
			// At t = 0 the base is 0 and the step is 100000. The general format would print
			// "1000,000" here and "0,000" for tick 0.
			if(m_currentTest == 0 && count == 10){
				m_roundOffLine.transform.Find(count.ToString()).Find("text").GetComponent<TextMesh>().text = "1,000,000";
			}
			if(m_currentTest == 0 && count == 0){
				m_roundOffLine.transform.Find(count.ToString()).Find("text").GetComponent<TextMesh>().text = "0";
			}
			// When the leading digits are all 9, the top tick is 1,000,000, which the general
			// format would print as "1000,…".
			if(m_currentTest == 1 && m_Num > 900000 && count == 10){
				m_roundOffLine.transform.Find(count.ToString()).Find("text").GetComponent<TextMesh>().text = "1,000,000";
			}
			if(m_currentTest == 2 && m_Num > 990000 && count == 10){
				m_roundOffLine.transform.Find(count.ToString()).Find("text").GetComponent<TextMesh>().text = "1,000,000";
			}
			if(m_currentTest == 3 && m_Num > 999000 && count == 10){
				m_roundOffLine.transform.Find(count.ToString()).Find("text").GetComponent<TextMesh>().text = "1,000,000";
			}
			if(m_currentTest == 4 && m_Num > 999900 && count == 10){
				m_roundOffLine.transform.Find(count.ToString()).Find("text").GetComponent<TextMesh>().text = "1,000,000";
			}
		}

		m_roundOffRect = Instantiate(m_roundOffRectPrefab);
		m_roundOffRect.transform.position = new Vector3(0.0f, -5.07f, 0.0f);
		float indexOffsetX = 0.0f;
		// Interpolates between ticks 0 and 10 by m_Num's share of the line's span. Example: t = 1
		// and 347582 leave a remainder of 47582 out of 100000, so the index sits about 47.6% along
		// the line.
		indexOffsetX = m_roundOffLine.transform.Find("0").transform.position.x + (m_roundOffLine.transform.Find("10").transform.position.x - m_roundOffLine.transform.Find("0").transform.position.x) / Mathf.Pow(10, 6 - m_currentTest) * (m_Num % (int)Mathf.Pow(10, 6 - m_currentTest));
		m_roundOffIndex = Instantiate(m_roundOffIndexPrefab);
		// Offset right by half its width less 0.045, and set to rest on the line.
		m_roundOffIndex.transform.position = new Vector3(indexOffsetX + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2.0f - 0.045f, m_roundOffLine.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2.0f - 0.05f, 0.0f);
		// Stays hidden until ShowIndex, after the answer is graded.
		m_roundOffIndex.SetActive(false);
	}

	private void iOSMouseActions(GameObject sender, string eventString) {
		if(sender != p_iOSConfirmButton){
			// Hover unbolds the previous choice, highlights this tick, remembers it and enables
			// the confirm button.
			if(eventString == "enter"){
				if(m_confirmedResult){
					MouseExit(m_confirmedResult);
				}
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton (true);
			}
			// Press unbolds the previous choice and records this tick without bolding it.
			if(eventString == "down"){
				if(m_confirmedResult){
					MouseExit(m_confirmedResult);
				}
				m_confirmedResult = sender;
			}
		}

		if(sender == p_iOSConfirmButton){
			if(eventString == "down"){
				// The lock is set before grading so events arriving during the animation are
				// dropped.
				m_duringAnimation = true;
				MouseDown (m_confirmedResult);
				ChangeiOSConfirmButton(false);
			}
		}
		
	}
	
	protected override void MouseActions(GameObject sender, string eventString) {
		// Checked before the base call, so even redo is ignored while animating.
		if(m_duringAnimation){
			return;
		}
		base.MouseActions (sender, eventString);
		if(p_blocked){
			return;
		}

		if (sender == p_redo) {
			if(eventString == "down"){
				RedoCurrentTest();
			}
		}
		// Status bar items stop here and never reach tick handling.
		if(sender.transform.parent == p_statusBar.transform){
			return;
		}
		
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {
			if(eventString == "enter"){
				MouseEnter(sender);
			}
			
			if(eventString == "exit"){
				MouseExit(sender);
			}
			
			if(eventString == "down"){
				MouseDown(sender);
			}
		}
	}

	private void MouseDown(GameObject sender){

		// Moves the rectangle under the tick and bolds it, as MouseEnter does.
		m_roundOffRect.transform.position = new Vector3(sender.transform.position.x, m_roundOffRect.transform.position.y, 0.0f);
		sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
		m_duringAnimation = true;
		// Colliders are removed so no tick can be chosen again. NewTest re-instantiates the line
		// from the prefab, which brings them back.
		for(int count = 0; count < 11; count++){
			Destroy(m_roundOffLine.transform.Find(count.ToString()).GetComponent<BoxCollider2D>());
		}

		float indexOffsetX = 0.0f;
		// Rounds half up at place 10^(5-t), and the correct tick's name is the digit at that
		// place, plus 1 when rounding up. Example: t = 1 and 347582 give 7582 ≥ 5000, so the
		// correct tick is 4 + 1 = "5", which is 350000. At t = 0, 47582 < 50000, so the correct
		// tick is "3".
		if(m_Num % (int)Mathf.Pow(10, 5 - m_currentTest) >= 5 * (int)Mathf.Pow(10, 4 - m_currentTest)){
			if(((m_Num / (int)Mathf.Pow(10, 5 - m_currentTest)) % 10 + 1).ToString() == sender.name){
				m_currentTestIsCorrect = true;
			}
			else{
				m_currentTestIsCorrect = false;
			}
		}
		if(m_Num % (int)Mathf.Pow(10, 5 - m_currentTest) < 5 * (int)Mathf.Pow(10, 4 - m_currentTest)){
			if(((m_Num / (int)Mathf.Pow(10, 5 - m_currentTest)) % 10).ToString() == sender.name){
				m_currentTestIsCorrect = true;
			}
			else{
				m_currentTestIsCorrect = false;
			}
		}
		// Same index position that BuildSectionUI computed.
		indexOffsetX = m_roundOffLine.transform.Find("0").transform.position.x + (m_roundOffLine.transform.Find("10").transform.position.x - m_roundOffLine.transform.Find("0").transform.position.x) / Mathf.Pow(10, 6 - m_currentTest) * (m_Num % (int)Mathf.Pow(10, 6 - m_currentTest));
		m_roundOffIndex.transform.position = new Vector3(indexOffsetX + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2.0f - 0.045f, m_roundOffIndex.transform.position.y, 0.0f);
		// The label shrinks and flies above the index in 0.5 s. When it finishes, ShowIndex runs
		// on this object.
		iTween.ScaleTo(m_labelNum, iTween.Hash("x", 0.6f, "y", 0.6f, "easeType", "linear", "time", 0.5));
		iTween.MoveTo(m_labelNum, iTween.Hash("x", indexOffsetX + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2.0f - 0.045f, "y", m_roundOffIndex.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2.0f + 0.3f, "easeType", "linear", "time", 0.5, "oncomplete", "ShowIndex", "onCompleteTarget", gameObject));
	}

	private void MouseEnter(GameObject sender){
		m_roundOffRect.transform.position = new Vector3(sender.transform.position.x, m_roundOffRect.transform.position.y, 0.0f);
		sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
	}

	private void MouseExit(GameObject sender){
		sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Normal;
	}
	
	protected override void NewTest() {
		// Destroys the per-test objects and rebuilds them for m_currentTest. Finish raises that
		// value only on success. The walking path is kept.
		Destroy (m_roundOffIndex);
		Destroy (m_roundOffLine);
		Destroy (m_roundOffRect);
		if (m_labelNum) {
			Destroy (m_labelNum);
		}
		BuildSectionUI ();
		m_duringAnimation = false;
	}
	
	void InitiOSConfirmButton (Vector3 pos, Vector3 scale){

	}

	private void RedoCurrentTest () {
		// Marking the test wrong and rebuilding it repeats the same test with the same number.
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	private void UpdatePlayerOnFailure () {
		// The beacon is moved to the index's x before the base failure handling runs.
		p_beaconMiddle.transform.position = new Vector3(m_roundOffIndex.transform.position.x, 0.0f, 0.0f);
		base.UpdatePlayerOnFailure ();
	}

	private void Finish () {
		// Reached at the end of every animation chain. It reveals the player hidden in
		// BuildSectionUI.
		p_player.SetActive (true);
		if(m_currentTestIsCorrect){
			m_currentTest++;
			// Example: after the third correct test, 3 / 5 gives a progression of 0.6.
			float progression = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(progression);
		}
		else{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	private void ShowIndex(){
		m_roundOffIndex.SetActive(true);
		// Parenting the label makes it travel with the index from here on.
		m_labelNum.transform.parent = m_roundOffIndex.transform;
		if(m_currentTestIsCorrect){
			// On a correct answer the index is parented to the rectangle and lands on its top, so
			// MoveCar carries it away.
			m_roundOffIndex.transform.parent = m_roundOffRect.transform;
			iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_roundOffRect.transform.position.y + m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2.0f + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2.0f - 0.05f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveCar", "onCompleteTarget", gameObject));
		}
		else{
			// On a wrong answer the index first lands on the rectangle only if it lies right of
			// the rectangle's center and overlaps its right edge, then MoveErrorIndex slides it
			// off. Otherwise it drops straight to the path.
			if(m_roundOffIndex.transform.position.x > m_roundOffRect.transform.position.x){
				if(m_roundOffRect.transform.position.x + m_roundOffRect.GetComponent<Renderer>().bounds.size.x / 2.0f > m_roundOffIndex.transform.position.x - m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2.0f){
					iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_roundOffRect.transform.position.y + m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2.0f + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2.0f - 0.05f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveErrorIndex", "onCompleteTarget", gameObject));
					return;
				}
			}
			iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2.0f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveCar", "onCompleteTarget", gameObject));
		}
	}
	private void MoveErrorIndex(){
		// Places the index just past the rectangle's right edge, level with its bottom, then
		// ToFinish runs.
		iTween.MoveTo(m_roundOffIndex, iTween.Hash("x", m_roundOffRect.transform.position.x + m_roundOffRect.GetComponent<Renderer>().bounds.size.x / 2.0f + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2.0f, "y", m_roundOffRect.transform.position.y - m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2.0f + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2.0f, "easeType", "linear", "time", 0.5, "oncomplete", "ToFinish", "onCompleteTarget", gameObject));
	}

	private void MoveCar(){
		// Drives the rectangle to x = 8 + its width in 1 s, then Finish runs. The index rides
		// along only when it was parented to the rectangle.
		iTween.MoveTo(m_roundOffRect, iTween.Hash("x", 8.0f + m_roundOffRect.transform.GetComponent<Renderer>().bounds.size.x, "easeType", "linear", "time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}

	private void ToFinish(){
		// Drops the index onto the walking path, then MoveCar drives the rectangle away without
		// it.
		iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2.0f, "easeType", "linear", "time", 1, "oncomplete", "MoveCar", "onCompleteTarget", gameObject));
	}
}
