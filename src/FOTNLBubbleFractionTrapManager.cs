/*
 * Runs a fraction number-line game: each test picks a denominator and an ordered set of target
 * numerators, shows a faint bomb at each target spot, and the player types a fraction on two digit
 * keyboards (denominator first, then numerator) to aim a cannon at that spot. InitGameVariables
 * must fill downNum and upNum before BuildSectionUI reads them, and BuildSectionUI parents every
 * per-test object to one root so NewTest can clear them in a single Destroy. MouseActions routes
 * key presses to MouseDown, which starts the StartCannon coroutine. That coroutine animates the
 * shot, draws guide lines through drawBundleLines, checks the fraction and then either sets up the
 * next target or calls Finish. m_duringAnimation blocks input while this runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
public class FOTNLBubbleFractionTrapManager : SectionManager {

    GameObject cannonGo;
    GameObject groundGo;
    GameObject bombGo;
    GameObject numBorderGo;
    GameObject numGo;
    GameObject numberLineGo;
    GameObject parentGo;
    GameObject decimalGo;
    GameObject keyboardGo1;
    GameObject num_UpGo;
    GameObject keyboardGo2;
    GameObject num_DownGo;
    /// <summary>
    /// Index into the current test's target list: 0 before the first shot, and StartCannon
    /// increments it as each shot begins.
    /// </summary>
    private int clickNum;

    // Data
    List<GameObject> borderList = new List<GameObject>();
    /// <summary>
    /// Per-test denominator, filled by InitGameVariables and indexed by m_currentTest.
    /// </summary>
    Vector3 p_bomb;
    int[] downNum;
    /// <summary>
    /// Per-test target numerators in the order they are shown, one array per entry of downNum.
    /// </summary>
    List<int[]> upNum = new List<int[]>();
    // State Data
    int m_currentTest;
    bool m_currentTestIsCorrect;
    int m_maxTest = 7;
    /// <summary>
    /// Set while a shot or line animation runs; MouseActions ignores all input while it is true,
    /// and only BuildSectionUI or the next-target setup in StartCannon clear it.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;

    //mouse
    bool m_isDown;
    /// <summary>
    /// Object currently pressed or hovered; on tablets a release only counts as a selection when it
    /// lands on this same object.
    /// </summary>
    GameObject m_obj;


    GameObject Section4_Prefab;

    GameObject m_iOSConfirmButton;
    GameObject m_confirmedResult;

    //VectoryLine
    List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer that drawBundleLines overwrites for every line it creates.
    /// </summary>
    Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    VectorLine line;
    /// <summary>
    /// Whether the vector canvas has already been switched to world space for the current set of
    /// lines; DestroyLines clears it again.
    /// </summary>
    bool draw = false;

    // Methods
	void Start () {
        base.BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        // Must run before BuildSectionUI, which indexes downNum and upNum with m_currentTest.
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {
    }

    protected override void LoadAssetBundle()
    {
        // Every Instantiate in this class clones a child of this one prefab.
        Section4_Prefab = p_assetBundle.LoadAsset<GameObject>("Section6_Prefab");
    }

    protected override void InitGameVariables()
    {

        // Level 0 gets 4 tests and every other level gets 5, but only levels 0 and 1 add entries
        // to upNum below.
        m_currentLevel = GameController.Instance.currentLevel;
        if (m_currentLevel == 0)
        {
            m_maxTest = 4;
        }
        else 
        {
            m_maxTest = 5;
        }
        downNum = new int[m_maxTest];
        
        for (var i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            { 
                // Random.Range with int arguments excludes the upper bound, so denominators run
                // from 3 to 9.
                downNum[i] = Random.Range(3, 10);
                // Level 0 targets every numerator from 1 to denominator-1 in shuffled order; for a
                // denominator of 4, identifyNum starts as {1,2,3} and Num could end up {2,3,1}.
                int[] Num = new int[downNum[i] - 1];
                List<int> identifyNum = new List<int>();
                for (int j = 1; j < downNum[i]; j++)
                {
                    identifyNum.Add(j);
                }
                int identifyNumCount = identifyNum.Count;
                for (int j = 0; j < identifyNumCount; j++)
                {
                    if (identifyNum.Count > 1)
                    {
                        Num[j] = identifyNum[Random.Range(0, identifyNum.Count)];
                    }
                    else
                    {
                        Num[j] = identifyNum[0];
                    }
                    // The values are distinct, so removing the picked value keeps the draw without
                    // repeats.
                    identifyNum.Remove(Num[j]);
                }
                upNum.Add(Num);
            }
            else if (m_currentLevel == 1) {
                downNum[i] = Random.Range(3, 10);
                List<int> identifyNum = new List<int>();
                for (int j = 1; j < downNum[i]; j++)
                {
                    identifyNum.Add(j);
                }
                // Level 1 keeps at most 3 targets; because the denominator is at least 3 there are
                // always at least 2 candidates, so a denominator of 3 yields 2 targets and
                // anything larger yields 3.
                int clickNumCount = 0;
                if (identifyNum.Count <= 3)
                {
                    clickNumCount = identifyNum.Count;
                }
                else 
                {
                    clickNumCount = 3;
                }
                int[] Num = new int[clickNumCount];
                
                for (int j = 0; j < clickNumCount; j++)
                {
                    if (identifyNum.Count > 1)
                    {
                        Num[j] = identifyNum[Random.Range(0, identifyNum.Count)];
                    }
                    else
                    {
                        Num[j] = identifyNum[0];
                    }
                    identifyNum.Remove(Num[j]);
                }
                upNum.Add(Num);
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
        p_player.transform.position = new Vector3(-9, -4.16f, 0);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section6_Bg");
        m_duringAnimation = false;
        clickNum = 0;
        // Root for all per-test objects; NewTest destroys it to wipe the board.
        parentGo = new GameObject("Parent");
        cannonGo = Instantiate(Section4_Prefab.transform.Find("Cannon").gameObject);
        cannonGo.transform.position = new Vector3(0, -5.46f, 0);
        // Turning off the barrel collider keeps the cannon from being picked up as a clickable
        // key.
        cannonGo.transform.Find("Up/GameObject").GetComponent<BoxCollider2D>().enabled = false;
        cannonGo.transform.parent = parentGo.transform;
        cannonGo.transform.Find("Up/FullLine").gameObject.SetActive(false);

        numberLineGo = Instantiate(Section4_Prefab.transform.Find("NumberLine").gameObject);
        numberLineGo.transform.position = Vector3.zero;
        // The line spans x = -7.5 to 7.5 (width 15) with a tick every 15/denominator; for a
        // denominator of 5, ticks land at -4.5, -1.5, 1.5 and 4.5.
        for (int i = 1; i < downNum[m_currentTest]; i++)
        {
            GameObject go = Instantiate(numberLineGo.transform.Find("0").gameObject);
            go.transform.Find("Num").GetComponent<TextMesh>().text = null;
            go.transform.position = new Vector3(-7.5f + 15f / downNum[m_currentTest] * i, numberLineGo.transform.Find("0").position.y, 0);
            go.transform.parent = numberLineGo.transform;
            go.transform.localScale =new Vector3(0.1f, 1, 1);
        }
        // The end mark is labelled 1, so the line represents 0 to 1.
        numberLineGo.transform.Find("10/Num").GetComponent<TextMesh>().text = "1";
        numberLineGo.transform.parent = parentGo.transform;

        bombGo = Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
        bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1,0.5f);
        bombGo.transform.parent = parentGo.transform;
        int num = upNum[m_currentTest][clickNum];
        // The target bomb sits at the current numerator's spot; numerator 2 over 5 gives x = -7.5
        // + 2 * 3 = -1.5.
        bombGo.transform.position = new Vector3(-7.5f + num * (15f / downNum[m_currentTest]), numberLineGo.transform.localPosition.y, 0);

        keyboardGo1 = Instantiate(Section4_Prefab.transform.Find("Keyboard/OnesKeyboard").gameObject);
        keyboardGo1.transform.position = new Vector3(0, 4.68f, 0);
        // The numerator keyboard sits above the fraction, so its arrow's local y is mirrored to
        // point down toward it.
        keyboardGo1.transform.Find("Arrow").localPosition = new Vector3(keyboardGo1.transform.Find("Arrow").localPosition.x, -keyboardGo1.transform.Find("Arrow").localPosition.y, 0);
        keyboardGo1.transform.Find("Arrow").localRotation = new Quaternion(0, 0, 0, 0);
        keyboardGo1.transform.parent = parentGo.transform;
        // Hidden until a denominator has been chosen.
        keyboardGo1.SetActive(false);

        keyboardGo2 = Instantiate(Section4_Prefab.transform.Find("Keyboard/OnesKeyboard").gameObject);
        keyboardGo2.transform.position = new Vector3(0, 1.13f, 0);
        keyboardGo2.transform.parent = parentGo.transform;
        // Key 0 on the denominator keyboard is greyed out and made unclickable, which keeps the
        // later division by the denominator away from zero.
        keyboardGo2.transform.Find("0").GetComponent<SpriteRenderer>().sprite = Section4_Prefab.transform.Find("Keyboard/No_Sprite").GetComponent<SpriteRenderer>().sprite;
        keyboardGo2.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;

        num_UpGo = Instantiate(Section4_Prefab.transform.Find("Keyboard/Ones").gameObject);
        num_UpGo.transform.position = new Vector3(0, 3.43f, 0);
        num_UpGo.transform.parent = parentGo.transform;

        num_DownGo = Instantiate(Section4_Prefab.transform.Find("Keyboard/Ones").gameObject);
        num_DownGo.transform.position = new Vector3(0, 2.33f, 0);
        num_DownGo.transform.parent = parentGo.transform;

        numGo = Instantiate(Section4_Prefab.transform.Find("Num").gameObject);
        numGo.transform.Find("Up").GetComponent<TextMesh>().text = null;
        numGo.transform.Find("Down").GetComponent<TextMesh>().text = null;
        numGo.transform.position = new Vector3(0, 2.88f, 0);
        numGo.transform.parent = parentGo.transform;

    }

    /// <summary>
    /// Tablet flow: a touch-down highlights the key and records it in m_obj, and the choice fires
    /// only on a release over that same key.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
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
                MouseExit(sender);
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);

        if (p_blocked) return;
        // The redo check comes before the status-bar filter, so a redo button inside the status
        // bar still works.
        if (sender == p_redo && eventString == "down") RedoCurrentTest();

        if (sender.transform.parent == p_statusBar.transform) return;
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
    
    /// <summary>
    /// The key's object name is its digit and is parsed with int.Parse, so every clickable sender
    /// must be named with a number and have an Enter child.
    /// </summary>
    void MouseDown(GameObject sender)
        {

            // Keys under the numerator keyboard fire the shot; any other key is treated as the
            // denominator.
            if (sender.transform.parent == keyboardGo1.transform)
            {
                numGo.transform.Find("Up").GetComponent<TextMesh>().text = sender.name;
                num_UpGo.SetActive(false);
                keyboardGo1.SetActive(false);
                StartCoroutine(StartCannon());
            }
            else
            {
                numGo.transform.Find("Down").GetComponent<TextMesh>().text = sender.name;
                num_DownGo.SetActive(false);
                keyboardGo2.SetActive(false);
                // Numerator keys above the chosen denominator are greyed and disabled, keeping the
                // fraction at most 1; choosing 4 disables keys 5 to 9.
                for (int i = int.Parse(sender.name) + 1; i < 10; i++)
                {
                    keyboardGo1.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section4_Prefab.transform.Find("Keyboard/No_Sprite").GetComponent<SpriteRenderer>().sprite;
                    keyboardGo1.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
                }
                keyboardGo1.SetActive(true);
            }
            MouseExit(sender);
        }

    void MouseExit(GameObject sender)
    {
        m_isDown = false;
        m_obj = null;
        sender.transform.Find("Enter").gameObject.SetActive(false);
    }

    void MouseEnter(GameObject sender)
    {
        m_isDown = true;
        m_obj = sender;
        sender.transform.Find("Enter").gameObject.SetActive(true);
    }

    IEnumerator StartCannon()
    {
        m_duringAnimation = true;
        // Incremented first, so clickNum - 1 is the target now being shot at and clickNum counts
        // the shots taken in this test.
        clickNum++;
        
        float up = upNum[m_currentTest][clickNum - 1];
        float down = 0;

        int up_num = int.Parse(numGo.transform.Find("Up").GetComponent<TextMesh>().text);
        int down_num = int.Parse(numGo.transform.Find("Down").GetComponent<TextMesh>().text);

        Vector3 point0 = cannonGo.transform.Find("Up").position;
        // Landing point of the typed fraction on the number line at y 0, using the same mapping as
        // the ticks: 2/5 gives x = -1.5.
        Vector3 point1 = new Vector3(-7.5f + (15f /down_num) * up_num, 0,0);
        float k;
        // A landing x of 0 takes the zero-slope branch and leaves the barrel at rotation 0.
        if (point1.x != 0)
        {
            k = (point0.y - point1.y) / (point0.x - point1.x);
        }
        else    
        {
            k = 0;
        }
        float b = point0.y - point0.x * k;
        float r_z;
        // Atan gives the line's angle from the x axis, and the ±90 offset turns it into a tilt
        // from vertical; a slope of 1 gives 45 - 90 = -45 degrees.
        if (k < 0)
        {
            r_z = Mathf.Atan(k) * 180 / Mathf.PI + 90;
        }
        else if (k > 0)
        {
            r_z = Mathf.Atan(k) * 180 / Mathf.PI - 90;
        }
        else 
        {
            r_z = 0;
        }
        cannonGo.transform.Find("Up").eulerAngles = new Vector3(0, 0, r_z);

        // The projectile starts at the muzzle and stays hidden until the recoil tween finishes.
        GameObject gg = Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
        gg.transform.position = cannonGo.transform.Find("Up/FullLine/0").position;
        gg.transform.parent = parentGo.transform;
        gg.SetActive(false);

        // Recoil: squash the barrel over 0.3 s, then restore it over 0.2 s; each wait matches its
        // tween time so the steps do not overlap.
        iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));
        yield return new WaitForSeconds(0.3f);
        iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
        yield return new WaitForSeconds(0.2f);
        gg.SetActive(true);
        iTween.MoveTo(gg, iTween.Hash("position", point1, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(0.2f);
        // Dims the typed denominator and fraction bar, then a teal copy of the denominator rises
        // to y 1.5 to label the split into equal parts.
        numGo.transform.Find("Down").GetComponent<TextMesh>().color = new Vector4(0.23921569f, 0.18039216f, 0.19215687f, 0.3f);
        numGo.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.3f);
        GameObject Text = Instantiate(numGo.transform.Find("Down").gameObject);
        Text.transform.position = numGo.transform.Find("Down").position;
        Text.transform.GetComponent<TextMesh>().color = new Vector4(0.4745098f, 0.64705884f, 0.62352943f,1);
        iTween.MoveTo(Text, iTween.Hash("x", 0, "y", 1.5f, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);

        List<GameObject> squareList = new List<GameObject>();
        {
            int i = 0;
            int num = down_num;
            // Splits the 15-unit line into down_num equal squares, so a denominator of 5 gives
            // squares 3 units wide centred at -6, -3, 0, 3 and 6.
            float distance = 15f / num;
            while (i < num)
            {
                GameObject go = Instantiate(Section4_Prefab.transform.Find("Square").gameObject);
                // Stretches the sprite so its rendered width equals one segment, whatever the
                // sprite's original width.
                go.transform.Find("GameObject").localScale = new Vector3(distance / go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x, 1, 1);
                // Raises each square by half its height so it sits on top of the number line.
                go.transform.position = new Vector3(-7.5f + (i + 0.5f) * distance, numberLineGo.transform.position.y + go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.y / 2, 0);
                go.transform.Find("Left").position = new Vector3(go.transform.position.x - go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x / 2, go.transform.Find("Left").position.y, 0);
                go.transform.Find("Right").position = new Vector3(go.transform.position.x + go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x / 2, go.transform.Find("Left").position.y, 0);
                squareList.Add(go);
                i++;
            }
        }
        drawBundleLines(squareList, Text, down_num);
        // The 0.6 s wait outlasts the 0.5 s lifetime that DestroyLines gives the lines.
        yield return new WaitForSeconds(0.6f);
        numGo.transform.Find("Up").GetComponent<TextMesh>().color = numGo.transform.Find("Down").GetComponent<TextMesh>().color;
        // The same floating label is reused to show the numerator.
        Text.transform.GetComponent<TextMesh>().text = numGo.transform.Find("Up").GetComponent<TextMesh>().text;
        Text.transform.position = numGo.transform.Find("Up").position;
        iTween.MoveTo(Text, iTween.Hash("x", 0, "y", 1.5f, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        {
            int i = 0;
            int num = up_num;
            while (i < num)
            {
                // Colours the first up_num squares to show the part of the whole the numerator
                // covers.
                squareList[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().color = new Vector4(0.67058825f, 0.7764706f, 0.7647059f, 1);
                i++;
            }
        }

        drawBundleLines(squareList, Text, up_num);
        yield return new WaitForSeconds(0.6f);
        Destroy(Text);
        foreach (GameObject go in squareList)
        {
            Destroy(go);
        }
        // Compares values rather than digits, so equivalent fractions count as hits: a typed 1/2
        // against a target of 2/4 gives 0.5 on both sides.
        if ((float)up_num / (float)down_num == (float)upNum[m_currentTest][clickNum - 1] / (float)downNum[m_currentTest])
        {
            m_currentTestIsCorrect = true;
            gg.transform.Find("Explode").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            gg.transform.Find("Explode").gameObject.SetActive(false);
            gg.transform.GetComponent<SpriteRenderer>().sprite = bombGo.transform.Find("Explode").GetComponent<SpriteRenderer>().sprite;
            iTween.ScaleTo(gg, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "Linear", "time", 0.5f));
            iTween.ColorTo(gg, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
            Destroy(bombGo);
            yield return new WaitForSeconds(0.5f);

            // A hit leaves a small copy of the fraction in a border at the landing point, and it
            // stays until parentGo is destroyed.
            numBorderGo = Instantiate(Section4_Prefab.transform.Find("NumBorder").gameObject);
            numBorderGo.transform.position = point1;
            numBorderGo.transform.parent = parentGo.transform;

            GameObject gg1 = Instantiate(numGo);
            gg1.transform.parent = numBorderGo.transform.Find("Box");
            gg1.transform.Find("Up").GetComponent<TextMesh>().color = new Vector4(0.23921569f, 0.18039216f, 0.19215687f, 1);
            gg1.transform.Find("Down").GetComponent<TextMesh>().color = new Vector4(0.23921569f, 0.18039216f, 0.19215687f, 1);
            gg1.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
            gg1.transform.localScale = new Vector3(0.3f, 0.3f, 0);
            gg1.transform.localPosition = Vector3.zero;
            // When every target in this test has been hit, the test ends; otherwise the input
            // widgets are rebuilt for the next target while the cannon and number line stay.
            if (clickNum == upNum[m_currentTest].Length)
            {
                yield return new WaitForSeconds(0.5f);
                Finish();
            }
            else 
            {
                Destroy(gg);
                Destroy(numGo);
                Destroy(keyboardGo1);
                Destroy(keyboardGo2);
                Destroy(num_UpGo);
                Destroy(num_DownGo);

                // Same setup as in BuildSectionUI, now placing the next target from upNum at index
                // clickNum.
                bombGo = Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
                bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
                bombGo.transform.parent = parentGo.transform;
                int _num = upNum[m_currentTest][clickNum];
                bombGo.transform.position = new Vector3(-7.5f + _num * (15f / downNum[m_currentTest]), numberLineGo.transform.localPosition.y, 0);

                keyboardGo1 = Instantiate(Section4_Prefab.transform.Find("Keyboard/OnesKeyboard").gameObject);
                keyboardGo1.transform.position = new Vector3(0, 4.68f, 0);
                keyboardGo1.transform.Find("Arrow").localPosition = new Vector3(keyboardGo1.transform.Find("Arrow").localPosition.x, -keyboardGo1.transform.Find("Arrow").localPosition.y, 0);
                keyboardGo1.transform.Find("Arrow").localRotation = new Quaternion(0, 0, 0, 0);
                keyboardGo1.transform.parent = parentGo.transform;
                keyboardGo1.SetActive(false);

                keyboardGo2 = Instantiate(Section4_Prefab.transform.Find("Keyboard/OnesKeyboard").gameObject);
                keyboardGo2.transform.position = new Vector3(0, 1.13f, 0);
                keyboardGo2.transform.parent = parentGo.transform;
                keyboardGo2.transform.Find("0").GetComponent<SpriteRenderer>().sprite = Section4_Prefab.transform.Find("Keyboard/No_Sprite").GetComponent<SpriteRenderer>().sprite;
                keyboardGo2.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;

                num_UpGo = Instantiate(Section4_Prefab.transform.Find("Keyboard/Ones").gameObject);
                num_UpGo.transform.position = new Vector3(0, 3.43f, 0);
                num_UpGo.transform.parent = parentGo.transform;

                num_DownGo = Instantiate(Section4_Prefab.transform.Find("Keyboard/Ones").gameObject);
                num_DownGo.transform.position = new Vector3(0, 2.33f, 0);
                num_DownGo.transform.parent = parentGo.transform;

                numGo = Instantiate(Section4_Prefab.transform.Find("Num").gameObject);
                numGo.transform.Find("Up").GetComponent<TextMesh>().text = null;
                numGo.transform.Find("Down").GetComponent<TextMesh>().text = null;
                numGo.transform.position = new Vector3(0, 2.88f, 0);
                numGo.transform.parent = parentGo.transform;

                // Input reopens only on this path; after Finish, m_duringAnimation stays true
                // until BuildSectionUI runs again.
                m_duringAnimation = false;
            }
        }
        else
        {
            m_currentTestIsCorrect = false;
            groundGo = Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
            groundGo.transform.parent = parentGo.transform;
            // A miss drops the projectile straight down to the ground's height.
            iTween.MoveTo(gg, iTween.Hash("y", groundGo.transform.position.y, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            yield return new WaitForSeconds(0.5f);
            Finish();
        }
    }

    
    /// <summary>
    /// Draws one line from just below the label go to the top centre of each of the first num
    /// squares, after throwing away any lines left from the last call.
    /// </summary>
    void drawBundleLines(List<GameObject> array,GameObject go, int num)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i = 0; i < num; i++)
        {
            linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y - 0.4f);
            linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y / 2);
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(0.4745098f, 0.64705884f, 0.62352943f,1));
            line.Draw();
            ListLines.Add(line);
        }
        // The canvas is switched to world space, drawn above the sprites with sorting order 2, at
        // most once until DestroyLines resets draw.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject vp = GameObject.Find("VectorCanvas");
            vp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vp.GetComponent<Canvas>().sortingOrder = 2;
        }
        StartCoroutine(DestroyLines());
    }
    
    /// <summary>
    /// Keeps input blocked, then removes every line in ListLines after 0.5 s.
    /// </summary>
    IEnumerator DestroyLines() 
    {
        
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.5f);
        draw = false;
        VectorLine.Destroy(ListLines);
    }
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            // On success the player moves to the right beacon and progress is tests passed over
            // tests in the level, so passing the first of 4 gives 0.25.
            p_player.transform.position = p_beaconRight.transform.position;
            m_currentTest++;
            float progress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            // On failure the player ends at the left beacon, and m_currentTest does not advance,
            // so a rebuild from m_currentTest brings back the same denominator and targets,
            // starting from the first target.
            p_player.transform.position = p_beaconMiddle.transform.position;
            p_player.transform.position = p_beaconLeft.transform.position;
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second and then reports the test as finished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }

    /// <summary>
    /// Forwards to the base version.
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
        // Destroying the root removes everything parented to it, including the cannon, number
        // line, keyboards and markers.
        Destroy(parentGo);
        borderList = new List<GameObject>();
        BuildSectionUI();
    }
    
    /// <summary>
    /// Refused while an animation runs; otherwise it clears any highlighted result, marks the test
    /// incorrect and rebuilds it from its first target.
    /// </summary>
    void RedoCurrentTest()
    {
        if (m_duringAnimation)
            return;
        if (m_confirmedResult)
            MouseExit(m_confirmedResult);
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }

    void InitBarrier()
    {

    }
}
