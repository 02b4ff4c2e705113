/*
 * Runs a card-matching round where each card shows a randomly chosen value either as a percent or
 * as that value divided by ten with a "折" suffix, and the player clicks pairs that stand for the
 * same value. InitGameVariables draws the values for every test ahead of time. BuildSectionUI then
 * lays out two cards per value in shuffled grid cells. Mouse events flow through MouseActions into
 * MouseDown, which collects two clicks and hands them to StartAnimation to judge. The shared
 * m_duringAnimation flag blocks input while any coroutine is running, and Finish advances the test
 * once every pair is cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class ToKnowTheDiscountManager : SectionManager
{
    private enum chineseText
    {
        一 = 1,
        二 = 2,
        三 = 3,
        四 = 4,
        五 = 5,
        六 = 6,
        七 = 7,
        八 = 8,
        九 = 9
    };

    /// <summary>
    /// parentGo owns the whole test's card tree, so destroying it in NewTest removes every card at
    /// once; clickGo1 and clickGo2 hold the first and second pick of the current pair.
    /// </summary>
    GameObject parentGo, selectButtonGo, clickGo1, clickGo2;
    int m_maxTest = 7;
    /// <summary>
    /// Counts pairs matched in the current test; reaching typeNum ends the test.
    /// </summary>
    int correctClickNum;
    /// <summary>
    /// Counts clicks within a test, so even values mean a first pick and odd values a second pick.
    /// </summary>
    int clickNum;

    /// <summary>
    /// One array per test, each holding typeNum distinct values from 10 to 99.
    /// </summary>
    List<float[]> dataList = new List<float[]>();
    List<VectorLine> ListLines = new List<VectorLine>();
    Vector2[] linePoints = { Vector2.zero, Vector2.zero, };
    /// <summary>
    /// Number of pairs per test: 3 at level 0, 4 at level 1 and 6 above that.
    /// </summary>
    int typeNum;

    int m_currentTest;
    bool m_currentTestIsCorrect;
    bool m_duringAnimation;
    int m_currentLevel;
    /// <summary>
    /// The card last pressed or entered; on tablets an "up" only counts as a click if it lands on
    /// this same card.
    /// </summary>
    GameObject m_obj;
   
    // Prefabs
    GameObject Section_Prefab;
    VectorLine line;

    bool draw;

    // Use this for initialization
    void Start()
    {
        // LoadAssetBundle and InitGameVariables must run before BuildSectionUI, which needs both
        // the prefab and dataList.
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
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
    }

    protected override void InitGameVariables()
    {
        // Example: at level 1, typeNum is 4, so each of the 7 tests gets 4 distinct values and 8
        // cards.
        m_currentLevel = GameController.Instance.currentLevel;
        dataList = new List<float[]>();
        if (m_currentLevel == 0) { typeNum = 3; }
        else if (m_currentLevel == 1) { typeNum = 4; }
        else { typeNum = 6; }

        for (int i = 0; i < m_maxTest; i++)
        {
            float[] ss = new float[typeNum];
            // This local list shadows the field, so the field is reached through this.dataList
            // below; it is a pool of 10 to 99 that is rebuilt for each test.
            List<int> dataList = new List<int>();
            for (int j = 10; j < 100; j++)
            {
                dataList.Add(j);
            }
            for (int j = 0; j < ss.Length; j++)
            {
                // Each value drawn is removed from the pool, so values within one test never
                // repeat.
                int ran = dataList[Random.Range(0, dataList.Count)];
                ss[j] = ran;
                dataList.Remove(ran);
            }
            this.dataList.Add(ss);
        }
    }

    void InitAllfont()
    {
    }

    void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    protected override void BuildSectionUI()
    {
        p_player.transform.position = new Vector3(-9, -3.8f, 0);
        m_duringAnimation = false;
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section1_Bg");
        parentGo = new GameObject("Parent");
        clickNum = 0;
        correctClickNum = 0;
        selectButtonGo = new GameObject("SelectButton");
        selectButtonGo.transform.parent = parentGo.transform;

        // Uses the data for m_currentTest, so a redo rebuilds the same values with fresh
        // positions.
        float[] datas = dataList[m_currentTest];

        // 级别位置1
        List<Vector3> positionList = new List<Vector3>();
        int numY = 2;
        if (m_currentLevel > 1) { numY = 3; }
        // Example: level 0 gives 6 cards in a 3 by 2 grid, level 1 gives 8 in a 4 by 2 grid, and
        // level 2 gives 12 in a 4 by 3 grid over a 14 by 10 area.
        int numX = typeNum * 2/numY;
        float width = 14;
        float height = 10;
        float scale = 1f;
        for (int i = 0; i < typeNum * 2; i++)
        {
            // Centres each card in its cell; for level 0 and i = 0, x = -7 + 0.5 * 4.67 ≈ -4.67
            // and y = 5 - 0.5 * 5 = 2.5.
            Vector3 v = new Vector3(-width / 2 + (i % numX + 0.5f) * (width / numX), (height / 2) - (i / numX + 0.5f) * (height / numY));
            positionList.Add(v);
        }

        for (int i = 0; i < typeNum*2; i++)
        {
            GameObject go = Instantiate(Section_Prefab.transform.Find("Button").gameObject);
            go.transform.parent = selectButtonGo.transform;
            go.transform.localScale = new Vector3(scale, scale, 1);
            // Both cards of a pair share the name of their value index, and StartAnimation matches
            // cards by this name.
            go.name = (i / 2).ToString();
            if (i % 2 == 0)
            {
                go.transform.Find("Text").GetComponent<TextMesh>().text = datas[i / 2] + "%";
            }
            else
            {
                // Example: the value 35 gives "35%" on the even card and "3.5折" on the odd card.
                go.transform.Find("Text").GetComponent<TextMesh>().text = datas[i / 2] / 10 + "折";
            }
            // Takes a random free cell and removes it from the list, so no two cards share a
            // position.
            int ran = Random.Range(0, positionList.Count);
            go.transform.position = positionList[ran];
            positionList.Remove(positionList[ran]);
        }
        if (m_currentLevel > 0)
        {
            // Above level 0 the cards start face up and are flipped face down after a delay.
            StartCoroutine(WaitAndRotate());
        }
    }

    void iOSMouseActions(GameObject sender, string eventString)
    {
        if (eventString == "down") { MouseEnter(sender); }
        // On tablets a press only highlights the card; the release on that same card selects it,
        // and an exit clears the highlight.
        if (eventString == "up" && m_obj == sender) { MouseDown(sender); }
        if (eventString == "exit" && m_obj == sender) { MouseExit(sender); }
    }
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Any running animation swallows all input, including redo.
        if (m_duringAnimation) { return; }
        base.MouseActions(sender, eventString);
        if (p_blocked) { return; }
        if (sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
			RedoCurrentTest();
        }
        // Status bar buttons are handled only by the base class.
        if (sender.transform.parent == p_statusBar.transform) { return; }
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            if (eventString == "enter") { MouseEnter(sender); }
            else if (eventString == "down") { MouseDown(sender); }
            else { MouseExit(sender); }
        }
    }

    void MouseDown(GameObject sender)
    {
        // A first pick is stored; a second pick completes the pair.
        if (clickNum % 2 == 0) { clickGo1 = sender; }
        else
        {
            clickGo2 = sender;
            if (m_currentLevel == 0)
            {
                // At level 0 the pair is judged at once; higher levels wait for the flip in
                // ClickAndRotate to finish.
                StartCoroutine(StartAnimation());
            }
        }
        // Disabling the collider stops the same card from being picked twice in one pair.
        sender.GetComponent<BoxCollider2D>().enabled = false;
        sender.transform.localScale = Vector3.one;
        if (m_currentLevel == 0)
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
        else
        {
            // Passes the click count before the increment below, so ClickAndRotate can tell
            // whether this was the second pick.
            StartCoroutine(ClickAndRotate(sender,clickNum));
        }
        clickNum++;
    }

    void MouseExit(GameObject sender)
    {
        m_obj = null;
        sender.transform.localScale = Vector3.one;
    }

    void MouseEnter(GameObject sender)
    {
        m_obj = sender;
        sender.transform.localScale = new Vector3(1.2f,1.2f,0);
    }

    /// <summary>
    /// Replaces any previous lines with one line from just below go to the top edge of each array
    /// element with an index from num1 up to but not including num. When the level is above 1 and
    /// num1 is 0, the line end is pinned at x = -7.6.
    /// </summary>
    private void drawBundleLines(List<GameObject> array, GameObject go, int num,int num1)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i = num1; i < num; i++)
        {
            linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y - 0.4f);
            if (m_currentLevel > 1 && num1 == 0)
            {
                linePoints[1] = new Vector2(-7.6f, array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y / 2);
            }
            else
            {
                linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y / 2);
            }
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(0.4745098f, 0.64705884f, 0.62352943f, 1f));
            line.Draw();
            ListLines.Add(line);
        }
        // The draw flag makes the canvas switch to world space run once per batch of lines until
        // DestroyLines clears it.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject parentTransform = GameObject.Find("VectorCanvas");
            parentTransform.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            parentTransform.GetComponent<Canvas>().sortingOrder = 2;
        }
        StartCoroutine(DestroyLines());
    }

    /// <summary>
    /// Marks input as busy, then after 0.7 s clears the draw flag and removes the lines.
    /// </summary>
    IEnumerator DestroyLines()
    {
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.7f);
        draw = false;
        VectorLine.Destroy(ListLines);
    }

    /// <summary>
    /// Shows the values for 8 s, then turns each card edge-on, hides its text at 90° and finishes
    /// turning to 180°, so the values vanish while unseen.
    /// </summary>
    IEnumerator WaitAndRotate()
    {
        m_duringAnimation = true;
        yield return new WaitForSeconds(8);
        foreach (Transform child in selectButtonGo.transform)
        {
            iTween.RotateTo(child.gameObject, iTween.Hash("y", 90, "easeType", "Linear", "time", 0.5f));
        }
        yield return new WaitForSeconds(0.5f);
        foreach (Transform child in selectButtonGo.transform)
        {
            child.Find("Text").gameObject.SetActive(false);
            iTween.RotateTo(child.gameObject, iTween.Hash("y", 180, "easeType", "Linear", "time", 0.5f));
        }
        yield return new WaitForSeconds(0.5f);
        m_duringAnimation = false;
    }

    /// <summary>
    /// Flips a face-down card to show its text, using the same edge-on switch, and judges the pair
    /// after the second card finishes turning.
    /// </summary>
    IEnumerator ClickAndRotate(GameObject sender,int c_n)
    {
        m_duringAnimation = true; 
        iTween.RotateTo(sender, iTween.Hash("y", 90, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        sender.transform.Find("Text").gameObject.SetActive(true);
        iTween.RotateTo(sender, iTween.Hash("y", 0, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        m_duringAnimation = false;
        if (c_n % 2 == 1)
        {
            StartCoroutine(StartAnimation());
        }
    }
    IEnumerator StartAnimation()
    {
        m_duringAnimation = true;
        // Cards match when they carry the same value index.
        if (clickGo1.name == clickGo2.name)
        {
            m_currentTestIsCorrect = true;
            if (m_currentLevel == 0)
            {
                iTween.RotateTo(clickGo1, iTween.Hash("y", 90, "easeType", "Linear", "time", 0.5f));
                iTween.RotateTo(clickGo2, iTween.Hash("y", 90, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                clickGo1.transform.Find("Text").gameObject.SetActive(false);
                clickGo2.transform.Find("Text").gameObject.SetActive(false);
                clickGo1.transform.Find("Enter").gameObject.SetActive(false);
                clickGo2.transform.Find("Enter").gameObject.SetActive(false);
                iTween.RotateTo(clickGo1, iTween.Hash("y", 180, "easeType", "Linear", "time", 0.5f));
                iTween.RotateTo(clickGo2, iTween.Hash("y", 180, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
            }
            iTween.ScaleTo(clickGo1, iTween.Hash("y", 0, "x", 0, "easeType", "Linear", "time", 0.5f));
            iTween.ScaleTo(clickGo2, iTween.Hash("y", 0, "x", 0, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            clickGo1.SetActive(false);
            clickGo2.SetActive(false);
            correctClickNum++;
            // m_duringAnimation stays true after the last pair, so input stays blocked until the
            // next test is built.
            if (correctClickNum == typeNum)
            {
                Finish();
            }
            else
            {
                m_duringAnimation = false;
            }
        }
        else
        {
            int r_z1 = 0, r_z2 = 0;
            float time = 0.05f;
            // A mismatch shakes the cards in opposite directions through 8 steps of ±20° at 0.05 s
            // each, about 0.4 s in total.
            int rotateNum = 20;
            int circleNum = 8;
            for (int i = 0; i < circleNum; i++)
            {
               
                if (i % 2 == 0)
                {
                    r_z1 = rotateNum;
                    r_z2 = -rotateNum;
                }
                else
                {
                    r_z1 = -rotateNum;
                    r_z2 = rotateNum;
                }
                iTween.RotateTo(clickGo1, iTween.Hash("z", r_z1, "easeType", "Linear", "time", time));
                iTween.RotateTo(clickGo2, iTween.Hash("z", r_z2, "easeType", "Linear", "time", time));
                yield return new WaitForSeconds(time);
            }
            iTween.RotateTo(clickGo1, iTween.Hash("z", 0, "easeType", "Linear", "time", time/2));
            iTween.RotateTo(clickGo2, iTween.Hash("z", 0, "easeType", "Linear", "time", time/2));
            yield return new WaitForSeconds(time / 2);
            // Sets the angles exactly, so small leftovers from the tween do not remain on the
            // cards.
            clickGo1.transform.eulerAngles = Vector3.zero;
            clickGo2.transform.eulerAngles = Vector3.zero;
            clickGo1.transform.Find("Enter").gameObject.SetActive(false);
            clickGo2.transform.Find("Enter").gameObject.SetActive(false);
            // Re-enables the colliders so both cards can be picked again.
            clickGo1.GetComponent<BoxCollider2D>().enabled = true;
            clickGo2.GetComponent<BoxCollider2D>().enabled = true;
            // Above level 0 the cards are turned face down again by hiding their text while
            // edge-on.
            if (m_currentLevel != 0)
            {
                iTween.RotateTo(clickGo1, iTween.Hash("y", 90, "easeType", "Linear", "time", 0.5f));
                iTween.RotateTo(clickGo2, iTween.Hash("y", 90, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                clickGo1.transform.Find("Text").gameObject.SetActive(false);
                clickGo2.transform.Find("Text").gameObject.SetActive(false);
                iTween.RotateTo(clickGo1, iTween.Hash("y", 0, "easeType", "Linear", "time", 0.5f));
                iTween.RotateTo(clickGo2, iTween.Hash("y", 0, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
            }
            m_duringAnimation = false;
        }
    }

    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Example: after the third of 7 tests, the bar shows 3 / 7 ≈ 0.43.
            float barProgressPC = m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(barProgressPC);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    private IEnumerator WaitOnFailure()
    {
        // Waits 1 s before calling OnTestFinished.
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
        // Destroying parentGo also removes selectButtonGo and every card under it before the
        // rebuild.
        Destroy(parentGo);
        BuildSectionUI();
    }

    private void RedoCurrentTest()
    {
        if (m_duringAnimation) { return; }
        ChangeiOSConfirmButton(false);
        // Clears the correctness flag so a later Finish is not counted as a success unless a new
        // match is made.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    void InitBarrier()
    {
    }
}
