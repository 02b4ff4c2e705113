/*
 * Runs a ten-frame addition exercise: each test shows two to four ten-frames with plus signs
 * between them, the learner picks a number of bees, and the bees fly onto the filled cells to
 * check the sum. Start loads prefabs, draws random addends for every test of the level into m_Num,
 * then builds the first test. NewTest destroys the single m_parent object and rebuilds from
 * m_Num[m_currentTest]. A pick goes from MouseActions to MouseDown, which trims the bee row and
 * starts the MoveRect coroutine. MoveRect merges the markers into the first frame, flies bees onto
 * them, flags surplus bees or empty markers, and calls Finish, which advances m_currentTest only
 * on success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdditionTenFrameAdditionManager : SectionManager {

	private GameObject m_parent;
	/// <summary>
	/// On tablets, the bee last tapped; it stays highlighted until the confirm button commits it as
	/// the answer.
	/// </summary>
	private GameObject m_iosClickObj;

	private int m_currentTest;
	/// <summary>
	/// Set true by BuildSectionUI and by MoveRect's comparison; Finish reads it to choose success
	/// or failure.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by MouseDown and cleared only by NewTest, so all input is ignored from a pick until the
	/// next test is built.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;
	/// <summary>
	/// Addends per test, one inner array of two to four values whose sum is at most 10, indexed by
	/// m_currentTest.
	/// </summary>
	private int[][] m_Num;

	private List<GameObject> m_bee=new List<GameObject>();
	/// <summary>
	/// Every cell of every frame in frame order, ten per frame; m_rect[k] is the k-th cell counting
	/// from the first frame's cell 1.
	/// </summary>
	private List<GameObject> m_rect=new List<GameObject>();
	/// <summary>
	/// Shown markers, the enter1 objects of the first n cells of each frame for addend n, in frame
	/// order; their count equals the test's sum.
	/// </summary>
	private List<GameObject> m_clickRect=new List<GameObject>();
	/// <summary>
	/// Level 4 only: number labels and the frames they hide, indexed like the addends.
	/// </summary>
	private List<GameObject> m_textTip=new List<GameObject>();
	private List<GameObject> m_hidRect=new List<GameObject>();
	private List<GameObject> m_signList=new List<GameObject>();
	private List<GameObject> m_rectList=new List<GameObject>();

	/// <summary>
	/// Tests per level: 7, raised to 8 above level 1.
	/// </summary>
	private int m_maxTest=7;

	/// <summary>
	/// m_paly turns the wing animation on; m_isEnd true means m_time counts down; m_time is the
	/// wing frame clock.
	/// </summary>
	private bool m_paly = false;
	private bool m_isEnd = true;
	private float m_time=2;

	private GameObject m_BK;
	private GameObject m_beePrefab;
	private GameObject m_rectPrefab;
	private GameObject m_addPrefab;

	// Use this for initialization
	void Start () {

		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}

	// Update is called once per frame
	void Update () {
		// p_blocked pauses the wing flapping as well as input.
		if (!p_blocked && m_paly) {
			PalyBee();
		}
	}

	/// <summary>
	/// Edits the loaded prefabs themselves, so every instance made later inherits the font on the
	/// plus sign and the sorting orders: each cell's error overlay (4) draws above its marker (3).
	/// </summary>
	protected override void LoadAssetBundle ()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section5_BG");
		m_beePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_bee");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_rect");
		m_addPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_add");

		m_addPrefab.GetComponent<TextMesh>().font = font;
		m_addPrefab.GetComponent<MeshRenderer>().material = font.material;

		for (int i=1; i<=10; i++) {
			m_rectPrefab.transform.Find(i.ToString()).Find("enter1").GetComponent<SpriteRenderer>().sortingOrder=3;
			m_rectPrefab.transform.Find(i.ToString()).Find("error").GetComponent<SpriteRenderer>().sortingOrder=4;
		}
	}

	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		if (m_currentLevel>1) {
			m_maxTest=8;
		}

		// Random.Range with ints excludes the upper bound, so Range(0,6) yields 0 to 5: level 0
		// gives 5 + (0..5), level 1 gives (1..5) + (0..5).
		m_Num=new int[m_maxTest][];
		for (int i=0; i<m_maxTest; i++) {
			if (m_currentLevel<2) {
				int num=2;
				m_Num[i]=new int[num];
				for (int j=0; j<num; j++) {
					m_Num[i][j]=Random.Range(0,6);
				}
				if (m_currentLevel==0) {
					m_Num[i][0]=5;
				}
				if (m_currentLevel==1) {
					m_Num[i][0]=Random.Range(1,6);
				}
			}
			else
			{
				int num=2;

				// Level 3: the first half of the tests use three addends and the rest four, each 1
				// to 5.
				if (m_currentLevel==3) {
					if (i<m_maxTest/2) {
						num=3;
					}
					else{
						num=4;
					}
					m_Num[i]=new int[num];
					for (int j=0; j<num; j++) {
						m_Num[i][j]=Random.Range(1,6);
					}
				}
				else
				{
					// Other levels above 1 pair each even test with the odd test after it: first
					// half a+1+1 then a+2, second half a+1+1+1 then a+3, the odd test reusing the
					// even test's a so both sums match.
					if (i<m_maxTest/2) {
						if (i%2==0) {
							num=3;
							m_Num[i]=new int[num];
							m_Num[i][0]=Random.Range(4,9);
							m_Num[i][1]=1;
							m_Num[i][2]=1;
						}
						else{
							num=2;
							m_Num[i]=new int[num];
							m_Num[i][0]=m_Num[i-1][0];
							m_Num[i][1]=2;
						}
					}
					else{
						if (i%2==0) {
							num=4;
							m_Num[i]=new int[num];
							m_Num[i][0]=Random.Range(4,8);
							m_Num[i][1]=1;
							m_Num[i][2]=1;
							m_Num[i][3]=1;
						}
						else{
							num=2;
							m_Num[i]=new int[num];
							m_Num[i][0]=m_Num[i-1][0];
							m_Num[i][1]=3;
						}
					}
				}
			}

			// A set summing above 10 would not fit one ten-frame, so i-- redraws the same index;
			// only level 3 can exceed 10 (e.g. 5+4+3 = 12), since the fixed patterns top out at
			// 8+1+1 and 7+1+1+1.
			int count=0;
			for (int j=0; j<m_Num[i].Length; j++) {
				count+=m_Num[i][j];
			}

			if (count>10) {
				i--;
			}
		}

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_BK.GetComponent<SpriteRenderer>().sprite;

	}

	// Build new test UI
	protected override void BuildSectionUI ()
	{
		// All objects of one test hang under m_parent, so NewTest can drop them with a single
		// Destroy.
		m_parent = new GameObject("Parent");
		m_paly=false;
		m_isEnd=true;
		m_time=2;

		// Three or four frames are drawn at half size.
		float scale;
		if (m_Num[m_currentTest].Length>2) {
			scale=0.5f;
		}
		else{
			scale=1;
		}
		GameObject rect=null;
		GameObject add=null;
		for (int i=0; i<m_Num[m_currentTest].Length; i++) {
			rect=GameObject.Instantiate(m_rectPrefab);
			rect.transform.SetParent(m_parent.transform);
			rect.transform.localScale=new Vector3(scale,scale);

			add=GameObject.Instantiate(m_addPrefab);
			add.transform.localScale=new Vector3(scale,scale);
			add.transform.SetParent(m_parent.transform);

			// Frames are spaced evenly with a plus sign halfway to the next frame; two addends put
			// frames at x = -4 and 4 with signs at 0 and 8, four put them at -6, -2, 2, 6.
			if (m_Num[m_currentTest].Length==2) {
				rect.transform.position=new Vector3(-4+i*8,1.75f);
				add.transform.position=new Vector3(-4+i*8+4,1.75f);
			}
			else if (m_Num[m_currentTest].Length==3) {
				rect.transform.position=new Vector3(-5+i*5,1.75f);
				add.transform.position=new Vector3(-5+i*5+2.5f,1.75f);
			}
			else{
				rect.transform.position=new Vector3(-6+i*4,1.75f);
				add.transform.position=new Vector3(-6+i*4+2,1.75f);
			}

			// Cells are children named 1 to 10; the first n get their marker shown, e.g. addends 5
			// and 3 add twenty cells to m_rect and 5 then 3 markers to m_clickRect.
			for (int j=1; j<=10; j++) {
				m_rect.Add(rect.transform.Find(j.ToString()).gameObject);
				if (j<=m_Num[m_currentTest][i]) {
					m_rect[m_rect.Count-1].transform.Find("enter1").gameObject.SetActive(true);
					m_clickRect.Add(m_rect[m_rect.Count-1].transform.Find("enter1").gameObject);
				}
			}

			// Level 4 shows the addend as a number in place of the frame; MoveRect reveals the
			// frame again.
			if (m_currentLevel==4) {
				m_textTip.Add(GameObject.Instantiate(m_addPrefab));
				m_textTip[i].transform.position=rect.transform.position;
				m_textTip[i].transform.localScale=new Vector3(scale,scale);
				m_textTip[i].transform.SetParent(m_parent.transform);
				m_textTip[i].GetComponent<TextMesh>().text=m_Num[m_currentTest][i].ToString();
				rect.SetActive(false);
				m_hidRect.Add(rect);
			}

			m_rectList.Add(rect);
			m_signList.Add(add);
		}

		// After the loop, add is the sign after the last frame, which has nothing to its right, so
		// it is hidden.
		add.SetActive(false);

		// Bees are named 1 to 10 so MouseEnter and MouseDown can read the count from the name; bee
		// i sits at x = -2.2 + (i%5)*1.1, y = -2.8 - (i/5)*1.3, e.g. i = 7 gives (0, -4.1).
		for (int i=0; i<10; i++) {
			m_bee.Add(GameObject.Instantiate(m_beePrefab));
			m_bee[i].name=(i+1).ToString();
			m_bee[i].transform.position=new Vector3(-2.2f+i%5*1.1f,-2.8f-i/5*1.3f);
			m_bee[i].transform.SetParent(m_parent.transform);
			m_bee[i].AddComponent<BoxCollider2D>().size=new Vector2(1.1f,1.3f);
			m_bee[i].AddComponent<OnMouseAction>();
		}

		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = true;

		p_player.transform.position = new Vector3(-9, -3.55f, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder=100;
	}

	protected override void MouseActions (GameObject sender, string eventString)
	{
		if (m_duringAnimation) {
			return;
		}

		base.MouseActions (sender, eventString);

		if (p_blocked) {
			return;
		}
		
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}

		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		// On tablets a tap only previews: it moves the highlight to the tapped bee and shows the
		// confirm button, and pressing confirm commits the stored bee. Elsewhere hover highlights
		// and a click commits at once.
		if (ResourceManager.Instance.isTablet) {
			if (sender!=p_iOSConfirmButton) {
				if (eventString == "enter" || eventString=="down") {
					if (m_iosClickObj) {
						MouseExit(m_iosClickObj);
					}
					MouseEnter(sender);
					m_iosClickObj=sender;
					ChangeiOSConfirmButton(true);
				}
			}
			if (sender==p_iOSConfirmButton && eventString == "down") {
				MouseDown(m_iosClickObj);
				m_iosClickObj=null;
				ChangeiOSConfirmButton(false);
			}
		}
		else{
			if (eventString == "enter") {
				MouseEnter(sender);
			}
			if (eventString == "exit") {
				MouseExit(sender);
			}
			if (eventString == "down") {
				MouseDown(sender);
			}
		}
	}

	/// <summary>
	/// Highlights the first n bees, n taken from the sender's name, so hovering bee 4 lights bees 1
	/// to 4.
	/// </summary>
	private void MouseEnter(GameObject sender){
		int num = int.Parse(sender.name);
		for (int i=0; i<num; i++) {
			m_bee[i].transform.Find("enter").gameObject.SetActive(true);
		}
	}

	private void MouseExit(GameObject sender){
		for (int i=0; i<m_bee.Count; i++) {
			m_bee[i].transform.Find("enter").gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Commits the answer: the first n bees lose their collider and input script, the rest are
	/// destroyed and removed, and i-- keeps the index on the element that slid into the removed
	/// slot. m_bee then holds exactly the chosen bees, which MoveRect compares with the marker
	/// count.
	/// </summary>
	private void MouseDown(GameObject sender){
		m_duringAnimation=true;
		int num = int.Parse(sender.name);
		for (int i=0; i<m_bee.Count; i++) {
			if (i<num) {
				Destroy(m_bee[i].GetComponent<BoxCollider2D>());
				Destroy(m_bee[i].GetComponent<OnMouseAction>());
				m_bee[i].transform.Find("enter").gameObject.SetActive(false);
			}
			else{
				Destroy(m_bee[i]);
				m_bee.Remove(m_bee[i]);
				i--;
			}
		}
	
		StartCoroutine(MoveRect());

	}

	// Create new test with new question and answers
	protected override void NewTest ()
	{
		// Every list refers to objects under m_parent, so they are cleared after it is destroyed,
		// before BuildSectionUI refills them.
		Destroy(m_parent);
		m_bee.Clear();
		m_rect.Clear();
		m_clickRect.Clear();
		m_textTip.Clear();
		m_hidRect.Clear();
		m_rectList.Clear();
		m_signList.Clear();

		BuildSectionUI();
		m_duringAnimation=false;
	}
	
	/// <summary>
	/// Rebuilds the current test without advancing m_currentTest.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	private void Finish(){

		p_player.SetActive(true);

		// percentComplete is the share of tests done, e.g. 3 of 8 gives 0.375.
		if (m_currentTestIsCorrect) {

			m_currentTest++;
			float percentComplete = (float)(m_currentTest)/(float)(m_maxTest);
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentComplete);

		} else {

			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();

		}

	}

	/// <summary>
	/// m_time ping-pongs between about 0 and 3 at ten units per second, reversing past either end,
	/// and (int)m_time % 3 picks which child 1, 2 or 3 shows on every bee; e.g. 2.4 shows 3, 1.7
	/// shows 2, and -0.2 truncates to 0 and shows 1.
	/// </summary>
	void PalyBee ()
	{
		if (m_paly) {
			
			if (m_isEnd) {
				m_time-=Time.deltaTime*10;
			}
			else{
				m_time+=Time.deltaTime*10;
			}
			
			for (int i=0; i<m_bee.Count; i++) {
				if ((int)m_time%3==2) {
					m_bee[i].transform.Find("3").gameObject.SetActive(true);
					m_bee[i].transform.Find("2").gameObject.SetActive(false);
					m_bee[i].transform.Find("1").gameObject.SetActive(false);
				}
				else if((int)m_time%3==1){
					m_bee[i].transform.Find("3").gameObject.SetActive(false);
					m_bee[i].transform.Find("2").gameObject.SetActive(true);
					m_bee[i].transform.Find("1").gameObject.SetActive(false);
				}
				else{
					m_bee[i].transform.Find("3").gameObject.SetActive(false);
					m_bee[i].transform.Find("2").gameObject.SetActive(false);
					m_bee[i].transform.Find("1").gameObject.SetActive(true);
				}
			}

			if (m_time>3) {
				m_isEnd=true;
			}
			if (m_time<0) {
				m_isEnd=false;
			}
		}
	}

	IEnumerator MoveRect ()
	{

		// Level 4 swaps the number labels back to the frames and pauses half a second before
		// merging.
		if (m_currentLevel==4) {
			for (int i=0; i<m_hidRect.Count; i++) {
				m_hidRect[i].SetActive(true);
				m_textTip[i].SetActive(false);
			}
		
			yield return new WaitForSeconds(0.5f);
		}
		
		// Marker i moves into m_rect[i], the i-th cell across frames, so all markers pack into the
		// first frame in order: with addends 5 and 3 the second frame's markers land in cells 6 to
		// 8 of the first. Reparenting makes them follow that frame when it is rescaled and moved
		// below.
		for (int i=0; i<m_clickRect.Count; i++) {

			m_clickRect[i].transform.SetParent(m_rect[i].transform);
			m_clickRect[i].transform.localScale=new Vector3(1,1,1);
			iTween.MoveTo(m_clickRect[i],iTween.Hash("x",m_rect[i].transform.position.x,"y",m_rect[i].transform.position.y,"easeType","linear","time",1));
		}
		yield return new WaitForSeconds(1.1f);

		m_paly=true;

		for (int i=0; i<m_signList.Count; i++) {
			m_signList[i].SetActive(false);
		}

		// With at most 10 markers, the first frame grows to full size and slides to x = 0 while
		// the others disappear.
		if (m_clickRect.Count<=10) {
			for (int i=0; i<m_rectList.Count; i++) {
			
				if (i==0) {
					iTween.ScaleTo(m_rectList[i],iTween.Hash("x",1f,"y",1f,"easeType","linear","time",0.5f));
					iTween.MoveTo(m_rectList[i],iTween.Hash("x",0,"easeType","linear","time",0.5f));
				}
				else{
					m_rectList[i].SetActive(false);
				}
			}

			yield return new WaitForSeconds(0.55f);
		}
		else if(m_clickRect.Count<=20){
			for (int i=0; i<m_rectList.Count; i++) {
				
				if (i<2) {
					iTween.ScaleTo(m_rectList[i],iTween.Hash("x",1f,"y",1f,"easeType","linear","time",0.5f));
					iTween.MoveTo(m_rectList[i],iTween.Hash("x",-2.5f+i*10*0.5f,"easeType","linear","time",0.5f));
				}
				else{
					m_rectList[i].SetActive(false);
				}
			}
			
			yield return new WaitForSeconds(0.55f);
		}
		else{
			for (int i=0; i<m_rectList.Count; i++) {
				
				if (i<3) {
					iTween.ScaleTo(m_rectList[i],iTween.Hash("x",1f,"y",1f,"easeType","linear","time",0.5f));
				}
				else{
					m_rectList[i].SetActive(false);
				}
			}
			
			yield return new WaitForSeconds(0.55f);
		}

		if (m_bee.Count>10 && m_clickRect.Count>10) {
			for (int i=0; i<10; i++) {
				iTween.ScaleTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.parent.parent.localScale.x*0.6f,"y",m_clickRect[i].transform.parent.parent.localScale.y*0.6f,"easeType","linear","time",1));
				iTween.MoveTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.position.x,"y",m_clickRect[i].transform.position.y,"easeType","linear","time",1));
			}
			yield return new WaitForSeconds(1.1f);
		}
		
		// Bees go to markers in index order, each scaled to 0.6 of the marker's frame scale;
		// parent.parent is the frame because the marker now sits under a cell.
		List<GameObject> error=new List<GameObject>();
		// More bees than markers: the surplus bees are the errors; they flash three times (0.1 s
		// on, 0.1 s off) and the beacon moves to the leftmost one.
		if (m_bee.Count>=m_clickRect.Count) {

			for (int i=0; i<m_bee.Count; i++) {
				if (i<m_clickRect.Count) {
					iTween.ScaleTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.parent.parent.localScale.x*0.6f,"y",m_clickRect[i].transform.parent.parent.localScale.y*0.6f,"easeType","linear","time",1));
					iTween.MoveTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.position.x,"y",m_clickRect[i].transform.position.y,"easeType","linear","time",1));
				}
				else{
					error.Add(m_bee[i]);
				}
			}
			yield return new WaitForSeconds(1.1f);
			if (error.Count>0) {
				m_currentTestIsCorrect=false;
				for (int j=0; j<3; j++) {
					for (int i=0; i<error.Count; i++) {
						error[i].transform.Find("error").gameObject.SetActive(true);
					}
					yield return new WaitForSeconds(0.1f);
					for (int i=0; i<error.Count; i++) {
						error[i].transform.Find("error").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.1f);
				}

				float beaconX=error[0].transform.position.x;
				for (int i=0; i<error.Count; i++) {
					if (beaconX>error[i].transform.position.x) {
						beaconX=error[i].transform.position.x;
					}
				}
				p_beaconMiddle.transform.position=new Vector3(beaconX,0,0);

			}
			else{
				m_currentTestIsCorrect=true;
			}
		
		}
		else{
			// Fewer bees than markers: the markers left without a bee are the errors, and the
			// overlay on their cell flashes.
			for (int i=0; i<m_clickRect.Count; i++) {
				if (i<m_bee.Count) {
					iTween.ScaleTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.parent.parent.localScale.x*0.6f,"y",m_clickRect[i].transform.parent.parent.localScale.y*0.6f,"easeType","linear","time",1));
					iTween.MoveTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.position.x,"y",m_clickRect[i].transform.position.y,"easeType","linear","time",1));
				}
				else{
					error.Add(m_clickRect[i]);
				}
			}

			yield return new WaitForSeconds(1.1f);
			if (error.Count>0) {
				m_currentTestIsCorrect=false;
				for (int j=0; j<3; j++) {
					for (int i=0; i<error.Count; i++) {
						error[i].transform.parent.Find("error").gameObject.SetActive(true);
					}
					yield return new WaitForSeconds(0.1f);
					for (int i=0; i<error.Count; i++) {
						error[i].transform.parent.Find("error").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.1f);
				}
				
				// An error marker whose x is within 1 of the previous one joins its column: it is
				// parented to the column's first marker, and tempY keeps the column's lowest y.
				// E.g. markers at x 1.0, 1.0, 2.1 make two columns.
				float beaconX=error[0].transform.position.x;
				List<float> tempY=new List<float>();
				List<GameObject> errorLiset=new List<GameObject>();
				for (int i=0; i<error.Count; i++) {
					if (beaconX>error[i].transform.position.x) {
						beaconX=error[i].transform.position.x;
					}

					if (i>0) {
						if (Mathf.Abs(error[i].transform.position.x-error[i-1].transform.position.x)<1) {
							error[i].transform.SetParent(errorLiset[errorLiset.Count-1].transform);
							error[i].transform.localScale=new Vector3(1,1,1);
							if (tempY[tempY.Count-1]>error[i].transform.position.y) {
								tempY[tempY.Count-1]=error[i].transform.position.y;
							}
							continue;
						}
					}

					errorLiset.Add(error[i]);
					tempY.Add(error[i].transform.position.y);

				}

				// Each column head moves by -5.1 + h/2 - tempY, h being the rendered height of
				// m_clickRect[i], so the column's lowest marker ends centred at y = -5.1 + h/2.
				for (int i=0; i<errorLiset.Count; i++) {
					iTween.MoveBy(errorLiset[i],iTween.Hash("y",-5.1f+(m_clickRect[i].GetComponent<Renderer>().bounds.size.y)/2 -tempY[i],"easeType","linear","time",1));

				}
				yield return new WaitForSeconds(1.1f);
				p_beaconMiddle.transform.position=new Vector3(beaconX,0,0);
			}
			else{
				m_currentTestIsCorrect=true;
			}
		
		}

		// Stops the wings before Finish reports the result.
		m_paly = false;

		Finish();
		
	}
}
