/*
 * Runs a cannon game about fractions on a number line. The player drags to aim a cannon and fires
 * a bomb at the line; an animation then builds the shown fraction out of squares and marks where
 * it sits. The shot hits when that mark lies under the bomb. Start fills flat per-level fraction
 * arrays once, and BuildSectionUI draws the number line, the cannon, a preview bomb and the
 * current test's first fraction. Update feeds iOSMove, which aims while the button is held; a
 * click, or the tablet confirm button, reaches MouseDown, which counts the shot and runs
 * StartAnimation. That coroutine either sets up the test's next fraction or calls Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class FOFractionTrapManager : SectionManager {

	GameObject cannonGo;
	GameObject groundGo;
	GameObject bombGo;
	GameObject numBorderGo;
	GameObject numGo;
	GameObject numberLineGo;
	GameObject parentGo;
	GameObject frontNumGo;
	/// <summary>
	/// Number of fractions (shots) in one test; also the stride between tests in the flat fraction
	/// arrays.
	/// </summary>
	int go_Num;
	/// <summary>
	/// Shots fired in the current test. BuildSectionUI resets it to zero and MouseDown raises it
	/// before each animation, so clickNum-1 indexes the fraction just fired and clickNum the next
	/// one.
	/// </summary>
	int clickNum;
	/// <summary>
	/// Landing point on the number line (y is 0) chosen by iOSMove. It is zero until the player
	/// aims, so a shot fired without aiming lands at x 0.
	/// </summary>
	Vector3 p_bomb;

	/// <summary>
	/// Flat per-shot arrays: entry test*go_Num + shot holds the whole part, numerator and
	/// denominator. frontNum is only allocated for levels above 1.
	/// </summary>
	int[] frontNum, upNum, downNum;
	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// True while a shot animation runs; it blocks aiming, clicks and redo.
	/// </summary>
	bool m_duringAnimation = false;
	int m_currentLevel;
	/// <summary>
	/// Default only; InitGameVariables replaces it for levels 0 to 4.
	/// </summary>
	int m_maxTest = 7;
	GameObject Section4_Prefab;

	GameObject m_iOSConfirmButton;
	GameObject m_confirmedResult;

	/// <summary>
	/// Connector lines now on screen, replaced on each drawBundleLines call.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	VectorLine line;
	/// <summary>
	/// Set once the VectorCanvas has been switched to world space for the current batch of lines;
	/// DestroyLines clears it.
	/// </summary>
	bool draw = false;
	/// <summary>
	/// Two-point buffer reused for every connector line.
	/// </summary>
	Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };

	/// <summary>
	/// BuildSectionUI reads the prefab and the fraction arrays, so the asset bundle and
	/// InitGameVariables must run before it.
	/// </summary>
	void Start() {
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	/// <summary>
	/// Aiming is polled every frame unless the base class reports input as blocked.
	/// </summary>
	void Update() {
		if (!p_blocked)
			iOSMove();
	}
	
	protected override void LoadAssetBundle() {
		// The prefab is loaded under the name Section1_Prefab, and every scene piece is
		// instantiated from its children.
		Section4_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
	}
	
	/// <summary>
	/// Picks the shots per test and the test count from the level, then fills the fraction arrays
	/// for every test.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		if (m_currentLevel == 0) {
			go_Num = 3;
			m_maxTest = 5;
			upNum = new int[m_maxTest * 3];
			downNum = new int[m_maxTest * 3];
		} else if (m_currentLevel == 1) {
			go_Num = 3;
			m_maxTest = 6;
			upNum = new int[m_maxTest * 3];
			downNum = new int[m_maxTest * 3];
		} else if (m_currentLevel == 2) { 
			go_Num = 2;
			m_maxTest = 5;
			upNum = new int[m_maxTest * 2];
			downNum = new int[m_maxTest * 2];
			frontNum = new int[m_maxTest * 2];
		} else if (m_currentLevel == 3) { 
			go_Num = 2;
			m_maxTest = 4;
			upNum = new int[m_maxTest * 2];
			downNum = new int[m_maxTest * 2];
			frontNum = new int[m_maxTest * 2];
		} else if (m_currentLevel == 4) {
			go_Num = 3;
			m_maxTest = 3;
			upNum = new int[m_maxTest*3];
			downNum = new int[m_maxTest*3];
			frontNum = new int[m_maxTest*3];
		}
		for (int i = 0; i < m_maxTest; i++) {
			// Level 0: unit fractions whose denominator doubles each shot. Test 0 gives 1/1, 1/2,
			// 1/4; test 4 gives 1/5, 1/10, 1/20.
			if ( m_currentLevel == 0 ) {
				for ( int j = 0; j < 3; j++ ) {
					upNum[i * go_Num + j ] = 1;
					downNum[i * go_Num + j ] = (i+1 ) * (int)Mathf.Pow (2, j);
				}
			} else if ( m_currentLevel == 1 ) {
				// Level 1: one denominator from 3 to 10 (Range excludes 11) and three numerators
				// drawn without repeat from 1 to that denominator, so a numerator can equal it.
				// For example, denominator 5 could give 2/5, 5/5, 1/5.
				int randDenDown = Random.Range (3, 11);
				List<int> downNumList = new List<int> ();
				for (int j = 1; j < randDenDown+1; j++) {
					downNumList.Add (j);
				}
				for (int j = 0; j < 3; j++) {
					int index = Random.Range (0, downNumList.Count);
					downNum [i * go_Num + j] = randDenDown;

					upNum [i * go_Num + j] = downNumList [index];
					// Removing the drawn value keeps the three numerators distinct.
					downNumList.Remove (downNumList [index]);

				}
			} else if ( m_currentLevel == 2 ){
				// Level 2: a denominator from 2 to 5 and a numerator below it, shown twice with
				// whole parts 1 and 2, e.g. 1 3/4 then 2 3/4.
				int randDenDown = Random.Range (2, 6);
				int randNumUp = Random.Range (1, randDenDown);
				for ( int j = 0; j < 2; j++ ) {
					downNum[i*go_Num+j] = randDenDown;
					upNum[i*go_Num+j] = randNumUp;
					frontNum [i * go_Num + j] = (j + 1);

				}
			} else if ( m_currentLevel == 3 ) {
				// Level 3: a denominator from 3 to 5, two distinct numerators below it, and one
				// shared whole part of 1 or 2.
				int randDenDown = Random.Range (3, 6);
				List<int> upNumList = new List<int> ();
				for (int j = 1; j < randDenDown; j++) {
					upNumList.Add (j);
				}
				int randBool = Random.Range (1, 3);

				for (int j = 0; j < 2; j++) {
					downNum [i * go_Num + j] = randDenDown;
					int index = Random.Range (0, upNumList.Count);
					upNum [i * go_Num + j] =upNumList [index];
					upNumList.Remove (upNumList [index]);
					frontNum [i * go_Num + j] = randBool;
				}
			} else if ( m_currentLevel == 4 ) {
				// Level 4: the first two shots work as in level 3; the third takes a random
				// numerator, which may repeat, and the other whole part.
				int randDenDown = Random.Range (3, 6);
				int randBool = Random.Range (1, 3);
						
				List<int> upNumList = new List<int> ();
				for (int j = 1; j < randDenDown; j++) {
					upNumList.Add (j);
				}

				for (int j = 0; j < 3; j++) {
					downNum [i * go_Num + j] = randDenDown;
					int index = Random.Range (0, upNumList.Count);
					if(j<2 ) 
					{
						upNum [i * go_Num + j] =upNumList [index];
						upNumList.Remove (upNumList [index]);
					} 
					else
						upNum [i * go_Num + j] = Random.Range (1, randDenDown);

					frontNum [i * go_Num + j] = randBool;
					// The third shot swaps the whole part: 1 becomes 2 and 2 becomes 1.
					if(j>1) {
						if(randBool==1)
							frontNum [i * go_Num + j] = 2;
						else
							frontNum [i * go_Num + j] = 1;
					}
				}
			}



		}
	}
	
	void InitAllfont () {
	}
	
	void InitiOSConfirmButton (Vector3 pos, Vector3 scale) {		
	}
	
	/// <summary>
	/// Builds one test's scene under a fresh parentGo, so NewTest can tear it down with a single
	/// Destroy; it also resets the shot counter and the aim.
	/// </summary>
	protected override void BuildSectionUI () {

		p_player.transform.position = new Vector3( -9.0f, 0.89f, 0f );

		GameObject.Find ( "Background" ).GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg");

		m_duringAnimation = false;
		clickNum = 0;
		p_bomb = Vector3.zero;
		parentGo = new GameObject ( "Parent" );

		cannonGo = Instantiate ( Section4_Prefab.transform.Find ("Cannon").gameObject );
		cannonGo.transform.position = new Vector3 ( 0.0f, -5.46f, 0 );
		cannonGo.transform.parent = parentGo.transform;

		numberLineGo = Instantiate ( Section4_Prefab.transform.Find ("NumberLine").gameObject );
		numberLineGo.transform.position = Vector3.zero;
		numberLineGo.transform.parent = parentGo.transform;

		// Level 1 adds an unlabelled tick at each 1/denominator across the 15-unit line from -7.5
		// to 7.5. Denominator 5 puts ticks at -4.5, -1.5, 1.5 and 4.5. The first shot's
		// denominator is used, and every shot of a level-1 test shares it.
		if ( m_currentLevel == 1 ) {
			for (int i = 1; i < downNum [ m_currentTest*go_Num]; i++ ) {
				GameObject line0Go = Instantiate ( numberLineGo.transform.Find ("0").gameObject );
				line0Go.transform.Find ( "Num" ).GetComponent<TextMesh>().text = null;
				line0Go.transform.position = new Vector3 ( -7.5f + 15f / downNum [ m_currentTest*go_Num] * i, numberLineGo.transform.Find("0").position.y, 0 );
				line0Go.transform.parent = numberLineGo.transform;
				line0Go.transform.localScale = new Vector3 ( 0.1f, 1.0f, 1);
			}
		} else if ( m_currentLevel > 1 ) {
			// Levels above 1 relabel the end tick as 3 and split the line into 3*denominator
			// steps. Every denominator-th tick is taller and labelled with its whole number;
			// denominator 4 gives 12 steps, with ticks 4 and 8 labelled 1 and 2.
			numberLineGo.transform.Find ( "10/Num" ).GetComponent<TextMesh>().text = "3";	
			for (int i = 1; i < downNum [ m_currentTest*go_Num]*3; i++ ) {
				GameObject line0Go = Instantiate ( numberLineGo.transform.Find ("0").gameObject );
				line0Go.transform.position = new Vector3 ( -7.5f + 15f / (downNum [ m_currentTest*go_Num]*3) * i, numberLineGo.transform.Find("0").position.y, 0 );
				line0Go.transform.parent = numberLineGo.transform;
				if ( i % downNum [ m_currentTest*go_Num] == 0 ) {
					line0Go.transform.localScale = new Vector3 ( 0.1f, 2.0f, 1);
					line0Go.transform.Find ( "Num" ).GetComponent<TextMesh>().text = ( i / downNum [ m_currentTest*go_Num] ).ToString();
				} else {
					line0Go.transform.localScale = new Vector3 ( 0.1f, 1.0f, 1);
					line0Go.transform.Find ( "Num" ).GetComponent<TextMesh>().text = null;
				}
				
			}
		}

		// The fraction card shows the first shot's numerator and denominator.
		numGo = Instantiate ( Section4_Prefab.transform.Find ("Num").gameObject );
		numGo.transform.Find ( "Up" ).GetComponent<TextMesh>().text = upNum [ m_currentTest*go_Num].ToString();
		numGo.transform.Find ( "Down" ).GetComponent<TextMesh>().text = downNum [ m_currentTest*go_Num].ToString();
		numGo.transform.position = new Vector3 ( 0.0f, 3.25f, 0 );
		numGo.transform.parent = parentGo.transform;
		// When there is a whole part, the whole-number text sits left of the card and the card
		// moves half a unit right.
		if ( m_currentLevel > 1 ) {
			frontNumGo = Instantiate ( Section4_Prefab.transform.Find ("Decimal").gameObject );
			frontNumGo.GetComponent<TextMesh>().text = frontNum [ m_currentTest*go_Num].ToString();
			frontNumGo.transform.parent = parentGo.transform;
			frontNumGo.transform.position = new Vector3 ( numGo.transform.position.x-0.5f, numGo.transform.position.y, 0.0f );
			
			numGo.transform.position = new Vector3( numGo.transform.position.x+0.5f, numGo.transform.position.y, 0.0f );
			
			numGo.transform.Find ( "Line" ).localScale = new Vector3 ( 1f, 1f, 1f );
		}		
		// The half-transparent bomb is the aiming preview, which iOSMove moves to the landing
		// point.
		bombGo = Instantiate ( Section4_Prefab.transform.Find ("Bomb").gameObject );
		bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4 ( 1f, 1f, 1f, 0.5f );
		bombGo.transform.position = Vector3.zero;
		bombGo.transform.parent = parentGo.transform;
		
		// Only the first six trajectory dots show before the player aims.
		for ( int i = 0; i < 6; i++ )
			cannonGo.transform.Find ( "Up/FullLine/" + i.ToString() ).gameObject.SetActive ( true );


	}
	
	/// <summary>
	/// Aims while the main button is held inside the band y -5 to 5. It takes the line from the
	/// barrel pivot through the pointer and puts the bomb where that line crosses y = 0.
	/// </summary>
	void iOSMove() {

		Vector2 v = Camera.main.ScreenToWorldPoint ( Input.mousePosition );
		float x = v.x;
		float y = v.y;
		if ( Input.GetMouseButton ( 0 ) && !m_duringAnimation && y < 5f && y > -5f ) {
			ChangeiOSConfirmButton ( true );
			Vector3 cannonPos = cannonGo.transform.Find ( "Up" ).position;
			Vector3 mousePos = new Vector3 ( x, y, 0.0f );

			float slope;
			if ( x != 0 )
				slope = (cannonPos.y - mousePos.y) / (cannonPos.x - mousePos.x);
			else
				slope = 0;
			// constant is the line's y-intercept, so -constant/slope is where the line meets the
			// number line.
			float constant = cannonPos.y - cannonPos.x * slope;
			// A landing point beyond either end is replaced by the end on the slope's side: a
			// negative slope clamps to -7.5 and a positive one to 7.5. The line is then recomputed
			// through that end.
			if ( (-0.0f-constant)/slope < -7.5f || (-0.0f-constant)/slope > 7.5f ) {
				if ( slope < 0 ) 
					mousePos = new Vector3 ( -7.5f, 0.0f, 0.0f );
				else
					mousePos = new Vector3 ( 7.5f, 0.0f, 0.0f );		
				slope = (cannonPos.y - mousePos.y) / (cannonPos.x - mousePos.x);
				constant = cannonPos.y - cannonPos.x * slope;
			}
			p_bomb = new Vector3 ( (-0.0f-constant)/slope, 0.0f, 0.0f );
			bombGo.transform.position = p_bomb;
			
			float angle;
			// Turns the barrel along the line: slope -1 gives -45 + 90 = 45 degrees, and slope 1
			// gives 45 - 90 = -45.
			if ( slope < 0 ) 
				angle = Mathf.Atan ( slope ) * 180 / Mathf.PI + 90;
			else if ( slope > 0 ) 
				angle = Mathf.Atan ( slope ) * 180 / Mathf.PI - 90; 
			else
				angle = 0;

			cannonGo.transform.Find ( "Up" ).eulerAngles = new Vector3 ( 0.0f, 0.0f, angle );
			// Each of the 14 trajectory dots stays visible only if its far edge is nearer the
			// barrel than the bomb's near edge, so the dotted path stops short of the bomb.
			for ( int i = 0; i < 14; i++ ) {
								float distance = Vector3.Distance ( cannonGo.transform.Find ( "Up/FullLine/" + i.ToString() ).position, cannonPos ) + cannonGo.transform.Find ( "Up/FullLine/" + i.ToString() ).GetComponent<Renderer>().bounds.size.y / 2f;
								float bombDistance = Vector3.Distance ( bombGo.transform.position, cannonPos ) - bombGo.GetComponent<Renderer>().bounds.size.y / 2f;
								if ( distance < bombDistance )
										cannonGo.transform.Find ( "Up/FullLine/" + i.ToString() ).gameObject.SetActive ( true );
								else
										cannonGo.transform.Find ( "Up/FullLine/" + i.ToString() ).gameObject.SetActive ( false );

						}


		} 
	}
	
	/// <summary>
	/// Tablet path: touching a target highlights it and shows the confirm button. Pressing the
	/// confirm button fires, by passing the barrel's child to MouseDown, and then hides the button.
	/// </summary>
	void iOSMouseActions ( GameObject sender, string eventString ) {
		if ( sender != p_iOSConfirmButton ) {
			if ( eventString == "enter" ) {
				if ( m_confirmedResult ) MouseExit ( m_confirmedResult );
				MouseEnter ( sender );
				m_confirmedResult = sender;
				ChangeiOSConfirmButton ( true );
			}
			if ( eventString == "down" ) {
				m_confirmedResult = sender;
			}
		}
		
		if ( sender == p_iOSConfirmButton && eventString == "down" ) {
			// This grandchild of cannonGo passes the parent check in MouseDown.
			m_confirmedResult = cannonGo.transform.Find ( "Up/GameObject" ).gameObject;
			MouseDown ( m_confirmedResult );		
			ChangeiOSConfirmButton ( false );
		}
	}
	
	/// <summary>
	/// Input is ignored during a shot. The base class handles its own controls first and may set
	/// p_blocked.
	/// </summary>
	protected override void MouseActions ( GameObject sender, string eventString ) {		
		if ( m_duringAnimation ) return;
		base.MouseActions ( sender, eventString );
		
		if ( p_blocked )
			return;
			
		if ( sender == p_redo && eventString == "down" ) {
			RedoCurrentTest ();
		}

		
		// Status bar controls are left to the base class.
		if ( sender.transform.parent == p_statusBar.transform ) return;
		
		if ( ResourceManager.Instance.isTablet ) {
			iOSMouseActions ( sender, eventString );
		} else {
			if ( eventString == "enter" ) {			
				MouseEnter ( sender );
			} else if ( eventString == "down" ) {
				MouseDown ( sender );
			} else {			
				MouseExit ( sender );
			}
		}
	}
	
	void MouseDown ( GameObject sender ) {
		// Only a grandchild of the cannon fires. clickNum is raised before the coroutine starts,
		// and the coroutine reads clickNum-1 as the current shot.
		if ( sender.transform.parent.parent == cannonGo.transform ) {
			clickNum ++;
			StartCoroutine ( StartAnimation ());
		}
	}
	
	void MouseExit ( GameObject sender ) {
	}
	
	void MouseEnter ( GameObject sender ) {
	}

	/// <summary>
	/// Removes earlier connector lines, then draws one line from just below go to the top centre of
	/// each of the first num squares in array. DestroyLines removes them half a second later.
	/// </summary>
	void drawBundleLines ( List<GameObject> array, GameObject go, int num ) {
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy (ListLines);
		}
		ListLines.Clear ();

		for ( int i= 0; i < num ; i++ ) {
			linePoints [0] = new Vector2 (go.transform.position.x, go.transform.position.y - 0.4f );
			linePoints [1] = new Vector2 (array [i].transform.position.x, array [i].transform.position.y + array [i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y / 2f);

			line = new VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor (new Vector4 (0.4745098f, 0.64705884f, 0.62352943f, 1.0f));
			line.Draw ();
			ListLines.Add (line);
		}

		// The first batch after a reset switches the VectorCanvas to world space with sorting
		// order 2, so the lines sit among the sprites.
		if (GameObject.Find ("VectorCanvas") && !draw) {
			draw = true;
			GameObject go1 = GameObject.Find ("VectorCanvas");
			go1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			go1.GetComponent<Canvas>().sortingOrder = 2;
		}
		StartCoroutine (DestroyLines ());
	}

	/// <summary>
	/// Keeps m_duringAnimation set. Only BuildSectionUI, or StartAnimation when it prepares the
	/// next shot, clears it again.
	/// </summary>
	IEnumerator DestroyLines () {
		m_duringAnimation = true;
		yield return new WaitForSeconds ( .5f );
		draw = false;
		VectorLine.Destroy (ListLines);
	}

	/// <summary>
	/// Plays one shot: recoil, bomb flight, the fraction built from squares, a marker at the
	/// fraction's position, and then the hit test.
	/// </summary>
	IEnumerator StartAnimation () {
		m_duringAnimation = true;
		// The bomb starts at the muzzle dot, hidden and made opaque, while the barrel squashes and
		// recovers.
		bombGo.transform.position = cannonGo.transform.Find ( "Up/FullLine/0" ).position;
		bombGo.SetActive ( false );
		cannonGo.transform.Find ( "Up/FullLine" ).gameObject.SetActive ( false );
		bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4 ( 1f, 1f, 1f, 1.0f );

		iTween.ScaleTo ( cannonGo.transform.Find ( "Up" ).gameObject, iTween.Hash ( "x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f ) );
		yield return new WaitForSeconds ( 0.3f );
		iTween.ScaleTo ( cannonGo.transform.Find ( "Up" ).gameObject, iTween.Hash ( "x", 1.0f, "y", 1.0f, "easeType", "Linear", "time", 0.2f ) );
		yield return new WaitForSeconds ( 0.2f );
		bombGo.SetActive ( true );
		iTween.MoveTo ( bombGo, iTween.Hash ( "position", p_bomb, "easeType", "Linear", "time", 0.5f ) );
		yield return new WaitForSeconds ( 0.5f );

		yield return new WaitForSeconds ( 0.2f );

		List<GameObject> squareList = new List<GameObject> ();
		List<GameObject> squareList1 = new List<GameObject> ();
		float distance = 0;
		int num = 0;
		// distance is the width of one 1/denominator step. Above level 1 the 15 units span 0 to 3,
		// so denominator 4 gives 15/4/3 = 1.25; otherwise they span 0 to 1, so denominator 5 gives
		// 3.
		if ( m_currentLevel > 1 ) {
			num = downNum [m_currentTest*go_Num+clickNum-1];
			distance = 15f / num / 3f;
		} else {
			
			num = downNum [m_currentTest*go_Num+clickNum-1];
			distance = 15f / num;
		}
		// With a whole part, a copy of the whole number flies up, and a filled square one whole
		// unit wide is laid for each whole, joined to the copy by lines.
		if ( m_currentLevel > 1 ) {

			squareList1 = new List<GameObject> ();
			GameObject frontGo = Instantiate ( frontNumGo );
			frontNumGo.GetComponent<TextMesh>().color = new Vector4 ( 0.23921569f, 0.18039216f, 0.19215687f, 0.3f );
			frontGo.transform.position = frontNumGo.transform.position;
			iTween.MoveTo ( frontGo, iTween.Hash ( "x", 0, "y", 2, "easeType", "Linear", "time", 0.5f ) );
			yield return new WaitForSeconds ( 0.5f );

			for ( int i = 0; i < frontNum [m_currentTest*go_Num+clickNum-1]; i++ ) {
				GameObject go = Instantiate ( Section4_Prefab.transform.Find ( "Square" ).gameObject );
				go.transform.Find ( "GameObject" ).localScale = new Vector3 ( distance * downNum [m_currentTest*go_Num+clickNum-1] / go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x, 1, 1 );
				go.transform.position = new Vector3 ( -7.5f + (i+0.5f) * distance * downNum [m_currentTest*go_Num+clickNum-1], numberLineGo.transform.position.y + go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.y / 2f, 0f );
				go.transform.Find ( "Left" ).position = new Vector3 ( go.transform.position.x - go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x / 2f, go.transform.Find("Left").position.y, 0.0f );
				go.transform.Find ( "Right" ).position = new Vector3 ( go.transform.position.x + go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x / 2f, go.transform.Find("Left").position.y, 0.0f );
				go.transform.Find ( "GameObject" ).GetComponent<SpriteRenderer>().color = new Vector4 ( 0.67058825f, 0.7764706f, 0.7647059f, 1.0f );

				squareList1.Add ( go );
			}
			drawBundleLines ( squareList1, frontGo, squareList1.Count );
			yield return new WaitForSeconds ( 0.6f );
			Destroy ( frontGo );
		}

		// Dims the card's denominator and bar, then flies a copy of the denominator up to (0, 2).
		numGo.transform.Find ( "Down" ).GetComponent<TextMesh>().color = new Vector4 ( 0.23921569f, 0.18039216f, 0.19215687f, 0.3f );
		numGo.transform.Find ( "Line" ).GetComponent<SpriteRenderer>().color = new Vector4 ( 1.0f, 1.0f, 1.0f, 0.3f );

		GameObject Text = Instantiate ( numGo.transform.Find ( "Down" ).gameObject );
		Text.transform.position = numGo.transform.Find ( "Down" ).position;
		Text.transform.GetComponent<TextMesh>().color = new Vector4 ( 0.4745098f, 0.64705884f, 0.62352943f, 1.0f );
		iTween.MoveTo ( Text, iTween.Hash ( "x", 0, "y", 2, "easeType", "Linear", "time", 0.5f ) );
		yield return new WaitForSeconds ( 0.5f );

		

		// Lays one-step squares, one per unit of the denominator, starting after the whole-unit
		// squares when there is a whole part.
		for ( int i = 0; i < num; i++ ) {
			GameObject go = Instantiate ( Section4_Prefab.transform.Find ( "Square" ).gameObject );
			go.transform.Find ( "GameObject" ).localScale = new Vector3 ( distance / go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x, 1, 1 );
			if ( m_currentLevel > 1 )
				go.transform.position = new Vector3 ( -7.5f + distance * downNum [m_currentTest*go_Num+clickNum-1] * frontNum [m_currentTest*go_Num+clickNum-1] + (i+0.5f) * distance, numberLineGo.transform.position.y + go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.y / 2f, 0f );
			else
				go.transform.position = new Vector3 ( -7.5f + (i+0.5f) * distance, numberLineGo.transform.position.y + go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.y / 2f, 0f );

			go.transform.Find ( "Left" ).position = new Vector3 ( go.transform.position.x - go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x / 2f, go.transform.Find("Left").position.y, 0.0f );
			go.transform.Find ( "Right" ).position = new Vector3 ( go.transform.position.x + go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x / 2f, go.transform.Find("Left").position.y, 0.0f );

			squareList.Add ( go );
		}

		drawBundleLines ( squareList, Text, downNum [m_currentTest*go_Num+clickNum-1] );
		yield return new WaitForSeconds ( 0.6f );

		// The same flying text is reused for the numerator before the first numerator squares are
		// filled.
		numGo.transform.Find ( "Up" ).GetComponent<TextMesh>().color = numGo.transform.Find ( "Down" ).GetComponent<TextMesh>().color;
		Text.transform.GetComponent<TextMesh>().text = numGo.transform.Find ( "Up" ).GetComponent<TextMesh>().text;
		Text.transform.position = numGo.transform.Find ( "Up" ).position;
		iTween.MoveTo ( Text, iTween.Hash ( "x", 0, "y", 2, "easeType", "Linear", "time", 0.5f ) );
		yield return new WaitForSeconds ( 0.5f );
		
		// squareList holds num squares, so the numerator must not exceed the denominator; every
		// level's generator keeps it within that.
		for ( int i = 0; i < upNum [m_currentTest*go_Num+clickNum-1]; i++ )
			squareList [i].transform.Find ( "GameObject" ).GetComponent<SpriteRenderer>().color = new Vector4 ( 0.67058825f, 0.7764706f, 0.7647059f, 1.0f );

		drawBundleLines ( squareList, Text, upNum [m_currentTest*go_Num+clickNum-1] );
		yield return new WaitForSeconds ( 0.6f );
		
		Destroy ( Text );
		foreach ( GameObject go in squareList )
			Destroy ( go );
		if ( m_currentLevel > 1 ) {
			foreach ( GameObject go in squareList1 )
				Destroy ( go );
		}		
		
		// The marker goes to -7.5 + (whole*denominator + numerator)*distance; 1 2/4 with distance
		// 1.25 gives -7.5 + 5 + 2.5 = 0.
		numBorderGo = Instantiate ( Section4_Prefab.transform.Find ("NumBorder").gameObject );
		if ( m_currentLevel > 1 )
			numBorderGo.transform.position = new Vector3( -7.5f + downNum [m_currentTest*go_Num+clickNum-1] * frontNum [m_currentTest*go_Num+clickNum-1] * distance + upNum [m_currentTest*go_Num+clickNum-1] * distance, numberLineGo.transform.position.y, 0);
		else
			numBorderGo.transform.position = new Vector3( -7.5f + upNum [m_currentTest*go_Num+clickNum-1] * distance, numberLineGo.transform.position.y, 0);


		numBorderGo.transform.parent = parentGo.transform;

		SpriteRenderer temp = numBorderGo.transform.Find ( "Box" ).GetComponent<SpriteRenderer>();
		// Each later shot raises the box's sorting order by 2, so newer markers draw above older
		// ones; the label children are set one above the box.
		temp.sortingOrder = temp.sortingOrder + clickNum * 2;

		// A 0.3-scale copy of the fraction card becomes the marker's label.
		GameObject gg = Instantiate ( numGo );
		gg.transform.parent = numBorderGo.transform.Find ( "Box" );
		gg.transform.Find ( "Up" ).GetComponent<TextMesh>().color = new Vector4 ( 0.23921569f, 0.18039216f, 0.19215687f, 1.0f );
		gg.transform.Find ( "Down" ).GetComponent<TextMesh>().color = new Vector4 ( 0.23921569f, 0.18039216f, 0.19215687f, 1.0f );
		gg.transform.Find ( "Line" ).GetComponent<SpriteRenderer>().color = new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f );
		gg.transform.localScale = new Vector3 ( 0.3f, 0.3f, 0 );
		gg.transform.localPosition = Vector3.zero;
		
		foreach ( Transform child in gg.transform ) {
			Destroy ( child.gameObject.GetComponent<SetSortingOrder>() );
			child.gameObject.AddComponent<SetSortingOrder>().sortingOrder = numBorderGo.transform.Find ( "Box" ).GetComponent<SpriteRenderer>().sortingOrder + 1;
		}
		
		if ( m_currentLevel > 1 ) {
			gg.transform.localPosition = new Vector3 ( 0.08f, 0.0f, 0 );
			gg = Instantiate ( frontNumGo );
			gg.transform.parent = numBorderGo.transform.Find ( "Box" );
			gg.transform.GetComponent<TextMesh>().color = new Vector4 ( 0.23921569f, 0.18039216f, 0.19215687f, 1.0f );
			gg.transform.localScale = new Vector3 ( 0.3f, 0.3f, 0 );
			gg.transform.localPosition = new Vector3 ( -0.22f, 0.0f, 0 );
		}
		numGo.SetActive ( false );
		if ( m_currentLevel > 1 )
			frontNumGo.SetActive ( false );
		
		// Hit test: the marker x must lie within the bomb sprite's width, from its left edge up to
		// 0.09 inside its right edge. A bomb at x 0 with width 1 hits for markers from -0.5 to
		// 0.41.
		float rightBorder;
		float leftBorder;

		if ( m_currentLevel > 1 ) {
			rightBorder = -7.5f + downNum [m_currentTest*go_Num+clickNum-1] * frontNum[ m_currentTest*go_Num+clickNum-1] * distance + upNum [m_currentTest*go_Num+clickNum-1] * distance;
			leftBorder  = bombGo.transform.position.x - bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2f;
			if ( rightBorder <= bombGo.transform.position.x + bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2f-0.09f ) {
				rightBorder = -7.5f + downNum [m_currentTest*go_Num+clickNum-1] * frontNum[ m_currentTest*go_Num+clickNum-1] * distance + upNum [m_currentTest*go_Num+clickNum-1] * distance;
				leftBorder  = bombGo.transform.position.x - bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2f;
				if ( rightBorder >= leftBorder ) 
					m_currentTestIsCorrect = true;
				else
					m_currentTestIsCorrect = false;
			} else {
				m_currentTestIsCorrect = false;
			}
		} else {
			rightBorder = -7.5f + upNum [m_currentTest*go_Num+clickNum-1] * distance;
			leftBorder  = bombGo.transform.position.x - bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2f;
			if ( rightBorder <= bombGo.transform.position.x + bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2f-0.09f ) {
				rightBorder = -7.5f + upNum [m_currentTest*go_Num+clickNum-1] * distance;
				leftBorder  = bombGo.transform.position.x - bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2f;
				if ( rightBorder >= leftBorder ) 
					m_currentTestIsCorrect = true;
				else
					m_currentTestIsCorrect = false;
			} else {
				m_currentTestIsCorrect = false;
			}
		}

		// A hit plays the explosion and fades the bomb out. It then prepares the test's next shot,
		// or, after the last shot, waits and calls Finish.
		if ( m_currentTestIsCorrect ) {
			bombGo.transform.Find ( "Explode" ).gameObject.SetActive ( true );
			yield return new WaitForSeconds ( 0.5f );
			bombGo.transform.Find ( "Explode" ).gameObject.SetActive ( false );
			bombGo.transform.GetComponent<SpriteRenderer>().sprite = bombGo.transform.Find ( "Explode" ).GetComponent<SpriteRenderer>().sprite;
			
			iTween.ScaleTo ( bombGo, iTween.Hash ( "x", 1.5f, "y", 1.5f, "easeType", "Linear", "time", 0.5f ) );
			iTween.ColorTo ( bombGo, iTween.Hash ( "a", 0, "easeType", "Linear", "time", 0.5f ) );
			yield return new WaitForSeconds ( 0.5f );
			Destroy ( bombGo );
			
			

			// clickNum now indexes the next shot's fraction. The preview bomb, dots 0 to 5, the
			// barrel angle and the fraction card are reset, and input is released.
			if ( clickNum < go_Num ) {
				bombGo = Instantiate ( Section4_Prefab.transform.Find ("Bomb").gameObject );
				bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4 ( 1f, 1f, 1f, 0.5f );
				bombGo.transform.position = Vector3.zero;
				bombGo.transform.parent = parentGo.transform;
				for ( int i = 0; i < 14; i++ ) {
					if ( i < 6 )
						cannonGo.transform.Find ( "Up/FullLine/" + i.ToString() ).gameObject.SetActive ( true );
					else 
						cannonGo.transform.Find ( "Up/FullLine/" + i.ToString() ).gameObject.SetActive ( false );

				}
				cannonGo.transform.Find ( "Up/FullLine" ).gameObject.SetActive ( true );
				cannonGo.transform.Find ( "Up" ).eulerAngles = new Vector3 ( 0.0f, 0.0f, 0.0f );
				
				numGo.SetActive ( true );
				numGo.transform.Find ( "Up" ).GetComponent<TextMesh>().color = new Vector4 ( 0.23921569f, 0.18039216f, 0.19215687f, 1.0f );
				numGo.transform.Find ( "Up" ).GetComponent<TextMesh>().text = upNum [m_currentTest*go_Num+clickNum].ToString();
				numGo.transform.Find ( "Line" ).GetComponent<SpriteRenderer>().color = new Vector4 ( 1f, 1f, 1f, 1.0f );
				numGo.transform.Find ( "Down" ).GetComponent<TextMesh>().color = new Vector4 ( 0.23921569f, 0.18039216f, 0.19215687f, 1.0f );
				numGo.transform.Find ( "Down" ).GetComponent<TextMesh>().text = downNum [m_currentTest*go_Num+clickNum].ToString();
				if ( m_currentLevel > 1 ) {
					frontNumGo.SetActive ( true );
					frontNumGo.GetComponent<TextMesh>().text = frontNum [m_currentTest*go_Num+clickNum].ToString();
					frontNumGo.transform.GetComponent<TextMesh>().color = new Vector4 ( 0.23921569f, 0.18039216f, 0.19215687f, 1.0f );
					frontNumGo.transform.position = new Vector3 ( numGo.transform.position.x-0.5f, numGo.transform.position.y, 0.0f );
					
					numGo.transform.position = new Vector3( numGo.transform.position.x+0.5f, numGo.transform.position.y, 0.0f );
					
					numGo.transform.Find ( "Line" ).localScale = new Vector3 ( 1f, 1f, 1f );
				}
				p_bomb = Vector3.zero;
				m_duringAnimation = false;

			} else {
				yield return new WaitForSeconds (1f);
				Finish ();
			}



		} else {
			// A miss drops the bomb to the ground line and ends the test as a failure.
			groundGo = Instantiate ( Section4_Prefab.transform.Find ("Ground").gameObject );
			groundGo.transform.parent = parentGo.transform;
			iTween.MoveTo ( bombGo, iTween.Hash ( "y", groundGo.transform.position.y, "easeType", "Linear", "time", 0.5f ) );
			yield return new WaitForSeconds ( 0.5f );
			yield return new WaitForSeconds (1f);
			Finish ();
		}
	}
	/// <summary>
	/// Runs only after all go_Num hits or after the first miss. Success advances m_currentTest and
	/// reports progress, so finishing the second of five tests gives 2/5 = 0.4. Failure leaves
	/// m_currentTest unchanged.
	/// </summary>
	void Finish () {
		if ( m_currentTestIsCorrect ) {
			p_player.transform.position = p_beaconRight.transform.position;

			m_currentTest ++;
			float progress = (float) m_currentTest / (float) m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess ( progress );
		} else {
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	
	/// <summary>
	/// Waits one second, then hands control to OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure ()
	{
		yield return new WaitForSeconds ( 1f );
		OnTestFinished ();
	}
	
	void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure ();
	}
	
	/// <summary>
	/// Destroying parentGo removes everything parented under it, and the current test is then built
	/// again from its first shot.
	/// </summary>
	protected override void NewTest () {
		Destroy ( parentGo );
		BuildSectionUI ();
	}
	/// <summary>
	/// Restarts the current test from its first shot; it is ignored during a shot.
	/// </summary>
	void RedoCurrentTest ()
	{
		if ( m_duringAnimation ) return;
		if ( m_confirmedResult ) MouseExit ( m_confirmedResult );
		ChangeiOSConfirmButton ( false );
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	void InitBarrier () {
		
	}
}
