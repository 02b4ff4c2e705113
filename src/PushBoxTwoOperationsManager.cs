/*
 * Runs a two-step arithmetic counting exercise. Red fish travel through two stages on screen, and
 * the player picks the result from a row of ten answer fish. InitGameVariables draws all problems
 * up front: operands and answer go in parallel arrays, with a type string for each test.
 * BuildSectionUI lays out the current test under one root object, and NewTest destroys and
 * rebuilds that root. A hover highlights an answer and a press (or a confirm on tablets) starts
 * the StartAnimation coroutine. That coroutine plays the operation, grades the chosen count and
 * calls Finish, which reports success or failure to the base class.
 */
using UnityEngine;
using System.Collections;

public class PushBoxTwoOperationsManager : SectionManager
{
    /// <summary>
    /// Root of every object built for the current test; NewTest destroys it in one call.
    /// </summary>
    private GameObject parentGo;
    private GameObject borderGo;
    private GameObject buttonGo;

    /// <summary>
    /// Wobble angle in degrees around z, applied in Update; it stays within -7.5 to 7.5 in steps of
    /// 1.5.
    /// </summary>
    private float move_z;
    /// <summary>
    /// Direction of the wobble, "up" or "down"; Update flips it at either limit.
    /// </summary>
    private string moveType;
    /// <summary>
    /// True while StartAnimation moves a single fish, so Update rocks it; cleared when that fish
    /// arrives.
    /// </summary>
    private bool isMove;
    private int clickNum; //save the click around the fish num

    /// <summary>
    /// Fish currently travelling in StartAnimation; Update applies the wobble to it, and
    /// rightMoveGo gets the same z angle with a 180 degree y turn.
    /// </summary>
    private GameObject leftMoveGo;
    private GameObject rightMoveGo;

    /// <summary>
    /// Per-test operands indexed by m_currentTest: oneNumArr is the starting count, twoNumArr and
    /// threeNumArr the two amounts added or removed, fourNumArr the expected answer.
    /// </summary>
    private int[] oneNumArr;
    private int[] twoNumArr;
    private int[] threeNumArr;
    private int[] fourNumArr;
    /// <summary>
    /// Operation of each test: "addition2" (a+b+c), "subtraction2" (a-b-c) or "AandS" (a+b-c);
    /// BuildSectionUI, the hover code and StartAnimation all branch on it.
    /// </summary>
    private string[] typeArr;
    /// <summary>
    /// Number of tests per session; it sizes the problem arrays and is the divisor of the progress
    /// fraction in Finish.
    /// </summary>
    private int m_maxTest = 5;

	/// <summary>
	/// Index of the test on screen; only Finish advances it, and only on a correct answer, so a
	/// wrong answer replays the same problem.
	/// </summary>
	private int 					m_currentTest;
    /// <summary>
    /// Set by StartAnimation once the chosen count is compared with fourNumArr, and read by Finish.
    /// </summary>
    private bool 					m_currentTestIsCorrect;
    /// <summary>
    /// Input gate: MouseActions and RedoCurrentTest ignore everything while it is true.
    /// StartAnimation sets it and BuildSectionUI clears it, so input returns only once a test is
    /// rebuilt.
    /// </summary>
    private bool                    m_duringAnimation;
    /// <summary>
    /// Level read from GameController at setup; 0, 1 and 2 fix the operation type, and any other
    /// value mixes them at random.
    /// </summary>
    private int 					m_currentLevel;

    private bool m_isDown;  //save the mouse is down

	//the Section's Prefab
	private GameObject 				Section_Prefab;

    #region iOS
    private GameObject m_iOSConfirmButton;  //the iOS confirm mark Button
    /// <summary>
    /// On tablets this is the answer fish hovered last, awaiting the confirm button; it is cleared
    /// once confirmed.
    /// </summary>
    private GameObject m_confirmedResult;   //the wait for confirm result

    #endregion

    /// <summary>
    /// Order matters: LoadAssetBundle must fill Section_Prefab and InitGameVariables must fill
    /// typeArr before BuildSectionUI reads them with m_currentTest at 0.
    /// </summary>
    void Start() 
     {	
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();

		InitGameVariables();

		m_currentTest = 0;
        BuildSectionUI();
	}

    void Update()
    {
        // p_blocked pauses the wobble as well as input.
        if (isMove && !p_blocked)
        {
            if (moveType == "up")
            {
                // One step per frame. From 0 the angle reaches 7.5 after five frames, then sweeps
                // to -7.5 over ten, so a full rock takes twenty frames whatever the frame rate.
                move_z += 1.5f;
            }
            else
            {
                move_z -= 1.5f;
            }

            if (move_z >= 7.5f)
            {
                moveType = "down";
            }
            if (move_z <= -7.5f)
            {
                moveType = "up";
            }
            if (leftMoveGo)
            {
                leftMoveGo.transform.eulerAngles = new Vector3(0f, 0f, move_z);
            }
            if (rightMoveGo)
            {
                rightMoveGo.transform.eulerAngles = new Vector3(0f, 180f, move_z);
            }
        }
    }

    protected override void LoadAssetBundle()
    {
        // Section_Prefab is a container whose children "Border1", "Fish", "RedFish" and "Fishnet"
        // are cloned by BuildSectionUI and read for their sprites by the hover and animation code,
        // so those names must exist in the bundle.
        Section_Prefab = p_assetBundle.LoadAsset("Section4_Prefab") as GameObject;
    }

