/*
 * Runs a place-value quiz of seven tests: each test shows a number, lifts one green digit out, and
 * asks the player to pick the labelled block whose place value matches that digit's position.
 * Start loads prefabs, draws the random numbers and target places, and BuildSectionUI draws the
 * current number before HeadAnimation spawns the shuffled answer blocks. A click goes through
 * MouseActions to StartAnimation, which builds a number worth the chosen place, slides it under
 * the digit, judges the match and calls Finish to report to the base SectionManager. NewTest
 * destroys the scene objects and rebuilds them for m_currentTest, and m_duringAnimation blocks
 * input while a coroutine is moving objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlaceValueCloudsManager : SectionManager
{
    /// <summary>
    /// Holds the Num text objects of the answer blocks while HeadAnimation hands out labels; each
    /// label removes one entry, and the adds and removes match per level (six or seven), so the
    /// list is empty again after each call.
    /// </summary>
    private List<GameObject> numList = new List<GameObject>();

    private GameObject upBlockGo, downNumGo, compareGo, groundGo, BlockNumGo;
    /// <summary>
    /// numArr holds one number per test, and placeArr holds the digit index the player must
    /// identify, where index 0 is the units digit of the integer; both are sized 7, which must
    /// cover m_maxTest.
    /// </summary>
    private int[] numArr, placeArr;
    private int m_currentTest = 0, m_maxTest = 7;
    /// <summary>
    /// m_duringAnimation is set by each coroutine and makes MouseActions drop all input, redo
    /// included, until it is cleared.
    /// </summary>
    private bool m_currentTestIsCorrect, m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// Block currently pressed or hovered; on tablets a release only counts while this is set.
    /// </summary>
    private GameObject m_isDown;

    private GameObject AllSpritePrefab, DownNumPrefab, GroundPrefab, UpBlocksPrefab;
    private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult;
    // Awake and Inherited Methods
    
    private enum ChineseNum
    {
        /// <summary>
        /// Labels for the seven places on levels that do not use numeric labels, indexed by the
        /// same place number i as the numeric labels 10^(i-4): index 4 matches the label 1, and
        /// lower indices match the decimal labels.
        /// </summary>
        万分, 千分, 百分, 十分,个,十,百
    }

    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        // Reset after InitGameVariables and before BuildSectionUI reads numArr[m_currentTest].
        m_currentTest = 0;
        BuildSectionUI();
    }
    void Update()
    {

    }
    protected override void LoadAssetBundle()
    {
        AllSpritePrefab = p_assetBundle.LoadAsset<GameObject>("Section6_AllNumSprites");
        DownNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_DownNum");
        GroundPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_Ground");
        UpBlocksPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_UpBlocks");
    }
    protected override void InitGameVariables()
    {
        // Levels 0 and 2 use four-digit problems; any other level uses seven digits.
        m_currentLevel = GameController.Instance.currentLevel;
        numArr = new int[7];
        placeArr = new int[7];
        for (int i = 0; i < m_maxTest; i++)
        {
            // Example: digits 3, 7, 2, 9 give 3 + 70 + 200 + 9000 = 9273, and times 100 this is
            // 927300. The digits fill indices 2 to 5, and placeArr picks one of those because the
            // integer Range upper bound is exclusive.
            if (m_currentLevel == 0 || m_currentLevel == 2)
            {
                for (int j = 0; j < 4; j++)
                {
                    numArr[i] += (int)Mathf.Pow(10, j) * UnityEngine.Random.Range(1, 10);
                }
                numArr[i] *= 100;
                placeArr[i] = UnityEngine.Random.Range(2, 6);
            }
            else
            {
                // Each digit is drawn from 1 to 9, so no digit is zero, and the target place can
                // be any index from 0 to 6.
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
    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }
    // Build UI Methods
    protected override void BuildSectionUI()
    {
        p_player.transform.localPosition = new Vector3(-9, -3, 0);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("BG_section6");
        m_duringAnimation=false;
        groundGo = GameObject.Instantiate(GroundPrefab);
        downNumGo = GameObject.Instantiate(DownNumPrefab);

        // Child "i" of the number shows digit i, with i = 0 the units digit; levels 0 and 2 hide
        // children outside 2 to 5 to match their four-digit numbers.
        for (int i = 0; i < 7; i++)
        {
            if (m_currentLevel == 0 || m_currentLevel == 2)
            {
                if (i > 5 || i < 2)
                {
                    downNumGo.transform.Find(i.ToString()).gameObject.SetActive(false);
                }
            }
            // Digit extraction: for 927300 and i = 3, 927300 mod 10^4 = 7300, divided by 10^3
            // gives 7.3, truncated to 7. The white and black sprite variants come from the shared
            // sprite prefab.
            downNumGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = AllSpritePrefab.transform.Find("white" + ((int)((numArr[m_currentTest] % Mathf.Pow(10, i + 1)) / Mathf.Pow(10, i))).ToString()).GetComponent<SpriteRenderer>().sprite;
            downNumGo.transform.Find(i.ToString() + "/BlackBorder").GetComponent<SpriteRenderer>().sprite = AllSpritePrefab.transform.Find("black" + ((int)((numArr[m_currentTest] % Mathf.Pow(10, i + 1)) / Mathf.Pow(10, i))).ToString()).GetComponent<SpriteRenderer>().sprite;
            downNumGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(0, 103.0f / 255, 174.0f / 255, 1);
        }
        // HeadAnimation clones the target digit, so downNumGo must be built first.
        StartCoroutine(HeadAnimation());
    }
    // User Input Methods
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet flow: a press enlarges and remembers the block, a release starts the answer if a
        // block is remembered, and an exit resets only the block that was pressed.
        if (eventString == "down")
        {
            MouseEnter(sender);
        }
        if (eventString == "up" && m_isDown)
        {
            MouseDown(sender);
        }
        if (eventString == "exit" && sender == m_isDown)
        {
            MouseExit(sender);
        }
    }
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked) return;
        if (sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
            RedoCurrentTest();
        }

        // Status bar children only reach the base handler and the redo branch, so they never scale
        // or trigger answers.
        if (sender.transform.parent == p_statusBar.transform) return;
        if (ResourceManager.Instance.isTablet)
        {
            this.iOSMouseActions(sender, eventString);
        }
        else
        {
            // Desktop flow: hover enlarges, a click answers, and any other event restores the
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
        StartCoroutine(StartAnimation(sender));
    }

    private void MouseExit(GameObject sender)
    {
        m_isDown = null;
        sender.transform.localScale = new Vector3(1, 1, 1);
    }

    private void MouseEnter(GameObject sender)
    {
        m_isDown = sender;
        sender.transform.localScale = new Vector3(1.4f, 1.4f, 1);
    }

    // Gameplay Methods
    private IEnumerator HeadAnimation()
    {
        m_duringAnimation = true;
        // Clones the target digit and tints it green. The original renderer is hidden so only the
        // clone shows, and its BlackBorder child is shown to outline the empty slot.
        compareGo = Instantiate(downNumGo.transform.Find(placeArr[m_currentTest].ToString()).gameObject);
        compareGo.transform.position = downNumGo.transform.Find(placeArr[m_currentTest].ToString()).position;
        compareGo.GetComponent<SpriteRenderer>().color = new Vector4( 84.0f / 255, 207.0f / 255, 49.0f / 255, 1);
        downNumGo.transform.Find(placeArr[m_currentTest].ToString()).GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(0.2f);
        downNumGo.transform.Find(placeArr[m_currentTest].ToString() + "/BlackBorder").gameObject.SetActive(true);
        iTween.MoveTo(compareGo, iTween.Hash("y", -1.0f, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        // The green "x" is parented to the clone so it moves with it; StartAnimation later finds
        // it by the name "x".
        GameObject x = new GameObject("x");
        x.AddComponent<TextMesh>().text = "x";
        x.transform.GetComponent<TextMesh>().color=new Vector4( 84.0f / 255, 207.0f / 255, 49.0f / 255, 1);
        x.transform.GetComponent<TextMesh>().anchor=TextAnchor.MiddleCenter;
        x.transform.GetComponent<TextMesh>().alignment=TextAlignment.Center;
        x.transform.GetComponent<TextMesh>().fontSize = 100;
        x.transform.GetComponent<TextMesh>().characterSize = 0.08f;
        x.AddComponent<SetSortingOrder>();
        x.transform.position=new Vector3(compareGo.transform.position.x,-1.6f,0);
        x.transform.parent=compareGo.transform;

        upBlockGo = Instantiate(UpBlocksPrefab);
        // Levels 0 and 2 hide block "3" and use the other six blocks; other levels use all seven.
        for (int i = 0; i < 7; i++)
        {
            if (m_currentLevel == 0 || m_currentLevel == 2)
            {
                if (i == 3)
                    upBlockGo.transform.Find(i.ToString()).gameObject.SetActive(false);
                else
                    numList.Add(upBlockGo.transform.Find(i.ToString() + "/GameObject/Num").gameObject);
            }
            else
                numList.Add(upBlockGo.transform.Find(i.ToString() + "/GameObject/Num").gameObject);
        }
        int a;
        if (m_currentLevel == 0 || m_currentLevel == 2)
            a = 6;
        else
            a = 7;
        // Each label i goes on a random remaining block, and that block's Num parent is renamed to
        // i, so the clicked object's name gives its place index wherever it sits. Levels 0 and 1
        // write 10^(i-4), from 0.0001 to 100, and other levels write the ChineseNum name. For
        // levels 0 and 2, a = 6 gives labels 0 to 5.
        for (int i = 0; i < a; i++)
        {
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                int j = UnityEngine.Random.Range(0, numList.Count);
                numList[j].transform.GetComponent<TextMesh>().text = Mathf.Pow(10, i - 4).ToString();
                numList[j].transform.parent.name = i.ToString();
                numList.Remove(numList[j]);
            }
            else
            {
                int j = UnityEngine.Random.Range(0, numList.Count);
                numList[j].transform.GetComponent<TextMesh>().text = ((ChineseNum)i).ToString();
                numList[j].transform.parent.name = i.ToString();
                numList.Remove(numList[j]);
            }
        }
        m_duringAnimation = false;
    }
    // State Methods
    private IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation=true;
        // Detached so that Destroy(upBlockGo) after the move does not take the chosen block with
        // it.
        sender.transform.parent = null;
        sender.transform.Find("Block").GetComponent<SpriteRenderer>().enabled = false;
        iTween.MoveTo(sender, iTween.Hash("x", compareGo.transform.position.x, "y", -1.8f,"easeType","Linear","time",1));

        yield return new WaitForSeconds(1f);
        Destroy(upBlockGo);

        yield return new WaitForSeconds(0.2f);
        BlockNumGo = Instantiate(DownNumPrefab);
        // BlockNumGo uses the same prefab as downNumGo, so shifting it by the gap between
        // downNumGo's child sender.name and the clone lines its own child of that name up under
        // the clone.
        BlockNumGo.transform.position = new Vector3(downNumGo.transform.position.x - (downNumGo.transform.Find(sender.name).position.x - compareGo.transform.position.x), -2.4f, 0);
        for (int i = 0; i < 7; i++)
        {
            // Builds a number worth the chosen place: a 1 at index sender.name and 0s between it
            // and index 4, matching that block's label. Example: choosing 6 fills indices 6, 5, 4
            // with 1, 0, 0 and hides the point. Choosing 2 fills indices 2 to 4 with 1, 0, 0 and
            // keeps the point.
            if (int.Parse(sender.name) > 3)
            {
                if (i <= 3 || i > int.Parse(sender.name))
                {
                    BlockNumGo.transform.Find(i.ToString()).gameObject.SetActive(false);
                }
                else if (i > 3 && i < int.Parse(sender.name))
                {
                    BlockNumGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = AllSpritePrefab.transform.Find("white0").GetComponent<SpriteRenderer>().sprite;
                }
                else if (i == int.Parse(sender.name))
                {
                    BlockNumGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = AllSpritePrefab.transform.Find("white1").GetComponent<SpriteRenderer>().sprite;
                }
                BlockNumGo.transform.Find("Point").gameObject.SetActive(false);
            }
            else
            {
                if (i > 4 || i < int.Parse(sender.name))
                {
                    BlockNumGo.transform.Find(i.ToString()).gameObject.SetActive(false);
                }
                else if (i <= 4 && i > int.Parse(sender.name))
                {
                    BlockNumGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = AllSpritePrefab.transform.Find("white0").GetComponent<SpriteRenderer>().sprite;
                }
                else if (i == int.Parse(sender.name))
                {
                    BlockNumGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = AllSpritePrefab.transform.Find("white1").GetComponent<SpriteRenderer>().sprite;
                }
            }

            BlockNumGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(0, 103.0f / 255, 174.0f / 255, 1);
        }

        sender.SetActive(false);
        yield return new WaitForSeconds(1f);
        compareGo.transform.Find("x").gameObject.SetActive(false);
        // The clone drops onto the chosen slot and replaces its 1. Reparenting it makes it travel
        // with BlockNumGo when the number lines up under the shown number.
        iTween.MoveTo(compareGo, iTween.Hash("position", BlockNumGo.transform.Find(sender.name).position, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.2f);
        BlockNumGo.transform.Find(sender.name).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        compareGo.transform.parent = BlockNumGo.transform;

        iTween.MoveTo(BlockNumGo, iTween.Hash("x", downNumGo.transform.position.x, "y", -1, "easeType", "Linear", "time", 0.5f));

        yield return new WaitForSeconds(0.8f);

        // The answer is right only when the chosen block's place index equals the target digit's
        // index.
        if (placeArr[m_currentTest] == int.Parse(sender.name))
        {
            m_currentTestIsCorrect = true;
            // On success the clone returns to the target slot in the shown number, the built
            // number fades and hides, and the original target child is hidden because the clone
            // now shows that digit.
            compareGo.transform.parent = downNumGo.transform;
            compareGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 5;
            iTween.MoveTo(compareGo, iTween.Hash("position", downNumGo.transform.Find(sender.name).position, "easeType", "Linear", "time", 0.5f));
            foreach (Transform child in BlockNumGo.transform)
            {
                child.transform.GetComponent<SpriteRenderer>().color = new Vector4(0, 103.0f / 255, 174.0f / 255, 0.1f);
            }
            yield return new WaitForSeconds(0.5f);
            downNumGo.transform.Find(sender.name).gameObject.SetActive(false);
            BlockNumGo.SetActive(false);
            Finish();
        }
        else
        {
            // On failure every child but the clone fades and turns red, and children named
            // Millions or Thousands swap their own sprite for their GameObject child. The number
            // then drops to y = -4, and p_beaconMiddle moves to the chosen slot's x before Finish.
            m_currentTestIsCorrect = false;

            foreach (Transform child in BlockNumGo.transform)
            {
                if (child != compareGo.transform)
                    child.transform.GetComponent<SpriteRenderer>().color = new Vector4(0, 103.0f / 255, 174.0f / 255, 0.1f);

            }
            iTween.MoveTo(BlockNumGo, iTween.Hash("y", BlockNumGo.transform.position.y+0.2f, "easeType", "Linear", "time", 0.2f));
            yield return new WaitForSeconds(0.5f);
            foreach (Transform child in BlockNumGo.transform)
            {
                if (child != compareGo.transform)
                {
                    child.transform.GetComponent<SpriteRenderer>().color = new Vector4(214.0f / 255, 45.0f / 255, 72.0f / 255, 0.1f);
                    if (child.name == "Millions" || child.name == "Thousands")
                    {
                        child.GetComponent<SpriteRenderer>().enabled = false;
                        child.transform.Find("GameObject").gameObject.SetActive(true);
                        child.transform.Find("GameObject").GetComponent<SpriteRenderer>().color = new Vector4(214.0f / 255, 45.0f / 255, 72.0f / 255, 0.1f);
                    }
                }
                else
                {
                    child.transform.GetComponent<SpriteRenderer>().color = new Vector4(214.0f / 255, 45.0f / 255, 72.0f / 255, 1);
                }
            }

            iTween.MoveTo(BlockNumGo, iTween.Hash("y", -4, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            p_beaconMiddle.transform.position = new Vector3(BlockNumGo.transform.Find(sender.name).position.x, 0 , 0);
            Finish();
        }
        Destroy(sender);
    }

    // User Action Results
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            // Example: after the third correct answer p = 3 / 7, about 0.43, which is passed to
            // the status bar.
            m_currentTest++;
            float p = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(p);
        }
        else
        {
            // A wrong answer leaves m_currentTest unchanged, so the next build repeats the same
            // number and place.
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }
    private IEnumerator WaitOnFailure()
    {
        // Waits one second, then hands control to the base OnTestFinished.
        yield return new WaitForSeconds(1);
        base.OnTestFinished();
    }
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
        // Destroys every object that a build and an answer create and clears m_isDown, then
        // rebuilds for the current m_currentTest; numArr and placeArr are kept.
        Destroy(upBlockGo);
        Destroy(compareGo);
        Destroy(BlockNumGo);
        Destroy(downNumGo);
        Destroy(groundGo);
        m_isDown = null;
        BuildSectionUI();
    }


    private void RedoCurrentTest()
    {
        // Redo keeps m_currentTest, so the same problem is shown again from its start.
        if (m_duringAnimation)
            return;
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void InitBarrier()
    {

    }

}
