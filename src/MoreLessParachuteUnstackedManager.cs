/*
 * Runs a five-round comparison exercise. Each round builds a left stack of 1 to 5 squares, a right
 * column of 10 pickable squares and a zero button, and a pick is correct when its count is equal
 * to, less than or more than the left count, as the round's comparison says. Start loads prefabs,
 * draws every round's left count and comparison up front, then builds round 0; NewTest tears the
 * scene down and rebuilds it for m_currentTest. A pick in MouseActions sets the count in
 * m_choiceList and moves the cloud and ladder, after which iTween calls EqualAnimation,
 * LessAnimation or MoreAnimation by name; these draw the result, walk the player and call Finish,
 * which advances the round only on a correct answer. m_duringAnimation and m_controlRodo block
 * input from a pick until the next rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
	public class MoreLessParachuteUnstackedManager : SectionManager {
	
	
	/// <summary>
	/// Scene objects of the current round; NewTest destroys them and BuildSectionUI recreates them.
	/// m_choiceSquare is only the latest square instantiated in a loop.
	/// </summary>
	GameObject m_ground,m_choiceSquare,m_rightParent,m_leftParent,m_leftLine,m_rightLine,m_ladder,m_equalArrow,m_lessArrow,m_moreArrow;
	GameObject m_ladderParent,m_zero,m_cloud;
	/// <summary>
	/// Object tapped on a tablet that waits for the confirm button; it is set on "enter" and
	/// cleared on confirm.
	/// </summary>
	GameObject m_iosClick;//ios tutto
	
	
	Sprite m_bgPrefab;
	/// <summary>
	/// Prefabs filled in by LoadAssetBundle; InitGameVariables and BuildSectionUI read them.
	/// </summary>
	GameObject 	m_groundPrefab,m_choiceSquarePrefab,m_linePrefab,m_ladderPrefab,m_arrowPrefab,m_zeroPrefab,m_cloudPrefab;

	/// <summary>
	/// Squares of the left stack; Count equals m_leftNum[m_currentTest] and is the value compared
	/// against the pick.
	/// </summary>
	List<GameObject> m_leftList=new List<GameObject>();
	/// <summary>
	/// Ten right squares; index i stands for a pick of i+1.
	/// </summary>
	List<GameObject> m_rightList=new List<GameObject>();
	/// <summary>
	/// Its Count is the picked number: i+1 for right square i, and 0 for the zero button, since the
	/// list stays empty after NewTest.
	/// </summary>
	List<GameObject> m_choiceList=new List<GameObject>();//长方体选中的
	/// <summary>
	/// Ladder pieces for Less and More rounds; index 0 is the ladder built in BuildSectionUI, and
	/// the animations append copies. The Equal ladder is never added.
	/// </summary>
	List<GameObject> m_ladderList=new List<GameObject>();

	int m_currentTest;
	/// <summary>
	/// Number of rounds; it also sizes m_leftNum and m_cmp.
	/// </summary>
	int m_maxTest=5;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores every event. It stays true after Finish until NewTest
	/// clears it.
	/// </summary>
	bool m_duringAnimation;


    int m_currentLevel;
    /// <summary>
    /// Left count for each round, indexed by m_currentTest.
    /// </summary>
    int[] m_leftNum;
    /// <summary>
    /// Only a scratch value for the comparison draw in InitGameVariables.
    /// </summary>
    int m_randomNum;
    float m_squareHeight,m_squareWidth;

    /// <summary>
    /// True from a pick until NewTest; it blocks redo and the return, info and gold buttons while
    /// an answer plays out.
    /// </summary>
    bool m_controlRodo;

	/// <summary>
	/// Comparison the pick must satisfy against the left count.
	/// </summary>
	enum m_compare{
		Equal,Less,More}
	;
	m_compare[] m_cmp;
	
	
			// Use this for initialization
	void Start () {
		// LoadAssetBundle must run before InitGameVariables, which reads the square prefab's size,
		// and both must run before BuildSectionUI, which indexes the per-round arrays.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Looks up each prefab and the background sprite by name in p_assetBundle.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section2");
		m_groundPrefab=p_assetBundle.LoadAsset<GameObject>("Section2_Ground");
		m_choiceSquarePrefab=p_assetBundle.LoadAsset<GameObject>("Section2_ChoiceSquare");
		m_linePrefab=p_assetBundle.LoadAsset<GameObject>("Section2_Line");
		m_ladderPrefab=p_assetBundle.LoadAsset<GameObject>("Section2_Ladder");
		m_arrowPrefab=p_assetBundle.LoadAsset<GameObject>("Section2_Arrow");
		m_zeroPrefab=p_assetBundle.LoadAsset<GameObject>("Section2_Zero");
		m_cloudPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_Cloud");
	}

	protected override void InitGameVariables()
	{
        m_currentLevel = GameController.Instance.currentLevel;
        // Square size from the prefab's renderer bounds; every stack, line and player offset below
        // is built from these two values.
        m_squareHeight = m_choiceSquarePrefab.GetComponent<Renderer>().bounds.size.y;
        m_squareWidth = m_choiceSquarePrefab.GetComponent<Renderer>().bounds.size.x;
		p_beaconMiddle.transform.position = new Vector3(15, 0, 0);

        m_leftNum = new int[m_maxTest];
        m_cmp = new m_compare[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            // Integer Range excludes the maximum, so each round's left count is 1 to 5.
            m_leftNum[i] = UnityEngine.Random.Range(1, 6);
            m_randomNum = Random.Range(0, 10);

            // Levels 0, 1 and 2 fix every round to More, Less or Equal. Any other level draws by
            // m_randomNum % 3: values 0, 3, 6, 9 give Equal (4 in 10), 1, 4, 7 give Less, and 2,
            // 5, 8 give More.
            if (m_currentLevel == 2)
            {//只有等于
                m_cmp[i] = m_compare.Equal;
            }
            else if (m_currentLevel == 1)
            {//只有小于
                m_cmp[i] = m_compare.Less;
            }
            else if (m_currentLevel == 0)
            {//只有大于
                m_cmp[i] = m_compare.More;
            }
            else if (m_randomNum % 3 == 0)
            {
                m_cmp[i] = m_compare.Equal;
            }
            else if (m_randomNum % 3 == 1)
            {
                m_cmp[i] = m_compare.Less;
            }
            else
            {
                m_cmp[i] = m_compare.More;
            }
            // Stepping i back redraws the same slot on the next pass, both the count and the
            // comparison, until it differs from the previous round. For example 3 followed by 3 is
            // drawn again. Slot 0 is never redrawn.
            if (i != 0 && m_leftNum[i] == m_leftNum[i - 1])
            {//防止相邻两轮相同
                i--;
            }
        }
	}
	
	protected override void BuildSectionUI()
	{
		
		// The confirm button stays hidden until a tablet tap selects something.
		ChangeiOSConfirmButton (false);
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_bgPrefab;
		
		m_ground=Instantiate(m_groundPrefab);
		m_ground.name="Ground";
		
		m_zero=Instantiate(m_zeroPrefab);
		m_zero.name="Zero";
		// The zero button shares the right column's x and sits below its first square (-3.85
		// against -3.1).
		m_zero.transform.position=new Vector3(7.060f,-3.85f,0);

        m_leftParent = new GameObject("LeftParent");
        // Stacks upward from y = -3.1 one square height apart; 3 squares sit at -3.1, -3.1+h and
        // -3.1+2h.
        for (int i = 0; i < m_leftNum[m_currentTest]; i++)
        {
            m_choiceSquare = Instantiate(m_choiceSquarePrefab);
            m_choiceSquare.name = "Left" + i.ToString();
            m_choiceSquare.transform.position = new Vector3(-7.08f, i * m_squareHeight - 3.1f, 0);
            m_choiceSquare.transform.SetParent(m_leftParent.transform);
            m_leftList.Add(m_choiceSquare);
        }

        m_leftLine = Instantiate(m_linePrefab);
        m_leftLine.name = "LeftLine";
        // The line sits half a square width right of the stack's x, at half a square above the top
        // square's y, less 0.06. With 3 squares its y is 2.5h - 3.16.
        m_leftLine.transform.position = new Vector3(-7.080f + 0.5f * m_squareWidth, (m_leftList.Count - 0.5f) * m_squareHeight - 3.1f - 0.06f, 0);

        // Scale is set before the next line reads the player's bounds, so the offsets use the
        // scaled size.
        p_player.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        // Shifts the player half the line's width along x and raises it half its own height above
        // the line's y, so it stands on the left line.
        p_player.transform.position = new Vector3(m_leftLine.transform.position.x + 0.5f * m_leftLine.GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y, 0);

		
		m_rightParent=new GameObject("RightParent");
		// The hidden "Square" child is the highlight. The collider and OnMouseAction are added
		// here at runtime, and MouseActions matches its sender against these entries.
		for(int i=0;i<10;i++){
			m_choiceSquare=Instantiate(m_choiceSquarePrefab);
			m_choiceSquare.name="Right"+i.ToString();
            m_choiceSquare.transform.Find("Square").gameObject.SetActive(false);
			m_choiceSquare.AddComponent<BoxCollider2D>();
			m_choiceSquare.AddComponent<OnMouseAction>();
			m_choiceSquare.transform.position=new Vector3(7.06f,i*m_squareHeight-3.1f,0);
			m_choiceSquare.transform.SetParent(m_rightParent.transform);
			m_rightList.Add(m_choiceSquare);
		}

		m_ladderParent=new GameObject("LadderParent");

		// For Equal only the ladder's remaining children show. It sits 0.195 lower and stays out
		// of m_ladderList. For Less and More the ladder sits at the origin as m_ladderList[0],
		// which the animations copy. In all three cases the ladder stays inactive until a pick,
		// and the cloud shows the sign that matches the comparison.
		if(m_cmp[m_currentTest]==m_compare.Equal){
			m_cloud=Instantiate(m_cloudPrefab);
			m_cloud.name="Cloud";
			m_cloud.transform.Find("Equal").gameObject.SetActive(true);
			m_ladder=Instantiate(m_ladderPrefab);//梯子
			m_ladder.name="Ladder";
			m_ladder.transform.Find("Left").gameObject.SetActive(false);
			m_ladder.transform.Find("Right").gameObject.SetActive(false);
			m_ladder.transform.Find("Bottom").gameObject.SetActive(false);
			m_ladder.transform.SetParent(m_ladderParent.transform);//梯子的父物体
			m_ladder.transform.position=new Vector3(0,-0.195f,0);
			m_ladder.SetActive(false);
			
		}
		else if(m_cmp[m_currentTest]==m_compare.Less){
			m_cloud=Instantiate(m_cloudPrefab);
			m_cloud.name="Cloud";
			m_cloud.transform.Find("Less").gameObject.SetActive(true);
			m_ladder=Instantiate(m_ladderPrefab);//梯子
			m_ladder.name="Ladder";
			m_ladder.transform.SetParent(m_ladderParent.transform);//梯子的父物体
			
			m_ladderList.Add(m_ladder);
			m_ladder.transform.position=new Vector3(0,0,0);
			m_ladder.SetActive(false);
		}
		else if(m_cmp[m_currentTest]==m_compare.More){
			m_cloud=Instantiate(m_cloudPrefab);
			m_cloud.name="Cloud";
			m_cloud.transform.Find("More").gameObject.SetActive(true);
			m_ladder=Instantiate(m_ladderPrefab);//梯子
			m_ladder.name="Ladder";
			m_ladder.transform.SetParent(m_ladderParent.transform);//梯子的父物体
			m_ladderList.Add(m_ladder);
			m_ladder.transform.position=new Vector3(0,0,0);
			m_ladder.SetActive(false);
		}


	}
	
	/// <summary>
	/// Rebuilds the same round without advancing m_currentTest.
	/// </summary>
	void RedoCurrentTest(){
		m_currentTestIsCorrect=false;
		NewTest();
	}
	
	/// <summary>
	/// Routes pointer events. Hovering or tapping right squares previews a count, and a click, or a
	/// tablet confirm, commits it. The zero button works the same way for a count of 0.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		if (m_duringAnimation) {
				return;
		}

        // During an answer run these three buttons are dropped before the base class sees them.
        if (m_controlRodo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }

		// The base class handles shared input first; p_blocked then ends handling for this class.
		base.MouseActions (sender, eventString);
		
		if (p_blocked){
			return;
		}

        // Redo works only before a pick, because m_controlRodo is set at the pick.
        if (sender == p_redo && eventString == "down" && !m_controlRodo)
        {
            RedoCurrentTest();
        }

		for(int i=0;i<m_rightList.Count;i++){
            if (sender == m_rightList[i] && eventString == "enter")
            {
                // Before a new preview, the highlight of an earlier tablet selection is cleared,
                // including the zero button's backgrounds.
                if (m_iosClick)
                {//如果选择了别的就还原
                    for (int j = 0; j < m_rightList.Count; j++)
                    {
                        m_rightList[j].transform.Find("Square").gameObject.SetActive(false);
                    }
                    m_zero.transform.Find("Bg").gameObject.SetActive(false);
                    m_zero.transform.Find("ShowBg").gameObject.SetActive(false);
                }
                // Lights squares 0 through i, so entering index 3 shows a count of 4.
                for (int j = 0; j <= i; j++)
                {
                    m_rightList[j].transform.Find("Square").gameObject.SetActive(true);
                }

                // On a tablet the tap only previews; the commit below waits for the confirm button
                // with this square remembered.
                if (ResourceManager.Instance.isTablet)
                {//ios设备显示确认按钮，附属按钮显示被点击物体
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }

			// With a mouse, leaving a square removes its preview; tablets keep the preview until
			// confirm.
			if(sender==m_rightList[i] && eventString=="exit" && !ResourceManager.Instance.isTablet){
				for(int j=0;j<=i;j++){
					m_rightList[j].transform.Find("Square").gameObject.SetActive(false);
				}
			}
			
			// Commit on a mouse click of this square, or on the tablet confirm when the remembered
			// square is this one.
			if((!ResourceManager.Instance.isTablet && sender==m_rightList[i] && eventString=="down") ||
			   (ResourceManager.Instance.isTablet && sender==p_iOSConfirmButton && eventString=="down" && m_iosClick==m_rightList[i])
			){
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(false);
                    // Clearing m_iosClick keeps the confirm branch from matching again on later
                    // indices or in the zero block.
                    sender = m_iosClick;
                    m_iosClick = null;
                }
				// Both flags stay set until NewTest, so nothing else can be picked or redone
				// during the animations.
				m_duringAnimation=true;
                m_controlRodo = true;
				
				m_zero.SetActive(false);
				// Hides the right column and switches off its input so no further events come from
				// it.
				for(int j=0;j<m_rightList.Count;j++){
					m_rightList[j].GetComponent<SpriteRenderer>().enabled=false;
					m_rightList[j].transform.Find("ShowBg").gameObject.SetActive(false);
					m_rightList[j].GetComponent<BoxCollider2D>().enabled=false;
					m_rightList[j].GetComponent<OnMouseAction>().enabled=false;
				}
				
				// Leaves i+1 entries; the animation coroutines read only Count. Index 2 gives 3.
				m_choiceList.Clear();
				for(int j=0;j<=i;j++){
					m_choiceList.Add(m_rightList[i]);
				}

				// The ladder is parented to the cloud so it travels with it. The cloud moves for
				// 0.8 s to x = left line x + line width + half the ladder top's width. Its y is
				// the left line's y minus 0.17 for Less, plus 0.17 for More, and minus 0.17 plus
				// 0.195 for Equal, which offsets the 0.195 drop given to the Equal ladder. On
				// arrival iTween calls the named method on this object.
				if(m_cmp[m_currentTest]==m_compare.Equal){
					m_cloud.transform.Find("Equal").gameObject.SetActive(false);
					m_ladder.SetActive(true);
					m_ladder.transform.SetParent(m_cloud.transform);
					iTween.MoveTo(m_cloud, iTween.Hash("x",m_leftLine.transform.position.x+m_leftLine.GetComponent<Renderer>().bounds.size.x+0.5f*m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,"y",m_leftLine.transform.position.y-0.17f+0.195f,"time",0.8f,"EaseType","linear","oncomplete","EqualAnimation","oncompletetarget",this.gameObject));
				}
				else if(m_cmp[m_currentTest]==m_compare.Less){
					m_cloud.transform.Find("Less").gameObject.SetActive(false);
					m_ladder.SetActive(true);
					m_ladder.transform.SetParent(m_cloud.transform);
					iTween.MoveTo(m_cloud, iTween.Hash("x",m_leftLine.transform.position.x+m_leftLine.GetComponent<Renderer>().bounds.size.x+0.5f*m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,"y",m_leftLine.transform.position.y-0.17f,"time",0.8f,"EaseType","linear","oncomplete","LessAnimation","oncompletetarget",this.gameObject));
				}
				else{
					m_cloud.transform.Find("More").gameObject.SetActive(false);
					m_ladder.SetActive(true);
					m_ladder.transform.SetParent(m_cloud.transform);
					iTween.MoveTo(m_cloud, iTween.Hash("x",m_leftLine.transform.position.x+m_leftLine.GetComponent<Renderer>().bounds.size.x+0.5f*m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,"y",m_leftLine.transform.position.y+0.17f,"time",0.8f,"EaseType","linear","oncomplete","MoreAnimation","oncompletetarget",this.gameObject));
				}
				
			}
		}

		// The zero button follows the same pattern as a right square, but its pick leaves
		// m_choiceList empty.
		if(sender==m_zero || sender==p_iOSConfirmButton){
            if (sender == m_zero && eventString == "enter")
            {
                // Clears an earlier tablet preview on the right column before the zero button is
                // highlighted.
                if (m_iosClick)
                {//如果选择了别的就还原
                    for (int j = 0; j < m_rightList.Count; j++)
                    {
                        m_rightList[j].transform.Find("Square").gameObject.SetActive(false);
                        m_rightList[j].transform.Find("ShowBg").gameObject.SetActive(false);
                    }
                    m_zero.transform.Find("Bg").gameObject.SetActive(false);
                }

                m_zero.transform.Find("Bg").gameObject.SetActive(true);

                if (ResourceManager.Instance.isTablet)
                {//ios设备显示确认按钮，附属按钮显示被点击物体
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }
           

            if (eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                m_zero.transform.Find("Bg").gameObject.SetActive(false);
            }
            // Commit on a mouse click of the zero button, or on the tablet confirm when the zero
            // button is the remembered object.
            if ((!ResourceManager.Instance.isTablet && eventString == "down") ||
                (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down" && m_iosClick == m_zero)
            )
            {
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(false);
                    sender = m_iosClick;
                    m_iosClick = null;
                }

                m_duringAnimation = true;
                m_controlRodo = true;
                
                // Same shutdown as a right-square pick; m_choiceList is not filled here, so the
                // animations see a count of 0.
                m_zero.SetActive (false);
                for(int j=0;j<m_rightList.Count;j++){
                    m_rightList[j].GetComponent<SpriteRenderer>().enabled = false;
                    m_rightList[j].transform.Find("ShowBg").gameObject.SetActive(false);
                    m_rightList[j].GetComponent<BoxCollider2D>().enabled = false;
                    m_rightList[j].GetComponent<OnMouseAction>().enabled = false;
                }
				// Same cloud moves and completion methods as the right-square pick.
				if(m_cmp[m_currentTest]==m_compare.Equal){
					m_cloud.transform.Find("Equal").gameObject.SetActive(false);
					m_ladder.SetActive(true);
					m_ladder.transform.SetParent(m_cloud.transform);
					iTween.MoveTo(m_cloud, iTween.Hash("x",m_leftLine.transform.position.x+m_leftLine.GetComponent<Renderer>().bounds.size.x+0.5f*m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,"y",m_leftLine.transform.position.y-0.17f+0.195f,"time",0.8f,"EaseType","linear","oncomplete","EqualAnimation","oncompletetarget",this.gameObject));
				}
				else if(m_cmp[m_currentTest]==m_compare.Less){
					m_cloud.transform.Find("Less").gameObject.SetActive(false);
					m_ladder.SetActive(true);
					m_ladder.transform.SetParent(m_cloud.transform);
					iTween.MoveTo(m_cloud, iTween.Hash("x",m_leftLine.transform.position.x+m_leftLine.GetComponent<Renderer>().bounds.size.x+0.5f*m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,"y",m_leftLine.transform.position.y-0.17f,"time",0.8f,"EaseType","linear","oncomplete","LessAnimation","oncompletetarget",this.gameObject));
				}
				else{
					m_cloud.transform.Find("More").gameObject.SetActive(false);
					m_ladder.SetActive(true);
					m_ladder.transform.SetParent(m_cloud.transform);
					iTween.MoveTo(m_cloud, iTween.Hash("x",m_leftLine.transform.position.x+m_leftLine.GetComponent<Renderer>().bounds.size.x+0.5f*m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,"y",m_leftLine.transform.position.y+0.17f,"time",0.8f,"EaseType","linear","oncomplete","MoreAnimation","oncompletetarget",this.gameObject));
				}
			}
		}
		
	}
	
	/// <summary>
	/// Destroys every object of the round, empties the lists, builds the scene for m_currentTest
	/// and reopens input.
	/// </summary>
	protected override void NewTest()
	{
		Destroy (m_ground);
		Destroy (m_leftParent);
		Destroy (m_leftLine);
		Destroy (m_rightParent);
		Destroy (m_ladderParent);
		Destroy (m_equalArrow);
		Destroy (m_moreArrow);
		Destroy (m_lessArrow);
		Destroy (m_rightLine);
		Destroy (m_zero);
		Destroy (m_cloud);
		
		// The lists must be empty before BuildSectionUI, which appends to them; stale entries
		// would also change the Count read as the pick.
		m_choiceList.Clear ();
		m_ladderList.Clear ();
		m_leftList.Clear ();
		m_rightList.Clear ();
		
		
		BuildSectionUI ();
		// Input is reopened only after the new scene exists.
		m_duringAnimation=false;		

        m_controlRodo = false;
	}
	
	
	/// <summary>
	/// Sets walk status 5, then calls OnTestFinished after one second.
	/// </summary>
	void UpdatePlayerOnFailure()
	{
		p_playerAnimator.SetInteger ("walkstatus", 5);
		StartCoroutine(WaitOnFailure());
	}
	
	void Finish()
	{
		// Reports the round's result; both branches keep input blocked.
		if (m_currentTestIsCorrect) {
			++m_currentTest;
			// Progress counts completed rounds; after the first correct round it is 1/5 = 0.2.
			float progress=(float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (progress);
			
			m_duringAnimation=true;
		}
		else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
			m_duringAnimation=true;
		}
	}
	
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		OnTestFinished ();
	}
	
	/// <summary>
	/// Runs when the cloud reaches the left line in an Equal round: it draws a level right line and
	/// judges choice == left.
	/// </summary>
	IEnumerator EqualAnimation()
	{
		// The ladder is detached before the cloud fades to alpha 0, so it stays where the cloud
		// left it.
		m_ladder.transform.SetParent(m_ladderParent.transform);
		
		iTween.ColorTo(m_cloud, iTween.Hash("a",0,"time",0.5f,"EaseType","linear"));
		// Waits 0.51 s, just past the 0.5 s fade.
		yield return new WaitForSeconds(0.51f);
		
		m_rightLine=Instantiate(m_linePrefab);
		m_rightLine.name="RightLine";
		m_rightLine.transform.position=new Vector3(m_ladder.transform.position.x+0.5f*m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,m_leftLine.transform.position.y,0);
		// The line starts at x-scale 0.001 and grows to 8.3 units. Bounds scale linearly, so if
		// the start width is 0.0083, m_scale is 1000 and the target scale is 1.
		m_rightLine.transform.localScale=new Vector3(0.001f,1.0f,1.0f);
		float m_rightLineLength = m_rightLine.GetComponent<Renderer>().bounds.size.x;
		float m_length=8.3f;//长度
		float m_scale=m_length/m_rightLineLength;
		iTween.ScaleTo(m_rightLine,iTween.Hash("x",m_scale*0.001f,"time",0.5f,"EaseType","linear"));
		yield return new WaitForSeconds(0.5f);
		
		// The counts must match exactly; any other count fails.
		if(m_choiceList.Count==m_leftList.Count){
			m_currentTestIsCorrect=true;
			Finish ();
		}else {
			m_currentTestIsCorrect=false;
			p_playerAnimator.SetInteger("walkstatus",1);
			// The player walks at speed 3 to half a square plus half its own width left of the
			// right column's x. The wait is that distance divided by 3.
			iTween.MoveTo(p_player, iTween.Hash("x",7.06f-0.5f*m_squareWidth-0.5f*p_player.GetComponent<Renderer>().bounds.size.x,"speed",3,"EaseType","linear"));
			yield return new WaitForSeconds((7.06f-0.5f*m_squareWidth-0.5f*p_player.GetComponent<Renderer>().bounds.size.x-p_player.transform.position.x)/3);
			m_currentTestIsCorrect=false;
			Finish ();
		}
	}
	
	/// <summary>
	/// Runs when the cloud stops just below the left line. It stacks ladder pieces downward and
	/// judges choice &lt; left as correct.
	/// </summary>
	IEnumerator LessAnimation()
	{
		m_ladder.transform.SetParent(m_ladderParent.transform);
		
		iTween.ColorTo(m_cloud, iTween.Hash("a",0,"time",0.5f,"EaseType","linear"));
		yield return new WaitForSeconds(0.51f);
		int m_squareNum=0;
		if(m_choiceList.Count<m_leftList.Count){
			// Two pieces per unit of difference. With left 4 and choice 1, squareNum is 6: 5
			// copies plus the original.
			m_squareNum=(m_leftList.Count-m_choiceList.Count)*2;
			for(int i=0;i<m_squareNum-1;i++){
				m_ladder=Instantiate(m_ladderPrefab);//梯子
				m_ladder.name="Ladder"+i.ToString();
				m_ladder.transform.position=m_ladderList[0].transform.position;
				m_ladder.transform.SetParent(m_ladderParent.transform);//梯子的父物体
				m_ladderList.Add(m_ladder);
			}

			for(int i=0;i<m_ladderList.Count;i++){
				// The step is the "Left" child's height less a 0.075 overlap; piece k moves to
				// piece 0's y minus k steps over 0.5 s.
				iTween.MoveTo(m_ladderList[m_ladderList.Count-1-i], iTween.Hash("y",m_ladderList[0].transform.position.y-(m_ladderList.Count-1-i)*(m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y-0.075f),"time",0.5f,"EaseType","linear"));
			}
			
			yield return new WaitForSeconds(0.5f);
			m_rightLine=Instantiate(m_linePrefab);
			m_rightLine.name="RightLine";
			// The right line sits Count steps below the left line, at the x of the last piece
			// created, which shares piece 0's x.
			m_rightLine.transform.position=new Vector3(m_ladder.transform.position.x+0.5f*m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,m_leftLine.transform.position.y-(m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y-0.075f)*m_ladderList.Count,0);
			m_rightLine.transform.localScale=new Vector3(0.001f,1.0f,1.0f);
			float m_rightLineLength = m_rightLine.GetComponent<Renderer>().bounds.size.x;
			float m_length=8.3f;//长度
			float m_scale=m_length/m_rightLineLength;
			iTween.ScaleTo(m_rightLine,iTween.Hash("x",m_scale*0.001f,"time",0.5f,"EaseType","linear"));
			yield return new WaitForSeconds(0.5f);

			p_playerAnimator.SetInteger("walkstatus",1);
			iTween.MoveTo(p_player, iTween.Hash("x",m_ladderList[0].transform.position.x,"speed",3,"EaseType","linear"));
			// The wait is the horizontal distance divided by the speed of 3.
			yield return new WaitForSeconds((m_ladderList[0].transform.position.x-p_player.transform.position.x)/3);
			p_playerAnimator.SetInteger("walkstatus",3);
			iTween.MoveTo(p_player, iTween.Hash("y",m_rightLine.transform.position.y+0.5f*p_player.GetComponent<Renderer>().bounds.size.y,"speed",3,"EaseType","linear"));
			// The player moves down, so the distance is the current y minus the target y.
			yield return new WaitForSeconds((-m_rightLine.transform.position.y-0.5f*p_player.GetComponent<Renderer>().bounds.size.y+p_player.transform.position.y)/3);
			p_playerAnimator.SetInteger("walkstatus",4);
			yield return new WaitForSeconds(0.01f);
			m_currentTestIsCorrect=true;
			Finish ();
		}
		else if(m_choiceList.Count==m_leftList.Count){
			m_rightLine=Instantiate(m_linePrefab);
			m_rightLine.name="RightLine";
			m_rightLine.transform.position=new Vector3(m_ladder.transform.position.x+0.5f*m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,m_leftLine.transform.position.y-(m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y-0.075f)*m_ladderList.Count,0);
			m_rightLine.transform.localScale=new Vector3(0.001f,1.0f,1.0f);
			float m_rightLineLength = m_rightLine.GetComponent<Renderer>().bounds.size.x;
			float m_length=8.3f;//长度
			float m_scale=m_length/m_rightLineLength;
			iTween.ScaleTo(m_rightLine,iTween.Hash("x",m_scale*0.001f,"time",0.5f,"EaseType","linear"));
			yield return new WaitForSeconds(0.5f);
			p_playerAnimator.SetInteger("walkstatus",1);
			iTween.MoveTo(p_player, iTween.Hash("x",m_ladderList[0].transform.position.x,"speed",3,"EaseType","linear"));
			yield return new WaitForSeconds((m_ladderList[0].transform.position.x-p_player.transform.position.x)/3);
			p_playerAnimator.SetInteger("walkstatus",3);
			iTween.MoveTo(p_player, iTween.Hash("y",m_rightLine.transform.position.y+0.5f*p_player.GetComponent<Renderer>().bounds.size.y,"speed",3,"EaseType","linear"));
			yield return new WaitForSeconds((-m_rightLine.transform.position.y-0.5f*p_player.GetComponent<Renderer>().bounds.size.y+p_player.transform.position.y)/3);
			p_playerAnimator.SetInteger("walkstatus",4);
			iTween.MoveTo(p_player, iTween.Hash("x",7.06f-0.5f*m_squareWidth-0.5f*p_player.GetComponent<Renderer>().bounds.size.x,"speed",3,"EaseType","linear"));
			yield return new WaitForSeconds((7.06f-0.5f*m_squareWidth-0.5f*p_player.GetComponent<Renderer>().bounds.size.x-p_player.transform.position.x)/3);
			m_currentTestIsCorrect=false;
			Finish ();
		}
		else{
			// A pick above the left count also fails. Pieces are created for the difference, but
			// the descent is limited below.
			m_squareNum=(m_choiceList.Count-m_leftList.Count)*2;
			for(int i=0;i<m_squareNum-1;i++){
				m_ladder=Instantiate(m_ladderPrefab);//梯子
				m_ladder.name="Ladder"+i.ToString();
				m_ladder.transform.position=m_ladderList[0].transform.position;
				m_ladder.transform.SetParent(m_ladderParent.transform);//梯子的父物体
				m_ladderList.Add(m_ladder);
			}

			for(int i=0;i<m_ladderList.Count;i++){
				// Only i/2 < left moves: piece Count-1-i goes to piece 0's y minus i steps. With
				// left 2 and choice 5 there are 6 pieces; i = 0 to 3 move 0 to 3 steps, and the
				// other two stay at the start.
				if(i/2<m_leftList.Count){
					iTween.MoveTo(m_ladderList[m_ladderList.Count-1-i], iTween.Hash("y",m_ladderList[0].transform.position.y-i*(m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y-0.075f),"time",0.5f,"EaseType","linear"));
				}
			}
			
			yield return new WaitForSeconds(0.5f);
			m_rightLine=Instantiate(m_linePrefab);
			m_rightLine.name="RightLine";
			// The line's drop is capped at 2 × left steps. With 6 pieces and left 2, Count/2 = 3
			// exceeds 2, so the line sits 4 steps down.
			if((m_ladderList.Count/2)<=m_leftList.Count){
				m_rightLine.transform.position=new Vector3(m_ladder.transform.position.x+0.5f*m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,m_leftLine.transform.position.y-(m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y-0.075f)*m_ladderList.Count,0);
			}
			else{
				m_rightLine.transform.position=new Vector3(m_ladder.transform.position.x+0.5f*m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,m_leftLine.transform.position.y-(m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y-0.075f)*m_leftList.Count*2,0);
			}
			
			m_rightLine.transform.localScale=new Vector3(0.001f,1.0f,1.0f);
			float m_rightLineLength = m_rightLine.GetComponent<Renderer>().bounds.size.x;
			float m_length=8.3f;//长度
			float m_scale=m_length/m_rightLineLength;
			iTween.ScaleTo(m_rightLine,iTween.Hash("x",m_scale*0.001f,"time",0.5f,"EaseType","linear"));
			yield return new WaitForSeconds(0.5f);

			p_playerAnimator.SetInteger("walkstatus",1);
			iTween.MoveTo(p_player, iTween.Hash("x",m_ladderList[0].transform.position.x,"speed",3,"EaseType","linear"));
			yield return new WaitForSeconds((m_ladderList[0].transform.position.x-p_player.transform.position.x)/3);
			p_playerAnimator.SetInteger("walkstatus",3);
			iTween.MoveTo(p_player, iTween.Hash("y",m_rightLine.transform.position.y+0.5f*p_player.GetComponent<Renderer>().bounds.size.y,"speed",3,"EaseType","linear"));
			yield return new WaitForSeconds((-m_rightLine.transform.position.y-0.5f*p_player.GetComponent<Renderer>().bounds.size.y+p_player.transform.position.y)/3);
			p_playerAnimator.SetInteger("walkstatus",4);
			iTween.MoveTo(p_player, iTween.Hash("x",7.06f-0.5f*m_squareWidth-0.5f*p_player.GetComponent<Renderer>().bounds.size.x,"speed",3,"EaseType","linear"));
			yield return new WaitForSeconds((7.06f-0.5f*m_squareWidth-0.5f*p_player.GetComponent<Renderer>().bounds.size.x-p_player.transform.position.x)/3);
			m_currentTestIsCorrect=false;
			Finish ();
		}
		
	}
	
	/// <summary>
	/// Mirrors LessAnimation upward: the cloud stops just above the left line, and choice &gt; left
	/// is correct.
	/// </summary>
	IEnumerator MoreAnimation()
	{
		m_ladder.transform.SetParent(m_ladderParent.transform);
		
		iTween.ColorTo(m_cloud, iTween.Hash("a",0,"time",0.5f,"EaseType","linear"));
		yield return new WaitForSeconds(0.51f);
		int m_squareNum=0;
		if(m_choiceList.Count>m_leftList.Count){
			// With left 2 and choice 5, squareNum is 6, so 6 pieces stack upward.
			m_squareNum=(m_choiceList.Count-m_leftList.Count)*2;
			for(int i=0;i<m_squareNum-1;i++){
				m_ladder=Instantiate(m_ladderPrefab);//梯子
				m_ladder.name="Ladder"+i.ToString();
				m_ladder.transform.position=m_ladderList[0].transform.position;
				m_ladder.transform.SetParent(m_ladderParent.transform);//梯子的父物体
				m_ladderList.Add(m_ladder);
			}
			
			for(int i=0;i<m_ladderList.Count;i++){
				// Piece k moves to piece 0's y plus k steps.
				iTween.MoveTo(m_ladderList[m_ladderList.Count-1-i], iTween.Hash("y",m_ladderList[0].transform.position.y+(m_ladderList.Count-1-i)*(m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y-0.075f),"time",0.5f,"EaseType","linear"));
			}
			
			yield return new WaitForSeconds(0.5f);
			m_rightLine=Instantiate(m_linePrefab);
			m_rightLine.name="RightLine";
			m_rightLine.transform.position=new Vector3(m_ladder.transform.position.x+0.5f*m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,m_leftLine.transform.position.y+(m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y-0.075f)*m_ladderList.Count,0);
			m_rightLine.transform.localScale=new Vector3(0.001f,1.0f,1.0f);
			float m_rightLineLength = m_rightLine.GetComponent<Renderer>().bounds.size.x;
			float m_length=8.3f;//长度
			float m_scale=m_length/m_rightLineLength;
			iTween.ScaleTo(m_rightLine,iTween.Hash("x",m_scale*0.001f,"time",0.5f,"EaseType","linear"));
			yield return new WaitForSeconds(0.5f);

			p_playerAnimator.SetInteger("walkstatus",1);
			iTween.MoveTo(p_player, iTween.Hash("x",m_ladderList[0].transform.position.x,"speed",3,"EaseType","linear"));
			yield return new WaitForSeconds((m_ladderList[0].transform.position.x-p_player.transform.position.x)/3);
			p_playerAnimator.SetInteger("walkstatus",3);
			iTween.MoveTo(p_player, iTween.Hash("y",m_rightLine.transform.position.y+0.5f*p_player.GetComponent<Renderer>().bounds.size.y,"speed",3,"EaseType","linear"));
			// The climb is upward, so the distance is the target y minus the current y.
			yield return new WaitForSeconds((m_rightLine.transform.position.y+0.5f*p_player.GetComponent<Renderer>().bounds.size.y-p_player.transform.position.y)/3);
			p_playerAnimator.SetInteger("walkstatus",4);
			yield return new WaitForSeconds(0.01f);
			m_currentTestIsCorrect=true;
			Finish ();
		}
		else if(m_choiceList.Count==m_leftList.Count){
			m_rightLine=Instantiate(m_linePrefab);
			m_rightLine.name="RightLine";
			m_rightLine.transform.position=new Vector3(m_ladder.transform.position.x+0.5f*m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,m_leftLine.transform.position.y+(m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y-0.075f)*m_ladderList.Count,0);
			m_rightLine.transform.localScale=new Vector3(0.001f,1.0f,1.0f);
			float m_rightLineLength = m_rightLine.GetComponent<Renderer>().bounds.size.x;
			float m_length=8.3f;//长度
			float m_scale=m_length/m_rightLineLength;
			iTween.ScaleTo(m_rightLine,iTween.Hash("x",m_scale*0.001f,"time",0.5f,"EaseType","linear"));
			yield return new WaitForSeconds(0.5f);
			p_playerAnimator.SetInteger("walkstatus",1);
			iTween.MoveTo(p_player, iTween.Hash("x",m_ladderList[0].transform.position.x,"speed",3,"EaseType","linear"));
			yield return new WaitForSeconds((m_ladderList[0].transform.position.x-p_player.transform.position.x)/3);
			p_playerAnimator.SetInteger("walkstatus",3);
			iTween.MoveTo(p_player, iTween.Hash("y",m_rightLine.transform.position.y+0.5f*p_player.GetComponent<Renderer>().bounds.size.y,"speed",3,"EaseType","linear"));
			yield return new WaitForSeconds((m_rightLine.transform.position.y+0.5f*p_player.GetComponent<Renderer>().bounds.size.y-p_player.transform.position.y)/3);
			p_playerAnimator.SetInteger("walkstatus",4);
			iTween.MoveTo(p_player, iTween.Hash("x",7.06f-0.5f*m_squareWidth-0.5f*p_player.GetComponent<Renderer>().bounds.size.x,"speed",3,"EaseType","linear"));
			yield return new WaitForSeconds((7.06f-0.5f*m_squareWidth-0.5f*p_player.GetComponent<Renderer>().bounds.size.x-p_player.transform.position.x)/3);
			m_currentTestIsCorrect=false;
			Finish ();
		}else{
			// A pick below the left count fails. Here there is no cap: with left 5 and choice 0,
			// 10 pieces stack and the line sits 10 steps up.
			m_squareNum=(-m_choiceList.Count+m_leftList.Count)*2;
			for(int i=0;i<m_squareNum-1;i++){
				m_ladder=Instantiate(m_ladderPrefab);//梯子
				m_ladder.name="Ladder"+i.ToString();
				m_ladder.transform.position=m_ladderList[0].transform.position;
				m_ladder.transform.SetParent(m_ladderParent.transform);//梯子的父物体
				m_ladderList.Add(m_ladder);
			}

			for(int i=0;i<m_ladderList.Count;i++){
				iTween.MoveTo(m_ladderList[m_ladderList.Count-1-i], iTween.Hash("y",m_ladderList[0].transform.position.y+(m_ladderList.Count-1-i)*(m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y-0.075f),"time",0.5f,"EaseType","linear"));
			}
			
			yield return new WaitForSeconds(0.5f);
			m_rightLine=Instantiate(m_linePrefab);
			m_rightLine.name="RightLine";
			m_rightLine.transform.position=new Vector3(m_ladder.transform.position.x+0.5f*m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,m_leftLine.transform.position.y+(m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y-0.075f)*m_ladderList.Count,0);
			m_rightLine.transform.localScale=new Vector3(0.001f,1.0f,1.0f);
			float m_rightLineLength = m_rightLine.GetComponent<Renderer>().bounds.size.x;
			float m_length=8.3f;//长度
			float m_scale=m_length/m_rightLineLength;
			iTween.ScaleTo(m_rightLine,iTween.Hash("x",m_scale*0.001f,"time",0.5f,"EaseType","linear"));
			yield return new WaitForSeconds(0.5f);
			p_playerAnimator.SetInteger("walkstatus",1);
			iTween.MoveTo(p_player, iTween.Hash("x",m_ladderList[0].transform.position.x,"speed",3,"EaseType","linear"));
			yield return new WaitForSeconds((m_ladderList[0].transform.position.x-p_player.transform.position.x)/3);
			p_playerAnimator.SetInteger("walkstatus",3);
			iTween.MoveTo(p_player, iTween.Hash("y",m_rightLine.transform.position.y+0.5f*p_player.GetComponent<Renderer>().bounds.size.y,"speed",3,"EaseType","linear"));
			yield return new WaitForSeconds((m_rightLine.transform.position.y+0.5f*p_player.GetComponent<Renderer>().bounds.size.y-p_player.transform.position.y)/3);
			p_playerAnimator.SetInteger("walkstatus",4);
			iTween.MoveTo(p_player, iTween.Hash("x",7.06f-0.5f*m_squareWidth-0.5f*p_player.GetComponent<Renderer>().bounds.size.x,"speed",3,"EaseType","linear"));
			yield return new WaitForSeconds((7.06f-0.5f*m_squareWidth-0.5f*p_player.GetComponent<Renderer>().bounds.size.x-p_player.transform.position.x)/3);
			m_currentTestIsCorrect=false;
			Finish ();
		}
		
	}
	
}
