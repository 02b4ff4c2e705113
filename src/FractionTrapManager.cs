/*
 * Runs a fraction-placement round: a fraction up/down is shown, the player drags to aim a cannon
 * so a bomb marker lands on a horizontal number line from x = -7.5 to 7.5, and firing plays an
 * animation that splits the line into 1/down pieces and marks where up/down really lies. Start
 * loads the prefab and rolls all fractions, then BuildSectionUI builds one test under a single
 * parent object. Each frame iOSMove re-aims; a MouseDown on the barrel starts StartAnimation,
 * which sets m_currentTestIsCorrect and calls Finish to report to the SectionManager base. NewTest
 * and RedoCurrentTest destroy that parent and rebuild the test at m_currentTest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;
public class FractionTrapManager : SectionManager {
	GameObject cannonGo, groundGo, bombGo, numBorderGo, numGo, numberLineGo, parentGo, decimalGo;
	/// <summary>
	/// Where the bomb will land: the point on y = 0 where the aim line crosses the number line,
	/// kept within x in [-7.5, 7.5].
	/// </summary>
	private Vector3 p_bomb;
	private int m_maxTest = 7;
	/// <summary>
	/// Numerator and denominator for each test, indexed by m_currentTest and filled once in
	/// InitGameVariables.
	/// </summary>
	private int[] upNum, downNum;
	/// <summary>
	/// Connector lines currently drawn by drawBundleLines, destroyed before the next batch and
	/// again half a second later.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer reused for every connector line.
	/// </summary>
	private Vector2[] linePoints = new Vector2[]{ Vector2.zero, Vector2.zero };
	private int m_currentTest;
	/// <summary>
	/// m_duringAnimation blocks aiming and all mouse input from firing until BuildSectionUI clears
	/// it on the next rebuild.
	/// </summary>
	private bool m_currentTestIsCorrect, m_duringAnimation;
	private int m_currentLevel;

	/// <summary>
	/// Prefab from the asset bundle whose children are cloned for the cannon, number line,
	/// fraction, bomb, squares, border and ground.
	/// </summary>
	GameObject Section4_Prefab;

	GameObject m_iOSConfirmButton, m_confirmedResult;

	private VectorLine line;
	private bool draw;
	
	// Use this for initialization
	void Start () {
		
		// The order matters: the prefab and the fraction arrays must exist before BuildSectionUI
		// reads them for test 0.
		BuildCommonUI ();
		
		LoadAssetBundle ();
		InitAllfont ();
		InitGameVariables ();
		
		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	void Update(){
		// Aiming is polled every frame instead of through mouse events, but only while the base
		// class has not blocked input.
		if (! p_blocked) {
			iOSMove ();
		}
	}

	protected override void LoadAssetBundle(){
		
		
		Section4_Prefab = p_assetBundle.LoadAsset <GameObject> ("Section6_Prefab");

		
	}
	
	/// <summary>
	/// Random.Range with ints excludes its upper bound, so the denominator is 1 to 4 and the
	/// numerator is 1 to k*down. That keeps up/down in (0, k], where k is 2, 3 or 10 by level and
	/// matches the number line's range. For example, down 3 at level 0 allows up from 1 to 6.
	/// </summary>
	protected override void InitGameVariables(){
		
		m_currentLevel = GameController.Instance.currentLevel;
		upNum = new int[m_maxTest];
		downNum = new int[m_maxTest];
		for(int i = 0; i < m_maxTest; i++) {

			if (m_currentLevel == 0) {
				downNum [i] = Random.Range (1, 5);
				upNum [i] = Random.Range (1, downNum [i] * 2 + 1);
			} else if (m_currentLevel == 1) {
				downNum [i] = Random.Range (1, 5);
				upNum [i] = Random.Range (1, downNum [i] * 3 + 1);
			} else {
				downNum [i] = Random.Range (1, 5);
				upNum [i] = Random.Range (1, downNum [i] * 10 + 1);
			}
		}
	}
	
	void InitAllfont(){
	}

	void InitiOSConfirmButton(Vector3 pos, Vector3 scale){
	}

	protected override void BuildSectionUI(){

		// Create and position the player

		p_player.transform.position = new Vector3 (-9f, 0.89f, 0f);

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite> ("section6_Bg");
	
		m_duringAnimation = false;
		p_bomb = Vector3.zero;
		parentGo = new GameObject ("Parent");
		cannonGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("Cannon").gameObject);
		cannonGo.transform.position = new Vector3 (0f, -5.46f, 0f);
		cannonGo.transform.parent = parentGo.transform;

		numberLineGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("NumberLine").gameObject);
		numberLineGo.transform.position = Vector3.zero;
		numberLineGo.transform.parent = parentGo.transform;
		// The line is 15 units wide, so its labels follow the level's range. Level 0 labels the
		// midpoint 1 and the end 2. Level 1 moves two ticks to -2.5 and 2.5, the thirds of the
		// line, and labels them 1 and 2. Other levels show ticks 1 to 9.
		if (m_currentLevel == 0) {
			numberLineGo.transform.Find ("5").gameObject.SetActive (true);
			numberLineGo.transform.Find ("5/Num").GetComponent<TextMesh> ().text = "1";
			numberLineGo.transform.Find ("10/Num").GetComponent<TextMesh> ().text = "2";
		} else if (m_currentLevel == 1) {
			numberLineGo.transform.Find ("10/Num").GetComponent<TextMesh> ().text = "3";
			numberLineGo.transform.Find ("8").gameObject.SetActive (true);
			numberLineGo.transform.Find ("8").position = new Vector3 (-2.5f, numberLineGo.transform.Find ("8").position.y, 0f);
			numberLineGo.transform.Find ("8/Num").GetComponent<TextMesh> ().text = "1";
			numberLineGo.transform.Find ("9").gameObject.SetActive (true);
			numberLineGo.transform.Find ("9").position = new Vector3 (2.5f, numberLineGo.transform.Find ("9").position.y, 0f);
			numberLineGo.transform.Find ("9/Num").GetComponent<TextMesh> ().text = "2";
		} else {
			for(int i = 1; i < 10; i++){
				numberLineGo.transform.Find ((i).ToString()).gameObject.SetActive (true);
			}
		}
		numGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("Num").gameObject);
		numGo.transform.Find ("Up").GetComponent<TextMesh> ().text = upNum[m_currentTest].ToString();
		numGo.transform.Find ("Down").GetComponent<TextMesh> ().text = downNum[m_currentTest].ToString();
		numGo.transform.position = new Vector3 (0f, 3.25f, 0f);
		numGo.transform.parent = parentGo.transform;
		bombGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("Bomb").gameObject);
		// Half transparency marks the bomb as a movable preview; StartAnimation makes it opaque
		// when fired.
		bombGo.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
		bombGo.transform.position = Vector3.zero;
		bombGo.transform.parent = parentGo.transform;
		// Shows the first six dotted guide segments as the default aim before any drag.
		for(int i = 0; i < 6; i++) {
			cannonGo.transform.Find ("Up/FullLine/"+i.ToString()).gameObject.SetActive(true);
		}
	}
	
	void iOSMove(){
		Vector2 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		float x = mousePos.x;
		float y = mousePos.y;

		// y is limited to between -6 and 5 so that presses on the status bar or below the cannon
		// do not re-aim.
		if (Input.GetMouseButton (0) && ! m_duringAnimation && y < 5f && y > -6f) {
			ChangeiOSConfirmButton(true);
			Vector3 cannonpos = cannonGo.transform.Find ("Up").position;
			Vector3 hitpos = new Vector3 (x, y, 0f);
			float temp;

			if (x != 0f) {
				// temp is the slope and c the y-intercept of the line through the barrel pivot and
				// the pointer, so -c/temp is where that line meets y = 0.
				temp = (cannonpos.y - hitpos.y) / (cannonpos.x - hitpos.x);
			} else {
				temp = 0f;
			}

			float c = cannonpos.y - cannonpos.x * temp;
			
			
			// A crossing beyond either end of the number line is replaced by the nearer end. A
			// negative slope crosses to the left, so it snaps to -7.5, and a positive one snaps to
			// 7.5. Then the slope and intercept are recomputed through that end.
			if ((0 - c) / temp < -7.5f || (0 - c) / temp > 7.5f) {
				if (temp < 0f) {
					hitpos = new Vector3 (-7.5f, 0, 0f);
				}
				else {
					hitpos = new Vector3 (7.5f, 0, 0f);
				}

				temp = (cannonpos.y - hitpos.y) / (cannonpos.x - hitpos.x);
				c = cannonpos.y - cannonpos.x * temp;
				
			}
			p_bomb = new Vector3 ((0 - c) / temp, 0f, 0f);
			bombGo.transform.position = p_bomb;
			
			// The barrel's rest direction is straight up, so the slope angle is turned by 90
			// degrees. A slope of 1 gives 45 - 90 = -45, tilting the barrel right; a slope of -1
			// gives -45 + 90 = 45, tilting it left.
			float angle;
			if (temp < 0f) {
				angle = Mathf.Atan (temp) * 180f / Mathf.PI + 90f;
			} else if (temp > 0f) {
				angle = Mathf.Atan (temp) * 180f / Mathf.PI - 90f;
			} else {
				angle = 0f;
			}
			cannonGo.transform.Find ("Up").eulerAngles = new Vector3 (0f, 0f, angle);
			

			// Each of the 14 guide segments stays visible only while its far end is nearer to the
			// pivot than the bomb's near edge. This makes the dotted guide stop just short of the
			// bomb.
			for (int i = 0; i < 14; i++) {
				float distance = Vector3.Distance (cannonGo.transform.Find("Up/FullLine/"+i.ToString()).position, cannonpos) + cannonGo.transform.Find("Up/FullLine/"+i.ToString()).GetComponent<Renderer> ().bounds.size.y / 2f;
				float bombdis = Vector3.Distance (bombGo.transform.position, cannonpos) - bombGo.transform.GetComponent<Renderer> ().bounds.size.y / 2f;
				if (distance < bombdis) {
					cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (true);
				} else {
					cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (false);
				}
			}

			
		}
	}

	/// <summary>
	/// On tablets, touching an object only selects it and shows the confirm button. Pressing the
	/// confirm button fires by sending the barrel's child to MouseDown, so no shot fires on the
	/// first touch.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString){

		if (sender != p_iOSConfirmButton) {
			if (eventString == "enter") {
				if(m_confirmedResult){
					MouseExit(m_confirmedResult);
				}
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);

			}
			if(eventString == "down"){
				m_confirmedResult = sender;
			}
		}
			
		if (sender == p_iOSConfirmButton && eventString == "down") {
			m_confirmedResult = cannonGo.transform.Find ("Up/GameObject").gameObject;
			
			MouseDown (m_confirmedResult);
			ChangeiOSConfirmButton (false);
		}
			
	}
	
	//merged with enhanced iOS capability
	protected override void MouseActions(GameObject sender, string eventString){
		
		// Input is dropped during the firing animation before the base class sees it, and also
		// after the base reports the section blocked.
		if(m_duringAnimation){return;}
		
		base.MouseActions (sender, eventString);
		
		if(p_blocked){
			return;
		}

		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}

		// Status bar children are handled by the base class alone.
		if(sender.transform.parent == p_statusBar.transform){
			return;
		}

		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {
			if (eventString == "enter") {
				MouseEnter (sender);
			} else if (eventString == "down") {
				MouseDown (sender);
			} else {
				MouseExit (sender);
			}
		}
	}
	
	void MouseDown(GameObject sender){
		// Only a grandchild of the cannon, such as the barrel's "Up/GameObject", counts as a fire
		// command.
		if(sender.transform.parent.parent == cannonGo.transform){
			StartCoroutine(StartAnimation());
		}
	}
	void MouseExit(GameObject sender){
		
	}
	void MouseEnter(GameObject sender){

	}

	/// <summary>
	/// Draws one line from just below the label go to the top of each of the first num squares.
	/// Lines from the previous call are destroyed first. The vector canvas is switched to world
	/// space once per batch, guarded by draw, so the lines render among the sprites.
	/// </summary>
	void drawBundleLines(List<GameObject> array, GameObject go, int num) {
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy (ListLines);
		}
		ListLines.Clear ();

		for (int i = 0; i < num; i++) { 
			linePoints [0] = new Vector2 (go.transform.position.x, go.transform.position.y - 0.4f);
			linePoints [1] = new Vector2 (array [i].transform.position.x, array [i].transform.position.y + array [i].transform.Find ("GameObject").GetComponent<SpriteRenderer>().bounds.size.y / 2f);
			line = new VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor (new Vector4 (121f/255, 165f/255, 159f/255, 1f));
			line.Draw ();
			ListLines.Add (line);
		}
		if (GameObject.Find ("VectorCanvas") && !draw) {
			draw = true;
			GameObject canvas = GameObject.Find("VectorCanvas");
			canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			canvas.GetComponent<Canvas>().sortingOrder = 2;
		}
		StartCoroutine (DestroyLines());
	
	}

	/// <summary>
	/// Clears this batch's lines after half a second and lets the next batch set up the canvas
	/// again. It also sets m_duringAnimation, so input stays blocked.
	/// </summary>
	IEnumerator DestroyLines() {
		m_duringAnimation = true;
		yield return new WaitForSeconds (0.5f);
		draw = false;
		VectorLine.Destroy (ListLines);
	}

	/// <summary>
	/// The barrel squashes for 0.3 s and recovers for 0.2 s, then the bomb flies to p_bomb. The
	/// shown fraction is then explained on the number line, the bomb is judged, and Finish runs
	/// about a second after the result animation.
	/// </summary>
	IEnumerator StartAnimation(){
		m_duringAnimation = true;
		bombGo.transform.position = cannonGo.transform.Find("Up/FullLine/0").position;
		bombGo.SetActive (false);
		cannonGo.transform.Find ("Up/FullLine").gameObject.SetActive (false);
		bombGo.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 1f, 1f, 1f);
		iTween.ScaleTo(cannonGo.transform.Find ("Up").gameObject, iTween.Hash("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));
		yield return new WaitForSeconds (0.3f);
		iTween.ScaleTo(cannonGo.transform.Find ("Up").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
		yield return new WaitForSeconds (0.2f);
		bombGo.SetActive (true);
		iTween.MoveTo(bombGo, iTween.Hash("position", p_bomb, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds (0.5f);

		yield return new WaitForSeconds (0.2f);
		numGo.transform.Find ("Down").GetComponent<TextMesh> ().color = new Vector4 (61f/255, 46f/255, 49f/255, 0.3f);
		numGo.transform.Find ("Line").GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 1f, 1f, 0.3f);
		GameObject Text = GameObject.Instantiate (numGo.transform.Find ("Down").gameObject);
		Text.transform.position = numGo.transform.Find ("Down").position;
		Text.transform.GetComponent<TextMesh> ().color = new Vector4 (121f/255, 165f/255, 159f/255, 1f);
		iTween.MoveTo (Text, iTween.Hash ("x", 0, "y", 2, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds (0.5f);
		List<GameObject> squareList = new List<GameObject>();
		float distance = 0f;
		int num = 0;
		// num is the count of 1/down pieces across the whole line, down times the level's range.
		// Each piece is 15/num wide. For example, level 0 with down 3 gives 6 pieces of 2.5 units.
		if (m_currentLevel == 0) {
			num = downNum[m_currentTest] * 2;
		} else if (m_currentLevel == 1) {
			num = downNum[m_currentTest] * 3;
		} else {
			num = downNum[m_currentTest] * 10;
		}
		distance = 15f / num;
		for(int i = 0; i < num; i++){
			GameObject go = GameObject.Instantiate(Section4_Prefab.transform.Find ("Square").gameObject);
			go.transform.Find("GameObject").localScale = new Vector3(distance / go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x, 1f, 1f);
			go.transform.position = new Vector3(-7.5f + (i + 0.5f) * distance, numberLineGo.transform.position.y + go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.y / 2f, 0f);
			go.transform.Find("Left").position = new Vector3(go.transform.position.x - go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x / 2f, go.transform.Find("Left").position.y, 0f);
			go.transform.Find("Right").position = new Vector3(go.transform.position.x + go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x / 2f, go.transform.Find("Left").position.y, 0f);
			// Only the first down squares, one whole unit, show while the denominator is being
			// explained. The numerator step later reveals the first up squares, and up is never
			// more than num.
			if(i >= downNum[m_currentTest]){
				go.SetActive(false);
			}
			squareList.Add(go);
		}

		drawBundleLines (squareList, Text, downNum[m_currentTest]);

		yield return new WaitForSeconds (0.6f);
		numGo.transform.Find ("Up").GetComponent<TextMesh> ().color = numGo.transform.Find ("Down").GetComponent<TextMesh> ().color;
		Text.transform.GetComponent<TextMesh> ().text = numGo.transform.Find ("Up").GetComponent<TextMesh> ().text;
		Text.transform.position = numGo.transform.Find ("Up").position;
		iTween.MoveTo (Text, iTween.Hash ("x", 0, "y", 2, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds (0.5f);
		for(int i = 0; i < upNum[m_currentTest]; i++){
			squareList[i].SetActive(true);
			squareList[i].transform.Find("GameObject").GetComponent<SpriteRenderer> ().color = new Vector4 (171f/255, 198f/255, 195f/255, 1);
		}
		drawBundleLines (squareList, Text, upNum[m_currentTest]);

		yield return new WaitForSeconds (0.6f);
		Destroy (Text);
		foreach (GameObject go in squareList) {
			Destroy(go);
		}
		numBorderGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("NumBorder").gameObject);
		// The true position of up/down is up pieces from the left end. With level 0, down 3 and up
		// 4 this is -7.5 + 4 * 2.5 = 2.5, which is four thirds of the way along a 0 to 2 line.
		numBorderGo.transform.position = new Vector3 (-7.5f + upNum[m_currentTest] * distance, numberLineGo.transform.position.y, 0f);
		numBorderGo.transform.parent = parentGo.transform;
		GameObject gg = GameObject.Instantiate (numGo);
		gg.transform.parent = numBorderGo.transform.Find ("Box");
		gg.transform.Find ("Up").GetComponent<TextMesh> ().color = new Vector4 (61f / 255f, 46f / 255f, 49f / 255f, 1f);
		gg.transform.Find ("Down").GetComponent<TextMesh> ().color = new Vector4 (61f / 255f, 46f / 255f, 49f / 255f, 1f);
		gg.transform.Find ("Line").GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 1f, 1f, 1f);
		gg.transform.localScale = new Vector3 (0.3f, 0.3f, 0f);
		gg.transform.localPosition = Vector3.zero;
		numGo.SetActive (false);


		// It is a hit when that position falls within the bomb sprite's width. The right edge is
		// pulled in by 0.09.
		if (-7.5f + upNum[m_currentTest] * distance <= bombGo.transform.position.x + bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2f - 0.09f && -7.5f + upNum[m_currentTest] * distance >= bombGo.transform.position.x - bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2f) {
			m_currentTestIsCorrect = true;
		} else {
			m_currentTestIsCorrect = false;
		}
		if (m_currentTestIsCorrect) {
			bombGo.transform.Find("Explode").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			bombGo.transform.Find("Explode").gameObject.SetActive(false);
			bombGo.transform.GetComponent<SpriteRenderer>().sprite = bombGo.transform.Find("Explode").GetComponent<SpriteRenderer>().sprite;
			iTween.ScaleTo(bombGo, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "Linear", "time", 0.5f));
			iTween.ColorTo(bombGo, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			bombGo.SetActive(false);
		} else {
			// A miss drops the bomb onto a newly created ground object. That ground is parented to
			// parentGo, so the next rebuild removes it.
			groundGo = GameObject.Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
			groundGo.transform.parent = parentGo.transform;
			iTween.MoveTo(bombGo, iTween.Hash("y", groundGo.transform.position.y, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
		}
		yield return new WaitForSeconds (1f);
		Finish ();
		
	}

	void Finish(){
		
		// A success moves the player to the right beacon and advances m_currentTest. The status
		// bar gets the fraction of tests done, for example 3 / 7 ≈ 0.43. A failure leaves
		// m_currentTest unchanged, so the next rebuild repeats the same fraction, and the player
		// ends at the left beacon.
		if (m_currentTestIsCorrect) {
				p_player.transform.position = p_beaconRight.transform.position;
			// Update test count
			m_currentTest ++;
			
			// Update status bar
			float statusbarFinishedPercentage = (float) m_currentTest / m_maxTest;
			
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (statusbarFinishedPercentage);		
		} else {
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;		
			UpdatePlayerOnFailure ();		

			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second before telling the base class that the test is over.
	/// </summary>
	IEnumerator WaitOnFailure(){
		yield return new  WaitForSeconds (1f);
		OnTestFinished ();
	}

	void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// Every object built for a test is parented to parentGo, so destroying it clears the whole
	/// scene before it is rebuilt for m_currentTest.
	/// </summary>
	protected override void NewTest(){
		Destroy (parentGo);
		BuildSectionUI ();
	}

	/// <summary>
	/// Ignored during the firing animation. Otherwise it drops any tablet selection, hides the
	/// confirm button and rebuilds the same fraction.
	/// </summary>
	void RedoCurrentTest(){

		if (m_duringAnimation) {
			return;
		}

		if (m_confirmedResult) {
			MouseExit (m_confirmedResult);
		}

		ChangeiOSConfirmButton (false);
		
		m_currentTestIsCorrect = false;

		NewTest();
	}

	void InitBarrier(){
		
	}
}
