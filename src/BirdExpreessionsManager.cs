/*
 * Runs a counting exercise in which a row of bird sprites acts out an addition or subtraction
 * problem whose terms are shown as digit sprites above the row. newPuzzle picks the numbers and
 * createScene lays out the birds and the first term. MouseActions routes each bird click to
 * MouseDown, which reads clicks to tell the first count from a later change, then sends a digit
 * group flying toward the matching term for moveNum and judge to check. Correct steps chain
 * through goOn and goOn1 to the next term and finally createButton; the answer picked on that pad
 * goes through moveEnd to Finish. While a chain runs, m_duringAnimation holds back all input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Level 0 poses a two-term problem on 10 birds; other levels pose three terms on 20 birds, with
/// level 1 always adding, level 2 always subtracting and level 3 picking either.
/// </summary>
public class BirdExpreessionsManager : SectionManager
{
    /// <summary>
    /// Prefab templates filled by LoadAssetBundle; LoadFont edits the text parts of four of them in
    /// place, so every instance made afterwards inherits the font.
    /// </summary>
    GameObject telegraphPolePrefab;
    GameObject BirdPrefab;
    GameObject ButtonBKPrfab ;
    GameObject ButtonBK1Prfab ;
    GameObject NumLabelPrefab;
    GameObject NumPrefab ;
    
    GameObject m_outLinedPrefab ;
    GameObject m_bgPrefab;

    /// <summary>
    /// Live instances: m_bg and m_outLined come from BuildSectionUI, NumLabel is the hover label
    /// that MouseDown later turns into a moving group, and Button is the answer pad from
    /// createButton.
    /// </summary>
    GameObject m_bg ;
    GameObject m_outLined ;
    GameObject telegraphPole ;
    GameObject NumLabel ;
    GameObject Button;

    /// <summary>
    /// True while the answer pad is up; MouseActions and MouseDown use it to ignore birds and
    /// accept pad keys in that phase, and NewTest clears it.
    /// </summary>
    bool m_buttonFlag = false ;
    /// <summary>
    /// On tablets a tap only previews; the last previewed bird is kept here until the confirm
    /// button passes it to MouseDown, and MouseEnter uses its presence to undo the previous preview
    /// first.
    /// </summary>
    GameObject m_iosClick ;
    /// <summary>
    /// On tablets, the pad key that was pressed; a release counts as a choice only while this is
    /// set, and leaving that key clears it.
    /// </summary>
    GameObject m_iosObj ;
    /// <summary>
    /// Template children of the outlined object in fixed order: indices 0 to 9 are digits, 10 the
    /// plus sign, 11 the minus sign and 12 the equals sign. createNum and createString index it
    /// directly, so the order of the Add calls must stay as it is.
    /// </summary>
    List<GameObject> NumsPrefab = new List<GameObject>();
    /// <summary>
    /// sum is the expected answer. At level 0 the problem reads addend op augend = sum; at other
    /// levels addend op augend op augend1 = sum, with the same operation in both steps.
    /// </summary>
    int sum;
    int addend ;
    int augend ;
    int augend1 ;
    /// <summary>
    /// Bird count showing after the latest confirmed step. The hover previews treat a bird past it
    /// as adding and one inside it as removing; after a removing second step it is js1 minus one.
    /// </summary>
    int xunhuanshu = 0  ;
    /// <summary>
    /// BirdRect parents the bird row so each bird can be found by its index name. sumNum,
    /// addendNum, augendNum and augendNum1 each parent one term's sprites so the term tweens as a
    /// block; sunRect is reused for whichever anchor or moving group is current.
    /// </summary>
    GameObject BirdRect ;
    GameObject sunRect ;
    GameObject sumNum ;
    GameObject addendNum ;
    GameObject augendNum ;
    GameObject augendNum1 ;

    /// <summary>
    /// NumJ, NumBJ, NumBJ1 and NumHe hold the sprites of the first, second and third terms and of
    /// the equals sign with the answer, in creation order. The second and third terms hold digits
    /// then sign, so a Count above 2 means a two-digit number; NumHe holds the equals sign first,
    /// so NumHe[1] is the answer's first digit.
    /// </summary>
    List<GameObject> BirdArray = new List<GameObject>();
    List<GameObject> NumHe = new List<GameObject>();
    List<GameObject> NumJ = new List<GameObject>();
    List<GameObject> NumBJ = new List<GameObject>();
    List<GameObject> NumBJ1 = new List<GameObject>();
    /// <summary>
    /// Sprites of the group now in flight, digits then sign; it is cleared before each new group so
    /// a failure recolours only that group.
    /// </summary>
    List<GameObject > move = new List<GameObject >() ;
    /// <summary>
    /// Step counter: 1 after the first count is clicked, 2 after the second, and a third click
    /// wraps it back to 0. Level 0 has no third click, so it stays at 2 while the answer pad shows;
    /// newPuzzle resets it.
    /// </summary>
    int clicks = 0  ;
    /// <summary>
    /// One more than the index of the bird clicked at steps one, two and three, which is the count
    /// pointed at. When a step removes birds the count left is one less, so later code uses js1-1
    /// or js2-1 in that case.
    /// </summary>
    int js  ;
    int js1 ;
    int js2 ;
    /// <summary>
    /// Set false when a remove preview greys birds out, so the other calls in MouseActions' loop do
    /// not repeat it; MouseExit, a fresh tablet preview or the next committed click sets it back.
    /// </summary>
    bool KZ = true  ;
    /// <summary>
    /// Result of the answer chosen on the pad, read by moveEnd when the answer group lands.
    /// </summary>
    bool bCorrect = true ; 
    enum AddAndSubtract { add  , subtract} ;
    /// <summary>
    /// Operation of the whole problem; above level 0 both steps share it, and judge and the count
    /// formulas branch on it.
    /// </summary>
    AddAndSubtract AAS  ;
    GameObject m_confirmedResult ;
    /// <summary>
    /// Tests passed so far; Finish divides it by m_maxTest to get the status bar fraction.
    /// </summary>
    int m_currentTest ;
    int m_maxTest = 7 ;
    /// <summary>
    /// False after a failed step or a redo; newPuzzle then keeps the previous numbers so the same
    /// problem is posed again.
    /// </summary>
    bool m_currentTestIsCorrect ;
    /// <summary>
    /// Set by each committed click and cleared when the chain asks for input again (goOn1 or
    /// createButton) or by NewTest; after a failed step it stays set until the next test.
    /// </summary>
    bool m_duringAnimation ;
    int m_currentLevel ;
    /// <summary>
    /// Lines joining counted birds to a moving group; drawBundleLines and moveNum remove them once
    /// the group lands.
    /// </summary>
    List<VectorLine> ListLines= new List<VectorLine >() ;
    /// <summary>
    /// Two-point buffer refilled for each line in drawBundleLines.
    /// </summary>
    Vector2[] linePoints = new Vector2[]{Vector2.zero , Vector2.zero } ;
    VectorLine line;

    // Use this for initialization
    void Start ()
    {
        // Order matters: LoadFont edits the prefabs LoadAssetBundle fetched, and BuildSectionUI
        // needs the level set by InitGameVariables.
        BuildCommonUI();
        LoadAssetBundle();
        LoadFont();
        InitGameVariables(); 
        m_currentTest = 0;
        BuildSectionUI();
    }
    
    // Update is called once per frame
    void Update ()
    {
    }

    //Load the elements 
    protected override void LoadAssetBundle()
    {
        // Load prefabs
        BirdPrefab = p_assetBundle.LoadAsset<GameObject>("Bird");
        ButtonBKPrfab = p_assetBundle.LoadAsset<GameObject>("ButtonBK");
        ButtonBK1Prfab = p_assetBundle.LoadAsset<GameObject>("ButtonBK1");
        NumLabelPrefab = p_assetBundle.LoadAsset<GameObject>("NumLabel");
        NumPrefab = p_assetBundle.LoadAsset<GameObject>("Num");
        
        m_outLinedPrefab = p_assetBundle.LoadAsset<GameObject>("OutLined");
        m_bgPrefab = p_assetBundle.LoadAsset<GameObject>("lvyiao");
    }
    //Fonts
    protected void LoadFont()
    {
        Font chineseFont = ResourceManager.Instance.defaultChineseFont;

        // ButtonBK has keys named 0 to 10 and ButtonBK1 keys 0 to 19, each with a Num text child,
        // plus one sum text on each pad.
        for (int i = 0; i < 11; i++)
        {
            // The renderer gets the font's material too, since a TextMesh draws its glyphs with
            // its renderer's material.
            ButtonBKPrfab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font = chineseFont;
            ButtonBKPrfab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material = chineseFont.material;
        }
        ButtonBKPrfab.transform.Find("sum").GetComponent<TextMesh>().font = chineseFont;
        ButtonBKPrfab.transform.Find("sum").GetComponent<MeshRenderer>().material = chineseFont.material;

        for (int i = 0; i < 20; i++)
        {
            ButtonBK1Prfab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font = chineseFont;
            ButtonBK1Prfab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material = chineseFont.material;
        }
        ButtonBK1Prfab.transform.Find("sum").GetComponent<TextMesh>().font = chineseFont;
        ButtonBK1Prfab.transform.Find("sum").GetComponent<MeshRenderer>().material = chineseFont.material;

        NumLabelPrefab.transform.Find("Num").GetComponent<TextMesh>().font = chineseFont;
        NumLabelPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = chineseFont.material;

        NumPrefab.GetComponent<TextMesh>().font = chineseFont;
        NumPrefab.GetComponent<MeshRenderer>().material = chineseFont.material;        
    }

    //game initial 
    protected override void InitGameVariables()
    {
        // Init all the game variables
        m_currentLevel = GameController.Instance.currentLevel;
        // Starts true so the first newPuzzle draws fresh numbers.
        m_currentTestIsCorrect = true;   
    }
    
    /// <summary>
    /// Per-test setup, run from Start and again from NewTest: background, digit templates, then a
    /// new puzzle.
    /// </summary>
    protected override void BuildSectionUI()
    {
        base.ChangeiOSConfirmButton (false);
        p_player.transform.position = new Vector3(-9f, -4.18f, -3f);
        m_bg = Instantiate(m_bgPrefab);
        m_bg.name = "bg";
        // Levels above 0 hide the background sprite and show its bigBG child instead.
        if (m_currentLevel != 0)
        {
            m_bg.GetComponent<SpriteRenderer>().enabled = false;
            m_bg.transform.Find("bigBG").gameObject.SetActive(true);
        }
        m_outLined = Instantiate(m_outLinedPrefab); 

        // NewTest clears NumsPrefab before calling this again, so the list is rebuilt with the
        // same 13 entries each test.
        for (int i = 0; i < 10; i++)
        {
            NumsPrefab.Add(m_outLined.transform.Find(i.ToString()).gameObject);
        }
        NumsPrefab.Add(m_outLined.transform.Find("+").gameObject);
        NumsPrefab.Add(m_outLined.transform.Find("-").gameObject);
        NumsPrefab.Add(m_outLined.transform.Find("=").gameObject);

        newPuzzle(); 
    }
    
    /// <summary>
    /// Filters pointer events and routes them: bird events before the pad appears, the tablet
    /// confirm button, and pad keys afterwards. Desktop previews on hover and commits on press;
    /// tablets preview on press and commit through the confirm button or a key release.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Any input during an animation chain is dropped before the base class sees it.
        if (m_duringAnimation)
        {
            return; 
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Events from status bar items go no further.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // Bird events count only before the answer pad appears.
        if (sender != p_iOSConfirmButton && sender.transform.parent.name == "BirdRect" && !m_buttonFlag)
        {
            // Birds are named by index, so x is the pointed bird's index.
            int x = int.Parse(sender.name);
            // On desktop a press commits the step at once; on tablets a press only previews and
            // the confirm button commits.
            if (eventString == "down" && !m_duringAnimation && !ResourceManager.Instance.isTablet)
            {
                MouseDown (sender);
            }
            else if (!m_duringAnimation)
            {                                  
                // Every bird from 0 to the pointed one is passed in turn so the preview covers the
                // whole span; MouseEnter does its once-only work at i equal to 0 or to x.
                for (int i = 0; i <= x; i++)
                {
                    // The bird is looked up under BirdRect, since the digit sprites also bear the
                    // names "0" to "19".
                    Transform trans = BirdRect.transform.Find(i.ToString());

                    if (eventString == "enter" || (eventString == "down" && ResourceManager.Instance.isTablet))
                    {
                        MouseEnter(trans, sender, i);
                    }
                    else if (eventString == "exit" && !ResourceManager.Instance.isTablet)
                    {
                        MouseExit(trans, sender, i);
                    }       
                }
            }
        }else if (sender == p_iOSConfirmButton) {
            // Only tablets act here: the stored preview is committed and the confirm button
            // hidden.
            if(ResourceManager.Instance.isTablet){	
            	if (m_iosClick.transform.parent.name == "BirdRect" && !m_buttonFlag) {					
                if (eventString == "down") {
						ChangeiOSConfirmButton (false);
                		sender = m_iosClick;
						m_iosClick = null;
            	        MouseDown (sender);    
        			}
				}
			}

		} else if (sender.transform.parent.name == "ButtonBK" && m_buttonFlag && sender != p_iOSConfirmButton)
        {
            // Pad keys are named by number, so y is the value chosen.
            int y = int.Parse(sender.name);
            if (ResourceManager.Instance.isTablet && eventString == "down")
            {
                Button.transform.Find(y.ToString()).Find("button2").gameObject.SetActive(true);
                m_iosObj = sender;
            }
            // Desktop commits on press; a tablet commits on release, and only while m_iosObj is
            // still set, which leaving the key clears.
            if ((!ResourceManager.Instance.isTablet && eventString == "down" && !m_duringAnimation) || (ResourceManager.Instance.isTablet && eventString == "up" && !m_duringAnimation && m_iosObj))
            {
                if (ResourceManager.Instance.isTablet)
                {
                    m_iosObj = null;
                }
                MouseDown(sender);               
            }
            if (eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                Button.transform.Find(y.ToString()).Find("button2").gameObject.SetActive(true);
            }
            if (eventString == "exit")
            {
                Button.transform.Find(y.ToString()).Find("button2").gameObject.SetActive(false);
                if (ResourceManager.Instance.isTablet && sender == m_iosObj)
                {
                    m_iosObj = null; 
                }
            }
        }
    }

    /// <summary>
    /// Commits one click. A bird click starts the step chosen by clicks: it builds a digit group
    /// for the count or change, joins it to the birds with lines and tweens it under the matching
    /// term for moveNum. A pad key places the chosen answer and sends the actual bird count to meet
    /// it.
    /// </summary>
    private void MouseDown(GameObject sender) {
		int i = int .Parse(sender.name) ;

		if(sender .transform.parent .name =="BirdRect" && !m_buttonFlag){
			
			if(clicks == 0 ){
				
				// NumLabel exists only after a hover preview, so a press with no preview does
				// nothing.
				if(NumLabel){
					js = i+1;
					xunhuanshu = js ;
					clicks ++ ;
					m_duringAnimation = true ;
					// Birds past the chosen one lose their white sprite, leaving only the counted
					// birds visible.
					for (int y = 0 ; y < BirdArray .Count ; y++){
						if(y>i){
							BirdArray [y].transform.Find ("whiteBird").gameObject .SetActive (false) ;
						}
					}
					// The label becomes the moving group: its own sprite and text go, and the name
					// Move tells createNum to keep it and parent the new digits to it.
					Destroy(NumLabel.GetComponent<SpriteRenderer>());
					Destroy(NumLabel.transform.Find("Num").gameObject);
					NumLabel.name = "Move";
					move.Clear();
					createNum(NumLabel , i+1 , 1) ;

					// Level 0 tweens at speed 5 and other levels at 6, both ending in moveNum.
					if (m_currentLevel == 0)
					{
						iTween.MoveTo(NumLabel, iTween.Hash("x", NumJ[0].transform.position.x, "y",
						              NumJ[0].transform.position.y - 1, "easeType", "linear", "speed", 5,
						              "oncomplete", "moveNum", "onCompleteTarget", this.gameObject));
					}
					else
					{
						iTween.MoveTo(NumLabel, iTween.Hash("x", NumJ[0].transform.position.x, "y",
						              NumJ[0].transform.position.y - 1, "easeType", "linear", "speed", 6,
						              "oncomplete", "moveNum", "onCompleteTarget", this.gameObject));
					}
				}
			}else if (clicks == 1 ){
				clicks ++ ;
				js1 = i+1;
				xunhuanshu  = js1 ;
				m_duringAnimation = true ;
				KZ = true ;
				// Example: with js 5, clicking bird 7 adds birds 5 to 7 and the group shows 3 with
				// a plus sign; clicking bird 2 removes birds 2 to 4 and leaves 2.
				if(i>js-1){
					// Index near the middle of the added birds. With js 5 and i 7, three are added
					// and c is 5, so the odd case uses bird 6; with i 8, four are added, c is 6
					// and the group sits a fixed offset right of it, between birds 6 and 7.
					int c = (i - js+1)/2+js-1 ;					
					sunRect = Instantiate(NumPrefab) ;
					if(m_currentLevel == 0){
						if((i - js + 1) % 2 == 1){
							sunRect.transform.position = new Vector3(BirdArray[c+1].transform.position.x , BirdArray[c].transform.position.y+2 , 0) ;
						}else{
							sunRect.transform.position = new Vector3(BirdArray[c].transform.position.x+0.625f , BirdArray[c].transform.position.y +2 , 0) ;
						}
					}
					else{
						if((i - js + 1) % 2 == 1){
							sunRect.transform.position = new Vector3(BirdArray[c+1].transform.position.x , BirdArray[c].transform.position.y+2 , 0) ;
						}else{
							sunRect.transform.position = new Vector3(BirdArray[c].transform.position.x+0.35f , BirdArray[c].transform.position.y +2 , 0) ;
						}
					}
					Destroy (sunRect.GetComponent<TextMesh>());
					sunRect.name = "Move" ;
					move.Clear();
					createNum(sunRect ,i - js + 1, 1);
					createString(sunRect , "+" , 1);
					if(m_currentLevel ==0){
						drawBundleLines(BirdArray, sunRect , js , js1-1,0) ;
					}else{
						drawBundleLines(BirdArray, sunRect , js , js1-1,0.4f) ;
					}
					iTween.MoveTo(sunRect,iTween.Hash("x",NumBJ[0].transform.position.x,"y",
						NumBJ[0].transform.position.y-1,"easeType","linear","speed",5,"oncomplete","moveNum","onCompleteTarget",this.gameObject));
					
				}else{
					// After removal the row holds js1 minus one birds, and the previews must use
					// that count.
					xunhuanshu -- ; 
					// Example: js 5 and i 2 give js1 3, three removed birds 2 to 4 and c 2;
					// js-js1-1 is 1, odd, so the group sits over bird 3.
					int c = (js1-1) + (js-js1-1)/2 ;
					sunRect = Instantiate(NumPrefab) ;
					if(m_currentLevel==0){
						// Exactly two removed birds: the group sits between them.
						if(js-js1-1==0){
							sunRect.transform.position = new Vector3(BirdArray [c].transform.position.x+0.625f , BirdArray[c].transform.position.y+1.8f , 0) ;
						}else if((js-js1-1)%2 ==1){
							sunRect.transform.position = new Vector3(BirdArray [c+1].transform.position.x , BirdArray[c].transform.position.y+1.8f , 0) ;
						}else{
							sunRect.transform.position = new Vector3(BirdArray [c].transform.position.x , BirdArray[c].transform.position.y+1.8f , 0) ;
						}
					}else{
						if((js-js1-1)%2 ==1){
							sunRect.transform.position = new Vector3(BirdArray [c+1].transform.position.x , BirdArray[c].transform.position.y+1.8f , 0) ;
						}else{
							sunRect.transform.position = new Vector3(BirdArray [c].transform.position.x+0.35f , BirdArray[c].transform.position.y+1.8f , 0) ;
						}
					}
					Destroy(sunRect.GetComponent <TextMesh> ()) ;
					sunRect.name = "Move" ;
					move.Clear() ;
					createNum(sunRect , js - js1+1 , 1 ) ;
					createString(sunRect , "-" , 1) ;
					if(m_currentLevel ==0 ){
						drawBundleLines(BirdArray, sunRect ,js1-1 , js-1,0) ;
					}else{
						drawBundleLines(BirdArray, sunRect ,js1-1 , js-1,0.4f) ;
					}
					iTween.MoveTo(sunRect , iTween.Hash("x" , NumBJ[0].transform.position.x , "y" , 
						NumBJ[0].transform.position.y-1,"easeType","linear","speed" , 5 , "oncomplete" , "moveNum" , "onCompleteTarget" , this.gameObject )) ;
				}
			}else if (clicks == 2){
				// Third step, reached only above level 0, since level 0 shows the pad after two
				// steps.
				clicks = 0 ;
				js2 = i+1;
				xunhuanshu = js2 ;
				m_duringAnimation = true ;
				KZ = true ;
				if(i>js1-1){
					int c = (i - js1+1)/2+js1-1 ;
					
					sunRect = Instantiate(NumPrefab) ;
					if((i - js1 + 1) % 2 == 0){
						sunRect.transform.position = new Vector3(BirdArray[c].transform.position.x+0.35f , BirdArray[c].transform.position.y+2 , 0) ;
					}else{
						sunRect.transform.position = new Vector3(BirdArray[c+1].transform.position.x , BirdArray[c].transform.position.y+2 , 0) ;
					}
					Destroy (sunRect.GetComponent<TextMesh>());
					sunRect.name = "Move" ;
					move.Clear();
					// In a subtraction the second step left js1 minus one birds, so the added
					// count is one larger: js1 9 leaves 8 birds, and clicking bird 10 adds 3.
					if(AAS == AddAndSubtract.subtract){
						createNum(sunRect,i-js1+2, 1);
						createString(sunRect , "+" , 1);
						drawBundleLines(BirdArray, sunRect , js1 , js2-2,0.4f) ;
					}else{
						createNum(sunRect,i-js1+1, 1);
						createString(sunRect , "+" , 1);
						drawBundleLines(BirdArray, sunRect , js1 , js2-1,0.4f) ;
					}
					iTween.MoveTo(sunRect,iTween.Hash("x",NumBJ1[0].transform.position.x,"y",
						NumBJ1[0].transform.position.y-1,"easeType","linear","speed",5,"oncomplete","moveNum","onCompleteTarget",this.gameObject));
					
				}else{
					int c = (js2-1) + (js1-js2-1)/2 ;
					sunRect = Instantiate(NumPrefab) ;
					if(js1-js2-1==0){
						sunRect.transform.position = new Vector3(BirdArray [c].transform.position.x , BirdArray[c].transform.position.y+2 , 0) ;
					}else if((js1-js2)%2 == 0){
						sunRect.transform.position = new Vector3(BirdArray [c].transform.position.x+0.35f , BirdArray[c].transform.position.y+2 , 0) ;
					}else{
						sunRect.transform.position = new Vector3(BirdArray [c+1].transform.position.x , BirdArray[c].transform.position.y+2 , 0) ;
					}
					Destroy(sunRect.GetComponent <TextMesh> ()) ;
					sunRect.name = "Move" ;
					move.Clear() ;
					// The removed count depends on the birds left, js1 for addition and js1-1 for
					// subtraction. Example: js1 9 leaves 8, clicking bird 5 gives js2 6 and
					// removes birds 5 to 7, so 3 is shown.
					if(AAS == AddAndSubtract.add){
						createNum(sunRect , js1-js2+1 , 1 ) ;
						drawBundleLines(BirdArray, sunRect ,js2-1 , js1-1,0.4f) ;
					}else{
						createNum(sunRect , js1-js2 , 1 ) ;
						drawBundleLines(BirdArray, sunRect ,js2-1 , js1-2,0.4f) ;
					}
					
					createString(sunRect , "-" , 1) ;
					iTween.MoveTo(sunRect ,iTween.Hash("x" , NumBJ1[0].transform.position.x , "y" , 
						NumBJ1[0].transform.position.y-1 ,"easeType","linear","speed" , 5 , "oncomplete" , "moveNum" , "onCompleteTarget" , this.gameObject )) ;					
				}
				
			}
			
		}else if(sender.transform.parent.name == "ButtonBK" && m_buttonFlag ){
			// sunRect is the anchor of the equals group made in goOn1; createNum files the chosen
			// digits into sumNum and NumHe, then destroys the anchor.
			createNum(sunRect , i,0 ) ;
			// NumHe[0] is the equals sign, so only the digits at indices 1 and 2 shift left.
			NumHe[1].transform.position = new Vector3(NumHe [1].transform.position.x -0.4f , NumHe[1].transform.position.y , 0 ) ;
			if(NumHe.Count > 2){
				NumHe[2].transform.position = new Vector3(NumHe [2].transform.position.x -0.4f , NumHe[2].transform.position.y , 0 ) ;	
			}
			Destroy(Button) ;
			m_duringAnimation = true ;			
			// A new group now shows the real bird count and flies toward the answer.
			sunRect = Instantiate(NumPrefab) ;
			// The final count is js1 at level 0 and js2 otherwise, lowered by one for a
			// subtraction only while the position is worked out. Example: js1 7 in a level 0
			// addition is odd, so the group sits over bird 3, the middle of 0 to 6; a subtraction
			// with js1 3 uses 2, even, and sits left of bird 1.
			if(m_currentLevel == 0){
				if(AAS == AddAndSubtract.subtract){
					js1 = js1-1 ;
				}
				if(js1 % 2 == 1){
					sunRect.transform.position = new Vector3(BirdArray [js1/2].transform.position.x , BirdArray[js1/2].transform.position.y+2 , 0) ;
				}
				if(js1 % 2 == 0 ){
					sunRect.transform.position = new Vector3(BirdArray [js1/2].transform.position.x-0.625f , BirdArray[js1/2].transform.position.y+2 , 0) ;
				}
				if(AAS == AddAndSubtract.subtract){
					js1 = js1+1 ;
				}
			}else{
				if(AAS == AddAndSubtract.subtract){
					js2 = js2-1 ;
				}
				if(js2 % 2 == 1){
					sunRect.transform.position = new Vector3(BirdArray [js2/2].transform.position.x , BirdArray[js2/2].transform.position.y+2 , 0) ;
				}
				if(js2 % 2 == 0){
					sunRect.transform.position = new Vector3(BirdArray[js2/2].transform.position.x-0.35f,BirdArray[js2/2].transform.position.y+2,0) ;
				}
				if(AAS == AddAndSubtract.subtract){
					js2 = js2+1 ;
				}
			}
			Destroy(sunRect.GetComponent <TextMesh> ()) ;
			sunRect.name = "Move" ;
			move.Clear();
			// The group's number and its lines use the same final count, with lines from bird 0 to
			// the last bird left.
			if(AAS == AddAndSubtract.add){
				if(m_currentLevel == 0){
					createNum(sunRect , js1 , 1) ;
				}else{
					createNum(sunRect , js2 , 1) ;
				}
				if(m_currentLevel == 0 ){
					
					drawBundleLines(BirdArray, sunRect ,0 , js1-1,0.4f) ;
				}else{
					
					drawBundleLines(BirdArray, sunRect ,0 , js2-1,0.7f) ;
				}
			}
			else {
				if(m_currentLevel == 0){
					createNum(sunRect , js1-1 , 1) ;
				}else{
					createNum(sunRect , js2-1 , 1) ;
				}
				if(m_currentLevel == 0 ){
					drawBundleLines(BirdArray, sunRect ,0 , js1-2,0.4f) ;
				}else{
					drawBundleLines(BirdArray, sunRect ,0 , js2-2,0.7f) ;
				}
			}
			// Only the pad choice decides bCorrect.
			if(i == sum){
				bCorrect = true ;
			}else{
				bCorrect = false ;
			}
			
			iTween.MoveTo(sunRect , iTween.Hash("x" , NumHe [1].transform.position.x , "y" ,
				NumHe [1].transform.position.y-1 , "easeType" , "linear" , "speed" , 7 , "oncomplete" , "moveEnd" , "onCompleteTarget" , this.gameObject)) ;
				
			
		}
	}

    //Scene operations
	
	void MouseEnter(Transform trans ,GameObject sender , int i) {
		// Previews one bird of the span passed by MouseActions. Before the first count it greens
		// the bird and, at the pointed one, shows a label with the count; later it marks birds
		// beyond the current count as added, or greys out the birds a click would remove.
		int x = int.Parse (sender .name) ;

		// A new tablet preview first undoes the previous one, once, at the start of the span.
		if(m_iosClick && i == 0){
			
			if(clicks == 0 ){
				for(int m = 0 ; m <BirdArray .Count ; m++){
					BirdArray[m].transform.Find("greenBird").gameObject .SetActive (false);
					BirdArray[m].transform.Find("whiteBird").gameObject .SetActive (true);
				}
				Destroy(NumLabel) ;
			}else{
				for(int y = 0 ; y < BirdArray.Count ; y++){
					
					if(y > xunhuanshu -1){
						BirdArray [y].transform.Find ("AddBird").gameObject.SetActive (false) ;
					}else if(KZ == false){
						KZ = true ;
						for(int j = 0 ; j < xunhuanshu ; j++){
							BirdArray [j].transform.Find ("greenBird").gameObject.SetActive (true) ;
							BirdArray [j].transform.Find ("deleteBird").gameObject.SetActive (false) ;
						}
					}
				}
			}
		}
		if(clicks == 0){
			trans.Find("greenBird").transform.gameObject.SetActive (true) ;
			trans.Find("whiteBird").gameObject.SetActive (false) ;
			// The label goes over the pointed bird only and shows x+1 as the count.
			if(i == x){
				NumLabel = Instantiate(NumLabelPrefab) ;
				// Label height is 0.7 times the white sprite height above the bird, plus 0.18 at
				// level 0 and minus 0.07 otherwise.
				if(m_currentLevel ==0){
					NumLabel.transform.position = new Vector3(sender .transform.position.x , 
						sender .transform.position.y+BirdPrefab .transform.Find ("whiteBird").GetComponent<Renderer>().bounds.size.y*0.7f+0.18f,0);
				}
				else{
					NumLabel.transform.position = new Vector3(sender .transform.position.x , 
						sender .transform.position.y+BirdPrefab .transform.Find ("whiteBird").GetComponent<Renderer>().bounds.size.y*0.7f+0.13f-0.2f,0);
					
				}
				NumLabel.transform.Find("Num").GetComponent<TextMesh>().text = ( x+1 ).ToString();
			}
		}else{
			// Pointing past the current count previews adding and marks only birds beyond it;
			// pointing inside it previews removing from the pointed bird to the end.
			if(x > xunhuanshu-1){	
				if(i>xunhuanshu-1){
					trans.Find ("AddBird").gameObject.SetActive (true);
				}
			}else if (KZ){
				KZ = false ;
				for(int j = x ; j < xunhuanshu ; j ++){

					BirdArray [j].transform.Find ("greenBird").gameObject.SetActive (false);
					BirdArray [j].transform.Find ("deleteBird").gameObject.SetActive (true);
					
				}
			}
		}
		// Tablets keep the previewed bird and show the confirm button.
		if(ResourceManager .Instance .isTablet ){
			m_iosClick = sender ;
			ChangeiOSConfirmButton (true);
		}
	}

	/// <summary>
	/// Undoes MouseEnter for one bird when the pointer leaves on desktop.
	/// </summary>
	void MouseExit(Transform trans , GameObject sender , int i){
		int x = int.Parse(sender .name ) ;
		if(clicks == 0){
			trans.Find("whiteBird").gameObject.SetActive (true) ;
			trans.Find("greenBird").gameObject.SetActive (false) ;

			// Before the first count the label is removed on leaving and made again on the next
			// enter.
			Destroy(NumLabel) ;
		}else{
			if(x > xunhuanshu-1){
				if(i> xunhuanshu - 1){
					trans.Find ("AddBird").gameObject.SetActive (false);
				}
			}
			else if(KZ == false){
				KZ = true ;
				for(int j = x ; j < xunhuanshu ; j ++){
					BirdArray [j].transform.Find ("greenBird").gameObject.SetActive (true) ;
					BirdArray [j].transform.Find ("deleteBird").gameObject.SetActive (false) ;
				}
			}
		}
	}

    //新题运行
    protected override void NewTest()
    {
        // Removes what the last test built, checking each object since some exist only after
        // certain steps, then rebuilds the section and reopens input.
        if (BirdRect)
        {
            Destroy(BirdRect);
        }
        if (sumNum)
        {
            Destroy(sumNum);
        }
        if (addendNum)
        {
            Destroy(addendNum);
        }
        if (augendNum)
        {
            Destroy(augendNum);
        }
        if (augendNum1)
        {
            Destroy(augendNum1);
        }
        if (sunRect)
        {
            Destroy(sunRect);
        }
        // Sprites of the last moving group, such as one left after a failed step, are removed one
        // by one.
        for (int i = 0; i < move.Count; i++)
        {
            Destroy(move[i]);
        }
        if (Button)
        {
            Destroy(Button);
        }
        Destroy(NumLabel);
        move.Clear();
        NumHe.Clear();
        NumJ.Clear();
        NumBJ.Clear();
        NumBJ1.Clear();
        // BuildSectionUI re-adds the 13 templates, so the list must start empty.
        NumsPrefab.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
        m_buttonFlag = false;
    }
    /// <summary>
    /// Marking the test failed makes newPuzzle keep the same numbers, so the redo restarts the same
    /// problem.
    /// </summary>
    void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    
    /// <summary>
    /// Called when a chain ends. A pass raises the test count: the third pass reports 3/7, about
    /// 0.43.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float percentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    
    /// <summary>
    /// Waits one second, then calls OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }
    /// <summary>
    /// Draws new numbers only when the last test passed, then builds the scene. Unity's integer
    /// Random.Range excludes its upper bound.
    /// </summary>
    void newPuzzle()
    {
        clicks = 0;
        bCorrect = true;
        if (m_currentLevel == 0)
        {
            if (m_currentTestIsCorrect)
            {
                // a runs 1 to 9, so 6 to 9, four values of nine, give addition.
                int a = Random.Range(1, 10);
                if (a > 5)
                {
                    AAS = AddAndSubtract.add;
                }
                else
                {
                    AAS = AddAndSubtract.subtract;
                }

                if (AAS == AddAndSubtract.add)
                {
                    // sum runs 2 to 9 and addend 1 to sum-1, so augend is at least 1 and the
                    // answer fits the ten birds.
                    sum = Random.Range(2, 10);
                    addend = Random.Range(1, sum);
                    augend = sum - addend;
                    if (augend == 0)
                    {
                        augend = 1;
                        addend--;
                    }
                }
                if (AAS == AddAndSubtract.subtract)
                {
                    // addend runs 2 to 9 and augend below it, so sum is 1 to 8.
                    addend = Random.Range(2, 10);
                    augend = Random.Range(1, addend);
                    sum = addend - augend;
                }
            }
        }
        else
        {
            // Levels 1 and 2 fix the operation; level 3 draws it as level 0 does.
            if (m_currentLevel == 1)
            {
                AAS = AddAndSubtract.add;
            } else if (m_currentLevel == 2)
            {
                AAS = AddAndSubtract.subtract;
            } else if (m_currentLevel == 3) 
            {
                if (m_currentTestIsCorrect)
                {
                    int a = Random.Range(1, 10);
                    if (a > 5)
                    {
                        AAS = AddAndSubtract.add;
                    }
                    else
                    {
                        AAS = AddAndSubtract.subtract;
                    }
                }
            }

            if ((AAS == AddAndSubtract.add) && m_currentTestIsCorrect)
            {
                // sum runs 3 to 19, inside the 20 birds. Example: sum 10, addend drawn from 1 to
                // 7, say 4; augend from 1 to 5, say 3; augend1 is then 3.
                sum = Random.Range(3, 20);
                addend = Random.Range(1, sum - 2);
                augend = Random.Range(1, sum - addend);
                augend1 = sum - addend - augend;
                if (augend1 == 0)
                {
                    augend1 = 1;
                    augend--;
                }
            }
            if ((AAS == AddAndSubtract.subtract) && m_currentTestIsCorrect)
            {
                // addend runs 3 to 19 with augend below it; augend1 is drawn below what is left
                // and sum is the rest, e.g. 12 - 4 - 3 gives 5.
                addend = Random.Range(3, 20);
                augend = Random.Range(1, addend);
                if (addend - augend == 0)
                {
                    augend--;
                }
                augend1 = Random.Range(1, addend - augend);
                sum = addend - augend - augend1;
            }
        }
        createScene();
    }

    
    /// <summary>
    /// Builds a row of 10 birds at level 0, or 20 scaled to 0.7 otherwise, then shows the first
    /// term through createNum.
    /// </summary>
    void createScene(){
		int num = 0 ;
		if(m_currentLevel ==0){
			num = 10 ;
		}else{
			num =20 ;
		}
		BirdRect = new GameObject("BirdRect").gameObject ;
		BirdArray.Clear();
		for(int i = 0 ; i < num ; i++){
			GameObject Bird1 = Instantiate(BirdPrefab);
			
			// Index names let MouseActions parse the bird number and find birds under BirdRect.
			Bird1.name = i.ToString() ;
			if(m_currentLevel >0){
				Bird1.transform.localScale = new Vector3(0.7f,0.7f,1);
				// Fixed spacing of 0.7579 from x -7.2; at level 0 birds are spaced by the white
				// sprite width plus 0.385, starting at x -4.7.
				Bird1.transform.position = new Vector3( i*0.7579f-7.2f , -1.07f , 0) ;
			}else{
				Bird1.transform.position = new Vector3(2.5f+i*(BirdPrefab.transform.Find("whiteBird").GetComponent<Renderer>().bounds.size.x+0.385f)-7.2f
					,-0.87f , 0) ;
			}
			// Only the white sprite is left as the prefab sets it.
			Bird1.transform.Find("deleteBird").gameObject.SetActive (false) ;
			Bird1.transform.Find("greenBird").gameObject.SetActive (false) ;
			Bird1.transform.Find("AddBird").gameObject.SetActive (false) ;
			
			Bird1.transform.SetParent(BirdRect .transform ) ;
			BirdArray .Add(Bird1) ;
		}
		
		// Temporary anchor at (0, 2.8); its name NumJ makes createNum build addendNum, after which
		// the anchor is destroyed.
		sunRect = Instantiate(NumPrefab) ;
		sunRect.transform.position = new Vector3(0,2.8f,0) ;
		sunRect.GetComponent<TextMesh>().text = addend.ToString();
		sunRect.name = "NumJ";
		createNum(sunRect , addend , 0);
	}
	/// <summary>
	/// Builds one sign sprite 0.9 left of obj and files it as createNum does; b 1 shows the variant
	/// child used on moving groups.
	/// </summary>
	void createString(GameObject obj , string t , int b){
		GameObject NumFuHao ;
		if(t == "-"){
			NumFuHao = Instantiate(NumsPrefab[11]) ;
			NumFuHao.SetActive(true);
			NumFuHao.transform.position = new Vector3(obj.transform.position.x-0.9f , obj.transform.position.y , 0) ;
			NumFuHao.name= "-" ;
			if(b == 1){
				NumFuHao.transform.Find("-_hs").gameObject.SetActive(true);
				NumFuHao.transform.GetComponent<SpriteRenderer>().enabled = false ;
			}
			
			// For the term anchors the sign moves on to the term's parent, which createNum must
			// already have made, so it outlives the anchor's deferred destruction; for NumBJ and
			// NumBJ1, call createString after createNum.
			NumFuHao.transform.SetParent(obj.transform);
			if(obj.name == "NumBJ"){
				NumFuHao.transform.SetParent(augendNum.transform) ;
				NumBJ.Add(NumFuHao) ;
			}
			if(obj.name == "NumBJ1"){
				NumFuHao.transform.SetParent(augendNum1.transform) ;
				NumBJ1.Add(NumFuHao) ;
			}
			if(obj.name == "Move"){
				NumFuHao.transform.SetParent(obj.transform);
				move.Add(NumFuHao) ;
			}
		}else if(t == "+"){
			NumFuHao = Instantiate(NumsPrefab[10]) ;
			NumFuHao.SetActive(true) ;
			NumFuHao.transform.position = new Vector3(obj.transform.position.x -0.9f , obj.transform.position.y , 0) ;
			NumFuHao.name= "+" ;
			if(b == 1){
				NumFuHao.transform.Find("+_hs").gameObject.SetActive(true);
				NumFuHao.transform.GetComponent<SpriteRenderer>().enabled = false ;
			}
			
			NumFuHao.transform.SetParent(obj.transform);
			if(obj.name == "NumBJ"){
				NumFuHao.transform.SetParent(augendNum.transform) ;
				NumBJ.Add(NumFuHao) ;
			}
			if(obj.name == "NumBJ1"){
				NumFuHao.transform.SetParent(augendNum1.transform) ;
				NumBJ1.Add(NumFuHao) ;
			}
			if(obj.name == "Move"){
				
				NumFuHao.transform.SetParent(obj.transform);
				move.Add(NumFuHao) ;
			}
		}else if(t == "="){
			NumFuHao = Instantiate(NumsPrefab[12]) ;
			NumFuHao.SetActive(true) ;
			NumFuHao.transform.position = new Vector3(obj.transform.position.x -0.9f , obj.transform.position.y, 0) ;
			NumFuHao.name= "=" ;

			// b 1 swaps which of two child sprites of the equals template shows.
			if(b == 1){
				NumFuHao.transform.Find("-?").gameObject.SetActive(false);
				NumFuHao.transform.Find("=l").gameObject.SetActive(true);
			}
			
			NumFuHao.transform.SetParent(obj.transform);   
			
			// The equals sign comes before any answer digit, so it makes sumNum when that is
			// missing.
			if(obj.name == "NumHe"){
				if(!sumNum){
					sumNum = new GameObject("sumNum") ;
				}
				NumFuHao.transform.SetParent(sumNum.transform) ;
				NumHe.Add(NumFuHao) ;
			}
		}
	}
	/// <summary>
	/// Landing handler for each moving group: clicks tells which step, and judge checks the shown
	/// count. A match recolours the birds, settles the group onto its term and calls goOn; a
	/// mismatch marks the group, places the beacon by it and drops it off screen before Finish.
	/// </summary>
	void moveNum (){
		if(clicks == 1){
			if(judge(addend ,js)){
				iTween.MoveTo(NumLabel , iTween.Hash("y" , NumJ[0].transform.position.y , "easeType" , "linear" , "time" , 0.5 , "oncomplete" , "goOn" , "onCompleteTarget" , this.gameObject)) ;
			}else{			
				bCorrect = false ;
				// A two-digit group's first sprite is named as a multiple of ten, e.g. 10, so its
				// children are found under the tens digit, e.g. 1.
				if(move.Count > 1 ){
					move[0].transform.Find((int.Parse(move[0].name)/10).ToString()+"_hs").gameObject.SetActive(false);
					move[0].transform.Find((int.Parse(move[0].name)/10).ToString()+"_h1").gameObject.SetActive(true);
					move[0].AddComponent<BoxCollider2D>();
					move[0].AddComponent<OnPlayerCollideBoundary>();
					move[1].transform.Find(move[1].name+"_hs").gameObject.SetActive(false);
					move[1].transform.Find(move[1].name+"_h1").gameObject.SetActive(true);
					move[1].AddComponent<BoxCollider2D>();
					move[1].AddComponent<OnPlayerCollideBoundary>();
					
				}else{
					move[0].transform.Find(move[0].name+"_hs").gameObject.SetActive(false);
					move[0].transform.Find(move[0].name+"_h1").gameObject.SetActive(true);
					move[0].AddComponent<BoxCollider2D>() ;
					move[0].AddComponent<OnPlayerCollideBoundary>() ;	
				}
				

				m_currentTestIsCorrect = false ;
				// The beacon goes by the last sprite; counts of exactly 10 and 20 are nudged left
				// by 0.25 and 0.35.
				if(js >= 10){
					if(js == 10){
						p_beaconMiddle.transform.position = new Vector3(move[move.Count-1].transform.position.x-0.25f , 0 , 0);
					}
					if(js == 20){
						p_beaconMiddle.transform.position = new Vector3(move[move.Count-1].transform.position.x-0.35f , 0 , 0);
					}
				}else{
					p_beaconMiddle.transform.position = new Vector3(move[move.Count-1].transform.position.x , 0 , 0);
				}
				iTween.MoveTo(NumLabel, iTween.Hash("y", -5.3 , "easeType", "linear", "time", 1, "oncomplete", "Finish",
				                            "onCompleteTarget", this.gameObject));
			}
		}
		if(clicks == 2 ){
			for(int i = 0 ; i < ListLines.Count ; i ++ ){
				VectorLine .Destroy (ListLines) ;
			}
			ListLines.Clear();
			// For addition the number of added birds must equal augend; for subtraction js1-js is
			// negative and judge checks that the removed count equals augend.
			if(judge(augend , js1-js)){
				// Added birds turn green; removed birds have their green and grey sprites turned
				// off.
				for(int i = 0 ; i < BirdArray.Count ; i++){
					if(js < js1 && js1 > i && i > js-1){
						
						BirdArray[i].transform.Find("greenBird").gameObject.SetActive(true) ;
						BirdArray[i].transform.Find("AddBird").gameObject.SetActive(false) ;
					}
					if(js >= js1 && js1-1 <= i && i < js){
						BirdArray[i].transform.Find("greenBird").gameObject.SetActive(false);
						BirdArray[i].transform.Find("deleteBird").gameObject.SetActive(false);
					}
				}
				iTween.MoveTo(sunRect,iTween.Hash("y" , NumBJ[0].transform.position.y , "easeType" ,"linear", "time" ,0.5 ,"oncomplete","goOn","onCompleteTarget"
				                                  ,this.gameObject)) ;
			}else{
				bCorrect = false ;									
				for(int i =0 ; i < move.Count ; i ++){				
					// The group holds digits then sign, so a Count above 2 means two digits, with
					// the tens sprite first.
					if(move.Count > 2 && i == 0){						
						move[i].transform.Find((int.Parse(move[i].name)/10).ToString()+"_hs").gameObject.SetActive(false);
						move[i].transform.Find((int.Parse(move[i].name)/10).ToString()+"_h1").gameObject.SetActive(true);
						move[i].AddComponent<BoxCollider2D>();
						move[i].AddComponent<OnPlayerCollideBoundary>();
					}else{						
						move[i].transform.Find(move[i].name+"_hs").gameObject.SetActive(false);
						move[i].transform.Find(move[i].name+"_h1").gameObject.SetActive(true);
						move[i].AddComponent<BoxCollider2D>() ;
						move[i].AddComponent<OnPlayerCollideBoundary>() ;
					}
				}				
				m_currentTestIsCorrect = false ;
				p_beaconMiddle.transform.position = new Vector3(move[move.Count-1].transform.position.x , 0 , 0 );
				iTween.MoveTo(sunRect, iTween.Hash("y", -5.3 , "easeType", "linear", "time", 1, "oncomplete", "Finish",
				                           "onCompleteTarget", this.gameObject));
			}			
		}
		if(clicks == 0){
			for(int i = 0 ; i < ListLines.Count ; i ++ ){
				VectorLine .Destroy (ListLines) ;
			}
			ListLines.Clear();
			// x is the change; for a subtraction it is raised by one because judge lowers it
			// again. Example: js1 9 and js2 6 give -3, raised to -2, and judge tests -3 against
			// augend1 3.
			int x= js2 - js1 ;
			if(AAS == AddAndSubtract.subtract){
				x ++ ;
			}
			
			if(judge(augend1 , x )){
				for(int i = 0 ; i < BirdArray.Count ; i++){
					if(js1 < js2 && js2 > i && i > js1-1){						
						BirdArray[i].transform.Find("greenBird").gameObject.SetActive(true) ;
						BirdArray[i].transform.Find("AddBird").gameObject.SetActive(false) ;
					}
					if(js1 >= js2 && js2-1 <= i && i < js1){
						BirdArray[i].transform.Find("greenBird").gameObject.SetActive(false);
						BirdArray[i].transform.Find("deleteBird").gameObject.SetActive(false);
					}
				}
				
				iTween.MoveTo(sunRect,iTween.Hash("y" , NumBJ1[0].transform.position.y , "easeType" ,"linear", "time" ,0.5 ,"oncomplete","goOn","onCompleteTarget"
				                                  ,this.gameObject)) ;
			}else{
				bCorrect = false ;
				for(int i =0 ; i < move.Count ; i ++){
					if(move.Count > 2 && i == 0){
						move[i].transform.Find((int.Parse(move[i].name)/10).ToString()+"_hs").gameObject.SetActive(false);
						move[i].transform.Find((int.Parse(move[i].name)/10).ToString()+"_h1").gameObject.SetActive(true);
						move[i].AddComponent<BoxCollider2D>();
						move[i].AddComponent<OnPlayerCollideBoundary>();
					}else{
						move[i].transform.Find(move[i].name+"_hs").gameObject.SetActive(false);
						move[i].transform.Find(move[i].name+"_h1").gameObject.SetActive(true);
						move[i].AddComponent<BoxCollider2D>();
						move[i].AddComponent<OnPlayerCollideBoundary>();
					}
				}
				
				m_currentTestIsCorrect = false ;
				p_beaconMiddle.transform.position = new Vector3(move[move.Count-1].transform.position.x , 0, 0);
				iTween.MoveTo(sunRect, iTween.Hash("y", -5.3 , "easeType", "linear", "time", 1, "oncomplete", "Finish",
				                           "onCompleteTarget", this.gameObject));
			}
		}
	}
	/// <summary>
	/// Settles the term just matched: destroys the group, turns that term's digits to their _l1
	/// children, and shifts the terms left to make room before goOn1.
	/// </summary>
	void goOn(){
		if(clicks ==1){
			Destroy(NumLabel) ;
			for(int i = 0 ; i < NumJ.Count ; i ++){
				if(NumJ.Count > 1 && i == 0){
					NumJ[i].GetComponent<SpriteRenderer>().enabled = false;
					NumJ[i].transform.Find((int.Parse(NumJ[i].name)/10).ToString()+"_hs").gameObject.SetActive(false);
					NumJ[i].transform.Find((int.Parse(NumJ[i].name)/10).ToString()+"_l1").gameObject.SetActive(true);
				}else{
					NumJ[i].GetComponent<SpriteRenderer>().enabled = false;
					NumJ[i].transform.Find(NumJ[i].name+"_hs").gameObject.SetActive(false);
					NumJ[i].transform.Find(NumJ[i].name+"_l1").gameObject.SetActive(true);
				}
			}
			// If an equals group already exists the test ends here as a pass.
			if(sumNum){
				m_currentTestIsCorrect = true ;
				Finish();				
			}else{
				// A two-digit first term needs a wider shift.
				if(NumJ.Count > 1){
					iTween.MoveBy(addendNum , iTween.Hash("x" , -2.3,"easeType","linear" , "time" , 0.5 ,"oncomplete","goOn1","onCompleteTarget",this.gameObject)) ;
				}else{
					iTween.MoveBy(addendNum , iTween.Hash("x" , -2 ,"easeType","linear" , "time" , 0.5 ,"oncomplete","goOn1","onCompleteTarget",this.gameObject)) ;
				}
			}
		}
		if(clicks ==2){
			Destroy(sunRect);
			for(int i = 0 ; i < NumBJ.Count ; i ++){
				if(NumBJ.Count >2 && i == 0){
					NumBJ[i].GetComponent<SpriteRenderer>().enabled =false;
					NumBJ[i].transform.Find((int.Parse(NumBJ[i].name)/10).ToString()+"_hs").gameObject.SetActive(false);
					NumBJ[i].transform.Find((int.Parse(NumBJ[i].name)/10).ToString()+"_l1").gameObject.SetActive(true);
				}else{
					NumBJ[i].GetComponent<SpriteRenderer>().enabled =false;
					NumBJ[i].transform.Find(NumBJ[i].name+"_hs").gameObject.SetActive(false);
					NumBJ[i].transform.Find(NumBJ[i].name+"_l1").gameObject.SetActive(true);
				}
			}
			// At level 0 no third term follows, so goOn1 runs at once.
			if(m_currentLevel > 0){
				if(NumBJ.Count > 2){
					iTween.MoveBy(addendNum , iTween.Hash("x" , -2.3 , "easeType" , "linear" , "time" , 0.5)) ;
					iTween.MoveBy(augendNum , iTween.Hash("x" ,-2.3 , "easeType" , "linear" , "time" , 0.5 , "oncomplete" , "goOn1" , "onCompleteTarget" , this.gameObject)) ;
				}else{
					iTween.MoveBy(addendNum , iTween.Hash("x" , -2 , "easeType" , "linear" , "time" , 0.5)) ;
					iTween.MoveBy(augendNum , iTween.Hash("x" ,-2 , "easeType" , "linear" , "time" , 0.5 , "oncomplete" , "goOn1" , "onCompleteTarget" , this.gameObject)) ;
				}
			}else{
				goOn1() ;
			}
		}
		if(clicks == 0 ){
			Destroy(sunRect) ;
			for(int i = 0 ; i < NumBJ1.Count ; i ++){
				if(NumBJ1.Count > 2 && i == 0 ){
					NumBJ1[i].GetComponent<SpriteRenderer>().enabled =false;
					NumBJ1[i].transform.Find((int.Parse(NumBJ1[i].name)/10).ToString()+"_hs").gameObject.SetActive(false);
					NumBJ1[i].transform.Find((int.Parse(NumBJ1[i].name)/10).ToString()+"_l1").gameObject.SetActive(true);
				}else{
					NumBJ1[i].GetComponent<SpriteRenderer>().enabled =false;
					NumBJ1[i].transform.Find(NumBJ1[i].name+"_hs").gameObject.SetActive(false);
					NumBJ1[i].transform.Find(NumBJ1[i].name+"_l1").gameObject.SetActive(true);
				}
			}
			// The terms shift only when the second term has two digits.
			if(NumBJ.Count > 2){
				iTween.MoveBy(addendNum , iTween.Hash("x" , -0.3 , "easeType" , "linear" , "time" , 0.5)) ;
				iTween.MoveBy(augendNum , iTween.Hash("x" , -0.3 , "easeType" , "linear" , "time" , 0.5)) ;
				iTween.MoveBy(augendNum1 , iTween.Hash("x" , -0.3, "easeType" , "linear" , "time" , 0.5 , "oncomplete" , "goOn1" , "onCompleteTarget" , this.gameObject)) ;
			}else{
				goOn1() ;
			}
			
		}
	}
	/// <summary>
	/// Adds the next term, or the equals sign, at a fixed spot right of the shifted terms; after a
	/// term it reopens input, and after the equals sign it lowers all groups and calls
	/// createButton.
	/// </summary>
	void goOn1(){
		if(clicks == 1){
			sunRect = Instantiate(NumPrefab) ;
			sunRect.transform.position = new Vector3(0 ,2.8f,0) ;
			sunRect.GetComponent<TextMesh>().text = addend.ToString() ;
			sunRect.name = "NumBJ" ;
			createNum(sunRect , augend , 0) ;
			if(AAS == AddAndSubtract.add){
				createString(sunRect , "+" , 0) ;
			}else{
				createString(sunRect , "-" , 0) ;
			}		
			m_duringAnimation = false ;
		}
		if(clicks == 2){
			if(m_currentLevel > 0){
				sunRect = Instantiate(NumPrefab) ;
				sunRect.transform.position = new Vector3(0 ,2.8f,0) ;
				sunRect.GetComponent<TextMesh>().text = augend1.ToString() ;
				sunRect.name = "NumBJ1" ;
				createNum(sunRect , augend1 , 0) ;
				if(AAS == AddAndSubtract.add){
					createString(sunRect , "+" , 0) ;
				}else{
					createString(sunRect , "-" , 0) ;
				}
				m_duringAnimation = false ;
			}else{
				sunRect = Instantiate(NumPrefab) ;
				sunRect.transform.position = new Vector3(2 ,2.8f,0) ;
				sunRect.GetComponent<TextMesh>().text = string.Empty ;
				sunRect.name = "NumHe" ;
				createString(sunRect , "=" , 0) ;
				
				iTween.MoveBy(addendNum , iTween.Hash("y" , -0.5 , "easeType" , "linear" , "time" , 0.5)) ;
				iTween.MoveBy(augendNum , iTween.Hash("y" , -0.5 , "easeType" , "linear" , "time" , 0.5)) ;
				
				iTween.MoveBy(sunRect , iTween.Hash("x" , 0.4 , "y" , -0.5 , "easeType" , "linear" , "time" , 0.5)) ;
				// Only the sumNum tween calls createButton; the others run alongside for the same
				// 0.5 seconds.
				iTween.MoveBy(sumNum , iTween.Hash("y" , -0.5 , "easeType" , "linear" , "time" , 0.5 , "oncomplete" , "createButton" , "onCompleteTarget" , this.gameObject)) ;
			}			
		}
		if(clicks == 0 ){
			sunRect = Instantiate(NumPrefab) ;
			sunRect.transform.position = new Vector3(2 ,2.8f,0) ;
			sunRect.GetComponent<TextMesh>().text = string.Empty ;
			sunRect.name = "NumHe" ;
			createString(sunRect , "=" , 0) ;

			iTween.MoveBy(addendNum , iTween.Hash("y" , -0.88 , "easeType" , "linear" , "time" , 0.5)) ;
			iTween.MoveBy(augendNum , iTween.Hash("y" , -0.88 , "easeType" , "linear" , "time" , 0.5)) ;
			iTween.MoveBy(augendNum1 , iTween.Hash("y" , -0.88 , "easeType" , "linear" , "time" , 0.5)) ;
			iTween.MoveBy(sunRect , iTween.Hash("x" , 0.4 , "y" , -0.88 , "easeType" , "linear" , "time" , 0.5)) ;
			iTween.MoveBy(sumNum , iTween.Hash("y" , -0.88 , "easeType" , "linear" , "time" , 0.5 , "oncomplete" , "createButton" , "onCompleteTarget" , this.gameObject)) ;
		}
	}
	/// <summary>
	/// Pad with keys 0 to 10 at level 0 and 0 to 19 otherwise, placed above the equals anchor.
	/// </summary>
	void createButton(){
		if(m_currentLevel ==0 ){
			Button = Instantiate(ButtonBKPrfab);
		}else{
			Button = Instantiate(ButtonBK1Prfab);
		}
		
		// The pad sits 1.67 above the anchor after three terms and 1.3 above it at level 0.
		if(clicks == 0){
			Button.transform.position = new Vector3(sunRect.transform.position.x , sunRect.transform.position.y + 1.67f, 0) ;
		}else{
			Button.transform.position = new Vector3(sunRect.transform.position.x , sunRect.transform.position.y + 1.3f, 0) ;
		}
		// MouseActions and MouseDown recognise pad keys by this parent name.
		Button.name = "ButtonBK" ;
		m_buttonFlag = true ;
		m_duringAnimation = false ;
	}
	/// <summary>
	/// On the first count this is an exact match. On later counts of a subtraction B is lowered by
	/// one first, and the result counts as true only when B equals -A.
	/// </summary>
	bool judge(int A , int B ){
		// Addition example: augend 3 and js 4, a click on bird 6 gives js1 7 and B 3, a match.
		// Subtraction example: augend 3 and js 5, a click on bird 2 gives B -2, lowered to -3,
		// which passes.
		if(clicks == 1){
			if(A == B){
				return true ;
			}
			return false ;
		}else{
			if(AAS == AddAndSubtract.add){
				if(A == B ){
					return true ;
				}
				return false ;
			}else{
				B = B-1 ;
				if(B<A && Mathf.Abs(B)== A){
					return true ;
				}
				return false ;
			}
		}
	}
	/// <summary>
	/// Builds one or two digit sprites for t at obj's place, files them by obj's name into the
	/// matching list and parent, and destroys obj unless it is a moving group. b 1 shows the
	/// variant child with the plain sprite hidden.
	/// </summary>
	void createNum(GameObject obj , int t , int b ){
		GameObject NumSprite ;
		// Example t 14: the tens sprite comes from template 1 and is named 10, and the ones sprite
		// from template 4, named 4, sits 0.6 to the right.
		if(t >= 10){
			NumSprite = Instantiate(NumsPrefab[t/10]) ;
			NumSprite.SetActive(true);
			NumSprite.transform.position = new Vector3(obj.transform.position.x , obj.transform.position.y , 0) ;
			// Naming the tens sprite as a multiple of ten lets later code find its children
			// through name/10.
			NumSprite.name = (t/10*10).ToString() ;
			if(b == 1){
				NumSprite.transform.Find((t/10).ToString()+"_hs").gameObject.SetActive(true);
				NumSprite.transform.GetComponent<SpriteRenderer>().enabled = false ;
			}
			if(obj.name == "NumHe"){
				// A destroyed or missing sumNum converts to false, so the group is made once and
				// shared with the equals sign.
				if(sumNum == false){
					sumNum = new GameObject("sumNum") ;
				}
				NumSprite.transform.SetParent(sumNum.transform) ;
				NumHe.Add(NumSprite) ;
			}
			// The term parent is made fresh each time that term is built, and the ones digit
			// reuses it.
			if(obj.name == "NumJ"){
				addendNum = new GameObject("addendNum") ;
				NumSprite.transform.SetParent(addendNum.transform) ;
				NumJ.Add(NumSprite) ;
			}
			if(obj.name == "NumBJ"){
				augendNum = new GameObject("augendNum") ;
				NumSprite.transform.SetParent(augendNum.transform) ;
				NumBJ.Add(NumSprite) ;
			}
			if(obj.name == "NumBJ1"){
				augendNum1 = new GameObject("augendNum1") ;
				NumSprite.transform.SetParent(augendNum1.transform) ;
				NumBJ1.Add(NumSprite) ;
			}
			if(obj.name == "Move"){
				NumSprite.transform.SetParent(obj.transform) ;
				move.Add(NumSprite) ;
			}
			NumSprite = Instantiate(NumsPrefab[t%10]) ;
			NumSprite.SetActive(true);
			NumSprite.transform.position = new Vector3(obj.transform.position.x +0.6f , obj.transform.position.y , 0) ;
			NumSprite.name = (t%10).ToString() ;
			if(b == 1){
				NumSprite.transform.Find((t%10).ToString()+"_hs").gameObject.SetActive(true);
				NumSprite.transform.GetComponent<SpriteRenderer>().enabled = false ;
			}
			if(obj.name == "NumHe"){
				NumSprite.transform.SetParent(sumNum.transform) ;
				NumHe.Add(NumSprite) ;
			}
			if(obj.name == "NumJ"){
				NumSprite.transform.SetParent(addendNum.transform) ;
				NumJ.Add(NumSprite) ;
			}
			if(obj.name == "NumBJ"){
				NumSprite.transform.SetParent(augendNum.transform) ;
				NumBJ.Add(NumSprite) ;
			}
			if(obj.name == "NumBJ1"){
				NumSprite.transform.SetParent(augendNum1.transform) ;
				NumBJ1.Add(NumSprite) ;
			}
			if(obj.name == "Move"){
				NumSprite.transform.SetParent(obj.transform) ;
				move.Add(NumSprite) ;
			}
		}
		if(t <10){
			NumSprite = Instantiate(NumsPrefab[t]) ;
			NumSprite.SetActive(true);
			NumSprite.transform.position = new Vector3(obj.transform.position.x , obj.transform.position.y , 0) ;
			NumSprite.name = t.ToString() ;
			if(b == 1){
				NumSprite.transform.Find(t.ToString()+"_hs").gameObject.SetActive(true);
				NumSprite.transform.GetComponent<SpriteRenderer>().enabled = false ;
			}
			if(obj.name == "NumHe"){
				if(sumNum == false){
					sumNum = new GameObject("sumNum") ;
				}
				NumSprite.transform.SetParent(sumNum.transform) ;
				NumHe.Add(NumSprite) ;
			}
			if(obj.name == "NumJ"){
				addendNum = new GameObject("addendNum") ;
				NumSprite.transform.SetParent(addendNum.transform) ;
				NumJ.Add(NumSprite) ;
			}
			if(obj.name == "NumBJ"){
				augendNum = new GameObject("augendNum") ;
				NumSprite.transform.SetParent(augendNum.transform) ;
				NumBJ.Add(NumSprite) ;
			}
			if(obj.name == "NumBJ1"){
				augendNum1 = new GameObject("augendNum1") ;
				NumSprite.transform.SetParent(augendNum1.transform) ;
				NumBJ1.Add(NumSprite) ;
			}
			if(obj.name == "Move"){
				NumSprite.transform.SetParent(obj.transform) ;
				move.Add(NumSprite) ;
			}
		}
		// Destroy is deferred to the end of the frame, so callers can still read obj's position
		// right after, as createString does.
		if(obj.name != "Move"){
			Destroy(obj) ;
		}
	}
	
	/// <summary>
	/// Runs when the answer group lands. On a right answer it settles into place and moveEnd1
	/// follows; otherwise it is marked, the beacon placed by its first sprite, and it drops before
	/// Finish.
	/// </summary>
	void moveEnd(){
		for(int i = 0 ; i < ListLines.Count ; i ++ ){
			VectorLine .Destroy (ListLines) ;
		}
		ListLines.Clear();
		if(bCorrect){
			iTween.MoveTo(sunRect , iTween.Hash("y" , NumHe [1].transform.position.y , "easeType" , "linear" , "time" , 0.5 , "oncomplete" , "moveEnd1" , "onCompleteTarget" , this.gameObject)) ;
		}else{
			for(int i = 0 ; i < move.Count ; i ++){
				// This group holds only digits, so a Count above 1 means two digits.
				if(move.Count > 1 && i == 0){
					move[0].transform.Find((int.Parse(move[0].name)/10).ToString()+"_hs").gameObject.SetActive(false);
					move[0].transform.Find((int.Parse(move[0].name)/10).ToString()+"_h1").gameObject.SetActive(true);
					move[0].AddComponent<BoxCollider2D>();
					move[0].AddComponent<OnPlayerCollideBoundary>() ;
				}else{
					move[i].transform.Find(move[i].name+"_hs").gameObject.SetActive(false);
					move[i].transform.Find(move[i].name+"_h1").gameObject.SetActive(true);
					move[i].AddComponent<BoxCollider2D>() ;
					move[i].AddComponent<OnPlayerCollideBoundary>() ;
				}
			}
			m_currentTestIsCorrect = false ;
			p_beaconMiddle.transform.position = new Vector3(move[0].transform.position.x+0.2f , 0 , 0);
			iTween.MoveTo(sunRect, iTween.Hash("y", -5.3 , "easeType", "linear", "speed", 5, "oncomplete", "Finish",
			                           "onCompleteTarget", this.gameObject));
		}
	}
	/// <summary>
	/// Shows the equals sign and the answer digits with their final children and ends the test as a
	/// pass.
	/// </summary>
	void moveEnd1(){
		Destroy(sunRect) ;
		for(int i = 0 ; i < NumHe.Count ; i++){
			if(i == 0){
				NumHe[i].transform.Find("=l").gameObject.SetActive(true) ;
				NumHe[i].transform.Find("-?").gameObject.SetActive(false) ;
			}else if(NumHe.Count > 2 && i == 1){
				NumHe[i].transform.GetComponent<SpriteRenderer>().enabled = false ;
				NumHe[i].transform.Find((int.Parse(NumHe[i].name)/10).ToString()+"_hs").gameObject.SetActive(false) ;
				NumHe[i].transform.Find((int.Parse(NumHe[i].name)/10).ToString()+"_l1").gameObject.SetActive(true) ;
			}else{
				NumHe[i].transform.GetComponent<SpriteRenderer>().enabled = false ;
				NumHe[i].transform.Find(NumHe[i].name+"_hs").gameObject.SetActive(false) ;
				NumHe[i].transform.Find(NumHe[i].name+"_l1").gameObject.SetActive(true) ;
			}
		}
		m_currentTestIsCorrect = true ;
		Finish();
	}
	/// <summary>
	/// Draws one blue line from each bird a1 to a2, inclusive, to just below obj, after removing
	/// the previous set so one bundle shows at a time. PosY lowers the bird end; callers pass 0,
	/// 0.4 or 0.7.
	/// </summary>
	void drawBundleLines(List<GameObject> L , GameObject obj , int a1,int a2,float PosY){
		for(int i = 0 ; i < ListLines .Count ; i ++ ){
			VectorLine .Destroy (ListLines) ;
		}
		ListLines.Clear();
		for(int i = 0 ; i < L.Count ; i ++){
			if(i >= a1 && i <= a2){
				// The bird end sits 0.7 times the grey sprite's height above the bird, less 0.02
				// and PosY.
				linePoints[0] = new Vector2(L[i].transform.position.x ,L[i].transform.position.y
				                            +BirdPrefab.transform.Find ("deleteBird").GetComponent<Renderer>().bounds.size.y*0.7f-0.02f-PosY) ;
				linePoints[1] = new Vector2(obj.transform.position.x,obj.transform.position.y-0.2f) ;
				line = new VectorLine("Line",linePoints, null ,0.05f) ;
				line.SetColor(Color.blue) ;
				line.Draw();
				ListLines.Add(line) ;
			}
		}
		// After drawing, the line canvas is set to world space at sorting order 0.
		if(GameObject.Find("VectorCanvas")){
			GameObject l = GameObject.Find ("VectorCanvas") ;
			l.GetComponent<Canvas>().renderMode = RenderMode .WorldSpace ;
			l.GetComponent<Canvas>().sortingOrder = 0  ;			
		}
	}
}
