/*
 * Runs a cannon-and-number-line exercise that converts a quantity of minutes into hours and
 * minutes, or of seconds into minutes and seconds. Start fills seven random quantities for the
 * current level, and BuildSectionUI builds the cannon, prompt and two-scale number line for the
 * current one under a single parent object. Each unblocked frame, iOSMove aims the cannon at the
 * held pointer and projects a landing point onto the line. A press on the cannon, or the confirm
 * button on tablets, runs StartAnimation, which fires, reveals the answer, marks its true position
 * and judges the hit. Finish reports the outcome, and NewTest destroys the parent and rebuilds for
 * the current index, which advances only on a hit.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;



public class TimeUnitConversionManager : SectionManager
{
	/// <summary>
	/// parentGo is the root that cannon, prompt, number line, bomb, ground and answer copies attach
	/// to, so destroying it in NewTest clears a whole test at once.
	/// </summary>
	GameObject cannonGo, groundGo, bombGo, numBorderGo, numGo, numberLineGo, parentGo, decimalGo;

    /// <summary>
    /// Number of large units on the lower scale (2, 5 or 10); the line's full span is downNum*60
    /// small units, used both for tick labels and for placing the answer marker.
    /// </summary>
    int downNum;
	/// <summary>
	/// Landing point on the line (y = 0), set while aiming and used as the flight target when
	/// firing.
	/// </summary>
	Vector3 p_bomb;
	/// <summary>
	/// One quantity per test, in minutes or seconds, indexed by m_currentTest.
	/// </summary>
	int[] numArr;

	/// <summary>
	/// Advanced only by Finish on a hit, so after a miss the rebuild shows the same quantity again.
	/// </summary>
	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, aiming, input and redo are ignored; StartAnimation and DestroyLines set it and
	/// BuildSectionUI clears it.
	/// </summary>
	bool m_duringAnimation;
	int m_maxTest = 7;
    int m_currentLevel;

	GameObject Section4_Prefab;
    /// <summary>
    /// m_confirmedResult is the pending tablet selection; the confirm button replaces it with the
    /// cannon child that starts the shot.
    /// </summary>
    GameObject m_iOSConfirmButton, m_confirmedResult;

	private VectorLine line;
	/// <summary>
	/// Lines from drawBundleLines, kept so they can be destroyed together.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();

	/// <summary>
	/// Reused two-point buffer; each new VectorLine is built from its current contents.
	/// </summary>
	Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
	/// <summary>
	/// Set once the vector canvas has been configured, cleared by DestroyLines.
	/// </summary>
	bool draw;


	void Start() {
		BuildCommonUI();

		// The prefab must be loaded and numArr filled before BuildSectionUI reads both.
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();

	}

	void Update() {
        // Aiming is polled every frame on any platform, but only while the base class has not
        // blocked input.
        if(!p_blocked){
            iOSMove();
        }
    }

	protected override void LoadAssetBundle(){
		Section4_Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_Prefab");
	}
		

	protected override void InitGameVariables(){
        m_currentLevel = GameController.Instance.currentLevel;

        // The int overload of Random.Range excludes its maximum, so level 0 gives whole hours from
        // 60 to 540 and other levels multiples of ten from 10 to 590.
        numArr = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++) {
            if (m_currentLevel == 0) {// 10
                numArr[i] = UnityEngine.Random.Range(1, 10) * 60;
            } else {// 60
                numArr[i] = UnityEngine.Random.Range(1, 60) * 10;
            }
        }
	}

	void InitAllfont() {

	}

    void InitiOSConfirmButton(Vector3 pos, Vector3 scale){

    }

	protected override void BuildSectionUI() {
        // The confirm button stays hidden until the player aims.
        base.ChangeiOSConfirmButton(false);

        p_player.transform.position = new Vector3(-9f, -4.2f, 0f);
		//Create Objects

		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite>("section4_Bg");

		// Clearing the flag here is what releases the lock StartAnimation set, once NewTest
		// rebuilds the section.
		m_duringAnimation = false;
		p_bomb = Vector3.zero;

		parentGo = new GameObject ("Parent");

		cannonGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("Cannon").gameObject);
		cannonGo.transform.position = new Vector3 (0, -5.46f, 0);
		cannonGo.transform.parent = parentGo.transform;


		int num = numArr [m_currentTest];

		numGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("Num").gameObject);
		numGo.transform.parent = parentGo.transform;
		numGo.transform.position = new Vector3 (0f, 4.1f, 0f);

		string leftStr;
		string rightStr;

		// Levels 0 and 1 ask about minutes; level 2 and above ask about seconds, using the same
		// numbers.
		if (m_currentLevel == 0) {
            leftStr = num + "分";
            rightStr = " ? 小时";
        } else if (m_currentLevel == 1) {
            leftStr = num + "分";
            rightStr = " ? 小时 ? 分";
		} else {
                leftStr = num + "秒";
			rightStr = " ? 分 ? 秒";
		}

        numGo.transform.Find("Left").GetComponent<TextMesh>().text = leftStr;
        numGo.transform.Find("Right").GetComponent<TextMesh>().text = rightStr;

		numberLineGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("NumberLine").gameObject);
		numberLineGo.transform.position = Vector3.zero;
		numberLineGo.transform.parent = parentGo.transform;

		float distance = 15f;//The total lenghth of number line
		int up_num = 0;//up line part (Min)
        // Picks the first of 2, 5 or 10 large units whose span reaches num; e.g. 150 gives 150/60
        // = 2 with remainder 30, so the second branch applies: downNum 5, up_num 15. Every value
        // InitGameVariables produces (at most 590) meets one branch.
        if (num / 60 < 2 || (num / 60 == 2 && num % 60 == 0)) {
            downNum = 2;
            up_num = 12;
        } else if (num / 60 < 5 || (num / 60 == 5 && num % 60 == 0)) {
            downNum = 5;
            up_num = 15;
        } else if (num / 60 < 10 || (num / 60 == 10 && num % 60 == 0)) {
            downNum = 10;
            up_num = 20;
        }

		// Upper ticks are copies of Up/0 spaced distance/up_num apart, labelled in small units;
		// downNum 5 with up_num 15 steps by 300/15 = 20, giving 20, 40 … 300, and every branch
		// divides exactly.
		for (int i = 1; i <= up_num; i++) {
			GameObject upGo = GameObject.Instantiate (numberLineGo.transform.Find ("Up/0").gameObject);
			upGo.name = i.ToString();
			upGo.transform.parent = numberLineGo.transform.Find ("Up");
			upGo.transform.localScale = numberLineGo.transform.Find ("Up/0").localScale;
            upGo.transform.position = new Vector3(numberLineGo.transform.Find("Up/0").position.x + distance / up_num * i, numberLineGo.transform.Find("Up/0").position.y, 0);
            upGo.transform.Find("Num").GetComponent<TextMesh>().text = (downNum*60/up_num*i).ToString() + "";

		}

		// Lower ticks cover the same 15-unit span, labelled 1 to downNum in large units.
		for (int j = 1; j <= downNum; j++) {
			GameObject downGo = GameObject.Instantiate (numberLineGo.transform.Find("Down/0").gameObject);
			downGo.name = j.ToString ();
			downGo.transform.parent = numberLineGo.transform.Find ("Down");
			downGo.transform.localScale = numberLineGo.transform.Find("Down/0").localScale;
			downGo.transform.position = new Vector3 (numberLineGo.transform.Find("Down/0").position.x + distance/downNum * j, numberLineGo.transform.Find("Down/0").position.y, 0);
            downGo.transform.Find("Num").GetComponent<TextMesh>().text = (j).ToString() + "";

		}

		bombGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("Bomb").gameObject);
        // The half-transparent bomb is the aiming preview; firing makes it opaque.
        bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
		bombGo.transform.position = Vector3.zero;
		bombGo.transform.parent = parentGo.transform;
        // Shows the first six guide segments before any aiming; iOSMove then toggles all fourteen.
        for (int i = 0; i < 6;i++ ) {
			cannonGo.transform.Find ("Up/FullLine/" + (i).ToString ()).gameObject.SetActive (true);

		}
        // From level 2 on, the unit captions change to seconds above and minutes below.
        if (m_currentLevel >= 2) {
            numberLineGo.transform.Find("Up/Unit").GetComponent<TextMesh>().text = "(秒)";
            numberLineGo.transform.Find("Down/Unit").GetComponent<TextMesh>().text = "(分)";
        }

		// From the third test on (index 2 and above), every upper tick number, including that of
		// Up/0, is hidden, leaving only the lower whole-unit labels.
		if (m_currentTest > 1) {
			foreach (Transform child in numberLineGo.transform.Find("Up")) {
				if (child.name != "Unit") {
					child.Find("Num").gameObject.SetActive(false);
				}
			}
		}
	}


    void iOSMove(){
        Vector3 mousePositionInWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float mouseX = mousePositionInWorld.x;
        float mouseY = mousePositionInWorld.y;

        {
            if (Input.GetMouseButton(0)) {
                if (!m_duringAnimation) {
					// Pointer input counts only inside this vertical band, so presses on the bar
					// or the bottom edge do not re-aim.
					if (mouseY < 5 && mouseY > -4.5f) 
					{
	                    Vector3 mousePos = new Vector3(mouseX, mouseY, 0);
	                    Vector3 parentPos = cannonGo.transform.Find("Up").position;

	                    //Create a line, make sure Bomb will drop into the number line
	                    float k, b;
	                    // With slope k and intercept b of the line from the barrel pivot through
	                    // the pointer, the landing x is -b/k where the line meets y = 0; e.g.
	                    // pivot (0,-5), pointer (2,-1): k = 2, b = -5, landing 2.5.
	                    if (mouseX != 0) {
	                        k = (parentPos.y - mousePos.y) / (parentPos.x - mousePos.x);
	                    } else {
	                        k = 0;
	                    }
	                    b = parentPos.y - parentPos.x * k;

	                    // A landing beyond the ±7.5 ends is pulled to the end on the slope's side
	                    // and k, b are recomputed through it; e.g. pivot (0,-5), pointer (4,-4)
	                    // lands at 20, so the aim is redirected through (7.5,0), giving k ≈ 0.667
	                    // and landing 7.5.
	                    if ((0 - b) / k < -7.5f || (0 - b) / k > 7.5f) {
	                        if (k != 0) {
	                            if (k < 0) {
	                                mousePos = new Vector3(-7.5f, 0, 0);
	                            } else {
	                                mousePos = new Vector3(7.5f, 0, 0);
	                            }
	                            k = (parentPos.y - mousePos.y) / (parentPos.x - mousePos.x);
	                            b = parentPos.y - parentPos.x * k;
	                        }
	                    }

	                    // A zero slope leaves the bomb at the line's centre.
	                    if (k != 0) {
	                        p_bomb = new Vector3((0 - b) / k, 0, 0);
	                    } else {
	                        p_bomb = Vector3.zero;
	                    }
	                        
	                    bombGo.transform.position = p_bomb;

	                    // Cannon revolve
	                    float angle;
	                    // Turns the slope into a z rotation from straight up: k = 2 gives 63.4° -
	                    // 90 = -26.6°, tilting right, while k = -2 gives -63.4° + 90 = 26.6°,
	                    // tilting left.
	                    if (k < 0) {
	                        angle = Mathf.Atan(k) * 180f / 3.1415926f + 90;
	                    } else if (k == 0) {
	                        angle = 0;
	                    } else {
	                        angle = Mathf.Atan(k) * 180f / 3.1415926f - 90;
	                    }

	                    cannonGo.transform.Find("Up").eulerAngles = new Vector3(0, 0, angle);

	                    //The line of cannon is hidden beyond the Bomb
	                    for (int i=0; i < 14; i++){
	                        // A guide segment stays visible only if its far edge is nearer the
	                        // pivot than the bomb's near edge, so the dotted line stops just short
	                        // of the bomb.
	                        float linePositionToCannon = Vector3.Distance(cannonGo.transform.Find("Up/FullLine/"+i).position, parentPos) + cannonGo.transform.Find("Up/FullLine/"+i).GetComponent<SpriteRenderer>().bounds.size.y/2;
	                        float bombToCannon = Vector3.Distance(bombGo.transform.position, parentPos) - bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2;
	                        if (linePositionToCannon < bombToCannon) {
	                            cannonGo.transform.Find("Up/FullLine/"+i).gameObject.SetActive(true);
	                        } else {
	                            cannonGo.transform.Find("Up/FullLine/"+i).gameObject.SetActive(false);
	                        }
	                    }

	                    base.ChangeiOSConfirmButton(true);
					}
                }
            }
        }
    }

    void iOSMouseActions(GameObject sender, string eventString){

        // On tablets any other sender becomes the pending selection; entering it moves the
        // highlight off the previous one and enables confirm.
        if(sender != p_iOSConfirmButton){

            if(eventString == "enter"){
                if(m_confirmedResult){
                    MouseExit(m_confirmedResult);
                }

                MouseEnter(sender);

                m_confirmedResult = sender;

                base.ChangeiOSConfirmButton(true);
            }

            if(eventString == "down"){
                m_confirmedResult = sender;
            }
        }

        if(sender == p_iOSConfirmButton){

            if(eventString == "down"){
                // Confirm redirects the press to Up/GameObject, whose grandparent is the cannon,
                // so MouseDown fires.
                m_confirmedResult = cannonGo.transform.Find("Up/GameObject").gameObject;

                MouseDown(m_confirmedResult);

                base.ChangeiOSConfirmButton(false);
            }

        }
    }

	protected override void MouseActions (GameObject sender, string eventString){
		// During the animation all input is dropped, including base handling and redo.
		if (m_duringAnimation) {
			return;
		}

		base.MouseActions (sender, eventString);

        if (p_blocked)
            return;

		if(sender == p_redo){
			if (eventString == "down") {
				RedoCurrentTest();
			}
		}

		// Status bar children are left to the base class alone.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

        if (ResourceManager.Instance.isTablet) {
            iOSMouseActions(sender, eventString);
		} else {
			if (eventString == "enter")
				MouseEnter(sender);
			else if (eventString == "down")
				MouseDown(sender);
			else
				MouseExit(sender);
		}
	}


	void MouseDown(GameObject sender){
		// Only objects two levels under the cannon, such as Up/GameObject, start the shot.
		if (sender.transform.parent.parent == cannonGo.transform) {
			StartCoroutine (StartAnimation ());
		}
	}

	void MouseExit(GameObject sender){
		
	}

	void MouseEnter(GameObject sender){

	}

	/// <summary>
	/// Draws a line from 0.4 below go to the top edge of each of the first num objects in array,
	/// after destroying lines from an earlier call, then schedules their removal.
	/// </summary>
	void drawBundleLines(List<GameObject> array, GameObject go, int num) {


		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();

		for (int i = 0; i < num; i++) {// Drawing the lines
			linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y - 0.4f);
			linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y + array[i].transform.GetComponent<SpriteRenderer>().bounds.size.y/2);
			line = new VectorLine("Line", linePoints, null, 0.05f);
			line.SetColor(new Color(0.4745098f, 0.64705884f, 0.62352943f, 1));
			line.Draw();
			ListLines.Add(line);
		}

		// The vector canvas is switched to world space with sorting order 2 once, until
		// DestroyLines clears the draw flag.
		if (GameObject.Find("VectorCanvas") && !draw) {
			draw = true;
			GameObject canvas = GameObject.Find("VectorCanvas");
			canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			canvas.GetComponent<Canvas>().sortingOrder = 2;
		}

		StartCoroutine (DestroyLines ());
	}

	/// <summary>
	/// Sets the animation lock and destroys the lines after half a second; the lock itself stays
	/// until BuildSectionUI runs.
	/// </summary>
	IEnumerator DestroyLines(){
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.5f);
		draw = false;
		VectorLine.Destroy(ListLines);
	}

	IEnumerator StartAnimation(){
		m_duringAnimation = true;

		//Initial bomb
		bombGo.transform.position = cannonGo.transform.Find ("Up/FullLine/0").position;
        bombGo.SetActive(false);
		cannonGo.transform.Find ("Up/FullLine").gameObject.SetActive (false);
        bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);

		//Cannon shoot
		iTween.ScaleTo (cannonGo.transform.Find ("Up").gameObject, iTween.Hash ("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));
		yield return new WaitForSeconds (0.3f);

		iTween.ScaleTo (cannonGo.transform.Find ("Up").gameObject, iTween.Hash ("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
		yield return new WaitForSeconds (0.2f);


		bombGo.SetActive (true);
		iTween.MoveTo (bombGo, iTween.Hash ("position", p_bomb, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds (0.5f);

        // The answer replaces the question marks; e.g. 150 at level 0 or 1 reads 2 hours 30
        // minutes, while 120 shows only 2 hours.
        int num = numArr[m_currentTest];
		if (m_currentLevel < 2) {
			numGo.transform.Find ("Right").GetComponent<TextMesh> ().text = (num / 60) + "小时";
			if (num % 60 != 0) {
				numGo.transform.Find ("Right").GetComponent<TextMesh> ().text += (num % 60) + "分";
			}
		} else {
			numGo.transform.Find ("Right").GetComponent<TextMesh> ().text = (num / 60) + "分";
			if (num % 60 != 0) {
				numGo.transform.Find ("Right").GetComponent<TextMesh> ().text += (num % 60) + "秒";
			}
		}

		yield return new WaitForSeconds (0.5f);

		//Animation
		float n_distance = 15f/(downNum*60)*numArr[m_currentTest];
		numBorderGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("NumBorder").gameObject);
		numBorderGo.transform.position = new Vector3 (-7.5f+n_distance, numberLineGo.transform.position.y, 0f);
		numBorderGo.transform.parent = parentGo.transform;
		numBorderGo.SetActive (false);

		GameObject rightText =  GameObject.Instantiate (numGo.transform.Find("Right").gameObject);
		rightText.transform.parent = parentGo.transform;
		rightText.GetComponent<TextMesh> ().anchor = TextAnchor.MiddleCenter;
		// The centre-anchored copy is moved right by half its rendered width from the original,
		// then the original is dimmed to half alpha.
		rightText.transform.position = new Vector3( numGo.transform.Find ("Right").position.x + rightText.GetComponent<Renderer>().bounds.size.x/2, numGo.transform.Find("Right").position.y, 0f);
        numGo.transform.Find("Right").GetComponent<TextMesh>().color = new Vector4(0.2711111f, 46f / 255f, 49f / 255f, 1f / 2f);

        iTween.MoveTo (rightText, iTween.Hash ("position", numBorderGo.transform.Find("Box").position , "easeType", "Linear", "time", 0.8f));
		// The copy is scaled by the smaller ratio so it fits the box on both axes; a 2 by 1 box
		// and a 4 by 0.5 text give 0.5 and 2, so 0.5.
		float scale_x = numBorderGo.transform.Find ("Box").GetComponent<Renderer> ().bounds.size.x / rightText.GetComponent<Renderer> ().bounds.size.x;
		float scale_y = numBorderGo.transform.Find ("Box").GetComponent<Renderer> ().bounds.size.y / rightText.GetComponent<Renderer> ().bounds.size.y;
		float scale_min;
		if (scale_x < scale_y) {
			scale_min = scale_x;
		} else {
			scale_min = scale_y;
		}
		iTween.ScaleTo (rightText, iTween.Hash ("x", scale_min, "y", scale_min, "easeType", "Linear", "time", 0.8f));
		yield return new WaitForSeconds (0.8f);

		numBorderGo.SetActive (true);
		yield return new WaitForSeconds (0.3f);

        // A hit needs the marker between the bomb's left edge and 0.09 short of its right edge; a
        // bomb 1 wide at x = 0.2 accepts markers from -0.3 to 0.61.
        if (-7.5f + n_distance <= bombGo.transform.position.x + bombGo.GetComponent<SpriteRenderer>().bounds.size.x / 2 - 0.09f &&
            -7.5f + n_distance >= bombGo.transform.position.x - bombGo.GetComponent<SpriteRenderer>().bounds.size.x / 2) {
            m_currentTestIsCorrect = true;
        } else {
            m_currentTestIsCorrect = false;
        }

		if (m_currentTestIsCorrect) {
			//Explode the Bomb
			bombGo.transform.Find ("Explode").gameObject.SetActive (true);
			yield return new WaitForSeconds (0.5f);

			bombGo.transform.Find ("Explode").gameObject.SetActive (false);
			// After the burst the bomb takes the explosion sprite, then grows to 1.5 and fades
			// out.
			bombGo.transform.GetComponent<SpriteRenderer> ().sprite = bombGo.transform.Find ("Explode").GetComponent<SpriteRenderer> ().sprite;

			iTween.ScaleTo (bombGo, iTween.Hash ("x", 1.5f, "y", 1.5f, "easeType", "Linear", "time", 0.5f));
			iTween.ColorTo (bombGo, iTween.Hash ("a", 0, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);

			bombGo.SetActive (false);
			groundGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("Ground").gameObject);
			groundGo.transform.parent = parentGo.transform;

			// The cannon sinks to -7.7 while the ground fades in and the bomb drops to ground
			// level.
			iTween.MoveTo (cannonGo, iTween.Hash ("y", -7.7f, "easeType", "Linear", "time", 0.5f));
			iTween.ColorFrom (groundGo, iTween.Hash ("a", 0, "time", 0.5f));
			iTween.MoveTo (bombGo, iTween.Hash ("y", groundGo.transform.position.y, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
		} else {
			groundGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("Ground").gameObject);
			groundGo.transform.parent = parentGo.transform;

			iTween.MoveTo (cannonGo, iTween.Hash ("y", -7.7f, "easeType", "Linear", "time", 0.5f));
			iTween.ColorFrom (groundGo, iTween.Hash ("a", 0, "time", 0.5f));
			iTween.MoveTo (bombGo, iTween.Hash ("y", groundGo.transform.position.y, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);

			// Near the left end the missed bomb rolls 1.5 units right with a full turn before the
			// middle beacon is placed at its left edge on the line.
			if (bombGo.transform.position.x < -6) {
				iTween.MoveTo (bombGo, iTween.Hash ("x", bombGo.transform.position.x+1.5f, "easeType", "Linear", "time", 0.5f));
				iTween.RotateAdd(bombGo, iTween.Hash("z", -360, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.7f);
			}
            p_beaconMiddle.transform.position = new Vector3(bombGo.transform.position.x - bombGo.GetComponent<Renderer>().bounds.size.x/2, 0, 0);
		}

		//Display the Result
		yield return new WaitForSeconds (1f);

		Finish ();
	}

	void Finish(){
		if (m_currentTestIsCorrect) {
			m_currentTest++;

			// The counter rises first, so the fraction includes this hit; after the third hit it
			// is 3/7 ≈ 0.43.
			float completePerc = (float)m_currentTest / m_maxTest;
			base.UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess (completePerc);
		} else {
			UpdatePlayerOnFailure ();

			base.UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Waits one second, then tells the base class the test is finished.
	/// </summary>
	IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds (1f);

		base.OnTestFinished ();
	}

	void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure ();
	}
		

	protected override void NewTest(){
		// Destroying the parent removes every per-test object, so BuildSectionUI starts from
		// nothing for the same m_currentTest.
		Destroy (parentGo);
		BuildSectionUI ();
	}

	void RedoCurrentTest(){
		if (m_duringAnimation)
			return;
		
		// Clears any tablet highlight and hides confirm before rebuilding, so the new test starts
		// with no pending selection.
		if(m_confirmedResult){
			MouseExit(m_confirmedResult);
		}

        base.ChangeiOSConfirmButton(false);


		m_currentTestIsCorrect = false;
		NewTest();
	}

	void InitBarrier() {
	}
}