    protected override void InitGameVariables()
    {
        // Random.Range with int bounds excludes the upper bound, and every draw below relies on
        // that.
        m_currentLevel	= GameController.Instance.currentLevel;

		oneNumArr = new int[m_maxTest];
		twoNumArr = new int[m_maxTest];
		threeNumArr = new int[m_maxTest];
		fourNumArr = new int[m_maxTest];
		typeArr = new string[m_maxTest];
		for(int i = 0; i < m_maxTest; i++){
			if(m_currentLevel == 0){
				// Addition: a is in 1..5 and b in 1..3, then c is capped so a+b+c never exceeds
				// 10, the size of the answer row. E.g. a=5, b=3 leaves c in 1..2, giving an answer
				// of 9 or 10.
				oneNumArr[i] = Random.Range (1,6);
				twoNumArr[i] = Random.Range (1,4);
				threeNumArr[i] = Random.Range (1,11-oneNumArr[i]-twoNumArr[i]);
				fourNumArr[i] = oneNumArr[i] + twoNumArr[i] + threeNumArr[i];
				typeArr[i] = "addition2";
			}else if(m_currentLevel == 1){
				// Subtraction: b and c are in 1..3, then a is drawn above b+c so a-b-c is at least
				// 1. E.g. b=2, c=3 gives a in 6..10 and an answer of 1..5.
				twoNumArr[i] = Random.Range (1,4);
				threeNumArr[i] = Random.Range (1,4);
				oneNumArr[i] = Random.Range (twoNumArr[i]+threeNumArr[i]+1,11);
				fourNumArr[i] = oneNumArr[i] - twoNumArr[i] - threeNumArr[i];
				typeArr[i] = "subtraction2";
			}else if(m_currentLevel == 2){
				// Add then subtract: a+b is capped at 6 and c is drawn below the cap, so c stays
				// under a+b and the answer is at least 1. E.g. a=4, b=5 caps at 6, c is in 1..5
				// and the answer is 4..8; a=b=1 forces c=1 and an answer of 1.
				oneNumArr[i] = Random.Range (1,6);
				twoNumArr[i] = Random.Range (1,6);
				int oneAdd = oneNumArr[i] + twoNumArr[i];
				if(oneAdd > 6){
					oneAdd = 6;
				}
				threeNumArr[i] = Random.Range (1,oneAdd);
				fourNumArr[i] = oneNumArr[i] + twoNumArr[i] - threeNumArr[i];
				typeArr[i] = "AandS";
			}else{
				// Levels above 2 pick one of the three forms for each test, each with a
				// one-in-three chance.
				int x = Random.Range (1,4);
				if(x == 1){
					oneNumArr[i] = Random.Range (1,6);
					twoNumArr[i] = Random.Range (1,4);
					threeNumArr[i] = Random.Range (1,11-oneNumArr[i]-twoNumArr[i]);
					fourNumArr[i] = oneNumArr[i] + twoNumArr[i] + threeNumArr[i];
					typeArr[i] = "addition2";
				}else if(x == 2){
					twoNumArr[i] = Random.Range (1,4);
					threeNumArr[i] = Random.Range (1,4);
					oneNumArr[i] = Random.Range (twoNumArr[i]+threeNumArr[i]+1,11);
					fourNumArr[i] = oneNumArr[i] - twoNumArr[i] - threeNumArr[i];
					typeArr[i] = "subtraction2";
				}else{
				    oneNumArr[i] = Random.Range (1,6);
					twoNumArr[i] = Random.Range (1,6);

					int oneAdd = oneNumArr[i] + twoNumArr[i];
					if(oneAdd > 6){
						oneAdd = 6;
					}
					threeNumArr[i] = Random.Range (1,oneAdd);
					fourNumArr[i] = oneNumArr[i] + twoNumArr[i] - threeNumArr[i];
					typeArr[i] = "AandS";
				}
			}
		}
    }

    private void InitAllfont()
    {
        Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
    }

