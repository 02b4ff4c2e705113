/*
 * Runs a rounding exercise on a number line. One random six-digit number is picked per level and
 * rounded over four tests to the ten-thousands, thousands, hundreds and tens place, with
 * m_currentTest choosing the step 10^(4 - m_currentTest). BuildSectionUI builds each test from the
 * prefabs that LoadAssetBundle fetched, and the level picks the flow. Level 0 plays MoveNum at
 * once and then asks for a tick. Levels 1 and 2 ask for the rounding digit (MouseDown to
 * ClickAnimation) and then a tick (MouseDown to StartAnimation). Higher levels offer four
 * candidate buttons, and MoveNum carries the pick into StartAnimation by itself. MouseActions
 * drops input while m_duringAnimation is set, the coroutines decide when it reopens, and Finish
 * grades the test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RWNNumberFunnelsManager : SectionManager
{
    /// <summary>
    /// Number line scene with ticks NumberOfLine/0..6 and a Dashed marker; it stays hidden until
    /// the answer phase shows it.
    /// </summary>
    private GameObject groundGo;
    private GameObject upTextGo;
    private GameObject numGo;
    private GameObject redSquareGo;
    private GameObject numButtonGo;
    private GameObject clickButtonGo;
    /// <summary>
    /// Index of the tick that holds the rounded-down value; tick positionNum + 1 holds one step
    /// above it.
    /// </summary>
    private int positionNum;
    /// <summary>
    /// One number per level index, but only numArr[m_currentLevel] is ever read.
    /// </summary>
    private int[] numArr;
    /// <summary>
    /// Denominator of the progress fraction passed to the status bar in Finish.
    /// </summary>
    private int m_maxTest = 4;
    /// <summary>
    /// Selects the rounding place: 0 gives step 10000, 1 gives 1000, 2 gives 100, 3 gives 10.
    /// </summary>
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Gate checked first in MouseActions and RedoCurrentTest; while it is true every input event
    /// is ignored.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// Object currently hovered or pressed; tablet input at higher levels grades only when the
    /// release lands on this same object.
    /// </summary>
    private GameObject m_obj;
    private GameObject GroundPrefab;
    private GameObject UpTextPrefab;
    private GameObject NumPrefab;
    private GameObject RedSquarePrefab;
    private GameObject YellowBowlPrefab;
    private GameObject NumButtonPrefab;
    private GameObject m_iOSConfirmButton;
    /// <summary>
    /// Candidate last touched on tablets below level 3, which is held until the confirm button
    /// grades it.
    /// </summary>
    private GameObject m_confirmedResult;

    public RWNNumberFunnelsManager() : base() { }

    void Start()
    {
        // init
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        // Reset before BuildSectionUI because that method reads m_currentTest to choose the unit
        // text and the rounding step.
        m_currentTest = 0;
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {

    }
    protected override void LoadAssetBundle()
    {
        // BuildSectionUI and the coroutines instantiate these prefabs, so this must run before the
        // first build.
        GroundPrefab = p_assetBundle.LoadAsset<GameObject>("section4_Ground");
        UpTextPrefab = p_assetBundle.LoadAsset<GameObject>("section4_UpText");
        NumPrefab = p_assetBundle.LoadAsset<GameObject>("section4_Num");
        RedSquarePrefab = p_assetBundle.LoadAsset<GameObject>("section4_RedSquare");
        YellowBowlPrefab = p_assetBundle.LoadAsset<GameObject>("section4_YellowBowl");
        NumButtonPrefab = p_assetBundle.LoadAsset<GameObject>("section4_NumButton");
    }
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        // Random.Range with int bounds excludes the maximum, so every entry lies in 100000..999999
        // and has exactly six digits, matching the six digit children and the "," formatting. Only
        // Start calls this, so the same number is kept through all four tests and through redo.
        numArr = new int[5];
        for (int i = 0; i < 5; i++)
        {
            numArr[i] = UnityEngine.Random.Range(100000, 1000000);
        }
    }
    private void InitAllfont()
    {
    
    }
    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }
    protected override void BuildSectionUI()
    {
        p_player.transform.localPosition = new Vector3(-9, -3, 0);
        p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 15;
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("BG_section2");
        // Reopens input for every freshly built round, including after a coroutine left the gate
        // closed.
        m_duringAnimation = false;
        groundGo = GameObject.Instantiate(GroundPrefab);
        numGo = GameObject.Instantiate(NumPrefab);
        upTextGo = GameObject.Instantiate(UpTextPrefab);

        // Unit label: test 0 gives 10^1 + ",000" = "10,000", test 1 gives "1,000", test 2 gives
        // 10^2 = "100", and test 3 gives "10", which matches the step 10^(4 - m_currentTest).
        if (m_currentTest < 2)
        {
            upTextGo.transform.Find("Num").GetComponent<TextMesh>().text = ((int)Mathf.Pow(10, (1 - m_currentTest))).ToString() + ",000";
        }
        else
        {
            upTextGo.transform.Find("Num").GetComponent<TextMesh>().text = ((int)Mathf.Pow(10, (4 - m_currentTest))).ToString(); ;
        }

        // Thousands part, a comma, then the remainder padded to three digits. For 482057 this
        // gives "482," and then 57 < 100 adds "0" and "57", so the text is "482,057". The same
        // padding is repeated for ticks, buttons and the rounded value.
        numGo.transform.GetComponent<TextMesh>().text = (numArr[m_currentLevel] / 1000).ToString() + ",";
        if (numArr[m_currentLevel] % 1000 < 10)
        {
            numGo.transform.GetComponent<TextMesh>().text = numGo.transform.GetComponent<TextMesh>().text + "00" + (numArr[m_currentLevel] % 1000).ToString();
        }
        else if (numArr[m_currentLevel] % 1000 < 100)
        {
            numGo.transform.GetComponent<TextMesh>().text = numGo.transform.GetComponent<TextMesh>().text + "0" + (numArr[m_currentLevel] % 1000).ToString();
        }
        else
        {
            numGo.transform.GetComponent<TextMesh>().text = numGo.transform.GetComponent<TextMesh>().text + (numArr[m_currentLevel] % 1000).ToString();
        }

        for (int i = 0; i < 6; i++)
        {
            // Child i shows the digit at place 10^i: (n % 10^(i+1)) / 10^i. For 482057, child "0"
            // is 7, child "4" is 8 and child "5" is 4.
            numGo.transform.Find(i.ToString()).GetComponent<TextMesh>().text = (numArr[m_currentLevel] % (int)Mathf.Pow(10, i + 1) / (int)Mathf.Pow(10, i)).ToString();
        }

        if (m_currentLevel == 0)
        {
            groundGo.SetActive(false);
            StartCoroutine(MoveNum());
        }
        else if (m_currentLevel == 1 || m_currentLevel == 2)
        {
            groundGo.SetActive(false);
            // The highlight starts on child "5", the leading digit, and only that digit is
            // rendered; MouseEnter moves both as the pointer travels.
            numGo.transform.Find("SelectSprite").gameObject.SetActive(true);
            numGo.transform.Find("SelectSprite").position = new Vector3(numGo.transform.Find("5").position.x, numGo.transform.Find("SelectSprite").position.y, 0);
            for (int i = 0; i < 6; i++)
            {
                numGo.transform.Find(i.ToString()).gameObject.SetActive(true);
                numGo.transform.Find(i.ToString()).GetComponent<MeshRenderer>().enabled = false;
            }
            numGo.transform.Find("5").GetComponent<MeshRenderer>().enabled = true;

            if (m_currentLevel == 2)
            {
                // Both branches draw 1..5 (max exclusive), which keeps tick positionNum + 1 inside
                // ticks 0..6.
                positionNum = UnityEngine.Random.Range(1, 6);
            }
            else
            {
                positionNum = UnityEngine.Random.Range(1, 6);
            }

            int num2 = 0;
            // Truncates to the current place: 482057 at test 1 (step 1000) gives 482000.
            int num3 = numArr[m_currentLevel] / (int)Mathf.Pow(10, (4 - m_currentTest)) * (int)Mathf.Pow(10, (4 - m_currentTest));
            for (int i = 0; i < 7; i++)
            {
                // Tick i holds num3 + step * (i - positionNum), so tick positionNum is the
                // rounded-down value. With positionNum 3, 482057 at step 1000 gives ticks
                // 479000..485000.
                num2 = num3 - (int)Mathf.Pow(10, (4 - m_currentTest)) * (positionNum - i);
                groundGo.transform.Find("NumberOfLine/" + i.ToString()+ "/Num").GetComponent<TextMesh>().text = (num2 / 1000).ToString() + ",";
                if (num2 % 1000 < 10)
                {
                    groundGo.transform.Find("NumberOfLine/" + i.ToString()+"/Num").GetComponent<TextMesh>().text = groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text + "00" + (num2 % 1000).ToString();
                }
                else if (num2 % 1000 < 100)
                {
                    groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text = groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text + "0" + (num2 % 1000).ToString();
                }
                else
                {
                    groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text = groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text + (num2 % 1000).ToString();
                }
            }
        }
        else
        {
            groundGo.SetActive(false);
            numButtonGo = GameObject.Instantiate(NumButtonPrefab);
            // Buttons exist only above level 2; NewTest destroys them with the other per-round
            // objects.
            numButtonGo.transform.position = new Vector3(0, -2.7f, 0);

            int[] listnum = new int[4];
            List<int> listUpPool = new List<int>();
            int num1 = numArr[m_currentLevel];        
            int num3 = num1 / (int)Mathf.Pow(10, (4 - m_currentTest)) * (int)Mathf.Pow(10, (4 - m_currentTest));
            for (int i = 0; i < 4; i++)
            {
                // Candidates are floor - step, floor, floor + step and floor + 2·step. For 482057
                // at test 1 these are 481000, 482000, 483000 and 484000, and the true answer is
                // always floor or floor + step.
                listUpPool.Add(num3 + (i - 1) * (int)Mathf.Pow(10, (4 - m_currentTest)));
            }
            int index;
            // Draws without replacement from the shrinking pool to shuffle the four values.
            // Removing by value is exact because the four candidates differ.
            for (int i = 3; i >= 0; i--)
            {
                index = UnityEngine.Random.Range(0, i + 1);
                listnum[3 - i] = listUpPool[index];
                listUpPool.Remove(listUpPool[index]);
            }
            for (int i = 0; i < 4; i++)
            {
                // Button children "0".."3" get the shuffled values in the shared comma and
                // zero-padded format.
                numButtonGo.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().text = ((listnum[i] / 1000)).ToString() + ",";
                if (listnum[i] % 1000 < 10)
                {
                    numButtonGo.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().text = numButtonGo.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().text + "00" + (listnum[i] % 1000).ToString();
                }
                else if (listnum[i] % 1000 < 100)
                {
                    numButtonGo.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().text = numButtonGo.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().text + "0" + (listnum[i] % 1000).ToString();
                }
                else
                {
                    numButtonGo.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().text = numButtonGo.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().text + (listnum[i] % 1000).ToString();
                }
            }
        }
    }
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Below level 3 a touch only selects a candidate and the confirm button grades it; higher
        // levels grade on press and release over the same object.
        if (m_currentLevel < 3)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "enter")
                {
                    // Unhighlights the earlier candidate so only one stays lit.
                    if (m_confirmedResult)
                    {
                        MouseExit(m_confirmedResult);
                    }
                    MouseEnter(sender);
                    m_confirmedResult = sender;
                    ChangeiOSConfirmButton(true);
                }
                // A "down" on a candidate records it without grading.
                if (eventString == "down")
                {
                    m_confirmedResult = sender;
                }
            }

            if (sender == p_iOSConfirmButton && eventString == "down")
            {
                // Grades whichever candidate was recorded last, then disables the confirm button
                // until a new selection.
                MouseDown(m_confirmedResult);
                ChangeiOSConfirmButton(false);
            }
        }
        else
        {
            // "down" highlights and stores the sender in m_obj via MouseEnter; "up" on that same
            // object grades it; "exit" while held clears m_obj, so dragging off cancels the press.
            if (eventString == "down")
            {
                MouseEnter(sender);
            }
            if (eventString == "up" && sender == m_obj)
            {
                m_obj = null;
                MouseDown(sender);
            }
            if (eventString == "exit" && m_obj)
            {
                MouseExit(sender);
            }
        }
    }
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Checked before the base call, so the base class sees no events during animations either.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);

        // p_blocked is read after base.MouseActions, which may have just changed it.
        if (p_blocked) { return; }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status bar children get only the base handling above.
        if ((sender.transform.parent == p_statusBar.transform))
        {
            return;
        }

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // On desktop, hover highlights, a click grades at once, and any other event
            // unhighlights.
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
        // MouseDown dispatches by hierarchy: a digit child of numGo, a tick under
        // groundGo/NumberOfLine, or otherwise a candidate button.
        if (sender.transform.parent == numGo.transform)
        {
            // The right digit is the child named 4 - m_currentTest, the place of the rounding
            // step: "4" (ten-thousands) at test 0 through "1" (tens) at test 3.
            if (sender.name != (4 - m_currentTest).ToString())
            {
                m_currentTestIsCorrect = false;
            }
            else
            {
                m_currentTestIsCorrect = true;
                // The number line is revealed only on a right digit, because ClickAnimation copies
                // it for the next phase.
                groundGo.SetActive(true);
            }
            StartCoroutine(ClickAnimation());
        }
        else if (sender.transform.parent.parent == groundGo.transform)
        {
            // Midpoint is the floor plus half a step. For 482057 at test 1 it is 482000 + 500 =
            // 482500, so 482057 rounds down and tick positionNum is right. At 482600, tick
            // positionNum + 1 would be right.
            int num1 = numArr[m_currentLevel] / (int)Mathf.Pow(10, (4 - m_currentTest)) * (int)Mathf.Pow(10, (4 - m_currentTest)) + (int)Mathf.Pow(10, (3 - m_currentTest)) * 5;
            if (numArr[m_currentLevel] < num1 && (sender.name == positionNum.ToString()))
            {
                m_currentTestIsCorrect = true;
            }
            else if (numArr[m_currentLevel] >= num1 && (sender.name == (positionNum + 1).ToString()))
            {
                m_currentTestIsCorrect = true;
            }
            else
            {
                m_currentTestIsCorrect = false;
            }

            // The marker is hidden while the drop plays out.
            groundGo.transform.Find("Dashed").gameObject.SetActive(false);
            StartCoroutine(StartAnimation(sender));
        }
        else
        {
            // Button path: the picked button turns opaque and its sprite is hidden, leaving its
            // Num label. The other three are deactivated, and clickButtonGo remembers the pick for
            // MoveNum.
            sender.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
            clickButtonGo = sender;
            for (int i = 0; i < 4; i++)
            {
                GameObject ghost = numButtonGo.transform.Find(i.ToString()).gameObject;
                if (ghost == sender)
                {
                    ghost.transform.GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    ghost.SetActive(false);
                }
            }
            StartCoroutine(MoveNum());
        }
    }
    private void MouseExit(GameObject sender)
    {
        // Always ends any tablet press, whatever the sender.
        m_obj = null;
        if (numButtonGo && sender.transform.parent == numButtonGo.transform)
        {
            // Only candidate buttons dim back to partial alpha on exit.
            sender.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5803922f);
        }
    }
    private void MouseEnter(GameObject sender)
    {
        m_obj = sender;
        if (sender.transform.parent == numGo.transform)
        {
            // Hovering a digit shows only that digit and slides SelectSprite under it.
            for (int i = 0; i < 6; i++)
            {
                numGo.transform.Find(i.ToString()).GetComponent<MeshRenderer>().enabled = false;
            }
            sender.transform.GetComponent<MeshRenderer>().enabled = true;
            numGo.transform.Find("SelectSprite").position = new Vector3(sender.transform.position.x, numGo.transform.Find("SelectSprite").position.y, 0);
        }
        else if (sender.transform.parent.parent == groundGo.transform)
        {
            // Hovering a tick moves the Dashed marker to its x.
            groundGo.transform.Find("Dashed").position = new Vector3(sender.transform.position.x, groundGo.transform.Find("Dashed").position.y, 0);
        }
        else
        {
            sender.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
        }
    }

    IEnumerator MoveNum()
    {
        // Input stays closed until the end of the coroutine, where the level decides whether it
        // reopens.
        m_duringAnimation = true;
        // A copy of the unit text pulses and flies under the number while the original is grayed.
        GameObject tempUpNum = GameObject.Instantiate(upTextGo.transform.Find("Num").gameObject);
        tempUpNum.transform.position = upTextGo.transform.Find("Num").position;
        iTween.ScaleTo(tempUpNum, iTween.Hash("x", 1.3f, "y", 1.3f, "easeType", "Linear", "time", 0.2f));
        yield return new WaitForSeconds(0.2f);
        iTween.ScaleTo(tempUpNum, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
        yield return new WaitForSeconds(0.3f);
        upTextGo.transform.Find("Num").GetComponent<TextMesh>().color = Color.gray;
        iTween.MoveTo(tempUpNum, iTween.Hash("x", numGo.transform.position.x, "y", numGo.transform.position.y - 0.8f, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        // Prepends m_currentTest + 2 pairs of spaces (2 at test 0, 5 at test 3), shifting the
        // label text; ClickAnimation repeats the same loop.
        for (int i = 0; i < (m_currentTest + 2); i++)
        {
            tempUpNum.transform.GetComponent<TextMesh>().text = "  " + tempUpNum.transform.GetComponent<TextMesh>().text;
        }

        // tempAns is a copy of numGo that carries the rounded value down. numGo is hidden
        // meanwhile, but its transforms still give the positions used next.
        GameObject tempAns = GameObject.Instantiate(numGo);
        numGo.SetActive(false);
        tempAns.transform.position = numGo.transform.position;
        tempAns.transform.Find("SelectSprite").gameObject.SetActive(true);
        // Highlights the rounding digit on the copy.
        tempAns.transform.Find("SelectSprite").position = new Vector3(numGo.transform.Find((4 - m_currentTest).ToString()).position.x, numGo.transform.Find("SelectSprite").position.y, 0);
        tempAns.transform.Find(((4 - m_currentTest)).ToString()).gameObject.SetActive(true);
        //狀態改變
        tempUpNum.transform.parent = tempAns.transform;
        

        yield return new WaitForSeconds(0.5f);
        numGo.SetActive(true);

        // The copy's text becomes the truncated value, with the same three-digit padding as
        // BuildSectionUI.
        int num1 = numArr[m_currentLevel] / (int)Mathf.Pow(10, (4 - m_currentTest)) * (int)Mathf.Pow(10, (4 - m_currentTest));

        tempAns.transform.GetComponent<TextMesh>().text = (num1 / 1000).ToString() + ",";

        if (numArr[m_currentLevel] / (int)Mathf.Pow(10, (4 - m_currentTest)) * (int)Mathf.Pow(10, (4 - m_currentTest)) % 1000 < 10)
        {
            tempAns.transform.GetComponent<TextMesh>().text = tempAns.transform.GetComponent<TextMesh>().text + "00" +
                (numArr[m_currentLevel] / (int)Mathf.Pow(10, (4 - m_currentTest)) * (int)Mathf.Pow(10, (4 - m_currentTest)) % 1000).ToString();
        }
        else if (numArr[m_currentLevel] / (int)Mathf.Pow(10, (4 - m_currentTest)) * (int)Mathf.Pow(10, (4 - m_currentTest)) % 1000 < 100)
        {
            tempAns.transform.GetComponent<TextMesh>().text = tempAns.transform.GetComponent<TextMesh>().text + "0" +
                (numArr[m_currentLevel] / (int)Mathf.Pow(10, (4 - m_currentTest)) * (int)Mathf.Pow(10, (4 - m_currentTest)) % 1000).ToString();
        }
        else
        {
            tempAns.transform.GetComponent<TextMesh>().text = tempAns.transform.GetComponent<TextMesh>().text +
                (numArr[m_currentLevel] / (int)Mathf.Pow(10, (4 - m_currentTest)) * (int)Mathf.Pow(10, (4 - m_currentTest)) % 1000).ToString();
        }


        if (m_currentLevel > 2)
        {
            // Above level 2, positionNum 1..4 puts all four candidates (ticks positionNum - 1 to
            // positionNum + 2) on ticks 0..6, so the label search further down can find any
            // clicked value. Otherwise it is 1..5.
            positionNum = UnityEngine.Random.Range(1, 5);
        }
        else
        {
            positionNum = UnityEngine.Random.Range(1, 6);
        }

        int num2 = 0;
        // Relabels the ticks around the new positionNum, replacing the labels BuildSectionUI
        // wrote.
        for(int i = 0; i < 7; i++)
        {
            num2 = num1 - (int)Mathf.Pow(10, (4 - m_currentTest)) * (positionNum - i); 
            groundGo.transform.Find("NumberOfLine/"+i.ToString() +  "/Num").GetComponent<TextMesh>().text = (num2 / 1000).ToString()+",";
            if (num2 % 1000 < 10)
            {
                groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text = groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text + "00" + (num2 % 1000).ToString();
            }
            else if (num2 % 1000 < 100)
            {
                groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text = groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text + "0" + (num2 % 1000).ToString();
            }
            else
            {
                groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text = groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text + (num2 % 1000).ToString();
            }
        }
    //狀態改變

        iTween.MoveTo(tempAns, iTween.Hash("position", groundGo.transform.Find("NumberOfLine/" + positionNum.ToString()+"/Num").position, "easeType", "Linear", "time", 1));
        // The copy flies onto the floor tick while shrinking to 0.6 and is destroyed after 1.5 s
        // in total.
        iTween.ScaleTo(tempAns, iTween.Hash("x", 0.6f, "y", 0.6f, "easeType", "Linear", "time", 1));
        yield return new WaitForSeconds(1);
        yield return new WaitForSeconds(0.5f);
        GameObject.Destroy(tempAns);
        groundGo.SetActive(true);
        // A second copy of NumberOfLine, without blue squares or colliders and tinted, rises to y
        // = 0 as a display line; clicks still land on groundGo's ticks.
        tempAns = GameObject.Instantiate(groundGo.transform.Find("NumberOfLine").gameObject);
        tempAns.transform.position = groundGo.transform.Find("NumberOfLine").position;
        
        for (int i = 0; i < 7; i++)
        {
            tempAns.transform.Find(i.ToString()+"/BlueSquare").gameObject.SetActive(false);
            tempAns.transform.Find(i.ToString() + "/Num" ).GetComponent<TextMesh>().color = new Color(0f/255f,92f/255f,143f/255f,1f);
            tempAns.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
        }
        iTween.MoveTo(tempAns, iTween.Hash("y", 0, "easeType", "Linear", "time", 1));
        yield return new WaitForSeconds(1);
        // Parenting under upTextGo means NewTest's Destroy(upTextGo) removes this copy as well.
        tempAns.transform.parent = upTextGo.transform;

        //印上Num
        GameObject tempDownNum = GameObject.Instantiate(numGo);
        numGo.transform.GetComponent<TextMesh>().color = Color.gray;
        tempDownNum.transform.parent = upTextGo.transform;
        tempDownNum.transform.position = numGo.transform.position;
        // x is interpolated between ticks positionNum and positionNum + 1 by remainder / step,
        // using float division. For 482057 at step 1000 that is 57 / 1000 = 0.057 of the gap; y
        // sits 0.6 above the upper tick.
        iTween.MoveTo(tempDownNum, iTween.Hash("x", (tempAns.transform.Find((positionNum + 1).ToString()).position.x - tempAns.transform.Find(positionNum.ToString()).position.x)
                                                    * (numArr[m_currentLevel] % (int)Mathf.Pow(10, (4 - m_currentTest)) / Mathf.Pow(10, (4 - m_currentTest)))
                                                    + tempAns.transform.Find(positionNum.ToString()).position.x, "y", tempAns.transform.Find((positionNum + 1).ToString()).position.y + 0.6f, "easeType", "Linear", "time", 0.5f));
        iTween.ScaleTo(tempDownNum, iTween.Hash("x", 0.7f, "y", 0.7f, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.6f);
        // Pins the same target once the 0.5 s tween has had its time.
        tempDownNum.transform.position = new Vector3((tempAns.transform.Find((positionNum + 1).ToString()).position.x - tempAns.transform.Find(positionNum.ToString()).position.x)
                                                    * (numArr[m_currentLevel] % (int)Mathf.Pow(10, (4 - m_currentTest)) / Mathf.Pow(10, (4 - m_currentTest)))
                                                    + tempAns.transform.Find(positionNum.ToString()).position.x, tempAns.transform.Find((positionNum + 1).ToString()).position.y + 0.6f,0);



        //Red Square
        redSquareGo = GameObject.Instantiate(RedSquarePrefab);
        // The red square starts at the number's exact spot, just above the tick line, and
        // StartAnimation later drops it.
        redSquareGo.transform.position = new Vector3(tempDownNum.transform.position.x, tempAns.transform.Find((positionNum + 1).ToString()).position.y+ 0.06f, 0);
        groundGo.transform.Find("Dashed").gameObject.SetActive(true);
        // Levels 0 to 2 reopen input so the player clicks a tick; above that input stays closed
        // while the pick is played out below.
        m_duringAnimation = m_currentLevel > 2;
        if (m_currentLevel > 2) // level 4
        {
            GameObject sender = null;
            groundGo.transform.Find("Dashed").gameObject.SetActive(false);
            for (int i = 0; i < 7; i++)
            {
                // Finds the tick whose label equals the chosen button's label. Both use the same
                // formatting, so the string comparison matches.
                if (groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text == clickButtonGo.transform.Find("Num").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(clickButtonGo.transform.Find("Num").gameObject, iTween.Hash("position", groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").position, "easeType", "Linear", "time", 1.0f));
                    iTween.ScaleTo(clickButtonGo.transform.Find("Num").gameObject, iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 1.0f));
                    groundGo.transform.Find("Dashed").transform.position = new Vector3(groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").position.x, groundGo.transform.Find("Dashed").transform.position.y, 0);
                    sender = groundGo.transform.Find("NumberOfLine/" + i.ToString()).gameObject;
                    break;
                }
            }
            yield return new WaitForSeconds(1.2f);
            numButtonGo.SetActive(false);
            groundGo.transform.Find("Dashed").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            // Grades as if that tick were clicked, through MouseDown's tick branch and then
            // StartAnimation.
            MouseDown(sender);
        }
    }

    IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;
        // Disables every tick collider so no second tick can be picked.
        for (int i = 0; i < 7; i++)
        {
            groundGo.transform.Find("NumberOfLine/" + i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
        }
        // Puts the chosen tick's blue square above the ground sprite.
        sender.transform.Find("BlueSquare").GetComponent<SpriteRenderer>().sortingOrder = 6;
        groundGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 5;
        //黃色水盆坐標
        GameObject yellowBowl = GameObject.Instantiate(YellowBowlPrefab);
        // The bowl sits under the chosen tick, and its collider is turned on only in the
        // right-answer branch.
        yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled = false;
        yellowBowl.transform.position = new Vector3(sender.transform.position.x, -2, 0);

        if (m_currentTestIsCorrect)
        {
            // With a rigidbody and box collider, the red square falls under physics and lands in
            // the bowl's polygon collider during the 2 s wait.
            yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled = true;
            redSquareGo.AddComponent<Rigidbody2D>();
            redSquareGo.AddComponent<BoxCollider2D>();

            yield return new WaitForSeconds(2f);
            // Removes physics, resets rotation and snaps to the bowl so the tween starts from a
            // known pose.
            GameObject.Destroy(redSquareGo.transform.GetComponent<Rigidbody2D>());
            redSquareGo.transform.GetComponent<BoxCollider2D>().enabled = false;
            yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled = false;
            redSquareGo.transform.eulerAngles = new Vector3(0, 0, 0);
            redSquareGo.transform.position = new Vector3(yellowBowl.transform.position.x, -1.98f, 0);

            iTween.MoveTo(redSquareGo, iTween.Hash("position", sender.transform.Find("BlueSquare").position, "easeType", "Linear", "time", 1));
            yield return new WaitForSeconds(.5f);
            redSquareGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 10;
            yield return new WaitForSeconds(.5f);
            GameObject.Destroy(yellowBowl);

            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            bool handled = false;
            // Wrong answers take one of three paths. Here the upper tick was chosen when the lower
            // was right: if the square's right edge overlaps the bowl's left edge, the square is
            // lifted over the bowl, rolled off the left side and dropped.
            if (System.Int32.Parse(sender.name) == positionNum + 1)
            {
                if (redSquareGo.transform.position.x + redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2f >
                    yellowBowl.transform.position.x - yellowBowl.transform.GetComponent<Renderer>().bounds.size.x / 2f)
                {
                    iTween.MoveTo(redSquareGo, iTween.Hash("y", yellowBowl.transform.position.y + yellowBowl.transform.GetComponent<Renderer>().bounds.size.y / 2f + redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2f, "easeType", "Linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);
                    iTween.RotateTo(redSquareGo, iTween.Hash("z", 180, "time", 2.0f));
                    iTween.MoveTo(redSquareGo, iTween.Hash("x", yellowBowl.transform.position.x - yellowBowl.transform.GetComponent<Renderer>().bounds.size.x / 2f - redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2f, "easeType", "Linear", "time", 0.2f));
                    yield return new WaitForSeconds(0.3f);
                    iTween.MoveTo(redSquareGo, iTween.Hash("y", sender.transform.Find("BlueSquare").position.y + sender.transform.Find("BlueSquare").GetComponent<Renderer>().bounds.size.y, "easeType", "Linear", "time", 1.7f));
                    yield return new WaitForSeconds(1.7f);
                    p_beaconMiddle.transform.position = new Vector3(redSquareGo.transform.position.x, 0, 0);
                    handled = true;
                }
            }
            // Mirror case: the lower tick was chosen when the upper was right, and the square
            // rolls off the bowl's right side.
            if (!handled && System.Int32.Parse(sender.name) == positionNum)
            {
                if (redSquareGo.transform.position.x - redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2f <
                    yellowBowl.transform.position.x + yellowBowl.transform.GetComponent<Renderer>().bounds.size.x / 2f)
                {
                    iTween.MoveTo(redSquareGo, iTween.Hash("y", yellowBowl.transform.position.y + yellowBowl.transform.GetComponent<Renderer>().bounds.size.y / 2f + redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2f, "easeType", "Linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);
                    iTween.RotateTo(redSquareGo, iTween.Hash("z", -180, "time", 2.0f));
                    iTween.MoveTo(redSquareGo, iTween.Hash("x", yellowBowl.transform.position.x + yellowBowl.transform.GetComponent<Renderer>().bounds.size.x / 2f + redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2f, "easeType", "Linear", "time", 0.2f));
                    yield return new WaitForSeconds(0.3f);
                    iTween.MoveTo(redSquareGo, iTween.Hash("y", sender.transform.Find("BlueSquare").position.y + sender.transform.Find("BlueSquare").GetComponent<Renderer>().bounds.size.y, "easeType", "Linear", "time", 1.7f));
                    yield return new WaitForSeconds(1.7f);
                    p_beaconMiddle.transform.position = new Vector3(sender.transform.position.x, 0, 0);
                    handled = true;
                }
            }
            // No overlap: the square drops straight down and the beacon goes to the smaller x of
            // the blue square and the red square.
            if (!handled)
            {
                iTween.MoveTo(redSquareGo, iTween.Hash("y", sender.transform.Find("BlueSquare").position.y + sender.transform.Find("BlueSquare").GetComponent<Renderer>().bounds.size.y, "easeType", "Linear", "time", 1.5f));
                yield return new WaitForSeconds(1.5f);
                float temp = 0;
                if (sender.transform.Find("BlueSquare").position.x < redSquareGo.transform.position.x)
                {
                    temp = sender.transform.Find("BlueSquare").position.x;
                }
                else
                {
                    temp = redSquareGo.transform.position.x;
                }

                p_beaconMiddle.transform.position = new Vector3(temp, 0, 0);
            }

            yield return new WaitForSeconds(0.5f);
            GameObject.Destroy(yellowBowl);
        }

        // Grading uses m_currentTestIsCorrect as MouseDown set it.
        Finish();
        yield return new WaitForSeconds(1f);
    }
    IEnumerator ClickAnimation()
    {
        m_duringAnimation = true;
        // Disables the digit colliders so the digit cannot be picked again.
        for (int i = 0; i < 6; i++)
        {
            numGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
        }
        if (m_currentTestIsCorrect)
        {
            // Right digit: builds the same display line, falling value and red square as MoveNum,
            // using the positionNum and tick labels from BuildSectionUI, then reopens input for
            // the tick pick.
            GameObject tempUpNum = GameObject.Instantiate(upTextGo.transform.Find("Num").gameObject);
            tempUpNum.transform.position = upTextGo.transform.Find("Num").position;
            tempUpNum.transform.GetComponent<TextMesh>().color = new Color(0f/255f,92f/255f,143f/255f);
            iTween.ScaleTo(tempUpNum, iTween.Hash("x", 1.3f, "y", 1.3f, "easeType", "Linear", "time", 0.2f));
            yield return new WaitForSeconds(0.2f);
            iTween.ScaleTo(tempUpNum, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
            yield return new WaitForSeconds(0.3f);
            numGo.transform.Find("SelectSprite").gameObject.SetActive(false);
            upTextGo.transform.Find("Num").GetComponent<TextMesh>().color = Color.gray;
            GameObject.Destroy(tempUpNum);

            tempUpNum = GameObject.Instantiate(groundGo.transform.Find("NumberOfLine").gameObject);
            tempUpNum.transform.position = groundGo.transform.Find("NumberOfLine").position;
            for (int i = 0; i < 7; i++)
            {
                tempUpNum.transform.Find(i.ToString()+"/BlueSquare").gameObject.SetActive(false);
                tempUpNum.transform.Find(i.ToString()+"/Num").GetComponent<TextMesh>().color = new Color(0f/255f,92f/255f,143f/255f,1f);
                tempUpNum.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
            }
            iTween.MoveTo(tempUpNum, iTween.Hash("y", 0, "easeType", "Linear", "time", 1));
            yield return new WaitForSeconds(1);
            tempUpNum.transform.parent = upTextGo.transform;

            // Done before numGo is copied, so the copy carries the rounding digit hidden as well.
            numGo.transform.Find((4 - m_currentTest).ToString()).GetComponent<MeshRenderer>().enabled = false;
            //印上Num
            GameObject tempDownNum = GameObject.Instantiate(numGo);
            numGo.transform.GetComponent<TextMesh>().color = Color.gray;
            tempDownNum.transform.parent = upTextGo.transform;
            tempDownNum.transform.position = numGo.transform.position;
            iTween.MoveTo(tempDownNum, iTween.Hash("x", (tempUpNum.transform.Find((positionNum + 1).ToString()).position.x - tempUpNum.transform.Find(positionNum.ToString()).position.x)
                                                        * (numArr[m_currentLevel] % (int)Mathf.Pow(10, (4 - m_currentTest)) / Mathf.Pow(10, (4 - m_currentTest)))
                                                        + tempUpNum.transform.Find(positionNum.ToString()).position.x, "y", tempUpNum.transform.Find((positionNum + 1).ToString()).position.y + 0.6f, "easeType", "Linear", "time", 0.5f));
            iTween.ScaleTo(tempDownNum, iTween.Hash("x", 0.7f, "y", 0.7f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.6f);
            tempDownNum.transform.position = new Vector3((tempUpNum.transform.Find((positionNum + 1).ToString()).position.x - tempUpNum.transform.Find(positionNum.ToString()).position.x)
                                                        * (numArr[m_currentLevel] % (int)Mathf.Pow(10, (4 - m_currentTest)) / Mathf.Pow(10, (4 - m_currentTest)))
                                                        + tempUpNum.transform.Find(positionNum.ToString()).position.x, tempUpNum.transform.Find((positionNum + 1).ToString()).position.y + 0.6f, 0);

            //Red Square
            redSquareGo = GameObject.Instantiate(RedSquarePrefab);
            redSquareGo.transform.position = new Vector3(tempDownNum.transform.position.x, tempUpNum.transform.Find((positionNum + 1).ToString()).position.y + 0.06f, 0);
            groundGo.transform.Find("Dashed").gameObject.SetActive(true);
            m_duringAnimation = false;
        }
        else
        {
            // Wrong digit: the unit text flies under the number, then falls to y = -4 with the
            // number line hidden, and the test is graded as failed.
            GameObject tempUpNum = GameObject.Instantiate(upTextGo.transform.Find("Num").gameObject);
            tempUpNum.transform.position = upTextGo.transform.Find("Num").position;
            tempUpNum.transform.GetComponent<TextMesh>().color = new Color(0f/255f,92f/255f,143f/255f);
            iTween.ScaleTo(tempUpNum, iTween.Hash("x", 1.3f, "y", 1.3f, "easeType", "Linear", "time", 0.2f));
            yield return new WaitForSeconds(0.2f);
            iTween.ScaleTo(tempUpNum, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
            yield return new WaitForSeconds(0.3f);
            upTextGo.transform.Find("Num").GetComponent<TextMesh>().color = Color.gray;
            iTween.MoveTo(tempUpNum, iTween.Hash("x", numGo.transform.position.x, "y", numGo.transform.position.y - 0.8f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < m_currentTest + 2; i++)
            {
                tempUpNum.transform.GetComponent<TextMesh>().text = "  " + tempUpNum.transform.GetComponent<TextMesh>().text;
            }
            yield return new WaitForSeconds(0.5f);
            // Parenting under groundGo means NewTest's Destroy(groundGo) removes it.
            tempUpNum.transform.parent = groundGo.transform;

			groundGo.SetActive(true);
            groundGo.transform.Find("NumberOfLine").gameObject.SetActive(false);
            iTween.MoveTo(tempUpNum, iTween.Hash("y", -4, "easeType", "Linear", "time", 1.0f));
            yield return new WaitForSeconds(1.0f);

            Finish();
        }
    }
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            // Only success advances the place. After the second success the progress is 2 / 4 =
            // 0.5; failure repeats the same place.
            m_currentTest = m_currentTest + 1;

            float newPercent = (float)(m_currentTest) / (float)(m_maxTest);
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(newPercent);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    private IEnumerator WaitOnFailure()
    {
        // Waits 1 s before OnTestFinished.
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }
    private void UpdatePlayerOnFailure()
    {
        // Passes straight to the base class behaviour.
        base.UpdatePlayerOnFailure();

    }
    /// <summary>
    /// Destroys the per-round objects before rebuilding. tempAns copies are not
    /// destroyed here.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(groundGo);
        Destroy(redSquareGo);
        Destroy(upTextGo);
        Destroy(numGo);
        Destroy(numButtonGo);

        // BuildSectionUI instantiates fresh objects and reads m_currentTest, so it rebuilds the
        // current test.
        BuildSectionUI();
    }
    private void RedoCurrentTest()
    {
        // A redo during an animation is ignored so running coroutines never lose their objects.
        if (m_duringAnimation)
        {
            return;
        }

        ChangeiOSConfirmButton(false);
        // numArr is not regenerated, so the redo keeps the same number, while BuildSectionUI draws
        // a new positionNum.
        m_currentTestIsCorrect = false;
        NewTest();

    }
    private void InitBarrier()
    {
    }
}
