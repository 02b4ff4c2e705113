/*
 * Runs a counting exercise: a row of nine selectable half-circle pieces sits above a bordered row
 * of slots, and the player picks how many pieces to move into the slots or picks the zero piece
 * instead. Start loads the prefabs, draws six target counts and builds the scene for the current
 * test. Hovering previews a pick with a number label and highlights, and a click commits it; on
 * tablets a hover followed by the confirm button commits it. The committed pick is compared with
 * the slot count and tweened into place, then Pass or PassN1 runs through Invoke and Finish
 * reports success or failure. m_duringAnimation blocks input from the commit until NewTest
 * rebuilds the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HowToPlayFillHalfCirclesManager : SectionManager 
{

	/// <summary>
	/// Scene instances for the current test; m_black and m_text together form the floating number
	/// label, and m_black0 is the piece that stands for a pick of zero.
	/// </summary>
	GameObject m_back;
	GameObject m_border;
	GameObject m_whiteC;
	GameObject m_black0;
	GameObject m_black;
	GameObject m_blueC;
	GameObject m_text;
	/// <summary>
	/// m_obj is the object last entered by the pointer; m_obj2 is the last previewed or clicked
	/// piece, the one a commit acts on.
	/// </summary>
	GameObject m_obj;
	GameObject m_obj2;    
	
    /// <summary>
    /// Filled by LoadAssetBundle; they must be loaded before InitAllfont and BuildSectionUI use
    /// them.
    /// </summary>
    GameObject m_backPrefabs;
    GameObject m_borderPrefabs;
    GameObject m_whiteCPrefabs;
	GameObject m_black0Prefabs;
	GameObject m_blackPrefabs;
	GameObject m_blueCPrefabs;
	GameObject m_textPrefabs;
	
	/// <summary>
	/// m_listwhiteC holds the current test's slots and m_listblueC the nine selectable pieces in
	/// index order. m_listwhiteCY receives pieces taken from m_listblueC on a commit, so the two
	/// piece lists share objects.
	/// </summary>
	List<GameObject> m_listwhiteC = new List<GameObject>();
	List<GameObject> m_listblueC = new List<GameObject>();
	List<GameObject> m_listwhiteCY = new List<GameObject>();
	
	/// <summary>
	/// Target slot count per test; m_listCurText maps each test number to its entry and is filled
	/// as 0, 1, 2, ..., so test n uses entry n.
	/// </summary>
	List<int> m_listCurText = new List<int>();
	List<int> m_listblueCCount = new List<int>();
	
	int m_currentTest;
	/// <summary>
	/// m_aa is scratch space for the random draw and for the label number, and m_bb is only reset.
	/// m_blueCCount keeps the previous draw so repeats can be rejected.
	/// </summary>
	int m_maxTest = 6;
	bool m_currentTestIsCorrect;
	int m_currentLevel;
	/// <summary>
	/// Set when a commit starts its animation; MouseActions ignores all input while it is true, and
	/// only NewTest clears it.
	/// </summary>
	bool m_duringAnimation;
	int m_aa = 100;
	int m_bb = 100;
	int m_blueCCount; 
	
	void Start()
	{
		// Order matters: InitAllfont edits the text prefab that LoadAssetBundle loads, and
		// BuildSectionUI reads the counts drawn by InitGameVariables.
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	void Update()
	{
		
	}
	
	protected override void LoadAssetBundle()
	{
		m_backPrefabs = p_assetBundle.LoadAsset<GameObject>("back2");
		m_borderPrefabs = p_assetBundle.LoadAsset<GameObject>("5");
		m_whiteCPrefabs = p_assetBundle.LoadAsset<GameObject>("2");
		m_black0Prefabs = p_assetBundle.LoadAsset<GameObject>("0");
		m_blackPrefabs = p_assetBundle.LoadAsset<GameObject>("black1");
		m_blueCPrefabs = p_assetBundle.LoadAsset<GameObject>("1");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("text");
	}
    
    protected override void InitGameVariables()
    {
		m_currentLevel = GameController.Instance.currentLevel;
		p_player.transform.position = new Vector2(-3.72f,7.99f);
		
		// One slot count per test comes from Random.Range(0, 9), that is 0 to 8, redrawn while it
		// equals the previous test's count. Because m_blueCCount starts at 0 the first test never
		// asks for zero; draws of 3, 3, 5 give counts 3 then 5.
		for(int i = 0; i < m_maxTest; i++)
		{
			do
			{
				m_aa = Random.Range(0, 9);
			}
			while(m_blueCCount == m_aa);
			m_blueCCount = m_aa;
			m_listblueCCount.Add(m_blueCCount);
			m_listCurText.Add(i);
		}			    	
	}
    
    protected override void BuildSectionUI()
    {		
		// The player is placed again here because NewTest rebuilds through this method after Pass
		// or PassN1 has moved it.
		p_beaconLeft.transform.position = new Vector2(-12, 0);
		p_player.transform.position = new Vector2(-3.72f,7.99f);
		p_beaconRight.transform.position = new Vector2(10, 0);
			
		// The label parts start off-screen at (100, 100) until a hover moves them into view.
		m_back = Instantiate(m_backPrefabs, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
		m_border = Instantiate(m_borderPrefabs, new Vector2(m_back.transform.position.x, m_back.transform.position.y - 2) , Quaternion.Euler(0, 0, 0));
		m_black0 = Instantiate(m_black0Prefabs, new Vector2(100, 100) , Quaternion.Euler(0, 0, 0));
		m_black = Instantiate(m_blackPrefabs, new Vector2(100, 100) , Quaternion.Euler(0, 0, 0));
		m_text = Instantiate(m_textPrefabs, new Vector2(100, 100) , Quaternion.Euler(0, 0, 0));		

		// Instantiated names are the prefab name plus Unity's "(Clone)" suffix plus the index,
		// e.g. "1(Clone)3", so name character 8 is the piece index and character 0 tells row
		// pieces, the zero piece and slots apart. This holds only for single-digit indices.
		InItGraph(m_blueC, 9, m_listblueC, m_blueCPrefabs);
		
		for(int i = 0; i < m_listblueC.Count; i++)
		{
			// Pieces are 1.5 units apart from x = -6, so piece 8 sits at x = 6.
			m_listblueC[i].transform.position = new Vector2(-6 + i * 1.5f, 2.52f);
		}
		
		// The zero piece sits one unit left of piece 0, at x = -7.
		m_black0.transform.position = new Vector2(m_listblueC[0].transform.position.x - 1, m_listblueC[0].transform.position.y);
		
		// The slot count comes from the current test's drawn entry, so a redo rebuilds the same
		// count.
		InItGraph(m_whiteC, (m_listblueCCount[m_listCurText[m_currentTest]]), m_listwhiteC, m_whiteCPrefabs);
		for(int i = 0; i < m_listwhiteC.Count; i++)
		{
			// Slots are one unit apart starting 3.55 left of the border's centre and 0.73 above
			// it.
			m_listwhiteC[i].transform.position = new Vector2(m_border.transform.position.x - 3.55f + i,
				m_border.transform.position.y + 0.73f);
		
			// Consecutive slots alternate between normal and x-mirrored scale; EstectionC copies
			// this scale onto the pieces it moves into each slot.
			if(i % 2 == 0)
			{                    
				m_listwhiteC[i].transform.localScale = new Vector3(1, 1, 1);
			}
		
			else if(i % 2 == 1)
			{                   
				m_listwhiteC[i].transform.localScale = new Vector3(-1, 1, 1);
			}
		}
	}
	
	/// <summary>
	/// Creates a instances of objPrefab, appends each to list and suffixes its name with its index.
	/// obj is only a local variable here, so the field passed in stays unassigned.
	/// </summary>
	void InItGraph(GameObject obj, int a, List<GameObject> list, GameObject objPrefab)
	{
		for(int i = 0; i < a; i++)
		{
			obj = Instantiate(objPrefab);
			obj.name = obj.name + i;
			list.Add(obj);
		}
	}
	
	void RedoCurrentTest()
	{
		// Clears the result flag and rebuilds the scene for the same m_currentTest, since NewTest
		// does not advance it.
		m_currentTestIsCorrect = false;
		NewTest();      
	}
    
    /// <summary>
    /// Tablet input: an "enter" on a piece previews it and shows the confirm button, and a "down"
    /// on the confirm button commits whatever m_obj2 last previewed, so every commit needs an
    /// earlier enter.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {       
        if(sender != p_iOSConfirmButton)
        {
            m_obj = sender;
        }
        
        // Character 0 of the name classifies the sender: "1" for row pieces, "0" for the zero
        // piece.
        string a = sender.name.Substring(0, 1);
        
        if(a == "1" || a == "0")
        {
            if(eventString == "enter")
            {
                m_obj = sender;
                
                ChangeiOSConfirmButton(true);
                // Clears every highlight first so only the current preview remains.
                for(int i = 0; i < m_listblueC.Count; i++)
				{
				    m_listblueC[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
            
                // The zero piece shows "0" and lights only its own child sprite.
                if(a == "0")
			    {
                    m_text.GetComponent<TextMesh>().text = 0 + string.Empty;
                    m_black.transform.position = new Vector2(m_obj.transform.position.x,
                        m_obj.transform.position.y + 0.88f);
                    
                    m_text.transform.position = new Vector2(m_black.transform.position.x - 0.2f,
                        m_black.transform.position.y + 0.45f);
                    
                    m_black.GetComponent<SpriteRenderer>().enabled = true;
                    m_text.GetComponent<MeshRenderer>().enabled = true;                
                    
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                }
                
                else
                {       
                    m_black0.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    // The label shows index + 1, the number of pieces from 0 up to the hovered
                    // one; hovering "1(Clone)4" shows 5 and the loop below highlights pieces 0 to
                    // 4.
                    m_aa = int.Parse(m_obj.name.Substring(8, 1)) + 1;
                    m_text.GetComponent<TextMesh>().text = m_aa + string.Empty;
                
                    m_black.transform.position = new Vector2(m_obj.transform.position.x,
                        m_obj.transform.position.y + 0.88f);
                    
                    m_text.transform.position = new Vector2(m_black.transform.position.x - 0.2f,
                        m_black.transform.position.y + 0.45f);
                    
                    m_black.GetComponent<SpriteRenderer>().enabled = true;
                    m_text.GetComponent<MeshRenderer>().enabled = true;
                
                    for(int i = 0; i < m_listblueC.Count; i++)
				    {
                        if(int.Parse(m_listblueC[i].name.Substring(8, 1)) <= 
                            int.Parse(m_obj.name.Substring(8, 1)))
                        {
                            m_listblueC[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        }
				    }
                }
                
                m_obj2 = m_obj;
            }
        }
        
        else if(sender == p_iOSConfirmButton)
        {
            if(eventString == "down")
            {   
                // Hides the confirm button and label so neither stays visible during the commit
                // animation.
                ChangeiOSConfirmButton(false);
                m_black.GetComponent<SpriteRenderer>().enabled = false;
                m_text.GetComponent<MeshRenderer>().enabled = false;
                
                a = m_obj2.name.Substring(0, 1);
                
                if(a == "1")  
                {
                    GraphTransferC();
                    EstectionC();
                }
                
                else
                {
                    // Picking zero hides the row and the zero piece and removes their colliders,
                    // then passes only when the test has no slots.
                    m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		
				    for(int i = 0; i < m_listblueC.Count; i++)
                    {
                        m_listblueC[i].gameObject.GetComponent<SpriteRenderer>().enabled = false;
			            m_listblueC[i].gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    }
			    
			        m_black0.GetComponent<SpriteRenderer>().enabled = false;
			        m_black0.GetComponent<BoxCollider2D>().enabled = false;
                    
                    if(m_listwhiteC.Count == 0)
				    {
					    Pass();
				    }
				    
				    else
				    {
					    C0();
				    }
                }
            }
        }
    }
	
	protected override void MouseActions(GameObject sender, string eventString)
	{
		//判断是否在动画中
		if(m_duringAnimation)
		{
			return;
		}
		
		// p_blocked is read only after the base handler has run.
		base.MouseActions(sender, eventString);
		
		if( p_blocked )
		{
			return;
		}
		
		// Redo rebuilds the test and hides the confirm button, then continues through the checks
		// below.
		if((sender == p_redo) && (eventString == "down"))
		{
			RedoCurrentTest();
            ChangeiOSConfirmButton(false);
		}
		
		//状态栏点击，取消
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		// Tablets use the preview-then-confirm flow; other platforms commit on a direct click.
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		
		else
		{
            string a = sender.name.Substring(0, 1);
            
            //鼠标进入“1”对象
            if(a == "1" || a == "0")
		    {
			    if(eventString == "enter")
			    {
				    m_obj = sender;
				    for(int i = 0; i < m_listblueC.Count; i++)
				    {
				        m_listblueC[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				    }
			    
			        if(a == "0")
			        {
				        m_text.GetComponent<TextMesh>().text = 0 + string.Empty;
				        m_black.transform.position = new Vector2(m_obj.transform.position.x,
					        m_obj.transform.position.y + 0.88f);
				    
				        m_text.transform.position = new Vector2(m_black.transform.position.x - 0.2f,
					        m_black.transform.position.y + 0.45f);
				    
				        m_black.GetComponent<SpriteRenderer>().enabled = true;
				        m_text.GetComponent<MeshRenderer>().enabled = true;
				    
				        m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			        }
			    
			        else
			        {
					    m_black0.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					    m_aa = int.Parse(m_obj.name.Substring(8, 1)) + 1;
					    m_text.GetComponent<TextMesh>().text = m_aa + string.Empty;
					
					    m_black.transform.position = new Vector2(m_obj.transform.position.x,
						    m_obj.transform.position.y + 0.88f);
					    
					    m_text.transform.position = new Vector2(m_black.transform.position.x - 0.2f,
						    m_black.transform.position.y + 0.45f);
					    
					    m_black.GetComponent<SpriteRenderer>().enabled = true;
					    m_text.GetComponent<MeshRenderer>().enabled = true;
					
					    for(int i = 0; i < m_listblueC.Count; i++)
					    {
					        if(int.Parse(m_listblueC[i].name.Substring(8, 1)) <= 
						        int.Parse(m_obj.name.Substring(8, 1)))
						    {
						        m_listblueC[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						    }
					    }
			        }
			        
			        m_obj2 = m_obj;
			    }
		    }
		
		    //鼠标点击
		    if(eventString == "down" && (a == "1" || a == "0"))
		    {
		        // A click commits the sender itself, even without a preceding enter.
		        m_obj2 = sender;
			    m_black.GetComponent<SpriteRenderer>().enabled = false;
		        m_text.GetComponent<MeshRenderer>().enabled = false;
		    
			    if(a == "1")
			    {
				    GraphTransferC();
				    EstectionC();
			    }
		    
			    else
			    {
				    // Same zero-pick handling as the tablet confirm path.
				    m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				
				    for(int i = 0; i < m_listblueC.Count; i++)
				    {
                        m_listblueC[i].gameObject.GetComponent<SpriteRenderer>().enabled = false;
					    m_listblueC[i].gameObject.GetComponent<BoxCollider2D>().enabled = false;
				    }
				    
				    m_black0.GetComponent<SpriteRenderer>().enabled = false;
				    m_black0.GetComponent<BoxCollider2D>().enabled = false;
				
				    if(m_listwhiteC.Count == 0)
				    {
					    Pass();
				    }
				    
				    else
				    {
					    C0();
				    }
			    }
		    }
		
		    //鼠标退出对象
		    if(eventString == "exit")
		    {
			    m_black.GetComponent<SpriteRenderer>().enabled = false;
			    m_text.GetComponent<MeshRenderer>().enabled = false;
			
			    // m_obj2 is set by an earlier "enter" event and may be missing before one.
			    if(m_obj2 != null)
			    {
			        m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			    }
			
			    // Restores the row: pieces that are still clickable show their base sprite, while
			    // pieces whose collider is disabled show only their child sprite.
			    for(int i = 0; i < m_listblueC.Count; i++)
			    {
				    if(m_listblueC[i].GetComponent<BoxCollider2D>().enabled)
				    {
					    m_listblueC[i].GetComponent<SpriteRenderer>().enabled = true;
					    m_listblueC[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				    }
				
				    else
				    { 
					    m_listblueC[i].GetComponent<SpriteRenderer>().enabled = false;
					    m_listblueC[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				    }
			    }
		    }
		
		    StartAnimation();
        }
	}
	
	void GraphTransferC()
	{
		// Hides the zero piece, then moves every piece whose index is at or below the committed
		// one into m_listwhiteCY in index order, so committing piece 3 takes pieces 0 to 3.
		m_black0.GetComponent<SpriteRenderer>().enabled = false;
		m_black0.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		m_black0.GetComponent<BoxCollider2D>().enabled = false;
		
		for(int i = 0; i < m_listblueC.Count; i++)
		{
			if(int.Parse(m_listblueC[i].name.Substring(8, 1)) <= 
				int.Parse(m_obj2.name.Substring(8, 1)))
			{
				m_listblueC[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				
				m_listwhiteCY.Add(m_listblueC[i].gameObject);
			}
		}
		
		// Every row piece loses its sprite and collider, so no further pick is possible in this
		// test.
		for(int i = 0; i < m_listblueC.Count; i++)
		{
			m_listblueC[i].GetComponent<SpriteRenderer>().enabled = false;
			m_listblueC[i].GetComponent<BoxCollider2D>().enabled = false;
		}
	}
	
	/// <summary>
	/// Compares the picked count with the slot count and takes one of three branches; input stays
	/// blocked from here on.
	/// </summary>
	void EstectionC()
	{    
		m_duringAnimation = true;
		
		// Exact match: each picked piece tweens over one second to slot i and takes that slot's
		// scale, and Pass runs 1.5 seconds later, after the tweens have finished.
		if(m_listwhiteCY.Count == m_listwhiteC.Count)
		{
			for(int i = 0; i < m_listwhiteC.Count; i++)
			{
                //坐标
                iTween.MoveTo(m_listwhiteCY[i].gameObject, iTween.Hash("x", m_listwhiteC[i].transform.position.x, 
                    "y", m_listwhiteC[i].transform.position.y, "time", 1,
                    "easetype", iTween.EaseType.easeOutElastic));
				
				//对称
                iTween.ScaleTo(m_listwhiteCY[i].gameObject, iTween.Hash("x", m_listwhiteC[i].transform.localScale.x, 
                    "time", 1));
			}
		
            Invoke("Pass", 1.5f);
		}
        
        // Too few: the picked pieces fill the first slots, and Falling drops the unfilled ones
        // after 1.5 seconds.
        if(m_listwhiteCY.Count < m_listwhiteC.Count)
		{
			for(int i = 0; i < m_listwhiteCY.Count; i++)
			{
			    //坐标
                iTween.MoveTo(m_listwhiteCY[i].gameObject, iTween.Hash("x", m_listwhiteC[i].transform.position.x, 
                    "y", m_listwhiteC[i].transform.position.y, "time", 1,
                    "easetype", iTween.EaseType.easeOutElastic));
				
				//对称
                iTween.ScaleTo(m_listwhiteCY[i].gameObject, iTween.Hash("x", m_listwhiteC[i].transform.localScale.x, 
                    "time", 1));
			}
            
            Invoke("Falling", 1.5f);
		}
        
		// Too many: the extras drop 3.18 units (2.85 + 0.33) below the slots and show child 1
		// instead of child 0, and the middle beacon marks the first extra. For example, 5 picks
		// for 3 slots fill slots 0 to 2 and drop pieces 3 and 4.
		if(m_listwhiteCY.Count > m_listwhiteC.Count)
		{	
            if(m_listwhiteC.Count > 0)
            {               
                for(int i = 0; i < m_listwhiteC.Count; i++)
			    {
                    //坐标
                    iTween.MoveTo(m_listwhiteCY[i].gameObject, iTween.Hash("x", m_listwhiteC[i].transform.position.x, 
                        "y", m_listwhiteC[i].transform.position.y, "time", 1,
                        "easetype", iTween.EaseType.easeOutElastic));
					
					//对称
                    iTween.ScaleTo(m_listwhiteCY[i].gameObject, iTween.Hash("x", m_listwhiteC[i].transform.localScale.x, 
                        "time", 1));
			    }
			    
			    for(int i = 0; i < m_listwhiteCY.Count - m_listwhiteC.Count; i++)
			    {
				    iTween.MoveTo(m_listwhiteCY[i + m_listwhiteC.Count].gameObject, iTween.Hash("y",
                        m_listwhiteC[0].transform.position.y - 2.85f - 0.33f, "easetype", iTween.EaseType.easeOutElastic)); 
					 
					m_listwhiteCY[i + m_listwhiteC.Count].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;	
					m_listwhiteCY[i + m_listwhiteC.Count].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;	
			    }
			    
			    p_beaconMiddle.transform.position = new Vector2(m_listwhiteCY[m_listwhiteC.Count].transform.position.x, 0);
			
			    Invoke("PassN1", 1.5f);
            }
			
            else
            {   
                // With no slots, every picked piece drops to y = -4.45 and the beacon marks the
                // first one.
                for(int i = 0; i < m_listwhiteCY.Count; i++)
			    {
                    iTween.MoveTo(m_listwhiteCY[i].gameObject, iTween.Hash("y", - 4.45f, "easetype",
                        iTween.EaseType.easeOutElastic));
					m_listwhiteCY[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					m_listwhiteCY[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			    }
			    
				p_beaconMiddle.transform.position = new Vector2(m_listwhiteCY[0].transform.position.x, 0);			    
				
				Invoke("PassN1", 1.5f);
            }
		}
    }
    
    /// <summary>
    /// Reached when the zero piece is picked for a nonzero count: every slot drops 3.18 units with
    /// its child shown and its sprite hidden, and the result is a failure. The index adds
    /// m_listwhiteCY.Count and relies on that list being empty, since no piece was transferred.
    /// </summary>
    void C0()
    {
        m_duringAnimation = true;         
               
        for(int i = 0; i < m_listwhiteC.Count; i++)
		{
            m_listwhiteC[i + m_listwhiteCY.Count].gameObject.transform.GetChild(0).gameObject.SetActive(true);
			m_listwhiteC[i + m_listwhiteCY.Count].gameObject.GetComponent<SpriteRenderer>().enabled = false;
			iTween.MoveTo(m_listwhiteC[i].gameObject, iTween.Hash("y", m_listwhiteC[i].transform.position.y - 
                2.85f - 0.33f, "time", 1, "easetype", iTween.EaseType.easeOutElastic));
		}
		       
        p_beaconMiddle.transform.position = new Vector2(m_listwhiteC[0].transform.position.x, 0);
        
        Invoke("PassN1", 1.5f);
    }
    
    /// <summary>
    /// Drops only the slots past the filled ones, from index m_listwhiteCY.Count on; with 5 slots
    /// and 3 picked, slots 3 and 4 drop and the beacon marks slot 3.
    /// </summary>
    void Falling()
    {
        for(int i = 0; i < m_listwhiteC.Count - m_listwhiteCY.Count; i++)
		{
            m_listwhiteC[i + m_listwhiteCY.Count].gameObject.transform.GetChild(0).gameObject.SetActive(true);
			m_listwhiteC[i + m_listwhiteCY.Count].gameObject.GetComponent<SpriteRenderer>().enabled = false;
			iTween.MoveTo(m_listwhiteC[i + m_listwhiteCY.Count].gameObject, iTween.Hash("y", 
                m_listwhiteC[i + m_listwhiteCY.Count].transform.position.y - 2.85f - 0.33f, "time", 1, "easetype", 
                iTween.EaseType.easeOutElastic));
		}
        
        p_beaconMiddle.transform.position = new Vector2(m_listwhiteC[m_listwhiteCY.Count].transform.position.x, 0);
        
        Invoke("PassN1", 1.5f);
    }
    
    /// <summary>
    /// Pass and PassN1 differ only in the result flag that Finish reads; both keep input blocked
    /// and move the player.
    /// </summary>
    void Pass()
    {
        m_duringAnimation = true;     
		m_currentTestIsCorrect = true; 
        
        p_player.transform.position = new Vector2(-8f,-3.7f);
		Finish();
    }
    
    void PassN1()
    {
        m_duringAnimation = true;     
		m_currentTestIsCorrect = false; 
        
        p_player.transform.position = new Vector2(-8f,-3.7f);
		Finish();
    }

	/// <summary>
	/// Sets the font on the prefab itself so every label instantiated from it inherits it; the
	/// material is swapped too so the glyphs draw from that font's texture.
	/// </summary>
	void InitAllfont()
	{
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	
	/// <summary>
	/// Tears down every scene object and list before BuildSectionUI recreates them for
	/// m_currentTest; clearing m_duringAnimation here re-enables input.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_back);
		Destroy(m_border);
		Destroy(m_black0);
		Destroy(m_black);
		Destroy(m_text);
		
		DesstroyList(m_listwhiteC);
		DesstroyList(m_listblueC);
		DesstroyList(m_listwhiteCY);
        
        // These resets leave the counts already drawn into m_listblueCCount unchanged.
        m_blueCCount = 0;
        m_aa = 100;
        m_bb = 100;
        
        m_duringAnimation = false;
		BuildSectionUI();
        ChangeiOSConfirmButton(false);
	}
	
	/// <summary>
	/// Destroys each object and then clears the list, so the next build starts from an empty list
	/// with no stale references.
	/// </summary>
	void DesstroyList(List<GameObject> list)
	{
		for(int i = 0; i < list.Count; i++)
		{
			Destroy(list[i]);
		}
		list.Clear();
	}
	
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	void StartAnimation()
	{
		
	}
	
	void Finish()
	{
		// Only success advances m_currentTest; a failure leaves it unchanged.
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
		
			// Progress is tests passed over six, e.g. 2 / 6 ≈ 0.33 after the second pass.
			float progress = (float) m_currentTest / (float) m_maxTest;
		
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Coroutine that waits one second of scaled time, then calls OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		
		OnTestFinished();
	}
}
