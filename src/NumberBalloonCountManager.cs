/*
 * Runs a balloon-counting exercise of m_maxTest rounds. Each round shows a random number (1 to 5)
 * of same-colored balloons, and the player must cut exactly that many loose so they float up to
 * the chain. Level 0 cuts balloons one click at a time, level 1 picks one of five knives, and
 * level 2 offers three number buttons of which one holds the right count. Start draws every round
 * up front, and BuildSectionUI builds the round at m_currentTest under one parent object. Mouse
 * events pass through MouseActions to MouseEnter, MouseExit or MouseDown, and the StartAnimation
 * coroutine plays the cuts and hands the verdict to Finish, while m_duringAnimation blocks input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 涓嶈兘閫夋姤鍛婂緱鍒扮殑涓暟
public class NumberBalloonCountManager : SectionManager
{

    /// <summary>
    /// Root of every object built for a round, so destroying it in NewTest clears the round;
    /// balloons sit under it named "1" to "num" and are looked up again by those names.
    /// </summary>
    private GameObject parentGo;
    private GameObject groundGo;
    private GameObject knifeButtonGo;
    /// <summary>
    /// Level 2 holder for the three number buttons; StartAnimation finds it by its name "K_Parent"
    /// to hide it.
    /// </summary>
    private GameObject k_parentGo;
    /// <summary>
    /// Level 1 label shown above the hovered knife with that knife's number.
    /// </summary>
    private GameObject numBorderGo;
    /// <summary>
    /// Balloons cut so far in the round, written onto each freed balloon; reset when a round is
    /// built and at the start of the level 1 and level 2 cut loops.
    /// </summary>
    private int clickNum;
    /// <summary>
    /// Level 2 only: three choices per round, exactly one equal to that round's count.
    /// </summary>
    private List<int[]> numList;

    /// <summary>
    /// Per-round balloon count (1 to 5) and color sprite index (1 to 3), both indexed by
    /// m_currentTest.
    /// </summary>
    private int[] numArr;
    private int[] colorArr;

    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// True while a cut animation plays; MouseActions and RedoCurrentTest ignore input while it is
    /// set.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// On tablets outside level 1, the button pressed and not yet released; a release only commits
    /// while this is set.
    /// </summary>
    private GameObject m_isDown;

    /// <summary>
    /// Rounds per session and the denominator of the progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 7;

    private GameObject Section_Prefab;
    private GameObject m_iOSConfirmButton;
    /// <summary>
    /// On tablets at level 1, the knife last hovered or pressed, which the confirm button then
    /// submits.
    /// </summary>
    private GameObject m_confirmedResult;

    // Use this for initialization
    void Start()
    {
        // Order matters: Section_Prefab must be loaded and numArr filled before BuildSectionUI
        // reads them at m_currentTest.
        BuildCommonUI();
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
        // Template holding all section parts; the rest of the code instantiates its children by
        // path, such as "Balloon", "Knife" or "NumBorder".
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
    }

    protected override void InitGameVariables()
    {
        // The level picks the interaction: 0 click balloons, 1 choose a knife, 2 choose a number.
        m_currentLevel = GameController.Instance.currentLevel;

        numArr = new int[m_maxTest];
        colorArr = new int[m_maxTest];
        if (m_currentLevel == 2)
        {
            numList = new List<int[]>();
        }

        // All rounds are drawn here once, so a redo rebuilds the same round. Integer Random.Range
        // excludes its upper bound, giving counts 1 to 5 and colors 1 to 3.
        for (int i = 0; i < m_maxTest; i++)
        {
            numArr[i] = UnityEngine.Random.Range(1, 6);
            colorArr[i] = UnityEngine.Random.Range(1, 4);
            if (m_currentLevel == 2)
            {
                // Level 2 candidates are 1 to 5 without the correct count, which leaves four wrong
                // values.
                int k_n = 3; // 鎮诞鏁楃數瀹氶粯璁や负3涓?
                int[] arr = new int[k_n];
                List<int> list = new List<int>();
                for (int j = 1; j <= 5; j++)
                {
                    if (j != numArr[i])
                    {
                        list.Add(j);
                    }
                }
                // Draws three distinct wrong values; each drawn value is removed so it cannot come
                // up twice.
                for (int j = 0; j < 3; j++)
                {
                    arr[j] = list[UnityEngine.Random.Range(0, list.Count)];
                    list.Remove(arr[j]);
                }
                // Overwrites one random slot with the correct count, so exactly one choice is
                // right. Example: count 3, candidates {1,2,4,5}, draws {5,1,4}, and slot 1 is
                // overwritten to give {5,3,4}.
                arr[UnityEngine.Random.Range(0, 3)] = numArr[i];
                numList.Add(arr);
            }
        }
    }

    void InitAllfont()
    {
        Font chineseFont = ResourceManager.Instance.defaultChineseFont;
    }

    void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    /// <summary>
    /// Builds the round at m_currentTest from numArr and colorArr; it runs at start and from
    /// NewTest after the old parent is destroyed.
    /// </summary>
    protected override void BuildSectionUI()
    {
        p_player.transform.position = new Vector3(-9f, -3.04f, 0f);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = 
            p_assetBundle.LoadAsset<Sprite>("Section1_Bg");

        m_duringAnimation = false;
        clickNum = 0;
        parentGo = new GameObject("Parent");
        // ground
        groundGo = Instantiate(Section_Prefab.transform.Find("Ground").gameObject);
        groundGo.transform.parent = parentGo.transform;
        // chain
        GameObject chain = Instantiate(Section_Prefab.transform.Find("Chain").gameObject);
        chain.name = "Chain";
        chain.transform.parent = parentGo.transform;

        int num = numArr[m_currentTest];
        int color = colorArr[m_currentTest];
        for (int i = 0; i < num; i++)
        {
            GameObject balloonGo = Instantiate(Section_Prefab.transform.Find("Balloon").gameObject);
            balloonGo.name = (i + 1).ToString();
            // Spaces the balloons evenly over x from -7 to 7 at 14/(num+1)*(i+1)-7, so num=3 gives
            // -3.5, 0 and 3.5. y puts them on the ground sprite's top edge.
            balloonGo.transform.position = new Vector3(14f / (num + 1) * (i + 1) - 7, groundGo.transform.position.y +
                groundGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
            // Every balloon in a round takes the same color sprite, found under "Sprite/<color>".
            balloonGo.transform.Find("Up/Up").GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite/" + color.ToString()).GetComponent<SpriteRenderer>().sprite;
            balloonGo.transform.parent = parentGo.transform;
            // Only level 0 makes the balloon top clickable, by adding the collider and the
            // OnMouseAction component that send its events.
            if (m_currentLevel == 0) // 璧反唱
            {
                balloonGo.transform.Find("Up/Up").gameObject.AddComponent<BoxCollider2D>();
                balloonGo.transform.Find("Up/Up").gameObject.AddComponent<OnMouseAction>();
            }
        }

        if (m_currentLevel != 0) // 鍒€搴曠灛
        {
            knifeButtonGo = Instantiate(Section_Prefab.transform.Find("AllKnifeButton").gameObject);
            knifeButtonGo.transform.parent = parentGo.transform;
            if (m_currentLevel == 1)
            {
                numBorderGo = Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
                numBorderGo.SetActive(false);
                // Makes five knives named "1" to "5" at local x 5/3*(i+1)-5, from about -3.33 to
                // 3.33. The template knife is then destroyed so only numbered knives remain, which
                // the MouseEnter and MouseExit loops depend on.
                for (int i = 0; i < 5; i++)
                {
                    GameObject knifeGo = Instantiate(knifeButtonGo.transform.Find("Knife").gameObject);
                    knifeGo.name = (i + 1).ToString();
                    knifeGo.transform.parent = knifeButtonGo.transform;
                    knifeGo.transform.localPosition = new Vector3(5f / 3 * (i + 1) - 5, knifeButtonGo.transform.Find("Knife").localPosition.y, 0);
                }
                Destroy(knifeButtonGo.transform.Find("Knife").gameObject);
            }
            else if (m_currentLevel == 2)
            {
                // The knife row stays hidden at level 2 until a number is chosen; StartAnimation
                // then fills it with that many knives.
                knifeButtonGo.SetActive(false);
                k_parentGo = new GameObject("K_Parent");
                k_parentGo.transform.parent = parentGo.transform;
                int[] arr = numList[m_currentTest];
                for (int i = 0; i < 3; i++)
                {
                    GameObject k1_go = Instantiate(Section_Prefab.transform.Find("KnifeButton").gameObject);
                    // Places the three number buttons at x -4, 0 and 4, level with the knife row.
                    k1_go.transform.position = new Vector3(-4 + i * 4, knifeButtonGo.transform.position.y, 0);
                    k1_go.transform.parent = k_parentGo.transform;
                    // The button label holds its value, which StartAnimation parses back as the
                    // chosen count.
                    k1_go.transform.Find("Num").GetComponent<TextMesh>().text = arr[i].ToString();
                }
            }
        }
    }

    // 璇ユ柟娉曟寚瀵?iOS 闈炴棫鍖栫増鏈?
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // At level 1, entering or pressing a knife only selects and previews it, and a down on the
        // confirm button commits the selection. Elsewhere a press highlights, a release commits
        // while a press is pending, and an exit cancels.
        if (m_currentLevel == 1) // 鍒€搴曠灛
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "enter")
                {
                    if (m_confirmedResult)
                    {
                        // Clears the previous preview so only one selection shows at a time.
                        MouseExit(m_confirmedResult);
                    }
                    MouseEnter(sender);
                    m_confirmedResult = sender;

                    ChangeiOSConfirmButton(true);
                }
                if (eventString == "down")
                {
                    m_confirmedResult = sender;
                }
            }
            if (sender == p_iOSConfirmButton && eventString == "down")
            {
                MouseDown(m_confirmedResult);
                ChangeiOSConfirmButton(false);
            }
        }
        else // 鎮诞鏁楃數
        {
            if (eventString == "down")
            {
                m_isDown = sender;
                MouseEnter(sender);
            }
            if (eventString == "up" && m_isDown)
            {
                // The object of the up event is the one committed; m_isDown only needs to be set.
                MouseDown(sender);
                m_isDown = null;
            }
            if (eventString == "exit")
            {
                MouseExit(sender);
                if (sender == m_isDown)
                {
                    m_isDown = null;
                }
            }
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is dropped during an animation, before the base class sees it.
        if (m_duringAnimation) { return; }
        
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Status bar buttons are handled by the base class and never treated as answers.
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
            // On desktop, a hover previews and a press commits at once; any event other than
            // enter, down or up is handled as an exit.
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            else if (eventString == "down")
            {
                MouseDown(sender);
            }
            else if (eventString == "up")
            {
                
            }
            else
            {
                MouseExit(sender);
            }
        }
    }

    /// <summary>
    /// Counts the commit and starts the animation; at level 2 it also shows the button's pressed
    /// state.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        clickNum++;
        if (m_currentLevel == 2)
        {
            sender.transform.Find("Down").gameObject.SetActive(true);
        }
        StartCoroutine(StartAnimation(sender));
    }

    void MouseExit(GameObject sender)
    {
        if (m_currentLevel == 1)
        {
            numBorderGo.SetActive(false);
            // Returns every knife to half transparency with its highlight off.
            foreach (Transform child in knifeButtonGo.transform)
            {
                child.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
                child.Find("Enter").gameObject.SetActive(false);
            }
        }
        else if (m_currentLevel == 2)
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }
    }

    void MouseEnter(GameObject sender)
    {
        if (m_currentLevel == 1)
        {
            numBorderGo.SetActive(true);
            // Places the label above the knife: the knife's top edge, plus half the label height,
            // plus a 0.2 gap.
            numBorderGo.transform.position = new Vector3(sender.transform.position.x, 
                sender.transform.position.y + sender.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2 + 
                numBorderGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2 + 0.2f);
            numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = sender.name;
            foreach (Transform child in knifeButtonGo.transform)
            {
                child.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
                // Lights every knife numbered up to the hovered one, so hovering "3" lights 1, 2
                // and 3 to preview how many would cut.
                if (int.Parse(child.name) <= int.Parse(sender.name))
                {
                    child.GetComponent<SpriteRenderer>().color = Vector4.one;
                    child.Find("Enter").gameObject.SetActive(true);
                }
            }
        }
        else if (m_currentLevel == 2)
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
    }

    // sender 代表被点击的部件
    IEnumerator StartAnimation(GameObject sender)
    {
        // s_num is the player's answer: at level 0 the balloon root's name (the clicked Up/Up
        // sprite is two levels below it), at level 1 the knife name, at level 2 the button label.
        int num = numArr[m_currentTest];
        int s_num;
        if (m_currentLevel == 0)
        {
            s_num = int.Parse(sender.transform.parent.parent.name);
        }
        else if (m_currentLevel == 1)
        {
            s_num = int.Parse(sender.name);
        }
        else
        {
            s_num = int.Parse(sender.transform.Find("Num").GetComponent<TextMesh>().text);
        }

        if (m_currentLevel == 0) // 璧反唱
        {
            m_duringAnimation = true;
            // Disabling the collider stops the same balloon from being cut twice.
            sender.transform.GetComponent<BoxCollider2D>().enabled = false;
            GameObject knife1 = Instantiate(Section_Prefab.transform.Find("Knife").gameObject);
            float length = sender.transform.parent.parent.Find("Down").GetComponent<SpriteRenderer>().bounds.size.x;
            // The knife starts at the left edge of the balloon's "Down" sprite and slides its full
            // width in 0.5 s; the 0.6 s wait lets the tween end first.
            knife1.transform.position = new Vector3(sender.transform.parent.parent.position.x - length / 2, 
                sender.transform.parent.parent.position.y, 0);
            iTween.MoveTo(knife1, iTween.Hash("x", knife1.transform.position.x + length, "easeType", 
                "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.6f);
            Destroy(knife1);
            // The label shows the running count, so balloons are numbered in the order they were
            // cut.
            sender.transform.parent.parent.Find("Up/Up/Num").GetComponent<TextMesh>().text = clickNum.ToString();

            GameObject upGo = sender.transform.parent.parent.Find("Up").gameObject;
            iTween.MoveTo(upGo, iTween.Hash("y", parentGo.transform.Find("Chain").position.y, "easeType",
                "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.6f);
            // The round is correct once the cut count reaches the balloon count; until then input
            // is reopened for the next balloon.
            if (clickNum == num)
            {
                m_currentTestIsCorrect = true;
                Finish();
            }
            else
            {
                m_duringAnimation = false;
            }
        }
        else if (m_currentLevel == 1) // 鍒€搴曠灛
        {
            numBorderGo.SetActive(false);
            m_duringAnimation = true;
            foreach (Transform child in knifeButtonGo.transform)
            {
                child.Find("Enter").gameObject.SetActive(false);
            }
            // Knives above the chosen number are hidden, and the chosen ones lose their colliders
            // so they cannot be clicked mid-animation.
            for (int i = 1; i <= 5; i++)
            {
                if (i >= s_num + 1)
                {
                    knifeButtonGo.transform.Find(i.ToString()).gameObject.SetActive(false);
                }
                else
                {
                    knifeButtonGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
                }
            }
            // Only min(s_num, num) knives cut. Example: num=3, s_num=5 cuts three balloons and
            // leaves knives 4 and 5 over.
            int k_n = s_num;
            if (s_num > num) { k_n = num; }
            clickNum = 0;
            for (int i = 1; i <= k_n; i++)
            {
                clickNum++;
                GameObject go = parentGo.transform.Find(i.ToString()).gameObject;
                float length = go.transform.Find("Down").GetComponent<SpriteRenderer>().bounds.size.x;
                float hight = sender.transform.GetComponent<SpriteRenderer>().bounds.size.y;
                float width = sender.transform.GetComponent<SpriteRenderer>().bounds.size.x;

                // Knife i moves to balloon i's left edge, slides right by the balloon's width and
                // hides; then the balloon is labeled and rises to the chain. Each 0.5 s tween gets
                // a 0.6 s wait.
                iTween.MoveTo(knifeButtonGo.transform.Find(i.ToString()).gameObject, iTween.Hash("x", go.transform.position.x - length / 2 + width / 2, 
                    "y", go.transform.position.y + hight / 2, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.6f);
                iTween.MoveTo(knifeButtonGo.transform.Find(i.ToString()).gameObject, iTween.Hash("x", 
                    knifeButtonGo.transform.Find(i.ToString()).position.x + length, "time", 0.5f));
                yield return new WaitForSeconds(0.6f);
                knifeButtonGo.transform.Find(i.ToString()).gameObject.SetActive(false);
                go.transform.Find("Up/Up/Num").GetComponent<TextMesh>().text = clickNum.ToString();

                iTween.MoveTo(go.transform.Find("Up").gameObject, iTween.Hash("y", parentGo.transform.Find("Chain").position.y, "easeType",
                    "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.6f);
            }
            if (s_num == num)
            {
                m_currentTestIsCorrect = true;
            }
            else if (s_num > num)
            {
                m_currentTestIsCorrect = false;
                // Extra knives num+1 to s_num drop to balloon height and tilt, with nothing left
                // to cut; the beacon marks the first extra knife.
                for (int i = num + 1; i <= s_num; i++)
                {
                    iTween.MoveTo(knifeButtonGo.transform.Find(i.ToString()).gameObject, iTween.Hash("y", parentGo.transform.Find("1").position.y, 
                        "easeType", "Linear", "time", 0.5f));
                    iTween.RotateTo(knifeButtonGo.transform.Find(i.ToString()).gameObject, iTween.Hash("z", -20f, "easeType", "Linear", "time", 0.5f));
                }
                yield return new WaitForSeconds(0.6f);
                p_beaconMiddle.transform.position = new Vector3(knifeButtonGo.transform.Find((num + 1).ToString()).position.x, 0, 0); // 灏忕伅娉?
            }
            else
            {
                m_currentTestIsCorrect = false;
                // Too few knives: the beacon marks the first uncut balloon. Example: num=4,
                // s_num=2 marks balloon "3".
                p_beaconMiddle.transform.position = new Vector3(parentGo.transform.Find((s_num + 1).ToString()).position.x, 0, 0);
            }
            Finish();
        }
        else // 鎮诞鏁楃數
        {
            m_duringAnimation = true;
            yield return new WaitForSeconds(0.3f);

            // Hides the choices and builds s_num knives over local x from -5 to 5 at
            // 10/(s_num+1)*(i+1)-5, so s_num=3 gives -2.5, 0 and 2.5.
            parentGo.transform.Find("K_Parent").gameObject.SetActive(false);
            for (int i = 0; i < s_num; i++)
            {
                GameObject knifeGo = Instantiate(knifeButtonGo.transform.Find("Knife").gameObject);
                knifeGo.transform.GetComponent<SpriteRenderer>().color = Vector4.one;
                knifeGo.transform.GetComponent<BoxCollider2D>().enabled = false;
                knifeGo.name = (i + 1).ToString();
                knifeGo.transform.parent = knifeButtonGo.transform;
                knifeGo.transform.localPosition = new Vector3(10f / (s_num + 1) * (i + 1) - 5, knifeButtonGo.transform.Find("Knife").localPosition.y, 0);
            }
            // The template is removed so the row holds only knives "1" to "s_num", which the cut
            // loop finds by name.
            Destroy(knifeButtonGo.transform.Find("Knife").gameObject);
            knifeButtonGo.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            int k_n = s_num;
            if (s_num > num) { k_n = num; }
            clickNum = 0;
            // sender is replaced by knife "1" so the size measures below come from a knife sprite
            // and not from the pressed button.
            sender = knifeButtonGo.transform.Find("1").gameObject;
            for (int i = 1; i <= k_n; i++)
            {
                clickNum++;
                GameObject go = parentGo.transform.Find(i.ToString()).gameObject;
                float length = go.transform.Find("Down").GetComponent<SpriteRenderer>().bounds.size.x;
                float hight = sender.transform.GetComponent<SpriteRenderer>().bounds.size.y;
                float width = sender.transform.GetComponent<SpriteRenderer>().bounds.size.x;

                iTween.MoveTo(knifeButtonGo.transform.Find(i.ToString()).gameObject, iTween.Hash("x", go.transform.position.x - length / 2 + width / 2, 
                    "y", go.transform.position.y + hight / 2, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.6f);
                iTween.MoveTo(knifeButtonGo.transform.Find(i.ToString()).gameObject, iTween.Hash("x", 
                    knifeButtonGo.transform.Find(i.ToString()).position.x + length, "time", 0.5f));
                yield return new WaitForSeconds(0.6f);
                knifeButtonGo.transform.Find(i.ToString()).gameObject.SetActive(false);

                go.transform.Find("Up/Up/Num").GetComponent<TextMesh>().text = clickNum.ToString();
                iTween.MoveTo(go.transform.Find("Up").gameObject, iTween.Hash("y", parentGo.transform.Find("Chain").position.y, "easeType",
                    "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.6f);
            }
            if (s_num == num)
            {
                m_currentTestIsCorrect = true;
            }
            else if (s_num > num)
            {
                m_currentTestIsCorrect = false;
                for (int i = num + 1; i <= s_num; i++)
                {
                    iTween.MoveTo(knifeButtonGo.transform.Find(i.ToString()).gameObject, iTween.Hash("y", parentGo.transform.Find("1").position.y, 
                        "easeType", "Linear", "time", 0.5f));
                    iTween.RotateTo(knifeButtonGo.transform.Find(i.ToString()).gameObject, iTween.Hash("z", -20f, "easeType", "Linear", "time", 0.5f));
                }
                yield return new WaitForSeconds(0.6f);
                p_beaconMiddle.transform.position = new Vector3(knifeButtonGo.transform.Find((num + 1).ToString()).position.x, 0, 0); // 灏忕伅娉?
            }
            else
            {
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(parentGo.transform.Find((s_num + 1).ToString()).position.x, 0, 0);
            }
            Finish();
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// A correct round advances m_currentTest and reports progress; after the third correct round
    /// that is 3/7, about 0.43. A wrong round leaves m_currentTest alone, so a rebuild gives the
    /// same round again.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float currentProgress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(currentProgress);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second and then reports the test as finished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Destroys the previous round's objects and builds the round at m_currentTest; the pending
    /// press is cleared because its object is gone.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(parentGo);
        BuildSectionUI();
        m_isDown = null;
    }

    /// <summary>
    /// Ignored during an animation. Clears any level 1 preview and the confirm button, marks the
    /// round not correct, and rebuilds the same round with the numbers drawn in InitGameVariables.
    /// </summary>
    void RedoCurrentTest()
    {
        if (m_duringAnimation) { return; }
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }

    void InitBarrier()
    {

    }
}
