/*
 * Runs a seven-test ratio exercise inside a SectionManager scene: Start loads prefabs from the
 * section's asset bundle, InitGameVariables draws every test's random data up front, and
 * BuildSectionUI builds the board for m_currentTest. At level 0 the player counts two kinds of
 * scattered sprites and picks each count from a row of ten options; at other levels the sprites
 * sit in two grids and the player types the two terms of their ratio on an on-screen keyboard.
 * Pointer events arrive through MouseActions, and the second MouseDown of a test starts the
 * StartAnimation coroutine, which judges the answer, plays feedback and calls Finish to report to
 * the base class. NewTest destroys the board and rebuilds it for m_currentTest from the same
 * per-test arrays. clickNum and m_duringAnimation are the shared state that gates input against
 * animation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

#pragma warning disable 0618

/// <summary>
/// Relies on the base class for p_assetBundle, p_player, the beacons, p_redo, p_statusBar,
/// p_blocked, the player and status-bar update methods and OnTestFinished.
/// </summary>
public class RatioCognitionManager : SectionManager {
    #region Inspector properties

    #endregion

    #region Variables    

    /// <summary>
    /// Root objects of the current board; NewTest destroys each of them before rebuilding, so
    /// anything parented under them goes with them.
    /// </summary>
    GameObject woodBgGo;
    GameObject optionsGo;
    GameObject UpGo;
    GameObject DownGo;
    GameObject keyboardGo;
    GameObject printBorderGo;
    GameObject parentGo;
    GameObject ratioNumGo;
    GameObject ratioGo;
    GameObject barBgGo;
    /// <summary>
    /// Used at level 0 only: the scattered up and down sprites, in creation order. StartAnimation
    /// compares the chosen counts with upGoList.Count and downGoList.Count and then walks the lists
    /// by index, so NewTest replaces them with empty lists before each rebuild.
    /// </summary>
    List<GameObject> upGoList = new List<GameObject>();
    List<GameObject> downGoList = new List<GameObject>();
    List<GameObject> allGoList = new List<GameObject>();

    /// <summary>
    /// Number of tests in the section; it sizes the per-test arrays and is the denominator of the
    /// progress fraction in Finish.
    /// </summary>
    int max_m_currentTest = 7;

    /// <summary>
    /// Number of MouseDown calls in the current test, reset to 0 by BuildSectionUI. At level 0 it
    /// decides which rows MouseEnter clears, at other levels it picks the ratio slot the next key
    /// fills, and reaching 2 starts StartAnimation.
    /// </summary>
    int clickNum = 0;

    /// <summary>
    /// Level 0 answers: the count chosen in the Up and Down option rows, stored as the option index
    /// plus one.
    /// </summary>
    int clickUpNum = 0;
    int clickDownNum = 0;

    /// <summary>
    /// Per test, the largest multiplier from 1 to 4 that keeps both ratio terms below 10; filled
    /// only when the level is not 0.
    /// </summary>
    int[] max_num;
    /// <summary>
    /// Per test, the multiplier applied to both ratio terms to get the sprite counts on the board
    /// at levels other than 0; it stays 0 at level 0.
    /// </summary>
    int[] typeUpNum;
    /// <summary>
    /// Per test, the index of the up sprite's child in SpritePrefab, from 0 to 13; BuildSectionUI
    /// derives the down sprite from it.
    /// </summary>
    int[] typeUpName;
    /// <summary>
    /// Per test, the ratio as "a/b" text; BuildSectionUI and StartAnimation split it on '/' and
    /// parse both halves.
    /// </summary>
    string[] decimalNum;

    int m_currentTest;
    /// <summary>
    /// Result of the current test, set by StartAnimation and RedoCurrentTest and read by Finish.
    /// </summary>
    bool m_currentTestIsCorrect = false;
    /// <summary>
    /// True while feedback plays; MouseActions and RedoCurrentTest return at once while it is set,
    /// and only BuildSectionUI clears it.
    /// </summary>
    bool m_duringAnimation;

    /// <summary>
    /// Difficulty read from GameController at initialization; 0 selects counting with option rows,
    /// any other value selects the grid and keyboard layout.
    /// </summary>
    int m_currentLevel;

    /// <summary>
    /// Object the pointer last entered; MouseExit clears it, so on a tablet at levels other than 0
    /// a release counts as a click only on the object that was pressed.
    /// </summary>
    GameObject m_obj;

    #endregion

    #region Asset bundles

    /// <summary>
    /// Templates loaded by LoadAssetBundle; BuildSectionUI looks up SpritePrefab children by sprite
    /// type number and uses their "Sprite" and "Enter" children.
    /// </summary>
    GameObject WoodBgPrefab;
    GameObject OptionsPrefab;
    GameObject SpritePrefab;
    GameObject Lv2Prefab;

    GameObject m_iOSConfirmButton;
    /// <summary>
    /// Level 0 tablet selection: the option last entered or pressed, committed when the confirm
    /// button is pressed.
    /// </summary>
    GameObject m_confirmedResult;

    /// <summary>
    /// Lines drawn by drawBundleLines; each call removes the previous set and DestroyLines removes
    /// the new set one second later.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    VectorLine line;
    /// <summary>
    /// Set once the VectorCanvas has been switched to world space; DestroyLines clears it again.
    /// </summary>
    bool draw;
    /// <summary>
    /// Endpoint buffer refilled just before each VectorLine is constructed.
    /// </summary>
    Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero};

    #endregion

    #region Methods - Unity
    /// <summary>
    /// Order matters: prefabs must be loaded and the per-test arrays filled before BuildSectionUI
    /// indexes them with m_currentTest.
    /// </summary>
    void Start () {
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update () {

    }

    #endregion

    #region Methods - initialization

    /// <summary>
    /// Each lookup yields null through the as cast when the asset is missing or is not a
    /// GameObject.
    /// </summary>
    protected override void LoadAssetBundle() {
        WoodBgPrefab = p_assetBundle.LoadAsset("section1_WoodBg") as GameObject;
        OptionsPrefab = p_assetBundle.LoadAsset("section1_Options") as GameObject;
        SpritePrefab = p_assetBundle.LoadAsset("section1_Sprite") as GameObject;
        Lv2Prefab = p_assetBundle.LoadAsset("Section1_Lv2") as GameObject;
    }

    /// <summary>
    /// Draws the data for all seven tests at once, so a redo rebuilds exactly the same ratio and
    /// sprite types for that test.
    /// </summary>
    protected override void InitGameVariables() {

        m_currentLevel = GameController.Instance.currentLevel;

        typeUpNum = new int[max_m_currentTest];
        typeUpName = new int[max_m_currentTest];
        decimalNum = new string[max_m_currentTest];
        max_num = new int[max_m_currentTest];
        for (int i = 0; i < max_m_currentTest; i++) {

            // Unity's integer Random.Range excludes its upper bound, so this gives 0 to 13.
            typeUpName[i] =  UnityEngine.Random.Range(0,14);
                
            if (m_currentLevel == 0) {
                // Level 0: each term is 1 to 10 and is used directly as a sprite count.
                decimalNum[i] = UnityEngine.Random.Range(1,11).ToString() + "/" + UnityEngine.Random.Range(1,11).ToString();
            } else {
                // Other levels: terms from 1 to 9; a first draw of 2/4 or 4/2 is replaced by 1/2
                // or 2/1.
                int num1 = UnityEngine.Random.Range(1,10);
                int num2 = UnityEngine.Random.Range(1,10);
                if (num1 == 2 && num2 == 4) {
                    num1 = 1;
                    num2 = 2;
                } else if (num1 == 4 && num2 == 2) {
                    num1 = 2;
                    num2 = 1;
                }
                // Redraws num2 from 1 to 5 while it equals num1, for at most 100 passes; if the
                // hundredth pass is reached, num2 becomes num1 + 1 when num1 is below 5 and num1 -
                // 1 otherwise, so the terms differ when the loop ends. Example: 7/7 redrawn to 7/3
                // breaks on the next pass.
                for (int k = 0; k < 100; k++) {
                    if (num2 == num1) {
                        num2 = UnityEngine.Random.Range(1,6);
                    } else {
                        break;
                    }
                    if (k == 99) {
                        if (num1 < 5) {
                            num2 = num1 + 1;
                        } else {
                            num2 = num1 - 1;
                        }
                    }
                }
                decimalNum[i] = num1.ToString() + "/" + num2.ToString();
                // Keeps the last j from 1 to 4 with both products below 10. Example: 3/2 gives 3,2
                // then 6,4 then 9,6, and 12 stops the loop, so max_num is 3.
                for (int j = 1; j <= 4; j++) {
                    if (num1 * j < 10 && num2 * j < 10) {
                        max_num[i] = j;
                    } else {
                        break;
                    }
                }

                // Exclusive upper bound: with max_num 3 the multiplier is 1 or 2, so 3/2 shows 3
                // and 2 or 6 and 4 sprites.
                typeUpNum[i] = UnityEngine.Random.Range(1,max_num[i]);
            }
        }
    }

    private void InitAllfont() {

    }

    #endregion

    #region Methods - iOS Confirm Button

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
    }

    #endregion

    #region Methods - Section UI

    /// <summary>
    /// Builds the board for m_currentTest from the per-test arrays; at level 0 it fills the two
    /// option rows and scatters the sprites, otherwise it lays out two grids, the ratio slots and
    /// the keyboard under parentGo.
    /// </summary>
    protected override void BuildSectionUI() {
        p_player.transform.position = new Vector3(-9, -4.05f, 0);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg");
        // Reopens input for the new board; clickNum restarts the two-click count.
        m_duringAnimation = false;
        clickNum = 0;

        // Sprite types come in pairs: an even type pairs with the next odd one and an odd type
        // with the previous even one, so 6 gives 6 and 7, and 7 gives 7 and 6.
        int upType = typeUpName[m_currentTest];
        int downType = 0;
        if (upType % 2 == 0) {
            downType = upType + 1;
        } else {
            downType = upType - 1;
        }

        // Level 0 shows the ratio terms as counts; other levels scale both by the test's
        // multiplier, so 3/2 with multiplier 2 gives 6 up and 4 down sprites.
        string[] decimalNumber = decimalNum[m_currentTest].Split('/');
        int upCount = 0;
        int downCount = 0;
        if (m_currentLevel == 0) {
            upCount = int.Parse(decimalNumber[0]);
            downCount = int.Parse(decimalNumber[1]);
        } else {
            upCount = int.Parse(decimalNumber[0]) * typeUpNum[m_currentTest];
            downCount = int.Parse(decimalNumber[1]) * typeUpNum[m_currentTest];
        }

        // Templates are found by their numeric child names; typeUpName and the pairing keep both
        // names between 0 and 13.
        Transform upSprite = SpritePrefab.transform.Find(upType.ToString());
        Transform downSprite = SpritePrefab.transform.Find(downType.ToString());

        if (m_currentLevel == 0) {
            woodBgGo = Instantiate(WoodBgPrefab);
            optionsGo = Instantiate(OptionsPrefab);
            optionsGo.transform.position = new Vector3(optionsGo.transform.position.x, -3.4f, 0);

            // Each of the ten option slots in a row takes the up template's image and scale, a 2D
            // collider, which Unity's mouse callbacks need, and an OnMouseAction component.
            for (int i = 0; i < 10; i++) {
                Transform option = optionsGo.transform.Find("Up/" + i.ToString());
                option.GetComponent<SpriteRenderer>().sprite = upSprite.GetComponent<SpriteRenderer>().sprite;
                option.localScale = upSprite.localScale;
                option.gameObject.AddComponent<BoxCollider2D>();
                option.gameObject.AddComponent<OnMouseAction>();
                // The option's Enter child takes the template's Sprite image and its Sprite child
                // takes the template's Enter image; MouseEnter shows Enter as the hover mark and
                // StartAnimation shows Sprite on a correct answer.
                option.Find("Enter").GetComponent<SpriteRenderer>().sprite = upSprite.Find("Sprite").GetComponent<SpriteRenderer>().sprite;
                option.Find("Sprite").GetComponent<SpriteRenderer>().sprite = upSprite.Find("Enter").GetComponent<SpriteRenderer>().sprite;
            }
            for (int i = 0; i < 10; i++) {
                Transform option = optionsGo.transform.Find("Down/" + i.ToString());
                option.GetComponent<SpriteRenderer>().sprite = downSprite.GetComponent<SpriteRenderer>().sprite;
                option.localScale = downSprite.localScale;
                option.gameObject.AddComponent<BoxCollider2D>();
                option.gameObject.AddComponent<OnMouseAction>();
                option.Find("Enter").GetComponent<SpriteRenderer>().sprite = downSprite.Find("Sprite").GetComponent<SpriteRenderer>().sprite;
                option.Find("Sprite").GetComponent<SpriteRenderer>().sprite = downSprite.Find("Enter").GetComponent<SpriteRenderer>().sprite;
            }

            // One loose copy per counted item, parented to the wood background and recorded in
            // both its per-type list and allGoList.
            for (int i = 0; i < upCount; i++) {
                GameObject item = Instantiate(upSprite.Find("Sprite").gameObject);
                item.transform.parent = woodBgGo.transform;
                item.transform.localScale = upSprite.localScale;
                upGoList.Add(item);
                allGoList.Add(item);
            }
            for (int i = 0; i < downCount; i++) {
                GameObject item = Instantiate(downSprite.Find("Sprite").gameObject);
                item.transform.parent = woodBgGo.transform;
                item.transform.localScale = downSprite.localScale;
                downGoList.Add(item);
                allGoList.Add(item);
            }

            // Places every scattered item at a random non-overlapping point with x from -1.3 to
            // 5.3 and y between -1.8 and 4.
            RandomTarget(allGoList, new Vector2(-1.3f, 5.3f), new Vector2(4, -1.8f));
        } else {
            // parentGo groups the whole grid board so a single tween can slide it away at the end;
            // barBgGo stays outside it.
            parentGo = new GameObject("Parent");

            woodBgGo = Instantiate(Lv2Prefab.transform.Find("WoodBg").gameObject);
            woodBgGo.transform.position = Vector3.zero;
            woodBgGo.transform.parent = parentGo.transform;

            barBgGo = Instantiate(Lv2Prefab.transform.Find("BarBg").gameObject);
            barBgGo.transform.position = new Vector3(0, 5.613f, 0);

            ratioNumGo = Instantiate(Lv2Prefab.transform.Find("NumRatio").gameObject);
            ratioNumGo.transform.position = new Vector3(0, -3.5f, 0);
            ratioNumGo.transform.parent = parentGo.transform;

            keyboardGo = Instantiate(Lv2Prefab.transform.Find("Keyboard").gameObject);
            // clickNum is 0 here, so the keyboard starts 3.2 units right of ratio slot "0".
            Transform currentNum = ratioNumGo.transform.Find(clickNum.ToString());
            keyboardGo.transform.position = new Vector3(currentNum.position.x + 3.2f, currentNum.position.y, 0);
            keyboardGo.transform.parent = parentGo.transform;

            ratioGo = Instantiate(Lv2Prefab.transform.Find("Ratio").gameObject);
            ratioGo.transform.position = new Vector3(0, 1.2f, 0);
            ratioGo.transform.parent = parentGo.transform;

            // rows is the largest of 1 to 4 that divides both counts. Example: 6 and 4 pass for 1
            // and 2 and fail for 3 and 4, so rows is 2.
            int rows = 0;
            for (int i = 1; i <= 4; i++) {
                if (upCount % i == 0 && downCount % i == 0) {
                    rows = i;
                }
            }

            //Left
            GameObject leftGo = new GameObject("Left");
            leftGo.transform.parent = parentGo.transform;
            float centerY = 1.2f;
            float centerX = -2.6f;
            leftGo.transform.position = new Vector3(centerX, centerY, 0);
            // Cell pitch is the sprite's rendered size plus 0.3 units of spacing.
            float cellWidth = upSprite.GetComponent<SpriteRenderer>().bounds.size.x + 0.3f;
            float cellHeight = upSprite.GetComponent<SpriteRenderer>().bounds.size.y + 0.3f;

            // A shared divisor of 1 would put everything on one row, so the grid uses two rows
            // unless there is a single item.
            int leftRows = rows;
            if (rows == 1) {
                leftRows = (upCount == 1) ? 1 : 2;
            }
            // Integer division; 6 items on 2 rows give 3 columns.
            int columns = upCount / leftRows;
            for (int i = 0; i < upCount; i++) {
                // Fills row by row, centred on (centerX, centerY). Example: 6 items in 3 columns
                // and 2 rows, i = 4 sits in column 1 and row 1, so posX = -2.6 - 1*w + w = -2.6
                // and posY = 1.2 + 0.5*h - h = 1.2 - 0.5*h.
                float posX = centerX - (columns / 2f - 0.5f) * cellWidth + i % columns * cellWidth;
                float posY = centerY + (leftRows / 2f - 0.5f) * cellHeight - i / columns * cellHeight;
                GameObject item = Instantiate(upSprite.Find("Sprite").gameObject);
                // Names run from 1 to n in fill order; StartAnimation finds items by them, using
                // "Left/1" for the sprite size and consecutive runs of names for each group.
                item.name = (i + 1).ToString();
                item.transform.localScale = upSprite.localScale;
                item.transform.position = new Vector3(posX, posY, 0);
                item.transform.parent = leftGo.transform;
            }

            //Right
            GameObject rightGo = new GameObject("Right");
            rightGo.transform.parent = parentGo.transform;
            centerY = 1.2f;
            centerX = 2.6f;
            rightGo.transform.position = new Vector3(centerX, centerY, 0);
            cellWidth = downSprite.GetComponent<SpriteRenderer>().bounds.size.x + 0.3f;
            cellHeight = downSprite.GetComponent<SpriteRenderer>().bounds.size.y + 0.3f;

            // The right grid repeats the same layout for the down sprites around x = 2.6, using
            // the down sprite's size and the same rows.
            int rightRows = rows;
            if (rows == 1) {
                rightRows = (downCount == 1) ? 1 : 2;
            }
            columns = downCount / rightRows;
            for (int i = 0; i < downCount; i++) {
                float posX = centerX - (columns / 2f - 0.5f) * cellWidth + i % columns * cellWidth;
                float posY = centerY + (rightRows / 2f - 0.5f) * cellHeight - i / columns * cellHeight;
                GameObject item = Instantiate(downSprite.Find("Sprite").gameObject);
                item.name = (i + 1).ToString();
                item.transform.localScale = downSprite.localScale;
                item.transform.position = new Vector3(posX, posY, 0);
                item.transform.parent = rightGo.transform;
            }
        }
    }

    #endregion

    #region Methods - Mouse actions
    /// <summary>
    /// Entry point for pointer events; eventString is compared below against "enter", "down", "up"
    /// and "exit".
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {
        // Drops all input while feedback plays, before the base class sees it.
        if (m_duringAnimation) {
            return;
        }
        base.MouseActions(sender, eventString);

        // Checked only after the base class has handled the event.
        if(p_blocked) {
            return;
        }        
        // Redo rebuilds the current test from the same data; the event then continues to the
        // checks below.
        if (sender == p_redo && eventString == "down") {  //If redo, then re-do the test anyway
            RedoCurrentTest();
        }

        // Other status-bar buttons take no part in the exercise.
        if (sender.transform.parent == p_statusBar.transform) return;

        // Tablets use press and release in place of hover and click.
        if(ResourceManager.Instance.isTablet) {
            iOSMouseActions(sender,eventString);
            return;
        }
            
        // On desktop any event other than enter or down, including up, is treated as an exit.
        if(eventString == "enter") {
            MouseEnter(sender);
        }
        else if(eventString == "down") {
            MouseDown(sender);
        } else {
            MouseExit(sender);
        }
    }

    /// <summary>
    /// Tablet input. Level 0 uses a select-then-confirm flow; other levels treat a press as hover
    /// and a release on the same object as the click.
    /// </summary>
    private void iOSMouseActions(GameObject sender,string eventString) {
        if (m_currentLevel == 0) {
            // Entering an option moves the highlight from the previous choice to it, remembers it
            // and turns on the confirm button.
            if (sender != p_iOSConfirmButton) { 
                if (eventString == "enter") { //when clicking on a new button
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

            // Pressing confirm commits the remembered option as if it had been clicked, then hides
            // the button.
            if (sender == p_iOSConfirmButton && eventString == "down") { //if iOSConfirm is pressed
                MouseDown(m_confirmedResult);
                ChangeiOSConfirmButton(false);
            }
        } else {
            // A press highlights the object and records it in m_obj through MouseEnter.
            if (eventString == "down") { 
                MouseEnter(sender);
            }
            // A release counts only if m_obj still holds this object, that is, no exit has
            // happened since the press.
            if (eventString == "up") { 
                if (m_obj == sender) {
                    MouseDown(sender);
                    MouseExit(sender);
                }
            }

            if (eventString == "exit") {  
                if (m_obj == sender) {
                    MouseExit(sender);
                }
            }
        }

    }

    /// <summary>
    /// Handles a committed click. At level 0 it records the chosen count for the option's row and
    /// locks that row; at other levels it writes a key's digit into the next ratio slot. Both paths
    /// count toward the two clicks that start StartAnimation.
    /// </summary>
    private void MouseDown(GameObject sender) {
        // Counted before the sender is checked, so every call that reaches here adds to the
        // two-click total.
        clickNum ++;

        if (m_currentLevel == 0) {
            // Options are children of the "Up" or "Down" row objects under optionsGo.
            if (sender.transform.parent.parent == optionsGo.transform) {
                if (sender.transform.parent == optionsGo.transform.Find("Up")) {
                    // Option names are 0-based indices, so clicking "Up/3" records a count of 4.
                    clickUpNum = int.Parse(sender.name) + 1;
                } else {
                    clickDownNum = int.Parse(sender.name) + 1;
                }
                // Disables the colliders of all ten options in this row so the row can be answered
                // only once.
                for (int i = 0; i < 10; i++) {
                    sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
                }
                // Hides the options after the chosen one; clicking "Up/3" hides Up/4 to Up/9.
                for (int j = int.Parse(sender.name) + 1; j < 10;j++) {
                    sender.transform.parent.Find(j.ToString()).gameObject.SetActive(false);
                }
            }
        } else {
            // The key's name is the text written; slot (clickNum - 1) is "0" for the first key and
            // "1" for the second.
            if (sender.transform.parent == keyboardGo.transform) {
                ratioNumGo.transform.Find((clickNum - 1).ToString() + "/" + "Num").GetComponent<TextMesh>().text = sender.name;
                // After the first key the keyboard moves to slot "1"'s height and that slot's
                // border and background children are swapped; after the second key the keyboard is
                // hidden.
                if (clickNum == 1) {
                    keyboardGo.transform.position = new Vector3 (keyboardGo.transform.position.x,ratioNumGo.transform.Find(clickNum.ToString()).position.y, 0);
                    ratioNumGo.transform.Find(clickNum.ToString() + "/" + "FillBorder").gameObject.SetActive(true);
                    ratioNumGo.transform.Find(clickNum.ToString() + "/" + "FullBorder").gameObject.SetActive(false);

                    ratioNumGo.transform.Find(clickNum.ToString() + "/" + "White").gameObject.SetActive(true);
                    ratioNumGo.transform.Find(clickNum.ToString() + "/" + "Gray").gameObject.SetActive(false);
                } else {
                    keyboardGo.SetActive(false);
                }
            }
        }

        // Two clicks end a test at either level: one per option row, or one per ratio slot.
        if(clickNum == 2) {
            StartCoroutine(StartAnimation());
        }
    }
    /// <summary>
    /// Clears m_obj and, for keyboard keys, restores the white tint that MouseEnter replaced.
    /// </summary>
    private void MouseExit(GameObject sender) {
        m_obj = null;
        // keyboardGo is not created at level 0, so the check guards the parent comparison.
        if(keyboardGo && sender.transform.parent == keyboardGo.transform) {
            sender.GetComponent<SpriteRenderer>().color = Vector4.one;
        }
    }
    /// <summary>
    /// Shows the hover state. At level 0 it lights the Enter marks from the row's first option up
    /// to the hovered one, so the length of the lit run previews the count; at other levels it
    /// tints a keyboard key.
    /// </summary>
    private void MouseEnter(GameObject sender) {
        m_obj = sender;
        if (m_currentLevel == 0) {
            if (sender.transform.parent.parent == optionsGo.transform) {
                // Before any click both rows are cleared; after the first click only the hovered
                // row is, so the row already answered keeps its marks.
                if (clickNum == 0) {
                    for (int i = 0; i < 10; i++) {
                        optionsGo.transform.Find("Up/" + i.ToString() +"/" + "Enter").gameObject.SetActive(false);
                    }
                    for (int i = 0; i < 10; i++) {
                        optionsGo.transform.Find("Down/" + i.ToString() +"/" + "Enter").gameObject.SetActive(false);
                    }
                } else {
                    for (int i = 0; i < 10; i++) {
                        sender.transform.parent.Find(i.ToString() +"/" + "Enter").gameObject.SetActive(false);
                    }
                }

                // Hovering "Down/2" lights Down/0, Down/1 and Down/2, a count of 3.
                for (int j = 0; j < int.Parse(sender.name) + 1; j ++) {
                    sender.transform.parent.Find(j.ToString() + "/" + "Enter").gameObject.SetActive(true);
                }
            }
        } else {
            if (sender.transform.parent == keyboardGo.transform) {
                sender.GetComponent<SpriteRenderer>().color = new Vector4(243/255f, 213/255f, 153/255f, 1);
            }
        }
    }

    #endregion

    #region Methods - Animation
    /// <summary>
    /// Draws one VectorLine from a point 0.4 below go to each object in array, after removing the
    /// previous lines, and starts DestroyLines to remove them one second later.
    /// </summary>
    void drawBundleLines (List<GameObject> array, GameObject go) {
        for (int i = 0; i < ListLines.Count; i++) {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i = 0; i < array.Count; i++) {
            linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y - 0.4f);

            linePoints[1] = new Vector2(array[i].transform.position.x,array[i].transform.position.y);
            line = new VectorLine ("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(47/255f, 227/255f, 1, 1));
            line.Draw();   
            ListLines.Add(line);
        }

        // The Vectrosity canvas is switched to world space with sorting order 2 only while draw is
        // false, so repeated calls within the same second skip this.
        if (GameObject.Find("VectorCanvas") && !draw) {
            draw = true;
            GameObject temp = GameObject.Find("VectorCanvas");
            temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            temp.GetComponent<Canvas>().sortingOrder = 2;
        }

        StartCoroutine(DestroyLines());
    }

    /// <summary>
    /// Sets m_duringAnimation, waits one second, then clears draw and destroys the lines.
    /// </summary>
    private IEnumerator DestroyLines() {
        m_duringAnimation = true;
        yield return new WaitForSeconds(1f);
        draw = false;        
        VectorLine.Destroy(ListLines);
    }

    /// <summary>
    /// Judges the finished answer, plays the feedback and calls Finish. m_duringAnimation stays set
    /// for the whole run and is cleared only when BuildSectionUI builds the next board.
    /// </summary>
    private IEnumerator StartAnimation() {

        m_duringAnimation = true;
        if (m_currentLevel == 0) {
            // Correct only if both chosen counts equal the number of scattered items of each type.
            if (clickUpNum == upGoList.Count && clickDownNum == downGoList.Count) {
                m_currentTestIsCorrect = true;
                // Reveals the Sprite child on each chosen option and slides the options right by
                // (10 - count) * 0.45 units; a count of 4 moves them 2.7 units.
                for (int i = 0; i < clickUpNum; i++) {
                    optionsGo.transform.Find("Up/" + i.ToString() +"/" + "Sprite").gameObject.SetActive(true);
                    iTween.MoveTo(optionsGo.transform.Find("Up/"+i.ToString()).gameObject, iTween.Hash("x", optionsGo.transform.Find("Up/"+i.ToString()).position.x + (10-clickUpNum)*0.45f,"easeType","Linear","time",0.5f));
                }
                for (int i = 0; i < clickDownNum; i++) {
                    optionsGo.transform.Find("Down/" + i.ToString() +"/" + "Sprite").gameObject.SetActive(true);
                    iTween.MoveTo(optionsGo.transform.Find("Down/"+i.ToString()).gameObject, iTween.Hash("x",optionsGo.transform.Find("Down/"+i.ToString()).position.x + (10-clickDownNum)*0.45f,"easeType","Linear","time",0.5f));
                }
                // The Line object is stretched to span the longer row, with a target x scale of
                // count * 0.9 / its current width * 2.1; it is left alone when that row uses all
                // ten options.
                if (clickUpNum >= clickDownNum) {
                    if (clickUpNum != 10) {
                        iTween.ScaleTo(optionsGo.transform.Find("Line").gameObject, iTween.Hash("x",clickUpNum * 0.9f/ optionsGo.transform.Find("Line").GetComponent<Renderer>().bounds.size.x * 2.1f,"easeType","Linear","time",0.5f));
                    }
                } else {
                    if (clickDownNum != 10) {
                        iTween.ScaleTo(optionsGo.transform.Find("Line").gameObject, iTween.Hash("x",clickDownNum * 0.9f/ optionsGo.transform.Find("Line").GetComponent<Renderer>().bounds.size.x * 2.1f,"easeType","Linear","time",0.5f));
                    }
                }
                yield return new WaitForSeconds(0.5f);
            } else {
                m_currentTestIsCorrect = false;
            }

            if (m_currentTestIsCorrect) {
                // On this path clickUpNum equals upGoList.Count, so the quotient is 1 and the loop
                // runs once with i = 0.
                for (int i = 0; i < upGoList.Count / clickUpNum; i ++) {
                    optionsGo.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                    yield return new WaitForSeconds(0.2f);
                    // A copy of the option rows becomes the container that the matching scattered
                    // items are gathered into.
                    GameObject tempGo = Instantiate(optionsGo);
                    tempGo.transform.parent = woodBgGo.transform;

                    for (int j = 0;j < clickUpNum; j++) {
                        // Items i*count to i*count + count - 1 are moved under the copy and
                        // tweened onto the positions of the matching option slots.
                        upGoList[i*clickUpNum+j].transform.parent = tempGo.transform;
                        if (m_currentLevel == 0) {
                            iTween.MoveTo(upGoList[i*clickUpNum+j] , iTween.Hash("position", optionsGo.transform.Find("Up/"+(i*clickUpNum+j)).position,"easeType","Linear","time",0.5f));
                        }
                    }
                    for (int j = 0;j < clickDownNum; j++) {
                        downGoList[i*clickDownNum+j].transform.parent = tempGo.transform;   
                        if (m_currentLevel == 0) {
                            iTween.MoveTo(downGoList[i*clickDownNum+j] , iTween.Hash("position", optionsGo.transform.Find("Down/"+(i*clickDownNum+j)).position,"easeType","Linear","time",0.5f));
                        }

                    }

                    yield return new WaitForSeconds(0.5f);

                    // On the last pass the Line is hidden, otherwise it is dimmed to half alpha.
                    if (i == (upGoList.Count / clickUpNum - 1)) {
                        optionsGo.transform.Find("Line").gameObject.SetActive(false);
                    } else {
                        optionsGo.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);

                    }

                    // A SmallPaper target is created hidden; with fewer than four groups it sits
                    // at y = 3 - 3*i, otherwise at half scale in columns of three starting at x =
                    // -5.9.
                    GameObject tempGo1 = Instantiate(SpritePrefab.transform.Find("SmallPaper").gameObject);
                    if (upGoList.Count / clickUpNum < 4) {
                        tempGo1.transform.position = new Vector3(tempGo1.transform.position.x,3-3*i,0);
                    } else {
                        tempGo1.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
                        tempGo1.transform.position = new Vector3(-5.9f + i/3 * 1.8f ,2.5f - 2.5f* (i % 3),0);
                    }
                    tempGo1.transform.parent = woodBgGo.transform;
                    tempGo1.SetActive(false);
                    yield return new WaitForSeconds(0.5f);
                    // The gathered copy flies to the paper's position while the scale tween below
                    // shrinks it.
                    iTween.MoveTo(tempGo, iTween.Hash("x", tempGo1.transform.position.x,"y",tempGo1.transform.position.y,"easeType","Linear","time",0.5f));

                    // Scales the group so the longer row fits on the paper: paper width / count *
                    // 0.9 * 0.8, at most 1. Example: a paper 4 units wide and a longer row of 5
                    // give 4 / 5 * 0.72 = 0.576.
                    float scaleNum;
                    if (clickUpNum >= clickDownNum) {
                        scaleNum = tempGo1.GetComponent<Renderer>().bounds.size.x / clickUpNum * 0.9f * 0.8f;
                    } else {
                        scaleNum = tempGo1.GetComponent<Renderer>().bounds.size.x / clickDownNum * 0.9f * 0.8f;
                    }

                    if (scaleNum > 1) {
                        scaleNum = 1;
                    }

                    iTween.ScaleTo(tempGo,iTween.Hash("x",scaleNum,"y",scaleNum,"easeType","Linear","time",0.5f));

                    if (i == (upGoList.Count / clickUpNum - 1)) {
                        // On the last group the original option rows shrink to nothing.
                        iTween.ScaleTo(optionsGo,iTween.Hash("x",0,"y",0,"easeType","Linear","time",0.5f));
                    }
                    yield return new WaitForSeconds(0.5f);

                    tempGo1.SetActive(true);
                }
            } else if (!m_currentTestIsCorrect) {
                // Wrong answer: the chosen options blink red, white and red in 0.2-second steps,
                // with their hover marks hidden and their sorting order raised to 7.
                for (int i = 0; i < clickUpNum; i ++) {
                    optionsGo.transform.Find("Up/" + i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1, 30/255f, 30/255f, 200/255f);
                    optionsGo.transform.Find("Up/" + i.ToString() + "/" + "Enter").gameObject.SetActive(false);
                    optionsGo.transform.Find("Up/" + i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 7;
                }
                for (int i = 0; i < clickDownNum; i ++) {
                    optionsGo.transform.Find("Down/" + i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1, 30/255f, 30/255f, 200/255f);
                    optionsGo.transform.Find("Down/" + i.ToString() + "/" + "Enter").gameObject.SetActive(false);
                    optionsGo.transform.Find("Down/" + i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 7;
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = 0; i < clickUpNum; i ++) {
                    optionsGo.transform.Find("Up/" + i.ToString()).GetComponent<SpriteRenderer>().color = Color.white;
                }
                for (int i = 0; i < clickDownNum; i ++) {
                    optionsGo.transform.Find("Down/" + i.ToString()).GetComponent<SpriteRenderer>().color = Color.white;
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = 0; i < clickUpNum; i ++) {
                    optionsGo.transform.Find("Up/" + i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1, 30/255f, 30/255f, 200/255f);
                }
                for (int i = 0; i < clickDownNum; i ++) {
                    optionsGo.transform.Find("Down/" + i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1, 30/255f, 30/255f, 200/255f);
                }
            }
            // A correct answer moves, rotates and scales the Paper_LeftUp and Paper_RightUp
            // children in four 0.25-second steps, then destroys them; either way Finish reports
            // the result.
            yield return new WaitForSeconds(0.5f);
            if (m_currentTestIsCorrect) {
                woodBgGo.transform.Find("Paper_LeftUp").gameObject.SetActive(true);
                iTween.MoveTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x",1.5f, "y",3.44f, "easeType","Linear","time",0.25f));
                iTween.RotateTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("z",-60, "easeType","Linear","time",0.25f));
                iTween.ScaleTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x",2, "y",9f, "easeType","Linear","time",0.25f));
                yield return new WaitForSeconds(0.25f);


                iTween.ScaleTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("x",2f, "y",1.5f, "easeType","Linear","time",0.25f));
                iTween.MoveTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("x",5.21f, "y",-1.06f, "easeType","Linear","time",0.25f));
                iTween.RotateTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("z",20, "easeType","Linear","time",0.25f));

                iTween.MoveTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x",3.45f, "y",-0.21f, "easeType","Linear","time",0.25f));
                iTween.RotateTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("z",-70, "easeType","Linear","time",0.25f));
                iTween.ScaleTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x",4, "y",12, "easeType","Linear","time",0.25f));
                yield return new WaitForSeconds(0.25f);

                iTween.ScaleTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("x",5f, "y",4.3f, "easeType","Linear","time",0.25f));
                iTween.MoveTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("x",4.51f, "y",-6.16f, "easeType","Linear","time",0.25f));
                iTween.RotateTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("z",25, "easeType","Linear","time",0.25f));

                iTween.MoveTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x",5.87f, "y",-3.27f, "easeType","Linear","time",0.25f));
                iTween.RotateTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("z",-65, "easeType","Linear","time",0.25f));
                iTween.ScaleTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x",8, "y",15, "easeType","Linear","time",0.25f));
                yield return new WaitForSeconds(0.25f);

                iTween.MoveTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x",5.82f, "y",-5.12f, "easeType","Linear","time",0.25f));
                iTween.MoveTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("x",4.5f, "y",-8.03f, "easeType","Linear","time",0.25f));
                yield return new WaitForSeconds(0.25f);

                Destroy(woodBgGo.transform.Find("Paper_LeftUp").gameObject);
                Destroy(woodBgGo.transform.Find("Paper_RightUp").gameObject);

                Finish();
            } else {
                Finish();

            }
        } else {

            // Grid levels: recomputes the board's totals the way BuildSectionUI did; both branches
            // of the level check give the same products.
            string[] decimalNumber = decimalNum[m_currentTest].Split('/');
            int upTypeNum = 0;
            int downTypeNum = 0;
            if (m_currentLevel == 0) {
                upTypeNum = int.Parse(decimalNumber[0]) * typeUpNum[m_currentTest];
                downTypeNum = int.Parse(decimalNumber[1]) * typeUpNum[m_currentTest];
            } else {
                upTypeNum = int.Parse(decimalNumber[0]) * typeUpNum[m_currentTest];
                downTypeNum = int.Parse(decimalNumber[1]) * typeUpNum[m_currentTest];
            }
            int max_h = 0;

            // max_h is the largest of 1 to 4 dividing both totals, the same value as rows in
            // BuildSectionUI.
            for (int i = 1; i <= 4; i++) {
                if (upTypeNum % i == 0 && downTypeNum % i == 0) {
                    max_h = i;
                }
            }

            // The typed digits are read back from the two ratio slots as integers.
            bool isFalse = false;
            int u_n = int.Parse(ratioNumGo.transform.Find("0" + "/" + "Num").GetComponent<TextMesh>().text);
            int d_n = int.Parse(ratioNumGo.transform.Find("1" + "/" + "Num").GetComponent<TextMesh>().text);

            // With a shared divisor the entry is accepted when it equals the totals or the totals
            // divided by max_h. Example: totals 6 and 4 give max_h 2, so 6:4 and 3:2 pass and 2:1
            // fails.
            if (max_h != 1) {
                if (upTypeNum != u_n || downTypeNum != d_n) {
                    if (!(upTypeNum / max_h == u_n && downTypeNum / max_h == d_n)) {
                        isFalse = true;
                        // Totals 4 and 8 give max_h 4 and a reduced form of 1:2, so 2:4 would fail
                        // the rule above; this case accepts 2:4, and 4:2 for the mirrored totals.
                        if ((upTypeNum == 4 && downTypeNum == 8 && u_n == 2 && d_n == 4) || (upTypeNum == 8 && downTypeNum == 4 && u_n == 4 && d_n == 2)) {
                            isFalse = false;
                        }
                    }
                }
            }

            // When max_h is 1 the only right answer is the totals themselves; in that case, or
            // after a failed entry, each side gets a single frame and the totals are shown as the
            // expected terms.
            if (max_h == 1 || isFalse) {
                //Left
                float max_x = -8;
                // Bounds start inverted so the first child within x -8..8 and y -6..6 replaces
                // them; they end as the extreme item centres.
                float max_y = -6;
                float min_x = 8;
                float min_y = 6;
                foreach(Transform child in parentGo.transform.Find("Left")){
                    if (child.position.x > max_x) {
                        max_x = child.position.x;
                    }
                    if (child.position.x < min_x) {
                        min_x = child.position.x;
                    }
                    if (child.position.y > max_y) {
                        max_y = child.position.y;
                    }
                    if (child.position.y < min_y) {
                        min_y = child.position.y;
                    }
                }
                float d = 0.3f;
                // Frame size is the span of the item centres plus one sprite size, taken from
                // "Left/1" for every item, plus the 0.3 margin d.
                float max_length = max_x - min_x + parentGo.transform.Find("Left/1").GetComponent<SpriteRenderer>().bounds.size.x + d;
                float max_hight = max_y - min_y + parentGo.transform.Find("Left/1").GetComponent<SpriteRenderer>().bounds.size.y + d;

                // A fresh frame per side; InitFrameGo sizes and places its edges around the bounds
                // just found.
                GameObject frameGo = Instantiate(Lv2Prefab.transform.Find("Frame").gameObject);
                frameGo.transform.position = parentGo.transform.Find("Left").position;
                frameGo.transform.parent = parentGo.transform;
                InitFrameGo(frameGo,max_length,max_hight,max_x,max_y,min_x,min_y,d,"Left");

                // A copy of slot 0's number shows the expected left term, centred 0.5 units under
                // the frame's bottom edge.
                GameObject left_num = Instantiate(ratioNumGo.transform.Find("0" + "/" + "Num").gameObject);
                left_num.GetComponent<TextMesh>().text = upTypeNum.ToString();
                left_num.transform.parent = parentGo.transform;
                left_num.transform.position = new Vector3((max_x + min_x) / 2,frameGo.transform.Find("D").position.y - 0.5f,0);
                left_num.GetComponent<TextMesh>().color = new Vector4(139/255f, 103/255f, 31/255f,1);


                max_x = -8;
                max_y = -6;
                min_x = 8;
                min_y = 6;
                foreach(Transform child in parentGo.transform.Find("Right")){
                    if (child.position.x > max_x) {
                        max_x = child.position.x;
                    }
                    if (child.position.x < min_x) {
                        min_x = child.position.x;
                    }
                    if (child.position.y > max_y) {
                        max_y = child.position.y;
                    }
                    if (child.position.y < min_y) {
                        min_y = child.position.y;
                    }
                }
                d = 0.3f;
                max_length = max_x - min_x + parentGo.transform.Find("Right/1").GetComponent<SpriteRenderer>().bounds.size.x + d;
                max_hight = max_y - min_y + parentGo.transform.Find("Right/1").GetComponent<SpriteRenderer>().bounds.size.y + d;

                frameGo = Instantiate(Lv2Prefab.transform.Find("Frame").gameObject);                       
                frameGo.transform.position = parentGo.transform.Find("Right").position;
                frameGo.transform.parent = parentGo.transform;
                InitFrameGo(frameGo,max_length,max_hight,max_x,max_y,min_x,min_y,d,"Right");

                GameObject right_num = Instantiate(ratioNumGo.transform.Find("1" + "/" + "Num").gameObject);
                right_num.GetComponent<TextMesh>().text = downTypeNum.ToString();
                right_num.transform.parent = parentGo.transform;
                right_num.transform.position = new Vector3((max_x + min_x) / 2,frameGo.transform.Find("D").position.y - 0.5f,0);
                right_num.GetComponent<TextMesh>().color = new Vector4(139/255f, 103/255f, 31/255f,1);

                // After half a second the expected terms fly to just outside the typed ones while
                // a copy of the ratio sign travels to the slots' Line and turns -90 degrees.
                yield return new WaitForSeconds(0.5f);

                iTween.MoveTo(left_num,iTween.Hash("x",ratioNumGo.transform.Find("0" + "/" + "Num").position.x - 0.7f ,"y",ratioNumGo.transform.Find("0" + "/" + "Num").position.y,"easeType","Linear","time",0.8f));
                iTween.MoveTo(right_num,iTween.Hash("x",ratioNumGo.transform.Find("1"  + "/" + "Num").position.x + 0.7f ,"y",ratioNumGo.transform.Find("1"+ "/" + "Num").position.y,"easeType","Linear","time",0.8f));

                GameObject r_go = Instantiate(ratioGo);
                iTween.MoveTo(r_go,iTween.Hash("position" , ratioNumGo.transform.Find("Line").position ,"easeType","Linear","time",0.8f));
                iTween.RotateTo(r_go , iTween.Hash("z" , -90 ,"easeType","Linear","time",0.8f));
                yield return new WaitForSeconds(0.8f);
                r_go.SetActive(false);
                yield return new WaitForSeconds(0.5f);
                // Assumed correct until a term's text differs from the typed one.
                m_currentTestIsCorrect = true;
                GameObject gg0 = null;
                GameObject gg1 = null;
                // Text comparison, so "6" matches only a typed "6"; each mismatched slot blinks
                // red and black twice at 0.2 seconds per colour.
                if (left_num.GetComponent<TextMesh>().text != ratioNumGo.transform.Find("0" + "/" + "Num").GetComponent<TextMesh>().text || right_num.GetComponent<TextMesh>().text != ratioNumGo.transform.Find("1" + "/" + "Num").GetComponent<TextMesh>().text) {
                    for (int i = 0; i < 4; i++) {
                        Vector4 color_n;
                        if (i % 2 == 0) {
                            color_n = Color.red;
                        } else {
                            color_n = Color.black;
                        }
                        if (left_num.GetComponent<TextMesh>().text != ratioNumGo.transform.Find("0" + "/" + "Num").GetComponent<TextMesh>().text) {
                            ratioNumGo.transform.Find("0" + "/" + "Num").GetComponent<TextMesh>().color = color_n;
                        }
                        if (right_num.GetComponent<TextMesh>().text != ratioNumGo.transform.Find("1" + "/" + "Num").GetComponent<TextMesh>().text) {
                            ratioNumGo.transform.Find("1" + "/" + "Num").GetComponent<TextMesh>().color = color_n;
                        }
                        yield return new WaitForSeconds(0.2f);
                    }
                }

                if (left_num.GetComponent<TextMesh>().text == ratioNumGo.transform.Find("0" + "/" + "Num").GetComponent<TextMesh>().text) {
                    iTween.MoveTo(left_num,iTween.Hash("position",ratioNumGo.transform.Find("0" + "/" + "Num").position,"easeType","Linear","time",0.3f));                        
                } else {
                    // A wrong slot is knocked aside and rotated while the expected number slides
                    // into its place tilted by 20 degrees; gg0 remembers the slot so it can be
                    // left behind when the board moves.
                    gg0 = ratioNumGo.transform.Find("0").gameObject;
                    iTween.MoveTo(left_num,iTween.Hash("position",ratioNumGo.transform.Find("0" + "/" + "Num").position,"easeType","Linear","time",0.3f));
                    left_num.transform.eulerAngles = new Vector3 (0,0,-20);
                    iTween.MoveTo(ratioNumGo.transform.Find("0").gameObject,iTween.Hash("x",ratioNumGo.transform.Find("0").position.x + 1.5f,"y",ratioNumGo.transform.Find("1").position.y - 1f,"easeType","Linear","time",0.5f));
                    iTween.RotateTo(ratioNumGo.transform.Find("0").gameObject,iTween.Hash("z" , -90,"easeType","Linear","time",0.5f));
                    m_currentTestIsCorrect = false;
                }

                if (right_num.GetComponent<TextMesh>().text == ratioNumGo.transform.Find("1" + "/" + "Num").GetComponent<TextMesh>().text) {
                    iTween.MoveTo(right_num,iTween.Hash("position",ratioNumGo.transform.Find("1" + "/" + "Num").position,"easeType","Linear","time",0.3f));                        
                } else {
                    gg1 = ratioNumGo.transform.Find("1") .gameObject;             
                    iTween.MoveTo(right_num.gameObject,iTween.Hash("position",ratioNumGo.transform.Find("1" + "/" + "Num").position,"easeType","Linear","time",0.3f));
                    right_num.transform.eulerAngles = new Vector3 (0,0,20);
                    iTween.MoveTo(ratioNumGo.transform.Find("1").gameObject,iTween.Hash("x",ratioNumGo.transform.Find("1").position.x - 1.5f,"y",ratioNumGo.transform.Find("1").position.y - 1f,"easeType","Linear","time",0.5f));
                    iTween.RotateTo(ratioNumGo.transform.Find("1").gameObject,iTween.Hash("z" , 90,"easeType","Linear","time",0.5f));
                    m_currentTestIsCorrect = false;
                }

                if (!m_currentTestIsCorrect) {
                    yield return new WaitForSeconds(0.3f);
                    left_num.transform.eulerAngles = Vector3.zero;
                    right_num.transform.eulerAngles = Vector3.zero;
                    yield return new WaitForSeconds(0.5f);
                    // When the right term matched, the wrong one is on the left, so p_beaconMiddle
                    // goes beside slot "0"; otherwise beside slot "1".
                    if (right_num.GetComponent<TextMesh>().text == ratioNumGo.transform.Find("1" + "/" + "Num").GetComponent<TextMesh>().text) {
                        p_beaconMiddle.transform.position =  new Vector3(ratioNumGo.transform.Find("0").position.x - 0.3f, 0,0);
                    } else {
                        p_beaconMiddle.transform.position = new Vector3(ratioNumGo.transform.Find("1").position.x - 0.3f, 0,0);
                    }
                    // The knocked-off slots are unparented so they stay put while parentGo slides
                    // up 3 units, then reparented so destroying parentGo in NewTest also removes
                    // them.
                    if (gg0) {
                        gg0.transform.parent = null;
                    }
                    if (gg1) {
                        gg1.transform.parent = null;
                    }
                    iTween.MoveTo(parentGo,iTween.Hash("y",parentGo.transform.position.y + 3,"easeType","Linear","time",1f));
                    yield return new WaitForSeconds(1.2f);
                    if (gg1) {
                        gg1.transform.parent = parentGo.transform;
                    }
                    if (gg0) {
                        gg0.transform.parent = parentGo.transform;
                    }
                    Finish();
                } else {
                    yield return new WaitForSeconds(0.5f);
                    iTween.MoveTo(parentGo,iTween.Hash("y",parentGo.transform.position.y + 3,"easeType","Linear","time",1f));
                    yield return new WaitForSeconds(1f);
                    Finish();
                }

            } else {
                // Accepted entry: the left total is split into groups of u_n items and the right
                // into groups of d_n. Example: totals 6 and 4 entered as 3:2 give circleNum 2,
                // framing left items 1-3 and 4-6 with right items 1-2 and 3-4.
                int circleNum = upTypeNum / u_n;
                for (int x = 0; x < circleNum; x ++) {
                    //Left
                    float max_x = -8;
                    float max_y = -6;
                    float min_x = 8;
                    float min_y = 6;
                    // Bounds of group x only; items are found by the fill-order names set in
                    // BuildSectionUI.
                    for (int i = 1; i <= u_n; i++) {
                        GameObject gg = parentGo.transform.Find("Left/" + (x * u_n + i)).gameObject;
                        if (gg.transform.position.x > max_x) {
                            max_x = gg.transform.position.x;
                        }
                        if (gg.transform.position.x < min_x) {
                            min_x = gg.transform.position.x;
                        }
                        if (gg.transform.position.y > max_y) {
                            max_y = gg.transform.position.y;
                        }
                        if (gg.transform.position.y < min_y) {
                            min_y = gg.transform.position.y;
                        }
                    }


                    float d = 0.3f;

                    float max_length = max_x - min_x + parentGo.transform.Find("Left/1").GetComponent<SpriteRenderer>().bounds.size.x + d;
                    float max_hight = max_y - min_y + parentGo.transform.Find("Left/1").GetComponent<SpriteRenderer>().bounds.size.y + d;

                    GameObject frameGo = Instantiate(Lv2Prefab.transform.Find("Frame").gameObject);
                    frameGo.transform.position = parentGo.transform.Find("Left").position;
                    frameGo.transform.parent = parentGo.transform;
                    InitFrameGo(frameGo,max_length,max_hight,max_x,max_y,min_x,min_y,d,"Left");

                    GameObject left_num = Instantiate(ratioNumGo.transform.Find("0" + "/" + "Num").gameObject);
                    left_num.GetComponent<TextMesh>().text = u_n.ToString();
                    left_num.transform.parent = parentGo.transform;
                    // Group numbers sit left of the left frame and right of the right frame, at
                    // the group's vertical centre.
                    left_num.transform.position = new Vector3(frameGo.transform.Find("L").position.x - 0.5f,(max_y + min_y)/2 ,0);
                    left_num.GetComponent<TextMesh>().color = new Vector4(139/255f, 103/255f, 31/255f,1);
                    // Swaps the copied SetSortingOrder component for one set to 9.
                    Destroy(left_num.GetComponent<SetSortingOrder>());
                    left_num.AddComponent<SetSortingOrder>().sortingOrder = 9;

                    max_x = -8;
                    max_y = -6;
                    min_x = 8;
                    min_y = 6;

                    for (int i = 1; i <= d_n; i++) {
                        GameObject gg = parentGo.transform.Find("Right/" + (x * d_n + i)).gameObject;
                        if (gg.transform.position.x > max_x) {
                            max_x = gg.transform.position.x;
                        }
                        if (gg.transform.position.x < min_x) {
                            min_x = gg.transform.position.x;
                        }
                        if (gg.transform.position.y > max_y) {
                            max_y = gg.transform.position.y;
                        }
                        if (gg.transform.position.y < min_y) {
                            min_y = gg.transform.position.y;
                        }
                    }


                    d = 0.3f;

                    max_length = max_x - min_x + parentGo.transform.Find("Right/1").GetComponent<SpriteRenderer>().bounds.size.x + d;
                    max_hight = max_y - min_y + parentGo.transform.Find("Right/1").GetComponent<SpriteRenderer>().bounds.size.y + d;

                    frameGo = Instantiate(Lv2Prefab.transform.Find("Frame").gameObject);                       
                    frameGo.transform.position = parentGo.transform.Find("Right").position;
                    frameGo.transform.parent = parentGo.transform;
                    InitFrameGo(frameGo,max_length,max_hight,max_x,max_y,min_x,min_y,d,"Right");

                    GameObject right_num = Instantiate(ratioNumGo.transform.Find("1" + "/" + "Num").gameObject);
                    right_num.GetComponent<TextMesh>().text = d_n.ToString();
                    right_num.transform.parent = parentGo.transform;
                    right_num.transform.position = new Vector3(frameGo.transform.Find("R").position.x + 0.5f,(max_y + min_y)/2 ,0);
                    right_num.GetComponent<TextMesh>().color = new Vector4(139/255f, 103/255f, 31/255f,1);
                    Destroy(right_num.GetComponent<SetSortingOrder>());
                    right_num.AddComponent<SetSortingOrder>().sortingOrder = 9;

                    yield return new WaitForSeconds(0.5f);

                    iTween.MoveTo(left_num,iTween.Hash("x",ratioNumGo.transform.Find("0" + "/" + "Num").position.x - 0.7f ,"y",ratioNumGo.transform.Find("0" + "/" + "Num").position.y,"easeType","Linear","time",0.8f));
                    iTween.MoveTo(right_num,iTween.Hash("x",ratioNumGo.transform.Find("1"  + "/" + "Num").position.x + 0.7f ,"y",ratioNumGo.transform.Find("1"+ "/" + "Num").position.y,"easeType","Linear","time",0.8f));

                    GameObject r_go = Instantiate(ratioGo);

                    // The original ratio sign is grayed while a group animates and turned black
                    // again afterwards; the flying copy was made before the change.
                    foreach (Transform child in ratioGo.transform) {
                        child.GetComponent<SpriteRenderer>().color = Color.gray;
                    }

                    iTween.MoveTo(r_go,iTween.Hash("position" , ratioNumGo.transform.Find("Line").position ,"easeType","Linear","time",0.8f));
                    iTween.RotateTo(r_go , iTween.Hash("z" , -90 ,"easeType","Linear","time",0.8f));
                    yield return new WaitForSeconds(0.8f);
                    r_go.SetActive(false);
                    // After the sign arrives the group numbers settle onto the slots and are then
                    // hidden, so only the typed digits stay visible for the next group.
                    iTween.MoveTo(left_num,iTween.Hash("position",ratioNumGo.transform.Find("0" + "/" + "Num").position,"easeType","Linear","time",0.3f));               
                    iTween.MoveTo(right_num,iTween.Hash("position",ratioNumGo.transform.Find("1" + "/" + "Num").position,"easeType","Linear","time",0.3f));

                    yield return new WaitForSeconds(0.3f);

                    left_num.SetActive(false);
                    right_num.SetActive(false);
                    foreach (Transform child in ratioGo.transform) {
                        child.GetComponent<SpriteRenderer>().color = Color.black;
                    }
                }
                // Every accepted entry counts as correct; the board then slides up 3 units before
                // Finish.
                m_currentTestIsCorrect = true;
                yield return new WaitForSeconds(0.5f);

                iTween.MoveTo(parentGo,iTween.Hash("y",parentGo.transform.position.y + 3,"easeType","Linear","time",1f));
                yield return new WaitForSeconds(1f);
                Finish();

            }
        }
    }

    /// <summary>
    /// Fits an eight-piece frame (edges U, D, L, R and corners L_U, L_D, R_U, R_D) around an item
    /// group. Edges are scaled to fill the span between the corners and placed d/2 outside the
    /// outer item edges, inset by half their own thickness; corners are then aligned to the outer
    /// sides of the edges. LorR names the grid whose "1" item gives the sprite size.
    /// </summary>
    void InitFrameGo(GameObject frameGo, float max_length, float max_hight, float max_x, float max_y, float min_x, float min_y, float d, string LorR) {

        float l_u_width = frameGo.transform.Find("L_U").GetComponent<SpriteRenderer>().bounds.size.x;
        float l_u_hight = frameGo.transform.Find("L_U").GetComponent<SpriteRenderer>().bounds.size.y;

        // Horizontal edges fill max_length minus two corner widths, as a ratio to the edge's
        // current rendered width. Example: max_length 3.3 and corners 0.2 wide leave 2.9 units, so
        // an edge now 1 unit wide gets x scale 2.9.
        frameGo.transform.Find("U").localScale = new Vector3((max_length - l_u_width * 2  ) / frameGo.transform.Find("U").GetComponent<SpriteRenderer>().bounds.size.x , 1 , 0);
        frameGo.transform.Find("D").localScale = frameGo.transform.Find("U").localScale;
        // Same for the vertical edges, using max_hight and the corner height.
        frameGo.transform.Find("L").localScale = new Vector3(1 , (max_hight - l_u_hight * 2) / frameGo.transform.Find("L").GetComponent<SpriteRenderer>().bounds.size.y,0);
        frameGo.transform.Find("R").localScale = frameGo.transform.Find("L").localScale;

        // The top edge's centre sits half a sprite plus d/2 above the highest item centre, less
        // half the edge's height, so its outer side lies on the frame boundary; the other edges
        // mirror this.
        frameGo.transform.Find("U").position = new Vector3((max_x + min_x) / 2 , max_y + parentGo.transform.Find(LorR + "/1").GetComponent<SpriteRenderer>().bounds.size.y / 2 + d / 2 - frameGo.transform.Find("U").GetComponent<SpriteRenderer>().bounds.size.y / 2 , 0);
        frameGo.transform.Find("D").position = new Vector3((max_x + min_x) / 2 , min_y - parentGo.transform.Find(LorR + "/1").GetComponent<SpriteRenderer>().bounds.size.y / 2 - d / 2 + frameGo.transform.Find("U").GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
        frameGo.transform.Find("L").position = new Vector3(min_x - parentGo.transform.Find(LorR + "/1").GetComponent<SpriteRenderer>().bounds.size.x / 2 - d / 2 + frameGo.transform.Find("L").GetComponent<SpriteRenderer>().bounds.size.x / 2, (max_y + min_y)/2 , 0);
        frameGo.transform.Find("R").position = new Vector3(max_x + parentGo.transform.Find(LorR + "/1").GetComponent<SpriteRenderer>().bounds.size.x / 2 + d / 2 - frameGo.transform.Find("R").GetComponent<SpriteRenderer>().bounds.size.x / 2, (max_y + min_y)/2 , 0);
        // Each corner's outer sides line up with the outer sides of its neighbouring vertical and
        // horizontal edges.
        frameGo.transform.Find("L_U").transform.position = new Vector3(frameGo.transform.Find("L").position.x -frameGo.transform.Find("L").GetComponent<SpriteRenderer>().bounds.size.x / 2 + frameGo.transform.Find("L_U").GetComponent<SpriteRenderer>().bounds.size.x/2 , frameGo.transform.Find("U").position.y + frameGo.transform.Find("U").GetComponent<SpriteRenderer>().bounds.size.y / 2 - frameGo.transform.Find("L_U").GetComponent<SpriteRenderer>().bounds.size.y/2 , 0);
        frameGo.transform.Find("L_D").transform.position = new Vector3(frameGo.transform.Find("L").position.x - frameGo.transform.Find("L").GetComponent<SpriteRenderer>().bounds.size.x / 2 + frameGo.transform.Find("L_D").GetComponent<SpriteRenderer>().bounds.size.x/2 , frameGo.transform.Find("D").position.y - frameGo.transform.Find("D").GetComponent<SpriteRenderer>().bounds.size.y / 2 + frameGo.transform.Find("L_D").GetComponent<SpriteRenderer>().bounds.size.y/2 , 0);
        frameGo.transform.Find("R_U").transform.position = new Vector3(frameGo.transform.Find("R").position.x + frameGo.transform.Find("R").GetComponent<SpriteRenderer>().bounds.size.x / 2 - frameGo.transform.Find("R_U").GetComponent<SpriteRenderer>().bounds.size.x/2 , frameGo.transform.Find("U").position.y + frameGo.transform.Find("U").GetComponent<SpriteRenderer>().bounds.size.y / 2 - frameGo.transform.Find("R_U").GetComponent<SpriteRenderer>().bounds.size.y/2 , 0);
        frameGo.transform.Find("R_D").transform.position = new Vector3(frameGo.transform.Find("R").position.x + frameGo.transform.Find("R").GetComponent<SpriteRenderer>().bounds.size.x / 2 - frameGo.transform.Find("R_D").GetComponent<SpriteRenderer>().bounds.size.x/2 , frameGo.transform.Find("D").position.y - frameGo.transform.Find("D").GetComponent<SpriteRenderer>().bounds.size.y / 2 + frameGo.transform.Find("R_D").GetComponent<SpriteRenderer>().bounds.size.y/2 , 0);
    }

    #endregion

    #region Methods - Test
    /// <summary>
    /// Reports the result to the base class; a correct answer advances m_currentTest before
    /// progress is computed.
    /// </summary>
    private void Finish() {
        if (m_currentTestIsCorrect) {
            if (m_currentLevel == 0) {
                p_player.transform.position = GameObject.Find("BeaconRight").transform.position;
            }
            m_currentTest++;

            // Progress after a correct test; after the third it is 3 / 7, about 0.43. The float
            // cast avoids integer division, which would give 0.
            float per = m_currentTest/(float)max_m_currentTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(per);

        } else {
            if (m_currentLevel == 0) {
                p_player.transform.position = p_beaconMiddle.transform.position;
                p_player.transform.position = p_beaconLeft.transform.position;
            }
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then calls OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }
        
    /// <summary>
    /// Declared without override, so it hides the base method; Finish calls this one, which
    /// forwards to the base.
    /// </summary>
    void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();       //Calling base method
    }

    /// <summary>
    /// Tears down every board root and rebuilds for the unchanged m_currentTest; the lists are
    /// replaced because level 0 appends to them and StartAnimation counts them.
    /// </summary>
    override protected void NewTest() {
        Destroy(woodBgGo);
        Destroy(optionsGo);
        Destroy(keyboardGo);
        Destroy(printBorderGo);
        Destroy(parentGo);
        Destroy(barBgGo);
        upGoList = new List<GameObject>();
        downGoList = new List<GameObject>();
        allGoList = new List<GameObject>();

        BuildSectionUI();
    }

    /// <summary>
    /// Rebuilds the same test from its stored data; refused while an animation plays.
    /// </summary>
    private void RedoCurrentTest() {
        if (m_duringAnimation) return;

        // Clears the tablet selection and hides the confirm button before the board that holds the
        // selection is destroyed.
        if (m_confirmedResult) {
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false; //sets the test back to incorrect
        NewTest();
    }

    private void InitBarrier() {
    }
    #endregion
        
    /// <summary>
    /// Places each object at a random point inside the x range Pos_x and the y range Pos_y,
    /// redrawing until the point is not near any earlier point on both axes at once. The loop has
    /// no attempt limit and ends only when a free point turns up. Positions are applied after all
    /// points are chosen.
    /// </summary>
    void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y)
    {
        float[] tempPosX = new float[Ist.Count];
        float[] tempPosY = new float[Ist.Count];

        bool searching = false;

        for (int i = 0; i < Ist.Count; i++) {
            searching = true;
            while (searching) {
                bool isFree = true;

                bool apartX = true;
                bool apartY = true;

                float _x = UnityEngine.Random.Range(Pos_x.x, Pos_x.y);
                float _y = UnityEngine.Random.Range(Pos_y.x, Pos_y.y);

                if (i == 0) {
                    tempPosX[i] = _x;
                    tempPosY[i] = _y;
                    searching = false;
                }
                else if (i > 0)
                {
                    for (int j = 0; j < i; j++) {
                        // Near on x means within the current object's width plus 0.2 of an earlier
                        // x; with width 0.8 and an earlier x of 1.0, candidates from 0.0 to 2.0
                        // are near.
                        if (tempPosX[j] + Ist[i].GetComponent<Renderer>().bounds.size.x + 0.2f >= _x &&
                            tempPosX[j] - Ist[i].GetComponent<Renderer>().bounds.size.x - 0.2f <= _x) {
                            apartX = false;
                        }
                        if (tempPosY[j] + Ist[i].GetComponent<Renderer>().bounds.size.y + 0.2f >= _y &&
                            tempPosY[j] - Ist[i].GetComponent<Renderer>().bounds.size.y - 0.2f <= _y) {
                            apartY = false;
                        }
                        // A clash needs nearness on both axes against the same earlier point;
                        // otherwise the flags reset before that point is compared with the next
                        // one.
                        if (apartX == false && apartY == false) {
                            isFree = false;
                            break;
                        } else {
                            apartX = true;
                            apartY = true;
                        }
                    }
                }
                if (isFree)
                {
                    tempPosX[i] = _x;
                    tempPosY[i] = _y;
                    searching = false;
                }
            }
        }

        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].transform.position = new Vector3(tempPosX[i], tempPosY[i], 0);
        }
    }
}
