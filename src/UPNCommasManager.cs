/*
 * Runs a comma-placing exercise. Seven random integers are generated up front, and each one is
 * drawn digit by digit on a blackboard. The player moves a brush onto the gaps between digits and
 * marks as many gaps as the number needs separators. MouseActions sends input to a hover-and-click
 * path on desktop or a press-then-release path on tablets. Each accepted mark goes through
 * MouseDown and BrushAnimation, and once clickNum reaches symbolNum it goes on to StartAnimation
 * and Finish. The flags m_duringAnimation, _pcMove and _iOSMove are shared by these coroutines and
 * lock input and brush movement while animations play.
 */
using System.Collections;  
using System.Collections.Generic;
using UnityEngine;  
using UnityEngine.SceneManagement;

public class UPNCommasManager : SectionManager
{

    GameObject groundGo, blackboardGo, brushGo;

    /// <summary>
    /// Number of separators the current number needs: 1 below one million, 2 below one billion, 3
    /// otherwise. BuildSectionUI sets it.
    /// </summary>
    int symbolNum;
    /// <summary>
    /// Marks accepted so far in the current test. BuildSectionUI resets it, and BrushAnimation
    /// compares it with symbolNum.
    /// </summary>
    int clickNum;
    bool _pcMove, _iOSMove;
    int[] numArr;
    /// <summary>
    /// Clicked marks whose digit place is not a multiple of three.
    /// </summary>
    List<GameObject> mistakeList = new List<GameObject>();
    /// <summary>
    /// Every accepted mark, in click order. StartAnimation uses it to decide which gap symbols stay
    /// visible.
    /// </summary>
    List<GameObject> clickList = new List<GameObject>();

    /// <summary>
    /// Tests per run. It sets the size of numArr and is the divisor for progress in Finish.
    /// </summary>
    int m_maxTest = 7;
    int m_currentTest;
    bool m_currentTestIsCorrect;
    bool m_duringAnimation;
    int m_currentLevel;

    GameObject GroundPrefab;
    GameObject BlackboardPrefab;
    GameObject BrushPrefab;

    GameObject AllSpritePrefab;

    GameObject m_iOSConfirmButton;
    GameObject m_confirmedResult;
    
