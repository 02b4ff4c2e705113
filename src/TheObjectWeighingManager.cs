/*
 * Runs a weighing quiz of m_maxTest rounds on three levels, and puts every round's objects under
 * one parent so that a new round can clear them with a single Destroy. InitGameVariables reads a
 * weight range from each of 31 prefab sprites, draws one weight per sprite and picks the sprite
 * for each round. BuildSectionUI then builds the round from spriteArr[m_currentTest], so
 * LoadAssetBundle must run before both. On levels 0 and 1 the player reads a dial or a balance and
 * types the weight digit by digit; filling the last box starts StartAnimation, which checks the
 * number and calls Finish. On level 2 the player drags numbered weights onto the right pan, and
 * ChangeBalanceBar tilts the beam until their sum equals the target, then reaches Finish through
 * StartFinish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class TheObjectWeighingManager : SectionManager
{
    /// <summary>
    /// Maps the Chinese numerals for one to nine onto the integers 1 to 9.
    /// </summary>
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
        九 = 9,
    }
    /// <summary>
    /// Number of rounds in a session; it sizes spriteArr and is the divisor of the progress fill in
    /// Finish.
    /// </summary>
    private int m_maxTest = 5;

    //物體
    private GameObject parentGo;
    private GameObject balanceGo;
    private GameObject keyboardGo;
    private GameObject numBorderGo;
    private GameObject clickNumGo;
    private GameObject weightBarGo;
    private GameObject moveGo;
    /// <summary>
    /// Index of the digit box being filled, from 0 up to circleNum; MouseDown also uses it to build
    /// child paths such as "1/Num".
    /// </summary>
    private int clickNum;//數字物件數量
    /// <summary>
    /// Target weight of the current round, copied from numDataArr when the round is built; every
    /// answer and balance check compares against it.
    /// </summary>
    private int spriteNum;//當前物體重量
    /// <summary>
    /// Number of digit boxes, set from the digit count of spriteNum: 1 below 10, 2 below 100,
    /// otherwise 3.
    /// </summary>
    private int circleNum;//等級3精準度
    /// <summary>
    /// Set by MouseEnter on level 2 and cleared by MouseDown; while it is set and the button is
    /// held, Update moves moveGo with the cursor.
    /// </summary>
    private bool m_isDown;//拖曳的
    /// <summary>
    /// True while a level 2 weight is held, which stops MouseEnter and MouseExit from recolouring
    /// other weights or switching moveGo mid-drag.
    /// </summary>
    private bool m_isMove;//開始拖曳
    /// <summary>
    /// Weights lying on the right pan, kept in left-to-right x order so that WeightOfRank can lay
    /// them out in sequence; their names are summed as grams.
    /// </summary>
    private List<GameObject> weightGoList;
    /// <summary>
    /// Level 1 weights that drawBundleLines joins with lines to the answer label.
    /// </summary>
    private List<GameObject> drawLineGoList;

    //數據
    private int[] numDataArr;
    /// <summary>
    /// Sprite index used for each round, read through m_currentTest.
    /// </summary>
    private int[] spriteArr;

    //遊戲控制
    private int m_currentTest;
    /// <summary>
    /// Result of the round, read by Finish to choose between the success and failure updates.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions and RedoCurrentTest ignore input; it is set at the start of every
    /// animation and cleared by BuildSectionUI or CanClick.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;//當前等級

    /// <summary>
    /// Object last pressed or hovered; on tablets, levels 0 and 1 act on a release only if it is
    /// still this object.
    /// </summary>
    private GameObject m_obj;//滑鼠移動感應物體名

    private GameObject Section_Prefab;

    private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult;

    /// <summary>
    /// Vector lines currently shown by drawBundleLines, destroyed again by DestroyLines.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();

    /// <summary>
    /// Two-point buffer refilled for each line that drawBundleLines creates.
    /// </summary>
    Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    VectorLine line;
    /// <summary>
    /// Keeps the VectorCanvas setup to one pass per batch of lines; DestroyLines clears it so the
    /// next batch repeats the setup.
    /// </summary>
    bool draw = false;


    /// <summary>
    /// Section_Prefab must be loaded before InitGameVariables reads the sprite ranges, and
    /// m_currentTest must be 0 before BuildSectionUI indexes spriteArr.
    /// </summary>
    private void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();

    }

    private void Update()
    {
        // Only level 2 ever sets m_isDown, so this drag is limited to the weights.
        if (Input.GetMouseButton(0) && m_isDown)
        {
            if (!p_blocked)
            {
                // The world point is cut to x and y, and the object is placed at z 0.
                Vector2 mousePostion = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                float x = mousePostion.x;
                float y = mousePostion.y;
                // Points outside the box |x| < 7, |y| < 5 are ignored, so the weight stays at its
                // last position inside it.
                if (y < 5 && y > -5 && x < 7 && x > -7)
                {
                    if (moveGo)
                    {
                        moveGo.transform.position = new Vector3(x, y, 0);
                   
                    }
                }
            }
        }
    }

    //引入資源並儲存
    protected override void LoadAssetBundle()
    {
        // Every later Find on sprites, balances, weights and the keyboard clones children of this
        // prefab.
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_Prefab");
    }

    //初始化遊戲變數
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        // One slot for each of the 31 sprite children "Sprite/0" to "Sprite/30".
        numDataArr = new int[31];
        List<int> changeList = new List<int>();
        for (int num = 0; num <= 30; num++)
        {
            string text = null;
            // Each sprite child needs one child other than "Point" whose name is "min_max"; if it
            // has none, text stays null and the Split below throws. With several such children,
            // the last one wins.
            foreach (Transform child in Section_Prefab.transform.Find("Sprite/" + num))
            {
                if (child.name != "Point")
                {
                    text = child.name;
                }
            }
            string[] data = text.Split('_');

            // The int overload of Random.Range excludes its maximum, so a name "20_40" yields a
            // value from 20 to 39.
            int num2 = UnityEngine.Random.Range(int.Parse(data[0]), int.Parse(data[1]));//取得範圍內物體重量的隨機數，存入num2
            // On level index 2, weights from 5 to 115 are rounded to the nearest multiple of 5 and
            // become the only sprites eligible for rounds. For example, 37 has remainder 2 and
            // becomes 35, while 38 becomes 40.
            if (m_currentLevel == 2 && num2 <= 115 && num2 >= 5)//若為第3等級Lv且重量大於等於5小於等於115
            {
                if (num2 % 5 < 3)
                {
                    num2 = (num2 / 5) * 5;
                }
                else
                {
                    num2 = (num2 / 5) * 5 + 5;
                }
                changeList.Add(num);
            }
            numDataArr[num] = num2;//將數字存入相對應的random陣列
        }

        // Level 2 draws without repeats, because each index is added to changeList once and
        // removed after it is picked; this needs at least m_maxTest eligible sprites. Other levels
        // may repeat a sprite.
        spriteArr = new int[m_maxTest];
        for (int num = 0; num < m_maxTest; num++)
        {
            if (m_currentLevel == 2)
            {
                spriteArr[num] = changeList[UnityEngine.Random.Range(0, changeList.Count)];
                changeList.Remove(spriteArr[num]);
            }
            else
            {
                spriteArr[num] = UnityEngine.Random.Range(0, numDataArr.Length);
            }
        }
    }

    //初始化字體
    private void InitAllfont()
    {
    }

    //iOS確認按鈕
    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    protected override void BuildSectionUI()
    {
        // BuildSectionUI runs again for every round, so it resets the player position, the
        // animation lock and all per-round fields below.
        p_player.transform.position = new Vector3(-9F, -4F, 0);

        m_duringAnimation = false;

        //產生背景層
        if (m_currentLevel == 0)
        {
            GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg");
        }
        else
        {
            GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section4_Bg");
        }


        //產生放置題目的父子物件
        parentGo = new GameObject("Parent");

        //初始參數
        clickNum = 0;
        m_isDown = false;
        m_isMove = false;
        moveGo = null;
        weightGoList = new List<GameObject>();
        drawLineGoList = new List<GameObject>();

        //產生目標物體
        spriteNum = numDataArr[spriteArr[m_currentTest]];

        // The clone keeps the prefab's "Point" child, which the hanging scale uses below as its
        // hook point.
        GameObject spriteGo = Instantiate(Section_Prefab.transform.Find("Sprite/" + spriteArr[m_currentTest]).gameObject);
        spriteGo.GetComponent<SpriteRenderer>().sortingOrder = 2;
        spriteGo.transform.parent = parentGo.transform;

        //生成天平&目標物體
        if (m_currentLevel == 0)
        {
            //若為寫數字或精準度Lv
            if (spriteNum >= 5)
            {
                balanceGo = Instantiate(Section_Prefab.transform.Find("Balance/2").gameObject);
                balanceGo.name = "2";
                balanceGo.transform.position = new Vector3(-6.13f, -3.9f, 0);
                balanceGo.transform.Find("Dial/Num").GetComponent<TextMesh>().text = spriteNum + "g";
                spriteGo.transform.position = new Vector3(balanceGo.transform.position.x, balanceGo.transform.position.y + balanceGo.GetComponent<Renderer>().bounds.size.y / 2 + spriteGo.GetComponent<Renderer>().bounds.size.y / 2 - 0.2f, 0);

            }
            else
            {
                // Weights under 5 are shown in kg, alternating by round parity between balance 0,
                // a hanging scale, and balance 1, a platform scale.
                balanceGo = Instantiate(Section_Prefab.transform.Find("Balance/" + m_currentTest % 2).gameObject);
                balanceGo.name = (m_currentTest % 2).ToString();

                if (balanceGo.name == "0")
                {
                    balanceGo.transform.position = new Vector3(-6.13f, 2, 0);

                    // The sprite is wrapped in a parent placed at its "Point" child, so that
                    // moving the parent to the bottom edge of the hanging scale puts the hook
                    // point there.
                    GameObject spriteParentRight = new GameObject("Sprite");
                    spriteParentRight.transform.parent = parentGo.transform;
                    spriteParentRight.transform.position = spriteGo.transform.Find("Point").position;
                    spriteGo.transform.parent = spriteParentRight.transform;

                    spriteParentRight.transform.position = new Vector3(balanceGo.transform.position.x + 0.05f, balanceGo.transform.position.y - balanceGo.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                }
                else
                {
                    balanceGo.transform.position = new Vector3(-6.13f, -3.9f, 0);
                    spriteGo.transform.position = new Vector3(balanceGo.transform.position.x, balanceGo.transform.position.y + balanceGo.GetComponent<Renderer>().bounds.size.y / 2 + spriteGo.GetComponent<Renderer>().bounds.size.y / 2 - 0.2f, 0);
                }
                // The pointer turns a quarter turn clockwise per kg from the 1 kg mark: 1 gives
                // 0°, 3 gives -180° and 4 gives -270°.
                balanceGo.transform.Find("Pointer").eulerAngles = new Vector3(0, 0, (spriteNum - 1) * -90);
            }

            //生成白色底板
            GameObject whiteBgGo = Instantiate(Section_Prefab.transform.Find("WhiteBg").gameObject);
            whiteBgGo.transform.parent = parentGo.transform;
            whiteBgGo.transform.position = new Vector3(-6.13f, 0.03f, 0);

            //生成計數框與鍵盤
            CreateNumborderAndKeyboard(spriteGo, new Vector3(-1,1,0));
        }
        else
        {

            // Levels 1 and 2 share the two-pan balance, with the sprite resting on the anchor of
            // the left pan and raised by half its height.
            balanceGo = Instantiate(Section_Prefab.transform.Find("Balance/3").gameObject);
            balanceGo.name = "3";
            balanceGo.transform.position = new Vector3(0, -3.6f, 0);
            balanceGo.transform.parent = parentGo.transform;
            spriteGo.transform.position = new Vector3(balanceGo.transform.Find("BalanceBar/Left/GameObject").position.x, balanceGo.transform.Find("BalanceBar/Left/GameObject").position.y + spriteGo.GetComponent<Renderer>().bounds.size.y / 2, 0);

            if (m_currentLevel == 1)
            {
                // Parented to the balance rather than the pan, so the sprite does not swing, and
                // it rises with the balance when StartAnimation lifts it.
                spriteGo.transform.parent = balanceGo.transform;

                //10g的倍數與10以上的一位數改變右方天平物件
                if (spriteNum < 10 || spriteNum % 10 == 0)
                {
                    GameObject weightGo = Instantiate(Section_Prefab.transform.Find("Weight").gameObject);
                    weightGo.transform.parent = balanceGo.transform.Find("BalanceBar/Right");
                    weightGo.transform.position = new Vector3(balanceGo.transform.Find("BalanceBar/Right").position.x, balanceGo.transform.Find("BalanceBar/Right/GameObject").position.y + weightGo.transform.Find("Down/Sprite").GetComponent<Renderer>().bounds.size.y, 0);

                    if (spriteNum < 5)
                    {
                        // Under 5 the label reads kg, matching the unit that
                        // CreateNumborderAndKeyboard and StartAnimation use.
                        weightGo.transform.Find("Num").GetComponent<TextMesh>().text = spriteNum + "kg";
                    }
                    else
                    {
                        weightGo.transform.Find("Num").GetComponent<TextMesh>().text = spriteNum + "g";
                    }
                    drawLineGoList.Add(weightGo);
                }
                //10g倍數以上的兩位數改變右方天平物件
                else
                {
                    for (int i = 0; i < 2; i++)
                    {
                        GameObject weightGo = Instantiate(Section_Prefab.transform.Find("Weight").gameObject);
                        weightGo.transform.parent = balanceGo.transform.Find("BalanceBar/Right");
                        // The two weights sit a sixth of the pan width either side of its centre:
                        // i = 0 gives -1/6 and i = 1 gives +1/6.
                        weightGo.transform.position = new Vector3(balanceGo.transform.Find("BalanceBar/Right").position.x + (i * 2 - 1) * balanceGo.transform.Find("BalanceBar/Right/GameObject").GetComponent<SpriteRenderer>().bounds.size.x / 6, balanceGo.transform.Find("BalanceBar/Right/GameObject").position.y + weightGo.transform.Find("Down/Sprite").GetComponent<SpriteRenderer>().bounds.size.y, 0);

                        if (i == 0)
                        {
                            // Tens part on the left and ones part on the right; for example, 47
                            // gives "40g" and "7g".
                            weightGo.transform.Find("Num").GetComponent<TextMesh>().text = ((spriteNum / 10) * 10) + "g";
                        }
                        else
                        {
                            weightGo.transform.Find("Num").GetComponent<TextMesh>().text = (spriteNum % 10) + "g";
                        }
                        drawLineGoList.Add(weightGo);
                    }
                }

                //生成計數框與鍵盤
                CreateNumborderAndKeyboard(spriteGo, new Vector3(-2, 3, 0));
            }
            else
            {
                // Parented to the left pan so the sprite follows the pan as the beam tilts.
                spriteGo.transform.parent = balanceGo.transform.Find("BalanceBar/Left");

                //建立天平提示物件
                weightBarGo = Instantiate(Section_Prefab.transform.Find("WeightBar").gameObject);
                weightBarGo.transform.parent = parentGo.transform;
                weightBarGo.transform.position = new Vector3(0, 3, 0);

                // The hint bar shows the target's image on its left; its right side holds the
                // draggable weights that MouseDown returns to.
                weightBarGo.transform.Find("Left/Sprite").GetComponent<SpriteRenderer>().sprite = spriteGo.GetComponent<SpriteRenderer>().sprite;

                balanceGo.transform.Find("Pointer").gameObject.SetActive(true);

                // Starts tilted at 10°, the same angle ChangeBalanceBar gives an empty right pan
                // (10 - 0 × interval). The pans are set to world rotation 0 so they hang level.
                balanceGo.transform.Find("BalanceBar").eulerAngles = new Vector3(0, 0, 10);
                balanceGo.transform.Find("Pointer").eulerAngles = balanceGo.transform.Find("BalanceBar").eulerAngles;
                balanceGo.transform.Find("BalanceBar/Left").eulerAngles = Vector3.zero;
                balanceGo.transform.Find("BalanceBar/Right").eulerAngles = Vector3.zero;
            }
        }
        // Levels 1 and 2 already did this; level 0 balances get their parent only here.
        balanceGo.transform.parent = parentGo.transform;
    }


    //生成計數框與鍵盤
    private void CreateNumborderAndKeyboard(GameObject spriteGo, Vector3 s_position)
    {
        //生成題目物件
        GameObject cloneSpriteGo = Instantiate(spriteGo);
        cloneSpriteGo.transform.parent = parentGo.transform;
        cloneSpriteGo.transform.position = s_position;

        //生成等於號
        GameObject equalGo = Instantiate(Section_Prefab.transform.Find("Balance/2/Dial/Num").gameObject);
        equalGo.GetComponent<TextMesh>().text = "=";
        equalGo.transform.position = new Vector3(cloneSpriteGo.transform.position.x + cloneSpriteGo.GetComponent<SpriteRenderer>().bounds.size.x / 2 + 1, cloneSpriteGo.transform.position.y, 0);
        equalGo.transform.parent = parentGo.transform;
        equalGo.GetComponent<TextMesh>().color = new Vector4(106f / 255f, 57f / 255f, 6f / 255f, 1f);
        equalGo.GetComponent<TextMesh>().characterSize = 0.09f;

        //產生點擊數字的空物件
        clickNumGo = Instantiate(equalGo);
        clickNumGo.transform.parent = parentGo.transform;
        clickNumGo.transform.position = new Vector3(equalGo.transform.position.x + 1, equalGo.transform.position.y, 0);
        clickNumGo.GetComponent<TextMesh>().text = null;//設定空字串

        //生成計數框
        numBorderGo = new GameObject("NumBorder");
        numBorderGo.transform.parent = parentGo.transform;

        // Digit count of the weight: 7 gives 1 box, 45 gives 2 and 120 gives 3.
        circleNum = 1;
        if (spriteNum >= 10 && spriteNum < 100)
        {
            circleNum = 2;
        }
        else if (spriteNum >= 100)
        {
            circleNum = 3;
        }

        for (int i = 0; i < circleNum; i++)
        {
            // Boxes sit 0.9 apart and are named by index so MouseDown can find them as clickNum +
            // "/White" and so on. Only box 0 starts white (active); the rest start gray.
            GameObject numGo = Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
            numGo.transform.parent = numBorderGo.transform;
            numGo.transform.position = new Vector3(equalGo.transform.position.x + (1 + i) * 0.9f, equalGo.transform.position.y, 0);

            numGo.name = i.ToString();
            if (i > 0)
            {
                numGo.transform.Find("Gray").gameObject.SetActive(true);
                numGo.transform.Find("White").gameObject.SetActive(false);
            }
        }

        // The unit label is named "Unit" so that StartAnimation skips it when it reads digits from
        // the children of numBorderGo.
        GameObject unitGo = Instantiate(equalGo);
        unitGo.name = "Unit";
        unitGo.transform.parent = numBorderGo.transform;
        unitGo.transform.position = new Vector3(equalGo.transform.position.x + (1 + circleNum) * 0.9f + 0.2f, equalGo.transform.position.y, 0);
        if (spriteNum < 5)
        {
            unitGo.GetComponent<TextMesh>().text = "kg";
        }
        else
        {
            unitGo.GetComponent<TextMesh>().text = "g";
        }

        //生成鍵盤
        keyboardGo = Instantiate(Section_Prefab.transform.Find("Keyboard").gameObject);
        keyboardGo.transform.parent = parentGo.transform;
        // The keyboard starts under box 0, 1.5 below it; MouseDown slides it under whichever box
        // is active.
        keyboardGo.transform.position = new Vector3(numBorderGo.transform.Find("0").position.x, numBorderGo.transform.Find("0").position.y - 1.5f,0);
    }

    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Levels 0 and 1 act only when the press and the release hit the same object; MouseExit
        // runs after MouseDown to remove the highlight.
        if (m_currentLevel < 2)
        {
            if (eventString == "down")
            {
                MouseEnter(sender);
            }

            if (eventString == "up" && m_obj == sender)
            {
                MouseDown(sender);
                MouseExit(m_obj);
            }

            if (eventString == "exit" && m_obj == sender)
            {
                MouseExit(sender);
            }
        }
        else
        {
            // On level 2 a press picks up a weight and any release drops the held one, wherever
            // the finger is.
            if (eventString == "down")
            {
                MouseEnter(sender);
            }

            if (eventString == "up")
            {
                MouseDown(sender);
            }

            if (eventString == "exit" && m_obj == sender)
            {
                MouseExit(sender);
            }
        }

    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Checked before the base handler, so nothing, not even redo, reacts during an animation.
        if(m_duringAnimation == true)
        {
            return;
        }
        base.MouseActions(sender, eventString);

        //阻止後續事件
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status bar objects get no further handling here.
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
            // On desktop, levels 0 and 1 highlight on hover and act on a click.
            if (m_currentLevel < 2)
            {
                if (eventString == "enter")
                {
                    MouseEnter(sender);
                }

                if (eventString == "down")
                {
                    MouseDown(sender);
                }

                if (eventString == "exit")
                {
                    MouseExit(sender);
                }
            }
            else
            {
                // On desktop, level 2 picks up on press and drops on release.
                if (eventString == "down")
                {
                    MouseEnter(sender);
                }

                if (eventString == "up")
                {
                    MouseDown(sender);
                }

                if (eventString == "exit" )
                {
                    MouseExit(sender);
                }
            }

        }
    }

    /// <summary>
    /// Levels 0 and 1 treat the sender's name as the digit key pressed, with "Back" erasing.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        if (m_currentLevel < 2)
        {
            if (sender.name != "Back")
            {
                // Writes the digit into the active box and hides the second child of its White
                // state.
                numBorderGo.transform.Find(clickNum + "/Num").GetComponent<TextMesh>().text = sender.name;
                numBorderGo.transform.Find(clickNum + "/White").GetChild(1).gameObject.SetActive(false);

                clickNum++;
                // Filling the last box starts StartAnimation; its first synchronous step sets
                // m_duringAnimation, so further clicks are ignored before any index could pass
                // circleNum.
                if (clickNum == circleNum)
                {
                    StartCoroutine(StartAnimation(sender));
                }
                else
                {
                    numBorderGo.transform.Find(clickNum + "/Gray").gameObject.SetActive(false);
                    numBorderGo.transform.Find(clickNum + "/White").gameObject.SetActive(true);

                    keyboardGo.transform.position = new Vector3(numBorderGo.transform.Find(clickNum.ToString()).position.x, keyboardGo.transform.position.y, 0);
                }
            }
            else
            {
                // Back turns the current box gray, steps back one box unless it is already at 0,
                // then clears that box's digit and shows its White second child again.
                numBorderGo.transform.Find(clickNum + "/White").gameObject.SetActive(false);
                numBorderGo.transform.Find(clickNum + "/Gray").gameObject.SetActive(true);
                if (clickNum > 0)
                {
                    clickNum--;
                }

                numBorderGo.transform.Find(clickNum + "/Num").GetComponent<TextMesh>().text = null;
                numBorderGo.transform.Find(clickNum + "/White").GetChild(1).gameObject.SetActive(true);

                keyboardGo.transform.position = new Vector3(numBorderGo.transform.Find(clickNum.ToString()).position.x, keyboardGo.transform.position.y, 0);
            }
        }
        else
        {
            // Level 2 drop: drag state is cleared first so MouseExit at the end can recolour the
            // weight.
            m_isMove = false;
            m_isDown = false;
            // The renderer bounds of "Range" on the right pan form the drop rectangle; the
            // weight's pivot must lie inside it.
            GameObject targetGo = balanceGo.transform.Find("BalanceBar/Right/GameObject/Range").gameObject;
            float maxX = targetGo.transform.position.x + targetGo.GetComponent<Renderer>().bounds.size.x / 2;
            float minX = targetGo.transform.position.x - targetGo.GetComponent<Renderer>().bounds.size.x / 2;
            float maxY = targetGo.transform.position.y + targetGo.GetComponent<Renderer>().bounds.size.y / 2;
            float minY = targetGo.transform.position.y - targetGo.GetComponent<Renderer>().bounds.size.y / 2;
            Vector3 moveGoPos = moveGo.transform.position;

            if (moveGoPos.x <= maxX && moveGoPos.x >= minX && moveGoPos.y <= maxY && moveGoPos.y >= minY)
            {
                // Snaps the weight onto the top of the pan (anchor y plus the height of its "Down"
                // part) and parents it to the pan so it tilts with it.
                moveGo.transform.position = new Vector3(moveGo.transform.position.x, balanceGo.transform.Find("BalanceBar/Right/GameObject").position.y + moveGo.transform.Find("Down").GetComponent<SpriteRenderer>().bounds.size.y, 0);
                moveGo.transform.parent = balanceGo.transform.Find("BalanceBar/Right");
                
                bool goExist = false;
                bool weightNotSet = true;//判斷是否加入過weightGoList，若還沒加入則為true

                foreach (GameObject go in weightGoList)
                {
                    if (go == moveGo)
                    {
                        goExist = true;
                    }
                }
                // A weight that is already on the pan keeps its place in the list, even if it is
                // dropped at another x, so moving it within the pan does not reorder the weights.
                if (!goExist)
                {
                    // The new weight goes in front of the first weight to its right, which keeps
                    // the list sorted by x. For example, with weights at x -1 and 1, a drop at 0
                    // is inserted at index 1.
                    for (int i = 0; i < weightGoList.Count; i++)//會強制排序
                    {
                        if(weightGoList[i].transform.position.x> moveGo.transform.position.x)
                        {
                            weightGoList.Insert(i, moveGo);
                            weightNotSet = false;
                            break;
                        }
                    }
                    if (weightNotSet)
                        weightGoList.Add(moveGo);
                }

                WeightOfRank(weightGoList, 0.1f, balanceGo.transform.Find("BalanceBar/Right/GameObject").position.x);

                ChangeBalanceBar();
            }
            else
            {
                // Dropped outside: if the weight was on the pan it is removed and the pan is laid
                // out and rebalanced. The break leaves the loop right after Remove.
                foreach (GameObject go in weightGoList)
                {
                    if (go == moveGo)
                    {
                        weightGoList.Remove(go);
                        WeightOfRank(weightGoList, 0.1f, balanceGo.transform.Find("BalanceBar/Right/GameObject").position.x);
                        ChangeBalanceBar();
                        break;
                    }
                }
                moveGo.transform.parent = weightBarGo.transform.Find("Right");
                // Returns the weight to its home slot, the prefab's child of the same name under
                // WeightBar/Right.
                moveGo.transform.localPosition = Section_Prefab.transform.Find("WeightBar/Right/" + moveGo.name).localPosition;
            }
            MouseExit(moveGo);
        }
    }

    void MouseExit(GameObject sender)
    {
        // Clears the hover or press record that tablet input checks against.
        m_obj = null;
        if (m_currentLevel < 2)
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }
        else
        {
            // Skipped while a drag is active, so the held weight keeps its dark tint. Every direct
            // child must have a SpriteRenderer.
            if (m_isMove == false)
            {
                foreach (Transform childGo in sender.transform)
                {
                    childGo.GetComponent<SpriteRenderer>().color = new Vector4(160f / 255f, 160f / 255f, 160f / 255f, 1f);
                    childGo.GetComponent<SpriteRenderer>().sortingOrder = 3;
                }
            }
        }
    }

    void MouseEnter(GameObject sender)
    {
        m_obj = sender;
        if (m_currentLevel < 2)
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
        else
        {
            // Only starts a drag if none is active; the children turn black and go to sorting
            // order 8, above the others at 3.
            if (m_isMove == false)
            {
                foreach (Transform childGo in sender.transform)
                {
                    childGo.GetComponent<SpriteRenderer>().color = Color.black;
                    childGo.GetComponent<SpriteRenderer>().sortingOrder = 8;
                }
                m_isDown = true;
                m_isMove = true;

                moveGo = sender;
            }
        }
    }

    //重量重新排列
    private void WeightOfRank(List<GameObject> needGoList, float interval, float original_x)
    {
        float sumOfWeight = 0;

        foreach (GameObject weight in needGoList)
        {
            sumOfWeight += weight.transform.Find("Down").GetComponent<Renderer>().bounds.size.x;
        }

        // n weights have n - 1 gaps between them.
        sumOfWeight += (needGoList.Count - 1) * interval;

        float distance_x = original_x - sumOfWeight / 2;
        for (int i = 0; i < needGoList.Count; i++)
        {
            float weightNum = needGoList[i].transform.Find("Down").GetComponent<Renderer>().bounds.size.x;
            needGoList[i].transform.position = new Vector3(distance_x + weightNum / 2, needGoList[i].transform.position.y, 0);
            // Moves the cursor to the left edge of the next weight.
            distance_x += weightNum + interval;
        }
    }

    //改變天平
    private void ChangeBalanceBar()
    {
        // Input stays blocked until CanClick or the end of the round.
        m_duringAnimation = true;
        Debug.Log(spriteNum);
        // The beam swings 20° from +10 to -10, so each gram is worth 10 / spriteNum degrees. For
        // example, for 40 g each gram is 0.25°.
        float interval = 10.0f / spriteNum;
        int attendNum = 0;
        foreach(GameObject go in weightGoList)
        {
            // Weight names are integers, summed as the load on the right pan; for example, weights
            // "20" and "10" give 30.
            attendNum += int.Parse(go.name);
        }
        // For 30 on a 40 g target, 10 - 30 × 0.25 = 2.5°, so the beam still tilts toward the
        // target side.
        float finalNum = 10 - attendNum * interval;
        // An exact match is forced to 0, so float rounding cannot leave the beam off level.
        if (attendNum == spriteNum)
        {
            finalNum = 0;
        }
        // A heavier load never tilts past -10°; for example, 100 on a 40 g target gives -15, which
        // is clamped to -10.
        if(finalNum <= -10)
        {
            finalNum = -10;
        }
        iTween.RotateTo(balanceGo.transform.Find("BalanceBar").gameObject, iTween.Hash("z", finalNum, "easeType", "Linear", "time", 0.4f));
        iTween.RotateTo(balanceGo.transform.Find("Pointer").gameObject, iTween.Hash("z", finalNum, "easeType", "Linear", "time", 0.4f));
        // Pans go back to 0 so they stay level while the beam turns.
        iTween.RotateTo(balanceGo.transform.Find("BalanceBar/Left").gameObject, iTween.Hash("z", 0, "easeType", "Linear", "time", 0.4f));
        iTween.RotateTo(balanceGo.transform.Find("BalanceBar/Right").gameObject, iTween.Hash("z", 0, "easeType", "Linear", "time", 0.4f));

        if (attendNum == spriteNum)
        {
            weightBarGo.transform.Find("Left/Num").GetComponent<TextMesh>().text = spriteNum.ToString();
            weightBarGo.transform.Find("Left/Num").GetComponent<TextMesh>().color = new Vector4(106, 57, 6, 255) / 255F;
            // The 1.5 s wait lets the 0.4 s tilt finish before the round ends; input stays blocked
            // meanwhile.
            Invoke("StartFinish", 1.5f);
        }
        else
        {
            // Input reopens after the 0.4 s tilt ends.
            Invoke("CanClick", 0.5f);
        }
    }

    private void CanClick()
    {
        m_duringAnimation = false;
    }

    //開始完成動畫
    private void StartFinish()
    {
        m_currentTestIsCorrect = true;
        Finish();
    }
    /// <summary>
    /// Draws one line from 0.4 below go to each object in array, after removing any lines already
    /// listed.
    /// </summary>
    void drawBundleLines(List<GameObject> array, GameObject go)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();

        for (int i = 0; i < array.Count; i++)
        {
            linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y - 0.4f);
            linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y);
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(106f / 255f, 57f / 255f, 6f / 255f, 1f));
            line.Draw();
            ListLines.Add(line);
        }
        // The vector canvas is switched to world space with sorting order 2 so the lines sit in
        // scene coordinates among the sprites.
        if (GameObject.Find("VectorCanvas")!=null && draw == false)
        {
            draw = true;
            GameObject vecCanvas;
            vecCanvas = GameObject.Find("VectorCanvas");
            vecCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vecCanvas.GetComponent<Canvas>().sortingOrder = 2;
        }

        
        // The lines vanish after 0.5 s.
        StartCoroutine(DestroyLines());
    }
    IEnumerator DestroyLines()
    {
        // Input stays blocked through the line display.
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.5f);
        draw = false;
        VectorLine.Destroy(ListLines);
    }
    

    //開始動畫
    IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
        //隱藏鍵盤與計數框
            keyboardGo.SetActive(false);
            yield return new WaitForSeconds(0.2f);
            // The boxes are hidden, but their Num texts are still read below.
            numBorderGo.SetActive(false);

        //計算數字
        int clickOfNumber = 0;
            foreach (Transform child in numBorderGo.transform)
            {
                if (child.name != "Unit")
                {
                    // Each box adds its digit times 10 to the power of its distance from the last
                    // box. For example, with 3 boxes holding 1, 2 and 5: 100 + 20 + 5 = 125.
                    clickOfNumber += int.Parse(child.Find("Num").GetComponent<TextMesh>().text) * (int)Mathf.Pow(10, circleNum - 1 - int.Parse(child.name));
                }
            }

            if (spriteNum < 5)
            {
                clickNumGo.GetComponent<TextMesh>().text = clickOfNumber + "kg";
            }
            else
            {
                clickNumGo.GetComponent<TextMesh>().text = clickOfNumber + "g";
            }
            // Shifted right by half its rendered width after the text is set.
            clickNumGo.transform.position = new Vector3(clickNumGo.transform.position.x + clickNumGo.GetComponent<Renderer>().bounds.size.x / 2, clickNumGo.transform.position.y, 0);

            if (m_currentLevel == 0)
            {
                // The correct value starts on the balance. For kg it starts at the dial mark named
                // after the weight, at scale 0.3; for g it starts at the dial's own label.
                GameObject rightNumGo = Instantiate(Section_Prefab.transform.Find("Balance/2/Dial/Num").gameObject);
                rightNumGo.transform.parent = parentGo.transform;
                rightNumGo.GetComponent<TextMesh>().text = spriteNum.ToString();
                if (spriteNum < 5)
                {
                    rightNumGo.GetComponent<TextMesh>().text = rightNumGo.GetComponent<TextMesh>().text + "kg";
                    rightNumGo.transform.position = balanceGo.transform.Find("Dial/" + spriteNum).position;
                    rightNumGo.transform.localScale = 0.3f * Vector3.one;
                }
                else
                {
                    rightNumGo.GetComponent<TextMesh>().text = rightNumGo.GetComponent<TextMesh>().text + "g";
                    rightNumGo.transform.position = balanceGo.transform.Find("Dial/Num").position;
                }
                //答案數字變大
                iTween.MoveTo(rightNumGo, iTween.Hash("x", clickNumGo.transform.position.x, "y", clickNumGo.transform.position.y + 1f, "easeType", "Linear", "time", 0.8f));
                iTween.ScaleTo(rightNumGo, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "Linear", "time", 0.8f));
                yield return new WaitForSeconds(0.9f);

                // A correct answer is covered by the flying correct value, and the typed text is
                // hidden.
                if (clickOfNumber == spriteNum)
                {
                    m_currentTestIsCorrect = true;
                    //正確用數字飛到另一個數字上
                    iTween.MoveTo(rightNumGo, iTween.Hash("position", clickNumGo.transform.position, "easeType", "Linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);
                    clickNumGo.SetActive(false);
                    yield return new WaitForSeconds(0.2f);
                }
                else
                {
                    //錯誤數字閃3下
                    for (int i = 0; i < 5; i++)
                    {
                        Vector4 g_color;
                        if (i % 2 == 0)
                        {
                            g_color = Color.red;
                        }
                        else
                        {
                            g_color = Color.black;
                        }

                        clickNumGo.GetComponent<TextMesh>().color = g_color;
                        yield return new WaitForSeconds(0.2f);
                    }
                    m_currentTestIsCorrect = false;
                    //錯誤座標飛回，數字往下
                    iTween.MoveTo(rightNumGo, iTween.Hash("position", clickNumGo.transform.position, "easeType", "Linear", "time", 0.2f));
                    iTween.MoveTo(clickNumGo, iTween.Hash("y", -5.4f, "easeType", "Linear", "time", 0.6f));
                    yield return new WaitForSeconds(0.8f);

                    // The beacon is placed at the left edge of the dropped answer, at y 0.
                    p_beaconMiddle.transform.position = new Vector3(clickNumGo.transform.position.x - clickNumGo.GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
                }
            }
            else
            {
                GameObject rightNumGo = Instantiate(Section_Prefab.transform.Find("Balance/2/Dial/Num").gameObject);
                // The correct value starts above the right pan, and the lines then join it to the
                // weights that make up the total.
                rightNumGo.transform.position = new Vector3(balanceGo.transform.Find("BalanceBar/Right").position.x, 0, 0);
                rightNumGo.transform.parent = parentGo.transform;
                rightNumGo.GetComponent<TextMesh>().text = spriteNum.ToString();
                if (spriteNum < 5)
                {
                    rightNumGo.GetComponent<TextMesh>().text = rightNumGo.GetComponent<TextMesh>().text + "kg";
                }
                else
                {
                    rightNumGo.GetComponent<TextMesh>().text = rightNumGo.GetComponent<TextMesh>().text + "g";
                }

                yield return new WaitForSeconds(0.2f);
                drawBundleLines(drawLineGoList, rightNumGo);

                // Waits for the 0.5 s line display started by drawBundleLines to end.
                yield return new WaitForSeconds(0.7f);

                //答案數字變大
                iTween.MoveTo(rightNumGo, iTween.Hash("x", clickNumGo.transform.position.x, "y", clickNumGo.transform.position.y + 1f, "easeType", "Linear", "time", 0.5f));
                iTween.ScaleTo(rightNumGo, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.6f);

                if (clickOfNumber == spriteNum)
                {
                    m_currentTestIsCorrect = true;
                    //正確用數字飛到另一個數字上
                    iTween.MoveTo(rightNumGo, iTween.Hash("position", clickNumGo.transform.position, "easeType", "Linear", "time", 0.6f));
                    yield return new WaitForSeconds(0.6f);
                    clickNumGo.SetActive(false);

                    // The balance rises by 1 unit after the answer, whether it is right or wrong.
                    iTween.MoveTo(balanceGo, iTween.Hash("y", balanceGo.transform.position.y + 1f, "easeType", "Linear", "time", 0.4f));

                    yield return new WaitForSeconds(0.5f);
                }
                else
                {
                    //錯誤數字閃3下
                    for (int i = 0; i < 5; i++)
                    {
                        Vector4 g_color;
                        if (i % 2 == 0)
                        {
                            g_color = Color.red;
                        }
                        else
                        {
                            g_color = Color.black;
                        }

                        clickNumGo.GetComponent<TextMesh>().color = g_color;
                        yield return new WaitForSeconds(0.2f);
                    }
                    m_currentTestIsCorrect = false;
                    //錯誤座標飛回，數字往下
                    iTween.MoveTo(rightNumGo, iTween.Hash("position", clickNumGo.transform.position, "easeType", "Linear", "time", 0.2f));
                    iTween.MoveTo(clickNumGo, iTween.Hash("y", -5.4f, "easeType", "Linear", "time", 0.6f));
                    yield return new WaitForSeconds(0.8f);
                    iTween.MoveTo(balanceGo, iTween.Hash("y", balanceGo.transform.position.y + 1f, "easeType", "Linear", "time", 0.4f));

                    yield return new WaitForSeconds(0.5f);

                    p_beaconMiddle.transform.position = new Vector3(clickNumGo.transform.position.x - clickNumGo.GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
                }
            }
            // Both levels end the round here after their animation.
            Finish();
        }

        yield return new WaitForSeconds(0.5f);
    }

    //結束資訊
    private void Finish()
    {

        // Only a correct round advances m_currentTest. After a failure, the next BuildSectionUI
        // uses the same spriteArr entry and so the same sprite.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
			// Share of rounds done; for example, after the third correct round 3 / 5 = 0.6.
			float fillBar = (float)( m_currentTest) / (float)(m_maxTest);
            // Only level 2 moves the player to the right beacon before the success update.
            if (m_currentLevel > 1)
            {
                p_player.transform.position = p_beaconRight.transform.position;
            }
			
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (fillBar);
				

        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();

        }
    }

    /// <summary>
    /// Waits one second, then hands the finished round to OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }

    //更改玩家以反映失敗測試
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    //開始新測試
    protected override void NewTest()
    {
        // Destroying the parent removes every object of the round built under it; BuildSectionUI
        // then rebuilds from m_currentTest.
        Destroy(parentGo);
        BuildSectionUI();
    }

    private void RedoCurrentTest()
    {
        //double-tap保護
        if (m_duringAnimation == true)
        {
            return;
        }

        // The recorded result object is unhighlighted before the round is rebuilt.
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }

        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;//目的是為了讓currentLevel不會提升

        // m_currentTest is unchanged, so the same sprite is built again.
        NewTest();
    }

    private void InitBarrier()
    {
    }
}
