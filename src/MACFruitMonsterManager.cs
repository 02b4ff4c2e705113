/*
 * Runs a multiplication quiz section in which the player counts how many fruits fill several
 * containers. InitGameVariables draws six tests up front: fruits per container, container count
 * and fruit kind. BuildSectionUI then lays out 30 numbered fruits to pick from, sample fruits in a
 * box and up to four containers, and it runs again for every new or redone test. Picking fruit Fn
 * and submitting starts a chain of coroutines: SubmitAnswer, MoveFruit, Movefruit1, Movefruit2.
 * The chain fills each container with copies of the sample, compares n with the number of copies,
 * and ends in PassTrouble or Failing, which both call Finish. m_currentTest selects the current
 * entry in the per-test lists, and m_duringAnimation blocks input while a chain runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MACFruitMonsterManager : SectionManager {
	//init GameObject
	private GameObject m_bj;
	/// <summary>
	/// Catalog instance whose children are the fruit kinds; the values in m_listnumber pick a child
	/// of it.
	/// </summary>
	private GameObject m_fruit;
	/// <summary>
	/// Box instance: children 0 and 1 hold TextMesh labels, child 2's y is the baseline for
	/// stacking samples, and animated samples start at child 3.
	/// </summary>
	private GameObject m_box;
	/// <summary>
	/// Template container kept off-screen at (100,100); every build clones it four times into
	/// m_listCube.
	/// </summary>
	private GameObject m_cube;
	private GameObject m_text;
	//Determine the number of fruit and box
	private int m_fruitsPerContainer;
	/// <summary>
	/// Previous draw, kept so the next test never gets the same value twice in a row.
	/// </summary>
	private int m_lastFruitsPerContainer;
	private int m_containerCount;
	private int m_lastContainerCount;
	/// <summary>
	/// Fruit kind of the test being drawn, 0..5, used as a child index into m_fruit.
	/// </summary>
	private int m_fruitKind;
	//Each fruit long
	private float m_fruitlength;
	/// <summary>
	/// Height of a fruit sprite, used as the vertical step between stacked pairs; m_fruitlength is
	/// the width, used for the horizontal offsets.
	/// </summary>
	private float m_fruitlength2;
	/// <summary>
	/// Fruit currently under the pointer.
	/// </summary>
	private GameObject m_obj;
	/// <summary>
	/// Fruit whose name suffix is the submitted answer; Movefruit1 parses it.
	/// </summary>
	private GameObject m_obj2;
    /// <summary>
    /// Index into the per-test lists; only Finish advances it, and only on a correct answer, so a
    /// redo rebuilds the same test.
    /// </summary>
    private int m_currentTest;
	private bool m_currentTestIsCorrect;	
	/// <summary>
	/// While true, MouseActions ignores all input; each build sets it, and it is cleared once the
	/// samples are shown.
	/// </summary>
	private bool m_duringAnimation;
	//number of tests
    private int m_maxTest = 6;
	/// <summary>
	/// Read once from GameController; it chooses between instant samples (0) and labelled, animated
	/// samples (1 or 2).
	/// </summary>
	private int m_currentLevel;
	
	
    //Get GameObject Prefabs
    private GameObject m_bjPrefabs;
	private GameObject m_fruitPrefabs;
	private GameObject m_boxPrefabs;
	private GameObject m_cubePrefabs;
	private GameObject m_textPrefabs;
	
	//init list
	private List<GameObject> m_listCube = new List<GameObject>();
	private List<GameObject> m_listfruit = new List<GameObject>();
	private List<GameObject> m_listText = new List<GameObject>();
	/// <summary>
	/// Sample fruits shown in the box; its Count is the number of fruits per container used by the
	/// answer animation.
	/// </summary>
	private List<GameObject> m_listfruitTopic = new List<GameObject>();
	/// <summary>
	/// Copies animated into container 0; m_listfruitcube1..3 hold the copies for containers 1..3.
	/// </summary>
	private List<GameObject> m_listfruitcube = new List<GameObject>();
	private List<GameObject> m_listfruitcube1 = new List<GameObject>();
	private List<GameObject> m_listfruitcube2 = new List<GameObject>();
	private List<GameObject> m_listfruitcube3 = new List<GameObject>();
	/// <summary>
	/// Every copy made by MoveFruit across all containers, so its Count equals the product the
	/// player must pick.
	/// </summary>
	private List<GameObject> m_listMovefruit = new List<GameObject>();
	/// <summary>
	/// Fruit kind for each test.
	/// </summary>
	private List<int> m_listnumber = new List<int>();
	/// <summary>
	/// Each test appends two entries, fruits per container and then container count, yet reads
	/// index this list directly by m_currentTest.
	/// </summary>
	private List<int> m_listfruittpoicnumber = new List<int>();
	/// <summary>
	/// Container count (1..4) for each test.
	/// </summary>
	private List<int> m_listcubenumber = new List<int>();
	private List<int> m_listreult = new List<int>();	
	
	//===============mono prefabs==============
	void Start()
    {
        // The calls run in this order because BuildSectionUI instantiates the prefabs that
        // LoadAssetBundle fetched and reads the lists that InitGameVariables filled.
        BuildCommonUI();
		LoadAssetBundle ();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
		InitAllfont();
	}

	void Update()
    {
			
	}

    /// <summary>
    /// Loads the five prefabs by asset name; they stay as templates and are only instantiated in
    /// BuildSectionUI.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        //bj
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section3_bj");
		//box
		m_boxPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_box");
		//cube
		m_cubePrefabs = p_assetBundle.LoadAsset<GameObject>("section3_cube");
        //fruit
		m_fruitPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_fruit");
		//Text
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_text");
	}
	
	protected override void InitGameVariables()
    {
		// All six tests are drawn here once, so a redo or a rebuild replays the same numbers for a
		// given m_currentTest.
		m_currentLevel = GameController.Instance.currentLevel;
		//random fruit, box Quantity
		for (int j = 0; j < m_maxTest; j++) {
			// Random.Range with int bounds excludes the upper bound, so this yields 1..7. The
			// first draw only differs from m_lastFruitsPerContainer, which starts at 0, which never matches.
			do {
				m_fruitsPerContainer = Random.Range (1, 8);
			} while (m_lastFruitsPerContainer == m_fruitsPerContainer);
			m_lastFruitsPerContainer = m_fruitsPerContainer;
			m_listfruittpoicnumber.Add (m_fruitsPerContainer);
			do {
				// Container count is 1..4, matching the four cubes created per build; like the
				// per-container count, it never repeats between consecutive tests.
				m_containerCount = Random.Range (1, 5);
			} while (m_lastContainerCount == m_containerCount);
			m_lastContainerCount = m_containerCount;
			m_listfruittpoicnumber.Add (m_containerCount);
			m_listcubenumber.Add (m_containerCount);
			// Expected answer, for example 3 fruits in 4 containers gives 12.
			m_listreult.Add (m_fruitsPerContainer * m_containerCount);
			// Upper bound excluded, so kinds are 0..5.
			m_fruitKind = Random.Range (0, 6);
			//Category of random fruit,
			m_listnumber.Add (m_fruitKind);
		}
	}
	
    //Fill the list	
	private void Extract(GameObject obj, List<GameObject> list) 
    {
		for (int i = 0; i < obj.transform.childCount; i++) {
			list.Add(obj.transform.GetChild(i).gameObject);
		}
	}
	
	//Copy the object to the specified location
	private void InitSymmetryGraph(List<GameObject> list, List<int> list1, int a,string str, GameObject obj)
    {
		GameObject obj1 = Instantiate(list [list1[a]].gameObject, obj.transform.position, Quaternion.Euler(0f, 0f, 0f));
		obj1.name = str + "";
		obj1.transform.parent = obj.transform;
	}
	//Set the location of the fruit
    private void Initfruit()
    {
      	// Creates the 30 pickable fruits of the current kind with colliders enabled so they
      	// receive mouse events; child 2's sprite is their resting look.
      	for (int j = 0; j < 30; j++) {
			GameObject obj = Instantiate (m_fruit.transform.GetChild (m_listnumber[m_currentTest]).gameObject);
			obj.GetComponent<BoxCollider2D> ().enabled = true;
			obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
			// The number after "F" is the answer value parsed when the fruit is picked, so these
			// names must stay "F" followed by 1..30.
			obj.name = "F" + (j + 1) + "";
			m_listfruit.Add (obj);
		}
		// Three rows of ten at y 3.15, 2.25 and 1.35, with x = 0.3 + (width + 0.1) × column; for
		// example F14 (i = 13) sits in column 3 of the middle row.
		for (int i = 0; i < m_listfruit.Count; i++) {
			if (i < 10) {
				m_listfruit [i].transform.position = new Vector2 (0.3f + (m_fruitlength + 0.1f) * i, 3.15f);
			} 
			else if (i > 9 && i < 20) {
				m_listfruit [i].transform.position = new Vector2 (0.3f + (m_fruitlength + 0.1f) * (i - 10), 2.25f);
			} 
			else if (i > 19) {
				m_listfruit [i].transform.position = new Vector2 (0.3f + (m_fruitlength + 0.1f) * (i - 20), 1.35f);
			}
		}
    }
    //Set the fruit at random
    private void InitTopic()
    {
        // Places the samples in the box at once, with no animation, for level 0.
        for (int j = 0; j < m_listfruittpoicnumber[m_currentTest]; j++)
        {
            GameObject objTopic = Instantiate(m_fruit.transform.GetChild(m_listnumber[m_currentTest]).gameObject);
            objTopic.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            m_listfruitTopic.Add(objTopic);
        }

        if (m_listfruitTopic.Count > 1)
        {
            // Samples go in pairs, even index half a width left of the box centre and odd index
            // half a width right, with each pair one fruit height higher; i/2 is integer division,
            // so i = 2 and i = 3 share row 1.
            for (int i = 0; i < m_listfruitTopic.Count - 1; i += 2)
            {
                m_listfruitTopic[i].transform.position = new Vector2(m_box.transform.position.x - m_fruitlength / 2, m_box.transform.GetChild(2).transform.position.y + 0.5f + m_fruitlength2 * (i / 2));
                m_listfruitTopic[i + 1].transform.position = new Vector2(m_box.transform.position.x + m_fruitlength / 2, m_box.transform.GetChild(2).transform.position.y + 0.5f + m_fruitlength2 * (i / 2));
            }
        }
        // With an odd count the last sample is centred at baseline + height × Count / 2; for 5
        // samples that is 2.5 heights up, and the +0.5 used by the pairs is not added.
        if (m_listfruitTopic.Count % 2 != 0)
        {
            m_listfruitTopic[m_listfruitTopic.Count - 1].transform.position = new Vector2(m_box.transform.position.x, m_box.transform.GetChild(2).transform.position.y + m_fruitlength2 * m_listfruitTopic.Count / 2);
        }
        //create Cube
        for (int i = 0; i < 4; i++)
        {
            // Four cubes are always created so that m_listCube[0..3] is valid in the answer
            // animation; unused ones keep the template's off-screen position.
            GameObject cubeObj = Instantiate(m_cube);
            m_listCube.Add(cubeObj);
        }
        // Used containers are spaced 3 units apart from x = -4, so three containers sit at -4, -1
        // and 2.
        for (int i = 0; i < m_listcubenumber[m_currentTest]; i++)
        {
            m_listCube[i].transform.position = new Vector2(-4f + (i * 3), -3.61f);
        }
    }

    /// <summary>
    /// Same layout as InitTopic, but the samples grow from box child 3 into place, used for levels
    /// 1 and 2.
    /// </summary>
    private IEnumerator Inittopic()
    {
		for (int i = 0; i < m_listfruittpoicnumber[m_currentTest]; i++) {
			GameObject objTopic=Instantiate(m_fruit.transform.GetChild(m_listnumber[m_currentTest]).gameObject,m_box.transform.GetChild(3).transform.position,Quaternion.identity);
			objTopic.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
			// Starting at zero scale, ScaleTo then grows each sample to full size over the same
			// 0.5 s as its move.
			objTopic.transform.localScale=new Vector2(0f,0f);
			m_listfruitTopic.Add(objTopic);
		}
		if(m_listfruitTopic.Count>1){
			for(int i=0;i<m_listfruitTopic.Count-1;i+=2){
				iTween.MoveTo(m_listfruitTopic[i].gameObject, iTween.Hash("x",m_box.transform.position.x-m_fruitlength/2,"y",m_box.transform.GetChild(2).transform.position.y+0.5f+m_fruitlength2*(i/2),"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
				iTween.MoveTo(m_listfruitTopic[i+1].gameObject, iTween.Hash("x",m_box.transform.position.x+m_fruitlength/2,"y",m_box.transform.GetChild(2).transform.position.y+0.5f+m_fruitlength2*(i/2),"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
				iTween.ScaleTo(m_listfruitTopic[i].gameObject, iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
				iTween.ScaleTo(m_listfruitTopic[i+1].gameObject, iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
			}
		}
		if(m_listfruitTopic.Count%2!=0){
			iTween.MoveTo(m_listfruitTopic[m_listfruitTopic.Count-1].gameObject, iTween.Hash("x",m_box.transform.position.x,"y",m_box.transform.GetChild(2).transform.position.y+m_fruitlength2*m_listfruitTopic.Count/2,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
			iTween.ScaleTo(m_listfruitTopic[m_listfruitTopic.Count-1].gameObject, iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
		}
		for(int i=0;i<4;i++){
			GameObject cubeObj=Instantiate(m_cube);
			m_listCube.Add(cubeObj);
		}
		for(int i=0;i<m_listcubenumber[m_currentTest];i++){
			m_listCube[i].transform.position=new Vector2(-4f+i*3,-3.61f);
		}
		// Waits just past the 0.5 s tweens before input is allowed again.
		yield return new WaitForSeconds(0.55f);
		m_duringAnimation=false;
	}
	
	/// <summary>
	/// Rebuilds the whole scene for the current test; NewTest calls it again after destroying the
	/// previous objects.
	/// </summary>
	protected override void BuildSectionUI()
    {
		p_beaconLeft.transform.position=new Vector2(-11f,0f);
		p_beaconRight.transform.position=new Vector2(10f,0f);
		p_beaconMiddle.transform.localScale=new Vector2(0.1f,10f);
		p_player.transform.position=new Vector2(-9f,-1.88f);
		// Blocks input while building; level 0 clears it right away and levels 1 and 2 clear it
		// when Inittopic finishes.
		m_duringAnimation=true;	
		// Templates are parked at (100,100), out of view, and only their children or sprites are
		// cloned or read.
		m_bj=Instantiate(m_bjPrefabs,new Vector2(100f,100f),Quaternion.identity);
		// Only the sprite is copied onto the scene's existing "Background" object.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_bj.GetComponent<SpriteRenderer>().sprite;
		m_box=Instantiate(m_boxPrefabs,new Vector2(-6f,-0.3f),Quaternion.identity);
		m_cube=Instantiate(m_cubePrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_fruit=Instantiate(m_fruitPrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_text=Instantiate(m_textPrefabs,new Vector2(100f,100f),Quaternion.identity);
		// Sizes are measured from fruit kinds 0 and 4 in the catalog and are used for every kind.
		m_fruitlength=m_fruit.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().bounds.size.x;
		m_fruitlength2=m_fruit.transform.GetChild(4).GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y;
		Initfruit();
		// Only levels 0, 1 and 2 build the samples.
		if(m_currentLevel==0){
			InitTopic();
			m_duringAnimation=false;
		}
		if(m_currentLevel==1||m_currentLevel==2){
			m_box.transform.GetChild(0).GetComponent<MeshRenderer>().enabled=true;
			m_box.transform.GetChild(1).GetComponent<MeshRenderer>().enabled=true;
			m_box.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=true;
			m_box.transform.GetChild(0).GetComponent<TextMesh>().text="1";
			// Box labels show "1" and the per-container count read from m_listfruittpoicnumber.
			m_box.transform.GetChild(1).GetComponent<TextMesh>().text=m_listfruittpoicnumber[m_currentTest]+"";
			StartCoroutine(Inittopic());
		}
	}
	
	//RedoCurrentTest
    private void RedoCurrentTest()
    {
		// Rebuilds the same test, since m_currentTest is left unchanged.
		m_currentTestIsCorrect=false;
		NewTest();
	}
	
	//IOS device mouse actions
	private void iOSMouseActions(GameObject sender,string eventString)
	{
		// Tablet flow: "enter" on a fruit previews that number and enables the confirm button, and
		// "down" on the confirm button submits the last previewed fruit.
		if(sender!=p_iOSConfirmButton)
			m_obj=sender;
		// Preview first resets all 30 fruits, hiding the label bubble, clearing its text and
		// showing child 2, then highlights fruits F1..Fn through child 1 and shows n on the chosen
		// fruit.
		if(sender!=p_iOSConfirmButton){
			string s=sender.name.Substring(0,1);
			if(s=="F"&&eventString=="enter"){
				ChangeiOSConfirmButton(true);
				m_obj=sender;
				for(int i=0;i<m_listfruit.Count;i++){
					m_listfruit[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
					m_listfruit[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text=null;
					m_listfruit[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color=new Color32(47,47,47,255);
					m_listfruit[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
					m_listfruit[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=true;
				}
				for(int i=0;i<int.Parse(m_obj.name.Substring(1,m_obj.name.Length-1));i++){
					m_listfruit[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
					m_listfruit[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=true;
				}
				m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
				m_obj.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text=m_obj.name.Substring(1,m_obj.name.Length-1);
				// Fruits from index 10 onward get font size 60; for F15 the loop covers indices
				// 10..14, which includes the chosen fruit itself, so numbers of two digits are
				// drawn at 60.
				for(int i=10;i<int.Parse(m_obj.name.Substring(1,m_obj.name.Length-1));i++){
					m_listfruit[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().fontSize=60;
				}
				m_obj.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color=new Color32(47,47,47,255);
				m_obj2=m_obj;
			}
		}	
		// Needs an earlier "enter" on a fruit to have set m_obj2; submitting hides the bubble and
		// blocks input until the next build.
		if(sender==p_iOSConfirmButton){
			string s=m_obj2.name.Substring(0,1);
			if(s=="F"&&eventString=="down"){
				ChangeiOSConfirmButton(false);
				m_duringAnimation=true;
				m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				m_obj2.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text=null;
				StartCoroutine(SubmitAnswer());
			}
		}	
	}
	
	//Actions for the current game
	protected override void MouseActions(GameObject sender, string eventString)
    {
		// No input is handled while a build or an answer animation is running.
		if (m_duringAnimation)
			return;
		base.MouseActions(sender, eventString);
		if (p_blocked)
			return;
		// Redo rebuilds the current test and also hides the confirm button.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
			ChangeiOSConfirmButton (false);
		}
		// Other status bar buttons are left to the base class.
		if (sender.transform.parent == p_statusBar.transform)
			return;
		
        // On tablets a fruit is only submitted through the confirm button; on other devices
        // clicking a fruit submits it at once.
        if (ResourceManager.Instance.isTablet)
        {
			iOSMouseActions(sender,eventString);	
		}
        else
        {
			string s=sender.name.Substring(0,1);
			if(s=="F"){
				// Hovering shows the same preview as the tablet flow.
				if(eventString=="enter"){
					m_obj=sender;
					for(int i=0;i<m_listfruit.Count;i++){
						m_listfruit[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
						m_listfruit[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text=null;
						m_listfruit[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color=new Color32(47,47,47,255);
						m_listfruit[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
						m_listfruit[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=true;
					}
					for(int i=0;i<int.Parse(m_obj.name.Substring(1,m_obj.name.Length-1));i++){
						m_listfruit[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
						m_listfruit[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=true;
					}
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
					m_obj.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text=m_obj.name.Substring(1,m_obj.name.Length-1);
					for(int i=10;i<int.Parse(m_obj.name.Substring(1,m_obj.name.Length-1));i++){
						m_listfruit[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().fontSize=60;
					}
					m_obj.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color=new Color32(47,47,47,255);
					m_obj2=m_obj;
				}
				// A click submits the clicked fruit directly and blocks further input.
				if(eventString=="down"){
					m_obj2=sender;
					m_duringAnimation=true;
					m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
					m_obj2.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text=null;
					StartCoroutine(SubmitAnswer());
				}
				// Leaving a fruit clears every preview and returns all fruits to their resting
				// look.
				if(eventString=="exit"){
					for(int i=0;i<m_listfruit.Count;i++){
						m_listfruit[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
						m_listfruit[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text=null;
						m_listfruit[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color=new Color32(47,47,47,255);
						m_listfruit[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
						m_listfruit[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=true;
					}
				}
			}
		}
	}
	
	//Move fruit scattered around to the specified location
    private IEnumerator MoveFruit(List<GameObject> list, GameObject cube)
    {
		// Makes one copy of the sample per sample fruit, at zero scale and in the resting look,
		// starting at the last sample's position, then stacks them in pairs above the given
		// container as InitTopic does in the box.
		for (int i = 0; i < m_listfruitTopic.Count; i++) {
			GameObject obj = Instantiate(m_listfruitTopic[0].gameObject,m_listfruitTopic[m_listfruitTopic.Count-1].transform.position,Quaternion.identity);
			obj.transform.localScale = new Vector2(0f, 0f);
			obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
			list.Add(obj);
			m_listMovefruit.Add(obj);
		}
		// Short delay so the copies exist before their tweens start.
		yield return new WaitForSeconds(0.1f);
		if (list.Count > 1) {
			for (int i = 0; i < list.Count-1; i += 2) {
				// The extra 1.6 lifts the stack above the container's child 2; the moves take 1 s
				// and the growth 0.6 s.
				iTween.MoveTo(list[i].gameObject, iTween.Hash("x", cube.transform.position.x - m_fruitlength / 2, "y", cube.transform.GetChild(2).transform.position.y + 0.5f + m_fruitlength2 * (i / 2)+1.6f, "time", 1, "easetype", iTween.EaseType.easeInOutExpo));
				iTween.MoveTo(list[i+1].gameObject, iTween.Hash("x", cube.transform.position.x + m_fruitlength / 2, "y", cube.transform.GetChild(2).transform.position.y + 0.5f + m_fruitlength2 * (i / 2)+1.6f, "time", 1, "easetype", iTween.EaseType.easeInOutExpo));
			}
		}
		if (list.Count % 2 != 0) {
			iTween.MoveTo(list[list.Count-1].gameObject, iTween.Hash("x", cube.transform.position.x, "y", cube.transform.GetChild(2).transform.position.y + m_fruitlength2 * list.Count / 2+1.6f, "time", 1, "easetype", iTween.EaseType.easeInOutExpo));
		}  
		for (int i=0; i<list.Count; i++) {
			iTween.ScaleTo(list[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.6f, "easetype", iTween.EaseType.easeInOutExpo));
		}
	}
	
	//submit answer
    private IEnumerator SubmitAnswer()
    {
		// Starts one MoveFruit per used container, 0.5 s apart, then waits until the last one's
		// 0.1 s delay and 1 s move are over before judging; the total wait is 1.1 s plus 1 s for
		// each extra container, for example 4.1 s with four containers.
		if (m_listcubenumber [m_currentTest] == 1) {
			StartCoroutine (MoveFruit (m_listfruitcube, m_listCube [0].gameObject));
			yield return new WaitForSeconds (1.1f);
			StartCoroutine (Movefruit1 ());

		} 
		else if (m_listcubenumber [m_currentTest] == 2) {
			StartCoroutine (MoveFruit (m_listfruitcube, m_listCube [0].gameObject));
			yield return new WaitForSeconds (0.5f);
			StartCoroutine (MoveFruit (m_listfruitcube1, m_listCube [1].gameObject));
			yield return new WaitForSeconds (1.6f);
			StartCoroutine (Movefruit1 ());
		} 
		else if (m_listcubenumber [m_currentTest] == 3) {
			StartCoroutine (MoveFruit (m_listfruitcube, m_listCube [0].gameObject));
			yield return new WaitForSeconds (0.5f);
			StartCoroutine (MoveFruit (m_listfruitcube1, m_listCube [1].gameObject));
			yield return new WaitForSeconds (0.5f);
			StartCoroutine (MoveFruit (m_listfruitcube2, m_listCube [2].gameObject));
			yield return new WaitForSeconds (2.1f);
			StartCoroutine (Movefruit1 ());
		} 
		else if (m_listcubenumber [m_currentTest] == 4) {
			StartCoroutine (MoveFruit (m_listfruitcube, m_listCube [0].gameObject));
			yield return new WaitForSeconds (0.5f);
			StartCoroutine (MoveFruit (m_listfruitcube1, m_listCube [1].gameObject));
			yield return new WaitForSeconds (0.5f);
			StartCoroutine (MoveFruit (m_listfruitcube2, m_listCube [2].gameObject));
			yield return new WaitForSeconds (0.5f);
			StartCoroutine (MoveFruit (m_listfruitcube3, m_listCube [3].gameObject));
			yield return new WaitForSeconds (2.6f);
			StartCoroutine (Movefruit1 ());
		}
	}
	
	//Store the fruit that will be back in its original position after the fruit sent back to the original position
    private IEnumerator Movefruit1()
    {
		// Correct answer: the first n pickable fruits fly onto the copies, and after 1.1 s the
		// copies take the filled look while the originals shrink to nothing, so the copies appear
		// to be the player's fruits.
		if (int.Parse(m_obj2.name.Substring (1, m_obj2.name.Length - 1)) == m_listMovefruit.Count) {
			for (int i = 0; i < m_listMovefruit.Count; i++) {
				iTween.MoveTo(m_listfruit[i].gameObject, iTween.Hash("x", m_listMovefruit[i].transform.position.x, "y", m_listMovefruit[i].transform.position.y, "time", 1, "easetype", iTween.EaseType.easeInOutExpo));
			}
			yield return new WaitForSeconds (1.1f);
			for (int i = 0; i < m_listMovefruit.Count; i++) {
				m_listMovefruit[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
				m_listMovefruit[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
				m_listfruit[i].transform.localScale = new Vector2(0f, 0f);
			}
			// All four containers are passed; an empty copy list only swaps that cube's sprites.
			StartCoroutine (Movefruit2 (m_listfruitcube, m_listCube [0].gameObject));
			StartCoroutine (Movefruit2 (m_listfruitcube1, m_listCube [1].gameObject));
            StartCoroutine(Movefruit2(m_listfruitcube2, m_listCube[2].gameObject));
            StartCoroutine(Movefruit2(m_listfruitcube3, m_listCube[3].gameObject));
			yield return new WaitForSeconds (0.9f);
			// After the fill animation the containers slide to x = 10, and the test passes 2 s
			// later.
			for (int i = 0; i < m_listCube.Count; i++)
				iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("x", 10, "speed", 3, "easetype", iTween.EaseType.easeInOutExpo));
			yield return new WaitForSeconds (2f);
			PassTrouble ();
		} 
        // Too few: only the first n copies receive a fruit.
        if (int.Parse(m_obj2.name.Substring (1, m_obj2.name.Length - 1)) < m_listMovefruit.Count) {
			for (int i = 0; i < int.Parse(m_obj2.name.Substring (1, m_obj2.name.Length - 1)); i++)
            {
				iTween.MoveTo(m_listfruit[i].gameObject, iTween.Hash("x", m_listMovefruit[i].transform.position.x, "y", m_listMovefruit[i].transform.position.y, "time", 1, "easetype", iTween.EaseType.easeInOutExpo));
			}
			yield return new WaitForSeconds (1.1f);
			// n divided by the per-container count is the number of containers completely filled,
			// and only those are absorbed; for 3 per container with 2 containers and n = 5, 5 / 3
			// = 1 fills container 0 and leaves 2 fruits on container 1's copies. Since n is below
			// the total and there are at most four containers, the quotient is at most 3.
			switch (int.Parse(m_obj2.name.Substring (1, m_obj2.name.Length - 1)) / m_listfruitTopic.Count) {
			case 0:
					break;
			case 1:
					for (int i = 0; i<m_listfruitcube.Count; i++)
                    {
						m_listfruitcube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
						m_listfruitcube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
					    m_listfruit[i].transform.localScale=new Vector2(0f,0f);
					}
					StartCoroutine (Movefruit2 (m_listfruitcube, m_listCube [0].gameObject));
					break;
			case 2:
					for (int i = 0; i < m_listfruitcube.Count; i++) {
						m_listfruitcube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
						m_listfruitcube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
						m_listfruitcube1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
						m_listfruitcube1[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
					}
					for (int i = 0; i < m_listfruitcube.Count*2; i++) {
						m_listfruit[i].transform.localScale=new Vector2(0f,0f);
					}
					StartCoroutine (Movefruit2 (m_listfruitcube, m_listCube [0].gameObject));
					StartCoroutine (Movefruit2 (m_listfruitcube1, m_listCube [1].gameObject));
					break;
			case 3:
					for (int i = 0; i < m_listfruitcube.Count; i++) {
						m_listfruitcube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
						m_listfruitcube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
						m_listfruitcube1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
						m_listfruitcube1[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
						m_listfruitcube2[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
						m_listfruitcube2[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
					}
					for (int i = 0; i < m_listfruitcube.Count*3; i++) {
						m_listfruit[i].transform.localScale=new Vector2(0f,0f);
					}
					StartCoroutine (Movefruit2 (m_listfruitcube, m_listCube [0].gameObject));
					StartCoroutine (Movefruit2 (m_listfruitcube1, m_listCube [1].gameObject));
					StartCoroutine (Movefruit2 (m_listfruitcube2, m_listCube [2].gameObject));
					break;
			}
			yield return new WaitForSeconds (0.9f);
			Failing ();
		}
		// Too many: every copy gets a fruit, and the extra fruits line up to the right of the last
		// used container.
		if (int.Parse (m_obj2.name.Substring(1, m_obj2.name.Length - 1)) > m_listMovefruit.Count) {
			for (int i = 0; i < m_listMovefruit.Count; i++) {
				iTween.MoveTo(m_listfruit[i].gameObject, iTween.Hash("x", m_listMovefruit[i].transform.position.x, "y", m_listMovefruit[i].transform.position.y, "time", 1, "easetype", iTween.EaseType.easeInOutExpo));
			}
			for (int i = m_listMovefruit.Count; i < int.Parse(m_obj2.name.Substring(1, m_obj2.name.Length - 1)); i++) {
				// Extras start 2 units right of that container, one width apart; with 6 copies, n
				// = 8 and the last container at x = -1, they land at x = 1 and x = 1 + width.
				iTween.MoveTo(m_listfruit[i].gameObject, iTween.Hash("x", m_listCube[m_listcubenumber[m_currentTest]-1].transform.position.x+2+m_fruitlength*(i-m_listMovefruit.Count), "y", m_listCube[m_listcubenumber[m_currentTest]-1].transform.position.y+0.5f, "time", 1, "easetype", iTween.EaseType.easeInOutExpo));
			}
			yield return new WaitForSeconds (1.1f);
			for (int i = 0; i < m_listMovefruit.Count; i++) {
				m_listMovefruit[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
				m_listMovefruit[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
				m_listfruit[i].transform.localScale = new Vector2(0f, 0f);
			}
			StartCoroutine (Movefruit2 (m_listfruitcube, m_listCube [0].gameObject));
			StartCoroutine (Movefruit2 (m_listfruitcube1, m_listCube [1].gameObject));
			StartCoroutine (Movefruit2 (m_listfruitcube2, m_listCube [2].gameObject));
			StartCoroutine (Movefruit2 (m_listfruitcube3, m_listCube [3].gameObject));
			yield return new WaitForSeconds (0.9f);
			Failing ();
		}
		
	}
	
	//Fruit will automatically enter the container, the conclusion of this issue
    private IEnumerator Movefruit2(List<GameObject> list, GameObject cube)
    {
		// Turns each copy to the filled look, then moves and shrinks it into the container's child
		// 3 over 0.5 s.
		for (int i = 0; i < list.Count; i++) {
			list[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
			list[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
			iTween.MoveTo(list[i].gameObject,iTween.Hash("x",cube.transform.GetChild(3).transform.position.x,"y",cube.transform.GetChild(3).transform.position.y,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
			iTween.ScaleTo(list[i].gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
		}
		// The container sprite steps from child 0 to child 2 to child 1 while the fruits shrink,
		// which reads as a two-frame closing.
		yield return new WaitForSeconds (0.4f);
		cube.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=true;
		cube.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
		yield return new WaitForSeconds (0.2f);
		cube.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
		cube.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
	}
	
	//Determine end the game
    private void PassTrouble()
    {
		// Input stays blocked after a pass until the next build.
		m_duringAnimation=true;
		m_currentTestIsCorrect=true;
		Finish();
	}
	
	//End the game
    private void Failing()
    {
		m_duringAnimation=true;
		// Moves the middle beacon to 1 unit left of the first container, for example x = -5 when
		// that container is at -4.
		p_beaconMiddle.transform.position=new Vector2(m_listCube[0].transform.position.x-1f,0f);
		m_currentTestIsCorrect = false;
		Finish();
	}
	
	//Initialize font
	private void InitAllfont()
	{
		// Changes the loaded text prefab itself; Start calls this after BuildSectionUI, so it
		// affects text objects instantiated later, such as those in NewTest's rebuilds.
		m_textPrefabs.GetComponent<TextMesh>().font=ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material=ResourceManager.Instance.defaultChineseFont.material;
	}
	
	//Enter the next question
    protected override void NewTest()
    {
		// Destroys everything the previous build spawned and empties the lists, so that indexing
		// from 0 in the rebuild sees only new objects.
		DesstroyList(m_listCube);
		DesstroyList(m_listfruit);
		DesstroyList(m_listText);
		DesstroyList(m_listfruitTopic);
		DesstroyList(m_listfruitcube);
		DesstroyList(m_listfruitcube1);
		DesstroyList(m_listfruitcube2);
		DesstroyList(m_listfruitcube3);
		DesstroyList(m_listMovefruit);
		Destroy(m_bj);
		Destroy(m_fruit);
		Destroy(m_box);
		Destroy(m_cube);
		Destroy(m_text);
		m_fruitlength = 0;
		m_fruitlength2 = 0;
		// BuildSectionUI sets the flag again while it builds.
		m_duringAnimation = false;
		
		// Uses the current m_currentTest, which is already advanced after a pass and unchanged
		// after a failure.
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}
	
	//DesstroyList
	private void DesstroyList(List<GameObject> list)
    {
		// Clear is needed because the same lists are filled again on each rebuild.
		for(int i=0;i<list.Count;i++){
			Destroy(list[i]);
		}
		list.Clear();
	}
	
	// Update the player's level status on a wrong answer
	private void UpdatePlayerOnFailure()
    {
		base.UpdatePlayerOnFailure ();
	}
	
	private void StartAnimation()
    {
	}

	// Finish our current test
	// Update the player's status and the visual status bar when done
	private void Finish()
    {
		// Success advances to the next test before reporting, while failure keeps the same test
		// for the next build.
		if (m_currentTestIsCorrect)
        {				
			m_currentTest++;	
			// Progress fraction after the increment, for example 3 / 6 = 0.5 after the third
			// correct test.
			float percentage = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();	
			UpdateStatusBarOnSuccess (percentage);
		}
        else{
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	// Wait for the player to finish their failure animation
	// before moving onto the next question
    private IEnumerator WaitOnFailure()
    {
		yield return new WaitForSeconds(1f);	
		OnTestFinished ();
	}
}