    void Start()
    {
        // The prefabs and numArr must exist before BuildSectionUI instantiates the prefabs and
        // reads numArr[m_currentTest].
        BuildCommonUI();

        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {
        // While blocked, the brush stops following the pointer.
        if(p_blocked == false)
        {
            PCMoveWithMouse();
            iOSMoveWithMouse();
        }
    }

    void PCMoveWithMouse() // moving the brush with mouse
    {
        if (_pcMove)
        {
            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            float x = pos.x;
            float y = pos.y;

            // The brush follows only inside this world-space rectangle. Outside it, the brush
            // stays where it was last placed.
            if (x < 7.5f && x > -7.5f && y < 4.5f && y > -5.5f)
                brushGo.transform.position = new Vector3(x, y, 0);
        }
    }
    void iOSMoveWithMouse()
    {
        // On tablets the brush moves only while the button or touch is held, and it is drawn 0.5
        // right and 0.4 below the pointer.
        if (Input.GetMouseButton(0) && _iOSMove)
        {
            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            float x = pos.x;
            float y = pos.y;

            if (x < 7.5f && x > -7.5f && y < 5f && y > -5f)
                brushGo.transform.position = new Vector3(x + 0.5f, y - 0.4f, 0);
        }
    }
    protected override void LoadAssetBundle()
    {
        GroundPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Ground");
        BlackboardPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Blackboard");
        BrushPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Brush");
        AllSpritePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_AllNumSprites");
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        numArr = new int[m_maxTest];

        int dit = 0;

        int numCode;
        int dit2;

        for (int j = 0; j < m_maxTest; j++)
        {
            if (m_currentLevel == 0)
            {
                // On level 0, dit values of 1, 2 and 3 give the ranges [1000,10000),
                // [10000,100000) and [100000,1000000), so numbers have 4 to 6 digits.
                dit = Random.Range(1, 4);

                numArr[j] = Random.Range(1000 * (int)Mathf.Pow(10, dit - 1), 1000 * (int)Mathf.Pow(10, dit));
                
            }
            else if (m_currentLevel > 0)
            {
                
                // A numCode of 3, one chance in three, produces a ten-digit number.
                numCode = Random.Range(1, 4);

                dit2 = Random.Range(1, 3);

                if ( numCode == 3)
                {
                    // Random.Range(100000000, 200000000) times ten, plus a last digit, gives
                    // 1,000,000,000 to 1,999,999,999, which stays below int.MaxValue.
                    numArr[j] = Random.Range((int)(Mathf.Pow(1000, 2) * Mathf.Pow(10, 2)), (int)(Mathf.Pow(1000, 2) * Mathf.Pow(10, 2)) * 2) * 10 + Random.Range(0, 10);
                }
                else
                {
                    dit = Random.Range(0, 3);

                    // dit2 picks a base of 1000 or 1000000, and dit adds a further power of ten.
                    // For example, dit2=2 and dit=1 give [10000000,100000000), which is eight
                    // digits. Across all choices this branch gives 4 to 9 digits.
                    numArr[j] = Random.Range((int)(Mathf.Pow(1000, dit2) * Mathf.Pow(10, dit)), (int)(Mathf.Pow(1000, dit2) * Mathf.Pow(10, dit + 1)));
                    
                }
                
            }
            
        }
    }

    void InitAllfont() { }

    void InitiOSConfirmButton(Vector3 pos, Vector3 scale) { }
    
    protected override void BuildSectionUI()
    {
        p_player.transform.localPosition = new Vector3(-9f, -3.88f, 0);
        p_beaconLeft.transform.position = new Vector3(-11, 0, 0);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("BG_section4");

        m_duringAnimation = false;
        clickNum = 0;
        _pcMove = false;
        _iOSMove = false;

        groundGo = Instantiate(GroundPrefab);
        blackboardGo = Instantiate(BlackboardPrefab);

        // WhiteBG holds one placeholder per needed separator. Removing the extras and renaming
        // what is left keeps the names 0..symbolNum-1, which MouseDown looks up as clickNum-1.
        if (numArr[m_currentTest] / 1000000000 == 0 && numArr[m_currentTest] / 1000000 != 0)
        {
            Destroy(blackboardGo.transform.Find("WhiteBG/1").gameObject);
            blackboardGo.transform.Find("WhiteBG/2").name = "1";

            symbolNum = 2;
        }
        else if (numArr[m_currentTest] / 1000000000 == 0 && numArr[m_currentTest] / 1000000 == 0)
        {
            Destroy(blackboardGo.transform.Find("WhiteBG/0").gameObject);
            Destroy(blackboardGo.transform.Find("WhiteBG/2").gameObject);
            blackboardGo.transform.Find("WhiteBG/1").name = "0";

            symbolNum = 1;
        }
        else if (numArr[m_currentTest] / 1000000000 != 0)
        {
            symbolNum = 3;
        }

        // generate number part
        for (int i = 0; i < 10; i++)
        {
            // Place i is empty when the number has no digit there. For example, 12345 hides places
            // 5 to 9 and shifts Num left by 5×0.35=1.75.
            if (numArr[m_currentTest] / (int)Mathf.Pow(10, i) == 0)
            {
                blackboardGo.transform.Find("Num").position = new Vector3(blackboardGo.transform.Find("Num").position.x - 0.35f, blackboardGo.transform.Find("Num").position.y, 0);

                blackboardGo.transform.Find("Num/" + i.ToString()).gameObject.SetActive(false);
            }
            else
            {
                // The digit at place i is (n % 10^(i+1)) / 10^i. For 12345 at i=2, 12345%1000=345
                // and 345/100=3, so the sprite is "white3". The long cast covers 10^10 when i is
                // 9.
                blackboardGo.transform.Find("Num/" + i.ToString()).GetComponent<SpriteRenderer>().sprite = AllSpritePrefab.transform.Find("white" + (int)(numArr[m_currentTest] % (long)Mathf.Pow(10, (i + 1)) / (int)Mathf.Pow(10, i))).GetComponent<SpriteRenderer>().sprite;
            }
        }

        // generate brush & panel part
        brushGo = Instantiate(BrushPrefab);

        if (ResourceManager.Instance.isTablet) // on a tablet the brush jumps to the touch position
        {
            _iOSMove = true;
            // Symbol children exist under places 1 to 9. On tablets their collider offsets are
            // zeroed, so the touch area sits on the symbol itself.
            for (int i = 1; i < 10; i++)
                blackboardGo.transform.Find("Num/" + i.ToString() + "/Symbol").GetComponent<BoxCollider2D>().offset = new Vector2(0, 0);
        }
        else
        {
            _pcMove = true;
        }
    }

    void iOSMouseActions(GameObject sender, string eventString)
    {
        if (sender != p_iOSConfirmButton)
        {
            // On press, the previously pending mark is un-highlighted if its collider is still
            // enabled, meaning it was not yet clicked. The pressed mark then becomes the pending
            // one.
            if (eventString == "down")
            {
                if (m_confirmedResult && m_confirmedResult.transform.GetComponent<BoxCollider2D>().enabled)
                    MouseExit(m_confirmedResult);
                MouseEnter(sender);
                m_confirmedResult = sender;
            }

            if (eventString == "up")
            {
                // Only the release commits the pending mark. A touch that slides off first gets an
                // "exit", which clears it, so nothing is marked.
                if (m_confirmedResult)
                {
                    MouseDown(m_confirmedResult);
                    m_duringAnimation = true;
                    m_confirmedResult = null;
                }
            }

            if (eventString == "exit")
            {
                if (m_confirmedResult == sender)
                {
                    MouseExit(m_confirmedResult);
                    m_confirmedResult = null;
                }
            }
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // While an animation runs, every event is ignored, including redo.
        if (m_duringAnimation)
            return;

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo)
        {
            if (eventString == "down")
            {
                RedoCurrentTest();
            }
        }

        // Status bar buttons get only the base handling above.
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

    void MouseDown(GameObject sender) // when the icon is clicked
    {
        clickNum++;
        clickList.Add(sender);

        // Each click hides one placeholder. For example, the second click hides "WhiteBG/1".
        blackboardGo.transform.Find("WhiteBG/" + (clickNum - 1).ToString()).gameObject.SetActive(false);

        sender.GetComponent<BoxCollider2D>().enabled = false; // prevent clicking the same icon twice

        // The parent's name is the digit place, and only places 3, 6 and 9 are valid separator
        // positions. For 1234567, the correct marks sit under places 3 and 6.
        if (int.Parse(sender.transform.parent.name) % 3 != 0)
            mistakeList.Add(sender);

        StartCoroutine(BrushAnimation(sender));
    }

    void MouseExit(GameObject sender) // when the mouse is exit 
    {
        // Faint default tint for a mark that is not hovered.
        sender.transform.GetComponent<SpriteRenderer>().color = new Vector4(0, 0, 0, 0.24705882f);
    }

    void MouseEnter(GameObject sender) // when the mouse is over the icon
    {
        // Darker tint while the mark is hovered or pending.
        sender.transform.GetComponent<SpriteRenderer>().color = new Vector4(0, 0, 0, 0.47058824f);
    }

    IEnumerator BrushAnimation(GameObject sender)
    {

        // Brush following stops so the brush stays on the mark during the stroke.
        if (ResourceManager.Instance.isTablet)
            _iOSMove = false;
        else
            _pcMove = false;

        brushGo.transform.position = new Vector3(sender.transform.position.x + 0.5f, sender.transform.position.y - 0.2f, 0);

        m_duringAnimation = true;
        
        iTween.RotateTo(brushGo, iTween.Hash("z", 15, "easeType", "Linear", "time", .5f));
        yield return new WaitForSeconds(0.5f);

        sender.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
        iTween.RotateTo(brushGo, iTween.Hash("z", 0, "easeType", "Linear", "time", 0));

        // The last required mark triggers the result. Otherwise input and brush movement are
        // restored.
        if (clickNum == symbolNum)
        {
            StartCoroutine(StartAnimation());
            brushGo.SetActive(false);
        }
        else
        {
            m_duringAnimation = false;
            if (ResourceManager.Instance.isTablet)
                _iOSMove = true;
            else
                _pcMove = true;
        }
    }

    IEnumerator StartAnimation()
    {
        m_duringAnimation = true;

        // A gap's Symbol is hidden only when the scan reaches the last clickList entry without a
        // match. As a result, only clicked marks remain on the blackboard.
        for (int i = 1; i < 10; i++)
        {
            for (int j = 0; j < clickList.Count; j++)
            {
                if (blackboardGo.transform.Find("Num/" + i.ToString() + "/Symbol").gameObject == clickList[j])
                    break;

                if (j == clickList.Count - 1)
                    blackboardGo.transform.Find("Num/" + i.ToString() + "/Symbol").gameObject.SetActive(false);
            }
        }

        yield return new WaitForSeconds(0.5f);

        // The test is correct only if no mark was wrong. The number of marks always equals
        // symbolNum, so a missing mark cannot happen.
        if (mistakeList.Count == 0)
        {
            m_currentTestIsCorrect = true;
        }
        else
        {
            m_currentTestIsCorrect = false;

            for (int i = 0; i < mistakeList.Count; i++) // wrong marks drop to the floor
            {
                mistakeList[i].transform.GetComponent<SpriteRenderer>().color = new Vector4(255 / 255f, 57f / 255f, 57f / 255f, 1);
                iTween.MoveTo(mistakeList[i], iTween.Hash("y", -5.2f, "easeType", "Linear", "time", 1f));
                iTween.ScaleTo(mistakeList[i], iTween.Hash("x", 2, "y", 2, "easeType", "Linear", "time", 1f));
            }

            yield return new WaitForSeconds(1f);

            // The beacon starts at x=8 and moves to the smallest x among the wrong marks.
            p_beaconMiddle.transform.position = new Vector3(8, 0, 0);
        
            for (int i = 0; i < mistakeList.Count; i++) // move the beacon to the leftmost wrong mark
            {
                if (p_beaconMiddle.transform.position.x > mistakeList[i].transform.position.x)
                    p_beaconMiddle.transform.position = new Vector3(mistakeList[i].transform.position.x, 0, 0);
            }

        }
        Finish();
    
    }

    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            // After a correct answer m_currentTest advances, so the next BuildSectionUI reads the
            // next number. After a failure it stays on the same number. Example: after the third
            // correct test, percentage is 3/7 ≈ 0.43.
            m_currentTest++;

            float percentage = (float)(m_currentTest) / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    IEnumerator WaitOnFailure()
    {
        // Waits one second before calling OnTestFinished.
        yield return new WaitForSeconds(1.0f);

        OnTestFinished();
    }

    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
        // Rebuilding starts from fresh objects. clickNum and the movement flags are reset inside
        // BuildSectionUI.
        Destroy(groundGo);
        Destroy(blackboardGo);
        Destroy(brushGo);

        mistakeList = new List<GameObject>(); // reset the wrong icon 

        BuildSectionUI();
    }

    void RedoCurrentTest()
    {
        // Redo is refused mid-animation, because the running coroutines still use brushGo and the
        // clicked marks after their waits.
        if (m_duringAnimation)
            return;
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }

    void InitBarrier() { }
}
