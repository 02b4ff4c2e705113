/*
 * Runs a fraction-placement round: the player aims a cannon at a number line spanning x = -7.5 to
 * 7.5 and fires a bomb where they think a random fraction lies. Start loads the prefab, rolls
 * seven numerator and denominator pairs for the level and builds the scene. Update then calls
 * iOSMove each frame so the cannon follows the held mouse. Firing, by click or by the tablet
 * confirm button, reaches MouseDown, which starts StartAnimation. That coroutine shows the
 * fraction with unit squares, tests the hit and calls Finish. m_duringAnimation locks input from
 * the shot until BuildSectionUI runs again and clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Most scene objects of a round hang under parentGo, so NewTest can remove them with one Destroy.
/// </summary>
public class FOTNLFractionTrapManager : SectionManager
{
	private GameObject cannonGo;
	private GameObject groundGo; 
	private GameObject bombGo;
	private GameObject numBorderGo;
	private GameObject numGo;
	private GameObject numberLineGo;
	private GameObject parentGo;
	private GameObject decimalGo;
	/// <summary>
	/// World point on the number line (y = 0) where the bomb will land; iOSMove writes it and
	/// StartAnimation flies the bomb there.
	/// </summary>
	private Vector3 p_bomb;
	/// <summary>
	/// Number of fractions per session, and also the divisor for status bar progress in Finish.
	/// </summary>
	private const int m_maxTest = 7;
	/// <summary>
	/// Numerators and denominators for each test, indexed by m_currentTest. They are filled once in
	/// InitGameVariables, so a redo or rebuild shows the same fraction.
	/// </summary>
	private int[] upNum;
	private int[] downNum;
	/// <summary>
	/// Connector lines from the latest drawBundleLines call, kept so the next call or DestroyLines
	/// can remove them.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
	
	private int m_currentTest = 0;
	private bool m_currentTestIsCorrect = false;
	/// <summary>
	/// Set from firing until BuildSectionUI resets it; MouseActions, iOSMove and RedoCurrentTest
	/// all do nothing while it is set.
	/// </summary>
	private bool m_duringAnimation = false;
	private int m_currentLevel;
	
	private GameObject Section4_Prefab; 
	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// Last object entered or pressed on a tablet; the confirm button replaces it with the cannon's
	/// firing handle.
	/// </summary>
	private GameObject m_confirmedResult;
	VectorLine line;
	/// <summary>
	/// Lets drawBundleLines reconfigure the VectorCanvas only once per drawing cycle; DestroyLines
	/// clears it.
	/// </summary>
	bool draw;
	
	// Use this for initialization
	void Start () {
		// Build common UI and background
		BuildCommonUI ();
		
		// Loading and variable setup must come first: BuildSectionUI clones from Section4_Prefab
		// and reads upNum and downNum at m_currentTest.
		LoadAssetBundle ();
		InitAllfont();
		
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();  
	}

	void Update ()
	{
		// Aiming runs on desktop as well as tablet, whenever the base class has not blocked input.
		if(!p_blocked)
		{
			iOSMove();
		}
	}
	
	protected override void LoadAssetBundle()
	{
		// Fetches the shared prefab whose children (Cannon, NumberLine, Num, Bomb, Square,
		// NumBorder, Ground) are cloned for each round.
		Section4_Prefab = p_assetBundle.LoadAsset<GameObject> ("Section6_Prefab"); 
	}
	
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		upNum = new int[m_maxTest];
		downNum = new int[m_maxTest];
		// Random.Range with ints excludes its upper bound, so each denominator is 1 to 4 and each
		// numerator runs from 1 to the line maximum times the denominator. At level 0 with
		// denominator 3 the numerator is 1 to 6, so the fraction never exceeds 2.
		for (int i=0; i<m_maxTest; i++){
			if(m_currentLevel == 0){
				downNum[i] = Random.Range(1,5);
				upNum[i] = Random.Range(1,2*downNum[i]+1);
			}else if(m_currentLevel == 1){
				downNum[i] = Random.Range(1,5);
				upNum[i] = Random.Range(1,3*downNum[i]+1);
			}else{
				downNum[i] = Random.Range(1,5);
				upNum[i] = Random.Range(1,10*downNum[i]+1);
			}
		}

	}
	
	private void InitAllfont ()
	{
	}
	
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
		
	}
	
	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3(-9f, 0.89f, 0f);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section6_Bg");	
		// Clearing the animation lock here is what re-enables input after a finished or redone
		// round.
		m_duringAnimation = false;
		p_bomb = Vector3.zero;
		
		parentGo = new GameObject("Parent");
	
		cannonGo = Instantiate (Section4_Prefab.transform.Find("Cannon").gameObject);	
		cannonGo.transform.position = new Vector3(0f,-5.46f,0f); 
		cannonGo.transform.parent = parentGo.transform;
		
		numberLineGo = Instantiate (Section4_Prefab.transform.Find("NumberLine").gameObject);	
		numberLineGo.transform.position = new Vector3(0f,0f,0f); 
		numberLineGo.transform.parent = parentGo.transform;

		// Tick labels follow the line maximum that StartAnimation uses: 2 at level 0, and 3 at
		// level 1. At level 1, ticks 1 and 2 sit at x = -2.5 and 2.5, a third and two thirds along
		// the 15-unit line.
		if(m_currentLevel == 0){
			numberLineGo.transform.Find("5").gameObject.SetActive(true);
			numberLineGo.transform.Find("5/Num").GetComponent<TextMesh>().text = "1";
			numberLineGo.transform.Find("10/Num").GetComponent<TextMesh>().text = "2";
		}else if(m_currentLevel == 1){
			numberLineGo.transform.Find("10/Num").GetComponent<TextMesh>().text = "3";
			numberLineGo.transform.Find("8").gameObject.SetActive(true);
			numberLineGo.transform.Find("8").position = new Vector3(-2.5f,numberLineGo.transform.Find("8").position.y,0f);
			numberLineGo.transform.Find("8/Num").GetComponent<TextMesh>().text = "1";
			numberLineGo.transform.Find("9").gameObject.SetActive(true);
			numberLineGo.transform.Find("9").position = new Vector3(2.5f,numberLineGo.transform.Find("9").position.y,0f);
			numberLineGo.transform.Find("9/Num").GetComponent<TextMesh>().text = "2";
		}else{
			for(int i=1; i<10; i++){
				numberLineGo.transform.Find(i.ToString()).gameObject.SetActive(true);
			}
		}

		numGo = Instantiate (Section4_Prefab.transform.Find("Num").gameObject);	
		// Shows the current fraction; StartAnimation later fades and copies these texts.
		numGo.transform.Find("Up").GetComponent<TextMesh>().text= upNum[m_currentTest].ToString();
		numGo.transform.Find("Down").GetComponent<TextMesh>().text= downNum[m_currentTest].ToString();
		numGo.transform.position = new Vector3(0f,3.25f,0f); 
		numGo.transform.parent = parentGo.transform;
		
		bombGo = Instantiate (Section4_Prefab.transform.Find("Bomb").gameObject);	
		// Half alpha marks the bomb as an aiming preview; StartAnimation restores full alpha when
		// it fires.
		bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,0.5f);
		bombGo.transform.position = new Vector3(0f,0f,0f); 
		bombGo.transform.parent = parentGo.transform;
		
		// Trajectory dots 0 to 5 start visible; iOSMove recomputes dots 0 to 13 once aiming
		// begins.
		for(int i=0; i<6; i++){
			cannonGo.transform.Find("Up/FullLine/"+i.ToString()).gameObject.SetActive(true);
		}
	}
	
	private void iOSMove()
	{
		// The aim line runs from the cannon's Up pivot through the cursor. Its slope k and
		// intercept b give the landing point x = -b/k on y = 0.
		Vector2 tempVec = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		float xPos = tempVec.x;
		float yPos = tempVec.y;
		// Aims only while the left button is held, no shot is playing and the cursor is between y
		// = -6 and 5.
		if (Input.GetMouseButton (0) && !m_duringAnimation && yPos<5f && yPos>-6f)
		{
			
			ChangeiOSConfirmButton(true);
			Vector3 pointPos = cannonGo.transform.Find ("Up").position;
			Vector3 mousePos = new Vector3(xPos, yPos, 0);
			float k;
			if(xPos != 0){
				k = (pointPos.y-mousePos.y) / (pointPos.x-mousePos.x);
			}else{
				k = 0;
			}
			float b =  pointPos.y-pointPos.x*k;
			// A landing point beyond either line end snaps to -7.5 for a negative slope or 7.5 for
			// a positive one, and k and b are recomputed through that end.
			if(-b/k < -7.5f || -b/k >7.5f){
				if(k < 0){
					mousePos = new Vector3(-7.5f,0,0);
				}else{
					mousePos = new Vector3(7.5f,0,0);
				}
				k = (pointPos.y-mousePos.y) / (pointPos.x-mousePos.x);
				b =  pointPos.y-pointPos.x*k;
			}
			p_bomb = new Vector3(-b/k, 0, 0);
			bombGo.transform.position = p_bomb;
			float angle;
			// Turns the slope into a z rotation from straight up. For k = -1, atan gives -45
			// degrees, plus 90 is 45, tilting the barrel left. For k = 1 the result is -45,
			// tilting it right.
			if(k < 0){
				angle = Mathf.Atan(k) * 180 / Mathf.PI +90;
			}else if(k > 0){
				angle = Mathf.Atan(k) * 180 / Mathf.PI -90;
			}else{
				angle =0;
			}
			cannonGo.transform.Find("Up").eulerAngles = new Vector3(0, 0, angle);
			// Shows each trajectory dot only while its far edge is nearer the pivot than the
			// bomb's near edge, so the dotted path stops short of the bomb.
			for (int i = 0; i < 14; i++) {
				float bombToCannon = Vector3.Distance (cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).position, pointPos)+cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).GetComponent<Renderer> ().bounds.size.y/2;
				float actualGunDis =  Vector3.Distance (bombGo.transform.position, pointPos)-bombGo.GetComponent<Renderer> ().bounds.size.y/2;
				
				if (bombToCannon < actualGunDis) {
					cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (true);
				} else {
					cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (false);
				}
			}
		}
	}
			
		
		
	/// <summary>
	/// Tablet flow: entering or pressing an item stores it as the pending choice. Pressing the
	/// confirm button passes the cannon's Up/GameObject handle to MouseDown, which fires, then
	/// hides the button.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		if(sender != p_iOSConfirmButton)
		{
			if(eventString == "enter")
			{
				if(m_confirmedResult)
					MouseExit(m_confirmedResult);
				
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}
			if(eventString == "down")
			{
				m_confirmedResult = sender;
			}
		}
		
		if(sender == p_iOSConfirmButton && eventString == "down")
		{
			m_confirmedResult = cannonGo.transform.Find("Up/GameObject").gameObject;
			MouseDown(m_confirmedResult);
			ChangeiOSConfirmButton(false);
		}
			
	}
	
	/// <summary>
	/// Input is ignored during a shot. After the base class handles the event, redo is checked, and
	/// status bar children return before the desktop or tablet dispatch.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation) return;
		base.MouseActions(sender, eventString);
		if (p_blocked) return;
		
		if(sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}
		if(sender.transform.parent == p_statusBar.transform)
			return;
		/**Desktop events**/
		if(!ResourceManager.Instance.isTablet)
		{
			if(eventString == "enter") MouseEnter(sender);
			else if(eventString == "down") MouseDown(sender);
			else MouseExit(sender);
		}
		/**iOS events**/
		else
			iOSMouseActions(sender, eventString);
		
		
	}

	private void MouseDown(GameObject sender)
	{ 
		// Only a grandchild of the cannon, such as Up/GameObject, starts the shot.
		if(sender.transform.parent.parent == cannonGo.transform)
		{
			StartCoroutine (StartAnimation());		
		}
	}
	
	private void MouseExit(GameObject sender)
	{
	}
	
	private void MouseEnter(GameObject sender)
	{
	}

	/// <summary>
	/// Draws num connector lines from 0.4 units below go to the top centre of each of the first num
	/// squares. It replaces the previous call's lines and schedules their removal after 0.5
	/// seconds.
	/// </summary>
	private void drawBundleLines(List<GameObject> array, GameObject go, int num) {
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear ();
		for (int i = 0; i < num; i++) {
			linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y-0.4f);
			linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y+array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2);
			line = new VectorLine("Line", linePoints, null, 0.05f);
			line.SetColor(new Vector4(121,165,159,255)/255f);
			line.Draw();
			ListLines.Add(line);
		}
		// The VectorCanvas is switched to world space with sorting order 2 so the lines share
		// world coordinates with the sprites.
		if (GameObject.Find("VectorCanvas") && !draw) {
			draw = true;
			GameObject Round = GameObject.Find ("VectorCanvas");
			Round.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			Round.GetComponent<Canvas> ().sortingOrder = 2;
		}
		StartCoroutine(DestroyLines());
	}

	/// <summary>
	/// Keeps the animation lock set while the lines show, then clears draw so the next call
	/// reconfigures the canvas.
	/// </summary>
	IEnumerator DestroyLines() {
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.5f);
		draw = false;
		VectorLine.Destroy(ListLines);
	}

	IEnumerator StartAnimation()
	{
		m_duringAnimation = true;
		bombGo.transform.position = cannonGo.transform.Find("Up/FullLine/0").position;
		bombGo.SetActive(false);
		cannonGo.transform.Find("Up/FullLine").gameObject.SetActive(false);
		bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,1f);
		// Recoil squashes the barrel for 0.3 s and restores it over 0.2 s; each wait matches its
		// tween time so the steps run in order.
		iTween.ScaleTo (cannonGo.transform.Find("Up").gameObject, iTween.Hash(	"x", 1.2f,
	                                                                         	"y", 0.8f,
	                                                                       		"easeType", "Linear",
	                                                                       		"time",0.3f));
		yield return new WaitForSeconds (0.3f);
		iTween.ScaleTo (cannonGo.transform.Find("Up").gameObject, iTween.Hash(	"x", 1f,
	                                                                   		"y", 1f,
	                                                                    	"easeType", "Linear",
	                                                                  		 	"time",0.2f));
		yield return new WaitForSeconds (0.2f);
	
		bombGo.SetActive(true);
		// The bomb, moved to the muzzle dot FullLine/0, flies to p_bomb.
		iTween.MoveTo (bombGo, iTween.Hash(	"position", p_bomb,
		                                   "easeType", "Linear",
		                                   "time",0.5f));
		yield return new WaitForSeconds (0.5f);
		
		yield return new WaitForSeconds (0.2f);
		// The denominator and bar fade, then a coloured copy rises to (0, 2) as the source of the
		// connector lines.
		numGo.transform.Find("Down").GetComponent<TextMesh>().color = new Vector4(61/255f,46/255f,49/255f,0.3f); 
		numGo.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,0.3f); 
		
		GameObject Text = Instantiate(numGo.transform.Find("Down").gameObject);
		Text.transform.position = numGo.transform.Find("Down").position;
		Text.transform.GetComponent<TextMesh>().color = new Vector4(121,165,159,255)/255f;
		iTween.MoveTo (Text, iTween.Hash(	"x", 0,
											"y", 2,
		                                   "easeType", "Linear",
		                                   "time",0.5f));
		yield return new WaitForSeconds (0.5f);
		
		List<GameObject> squareList = new List<GameObject> ();
		float distance = 0;
		int num = 0;
		// num is the denominator times the line maximum (2, 3 or 10), and each square is 15/num
		// wide, one 1/den step. Level 0 with denominator 3 gives 6 squares of 2.5 units.
		if (m_currentLevel == 0) {
			num = downNum [m_currentTest] * 2;
		} else if (m_currentLevel == 1) {
			num = downNum [m_currentTest] * 3;
		} else {
			num = downNum [m_currentTest] * 10;
		} 
		distance = 15f / num;
		for (int i = 0; i<num; i++){
			GameObject go = Instantiate (Section4_Prefab.transform.Find("Square").gameObject);	
			go.transform.Find("GameObject").localScale = new Vector3(distance/go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x,1,1);
			go.transform.position = new Vector3(-7.5f+(i+0.5f)*distance,numberLineGo.transform.position.y + go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.y/2,0f);
			go.transform.Find("Left").position = new Vector3(go.transform.position.x- go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x/2 ,go.transform.Find("Left").position.y,0f);
			go.transform.Find("Right").position = new Vector3(go.transform.position.x+ go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x/2 ,go.transform.Find("Left").position.y,0f);
			// Only the first den squares start visible, showing one unit split into den parts.
			if(i >= downNum[m_currentTest])
				go.SetActive(false);
			squareList.Add(go);
		}
		drawBundleLines(squareList, Text, Mathf.RoundToInt(downNum[m_currentTest]));
		yield return new WaitForSeconds (0.6f);
	
		numGo.transform.Find("Up").GetComponent<TextMesh>().color =numGo.transform.Find("Down").GetComponent<TextMesh>().color; 
		Text.transform.GetComponent<TextMesh>().text = numGo.transform.Find("Up").GetComponent<TextMesh>().text;
		Text.transform.position = numGo.transform.Find("Up").position;
		iTween.MoveTo (Text, iTween.Hash(	"x", 0,
	                                     	"y", 2,
		                                 	"easeType", "Linear",
		                                  	"time",0.5f));
		yield return new WaitForSeconds (0.5f);
		// InitGameVariables keeps upNum at or below num, so indexing stays in range. For 4/3 on
		// level 0 this lights 4 of 6 squares, ending at x = 2.5.
		for (int i = 0; i<upNum[m_currentTest]; i++){
			squareList[i].SetActive(true);
			squareList[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().color = new Vector4(171,198,195,255)/255f;
		}
		drawBundleLines(squareList, Text, Mathf.RoundToInt(upNum[m_currentTest]));
		yield return new WaitForSeconds (0.6f);
		
		Destroy (Text);

		foreach(GameObject go in squareList)
		{
			Destroy(go);
		}
				
		numBorderGo = Instantiate (Section4_Prefab.transform.Find("NumBorder").gameObject);	
		// The marker sits at the exact fraction position -7.5 + up × distance, e.g. -7.5 + 4 × 2.5
		// = 2.5 for 4/3. gg is a 0.3-scale copy of the fraction placed in its Box.
		numBorderGo.transform.position = new Vector3(-7.5f+upNum[m_currentTest]*distance,numberLineGo.transform.position.y,0f); 
		numBorderGo.transform.parent = parentGo.transform;
		GameObject gg = Instantiate (numGo);
		gg.transform.parent = numBorderGo.transform.Find ("Box");
		gg.transform.Find("Up").GetComponent<TextMesh>().color = new Vector4(61/255f,46/255f,49/255f,255/255f); 
		gg.transform.Find("Down").GetComponent<TextMesh>().color = new Vector4(61/255f,46/255f,49/255f,255/255f); 
		gg.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1); 
		gg.transform.localScale = new Vector3 (0.3f, 0.3f, 0);
		gg.transform.localPosition = new Vector3 (0, 0, 0);
		numGo.SetActive(false);

		// A hit needs the fraction's x between the bomb's left edge and its right edge less 0.09.
		if(-7.5f+upNum[m_currentTest]*distance <= bombGo.transform.position.x + bombGo.GetComponent<SpriteRenderer>().bounds.size.x/2 - 0.09f){
			
			if(-7.5f+upNum[m_currentTest]*distance >= bombGo.transform.position.x - bombGo.GetComponent<SpriteRenderer>().bounds.size.x/2){
				m_currentTestIsCorrect = true;
			}else{
				m_currentTestIsCorrect = false;
			} 
		}else{
			m_currentTestIsCorrect = false;
		}



		// On a hit the explosion child shows for 0.5 s, then the bomb takes its sprite, grows and
		// fades. On a miss a ground object is cloned and the bomb drops to its height.
		if(m_currentTestIsCorrect){	
		
			bombGo.transform.Find("Explode").gameObject.SetActive(true);
			yield return new WaitForSeconds (0.5f);
			bombGo.transform.Find("Explode").gameObject.SetActive(false);
		bombGo.transform.GetComponent<SpriteRenderer>().sprite = bombGo.transform.Find("Explode").GetComponent<SpriteRenderer>().sprite;	
			
			iTween.ScaleTo (bombGo, iTween.Hash(	"x", 1.5f,
			                                       	"y", 1.5f,
		                                 	 		"easeType", "Linear",
		                                  	 		"time",0.5f));
			iTween.ColorTo(bombGo, iTween.Hash (	"a", 0,
			                                      	"easeType", "Linear",
			                                      	"time",0.5f));
			yield return new WaitForSeconds (0.5f);
			bombGo.SetActive(false);
		}else{

			groundGo = Instantiate (Section4_Prefab.transform.Find("Ground").gameObject);	
			groundGo.transform.parent = parentGo.transform;
			iTween.MoveTo (bombGo, iTween.Hash(	"y", groundGo.transform.position.y,
		                                   		"easeType", "Linear",
		                                   		"time",0.5f));
			yield return new WaitForSeconds (0.5f);	
		}
		yield return new WaitForSeconds(1f);
		Finish();
	}
	
	
	/// <summary>
	/// On success the player moves to the right beacon, the test advances and status is test/7;
	/// after the third hit it is 3/7, about 0.43. On failure the player ends at the left beacon and
	/// m_currentTest stays, so a rebuild shows the same fraction.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect) {
			p_player.transform.position = p_beaconRight.transform.position;
			m_currentTest ++;

			float status = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (status);
		} else {
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure ();

		}
	}
	
	private IEnumerator WaitOnFailure ()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished ();
	}
	
	private void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Destroying parentGo removes the cannon, number line, fraction, bomb and any marker or ground
	/// from the round. BuildSectionUI then builds fresh ones for m_currentTest.
	/// </summary>
	protected override void NewTest()
	{	Destroy (parentGo);
		BuildSectionUI ();		
	}
	
	/// <summary>
	/// Redo is refused during a shot. It clears tablet state and rebuilds the current fraction
	/// without re-rolling the numbers.
	/// </summary>
	private void RedoCurrentTest()
	{	
		if (m_duringAnimation) return;
		if(m_confirmedResult)
			MouseExit(m_confirmedResult);
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	private void InitBarrier()
	{
	}
}
