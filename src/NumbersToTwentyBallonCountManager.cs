/*
 * Runs a counting exercise of seven tests. In each test a row of 1 to 20 balloons stands on a
 * ground strip, and the player cuts them free so each balloon is numbered as it rises.
 * InitGameVariables rolls every test's balloon count and colour in advance, and on level 2 it also
 * rolls three numbered choices. BuildSectionUI builds one test's scene under parentGo.
 * MouseActions sends input to MouseEnter, MouseDown and MouseExit, and MouseDown starts the
 * StartAnimation coroutine, which plays the cuts, scores the answer and calls Finish. While
 * m_duringAnimation is set, input and redo are ignored. NewTest throws away parentGo and rebuilds
 * the scene for m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NumbersToTwentyBallonCountManager : SectionManager {

	private GameObject parentGo;
	private GameObject groundGo;
	private GameObject knifeButtonGo;
	private GameObject k_parentGo;
	private GameObject numBorderGo;

	/// <summary>
	/// On level 0 this counts cuts and becomes each cut balloon's label. On levels 1 and 2
	/// StartAnimation resets it and uses it as a running label.
	/// </summary>
	private int clickNum ;

	/// <summary>
	/// Only created on level 2. Each entry holds three distinct numbers from 1 to 20, and exactly
	/// one of them is that test's balloon count.
	/// </summary>
	List<int[]> numList;
	int[] numArr;
	int[] colorArr;

	private int m_currentTest = 0;
	/// <summary>
	/// Sets the length of numArr and colorArr and is the divisor of the progress value in Finish.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// StartAnimation sets this; it is cleared by BuildSectionUI, and on level 0 after a cut that
	/// does not finish the count.
	/// </summary>
	private bool m_duringAnimation;

	private int  m_currentLevel ;
	/// <summary>
	/// Holds the object last entered. MouseEnter sets it and MouseExit clears it. On the tablet
	/// path for levels other than 1, "up" commits only while it is set.
	/// </summary>
	private GameObject m_isDown = null;

	private GameObject Section_Prefab;

	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// On tablet level 1, this is the knife chosen by hovering. It waits here until the confirm
	/// button is pressed.
	/// </summary>
	private GameObject m_confirmedResult = null;

	// Use this for initialization
	void Start () {
		BuildCommonUI ();
		// Section_Prefab must be loaded and the arrays filled before BuildSectionUI, because that
		// method reads both.
		LoadAssetBundle ();
		InitAllfont ();
		InitGameVariables ();

		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
	protected override void LoadAssetBundle(){
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
	}

	protected override void InitGameVariables () {
		m_currentLevel = GameController.Instance.currentLevel;
		numArr=new int[m_maxTest];
		colorArr=new int[m_maxTest];
		if(m_currentLevel==2)
			numList = new List<int[]>();
		for (int i = 0; i < m_maxTest; i++) {
			// Random.Range for ints leaves out the maximum, so counts run from 1 to 20. Colours
			// run from 1 to 3 and name the children "Sprite/1" to "Sprite/3".
			numArr [i] = Random.Range (1, 21);
			colorArr [i] = Random.Range (1, 4);

			if (m_currentLevel == 2) {
				int total=3;
				int[] numArray=new int[total];
				List<int> numArrList = new List<int>();
				// Wrong choices come from 1 to 20 with the answer left out. Three are drawn
				// without replacement, and then a random slot is overwritten with the answer. For
				// example, answer 7 and draws {3,15,9} with slot 1 overwritten give {3,7,9}.
				for (int j = 1; j <= 20; j++) {
					if (j != numArr [i])
						numArrList.Add (j);
				}
				for (int k = 0; k < 3; k++) {
					numArray [k] = numArrList [Random.Range (0, numArrList.Count)];
					numArrList.Remove (numArray [k]);
				}
				numArray [Random.Range(0,3)] = numArr [i];
				numList.Add (numArray);
			}
		}
	}

	private void InitAllfont () {
		Font font = ResourceManager.Instance.defaultChineseFont;
	}

	private void InitiOSConfirmButton (Vector3 pos, Vector3 scale) {

	}

	// Build the UI shown at the start of the section, including text boxes, buttons, and backgrounds
	protected override void BuildSectionUI () {
		p_player.transform.position = new Vector3 (-9f, -3.04f, 0.0f);
		GameObject.Find ("Background").GetComponent<SpriteRenderer>().sprite=p_assetBundle.LoadAsset<Sprite>("Section1_Bg");
		m_duringAnimation = false;
		clickNum = 0;
		parentGo = new GameObject ("Parent");
		groundGo = Instantiate (Section_Prefab.transform.Find ("Ground").gameObject);
		groundGo.transform.parent = parentGo.transform;
		GameObject ChainGo = Instantiate (Section_Prefab.transform.Find ("Chain").gameObject);
		ChainGo.name = "Chain";
		ChainGo.transform.parent = parentGo.transform;
		int balloonCount = numArr [m_currentTest];
		int type = colorArr [m_currentTest];

		// Even indexes use "Balloon" and odd indexes use "HightBalloon", so the heights alternate.
		for (int i = 0; i < balloonCount; i++) {
			GameObject balloonGo;
			if (i % 2 == 0)
				balloonGo = Instantiate (Section_Prefab.transform.Find("Balloon").gameObject);
			else
				balloonGo = Instantiate (Section_Prefab.transform.Find ("HightBalloon").gameObject);
			// The 1-based name is how StartAnimation finds balloons again. It is also parsed as an
			// int.
			balloonGo.name = (i+1).ToString ();
			// Balloons are spread evenly between x -7 and 7 and sit on the top edge of the ground
			// sprite. With 4 balloons the step is 14/5 = 2.8, giving x values of -4.2, -1.4, 1.4
			// and 4.2.
			balloonGo.transform.position = new Vector3 (14f / (balloonCount+1) * (i + 1) - 7f, groundGo.transform.position.y + groundGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2f, 0f);
			balloonGo.transform.Find("Up/Up").GetComponent<SpriteRenderer>().sprite=Section_Prefab.transform.Find("Sprite/"+type).GetComponent<SpriteRenderer>().sprite;
			balloonGo.transform.parent = parentGo.transform;
			// Only level 0 makes the "Up/Up" child clickable, so StartAnimation climbs
			// parent.parent to reach the balloon root.
			if (m_currentLevel == 0) {
				balloonGo.transform.Find ("Up/Up").gameObject.AddComponent <BoxCollider2D> ();
				balloonGo.transform.Find ("Up/Up").gameObject.AddComponent <OnMouseAction> ();
			} 
		}

		if (m_currentLevel != 0) {
			knifeButtonGo = Instantiate (Section_Prefab.transform.Find ("AllKnifeButton").gameObject);
			knifeButtonGo.transform.parent = parentGo.transform;
			if (m_currentLevel == 1) {
				numBorderGo = Instantiate(Section_Prefab.transform.Find ("NumBorder").gameObject);
				numBorderGo.SetActive (false);
				// Makes 20 knives named 1 to 20, with a step of 10/21 from local x about -4.52 to
				// 4.52. The template "Knife" is then destroyed, leaving only the numbered copies.
				for (int i = 0; i < 20; i++) {
					GameObject gg = Instantiate (knifeButtonGo.transform.Find ("Knife").gameObject);
					gg.transform.eulerAngles=new Vector3(0f, 0f, 40f);
					gg.name = (i + 1).ToString ();
					gg.transform.parent = knifeButtonGo.transform;
					gg.transform.localPosition = new Vector3 (0.47619048f * (i + 1) - 5f, knifeButtonGo.transform.Find ("Knife").localPosition.y, 0f);
				}
				Destroy (knifeButtonGo.transform.Find("Knife").gameObject);
			} else if (m_currentLevel == 2) {
				// AllKnifeButton stays hidden until StartAnimation fills it. The three choice
				// buttons sit at x -4, 0 and 4 under K_Parent, each showing one number from
				// numList.
				knifeButtonGo.SetActive (false);
				k_parentGo=new GameObject("K_Parent");
				k_parentGo.transform.parent=parentGo.transform;
				int[] numArray = numList[m_currentTest];
				for (int i = 0; i < 3; i++) {
					GameObject gg = Instantiate (Section_Prefab.transform.Find ("KnifeButton").gameObject);
					gg.transform.position=new Vector3(-4+i*4,knifeButtonGo.transform.position.y,0f);
					gg.transform.parent=k_parentGo.transform;
					gg.transform.Find("Num").GetComponent<TextMesh>().text=numArray[i].ToString();
				}
			}
		}
	}

	// Controls the actions we perform on mouse events on the UI created for this section
	private void iOSMouseActions(GameObject sender, string eventString) {
		// Tablet level 1: hovering over a knife previews it, remembers it and shows the confirm
		// button. Pressing the confirm button then cuts with the remembered knife.
		if (m_currentLevel == 1) {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "enter") {
					if (m_confirmedResult) {
						this.MouseExit (m_confirmedResult);
					}
					this.MouseEnter (sender);
					m_confirmedResult = sender;
					base.ChangeiOSConfirmButton (true);
				} 

				if (eventString == "down") {
					m_confirmedResult = sender;
				}
			}

			if (sender == p_iOSConfirmButton && eventString == "down") {
				this.MouseDown (m_confirmedResult);
				base.ChangeiOSConfirmButton (false);
			}
		} else {
			// Other tablet levels: "down" highlights, and "up" commits only if something is still
			// held. "exit" clears the highlight only for the object that was pressed.
			if (eventString == "down") {
				MouseEnter (sender);
			} 
			if (eventString == "up"){
				if(m_isDown){
					MouseDown(sender);
					m_isDown = null;
				}
			}
			if (eventString == "exit"){
				if(sender == m_isDown)
					MouseExit(sender);
			}
		}
	}

	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation)
			return;
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		} 
		// Redo is checked before the status-bar return below, so it still works even though other
		// status-bar buttons are ignored here.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		} 
		if (sender.transform.parent == p_statusBar.transform){ //Disable the check, redo, and main menu buttons
			return;
		}
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString); 
		} 
		else if (eventString == "enter") { 
			this.MouseEnter(sender); 
		} 
		else if (eventString == "down") {
			this.MouseDown(sender);
		} 
		else if (eventString == "up") { 
			;
		} 
		else {
			this.MouseExit(sender); 
		}
	}

	private void MouseDown(GameObject sender) {
		// Counted before the coroutine starts, so on level 0 the label shown equals the number of
		// cuts so far.
		clickNum++;
		if (m_currentLevel == 2) {
			sender.transform.Find ("Down").gameObject.SetActive (true);
		}
		StartCoroutine (StartAnimation (sender));
	}

	private void MouseExit(GameObject sender) {
		m_isDown = null;
		if (m_currentLevel == 1) {
			numBorderGo.SetActive (false);
			// Dims every knife back to half alpha and hides its "Enter" child.
			foreach (Transform knife in knifeButtonGo.transform) {
				knife.GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
				knife.Find ("Enter").gameObject.SetActive (false);
			}
		} else if (m_currentLevel == 2) {
			sender.transform.Find ("Enter").gameObject.SetActive (false);
		}
	}
		
	private void MouseEnter(GameObject sender) {
		m_isDown = sender;
		if (m_currentLevel == 1) {
			numBorderGo.SetActive (true);
			// Puts the border above the hovered knife. Its centre is the knife's y plus half the
			// knife's height, plus half the border's height, plus a 0.2 gap.
			numBorderGo.transform.position = new Vector3 (sender.transform.position.x+0.2f, sender.transform.position.y+sender.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f + numBorderGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f + 0.2f);
			numBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = sender.name;
			// Knives whose number is at most the hovered one are lit, showing how many cuts this
			// choice would make. Hovering knife 5 lights knives 1 to 5.
			foreach (Transform knife in knifeButtonGo.transform) {
				knife.GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
				if (int.Parse (knife.name) <= int.Parse (sender.name)) {
					knife.GetComponent<SpriteRenderer> ().color = Vector4.one;
					knife.Find ("Enter").gameObject.SetActive (true);
				}
			}
		} else if (m_currentLevel == 2) {
			sender.transform.Find ("Enter").gameObject.SetActive (true);
		}
	}

	private IEnumerator StartAnimation(GameObject sender) {
		// s_num is the player's answer. On level 0 it comes from the balloon's name, on level 1
		// from the knife's name, and on level 2 from the button's text.
		int num = numArr [m_currentTest];
		int s_num;
		if (m_currentLevel == 0) {
			s_num = int.Parse (sender.transform.parent.parent.name);
		} else if (m_currentLevel == 1) {
			s_num = int.Parse (sender.name);
		} else {
			s_num = int.Parse(sender.transform.Find("Num").GetComponent<TextMesh>().text);
		}

		if (m_currentLevel == 0) {
			m_duringAnimation = true;
			// Turning off the collider stops the same balloon being cut twice. This is why
			// clickNum can only reach num once every balloon has been cut.
			sender.transform.GetComponent<BoxCollider2D> ().enabled = false;
			GameObject knife1 = Instantiate (Section_Prefab.transform.Find ("Knife").gameObject);
			float length = sender.transform.parent.parent.Find ("Down").GetComponent<SpriteRenderer> ().bounds.size.x;
			// The knife starts at the left edge of the balloon's "Down" sprite and crosses its
			// width. Each 0.6 s wait lasts longer than the 0.5 s tween it follows.
			knife1.transform.position = new Vector3 (sender.transform.parent.parent.position.x - length / 2f, sender.transform.parent.parent.position.y, 0f);
			iTween.MoveTo (knife1, iTween.Hash ("x", knife1.transform.position.x + length, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.6f);
			Destroy (knife1);
			sender.transform.parent.parent.Find ("Up/Up/Num").GetComponent<TextMesh> ().text = clickNum.ToString ();
			GameObject gg = sender.transform.parent.parent.Find ("Up").gameObject;
			iTween.MoveTo (gg, iTween.Hash ("y", parentGo.transform.Find ("Chain").position.y, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.6f);
			if (clickNum == num) {
				m_currentTestIsCorrect = true;
				Finish();
			} else {
				m_duringAnimation = false;
			}
		} else if (m_currentLevel == 1) { 
			numBorderGo.SetActive (false);
			m_duringAnimation = true;
			foreach (Transform knifeS in knifeButtonGo.transform) {
				knifeS.Find ("Enter").gameObject.SetActive (false);
			}
			for (int i = 1; i <= 20; i++) {
				// Knives above the choice are hidden. The chosen knife and the ones below it lose
				// their colliders, so nothing more can be picked during the animation.
				if (i >= s_num + 1) {
					knifeButtonGo.transform.Find (i.ToString ()).gameObject.SetActive (false);
				} else {
					knifeButtonGo.transform.Find (i.ToString ()).GetComponent<PolygonCollider2D> ().enabled = false;
				}
			}
			// k_n is the smaller of s_num and num, so the loop never looks for a balloon past the
			// last one.
			int k_n = s_num;
			if(s_num>num)
				k_n = num;
			clickNum = 0;
			for(int i=1;i<=k_n;i++) {
				clickNum++;
				GameObject gg = parentGo.transform.Find (i.ToString ()).gameObject;
				float length = gg.transform.Find ("Down").GetComponent<SpriteRenderer> ().bounds.size.x;
				float hight = Section_Prefab.transform.Find ("AllKnifeButton/Knife").GetComponent<SpriteRenderer> ().bounds.size.y;
				float width = Section_Prefab.transform.Find ("AllKnifeButton/Knife").GetComponent<SpriteRenderer> ().bounds.size.x;
				// Each knife flies to the left edge of its balloon, levels out, and then slides
				// across by the balloon's width.
				iTween.MoveTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", gg.transform.position.x - length / 2f + width / 2f, "y", gg.transform.position.y + hight / 2f, "easeType", "Linear", "time", 0.5f));
				iTween.RotateTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject, iTween.Hash ("z", 0, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.6f);
				iTween.MoveTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", knifeButtonGo.transform.Find (i.ToString ()).position.x + length, "time", 0.5f));
				yield return new WaitForSeconds (0.6f);
				knifeButtonGo.transform.Find (i.ToString ()).gameObject.SetActive (false);
				gg.transform.Find ("Up/Up/Num").GetComponent<TextMesh> ().text = clickNum.ToString ();
				iTween.MoveTo (gg.transform.Find ("Up").gameObject, iTween.Hash ("y", parentGo.transform.Find ("Chain").position.y, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.6f);
			}
			if (s_num == num) {
				m_currentTestIsCorrect = true;
			} else if (s_num > num) {
				m_currentTestIsCorrect = false;
				for (int i = num + 1; i <= s_num; i++) {
					iTween.MoveTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject, iTween.Hash ("y", parentGo.transform.Find ("1").position.y, "easeType", "Linear", "time", 0.5f));
					iTween.RotateTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject, iTween.Hash ("z", -20f, "easeType", "Linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.6f);
				p_beaconMiddle.transform.position = new Vector3(knifeButtonGo.transform.Find((num+1).ToString()).position.x,0f,0f);
			} else {
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position = new Vector3(parentGo.transform.Find((s_num+1).ToString()).position.x,0f,0f);
			}
			Finish();
		} else {  //在第二等级的动画
			m_duringAnimation= true;
			yield return new WaitForSeconds (0.3f);
			// Hides the three choice buttons before the knives appear.
			parentGo.transform.Find ("K_Parent").gameObject.SetActive(false);
			for (int i = 0; i < s_num; i++) {
				GameObject gg = Instantiate (knifeButtonGo.transform.Find ("Knife").gameObject);
				gg.transform.GetComponent<SpriteRenderer> ().color = Vector4.one;
				gg.transform.GetComponent<PolygonCollider2D>().enabled = false;
				gg.transform.eulerAngles=new Vector3(0f, 0f, 40f);
				gg.name = (i + 1).ToString ();
				gg.transform.parent = knifeButtonGo.transform;
				// s_num knives are spread evenly from local x -5 to 5. With s_num 4 the step is 2,
				// giving x values of -3, -1, 1 and 3.
				gg.transform.localPosition = new Vector3 (10f / (s_num+1) * (i + 1) - 5f, knifeButtonGo.transform.Find ("Knife").localPosition.y, 0f);
			}
			Destroy (knifeButtonGo.transform.Find ("Knife").gameObject);
			knifeButtonGo.SetActive (true);
			yield return new WaitForSeconds (0.5f);
			int k_n = s_num;
			if(s_num>num)
				k_n = num;
			clickNum = 0;
			sender = knifeButtonGo.transform.Find("1").gameObject;
			for(int i=1;i<=k_n;i++) {
				clickNum++;
				GameObject gg = parentGo.transform.Find (i.ToString ()).gameObject;
				float length = gg.transform.Find ("Down").GetComponent<SpriteRenderer> ().bounds.size.x;
				float hight = Section_Prefab.transform.Find ("AllKnifeButton/Knife").GetComponent<SpriteRenderer> ().bounds.size.y;
				float width = Section_Prefab.transform.Find ("AllKnifeButton/Knife").GetComponent<SpriteRenderer> ().bounds.size.x;
				iTween.MoveTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", gg.transform.position.x - length / 2f + width / 2f, "y", gg.transform.position.y + hight / 2f, "easeType", "Linear", "time", 0.5f));
				iTween.RotateTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject, iTween.Hash ("z", 0, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.6f);
				iTween.MoveTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", knifeButtonGo.transform.Find (i.ToString ()).position.x + length, "time", 0.5f));
				yield return new WaitForSeconds (0.6f);
				knifeButtonGo.transform.Find (i.ToString ()).gameObject.SetActive (false);
				gg.transform.Find ("Up/Up/Num").GetComponent<TextMesh> ().text = clickNum.ToString ();
				iTween.MoveTo (gg.transform.Find ("Up").gameObject, iTween.Hash ("y", parentGo.transform.Find ("Chain").position.y, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.6f);
			}
			if (s_num == num) {
				m_currentTestIsCorrect = true;
			} else if (s_num > num) {
				m_currentTestIsCorrect = false;
				for (int i = num + 1; i <= s_num; i++) {
					iTween.MoveTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject, iTween.Hash ("y", parentGo.transform.Find ("1").position.y, "easeType", "Linear", "time", 0.5f));
					iTween.RotateTo (knifeButtonGo.transform.Find (i.ToString ()).gameObject, iTween.Hash ("z", -20f, "easeType", "Linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.6f);
				p_beaconMiddle.transform.position = new Vector3(knifeButtonGo.transform.Find((num+1).ToString()).position.x,0f,0f);
			} else {
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position = new Vector3(parentGo.transform.Find((s_num+1).ToString()).position.x,0f,0f);
			}
			Finish();
		}
		yield return new WaitForSeconds (0.5f);
	}

	private void Finish()
	{
		// A correct answer moves on to the next test and reports progress as m_currentTest/7.
		// After the third correct test that is 3/7, about 0.43. A wrong answer keeps m_currentTest
		// unchanged.
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float percentComplete = (float)m_currentTest / m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (percentComplete);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Waits one second and then calls OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1.0f);
		OnTestFinished ();
	}

	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure ();
	}
	
	protected override void NewTest(){
		// Destroying parentGo removes the ground, chain, balloons and knife parents together
		// before the scene for the current test is rebuilt.
		Destroy (parentGo);
		m_isDown = null;
		BuildSectionUI ();
	}

	/// <summary>
	/// Ignored during an animation. It clears any hover highlight and the confirm button, then
	/// rebuilds the same test with its pre-rolled count, because m_currentTest is not changed.
	/// </summary>
	private void RedoCurrentTest() {
		if (m_duringAnimation)
			return;
		if(m_confirmedResult)
			this.MouseExit (m_confirmedResult);
		base.ChangeiOSConfirmButton (false);
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	private void InitBarrier(){
	}
}
