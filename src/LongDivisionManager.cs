/*
 * Runs a long-division exercise where a divisor of 2 to 8 and an exactly divisible dividend below
 * 999 are worked one decimal column at a time, from the first nonzero digit down to the ones.
 * Start loads the section prefab, draws the numbers for all five rounds up front and builds the
 * first round. BuildSectionUI puts the round's objects under one parent, so NewTest can rebuild
 * the round with a single Destroy. A hover or tablet selection previews a quotient digit on the
 * current column's button, and a press starts StartAnimation, which feeds groups of divisor-many
 * blocks through the machine and compares the group count with the pick. A correct pick breaks the
 * remainder into ten blocks each for the next column, carried in numOfCube, while a wrong pick or
 * a finished ones column goes to Finish, which moves the progress bar only on success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Builds on SectionManager, whose p_ fields and success and failure updaters it uses. It overrides
/// LoadAssetBundle, InitGameVariables, BuildSectionUI, MouseActions and NewTest to supply this
/// section's numbers, UI and input handling.
/// </summary>
public class LongDivisionManager : SectionManager
{
    
    #region private variables
    /// <summary>
    /// Root of the current round's objects, including the piles, buttons and blocks that
    /// StartAnimation creates later. NewTest destroys it to clear the round.
    /// </summary>
    GameObject parentGo;

    /// <summary>
    /// The machine that takes groups of divisor-many blocks. Its head shows the divisor, and its
    /// slot is stretched to the divisor's height.
    /// </summary>
    GameObject machineGo;
    /// <summary>
    /// Pick button of the column being worked. CreateButton replaces the reference for each new
    /// column and leaves the older button in the scene.
    /// </summary>
    GameObject buttonGo;
    /// <summary>
    /// Pile of blocks for the current column, with children named by number so StartAnimation can
    /// find them by index. It is rebuilt for each column.
    /// </summary>
    GameObject cubeGo;
    /// <summary>
    /// Summary board showing the divisor, the dividend digits and the quotient digits written under
    /// UpNum.
    /// </summary>
    GameObject samllMapGo;
    /// <summary>
    /// Label showing the hovered pick at its place value.
    /// </summary>
    GameObject numBorderGo;
    /// <summary>
    /// Label showing the whole pile's value, shown while the bottom symbol is hovered or pressed.
    /// </summary>
    GameObject allNumBorderGo;
    /// <summary>
    /// Marker under the current pile. It is hidden while the pile is empty and for the rest of a
    /// column once a pick is committed.
    /// </summary>
    GameObject bottomSymbolGo;
    /// <summary>
    /// Bar background. It sits outside parentGo, so it is destroyed on its own.
    /// </summary>
    GameObject barBgGo;
    /// <summary>
    /// Column being worked: 0 is hundreds, 1 is tens and 2 is ones. MouseDown raises it before each
    /// animation, so during StartAnimation it already names the next column, and 3 means the ones
    /// column is done.
    /// </summary>
    int click_Num;
    /// <summary>
    /// Blocks carried into the current column, equal to the previous column's remainder times ten.
    /// For 156 / 3 it is 1 * 10 = 10 after the hundreds column, and it is 0 at the start of each
    /// round.
    /// </summary>
    int numOfCube;
    /// <summary>
    /// Divisor for each round, shown on the machine's head and on the small map.
    /// </summary>
    int[] leftNumArr;
    /// <summary>
    /// Dividend for each round. Its hundreds, tens and ones digits set the size of each column's
    /// pile.
    /// </summary>
    int[] rightNumArr;
    /// <summary>
    /// Index of the round being played. It advances only on a correct round.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// Rounds per section. Both arrays are sized by it, and Finish divides by it for the progress
    /// bar.
    /// </summary>
    int m_maxTest = 5;
    /// <summary>
    /// Result of the round, set by StartAnimation and RedoCurrentTest and read by Finish.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Gate for input. It is set for the whole of a column's animation and cleared only when the
    /// next column is ready or the round is rebuilt.
    /// </summary>
    bool m_duringAnimation;
    /// <summary>
    /// Copied from GameController when the numbers are drawn. The numbers drawn here don't depend
    /// on it.
    /// </summary>
    int m_currentLevel;
    /// <summary>
    /// Set by MouseEnter and cleared by MouseExit.
    /// </summary>
    bool m_isDown;


    #endregion

    #region game created objects
    /// create the game variables in this region
    /// e.g. GameObject testGameObject;
    #endregion


    #region asset bundle variables

    /// requirement for asset bundles
    /// create an empty GameObject to store a prefab -- this will contain the assetbundle prefab
    /// create an asset bundle prefab graphic first -- this will be stored in the asset bundle
    /// create one private variable for each of the asset bundled prefabs
    /// each prefab that is stored in the asset bundle needs an empty gameobject in the scene to instantiate it

    GameObject Section_Prefab;
    GameObject m_iOSConfirmButton;
    /// <summary>
    /// Tablet selection, the slot last hovered or pressed, which the confirm button commits. It is
    /// never cleared, so it can still refer to an object from a destroyed round.
    /// </summary>
    GameObject m_confirmedResult;
    #endregion

    #region start and update functions

    // Use this for initialization
    void Start() 
    {
        // The order matters: the prefab must be loaded and the numbers drawn before BuildSectionUI
        // instantiates from Section_Prefab and reads both arrays at m_currentTest.
        base.BuildCommonUI();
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

    #endregion


    #region private functions

    /// load asset bundle
    protected override void LoadAssetBundle() 
    {

        // Every later Instantiate and sprite lookup walks this one prefab by child path, such as
        // Hundreds/1/Enter or Sprite/1_2, so those paths must exist in it.
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");

    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        leftNumArr = new int[m_maxTest];
        rightNumArr = new int[m_maxTest];
        for(int i = 0; i < m_maxTest; i++)
        {
            // One divisor and dividend per round, all made up front. m_currentTest indexes these
            // arrays, so it has to stay below m_maxTest whenever BuildSectionUI runs.
            leftNumArr[i] = UnityEngine.Random.Range(2, 9);
            // Divisor is 2..8 (Range's int max is exclusive). Dividend is divisor times
            // 1..(999/divisor - 1), so the division is always exact and the dividend stays below
            // 999. With divisor 7 the bound is 142, so dividends run 7..987.
            rightNumArr[i] = UnityEngine.Random.Range(1, 999 / leftNumArr[i]) * leftNumArr[i];
        }
    }

    void InitAllfont()
    {
        var chineseFont = ResourceManager.Instance.defaultChineseFont;
    }

    void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    /// each section will construct its UI differently
    /// depending on how many number buttons are required
    protected override void BuildSectionUI()
    {
        // set position and sorting order of character
        p_player.transform.position = new Vector3(-9f,-3.7f,0f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;

        // Each build sets the scene background to this section's sprite from the bundle.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section2_Bg");
        // Cleared so a rebuilt round takes input again. Every failure path in StartAnimation
        // leaves this flag set.
        m_duringAnimation = false;

        barBgGo = Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
        // A new round starts with no carried blocks, so the first pile holds only its own digit.
        numOfCube = 0;
        parentGo = new GameObject("Parent");

        var divisionGo = Instantiate(Section_Prefab.transform.Find("Division").gameObject);
        divisionGo.transform.position = new Vector3(1.3f, -2.7f, 0);
        divisionGo.transform.parent = parentGo.transform;

        samllMapGo = Instantiate(Section_Prefab.transform.Find("SmallMap").gameObject);
        // Shows only the leading digits. Lower columns are drawn half-transparent until their turn
        // comes (the colour is reset to full in StartAnimation).
        samllMapGo.transform.Find("LeftNum").GetComponent<TextMesh>().text = leftNumArr[m_currentTest].ToString();
        // For 156 the map shows hundreds 1, tens 5 and ones 6, with tens and ones dimmed. For 56
        // only tens and ones are written, the ones dimmed, and the hundreds text keeps whatever
        // the prefab holds.
        if(rightNumArr[m_currentTest] >= 100)
        {
            samllMapGo.transform.Find("RightNum/Hundreds").GetComponent<TextMesh>().text = (rightNumArr[m_currentTest] / 100).ToString();
            samllMapGo.transform.Find("RightNum/Tens").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 0.5f);
            samllMapGo.transform.Find("RightNum/Ones").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 0.5f);
        }
        if(rightNumArr[m_currentTest] >= 10)
        {
            samllMapGo.transform.Find("RightNum/Tens").GetComponent<TextMesh>().text = (rightNumArr[m_currentTest] % 100 / 10).ToString();
            samllMapGo.transform.Find("RightNum/Ones").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 0.5f);
        }
        samllMapGo.transform.Find("RightNum/Ones").GetComponent<TextMesh>().text = (rightNumArr[m_currentTest] % 10).ToString();
        samllMapGo.transform.position = new Vector3(-6.5f, 4f, 0);
        samllMapGo.transform.parent = parentGo.transform;

        machineGo = Instantiate(Section_Prefab.transform.Find("Machine").gameObject);
        machineGo.transform.position = new Vector3(-6.4f, -3.7f, 0);
        machineGo.transform.Find("Head/Num").GetComponent<TextMesh>().text = leftNumArr[m_currentTest].ToString();
        // Heights come from the sprites' world bounds, with one hundreds block (Hundreds/1) as the
        // unit. If the slot sprite is 4 blocks tall and the divisor is 6, its y scale becomes 6 /
        // 4 = 1.5.
        float sprite_high = (machineGo.transform.Find("Point/GameObject").GetComponent<SpriteRenderer>()).bounds.size.y;
        float snum_high = (Section_Prefab.transform.Find("Hundreds/1").GetComponent<SpriteRenderer>()).bounds.size.y;
        float num_of_y = sprite_high / snum_high;
        // Stretches the machine's slot to hold exactly divisor-many blocks. num_of_y is how many
        // block heights fit in the unscaled sprite.
        machineGo.transform.Find("Point/GameObject").transform.localScale = new Vector3(1, leftNumArr[m_currentTest] / num_of_y, 0);
        machineGo.transform.parent = parentGo.transform;

        // There are two copies of the same NumBorder prefab: this one labels the hovered pick, and
        // allNumBorderGo labels the whole pile. Both start hidden.
        numBorderGo = Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
        numBorderGo.transform.parent = parentGo.transform;
        numBorderGo.SetActive(false);

        allNumBorderGo = Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
        allNumBorderGo.transform.parent = parentGo.transform;
        allNumBorderGo.SetActive(false);

        // CreateCubeOfNum moves this marker under the pile, or hides it when the pile is empty.
        bottomSymbolGo = Instantiate(Section_Prefab.transform.Find("BottomSymbol").gameObject);
        bottomSymbolGo.transform.parent = parentGo.transform;

        // Start at the first nonzero column: 0 is hundreds, 1 is tens, 2 is ones. It matches the
        // Hundreds/Tens/Ones button layout that CreateButton and CreateCubeOfNum build.
        if(rightNumArr[m_currentTest] >= 100)
        {
            click_Num = 0;
        }
        else if(rightNumArr[m_currentTest] >= 10)
        {
            click_Num = 1;
        }
        else
        {
            click_Num = 2;
        }

        // For 56, click_Num is 1, so this builds a pile of 5 tens blocks and then the Tens button.
        CreateCubeOfNum(click_Num);

        CreateButton(click_Num);

    }

    /// <summary>
    /// Instantiates the pick button for column num (0 hundreds, 1 tens, 2 ones) at that column's
    /// fixed x and makes it the buttonGo that StartAnimation reads. Earlier buttons are not
    /// removed, so they stay on screen with their slots disabled. Any other num leaves buttonGo
    /// unchanged.
    /// </summary>
    void CreateButton(int num)
    {
        if(num == 0)
        {
            buttonGo = Instantiate(Section_Prefab.transform.Find("Hundreds").gameObject);
            // Renamed so the clone loses the "(Clone)" suffix that Instantiate adds.
            buttonGo.name = "Hundreds";
            buttonGo.transform.parent = parentGo.transform;
            buttonGo.transform.position = new Vector3(-0.3f, 0.3f, 0);
        }
        else if(num == 1)
        {
            buttonGo = Instantiate(Section_Prefab.transform.Find("Tens").gameObject);
            buttonGo.name = "Tens";
            buttonGo.transform.parent = parentGo.transform;
            buttonGo.transform.position = new Vector3(3.8f, 0.3f, 0);
        }
        else if(num == 2)
        {
            buttonGo = Instantiate(Section_Prefab.transform.Find("Ones").gameObject);
            buttonGo.name = "Ones";
            buttonGo.transform.parent = parentGo.transform;
            buttonGo.transform.position = new Vector3(6.5f, 0.3f, 0);
        }
    }

    /// <summary>
    /// Builds cubeGo, a pile with one block per unit of column num's dividend digit, named
    /// 1..digit. It then places the bottom symbol under the pile and sets the pile's total label.
    /// Blocks carried from an earlier column are not made here: StartAnimation creates them and
    /// moves them under the new cubeGo after this returns.
    /// </summary>
    void CreateCubeOfNum(int num)
    {
        if(num == 0)
        {
            cubeGo = new GameObject("Hundreds_Cube");
            // The loop runs digit times, so a zero digit, such as the tens of 305, makes no blocks
            // and leaves cubeGo empty.
            for (int i = 1; i <= rightNumArr[m_currentTest] / 100; i++)
            {
                GameObject go = Instantiate(Section_Prefab.transform.Find(@"Hundreds/" + i.ToString() + "/Enter").gameObject);
                // Adds the numbered slot's position and the column root's position in the prefab
                // to the block's own position, giving the block's place in the prefab's layout.
                go.transform.position = new Vector3(go.transform.position.x + Section_Prefab.transform.Find(@"Hundreds/" + i.ToString()).position.x + Section_Prefab.transform.Find(@"Hundreds").position.x, go.transform.position.y + Section_Prefab.transform.Find(@"Hundreds/" + i.ToString()).position.y + Section_Prefab.transform.Find(@"Hundreds").position.y, 0);
                go.SetActive(true);
                go.name = i.ToString();

                // set position
                if (i == 1)
                {
                    // Puts cubeGo's origin on the bottom-left corner of block 1 before any block
                    // is parented. Moving cubeGo later then lands that corner on the fixed pile
                    // point, and every block keeps its offset from it.
                    float x = go.transform.position.x - go.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2;
                    float y = go.transform.position.y - go.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
                    cubeGo.transform.position = new Vector3(x, y, 0);
                }
                go.transform.parent = cubeGo.transform;
            }
            // Fixed anchor for the hundreds pile. The tens and ones piles use x 1.9 and 6.2 at the
            // same height.
            cubeGo.transform.position = new Vector3(-2.9f, -5.4f, 0f);
            cubeGo.transform.parent = parentGo.transform;
            // The symbol is shown only under a nonempty pile, centred on block 1's width and 0.2
            // below the anchor.
            if(rightNumArr[m_currentTest] / 100 != 0)
            {
                bottomSymbolGo.SetActive(true);
                bottomSymbolGo.transform.position = new Vector3(cubeGo.transform.position.x + Section_Prefab.transform.Find(@"Hundreds/1/Enter").GetComponent<SpriteRenderer>().bounds.size.x / 2, cubeGo.transform.position.y - 0.2f, 0);
            }
            else
            {
                bottomSymbolGo.SetActive(false);
            }

            
        }
        else if(num == 1)
        {
            cubeGo = new GameObject("Tens_Cube");
            // The tens digit of the dividend: for 156, 156 % 100 / 10 = 5.
            for (int i = 1; i <= rightNumArr[m_currentTest] % 100 / 10; i++)
            {
                GameObject go = Instantiate(Section_Prefab.transform.Find(@"Tens/" + i.ToString() + "/Enter").gameObject);
                go.transform.position = new Vector3(go.transform.position.x + Section_Prefab.transform.Find(@"Tens/" + i.ToString()).position.x + Section_Prefab.transform.Find(@"Tens").position.x, go.transform.position.y + Section_Prefab.transform.Find(@"Tens/" + i.ToString()).position.y + Section_Prefab.transform.Find(@"Tens").position.y, 0);
                go.SetActive(true);
                go.name = i.ToString();

                // set position
                if (i == 1)
                {
                    float x = go.transform.position.x - go.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2;
                    float y = go.transform.position.y - go.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
                    cubeGo.transform.position = new Vector3(x, y, 0);
                }
                go.transform.parent = cubeGo.transform;
            }
            cubeGo.transform.position = new Vector3(1.9f, -5.4f, 0f);
            cubeGo.transform.parent = parentGo.transform;
            if(rightNumArr[m_currentTest] % 100 / 10 != 0)
            {
                bottomSymbolGo.SetActive(true);
                bottomSymbolGo.transform.position = new Vector3(cubeGo.transform.position.x + Section_Prefab.transform.Find(@"Tens/1/Enter").GetComponent<SpriteRenderer>().bounds.size.x / 2, cubeGo.transform.position.y - 0.2f, 0);
            }
            else
            {
                bottomSymbolGo.SetActive(false);
            }
        }
        else if(num == 2)
        {
            cubeGo = new GameObject("Ones_Cube");
            // The ones digit: for 156, 156 % 10 = 6.
            for (int i = 1; i <= rightNumArr[m_currentTest] % 10; i++)
            {
                GameObject go = Instantiate(Section_Prefab.transform.Find(@"Ones/" + i.ToString() + "/Enter").gameObject);
                go.transform.position = new Vector3(go.transform.position.x + Section_Prefab.transform.Find(@"Ones/" + i.ToString()).position.x + Section_Prefab.transform.Find(@"Ones").position.x, go.transform.position.y + Section_Prefab.transform.Find(@"Ones/" + i.ToString()).position.y + Section_Prefab.transform.Find(@"Ones").position.y, 0);
                go.SetActive(true);
                go.name = i.ToString();

                // set position
                if (i == 1)
                {
                    float x = go.transform.position.x - go.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2;
                    float y = go.transform.position.y - go.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
                    cubeGo.transform.position = new Vector3(x, y, 0);
                }
                go.transform.parent = cubeGo.transform;
            }
            cubeGo.transform.position = new Vector3(6.2f, -5.4f, 0f);
            cubeGo.transform.parent = parentGo.transform;
            if(rightNumArr[m_currentTest] % 10 != 0)
            {
                bottomSymbolGo.SetActive(true);
                bottomSymbolGo.transform.position = new Vector3(cubeGo.transform.position.x + Section_Prefab.transform.Find(@"Ones/1/Enter").GetComponent<SpriteRenderer>().bounds.size.x / 2, cubeGo.transform.position.y - 0.2f, 0);
            }
            else
            {
                bottomSymbolGo.SetActive(false);
            }
        }

        // Label for the whole pile: the carried remainder plus this column's digit, scaled to its
        // place value. For 156 at tens (num 1) with 10 cubes carried over: 10 * (10 + 5) = 150.
        allNumBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = ((int)Mathf.Pow(10, 2 - num) * (numOfCube + rightNumArr[m_currentTest] % (int)Mathf.Pow(10, 3 - num) / (int)Mathf.Pow(10, 2 - num))).ToString();
    }
    #endregion

    #region mouse actions

    /// <summary>
    /// Tablet flow. Hovering a choice highlights it, clears the previous highlight and shows the
    /// confirm button, and pressing the confirm button runs MouseDown on the stored choice. The
    /// bottom symbol skips confirmation: a press shows its total and any other event hides it.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        if (sender != bottomSymbolGo)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "enter")
                {
                    // Unity's object test is false for null and for destroyed objects, so a choice
                    // left over from a destroyed round is skipped.
                    if (m_confirmedResult)
                    {
                        MouseExit(m_confirmedResult);
                    }
                    MouseEnter(sender);
                    m_confirmedResult = sender;
                    ChangeiOSConfirmButton(true);
                }
                if (eventString == "down")
                {
                    // A press on a choice only records it. The move still waits for the confirm
                    // button.
                    m_confirmedResult = sender;
                }

            }
            if (sender == p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    m_duringAnimation = true;
                    // Uses the stored choice, because sender here is the confirm button itself.
                    MouseDown(m_confirmedResult);
                    ChangeiOSConfirmButton(false);
                }
            }
        }
        else
        {
            if (eventString == "down")
            {
                MouseEnter(sender);
            }
            else
            {
                MouseExit(sender);
            }
        }
    }

    /// <summary>
    /// Entry point for pointer events. After the base class has seen an event, it is dropped while
    /// p_blocked is set or when it comes from a status bar child. The redo button rebuilds the
    /// round, and every other event goes to the tablet or desktop handler.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // No input is taken while blocks animate. StartAnimation clears this flag only on a
        // correct middle column, and NewTest rebuilds the round.
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if(p_blocked == true)
        {
            return;
        }

        // This is checked before the status bar filter, so a redo press is handled even when the
        // button is a child of the status bar.
        if(sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
            RedoCurrentTest();
        }

        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // On a tablet a hover only selects a choice. The move starts when the confirm button is
        // pressed.
        if (ResourceManager.Instance.isTablet == true)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // Desktop: a hover previews the pick, a click commits it, and any other event except
            // "up" clears the preview.
            if (eventString == "enter")
            {
               MouseEnter(sender);
            }
            else if (eventString == "down")
            {
               MouseDown(sender);
            }
            else if (eventString != "up")
            {
                MouseExit(sender);
            }
        }
    }

    /// <summary>
    /// Commits a pick. The bottom symbol only displays a total, so a press on it does nothing here.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        if(sender != bottomSymbolGo)
        {
            // Goes to the next column before the coroutine starts, because StartAnimation reads
            // the new value.
            click_Num++;
            // Hidden for the rest of the column. CreateCubeOfNum shows it again under the next
            // nonempty pile.
            bottomSymbolGo.SetActive(false);
            StartCoroutine(StartAnimation(sender));
        }
    }

    /// <summary>
    /// Clears hover state. For a pick slot it hides the pick label and all ten Enter highlights of
    /// that slot's button. For the bottom symbol it hides the total label.
    /// </summary>
    void MouseExit(GameObject sender)
    {
        m_isDown = false;
        if(sender != bottomSymbolGo)
        {
            numBorderGo.SetActive(false);
            // Assumes children "0".."9" each have an Enter child. Find returning null would throw
            // here.
            for (int i = 0; i < 10; i++)
            {
                sender.transform.parent.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
            }
        }
        else
        {
            allNumBorderGo.SetActive(false);
        }
    }

    /// <summary>
    /// Previews a pick. sender is a digit slot of the current button, and its name, 0..9, is the
    /// pick, so int.Parse relies on that name.
    /// </summary>
    void MouseEnter(GameObject sender)
    {
        m_isDown = true;
        if(sender != bottomSymbolGo)
        {
            for (int i = 0; i < 10; i++)
            {
                // Lights blocks 1..n for a pick of n. Block 0 stays lit only for a pick of zero.
                if(i > int.Parse(sender.name))
                {
                    sender.transform.parent.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
                }
                else
                {
                    sender.transform.parent.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
                    if(sender.name != "0")
                    {
                        sender.transform.parent.Find(@"0/Enter").gameObject.SetActive(false);
                    }
                }
            }

            // Shows the pick at its place value. For a pick of 3 in the tens column (click_Num 1):
            // 3 * 10 = 30.
            numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = (int.Parse(sender.name) * (int)Mathf.Pow(10, 2 - click_Num)).ToString();
            // Puts the label just right of the slot, half the slot's width plus half the label's
            // width from the slot's centre, at the slot's height.
            numBorderGo.transform.position = new Vector3(sender.transform.position.x + sender.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2 + numBorderGo.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, sender.transform.position.y, 0);
            numBorderGo.SetActive(true);
        }
        else
        {
            // The total label sits 0.3 right of the bottom symbol, plus half its own width.
            allNumBorderGo.transform.position = new Vector3(bottomSymbolGo.transform.position.x + 0.3f + allNumBorderGo.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, bottomSymbolGo.transform.position.y, 0);
            allNumBorderGo.SetActive(true);
        }
        
    }
    #endregion

    #region animation

    /// <summary>
    /// Plays one column's division and judges the pick. With q = num / divisor, the pick passes
    /// only when it equals q: too small fails inside the group loop, and too large fails after the
    /// last group or in the q = 0 branch. For 156 / 3 the hundreds column has num 1, so q is 0,
    /// only a pick of 0 passes, and a remainder of 1 is carried.
    /// </summary>
    IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;
        numBorderGo.SetActive(false);
        // Hides the button's base and its zero slot for the rest of this column.
        sender.transform.parent.Find(@"Bottom").gameObject.SetActive(false);
        sender.transform.parent.Find(@"0").gameObject.SetActive(false);

        // Working value for the current column: the remainder carried from the column before
        // (numOfCube) plus this column's digit. click_Num was already incremented by MouseDown, so
        // 4 - click_Num and 3 - click_Num pick that digit. For 156 with the hundreds picked
        // (click_Num now 1): 156 % 1000 / 100 = 1.
        int num = numOfCube + rightNumArr[m_currentTest] % (int)Mathf.Pow(10, 4 - click_Num) / (int)Mathf.Pow(10, 3 - click_Num);

        // Disables slots 1..9 so the committed button can't be hovered or clicked again, while it
        // stays on screen.
        for(int i = 1; i < 10; i++)
        {
            sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
            sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
        }

        yield return new WaitForSeconds(0.5f);

        // A quotient digit above zero means the machine takes groups of divisor-many blocks. Each
        // loop pass moves one group and drops one result block on the pick.
        if (num / leftNumArr[m_currentTest] != 0)
        {
            // FullLine is a marker as tall as the pick. Top is placed 0.35 per block above Bottom,
            // and segments Hight/1..pick are shown. It shrinks by one block as each result block
            // lands.
            GameObject FullLine =  sender.transform.parent.Find(@"FullLine").gameObject;
            FullLine.transform.Find("Top").position = new Vector3(FullLine.transform.Find("Bottom").position.x, FullLine.transform.Find("Bottom").position.y + 0.35f * int.Parse(sender.name), 0);
            for(int i = 1; i <= int.Parse(sender.name); i++)
            {
                FullLine.transform.Find(@"Hight/" + i.ToString()).gameObject.SetActive(true);
            }
            
            if(sender.name != "0")
            {
                FullLine.SetActive(true);
            }
            // Fades the pick's highlight blocks out. Result blocks from the machine take their
            // places.
            for(int i = 1; i <= int.Parse(sender.name); i++)
            {
                iTween.ColorTo(sender.transform.parent.Find(i.ToString() + @"/Enter").gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
            }

            yield return new WaitForSeconds(0.5f);

            // One pass per group. q is at most 9, because a carry is at most (divisor - 1) * 10
            // and a digit at most 9, so num < 10 * divisor. That keeps every (i + 1) slot lookup
            // within 1..9.
            for(int i = 0; i < num / leftNumArr[m_currentTest]; i++)
            {
                // Right and bottom edges of the machine's slot sprite. The group is stacked from
                // there in steps of 0.35.
                float bottom_x = machineGo.transform.Find("Point/GameObject").position.x + machineGo.transform.Find("Point/GameObject").GetComponent<SpriteRenderer>().bounds.size.x / 2;
                float bottom_y = machineGo.transform.Find("Point/GameObject").position.y - machineGo.transform.Find("Point/GameObject").GetComponent<SpriteRenderer>().bounds.size.y / 2;
                // P_Cube holds the group so it can be squashed and destroyed as one object.
                GameObject go = new GameObject("P_Cube");
                go.transform.position = new Vector3(bottom_x, bottom_y, 0);
                go.transform.parent = parentGo.transform;
                
                for(int j = 0; j < leftNumArr[m_currentTest]; j++)
                {
                    // Takes blocks from the top of the pile downward by their 1..num names.
                    // Renaming them to 0..divisor-1 keeps their stack slot for the later sprite
                    // swaps.
                    GameObject gg = cubeGo.transform.Find((num - i * leftNumArr[m_currentTest] - j).ToString()).gameObject;
                    iTween.MoveTo(gg, iTween.Hash(
                        "x", bottom_x + gg.GetComponent<SpriteRenderer>().bounds.size.x / 2,
                        "y", bottom_y + gg.GetComponent<SpriteRenderer>().bounds.size.y / 2 + (leftNumArr[m_currentTest] - 1 - j) * 0.35f,
                        "easeType", "Linear",
                        "time", 0.5f
                    ));
                    gg.name = (leftNumArr[m_currentTest] - 1 - j).ToString();
                    gg.transform.parent = go.transform;
                }

                yield return new WaitForSeconds(0.6f);

                // Two sprite swaps, Sprite/{click_Num}_1 and then _2, each followed by a
                // re-placement, because the new sprite's bounds can differ. click_Num has already
                // been raised, so the hundreds column uses the Sprite/1_ pair.
                foreach(Transform child in go.transform)
                {
                    child.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite/" + click_Num.ToString() + "_1").GetComponent<SpriteRenderer>().sprite;
                    child.transform.position = new Vector3(bottom_x + child.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, bottom_y + child.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2 + int.Parse(child.name) * 0.35f, 0);
                }
                yield return new WaitForSeconds(0.1f);

                foreach(Transform child in go.transform)
                {
                    child.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite/" + click_Num.ToString() + "_2").GetComponent<SpriteRenderer>().sprite;
                    child.transform.position = new Vector3(bottom_x + child.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, bottom_y + child.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2 + int.Parse(child.name) * 0.35f, 0);
                }
                yield return new WaitForSeconds(0.1f);

                // Squashes the group to zero width and then destroys it: those divisor-many blocks
                // are used up.
                iTween.ScaleTo(go, iTween.Hash(
                    "x", 0,
                    "easeType", "Linear",
                    "time", 0.5f
                ));
                yield return new WaitForSeconds(0.5f);

                Destroy(go);
                float time = 0.2f;
                float rotate_z = 10f;
                // Rocks head, body and pointer back and forth and steps the pipe frames. Each wait
                // matches the tween time so the steps run in order.
                StartCoroutine(MachineGoAnimation(rotate_z, time, "1"));
                yield return new WaitForSeconds(time);
                StartCoroutine(MachineGoAnimation(-rotate_z, time, "2"));
                yield return new WaitForSeconds(time);
                StartCoroutine(MachineGoAnimation(rotate_z, time, "3"));
                yield return new WaitForSeconds(time);
                StartCoroutine(MachineGoAnimation(-rotate_z, time, "4"));
                yield return new WaitForSeconds(time);
                StartCoroutine(MachineGoAnimation(0, time, "1"));
                yield return new WaitForSeconds(time);

                // Head/Point marks where the result block comes out of the machine.
                float bottom_x1 = machineGo.transform.Find(@"Head/Point").position.x;
                float bottom_y1 = machineGo.transform.Find(@"Head/Point").position.y;

                go = Instantiate(Section_Prefab.transform.Find("Sprite/" + click_Num.ToString() + @"_2").gameObject);
                // Draws the result block above the pick slot it will land on.
                go.GetComponent<SpriteRenderer>().sortingOrder = sender.transform.parent.Find((i + 1).ToString() + @"/Enter").GetComponent<SpriteRenderer>().sortingOrder + 20;

                // go1 is a copy of Head/Point that serves as a pivot. With go as its child turned
                // 90 degrees and go1's y scale grown from 0 to 1, the block slides out of the
                // head. The x offset uses the block's height and the y offset its width because of
                // the turn.
                GameObject go1 = Instantiate(machineGo.transform.Find(@"Head/Point").gameObject);
                go1.transform.position = machineGo.transform.Find(@"Head/Point").position;
                go.transform.parent = go1.transform;
                go.transform.position = new Vector3(bottom_x1 - go.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, bottom_y1 + go.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);
                go.transform.eulerAngles = new Vector3(0, 0, 90);
                go1.transform.localScale = new Vector3(1, 0, 1);
                iTween.ScaleTo(go1, iTween.Hash(
                    "y", 1,
                    "easeType", "Linear",
                    "time", 0.5f
                ));
                yield return new WaitForSeconds(0.5f);

                yield return new WaitForSeconds(0.3f);
                // Detaches the block before go1 is destroyed, since destroying a parent destroys
                // its children.
                go.transform.parent = parentGo.transform;
                Destroy(go1);

                // Each new sprite is re-placed so its bottom-right corner stays on the point.
                go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find(@"Sprite/" + click_Num.ToString() + @"_1").GetComponent<SpriteRenderer>().sprite;
                go.transform.position = new Vector3(bottom_x1 - go.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, bottom_y1 + go.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                yield return new WaitForSeconds(0.1f);

                // The final look is the column's own highlight block (1/Enter), matching the slot
                // it flies to.
                go.transform.GetComponent<SpriteRenderer>().sprite = sender.transform.parent.Find(@"1/Enter").GetComponent<SpriteRenderer>().sprite;
                go.transform.position = new Vector3(bottom_x1 - go.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, bottom_y1 + go.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                yield return new WaitForSeconds(0.1f);

                // Flies up to (-4, 4.5) while turning upright, then across to the x of slot i + 1,
                // then down onto that slot.
                iTween.MoveTo(go, iTween.Hash(
                    "y", 4.5f,
                    "x", -4f,
                    "easeType", "Linear",
                    "time", 0.5f
                ));

                iTween.RotateTo(go, iTween.Hash(
                    "z", 0,
                    "easeType", "Linear",
                    "time", 0.5f
                ));

                yield return new WaitForSeconds(0.5f);
                iTween.MoveTo(go, iTween.Hash(
                    "x", sender.transform.parent.Find((i + 1).ToString() + @"/Enter").position.x,
                    "easeType", "Linear",
                    "time", 0.5f
                ));

                yield return new WaitForSeconds(0.7f);
                iTween.MoveTo(go, iTween.Hash(
                    "position", sender.transform.parent.Find((i + 1).ToString() + @"/Enter").position,
                    "easeType", "Linear",
                    "time", 0.5f
                ));
                yield return new WaitForSeconds(0.5f);

                // Each landed block shortens the marker by one: Bottom rises 0.35 and segment i +
                // 1 is hidden. When the last picked block lands, the marker is hidden.
                buttonGo.transform.Find("FullLine/Bottom").position = new Vector3(buttonGo.transform.Find("FullLine/Bottom").position.x, buttonGo.transform.Find("FullLine/Bottom").position.y + 0.35f, 0);
                buttonGo.transform.Find(@"FullLine/Hight/" + (i + 1).ToString()).gameObject.SetActive(false);
                if(i + 1 == int.Parse(sender.name))
                {
                    buttonGo.transform.Find("FullLine").gameObject.SetActive(false);
                }

                // More groups moved than the learner picked: the pick was too small. The round
                // ends as a failure and the extra block flashes.
                if(i >= int.Parse(sender.name))
                {
                    // The block alternates between red-orange (255, 100, 59) and white twice, 0.2
                    // s each.
                    go.transform.GetComponent<SpriteRenderer>().color = new Vector4(255f / 255, 100 / 255f, 59 / 255f, 1f);
                    yield return new WaitForSeconds(0.2f);

                    go.transform.GetComponent<SpriteRenderer>().color = new Vector4(255f / 255, 255 / 255f, 255 / 255f, 1f);
                    yield return new WaitForSeconds(0.2f);

                    go.transform.GetComponent<SpriteRenderer>().color = new Vector4(255f / 255, 100 / 255f, 59 / 255f, 1f);
                    yield return new WaitForSeconds(0.2f);

                    go.transform.GetComponent<SpriteRenderer>().color = new Vector4(255f / 255, 255 / 255f, 255 / 255f, 1f);
                    yield return new WaitForSeconds(0.2f);

                    m_currentTestIsCorrect = false;

                    // The extra block drops until its bottom rests at y -5, while the whole
                    // round's parent rises to y 2.
                    iTween.MoveTo(go, iTween.Hash(
                        "y", -5 + go.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2,
                        "easeType", "Linear",
                        "time", 1f
                    ));
                    iTween.MoveTo(parentGo, iTween.Hash(
                        "y", 2,
                        "easeType", "Linear",
                        "time", 1f
                    ));
                    yield return new WaitForSeconds(1f);
                    
                    m_currentTestIsCorrect = false;
                    // The middle beacon goes to the extra block's left edge, at y 0, before Finish
                    // reports the failure.
                    p_beaconMiddle.transform.position = new Vector3(go.transform.position.x - go.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, 0f, 0f);
                    Finish();
                    yield break;
                }
                else if(i == num / leftNumArr[m_currentTest] - 1 && i + 1 < int.Parse(sender.name))
                {
                    // Reached on the last group when fewer groups fit than were picked, so the
                    // pick was too large. With num 15, divisor 3 and pick 6, the loop ends at i =
                    // 4 with 5 < 6.
                    yield return new WaitForSeconds(0.5f);

                    // Drops the marker by the distance that would bring its Bottom to y -5.5,
                    // showing the picked blocks that got no group.
                    iTween.MoveTo(buttonGo.transform.Find("FullLine").gameObject, iTween.Hash(
                        "y", buttonGo.transform.Find("FullLine").position.y - (buttonGo.transform.Find("FullLine/Bottom").position.y - (-5.5f)),
                        "easeType", "Linear",
                        "time", 1f
                    ));
                    iTween.MoveTo(parentGo, iTween.Hash(
                        "y", 2,
                        "easeType", "Linear",
                        "time", 1f
                    ));
                    yield return new WaitForSeconds(1f);
                    
                    m_currentTestIsCorrect = false;
                    // The beacon goes to the left edge of slot 1's highlight block.
                    p_beaconMiddle.transform.position = new Vector3(buttonGo.transform.Find(@"1/Enter").position.x - buttonGo.transform.Find(@"1/Enter").GetComponent<SpriteRenderer>().bounds.size.x / 2, 0f, 0f);
                    Finish();
                    yield break;
                }
            }
        }
        else if(sender.name != @"0")
        {
            // q is 0 but the pick is not, so no group fits: the marker is drawn for the whole
            // pick, then dropped, and the round fails. With num 1 and divisor 3, every pick but 0
            // ends here.
            GameObject FullLine =  sender.transform.parent.Find(@"FullLine").gameObject;
            FullLine.transform.Find("Top").position = new Vector3(FullLine.transform.Find("Bottom").position.x, FullLine.transform.Find("Bottom").position.y + 0.35f * int.Parse(sender.name), 0);
            for(int i = 1; i <= int.Parse(sender.name); i++)
            {
                FullLine.transform.Find(@"Hight/" + i.ToString()).gameObject.SetActive(true);
            }
            FullLine.SetActive(true);
            
            for(int i = 1; i <= int.Parse(sender.name); i++)
            {
                iTween.ColorTo(sender.transform.parent.Find(i.ToString() + @"/Enter").gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
            }

            yield return new WaitForSeconds(0.5f);

            yield return new WaitForSeconds(0.5f);
            
            iTween.MoveTo(buttonGo.transform.Find("FullLine").gameObject, iTween.Hash(
                "y", buttonGo.transform.Find("FullLine").position.y - (buttonGo.transform.Find("FullLine/Bottom").position.y - (-5.5f)),
                "easeType", "Linear",
                "time", 1f
            ));
            iTween.MoveTo(parentGo, iTween.Hash(
                "y", 2,
                "easeType", "Linear",
                "time", 1f
            ));
            yield return new WaitForSeconds(1f);

            m_currentTestIsCorrect = false;
            // Here the beacon uses slot 1 itself rather than its Enter block.
            p_beaconMiddle.transform.position = new Vector3(buttonGo.transform.Find("1").position.x - buttonGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x / 2, 0f, 0f);

            Finish();
            yield break;
        }

        // From here on the pick was correct. click_Num now names the next column to work on (1
        // tens, 2 ones, 3 done).
        samllMapGo.transform.Find(@"UpNum/" + click_Num.ToString()).GetComponent<TextMesh>().text = sender.name;
        // Collects the blocks split from the remainder so they can be faded in and moved under the
        // next pile.
        List<GameObject> goList = new List<GameObject>();
        if(click_Num == 1)
        {
            // Undims the tens digit in the small map as that column becomes active.
            samllMapGo.transform.Find(@"RightNum/Tens").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 1);
            // Each leftover block is broken into ten of the next column's blocks. They are named
            // after this column's own blocks so that later Find by index reaches all of them.
            for(int i = 1; i <= num % leftNumArr[m_currentTest]; i++)
            {
                // Corner of leftover block i, from which its ten replacements are spread. The
                // leftover blocks keep names 1..remainder, because the groups took the higher
                // names.
                float point_x = cubeGo.transform.Find(@i.ToString()).position.x - cubeGo.transform.Find(@i.ToString()).GetComponent<SpriteRenderer>().bounds.size.x / 2;
                float point_y = cubeGo.transform.Find(@i.ToString()).position.y - cubeGo.transform.Find(@i.ToString()).GetComponent<SpriteRenderer>().bounds.size.y / 2;
                
                float original_width = buttonGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x;
                float original_hight = buttonGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.y;
                // width and hight are the extra size of a highlight block over a plain slot. The
                // ten new blocks step across that extra in tenths, along a diagonal.
                float width = buttonGo.transform.Find(@"1/Enter").GetComponent<SpriteRenderer>().bounds.size.x - buttonGo.transform.Find(@"1").GetComponent<SpriteRenderer>().bounds.size.x;
                float hight = buttonGo.transform.Find(@"1/Enter").GetComponent<SpriteRenderer>().bounds.size.y - buttonGo.transform.Find(@"1").GetComponent<SpriteRenderer>().bounds.size.y;
                for(int j = 1; j <= 10; j++)
                {
                    GameObject go = Instantiate(Section_Prefab.transform.Find("Tens/1/Enter").gameObject);
                    go.SetActive(true);
                    // num1 is the next column's own dividend digit. Names run from num1 + (i - 1)
                    // * 10 + 1 to num1 + i * 10, so for 156 / 3 the ten tens blocks are 6..15,
                    // above the new pile's 1..5, and the next column's num of 15 finds 1..15.
                    float num1 = rightNumArr[m_currentTest] % (int)Mathf.Pow(10, 3 - click_Num) / (int)Mathf.Pow(10, 2 - click_Num);
                    go.name = (num1 + (i - 1) * 10 + (11 - j)).ToString();
                    // Sorting order grows with the name, so higher-numbered blocks draw on top.
                    go.GetComponent<SpriteRenderer>().sortingOrder = Section_Prefab.transform.Find(@"Tens/" + num1.ToString() + "/Enter").GetComponent<SpriteRenderer>().sortingOrder + (i - 1) * 10 + (11 - j); 
                    go.transform.position = new Vector3(point_x + original_width / 2 + (j - 0.5f) * (width / 10), point_y + original_hight / 2 + (j - 0.5f) * (hight / 10), 0);
                    go.transform.parent = parentGo.transform;
                    goList.Add(go);
                }
            }

            // The old pile fades out while the new blocks fade in from transparent.
            foreach(Transform gg in cubeGo.transform)
            {
                iTween.ColorTo(gg.gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
            }
            foreach(GameObject gg in goList)
            {
                iTween.ColorFrom(gg, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
            }

            yield return new WaitForSeconds(0.6f);

            // The remainder, times ten, is carried into the next column. It has to be set before
            // CreateCubeOfNum, which reads it for the pile size and label.
            numOfCube = num % leftNumArr[m_currentTest] * 10;
            // Destroying the old pile removes its leftover blocks, which the split copies replace.
            Destroy(cubeGo);
            CreateCubeOfNum(click_Num);
            // buttonGo now refers to the next column's button. The previous button keeps its
            // disabled slots.
            CreateButton(click_Num);
            foreach(GameObject gg in goList)
            {
                // Re-parents the split blocks under the new pile so the next StartAnimation finds
                // them by name.
                gg.transform.parent = cubeGo.transform;
            }
            // Input was blocked from the start of the animation. Clearing the flag here lets the
            // next column be picked.
            m_duringAnimation = false;
        }
        else if(click_Num == 2)
        {
            samllMapGo.transform.Find(@"RightNum/Ones").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 1);
            for(int i = 1; i <= num % leftNumArr[m_currentTest]; i++)
            {
                float point_x = cubeGo.transform.Find(@i.ToString()).position.x - cubeGo.transform.Find(@i.ToString()).GetComponent<SpriteRenderer>().bounds.size.x / 2;
                float point_y = cubeGo.transform.Find(@i.ToString()).position.y - cubeGo.transform.Find(@i.ToString()).GetComponent<SpriteRenderer>().bounds.size.y / 2;

                float original_width = buttonGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x;
                float original_hight = buttonGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.y;
                float width = buttonGo.transform.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x - buttonGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x;

                float hight = buttonGo.transform.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.y - buttonGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.y;
                for(int j = 1; j <= 10; j++)
                {
                    GameObject go = Instantiate(Section_Prefab.transform.Find("Ones/1/Enter").gameObject);
                    go.SetActive(true);
                    float num1 = rightNumArr[m_currentTest] % (int)Mathf.Pow(10, 3 - click_Num) / (int)Mathf.Pow(10, 2 - click_Num);
                    go.name = (num1 + (i - 1) * 10 + (11 - j)).ToString();
                    go.GetComponent<SpriteRenderer>().sortingOrder = Section_Prefab.transform.Find(@"Ones/" + num1.ToString() + "/Enter").GetComponent<SpriteRenderer>().sortingOrder + (i - 1) * 10 + (11 - j); 
                    // Ones blocks go in a row across the leftover block's width in tenths, from
                    // the right for j = 1 to the left for j = 10, centred on its height.
                    go.transform.position = new Vector3(point_x + original_width / 10 * (10 - j) + (original_width / 10 + width) / 2, point_y + (original_hight + hight) / 2, 0);
                    go.transform.parent = parentGo.transform;
                    goList.Add(go);
                }
            }

            foreach(Transform gg in cubeGo.transform)
            {
                iTween.ColorTo(gg.gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
            }
            foreach(GameObject gg in goList)
            {
                iTween.ColorFrom(gg, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
            }

            yield return new WaitForSeconds(0.6f);

            // Same carry as the tens column. Its value is unused once click_Num reaches 3.
            numOfCube = num % leftNumArr[m_currentTest] * 10;
            Destroy(cubeGo);
            CreateCubeOfNum(click_Num);
            CreateButton(click_Num);
            foreach(GameObject gg in goList)
            {
                gg.transform.parent = cubeGo.transform;
            }
            m_duringAnimation = false;
        }
        else if(click_Num == 3)
        {
            // click_Num 3 means the ones column was just judged correct, so the round is won.
            m_currentTestIsCorrect = true;
            iTween.MoveTo(parentGo, iTween.Hash(
                "y", 2,
                "easeType", "Linear",
                "time", 1f
            ));
            yield return new WaitForSeconds(1f);
            Finish();
        }
    }

    /// <summary>
    /// One step of the machine's rocking. Head and Point turn to rotate_z and Body to the opposite
    /// angle over time, and only the Pipe child named name is shown. Callers start it without
    /// waiting on it and wait time themselves.
    /// </summary>
    IEnumerator MachineGoAnimation(float rotate_z, float time, string name)
    {
        iTween.RotateTo(machineGo.transform.Find(@"Head").gameObject, iTween.Hash(
            "z", rotate_z,
            "easeType", "Linear",
            "time", time
        ));
        iTween.RotateTo(machineGo.transform.Find(@"Body").gameObject, iTween.Hash(
            "z", -rotate_z,
            "easeType", "Linear",
            "time", time
        ));
        iTween.RotateTo(machineGo.transform.Find(@"Point").gameObject, iTween.Hash(
            "z", rotate_z,
            "easeType", "Linear",
            "time", time
        ));

        foreach (Transform child in machineGo.transform.Find(@"Pipe"))
        {
            if(child.name == name)
            {
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
        yield return new WaitForSeconds(time);
    }
    #endregion

    #region post test
    /// <summary>
    /// Only a correct round moves the progress bar. Five correct rounds fill it (m_currentTest /
    /// m_maxTest).
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            // A failed round doesn't advance, so a rebuild after a failure reads the same array
            // entries.
            m_currentTest += 1;
            // After the third correct round the bar scale is 3 / 5 = 0.6.
            float progressScale = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progressScale);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Coroutine that pauses one second and then calls OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }

    /// <summary>
    /// Forwards to the base class version. It is declared without override, so a call made through
    /// a SectionManager reference reaches the base version directly.
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }



    /// functions specifically for the unique elements required in this section

    protected override void NewTest()
    {
        // Everything for a round is parented under parentGo, so one Destroy clears the round.
        // barBgGo sits outside it and is removed on its own.
        Destroy(parentGo);
        Destroy(barBgGo);
        // BuildSectionUI reads m_currentTest, so it builds the next round after a success and the
        // same round after a failure.
        BuildSectionUI();
    }

    /// <summary>
    /// Rebuilds the current round with the same numbers, after clearing any tablet choice's
    /// highlights and hiding the confirm button.
    /// </summary>
    void RedoCurrentTest()
    {
        // A redo while animating would destroy objects the running coroutine still uses.
        if (m_duringAnimation)
        {
            return;
        }
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(false);
        // Cleared so no success flag carries over into the rebuilt round.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    #endregion

    void InitBarrier ()
    {
    }


}
