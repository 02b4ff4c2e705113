/*
 * Runs one section of an equal-division exercise in which cake cut lines are placed in twelfths of
 * a turn (30 degrees per step), and the cut cake is scored on whether its pieces come out equal.
 * InitGameVariables builds every cut layout up front for all tests, and BuildSectionUI draws the
 * layout for the current test from those arrays. At level 0 the player picks one of four pre-cut
 * cakes; at level 1 the player nudges one cut line of a single cake by one step with a knife
 * arrow. Clicks go through MouseActions to StartAnimation, which splits the cake into pieces,
 * slides them onto the bottom dishes, checks the spacing and calls Finish. NewTest and
 * RedoCurrentTest destroy the shared "Parent" object and rebuild the scene from the same stored
 * arrays.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class ExploreEqualDivisionManager : SectionManager
{
    /// <summary>
    /// Bottom target dishes for the current test; piece i of the cut cake is moved onto
    /// dishList[i], so its count must match the number of cuts.
    /// </summary>
    List<GameObject> dishList=new List<GameObject>();
    private GameObject parentGo;
    private GameObject tableGo;

    /// <summary>
    /// Number of cut lines, and so of pieces, for each test; each entry is 2, 3 or 4.
    /// </summary>
    private int[] numArr;

    /// <summary>
    /// Index of the current test; it advances only on a correct answer, so a failed test is rebuilt
    /// from the same layout.
    /// </summary>
    private int m_currentTest;
    private int m_maxTest = 7;
    private bool m_currentTestIsCorrect;
    private GameObject m_obj;
    /// <summary>
    /// Set when a cut animation starts and cleared only by BuildSectionUI, so clicks and redo are
    /// ignored until the next scene build.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel;

    /// <summary>
    /// At level 0 it starts with the four candidate dishes; at level 1 it starts empty and collects
    /// the cut pieces, which keeps pieces and dishList indexes aligned.
    /// </summary>
    List<GameObject> cakeList=new List<GameObject>();
    /// <summary>
    /// Cut positions in steps of 30 degrees, with values from 1 to 12. Level 0 stores four arrays
    /// per test (test t uses entries 4t to 4t+3); level 1 stores one array per test.
    /// </summary>
    List<int[]> rotateNumList=new List<int[]>();
    private bool m_isDown;
    
    private GameObject Section_Prefab;
    private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult; 
    

    // Use this for initialization
    void Start()
    {
		// The order matters: LoadAssetBundle sets Section_Prefab and InitGameVariables fills
		// rotateNumList, and BuildSectionUI reads both.
		base.BuildCommonUI ();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
      
    }

    // Update is called once per frame
    void Update()
    {
    }

    protected override void LoadAssetBundle()
    {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
    }

    protected override void InitGameVariables()
    {
        // Both levels generate all m_maxTest layouts at once. Any level other than 0 or 1 leaves
        // rotateNumList empty.
        m_currentLevel = GameController.Instance.currentLevel;
        numArr=new int[m_maxTest];
        if(m_currentLevel==0)
        {
            // gNum[i] is the index (0 to 3) of the one cake in test i whose cuts are evenly
            // spaced; the other three get uneven cuts.
            int[] gNum=new int[m_maxTest];
            for(int i=0;i<m_maxTest;i++)
            {
                numArr[i]=UnityEngine.Random.Range(2,5);
                gNum[i]=UnityEngine.Random.Range(0,4);
                // Adds four arrays per test in order, so the cake at position j of test i ends up
                // at rotateNumList[i*4+j].
                for(int j=0;j<4;j++)
                {
                    int[] rotateNum=new int[numArr[i]];
                    if(numArr[i] == 2)
                    {
                         if(j!=gNum[i])
                         {
                            // Range(1,12) yields 1 to 11. A pair that is equal or exactly 6 apart
                            // (for example 3 and 9) would be an even halving, so it is rejected
                            // and j-- repeats the same cake slot.
                            rotateNum[0]=UnityEngine.Random.Range(1,12);
                            rotateNum[1]=UnityEngine.Random.Range(1,12);
                            if(rotateNum[0]==rotateNum[1] || (Mathf.Abs(rotateNum[0]-rotateNum[1]))==6)
                            {
                                j--;
                                continue;
                            }
                            else
                            {
                                rotateNumList.Add(rotateNum);
                            }
                         }
                         else
                         {
                             // The correct halving puts the second cut half a turn (6 steps) away,
                             // for example 8 gives 2 and 4 gives 10.
                             rotateNum[0]=UnityEngine.Random.Range(1,12);
                             if(rotateNum[0]>6)
                             {
                                 rotateNum[1]=rotateNum[0]-6;
                             }
                             else
                             {
                                   rotateNum[1]=rotateNum[0]+6;
                             }
                             rotateNumList.Add(rotateNum);
                         }
                    }
                    else if(numArr[i] == 3)
                    {
                        if(j!=gNum[i])
                        {
                            // The second cut is drawn from 1 to 12 with the first value removed,
                            // and it is then removed as well, so the third draw cannot repeat
                            // either one.
                            rotateNum[0]=UnityEngine.Random.Range(1,12);
                            List<int> numList=new List<int>();
                            for(int n=1;n<13;n++)
                            {
                                if(n!=rotateNum[0])
                                {
                                    numList.Add(n);
                                }
                            }
                            rotateNum[1]=numList[UnityEngine.Random.Range(0,numList.Count)];
                            numList.Remove(rotateNum[1]);
                            // If the first two cuts are already a multiple of 4 apart, an even
                            // third could complete the pattern, so the third is placed one step
                            // before one of them instead. For example, 5 and 9 give a third cut of
                            // 4.
                            if(Mathf.Abs(rotateNum[0]-rotateNum[1])%4==0)
                            {
                                if(rotateNum[0]>1 && rotateNum[0]<12)
                                {
                                    rotateNum[2]=rotateNum[0]-1;
                                }
                                else
                                {
                                    rotateNum[2]=rotateNum[1]-1;
                                }
                            }
                            else
                            {
                                rotateNum[2]=numList[UnityEngine.Random.Range(0,numList.Count)];
                            }
                            rotateNumList.Add(rotateNum);
                        }
                        else
                        {
                            // Even thirds are 4 steps apart: a start of 1 to 4 gives layouts such
                            // as 2, 6, 10.
                            rotateNum[0]=UnityEngine.Random.Range(1,5);
                            rotateNum[1]=rotateNum[0]+4;
                            rotateNum[2]=rotateNum[0]+8;
                            rotateNumList.Add(rotateNum);
                        }
                    }
                    else if(numArr[i] == 4)
                    {
                        if(j!=gNum[i])
                        {
                            // Three distinct cuts are drawn the same way as in the three-piece
                            // case.
                            rotateNum[0]=UnityEngine.Random.Range(1,12);
                            List<int> numList=new List<int>();
                            for(int n=1;n<13;n++)
                            {
                                if(n!=rotateNum[0])
                                {
                                    numList.Add(n);
                                }
                            }

                            rotateNum[1]=numList[UnityEngine.Random.Range(0,numList.Count)];
                            numList.Remove(rotateNum[1]);

                            rotateNum[2]=numList[UnityEngine.Random.Range(0,numList.Count)];
                            numList.Remove(rotateNum[2]);
                            
                            // When the second and third cuts are both multiples of 3 away from the
                            // first, the fourth cut is placed one step before the first of the
                            // three that lies between 2 and 11, which avoids an even quarter
                            // pattern.
                            if(Mathf.Abs(rotateNum[0]-rotateNum[1])%3==0 && Mathf.Abs(rotateNum[0]-rotateNum[2])%3==0)
                            {
                                if(rotateNum[0]>1 && rotateNum[0]<12)
                                {
                                    rotateNum[3]=rotateNum[0]-1;
                                }
                                else if(rotateNum[1]>1 && rotateNum[1]<12)
                                {
                                    rotateNum[3]=rotateNum[1]-1;
                                }
                                else if(rotateNum[2]>1 && rotateNum[2]<12)
                                {
                                    rotateNum[3]=rotateNum[2]-1;
                                }
                            }
                            else
                            {
                                rotateNum[3]=numList[UnityEngine.Random.Range(0,numList.Count)];
                            }
                            rotateNumList.Add(rotateNum);
                        }
                        else
                        {
                            // Even quarters are 3 steps apart: a start of 1 to 3 gives layouts
                            // such as 2, 5, 8, 11.
                            rotateNum[0]=UnityEngine.Random.Range(1,4);
                            rotateNum[1]=rotateNum[0]+3;
                            rotateNum[2]=rotateNum[0]+6;
                            rotateNum[3]=rotateNum[0]+9;
                            rotateNumList.Add(rotateNum);
                        }
                    }
                }   
             }
            // Sorts each level-0 array in ascending order with a pairwise exchange sort.
            // StartAnimation's piece building relies on this, because it treats neighbouring
            // entries as the edges of one piece.
            foreach(int[] arr in rotateNumList)
            {
                for(int i=0;i<arr.Length;i++)
                {
                    for(int j=i+1;j<arr.Length;j++)
                    {
                        if(arr[i]>arr[j])
                        {
                            int a=arr[i];
                            arr[i]=arr[j];
                            arr[j]=a;
                        }
                    }
                }
            }
        }else if(m_currentLevel==1)
        {
            // Each level-1 layout is one step away from even: moving a single cut line by 30
            // degrees fixes it. The arrays are built in ascending order, so no sort is needed.
            for(int i=0;i<m_maxTest;i++)
            {
                numArr[i]=UnityEngine.Random.Range(2,5);
                int[] rotateNum=new int[numArr[i]];
                if(numArr[i]==2)
                {
                    // The gap is 5 or 7 instead of 6. For example, 3 gives 8 or 10.
                    rotateNum[0]=UnityEngine.Random.Range(2,6);
                    int r=UnityEngine.Random.Range(0,2);
                    if(r==0)
                    {
                        rotateNum[1]=rotateNum[0]+5;
                    }
                    else
                    {
                        rotateNum[1]=rotateNum[0]+7;
                    }
                    rotateNumList.Add(rotateNum);
                }
                else if(numArr[i]==3)
                {
                    rotateNum[0]=UnityEngine.Random.Range(2,5);
                    int r=UnityEngine.Random.Range(0,2);
                    if(r==0)
                    {
                        r=UnityEngine.Random.Range(0,2);
                        if(r==0)
                        {
                            rotateNum[1]=rotateNum[0]+3;
                        }
                        else
                        {
                            rotateNum[1]=rotateNum[0]+5;
                        }
                        rotateNum[2]=rotateNum[0]+8;
                    }
                    else
                    {
                        r=UnityEngine.Random.Range(0,2);
                        // Forcing +7 when the start is 4 keeps the last cut at 11 rather than 13,
                        // so every value stays within 12.
                        if(r==0 || rotateNum[0]==4)
                        {
                            rotateNum[2]=rotateNum[0]+7;
                        }
                        else
                        {
                            rotateNum[2]=rotateNum[0]+9;
                        }
                        rotateNum[1]=rotateNum[0]+4;
                    }
                    rotateNumList.Add(rotateNum);
                }
                else if(numArr[i]==4)
                {
                    // The first gap is always 3, and exactly one of the later cuts is one step off
                    // its even position.
                    rotateNum[0]=UnityEngine.Random.Range(2,4);
                    rotateNum[1]=rotateNum[0]+3;
                    int r=UnityEngine.Random.Range(0,2);
                    if(r==0)
                    {
                        r=UnityEngine.Random.Range(0,2);
                        if(r==0)
                        {
                            rotateNum[2]=rotateNum[0]+5;
                        }
                        else
                        {
                            rotateNum[2]=rotateNum[0]+7;
                        }
                        rotateNum[3]=rotateNum[0]+9;
                    }
                    else
                    {
                        r=UnityEngine.Random.Range(0,2);
                        // With a start of 3, +10 would give 13, so +8 is forced to stay within 12.
                        if(r==0 || rotateNum[0]==3)
                        {
                            rotateNum[3]=rotateNum[0]+8;
                        }
                        else
                        {
                            rotateNum[3]=rotateNum[0]+10;
                        }
                        rotateNum[2]=rotateNum[0]+6;
                    }
                    rotateNumList.Add(rotateNum);
                }
            }
        }
    }
    
    private void InitAllfont()
    {
        Font font = ResourceManager.Instance.defaultChineseFont; 
    }
    
    
    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {

    }
    
    protected override void BuildSectionUI()
    {
        p_player.transform.position=new Vector3(-9,-3.7f,0);
        GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = 
            p_assetBundle.LoadAsset<Sprite>("section2_Bg");

		m_duringAnimation = false;

        // All dishes, cakes and cut pieces hang under this object, so NewTest can clear the scene
        // by destroying it.
        parentGo=new GameObject("Parent");
        
		// The table is not parented under parentGo, so destroying parentGo leaves it in place.
		tableGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Table").gameObject);
		tableGo.transform.position = new Vector3 (-0.6f, 2.5f, 0);
        
        GameObject newObj;

        if(m_currentLevel == 0)
        {
                // Lays out four candidate dishes 3.2 units apart, named "0" to "3". StartAnimation
                // parses these names back into the rotateNumList index.
                for(int i=0;i<4;i++)
                {
                    newObj= GameObject.Instantiate (Section_Prefab.transform.Find ("Dish").gameObject);
                    newObj.transform.parent = parentGo.transform;
                    newObj.transform.position = new Vector3 (-4.8f + (3.2f * i), 2.8f, 0);
                    newObj.name=i.ToString();
                    cakeList.Add(newObj);
                    
                    GameObject go = GameObject.Instantiate (Section_Prefab.transform.Find ("Cake1").gameObject);
                    go.transform.parent=cakeList[i].transform;
                    go.transform.localPosition=Vector3.zero;
                    // Reads the level-0 layout for this dish as rotateNumList[m_currentTest*4+i].
                    for(int j=0;j<rotateNumList[m_currentTest*4+i].Length;j++)
                    {
                        GameObject fillGo = GameObject.Instantiate (Section_Prefab.transform.Find ("FillLine").gameObject);
                        // Each value is turned into an angle of 30 degrees per step, for example 4
                        // gives 120 degrees. Lines are named by their index so they can be found
                        // and hidden later.
                        fillGo.transform.eulerAngles=new Vector3(0,0,30*rotateNumList[m_currentTest*4+i][j]);
                        fillGo.transform.parent=go.transform;
                        fillGo.transform.localPosition=Vector3.zero;
                        fillGo.name=j.ToString();
                    }
                }
        }else if(m_currentLevel==1)
        {
            newObj= GameObject.Instantiate (Section_Prefab.transform.Find ("Dish").gameObject);
            newObj.transform.parent = parentGo.transform;
            newObj.transform.position = new Vector3 (0, 2.8f, 0);
            
            GameObject go=GameObject.Instantiate (Section_Prefab.transform.Find ("Cake1").gameObject);
            // The whole-cake collider is turned off so that only the knife parts under each cut
            // line take clicks.
            go.transform.GetComponent<BoxCollider2D>().enabled=false;
            go.transform.parent=newObj.transform;
            go.transform.localPosition=Vector3.zero;

            for(int i=0;i<rotateNumList[m_currentTest].Length;i++)
            {
                go = GameObject.Instantiate (Section_Prefab.transform.Find ("FillLine").gameObject);
                // Every cut line gets its own knife child; StartAnimation climbs from the clicked
                // Left/Right part through knife and line to this dish.
                GameObject knifeGo=GameObject.Instantiate (Section_Prefab.transform.Find ("Knife").gameObject);
                knifeGo.transform.parent=go.transform;
                go.transform.eulerAngles=new Vector3(0,0,30*rotateNumList[m_currentTest][i]);
                go.transform.parent=newObj.transform;
                go.transform.localPosition=Vector3.zero;
                go.name=i.ToString();
            }
        }

        // Spacing depends on the piece count: 2 dishes sit 6 units apart, 3 dishes 4.8 units apart
        // and 4 dishes 3.2 units apart.
        for(int j=0;j<numArr[m_currentTest];j++)
        {
            newObj= GameObject.Instantiate (Section_Prefab.transform.Find ("Dish").gameObject);
            newObj.transform.parent = parentGo.transform;
            if(numArr[m_currentTest] == 2)
            {
                 newObj.transform.position = new Vector3 (-3f +( 6 * j), -2f, 0);
            }
            else if(numArr[m_currentTest] == 3)
            {
                 newObj.transform.position = new Vector3 (-4.8f + (4.8f * j), -2f, 0);
            }
            else if(numArr[m_currentTest] ==4)
            {
                 newObj.transform.position = new Vector3 (-4.8f + (3.2f * j), -2f, 0);
            }
          dishList.Add(newObj);
        }

    }
    
    /// <summary>
    /// On tablets a press highlights the object and remembers it in m_obj. Only a release on that
    /// same object triggers the cut, and an exit on it removes the highlight.
    /// </summary>
    private void iOSMouseActions (GameObject sender, string eventString)
    { 
        if (eventString == "down") { 
            MouseEnter(sender);
        }
        if (eventString == "up" && m_obj == sender) 
        {
            m_obj = null;
            MouseDown(sender);
        }
        
        if(eventString =="exit" && m_obj==sender)
        {
            MouseExit(sender);
        }
        
    }

    protected override void MouseActions (GameObject sender, string eventString)
    {
        // Input is ignored while a cut plays out; the base class is not reached either.
        if(m_duringAnimation)
        {
            return;
        }
        base.MouseActions (sender, eventString);
        if (p_blocked) {
            return;
        } 
         if (sender == p_redo)
        {
            if (eventString == "down")
            {
                RedoCurrentTest();
            }
        }
        // Returns early for objects under the status bar, so they never reach the highlight or cut
        // handlers, which expect an "Enter" child.
        if(sender.transform.parent==p_statusBar.transform)
        {
            return;
        }
        if(ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender,eventString);
        }
        else
        {
            // On desktop any event other than "enter" or "down" counts as leaving and removes the
            // highlight.
            if(eventString=="enter")
            {
                MouseEnter(sender);
            }
            else if(eventString=="down")
            {
                MouseDown(sender);
            }
            else
            {
                MouseExit(sender);
            }
        }
    }

    void MouseDown(GameObject sender)
    {
        // The cut runs as a coroutine so that the timed waits between animation steps do not block
        // the frame.
        StartCoroutine(StartAnimation(sender));

        
    }

    private void MouseExit(GameObject sender)
    {
        m_isDown=false;
        m_obj=null;
        // At level 1 the sender is a Left or Right arrow, so the knife above it is highlighted or
        // cleared along with it.
        if(m_currentLevel==0)
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }
        else
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
            sender.transform.parent.Find("Enter").gameObject.SetActive(false);
        }
    }

    private void MouseEnter(GameObject sender)
    {
        m_isDown=true;
        m_obj=sender;
        if(m_currentLevel==0)
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
        else
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
            sender.transform.parent.Find("Enter").gameObject.SetActive(true);
        }
    }

    IEnumerator StartAnimation(GameObject sender)
    {
        // Set before anything moves, so that further clicks and redo are ignored until the scene
        // is rebuilt.
        m_duringAnimation=true;
        MouseExit(sender);
        if(m_currentLevel==0)
        {
            // Hides the other three candidate dishes and slides the chosen one to the centre over
            // 0.5 seconds before it is cut.
            foreach(GameObject go in cakeList)
            {
                if(go!=sender.transform.parent.gameObject)
                {
                    go.SetActive(false);
                }
			}
			iTween.MoveTo(sender.transform.parent.gameObject, iTween.Hash("x", 0,"easeType", "Linear","time",0.5f));
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            // Hides the knife on every cut line, then re-shows only the knife that was clicked,
            // with its two arrow parts hidden.
            for(int i=0; i<numArr[m_currentTest];i++)
            {
                //隐藏每条切割线上的刀
                sender.transform.parent.parent.parent.Find(i.ToString()+"/Knife(Clone)").gameObject.SetActive(false);
                
				sender.transform.parent.gameObject.SetActive(true);
                //隐藏掉一开始那两个刀片
				sender.transform.parent.Find("Left").gameObject.SetActive(false);
				sender.transform.parent.Find("Right").gameObject.SetActive(false);
            }

            // Works on a copy so that the stored layout stays unchanged and a retry or redo
            // rebuilds the original cuts.
            int[] newRotateNum=new int[rotateNumList[m_currentTest].Length];
            for(int i=0;i<newRotateNum.Length;i++)
            {
                newRotateNum[i]=rotateNumList[m_currentTest][i];
            }
            if(sender.name=="Left")
            {
                newRotateNum[int.Parse(sender.transform.parent.parent.name)]=
                newRotateNum[int.Parse(sender.transform.parent.parent.name)]+1;
                iTween.RotateTo(sender.transform.parent.parent.gameObject,iTween.Hash("z",
                sender.transform.parent.parent.eulerAngles.z+30,"easeType","Linear","time",0.5f));
            }
            else
            {
                newRotateNum[int.Parse(sender.transform.parent.parent.name)]=
                newRotateNum[int.Parse(sender.transform.parent.parent.name)]-1;
                 iTween.RotateTo(sender.transform.parent.parent.gameObject,iTween.Hash("z",
                sender.transform.parent.parent.eulerAngles.z-30,"easeType","Linear","time",0.5f));
            }

            // Waits a full second, longer than the 0.5-second rotation, before hiding the knife
            // and splitting the cake.
            yield return new WaitForSeconds(1.0f);

			sender.transform.parent.gameObject.SetActive(false);

            //创建切割后分好的蛋糕
            for(int i=0;i<newRotateNum.Length;i++)
            {
                // Each "Cake" piece has twelve segment children named "1" to "12", and a piece
                // shows the segments between two neighbouring cuts.
                GameObject go=GameObject.Instantiate(Section_Prefab.transform.Find("Cake").gameObject);
                go.transform.position=sender.transform.parent.parent.parent.Find("Cake1(Clone)").position;
                go.transform.parent=parentGo.transform;
                cakeList.Add(go);
                if(i==0)
                {
                    // The first piece wraps around the top: segments 1 up to the first cut, plus
                    // every segment after the last cut. For [2,6,10] that is 1, 2, 11 and 12.
                    for(int j=1;j<=newRotateNum[0];j++)
                    {
                        go.transform.Find(j.ToString()).gameObject.SetActive(true);
                    }
                    // A last cut at 12 leaves no segments after it, so the wrap part is skipped.
                    if(newRotateNum[newRotateNum.Length-1]!=12)
                    {
                        for(int j=newRotateNum[newRotateNum.Length-1]+1;j<=12;j++)
                        {
                            go.transform.Find(j.ToString()).gameObject.SetActive(true);
                        }
                    }
                }else if(i==newRotateNum.Length-1)
                {
                    Debug.Log(newRotateNum.Length);
                    // The last piece runs from just after the second-to-last cut up to the last
                    // cut.
                    for(int j=newRotateNum[newRotateNum.Length-2]+1;j<=newRotateNum[newRotateNum.Length-1];j++)
                    {
                        // A cut moved from 12 to 13 by Left crosses the top. Segment 1 is then
                        // handed from the first piece to this last piece, and the loop stops at
                        // 12.
                        if(j>12)
                        {
                            cakeList[0].transform.Find("1").gameObject.SetActive(false);
                            cakeList[cakeList.Count-1].transform.Find("1").gameObject.SetActive(true);
                            break;
                        }
                        go.transform.Find(j.ToString()).gameObject.SetActive(true);
                    }
                }
                else
                {
                     for(int j=newRotateNum[i-1]+1;j<=newRotateNum[i];j++)
                    {
                        go.transform.Find(j.ToString()).gameObject.SetActive(true);
                    }
                }
            }
            // The whole cake is hidden once its pieces are on screen at the same spot.
            sender.transform.parent.parent.parent.Find("Cake1(Clone)").gameObject.SetActive(false);
            
            // Pieces slide to their dishes one after another, 0.7 seconds apart. As each later
            // piece leaves, the drawn line of the previous cut is hidden, and the last cut's line
            // goes with the final piece.
            for(int i=0;i<cakeList.Count;i++)
            {
                iTween.MoveTo(cakeList[i],iTween.Hash("position",dishList[i].transform.position, "easeType", "Linear","time",1.0f));
                if(i>0)
                {
                    sender.transform.parent.parent.parent.Find((i-1).ToString()+"/FillLine").gameObject.SetActive(false);
                }
                if(i==cakeList.Count-1)
                {
                    sender.transform.parent.parent.parent.Find((cakeList.Count-1).ToString()+"/FillLine").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.7f);
            }
            yield return new WaitForSeconds(0.5f);

			m_currentTestIsCorrect=true;
            // The pieces are even when every gap between neighbouring cuts is a multiple of 12
            // divided by the piece count. For example, [2,6,10] has gaps 4 and 4 with 12/3 = 4,
            // which is correct, while [2,5,10] fails at 3 % 4.
            for(int i=0;i<newRotateNum.Length-1;i++)
            {
                if((newRotateNum[i+1]-newRotateNum[i])%(12/newRotateNum.Length)!=0)
                {
                    m_currentTestIsCorrect=false;
                    break;
                }
            }
        }
        if(m_currentLevel==0)
        {
            // The clicked cake's dish name gives its position (0 to 3), which selects the stored
            // layout for this test.
            int index=int.Parse(sender.transform.parent.name);
            int[] newRotateNum=rotateNumList[m_currentTest*4+index];
            sender.transform.GetComponent<SpriteRenderer>().enabled=false;
            // This local list shadows the field, so the field's list of candidate dishes is left
            // as it was.
            List<GameObject> cakeList=new List<GameObject>();
            //创建切割后分好的蛋糕
            for(int i=0;i<newRotateNum.Length;i++)
            {
                GameObject go=GameObject.Instantiate(Section_Prefab.transform.Find("Cake").gameObject);
                go.transform.position=sender.transform.position;
                go.transform.parent=parentGo.transform;
                cakeList.Add(go);
				if (i == 0) {
					for (int j = 1; j <= newRotateNum [0]; j++) {
						go.transform.Find (j.ToString ()).gameObject.SetActive (true);
					}
					if (newRotateNum [newRotateNum.Length - 1] != 12) {
						for (int j = newRotateNum [newRotateNum.Length - 1] + 1; j <= 12; j++) {
							go.transform.Find (j.ToString ()).gameObject.SetActive (true);
						}
					}
				} else if (i == newRotateNum.Length - 1) {
					for (int j = newRotateNum [newRotateNum.Length - 2] + 1; j <= newRotateNum [newRotateNum.Length - 1]; j++) {
						go.transform.Find (j.ToString ()).gameObject.SetActive (true);
					}
				} else {
					for (int j = newRotateNum [i - 1] + 1; j <= newRotateNum [i]; j++) {
						go.transform.Find (j.ToString ()).gameObject.SetActive (true);
					}
				}
			}
            
            // The cut-line children named by index are hidden one by one as the pieces leave, and
            // the clicked cake itself is hidden with the last piece.
            for(int i=0;i<cakeList.Count;i++)
            {
                iTween.MoveTo(cakeList[i],iTween.Hash("position",dishList[i].transform.position, "easeType", "Linear","time",1.0f));
                if(i>0)
                {
                    sender.transform.Find((i-1).ToString()).gameObject.SetActive(false);
                }
                if(i==cakeList.Count-1)
                {
                    sender.SetActive(false);
                }
                yield return new WaitForSeconds(0.7f);
            }
            yield return new WaitForSeconds(0.5f);

            // Uses the same gap test as level 1 on the sorted stored layout, so only the evenly
            // cut cake (index gNum) passes.
            m_currentTestIsCorrect=true;
            for(int i=0;i<newRotateNum.Length-1;i++)
            {
                if((newRotateNum[i+1]-newRotateNum[i])%(12/newRotateNum.Length)!=0)
                {
                    m_currentTestIsCorrect=false;
                    break;
                }
            }
        }

        // A wrong cut flashes the "False" marker on every dish twice (0.2 seconds on, 0.2 seconds
        // off) before scoring.
        if(m_currentTestIsCorrect)
        {
            Finish();
        }
        else
        {
            foreach(GameObject go in dishList)
            {
                go.transform.Find("False").gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.2f);
            foreach(GameObject go in dishList)
            {
                go.transform.Find("False").gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.2f);
            foreach(GameObject go in dishList)
            {
                go.transform.Find("False").gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.2f);
            foreach(GameObject go in dishList)
            {
                go.transform.Find("False").gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.2f);
            yield return new WaitForSeconds(0.2f);
            Finish();
        }
    }

    private void Finish()
    {
        if(m_currentTestIsCorrect)
        {
            // Progress is the share of tests passed, for example 3 of 7 gives about 0.43.
            m_currentTest+=1;
            float progress=(float)m_currentTest/(float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(progress);   
        }
        else
        {
			// The player ends up at the left beacon before the failure update runs.
			p_player.transform.position = p_beaconMiddle.transform.position;
            p_player.transform.position = p_beaconLeft.transform.position;
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second before handing control to the base class's OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure()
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
        // Destroying parentGo removes every dish, cake and piece created for the test. Both lists
        // are then renewed so that indexes start again from zero for the rebuilt layout.
        Destroy(parentGo);
        cakeList=new List<GameObject>();
        dishList=new List<GameObject>();
        BuildSectionUI();
    }

    private void RedoCurrentTest()
    {
        // A redo during a cut is ignored, because the coroutine still uses the objects that
        // NewTest would destroy.
        if(m_duringAnimation)
        {
            return;
        }
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(false);
        // Rebuilds the same test index from the stored layout, since m_currentTest is not changed
        // here.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void InitBarrier()
    {
      
   }
    
}
