/*
 * Runs a place-value quiz. Each test shows a number whose digits are all 1 to 9, lifts out the
 * digit at one randomly chosen place, and asks the player to pick the upper block naming that
 * place's value. InitGameVariables draws the numbers and target places for every test up front.
 * BuildSectionUI then lays out the digit row for m_currentTest and starts HeadAnimation, which
 * lifts the target digit and scatters place labels across the blocks. A click travels through
 * MouseActions to StartAnimation, which builds the chosen place value under the digit and scores
 * it through Finish, while NewTest destroys the test's objects and rebuilds the same index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UPNPlaceValueCloudsManager : SectionManager 
{
    /// <summary>
    /// Upper block row created in HeadAnimation; destroyed once a block is chosen or when the test
    /// is rebuilt.
    /// </summary>
    private GameObject upBlockGo;
    private GameObject downNumGo;
    /// <summary>
    /// Label objects of visible upper blocks still waiting for text; HeadAnimation adds 6 or 7
    /// entries and removes exactly as many, so it is empty between tests.
    /// </summary>
    private List<GameObject> numList = new List<GameObject>();
    /// <summary>
    /// Copy of the target digit that moves between rows; it carries the "x" label as a child.
    /// </summary>
    private GameObject compareGo;
    private GameObject groundGo;
    /// <summary>
    /// Second DownNum instance that shows the chosen place value as a digit followed by zeros.
    /// </summary>
    private GameObject BlockNumGo;

    /// <summary>
    /// One number per test, indexed by m_currentTest.
    /// </summary>
    private int[] numArr;
    /// <summary>
    /// Place index (0 = ones) of the digit asked about in each test; it matches the child names
    /// inside the DownNum instances.
    /// </summary>
    private int[] placeArr;

    private int m_currentTest;
    private int m_maxTest = 7;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// True while an animation runs; MouseActions ignores all input then.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
        private bool m_isDown;
        /// <summary>
        /// Object currently pressed or hovered; on tablets a release only counts over this same
        /// object.
        /// </summary>
        private GameObject m_obj;
        /// <summary>
        /// Values 0 to 6 are place indices; at levels other than 0 and 1 the member name is the
        /// text shown on a block.
        /// </summary>
        enum ChineseNum
        {
            个 = 0,
            十,
            百,
            千,
            万,
            十万,
            百万
        }

        /// <summary>
        /// Holder of digit sprites, looked up by child names such as white7 and black7.
        /// </summary>
        private GameObject AllSpritePrefab;
        private GameObject DownNumPrefab;
        private GameObject GroundPrefab;
        private GameObject UpBlocksPrefab;
        private GameObject m_iOSConfirmButton;
        private GameObject m_confirmedResult;
        // Use this for initialization
        void Start() 
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;

        // Needs numArr filled and m_currentTest set first, since it reads the current test's
        // digits.
        BuildSectionUI();
    }
	
	// Update is called once per frame
	void Update() 
    {
	
	}
    protected override void LoadAssetBundle()
    {

            AllSpritePrefab=p_assetBundle.LoadAsset<GameObject>("Section5_AllNumSprites");
            DownNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_DownNum");
            GroundPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Ground");
            UpBlocksPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_UpBlocks");

    }
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
       
        // One slot per test in the section.
        numArr = new int[m_maxTest];
        placeArr = new int[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        {
            // Levels 0 and 2 use four-digit numbers; every other level uses seven digits.
            if (m_currentLevel == 0 || m_currentLevel == 2)
            {
                for (int j = 0; j < 4; j++)
                {
                    // Adds a random digit from 1 to 9 at place j, so no digit is zero; digits
                    // 3,5,2,8 for j = 0..3 give 3 + 50 + 200 + 8000 = 8253.
                    numArr[i] += (int)Mathf.Pow(10, j) * UnityEngine.Random.Range(1, 10);
                }
                // Target place 0 to 3, always inside the four drawn digits.
                placeArr[i] = UnityEngine.Random.Range(0, 4);
            }else
            {
                for (int j = 0; j < 7; j++)
                {
                    numArr[i] += (int)Mathf.Pow(10, j) * UnityEngine.Random.Range(1, 10);
                }
                placeArr[i] = UnityEngine.Random.Range(0, 7);
            }       
        }

    }

    private void InitAllfont()
    {
    }

    private void InitiOSConfirmButton(Vector3 pos,Vector3 scale)
    {
    }
    protected override void BuildSectionUI()
    {
        p_player.transform.localPosition = new Vector3(-9, -3, 0);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("BG_section5");

            // StartAnimation leaves this flag set, so building the next test is where it is
            // cleared.
            m_duringAnimation = false;

         groundGo=GameObject.Instantiate(GroundPrefab);
        downNumGo = GameObject.Instantiate(DownNumPrefab);     
        
         
            int count = 7;
        // Shorter layout for four-digit levels: the millions group is hidden and the row shifted.
        if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            downNumGo.transform.Find("Millions").gameObject.SetActive(false);
            downNumGo.transform.position =new Vector3(-1,0,0);
        }
        for (int i = 0; i < count; i++)
        {
            if (m_currentLevel == 0 || m_currentLevel == 2)
            {
                // Children 4 to 6 are hidden for four-digit numbers but still get sprites below;
                // their digit works out to 0.
                if (i > 3)
                {
                    downNumGo.transform.Find(i.ToString()).gameObject.SetActive(false);
                }
            }
                // Digit at place i is floor((n mod 10^(i+1)) / 10^i); for 8253 and i = 1, 8253 mod
                // 100 = 53, /10 = 5.3, floor 5, so white5 and black5 are used.
                downNumGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = AllSpritePrefab.transform.Find("white" + (Mathf.Floor(numArr[m_currentTest] % Mathf.Pow(10, i + 1) / Mathf.Pow(10, i)).ToString())).GetComponent<SpriteRenderer>().sprite;
                downNumGo.transform.Find(i.ToString() + "/BlackBorder").GetComponent<SpriteRenderer>().sprite = AllSpritePrefab.transform.Find("black" + (Mathf.Floor(numArr[m_currentTest] % Mathf.Pow(10, i + 1) / Mathf.Pow(10, i)).ToString())).GetComponent<SpriteRenderer>().sprite;
                downNumGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(0f, (103f / 255), (174f / 255), 1);

        }
        StartCoroutine(HeadAnimation());
            
        

    }

    private void iOSMouseActions(GameObject sender ,string eventString)
    {
                    // On tablets a press only highlights and remembers the object; the answer
                    // fires on release over that same object, and leaving it cancels.
                    if (eventString == "down")
            {
                MouseEnter(sender);
            }
            if (eventString == "up")
            {
                if (m_obj == sender)
                {
                    m_obj = null;
                    MouseDown(sender);
                }
            }
            if (eventString == "exit")
            {
                if (m_obj == sender)
                {
                    MouseExit(sender);
                }
            }
    }
    protected override void MouseActions(GameObject sender,string eventString)//the name of the GameObject,the type of event(mouseenter,mousedown,mouseexit)
    {
        // All input, redo included, is ignored while an animation runs.
        if (m_duringAnimation == true)
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked == true)
            return;

        // Redo current level
        if (sender == p_redo && eventString == "down")
        {

            RedoCurrentTest();
        }
        // Status bar objects stop here after the base class has handled them, so they never reach
        // the block handlers.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

            if (ResourceManager.Instance.isTablet)
            {
                iOSMouseActions(sender,eventString);
            }
        else
        {

        // Desktop: hover enlarges, a press starts the answer, and any other event restores the
        // scale.
        if (eventString == "enter")
        {
            MouseEnter(sender);
        }
        else if (eventString == "down")
        {
            MouseDown(sender);
        }
        else
        {
            MouseExit(sender);
        }
        }
    }

    private void MouseDown(GameObject sender)
    {
        // The clicked object's name is read by StartAnimation as a place index.
        StartCoroutine(StartAnimation(sender));
    }

    private void MouseExit(GameObject sender)
    {
        m_isDown = false;
        m_obj = null;
        sender.transform.localScale = new Vector3(1, 1, 1);
    }

    private void MouseEnter(GameObject sender)
    {
        m_isDown = true;
        m_obj = sender;
        // Enlarged for highlight; MouseExit puts the scale back to 1.
        sender.transform.localScale = new Vector3(1.4f, 1.4f, 1);
    }

    private IEnumerator HeadAnimation()
    {
            m_duringAnimation = true;

            
            // Clones the digit at the target place so the copy can move while the original row
            // keeps its slot.
            compareGo = GameObject.Instantiate(downNumGo.transform.Find(placeArr[m_currentTest].ToString()).gameObject);
            compareGo.transform.position = downNumGo.transform.Find(placeArr[m_currentTest].ToString()).position;
            compareGo.GetComponent<SpriteRenderer>().color = new Vector4((84f / 255), (207f / 255), (49f / 255), 1);

            // Hides the original digit's sprite; the black border switched on after the delay
            // leaves an outline there.
            downNumGo.transform.Find(placeArr[m_currentTest].ToString()).GetComponent<SpriteRenderer>().enabled = false;

            yield return new WaitForSeconds(0.2f);
            downNumGo.transform.Find(placeArr[m_currentTest].ToString() + "/BlackBorder").gameObject.SetActive(true);
        
            iTween.MoveTo(compareGo, iTween.Hash("y", -1f, "easeType", "Linear", "time", 0.5f));
        
            yield return new WaitForSeconds(0.5f);
            // Green "x" placed under the lifted digit and parented to it, so it moves and is
            // destroyed with compareGo.
            GameObject x = new GameObject("x");
            x.AddComponent<TextMesh>().text = "x";
            x.transform.GetComponent<TextMesh>().color = new Vector4((84f / 255), (207f / 255), (49f / 255), 1);
            x.transform.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
            x.transform.GetComponent<TextMesh>().alignment = TextAlignment.Center;
            x.transform.GetComponent<TextMesh>().fontSize = 100;
            x.transform.GetComponent<TextMesh>().characterSize = 0.08f;
            x.AddComponent<SetSortingOrder>();
            x.transform.position = new Vector3(compareGo.transform.position.x, -1.6f, 0);
            x.transform.parent = compareGo.transform;


            upBlockGo=GameObject.Instantiate(UpBlocksPrefab);

            // Levels 0 and 2 drop block 3 and keep six blocks; other levels keep all seven.
            for (int i = 0; i < 7; i++)
            {
                if (m_currentLevel == 0 || m_currentLevel == 2)
                {
                    if (i == 3)
                    {
                        upBlockGo.transform.Find(i.ToString()).gameObject.SetActive(false);
                    }else
                    {
                        numList.Add(upBlockGo.transform.Find(i.ToString() + "/GameObject/Num").gameObject);
                    }
                }else
                {
                   numList.Add(upBlockGo.transform.Find(i.ToString() + "/GameObject/Num").gameObject);
                }

               
                
            }
            // One label per kept block, so every entry of numList is used and removed.
            int textCount;
            if (m_currentLevel == 0||m_currentLevel == 2)
            {
                textCount = 6;
            }else
            {
                textCount =7;
            }
            for (int i = 0; i < textCount; i++)
                {
                    // Levels 0 and 1 label with numerals, other levels with ChineseNum names.
                    if (m_currentLevel == 0 ||m_currentLevel==1)
                    {
                    
                        // Each place value goes to a random remaining block, so label order
                        // changes per test.
                        int a = UnityEngine.Random.Range(0, numList.Count - 0);
                        numList[a].transform.GetComponent<TextMesh>().text = ((int)Mathf.Pow(10, i)).ToString();
                    
                        // Values from place 3 up use thousand groups: i = 4 gives 10 plus ",000",
                        // shown as 10,000; i = 6 gives 1,000,000.
                        if (i >= 3)
                        {
                            numList[a].transform.GetComponent<TextMesh>().text = ((int)Mathf.Pow(10, i-3)).ToString()+",000";
                        }
                        if (i >= 6)
                        {
                            numList[a].transform.GetComponent<TextMesh>().text = ((int)Mathf.Pow(10, i-6)).ToString()+",000,000";
                        }
                        // The block node is renamed to the place index, the same kind of name
                        // StartAnimation parses from sender.name.
                        numList[a].transform.parent.name = i.ToString();
                        numList.Remove(numList[a]);
                    }else
                    {
                        int a = UnityEngine.Random.Range(0, numList.Count - 0);
                        numList[a].transform.GetComponent<TextMesh>().text = ((ChineseNum)(i)).ToString();
                        numList[a].transform.parent.name = i.ToString();
                        numList.Remove(numList[a]);
                        
                    }
                }
           
        m_duringAnimation = false;
    }



    private IEnumerator StartAnimation(GameObject sender)
    {


            // Not cleared in this method; input stays blocked until BuildSectionUI builds the next
            // test.
            m_duringAnimation = true;

            // Detached first so destroying upBlockGo below does not take the chosen block with it.
            sender.transform.parent = null;
            sender.transform.Find("Block").GetComponent<SpriteRenderer>().enabled = false;
            iTween.MoveTo(sender, iTween.Hash("x", compareGo.transform.position.x, "y", -1.8f, "easeType", "Linear", "time", 1));
            yield return new WaitForSeconds(1f);
            
            Destroy(upBlockGo);
            
            yield return new WaitForSeconds(0.2f);


            BlockNumGo = GameObject.Instantiate(DownNumPrefab);
            // Shifts the new row so its child at the chosen place lands at compareGo's x: with
            // downNumGo at -1, its child at 1.5 and compareGo at 3, x = -1 - (1.5 - 3) = 0.5,
            // which puts that child at 3.
            BlockNumGo.transform.position = new Vector3(downNumGo.transform.position.x-(downNumGo.transform.Find(sender.name).position.x-compareGo.transform.position.x),-2.4f,0);
            // Group separators are hidden when the chosen place is below them: millions below
            // place 6, thousands below place 3.
            if (int.Parse(sender.name) < 6)
        {
            BlockNumGo.transform.Find("Millions").gameObject.SetActive(false);
            if (int.Parse(sender.name) < 3)
            {
                BlockNumGo.transform.Find("Thousands").gameObject.SetActive(false);
            }
        }
            for (int i = 0;  i<7;i++)
            {
                // Shows 10^place: zeros below the chosen place, a 1 at it and nothing above, so
                // place 3 shows 1000.
                if (i < (int.Parse(sender.name) + 1))
                {
                    BlockNumGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = AllSpritePrefab.transform.Find("white0").GetComponent<SpriteRenderer>().sprite;
                    if (i == int.Parse(sender.name))
                    {
                        BlockNumGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = AllSpritePrefab.transform.Find("white1").GetComponent<SpriteRenderer>().sprite;
                    }
                   


                    BlockNumGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(0f,(103f/255),(174f/255),1);
                }else
                {
                    BlockNumGo.transform.Find(i.ToString()).gameObject.SetActive(false);
                }

            }
            
            sender.SetActive(false);
            yield return new WaitForSeconds(1f);

            compareGo.transform.Find("x").gameObject.SetActive(false);
            


            // The lifted digit covers the 1, so the row reads digit × 10^place; the 1 is hidden
            // mid-move and compareGo then joins the row.
            iTween.MoveTo(compareGo, iTween.Hash("position", BlockNumGo.transform.Find(sender.name).position, "easeType", "Linear", "time",  0.5f));
            yield return new WaitForSeconds(0.2f);
            BlockNumGo.transform.Find(sender.name).gameObject.SetActive(false);
            yield return new WaitForSeconds(0.3f);

            compareGo.transform.parent = BlockNumGo.transform;
            
            
            // Moving to downNumGo's x lines each column up with the same place in the original
            // number.
            iTween.MoveTo(BlockNumGo, iTween.Hash("x", downNumGo.transform.position.x, "y", -1, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.8f);
            

            // Correct only when the chosen block's place equals the target place.
            if (placeArr[m_currentTest] == int.Parse(sender.name))
            {

                
                m_currentTestIsCorrect = true;
                
                // Reparented before the fade below, so the lifted digit keeps full colour and
                // returns to its slot in the original row.
                compareGo.transform.parent = downNumGo.transform;

                compareGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 5;
                iTween.MoveTo(compareGo, iTween.Hash("position", downNumGo.transform.Find(sender.name).position, "easeType", "Linear", "time", 0.5f));
				foreach (Transform child in BlockNumGo.transform)
                {
					child.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f, (103f / 255), (174f / 255), 0.1f);
                }
				yield return new WaitForSeconds(0.5f);
                
                downNumGo.transform.Find(sender.name).gameObject.SetActive(false);

                BlockNumGo.SetActive(false);
                Finish();
            }else
            {

                m_currentTestIsCorrect = false;
				foreach (Transform child in BlockNumGo.transform)
                {
					// Every other column fades; the lifted digit stays bright.
					if(child!=compareGo.transform)
					{
						child.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f, (103f / 255), (174f / 255), 0.1f);
					}
                }
                iTween.MoveTo(BlockNumGo, iTween.Hash("y", BlockNumGo.transform.position.y + 0.2f, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.5f);
                foreach (Transform child in BlockNumGo.transform)
                {
					if (child!=compareGo.transform)
                    {
                        
                        child.transform.GetComponent<SpriteRenderer>().color = new Vector4((214f/255),(45f/255),(72f/255),0.1f);
                        // Group separators swap their sprite for a child object tinted the same
                        // faded red.
                        if (child.name == "Millions" ||child.name == "Thousands" )
                        {
                            child.GetComponent<SpriteRenderer>().enabled = false;
                            child.transform.Find("GameObject").gameObject.SetActive(true);
                            child.transform.Find("GameObject").GetComponent<SpriteRenderer>().color= new Vector4((214f/255),(45f/255),(72f/255),0.1f);
                        }
                    }else
                    {
                        
                        child.transform.GetComponent<SpriteRenderer>().color = new Vector4((214f/255),(45f/255),(72f/255),1);
                    }
                }
                iTween.MoveTo(BlockNumGo, iTween.Hash("y", -4, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                p_beaconMiddle.transform.position = new Vector3(BlockNumGo.transform.Find(sender.name).position.x, 0, 0);

                Finish();
            }
        // The chosen block was detached from upBlockGo, so it is destroyed on its own.
        Destroy(sender);
    }

    private void Finish()//finish one test
    {
        // Only a correct answer advances m_currentTest; after a failure the index stays, so a
        // rebuilt test uses the same number and place.
        if(m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Fraction of tests passed; 3 of 7 gives about 0.43.
            float progress = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }


    /// <summary>
    /// Waits one second, then reports the test finished through OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
        // Destroys every object made for the test, the "x" label going with compareGo, before
        // BuildSectionUI rebuilds from the current index.
        Destroy(upBlockGo);
        Destroy(compareGo);
        Destroy(BlockNumGo);
        Destroy(downNumGo);
        Destroy(groundGo);


            BuildSectionUI();
    }

    /// <summary>
    /// Clear the history of this test and restart the test.
    /// </summary>
    private void RedoCurrentTest(){
        if (m_duringAnimation)
            return;
        ChangeiOSConfirmButton(false);
        // Cleared before rebuilding so the current test starts over with the same number.
        m_currentTestIsCorrect = false;
        NewTest();

    }


    private void InitBarrier()
    {
    }

   
}