    #region iOS
    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }
    #endregion


    /// <summary>
    /// Rebuilds the scene for m_currentTest, so m_currentTest must be below m_maxTest when it runs.
    /// Each fish is named "1", "2", ... by position, because the hover, click and animation code
    /// find fish and read counts through those names.
    /// </summary>
    protected override void BuildSectionUI()
    {
		p_player.transform.position = new Vector3(-9, -3.04f, 0);
        GameObject bgGo = GameObject.Find("Background");
        bgGo.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset("Section4_Bg") as Sprite;

        // Clearing the gate here is what re-enables input after StartAnimation, which never clears
        // it itself.
        m_duringAnimation = false;

        // Resets the wobble state so a rebuilt test starts level.
        move_z = 0;
        clickNum = 0;
        moveType = "up";
        isMove = false;

        parentGo = new GameObject("Parent");

		// Subtraction layout: a red fish on the left, b nets before the first stage and c nets
		// after it, hidden red slots for the interim count, and ten answer fish on the right.
		if(typeArr[m_currentTest] == "subtraction2"){
			borderGo = new GameObject ("Border");
			borderGo.transform.parent = parentGo.transform;
			GameObject borderGo1 = Instantiate (Section_Prefab.transform.Find ("Border1").gameObject);
			borderGo1.name = "Up";
			borderGo1.transform.position = new Vector3 (0, 1, 0);
			borderGo1.transform.parent = borderGo.transform;
			GameObject borderGo2 = Instantiate (Section_Prefab.transform.Find ("Border1").gameObject);
			borderGo2.name = "Down";
			borderGo2.transform.position = new Vector3 (0, -1, 0);
			borderGo2.transform.eulerAngles = new Vector3 (180, 0, 0);
			borderGo2.transform.parent = borderGo.transform;

            float start_x = -5.6f;
            float change_d = 2.0f;
            int change_n = 2;
            // Two columns one unit apart: change_s is 1, so the columns sit half a unit either
            // side of start_x. For OneFish they run leftward, e.g. start_x=-5.6 gives x=-6.1 then
            // -7.1, with rows stepping 0.9 down from y=2.
            float change_s = change_d / change_n;

			GameObject oneFishGo = new GameObject ("OneFish");
			oneFishGo.transform.parent = parentGo.transform;
			for(int i = 0; i < oneNumArr[m_currentTest]; i++){
				GameObject go = Instantiate (Section_Prefab.transform.Find ("Fish").gameObject);
				go.transform.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("RedFish").GetComponent<SpriteRenderer> ().sprite;
                go.transform.position = new Vector3 (start_x - change_s * (change_n - 1) / 2.0f - i % change_n * change_s, 2 - (i / change_n) * 0.9f);
				go.transform.parent = oneFishGo.transform;
				go.name = (i + 1).ToString ();
			}

			GameObject twoFishGo = new GameObject ("TwoFish");
			twoFishGo.transform.parent = parentGo.transform;
			for(int i = 0; i < twoNumArr[m_currentTest]; i++){
				GameObject go = Instantiate (Section_Prefab.transform.Find ("Fishnet").gameObject);
				go.name = (i + 1).ToString ();
				go.transform.eulerAngles = new Vector3 (0, 180, 0);
				// One net for each fish removed in the first stage, stacked down from y=-1.1;
				// StartAnimation later pulls net i onto the fish's path.
				go.transform.position = new Vector3 (-3.5f, -1.1f - i * 0.9f, 0);
				go.transform.parent = twoFishGo.transform;
			}
			GameObject threeFishGo = new GameObject ("ThreeFish");
			threeFishGo.transform.parent = parentGo.transform;
			for(int i = 0; i < threeNumArr[m_currentTest]; i++){
				GameObject go = Instantiate (Section_Prefab.transform.Find ("Fishnet").gameObject);
				go.name = (i + 1).ToString ();
				go.transform.eulerAngles = new Vector3 (0, 180, 0);
				go.transform.position = new Vector3 (3.7f, -1.1f - i * 0.9f, 0);
				go.transform.parent = threeFishGo.transform;
			}

            start_x = 6.5f;

			GameObject fourFishGo = new GameObject ("FourFish");
			fourFishGo.transform.parent = parentGo.transform;
			// Ten answer fish at x 6.0 and 7.0, in rows from y=2. The collider and OnMouseAction
			// make them the clickable choices, and each fish's name is the count it stands for.
			for(int i = 0; i < 10; i++){
				GameObject go = Instantiate (Section_Prefab.transform.Find ("Fish").gameObject);
                go.transform.position = new Vector3 (start_x - change_s * (change_n - 1) / 2.0f + i % change_n * change_s, 2 - (i / change_n) * 0.9f);
				go.transform.parent = fourFishGo.transform;
				go.name = (i + 1).ToString ();
				go.AddComponent<BoxCollider2D> ();
				go.AddComponent<OnMouseAction> ();
			}

			GameObject fiveFishGo = new GameObject ("FiveFish");
			fiveFishGo.transform.parent = parentGo.transform;
			// Twenty hidden red slots, four per column, that receive the fish left after the first
			// subtraction; at most 9 are needed, since a-b is at most 9.
			for(int i = 0; i < 20; i++){
				GameObject go = Instantiate (Section_Prefab.transform.Find ("Fish").gameObject);
                go.GetComponent<SpriteRenderer> ().sortingOrder+=1;
                go.name = (i + 1).ToString ();
				go.transform.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("RedFish").GetComponent<SpriteRenderer> ().sprite;
                go.transform.position = new Vector3 (1.8f - (i / 4) * 0.9f, 1.1f - (i % 4) * 0.7f, 0);
				go.transform.parent = fiveFishGo.transform;
                go.SetActive(false);
			}
		}else if(typeArr[m_currentTest] == "addition2"){
			borderGo = new GameObject ("Border");
			borderGo.transform.parent = parentGo.transform;
			GameObject borderGo1 = Instantiate (Section_Prefab.transform.Find ("Border1").gameObject);
			borderGo1.name = "Up";
			borderGo1.transform.position = new Vector3 (-1, 1, 0);
			borderGo1.transform.parent = borderGo.transform;
			GameObject borderGo2 = Instantiate (Section_Prefab.transform.Find ("Border1").gameObject);
			borderGo2.name = "Down";
			borderGo2.transform.position = new Vector3 (-1, -1, 0);
			borderGo2.transform.eulerAngles = new Vector3 (180, 0, 0);
			borderGo2.transform.parent = borderGo.transform;

			GameObject oneFishGo = new GameObject ("OneFish");
			oneFishGo.transform.parent = parentGo.transform;
			for(int i = 0; i < oneNumArr[m_currentTest]; i++){
				GameObject go = Instantiate (Section_Prefab.transform.Find ("Fish").gameObject);
                go.GetComponent<SpriteRenderer> ().sortingOrder+=1;
                go.name = (i + 1).ToString ();
				go.transform.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("RedFish").GetComponent<SpriteRenderer> ().sprite;
				// Two columns at x -4.8 and -5.7, with rows going down from y=0.
				go.transform.position = new Vector3 (-4.8f - (i % 2) * 0.9f, 0.0f - (i / 2) * 0.9f, 0);
				go.transform.parent = oneFishGo.transform;
			}

			GameObject twoFishGo = new GameObject ("TwoFish");
			twoFishGo.transform.parent = parentGo.transform;
			for(int i = 0; i < 20; i++){
				GameObject go = Instantiate (Section_Prefab.transform.Find ("Fish").gameObject);
                go.GetComponent<SpriteRenderer> ().sortingOrder+=1;
                go.name = (i + 1).ToString ();
				go.transform.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("RedFish").GetComponent<SpriteRenderer> ().sprite;
				// Four fish per column, with columns stepping left from x=0.8 and rows down from
				// y=1.1: slot 1 is at (0.8,1.1), slot 5 at (-0.1,1.1). Slots after b stay hidden
				// until arriving fish fill them.
				go.transform.position = new Vector3 (0.8f - (i / 4) * 0.9f, 1.1f - (i % 4) * 0.7f, 0);
				go.transform.parent = twoFishGo.transform;
                if (i > twoNumArr[m_currentTest] - 1)
                {
                    go.SetActive(false);
                }
			}

            float start_x = 3.5f;
            float change_d = 2.0f;
			int change_n = 2;
            float change_s = change_d / change_n;

			GameObject threeFishGo = new GameObject ("ThreeFish");
			threeFishGo.transform.parent = parentGo.transform;
			for(int i = 0; i < 10; i++){
				GameObject go = Instantiate (Section_Prefab.transform.Find ("Fish").gameObject);
				go.transform.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("RedFish").GetComponent<SpriteRenderer> ().sprite;
				// Same grid as the answer row but 3 units further left (x 3.0 and 4.0).
				// StartAnimation later slides this group 3 right, so each slot lies exactly on the
				// answer fish with the same name.
				go.transform.position = new Vector3 (start_x - change_s * (change_n - 1) / 2.0f + (i % change_n) * change_s, 2 - (i / change_n) * 0.9f);
				go.transform.parent = threeFishGo.transform;
				go.name = (i + 1).ToString ();
                if (i >= threeNumArr[m_currentTest])
                {
                    go.SetActive(false);
                }
			}
            start_x = 6.5f;
			GameObject fourFishGo = new GameObject ("FourFish");
			fourFishGo.transform.parent = parentGo.transform;
			for(int i = 0; i < 10; i++){
				GameObject go = Instantiate (Section_Prefab.transform.Find ("Fish").gameObject);
				go.transform.position = new Vector3 (start_x - change_s * (change_n - 1) / 2.0f + (i % change_n) * change_s , 2 - (i / change_n) * 0.9f);
				go.transform.parent = fourFishGo.transform;
				go.name = (i + 1).ToString ();
				go.AddComponent<BoxCollider2D> ();
				go.AddComponent<OnMouseAction> ();
			}
		}else{
			borderGo = new GameObject ("Border");
			borderGo.transform.parent = parentGo.transform;
			GameObject borderGo1 = Instantiate (Section_Prefab.transform.Find ("Border1").gameObject);
			borderGo1.name = "Up";
			borderGo1.transform.position = new Vector3 (-1, 1, 0);
			borderGo1.transform.parent = borderGo.transform;
			GameObject borderGo2 = Instantiate (Section_Prefab.transform.Find ("Border1").gameObject);
			borderGo2.name = "Down";
			borderGo2.transform.position = new Vector3 (-1, -1, 0);
			borderGo2.transform.eulerAngles = new Vector3 (180, 0, 0);
			borderGo2.transform.parent = borderGo.transform;

			GameObject oneFishGo = new GameObject ("OneFish");
			oneFishGo.transform.parent = parentGo.transform;
			for(int i = 0; i < oneNumArr[m_currentTest]; i++){
				GameObject go = Instantiate (Section_Prefab.transform.Find ("Fish").gameObject);
                go.GetComponent<SpriteRenderer> ().sortingOrder+=1;
                go.name = (i + 1).ToString ();
				go.transform.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("RedFish").GetComponent<SpriteRenderer> ().sprite;
				go.transform.position = new Vector3 (-4.8f- (i % 2) * 0.9f, 0.0f - (i / 2) * 0.9f, 0);
				go.transform.parent = oneFishGo.transform;
			}

			GameObject twoFishGo = new GameObject ("TwoFish");
			twoFishGo.transform.parent = parentGo.transform;
			for(int i = 0; i < 20; i++){
				GameObject go = Instantiate (Section_Prefab.transform.Find ("Fish").gameObject);
                go.GetComponent<SpriteRenderer> ().sortingOrder+=1;
                go.name = (i + 1).ToString ();
				go.transform.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("RedFish").GetComponent<SpriteRenderer> ().sprite;
				go.transform.position = new Vector3 (0.8f - (i / 4) * 0.9f, 1.1f - (i % 4) * 0.7f, 0);
				go.transform.parent = twoFishGo.transform;
                if (i > twoNumArr[m_currentTest] - 1)
                {
                    go.SetActive(false);
                }
			}

			GameObject threeFishGo = new GameObject ("ThreeFish");
			threeFishGo.transform.parent = parentGo.transform;
			for(int i = 0; i < threeNumArr[m_currentTest]; i++){
				GameObject go = Instantiate (Section_Prefab.transform.Find ("Fishnet").gameObject);
				go.name = (i + 1).ToString ();
				go.transform.eulerAngles = new Vector3 (0, 180, 0);
				go.transform.position = new Vector3 (2.7f + (i % 2) * 1.3f, -1.1f - (i / 2) * 0.9f, 0);
				go.transform.parent = threeFishGo.transform;
			}

            float start_x = 6.5f;
            float change_d = 2.0f;
            int change_n = 2;
            float change_s = change_d / change_n;

			GameObject fourFishGo = new GameObject ("FourFish");
			fourFishGo.transform.parent = parentGo.transform;
			for(int i = 0; i < 10; i++){
				GameObject go = Instantiate (Section_Prefab.transform.Find ("Fish").gameObject);
                go.transform.position = new Vector3 (start_x - change_s * (change_n - 1) / 2.0f + (i % change_n) * change_s , 2 - (i / change_n) * 0.9f);
				go.transform.parent = fourFishGo.transform;
				go.name = (i + 1).ToString ();
				go.AddComponent<BoxCollider2D> ();
				go.AddComponent<OnMouseAction> ();
			}

		}

    }

    /// <summary>
    /// Tablet input works in two steps. Hovering marks a pending answer in m_confirmedResult and
    /// un-highlights the earlier one; pressing the confirm button commits it through MouseDown, so
    /// the animation starts only on confirmation.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        //点击上方格子            
        if (sender != p_iOSConfirmButton)
        {
            //上方格子变红
            if (eventString == "enter")
            {
                if (m_confirmedResult)
                    MouseExit(m_confirmedResult);

                MouseEnter(sender);
                m_confirmedResult = sender;
                ChangeiOSConfirmButton(true);
            }

            // A press on an answer fish only records it; nothing starts until confirm.
            if (eventString == "down")
                m_confirmedResult = sender;
        }

        //确认按钮按下
        if (sender == p_iOSConfirmButton && eventString == "down")
        {
            MouseDown(m_confirmedResult);

            ChangeiOSConfirmButton(false);
            m_confirmedResult = null;
        }
    }

    /// <summary>
    /// Routes each pointer event from the base class. While the animation gate is set every event
    /// is dropped, and a press on redo rebuilds the current test. Other status bar children stop
    /// here after base handling.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if(m_duringAnimation){
			return;
		}
        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;
        if (sender == p_redo && (eventString == "down"))
        {
            RedoCurrentTest();
        }
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // Desktop: hover highlights, a press commits at once, and any other event except "up"
            // clears the highlight.
            if (eventString == "enter")
            {
                MouseEnter (sender);
            }
            else if (eventString == "down")
            {
                MouseDown (sender);
            }
            else if (eventString != "up")
            {
                MouseExit (sender);
            }
        }
    }

    /// <summary>
    /// clickNum counts committed answers; the coroutine then owns the rest of the test.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        clickNum++;
        StartCoroutine(StartAnimation(sender));
    }

    /// <summary>
    /// Returns fish 1 through the sender's number in its group to the plain sprite. int.Parse needs
    /// a sender named by BuildSectionUI, so only those numbered fish may reach here.
    /// </summary>
    private void MouseExit(GameObject sender)
    {
        m_isDown = false;
		if(typeArr[m_currentTest] == "addition2"){
			for (int i = 1; i <= int.Parse (sender.name); i++) {
				sender.transform.parent.Find (i.ToString()).GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Fish").GetComponent<SpriteRenderer> ().sprite;
			}
		}else if(typeArr[m_currentTest] == "subtraction2"){
			for (int i = 1; i <= int.Parse (sender.name); i++) {
                sender.transform.parent.Find (i.ToString()).GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Fish").GetComponent<SpriteRenderer> ().sprite;
			}
		}else{
			foreach (Transform child in sender.transform.parent) {
				for (int i = 1; i <= int.Parse (sender.name); i++) {
                    sender.transform.parent.Find (i.ToString()).GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Fish").GetComponent<SpriteRenderer> ().sprite;
				}
			}
		}
   }

    /// <summary>
    /// Clears every sibling to the plain sprite, then turns fish 1 through the sender red, so
    /// hovering answer fish 4 marks a count of four; m_isDown records that a highlight is shown.
    /// </summary>
    private void MouseEnter(GameObject sender)
    {
        m_isDown = true;
		if(typeArr[m_currentTest] == "addition2"){
			foreach (Transform child in sender.transform.parent) {
                child.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Fish").GetComponent<SpriteRenderer> ().sprite;
			}
			for (int i = 1; i <= int.Parse (sender.name); i++) {
                sender.transform.parent.Find (i.ToString()).GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("RedFish").GetComponent<SpriteRenderer> ().sprite;
			}
		}else if(typeArr[m_currentTest] == "subtraction2"){
			foreach (Transform child in sender.transform.parent) {
				child.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Fish").GetComponent<SpriteRenderer> ().sprite;
			}
			for (int i = 1; i <= int.Parse (sender.name); i++) {
                sender.transform.parent.Find (i.ToString()).GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("RedFish").GetComponent<SpriteRenderer> ().sprite;
			}
		}else{
			foreach (Transform child in sender.transform.parent) {
				child.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Fish").GetComponent<SpriteRenderer> ().sprite;
			}
			for (int i = 1; i <= int.Parse (sender.name); i++) {
                sender.transform.parent.Find (i.ToString()).GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("RedFish").GetComponent<SpriteRenderer> ().sprite;
			}
		}
   }

	/// <summary>
	/// Holds the input gate for 0.2 seconds, then releases it.
	/// </summary>
	IEnumerator WaitStart(GameObject sender){
		m_duringAnimation = true;
		yield return new WaitForSeconds(.2f);
		m_duringAnimation = false;
	}

	/// <summary>
	/// Plays the operation and grades the answer. Each travelling fish moves by iTween at speed 5
	/// while the coroutine waits distance/5 seconds, so each wait matches the trip. E.g. a fish at
	/// (-4.8,0) heading to (-4.4,0) travels 0.4 units and waits 0.08 s.
	/// </summary>
	IEnumerator StartAnimation(GameObject sender){
		m_duringAnimation = true;
		int s_num = int.Parse(sender.name);
		int oneNum = oneNumArr[m_currentTest];
		int twoNum = twoNumArr[m_currentTest];
		int threeNum = threeNumArr[m_currentTest];
		int fourNum = fourNumArr[m_currentTest];
		string type = typeArr[m_currentTest];

		GameObject oneFishGo = parentGo.transform.Find ("OneFish").gameObject;
		GameObject twoFishGo = parentGo.transform.Find ("TwoFish").gameObject;
		GameObject threeFishGo = parentGo.transform.Find ("ThreeFish").gameObject;
		GameObject fourFishGo = parentGo.transform.Find ("FourFish").gameObject;

		//把自己变色与周围其他格子的数不需要隐藏或变色
		foreach (Transform child in sender.transform.parent) {
			// Freezes the answer row: colliders off stop further clicks, fish above the choice
			// vanish and the rest lose their red, leaving exactly the chosen count.
			child.GetComponent <BoxCollider2D>().enabled = false;
			if (int.Parse (child.name) > s_num) {
				child.gameObject.SetActive (false);
			} else {
				child.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Fish").GetComponent<SpriteRenderer> ().sprite;
			}
		}
		
		// Addition stage one carries each of the a fish into the hidden TwoFish slots after the b
		// already shown, so slots 1..a+b end up filled.
		if(type == "addition2"){
			//动画一
			for (int i = 1; i <= oneNum; i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = oneFishGo.transform.Find (i.ToString ()).gameObject;
                leftMoveGo.GetComponent<SpriteRenderer>().sortingOrder+=1;
                //进入建筑物
                Vector3 enter_p = new Vector3(-4.4f, 0, 0);
                float time = Vector3.Distance(leftMoveGo.transform.position, enter_p) / 5;
				iTween.MoveTo (leftMoveGo, iTween.Hash ("position", enter_p, 
					"easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds (time);
				//调头
                time = .28f;
                iTween.MoveTo (leftMoveGo, iTween.Hash ("x", -3f, 
					"easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds (time);
				//进入二方格子
                time = Vector3.Distance(leftMoveGo.transform.position, twoFishGo.transform.Find ((twoNum + i).ToString ()).position) / 5;
                iTween.MoveTo (leftMoveGo, iTween.Hash ("position", twoFishGo.transform.Find ((twoNum + i).ToString ()).position, 
					"easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds (time);
                // On arrival, sort order and rotation are restored, the mover is hidden, and the
                // pre-placed slot fish at its destination is shown in its place.
                isMove = false;
                leftMoveGo.GetComponent<SpriteRenderer>().sortingOrder-=1;
                leftMoveGo.transform.eulerAngles = Vector3.zero;
                leftMoveGo.SetActive (false);
				twoFishGo.transform.Find ((twoNum + i).ToString ()).gameObject.SetActive (true);
			}
			yield return new WaitForSeconds(.2f);
			//动画二
			for (int i = 1; i <= oneNum+twoNum; i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;

				leftMoveGo = twoFishGo.transform.Find (i.ToString ()).gameObject;
                leftMoveGo.GetComponent<SpriteRenderer>().sortingOrder+=1;
                //进入建筑
                Vector3 enter_p = new Vector3(1.05f, 0, 0);
                float time = Vector3.Distance(leftMoveGo.transform.position, enter_p) / 5;
                iTween.MoveTo (leftMoveGo, iTween.Hash ("position", enter_p, 
					"easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds (time);
				//调头
                time = .27f;
                iTween.MoveTo (leftMoveGo, iTween.Hash ("x", 2.4f, 
					"easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds (time);
				//移动到第三个格子
                time = Vector3.Distance(leftMoveGo.transform.position, threeFishGo.transform.Find ((threeNum + i).ToString ()).position) / 5;
                iTween.MoveTo (leftMoveGo, iTween.Hash ("position", threeFishGo.transform.Find ((threeNum + i).ToString ()).position, 
					"easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds (time);
                isMove = false;
                leftMoveGo.GetComponent<SpriteRenderer>().sortingOrder-=1;
                leftMoveGo.transform.eulerAngles = Vector3.zero;
                leftMoveGo.SetActive (false);
				threeFishGo.transform.Find ((threeNum + i).ToString ()).gameObject.SetActive (true);
			}
			yield return new WaitForSeconds(.2f);
			//箱子移动到第四个格子
			iTween.MoveTo (threeFishGo, iTween.Hash ("x", 3, 
				"easeType", "Linear", "time", 0.6f));
			yield return new WaitForSeconds (1.0f);

			// Too many chosen: the Enter child of answer fish fourNum+1..s_num blinks red on, off,
			// on, off at 0.2 s. E.g. answer 6 and choice 8 blink fish 7 and 8.
			if (s_num > fourNum) {
				yield return new WaitForSeconds(.2f);
				m_currentTestIsCorrect = false;
				for (int i = 0; i < 4; i++) {
					bool isAppear;
					if (i % 2 == 0) {
						isAppear = true;
					} else {
						isAppear = false;
					}
					for (int j = fourNum + 1; j <= s_num; j++) {
						fourFishGo.transform.Find (j.ToString () + "/Enter").gameObject.SetActive (isAppear);
						fourFishGo.transform.Find (j.ToString () + "/Enter").GetComponent<SpriteRenderer> ().color = Color.red;
					}
					yield return new WaitForSeconds (.2f);
				}
			} else if (s_num < fourNum) {
				yield return new WaitForSeconds(.2f);
				m_currentTestIsCorrect = false;
				for (int i = 0; i < 4; i++) {
					bool isAppear;
					if (i % 2 == 0) {
						isAppear = true;
					} else {
						isAppear = false;
					}
					for (int j = s_num + 1; j <= fourNum; j++) {
						threeFishGo.transform.Find (j.ToString () + "/Enter").gameObject.SetActive (isAppear);
						threeFishGo.transform.Find (j.ToString () + "/Enter").GetComponent<SpriteRenderer> ().color = Color.red;
					}
					yield return new WaitForSeconds (.2f);
				}

			} else {
				// Correct: the answer row is hidden and the red fish slide a further 3 right.
				yield return new WaitForSeconds (.2f);
				m_currentTestIsCorrect = true;
				fourFishGo.SetActive (false);
				m_currentTestIsCorrect = true;
				iTween.MoveTo (threeFishGo, iTween.Hash ("x", threeFishGo.transform.position.x + 3.0f,  
					"easeType", "Linear", "time", 0.6f));
				yield return new WaitForSeconds (0.6f);
			}
		}else if(type == "subtraction2"){
			GameObject fiveFishGo = parentGo.transform.Find ("FiveFish").gameObject;
			//动画一
			for (int i = 1; i <= oneNum; i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = oneFishGo.transform.Find (i.ToString ()).gameObject;
                leftMoveGo.GetComponent<SpriteRenderer>().sortingOrder+=1;

                Vector3 enter_p = new Vector3(-3.4f, 0, 0);
                float time = Vector3.Distance(leftMoveGo.transform.position, enter_p) / 5;

                iTween.MoveTo (leftMoveGo, iTween.Hash ("position", enter_p, 
					"easeType", "Linear", "speed", 5.0f));
				// The wait ends 0.1 s early so the net's 0.1 s approach overlaps the fish's last
				// stretch of travel.
				yield return new WaitForSeconds (time - 0.1f);
				if (i <= twoNum) {
					GameObject fiveFish = twoFishGo.transform.Find (i.ToString ()).gameObject;
                    iTween.MoveTo (fiveFish, iTween.Hash ("x", -3.4f, "y", 0, 
						"easeType", "Linear", "time", .1f));
					yield return new WaitForSeconds (.1f);

                    // Snapping the net to the meeting point and then zeroing the fish's local
                    // position keeps the fish inside the net during the lift.
                    fiveFish.transform.position = new Vector3(-3.4f, 0, 0);
                    leftMoveGo.transform.parent = fiveFish.transform;
                    leftMoveGo.transform.localPosition = Vector3.zero;

                    iTween.MoveTo (fiveFish, iTween.Hash ("y", 4.8f, 
						"easeType", "Linear", "time", 0.7f));
					yield return new WaitForSeconds (.7f);
					fiveFish.SetActive (false);
				} else {
                    time = .28f;
                    iTween.MoveTo (leftMoveGo, iTween.Hash ("x", -2f, 
						"easeType", "Linear", "speed", 5.0f));
					yield return new WaitForSeconds (time);

                    time = Vector3.Distance(leftMoveGo.transform.position, fiveFishGo.transform.Find ((i - twoNum).ToString ()).position) / 5;
                    iTween.MoveTo (leftMoveGo, iTween.Hash ("position", fiveFishGo.transform.Find ((i - twoNum).ToString ()).position, 
						"easeType", "Linear", "speed", 5.0f));
					yield return new WaitForSeconds (time);
                    isMove = false;
                    leftMoveGo.GetComponent<SpriteRenderer>().sortingOrder-=1;
                    leftMoveGo.transform.eulerAngles = Vector3.zero;
                    leftMoveGo.SetActive (false);
					fiveFishGo.transform.Find ((i - twoNum).ToString ()).gameObject.SetActive (true);

				}
			}
			yield return new WaitForSeconds(.2f);
			//动画二	
			for (int i = 1; i <= oneNum-twoNum; i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = fiveFishGo.transform.Find (i.ToString ()).gameObject;
                leftMoveGo.GetComponent<SpriteRenderer>().sortingOrder+=1;
                //进入
                Vector3 enter_p = new Vector3(2.05f, 0, 0);
                float time = Vector3.Distance(leftMoveGo.transform.position, enter_p) / 5;
                iTween.MoveTo (leftMoveGo, iTween.Hash ("position", enter_p, 
					"easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds (time);
				//调头
                time = .31f;
                iTween.MoveTo (leftMoveGo, iTween.Hash ("x", 3.7f, 
					"easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds (time);
				if (i <= threeNum) {
					GameObject go = threeFishGo.transform.Find (i.ToString ()).gameObject;
                    iTween.MoveTo (go, iTween.Hash ("x", 3.7f, "y", 0, 
						"easeType", "Linear", "time", .1f));
					yield return new WaitForSeconds (.1f);
                    go.transform.position = new Vector3(3.7f, 0, 0);
                    leftMoveGo.transform.parent = go.transform;
                    leftMoveGo.transform.localPosition = Vector3.zero;
                    iTween.MoveTo (go, iTween.Hash ("y", 4.8f, 
						"easeType", "Linear", "time", 0.7f));
                    yield return new WaitForSeconds(.7f);
					go.SetActive (false);
				} else {
                    // Survivor i lands on answer fish i-threeNum, since the first threeNum were
                    // taken by nets.
                    time = Vector3.Distance(leftMoveGo.transform.position, fourFishGo.transform.Find ((i - threeNum).ToString ()).position) / 5;
                    iTween.MoveTo (leftMoveGo, iTween.Hash ("position", fourFishGo.transform.Find ((i - threeNum).ToString ()).position, 
						"easeType", "Linear", "speed", 5.0f));
					yield return new WaitForSeconds (time);
                    isMove = false;
                    leftMoveGo.GetComponent<SpriteRenderer>().sortingOrder-=1;
                    leftMoveGo.transform.eulerAngles = Vector3.zero;
				}
			}
            
			if (s_num > fourNum) {
				yield return new WaitForSeconds (0.2f);
				m_currentTestIsCorrect = false;
				for (int i = 0; i < 4; i++) {
					bool isAppear;
					if (i % 2 == 0) {
						isAppear = true;
					} else {
						isAppear = false;
					}
					for (int j = fourNum + 1; j <= s_num; j++) {
						fourFishGo.transform.Find (j.ToString () + "/Enter").gameObject.SetActive (isAppear);
						fourFishGo.transform.Find (j.ToString () + "/Enter").GetComponent<SpriteRenderer> ().color = Color.red;
					}
					yield return new WaitForSeconds (.2f);
				}

			} else if (s_num < fourNum) {
				yield return new WaitForSeconds(.2f);
				m_currentTestIsCorrect = false;
				for (int i = 0; i < 4; i++) {
					bool isAppear;
					if (i % 2 == 0) {
						isAppear = true;
					} else {
						isAppear = false;
					}
					for (int j = s_num + 1+threeNum; j <= fourNum + 1+threeNum; j++) {
						fiveFishGo.transform.Find (j.ToString () + "/Enter").gameObject.SetActive (isAppear);
						fiveFishGo.transform.Find (j.ToString () + "/Enter").GetComponent<SpriteRenderer> ().color = Color.red;
					}
					yield return new WaitForSeconds (.2f);
				}

			} else {
				yield return new WaitForSeconds (.2f);
				m_currentTestIsCorrect = true;
				fourFishGo.SetActive (false);
				m_currentTestIsCorrect = true;
				// Correct: FiveFish, which still owns the fish on the answer row, slides 3 right.
				iTween.MoveTo (fiveFishGo, iTween.Hash ("x", fiveFishGo.transform.position.x + 3.0f, 
					"easeType", "Linear", "time", 0.6f));
				yield return new WaitForSeconds (0.6f);
			}
		}else{	
			//动画一
			for (int i = 1; i <= oneNum; i++) {
				// Add-then-subtract stage one matches addition and fills TwoFish slots 1..a+b.
				// Stage two sends those fish past the c nets at x=2.7, and the survivors land on
				// answer fish 1..a+b-c as children of TwoFish.
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = oneFishGo.transform.Find (i.ToString ()).gameObject;
                leftMoveGo.GetComponent<SpriteRenderer>().sortingOrder+=1;
                Vector3 enter_p = new Vector3(-4.4f, 0, 0);
                float time = Vector3.Distance(leftMoveGo.transform.position, enter_p) / 5;
                iTween.MoveTo (leftMoveGo, iTween.Hash ("position", enter_p, 
					"easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds (time);
                time = .28f;
                iTween.MoveTo (leftMoveGo, iTween.Hash ("x", -3f, 
					"easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds (time);
                time = Vector3.Distance(leftMoveGo.transform.position, twoFishGo.transform.Find ((twoNum + i).ToString ()).position) / 5;
                iTween.MoveTo (leftMoveGo, iTween.Hash ("position", twoFishGo.transform.Find ((twoNum + i).ToString ()).position, 
					"easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds (time);
                isMove = false;
                leftMoveGo.GetComponent<SpriteRenderer>().sortingOrder-=1;
                leftMoveGo.transform.eulerAngles = Vector3.zero;
                leftMoveGo.SetActive (false);
				twoFishGo.transform.Find ((twoNum + i).ToString ()).gameObject.SetActive (true);
			}
			yield return new WaitForSeconds(.2f);
			//动画二
			for (int i = 1; i <= oneNum+twoNum; i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = twoFishGo.transform.Find (i.ToString ()).gameObject;
                leftMoveGo.GetComponent<SpriteRenderer>().sortingOrder+=1;
                //进入
                Vector3 enter_p = new Vector3(1.05f, 0, 0);
                float time = Vector3.Distance(leftMoveGo.transform.position, enter_p) / 5;
                iTween.MoveTo (leftMoveGo, iTween.Hash ("position", enter_p, 
					"easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds (time);
				//调头
                time = .31f;
                iTween.MoveTo (leftMoveGo, iTween.Hash ("x", 2.7f, 
					"easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds (time);
				if (i <= threeNum) {
					GameObject go = threeFishGo.transform.Find (i.ToString ()).gameObject;
                    iTween.MoveTo (go, iTween.Hash ("x", 2.7f, "y", 0, 
						"easeType", "Linear", "time", .1f));
					yield return new WaitForSeconds (.1f);
                    go.transform.position = new Vector3(2.7f, 0, 0);
                    leftMoveGo.transform.parent = go.transform;
                    leftMoveGo.transform.localPosition = Vector3.zero;
                    iTween.MoveTo (go, iTween.Hash ("y", 4.8f, 
						"easeType", "Linear", "time", 0.7f));
                    yield return new WaitForSeconds(.7f);
					go.SetActive (false);
				} else {
                    // As in subtraction, survivor i lands on answer fish i-threeNum.
                    time = Vector3.Distance(leftMoveGo.transform.position, fourFishGo.transform.Find ((i - threeNum).ToString ()).position) / 5;
                    iTween.MoveTo (leftMoveGo, iTween.Hash ("position", fourFishGo.transform.Find ((i - threeNum).ToString ()).position, 
						"easeType", "Linear", "speed", 5.0f));
					yield return new WaitForSeconds (time);
                    isMove = false;
                    leftMoveGo.GetComponent<SpriteRenderer>().sortingOrder-=1;
                    leftMoveGo.transform.eulerAngles = Vector3.zero;
				}
			}
				
			if (s_num > fourNum) {
				yield return new WaitForSeconds (.2f);
				m_currentTestIsCorrect = false;
				for (int i = 0; i < 4; i++) {
					bool isAppear;
					if (i % 2 == 0) {
						isAppear = true;
					} else {
						isAppear = false;
					}
					for (int j = fourNum + 1; j <= s_num; j++) {
						fourFishGo.transform.Find (j.ToString () + "/Enter").gameObject.SetActive (isAppear);
						fourFishGo.transform.Find (j.ToString () + "/Enter").GetComponent<SpriteRenderer> ().color = Color.red;
					}
					yield return new WaitForSeconds (.2f);
				}

			} else if (s_num < fourNum) {
				yield return new WaitForSeconds(.2f);
				m_currentTestIsCorrect = false;
				for (int i = 0; i < 4; i++) {
					bool isAppear;
					if (i % 2 == 0) {
						isAppear = true;
					} else {
						isAppear = false;
					}
					// TwoFish fish k lies on answer fish k-threeNum, hence the threeNum offset in
					// the names.
					for (int j = s_num + 1+threeNum; j <= fourNum + 1+threeNum; j++) {
						twoFishGo.transform.Find (j.ToString () + "/Enter").gameObject.SetActive (isAppear);
						twoFishGo.transform.Find (j.ToString () + "/Enter").GetComponent<SpriteRenderer> ().color = Color.red;
					}
					yield return new WaitForSeconds (.2f);
				}

			} else {
				yield return new WaitForSeconds (.2f);
				m_currentTestIsCorrect = true;
				fourFishGo.SetActive (false);
				m_currentTestIsCorrect = true;
				// Slides TwoFish so its root sits 3 units right of ThreeFish's root, which this
				// branch never moves, carrying the fish on the answer row with it.
				iTween.MoveTo (twoFishGo, iTween.Hash ("x", threeFishGo.transform.position.x + 3.0f, 
					"easeType", "Linear", "time", 0.6f));
				yield return new WaitForSeconds (0.6f);
			}

		}
		// Reached in every branch after grading; m_duringAnimation stays set, keeping input off
		// until BuildSectionUI runs again.
		Finish ();
	}

    /// <summary>
    /// Reports the graded result. On success the test index advances and progress is
    /// m_currentTest/m_maxTest, e.g. 0.4 after the second correct test. On failure the index is
    /// kept, so a rebuild shows the same problem, and the player ends at the left beacon.
    /// </summary>
    private void Finish()
    {


        if (m_currentTestIsCorrect == true)
        {
            m_currentTest++;
            p_player.transform.position = p_beaconRight.transform.position;
			float percent = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percent);
        }
        else
        {
            p_player.transform.position = p_beaconMiddle.transform.position;
            p_player.transform.position = p_beaconLeft.transform.position;

            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then calls OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }


    /// <summary>
    /// Hides the base method with a private one that only forwards to it.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Destroying the root removes every object of the old test at once, since BuildSectionUI
    /// parents them all under it; a new root is then built for m_currentTest.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(parentGo);

        BuildSectionUI();
    }

    /// <summary>
    /// Restarts the same problem. It is refused during an animation; otherwise it clears any
    /// pending tablet highlight and the confirm button, then rebuilds without advancing
    /// m_currentTest.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (m_duringAnimation)
        {
            return;
        }

        if (m_confirmedResult)
            MouseExit(m_confirmedResult);

        ChangeiOSConfirmButton(false);

        m_currentTestIsCorrect = false;
        NewTest();
    }

	private void InitBarrier(){

	}

}
