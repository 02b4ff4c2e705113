/*
 * Runs one pattern-completion round per test: a rocket rises carrying a hidden row of slots, a
 * panel of pieces slides in, and the player picks pieces to fill the slots in order. Start loads
 * the prefabs and draws the tests, then BuildSectionUI builds the round, and its tweens chain by
 * callback into MoveClick(), which lays out the slots. Each pick then runs through
 * MoveClick(GameObject) and judge, then either MoveError or ContinueClick. The count of placed
 * pieces, m_clickRectArray.Count, is always the index of the next slot in m_hideRectArray, so
 * every step reads and advances that shared pair. Once enough picks are right, IsetRect fills the
 * rest of the row and ToFinish flies the rocket off and reports the result, while
 * m_duringAnimation locks input for the length of each animation chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class PatternWalkwayWithLettersManager : SectionManager {

	/// <summary>
	/// Rocket instance of the current round; the slot row, input bar and placed pieces are parented
	/// to it, so destroying it in NewTest removes them too.
	/// </summary>
	private GameObject m_rocket;
	/// <summary>
	/// Instance of the piece panel; after BuildSectionUI its direct children are the pieces, each
	/// holding one numbered clickable slot.
	/// </summary>
	private GameObject m_clickRect;
	/// <summary>
	/// Input bar carried by the rocket; its child "1" starts at x scale 0 and grows to 1.01 in
	/// ToFinish.
	/// </summary>
	private GameObject m_inputRect;
	/// <summary>
	/// Slot selected on a tablet by "down" and committed by a later "up"; null when nothing is
	/// selected.
	/// </summary>
	private GameObject m_clickObj;
	/// <summary>
	/// Panel piece that was picked, faded to half alpha while its clone flies and restored in
	/// ContinueClick or MoveError. MoveClick() sets it to null so ContinueClick can tell the
	/// slide-in apart from a pick.
	/// </summary>
	private GameObject m_buton;
	/// <summary>
	/// Level prefab whose children are the pattern groups, named by number from 1.
	/// </summary>
	private GameObject m_rectInset;

	/// <summary>
	/// Index into m_rectIndex of the test being played; ToFinish advances it only when the test
	/// counts.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Only RedoCurrentTest sets this false in this class; a wrong pick just shakes the piece back
	/// and leaves it true.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores all input; each animation chain sets it at its start and
	/// clears it at its end.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;
	/// <summary>
	/// Group number, from 1, chosen for each test.
	/// </summary>
	private int[] m_rectIndex;
	/// <summary>
	/// Random values 0 to 7, one per test, with no two adjacent entries equal.
	/// </summary>
	private int[] m_setRectNum;
	/// <summary>
	/// Pieces per pattern unit as counted in BuildSectionUI; the player must place twice this many
	/// before IsetRect finishes the row.
	/// </summary>
	private int m_clickNum;

	/// <summary>
	/// Update redraws the guide lines each frame only while this is true.
	/// </summary>
	private bool m_isDrawLine = false;

	/// <summary>
	/// Pieces placed so far, in slot order; its Count is the index of the next slot to fill.
	/// </summary>
	List<GameObject> m_clickRectArray = new List<GameObject>();
	/// <summary>
	/// Hidden target slots laid out left to right under the rocket by MoveClick(); slot k is
	/// matched against m_clickRectArray[k].
	/// </summary>
	List<GameObject> m_hideRectArray = new List<GameObject>();


	/// <summary>
	/// Tests per session, also the denominator of the progress fraction.
	/// </summary>
	private int m_maxTest = 7;

	private GameObject m_BKPrefab;
	private GameObject m_rocketPrefab;
	private GameObject m_clickPrefab;
	private GameObject m_click1Prefab;
	private GameObject m_inputPrefab;
	private GameObject m_rectLv0Prefab;
	private GameObject m_rectLv1Prefab;
    private GameObject m_rectLv2Prefab;
    private GameObject m_rectLv3Prefab;
    private GameObject m_rectLv4Prefab;
	private GameObject m_textPrefab;
	private GameObject m_BKUp;
    private GameObject m_huojian;

    /// <summary>
    /// Shuffled order mapping panel positions to pieces: panel slot i+1 receives
    /// mrect[m_clickRectIndex[i]].
    /// </summary>
    private int[] m_clickRectIndex = new int[4];
	/// <summary>
	/// World position of the picked piece; MoveError flies a wrong clone back here.
	/// </summary>
	Vector3 m_clickPos = new Vector3();

	/// <summary>
	/// Parallel lists: entry i of m_lineDot1 is a moving piece and entry i of m_lineDot2 is what it
	/// is joined to, and drawBundleLines draws one line per pair.
	/// </summary>
	List<GameObject> m_lineDot1 = new List<GameObject>();
	List<GameObject> m_lineDot2 = new List<GameObject>();

    private VectorLine line;
    /// <summary>
    /// Lines from the last drawBundleLines call, destroyed and rebuilt on every call.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };

    // Use this for initialization
    void Start () {
		// Order matters: InitGameVariables reads the prefabs loaded just before it, and
		// BuildSectionUI indexes m_rectIndex with m_currentTest, so both must be set first.
		BuildCommonUI ();
		LoadAssetBundle ();	
		InitGameVariables ();	
		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	void Update(){
		// The lines follow moving pieces, so they are rebuilt every frame while a link animation
		// runs; p_blocked pauses the drawing.
		if(m_isDrawLine && !p_blocked){
            drawBundleLines(m_lineDot1, m_lineDot2);
		}
	}
	protected override void LoadAssetBundle(){
		// Fields are filled by asset name only; LoadAsset returns null for a name not in the
		// bundle, so a wrong name shows up where the field is first used.
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject> ("bj2");
		m_rocketPrefab = p_assetBundle.LoadAsset<GameObject> ("huojian");
		m_clickPrefab = p_assetBundle.LoadAsset<GameObject> ("3_click");
		m_click1Prefab = p_assetBundle.LoadAsset<GameObject> ("3_click1");
		m_inputPrefab = p_assetBundle.LoadAsset<GameObject> ("3_input");
		m_rectLv0Prefab = p_assetBundle.LoadAsset<GameObject> ("6_LV1");
		m_rectLv1Prefab = p_assetBundle.LoadAsset<GameObject> ("6_LV2");
		m_rectLv2Prefab = p_assetBundle.LoadAsset<GameObject> ("6_LV3");
		m_rectLv3Prefab = p_assetBundle.LoadAsset<GameObject> ("6_LV4");
		m_rectLv4Prefab = p_assetBundle.LoadAsset<GameObject> ("6_LV5");
		m_textPrefab = p_assetBundle.LoadAsset<GameObject> ("Text");
		m_BKUp = p_assetBundle.LoadAsset<GameObject> ("bj2_1");
        m_huojian = p_assetBundle.LoadAsset<GameObject>("huojian1");
	}

	protected override void InitGameVariables(){
		// Level read once per scene; it picks the group prefab here and switches layout, matching
		// and animation behaviour everywhere below.
		m_currentLevel = GameController.Instance.currentLevel;
		m_currentTestIsCorrect = true;
        m_duringAnimation = false;

        int rectAmount = 0;
		// Levels 0 to 3 each have their own prefab; any other level value uses the level 4 prefab.
		switch (m_currentLevel) {
            case 0:
                m_rectInset = m_rectLv0Prefab;
                break;
            case 1:
                m_rectInset = m_rectLv1Prefab;
                break;
            case 2:
                m_rectInset = m_rectLv2Prefab;
                break;
            case 3:
                m_rectInset = m_rectLv3Prefab;
                break;
            default:
                m_rectInset = m_rectLv4Prefab;
                break;
		}

        // Counting the children gives the number of groups, numbered 1 to rectAmount.
        foreach (Transform T in m_rectInset.transform) { 
            rectAmount ++;
        }

		m_rectIndex = new int[m_maxTest];
		m_setRectNum = new int[m_maxTest];

		// The first rectAmount tests get distinct groups by redrawing (i--) any value already
		// used, and later tests may repeat; Random.Range on ints excludes its upper bound, hence
		// rectAmount+1. Example: with 3 groups, tests 0 to 2 are an ordering of 1, 2, 3 and tests
		// 3 to 6 are each any of them.
		for (int i = 0; i < m_maxTest; i++){
            m_rectIndex [i] = Random.Range (1, rectAmount+1);
            if (i < rectAmount) {
                bool isRepet = false;
                for (var j = 0; j < i; j++) {
                    if (m_rectIndex [j] == m_rectIndex [i]) {
                        isRepet = true;
                    }
                }
                if (isRepet) {
                    i--;
                }
            }
		}

		// A draw equal to the previous entry is redrawn (j--), so no two adjacent entries match,
		// while equal values further apart are allowed.
		for(int j = 0; j < m_maxTest; j++){
            
            m_setRectNum [j] = Random.Range (0, 8);
            if (j > 0 && m_setRectNum [j] == m_setRectNum [j - 1]) {
                j--;
            }
		}

		// Swaps in the level's background sprite and adds the top overlay at y 5.6.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BKPrefab.GetComponent<SpriteRenderer> ().sprite;
		GameObject BKUp = Instantiate (m_BKUp);
		BKUp.transform.position = new Vector3 (0,5.6f);

        //如果是女生的，变换火箭
        if (!ResourceManager.Instance.p_isMale)
        {
            // Writes the sprite into the loaded prefab itself, so every rocket instantiated
            // afterwards uses it.
            m_rocketPrefab.GetComponent<SpriteRenderer>().sprite = m_huojian.GetComponent<SpriteRenderer>().sprite;
        }
    }

	/// <summary>
	/// Restarts the current test so that it will not count.
	/// </summary>
	void RedoCurrentTest(){
		m_currentTestIsCorrect = false;
		NewTest ();
		// Set again after NewTest because BuildSectionUI resets the flag to true; without this
		// line the redone test would count as a success.
		m_currentTestIsCorrect = false;
	}

	/// <summary>
	/// Builds the panel for the current group, counts the pattern unit, shuffles the panel order
	/// and starts the rocket's rise; input stays locked until the MoveClick chain ends.
	/// </summary>
	protected override void BuildSectionUI(){
		m_duringAnimation = true;
		m_isDrawLine = false;

		m_currentTestIsCorrect = true;
		bool opacity = false;
		int rectNum = 0;
		m_clickNum = 0;
		List<GameObject> mrect = new List<GameObject>();

		// Walks the group's children in order, and each becomes one panel piece.
		foreach (Transform T in m_rectInset.transform.Find(m_rectIndex[m_currentTest].ToString())) { 
			mrect.Add(Instantiate (T.gameObject));
			if (m_currentLevel < 2) {
				// At levels 0 and 1 the piece is replaced by the text prefab child named by the
				// list count plus one (the first piece uses "2"), tinted with the colour of the
				// piece's "T" child.
				GameObject txt = Instantiate (m_textPrefab.transform.Find ((mrect.Count + 1).ToString()).gameObject);
				txt.GetComponent<SpriteRenderer> ().color = mrect[mrect.Count - 1].transform.Find ("T").GetComponent<SpriteRenderer> ().color;
				Destroy (mrect[mrect.Count - 1]);
				mrect [mrect.Count - 1] = txt;
                
                
			} else {
				// At higher levels the piece keeps its shape; its "T" child is hidden and its
				// inner "T" turned black until a pick shows it.
				mrect [mrect.Count - 1].transform.Find ("T").GetComponent<SpriteRenderer> ().enabled = false;
				mrect [mrect.Count - 1].transform.Find ("T").Find ("T").GetComponent<SpriteRenderer> ().color = Color.black;
				mrect [mrect.Count - 1].transform.Find ("T").gameObject.SetActive (false);
			}
			mrect[mrect.Count - 1].name = T.name;
            
            
            
            rectNum ++;
            
            // A child counts toward the pattern unit only when its name is the group number, a
            // dash and its 1-based position, such as "3-2" for the second child of group 3; each
            // such child under one unit tall flips opacity.
            if (T.name == (m_rectIndex [m_currentTest]).ToString () + "-" + rectNum.ToString ()) {              
                m_clickNum ++;
                if (T.GetComponent<Renderer> ().bounds.size.y < 1) {
                    opacity = !opacity;
                }
			}
		}

		// An odd number of short children adds one more. Example: children "2-1", "2-2", "2-3"
		// with one of them short give m_clickNum = 3 + 1 = 4.
		if (opacity) {
			m_clickNum ++;
		}

		// Four entries with the "3_click" panel below five pieces, otherwise five with "3_click1";
		// the shuffle below fills one entry per piece, so a group has at most five children.
		if (rectNum < 5) {
			m_clickRectIndex = new int[4];
		}
		else {
			m_clickRectIndex = new int[5];
		}

		// Always true here since it was set above; builds a random ordering of 0..mrect.Count-1 by
		// redrawing any value already used.
		if (m_currentTestIsCorrect) {
			for (var i = 0; i < mrect.Count; i ++) {
				m_clickRectIndex [i] = Random.Range (0, mrect.Count);
				for (var j = 0; j < i; j++) {
					if (m_clickRectIndex [i] == m_clickRectIndex [j]) {
						i--;
					}
				}
			}			
		}


        m_rocket = Instantiate (m_rocketPrefab);
		if (rectNum < 5) {
			m_clickRect = Instantiate (m_clickPrefab);
		}
		else {
			m_clickRect = Instantiate (m_click1Prefab);
		}

		// Panel slots are named 1 to rectNum. Each slot gets a collider and mouse handler and
		// receives a piece, then becomes a child of that piece, which becomes a child of the
		// panel; MouseActions relies on this when it treats the clicked slot's parent as the
		// picked piece.
		for (var i = 1; i < rectNum + 1; i++) {
			m_clickRect.transform.Find (i.ToString()).gameObject.AddComponent<BoxCollider2D> ();
			m_clickRect.transform.Find (i.ToString()).gameObject.AddComponent<OnMouseAction> ();
			if (m_currentLevel > 1) {
				// Above level 1 the piece is shifted left by its "T" child's local x so that child
				// lands over the slot.
				mrect [m_clickRectIndex [i-1]].transform.position = new Vector3 (m_clickRect.transform.Find (i.ToString()).position.x - mrect [m_clickRectIndex [i-1]].transform.Find ("T").localPosition.x, m_clickRect.transform.Find (i.ToString()).position.y);
			} else {
				mrect [m_clickRectIndex [i-1]].transform.position = new Vector3 (m_clickRect.transform.Find (i.ToString()).position.x, m_clickRect.transform.Find (i.ToString()).position.y);
			}
			// Positioning comes first: Find on the panel sees only direct children, and the slot
			// stops being one at this line.
			m_clickRect.transform.Find (i.ToString()).SetParent (mrect [m_clickRectIndex [i-1]].transform);
			mrect [m_clickRectIndex [i-1]].transform.SetParent (m_clickRect.transform);
		}

		m_inputRect = Instantiate (m_inputPrefab);
		// The bar's fill starts at zero width and is grown in ToFinish.
		m_inputRect.transform.Find ("1").localScale = new Vector3 (0, 1.01f, 1);
		m_inputRect.transform.SetParent (m_rocket.transform);
		// The rocket starts below the screen at y -18 and the panel off to the right at x 16, and
		// both tween into view.
		m_rocket.transform.position = new Vector3 (0, -18, 0.0f);
		m_clickRect.transform.position = new Vector3 (16, m_clickRect.transform.position.y);
		m_currentTestIsCorrect = true;

		ChangeiOSConfirmButton (false);
		m_clickObj = null;
		p_player.transform.localScale = new Vector3 (0.7f, 0.7f, 1);
		p_player.transform.position = new Vector3 (9, -4.1f, 0);
		p_player.SetActive (false);

		// When the rise ends, iTween calls MoveClick by name, which lays out the slots and slides
		// the panel in.
		iTween.MoveTo (m_rocket, iTween.Hash ("y", 7.2f, "easeType", "linear",
			"time", 1f, "oncomplete", "MoveClick", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// Routes panel input: a pick clones the chosen piece, fades the original and sends the clone
	/// to MoveClick(GameObject). Tablets pick in two steps (down selects, up commits), while other
	/// devices highlight on hover and commit on down.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		if (m_duringAnimation) {
			return;
		}
		// Base handling runs first and may set p_blocked, which is checked next.
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}

		// Redo does not return, so the same event still passes through the checks below.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}

		// Status-bar buttons stop here so they are not handled as pieces.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

        //-----------------------------------------tablet
        if (ResourceManager.Instance.isTablet){
            if (sender != p_iOSConfirmButton){
                //------------鼠标点击选中
                if (eventString == "down"){
                    // Down moves the "enter" highlight from the previous selection to the sender.
                    if (m_clickObj)
                    {
                        m_clickObj.transform.Find("enter").gameObject.SetActive(false);
                    }
                    sender.transform.Find("enter").gameObject.SetActive(true);
                    m_clickObj = sender;
                }

                //----------------鼠标取消选中
                if (eventString == "exit" && m_clickObj && sender == m_clickObj)
                {
                    m_clickObj.transform.Find("enter").gameObject.SetActive(false);
                    m_clickObj = null;
                }

                //----------------下一步
                if (eventString == "up" && m_clickObj)
                {
                    // Up commits whatever is selected, even when the release comes from another
                    // slot.
                    m_duringAnimation = true;
                    m_clickObj.transform.Find("enter").gameObject.SetActive(false);
                    // The picked piece and its children take the rocket's material, which the
                    // clone then inherits.
                    m_clickObj.transform.parent.GetComponent<SpriteRenderer>().material = m_rocket.GetComponent<SpriteRenderer>().material;
                    foreach (Transform T in m_clickObj.transform.parent)
                    {
                        T.GetComponent<SpriteRenderer>().material = m_rocket.GetComponent<SpriteRenderer>().material;
                    }
                    // The clone keeps the piece's name, which judge compares with the slot's name;
                    // the clicked slot child is removed from it so the clone carries no collider.
                    GameObject bt = Instantiate(m_clickObj.transform.parent.gameObject);
                    bt.name = m_clickObj.transform.parent.name;
                    Destroy(bt.transform.Find(m_clickObj.name).gameObject);
                    bt.transform.position = m_clickObj.transform.parent.position;
                    // Saved so MoveError can fly a wrong clone back here.
                    m_clickPos = bt.transform.position;

                    // Raises the clone and its children one sorting step so it draws over the
                    // original.
                    bt.GetComponent<SpriteRenderer>().sortingOrder += 1;
                    foreach (Transform T in bt.transform)
                    {
                        T.GetComponent<SpriteRenderer>().sortingOrder += 1;
                    }

                    // Above level 1 the "T" and inner "T" sprites of the next slot,
                    // m_hideRectArray[m_clickRectArray.Count], are copied onto both the clone and
                    // the original, and the original's "T" is shown.
                    if (m_currentLevel > 1)
                    {
                        m_clickObj.transform.parent.Find("T").gameObject.SetActive(true);
                        bt.transform.Find("T").Find("T").GetComponent<SpriteRenderer>().sortingOrder += 1;
                        bt.transform.Find("T").gameObject.SetActive(true);
                        bt.transform.Find("T").Find("T").GetComponent<SpriteRenderer>().sprite = m_hideRectArray[m_clickRectArray.Count].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().sprite;
                        bt.transform.Find("T").GetComponent<SpriteRenderer>().sprite = m_hideRectArray[m_clickRectArray.Count].transform.Find("T").GetComponent<SpriteRenderer>().sprite;


                        m_clickObj.transform.parent.Find("T").Find("T").GetComponent<SpriteRenderer>().sprite = m_hideRectArray[m_clickRectArray.Count].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().sprite;
                        m_clickObj.transform.parent.Find("T").GetComponent<SpriteRenderer>().sprite = m_hideRectArray[m_clickRectArray.Count].transform.Find("T").GetComponent<SpriteRenderer>().sprite;

                    }

                    m_buton = null;
                    // The original stays at half alpha until ContinueClick or MoveError restores
                    // it.
                    m_buton = m_clickObj.transform.parent.gameObject;
                    iTween.ColorTo(m_buton, iTween.Hash("a", 0.5f, "easeType", "linear",
                        "time", 0.1f));
                    m_clickObj = null;
                    MoveClick(bt);
                }
            }
            
        }
        else{
            
            //---------------non-tablet------------------------------
            if (eventString == "enter")
            {
                // On other devices enter and exit only toggle the hover highlight.
                sender.transform.Find("enter").gameObject.SetActive(true);
            }
            if (eventString == "exit")
            {
                sender.transform.Find("enter").gameObject.SetActive(false);
            }
            if (eventString == "down")
            {
                // Down commits at once; the steps mirror the tablet commit, except that m_clickPos
                // is taken after the sorting and sprite changes.
                m_duringAnimation = true;
                sender.transform.Find("enter").gameObject.SetActive(false);
                sender.transform.parent.GetComponent<SpriteRenderer>().material = m_rocket.GetComponent<SpriteRenderer>().material;
                foreach (Transform T in sender.transform.parent)
                {
                    T.GetComponent<SpriteRenderer>().material = m_rocket.GetComponent<SpriteRenderer>().material;
                }
                GameObject bt = Instantiate(sender.transform.parent.gameObject);
                bt.name = sender.transform.parent.name;
                Destroy(bt.transform.Find(sender.name).gameObject);
                bt.transform.position = sender.transform.parent.position;
                bt.GetComponent<SpriteRenderer>().sortingOrder += 1;
                foreach (Transform T in bt.transform)
                {
                    T.GetComponent<SpriteRenderer>().sortingOrder += 1;
                }
                if (m_currentLevel > 1)
                {
                    sender.transform.parent.Find("T").gameObject.SetActive(true);
                    bt.transform.Find("T").Find("T").GetComponent<SpriteRenderer>().sortingOrder += 1;
                    bt.transform.Find("T").gameObject.SetActive(true);
                    bt.transform.Find("T").Find("T").GetComponent<SpriteRenderer>().sprite = m_hideRectArray[m_clickRectArray.Count].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().sprite;
                    bt.transform.Find("T").GetComponent<SpriteRenderer>().sprite = m_hideRectArray[m_clickRectArray.Count].transform.Find("T").GetComponent<SpriteRenderer>().sprite;


                    sender.transform.parent.Find("T").Find("T").GetComponent<SpriteRenderer>().sprite = m_hideRectArray[m_clickRectArray.Count].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().sprite;
                    sender.transform.parent.Find("T").GetComponent<SpriteRenderer>().sprite = m_hideRectArray[m_clickRectArray.Count].transform.Find("T").GetComponent<SpriteRenderer>().sprite;

                }
                m_clickPos = bt.transform.position;
                m_buton = null;
                m_buton = sender.transform.parent.gameObject;
                iTween.ColorTo(m_buton, iTween.Hash("a", 0.5f, "easeType", "linear",
                    "time", 0.1f));
                MoveClick(bt);
            }
        }

        

        
		
	}

	/// <summary>
	/// Tears down the round and rebuilds it for m_currentTest; the rocket's children go with it, so
	/// clearing the lists only drops references.
	/// </summary>
	protected override void NewTest(){
		Destroy (m_rocket);
		if (m_clickRect) {
			Destroy (m_clickRect);
		}
		m_clickRectArray.Clear ();
		m_hideRectArray.Clear ();
		// Cleared only briefly, since BuildSectionUI sets it again at once.
		m_duringAnimation = false;
		BuildSectionUI ();
	}

	/// <summary>
	/// Shows the player again and reports the test as passed or failed from m_currentTestIsCorrect.
	/// </summary>
	void Finish(){
		p_player.SetActive (true);
		if (m_currentTestIsCorrect == true) {
			UpdatePlayerOnSuccess ();
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}


	/// <summary>
	/// Slides the panel in and then calls ContinueClick, which only unlocks input because m_buton
	/// was just cleared. In the same frame it lays out the hidden slot row from the group's
	/// sequence-named children.
	/// </summary>
	void MoveClick(){
		m_buton = null;
		iTween.MoveTo(m_clickRect, iTween.Hash ("x", 0, "easeType", "linear",
			"time", 0.5f,"oncomplete","ContinueClick","onCompleteTarget",this.gameObject ));
        // Adds whole passes over the group until the last slot reaches x 5; the check runs between
        // passes, so a pass may go past 5. The loop ends only once a slot has been placed, so the
        // group needs at least one sequence-named child.
        while (m_hideRectArray.Count < 1 || m_hideRectArray[m_hideRectArray.Count - 1].transform.position.x < 5)
        {
            int rectNum = 0;
            // rectNum counts position within the pass, so the name test matches the one in
            // BuildSectionUI.
            foreach (Transform T in m_rectInset.transform.Find(m_rectIndex[m_currentTest].ToString()))
            {
                rectNum ++;
                if (T.name == (m_rectIndex[m_currentTest]).ToString() + "-" + rectNum.ToString())
                {
                    m_hideRectArray.Add(Instantiate(T.gameObject));
                    m_hideRectArray[m_hideRectArray.Count - 1].name = T.name;
                    m_hideRectArray[m_hideRectArray.Count - 1].transform.SetParent(m_rocket.transform);
                    // Slots start fully hidden with a gray inner "T"; MoveClick(GameObject), judge
                    // and IsetRect reveal parts of them as they are filled.
                    m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                    m_hideRectArray[m_hideRectArray.Count - 1].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().color = Color.gray;
                    
                    foreach (Transform W in m_hideRectArray[m_hideRectArray.Count - 1].transform)
                    {
                        W.GetComponent<SpriteRenderer>().enabled = false;
                    }
                    // Short pieces (under one unit tall) sit with their top on the input row's y
                    // so that another can stack above them; tall pieces are centred on the row.
                    if (m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<Renderer>().bounds.size.y < 1)
                    {
                        if (m_hideRectArray.Count == 1)
                        {
                            // The first slot starts at x -6.45, and each later one at the previous
                            // slot's x plus that slot's width.
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.position = new Vector3(-6.45f, m_inputRect.transform.position.y - m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<Renderer>().bounds.size.y / 2);
                        }
                        else
                        {
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.position = new Vector3(
                            m_hideRectArray[m_hideRectArray.Count - 2].transform.position.x + m_hideRectArray[m_hideRectArray.Count - 2].GetComponent<Renderer>().bounds.size.x, m_inputRect.transform.position.y - m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<Renderer>().bounds.size.y / 2);
                        }
                        // Level 1 adds a second copy of every short piece, stacked on top at the
                        // same x.
                        if (m_currentLevel == 1)
                        {
                            m_hideRectArray.Add(Instantiate(T.gameObject));
                            m_hideRectArray[m_hideRectArray.Count - 1].name = T.name;
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.SetParent(m_rocket.transform);
                            m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().color = Color.gray;
                            foreach (Transform W in m_hideRectArray[m_hideRectArray.Count - 1].transform)
                            {
                                W.GetComponent<SpriteRenderer>().enabled = false;
                            }
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.position = new Vector3(
                            m_hideRectArray[m_hideRectArray.Count - 2].transform.position.x, m_inputRect.transform.position.y + m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<Renderer>().bounds.size.y / 2);
                        }
                        // Levels 0 and 2 stack every third slot over the one before. Example: the
                        // 3rd slot moves onto the 2nd's x in the upper half, and the 4th then
                        // follows it at the 3rd's x plus width.
                        if (m_currentLevel == 0 && m_hideRectArray.Count % 3 == 0 || m_currentLevel == 2 && m_hideRectArray.Count % 3 == 0)
                        {
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.position = new Vector3(
                            m_hideRectArray[m_hideRectArray.Count - 2].transform.position.x, m_inputRect.transform.position.y + m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<Renderer>().bounds.size.y / 2);
                        }
                        // Level 3 doubles every short piece except in groups 1 and 4. Those stack
                        // a slot when Count % 3 equals Count / 3 - 1 with integer division, which
                        // holds for slots 3, 7 and 11.
                        if (m_currentLevel == 3  && m_rectIndex[m_currentTest] != 1 && m_rectIndex[m_currentTest] != 4)
                        {
                            m_hideRectArray.Add(Instantiate(T.gameObject));
                            m_hideRectArray[m_hideRectArray.Count - 1].name = T.name;
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.SetParent(m_rocket.transform);
                            m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().color = Color.gray;
                            foreach (Transform W in m_hideRectArray[m_hideRectArray.Count - 1].transform)
                            {
                                W.GetComponent<SpriteRenderer>().enabled = false;
                            }
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.position = new Vector3(
                            m_hideRectArray[m_hideRectArray.Count - 2].transform.position.x, m_inputRect.transform.position.y + m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<Renderer>().bounds.size.y / 2);
                        }
                        else if (m_currentLevel == 3 && m_hideRectArray.Count % 3 == m_hideRectArray.Count / 3 - 1)
                        {
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.position = new Vector3(
                            m_hideRectArray[m_hideRectArray.Count - 2].transform.position.x, m_inputRect.transform.position.y + m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<Renderer>().bounds.size.y / 2);
                        }
                        // Level 4 doubles every short piece except in groups 1 and 3; group 3
                        // stacks every third slot and group 1 every fourth.
                        if (m_currentLevel == 4 && m_rectIndex[m_currentTest] != 1 && m_rectIndex[m_currentTest] != 3)
                        {

                            m_hideRectArray.Add(Instantiate(T.gameObject));
                            m_hideRectArray[m_hideRectArray.Count - 1].name = T.name;
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.SetParent(m_rocket.transform);
                            m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().color = Color.gray;
                            foreach (Transform W in m_hideRectArray[m_hideRectArray.Count - 1].transform)
                            {
                                W.GetComponent<SpriteRenderer>().enabled = false;
                            }
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.position = new Vector3(
                            m_hideRectArray[m_hideRectArray.Count - 2].transform.position.x, m_inputRect.transform.position.y + m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<Renderer>().bounds.size.y / 2);

                        }
                        else if (m_currentLevel == 4)
                        {
                            if (m_hideRectArray.Count % 3 == 0 && m_rectIndex[m_currentTest] == 3 || m_hideRectArray.Count % 4 == 0 && m_rectIndex[m_currentTest] == 1)
                            {

                                m_hideRectArray[m_hideRectArray.Count - 1].transform.position = new Vector3(
                                m_hideRectArray[m_hideRectArray.Count - 2].transform.position.x, m_inputRect.transform.position.y + m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<Renderer>().bounds.size.y / 2);
                            }
                        }
                    }
                    else
                    {
                        // Tall pieces sit on the row's y, with the same left-to-right spacing as
                        // above.
                        if (m_hideRectArray.Count == 1)
                        {
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.position = new Vector3(-6.45f, m_inputRect.transform.position.y);
                        }
                        else
                        {
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.position = new Vector3(
                            m_hideRectArray[m_hideRectArray.Count - 2].transform.position.x + m_hideRectArray[m_hideRectArray.Count - 2].GetComponent<Renderer>().bounds.size.x, m_inputRect.transform.position.y);
                        }
                    }
                }
            }
        }
	}

	/// <summary>
	/// Flies a clone toward the next slot, m_hideRectArray[m_clickRectArray.Count], then calls
	/// judge after a timer.
	/// </summary>
	void MoveClick(GameObject sender){
		// Above level 1 the slot's "T" turns black and the clone parks 2 units under the slot, so
		// judge can link the two.
		if (m_currentLevel > 1) {
			m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").GetComponent<SpriteRenderer> ().enabled = true;
			m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").GetComponent<SpriteRenderer> ().color = Color.black;
			m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").Find ("T").gameObject.SetActive (false);
			
			iTween.MoveTo (sender, iTween.Hash ("x", m_hideRectArray [m_clickRectArray.Count].transform.position.x, "y", m_hideRectArray [m_clickRectArray.Count].transform.position.y - 2, "easeType", "linear",
				"time", 0.5f));
		} else {
			m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").GetComponent<SpriteRenderer> ().enabled = true;
			m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").Find ("T").gameObject.SetActive (false);
			m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").GetComponent<SpriteRenderer> ().color = sender.GetComponent<SpriteRenderer> ().color;
			m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").Find ("T").gameObject.SetActive (false);
			m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").Find ("T").GetComponent<SpriteRenderer> ().color = sender.GetComponent<SpriteRenderer> ().color;
			// Scales the clone to the slot's "T" size. Example: a "T" 1.2 wide and a clone 0.8
			// wide give an x scale of 1.5. The clone then stops one "T" height below it, so judge
			// can lift it into place.
			float ScX = m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").GetComponent<Renderer> ().bounds.size.x / sender.GetComponent<Renderer> ().bounds.size.x;
			float ScY = m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").GetComponent<Renderer> ().bounds.size.y / sender.GetComponent<Renderer> ().bounds.size.y;
			iTween.ScaleTo (sender, iTween.Hash ("x", ScX, "y", ScY, "easeType", "linear",
				"time", 0.5f));
			iTween.MoveTo (sender, iTween.Hash ("x", m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").position.x, "y", m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").position.y - m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").GetComponent<Renderer> ().bounds.size.y,
				"easeType", "linear",
				"time", 0.5f));
		}
		// A tween on this manager with no target values works as a 0.55 s timer, outlasting the
		// 0.5 s moves, and then calls judge with the clone.
		iTween.MoveTo (gameObject, iTween.Hash ( "easeType", "linear",
			"time", 0.55f, "oncomplete", "judge", "onCompleteTarget", this.gameObject, "oncompleteparams", sender));
	}

	/// <summary>
	/// Checks the clone against the next slot by name once its move ends. A match adds the clone to
	/// m_clickRectArray and continues in ContinueClick, while a mismatch nudges it left and hands
	/// it to MoveError.
	/// </summary>
	IEnumerator judge(GameObject sender){
		if (m_currentLevel > 1) {
			GameObject T = sender.transform.Find ("T").gameObject;
            // Draws a line between clone and slot while the clone's "T" moves into the slot's "T".
            m_lineDot1.Add(sender);
            m_lineDot2.Add(m_hideRectArray[m_clickRectArray.Count].transform.Find("T").gameObject);
            m_isDrawLine = true;
			iTween.MoveTo (T, iTween.Hash ("x", m_hideRectArray[m_clickRectArray.Count].transform.Find("T").transform.position.x, "y", m_hideRectArray[m_clickRectArray.Count].transform.Find("T").transform.position.y, "easeType", "linear",
				"time", 0.25f));
			yield return new WaitForSeconds (0.3f);
			// The "T" goes under the rocket so it stays behind when the clone lifts away; ToFinish
			// removes it later, or the mismatch branch destroys it.
			T.transform.SetParent (m_rocket.transform);
			// Lifts the clone the 2 units it was parked below the slot.
			iTween.MoveTo (sender, iTween.Hash ("y", sender.transform.position.y + 2, "easeType", "linear",
				"time", 0.25f));
			yield return new WaitForSeconds (0.3f);
            m_isDrawLine = false;
            m_lineDot1.Clear();
            m_lineDot2.Clear();
            for (int i = 0; i < ListLines.Count; i++)
            {
                VectorLine.Destroy(ListLines);
            }
            ListLines.Clear();
			// The names compared are the group-position names set in BuildSectionUI and
			// MoveClick(), such as "3-2".
			if (sender.name == m_hideRectArray[m_clickRectArray.Count].name) {
				m_clickRectArray.Add (sender);
				m_clickRectArray [m_clickRectArray.Count - 1].transform.SetParent (m_rocket.transform);
				// After the Add, Count-1 is the slot just filled.
				m_hideRectArray [m_clickRectArray.Count-1].SetActive (false);
				iTween.MoveTo (gameObject, iTween.Hash ("easeType", "linear",
					"time", 0.1f, "oncomplete", "ContinueClick", "onCompleteTarget", this.gameObject));
			} else {
				// On a mismatch the slot gets its black inner "T" back and the clone's moved "T"
				// is destroyed.
				m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").Find ("T").gameObject.SetActive (true);
				m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").Find ("T").GetComponent<SpriteRenderer> ().color = Color.black;
				m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").GetComponent<SpriteRenderer> ().enabled = false;
				Destroy (T);

				iTween.MoveTo (sender, iTween.Hash ("x", sender.transform.position.x - 0.2f, "easeType", "linear",
					"time", 0.25f));
				iTween.MoveTo (gameObject, iTween.Hash ("easeType", "linear",
					"time", 0.25f, "oncomplete", "MoveError", "onCompleteTarget", this.gameObject, "oncompleteparams", sender));
			}
		} else {
			if (sender.name == m_hideRectArray[m_clickRectArray.Count].name) {
				// The clone was left one "T" height below the slot, so lifting it by that height
				// puts it on the slot.
				iTween.MoveTo (sender, iTween.Hash ("y", sender.transform.position.y + m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").GetComponent<Renderer> ().bounds.size.y, "easeType", "linear",
					"time", 0.25f));
				m_clickRectArray.Add (sender);
				m_clickRectArray [m_clickRectArray.Count - 1].transform.SetParent (m_rocket.transform);
				yield return new WaitForSeconds (0.3f);
				// After the Add, Count-1 is the slot just filled, and its placeholder "T" is
				// hidden under the piece.
				m_hideRectArray [m_clickRectArray.Count - 1].transform.Find ("T").GetComponent<SpriteRenderer> ().enabled = false;
				iTween.MoveTo (gameObject, iTween.Hash ("easeType", "linear",
					"time", 0.1f, "oncomplete", "ContinueClick", "onCompleteTarget", this.gameObject));

			} else {
				// Wrong pick at levels 0 and 1; the 0.55 s timer lets the nudge finish before the
				// shake.
				iTween.MoveTo (sender, iTween.Hash ("x", sender.transform.position.x - 0.2f, "easeType", "linear",
					"time", 0.25f));
				iTween.MoveTo (gameObject, iTween.Hash ("easeType", "linear",
					"time", 0.55f, "oncomplete", "MoveError", "onCompleteTarget", this.gameObject, "oncompleteparams", sender));
			}
		}
	}

	/// <summary>
	/// Shakes a wrong clone, flies it back to m_clickPos at scale 1, destroys it, restores the
	/// slot's placeholder and unlocks input, leaving m_currentTestIsCorrect as it was.
	/// </summary>
	IEnumerator MoveError(GameObject sender){
		// Each step moves 0.2 from the settled position, since each 0.15 s tween ends inside its
		// 0.2 s wait. From the nudged x0 - 0.2 the clone goes to x0, x0 - 0.2, x0, x0 - 0.2 and
		// ends at x0.
		for (int i = 0; i < 5; i++) {
			if (i % 2 == 0) {
				iTween.MoveTo (sender, iTween.Hash ("x", sender.transform.position.x + 0.2f, "easeType", "linear",
					"time", 0.15f));
			} else {
				iTween.MoveTo (sender, iTween.Hash ("x", sender.transform.position.x - 0.2f, "easeType", "linear",
					"time", 0.15f));
			}
			yield return new WaitForSeconds (0.2f);
		}
		iTween.ScaleTo (sender, iTween.Hash ("x", 1f, "y", 1f, "easeType", "linear",
			"time", 0.5f));
		iTween.MoveTo (sender, iTween.Hash ("x", m_clickPos.x, "y", m_clickPos.y,
			"easeType", "linear",
			"time", 0.5f));
		yield return new WaitForSeconds (0.55f);
		// Restores the panel piece faded in MouseActions.
		iTween.ColorTo (m_buton, iTween.Hash ("a", 1f, "easeType", "linear", "time", 0.1f));
		Destroy (sender);
		// Levels 0 and 1 show the gray placeholder again; higher levels hide the "T" that
		// MouseActions showed on the panel piece.
		if (m_currentLevel < 2) {
			m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").GetComponent<SpriteRenderer> ().enabled = false;
			m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").Find ("T").GetComponent<SpriteRenderer> ().color = Color.gray;
			m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").Find ("T").gameObject.SetActive (true);
			yield return new WaitForSeconds (0.15f);
		} else {
			yield return new WaitForSeconds (0.15f);
			m_buton.transform.Find ("T").gameObject.SetActive (false);
			m_hideRectArray [m_clickRectArray.Count].transform.Find ("T").Find ("T").GetComponent<SpriteRenderer> ().color = Color.gray;
		}

		m_duringAnimation = false;
	}

	/// <summary>
	/// Runs after the panel slides in (m_buton is null, so it only unlocks input) and after each
	/// correct pick. Once m_clickNum * 2 pieces are placed, IsetRect takes over and input stays
	/// locked; for example, with m_clickNum 4 the eighth correct pick starts it.
	/// </summary>
	IEnumerator ContinueClick(){
		if (m_buton) {
			iTween.ColorTo (m_buton, iTween.Hash ("a", 1f, "easeType", "linear",
				"time", 0.1f));
			if (m_clickRectArray.Count < m_clickNum * 2) {
				yield return new WaitForSeconds (0.11f);
				m_duringAnimation = false;
			} else {
				StartCoroutine (IsetRect ());
			}
		} else {
			m_duringAnimation = false;
		}
	}

	/// <summary>
	/// Fills the input bar, clears the panel, pieces and slots, and flies the rocket off before
	/// Finish reports the result.
	/// </summary>
	IEnumerator ToFinish(){
		m_inputRect.transform.Find ("1").gameObject.SetActive (true);
		iTween.ScaleTo (m_inputRect.transform.Find ("1").gameObject, iTween.Hash ("x", 1.01f, "easeType", "linear",
			"time", 1f));
		iTween.ColorTo (m_clickRect, iTween.Hash ("a", 0f, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds (1.05f);
		Destroy (m_clickRect);
		for (int i = 0; i < m_clickRectArray.Count; i++) {
			Destroy (m_clickRectArray [i]);
		}
		m_clickRectArray.Clear ();
		for (int i = 0; i < m_hideRectArray.Count; i++) {
			Destroy (m_hideRectArray [i]);
		}
		m_hideRectArray.Clear ();
		// Removes the "T" objects that judge and IsetRect moved under the rocket; Destroy takes
		// effect at the end of the frame, so the enumeration is not disturbed.
		foreach (Transform T in m_rocket.transform) {
			if (T.gameObject.name == "T") {
				Destroy (T.gameObject);
			}
		}

        iTween.ScaleTo(m_rocket, iTween.Hash("x", 0.25f, "y", 0.25F, "easeType", "linear",
            "time", 1f));
        iTween.MoveTo(m_rocket, iTween.Hash("x", 0f, "y", 0f, "easeType", "linear",
            "time", 1f));

		// A redone test is not counted; Finish reports it as a failure and the same test comes back.
		if (m_currentTestIsCorrect) {
			m_currentTest ++;
			// Progress fraction after counting this test, for example 3 / 7 ≈ 0.43 after the
			// third.
			float percentage = (float)m_currentTest / (float) m_maxTest;
			UpdateStatusBarOnSuccess (percentage);
		}

		yield return new WaitForSeconds (1.05f);

        iTween.MoveTo(m_rocket, iTween.Hash("y", 10f, "easeType", "linear",
            "time", 1f));

		yield return new WaitForSeconds (1.05f);
		Finish ();
	}

	/// <summary>
	/// Completes the row on its own, in passes of m_clickNum pieces each.
	/// </summary>
	IEnumerator IsetRect() {		
		// Runs until the last placed piece reaches x 5 and every slot has a piece; the check comes
		// between passes, so each pass always adds m_clickNum pieces.
		while(m_clickRectArray[m_clickRectArray.Count - 1].transform.position.x < 5 || m_clickRectArray.Count < m_hideRectArray.Count) {
			for (int i = 0; i < m_clickNum; i++) {
				if (m_currentLevel > 1) {
					// Above level 1 each new piece is a visible copy of the slot it will fill,
					// with its "T" child left hidden; at levels 0 and 1 it repeats the i-th
					// player-placed piece.
					m_clickRectArray.Add(Instantiate(m_hideRectArray [m_clickRectArray.Count]));
					m_clickRectArray[m_clickRectArray.Count - 1].gameObject.SetActive(true);
					m_clickRectArray[m_clickRectArray.Count - 1].GetComponent<SpriteRenderer>().enabled = true;
					foreach (Transform T in m_clickRectArray[m_clickRectArray.Count - 1].transform) {
						if (T.gameObject.name != "T") {
							T.GetComponent<SpriteRenderer>().enabled = true;
						}
					}
				} else {
					m_clickRectArray.Add (Instantiate (m_clickRectArray [i]));
				}
				m_clickRectArray[m_clickRectArray.Count - 1].transform.localScale = new Vector3 (1,1,1);
				m_clickRectArray [m_clickRectArray.Count - 1].transform.SetParent (m_rocket.transform);
				// The copy starts where the panel piece of the same name sits; Find matches the
				// panel's direct children, which are the pieces named in BuildSectionUI.
				m_clickRectArray [m_clickRectArray.Count - 1].transform.position = m_clickRect.transform.Find (m_clickRectArray [i].name).position;
				if (m_currentLevel < 2) {
					m_hideRectArray [m_clickRectArray.Count - 1].transform.Find ("T").GetComponent<SpriteRenderer> ().enabled = true;
					m_hideRectArray [m_clickRectArray.Count - 1].transform.Find ("T").Find ("T").gameObject.SetActive (false);
					m_hideRectArray [m_clickRectArray.Count - 1].transform.Find ("T").GetComponent<SpriteRenderer> ().color = m_clickRectArray[m_clickRectArray.Count - 1].GetComponent<SpriteRenderer>().color;
					m_hideRectArray [m_clickRectArray.Count - 1].transform.Find ("T").Find ("T").gameObject.SetActive (false);
					m_hideRectArray [m_clickRectArray.Count - 1].transform.Find ("T").Find ("T").GetComponent<SpriteRenderer> ().color = m_clickRectArray[m_clickRectArray.Count - 1].GetComponent<SpriteRenderer>().color;
					// Scaled and moved onto the slot's "T" over 1 s, the same way
					// MoveClick(GameObject) handles a pick.
					float ScX = m_hideRectArray [m_clickRectArray.Count - 1].transform.Find ("T").GetComponent<Renderer> ().bounds.size.x / m_clickRectArray [m_clickRectArray.Count - 1].GetComponent<Renderer> ().bounds.size.x;
					float ScY = m_hideRectArray [m_clickRectArray.Count - 1].transform.Find ("T").GetComponent<Renderer> ().bounds.size.y / m_clickRectArray[m_clickRectArray.Count - 1].GetComponent<Renderer> ().bounds.size.y;
					iTween.ScaleTo (m_clickRectArray [m_clickRectArray.Count - 1], iTween.Hash ("x", ScX, "y", ScY, "easeType", "linear",
						"time", 1f));
					iTween.MoveTo (m_clickRectArray [m_clickRectArray.Count - 1], iTween.Hash ("x", m_hideRectArray [m_clickRectArray.Count - 1].transform.Find ("T").position.x , "y", m_hideRectArray [m_clickRectArray.Count - 1].transform.Find ("T").position.y,
						"easeType", "linear",
						"time", 1f));
				} else {
                    // The pairs are recorded so the lines and "T" moves below run for the whole
                    // pass at once.
                    m_lineDot1.Add(m_clickRectArray[m_clickRectArray.Count - 1]);
                    m_lineDot2.Add(m_hideRectArray[m_clickRectArray.Count - 1]);
                    m_hideRectArray [m_clickRectArray.Count - 1].transform.Find ("T").GetComponent<SpriteRenderer> ().enabled = true;
					m_hideRectArray [m_clickRectArray.Count - 1].transform.Find ("T").Find ("T").gameObject.SetActive (false);
					m_hideRectArray [m_clickRectArray.Count - 1].transform.Find ("T").GetComponent<SpriteRenderer> ().color = Color.black;
					m_hideRectArray [m_clickRectArray.Count - 1].transform.Find ("T").Find ("T").gameObject.SetActive (false);
					m_hideRectArray [m_clickRectArray.Count - 1].transform.Find ("T").Find ("T").GetComponent<SpriteRenderer> ().color = Color.black;
					m_clickRectArray [m_clickRectArray.Count - 1].transform.Find ("T").GetComponent<SpriteRenderer> ().enabled = false;
					m_clickRectArray [m_clickRectArray.Count - 1].transform.Find ("T").Find ("T").gameObject.SetActive (true);
					m_clickRectArray [m_clickRectArray.Count - 1].transform.Find ("T").Find ("T").GetComponent<SpriteRenderer> ().color = Color.black;
					iTween.MoveTo (m_clickRectArray [m_clickRectArray.Count - 1], iTween.Hash ("x", m_hideRectArray [m_clickRectArray.Count - 1].transform.position.x, "y", m_hideRectArray [m_clickRectArray.Count - 1].transform.position.y - 2,
						"easeType", "linear",
						"time", 1f));
				}
			}
			yield return new WaitForSeconds (1.05f);
			// After the pass, levels 0 and 1 hide the placeholders under the new pieces. Higher
			// levels move each "T" into its slot, leave it under the rocket and deactivate the
			// slots.
			if (m_currentLevel < 2) {
				for (int i = 0; i < m_clickRectArray.Count; i++) {
					m_hideRectArray [i].transform.Find ("T").GetComponent<SpriteRenderer> ().enabled = false;
				}
			} else {
				m_isDrawLine = true;
				for (int i = 0; i < m_lineDot1.Count; i++) {
                    iTween.MoveTo (m_lineDot1[i].transform.Find("T").gameObject, iTween.Hash ("x", m_lineDot2[i].transform.Find("T").transform.position.x, "y", m_lineDot2[i].transform.Find("T").transform.position.y, "easeType", "linear",
						"time", 0.25f));
				}
				yield return new WaitForSeconds (0.3f);
				for (int i = 0; i < m_lineDot1.Count; i++) {
					// Each "T" goes under the rocket before its piece lifts 2 units, so it stays
					// at the slot.
					m_lineDot1[i].transform.Find("T").SetParent (m_rocket.transform);
					iTween.MoveTo (m_lineDot1[i], iTween.Hash ("y", m_lineDot1[i].transform.position.y + 2, "easeType", "linear",
						"time", 0.25f));
				}
				yield return new WaitForSeconds (0.3f);
				for (int i = 0; i < m_lineDot2.Count; i++) {
					m_lineDot2 [i].SetActive (false);
				}
				m_isDrawLine = false;
				m_lineDot1.Clear ();
				m_lineDot2.Clear ();
                for (int i = 0; i < ListLines.Count; i++)
                {
                    VectorLine.Destroy(ListLines);
                }
                ListLines.Clear();
			}
		}
		// Levels 0 and 1 then reveal every slot in full and turn the pieces white; the loop above
		// ends only when m_clickRectArray is at least as long as m_hideRectArray, so indexing it
		// by slot stays in range.
		if (m_currentLevel < 2) {
			yield return new WaitForSeconds (1.05f);
			for (int i = 0; i < m_hideRectArray.Count; i++) {
				m_hideRectArray [i].GetComponent<SpriteRenderer> ().enabled = true;
				m_clickRectArray[i].GetComponent<SpriteRenderer>().color = Color.white;
				foreach (Transform T in m_hideRectArray [i].transform) {
					T.GetComponent<SpriteRenderer> ().enabled = true;
				}
			}
			yield return new WaitForSeconds (0.5f);
			StartCoroutine (ToFinish ());
		} else {
			StartCoroutine (ToFinish ());
		}
	}

    //画线
    private void drawBundleLines(List<GameObject> t1, List<GameObject> t2)
    {
        // Replaces last call's lines with one vertical line per pair at the x of the t2 entry's
        // "T" child, running from the t1 entry's y to the t2 entry's y, 0.05 wide and blue.
        for(var i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for(var i = 0; i < t1.Count; i++)
        {
            float x = t2[i].transform.Find("T").position.x;
            linePoints[0] = new Vector2(x, t1[i].transform.position.y);
            linePoints[1] = new Vector2(x, t2[i].transform.position.y);
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }
        // The canvas is set up once: after the first setup its sorting order is 10 and the check
        // fails. World space with the "item" sorting layer and order 10 places the lines in the
        // sprites' sorting.
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 10)
        {
            GameObject lineCanvas = GameObject.Find("VectorCanvas");
            lineCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            lineCanvas.GetComponent<Canvas>().sortingLayerName = "item";
            lineCanvas.GetComponent<Canvas>().sortingOrder = 10;
        }
    }
}
