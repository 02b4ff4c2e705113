/*
 * Runs a rounding exercise. Each test shows a random whole number, a power of ten to round it to,
 * and a seven-tick number line whose ticks step by that power. The player picks the rounded value,
 * or types it above level 5. Start loads the prefabs, InitGameVariables generates every test's
 * number and exponent offset up front, and BuildSectionUI lays out the current test. Input goes
 * through MouseActions to MouseEnter, MouseDown and MouseExit; a press chains MoveNum and
 * StartAnimation (or ClickAnimation for a digit pick), which end in Finish. m_duringAnimation,
 * raised by those coroutines, makes MouseActions and RedoCurrentTest ignore input until cleared.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The level from GameController picks the flow. Levels 0 to 2 click a tick directly. Level 3
/// animates the truncated number first, then waits for a tick click. Levels 4 and 5 first ask for
/// the digit to round at, then for a tick. Above 5 the answer is typed on a keyboard.
/// </summary>
public class NumberFunnelsManager : SectionManager {
    GameObject groundGo;
    GameObject upTextGo;
    GameObject numGo;
    GameObject redSquareGo;
    GameObject numButtonGo;
    GameObject clickButtonGo;
    GameObject keyboardGo;
    GameObject k_numGo;

    /// <summary>
    /// Index of the keyboard answer slot being filled; slot 0 is leftmost, and the last slot index
    /// is 3 plus the exponent offset.
    /// </summary>
    int clickNum;
    /// <summary>
    /// Tick index, 1 to 5, holding the current number rounded down to the step; tick positionNum +
    /// 1 holds the next multiple, so the correct tick is one of these two.
    /// </summary>
    int positionNum;
    /// <summary>
    /// Whole test numbers, stored as float and cast back to int wherever digits or remainders are
    /// taken.
    /// </summary>
    float[] numArr;
    /// <summary>
    /// Per-test exponent offset d from -2 to 0. The step is 10^(d+3), so -2 gives 10, -1 gives 100
    /// and 0 gives 1000. Digit child -d of numGo is the place being rounded to.
    /// </summary>
    int[] decimalArr;
    private int m_currentTest;
    /// <summary>
    /// Verdict set by MouseDown, ClickAnimation's caller or StartAnimation, and read by the
    /// coroutines and Finish.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions and RedoCurrentTest return early, so a click can't start a second
    /// coroutine on the same objects.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Tests per session; sizes both arrays and is the denominator of the progress fraction in
    /// Finish.
    /// </summary>
    private int m_maxTest = 5;

    int m_currentLevel;
    /// <summary>
    /// Hover tracking: MouseEnter sets these to true and the entered object, and MouseExit clears
    /// them; in the tablet keyboard flow a release counts as a click only while m_obj is set.
    /// </summary>
    bool m_isDown;
    GameObject m_obj;

    /// <summary>
    /// Members take values 0 to 3 in declared order. The keyboard label is the member at 千位 + d -
    /// clickNum, e.g. d = 0 and clickNum = 1 gives value 2, which is 百位.
    /// </summary>
    enum k_Chinese {
        个位,
        十位, 
        百位, 
        千位,
    }

    private GameObject GroundPrefab;
    private GameObject UpTextPrefab;
    private GameObject NumPrefab;
    private GameObject RedSquarePrefab;
    private GameObject YellowBowlPrefab;
    private GameObject NumButtonPrefab;
    private GameObject KeyboardPrefab;
    
    GameObject m_iOSConfirmButton;
    /// <summary>
    /// On tablets below level 6, the object last entered or pressed; MouseDown is applied to it
    /// only when the confirm button is pressed.
    /// </summary>
    GameObject m_confirmedResult;

    /// <summary>
    /// Order matters: BuildSectionUI instantiates the prefabs LoadAssetBundle fetched and indexes
    /// the arrays InitGameVariables filled, so it must come after both.
    /// </summary>
    private void Start() {
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    private void Update() {
    }

    /// <summary>
    /// Only caches prefab templates; the per-test instances made from them are what NewTest and the
    /// coroutines destroy.
    /// </summary>
    protected override void LoadAssetBundle() {
        GroundPrefab = p_assetBundle.LoadAsset<GameObject>("section6_Ground");
        UpTextPrefab = p_assetBundle.LoadAsset<GameObject>("section6_UpText");
        NumPrefab = p_assetBundle.LoadAsset<GameObject>("section6_Num");
        RedSquarePrefab = p_assetBundle.LoadAsset<GameObject>("section6_RedSquare");
        YellowBowlPrefab = p_assetBundle.LoadAsset<GameObject>("section6_YellowBowl");
        NumButtonPrefab = p_assetBundle.LoadAsset<GameObject>("section6_NumButton");
        KeyboardPrefab = p_assetBundle.LoadAsset<GameObject>("section6_Keyboard");
    }

    /// <summary>
    /// Fills all m_maxTest tests at once. Random.Range with int arguments excludes its upper bound,
    /// so level 0 gives 10 to 99 and level 3's offset is -2, -1 or 0.
    /// </summary>
    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;

        if (m_currentLevel == 0)
        {
            m_maxTest = 5;
        }
        numArr = new float[m_maxTest];
        decimalArr = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0) {
                int testNum = Random.Range(10, 100);
                numArr[i] = testNum;
                decimalArr[i] = -2;
            } else if (m_currentLevel == 1) {
                int testNum = Random.Range(100, 1000);
                numArr[i] = testNum;
                decimalArr[i] = -1;
            } else if (m_currentLevel == 2) {
                int testNum = Random.Range(1000, 9500);
                numArr[i] = testNum;
                decimalArr[i] = 0;
            } else if (m_currentLevel == 3) {
                int testNum = Random.Range(1000, 9500);
                numArr[i] = testNum;
                // Level 3 mixes offsets, so one session rounds four-digit numbers to tens,
                // hundreds or thousands.
                decimalArr[i] = Random.Range(-2, 1);
            } else if (m_currentLevel == 4) {
                int testNum = Random.Range(100, 950);
                numArr[i] = testNum;
                decimalArr[i] = -1;
            } else if (m_currentLevel == 5) {
                int testNum = Random.Range(1000, 9500);
                numArr[i] = testNum;
                decimalArr[i] = 0;
            } else {
                // Any other level, above 5 or negative, draws offset -1 or 0 and picks the number
                // range to match: three digits (100 to 949) for -1, four digits (1000 to 9499) for
                // 0.
                decimalArr[i] = Random.Range(-1, 1);
                if (decimalArr[i] == -1) {
                    int testNum = Random.Range(100, 950);
                    numArr[i] = testNum;
                    decimalArr[i] = -1;
                } else if (decimalArr[i] == 0) {
                    int testNum = Random.Range(1000, 9500);
                    numArr[i] = testNum;
                }
            }
        }
    }

    private void InitAllfont() {

    }

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {

    }

    /// <summary>
    /// Builds the test at m_currentTest from scratch. Everything it creates is held in a field that
    /// NewTest destroys before calling it again.
    /// </summary>
    protected override void BuildSectionUI() {
        p_player.transform.localPosition = new Vector3(-9f, -3f, 0f);
        p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 15;
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("BG_section5");
        // StartAnimation and a failing ClickAnimation leave this true, so this reset is what
        // reopens input for the rebuilt test.
        m_duringAnimation = false;
        clickNum = 0;
        groundGo = Instantiate(GroundPrefab);
        numGo = Instantiate(NumPrefab);
        upTextGo = Instantiate(UpTextPrefab);
        
        // Step label, 10^(d+3); d = -1 shows 100.
        upTextGo.transform.Find("Num").GetComponent<TextMesh>().text = Mathf.Pow(10, decimalArr[m_currentTest] + 3).ToString();

        //Number
        for (int i = 0; i < 4; i++) {
            // Digit child i gets num % 10^(4-i) / 10^(3-i). For 4738 children 0 to 3 get 4, 7, 3,
            // 8; for 57 they get 0, 0, 5, 7.
            int num = (int)numArr[m_currentTest];
            numGo.transform.Find(i.ToString()).GetComponent<TextMesh>().text = (num % (int)Mathf.Pow(10, 4 - i) / (int)Mathf.Pow(10, 3 - i)).ToString();
        }
        // Plain text below 1000. Four-digit numbers are rebuilt from the digit children with a
        // comma after the first, e.g. 4,738.
        numGo.transform.GetComponent<TextMesh>().text = numArr[m_currentTest].ToString();
        if (numArr[m_currentTest] >= 1000) {
            numGo.transform.GetComponent<TextMesh>().text = default(string);
            for (int i = 0; i < 4; i++) {
                numGo.transform.GetComponent<TextMesh>().text += numGo.transform.Find(i.ToString()).GetComponent<TextMesh>().text;
                if (i == 0) {
                    numGo.transform.GetComponent<TextMesh>().text += ",";
                }
            }
        }

        // Levels 0 to 3 and above 5 get a labelled tick line with the dashed marker. Level 3 and
        // the keyboard levels hide the line again right after labelling.
        if (m_currentLevel < 4 || m_currentLevel > 5) {
            groundGo.transform.Find("Dashed").gameObject.SetActive(true);
            // 1 to 5 keeps tick positionNum + 1 within ticks 0 to 6 and leaves at least one tick
            // left of the rounded-down value.
            positionNum = Random.Range(1, 6);
            float num1 = 0;
            for (int i = 0; i < 7; i++) {
                // num1 is tick 0's value: the number rounded down to the step, minus positionNum
                // steps. For 4738, step 1000 and positionNum 2: num1 = 4000 - 2000 = 2000, ticks
                // read 2000 to 8000, with 4000 at tick 2 and 5000 at tick 3.
                num1 = ((int)numArr[m_currentTest] / (int)Mathf.Pow(10, decimalArr[m_currentTest] + 3)) * Mathf.Pow(10, decimalArr[m_currentTest] + 3) - positionNum * Mathf.Pow(10, decimalArr[m_currentTest] + 3);
                float num2 = num1 + i * Mathf.Pow(10, decimalArr[m_currentTest] + 3);
                groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text = num2.ToString();
                // Labels of magnitude 1000 or more are rebuilt digit by digit with a comma after
                // the thousands digit. At 10000 and above a leading 1 is written first, so 14000
                // becomes 14,000.
                if (Mathf.Abs(num2) >= 1000) {
                    groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text = string.Empty;
                    if (num2 >= 10000) {
                        groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text = "1";
                    }
                    for (int j = 0; j < 4; j++) {
                        groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text += ((int)num2 % (int)Mathf.Pow(10, 4 - j) / (int)Mathf.Pow(10, 3 - j)).ToString();
                        if (j == 0) {
                            groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text += ",";
                        }
                    }
                }
            }

            // Level 3 starts with the line hidden; the MoveNum started below shows it once the
            // truncated number has moved onto it.
            if (m_currentLevel == 3) {
                groundGo.SetActive(false);
            }
        }

        // Levels 4 and 5 ask first which digit to round at. The line stays hidden until a correct
        // pick in MouseDown. Only digit child 0 is rendered at first, and MouseEnter switches
        // rendering to the hovered digit.
        if (m_currentLevel == 4 || m_currentLevel == 5) {
            groundGo.SetActive(false);
            for (int i = 0; i < 4; i++) {
                numGo.transform.Find(i.ToString()).gameObject.SetActive(true);
                numGo.transform.Find(i.ToString()).GetComponent<MeshRenderer>().enabled = false;
            }
            numGo.transform.Find("0").GetComponent<MeshRenderer>().enabled = true;
            positionNum = Random.Range(1, 6);
            float num1 = 0;
            // Same tick labelling as the first block, which skips levels 4 and 5.
            for (int i = 0; i < 7; i++) {
                num1 = ((int)numArr[m_currentTest] / (int)Mathf.Pow(10, decimalArr[m_currentTest] + 3)) * Mathf.Pow(10, decimalArr[m_currentTest] + 3) - positionNum * Mathf.Pow(10, decimalArr[m_currentTest] + 3);
                float num2 = num1 + i * Mathf.Pow(10, decimalArr[m_currentTest] + 3);
                groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text = num2.ToString();
                if (Mathf.Abs(num2) >= 1000) {
                    groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text = string.Empty;
                    if (num2 >= 10000) {
                        groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text = "1";
                    }
                    for (int j = 0; j < 4; j++) {
                        groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text += ((int)num2 % (int)Mathf.Pow(10, 4 - j) / (int)Mathf.Pow(10, 3 - j)).ToString();
                        if (j == 0) {
                            groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text += ",";
                        }
                    }
                }
            }

            // Below 1000 (every level 4 number), the text is shifted by three leading spaces.
            // Digit child 0, holding the zero thousands digit, is deactivated so it can't be
            // picked.
            if (numArr[m_currentTest] < 1000) {
                numGo.transform.GetComponent<TextMesh>().text = "   " + numGo.transform.GetComponent<TextMesh>().text;
                numGo.transform.Find("0").gameObject.SetActive(false);
            }
        }
        
        // The truncation animation runs at once, without a click. groundGo is passed as the
        // sender, but MoveNum doesn't read it on level 3.
        if (m_currentLevel == 3) {
            StartCoroutine(MoveNum(groundGo));
        }

        // Above level 5 the answer is typed. TensKeyboard holds the keys, and Thousands (offset 0)
        // or Hundreds (offset -1) holds the answer slots. The keyboard sits above slot clickNum,
        // which is 0 here.
        if (m_currentLevel > 5) {
            groundGo.SetActive(false);
            keyboardGo = Instantiate(KeyboardPrefab.transform.Find("TensKeyboard").gameObject);
            if (decimalArr[m_currentTest] == 0) {
                k_numGo = Instantiate(KeyboardPrefab.transform.Find("Thousands").gameObject);
            }
            else {
                k_numGo = Instantiate(KeyboardPrefab.transform.Find("Hundreds").gameObject);
            }
            k_numGo.transform.position = new Vector3(0, -3, 0);
            keyboardGo.transform.position = new Vector3(k_numGo.transform.Find(clickNum.ToString()).position.x, -1.4f, 0);

            keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = (k_Chinese.千位 + decimalArr[m_currentTest] - clickNum).ToString();
            // MoveNum aims its copy of the step label at digit child -d; for a three-digit number
            // that is child 1, placed at local x -0.392 here.
            if (decimalArr[m_currentTest] == -1) {
                numGo.transform.Find("1").localPosition = new Vector3(-0.392f, 0, 0);
            }
            // The 0 key starts disabled and greyed so the first typed digit can't be zero.
            // MouseDown enables it after the first digit and disables it again when Back returns
            // to slot 0.
            keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;
            keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
            keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 0.5f);
        }
    }
    /// <summary>
    /// Tablet input. Below level 6 selection takes two steps: entering an object highlights it,
    /// un-highlights the previous pick, remembers it and shows the confirm button. Pressing the
    /// confirm button then runs MouseDown on the remembered object. From level 6 the keyboard works
    /// on press and release: down highlights, up clicks while m_obj is set, and exiting the tracked
    /// object clears it.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString) {
        if (m_currentLevel < 6) {
            if (sender != p_iOSConfirmButton) {
                if (eventString == "enter") {
                    if (m_confirmedResult) {
                        MouseExit(m_confirmedResult);
                    }
                    MouseEnter(sender);
                    m_confirmedResult = sender;
                    ChangeiOSConfirmButton(true);
                }
                if (eventString == "down") {
                    m_confirmedResult = sender;
                }
            }
            if (sender == p_iOSConfirmButton && eventString == "down") {
                MouseDown(m_confirmedResult);
                ChangeiOSConfirmButton(false);
            }
        }
        else {
            if (eventString == "down") {
                MouseEnter(sender);
            }
            if (eventString == "up" && m_obj) {
                MouseDown(sender);
            }
            if (eventString == "exit" && m_obj == sender) {
                MouseExit(sender);
            }
        }
    }

    /// <summary>
    /// Filter order matters. Animations block everything; then the base class handles shared UI and
    /// may set p_blocked; then the redo button is handled; then status-bar children are dropped
    /// before the event reaches section objects.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {
        if (m_duringAnimation) {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked) {
            return;
        }
        if (sender == p_redo && eventString == "down") {
            RedoCurrentTest();
        }
        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }

        if (ResourceManager.Instance.isTablet) {
            iOSMouseActions(sender, eventString);
        }
        else {
            // Desktop: any event other than enter or down, including up, is handled as an exit.
            if (eventString == "enter") {
                MouseEnter(sender);
            }
            else if (eventString == "down") {
                MouseDown(sender);
            }
            else {
                MouseExit(sender);
            }
        }

    }

    /// <summary>
    /// Dispatches on where sender sits: a digit of numGo, a tick under groundGo's NumberOfLine, a
    /// child of numButtonGo, or a key of keyboardGo.
    /// </summary>
    private void MouseDown(GameObject sender) {
        if (sender.transform.parent == numGo.transform) {
            // The correct digit is child -d, the place being rounded to; for level 4 (d = -1) that
            // is child 1, the hundreds digit.
            if (sender.name != (decimalArr[m_currentTest] * -1).ToString()) {
                m_currentTestIsCorrect = false;
            }
            else {
                m_currentTestIsCorrect = true;
                groundGo.SetActive(true);
            }
            StartCoroutine(ClickAnimation());
        }
        else if (sender.transform.parent.parent == groundGo.transform) {
            // lastNum is the digit one place below the rounding place, num % step / (step / 10) in
            // int arithmetic. For 4738 with step 1000 it is 738 / 100 = 7, so tick positionNum + 1
            // (5000) is correct; a digit below 5 makes tick positionNum correct.
            float lastNum = (int)numArr[m_currentTest] % (int)Mathf.Pow(10, decimalArr[m_currentTest] + 3) / (int)Mathf.Pow(10, decimalArr[m_currentTest] + 2);
            if (lastNum < 5 && sender.name == positionNum.ToString()) {
                m_currentTestIsCorrect = true;
            }
            else {
                if (lastNum >= 5) {
                    if (sender.name == (positionNum + 1).ToString()) {
                        m_currentTestIsCorrect = true;
                    }
                    else {
                        m_currentTestIsCorrect = false;
                    }
                }
                else {
                    m_currentTestIsCorrect = false;
                }
            }
            
            groundGo.transform.Find("Dashed").gameObject.SetActive(false);
            // Level 3 already ran MoveNum at build time, so a tick click goes straight to
            // StartAnimation; other levels run MoveNum, which then starts StartAnimation.
            if (m_currentLevel == 3) {
                StartCoroutine(StartAnimation(sender));
            }
            else {
                StartCoroutine(MoveNum(sender));
            }
        }
        else if (numButtonGo) {
            // The pressed button stays active with its sprite hidden while buttons 0 to 3 other
            // than it are deactivated; clickButtonGo keeps it for MoveNum's negative-level branch.
            if (sender.transform.parent == numButtonGo.transform) {
                sender.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                clickButtonGo = sender;
                for (int i = 0; i < 4; i++) {
                    GameObject buttonGo = numButtonGo.transform.Find(i.ToString()).gameObject;
                    if (buttonGo == sender) {
                        buttonGo.transform.GetComponent<SpriteRenderer>().enabled = false;
                    }
                    else {
                        buttonGo.SetActive(false);
                    }
                }
                StartCoroutine(MoveNum(sender));
            }
        }
        else if (keyboardGo) {
            // Digit keys are named by their digit, and that name is written into the current slot.
            if (sender.transform.parent == keyboardGo.transform) {
                if (sender.name != "Back") {
                    keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = true;
                    keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color = Vector4.one;
                    keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 1);
                    k_numGo.transform.Find(clickNum.ToString() + "/White").gameObject.SetActive(false);
                    k_numGo.transform.Find(clickNum.ToString() + "/Num").GetComponent<TextMesh>().text = sender.name;
                    // Back becomes available once the first digit is written.
                    if (clickNum == 0) {
                        keyboardGo.transform.Find("Back").gameObject.SetActive(true);
                    }
                    // Slots run from 0 to 3 + d. While clickNum <= 2 + d there is another slot to
                    // move to; otherwise the answer is complete and MoveNum starts. With offset
                    // -1, digits at slots 0 and 1 advance and the digit at slot 2 finishes.
                    if (clickNum <= 2 + decimalArr[m_currentTest]) {
                        clickNum++;
                        // White marks the slot under the cursor and Gray marks a slot not reached
                        // yet.
                        k_numGo.transform.Find(clickNum.ToString() + "/White").gameObject.SetActive(true);
                        k_numGo.transform.Find(clickNum.ToString() + "/Gray").gameObject.SetActive(false);
                        keyboardGo.transform.position = new Vector3(k_numGo.transform.Find(clickNum.ToString()).position.x, keyboardGo.transform.position.y, 0);
                        keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = (k_Chinese.千位 + decimalArr[m_currentTest] - clickNum).ToString();
                    }
                    else {
                        keyboardGo.SetActive(false);
                        StartCoroutine(MoveNum(sender));
                    }
                }
                else {
                    // Back clears the previous slot, since the slot under the cursor holds no
                    // digit yet. It also moves the cursor, the keyboard position and the place
                    // label back one slot.
                    if (clickNum >= 1) {
                        k_numGo.transform.Find(clickNum.ToString() + "/White").gameObject.SetActive(false);
                        k_numGo.transform.Find(clickNum.ToString() + "/Gray").gameObject.SetActive(true);
                        if (clickNum == 1) {
                            keyboardGo.transform.Find("Back").gameObject.SetActive(false);
                        }
                        clickNum--;
                        k_numGo.transform.Find(clickNum.ToString() + "/Num").GetComponent<TextMesh>().text = null;
                        k_numGo.transform.Find(clickNum.ToString() + "/White").gameObject.SetActive(true);
                        keyboardGo.transform.position = new Vector3(k_numGo.transform.Find(clickNum.ToString()).position.x, keyboardGo.transform.position.y, 0);
                        keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = (k_Chinese.千位 + decimalArr[m_currentTest] - clickNum).ToString();
                        if (clickNum == 0) {
                            keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;
                            keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
                            keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 0.5f);
                        }
                    }
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Restores the resting look: buttons return to alpha 148/255 and keys lose their Enter
    /// highlight. Digit and tick highlights are left as they are.
    /// </summary>
    private void MouseExit(GameObject sender) {
        m_isDown = false;
        m_obj = null;
        if (numButtonGo) {
            if (sender.transform.parent == numButtonGo.transform) {
                sender.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 148 / 255f);
            }
        }
        else if (keyboardGo) {
            if (sender.transform.parent == keyboardGo.transform) {
                sender.transform.Find("Enter").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hovering a digit renders only that digit and moves SelectSprite under it. Hovering a tick
    /// moves the dashed marker to its x, the preview before a tick is clicked.
    /// </summary>
    private void MouseEnter(GameObject sender) {
        m_isDown = true;
        m_obj = sender;
        if (sender.transform.parent == numGo.transform) {
            if (!numGo.transform.Find("SelectSprite").gameObject.activeSelf) {
                numGo.transform.Find("SelectSprite").gameObject.SetActive(true);
            }
            for (int i = 0; i < 4; i++) {
                numGo.transform.Find(i.ToString()).GetComponent<MeshRenderer>().enabled = false;
            }
            sender.transform.GetComponent<MeshRenderer>().enabled = true;
            numGo.transform.Find("SelectSprite").position = new Vector3(sender.transform.position.x, numGo.transform.Find("SelectSprite").position.y, 0);
        }
        else if (sender.transform.parent.parent == groundGo.transform) {
            groundGo.transform.Find("Dashed").position = new Vector3(sender.transform.position.x, groundGo.transform.Find("Dashed").position.y, 0);
        }
        else if (numButtonGo) {
            if (sender.transform.parent == numButtonGo.transform) {
                sender.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
            }
        }
        else if (keyboardGo) {
            if (sender.transform.parent == keyboardGo.transform) {
                sender.transform.Find("Enter").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Places the number on the tick line at its true spot. Level 3 and above 5 first animate the
    /// truncation: a copy of the step label pulses and drops under digit -d, then a copy of numGo
    /// with its low 3 + d digits zeroed flies to the positionNum tick label. Every level then lifts
    /// a copy of the tick labels to y 0, places a copy of the number between ticks positionNum and
    /// positionNum + 1, and puts a red square under it.
    /// </summary>
    private IEnumerator MoveNum(GameObject sender) {
        m_duringAnimation = true;

        if (m_currentLevel == 3 || m_currentLevel > 5) {
            GameObject nullNumGo = Instantiate(upTextGo.transform.Find("Num").gameObject);
            nullNumGo.transform.position = upTextGo.transform.Find("Num").position;
            iTween.ScaleTo(nullNumGo, iTween.Hash("x", 1.3f, "y", 1.3f, "easeType", "Linear", "time", 0.2f));
            yield return new WaitForSeconds(0.2f);
            iTween.ScaleTo(nullNumGo, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
            yield return new WaitForSeconds(0.3f);
            upTextGo.transform.Find("Num").GetComponent<TextMesh>().color = Color.gray;
            iTween.MoveTo(nullNumGo, iTween.Hash("x", numGo.transform.Find(Mathf.Abs(decimalArr[m_currentTest]).ToString()).position.x, "y", numGo.transform.position.y - 0.8f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            // Pads the copied label with two spaces for each of the -d places below the rounding
            // place.
            for (int i = 0; i < Mathf.Abs(decimalArr[m_currentTest]); i++) {
                nullNumGo.transform.GetComponent<TextMesh>().text = "  " + nullNumGo.transform.GetComponent<TextMesh>().text;
            }
            GameObject moveNumGo = Instantiate(numGo);
            moveNumGo.transform.position = numGo.transform.position;
            moveNumGo.transform.Find("SelectSprite").gameObject.SetActive(true);
            moveNumGo.transform.Find("SelectSprite").position = new Vector3(numGo.transform.Find(Mathf.Abs(decimalArr[m_currentTest]).ToString()).position.x, numGo.transform.Find("SelectSprite").position.y, 0);
            moveNumGo.transform.Find(Mathf.Abs(decimalArr[m_currentTest]).ToString()).gameObject.SetActive(true);
            // Parented so it moves with moveNumGo and is destroyed along with it.
            nullNumGo.transform.parent = moveNumGo.transform;
            yield return new WaitForSeconds(0.5f);
            int str_length = moveNumGo.GetComponent<TextMesh>().text.Length;
            // Truncates the text by removing the last 3 + d characters and appending 10^(3+d)
            // without its leading 1. 4,738 with d = 0 becomes 4, plus 000, giving 4,000; 473 with
            // d = -1 becomes 4 plus 00, giving 400, matching the positionNum tick label.
            moveNumGo.GetComponent<TextMesh>().text = moveNumGo.GetComponent<TextMesh>().text.Remove(str_length - (3 + decimalArr[m_currentTest]), 3 + decimalArr[m_currentTest]) + Mathf.Pow(10, 3 + decimalArr[m_currentTest]).ToString().Remove(0, 1);
            iTween.MoveTo(moveNumGo, iTween.Hash("position", groundGo.transform.Find("NumberOfLine/" + positionNum.ToString() + "/Num").position, "easeType", "Linear", "time", 1));
            iTween.ScaleTo(moveNumGo, iTween.Hash("x", 0.6f, "y", 0.6f, "easeType", "Linear", "time", 1));
            yield return new WaitForSeconds(1f);
            numGo.SetActive(true);
            Destroy(moveNumGo);
            groundGo.SetActive(true);
        }
        else {
            numGo.transform.Find((decimalArr[m_currentTest] * -1).ToString()).GetComponent<MeshRenderer>().enabled = false;
        }

        // The copy's labels turn blue and its ticks lose their colliders, so clicks still reach
        // only the original ticks.
        GameObject numberOfLineGo = Instantiate(groundGo.transform.Find("NumberOfLine").gameObject);
        numberOfLineGo.transform.position = groundGo.transform.Find("NumberOfLine").position;
        for (int i = 0; i < 7; i++) {
            numberOfLineGo.transform.Find(i.ToString() + "/BlueSquare").gameObject.SetActive(false);
            numberOfLineGo.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().color = new Vector4(0, 92 / 255f, 143 / 255f, 1);
            numberOfLineGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
        }
        iTween.MoveTo(numberOfLineGo, iTween.Hash("y", 0, "easeType", "Linear", "time", 1));
        yield return new WaitForSeconds(1);
        // Parented to upTextGo so NewTest's Destroy(upTextGo) also removes this copy and the
        // number copy below.
        numberOfLineGo.transform.parent = upTextGo.transform;
        GameObject moveNumGo2 = Instantiate(numGo);
        numGo.transform.GetComponent<TextMesh>().color = Color.gray;
        moveNumGo2.transform.parent = upTextGo.transform;
        moveNumGo2.transform.position = numGo.transform.position;
        // Target x = x(tick p) + spacing * (num % step / step). For 4738 and step 1000 it lies
        // 0.738 of the way from the 4000 tick to the 5000 tick. The remainder is int but the
        // divisor is float, so the fraction isn't truncated to 0.
        iTween.MoveTo(moveNumGo2, iTween.Hash("x", (numberOfLineGo.transform.Find((positionNum + 1).ToString()).position.x - numberOfLineGo.transform.Find(positionNum.ToString()).position.x) * ((int)numArr[m_currentTest] % (int)Mathf.Pow(10, decimalArr[m_currentTest] + 3) / Mathf.Pow(10, decimalArr[m_currentTest] + 3)) + numberOfLineGo.transform.Find(positionNum.ToString()).position.x, "y", numberOfLineGo.transform.Find((positionNum + 1).ToString()).position.y + 0.6f, "easeType", "Linear", "time", 0.5f));
        iTween.ScaleTo(moveNumGo2, iTween.Hash("x", 0.7f, "y", 0.7f, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.6f);
        // Snaps to the tween's end point after the wait so the red square below is placed from the
        // exact target.
        moveNumGo2.transform.position = new Vector3((numberOfLineGo.transform.Find((positionNum + 1).ToString()).position.x - numberOfLineGo.transform.Find(positionNum.ToString()).position.x) * ((int)numArr[m_currentTest] % (int)Mathf.Pow(10, decimalArr[m_currentTest] + 3) / Mathf.Pow(10, decimalArr[m_currentTest] + 3)) + numberOfLineGo.transform.Find(positionNum.ToString()).position.x, numberOfLineGo.transform.Find((positionNum + 1).ToString()).position.y + 0.6f, 0);
        redSquareGo = Instantiate(RedSquarePrefab);
        redSquareGo.transform.position = new Vector3(moveNumGo2.transform.position.x, numberOfLineGo.transform.Find((positionNum + 1).ToString()).position.y + 0.06f, 0);
        groundGo.transform.Find("Dashed").gameObject.SetActive(true);
        // Input reopens here; on level 3 this is when the player can click a tick.
        m_duringAnimation = false;

        // For a negative level, the clicked button's number flies to the tick whose label matches
        // its text. After the delays that tick is pressed through MouseDown as if clicked.
        if (m_currentLevel < 0) {
            GameObject ccc = null;
            groundGo.transform.Find("Dashed").gameObject.SetActive(false);
            for (int i = 0; i < 7; i++) {
                if (groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text == clickButtonGo.transform.Find("Num").GetComponent<TextMesh>().text) {
                    iTween.MoveTo(clickButtonGo.transform.Find("Num").gameObject, iTween.Hash("position", groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").position, "easeType", "Linear", "time", 1.0f));
                    iTween.ScaleTo(clickButtonGo.transform.Find("Num").gameObject, iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 1.0f));
                    groundGo.transform.Find("Dashed").transform.position = new Vector3(groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").position.x, groundGo.transform.Find("Dashed").transform.position.y, 0);
                    ccc = groundGo.transform.Find("NumberOfLine/" + i.ToString()).gameObject;
                    break;
                }
            }
            yield return new WaitForSeconds(1.2f);
            numButtonGo.SetActive(false);
            groundGo.transform.Find("Dashed").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            MouseDown(ccc);
        }
        else if (m_currentLevel != 3) {
            groundGo.transform.Find("Dashed").gameObject.SetActive(false);
            StartCoroutine(StartAnimation(sender));
        }
    }

    /// <summary>
    /// Plays the verdict. Tick colliders are disabled first so no second answer can be given. Below
    /// level 6 the bowl sits under the clicked tick. From level 6 the typed value is placed on the
    /// line and judged here, with the bowl under the correct tick.
    /// </summary>
    private IEnumerator StartAnimation(GameObject sender) {
        m_duringAnimation = true;
        for (int i = 0; i < 7; i++) {
            groundGo.transform.Find("NumberOfLine/" + i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
        }

        if (m_currentLevel < 6) {
            sender.transform.Find("BlueSquare").GetComponent<SpriteRenderer>().sortingOrder = 6;
            groundGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 5;

            GameObject yellowBowlGo = Instantiate(YellowBowlPrefab);
            yellowBowlGo.transform.GetComponent<PolygonCollider2D>().enabled = false;
            yellowBowlGo.transform.position = new Vector3(sender.transform.position.x, -2, 0);
            // Correct: the bowl's collider and a physics body let the red square fall into the
            // bowl for two seconds. Physics is then removed and the square is set upright at the
            // bowl. It is tweened onto the clicked tick's blue square and drawn on top from
            // halfway.
            if (m_currentTestIsCorrect) {
                yellowBowlGo.transform.GetComponent<PolygonCollider2D>().enabled = true;
                redSquareGo.AddComponent<Rigidbody2D>();
                redSquareGo.AddComponent<BoxCollider2D>();
                yield return new WaitForSeconds(2);
                Destroy(redSquareGo.transform.GetComponent<Rigidbody2D>());
                redSquareGo.transform.GetComponent<BoxCollider2D>().enabled = false;
                yellowBowlGo.transform.GetComponent<PolygonCollider2D>().enabled = false;
                redSquareGo.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                redSquareGo.transform.position = new Vector3(yellowBowlGo.transform.position.x, -1.98f, 0);
                iTween.MoveTo(redSquareGo, iTween.Hash("position", sender.transform.Find("BlueSquare").position, "easeType", "Linear", "time", 1));
                yield return new WaitForSeconds(0.5f);
                redSquareGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 10;
                yield return new WaitForSeconds(0.5f);
                Destroy(yellowBowlGo);
                yield return new WaitForSeconds(0.5f);
            }
            else {
                // Wrong upper tick: if the square reaches into the bowl's span, it rises to rim
                // height, rolls off the bowl's left side while rotating 180 degrees, and drops
                // beside the bowl; p_beaconMiddle goes to the square's x.
                if (int.Parse(sender.name) == positionNum + 1 && redSquareGo.transform.position.x + redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2 > yellowBowlGo.transform.position.x - yellowBowlGo.transform.GetComponent<Renderer>().bounds.size.x / 2) {
                    iTween.MoveTo(redSquareGo, iTween.Hash("y", yellowBowlGo.transform.position.y + yellowBowlGo.transform.GetComponent<Renderer>().bounds.size.y / 2 + redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2, "easeType", "Linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);
                    iTween.RotateTo(redSquareGo, iTween.Hash("z", 180, "time", 2f));
                    iTween.MoveTo(redSquareGo, iTween.Hash("x", yellowBowlGo.transform.position.x - yellowBowlGo.transform.GetComponent<Renderer>().bounds.size.x / 2 - redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2, "easeType", "Linear", "time", 0.2f));
                    yield return new WaitForSeconds(0.3f);
                    iTween.MoveTo(redSquareGo, iTween.Hash("y", sender.transform.Find("BlueSquare").position.y + sender.transform.Find("BlueSquare").GetComponent<Renderer>().bounds.size.y, "easeType", "Linear", "time", 1.7f));
                    yield return new WaitForSeconds(1.7f);
                    p_beaconMiddle.transform.position = new Vector3(redSquareGo.transform.position.x, 0f, 0f);
                }
                else if (int.Parse(sender.name) == positionNum && redSquareGo.transform.position.x - redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2 < yellowBowlGo.transform.position.x + yellowBowlGo.transform.GetComponent<Renderer>().bounds.size.x / 2) {
                    iTween.MoveTo(redSquareGo, iTween.Hash("y", yellowBowlGo.transform.position.y + yellowBowlGo.transform.GetComponent<Renderer>().bounds.size.y / 2 + redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2, "easeType", "Linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);
                    iTween.RotateTo(redSquareGo, iTween.Hash("z", -180, "time", 2f));
                    iTween.MoveTo(redSquareGo, iTween.Hash("x", yellowBowlGo.transform.position.x + yellowBowlGo.transform.GetComponent<Renderer>().bounds.size.x / 2 + redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2, "easeType", "Linear", "time", 0.2f));
                    yield return new WaitForSeconds(0.3f);
                    iTween.MoveTo(redSquareGo, iTween.Hash("y", sender.transform.Find("BlueSquare").position.y + sender.transform.Find("BlueSquare").GetComponent<Renderer>().bounds.size.y, "easeType", "Linear", "time", 1.7f));
                    yield return new WaitForSeconds(1.7f);
                    p_beaconMiddle.transform.position = new Vector3(sender.transform.position.x, 0, 0);
                }
                else {
                    // Otherwise the square sinks at its own x to the top of the clicked tick's
                    // blue square, and p_beaconMiddle takes the smaller of the two x values.
                    iTween.MoveTo(redSquareGo, iTween.Hash("y", sender.transform.Find("BlueSquare").position.y + sender.transform.Find("BlueSquare").GetComponent<Renderer>().bounds.size.y, "easeType", "Linear", "time", 1.5f));
                    yield return new WaitForSeconds(1.5f);
                    float false_x = 0;
                    if (sender.transform.Find("BlueSquare").position.x < redSquareGo.transform.position.x) {
                        false_x = sender.transform.Find("BlueSquare").position.x;
                    }
                    else {
                        false_x = redSquareGo.transform.position.x;
                    }
                    p_beaconMiddle.transform.position = new Vector3(false_x,0,0);
                }
                yield return new WaitForSeconds(0.5f);
                Destroy(yellowBowlGo);
            }
        }
        else {
            for (int i = 0; i < 7; i++) {
                groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/BlueSquare").gameObject.SetActive(false);
            }

            GameObject numberOfLineGo = groundGo.transform.Find("NumberOfLine").gameObject;
            // World units per unit of value: one tick spacing divided by the step, 100 for offset
            // -1 and 1000 otherwise.
            float one_distance = 0;
            if (decimalArr[m_currentTest] == -1) {
                one_distance = Vector3.Distance(numberOfLineGo.transform.Find("1").position, numberOfLineGo.transform.Find("0").position) / 100;
            }
            else {
                one_distance = Vector3.Distance(numberOfLineGo.transform.Find("1").position, numberOfLineGo.transform.Find("0").position) / 1000;
            }
            string k_num = null;
            // Concatenates slots 0 to 3 + d, e.g. 5, 0, 0, 0 gives 5000.
            for (int i = 0; i <= 3 + decimalArr[m_currentTest]; i++) {
                k_num += k_numGo.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().text;
            }
            // o_num is tick 0's value, the same as num1 in BuildSectionUI. The typed value lands
            // at tick 0's x plus (typed - o_num) units: for 4738 with positionNum 2, o_num is
            // 2000, and typing 5000 lands exactly on tick 3.
            float o_num = ((int)numArr[m_currentTest] / (int)Mathf.Pow(10, 3 + decimalArr[m_currentTest]) - positionNum) * Mathf.Pow(10, 3 + decimalArr[m_currentTest]);
            float arrp_x = numberOfLineGo.transform.Find("0").position.x + one_distance * (int.Parse(k_num) - o_num);
            float arrp_y = -4.949f;
            iTween.MoveTo(k_numGo, iTween.Hash("x", arrp_x, "y", arrp_y, "easeType", "Linear", "time", 0.5f));
            iTween.ScaleTo(k_numGo, iTween.Hash("x", 0.4f, "y", 0.4f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);

            // A visible blue square at the typed position, faded in from transparent; it is
            // parented to groundGo, so NewTest removes it.
            GameObject fullSquareGo = Instantiate(groundGo.transform.Find("NumberOfLine/1/BlueSquare").gameObject);
            fullSquareGo.gameObject.SetActive(true);
            fullSquareGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 6;
            fullSquareGo.transform.position = new Vector3(arrp_x, -4.419f, 0);
            fullSquareGo.transform.parent = groundGo.transform;
            iTween.ColorFrom(fullSquareGo, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));

            m_currentTestIsCorrect = false;
            int rightNum = 0;
            float lastNum = (int)numArr[m_currentTest] % (int)Mathf.Pow(10, decimalArr[m_currentTest] + 3) / (int)Mathf.Pow(10, decimalArr[m_currentTest] + 2);
            if (lastNum < 5) {
                rightNum = positionNum;
            }
            else if (lastNum >= 5) {
                rightNum = positionNum + 1;
            }
            // Correct only if the typed value equals a tick value and that tick is rightNum.
            // k_numGo hides whenever it equals any tick value, so a value typed between ticks
            // stays on screen.
            for (int i = 0; i < 7; i++) {
                if (float.Parse(k_num) == o_num + i * Mathf.Pow(10, 3 + decimalArr[m_currentTest])) {
                    k_numGo.SetActive(false);
                    if (lastNum < 5 && i.ToString() == positionNum.ToString()) {
                        m_currentTestIsCorrect = true;
                    }
                    else if (lastNum >= 5) {
                        if (i.ToString() == (positionNum + 1).ToString()) {
                            m_currentTestIsCorrect = true;
                        }
                    }
                }
            }

            groundGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 5;
            GameObject yellowBowlGo = Instantiate(YellowBowlPrefab);
            yellowBowlGo.transform.GetComponent<PolygonCollider2D>().enabled = false;
            // Here the bowl always sits under the correct tick and the physics drop always runs,
            // so the square lands in it whatever was typed; the verdict only decides where it goes
            // next.
            yellowBowlGo.transform.position = new Vector3(numberOfLineGo.transform.Find(rightNum.ToString()).position.x, -2, 0);
            yellowBowlGo.transform.GetComponent<PolygonCollider2D>().enabled = true;
            redSquareGo.AddComponent<Rigidbody2D>();
            redSquareGo.AddComponent<BoxCollider2D>();
            yield return new WaitForSeconds(2);
            Destroy(redSquareGo.transform.GetComponent<Rigidbody2D>());
            redSquareGo.transform.GetComponent<BoxCollider2D>().enabled = false;
            yellowBowlGo.transform.GetComponent<PolygonCollider2D>().enabled = false;
            redSquareGo.transform.eulerAngles = new Vector3(0f, 0f, 0f);
            redSquareGo.transform.position = new Vector3(yellowBowlGo.transform.position.x, -1.98f, 0);

            if (m_currentTestIsCorrect) {
                iTween.MoveTo(redSquareGo, iTween.Hash("position", numberOfLineGo.transform.Find(rightNum.ToString() + "/BlueSquare").position, "easeType", "Linear", "time", 1));
                yield return new WaitForSeconds(0.5f);
                redSquareGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 10;
                yield return new WaitForSeconds(0.5f);
                Destroy(yellowBowlGo);
                yield return new WaitForSeconds(0.5f);
            }
            else {
                // Wrong: the square sinks to y -4. If it ends within half a width of the typed
                // square, both get colliders for half a second so the red square settles on the
                // blue one; the blue one's five-point outline replaces its box shape.
                iTween.MoveTo(redSquareGo, iTween.Hash("y", -4, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.6f);
                Destroy(yellowBowlGo);
                redSquareGo.GetComponent<SpriteRenderer>().sortingOrder = 7;
                if (Mathf.Abs(fullSquareGo.transform.position.x - redSquareGo.transform.position.x) < fullSquareGo.GetComponent<SpriteRenderer>().bounds.size.x / 2) {
                    redSquareGo.AddComponent<Rigidbody2D>();
                    redSquareGo.transform.GetComponent<BoxCollider2D>().enabled = true;
                    fullSquareGo.AddComponent<PolygonCollider2D>();
                    Vector2[] newPearlPoints = new Vector2[] { new Vector2(0, -0.21f), new Vector2(-0.21f, 0.18f), new Vector2(-0.21f, -0.21f), new Vector2(0.21f, -0.21f), new Vector2(0.21f, 0.18f) };
                    fullSquareGo.GetComponent<PolygonCollider2D>().points = newPearlPoints;
                    yield return new WaitForSeconds(0.5f);
                    Destroy(redSquareGo.transform.GetComponent<Rigidbody2D>());
                    redSquareGo.transform.GetComponent<BoxCollider2D>().enabled = false;
                    fullSquareGo.GetComponent<PolygonCollider2D>().enabled = false;
                }
                // p_beaconMiddle goes to the smaller of the two x values, but the blue square
                // counts only when its centre is within 8 plus half its width of x = 0.
                float false_x = redSquareGo.transform.position.x;
                if (fullSquareGo.transform.position.x < 8 + fullSquareGo.GetComponent<SpriteRenderer>().bounds.size.x / 2) {
                    if (fullSquareGo.transform.position.x > -8 - fullSquareGo.GetComponent<SpriteRenderer>().bounds.size.x / 2) {
                        if (fullSquareGo.transform.position.x < false_x) {
                            false_x = fullSquareGo.transform.position.x;
                        }
                    }
                }
                p_beaconMiddle.transform.position = new Vector3(false_x, 0, 0);
            }
        }

        // Both branches end here, so Finish runs once per answer; m_duringAnimation stays true
        // until BuildSectionUI resets it.
        Finish();
    }

    /// <summary>
    /// Verdict for the digit pick on levels 4 and 5. Digit colliders are disabled first so only one
    /// pick counts. A correct pick greys the step label and opens the tick line for the second
    /// question, reopening input without calling Finish. A wrong pick drops a copy of the step
    /// label from under the correct digit to y -4, with the tick labels hidden, and fails the test.
    /// </summary>
    private IEnumerator ClickAnimation() {
        m_duringAnimation = true;
        for (int i = 0; i < 4; i++) {
            numGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
        }
        if (m_currentTestIsCorrect) {
            numGo.transform.Find("SelectSprite").gameObject.SetActive(false);
            upTextGo.transform.Find("Num").GetComponent<TextMesh>().color = Color.gray;
            groundGo.SetActive(true);
            groundGo.transform.Find("Dashed").gameObject.SetActive(true);
            m_duringAnimation = false;
        }
        else {
            GameObject moveNumGo = Instantiate(upTextGo.transform.Find("Num").gameObject);
            moveNumGo.transform.position = upTextGo.transform.Find("Num").position;
            moveNumGo.transform.GetComponent<TextMesh>().color = new Vector4(0, 92 / 255f, 143 / 255f, 1);

            iTween.ScaleTo(moveNumGo, iTween.Hash("x", 1.3f, "y", 1.3f, "easeType", "Linear", "time", 0.2f));
            yield return new WaitForSeconds(0.2f);
            iTween.ScaleTo(moveNumGo, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
            yield return new WaitForSeconds(0.3f);
            upTextGo.transform.Find("Num").GetComponent<TextMesh>().color = Color.gray;
            iTween.MoveTo(moveNumGo, iTween.Hash("x", numGo.transform.Find(Mathf.Abs(decimalArr[m_currentTest]).ToString()).position.x, "y", numGo.transform.position.y - 0.8f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            yield return new WaitForSeconds(0.5f);
            moveNumGo.transform.parent = groundGo.transform;
            groundGo.SetActive(true);
            groundGo.transform.Find("NumberOfLine").gameObject.SetActive(false);
            iTween.MoveTo(moveNumGo, iTween.Hash("y", -4, "easeType", "Linear", "time", 1f));
            yield return new WaitForSeconds(1);
            p_beaconMiddle.transform.position = new Vector3(moveNumGo.transform.position.x, 0, 0);
            
            Finish();
        }
    }
    /// <summary>
    /// Only a correct answer advances m_currentTest, so a rebuild after a failure shows the same
    /// number. Progress is m_currentTest / m_maxTest as float; the third success gives 3 / 5 = 0.6.
    /// </summary>
    private void Finish() {
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            float percentage = m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
        }
        else {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then hands control to the base class through OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    /// <summary>
    /// Declared without override; it only forwards to the base version.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    
    /// <summary>
    /// Destroys every per-test root, including copies parented to upTextGo or groundGo, then
    /// rebuilds from m_currentTest. The red square and keyboard objects exist only on some levels.
    /// </summary>
    protected override void NewTest() {
        Destroy(groundGo);
        Destroy(redSquareGo);
        Destroy(upTextGo);
        Destroy(numGo);
        Destroy(keyboardGo);
        Destroy(k_numGo);
        BuildSectionUI();
    }

    /// <summary>
    /// Ignored mid-animation. Otherwise it hides the tablet confirm button, clears the verdict and
    /// rebuilds the same number with a freshly drawn positionNum.
    /// </summary>
    private void RedoCurrentTest() {
        if (m_duringAnimation) {
            return;
        }
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }

    void InitBarrier() {

    }
}
