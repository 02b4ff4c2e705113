/*
 * Runs a balloon-counting exercise of m_maxTest rounds, where each round shows a random number of
 * balloons tied between a ground and a chain. Level 0 has the player click each balloon to cut it.
 * Level 1 has the player pick one of ten knives. Level 2 has the player pick one of three numbered
 * choices. Start fills the per-round counts and colors once, and BuildSectionUI builds one round
 * under a single "Parent" object. Input goes from MouseActions to MouseEnter, MouseExit and
 * MouseDown, and MouseDown starts the StartAnimation coroutine. That coroutine cuts balloons and
 * judges the answer, then Finish reports success or failure to the base class, and NewTest or
 * RedoCurrentTest destroys "Parent" and rebuilds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class NumbersToTenNumberBallonCountManager : SectionManager
{
	/// <summary>
	/// Number of rounds in a session, and also the length of numArr, colorArr and numList.
	/// </summary>
	int m_maxTest               = 7;

	/// <summary>
	/// Root of every object built for one round; destroying it clears the round before a rebuild.
	/// </summary>
	GameObject parentGo;
	GameObject groundGo;
	GameObject knifeButtonGo;
	GameObject k_parentGo;
	GameObject numBorderGo;
	/// <summary>
	/// In level 0 this counts the balloons clicked so far. In levels 1 and 2 it is reset and reused
	/// as the running label while the knives cut.
	/// </summary>
	int clickNum;
	/// <summary>
	/// Only created in level 2, holding three choice values for each round.
	/// </summary>
	List<int[]> numList;
	int[] numArr;
	int[] colorArr;
	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions and RedoCurrentTest ignore all input.
	/// </summary>
	bool m_duringAnimation; 				//animation or delay

	int m_currentLevel;
	/// <summary>
	/// The object most recently entered or pressed; the tablet path uses it to tell whether a
	/// release follows a press.
	/// </summary>
	GameObject m_isDown;

	GameObject Section_Prefab, m_iOSConfirmButton, m_confirmedResult;

	/// <summary>
	/// BuildSectionUI reads Section_Prefab and numArr, so LoadAssetBundle and InitGameVariables
	/// must run before it.
	/// </summary>
	void Start(){
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update () {
	}

	protected override void LoadAssetBundle(){
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
	}
	
	/// <summary>
	/// Draws every round up front, so a redo or a failed round rebuilds with the same numbers as
	/// long as m_currentTest is unchanged.
	/// </summary>
	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		numArr = new int[m_maxTest];
		colorArr = new int[m_maxTest];
		if(m_currentLevel == 2){
			numList = new List<int[]>();
		}
		for(int i=0; i<m_maxTest; i++){
			// Random.Range with int bounds excludes the upper bound, so counts fall in 1..10 and
			// colors in 1..3.
			numArr[i] = UnityEngine.Random.Range(1, 11);
			colorArr[i] = UnityEngine.Random.Range(1, 4);
			if(m_currentLevel == 2){
				// Builds three distinct choices with exactly one correct one: three wrong values
				// are drawn without repeats, then one random slot is overwritten with the answer.
				// For example, answer 6 with draws 2, 9, 4 and slot 1 gives {2, 6, 4}.
				int arrLength = 3;
				int[] arr = new int[arrLength];
                List<int> listran = new List<int>();
				// The candidates are every value in 1..10 except the answer, which leaves nine
				// values to draw from.
				for (int j = 1; j <= 10; j++) {
					if (j != numArr[i])
						listran.Add(j);
				}

                for (int j = 0; j < 3; j++) {
					arr[j] = listran[UnityEngine.Random.Range(0, listran.Count)];
					listran.Remove(arr[j]);
				}
				arr[UnityEngine.Random.Range(0,3)] = numArr[i];
                numList.Add(arr);
			}	
		}
	}
	
	void InitAllfont(){
		Font customFont 		= ResourceManager.Instance.defaultChineseFont;
	}

	void InitiOSConfirmButton(Vector3 pos, Vector3 scale){
	}


	protected override void BuildSectionUI(){
		// Moves the player to a fixed starting point each time a round is built.
		p_player.transform.position = new Vector3(-9, -3.04f, 0);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section1_Bg"); 

		// Rebuilding is what clears m_duringAnimation after a finished round, because
		// StartAnimation leaves it set.
		m_duringAnimation = false;
		clickNum = 0;
		parentGo = new GameObject("Parent");

		groundGo = Instantiate (Section_Prefab.transform.Find ("Ground").gameObject);
		groundGo.transform.parent = parentGo.transform;

		GameObject chainGo  = Instantiate (Section_Prefab.transform.Find ("Chain").gameObject);
		chainGo.name = "Chain";
		chainGo.transform.parent = parentGo.transform;

		// These are the values for the current round; BuildSectionUI must not run once
		// m_currentTest reaches m_maxTest.
		int num = numArr [m_currentTest];
		int color = colorArr[m_currentTest];
		for (int i = 0; i < num; i++) {
			GameObject balloonGo = Instantiate (Section_Prefab.transform.Find ("Balloon").gameObject);
			balloonGo.name = (i+1).ToString ();
			// Spreads the balloons evenly over x from -7 to 7 and rests them on top of the ground
			// sprite. For example, with num = 3 they sit at -3.5, 0 and 3.5. Each balloon is named
			// by its 1-based index, which StartAnimation later looks up by name.
			balloonGo.transform.position = new Vector3 (14 / (float)(num + 1) * (float)(i + 1) - 7, groundGo.transform.position.y + groundGo.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
			// The color index picks the sprite named "Sprite/1" to "Sprite/3" in the prefab.
			balloonGo.transform.Find ("Up/Up").GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Sprite/" + color).GetComponent<SpriteRenderer> ().sprite;
			balloonGo.transform.parent = parentGo.transform;
			// Only level 0 makes the balloon heads clickable; the other levels take input on
			// knives or choice buttons.
			if (m_currentLevel == 0) {
				balloonGo.transform.Find ("Up/Up").gameObject.AddComponent<BoxCollider2D> ();
				balloonGo.transform.Find ("Up/Up").gameObject.AddComponent<OnMouseAction>();    
			}
		}

		if (m_currentLevel != 0) {
			knifeButtonGo = Instantiate (Section_Prefab.transform.Find ("AllKnifeButton").gameObject);
			knifeButtonGo.transform.parent = parentGo.transform;
			if (m_currentLevel == 1) {
				numBorderGo = Instantiate (Section_Prefab.transform.Find ("NumBorder").gameObject);
				numBorderGo.SetActive (false);
				// Clones the template knife ten times, named "1".."10", at local x from about
				// -4.09 to 4.09. This matches the level 2 spacing formula with ten knives. The
				// template is then destroyed so that only numbered knives stay as children.
				for (int i = 0; i < 10; i++) {
					GameObject knifeGo = Instantiate (knifeButtonGo.transform.Find ("Knife").gameObject);
					knifeGo.name = (i + 1).ToString ();
					knifeGo.transform.parent = knifeButtonGo.transform;
					knifeGo.transform.localPosition = new Vector3 (0.90909094f * (i + 1) - 5, 
				                                               knifeButtonGo.transform.Find ("Knife").localPosition.y, 0);
				}
				Destroy (knifeButtonGo.transform.Find ("Knife").gameObject);
			} else if (m_currentLevel == 2) {
				// The knife row stays hidden until a choice is made, and StartAnimation fills it
				// with as many knives as the chosen number.
				knifeButtonGo.SetActive(false);
				k_parentGo = new GameObject("K_Parent");
				k_parentGo.transform.parent = parentGo.transform;
                int[] currentNumArr = numList[m_currentTest];
                for (int i = 0; i < 3; i++) {
					GameObject choiceButtonGo = Instantiate(Section_Prefab.transform.Find("KnifeButton").gameObject);
					// The three choice buttons sit at x = -4, 0 and 4, at the knife row's height.
					choiceButtonGo.transform.position = new Vector3(-4 + i * 4, knifeButtonGo.transform.position.y, 0);
					choiceButtonGo.transform.parent = k_parentGo.transform;
					choiceButtonGo.transform.Find("Num").GetComponent<TextMesh>().text = currentNumArr[i].ToString();
				}
			}
		}
	}

	void InitBarrier(){
	}

	/// <summary>
	/// Handles touch input on tablets. In level 1, entering a knife previews it, stores it in
	/// m_confirmedResult and shows the confirm button, and only pressing the confirm button commits
	/// that knife. Other levels commit on release: "down" previews and records m_isDown, and "up"
	/// commits only if a press was recorded. "exit" clears the preview and forgets the press when
	/// it leaves the pressed object.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString){
		if(m_currentLevel == 1){
			if(sender != p_iOSConfirmButton){
				if(eventString == "enter"){
					// Clears the previous preview before showing the new one, so only one
					// selection is lit at a time.
					if (m_confirmedResult) {
						MouseExit(m_confirmedResult);
					}
					MouseEnter(sender);
					m_confirmedResult = sender;
					ChangeiOSConfirmButton (true);
				}
                if (eventString == "down") {
                    m_confirmedResult = sender;
                }
			}
			if(sender == p_iOSConfirmButton && eventString == "down"){
				MouseDown (m_confirmedResult);
				ChangeiOSConfirmButton (false);
			}
		}else{
            if (eventString == "exit") {
				if (m_isDown) {
					MouseExit (sender);
                    if (sender == m_isDown) {
                        m_isDown = null;
                    }
                }
			} 
            if (eventString == "down") {
                MouseEnter(sender);
            }
            if (eventString == "up") {
				if (m_isDown) {
					MouseDown (sender);
					m_isDown = null;
				}   
			}
		}
	}


	//Events Listeners ---------------------------------------------------------------------
	protected override void MouseActions(GameObject sender, string eventString){
		// Checked before the base class sees the event, so nothing reacts while a cut or delay is
		// running.
		if(m_duringAnimation){
			return;
		}
		base.MouseActions(sender, eventString);
		if(p_blocked){
			return;
		}
		//Global Variables:  * Redo button
		if(sender==p_redo && eventString=="down"){
			RedoCurrentTest();
		}
		// To preven pressing of Status bar crashes this game
		if(sender.transform.parent==p_statusBar.transform)	
			return;

		if(ResourceManager.Instance.isTablet){
			iOSMouseActions(sender, eventString);
		}else{
			// On desktop, every event other than "enter", "down" or "up" clears the highlight.
			if(eventString == "enter") {
				MouseEnter (sender);
			} else if(eventString == "down"){
				MouseDown(sender);
			}else if(eventString != "up") {
				MouseExit(sender);
			}
		}
	}
 
	void MouseDown(GameObject sender){
		// In level 0 this count becomes the number written on the balloon just clicked, so labels
		// follow click order rather than balloon position.
		clickNum++;
      if (m_currentLevel == 2) {
			sender.transform.Find ("Down").gameObject.SetActive (true);
		}
		StartCoroutine (StartAnimation (sender));
	}

	void MouseExit(GameObject sender){
		// Restores all knives to half opacity and hides the number bubble; level 0 has nothing to
		// undo.
		if (m_currentLevel == 1) {
			numBorderGo.SetActive (false);
			foreach (Transform child in knifeButtonGo.transform) {
				child.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.5f);
				child.Find ("Enter").gameObject.SetActive (false);
			}
		} else if (m_currentLevel == 2) {
			sender.transform.Find ("Enter").gameObject.SetActive (false);
		}
	}

	void MouseEnter(GameObject sender){
		m_isDown = sender;
		if (m_currentLevel == 1) {
			numBorderGo.SetActive (true);
			// Places the number bubble just above the hovered knife, with a 0.2 gap, and shows
			// that knife's name.
			numBorderGo.transform.position = new Vector3 (sender.transform.position.x, 
			                                              sender.transform.position.y + sender.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2  + numBorderGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2 + 0.2f);
			numBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = sender.name;
			// Lights every knife whose number is at most the hovered one, previewing how many cuts
			// the choice makes. For example, hovering "4" brightens knives 1 to 4.
			foreach (Transform child in knifeButtonGo.transform) {
				child.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.5f);
				if (int.Parse (child.name) <= int.Parse (sender.name)) {
					child.GetComponent<SpriteRenderer> ().color = Vector4.one;
					child.Find ("Enter").gameObject.SetActive (true);
				} 
			}
		} else if (m_currentLevel == 2) {
			sender.transform.Find ("Enter").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Reads the chosen number s_num from a different place per level: the balloon's name in level
	/// 0, the knife's name in level 1, or the choice button's text in level 2.
	/// </summary>
	IEnumerator StartAnimation(GameObject sender){
		int num = numArr [m_currentTest];
		int s_num;
		if (m_currentLevel == 0) {
			s_num = int.Parse (sender.transform.parent.parent.name);
		} else if (m_currentLevel == 1) {
			s_num = int.Parse (sender.name);
		} else {
			s_num = int.Parse (sender.transform.Find ("Num").GetComponent<TextMesh> ().text);
		}
		if (m_currentLevel == 0) {
			m_duringAnimation = true;
			// Disabling the collider stops the same balloon from being cut twice.
			sender.transform.GetComponent<BoxCollider2D> ().enabled = false;

			GameObject knife1 = Instantiate (Section_Prefab.transform.Find ("Knife").gameObject);


			// The knife starts at the left edge of the balloon's lower part and sweeps across its
			// width. Each wait of 0.6 seconds outlasts the 0.5-second tween so the motion finishes
			// first.
			float length = sender.transform.parent.parent.Find ("Down").GetComponent<SpriteRenderer> ().bounds.size.x;
			knife1.transform.position = new Vector3 (sender.transform.parent.parent.position.x - length / 2, 
			                                         sender.transform.parent.parent.position.y, 0);
			iTween.MoveTo (knife1, iTween.Hash ("x", (knife1.transform.position.x + length), "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.6f);
			Destroy (knife1);
			sender.transform.parent.parent.Find ("Up/Up/Num").GetComponent<TextMesh> ().text = clickNum.ToString ();
			GameObject color = sender.transform.parent.parent.Find ("Up").gameObject;
			iTween.MoveTo (color, iTween.Hash ("y", (parentGo.transform.Find ("Chain").position.y), "easeType",
			                                   "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.6f);

			// Level 0 never fails; the round succeeds once every balloon has been clicked.
			if (clickNum == num) {
				m_currentTestIsCorrect = true;
				Finish ();
			} else {
				
				m_duringAnimation = false;
			}	
		} else if (m_currentLevel == 1) {
			
			numBorderGo.SetActive (false);
			m_duringAnimation = true;

			foreach (Transform child in knifeButtonGo.transform) {
				child.Find ("Enter").gameObject.SetActive (false);
			}

			// Hides the knives above the chosen one and disables clicks on the rest, so only the
			// chosen count of knives stays to cut.
			for (int i = 1; i <= 10; i++) {
				if (i >= s_num + 1) {
					knifeButtonGo.transform.Find (i.ToString ()).gameObject.SetActive (false);
				} else {
					knifeButtonGo.transform.Find (i.ToString ()).GetComponent<BoxCollider2D> ().enabled = false;
				}
			}
			// Cuts at most as many balloons as exist: k_n = min(s_num, num).
			int k_n = s_num;
			if (s_num > num) {
				k_n = num;
			} 
			clickNum = 0;
			for (int i = 1; i <= k_n; i++) {
				clickNum++;
				GameObject knifeGo = parentGo.transform.Find (i.ToString ()).gameObject;
				float length = knifeGo.transform.Find ("Down").GetComponent<SpriteRenderer> ().bounds.size.x;
				float hight = sender.transform.GetComponent<SpriteRenderer> ().bounds.size.y;
				float width = sender.transform.GetComponent<SpriteRenderer> ().bounds.size.x;
				// Each knife moves to the left edge of its balloon's lower part, slides right by
				// that part's width, and then hides. The balloon then gets its number and its
				// upper part rises to the chain.
				iTween.MoveTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject,
				               iTween.Hash ("x", (knifeGo.transform.position.x - length / 2 + width / 2), "y", (knifeGo.transform.position.y + hight / 2), "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.6f);
				iTween.MoveTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", 
				                                                                                    (knifeButtonGo.transform.Find (i.ToString ()).position.x + length), "time", 0.5f));
				yield return new WaitForSeconds (0.6f);
				knifeButtonGo.transform.Find (i.ToString ()).gameObject.SetActive (false);
				knifeGo.transform.Find ("Up/Up/Num").GetComponent<TextMesh> ().text = clickNum.ToString ();
				iTween.MoveTo (knifeGo.transform.Find ("Up").gameObject, iTween.Hash ("y", 
				                                                                      (parentGo.transform.Find ("Chain").position.y), "easeType",
				                                                                      "Linear", "time", 0.5f));

				yield return new WaitForSeconds (0.6f);
			}
			if (s_num == num) {
				m_currentTestIsCorrect = true;
			} else if (s_num > num) {
				m_currentTestIsCorrect = false;
				for (int i = num + 1; i <= s_num; i++) {
					iTween.MoveTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject,
					               iTween.Hash ("y", (parentGo.transform.Find ("1").position.y), "easeType", "Linear", "time", 0.5f));
					iTween.RotateTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject, iTween.Hash ("z", -20f, "easeType", "Linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.6f);
				p_beaconMiddle.transform.position = new Vector3 (knifeButtonGo.transform.Find ((num + 1).ToString ()).position.x, 0, 0);
			} else {
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position = new Vector3 (parentGo.transform.Find ((s_num + 1).ToString ()).position.x, 0, 0);
			}
			Finish ();
		} else {
			m_duringAnimation = true;
			// Hides the three choices, then builds s_num knives spaced over local x from -5 to 5.
			// For example, s_num = 4 puts them at -3, -1, 1 and 3.
			yield return new WaitForSeconds (0.3f);
			k_parentGo.SetActive (false);
			for (int i = 0; i < s_num; i++) {
				GameObject knifeGo = Instantiate (knifeButtonGo.transform.Find ("Knife").gameObject);
				knifeGo.GetComponent<SpriteRenderer> ().color = Vector4.one;
				// These knives only animate, so their colliders are turned off.
				knifeGo.GetComponent<BoxCollider2D> ().enabled = false;
				knifeGo.name = (i + 1).ToString ();
				knifeGo.transform.parent = knifeButtonGo.transform;
				knifeGo.transform.localPosition = new Vector3 (10 / (float)(s_num + 1) * (float)(i + 1) - 5,
				                                               knifeButtonGo.transform.Find ("Knife").localPosition.y, 0);
			}
			Destroy (knifeButtonGo.transform.Find ("Knife").gameObject);
			knifeButtonGo.SetActive (true);
			yield return new WaitForSeconds (0.5f);
			int k_n = s_num;
			if (s_num > num) {
				k_n = num;
			} 
			clickNum = 0;
			// The original sender is the choice button, so knife "1" supplies the sprite size used
			// to position each cut.
			sender = knifeButtonGo.transform.Find ("1").gameObject;
			for (int i = 1; i <= k_n; i++) {
				clickNum++;
				GameObject knifeGo = parentGo.transform.Find (i.ToString ()).gameObject;
				float length = knifeGo.transform.Find ("Down").GetComponent<SpriteRenderer> ().bounds.size.x;
				float hight = sender.transform.GetComponent<SpriteRenderer> ().bounds.size.y;
				float width = sender.transform.GetComponent<SpriteRenderer> ().bounds.size.x;
				iTween.MoveTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject,
				               iTween.Hash ("x", (knifeGo.transform.position.x - length / 2 + width / 2), "y", (knifeGo.transform.position.y + hight / 2), "easeType", "Linear", "time", 0.5f));

				yield return new WaitForSeconds (0.6f);
				iTween.MoveTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", 
				                                                                                    (knifeButtonGo.transform.Find (i.ToString ()).position.x + length), "time", 0.5f));
				yield return new WaitForSeconds (0.6f);
				knifeButtonGo.transform.Find (i.ToString ()).gameObject.SetActive (false);
				knifeGo.transform.Find ("Up/Up/Num").GetComponent<TextMesh> ().text = clickNum.ToString ();
				iTween.MoveTo (knifeGo.transform.Find ("Up").gameObject, iTween.Hash ("y", 
				                                                                      (parentGo.transform.Find ("Chain").position.y), "easeType",
				                                                                      "Linear", "time", 0.5f));

				yield return new WaitForSeconds (0.6f);
			}
			if (s_num == num) {
				m_currentTestIsCorrect = true;
			} else if (s_num > num) {
				m_currentTestIsCorrect = false;
				for (int i = num + 1; i <= s_num; i++) {
					iTween.MoveTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject,
					               iTween.Hash ("y", (parentGo.transform.Find ("1").position.y)
					             , "easeType", "Linear", "time", 0.5f));
					iTween.RotateTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject, iTween.Hash ("z", -20f, "easeType", "Linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.6f);
				p_beaconMiddle.transform.position = new Vector3 (knifeButtonGo.transform.Find ((num + 1).ToString ()).position.x, 0, 0);
			} else {
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position = new Vector3 (parentGo.transform.Find ((s_num + 1).ToString ()).position.x, 0, 0);

			}
			Finish ();
		}
		yield return new WaitForSeconds (0.5f);
	}
	
	/// <summary>
	/// On success the round index advances and progress is the share of finished rounds, so three
	/// of seven gives about 0.43. On failure m_currentTest stays, so the next build replays the
	/// same numbers.
	/// </summary>
	void Finish(){
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float m_gameProgress = ((float)m_currentTest / (float)m_maxTest);
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (m_gameProgress);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure ();
		}

	}
	
	/// <summary>
	/// Waits one second before telling the base class the round is over.
	/// </summary>
	IEnumerator WaitOnFailure (){
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}
	
	void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Destroying "Parent" removes the balloons, knives and choice buttons together before the
	/// round is rebuilt for m_currentTest.
	/// </summary>
	protected override void NewTest(){
		Destroy (parentGo);
		m_isDown = null;
		BuildSectionUI();
	}
	
	/// <summary>
	/// Clears any pending tablet selection and the confirm button, then rebuilds the same round
	/// from scratch; BuildSectionUI resets clickNum.
	/// </summary>
	void RedoCurrentTest(){ 
		if(m_duringAnimation){
			return;
		}
		if (m_confirmedResult) {
				MouseExit (m_confirmedResult);
			}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}
}
