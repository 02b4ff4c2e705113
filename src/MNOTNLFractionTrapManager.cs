/*
 * Runs a fraction-targeting minigame. Each of seven tests shows a random fraction, and the player
 * drags to aim a cannon at a point on a number line spanning x -7.5 to 7.5. Confirming fires a
 * bomb, and its landing point is compared with where the fraction really sits. Start loads the
 * prefab, rolls all fractions up front, then builds the scene under one parent object, so NewTest
 * can tear it down with a single Destroy and rebuild it. While the button is held, iOSMove
 * recomputes the aim every frame. StartAnimation plays the shot, shows the denominator and
 * numerator as bundles of squares, places the true marker and decides hit or miss, then Finish
 * reports to the status bar; m_duringAnimation locks out aiming and clicks until the rebuild.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class MNOTNLFractionTrapManager : SectionManager{

	private GameObject cannonGo, groundGo, bombGo, numBorderGo, numGo, numberLineGo;
	private GameObject parentGo;
	private GameObject decimalGo;

	/// <summary>
	/// World point where the aimed line meets the ground (y = 0); StartAnimation flies the bomb
	/// here and the hit test reads the bomb's x from it.
	/// </summary>
	private Vector3 p_bomb;

	/// <summary>
	/// Numerator and denominator for every test, indexed by m_currentTest and filled once in
	/// InitGameVariables.
	/// </summary>
	private int[] upNum, downNum;

	private int m_maxTest = 7;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when a shot starts and cleared only by BuildSectionUI, so aiming and clicks stay blocked
	/// until the scene is rebuilt.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;

	private GameObject Section4_Prefab;
	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;

	// For vectrosity lines
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Scratch fields reused by drawBundleLines for every line it creates; draw marks that the
	/// vector canvas has already been set up for the current batch.
	/// </summary>
	private VectorLine line;
	private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
	private bool draw;

	
	/// <summary>
	/// Order matters: the prefab and the fraction arrays must exist before BuildSectionUI reads
	/// Section4_Prefab and upNum/downNum at m_currentTest.
	/// </summary>
	void Start () {		
		BuildCommonUI ();
		LoadAssetBundle ();
		InitAllfont ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}

	void Update () {
		
		// Aiming follows the pointer every frame unless the base manager has blocked input.
		if (!p_blocked)
			iOSMove ();

	}

	protected override void LoadAssetBundle(){
		Section4_Prefab = p_assetBundle.LoadAsset ("Section4_Prefab") as GameObject;
	}

	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		 
		// Random.Range with ints excludes the upper bound, so the denominator is 1 to 4 and the
		// numerator runs up to the level's maximum value times the denominator. For example, at
		// level 0 with denominator 4, the numerator is 1 to 8, so the fraction lies between 1/4
		// and 2.
		upNum = new int[m_maxTest];
		downNum = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel == 0) {
				downNum [i] = UnityEngine.Random.Range (1, 5);
				upNum [i] = UnityEngine.Random.Range (1, downNum [i]*2+1);
			} else if (m_currentLevel == 1){
				downNum [i] = UnityEngine.Random.Range (1, 5);
				upNum [i] = UnityEngine.Random.Range (1, downNum [i]*3+1);
			} else {
				downNum [i] = UnityEngine.Random.Range (1, 5);
				upNum [i] = UnityEngine.Random.Range (1, downNum [i]*10+1);
			}
		}
	}


	private void InitAllfont(){
	}

	private void InitiOSConfirmButton(Vector3 pos,Vector3 scale){
	}


	protected override void BuildSectionUI(){

		// Puts the player on the left beacon for the start of each test; BuildSectionUI runs again
		// on every NewTest.
		p_beaconLeft.transform.position = new Vector3 (-11, 0, 0);
		p_player.transform.position = new Vector3 (-9, 0.89f, 0);

		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset ("section4_Bg") as Sprite;

		m_duringAnimation = false;

		p_bomb = Vector3.zero;

		parentGo = new GameObject("Parent");

		cannonGo = Instantiate(Section4_Prefab.transform.Find("Cannon").gameObject);
		cannonGo.transform.position = new Vector3(0, -5.46f, 0);
		cannonGo.transform.parent = parentGo.transform;

		numberLineGo = Instantiate (Section4_Prefab.transform.Find ("NumberLine").gameObject);
		numberLineGo.transform.position = Vector3.zero;
		numberLineGo.transform.parent = parentGo.transform;
		// Labels the ticks to match the level's range across the 15-unit line. At level 0, tick
		// "5" (the midpoint) reads 1 and tick "10" reads 2. At level 1, ticks 8 and 9 are moved to
		// x -2.5 and 2.5, which are 1/3 and 2/3 of the way from -7.5 to 7.5, and read 1 and 2,
		// with "10" reading 3. Higher levels just switch on ticks 1 to 9 as the prefab lays them
		// out.
		if (m_currentLevel == 0) {
			numberLineGo.transform.Find ("5").gameObject.SetActive (true);
			numberLineGo.transform.Find ("5/Num").GetComponent<TextMesh> ().text = "1";
			numberLineGo.transform.Find ("10/Num").GetComponent<TextMesh> ().text = "2";
		} else if (m_currentLevel == 1) {
			numberLineGo.transform.Find ("10/Num").GetComponent<TextMesh> ().text = "3";

			numberLineGo.transform.Find ("8").gameObject.SetActive (true);
			numberLineGo.transform.Find ("8").position = new Vector3 (-2.5f, numberLineGo.transform.Find ("8").position.y, 0);
			numberLineGo.transform.Find ("8/Num").GetComponent<TextMesh> ().text = "1";
			numberLineGo.transform.Find ("9").gameObject.SetActive (true);
			numberLineGo.transform.Find ("9").position = new Vector3 (2.5f, numberLineGo.transform.Find ("9").position.y, 0);
			numberLineGo.transform.Find ("9/Num").GetComponent<TextMesh> ().text = "2";
		} else {
			for (int i = 1; i < 10; i++) {
				numberLineGo.transform.Find (i.ToString ()).gameObject.SetActive (true);
			}
		}

		numGo = Instantiate (Section4_Prefab.transform.Find ("Num").gameObject);
		// Shows the current test's fraction; StartAnimation later dims, copies and finally hides
		// this object.
		numGo.transform.Find ("Up").GetComponent<TextMesh> ().text = upNum[m_currentTest].ToString();
		numGo.transform.Find ("Down").GetComponent<TextMesh> ().text = downNum[m_currentTest].ToString();
		numGo.transform.position = new Vector3 (0, 3.25f, 0);
		numGo.transform.parent = parentGo.transform;

		bombGo = Instantiate (Section4_Prefab.transform.Find ("Bomb").gameObject);
		// Half-transparent bomb acts as the aiming preview; StartAnimation makes it opaque when
		// firing.
		bombGo.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.5f);
		bombGo.transform.position = Vector3.zero;
		bombGo.transform.parent = parentGo.transform;

		// Shows the first six aim dots as a default before any aiming; iOSMove then toggles all
		// fourteen.
		for (int i = 0; i < 6; i++) {
			cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (true);
		}

	}
  		
	private void iOSMove(){

		Vector2 touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		float x = touchPosition.x;
		float y = touchPosition.y;

		if (Input.GetMouseButton (0) && !m_duringAnimation) {

			// Only presses in the band between y -6 and 5 aim the cannon, so presses at the
			// screen's top or bottom edge leave the aim alone.
			if (y < 5 && y > -6) {
				ChangeiOSConfirmButton (true);

				// Builds the line y = kx + b through the cannon head and the touch point. For
				// example, with the head at (0, -5) and a touch at (2, -1), k = 2 and b = -5, so
				// the ground crossing -b/k is 2.5.
				Vector3 cannonPosition = cannonGo.transform.Find ("Up").position;
				Vector3 targetPosition = new Vector3 (x, y, 0);
				float k = 0;
				if (x != 0) {
					k = (cannonPosition.y - targetPosition.y) / (cannonPosition.x - targetPosition.x);
				} else {
					k = 0;
				}
				float b = cannonPosition.y - cannonPosition.x * k;

				// Check if the intersection of the direction with the ground is out of Boundary
				if ((0 - b) / k < -7.5f || (0 - b) / k > 7.5f) {
					if (k < 0) {
						targetPosition = new Vector3 (-7.5f, 0, 0);
					} else {
						targetPosition = new Vector3 (7.5f, 0, 0);
					}
					k = (cannonPosition.y - targetPosition.y) / (cannonPosition.x - targetPosition.x);
					b = cannonPosition.y - cannonPosition.x * k;
				}

				// Setup bombGo Positions
				p_bomb = new Vector3 ((0 - b) / k, 0, 0);
				bombGo.transform.position = p_bomb;

				// Setup cannonGo Rotation
				float rotation;
				// Turns the slope into a z rotation measured from straight up. In the k = 2
				// example, atan gives about 63.4 degrees, so the cannon turns to about -26.6; a
				// negative slope gives a positive, leftward angle.
				if (k < 0) {
					rotation = Mathf.Atan (k) * 180 / 3.1415927f + 90;
				} else if (k > 0) {
					rotation = Mathf.Atan (k) * 180 / 3.1415927f - 90;
				} else {
					rotation = 0;
				}
				cannonGo.transform.Find ("Up").eulerAngles = new Vector3 (0, 0, rotation);

				// Setup cannon line
				for (int i = 0; i < 14; i++) {
					float lineLength = Vector3.Distance (cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).position, cannonPosition) + cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).GetComponent<Renderer> ().bounds.size.y / 2;
					float aimLength = Vector3.Distance (bombGo.transform.position, cannonPosition) - bombGo.transform.GetComponent<Renderer> ().bounds.size.y / 2;
					if (lineLength < aimLength) {
						cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (true);
					} else {
						cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (false);
					}
				}
			}
		}

	}

	/// <summary>
	/// Tablet flow: pressing any other object selects it and enables the confirm button. Pressing
	/// confirm substitutes the cannon head's child object and passes it to MouseDown, which fires
	/// because that child's grandparent is the cannon.
	/// </summary>
	private void iOSMouseActions(GameObject sender,string eventString){
		if (sender != p_iOSConfirmButton) {
			if (eventString == "down") {
				if (m_confirmedResult) {
					MouseExit (m_confirmedResult);
				}
				MouseEnter (sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton (true);
			}
			
			if (eventString == "down")
				m_confirmedResult = sender; 
		}
		if (sender == p_iOSConfirmButton) {
			if (eventString == "down") {
				m_confirmedResult = cannonGo.transform.Find ("Up/GameObject").gameObject;
				MouseDown (m_confirmedResult);
				ChangeiOSConfirmButton (false);
			}
		}
	}


	/// <summary>
	/// Clicks are ignored while a shot plays. The base class handles shared UI first and may set
	/// p_blocked. Status bar children are filtered out before the tablet or desktop handling.
	/// </summary>
	protected override void MouseActions(GameObject sender,string eventString){
		if (m_duringAnimation)
			return;
		base.MouseActions (sender,eventString);
		if (p_blocked)
			return;

		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}

		if (sender.transform.parent == p_statusBar.transform)
			return;
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else  {
			if (eventString == "enter") {
				MouseEnter (sender); 
			} else if (eventString == "down") {
				MouseDown (sender); 
			} else { 
				MouseExit (sender); 
			}
		}
	}

	private void MouseDown(GameObject sender){
		// Fires only for objects two levels below the cannon root, such as the head's child used
		// by the tablet confirm path.
		if (sender.transform.parent.parent == cannonGo.transform)
			StartCoroutine (StartAnimation ());
	}

	private void MouseExit(GameObject sender){
		
	}

	private void MouseEnter(GameObject sender){
		
	}

	/** Draw bundle of lines using VectorLine, need go to draw, going to bundle and return point */
	void drawBundleLines(List<GameObject> array, GameObject go, int num){
		
		// Removes the previous batch of lines before drawing the new one, so each call shows
		// exactly num lines.
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy (ListLines);
		}
		ListLines.Clear ();
		for (int i = 0; i < num; i++) {
			// Each line runs from 0.4 units below the floating number down to the top centre of a
			// square, using the square sprite's half height.
			linePoints[0] = new Vector2 (go.transform.position.x, go.transform.position.y-0.4f);
			linePoints[1] = new Vector2 (array[i].transform.position.x, array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2);
			line = new VectorLine ("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor (new Vector4 (121f/255f, 165f/255f, 159f/255f, 1));
			line.Draw ();
			ListLines.Add (line);
		}
		// Switches the shared vector canvas to world space once per batch so the lines sort above
		// the scene; DestroyLines clears the flag again.
		if (GameObject.Find ("VectorCanvas") && draw==false) {
			draw = true;
			GameObject vectorCanvas = GameObject.Find ("VectorCanvas");
			vectorCanvas.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			vectorCanvas.GetComponent<Canvas> ().sortingOrder = 2;
		}
		StartCoroutine (DestroyLines ());
	}

	/** Destroy all lines */
	IEnumerator DestroyLines()
	{
		// Keeps the input lock set while the lines are visible, then removes the whole batch after
		// half a second.
		m_duringAnimation = true;
		yield return new WaitForSeconds (0.5f);
		draw = false;
		VectorLine.Destroy (ListLines);
	}

	IEnumerator StartAnimation(){
		
		m_duringAnimation = true;
		// Parks the bomb at the first aim dot, hidden, so it appears from the cannon mouth; p_bomb
		// still holds the landing point.
		bombGo.transform.position = cannonGo.transform.Find ("Up/FullLine/0").position;
		bombGo.SetActive (false);
		cannonGo.transform.Find ("Up/FullLine").gameObject.SetActive (false);
		bombGo.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 1);

		// Cannon shrink
		iTween.ScaleTo (cannonGo.transform.Find ("Up").gameObject, iTween.Hash ("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));
		yield return new WaitForSeconds (0.3f);
		iTween.ScaleTo (cannonGo.transform.Find ("Up").gameObject, iTween.Hash ("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
		yield return new WaitForSeconds (0.2f);

		// Bomb Fire
		bombGo.SetActive (true);
		iTween.MoveTo (bombGo, iTween.Hash ("position", p_bomb, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds (0.5f);
		yield return new WaitForSeconds (0.2f);

		// Draw Line

		numGo.transform.Find ("Down").GetComponent<TextMesh> ().color = new Vector4 (61f/255f,46f/255f,49f/255f,0.3f);
		numGo.transform.Find ("Line").GetComponent<SpriteRenderer> ().color = new Vector4 (1,1,1,0.3f);

		// A coloured copy of the denominator rises to (0, 2) and becomes the source point of the
		// bundle lines.
		GameObject Text = Instantiate (numGo.transform.Find ("Down").gameObject);

		Text.transform.position = numGo.transform.Find ("Down").position;
		Text.transform.GetComponent<TextMesh> ().color = new Vector4 (121f/255f, 165f/255f, 159f/255f, 1);

		iTween.MoveTo(Text,iTween.Hash("x",0,"y",2,"easeType","Linear","time",0.5f));
		yield return new WaitForSeconds (0.5f);

		List<GameObject> squareList = new List<GameObject> ();
		float distance = 0;
		int num = 0;

		// num is the count of 1/downNum slices across the whole line, and distance is each slice's
		// width. For example, at level 0 with denominator 4, num = 8 and distance = 15/8 = 1.875.
		if(m_currentLevel==0) num = downNum[m_currentTest] * 2;
		else if(m_currentLevel==1) num = downNum[m_currentTest] * 3;
		else num = downNum[m_currentTest] * 10;

		distance = (15f) / num;
		for (int i = 0; i < num; i++) {
			GameObject go = Instantiate (Section4_Prefab.transform.Find ("Square").gameObject);
			// Stretches the square sprite to exactly one slice wide, sets it on the line, and
			// moves its Left and Right edge markers to the slice bounds.
			go.transform.Find ("GameObject").localScale = new Vector3(distance / go.transform.Find ("GameObject").GetComponent<Renderer> ().bounds.size.x , 1 ,1);
			go.transform.position = new Vector3 (-7.5f + (i + 0.5f)*distance,numberLineGo.transform.position.y + go.transform.Find ("GameObject").GetComponent<Renderer> ().bounds.size.y/2,0);
			go.transform.Find ("Left").position = new Vector3 (go.transform.position.x - go.transform.Find ("GameObject").GetComponent<Renderer> ().bounds.size.x / 2 , go.transform.Find ("Left").position.y, 0);
			go.transform.Find ("Right").position = new Vector3 (go.transform.position.x + go.transform.Find ("GameObject").GetComponent<Renderer> ().bounds.size.x / 2, go.transform.Find ("Left").position.y, 0);
			// Only the first downNum slices, one whole unit, are shown at first, to illustrate the
			// denominator.
			if (i >= downNum [m_currentTest]) {
				go.SetActive (false);
			}
			squareList.Add (go);
		}
		drawBundleLines (squareList, Text, downNum[m_currentTest]);
		yield return new WaitForSeconds (0.6f);

		numGo.transform.Find ("Up").GetComponent<TextMesh> ().color = numGo.transform.Find ("Down").GetComponent<TextMesh> ().color;

		Text.transform.GetComponent<TextMesh>().text = numGo.transform.Find ("Up").GetComponent<TextMesh> ().text;

		Text.transform.position = numGo.transform.Find ("Up").position;
		iTween.MoveTo(Text,iTween.Hash("x",0,"y",2,"easeType","Linear","time",0.5f));
		yield return new WaitForSeconds (0.5f);

		// Since upNum is at most num, these indices stay inside squareList; the first upNum slices
		// are revealed and tinted to show the numerator.
		for (int i = 0; i < upNum[m_currentTest]; i++) {
			squareList[i].SetActive (true);
			squareList [i].transform.Find ("GameObject").GetComponent<SpriteRenderer> ().color = new Vector4 (171f/255f, 198f /255f, 195f/255f, 1);
		}
		drawBundleLines (squareList, Text, upNum[m_currentTest]);
		yield return new WaitForSeconds (0.6f);

		GameObject.Destroy (Text);

		foreach (GameObject go in squareList) {
			GameObject.Destroy (go);
		}

		numBorderGo = Instantiate (Section4_Prefab.transform.Find ("NumBorder").gameObject);
		// The true position of the fraction is upNum slices from the left end. With 3/4 at level
		// 0, that is -7.5 + 3 × 1.875 = -1.875.
		numBorderGo.transform.position = new Vector3 (-7.5f + upNum[m_currentTest] * distance, numberLineGo.transform.position.y, 0);
		numBorderGo.transform.parent = parentGo.transform;

		// A small copy of the fraction is attached to the marker's box as its label before the
		// original display is hidden.
		GameObject gg = Instantiate (numGo);
		gg.transform.parent = numBorderGo.transform.Find ("Box");
		gg.transform.Find ("Up").GetComponent<TextMesh> ().color = new Vector4 (61f/255f, 46f/255f, 49f/255f, 1f);
		gg.transform.Find ("Down").GetComponent<TextMesh> ().color = new Vector4 (61f/255f, 46f/255f, 49f/255f, 1f);
		gg.transform.Find ("Line").GetComponent<SpriteRenderer> ().color = new Vector4 (1,1,1,1);
		gg.transform.localScale = new Vector3 (0.3f, 0.3f, 0);
		gg.transform.localPosition = Vector3.zero;

		numGo.SetActive (false);

		// A hit requires the true position to fall within the bomb sprite's horizontal span. The
		// right edge is trimmed by 0.09, so the test is slightly stricter on that side.
		if(-7.5f + upNum[m_currentTest] * distance <= bombGo.transform.position.x + bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x/2 - 0.09f){
			if(-7.5f + upNum[m_currentTest] * distance >= bombGo.transform.position.x - bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x/2){
				m_currentTestIsCorrect = true;
			} else {
				m_currentTestIsCorrect = false;
			}
		} else {
			m_currentTestIsCorrect = false;
		}

		if (m_currentTestIsCorrect) {
			bombGo.transform.Find ("Explode").gameObject.SetActive (true);
			yield return new WaitForSeconds (0.5f);

			// Boom
			bombGo.transform.Find ("Explode").gameObject.SetActive (false);
			bombGo.transform.GetComponent<SpriteRenderer> ().sprite = bombGo.transform.Find ("Explode").GetComponent<SpriteRenderer> ().sprite;

			iTween.ScaleTo (bombGo, iTween.Hash ("x", 1.5f, "y", 1.5f, "easeType", "Linear", "time", 0.5f));
			iTween.ColorTo (bombGo, iTween.Hash ("a", 0, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			bombGo.SetActive (false);

		} else {
			// On a miss, a ground object is spawned and the bomb drops to its height instead of
			// exploding.
			groundGo = Instantiate (Section4_Prefab.transform.Find ("Ground").gameObject);
			groundGo.transform.parent = parentGo.transform;
			iTween.MoveTo (bombGo, iTween.Hash ("y", groundGo.transform.position.y, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
		}
		yield return new WaitForSeconds (1.0f);
		Finish ();
	}

	void Finish(){

		// A hit moves the player to the right beacon and advances the test, so progress is tests
		// passed over seven; for example, the third hit gives 3/7, about 0.43. A miss leaves
		// m_currentTest unchanged, so the same fraction comes back.
		if (m_currentTestIsCorrect) {
			p_player.transform.position = p_beaconRight.transform.position;
			m_currentTest++;
			float success_percent = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (success_percent);
		} else {
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds (1.0f);
		OnTestFinished ();

	}

	private void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// Destroying the parent removes the cannon, number line, bomb, marker and ground together.
	/// BuildSectionUI then reads the fraction at the current m_currentTest and clears the animation
	/// lock.
	/// </summary>
	protected override void NewTest(){
		Destroy (parentGo);
		BuildSectionUI ();
	}

	/// <summary>
	/// Redo is refused mid-shot. Otherwise it clears the selection and confirm button and rebuilds
	/// the same test, since m_currentTest is not changed.
	/// </summary>
	private void RedoCurrentTest(){
		if (m_duringAnimation)
			return;
		if (m_confirmedResult) {
			MouseExit (m_confirmedResult);
		}
		ChangeiOSConfirmButton (false);
		m_currentTestIsCorrect = false;
		NewTest ();

	}

	private void InitBarrier(){

	}
}
